// The SQL Server provider (Devart/Sdac, UniDac/SQLServer) without a server: its registration with
// UniDAC and the classes the provider hands the core, then the rules its OLE DB access rests on
// (the Transact-SQL lexer, {fn} escapes, OLE DB type mapping, DB_NUMERIC values, the parameter
// buffer, the pool's parameters).
namespace Devart.Tests
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    using Borland.Vcl;
    using Devart.Dac;
    using Devart.Dac.Units;
    using Devart.Sdac;
    using Devart.Sdac.Units;
    using Devart.UniDac;
    using Devart.UniDac.SQLServer;
    using Xunit;

    public class SdacProviderTests
    {
        [Fact]
        public void TheProviderRegistersWithUniDacAndHandsItsClasses()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.SQLServer.Units.SQLServerUniProvider).TypeHandle);
            TStringList names = new TStringList();
            Devart.UniDac.Units.UniProvider.UniProviders.GetProviderNames(names);
            Assert.True(names.IndexOf("SQL Server") >= 0);

            TUniProvider p = Devart.UniDac.Units.UniProvider.UniProviders.GetProvider("SQL Server");
            Assert.IsType<TSQLServerUniProvider>(p);
            Assert.IsType<TOLEDBConnection>(p.GetConnectionClass().__n44d8890f883820620ec58307());
            Assert.IsType<TOLEDBCommand>(p.GetCommandClass().__n44d8890f883820620ec58307());
            Assert.IsType<TMSParser>(p.GetParserClass().__n44d8890f883820620ec58307("select 1"));

            // Options given to a connection reach it through the provider's option list.
            TMSConnectionParameters prm = new TMSConnectionParameters();
            TStringList options = new TStringList();
            options.Add("Authentication=Windows");
            options.Add("PacketSize=8192");
            p.SetObjectProps(prm, options, false);
            Assert.Equal(TMSAuthentication.auWindows, prm.Authentication);
            Assert.Equal(8192, prm.PacketSize);

            TUniSqlFormatter f = (TUniSqlFormatter)p.GetSqlFormatterClass().__n44d8890f883820620ec58307();
            Assert.Equal("SELECT LEN(name), LTRIM(RTRIM(x)) FROM t WHERE '{fn USER}' = [a{b]",
                f.Expand("SELECT {fn CHAR_LENGTH(name)}, {fn TRIM(x)} FROM t WHERE '{fn USER}' = [a{b]"));
        }

        [Fact]
        public void PooledConnectionsShareParametersOnlyWhenEqual()
        {
            TMSConnectionParameters a = new TMSConnectionParameters(), b = new TMSConnectionParameters();
            foreach (TMSConnectionParameters c in new[] { a, b })
            {
                c.Server = "127.0.0.1";
                c.SetProp(38, "Sales");
            }
            Assert.True(a.Equals(b));
            b.SetProp(1017, "Deutsch");
            Assert.False(a.Equals(b));
            TMSConnectionParameters copy = new TMSConnectionParameters();
            copy.Assign(b);
            Assert.True(copy.Equals(b));
        }
    }

    public class SdacRuleTests
    {
        private static string Lexems(string sql) => ParserTests.Lexems(new TMSParser(sql));

        [Fact]
        public void TransactSqlQuotesVariablesAndKeywords()
        {
            Assert.Equal("[SELECT][[order id]][,][\"x y\"][FROM][t][WHERE][a][=][@p1]",
                Lexems("select [order id], \"x y\" from t where a = @p1"));
            TMSParser p = new TMSParser("create procedure p as exec q");
            Assert.Equal((int)TMSLexem.sCreate, p.GetNextCode());
            Assert.Equal((int)TMSLexem.sProcedure, p.GetNextCode());
            Assert.Equal((int)TMSLexem.sExec, p.ToLexem((int)TMSLexem.sExec));
            // The first clause after FROM at the top level, not the one inside brackets or a subquery.
            TMSParser q = new TMSParser("select * from [where] w join (select a from b where c = 1) s on 1 = 1 order by 1");
            Assert.Equal("select * from [where] w join (select a from b where c = 1) s on 1 = 1 ".Length, q.FindClausePos());
        }

        private sealed class Script : TMSScriptProcessor
        {
            public readonly System.Collections.Generic.List<string> Sent = new System.Collections.Generic.List<string>();
            public Script(TDAScript Owner) : base(Owner) { }
            protected internal override void DoBeforeStatementExecute(ref string SQL, int StatementType, ref bool Omit)
            {
                Sent.Add(StatementType + " " + SQL);
                Omit = true;
            }
        }

        [Fact]
        public void AProcedureOfAScriptIsAWholeDefinitionThoughBlanksOrCommentsLieInIt()
        {
            TDAScript script = new TDAScript(null);
            script.SQL.Text = "CREATE /* sales */ PROCEDURE p AS SELECT 1;\nALTER\nFUNCTION f() RETURNS TABLE AS RETURN SELECT 1 x;\nSELECT 3;";
            Script p = new Script(script);
            p.ExecuteScript();
            Assert.Equal(new[] { "32768 CREATE /* sales */ PROCEDURE p AS SELECT 1", "32768 ALTER\r\nFUNCTION f() RETURNS TABLE AS RETURN SELECT 1 x", "0 SELECT 3" },
                p.Sent.ToArray());
        }

        [Fact]
        public void OleDbColumnTypesBecomeFieldTypes()
        {
            ushort t = 0;
            // numeric(5,0) with SensibleBCDMapping is an integer, numeric(15,0) a 64-bit integer.
            Assert.True(OLEDBAccessUni.ConvertOLEDBTypeToInternalFormat(131, false, false, false, true, 5, 0, false, false, false, ref t, 9));
            Assert.Equal(MemData.dtInteger, t);
            Assert.True(OLEDBAccessUni.ConvertOLEDBTypeToInternalFormat(131, false, false, false, true, 15, 0, false, false, false, ref t, 9));
            Assert.Equal(MemData.dtInt64, t);
            // numeric(20,4): FMTBCD when enabled, else BCD does not fit, so a float.
            Assert.True(OLEDBAccessUni.ConvertOLEDBTypeToInternalFormat(131, false, true, true, false, 20, 4, false, false, false, ref t, 9));
            Assert.Equal(MemData.dtFMTBCD, t);
            Assert.True(OLEDBAccessUni.ConvertOLEDBTypeToInternalFormat(131, false, true, false, false, 20, 4, false, false, false, ref t, 9));
            Assert.Equal(MemData.dtFloat, t);
            // nvarchar(max) is a wide memo with WideMemos, nvarchar(10) a wide string with WideStrings.
            Assert.True(OLEDBAccessUni.ConvertOLEDBTypeToInternalFormat(130, true, false, false, false, 0, 0, true, true, false, ref t, 9));
            Assert.Equal(MemData.dtWideMemo, t);
            Assert.True(OLEDBAccessUni.ConvertOLEDBTypeToInternalFormat(130, false, false, false, false, 0, 0, true, true, false, ref t, 9));
            Assert.Equal(MemData.dtWideString, t);
            Assert.False(OLEDBAccessUni.ConvertOLEDBTypeToInternalFormat(0x1234, false, false, false, false, 0, 0, false, false, false, ref t, 9));
        }

        [Fact]
        public void DbNumericValuesKeepSignAndScale()
        {
            DB_NUMERIC n = new DB_NUMERIC();
            n.__Initialize__();
            n.precision = 10;
            n.scale = 2;
            n.sign = 0;
            BitConverter.GetBytes(12345L).CopyTo(n.val, 0);
            Assert.Equal(-123.45, OLEDBAccessUni.DBNumericToDouble(n));
            Assert.Equal(-123.45m, OLEDBAccessUni.DBNumericToBCD(n).ToDecimal());
            DB_NUMERIC m = OLEDBAccessUni.DecimalToDBNumeric(0.05m);
            Assert.Equal(0.05, OLEDBAccessUni.DBNumericToDouble(m));
            Assert.Equal("dbo.[order lines]", OLEDBAccessUni.GenerateTableName("Sales", "dbo", "order lines", "Sales"));
            Assert.Equal("Archive.dbo.orders", OLEDBAccessUni.GenerateTableName("Archive", "dbo", "orders", "Sales"));
        }

        [Fact]
        public void ParametersAreBoundAndWrittenIntoTheBuffer()
        {
            TOLEDBParamDesc name = new TOLEDBParamDesc(), id = new TOLEDBParamDesc(), note = new TOLEDBParamDesc();
            name.SetDataType(MemData.dtString);
            name.SetParamType(TParamDirection.pdInput);
            name.SetValue("O'Hara");
            id.SetDataType(MemData.dtInteger);
            id.SetParamType(TParamDirection.pdInputOutput);
            id.SetValue(42);
            note.SetDataType(MemData.dtString);
            note.SetParamType(TParamDirection.pdInput);
            note.SetNull(true);
            TParamsAccessorData data = new TParamsAccessorData();
            data.rgBindings = new DBBINDING[3];
            uint size = 0;
            OLEDBAccessUni.FillBindingForParam(1, name, null, ref data.rgBindings[0], ref size, true, false);
            OLEDBAccessUni.FillBindingForParam(2, id, null, ref data.rgBindings[1], ref size, true, false);
            OLEDBAccessUni.FillBindingForParam(3, note, null, ref data.rgBindings[2], ref size, true, false);
            Assert.Equal(129, data.rgBindings[0].wType);             // DBTYPE_STR
            Assert.Equal(3u, data.rgBindings[1].eParamIO);           // input and output
            Assert.Equal(0u, data.rgBindings[1].obStatus % 8);
            Assert.True(data.rgBindings[1].obStatus >= data.rgBindings[0].obValue + data.rgBindings[0].cbMaxLen);
            data.ExecuteParams.pData = Marshal.AllocHGlobal((int)size);
            try
            {
                IntPtr[] handles = null;
                OLEDBAccessUni.SaveParamValue(name, data.rgBindings[0], ref data, ref handles, 9, 9);
                OLEDBAccessUni.SaveParamValue(id, data.rgBindings[1], ref data, ref handles, 9, 9);
                OLEDBAccessUni.SaveParamValue(note, data.rgBindings[2], ref data, ref handles, 9, 9);
                IntPtr p = data.ExecuteParams.pData;
                Assert.Equal("O'Hara", Marshal.PtrToStringAnsi(IntPtr.Add(p, (int)data.rgBindings[0].obValue)));
                Assert.Equal(6, Marshal.ReadInt32(p, (int)data.rgBindings[0].obLength));
                Assert.Equal(42, Marshal.ReadInt32(p, (int)data.rgBindings[1].obValue));
                Assert.Equal(3, Marshal.ReadInt32(p, (int)data.rgBindings[2].obStatus));   // DBSTATUS_S_ISNULL
            }
            finally
            {
                Marshal.FreeHGlobal(data.ExecuteParams.pData);
            }
        }
    }
}
