/*
 * Builds the filter form for the mortgage statistics report and shows the report in an iframe. On
 * first load it fills the project list for the user's role. It then fills the region and period
 * lists from the selected project, and the building list from whichever of region or period is
 * set. Finally it runs the query once, with today's date as both ends of the range. Region and
 * period are exclusive filters: choosing one resets the other to its "all" item (value -1), and
 * buildings are then listed for the chosen one. The query handler checks both dates and writes an
 * iframe whose URL carries the URL-encoded selections to RPTMortagageStat.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace CALDETEC.Web.StatisticReport.FinaancesReport
{
	/// <summary>
	/// RPTMortagageStatSet 的摘要说明。
	/// </summary>
	public class RPTMortagageStatSet : PageBase
	{
		#region "页面控件声明"
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.DropDownList ddlPeriod;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList ddlBuilding;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtTimeFm;
		protected System.Web.UI.WebControls.TextBox txtTimeTo;
		protected System.Web.UI.WebControls.Label lblMortagageStatRpt;
		protected System.Web.UI.WebControls.ImageButton ibtQuery;
		#endregion
	
		#region "页面载入"
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs only on the first request; on postbacks the lists and text boxes keep their
			// values from view state, and the change handlers do the cascading.
			if(!Page.IsPostBack)
			{
				//---默认开始时间为今天
				this.txtTimeFm.Text = DateTime.Today.ToShortDateString();
				//---默认结束时间为今天
				this.txtTimeTo.Text = DateTime.Today.ToShortDateString();
				int nCompanyID;
				// An nCompanyID query parameter overrides the company from nGetCompanyID; a
				// non-numeric value makes int.Parse throw.
				if (this.Request.Params["nCompanyID"]!=null) 
					nCompanyID=int.Parse(this.Request.Params["nCompanyID"].ToString());
				else
					nCompanyID=int.Parse(nGetCompanyID().ToString());

				
				//---第一次加载页面，生成项目下拉框和表格
				ListAllProject(nCompanyID);
				// ListAllProject always binds at least one item, a placeholder with value 0 when
				// the user has no projects, so SelectedItem is set here. Because 0 passes the > -1
				// test, the region and period lists are still queried for it.
				if(int.Parse(this.ddlProject.SelectedItem.Value)>-1)
				{
					this.ListAllRegion(int.Parse(this.ddlProject.SelectedItem.Value));
					this.ListAllPeriod(int.Parse(this.ddlProject.SelectedItem.Value));
				}
				// Region takes precedence over period. When ListAllRegion found rows, its first
				// real region is left selected, so buildings are listed by region. Only when the
				// region list holds just the "all" item are buildings listed by period.
				if(int.Parse(this.ddlRegion.SelectedItem.Value)>-1)
					this.ListAllBuildings(1,int.Parse(this.ddlRegion.SelectedItem.Value));
				else if(int.Parse(this.ddlPeriod.SelectedItem.Value)>-1)
					this.ListAllBuildings(2,int.Parse(this.ddlPeriod.SelectedItem.Value));
				// Runs the report once with the default selections; the handler never reads its
				// arguments, so null is passed for both.
				ibtQuery_Click(null,null);
			}
		}
		#endregion
		#region "Web 窗体设计器生成的代码"
		/// <summary>
		/// InitializeComponent wires the event handlers before base.OnInit runs, and
		/// CALDETEC_PageInit from PageBase is called last with this page.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
			base.CALDETEC_PageInit(this);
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
			this.ibtQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuery_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region "产生项目下拉框"
		/// <summary>
		/// Binds the projects visible to the current role for nCompanyID and preselects the project
		/// remembered in the session; the result is always true.
		/// </summary>
		private bool ListAllProject(int nCompanyID)
		{
			bool bOK=true;
			int nRoleID=0;
			try
			{
				// A missing or non-numeric nRoleID in the session is caught and logged with level
				// 1, leaving nRoleID at 0 for the project query.
				nRoleID = int.Parse(this.Session["nRoleID"].ToString());
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, nRoleID.ToString());

			}
			catch 
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,nRoleID.ToString());
			}

			//公共方法根据用户的项目权限显示权限内的项目名称
			DataTable dtbProjectsDB = new DataAccess.RealtyProjectsDB().GetProjects(nCompanyID,nRoleID);
			// An empty result gets a single placeholder row with ProjectID 0, so the drop-down is
			// never empty and later SelectedItem reads find an item.
			if (dtbProjectsDB.Rows.Count==0)
			{
				DataRow rDataRow = dtbProjectsDB.NewRow();
				rDataRow["ProjectID"] = "0";
				rDataRow["ProjectName"] = "没有项目";
				dtbProjectsDB.Rows.InsertAt(rDataRow,0);
			}
			this.ddlProject.DataValueField = "ProjectID";
			this.ddlProject.DataTextField = "ProjectName";
			this.ddlProject.DataSource = dtbProjectsDB;
			this.ddlProject.DataBind();
			//---设置缺省选中
			try
			{
				// A missing nProjectID session entry throws on ToString and is swallowed, which
				// leaves the first project selected.
				ddlSelected(ddlProject,Session["nProjectID"].ToString());
			}
			catch
			{}
			return bOK;
		}
		/// <summary>
		/// Selects the item whose value equals ID; an empty ID or an ID with no match leaves the
		/// current selection unchanged.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject, string ID)
		{
			if(ID!="")
			{
				for(int i=0; i<ddlObject.Items.Count; i++)
				{
					if(ID==ddlObject.Items[i].Value.ToString())
					{
						// The selection is cleared first because a DropDownList throws when it
						// renders with more than one item marked selected.
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected = true;
						break;
					}
				}
			}
		}
		#endregion
		#region "产生区域下拉框"
		/// <summary>
		/// Rebinds the region list for one project and returns whether any region was found; the
		/// list always ends up with the "all" item (-1) at index 0.
		/// </summary>
		private bool ListAllRegion(int nProjectID)
		{
			//方法返回状态
			bool bOK=false;
			//清空下拉框原有数据
			this.ddlRegion.Items.Clear();
			//定义返回参数
			string[] sReturns=new String[2];
			String[] sFields=new String[1];
			String[] sValues= new String[1];
			sReturns[0]="nRegionID";
			sReturns[1]="sRegionName";
			sFields[0]="nProjectID";
			// The value carries its own comparison operator, so project 12 gives the condition
			// pair nProjectID / " = 12".
			sValues[0]=" = " + nProjectID.ToString();
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层", "ListAllRegion",sReturns);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层", "ListAllRegion",sFields);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层", "ListAllRegion",sValues);

			//向结算类传入参数
			CALDETEC.DataAccess.BuildingRegionsDB buildingRegionsDB=new CALDETEC.DataAccess.BuildingRegionsDB();
			CALDETEC.Common.Data.BuildingRegionsDetail[] buildingRegionsDetail=buildingRegionsDB.GetBuildingRegionsInfo(sReturns,sFields,sValues);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层", "ListAllRegion",buildingRegionsDetail,typeof(CALDETEC.Common.Data.BuildingRegionsDetail));
			DataTable myDataTable= new DataTable();
			//数据是否全部加载到前台
			if(buildingRegionsDetail!=null && buildingRegionsDetail.Length>0)
			{
				myDataTable=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(buildingRegionsDetail,typeof(CALDETEC.Common.Data.BuildingRegionsDetail));
				this.ddlRegion.DataSource=myDataTable;
				this.ddlRegion.DataBind();
				// Marks the first fetched region as selected. The "all" item inserted below moves
				// it to index 1, but it stays selected, so callers see a real region rather than
				// -1 after a successful load.
				this.ddlRegion.SelectedIndex=0;
				bOK= true;
			}
			//添加所有选项：
			this.ddlRegion.Items.Insert(0,new ListItem("=所有=","-1"));
			return bOK;
		}
		#endregion
		#region "产生期数下拉框"
		/// <summary>
		/// Follows the same steps as ListAllRegion, but for the periods of one project, which come
		/// back as nID and sPeriodName.
		/// </summary>
		private bool ListAllPeriod(int nProjectID)
		{
			//方法返回状态
			bool bOK=false;
			//清空下拉框原有数据
			this.ddlPeriod.Items.Clear();
			//定义返回参数
			string[] sReturns=new String[2];
			String[] sFields=new String[1];
			String[] sValues= new String[1];
			sReturns[0]="nID";
			sReturns[1]="sPeriodName";
			sFields[0]="nProjectID";
			sValues[0]=" = " + nProjectID.ToString();
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层", "ListAllPeriod",sReturns);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层", "ListAllPeriod",sFields);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层", "ListAllPeriod",sValues);

			//向结算类传入参数
			CALDETEC.DataAccess.ProjectPeriodsDB projectPeriodsDB=new CALDETEC.DataAccess.ProjectPeriodsDB();
			CALDETEC.Common.Data.ProjectPeriodsDetail[] projectPeriodsDetail=projectPeriodsDB.GetProjectPeriodsInfo(sReturns,sFields,sValues);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层", "ListAllPeriod",projectPeriodsDetail,typeof(CALDETEC.Common.Data.ProjectPeriodsDetail));
			DataTable myDataTable= new DataTable();
			//数据是否全部加载到前台
			if(projectPeriodsDetail!=null && projectPeriodsDetail.Length>0)
			{
				myDataTable=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(projectPeriodsDetail,typeof(CALDETEC.Common.Data.ProjectPeriodsDetail));
				this.ddlPeriod.DataSource=myDataTable;
				this.ddlPeriod.DataBind();
				this.ddlPeriod.SelectedIndex=0;
				bOK= true;
			}
			this.ddlPeriod.Items.Insert(0,new ListItem("=所有=","-1"));
			return bOK;
		}
		#endregion
		#region "产生楼座下拉框"
		/// <summary>
		/// 产生楼座下拉框
		/// </summary>
		/// <param name="nType">区域 or 期数</param>
		/// <param name="nID">区域ID or 期数ID</param>
		/// <returns></returns>
		private bool ListAllBuildings(int nType,int nID)
		{
			//方法返回状态
			bool bOK=false;
			//清空下拉框原有数据
			this.ddlBuilding.Items.Clear();
			//定义返回参数
			string[] sReturns=new String[2];
			String[] sFields=new String[1];
			String[] sValues= new String[1];
			sReturns[0]="nBuildingID";
			sReturns[1]="sBuildingName";
			// nType 1 filters buildings by nRegionID; any other value filters by nPeriodID, which
			// is how callers passing 2 select by period.
			if(nType==1)
			{//所属区域
				sFields[0]="nRegionID";
				sValues[0]=" = " + nID.ToString();
			}
			else
			{
				sFields[0]="nPeriodID";
				sValues[0]=" = " + nID.ToString();
			}

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层", "ListAllBuildings",sReturns);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层", "ListAllBuildings",sFields);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层", "ListAllBuildings",sValues);

			//向结算类传入参数
			CALDETEC.DataAccess.BuildingsDB buildingsDB=new CALDETEC.DataAccess.BuildingsDB();
			CALDETEC.Common.Data.BuildingsDetail[] buildingsDetail=buildingsDB.GetBuildingsInfo(sReturns,sFields,sValues);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"营销:价格调整:界面层", "ListAllBuildings",buildingsDetail,typeof(CALDETEC.Common.Data.BuildingsDetail));
			DataTable myDataTable= new DataTable();
			//数据是否全部加载到前台
			if(buildingsDetail!=null && buildingsDetail.Length>0)
			{
				myDataTable=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(buildingsDetail,typeof(CALDETEC.Common.Data.BuildingsDetail));
				this.ddlBuilding.DataSource=myDataTable;
				this.ddlBuilding.DataBind();
				// As with regions, the first real building stays selected after the "all" item is
				// inserted in front of it.
				this.ddlBuilding.SelectedIndex=0;
				bOK= true;
			}
			this.ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
			return bOK;
		}
		#endregion
		#region "事件"
		/// <summary>
		/// Rebuilds the region and period lists for the new project, then lists buildings by
		/// region, else by period. If neither list has real entries, the building list holds only
		/// "all".
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(int.Parse(this.ddlProject.SelectedItem.Value)>-1)
			{
				this.ListAllRegion(int.Parse(this.ddlProject.SelectedItem.Value));
				this.ListAllPeriod(int.Parse(this.ddlProject.SelectedItem.Value));
				if(int.Parse(this.ddlRegion.SelectedItem.Value)>-1)
					this.ListAllBuildings(1,int.Parse(this.ddlRegion.SelectedItem.Value));
				else if(int.Parse(this.ddlPeriod.SelectedItem.Value)>-1)
					this.ListAllBuildings(2,int.Parse(this.ddlPeriod.SelectedItem.Value));
				else
				{
					this.ddlBuilding.Items.Clear();
					this.ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
				}
			}
			else
			{
				// A negative project value resets all three dependent lists to just their "all"
				// item.
				this.ddlRegion.Items.Clear();
				this.ddlPeriod.Items.Clear();
				this.ddlBuilding.Items.Clear();
				this.ddlRegion.Items.Insert(0,new ListItem("=所有=","-1"));
				this.ddlPeriod.Items.Insert(0,new ListItem("=所有=","-1"));
				this.ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
			}
		}

		
		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Setting -1 clears every selected flag before 0 selects the "all" item, so choosing a
			// region cancels any period filter.
			this.ddlPeriod.SelectedIndex=-1;
			this.ddlPeriod.SelectedIndex=0;
			if(int.Parse(this.ddlRegion.SelectedItem.Value)>-1)//-1用来设置所有选项
				this.ListAllBuildings(1,int.Parse(this.ddlRegion.SelectedItem.Value));
			else
			{
				this.ddlBuilding.Items.Clear();
				this.ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
			}
		}

		
		private void ddlPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Mirrors the region handler: choosing a period resets the region list to "all".
			this.ddlRegion.SelectedIndex=-1;
			this.ddlRegion.SelectedIndex=0;
			if(int.Parse(this.ddlPeriod.SelectedItem.Value)>-1)//-1用来设置所有选项
				this.ListAllBuildings(2,int.Parse(this.ddlPeriod.SelectedItem.Value));
			else
			{
				this.ddlBuilding.Items.Clear();
				this.ddlBuilding.Items.Insert(0,new ListItem("=所有=","-1"));
			}
		}

		#endregion
		#region "查询"
		private void ibtQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Web.Toolkit.CheckData ck=new Web.Toolkit.CheckData();
			//日期格式检查
			if(!ck.IfStrtoDateTime(this.txtTimeFm.Text) || !ck.IfStrtoDateTime(this.txtTimeTo.Text))
  			{
				string addscript = "<Script language=javascript>alert('开始日期或结束日期格式不正确');</Script>";
				Response.Write(addscript);
				return;
			}
			string sProjectID = ddlProject.SelectedItem.Value;
			string sRegionID = ddlRegion.SelectedItem.Value;
			string sPeriod = ddlPeriod.SelectedItem.Value;
			string sBuildingID = ddlBuilding.SelectedItem.Value;
			// Every value is encoded before it is placed in the URL, so characters such as & or
			// spaces in the text cannot split the query string.
			string sTimeFm = sQueryValue(this.txtTimeFm.Text);
			string sTimeTo = sQueryValue(this.txtTimeTo.Text);
			sProjectID = sQueryValue(sProjectID);
			sRegionID = sQueryValue(sRegionID);
			sPeriod = sQueryValue(sPeriod);
			sBuildingID = sQueryValue(sBuildingID);
			// The src attribute is single-quoted, which is why sQueryValue also escapes
			// apostrophes.
			this.lblMortagageStatRpt.Text="<IFRAME id='Addr' name='CustAddr' align='top'  frameBorder='no' width='100%' scrolling='auto' height='100%' src='RPTMortagageStat.aspx?nFirstLoad=2&sProjectID="+sProjectID
				+"&sRegionID="+sRegionID+"&sPeriod="+sPeriod+"&sBuildingID="+sBuildingID+"&sTimeFm="+sTimeFm+"&sTimeTo="+sTimeTo+"'></IFRAME>";
		}

		/// <summary>
		/// URL-encodes the value, turning null into an empty string. It then replaces ' with %27,
		/// because UrlEncode leaves apostrophes unchanged and the value sits inside a single-quoted
		/// attribute.
		/// </summary>
		private static string sQueryValue(string sValue)
		{
			return HttpUtility.UrlEncode(sValue == null ? "" : sValue).Replace("'", "%27");
		}


		#endregion

	}
}
