/*
 * Lets a user enter connection settings and a SQL query, test the connection, load the rows into a
 * grid, edit, add and delete them there, and write the changes back. OnInit builds a fresh
 * connection and query on every request, while the DataSet lives in session. That is why each
 * button copies the form's settings onto the new connection before using it. Grid commands only
 * change the session DataSet; nothing reaches the database until the update button runs. BindGrid
 * refreshes the grid after every step.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using WebForm.Units;
using Borland.Delphi;
using Borland.Delphi.Runtime;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Interfaces;
using Borland.Vcl.Units;
using Devart.UniDac;
using Devart.UniDac.Units;

namespace WebForm
{
  [TUnitName(@"WebForm")]
  public class TWebForm : Page
  {
    protected System.Web.UI.WebControls.Label lbTitle;
    protected System.Web.UI.WebControls.Label lbInfo;
    protected System.Web.UI.WebControls.Button btInsertRecord;
    protected System.Web.UI.WebControls.Button btUpdate;
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.Button btFill;
    protected TextBox tbSQL;
    protected System.Web.UI.WebControls.Label lbResult;
    protected System.Web.UI.WebControls.Label lbError;
    protected TextBox tbUsername;
    protected TextBox tbDatabase;
    protected TextBox tbPassword;
    protected TextBox tbServer;
    protected System.Web.UI.WebControls.Label lbState;
    protected System.Web.UI.WebControls.Button btTest;
    protected DropDownList dlProviderName;
    protected System.Web.UI.WebControls.DataGrid dataGrid;
    protected UniDataAdapter UniDataAdapter;
    protected DataSet DataSet;
    protected HtmlForm Form1;
    protected internal TUniConnection UniConnection;
    protected internal TUniQuery UniQuery;
    private void InitializeComponent()
    {
      this.UniDataAdapter = new UniDataAdapter();
      this.btInsertRecord.Click += new EventHandler(this.btInsertRecord_Click);
      this.btUpdate.Click += new EventHandler(this.btUpdate_Click);
      this.btFill.Click += new EventHandler(this.btFill_Click);
      this.btTest.Click += new EventHandler(this.btTest_Click);
      this.dataGrid.CancelCommand += new DataGridCommandEventHandler(this.dataGrid_CancelCommand);
      this.dataGrid.EditCommand += new DataGridCommandEventHandler(this.dataGrid_EditCommand);
      this.dataGrid.UpdateCommand += new DataGridCommandEventHandler(this.dataGrid_UpdateCommand);
      this.dataGrid.DeleteCommand += new DataGridCommandEventHandler(this.dataGrid_DeleteCommand);
      this.UniDataAdapter.DataSet = null;
      this.UniDataAdapter.Name = "";
      this.UniDataAdapter.Tag = null;
      this.Load += new EventHandler(this.Page_Load);
    }
    private void btTest_Click(object sender, EventArgs e)
    {
      try
      {
        // The connection is opened only to prove the settings work and is closed at once; any
        // failure message goes to lbError.
        UniConnection.ProviderName = dlProviderName.SelectedValue;
        UniConnection.Username = tbUsername.Text;
        UniConnection.Database = tbDatabase.Text;
        UniConnection.Password = tbPassword.Text;
        UniConnection.Server = tbServer.Text;
        UniConnection.Open();
        lbState.Text = @"Success";
        lbState.ForeColor = Color.Blue;
        UniConnection.Close();
      }
      catch (System.Exception ex)
      {
        lbState.Text = @"Failed";
        lbState.ForeColor = Color.Red;
        lbError.Text = ex.Message;
      }
    }
    private void btFill_Click(object sender, EventArgs e)
    {
      try
      {
        // Rows are cleared first, then each table's constraints before its columns, and finally
        // the tables themselves, so a query with a different shape fills a new Table from scratch.
        DataSet.Clear();
        foreach (DataTable Tbl in DataSet.Tables)
        {
          Tbl.Constraints.Clear();
          Tbl.Columns.Clear();
        }
        DataSet.Tables.Clear();
        UniConnection.ProviderName = dlProviderName.SelectedValue;
        UniConnection.Username = tbUsername.Text;
        UniConnection.Database = tbDatabase.Text;
        UniConnection.Password = tbPassword.Text;
        UniConnection.Server = tbServer.Text;
        UniQuery.SQL.Text = tbSQL.Text;
        // The adapter reads through UniQuery, which OnInit set as its DataSet, and stores the rows
        // as a table named Table, the name every other handler looks up.
        UniDataAdapter.Fill(DataSet, @"Table");
        lbInfo.Text = @"Filled";
      }
      catch (System.Exception ex)
      {
        lbError.Text = ex.Message;
      }
      finally
      {
        // Runs even when filling failed; the tables were already removed by then, so the grid
        // shows nothing and the insert button is hidden.
        BindGrid();
      }
    }
    private void btUpdate_Click(object sender, EventArgs e)
    {
      if (DataSet.Tables[@"Table"] != null)
      {
        try
        {
          UniConnection.ProviderName = dlProviderName.SelectedValue;
          UniConnection.Username = tbUsername.Text;
          UniConnection.Database = tbDatabase.Text;
          UniConnection.Password = tbPassword.Text;
          UniConnection.Server = tbServer.Text;
          UniQuery.SQL.Text = tbSQL.Text;
          // Sends the rows added, changed or deleted in the session DataSet back through the
          // adapter, using the query text just copied from the form.
          UniDataAdapter.Update(DataSet, @"Table");
          lbInfo.Text = @"Updated";
        }
        catch (System.Exception ex)
        {
          lbError.Text = ex.Message;
        }
        finally
        {
          BindGrid();
        }
      }
    }
    private void btInsertRecord_Click(object sender, EventArgs e)
    {
      DataRow Row = DataSet.Tables[@"Table"].NewRow();
      DataSet.Tables[@"Table"].Rows.Add(Row);
      // The new row is last in the unsorted default view: with five rows before the add, it sits
      // at index 5 and opens for editing.
      dataGrid.EditItemIndex = DataSet.Tables[@"Table"].DefaultView.Count - 1;
      BindGrid();
    }
    private void dataGrid_EditCommand(object source, DataGridCommandEventArgs e)
    {
      dataGrid.EditItemIndex = e.Item.ItemIndex;
      BindGrid();
    }
    private void dataGrid_DeleteCommand(object source, DataGridCommandEventArgs e)
    {
      // The default view leaves out deleted rows, so grid item indexes match view indexes; Delete
      // only marks the row until the update button runs.
      DataSet.Tables[@"Table"].DefaultView[e.Item.ItemIndex].Row.Delete();
      BindGrid();
    }
    private void dataGrid_CancelCommand(object source, DataGridCommandEventArgs e)
    {
      dataGrid.EditItemIndex = -1;
      BindGrid();
    }
    private void dataGrid_UpdateCommand(object source, DataGridCommandEventArgs e)
    {
      string Str = "";
      DataRow Row = DataSet.Tables[@"Table"].DefaultView[e.Item.ItemIndex].Row;
      int LastCell = e.Item.Cells.Count - 1;
      // Cells before index 2 hold no data columns, so cell i maps to table column i - 2; cell 4,
      // for example, writes column 2.
      for (int i = 2; i <= LastCell; i++)
      {
        // Cells with no control are skipped and keep their value, and an empty text box stores
        // DBNull rather than an empty string.
        if (e.Item.Cells[i].Controls.Count > 0)
        {
          Str = (e.Item.Cells[i].Controls[0] as TextBox).Text;
          if (string.IsNullOrEmpty(Str))
          {
            Row[i - 2] = Convert.DBNull;
          }
          else
          {
            Row[i - 2] = Str;
          }
        }
      }
      dataGrid.EditItemIndex = -1;
      BindGrid();
    }
    private void Page_Load(object sender, EventArgs e)
    {
      // Page_Load runs after OnInit but before the postback event handlers, so every handler works
      // on the DataSet the previous request left.
      DataSet = HttpContext.Current.Session[@"dataset"] as DataSet;
      // The rows stay in the session between postbacks; the first request starts them.
      if (DataSet == null)
      {
        DataSet = new DataSet();
        HttpContext.Current.Session[@"dataset"] = DataSet;
      }
    }
    protected override void OnInit(EventArgs e)
    {
      InitializeComponent();
      UniConnection = new TUniConnection(null);
      UniConnection.LoginPrompt = false;
      UniConnection.Username = "";
      UniConnection.Password = "";
      UniConnection.Database = "Test";
      UniConnection.Port = 3306;
      UniQuery = new TUniQuery(null);
      UniQuery.Connection = UniConnection;
      UniQuery.SQL.Text = @"select * from master";
      // Makes the adapter fill and update through UniQuery, and so through UniConnection.
      UniDataAdapter.DataSet = UniQuery;
      dlProviderName.Items.Clear();
      TStringList pNames = new TStringList();
      try
      {
        // The drop-down is refilled from the registered providers on every request; ASP.NET
        // applies the posted selection after OnInit.
        UniProvider.UniProviders.GetProviderNames(pNames);
        int LastName = pNames.Count - 1;
        for (int i = 0; i <= LastName; i++)
        {
          dlProviderName.Items.Add(pNames.get_Strings(i));
        }
      }
      finally
      {
        // Freed in finally, so the list is released even if reading the provider names fails.
        pNames.Free();
      }
      // Seeds the boxes with the defaults; on a postback, ASP.NET loads the posted values after
      // OnInit and they replace these.
      tbUsername.Text = UniConnection.Username;
      tbDatabase.Text = UniConnection.Database;
      tbPassword.Text = UniConnection.Password;
      tbServer.Text = UniConnection.Server;
      tbSQL.Text = UniQuery.SQL.Text;
      base.OnInit(e);
    }
    protected internal void BindGrid()
    {
      if (DataSet.Tables[@"Table"] != null)
      {
        dataGrid.DataSource = DataSet.Tables[@"Table"].DefaultView;
        lbResult.Visible = true;
        btInsertRecord.Visible = true;
        // GetChanges returns null when no row was added, changed or deleted, so Changed shows only
        // while edits are pending.
        if (DataSet.Tables[@"Table"].GetChanges() != null)
        {
          lbInfo.Text = @"Changed";
        }
      }
      else
      {
        dataGrid.DataSource = null;
        lbResult.Visible = false;
        btInsertRecord.Visible = false;
      }
      dataGrid.DataBind();
    }
    /// <summary>
    /// The page's class runs its unit first, as the providers' classes do: the unit registers the
    /// providers the page lists.
    /// </summary>
    static TWebForm()
    {
      RuntimeHelpers.RunClassConstructor(typeof(WebForm.Units.WebForm).TypeHandle);
    }

    public TWebForm()
    {
    }
  }
}
