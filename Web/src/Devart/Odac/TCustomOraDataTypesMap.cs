using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac;
using Devart.Dac.Units;

namespace Devart.Odac
{
  /// <summary>
  /// Empty subclass; all type mapping is inherited from TDataTypesMap.
  /// </summary>
  [Borland.Delphi.TUnitNameAttribute("Devart.Odac.OraServicesUni")]
  public partial class TCustomOraDataTypesMap : TDataTypesMap
  {
  }
}
