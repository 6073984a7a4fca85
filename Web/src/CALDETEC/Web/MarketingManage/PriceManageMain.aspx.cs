/*
 * Drives a pricing screen for one building of a project through six factor groups, each with its
 * own grid (dgd1–dgd6), panel and set-mode radio list. Link buttons built from the project's
 * factor groups switch which panel is visible, and the grid name and group ID are kept in hidden
 * text boxes across postbacks. Row edits and set-mode changes are written into factor arrays held
 * in Session, so a group's values persist while the user moves between groups. The calculate
 * button then saves a plan master, saves all six arrays under the new master ID and computes
 * prices, redirecting the parent frame only if all three steps succeed.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using CALDETEC.Web.Toolkit;

using Word = Microsoft.Office.Interop.Word;

namespace CALDETEC.Web.MarketingManage
{
	/// <summary>
	/// PriceManangeMain 的摘要说明。
	/// </summary>
    public partial class PriceManangeMain : PageBase
	{
        protected System.Web.UI.WebControls.Label lblBasePrice;
        /// <summary>
        /// Base price input; on a first load it is refilled from Session["dlBasePrice"], and the
        /// calculate button parses it, falling back to 0 when the text is not a decimal.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtdlBasePrice;
        protected System.Web.UI.WebControls.ImageButton ibtPricecalculation;
        protected System.Web.UI.WebControls.TextBox txtnProjectID;
        /// <summary>
        /// Container that rblSetMode_SelectedIndexChanged searches with FindControl for the current
        /// grid, so the grids must sit inside it; it is hidden when the project has no factor
        /// groups.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        /// <summary>
        /// Host for the link buttons built by NavigateUrlInit; LinkButtonInit and the first-load
        /// highlight find the links among its child controls.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblNavigateUrl;
        protected System.Web.UI.WebControls.TextBox txtnCompanyID;
        /// <summary>
        /// Holds the building ID from the request, or -1 when none is given; the calculate button
        /// parses it into the plan master's nAllotEntityID and into the redirect URL.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtBuildingID;
        protected System.Web.UI.WebControls.Panel pnl1;
        protected System.Web.UI.WebControls.Panel pnl2;
        protected System.Web.UI.WebControls.DataGrid dgd1;
        protected System.Web.UI.WebControls.DataGrid dgd2;
        protected System.Web.UI.WebControls.DataGrid dgd3;
        protected System.Web.UI.WebControls.DataGrid dgd4;
        protected System.Web.UI.WebControls.DataGrid dgd5;
        protected System.Web.UI.WebControls.DataGrid dgd6;
        protected System.Web.UI.WebControls.Panel pnl6;
        protected System.Web.UI.WebControls.Panel pnl3;
        protected System.Web.UI.WebControls.Panel pnl4;
        protected System.Web.UI.WebControls.Panel pnl5;
        /// <summary>
        /// Name of the grid currently shown ("dgd1" to "dgd6"), kept across postbacks so the
        /// set-mode handler knows which grid and which Session list to change.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtsdgdName;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvBasePrice;
        protected System.Web.UI.WebControls.RangeValidator rgvBasePrice;
        protected System.Web.UI.WebControls.ValidationSummary vdsPriceMannage;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvBuildingID;
        protected System.Web.UI.WebControls.RangeValidator rgvbuildingID;
        /// <summary>
        /// Number of the factor group currently shown, set on first load and by each link click
        /// from the link's ID.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnFixPriceFactorGroupID;
        /// <summary>
        /// Parsed as an integer by the floor grid's update; cells 1 up to one less than this value
        /// are read as floor-group columns, so a non-numeric value makes that update throw.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnMaxFloorGroupID;
        /// <summary>
        /// One set-mode list per grid, all wired to rblSetMode_SelectedIndexChanged;
        /// PanelVisibleInit shows each list only together with its panel, and the update handler
        /// reads the selected value of the list matching the edited grid.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButtonList rblSetMode1;
        protected System.Web.UI.WebControls.RadioButtonList rblSetMode2;
        protected System.Web.UI.WebControls.RadioButtonList rblSetMode3;
        protected System.Web.UI.WebControls.RadioButtonList rblSetMode4;
        protected System.Web.UI.WebControls.RadioButtonList rblSetMode5;
        protected System.Web.UI.WebControls.RadioButtonList rblSetMode6;
        protected System.Web.UI.HtmlControls.HtmlGenericControl DivPriceMng;

		/// <summary>
		/// Runs on every request: parameters are read and the group links are rebuilt each time,
		/// because dynamically added LinkButtons must exist again on a postback for their Click
		/// event to fire.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            GetAndSetParameter();

            //楼栋定价因素定义超链接LinkButton初始化
            int LbtCount = NavigateUrlInit();

            if (!Page.IsPostBack)
            {
                //清商业定价存储变量
                string vsIsBack = "0";
                // sIsBack defaults to "0"; any other non-blank value keeps the Session factor
                // lists and base price from an earlier visit instead of clearing them.
                if (Request.Params["sIsBack"] != null && Request.Params["sIsBack"].Trim() != "")
                    vsIsBack = Request.Params["sIsBack"].ToString();
                if (vsIsBack == "0")
                {
                    // Clearing all six lists and the base price makes a fresh entry start from
                    // empty Session state; the save path later reads these same keys.
                    Session["rHouseFactorDetail"] = null;
                    Session["rHouseFactorDetail3"] = null;
                    Session["rHouseFactorDetail5"] = null;
                    Session["rHouseTypeFactorDetail"] = null;
                    Session["rFloorFactorDetail"] = null;
                    Session["rGradenFactorDetail"] = null;
                    Session["dlBasePrice"] = null;
                }
                // On a return visit the stored base price is put back into the text box; after a
                // reset the key is null and the box keeps its markup value.
                if (Session["dlBasePrice"] != null)
                    txtdlBasePrice.Text = Session["dlBasePrice"].ToString();

                //页面数据展示初始化
                if (LbtCount > 0)
                {
                    //数据展示初始化显示
                    for (int i = 1; i <= LbtCount; i++)
                    {
                        // Binds grids 1 through the number of groups, passing each number to
                        // dgdDataBind; e.g. a project with 6 groups binds dgd1 to dgd6.
                        dgdDataBind(i);
                    }
                    // Group 6 is the default selection, so its grid name and group ID are seeded
                    // here for the later set-mode and update handlers.
                    txtsdgdName.Text = "dgd6";
                    txtnFixPriceFactorGroupID.Text = "6";

                    //页面层级选择初始化显示
                    PanelVisibleInit(false, false, false, false, false, true);

                    //页面层级超链接选择初始化显示
                    LinkButton SelectLbt = (LinkButton)lblNavigateUrl.FindControl("lbt6");
                    // Looks up the link with ID "lbt6", which exists only if the project has a
                    // group with ID 6; without it the cast yields null and setting ForeColor
                    // throws.
                    SelectLbt.ForeColor = Color.FromName("#dfe840");
                }
                else
                {
                    // With no factor groups there is nothing to price, so the grid area, the
                    // calculate button and the base price controls are hidden and loading stops.
                    Div1.Visible = false;
                    ibtPricecalculation.Visible = false;
                    txtdlBasePrice.Visible = false;
                    lblBasePrice.Visible = false;
                    return;
                }
            }		
		}

         #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent wires the grid, radio list, button and Load handlers before
        /// base.OnInit, so they are attached before the page's Load event fires.
        /// </summary>
        override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
            // Called after the base initialization with the page itself as the argument.
            CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.rblSetMode1.SelectedIndexChanged += new System.EventHandler(this.rblSetMode_SelectedIndexChanged);
            this.rblSetMode2.SelectedIndexChanged += new System.EventHandler(this.rblSetMode_SelectedIndexChanged);
            this.rblSetMode3.SelectedIndexChanged += new System.EventHandler(this.rblSetMode_SelectedIndexChanged);
            this.rblSetMode4.SelectedIndexChanged += new System.EventHandler(this.rblSetMode_SelectedIndexChanged);
            this.rblSetMode5.SelectedIndexChanged += new System.EventHandler(this.rblSetMode_SelectedIndexChanged);
            this.rblSetMode6.SelectedIndexChanged += new System.EventHandler(this.rblSetMode_SelectedIndexChanged);
            this.dgd1.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgd_CancelCommand);
            this.dgd1.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgd_EditCommand);
            this.dgd1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgd_UpdateCommand);
            this.dgd2.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgd_CancelCommand);
            this.dgd2.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgd_EditCommand);
            this.dgd2.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgd_UpdateCommand);
            this.dgd3.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgd_CancelCommand);
            this.dgd3.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgd_EditCommand);
            this.dgd3.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgd_UpdateCommand);
            this.dgd4.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgd_CancelCommand);
            this.dgd4.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgd_EditCommand);
            this.dgd4.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgd_UpdateCommand);
            this.dgd5.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgd_CancelCommand);
            this.dgd5.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgd_EditCommand);
            this.dgd5.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgd_UpdateCommand);
            this.dgd6.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgd_CancelCommand);
            this.dgd6.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgd_EditCommand);
            this.dgd6.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgd_UpdateCommand);
            this.ibtPricecalculation.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPricecalculation_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion
        #region 私有函数

        //页面传入参数初始化
        private void GetAndSetParameter()
        {
            // Each ID comes from the request when present and non-blank, otherwise from Session;
            // Int32.Parse throws if the chosen value is not numeric or the Session entry is
            // missing.
            Int32 vnCompanyID; //公司ID
            Int32 vnProjectID; //项目ID

            //公司ID获取
            if (Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].Trim() != "")
                vnCompanyID = Int32.Parse(Request.Params["nCompanyID"].ToString());
            else
                vnCompanyID = Int32.Parse(Session["nCompanyID"].ToString());
            txtnCompanyID.Text = vnCompanyID.ToString();

            //项目ID获取
            if (Request.Params["nProjectID"] != null && Request.Params["nProjectID"].Trim() != "")
                vnProjectID = Int32.Parse(Request.Params["nProjectID"].ToString());
            else
                vnProjectID = Int32.Parse(Session["nProjectID"].ToString());
            txtnProjectID.Text = vnProjectID.ToString();

            // The building ID has no Session fallback; without a request value it becomes -1 and
            // is written to txtBuildingID.
            Int32 vnBuildingID; //楼栋ID
            //楼栋ID获取
            if (Request.Params["nBuildingID"] != null && Request.Params["nBuildingID"].Trim() != "")
                vnBuildingID = Int32.Parse(Request.Params["nBuildingID"].ToString());
            else
                vnBuildingID = -1;
            BuildingInit(vnBuildingID);
        }

        //楼栋ID设定
        private void BuildingInit(Int32 nBuildingID)
        {
            txtBuildingID.Text = nBuildingID.ToString();
        }

        //楼栋定价因素定义超链接LinkButton初始化
        private Int32 NavigateUrlInit()
        {
            // The project ID is read back from the text box set by GetAndSetParameter, not from
            // the request.
            Int32 vnLbtCount = 0;
            Int32 vnProjectID = Int32.Parse(txtnProjectID.Text);
            string vsSelectUrl = "#ffffff";
            ProductFixPriceDB vrProductFixPriceDB = new ProductFixPriceDB();
            // When this returns null, no links are created and the count stays 0, which makes
            // Page_Load hide the pricing controls.
            FixPriceFactorGroupDetail[] rFixPriceFactorGroups = vrProductFixPriceDB.rGetFactorGroup(vnProjectID);
            if (rFixPriceFactorGroups != null)
            {
                for (int i = 0; i < rFixPriceFactorGroups.Length; i++)
                {
                    LinkButton vLinkButton = new LinkButton();
                    vLinkButton.Text = rFixPriceFactorGroups[i].sFixPriceFactorGroupName + "&nbsp;";
                    // The ID is "lbt" followed by the group ID, e.g. group 3 gives "lbt3";
                    // rLinkButton_Click strips the three-letter prefix to recover the number, so
                    // the prefix length must stay in step.
                    vLinkButton.ID = "lbt" + (rFixPriceFactorGroups[i].nFixPriceFactorGroupID).ToString();
                    vLinkButton.Style.Add("font color", "white");
                    // CausesValidation is off so switching groups is not blocked by the base price
                    // and building validators.
                    vLinkButton.CausesValidation = false;
                    vLinkButton.ForeColor = Color.FromName(vsSelectUrl);
                    // Every link shares one handler, which tells the groups apart by the sender's
                    // ID.
                    vLinkButton.Click += new EventHandler(this.rLinkButton_Click);
                    lblNavigateUrl.Controls.Add(vLinkButton);
                }
                // The returned count is the number of groups, which Page_Load also uses as the
                // highest grid number to bind.
                vnLbtCount = rFixPriceFactorGroups.Length;
            }
            return vnLbtCount;
        }

        //页面层级选择显示初始化
        private void PanelVisibleInit(Boolean vbVisible1, Boolean vbVisible2, Boolean vbVisible3, Boolean vbVisible4, Boolean vbVisible5, Boolean vbVisible6)
        {
            // Each panel and its set-mode list share one flag, so a grid and its mode list are
            // always shown or hidden together.
            pnl1.Visible = vbVisible1;
            pnl2.Visible = vbVisible2;
            pnl3.Visible = vbVisible3;
            pnl4.Visible = vbVisible4;
            pnl5.Visible = vbVisible5;
            pnl6.Visible = vbVisible6;

            rblSetMode1.Visible = vbVisible1;
            rblSetMode2.Visible = vbVisible2;
            rblSetMode3.Visible = vbVisible3;
            rblSetMode4.Visible = vbVisible4;
            rblSetMode5.Visible = vbVisible5;
            rblSetMode6.Visible = vbVisible6;
        }
        //页面层级超链接恢复初始化
        private void LinkButtonInit()
        {
            string vsSelectUrl = "#ffffff";
            // Resets every child of lblNavigateUrl whose runtime type name is exactly "LinkButton"
            // to the unselected colour; other child controls are left alone.
            foreach (Control one in lblNavigateUrl.Controls)
                if (one.GetType().Name == "LinkButton")
                    ((LinkButton)one).ForeColor = Color.FromName(vsSelectUrl);
        }

        //点击页面层级超链接事件
         private void rLinkButton_Click(object sender, System.EventArgs e)
        {
            // Colour given to the clicked link after all links are reset, so only one link carries
            // it at a time.
            String vsSelectUrl = "#dfe840";
            String vsID = ((LinkButton)sender).ID.ToString();
            LinkButton vrLinkButton = (LinkButton)sender;          
            //页面层级超链接恢复初始化
            LinkButtonInit();
            vrLinkButton.ForeColor = Color.FromName(vsSelectUrl);
            // Drops the "lbt" prefix, e.g. "lbt4" becomes "4"; a suffix that is not an integer
            // makes Int32.Parse throw.
            vsID = vsID.Remove(0, 3);
            Int32 vnID = Int32.Parse(vsID);
            // The group ID is stored even for IDs outside 1–6, but for those the default case
            // changes neither the grid name nor the visible panel.
            txtnFixPriceFactorGroupID.Text = vnID.ToString();

            ProductFixPriceDB vProductFixPriceDB = new ProductFixPriceDB();
            // Each case records the matching grid name for later set-mode changes and shows only
            // the matching panel; e.g. ID 2 sets "dgd2" and shows pnl2 with rblSetMode2.
            switch (vnID)
            {
                case 1:
                    txtsdgdName.Text = "dgd1";
                    //页面层级选择初始化显示
                    PanelVisibleInit(true, false, false, false, false, false);
                    break;
                case 2:
                    txtsdgdName.Text = "dgd2";
                    //页面层级选择初始化显示
                    PanelVisibleInit(false, true, false, false, false, false);
                    break;
                case 3:
                    txtsdgdName.Text = "dgd3";
                    //页面层级选择初始化显示
                    PanelVisibleInit(false, false, true, false, false, false);
                    break;
                case 4:
                    txtsdgdName.Text = "dgd4";
                    //页面层级选择初始化显示
                    PanelVisibleInit(false, false, false, true, false, false);
                    break;
                case 5:
                    txtsdgdName.Text = "dgd5";
                    //页面层级选择初始化显示
                    PanelVisibleInit(false, false, false, false, true, false);
                    break;
                case 6:
                    txtsdgdName.Text = "dgd6";
                    //页面层级选择初始化显示
                    PanelVisibleInit(false, false, false, false, false, true);
                    break;
                default:
                    break;
            }
        }

        //点击dgd行编辑按钮
        private void dgd_EditCommand(Object source, DataGridCommandEventArgs e)
        {
            // Grid IDs follow "dgd" plus a number, so removing three characters yields the group
            // number, e.g. "dgd5" gives 5.
            String vsID = ((DataGrid)source).ID.ToString();
            vsID = vsID.Remove(0, 3);
            Int32 vnID = Int32.Parse(vsID);
            DataGrid vdgd = (DataGrid)source;
            // EditItemIndex must be set before the rebind so that the clicked row is rendered with
            // edit controls.
            vdgd.EditItemIndex = e.Item.ItemIndex;

            dgdDataBind(vnID);
        }

        //点击dgd行更新按钮
        private void dgd_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            // Same ID parsing as the edit handler; the number selects which Session list the
            // edited row is written into.
            String vsID = ((DataGrid)source).ID.ToString();
            vsID = vsID.Remove(0, 3);
            Int32 vnID = Int32.Parse(vsID);
            
            // Parsed on every update, whatever the grid, so this field must hold an integer even
            // when the edited grid is not the floor grid.
            Int32 vnMaxFloorGroupID = Int32.Parse(txtnMaxFloorGroupID.Text);

            DataGrid vdgd = (DataGrid)source;
            //检查数据合法性
            CheckData vrCheckData = new CheckData();

            Decimal vdlDiffPriceValue = 0;
            Decimal vdlDiffPriceValue2 = 0;

            // Index of the edited row within the grid; the cases either use it directly as an
            // array index or compare vi + 1 with a one-based order or floor number.
            Int32 vi = Int32.Parse(e.Item.ItemIndex.ToString());
            Int32 rSetMode = 1;
            // Each grid maps to one Session key: 1 to rFloorFactorDetail, 2 to
            // rHouseTypeFactorDetail, 3 to rHouseFactorDetail3, 4 to rGradenFactorDetail, 5 to
            // rHouseFactorDetail5 and 6 to rHouseFactorDetail.
            switch (vnID)
            {
                case 1:
                    // Cast straight from Session without a null check, so the floor list must have
                    // been placed in Session before a floor row can be saved.
                    FloorFactorDetail[] rFloorFactorDetail = (FloorFactorDetail[])Session["rFloorFactorDetail"];
                    rSetMode = Int32.Parse(rblSetMode1.SelectedItem.Value);
                    // Reads one value per floor-group column; e.g. with txtnMaxFloorGroupID at 4,
                    // cells 1, 2 and 3 are parsed.
                    for (Int32 i = 1; i < vnMaxFloorGroupID; i++)
                    {
                        if (vrCheckData.IfStrToDecimal(((TextBox)e.Item.Cells[i].Controls[0]).Text))
                        {
                            vdlDiffPriceValue = Decimal.Parse(((TextBox)e.Item.Cells[i].Controls[0]).Text);
                        }
                        else
                        {
                            // A lone minus sign is accepted and stored as -1E-09 rather than
                            // rejected; any other non-decimal text alerts and returns.
                            if (((TextBox)e.Item.Cells[i].Controls[0]).Text == "-")
                                vdlDiffPriceValue = -1E-09M;
                            else
                            {
                                String vsStr = "<script language= javascript>alert('请输入正确数据！');</script>";
                                Response.Write(vsStr);
                                // Returning here leaves the row in edit mode, and values already
                                // written for earlier columns of this row stay in the array.
                                return;
                            }
                        }
                        //检查数据合法性
                        if (rSetMode == 2)
                        {
                            // When the selected set mode has value 2, values are limited to -100
                            // through 100 inclusive.
                            if (vdlDiffPriceValue > 100 || vdlDiffPriceValue < -100)
                            {
                                String vsStr = "<script language= javascript>alert('请输入正确系数(-100-100)！');</script>";
                                Response.Write(vsStr);
                                return;
                            }
                        }
                        // Every entry is scanned for each column, matching the column header
                        // against sFloorGroupName and the edited row against sFloorNo; e.g.
                        // editing row index 2 updates entries whose sFloorNo is "3".
                        for (Int32 j = 0; j < rFloorFactorDetail.Length; j++)
                        {
                            if (vdgd.Columns[i].HeaderText.ToString() == rFloorFactorDetail[j].sFloorGroupName)
                            {
                                if (rFloorFactorDetail[j].sFloorNo == (vi + 1).ToString())
                                    rFloorFactorDetail[j].dlDiffPriceValue = vdlDiffPriceValue;
                            }
                        }
                    }
                    // Storing the array back keeps the edited values for the save done by the
                    // calculate button.
                    Session["rFloorFactorDetail"] = rFloorFactorDetail;
                    break;
                case 4:
                    GradenFactorDetail[] rGradenFactorDetail = (GradenFactorDetail[])Session["rGradenFactorDetail"];
                    rSetMode = Int32.Parse(rblSetMode4.SelectedItem.Value);
                    // The two input cells are re-read for every entry; an empty list means no cell
                    // is parsed and nothing is validated before the row leaves edit mode.
                    for (Int32 m = 0; m < rGradenFactorDetail.Length; m++)
                    {
                        if (vrCheckData.IfStrToDecimal(((TextBox)e.Item.Cells[1].Controls[0]).Text))
                        {
                            vdlDiffPriceValue = Decimal.Parse(((TextBox)e.Item.Cells[1].Controls[0]).Text);
                        }
                        else
                        {
                            // As in the floor grid a lone minus sign is accepted, but here it is
                            // stored as -1E-005.
                            if (((TextBox)e.Item.Cells[1].Controls[0]).Text == "-")
                                vdlDiffPriceValue = -1E-005M;
                            else
                            {
                                String vsStr = "<script language= javascript>alert('请输入正确数据！');</script>";
                                Response.Write(vsStr);
                                return;
                            }
                        }
                        // Cell 3 holds the second value, used for entries of factor type 2, while
                        // cell 1 feeds type 1 entries.
                        if (vrCheckData.IfStrToDecimal(((TextBox)e.Item.Cells[3].Controls[0]).Text))
                        {
                            vdlDiffPriceValue2 = Decimal.Parse(((TextBox)e.Item.Cells[3].Controls[0]).Text);
                        }
                        else
                        {
                            if (((TextBox)e.Item.Cells[3].Controls[0]).Text == "-")
                                vdlDiffPriceValue2 = -1E-005M;
                            else
                            {
                                String vsStr = "<script language= javascript>alert('请输入正确数据！');</script>";
                                Response.Write(vsStr);
                                return;
                            }
                        }

                        //检查数据合法性
                        if (rSetMode == 2)
                        {
                            if (vdlDiffPriceValue > 100 || vdlDiffPriceValue < -100 || vdlDiffPriceValue2 > 100 || vdlDiffPriceValue2 < -100)
                            {
                                String vsStr = "<script language= javascript>alert('请输入正确系数(-100-100)！');</script>";
                                Response.Write(vsStr);
                                return;
                            }
                        }

                        // Only entries whose one-based nElementValueOrder equals the edited row
                        // take a value, each from the cell matching its factor type.
                        if (rGradenFactorDetail[m].nFactorTypeID == 1)
                        {
                            if (rGradenFactorDetail[m].nElementValueOrder == vi + 1)
                                rGradenFactorDetail[m].dlDiffPriceValue = vdlDiffPriceValue;
                        }
                        if (rGradenFactorDetail[m].nFactorTypeID == 2)
                        {
                            if (rGradenFactorDetail[m].nElementValueOrder == vi + 1)
                            {
                                rGradenFactorDetail[m].dlDiffPriceValue = vdlDiffPriceValue2;
                            }
                        }
                    }
                    Session["rGradenFactorDetail"] = rGradenFactorDetail;
                    break;
                case 2:
                    // Single-value grids read only cell 2, and both the format check and the range
                    // check run before Session is touched, so a rejected row changes nothing.
                    rSetMode = Int32.Parse(rblSetMode2.SelectedItem.Value);
                    if (vrCheckData.IfStrToDecimal(((TextBox)e.Item.Cells[2].Controls[0]).Text))
                    {
                        vdlDiffPriceValue = Decimal.Parse(((TextBox)e.Item.Cells[2].Controls[0]).Text);
                        if (rSetMode == 2)
                        {
                            if (vdlDiffPriceValue > 100 || vdlDiffPriceValue < -100)
                            {
                                String vsStr = "<script language= javascript>alert('请输入正确系数(-100-100)！');</script>";
                                Response.Write(vsStr);

                                return;
                            }
                        }
                        HouseTypeFactorDetail[] rHouseTypeFactorDetail = (HouseTypeFactorDetail[])Session["rHouseTypeFactorDetail"];
                        // The row index is used directly as the array index, which relies on the
                        // grid rows being in the same order as the Session array.
                        rHouseTypeFactorDetail[vi].dlDiffPriceValue = vdlDiffPriceValue;
                        Session["rHouseTypeFactorDetail"] = rHouseTypeFactorDetail;

                    }
                    else
                    {
                        String vsStr = "<script language= javascript>alert('请输入正确数据！');</script>";
                        Response.Write(vsStr);
                        return;
                    }
                    break;
                case 3:
                    // Same flow as grid 2, writing into the rHouseFactorDetail3 list.
                    rSetMode = Int32.Parse(rblSetMode3.SelectedItem.Value);
                    if (vrCheckData.IfStrToDecimal(((TextBox)e.Item.Cells[2].Controls[0]).Text))
                    {
                        vdlDiffPriceValue = Decimal.Parse(((TextBox)e.Item.Cells[2].Controls[0]).Text);
                        if (rSetMode == 2)
                        {
                            if (vdlDiffPriceValue > 100 || vdlDiffPriceValue < -100)
                            {
                                String vsStr = "<script language= javascript>alert('请输入正确系数(-100-100)！');</script>";
                                Response.Write(vsStr);
                                return;
                            }
                        }
                        HouseFactorDetail[] rHouseFactorDetail = (HouseFactorDetail[])Session["rHouseFactorDetail3"];
                        rHouseFactorDetail[vi].dlDiffPriceValue = vdlDiffPriceValue;
                        Session["rHouseFactorDetail3"] = rHouseFactorDetail;
                    }
                    else
                    {
                        String vsStr = "<script language= javascript>alert('请输入正确数据！');</script>";
                        Response.Write(vsStr);
                        return;
                    }
                    break;
                case 5:
                    // Same flow as grid 2, writing into the rHouseFactorDetail5 list.
                    rSetMode = Int32.Parse(rblSetMode5.SelectedItem.Value);
                    if (vrCheckData.IfStrToDecimal(((TextBox)e.Item.Cells[2].Controls[0]).Text))
                    {
                        vdlDiffPriceValue = Decimal.Parse(((TextBox)e.Item.Cells[2].Controls[0]).Text);
                        if (rSetMode == 2)
                        {
                            if (vdlDiffPriceValue > 100 || vdlDiffPriceValue < -100)
                            {
                                String vsStr = "<script language= javascript>alert('请输入正确系数(-100-100)！');</script>";
                                Response.Write(vsStr);
                                return;
                            }
                        }
                        HouseFactorDetail[] rHouseFactorDetail = (HouseFactorDetail[])Session["rHouseFactorDetail5"];
                        rHouseFactorDetail[vi].dlDiffPriceValue = vdlDiffPriceValue;
                        Session["rHouseFactorDetail5"] = rHouseFactorDetail;
                    }
                    else
                    {
                        String vsStr = "<script language= javascript>alert('请输入正确数据！');</script>";
                        Response.Write(vsStr);
                        return;
                    }
                    break;
                case 6:
                    // Same flow as grid 2, writing into the rHouseFactorDetail list.
                    rSetMode = Int32.Parse(rblSetMode6.SelectedItem.Value);
                    if (vrCheckData.IfStrToDecimal(((TextBox)e.Item.Cells[2].Controls[0]).Text))
                    {
                        vdlDiffPriceValue = Decimal.Parse(((TextBox)e.Item.Cells[2].Controls[0]).Text);
                        if (rSetMode == 2)
                        {
                            if (vdlDiffPriceValue > 100 || vdlDiffPriceValue < -100)
                            {
                                String vsStr = "<script language= javascript>alert('请输入正确系数(-100-100)！');</script>";
                                Response.Write(vsStr);
                                return;
                            }
                        }
                        HouseFactorDetail[] rHouseFactorDetail = (HouseFactorDetail[])Session["rHouseFactorDetail"];
                        rHouseFactorDetail[vi].dlDiffPriceValue = vdlDiffPriceValue;
                        Session["rHouseFactorDetail"] = rHouseFactorDetail;
                    }
                    else
                    {
                        String vsStr = "<script language= javascript>alert('请输入正确数据！');</script>";
                        Response.Write(vsStr);
                        return;
                    }
                    break;
                // An unknown grid number writes nothing but still leaves edit mode and rebinds
                // below.
                default:
                    break;
            }
            // Reached only after a successful write; leaving edit mode before the rebind shows the
            // saved row as read-only.
            vdgd.EditItemIndex = -1;
            dgdDataBind(vnID);
        }

        //点击dgd行取消按钮
        private void dgd_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            // Leaves edit mode without reading any cell, so nothing typed in the row reaches the
            // Session lists.
            String vsID = ((DataGrid)source).ID.ToString();
            vsID = vsID.Remove(0, 3);
            Int32 vnID = Int32.Parse(vsID);
            DataGrid vdgd = (DataGrid)source;
            vdgd.EditItemIndex = -1;
            dgdDataBind(vnID);
        }

        //试算按钮Click事件
        private void ibtPricecalculation_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Nothing runs unless all validators on the page pass.
            if (Page.IsValid)
            {
                Decimal vdlBasePrice = 0;
                Int32 rbuildingID = Int32.Parse(txtBuildingID.Text);
                DateTime rUpdateDate = DateTime.Today;
                // Fixed values written into the plan master below as nAllotEntityType and, with
                // -1, nActivityStatus.
                Int32 rAllotEntityType = 5;
                Int32 rProjectID = Int32.Parse(txtnProjectID.Text);
                Int32 rUserID = Int32.Parse(Session["nUserID"].ToString());

                CheckData vrCheckData = new CheckData();
                // A base price that is not a decimal becomes 0, and that 0 is stored in Session
                // like a parsed value.
                if (vrCheckData.IfStrToDecimal(txtdlBasePrice.Text))
                {
                    vdlBasePrice = Decimal.Parse(txtdlBasePrice.Text);
                }
                //存储商业定价基准价
                Session["dlBasePrice"] = vdlBasePrice;

                //试算保存  nFixPricePlanMasterID
                FixPricePlanMasterDetail rClsFixPricePlanMasters = new FixPricePlanMasterDetail();
                // The building ID becomes the master's allotment entity, and the date stamp is
                // today's date with no time part.
                rClsFixPricePlanMasters.nAllotEntityID = rbuildingID;
                rClsFixPricePlanMasters.dlBasePrice = vdlBasePrice;
                rClsFixPricePlanMasters.dtUpdateDate = rUpdateDate;
                rClsFixPricePlanMasters.nActivityStatus = -1;
                rClsFixPricePlanMasters.nAllotEntityType = rAllotEntityType;
                rClsFixPricePlanMasters.nProjectID = rProjectID;
                rClsFixPricePlanMasters.nUserID = rUserID;

                // Operator details come from Session, so a missing nCompanyID, nUserID, nProjectID
                // or sOperatorCode entry throws before anything is saved.
                OperatorDetail rClsOperators = new OperatorDetail();
                rClsOperators.nCompanyID = Int32.Parse(Session["nCompanyID"].ToString());
                rClsOperators.nOperatorID = Int32.Parse(Session["nUserID"].ToString());
                rClsOperators.nProjectID = Int32.Parse(Session["nProjectID"].ToString());
                rClsOperators.sOperatorCode = Session["sOperatorCode"].ToString();

                // Start, inputs and results of each of the three steps are logged at level 3 under
                // the same category for tracing.
                TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "定价试算按钮保存事件：", "&&&&&&&&&&&&&&&&&&&&&&&&Start");
                TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "nInsertFixPricePlanMaster()定价试算按钮保存事件入口参数1：", rClsFixPricePlanMasters, typeof(FixPricePlanMasterDetail));

                // A non-negative result is the new master's ID, used below as nFixPriceID for
                // every factor entry, as the plan ID to compute and in the redirect URL; a
                // negative result is an error code.
                Int32 nInsertResult = new FixPricePlanMasterMng().nInsertFixPricePlanMaster(rClsFixPricePlanMasters, rClsOperators);

                TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "nInsertFixPricePlanMaster()定价试算按钮保存事件返回参数1：", "nInsertResult=" + nInsertResult.ToString());

                // Error codes are turned into a message via GetErrorInformationsInfo and shown in
                // a script alert; the same handling follows the save and compute steps.
                if (nInsertResult < 0)
                {
                    ErrorInformationsDetail errDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nInsertResult);
                    String errStr = "<script language= javascript>alert('操作数据库错误：" + errDetail.sErrorDescription + "');</script>";
                    Response.Write(errStr);
                }
                else
                {
                    HouseFactorDetail[] rHouseFactorDetail1 = (HouseFactorDetail[])Session["rHouseFactorDetail"];
                    HouseFactorDetail[] rHouseFactorDetail3 = (HouseFactorDetail[])Session["rHouseFactorDetail3"];
                    HouseFactorDetail[] rHouseFactorDetail5 = (HouseFactorDetail[])Session["rHouseFactorDetail5"];
                    HouseTypeFactorDetail[] rHouseTypeFactorDetail = (HouseTypeFactorDetail[])Session["rHouseTypeFactorDetail"];
                    FloorFactorDetail[] rFloorFactorDetail = (FloorFactorDetail[])Session["rFloorFactorDetail"];
                    GradenFactorDetail[] rGradenFactorDetail = (GradenFactorDetail[])Session["rGradenFactorDetail"];

                    Int32 lens;
                    // Only the three house lists are guarded: if any is null, the
                    // NullReferenceException from reading Length is caught and an alert is shown,
                    // but the master inserted above has already been saved.
                    try
                    {
                        lens = rHouseFactorDetail1.Length + rHouseFactorDetail3.Length + rHouseFactorDetail5.Length;
                    }
                    catch
                    {
                        string vsStr = "<script language= javascript>alert('操作数据库错误：数据保存异常！');</script>";
                        Response.Write(vsStr);
                        return;
                    }
                    // The three house lists are merged into new objects, first the dgd6 list, then
                    // dgd3, then dgd5; e.g. lengths 2, 3 and 1 give 6 slots, with source indices
                    // 0–1, 2–4 (k = j - 2) and 5 (y = 0).
                    HouseFactorDetail[] rHouseFactorDetail = new HouseFactorDetail[lens];
                    for (Int32 i = 0; i < rHouseFactorDetail1.Length; i++)
                    {
                        rHouseFactorDetail[i] = new HouseFactorDetail();
                        rHouseFactorDetail[i].dlDiffPriceValue = rHouseFactorDetail1[i].dlDiffPriceValue;
                        rHouseFactorDetail[i].nFactorID = rHouseFactorDetail1[i].nFactorID;
                        rHouseFactorDetail[i].nFixPriceGroupID = rHouseFactorDetail1[i].nFixPriceGroupID;
                        rHouseFactorDetail[i].nFixPriceID = rHouseFactorDetail1[i].nFixPriceID;
                        rHouseFactorDetail[i].nSetMode = rHouseFactorDetail1[i].nSetMode;
                        rHouseFactorDetail[i].sElementGroupName = rHouseFactorDetail1[i].sElementGroupName;
                        rHouseFactorDetail[i].sElementValue = rHouseFactorDetail1[i].sElementValue;
                        rHouseFactorDetail[i].sElementValueName = rHouseFactorDetail1[i].sElementValueName;
                        rHouseFactorDetail[i].sFactorName = rHouseFactorDetail1[i].sFactorName;
                    }
                    // The second and third loops start where the previous one ended, so the
                    // offsets k and y must subtract exactly the lengths already copied.
                    for (Int32 j = rHouseFactorDetail1.Length; j < rHouseFactorDetail1.Length +
                        rHouseFactorDetail3.Length; j++)
                    {
                        Int32 k = j - rHouseFactorDetail1.Length;
                        rHouseFactorDetail[j] = new HouseFactorDetail();
                        rHouseFactorDetail[j].dlDiffPriceValue = rHouseFactorDetail3[k].dlDiffPriceValue;
                        rHouseFactorDetail[j].nFactorID = rHouseFactorDetail3[k].nFactorID;
                        rHouseFactorDetail[j].nFixPriceGroupID = rHouseFactorDetail3[k].nFixPriceGroupID;
                        rHouseFactorDetail[j].nFixPriceID = rHouseFactorDetail3[k].nFixPriceID;
                        rHouseFactorDetail[j].nSetMode = rHouseFactorDetail3[k].nSetMode;
                        rHouseFactorDetail[j].sElementGroupName = rHouseFactorDetail3[k].sElementGroupName;
                        rHouseFactorDetail[j].sElementValue = rHouseFactorDetail3[k].sElementValue;
                        rHouseFactorDetail[j].sElementValueName = rHouseFactorDetail3[k].sElementValueName;
                        rHouseFactorDetail[j].sFactorName = rHouseFactorDetail3[k].sFactorName;
                    }
                    for (Int32 x = rHouseFactorDetail1.Length + rHouseFactorDetail3.Length; x < lens; x++)
                    {
                        Int32 y = x - rHouseFactorDetail1.Length - rHouseFactorDetail3.Length;
                        rHouseFactorDetail[x] = new HouseFactorDetail();
                        rHouseFactorDetail[x].dlDiffPriceValue = rHouseFactorDetail5[y].dlDiffPriceValue;
                        rHouseFactorDetail[x].nFactorID = rHouseFactorDetail5[y].nFactorID;
                        rHouseFactorDetail[x].nFixPriceGroupID = rHouseFactorDetail5[y].nFixPriceGroupID;
                        rHouseFactorDetail[x].nFixPriceID = rHouseFactorDetail5[y].nFixPriceID;
                        rHouseFactorDetail[x].nSetMode = rHouseFactorDetail5[y].nSetMode;
                        rHouseFactorDetail[x].sElementGroupName = rHouseFactorDetail5[y].sElementGroupName;
                        rHouseFactorDetail[x].sElementValue = rHouseFactorDetail5[y].sElementValue;
                        rHouseFactorDetail[x].sElementValueName = rHouseFactorDetail5[y].sElementValueName;
                        rHouseFactorDetail[x].sFactorName = rHouseFactorDetail5[y].sFactorName;
                    }
                    Int32 m;
                    // Because the merged house entries are new copies, their Session originals
                    // keep their old nFixPriceID, while the floor, garden and house type entries
                    // below are changed in the arrays taken from Session.
                    for (m = 0; m < rHouseFactorDetail.Length; m++)
                    {
                        rHouseFactorDetail[m].nFixPriceID = nInsertResult;
                    }
                    // The floor, garden and house type lists are not null-checked, so each must be
                    // in Session before saving or the loop throws.
                    for (m = 0; m < rFloorFactorDetail.Length; m++)
                    {
                        rFloorFactorDetail[m].nFixPriceID = nInsertResult;
                    }
                    for (m = 0; m < rGradenFactorDetail.Length; m++)
                    {
                        rGradenFactorDetail[m].nFixPriceID = nInsertResult;
                    }
                    for (m = 0; m < rHouseTypeFactorDetail.Length; m++)
                    {
                        rHouseTypeFactorDetail[m].nFixPriceID = nInsertResult;
                    }

                    TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "nSaveFixPricePlan()定价试算按钮保存事件入口参数2：", rHouseFactorDetail, typeof(HouseFactorDetail));
                    TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "nSaveFixPricePlan()定价试算按钮保存事件入口参数2：", rFloorFactorDetail, typeof(FloorFactorDetail));
                    TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "nSaveFixPricePlan()定价试算按钮保存事件入口参数2：", rGradenFactorDetail, typeof(GradenFactorDetail));
                    TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "nSaveFixPricePlan()定价试算按钮保存事件入口参数2：", rHouseTypeFactorDetail, typeof(HouseTypeFactorDetail));

                    // All four lists go to the save in one call with the operator details; a
                    // negative return is an error code handled like the insert's.
                    Int32 nSaveFixPricePlan = new ProductFixPriceMng().nSaveFixPricePlan(rHouseFactorDetail, rFloorFactorDetail, rGradenFactorDetail, rHouseTypeFactorDetail, rClsOperators);
                    TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "nSaveFixPricePlan()定价试算按钮保存事件返回参数2：", "nSaveFixPricePlan=" + nSaveFixPricePlan.ToString());
                    if (nSaveFixPricePlan < 0)
                    {
                        ErrorInformationsDetail errDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nSaveFixPricePlan);
                        String errStr = "<script language= javascript>alert('操作数据库错误：" + errDetail.sErrorDescription + "');</script>";
                        Response.Write(errStr);
                    }
                    else
                    {
                        TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "nComputeFixPrice()定价试算按钮保存事件入口参数3：", "nInsertResult=" + nInsertResult.ToString());

                        ProductFixPriceMng rProductFixPriceMng = new ProductFixPriceMng();
                        // Computation runs only after both saves succeed and is keyed by the
                        // master ID from the first step.
                        Int32 nComputeFixPrice = rProductFixPriceMng.nComputeFixPrice(nInsertResult, rClsOperators);//计算

                        TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "nComputeFixPrice()定价试算按钮保存事件返回参数3：", "nComputeFixPrice=" + nComputeFixPrice.ToString());

                        if (nComputeFixPrice < 0)
                        {
                            ErrorInformationsDetail errDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nComputeFixPrice);
                            String errStr = "<script language= javascript>alert('操作数据库错误：" + errDetail.sErrorDescription + "');</script>";
                            Response.Write(errStr);
                        }
                        else
                        {
                            TraceDebug.nWriteLog(3, "营销管理（价格管理页面层）", "定价试算按钮保存事件：", "&&&&&&&&&&&&&&&&&&&&&&&&&&End");
                            String vsStr;
                            // Navigates the parent window; the inner page's nBuildingID and
                            // nFixPricePlanID are joined with "||" rather than "&", so only
                            // ShowUrl, sPageCode and ReturnUrl are separate outer parameters.
                            vsStr = "<script language=javascript>parent.location.href='../Include/OperatorMain.aspx?sPageCode=PriceManage&ShowUrl=../MarketingManage/PriceCalculation.aspx?nBuildingID=" + rbuildingID.ToString() + "||nFixPricePlanID=" + nInsertResult.ToString() + "&ReturnUrl=../MarketingManage/PriceManage.aspx';</script>";
                            Response.Write(vsStr);
                        }
                    }
                }
            }
        }

        private void rblSetMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The grid is found by the stored name rather than from the sender, so the mode is
            // always applied to the grid last selected by a link or the first-load default.
            String vsOne = txtsdgdName.Text;

            DataGrid vdgd = (DataGrid)Div1.FindControl(vsOne);
            RadioButtonList vrblSetMode = (RadioButtonList)sender;
            // The selected value becomes each entry's nSetMode, while the header text depends on
            // the selected index: index 1 gives "差价(元)" and any other index gives "系数(%)".
            Int32 rSetMode = Int32.Parse(vrblSetMode.SelectedItem.Value);
            String vHeadText = "";

            if (vrblSetMode.SelectedIndex == 1)
                vHeadText = "差价(元)";
            else
                vHeadText = "系数(%)";

            // Each case changes the matching Session list only when it exists; when it is null,
            // the header is still changed but no mode is recorded.
            switch (vsOne)
            {
                case "dgd1":
                    // The floor grid gets no header change here, since its value columns are
                    // headed by floor group names that the update matches against.
                    if (Session["rFloorFactorDetail"] != null)
                    {
                        FloorFactorDetail[] rFloorFactorDetail = (FloorFactorDetail[])Session["rFloorFactorDetail"];
                        for (Int32 i = 0; i < rFloorFactorDetail.Length; i++)
                        {
                            rFloorFactorDetail[i].nSetMode = rSetMode;
                        }
                        Session["rFloorFactorDetail"] = rFloorFactorDetail;
                    }

                    break;
                case "dgd2":
                    // Column 2 is the value column of the single-value grids, the same cell the
                    // update handler reads.
                    vdgd.Columns[2].HeaderText = vHeadText;
                    if (Session["rHouseTypeFactorDetail"] != null)
                    {
                        HouseTypeFactorDetail[] rHouseTypeFactorDetail = (HouseTypeFactorDetail[])Session["rHouseTypeFactorDetail"];
                        for (Int32 i = 0; i < rHouseTypeFactorDetail.Length; i++)
                        {
                            rHouseTypeFactorDetail[i].nSetMode = rSetMode;
                        }
                        Session["rHouseTypeFactorDetail"] = rHouseTypeFactorDetail;
                    }

                    break;
                case "dgd3":
                    vdgd.Columns[2].HeaderText = vHeadText;
                    if (Session["rHouseFactorDetail3"] != null)
                    {
                        HouseFactorDetail[] rHouseFactorDetail = (HouseFactorDetail[])Session["rHouseFactorDetail3"];
                        for (Int32 i = 0; i < rHouseFactorDetail.Length; i++)
                        {
                            rHouseFactorDetail[i].nSetMode = rSetMode;
                        }
                        Session["rHouseFactorDetail3"] = rHouseFactorDetail;
                    }
                    break;
                case "dgd4":
                    // The garden grid has two value columns, 1 and 3, so both headers change
                    // together, matching the two cells read on update.
                    vdgd.Columns[1].HeaderText = vHeadText;
                    vdgd.Columns[3].HeaderText = vHeadText;

                    if (Session["rGradenFactorDetail"] != null)
                    {
                        GradenFactorDetail[] rGradenFactorDetail = (GradenFactorDetail[])Session["rGradenFactorDetail"];
                        for (Int32 i = 0; i < rGradenFactorDetail.Length; i++)
                        {
                            // The mode is set on every entry of the list, so all rows of a group
                            // always share one set mode.
                            rGradenFactorDetail[i].nSetMode = rSetMode;
                        }
                        Session["rGradenFactorDetail"] = rGradenFactorDetail;
                    }
                    break;
                case "dgd5":
                    vdgd.Columns[2].HeaderText = vHeadText;
                    if (Session["rHouseFactorDetail5"] != null)
                    {
                        HouseFactorDetail[] rHouseFactorDetail = (HouseFactorDetail[])Session["rHouseFactorDetail5"];
                        for (Int32 i = 0; i < rHouseFactorDetail.Length; i++)
                        {
                            rHouseFactorDetail[i].nSetMode = rSetMode;
                        }
                        Session["rHouseFactorDetail5"] = rHouseFactorDetail;
                    }

                    break;
                case "dgd6":
                    vdgd.Columns[2].HeaderText = vHeadText;
                    if (Session["rHouseFactorDetail"] != null)
                    {
                        HouseFactorDetail[] rHouseFactorDetail = (HouseFactorDetail[])Session["rHouseFactorDetail"];
                        for (Int32 i = 0; i < rHouseFactorDetail.Length; i++)
                        {
                            rHouseFactorDetail[i].nSetMode = rSetMode;
                        }
                        Session["rHouseFactorDetail"] = rHouseFactorDetail;
                    }

                    break;
                default:
                    break;
            }
        }

        #endregion
	}
}
