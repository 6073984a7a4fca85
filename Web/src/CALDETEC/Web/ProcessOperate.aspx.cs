/*
 * Shows one sold house's sales record and embeds the page for the current sales step. The house
 * ID, contract ID, step ID and operation ID come from the query string, and the first three are
 * kept in hidden text boxes. On first load it fills read-only panels from several data-access
 * classes: house figures, parking and furnishing contracts, the contract's buyers and their
 * personal or company details, and the contract terms. On every request it rebuilds two iframes
 * from those IDs and refreshes the sales-flow user control. Postback handlers toggle panels open
 * or shut, switch the shown buyer, and save a buyer's property-right ratio before reloading the
 * buyer data.
 */
namespace CALDETEC.Web
{
    using System;
    using System.Data;
    using System.Web.UI.WebControls;
    using CALDETEC.Common.Data;
    using CALDETEC.Common.Debug;
    using CALDETEC.DataAccess;
    using CALDETEC.Web.Toolkit;

    /// <summary>
    /// 销售处理过程
    /// </summary>
    public class ProcessOperate : PageBase
    {
        protected System.Web.UI.WebControls.Label lblHouse;
        protected System.Web.UI.WebControls.Panel pnlCustomer;

        protected System.Web.UI.WebControls.DataGrid dgdCustomer;

        protected System.Web.UI.WebControls.ImageButton ImageButton1;

        protected System.Web.UI.WebControls.TextBox txtName;

        protected System.Web.UI.WebControls.ImageButton ibtSearch;

        protected System.Web.UI.WebControls.RadioButtonList rblCustomerName;

        protected System.Web.UI.WebControls.ImageButton ibtCancelSearch;

        protected System.Web.UI.WebControls.Image Image1;

        protected System.Web.UI.WebControls.Label Label2;

        protected System.Web.UI.WebControls.Image Image2;

        protected System.Web.UI.WebControls.Label Label3;

        protected System.Web.UI.WebControls.Image Image3;

        protected System.Web.UI.WebControls.Label Label4;

        protected System.Web.UI.WebControls.Image Image4;

        protected System.Web.UI.WebControls.Panel pnlHouseData;

        protected System.Web.UI.WebControls.Label txtHouseType;

        protected System.Web.UI.WebControls.Label txtBuildArea;

        protected System.Web.UI.WebControls.Label txtUnitPrice;

        protected System.Web.UI.WebControls.Label txtGardenArea;

        protected System.Web.UI.WebControls.Label txtTotalPrices;

        protected System.Web.UI.WebControls.Label txtUseArea;
        protected System.Web.UI.WebControls.Label txtPublicArea;
        protected System.Web.UI.WebControls.Panel pnlCustomerData;

        protected System.Web.UI.WebControls.Panel pnlContractData;

        protected System.Web.UI.WebControls.ImageButton ibtHouseOpen;

        protected System.Web.UI.WebControls.ImageButton ibtCustomerOpen;

        protected System.Web.UI.WebControls.ImageButton ibtContractOpen;

        protected System.Web.UI.WebControls.Panel pnlProcessData;

        protected System.Web.UI.WebControls.Label lblHouseName;

        protected System.Web.UI.WebControls.Panel pnlUCSaleTempProcessDetail;

        protected System.Web.UI.WebControls.LinkButton lbtSelectCustomer;

        protected System.Web.UI.WebControls.LinkButton lbtStart;

        protected System.Web.UI.WebControls.LinkButton lbtAdjuestProcess;

        /// <summary>
        /// Grid of the contract's buyers, bound from the table built in DisplayData; every handler
        /// that reads it parses its first cell as the customer ID.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgdH2C;

        /// <summary>
        /// These three boxes carry the house, contract and step IDs between postbacks, and every
        /// later lookup and iframe URL parses or escapes their text.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtHouseID;
        protected System.Web.UI.WebControls.TextBox txtContractID;
        protected System.Web.UI.WebControls.TextBox txtProcessID;

        protected System.Web.UI.WebControls.Label lblCustomerName;
        protected System.Web.UI.WebControls.Label lblSaleDate;
        protected System.Web.UI.WebControls.Label lblPaymentName;
        protected System.Web.UI.WebControls.Label lblDiscount;
        protected System.Web.UI.WebControls.Label lblSaleUnitPrice;
        protected System.Web.UI.WebControls.Label lblSaleTotalPrice;
        protected System.Web.UI.WebControls.Label lblSaleArea;

        protected System.Web.UI.WebControls.Label lblMorg;

        protected System.Web.UI.WebControls.Label Label1;

        /// <summary>
        /// Receives raw iframe markup from ShowFrame instead of plain text, so the step page
        /// renders inside this label.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblShowIframe;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;

        protected System.Web.UI.WebControls.Label lblMorgatPrecent;

        protected System.Web.UI.WebControls.TextBox txtCustomerName;

        protected System.Web.UI.WebControls.DropDownList ddlCustomerSex;

        protected System.Web.UI.WebControls.TextBox txtFirstPhone;

        protected System.Web.UI.WebControls.DropDownList ddlCustomerType;

        protected System.Web.UI.WebControls.Panel pnlPublic;
        protected System.Web.UI.WebControls.TextBox txtNameSpell_com;

