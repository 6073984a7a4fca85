/*
 * Gives SQL Server OLE DB identifier rules: bracket quote characters, quote detection, and
 * splitting an object name into database, owner and name.
 */
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Devart.Dac;


namespace Devart.Sdac
{
  [Borland.Delphi.TUnitNameAttribute("Devart.Sdac.OLEDBAccessUni")]
  public partial class TOLEDBSQLInfo : TSQLInfo
  {
    public override char LeftQuote()
    {
      return '[';
    }

    public override char RightQuote()
    {
      return ']';
    }

    /// <summary>
    /// A null or one-character value is never quoted; otherwise both ends must match as brackets or
    /// as double quotes, so "[a]" and "\"a\"" pass but "[a\"" fails.
    /// </summary>
    public override bool IsQuoted([System.Runtime.InteropServices.InAttribute]  string Value)
    {
      bool Result;
      int i;
      i = ((Value != null) ? Value.Length : 0);
      if (i <= 1)
        Result = false;
      else
        Result = ((Value[0] == this.LeftQuote()) && (Value[(i - 1)] == this.RightQuote())) || ((Value[0] == '"') && (Value[(i - 1)] == '"'));
      return Result;
    }

    /// <summary>
    /// The base split fills catalog, schema and table, which map here to database, owner and object
    /// name.
    /// </summary>
    public void SplitObjectName([System.Runtime.InteropServices.InAttribute]  string Name, out string DataBase, out string Owner, out string ObjName)
    {
      TExtTableInfo tableInfo = default(TExtTableInfo);
      base.SplitObjectName(Name, ref tableInfo);
      DataBase = tableInfo.Catalog;
      Owner = tableInfo.Schema;
      ObjName = tableInfo.Table;
    }
  }
}
