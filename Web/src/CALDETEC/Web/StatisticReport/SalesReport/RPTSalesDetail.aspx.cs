/*
 * Drives a sales detail report page. On first load it seeds four date boxes with today's date,
 * fills the house-use list, and cascades the project, region/period and building drop-down lists
 * before binding the result grid. Region and period are alternative ways to narrow the building
 * list, and choosing one resets the other to its leading "-1" entry. dgdSaleBind turns the
 * selections and both date ranges into one query for sale rows. The Excel button exports the grid
 * as last bound.
 */
namespace CALDETEC.Web.StatisticReport.SalesReport

{
	using System;

	using System.Data;


	using System.Web;

	using System.Web.UI.WebControls;

	using System.Web.UI.HtmlControls;

	using CALDETEC.Common;

	using CALDETEC.Common.COMException;

	using CALDETEC.DataAccess;

	using CALDETEC.BusinessRules;

	using CALDETEC.Common.Debug;

	using CALDETEC.Common.Data;

	/// <summary>

	///		RPTSalesDetail 的摘要说明。

	/// </summary>

	public class RPTSalesDetail : PageBase

	{

		#region Web 窗体设计器生成的代码

		protected System.Web.UI.WebControls.ImageButton ibtGO;

		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;

		protected System.Web.UI.WebControls.Label lblProjectName;

		protected System.Web.UI.WebControls.Label lblStaticsDate;

		protected System.Web.UI.WebControls.Label Label1;

		protected System.Web.UI.WebControls.Label Label2;

		protected System.Web.UI.WebControls.DropDownList ddlSaleState;

		protected System.Web.UI.WebControls.Label Label3;

		protected System.Web.UI.WebControls.Label Label4;

		protected System.Web.UI.WebControls.Label Label5;

		protected System.Web.UI.WebControls.Label Label6;

		protected System.Web.UI.WebControls.DropDownList ddlBuilding;

		protected System.Web.UI.WebControls.Label Label7;

		protected System.Web.UI.WebControls.DropDownList ddlRegion;

		protected System.Web.UI.WebControls.Label Label8;

		protected System.Web.UI.WebControls.DropDownList ddlProject;

		protected System.Web.UI.WebControls.Label Label9;

		/// <summary>
		/// txtPutStart/txtPutEnd give the second date range passed to
		/// rGetRptContractsSaleItemDetail. The statistics range in txtStatStart/txtStatEnd goes
		/// into the condition object and the heading label.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPutStart;

		protected System.Web.UI.WebControls.TextBox txtPutEnd;

		protected System.Web.UI.WebControls.TextBox txtStatStart;

		protected System.Web.UI.WebControls.TextBox txtStatEnd;

		protected System.Web.UI.WebControls.DropDownList ddlHouseUse;

		protected System.Web.UI.WebControls.DropDownList ddlPeriod;

		protected System.Web.UI.WebControls.Label Label10;

		protected System.Web.UI.WebControls.Label Label11;

		/// <summary>
		/// Bound only by dgdSaleBind. The Excel export reads it as it stands, without rebinding.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdSale;

		protected System.Web.UI.WebControls.TextBox txtCustName;

		protected System.Web.UI.WebControls.Label Label15;

		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

		protected System.Web.UI.WebControls.RequiredFieldValidator rfvPutStart;

		protected System.Web.UI.WebControls.RequiredFieldValidator rfvPutEnd;

		protected System.Web.UI.WebControls.RequiredFieldValidator rfvStatStart;

		protected System.Web.UI.WebControls.RequiredFieldValidator rfvStatEnd;

		protected System.Web.UI.WebControls.RangeValidator rngPutStart;

		protected System.Web.UI.WebControls.RangeValidator rngPutEnd;

		protected System.Web.UI.WebControls.RangeValidator rngStatStart;

		protected System.Web.UI.WebControls.RangeValidator rngStatEnd;
		/// <summary>
		/// Read only when building the Excel title; nothing in this class sets it.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblRptName;
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;



		#endregion



		#region 使用页面参数传递对查询数据进行初始化

