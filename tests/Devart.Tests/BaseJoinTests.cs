// Rules of the Devart base where it calls the providers' hooks: through the MySQL provider against
// MariaDB, and through the InterBase provider's script processor without a server.
using System.Collections.Generic;
using Devart.Dac;
using Devart.UniDac;
using Devart.UniDac.InterBase;
using Xunit;

namespace Devart.Tests
{
    [Collection("MariaDB")]
    public class BaseJoinTests
    {
        private readonly MariaDb db;

        public BaseJoinTests(MariaDb db)
        {
            this.db = db;
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.MySQL.Units.MySQLUniProvider).TypeHandle);
        }

        [Fact]
        public void ScriptKeepsAProcedureBodyWholeAndTakesANewDelimiter()
        {
            db.Sql("DROP TABLE IF EXISTS devart_test.bj; CREATE TABLE devart_test.bj (id INT PRIMARY KEY);");
            TUniConnection c = PageJobTests.Connection();
            c.Open();
            TUniScript s = new TUniScript(null);
            s.Connection = c;
            s.SQL.Text = "DROP PROCEDURE IF EXISTS bj_fill;\n"
                + "CREATE PROCEDURE bj_fill()\nBEGIN\n  INSERT INTO bj VALUES (1);\n"
                + "  IF 1 = 1 THEN INSERT INTO bj VALUES (2); END IF;\nEND;\n"
                + "CALL bj_fill();\n"
                + "DELIMITER //\n"
                + "INSERT INTO bj VALUES (3)//\n";
            s.Execute();

            TUniQuery q = new TUniQuery(null);
            q.Connection = c;
            q.SQL.Text = "select count(*) n, sum(id) s from bj";
            q.Open();
            Assert.Equal(3, q.FieldByName("n").AsInteger);
            Assert.Equal(6, q.FieldByName("s").AsInteger);
            c.Close();
        }
    }

    public class BaseJoinScriptKindTests
    {
        /// <summary>The InterBase script processor with the statements it would run kept instead
        /// (no server here).</summary>
        private sealed class Kept : TUniIBCScriptProcessor
        {
            public readonly List<string> Statements = new List<string>();

            public Kept(TDAScript Owner) : base(Owner) { }

            protected internal override void ExecuteStatement(string SQL, int StatementType, ref bool Omit, out bool BreakExec, TDAParams Params = null)
            {
                Statements.Add(StatementType + ": " + SQL);
                BreakExec = false;
            }
        }

        [Fact]
        public void InterBaseScriptChangesItsTerminatorAndClassifiesEachStatement()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.InterBase.Units.InterBaseUniProvider).TypeHandle);
            TUniScript s = new TUniScript(null);
            s.SQL.Text = "SET TERM ^ ;\nCREATE PROCEDURE P AS BEGIN EXIT; END^\nSET TERM ; ^\n"
                + "INSERT INTO T VALUES (1);\nCOMMIT RETAIN;\n/* end */";
            Kept p = new Kept(s);
            p.ExecuteScript();
            // DDL (101), another statement (100), COMMIT RETAIN (107); the SET TERM statements are
            // read, not run, and the closing comment makes no statement
            Assert.Equal(new[] { "101: CREATE PROCEDURE P AS BEGIN EXIT; END", "100: INSERT INTO T VALUES (1)", "107: COMMIT RETAIN" },
                p.Statements.ToArray());
        }
    }
}
