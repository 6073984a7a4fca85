/*
 * Runs a multi-step form for reserving, signing or renewing a lease on one or more houses:
 * SysOperateID picks the operation, nContractID an existing contract to load, and nHouseID the
 * houses of a new one. Expense items, process steps, and house and customer rows are staged per
 * user in three XML files under HouseRent. Each user's data sits under a User element keyed by
 * user ID and sFunction 'PreConcert', and the grids are rebound from those files after each
 * change. Page_Load fills files and controls on the first request, handlers move between steps
 * through step(), and SaveContractAndH2C gathers everything for SavePreConcertContract.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using CALDETEC.Common;
using System.Xml;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web
{
	/// <summary>
	/// Code-behind for the page. The inherited members nGetUserID, nGetProjectID, nGetCompanyID and
	/// nGetModuleID supply the user and project context that every XML path and saved record here
	/// depends on.
	/// </summary>
	public class PreConcert : PageBase
	{
		protected System.Web.UI.WebControls.Label lblHouse;
		protected System.Web.UI.WebControls.Panel pnlCustomer;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpen;
		protected System.Web.UI.WebControls.Label lblHouseName;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.CheckBox chkPre;
		protected System.Web.UI.WebControls.TextBox txtPrecedencyID;
		protected System.Web.UI.WebControls.TextBox txtPrecedencyMoney;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RadioButtonList rblCustomerName;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.ImageButton ibtSearch;
		protected System.Web.UI.WebControls.DataGrid dgdCustomer;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.ImageButton ibtCancelSearch;
		protected System.Web.UI.WebControls.Label lblTotalArea;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.DataGrid dgdHouseMes;
		protected System.Web.UI.WebControls.Label lblHouseRentPrice;
		protected System.Web.UI.WebControls.Label lblHouseRentTotalPrice;
		protected System.Web.UI.WebControls.Panel pnlCustomerData;
		protected System.Web.UI.WebControls.DataGrid dgdH2C;
		protected System.Web.UI.WebControls.ImageButton ibtSelectCustomer;
		protected System.Web.UI.WebControls.ImageButton ibtNewCustomer;
		protected System.Web.UI.WebControls.ImageButton ibtRemoveCustomer;
		protected System.Web.UI.WebControls.ImageButton ibtSaveCustomerData;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.Label lblSex;
		protected System.Web.UI.WebControls.DropDownList ddlCustomerSex;
		protected System.Web.UI.WebControls.DropDownList ddlOperator;
		protected System.Web.UI.WebControls.TextBox txtFirstPhone;
		protected System.Web.UI.WebControls.DropDownList ddlCustomerType;
		protected System.Web.UI.WebControls.Panel pnlCompany;
		protected System.Web.UI.WebControls.TextBox txtNameSpell_com;
		protected System.Web.UI.WebControls.TextBox txtIncorporator_com;
		protected System.Web.UI.WebControls.DropDownList ddlIncorporatorNational;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox txtEPostNo;
		protected System.Web.UI.WebControls.TextBox txtAddress;
		protected System.Web.UI.WebControls.TextBox txtBusinessLicenseNo_com;
		protected System.Web.UI.WebControls.TextBox txtMobile_com;
		protected System.Web.UI.WebControls.TextBox txtProcessIndex;
		protected System.Web.UI.WebControls.Panel pnlPersonal;
		protected System.Web.UI.WebControls.TextBox txtNameSpell;
		protected System.Web.UI.WebControls.DropDownList ddlNational;
		/// <summary>
		/// Declared as a plain UserControl and cast to CALDETEC.Web.PublicPage.County wherever
		/// ShowCounty or GetCountyValue is called, so the control placed on the page must be of
		/// that type or the cast throws.
		/// </summary>
		public System.Web.UI.UserControl UCCounty;
		protected System.Web.UI.WebControls.TextBox txtPAddress;
		protected System.Web.UI.WebControls.DropDownList ddlCertificationName;
		protected System.Web.UI.WebControls.TextBox txtIDCode;
		protected System.Web.UI.WebControls.TextBox txtCompanyName;
		protected System.Web.UI.WebControls.TextBox txtMobile;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtPPostNo;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerNext;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.ImageButton ibtContractOpen;
		protected System.Web.UI.WebControls.Panel pnlContractData;
		protected System.Web.UI.HtmlControls.HtmlGenericControl FONT1;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		/// <summary>
		/// Holds the contract being edited, or 0 for a new one. Page_Load, SaveContractAndH2C and
		/// ibtExpenseSave_Click all parse it with int.Parse, so it must stay numeric.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtContractID;
		/// <summary>
		/// Holds one or more house IDs separated by commas, or "0" when none was given. It feeds
		/// the IN condition of GetHouseInformation, the contract's sRentHouseID and the redirect
		/// back to the explorer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		/// <summary>
		/// Customer edit mode: "0" makes SaveCustomerData insert and "1" makes it update.
		/// SaveCustomerData resets it to "1" after every save.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtEditType;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Panel pnlHouseData;
		protected System.Web.UI.WebControls.ImageButton ibtCreateProcessAgain;
		protected System.Web.UI.WebControls.ImageButton ibtContractPrior;
		protected System.Web.UI.WebControls.ImageButton ibtOK;
		protected System.Web.UI.WebControls.Image Image4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.ImageButton Imagebutton9;
		protected System.Web.UI.WebControls.Panel pnlProcessData;
		protected System.Web.UI.WebControls.DataGrid dgdSaleTempProcess;
		protected System.Web.UI.WebControls.ImageButton ibtEditProcess;
		protected System.Web.UI.WebControls.ImageButton ibtPrior;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.Label lblRentBeginDate;
		protected System.Web.UI.WebControls.Label lblTempContractDate;
		protected System.Web.UI.WebControls.Label lblFormalContractDate;
		protected System.Web.UI.WebControls.Label lblFitmentBeginDate;
		protected System.Web.UI.WebControls.Label lblRentEndDate;
		protected System.Web.UI.WebControls.Label lblFitmentFinishDate;
		protected System.Web.UI.WebControls.DataGrid dgdExpense;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.Label Label15;
		protected System.Web.UI.WebControls.Label Label16;
		protected System.Web.UI.WebControls.Label Label18;
		protected System.Web.UI.WebControls.Label lblPaymentDate;
		protected System.Web.UI.WebControls.ImageButton ibtCreateExpense;
		protected System.Web.UI.WebControls.ImageButton ibtModifyExpense;
		protected System.Web.UI.WebControls.ImageButton ibtDelExpense;
		protected System.Web.UI.WebControls.ImageButton ibtExpenseCancle;
		protected System.Web.UI.WebControls.DropDownList ddlExpenseProjectName;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentCycle;
		protected System.Web.UI.WebControls.DropDownList ddlsCurrencyType;
		protected System.Web.UI.WebControls.DropDownList ddlExchangeRateType;
		protected System.Web.UI.WebControls.DropDownList ddlParentProjectID;
		protected System.Web.UI.WebControls.TextBox txtPaymentValue;
		protected System.Web.UI.WebControls.RangeValidator rvMomey;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DIV_Expense;
		protected System.Web.UI.WebControls.ImageButton ibtExpenseSave;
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
		/// <summary>
		/// Either "New" or "Modify"; tells ibtExpenseSave_Click which branch of
		/// WriteHouseRentExpense to run. An empty value makes the save do nothing.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtExpenseOperate;
		protected System.Web.UI.WebControls.TextBox txtExpenseRemark;
		protected System.Web.UI.WebControls.TextBox txtInExchangeRate;
		protected System.Web.UI.WebControls.TextBox txtOtherDec;
		/// <summary>
		/// Keeps the operation code from the query string across postbacks. SaveContractAndH2C
		/// compares it as text with "93", "94", "100" and "101" and treats any other value as an
		/// error.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSysOperate;
		protected System.Web.UI.WebControls.Label Label17;
		protected System.Web.UI.WebControls.Label Label19;
		protected System.Web.UI.WebControls.Label lblContract;
		protected System.Web.UI.WebControls.Label Label20;
		protected System.Web.UI.WebControls.Label Label21;
		protected System.Web.UI.WebControls.Label lblTempContract;
		protected System.Web.UI.WebControls.Label lblRegisterTime;
		protected System.Web.UI.WebControls.Label lblRegisterTime_com;
		protected System.Web.UI.WebControls.ImageButton ibtProcessSave;
		/// <summary>
		/// Keeps the ID read from the row chosen in ibtEditProcess_Click until ibtProcessSave_Click
		/// uses it to find the matching ProcessItem.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnRentProcessID;
		protected System.Web.UI.WebControls.DropDownList ddlRegisteredAddress;
		protected System.Web.UI.WebControls.DropDownList ddlRegisteredAddress_Com;
		/// <summary>
		/// Loaded from the contract's nOldContractID and parsed back with int.Parse in
		/// SaveContractAndH2C, so it must hold an integer when the contract is saved.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtOldContractID;
		/// <summary>
		/// Static, so one lock object is shared by every request in the application.
		/// InitHouseRentExpense, WriteHouseRentExpense and ibtDelExpense_Click hold it across load,
		/// change and save of HouseRentExpense.xml. The methods that only read the file hold it
		/// just for the load.
		/// </summary>
		private static readonly object expenseFileLock = new object();
		/// <summary>
		/// Carries the SetValue(...) calls that GetCustomerInfo builds for dropdowns whose
		/// selection is applied in the browser. It is cleared when the customer search opens.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtScript;
		/// <summary>
		/// These text boxes keep a short-date copy of each posted calendar value, written by
		/// LoadDateTime. SaveContractAndH2C falls back to them when the posted calendar field is
		/// missing or does not parse.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtRentBeginDate;
		protected System.Web.UI.WebControls.TextBox txtRentEndDate;
		protected System.Web.UI.WebControls.TextBox txtTempContractDate;
		protected System.Web.UI.WebControls.TextBox txtFitmentBeginDate;
		protected System.Web.UI.WebControls.TextBox txtFitmentFinishDate;
		protected System.Web.UI.WebControls.TextBox txtFormalContractDate;

	
		/// <summary>
		/// LoadDateTime runs before the IsPostBack test, so every request, postbacks included,
		/// re-renders the calendar scripts from the posted dates. Everything else runs only on the
		/// first request: fill the fixed dropdowns, decide from SysOperateID and nContractID
		/// whether to load a stored contract or start a new one, check that a house ID exists, bind
		/// operators and house data, and open at step 1.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			int nSysOperateID = 0;
			int nContractID = 0;

	
			LoadDateTime();
			if(!IsPostBack)
			{
				// These dropdowns start with a single item each. The customer's stored choice is
				// applied through SetValue calls placed in txtScript by GetCustomerInfo, and
				// SaveCustomerData reads the chosen values from Request.Params rather than from
				// these controls.
				ddlIncorporatorNational.Items.Add(new ListItem("中国","100"));
				ddlNational.Items.Add(new ListItem("中国","100"));
				ddlCertificationName.Items.Add(new ListItem("- -","0"));
				((CALDETEC.Web.PublicPage.County)UCCounty).ShowCounty("0","UCCounty_",true);
				this.ibtProcessSave.Visible = false;
				// Fills both registered-address dropdowns before any customer is loaded, because
				// GetCustomerInfo selects in them by value.
				ListAllProject();

				//初始化
				//-------------------------------------------------------
				if (Request.Params["SysOperateID"]!=null && Request.Params["SysOperateID"].ToString()!="0")
				{
					// A SysOperateID that is not a number makes int.Parse throw. A missing value
					// or "0" goes to the redirect in the else branch instead.
					nSysOperateID = int.Parse(Request.Params["SysOperateID"].ToString());
					this.txtSysOperate.Text = nSysOperateID.ToString();
					//取当前合同ID
					if (Request.Params["nContractID"] != null)
					{
						// As with SysOperateID, a non-numeric nContractID makes int.Parse throw; a
						// missing one counts as 0, which is treated as a new contract.
						nContractID = int.Parse(Request.Params["nContractID"].ToString());
					}
					else
					{
						nContractID = 0;
					}
					if (nContractID != 0)
					{
						// Removes the user's whole expense node and appends an empty one. Nothing
						// staged earlier survives; GetExpenseList then refills the node from the
						// database for codes 93, 94 and 100.
						InitHouseRentExpense("Yes");
						this.txtContractID.Text = nContractID.ToString();
						// Codes 93, 94 and 100 all load the stored contract. InitContract passes
						// the code on so GetContracteInfo can show or hide the formal-contract
						// number and date fields.
						if (nSysOperateID == 93)
						{
							InitContract(nContractID, nSysOperateID);
						}
						else if (nSysOperateID == 94)  //签定正式合同
						{
							InitContract(nContractID, nSysOperateID);
						}
						else if (nSysOperateID == 100)  //续租
						{
							InitContract(nContractID, nSysOperateID);
						}
						else if (nSysOperateID == 101)  //预定
						{
							// For 101 the stored contract is not read. The expense node just
							// emptied above stays empty, house IDs come from the query string, and
							// all calendars start at today.
							InitHouseRentExpense("No");
							LoadHouseID();
							this.lblContract.Visible = false;
							this.txtFormalContractNo.Visible = false; 
							Label21.Visible = false; 
							Label20.Visible = false;
							Label17.Visible = true;
							RentEndDate(System.DateTime.Now, nSysOperateID);
						}
					}
					else  //新增
					{
						// New contract: "No" keeps any expense items already staged in the file
						// for this user and re-marks them "New". Items flagged "Delete" are
						// dropped, so the survivors show as fresh items of this contract.
						InitHouseRentExpense("No");
						LoadHouseID();
						this.lblContract.Visible = false;
						this.txtFormalContractNo.Visible = false; 
						Label21.Visible = false; 
						Label20.Visible = false;
						Label17.Visible = true;
						RentEndDate(System.DateTime.Now, nSysOperateID);
					}

					
				}
				else  //无操作方式==》重定向---------------------------------
				{
					// Response.Redirect with a single argument ends the response, so none of the
					// later steps run when the operation code is missing or "0".
					Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID=0");
				}
				//取HouseID---------------------------------------------------
				if (this.txtHouseID.Text == "0")
				{
					// txtHouseID is "0" when LoadHouseID rejected the query value. Without a
					// house, the page goes back to the explorer instead of showing an empty house
					// list.
					Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID=0");
				}

				//取优先购买权ID
				if (Request.Params["nPrecedencyContractID"] !=null)
				{
					// Copied as text without checks.
					this.txtPrecedencyID.Text = Request.Params["nPrecedencyContractID"].ToString();
				}
				
				//控制显示按钮
				int nUserID = this.nGetUserID();
				// The button that regenerates the process list is offered only for a new contract
				// (ID 0). An existing contract shows the process loaded by GetRentProcessList.
				this.ibtCreateProcessAgain.Visible = ( int.Parse(this.txtContractID.Text) == 0);
				this.ibtDelExpense.Visible = true;
				// Adds a browser confirm dialog; returning false from it cancels the postback, so
				// ibtDelExpense_Click only runs after the user agrees.
				this.ibtDelExpense.Attributes["OnClick"] = "javascript:return confirm('确认删除？')";
				// The expense input panel stays hidden until ibtCreateExpense_Click or
				// ibtModifyExpense_Click opens it.
				this.DIV_Expense.Visible = false;  //设置费用项目数据输入界面不可见

				//绑定经办人对象
				ddlOperatorBind(this.nGetProjectID());

				//显示房屋基本信息
				GetHouseInformation(this.txtHouseID.Text);

				//初始化状态
				step(1); //第一步：选择客户
				// step(1) does not set dgdExpense, so the expense grid is made visible explicitly
				// here.
				dgdExpense.Visible = true;
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches every event handler, Load included, before base.OnInit
		/// runs. CALDETEC_PageInit is then called with this page.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// Runs after base.OnInit, so it sees a page whose handlers are already wired.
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
			this.ibtSelectCustomer.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSelectCustomer_Click);
			this.ibtNewCustomer.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNewCustomer_Click);
			this.ibtRemoveCustomer.Click += new System.Web.UI.ImageClickEventHandler(this.ibtRemoveCustomer_Click);
			this.ibtSaveCustomerData.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSaveCustomerData_Click);
			this.ddlCustomerType.SelectedIndexChanged += new System.EventHandler(this.ddlCustomerType_SelectedIndexChanged);
			this.ibtCustomerNext.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerNext_Click);
			this.ibtContractOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtContractOpen_Click);
			this.dgdExpense.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgdExpense_ItemCommand);
			this.ibtCreateExpense.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCreateExpense_Click);
			this.ibtModifyExpense.Click += new System.Web.UI.ImageClickEventHandler(this.ibtModifyExpense_Click);
			this.ibtDelExpense.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelExpense_Click);
			this.ibtCreateProcessAgain.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCreateProcessAgain_Click);
			this.ibtContractPrior.Click += new System.Web.UI.ImageClickEventHandler(this.ibtContractPrior_Click);
			this.ibtOK.Click += new System.Web.UI.ImageClickEventHandler(this.ibtOK_Click);
			this.Imagebutton9.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton9_Click);
			this.dgdSaleTempProcess.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgdSaleTempProcess_ItemCommand);
			this.ibtEditProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtEditProcess_Click);
			this.ibtProcessSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtProcessSave_Click);
			this.ibtPrior.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrior_Click);
			this.ibtSaveContract.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSaveContract_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.ibtPrint.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrint_Click);
			this.ibtPayment.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPayment_Click);
			this.ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearch_Click);
			this.dgdCustomer.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdCustomer_PageIndexChanged);
			this.dgdCustomer.SelectedIndexChanged += new System.EventHandler(this.dgdCustomer_SelectedIndexChanged);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.ibtCancelSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancelSearch_Click);
			this.ibtExpenseSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtExpenseSave_Click);
			this.ibtExpenseCancle.Click += new System.Web.UI.ImageClickEventHandler(this.ibtExpenseCancle_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//*********************************************************************
		//方法名:RentEndDate
		//功能:合同签定、续租、预定开始时间初始化
		//参数:BindDate,系统时间;nSysOperateID,续租、预定开始时间
		//返回值:无返回值
		//*********************************************************************
		public void RentEndDate(System.DateTime BindDate, int nSysOperateID)
		{
			//lblRegisterTime
			this.lblRegisterTime.Visible = true;
			// Writes one inline script per calendar label, each creating an rlCtrl object named
			// after the label and set to BindDate's year, month and day; a date on day 1 of month
			// 3 of year Y becomes rlCtrl('lblRentBeginDate',Y,3,1). LoadDateTime and
			// SaveContractAndH2C read the chosen date back from a posted field named "txt" plus
			// the label ID. Despite the method's name, all seven calendars are reset, not only the
			// end date.
			lblRegisterTime.Text = "<SCRIPT language=javascript>var lblRegisterTime=new rlCtrl('lblRegisterTime',"
				+BindDate.Year+","+BindDate.Month+","+BindDate.Day+");</SCRIPT>";

			//lblRegisterTime_com
			this.lblRegisterTime_com.Visible = true;
			lblRegisterTime_com.Text = "<SCRIPT language=javascript>var lblRegisterTime_com=new rlCtrl('lblRegisterTime_com',"
				+BindDate.Year+","+BindDate.Month+","+BindDate.Day+");</SCRIPT>";

			//lblRentBeginDate
			this.lblRentBeginDate.Visible = true;
			lblRentBeginDate.Text = "<SCRIPT language=javascript>var lblRentBeginDate=new rlCtrl('lblRentBeginDate',"
				+BindDate.Year+","+BindDate.Month+","+BindDate.Day+");</SCRIPT>";

			//lblRentEndDate
			this.lblRentEndDate.Visible = true;
			lblRentEndDate.Text = "<SCRIPT language=javascript>var lblRentEndDate=new rlCtrl('lblRentEndDate',"
				+BindDate.Year+","+BindDate.Month+","+BindDate.Day+");</SCRIPT>";

			//lblTempContractDate
			this.lblTempContractDate.Visible = true;
			lblTempContractDate.Text = "<SCRIPT language=javascript>var lblTempContractDate=new rlCtrl('lblTempContractDate',"
				+BindDate.Year+","+BindDate.Month+","+BindDate.Day+");</SCRIPT>";

			//lblFormalContractDate
			if (nSysOperateID == 94 || nSysOperateID == 100) //正式合同：包含正式合同签订日期和合同中的租赁期限开始时间
			{
				// Codes 94 and 100 show the formal-contract calendar.
				this.lblFormalContractDate.Visible = true;
				lblFormalContractDate.Text = "<SCRIPT language=javascript>var lblFormalContractDate=new rlCtrl('lblFormalContractDate',"
					+BindDate.Year+","+BindDate.Month+","+BindDate.Day+");</SCRIPT>";
			}
			else
			{
				// For every other code the formal-contract calendar is hidden and its script
				// cleared. SaveContractAndH2C then falls back to txtFormalContractDate for that
				// date.
				this.lblFormalContractDate.Visible = false;
				lblFormalContractDate.Text = "";
			}

			//lblFitmentBeginDate
			this.lblFitmentBeginDate.Visible = true;
			lblFitmentBeginDate.Text = "<SCRIPT language=javascript>var lblFitmentBeginDate=new rlCtrl('lblFitmentBeginDate',"
				+BindDate.Year+","+BindDate.Month+","+BindDate.Day+");</SCRIPT>";

			//lblFitmentFinishDate
			this.lblFitmentFinishDate.Visible = true;
			lblFitmentFinishDate.Text = "<SCRIPT language=javascript>var lblFitmentFinishDate=new rlCtrl('lblFitmentFinishDate',"
				+BindDate.Year+","+BindDate.Month+","+BindDate.Day+");</SCRIPT>";
		}

		//*********************************************************************
		//方法名:LoadDateTime
		//功能:初始化日期
		//参数:无
		//返回值:无返回值
		//*********************************************************************
		private void LoadDateTime()
		{
			// Each branch replaces BindDateTime with a posted value, so the initial value of now
			// is never rendered here. For each of six calendars, a posted value that exists and
			// passes CheckData.IfStrtoDateTime is rendered back into the label script and copied
			// to the matching text box in short-date form. A missing or unparsable value leaves
			// both the label and the text box untouched.
			System.DateTime BindDateTime = System.DateTime.Now;
			CheckData check = new CheckData();

			if (Request.Params["txtlblRentBeginDate"]!=null && check.IfStrtoDateTime(Request.Params["txtlblRentBeginDate"]))
			{
				BindDateTime = System.DateTime.Parse(Request.Params["txtlblRentBeginDate"]);
			
				lblRentBeginDate.Text = "<SCRIPT language=javascript>var lblRentBeginDate=new rlCtrl('lblRentBeginDate',"
					+BindDateTime.Year+","+BindDateTime.Month+","+BindDateTime.Day+");</SCRIPT>";
				// The short-date copy is what SaveContractAndH2C falls back to on a later postback
				// if this calendar's posted field is absent.
				this.txtRentBeginDate.Text = BindDateTime.ToShortDateString();
			}

			if (Request.Params["txtlblRentEndDate"]!=null && check.IfStrtoDateTime(Request.Params["txtlblRentEndDate"]))
			{
				BindDateTime = System.DateTime.Parse(Request.Params["txtlblRentEndDate"]);
			
				lblRentEndDate.Text = "<SCRIPT language=javascript>var lblRentEndDate=new rlCtrl('lblRentEndDate',"
					+BindDateTime.Year+","+BindDateTime.Month+","+BindDateTime.Day+");</SCRIPT>";
				this.txtRentEndDate.Text = BindDateTime.ToShortDateString();
			}

			if (Request.Params["txtlblTempContractDate"]!=null && check.IfStrtoDateTime(Request.Params["txtlblTempContractDate"]))
			{
				BindDateTime = System.DateTime.Parse(Request.Params["txtlblTempContractDate"]);
			
				lblTempContractDate.Text = "<SCRIPT language=javascript>var lblTempContractDate=new rlCtrl('lblTempContractDate',"
					+BindDateTime.Year+","+BindDateTime.Month+","+BindDateTime.Day+");</SCRIPT>";
				this.txtTempContractDate.Text = BindDateTime.ToShortDateString();
			}

			if (Request.Params["txtlblFormalContractDate"]!=null && check.IfStrtoDateTime(Request.Params["txtlblFormalContractDate"]))
			{
				BindDateTime = System.DateTime.Parse(Request.Params["txtlblFormalContractDate"]);
			
				lblFormalContractDate.Text = "<SCRIPT language=javascript>var lblFormalContractDate=new rlCtrl('lblFormalContractDate',"
					+BindDateTime.Year+","+BindDateTime.Month+","+BindDateTime.Day+");</SCRIPT>";
				this.txtFormalContractDate.Text = BindDateTime.ToShortDateString();
			}

			if (Request.Params["txtlblFitmentBeginDate"]!=null && check.IfStrtoDateTime(Request.Params["txtlblFitmentBeginDate"]))
			{
				BindDateTime = System.DateTime.Parse(Request.Params["txtlblFitmentBeginDate"]);
			
				lblFitmentBeginDate.Text = "<SCRIPT language=javascript>var lblFitmentBeginDate=new rlCtrl('lblFitmentBeginDate',"
					+BindDateTime.Year+","+BindDateTime.Month+","+BindDateTime.Day+");</SCRIPT>";
				this.txtFitmentBeginDate.Text = BindDateTime.ToShortDateString();
			}


			if (Request.Params["txtlblFitmentFinishDate"]!=null && check.IfStrtoDateTime(Request.Params["txtlblFitmentFinishDate"]))
			{
				BindDateTime = System.DateTime.Parse(Request.Params["txtlblFitmentFinishDate"]);
			
				lblFitmentFinishDate.Text = "<SCRIPT language=javascript>var lblFitmentFinishDate=new rlCtrl('lblFitmentFinishDate',"
					+BindDateTime.Year+","+BindDateTime.Month+","+BindDateTime.Day+");</SCRIPT>";
				this.txtFitmentFinishDate.Text = BindDateTime.ToShortDateString();
			}
		}

		//*********************************************************************
		//方法名:LoadHouseID
		//功能:初始化房屋ID
		//参数:无
		//返回值:无返回值
		//*********************************************************************
		private void LoadHouseID()
		{
			//取HouseID
			if (Request.Params["nHouseID"]!=null && Request.Params["nHouseID"].Trim()!=""
				&& System.Text.RegularExpressions.Regex.IsMatch(Request.Params["nHouseID"], "^[0-9]+(,[0-9]+)*$"))
			{
				// The pattern admits only digit groups separated by single commas, such as "12" or
				// "12,15,20". That is the form GetHouseInformation places inside its " in (...)"
				// condition. Missing, blank or other values leave "0", which Page_Load treats as
				// no house.
				this.txtHouseID.Text = Request.Params["nHouseID"].ToString();
			}
			else
			{
				this.txtHouseID.Text = "0";
			}
		}

		//*********************************************************************
		//方法名:GetContractExtendsHouse
		//功能:取某合同对应的房屋信息
		//参数:nContractID
		//返回值:无返回值
		//*********************************************************************
		private void GetContractExtendsHouse(int nContractID)
		{
			//调用账房屋延伸类-----------------------------------------
			string[] strColumn=new string[1];
			// Reads the contract's house links and joins their nHouseID values with commas into
			// txtHouseID. For example, rows for houses 12 and 15 give "12,15" once the trailing
			// comma is removed. With no rows, the text box keeps whatever it held.
			string[] strField=new string[1];
			string[] strCondition=new string[1];
			strColumn[0]="*";
			strField[0]="nContractID";
			strCondition[0]="='"+Convert.ToString(nContractID)+"'";
			HouseRentContractHouseExtendsDB tb = new HouseRentContractHouseExtendsDB();
			HouseRentContractHouseExtendsDetail[] houses = tb.GetHouseRentContractHouseExtendsInfo(strColumn,strField,strCondition);
			
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(houses, typeof(HouseRentContractHouseExtendsDetail));

			string Id = "";
			if (dt != null && dt.Rows.Count > 0)
			{
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					Id = Id + dt.Rows[i]["nHouseID"].ToString() + ",";
				}

				if ((Id!=null) && (Id!=""))
				{
					// Drops the trailing comma that the loop adds after every ID.
					Id = Id.Remove(Id.Length - 1, 1);
					this.txtHouseID.Text = Id;
				}
				else
				{
					this.txtHouseID.Text = "0";
				}
			}
		}

		//*********************************************************************
		//方法名:InitContract
		//功能:取选中合同的基本信息
		//参数:nContractID:合同ID
		//返回值:返回初始化结果
		//*********************************************************************
		private void InitContract(int nContractID,int nSysOperateID) 
		{
			// A negative ID shows an alert and loads nothing. Otherwise the order matters: houses
			// come first so txtHouseID is set before Page_Load checks it. Customers come next,
			// which also loads the first customer into the form, then the contract fields and
			// calendars. The expense and process lists come last, appended to the nodes that
			// InitHouseRentExpense("Yes") and WriteHouseRentProcess prepare.
			if (nContractID <0) 
			{
				Response.Write("<script language = 'javascript'>alert('生成进程失败,请稍后再进行认购！');</script>");
				return ;
			}
			else
			{
				GetContractExtendsHouse(nContractID) ; //取合同对应的房屋信息
				GetCustomer( nContractID);  //取合同对应的客户信息
				GetContracteInfo(nContractID, nSysOperateID);  //取合同的基本信息

				//修改模式---取费用信息进行显示
				GetExpenseList(nContractID);
				//取销售进程信息进行显示
				GetRentProcessList(nContractID);
			}
		}

		//*********************************************************************
		//方法名:GetExpenseList
		//功能:取某合同的费用项目列表
		//参数:nContractID:合同ID
		//返回值:返回初始化结果
		//*********************************************************************
		private void GetExpenseList(int nContractID)
		{
			//调用账房屋延伸类-----------------------------------------
			string[] strColumn=new string[1];
			// Copies each stored expense of the contract into the user's node of
			// HouseRentExpense.xml with the flag "Init". Row i of the converted table is paired
			// with element i of the array: the row supplies only the ID, and every other attribute
			// comes from the detail object. Nothing is written when the contract has no expenses.
			string[] strField=new string[1];
			string[] strCondition=new string[1];
			strColumn[0]="*";
			strField[0]="nContractID";
			strCondition[0]="='"+Convert.ToString(nContractID)+"'";
			HouseRentExpenseDB tb = new HouseRentExpenseDB();
			HouseRentExpenseDetail[] aExpense = tb.GetHouseRentExpenseInfo(strColumn,strField,strCondition);

			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(aExpense, typeof(HouseRentExpenseDetail));
			if (dt != null && dt.Rows.Count > 0)
			{
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					WriteHouseRentExpense("Init", nContractID, int.Parse(dt.Rows[i]["nRentExpenseID"].ToString()), aExpense[i]);
				}
			}
		}

		//*********************************************************************
		//方法名:GetRentProcessList
		//功能:取某合同的销售进程列表
		//参数:nContractID
		//返回值:返回初始化结果
		//*********************************************************************
		private void GetRentProcessList(int nContractID)
		{
			//调用账房屋延伸类-----------------------------------------
			string[] strColumn=new string[1];
			// Stages the contract's process rows with the flag "Init", which keeps their stored
			// dtFinishTimeLimit, and binds them to dgdSaleTempProcess. With no rows, the process
			// XML and the grid are left as they were.
			string[] strField=new string[1];
			string[] strCondition=new string[1];
			strColumn[0]="*";
			strField[0]="nContractID";
			strCondition[0]="='"+Convert.ToString(nContractID)+"'";
			HouseRentProcessDB tb = new HouseRentProcessDB();
			HouseRentProcessDetail[] processes = tb.GetHouseRentProcessInfo(strColumn, strField, strCondition);
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(processes, typeof(HouseRentProcessDetail));
			
			if (dt != null && dt.Rows.Count > 0)
			{
				WriteHouseRentProcess(dt,"Init");
				DisplayHouseRentProcess();
			}
		}

		//*********************************************************************
		//方法名:GetCustomer
		//功能:取某合同的客户信息
		//参数:nContractID:合同ID
		//返回值:返回初始化结果
		//*********************************************************************
		private void GetCustomer(int nContractID)
		{
			//调用账房屋延伸类-----------------------------------------
			string[] strColumn=new string[1];
			// Adds each linked customer to dgdH2C one at a time through DisplaySelectCustomerName,
			// which rebuilds the grid from its current rows plus the new one. After the loop, all
			// linked customers are listed and the form shows the selected one, the first row.
			string[] strField=new string[1];
			string[] strCondition=new string[1];
			strColumn[0]="*";
			strField[0]="nContractID";
			strCondition[0]="='"+Convert.ToString(nContractID)+"'";
			HouseRentContractCustomerExtendsDB tb = new HouseRentContractCustomerExtendsDB();
			HouseRentContractCustomerExtendsDetail[] customers = tb.GetHouseRentContractCustomerExtendsInfo(strColumn,strField,strCondition);

			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(customers, typeof(HouseRentContractCustomerExtendsDetail));
			if (dt != null && dt.Rows.Count > 0)
			{
				int nCustomerID = 0;
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					nCustomerID = int.Parse(dt.Rows[i]["nCustomerID"].ToString());
					DisplaySelectCustomerName(nCustomerID);
				}

				//设置页面属性
				this.pnlContractData.Visible = true; //设定合同基本信息可见
				this.dgdExpense.Visible = true;
				this.pnlCustomer.Visible = false;
				this.pnlCustomerData.Visible = true;//1-a
				// step(1) runs last, so its panel settings are the ones that stand over those set
				// just above.
				step(1);
			}
		}

		//*********************************************************************
		//方法名:GetContracteInfo
		//功能:初始化合同基本信息
		//参数:nContractID,nSysOperateID
		//返回值:无返回值
		//*********************************************************************
		private void GetContracteInfo(int nContractID, int nSysOperateID)
		{
			// Codes 94 and 100 show the formal contract number and date fields and hide the
			// temporary-contract date caption; other codes do the reverse. RentEndDate then puts
			// every calendar on today. When the contract row is found, each calendar is
			// overwritten with its stored date, and only the first row is used.
			if (nSysOperateID == 94 || nSysOperateID == 100)
			{
				//控制签定正式合同、续租方式下的项目不可见
				lblContract.Visible = true;
				this.txtFormalContractNo.Visible = true;  //正式合同编号-续租编号
				Label21.Visible = true; 
				Label20.Visible = true;

				//合同签定合同日期
				lblFormalContractDate.Visible = true; //合同签订日期-续租时间

				Label17.Visible = false;   //临时合同签定时间
			}
			else
			{
				//控制签定临时协议方式下的项目不可见
				lblContract.Visible = false;
				this.txtFormalContractNo.Visible = false; 
				Label21.Visible = false; 
				Label20.Visible = false;
				Label17.Visible = true;
			}

			//租赁期限
			this.RentEndDate(System.DateTime.Now, nSysOperateID);

			//取合同对应的基本信息
			//调用账--------------------------------------------------------
			string[] strColumn=new string[1];
			string[] strField=new string[1];
			string[] strCondition=new string[1];
			strColumn[0]="*";
			strField[0]="nContractID";
			strCondition[0]="='"+Convert.ToString(nContractID)+"'";
			HouseRentContractDB tb = new HouseRentContractDB();
			HouseRentContractDetail[] contracts = tb.GetHouseRentContractInfo(strColumn,strField,strCondition);
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(contracts, typeof(HouseRentContractDetail));
			if (dt != null && dt.Rows.Count > 0)
			{
				//name、code、临时合同编号、汇率、使用
				this.txtTempContractNo.Text = dt.Rows[0]["nTempContractNo"].ToString();
				this.txtInExchangeRate.Text = dt.Rows[0]["dlInExchangeRate"].ToString();
				this.txtRentCourse.Text = dt.Rows[0]["sRentCourse"].ToString();

				//正式合同编号、不可租赁使用情况
				this.txtFormalContractNo.Text = dt.Rows[0]["nFormalContractNo"].ToString();
				this.txtNoRentCourse.Text = dt.Rows[0]["sNoRentCourse"].ToString();

				//临时全过程
				this.txtMobilePlace.Text = dt.Rows[0]["sMobilePlace"].ToString();
				this.txtTelephoneDec.Text = dt.Rows[0]["sTelephoneDec"].ToString();
				this.txtAdvertisementplaceDec.Text = dt.Rows[0]["sAdvertisementplaceDec"].ToString();
				this.txtOtherDec.Text = dt.Rows[0]["sOtherDec"].ToString();
				this.txtBreachContractDec.Text = dt.Rows[0]["sBreachContractDec"].ToString();

				//备注
				this.txtRemark.Text = dt.Rows[0]["sRemark"].ToString();

				//原合同ID
				this.txtOldContractID.Text = dt.Rows[0]["nOldContractID"].ToString();

				//日期控件赋值
				//修改开始时间
				this.lblRentBeginDate.Visible = true;
				System.DateTime Date1 = System.DateTime.Parse(dt.Rows[0]["dtRentBeginDate"].ToString());
				lblRentBeginDate.Text = "<SCRIPT language=javascript>var lblRentBeginDate=new rlCtrl('lblRentBeginDate',"
					+Date1.Year+","+Date1.Month+","+Date1.Day+");</SCRIPT>";

				//修改结束时间
				this.lblRentEndDate.Visible = true;
				System.DateTime Date2 = System.DateTime.Parse(dt.Rows[0]["dtRentEndDate"].ToString());
				lblRentEndDate.Text = "<SCRIPT language=javascript>var lblRentEndDate=new rlCtrl('lblRentEndDate',"
					+Date2.Year+","+Date2.Month+","+Date2.Day+");</SCRIPT>";

				//临时合同拟定时间
				this.lblTempContractDate.Visible = true;
				System.DateTime Date3 = System.DateTime.Parse(dt.Rows[0]["dtTempContractDate"].ToString());
				lblTempContractDate.Text = "<SCRIPT language=javascript>var lblTempContractDate=new rlCtrl('lblTempContractDate',"
					+Date3.Year+","+Date3.Month+","+Date3.Day+");</SCRIPT>";

				//正式合同签定时间
				if (nSysOperateID == 94 || nSysOperateID == 100) //正式合同：包含正式合同签订日期和合同中的租赁期限开始时间
				{
					this.lblFormalContractDate.Visible = true;
					System.DateTime Date4 = System.DateTime.Parse(dt.Rows[0]["dtFormalContractDate"].ToString());
					// A formal-contract date more than five years before now is shown as today
					// instead. For example, a stored date six years back opens the calendar on the
					// current day.
					if (Date4 < System.DateTime.Now.AddYears(-5))
					{
						Date4 = System.DateTime.Now;
					}

					lblFormalContractDate.Text = "<SCRIPT language=javascript>var lblFormalContractDate=new rlCtrl('lblFormalContractDate',"
						+Date4.Year+","+Date4.Month+","+Date4.Day+");</SCRIPT>";
				}
				else
				{
					this.lblFormalContractDate.Visible = false;
					// For codes 93 and 101 the stored formal date is still written into the label
					// script, but the label stays hidden.
					System.DateTime Date4 = System.DateTime.Parse(dt.Rows[0]["dtFormalContractDate"].ToString());
					lblFormalContractDate.Text = "<SCRIPT language=javascript>var lblFormalContractDate=new rlCtrl('lblFormalContractDate',"
						+Date4.Year+","+Date4.Month+","+Date4.Day+");</SCRIPT>";
				}

				//装修开始时间
				this.lblFitmentBeginDate.Visible = true;
				System.DateTime Date5 = System.DateTime.Parse(dt.Rows[0]["dtFitmentBeginDate"].ToString());
				lblFitmentBeginDate.Text = "<SCRIPT language=javascript>var lblFitmentBeginDate=new rlCtrl('lblFitmentBeginDate',"
					+Date5.Year+","+Date5.Month+","+Date5.Day+");</SCRIPT>";
		
				//装修结束时间
				this.lblFitmentFinishDate.Visible = true;
				System.DateTime Date6 = System.DateTime.Parse(dt.Rows[0]["dtFitmentFinishDate"].ToString());
				lblFitmentFinishDate.Text = "<SCRIPT language=javascript>var lblFitmentFinishDate=new rlCtrl('lblFitmentFinishDate',"
					+Date6.Year+","+Date6.Month+","+Date6.Day+");</SCRIPT>";
			}
		}

		//*********************************************************************
		//方法名:GetHouseInformation
		//功能:取房屋基本信息：面积
		//参数:nHouseID
		//返回值:返回初始化结果
		//*********************************************************************
		private int GetHouseInformation(string sHouseID)
		{
			// Loads every house in the comma list, binds them to dgdHouseMes and fills the labels.
			// Total area is the sum of dlBuildArea, total rent is the sum of price times area, and
			// unit price is total rent divided by total area. For example, 100 m² at 50 and 50 m²
			// at 80 give 150 m², a total of 9000 and a unit price of 60.00. The currency shown is
			// that of the first house.
			int nMark = 0;
			
			//取基本信息
			HousesDB houses = new HousesDB();
			// sHouseID is placed directly inside " in (...)". It must therefore be the
			// digit-and-comma form that LoadHouseID checks or that GetContractExtendsHouse builds.
			HousesDetail[] nHouses = houses.GetHousesInfo("*", "nHouseID", " in (" + sHouseID + ")");
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(nHouses, typeof(HousesDetail));

			int nHouseCount = dt.Rows.Count;
			if (dt != null && dt.Rows.Count > 0)
			{
				this.dgdHouseMes.DataSource = dt;
				this.dgdHouseMes.DataBind();
				
				//计算总面积、租售价、租总价、阁楼
				int i;
				decimal nTotalArea = 0;
				decimal nTotalAmount = 0;
				decimal Area1 =0;
				for (i = 0; i < nHouseCount; i++)
				{
					nTotalArea = nTotalArea + decimal.Parse(dt.Rows[i]["dlBuildArea"].ToString());
					nTotalAmount = nTotalAmount + (decimal.Parse(dt.Rows[i]["dlHouseRentPrice"].ToString()) * decimal.Parse(dt.Rows[i]["dlBuildArea"].ToString()));
				}

				if (nTotalArea == 0) //面积为0
				{
					// Returns -1 before any label is written when every house has zero area, which
					// also avoids dividing by zero below. Otherwise the method returns 0.
					return -1;
				}

				Area1=0;
				if (nHouseCount > 0)
				{
					// decimal.Round uses banker's rounding by default, so a midpoint such as 2.345
					// becomes 2.34.
					Area1 = decimal.Round(nTotalAmount / nTotalArea,2);
				}

				//显示总面积、租售价、租总价、
				this.lblTotalArea.Text = nTotalArea.ToString() + "  平方米";
				this.lblHouseRentPrice.Text = System.Convert.ToString(Area1) + "  " + dt.Rows[0]["sRentCurrencyType"].ToString() + "/月/平米";
				this.lblHouseRentTotalPrice.Text = System.Convert.ToString(nTotalAmount) + "  " + dt.Rows[0]["sRentCurrencyType"].ToString() + "/月";
			}		
			return nMark;
		}

		//*********************************************************************
		//方法名:ddlOperatorBind
		//功能:绑定物业顾问
		//参数:nProjectID
		//返回值:无返回值
		//*********************************************************************
		private int ddlOperatorBind(int nProjectID)
		{
			//物业顾问
			string[] strReturn=new string[2];
			// Binds the operator dropdown to users matching the project and a fixed nSystemRole
			// condition, then selects the first. When no user matches, the dropdown is left
			// unbound. Always returns 0.
			string[] strField=new string[2];
			string[] strCondition=new string[2];
			strReturn[0]="nUserID";
			strReturn[1]="sUserName";
			strField[0]="nProjectID";
			strField[1]="nSystemRole";
			strCondition[0]="="+nProjectID.ToString();
			strCondition[1]="=1";//闵行基于SaleSource不适用
			Role2UserDB roleObj = new Role2UserDB();
			UserAndRoleDetail[] users = roleObj.rGetUserRole(strReturn, strField, strCondition);
			DataTable table = new DataTable();
			if (users != null && users.Length > 0)
			{				
				table = ArraryToDataTable.rConvertArraryToDataTable(users, users.GetType().GetElementType());
				this.ddlOperator.DataSource = table;
				this.ddlOperator.DataBind();
				this.ddlOperator.SelectedIndex = 0;
			}
			return 0;
		}

		//*********************************************************************
		//方法名:ListAllProject
		//功能:列出所有项目,以便选择注册地址
		//参数:无
		//返回值:无
		//*********************************************************************
		private void ListAllProject()
		{
			// Binds both registered-address dropdowns to one project table, with nProjectID as
			// value and sProjectName as text.
			RealtyProjectsDB projectObj=new RealtyProjectsDB();
			RealtyProjectsDetail[] projects = projectObj.rGetAllProjectInfo();
			this.ddlRegisteredAddress.DataValueField = "nProjectID";
			this.ddlRegisteredAddress.DataTextField = "sProjectName";
			this.ddlRegisteredAddress_Com.DataValueField = "nProjectID";
			this.ddlRegisteredAddress_Com.DataTextField = "sProjectName";

			if (projects !=null)
			{					
				DataTable dTable = ArraryToDataTable.rConvertArraryToDataTable(projects, projects.GetType().GetElementType());
				if(dTable.Rows.Count==0)
				{
					DataRow row = dTable.NewRow();		
					row["nID"] = "0";
					row["sParameterValue"] = "没有数据";
					dTable.Rows.InsertAt(row,0);
				}				
				this.ddlRegisteredAddress.DataSource = dTable;
				this.ddlRegisteredAddress.DataBind();
				this.ddlRegisteredAddress_Com.DataSource = dTable;
				this.ddlRegisteredAddress_Com.DataBind();
			}
			else
			{
				// When the lookup returns null, a single placeholder row with project ID 0 is
				// bound to both lists instead, so each list still has one item.
				DataTable dTable = new DataTable();
				dTable.Columns.Add(new DataColumn("nProjectID", typeof(int)));
				dTable.Columns.Add(new DataColumn("sProjectName", typeof(string)));
				DataRow row = dTable.NewRow();		
				row["nProjectID"] = "0";
				row["sProjectName"] = "没有数据";
				dTable.Rows.InsertAt(row,0);
				this.ddlRegisteredAddress.DataSource = dTable;
				this.ddlRegisteredAddress.DataBind();
				this.ddlRegisteredAddress_Com.DataSource = dTable;
				this.ddlRegisteredAddress_Com.DataBind();
			}
		}

		//---------------------------------------------------customer
		private void ddlCustomerType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 shows the personal panel and any other index the company panel.
			// GetCustomerInfo and vCleanCustomerInfo set the index the same way when they load or
			// clear a customer.
			if (this.ddlCustomerType.SelectedIndex == 0)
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

		//*********************************************************************
		//方法名:GetCustomerInfo
		//功能:初始化客户信息
		//参数:nCustomerID
		//返回值:无返回值
		//*********************************************************************
		private void GetCustomerInfo(int nCustomerID)
		{
			// Loads one customer and fills the form. A null result is replaced by an empty
			// CustomersDetail, so the shared fields are still cleared or set. Entity type 1 fills
			// the personal panel and locks the customer type; type 2 fills the company panel; any
			// other type fills only the shared fields.
			CustomersDB oMys = new CustomersDB();
			CustomersDetail oInfos = null;
			oInfos = oMys.GetCustomersInfo(nCustomerID);
			if (oInfos == null) 
			{
				oInfos = new CustomersDetail();
			}
			
			//显示共用信息
			this.txtCustomerName.Text = "";
			this.ddlCustomerSex.SelectedIndex = 0;
			this.ddlOperator.SelectedIndex = -1;
			int ID;
			// The selection was cleared first, so at most the matching item ends selected. If no
			// item matches, nothing is selected. Item values must be integers or int.Parse throws.
			foreach(ListItem one in this.ddlOperator.Items)
			{
				ID = int.Parse(one.Value.ToString());
				if ( ID == oInfos.nOperatorID)
				{
					one.Selected = true;
					break;
				}
			}
			// The operator dropdown is disabled for a loaded customer. ibtNewCustomer_Click
			// enables it again.
			this.ddlOperator.Enabled = false;

			if (oInfos.nEntityTypeID == 1) //个人
			{
				this.pnlCompany.Visible = false;
				this.pnlPersonal.Visible = true;
				this.ddlCustomerType.Enabled = false;
				lblSex.Text = "性别";

				//显示个人不同信息
				this.txtPPostNo.Text = oInfos.sPostalNo;
				this.txtCustomerName.Text = oInfos.sName;
				this.txtMobile.Text = oInfos.sMobile;
				// The SetValue calls are sent as text in txtScript. The personal branch appends
				// the nationality call to the certificate call, while the company branch below
				// replaces the text with its own single call.
				txtScript.Text = "SetValue("+oInfos.nCertificationID.ToString()+",'ddlCertificationName','Certification');";
				txtScript.Text += "SetValue("+oInfos.nNationalID.ToString()+",'ddlNational','CountryID');";
				this.txtPAddress.Text = oInfos.sAddress;
				((CALDETEC.Web.PublicPage.County)UCCounty).ShowCounty(oInfos.nResidenceAddress.ToString(),"UCCounty_",true);
				lblRegisterTime.Text = "<SCRIPT language=javascript>var lblRegisterTime=new rlCtrl('lblRegisterTime',"
					+oInfos.dtRegisteredTime.Year+","+oInfos.dtRegisteredTime.Month+","+oInfos.dtRegisteredTime.Day+");</SCRIPT>";

				// A sex value other than the two tested keeps index 0, set at the start of the
				// method.
				if (oInfos.sSex.Equals("男"))
					this.ddlCustomerSex.SelectedIndex = 0;
				if (oInfos.sSex.Equals("女"))
					this.ddlCustomerSex.SelectedIndex = 1;
				this.ddlCustomerType.SelectedIndex = 0;
			}
			if (oInfos.nEntityTypeID == 2) //单位
			{
				this.pnlCompany.Visible = true;
				this.pnlPersonal.Visible = false;
				this.lblSex.Text = "法人性别";

				//显示单位不同信息
				txtScript.Text = "SetValue("+oInfos.nIncorporatorNationalID.ToString()+",'ddlIncorporatorNational','CountryID');";
				lblRegisterTime_com.Text = "<SCRIPT language=javascript>var lblRegisterTime_com=new rlCtrl('lblRegisterTime_com',"
					+oInfos.dtRegisteredTime.Year+","+oInfos.dtRegisteredTime.Month+","+oInfos.dtRegisteredTime.Day+");</SCRIPT>";

				this.ddlCustomerType.SelectedIndex = 1;
				this.txtEPostNo.Text = oInfos.sPostalNo;
				this.txtAddress.Text = oInfos.sAddress;
				this.txtMobile_com.Visible = false;
				this.txtCustomerName.Text = oInfos.sName;
				
				if (oInfos.sIncorporatorSex.Equals("男"))
					this.ddlCustomerSex.SelectedIndex = 0;
				if (oInfos.sIncorporatorSex.Equals("女"))
					this.ddlCustomerSex.SelectedIndex = 1;
			}
			
			this.txtFirstPhone.Text = oInfos.sFirstTelephone;	
			this.txtNameSpell_com.Text = oInfos.sNameSpell;
			this.txtCompanyName.Text = oInfos.sWorkshopName;
			this.txtIDCode.Text = oInfos.sCertificateNo;
			
			this.ddlRegisteredAddress.SelectedIndex = -1;
			// The outer test looks for an item whose value is the stored nRegisteredAddressID.
			// When that ID is 0, the customer's nProjectID is selected instead; otherwise the
			// stored ID is selected. With no matching item nothing stays selected, because the
			// index was cleared first.
			if (ddlRegisteredAddress.Items.FindByValue(oInfos.nRegisteredAddressID.ToString()) !=null)
				if(oInfos.nRegisteredAddressID == 0)
					this.ddlRegisteredAddress.Items.FindByValue(oInfos.nProjectID.ToString()).Selected =true;
				else
					this.ddlRegisteredAddress.Items.FindByValue(oInfos.nRegisteredAddressID.ToString()).Selected =true;
			
			this.txtNameSpell.Text = oInfos.sNameSpell;
			this.ddlRegisteredAddress_Com.SelectedIndex = -1;
			if (ddlRegisteredAddress_Com.Items.FindByValue(oInfos.nRegisteredAddressID.ToString())!=null)
				if(oInfos.nRegisteredAddressID == 0)
					this.ddlRegisteredAddress_Com.Items.FindByValue(oInfos.nProjectID.ToString()).Selected =true;
				else
					this.ddlRegisteredAddress_Com.Items.FindByValue(oInfos.nRegisteredAddressID.ToString()).Selected =true;
			this.txtBusinessLicenseNo_com.Text = oInfos.sBusinessLicenseNo;
		}

		//*********************************************************************
		//方法名:SaveCustomerData
		//功能:保存客户信息
		//参数:nCustomerID
		//返回值:保存结果
		//*********************************************************************
		private int SaveCustomerData(int nCustomerID)
		{
			// Builds a CustomersDetail, new for ID 0 or loaded from the database otherwise, and
			// copies the form into it. The customer type value picks the personal (1) or company
			// (2) fields. txtEditType then chooses nUpdateCustomer ("1") or nInsertCustomer ("0").
			// The result of that call is returned; it is 0 when a duplicate blocks an insert.
			int nMark = 0;
			
			CustomersDetail oInfos = null;
			if (nCustomerID == 0)
			{
				oInfos = new CustomersDetail();
			}
			else
			{
				CustomersDB oMys = new CustomersDB();
				oInfos = oMys.GetCustomersInfo(nCustomerID);
			}
			
			//客户共用信息
			oInfos.sName = this.txtCustomerName.Text;
			oInfos.sFirstTelephone = this.txtFirstPhone.Text;
			// sSex is set here from the dropdown and again in the personal branch; the company
			// branch stores the same text as sIncorporatorSex.
			oInfos.sSex = this.ddlCustomerSex.SelectedItem.Text;
			oInfos.sWorkshopName = this.txtCompanyName.Text;
			oInfos.sCertificateNo = this.txtIDCode.Text;
			oInfos.nAvailableStatus = 1;//有效
			// SelectedItem is null when ddlOperatorBind found no user, and this line then throws.
			oInfos.nOperatorID = int.Parse(this.ddlOperator.SelectedItem.Value.ToString());
			oInfos.sOperatorName = this.ddlOperator.SelectedItem.Text.ToString();

			//个人信息
			if (int.Parse(this.ddlCustomerType.SelectedItem.Value) == 1) //个人客户
			{
				oInfos.nEntityTypeID = 1;
				
				oInfos.sRegisteredAddress = this.ddlRegisteredAddress.SelectedItem.Text;
				oInfos.nRegisteredAddressID = int.Parse(ddlRegisteredAddress.SelectedItem.Value);
				oInfos.sMobile = this.txtMobile.Text;
				oInfos.sSex = ddlCustomerSex.SelectedItem.Text;
				oInfos.sAddress = this.txtPAddress.Text;
				// Read from the posted form by control name rather than from the server dropdown.
				// A missing field makes ToString throw.
				oInfos.nNationalID = int.Parse(Request.Params["ddlNational"].ToString());
				oInfos.nCertificationID = int.Parse(Request.Params["ddlCertificationName"].ToString());
				// The county control must return a numeric string, or int.Parse throws.
				oInfos.nResidenceAddress = int.Parse(((CALDETEC.Web.PublicPage.County)UCCounty).GetCountyValue());
				oInfos.sNameSpell = txtNameSpell.Text;
				oInfos.sPostalNo = txtPPostNo.Text;
				oInfos.sCertificateNo = txtIDCode.Text;
				oInfos.sCompanyName = txtCompanyName.Text;
				// The registration date comes from the calendar's posted field. DateTime.Parse
				// throws if that field is missing or invalid.
				oInfos.dtRegisteredTime = System.DateTime.Parse(Request.Params["txtlblRegisterTime"].ToString());
			}

			//单位信息
			if (int.Parse(this.ddlCustomerType.SelectedItem.Value) == 2) //单位客户
			{
				oInfos.nEntityTypeID = 2;
				oInfos.sIncorporatorSex = this.ddlCustomerSex.SelectedItem.Text;
				oInfos.sCompanyName = this.txtCustomerName.Text;
				oInfos.sPostalNo = this.txtEPostNo.Text;
				oInfos.nIncorporatorNationalID = int.Parse(Request.Params["ddlIncorporatorNational"].ToString());
				oInfos.sNameSpell = this.txtNameSpell_com.Text;
				oInfos.sRegisteredAddress = this.ddlRegisteredAddress_Com.SelectedItem.Text;
				oInfos.nRegisteredAddressID = int.Parse(ddlRegisteredAddress_Com.SelectedItem.Value);
				oInfos.dtRegisteredTime = System.DateTime.Parse(Request.Params["txtlblRegisterTime_com"].ToString());
				oInfos.sFirstTelephone = this.txtFirstPhone.Text;
				oInfos.sIncorporator = this.txtIncorporator_com.Text;
				oInfos.sBusinessLicenseNo = txtBusinessLicenseNo_com.Text;
				oInfos.sMobile = this.txtMobile_com.Text;
				oInfos.sAddress = txtAddress.Text;
			}
			
			//保存客户信息
			OperatorDetail oOperMys = new OperatorDetail();
			// The operator record comes from session values. A session without nCompanyID,
			// nUserID, nProjectID or sOperatorCode makes these lines throw.
			oOperMys.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			oOperMys.nOperatorID = int.Parse(Session["nUserID"].ToString());
			oOperMys.nProjectID = int.Parse(Session["nProjectID"].ToString());
			oOperMys.sOperatorCode = Session["sOperatorCode"].ToString();
			oOperMys.dtOperatorDate = System.DateTime.Now.Date;

			if (int.Parse(this.txtEditType.Text) == 1) //修改
			{
				// The update copies the operator from the dropdown again, which GetCustomerInfo
				// set to the customer's stored operator and disabled.
				oInfos.nOperatorID = int.Parse(this.ddlOperator.SelectedItem.Value.ToString());
				CustomerMng oCustMng = new CustomerMng();
				nMark = oCustMng.nUpdateCustomer(oInfos, oOperMys);
			}

			//修改以后会执行此语句，但由于没有通过验证，无法保存
			if (int.Parse(this.txtEditType.Text) == 0) //新增
			{
				// New customers belong to the current project, which is also the first condition
				// of the duplicate check below.
				oInfos.nProjectID = this.nGetProjectID();
				oInfos.nDevelopTypeID = 3; //自益
				
				//根据证件号码和客户名称检查是否有重复
				string[] Return= new string[1];
				Return[0]="nCustomerID";
				//仅针对注册地址相同和客户类型相同的客户，因为在一个注册地可以有多种类型的会员
				string[] Field1= new string[4];
				Field1[0]="nProjectID";
				Field1[1]="sCertificateNo";
				Field1[2]="sName";
				Field1[3]="nEntityTypeID";
				string[] Field2=new string[4];
				Field2[0]="="+oInfos.nProjectID;
				// Single quotes are doubled before the values go inside quotes, so a name ab'c
				// becomes ='ab''c'. The check matches project, certificate number, name and entity
				// type together.
				Field2[1]="='"+oInfos.sCertificateNo.Replace("'", "''")+"'";
				Field2[2]="='"+oInfos.sName.Replace("'", "''")+"'";
				Field2[3]="="+oInfos.nEntityTypeID;
				CustomersDB theDB = new CustomersDB();
				CustomersDetail[] arrCustomers = theDB.rGetAllCustomerInfo(Return, Field1, Field2);
				// A non-null result is treated as a duplicate and blocks the insert, leaving nMark
				// at 0. A blank certificate number skips the check and always inserts.
				if(arrCustomers != null && oInfos.sCertificateNo.Trim() != "") //证件号码为空为过照控权
				{
					Response.Write("<script language= javascript>alert('对不起，已有客户名称、证件号码完全一致的客户！');</script>");
				}
				else
				{
					nMark = new CustomerMng().nInsertCustomer(oInfos, oOperMys);
				}
			}
			//将修改标志还原到可修改状态
			this.txtEditType.Text = "1";
			return nMark;
		}

		//*********************************************************************
		//方法名:DisplayCustomerNameList
		//功能:显示多行选择项
		//参数:sSearchTxt
		//返回值:无
		//*********************************************************************
		private void DisplayCustomerNameList(string sSearchTxt)
		{
			//在Customers表中查找匹配的姓名
			string[] Return= new string[4];
			// Searches active customers of the current project, operator and role. The match is on
			// name spelling (first radio option) or on name (otherwise), and the results are bound
			// to dgdCustomer with paging. A null result binds a single placeholder row with ID 0
			// instead, so ImageButton1_Click adds nobody.
			string[] Field1= new string[5];
			string[] Field2=new string[5];
			Return[0]="nCustomerID";
			Return[1]="sName";
			Return[2]="sFirstTelephone";
			Return[3]="sCertificateNo";
			if (rblCustomerName.SelectedIndex == 0)
			{
				Field1[0]="sNameSpell";
			}
			else
			{
				Field1[0]="sName";
			}
			Field1[1]="nAvailableStatus";
			Field1[2]="nProjectID";
			Field1[3]="nOperatorID";
			Field1[4]="nRoleID";
			// Quotes are doubled and the text is wrapped in % for a LIKE match, so ab'c becomes
			// '%ab''c%'. A null or empty text matches every value.
			sSearchTxt="'%"+(sSearchTxt == null ? "" : sSearchTxt.Replace("'", "''"))+"%'";
			Field2[0]="like "+sSearchTxt;
			Field2[1]="=1";
			// Project, user and role come from the session as equality conditions; a missing
			// session key throws on ToString.
			Field2[2]="="+Session["nProjectID"].ToString();
			Field2[3]="="+Session["nUserID"].ToString();
			Field2[4]="="+Session["nRoleID"].ToString();
			CustomersDB theDB = new CustomersDB();
			CustomersDetail[] arrCustomers = theDB.GetCustomersInfo(Return, Field1, Field2);
			DataTable table = ArraryToDataTable.rConvertArraryToDataTable(arrCustomers, typeof(CustomersDetail));
				
			if (arrCustomers != null)
			{
				this.dgdCustomer.AllowPaging = true;
				int nRowCount = table.Rows.Count;
				int nPageCount;
				int nPageSize = this.dgdCustomer.PageSize;
				// Page count is the row count divided by the page size, rounded up. For example,
				// 23 rows at 10 per page give 3 pages, so a current index of 3 is reset to 0.
				if (nRowCount % nPageSize == 0)
				{
					nPageCount = (nRowCount / nPageSize);
				}
				else
				{
					nPageCount = (nRowCount / nPageSize) + 1;
				}
				if (nPageCount <= this.dgdCustomer.CurrentPageIndex || this.dgdCustomer.CurrentPageIndex < 0)
				{
					this.dgdCustomer.CurrentPageIndex = 0;
				}
				// The selection is compared with the total row count, not the rows on the current
				// page, and reset to 0 when none or out of range.
				if (dgdCustomer.SelectedIndex == -1 || dgdCustomer.SelectedIndex >= nRowCount)
				{
					dgdCustomer.SelectedIndex = 0;
				}
			}
			else
			{
				table.Clear();
				DataRow row = table.NewRow();		
				row["nCustomerID"] = "0";
				row["sName"] = "没有客户资料";
				row["sMobile"] = "";
				row["sIDCard"] = "";
				table.Rows.InsertAt(row, 0);
				// Paging is turned off for the single placeholder row and its row is selected, so
				// the confirm button reads ID 0.
				this.dgdCustomer.AllowPaging = false;
				this.dgdCustomer.SelectedIndex = 0;
			}
			this.dgdCustomer.DataSource = table;
			this.dgdCustomer.DataBind();
		}

		//*********************************************************************
		//方法名:DisplaySelectCustomerName
		//功能:显示已选择的客户
		//参数:nCustomerID
		//返回值:无
		//*********************************************************************
		private void DisplaySelectCustomerName(int nCustomerID)
		{
			// The selected-customer list exists only in the dgdH2C grid. Its table is rebuilt from
			// the cells of the current rows, skipping cell 2, and for a positive ID the customer
			// is looked up and appended. A lookup that returns null returns early and leaves the
			// grid unchanged. After rebinding, the first row is selected if none was, and the
			// selected customer is loaded into the form.
			int i;
			DataTable table = new DataTable();
			table.Columns.Add(new DataColumn("nCustomerID", typeof(int)));
			table.Columns.Add(new DataColumn("sName", typeof(string)));
			table.Columns.Add(new DataColumn("sFirstTelephone", typeof(string)));
			table.Columns.Add(new DataColumn("sRegisteredAddress", typeof(string)));
			table.Columns.Add(new DataColumn("nOperatorID", typeof(int)));

			DataRow row;
			for(i = 0; i < this.dgdH2C.Items.Count; i++)
			{
				row = table.NewRow();		
				row["nCustomerID"] = this.dgdH2C.Items[i].Cells[0].Text;
				row["sName"] = this.dgdH2C.Items[i].Cells[1].Text;
				row["sFirstTelephone"] = this.dgdH2C.Items[i].Cells[3].Text;
				row["sRegisteredAddress"] = this.dgdH2C.Items[i].Cells[4].Text;
				row["nOperatorID"] = this.dgdH2C.Items[i].Cells[5].Text;
				table.Rows.InsertAt(row, i);
			}

			// An ID of 0 or less only rebuilds the grid; ibtSaveCustomerData_Click relies on this
			// to refresh after an update.
			if (nCustomerID > 0)
			{
				CustomersDB newObj = new CustomersDB();
				CustomersDetail customers = newObj.GetCustomersInfo(nCustomerID);
				if (customers == null)
				{
					return;
				}

				row = table.NewRow();		
				row["nCustomerID"] = nCustomerID.ToString();
				row["sName"] = customers.sName;
				row["sFirstTelephone"] = customers.sFirstTelephone;
				row["sRegisteredAddress"] = customers.sRegisteredAddress;
				row["nOperatorID"] = customers.nOperatorID;
				// New customers go to the end, after the rows copied from the grid.
				table.Rows.InsertAt(row, table.Rows.Count);
			}

			this.dgdH2C.DataSource = table;
			this.dgdH2C.DataBind();

			if (this.dgdH2C.Items.Count >0)
			{
				// A selection already set is kept, so a customer just appended is listed while the
				// form keeps showing the previously selected one.
				if (this.dgdH2C.SelectedIndex == -1)
				{
					this.dgdH2C.SelectedIndex = 0;
				}
				GetCustomerInfo(int.Parse(this.dgdH2C.SelectedItem.Cells[0].Text)); 
			}
		}

		//*********************************************************************
		//方法名:RemoveSelectCustomerName
		//功能:删除已选择的客户
		//参数:Index
		//返回值:无
		//*********************************************************************
		private void RemoveSelectCustomerName(int Index) 
		{
			// Rebuilds dgdH2C from every row except the one at Index, with the same cells as
			// DisplaySelectCustomerName. It then selects the first remaining row and loads that
			// customer into the form. When no row remains, GetCustomerInfo is called with 0.
			int i;
			DataTable table = new DataTable();
			table.Columns.Add(new DataColumn("nCustomerID", typeof(int)));
			table.Columns.Add(new DataColumn("sName", typeof(string)));
			table.Columns.Add(new DataColumn("sFirstTelephone", typeof(string)));
			table.Columns.Add(new DataColumn("sRegisteredAddress", typeof(string)));
			table.Columns.Add(new DataColumn("nOperatorID", typeof(int)));

			DataRow row;
			for( i = 0; i < this.dgdH2C.Items.Count; i++)
			{
				if (i != Index)
				{
					row = table.NewRow();		
					row["nCustomerID"] = this.dgdH2C.Items[i].Cells[0].Text;
					row["sName"] = this.dgdH2C.Items[i].Cells[1].Text;
					row["sFirstTelephone"] = this.dgdH2C.Items[i].Cells[3].Text;
					row["sRegisteredAddress"] = this.dgdH2C.Items[i].Cells[4].Text;
					row["nOperatorID"] = this.dgdH2C.Items[i].Cells[5].Text;
					table.Rows.InsertAt(row, i);
				}
			}
			this.dgdH2C.DataSource = table;
			this.dgdH2C.DataBind();

			if (this.dgdH2C.Items.Count >0)
			{
				// Selection always returns to the first row after a removal, whichever row was
				// removed.
				this.dgdH2C.SelectedIndex = 0;
				int nCustomerID = 0;
				nCustomerID = int.Parse(this.dgdH2C.SelectedItem.Cells[0].Text); 
				GetCustomerInfo(nCustomerID);
			}
			else
			{
				GetCustomerInfo(0); 
			}
		}

		//*********************************************************************
		//方法名:ibtSelectCustomer_Click
		//功能:选择客户信息
		//参数:无
		//返回值:无
		//*********************************************************************
		private void ibtSelectCustomer_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Switches to the search panel: edit mode 1, an unfiltered customer list, and the
			// customer data and contract panels hidden. txtScript is cleared at the same time.
			this.txtEditType.Text = "1"; //修改模式
			DisplayCustomerNameList("");
			this.pnlCustomer.Visible = true;//2
			this.pnlContractData.Visible = false;//1
			this.pnlCustomer.Style.Add("Top","0");
			this.dgdCustomer.Visible = true;
			this.pnlCustomerData.Visible = false;
			this.txtScript.Text ="";
		}

		//*********************************************************************
		//方法名:ibtCancelSearch_Click
		//功能:取消查询
		//参数:无
		//返回值:无
		//*********************************************************************
		private void ibtCancelSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Closes the search without picking anyone and returns to step 1.
			this.pnlCustomer.Visible = false;//1
			this.pnlCustomerData.Visible = true;//1
			step(1);
		}

		//*********************************************************************
		//方法名:ImageButton1_Click
		//功能:确定选择客户信息
		//参数:无
		//返回值:无
		//*********************************************************************
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Confirms the customer chosen in the search grid. The first cell of the selected row
			// is the ID, which is loaded into the form and appended to dgdH2C. The placeholder row
			// gives ID 0, so nothing is appended. DisplayCustomerNameList sets the selected index
			// to 0 when needed, so SelectedItem exists. The contract panel is shown only after
			// step(1), which would hide it.
			this.pnlCustomer.Visible = false;
			this.pnlCustomerData.Visible = true;
			this.pnlHouseData.Visible = true;
			step(1);
			
			int nCustomerID = 0;
			//获取数据加载基础信息
			nCustomerID = int.Parse(this.dgdCustomer.SelectedItem.Cells[0].Text);  //获取客户ID
			GetCustomerInfo(nCustomerID);                                 //初始化客户信息
			DisplaySelectCustomerName(nCustomerID);     //显示已选择的客户名

			this.pnlContractData.Visible = true; //客户数据确定以后显示
		}

		//*********************************************************************
		//方法名:ibtRemoveCustomer_Click
		//功能:删除客户信息
		//参数:无
		//返回值:无
		//*********************************************************************
		private void ibtRemoveCustomer_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Does nothing unless a row of the selected-customer grid is selected.
			if (this.dgdH2C.Items.Count > 0 && this.dgdH2C.SelectedItem != null)
			{
				RemoveSelectCustomerName(this.dgdH2C.SelectedIndex);  //显示已选择的客户名
			}
		}

		//*********************************************************************
		//方法名:dgdH2C_SelectedIndexChanged
		//功能:取某一客户信息
		//参数:无
		//返回值:无
		//*********************************************************************
		private void dgdH2C_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Loading a selected customer switches to edit mode, so the next save updates that
			// customer.
			int nCustomerID = 0;
			nCustomerID = int.Parse(this.dgdH2C.SelectedItem.Cells[0].Text); 
			GetCustomerInfo(nCustomerID);
			this.txtEditType.Text = "1";//修改模式

			this.ibtSaveCustomerData.Visible = true;
		}

		//*********************************************************************
		//方法名:ibtNewCustomer_Click
		//功能:转换成新增客户模式
		//参数:无
		//返回值:无
		//*********************************************************************
		private void ibtNewCustomer_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// New-customer mode: edit type 0 makes the next save insert, and the type and operator
			// dropdowns, which GetCustomerInfo disables, are enabled again. The personal panel is
			// the default.
			this.txtEditType.Text = "0";//非修改模式
			this.ibtSaveCustomerData.Visible = true;
			this.ddlCustomerType.Enabled = true;
			vCleanCustomerInfo();

			this.ddlOperator.Enabled = true;
			this.pnlCompany.Visible = false;
			this.pnlPersonal.Visible = true; //默认
		}

		//*********************************************************************
		//方法名:SaveContractAndH2C
		//功能:保存合同数据、临时协议进程信息、合同与房屋的关系和合同与客户的关系
		//参数:无
		//返回值:保存结果
		//*********************************************************************
		private int SaveContractAndH2C()
		{
			// Collects the whole form into one save. Customer names are joined with commas, and
			// the house and customer rows are written to PreConcert.xml first. Event, log and
			// contract objects are then filled, and the operation code sets the contract state,
			// event type and process status. Dates, the exchange rate and contract numbers are
			// taken only when they pass the CheckData tests.
			CheckData check = new CheckData();

			//取合同主键
			int nContractID = int.Parse(this.txtContractID.Text);

			//获取客户名称
			string sCustomerName = "";
			if (dgdH2C.Items.Count > 0)
			{
				sCustomerName = this.dgdH2C.Items[0].Cells[1].Text.ToString();
			}
			// Starts at 1 because the first name is taken above, so customers A and B give "A,B".
			for (int i = 1; i < dgdH2C.Items.Count; i++)
			{
				sCustomerName = sCustomerName + "," + this.dgdH2C.Items[i].Cells[1].Text;
			}
			
			//写房屋信息到XML文件
			int nMark = this.WriteRentHouseMes(nContractID);
			// A failure writing the house XML stops the save before any object is built.
			if (nMark < 0)
			{
				return -1;
			}
			
			//写事件表对象1：
			HouseRentEventDetail oRentEvent = new HouseRentEventDetail();
			oRentEvent.nContractID = int.Parse(this.txtContractID.Text);
			oRentEvent.nHouseRentEventID = 0;
			oRentEvent.nHouseID = 0;//默认为0
			oRentEvent.nProjectID = this.nGetProjectID();
			oRentEvent.nUserID = this.nGetUserID();
			oRentEvent.nOperaterID = 0;
			oRentEvent.dtOccorDate = System.DateTime.Now;
			oRentEvent.sEventRatifier = "";
			oRentEvent.sRatifyContain = "";

			//写入日志写对象：
			HouseRentLogDetail oRentLog = new HouseRentLogDetail();
			oRentLog.dtEventDatetime = System.DateTime.Now;
			oRentLog.nUserID = this.nGetUserID();
			oRentLog.nProjectID = this.nGetProjectID();
			oRentLog.nLogLevel = 1; //级别：一般
			// Main and sub module both take the value from nGetModuleID.
			oRentLog.nMainModeID = nGetModuleID();   //功能模块
			oRentLog.nSubModeID = nGetModuleID(); //功能模块01
			oRentLog.nRentLogID = 0;

			//调用账
			//合同对象
			HouseRentContractDetail oPreContract = new HouseRentContractDetail();
			oPreContract.nContractID = int.Parse(this.txtContractID.Text);
			oPreContract.nProjectID = this.nGetProjectID();
			oPreContract.sCustomerName = sCustomerName;

			//取合同的应收总价、租赁总价、租赁单价
			decimal nRentPrice = this.GetContractRentPrice(int.Parse(this.txtContractID.Text));
			decimal nContractArea = this.GetContractRentArea();
			decimal nRentUnitPrice = 0;
			if (nContractArea > 0)
			{
				nRentUnitPrice = decimal.Round(nRentPrice / nContractArea, 2);
			}
			oPreContract.dlRentPrice = nRentUnitPrice; 	
			oPreContract.dlTotalPrice = nRentPrice;

			oPreContract.nUserID = int.Parse(this.ddlOperator.SelectedItem.Value);
			//临时协议全过程
			oPreContract.sAdvertisementplaceDec = this.txtAdvertisementplaceDec.Text;
			oPreContract.sBreachContractDec = this.txtBreachContractDec.Text;

			//写事件表对象2
			if (this.txtSysOperate.Text == "93") //签定临时协议
			{
				// SetRentProcessStatus updates matching items in HouseRentProcess.xml before
				// PreConcertSaveControl is given that file. Codes 94 and 100 set both step 93 and
				// step 94 to status 1, 93 sets only step 93, and 101 sets step 93 to status 0.
				oPreContract.nContractState = 3;
				oRentEvent.nEventType = 1;
				oRentEvent.sEventDec = "签定临时协议";
				oRentLog.sLogContent = "签定临时协议";
				this.SetRentProcessStatus(1, System.DateTime.Now, 93); //第一步：签定临时协议
			}
			else if (this.txtSysOperate.Text =="94") //签定正式合同
			{
				oPreContract.nContractState = 4;
				oRentEvent.nEventType = 2;
				oRentEvent.sEventDec = "签定正式合同";
				oRentLog.sLogContent = "签定正式合同";
				this.SetRentProcessStatus(1, System.DateTime.Now, 93); //第一步：签定临时合同
				this.SetRentProcessStatus(1, System.DateTime.Now, 94); //第零步：签订正式合同
			}
			else if (this.txtSysOperate.Text =="100") //续租
			{
				oPreContract.nContractState = 5; //续租状态
				oRentEvent.nEventType = 6;
				oRentEvent.sEventDec = "续租"; 
				oRentLog.sLogContent = "续租";
				this.SetRentProcessStatus(1, System.DateTime.Now, 93); //第一步：签定临时合同
				this.SetRentProcessStatus(1, System.DateTime.Now, 94); //第零步：签订正式合同
			}
			else if (this.txtSysOperate.Text =="101") //预定
			{
				oPreContract.nContractState = 3;
				oRentEvent.nEventType = 3;
				oRentEvent.sEventDec = "预定"; 
				oRentLog.sLogContent = "预定";
				this.SetRentProcessStatus(0, System.DateTime.Now, 93); //第一步：签定临时合同
			}
			else
			{
				// Any other code is logged through TraceDebug and aborts with -1 before the
				// contract is saved.
				Response.Write("<script language= javascript>alert('系统操作代码出错，查明原因！');</script>");
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(TraceDebug.Node.nLog,"房间租赁管理预定、续租、签定租赁合同页面出错","HouseRent/PreConcert",this.txtSysOperate.Text);
				return -1;
			}

			//写合同对象2：
			if(check.IfStrToDecimal(this.txtInExchangeRate.Text))
			{
				// An exchange rate that does not parse as a decimal leaves the property at its
				// initial value.
				oPreContract.dlInExchangeRate = decimal.Parse(this.txtInExchangeRate.Text);
			}

			//考虑临时协议和预订没有租赁期情况
			if (check.IfStrtoDateTime(Request.Params["txtlblFitmentBeginDate"]))
			{
				// Each date prefers the calendar's posted field and falls back to the short-date
				// copy kept by LoadDateTime. If neither parses, the property keeps whatever the
				// new HouseRentContractDetail holds.
				oPreContract.dtFitmentBeginDate = System.DateTime.Parse(Request.Params["txtlblFitmentBeginDate"].ToString());
			}
			else if (check.IfStrtoDateTime(this.txtFitmentBeginDate.Text))
			{
				oPreContract.dtFitmentBeginDate = System.DateTime.Parse(this.txtFitmentBeginDate.Text);
			}

			if (check.IfStrtoDateTime(Request.Params["txtlblFitmentFinishDate"])) //考虑临时协议没有租赁期情况
			{
				oPreContract.dtFitmentFinishDate = System.DateTime.Parse(Request.Params["txtlblFitmentFinishDate"]);
			}
			else if (check.IfStrtoDateTime(this.txtFitmentFinishDate.Text))
			{
				oPreContract.dtFitmentFinishDate = System.DateTime.Parse(this.txtFitmentFinishDate.Text);
			}

			//正式合同签定时间
			if (check.IfStrtoDateTime(Request.Params["txtlblFormalContractDate"]))
			{
				oPreContract.dtFormalContractDate = System.DateTime.Parse(Request.Params["txtlblFormalContractDate"].ToString());
			}
			else if (check.IfStrtoDateTime(this.txtFormalContractDate.Text))
			{
				oPreContract.dtFormalContractDate = System.DateTime.Parse(this.txtFormalContractDate.Text);
			}

			if(check.IfStrToInt(this.txtFormalContractNo.Text))
			{
				// Contract numbers are copied only when they parse as integers; otherwise the
				// property keeps its initial value.
				oPreContract.sFormalContractNo = this.txtFormalContractNo.Text;
			}
			oPreContract.sMobilePlace = this.txtMobilePlace.Text;
			oPreContract.sNoRentCourse = this.txtNoRentCourse.Text;
			// int.Parse throws if txtOldContractID is not a number.
			oPreContract.nOldContractID = int.Parse(this.txtOldContractID.Text);
			oPreContract.sRemark = this.txtRemark.Text;
			if (check.IfStrtoDateTime(Request.Params["txtlblRentBeginDate"]))
			{
				oPreContract.dtRentBeginDate = System.DateTime.Parse(Request.Params["txtlblRentBeginDate"].ToString());
			}
			else if (check.IfStrtoDateTime(this.txtRentBeginDate.Text))
			{
				oPreContract.dtRentBeginDate = System.DateTime.Parse(this.txtRentBeginDate.Text);
			}
			oPreContract.sRentCourse = this.txtRentCourse.Text;
			if(check.IfStrtoDateTime(Request.Params["txtlblRentEndDate"]))
			{
				oPreContract.dtRentEndDate = System.DateTime.Parse(Request.Params["txtlblRentEndDate"].ToString());
			}
			else if(check.IfStrtoDateTime(this.txtRentEndDate.Text))
			{
				oPreContract.dtRentEndDate = System.DateTime.Parse(this.txtRentEndDate.Text);
			}
			oPreContract.sTelephoneDec = this.txtTelephoneDec.Text;
			if (check.IfStrtoDateTime(Request.Params["txtlblTempContractDate"]))
			{
				oPreContract.dtTempContractDate = System.DateTime.Parse(Request.Params["txtlblTempContractDate"].ToString());
			}
			else if (check.IfStrtoDateTime(this.txtTempContractDate.Text))
			{
				oPreContract.dtTempContractDate = System.DateTime.Parse(this.txtTempContractDate.Text);
			}
			if(check.IfStrToInt(this.txtTempContractNo.Text))
			{
				oPreContract.sTempContractNo = this.txtTempContractNo.Text;
			}

			// The comma list of house IDs is stored as text on the contract.
			oPreContract.sRentHouseID = this.txtHouseID.Text;
					
			//XML
			string strFile = Server.MapPath("..\\HouseRent\\PreConcert.xml");
			string strExpenseFile = Server.MapPath("..\\HouseRent\\HouseRentExpense.xml");
			string strProcessFile = Server.MapPath("..\\HouseRent\\HouseRentProcess.xml");
			string xmlNode = "PreConcert";
			int nUserID = this.nGetUserID();
			int SysOperateID = int.Parse(this.txtSysOperate.Text);
			//传入日志对象，以便修改模式可以写日志
			SavePreConcertContract obj = new SavePreConcertContract();
			// Receives the three staged-file paths together with the contract, event and log
			// objects and the operation code.
			int nReturn=obj.PreConcertSaveControl(strFile,oPreContract,oRentEvent,
				nUserID,xmlNode,this.txtHouseID.Text,
				strExpenseFile,strProcessFile,SysOperateID,
				oRentLog);
			//消息提示
			if (nReturn >= 0)
			{
				// Redirect ends the response, so the final return is reached only on the failure
				// path.
				Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID=" + this.txtHouseID.Text);
			}
			else
			{
				Response.Write("<script language = 'javascript'>alert('保存失败,先查明原因然后再重试！');</script>");
				return nReturn;
			}
			return nReturn;
		}

		//*********************************************************************
		//方法名:GetContractRentPrice
		//功能:计算合同总租赁价格 ==> 年租价总金额
		//参数:nContractID
		//返回值:租赁总价
		//*********************************************************************
		private decimal GetContractRentPrice(int nContractID)
		{
			// Looks in HouseRentExpense.xml, under the current user, for the first staged item
			// with nExpenseProjectID 1302 that is not flagged "Delete", and returns its
			// dlPaymentValue. Returns 0 when dgdExpense has no rows or no such item exists.
			// decimal.Parse throws if the stored value is not a number.
			decimal nRentPrice = 0;

			if (this.dgdExpense.Items.Count > 0)
			{
				//获取房租项目(从集合中获取)
				XmlDocument myDom = new XmlDocument();
				XmlNode nodeElement;
				int nTempUserID = nGetUserID();
				string tempXmlNode = "PreConcert";
				string tempExpenseID = "1302";
				lock(expenseFileLock)
					myDom.Load(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
				string s1 = "PreConcert/User[@nUserID='" + nTempUserID.ToString() + "' and @sFunction='" + tempXmlNode + "']/RentExpense/ExpenseItem[@sOperateFlag!='Delete' and @nExpenseProjectID='" + tempExpenseID + "']";
				nodeElement = myDom.SelectSingleNode(s1);
				if(nodeElement!=null)
				{
					nRentPrice = decimal.Parse(((XmlElement)(nodeElement)).GetAttribute("dlPaymentValue").ToString());
				}
			}

			return nRentPrice;
		}

		//*********************************************************************
		//方法名:GetContractRentArea
		//功能:计算合同租赁面积
		//参数:无
		//返回值:租赁面积
		//*********************************************************************
		private decimal GetContractRentArea()
		{
			// Sums the fourth cell of each dgdHouseMes row, which WriteRentHouseMes also stores as
			// dlBuildArea. An empty grid gives 0, and a cell that is not a number makes
			// decimal.Parse throw.
			decimal nRentArea = 0;

			//从房屋datagrid中取面积
			int nTotalHouse = this.dgdHouseMes.Items.Count;
			if (nTotalHouse > 0)
			{
				for (int i = 0; i < nTotalHouse; i++)
				{
					nRentArea = nRentArea + decimal.Parse(this.dgdHouseMes.Items[i].Cells[3].Text);
				}
			}
	
			return nRentArea;
		}

		//*********************************************************************
		//方法名:ibtCreateProcessAgain_Click
		//功能:重新生成临时协议进程
		//参数:无
		//返回值:无
		//*********************************************************************
		private void ibtCreateProcessAgain_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Regenerates the process list from a fixed template ID instead of the stored
			// contract. The template rows are written with the flag "New", which dates each step
			// from the temporary-contract date; they are then shown and the page moves to step 3.
			// With no template rows, an alert is shown and the step does not change.
			string[] strColumn=new string[1];
			string[] strField=new string[1];
			string[] strCondition=new string[1];
			int nTemplateID = 22000001; //写死：2004.11.19
			strColumn[0]="*";
			strField[0]="nTemplateID";
			strCondition[0]="='"+Convert.ToString(nTemplateID)+"'";
			HouseRentProcessTemplateDB tb = new HouseRentProcessTemplateDB();
			HouseRentProcessTemplateDetail[] processTemplates = tb.Getvw_HouseRentProcessTemplate_GetInfoInfo(strColumn, strField, strCondition);
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(processTemplates, typeof(HouseRentProcessTemplateDetail));

			if (dt != null && dt.Rows.Count > 0) //如果该合同有销售进程，则显示，否则重新生成进程
			{
				WriteHouseRentProcess(dt,"New"); //写入XML
				DisplayHouseRentProcess();  //显示
			}
			else
			{
				Response.Write("<script language = 'javascript'>alert('生成进程失败,请稍后再进行认购！');</script>");
				return;
			}
			step(3);
		}

		//*********************************************************************
		//方法名:ibtSaveCustomerData_Click
		//功能:保存客户数据
		//参数:无
		//返回值:无
		//*********************************************************************
		private void ibtSaveCustomerData_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// For an insert, the result of SaveCustomerData goes to DisplaySelectCustomerName,
			// which appends a row only when that value is positive. For an update, the selected
			// row's customer is saved and 0 is passed, so the grid is only rebuilt and the
			// selected customer reloaded.
			if (int.Parse(this.txtEditType.Text) == 0) //新增
			{
				int nReturn = this.SaveCustomerData(0);
				DisplaySelectCustomerName(nReturn);  //显示已选择的客户名
			}
			else //修改
			{
				this.SaveCustomerData(int.Parse(this.dgdH2C.SelectedItem.Cells[0].Text));
				DisplaySelectCustomerName(0);  //显示已选择的客户名
			}
		}

		//*********************************************************************
		//方法名:ibtCustomerOpen_Click
		//功能:展开收拢当前客户信息
		//参数:无
		//返回值:无
		//*********************************************************************
		private void ibtCustomerOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Toggles the customer panel; tan-08 marks an open panel and tan-07 a closed one, the
			// same images step() uses.
			this.pnlCustomerData.Visible = !this.pnlCustomerData.Visible;//1

			if (this.pnlCustomerData.Visible)
			{
				this.ibtCustomerOpen.ImageUrl = "../Images/tan-08.gif";
			}
			else
			{
				this.ibtCustomerOpen.ImageUrl = "../Images/tan-07.gif";
			}
		}

		//*********************************************************************
		//方法名:ibtContractOpen_Click
		//功能:展开收拢当前认购信息
		//参数:无
		//返回值:无
		//*********************************************************************
		private void ibtContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Toggles the contract panel and shows houses and expenses with it when opened. If
			// customers exist, dgdExpense is then rebound from the XML, and modify and delete are
			// shown only when it has rows. Without customers only an alert is written, after the
			// toggle has already happened.
			this.pnlContractData.Visible = !this.pnlContractData.Visible;//1

			if (this.pnlContractData.Visible)
			{
				this.ibtContractOpen.ImageUrl = "../Images/tan-08.gif";
				this.pnlHouseData.Visible = true;
				this.dgdExpense.Visible = true;
			}
			else
			{
				this.ibtContractOpen.ImageUrl = "../Images/tan-07.gif";
			}

			//设置费用界面控钮可见
			if (this.dgdH2C.Items.Count == 0)
			{
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
			}
			else
			{
				this.RentExpenseTableSet();
				int nRowCount = this.dgdExpense.Items.Count;
				if (nRowCount == 0) //如果 Datagrid 中没有一行处于可修改状态
				{
					this.ibtCreateExpense.Visible = true;
					this.ibtModifyExpense.Visible = false;
					this.ibtDelExpense.Visible = false;
				}
				else
				{
					this.ibtCreateExpense.Visible = true;
					this.ibtModifyExpense.Visible = true;
					this.ibtDelExpense.Visible = true;
				}
			}
		}

		//*********************************************************************
		//方法名:Imagebutton9_Click
		//功能:展开收拢当前进程信息
		//参数:无
		//返回值:无
		//*********************************************************************
		private void Imagebutton9_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Opening the process panel needs at least one selected customer; the process grid's
			// visibility follows the panel.
			if (this.dgdH2C.Items.Count == 0)
			{
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
			}
			else
			{
				this.pnlProcessData.Visible = !this.pnlProcessData.Visible;//1
				this.dgdSaleTempProcess.Visible = this.pnlProcessData.Visible;

				if (this.pnlProcessData.Visible)
				{
					this.Imagebutton9.ImageUrl = "../Images/tan-08.gif";
				}
				else
				{
					this.Imagebutton9.ImageUrl = "../Images/tan-07.gif";
				}
			}
		}

		//*********************************************************************
		//方法名:step
		//功能:步骤链接函数
		//参数:stepNo：步骤编号
		//返回值:无
		//*********************************************************************
		private void step(int stepNo)
		{
			// Sets which panels and buttons show at each stage: 0 houses, 1 customers, 2 contract
			// data, 3 process. The open/closed images follow the panel left open, save and print
			// appear only from step 2 on, and payment stays hidden. Any other value skips the
			// switch, but the last two lines still tie the process and customer grids to their
			// panels.
			switch(stepNo)
			{
				case 0: //选择房屋
					this.pnlHouseData.Visible = true;
					this.pnlCustomerData.Visible = false;
					this.pnlContractData.Visible = false;
					this.pnlProcessData.Visible = false;
					this.ibtSaveContract.Visible = false;
					this.ibtPayment.Visible = false;
					this.ibtPrint.Visible = false;
					this.ibtCustomerOpen.ImageUrl = "../Images/tan-07.gif";
					this.ibtContractOpen.ImageUrl = "../Images/tan-07.gif";
					this.Imagebutton9.ImageUrl = "../Images/tan-07.gif";
					break;
				case 1 : //选择客户
					this.pnlHouseData.Visible = false;
					this.pnlCustomerData.Visible = true;
					this.pnlContractData.Visible = false;
					this.pnlProcessData.Visible = false;
					this.ibtSaveContract.Visible = false;
					this.ibtPayment.Visible = false;
					this.ibtPrint.Visible = false;
					this.ibtCustomerOpen.ImageUrl = "../Images/tan-08.gif";
					this.ibtContractOpen.ImageUrl = "../Images/tan-07.gif";
					this.Imagebutton9.ImageUrl = "../Images/tan-07.gif";
					break;
				case 2 : //合同数据
					this.pnlCustomerData.Visible = false;
					this.pnlContractData.Visible = true;
					this.pnlHouseData.Visible = true;
					this.pnlProcessData.Visible = false;
					this.ibtSaveContract.Visible = true;
					this.ibtPrint.Visible = true;
					this.ibtPayment.Visible = false;   //2004.11.16 租赁不存在付款过程
					this.ibtCustomerOpen.ImageUrl = "../Images/tan-07.gif";
					this.ibtContractOpen.ImageUrl = "../Images/tan-08.gif";
					this.Imagebutton9.ImageUrl = "../Images/tan-07.gif";
					break;
				case 3 : //进程查询
					this.dgdExpense.Visible = true;
					this.pnlHouseData.Visible = false;
					this.pnlCustomerData.Visible = false;
					this.pnlContractData.Visible = false;
					this.pnlProcessData.Visible = true;
					this.ibtSaveContract.Visible = true;
					this.ibtPrint.Visible = true;
					this.ibtPayment.Visible = false;
					this.ibtCustomerOpen.ImageUrl = "../Images/tan-07.gif";
					this.ibtContractOpen.ImageUrl = "../Images/tan-07.gif";
					this.Imagebutton9.ImageUrl = "../Images/tan-08.gif";
					break;
			}

			this.dgdSaleTempProcess.Visible = this.pnlProcessData.Visible;
			this.dgdH2C.Visible = this.pnlCustomerData.Visible;
		}

		//*********************************************************************
		//方法名:ibtCustomerNext_Click
		//功能:客户下一步

		//参数:无
		//返回值:无
		//*********************************************************************
		private void ibtCustomerNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Step 2 needs at least one customer in dgdH2C. The expense grid is rebuilt from the
			// XML, and modify and delete are offered only when it has rows.
			if (this.dgdH2C.Items.Count == 0)
			{
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
			}
			else
			{
				step(2);  //进入下一步

				//设置费用界面控钮可见
				this.RentExpenseTableSet();
				int nRowCount = this.dgdExpense.Items.Count;
				if (nRowCount == 0) //如果 Datagrid 中没有一行处于可修改状态
				{
					this.ibtCreateExpense.Visible = true;
					this.ibtModifyExpense.Visible = false;
					this.ibtDelExpense.Visible = false;
				}
				else
				{
					this.ibtCreateExpense.Visible = true;
					this.ibtModifyExpense.Visible = true;
					this.ibtDelExpense.Visible = true;
				}
			}
		}

		//*********************************************************************
		//方法名:ibtContractPrior_Click
		//功能:合同月数据上一步
		//参数:无
		//返回值:无
		//*********************************************************************
		private void ibtContractPrior_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Back from contract data to the customer step.
			step(1);
		}

		//*********************************************************************
		//方法名:ibtPrior_Click
		//功能:进程上一步
		//参数:无
		//返回值:无
		//*********************************************************************
		private void ibtPrior_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Back from the process view to contract data. The expense grid is rebuilt from the
			// XML only when it is empty; a bound grid is kept as it is.
			step(2);

			//设置费用界面控钮可见
			if (dgdExpense.Items.Count <= 0)
			{
				this.RentExpenseTableSet();
			}
			int nRowCount = this.dgdExpense.Items.Count;
			if (nRowCount == 0) //如果 Datagrid 中没有一行处于可修改状态
			{
				this.ibtCreateExpense.Visible = true;
				this.ibtModifyExpense.Visible = false;
				this.ibtDelExpense.Visible = false;
			}
			else
			{
				this.ibtCreateExpense.Visible = true;
				this.ibtModifyExpense.Visible = true;
				this.ibtDelExpense.Visible = true;
			}
		}

		//*********************************************************************
		//方法名:vCleanCustomerInfo
		//功能:清空客户基本信息
		//参数:无
		//返回值:无
		//*********************************************************************
		private void vCleanCustomerInfo()
		{
			// Clears the customer form for a new entry. The registered-address selections are
			// cleared, and sex and customer type go back to index 0. The county control and the
			// calendars are not changed here.
			this.txtCustomerName.Text = "";
			this.ddlCustomerSex.SelectedIndex = 0;
			this.txtFirstPhone.Text = "";
			this.ddlCustomerType.SelectedIndex = 0;
			this.txtNameSpell_com.Text = "";
			this.txtIncorporator_com.Text = "";
			this.ddlRegisteredAddress_Com.SelectedIndex = -1;
			this.txtBusinessLicenseNo_com.Text = "";
			this.txtMobile_com.Text = "";
			this.txtNameSpell.Text = "";
			this.ddlRegisteredAddress.SelectedIndex = -1;
			this.txtIDCode.Text = "";
			this.txtCompanyName.Text = "";
			this.txtMobile.Text = "";
			this.txtEPostNo.Text = "";
			this.txtPPostNo.Text = "";
			this.txtPAddress.Text = "";
			this.txtAddress.Text = "";
		}

		//*********************************************************************
		//方法名:ibtSearch_Click
		//功能:按名称搜索
		//参数:无
		//返回值:无
		//*********************************************************************
		private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Searches on name or spelling, as the radio list selects, using the text in txtName.
			this.DisplayCustomerNameList(this.txtName.Text);
		}

		private void dgdCustomer_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index is set before the search runs again with the same text, so
			// DisplayCustomerNameList keeps it if it is still within the new page count.
			this.dgdCustomer.CurrentPageIndex = e.NewPageIndex;
			this.DisplayCustomerNameList(this.txtName.Text);
		}

		private void dgdCustomer_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		//*********************************************************************
		//方法名:setExpenseButton
		//功能:设置费用控制按钮
		//参数:无
		//返回值:无
		//*********************************************************************
		private void setExpenseButton()
		{
			// With rows, selects the first one when none is selected, so modify and delete have a
			// target. With no rows, modify and delete are hidden. The create button is not changed
			// here.
			int nRowCount = this.dgdExpense.Items.Count;
			if (nRowCount == 0) //如果 Datagrid 中没有一行处于可修改状态
			{
				this.ibtModifyExpense.Visible = false;
				this.ibtDelExpense.Visible = false;
			}
			else
			{
				if (this.dgdExpense.SelectedIndex == -1)
				{
					this.dgdExpense.SelectedIndex = 0;
				}
				this.ibtModifyExpense.Visible = true;
				this.ibtDelExpense.Visible = true;
			}
		}

		//*********************************************************************
		//方法名:ibtCreateExpense_Click
		//功能:新增一项费用项目
		//参数:无
		//返回值:无
		//*********************************************************************
		private void ibtCreateExpense_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Opens the expense input panel in "New" mode with default values; nothing is written
			// until ibtExpenseSave_Click.
			this.setExpenseButton();
			this.txtExpenseOperate.Text = "New";
			this.DIV_Expense.Visible = true;  //显示费用项目明细界面

			//初始化费用详细项目界面
			this.InitExpenseProject("");
		}

		//*********************************************************************
		//方法名:ibtDelExpense_Click
		//功能:删除一项费用项目
		//参数:无
		//返回值:无
		//*********************************************************************
		private void ibtDelExpense_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Sets sOperateFlag to "Delete" on the selected item's XML element instead of removing
			// it, then rebuilds the grid, which skips such items. The first cell of the row is the
			// nRentExpenseID used in the XPath. If no element matches, the file is not saved.
			if (this.dgdExpense.SelectedIndex >= 0) 
			{
				string nPotentitalExpense = dgdExpense.SelectedItem.Cells[0].Text;
                    
				if (nPotentitalExpense != null) 
				{
					XmlDocument myDom = new XmlDocument();
					XmlNode nodeElement;
					int nUserID = this.nGetUserID();
					string xmlNode="PreConcert";
					lock(expenseFileLock)
					{
					myDom.Load(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
					string s= "PreConcert/User[@nUserID='"+nUserID.ToString()+"' and @sFunction='"+xmlNode+"']/RentExpense/ExpenseItem[@nRentExpenseID='"+nPotentitalExpense+"']";
					nodeElement = myDom.SelectSingleNode(s);
					if(nodeElement!=null)
					{
						((XmlElement)(nodeElement)).SetAttribute("sOperateFlag","Delete");		
						myDom.Save(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
					}
					}

					//刷新费用布局
					this.RentExpenseTableSet();
				}
			}
		}

		//*********************************************************************
		//方法名:InitExpenseProject
		//功能:初始化费用明细界面
		//参数:sExpenseID
		//返回值:无
		//*********************************************************************
		private void InitExpenseProject(string sExpenseID)
		{
			//计算租赁起始日期
			System.DateTime nF = System.DateTime.Now.Date;

			//指定费用项目
			this.InitExpenseName();

			//缴费周期
			this.InitPaymentCycle();

			//取币别
			this.initCurrencyType();

			//父费用项目
			this.IniParentProjectID(sExpenseID);

			//计算日期
			this.lblPaymentDate.Visible = true;
			// The input panel's dropdowns are filled before this point. Here the payment-date
			// calendar is put on today and the amount on 0.0. sExpenseID is passed on so that an
			// item being edited is left out of its own parent choices. ModifyExpense then
			// overwrites these defaults with the stored values.
			lblPaymentDate.Text = "<SCRIPT language=javascript>var lblPaymentDate=new rlCtrl('lblPaymentDate',"
				+nF.Year+","+nF.Month+","+nF.Day+");</SCRIPT>";

			//缴费标准
			this.txtPaymentValue.Text  = "0.0";  //初始默认为0
		}

		//*********************************************************************
		//方法名:IniParentProjectID
		//功能:初始化父费用项目
		//参数:sExpenseID
		//返回值:无
		//*********************************************************************
		private void IniParentProjectID(string sExpenseID)
		{
			//费用项目
			DataTable parent = new DataTable();
			// Builds the parent-item list with a first entry of ID -1, meaning no parent. Then
			// comes every ExpenseItem in the user's staged list, whatever its flag, except the one
			// whose nRentExpenseID equals sExpenseID. When dgdExpense has no rows, the XML is not
			// read and only the -1 entry is offered.
			parent.Columns.Add("ID");
			parent.Columns.Add("Value");
			DataRow dr = parent.NewRow();
			dr["ID"] = -1;
			dr["Value"] = "不属于其他项目";
			parent.Rows.Add(dr);

			//获取父项目(从集合中获取)
			int nRowCount = this.dgdExpense.Items.Count;
			if (nRowCount > 0)
			{
				XmlDocument myDom = new XmlDocument();
				XmlNode nodeElement;
				XmlNodeList nodeSet;
				IEnumerator  nodeOne;
				int nTempUserID = this.nGetUserID();
				string tempXmlNode="PreConcert";
				lock(expenseFileLock)
					myDom.Load(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
				string s1 = "PreConcert/User[@nUserID='" + nTempUserID.ToString() + "' and @sFunction='" + tempXmlNode + "']/RentExpense";
				nodeElement = myDom.SelectSingleNode(s1);
				if(nodeElement!=null)
				{
					nodeSet = nodeElement.ChildNodes;
					nodeOne = nodeSet.GetEnumerator(); 
					while(nodeOne.MoveNext())
					{
						nodeElement = (XmlNode)nodeOne.Current;
						if (sExpenseID != ((XmlElement)(nodeElement)).GetAttribute("nRentExpenseID").ToString())
						{
							dr = parent.NewRow();
							dr["ID"] = ((XmlElement)(nodeElement)).GetAttribute("nRentExpenseID").ToString();
							dr["Value"] = ((XmlElement)(nodeElement)).GetAttribute("sExpenseProjectName").ToString();
							parent.Rows.Add(dr);
						}
					}
				}
			}

			this.ddlParentProjectID.DataSource = parent;
			this.ddlParentProjectID.DataTextField = "Value";
			this.ddlParentProjectID.DataValueField = "ID";
			this.ddlParentProjectID.DataBind();
		}

		//*********************************************************************
		//方法名:InitExpenseName
		//功能:初始化费用项目
		//参数:无
		//返回值:无
		//*********************************************************************
		private void InitExpenseName()
		{
			//调用账
			string[] strReturn=new string[2];
			// Expense names come from the runtime parameters named RentPayment. nID becomes the
			// value that WriteHouseRentExpense stores as nExpenseProjectID, and
			// GetContractRentPrice looks up by that ID.
			string[] strField=new string[1];
			string[] strCondition=new string[1];
			strReturn[0]="nID";
			strReturn[1]="sParameterValue";
			strField[0]="sParameterName";
			strCondition[0]="='RentPayment'";
			RunTimeParameterDB RT3DB = new RunTimeParameterDB();
			RunTimeParameterDetail[] arrRentPayment = RT3DB.GetRunTimeParameterInfo(strReturn, strField, strCondition);
			DataTable table = ArraryToDataTable.rConvertArraryToDataTable(arrRentPayment, typeof(RunTimeParameterDetail));
			this.ddlExpenseProjectName.DataSource = table;
			this.ddlExpenseProjectName.DataValueField = "nID";
			this.ddlExpenseProjectName.DataTextField = "sParameterValue";
			this.ddlExpenseProjectName.DataBind();
		}

		//*********************************************************************
		//方法名:InitPaymentCycle
		//功能:初始化缴费周期
		//参数:无
		//返回值:无
		//*********************************************************************
		private void InitPaymentCycle()
		{
			//调用账
			string[] strReturn=new string[1];
			// Lists payment modes, passing empty field and condition strings to the lookup.
			string[] strField=new string[1];
			string[] strCondition=new string[1];
			strReturn[0]="*";
			strField[0]="";
			strCondition[0]="";
			HouseRentPaymentModeDB payment = new HouseRentPaymentModeDB();
			HouseRentPaymentModeDetail[] modes = payment.GetHouseRentPaymentModeInfo(strReturn, strField, strCondition);
			DataTable table = ArraryToDataTable.rConvertArraryToDataTable(modes, typeof(HouseRentPaymentModeDetail));
			this.ddlPaymentCycle.DataSource = table;
			// The value nPaymentModeID is later used by WriteHouseRentExpense to look up the
			// mode's name and type.
			this.ddlPaymentCycle.DataValueField = "nPaymentModeID";
			this.ddlPaymentCycle.DataTextField = "sPaymentCycle";
			this.ddlPaymentCycle.DataBind();
		}

		//*********************************************************************
		//方法名:initCurrencyType
		//功能:取币别
		//参数:无
		//返回值:无
		//*********************************************************************
		private void initCurrencyType()
		{
			//调用账
			string[] strReturn=new string[1];
			// Currencies are filtered by the current company. The code text is what
			// WriteHouseRentExpense stores and what ModifyExpense matches by text.
			string[] strField=new string[1];
			string[] strCondition=new string[1];
			int nCompanyID =nGetCompanyID();
			strReturn[0]="*";
			strField[0]="nCompanyID";
			strCondition[0]="='"+Convert.ToString(nCompanyID)+"'";
			CurrencySystemsDB currency = new CurrencySystemsDB();
			CurrencySystemsDetail[] modes = currency.GetCurrencySystemsInfo(strReturn, strField, strCondition);
			DataTable table = ArraryToDataTable.rConvertArraryToDataTable(modes, typeof(CurrencySystemsDetail));
			this.ddlsCurrencyType.DataSource = table;
			this.ddlsCurrencyType.DataValueField = "nID";
			this.ddlsCurrencyType.DataTextField = "sCurrencySystemCode";
			this.ddlsCurrencyType.DataBind();
		}

		//*********************************************************************
		//方法名:ibtModifyExpense_Click
		//功能:修改一项费用项目
		//参数:无
		//返回值:无
		//*********************************************************************
		private void ibtModifyExpense_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Loads the selected item into the input panel and then shows it.
			this.ModifyExpense();
			this.DIV_Expense.Visible = true;
		}

		//*********************************************************************
		//方法名:ModifyExpense
		//功能:修改一项费用项目
		//参数:无
		//返回值:无
		//*********************************************************************
		private void ModifyExpense()
		{
			// Puts the panel in "Modify" mode and loads the selected row's item from the XML into
			// the controls. SelectedItem must be non-null or reading Cells throws;
			// setExpenseButton ensures this by selecting row 0.
			this.txtExpenseOperate.Text = "Modify";

			string nPotentitalExpense = dgdExpense.SelectedItem.Cells[0].Text;

			//初始化费用详细项目界面
			this.InitExpenseProject(nPotentitalExpense);

			int nUserID = this.nGetUserID();
			string xmlNode="PreConcert";
			if (nPotentitalExpense != null) 
			{
				XmlDocument myDom = new XmlDocument();
				lock(expenseFileLock)
					myDom.Load(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
				XmlNode nodeElement;
				string s= "PreConcert/User[@nUserID='"+nUserID.ToString()+"' and @sFunction='"+xmlNode+"']/RentExpense/ExpenseItem[@nRentExpenseID='"+nPotentitalExpense+"']";
				nodeElement = myDom.SelectSingleNode(s);
				if(nodeElement!=null)
				{
					// Name, cycle and currency are matched by text, rate type and parent by value;
					// a value not found in its list leaves the default selection from
					// InitExpenseProject.
					if (this.ddlExpenseProjectName.Items.FindByText(((XmlElement)(nodeElement)).GetAttribute("sExpenseProjectName").ToString()) !=null)
					{
						this.ddlExpenseProjectName.SelectedIndex = -1;
						this.ddlExpenseProjectName.Items.FindByText(((XmlElement)(nodeElement)).GetAttribute("sExpenseProjectName").ToString()).Selected =true;
					}
					if (this.ddlPaymentCycle.Items.FindByText(((XmlElement)(nodeElement)).GetAttribute("sPaymentCycle").ToString()) !=null)
					{
						this.ddlPaymentCycle.SelectedIndex = -1;
						this.ddlPaymentCycle.Items.FindByText(((XmlElement)(nodeElement)).GetAttribute("sPaymentCycle").ToString()).Selected =true;
					}
					if (this.ddlsCurrencyType.Items.FindByText(((XmlElement)(nodeElement)).GetAttribute("sCurrencyType").ToString()) !=null)
					{
						this.ddlsCurrencyType.SelectedIndex = -1;
						this.ddlsCurrencyType.Items.FindByText(((XmlElement)(nodeElement)).GetAttribute("sCurrencyType").ToString()).Selected =true;
					}
					if (this.ddlExchangeRateType.Items.FindByValue(((XmlElement)(nodeElement)).GetAttribute("nExchangeRateType").ToString()) !=null)
					{
						this.ddlExchangeRateType.SelectedIndex = -1;
						this.ddlExchangeRateType.Items.FindByValue(((XmlElement)(nodeElement)).GetAttribute("nExchangeRateType").ToString()).Selected =true;
					}
					if (this.ddlParentProjectID.Items.FindByValue(((XmlElement)(nodeElement)).GetAttribute("nParentProjectID").ToString()) !=null)
					{
						this.ddlParentProjectID.SelectedIndex = -1;
						this.ddlParentProjectID.Items.FindByValue(((XmlElement)(nodeElement)).GetAttribute("nParentProjectID").ToString()).Selected =true;
					}

					this.txtPaymentValue.Text = ((XmlElement)(nodeElement)).GetAttribute("dlPaymentValue").ToString();
					this.txtExpenseRemark.Text = ((XmlElement)(nodeElement)).GetAttribute("sRemark").ToString();

					//显示日历
					System.DateTime dtTmep = System.DateTime.Parse(((XmlElement)(nodeElement)).GetAttribute("dtPaymentDate").ToString());
					this.lblPaymentDate.Text = "<SCRIPT language=javascript>var lblPaymentDate=new rlCtrl('lblPaymentDate',"
						+dtTmep.Year+","+dtTmep.Month+","+dtTmep.Day+");</SCRIPT>";
				}
			}
		}

		//*********************************************************************
		//方法名:ibtExpenseCancle_Click
		//功能:取消费用项目操作
		//参数:无
		//返回值:无
		//*********************************************************************
		private void ibtExpenseCancle_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//费用项目操作控制
			int nRowCount = this.dgdExpense.Items.Count;
			// Closes the panel without writing; modify and delete follow whether the grid has
			// rows.
			if (nRowCount == 0) //如果 Datagrid 中没有一行处于可修改状态
			{
				this.ibtModifyExpense.Visible = false;
				this.ibtDelExpense.Visible = false;
			}
			else
			{
				this.ibtModifyExpense.Visible = true;
				this.ibtDelExpense.Visible = true;
			}

			this.DIV_Expense.Visible = false;
		}

		//*********************************************************************
		//方法名:ibtSaveContract_Click
		//功能:保存合同
		//参数:无
		//返回值:无
		//*********************************************************************
		private void ibtSaveContract_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// step(2) runs first, so the contract view is what remains shown when the save fails
			// and returns without redirecting.
			step(2); //重新设置回到保存界面
			this.SaveContractAndH2C();
		}

		//*********************************************************************
		//方法名:InitHouseRentExpense
		//功能:初始化费用项目XML
		//参数:IsInit
		//返回值:无
		//*********************************************************************
		private int InitHouseRentExpense(string IsInit)
		{
			// Prepares the user's node in HouseRentExpense.xml while holding the lock. "Yes"
			// removes the existing node and appends a new, empty User/RentExpense pair. Any other
			// value keeps the existing items, re-marks every item not flagged "Delete" as "New",
			// removes the flagged ones, then saves and returns. When no User node exists, both
			// modes end with the empty pair appended. Always returns 0.
			int nUserID = this.nGetUserID();
			lock(expenseFileLock)
			{
			XmlDocument myDom = new XmlDocument();
			string tempXmlNode="PreConcert";
			myDom.Load(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
			XmlElement newElement;
			XmlNode nodeElement;

			string tempStr = "PreConcert/User[@nUserID='" + nUserID.ToString() + "' and @sFunction='" + tempXmlNode + "']";
			nodeElement = myDom.SelectSingleNode(tempStr);
			if(nodeElement!=null)
			{
				if (IsInit == "Yes")
				{
					// Removing the node lets the code below append a fresh, empty one.
					nodeElement.ParentNode.RemoveChild(nodeElement);
				}
				else
				{
					XmlNode nodeList;
					XmlNodeList nodeSet;
					IEnumerator nodeOne;  

					string tempStr1 = "PreConcert/User[@nUserID='" + nUserID.ToString() + "' and @sFunction='" + tempXmlNode + "']/RentExpense";
					nodeList= myDom.SelectSingleNode(tempStr1);
					if(nodeList!=null)
					{
						nodeSet = nodeList.ChildNodes;
						nodeOne = nodeSet.GetEnumerator(); 
						while(nodeOne.MoveNext())
						{ 
							nodeElement = (XmlNode)nodeOne.Current;
							if(((XmlElement)(nodeElement)).GetAttribute("sOperateFlag") != "Delete") //如果是已经入库的也设置为新增，前台不显示
								((XmlElement)(nodeElement)).SetAttribute("sOperateFlag","New");	
							else
							{
								nodeElement.ParentNode.RemoveChild(nodeElement);
							}
						}	
						// Saving and returning here skips the append below, so the existing list
						// is reused.
						myDom.Save(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
						return 0;
					}
				}
			}
		
			newElement= myDom.CreateElement("User");
			newElement.SetAttribute("nUserID", nUserID.ToString());
			newElement.SetAttribute("sFunction", tempXmlNode);

			XmlElement newList = myDom.CreateElement("RentExpense");
			newElement.AppendChild(newList); 
			myDom.DocumentElement.AppendChild(newElement);
			myDom.Save(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));

			return 0;
			}
		}

		//*********************************************************************
		//方法名:WriteHouseRentExpense
		//功能:写某合同项目到XML文件
		//参数:sFlag,nContractID,nRentExpenseID,RentDetail
		//返回值:无
		//*********************************************************************
		private int WriteHouseRentExpense(string sFlag,int nContractID,int nRentExpenseID,HouseRentExpenseDetail RentDetail)
		{
			// Writes one ExpenseItem into the user's RentExpense list while holding the lock, then
			// saves the file. "New" takes the values from the input panel and a new ID. "Modify"
			// removes the element with the given ID and appends a rebuilt one with the same ID.
			// "Init" copies a stored HouseRentExpenseDetail. Any other flag, or "Init" with a null
			// detail, writes nothing. Always returns 0.
			int nUserID = this.nGetUserID();
			lock(expenseFileLock)
			{
			string tempXmlNode="PreConcert";

			XmlDocument myDom = new XmlDocument();
			myDom.Load(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
			XmlNode nodeList;
			XmlElement newElement;
			XmlElement newList;

			//判断是否存在用户项目;不存在则建立
			string tempStr = "PreConcert/User[@nUserID='" + nUserID.ToString() + "' and @sFunction='" + tempXmlNode + "']/RentExpense";
			nodeList= myDom.SelectSingleNode(tempStr);
			if(nodeList==null)//结点建立
			{
				tempStr = "PreConcert/User[@nUserID='" + nUserID.ToString() + "' and @sFunction='" + tempXmlNode + "']";
				nodeList= myDom.SelectSingleNode(tempStr);
				if (nodeList!=null)
				{
					newElement = myDom.CreateElement("RentHouse");
					nodeList.AppendChild(newElement);
				}
				else
				{
					newElement = myDom.CreateElement("User");
					newElement.SetAttribute("nUserID", nUserID.ToString());
					newElement.SetAttribute("sFunction", tempXmlNode);

					newList= myDom.CreateElement("RentExpense");
					newElement.AppendChild(newList); 
				}

				tempStr = "PreConcert/User[@nUserID='" + nUserID.ToString() + "' and @sFunction='" + tempXmlNode + "']/RentExpense";
				nodeList= myDom.SelectSingleNode(tempStr);
			}

			//写入数据到XML文件
			//新建
			if (sFlag == "New")
			{			
				newElement = myDom.CreateElement("ExpenseItem");
				newElement.SetAttribute("nContractID", nContractID.ToString());
				newElement.SetAttribute("sCurrencyType", this.ddlsCurrencyType.SelectedItem.Text);
				newElement.SetAttribute("nExchangeRateType", this.ddlExchangeRateType.SelectedItem.Value);
				//随机生成主建进行识别用
				newElement.SetAttribute("nRentExpenseID",System.DateTime.Now.ToString("ddhhmmss"));
				newElement.SetAttribute("nExpenseProjectID", this.ddlExpenseProjectName.SelectedItem.Value);
				newElement.SetAttribute("sExpenseProjectName", this.ddlExpenseProjectName.SelectedItem.Text);
				if (this.ddlParentProjectID.SelectedItem.Value != null)
				{
					newElement.SetAttribute("nParentProjectID", this.ddlParentProjectID.SelectedItem.Value);
				}
				else
				{
					newElement.SetAttribute("nParentProjectID", "-1");
				}
				newElement.SetAttribute("sPaymentCycle", this.ddlPaymentCycle.SelectedItem.Text);
				// The payment date is the calendar's posted field, stored as posted; a missing
				// field makes ToString throw.
				newElement.SetAttribute("dtPaymentDate", Request.Params["txtlblPaymentDate"].ToString());
				newElement.SetAttribute("nPaymentModeID", this.ddlPaymentCycle.SelectedItem.Value);	
				newElement.SetAttribute("dlPaymentValue", this.txtPaymentValue.Text);
				newElement.SetAttribute("sRemark", this.txtExpenseRemark.Text);
				newElement.SetAttribute("nUserID", nUserID.ToString());

				//调用账
				HouseRentPaymentModeDB obj = new HouseRentPaymentModeDB();
				// The mode name and type are looked up by the cycle dropdown's value; when the
				// lookup returns null, both are stored empty.
				HouseRentPaymentModeDetail paymentObj = obj.GetHouseRentPaymentModeInfo(int.Parse(this.ddlPaymentCycle.SelectedItem.Value));
				if (paymentObj != null)
				{
					newElement.SetAttribute("sPaymentModeName", paymentObj.sPaymentModeName);
					newElement.SetAttribute("sPaymentModeType", paymentObj.sPaymentModeType);
				}
				else
				{
					newElement.SetAttribute("sPaymentModeName", "");
					newElement.SetAttribute("sPaymentModeType", "");
				}

				newElement.SetAttribute("sOperateFlag","New");

				nodeList.AppendChild(newElement);
				myDom.Save(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
			}
			//修改
			else if (sFlag == "Modify")
			{
				//删除已经存在的数据

				string tempStr1 = "PreConcert/User[@nUserID='" + nUserID.ToString() + "' and @sFunction='" + tempXmlNode + "']/RentExpense/ExpenseItem[@nRentExpenseID='" + nRentExpenseID.ToString() + "']";
				XmlNode nodeExpense;
				// Removing the element and then appending the replacement moves the edited item to
				// the end of the list, and so to the end of dgdExpense.
				nodeExpense = myDom.SelectSingleNode(tempStr1);
				if (nodeExpense != null)
					nodeExpense.ParentNode.RemoveChild(nodeExpense);

				newElement = myDom.CreateElement("ExpenseItem");
				newElement.SetAttribute("nContractID", nContractID.ToString());
				newElement.SetAttribute("sCurrencyType", this.ddlsCurrencyType.SelectedItem.Text);
				newElement.SetAttribute("nExchangeRateType", this.ddlExchangeRateType.SelectedItem.Value);
				//沿用原有主键进行识别用
				newElement.SetAttribute("nRentExpenseID", nRentExpenseID.ToString());
				newElement.SetAttribute("nExpenseProjectID", this.ddlExpenseProjectName.SelectedItem.Value);
				newElement.SetAttribute("sExpenseProjectName", this.ddlExpenseProjectName.SelectedItem.Text);
				if (this.ddlParentProjectID.SelectedItem.Value != null)
				{
					newElement.SetAttribute("nParentProjectID", this.ddlParentProjectID.SelectedItem.Value);
				}
				else
				{
					newElement.SetAttribute("nParentProjectID", "-1");
				}

				newElement.SetAttribute("sPaymentCycle", this.ddlPaymentCycle.SelectedItem.Text);
				newElement.SetAttribute("dtPaymentDate", Request.Params["txtlblPaymentDate"].ToString());
				newElement.SetAttribute("nPaymentModeID", this.ddlPaymentCycle.SelectedItem.Value);	
				newElement.SetAttribute("dlPaymentValue", this.txtPaymentValue.Text);
				newElement.SetAttribute("sRemark", this.txtExpenseRemark.Text);
				newElement.SetAttribute("nUserID", nUserID.ToString());

				//调用账
				HouseRentPaymentModeDB obj = new HouseRentPaymentModeDB();
				HouseRentPaymentModeDetail paymentObj = obj.GetHouseRentPaymentModeInfo(int.Parse(this.ddlPaymentCycle.SelectedItem.Value));
				if (paymentObj != null)
				{
					newElement.SetAttribute("sPaymentModeName", paymentObj.sPaymentModeName);
					newElement.SetAttribute("sPaymentModeType", paymentObj.sPaymentModeType);
				}
				else
				{
					newElement.SetAttribute("sPaymentModeName", "");
					newElement.SetAttribute("sPaymentModeType", "");
				}

				newElement.SetAttribute("sOperateFlag","Modify");

				nodeList.AppendChild(newElement);
				myDom.Save(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
			}

			//利于初始化
			if (sFlag == "Init" && RentDetail != null)
			{
				newElement = myDom.CreateElement("ExpenseItem");
				newElement.SetAttribute("nContractID", RentDetail.nContractID.ToString());
				newElement.SetAttribute("sCurrencyType", RentDetail.sCurrencyType);
				newElement.SetAttribute("nExchangeRateType", RentDetail.nExchangeRateType.ToString());
				newElement.SetAttribute("nRentExpenseID", RentDetail.nRentExpenseID.ToString());
				newElement.SetAttribute("nExpenseProjectID", RentDetail.nExpenseProjectID.ToString());
				newElement.SetAttribute("sExpenseProjectName", RentDetail.sExpenseProjectName);
				newElement.SetAttribute("nParentProjectID", RentDetail.nParentProjectID.ToString());
				newElement.SetAttribute("sPaymentCycle", RentDetail.sPaymentCycle);
				newElement.SetAttribute("dtPaymentDate", RentDetail.dtPaymentDate.ToString());
				newElement.SetAttribute("nPaymentModeID", RentDetail.nPaymentModeID.ToString());	
				newElement.SetAttribute("dlPaymentValue", RentDetail.dlPaymentValue.ToString());
				newElement.SetAttribute("sRemark", RentDetail.sRemark);
				newElement.SetAttribute("nUserID", RentDetail.nUserID.ToString());
				newElement.SetAttribute("sPaymentModeName", RentDetail.sPaymentModeName);
				newElement.SetAttribute("sPaymentModeType", RentDetail.sPaymentModeType);
				
				// "Init" marks items loaded from the database, as distinct from the "New" and
				// "Modify" items made on this page.
				newElement.SetAttribute("sOperateFlag","Init");

				nodeList.AppendChild(newElement);
				myDom.Save(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
			}
			}
			return 0;
		}

		//*********************************************************************
		//方法名:ibtExpenseSave_Click
		//功能:费用项目保存
		//参数:无
		//返回值:无
		//*********************************************************************
		private void ibtExpenseSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Writes the panel according to txtExpenseOperate. For "Modify" the ID comes from the
			// first cell of the selected expense row. nContractID is parsed from txtContractID and
			// stored on the item. On success the panel closes, the grid is rebuilt and the buttons
			// are reset.
			string opt = this.txtExpenseOperate.Text;
			if (opt == null || opt == "")
				return;

			int nContractID = int.Parse(this.txtContractID.Text);
			int nRentExpenseID = 0;
			if (opt == "New") 
			{
				nRentExpenseID = 0;//新建默认为0
			}
			else if (opt == "Modify")
			{
				nRentExpenseID = int.Parse(dgdExpense.SelectedItem.Cells[0].Text);
			}
			int nMark = WriteHouseRentExpense(opt,nContractID,nRentExpenseID,null);

			if (nMark >= 0)
			{
				this.DIV_Expense.Visible = false;
				//刷新费用布局
				this.RentExpenseTableSet();
				this.setExpenseButton();
			}
		}

		//*********************************************************************
		//方法名:RentExpenseTableSet
		//功能:费用项设置显示
		//参数:无
		//返回值:无
		//*********************************************************************
		private void RentExpenseTableSet()
		{
			// Rebuilds dgdExpense from the user's staged items, skipping those flagged "Delete".
			// nExchangeRateType becomes a caption: "0" shows the actual-rate text and any other
			// value the contract-rate text. If the user has no list node, the method returns early
			// and the grid keeps its previous binding.
			int nUserID = this.nGetUserID();
			string xmlNode="PreConcert";

			XmlDocument myDom = new XmlDocument();
			XmlNode nodeList, nodeElement;	
			DataTable schemaTable = new DataTable();
			schemaTable.Columns.Add("nContractID");
			schemaTable.Columns.Add("sCurrencyType");
			schemaTable.Columns.Add("nExchangeRateType");
			schemaTable.Columns.Add("nRentExpenseID");
			schemaTable.Columns.Add("sExpenseProjectName"); 
			schemaTable.Columns.Add("nParentProjectID");
			schemaTable.Columns.Add("sPaymentCycle");
			schemaTable.Columns.Add("dtPaymentDate");
			schemaTable.Columns.Add("nPaymentModeID");
			schemaTable.Columns.Add("dlPaymentValue");
			schemaTable.Columns.Add("sRemark");
			schemaTable.Columns.Add("nUserID");
			schemaTable.Columns.Add("sPaymentModeName");
			schemaTable.Columns.Add("sPaymentModeType");

			lock(expenseFileLock)
				myDom.Load(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));

			string tempStr = "PreConcert/User[@nUserID='" + nUserID.ToString() + "' and @sFunction='" + xmlNode + "']/RentExpense";
			nodeList= myDom.SelectSingleNode(tempStr);
			if(nodeList==null)
				return;

			XmlNodeList nodeSet;
			nodeSet = nodeList.ChildNodes;

			IEnumerator nodeOne;  
			nodeOne = nodeSet.GetEnumerator(); 
			while(nodeOne.MoveNext())
			{ 
				nodeElement = (XmlNode)nodeOne.Current;

				if(((XmlElement)(nodeElement)).GetAttribute("sOperateFlag") != "Delete") 
				{
					DataRow dr = schemaTable.NewRow();
					dr["nContractID"] = ((XmlElement)(nodeElement)).GetAttribute("nContractID");
					dr["sCurrencyType"] = ((XmlElement)(nodeElement)).GetAttribute("sCurrencyType");
					if (((XmlElement)(nodeElement)).GetAttribute("nExchangeRateType").ToString() == "0")
						dr["nExchangeRateType"] = "实际汇率";
					else
						dr["nExchangeRateType"] = "合同汇率";
					dr["nRentExpenseID"] = ((XmlElement)(nodeElement)).GetAttribute("nRentExpenseID");
					dr["sExpenseProjectName"] = ((XmlElement)(nodeElement)).GetAttribute("sExpenseProjectName"); 
					dr["nParentProjectID"] = ((XmlElement)(nodeElement)).GetAttribute("nParentProjectID");
					dr["sPaymentCycle"] = ((XmlElement)(nodeElement)).GetAttribute("sPaymentCycle");
					dr["dtPaymentDate"] = ((XmlElement)(nodeElement)).GetAttribute("dtPaymentDate");
					dr["nPaymentModeID"] = ((XmlElement)(nodeElement)).GetAttribute("nPaymentModeID");
					dr["dlPaymentValue"] = ((XmlElement)(nodeElement)).GetAttribute("dlPaymentValue");
					dr["sRemark"] = ((XmlElement)(nodeElement)).GetAttribute("sRemark");
					dr["nUserID"] = ((XmlElement)(nodeElement)).GetAttribute("nUserID");
					dr["sPaymentModeName"] = ((XmlElement)(nodeElement)).GetAttribute("sPaymentModeName");
					dr["sPaymentModeType"] = ((XmlElement)(nodeElement)).GetAttribute("sPaymentModeType");
					schemaTable.Rows.Add(dr);	
				}
			}

			this.dgdExpense.DataSource = schemaTable;
			this.dgdExpense.DataBind();

		}

		//*********************************************************************
		//方法名:SetRentProcessStatus
		//功能:设置销售进程状态
		//参数:nCompleteStatus,dtFinishTime,nSystemOperateID
		//返回值:无
		//*********************************************************************
		private void SetRentProcessStatus(int nCompleteStatus, System.DateTime dtFinishTime, int nSystemOperateID)
		{
			// Finds the first process item of the user with the given nSystemOperateID and sets
			// its completion status and finish time. An item still flagged "New" keeps that flag;
			// any other becomes "Modify". When no item matches, the file is saved unchanged.
			int nUserID = this.nGetUserID();
			XmlDocument myDom = new XmlDocument();
			XmlNode newNode;

			string xmlNode = "PreConcert";

			myDom.Load(Server.MapPath("..\\HouseRent\\HouseRentProcess.xml"));
			string s1 = "PreConcert/User[@nUserID='" + nUserID.ToString() + "' and @sFunction='" + xmlNode + "']/RentProcess/ProcessItem[@nSystemOperateID='" + nSystemOperateID.ToString() + "']";
			newNode = myDom.SelectSingleNode(s1);
			if(newNode!=null)
			{
				if (((XmlElement)(newNode)).GetAttribute("sOperateFlag").ToString() != "New")
				{
					((XmlElement)(newNode)).SetAttribute("sOperateFlag", "Modify");
				}
				((XmlElement)(newNode)).SetAttribute("nCompleteStatus", nCompleteStatus.ToString());
				((XmlElement)(newNode)).SetAttribute("dtFinishTime", dtFinishTime.ToString());
			}

			myDom.Save(Server.MapPath("..\\HouseRent\\HouseRentProcess.xml"));
		}

		//*********************************************************************
		//方法名:WriteHouseRentProcess
		//功能:写某合同销售进程列表(临时协议)--->进程出租数据添加生成规则，针对临时协议签订日期和正式合同签订日期之间的时间也加入计算即生成协议进程的时限
		//参数:table,sFlag
		//返回值:无
		//*********************************************************************
		private void WriteHouseRentProcess(DataTable table, string sFlag)
		{
			// Replaces the user's node in HouseRentProcess.xml with a new one holding one
			// ProcessItem per table row, each flagged with sFlag. For "New", each row's
			// nTimeInterval days is added in turn to the temporary-contract date, or to today when
			// that date is not posted. Starting from day D with intervals 3 and 7, the limits are
			// D+3 and D+10. An empty table still leaves an empty User node.
			int nUserID = this.nGetUserID();
			string xmlNode="PreConcert";
			XmlDocument myDom = new XmlDocument();
			CheckData check = new CheckData();
			XmlNode newNode;
			myDom.Load(Server.MapPath("..\\HouseRent\\HouseRentProcess.xml"));
		
			//写入数据到XML文件---每次操作都删除重新生成
			//删除原有属性
			string tempStr = "PreConcert/User[@nUserID='" + nUserID.ToString() + "' and @sFunction='" + xmlNode + "']";
			newNode = myDom.SelectSingleNode(tempStr);
			if(newNode != null)
				newNode.ParentNode.RemoveChild(newNode);

			//结点建立
			XmlElement newElement;
			newElement= myDom.CreateElement("User");
			newElement.SetAttribute("nUserID",nUserID.ToString());
			newElement.SetAttribute("sFunction",xmlNode);
			XmlElement newList;
			newList = myDom.CreateElement("RentProcess");
			newElement.AppendChild(newList); 

			int i, nRowCount;
			nRowCount = table.Rows.Count;
			if (nRowCount > 0) //有销售进程----最后一个进程延迟1天->合同签订核心标志性物品，其他基础流程也要修改
			{
				System.DateTime BeginDate = System.DateTime.Now;
				//开始时间为临时合同签订时间
				if (Request.Params["txtlblTempContractDate"]!=null && check.IfStrtoDateTime(Request.Params["txtlblTempContractDate"]))
				{
					BeginDate = System.DateTime.Parse(Request.Params["txtlblTempContractDate"]);
				}

				for (i = 0; i < nRowCount; i++)
				{
					//进程完成日期初始化
					if (sFlag == "New")
					{
						BeginDate = BeginDate.AddDays(int.Parse(table.Rows[i]["nTimeInterval"].ToString()));
					}
				
					XmlElement newProcess = myDom.CreateElement("ProcessItem");	
					
					newProcess.SetAttribute("nCompleteStatus", table.Rows[i]["nCompleteStatus"].ToString());	
					newProcess.SetAttribute("nContractID", table.Rows[i]["nContractID"].ToString());
					newProcess.SetAttribute("sCurrencySystemCode", table.Rows[i]["sCurrencySystemCode"].ToString());
					newProcess.SetAttribute("sDescription", table.Rows[i]["sDescription"].ToString());
					newProcess.SetAttribute("nExpenseProjectID", table.Rows[i]["nExpenseProjectID"].ToString());
					newProcess.SetAttribute("sExpenseProjectName", table.Rows[i]["sExpenseProjectName"].ToString());
					newProcess.SetAttribute("dtFinishTime", table.Rows[i]["dtFinishTime"].ToString());
					// "Init" copies the stored limit as text; any other flag stores the computed
					// date in short-date form.
					newProcess.SetAttribute("dtFinishTimeLimit", sFlag == "Init" ? table.Rows[i]["dtFinishTimeLimit"].ToString() : BeginDate.ToShortDateString());	//_限制完成时间
					newProcess.SetAttribute("nFundTypeID", table.Rows[i]["nFundTypeID"].ToString());
					newProcess.SetAttribute("sItemName", table.Rows[i]["sItemName"].ToString());
					newProcess.SetAttribute("dlLateDeratePay", table.Rows[i]["dlLateDeratePay"].ToString());
					newProcess.SetAttribute("dlLateFeePayed", table.Rows[i]["dlLateFeePayed"].ToString());
					newProcess.SetAttribute("dlLateFeePayLeft", table.Rows[i]["dlLateFeePayLeft"].ToString());
					newProcess.SetAttribute("dlLateFeeToPay", table.Rows[i]["dlLateFeeToPay"].ToString());
					newProcess.SetAttribute("dlMoneyPayed", table.Rows[i]["dlMoneyPayed"].ToString());
					newProcess.SetAttribute("dlMoneyPayLeft", table.Rows[i]["dlMoneyPayLeft"].ToString());
					newProcess.SetAttribute("dlMoneyToPay", table.Rows[i]["dlMoneyToPay"].ToString());
					newProcess.SetAttribute("sPaymentTypeName", table.Rows[i]["sPaymentTypeName"].ToString());
					newProcess.SetAttribute("nPrefixProcess", table.Rows[i]["nPrefixProcess"].ToString());
					newProcess.SetAttribute("dlPrincipalDeratePay", table.Rows[i]["dlPrincipalDeratePay"].ToString());
					newProcess.SetAttribute("nProcessOrder", table.Rows[i]["nProcessOrder"].ToString());
					newProcess.SetAttribute("nProductType", table.Rows[i]["nProductType"].ToString());
					// Project and user come from the current page context, not from the table
					// rows.
					newProcess.SetAttribute("nProjectID", this.nGetProjectID().ToString());
					newProcess.SetAttribute("sRemark", table.Rows[i]["sRemark"].ToString());
					newProcess.SetAttribute("nUserID", this.nGetUserID().ToString());
					newProcess.SetAttribute("nSystemOperateID", table.Rows[i]["nSystemOperateID"].ToString());
					newProcess.SetAttribute("nRentProcessID",table.Rows[i]["nRentProcessID"].ToString());

					newProcess.SetAttribute("sOperateFlag",sFlag);

					newList.AppendChild(newProcess); 
				}
			}

			myDom.DocumentElement.AppendChild(newElement);
			myDom.Save(Server.MapPath("..\\HouseRent\\HouseRentProcess.xml"));
		}

		//*********************************************************************
		//方法名:DisplayHouseRentProcess
		//功能:显示临时协议进程
		//参数:无
		//返回值:无
		//*********************************************************************
		private void DisplayHouseRentProcess()
		{
			// Rebuilds dgdSaleTempProcess from the user's staged process items, skipping those
			// flagged "Delete". The grid's EditItemIndex, set by ibtEditProcess_Click, decides
			// which row is rendered for editing. Without a node, the method returns early and the
			// grid keeps its previous binding.
			int nUserID = this.nGetUserID();
			XmlDocument myDom = new XmlDocument();
			string xmlNode="PreConcert";
			myDom.Load(Server.MapPath("..\\HouseRent\\HouseRentProcess.xml"));

			XmlNode nodeList, nodeElement;	
			string tempStr = "PreConcert/User[@nUserID='" + nUserID.ToString() + "' and @sFunction='" + xmlNode + "']/RentProcess";
			nodeList= myDom.SelectSingleNode(tempStr);
			if(nodeList==null)
				return;

			DataTable schemaTable = new DataTable();
			schemaTable.Columns.Add("nCompleteStatus");	
			schemaTable.Columns.Add("nContractID");
			schemaTable.Columns.Add("sCurrencySystemCode");
			schemaTable.Columns.Add("dtFinishTime");
			schemaTable.Columns.Add("sDescription");
			schemaTable.Columns.Add("nExpenseProjectID");
			schemaTable.Columns.Add("sExpenseProjectName");
			schemaTable.Columns.Add("dtFinishTimeLimit");
			schemaTable.Columns.Add("nFundTypeID");
			schemaTable.Columns.Add("sItemName");
			schemaTable.Columns.Add("nPrefixProcess");
			schemaTable.Columns.Add("sRemark");
			schemaTable.Columns.Add("nProcessOrder");
			schemaTable.Columns.Add("nProductType");
			schemaTable.Columns.Add("nSystemOperateID");
			schemaTable.Columns.Add("nRentProcessID");

			XmlNodeList nodeSet;
			nodeSet = nodeList.ChildNodes;
			IEnumerator nodeOne;  
			nodeOne = nodeSet.GetEnumerator();
			while(nodeOne.MoveNext())
			{ 
				nodeElement = (XmlNode)nodeOne.Current;
				if(((XmlElement)(nodeElement)).GetAttribute("sOperateFlag") != "Delete") 
				{
					DataRow dr = schemaTable.NewRow();
					dr["nCompleteStatus"] = ((XmlElement)(nodeElement)).GetAttribute("nCompleteStatus");	
					dr["nContractID"] = ((XmlElement)(nodeElement)).GetAttribute("nContractID");
					dr["sCurrencySystemCode"] = ((XmlElement)(nodeElement)).GetAttribute("sCurrencySystemCode");
					dr["dtFinishTime"] = ((XmlElement)(nodeElement)).GetAttribute("dtFinishTime");
					dr["sDescription"] = ((XmlElement)(nodeElement)).GetAttribute("sDescription");
					dr["nExpenseProjectID"] = ((XmlElement)(nodeElement)).GetAttribute("nExpenseProjectID");
					dr["sExpenseProjectName"] = ((XmlElement)(nodeElement)).GetAttribute("sExpenseProjectName");
					dr["dtFinishTimeLimit"] = ((XmlElement)(nodeElement)).GetAttribute("dtFinishTimeLimit");
					dr["nFundTypeID"] = ((XmlElement)(nodeElement)).GetAttribute("nFundTypeID");
					dr["sItemName"] = ((XmlElement)(nodeElement)).GetAttribute("sItemName");
					dr["sRemark"] = ((XmlElement)(nodeElement)).GetAttribute("sRemark");
					dr["nPrefixProcess"] = ((XmlElement)(nodeElement)).GetAttribute("nPrefixProcess");
					dr["nProcessOrder"] = ((XmlElement)(nodeElement)).GetAttribute("nProcessOrder");
					dr["nProductType"] = ((XmlElement)(nodeElement)).GetAttribute("nProductType");
					dr["nSystemOperateID"] = ((XmlElement)(nodeElement)).GetAttribute("nSystemOperateID");
					dr["nRentProcessID"] = ((XmlElement)(nodeElement)).GetAttribute("nRentProcessID");
					schemaTable.Rows.Add(dr);	
				}
			}

			this.dgdSaleTempProcess.DataSource = schemaTable;
			this.dgdSaleTempProcess.DataBind();
		}

		//*********************************************************************
		//方法名:WriteRentHouseMes
		//功能:写合同对应的房屋信息
		//参数:nContractID
		//返回值:成功返回0，失败返回-1
		//*********************************************************************
		private int WriteRentHouseMes(int nContractID)
		{
			// Replaces the user's node in PreConcert.xml with a RentHouse list built from the
			// house grid and a Customer list with one item per row of dgdH2C. Each customer item
			// is tagged with the contract ID and contract type 0. Returns 0 on success and -1 when
			// any step throws, including a missing file.
			int nUserID = this.nGetUserID();
			string xmlNode="PreConcert";
			XmlDocument myDom = new XmlDocument();

			try
			{
			myDom.Load(Server.MapPath("..\\HouseRent\\PreConcert.xml"));
			XmlNode nodeElement;
			//判断是否存在已有内容，存在则删除，这里限制到某一合同则删除该合同对应的房屋信息
			string tempStr = "PreConcert/User[@nUserID='" + nUserID.ToString() + "' and @sFunction='" + xmlNode + "']";
			nodeElement = myDom.SelectSingleNode(tempStr);
			if(nodeElement!=null)
				nodeElement.ParentNode.RemoveChild(nodeElement);
			
			//结点建立
			XmlElement newElement;
			newElement= myDom.CreateElement("User");
			newElement.SetAttribute("nUserID",nUserID.ToString());
			newElement.SetAttribute("sFunction",xmlNode);
			XmlElement newList;
			newList = myDom.CreateElement("RentHouse");
			newElement.AppendChild(newList); 
			
			int i;
			for( i = 0; i < this.dgdHouseMes.Items.Count; i++)
			{
				XmlElement node;
				node = myDom.CreateElement("HouseItem");
				//按日期标注房屋信息
				node.SetAttribute("nHouseID", this.dgdHouseMes.Items[i].Cells[0].Text);
				node.SetAttribute("sBuildingName", this.dgdHouseMes.Items[i].Cells[1].Text);	
				node.SetAttribute("sHouseNo", this.dgdHouseMes.Items[i].Cells[2].Text);
				node.SetAttribute("dlBuildArea", this.dgdHouseMes.Items[i].Cells[3].Text);	
				node.SetAttribute("dlHouseRentPrice", this.dgdHouseMes.Items[i].Cells[4].Text);
				newList.AppendChild(node); 
			}

			//客户定义
			XmlElement oHM;
			oHM = myDom.CreateElement("Customer");
			newElement.AppendChild(oHM); 
			int j;
			for( j = 0; j < this.dgdH2C.Items.Count; j++)
			{
				XmlElement newHM;
				newHM = myDom.CreateElement("HouseItem");
				newHM.SetAttribute("nContractID", nContractID.ToString());
				newHM.SetAttribute("nCustomerID", this.dgdH2C.Items[j].Cells[0].Text);	
				newHM.SetAttribute("sCustomerName", this.dgdH2C.Items[j].Cells[1].Text); 
				newHM.SetAttribute("nOperatorID", this.dgdH2C.Items[j].Cells[5].Text); 
				//租赁合同
				newHM.SetAttribute("nContractType", "0"); 

				oHM.AppendChild(newHM); 
			}

			myDom.DocumentElement.AppendChild(newElement);
			myDom.Save(Server.MapPath("..\\HouseRent\\PreConcert.xml"));
			//OK
			return 0;
			}
			catch 
			{
				return -1;
			}
		}

		/// <summary>
		/// Any command in the expense grid, not only Select, makes that row the selected one that
		/// modify, delete and save then act on.
		/// </summary>
		private void dgdExpense_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			this.dgdExpense.SelectedIndex = e.Item.ItemIndex;
		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Leaves the page without saving; the staged XML nodes stay in the files as they are.
			Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID=" + this.txtHouseID.Text);
		}

		private void ibtPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}

		private void ibtPayment_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}

		private void ibtOK_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The process view needs at least one customer, like the other step changes.
			if (this.dgdH2C.Items.Count == 0)
			{
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
			}
			else
			{
				step(3);  //显示销售进程
			}
		}

		private void dgdSaleTempProcess_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Only the Select command changes the process grid's selection.
			if(e.CommandName=="Select")
			{
				this.dgdSaleTempProcess.SelectedIndex = e.Item.ItemIndex;
			}
		}

		private void ibtEditProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // txtProcessIndex holds a 1-based row number, so 1 selects row 0; text that does not
            // parse ends the handler. An index beyond the rows leaves SelectedItem null, and the
            // handler then returns. Otherwise the row's first cell is kept in txtnRentProcessID,
            // the row is put in edit mode and the grid is rebound. Save is then shown in place of
            // Edit.
            int Index = -1;
            try
            {
                Index = int.Parse(this.txtProcessIndex.Text) - 1;
            }
            catch
            {
                return;
            }

			this.dgdSaleTempProcess.SelectedIndex = Index;
			if (this.dgdSaleTempProcess.SelectedItem == null)
				return;
			int nID = int.Parse(dgdSaleTempProcess.SelectedItem.Cells[0].Text);
			txtnRentProcessID.Text = nID.ToString();

			this.ibtEditProcess.Visible = false; //修改按钮不可见
			this.ibtProcessSave.Visible = true; // 保存按钮可见
			this.dgdSaleTempProcess.EditItemIndex = this.dgdSaleTempProcess.SelectedIndex;
			this.DisplayHouseRentProcess();
		}

		/// <summary>
		/// Takes the new limit date and description from the txtFinishTimeLimit and txtDescription
		/// boxes in the edited row. An unparsable date shows an alert and leaves the row in edit
		/// mode. The ProcessItem with the saved nRentProcessID gets both values, and its flag
		/// becomes "Modify" unless it is "New". Afterwards edit mode ends, the grid is rebuilt and
		/// the Edit button returns.
		/// </summary>
		private void ibtProcessSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CALDETEC.Web.Toolkit.CheckData check = new CALDETEC.Web.Toolkit.CheckData();
			// Needs both a selected row and a row in edit mode, which ibtEditProcess_Click sets
			// together.
			if (this.dgdSaleTempProcess.SelectedItem == null ||this.dgdSaleTempProcess.EditItemIndex==-1) //如果 Datagrid 中没有一行处于编辑状态
				return;

			TextBox txtFinishTimeLimitE;
			TextBox txtDescriptionE;
			txtFinishTimeLimitE=(TextBox)dgdSaleTempProcess.SelectedItem.FindControl("txtFinishTimeLimit");
			txtDescriptionE=(TextBox)dgdSaleTempProcess.SelectedItem.FindControl("txtDescription");
			string nFinishTimeLimitE = txtFinishTimeLimitE.Text;
			if (!check.IfStrtoDateTime(nFinishTimeLimitE))
			{
				Response.Write("<script language = 'javascript'>alert('请正确填写您修改的日期！');</script>");
				return ;
			}
			string nDescriptionE = txtDescriptionE.Text;
			int nRentProcessID = int.Parse(this.txtnRentProcessID.Text);
			
			//修改XML
			int nUserID = this.nGetUserID();
			XmlDocument myDom = new XmlDocument();
			XmlNode nodeElement;
			string xmlNode="PreConcert";
			myDom.Load(Server.MapPath("..\\HouseRent\\HouseRentProcess.xml"));
			string tempStr = "PreConcert/User[@nUserID='" + nUserID.ToString() + "' and @sFunction='" + xmlNode + "']/RentProcess/ProcessItem[@nRentProcessID='" + nRentProcessID.ToString() + "']";
			nodeElement = myDom.SelectSingleNode(tempStr);
			if(nodeElement!=null)
			{
				if (((XmlElement)(nodeElement)).GetAttribute("sOperateFlag").ToString() != "New")
				{
					((XmlElement)(nodeElement)).SetAttribute("sOperateFlag", "Modify");
				}
				((XmlElement)(nodeElement)).SetAttribute("dtFinishTimeLimit", nFinishTimeLimitE);
				((XmlElement)(nodeElement)).SetAttribute("sDescription", nDescriptionE);
			}
			// The file is saved even when no item matched the ID, leaving it unchanged.
			myDom.Save(Server.MapPath("..\\HouseRent\\HouseRentProcess.xml"));

			//重新显示进程界面状态
			this.dgdSaleTempProcess.EditItemIndex = -1;
			this.DisplayHouseRentProcess();
			this.ibtEditProcess.Visible = true;
			this.ibtProcessSave.Visible = false;	
			this.dgdSaleTempProcess.SelectedIndex = -1;
		}
	}
}
