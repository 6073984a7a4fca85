/*
 * Batch mortgage-guaranty entry page: it filters sold houses, shows the details of one, and writes
 * one guaranty record for each house ticked in the grid. On first load it fixes the company ID,
 * fills the cascading project, region, building and unit lists plus the house type, sales staff,
 * bank and payment type lists, then queries the house grid. Picking a grid row refreshes the
 * house, customer and contract panels and, for completed rows, reloads the saved guaranty fields.
 * Across postbacks all state lives in control values: txtnCompanyID, txtHouseID, txtContractID,
 * txtProcessID and the grid cells at fixed positions (0 house ID, 1 checkbox, 2 contract ID, 3
 * process ID, 4 completion status).
 */
namespace CALDETEC.Web.Sales.BatchTransaction
{
    using Common;
    using Common.Data;
    using Common.Debug;
    using DataAccess;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// 批量按揭处理 的摘要说明。
    /// </summary>

    public class BatchGuaranty : PageBase
    {
        /// <summary>
        /// ProjectPanel.ascx 的文本内容。
        /// </summary>
        protected System.Web.UI.WebControls.Label lblProject;
        /// <summary> 
        /// 控件“项目名称”。
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlProject;
       
        /// <summary>
        /// ProjectPanel.ascx 的文本内容。
        /// </summary>
        protected System.Web.UI.WebControls.Label lblRegion;
        /// <summary> 
        /// 控件“分区”。
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlRegion;
        
        /// <summary>
        /// ProjectPanel.ascx 的文本内容。
        /// </summary>
        protected System.Web.UI.WebControls.Label lblBuilding;
        /// <summary> 
        /// 控件“楼宇”。
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlBuilding;
        
        /// <summary>
        /// ProjectPanel.ascx 的文本内容。
        /// </summary>
        protected System.Web.UI.WebControls.Label lblUnit;
        /// <summary> 
        /// 控件“单元”。
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlUnit;
        
        /// <summary>
        /// ProjectPanel.ascx 的文本内容。
        /// </summary>
        protected System.Web.UI.WebControls.Label lblHouseType;
        /// <summary> 
        /// 控件“房屋户型”。
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlHouseType;

        /// <summary>
        /// ProjectPanel.ascx 的文本内容。
        /// </summary>
        protected System.Web.UI.WebControls.Label lblSaleArea1;
        /// <summary> 
        /// 控件“销售面积1”。
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtSaleArea;
        
        /// <summary>
        /// Label1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label Label1;

        /// <summary>
        /// txtsCustomerName 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtsCustomerName;

        /// <summary>
        /// rblFinishFlag 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.RadioButtonList rblFinishFlag;

        /// <summary>
        /// ibtSearch 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.ImageButton ibtSearch;

        /// <summary>
        /// Image2 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Image Image2;

        /// <summary>
        /// dgdHouse 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.DataGrid dgdHouse;

        /// <summary>
        /// Image1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Image Image1;

        /// <summary>
        /// Label2 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label Label2;

        /// <summary>
        /// ibtHouseOpen 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.ImageButton ibtHouseOpen;

        /// <summary>
        /// txtHouseCode 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label txtHouseCode;

        /// <summary>
        /// txtBuildArea 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label txtBuildArea;

        /// <summary>
        /// txtHouseType 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label txtHouseType;

        /// <summary>
        /// txtUseArea 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label txtUseArea;

        /// <summary>
        /// txtClosed 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label txtClosed;

        /// <summary>
        /// txtUnitPrice 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label txtUnitPrice;

        /// <summary>
        /// txtGardenArea 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label txtGardenArea;

        /// <summary>
        /// txtTotalPrices 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label txtTotalPrices;

        /// <summary>
        /// txtPublicArea 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label txtPublicArea;

        /// <summary>
        /// pnlHouseData 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Panel pnlHouseData;

        /// <summary>
        /// Image4 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Image Image4;

        /// <summary>
        /// Label3 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label Label3;

        /// <summary>
        /// ibtCustomerOpen 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.ImageButton ibtCustomerOpen;

        /// <summary>
        /// dgdH2C 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.DataGrid dgdH2C;

        /// <summary>
        /// pnlCustomerData 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Panel pnlCustomerData;

        /// <summary>
        /// Image3 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Image Image3;

        /// <summary>
        /// Label4 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label Label4;

        /// <summary>
        /// ibtContractOpen 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.ImageButton ibtContractOpen;

        /// <summary>
        /// lblContractCode 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblContractCode;

        /// <summary>
        /// lblSaleDate 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblSaleDate;

        /// <summary>
        /// lblPaymentName 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblPaymentName;

        /// <summary>
        /// lblSaleTotalPrice 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblSaleTotalPrice;

        /// <summary>
        /// lblDiscount 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblDiscount;

        /// <summary>
        /// lblMorgatPrecent 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblMorgatPrecent;

        /// <summary>
        /// lblMorg 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label lblMorg;

        /// <summary>
        /// pnlContractData 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Panel pnlContractData;

        /// <summary>
        /// Image5 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Image Image5;

        /// <summary>
        /// ibtAdd 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.ImageButton ibtAdd;

        /// <summary>
        /// txtHouseID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtHouseID;

        /// <summary>
        /// txtContractID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtContractID;

        /// <summary>
        /// txtnCompanyID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtnCompanyID;

        /// <summary>
        /// txtProcessID 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtProcessID;

        /// <summary>
        /// Panel1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Panel Panel1;

        /// <summary>
        /// txtTelephone 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtTelephone;

