/*
 * Provides MySQL identifier quoting. Names are wrapped in backticks, and a value counts as already
 * quoted when it starts and ends with the same backtick, double quote or single quote.
 * SplitObjectName reuses the base parser and maps its schema part to the database name.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.Classes;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac.Units;
using Devart.Dac;
using Devart.MyDac;
using Devart.MyDac.Units;

namespace Devart.MyDac
{
  [TUnitName("Devart.MyDac.MyClassesUni")]
  public partial class TMySQLInfo : TSQLInfo
  {
    public override Char LeftQuote()
    {
      return '`';
    }

    public override Char RightQuote()
    {
      return '`';
    }

    /// <summary>
    /// Null or one-character values are never quoted. For example, "`a`" and "'a'" are quoted,
    /// while "`a'" is not.
    /// </summary>
    public override Boolean IsQuoted(/*[In]*/ String Value)
    {
      Int32 p = (Value != null) ? Value.Length : 0;
      return (p > 1) && ((Value[0] == '`' && Value[p - 1] == '`') ||
                         (Value[0] == '"' && Value[p - 1] == '"')  ||
                         (Value[0] == '\'' && Value[p - 1] == '\''));
    }

    public override String Quote(/*[In]*/ String Value, /*[In]*/ Char LeftQ, /*[In]*/ Char RightQ)
    {
      String Result;

      // LeftQ and RightQ are ignored: an unquoted value is always wrapped in backticks, and one
      // already wrapped in any accepted quote is returned unchanged.
      if (!IsQuoted(Value))
        Result = MemUtils._QuotedStr(Value, '`');
      else
        Result = Value;
      return Result;
    }

    public override String UnQuote(/*[In]*/ String Value)
    {
      String Result;

      if (IsQuoted(Value))
        Result = MemUtils._DequotedStr(Value, Value[1 - 1]);
      else
        Result = Value;
      return Result;
    }

    public void SplitObjectName(/*[In]*/ String Name, [Out] out String DataBase, [Out] out String ObjName)
    {
      Devart.Dac.TExtTableInfo Info = default(Devart.Dac.TExtTableInfo);

      base.SplitObjectName(Name, ref Info);

      DataBase = Info.Schema;
      ObjName = Info.Table;
    }

    #region Init

    static TMySQLInfo()
    {
      RuntimeHelpers.RunClassConstructor(typeof(MyClassesUni).TypeHandle);
    }

    #endregion Init
  }
}
