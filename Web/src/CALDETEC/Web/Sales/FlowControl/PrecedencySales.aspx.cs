/*
 * Code-behind for a web page that registers a purchase-priority contract for a house, or for no
 * house when the house ID is 0. On first load it reads the house, project and mode from the query
 * string or session, fills the lookup lists and shows the house details. The user then builds a
 * list of customers in dgdH2C, by searching existing customers or creating and saving new ones.
 * Finally ibtOK saves the contract, its preference record, the house status, the sales process and
 * one extension row per listed customer. The hidden text boxes txtHouseID, txtProjectID, txtIsNew
 * and txtEditType carry state across postbacks.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.Common.Data;

namespace CALDETEC.Web.Sales.FlowControl
{
    public class PrecedencySales : PageBase
    {
        protected System.Web.UI.WebControls.TextBox txtCustomerName;
        protected System.Web.UI.WebControls.DropDownList ddlCustomerSex;
        protected System.Web.UI.WebControls.TextBox txtFirstPhone;
        protected System.Web.UI.WebControls.DropDownList ddlCustomerType;
        protected System.Web.UI.WebControls.TextBox txtPriorityNo;
        protected System.Web.UI.WebControls.TextBox txtMortgagePercent;
        protected System.Web.UI.WebControls.TextBox txtSincerity;
        protected System.Web.UI.WebControls.TextBox txtSaleUnitPrice;
        protected System.Web.UI.WebControls.TextBox txtSaleTotalPrices;
        protected System.Web.UI.WebControls.TextBox txtSalesTime;
        protected System.Web.UI.WebControls.TextBox txtExpireDate;
        protected System.Web.UI.WebControls.TextBox txtCustomerID;
        /// <summary>
        /// Holds the house ID across postbacks. A value of 0 means a contract with no house, which
        /// changes the contract type on save and the page that ibtOK redirects to.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtHouseID;
        protected System.Web.UI.WebControls.TextBox txtProjectID;
        protected System.Web.UI.WebControls.ImageButton ibtPayment;
        protected System.Web.UI.WebControls.ImageButton ibtOK;
        protected System.Web.UI.WebControls.Panel pnlPersonal;
        protected System.Web.UI.WebControls.TextBox txtIDCode_Com;
        protected System.Web.UI.WebControls.TextBox txtIDName_Com;
        protected System.Web.UI.WebControls.TextBox txtMobile_com;
        protected System.Web.UI.WebControls.TextBox txtBusinessLicenseNo_com;
        protected System.Web.UI.WebControls.TextBox txtRegisterAddress_com;
        protected System.Web.UI.WebControls.TextBox txtType_Com;
        protected System.Web.UI.WebControls.TextBox txtRegisterTime_com;
        protected System.Web.UI.WebControls.TextBox txtCountry_com;
        protected System.Web.UI.WebControls.TextBox txtName_com;
        protected System.Web.UI.WebControls.TextBox txtIncorporator_com;
        protected System.Web.UI.WebControls.TextBox txtNameSpell_com;
        protected System.Web.UI.WebControls.Panel pnlCompany;
        protected System.Web.UI.WebControls.TextBox txtNameSpell;
        protected System.Web.UI.WebControls.TextBox txtCountry;
        protected System.Web.UI.WebControls.TextBox txtResidence;
        protected System.Web.UI.WebControls.TextBox txtBirth;
        protected System.Web.UI.WebControls.TextBox txtRegisterTime;
        protected System.Web.UI.WebControls.TextBox txtIDName;
        protected System.Web.UI.WebControls.TextBox txtIDCode;
        protected System.Web.UI.WebControls.TextBox txtIDName2;
        protected System.Web.UI.WebControls.TextBox txtIDCode2;
        protected System.Web.UI.WebControls.TextBox txtTel;
        protected System.Web.UI.WebControls.TextBox txtCompanyName;
        protected System.Web.UI.WebControls.TextBox txtMobile;
        protected System.Web.UI.WebControls.DropDownList ddlCurrencySystem;
        protected System.Web.UI.WebControls.Image Image1;
        protected System.Web.UI.WebControls.Label lblHouse;
        protected System.Web.UI.WebControls.ImageButton ibtHouseOpen;
        protected System.Web.UI.WebControls.Panel pnlHouseInfo;
        protected System.Web.UI.WebControls.Image Image4;
        protected System.Web.UI.WebControls.Label lblCustomer;
        protected System.Web.UI.WebControls.Image Image2;
        protected System.Web.UI.WebControls.Label lblPrecedencyContract;
        protected System.Web.UI.WebControls.ImageButton ibtPrecedencyContractOpen;
        protected System.Web.UI.WebControls.Panel pnlPrecedencyContract;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected System.Web.UI.WebControls.RangeValidator rgvDiscount;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvCustomerName;
        protected System.Web.UI.WebControls.RangeValidator rgvExpireDate;
        protected System.Web.UI.WebControls.RangeValidator rgvTime;
        protected System.Web.UI.WebControls.RangeValidator rgvTotal;
        protected System.Web.UI.WebControls.RangeValidator rgvPrice;
        protected System.Web.UI.WebControls.RangeValidator rgvSincerity;
        protected System.Web.UI.WebControls.RangeValidator rgvMortgagePercent;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
        protected System.Web.UI.WebControls.Label lblHouseName;
        protected System.Web.UI.WebControls.ImageButton Imagebutton2;
        protected System.Web.UI.WebControls.Label lblPrecedency;
        protected System.Web.UI.WebControls.Image imgHouse;
        protected System.Web.UI.WebControls.LinkButton lbtHouse;
        protected System.Web.UI.WebControls.LinkButton lbtCustomer;
        protected System.Web.UI.WebControls.LinkButton lbtPrecedencyContract;
        protected System.Web.UI.WebControls.Panel pnlCustomerInfo;
        protected System.Web.UI.WebControls.RadioButtonList rblCustomerName;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.ImageButton ibtSearch;
        protected System.Web.UI.WebControls.DataGrid dgdCustomer;
        protected System.Web.UI.WebControls.Panel pnlCustomer;
        protected System.Web.UI.WebControls.Image imgCustomer;
        protected System.Web.UI.WebControls.Image imgPrecedency;
        protected System.Web.UI.WebControls.ImageButton ibtCustomerOpen;
        protected System.Web.UI.WebControls.ImageButton ibtCancelSearch;
        protected System.Web.UI.WebControls.ImageButton ibtQuerySubmit;
        protected System.Web.UI.WebControls.ImageButton ibtNext;
        /// <summary>
        /// Page mode kept across postbacks. "1" means a new contract is being entered, which shows
        /// ibtOK and the preference checkbox lists. "0" shows the expire and payment buttons
        /// instead.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtIsNew;
        protected System.Web.UI.WebControls.DataGrid dgdH2C;
        protected System.Web.UI.WebControls.ImageButton igbQuery;
        protected System.Web.UI.WebControls.ImageButton ibtRemoveCustomer;
        protected System.Web.UI.WebControls.ImageButton ibtNewCustomer;
        protected System.Web.UI.WebControls.ImageButton ibtSaveCustomerData;
        /// <summary>
        /// Customer edit mode used by SaveCustomerData. "0" inserts a new customer and "1" updates
        /// the selected one. The customer search and every save set it back to "1".
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtEditType;
        protected System.Web.UI.WebControls.Panel pnlPublic;
        protected System.Web.UI.WebControls.TextBox txtUserName;
        protected System.Web.UI.WebControls.Label lblHouseType;
        protected System.Web.UI.WebControls.CheckBoxList chlHouseType;
        protected System.Web.UI.WebControls.Label lblBuildArea;
        protected System.Web.UI.WebControls.CheckBoxList chlBuildArea;
        protected System.Web.UI.WebControls.Label lblTotalPrice;
        
        protected System.Web.UI.WebControls.CheckBoxList chlTotalPrice;
        protected System.Web.UI.WebControls.Label lblFirstPeriodID;
        protected System.Web.UI.WebControls.Label lblMonthPayID;
        protected System.Web.UI.WebControls.CheckBoxList chlMonthPayID;
        protected System.Web.UI.WebControls.CheckBoxList chlFirstPeriodID;
        protected System.Web.UI.WebControls.TextBox txtRemark;
        protected System.Web.UI.WebControls.Label txtUseArea;
        protected System.Web.UI.WebControls.Label txtFUseArea;
        protected System.Web.UI.WebControls.Label txtPublicArea;
        protected System.Web.UI.WebControls.Label txtFPublicArea;
        protected System.Web.UI.WebControls.Label txtBuildArea;
        protected System.Web.UI.WebControls.Label txtFBuildArea;
        protected System.Web.UI.WebControls.Label txtGardenArea;
        protected System.Web.UI.WebControls.Label txtTotalPrices;
        protected System.Web.UI.WebControls.Label txtHouseType;
        protected System.Web.UI.WebControls.Label txtUnitPrice;
        protected System.Web.UI.WebControls.Label txtHouseCode;
        protected System.Web.UI.WebControls.DropDownList ddlPaymentMethod;
        protected System.Web.UI.WebControls.TextBox txtDiscount;
        protected System.Web.UI.WebControls.Label Label1;
      
        protected System.Web.UI.WebControls.TextBox txtEAddress;
        protected System.Web.UI.WebControls.TextBox txtPostNo;
        protected System.Web.UI.WebControls.TextBox txtPAddress;
        protected System.Web.UI.WebControls.TextBox txtPPostNo;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvPrityNo;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary2;
        protected System.Web.UI.WebControls.DropDownList ddlUsers;
        protected System.Web.UI.WebControls.DropDownList ddlOperator;
        protected System.Web.UI.WebControls.DropDownList ddlGraduate;
        protected System.Web.UI.WebControls.TextBox txtRegisterAddress;
        protected System.Web.UI.WebControls.RequiredFieldValidator rfvFirstTelephone;
        protected System.Web.UI.WebControls.ImageButton ibtExpire;
        /// <summary>
        /// Set only after the contract insert succeeds. ibtOK_Click reads it to decide whether to
        /// redirect, and it starts false again on every request.
        /// </summary>
        private bool bContractSaved = false;

        /// <summary>
        /// Runs its setup only on the first request; postbacks rely on view state to keep the
        /// controls filled. The lists are bound before any customer is displayed because
        /// GetCustomerInfo selects items in ddlOperator and ddlGraduate.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
  // A default house ID, replaced when the query string supplies nHouseID.
  txtHouseID.Text = "10";
                if(Request.Params["nHouseID"] != null)
                    txtHouseID.Text = Request.Params["nHouseID"].ToString();
                // nIsDirectHouse=0 forces house ID 0 even when nHouseID was given, so the page
                // works without a house.
                if(Request.Params["nIsDirectHouse"]!=null&&Request.Params["nIsDirectHouse"].ToString()=="0")
                      txtHouseID.Text="0";
                 // A default project ID. The request value wins; otherwise the value comes from
                 // the session, and a missing session entry throws on ToString.
                 txtProjectID.Text = "9";
                if(Request["nProjectID"] != null)
                    txtProjectID.Text = Request["nProjectID"].ToString();
                else
                    txtProjectID.Text = Session["nProjectID"].ToString();
            
                ListAllEducationalLevel();
                ddlOperatorBind(int.Parse(txtProjectID.Text));

                // A missing nIsNew is treated as "0", which is existing-contract mode.
                txtIsNew.Text = "0";
                if(Request.Params["nIsNew"] != null)
                    txtIsNew.Text = Request["nIsNew"].ToString();
                else
                    txtIsNew.Text = "0";

                int  nUserID;
                nUserID = int.Parse(Session["nUserID"].ToString());

                if (txtIsNew.Text == "0")
                {
                    ibtExpire.Visible = true;
                    ibtPayment.Visible = true;
                    ibtOK.Visible = false;
                    igbQuery.Visible = false;
                }
                else
                {
                    ibtExpire.Visible = false;
                    ibtPayment.Visible = false;
                    ibtOK.Visible = true;

                    // The preference checkbox lists are filled only in new mode, because
                    // SavePrecedencyContract reads them only in that mode.
                    this.CheckBoxListInit(chlHouseType, "='HouseTypeID'");
                    this.CheckBoxListInit(chlBuildArea, "='BuildAreaID'");
                    this.CheckBoxListInit(chlFirstPeriodID, "='FirstPeriodID'");
                    this.CheckBoxListInit(chlMonthPayID, "='MonthPayID'");
                    this.CheckBoxListInit(chlTotalPrice, "='TotalPriceID'");
                }

                // Resets the contract fields to their defaults first. The next call then
                // overwrites the mortgage percent and the discount from the first payment
                // template.
                this.InitPrecedency();

                GetPaymentTypeAndCurrency();

                // A house ID of 0 finds no house record when the lookup returns null, and
                // DisplayHouseData then hides the house panel.
                DisplayHouseData(int.Parse(txtHouseID.Text));

                DisplayPrecedencyContractData(int.Parse (txtHouseID.Text ));

                    // Recomputes the mortgage ratio and discount for the selected payment
                    // template. GetPaymentTypeAndCurrency has already done this once.
                    if (ddlPaymentMethod.Items.Count > 0)
                        DisplayPaymentTypeData(int.Parse(ddlPaymentMethod.SelectedItem.Value));

                if (txtIsNew.Text == "1")
                {
             
                    // In new mode the customer panel is toggled, and the customer grid is rebound
                    // from whatever rows it holds, with no customer added. The discount is then
                    // recomputed, because it depends on the first customer in dgdH2C.
                    Setup(1);
                    DisplaySelectCustomerName(0);
                    if (ddlPaymentMethod.Items.Count > 0)
                        DisplayPaymentTypeData(int.Parse(ddlPaymentMethod.SelectedItem.Value));
                }
            }

     }

        #region Web Form Designer generated code
        /// <summary>
        /// Handlers are attached by InitializeComponent before base.OnInit runs. The PageBase
        /// initialisation follows after it.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);

            CALDETEC_PageInit(this);			
			
        }
		
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
            this.lbtHouse.Click += new System.EventHandler(this.lbtHouse_Click);
            this.lbtCustomer.Click += new System.EventHandler(this.lbtCustomer_Click);
            this.lbtPrecedencyContract.Click += new System.EventHandler(this.lbtPrecedencyContract_Click);
            this.ibtHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHouseOpen_Click);
            this.ibtCustomerOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerOpen_Click);
            this.dgdH2C.SelectedIndexChanged += new System.EventHandler(this.dgdH2C_SelectedIndexChanged);
            this.igbQuery.Click += new System.Web.UI.ImageClickEventHandler(this.igbQuery_Click);
            this.ibtNewCustomer.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNewCustomer_Click);
            this.ibtRemoveCustomer.Click += new System.Web.UI.ImageClickEventHandler(this.ibtRemoveCustomer_Click);
            this.ibtSaveCustomerData.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSaveCustomerData_Click);
            this.ddlCustomerType.SelectedIndexChanged += new System.EventHandler(this.ddlCustomerType_SelectedIndexChanged);
            this.ibtNext.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNext_Click);
            this.ibtPrecedencyContractOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrecedencyContractOpen_Click);
            this.ddlPaymentMethod.SelectedIndexChanged += new System.EventHandler(this.ddlPaymentMethod_SelectedIndexChanged);
            this.ibtExpire.Click += new System.Web.UI.ImageClickEventHandler(this.ibt_Click);
            this.ibtPayment.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPayment_Click);
            this.ibtOK.Click += new System.Web.UI.ImageClickEventHandler(this.ibtOK_Click);
            this.ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearch_Click);
            this.dgdCustomer.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdCustomer_PageIndexChanged);
            this.ibtQuerySubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuerySubmit_Click);
            this.ibtCancelSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancelSearch_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        /// <summary>
        /// Resets the contract inputs: a discount of 100, a mortgage percent of 100, zero amounts,
        /// and both dates set to today in the current culture's short date format.
        /// </summary>
        private void InitPrecedency()
        {
            txtPriorityNo.Text = "";
            this.txtDiscount .Text = "100";
            this.ddlCurrencySystem .SelectedIndex = 0;
            this.ddlPaymentMethod .SelectedIndex = 0;
            this.txtSincerity .Text = "0";
            this.txtMortgagePercent .Text = "100";
            this.txtSaleUnitPrice .Text = "0";
            this.txtSaleTotalPrices .Text = "0";
            this.txtSalesTime .Text = DateTime.Today.ToString("d");
            this. txtExpireDate.Text = DateTime.Today.ToString("d");
        }

        /// <summary>
        /// Clears the personal customer fields and shows the personal panel instead of the company
        /// panel.
        /// </summary>
        private void InitCustomerInfo()
        {
            pnlPersonal.Visible = true;
            pnlCompany.Visible = false;
            this.txtCustomerName.Text = "";
            this.txtCustomerID.Text = "";
            this.txtNameSpell.Text = "";
            this.txtCountry.Text = "";
            txtRegisterAddress.Text = "";
            txtBirth.Text = "";
            txtMobile.Text = "";

            txtCompanyName.Text = "";
            txtIDCode.Text = "";
            txtIDName.Text = "";

            txtIDCode2.Text = "";
            txtIDName2.Text = "";

            txtResidence.Text = "";
            txtRegisterTime.Text = "";
                        this.txtCountry .Text="";
            
            this.txtNameSpell .Text ="";
        }
        /// <summary>
        /// Loads the users of the given project whose nSystemRole is 1. Each condition value
        /// carries its own comparison operator, for example "=12". The same table is bound to
        /// ddlOperator (the customer owner) and to ddlUsers (the contract salesperson), and the
        /// first user is selected in both. When no users are found, both lists are left as they
        /// were. The method always returns 0.
        /// </summary>
        private int ddlOperatorBind(int nProjectID)
  {
   //Set a correct sequence for the fields in the Input Parameter
   string[] sFields = {"nUserID","sUserName"};
   string[] sConditionFields = {"nProjectID","nSystemRole"};
   string[] sConditionValues = {"="+nProjectID.ToString(),"=1"};
   CALDETEC.DataAccess.Role2UserDB RoleUserDB = new CALDETEC.DataAccess.Role2UserDB();
   
   CALDETEC.Common.Data.UserAndRoleDetail[] objUserAndRoleDetail = RoleUserDB.rGetUserRole (sFields,sConditionFields,sConditionValues);

        if(objUserAndRoleDetail!=null&&objUserAndRoleDetail.Length>0)
        {
            DataTable myTable = new DataTable();
            myTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(objUserAndRoleDetail ,typeof(CALDETEC.Common.Data.UserAndRoleDetail));
            
            ddlOperator.DataSource = myTable ;
            ddlOperator.DataBind();
            ddlOperator.SelectedIndex = 0;

            ddlUsers .DataSource = myTable;
            ddlUsers.DataBind();
            ddlUsers.SelectedIndex = 0;
        }
        return 0;
  }

	    /// <summary>
	    /// Fills ddlGraduate from the runtime parameters named 'Graduate'. The value is the nID and
	    /// the text is the parameter value.
	    /// </summary>
	    private void ListAllEducationalLevel()
	{
		//Set a correct sequence for the fields in the Input Parameter
		string[] sFields = {"nID","sParameterValue"};
		string[] sConditionFields = {"sParameterName"};
		// The condition value is a complete SQL fragment with its operator and quoted literal, for
		// example "='Graduate'", and it follows the sequence of sConditionFields.
		string[] sConditionValues = {"='Graduate'"};

		CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","ListAllEducationalLevel()",sConditionFields);
		CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","ListAllEducationalLevel()",sFields);
		CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","ListAllEducationalLevel()",sConditionValues);

		ddlGraduate.DataValueField="nID";
		ddlGraduate.DataTextField="sParameterValue";

		CALDETEC.DataAccess.RunTimeParameterDB rParameterDB = new CALDETEC.DataAccess.RunTimeParameterDB();
		CALDETEC.Common.Data.RunTimeParameterDetail[] rRunTimeParameterDetail = rParameterDB.GetRunTimeParameterInfo(sFields,sConditionFields,sConditionValues );
	
		if(rRunTimeParameterDetail!=null)
		{
			DataTable dtbl;
			dtbl=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rRunTimeParameterDetail ,typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
            // An empty result still gets a single placeholder row with nID 0, so the list is never
            // empty when SaveCustomerData reads SelectedItem.
            if (dtbl.Rows.Count==0)
            {
                DataRow myrow = dtbl.NewRow();
                myrow["nID"] = "0";
                myrow["sParameterValue"] = "没有数据";
                dtbl.Rows.InsertAt(myrow, 0);
            }
			ddlGraduate.DataSource=dtbl;
			ddlGraduate.DataBind();
		}
        else
        {
            // When the lookup returns null, an equivalent table is built by hand with the same two
            // columns and the placeholder row, so both paths bind the same shape.
            DataTable dtbl = new DataTable();
            dtbl.Columns.Add(new DataColumn("nID", typeof(int)));
            dtbl.Columns.Add(new DataColumn("sParameterValue", typeof(String)));
            DataRow myrow = dtbl.NewRow();
            myrow["nID"] = "0";
            myrow["sParameterValue"] = "没有数据";
            dtbl.Rows.InsertAt(myrow, 0);
            ddlGraduate.DataSource = dtbl;
            ddlGraduate.DataBind();
        }
	}
        /// <summary>
        /// Index 0 of ddlCustomerType shows the personal panel, and any other index shows the
        /// company panel. This matches GetCustomerInfo, which maps entity type 1 to index 0 and
        /// type 2 to index 1.
        /// </summary>
        private void ddlCustomerType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlCustomerType.SelectedIndex == 0)
            {
                pnlCompany.Visible = false;
                pnlPersonal.Visible = true;
            }
            else
            {
                pnlCompany.Visible = true;
                pnlPersonal.Visible = false;
            }
        }
        /// <summary>
        /// Selects the first item whose Value equals sID. An empty sID, or a value with no match,
        /// leaves the current selection unchanged.
        /// </summary>
        private void ddlSeleted(DropDownList objddl, string sID)
        {
            if (sID != "")
            {
                for (int i = 0; i < objddl.Items.Count; i++)
                {
                    if (sID == objddl.Items[i].Value.ToString())//根据Value值
                    {
                        objddl.SelectedIndex = i;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Copies a stored contract into the form, with amounts formatted "n2" and dates in short
        /// date format. It then loads the contract's customer. When no contract is found, the form
        /// is left unchanged.
        /// </summary>
        private void GetPrecedencyInfo(int nPrecedencyID)
        {
            CALDETEC.DataAccess.PrecedencyContractsDB rPrecedencyDB = new CALDETEC.DataAccess.PrecedencyContractsDB();
            CALDETEC.Common.Data.PrecedencyContractsDetail rPrecedencyDetail = rPrecedencyDB.GetPrecedencyContractsInfo(nPrecedencyID);

            if (rPrecedencyDetail != null)
            {
                txtPriorityNo.Text = rPrecedencyDetail.sPriorityNo;
                txtDiscount.Text = rPrecedencyDetail.dlDiscount.ToString("n2");
                this.ddlSeleted(ddlCurrencySystem, rPrecedencyDetail.sCurrencySystem);
                this.ddlSeleted(ddlPaymentMethod, rPrecedencyDetail.sPaymentMethod);
                txtSincerity.Text = rPrecedencyDetail.dlSincerityAmount.ToString("n2");
                txtMortgagePercent.Text = rPrecedencyDetail.dlMortgageRatio.ToString("n2");
                txtSaleUnitPrice.Text = rPrecedencyDetail.dlSaleUnitPrice.ToString("n2");
                txtSaleTotalPrices.Text = rPrecedencyDetail.dlSaleTotalPrices.ToString("n2");
                txtSalesTime.Text = rPrecedencyDetail.dtSalesTime.ToString("d");
                txtExpireDate.Text = rPrecedencyDetail.dtExpireDate.ToString("d");
                this.txtUserName.Text = rPrecedencyDetail.sSales;

                this.GetCustomerInfo(rPrecedencyDetail.nCustomerID);
            }
        }
        /// <summary>
        /// Shows the house's code, type, areas, unit price and total price with two decimals. When
        /// no house record is found, the whole house panel is hidden.
        /// </summary>
        private void DisplayHouseData(int nHouseID)
        {
            CALDETEC.Common.Data.HousesDetail rHousesDetail = new CALDETEC.DataAccess.HousesDB().GetHousesInfo(nHouseID);
            if (rHousesDetail != null)
            {
                txtHouseCode.Text =rHousesDetail.sHouseCode;
                txtHouseType.Text = rHousesDetail.sHouseTypeName;


                txtBuildArea.Text = rHousesDetail.dlBuildArea.ToString("n2");
                
                txtFBuildArea.Text = rHousesDetail.dlFinishBuildArea.ToString("n2");

                txtPublicArea.Text = rHousesDetail.dlPublicArea.ToString("n2");

                txtUnitPrice.Text = rHousesDetail.dlUnitPrice.ToString("n2");
                txtUseArea.Text = rHousesDetail.dlUseArea.ToString("n2");

                txtFUseArea.Text = rHousesDetail.dlFinishUseArea.ToString("n2");
                txtFPublicArea.Text = rHousesDetail.dlFinishPublicArea.ToString("n2");

                txtGardenArea.Text = rHousesDetail.dlGardenArea.ToString("n2");

                txtTotalPrices.Text = rHousesDetail.dlTotalPrices.ToString("n2");

                
            }
            else
                pnlHouseInfo.Visible = false;
        }
        private void DisplayPrecedencyContractData(int nHouseID)
        {
        }

        /// <summary>
        /// Loads a customer into either the personal or the company fields, depending on
        /// nEntityTypeID. When the lookup yields null, the method returns at once and nothing on
        /// the page changes.
        /// </summary>
        private void GetCustomerInfo(int nCustomerID)
        {
            CALDETEC.Common.Data.CustomersDetail rCustomersDetail = new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(nCustomerID);
            if (rCustomersDetail == null) return;

            ibtNext.Visible = true;
            // Entity type 1 becomes index 0 (personal) and type 2 becomes index 1 (company). The
            // index is set directly, so it assumes the list holds those two entries in that order.
            ddlCustomerType.SelectedIndex = rCustomersDetail.nEntityTypeID - 1;

            txtFirstPhone.Text = rCustomersDetail.sFirstTelephone;
            


            txtEAddress.Text = rCustomersDetail.sAddress;


            // Clears any selection, then selects the operator whose numeric value equals the
            // customer's nOperatorID. The list is then locked, so an existing customer's owner
            // cannot be changed here; ibtNewCustomer_Click unlocks it again.
            ddlOperator.SelectedIndex = -1;   
            int nUserID;
            foreach (System.Web.UI.WebControls.ListItem myItem in ddlOperator.Items)
                    {
                        nUserID = int.Parse(myItem.Value.ToString());
                         if (nUserID == rCustomersDetail.nOperatorID )
                         {
                             myItem.Selected = true;
                             break;
                         }
                    }
                    ddlOperator.Enabled = false;

            if (rCustomersDetail.nEntityTypeID == 1)
            {
                this.pnlPersonal.Visible = true;
                this.pnlPublic.Visible = true;
                this.pnlCompany.Visible = false;

                this.txtPPostNo.Text = rCustomersDetail.sPostalNo;
                this.txtPAddress.Text = rCustomersDetail.sAddress;
                txtCustomerName.Text = rCustomersDetail.sName;
                txtNameSpell.Text = rCustomersDetail.sNameSpell;
                txtCountry.Text = rCustomersDetail.sNationality;
                txtRegisterAddress.Text = rCustomersDetail.sRegisteredAddress;
                txtBirth.Text  = rCustomersDetail.dtBirthday.ToString("d");
                // SaveCustomerData stores 1900-1-1 when no birthday was entered, so that date is
                // shown as blank. The check only matches when the culture's short date text
                // contains "1900-1-1".
                if (txtBirth.Text.IndexOf("1900-1-1") >= 0)
                    txtBirth.Text = "";
                txtMobile.Text = rCustomersDetail.sMobile;
                txtCompanyName.Text = rCustomersDetail.sWorkshopName ;
                txtIDCode.Text = rCustomersDetail.sCertificateNo;
                txtIDName.Text = rCustomersDetail.sCertificateName;
                txtIDCode2.Text = rCustomersDetail.sCertificateNo2;
                txtIDName2.Text = rCustomersDetail.sCertificateName2;
                txtResidence.Text = rCustomersDetail.sResidenceAddressName;
                txtRegisterTime.Text = rCustomersDetail.dtRegisteredTime.ToString("d");
                this.txtCountry .Text = rCustomersDetail.sNationality;
                this.txtNameSpell.Text = rCustomersDetail.sNameSpell;
                // Only the two known gender values change the selection. Any other stored value
                // leaves ddlCustomerSex as it was.
                if (rCustomersDetail.sSex.Equals("男")) this.ddlCustomerSex.SelectedIndex = 0;
                if (rCustomersDetail.sSex.Equals("女")) this.ddlCustomerSex.SelectedIndex = 1;
                txtTel.Text = rCustomersDetail.sFamilyTelephone;
                try
                {

                    // FindByValue returns null when the stored value is not in the list. The
                    // resulting exception is swallowed, so ddlGraduate is left with nothing
                    // selected.
                    ddlGraduate.SelectedIndex = -1;
                    ddlGraduate.Items.FindByValue(rCustomersDetail.sGraduate).Selected = true;
                }
                catch
                {
                }
            }
            else if (rCustomersDetail.nEntityTypeID == 2)
            {
                this.pnlPersonal.Visible = false;
                this.pnlPublic.Visible = true;
                this.pnlCompany.Visible = true;
                txtPostNo.Text = rCustomersDetail.sCompanyPostalNo;
                txtEAddress.Text = rCustomersDetail.sAddress;
                txtCustomerName.Text = rCustomersDetail.sContactPerson;


                txtNameSpell_com.Text = rCustomersDetail.sNameSpell;
                
                txtRegisterAddress_com.Text = rCustomersDetail.sRegisteredAddress;
                txtRegisterTime_com.Text = rCustomersDetail.dtRegisteredTime.ToString("d");
                // The 1900-1-1 date is shown as blank for companies too, in the same way as the
                // personal birthday.
                if (txtRegisterTime_com.Text.IndexOf("1900-1-1") >= 0)
                    txtRegisterTime_com.Text = "";
                txtIncorporator_com.Text = rCustomersDetail.sIncorporator;
                txtName_com.Text = rCustomersDetail.sName;
                txtCountry_com.Text = rCustomersDetail.sIncorporatorNational;
                txtBusinessLicenseNo_com.Text = rCustomersDetail.sBusinessLicenseNo;
                txtMobile_com.Text = rCustomersDetail.sMobile;
                
                if (rCustomersDetail.sContactPersonGender.Equals("男")) this.ddlCustomerSex.SelectedIndex = 0;
                if (rCustomersDetail.sContactPersonGender.Equals("女")) this.ddlCustomerSex.SelectedIndex = 1;


                   
                txtType_Com.Text= rCustomersDetail.sCompanyType;
                txtIDCode_Com.Text = rCustomersDetail.sIncorporatorCertificationNo;
                txtIDName_Com.Text = rCustomersDetail.sIncorporatorCertificationName;
            
            }
        }

        /// <summary>
        /// Fills the customer search grid with matching customers that are available and belong to
        /// the session's project, user and role.
        /// </summary>
        private void DisplayCustomerNameList(string sSearchTxt)
        {

            CALDETEC.DataAccess.CustomersDB rCustomersDB = new CALDETEC.DataAccess.CustomersDB();

            string[] sFields = {"nCustomerID", "sName","sFirstTelephone","sIDCard" };
            string[] sConditionFields = { "nAvailableStatus", "nProjectID", "nOperatorID", "nRoleID" };
            // Radio index 0 searches the name spelling column, and any other index searches the
            // name column.
            if (rblCustomerName.SelectedIndex == 0)
            {
                sConditionFields = new string[] { "sNameSpell", "nAvailableStatus", "nProjectID", "nOperatorID", "nRoleID" };
            }
            else
            {
                sConditionFields = new string[] { "sName", "nAvailableStatus", "nProjectID", "nOperatorID", "nRoleID" };
            }
            // Wraps the text in a quoted LIKE pattern and doubles single quotes, so O'Neil becomes
            // '%O''Neil%'. A null or empty search becomes '%%', which matches every name.
            sSearchTxt = "'%" + (sSearchTxt ?? "").Replace("'", "''") + "%'";
            string[] sConditionValues =  { "like "+sSearchTxt, "=1", "=" + Session["nProjectID"].ToString(), "=" + Session["nUserID"].ToString(), "=" + Session["nRoleID"].ToString() };
            
            CALDETEC.Common.Data.CustomersDetail[] aryAllCustomers = rCustomersDB.GetCustomersInfo(sFields, sConditionFields, sConditionValues);


            DataTable dtblCustomers = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(aryAllCustomers, typeof(CALDETEC.Common.Data.CustomersDetail));
   
            // With results, paging stays on and both indexes are clamped to the data. For example,
            // 23 rows with PageSize 10 give 3 pages. A stale page index of 5 resets to 0, and on
            // page 2, which holds 3 rows, a selected index of 4 resets to 0.
            if (aryAllCustomers != null)
            {
                dgdCustomer.AllowPaging = true;
                int rowCount = dtblCustomers.Rows.Count, pageCount, pageSize = dgdCustomer.PageSize;
                if ((rowCount % pageSize) == 0)
                    pageCount = (rowCount / pageSize);
                else
                    pageCount = (rowCount / pageSize) + 1;

                if (pageCount <= dgdCustomer.CurrentPageIndex || dgdCustomer.CurrentPageIndex < 0)
                    dgdCustomer.CurrentPageIndex = 0;
                if (dgdCustomer.SelectedIndex == -1 || dgdCustomer.SelectedIndex >= rowCount - dgdCustomer.CurrentPageIndex * pageSize)
                    dgdCustomer.SelectedIndex = 0;
            }
            else
            {
                // With no results, one placeholder row with customer ID 0 is shown, paging is
                // turned off and that row is selected. The row relies on the converted table
                // exposing the columns written here.
                dtblCustomers.Clear();
                DataRow myrow = dtblCustomers.NewRow();
                myrow["nCustomerID"] = "0";
                myrow["sName"] = "没有客户资料";
                myrow["sMobile"] = "";
                myrow["sIDCard"] = "";
                dtblCustomers.Rows.InsertAt(myrow, 0);

                dgdCustomer.AllowPaging = false;
                dgdCustomer.SelectedIndex = 0;
            }
            dgdCustomer.DataSource = dtblCustomers;
            dgdCustomer.DataBind();
        }
        /// <summary>
        /// Fills the payment method list with the project's payment templates that have
        /// nProductType 1, where the text is the template name and the value is its ID. It selects
        /// the first template and applies its ratios. It also fills the currency list with the
        /// company's currencies, keyed by currency code.
        /// </summary>
        private void GetPaymentTypeAndCurrency()
        {

            int nCompanyID = nGetCompanyID();

            //获取付款方式
            //Set a correct sequence for the fields in the Input Parameter
            string[] rObjectFields = { "nTemplateID", "sTemplateName" };
            //Set a correct sequence for the conditions in the Input Parameter
            string[] rConditionFields = { "nProjectID", "nProductType" };
            //Set a correct sequence for the values of conditions in the inputparameter
            string[] rConditionValues = { "=" + txtProjectID.Text.ToString(), "=1" };
            CALDETEC.DataAccess.PaymentTemplateDB rPaymentTemplateDB = new CALDETEC.DataAccess.PaymentTemplateDB();
            CALDETEC.Common.Data.PaymentTemplateDetail[] rPaymentTemplateDetail =
                rPaymentTemplateDB.GetPaymentTemplateInfo(rObjectFields, rConditionFields, rConditionValues);
            // Both lists are cleared first, so repeated calls never duplicate items. When a lookup
            // returns null, that list stays empty.
            ddlPaymentMethod.Items.Clear();
            if (rPaymentTemplateDetail != null)
            {
                for (int i = 0; i < rPaymentTemplateDetail.Length; i++) 
                    this.ddlPaymentMethod.Items.Add(new ListItem(rPaymentTemplateDetail[i].sTemplateName, rPaymentTemplateDetail[i].nTemplateID.ToString()));
                this.ddlPaymentMethod.SelectedIndex = 0;
                this.DisplayPaymentTypeData(int.Parse(ddlPaymentMethod.SelectedItem.Value));
            }

            //获取币制
            CALDETEC.DataAccess.CurrencySystemsDB rCurrencySystemsDB = new CALDETEC.DataAccess.CurrencySystemsDB();
            CALDETEC.Common.Data.CurrencySystemsDetail[] rCurrencySystemsDetail =
                rCurrencySystemsDB.GetCurrencySystemsInfo("*", "nCompanyID", "=" + nCompanyID.ToString());

            ddlCurrencySystem.Items.Clear();
            if (rCurrencySystemsDetail != null)
            {
                for (int i = 0; i < rCurrencySystemsDetail.Length; i++)
                    this.ddlCurrencySystem.Items.Add(new ListItem(rCurrencySystemsDetail[i].sCurrencySystemName, rCurrencySystemsDetail[i].sCurrencySystemCode));
            }
            
        }
        /// <summary>
        /// A DataGrid does not page by itself, so the list is rebuilt with the current search text
        /// after the new page index is stored.
        /// </summary>
        private void dgdCustomer_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            dgdCustomer.CurrentPageIndex = e.NewPageIndex;
            DisplayCustomerNameList(txtName.Text);

        }

        /// <summary>
        /// Closes the customer search without choosing anyone. It restores the contract panel and
        /// the dropdowns that igbQuery_Click hid, and it reselects the salesperson from the
        /// customer list.
        /// </summary>
        private void ibtCancelSearch_Click(object sender, ImageClickEventArgs  e)
        {
            pnlCustomer.Visible = false;
            ddlCustomerSex.Visible =true;
            ddlCustomerType.Visible = true;
            SetUsersList();
            pnlPrecedencyContract.Visible = true;
            imgPrecedency.Visible = true;
            ibtPrecedencyContractOpen.ImageUrl = "../../Images/tan-08.gif";
            IsVisibleDdl(true);
        }
        /// <summary>
        /// When dgdH2C has rows, selects the ddlUsers entry whose value equals the operator ID in
        /// cell 5 of the first row. With no rows, ddlUsers is left unchanged.
        /// </summary>
        private void SetUsersList()
        {
            string Users = "";
            if (dgdH2C.Items.Count > 0)
            {
                for (int i = 0; i < dgdH2C.Items.Count; i++)
                {
                    if (Users == "")
                        Users = dgdH2C.Items[i].Cells[0].Text;
                    else
                        Users = Users + "," + dgdH2C.Items[i].Cells[0].Text;
                }
                int nOperatorID = int.Parse(dgdH2C.Items[0].Cells[5].Text);
                //设置归属员
                this.ddlUsers.SelectedIndex = -1;
                int nUserID;
                foreach (System.Web.UI.WebControls.ListItem myItem in ddlUsers.Items)
                {
                    nUserID = int.Parse(myItem.Value.ToString());
                    if (nUserID == nOperatorID)
                    {
                        myItem.Selected = true;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Takes the customer ID from cell 0 of the selected search row and appends that customer
        /// to dgdH2C. DisplaySelectCustomerName then reselects the first listed customer, so the
        /// form ends up showing the first customer, not necessarily the one just picked. The
        /// salesperson follows that first customer's owner and is then locked.
        /// </summary>
        private void ibtQuerySubmit_Click(object sender, ImageClickEventArgs  e)
        {
            int nCustomerID = 0;
            nCustomerID = int.Parse (dgdCustomer.SelectedItem.Cells[0].Text);
            pnlCustomer.Visible = false;
            ddlCustomerSex.Visible = true;
            ddlCustomerType.Visible = true;
            this.txtCustomerID.Text = dgdCustomer.SelectedItem.Cells[0].Text;
            string sCustomerName = dgdCustomer.SelectedItem.Cells[1].Text;
            this.GetCustomerInfo(nCustomerID);
            this.DisplaySelectCustomerName(nCustomerID);
            this.SetUsersList();
           pnlPrecedencyContract.Visible = true;
            this.imgPrecedency.Visible = true;
            this.ibtPrecedencyContractOpen.ImageUrl = "../../Images/tan-08.gif";
            ddlUsers.Enabled = false;
            IsVisibleDdl(true);
        }
        /// <summary>
        /// Saves the contract and everything that depends on it. Nothing happens unless all page
        /// validators pass. Each step reports a negative result code by writing a script alert with
        /// the matching error description.
        /// </summary>
        private void SavePrecedencyContract()
        {
            int i = 0;
            int nPrecedencyID = -1;
            if (this.Page.IsValid)
            {
                CALDETEC.Common.Data.OperatorDetail rOperatorDetail = new CALDETEC.Common.Data.OperatorDetail();

                rOperatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
                rOperatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
                rOperatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
                rOperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString();
                rOperatorDetail.dtOperatorDate = DateTime.Now.Date;

                PrecedencyContractsDetail rPrecedencyContractsDetail = new PrecedencyContractsDetail();
                //客户
                string sCustomers = "";
                // Joins the names in cell 1 of every dgdH2C row with commas, for example
                // "Li,Wang". This later replaces the single customer name on the contract.
                if (dgdH2C.Items.Count > 0)
                    sCustomers = dgdH2C.Items[0].Cells[1].Text.ToString();
                for (int j = 1; j < dgdH2C.Items.Count; j++)
                    sCustomers = sCustomers + "," + dgdH2C.Items[j].Cells[1].Text;

                // A house ID of 0 (no house) is saved as contract type "2", and any other value as
                // type "1".
                if (txtHouseID.Text == "0")
                    rPrecedencyContractsDetail.sContractType = "2";
                else
                    rPrecedencyContractsDetail.sContractType = "1";
          
                rPrecedencyContractsDetail.sPriorityNo = txtPriorityNo.Text;
                rPrecedencyContractsDetail.sCurrencySystem = this.ddlCurrencySystem.SelectedItem.Value;
                rPrecedencyContractsDetail.nActivityStatus = 1;

                // txtCustomerID must hold an integer here. It is filled when a customer is picked
                // from the search or inserted.
                rPrecedencyContractsDetail.nCustomerID = int.Parse(txtCustomerID.Text);
                rPrecedencyContractsDetail.sCustomerName = txtCustomerName.Text;

                rPrecedencyContractsDetail.nHouseID = int.Parse(txtHouseID .Text);
     

                rPrecedencyContractsDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
                // The payment method is stored as the template's display name, while
                // nPaymentTemplateID stores its ID.
                rPrecedencyContractsDetail.sPaymentMethod = ddlPaymentMethod.SelectedItem .Text;
                rPrecedencyContractsDetail.nPaymentTemplateID = int.Parse(ddlPaymentMethod.SelectedItem.Value);

                // These parses use the current culture and throw on text they cannot read. The
                // range validators checked by Page.IsValid limit which text reaches this point.
                rPrecedencyContractsDetail.dlMortgageRatio = decimal.Parse(txtMortgagePercent.Text);

                rPrecedencyContractsDetail.dlSincerityAmount = decimal.Parse(txtSincerity.Text);
                rPrecedencyContractsDetail.dlDiscount = decimal.Parse(this.txtDiscount.Text);
                rPrecedencyContractsDetail.dlSaleUnitPrice = decimal.Parse(txtSaleUnitPrice.Text);
                rPrecedencyContractsDetail.dlSaleTotalPrices = decimal.Parse(txtSaleTotalPrices.Text);
                rPrecedencyContractsDetail.dtSalesTime = DateTime.Parse(txtSalesTime.Text);
                rPrecedencyContractsDetail.dtExpireDate = DateTime.Parse(txtExpireDate.Text);

                rPrecedencyContractsDetail.dtContractTime = DateTime.Parse(txtSalesTime.Text);
                rPrecedencyContractsDetail.nUserID = int.Parse(ddlUsers .SelectedItem.Value);
                rPrecedencyContractsDetail.sSales = ddlUsers.SelectedItem.Text.ToString();
                // This overwrites the single name set above with the comma-joined list of all
                // listed customers.
                rPrecedencyContractsDetail.sCustomerName = sCustomers;
                rPrecedencyContractsDetail.sContactPhone = txtFirstPhone.Text;

                rPrecedencyContractsDetail.sRemark = txtRemark.Text;
                

                nPrecedencyID = new CALDETEC.BusinessRules.PrecedncyContractMng().nInsertPrecedencyContract(rPrecedencyContractsDetail, rOperatorDetail);
                if (nPrecedencyID < 0)
                {
                    CALDETEC.Common.Data.ErrorInformationsDetail rErrorInformations = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nPrecedencyID);
                    string strScript = "<script language= javascript>alert('生成认购优先权错误：" + rErrorInformations.sErrorDescription + "');</script>";
                    Response.Write(strScript);
                }
                else
                {
                    // From here on the contract exists. The flag is set before the remaining steps
                    // run, so ibtOK still redirects even if a later step reports an error.
                    rPrecedencyContractsDetail.nPrecedencyContractID = nPrecedencyID;
                    bContractSaved = true;

                    CALDETEC.Common.Data.PrecedencyCustomerLikeExDetail rPrecedencyCustomerLikeExDetail = new
                        PrecedencyCustomerLikeExDetail();
                    rPrecedencyCustomerLikeExDetail.nPrecedencyContractID = nPrecedencyID;
                    rPrecedencyCustomerLikeExDetail.nProjectID =
                        int.Parse(Session["nProjectID"].ToString());
                    rPrecedencyCustomerLikeExDetail.nUserID =
                        int.Parse(Session["nUserID"].ToString());
                    // Each preference is stored as the comma-joined IDs of the checked items,
                    // taken from element 0 of SelectedValue. When nothing is checked, the stored
                    // value is an empty string.
                    rPrecedencyCustomerLikeExDetail.sHouseTypeIDs =
                        this.SelectedValue(chlHouseType)[0].ToString();
                    rPrecedencyCustomerLikeExDetail.sBuildAreaIDs =
                        this.SelectedValue(chlBuildArea)[0].ToString();
                    rPrecedencyCustomerLikeExDetail.sFirstPeriodID =
                        this.SelectedValue(chlFirstPeriodID)[0].ToString();
                    rPrecedencyCustomerLikeExDetail.sMonthPayID =
                        this.SelectedValue(chlMonthPayID)[0].ToString();
                    rPrecedencyCustomerLikeExDetail.sTotalPriceIDs =
                        this.SelectedValue(chlTotalPrice)[0].ToString();
                    rPrecedencyCustomerLikeExDetail.dtSignDate = DateTime.Today.Date;



                    CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,
                        "认购优先权页面层)",
                        "Insert()保存认购优先权合同附加表入口参数：",rPrecedencyCustomerLikeExDetail,
                        typeof(CALDETEC.Common.Data.PrecedencyCustomerLikeExDetail));


                    int nLikeID =
                        new CALDETEC.BusinessRules.PrecedncyContractMng().nInsertPrecedencyCustomerLikeEx(rPrecedencyCustomerLikeExDetail, rOperatorDetail);
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,
                        "认购优先权页面层)",
                        "Insert()保存认购优先权合同附加表返回参数：", "nLikeID=" + nLikeID.ToString());
                    if (nLikeID < 0)
                    {
                        
                        CALDETEC.Common.Data.ErrorInformationsDetail rErrorInformations = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nLikeID);
                        string strScript = "<script language= javascript>alert('保存认购优先权合同附加表错误：" + rErrorInformations.sErrorDescription + "');</script>";
                        Response.Write(strScript);
                    }



                    int nHouseID = int.Parse(txtHouseID.Text);
                    int nStatus = 20;//认购登记
                    // The house status is changed even when the contract has no house, in which
                    // case ID 0 is passed.
                    int result = new CALDETEC.BusinessRules.HouseMng().nUpdateHouseStatus(nHouseID, nStatus, rOperatorDetail);


                    // The sales process starts from the entered sales time, not from today's date.
                    i = new CALDETEC.BusinessRules.PrecedencyMng().nCreatePrecedencySaleProcess(rPrecedencyContractsDetail, rOperatorDetail, DateTime.Parse(txtSalesTime.Text));

                    if (i < 0)
                    {
                        CALDETEC.Common.Data.ErrorInformationsDetail rErrorInformations = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(i);
                        string strScript = "<script language= javascript>alert('操作数据库错误：" + rErrorInformations.sErrorDescription + "');</script>";
                        Response.Write(strScript);
                    }
                    CALDETEC.Common.Data.ContractCustomerExtendsDetail rContractCustomerExtendsDetail = null ;
                    CALDETEC.Common.Data.CustomersDetail rCustomersDetail = null;
                    int iResult = 0;
                    int nCustMerID = 0;
                    string sCustomerName = "";
                    // Writes one contract-customer extension row per dgdH2C row, copying the
                    // certificate, contact, address and phone details from each stored customer. A
                    // failure is only logged and does not stop the loop. The variable i is reused
                    // here as the loop counter.
                    for (i = 0; i < dgdH2C.Items.Count; i++)
                    {
                        nCustMerID = int.Parse(dgdH2C.Items[i].Cells[0].Text.ToString());
                        sCustomerName = dgdH2C.Items[i].Cells[1].Text.ToString();
                        rCustomersDetail = new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(nCustMerID);
                        rContractCustomerExtendsDetail = new CALDETEC.Common.Data.ContractCustomerExtendsDetail();
                        rContractCustomerExtendsDetail.nContractID = nPrecedencyID;
                        rContractCustomerExtendsDetail.nCustomerID = nCustMerID;
                        rContractCustomerExtendsDetail.sCertificateName = rCustomersDetail.sCertificateName;
                        rContractCustomerExtendsDetail.sTelephone = rCustomersDetail.sTelephone;
                        rContractCustomerExtendsDetail.sContact = rCustomersDetail.sContactPerson;
                        rContractCustomerExtendsDetail.sAddress = rCustomersDetail.sAddress;
                        rContractCustomerExtendsDetail.sPostalCode = rCustomersDetail.sPostalNo;
                        rContractCustomerExtendsDetail.sCustomerName = sCustomerName;
                        rContractCustomerExtendsDetail.dtBirthday = rCustomersDetail.dtBirthday;
                        rContractCustomerExtendsDetail.sCertificateNo = rCustomersDetail.sCertificateNo;
                        rContractCustomerExtendsDetail.sMobile = rCustomersDetail.sMobile;
                        rContractCustomerExtendsDetail.sContactPhone = rCustomersDetail.sTelephone;
                        rContractCustomerExtendsDetail.sCustomerType = rCustomersDetail.sEntityTypeName;
                        iResult=new CALDETEC.DataAccess.ContractCustomerExtendsDB().nInsertContractCustomerExtends(rContractCustomerExtendsDetail);
                        if(iResult < 0)
                            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"新增认购优先权(合同客户附表)记录出错!","nInsertContractCustomerExtends","返回值="+iResult);
                    }
                }
            }
        }
        /// <summary>
        /// Opens the customer search. It switches to edit mode, hides the contract panel and the
        /// dropdowns, and lists every matching customer by searching with empty text.
        /// </summary>
        private void igbQuery_Click(object sender, ImageClickEventArgs  e)
        {
            txtEditType.Text = "1";
            pnlPrecedencyContract.Visible = false;

            imgPrecedency.Visible = false;
            this.ibtPrecedencyContractOpen.ImageUrl = "../../Images/tan-07.gif";
            pnlCustomer.Visible = true;
            ddlCustomerSex.Visible = false;
            ddlCustomerType.Visible = false;
            IsVisibleDdl(false);
            DisplayCustomerNameList("");
        }


        /// <summary>
        /// Re-runs the search with the typed text. The page and selection indexes are clamped
        /// inside DisplayCustomerNameList.
        /// </summary>
        private void ibtSearch_Click(object sender, ImageClickEventArgs  e)
        {
            DisplayCustomerNameList(txtName.Text);
        }

        /// <summary>
        /// Acts only in new mode. After a successful save it redirects through the wait page, to
        /// the main priority page for a real house or to the no-house page when the house ID is 0.
        /// Response.Redirect ends the current response.
        /// </summary>
        private void ibtOK_Click(object sender, ImageClickEventArgs  e)
        {
            if (txtIsNew.Text == "1")
            {
                SavePrecedencyContract();
                if (!bContractSaved)
                    return;
                if (int.Parse(txtHouseID.Text) > 0)
                {
                    string strUrl = "../../include/WaitAndRedirect.aspx?ReturnUrl=../Sales/FlowControl/PrecedencyMain.aspx?nHouseID="
                    + txtHouseID.Text;
                    Response.Redirect (strUrl);
                }
                else
                {
                    string strUrl = "../../include/WaitAndRedirect.aspx?ReturnUrl=../Sales/FlowControl/PrecendencyMainNoHouse.aspx?sPageCode=PrecedencyMain&nHouseID=0";
                    Response.Redirect(strUrl);
                }
            }

            
        }


        private void dgdPrecedency_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {

        }

        private void dgdPrecedency_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void ibt_Click(object sender, ImageClickEventArgs  e)
        {

        }

        private void ibtPayment_Click(object sender, ImageClickEventArgs  e)
        {

        }





        private void ibtCancel_Click(object sender, ImageClickEventArgs  e)
        {

        }
        private void lbtHouse_Click(object sender, System.EventArgs e)
        {
            Setup(0);
        }
		
        private void lbtCustomer_Click(object sender, System.EventArgs e)
        {
            Setup(1);
        }
		
        private void lbtPrecedencyContract_Click(object sender, System.EventArgs e)
        {
            Setup(2);
        }

        /// <summary>
        /// Setup 0 toggles the house panel and setup 1 toggles the customer panel. Every value,
        /// including 2, also forces the contract panel visible. Each panel's marker image and
        /// button icon are then synced to its visibility: one icon for shown panels and another for
        /// hidden panels. Any exception is swallowed.
        /// </summary>
        private void Setup(int nSetupNo)
        {
            try
            {
                pnlPrecedencyContract.Visible = true;
                switch (nSetupNo)
                {
                    case 0:
                        pnlHouseInfo.Visible = !pnlHouseInfo.Visible;
                        break;
                    case 1:
                        pnlCustomerInfo.Visible = !pnlCustomerInfo.Visible;
                        break;
                }

                if (pnlHouseInfo.Visible)
                {
                    imgHouse.Visible = true;
                    ibtHouseOpen.ImageUrl = "../../Images/tan-08.gif";
                }
                else
                {
                    imgHouse.Visible = false;
                    ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
                }

                if (pnlCustomerInfo.Visible)
                {
                    imgCustomer.Visible = true;
                    ibtCustomerOpen.ImageUrl = "../../Images/tan-08.gif";
                }
                else
                {
                    imgCustomer.Visible = false;
                    ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
                }

                if (pnlPrecedencyContract.Visible)
                {



                    imgPrecedency.Visible = true;
                    ibtPrecedencyContractOpen.ImageUrl = "../../Images/tan-08.gif";
                }
                else
                {
                    imgPrecedency.Visible = false;
                    ibtPrecedencyContractOpen.ImageUrl = "../../Images/tan-07.gif";
                }
            }
            catch
            {
            }
        }

        private void ibtHouseOpen_Click(object sender, ImageClickEventArgs  e)
        {
            this.Setup(0);
        }

        private void ibtCustomerOpen_Click(object sender, ImageClickEventArgs  e)
        {
            this.Setup(1);
        }



        private void ibtPrecedencyContractOpen_Click(object sender, ImageClickEventArgs  e)
        {
            this.Setup(2);
        }

        /// <summary>
        /// Toggles the customer panel, then refreshes the icons and keeps the contract panel open,
        /// which moves the user from customer entry to contract entry.
        /// </summary>
        private void ibtNext_Click(object sender, ImageClickEventArgs  e)
        {
            this.Setup(1);
            this.Setup(2);
        }

        /// <summary>
        /// Rebuilds the dgdH2C table from the rows it already shows, which DataGrid keeps in view
        /// state. It reads cells 0, 1, 3, 4 and 5 and does not read cell 2. A positive nCustomerID
        /// appends that customer at the end; 0 or a negative value just refreshes the grid. Adding
        /// an ID that is already listed gives a second row.
        /// </summary>
        private void DisplaySelectCustomerName(int nCustomerID)
        {
            DataTable myTable = new DataTable();
            DataRow myRow = null;
            CALDETEC.Common.Data.CustomersDetail myCustomersDetail = null;

            myTable.Columns.Add(new DataColumn("nCustomerID", typeof(int)));
            myTable.Columns.Add(new DataColumn("sName", typeof(String)));
            myTable.Columns.Add(new DataColumn("sFirstTelephone", typeof(String)));
            myTable.Columns.Add(new DataColumn("sRegisteredAddress", typeof(String)));
            myTable.Columns.Add(new DataColumn("nOperatorID", typeof(int )));
            if (this.dgdH2C.Items.Count > 0)
            {
                for (int i = 0; i < dgdH2C.Items.Count; i++)
                {
                    myRow = myTable.NewRow();
                    myRow["nCustomerID"] = dgdH2C.Items[i].Cells[0].Text;
                    myRow["sName"] = dgdH2C.Items[i].Cells[1].Text;
                    myRow["sFirstTelephone"] = dgdH2C.Items[i].Cells[3].Text;
                    myRow["sRegisteredAddress"] = dgdH2C.Items[i].Cells[4].Text;
                    myRow["nOperatorID"] = dgdH2C.Items[i].Cells[5].Text;
                    myTable.Rows.InsertAt(myRow, i);
                }
            }


            if (nCustomerID > 0)
            {

                myCustomersDetail = new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(nCustomerID);

                myRow = myTable.NewRow();
                myRow["nCustomerID"] = nCustomerID.ToString();
                myRow["sName"] = myCustomersDetail.sName;
                myRow["sFirstTelephone"] = myCustomersDetail.sFirstTelephone;
                myRow["sRegisteredAddress"] = myCustomersDetail.sRegisteredAddress;
                myRow["nOperatorID"] = myCustomersDetail.nOperatorID.ToString();

                myTable.Rows.InsertAt(myRow, myTable.Rows.Count);
            }
            dgdH2C.DataSource = myTable;
            dgdH2C.DataBind();
            // After binding, the first row is always selected and its customer loaded into the
            // form.
            if (this.dgdH2C.Items.Count > 0)
            {

                dgdH2C.SelectedIndex = 0;
                GetCustomerInfo(int.Parse(dgdH2C.SelectedItem.Cells[0].Text));
            }


            dgdH2C.Visible = true;

        }


        /// <summary>
        /// Copies every dgdH2C row except the one at Index, then rebinds the grid. InsertAt with a
        /// position past the end appends, so the skipped index leaves the order intact. For
        /// example, removing index 0 of 3 rows inserts old row 1 at position 1 of an empty table,
        /// and it lands at the end.
        /// </summary>
        private void RemoveSelectCustomerName(int Index)
        {
            DataTable myTable = new DataTable();
            DataRow myRow = null;

            myTable.Columns.Add(new DataColumn("nCustomerID", typeof(int)));
            myTable.Columns.Add(new DataColumn("sName", typeof(String)));
            myTable.Columns.Add(new DataColumn("sFirstTelephone", typeof(String)));
            myTable.Columns.Add(new DataColumn("sRegisteredAddress", typeof(String)));
            myTable.Columns.Add(new DataColumn("nOperatorID", typeof(int)));
            if (this.dgdH2C.Items.Count > 0)
            {
                for (int i = 0; i < dgdH2C.Items.Count; i++)
                {

                    if (i != Index)
                    {
                        myRow = myTable.NewRow();
                        myRow["nCustomerID"] = dgdH2C.Items[i].Cells[0].Text;
                        myRow["sName"] = dgdH2C.Items[i].Cells[1].Text;
                        myRow["sFirstTelephone"] = dgdH2C.Items[i].Cells[3].Text;
                        myRow["sRegisteredAddress"] = dgdH2C.Items[i].Cells[4].Text;
                        myRow["nOperatorID"] = dgdH2C.Items[i].Cells[5].Text;
                        myTable.Rows.InsertAt(myRow, i);
                    }

                }
            }
            dgdH2C.DataSource = myTable;
            dgdH2C.DataBind();

            // Selects and loads the first remaining customer. When none remain, GetCustomerInfo(0)
            // is called, which changes nothing unless a customer with ID 0 exists.
            if (this.dgdH2C.Items.Count > 0)
            {
                dgdH2C.SelectedIndex = 0;

                int nCustomerID = 0;
                nCustomerID = int.Parse(dgdH2C.SelectedItem.Cells[0].Text);
                GetCustomerInfo(nCustomerID);
            }
            else GetCustomerInfo(0);
        }

        /// <summary>
        /// Removes the selected customer, then selects and loads the first remaining one again.
        /// This repeats what RemoveSelectCustomerName already did.
        /// </summary>
        private void ibtRemoveCustomer_Click(object sender, ImageClickEventArgs  e)
        {
            if (this.dgdH2C.Items.Count > 0 && dgdH2C.SelectedItem != null)
                RemoveSelectCustomerName(dgdH2C.SelectedIndex);

            if (this.dgdH2C.Items.Count > 0)
            {
                dgdH2C.SelectedIndex = 0;

                int nCustomerID = 0;
                nCustomerID = int.Parse(dgdH2C.SelectedItem.Cells[0].Text);
                GetCustomerInfo(nCustomerID);
            }
            else GetCustomerInfo(0);
        }

        /// <summary>
        /// Loads the details of the customer the user selected in dgdH2C.
        /// </summary>
        private void dgdH2C_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.dgdH2C.Items.Count > 0)
            {

                int nCustomerID = int.Parse(dgdH2C.SelectedItem.Cells[0].Text);
                GetCustomerInfo(nCustomerID);

            }
            else GetCustomerInfo(0);
            
        }

        /// <summary>
        /// Prepares for a new customer. Edit mode "0" makes the next save an insert, the owner and
        /// salesperson lists are unlocked, and the save button is shown.
        /// </summary>
        private void ibtNewCustomer_Click(object sender, ImageClickEventArgs  e)
        {
            ddlOperator.Enabled = true;
            txtEditType.Text = "0";
            ibtSaveCustomerData.Visible = true;
            vCleanCustomerInfo();
            ddlUsers.Enabled = true;
        }

        /// <summary>
        /// Resets the personal and company inputs for a new customer. The registration date becomes
        /// today and the registered address is prefilled with the current project's name, which is
        /// read from txtProjectID.
        /// </summary>
        private void vCleanCustomerInfo() {
			pnlPersonal.Visible = true;
			pnlPublic.Visible = true;
            CALDETEC.DataAccess.RealtyProjectsDB rRealtyProjectsDB = new CALDETEC.DataAccess.RealtyProjectsDB();
            CALDETEC.Common.Data.RealtyProjectsDetail rRealtyProjectsDetail = rRealtyProjectsDB.GetRealtyProjectsInfo(int.Parse(this.txtProjectID.Text));
            txtCustomerName.Text = "";
			ddlCustomerSex.SelectedIndex = 0;

			txtFirstPhone.Text = "";
			ddlCustomerType.SelectedIndex = 0;
			txtNameSpell_com.Text = "";
			txtIncorporator_com.Text = "";
			txtName_com.Text = "";
			txtCountry_com.Text = "";
			string sDate = DateTime.Today.Date.ToShortDateString();
			txtRegisterAddress_com.Text = "";
			txtBusinessLicenseNo_com.Text = "";
			txtMobile_com.Text = "";
			txtNameSpell.Text="";
			txtCountry.Text="";
			txtRegisterTime.Text = sDate;
			txtRegisterAddress.Text =rRealtyProjectsDetail.sProjectName;
			txtIDName.Text="";
			txtIDCode.Text="";
			txtCompanyName.Text="";
			txtMobile.Text="";
		}
        /// <summary>
        /// In mode 0 it inserts, appends the new customer to dgdH2C and stores the new ID. An
        /// insert that fails date validation returns -1, which DisplaySelectCustomerName ignores
        /// because only positive IDs are added. Otherwise it updates the customer selected in
        /// dgdH2C and refreshes the grid.
        /// </summary>
        private void ibtSaveCustomerData_Click(object sender, ImageClickEventArgs  e)
        {
            if (int.Parse(txtEditType.Text) ==0)
            {
                int nNewCustomer = SaveCustomerData(0);
                this.DisplaySelectCustomerName(nNewCustomer);
                this.txtCustomerID.Text = nNewCustomer.ToString();

            }
            else
            {
                SaveCustomerData(int.Parse(dgdH2C.SelectedItem.Cells[0].Text));
                this.DisplaySelectCustomerName(0);
            }


        }
        /// <summary>
        /// An ID of 0 starts a blank customer. Any other ID loads the stored record first, so
        /// fields not on the form keep their values. The entity type value decides which panel's
        /// inputs are copied.
        /// </summary>
        private int SaveCustomerData(int nCustomerID)
        {
            int nResult = 0;
            CALDETEC.Common.Data.CustomersDetail rCustomerDetail = null;
       
              if (nCustomerID==0) rCustomerDetail = new CALDETEC.Common.Data.CustomersDetail();
            else
              rCustomerDetail =  new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(nCustomerID);



            rCustomerDetail.sName = txtCustomerName.Text;//客户名称
            rCustomerDetail.sFirstTelephone = txtFirstPhone.Text;//首要电话

            rCustomerDetail.sWorkshopName = txtCompanyName.Text;//单位名称

            rCustomerDetail.sSex = ddlCustomerSex.SelectedItem.Text; ;

            rCustomerDetail.nAvailableStatus = 1;//是否有效

            rCustomerDetail.nOperatorID = int.Parse(ddlOperator.SelectedItem.Value.ToString());

            rCustomerDetail.sOperatorName = ddlOperator.SelectedItem.Text.ToString();

            if (int.Parse(ddlCustomerType.SelectedItem.Value) == 1)
            {
                rCustomerDetail.nEntityTypeID = 1;
                rCustomerDetail.sNameSpell = txtNameSpell.Text;
                rCustomerDetail.sNationality = txtCountry.Text;
                rCustomerDetail.sResidenceAddressName = txtResidence.Text;
                rCustomerDetail.sGraduate = ddlGraduate.SelectedItem.Value;
                rCustomerDetail.sCertificateName = txtIDName.Text;
                rCustomerDetail.sCertificateNo = txtIDCode.Text;
                rCustomerDetail.sCertificateName2 = txtIDName2.Text;
                rCustomerDetail.sCertificateNo2 = txtIDCode2.Text;

                rCustomerDetail.sFamilyTelephone = txtTel.Text;
                rCustomerDetail.sCompanyName = txtCompanyName.Text;
                rCustomerDetail.sMobile = txtMobile.Text;
                rCustomerDetail.sRegisteredAddress = txtRegisterAddress.Text;
                rCustomerDetail.sPostalNo = txtPPostNo.Text;
                rCustomerDetail.sAddress = txtPAddress.Text;
                try
                {
                    // A blank birthday is stored as 1900-1-1, which GetCustomerInfo shows as blank
                    // again.
                    if (txtBirth.Text .Trim() == "") rCustomerDetail.dtBirthday = DateTime.Parse("1900-1-1");
                    else
                    
                    rCustomerDetail.dtBirthday = DateTime.Parse(this.txtBirth.Text);
                    rCustomerDetail.dtRegisteredTime = DateTime.Parse(this.txtRegisterTime.Text);
                }
                catch
                {

                    // A date that fails to parse stops the save with an alert and returns -1,
                    // before anything is written.
                    Response.Write("<script language = 'javascript'>alert('出生日期或注册日期无效！');</script>");

                    return -1;
                }
            }

            if (int.Parse(ddlCustomerType.SelectedItem.Value) == 2)
            {
                rCustomerDetail.nEntityTypeID = 2;
                rCustomerDetail.sNameSpell = txtNameSpell_com.Text;
                rCustomerDetail.sIncorporator = txtIncorporator_com.Text;
                rCustomerDetail.sCompanyName = txtName_com.Text;
                rCustomerDetail.sIncorporatorNational = txtCountry_com.Text;
                rCustomerDetail.sCompanyType = txtType_Com.Text;
                rCustomerDetail.sRegisteredAddress = txtRegisterAddress_com.Text;
                rCustomerDetail.sAddress = txtEAddress.Text;
                rCustomerDetail.sBusinessLicenseNo = txtBusinessLicenseNo_com.Text;
                rCustomerDetail.sMobile = txtMobile_com.Text;
                rCustomerDetail.sContactPerson = txtCustomerName.Text;
                rCustomerDetail.sName = txtName_com.Text;
                rCustomerDetail.sIncorporatorCertificationName = txtIDName_Com.Text;
                rCustomerDetail.sIncorporatorCertificationNo = txtIDCode_Com.Text;
                rCustomerDetail.sIncorporatorSex = ddlCustomerSex.SelectedItem.Text;
                rCustomerDetail.sContactPersonGender = ddlCustomerSex.SelectedItem.Text;
                rCustomerDetail.sOtherContactPerson = txtCustomerName.Text;
                rCustomerDetail.sCompanyPostalNo=txtPostNo.Text;
                rCustomerDetail.sRegisteredAddress = txtRegisterAddress_com.Text;
                try
                {
                    rCustomerDetail.dtRegisteredTime =
                        DateTime.Parse(this.txtRegisterTime_com.Text);
                }
                catch
                {
                    // An unreadable company registration date also stops the save and returns -1.
                    Response.Write("<script language = 'javascript'>alert('注册日期无效！');</script>");

                    return -1;
                }
            }

            CALDETEC.Common.Data.OperatorDetail rOperatorDetail = new CALDETEC.Common.Data.OperatorDetail();

            rOperatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
            rOperatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
            rOperatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
            rOperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString();
            rOperatorDetail.dtOperatorDate = DateTime.Now.Date;

            int nSalerID;
            // Mode 1 updates the customer and mode 0 inserts one. For an insert, the returned
            // value is the new customer's ID, which is also written to txtCustomerID.
            if (int.Parse(txtEditType.Text) == 1)
            {
                nSalerID = nGetUserID();
                rCustomerDetail.nOperatorID = int.Parse(ddlOperator.SelectedItem.Value.ToString());

                nResult = new CALDETEC.BusinessRules.CustomerMng().nUpdateCustomer(rCustomerDetail, rOperatorDetail);
            }
            if (int.Parse(txtEditType.Text) == 0)
            {
                rCustomerDetail.nProjectID = nGetProjectID();
                rCustomerDetail.nDevelopTypeID = 3; //来源为诚意登记
                nResult = new CALDETEC.BusinessRules.CustomerMng().nInsertCustomer(rCustomerDetail, rOperatorDetail);
                this.txtCustomerID.Text = nResult.ToString();
            }
            // After any save the page switches back to edit mode, so the next save updates instead
            // of inserting a duplicate.
            txtEditType.Text = "1";
         
       

            return nResult;
        }


        #region Function 复选框初化
        /// <summary>
        /// Binds a checkbox list to the runtime parameters whose name matches sParamValues, a
        /// condition fragment such as "='HouseTypeID'". The text is the caption and the value is
        /// nID, laid out in 4 horizontal columns. When no rows are found, the list is left unbound.
        /// </summary>
        private void CheckBoxListInit(CheckBoxList rCheckBoxList, string sParamValues)
        {
            string[] rFields = { "nID", "sParameterCaption" };
            string[] rConditionFields = { "sParameterName" };
            string[] rConditionValues = { sParamValues };

            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, 
                "客户信息（客户置业页面层）", "取户型入参：字段名", rFields);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, 
                "客户信息（客户置业页面层）", "取户型入参：条件名", rConditionFields);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, 
                "客户信息（客户置业页面层）", "取户型入参：条件职", rConditionValues);

            CALDETEC.DataAccess.RunTimeParameterDB rObjectRunTimeParameterDB = new CALDETEC.DataAccess.RunTimeParameterDB();
            CALDETEC.Common.Data.RunTimeParameterDetail[] rObjectRunTimeParameterDetail = rObjectRunTimeParameterDB.GetRunTimeParameterInfo(rFields, rConditionFields, rConditionValues);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息(客户置业页面层)", "GetRunTimeParameterInfo()取返回值",
                rObjectRunTimeParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));

            DataTable dtblPhaseInfo = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rObjectRunTimeParameterDetail, typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
            
            if (dtblPhaseInfo.Rows.Count != 0)
            {
                rCheckBoxList.DataTextField = "sParameterCaption";
                rCheckBoxList.DataValueField = "nID";
                rCheckBoxList.RepeatColumns = 4;
                rCheckBoxList.RepeatDirection = RepeatDirection.Horizontal;  
                rCheckBoxList.DataSource = dtblPhaseInfo;
                rCheckBoxList.DataBind();
            }
        }

        /// <summary>
        /// Checks every item whose value appears in a comma-separated string. For example, "3,5"
        /// checks the items valued 3 and 5, and values with no matching item are ignored.
        /// </summary>
        private void chlSelected(CheckBoxList chlID, string chlValue)
        {
            char[] splitter = { ',' };
            string[] sValues = chlValue.Split(splitter);//拆分后的字符串数组
            for (int j = 0; j < sValues.Length; j++)
            {
                foreach (System.Web.UI.WebControls.ListItem myItem in chlID.Items)
                    if (myItem.Value == sValues[j].ToString())
                        myItem.Selected = true;
            }
        }
        /// <summary>
        /// Returns two strings: element 0 joins the checked values with commas, and element 1 joins
        /// their texts. For example, items 3 and 5 checked give "3,5". The trailing comma is
        /// trimmed; when nothing is checked, both elements are empty.
        /// </summary>
        private string[] SelectedValue(CheckBoxList chlID)
        {
            string[] sValue = new String[2];
            string sSelectedID ="";
            string sSelectedName="";
            try
            {
                foreach (System.Web.UI.WebControls.ListItem myItem in chlID.Items)
                    if (myItem.Selected)
                    {
                        sSelectedID = sSelectedID + myItem.Value +",";
                        sSelectedName = sSelectedName + myItem.Text +",";
                    }
            }
            catch
            {
            }
            if( sSelectedID.Length>1)
                sSelectedID = sSelectedID.Substring(0,sSelectedID.Length -1);
            if (sSelectedName.Length >1)
                sSelectedName = sSelectedName.Substring(0, sSelectedName.Length - 1);
            sValue[0] = sSelectedID;
            sValue[1] = sSelectedName;
            return sValue;
        }

        #endregion

        /// <summary>
        /// Changing the payment template recomputes the mortgage percent and the discount.
        /// </summary>
        private void ddlPaymentMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlPaymentMethod.Items.Count > 0)
                this.DisplayPaymentTypeData(int.Parse(ddlPaymentMethod.SelectedItem.Value));
        }

        /// <summary>
        /// Shows the template's bank ratio as a percentage, so a ratio of 0.7 becomes "70.0". The
        /// discount comes from the lowest sale discount for the house, the first listed customer
        /// and the template. It is looked up only when dgdH2C has a customer; otherwise it counts
        /// as 0.
        /// </summary>
        private void DisplayPaymentTypeData(int nTemplateID)
        {
            CALDETEC.Common.Data.PaymentTemplateDetail rPaymentTemplateDetail = new CALDETEC.DataAccess.PaymentTemplateDB().GetPaymentTemplateInfo(nTemplateID);

            decimal dlDiscount =new decimal (0);
            txtMortgagePercent.Text = (rPaymentTemplateDetail.dlBankTakeRatio * 100).ToString();
            int nHouseID;
            int nCustomerID;
            if (dgdH2C.Items.Count > 0)
            {
                nHouseID = int.Parse(this.txtHouseID.Text);
                nCustomerID = int.Parse(this.dgdH2C.Items[0].Cells[0].Text);
                dlDiscount = new CALDETEC.DataAccess.SaleDiscountDB().dlGetLowestSaleDiscount(nHouseID, nCustomerID, nTemplateID);
            }
            // A discount of 0 is treated as 1, meaning no discount, so it displays as 100.00.
            if (dlDiscount == 0)
                rPaymentTemplateDetail.dlDiscount = 1;
            else
                rPaymentTemplateDetail.dlDiscount = dlDiscount;
            // Normalises the discount to a percentage. Values above 10 are shown as they are (95
            // gives 95.00), values above 1 are multiplied by 10 (8.5 gives 85.00), and values up
            // to 1 are multiplied by 100 (0.85 gives 85.00).
            if (rPaymentTemplateDetail.dlDiscount > 0)
                if (rPaymentTemplateDetail.dlDiscount > 10)
                    this.txtDiscount.Text = rPaymentTemplateDetail.dlDiscount.ToString("n2");
                else
                    if (rPaymentTemplateDetail.dlDiscount > 1)
                        txtDiscount.Text = (rPaymentTemplateDetail.dlDiscount * 10).ToString("n2");
                    else
                        if (rPaymentTemplateDetail.dlDiscount > 0)
                            txtDiscount.Text = (rPaymentTemplateDetail.dlDiscount * 100).ToString("n2");
        }

        /// <summary>
        /// Shows or hides all the page's dropdown lists together. The search panel hides them while
        /// it is open and restores them when it closes.
        /// </summary>
        private void IsVisibleDdl(bool IsTrue)
        {
            ddlCustomerSex.Visible = IsTrue;
            ddlCustomerType.Visible = IsTrue;
            ddlCurrencySystem.Visible = IsTrue;
            ddlPaymentMethod.Visible = IsTrue;
            ddlUsers.Visible = IsTrue;
            ddlOperator.Visible = IsTrue;
            ddlGraduate.Visible = IsTrue;
        }


    }
}
