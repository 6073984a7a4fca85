/*
 * Records the direct-mode flag on Oracle connect dialogs and turns it into a connect mode number.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace Devart.UniDac.Oracle
{
  [Borland.Delphi.TUnitNameAttribute("Devart.UniDac.Oracle.OracleUniProvider")]
  public partial class TOraConnectDialogService : TConnectDialogService
  {
    internal bool FDirect;

    public override bool SetProp(int Prop, [System.Runtime.InteropServices.InAttribute]  [Borland.Vcl.Variant]  object Value)
    {
      bool Result;
      Result = true;
      // Only this property id is handled here; every other id goes to the base class, whose result
      // is returned.
      if (Prop == 1043)
        this.FDirect = System.Convert.ToBoolean(Value);
      else
        Result = base.SetProp(Prop, Value);
      return Result;
    }

    /// <summary>
    /// Returns 2 when direct mode is set and 1 otherwise.
    /// </summary>
    public override int GetConnectMode()
    {
      int Result;
      Result = 0;
      if (this.FDirect == true)
        Result = 2;
      else
        Result = 1;
      return Result;
    }
  }
}
