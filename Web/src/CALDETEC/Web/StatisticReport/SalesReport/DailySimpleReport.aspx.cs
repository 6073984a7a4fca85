/*
 * Builds a monthly daily sales report page. On first load it fills the month, year and project
 * selectors. On every load it parses the chosen year and month into the first day of that month,
 * fetches the report table for the selected project, and binds it to a grid whose columns are
 * added at run time. An image button exports the bound grid to Excel.
 */
namespace CALDETEC.Web.StatisticReport.SalesReport 
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Common;
	using CALDETEC.BusinessRules;
	using CALDETEC.Common.WorkLog;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;
	using CALDETEC.Common.Debug; 

	public class DailySimpleReport : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.Label lblReportName;
		protected System.Web.UI.WebControls.Label lblReportTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label tfrc;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.DropDownList ddlMonth;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtYear;
		protected System.Web.UI.WebControls.ImageButton ImageButton2;

	
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

	
	

		#region web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		#region 事件响应（注：不分割窗体时必须客户自行添加）
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Selectors are filled only on first load, so a postback keeps the user's choices,
			// while the report is rebuilt on every load, including the export postback.
			if (!IsPostBack)
				ddlProjectBind(nGetCompanyID());

			// 12 is the project ID used when the project list has no selected item.
			int nProjectID = 12;
			if (ddlProject.SelectedIndex >= 0)
				nProjectID = int.Parse(ddlProject.SelectedItem.Value);

			// Year text and month value form a year-month-1 string parsed as day one of that
			// month; a non-numeric year makes Parse throw.
			DateTime dtMonth = DateTime.Parse(this.txtYear.Text + "-" + this.ddlMonth.SelectedItem.Value + "-1");
			SaleReportDB db = new SaleReportDB();
			DataTable dt = db.GetDailySimpleRpt(nProjectID,dtMonth);
			vGetTableColumnName(dt);
		}

		private void vGetTableColumnName(DataTable daily)
		{
			if (daily.Columns.Count > 0)
			{
				//第一列
				BoundColumn boundColumn0 = new BoundColumn();
				boundColumn0.HeaderText = "项目";
				boundColumn0.DataField = "RowName"; 
				dgdReport.Columns.AddAt(0,boundColumn0);

				// Data columns 0 to 2 get no grid column, and RowName holds grid position 0, so
				// data column i lands at position i-2: column 3 goes to position 1, column 4 to
				// position 2.
				for (int i=3;i<daily.Columns.Count;i++)
				{
					//第四列至最后一列
					BoundColumn boundColumn = new BoundColumn();
					// Drops the first character of the column name, and the rest must parse as an
					// integer building ID, so a name like X15 gives 15 and the building name
					// becomes the header.
					string strBuildingID = daily.Columns[i].ColumnName.Substring(1,daily.Columns[i].ColumnName.Length-1);
					BuildingsDB bdb = new BuildingsDB();
					BuildingsDetail buildingsDetail = bdb.GetBuildingsInfo(int.Parse(strBuildingID));
					boundColumn.HeaderText = buildingsDetail.sBuildingName;
					boundColumn.DataField = daily.Columns[i].ColumnName; 
					dgdReport.Columns.AddAt(i-2,boundColumn);
				}
			}
			// Binding runs even when the table has no columns, so the grid still renders empty.
			dgdReport.DataSource = daily;
			dgdReport.DataBind();
		}

		public void ddlProjectBind(int nCompanyID)
		{
			// January gives index 0, so the month list is expected to hold the months in calendar
			// order.
			ddlMonth.SelectedIndex = DateTime.Now.Month - 1;
			txtYear.Text = DateTime.Now.Year.ToString();

			int nRoleID = 0;
			try
			{
				// A missing session value throws here and is caught, leaving role 0 for the
				// project query.
				nRoleID = int.Parse(Session["nRoleID"].ToString());
				TraceDebug.nWriteLog(0,nRoleID.ToString());
			}
			catch
			{
				TraceDebug.nWriteLog(1,nRoleID.ToString());
			}
			RealtyProjectsDB jdb = new RealtyProjectsDB();
			DataTable dt = jdb.GetProjects(nCompanyID,nRoleID);
			// A placeholder row with ID 0 keeps the list from being empty.
			if (dt.Rows.Count == 0)
			{
				DataRow dr = dt.NewRow();
				dr["ProjectID"] = "0";
				dr["ProjectName"] = "没有项目";
				dt.Rows.InsertAt(dr,0);
			}
			ddlProject.DataValueField="ProjectID";
			ddlProject.DataTextField="ProjectName";		
			ddlProject.DataSource = dt;
			ddlProject.DataBind();
			try
			{
				// Restores the project kept in session; a missing value is ignored and the default
				// selection stays.
				ddlSelected(ddlProject,Session["nProjectID"].ToString());
			}
			catch
			{}
		}

		/// <summary>
		/// 下拉列表框设置选项
		/// </summary>
		/// <param name="ddlObject">下拉列表对象</param>
		/// <param name="ID">数据库主键ID</param>
		private void ddlSelected(DropDownList ddlObject , string ID)
		{
			// An empty ID or an ID with no matching item leaves the selection unchanged.
			if (ID !="")
			{
				for (int i =0;i<ddlObject.Items.Count;i++)
					if(ID == ddlObject.Items[i].Value.ToString())
					{
						// Clearing the index first keeps two items from being selected at once,
						// which a DropDownList refuses when it renders.
						ddlObject.SelectedIndex = -1;
						ddlObject.Items[i].Selected = true;
						break;
					}
			}
		}
		#endregion
		
		void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The three label texts are joined with no separator to form the export file name.
			string FileName=this.lblReportName.Text + this.lblReportTitle.Text + this.lblStaticsDate.Text;
			ExportExcel.exportToExcel(Response, Server,dgdReport,FileName,"","","","");   
		}

		/// <summary>
		/// Builds the same dynamic columns and binding as vGetTableColumnName.
		/// </summary>
		private void GetTableColumnName(DataTable daily)
		{
			if (daily.Columns.Count > 0)
			{
				//第1列
				BoundColumn boundColumn0 = new BoundColumn();
				boundColumn0.HeaderText = "项目";
				boundColumn0.DataField = "RowName"; 
				dgdReport.Columns.AddAt(0,boundColumn0);
				//第四列至最后一列
				for (int i = 3; i < daily.Columns.Count; i++)
				{
					BoundColumn boundColumn = new BoundColumn();
					string strBuildingID = daily.Columns[i].ColumnName.Substring(1,daily.Columns[i].ColumnName.Length-1);
					BuildingsDB bdb = new BuildingsDB();
					BuildingsDetail buildingsDetail = bdb.GetBuildingsInfo(int.Parse(strBuildingID));
					boundColumn.HeaderText = buildingsDetail.sBuildingName;
					boundColumn.DataField = daily.Columns[i].ColumnName; 
					dgdReport.Columns.AddAt(i - 2,boundColumn);
				}
			}
			dgdReport.DataSource = daily;
			dgdReport.DataBind();
		}
	}
}