        protected System.Web.UI.WebControls.TextBox txtIncorporator_com;

        protected System.Web.UI.WebControls.TextBox txtName_com;

        protected System.Web.UI.WebControls.TextBox txtCountry_com;

        protected System.Web.UI.WebControls.TextBox txtRegisterTime_com;

        protected System.Web.UI.WebControls.TextBox txtType_Com;

        protected System.Web.UI.WebControls.TextBox txtRegisterAddress_com;

        protected System.Web.UI.WebControls.TextBox txtBusinessLicenseNo_com;

        protected System.Web.UI.WebControls.TextBox txtMobile_com;

        protected System.Web.UI.WebControls.TextBox txtIDName_Com;

        protected System.Web.UI.WebControls.TextBox txtIDCode_Com;

        protected System.Web.UI.WebControls.Panel pnlCompany;

        protected System.Web.UI.WebControls.TextBox txtNameSpell;

        protected System.Web.UI.WebControls.TextBox txtCountry;

        protected System.Web.UI.WebControls.TextBox txtResidence;

        protected System.Web.UI.WebControls.TextBox txtBirth;

        protected System.Web.UI.WebControls.TextBox txtGraduate;

        protected System.Web.UI.WebControls.TextBox txtRegisterTime;

        protected System.Web.UI.WebControls.TextBox txtIDName;

        protected System.Web.UI.WebControls.TextBox txtIDCode;

        protected System.Web.UI.WebControls.TextBox txtIDName2;

        protected System.Web.UI.WebControls.TextBox txtIDCode2;

        protected System.Web.UI.WebControls.TextBox txtTel;

        protected System.Web.UI.WebControls.TextBox txtCompanyName;

        protected System.Web.UI.WebControls.TextBox txtMobile;

        protected System.Web.UI.WebControls.TextBox txtRegisterAddress;

        protected System.Web.UI.WebControls.Panel pnlPersonal;
        
        protected System.Web.UI.WebControls.Label lblSubNo;

        protected System.Web.UI.WebControls.Label Label5;

        protected System.Web.UI.WebControls.ImageButton ibtPark_fitment;

        protected System.Web.UI.WebControls.Label Label6;

        protected System.Web.UI.WebControls.Label lblParkName;

        protected System.Web.UI.WebControls.Label Label7;

        protected System.Web.UI.WebControls.Label lblFitmentName;

        protected System.Web.UI.WebControls.Label Label12;

        protected System.Web.UI.WebControls.Label lblFitmentPay;

        protected System.Web.UI.WebControls.Label Label14;

        protected System.Web.UI.WebControls.Label lblJoinFitment;

        protected System.Web.UI.WebControls.Label Label15;

        protected System.Web.UI.WebControls.Label lblParkPay;

        protected System.Web.UI.WebControls.Label Label16;

        protected System.Web.UI.WebControls.Label lblJionPark;

        protected System.Web.UI.WebControls.Panel pnlPark_Fitment;

        protected System.Web.UI.WebControls.Label Label18;
        protected System.Web.UI.WebControls.Label Label19;

        protected System.Web.UI.WebControls.Label txtBuildArea1;
        protected System.Web.UI.WebControls.Label txtPublicArea1;
        protected System.Web.UI.WebControls.Label txtUseArea1;
        protected System.Web.UI.WebControls.Label txtClosed;

        protected System.Web.UI.WebControls.Label txtHouseName;

        protected System.Web.UI.WebControls.TextBox txtPropertyRightRatio;

        protected System.Web.UI.WebControls.TextBox txtAddress;
        protected System.Web.UI.WebControls.TextBox txtPAddress;

        protected System.Web.UI.WebControls.Label lblAgencyPayment;
        protected System.Web.UI.WebControls.Panel pnlAgencyPayment;
        protected System.Web.UI.WebControls.Image Image5;

        protected System.Web.UI.WebControls.Label Label8;

        protected System.Web.UI.WebControls.ImageButton ibtAgencyPayment;
        protected System.Web.UI.WebControls.Label lblContractNo;
        protected System.Web.UI.WebControls.Label lblContractDate;
        protected System.Web.UI.WebControls.Label lblTakePeriodNo;
        /// <summary>
        /// Sales-flow user control, refreshed on every request from the contract and house IDs.
        /// </summary>
        protected UCSalesFlow UCSalesFlow1;
        #region 窗体载入时的信息
        /// <summary>
        /// 窗体的初始事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // A missing nHouseID falls back to the fixed ID written below, so later int.Parse
            // calls on this box always have a number to read.
            if (Request.Params["nHouseID"] != null)//楼房ID
                txtHouseID.Text = Request.Params["nHouseID"].ToString();
            else
                txtHouseID.Text = "4743";

            // A missing nContractID also falls back to a fixed ID. A value of 0 from the query
            // string makes DisplayData skip every contract lookup.
            if (Request.Params["nContractID"] != null) //合同ID
                txtContractID.Text = Request.Params["nContractID"].ToString();
            else
                txtContractID.Text = "10000002";

