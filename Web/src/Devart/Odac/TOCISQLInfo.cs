/*
 * Splits and normalizes dotted object names that may carry double quotes and an '@' link suffix,
 * and collects table names and aliases from a SQL statement. NormalizeName splits on the first '.'
 * or '@' and recurses on each side, upper-casing and quoting or unquoting each piece.
 * SplitObjectName scans characters while tracking quote state. ParseTablesInfo walks TOraParser
 * tokens to build each table name and alias, normalizes both, and adds them to TablesInfo. Copy
 * gives the clamped 1-based substrings used by the name methods.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Devart.Dac;

namespace Devart.Odac
{
  [TUnitName("Devart.Odac.OraClassesUni")]
  public partial class TOCISQLInfo : TSQLInfo
  {
    /// <summary>
    /// Gives a 1-based substring, raising Index to 1 and trimming Count to what remains. It returns
    /// "" for null, a Count of zero or less, or an Index past the end; Copy("abc", 2, 10) returns
    /// "bc".
    /// </summary>
    private static String Copy(String S, Int32 Index, Int32 Count)
    {
      Int32 Len = (S == null) ? 0 : S.Length;
      if (Index < 1)
        Index = 1;

      if (Count <= 0 || Index > Len)
        return "";

      if (Count > Len - Index + 1)
        Count = Len - Index + 1;

      return S.Substring(Index - 1, Count);
    }

    public override TIdentCase IdentCase()
    {
      return 0;
    }

    public override string NormalizeName([In]String Value, [In]Char LeftQ, [In]Char RightQ, [DefaultParameterValueAttribute(false)] Boolean QuoteNames, [DefaultParameterValueAttribute(false)] Boolean UnQuoteNames)
    {
      int P, P2;
      // P and P2 are the lengths of the part before the separator. For quoted "A"."B", the closing
      // quote plus '.' is found at 3, so P=3 keeps the quotes. For unquoted a.b, '.' is at 2, so
      // P=1.
      if (IsQuoted(Value))
      {
        P = Borland.Delphi.Units.System.Pos(RightQ.ToString() + ".", Value);
        P2 = Borland.Delphi.Units.System.Pos("@" + LeftQ.ToString(), Value) - 1;
      }
      else
      {
        P = Borland.Delphi.Units.System.Pos(".", Value) - 1;
        P2 = Borland.Delphi.Units.System.Pos("@", Value) - 1;
      }

      String normalizeName;
      // '.' is split before '@', so a.b@c sends "b@c" to the right-hand call. The oversized Count
      // is clamped by Copy.
      if (P > 0)
        normalizeName = NormalizeName(Copy(Value, 1, P), LeftQ, RightQ, QuoteNames, UnQuoteNames) + "." + NormalizeName(Copy(Value, P + 2, ((Value == null) ? 0 : Value.Length) - P + 1), LeftQ, RightQ, QuoteNames, UnQuoteNames);
      else if (P2 > 0)
        normalizeName = NormalizeName(Copy(Value, 1, P2), LeftQ, RightQ, QuoteNames, UnQuoteNames) + "@" + NormalizeName(Copy(Value, P2 + 2, ((Value == null) ? 0 : Value.Length) - P2 + 1), LeftQ, RightQ, QuoteNames, UnQuoteNames);
      else
      {
        // Only an unquoted name is upper-cased, and only when QuoteNames is false.
        if (!IsQuoted(Value) && !QuoteNames)
          normalizeName = Devart.Dac.Units.MemUtils._UpperCase(Value);
        else
          normalizeName = Value;

        // UnQuoteNames takes priority over QuoteNames. Otherwise the name is quoted when asked for
        // or when QuotesNeeded reports it.
        if (!UnQuoteNames && (QuoteNames || QuotesNeeded(normalizeName)))
          normalizeName = Quote(normalizeName, LeftQ, RightQ);
        else
          normalizeName = UnQuote(normalizeName);
      }

      return normalizeName;
    }

    public override string NormalizeName([In]String Value, [DefaultParameterValueAttribute(false)] Boolean QuoteNames, [DefaultParameterValueAttribute(false)] Boolean UnQuoteNames)
    {
      return NormalizeName(Value, LeftQuote(), RightQuote(), QuoteNames, UnQuoteNames);
    }

    public override void SplitObjectName([In]String Name, ref TExtTableInfo Info)
    {
      // Catalog is only ever cleared here, so at most two name parts are kept.
      Info.Table = "";
      Info.Schema = "";
      Info.Catalog = "";
      Info.DBLink = "";

      Int32 Len;
      Int32 I;
      Int32 PrevTokenPos;
      Char Q;
      Int32 J;
      Boolean InQuote = false;
      Len = ((Name) == null) ? 0 : Name.Length;
      PrevTokenPos = 1;
      Q = '"';
      J = Len + 1;
      I = 1;
      if (J >= I)
      {
        J++;
        do
        {
          if (I <= Len && Name[I - 1] == Q)
            InQuote = !InQuote;

          // The I == Len+1 test comes first, so Name is not indexed past its end. When a new token
          // ends, any earlier token moves to Schema, so "s.t" gives Schema "s" and Table "t".
          if ((I == Len + 1) || (!InQuote && (Name[I - 1] == '.')))
          {
            if (PrevTokenPos > 1)
              Info.Schema = Info.Table;

            Info.Table = Copy(Name, PrevTokenPos, I - PrevTokenPos);
            PrevTokenPos = I + 1;
          }

          // An unquoted '@' ends the table and the rest becomes DBLink. "s.t@l" gives Schema "s",
          // Table "t" and DBLink "l".
          if (I <= Len && (!InQuote && (Name[I - 1] == '@')))
          {
            if (PrevTokenPos > 1)
              Info.Schema = Info.Table;

            Info.Table = Copy(Name, PrevTokenPos, I - PrevTokenPos);
            Info.DBLink = Copy(Name, I + 1, 0x7FFFFFFF);
            break;
          }

          I++;
        }
        while (I != J);
      }
    }

    public override void ParseTablesInfo([In]String SQL, TCRTablesInfo TablesInfo)
    {
      Int32 Code;
      Int32 Level;
      TCRTableInfo TableInfo = null;
      String LocalTable;
      String LocalAlias;
      String s;
      TOraParser Parser = new TOraParser(SQL);
      TablesInfo.Clear();
      // BeginUpdate is matched by EndUpdate in the finally block, even on the early returns.
      TablesInfo.BeginUpdate();
      Parser.OmitBlank = true;
      Parser.OmitComment = true;
      try
      {
        if (Parser.ToLexem(136) == 0)
          return;

        // Parenthesis depth is tracked so that a code 111 inside nested parentheses does not end
        // the scan.
        Level = 0;
        do
        {
          Code = Parser.GetNext(out s);
          if (Code == -102)
          {
            if (string.CompareOrdinal(s, "(") == 0)
              Level++;
            else if (string.CompareOrdinal(s, ")") == 0)
              Level--;
          }

          if ((Code == 111) && (Level == 0))
            break;
        }
        while (!(Code == 0));
        if (Code == 0)
          return;

        do
        {
          Code = Parser.GetNext(out s);
          // A token coded -103, or any code of 100 or above, starts a table name. An optional
          // ".name" part may follow it.
          if ((Code == -103) || (Code >= 100))
          {
            LocalTable = s;
            Parser.GetNext(out s);
            if (string.CompareOrdinal(s, ".") == 0)
            {
              LocalTable += s;
              Code = Parser.GetNext(out s);
              if (!((Code == -103) || (Code >= 100)))
                break;

              LocalTable += s;
            }
            else
              Parser.Back();

            Code = Parser.GetNext(out s);
            Int32 PrevCode;
            String PrevLexem;
            // After '@', the link's dotted parts are appended for as long as an identifier and '.'
            // keep alternating.
            if (string.CompareOrdinal(s, "@") == 0)
            {
              Code = Parser.GetNext(out s);
              if ((Code == -103) || (Code >= 100))
              {
                LocalTable += "@";
                while (true)
                {
                  PrevCode = Code;
                  PrevLexem = s;
                  LocalTable += s;
                  Code = Parser.GetNext(out s);
                  if (string.CompareOrdinal(s, ".") == 0 && ((PrevCode == -103) || (PrevCode >= 100)))
                    continue;

                  if (string.CompareOrdinal(PrevLexem, ".") != 0 || ((Code != -103) && (Code < 100)))
                    break;
                }
              }
            }

            // After code 1013, a parenthesized group is skipped up to ")" and the following token
            // is read.
            if (Code == 1013)
            {
              Code = Parser.GetNext(out s);
              if (string.CompareOrdinal(s, "(") == 0)
              {
                if (!Parser.ToLexem(")"))
                  break;

                Code = Parser.GetNext(out s);
              }
            }

            // A token is taken as an alias only if it is not one of the listed codes and not a
            // clause lexem. Otherwise the current token is left for the loop test.
            if ((Code == -103) || ((Code >= 100) && (Code != 120) && (Code != 115) && (Code != 121) && (Code != 133) && (Code != 112) && !Parser.IsClauseLexem(Code)))
            {
              LocalAlias = s;
              Parser.GetNext(out s);
            }
            else
              LocalAlias = "";

            TableInfo = TablesInfo.Add();
            TableInfo.TableName = NormalizeName(LocalTable, false, false);
            TableInfo.TableAlias = NormalizeName(LocalAlias, false, false);
          }
          else
          {
            // Any item that is not a name must open with '('. Its group is then skipped to the
            // matching ')'.
            if (string.CompareOrdinal(s, "(") != 0)
              break;

            Level = 0;
            while (Parser.GetNext(out s) != 0)
            {
              if (string.CompareOrdinal(s, ")") == 0
                  && Level <= 0)
                break;

              if (string.CompareOrdinal(s, "(") == 0)
                Level++;
              else if (string.CompareOrdinal(s, ")") == 0)
                Level--;
            }

            if (string.CompareOrdinal(s, ")") == 0)
              Parser.GetNext(out s);

            if (string.CompareOrdinal(s, ",") != 0)
              Parser.GetNext(out s);
          }
        }
        while (!(string.CompareOrdinal(s, ",") != 0));
      }
      finally
      {
        TablesInfo.EndUpdate();
        Parser.Free();
      }
    }
  }
}