		/// <summary>
		/// All setup runs on the first request only. On postbacks the lists keep their items from
		/// view state, and the event handlers below refresh them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)

		{

			if (!Page.IsPostBack)

			{

				// The four boxes are later read back with DateTime.Parse under the current
				// culture, so this short-date format must parse in the same culture.
				string strDate = System.DateTime.Today.ToShortDateString();

				txtPutStart.Text =strDate;

				txtPutEnd.Text = strDate;

				txtStatStart.Text = strDate;

				txtStatEnd.Text = strDate;



				// Must run before dgdSaleBind, which parses ddlHouseUse.SelectedItem.Value and
				// needs at least the "-1" entry.
				InitRuntimeParam();

				int lCompanyId=5;

				if(Request.Params["nCompanyID"]!=null)

					lCompanyId=int.Parse(nGetCompanyID().ToString());

				else

					lCompanyId=int.Parse(this.nGetCompanyID().ToString());;

			

				// ListAllProject always leaves at least one item, because an empty result gets a
				// "0" placeholder row. That keeps SelectedItem non-null for the parse below.
				ListAllProject(lCompanyId);



				if(int.Parse(ddlProject.SelectedItem.Value) >-1)

				{

					ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));

					ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));

				}

				// ListAllRegion selects the first real region before inserting the "-1" entry at
				// index 0, and the insert does not move the selection. With regions 3 and 7 the
				// list reads -1, 3 (selected), 7, so buildings load for region 3. With no regions
				// only -1 remains, and the period list is tried instead.
				if(int.Parse(this.ddlRegion.SelectedItem.Value)>-1)

					ListAllBuildings(1,int.Parse(this.ddlRegion.SelectedItem.Value));

				else if(int.Parse(this.ddlPeriod.SelectedItem.Value)>-1)

					ListAllBuildings(2,int.Parse(this.ddlPeriod.SelectedItem.Value));
				// Only reached empty when ListAllBuildings was never called. dgdSaleBind parses
				// ddlBuilding.SelectedItem and needs this entry.
				if(ddlBuilding.Items.Count == 0) ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));

					dgdSaleBind();

			}

		}



		#region Web 窗体设计器生成的代码

		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load and control event handlers are
		/// attached before those events fire. CALDETEC_PageInit runs last.
		/// </summary>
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

			this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);

			this.ddlPeriod.SelectedIndexChanged += new System.EventHandler(this.ddlPeriod_SelectedIndexChanged);

			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);

			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);

			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		/// <summary>
		/// Adds one item per runtime parameter named HouseUseID, using its caption as text and nID
		/// as value. The "-1" entry is inserted afterwards so it always sits first, even when the
		/// query returns null or nothing.
		/// </summary>
		private void InitRuntimeParam()

		{

			int i=0;

			RunTimeParameterDB dbDpt = new RunTimeParameterDB();

			RunTimeParameterDetail[] rsRights=dbDpt.GetRunTimeParameterInfo("*","sParameterName","='HouseUseID'");

			if (rsRights != null && rsRights.Length>0)

			{for(i=0;i<rsRights.Length;i++)

				ddlHouseUse.Items.Add(new ListItem(rsRights[i].sParameterCaption,rsRights[i].nID.ToString()));

			}

			ddlHouseUse.Items.Insert(0,new ListItem("所有","-1"));

		}

		/// <summary>
		/// Always returns true. A role id missing from the session or not numeric is caught and
		/// left at 0, and the failure is logged at level 1 instead of 0.
		/// </summary>
		private bool ListAllProject(int nCompanyID)

		{

			bool result = true;

			int nRoleID=0; 

			try

			{

				nRoleID=(int.Parse(this.Session["nRoleID"].ToString()));

				TraceDebug.nWriteLog(0,nRoleID.ToString());

			}

			catch

			{

				TraceDebug.nWriteLog(1,nRoleID.ToString());

			}

			RealtyProjectsDB dbProject = new RealtyProjectsDB();

			DataTable dtbProject = dbProject.GetProjects(nCompanyID,nRoleID);

			if (dtbProject.Rows.Count == 0)

			{

				DataRow drNew = dtbProject.NewRow();

				drNew["ProjectID"] = "0";

				drNew["ProjectName"] = "没有项目";

				dtbProject.Rows.InsertAt(drNew,0);

			}

			this.ddlProject.DataValueField="ProjectID";

			this.ddlProject.DataTextField ="ProjectName";

			this.ddlProject.DataSource = dtbProject;

			this.ddlProject.DataBind();

			//设定项目缺省值为传递进去的项目;

			try

			{

				// Preselects the project stored in the session. If the key is missing, ToString
				// throws, the exception is swallowed, and the first project stays selected.
				ddlSelected(ddlProject,Session["nProjectID"].ToString());

			} 

			catch{}



			return result;

		}

		/// <summary>

		/// ddlSelected:设置某个下拉列表框选中的项



		/// </summary>

		/// <param name="ddlObject">DropDownList:它要控制的下拉列表框</param>



		/// <param name="ID">	string:它的值</param>

		/// <returns>

		/// </returns>

