// The UniDAC page's job through TWebForm's own code (its OnInit, Load, buttons and grid commands
// as ASP.NET raises them) against the MariaDB the other tests start: the provider list, the
// connection test, a fill, an edited and an inserted row written back.
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Xunit;

namespace Devart.Tests
{
    /// <summary>
    /// Tests in this xUnit collection don't run in parallel with each other, and the MariaDb
    /// fixture the constructor receives is the server they share.
    /// </summary>
    [Collection("MariaDB")]
    public class WebFormPageTests
    {
        private readonly MariaDb db;

        public WebFormPageTests(MariaDb db)
        {
            this.db = db;
        }

        /// <summary>
        /// Press raises Click the way a postback would, so whatever handler the page attached to
        /// the button runs with no browser involved.
        /// </summary>
        private sealed class Btn : Button { public void Press() { OnClick(EventArgs.Empty); } }

        private sealed class Grid : DataGrid
        {
            /// <summary>The Update of an edited row: its two command cells, then a text box per column.</summary>
            public void Update(int Index, params string[] Values)
            {
                // Index serves as both the item index and the data-set index; Update(1, ...)
                // therefore stands for the second bound row.
                DataGridItem item = new DataGridItem(Index, Index, ListItemType.EditItem);
                // The two empty cells take the place of the command columns, so the first value
                // lands in the third cell.
                item.Cells.Add(new TableCell());
                item.Cells.Add(new TableCell());
                foreach (string v in Values)
                {
                    TableCell c = new TableCell();
                    c.Controls.Add(new TextBox { Text = v });
                    item.Cells.Add(c);
                }
                // This raises UpdateCommand with the command name Update and a null argument, as a
                // grid postback would.
                OnUpdateCommand(new DataGridCommandEventArgs(item, this, new CommandEventArgs("Update", null)));
            }
        }

        private sealed class Page : WebForm.TWebForm
        {
            /// <summary>A page of the request HttpContext.Current is (Page's constructor reads the web
            /// configuration, missing outside a web server), with the controls of its view.</summary>
            public static Page Create()
            {
                // GetUninitializedObject runs no constructor and no field initializer, so every
                // control field stays null until Controls assigns it; the cast works because the
                // object's type is Page itself.
                Page p = (Page)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Page));
                p.Controls();
                return p;
            }

            private void Controls()
            {
                // The buttons and the grid get the test's own subclasses so that the accessors
                // below can cast them back and call Press or Update.
                lbTitle = new Label(); lbInfo = new Label(); Label2 = new Label(); lbResult = new Label();
                lbError = new Label(); lbState = new Label();
                btInsertRecord = new Btn(); btUpdate = new Btn(); btFill = new Btn(); btTest = new Btn();
                tbSQL = new TextBox(); tbUsername = new TextBox(); tbDatabase = new TextBox();
                tbPassword = new TextBox(); tbServer = new TextBox();
                dlProviderName = new DropDownList(); dataGrid = new Grid(); Form1 = new HtmlForm();
            }

            public void Request()
            {
                OnInit(EventArgs.Empty);
                // The port is set after OnInit and before OnLoad, so it is in place by the time
                // the load code runs.
                UniConnection.Port = MariaDb.Port;   // the page has no port field; the test server's
                OnLoad(EventArgs.Empty);
            }

            public Btn Test { get { return (Btn)btTest; } }
            public Btn Fill { get { return (Btn)btFill; } }
            public Btn Insert { get { return (Btn)btInsertRecord; } }
            public Btn Save { get { return (Btn)btUpdate; } }
            public Grid Rows { get { return (Grid)dataGrid; } }
            public DropDownList Providers { get { return dlProviderName; } }
            public DataSet Data { get { return DataSet; } }
            public string State { get { return lbState.Text; } }
            public string Info { get { return lbInfo.Text; } }
            public string Error { get { return lbError.Text; } }

            /// <summary>The connect fields and the query, each found by the name the view gives it (the text right before it).</summary>
            public void Fields(string Provider, string Sql)
            {
                Named<DropDownList>("Provider").SelectedValue = Provider;
                Named<TextBox>("Username").Text = MariaDb.User;
                Named<TextBox>("Password").Text = MariaDb.Password;
                Named<TextBox>("Database").Text = MariaDb.Database;
                Named<TextBox>("Server").Text = "127.0.0.1";
                Named<TextBox>("SQL").Text = Sql;
            }

