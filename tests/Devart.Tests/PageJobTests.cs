// The UniDAC page's job (WebForm/TWebForm) against MariaDB, through the classes the page uses in the
// order it uses them: the provider list, TUniConnection, TUniQuery and UniDataAdapter.
using System;
using System.Data;
using System.Text;
using Borland.Vcl;
using Devart.Dac;
using Devart.MyDac;
using Devart.UniDac;
using Devart.UniDac.Units;
using Xunit;

namespace Devart.Tests
{
    [Collection("MariaDB")]
    public class PageJobTests
    {
        private readonly MariaDb db;

        public PageJobTests(MariaDb db)
        {
            this.db = db;
            // Running MySQLUniProvider's static constructor here is the only reference to that
            // type before "MySQL" is looked up by name, and the provider-list check below depends
            // on that name being present.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.MySQL.Units.MySQLUniProvider).TypeHandle);
        }

        /// <summary>The page's OnInit and its connect fields, as btTest_Click sets them.</summary>
        internal static TUniConnection Connection(string password = MariaDb.Password)
        {
            // Each call returns a fresh connection that is not yet open, and it has no owner
            // component; callers either open it or leave it to Fill, Update or ExecSQL to connect.
            TUniConnection c = new TUniConnection(null);
            // With the prompt off, the fields below go to the server as they are, which is how the
            // wrong password in the error test reaches the server.
            c.LoginPrompt = false;
            c.Database = MariaDb.Database;
            c.Port = MariaDb.Port;
            // The provider name must match an entry of the provider list, where the MySQL provider
            // is also used for MariaDB.
            c.ProviderName = "MySQL";
            c.Username = MariaDb.User;
            c.Password = password;
            c.Server = "127.0.0.1";
            return c;
        }

        /// <summary>
        /// Builds a query that is not opened, over a connection that is not opened, and hands it to
        /// the adapter; Fill and Update must therefore connect on their own, and Update must derive
        /// its statements from this SELECT.
        /// </summary>
        private static UniDataAdapter Adapter(TUniConnection c, string sql)
        {
            TUniQuery q = new TUniQuery(null);
            q.Connection = c;
            q.SQL.Text = sql;
            UniDataAdapter a = new UniDataAdapter();
            a.DataSet = q;
            return a;
        }

        [Fact]
        public void TestConnectsWithTheProviderFromTheList()
        {
            TStringList names = new TStringList();
            UniProvider.UniProviders.GetProviderNames(names);
            // Text joins the list's lines, so this is a substring check rather than an exact entry
            // match.
            Assert.Contains("MySQL", names.Text);

            TUniConnection c = Connection();
            c.Open();
            Assert.True(c.Connected);
            c.Close();
            Assert.False(c.Connected);
        }

        [Fact]
        public void FillThenUpdateAndInsertReachTheServer()
        {
            // The table is dropped and recreated so that row counts and AUTO_INCREMENT ids start
            // fresh each run; the second row is NULL in every column except name.
            db.Sql("DROP TABLE IF EXISTS devart_test.master; CREATE TABLE devart_test.master (id INT PRIMARY KEY AUTO_INCREMENT, name VARCHAR(40), price DECIMAL(10,2), created DATETIME, note TEXT); "
                + "INSERT INTO devart_test.master (name, price, created, note) VALUES ('one', 1.50, '2024-01-02 03:04:05', 'a long note'), ('two', NULL, NULL, NULL);");

            // btFill_Click
            DataSet ds = new DataSet();
            // Every step uses a new connection and adapter, as one page request after another
            // would; only the DataSet carries the rows and their change state between the steps.
            Adapter(Connection(), "select * from master").Fill(ds, "Table");
            DataTable t = ds.Tables["Table"];
            Assert.Equal(2, t.Rows.Count);
            Assert.Equal("one", t.Rows[0]["name"]);
            Assert.Equal(1.50m, Convert.ToDecimal(t.Rows[0]["price"]));
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), t.Rows[0]["created"]);
            Assert.Equal("a long note", t.Rows[0]["note"]);
            // A NULL column arrives as DBNull.Value, not as a C# null.
            Assert.Equal(DBNull.Value, t.Rows[1]["price"]);