        /// <summary>
        /// txtFinishDate 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtFinishDate;

        /// <summary>
        /// ddlSaleActor 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.DropDownList ddlSaleActor;

        /// <summary>
        /// txtIDCard 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtIDCard;

        /// <summary>
        /// txtLocation 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtLocation;

        /// <summary>
        /// txtHypothecMan 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtHypothecMan;

        /// <summary>
        /// txtHypothecManLocation 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtHypothecManLocation;

        /// <summary>
        /// txtHypothecUser 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtHypothecUser;

        /// <summary>
        /// txtHypothecUserTelephone 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtHypothecUserTelephone;

        /// <summary>
        /// txtHypothecLocation 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtHypothecLocation;

        /// <summary>
        /// txtHypothecUserIDCard 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtHypothecUserIDCard;

        /// <summary>
        /// txtRemark 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.TextBox txtRemark;
      
        /// <summary>
        /// chkSelectAll 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.CheckBox chkSelectAll;
      

        /// <summary>
        /// Label5 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label Label5;

        /// <summary>
        /// Label6 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.Label Label6;

        /// <summary>
        /// ddlMortagageBank 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.WebControls.DropDownList ddlMortagageBank;

        /// <summary>
        /// ddlPaymentType 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>

       
        protected System.Web.UI.WebControls.DropDownList ddlPaymentType;

        /// <summary>
        /// Div2 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;

        /// <summary>
        /// Does work only on the first request; later postbacks rely on view state and the event
        /// handlers wired in InitializeComponent.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!this.Page.IsPostBack)
            {
                // Zero is only a starting value, because one of the two branches below always
                // replaces it.
                int nCompanyID = 0;
                // The request parameter is used only when the session has no company ID; otherwise
                // the session value wins, so a company ID must reach the page through one of the
                // two.
                if (Session["nCompanyID"] == null && Request.Params["nCompanyID"] != null)
                    nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
                else
                    nCompanyID=int.Parse(Session["nCompanyID"].ToString());
                 // Keeping the ID in a text box lets PageRefresh and ddlMortagageBankBind read it
                 // from the control instead of the session.
                 this.txtnCompanyID.Text =nCompanyID.ToString();
                 // Runs the whole initial binding chain: project list, the cascading lists, the
                 // lookup lists and then the house grid.
                 PageRefresh();
             
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent has to run before base.OnInit so that the handlers, including
        /// Page_Load on Load, are attached before the page raises those events.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            // The PageBase hook runs last, after the controls and their handlers are in place.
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
            this.ddlBuilding.SelectedIndexChanged += new System.EventHandler(this.ddlBuilding_SelectedIndexChanged);
            this.ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearch_Click);
            this.chkSelectAll.CheckedChanged+= new System.EventHandler(this.chkSelectAll_CheckedChanged);
  