            private T Named<T>(string words)
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "Enterprise.sln"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
                string view = File.ReadAllText(Path.Combine(dir, "Web/src/WebForm/TWebForm.aspx"));
                // The pattern needs the words at the start of a line, then one space, then an asp
                // tag whose first attribute is ID; a line like Server <asp:TextBox ID="tbServer"
                // would give tbServer. With no match, the group value is empty and the assert
                // below fails, naming the field.
                string id = Regex.Match(view, "(?m)^" + Regex.Escape(words) + " <asp:\\w+ ID=\"(\\w+)\"").Groups[1].Value;
                Assert.True(id != "", "no field is named " + words);
                // The ID is looked up as a private instance field of TWebForm. The view's ID and
                // the field name therefore have to agree, and the cast fails if the control is not
                // a T.
                return (T)typeof(WebForm.TWebForm).GetField(id, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this);
            }
        }

        [Fact]
        public void PageListsProvidersFillsEditsInsertsAndSaves()
        {
            // The table is dropped and recreated each run, so it starts with exactly ids 1 and 2.
            db.Sql("DROP TABLE IF EXISTS devart_test.master; CREATE TABLE devart_test.master (id INT PRIMARY KEY AUTO_INCREMENT, name VARCHAR(40)); "
                + "INSERT INTO devart_test.master (name) VALUES ('one'), ('two');");
            // A request for the page, with an empty query string and a response that writes into
            // memory, becomes HttpContext.Current, and an InProc session container with a
            // 20-minute timeout is attached to it; the session is the only thing the two Page
            // objects below share.
            HttpContext.Current = new HttpContext(new HttpRequest("TWebForm.aspx", "http://127.0.0.1/WebForm/TWebForm.aspx", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer("s", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            try
            {
                Page p = Page.Create();
                p.Request();
                foreach (string name in new[] { "InterBase", "MySQL", "Oracle", "SQL Server" })
                    Assert.NotNull(p.Providers.Items.FindByValue(name));

                p.Fields("MySQL", "select * from master");
                p.Test.Press();
                Assert.Equal("Success", p.State);

                p.Fill.Press();
                Assert.Equal("Filled", p.Info);
                Assert.Equal(2, p.Data.Tables["Table"].Rows.Count);

                // the next requests find the rows in the session
                p = Page.Create();
                // This is a fresh page object with fresh controls; anything it finds from the fill
                // can only have come through the session.
                p.Request();
                p.Fields("MySQL", "select * from master");
                // The second row keeps id 2 and gets a new name.
                p.Rows.Update(1, "2", "two, edited");
                p.Insert.Press();
                // Index 2 is the row Insert is expected to add. It gets an empty id, and the final
                // count of three rows shows it was written.
                p.Rows.Update(2, "", "three");
                p.Save.Press();
                Assert.Equal("", p.Error);
                Assert.Equal("Updated", p.Info);
            }
            finally
            {
                // Clearing the static context in finally keeps a failed assert from leaving this
                // request visible to later tests.
                HttpContext.Current = null;
            }

            // The check reads through a separate connection into its own DataSet, so it sees only
            // what reached the database.
            DataSet check = new DataSet();
            Devart.UniDac.TUniQuery q = new Devart.UniDac.TUniQuery(null);
            q.Connection = PageJobTests.Connection();
            q.SQL.Text = "select id, name from master order by id";
            Devart.UniDac.UniDataAdapter a = new Devart.UniDac.UniDataAdapter();
            a.DataSet = q;
            a.Fill(check, "Table");
            DataTable t = check.Tables["Table"];
            // Ordering by id puts the two original rows first and the inserted row last, which
            // makes rows 1 and 2 the edited and the new one.
            Assert.Equal(3, t.Rows.Count);
            Assert.Equal("two, edited", t.Rows[1]["name"]);
            Assert.Equal("three", t.Rows[2]["name"]);
        }
    }
}
