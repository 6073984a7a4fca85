// Rules of the Devart base where it calls the providers' hooks, seen through the MySQL provider
// against MariaDB.
using Devart.UniDac;
using Xunit;

namespace Devart.Tests
{
    [Collection("MariaDB")]
    public class BaseJoinTests
    {
        /// <summary>
        /// The MariaDb fixture is taken so the server is running, and MySQLUniProvider's static
        /// constructor is forced to run before any test opens a connection.
        /// </summary>
        public BaseJoinTests(MariaDb db)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.MySQL.Units.MySQLUniProvider).TypeHandle);
        }

        [Fact]
        public void ScriptKeepsAProcedureBodyWholeAndTakesANewDelimiter()
        {
            TUniConnection c = PageJobTests.Connection();
            c.Open();
            TUniScript s = new TUniScript(null);
            s.Connection = c;
            // The semicolons inside BEGIN…END must not split the procedure, and after DELIMITER //
            // only // ends a statement.
            s.SQL.Text = "DROP TABLE IF EXISTS bj;\nCREATE TABLE bj (id INT PRIMARY KEY);\n"
                + "DROP PROCEDURE IF EXISTS bj_fill;\n"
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
            // Rows 1 and 2 come from the procedure and row 3 from the statement after the new
            // delimiter, giving a count of 3 and a sum of 6.
            Assert.Equal(3, q.FieldByName("n").AsInteger);
            Assert.Equal(6, q.FieldByName("s").AsInteger);
            c.Close();
        }
    }
}
