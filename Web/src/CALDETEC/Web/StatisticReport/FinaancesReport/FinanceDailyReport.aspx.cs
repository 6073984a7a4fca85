/*
 * Shows a daily finance and sales report in a grid, filtered by project, region, building, period,
 * statistic point and date range, with export of the grid to Excel. On the first request
 * GetAndSetParameter reads the company and report type, fills the dropdowns in cascade (project
 * feeds region and period, region feeds building), binds the grid and sets the caption labels. On
 * postbacks the dropdowns and text boxes keep their state, the selection-change handlers rebind
 * the dependent lists, and the GO button rebinds the grid. dgdDataBind parses every dropdown's
 * selected value as an integer, so each bind method inserts a numeric placeholder row whenever a
 * list could otherwise be empty. The hidden txtnType text box carries the report type between
 * requests.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web ;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Microsoft.Web.UI.WebControls;

using CALDETEC ;
using CALDETEC.Web;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.Common.Cryptography ;
using CALDETEC.Web.Toolkit ;

namespace CALDETEC.Web.StatisticReport.FinaancesReport
{
	/// <summary>
	/// Page class built on PageBase; the protected control fields are filled in by the ASP.NET page
	/// from the markup.
	/// </summary>
	public class  FinanceDailyReport: PageBase
	{
		protected System.Web.UI.WebControls.Label lblProject;	
		protected System.Web.UI.WebControls.DropDownList ddlProject;	

		protected System.Web.UI.WebControls.Label lblStatContact;

		protected System.Web.UI.WebControls.ImageButton  ibtGO;	
		protected System.Web.UI.WebControls.ImageButton  ibtConcertToExcel;	
		protected System.Web.UI.WebControls.RangeValidator rgvDate ;
		protected System.Web.UI.WebControls.ValidationSummary vdsSaleStat;
		protected System.Web.UI.WebControls.Label lblSalesdailyReportTitle ;
		protected System.Web.UI.WebControls.TextBox txtnStatDatetimeType ;
		/// <summary>
		/// Starts true and is read by ItemCreated as one of the two conditions for building the
		/// grouped header row.
		/// </summary>
		private bool m_bFirstTime			=	true;							//是否第一次载入此页


		protected System.Web.UI.WebControls.Label lblProjectName ;
		protected System.Web.UI.WebControls.Label lblStaticsDate ;
		protected System.Web.UI.WebControls.Label lblRegion;	
		protected System.Web.UI.WebControls.DropDownList ddlRegion;	
		protected System.Web.UI.WebControls.Label lblBuilding;	
		protected System.Web.UI.WebControls.DropDownList ddlBuilding;
		protected System.Web.UI.WebControls.Label lblPeriod ;
		protected System.Web.UI.WebControls.DropDownList ddlPeriod ;
		protected System.Web.UI.WebControls.Label lblStatPoint;	
		protected System.Web.UI.WebControls.DropDownList ddlStatPoint;

		/// <summary>
		/// Begin and end date text boxes; dgdDataBind parses them and uses 1900/1/1 for any text
		/// that fails the date check.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtdtBeginDate;
		/// <summary>
		/// Holds the report type across postbacks; dgdDataBind and ParameterInit call int.Parse on
		/// it, so it must always contain an integer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnType;
		protected System.Web.UI.WebControls.DataGrid dgdFinanceDailyRpt;		
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.ValidationSummary Validationsummary1;
		protected System.Web.UI.WebControls.RangeValidator Rangevalidator1;
		protected System.Web.UI.WebControls.RangeValidator Rangevalidator2;
		
		
	
		/// <summary>
		/// Runs setup on the first request only; on postbacks the controls keep their view state
		/// and the event handlers do any rebinding.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack ) 
				GetAndSetParameter();

		} 
     
		/// <summary>
		/// Handlers are wired in InitializeComponent before base.OnInit so they are attached before
		/// any events are raised.
		/// </summary>
		protected override void OnInit( System.EventArgs e )
		{
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		private void InitializeComponent() 
		{
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.dgdFinanceDailyRpt.ItemCreated +=new DataGridItemEventHandler(ItemCreated); 
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#region GetAndSetParameter
		/// <summary>
		/// The order of steps matters: the dropdowns must be bound before dgdDataBind reads their
		/// selections, and ParameterInit reads the selected project and the dates last.
		/// </summary>
		private void GetAndSetParameter()
		{
			int nCompanyID;
			// A query-string company id takes precedence over the session; if neither is present,
			// calling ToString on the null session value throws, and a non-numeric value makes
			// int.Parse throw.
			if (Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].Trim() != "")
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString()) ;
			else
				nCompanyID = int.Parse(Session["nCompanyID"].ToString()) ;
			// Defaults to 1 when the query string has no nType; any value other than 1 selects the
			// building-style report in dgdDataBind and ParameterInit.
			int nType = 1;
			if (Request.Params["nType"] != null && Request.Params["nType"].Trim()!="")
				nType=int.Parse(Request.Params["nType"]);
	
			this.txtnType.Text = nType.ToString();
			// Both dates start as today's date, formatted as a short date string in the current
			// culture.
			this.txtdtBeginDate.Text = DateTime.Today.Date.ToShortDateString();
			this.txtEndDate.Text = DateTime.Today.Date.ToShortDateString();
			this.ddlProjectBind(nCompanyID);		
			this.ddlStatPointBind();		
			this.dgdDataBind();
			ParameterInit();
		
		}
		#endregion

		#region ddlProjectBind
		private void ddlProjectBind(int nCompanyID)
		{
			int	nRoleID =0;
			// If the session role is missing or not numeric, the exception is logged as a warning
			// and projects are still queried with role 0.
			try
			{
				nRoleID				= System.Int32.Parse( Session["nRoleID"].ToString() );
				TraceDebug.nWriteLog(TraceDebug.enumLogFlag.AppTrace,nRoleID.ToString() );

			}
			catch
			{
				TraceDebug.nWriteLog(TraceDebug.enumLogFlag.AppWarning,nRoleID.ToString() );
			}
			RealtyProjectsDB db = new RealtyProjectsDB();
			DataTable dt = db.GetProjects(nCompanyID,nRoleID) ;
			// Adds a "0" placeholder when no projects come back, so SelectedItem is never null and
			// the int.Parse calls below still succeed.
			if (dt.Rows.Count == 0)
			{
				DataRow dr = dt.NewRow();
				dr["ProjectID"] = "0";
				dr["ProjectName"] = "没有项目";
				dt.Rows.InsertAt(dr,0) ;
			}
			this.ddlProject.DataValueField = "ProjectID";
			this.ddlProject.DataTextField = "ProjectName";
			this.ddlProject.DataSource = dt;
			this.ddlProject.DataBind();
			// Tries to preselect the project stored in the session; if it is missing, the
			// exception is swallowed and the first item stays selected.
			try
			{
				ddlSelected(this.ddlProject, Session["nProjectID"].ToString());
			}
			catch
			{
			}
			// Rebinds the regions (which in turn rebinds the buildings) and the periods for
			// whichever project ended up selected.
			ddlRegionBind(int.Parse(this.ddlProject.SelectedItem.Value));
			ddlPeriodBind(int.Parse(this.ddlProject.SelectedItem.Value));
		}
		#endregion

		/// <summary>
		/// 判断数据库记录中是否包括此记录
		/// </summary>
		private void ddlSelected(DropDownList ddlObject, string ID)
		{
				
			// An empty ID leaves the current selection unchanged. SelectedIndex is reset first
			// because a DropDownList throws when it renders with more than one item selected. Only
			// the first matching item is selected, and when nothing matches the existing selection
			// is kept.
			if (ID != "")
			{
				for (int i = 0; i < ddlObject.Items.Count; i++)
				{
					if (ID == ddlObject.Items[i].Value.ToString())
					{
						ddlObject.SelectedIndex = -1;
						ddlObject.Items[i].Selected = true;
						break;
					}					
				}
			}

		}
		#region ddlStatPointBind
		/// <summary>
		/// The three arrays line up by index: the columns to return, the columns to filter on, and
		/// matching condition strings that each include their own comparison operator.
		/// </summary>
		private void ddlStatPointBind()
		{
			string[] strSelectedFieldName = new string[2];
			string[] strParameterFieldName = new string[2];
			string[] strParameterFieldValue = new string[2];
			strSelectedFieldName[0]="nID";
			strSelectedFieldName[1]="sParameterValue";
			strParameterFieldName[0]="sParameterName";
			strParameterFieldName[1]="nID";
			strParameterFieldValue[0]="='StatisticPoint'";
			strParameterFieldValue[1]="<5000";
			TraceDebug.nWriteLog(TraceDebug.enumLogFlag.AppDebug,"销售分析（预计销售情况页面层）" ,"ddlStatPointBind()销售口径数据绑定：","*****************************Start" );
			
			TraceDebug.nWriteLog(TraceDebug.enumLogFlag.AppDebug, "销售分析（预计销售情况页面层）" ,"GetRunTimeParameterInfo()入口参数字段名称:",strParameterFieldName );
			TraceDebug.nWriteLog(TraceDebug.enumLogFlag.AppDebug, "销售分析（预计销售情况页面层）" ,"GetRunTimeParameterInfo()入口参数字段条件:",strSelectedFieldName );

			TraceDebug.nWriteLog(TraceDebug.enumLogFlag.AppDebug, "销售分析（预计销售情况页面层）" ,"GetRunTimeParameterInfo()入口参数条件值:",strParameterFieldValue );

            RunTimeParameterDB RunTimeParameterDB = new RunTimeParameterDB();
			RunTimeParameterDetail[] RunTimeParameter = RunTimeParameterDB.GetRunTimeParameterInfo(strSelectedFieldName
				,strParameterFieldName,strParameterFieldValue) ;

			TraceDebug.nWriteLog(TraceDebug.enumLogFlag.AppDebug,"销售分析（预计销售情况页面层）" ,"GetRunTimeParameterInfo()返回参数：",RunTimeParameter,typeof(RunTimeParameterDetail));
			DataTable dt=  ArraryToDataTable.rConvertArraryToDataTable(RunTimeParameter,typeof(RunTimeParameterDetail));
			// Adds a "-1" placeholder when no statistic points come back, so the int.Parse in
			// dgdDataBind does not fail.
			if (dt.Rows.Count == 0)
			{
				DataRow dr = dt.NewRow();
				dr["nID"] = "-1";
				dr["sParameterValue"] = "没有值";
				dt.Rows.InsertAt(dr,0) ;
			}
			this.ddlStatPoint.DataValueField = "nID";
			this.ddlStatPoint.DataTextField = "sParameterValue";
			this.ddlStatPoint.DataSource = dt;
			this.ddlStatPoint.DataBind();

			// Preselects the item whose value is "7"; if there is none, the first item stays
			// selected after DataBind.
			for(int i=0;i<this.ddlStatPoint.Items.Count;i++)
			{
				if(this.ddlStatPoint.Items[i].Value=="7")//this.ddlStatPoint为口径，Items[i].Value为客户逻辑购买时间
					this.ddlStatPoint.Items[i].Selected=true;
			}
			TraceDebug.nWriteLog(TraceDebug.enumLogFlag.AppDebug,"销售分析（预计销售情况页面层）" ,"ddlStatPointBind()销售口径数据绑定：","*****************************End" );
		}
		#endregion
		
		#region ddlRegionBind
		/// <summary>
		/// Fills the regions for one project. An "all" row with value -1 is always inserted at
		/// index 0 and becomes the default selection.
		/// </summary>
		private void ddlRegionBind(int nProjectID)
		{		
			string[] strSelectedFieldName	={"nRegionID","sRegionName"};
			string[] strParameterFieldName	={"nProjectID"};
			// The condition is built from an int, so only digits follow the operator; for example,
			// project 12 gives "=12".
			string[] strParameterFieldValue	={"="+nProjectID.ToString()};
			
			BuildingRegionsDB BuildingRegionsDB = new BuildingRegionsDB();
			BuildingRegionsDetail[] BuildingRegionsDetail =	BuildingRegionsDB.GetBuildingRegionsInfo(strSelectedFieldName,
				strParameterFieldName,strParameterFieldValue) ;
			
			TraceDebug.nWriteLog(TraceDebug.enumLogFlag.AppTrace,
				"项目设置(房间资料页面层)","ddlRegionBind",BuildingRegionsDetail,typeof(BuildingRegionsDetail));
			DataTable dt=  ArraryToDataTable.rConvertArraryToDataTable(BuildingRegionsDetail,typeof(BuildingRegionsDetail));
			DataRow dr = dt.NewRow();
			dr["nRegionID"] = "-1";
			dr["sRegionName"] = "所有";
			dt.Rows.InsertAt(dr,0) ;
			this.ddlRegion.DataValueField	= "nRegionID";
			this.ddlRegion.DataTextField	= "sRegionName";
			this.ddlRegion.DataSource		= dt;
			this.ddlRegion.DataBind();
			// With the default -1 "all" region selected, this call puts only the single "all" item
			// into the building list.
			ddlBuildingBind(int.Parse(this.ddlRegion.SelectedItem.Value));
		}
		#endregion

		#region ddlBuildingBind
		private void ddlBuildingBind(int nRegionID)
		{
			// Buildings are queried only for a real region id; -1 ("all") and the "0" no-project
			// case take the else branch.
			if(nRegionID>0)
			{
				string[] strSelectedFieldName	={"nBuildingID","sBuildingName"};
				string[] strParameterFieldName	={"nRegionID"};
				string[] strParameterFieldValue	={"="+nRegionID.ToString()};

				BuildingsDB BuildingsDB = new BuildingsDB();
				BuildingsDetail[] BuildingsDetail = BuildingsDB.GetBuildingsInfo(strSelectedFieldName,
					strParameterFieldName,strParameterFieldValue);
				DataTable dt=  ArraryToDataTable.rConvertArraryToDataTable(BuildingsDetail,typeof(BuildingsDetail));
				DataRow dr = dt.NewRow();
				dr["nBuildingID"] = "-1";
				dr["sBuildingName"] = "所有";
				dt.Rows.InsertAt(dr,0) ;
				this.ddlBuilding.DataValueField	= "nBuildingID";
				this.ddlBuilding.DataTextField	= "sBuildingName";
				this.ddlBuilding.DataSource		= dt;
				this.ddlBuilding.DataBind();
			}
			else
			{
				// Items.Add(string) sets both the text and the value to the label, so the value is
				// then overwritten with "-1" to keep it parseable.
				this.ddlBuilding.Items.Clear();
				this.ddlBuilding.Items.Add("所有");
				this.ddlBuilding.Items[0].Value = "-1";
			}

		}
		#endregion

		#region ddlPeriodBind
		/// <summary>
		/// Fills the periods for one project and always puts an "all" row with value -1 first, so
		/// the list is never empty.
		/// </summary>
		private void ddlPeriodBind(int nProjectID)
		{			
			string[] strSelectedFieldName		={"nID","sPeriodName"};
			string[] strParameterFieldName	={"nProjectID"};
			string[] strParameterFieldValue	={"="+nProjectID.ToString()};

			ProjectPeriodsDB db = new ProjectPeriodsDB();
			ProjectPeriodsDetail[] ProjectPeriodsDetail =  db.GetProjectPeriodsInfo(strSelectedFieldName
				,strParameterFieldName,strParameterFieldValue);
			DataTable dt=  ArraryToDataTable.rConvertArraryToDataTable(ProjectPeriodsDetail,typeof(ProjectPeriodsDetail));
			DataRow dr ;
			dr = dt.NewRow();
			dr["nID"] = "-1";
			dr["sPeriodName"] = "所有";
			dt.Rows.InsertAt(dr,0) ;
			
			this.ddlPeriod.DataSource		= dt;
			this.ddlPeriod.DataValueField	= "nID";
			this.ddlPeriod.DataTextField	= "sPeriodName";
			this.ddlPeriod.DataBind();
		}
		#endregion
	
	
		#region dgdDataBind
		/// <summary>
		/// 数据绑定
		/// </summary>
		private void dgdDataBind()
		{	
			// Collects the current filter selections and report type, asks SaleReportDB for one
			// row per statistic point, and binds the result to the grid.
			CheckData ChkData = new CheckData();
			// Each of these parses relies on the bind methods' numeric placeholder rows (0 or -1)
			// when no real data exists.
			int nProjectID		= int.Parse(ddlProject.SelectedItem.Value) ;
			int nBuildingRegionID		= int.Parse(ddlRegion.SelectedItem.Value) ;
			int nBuildingID		= int.Parse(ddlBuilding.SelectedItem.Value) ;
			int nProjectPeriodID	= int.Parse(ddlPeriod.SelectedItem.Value);
			// 1900/1/1 is passed on when ChkData.IfStrtoDateTime rejects the text; accepted text
			// is parsed with DateTime.Parse in the current culture.
			DateTime dtBeginDate= DateTime.Parse("1900/1/1");
			DateTime dtEndDate	= DateTime.Parse("1900/1/1");
			if(ChkData.IfStrtoDateTime(txtdtBeginDate.Text))
				dtBeginDate		= DateTime.Parse(txtdtBeginDate.Text);
			if(ChkData.IfStrtoDateTime(txtEndDate.Text))
				dtEndDate		= DateTime.Parse(txtEndDate.Text);
			int	nStatPoint		= int.Parse(ddlStatPoint.SelectedItem.Value) ;
		
			StatisticPointDetail[] StatisticPointDetail;
			// Bundles the location filters into one object for the report query; -1 in any of them
			// carries the "all" choice through.
			ProductBaseDetail ProductBaseDetail=new ProductBaseDetail();
			ProductBaseDetail.nProjectID=nProjectID;
			ProductBaseDetail.nBuildingRegionID=nBuildingRegionID;
			ProductBaseDetail.nBuildingID=nBuildingID;
			ProductBaseDetail.nProjectPeriodID =nProjectPeriodID;

			int nstatDatetimeType=0;
			// Maps the page type to the query's date-type code: nType 1 gives 5, and any other
			// value (for example 2) gives 8.
			int nType=int.Parse(txtnType.Text);
			if(nType==1)
				nstatDatetimeType=5;//按项目送报表
			else
				nstatDatetimeType=8;//按楼送报表

			SaleReportDB SaleReportDB=new SaleReportDB();
			StatisticPointDetail = SaleReportDB.RptByStatisticPoint(ProductBaseDetail,dtBeginDate,dtEndDate,nStatPoint,nstatDatetimeType);


			TraceDebug.nWriteLog(TraceDebug.enumLogFlag.AppDebug, 
				"统计报表(销售日报页面层)售房情况:", "rStatSalesReport",StatisticPointDetail,typeof(StatisticPointDetail));
			// The detail array is converted to a DataTable because the grid binds to that, not to
			// the array.
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(StatisticPointDetail,typeof(StatisticPointDetail));
			this.dgdFinanceDailyRpt.DataSource  = dt ;
			this.dgdFinanceDailyRpt.DataBind();
		}
		#endregion

		#region ibtGO_Click
		/// <summary>
		/// Rebinds the grid with the current filters, then refreshes the caption labels to match.
		/// </summary>
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.dgdDataBind();
			ParameterInit();
		}
		#endregion


		/// <summary>
		/// Changing the project refreshes regions, buildings and periods but not the grid; the grid
		/// updates only when GO is clicked.
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlRegionBind(int.Parse(this.ddlProject.SelectedItem.Value));
			ddlPeriodBind(int.Parse(this.ddlProject.SelectedItem.Value));
		}

		/// <summary>
		/// Rebinds buildings for the newly selected region; choosing "all" (-1) reduces the
		/// building list to the single "all" item.
		/// </summary>
		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlBuildingBind(int.Parse(this.ddlRegion.SelectedItem.Value));						
		}
		/// <summary>
		/// Sets the caption labels from the selected project name, the raw date text and the report
		/// type, where type 1 picks one title and any other value picks the other.
		/// </summary>
		private void ParameterInit()
		{
			this.lblProjectName.Text ="项目名称："+this.ddlProject.SelectedItem.Text;
			this.lblStaticsDate.Text ="汇总日期：从 "+this.txtdtBeginDate.Text +" 到 "+this.txtEndDate.Text;
			int nType=int.Parse(this.txtnType.Text);
			if (nType ==1)
				this.lblSalesdailyReportTitle.Text ="房型销售日报";
			else
				this.lblSalesdailyReportTitle.Text ="楼型销售日报";
		}
		/// <summary>
		/// Builds the export header from the date text and the current title label, so it reflects
		/// the last ParameterInit call, then hands the grid, Response and Server to ExportExcel
		/// with four empty strings.
		/// </summary>
		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strHeaderMir;
			
			strHeaderMir ="汇总日期：从 "+this.txtdtBeginDate.Text+" 到 "+this.txtEndDate.Text+" "+this.lblSalesdailyReportTitle.Text;
			ExportExcel.exportToExcel (Response,Server,this.dgdFinanceDailyRpt,strHeaderMir,"","","","");
		}
		
		#region ItemCreated
		/// <summary>
		/// 报表表头分两行，合并相应表头
		/// </summary>
		public void ItemCreated(Object sender,DataGridItemEventArgs e)
		{
			// Turns the grid's pager row into an extra grouping header row above the column
			// headers.
			ListItemType itemType = e.Item.ItemType;
			if (itemType == ListItemType.Pager && m_bFirstTime)
			{	
				// Reuses the pager row's first cell: its pager controls are cleared and it becomes
				// a one-column blank cell.
				TableCell cellItemtxt1 = (TableCell) e.Item.Controls[0];
				cellItemtxt1.Controls.Clear();
				cellItemtxt1.MergeStyle(dgdFinanceDailyRpt.HeaderStyle);
				cellItemtxt1.BackColor=Color.FromArgb(253,234,193);
				cellItemtxt1.ForeColor=Color.Black;
				cellItemtxt1.ColumnSpan=1;
				cellItemtxt1.HorizontalAlign=HorizontalAlign.Center;
				cellItemtxt1.Height=25;
				cellItemtxt1.Controls.Add(new LiteralControl(" "));
			
				TableCell tableCell1 = new TableCell();
				tableCell1.MergeStyle(dgdFinanceDailyRpt.HeaderStyle);
				tableCell1.BackColor=Color.FromArgb(253,234,193);
				tableCell1.ForeColor=Color.Blue;
				// The four group cells span 3, 5, 5 and 35 columns; together with the blank cell
				// the row covers 1+3+5+5+35 = 49 columns.
				tableCell1.ColumnSpan=3;
				tableCell1.HorizontalAlign=HorizontalAlign.Center;
				tableCell1.Controls.Add(new LiteralControl("总套数"));
				e.Item.Controls.Add(tableCell1);

				TableCell tableCell2 = new TableCell();
				tableCell2.MergeStyle(dgdFinanceDailyRpt.HeaderStyle);
				tableCell2.BackColor=Color.FromArgb(253,234,193);
				tableCell2.ForeColor=Color.Blue;
                tableCell2.ColumnSpan = 5;
				tableCell2.HorizontalAlign=HorizontalAlign.Center;
				tableCell2.Controls.Add(new LiteralControl("认购部分"));
				e.Item.Controls.Add(tableCell2); 
			
				TableCell tableCell3 = new TableCell();
				tableCell3.MergeStyle(dgdFinanceDailyRpt.HeaderStyle);
				tableCell3.BackColor=Color.FromArgb(253,234,193);
				tableCell3.ForeColor=Color.Blue;
                tableCell3.ColumnSpan = 5;
				tableCell3.HorizontalAlign=HorizontalAlign.Center;
				tableCell3.Controls.Add(new LiteralControl("已售部分"));
				e.Item.Controls.Add(tableCell3);

				// The last group spans 35 columns, far wider than the other groups, and closes the
				// grouping row.
				TableCell tableCell4= new TableCell();
				tableCell4.MergeStyle(dgdFinanceDailyRpt.HeaderStyle);
				tableCell4.BackColor=Color.FromArgb(253,234,193);
				tableCell4.ForeColor=Color.Blue;
                tableCell4.ColumnSpan = 35;
				tableCell4.HorizontalAlign=HorizontalAlign.Center;
				tableCell4.Controls.Add(new LiteralControl("未售部分"));
				e.Item.Controls.Add(tableCell4);
			}
		}
		#endregion

	}
	
}
