/*
 * Runs a lease hand-back page for one rent contract. On the first GET it reads SysOperateID,
 * nContractID and nHouseID from the request and sends the browser back to the house-rent explorer
 * when any of them is missing or zero. Otherwise it loads the contract's houses, customers,
 * contract fields, expense items and process items through the DataAccess classes. Expense and
 * process rows are staged per user in shared XML files under ../HouseRent, keyed by nUserID and
 * sFunction "PreConcert", and the expense grid is rebuilt from that XML on every request. Image
 * buttons toggle the data panels and step(n) applies fixed visibility presets. Saving writes the
 * shown houses and customers to PreConcert.xml, then passes an event record, a log record and the
 * house id list to SaveHandBackRent.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Xml;

using CALDETEC.Web.Toolkit;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Task;
using CALDETEC.Web.CommonPage;

namespace CALDETEC.Web
{
	/// <summary>
	/// HandBackRent 的摘要说明。
	/// </summary>
	public class HandBackRent :PageBase
	{
		protected System.Web.UI.WebControls.Label lblHouse;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpen;
		protected System.Web.UI.WebControls.Label lblHouseName;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.CheckBox chkPre;
		protected System.Web.UI.WebControls.TextBox txtPrecedencyID;
		protected System.Web.UI.WebControls.TextBox txtPrecedencyMoney;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.Label lblTotalArea;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.DataGrid dgdHouseMes;
        protected System.Web.UI.WebControls.Label lblHouseRentPrice;
        protected System.Web.UI.WebControls.Label lblHouseRentTotalPrice;
		protected System.Web.UI.WebControls.Panel pnlCustomerData;
		protected System.Web.UI.WebControls.DataGrid dgdH2C;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.Label lblSex;
		protected System.Web.UI.WebControls.DropDownList ddlCustomerSex;
		protected System.Web.UI.WebControls.DropDownList ddlOperator;
		protected System.Web.UI.WebControls.TextBox txtFirstPhone;
		protected System.Web.UI.WebControls.DropDownList ddlCustomerType;
		protected System.Web.UI.WebControls.Panel pnlCompany;
		protected System.Web.UI.WebControls.TextBox txtNameSpell_com;
		protected System.Web.UI.WebControls.TextBox txtIncorporator_com;
		protected System.Web.UI.WebControls.TextBox txtName_com;
		protected System.Web.UI.WebControls.TextBox txtCountry_com;
		protected System.Web.UI.WebControls.TextBox txtRegisterTime_com;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox txtEPostNo;
		protected System.Web.UI.WebControls.TextBox txtRegisterAddress_com;
		protected System.Web.UI.WebControls.TextBox txtAddress;
		protected System.Web.UI.WebControls.TextBox txtBusinessLicenseNo_com;
		protected System.Web.UI.WebControls.TextBox txtMobile_com;
		protected System.Web.UI.WebControls.Panel pnlPersonal;
		protected System.Web.UI.WebControls.TextBox txtNameSpell;
		protected System.Web.UI.WebControls.TextBox txtCountry;
		protected System.Web.UI.WebControls.TextBox txtRegisterTime;
		protected System.Web.UI.WebControls.TextBox txtResidence;
		protected System.Web.UI.WebControls.TextBox txtRegisterAddress;
		protected System.Web.UI.WebControls.TextBox txtPAddress;
		protected System.Web.UI.WebControls.TextBox txtIDName;
		protected System.Web.UI.WebControls.TextBox txtIDCode;
		protected System.Web.UI.WebControls.TextBox txtCompanyName;
		protected System.Web.UI.WebControls.TextBox txtMobile;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtPPostNo;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.ImageButton ibtContractOpen;
        protected System.Web.UI.WebControls.Panel pnlContractData;
        protected System.Web.UI.HtmlControls.HtmlGenericControl FONT1;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		/// <summary>
		/// Carries the contract id across postbacks. SaveContractAndH2C parses it with Int32.Parse,
		/// so it must stay a plain integer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtContractID;
        /// <summary>
        /// Holds either one house id or a comma-separated list such as "12,15". The value "0" is
        /// the sentinel Page_Load redirects on, and the save and cancel paths pass this text on
        /// unchanged.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtHouseID;
		/// <summary>
		/// Set to "1" when the user picks a row in the customer grid.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtEditType;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Panel pnlHouseData;
		protected System.Web.UI.WebControls.Image Image4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.ImageButton Imagebutton9;
		protected System.Web.UI.WebControls.Panel pnlProcessData;
		protected System.Web.UI.WebControls.DataGrid dgdSaleTempProcess;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.Label lblRentBeginDate;
		protected System.Web.UI.WebControls.Label lblTempContractDate;
		protected System.Web.UI.WebControls.Label lblFormalContractDate;
		protected System.Web.UI.WebControls.Label lblFitmentBeginDate;
		protected System.Web.UI.WebControls.Label lblRentEndDate;
		protected System.Web.UI.WebControls.Label lblFitmentFinishDate;
		protected System.Web.UI.WebControls.DataGrid dgdExpense;
		protected System.Web.UI.WebControls.ImageButton ibtSaveContract;
		protected System.Web.UI.WebControls.ImageButton ibtPrint;
		protected System.Web.UI.WebControls.ImageButton ibtPayment;
		protected System.Web.UI.WebControls.TextBox txtAdvertisementplaceDec;
		protected System.Web.UI.WebControls.TextBox txtBreachContractDec;
		protected System.Web.UI.WebControls.TextBox txtMobilePlace;
		protected System.Web.UI.WebControls.TextBox txtTelephoneDec;
		protected System.Web.UI.WebControls.TextBox txtNoRentCourse;
		protected System.Web.UI.WebControls.TextBox txtTempContractNo;
		protected System.Web.UI.WebControls.TextBox txtRentCourse;
		protected System.Web.UI.WebControls.TextBox txtFormalContractNo;
		protected System.Web.UI.WebControls.TextBox txtExpenseOperate;
		protected System.Web.UI.WebControls.TextBox txtInExchangeRate;
		protected System.Web.UI.WebControls.TextBox txtOtherDec;
		/// <summary>
		/// Receives the SysOperateID query value on the first load, so it survives postbacks in
		/// view state.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSysOperate;
		protected System.Web.UI.WebControls.Label Label17;
		protected System.Web.UI.WebControls.Label Label19;
		protected System.Web.UI.WebControls.Label lblContract;
		protected System.Web.UI.WebControls.Label Label20;
		protected System.Web.UI.WebControls.Label Label21;
		protected System.Web.UI.WebControls.Label lblTempContract;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.Label lblHandBackDate;
		protected System.Web.UI.WebControls.ImageButton ibtHandBackOpen;
		protected System.Web.UI.WebControls.Panel pnlHandBack;
		protected System.Web.UI.WebControls.Label lblRatifyDate;
		/// <summary>
		/// Bound to the same user table as ddlOperator but with explicit text and value fields. Its
		/// selected value becomes the hand-back event's nOperaterID when saving.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlOperaterID;
		protected System.Web.UI.WebControls.TextBox txtEventRatifier;
		protected System.Web.UI.WebControls.TextBox txtRatifyContain;
		protected System.Web.UI.WebControls.TextBox txtEventDec;
		protected System.Web.UI.WebControls.TextBox txtOldContractID;
		/// <summary>
		/// Static, so one instance is shared by every request in the application domain. It
		/// serialises the load and save of HouseRentExpense.xml in InitHouseRentExpense and
		/// WriteHouseRentExpense, and the load in RentExpenseTableSet, because all users' rows live
		/// in that one file.
		/// </summary>
		private static readonly object expenseFileLock = new object();

		private void Page_Load(object sender, System.EventArgs e)
        {
            // Both ids default to 0, which every branch below treats as "nothing to show" and
            // answers with a redirect.
            int sysOperateID = 0;
            int contractID = 0;
            // The expense grid and house panel are forced visible on every request, postbacks
            // included, before any step preset runs.
            this.dgdExpense.Visible = true;
			this.pnlHouseData.Visible = true;
			
			// Runs on every request, so the expense grid always reflects this user's node in
			// HouseRentExpense.xml. On a first load it runs before InitHouseRentExpense clears
			// that node, so it briefly binds the previous staging until InitContract rebinds.
			this.RentExpenseTableSet();
			// Copies dates the browser posted back into the date-picker scripts, so a date the
			// user picked survives the postback instead of reverting.
			LoadDateTime();
            if (!IsPostBack)
            {
                // A missing id or the literal "0" both redirect. A non-numeric value makes
                // Int32.Parse throw a FormatException instead.
                if (Request.Params["SysOperateID"]!=null && Request.Params["SysOperateID"].ToString() != "0")
                {
                    sysOperateID = Int32.Parse(Request.Params["SysOperateID"].ToString());
                    this.txtSysOperate.Text = sysOperateID.ToString();

                    // Seeds txtHouseID from the query first. GetContractExtendsHouse, reached
                    // through InitContract, may later replace it with the contract's own house
                    // list.
                    this.LoadHouseID();
                    if (Request.Params["nContractID"] != null)
                        contractID = Int32.Parse(Request.Params["nContractID"].ToString());
                    else
                        contractID = 0;
                    // Only a non-zero contract id loads anything. Response.Redirect(string) ends
                    // the request, so none of the code after a redirect in this block runs.
                    if (contractID != 0)
                    {
                        this.txtContractID.Text = contractID.ToString();
                        // "Yes" discards this user's staged expense items and creates an empty
                        // RentExpense node, so GetExpenseList can append the contract's items
                        // without duplicates from an earlier visit.
                        this.InitHouseRentExpense("Yes");

                        if (sysOperateID == 104) //客户提供退租函
                            this.InitContract(contractID, sysOperateID);
                    }
                    else
                        Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID=0");
                }
                else
                    Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID=0");

                // Reached only when no redirect above fired. It catches a blank or missing
                // nHouseID that the contract did not replace with its own house list.
                if (this.txtHouseID.Text == "0")
                    Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID=0");

                if (Request.Params["nPrecedencyContractID"]!= null)
                    this.txtPrecedencyID.Text = Request.Params["nPrecedencyContractID"].ToString();

                int intUserID = this.nGetUserID();

                this.dgdH2C.Visible = true;
                // Fills both operator drop-downs from users of the current project. This happens
                // after InitContract has already run GetCustomerInfo on the first load.
                this.ddlOperatorBind(this.nGetProjectID());

                // Receives whatever txtHouseID holds now: either the query value or the comma list
                // built from the contract's houses.
                this.GetHouseInformation(this.txtHouseID.Text);
                // Resets the panels to the customer view. This overrides the
                // pnlContractData.Visible = true that GetCustomer set, and hides the save, print
                // and payment buttons until the hand-back panel is opened.
                this.step(1);

                this.lblHandBackDate.Visible = true;
                DateTime dt = DateTime.Now;
                // Emits a client script that builds an rlCtrl date picker for the label, passing
                // year, month (1 to 12, as DateTime gives it) and day of today as the default
                // hand-back date.
                lblHandBackDate.Text = "<SCRIPT language=javascript>var lblHandBackDate=new rlCtrl('lblHandBackDate',"+dt.Year+","+dt.Month+","+dt.Day+");</SCRIPT>";

                this.lblRatifyDate.Visible = true;
                dt = DateTime.Now;
                // The approval date defaults to today in the same way. On postback LoadDateTime
                // overrides both with the posted values.
                lblRatifyDate.Text = "<SCRIPT language=javascript>var lblRatifyDate=new rlCtrl('lblRatifyDate',"+dt.Year+","+dt.Month+","+dt.Day+");</SCRIPT>";
            }
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent wires the event handlers before base.OnInit runs.
			// CALDETEC_PageInit is then called last with the page itself.
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtCustomerOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerOpen_Click);
			this.dgdH2C.SelectedIndexChanged += new System.EventHandler(this.dgdH2C_SelectedIndexChanged);
			this.ddlCustomerType.SelectedIndexChanged += new System.EventHandler(this.ddlCustomerType_SelectedIndexChanged);
			this.ibtContractOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtContractOpen_Click);
			this.dgdExpense.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgdExpense_ItemCommand);
			this.Imagebutton9.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton9_Click);
			this.ibtHandBackOpen.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.ibtSaveContract.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSaveContract_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.ibtPrint.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrint_Click);
			this.ibtPayment.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPayment_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 年月日时分星期预置CTRL控件
		/// </summary>
		#region
		private void LoadDateTime()
		{
			// Each of the eight blocks below follows one rule: the posted txtlbl... field must be
			// present and pass CheckData.IfStrtoDateTime before DateTime.Parse runs. A missing or
			// malformed value leaves that label's script as it was.
			DateTime dt = System.DateTime.Now;
			CheckData obj = new CheckData();

			// The posted field name is "txtlbl" plus the label id. For example,
			// txtlblRentBeginDate refills lblRentBeginDate.
			if (Request.Params["txtlblRentBeginDate"] != null)
			{
				if (obj.IfStrtoDateTime(Request.Params["txtlblRentBeginDate"]))
				{
					DateTime rentBeginDate = DateTime.Parse(Request.Params["txtlblRentBeginDate"]); 
					this.lblRentBeginDate.Text = "<SCRIPT language=javascript>var lblRentBeginDate=new rlCtrl('lblRentBeginDate',"+rentBeginDate.Year+","+rentBeginDate.Month+","+rentBeginDate.Day+");</SCRIPT>";
				}
			}
			if (Request.Params["txtlblRentEndDate"] != null)
			{
				if (obj.IfStrtoDateTime(Request.Params["txtlblRentEndDate"]))
				{
					DateTime rentEndDate = DateTime.Parse(Request.Params["txtlblRentEndDate"]); 
					this.lblRentEndDate.Text = "<SCRIPT language=javascript>var lblRentEndDate=new rlCtrl('lblRentEndDate',"+rentEndDate.Year+","+rentEndDate.Month+","+rentEndDate.Day+");</SCRIPT>";
				}
			}
			if (Request.Params["txtlblTempContractDate"] != null)
			{
				if (obj.IfStrtoDateTime(Request.Params["txtlblTempContractDate"]))
				{
					DateTime tempContractDate = DateTime.Parse(Request.Params["txtlblTempContractDate"]); 
					this.lblTempContractDate.Text = "<SCRIPT language=javascript>var lblTempContractDate=new rlCtrl('lblTempContractDate',"+tempContractDate.Year+","+tempContractDate.Month+","+tempContractDate.Day+");</SCRIPT>";
				}
			}
			if (Request.Params["txtlblFormalContractDate"] != null)
			{
				if (obj.IfStrtoDateTime(Request.Params["txtlblFormalContractDate"]))
				{
					DateTime formalContractDate = DateTime.Parse(Request.Params["txtlblFormalContractDate"]); 
					this.lblFormalContractDate.Text = "<SCRIPT language=javascript>var lblFormalContractDate=new rlCtrl('lblFormalContractDate',"+formalContractDate.Year+","+formalContractDate.Month+","+formalContractDate.Day+");</SCRIPT>";
				}
			}
			if (Request.Params["txtlblFitmentBeginDate"] != null)
			{
				if (obj.IfStrtoDateTime(Request.Params["txtlblFitmentBeginDate"]))
				{
					DateTime fitmentBeginDate = DateTime.Parse(Request.Params["txtlblFitmentBeginDate"]); 
					this.lblFitmentBeginDate.Text = "<SCRIPT language=javascript>var lblFitmentBeginDate=new rlCtrl('lblFitmentBeginDate',"+fitmentBeginDate.Year+","+fitmentBeginDate.Month+","+fitmentBeginDate.Day+");</SCRIPT>";
				}
			}
			if (Request.Params["txtlblFitmentFinishDate"] != null)
			{
				if (obj.IfStrtoDateTime(Request.Params["txtlblFitmentFinishDate"]))
				{
					DateTime fitmentFinishDate = DateTime.Parse(Request.Params["txtlblFitmentFinishDate"]); 
					this.lblFitmentFinishDate.Text = "<SCRIPT language=javascript>var lblFitmentFinishDate=new rlCtrl('lblFitmentFinishDate',"+fitmentFinishDate.Year+","+fitmentFinishDate.Month+","+fitmentFinishDate.Day+");</SCRIPT>";
				}
			}
			// The same posted field, txtlblHandBackDate, is parsed again without this check when
			// saving, where a malformed value throws rather than being skipped.
			if (Request.Params["txtlblHandBackDate"] != null)
			{
				if (obj.IfStrtoDateTime(Request.Params["txtlblHandBackDate"]))
				{
					DateTime fitmentHandBackDate = DateTime.Parse(Request.Params["txtlblHandBackDate"]); 
					this.lblHandBackDate.Text = "<SCRIPT language=javascript>var lblHandBackDate=new rlCtrl('lblHandBackDate',"+fitmentHandBackDate.Year+","+fitmentHandBackDate.Month+","+fitmentHandBackDate.Day+");</SCRIPT>";
				}
			}
			if (Request.Params["txtlblRatifyDate"] != null)
			{
				if (obj.IfStrtoDateTime(Request.Params["txtlblRatifyDate"]))
				{
					DateTime RatifyDate = DateTime.Parse(Request.Params["txtlblRatifyDate"]); 
					this.lblRatifyDate.Text = "<SCRIPT language=javascript>var lblRatifyDate=new rlCtrl('lblRatifyDate',"+RatifyDate.Year+","+RatifyDate.Month+","+RatifyDate.Day+");</SCRIPT>";
				}
			}
		}
		#endregion
		
		private void LoadHouseID()
		{
			// A missing or whitespace-only nHouseID becomes "0", which Page_Load treats as "no
			// house" and redirects on. Other text is copied as is and normalised later by
			// GetHouseInformation.
			if(this.Request.Params["nHouseID"]!=null && this.Request.Params["nHouseID"].Trim()!="")
				this.txtHouseID.Text=this.Request.Params["nHouseID"].ToString();
			else
				this.txtHouseID.Text="0";
		}

		/// <summary>
		/// Replaces txtHouseID with the ids of every house linked to the contract, joined by
		/// commas.
		/// </summary>
		private void GetContractExtendsHouse(int nContractID)
		{
			string[] Fields = new string[1] ;
			string[] FieldKeyNames = new string[1] ;
			string[] FieldKeyValues = new string[1] ;
			string sHouseID="";
			int intRow;
			FieldKeyNames[0]="nContractID";
			// The DB layer takes a condition string made of an operator and a quoted value. For
			// example, contract 5 gives "='5'".
			FieldKeyValues[0]="='"+Convert.ToString(nContractID) + "'" ;
			
			Fields[0] = "*";
			//得到HouseRentContractExtends列表
			HouseRentContractHouseExtendsDB oHouseRentContractHouseExtendsDB = new HouseRentContractHouseExtendsDB();
			HouseRentContractHouseExtendsDetail[] arrHouseRentContractHouseExtendsInfo = oHouseRentContractHouseExtendsDB.GetHouseRentContractHouseExtendsInfo( Fields,FieldKeyNames ,FieldKeyValues);
			DataTable dtHouseRentContractHouseExtendsInfoDetail = ArraryToDataTable.rConvertArraryToDataTable( arrHouseRentContractHouseExtendsInfo, typeof(HouseRentContractHouseExtendsDetail) );
			if (dtHouseRentContractHouseExtendsInfoDetail != null && dtHouseRentContractHouseExtendsInfoDetail.Rows.Count > 0)
			{
				for (intRow = 0; intRow < dtHouseRentContractHouseExtendsInfoDetail.Rows.Count;intRow ++)
				{
					// Rows with house ids 12 and 15 build "12,15,". The trailing comma is cut off
					// below to give "12,15".
					sHouseID = sHouseID + dtHouseRentContractHouseExtendsInfoDetail.Rows[intRow]["nHouseID"].ToString() + ",";					
				}
				if (sHouseID !=null && sHouseID !="")
				{
					sHouseID = sHouseID.Remove(sHouseID.Length-1,1) ;
					this.txtHouseID.Text = sHouseID; 
				}
				else
                    this.txtHouseID.Text = "0";
			}
		}

		/// <summary>
		/// The order matters. Houses come first, so txtHouseID is final before Page_Load calls
		/// GetHouseInformation. Customers, contract fields, expense items (staged in XML, then
		/// rebound) and process items follow.
		/// </summary>
		private void InitContract(int nContractID, int nSysOperateID)
		{	
			// Page_Load never passes 0 here, but a negative nContractID in the query reaches this
			// branch and only writes an alert script.
			if (nContractID < 0) //数据初始化错误
				Response.Write("<script language = 'javascript'>alert('生成进程失败,请稍后再进行认购！');</script>");
			else
			{
				//得到Extends house List
				GetContractExtendsHouse(nContractID);

				//得到客户列表
				GetCustomer(nContractID);
				
				//得到合同信息
				GetContracteInfo(nContractID, nSysOperateID);
				
				//费用条款
				GetExpenseList(nContractID);
				// Rebinds the expense grid from the XML that GetExpenseList just filled. The call
				// at the top of Page_Load ran before these rows existed.
				this.RentExpenseTableSet();
				dgdExpense.Visible=true;
				//进程条款
				GetRentProcessList(nContractID);  
			}
		}

		/// <summary>
		/// 得到费用信息列表，并且赋予DataGrid控件
		/// </summary>
		#region 
		private void GetExpenseList(int nContractID)
		{
			string[] Fields = new string[1] ;
			string[] FieldKeyNames = new string[1] ;
			string[] FieldKeyValues = new string[1] ;

			Fields[0] = "*";
			FieldKeyNames[0]="nContractID";
			// Same "='id'" condition format as the other contract lookups in this class.
			FieldKeyValues[0]="='"+Convert.ToString(nContractID) + "'" ;

            //得到HouseRentExpense列表
            HouseRentExpenseDB oHouseRentExpenseDB = new HouseRentExpenseDB();
			HouseRentExpenseDetail[] arrHouseRentExpenseInfo = oHouseRentExpenseDB.GetHouseRentExpenseInfo( Fields,FieldKeyNames ,FieldKeyValues);
			DataTable dtHouseRentExpenseInfoDetail = ArraryToDataTable.rConvertArraryToDataTable( arrHouseRentExpenseInfo, typeof(HouseRentExpenseDetail) );
            if (dtHouseRentExpenseInfoDetail != null && dtHouseRentExpenseInfoDetail.Rows.Count > 0)
            {
                for (int intRow = 0; intRow < dtHouseRentExpenseInfoDetail.Rows.Count; intRow++)
                {
                    // Indexes the table and the source array with the same intRow, so it relies on
                    // the converted table keeping the array's order. Each item is appended to this
                    // user's RentExpense node with the flag "Init".
                    this.WriteHouseRentExpense("Init", nContractID, Int32.Parse(dtHouseRentExpenseInfoDetail.Rows[intRow]["nRentExpenseID"].ToString()), arrHouseRentExpenseInfo[intRow]);
                }
            }
		}
		#endregion
		
		/// <summary>
		/// 得到进程信息并且显示
		/// </summary>
		#region
		private void GetRentProcessList(int nContractID)
		{
			string[] Fields = new string[1] ;
			string[] FieldKeyNames = new string[1] ;
			string[] FieldKeyValues = new string[1] ;

			Fields[0] = "*";
			FieldKeyNames[0]="nContractID";
			FieldKeyValues[0]="='"+Convert.ToString(nContractID) + "'" ;

            //得到HouseRentProcess列表
            HouseRentProcessDB oHouseRentProcessDB = new HouseRentProcessDB();
			HouseRentProcessDetail[] arrHouseRentProcessInfo = oHouseRentProcessDB.GetHouseRentProcessInfo( Fields,FieldKeyNames ,FieldKeyValues);
			DataTable dtHouseRentProcessInfoDetail = ArraryToDataTable.rConvertArraryToDataTable( arrHouseRentProcessInfo, typeof(HouseRentProcessDetail) );
			// With no process rows, both the XML node and the grid stay as they were.
			if (dtHouseRentProcessInfoDetail != null && dtHouseRentProcessInfoDetail.Rows.Count > 0)
			{			
				// Replaces this user's whole node in HouseRentProcess.xml with these rows flagged
				// "Init". The grid below binds from the DataTable itself, not from the XML.
				this.WriteHouseRentProcess(dtHouseRentProcessInfoDetail, "Init");
				this.dgdSaleTempProcess.DataSource = dtHouseRentProcessInfoDetail;
				this.dgdSaleTempProcess.DataBind();
			}
		}
		#endregion
		
		/// <summary>
		/// 得到客户信息
		/// </summary>
		#region
		private void GetCustomer(int nContractID)
		{
			string[] Fields = new string[1] ;
			string[] FieldKeyNames = new string[1] ;
			string[] FieldKeyValues = new string[1] ;
			int intRow;
			int intCustomerID = 0;

			Fields[0] = "*";
			FieldKeyNames[0]="nContractID";
			FieldKeyValues[0]="='"+Convert.ToString(nContractID) + "'" ;

			//得到HouseRentContractCustomerExtends列表
			HouseRentContractCustomerExtendsDB oHouseRentContractCustomerExtendsDB = new HouseRentContractCustomerExtendsDB();
			HouseRentContractCustomerExtendsDetail[] arrHouseRentContractCustomerExtendsInfo = oHouseRentContractCustomerExtendsDB.GetHouseRentContractCustomerExtendsInfo( Fields,FieldKeyNames ,FieldKeyValues);
			DataTable dtHouseRentContractCustomerExtendsInfoDetail = ArraryToDataTable.rConvertArraryToDataTable( arrHouseRentContractCustomerExtendsInfo, typeof(HouseRentContractCustomerExtendsDetail) );
			if (dtHouseRentContractCustomerExtendsInfoDetail != null && dtHouseRentContractCustomerExtendsInfoDetail.Rows.Count > 0)
			{
				// Each call to DisplaySelectCustomerName rebuilds the grid from its current rows
				// plus one new customer. After the loop, the grid holds every customer of the
				// contract after any rows it already had.
				for (intRow = 0; intRow < dtHouseRentContractCustomerExtendsInfoDetail.Rows.Count;intRow ++)
				{
					intCustomerID = Int32.Parse(dtHouseRentContractCustomerExtendsInfoDetail.Rows[intRow]["nCustomerID"].ToString());
					this.DisplaySelectCustomerName(intCustomerID);
				}
				this.pnlContractData.Visible=true;
				this.pnlCustomerData.Visible=true;
				// Resets the panels to the customer view even though the contract panel was just
				// made visible.
				step(1);
			}
		}
		#endregion

		#region
		private void GetContracteInfo(int nContractID, int nSysOperateID)
		{
			// Operations 94 and 100 show the formal contract number, its labels and its date.
			// Every other operation hides them and shows Label17 instead.
			if(nSysOperateID == 94 || nSysOperateID == 100)		//变更合同请求,续租请求
			{
				this.lblContract.Visible = true;
				this.txtFormalContractNo.Visible = true;
				this.Label21.Visible = true;
				this.Label20.Visible = true;
				this.lblFormalContractDate.Visible = true;
				this.Label17.Visible = false;
			}
			else
			{
				this.lblContract.Visible = false;
				this.txtFormalContractNo.Visible = false;
				this.Label21.Visible = false;
				this.Label20.Visible = false;
				this.Label17.Visible = true;
			}
			string[] Fields = new string[1] ;
			string[] FieldKeyNames = new string[1] ;
			string[] FieldKeyValues = new string[1] ;

			Fields[0] = "*";
			FieldKeyNames[0]="nContractID";
			FieldKeyValues[0]="='"+Convert.ToString(nContractID) + "'" ;

			//得到HouseRentContract列表
			HouseRentContractDB oHouseRentContractDB = new HouseRentContractDB();
			HouseRentContractDetail[] arrHouseRentContractInfo = oHouseRentContractDB.GetHouseRentContractInfo( Fields,FieldKeyNames ,FieldKeyValues);
			DataTable dtHouseRentContractInfoDetail = ArraryToDataTable.rConvertArraryToDataTable( arrHouseRentContractInfo, typeof(HouseRentContractDetail) );
			// Only the first returned row is used. If the contract is not found, every field keeps
			// its previous value.
			if (dtHouseRentContractInfoDetail != null && dtHouseRentContractInfoDetail.Rows.Count > 0)
			{
				this.txtTempContractNo.Text =dtHouseRentContractInfoDetail.Rows[0]["nTempContractNo"].ToString();
				this.txtInExchangeRate.Text=dtHouseRentContractInfoDetail.Rows[0]["dlInExchangeRate"].ToString();
				this.txtRentCourse.Text =dtHouseRentContractInfoDetail.Rows[0]["sRentCourse"].ToString();
				this.txtFormalContractNo.Text =dtHouseRentContractInfoDetail.Rows[0]["nFormalContractNo"].ToString();
				this.txtNoRentCourse.Text =dtHouseRentContractInfoDetail.Rows[0]["sNoRentCourse"].ToString();
				this.txtMobilePlace.Text =dtHouseRentContractInfoDetail.Rows[0]["sMobilePlace"].ToString();
				this.txtTelephoneDec.Text =dtHouseRentContractInfoDetail.Rows[0]["sTelephoneDec"].ToString();
				this.txtAdvertisementplaceDec.Text =dtHouseRentContractInfoDetail.Rows[0]["sAdvertisementplaceDec"].ToString(); 
				this.txtOtherDec.Text =dtHouseRentContractInfoDetail.Rows[0]["sOtherDec"].ToString();
				this.txtBreachContractDec.Text =dtHouseRentContractInfoDetail.Rows[0]["sBreachContractDec"].ToString();
				this.txtRemark.Text =dtHouseRentContractInfoDetail.Rows[0]["sRemark"].ToString();
				this.txtOldContractID.Text =dtHouseRentContractInfoDetail.Rows[0]["nOldContractID"].ToString();
				
				this.lblRentBeginDate.Visible=true;
				// The date columns are read through ToString and DateTime.Parse. An empty or
				// DBNull value (which becomes "") throws a FormatException and aborts the page
				// load.
				DateTime dtRentBeginDate = DateTime.Parse(dtHouseRentContractInfoDetail.Rows[0]["dtRentBeginDate"].ToString());
				this.lblRentBeginDate.Text = "<SCRIPT language=javascript>var lblRentBeginDate=new rlCtrl('lblRentBeginDate',"+dtRentBeginDate.Year+","+dtRentBeginDate.Month+","+dtRentBeginDate.Day+");</SCRIPT>";

                this.lblRentEndDate.Visible = true;
                DateTime dtRentEndDate = DateTime.Parse(dtHouseRentContractInfoDetail.Rows[0]["dtRentEndDate"].ToString());
                this.lblRentEndDate.Text = "<SCRIPT language=javascript>var lblRentEndDate=new rlCtrl('lblRentEndDate'," + dtRentEndDate.Year + "," + dtRentEndDate.Month + "," + dtRentEndDate.Day + ");</SCRIPT>";

                this.lblTempContractDate.Visible = true;
                DateTime dtTempContractDate = DateTime.Parse(dtHouseRentContractInfoDetail.Rows[0]["dtTempContractDate"].ToString());
                this.lblTempContractDate.Text = "<SCRIPT language=javascript>var lblTempContractDate=new rlCtrl('lblTempContractDate'," + dtTempContractDate.Year + "," + dtTempContractDate.Month + "," + dtTempContractDate.Day + ");</SCRIPT>";

				if(nSysOperateID == 94 || nSysOperateID == 100)
				{
					this.lblFormalContractDate.Visible=true;
					DateTime dtFormalContractDate = DateTime.Parse(dtHouseRentContractInfoDetail.Rows[0]["dtFormalContractDate"].ToString());
					// A formal contract date more than five years before now is shown as today.
					// For example, a value six years old, or the minimum DateTime, displays as the
					// current date.
					if(dtFormalContractDate<DateTime.Now.AddYears(-5)) dtFormalContractDate=DateTime.Now;
					this.lblFormalContractDate.Text = "<SCRIPT language=javascript>var lblFormalContractDate=new rlCtrl('lblFormalContractDate',"+dtFormalContractDate.Year+","+dtFormalContractDate.Month+","+dtFormalContractDate.Day+");</SCRIPT>";
				}
				else
				{
					this.lblFormalContractDate.Visible=false;
					// In the hidden branch the script is still emitted with the stored date,
					// unadjusted, so the client control exists even while the label is invisible.
					DateTime dtFormalContractDate = DateTime.Parse(dtHouseRentContractInfoDetail.Rows[0]["dtFormalContractDate"].ToString());
					this.lblFormalContractDate.Text = "<SCRIPT language=javascript>var lblFormalContractDate=new rlCtrl('lblFormalContractDate',"+dtFormalContractDate.Year+","+dtFormalContractDate.Month+","+dtFormalContractDate.Day+");</SCRIPT>";
				}
				
				this.lblFitmentBeginDate.Visible=true;
				DateTime dtFitmentBeginDate = DateTime.Parse(dtHouseRentContractInfoDetail.Rows[0]["dtFitmentBeginDate"].ToString());
				this.lblFitmentBeginDate.Text = "<SCRIPT language=javascript>var lblFitmentBeginDate=new rlCtrl('lblFitmentBeginDate',"+dtFitmentBeginDate.Year+","+dtFitmentBeginDate.Month+","+dtFitmentBeginDate.Day+");</SCRIPT>";

				this.lblFitmentFinishDate.Visible=true;
				DateTime dtFitmentFinishDate = DateTime.Parse(dtHouseRentContractInfoDetail.Rows[0]["dtFitmentFinishDate"].ToString());
				this.lblFitmentFinishDate.Text = "<SCRIPT language=javascript>var lblFitmentFinishDate=new rlCtrl('lblFitmentFinishDate',"+dtFitmentFinishDate.Year+","+dtFitmentFinishDate.Month+","+dtFitmentFinishDate.Day+");</SCRIPT>";
			
			}
		}
		#endregion
		
		/// <summary>
		/// 从任务栏传来的参数得到Houseid,并且得到物业列表
		/// </summary>
		#region
		private int GetHouseInformation(string sHouseID)
		{
			// intErrCode is never changed, so the method returns 0 on every path.
			int intErrCode = 0;
			HousesDB houses = new HousesDB();
			// Normalises the comma list so only integers reach the IN clause. Each piece is
			// trimmed and anything non-numeric becomes 0; for example, " 12, x" becomes "12,0". A
			// null list becomes a single 0.
			string[] arrHouseIDs = (sHouseID ?? "").Split(',');
			for (int k = 0; k < arrHouseIDs.Length; k++)
			{
				int nHouseID;
				if (!Int32.TryParse(arrHouseIDs[k].Trim(), out nHouseID))
					nHouseID = 0;
				arrHouseIDs[k] = nHouseID.ToString();
			}
			// Builds a condition such as " in (12,15)" for the nHouseID column. Houses that no
			// longer exist simply drop out of the result.
			HousesDetail[] arrHouses = houses.GetHousesInfo("*","nHouseID", " in ("+String.Join(",", arrHouseIDs)+")");
			DataTable dt1 = ArraryToDataTable.rConvertArraryToDataTable( arrHouses, typeof(CALDETEC.Common.Data.HousesDetail) );
			int intRow = dt1.Rows.Count;

			if (dt1 != null && dt1.Rows.Count > 0)
			{
				this.dgdHouseMes.DataSource = dt1;
                this.dgdHouseMes.DataBind();

				//循环housedetail得到总面积
				int measureRow;
				decimal decTotalArea = new decimal(0); 
				decimal decTotalRentPrice = new decimal(0);
				decimal decHouseRentMargin = new decimal(0);

				for (measureRow=0;measureRow<intRow;measureRow ++)
				{
					decTotalArea = decTotalArea + Decimal.Parse(dt1.Rows[measureRow]["dlBuildArea"].ToString());
					decTotalRentPrice = decTotalRentPrice + Decimal.Parse(dt1.Rows[measureRow]["dlHouseRentPrice"].ToString());
				}
				if (intRow>0)
				{
					// The average price is the summed rent price divided by the summed build area,
					// rounded to two decimals. For example, prices 3000 and 1500 over areas 100
					// and 50 give 4500 / 150 = 30.00. A total area of zero throws a
					// DivideByZeroException.
					decHouseRentMargin = Decimal.Round(decTotalRentPrice/decTotalArea,2);
				}
				this.lblTotalArea.Text=decTotalArea.ToString()+"  平方米";
				// The currency text is taken from the first house only, so mixed currencies across
				// houses are not reflected.
				this.lblHouseRentPrice.Text=Convert.ToString(decHouseRentMargin) + "  " + dt1.Rows[0]["sRentCurrencyType"].ToString() +  "/月/平米";
                this.lblHouseRentTotalPrice.Text = Convert.ToString(decTotalRentPrice) + "  " + dt1.Rows[0]["sRentCurrencyType"].ToString() + "/月/平米";
			}

			return	intErrCode;
		}
		#endregion
		
		#region
		private int ddlOperatorBind(int nProjectID)
		{
			string[] colName = new string[2] ;
			string[] conFields = new string[2] ;
			string[] conValues = new string[2];
			colName[0]="nUserID";
			colName[1]="sUserName";
			conFields[0] = "nProjectID";
			conFields[1] = "nSystemRole";
			// Filters users to the current project and nSystemRole 1. The conditions use the same
			// operator-plus-value string format as the contract lookups, without quotes.
			conValues[0] = "=" + nProjectID.ToString();
			conValues[1] = "=1";
			Role2UserDB oRole2UserDB = new Role2UserDB();
			CALDETEC.Common.Data.UserAndRoleDetail[] oUserAndRoleDetail = oRole2UserDB.rGetUserRole(colName , conFields , conValues);
			DataTable oUsertable = new DataTable();
			// With no matching users, both drop-downs stay unbound. The save reads
			// ddlOperaterID.SelectedItem, so it then has nothing to read.
			if (oUserAndRoleDetail != null && oUserAndRoleDetail.Length > 0 )
			{
				oUsertable = ArraryToDataTable.rConvertArraryToDataTable(oUserAndRoleDetail ,typeof(UserAndRoleDetail));
				this.ddlOperator.DataSource = oUsertable ;
				this.ddlOperator.DataBind();
				this.ddlOperator.SelectedIndex = 0 ;

				// The same table feeds the hand-back operator list, whose item values are nUserID
				// strings read back as the event's operator on save.
				this.ddlOperaterID.DataSource = oUsertable;
				this.ddlOperaterID.DataTextField = "sUserName";
				this.ddlOperaterID.DataValueField = "nUserID";
				this.ddlOperaterID.DataBind();
				this.ddlOperaterID.SelectedIndex = 0;
			}	
			return 0;
		}
		#endregion
		
		#region H2C
		#region ddlCustomerType_SelectedIndexChanged
		//business type change
		private void ddlCustomerType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 shows the personal panel and any other index shows the company panel.
			// GetCustomerInfo sets the index the same way: 0 for entity type 1 and 1 for entity
			// type 2.
			if (this.ddlCustomerType.SelectedIndex == 0)
			{
				this.pnlCompany.Visible = false;
				this.pnlPersonal.Visible = true;
			}
			else
			{
				this.pnlCompany.Visible = true;
				this.pnlPersonal.Visible = false;
			}
		}
		#endregion

		#region GetCustomerInfo
		//get customer information
		private void GetCustomerInfo(int nCustomerID)        
		{
			CustomersDetail cusDetail = (new CustomersDB()).GetCustomersInfo(nCustomerID);
			// An unknown customer is replaced by a fresh CustomersDetail, so the fields below are
			// filled with that object's default values instead of failing on null.
			if (cusDetail == null)
				cusDetail = new CustomersDetail();

			this.txtCustomerName.Text = "";						//客户姓名
			this.ddlCustomerSex.SelectedIndex = 0;				//性别
			
			// Clears any selection before choosing the item whose value, parsed as an int, equals
			// the customer's nOperatorID. When nothing matches, no item is explicitly selected.
			this.ddlOperator.SelectedIndex = -1 ;
			
			int nOperatorID;													//客户经理
			foreach (ListItem li in this.ddlOperator.Items )
			{
				nOperatorID=Int32.Parse(li.Value.ToString());
				if (nOperatorID ==cusDetail.nOperatorID)
				{
					li.Selected = true;
					break;
				}
			}
			// The list is locked after loading, so the customer's manager is shown but cannot be
			// changed on this page.
			this.ddlOperator.Enabled = false;
			
			//客户为个人
			if (cusDetail.nEntityTypeID == 1)
			{
				this.pnlCompany.Visible = false;
				this.pnlPersonal.Visible = true;

				this.txtPPostNo.Text = cusDetail.sPostalNo;
				this.txtCustomerName.Text = cusDetail.sName;
				this.txtPAddress.Text = cusDetail.sAddress;
				if (cusDetail.sSex.Equals("男"))
					this.ddlCustomerSex.SelectedIndex = 0;
				if (cusDetail.sSex.Equals("女"))
					this.ddlCustomerSex.SelectedIndex = 1;
				this.ddlCustomerType.SelectedIndex = 0 ;
			}
			
			//客户为公司
			if (cusDetail.nEntityTypeID == 2)
			{
				this.pnlCompany.Visible = true;
				this.pnlPersonal.Visible = false;
				this.ddlCustomerType.SelectedIndex = 1;
				this.txtEPostNo.Text = cusDetail.sPostalNo;
				this.txtAddress.Text = cusDetail.sAddress;
				// For a company, the name box shows the contact person, and the sex list follows
				// the contact person's gender.
				this.txtCustomerName.Text = cusDetail.sOtherContactPerson;
				if (cusDetail.sContactPersonGender.Equals("男"))
					this.ddlCustomerSex.SelectedIndex = 0;
				if (cusDetail.sContactPersonGender.Equals("女"))
					this.ddlCustomerSex.SelectedIndex = 1;
			}
			
			this.txtFirstPhone.Text = cusDetail.sFirstTelephone;
			
			//公司
			this.txtNameSpell_com.Text = cusDetail.sNameSpell;
			this.txtMobile.Text = cusDetail.sMobile;
			//后加上的字段
			this.txtCompanyName.Text = cusDetail.sWorkshopName;		//公司中文名称
			this.txtIDCode.Text = cusDetail.sCertificateNo;
			this.txtIDName.Text = cusDetail.sCertificateName;
			this.txtRegisterAddress.Text = cusDetail.sRegisteredAddress;
			// "d" is the current culture's short date pattern, so the text format depends on the
			// server's culture.
			this.txtRegisterTime.Text = cusDetail.dtRegisteredTime.ToString("d");
			this.txtCountry.Text =cusDetail.sNationality;
			this.txtNameSpell.Text = cusDetail.sNameSpell;
			//公司
			this.txtRegisterAddress_com.Text = cusDetail.sRegisteredAddress;
			this.txtRegisterTime_com.Text = cusDetail.dtRegisteredTime.ToString("d");
			this.txtIncorporator_com.Text = cusDetail.sIncorporator;
			this.txtName_com.Text = cusDetail.sName;
			this.txtCountry_com.Text = cusDetail.sIncorporatorNational;
			this.txtBusinessLicenseNo_com.Text = cusDetail.sBusinessLicenseNo;
			this.txtMobile_com.Text = cusDetail.sMobile;
		}
		#endregion

		/// <summary>
		/// 得到客户经理列表以及客户列表
		/// </summary>
		#region
		private void DisplaySelectCustomerName(int nCustomerID)
		{
			DataTable dt = new DataTable();			

			dt.Columns.Add(new DataColumn("nCustomerID",typeof(int)));
			dt.Columns.Add(new DataColumn("sName",typeof(string)));
			dt.Columns.Add(new DataColumn("sFirstTelephone",typeof(string)));
			dt.Columns.Add(new DataColumn("sRegisteredAddress",typeof(string)));
			dt.Columns.Add(new DataColumn("nOperatorID",typeof(int)));

			DataRow dr = null;
			// Rebuilds the existing rows from the rendered grid cells 0, 1, 3, 4 and 5, skipping
			// cell 2. This ties the method to the column layout of dgdH2C in the markup.
			for ( int i=0; i < dgdH2C.Items.Count; i++)
			{
				dr = dt.NewRow();
				dr["nCustomerID"] = dgdH2C.Items[i].Cells[0].Text;
				dr["sName"] = dgdH2C.Items[i].Cells[1].Text;
                dr["sFirstTelephone"] = dgdH2C.Items[i].Cells[3].Text;
				dr["sRegisteredAddress"] = dgdH2C.Items[i].Cells[4].Text;
				dr["nOperatorID"] = dgdH2C.Items[i].Cells[5].Text;

				dt.Rows.InsertAt(dr,i);
			}

            // An id of 0 or less only rebinds the current rows. An unknown id returns before
            // rebinding, leaving the grid untouched. Duplicate ids are not checked, so the same
            // customer can be added twice.
            if (nCustomerID > 0)
            {
                CustomersDB customerDB = new CustomersDB();
                CustomersDetail customerDetail = customerDB.GetCustomersInfo(nCustomerID);
                if (customerDetail == null)
                    return;

                dr = dt.NewRow();
                dr["nCustomerID"] = nCustomerID.ToString();
                dr["sName"] = customerDetail.sName;
                dr["sFirstTelephone"] = customerDetail.sFirstTelephone;
                dr["sRegisteredAddress"] = customerDetail.sRegisteredAddress;
                dr["nOperatorID"] = customerDetail.nOperatorID;

                // The new customer goes after every existing row.
                dt.Rows.InsertAt(dr, dt.Rows.Count);
            }

			this.dgdH2C.DataSource = dt;
			this.dgdH2C.DataBind();

            if (this.dgdH2C.Items.Count>0)
			{
				// Always selects the first row and loads that customer's details, not the one just
				// added.
				dgdH2C.SelectedIndex = 0;
				GetCustomerInfo(Int32.Parse(this.dgdH2C.SelectedItem.Cells[0].Text));				
			}
		}
		#endregion
		private void dgdH2C_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int intCustomerID = 0;
			// Column 0 of the customer grid holds the customer id, as DisplaySelectCustomerName
			// writes it.
			intCustomerID = Int32.Parse(this.dgdH2C.SelectedItem.Cells[0].Text);
			GetCustomerInfo(intCustomerID); //得到客户信息
			this.txtEditType.Text = "1";
		}
		#endregion
		
		/// <summary>
		/// 保存退租信息
		/// </summary>
		#region
		private int SaveContractAndH2C()
		{
			CALDETEC.Web.Toolkit.CheckData checkData = new CALDETEC.Web.Toolkit.CheckData() ;
			int nContractID =Int32.Parse(this.txtContractID.Text);

			// Joins the names from cell 1 of every customer row with commas. For example, rows A
			// and B give "A,B".
			string sCustomerNames = "";
			if (this.dgdH2C.Items.Count>0)
			{
				sCustomerNames = dgdH2C.Items[0].Cells[1].Text.ToString();
			}
			for(int itmp=1;itmp<this.dgdH2C.Items.Count;itmp++)
			{
				sCustomerNames = sCustomerNames + "," + dgdH2C.Items[itmp].Cells[1].Text;
			}
			
			TraceDebug.nWriteLog(1,"房间退租管理保存", "SaveContractAndH2C()", "被退租赁合同："+nContractID.ToString());

			// The staging file is written first. If WriteRentHouseMes returns -1 (it turns any
			// exception into -1), the method stops before building the event, and no message is
			// written.
			int succ=this.WriteRentHouseMes(nContractID);
			if (succ<0) return -1;

			//组合遗留问题数据
			CALDETEC.Common.Data.HouseRentEventDetail handbackRentInfo = new HouseRentEventDetail();
			handbackRentInfo.nContractID = Int32.Parse(txtContractID.Text);
			handbackRentInfo.nHouseRentEventID = 0;
			// The event carries house id 0. The actual houses travel separately as the comma list
			// in sHouseID.
			handbackRentInfo.nEventType = 7; //房间退租
			handbackRentInfo.nHouseID = 0;
			handbackRentInfo.nProjectID = this.nGetProjectID();
			handbackRentInfo.nUserID = this.nGetUserID();
			handbackRentInfo.nOperaterID= Int32.Parse(ddlOperaterID.SelectedItem.Value);
			// Both dates come straight from the posted date-picker fields. A missing field or an
			// unparseable value throws here, because DateTime.Parse is not guarded the way
			// LoadDateTime guards it.
			handbackRentInfo.dtOccorDate = System.DateTime.Parse(Request.Params["txtlblHandBackDate"]);
			handbackRentInfo.dtRatifyDate = System.DateTime.Parse(Request.Params["txtlblRatifyDate"]);
			handbackRentInfo.sEventRatifier = txtEventRatifier.Text;
			handbackRentInfo.sRatifyContain = txtRatifyContain.Text;
			handbackRentInfo.sEventDec = txtEventDec.Text;

			int userId = this.nGetUserID();
			string sHouseID = txtHouseID.Text;
			CALDETEC.Common.Data.HouseRentLogDetail logDetail = new CALDETEC.Common.Data.HouseRentLogDetail();
			logDetail.dtEventDatetime = System.DateTime.Now;
			logDetail.nUserID = this.nGetUserID();
			logDetail.nProjectID = this.nGetProjectID();
			logDetail.sLogContent = "退租处理";
			logDetail.nLogLevel = 1;
			// Main and sub module ids are both set to the current module id.
			logDetail.nMainModeID = this.nGetModuleID();
			logDetail.nSubModeID = this.nGetModuleID();
			logDetail.nRentLogID=0;
				
			// HandBackSaveControl receives the event, the user, the house id list and the log
			// entry. A result of 0 or more counts as success.
			int nRet = (new SaveHandBackRent()).HandBackSaveControl(handbackRentInfo,userId,sHouseID,logDetail);
			if(nRet >= 0)
			{
				Response.Write("<script language = 'javascript'>alert('保存成功！');</script>");
				// On success the browser is sent to the explorer for the same house list. Redirect
				// ends the request, so the return after the if block is reached only on paths that
				// do not redirect.
				Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID="+txtHouseID.Text);
			}
			else
			{
				// On failure the negative code from SaveHandBackRent is returned and the page
				// re-renders with its current state.
				Response.Write("<script language = 'javascript'>alert('保存失败,先查明原因然后再重试！');</script>");
				return nRet;
			}
			return nRet;
		}
		#endregion
		
		/// <summary>
		/// 在Panel数据处理模块中，在H2C和ConstractClausePanel，ProcesPushButton操作
		/// </summary>
		#region 
		private void ibtCustomerOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Toggles the customer panel and keeps its grid in step. Across the page, the -08
			// image marks an open panel and the -07 image a closed one.
			this.pnlCustomerData.Visible = !pnlCustomerData.Visible;
			this.dgdH2C.Visible=this.pnlCustomerData.Visible;
			if(this.pnlCustomerData.Visible)
				this.ibtCustomerOpen.ImageUrl="../Images/tan-08.gif";
			else
				this.ibtCustomerOpen.ImageUrl="../Images/tan-07.gif";
		}

		private void ibtContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The contract panel can be toggled only once the customer grid has at least one row.
			// Otherwise an alert script is written and nothing changes.
			if (dgdH2C.Items.Count == 0)
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
			else
			{
				this.pnlContractData.Visible = !pnlContractData.Visible;
				if(this.pnlContractData.Visible)
					this.ibtContractOpen.ImageUrl="../Images/tan-08.gif";
				else
					this.ibtContractOpen.ImageUrl="../Images/tan-07.gif";
			}
		}
		

		/// <summary>
		/// Same precondition as the contract panel. The process grid follows the process panel's
		/// visibility.
		/// </summary>
		private void Imagebutton9_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (dgdH2C.Items.Count == 0)
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
			else
			{
				this.pnlProcessData.Visible = !pnlProcessData.Visible;
				this.dgdSaleTempProcess.Visible=pnlProcessData.Visible;
				if(this.pnlProcessData.Visible)
					this.Imagebutton9.ImageUrl="../Images/tan-08.gif";
				else
					this.Imagebutton9.ImageUrl="../Images/tan-07.gif";
			}
		}


		/// <summary>
		/// Wired to ibtHandBackOpen. Besides toggling the hand-back panel, it reveals the save,
		/// print and payment buttons whether the panel ends up open or closed.
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlHandBack.Visible = !pnlHandBack.Visible;
			if(this.pnlHandBack.Visible)
				this.ibtHandBackOpen.ImageUrl="../Images/tan-08.gif";
			else
				this.ibtHandBackOpen.ImageUrl="../Images/tan-07.gif";
			
			this.ibtSaveContract.Visible=true;
			this.ibtPrint.Visible=true;
			this.ibtPayment.Visible=true;
		}
		#endregion
		
		#region CommandPanle and DataPanel process step
		/// <summary>
		/// Applies fixed visibility presets. 0 hides every data panel, 1 opens customers, 2 opens
		/// the contract, and 3 and 4 open contract and process with save and print shown. Any other
		/// number changes nothing except the grid sync at the end.
		/// </summary>
		private void step(int stepNo)
		{
			switch(stepNo)
			{
				case 0:
					this.pnlCustomerData.Visible = false;
					this.pnlContractData.Visible = false;
					this.pnlProcessData.Visible = false;
					this.ibtSaveContract.Visible = false;
					this.ibtPayment.Visible = false;
					this.ibtPrint.Visible = false;
					this.ibtCustomerOpen.ImageUrl="../Images/tan-07.gif";
					this.ibtContractOpen.ImageUrl="../Images/tan-07.gif";
					this.Imagebutton9.ImageUrl="../Images/tan-07.gif";
					break;
				case 1:
					this.pnlCustomerData.Visible = true;
					this.pnlContractData.Visible = false;
					this.pnlProcessData.Visible = false;
					this.ibtSaveContract.Visible = false;
					this.ibtPayment.Visible = false;
					this.ibtPrint.Visible = false;
					this.ibtCustomerOpen.ImageUrl="../Images/tan-08.gif";
					this.ibtContractOpen.ImageUrl="../Images/tan-07.gif";
					this.Imagebutton9.ImageUrl="../Images/tan-07.gif";
					break;
				case 2:
					this.pnlCustomerData.Visible = false;
					this.pnlContractData.Visible = true;
					this.pnlHouseData.Visible = true;
					this.pnlProcessData.Visible = false;
					this.ibtSaveContract.Visible = false;
					this.ibtPrint.Visible = false;
					this.ibtPayment.Visible = false;
					this.ibtCustomerOpen.ImageUrl="../Images/tan-07.gif";
					this.ibtContractOpen.ImageUrl="../Images/tan-08.gif";
					this.Imagebutton9.ImageUrl="../Images/tan-07.gif";
					break;
				case 3:
					this.dgdExpense.Visible = true;
					this.pnlHouseData.Visible = true;
					this.pnlCustomerData.Visible = false;
					this.pnlContractData.Visible = true;
					this.pnlProcessData.Visible = true;
					this.ibtSaveContract.Visible = true;
					this.ibtPrint.Visible = true;
					this.ibtPayment.Visible = false;
					this.ibtCustomerOpen.ImageUrl="../Images/tan-07.gif";
					this.ibtContractOpen.ImageUrl="../Images/tan-08.gif";
					this.Imagebutton9.ImageUrl="../Images/tan-08.gif";
					break;
				case 4:
					this.dgdExpense.Visible = true;
					this.pnlHouseData.Visible = true;
					this.pnlCustomerData.Visible = false;
					this.pnlContractData.Visible = true;
					this.pnlProcessData.Visible = true;
					this.ibtSaveContract.Visible = true;
					this.ibtPrint.Visible = true;
					this.ibtPayment.Visible = false;
					// Case 4 also switches the hand-back toggle image. The second assignment is
					// the one that sticks, so it ends on the -08 open image.
					this.ibtHandBackOpen.ImageUrl="../Images/tan-07.gif";
					this.ibtHandBackOpen.ImageUrl="../Images/tan-08.gif";
					this.ibtContractOpen.ImageUrl="../Images/tan-08.gif";
					break;
			}
			// After any preset, the process and customer grids are matched to their panels, so a
			// grid never shows inside a hidden panel.
			this.dgdSaleTempProcess.Visible = this.pnlProcessData.Visible;
			this.dgdH2C.Visible = this.pnlCustomerData.Visible;
		}
		#endregion
		
		/// <summary>
		/// 保存相关信息对应的合同状态
		/// </summary>
		#region
		private void ibtSaveContract_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{			
			// The panels switch to the contract view before saving, so a failed save re-renders
			// with the contract panel open and the action buttons hidden.
			step(2);
			SaveContractAndH2C();
		}
		#endregion
		
		#region 创建房间物业费用初始化文件,相应的增加、编辑

		/// <summary>
		/// 初始化费用条款信息
		/// </summary>
		private int InitHouseRentExpense(string IsInit)
		{
			// The user id is read outside the lock. Everything from loading to saving the file
			// happens inside it, so two requests cannot interleave their writes to the shared
			// file.
			int nUserID=this.nGetUserID();
			lock(expenseFileLock)
			{
			XmlDocument doc=new XmlDocument();
			string sFunction = "PreConcert";
			doc.Load(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
			// Selects this user's node by both nUserID and sFunction. Other users' nodes in the
			// same file are never touched.
			XmlNode xn=doc.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID+"' and @sFunction='"+sFunction+"']");
			if(xn!=null)
			{
				// "Yes" deletes the user's node and falls through to create a fresh, empty
				// User/RentExpense pair. Any other value keeps the node, marks surviving items
				// "New", drops items flagged "Delete", saves and returns.
				if(IsInit == "Yes")
				{
					xn.ParentNode.RemoveChild(xn);
				}
				else
				{
					XmlNode ClauseInfo=doc.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID+"' and @sFunction='"+sFunction+"']/RentExpense");
					XmlNodeList ExpenseInfo=ClauseInfo.ChildNodes;
					foreach(XmlNode node in ExpenseInfo)
					{
						if(((XmlElement)node).GetAttributeNode("sOperateFlag").Value !="Delete")
						{
							((XmlElement)node).GetAttributeNode("sOperateFlag").Value="New";
						}
						else
						{
							node.ParentNode.RemoveChild(node);
						}
					}
					doc.Save(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
					return 0;
				}
			}

			//创建进程管理文件
			XmlElement User=doc.CreateElement("User");
			User.SetAttribute("nUserID",nUserID.ToString());
			User.SetAttribute("sFunction",sFunction);
			XmlElement RentExpense=doc.CreateElement("RentExpense");
			User.AppendChild(RentExpense);
			//创建进程结束
			
			doc.DocumentElement.AppendChild(User);
			doc.Save(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));	
			return 0;	
			}
		}

		/// <summary>
		/// 向XML文档写写入数据
		/// </summary>
		private int WriteHouseRentExpense(string sFlag,int nContractID,int nRentExpenseID,HouseRentExpenseDetail RentDetail)
		{
			int nUserID=this.nGetUserID();
			lock(expenseFileLock)
			{
			string sFunction = "PreConcert";
			XmlNode ClauseInfo;
			XmlElement xn2;
			XmlDocument doc=new XmlDocument();
			doc.Load(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
			//校正XML文档
			ClauseInfo=doc.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID+"' and @sFunction='"+sFunction+"']/RentExpense");
			if(ClauseInfo == null)
			{
				XmlNode User=doc.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID+"' and @sFunction='"+sFunction+"']");
				if(User!=null)
				{
					xn2=doc.CreateElement("RentHouse");
					User.AppendChild(xn2);
				}
				else
				{
					XmlElement xn0=doc.CreateElement("User");
					xn0.SetAttribute("nUserID",nUserID.ToString());
					xn0.SetAttribute("sFunction",sFunction);
					XmlElement xn1=doc.CreateElement("RentExpense");
					xn0.AppendChild(xn1);
				}
				ClauseInfo=doc.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID+"' and @sFunction='"+sFunction+"']/RentExpense");
			}
			// Only the "Init" flag with a non-null detail appends an item and saves the file. Any
			// other call loads the file and returns 0 without writing.
			if(sFlag == "Init" && !(RentDetail==null))
			{
				//writes为每个Clause条款写入数据库文件
				XmlElement writes=doc.CreateElement("ExpenseItem");
				writes.SetAttribute("nContractID",RentDetail.nContractID.ToString());
				writes.SetAttribute("sCurrencyType",RentDetail.sCurrencyType);
				writes.SetAttribute("nExchangeRateType",RentDetail.nExchangeRateType.ToString());
				writes.SetAttribute("nRentExpenseID",RentDetail.nRentExpenseID.ToString());
				// The attribute named sExpenseProjectID holds the detail's nExpenseProjectID.
				writes.SetAttribute("sExpenseProjectID",RentDetail.nExpenseProjectID.ToString());
				writes.SetAttribute("sExpenseProjectName",RentDetail.sExpenseProjectName);
				writes.SetAttribute("nParentProjectID",RentDetail.nParentProjectID.ToString());
				writes.SetAttribute("sPaymentCycle",RentDetail.sPaymentCycle);
				// Dates and decimals are written with ToString() in the server culture, and
				// RentExpenseTableSet copies them back as text.
				writes.SetAttribute("dtPaymentDate",RentDetail.dtPaymentDate.ToString());
				writes.SetAttribute("nPaymentModeID",RentDetail.nPaymentModeID.ToString());
				writes.SetAttribute("dlPaymentValue",RentDetail.dlPaymentValue.ToString());
				writes.SetAttribute("sRemark",RentDetail.sRemark);
				writes.SetAttribute("nUserID",RentDetail.nUserID.ToString());
				writes.SetAttribute("sPaymentModeName",RentDetail.sPaymentModeName);
				writes.SetAttribute("sPaymentModeType",RentDetail.sPaymentModeType);
				writes.SetAttribute("sOperateFlag","Init");
				
				ClauseInfo.AppendChild(writes);
				doc.Save(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));	
			}	
			}
			return 0;
		}

		private void RentExpenseTableSet()
		{
			int nUserID=this.nGetUserID();
			string sFunction = "PreConcert";
			XmlDocument doc=new XmlDocument();			
			DataTable dtHouse = new DataTable();
			XmlNode xn;
			DataRow drHouse;

			// Every column is added without a type, so all are string columns and the values are
			// copied as they appear in the XML.
			dtHouse.Columns.Add("nContractID");
			dtHouse.Columns.Add("sCurrencyType");
			dtHouse.Columns.Add("nExchangeRateType");
			dtHouse.Columns.Add("nRentExpenseID");
			dtHouse.Columns.Add("sExpenseProjectName");
			dtHouse.Columns.Add("nParentProjectID");
			dtHouse.Columns.Add("sPaymentCycle");
			dtHouse.Columns.Add("dtPaymentDate");
			dtHouse.Columns.Add("nPaymentModeID");
			dtHouse.Columns.Add("dlPaymentValue");
			dtHouse.Columns.Add("sRemark");
			dtHouse.Columns.Add("nUserID");
			dtHouse.Columns.Add("sPaymentModeName");
			dtHouse.Columns.Add("sPaymentModeType");
			
			// The lock covers only the load. The parsing below reads this request's private copy
			// of the document.
			lock(expenseFileLock)
				doc.Load(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
			xn=doc.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID+"' and @sFunction='"+sFunction+"']/RentExpense");
			// When the user has no RentExpense node, the method returns without rebinding, so the
			// grid keeps whatever view state restored.
			if (xn == null)
			{
				return;
			}	
			XmlNodeList HouseRentXN=xn.ChildNodes;
			foreach(XmlNode node in  HouseRentXN)
			{
				// Items flagged "Delete" are hidden from the grid. Every other item must carry all
				// the attributes read below.
				if(((XmlElement)node).GetAttributeNode("sOperateFlag").Value !="Delete")
				{
					drHouse=dtHouse.NewRow();
					drHouse["nContractID"]=((XmlElement)node).GetAttributeNode("nContractID").Value;
					drHouse["sCurrencyType"]=((XmlElement)node).GetAttributeNode("sCurrencyType").Value;
					// "0" shows the first exchange-rate label and any other value the second, so
					// the grid shows a label instead of the stored code.
					if(((XmlElement)node).GetAttributeNode("nExchangeRateType").Value=="0")
						drHouse["nExchangeRateType"]="实际汇率";
					else
						drHouse["nExchangeRateType"]="合同汇率";
					drHouse["nRentExpenseID"]=((XmlElement)node).GetAttributeNode("nRentExpenseID").Value;
					drHouse["sExpenseProjectName"]=((XmlElement)node).GetAttributeNode("sExpenseProjectName").Value;
					drHouse["nParentProjectID"]=((XmlElement)node).GetAttributeNode("nParentProjectID").Value;
					drHouse["sPaymentCycle"]=((XmlElement)node).GetAttributeNode("sPaymentCycle").Value;
					drHouse["dtPaymentDate"]=((XmlElement)node).GetAttributeNode("dtPaymentDate").Value;
					drHouse["nPaymentModeID"]=((XmlElement)node).GetAttributeNode("nPaymentModeID").Value;
					drHouse["dlPaymentValue"]=((XmlElement)node).GetAttributeNode("dlPaymentValue").Value;
					drHouse["sRemark"]=((XmlElement)node).GetAttributeNode("sRemark").Value;
					drHouse["nUserID"]=((XmlElement)node).GetAttributeNode("nUserID").Value;
					drHouse["sPaymentModeName"]=((XmlElement)node).GetAttributeNode("sPaymentModeName").Value;
					drHouse["sPaymentModeType"]=((XmlElement)node).GetAttributeNode("sPaymentModeType").Value;
					dtHouse.Rows.Add(drHouse);
				}
			}		

			this.dgdExpense.DataSource=dtHouse;
			this.dgdExpense.DataBind();
		}

		#region 进程相关函数
		/// <summary>
		/// Looks up the user's process item by nSystemOperateID. An item flagged "New" keeps that
		/// flag, and any other item becomes "Modify" so a later save can tell edits from additions.
		/// </summary>
		void SetRentProcessStatus(int nCompleteStatus, System.DateTime dtFinishTime, int nSystemOperateID)
		{
			int nUserID=this.nGetUserID();
			XmlDocument doc=new XmlDocument();
			string sFunction = "PreConcert";
			doc.Load(Server.MapPath("..\\HouseRent\\HouseRentProcess.xml"));
			XmlNode xn=doc.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID+"' and @sFunction='"+sFunction+"']/RentProcess/ProcessItem[@nSystemOperateID='"+nSystemOperateID+"']");
			if(xn!=null)
			{
				if(((XmlElement)xn).GetAttributeNode("sOperateFlag").Value != "New")
					((XmlElement)xn).GetAttributeNode("sOperateFlag").Value="Modify";
				((XmlElement)xn).GetAttributeNode("nCompleteStatus").Value=nCompleteStatus.ToString();
				((XmlElement)xn).GetAttributeNode("dtFinishTime").Value = dtFinishTime.ToString();
			}
			// The file is saved even when no item matched, in which case it is written back
			// unchanged.
			doc.Save(Server.MapPath("..\\HouseRent\\HouseRentProcess.xml"));
		}
		void WriteHouseRentProcess(DataTable table, string sFlag)
		{
			int nUserID=this.nGetUserID();
			XmlDocument doc=new XmlDocument();
			string sFunction = "PreConcert";
			doc.Load(Server.MapPath("..\\HouseRent\\HouseRentProcess.xml"));
			// The user's whole node is replaced rather than merged, so earlier staged process
			// items for this user are discarded.
			XmlNode xn=doc.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID+"' and @sFunction='"+sFunction+"']");
			if(xn!=null)
			{
				xn.ParentNode.RemoveChild(xn);
			}
			
			//创建进程管理文件
			XmlElement User=doc.CreateElement("User");
			User.SetAttribute("nUserID",nUserID.ToString());
			User.SetAttribute("sFunction",sFunction);
			XmlElement RentProcess=doc.CreateElement("RentProcess");
			User.AppendChild(RentProcess);
			//创建进程结束
			int intCount = table.Rows.Count ;
			if(intCount > 0)
			{
				for(int i=0;i<intCount;i++)
				{
					XmlElement ClauseXML=doc.CreateElement("ProcessItem");
					ClauseXML.SetAttribute("nCompleteStatus",table.Rows[i]["nCompleteStatus"].ToString());
					ClauseXML.SetAttribute("nContractID",table.Rows[i]["nContractID"].ToString());
					ClauseXML.SetAttribute("sCurrencySystemCode",table.Rows[i]["sCurrencySystemCode"].ToString());
					ClauseXML.SetAttribute("sDescription",table.Rows[i]["sDescription"].ToString());
					ClauseXML.SetAttribute("nExpenseProjectID",table.Rows[i]["nExpenseProjectID"].ToString());
					ClauseXML.SetAttribute("sExpenseProjectName",table.Rows[i]["sExpenseProjectName"].ToString());
					ClauseXML.SetAttribute("dtFinishTime",table.Rows[i]["dtFinishTime"].ToString());
					ClauseXML.SetAttribute("dtFinishTimeLimit",table.Rows[i]["dtFinishTimeLimit"].ToString());
					ClauseXML.SetAttribute("nFundTypeID",table.Rows[i]["nFundTypeID"].ToString());
					ClauseXML.SetAttribute("sItemName",table.Rows[i]["sItemName"].ToString());
					ClauseXML.SetAttribute("dlLateDeratePay",table.Rows[i]["dlLateDeratePay"].ToString());
					ClauseXML.SetAttribute("dlLateFeePayed",table.Rows[i]["dlLateFeePayed"].ToString());
					ClauseXML.SetAttribute("dlLateFeePayLeft",table.Rows[i]["dlLateFeePayLeft"].ToString());
					ClauseXML.SetAttribute("dlLateFeeToPay",table.Rows[i]["dlLateFeeToPay"].ToString());
					ClauseXML.SetAttribute("dlMoneyPayed",table.Rows[i]["dlMoneyPayed"].ToString());
					ClauseXML.SetAttribute("dlMoneyPayLeft",table.Rows[i]["dlMoneyPayLeft"].ToString());
					ClauseXML.SetAttribute("dlMoneyToPay",table.Rows[i]["dlMoneyToPay"].ToString());
					ClauseXML.SetAttribute("sPaymentTypeName",table.Rows[i]["sPaymentTypeName"].ToString());
					ClauseXML.SetAttribute("nPrefixProcess",table.Rows[i]["nPrefixProcess"].ToString());
					ClauseXML.SetAttribute("dlPrincipalDeratePay",table.Rows[i]["dlPrincipalDeratePay"].ToString());
					ClauseXML.SetAttribute("nProcessOrder",table.Rows[i]["nProcessOrder"].ToString());
					ClauseXML.SetAttribute("nProductType",table.Rows[i]["nProductType"].ToString());
					ClauseXML.SetAttribute("nProjectID",this.nGetProjectID().ToString());
					ClauseXML.SetAttribute("sRemark",table.Rows[i]["sRemark"].ToString());
					ClauseXML.SetAttribute("nUserID",this.nGetUserID().ToString());
					
					ClauseXML.SetAttribute("nSystemOperateID",table.Rows[i]["nSystemOperateID"].ToString());
					ClauseXML.SetAttribute("nRentProcessID",table.Rows[i]["nRentProcessID"].ToString());
					
					// Every item gets the same flag. The contract load passes "Init" so staged
					// items can be told apart from ones marked "New" or "Modify".
					ClauseXML.SetAttribute("sOperateFlag",sFlag);
					RentProcess.AppendChild(ClauseXML);
				}
			}
			doc.DocumentElement.AppendChild(User);
			doc.Save(Server.MapPath("..\\HouseRent\\HouseRentProcess.xml"));
		}
		#endregion

		private int WriteRentHouseMes(int nContractID)
		{
			int nUserID=this.nGetUserID();
			string sFunction = "PreConcert";
			XmlDocument doc=new XmlDocument();
			try
			{
                doc.Load(Server.MapPath("..\\HouseRent\\PreConcert.xml"));

				// Replaces this user's node in PreConcert.xml with a fresh one built from what the
				// grids currently show.
				XmlNode xn=doc.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID+"' and @sFunction='"+sFunction+"']");
				if(xn!=null)
				{
					xn.ParentNode.RemoveChild(xn);
				}
				
				//创建进程管理文件
				XmlElement User=doc.CreateElement("User");
				User.SetAttribute("nUserID",nUserID.ToString());
				User.SetAttribute("sFunction",sFunction);
				XmlElement Rent=doc.CreateElement("RentHouse");
				User.AppendChild(Rent);
				// Houses come from dgdHouseMes cells 0 to 4, in grid order: id, building, number,
				// area and rent price.
				for(int ii=0; ii<this.dgdHouseMes.Items.Count;ii++)
				{
					XmlElement ClauseXML=doc.CreateElement("HouseItem");
					ClauseXML.SetAttribute("nHouseID",this.dgdHouseMes.Items[ii].Cells[0].Text);
					ClauseXML.SetAttribute("sBuildingName",this.dgdHouseMes.Items[ii].Cells[1].Text);
					ClauseXML.SetAttribute("sHouseNo",this.dgdHouseMes.Items[ii].Cells[2].Text);
					ClauseXML.SetAttribute("dlBuildArea",this.dgdHouseMes.Items[ii].Cells[3].Text);
					ClauseXML.SetAttribute("dlHouseRentPrice",this.dgdHouseMes.Items[ii].Cells[4].Text);
					Rent.AppendChild(ClauseXML);
				}

				//创建客户管理文件
				XmlElement Customer=doc.CreateElement("Customer");
				User.AppendChild(Customer);
				// Customer entries are also named HouseItem, but sit under Customer. Each carries
				// the contract id, cells 0, 1 and 5 of the customer grid, and a fixed
				// nContractType of "0".
				for(int ii=0; ii<this.dgdH2C.Items.Count;ii++)
				{
					XmlElement ClauseXML=doc.CreateElement("HouseItem");
					ClauseXML.SetAttribute("nContractID",nContractID.ToString());
					ClauseXML.SetAttribute("nCustomerID",this.dgdH2C.Items[ii].Cells[0].Text);
					ClauseXML.SetAttribute("sCustomerName",this.dgdH2C.Items[ii].Cells[1].Text);
					ClauseXML.SetAttribute("nOperatorID",this.dgdH2C.Items[ii].Cells[5].Text);
					ClauseXML.SetAttribute("nContractType","0");
					Customer.AppendChild(ClauseXML);
				}

				//创建进程结束
				doc.DocumentElement.AppendChild(User);
				doc.Save(Server.MapPath("..\\HouseRent\\PreConcert.xml"));

				return 0;

			}
			catch
			{
				return -1;
			}
		}
		#endregion
				
		private void dgdExpense_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Any command from a row of the expense grid just selects that row.
			dgdExpense.SelectedIndex = e.Item.ItemIndex;
		}
				
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Returns to the explorer for the current house list without saving anything.
			Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID="+txtHouseID.Text);
		}

		private void ibtPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}

		private void ibtPayment_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}
	}

}
