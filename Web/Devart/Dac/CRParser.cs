// Devart.Dac, unit CRParser: the lexical parser of SQL text the providers use to find clauses,
// parameters and statement ends. Codes: keywords have the code of their entry in the keyword list
// (SQL keywords from 100, provider keywords from 1000), single symbols small positive codes, and
// the other lexems the negative lc codes below; 0 is the end of the text.
namespace Devart.Dac
{
    using System;
    using System.Text;
    using Borland.Vcl;
    using Devart.Dac.Units;

    public partial class TParser : IDisposable
    {
        /// <summary>
        /// lcEnd is zero and the others are negative, so they never collide with symbol codes (1 to
        /// 31) or keyword codes (100 and up).
        /// </summary>
        public const int lcEnd = 0, lcSymbol = -102, lcIdent = -103, lcNumber = -105, lcString = -106,
            lcBlank = -107, lcComment = -108;

        protected internal string FText = "";
        /// <summary>
        /// Pos is 1-based: the index of the next character to read, TextLength + 1 once the text is
        /// used up.
        /// </summary>
        public int Pos = 1;
        /// <summary>
        /// FPrevPos is Pos before the last GetNext, skipped blanks and comments included; FLexemPos
        /// is Pos at the start of the last lexem actually read.
        /// </summary>
        protected internal int FPrevPos = 1;
        protected internal int FLexemPos = 1;
        /// <summary>
        /// FCurrLine counts newlines passed, from 0; FCurrBegLine is the position of the character
        /// after the last newline.
        /// </summary>
        protected internal int FCurrLine;
        protected internal int FCurrBegLine = 1;
        /// <summary>
        /// Both lists are the shared static ones from CRParser, not owned by the parser.
        /// </summary>
        protected internal TStringList FKeywordLexems;
        protected internal TStringList FSymbolLexems;
        public string CommentBegin = "/*";
        public string CommentEnd = "*/";
        public bool OmitBlank = true;
        public bool OmitComment = true;
        public bool Uppered = true;
        /// <summary>
        /// When false, a string lexem loses its outer quotes; doubled quotes inside it stay
        /// doubled.
        /// </summary>
        public bool QuotedString;
        protected internal bool Disposed_;

        public TParser()
        {
            InitParser();
        }

        public TParser(string Text) : this()
        {
            SetText(Text);
        }

        /// <summary>
        /// Reads the rest of the stream from its current position; without an encoding,
        /// Encoding.Default decodes the bytes.
        /// </summary>
        public TParser(TStream Stream, Encoding AEncoding = null) : this()
        {
            int size = (int)(Stream.Size - Stream.Position);
            byte[] b = new byte[size];
            Stream.Read(b, size);
            SetText((AEncoding ?? Encoding.Default).GetString(b));
        }

        public void SetText(string Text)
        {
            // A null text is stored as empty, and ToBegin resets every position and line counter.
            FText = Text ?? "";
            ToBegin();
        }

        public string Text { get { return FText; } }
        public int TextLength { get { return FText.Length; } }
        public int CurrLine { get { return FCurrLine; } }
        public int CurrBegLine { get { return FCurrBegLine; } }

        /// <summary>The character at Index, counted from 1 (#0 past the end).</summary>
        public char get_Text(int Index)
        {
            // Returning #0 past either end lets look-ahead such as get_Text(Pos + 1) run without
            // bound checks.
            return Index >= 1 && Index <= FText.Length ? FText[Index - 1] : '\0';
        }

        protected internal virtual void InitParser()
        {
            // Called from the constructor before any text is set; it is virtual so a derived
            // parser can use other keyword and symbol lists.
            FKeywordLexems = CRParser.SQLKeywordLexems;
            FSymbolLexems = CRParser.SymbolLexems;
        }

        public void ToBegin()
        {
            Pos = 1;
            FPrevPos = 1;
            FLexemPos = 1;
            FCurrLine = 0;
            FCurrBegLine = 1;
        }

        /// <summary>The count of characters read so far.</summary>
        public int CurrPos()
        {
            // A 0-based offset: after reading SELECT from "SELECT a", Pos is 7 and CurrPos is 6.
            return Pos - 1;
        }

        /// <summary>The count of characters read before the last lexem.</summary>
        public int PrevPos()
        {
            // The 0-based offset of the last lexem: reading a from "SELECT a" skips the blank at
            // 7, sets FLexemPos to 8 and so PrevPos gives 7.
            return FLexemPos - 1;
        }

