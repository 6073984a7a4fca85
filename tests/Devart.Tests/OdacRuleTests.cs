// The rules the Oracle provider rests on that run without an Oracle client: the naming of objects
// (schema, table, database link), the tables of a query, the clauses the Oracle parser knows, and
// the version numbers of the client and server.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Borland.Vcl;
using Devart.Dac;
using Devart.Odac;
using Devart.Odac.Units;
using Devart.UniDac;
using Devart.UniDac.Oracle;
using Xunit;

namespace Devart.Tests
{
    public class OdacRuleTests
    {
        [Fact]
        public void ObjectNamesSplitAtDotsAndDatabaseLinkOutsideQuotes()
        {
            TOCISQLInfo info = new TOCISQLInfo();
            TExtTableInfo t = new TExtTableInfo();
            info.SplitObjectName("scott.\"Emp.Hist\"@sales.world", ref t);
            Assert.Equal("scott", t.Schema);
            Assert.Equal("\"Emp.Hist\"", t.Table);
            Assert.Equal("sales.world", t.DBLink);
            Assert.Equal("", t.Catalog);

            // Unquoted parts take Oracle's upper case; quoted ones keep theirs.
            Assert.Equal("SCOTT.\"Emp\"", info.NormalizeName("scott.\"Emp\"", false, false));
            Assert.Equal("SCOTT.EMP@SALES", info.NormalizeName("scott.emp@sales", false, false));
            Assert.Equal("\"MY TABLE\"", info.NormalizeName("my table", false, false));
        }

        [Fact]
        public void AQuotedNameKeepsItsQuotesBesideAQuotedDatabaseLink()
        {
            TOCISQLInfo info = new TOCISQLInfo();
            Assert.Equal("\"Emp\"@\"Sales\"", info.NormalizeName("\"Emp\"@\"Sales\"", false, false));
            Assert.Equal("SCOTT.\"Emp\"@\"Sales\"", info.NormalizeName("scott.\"Emp\"@\"Sales\"", false, false));
        }

        [Fact]
        public void TablesOfTheTopLevelFromListWithAliasesAndLinks()
        {
            TOCISQLInfo info = new TOCISQLInfo();
            TCRTablesInfo tables = new TCRTablesInfo(TCRTableInfo.__n70839da1c91b10f6441df297.__nb235c1e93c71e7796b98d39c);
            info.ParseTablesInfo("SELECT e.ename, d.dname FROM scott.emp e, dept@remote d WHERE e.deptno = d.deptno", tables);
            Assert.Equal(2, tables.Count);
            Assert.Equal("SCOTT.EMP", tables[0].TableName);
            Assert.Equal("E", tables[0].TableAlias);
            Assert.Equal("DEPT@REMOTE", tables[1].TableName);
            Assert.Equal("D", tables[1].TableAlias);
        }

        [Fact]
        public void HierarchicalAndSetClausesEndTheFromList()
        {
            string sql = "SELECT id FROM emp START WITH mgr IS NULL CONNECT BY PRIOR id = mgr";
            TOraParser p = new TOraParser(sql);
            Assert.Equal(sql.IndexOf("START"), p.FindClausePos());
            sql = "SELECT id FROM emp MINUS SELECT id FROM old_emp";
            Assert.Equal(sql.IndexOf("MINUS"), new TOraParser(sql).FindClausePos());
        }