            // No fallback here: without nProcessID the box keeps its earlier text, and ShowFrame
            // adds that text, possibly empty, to the iframe URLs.
            if (Request.Params["nProcessID"] != null) //销售环节ID
                txtProcessID.Text = Request.Params["nProcessID"].ToString();

            // Session["nUserID"] must be set, since calling ToString on a missing entry throws
            // before the page can render.
            int nUserID = Int32.Parse(Session["nUserID"].ToString());
            //查询楼房名称
            lblHouseName.Text = new HousesDB().sGetHouseName(Int32.Parse(this.txtHouseID.Text));

            // Operation 3 is used when the query string names none. ShowFrame maps it to
            // SubScribe.aspx.
            int nSystemOperateID = 3;
            if (Request.Params["nSystemOperateID"] != null)
                nSystemOperateID = Int32.Parse(Request.Params["nSystemOperateID"].ToString());

            // The panels, house data and buyer data load only on the first request; postbacks rely
            // on view state to keep them.
            if (!IsPostBack)
            {
                // step(3) hides the house, buyer and contract panels and shows the process panel,
                // so the three toggles below each start from hidden.
                step(3);
                
                //显示楼房基础信息
                DisplayHouseData(Int32.Parse(this.txtHouseID.Text));
                //显示认购人信息
                DisplayData(int.Parse(this.txtContractID.Text));

                // Each toggle flips its panel, so after step(3) all three panels end up visible
                // with the "open" image tan-08. Calling them in the other order would not change
                // this, because each one touches only its own panel.
                ibtHouseOpen_Click(null, null);
                ibtCustomerOpen_Click(null, null);
                ibtContractOpen_Click(null, null);
            }
            // Runs on postbacks too, so the iframe markup is rebuilt every time from the current
            // ID boxes and the operation ID in the query string.
            ShowFrame(nSystemOperateID);

            // Both IDs are parsed again on every request, so either box holding non-numeric text
            // throws here.
            UCSalesFlow1.GetSalesProcessInfo ( int.Parse ( this.txtContractID.Text ) , int.Parse ( this.txtHouseID.Text ) );
        }
        #endregion
        #region 重生成信息
        /// <summary>
        /// 重生成信息
        /// </summary>
        /// <param name="e"></param>
        override protected void OnInit ( EventArgs e )
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            // InitializeComponent wires the handlers before base.OnInit, and CALDETEC_PageInit runs
            // after it.
            base.OnInit(e);

