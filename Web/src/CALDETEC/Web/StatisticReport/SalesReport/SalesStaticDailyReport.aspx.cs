/*
 * Shows a daily sales summary for one project over a date range. The user can narrow it by region,
 * building and period, and can pick a statistic point. On first load GetAndSetParameter sets both
 * dates to today and fills the project list. Filling the project list fills the region, period and
 * building lists in turn. It then binds the statistic points, runs the five queries and writes the
 * caption labels. dgdDataBind reads the selected value of every list, so it must run only after
 * they are bound. ibtGO repeats the query and the captions, and the two list handlers rebind the
 * lists that depend on them. The Excel button exports the five grids in a fixed order under a
 * title built from the dates.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web;
using CALDETEC.Web.Toolkit;
using CALDETEC.Common.Constants;
using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.Exceptions;


namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// SalesStaticDailyReport 的摘要说明。
	/// </summary>
	public class SalesStaticDailyReport : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label lblStatContact;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblSalesdailyReportTitle;
		protected System.Web.UI.WebControls.TextBox txtnStatDatetimeType;
		protected System.Web.UI.WebControls.Label lblProjectName;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.ValidationSummary vdsSaleStat;
		protected System.Web.UI.WebControls.RangeValidator rgvDate;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.Label lblRegion;
		protected System.Web.UI.WebControls.DropDownList ddlBuilding;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.DropDownList ddlPeriod;
		protected System.Web.UI.WebControls.Label lblPeriod;
		protected System.Web.UI.WebControls.DropDownList ddlStatPoint;
		protected System.Web.UI.WebControls.Label lblStatPoint;
		protected System.Web.UI.WebControls.DataGrid dgdSalesDailyRpt;
		protected System.Web.UI.WebControls.DataGrid dgdSalesChangeRpt;
		protected System.Web.UI.WebControls.DataGrid dgdContract;
		protected System.Web.UI.WebControls.DataGrid dgdCanceHouse;
		protected System.Web.UI.WebControls.DataGrid dgdSalesAccount;
		protected System.Web.UI.WebControls.TextBox txtdtBeginDate;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		
		//**********************************************************页面Page_Load********************************************************

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Lists and grids are filled only on first load; postbacks rely on view state and the
			// event handlers.
			if(!this.Page.IsPostBack) //首次加载页面
			{
				GetAndSetParameter();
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
			CALDETEC_PageInit(this);	//页面初始化(设置权限控制和系统首选项等)
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		//**********************************************************预计当日销售情况统计页面之初始化********************************************************
		
		//******************************获取参数******************************
		private void GetAndSetParameter() 
		{
			int nCompanyID;
			// A nCompanyID in the request overrides the session. Without one,
			// Session["nCompanyID"] must be set, since ToString is called on it directly.
			if(Request.Params["nCompanyID"]!=null&&Request.Params["nCompanyID"].Trim()!="")
			{
				nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
			}
			else
			{	
				nCompanyID=int.Parse(Session["nCompanyID"].ToString());
			}
			// Both dates start at today, so the first query covers a single day.
			txtdtBeginDate.Text=DateTime.Today.Date.ToShortDateString();
			txtEndDate.Text=DateTime.Today.Date.ToShortDateString();
			ddlProjectBind(nCompanyID);
			ddlStatPointBind();	
			dgdDataBind();
			ParameterInit();
		}
		//************************************项目名称绑定
		private void ddlProjectBind(int nCompanyID)
		{
			// If the session role is missing or not numeric, nRoleID stays 0 and the catch logs it
			// at level 1.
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

			RealtyProjectsDB realtyProjectDB=new RealtyProjectsDB();
			DataTable dtablePeriods=realtyProjectDB.GetProjects(nCompanyID,nRoleID);
			//如果为空则新增一行“没有项目”
			if(dtablePeriods.Rows.Count==0)
			{
				DataRow drPeriods=dtablePeriods.NewRow();
				drPeriods["ProjectID"]="0";
				drPeriods["ProjectName"]="没有项目";
				dtablePeriods.Rows.InsertAt(drPeriods,0);
			}
			this.ddlProject.DataValueField="ProjectID";
			this.ddlProject.DataTextField="ProjectName";
			this.ddlProject.DataSource=dtablePeriods;
			this.ddlProject.DataBind();
			try
			{
				// A missing session project throws inside ToString and is swallowed, which leaves
				// the first project selected.
				ddlSelected(this.ddlProject,this.Session["nProjectID"].ToString());
			}
			catch{}
			// Region and period both depend on the project, so they are rebound from the project
			// actually selected.
			ddlRegionBind(int.Parse(this.ddlProject.SelectedItem.Value));
			ddlPeriodBind(int.Parse(this.ddlProject.SelectedItem.Value));
		}
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			// An empty ID, or one with no matching item, leaves the current selection unchanged.
			if (ID !="")
			{
				for (int i=0;i<ddlObject.Items.Count;i++)
				{
					if (ID==ddlObject.Items[i].Value.ToString())
					{
						// The old selection is cleared first because a DropDownList throws when
						// more than one item is marked selected.
						ddlObject.SelectedIndex =-1;
						ddlObject.Items[i].Selected =true;
						break;
					}
				}
			}
		}
		//************************************预计当日或指定日期销售情况绑定
		private void ddlStatPointBind()
		{
			string[] strCondition=new string[2];
			string[] strName=new string[2];
			string[] strValue=new string[2];
			// strCondition names the two columns the list binds to. strName and strValue pair up
			// as a filter: sParameterName ='StatisticPoint' and nID <500.
			strCondition[0]="nID";
			strCondition[1]="sParameterValue";
			strName[0]="sParameterName";
			strName[1]="nID";
			strValue[0]="='StatisticPoint'";
			strValue[1]="<500";
			TraceDebug.nWriteLog(3,"销售分析（预计销售情况页面层）","ddlStatPointBind()销售口径数据绑定：","*****************************Start");
			TraceDebug.nWriteLog(3,"销售分析（预计销售情况页面层）","GetRunTimeParameterInfo()入口参数字段名称:",strName);
			TraceDebug.nWriteLog(3,"销售分析（预计销售情况页面层）","GetRunTimeParameterInfo()入口参数字段条件:",strCondition);
			TraceDebug.nWriteLog(3,"销售分析（预计销售情况页面层）","GetRunTimeParameterInfo()入口参数条件值:",strValue);
			RunTimeParameterDB rtpDB = new RunTimeParameterDB();
			RunTimeParameterDetail[] rtpDetail=rtpDB.GetRunTimeParameterInfo(strCondition,strName,strValue);
			TraceDebug.nWriteLog(3,"销售分析（预计销售情况页面层）","GetRunTimeParameterInfo()返回参数：",rtpDetail,typeof(RunTimeParameterDetail));
			DataTable dtStatPoint =CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rtpDetail,typeof(RunTimeParameterDetail));
			// If no parameters match, a "没有值" item with value -1 is added so SelectedItem is never
			// null in dgdDataBind.
			if(dtStatPoint.Rows.Count==0)
			{
				DataRow drStatPoint=dtStatPoint.NewRow();
				drStatPoint["nID"]="-1";
				drStatPoint["sParameterValue"]="没有值";
				dtStatPoint.Rows.InsertAt(drStatPoint,0);
			}
			this.ddlStatPoint.DataValueField="nID";
			this.ddlStatPoint.DataTextField="sParameterValue"; 
			this.ddlStatPoint.DataSource=dtStatPoint;
			this.ddlStatPoint.DataBind();
			// Preselects the item whose value is "7" when it is present; otherwise the first item
			// stays selected.
			for(int i=0;i<this.ddlStatPoint.Items.Count;i++ )
			{
				if(this.ddlStatPoint.Items[i].Value =="7")
					this.ddlStatPoint.Items[i].Selected =true;
			}
			TraceDebug.nWriteLog(3,"销售分析（预计销售情况页面层）","ddlStatPointBind()销售口径数据绑定：","*****************************End");
		}
		//**********************************************************//
		private void ddlRegionBind(int nProjectID)
		{
			//**************************区域名称绑定
			string[] strCondition=new string[2];
			string[] strName=new string[1];
			string[] strValue=new string[1];
			strCondition[0]="nRegionID";
			strCondition[1]="sRegionName";
			strName[0]="nProjectID";
			strValue[0]="="+nProjectID.ToString();
			BuildingRegionDB brDB = new BuildingRegionDB();
			BuildingRegionsDetail[] brDetail=brDB.GetBuildingRegionsInfo(strCondition,strName,strValue);
			TraceDebug.nWriteLog(0,"项目设置(房间资料页面层)","ddlRegionBind",brDetail,typeof(BuildingRegionsDetail));
			DataTable dtbldRegion =CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(brDetail,typeof(BuildingRegionsDetail));
			// The "所有" row with value -1 always goes first, so a freshly bound list selects it.
			DataRow drRegion=dtbldRegion.NewRow();
			drRegion["nRegionID"]="-1";
			drRegion["sRegionName"]="所有";
			dtbldRegion.Rows.InsertAt(drRegion,0);

			this.ddlRegion.DataValueField="nRegionID";
			this.ddlRegion.DataTextField="sRegionName";
			this.ddlRegion.DataSource=dtbldRegion;
			this.ddlRegion.DataBind();
			
			// Just after binding, the selected region is the -1 row. This call therefore always
			// takes the else branch below and leaves the building list with only "所有".
			ddlBuildingBind(int.Parse(this.ddlRegion.SelectedItem.Value));
		}
		//******************************楼栋名称绑定
		private void ddlBuildingBind(int nRegionID)
		{
			// Only a positive region ID is queried. -1 ("所有") and 0 produce a single "所有" item
			// with value -1.
			if(nRegionID>0)
			{
				string[] strCondition=new string[2];
				string[] strName=new string[1];
				string[] strValue=new string[1];
				strCondition[0]="nBuildingID";
				strCondition[1]="sBuildingName";
				strName[0]="nRegionID";
				strValue[0]="="+nRegionID.ToString();
				BuildingsDB bldDB = new BuildingsDB();
				BuildingsDetail[] bldDetail=bldDB.GetBuildingsInfo(strCondition,strName,strValue);
				DataTable dtBldRegion =CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(bldDetail,typeof(BuildingsDetail));
				DataRow drRegion=dtBldRegion.NewRow();
				drRegion["nBuildingID"]="-1";
				drRegion["sBuildingName"]="所有";
				dtBldRegion.Rows.InsertAt(drRegion,0);

				this.ddlBuilding.DataValueField="nBuildingID";
				this.ddlBuilding.DataTextField="sBuildingName";
				this.ddlBuilding.DataSource=dtBldRegion;
				this.ddlBuilding.DataBind();
			}
			else
			{
				this.ddlBuilding.Items.Clear();
				this.ddlBuilding.Items.Add("所有");
				this.ddlBuilding.Items[0].Value="-1";
			}
		}
		//******************************期数绑定
		private void ddlPeriodBind(int nProjectID)
		{
			string[] strCondition=new string[2];
			string[] strName=new string[1];
			string[] strValue=new string[1];
			strCondition[0]="nID";
			strCondition[1]="sPeriodName";
			strName[0]="nProjectID";
			strValue[0]="="+nProjectID.ToString();
			ProjectPeriodsDB ppDB = new ProjectPeriodsDB();
			ProjectPeriodsDetail[] ppDetail=ppDB.GetProjectPeriodsInfo(strCondition,strName,strValue);
			DataTable dtPeriod =CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(ppDetail,typeof(ProjectPeriodsDetail));
			DataRow drPeriod=dtPeriod.NewRow();
			drPeriod=dtPeriod.NewRow();
			drPeriod["nID"]="-1";
			drPeriod["sPeriodName"]="所有";
			// As with regions, "所有" (-1) goes first and is the default period.
			dtPeriod.Rows.InsertAt(drPeriod,0);
			this.ddlPeriod.DataSource=dtPeriod;
			this.ddlPeriod.DataValueField="nID";
			this.ddlPeriod.DataTextField="sPeriodName";
			this.ddlPeriod.DataBind();
		}
		//**********************************************************销售当日或指定日期设置数据绑定********************************************************
		private void dgdDataBind()
		{
			CheckData clsCheck=new CheckData();
			//*************捕获查询条件，项目ID、区域Id、楼栋ID、期数、统计口径
			int nProjectID=int.Parse(this.ddlProject.SelectedItem.Value);
			int nRegionID=int.Parse(this.ddlRegion.SelectedItem.Value);
			int nBuildingID=int.Parse(this.ddlBuilding.SelectedItem.Value);
			int nPeriodID=int.Parse(this.ddlPeriod.SelectedItem.Value);
			// Text that CheckData.IfStrtoDateTime rejects leaves the date at 1900/1/1 instead of
			// throwing.
			DateTime dtBeginDate=DateTime.Parse("1900/1/1");
			DateTime dtEndDate=DateTime.Parse("1900/1/1");
			if(clsCheck.IfStrtoDateTime(txtdtBeginDate.Text))
				dtBeginDate=DateTime.Parse(txtdtBeginDate.Text);
			if(clsCheck.IfStrtoDateTime(txtEndDate.Text))
				dtEndDate=DateTime.Parse(txtEndDate.Text);

			int nTypeID=int.Parse(this.ddlStatPoint.SelectedItem.Value);
			// All five queries share this filter, both dates and nTypeID; only the query kind
			// changes.
			ProductBaseDetail pbd=new ProductBaseDetail();
			pbd.nProjectID=nProjectID;
			pbd.nBuildingRegionID=nRegionID;
			pbd.nBuildingID=nBuildingID;
			pbd.nProjectPeriodID=nPeriodID;
			SaleReportDB srDB=new SaleReportDB();
			// rStatSalesReport fills four of the grids, each with its own nStatType: 0, 7, 503 and
			// 550 in turn.
			int nStatType=0;

			//*************统计查询

			SalesDailyRptDetail[] sdrDetail= srDB.rStatSalesReport(pbd,dtBeginDate,dtEndDate,nTypeID,nStatType);
			TraceDebug.nWriteLog(3,"统计报表(销售日报页面层)售房情况:","rStatSalesReport",sdrDetail,typeof(SalesDailyRptDetail));
			DataTable dtSalesDailyRpt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(sdrDetail,typeof(SalesDailyRptDetail));
			this.dgdSalesDailyRpt.DataSource=dtSalesDailyRpt;
			this.dgdSalesDailyRpt.DataBind();

			nStatType=7;
			sdrDetail= srDB.rStatSalesReport(pbd,dtBeginDate,dtEndDate,nTypeID,nStatType);
			TraceDebug.nWriteLog(3,"统计报表(销售日报页面层)合同签订:","rStatSalesReport",sdrDetail,typeof(SalesDailyRptDetail));
			DataTable dtContract = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(sdrDetail,typeof(SalesDailyRptDetail));
			this.dgdContract.DataSource=dtContract;
			this.dgdContract.DataBind();

			nStatType=7;
			// The change grid uses its own query, rStatSalesChangeHouseReport, which takes no
			// nStatType.
			SalesChangeRptDetail[] scrDetail=srDB.rStatSalesChangeHouseReport(pbd,dtBeginDate,dtEndDate,nTypeID);
			TraceDebug.nWriteLog(3,"统计报表(销售日报页面层)换房:","rStatSalesReport",scrDetail,typeof(SalesChangeRptDetail));
			DataTable dtSalesChangeRpt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(scrDetail,typeof(SalesChangeRptDetail));
			this.dgdSalesChangeRpt.DataSource=dtSalesChangeRpt;
			this.dgdSalesChangeRpt.DataBind();

			nStatType=503;
			sdrDetail= srDB.rStatSalesReport(pbd,dtBeginDate,dtEndDate,nTypeID,nStatType);
			TraceDebug.nWriteLog(3,"统计报表(销售日报页面层)退房:","rStatSalesReport",sdrDetail,typeof(SalesDailyRptDetail));
			DataTable dtCanceHouse = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(sdrDetail,typeof(SalesDailyRptDetail));
			this.dgdCanceHouse.DataSource=dtCanceHouse;
			this.dgdCanceHouse.DataBind();

			nStatType=550;
			sdrDetail= srDB.rStatSalesReport(pbd,dtBeginDate,dtEndDate,nTypeID,nStatType);
			TraceDebug.nWriteLog(3,"统计报表(销售日报页面层)回款:","rStatSalesReport",sdrDetail,typeof(SalesDailyRptDetail));
			DataTable dtSalesAccount = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(sdrDetail,typeof(SalesDailyRptDetail));
			this.dgdSalesAccount.DataSource=dtSalesAccount;
			this.dgdSalesAccount.DataBind();

		}

		//**********************************************************预计当日或指定日期设置功能操作********************************************************
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Uses whatever the lists and date boxes hold at this postback, then refreshes the
			// captions to match.
			dgdDataBind();
			ParameterInit();
		}

		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A new project resets region, period and building. Building falls back to "所有"
			// through ddlRegionBind.
			ddlRegionBind(int.Parse(this.ddlProject.SelectedItem.Value));
			ddlPeriodBind(int.Parse(this.ddlProject.SelectedItem.Value));
		}

		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the building list depends on the region.
			ddlBuildingBind(int.Parse(this.ddlRegion.SelectedItem.Value));
		}
		private void ParameterInit()
		{
			// Reads the selected project text, so it must run after ddlProjectBind.
			this.lblProjectName.Text="项目名称："+this.ddlProject.SelectedItem.Text;
			this.lblStaticsDate.Text="汇总日期：从 " + this.txtdtBeginDate.Text +" 到 "+this.txtEndDate.Text;
		}
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The order of this array is the order in which the grids are handed to
			// ExportExcel.exportToExcel.
			DataGrid[] dgd=new DataGrid[5];
			dgd[0]=this.dgdSalesDailyRpt;
			dgd[1]=this.dgdContract;
			dgd[2]=this.dgdSalesChangeRpt;
			dgd[3]=this.dgdCanceHouse;
			dgd[4]=this.dgdSalesAccount;
			// Puts the date range before the title label's text, the same range shown in
			// lblStaticsDate.
			string sTitle="汇总日期：从 " + this.txtdtBeginDate.Text +" 到 "+this.txtEndDate.Text+this.lblSalesdailyReportTitle.Text;
			ExportExcel.exportToExcel(this.Response,this.Server,dgd,sTitle,"","","","");
		}

	}
}
