// Devart.Sdac, unit MSParser: the lexer of SQL Server's SQL. It reads identifiers quoted with
// brackets or double quotes, N'...' strings, @variables and the keywords of Transact-SQL scripts
// (CREATE/ALTER PROCEDURE, FUNCTION, TRIGGER, BEGIN, DECLARE, EXEC, USE), which the script processor
// looks at to keep a whole definition as one statement and to end a batch.
namespace Devart.Sdac
{
    using System.Text;
    using Borland.Vcl;
    using Devart.Dac;
    using Devart.Sdac.Units;

    /// <summary>The codes of SQL Server's keywords (those of the base SQL list keep their codes).</summary>
    public enum TMSLexem
    {
        sBegin = 103,
        sAlter = 1000, sCreate, sDeclare, sExec, sExecute, sFunction, sProcedure, sTrigger, sUse
    }

    public partial class TMSParser : TSQLParser
    {
        public TMSParser()
        {
        }

        public TMSParser(string Text) : this()
        {
            SetText(Text);
        }

        public TMSParser(TStream Stream, Encoding AEncoding) : this()
        {
            int size = (int)(Stream.Size - Stream.Position);
            byte[] b = new byte[size];
            Stream.Read(b, size);
            SetText((AEncoding ?? Encoding.Default).GetString(b));
        }

        protected internal override void InitParser()
        {
            base.InitParser();
            FKeywordLexems = MSParserUni.MSKeywordLexems;
            // The clauses that end the FROM list of a SELECT.
            FClauses = new int[] { 142, 113, 114, 129, 139, 110 };
        }

        /// <summary>[name] and "name" are quoted identifiers.</summary>
        protected internal override bool IsIdentQuote(char Ch)
        {
            return Ch == '"' || Ch == '[';
        }
    }
}

namespace Devart.Sdac.Units
{
    using System;
    using Borland.Vcl;
    using Devart.Dac.Units;

    public sealed partial class MSParserUni
    {
        /// <summary>The SQL keywords with SQL Server's added (codes of TMSLexem).</summary>
        public static readonly TStringList MSKeywordLexems;

        static MSParserUni()
        {
            MSKeywordLexems = new TStringList();
            for (int i = 0; i < CRParser.SQLKeywordLexems.Count; i++)
                MSKeywordLexems.AddObject(CRParser.SQLKeywordLexems.get_Strings(i), CRParser.SQLKeywordLexems.get_Objects(i));
            foreach (Devart.Sdac.TMSLexem l in Enum.GetValues(typeof(Devart.Sdac.TMSLexem)))
                if ((int)l >= 1000)
                    MSKeywordLexems.AddObject(l.ToString().Substring(1).ToUpperInvariant(), (int)l);
            MSKeywordLexems.CustomSort(new TStringListSortCompare(CRParser.CRCmpStrings));
        }
    }

    /// <summary>The unit of the provider's messages; the files built name none of them.</summary>
    public sealed partial class MSConstsUni
    {
    }
}

namespace Devart.Sdac
{
    public partial class TMSScriptProcessor
    {
        /// <summary>The statement kind of a whole definition (CREATE/ALTER PROCEDURE, FUNCTION,
        /// TRIGGER, a BEGIN or DECLARE block): the base's block kind, sent as one statement, never
        /// split or combined.</summary>
        private const int stPLSQLCompiler = stBlockMask;
    }
}