            CALDETEC_PageInit ( this );
        }
        #endregion
        #region 重生成的信息
        /// <summary>
        /// 重生成的信息
        /// </summary>
        private void InitializeComponent()
        {
            this.ibtHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHouseOpen_Click);
            this.ibtCustomerOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerOpen_Click);
            this.dgdH2C.SelectedIndexChanged += new System.EventHandler(this.dgdH2C_SelectedIndexChanged);
            this.ddlCustomerType.SelectedIndexChanged += new System.EventHandler(this.ddlCustomerType_SelectedIndexChanged);
            this.txtPropertyRightRatio.TextChanged += new System.EventHandler(this.txtPropertyRightRatio_TextChanged);
            this.ibtContractOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtContractOpen_Click);
            this.ibtPark_fitment.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPark_fitment_Click);
            this.ibtAgencyPayment.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAgencyPayment_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region 获得楼房信息
        /// <summary>
        /// 获得楼房信息
        /// </summary>
        /// <param name="nHouseID"></param>
        private void DisplayHouseData(int nHouseID)
        {
            // Reads one house record by ID and copies its fields to labels. The code reads the
            // result without a null check.
            HousesDetail HousesInfo = new HousesDB().GetHousesInfo(nHouseID);
            this.txtHouseName.Text  = HousesInfo.sHouseName;
            this.txtHouseType.Text = HousesInfo.sHouseTypeName;
            // "n2" gives two decimals with group separators in the current culture, e.g. 12345.6
            // is shown as "12,345.60" under an English culture.
            this.txtUnitPrice.Text = HousesInfo.dlUnitPrice.ToString("n2");
            this.txtGardenArea.Text = HousesInfo.dlGardenArea.ToString("n2");
            // The terrace area goes into the label named txtClosed.
            this.txtClosed.Text = HousesInfo.dlTerraceArea.ToString("n2");
            // Unlike the other figures, total price uses the default ToString, so it shows however
            // many decimals the value holds.
            this.txtTotalPrices.Text = HousesInfo.dlTotalPrices.ToString();
            this.txtBuildArea.Text = HousesInfo.dlBuildArea.ToString("n2");
            this.txtPublicArea.Text = HousesInfo.dlPublicArea.ToString("n2");
            this.txtUseArea.Text = HousesInfo.dlUseArea.ToString("n2");
            // The labels ending in 1 show the finished (as-built) areas, beside the planned areas
            // above.
            this.txtBuildArea1.Text = HousesInfo.dlFinishBuildArea.ToString("n2");
            this.txtPublicArea1.Text = HousesInfo.dlFinishPublicArea.ToString("n2");
            this.txtUseArea1.Text = HousesInfo.dlFinishUseArea.ToString("n2");
        }
        #endregion
        #region 显示信息
        /// <summary>
        /// 显示信息
        /// </summary>
        /// <param name="nContractID"></param>
        private void DisplayData(int nContractID)
        {
            // The same three arrays drive the parking, furnishing and buyer queries. "*" selects
            // all columns, and each value carries its own comparison operator, e.g. contract
            // 10000002 becomes "=10000002".
            string[] sQueryContent = {"*"};
            string[] sParamName = {"nContractID"};
            string[] sParamValue = {"=" + nContractID.ToString()};
            DataTable dtH2C =  new DataTable();

            // The columns built here must match what dgdH2C shows. nCustomerID comes first because
            // the handlers read the customer ID from Cells[0].
            dtH2C.Columns.Add(new DataColumn("nCustomerID", typeof(int)));
            dtH2C.Columns.Add(new DataColumn("sName", typeof(string)));
            dtH2C.Columns.Add(new DataColumn("sFirstTelephone", typeof(string)));
            dtH2C.Columns.Add(new DataColumn("sRegisteredAddress", typeof(string)));
            // The ratio is stored as a string column, so the grid shows the decimal's default
            // text.
            dtH2C.Columns.Add(new DataColumn("dlPropertyRightRatio", typeof(string)));

            DataRow dr = null;

            CustomersDetail CustomerInfo = null;

            // With contract ID 0, every lookup is skipped, the grid binds an empty table, and
            // GetCustomerInfo(0) is called at the end.
            if (nContractID != 0)
            {

                ParkingContractsDB myParkingContractsDB = new ParkingContractsDB();
                ParkingContractsDetail[] ParkingContractsInfo = myParkingContractsDB.GetParkingContractsInfo(sQueryContent, sParamName, sParamValue);
                // Only the first parking contract returned is shown. If none is found, the parking
                // labels keep their earlier text.
                if (ParkingContractsInfo != null && ParkingContractsInfo.Length > 0)
                {
                    this.lblParkName.Text = ParkingContractsInfo[0].sParkingCode;
                    this.lblParkPay.Text = ParkingContractsInfo[0].dlSalePrice.ToString("n2");
                    // A flag of 1 shows "已并入"; any other value shows "未并入".
                    if (ParkingContractsInfo[0].nJoinHouseContract == 1)
                        this.lblJionPark.Text = "已并入";
                    else
                        this.lblJionPark.Text = "未并入";
                }

                FitmentContractsDB myFitmentContractsDB = new FitmentContractsDB();
                FitmentContractsDetail[] FitmentContractsInfo = myFitmentContractsDB.GetFitmentContractsInfo(sQueryContent, sParamName, sParamValue);
                // Only the first furnishing contract is used. Its fitment ID is then looked up for
                // the display name.
                if (FitmentContractsInfo != null && FitmentContractsInfo.Length > 0)
                {
                    this.lblFitmentPay.Text = FitmentContractsInfo[0].dlTotalPrices.ToString("n2");
                    if (FitmentContractsInfo[0].nJoinHouseContract == 1)
                        this.lblJoinFitment.Text = "已并入";
                    else
                        this.lblJoinFitment.Text = "未并入";

                    FitmentsDB myFitmentsDB = new FitmentsDB();
                    // The fitment name is set only when the lookup returns a record; otherwise the
                    // label keeps its earlier text.
                    FitmentsDetail myFitmentsDetail = myFitmentsDB.GetFitmentsInfo(FitmentContractsInfo[0].nFitmentID);
                    if (myFitmentsDetail != null)
                        this.lblFitmentName.Text = myFitmentsDetail.sFitmentName;
                }

                //查询所有认购人ID
                ContractCustomerExtendsDetail[] ContractCustomerExtendsInfo = new ContractCustomerExtendsDB().GetContractCustomerExtendsInfo(sQueryContent, sParamName, sParamValue);
                // A null result is logged and leaves the table empty. An empty array also adds no
                // rows, but nothing is logged.
                if(ContractCustomerExtendsInfo == null)
                {
                    TraceDebug.nWriteLog(0, "认购房间(查询H2C 资料不存在)", "DisplayH2C", "sQueryContent=" + sQueryContent + ", sParamName=" + sParamName + ", sParamValue=" + sParamValue);
                }
                else
                {
                    // One grid row per contract-buyer link. Buyers whose customer record is not
                    // found are skipped, so the grid can hold fewer rows than there are links.
                    for (int i=0; i<ContractCustomerExtendsInfo.Length; i++)
                    {
                        dr = dtH2C.NewRow();
                        dr["nCustomerID"] = ContractCustomerExtendsInfo[i].nCustomerID;
                        // One customer lookup per buyer. The ratio comes from the link record, not
                        // from the customer record.
                        CustomerInfo = new CustomersDB().GetCustomersInfo(ContractCustomerExtendsInfo[i].nCustomerID);
                        if(CustomerInfo != null)
                        {
                            dr["sName"] = CustomerInfo.sName;
                            dr["sFirstTelephone"] = CustomerInfo.sFirstTelephone;
                            dr["sRegisteredAddress"] = CustomerInfo.sRegisteredAddress;
                            dr["dlPropertyRightRatio"] = ContractCustomerExtendsInfo[i].dlPropertyRightRatio;
                            // Rows are only ever added in loop order, so the table keeps the order
                            // of the link records even when a buyer was skipped.
                            dtH2C.Rows.InsertAt(dr,i);
                        }
                    }
                }

                // Contract terms are read by ID, separately from the array queries above. A null
                // result leaves all contract labels unchanged.
                ContractsDetail ContractDetail = new ContractsDB().GetContractsInfo(nContractID);
                if (ContractDetail != null)
                {
                    this.lblSubNo.Text = ContractDetail.sSubscribeNo;
                    this.lblContractNo.Text = ContractDetail.sContractNo;
                    this.lblTakePeriodNo.Text = ContractDetail.nTakePeriodNo.ToString();
                    // Contract date and sale date both use the culture's short date pattern,
                    // through ToShortDateString and "d".
                    this.lblContractDate.Text = ContractDetail.dtContractTime.ToShortDateString();
                    this.lblDiscount.Text = ContractDetail.sDiscountExpression;
                    this.lblMorg.Text = ContractDetail.dlTakeMoney.ToString("n2");
                    this.lblPaymentName.Text = ContractDetail.sPaymentMethod;
                    this.lblSaleArea.Text = ContractDetail.dlBargainArea.ToString("n2");
                    this.lblSaleDate.Text = ContractDetail.dtSalesTime.ToString("d");
                    this.lblSaleTotalPrice.Text = ContractDetail.dlSaleTotalPrices.ToString("n2");
                    this.lblSaleUnitPrice.Text = ContractDetail.dlSaleUnitPrice.ToString("n2");
                    // The take ratio is stored as a fraction and shown as a percentage, e.g. 0.3
                    // is shown as "30.00".
                    this.lblMorgatPrecent.Text = (ContractDetail.dlTakeRatio*100).ToString("n2");
                }
            }

            this.dgdH2C.DataSource = dtH2C;
            // Binding has to happen before the Items check below, which reads the grid's rows
            // rather than the table.
            this.dgdH2C.DataBind();
            //根据合同ID搜索认购人信息
            if (dgdH2C.Items.Count > 0)
            {
                int nCustomerID = 0;
                // On first load nothing is selected, so the first buyer's details are shown. After
                // a selection, that buyer stays shown when this method runs again.
                nCustomerID = int.Parse((this.dgdH2C.SelectedItem != null ? this.dgdH2C.SelectedItem : this.dgdH2C.Items[0]).Cells[0].Text);
                GetCustomerInfo(nCustomerID);
            }
            else
            {
                // GetCustomerInfo(0) returns without changing anything if ID 0 has no record, so
                // the buyer fields keep their earlier values.
                GetCustomerInfo(0);
            }
        }
        #endregion
        #region 楼房信息
        /// <summary>
        /// 楼房信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The open or shut state lives only in the panel's Visible flag. tan-08 marks an open
            // panel and tan-07 a shut one.
            this.pnlHouseData.Visible = !this.pnlHouseData.Visible;
            if (this.pnlHouseData.Visible)
            {
                this.ibtHouseOpen.ImageUrl = "../Images/tan-08.gif";
            }
            else
            {
                this.ibtHouseOpen.ImageUrl = "../Images/tan-07.gif";
            }
        }
        #endregion
        #region 认购人信息
        /// <summary>
        /// 认购人信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtCustomerOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.pnlCustomerData.Visible = !this.pnlCustomerData.Visible;
            // The buyer grid's visibility follows the buyer panel, so both show and hide together.
            this.dgdH2C.Visible = this.pnlCustomerData.Visible;
            if (this.pnlCustomerData.Visible)
            {
                this.ibtCustomerOpen.ImageUrl = "../Images/tan-08.gif";
            }
            else
            {
                this.ibtCustomerOpen.ImageUrl = "../Images/tan-07.gif";
            }
        }
        #endregion
        #region 合同信息
        /// <summary>
        /// 合同信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Same toggle pattern for the contract panel, driven only by its Visible flag.
            this.pnlContractData.Visible = !this.pnlContractData.Visible;
            if (this.pnlContractData.Visible)
            {
                this.ibtContractOpen.ImageUrl = "../Images/tan-08.gif";
            }
            else
            {
                this.ibtContractOpen.ImageUrl = "../Images/tan-07.gif";
            }
        }
        #endregion
        /// <summary>
        /// Sets which of the four panels is open, and the matching toggle images, for step numbers
        /// 0 to 3; any other number changes nothing. Only Page_Load calls it, with 3.
        /// </summary>
        private void step ( int stepNo )
        {
            switch ( stepNo )
            {
                case 0:
                    this.pnlHouseData.Visible = false;
                    this.pnlCustomerData.Visible =false;
                    this.pnlContractData.Visible = false;
                    this.pnlProcessData.Visible = false;
                    this.ibtHouseOpen.ImageUrl = "../Images/tan-07.gif";
                    this.ibtCustomerOpen.ImageUrl = "../Images/tan-07.gif";
                    this.ibtContractOpen.ImageUrl = "../Images/tan-07.gif";
                    break;
                // Step 1 also forces the public and personal sub-panels visible, but leaves the
                // company sub-panel as it was.
                case 1:
                    this.pnlHouseData.Visible = false;
                    this.pnlCustomerData.Visible =true;
                    this.pnlContractData.Visible = false;
                    this.pnlProcessData.Visible = false;
                    this.pnlPublic.Visible = true;
                    this.pnlPersonal.Visible = true;
                    this.ibtHouseOpen.ImageUrl = "../Images/tan-07.gif";
                    this.ibtCustomerOpen.ImageUrl = "../Images/tan-08.gif";
                    this.ibtContractOpen.ImageUrl = "../Images/tan-07.gif";
                    break;
                case 2:
                    this.pnlHouseData.Visible = false;
                    this.pnlCustomerData.Visible =false;
                    this.pnlContractData.Visible = true;
                    this.pnlProcessData.Visible = false;
                    this.ibtHouseOpen.ImageUrl = "../Images/tan-07.gif";
                    this.ibtCustomerOpen.ImageUrl = "../Images/tan-07.gif";
                    this.ibtContractOpen.ImageUrl = "../Images/tan-08.gif";
                    break;
                // Step 3 opens only the process panel, which has no toggle of its own, so all
                // three toggle images show shut.
                case 3:
                    this.pnlHouseData.Visible = false;
                    this.pnlCustomerData.Visible =false;
                    this.pnlContractData.Visible = false;
                    this.pnlProcessData.Visible = true;
                    this.ibtHouseOpen.ImageUrl = "../Images/tan-07.gif";
                    this.ibtCustomerOpen.ImageUrl = "../Images/tan-07.gif";
                    this.ibtContractOpen.ImageUrl = "../Images/tan-07.gif";
                    break;
            }
        }

        #region 加载办理页
        /// <summary>
        /// 加载办理页
        /// </summary>
        /// <param name="nSystemOperateID"></param>
        private void ShowFrame(int nSystemOperateID)
        {
            string sPageName = "";
            // Each ID is escaped for a query string. An empty step ID still adds "&nProcessID="
            // with no value.
            string sPageParam = "?nContractID=" + Uri.EscapeDataString(this.txtContractID.Text) + "&nHouseID=" + Uri.EscapeDataString(this.txtHouseID.Text) + "&nProcessID=" + Uri.EscapeDataString(this.txtProcessID.Text);
            // Maps the operation ID to the page that handles that step. Cases that only break
            // leave the page name empty, so the iframe src is just the query string, which a
            // browser resolves against the current page's URL.
            switch(nSystemOperateID)
            {
                case 3://认购以后，合同生成：合同修改
                    sPageName = "SubScribe.aspx";
                    break;
                case 5://合同生成：合同生成
                    sPageName = "ContractSubScribe.aspx";
                    break;
                case 6://合同签署：合同签署
                    break;
                case 7://合同草签以后，合同修改
                    break;
                case 8://合同签署以后，办理收楼
                    sPageName = "TakeDeal.aspx";
                    break;
                case 9://合同签署以后，办理按揭
                    sPageName = "SalesMortgage.aspx"; 
                    break;
                // Operations 10 and 67 load the same page.
                case 10://公安通知办理页
                    sPageName = "InformResident.aspx";
                    break;
                case 11://入伙手续办理页
                    sPageName = "MoveInTransact.aspx";
                    break;
                case 12://出房交接清算办理页
                    sPageName = "AreaCompensate.aspx";
                    break;
                case 13://户口迁移变更办理页
                    sPageName = "ResidencePaper.aspx";
                    break;
                case 14://完税，房产证办理页（预告登记证办理页）
                    sPageName = "HousePaper.aspx";
                    break;
                case 20:// 备案
                    sPageName = "ContractPutOnRecords.aspx";
                    break;
                
                case 24://公证
                    sPageName = "HouseGuaranty.aspx";
                    break;
                case 64://合同签署->过户
                    break;
                case 66://购房人无法选择付款方式，去按揭
                    break;
                case 67://公安通知
                    sPageName = "InformResident.aspx";
                    break;
                    
                //---------- No mote ----------
                case 4://认购以后，合同生成：删除认购信息
                    break;
                case 15://完税，取房产证办理页
                    break;
                case 16://入住后，维修办理页
                    break;
                case 17://入住后，投诉办理页
                    break;
                case 18://入住后，调换办理页
                    break;
                case 19://入住后，续住办理页
                    break;
                case 21://入住后，退房办理页
                    break;
                case 22://入住后，垫资办理页
                    break;
                case 23://入住后，银行账户变更：通知财务
                    break;
                case 65://合同签署->用户无法选择付款方式，去按揭->银行审批结果录入
                    break;
                default:
                    break;
            }
            // The query string is added after the switch, so every case, including those with no
            // page, gets the same three IDs.
            sPageName += sPageParam;
            // Operation 13 gets a taller iframe (380 instead of 300); the markup is otherwise the
            // same.
            if(nSystemOperateID==13)
                this.lblShowIframe.Text = "<IFRAME id='IfSaleProcess' name='IfSaleProcess' style='Z-INDEX: 101;'" + 
			" src='" + System.Web.HttpUtility.HtmlAttributeEncode(sPageName) + "' frameBorder='0' width='540' scrolling='no' height='380' runat='server'></IFRAME>";
            else
                this.lblShowIframe.Text = "<IFRAME id='IfSaleProcess' name='IfSaleProcess' style='Z-INDEX: 101;'" + 
                " src='" + System.Web.HttpUtility.HtmlAttributeEncode(sPageName) + "' frameBorder='0' width='540' scrolling='no' height='300' runat='server'></IFRAME>";

            // The agency-payment iframe always loads the same list page and also passes the
            // operation ID. The ID is an int, so it is appended without escaping.
            sPageName = "AgencyPaymentList.aspx" + sPageParam + "&nSystemOperateID="+ nSystemOperateID;
            // The URL is HTML-attribute-encoded before it is placed between the single quotes of
            // src.
            this.lblAgencyPayment.Text = "<IFRAME id='AgencyPaymentList' name='AgencyPaymentList' style='Z-INDEX: 101;'" + 
                " src='" + System.Web.HttpUtility.HtmlAttributeEncode(sPageName) + "' frameBorder='0' width='540' scrolling='no' height='300' runat='server'></IFRAME>";
        }
        #endregion
        /// <summary>
        /// 认购业主业务中选择不同的customer时相关信息改变。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgdH2C_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //根据合同ID搜索认购人信息
            if (dgdH2C.Items.Count > 0)
            {
                int nCustomerID = 0;
                // This handler runs only after a row is selected, so SelectedItem is expected to
                // be set. Its first cell must parse as an int customer ID.
                nCustomerID = int.Parse(this.dgdH2C.SelectedItem.Cells[0].Text);
                GetCustomerInfo(nCustomerID);
            }
            else
            {
                // Reached only when the grid has no rows; GetCustomerInfo(0) then normally changes
                // nothing.
                GetCustomerInfo(0);
            }
        }

        /// <summary>
        /// 找到指定编号的客户，返回客户的资料
        /// </summary>
        /// <param name="nCustomerID">客户的编号</param>
        private void GetCustomerInfo(int nCustomerID)
        {
            CustomersDetail myCustomersDetail;
            // A missing customer makes this method return at once, so the form keeps whatever it
            // showed before.
            myCustomersDetail = new CustomersDB().GetCustomersInfo (nCustomerID);
            if ( myCustomersDetail == null )
                return;
            // Entity type 1 selects the first dropdown item and type 2 the second. These match the
            // personal and company branches in ddlCustomerType_SelectedIndexChanged.
            this.ddlCustomerType.SelectedIndex = myCustomersDetail.nEntityTypeID-1;
            this.txtFirstPhone.Text = myCustomersDetail.sFirstTelephone;
            // Type 1 (personal) shows the personal and shared panels and hides the company panel
            // before filling the personal fields.
            if (myCustomersDetail.nEntityTypeID == 1)
            {
                this.pnlPersonal.Visible = true;
                this.pnlPublic.Visible = true;
                this.pnlCompany.Visible = false;
                this.txtCustomerName.Text = myCustomersDetail.sName;
                this.txtNameSpell.Text = myCustomersDetail.sNameSpell;
                this.txtCountry.Text =  myCustomersDetail.sNationality;
                this.txtRegisterAddress.Text = myCustomersDetail.sRegisteredAddress;
                this.txtBirth.Text = myCustomersDetail.dtBirthday.ToString("d");
                this.txtGraduate.Text = myCustomersDetail.sGraduate;
                this.txtMobile.Text = myCustomersDetail.sMobile;
                this.txtCompanyName.Text = myCustomersDetail.sWorkshopName;
                this.txtIDCode.Text = myCustomersDetail.sCertificateNo;
                this.txtIDName.Text = myCustomersDetail.sCertificateName;
                this.txtIDCode2.Text = myCustomersDetail.sCertificateNo2;
                this.txtIDName2.Text = myCustomersDetail.sCertificateName2;


                this.txtRegisterAddress.Text = myCustomersDetail.sRegisteredAddress;
                this.txtPAddress.Text = myCustomersDetail.sAddress;
                this.txtResidence.Text = myCustomersDetail.sResidenceAddressName;
                this.txtRegisterTime.Text = myCustomersDetail.dtRegisteredTime.ToString ( "d" );
                this.txtCountry.Text = myCustomersDetail.sNationality;
                this.txtNameSpell.Text = myCustomersDetail.sNameSpell;

                // Only "男" and "女" change the sex dropdown; any other value leaves the earlier
                // selection.
                if(myCustomersDetail.sSex.Equals("男"))
                    this.ddlCustomerSex.SelectedIndex = 0;
                if(myCustomersDetail.sSex.Equals("女"))
                    this.ddlCustomerSex.SelectedIndex = 1;
                // A birthday of 1900-01-01 is shown as blank. The text check matches only when the
                // culture's short date pattern renders that date as "1900-1-1".
                if(this.txtBirth.Text.Trim()=="1900-1-1")
                    this.txtBirth.Text="";
            }
            // Type 2 (company) shows the company and shared panels. The contact person goes into
            // the shared name box and the company name into txtName_com. Other type values set the
            // dropdown index but fill no fields.
            if(myCustomersDetail.nEntityTypeID == 2)
            {
                this.pnlPersonal.Visible = false;
                this.pnlPublic.Visible = true;
                this.pnlCompany.Visible = true;
                this.txtCustomerName.Text = myCustomersDetail.sOtherContactPerson;
                this.txtNameSpell_com.Text = myCustomersDetail.sNameSpell;
                this.txtRegisterAddress_com.Text = myCustomersDetail.sRegisteredAddress;
                this.txtRegisterTime_com.Text = myCustomersDetail.dtRegisteredTime.ToString ( "d" );
                this.txtIncorporator_com.Text = myCustomersDetail.sIncorporator;
                this.txtName_com.Text = myCustomersDetail.sName;
                this.txtCountry_com.Text = myCustomersDetail.sIncorporatorNational;
                this.txtBusinessLicenseNo_com.Text = myCustomersDetail.sBusinessLicenseNo;
                this.txtMobile_com.Text = myCustomersDetail.sMobile;
                this.txtAddress.Text = myCustomersDetail.sAddress;

                // For companies, the contact person's gender sets the shared sex dropdown, with
                // the same two-value mapping as for individuals.
                if(myCustomersDetail.sContactPersonGender.Equals("男"))
                    this.ddlCustomerSex.SelectedIndex = 0;
                if(myCustomersDetail.sContactPersonGender.Equals("女"))
                    this.ddlCustomerSex.SelectedIndex = 1;
                 
            }
        }
        private void ddlCustomerType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Index 0 is personal and anything else is company. Only the personal and company
            // panels switch; the shared panel stays as it is.
            if (ddlCustomerType.SelectedIndex == 0)  //个人
            {
                this.pnlCompany.Visible = false;
                this.pnlPersonal.Visible = true;
            }
            else  //企业
            {
                this.pnlCompany.Visible = true;
                this.pnlPersonal.Visible = false;
            }
        }

        #region 车位家私
        /// <summary>
        /// 车位家私
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtPark_fitment_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The open state is read from the image URL, not the panel, so any URL other than
            // tan-07 counts as open and the next click closes the panel.
            if(this.ibtPark_fitment.ImageUrl == "../Images/tan-07.gif")
            {
                this.ibtPark_fitment.ImageUrl = "../Images/tan-08.gif";
                this.pnlPark_Fitment.Visible=true;
            }
            else
            {
                this.ibtPark_fitment.ImageUrl = "../Images/tan-07.gif";
                this.pnlPark_Fitment.Visible=false;
            }
        }
        #endregion

        /// <summary>
        /// Saves the entered ratio for the current buyer, then reloads all contract and buyer data
        /// so the grid shows the new value.
        /// </summary>
        private void txtPropertyRightRatio_TextChanged(object sender, System.EventArgs e)
        {
            int nContractID = 0;
            // Non-numeric contract text leaves the contract ID at 0, so the query below matches
            // contract 0.
            if(new CheckData().IfStrToInt(this.txtContractID.Text))
                nContractID = int.Parse(this.txtContractID.Text);

            string[] sQueryContent = { "*" };
            string[] sParamName = {"nContractID", "nCustomerID"};
            string[] sParamValue = {"=" + nContractID, ""};
            // Nothing is saved when the grid has no buyers.
            if(this.dgdH2C.Items.Count == 0)
                return;
            // Both index 0 and no selection (-1) use the first row, so the result is the same
            // either way; only a later row is read through SelectedItem.
            if(this.dgdH2C.SelectedIndex>0)
                sParamValue[1] = "=" + this.dgdH2C.SelectedItem.Cells[0].Text;
            else
                sParamValue[1] = "=" + this.dgdH2C.Items[0].Cells[0].Text;
            // Queries the single link record for this contract and customer, with each value again
            // carrying its "=" operator.
            ContractCustomerExtendsDetail[] contractCustomerExtendsInfo = new ContractCustomerExtendsDB().GetContractCustomerExtendsInfo( sQueryContent, sParamName, sParamValue);
            
            // A ratio that is not a valid decimal, a null or empty query result, or a failed
            // update all end up in the catch. The exception is logged and the page is not
            // reloaded.
            try
            {
                contractCustomerExtendsInfo[0].dlPropertyRightRatio = decimal.Parse(this.txtPropertyRightRatio.Text);
                new ContractCustomerExtendsDB().nUpdateContractCustomerExtends(contractCustomerExtendsInfo[0]);
                
                // DisplayData rebinds the grid and reloads the shown buyer, so the updated ratio
                // appears without another request.
                this.DisplayData(int.Parse(this.txtContractID.Text));
            }
            catch( Exception myException)
            {
                TraceDebug.nWriteLog(0, "签约(更改产权比率)", "DisplayH2C", myException.Message);
            }
        }
        #region 代收费用
        /// <summary>
        /// 代收费用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtAgencyPayment_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Same image-keyed toggle as the parking and furnishing panel; any URL other than
            // tan-07 counts as open.
            if(this.ibtAgencyPayment.ImageUrl == "../Images/tan-07.gif")
            {
                this.ibtAgencyPayment.ImageUrl = "../Images/tan-08.gif";
                this.pnlAgencyPayment.Visible=true;
            }
            else
            {
                this.ibtAgencyPayment.ImageUrl = "../Images/tan-07.gif";
                this.pnlAgencyPayment.Visible=false;
            }
        }
        #endregion
    }
}
