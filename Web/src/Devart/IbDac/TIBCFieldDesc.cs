/*
 * Carries a character-set ID and an SQL subtype per field description as plain read-write
 * properties; the static constructor first runs the IBCClassesUni unit's static initialization.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Devart.Dac;

namespace Devart.IbDac {

public partial class TIBCFieldDesc : TCRFieldDesc
{
  protected internal Int32 FCharsetID;
  protected internal Int32 FSQLSubType;

  #region Properties

  [Browsable(false)]
  public Int32 CharsetID {
    get { return FCharsetID; }
    set { FCharsetID = value; }
  }

  [Browsable(false)]
  public Int32 SQLSubType
  {
    get { return FSQLSubType; }
    set { FSQLSubType = value; }
  }

  #endregion Properties

  
  static TIBCFieldDesc()
  {
    RuntimeHelpers.RunClassConstructor(typeof(Units.IBCClassesUni).TypeHandle);
  }
}
}
