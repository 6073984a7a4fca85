/*
 * Builds the sales-report filter form for the mortgage statistics and shows the result in an
 * iframe. The first load fills the project list for the user's role, then regions and periods from
 * the selected project, then buildings from the region or else the period. It also makes sure the
 * building list has at least its "all" item. Region and period are exclusive filters: selecting
 * one resets the other to "all" (value -1) before buildings are reloaded. No report is shown until
 * the query button is pressed, and the frame is emitted only when both dates pass CheckData.
 */
namespace CALDETEC.Web.StatisticReport.SalesReport
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.DataAccess;
	using CALDETEC.Web.Toolkit;
	using CALDETEC.Common;
	using CALDETEC.Common.Data;
	using CALDETEC.Common.Debug;

	/// <summary>
	/// 按揭统计查询条件
	/// </summary>
	public class RPTMortagageStatSet : PageBase
	{
		protected System.Web.UI.WebControls.DropDownList ddlProject;				//项目
		protected System.Web.UI.WebControls.Label Label4;							//项目名称
		protected System.Web.UI.WebControls.DropDownList ddlRegion;					//区域
		protected System.Web.UI.WebControls.Label Label3;							//区域名称
		protected System.Web.UI.WebControls.DropDownList ddlPeriod;					//期数
		protected System.Web.UI.WebControls.Label Label2;							//期数名称
		protected System.Web.UI.WebControls.DropDownList ddlBuilding;				//楼栋
		protected System.Web.UI.WebControls.Label Label1;							//楼栋名称
		protected System.Web.UI.WebControls.Label Label5;							// 起始时间
		protected System.Web.UI.WebControls.Label Label6;							// 结束时间
		protected System.Web.UI.WebControls.TextBox txtTimeFm;						// 起始时间
		protected System.Web.UI.WebControls.TextBox txtTimeTo;						// 结束时间		
		protected System.Web.UI.WebControls.Label	lblMortagageStatRpt;			//报表
		protected System.Web.UI.WebControls.ImageButton ibtQuery;					//查询按钮

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				txtTimeFm.Text	= DateTime.Today.ToShortDateString();
				txtTimeTo.Text	= DateTime.Today.ToShortDateString();

				int	nCompanyID;
				// Both branches call nGetCompanyID, so an nCompanyID query parameter has no effect
				// on the company used.
				if(Request.Params["nCompanyID"] != null )
				{
					nCompanyID	= int.Parse(nGetCompanyID().ToString());
				}
				else
				{
					nCompanyID	= int.Parse(nGetCompanyID().ToString());
				}
				ListAllProject(nCompanyID);
				// ListAllProject leaves at least one item, a placeholder with value 0 when the
				// role sees no projects, so SelectedItem is never null here. Project 0 still
				// triggers the region and period lookups.
				if(int.Parse(ddlProject.SelectedItem.Value) > -1)
				{
					ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
					ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));
				}

				// A successful ListAllRegion leaves its first real region selected, so buildings
				// are normally listed by region; the period is used only when the region list
				// holds just its "all" item.
				if(int.Parse(ddlRegion.SelectedItem.Value) > -1)
					ListAllBuildings(1, int.Parse(ddlRegion.SelectedItem.Value));
				else
					if(int.Parse(ddlPeriod.SelectedItem.Value) > -1)
						ListAllBuildings(2, int.Parse(ddlPeriod.SelectedItem.Value));
				// When region and period both hold only "all", ListAllBuildings is never called;
				// this adds the "all" item so ddlBuilding.SelectedItem is never null when the
				// query runs.
				if(ddlBuilding.Items.Count == 0) ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Event wiring in InitializeComponent happens before base.OnInit, and CALDETEC_PageInit
		/// from PageBase runs after it.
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
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
			this.ddlPeriod.SelectedIndexChanged += new System.EventHandler(this.ddlPeriod_SelectedIndexChanged);
			this.ibtQuery.Click += new ImageClickEventHandler(ibtQuery_Click);
			this.Load +=new EventHandler(this.Page_Load);
		}

		#region 初始化方法
		/// <summary>
		/// 初始化项目
		/// </summary>
		private bool ListAllProject(int nCompanyID)
		{
			// This flag is never set to false, so the method always returns true.
			bool bListAllProject = true;
			int nRoleID = 0;
			try
			{
				// A missing or non-numeric nRoleID in the session falls into the catch, which logs
				// at level 1 and keeps role 0 for GetProjects.
				nRoleID = int.Parse(Session["nRoleID"].ToString());
				TraceDebug.nWriteLog(0, nRoleID.ToString());
			}
			catch
			{
                TraceDebug.nWriteLog(1, nRoleID.ToString());
			}
			RealtyProjectsDB myRealtyProjectsDB = new RealtyProjectsDB();
			DataTable dtListAllProject = myRealtyProjectsDB.GetProjects(nCompanyID,nRoleID);
			// An empty project table gets one placeholder row with ProjectID 0, so the drop-down
			// is never empty.
			if(dtListAllProject.Rows.Count == 0)
			{
				DataRow drNew = dtListAllProject.NewRow();
				drNew["ProjectID"]		= "0";
				drNew["ProjectName"]	= "没有项目";
				dtListAllProject.Rows.InsertAt(drNew,0);
			}

            this.ddlProject.DataValueField = "ProjectID";
            this.ddlProject.DataTextField = "ProjectName";
			this.ddlProject.DataSource = dtListAllProject;
			this.ddlProject.DataBind();
			try
			{
				// Preselects the session's nProjectID; a missing entry throws on ToString, and the
				// empty catch keeps the first project selected.
				this.ddlSelected(ddlProject, Session["nProjectID"].ToString());
			}
			catch{}
			return bListAllProject;
		}

		/// <summary>
		/// 选择项目
		/// </summary>
		/// <param name="ddlObject">下拉菜单对象</param>
		/// <param name="ID">选择ID</param>
		private void ddlSelected(DropDownList ddlObject, string ID)
		{
			// An empty ID, or an ID not in the list, leaves the current selection as it was.
			if(ID != "")
			{
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					if(ID == ddlObject.Items[i].Value.ToString())
					{
						// Clearing first keeps only one item marked selected, which a DropDownList
						// requires when it renders.
						ddlObject.SelectedIndex = -1;
						ddlObject.Items[i].Selected = true;
						break;
					}
				}
			}
		}

		/// <summary>
		/// 初始化区域
		/// </summary>
		private bool ListAllRegion(int nProjectID)
		{
			bool bListAllRegion	= false;
			this.ddlRegion.Items.Clear();			
			string[] sColumns		= new string[2];
			string[] saKey			= new string[1];			
			string[] saValue		= new string[1];
			sColumns[0]				= "nRegionID";
			sColumns[1]				= "sRegionName";			
			saKey[0]				= "nProjectID";
			// The condition value includes the operator, so project 7 produces the pair nProjectID
			// / " = 7" for GetBuildingRegionsInfo, which returns nRegionID and sRegionName.
			saValue[0]				= " = " + nProjectID.ToString();
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllRegion", sColumns);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllRegion", saKey);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllRegion", saValue);
			//访问数据层

			BuildingRegionsDB myBuildingRegionsDB = new BuildingRegionsDB();

			BuildingRegionsDetail[] TempDetail = myBuildingRegionsDB.GetBuildingRegionsInfo(sColumns,saKey,saValue);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllRegion", TempDetail, typeof(BuildingRegionsDetail));

			DataTable dtListAllRegion = new DataTable();
			if(TempDetail != null && TempDetail.Length >0)
			{
				dtListAllRegion	= ArraryToDataTable.rConvertArraryToDataTable(TempDetail, typeof(BuildingRegionsDetail));
				this.ddlRegion.DataSource = dtListAllRegion;
				this.ddlRegion.DataBind();
				// Index 0 is selected before the "==选择所有==" item is inserted, so the first fetched
				// region sits at index 1 afterwards and is still selected.
				this.ddlRegion.SelectedIndex = 0;
				bListAllRegion	= true;
			}
			// Inserted even when nothing was found, so the list always has the -1 item at index 0.
			this.ddlRegion.Items.Insert(0,new ListItem("==选择所有==","-1"));
			return bListAllRegion;						
		}

		/// <summary>
		/// 初始化期数
		/// </summary>
		private bool ListAllPeriod(int nProjectID)
		{
			bool bListAllPeriod	= false;
			this.ddlPeriod.Items.Clear();			
			string[] sColumns		= new string[2];
			string[] saKey			= new string[1];			
			string[] saValue		= new string[1];
			// Periods come back as nID and sPeriodName for the same project condition.
			sColumns[0]				= "nID";
			sColumns[1]				= "sPeriodName";			
			saKey[0]				= "nProjectID";
			saValue[0]				= " = " + nProjectID.ToString();
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllPeriod", sColumns);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllPeriod", saKey);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllPeriod", saValue);
			//访问数据层
			ProjectPeriodsDB myProjectPeriodDB = new ProjectPeriodsDB();

			ProjectPeriodsDetail[] TempDetail	= myProjectPeriodDB.GetProjectPeriodsInfo(sColumns, saKey, saValue);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllPeriod", TempDetail, typeof(ProjectPeriodsDetail));

			DataTable dtListAllPeriod	= new DataTable();
			if(TempDetail != null && TempDetail.Length > 0)
			{
				dtListAllPeriod	= ArraryToDataTable.rConvertArraryToDataTable(TempDetail, typeof(ProjectPeriodsDetail));
				this.ddlPeriod.DataSource	= dtListAllPeriod;
				this.ddlPeriod.DataBind();
				this.ddlPeriod.SelectedIndex = 0;
				bListAllPeriod	= true;
			}
			this.ddlPeriod.Items.Insert(0,new ListItem("==选择所有==","-1"));
			return bListAllPeriod;
		}

		/// <summary>
		/// 初始化楼栋
		/// </summary>
		private bool ListAllBuildings(int nType, int nID)
		{
			bool bListAllBuildings	= false;
			this.ddlBuilding.Items.Clear();			
			//初始化返回结果变量
			string[] sColumns		= new string[2];
			string[] saKey			= new string[1];			
			string[] saValue		= new string[1];
			sColumns[0]				= "nBuildingID";
			sColumns[1]				= "sBuildingName";
			
			// nType 1 filters by nRegionID; every other value filters by nPeriodID.
			if(nType == 1)
			{
				saKey[0]				= "nRegionID";
				saValue[0]				= " = " + nID.ToString();
			}
			else
			{
				saKey[0]				= "nPeriodID";
				saValue[0]				= " = " + nID.ToString();
			}
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings", sColumns);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings", saKey);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings", saValue);
			//访问数据层
			BuildingsDB myBuildingsDB = new BuildingsDB();

			BuildingsDetail[] TempDetail	= myBuildingsDB.GetBuildingsInfo(sColumns,saKey,saValue);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings", TempDetail, typeof(BuildingsDetail));

			DataTable dtListAllBuildings	= new DataTable();
			// A null or empty result leaves only the "all" item; otherwise the first building
			// stays selected behind it.
			if(TempDetail != null && TempDetail.Length >0)
			{
				dtListAllBuildings	= ArraryToDataTable.rConvertArraryToDataTable(TempDetail, typeof(BuildingsDetail));			
				this.ddlBuilding.DataSource		= dtListAllBuildings;
				this.ddlBuilding.DataBind();
				this.ddlBuilding.SelectedIndex	= 0;
				bListAllBuildings	= true;
			}
			this.ddlBuilding.Items.Insert(0,new ListItem("==选择所有==","-1"));
			return bListAllBuildings;						
		}				
		#endregion

		#region 事件
		/// <summary>
		/// 选择项目
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A project value of -1 or below clears all dependent lists to their "all" item.
			// Otherwise regions and periods are reloaded, and buildings follow the region, then
			// the period.
			if(int.Parse(ddlProject.SelectedItem.Value) > -1)
			{
				ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
				ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));

				if(int.Parse(ddlRegion.SelectedItem.Value) > -1)
					ListAllBuildings(1, int.Parse(ddlRegion.SelectedItem.Value));
				else
					if(int.Parse(ddlPeriod.SelectedItem.Value) > -1)
						ListAllBuildings(2, int.Parse(ddlPeriod.SelectedItem.Value));
					else
					{
						ddlBuilding.Items.Clear();
						ddlBuilding.Items.Insert(0,new ListItem("==选择所有==","-1"));
					}
			}
			else
			{
				ddlRegion.Items.Clear();
				ddlPeriod.Items.Clear();
				ddlBuilding.Items.Clear();
				ddlRegion.Items.Insert(0,new ListItem("==选择所有==","-1"));
				ddlPeriod.Items.Insert(0,new ListItem("==选择所有==","-1"));
				ddlBuilding.Items.Insert(0,new ListItem("==选择所有==","-1"));
			}
		}

		/// <summary>
		/// 选择区域
		/// </summary>
		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// -1 clears every selected flag, and 0 then selects the period list's "all" item,
			// cancelling any period filter.
			ddlPeriod.SelectedIndex = -1;
			ddlPeriod.SelectedIndex	= 0;
			if(int.Parse(ddlRegion.SelectedItem.Value) > -1)
				ListAllBuildings(1, int.Parse(ddlRegion.SelectedItem.Value));
			else
			{
				ddlBuilding.Items.Clear();
				ddlBuilding.Items.Insert(0,new ListItem("==选择所有==","-1"));
			}
		}

		/// <summary>
		/// 选择期数
		/// </summary>
		private void ddlPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Mirrors the region handler: a period choice resets the region list to "all".
			ddlRegion.SelectedIndex = -1;
			ddlRegion.SelectedIndex	= 0;
			if(int.Parse(ddlPeriod.SelectedItem.Value) > -1)
				ListAllBuildings(2, int.Parse(ddlPeriod.SelectedItem.Value));
			else
			{
				ddlBuilding.Items.Clear();
				ddlBuilding.Items.Insert(0,new ListItem("==选择所有==","-1"));
			}
		}

		private void ibtQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CheckData myCheckData	= new CheckData();
			// Invalid dates only produce an alert script; any report frame already in
			// lblMortagageStatRpt stays as it was.
			if(!myCheckData.IfStrtoDateTime(txtTimeFm.Text) || !myCheckData.IfStrtoDateTime(txtTimeTo.Text))
			{
				string script = "<Script language=javascript>alert('开始日期或结束日期格式不正确');</Script>";
				Response.Write(script);
			}
			else
			{
				string	sProjectID	= ddlProject.SelectedItem.Value;
				string	sRegionID	= ddlRegion.SelectedItem.Value;
				string	sPeriod		= ddlPeriod.SelectedItem.Value;
				string	sBuildingID	= ddlBuilding.SelectedItem.Value;
				// The dates are sent as typed, and RPTMortagageStat parses them with
				// DateTime.Parse.
				string	sTimeFm		= txtTimeFm.Text;
				string	sTimeTo		= txtTimeTo.Text;

				// The report page reads all six parameters and expects IDs that parse as integers,
				// which every drop-down value here does.
				lblMortagageStatRpt.Text	= "<IFRAME id='Addr' name='CustAddr' align='top'  frameBorder='no' width='100%' scrolling='auto' height='100%' src='RPTMortagageStat.aspx?nFirstLoad=2&sProjectID="
					+ sProjectID + "&sRegionID=" + sRegionID + "&sPeriod=" + sPeriod + "&sBuildingID=" + sBuildingID 
					+ "&sTimeFm=" + sTimeFm + "&sTimeTo=" + sTimeTo +"'></IFRAME>";
			}
		}
		#endregion
		#endregion
	}
}
