/*
 * Adapts the general SQL parser to the Oracle dialect. InitParser installs the Oracle keyword
 * table, block comment markers, alternative quoting and a ten-entry clause list. GetNext tracks
 * whether the parser is inside a wrapped block, and IsMacroAllowed reads that flag to refuse
 * macros there, so FInWrapped is the only state the overrides share.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Devart.Dac;
using Devart.Odac.Units;

namespace Devart.Odac
{
  [TUnitName("Devart.Odac.OraParserUni")]
  public partial class TOraParser : TSQLParser
  {
    protected internal override void InitParser()
    {
      // Base initialisation runs first, so the settings below replace whatever it set rather than
      // being overwritten by it.
      base.InitParser();
      FKeywordLexems = OraParserUni.OraKeywordLexems;
      CommentBegin = "/*";
      CommentEnd = "*/";
      AlternativeQuoting = true;
      FClauses = new Int32[10];
      FClauses[0] = 142;
      FClauses[1] = 1021;
      FClauses[2] = 1002;
      FClauses[3] = 113;
      FClauses[4] = 114;
      FClauses[5] = 140;
      FClauses[6] = 117;
      FClauses[7] = 124;
      FClauses[8] = 129;
      FClauses[9] = 110;
    }

    /// <summary>
    /// Lexem 1027 starts a wrapped block. A "/" at column 0 ends it. While inside the block, macros
    /// are disabled.
    /// </summary>
    public override Int32 GetNext(out String Lexem)
    {
      Int32 result;
      result = base.GetNext(out Lexem);
      // A block ends only on a slash that is a whole lexem and is the first token on its line; a
      // slash later in a line keeps FInWrapped true, and another 1027 inside the block changes
      // nothing.
      if (result == 1027)
        FInWrapped = true;
      else if (FInWrapped && (string.CompareOrdinal(Lexem, "/") == 0) && (PrevCol() == 0))
        FInWrapped = false;

      return result;
    }

    public override Boolean IsMacroAllowed(Int32 Code)
    {
      Boolean result;
      if (FInWrapped)
        result = false;
      else
        result = base.IsMacroAllowed(Code);

      return result;
    }

    public TOraParser([In]String Text)
      : base(Text)
    {
    }

    public TOraParser([In]TStream Stream, [DefaultParameterValueAttribute(null)] System.Text.Encoding AEncoding)
      : base(Stream, AEncoding)
    {
    }

    public TOraParser()
    {
    }

    internal Boolean FInWrapped;
  }
}
