/*
 * Shows a monthly customer-visit report for one project, chosen with a project list, a year box
 * and a month list. The project list, year and month are filled only on first load. Page_Load
 * queries and binds the grid on every request, so a postback from any control, the Excel button
 * included, re-runs the report with the current selections. The Excel button exports the grid
 * under a title built from the three heading labels.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Web.StatisticReport;

namespace Sale1214.StatisticReport.SalesReport
{
	/// <summary>
	/// CustomerVisit 的摘要说明。
	/// </summary>
	public class CustomerVisit : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.Label lblReportName;
		protected System.Web.UI.WebControls.Label lblReportTitle;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label tfrc;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.ImageButton ImageButton2;
		protected System.Web.UI.WebControls.DropDownList ddlMonth;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtYear;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
				this.ddlProjectBind(this.nGetCompanyID());
			// Falls back to project 12 when the list has no selected item.
			int nProjrctID = 12;
			if (ddlProject.SelectedIndex >=0)
			{
				nProjrctID = Int32.Parse(ddlProject.SelectedItem.Value);
			}
			// Builds the first day of the chosen month from the year text and the month value; for
			// example, month value 3 gives day 1 of March of that year. DateTime.Parse throws if
			// the text does not form a valid date.
			DateTime time = DateTime.Parse(txtYear.Text +"-" + ddlMonth.SelectedItem.Value + "-1");
			DataTable custmerVisitDataTable = new SaleReportDB().GetCustomerVisitRpt(nProjrctID,time);
			dgdReport.DataSource  = custmerVisitDataTable;
			dgdReport.DataBind();
		}

		/// <summary>
		/// 生成DataGrid动态绑定列,
		/// </summary>
		/// <param name="daily"></param>
		private void vGetTableColumnName(DataTable daily)
		{
		}

		public void ddlProjectBind(int nCompanyID)
		{
			// Index Month-1 selects the current month when the list holds the twelve months in
			// order.
			this.ddlMonth.SelectedIndex = DateTime.Now.Month -1;
			this.txtYear.Text = DateTime.Now.Year.ToString();

			int nRoleID = 0;
			try
			{
				 // A missing or non-numeric nRoleID leaves the role at 0; either outcome is only
				 // logged.
				 nRoleID = Int32.Parse(Session["nRoleID"].ToString());
				TraceDebug.nWriteLog(0,nRoleID.ToString());
			}
			catch
			{
				TraceDebug.nWriteLog(1,nRoleID.ToString());
			}
            
			DataTable myDataTable = new RealtyProjectsDB().GetProjects(nCompanyID,nRoleID);
			// With no projects, a placeholder item with value "0" is inserted, so the list is
			// never empty and Page_Load has a value to parse.
			if(myDataTable.Rows.Count == 0)
			{
				DataRow dr = myDataTable.NewRow();
				dr["ProjectID"] = "0";
				dr["ProjectName"] = "没有项目";
				myDataTable.Rows.InsertAt(dr,0);
			}
			ddlProject.DataValueField = "ProjectID";
			ddlProject.DataTextField = "ProjectName";
			ddlProject.DataSource = myDataTable;
			ddlProject.DataBind();
			try
			{	
				// Any failure here, such as no nProjectID in Session, is ignored, and the list
				// keeps its default selection.
				this.ddlSelected(ddlProject,Session["nProjectID"].ToString());
						
			}
			catch
			{}
		}
		
		
		private void ddlSelected(DropDownList ddlObject, string ID)
		{
			// An empty ID leaves the selection unchanged.
			if (ID!="")
			{
				for (int i=0; i<ddlObject.Items.Count; i++)
				{
					if (ID == ddlObject.Items[i].Value.ToString())
					{
						// The selection must be cleared first, because a DropDownList throws when
						// more than one item is marked selected.
						ddlObject.SelectedIndex = -1;
						ddlObject.Items[i].Selected = true;
						break;
					}
				}
			}
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// 导出到EXCEL
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Page_Load has already rebound the grid on this postback, so the export reflects the
			// current project and month.
			string paperName= lblReportName.Text +lblReportTitle.Text + lblStaticsDate.Text;
					CALDETEC.Web.ExportExcel.exportToExcel(Response,Server,dgdReport,paperName,"","","","");
		}

		
	}
}