        /// <summary>Steps back to before the last lexem.</summary>
        public void Back()
        {
            // Goes back only one GetNext, skipped blanks and comments included, since each GetNext
            // overwrites FPrevPos.
            Pos = FPrevPos;
        }

        protected internal virtual bool IsAlpha(char Ch)
        {
            // Because this check comes before the symbol lookup, a leading @, # or $ starts an
            // identifier, so @p or #tmp is one lexem.
            return char.IsLetter(Ch) || Ch == '_' || Ch == '$' || Ch == '#' || Ch == '@';
        }

        protected internal virtual bool IsNumber(char Ch)
        {
            return Ch >= '0' && Ch <= '9';
        }

        protected internal virtual bool IsStringQuote(char Ch)
        {
            return Ch == '\'';
        }

        protected internal virtual bool IsIdentQuote(char Ch)
        {
            // Only the double quote is accepted here; ReadLexem maps [ to ] for a class whose
            // IsIdentQuote accepts [.
            return Ch == '"';
        }

        protected internal virtual bool IsInlineComment(int Pos)
        {
            return get_Text(Pos) == '-' && get_Text(Pos + 1) == '-';
        }

        /// <summary>Moves Pos onto the closing quote (doubled quotes stay inside the string).</summary>
        protected internal virtual void ToRightQuote(char RightQuote)
        {
            // Starts just after the opening quote. In 'it''s' the pair of quotes at 4 and 5 is
            // stepped over and the loop stops with Pos 7 on the closing quote; an unclosed quote
            // leaves Pos at TextLength + 1. Newlines inside update the line counters.
            while (Pos <= TextLength)
            {
                char ch = get_Text(Pos);
                if (ch == '\n')
                {
                    FCurrLine++;
                    FCurrBegLine = Pos + 1;
                }
                if (ch == RightQuote)
                {
                    if (get_Text(Pos + 1) == RightQuote)
                        Pos++;
                    else
                        break;
                }
                Pos++;
            }
        }

        private bool At(string s)
        {
            // An empty marker never matches, so an empty CommentBegin turns block comments off;
            // text too short for the marker compares unequal.
            return !string.IsNullOrEmpty(s) && string.CompareOrdinal(FText, Pos - 1, s, 0, s.Length) == 0;
        }

        /// <summary>Reads the next lexem, skipping blanks and comments as OmitBlank and OmitComment say.</summary>
        public virtual int GetNext(out string Lexem)
        {
            // Set before blanks and comments are skipped, so Back also re-reads them.
            FPrevPos = Pos;
            while (true)
            {
                int code = ReadLexem(out Lexem);
                if ((code == lcBlank && OmitBlank) || (code == lcComment && OmitComment))
                    continue;
                return code;
            }
        }

        public int GetNextCode()
        {
            string s;
            return GetNext(out s);
        }

