/*
 * Builds a monthly report for one project: one row per day, with calls, visits and one column per
 * building, plus a totals row. On first load it fills the project, year and month lists, then
 * binds the grid from their first selections. Go rebinds the grid, changing the year refills the
 * months, and the Excel button exports the grid. dgdSaleBind puts the whole header, for up to 15
 * buildings, into column 0. It then replaces each row's first cell with a hand-built one-row HTML
 * table, adding every earlier row's values into the last row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.ValueCheck;
using CALDETEC.Common.WebControls;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.License;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// RPTTeleAndVisit 的摘要说明。
	/// </summary>
	public class RPTTeleAndVisit : PageBase
	{
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		protected System.Web.UI.WebControls.DropDownList ddlMonth;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblRptName;
		protected System.Web.UI.WebControls.Label lblProjectName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.DataGrid dgdSale;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				string strDate = System.DateTime.Today.ToShortDateString();
				// Both branches below take the company ID from nGetCompanyID, so this initial
				// value is always replaced.
				int nCompanyID = 5;

				//变量初始化
				if(Request.Params["nCompanyID"] != null) nCompanyID = int.Parse(nGetCompanyID().ToString());
				else nCompanyID = int.Parse(nGetCompanyID().ToString());
				//功能初始化
				ListAllProject(nCompanyID);
				// ListAllYear has to run first, because ListAllMonth reads ddlYear.SelectedItem.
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
			
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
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

		#region Mis Area
		/// <summary>
		/// 列出项目
		/// </summary>
		private bool ListAllProject(int nCompanyID)
		{
			bool bResult    = true;
			int  nRoleID    = 0;
			// If the session role is missing or not numeric, nRoleID stays 0 and the log is
			// written with level 1.
			try{
				nRoleID    = int.Parse(Session["nRoleID"].ToString());
				TraceDebug.nWriteLog(0 ,nRoleID.ToString());
			}	
			catch{ 
				TraceDebug.nWriteLog(1 ,nRoleID.ToString());
			}
			RealtyProjectsDB realpro = new RealtyProjectsDB();

			DataTable dtProject = realpro.GetProjects(nCompanyID, nRoleID);
			// With no projects, a placeholder with ID 0 is inserted, so the list is never empty
			// and SelectedItem is never null later.
			if(dtProject.Rows.Count == 0)
			{
				DataRow myRow  = dtProject.NewRow();
				myRow["ProjectID"]  = "0";
				myRow["ProjectName"]= "没有项目";
				dtProject.Rows.InsertAt(myRow, 0);
			}			
			ddlProject.DataValueField = "ProjectID";
			ddlProject.DataTextField  = "ProjectName";
			ddlProject.DataSource     = dtProject;
			ddlProject.DataBind();
			try
			{
				// A missing session key throws and is ignored, leaving the first project selected.
				ddlSelected(ddlProject,Session["nProjectID"].ToString());
			}
			catch{}

			return bResult;
		}
		/// <summary>
		/// 设置
		/// </summary>
		private void ddlSelected(DropDownList ddlObject ,string ID)
		{
			// An empty ID, or one that matches no item, leaves the selection unchanged.
			if (ID != "")
			{	
				for (int i=0 ;i<ddlObject.Items.Count ;i++)
				{
					if (ID == ddlObject.Items[i].Value.ToString())
					{
						// The old selection is cleared first, because a DropDownList throws when
						// more than one item is selected.
						ddlObject.SelectedIndex = -1;
						ddlObject.Items[i].Selected = true;
						break;
					}
				}
			}
		}
		/// <summary>
		/// 控制年
		/// </summary>
		private void ListAllYear()
		{
			int[] aryYear = new int[5];
			int nCurrentYear = System.DateTime.Now.Year;

			// Index i holds the current year minus i, so for year Y the list reads Y, Y-1, …, Y-4,
			// newest first.
			for(int i = 4; i >= 0; i--)
			{
				aryYear[i]= nCurrentYear - i;
			}
			ddlYear.DataSource = aryYear;
			ddlYear.DataBind();
			if(ddlYear.SelectedIndex == -1) ddlYear.SelectedIndex =0;

		}
		/// <summary>
		/// 控制月
		/// </summary>
		private void ListAllMonth()
		{
			int nMonthCount = 12;
			// For the current year only months up to now are listed; in month 3 the list is 1, 2,
			// 3.
			if(int.Parse(ddlYear.SelectedItem.Text) == System.DateTime.Now.Year) nMonthCount = System.DateTime.Now.Month;

			int[] aryMonth = new int[nMonthCount];

			for(int i =0; i< nMonthCount; i++)
			{
				aryMonth[i]= i + 1;
			}
			ddlMonth.DataSource = aryMonth;
			ddlMonth.DataBind();	
			if(ddlMonth.SelectedIndex == -1) ddlMonth.SelectedIndex = 0;
			
			

		}
		#endregion
		/// <summary>
		/// 项目选择后显示项目名 称
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only a negative ID shows the all-projects text; the placeholder ID 0 still shows its
			// own name.
			if (int.Parse(ddlProject.SelectedItem.Value) > -1)
				lblProjectName.Text = ddlProject.SelectedItem.Text;
			else
			lblProjectName.Text = "所有项目";

		}
		/// <summary>
		/// 绑定日报表
		/// </summary>
		private void dgdSaleBind()
		{
			lblProjectName.Text = "项目名称：" + ddlProject.SelectedItem.Text;
			lblStaticsDate.Text = "日期：" + ddlYear.SelectedItem.Text + "年" + ddlMonth.SelectedItem.Text + "月1日";
			lblStaticsDate.Text += "～";
			
			// For a 30-day month, lastdate is day 30 and dayCount is 30 - 1 + 1 = 30.
			DateTime firstDate = DateTime.Parse(ddlYear.SelectedItem.Text + "-" + ddlMonth.SelectedItem.Text + "-1");
			DateTime lastdate = firstDate.AddMonths(1).AddDays(-1);
			int dayCount = lastdate.Day - firstDate.Day + 1;

			// The current month is cut off at today, so on day 12 dayCount becomes 12.
			if (System.DateTime.Now < lastdate)//本月计算时要截止到当前日期
			{
				lastdate = System.DateTime.Now;
				dayCount = lastdate.Day - firstDate.Day + 1;
			}

			lblStaticsDate.Text = lblStaticsDate.Text + firstDate.Year + "年" + firstDate.Month + "月" + dayCount +"日";
		

			string[] sFieldName    = new string[2]{"nBuildingID","sBuildingName"};
			string[] sFilterName   = new string[1]{"nProjectID"};
			// The filter value carries its operator, giving the string " = " followed by the
			// project ID.
			string[] sFilterValue  = new string[1]{" = " + ddlProject.SelectedItem.Value.Trim()};

			TraceDebug.nWriteLog( 0, "营销:价格调整:界面层","ListAllBuildings", sFieldName);
			TraceDebug.nWriteLog( 0, "营销:价格调整:界面层","ListAllBuildings", sFilterName);
			TraceDebug.nWriteLog( 0, "营销:价格调整:界面层","ListAllBuildings", sFilterValue);
			
			BuildingsDB  buildingsDB   = new BuildingsDB();
			BuildingsDetail[] buildingInfo = buildingsDB.GetBuildingsInfo(sFieldName,sFilterName,sFilterValue);		
			DataTable DtBuilding = new DataTable();
			// With no buildings, nothing is rebound and the grid keeps its previous content.
			if(buildingInfo !=null && buildingInfo.Length >0)
			{
				DtBuilding = ArraryToDataTable.rConvertArraryToDataTable(buildingInfo, typeof(BuildingsDetail));			

				//重构展示信息

				//1)列头
				//只显示前15个楼座
				int nTableColumn = DtBuilding.Rows.Count;
				// The width reserves three fixed columns; with 20 buildings, 15 are shown and the
				// width is (15+3)*80 = 1440.
				if(DtBuilding.Rows.Count > 15) nTableColumn= 15;
				string strTableTitle = "<table border=1 cellpadding=0 cellspacing=0 BorderColor='#999999' width="+ (nTableColumn+3) *80+"><tr align=center>";
				strTableTitle = strTableTitle + "<td rowspan=2 width=80px>日期</td><td rowspan=2  width=80px>当日来电</td><td rowspan=2  width=80px>当日来访</td><td align=center colspan=" + nTableColumn +" >小 订</td></tr>";
				strTableTitle += "<tr align=center>";

				for(int i= 0; i < nTableColumn; i++)
				{
					strTableTitle = strTableTitle + "<td Width=80px>"+ DtBuilding.Rows[i]["sBuildingName"].ToString() + "（座）" + "</td>";
				}
				strTableTitle += "</tr></table>";
				// The whole two-row header becomes column 0's header text, so it renders as a
				// single cell.
				dgdSale.Columns[0].HeaderText = strTableTitle;	

				DtBuilding.Clear();

				SaleReportDB salereport = new SaleReportDB();
				DtBuilding = salereport.dtGetRPTTeleAndVisit(firstDate,dayCount,int.Parse(ddlProject.SelectedItem.Value));

				dgdSale.DataSource = DtBuilding;
				dgdSale.DataBind();
				try
				{
					// createdate is removed after binding, so it does not appear in the hand-built
					// rows; if the column is absent, the exception is ignored.
					DtBuilding.Columns.Remove("createdate");
				}catch{}
				//每行数据格式化
				//2)insert table
				double dTotalSum=0;
				for(int i=0 ;i <DtBuilding.Rows.Count; i++)
				{
					string strTable = "<table border=1 cellpadding=0 cellspacing=0  BorderColor='#999999' width="+ (DtBuilding.Columns.Count*80)+"><tr>";
					for(int j=0 ; j < DtBuilding.Columns.Count; j++)
					{
						//小订合计
						try
						{
							// The last row serves as the totals row: each earlier row's value in
							// column j is added to it. For example, if the last row holds 0 and
							// two rows hold 3 and 4, it ends at 7. Non-numeric cells throw and are
							// skipped.
							if( i != DtBuilding.Rows.Count - 1)
							{
								dTotalSum = double.Parse(DtBuilding.Rows[DtBuilding.Rows.Count - 1][j].ToString());
								dTotalSum = dTotalSum + double.Parse(DtBuilding.Rows[i][j].ToString().Trim());
								DtBuilding.Rows[DtBuilding.Rows.Count - 1][j] = dTotalSum.ToString();
								DtBuilding.Rows[DtBuilding.Rows.Count - 1].AcceptChanges();
							}
						}
						catch{}
						//小订合计结束
							
							
						if (i == DtBuilding.Rows.Count - 1 && j == 0)
							strTable += "<td Width=80px>总计：</td>";
						else
							strTable = strTable + "<td Width=80px>"+ DtBuilding.Rows[i][j].ToString() + "</td>";
					}
					strTable +="</tr></table>";
					// Grid item i matches table row i, because the grid was bound to this same
					// table before the column was removed.
					this.dgdSale.Items[i].Cells[0].Text = strTable;
				}
			}
		}
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dgdSaleBind();
		}

		
		private void ddlYear_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the month list changes; the grid stays as it is until Go is clicked.
			ListAllMonth();
		}

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The title comes from the date label, so it reflects the last bind, not the current
			// list selections.
			string reportTitle = this.lblStaticsDate.Text+ " " + this.lblRptName.Text;	
			ExportExcel.exportToExcel(Response,Server,dgdSale,reportTitle,"GroupRpt","","","");
		}
	}
}
