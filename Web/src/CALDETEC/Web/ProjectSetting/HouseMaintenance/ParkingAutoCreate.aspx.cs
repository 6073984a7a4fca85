/*
 * Builds a page that generates a numbered run of parking spaces for one project, region or
 * building. On first load it resolves the company from the request or session and fills the
 * project list. Each project or region binding cascades into the list below it, so the three
 * drop-downs always hold matching rows. The radio list picks the target level, which decides the
 * visible lists and, through InitActiveFrame, the id placed in the embedded ParkingActiveX frame.
 * Saving sends the chosen id, level, prefix and code range, with operator details from the
 * session, to ParkingMng and reports the result in a script alert.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.ProjectSetting.HouseMaintenance
{
	/// <summary>
	/// ParkingAutoCreate 的摘要说明。
	/// </summary>
	public class ParkingAutoCreate : CALDETEC.Web.PageBase
	{
		
		protected System.Web.UI.WebControls.Label lblParkingTab;
		protected System.Web.UI.WebControls.Label lblActiveFrame;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.DropDownList ddlBuildings;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.RadioButtonList rblnAllotTypeID;
		protected System.Web.UI.WebControls.Label lblRegion;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div3;
		protected System.Web.UI.WebControls.ImageButton ibtSave;
		protected System.Web.UI.WebControls.ImageButton ibtDelete;
		protected System.Web.UI.WebControls.Label lblAllotType;
		protected System.Web.UI.WebControls.Label lblAllotTypeName;
		protected System.Web.UI.WebControls.Label lblsPrefix;
		protected System.Web.UI.WebControls.TextBox txtsPrefix;
		protected System.Web.UI.WebControls.Label lblnStartCode;
		protected System.Web.UI.WebControls.TextBox txtnStartCode;
		protected System.Web.UI.WebControls.Label lblnEndCode;
		protected System.Web.UI.WebControls.TextBox txtnEndCode;
		protected System.Web.UI.WebControls.RangeValidator rgvstartCode;
		protected System.Web.UI.WebControls.RangeValidator rgvEndCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvsPreffix;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvEndCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvStartCode;
		protected System.Web.UI.WebControls.ValidationSummary vds;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;


		#region PageLaod
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if( !this.Page.IsPostBack )
			{
				
				// nCompanyID
				int nCompanyID ;
				// The request value is used only when it equals the session's company id; every
				// other case falls back to the session. Example: request 5 with session 5 gives 5,
				// while request 7 with session 5 also gives 5.
				if( Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].Trim() != "" && Request.Params["nCompanyID"].ToString()==Session["nCompanyID"].ToString() )
					nCompanyID = int.Parse( Request.Params["nCompanyID"].ToString() );
				else
					nCompanyID = int.Parse( Session["nCompanyID"].ToString() );
				txtnCompanyID.Text = nCompanyID.ToString();
				
				// 绑定项目
				ddlProjectBind( nCompanyID );

				// 初始化窗体
				ddlProject.Visible=true;
				// Mirrors case 1 of the allot-type switch, so the first render shows the
				// project-level layout.
				ddlRegion.Visible=false;
				ddlBuildings.Visible=false;
				lblRegion.Visible=false;
				lblBuilding.Visible = false;

				// Runs after the lists are bound, because InitActiveFrame parses the selected
				// items of rblnAllotTypeID and of the drop-downs.
				InitActiveFrame();
			}
		}
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers are wired by InitializeComponent and base initialisation runs before the
			// permission check in CALDETEC_PageInit.
			base.OnInit(e);
			//权限验证
			base.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.rblnAllotTypeID.SelectedIndexChanged += new System.EventHandler(this.rblnAllotTypeID_SelectedIndexChanged);
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
			this.ddlBuildings.SelectedIndexChanged += new System.EventHandler(this.ddlBuildings_SelectedIndexChanged);
			this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 绑定所有楼
		/// <summary>
		/// Loads the company's projects into ddlProject. When any exist, it cascades through
		/// ddlRegionBind and ddlBuildingBind using the first project. With none, all three lists
		/// get a single item of value 0 and are disabled.
		/// </summary>
		private void ddlProjectBind( int nCompanyID )
		{
			int nRecordCount;

			string[] sarrStaffColunms = new string[] {"nProjectID","sProjectName"};
			string[] sarrConditionColumns = new string[] {"nCompanyID"};
			// The condition is passed as an operator and value string, e.g. company 5 gives "=5"
			// against column nCompanyID.
			string[] sarrRelationSigns = new string[] {"="+nCompanyID.ToString()};

			RealtyProjectsDB projectsResource = new RealtyProjectsDB();
			RealtyProjectsDetail[] projectsAccessDetail = projectsResource.GetRealtyProjectsInfo( sarrStaffColunms, sarrConditionColumns, sarrRelationSigns );
			
			// Converting the detail array to a DataTable gives named columns for the bind fields
			// and a row count for the empty check.
			DataTable tbRegion = ArraryToDataTable.rConvertArraryToDataTable( projectsAccessDetail, typeof ( RealtyProjectsDetail ));
			nRecordCount = tbRegion.Rows.Count;

			if ( nRecordCount >0 )
			{
				ddlProject.DataValueField="nProjectID";
				ddlProject.DataTextField="sProjectName";
				ddlProject.DataSource = tbRegion;
				ddlProject.DataBind();

				// After DataBind the first project is selected, so its regions and then its
				// buildings are bound next.
				ddlRegionBind( int.Parse(ddlProject.SelectedItem.Value));
			}	
			else
			{
				ddlProject.Items.Clear();
				ddlProject.Items.Add("没有项目");
				ddlProject.Items[0].Value="0";
				ddlProject.Enabled = false;
			
				ddlRegion.Items.Clear();
				ddlRegion.Items.Add("没有小区");
				ddlRegion.Items[0].Value="0";
				ddlRegion.Enabled = false;

				ddlBuildings.Items.Clear();
				ddlBuildings.Items.Add("没有小区");
				ddlBuildings.Items[0].Value="0";
				ddlBuildings.Enabled = false;

					
			}
			
		}

		/// <summary>
		/// A building change needs no rebinding, only a rebuilt frame.
		/// </summary>
		private void ddlBuildings_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			InitActiveFrame();
		}


		// 绑定所有小区事件
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinding regions also rebinds buildings, so the cascade is complete before
			// InitActiveFrame reads the selected items.
			ddlRegionBind( int.Parse(ddlProject.SelectedItem.Value));
			InitActiveFrame();
		}

		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlBuildingBind(int.Parse(ddlRegion.SelectedItem.Value));
			InitActiveFrame();

		}

		
		/// <summary>
		/// Fills ddlRegion for one project and then binds the buildings of whichever region ends up
		/// selected.
		/// </summary>
		private void ddlRegionBind( int nProjectID )
		{
			int nRecordCount;

			string[] sarrStaffColunms = new string[] {"nRegionID","sRegionName"};
			string[] sarrConditionColumns = new string[] {"nProjectID"};
			string[] sarrRelationSigns = new string[] {"="+nProjectID.ToString()};

			BuildingRegionsDB BuildingRegionsResource = new BuildingRegionsDB();
			BuildingRegionsDetail[] BuildingRegionsAccessDetail = BuildingRegionsResource.GetBuildingRegionsInfo( sarrStaffColunms, sarrConditionColumns, sarrRelationSigns );
			
			DataTable tbRegion = ArraryToDataTable.rConvertArraryToDataTable( BuildingRegionsAccessDetail, typeof ( BuildingRegionsDetail ));
			nRecordCount = tbRegion.Rows.Count;
			if ( nRecordCount ==0 )
			{
				// With no regions, a placeholder row with id 0 is inserted into the table itself,
				// so the list still has a selected item whose value parses as an integer.
				DataRow newDR = tbRegion.NewRow();
				newDR["nRegionID"]=0;
				newDR["sRegionName"]="没有小区";
				tbRegion.Rows.InsertAt( newDR,0 );
				ddlRegion.Enabled = false;
			}
			else
			{
				//如果ddlRegion无效，则首先显示出来；
				ddlRegion.Enabled = true;
			}
			ddlRegion.DataValueField="nRegionID";
			ddlRegion.DataTextField="sRegionName";
			ddlRegion.DataSource = tbRegion;
			ddlRegion.DataBind();

			// The first region, or the placeholder 0, is selected after binding and drives the
			// building list.
			int nRegionID = int.Parse(ddlRegion.SelectedItem.Value);
			ddlBuildingBind( nRegionID);

		}


		// 绑定所有楼事件
		private void ddlBuildingBind( int nRegionID )
		{
			int nRecordCount;

			string[] sarrStaffColunms = new string[] {"nBuildingID","sBuildingName"};
			string[] sarrConditionColumns = new string[] {"nRegionID"};
			string[] sarrRelationSigns = new string[] {"="+nRegionID.ToString()};

			BuildingsDB BuildingsResource = new BuildingsDB();
			BuildingsDetail[] BuildingsAccessDetail = BuildingsResource.GetBuildingsInfo( sarrStaffColunms, sarrConditionColumns, sarrRelationSigns );
			
			DataTable tbRegion = ArraryToDataTable.rConvertArraryToDataTable( BuildingsAccessDetail, typeof ( BuildingsDetail ));
			nRecordCount = tbRegion.Rows.Count;
			// Same placeholder rule as for regions: an id of 0 keeps the later int.Parse of the
			// selection working, and the list is disabled.
			if ( nRecordCount ==0 )
			{
				DataRow newDR = tbRegion.NewRow();
				newDR["nBuildingID"]=0;
				newDR["sBuildingName"]="没有大楼";
				tbRegion.Rows.InsertAt( newDR,0 );
				ddlBuildings.Enabled = false;
			}
			else
			{
				//如果ddlBuildings无效，则首先显示出来；
				ddlBuildings.Enabled = true;
			}
			ddlBuildings.DataValueField="nBuildingID";
			ddlBuildings.DataTextField="sBuildingName";
			ddlBuildings.DataSource = tbRegion;
			ddlBuildings.DataBind();

		}

		#endregion


		#region 选择控制类型
		//根据控制类型初始化
		private void rblnAllotTypeID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Values 1, 2 and 3 select project, region and building level; each level shows its
			// own list plus the ones above it. Any other value leaves visibility unchanged but
			// still reaches InitActiveFrame.
			switch(int.Parse(rblnAllotTypeID.SelectedItem.Value))
			{
				case 1:
					ddlProject.Visible=true;
					ddlRegion.Visible=false;
					ddlBuildings.Visible=false;

					lblRegion.Visible=false;
					lblBuilding.Visible = false;
					break;

				case 2:
					ddlProject.Visible=true;
					ddlRegion.Visible=true;
					ddlBuildings.Visible=false;

					lblBuilding.Visible = false;
					lblRegion.Visible=true;
					break;
				case 3:
					ddlProject.Visible=true;
					ddlRegion.Visible=true;
					ddlBuildings.Visible=true;

					lblRegion.Visible=true;
					lblBuilding.Visible = true;
					break;
			}
			InitActiveFrame();
		}

		#endregion


		#region 初始化地图的回调函数

		private void InitActiveFrame()
		{
			// The same level value chooses which list's selection becomes the frame's query
			// parameter and the caption in lblAllotTypeName.
			int nControlType = int.Parse(rblnAllotTypeID.SelectedItem.Value);
			string strScript ="";

			switch(nControlType)
			{
				case 1:
				{
					int nProjectID = int.Parse(ddlProject.SelectedItem.Value);	
					
					RealtyProjectsDetail projectDetail = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
					// When no record is found the caption keeps whatever text it had before.
					if ( projectDetail !=null )
						lblAllotTypeName.Text =projectDetail.sProjectName;



					// All three cases build the same iframe markup and differ only in the query
					// parameter; project 12 gives src
					// '../../Sales/ParkingActiveX.aspx?nControlID=3&nProjectID=12'.
					strScript = "<IFRAME language='C#'" +
						" id='ActiveFrame'" +
						" style='BACKGROUND-COLOR: transparent'"+
						" name='left'"+
						" marginWidth='0' marginHeight='0'"+
						" src='../../Sales/ParkingActiveX.aspx?nControlID=3&nProjectID="+nProjectID.ToString()+"'"+
						" frameBorder='0'" +
						" width='100%'" +
						" scrolling='no'" +
						" height='100%' runat='server'></IFRAME>";
					
					break;
				}
				
				
				case 2:
				{
					int nRegionID = int.Parse(ddlRegion.SelectedItem.Value);

					// The caption joins project and region names with no separator between them.
					BuildingRegionsDetail buildingRegionDetail = new BuildingRegionsDB().GetBuildingRegionsInfo(nRegionID);
					if ( buildingRegionDetail !=null )
						lblAllotTypeName.Text = buildingRegionDetail.sProjectName+buildingRegionDetail.sRegionName;

					strScript = "<IFRAME language='C#'" +
						" id='ActiveFrame'" +
						" style='BACKGROUND-COLOR: transparent'"+
						" name='left'"+
						" marginWidth='0' marginHeight='0'"+
						" src='../../Sales/ParkingActiveX.aspx?nControlID=3&nRegionID="+nRegionID.ToString()+"'"+
						" frameBorder='0'" +
						" width='100%'" +
						" scrolling='no'" +
						" height='100%' runat='server'></IFRAME>";
					break;
				}

				case 3:
				{
					int nBuildingID = int.Parse(ddlBuildings.SelectedItem.Value);
					
					BuildingsDetail buildingDetail = new BuildingsDB().GetBuildingsInfo(nBuildingID);
					// The caption joins project, region and building names with no separator
					// between them.
					if ( buildingDetail !=null )
						lblAllotTypeName.Text = buildingDetail.sProjectName+buildingDetail.sRegionName+buildingDetail.sBuildingName;

					strScript = "<IFRAME language='C#'" +
						" id='ActiveFrame'" +
						" style='BACKGROUND-COLOR: transparent'"+
						" name='left'"+
						" marginWidth='0' marginHeight='0'"+
						" src='../../Sales/ParkingActiveX.aspx?nControlID=3&nBuildingID="+nBuildingID.ToString()+"'"+
						" frameBorder='0'" +
						" width='100%'" +
						" scrolling='no'" +
						" height='100%' runat='server'></IFRAME>";
					break;
				}
			}

			// For a level outside 1 to 3 the text stays empty, which clears any frame shown
			// before.
			lblActiveFrame.Text =strScript;
		}

		#endregion


		#region 提交数据
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Codes are parsed only after the page's validators pass; when validation fails
			// nothing is saved and no message is shown from this handler.
			if (Page.IsValid) // 如果内容合法
			{

				// 获取控制类型的数据
				int nEntityID =0;
				// nEntityID starts at 0 and keeps that value only if the level falls outside 1 to
				// 3.
				int nControlType = int.Parse(rblnAllotTypeID.SelectedItem.Value);
				string strScript ="";

				switch(nControlType)
				{
					case 1:
						nEntityID = int.Parse(ddlProject.SelectedItem.Value);
						// The frame markup is prepared here but is shown only after a successful
						// save.
						strScript = "<IFRAME language='C#'" +
							" id='ActiveFrame'" +
							" style='BACKGROUND-COLOR: transparent'"+
							" name='left'"+
							" marginWidth='0' marginHeight='0'"+
							" src='../../Sales/ParkingActiveX.aspx?nControlID=3&nProjectID="+nEntityID.ToString()+"'"+
							" frameBorder='0'" +
							" width='100%'" +
							" scrolling='no'" +
							" height='100%' runat='server'></IFRAME>";
					
						break;
				
				
					case 2:
						nEntityID = int.Parse( ddlRegion.SelectedItem.Value );
						strScript = "<IFRAME language='C#'" +
						" id='ActiveFrame'" +
							" style='BACKGROUND-COLOR: transparent'"+
							" name='left'"+
							" marginWidth='0' marginHeight='0'"+
							" src='../../Sales/ParkingActiveX.aspx?nControlID=3&nRegionID="+nEntityID.ToString()+"'"+
							" frameBorder='0'" +
							" width='100%'" +
							" scrolling='no'" +
							" height='100%' runat='server'></IFRAME>";
						break;


					case 3:
						nEntityID = int.Parse( ddlBuildings.SelectedItem.Value );
						strScript = "<IFRAME language='C#'" +
							" id='ActiveFrame'" +
							" style='BACKGROUND-COLOR: transparent'"+
							" name='left'"+
							" marginWidth='0' marginHeight='0'"+
							" src='../../Sales/ParkingActiveX.aspx?nControlID=3&nBuildingID="+nEntityID.ToString()+"'"+
							" frameBorder='0'" +
							" width='100%'" +
							" scrolling='no'" +
							" height='100%' runat='server'></IFRAME>";
						break;
				}
				
				// 其它数据
				string sPrefix = txtsPrefix.Text;
				int nStartCode = int.Parse(txtnStartCode.Text);
				int nEndCode = int.Parse(txtnEndCode.Text);
                OperatorDetail operatorInfo = new OperatorDetail();
                // Operator details come entirely from the session; the project id here is the
                // session's, not the one chosen on the page.
                operatorInfo.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
                operatorInfo.nOperatorID = int.Parse(Session["nUserID"].ToString());
                operatorInfo.nProjectID = int.Parse(Session["nProjectID"].ToString());
                operatorInfo.sOperatorCode = Session["sOperatorCode"].ToString();
                // Only the date part of the current time is recorded.
                operatorInfo.dtOperatorDate = System.DateTime.Now.Date;



				
				
				
				
				// 测试数据
				TraceDebug.nWriteLog( 3,"项目设置(生成车位页面层)","ibtSave_Click()@@@@@@@@@@@@@","***************************Start" );
				// Logs the exact arguments passed to the create call, to help trace a failed save.
				TraceDebug.nWriteLog( 3,"项目设置(生成车位页面层)","Update()入口参数","nEntityID="+nEntityID.ToString()+";nEntityType="+nControlType.ToString()+";sPrefix="+sPrefix+";nStartCode="+nStartCode.ToString()+";nEndCode"+nEndCode.ToString() );

				// 执行数据库操作
				int nReturnResult; 
				try
				{
					// nControlType is passed as the entity type, so nEntityID is read as a
					// project, region or building id according to it.
					nReturnResult = new ParkingMng().nAutoCreateParking( nEntityID, nControlType, sPrefix, nStartCode, nEndCode, operatorInfo);
				}
				catch
				{
					// Any exception becomes the fixed code -31602, which then goes through the
					// same error-table lookup as codes returned by the create call.
					nReturnResult =-31602;
				}
				
				// 测试数据
				TraceDebug.nWriteLog( 0,"项目设置(生成车位页面层)","UpdateH()@@@@@@@@@@@@@返回参数:nReturnResult=",nReturnResult.ToString());
				TraceDebug.nWriteLog( 3,"项目设置(生成车位页面层)","ibtSave_Click()@@@@@@@@@@@@@","***************************End" );
				
				// Zero means success; every other value is treated as an error code.
				if ( nReturnResult == 0)
				{
					string strJscript =  "<script language= javascript>alert('操作数据库成功');</script>";
					// Writing during the click event puts the alert script into the response ahead
					// of the rendered page markup.
					Response.Write( strJscript );
					
						//初始化车位
						lblActiveFrame.Text = strScript;
				}
				else
				{
					ErrorInformationsDB errorResource = new ErrorInformationsDB();
					ErrorInformationsDetail errorDetail = errorResource.GetErrorInformationsInfo(nReturnResult);
					// The description found for the returned code is placed inside the alert text.
					string strJscript =  "<script language= javascript>alert('操作数据库错误："+errorDetail.sErrorDescription+"');</script>";
					Response.Write( strJscript );
				}
			}
		}
		#endregion


	}
}