        private int ReadLexem(out string Lexem)
        {
            FLexemPos = Pos;
            if (Pos > TextLength)
            {
                Lexem = "";
                return lcEnd;
            }
            int start = Pos;
            char ch = get_Text(Pos);
            // Blanks are tested first, then inline comments, then block comments, then quotes,
            // numbers, words and symbols; the order decides, for example, that -- is a comment and
            // not two minus signs.
            if (char.IsWhiteSpace(ch))
            {
                while (Pos <= TextLength && char.IsWhiteSpace(get_Text(Pos)))
                {
                    if (get_Text(Pos) == '\n')
                    {
                        FCurrLine++;
                        FCurrBegLine = Pos + 1;
                    }
                    Pos++;
                }
                Lexem = FText.Substring(start - 1, Pos - start);
                return lcBlank;
            }
            if (IsInlineComment(Pos))
            {
                // The comment stops before the line break, so the newline is read next as a blank
                // and counted there.
                while (Pos <= TextLength && get_Text(Pos) != '\n' && get_Text(Pos) != '\r')
                    Pos++;
                Lexem = FText.Substring(start - 1, Pos - start);
                return lcComment;
            }
            if (At(CommentBegin))
            {
                int end = FText.IndexOf(CommentEnd, Pos - 1 + CommentBegin.Length, StringComparison.Ordinal);
                int stop = end < 0 ? TextLength : end + CommentEnd.Length;
                for (int i = Pos; i <= stop; i++)
                    if (get_Text(i) == '\n')
                    {
                        FCurrLine++;
                        FCurrBegLine = i + 1;
                    }
                Pos = stop + 1;
                Lexem = FText.Substring(start - 1, Pos - start);
                return lcComment;
            }
            if (IsStringQuote(ch) || IsIdentQuote(ch))
            {
                bool isString = IsStringQuote(ch);
                char right = ch == '[' ? ']' : ch;
                Pos++;
                ToRightQuote(right);
                // Steps past the closing quote when one was found.
                if (Pos <= TextLength)
                    Pos++;
                Lexem = FText.Substring(start - 1, Pos - start);
                // Only strings are unquoted; identifiers keep their quotes, and a lone quote at
                // the end of the text is left as it is.
                if (isString && !QuotedString && Lexem.Length >= 2)
                    Lexem = Lexem.Substring(1, Lexem.Length - 2);
                return isString ? lcString : lcIdent;
            }
            if (IsNumber(ch))
            {
                // Digits and dots form one lexem, so 1.2.3 is a single number. An exponent is
                // taken only before a digit or a sign and digit: 2E-3 is one lexem, while in 1e
                // the e is left to be read as an identifier.
                while (Pos <= TextLength && (IsNumber(get_Text(Pos)) || get_Text(Pos) == '.'))
                    Pos++;
                if ((get_Text(Pos) == 'e' || get_Text(Pos) == 'E') && (IsNumber(get_Text(Pos + 1))
                    || ((get_Text(Pos + 1) == '-' || get_Text(Pos + 1) == '+') && IsNumber(get_Text(Pos + 2)))))
                {
                    Pos += 2;
                    while (Pos <= TextLength && IsNumber(get_Text(Pos)))
                        Pos++;
                }
                Lexem = FText.Substring(start - 1, Pos - start);
                return lcNumber;
            }
            if (IsAlpha(ch))
            {
                while (Pos <= TextLength && (IsAlpha(get_Text(Pos)) || IsNumber(get_Text(Pos))))
                    Pos++;
                Lexem = FText.Substring(start - 1, Pos - start);
                // A word found in the keyword list returns the code stored with it (uppercased
                // when Uppered); any other word, such as a1, is lcIdent.
                int i = FKeywordLexems == null ? -1 : FKeywordLexems.IndexOf(Lexem);
                if (i >= 0)
                {
                    if (Uppered)
                        Lexem = Lexem.ToUpperInvariant();
                    return Convert.ToInt32(FKeywordLexems.get_Objects(i));
                }
                return lcIdent;
            }
            // Two-character symbols are tried first whenever two characters remain, so <= gives 26
            // rather than < then =, and := gives 30.
            if (Pos < TextLength)
            {
                int j = FSymbolLexems.IndexOf(FText.Substring(Pos - 1, 2));
                if (j >= 0)
                {
                    Pos += 2;
                    Lexem = FText.Substring(start - 1, 2);
                    return Convert.ToInt32(FSymbolLexems.get_Objects(j));
                }
            }
            // A single character that is not in the symbol list, such as a backslash, returns
            // lcSymbol.
            Pos++;
            Lexem = ch.ToString();
            int k = FSymbolLexems.IndexOf(Lexem);
            return k >= 0 ? Convert.ToInt32(FSymbolLexems.get_Objects(k)) : lcSymbol;
        }

        /// <summary>Reads on to the lexem of that code; returns the code, or 0 at the end.</summary>
        public int ToLexem(int Code)
        {
            string s;
            while (true)
            {
                // The matched lexem is consumed; with Code 0 the end of text matches first and 0
                // is returned.
                int c = GetNext(out s);
                if (c == Code)
                    return Code;
                if (c == lcEnd)
                    return 0;
            }
        }

