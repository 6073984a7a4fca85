/*
 * Lets a user pick a company's project, region and building through three cascading drop-down
 * lists, then bulk-generate that building's rooms by calling HousesDB.nAutoCreateHouse. Unit and
 * room numbers are described either as integer ranges or as a character code; floors are always an
 * integer range. The company ID comes from the query string or the session and is kept in
 * txtCompanyID, so postbacks and the reset redirect reuse it. Before generating, btnSave_Click
 * asks nHouseCheck whether the building already has rooms. If it does, the page swaps Save/Reset
 * for a confirmation panel, and btnChecked_Click then calls nHouseCheck with argument 2.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.Web.Toolkit;
using CALDETEC.Common;

namespace CALDETEC.Web
{
    public class HouseAutoCreate : PageBase
    {
        /// <summary>
        /// Visible only while the existing-rooms confirmation is pending; btnSave_Click shows it,
        /// and btnCancel_Click or a zero result in btnChecked_Click hides it.
        /// </summary>
        protected System.Web.UI.WebControls.Panel PanelUC;
        protected System.Web.UI.WebControls.DropDownList ddlProject;
        /// <summary>
        /// Carries the company ID between requests: Page_Load rewrites it on every request, and
        /// ddlProjectBind and btnReset_Click read it back.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtCompanyID;
        protected System.Web.UI.WebControls.DropDownList ddlRegion;
        protected System.Web.UI.WebControls.DropDownList ddlBuildings;
        /// <summary>
        /// Supplies the separator passed to nAutoCreateHouse as sIntervalChar.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlIntervalChar;
        protected System.Web.UI.WebControls.RadioButton rbtUnitChar;
        protected System.Web.UI.WebControls.TextBox txtUnitCodeStr;
        protected System.Web.UI.WebControls.RadioButton rbtUnitInt;
        protected System.Web.UI.WebControls.TextBox txtUnitNumBegin;
        protected System.Web.UI.WebControls.TextBox txtUnitNumEnd;
        protected System.Web.UI.WebControls.TextBox txtFloorNumBegin;
        protected System.Web.UI.WebControls.TextBox txtFloorNumEnd;
        protected System.Web.UI.WebControls.RadioButton rbtHouseNoChar;
        protected System.Web.UI.WebControls.TextBox txtHouseCodeStr;
        protected System.Web.UI.WebControls.RadioButton rbtHouseNoInt;
        protected System.Web.UI.WebControls.TextBox txtHouseNumBegin;
        protected System.Web.UI.WebControls.TextBox txtHouseNumEnd;
        protected System.Web.UI.WebControls.CompareValidator cpvUnit;
        protected System.Web.UI.WebControls.CompareValidator cpvFloor;
        protected System.Web.UI.WebControls.CompareValidator cpvHouse;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvUnitCodeStr;
        protected System.Web.UI.WebControls.RangeValidator rgvUnitNumBegin;
        protected System.Web.UI.WebControls.RangeValidator rgvUnitNumEnd;
        protected System.Web.UI.WebControls.RangeValidator RangeValidatorFloorNumEnd;
        protected System.Web.UI.WebControls.RangeValidator rgvFloorNUmBegin;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvHouseCodeStr;
        protected System.Web.UI.WebControls.RangeValidator rgvHouseNumBegin;
        protected System.Web.UI.WebControls.RangeValidator rgvHouseNumEnd;
        protected System.Web.UI.WebControls.ValidationSummary vdsAutoCreateHouse;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected System.Web.UI.WebControls.ImageButton btnReset;
        protected System.Web.UI.WebControls.ImageButton btnSave;
        protected System.Web.UI.WebControls.ImageButton btnCancel;
        protected System.Web.UI.WebControls.ImageButton btnChecked;
        protected System.Web.UI.WebControls.Label lblInsertError;
    
    
        /// <summary>
        /// The nCompanyID query-string parameter takes precedence over the session value, and
        /// whichever is used must hold integer text because int.Parse throws otherwise. Binding and
        /// FormInit run only on the first request, so on postbacks the user's selections and the
        /// states set by the radio handlers come back from view state instead of being reset.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            int nCompanyID;
        
            // 在此处放置用户代码以初始化页面
            if (Request.Params["nCompanyID"] != null)
                nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
            else
                nCompanyID=int.Parse(Session["nCompanyID"].ToString());

            this.txtCompanyID.Text=nCompanyID.ToString();
            if (!Page.IsPostBack)
            {
                if (new CheckData().IfStrToInt(this.txtCompanyID.Text))
                    ddlProjectBind(int.Parse(this.txtCompanyID.Text));
                FormInit();
            }
        }

        /// <summary>
        /// Wires the event handlers, including Load, before base.OnInit raises Init;
        /// CALDETEC_PageInit runs only after the base initialization.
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
            this.rbtUnitChar.CheckedChanged += new System.EventHandler(this.rbtUnitChar_CheckedChanged);
            this.rbtUnitInt.CheckedChanged += new System.EventHandler(this.rbtUnitInt_CheckedChanged);
            this.rbtHouseNoChar.CheckedChanged += new System.EventHandler(this.rbtHouseNoChar_CheckedChanged);
            this.rbtHouseNoInt.CheckedChanged += new System.EventHandler(this.rbtnHouseNoInt_CheckedChanged);
            this.btnSave.Click += new System.Web.UI.ImageClickEventHandler(this.btnSave_Click);
            this.btnReset.Click += new System.Web.UI.ImageClickEventHandler(this.btnReset_Click);
            this.btnChecked.Click += new System.Web.UI.ImageClickEventHandler(this.btnChecked_Click);
            this.btnCancel.Click += new System.Web.UI.ImageClickEventHandler(this.btnCancel_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        #region 数据列表框(ddlProject/ddlRegion/ddlBuildings)绑定方法
        //数据列表框(ddlProject)绑定
        private void ddlProjectBind(int nCompanyID)
        {
            // The query is described by parallel arrays: the columns to fetch, the filter column,
            // and an operator-plus-value string. For company 12, for example, strValues[0] is
            // "=12". The rows are converted into a DataTable so the list can data-bind to
            // nProjectID and sProjectName.
            string[] strColumns = new string[2];
            string[] strOperators = new string[1];
            string[] strValues = new string[1];

            strColumns[0] = "nProjectID";
            strColumns[1] = "sProjectName";

            strOperators[0] = "nCompanyID";
            strValues[0] = "=" + nCompanyID.ToString();

            RealtyProjectsDetail[] realtyprojects = new RealtyProjectsDB().GetRealtyProjectsInfo(strColumns, strOperators, strValues);
            DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(realtyprojects, typeof(RealtyProjectsDetail));
            if (dt.Rows.Count > 0)
            {
                this.ddlProject.DataValueField = "nProjectID";
                this.ddlProject.DataTextField = "sProjectName";
                this.ddlProject.DataSource = dt;
                this.ddlProject.DataBind();
                this.ddlProject.Enabled = true;

                // Right after DataBind the selected item is the first row, so the cascade fills
                // regions, and through them buildings, for the first project.
                ddlRegionBind(int.Parse(this.ddlProject.SelectedItem.Value));
            }
            else
            {
                //没有项目的情况
                this.ddlProject.Items.Clear();
                // With no projects, all three lists get a single disabled placeholder item whose
                // value is "-1". That is the same value btnSave_Click uses as its default for
                // nBuildingID.
                this.ddlProject.Items.Add("没有项目");
                this.ddlProject.Items[0].Value="-1";
                this.ddlProject.Enabled = false;

                this.ddlRegion.Items.Clear();
                this.ddlRegion.Items.Add("没有小区");
                this.ddlRegion.Items[0].Value="-1";
                this.ddlRegion.Enabled = false;

                this.ddlBuildings.Items.Clear();
                this.ddlBuildings.Items.Add("没有小区");
                this.ddlBuildings.Items[0].Value="-1";
                this.ddlBuildings.Enabled = false;
            }

            // Makes sure SelectedItem is non-null for the event handlers and btnSave_Click, which
            // read SelectedItem.Value without checking it.
            if (this.ddlProject.SelectedIndex == -1)
                this.ddlProject.SelectedIndex = 0;	
        }

        //数据列表框(ddlRegion)绑定
        private void ddlRegionBind(int nProjectID)
        {
            // Same query pattern as ddlProjectBind, filtered on nProjectID; a non-empty result
            // cascades on into ddlBuildingBind.
            string[] strColumns = new string[2];
            string[] strOperators = new string[1];
            string[] strValues = new string[1];

            strColumns[0] = "nRegionID";
            strColumns[1] = "sRegionName";

            strOperators[0] = "nProjectID";
            strValues[0] = "=" + nProjectID.ToString();

            BuildingRegionsDetail[] buildingregions = new BuildingRegionsDB().GetBuildingRegionsInfo(strColumns, strOperators, strValues);
            DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(buildingregions, typeof(BuildingRegionsDetail));
            if (dt.Rows.Count > 0)
            {
                this.ddlRegion.DataValueField = "nRegionID";
                this.ddlRegion.DataTextField = "sRegionName";
                this.ddlRegion.DataSource = dt;
                this.ddlRegion.DataBind();
                this.ddlRegion.Enabled = true;

                // Rebinds buildings for the first region, so a change of project never leaves
                // buildings from the old region in the list.
                ddlBuildingBind(int.Parse(this.ddlRegion.SelectedItem.Value));
            }
            else
            {
                // With no regions, both the region list and the building list fall back to
                // disabled "-1" placeholders.
                this.ddlRegion.Items.Clear();
                this.ddlRegion.Items.Add("没有小区");
                this.ddlRegion.Items[0].Value="-1";
                this.ddlRegion.Enabled = false;

                this.ddlBuildings.Items.Clear();
                this.ddlBuildings.Items.Add("没有大楼");
                this.ddlBuildings.Items[0].Value="-1";
                this.ddlBuildings.Enabled = false;
            }

            if (this.ddlRegion.SelectedIndex == -1)
                this.ddlRegion.SelectedIndex = 0;	
        }

        //数据列表框(ddlBuilding)绑定
        private void ddlBuildingBind(int nRegionID)
        {
            // Last link of the cascade: filters buildings on nRegionID and triggers no further
            // binding.
            string[] strColumns = new string[2];
            string[] strOperators = new string[1];
            string[] strValues = new string[1];

            strColumns[0] = "nBuildingID";
            strColumns[1] = "sBuildingName";

            strOperators[0] = "nRegionID";
            strValues[0] = "=" + nRegionID.ToString();

            BuildingsDetail[] buildings = new BuildingsDB().GetBuildingsInfo(strColumns, strOperators, strValues);
            DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(buildings, typeof(BuildingsDetail));
            if (dt.Rows.Count > 0)
            {
                this.ddlBuildings.DataValueField = "nBuildingID";
                this.ddlBuildings.DataTextField = "sBuildingName";
                this.ddlBuildings.DataSource = dt;
                this.ddlBuildings.DataBind();
                this.ddlBuildings.Enabled = true;
            }
            else
            {
                this.ddlBuildings.Items.Clear();
                this.ddlBuildings.Items.Add("没有大楼");
                this.ddlBuildings.Items[0].Value="-1";
                this.ddlBuildings.Enabled = false;
            }
        }
        #endregion

        #region 窗体初始化方法FormInit
        /// <summary>
        /// The integer-range mode is the initial state, so both character-code boxes start disabled
        /// and hold placeholder text. btnSave_Click recognises that exact text and sends an empty
        /// string instead.
        /// </summary>
        private void FormInit()
        {
            this.txtUnitCodeStr.Text="字符型单元号";
            this.txtUnitCodeStr.Enabled=false;

            this.txtHouseCodeStr.Text="字符型房间号";
            this.txtHouseCodeStr.Enabled=false;
        }
        #endregion

        #region 数据列表框(ddlProject)事件
        private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only an integer item value triggers a rebind; rebinding the regions also rebinds the
            // buildings through ddlRegionBind.
            if (new CheckData().IfStrToInt(this.ddlProject.SelectedItem.Value))
                ddlRegionBind(int.Parse(this.ddlProject.SelectedItem.Value));	
        }
        #endregion

        #region 数据列表框(ddlRegion)事件
        private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
        {                
            if (new CheckData().IfStrToInt(this.ddlRegion.SelectedItem.Value))
                ddlBuildingBind(int.Parse(this.ddlRegion.SelectedItem.Value));
        }
        #endregion

        #region 单元号单选按扭事件
        /// <summary>
        /// Switches unit numbering to a character code. The code box is cleared for input, and the
        /// range boxes get non-numeric placeholder text, so in btnSave_Click IfStrToInt fails and
        /// nUnitNumBegin and nUnitNumEnd stay -1. The range and compare validators are turned off
        /// so that this placeholder text does not fail validation.
        /// </summary>
        private void rbtUnitChar_CheckedChanged(object sender, System.EventArgs e)
        {
            rbtUnitChar.Checked=true;
            this.rbtUnitInt.Checked=false;
            this.txtUnitCodeStr.Text="";
            this.txtUnitCodeStr.Enabled=true;
            this.txtUnitNumBegin.Text="起始单元号";
            this.txtUnitNumBegin.Enabled=false;
            this.txtUnitNumEnd.Text="结束单元号";
            this.txtUnitNumEnd.Enabled=false;
            this.rgvUnitNumBegin.Enabled=false;
            this.rgvUnitNumEnd.Enabled=false;
            this.cpvUnit.Enabled=false;
        }
        /// <summary>
        /// Switches unit numbering to an integer range with default values 1 and 2, and re-enables
        /// the range and compare validators. The code box gets its placeholder back, which
        /// btnSave_Click turns into an empty sUnitCodeStr.
        /// </summary>
        private void rbtUnitInt_CheckedChanged(object sender, System.EventArgs e)
        {
            rbtUnitChar.Checked=false;
            this.rbtUnitInt.Checked=true;
            this.txtUnitCodeStr.Text="字符型单元号";
            this.txtUnitCodeStr.Enabled=false;
            this.txtUnitNumBegin.Text="1";
            this.txtUnitNumBegin.Enabled=true;
            this.txtUnitNumEnd.Text="2";
            this.txtUnitNumEnd.Enabled=true;
            this.rfvUnitCodeStr.Enabled=false;
            this.rgvUnitNumBegin.Enabled=true;
            this.rgvUnitNumEnd.Enabled=true;
            this.cpvUnit.Enabled=true;
        }
        #endregion

        #region 房间号单选按扭事件
        /// <summary>
        /// Room-number counterpart of rbtUnitChar_CheckedChanged. The non-numeric placeholders
        /// leave nHouseNumBegin and nHouseNumEnd at -1 when saving.
        /// </summary>
        private void rbtHouseNoChar_CheckedChanged(object sender, System.EventArgs e)
        {
            rbtHouseNoChar.Checked=true;
            this.rbtHouseNoInt.Checked=false;
            this.txtHouseCodeStr.Text="";
            this.txtHouseCodeStr.Enabled=true;
            this.txtHouseNumBegin.Text="起始房间号";
            this.txtHouseNumBegin.Enabled=false;
            this.txtHouseNumEnd.Text="结束房间号";
            this.txtHouseNumEnd.Enabled=false;
            this.rgvHouseNumBegin.Enabled=false;
            this.rgvHouseNumEnd.Enabled=false;
            this.cpvHouse.Enabled=false;
        }
        /// <summary>
        /// Room-number counterpart of rbtUnitInt_CheckedChanged, with defaults 1 and 2. It writes
        /// the room-code placeholder, which btnSave_Click maps back to an empty sHouseCodeStr.
        /// </summary>
        private void rbtnHouseNoInt_CheckedChanged(object sender, System.EventArgs e)
        {
            rbtHouseNoChar.Checked=false;
            this.rbtHouseNoInt.Checked=true;
            this.txtHouseCodeStr.Text="字符型房间号";
            this.txtHouseCodeStr.Enabled=true;
            this.txtHouseNumBegin.Text="1";
            this.txtHouseNumBegin.Enabled=true;
            this.txtHouseNumEnd.Text="2";
            this.txtHouseNumEnd.Enabled=true;
            this.rfvHouseCodeStr.Enabled=false;
            this.rgvHouseNumBegin.Enabled=true;
            this.rgvHouseNumEnd.Enabled=true;
            this.cpvHouse.Enabled=true;
        }
        #endregion

        #region 重写按扭事件
        private void btnReset_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Redirecting with the company ID in the query string makes the next request a fresh,
            // non-postback load: Page_Load takes the ID from the URL, rebinds all three lists and
            // reruns FormInit.
            Response.Redirect("HouseAutoCreate.aspx?nCompanyID=" + txtCompanyID.Text);
        }
        #endregion

        #region 保存按扭事件
        private void btnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Every numeric parameter defaults to -1 and is overwritten only when its text parses
            // as an integer. For example, in character-unit mode txtUnitNumBegin holds "起始单元号",
            // IfStrToInt fails, and nUnitNumBegin is sent as -1.
            int nBuildingID= -1;
            int nUnitNumBegin= -1;
            int nUnitNumEnd= -1;
            int nFloorNumBegin= -1;
            int nFloorNumEnd= -1;
            int nHouseNumBegin= -1;
            int nHouseNumEnd= -1;
            string sHouseCodeStr="";
            string sIntervalChar;
            string sUnitCodeStr;
            // The value 1 is sent in nOperateType to mark this call as a batch-generation
            // operation.
            int nOperateType=1;	//批量生成操作

            if (new CheckData().IfStrToInt(this.ddlBuildings.SelectedItem.Value))
                nBuildingID = int.Parse(this.ddlBuildings.SelectedItem.Value);

            if (new CheckData().IfStrToInt(this.txtUnitNumBegin.Text))
                nUnitNumBegin = int.Parse(this.txtUnitNumBegin.Text);

            if (new CheckData().IfStrToInt(this.txtUnitNumEnd.Text))
                nUnitNumEnd = int.Parse(this.txtUnitNumEnd.Text);

            if (new CheckData().IfStrToInt(this.txtFloorNumBegin.Text))
                nFloorNumBegin = int.Parse(this.txtFloorNumBegin.Text);

            if (new CheckData().IfStrToInt(this.txtFloorNumEnd.Text))
                nFloorNumEnd = int.Parse(this.txtFloorNumEnd.Text);

            if (new CheckData().IfStrToInt(this.txtHouseNumBegin.Text))
                nHouseNumBegin = int.Parse(this.txtHouseNumBegin.Text);

            if (new CheckData().IfStrToInt(this.txtHouseNumEnd.Text))
                nHouseNumEnd = int.Parse(this.txtHouseNumEnd.Text);
            
            // The placeholder texts written by FormInit and the radio handlers are not real codes,
            // so they are replaced by an empty string before the call.
            sHouseCodeStr = this.txtHouseCodeStr.Text;
            if (sHouseCodeStr=="字符型房间号")
                sHouseCodeStr="";

            sUnitCodeStr = this.txtUnitCodeStr.Text;
            if (sUnitCodeStr=="字符型单元号")
                sUnitCodeStr="";

            // The separator falls back to "_" only when the selected item's Value is null.
            if (this.ddlIntervalChar.SelectedItem.Value!=null)
                sIntervalChar=this.ddlIntervalChar.SelectedItem.Value;
            else
                sIntervalChar="_";

            //检查写入的大楼中是否有房间存在
            int nHousechecked =new HousesDB().nHouseCheck(nBuildingID,1);
            // nHouseCheck is called with argument 1, and generation proceeds only when it returns
            // 0.
            if (nHousechecked == 0) //没有房间
            {
                // All inputs travel to nAutoCreateHouse in a single BuildingPropertyDetail. Apart
                // from the validators on the page, nothing checks the ranges or how they relate to
                // each other before the call.
                BuildingPropertyDetail bpdetail = new BuildingPropertyDetail();
                bpdetail.nBuildingID = nBuildingID;
                bpdetail.nUnitNumBegin = nUnitNumBegin;
                bpdetail.nUnitNumEnd = nUnitNumEnd;
                bpdetail.nFloorNumBegin = nFloorNumBegin;
                bpdetail.nFloorNumEnd = nFloorNumEnd;
                bpdetail.nHouseNumBegin = nHouseNumBegin;
                bpdetail.nHouseNumEnd = nHouseNumEnd;
                bpdetail.sUnitCodeStr = sUnitCodeStr;
                bpdetail.sHouseCodeStr = sHouseCodeStr;
                bpdetail.sIntervalChar = sIntervalChar;
                bpdetail.nOperateType = nOperateType;

                //warning:此处不进行具体参数的检验和参数之间的逻辑关系检验！

                TraceDebug.nWriteLog(0, "项目设置(项目页面）", "btnSave_Click()批量生成房间事件：","￥￥￥￥￥￥￥￥￥￥￥￥Start");
                // Logs the full parameter object before the call and the return code after it.
                TraceDebug.nWriteLog(0, "项目设置(项目页面）", "nAutoCreateHouse(BPDetail)批量生成房间事件入口参数：", bpdetail, typeof(BuildingPropertyDetail));
                //调用数据接口nAutoCreateHouse方法，批量生成房间
                int nAutoCreateHouse= new HousesDB().nAutoCreateHouse(bpdetail);
                TraceDebug.nWriteLog(0, "项目设置(项目页面）", "nAutoCreateHouse(BPDetail)批量生成房间事件返回参数：", "nAutoCreateHouseResult=" + nAutoCreateHouse.ToString());

                // A return of 0 means success. The alert then navigates to HouseAutoCreate.aspx
                // without a query string, so the next Page_Load takes the company ID from the
                // session.
                if (nAutoCreateHouse== 0)
                {
                    Response.Write("<script Languge=javascript>alert('批量生成房间操作成功！\\n按确认键返回操作界面！');location.href='HouseAutoCreate.aspx';</script>");
                    // Response.End stops page processing here, so nothing after it runs in this
                    // request, including the closing trace entry.
                    Response.End();
                }
                else
                {
                    // Return code 1 gets a fixed message and the same redirect and Response.End.
                    if (nAutoCreateHouse== 1)
                    {
                        Response.Write("<script Languge=javascript>alert('批量生成房间操作错误！\\n错误原因：没有取得项目！\\n按确认键返回操作界面！');location.href='HouseAutoCreate.aspx';</script>");
                        Response.End();
                    }
                    else
                    {
                        //取得错误信息
                        ErrorInformationsDetail errorinfodetail = new ErrorInformationsDB().GetErrorInformationsInfo(nAutoCreateHouse);
                        string strScript = "<script language= javascript>alert('操作数据库错误："+ errorinfodetail.sErrorDescription + "');</script>";
                        Response.Write(strScript);
                    }
                }
                // Because both earlier branches call Response.End, this closing trace entry is
                // written only on the looked-up-error path.
                TraceDebug.nWriteLog(0, "项目设置(项目页面）", "btnSave_Click()批量生成房间事件：", "￥￥￥￥￥￥￥￥￥￥￥￥End");
            }
            else	//有房间
            {
                //显示信息
                string strInfo ="Sorry，该大楼下已有房间存在，不能批量生成房间！" +
					"必须删除该大楼下的所有房间后，才能批量生成房间！按“确认”键批量删除该大楼下的所有房间，按" + 
					"“放弃”键放弃本次生成操作！";
				 
                // Rooms already exist, so the message is shown and Save/Reset give way to Cancel,
                // Checked and PanelUC. View state keeps this layout across the next postback until
                // one of those two buttons is clicked.
                lblInsertError.Text=strInfo;
                lblInsertError.Visible =true;
                btnReset.Visible =false;
                btnSave.Visible =false;
                btnCancel.Visible =true;
                btnChecked.Visible =true;
                PanelUC.Visible =true;
            }
        }
        #endregion

        #region 取消按扭事件
        /// <summary>
        /// Puts back the normal layout that btnSave_Click replaced, leaving the current selections
        /// and the buildings untouched.
        /// </summary>
        private void btnCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.lblInsertError.Visible =false;
            this.btnReset.Visible =true;
            this.btnSave.Visible =true;
            this.btnCancel.Visible =false;
            this.btnChecked.Visible =false;
            this.PanelUC.Visible =false;
        }
        #endregion

        #region 确认按扭事件
        /// <summary>
        /// Re-reads the building from the list rather than reusing anything saved by btnSave_Click,
        /// so it acts on whatever building is selected when the button is clicked.
        /// </summary>
        private void btnChecked_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (new CheckData().IfStrToInt(this.ddlBuildings.SelectedItem.Value))
            {
                int nBuildingID= int.Parse(ddlBuildings.SelectedItem.Value);

                //检查写入的大楼中是否有房间存在
                int nHousechecked= new HousesDB().nHouseCheck(nBuildingID,2);
                if (nHousechecked == 0) //没有房间
                {
                    Response.Write("<script Languge=javascript>alert('删除数据操作成功！按确认返回批量生成房间界面！');</script>");
                    this.PanelUC.Visible =false;
                    this.btnReset.Visible =true;
                    this.btnSave.Visible =true;
                }
            }
        }
        #endregion
    }
}
