/*
 * Runs the page where a house's title registration is entered and saved against its sales contract
 * and sale process step. On first load it reads the house, contract and process IDs from the query
 * string and locks the house. It then works out default fees from runtime parameters, fills the
 * form from any existing record, and binds the grid of supporting documents. The IDs live in
 * hidden text boxes, so they survive postbacks. Two save buttons write the record, rebuild the
 * agency payment list, release the lock and redirect. The button-list control drives the document
 * editor, which keeps its Add or Modify mode in txtsStatus.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.BusinessRules;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Web.Toolkit;
using CALDETEC.Web.Include;
using CALDETEC.Common;
using CALDETEC.Web;
namespace Web.Sales
{
    /// <summary>
    /// 销售管理
    /// 售楼指引
    /// 产权登记
    /// </summary>
    public class HousePaper : CALDETEC.Web.PageBase
    {
        protected System.Web.UI.WebControls.TextBox txtOnRecordDate;//网上备案日期
        protected System.Web.UI.WebControls.TextBox txtHaveRecordDate;//有效备案日期
        protected System.Web.UI.WebControls.TextBox txtHousePaperCode;//产权合并证编号 
        protected System.Web.UI.WebControls.TextBox txtHousePaperCharge;//产权登记费
        protected System.Web.UI.WebControls.TextBox txtTransactDate;
        protected System.Web.UI.WebControls.TextBox txtStampTax ;//印花费契约
        protected System.Web.UI.WebControls.TextBox txtOtherCharge ;//其它费用
        protected System.Web.UI.WebControls.TextBox txtContractTax;//契证税
        protected System.Web.UI.WebControls.TextBox txtRemark;//备注
        /// <summary>
        /// Holds the house ID from the query string. Every handler parses it with int.Parse, so it
        /// must stay numeric across postbacks.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtHouseID;
        protected System.Web.UI.WebControls.TextBox txtContractID;//合同标识
        /// <summary>
        /// Holds the sale process ID. It is parsed to load the process entry whose completion state
        /// picks between recalculating fees and showing the finish date.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtProcessID;
        protected System.Web.UI.WebControls.TextBox txtTranBankDate;//转银行日期
        protected System.Web.UI.WebControls.Image Image2;
        /// <summary>
        /// Set from the ReturnUrl query parameter on first load only. As a plain field it does not
        /// keep its value across postbacks.
        /// </summary>
        protected System.String strReturnUrl;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected System.Web.UI.WebControls.RangeValidator rgvDate1;
        protected System.Web.UI.WebControls.RangeValidator rgvDate2;
        protected System.Web.UI.WebControls.RangeValidator rgvDate5;
        protected System.Web.UI.WebControls.RangeValidator rgvDate6;
        protected System.Web.UI.WebControls.ImageButton ImgBtnAdd;
        protected System.Web.UI.WebControls.ImageButton ImgBtnClose;
        protected System.Web.UI.WebControls.TextBox txtApplique;
        protected System.Web.UI.WebControls.TextBox txtBlueStampJoinCharge;
        protected System.Web.UI.WebControls.TextBox txtTotal;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator4;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator5;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator6;
        protected System.Web.UI.WebControls.RegularExpressionValidator revGreenArea;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox txtMappingMoney;
        protected System.Web.UI.WebControls.TextBox txtPublicMaintainFund;
        protected System.Web.UI.WebControls.TextBox txtTradeCharge;
        protected System.Web.UI.WebControls.RegularExpressionValidator Regularexpressionvalidator7;
        protected System.Web.UI.WebControls.ImageButton ibtAgencyPayment1;
        protected System.Web.UI.WebControls.Panel pnlUC;
        /// <summary>
        /// Instance fields do not survive a postback, so every handler that needs this re-reads it
        /// from Session["nUserID"].
        /// </summary>
        private int nUserID;

        protected TextBox txtOrder;//代收费清单的序号
        protected System.Web.UI.WebControls.Panel pnlHousePaper;
        protected System.Web.UI.WebControls.Image Image1;
        protected System.Web.UI.WebControls.ImageButton ibtHousePaper;
        protected System.Web.UI.WebControls.ImageButton ibtDetail;
        protected System.Web.UI.WebControls.DataGrid dgdAppendDetail;
        protected System.Web.UI.WebControls.RadioButtonList rdoAcceptState;
        protected System.Web.UI.WebControls.Panel pnlAppendDetail;
        protected System.Web.UI.WebControls.TextBox txtMark;
        /// <summary>
        /// Shown inside pnlUC and filled by ShowData when the agency payment button is clicked.
        /// </summary>
        protected UCAgencyPayment MyUCAgencyPayment;
        /// <summary>
        /// Holds the editor mode for the document detail. ibtInsert sets "AddNew" and ibtUpdate
        /// sets "Modify"; SaveRecord updates only on "Modify" and inserts for any other value.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtsStatus;
        protected System.Web.UI.WebControls.TextBox txtAcceptTime;
        protected System.Web.UI.WebControls.TextBox txtTakePaperDate;  //领产权证日期
        protected System.Web.UI.WebControls.TextBox txtTakePaperCertificate; //领证凭单
        protected System.Web.UI.WebControls.ImageButton ibtnSave;
        protected System.Web.UI.WebControls.TextBox txtHousePaperTogetherCode;//联件产权证编号
        /// <summary>
        /// Parsed as an int on save: 0 sends the record to nInsertHousePapers, and any other value
        /// sends it to nUpdateHousePapers. It is also the key for the document grid.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtHousePaperID;//产权登记标识
        protected System.Web.UI.WebControls.TextBox txtTakePaperMan;
        protected System.Web.UI.WebControls.TextBox txtUnitiveCode;//联合编号
        protected System.Web.UI.WebControls.DropDownList ddlDataName;
        protected System.Web.UI.WebControls.TextBox txtAcceptName;
        protected System.Web.UI.WebControls.DropDownList ddlCustomerSort;
        protected System.Web.UI.WebControls.TextBox txtRockRegistDate;
        protected System.Web.UI.WebControls.TextBox txtConsigner;
        protected System.Web.UI.WebControls.RadioButtonList rdoPaymentStatus;
        /// <summary>
        /// Declared as a plain UserControl and cast to UCButtonList in OnInit so its five buttons
        /// can be wired to this page.
        /// </summary>
        protected System.Web.UI.UserControl myUCButtonList;

        /// <summary>
        /// Does its work only on the first GET. The order matters: contract, then lock, then
        /// defaults, then the existing record, then the stamp tax recalculation, and last the grid
        /// and dropdowns. Later steps overwrite text boxes filled by earlier ones.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {

            if (!this.Page.IsPostBack)
            {
                if (Request.Params["nProcessID"] != null)
                {
                    txtProcessID.Text = Request.Params["nProcessID"].ToString();
                }
                // nHouseID is required. Without it the method returns before anything is loaded or
                // locked, and the form stays empty.
                if(Request.Params["nHouseID"]!=null)
                {
                    txtHouseID.Text = Request.Params["nHouseID"].ToString();
                }
                else
                {
                    return;
                }
                // If both ProcessID and nProcessID are present, ProcessID is read second and wins.
                if (Request.Params["ProcessID"] != null)
                {
                    txtProcessID.Text = Request.Params["ProcessID"].ToString();
                }
                strReturnUrl = "";
                if (Request.Params["ReturnUrl"] != null)
                    strReturnUrl = Request.Params["ReturnUrl"].ToString();
                if (Request.Params["nContractID"] != null)
                {
                    txtContractID.Text = Request.Params["nContractID"] ;
                }
                ContractsDB objContractsDB = new ContractsDB();
                // int.Parse throws when nContractID was not supplied, because txtContractID is
                // then empty or holds markup text.
                ContractsDetail objContract = objContractsDB.GetContractsInfo(int.Parse(txtContractID.Text));
                // An nIsLendPayment of 0 selects the first radio option. Any other value selects
                // the second.
                if (objContract.nIsLendPayment == 0)
                    rdoPaymentStatus.SelectedIndex = 0;
                else
                    rdoPaymentStatus.SelectedIndex = 1;
                txtTakePaperDate.Text=System.DateTime.Now.ToShortDateString();
                txtAcceptTime.Text = System.DateTime.Now.ToShortDateString();
                nUserID = int.Parse(Session["nUserID"].ToString());

                //锁定房源

                ProductLockDetail  m_ProductLockDetail = new ProductLockDetail();
                // nLockStatus 0 asks nLockProduct to lock product type 1 with this house ID for
                // the current user. The unlock calls later send the same fields with status 1.
                m_ProductLockDetail.nLockStatus = 0;
                m_ProductLockDetail.nLockUserID = nUserID;
                m_ProductLockDetail.nProductID= int.Parse(txtHouseID.Text);
                m_ProductLockDetail.nProductType = 1 ;
                m_ProductLockDetail.sLockReason = "产权登记" ;
                ProcessMng objProcessMng = new ProcessMng();
                int  n =  objProcessMng.nLockProduct(m_ProductLockDetail);
               
                // A negative result sends the user back to the house page.
                // Response.Redirect(string) ends the response, so nothing below runs on that path.
                if (n < 0)
                {
                    Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+txtHouseID.Text);
                }

                //取产权费用默认值,取得合同信息
                objContract = new ContractsDetail();
                // Any exception in this block is swallowed. Then the contract tax and mapping fee
                // boxes keep whatever text they already had.
                try
                {
                    objContract = objContractsDB.GetContractsInfo(int.Parse(txtContractID.Text));
                    // Both rates default to 0.01. They change only when matching HouseTaxRate
                    // parameter rows are found.
                    decimal decHousePaperRate = (decimal)0.01;
                    decimal decFinishBuildRates = (decimal)0.01;
                    double dblContractTax = 0;
                    RunTimeParameterDB objRunTimeParameterDB = new RunTimeParameterDB();
                    RunTimeParameterDetail[] objRunTimeParameterDetail = objRunTimeParameterDB.GetRunTimeParameterInfo("*", "sParameterName", "='HouseTaxRate'");
                    if (objRunTimeParameterDetail !=null)
                    {
                        for (int i = 0; i < objRunTimeParameterDetail.Length; i++)
                        {
                            // The HouseTaxRate rows are told apart by nID. Row 7 sets the
                            // finish-build area rate, row 2 sets the contract tax rate, and any
                            // other nID is ignored.
                            switch (objRunTimeParameterDetail[i].nID)
                            {
                                case 7:
                                    decFinishBuildRates = decimal.Parse(objRunTimeParameterDetail[i].sParameterValue);
                                    break;
                                case 2:
                                    decHousePaperRate = decimal.Parse(objRunTimeParameterDetail[i].sParameterValue);
                                    break;
                            }
                        }
                    }
                    //契证税
                    dblContractTax = (double)System.Math.Round((objContract.dlSaleTotalPrices + objContract.dlAreaCompensateMoney) * decHousePaperRate, 0);
                    // Contract tax is (sale total + area compensation) × rate, rounded to whole
                    // units. For example, (800000 + 20000) × 0.01 = 8200. Math.Round with no mode
                    // rounds halves to even.
                    txtContractTax.Text = dblContractTax.ToString();
                    // The mapping fee is finish-build area × rate, rounded to whole units. For
                    // example, 95.5 × 0.01 = 0.955, which rounds to 1. This value is never read
                    // back from the stored record.
                    decimal dlMappingMoney = System.Math.Round(objContract.dlFinishBuildArea * decFinishBuildRates, 0);
                    txtMappingMoney.Text = dlMappingMoney.ToString();
                }
                catch
                {
                }
                //判断是否有产权信息

                decimal dlTotal =new decimal(0);
                HousePapersDB objHousePapersDB = new HousePapersDB();
                // Finds registration records for this house. A null result means none exists yet;
                // otherwise only the first element is used.
                HousePapersDetail[] objHousePapersDetail = objHousePapersDB.GetHousePapersInfo("*", "nHouseID", "= " + txtHouseID.Text);
                if (objHousePapersDetail != null)
                {
                    this.txtHousePaperID.Text = objHousePapersDetail[0].nHousePaperID.ToString();
                    this.txtContractTax.Text = objHousePapersDetail[0].dlContractTax.ToString();
                    // "n2" gives two decimals with group separators, and the Replace removes them.
                    // For example, 12345.6 becomes "12,345.60" and then "12345.60", which
                    // decimal.Parse and the regex validators can read back.
                    this.txtHousePaperCharge.Text = objHousePapersDetail[0].dlHousePaperCharge.ToString("n2").Replace(",","");
                    this.txtOtherCharge.Text = objHousePapersDetail[0].dlOtherCharge.ToString("n2").Replace(",", "");
                    this.txtStampTax.Text = objHousePapersDetail[0].dlStampTax.ToString("n2").Replace(",", "");
                    this.txtTradeCharge.Text = objHousePapersDetail[0].dlTradeCharge.ToString("n2").Replace(",", "");
                    this.txtApplique.Text = objHousePapersDetail[0].dlApplique.ToString("n2").Replace(",", "");
                    this.txtBlueStampJoinCharge.Text = objHousePapersDetail[0].dlBlueStampJoinCharge.ToString("n2").Replace(",", "");
                    this.txtHaveRecordDate.Text = objHousePapersDetail[0].dtHaveRecordDate.ToString("d");
                    this.txtOnRecordDate.Text = objHousePapersDetail[0].dtOnRecordDate.ToString("d");
                    this.txtTakePaperDate.Text = objHousePapersDetail[0].dtTakePaperDate.ToString("d");
                    this.txtTransactDate.Text = objHousePapersDetail[0].dtTransactDate.ToString("d");
                    this.txtTranBankDate.Text = objHousePapersDetail[0].dtTranBankDate.ToString("d");
                    this.txtRockRegistDate.Text = objHousePapersDetail[0].dtRockRegistDate.ToString("d");
                    this.txtHousePaperCode.Text = objHousePapersDetail[0].sHousePaperCode;
                    this.txtHousePaperTogetherCode.Text = objHousePapersDetail[0].sHousePaperTogetherCode;
                    this.txtRemark.Text = objHousePapersDetail[0].sRemark;
                    this.txtTakePaperCertificate.Text = objHousePapersDetail[0].sTakePaperCertificate;
                    this.txtTakePaperMan.Text = objHousePapersDetail[0].sTakePaperMan;
                    this.txtUnitiveCode.Text = objHousePapersDetail[0].sUnitiveCode;
                    this.txtConsigner.Text = objHousePapersDetail[0].sConsigner;
                    this.txtPublicMaintainFund.Text = objHousePapersDetail[0].dlPublicMaintainFund.ToString("n2");
                    // The total adds contract tax, registration charge, other charge, mapping fee,
                    // trade charge, applique, blue stamp join charge and maintenance fund. Stamp
                    // tax is not part of it.
                    dlTotal = decimal.Parse(txtContractTax.Text)+
                        decimal.Parse(txtHousePaperCharge.Text)+
                        decimal.Parse(txtOtherCharge.Text)+
                        decimal.Parse(txtMappingMoney.Text)+
                        decimal.Parse(txtTradeCharge.Text)+
                        decimal.Parse(txtApplique.Text)+
                        decimal.Parse(txtBlueStampJoinCharge.Text)+
                        decimal.Parse(txtPublicMaintainFund.Text);

                    // "n0" rounds the total to whole units, and the separators are removed. For
                    // example, 12345.67 becomes "12346".
                    txtTotal.Text = dlTotal.ToString("n0").Replace(",","");

                    // A stored date of 1900-1-1 is treated as unset. This test matches only when
                    // the culture's "d" format renders that exact text. Three of the dates default
                    // to today, and the bank and rock registration dates are left blank.
                    if(txtHaveRecordDate.Text=="1900-1-1")
                        txtHaveRecordDate.Text=System.DateTime.Now.ToShortDateString();
                    if(txtOnRecordDate.Text=="1900-1-1")
                        txtOnRecordDate.Text=System.DateTime.Now.ToShortDateString();
                    if (txtTransactDate.Text == "1900-1-1")
                        txtTransactDate.Text = System.DateTime.Now.ToShortDateString();
                    if (txtTranBankDate.Text == "1900-1-1")
                        txtTranBankDate.Text = "";
                    if(txtRockRegistDate.Text=="1900-1-1")
                        txtRockRegistDate.Text="";
                }
                CheckData objCheckData = new CheckData();
                CALDETEC.Common.Data.ProcessEntryDetail SaleProcessEntryDetail = new CALDETEC.DataAccess.ProcessDB().GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
                // While the process step is still open and the contract ID is numeric, the stamp
                // tax and total are recalculated. Once the step is complete, the stored values are
                // left as they are.
                if (SaleProcessEntryDetail.nCompleteStatus != 1 && objCheckData.IfStrToInt(txtContractID.Text))
                {
                    // The sale total plus area compensation is the base for stamp tax. The values
                    // are converted to decimal through their string form.
                    decimal decAllMoney=decimal.Parse(objContract.dlSaleTotalPrices.ToString()) + decimal.Parse(objContract.dlAreaCompensateMoney.ToString());

                    //印花费契约 = （合同总金额+ 面积补差款）*￥（1元/万元）
                    dlTotal=decAllMoney / 10000;
                    // Stamp tax is one unit per 10000 of the base, rounded to whole units by "n0".
                    // For example, 1234567 / 10000 = 123.4567, shown as "123".
                    txtStampTax.Text = dlTotal.ToString("n0").Replace(",", "");

                    dlTotal = decimal.Parse(txtContractTax.Text) +
                        decimal.Parse(txtHousePaperCharge.Text) +
                        decimal.Parse(txtOtherCharge.Text) +
                        decimal.Parse(txtMappingMoney.Text) +
                        decimal.Parse(txtTradeCharge.Text) +
                        decimal.Parse(txtApplique.Text) +
                        decimal.Parse(txtBlueStampJoinCharge.Text) +
                        decimal.Parse(txtPublicMaintainFund.Text);

                    txtTotal.Text = dlTotal.ToString("n0").Replace(",", "");
                
                }
                else
                {
                    // On a completed step the transaction date shows the step's finish time. The
                    // main save button also gets a different image.
                    txtTransactDate.Text = SaleProcessEntryDetail.dtFinishTime.ToShortDateString();
                    ImgBtnAdd.ImageUrl="../Images/finan-25.gif";
                }
                //绑定追加资料数据
                dgdAppendDetailBind(txtHousePaperID.Text);
                // The document editors start disabled. Only ibtInsert or ibtUpdate enables them.
                Lock() ;

                InitCustomerSortRuntimeParam();
                InitDataNameRuntimeParam();
            }
        }

        #region Web 窗体设计器生成的代码

        /// <summary>
        /// Events must be wired here, before postback events are raised. Otherwise clicks on this
        /// page's buttons and on the button-list control would not reach their handlers.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            CALDETEC_PageInit(this);
            ((UCButtonList)this.myUCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
            ((UCButtonList)this.myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
            ((UCButtonList)this.myUCButtonList).ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
            ((UCButtonList)this.myUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
            ((UCButtonList)this.myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ibtHousePaper.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHousePaper_Click);
            this.ibtAgencyPayment1.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAgencyPayment1_Click);
            this.ibtnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSave_Click);
            this.ImgBtnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnAdd_Click);
            this.ImgBtnClose.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnClose_Click);
            this.ibtDetail.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDetail_Click);
            this.dgdAppendDetail.SelectedIndexChanged += new System.EventHandler(this.dgdAppendDetail_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion


        /// <summary>
        ///初始化客户类别运行参数
        /// </summary>
        private void InitCustomerSortRuntimeParam()
        {
            // Selects nID and sParameterValue from the runtime parameters named CustomerSortID.
            // These become the value and the text of each dropdown item.
            string[] strFieldName = new string[2] { "nID", "sParameterValue" };
            string[] strConditionName = new string[1] { "sParameterName" };
            string[] strConditionValue = new string[1] { "='CustomerSortID'" };

            // The field names, condition names and condition values are each logged at Form level
            // before the query runs.
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Enums.TraceDebugLoggingLevel.Form, "售楼指引（产权附加资料页面层）", "GetHousePapersDataExtendDetail(产权登记客户类别)", strFieldName);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Enums.TraceDebugLoggingLevel.Form, "售楼指引（产权附加资料页面层）", "GetHousePapersDataExtendDetail(产权登记客户类别)", strConditionName);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Enums.TraceDebugLoggingLevel.Form, "售楼指引（产权附加资料页面层）", "GetHousePapersDataExtendDetail(产权登记客户类别)", strConditionValue);

            RunTimeParameterDB obj = new RunTimeParameterDB();
            RunTimeParameterDetail[] objUDT = obj.GetRunTimeParameterInfo(strFieldName, strConditionName, strConditionValue);
            // The parameter array is turned into a DataTable so the dropdown can bind to its nID
            // and sParameterValue columns.
            DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(objUDT, typeof(RunTimeParameterDetail));
            this.ddlCustomerSort.DataValueField = "nID";
            this.ddlCustomerSort.DataTextField = "sParameterValue";
            this.ddlCustomerSort.DataSource = dt;
            this.ddlCustomerSort.DataBind();
        }

        /// <summary>
        ///初始化产权登记资料名称运行参数
        /// </summary>
        private void InitDataNameRuntimeParam()
        {
            // Same pattern as InitCustomerSortRuntimeParam, but it reads the HousePaperDataName
            // parameters into ddlDataName.
            string[] strFieldName = new string[2] { "nID", "sParameterValue" };
            string[] strConditionName = new string[1] { "sParameterName" };
            string[] strConditionValue = new string[1] { "='HousePaperDataName'" };

            CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Enums.TraceDebugLoggingLevel.Form, "售楼指引（产权附加资料页面层）", "GetHousePapersDataExtendDetail(产权登记资料名称)", strFieldName);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Enums.TraceDebugLoggingLevel.Form, "售楼指引（产权附加资料页面层）", "GetHousePapersDataExtendDetail(产权登记资料名称)", strConditionName);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Enums.TraceDebugLoggingLevel.Form, "售楼指引（产权附加资料页面层）", "GetHousePapersDataExtendDetail(产权登记资料名称)", strConditionValue);


            RunTimeParameterDB obj = new RunTimeParameterDB();
            RunTimeParameterDetail[] objUDT = obj.GetRunTimeParameterInfo(strFieldName, strConditionName, strConditionValue);
            DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(objUDT, typeof(RunTimeParameterDetail));
            this.ddlDataName.DataValueField = "nID";
            this.ddlDataName.DataTextField = "sParameterValue";
            this.ddlDataName.DataSource = dt;
            this.ddlDataName.DataBind();
        }
        /// <summary>
        /// 数据绑定产权附加资料明细
        /// </summary>
        private void dgdAppendDetailBind(string sHousePaperID)
        {
            int nHousePaperID;
            string[] strFieldName = new string[1] { "*" };
            string[] strConditionName = new string[1] { "nHousePaperID" };
            // The condition becomes "=" plus the ID when it parses as an int. Otherwise it is just
            // "=" with no value.
            string[] strConditionValue = new string[1] { "=" + (int.TryParse(sHousePaperID, out nHousePaperID) ? nHousePaperID.ToString() : "") };

            CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Enums.TraceDebugLoggingLevel.Page, "销售管理（产权附加资料页面层）", "GetContractAppendAgreementExtendsInfo()附加资料数据绑定入口参数字段名称：", strFieldName);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Enums.TraceDebugLoggingLevel.Page, "销售管理（产权附加资料页面层）", "GetContractAppendAgreementExtendsInfo()附加资料数据绑定入口参数条件名称：", strConditionName);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Enums.TraceDebugLoggingLevel.Page, "销售管理（产权附加资料页面层）", "GetContractAppendAgreementExtendsInfo()附加资料数据绑定入口参数条件值：", strConditionValue);
            HousePapersDataExtendsDB objHousePapersDataExtendsDB = new HousePapersDataExtendsDB();
            HousePapersDataExtendsDetail[] objHousePapersDataExtendsDetail = objHousePapersDataExtendsDB.GetHousePapersDataExtendsInfo(strFieldName, strConditionName, strConditionValue);
            DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(objHousePapersDataExtendsDetail, typeof(HousePapersDataExtendsDetail));

			//添加是否收取列
			dt.Columns.Add(new DataColumn("sAcceptState")); 

            // A display column is added for the grid: nAcceptState "1" shows as received, and
            // anything else as not received.
            for (int nDtRow = 0; nDtRow < dt.Rows.Count; nDtRow++)
            {
                DataRow dr = dt.Rows[nDtRow];
                if (dr["nAcceptState"].ToString() == "1")
                    dr["sAcceptState"] = "已收取";
                else
                    dr["sAcceptState"] = "未收取";
            }

            // This is the page count rounded up. For example, 23 rows with PageSize 10 gives 23 %
            // 10 = 3, so (20 / 10) + 1 = 3 pages. 0 rows gives 0 pages.
            int length = dt.Rows.Count;
            int l = 0;
            int PageSize = this.dgdAppendDetail.PageSize;
            if (length % PageSize == 0)
                l = length / PageSize;
            else
                l = ((length - length % PageSize) / PageSize) + 1;

            // After a delete can remove the last page, an out-of-range page index is reset to 0.
            // For example, with 21 rows and PageSize 10 the grid is on index 2; after one delete
            // there are 2 pages, so the index is reset.
            if ((l <= this.dgdAppendDetail.CurrentPageIndex) || (this.dgdAppendDetail.CurrentPageIndex < 0))
                this.dgdAppendDetail.CurrentPageIndex = 0;
            // This first clamp compares against the total row count, because the page's items do
            // not exist before DataBind.
            if ((this.dgdAppendDetail.SelectedIndex == -1) || (this.dgdAppendDetail.SelectedIndex >= length))
                this.dgdAppendDetail.SelectedIndex = 0;

            this.dgdAppendDetail.DataSource = dt;
            this.dgdAppendDetail.DataBind();

            // This second clamp checks against the rows actually on the current page. For example,
            // 23 rows on page 3 give 3 items, so a SelectedIndex of 5 falls back to 0.
            if ((this.dgdAppendDetail.SelectedIndex == -1) || (this.dgdAppendDetail.SelectedIndex >= this.dgdAppendDetail.Items.Count))
                this.dgdAppendDetail.SelectedIndex = 0;

            DataRefash();

        }

        /// <summary>
        /// 绑定要显示的明细数据
        /// </summary>
        private void DataRefash()
        {
            int nRecordID = 0;
            if (this.dgdAppendDetail.Items.Count > 0 && this.dgdAppendDetail.SelectedItem != null)
            {
                // Cell 0 of each grid row must hold the record ID, because the record is reloaded
                // by that ID. ibtDelete_Click and SaveRecord read the same cell.
                nRecordID = int.Parse(this.dgdAppendDetail.SelectedItem.Cells[0].Text);
                // Any failure while loading or filling the controls is swallowed, and the editor
                // keeps its previous values.
                try
                {
                    HousePapersDataExtendsDB objHousePapersDataExtendsDB = new HousePapersDataExtendsDB();
                    HousePapersDataExtendsDetail objHousePapersDataExtendsDetail = objHousePapersDataExtendsDB.GetHousePapersDataExtendsInfo(nRecordID);

                    this.txtAcceptName.Text = objHousePapersDataExtendsDetail.sAcceptName;
                    this.txtAcceptTime.Text = objHousePapersDataExtendsDetail.dtAcceptTime.ToShortDateString();
                    this.txtMark.Text = objHousePapersDataExtendsDetail.sRemark;

                    ddlSelected(this.ddlCustomerSort, objHousePapersDataExtendsDetail.nCustomerSortID.ToString());
                    ddlSelected(this.ddlDataName, objHousePapersDataExtendsDetail.nHousePaperDataID.ToString());


                    // An accept state of 1 selects the first radio option, and any other value
                    // selects the second.
                    if (objHousePapersDataExtendsDetail.nAcceptState == 1)
                        this.rdoAcceptState.SelectedIndex = 0;
                    else
                        this.rdoAcceptState.SelectedIndex = 1;
                }
                catch
                {
                }
            }
            else
            { NewRecord(); }
        }
        /// <summary>
        /// Selects the first item whose Value equals sValue. If nothing matches, the current
        /// selection is left unchanged.
        /// </summary>
        private void ddlSelected(DropDownList ddlControll, string sValue)
        {
            for (int i = 0; i < ddlControll.Items.Count; i++)
                if (ddlControll.Items[i].Value == sValue)
                {
                    ddlControll.SelectedIndex = i;
                    break;
                }
        }

        /// <summary>
        /// Releases the house lock taken in Page_Load, using the same product fields with status 1.
        /// It ignores the result and returns to the house page.
        /// </summary>
        private void ImgBtnClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            nUserID = int.Parse(Session["nUserID"].ToString());

            //解除房源锁定

            ProductLockDetail m_ProductLockDetail = new ProductLockDetail();
            m_ProductLockDetail.nLockStatus = 1;
            m_ProductLockDetail.nLockUserID = nUserID;
            m_ProductLockDetail.nProductID = int.Parse(txtHouseID.Text);
            m_ProductLockDetail.nProductType = 1;
            m_ProductLockDetail.sLockReason = "产权登记";
            ProcessMng objProcessMng = new ProcessMng();
            int n = objProcessMng.nUnLockProduct(m_ProductLockDetail);

            Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" + txtHouseID.Text);
        }

        /// <summary>
        /// Saves the registration record and then marks the sale process step as complete. It also
        /// has nModifyStatusByContract update the houses linked to the contract, then rebuilds the
        /// agency payment list, unlocks and redirects.
        /// </summary>
        private void ImgBtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            //重写合同是否转租房代收费情况
            ContractsDB objContractsDB = new CALDETEC.DataAccess.ContractsDB();
            ContractsDetail objContract = objContractsDB.GetContractsInfo(int.Parse(txtContractID.Text));
            objContract.nIsLendPayment = int.Parse(rdoPaymentStatus.SelectedItem.Value);
            objContractsDB.nUpdateContracts(objContract);

            CheckData objCheckData = new CheckData();

            OperatorDetail operatorDetail = new OperatorDetail();
            operatorDetail.dtOperatorDate = System.DateTime.Today;
            // The operator details come from Session. int.Parse throws if any of the three keys is
            // missing.
            operatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
            operatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
            operatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
            try
            {
                CALDETEC.Common.Data.HousePapersDetail m_HousePapersDetail = new CALDETEC.Common.Data.HousePapersDetail();
                m_HousePapersDetail.nHousePaperID = int.Parse(txtHousePaperID.Text);
                // A money field is set only when its text passes IfStrToDecimal. Otherwise the
                // property keeps the value of a freshly constructed detail object.
                if (objCheckData.IfStrToDecimal(txtContractTax.Text))
                    m_HousePapersDetail.dlContractTax = decimal.Parse(txtContractTax.Text);
                if (objCheckData.IfStrToDecimal(txtHousePaperCharge.Text))
                    m_HousePapersDetail.dlHousePaperCharge = decimal.Parse(txtHousePaperCharge.Text);
                if (objCheckData.IfStrToDecimal(txtOtherCharge.Text))
                    m_HousePapersDetail.dlOtherCharge = decimal.Parse(txtOtherCharge.Text);
                if (objCheckData.IfStrToDecimal(txtStampTax.Text))
                    m_HousePapersDetail.dlStampTax = decimal.Parse(txtStampTax.Text);
                if (objCheckData.IfStrToDecimal(txtTradeCharge.Text))
                    m_HousePapersDetail.dlTradeCharge = decimal.Parse(txtTradeCharge.Text);
                if (objCheckData.IfStrToDecimal(txtApplique.Text))
                    m_HousePapersDetail.dlApplique = decimal.Parse(txtApplique.Text);
                if (objCheckData.IfStrToDecimal(txtBlueStampJoinCharge.Text))
                    m_HousePapersDetail.dlBlueStampJoinCharge = decimal.Parse(txtBlueStampJoinCharge.Text);
                if (objCheckData.IfStrToDecimal(txtPublicMaintainFund.Text))
                    m_HousePapersDetail.dlPublicMaintainFund = decimal.Parse(txtPublicMaintainFund.Text);
                // Blank dates are not assigned. The bank transfer and rock registration dates are
                // never copied into the record here.
                if (txtHaveRecordDate.Text.Trim().Length > 0)
                    m_HousePapersDetail.dtHaveRecordDate = System.DateTime.Parse(txtHaveRecordDate.Text);
                if (txtOnRecordDate.Text.Trim().Length > 0)
                    m_HousePapersDetail.dtOnRecordDate = System.DateTime.Parse(txtOnRecordDate.Text);
                if (txtTakePaperDate.Text.Trim().Length > 0)
                    m_HousePapersDetail.dtTakePaperDate = System.DateTime.Parse(txtTakePaperDate.Text);
                if (txtTransactDate.Text.Trim().Length > 0)
                    m_HousePapersDetail.dtTransactDate = System.DateTime.Parse(txtTransactDate.Text);
                m_HousePapersDetail.sHousePaperCode = txtHousePaperCode.Text;
                m_HousePapersDetail.sHousePaperTogetherCode = txtHousePaperTogetherCode.Text;
                m_HousePapersDetail.sRemark = txtRemark.Text;
                m_HousePapersDetail.sTakePaperCertificate = txtTakePaperCertificate.Text;
                m_HousePapersDetail.sTakePaperMan = txtTakePaperMan.Text;
                m_HousePapersDetail.sUnitiveCode = txtUnitiveCode.Text;
                m_HousePapersDetail.sConsigner = txtConsigner.Text;
                // The contract used for the customer link is taken from the process entry, not
                // from txtContractID.
                CALDETEC.Common.Data.ProcessEntryDetail SaleProcessEntryDetail = new CALDETEC.DataAccess.ProcessDB().GetSaleProcessesInfo(int.Parse(txtProcessID.Text));

                int m_nContractID = SaleProcessEntryDetail.nContractID;
                CALDETEC.Common.Data.House2CustomerDetail[] objHouse2Customer = new CALDETEC.DataAccess.House2CustomerDB().GetHouse2CustomerInfo("*", "nContractID", " = " + m_nContractID);
                // Only the first customer link found for the contract is stored on the record.
                if (objHouse2Customer.Length > 0)
                {
                    m_HousePapersDetail.nCustomerID = objHouse2Customer[0].nCustomerID;
                    m_HousePapersDetail.nHouse2CustomerID = objHouse2Customer[0].nHouse2CustomerID;
                }

                m_HousePapersDetail.nHouseID = int.Parse(txtHouseID.Text);
                m_HousePapersDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
                int  i=0;
                //对产权新建或修改
                if ( int.Parse(txtHousePaperID.Text)==0)
                {
                    i = new HousePapersDB().nInsertHousePapers(m_HousePapersDetail);
                }
                else
                {
                    i = new HousePapersDB().nUpdateHousePapers(m_HousePapersDetail);
                }

                //对登记过程结束

                SaleProcessEntryDetail.dtFinishTime = System.DateTime.Parse(txtTransactDate.Text) ;
                // Closing the step needs a transaction date that DateTime.Parse can read. Any
                // exception in this block jumps to the catch, and the calls made before it have
                // already run.
                SaleProcessEntryDetail.nCompleteStatus=1 ;
                i = new ProcessMng().nUpdateSalesProcess(SaleProcessEntryDetail,operatorDetail);
                //对房屋状态进行修改
                i = new HousesDB().nModifyStatusByContract(m_nContractID);
            }
            catch (Exception ex)
            {
                // On failure the error is logged, an alert is written, and the method returns. The
                // house stays locked and the page does not redirect.
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Enums.TraceDebugLoggingLevel.Data, "产权登记:界面层", "ImgBtnAdd_Click", ex.Message);
                Response.Write("<script language= javascript>alert('保存失败！');</script>");
                return;
            }
			string pathFile;
            try
            {
                //创建代收费更改清单
                pathFile = Server.MapPath("../" + nGetUserID().ToString() + ".xml");
                new FundTypesMng().nUpdateAgencyPaymentList(nGetUserID(), int.Parse(txtContractID.Text), pathFile ,nGetProjectID());
            }
            catch (Exception ex)
            {
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Enums.TraceDebugLoggingLevel.IO, "更改代收费清单:界面层", "BtnAdd_Click", ex.Message);
            }
            // The user ID is re-read from Session because the field is not kept between requests.
            nUserID = int.Parse(Session["nUserID"].ToString());

            //解除房源锁定

            ProductLockDetail m_ProductLockDetail = new ProductLockDetail();
            m_ProductLockDetail.nLockStatus = 1;
            m_ProductLockDetail.nLockUserID = nUserID;
            m_ProductLockDetail.nProductID = int.Parse(txtHouseID.Text);
            m_ProductLockDetail.nProductType = 1;
            m_ProductLockDetail.sLockReason = "产权登记";
            ProcessMng objProcessMng = new ProcessMng();
            int n = objProcessMng.nUnLockProduct(m_ProductLockDetail);

            Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" + txtHouseID.Text);

        }
        /// <summary>
        /// Shows the agency payment panel. The control receives the contract ID, the contract tax
        /// text as shown, and the trimmed order number.
        /// </summary>
        private void ibtAgencyPayment1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            pnlUC.Visible = true;
            MyUCAgencyPayment.ShowData(int.Parse(txtContractID.Text), txtContractTax.Text, txtOrder.Text.Trim());
        }

        /// <summary>
        ///锁定产权登记详细信息编辑
        /// </summary>
        private void Lock()
        {
            ddlDataName.Enabled = false;
            txtAcceptName.Enabled = false;
            txtAcceptTime.Enabled = false;
            txtMark.Enabled = false;
            rdoAcceptState.Enabled = false;
            ddlCustomerSort.Enabled = false;
        }
        /// <summary>
        ///解锁产权登记详细信息编辑
        /// </summary>
        private void UnLock()
        {
            ddlDataName.Enabled = true;
            txtAcceptName.Enabled = true;
            txtAcceptTime.Enabled = true;
            txtMark.Enabled = true;
            rdoAcceptState.Enabled = true;
            ddlCustomerSort.Enabled = true;
        }
        /// <summary>
        /// 新建
        /// </summary>
        private void NewRecord()
        {
            txtAcceptName.Text = "";
            txtMark.Text = "";
        }
        private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            UnLock();
            NewRecord();
            this.txtsStatus.Text = "AddNew";
        }
        private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            UnLock();
            this.txtsStatus.Text = "Modify";
        }
        /// <summary>
        /// Deletes the record whose ID is in cell 0 of the selected row, then rebinds. The rebind
        /// clamps the page and selection, which may now point past the end.
        /// </summary>
        private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (this.dgdAppendDetail.SelectedItem != null)
            {
                int nRecordID = int.Parse(this.dgdAppendDetail.SelectedItem.Cells[0].Text);
                HousePapersDataExtendsDB objHousePapersDataExtendsDB = new HousePapersDataExtendsDB();
                objHousePapersDataExtendsDB.nDeleteHousePapersDataExtends(nRecordID);
                dgdAppendDetailBind(this.txtHousePaperID.Text);
            }
        }
        /// <summary>
        /// The mode in txtsStatus is not reset. A later save without a new Insert or Update click
        /// reuses the last mode.
        /// </summary>
        private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            SaveRecord();
            dgdAppendDetailBind(this.txtHousePaperID.Text);
            Lock();
        }
        /// <summary>
        /// Throws away unsaved edits by reloading the selected row's stored values into the editor.
        /// </summary>
        private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            Lock();
            DataRefash();
        }

        /// <summary>
        /// Modify mode reloads the selected row's record and overwrites its editable fields. Any
        /// other mode builds a new object and inserts it. Only the Modify branch catches
        /// exceptions; insert failures propagate to the caller.
        /// </summary>
        private void SaveRecord()
        {
            HousePapersDataExtendsDetail objHousePapersDataExtendsDetail = new HousePapersDataExtendsDetail();
            if (this.txtsStatus.Text == "Modify")
            {
                try
                {

                    HousePapersDataExtendsDB objHousePapersDataExtendsDB = new HousePapersDataExtendsDB();
                    // The row to update is identified by cell 0 of the selected grid row. If
                    // nothing is selected, this throws, and the catch shows the alert.
                    objHousePapersDataExtendsDetail = objHousePapersDataExtendsDB.GetHousePapersDataExtendsInfo(int.Parse(this.dgdAppendDetail.SelectedItem.Cells[0].Text));


                    // Each document row is tied to the registration record through
                    // txtHousePaperID. Both the ID and the display name are saved for each
                    // dropdown.
                    objHousePapersDataExtendsDetail.nHousePaperID = int.Parse(this.txtHousePaperID.Text);

                    objHousePapersDataExtendsDetail.nHousePaperDataID = int.Parse(this.ddlDataName.SelectedItem.Value);
                    objHousePapersDataExtendsDetail.nCustomerSortID = int.Parse(this.ddlCustomerSort.SelectedItem.Value);

                    objHousePapersDataExtendsDetail.sCustomerSortName = this.ddlCustomerSort.SelectedItem.Text;
                    objHousePapersDataExtendsDetail.sHousePaperDataName = this.ddlDataName.SelectedItem.Text;


                    objHousePapersDataExtendsDetail.sAcceptName = this.txtAcceptName.Text;
                    objHousePapersDataExtendsDetail.dtAcceptTime = System.DateTime.Parse(this.txtAcceptTime.Text);
                    objHousePapersDataExtendsDetail.nAcceptState = int.Parse(this.rdoAcceptState.SelectedItem.Value) ;
                    objHousePapersDataExtendsDetail.sRemark = this.txtMark.Text;

                    objHousePapersDataExtendsDB.nUpdateHousePapersDataExtends(objHousePapersDataExtendsDetail);

                    CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Enums.TraceDebugLoggingLevel.Data, "销售管理：售楼指引:产权附加资料", "nUpdateHousePapersDataExtends", objHousePapersDataExtendsDetail, typeof(HousePapersDataExtendsDetail));


                }
                catch (Exception ex)
                {
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Enums.TraceDebugLoggingLevel.Data, "销售管理：售楼指引:产权附加资料", "nUpdateHousePapersDataExtends", ex.Message);
                    Response.Write("<script language= javascript>alert('保存失败！');</script>");
                }
            }
            else
            {
                // The insert path parses the same fields without a try block. A non-numeric
                // registration ID or an unreadable accept date raises an exception to the page.
                objHousePapersDataExtendsDetail.nHousePaperID = int.Parse(this.txtHousePaperID.Text);

                objHousePapersDataExtendsDetail.nHousePaperDataID = int.Parse(this.ddlDataName.SelectedItem.Value);
                objHousePapersDataExtendsDetail.nCustomerSortID = int.Parse(this.ddlCustomerSort.SelectedItem.Value);

                objHousePapersDataExtendsDetail.sCustomerSortName = this.ddlCustomerSort.SelectedItem.Text;
                objHousePapersDataExtendsDetail.sHousePaperDataName = this.ddlDataName.SelectedItem.Text;


                objHousePapersDataExtendsDetail.sAcceptName = this.txtAcceptName.Text;
                objHousePapersDataExtendsDetail.dtAcceptTime = System.DateTime.Parse(this.txtAcceptTime.Text);
                objHousePapersDataExtendsDetail.nAcceptState = int.Parse(this.rdoAcceptState.SelectedItem.Value) ;
                objHousePapersDataExtendsDetail.sRemark = this.txtMark.Text;

                HousePapersDataExtendsDB objHousePapersDataExtendsDB = new HousePapersDataExtendsDB();
                objHousePapersDataExtendsDB.nInsertHousePapersDataExtends(objHousePapersDataExtendsDetail);

                CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Enums.TraceDebugLoggingLevel.Data, "销售管理：售楼指引:产权附加资料", "nInsertHousePapersDataExtends", objHousePapersDataExtendsDetail, typeof(HousePapersDataExtendsDetail));


            }

        }

        private void dgdAppendDetail_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            DataRefash();
        }

        /// <summary>
        /// Opening the document panel always closes the registration panel. The clicked button
        /// shows tan-08.gif while its panel is open and tan-07.gif otherwise.
        /// </summary>
        private void ibtDetail_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.pnlHousePaper.Visible = false;
            this.ibtHousePaper.ImageUrl = "../Images/tan-07.gif";
            this.pnlAppendDetail.Visible = !this.pnlAppendDetail.Visible;
            if (this.pnlAppendDetail.Visible)
                this.ibtDetail.ImageUrl = "../Images/tan-08.gif";
            else
                this.ibtDetail.ImageUrl = "../Images/tan-07.gif";

        }

        /// <summary>
        /// This mirrors ibtDetail_Click: opening the registration panel closes the document panel,
        /// and both buttons' images are updated to match.
        /// </summary>
        private void ibtHousePaper_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.pnlAppendDetail.Visible = false;
            this.ibtDetail.ImageUrl = "../Images/tan-07.gif";
            this.pnlHousePaper.Visible = !this.pnlHousePaper.Visible;
            if (this.pnlHousePaper.Visible)
                this.ibtHousePaper.ImageUrl = "../Images/tan-08.gif";
            else
                this.ibtHousePaper.ImageUrl = "../Images/tan-07.gif";
        }

        /// <summary>
        /// Saves the registration record like ImgBtnAdd_Click but leaves the sale process step open
        /// and does not update house status. It never writes the transaction date either. It still
        /// rebuilds the agency payment list, releases the lock and redirects.
        /// </summary>
        private void ibtnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            //重写合同是否转租房代收费情况
            ContractsDB objContractsDB = new CALDETEC.DataAccess.ContractsDB();
            ContractsDetail objContract = objContractsDB.GetContractsInfo(int.Parse(txtContractID.Text));
            objContract.nIsLendPayment = int.Parse(rdoPaymentStatus.SelectedItem.Value);
            objContractsDB.nUpdateContracts(objContract);

            CheckData objCheckData = new CheckData();

            OperatorDetail operatorDetail = new OperatorDetail();
            operatorDetail.dtOperatorDate = System.DateTime.Today;
            operatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
            operatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
            operatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
            try
            {
                CALDETEC.Common.Data.HousePapersDetail m_HousePapersDetail = new CALDETEC.Common.Data.HousePapersDetail();
                m_HousePapersDetail.nHousePaperID = int.Parse(txtHousePaperID.Text);
                if (objCheckData.IfStrToDecimal(txtContractTax.Text))
                    m_HousePapersDetail.dlContractTax = decimal.Parse(txtContractTax.Text);
                if (objCheckData.IfStrToDecimal(txtHousePaperCharge.Text))
                    m_HousePapersDetail.dlHousePaperCharge = decimal.Parse(txtHousePaperCharge.Text);
                if (objCheckData.IfStrToDecimal(txtOtherCharge.Text))
                    m_HousePapersDetail.dlOtherCharge = decimal.Parse(txtOtherCharge.Text);
                if (objCheckData.IfStrToDecimal(txtStampTax.Text))
                    m_HousePapersDetail.dlStampTax = decimal.Parse(txtStampTax.Text);
                if (objCheckData.IfStrToDecimal(txtTradeCharge.Text))
                    m_HousePapersDetail.dlTradeCharge = decimal.Parse(txtTradeCharge.Text);
                if (objCheckData.IfStrToDecimal(txtApplique.Text))
                    m_HousePapersDetail.dlApplique = decimal.Parse(txtApplique.Text);
                if (objCheckData.IfStrToDecimal(txtBlueStampJoinCharge.Text))
                    m_HousePapersDetail.dlBlueStampJoinCharge = decimal.Parse(txtBlueStampJoinCharge.Text);
                if (objCheckData.IfStrToDecimal(txtPublicMaintainFund.Text))
                    m_HousePapersDetail.dlPublicMaintainFund = decimal.Parse(txtPublicMaintainFund.Text);
                if (txtHaveRecordDate.Text.Trim().Length > 0)
                    m_HousePapersDetail.dtHaveRecordDate = System.DateTime.Parse(txtHaveRecordDate.Text);
                if (txtOnRecordDate.Text.Trim().Length > 0)
                    m_HousePapersDetail.dtOnRecordDate = System.DateTime.Parse(txtOnRecordDate.Text);
                if (txtTakePaperDate.Text.Trim().Length > 0)
                    m_HousePapersDetail.dtTakePaperDate = System.DateTime.Parse(txtTakePaperDate.Text);
                m_HousePapersDetail.sHousePaperCode = txtHousePaperCode.Text;
                m_HousePapersDetail.sHousePaperTogetherCode = txtHousePaperTogetherCode.Text;
                m_HousePapersDetail.sRemark = txtRemark.Text;
                m_HousePapersDetail.sTakePaperCertificate = txtTakePaperCertificate.Text;
                m_HousePapersDetail.sTakePaperMan = txtTakePaperMan.Text;
                m_HousePapersDetail.sUnitiveCode = txtUnitiveCode.Text;
                m_HousePapersDetail.sConsigner = txtConsigner.Text;
                CALDETEC.Common.Data.ProcessEntryDetail SaleProcessEntryDetail = new CALDETEC.DataAccess.ProcessDB().GetSaleProcessesInfo(int.Parse(txtProcessID.Text));

                int m_nContractID = SaleProcessEntryDetail.nContractID;
                CALDETEC.Common.Data.House2CustomerDetail[] objHouse2Customer = new CALDETEC.DataAccess.House2CustomerDB().GetHouse2CustomerInfo("*", "nContractID", " = " + m_nContractID);
                if (objHouse2Customer.Length > 0)
                {
                    m_HousePapersDetail.nCustomerID = objHouse2Customer[0].nCustomerID;
                    m_HousePapersDetail.nHouse2CustomerID = objHouse2Customer[0].nHouse2CustomerID;
                }

                m_HousePapersDetail.nHouseID = int.Parse(txtHouseID.Text);
                m_HousePapersDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
                int i = 0;
                //对产权新建或修改
                if (int.Parse(txtHousePaperID.Text) == 0)
                {
                    i = new HousePapersDB().nInsertHousePapers(m_HousePapersDetail);
                }
                else
                {
                    i = new HousePapersDB().nUpdateHousePapers(m_HousePapersDetail);
                }
            }
            catch (Exception ex)
            {
                // As in ImgBtnAdd_Click, a failure leaves the house locked and the page in place,
                // while the contract payment choice is already written.
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Enums.TraceDebugLoggingLevel.Data, "产权登记:界面层", "ibtnSave_Click", ex.Message);
                Response.Write("<script language= javascript>alert('保存失败！');</script>");
                return;
            }
            string pathFile;
            try
            {
                //创建代收费更改清单
                pathFile = Server.MapPath("../" + nGetUserID().ToString() + ".xml");
                new FundTypesMng().nUpdateAgencyPaymentList(nGetUserID(), int.Parse(txtContractID.Text), pathFile, nGetProjectID());
            }
            catch (Exception ex)
            {
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.Common.Enums.TraceDebugLoggingLevel.IO, "更改代收费清单:界面层", "BtnAdd_Click", ex.Message);
            }
            nUserID = int.Parse(Session["nUserID"].ToString());

            //解除房源锁定

            ProductLockDetail m_ProductLockDetail = new ProductLockDetail();
            // Lock status 1 releases the lock taken on first load. The user ID is re-read from
            // Session just above, since the field is empty on a postback.
            m_ProductLockDetail.nLockStatus = 1;
            m_ProductLockDetail.nLockUserID = nUserID;
            m_ProductLockDetail.nProductID = int.Parse(txtHouseID.Text);
            m_ProductLockDetail.nProductType = 1;
            m_ProductLockDetail.sLockReason = "产权登记";
            ProcessMng objProcessMng = new ProcessMng();
            int n = objProcessMng.nUnLockProduct(m_ProductLockDetail);

            Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID=" + txtHouseID.Text);
        }
    }
}
