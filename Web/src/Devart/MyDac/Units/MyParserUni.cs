/*
 * Builds a sorted keyword table for a MySQL parser from the shared SQL keywords in CRParser plus
 * MySQL-specific words, each paired with a lexeme code from 1000 to 1024. The static constructor
 * runs its dependency constructors, registers Finalization as an exit procedure and then calls
 * Init to fill the list. Init copies the base entries, adds the MySQL ones and sorts the result
 * with CRParser.CRCmpStrings. Finalization frees the list at exit.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac.Units;
using System.Runtime.CompilerServices;

namespace Devart.MyDac.Units
{
    public sealed class MyParserUni
    {
        /// <summary>
        /// Codes run in decimal from lxMyFirst = 1000 to 1020 and continue in hex, with 0x3fd =
        /// 1021 up to 0x400 = 1024.
        /// </summary>
        public const ushort lxMyFirst = 1000;
        public const ushort lxCHARSET = 1000;
        public const ushort lxCOLUMNS = 1001;
        public const ushort lxCREATE = 1002;
        public const ushort lxCROSS = 1003;
        public const ushort lxDELIMITER = 1004;
        public const ushort lxDESC = 1005;
        public const ushort lxDESCRIBE = 1006;
        public const ushort lxEXPLAIN = 1007;
        public const ushort lxFORCE = 1008;
        public const ushort lxFUNCTION = 1009;
        public const ushort lxIGNORE = 1010;
        public const ushort lxNATURAL = 1011;
        public const ushort lxPRIVILEGES = 1012;
        public const ushort lxPROCEDURE = 1013;
        public const ushort lxREPLACE = 1014;
        public const ushort lxSHOW = 1015;
        public const ushort lxSLAVE = 1016;
        public const ushort lxSTATUS = 1017;
        public const ushort lxSTRAIGHT_JOIN = 1018;
        public const ushort lxTRIGGER = 1019;
        public const ushort lxUSE = 1020;
        public const ushort lxHANDLER = 0x3fd;
        public const ushort lxDISTINCTROW = 0x3fe;
        public const ushort lxENGINES = 0x3ff;
        public const ushort lxPROCESSLIST = 0x400;
        /// <summary>
        /// Each entry's string is a keyword and its object is that keyword's lexeme code; Init
        /// builds the list and Finalization frees it.
        /// </summary>
        internal static TStringList MyKeywordLexems;

        static MyParserUni()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Devart.Dac.Units.MemUtils).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(CRParser).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
            // Registering here makes Finalization run at program exit and free the list that Init
            // builds.
            Borland.Delphi.Units.System.AddExitProc(new _FinalizeHandler(MyParserUni.Finalization));
            Init();
        }

        public static void Finalization()
        {
            MyKeywordLexems.Free();
        }

        public static void Init()
        {
            MyKeywordLexems = new TStringList();
            // The base SQL entries are copied in first, and the MySQL words below are added after
            // them.
            MyKeywordLexems.Assign(CRParser.SQLKeywordLexems);
            // Each hex code equals an lx constant, such as 0x3e8 = 1000 = lxCHARSET and 0x3f5 =
            // 1013 = lxPROCEDURE, so changing a constant means changing its literal here too. The
            // order of these calls does not matter, because the list is sorted afterwards.
            MyKeywordLexems.AddObject("CHARSET", 0x3e8);
            MyKeywordLexems.AddObject("COLUMNS", 0x3e9);
            MyKeywordLexems.AddObject("PRIVILEGES", 0x3f4);
            MyKeywordLexems.AddObject("PROCEDURE", 0x3f5);
            MyKeywordLexems.AddObject("FUNCTION", 0x3f1);
            MyKeywordLexems.AddObject("CREATE", 0x3ea);
            MyKeywordLexems.AddObject("REPLACE", 0x3f6);
            MyKeywordLexems.AddObject("DELIMITER", 0x3ec);
            MyKeywordLexems.AddObject("DESC", 0x3ed);
            MyKeywordLexems.AddObject("DESCRIBE", 0x3ee);
            MyKeywordLexems.AddObject("EXPLAIN", 0x3ef);
            MyKeywordLexems.AddObject("USE", 0x3fc);
            MyKeywordLexems.AddObject("IGNORE", 0x3f2);
            MyKeywordLexems.AddObject("FORCE", 0x3f0);
            MyKeywordLexems.AddObject("CROSS", 0x3eb);
            MyKeywordLexems.AddObject("SHOW", 0x3f7);
            MyKeywordLexems.AddObject("SLAVE", 0x3f8);
            MyKeywordLexems.AddObject("STATUS", 0x3f9);
            MyKeywordLexems.AddObject("STRAIGHT_JOIN", 0x3fa);
            MyKeywordLexems.AddObject("TRIGGER", 0x3fb);
            MyKeywordLexems.AddObject("NATURAL", 0x3f3);
            MyKeywordLexems.AddObject("HANDLER", 0x3fd);
            MyKeywordLexems.AddObject("DISTINCTROW", 0x3fe);
            MyKeywordLexems.AddObject("ENGINES", 0x3ff);
            MyKeywordLexems.AddObject("PROCESSLIST", 0x400);
            // CRParser's comparer sets the final order of the combined list, replacing the order
            // the entries were added in.
            MyKeywordLexems.CustomSort(new TStringListSortCompare(CRParser.CRCmpStrings));
        }

        private class Types
        {
            private TMyParser TMyParser;
        }
    }
}