        [Fact]
        public void ServerListHoldsTheTopLevelNamesOfTnsnamesAndItsIncludes()
        {
            string dir = Path.Combine(Path.GetTempPath(), "odac-tns-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                File.WriteAllText(Path.Combine(dir, "more.ora"), "REMOTE = (DESCRIPTION = (ADDRESS = (HOST = 127.0.0.1)))\n");
                File.WriteAllText(Path.Combine(dir, "tnsnames.ora"),
                    "# comment = (not a name)\n" +
                    "ORCL =\n  (DESCRIPTION =\n    (ADDRESS = (PROTOCOL = TCP)(HOST = 127.0.0.1)(PORT = 1521))\n" +
                    "    (CONNECT_DATA = (SERVICE_NAME = orcl)))\n" +
                    "SALES, SALES.WORLD = (DESCRIPTION = (ADDRESS = (HOST = 127.0.0.1)))\n" +
                    "IFILE = more.ora\n");
                TOraServerEnumerator e = new TOraServerEnumerator();
                e.SetProp(104, dir);
                TStringList list = new TStringList();
                e.GetServerList(list);
                string[] names = new string[list.Count];
                for (int i = 0; i < names.Length; i++)
                    names[i] = list.get_Strings(i);
                Assert.Equal(new[] { "ORCL", "SALES", "SALES.WORLD", "REMOTE" }, names);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ScriptConnectStringsGiveUserPasswordServerAndMode()
        {
            string u = null, p = null, s = null;
            TConnectMode m = TConnectMode.cmNormal;
            OraClassesUni.ParseConnectString("scott/tiger@orcl", ref u, ref p, ref s, ref m);
            Assert.Equal(new[] { "scott", "tiger", "orcl" }, new[] { u, p, s });
            Assert.Equal(TConnectMode.cmNormal, m);
            OraClassesUni.ParseConnectString(" sys/p@ss@db.world AS SYSDBA ", ref u, ref p, ref s, ref m);
            Assert.Equal(new[] { "sys", "p@ss", "db.world" }, new[] { u, p, s });
            Assert.Equal(TConnectMode.cmSysDBA, m);
            OraClassesUni.ParseConnectString("hr", ref u, ref p, ref s, ref m);
            Assert.Equal(new[] { "hr", "", "" }, new[] { u, p, s });

            // a script's CONNECT opens its connection in the mode it names (the connect itself
            // can't run here: the connection needs the Windows API)
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.Oracle.Units.OracleUniProvider).TypeHandle);
            TUniConnection c = new TUniConnection(null);
            c.ProviderName = "Oracle";
            TUniScript script = new TUniScript(null);
            script.Connection = c;
            TOraScriptProcessor sp = new TOraScriptProcessor(script);
            string sql = "CONNECT sys/pw@orcl AS SYSDBA";
            bool omit = false;
            Assert.ThrowsAny<Exception>(() => sp.DoBeforeStatementExecute(ref sql, 258, ref omit));
            Assert.Equal(new[] { "sys", "pw", "orcl" }, new[] { c.Username, c.Password, c.Server });
            TOption mode = c.GetProvider().GetConnectionOptions().FindOption("ConnectMode");
            Assert.Equal(TConnectMode.cmSysDBA, mode.GetValue(c.SpecificOptions.get_Values("Oracle.ConnectMode")));
        }

        [Fact]
        public void AWaitThatTimesOutGoesOnWhenTheTimeoutHandlerSaysSo()
        {
            // its listen connection needs the Windows API, so the alerter is taken without it
            TOCIAlerter a = (TOCIAlerter)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(TOCIAlerter));
            a.SetProp(1061, 5);
            Assert.False(a.ProcessError(1));
            a.OnTimeOut += (ref bool Continue) => Continue = true;
            Assert.True(a.ProcessError(1));
        }