private void ddlSelected(DropDownList ddlObject,string ID)

{
	
	// An empty ID, or one matching no item's value, leaves the current selection unchanged.
	if (ID != "")

	{

		for (int i = 0;i<ddlObject.Items.Count;i++)

		{

			if ( ID == ddlObject.Items[i].Value.ToString())

			{
				
				// Clears every selected flag first, because a DropDownList with two selected items
				// throws when rendered.
				ddlObject.SelectedIndex = -1;

				ddlObject.Items[i].Selected =true;

				break;

			}

		}

	}

}





		/// <summary>
		/// Returns true only when regions were found. The "-1" entry is inserted either way, so the
		/// list is never empty afterwards.
		/// </summary>
		private bool ListAllRegion(int nProjectID)

		{

			bool result = false;



			this.ddlRegion.Items.Clear();

			string[] strField = new string[2];

			string[] strTable = new string[1];

			string[] strWhere = new string[1];

			

			strField[0] = "nRegionID";

			strField[1] = "sRegionName";

			// strTable holds the column name and strWhere the comparison appended to it. For
			// project 12 the filter is nProjectID with " = 12", returning nRegionID and
			// sRegionName.
			strTable[0] = "nProjectID";

			strWhere[0] = " = " + nProjectID;

			

			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllRegion",strField);

			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllRegion",strTable);

			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllRegion",strWhere);



			BuildingRegionsDB regionsDB = new BuildingRegionsDB();

			BuildingRegionsDetail[] dbRegions = regionsDB.GetBuildingRegionsInfo(strField,strTable,strWhere);



			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllRegion",dbRegions,typeof(BuildingRegionsDetail));

			DataTable dbDataTable = new DataTable();

			if (dbRegions != null &&  dbRegions.Length > 0)

			{

				//Change the struct of array to table

				dbDataTable = ArraryToDataTable.rConvertArraryToDataTable(dbRegions,typeof(BuildingRegionsDetail));

				ddlRegion.DataSource = dbDataTable;

				this.ddlRegion.DataBind();

				ddlRegion.SelectedIndex=0;

				result = true;

			}

			ddlRegion.Items.Insert(0,new ListItem("=所有=","-1"));



			return result;

		}


		/// <summary>
		/// Same pattern as ListAllRegion, reading nID and sPeriodName of the periods whose
		/// nProjectID equals the argument. The placeholder is again inserted after binding.
		/// </summary>
		private bool ListAllPeriod(int nProjectID)
		{
			bool result = false;

			ddlPeriod.Items.Clear();
			string[] strField = new string[2];
			string[] strTable = new string[1];
			string[] strWhere = new string[1];

			strField[0] = "nID";
			strField[1] = "sPeriodName";
			strTable[0] = "nProjectID";
			strWhere[0] = " = " + nProjectID;

			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllPeriod",strField);
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllPeriod",strTable);
			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllPeriod",strWhere);


		    ProjectPeriodsDB dbProjectPeriodsDB = new ProjectPeriodsDB();
			ProjectPeriodsDetail[] dbperiods = dbProjectPeriodsDB.GetProjectPeriodsInfo(strField,strTable,strWhere);


		    TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllPeriod",dbperiods,typeof(ProjectPeriodsDetail));

			DataTable dbDataTable = new DataTable();

			if (dbperiods != null &&  dbperiods.Length > 0)

			{

				//Change the struct of array to table

				dbDataTable = ArraryToDataTable.rConvertArraryToDataTable(dbperiods,typeof(ProjectPeriodsDetail));

				ddlPeriod.DataSource = dbDataTable;

				this.ddlPeriod.DataBind();

				this.ddlPeriod.SelectedIndex=0;

				result = true;

			}

			ddlPeriod.Items.Insert(0,new ListItem("=所有=","-1"));



			return result;
		}

		/// <summary>
		/// nType 1 filters buildings by nRegionID, and any other value filters by nPeriodID. Either
		/// way nID is the value compared, and a "-1" entry is always inserted first.
		/// </summary>
		private bool ListAllBuildings(int nType,int nID)

		{

			bool result = false;



			ddlBuilding.Items.Clear();

			string[] strField = new string[2];

			string[] strTable = new string[1];

			string[] strWhere = new string[1];

			

			strField[0] = "nBuildingID";

			strField[1] = "sBuildingName";
			if(nType == 1)
			{

			strTable[0] = "nRegionID";
			strWhere[0] = " = " + nID;
			}
			else
			{

			strTable[0] = "nPeriodID";

			strWhere[0] = " = " + nID;
			}

			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllBuildings",strField);

			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllBuildings",strTable);

			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllBuildings",strWhere);



			BuildingsDB buildingsDB = new BuildingsDB();

			BuildingsDetail[] dbBuildings = buildingsDB.GetBuildingsInfo(strField,strTable,strWhere);



			TraceDebug.nWriteLog(0,"营销:价格调整:界面层","ListAllBuildings",dbBuildings,typeof(BuildingsDetail));

			DataTable dbDataTable = new DataTable();

			if (dbBuildings != null &&  dbBuildings.Length > 0)

			{

				//Change the struct of array to table

				dbDataTable = ArraryToDataTable.rConvertArraryToDataTable(dbBuildings,typeof(BuildingsDetail));

				ddlBuilding.DataSource = dbDataTable;

				this.ddlBuilding.DataBind();

				ddlBuilding.SelectedIndex=0;

				result = true;

			}

			ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));



			return result;

		}




		#endregion



		#region 事件



		/// <summary>
		/// A project value of -1 or below resets all three child lists to just their "-1" entries.
		/// Otherwise regions and periods are reloaded, and buildings follow the region when one is
		/// selected, else the period.
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)

		{

			if(int.Parse(ddlProject.SelectedItem.Value) >-1)

			{

				ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));

				ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));
				if(this.ddlRegion.Items.Count>0 && int.Parse(this.ddlRegion.SelectedItem.Value) >-1)

					ListAllBuildings(1,int.Parse(this.ddlRegion.SelectedItem.Value));
				else if(this.ddlPeriod.Items.Count>0 && int.Parse(this.ddlPeriod.SelectedItem.Value) >-1)
					ListAllBuildings(2,int.Parse(this.ddlPeriod.SelectedItem.Value));

				else
				{
					this.ddlBuilding.Items.Clear();
					this.ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
				}

			}

			else

			{

				this.ddlRegion.Items.Clear();

				this.ddlPeriod.Items.Clear();

				this.ddlBuilding.Items.Clear();

				this.ddlRegion.Items.Insert(0,new ListItem("=所有=","-1"));

				this.ddlPeriod.Items.Insert(0,new ListItem("=所有=","-1"));

				this.ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));

			}

		}



		/// <summary>
		/// Region and period are exclusive filters. Picking a region sets the period back to index
		/// 0, its "-1" entry, before loading buildings for the region. Picking the region's "-1"
		/// entry leaves only the building list's "-1" entry.
		/// </summary>
		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)

		{

			if(int.Parse(this.ddlRegion.SelectedItem.Value)>-1)

			{

				// Setting -1 first clears the existing selection, so index 0 ends up the only
				// selected item.
				ddlPeriod.SelectedIndex=-1;

				this.ddlPeriod.SelectedIndex=0;

				this.ListAllBuildings(1,int.Parse(this.ddlRegion.SelectedItem.Value));

			}

			else

			{

				ddlPeriod.SelectedIndex=-1;

				this.ddlPeriod.SelectedIndex=0;

				this.ddlBuilding.Items.Clear();

				this.ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));

			}

		}
		/// <summary>
		/// Mirror of ddlRegion_SelectedIndexChanged: choosing a period resets the region to its
		/// "-1" entry and loads buildings by period.
		/// </summary>
		private void ddlPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(int.Parse(this.ddlPeriod.SelectedItem.Value)>-1)
			{

				this.ddlRegion.SelectedIndex=-1;

				this.ddlRegion.SelectedIndex=0;

				this.ListAllBuildings(2,int.Parse(this.ddlPeriod.SelectedItem.Value));

			}

			else

			{

				this.ddlRegion.SelectedIndex=-1;

				this.ddlRegion.SelectedIndex=0;

				this.ddlBuilding.Items.Clear();

				this.ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));

			}
		}

		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)

		{

			this.dgdSaleBind();

		}



		/// <summary>
		/// Each selected list value is parsed with int.Parse, so every list must hold a selected
		/// numeric item. The "-1" placeholders guarantee that. The period choice reaches the query
		/// only through the building list, since the condition carries no period id.
		/// </summary>
		private void dgdSaleBind()

		{

			this.lblProjectName.Text = "项目名称："+this.ddlProject.SelectedItem.Text;

			this.lblStaticsDate.Text = "汇总日期：";

			DateTime dt = System.DateTime.Parse(this.txtStatStart.Text);

			// The heading shows the statistics range as year年month月day日 with no zero padding,
			// joined by "～".
			this.lblStaticsDate.Text += dt.Year.ToString() + "年" + dt.Month.ToString() + "月" + dt.Day.ToString() + "日";

			this.lblStaticsDate.Text += "～";

			dt = System.DateTime.Parse(this.txtStatEnd.Text);

			this.lblStaticsDate.Text += dt.Year.ToString() + "年" + dt.Month.ToString() + "月" + dt.Day.ToString() + "日";


			ReportConditionDetail objCondition = new ReportConditionDetail();

			objCondition.nProjectID = int.Parse(this.ddlProject.SelectedItem.Value); 

			objCondition.nRegionID = int.Parse(this.ddlRegion.SelectedItem.Value); 

			objCondition.nBuildingID = int.Parse(this.ddlBuilding.SelectedItem.Value);

			objCondition.dtBegingDate = System.DateTime.Parse(this.txtStatStart.Text);

			objCondition.dtEndDate = System.DateTime.Parse(this.txtStatEnd.Text);

			objCondition.sCustomerName = this.txtCustName.Text;

			objCondition.nHouseUseID = int.Parse(this.ddlHouseUse.SelectedItem.Value);



			SaleReportDB db = new SaleReportDB();

			RptContractsSaleItemDetail[] objRptContractsSaleItemDetail;

			// The put-in date range and the sale-state value go as separate arguments beside the
			// condition object. The returned array is turned into a DataTable so the grid can bind
			// to it.
			objRptContractsSaleItemDetail = db.rGetRptContractsSaleItemDetail(objCondition,System.DateTime.Parse(this.txtPutStart.Text),System.DateTime.Parse(this.txtPutEnd.Text),int.Parse(this.ddlSaleState.SelectedItem.Value));

			DataTable dt1 = ArraryToDataTable.rConvertArraryToDataTable(objRptContractsSaleItemDetail,typeof(RptContractsSaleItemDetail));

			this.dgdSale.DataSource = dt1;

			this.dgdSale.DataBind();

		}



		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)

		{

			// Builds the title from the heading text set by the last dgdSaleBind, which the label
			// carries across postbacks.
			string sTitle = this.lblStaticsDate.Text + " " + this.lblRptName.Text;

			ExportExcel.exportToExcel(Response,Server,dgdSale,sTitle,"GroupRpt","","","");

}



		#endregion

	}

}
