/*
 * Produces a customer registration detail report page. On the first request it resolves a company
 * ID, fills ddlProject through ddlProjectBind and puts today's date in both date boxes. Clicking
 * ibtGO, once the validators pass, writes a date-range caption and packs the dates, customer name
 * and selected project into a ReportConditionDetail. It then fetches CustomersItemDetail rows from
 * SaleReportDB and binds them to dgdSale as a DataTable. The Excel button exports whatever dgdSale
 * holds, titled with the date caption and lblRptName.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.Web;
using CALDETEC.Web.SystemSetting;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	/// <summary>
	/// 报表－客户登记明细报表。
	/// </summary>
	public class RPTCustomers : PageBase
	{
		#region 自动生成代码

		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label lblProjectName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.DataGrid dgdSale;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvStatStart;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvStatEnd;
		protected System.Web.UI.WebControls.RangeValidator rngStatStart;
		protected System.Web.UI.WebControls.RangeValidator rngStatEnd;
		protected System.Web.UI.WebControls.Label lblRptName;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.TextBox txtStatEnd;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtStatStart;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.DropDownList ddlCustState;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// Both branches below overwrite this 5: a nCompanyID request parameter wins, and
				// otherwise nGetCompanyID supplies the value; a non-numeric parameter makes
				// int.Parse throw.
				int nCompanyID=5;
				if (Request.Params["nCompanyID"]!=null)
					nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
				else
					nCompanyID=int.Parse(nGetCompanyID().ToString());

				ddlProjectBind(nCompanyID); //绑定项目。

				// The short date string follows the current culture, which is the same culture
				// DateTime.Parse uses when ibtGO_Click reads these boxes back.
				string sToday=System.DateTime.Today.ToShortDateString();
				txtStatStart.Text=sToday;
				txtStatEnd.Text=sToday;

			}
		}

		/// <summary>
		/// InitializeComponent wires the button and Load handlers before base.OnInit runs, and
		/// CALDETEC_PageInit receives the page only after base initialization.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Page.IsValid reflects the required and range validators on the two date boxes; on
			// failure the caption and grid keep their previous contents.
			if (!Page.IsValid)
				return;
			//设置报表环境。
			lblStaticsDate.Text="登记日期："; //查询环境
			DateTime sDate=DateTime.Parse(txtStatStart.Text);
			// Month and day are not zero-padded, so month 3 and day 7 come out as "3月7日".
			lblStaticsDate.Text+=sDate.Year.ToString()+"年"+sDate.Month.ToString()+"月"+sDate.Day.ToString()+"日";
			lblStaticsDate.Text+="～";
			sDate=DateTime.Parse(txtStatEnd.Text);
			lblStaticsDate.Text+=sDate.Year.ToString()+"年"+sDate.Month.ToString()+"月"+sDate.Day.ToString()+"日";

			//调入后台业务逻辑对象，取报表数据。
			//条件参数组装.
			ReportConditionDetail objReportConditionDetail = new ReportConditionDetail();
			objReportConditionDetail.dtBegingDate=System.DateTime.Parse(this.txtStatStart.Text);
			objReportConditionDetail.dtEndDate=System.DateTime.Parse(this.txtStatEnd.Text);
			objReportConditionDetail.sCustomerName=this.txtCustomerName.Text;
			// With no selection the condition carries project 0 and lblProjectName keeps its
			// earlier text; the placeholder row added by ddlProjectBind also carries value 0.
			int nProjectID=0;
			if(this.ddlProject.SelectedIndex!=-1)
			{
				nProjectID=int.Parse(this.ddlProject.SelectedItem.Value);
				lblProjectName.Text=this.ddlProject.SelectedItem.Text;
			}
			objReportConditionDetail.nProjectID=nProjectID;

			SaleReportDB objReportDB = new SaleReportDB();
			CustomersItemDetail[] arrCustomers=objReportDB.rGetCustomersItemDetail(objReportConditionDetail);
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(arrCustomers,typeof(CustomersItemDetail));
			
			//绑定Grid
			dgdSale.DataSource=dt;
			dgdSale.DataBind();		
		}
		
		/// <summary>
		/// Binds ddlProject to the projects GetProjects returns for the company and the session
		/// role, then preselects the session project. A missing or non-numeric Session["nRoleID"]
		/// is caught and logged, which leaves role 0 for the query.
		/// </summary>
		public void ddlProjectBind(int nCompanyID)
		{
			int nRoleID=0;
			try
			{
				nRoleID=int.Parse(Session["nRoleID"].ToString());
				TraceDebug.nWriteLog(0,nRoleID.ToString());
			}
			catch
			{
				TraceDebug.nWriteLog(1,nRoleID.ToString());
			}

			RealtyProjectsDB objRealtyProjectsDB = new RealtyProjectsDB();
			System.Data.DataTable dt = objRealtyProjectsDB.GetProjects(nCompanyID,nRoleID);
			// An empty result gets one placeholder row with ProjectID "0", so the list never binds
			// empty.
			if(dt.Rows.Count==0)//如果是销售人员，则什么也不显示。
			{
				DataRow dr = dt.NewRow();
				dr["ProjectID"]="0";
				dr["ProjectName"]="没有项目";
				dt.Rows.InsertAt(dr,0);
			}

			ddlProject.DataValueField="ProjectID";
			ddlProject.DataTextField="ProjectName";
			ddlProject.DataSource=dt;
			ddlProject.DataBind();

			// When Session["nProjectID"] is absent, ToString on null throws and the catch leaves
			// the default selection in place.
			try
			{
				ddlSelected(ddlProject,Session["nProjectID"].ToString());  
			}
			catch
			{
			}
		}

		private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlObject,string ID)
		{
			// An empty ID, or one matching no item, leaves the selection unchanged; only the first
			// matching item is used.
			if (ID!="")
			{
				for (int i=0;i<ddlObject.Items.Count;i++)
				{
					if (ID==ddlObject.Items[i].Value.ToString())
					{
						// Clearing the index first leaves exactly one item marked selected once
						// the match is set.
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected=true;
						break;
					}
				}
			}
		}

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The title joins the date caption and report name, so before any ibtGO click it uses
			// whatever text those labels already hold.
			string title=lblStaticsDate.Text+" "+lblRptName.Text;
			CALDETEC.Web.ExportExcel.exportToExcel(Response,Server,dgdSale,title,"GroupRpt","","","");
		}
	}
}
