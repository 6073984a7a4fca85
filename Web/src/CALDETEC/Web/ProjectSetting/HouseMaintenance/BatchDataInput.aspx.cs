/*
 * Lets a user pick a product type and a project, then opens the matching batch-entry page inside
 * frames. The company ID is fixed in OnInit, before Load, and stored in txtCompanyID; every data
 * lookup reads it back from there. For type 11 the page lists regions and their buildings, so the
 * user can tick buildings and send their IDs to BatchDataInputMain.aspx. For types 1 and 2 it
 * hides that list and loads a sales page into the active frame instead. Frames are IFRAME markup
 * assigned to two labels, and each change of type or project regenerates them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.ProjectSetting.HouseMaintenance
{
	/// <summary>
	/// BatchDataInput：系统设置-批量数据录入页面
	/// </summary>
	public class BatchDataInput :PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div3;
		/// <summary>
		/// txtCompanyID holds the company ID chosen in GetAndSetParameter; ddlProjectBind parses
		/// it, so it must be set before any project binding.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtCompanyID;
        /// <summary>
        /// lblActiveFrame and lblMainFrame hold raw IFRAME markup built by InitActiveFrame,
        /// InitMianFrame and btnChecked_Click, rendered as HTML.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblActiveFrame;
        protected System.Web.UI.WebControls.Label lblMainFrame;
		protected System.Web.UI.WebControls.DataGrid dgdBuilding;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div4;
		protected System.Web.UI.WebControls.CheckBox chkSelectAll;
		protected System.Web.UI.WebControls.ImageButton btnChecked;
		protected System.Web.UI.WebControls.DropDownList ddlSelectType;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// On first load the type list is reset and the project list bound; postbacks keep the
			// controls' state and react only through the change handlers.
			if (!this.Page.IsPostBack)ddlSelectTypeInit();
		}

        #region Web 窗体设计器生成的代码

        override protected void OnInit(EventArgs e)
        {

            // Handlers are wired first, then the base page initialises, CALDETEC_PageInit runs,
            // and only then is the company ID read, so txtCompanyID is filled on every request
            // before Page_Load or any change handler uses it.
            InitializeComponent();
            base.OnInit(e);
            //1.2公共方法---得到用户权限(页面，企业)
            base.CALDETEC_PageInit(this);
            //得到企业编号
			GetAndSetParameter();
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
            this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            this.btnChecked.Click += new System.Web.UI.ImageClickEventHandler(this.btnChecked_Click);
            this.ddlSelectType.SelectedIndexChanged += new System.EventHandler(this.ddlSelectType_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        #region "用户定义过程"
		/// <summary>
		/// 取得并设置页面的相关参数
		/// 寓意：公司编号
		/// </summary>
		private void GetAndSetParameter()
		{
			int nCompanyID; 
			// The query-string company ID is taken only when it equals the session value, so the
			// result always equals Session["nCompanyID"]; a missing session entry makes ToString
			// throw.
			if (Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].ToString()==Session["nCompanyID"].ToString()) nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			this.txtCompanyID.Text = nCompanyID.ToString();
		}
		/// <summary>
		/// Function: Page加载事件---(营销--远期コントロール)探し方と設定
		/// </summary>
        private void ddlSelectTypeInit()
        {
            // The first item is selected and type 11 is passed directly, not read from that item's
            // value.
            this.ddlSelectType.Items[0].Selected=true;
            this.frmPageInit(11);
        }
        /// <summary>
        /// Function: page加载事件:页面(Frame)初始化设置
        /// 流程：1.判断设计按钮Visible属性。2.设置设计按钮Visible属性。
        /// </summary>
        private void frmPageInit(int nSelectType)
        {
            // Types 11, 1 and 2 rebind the project list for that type; any other value leaves the
            // project list and frames as they are.
            switch (nSelectType)
            {
                case 11: //楼盘字线楼座与楼栋
                    this.ddlProjectBind(11);
                    break;
                case 1: //楼盘项号与楼盘间
                    this.ddlProjectBind(1);
                    break;
                case 2: //楼盘项号与停车场
                    this.ddlProjectBind(2);
                    break;
            }
        }
		/// <summary>
		/// Function: 小区下拉菜单
		/// 描写楼房列表
		/// </summary>
        private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			// The selected region's value is parsed as its ID; the "-1" placeholder appears only
			// in a disabled list.
			int nRegionID = int.Parse(this.ddlRegion.SelectedItem.Value);
			dgdBuildingBind(nRegionID);
		}
		/// <summary>
		/// Function: 楼盘项目列表的选中事件
		/// 描写小区下拉框 和 用于Frame初始化
		/// </summary>
        private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Mirrors the switch in ddlProjectBind for a project list that is already bound, so
            // both switches must change together.
            int nSelectType = int.Parse(this.ddlSelectType.SelectedItem.Value);
            string strUrl = "";
            switch (nSelectType)
            {
                case 11: //楼盘字线楼座与楼栋
			        //Frame设置
					InitActiveFrame("0");
					InitMianFrame();	
					//得到小区列表---小区下拉菜单
					this.ddlRegionBind(int.Parse(this.ddlProject.SelectedItem.Value));
					this.ddlRegion.Visible = true;
					this.dgdBuilding.Visible = true;
					this.chkSelectAll.Visible = true;
					this.btnChecked.Visible = true;
                    break;
                case 1: //楼盘项号与楼盘间
                    // Type 1 loads ActiveX.aspx with nControlID=11 and the project into the active
                    // frame and hides the building selectors; project 5 gives
                    // "../../Sales/ActiveX.aspx?nControlID=11&nProjectID=5".
                    strUrl = "../../Sales/ActiveX.aspx?nControlID=11" + "&nProjectID=" + this.ddlProject.SelectedItem.Value;
			        //Frame设置
			        this.InitActiveFrame(strUrl);
			        InitMianFrame();	
				    this.ddlRegion.Visible = false;
					this.chkSelectAll.Visible = false;
					this.btnChecked.Visible = false;
				    this.dgdBuilding.Visible = false;
			        break;
                case 2: //楼盘项号与停车场
                    // Type 2 loads ParkingActiveX.aspx with nControlID=3 in the same way and hides
                    // the same selectors.
                    strUrl = "../../Sales/ParkingActiveX.aspx?nControlID=3" + "&nProjectID=" + this.ddlProject.SelectedItem.Value;
                    //Frame设置
                    this.InitActiveFrame(strUrl);
		            InitMianFrame();
        		    this.ddlRegion.Visible = false;
					this.dgdBuilding.Visible = false;
					this.chkSelectAll.Visible = false;
					this.btnChecked.Visible = false;
                    break;
                default:
                    break;
            }
		}
		/// <summary>
		/// Function: 楼盘项目下拉列表的绑定--只用来初始化第一页的列表
		/// 描写1.读取小区列表和第一选项的楼栋列表 2.Frame初始化
		/// </summary>
	    private void ddlProjectBind(int nSelectType)
        {
	        int nCompanyID = int.Parse(this.txtCompanyID.Text);
	        //调用DB类：RealtyProjectsClass
			string[] createColumn = new string[] {"nProjectID", "sProjectName"};
			string[] parameters = new string[] {"nCompanyID"};
			// Conditions pair by position with parameter names, so company 7 gives nCompanyID with
			// "=7", limiting projects to that company.
			string[] conditions = new string[] {"=" + nCompanyID};       
            CALDETEC.Common.Data.RealtyProjectsDetail[] details = new CALDETEC.DataAccess.RealtyProjectsDB().GetRealtyProjectsInfo(createColumn, parameters, conditions);
            // The detail array becomes a DataTable so its column names can serve as DataValueField
            // and DataTextField.
            DataTable dTbl = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(details, typeof(CALDETEC.Common.Data.RealtyProjectsDetail));	
			int rowCounts = dTbl.Rows.Count;
			if (rowCounts > 0)
			{
				this.ddlProject.DataValueField = "nProjectID";
				this.ddlProject.DataTextField = "sProjectName";
				this.ddlProject.DataSource = dTbl;
				this.ddlProject.DataBind();
				string strUrl = "";
                // After DataBind the first project is selected, so the frames and region list are
                // built for it.
                switch (nSelectType)
                {
                    case 11: //楼盘字线楼座与楼栋
		                //Frame设置
				        this.InitActiveFrame("0");
				        InitMianFrame();	
				        //得到小区列表---小区下拉菜单
				        this.ddlRegionBind(int.Parse(this.ddlProject.SelectedItem.Value));
				        this.ddlRegion.Visible = true;
						this.dgdBuilding.Visible = true;
						this.chkSelectAll.Visible = true;
						this.btnChecked.Visible = true;
                        break;
                    case 1: //楼盘项号与楼盘间
                        strUrl = "../../Sales/ActiveX.aspx?nControlID=11" + "&nProjectID=" + this.ddlProject.SelectedItem.Value;
				        //Frame设置
				        this.InitActiveFrame(strUrl);
				        InitMianFrame();	
					    this.ddlRegion.Visible = false;
						this.chkSelectAll.Visible = false;
						this.btnChecked.Visible = false;
						this.dgdBuilding.Visible = false;
				        break;
                    case 2: //楼盘项号与停车场
                        strUrl = "../../Sales/ParkingActiveX.aspx?nControlID=3" + "&nProjectID=" + this.ddlProject.SelectedItem.Value;
                        //Frame设置
                        this.InitActiveFrame(strUrl);
		                InitMianFrame();
        				this.ddlRegion.Visible = false;
						this.dgdBuilding.Visible = false;
						this.chkSelectAll.Visible = false;
						this.btnChecked.Visible = false;
                        break;
                    default:
                        break;
                }
			}
			else
			{
                // With no projects the list shows a single disabled placeholder with value "-1",
                // and no frames or regions are built.
                this.ddlProject.Items.Clear();
                this.ddlProject.Items.Add("没有项目");
                this.ddlProject.Items[0].Value = "-1";
                this.ddlProject.Enabled = false;
			}
        }
		/// <summary>
		/// Function: 小区下拉菜单---小区下拉菜单的绑定
		/// 描写1.调用DB方法取得小区列表。2.小区下拉菜单绑定。3.楼栋选项列表(datagrid)绑定。
		/// </summary>
		/// <param name="nProjectID">寓意：楼盘项目编号</param>
        private void ddlRegionBind(int nProjectID)
        {
	        //调用DB类：BuildingRegionsClass
			string[] createColumn = new string[]{"nRegionID", "sRegionName"};
			string[] parameters = new string[]{"nProjectID"};
			// Regions are filtered the same way, by nProjectID.
			string[] conditions = new string[]{"=" + nProjectID.ToString()};         
			CALDETEC.Common.Data.BuildingRegionsDetail[] details = new CALDETEC.DataAccess.BuildingRegionsDB().GetBuildingRegionsInfo(createColumn, parameters, conditions);
	        DataTable dTbl = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(details, typeof(CALDETEC.Common.Data.BuildingRegionsDetail));	
			int rowCounts = dTbl.Rows.Count;
			if ( rowCounts > 0)
			{
				//小区下拉菜单
				this.ddlRegion.DataValueField = "nRegionID";
				this.ddlRegion.DataTextField = "sRegionName";
				this.ddlRegion.DataSource = dTbl;
				this.ddlRegion.DataBind();
				this.ddlRegion.Enabled = true;
				//小区下拉菜单的第一选项中的楼栋绑定
				this.dgdBuildingBind(int.Parse(this.ddlRegion.SelectedItem.Value));
			}
			else
			{
			    // With no regions the dropdown is disabled with a "-1" placeholder, and the grid
			    // is cleared by binding an empty table.
			    this.ddlRegion.Items.Clear();
			    this.ddlRegion.Items.Add("没有小区");
			    this.ddlRegion.Items[0].Value = "-1";
			    this.ddlRegion.Enabled = false;
			    this.dgdBuilding.DataSource = new DataTable();
			    this.dgdBuilding.DataBind();
			}
        }
		/// <summary>
		/// Function: 楼栋下拉菜单---楼栋选项列表(datagrid)绑定
		/// 描写读取楼栋列表；DataGrid各类控制与绑定
		/// </summary>
		/// <param name="nRegionID">寓意：小区编号</param>
        private void dgdBuildingBind(int nRegionID)
        {
			//调用DB类：BuildingsClass
			string[] createColumn = new string[]{"nBuildingID", "sBuildingName"};
			string[] parameters = new string[]{"nRegionID"};
			string[] conditions = new string[]{"=" + nRegionID.ToString()};         
			CALDETEC.Common.Data.BuildingsDetail[] details = new CALDETEC.DataAccess.BuildingsDB().GetBuildingsInfo(createColumn, parameters, conditions);
			DataTable dTbl = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(details, typeof(CALDETEC.Common.Data.BuildingsDetail));	
			int rowCounts = dTbl.Rows.Count;
			//计算数据的总页数与当前页
			int nPageCounts,nPageSize;
			nPageSize = dgdBuilding.PageSize;
			// The page count is the ceiling of rows over page size: 23 rows with page size 10
			// gives 23 % 10 = 3, so 2 + 1 = 3 pages. Zero rows give 0 pages, which forces the
			// index back to 0. A PageSize of zero would make the modulo throw.
			if (rowCounts % nPageSize == 0) nPageCounts = rowCounts/nPageSize ;
			else nPageCounts = (rowCounts/nPageSize)+1;
			// Resetting an out-of-range page index before DataBind keeps the DataGrid from
			// rejecting a CurrentPageIndex past the new data, for example after switching to a
			// region with fewer buildings.
			if(nPageCounts<=dgdBuilding.CurrentPageIndex || dgdBuilding.CurrentPageIndex<0 ) dgdBuilding.CurrentPageIndex=0; //0标识：第一页		
			// The selected index is checked against the total row count, not against the rows on
			// the current page.
			if(dgdBuilding.SelectedIndex<0 || dgdBuilding.SelectedIndex>=rowCounts) dgdBuilding.SelectedIndex=0; //SelectedIndex下标从0开始
            //绑定DataGrid
            dgdBuilding.DataSource = dTbl;
            dgdBuilding.DataBind();
            this.dgdBuilding.Visible = true;
        }
		/// <summary>
		/// Function: Frame外观设置
		/// 描写：动态来设置Frame显示页面
		/// </summary>
		private void InitActiveFrame(string strUrl)
		{
			// "0" stands for an empty frame; any other value becomes the src of an IFRAME.
			if (strUrl == "0")this.lblActiveFrame.Text = "";
			else
			{
				string sFrameHtml =  "<IFRAME language='C#' id='ActiveFrame' style='BACKGROUND-COLOR: transparent' name='left' marginWidth='0' marginHeight='0' src='" +
					strUrl + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				this.lblActiveFrame.Text = sFrameHtml;
			}
		}
		private void InitMianFrame()
		{
			// Type 11 with project 5, for example, gives the src
			// "BatchDataInputMain.aspx?nProductType=11&nProjectID=5".
			int nSelectType = int.Parse(this.ddlSelectType.SelectedItem.Value);
			string sFrameHtml =  "<IFRAME language='C#' id='MainFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='BatchDataInputMain.aspx?" +
				"nProductType="+ nSelectType + "&nProjectID="+this.ddlProject.SelectedItem.Value+
				"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			this.lblMainFrame.Text = sFrameHtml;
		}
        #endregion
		#region "WEB事件"
		/// <summary>
		/// Function: 全选按钮
		/// </summary>
		private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
        {
			// Only the rows on the current grid page change; each row's template must hold a
			// CheckBox with ID chkData, or setting Checked throws.
			if(chkSelectAll.Checked)//全选
			{
				foreach (DataGridItem myItem in dgdBuilding.Items)
					((CheckBox)myItem.FindControl("chkData")).Checked = true;
			}
			else //全不选
			{
				foreach (DataGridItem myItem in dgdBuilding.Items)
					((CheckBox)myItem.FindControl("chkData")).Checked = false;
			}
		}
		/// <summary>
		/// Function: 确定按钮
		/// 描写：对选择的楼栋进行再处理操作
		/// </summary>
        private void btnChecked_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
			string sBuildIDSerial = "";
			string strUrl = "";
			int nProductType = int.Parse(this.ddlSelectType.SelectedItem.Value);
			foreach(System.Web.UI.WebControls.DataGridItem myItem in dgdBuilding.Items)
			{
				// Cell 1 of each ticked row supplies the building ID, joined with a trailing comma
				// that is then removed, so buildings 3 and 8 give "3,8," and then "3,8".
				if ( ((CheckBox)myItem.FindControl("chkData")).Checked )
					sBuildIDSerial = sBuildIDSerial + myItem.Cells[1].Text  + "," ;
			}
			// Any ticked row adds at least two characters (an ID and a comma), so this check
			// separates "none ticked" from at least one.
			if(sBuildIDSerial.Length>1)
			{
				sBuildIDSerial = sBuildIDSerial.Substring(0,sBuildIDSerial.Length-1);
				// The building IDs go to BatchDataInputMain.aspx as sProductIDSerial with the
				// current type, and the generated frame replaces the main frame's markup.
				strUrl = strUrl + "BatchDataInputMain.aspx?"+"sProductIDSerial="+sBuildIDSerial+"&nProductType="+nProductType;
				string sFrameHtml =  "<IFRAME language='C#' id='ActiveFrame' style='BACKGROUND-COLOR: transparent' name='left' marginWidth='0' marginHeight='0' src='" +
					strUrl + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				this.lblMainFrame.Text = sFrameHtml;
			}
			else 
			{
				// With nothing ticked, an alert script is written straight into the response and
				// both frames stay unchanged.
				string sErrorDesc = "<script language= javascript>alert('操作错误：请选择要大楼！');</script>";
				Response.Write(sErrorDesc);
			}
		}
		/// <summary>
		/// Function: 类型下拉框
		/// 描写：楼栋字线楼座,房间项号住户电话,项号停车场
		/// </summary>
        private void ddlSelectType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			// A type change rebinds the project list and rebuilds both frames for the newly
			// selected type.
			this.frmPageInit(int.Parse(this.ddlSelectType.SelectedItem.Value));
        }
		#endregion
	}
}
