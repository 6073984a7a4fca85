/*
 * Shows a list of sales tasks, filtered by a chain of project, area, building, unit and floor
 * lists plus task type, customer name, cutoff date, query type and user ID. On first load it takes
 * the company ID from session, sets the cutoff three days ahead, fills the lists from top to
 * bottom and binds the grid. Each list change clears and refills every list below it, because each
 * Init method reads the selection of the list above. The grid is rebound only on first load, on
 * the query button and on a page change.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.Web.UI.WebControls;

using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;


namespace CALDETEC.Web.Sales
{
	/// <summary>
	/// TodayTask 的摘要说明。
	/// </summary>
	public class TodayTask : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgdSalesReport;
		protected System.Web.UI.WebControls.Label lblTital;
		protected System.Web.UI.WebControls.ImageButton ibtQuery;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label lblSalesPointID;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.RadioButtonList rbtQueryType;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.TextBox txtUserID;
		protected System.Web.UI.WebControls.DropDownList ddlAreaID;
		protected System.Web.UI.WebControls.DropDownList ddlBuildID;
		protected System.Web.UI.WebControls.DropDownList ddlUnitID;
		protected System.Web.UI.WebControls.DropDownList ddlFloorNo;
		/// <summary>
		/// Holds the cutoff date; dgdTodayTaskBind replaces an empty box with a fixed far-future
		/// date.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtDate;
		protected System.Web.UI.WebControls.DropDownList ddlFunctionID;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox txtID;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.HtmlControls.HtmlForm SalesTotalReport;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				// With no company in session, "-1" is used, so InitProject filters projects by
				// "=-1".
				if(Session["nCompanyID"]!=null)
					txtID.Text  =Session["nCompanyID"].ToString();
				else
					txtID.Text ="-1";
				txtDate.Text =  DateTime.Today.AddDays(3).ToShortDateString();
				// This order is required: areas need a selected project, buildings need an area,
				// and units and floors need a building.
				InitProject();
				InitArea();
				InitBuilding();
				InitUnit();
				InitFloor();
				dgdTodayTaskBind();
			}

		}
		/// <summary>
		/// Reads every filter from the form, fetches tasks through ProcessDB.rGetTodayTask,
		/// converts them to a DataTable and binds the grid with paging, then calls InitGrid to
		/// colour rows by date.
		/// </summary>
		private void dgdTodayTaskBind()
		{
			string stype=	this.ddlFunctionID.SelectedItem.Value ;
			// The "-1" entry means all types and is sent as an empty string.
			if(stype=="-1")stype="";
			DateTime dt; 
			if(txtDate.Text.Trim()=="")
				dt  = DateTime.Parse("9999-12-31" );
			else 
				dt  = DateTime.Parse(txtDate.Text );
			ProductBaseDetail  Product=new ProductBaseDetail() ;
			// A "-1" value here comes from the "all" entry at the head of each list, or from the
			// project placeholder.
			Product.nBuildingID= int.Parse(ddlBuildID.SelectedItem.Value);
			Product.nBuildingUnitID= int.Parse(ddlUnitID.SelectedItem.Value); 
			Product.nFloorNo= int.Parse(ddlFloorNo.SelectedItem.Value); 
			Product.nBuildingRegionID= int.Parse(ddlAreaID.SelectedItem.Value); 
			Product.nProjectID= int.Parse(ddlProject.SelectedItem.Value); 
			TodayTaskDetail[]  td=null;
			ProcessDB  tpd= new ProcessDB();
			// The query type radio value is parsed as an int, and the user ID text is passed as
			// typed.
			td=tpd.rGetTodayTask(Product ,stype ,txtCustomerName.Text,dt,int.Parse(this.rbtQueryType.SelectedItem.Value),this.txtUserID.Text);
			DataTable   twTable;
			twTable  = ArraryToDataTable.rConvertArraryToDataTable(td ,typeof( TodayTaskDetail));

			if(td!=null)
			{
				dgdSalesReport.AllowPaging =true;
				int TotalRowCount =twTable.Rows.Count;
				int   indexof= TotalRowCount % dgdSalesReport .PageSize;//同页面大小相除的余数
				bool IsPages= TotalRowCount!=0;
				int  tnCount;//记录总页数

				// Page count rounds up: 25 rows with a page size of 10 leave remainder 5, so
				// 25/10+1 = 3 pages; 20 rows give exactly 2.
				if (indexof ==0)
					tnCount  =TotalRowCount/dgdSalesReport .PageSize ;
				else
					tnCount  =TotalRowCount/dgdSalesReport .PageSize +1;

				// If a new query returns fewer rows than the page being viewed, the grid goes back
				// to the first page. For example, index 3 with only 3 pages is reset to 0.
				if(tnCount<=dgdSalesReport .CurrentPageIndex || dgdSalesReport.CurrentPageIndex<0)
					dgdSalesReport .CurrentPageIndex=0;

				//如果当前选择的行数不存的时候，默认选择Grid的第一行 
				if(dgdSalesReport.SelectedIndex==-1||dgdSalesReport.SelectedIndex  >=TotalRowCount)
					dgdSalesReport.SelectedIndex =0;

				dgdSalesReport.SelectedIndex =0;
			}
			else
			{
				// With no result, paging is turned off before the table is bound.
				twTable.Clear() ;
				dgdSalesReport.AllowPaging =false;
			}		
			dgdSalesReport.DataSource =twTable ;
			dgdSalesReport.DataBind();
			// Must run after DataBind, because it reads the grid's bound Items.
			InitGrid();
		}
		/// <summary>
		/// Colours each row whose seventh cell (index 6) holds a date at or before the current
		/// time. That cell's text must parse as a date, or the loop throws.
		/// </summary>
		private void InitGrid()
		{
			for(int i = 0; i < dgdSalesReport.Items.Count; i++)
			{
				if(System.DateTime.Parse(dgdSalesReport.Items[i].Cells[6].Text) <= System.DateTime.Now)
					dgdSalesReport.Items[i].BackColor =System.Drawing.Color.FromName("#ff9e94") ;
			}
		}
		private void InitProject()
		{
			string[] ColName  = new string []{"nProjectID","sProjectName"} ;
			string[] Param  =new string []{"nCompanyID"} ;
			// The value carries its "=" comparison as a prefix and matches the column named in
			// Param.
			string[] ParamValue  =new string []{"=" +txtID.Text} ;
			RealtyProjectsDetail[] wRs =(new RealtyProjectsDB()).GetRealtyProjectsInfo(ColName,Param,ParamValue);
			TraceDebug.nWriteLog(0,"销售指引(房间资料页面层)","ddlProjectBind","sQueryContent=" +ColName +", sParamName=" +Param +", sParamValue=" +ParamValue);
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(wRs,typeof (RealtyProjectsDetail));
			int TotalRowCount = dt.Rows.Count ; 
			// When no projects come back, a disabled placeholder with value "-1" is added instead.
			// It keeps SelectedItem non-null for InitArea and for the int.Parse in
			// dgdTodayTaskBind.
			if(TotalRowCount>0) 
			{
				ddlProject.DataValueField = "nProjectID"; 
				ddlProject.DataTextField = "sProjectName" ;
				ddlProject.DataSource = dt ; 
				ddlProject.DataBind() ;
			}
			else
			{
				ddlProject.Items.Clear();
				ddlProject.Items.Add("没有项目");
				ddlProject.Items[0].Value="-1";
				ddlProject.Enabled=false;
			}
		}
		private void InitArea()
		{
			string[] ColName  = new string []{"nRegionID","sRegionName"} ;
			string[] Param  =new string []{"nProjectID"} ;
			// Filters areas by the project chosen in ddlProject.
			string[] ParamValue  =new string []{"=" +ddlProject.SelectedItem.Value } ;
			BuildingRegionsDB wRsDB =new BuildingRegionsDB();
			BuildingRegionsDetail[] wRs =wRsDB.GetBuildingRegionsInfo(ColName,Param,ParamValue);
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(wRs,typeof (BuildingRegionsDetail));
			
			ddlAreaID.DataSource =dt;
			ddlAreaID.DataValueField = "nRegionID"; 
			ddlAreaID.DataTextField = "sRegionName" ; 
			ddlAreaID.DataBind() ;
			// Inserted after DataBind so the "all" entry with value "-1" sits at index 0.
			ddlAreaID.Items.Insert(0,new ListItem("所有小区","-1"));
		}
		private void InitBuilding()
		{
			string[] ColName  = new string []{"nBuildingID","sBuildingName"} ;
			string[] Param  =new string []{"nRegionID"} ;
			string[] ParamValue = new string[1];
			// Reads SelectedItem only when something is selected; otherwise it filters by "= -1".
			if(ddlAreaID.SelectedIndex>-1)
                ParamValue  =new string []{"=" +ddlAreaID.SelectedItem.Value } ;
			else
				ParamValue  =new string []{"= -1"};
				
			BuildingsDB wRsDB =new BuildingsDB();
			BuildingsDetail[] wRs =wRsDB.GetBuildingsInfo(ColName,Param,ParamValue);
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(wRs,typeof (BuildingsDetail));
			
			ddlBuildID.DataSource =dt;
			ddlBuildID.DataValueField = "nBuildingID"; 
			ddlBuildID.DataTextField = "sBuildingName"; 
			ddlBuildID.DataBind() ;
			ddlBuildID.Items.Insert(0,new ListItem("所有大楼","-1"));
		}
		private void InitUnit()
		{
			int nBuildingID ;
			// Units come from the selected building, or from -1 when the building list has no
			// selection.
			if(ddlBuildID.SelectedIndex>-1)
				nBuildingID  = int.Parse(ddlBuildID.SelectedItem.Value ) ;
			else
				nBuildingID  = -1;

			BuildingsDB wRsDB =new BuildingsDB();
			UnitDetail[] wRs =wRsDB.GetBuildingUnit(nBuildingID);
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(wRs,typeof (UnitDetail));
			
			ddlUnitID.DataSource =dt;
			ddlUnitID.DataValueField = "nUnitSN"; 
			ddlUnitID.DataTextField = "sUnitName"; 
			this.ddlUnitID.DataBind() ;
			this.ddlUnitID.Items.Insert(0,new ListItem("所有单元","-1"));
		}
		private void InitFloor()
		{
			int nBuildingID ;
			// Same building lookup as InitUnit, but used to load floors.
			if(ddlBuildID.SelectedIndex>-1)
				nBuildingID  = int.Parse(ddlBuildID.SelectedItem.Value ) ;
			else
				nBuildingID  = -1;

			BuildingsDB wRsDB =new BuildingsDB();
			FloorDetail[] wRs =wRsDB.GetBuildingFloor(nBuildingID);
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(wRs,typeof (FloorDetail));
			
			ddlFloorNo.DataSource =dt;
			ddlFloorNo.DataValueField = "nFloorNo"; 
			ddlFloorNo.DataTextField = "sFloorName"; 
			this.ddlFloorNo.DataBind() ;
			this.ddlFloorNo.Items.Insert(0,new ListItem("所有单元","-1"));
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// Runs after base.OnInit, once InitializeComponent has wired the event handlers.
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlAreaID.SelectedIndexChanged += new System.EventHandler(this.ddlAreaID_SelectedIndexChanged);
			this.ddlBuildID.SelectedIndexChanged += new System.EventHandler(this.ddlBuildID_SelectedIndexChanged);
			this.ibtQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuery_Click);
			this.dgdSalesReport.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdSalesReport_PageIndexChanged);
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ibtQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dgdTodayTaskBind();
		}
		/// <summary>
		/// Clears and refills buildings, then units and floors for the newly selected building. The
		/// grid keeps its old rows until the query button is pressed.
		/// </summary>
		private void ddlAreaID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlBuildID.Items.Clear();
			ddlUnitID.Items.Clear();
			ddlFloorNo.Items.Clear();
			InitBuilding();
			InitUnit();
			InitFloor();
		}
		/// <summary>
		/// Only units and floors depend on the building, so only those two lists are refilled.
		/// </summary>
		private void ddlBuildID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlUnitID.Items.Clear();
			ddlFloorNo.Items.Clear();
			InitUnit();
			InitFloor();
		}
		private void dgdSalesReport_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index must be set before rebinding. The full query then runs again, and the
			// range check may reset the index to 0.
			dgdSalesReport.CurrentPageIndex=e.NewPageIndex ;
			dgdTodayTaskBind();
		}
		/// <summary>
		/// Changing the project refills every list below it, in the same order as the first load.
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlAreaID.Items.Clear();
			ddlBuildID.Items.Clear();
			ddlUnitID.Items.Clear();
			ddlFloorNo.Items.Clear();
			InitArea();
			InitBuilding();
			InitUnit();
			InitFloor();
		}
	}
}
