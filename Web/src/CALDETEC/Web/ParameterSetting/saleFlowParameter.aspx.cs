/*
 * Edits the run-time parameter records that share the parameter name chosen in a drop-down list,
 * showing them in a paged grid with caption and value boxes under it. Every grid rebind goes
 * through dgdParameterBind, and every reload of the edit boxes goes through dataResh. dataResh
 * reads the row key that handlers first copy from the selected grid row into txtnID and txtsName.
 * Button clicks from the user control set txtSatus to "Insert" or "Update", and dataSave branches
 * on that mode. After a rebind, handlers select row 0 when the grid has rows, or clear the boxes
 * and put the button list into insert mode when it is empty.
 */
namespace CALDETEC.Web.ParameterSetting 
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Common;
	using CALDETEC.Common.Debug;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;
	using CALDETEC.Web.Include;

	/// <summary>
	///		SaleFlowParameter 的摘要说明。
	/// </summary>
	public class SaleFlowParameter : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgdParameter;
		protected System.Web.UI.WebControls.TextBox txtParameterName;
		protected System.Web.UI.WebControls.TextBox txtParameterValue;
		protected System.Web.UI.WebControls.TextBox txtModule;
		/// <summary>
		/// Together with txtsName, holds the key (cell 0 and cell 1 of the selected grid row) that
		/// dataResh and the update branch of dataSave use to find one record.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnID;
		protected System.Web.UI.WebControls.TextBox txtsName;
		protected System.Web.UI.WebControls.DropDownList ddlParameter;
		/// <summary>
		/// Holds the edit mode that dataSave reads: "Update" edits the keyed record, and any other
		/// text inserts a new one.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSatus;
		protected System.Web.UI.UserControl myUCButtonList;

		/// <summary>
		/// Runs setup only on the first request, because on postbacks the grid, boxes and mode keep
		/// their state between requests and the button handlers drive changes.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				getparmameter();
				dgdParameterBind(ddlParameter.SelectedItem.Value);
				
				if (dgdParameter.Items.Count > 0)
				{
					dgdParameter.SelectedIndex = 0;
					txtnID.Text = dgdParameter.SelectedItem.Cells[0].Text;
					txtsName.Text = dgdParameter.SelectedItem.Cells[1].Text;
					dataResh();
					((UCButtonList) myUCButtonList).ibtListRefresh();
				}
				else
				{
					dataInt();
					((UCButtonList) myUCButtonList).ibtListInsert();
				}
				txtParameterName.Enabled = false;
				txtParameterValue.Enabled = false;
			}
		}


		#region Web Form Designer generated code
		/// <summary>
		/// The button list's clicks are wired only after base.OnInit and CALDETEC_PageInit, on
		/// every request, so that postback click events reach the handlers below.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(Page);
			((UCButtonList) myUCButtonList).ibtInsert.Click += new ImageClickEventHandler(ibtIntentInsert_Click);
			((UCButtonList) myUCButtonList).ibtSave.Click += new ImageClickEventHandler(ibtIntentSave_Click);
			((UCButtonList) myUCButtonList).ibtDelete.Click += new ImageClickEventHandler(ibtIntentDelete_Click);
			((UCButtonList) myUCButtonList).ibtCancel.Click += new ImageClickEventHandler(ibtIntentCancel_Click);
			((UCButtonList) myUCButtonList).ibtUpdate.Click += new ImageClickEventHandler(ibtIntentUpdate_Click);
		}
		
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{   
			this.ddlParameter.SelectedIndexChanged += new System.EventHandler(this.ddlParameter_SelectedIndexChanged);
			this.dgdParameter.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdParameter_PageIndexChanged);
			this.dgdParameter.SelectedIndexChanged += new System.EventHandler(this.dgdParameter_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Takes the module name from the sModule query or form value. If that value is missing or
		/// only whitespace, a fixed default module name is used.
		/// </summary>
		private void getparmameter()
		{
			if (Request["sModule"] != null && Request["sModule"].Trim() != "") 
				txtModule.Text = Request["sModule"].ToString();
			else 
				txtModule.Text = "客户信息"; 
		}
		/// <summary>
		/// Loads all records whose sParameterName equals the given value and binds them to the
		/// grid. The current page index is kept only if it is still inside the new page count.
		/// </summary>
		private void dgdParameterBind(string sParamName)
		{
			string[] FieldName = new string[1];
			string[] WhereName = new string[1];
			string[] WhereValue = new string[1];
			FieldName[0] = "*" ;
			WhereName[0] = "sParameterName" ;
			WhereValue[0] = "='"+ sParamName +"'";
			TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dgdParameterBind()", FieldName)  ;
			TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dgdParameterBind()", WhereName)  ;
			TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dgdParameterBind()", WhereValue)  ;
			RunTimeParameterDB nRunTimeParameterDB = new RunTimeParameterDB() ;

			RunTimeParameterDetail[] nRunTimeParameterDetail = nRunTimeParameterDB.GetRunTimeParameterInfo(FieldName, WhereName, WhereValue);
			DataTable  nDataTable = new DataTable();
			nDataTable = ArraryToDataTable.rConvertArraryToDataTable(nRunTimeParameterDetail, typeof(RunTimeParameterDetail)) ;

			int intRowCount;
			int intPageCount;

			intRowCount = nDataTable.Rows.Count;	//数据记录数			
			intPageCount = dgdParameter.PageSize;	//每页容纳记录数			

			// Ceiling division: 23 rows with a page size of 10 gives 23 % 10 = 3, so 2 + 1 = 3
			// pages. With 0 rows the result is 0 pages, so the check below resets the index to 0.
			if(intRowCount % intPageCount == 0)
				intPageCount = intRowCount / intPageCount;
			else
				intPageCount = intRowCount / intPageCount + 1;

			// With 3 pages, a CurrentPageIndex of 3 left over from a longer list would point past
			// the end, so it falls back to page 0.
			if (intPageCount <= dgdParameter.CurrentPageIndex || dgdParameter.CurrentPageIndex < 0)
				dgdParameter.CurrentPageIndex = 0;

			dgdParameter.DataSource	= nDataTable;
			dgdParameter.DataBind();
			
			// Makes sure the selected index points at a row that exists after binding. For an
			// empty grid it still sets index 0, so callers check Items.Count before reading
			// SelectedItem.
			if (dgdParameter.SelectedIndex == -1 ||	dgdParameter.SelectedIndex>= dgdParameter.Items.Count)
				dgdParameter.SelectedIndex = 0;

		}
		/// <summary>
		/// Loads the caption and value of the record matching both sParameterName and nID into the
		/// edit boxes. When the lookup returns null, the boxes keep their previous text.
		/// </summary>
		private void dataResh()
		{
			string[] FieldName = new string[1];
			string[] WhereName = new string[2];
			string[] WhereValue = new string[2];
			FieldName[0] = "*" ;
			WhereName[0] = "sParameterName" ;
			WhereValue[0] = "='" + txtsName.Text.Replace("'", "''") +"'";
			WhereName[1] = "nID" ;
			WhereValue[1] = "='" + txtnID.Text.Replace("'", "''") +"'";

			TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dataResh()", FieldName)  ;
			TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dataResh()", WhereName)  ;
			TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dataResh()", WhereValue)  ;

			RunTimeParameterDB nRunTimeParameterDB = new RunTimeParameterDB();
			RunTimeParameterDetail[]  nRunTimeParameterDetail = nRunTimeParameterDB.GetRunTimeParameterInfo(FieldName, WhereName, WhereValue);
			if (nRunTimeParameterDetail != null) 
			{
				txtParameterName.Text = nRunTimeParameterDetail[0].sParameterCaption;
				txtParameterValue.Text =nRunTimeParameterDetail[0].sParameterValue;
			}
		}
		/// <summary>
		/// Saves the edit boxes. In "Update" mode it re-reads the keyed record, overwrites its
		/// caption and value and writes it back. In any other mode it inserts a new record for the
		/// current module and the selected drop-down parameter. Both branches then rebind the grid
		/// and reload the boxes.
		/// </summary>
		private void dataSave()
		{
			if (txtSatus.Text == "Update" ) 
			{
				string[] FieldName = new string[1];
				string[] WhereName = new string[2];
				string[] WhereValue = new string[2];
				FieldName[0] = "*" ;
				WhereName[0] = "sParameterName" ;
				WhereValue[0] = "='" + txtsName.Text.Replace("'", "''") +"'";
				WhereName[1] = "nID" ;
				WhereValue[1] = "='" + txtnID.Text.Replace("'", "''") +"'";
				TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dataSave()", FieldName)  ;
				TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dataSave()", WhereName)  ;
				TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dataSave()", WhereValue)  ;
				RunTimeParameterDB nRunTimeParameterDB = new RunTimeParameterDB();
				RunTimeParameterDetail[]  nRunTimeParameterDetail = nRunTimeParameterDB.GetRunTimeParameterInfo(FieldName, WhereName, WhereValue);
				if (nRunTimeParameterDetail != null)
				{
					nRunTimeParameterDetail[0].sParameterCaption = txtParameterName.Text;
					nRunTimeParameterDetail[0].sParameterValue = txtParameterValue.Text;
					int i = nRunTimeParameterDB.nUpdateRunTimeParameter(nRunTimeParameterDetail[0]);
				}
				dgdParameterBind(ddlParameter.SelectedItem.Value);
				dataResh();
			}
			else 
			{	
				CALDETEC.Common.Data.RunTimeParameterDetail  nRunTimeParameterDetail = new RunTimeParameterDetail();
				nRunTimeParameterDetail.sModuleName = txtModule.Text;
				nRunTimeParameterDetail.sParameterNameCHN = ddlParameter.SelectedItem.Text;
				nRunTimeParameterDetail.sParameterName =ddlParameter.SelectedItem.Value;
				nRunTimeParameterDetail.sParameterCaption = txtParameterName.Text;
				nRunTimeParameterDetail.sParameterValue = txtParameterValue.Text;

				RunTimeParameterDB nRunTimeParameterDB = new RunTimeParameterDB()  ; 
				int i = nRunTimeParameterDB.nInsertRunTimeParameter(nRunTimeParameterDetail) ;
				dgdParameterBind(ddlParameter.SelectedItem.Value);
				// After an insert, the first grid row is selected and its key reloaded, so the
				// boxes then show row 0, which need not be the record just inserted.
				dgdParameter.SelectedIndex = 0;

				txtsName.Text = dgdParameter.SelectedItem.Cells[1].Text;
				txtnID.Text = dgdParameter.SelectedItem.Cells[0].Text;
				dataResh();
			}
		}
		private void dataInt()
		{
			txtParameterName.Text = "";
			txtParameterValue.Text ="";
		}

		/// <summary>
		/// Copies the newly selected row's key into the hidden boxes before dataResh, which reads
		/// the key from them.
		/// </summary>
		private void dgdParameter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtsName.Text = dgdParameter.SelectedItem.Cells[1].Text;
			txtnID.Text = dgdParameter.SelectedItem.Cells[0].Text;
			dataResh();
		}
		/// <summary>
		/// Switching parameters rebinds the grid for the new name and then selects the first row,
		/// or clears the boxes when no records exist.
		/// </summary>
		private void ddlParameter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			dgdParameterBind(ddlParameter.SelectedItem.Value);
			
			if (dgdParameter.Items.Count > 0)
			{
				dgdParameter.SelectedIndex = 0;
				txtsName.Text = dgdParameter.SelectedItem.Cells[1].Text;
				txtnID.Text = dgdParameter.SelectedItem.Cells[0].Text;
				dataResh();
				((UCButtonList) myUCButtonList).ibtListRefresh();
			}
			else
			{
				dataInt();
				((UCButtonList) myUCButtonList).ibtListInsert();
			}
		}

		/// <summary>
		/// Only clears and unlocks the boxes and sets insert mode; nothing is written until Save
		/// calls dataSave.
		/// </summary>
		private void ibtIntentInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dataInt();
			txtSatus.Text = "Insert";
			txtParameterName.Enabled = true;
			txtParameterValue.Enabled = true;
		}

		/// <summary>
		/// Locks the boxes, then saves according to the mode that was last set by Insert or Update.
		/// </summary>
		private void ibtIntentSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			txtParameterName.Enabled = false;
			txtParameterValue.Enabled = false;
			dataSave();

		}

		private void ibtIntentDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Any exception here, for example when cell 0 is not an integer or no row is selected,
			// is discarded. The controls then stay as they were at the point it was thrown.
			try
			{
			txtParameterName.Enabled = false;
			txtParameterValue.Enabled = false;

			int nID =	Int32.Parse(dgdParameter.SelectedItem.Cells[0].Text);
			string sName =	dgdParameter.SelectedItem.Cells[1].Text;
			RunTimeParameterDB nRunTimeParameterDB = new RunTimeParameterDB();
			nRunTimeParameterDB.nDeleteRunTimeParameter(nID, sName);

			dgdParameterBind(ddlParameter.SelectedItem.Value);
			
			if (dgdParameter.Items.Count > 0)
			{
				dgdParameter.SelectedIndex = 0;
				txtsName.Text = dgdParameter.SelectedItem.Cells[1].Text;
				txtnID.Text = dgdParameter.SelectedItem.Cells[0].Text;
				dataResh();
				((UCButtonList) myUCButtonList).ibtListRefresh();
			}
			else
			{
				dataInt();
				((UCButtonList) myUCButtonList).ibtListInsert();
			}
		}
			catch{}
		}

		/// <summary>
		/// Only insert mode needs a reload, because Insert cleared the boxes. dataResh refills them
		/// from the key still held in txtnID and txtsName.
		/// </summary>
		private void ibtIntentCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			txtParameterName.Enabled = false;
			txtParameterValue.Enabled = false;
			if (txtSatus.Text == "Insert")
				dataResh();
		}

		/// <summary>
		/// Sets update mode and saves at once, so the values already in the boxes are written back
		/// to the keyed record.
		/// </summary>
		private void ibtIntentUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			txtSatus.Text = "Update";
			txtParameterName.Enabled = true;
			txtParameterValue.Enabled = true;
			dataSave();
		}

		/// <summary>
		/// Moves to the requested page, rebinds, and selects that page's first row; the code reads
		/// row 0 without checking that the page has any rows.
		/// </summary>
		private void dgdParameter_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdParameter.CurrentPageIndex = e.NewPageIndex;
			dgdParameterBind(ddlParameter.SelectedItem.Value);
			dgdParameter.SelectedIndex = 0;
			txtnID.Text = dgdParameter.SelectedItem.Cells[0].Text;
			txtsName.Text = dgdParameter.SelectedItem.Cells[1].Text;
			dataResh();
		}
	}
}