            this.dgdHouse.PageIndexChanged+= new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdHouse_PageIndexChanged);
            this.dgdHouse.SelectedIndexChanged += new System.EventHandler(this.dgdHouse_SelectedIndexChanged);
            this.ibtHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHouseOpen_Click);
            this.ibtCustomerOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerOpen_Click);
            this.ibtContractOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtContractOpen_Click);
            this.ibtAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAdd_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        /// <summary>
        /// Order matters here: ddlProject must be bound before ProjectSelect reads its selection,
        /// and HouseBind comes last because it reads every filter list this method fills.
        /// </summary>
        private void PageRefresh()
        {
            // If txtnCompanyID does not hold a number, the parse fails silently and the project
            // query runs for company 0.
            int nCompanyID = 0;
            try
            {
                // txtnCompanyID was set in Page_Load just before this call, so normally it holds a
                // valid integer.
                nCompanyID = int.Parse(txtnCompanyID.Text);
            }
            catch { }
            string[] sFieldName = new string[2];
            sFieldName[0] = "nProjectID";
            sFieldName[1] = "sProjectName";
            string sParamName = "";
            string sParamValue = "";
            sParamName = "nCompanyID";
            // The filter value carries its comparison operator with it, so company 5 gives " = 5".
            sParamValue = " = " + nCompanyID.ToString();
            RealtyProjectsDetail[] objRealtyProjectsDetail = new RealtyProjectsDB().GetRealtyProjectsInfo(sFieldName, sParamName, sParamValue);
            DataTable pDataTable = ArraryToDataTable.rConvertArraryToDataTable(objRealtyProjectsDetail, typeof(RealtyProjectsDetail));
            this.ddlProject.DataSource = pDataTable;
            this.ddlProject.DataValueField = "nProjectID";
            this.ddlProject.DataTextField = "sProjectName";
            this.ddlProject.DataBind();
            // Fills the region and house type lists for whichever project is now selected, and
            // resets building and unit; at least one project must be bound or SelectedItem is
            // null.
            ProjectSelect();
            // The sales staff list depends on the current project, so it is bound after the
            // project list.
            this.ddlSaleActorBind(nGetProjectID());
            ddlMortagageBankBind();
            ddlPaymentTypeBind();
            // Queries and binds the house grid with the filters just set up, which also fills the
            // detail panels.
            HouseBind();
        }
        /// <summary>
        /// Binds the users who match the project with nSystemRole 1, preselects the logged-in user
        /// and records the chosen value in the session; it always returns 0.
        /// </summary>
        private int ddlSaleActorBind(int nProjectID)
        {
            string[] sFieldNames = new string[2];
            string[] sParamNames = new string[2];
            string[] sParamValues = new string[2];
            sFieldNames[0] = "nUserID";
            sFieldNames[1] = "sUserName";
            sParamNames[0] = "nProjectID";
            sParamNames[1] = "nSystemRole";
            // Same operator-plus-value format as elsewhere, e.g. project 12 gives "=12".
            sParamValues[0] = "=" + nProjectID.ToString();
            sParamValues[1] = "=1";

            UserAndRoleDetail[] tUserAndRoleDetail = new Role2UserDB().rGetUserRole(sFieldNames, sParamNames, sParamValues);
            System.Data.DataTable tSaleActorData = new System.Data.DataTable();
            // When the query returns nothing, the list is not rebound and keeps whatever items it
            // already had.
            if (tUserAndRoleDetail != null && tUserAndRoleDetail.Length > 0)
            {
                tSaleActorData = ArraryToDataTable.rConvertArraryToDataTable(tUserAndRoleDetail, typeof(UserAndRoleDetail));
                this.ddlSaleActor.DataSource = tSaleActorData;
                this.ddlSaleActor.DataBind();
            }
            string defaultUserID = "-1";
            // Session must hold both nSystemRole and nUserID, since neither read is guarded.
            int nSystemRoleID = int.Parse(Session["nSystemRole"].ToString());
            defaultUserID = Session["nUserID"].ToString();
            if (tUserAndRoleDetail != null)
            {
                for (int i = 0; i < this.ddlSaleActor.Items.Count; i++)
                {
                    // Item values are compared as strings against the session user ID.
                    if (this.ddlSaleActor.Items[i].Value.ToString() == defaultUserID)
                    {
                        // Clearing the selection first means only one item ends up selected.
                        this.ddlSaleActor.SelectedIndex = -1;
                        ddlSaleActor.SelectedIndex = i;
                        break;
                    }
                }
            }

            // A role-1 user who has a matching list is locked to the preselected entry.
            if (nSystemRoleID == 1 && tUserAndRoleDetail != null)
                this.ddlSaleActor.Enabled = false;
            if (tUserAndRoleDetail == null)
            {
                // The inserted catch-all entry takes the current user's ID as its value, not -1,
                // because defaultUserID was replaced from the session two lines earlier.
                this.ddlSaleActor.Items.Insert(0, new ListItem("=所有=", defaultUserID));
                if (ddlSaleActor.SelectedIndex == -1)
                    ddlSaleActor.SelectedIndex = 0;
            }
            // Later code can read the chosen sales operator from Session["SelectOperatorID"].
            Session["SelectOperatorID"] = this.ddlSaleActor.SelectedItem.Value.ToString();
            return 0;
        }
        /// <summary>
        /// Builds the search filter from the lists and text boxes, queries the houses, adds a
        /// readable status column, keeps the page index valid, binds the grid and then refreshes
        /// every detail panel for the selected row.
        /// </summary>
        private void HouseBind()
        {
            ProductBaseDetail pProductBaseDetail = new ProductBaseDetail();
            // These four values are parsed without a guard; each list always holds at least one
            // item, with -1 used as the all-items value.
            pProductBaseDetail.nProjectID = int.Parse(ddlProject.SelectedItem.Value);
            pProductBaseDetail.nBuildingRegionID = int.Parse(ddlRegion.SelectedItem.Value);
            pProductBaseDetail.nBuildingID = int.Parse(ddlBuilding.SelectedItem.Value);
            pProductBaseDetail.nBuildingUnitID = int.Parse(ddlUnit.SelectedItem.Value);
            // The optional filters fall back to fixed defaults when nothing is selected or the
            // text is not a number: finish flag 0, and -1 for house type, sale area, bank and
            // payment type.
            int nFinishFlag = 0;
            try { nFinishFlag = int.Parse(rblFinishFlag.SelectedItem.Value); }
            catch { }
            int nHouseTypeID = -1;
            try { nHouseTypeID = int.Parse(ddlHouseType.SelectedItem.Value); }
            catch { }
            decimal dlSaleArea = new decimal(-1);
            try { dlSaleArea = decimal.Parse(txtSaleArea.Text); }
            catch { }
            int nMortagageBankID = -1;
            try { nMortagageBankID = int.Parse(ddlMortagageBank.SelectedItem.Value); }
            catch { }

            int nPaymentTypeID = -1;
            try { nPaymentTypeID = int.Parse(ddlPaymentType.SelectedItem.Value); }
            catch { }
            string sCustomerName = txtsCustomerName.Text;



            // The data layer receives the location filter object plus each optional filter as a
            // separate argument.
            System.Data.DataTable pHouseData = new ProcessDB().GetGuarantyHouseInfo(pProductBaseDetail, nFinishFlag, nHouseTypeID, sCustomerName, dlSaleArea, nMortagageBankID, nPaymentTypeID);
            this.dgdHouse.DataSource = pHouseData;
            // The column is added after DataSource is set but before DataBind, so the grid still
            // sees it when it binds.
            pHouseData.Columns.Add(new System.Data.DataColumn("sFinishFlag", typeof(string)));
            for (int i = 0; i < pHouseData.Rows.Count; i++)
            {
                System.Data.DataRow dr = pHouseData.Rows[i];
                // Only "0" maps to the first label; any other value, including a null cell whose
                // text is empty, maps to the second.
                if (dr["CompleteStatus"].ToString() == "0")
                    dr["sFinishFlag"] = "未完成";
                else
                    dr["sFinishFlag"] = "已完成";
            }

            // Computes the page count by rounding up, e.g. 23 rows with PageSize 10 gives 23 / 10
            // + 1 = 3 pages, 20 rows gives 2, and 0 rows gives 0.
            int nRecordCount = pHouseData.Rows.Count;
            int nPageCount;
            int nMod = this.dgdHouse.PageSize;
            if (nRecordCount % nMod == 0)
                nPageCount = nRecordCount / nMod;
            else
                nPageCount = nRecordCount / nMod + 1;
            // A narrower search can leave CurrentPageIndex past the last page, and DataGrid
            // refuses to bind with an invalid page index, so it is reset to the first page.
            if (nPageCount <= this.dgdHouse.CurrentPageIndex || this.dgdHouse.CurrentPageIndex < 0)
                this.dgdHouse.CurrentPageIndex = 0;
            this.dgdHouse.DataBind();
            // SelectedIndex counts rows within the current page, so after paging or re-filtering
            // it may point past the rows shown; it is moved back to the first row.
            if (this.dgdHouse.SelectedIndex == -1 || this.dgdHouse.SelectedIndex >= this.dgdHouse.Items.Count)
                this.dgdHouse.SelectedIndex = 0;
            // New guaranties can only be added while the grid lists unfinished houses (filter 0).
            if (nFinishFlag == 0)
                this.ibtAdd.Visible = true;
            else
                this.ibtAdd.Visible = false;
            // DisplayHouseData runs first because it writes txtHouseID, which InitGuaranty reads;
            // DisplayData writes txtContractID, which InitGuaranty may then overwrite.
            DisplayHouseData();
            DisplayData();
            InitGuaranty();
        }
        /// <summary>
        /// Changing the project refills only the dependent lists; the grid is not re-queried until
        /// Search is clicked.
        /// </summary>
        private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ProjectSelect();
        }
        /// <summary>
        /// Refills buildings for the chosen region and resets units.
        /// </summary>
        private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            RegionSelect();
        }
        /// <summary>
        /// Refills units for the chosen building.
        /// </summary>
        private void ddlBuilding_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BuildingSelect();
        }

        /// <summary>
        /// Refills the region and house type lists for the chosen project and always resets
        /// building and unit to the single -1 entry.
        /// </summary>
        private void ProjectSelect()
        {
            int nProjectID = int.Parse(ddlProject.SelectedItem.Value);
            // -1 is the all-projects value, so there is no region or house type query for it.
            if (nProjectID != -1)
            {
                string[] sFieldName = new string[2];
                string sParamName = "";
                string sParamValue = "";
                sFieldName[0] = "nRegionID";
                sFieldName[1] = "sRegionName";
                sParamName = "nProjectID";
                // Same operator-plus-value filter format, e.g. project 3 gives " = 3".
                sParamValue = " = " + nProjectID.ToString();
                BuildingRegionsDetail[] objBuildingRegionsDetail = new BuildingRegionsDB().GetBuildingRegionsInfo(sFieldName, sParamName, sParamValue);
                DataTable pDataTable = ArraryToDataTable.rConvertArraryToDataTable(objBuildingRegionsDetail, typeof(BuildingRegionsDetail));
                this.ddlRegion.DataSource = pDataTable;
                this.ddlRegion.DataValueField = "nRegionID";
                this.ddlRegion.DataTextField = "sRegionName";
                // The -1 row is inserted into the table after DataSource is set; DataBind reads
                // the table only now, so this entry appears first.
                DataRow dr = pDataTable.NewRow();
                dr["nRegionID"] = "-1";
                dr["sRegionName"] = "所有";
                pDataTable.Rows.InsertAt(dr, 0);
                this.ddlRegion.DataBind();

                // House types are matched on nProjectID; the "*" field list asks for all columns
                // so nHouseTypeID and sHouseTypeCode are present.
                HouseTypesDetail[] pHouseTypesDetail = new CALDETEC.DataAccess.HouseTypesDB().GetHouseTypesInfo("*", "nProjectID", "=" + nProjectID.ToString());
                pDataTable = ArraryToDataTable.rConvertArraryToDataTable(pHouseTypesDetail, typeof(HouseTypesDetail));
                this.ddlHouseType.DataSource = pDataTable;
                this.ddlHouseType.DataValueField = "nHouseTypeID";
                this.ddlHouseType.DataTextField = "sHouseTypeCode";
                dr = pDataTable.NewRow();
                dr["nHouseTypeID"] = "-1";
                dr["sHouseTypeCode"] = "所有";
                pDataTable.Rows.InsertAt(dr, 0);
                this.ddlHouseType.DataBind();

            }
            else
            {
                // Without a specific project, region falls back to the single -1 entry, while the
                // house type list keeps its current items.
                this.ddlRegion.Items.Clear();
                this.ddlRegion.Items.Add("所有");
                this.ddlRegion.Items[0].Value = "-1";
            }
            // Building and unit always go back to the -1 entry because their parent has changed.
            this.ddlBuilding.Items.Clear();
            this.ddlBuilding.Items.Add("所有");
            this.ddlBuilding.Items[0].Value = "-1";
            this.ddlUnit.Items.Clear();
            this.ddlUnit.Items.Add("所有");
            this.ddlUnit.Items[0].Value = "-1";

        }
        /// <summary>
        /// Mirrors ProjectSelect one level down: loads buildings for the region, or a single -1
        /// entry, and always resets the unit list.
        /// </summary>
        private void RegionSelect()
        {
            int nRegionID = int.Parse(ddlRegion.SelectedItem.Value);
            if (nRegionID != -1)
            {
                string[] sFieldName = new string[2];
                string sParamName = "";
                string sParamValue = "";
                sFieldName[0] = "nBuildingID";
                sFieldName[1] = "sBuildingName";
                sParamName = "nRegionID";
                sParamValue = " = " + nRegionID.ToString();
                BuildingsDetail[] objBuildingsDetail = new BuildingsDB().GetBuildingsInfo(sFieldName, sParamName, sParamValue);
                DataTable pDataTable = ArraryToDataTable.rConvertArraryToDataTable(objBuildingsDetail, typeof(BuildingsDetail));
                this.ddlBuilding.DataSource = pDataTable;
                this.ddlBuilding.DataValueField = "nBuildingID";
                this.ddlBuilding.DataTextField = "sBuildingName";
                DataRow dr = pDataTable.NewRow();
                // The -1 placeholder lets HouseBind parse ddlBuilding even when no building is
                // chosen.
                dr["nBuildingID"] = "-1";
                dr["sBuildingName"] = "所有";
                pDataTable.Rows.InsertAt(dr, 0);
                this.ddlBuilding.DataBind();
            }
            else
            {
                this.ddlBuilding.Items.Clear();
                this.ddlBuilding.Items.Add("所有");
                this.ddlBuilding.Items[0].Value = "-1";
            }
            this.ddlUnit.Items.Clear();
            this.ddlUnit.Items.Add("所有");
            this.ddlUnit.Items[0].Value = "-1";
        }
        /// <summary>
        /// Loads units for the chosen building, or the single -1 entry when no building is chosen.
        /// </summary>
        private void BuildingSelect()
        {
            int nBuildingID = int.Parse(ddlBuilding.SelectedItem.Value);
            if (nBuildingID != -1)
            {
                // Units come from a per-building lookup rather than the field-list query used for
                // regions and buildings.
                UnitDetail[] objUnitDetail = new BuildingsDB().GetBuildingUnit(nBuildingID);
                // When the lookup returns null, the unit list is not rebound.
                if (objUnitDetail != null)
                {
                    DataTable pDataTable = ArraryToDataTable.rConvertArraryToDataTable(objUnitDetail, typeof(UnitDetail));
                    this.ddlUnit.DataSource = pDataTable;
                    // The value is nUnitSN, and HouseBind passes it as nBuildingUnitID in the
                    // search filter.
                    this.ddlUnit.DataValueField = "nUnitSN";
                    this.ddlUnit.DataTextField = "sUnitName";
                    DataRow dr = pDataTable.NewRow();
                    dr["nUnitSN"] = "-1";
                    dr["sUnitName"] = "所有";
                    pDataTable.Rows.InsertAt(dr, 0);
                    this.ddlUnit.DataBind();
                }
            }
            else
            {
                this.ddlUnit.Items.Clear();
                this.ddlUnit.Items.Add("所有");
                this.ddlUnit.Items[0].Value = "-1";
            }

        }
        /// <summary>
        /// Each toggle flips the panel's visibility and swaps the button between two images so that
        /// the icon matches the new state.
        /// </summary>
        private void ibtHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.pnlHouseData.Visible = !(this.pnlHouseData.Visible);
            if (this.pnlHouseData.Visible)
                this.ibtHouseOpen.ImageUrl = "../../Images/tan-08.gif";
            else
                this.ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
        }
        /// <summary>
        /// Hides or shows the customer grid together with its panel.
        /// </summary>
        private void ibtCustomerOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.pnlCustomerData.Visible = !(this.pnlCustomerData.Visible);
            this.dgdH2C.Visible = this.pnlCustomerData.Visible;
            if (this.pnlCustomerData.Visible)
                this.ibtCustomerOpen.ImageUrl = "../../Images/tan-08.gif";
            else
                this.ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
        }
        /// <summary>
        /// Same toggle as the other two panels, for the contract details.
        /// </summary>
        private void ibtContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.pnlContractData.Visible = !(this.pnlContractData.Visible);
            if (this.pnlContractData.Visible)
                this.ibtContractOpen.ImageUrl = "../../Images/tan-08.gif";
            else
                this.ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
        }
        /// <summary>
        /// Re-runs the query with the current filters; the page index is kept unless it now falls
        /// out of range.
        /// </summary>
        private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            HouseBind();
        }
        /// <summary>
        /// Refreshes the detail panels for the newly chosen row from the data already bound,
        /// without re-querying the house list.
        /// </summary>
        private void dgdHouse_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            DisplayHouseData();
            DisplayData();
            InitGuaranty();
        }

        /// <summary>
        /// Walks only the rows on the current grid page, because a paged DataGrid holds just those
        /// items, and saves one guaranty for each ticked row.
        /// </summary>
        private void ibtAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            for (int i = 0; i < this.dgdHouse.Items.Count; i++)
            {
                // Column 1 is a template column holding the checkbox named chkSelect.
                if (((CheckBox)this.dgdHouse.Items[i].Cells[1].FindControl("chkSelect")).Checked)
                {
                    // Columns 0, 2 and 3 must contain numeric IDs as text; a non-number throws
                    // here and ends the loop, since this parsing is outside GuarantySave's try.
                    int nHouseID = int.Parse(this.dgdHouse.Items[i].Cells[0].Text);
                    int nContractID = int.Parse(this.dgdHouse.Items[i].Cells[2].Text);
                    int nProcessID = int.Parse(this.dgdHouse.Items[i].Cells[3].Text);
                    // Each save handles its own errors, so a failed house shows an alert and the
                    // loop goes on to the next ticked row; the grid is not rebound afterwards.
                    GuarantySave(nHouseID,nContractID, nProcessID);
                }
            }
        }
        /// <summary>
        /// Every selected house gets the same form values; only the house, contract and process IDs
        /// differ between calls.
        /// </summary>
        private void GuarantySave(int nHouseID,int nContractID,int nProcessID)
        {
            try
            {
                int nError = 0;
                OperatorDetail rOperatorDetail = new OperatorDetail();
                // The page's operator record is what is passed to the process update below.
                rOperatorDetail = this.rOperatorDetail;
                GuarantyDetail pGuarantyDetail = new GuarantyDetail();
                pGuarantyDetail.nContractID =nContractID;
                pGuarantyDetail.nHouseID = nHouseID;
                // The project comes from PageBase's nGetProjectID, not from this row.
                pGuarantyDetail.nProjectID = this.nGetProjectID();
                pGuarantyDetail.sHypothecLocation = txtHypothecLocation.Text;
                pGuarantyDetail.sHypothecMan = txtHypothecMan.Text;
                pGuarantyDetail.sHypothecManLocation = txtHypothecManLocation.Text;
                pGuarantyDetail.sHypothecUser = txtHypothecUser.Text;
                pGuarantyDetail.sHypothecUserIDCard = txtHypothecUserIDCard.Text;
                pGuarantyDetail.sHypothecUserTelephone = txtHypothecUserTelephone.Text;
                pGuarantyDetail.sIDCard = txtIDCard.Text;
                pGuarantyDetail.sLocation = txtLocation.Text;
                pGuarantyDetail.sRemark = txtRemark.Text;
                pGuarantyDetail.sTelephone = txtTelephone.Text;
                // These three assignments share one try, so a failure stops the rest: an empty
                // staff list skips all three, and a bad date keeps the user fields but leaves
                // dtFinishDate at its default.
                try
                {
                    pGuarantyDetail.nUserID = int.Parse(ddlSaleActor.SelectedItem.Value);
                    pGuarantyDetail.sUserName = this.ddlSaleActor.SelectedItem.Text;
                    pGuarantyDetail.dtFinishDate = DateTime.Parse(this.txtFinishDate.Text);
                }
                catch { }
                //填写销售过户资料
                ProcessEntryDetail pProcessEntryDetail = new ProcessDB().GetSaleProcessesInfo(nProcessID);
                // Only an unfinished process is saved; for a process that is already complete
                // nothing is written and no message is shown.
                if (pProcessEntryDetail.nCompleteStatus == 0)
                {
                    // Inserts the guaranty first, then marks the sale process finished as of
                    // today, then updates the house status by contract.
                    nError = new GuarantyDB().nInsertGuaranty(pGuarantyDetail);
                    pProcessEntryDetail.dtFinishTime = DateTime.Today;
                    // Setting status 1 makes the row count as complete, so InitGuaranty later
                    // reloads its saved data (grid column 4 == "1").
                    pProcessEntryDetail.nCompleteStatus = 1;
                    nError = new CALDETEC.BusinessRules.ProcessMng().nUpdateSalesProcess(pProcessEntryDetail, rOperatorDetail);
                    nError = new HousesDB().nModifyStatusByContract(nContractID);
                }
                // A nonzero code is looked up for its description and shown to the user as a
                // script alert.
                if (nError != 0)
                {
                    //数据库错误信息提示
                    ErrorInformationsDetail errMessage = new ErrorInformationsDB().GetErrorInformationsInfo(nError);
                    // The description is placed inside a quoted script string as it stands.
                    string s = "<script language= javascript>alert('操作数据库错误：" + errMessage.sErrorDescription + "');</script>";
                    Response.Write(s);
                }
            }
            catch
            {
                // Any exception in the save, such as a failed lookup or update, ends up in this
                // generic alert.
                string s = "<script language= javascript>alert('操作数据库错误！--修改错误');</script>";
                Response.Write(s);

            }
        }
        /// <summary>
        /// The DataGrid only records the requested page; HouseBind must re-query and rebind for the
        /// new page to show.
        /// </summary>
        private void dgdHouse_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            this.dgdHouse.CurrentPageIndex = e.NewPageIndex;
            HouseBind();
        }
        /// <summary>
        /// Reads the house ID from column 0 of the selected row and fills the house labels, or
        /// blanks them when there is no usable row.
        /// </summary>
        private void DisplayHouseData()
        {
            int nHouseID = 0;
            try
            {
                // With no selected row or non-numeric text, the exception is swallowed and
                // nHouseID stays 0.
                nHouseID = int.Parse(dgdHouse.SelectedItem.Cells[0].Text);
                // txtHouseID is the value InitGuaranty later uses to look up an existing guaranty.
                txtHouseID.Text = nHouseID.ToString();
            }
            catch
            {
            }
            if (nHouseID != 0)
            {
                HousesDetail pHousesDetail = new HousesDB().GetHousesInfo(nHouseID);
                // A null result leaves the labels as they were.
                if (pHousesDetail != null)
                {
                    this.txtHouseCode.Text = pHousesDetail.sHouseCode;
                    this.txtHouseType.Text = pHousesDetail.sHouseTypeName;
                    // The "n2" format gives two decimals with group separators, e.g. 1234.5
                    // becomes "1,234.50" under an English-style culture.
                    this.txtBuildArea.Text = pHousesDetail.dlBuildArea.ToString("n2");
                    this.txtPublicArea.Text = pHousesDetail.dlPublicArea.ToString("n2");
                    this.txtUnitPrice.Text = pHousesDetail.dlUnitPrice.ToString("n2");
                    this.txtUseArea.Text = pHousesDetail.dlUseArea.ToString("n2");
                    this.txtGardenArea.Text = pHousesDetail.dlGardenArea.ToString("n2");
                    // This label shows the terrace area.
                    this.txtClosed.Text = pHousesDetail.dlTerraceArea.ToString("n2");
                    this.txtTotalPrices.Text = pHousesDetail.dlTotalPrices.ToString("n2");

                }
            }
            else
            {
                // Blank labels mark that no row is selected.
                this.txtHouseCode.Text = "";
                this.txtHouseType.Text = "";
                this.txtBuildArea.Text = "";
                this.txtPublicArea.Text = "";
                this.txtUnitPrice.Text = "";
                this.txtUseArea.Text = "";
                this.txtGardenArea.Text = "";
                this.txtClosed.Text = "";
                this.txtTotalPrices.Text = "";
            }
        }
        /// <summary>
        /// Fills the customer grid for the selected row's contract and then the contract labels,
        /// blanking them when there is no contract ID.
        /// </summary>
        private void DisplayData()
        {
            //客户基本资料
            int nContractID = 0;
            try
            {
                // Column 2 holds the contract ID and column 3 the process ID; if either fails to
                // parse, the rest of this block is skipped.
                nContractID = int.Parse(dgdHouse.SelectedItem.Cells[2].Text);
                this.txtContractID.Text = nContractID.ToString();
                this.txtProcessID.Text = int.Parse(dgdHouse.SelectedItem.Cells[3].Text).ToString();
            }
            catch
            {
            }

            // The query asks for all columns of House2Customer rows matching the contract, e.g.
            // contract 42 gives "=42".
            string[] sFieldNames = new string[1];
            string[] sParamNames = new string[1];
            string[] sParamValues = new string[1];
            sFieldNames[0] = "*";
            sParamNames[0] = "nContractID";
            sParamValues[0] = "=" + nContractID;
            DataTable pH2CData = new DataTable();
            DataRow pDataRow = null;
            CustomersDetail pCustomersDetail = null;
            // The table's columns are declared up front so the grid still binds with the right
            // columns when no rows are found.
            pH2CData.Columns.Add(new DataColumn("nCustomerID", typeof(int)));
            pH2CData.Columns.Add(new DataColumn("sName", typeof(string)));
            pH2CData.Columns.Add(new DataColumn("sFirstTelephone", typeof(string)));
            pH2CData.Columns.Add(new DataColumn("sRegisteredAddress", typeof(string)));
            House2CustomerDetail[] pHouse2CustomerDetail = null;
            // Without a contract ID there is no query, and the array stays null.
            if (nContractID != 0)
                pHouse2CustomerDetail = new House2CustomerDB().GetHouse2CustomerInfo(sFieldNames, sParamNames, sParamValues);
            // A null result is logged, and the empty table is still bound below so the grid
            // clears.
            if (pHouse2CustomerDetail == null)
            {
                int nErrorID = 0;
                string sDebugInformation = "认购房间(查询H2C 资料不存在)";
                string sSourceFile = "DisplayH2C";
                TraceDebug.nWriteLog(nErrorID, sDebugInformation, sSourceFile, "sQueryContent=" + sFieldNames + ", sParamName=" + sParamNames + ", sParamValue=" + sParamValues);
            }
            else
            {
                for (int i = 0; i < pHouse2CustomerDetail.Length; i++)
                {
                    pDataRow = pH2CData.NewRow();
                    pDataRow["nCustomerID"] = pHouse2CustomerDetail[i].nCustomerID;
                    // Each customer's details need a separate lookup by customer ID.
                    pCustomersDetail = new CustomersDB().GetCustomersInfo(pHouse2CustomerDetail[i].nCustomerID);
                    pDataRow["sName"] = pCustomersDetail.sName;
                    pDataRow["sFirstTelephone"] = pCustomersDetail.sFirstTelephone;
                    pDataRow["sRegisteredAddress"] = pCustomersDetail.sRegisteredAddress;
                    // Inserting at i is the same as appending here, because i always equals the
                    // current row count.
                    pH2CData.Rows.InsertAt(pDataRow, i);
                }
            }
            this.dgdH2C.DataSource = pH2CData;
            this.dgdH2C.DataBind();

            //合同相关资料
            if (nContractID != 0)
            {
                ContractsDetail pContractsDetail = new ContractsDB().GetContractsInfo(nContractID);
                if (pContractsDetail != null)
                {
                    this.lblContractCode.Text = pContractsDetail.sContractNo;
                    // The discount may be stored as a fraction or as a percentage: 0.95 is shown
                    // as 95.00, while 98 is shown as 98.00.
                    if (pContractsDetail.dlDiscount < 1)
                        this.lblDiscount.Text = (pContractsDetail.dlDiscount * 100).ToString("n2");
                    else
                        this.lblDiscount.Text = pContractsDetail.dlDiscount.ToString("n2");
                    // The loan amount and sale total use the same two-decimal format as the house
                    // labels.
                    this.lblMorg.Text = pContractsDetail.dlTakeMoney.ToString("n2");
                    this.lblPaymentName.Text = pContractsDetail.sPaymentMethod;
                    // The "d" format gives the short date pattern of the current culture.
                    this.lblSaleDate.Text = pContractsDetail.dtSalesTime.ToString("d");
                    this.lblSaleTotalPrice.Text = pContractsDetail.dlSaleTotalPrices.ToString("n2");
                    // The loan ratio is always treated as a fraction, e.g. 0.7 is shown as 70.00.
                    this.lblMorgatPrecent.Text = (pContractsDetail.dlTakeRatio * 100).ToString("n2");
                }
            }
            else
            {
                this.lblContractCode.Text = "";
                this.lblDiscount.Text = "";
                this.lblDiscount.Text = "";
                this.lblMorg.Text = "";
                this.lblPaymentName.Text = "";
                this.lblSaleDate.Text = "";
                this.lblSaleTotalPrice.Text = "";
                this.lblMorgatPrecent.Text = "";
            }
        }
        /// <summary>
        /// For a completed row it reloads the saved guaranty into the form; otherwise, or when the
        /// grid is empty, it only defaults the finish date to today.
        /// </summary>
        private void InitGuaranty()
        {
            // With no rows, SelectedItem would be null, so this branch is skipped.
            if (this.dgdHouse.Items.Count > 0)
            {
                try
                {
                    // Column 4 holds the completion status; "1" means a guaranty has already been
                    // saved for this house.
                    if (this.dgdHouse.SelectedItem.Cells[4].Text == "1")
                    {
                        // Relies on txtHouseID having been set by DisplayHouseData earlier in the
                        // same refresh.
                        GuarantyDetail[] pGuarantyDetail = new GuarantyDB().GetGuarantyInfo("*", "nHouseID", "= " + txtHouseID.Text);
                        // Only the first returned record is used, even if several match.
                        if (pGuarantyDetail != null)
                        {
                            // This replaces the contract ID that DisplayData put in txtContractID
                            // with the one stored on the guaranty.
                            this.txtContractID.Text = pGuarantyDetail[0].nContractID.ToString();
                            this.txtFinishDate.Text = pGuarantyDetail[0].dtFinishDate.ToShortDateString();
                            this.txtHypothecLocation.Text = pGuarantyDetail[0].sHypothecLocation;
                            this.txtHypothecMan.Text = pGuarantyDetail[0].sHypothecMan;
                            this.txtHypothecManLocation.Text = pGuarantyDetail[0].sHypothecManLocation;
                            this.txtHypothecUser.Text = pGuarantyDetail[0].sHypothecUser;
                            this.txtHypothecUserIDCard.Text = pGuarantyDetail[0].sHypothecUserIDCard;
                            this.txtHypothecUserTelephone.Text = pGuarantyDetail[0].sHypothecUserTelephone;
                            this.txtIDCard.Text = pGuarantyDetail[0].sIDCard;
                            this.txtLocation.Text = pGuarantyDetail[0].sLocation;
                            this.txtRemark.Text = pGuarantyDetail[0].sRemark;
                            this.txtTelephone.Text = pGuarantyDetail[0].sTelephone;
                            // Preselects the saved sales person in the list if that user is
                            // present there.
                            this.ddlSelected(this.ddlSaleActor, pGuarantyDetail[0].nUserID.ToString());
                           
                        }
                    }
                    else this.txtFinishDate.Text = DateTime.Now.ToShortDateString();
                }
                catch { ;}
            }
            
            else
                this.txtFinishDate.Text = DateTime.Now.ToShortDateString();
        }
        /// <summary>
        /// Selects the item whose value equals ID; an empty ID, or an ID with no matching item,
        /// leaves the current selection unchanged.
        /// </summary>
        private void ddlSelected(DropDownList ddlObject, string ID)
        {
            if (ID != "")
            {
                for (int i = 0; i < ddlObject.Items.Count; i++)
                {
                    if (ID == ddlObject.Items[i].Value.ToString())
                    {
                        // DropDownList does not allow two selected items, so the old selection is
                        // cleared before the new item is marked.
                        ddlObject.SelectedIndex = -1;
                        ddlObject.Items[i].Selected = true;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Copies the header checkbox state to every row checkbox on the current page only.
        /// </summary>
        private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
        {
            bool bChecked = chkSelectAll.Checked;
            for (int i = 0; i < dgdHouse.Items.Count; i++)
            {
                ((CheckBox)this.dgdHouse.Items[i].Cells[1].FindControl("chkSelect")).Checked = bChecked;
            }

        }
        /// <summary>
        /// Appends one item per bank of the company to whatever items the list already has; it is
        /// called only from PageRefresh on the first load.
        /// </summary>
        private void ddlMortagageBankBind()
        {
            // The company filter comes from txtnCompanyID, e.g. company 5 gives "= 5".
            BanksDetail[] pBanksDetail = new BanksDB().GetBanksInfo("*", "nCompanyID", "= " + txtnCompanyID.Text);
            if (pBanksDetail != null)
            {
                for (int i = 0; i < pBanksDetail.Length; i++)
                    ddlMortagageBank.Items.Add(new ListItem(pBanksDetail[i].sBankName, pBanksDetail[i].nBankID.ToString()));
            }
        }
        /// <summary>
        /// Appends the payment templates of the current project to the list; the value is the
        /// template ID that HouseBind parses as nPaymentTypeID.
        /// </summary>
        private void ddlPaymentTypeBind()
        {
            PaymentTemplateDetail[] pPaymentTemplateDetail = new PaymentTemplateDB().GetPaymentTemplateInfo("*", "nProjectID", "=" + nGetProjectID().ToString());
            if (pPaymentTemplateDetail != null)
            {
                for (int i = 0; i < pPaymentTemplateDetail.Length; i++)
                    ddlPaymentType.Items.Add(new ListItem(pPaymentTemplateDetail[i].sTemplateName, pPaymentTemplateDetail[i].nTemplateID.ToString()));
            }
        }
    }
}