        [Fact]
        public void AnAlertReceivedReachesTheOnEventHandler()
        {
            // its listen connection needs the Windows API, so the alerter is taken without it
            TOCIAlerter a = (TOCIAlerter)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(TOCIAlerter));
            a.FWaitCommand = new TOCICommand();
            a.FWaitCommand.ParseSQL("begin DBMS_ALERT.WaitAny(:Name, :Message, :Status, :TimeOut); end;", a.FWaitCommand.Params);
            a.FWaitCommand.Params.ParamByName("Name").SetValue("ORDERS");
            a.FWaitCommand.Params.ParamByName("Message").SetValue("order 7 paid");
            a.FWaitCommand.Params.ParamByName("Status").SetValue(0);
            string received = null;
            a.OnEvent = (EventName, Message) => received = EventName + ": " + Message;
            Assert.True(a.ProcessWaitResult());
            Assert.Equal("ORDERS: order 7 paid", received);
        }

        [Fact]
        public void OracleDatesAndPrecisionsConvert()
        {
            IntPtr buf = Marshal.AllocHGlobal(7);
            try
            {
                OraClassesUni.DateTimeToOraDate(new DateTime(1999, 12, 31, 23, 59, 58), buf);
                byte[] b = new byte[7];
                Marshal.Copy(buf, b, 0, 7);
                Assert.Equal(new byte[] { 119, 199, 12, 31, 24, 60, 59 }, b);
                Assert.Equal(new DateTime(1999, 12, 31, 23, 59, 58), OraClassesUni.OraDateToDateTime(buf).ToDateTime());
            }
            finally
            {
                Marshal.FreeHGlobal(buf);
            }
            int prec = 0, scale = 0;
            OraClassesUni.GetPrecAndScale("38, 10", ref prec, ref scale);
            Assert.Equal(38, prec);
            Assert.Equal(10, scale);
            Assert.Throws<EConvertError>(() => OraClassesUni.GetPrecAndScale("x,1", ref prec, ref scale));
        }

        [Fact]
        public void OracleProviderRegistersWithUniDacWithItsClassesAndOptions()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.Oracle.Units.OracleUniProvider).TypeHandle);
            TStringList names = new TStringList();
            Devart.UniDac.Units.UniProvider.UniProviders.GetProviderNames(names);
            Assert.True(names.IndexOf("Oracle") >= 0);
            TUniProvider p = Devart.UniDac.Units.UniProvider.UniProviders.GetProvider("Oracle");
            Assert.IsType<TOracleUniProvider>(p);
            Assert.Same(TOCIConnection.MetaTOCIConnection.Instance, p.GetConnectionClass());
            Assert.Same(TOraParser.ed.aam, p.GetParserClass());
            TOption direct = p.GetConnectionOptions().FindOption("Direct");
            Assert.NotNull(direct);
            Assert.Equal(1043, direct.Code);
        }

        [Fact]
        public void GenericFunctionsBecomeOracleSql()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.Oracle.Units.OracleUniProvider).TypeHandle);
            TOraSqlFormatter f = new TOraSqlFormatter();
            Assert.Equal("SELECT INSTR(name, 'x') FROM t", f.Expand("SELECT {fn LOCATE('x', name)} FROM t"));
            Assert.Equal("SELECT  ADD_MONTHS(d, (2)*12) FROM t", f.Expand("SELECT {fn DATEADD(year, 2, d)} FROM t"));
            Assert.Equal("SELECT FLOOR(b - a) FROM t", f.Expand("SELECT {fn DATEDIFF(day, a, b)} FROM t"));
            Assert.Equal("CREATE TABLE t (s VARCHAR2(10))", f.Expand("CREATE TABLE t (s {VARCHAR}(10))"));
        }

        [Fact]
        public void DateTimesReadTheHourOnTheTwentyFourHourClock()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.Oracle.Units.OracleUniProvider).TypeHandle);
            TOraSqlFormatter f = new TOraSqlFormatter();
            Assert.Equal("SELECT * FROM t WHERE d = TO_DATE('2020-01-02 13:04:05', 'yyyy-mm-dd hh24:mi:ss')", f.Expand("SELECT * FROM t WHERE d = {fn TODATE('2020-01-02 13:04:05')}"));
        }

        [Fact]
        public void NamedPlaceholdersAreFoundOutsideStringsAndAssignments()
        {
            var names = TOCICommand.ParamNames("begin :a := 'x:y' || :B; -- :c\n select :a, :\"Q\" into :out from dual; end;");
            Assert.Equal(new[] { "a", "B", "Q", "out" }, names.ToArray());
            // The data set hands its SQL to ParseSQL: Oracle keeps the placeholders as written.
            TOCICommand cmd = new TOCICommand();
            string sql = "UPDATE emp SET sal = :sal WHERE empno = :empno";
            Assert.Equal(sql, cmd.ParseSQL(sql, cmd.Params));
            Assert.Equal(2, cmd.Params.Count);
            Assert.IsType<TOraParamDesc>(cmd.Params[1]);
            Assert.Equal("empno", cmd.Params[1].GetName());
        }

        [Fact]
        public void ColumnsAndParametersTakeTheTypesOracleGivesThem()
        {
            ushort dt; int size;
            TOCIRecordSet.FieldTypeOf(2, 22, 5, 0, false, out dt, out size);      // NUMBER(5)
            Assert.Equal(Devart.Dac.Units.MemData.dtInteger, dt);
            TOCIRecordSet.FieldTypeOf(2, 22, 12, 0, false, out dt, out size);     // NUMBER(12)
            Assert.Equal(Devart.Dac.Units.MemData.dtInt64, dt);
            TOCIRecordSet.FieldTypeOf(2, 22, 10, 2, false, out dt, out size);     // NUMBER(10,2)
            Assert.Equal(Devart.Dac.Units.MemData.dtFloat, dt);
            TOCIRecordSet.FieldTypeOf(1, 30, 0, 0, true, out dt, out size);       // NVARCHAR2(30)
            Assert.Equal(Devart.Dac.Units.MemData.dtWideString, dt);
            Assert.Equal(62, size);
            TOCIRecordSet.FieldTypeOf(113, 4000, 0, 0, false, out dt, out size);  // BLOB
            Assert.Equal(Devart.Dac.Units.MemData.dtBlob, dt);
            Assert.Equal(5, TOCICommand.SqltOf(1));      // strings bound zero-terminated
            Assert.Equal(12, TOCICommand.SqltOf(8));     // dates in Oracle's 7-byte form
            Assert.Equal(116, TOCICommand.SqltOf(106));  // cursors
            Assert.Throws<EDAError>(() => TOCICommand.SqltOf(999));
        }

        [Fact]
        public void ParameterValuesKeepTheirTypeAndLength()
        {
            TOraParamDesc p = new TOraParamDesc();
            p.SetValue("a text longer than the default size");
            Assert.Equal("a text longer than the default size", Convert.ToString(p.GetValue()));
            p = new TOraParamDesc();
            p.SetValue(new DateTime(2001, 2, 3, 4, 5, 6));
            Assert.Equal(new DateTime(2001, 2, 3, 4, 5, 6), Convert.ToDateTime(p.GetValue()));
            p = new TOraParamDesc();
            p.SetValue(42);
            Assert.Equal(42, Convert.ToInt32(p.GetValue()));
            p.SetValue(DBNull.Value);
            Assert.True(p.GetNull());
        }

        [Fact]
        public void DumpedValuesAreOracleLiterals()
        {
            Assert.Equal("NULL", TCustomOraDumpProcessor.OraLiteral(DBNull.Value));
            Assert.Equal("'O''Brien'", TCustomOraDumpProcessor.OraLiteral("O'Brien"));
            Assert.Equal("1.5", TCustomOraDumpProcessor.OraLiteral(1.5m));
            Assert.Equal("TO_DATE('2024-03-05 10:20:30', 'YYYY-MM-DD HH24:MI:SS')", TCustomOraDumpProcessor.OraLiteral(new DateTime(2024, 3, 5, 10, 20, 30)));
            Assert.Equal("HEXTORAW('00FF')", TCustomOraDumpProcessor.OraLiteral(new byte[] { 0, 255 }));
        }

        [Fact]
        public void VersionStringsBecomeComparableNumbers()
        {
            Assert.Equal(10201, OraCallUni.VersionStrToWord("10.2.0.1.0"));
            Assert.Equal(9208, OraCallUni.VersionStrToWord("9.2.0.8"));
            Assert.Equal(8050, OraCallUni.VersionStrToWord("8.0.5"));
        }
    }
}
