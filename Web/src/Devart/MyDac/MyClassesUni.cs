/*
 * Adapts the generic data-access classes to an SQL dialect in which backticks quote identifiers,
 * '#' or '-- ' start line comments and a backslash escapes the next character inside a string.
 * TMyTableInfo stores the full table name and a timestamp for each table. TMyParser overrides the
 * lexer's character tests and sets up the keyword table in InitParser. EMyError pulls a line
 * number out of the message for error code 1064 and classifies some error codes as fatal or as key
 * violations.
 */
namespace Devart.MyDac
{
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Devart.Dac;
using Borland.Vcl;
using Borland.Vcl.Units;
using Borland.Delphi;


public partial class TMyTableInfo : Devart.Dac.TCRTableInfo
{
  /// <summary>
  /// Backing field for MaxTimestamp; this class only stores and returns it.
  /// </summary>
  protected internal TDateTime FMaxTimestamp;

  protected internal string FTableNameFull;
  protected internal override string GetTableNameFull()
  {
    return FTableNameFull;
  }

  protected internal override void SetTableNameFull(string Value)
  {
    FTableNameFull = Value;
  }

  [Browsable(false)]
  public TDateTime MaxTimestamp
  {
    get {
      return FMaxTimestamp;
    }
    
    set {
      FMaxTimestamp = value;
    }
  }

  /// <summary>
  /// Runs the unit class's static constructor so its shared state is initialized before this type
  /// is used.
  /// </summary>
  static TMyTableInfo()
  {
    RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.Units.MyClassesUni).TypeHandle);
  }

  public TMyTableInfo(Devart.Dac.TCRTablesInfo Owner)
  : base(Owner)
  {
  }
}

public partial class TMyParser : Devart.Dac.TSQLParser
{
  protected internal override bool IsAlpha(char Ch)
  {
    int AlphaFlag;
    
    // Removes '#' from identifier characters even if the base parser accepts it, so that
    // IsInlineComment can treat it as a comment start.
    if (Ch == '#' || !base.IsAlpha(Ch))
      AlphaFlag = 0;
    else
      AlphaFlag = 1;
    return AlphaFlag != 0;
  }

  protected internal override bool IsStringQuote(char Ch)
  {
    int QuoteFlag;
    
    if (Ch != '\x27' && Ch != '"')
      QuoteFlag = 0;
    else
      QuoteFlag = 1;
    return QuoteFlag != 0;
  }

  /// <summary>
  /// Stops with Pos on the closing quote, or past TextLength if the string is never closed. A CR LF
  /// pair advances the line counter once, and FCurrBegLine moves to the character after the break.
  /// A backslash skips the next character, so \' does not end a '-quoted string.
  /// </summary>
  protected internal override void ToRightQuote(char RightQuote)
  {
    while (Pos <= TextLength)
    {
      char Ch = get_Text(Pos);
      if (Ch == '\x0d' || Ch == '\x0a')
      {
        if (Pos < TextLength && get_Text(Pos + 1) == '\x0a')
          Pos += 1;
        FCurrLine += 1;
        FCurrBegLine = Pos + 1;
      }
      else
        if (Ch == '\\')
      Pos += 1;
      else
        if (Ch == RightQuote)
        break;
      Pos += 1;
    }
  }

  protected internal override bool IsIdentQuote(char Ch)
  {
    bool Result;
    
    if (Ch == '`')
      Result = true;
    else
      Result = false;
    return Result;
  }

  protected internal override bool IsInlineComment(int Pos)
  {
    bool Result;
    char Ch = get_Text(Pos);
    
    Result = Ch == '#';
    if (!Result)
    {
      int CommentFlag;
      
      // '-- ' needs three characters from Pos, so '--' at the end of the text or '--x' is not a
      // comment.
      if (TextLength < Pos + 3 || Ch != '-' || get_Text(Pos + 1) != '-' || get_Text(Pos + 2) != ' ')
        CommentFlag = 0;
      else
        CommentFlag = 1;
      Result = CommentFlag != 0;
    }
    return Result;
  }

  protected internal override void InitParser()
  {
    base.InitParser();
    
    // The static constructor below initializes MyParserUni before this keyword table is read.
    FKeywordLexems = Devart.MyDac.Units.MyParserUni.MyKeywordLexems;
    
    CommentBegin = "/*";
    CommentEnd = "*/";
    FClauses = new int[]{142, 113, 114, 129, 122, 1013, 110, 123};
  }

  static TMyParser()
  {
    RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.Units.MyParserUni).TypeHandle);
  }

  public TMyParser(string Text)
  : base(Text)
  {
  }

  public TMyParser(TStream Stream, System.Text.Encoding AEncoding = null)
  : base(Stream, AEncoding)
  {
  }

  public TMyParser()
  {}
}

public partial class EMyError : Devart.Dac.EDAError
{
  protected internal int FLineNumber;

  public EMyError(int ErrorCode, string Msg)
  : base(ErrorCode, Msg)
  {
    int DigitPos;
    string LineStr;
    int LineNum;
    
    FErrorCode = ErrorCode;
    if (ErrorCode == 1064)
    {
      try
      {
        DigitPos = Msg != null ? Msg.Length : 0;
        if (DigitPos >= 1)
        {
          do
          {
            if (Msg[DigitPos - 1] >= '0' && Msg[DigitPos - 1] <= '9')
            {
              int DigitEnd = DigitPos;
              DigitPos--;
              while ((DigitPos >= 1 && (Msg[DigitPos - 1] >= '0' && Msg[DigitPos - 1] <= '9')))
                DigitPos--;
              LineStr = Msg.Substring(DigitPos, DigitEnd - DigitPos);
              LineNum = SysUtils.StrToInt(LineStr);
              FLineNumber = LineNum;
              break;
            }
            DigitPos--;
          }
          while ((DigitPos >= 1));
        }
      }
      catch (Exception)
      {
      }
    }
  }

  public override bool IsFatalError()
  {
    int FatalFlag;
    
    // Only these four codes count as fatal.
    if (ErrorCode != 2003 && ErrorCode != 2013 && ErrorCode != 2006 && ErrorCode != 1053)
      FatalFlag = 0;
    else
      FatalFlag = 1;
    return FatalFlag != 0;
  }

  public override bool IsKeyViolation()
  {
    return ErrorCode == 1062;
  }

  [Browsable(false)]
  public int LineNumber
  {
    get {
      return FLineNumber;
    }
  }

  static EMyError()
  {
    RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.Units.MyClassesUni).TypeHandle);
  }
}
}