        /// <summary>Reads on to the lexem of that text (any case); false at the end.</summary>
        public bool ToLexem(string Lexem)
        {
            string s;
            while (true)
            {
                int c = GetNext(out s);
                if (c == lcEnd)
                    return false;
                // Compares the lexem text ignoring case; a string lexem is compared without its
                // quotes unless QuotedString is set.
                if (string.Equals(s, Lexem, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
        }

        public virtual void Destroy()
        {
            FText = "";
            Pos = 1;
        }

        public void Dispose()
        {
            // Disposed_ makes Destroy run only once, however often Dispose or Free is called.
            if (!Disposed_)
            {
                Disposed_ = true;
                Destroy();
            }
        }

        public void Free()
        {
            Dispose();
        }
    }

    /// <summary>The parser of SQL: the clauses of a SELECT (FClauses) and positions in the text.</summary>
    public partial class TSQLParser : TParser
    {
        /// <summary>
        /// Empty here, so IsClauseLexem answers false for every code until the array is filled.
        /// </summary>
        protected internal int[] FClauses = new int[0];

        public TSQLParser()
        {
        }

        /// <summary>True when Code starts a clause of the SELECT (WHERE, GROUP, ORDER, ...).</summary>
        public bool IsClauseLexem(int Code)
        {
            return Array.IndexOf(FClauses, Code) >= 0;
        }

        /// <summary>The position (characters read) of the first clause at the top level after FROM,
        /// or the end of the text.</summary>
        public int FindClausePos()
        {
            // Restarts from the beginning, so the caller's reading position is lost. Parentheses
            // are counted by lexem, so clauses inside subqueries are skipped and parentheses
            // within strings or comments are ignored; for "SELECT a FROM t WHERE x" with WHERE a
            // clause code, the result is 16, the offset of WHERE.
            ToBegin();
            int depth = 0;
            string s;
            while (true)
            {
                int c = GetNext(out s);
                if (c == lcEnd)
                    return TextLength;
                if (s == "(")
                    depth++;
                else if (s == ")")
                    depth--;
                else if (depth == 0 && IsClauseLexem(c))
                    return PrevPos();
            }
        }
    }
}

namespace Devart.Dac.Units
{
    using System;
    using Borland.Vcl;

    public sealed partial class CRParser
    {
        /// <summary>
        /// The code of ';', the seventh entry of the symbol list.
        /// </summary>
        public const int lxSemicolon = 7;

        /// <summary>The SQL keywords, each with its code (from 100, in alphabetical order).</summary>
        public static TStringList SQLKeywordLexems;

        /// <summary>The symbols, each with its code (';' is 7).</summary>
        public static TStringList SymbolLexems;

        /// <summary>
        /// Codes are given in the written order before sorting, and the sort moves each code with
        /// its word, so ALL stays 100, SELECT 136 and WHERE 142.
        /// </summary>
        static CRParser()
        {
            string[] words = {
                "ALL", "AND", "AS", "BEGIN", "BY", "CASE", "DELETE", "DISTINCT", "ELSE", "END",
                "FOR", "FROM", "FULL", "GROUP", "HAVING", "IN", "INNER", "INSERT", "INTO", "IS",
                "JOIN", "LEFT", "LIMIT", "LOCK", "MERGE", "NOT", "NULL", "ON", "OR", "ORDER",
                "OUTER", "PARTITION", "RETURNING", "RIGHT", "ROLLUP", "ROWS", "SELECT", "SET", "TABLE", "UNION",
                "UPDATE", "VALUES", "WHERE" };
            SQLKeywordLexems = new TStringList();
            for (int i = 0; i < words.Length; i++)
                SQLKeywordLexems.AddObject(words[i], 100 + i);
            // CustomSort orders the list with CRCmpStrings, so the keywords end up ordered
            // ignoring case.
            SQLKeywordLexems.CustomSort(new TStringListSortCompare(CRCmpStrings));

            string[] symbols = { "(", ")", ",", ".", "=", ":", ";", "<", ">", "+", "-", "*", "/", "?", "@",
                "[", "]", "%", "&", "|", "^", "~", "!", "{", "}", "<=", ">=", "<>", "!=", ":=", "||" };
            // The symbol list is not sorted; codes follow the written order from 1, with the
            // two-character symbols last (26 to 31).
            SymbolLexems = new TStringList();
            for (int i = 0; i < symbols.Length; i++)
                SymbolLexems.AddObject(symbols[i], i + 1);
        }

        /// <summary>Orders keyword lists: case-insensitive, ordinal.</summary>
        public static int CRCmpStrings(TStringList List, int Index1, int Index2)
        {
            // Ignoring case, select and SELECT compare equal; the other characters compare by
            // their ordinal values.
            return string.Compare(List.get_Strings(Index1), List.get_Strings(Index2), StringComparison.OrdinalIgnoreCase);
        }
    }
}
