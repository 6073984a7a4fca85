/*
 * Builds a monthly report of contract signings and payments for one project. On the first request
 * it fills the project list from the session role and company, and fills the year and month lists
 * from the current date. It then renders the report. ibtGO re-renders for the current selections,
 * and changing the year refills the months. dgdSaleBind works out the date range, fetches a table
 * from SaleReportDB, and replaces the grid's column header and each row's first cell with
 * hand-built HTML tables so a multi-level header lines up with the data. The export button sends
 * the grid to Excel under a heading.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls ;

using CALDETEC.Common.Debug;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// RPTContractstat 的摘要说明。
	/// </summary>
	public class RPTContractstat : PageBase
	{
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblRptName;
		protected System.Web.UI.WebControls.Label lblProjectName;
		protected System.Web.UI.WebControls.DataGrid dgdSale;
		protected System.Web.UI.WebControls.RangeValidator rngStatEnd;
		protected System.Web.UI.WebControls.RangeValidator rngStatStart;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvStatEnd;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvStatStart;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		protected System.Web.UI.WebControls.DropDownList ddlMonth;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
				// The company ID comes from nGetCompanyID whether or not nCompanyID is in the
				// request, so the initial 5 is always replaced.
				int nProjectIDParam=5;
                
				if(Request.Params["nCompanyID"]!=null)
					nProjectIDParam=int.Parse(nGetCompanyID().ToString());
				else
					nProjectIDParam=int.Parse(this.nGetCompanyID().ToString());
				
				// Order matters. ListAllMonth reads the selected year, so years must be bound
				// first, and dgdSaleBind reads all three lists.
				ListAllProject(nProjectIDParam);
				ListAllYear();
				ListAllMonth();

				dgdSaleBind();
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
			this.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlYear.SelectedIndexChanged += new System.EventHandler(this.ddlYear_SelectedIndexChanged);
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 列出所有项目
		private bool ListAllProject(int nCompanyID)
		{
			bool		bResult = true;
			//初始化数据类
			int nRoleID = 0;
			try
			{
				// If the session lacks nRoleID or it is not numeric, the exception is logged at
				// level 1 and role 0 is used.
				nRoleID = int.Parse(Session["nRoleID"].ToString());
				TraceDebug.nWriteLog(0,nRoleID.ToString());
			}
			catch
			{
				TraceDebug.nWriteLog(1,nRoleID.ToString());
			}
			RealtyProjectsDB dbObj	= new RealtyProjectsDB();
			DataTable	dtObj =dbObj.GetProjects(nCompanyID, nRoleID);

			//绑定到下拉列表中
            if(dtObj.Rows.Count == 0)
            {
                // With no projects, a placeholder row with ID "0" keeps the list non-empty, so the
                // later SelectedItem reads and int.Parse calls succeed.
                DataRow drow1 = dtObj.NewRow();
                drow1["ProjectID"]="0";
                drow1["ProjectName"]="没有项目";
                dtObj.Rows.InsertAt(drow1,0);
            }
			ddlProject.DataValueField = "ProjectID";
			ddlProject.DataTextField   = "ProjectName";
			ddlProject.DataSource    = dtObj;
			ddlProject.DataBind();
			try
			{
				// Preselects the session's project. A missing session value throws, the exception
				// is swallowed, and the list keeps its default selection.
				ddlSelected(this.ddlProject, Session["nProjectID"].ToString());
			}
			catch
			{
			}


			return bResult;
		}

		private void ddlSelected(DropDownList ddlObject, string ID)
		{
			// An empty or unmatched ID leaves the selection alone. Clearing SelectedIndex first
			// ensures only one item ends up selected.
			if (ID != "" )
			{
				for(int i=0; i<ddlObject.Items.Count; i++)
				{
					if ( ID == ddlObject.Items[i].Value.ToString() )
					{
						ddlObject.SelectedIndex = -1;
						ddlObject.Items[i].Selected = true;
						break;
					}
				}
			}
		
		}
		private void ListAllYear()
		{
			// Fills the years newest first: index 0 is the current year Y, and index 4 is Y-4.
			int[] aryDate = new int[5];
			int nDateNow = DateTime.Now.Year;
			for (int i = aryDate.Length-1; i >= 0 ; i--)
			{
				aryDate[i] = nDateNow - i;
			}
			ddlYear.DataSource    = aryDate;
			ddlYear.DataBind();
			if (ddlYear.SelectedIndex == -1)
			{
				ddlYear.SelectedIndex = 0;
			}
		}
		private void ListAllMonth()
		{
			int nCount = 12;
			// For the current year, only months up to the current one are listed, e.g. 1 to 5 in
			// month 5; other years list 1 to 12. Rebinding resets the month choice.
			if ( int.Parse(ddlYear.SelectedItem.Text) == DateTime.Now.Year)
				nCount = DateTime.Now.Month;
			int[] aryDate = new int[nCount];
			for (int i=0; i<nCount ; i++)
			{
				aryDate[i] = i+1;
			}
			ddlMonth.DataSource    = aryDate;
			ddlMonth.DataBind();
			if (ddlMonth.SelectedIndex == -1)
			{
				ddlMonth.SelectedIndex = 0;
			}
		}
		#endregion

		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the label changes here. The report is rebuilt by ibtGO, and dgdSaleBind then
			// rewrites this label with its own prefix.
			if(int.Parse(this.ddlProject.SelectedItem.Value)>-1)
				lblProjectName.Text = this.ddlProject.SelectedItem.Text;
			else
				lblProjectName.Text = "所有项目";
		}
		#region 
		
		private void dgdSaleBind()
		{
			lblProjectName.Text = "项目名称："+this.ddlProject.SelectedItem.Text;
			lblStaticsDate.Text = "日期："+this.ddlYear.SelectedItem.Text+"年"+this.ddlMonth.SelectedItem.Text+"月1日";
			lblStaticsDate.Text += "～";

			// edate is the first of the selected month, and eDateMin is its last day. dayValue
			// counts the days between them, e.g. 29 - 1 + 1 = 29 for February of a leap year. In
			// the current month the end is capped at now, so on day 17 dayValue is 17.
			DateTime edate = DateTime.Parse(this.ddlYear.SelectedItem.Text+"-"+this.ddlMonth.SelectedItem.Text+"-1");
			DateTime eDateMin;
			eDateMin = edate.AddMonths(1).AddDays(-1);
			int dayValue = eDateMin.Day - edate.Day + 1;
			if(DateTime.Now<eDateMin)
			{
				eDateMin = DateTime.Now;
				dayValue = eDateMin.Day - edate.Day + 1;
			}
			lblStaticsDate.Text += edate.Year + "年" + edate.Month +"月" + dayValue +"日";
			
			SaleReportDB saleRD     = new SaleReportDB();
			// Passes the day before the month's first day, the day count and the selected project
			// ID.
			DataTable dtObj			= saleRD.dtGetRPTContractstat(edate.AddDays(-1),dayValue,int.Parse(ddlProject.SelectedItem.Value));
			string strHead;
			// This HTML replaces column 0's header text. Its third row has 13 cells 120 wide,
			// matching the 1560-wide table given to each data row, so they align when dtObj has 13
			// columns.
			strHead = @"<table border=1 cellpadding=0 cellspacing=0 BorderColor='#999999' >"
				+ "<tr height=20 align=middle><td rowspan=2 Width=120>项目</td>"
				+ "<td colspan=8  Width=800>签约统计</td><td colspan=4 rowspan=2 Width=480>回款状况</td></tr>";
			strHead += "<tr height=20 align=middle><td colspan=4 height=20 Width=480>签约统计(住宅)</td>"
				+ "<td colspan=4 Width=480>签约统计(商铺)</td></tr>";
			strHead += "<tr><td  Width=120>日期</td><td  Width=120>签约总金额 </td><td Width=120>签约总面积</td><td Width=120>首付总金额 </td>"
				+ "<td Width=120>贷款总金额 </td><td Width=120>签约总金额 </td><td Width=120>签约总面积</td><td Width=120>首付总金额 </td>"
				+ "<td Width=120>贷款总金额</td><td Width=120>当日交款金额</td><td Width=120>当日按揭到帐</td><td Width=120>当日延期到帐</td><td Width=120> 当日累计</td></tr></tr>";
			strHead += "</table>";
			dgdSale.Columns[0].HeaderText=strHead;
			dgdSale.DataSource = dtObj;
			dgdSale.DataBind();
			// Each grid row's first cell is overwritten with all columns of the DataTable row at
			// the same index, so the grid rows must keep dtObj's order and count.
			for(int i=0;i<dtObj.Rows.Count;i++)
			{
				string sTemData;
				sTemData = @"<table border=1 cellpadding=0 cellspacing=0  BorderColor='#999999' width=1560><tr>";
				for(int j=0;j<dtObj.Columns.Count;j++)
				{
					// Row 0 holds the month's starting figures. Its first cell is relabelled, and
					// columns 9 to 12, the daily payment columns in the header, show "--".
					if(i==0&&j==0)
						sTemData +="<td Width=120>本月起始数据</td>";
					else
					{
						if(i==0&&(j==9||j==10||j==11||j==12))
						{
							sTemData +="<td Width=120>--</td>";
						}
						else
						{
						sTemData                += @"<td Width=120>"+dtObj.Rows[i][j].ToString()+"</td>";

						}
					}
				}
				sTemData += "</tr></table>";
				dgdSale.Items[i].Cells[0].Text = sTemData;
			}
		}
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dgdSaleBind();
		}


		#endregion

		private void ddlYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListAllMonth();
		}
	
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The Excel heading combines the shown date range with the report name.
			string h1 = lblStaticsDate.Text+" "+lblRptName.Text;
			ExportExcel.exportToExcel(Response,Server,this.dgdSale,h1,
				"GroupRpt","","","");
		}
	
	}
}
