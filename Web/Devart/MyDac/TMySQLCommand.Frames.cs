// The frames of TMySQLCommand's nested routines: the locals that a Delphi routine shares with the
// routines nested in it, passed to them by reference.
namespace Devart.MyDac
{
    using System.Text;
    using Devart.Dac;

    public partial class TMySQLCommand
    {
        /// <summary>Locals of GetSPParams: the routine's name.</summary>
        internal struct ProcNameFrame
        {
            public string Name;
        }

        /// <summary>Locals of the routine-source parser: its text and where RETURNS begins.</summary>
        internal struct ProcSourceFrame
        {
            public string aProcSrc;
            public int aReturnsBeginPos;
        }

        /// <summary>Locals of the RETURNS parser: the parser and the last token read.</summary>
        internal struct ParserFrame
        {
            public TMyParser Parser;
            public int aCurrToken;
        }

        /// <summary>Locals of Execute: the SQL text being built with the parameter values.</summary>
        internal struct ExecuteFrame
        {
            public StringBuilder SQL;
        }

        /// <summary>Locals of the parameter search: the count of INOUT/OUT parameters met.</summary>
        internal struct ParamSearchFrame
        {
            public int IOParamCnt;
        }
    }
}
