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
        public void VersionStringsBecomeComparableNumbers()
        {
            Assert.Equal(10201, OraCallUni.VersionStrToWord("10.2.0.1.0"));
            Assert.Equal(9208, OraCallUni.VersionStrToWord("9.2.0.8"));
            Assert.Equal(8050, OraCallUni.VersionStrToWord("8.0.5"));
        }
    }
}