            // dataGrid_UpdateCommand, btInsertRecord_Click, then btUpdate_Click on a new request
            t.Rows[1]["name"] = "it's twö";
            t.Rows[1]["price"] = 2.25m;
            DataRow added = t.NewRow();
            added["name"] = "three";
            // The new row leaves id unset so that AUTO_INCREMENT assigns it: with ids 1 and 2
            // already taken, it gets 3, which is checked below.
            t.Rows.Add(added);
            // This adapter never filled the table, so it must build one UPDATE and one INSERT from
            // its own SELECT, using the primary key id to locate the changed row.
            Adapter(Connection(), "select * from master").Update(ds, "Table");
            // A null GetChanges shows that Update accepted every row once the server took it.
            Assert.Null(t.GetChanges());

            DataSet check = new DataSet();
            // Ordering by id makes row indexes 0 to 2 line up with ids 1 to 3.
            Adapter(Connection(), "select id, name, price from master order by id").Fill(check, "Table");
            DataTable r = check.Tables["Table"];
            Assert.Equal(3, r.Rows.Count);
            Assert.Equal("one", r.Rows[0]["name"]);
            Assert.Equal("it's twö", r.Rows[1]["name"]);
            Assert.Equal(2.25m, Convert.ToDecimal(r.Rows[1]["price"]));
            Assert.Equal("three", r.Rows[2]["name"]);
            Assert.Equal(3, Convert.ToInt32(r.Rows[2]["id"]));
        }

        [Fact]
        public void ColumnTypesMapAndKeylessRowsAreFoundByAllTheirValues()
        {
            // The table has no key, which forces keyless row matching, and its second row is NULL
            // in every column.
            db.Sql("DROP TABLE IF EXISTS devart_test.t; CREATE TABLE devart_test.t (a TINYINT(1), b SMALLINT, c BIGINT, d DOUBLE, e DATE, f TIME, g BLOB, h ENUM('x','y'), m TIMESTAMP NULL, n VARCHAR(300), o INT UNSIGNED); "
                + "INSERT INTO devart_test.t VALUES (1, -5, 9000000000, 2.5, '2020-02-29', '12:34:56', 'bin', 'y', '2022-03-04 05:06:07', REPEAT('z', 300), 4000000000), (NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL);");
            DataSet ds = new DataSet();
            // This adapter is kept so the same object can fill again after another adapter has
            // written, showing that it reads fresh server state.
            UniDataAdapter a = Adapter(Connection(), "select * from t");
            a.Fill(ds, "Table");
            DataRow r = ds.Tables["Table"].Rows[0];
            // TINYINT(1) reads as bool and SMALLINT as short; INT UNSIGNED reads as long because
            // 4000000000 is above Int32's 2147483647.
            Assert.Equal(true, r["a"]);
            Assert.Equal((short)-5, r["b"]);
            Assert.Equal(9000000000L, r["c"]);
            Assert.Equal(2.5, r["d"]);
            Assert.Equal(new DateTime(2020, 2, 29), r["e"]);
            // TIME comes back as a DateTime, so only its time of day is compared.
            Assert.Equal(new TimeSpan(12, 34, 56), ((DateTime)r["f"]).TimeOfDay);
            // BLOB reads as a byte array, which xUnit compares element by element.
            Assert.Equal(Encoding.ASCII.GetBytes("bin"), r["g"]);
            Assert.Equal("y", r["h"]);
            Assert.Equal(new DateTime(2022, 3, 4, 5, 6, 7), r["m"]);
            Assert.Equal(new string('z', 300), r["n"]);
            Assert.Equal(4000000000L, r["o"]);

            // no key: the delete and the update find their rows by every old value (NULL as IS NULL)
            DataTable t = ds.Tables["Table"];
            // The DataTable converts the int 7 to the column's short type; the old values it
            // replaces are all NULL.
            t.Rows[1]["b"] = 7;
            // Only the time of day of this value matters for the TIME column, as the check below
            // shows.
            t.Rows[1]["f"] = new DateTime(1899, 12, 30, 1, 2, 3);
            // To delete this row, the WHERE must match all eleven old values, including the BLOB
            // and the 300-character string.
            t.Rows[0].Delete();
            Adapter(Connection(), "select * from t").Update(ds, "Table");

            DataSet check = new DataSet();
            a.Fill(check, "Table");
            // One row left means the delete found its row and the update still found the row that
            // had been all NULL.
            Assert.Equal(1, check.Tables["Table"].Rows.Count);
            Assert.Equal((short)7, check.Tables["Table"].Rows[0]["b"]);
            Assert.Equal(new TimeSpan(1, 2, 3), ((DateTime)check.Tables["Table"].Rows[0]["f"]).TimeOfDay);
        }

        [Fact]
        public void QueryParametersAreSentAsValues()
        {
            // The doubled quote stores the name o'k.
            db.Sql("DROP TABLE IF EXISTS devart_test.params; CREATE TABLE devart_test.params (id INT PRIMARY KEY, name VARCHAR(40)); INSERT INTO devart_test.params VALUES (1, 'a'), (2, 'o''k');");
            TUniQuery q = new TUniQuery(null);
            q.Connection = Connection();
            q.SQL.Text = "select id from params where name = :name and id > :min";
            // The quote in the value matches only if the parameter is sent as a value and not
            // spliced into the text.
            q.ParamByName("name").Value = "o'k";
            // id > 1 excludes row 1, so the only match is row 2, giving one record with id 2.
            q.ParamByName("min").Value = 1;
            q.Open();
            Assert.Equal(1, q.RecordCount);
            Assert.Equal(2, q.FieldByName("id").AsInteger);
        }

        [Fact]
        public void PreparedQueriesReadBinaryRows()
        {
            db.Sql("DROP TABLE IF EXISTS devart_test.p; CREATE TABLE devart_test.p (id INT PRIMARY KEY, name VARCHAR(20), v DOUBLE, d DATETIME, t TEXT); "
                + "INSERT INTO devart_test.p VALUES (1, 'a', 1.5, '2020-01-02 03:04:05', 'tt'), (2, NULL, NULL, NULL, NULL), (3, 'c', 0, NULL, NULL);");
            TUniQuery q = new TUniQuery(null);
            q.Connection = Connection();
            q.SQL.Text = "select * from p where id <= :id order by id";
            q.ParamByName("id").Value = 2;
            // Preparing before Open sends the statement through MySQL's prepared path, whose rows
            // arrive in the binary row format rather than as text.
            q.Prepare();
            q.Open();
            Assert.Equal(2, q.RecordCount);
            Assert.Equal("a", q.FieldByName("name").AsString);
            Assert.Equal(1.5, q.FieldByName("v").Value);
            Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), q.FieldByName("d").Value);
            Assert.Equal("tt", q.FieldByName("t").AsString);
            // Row 2 is NULL in every column except id, so IsNull has to come from the binary row's
            // null bitmap.
            q.Next();
            Assert.True(q.FieldByName("name").IsNull);
            Assert.True(q.FieldByName("d").IsNull);
        }

        [Fact]
        public void LongDoublesWithAnExponentReadAsStored()
        {
            db.Sql("DROP TABLE IF EXISTS devart_test.dbl; CREATE TABLE devart_test.dbl (id INT PRIMARY KEY, v DOUBLE); "
                + "INSERT INTO devart_test.dbl VALUES (1, 1.2345678901234567e20), (2, -9.87654321012345e-30);");
            TUniQuery q = new TUniQuery(null);
            q.Connection = Connection();
            q.SQL.Text = "select v from dbl order by id";
            q.Open();
            // A ratio within 1e-9 allows rounding in the conversion but fails if the exponent is
            // lost, since that would leave a ratio near 1e-20.
            Assert.InRange(q.FieldByName("v").AsFloat / 1.2345678901234567e20, 0.999999999, 1.000000001);
            q.Next();
            Assert.InRange(q.FieldByName("v").AsFloat / -9.87654321012345e-30, 0.999999999, 1.000000001);
        }

        [Fact]
        public void BadLoginAndBadSqlRaiseTheServersErrors()
        {
            // The server's error code and message must arrive intact in EMyError.
            EMyError login = Assert.Throws<EMyError>(() => Connection("wrong").Open());
            Assert.Equal(1045, login.ErrorCode);
            Assert.Contains("Access denied", login.Message);

            TUniConnection c = Connection();
            // The connection is opened by ExecSQL itself; the SQL spans three lines, and the error
            // is reported on the third, where "where" follows "from".
            EMyError sql = Assert.Throws<EMyError>(() => c.ExecSQL("select 1\nfrom\nwhere"));
            Assert.Equal(1064, sql.ErrorCode);
            Assert.Equal(3, sql.LineNumber);
            // the connection stays usable after an error
            c.ExecSQL("select 1");
        }
    }

    /// <summary>
    /// Ties the "MariaDB" name to one MariaDb instance, created once and shared by every class in
    /// the collection, whose tests xUnit does not run in parallel.
    /// </summary>
    [CollectionDefinition("MariaDB")]
    public class MariaDbCollection : ICollectionFixture<MariaDb>
    {
    }
}
