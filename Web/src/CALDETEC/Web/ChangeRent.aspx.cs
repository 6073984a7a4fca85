/*
 * Drives the page that records a rent change on an existing house-rent contract. On the first
 * request it reads the operation code, house ID and contract ID from the query, loads the
 * contract's houses, customers, terms, expenses and process steps, and fills the form. A later
 * click on the save button turns the form into a rent event and a change-rent record and passes
 * both to the business layer. Expense and process lines are staged per user in shared XML files
 * under the HouseRent folder, keyed by user ID and the function name PreConcert, and the expense
 * grid is rebuilt from that staging on every request. Date pickers are script blocks inside
 * labels, and the chosen dates come back as posted fields named txtlbl plus the label ID, which
 * both the date reload and the save read.
 */
namespace CALDETEC.Web
{
	using System;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;
	using System.Collections;
	/// <summary>
	/// Between requests all state lives in control values, view state and the XML staging files;
	/// the class keeps no fields other than its controls and the lock.
	/// </summary>
	public class ChangeRent : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Label lblHouse;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpen;
		protected System.Web.UI.WebControls.Label lblHouseName;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.CheckBox chkPre;
		/// <summary>
		/// Filled from the nPrecedencyContractID query parameter on the first request when that
		/// parameter is present.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPrecedencyID;
		protected System.Web.UI.WebControls.TextBox txtPrecedencyMoney;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.Label lblTotalArea;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		/// <summary>
		/// Bound to the house rows found for txtHouseID. WriteRentHouseMes reads cells 0 to 4 as
		/// house ID, building name, house number, build area and rent price.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdHouseMes;
		protected System.Web.UI.WebControls.Label lblHouseRentPrice;
		protected System.Web.UI.WebControls.Label lblHouseRentTotalPrice;
		protected System.Web.UI.WebControls.Panel pnlCustomerData;
		/// <summary>
		/// The grid's cells also act as storage: cell 0 is the customer ID, 1 the name, 3 the first
		/// telephone, 4 the registered address and 5 the operator ID. DisplaySelectCustomerName
		/// rebuilds its table from these positions, so the grid's column order must match them.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdH2C;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.Label lblSex;
		protected System.Web.UI.WebControls.DropDownList ddlCustomerSex;
		/// <summary>
		/// Lists the project's users. GetCustomerInfo selects the customer's operator here and then
		/// disables the list. Each item value is parsed as an integer.
		/// </summary>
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
		/// Holds the contract ID from the query. SaveContractAndH2C parses it with int.Parse, so it
		/// must be numeric when saving.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtContractID;
		/// <summary>
		/// Holds one house ID, or a comma-separated list such as 12,15 built by
		/// GetContractExtendsHouse. The text "0" means no house and sends the first request back to
		/// the explorer page.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		/// <summary>
		/// Set to 1 when the user selects another row in the customer grid.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtEditType;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Panel pnlHouseData;
		protected System.Web.UI.WebControls.Image Image4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.ImageButton Imagebutton9;
		protected System.Web.UI.WebControls.Panel pnlProcessData;
		/// <summary>
		/// Shows the contract's rent process rows loaded by GetRentProcessList. step keeps its
		/// visibility equal to pnlProcessData.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdSaleTempProcess;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		/// <summary>
		/// Like the other date labels, its Text is a script block that builds an rlCtrl from a
		/// year, month and day. LoadDateTime reads the date back from the posted field
		/// txtlblRentBeginDate.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblRentBeginDate;
		protected System.Web.UI.WebControls.Label lblTempContractDate;
		protected System.Web.UI.WebControls.Label lblFormalContractDate;
		protected System.Web.UI.WebControls.Label lblFitmentBeginDate;
		protected System.Web.UI.WebControls.Label lblRentEndDate;
		protected System.Web.UI.WebControls.Label lblFitmentFinishDate;
		/// <summary>
		/// RentExpenseTableSet rebinds this grid on every request from the current user's
		/// RentExpense node in HouseRentExpense.xml.
		/// </summary>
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
		protected System.Web.UI.WebControls.TextBox txtSysOperate;
		protected System.Web.UI.WebControls.Label Label17;
		protected System.Web.UI.WebControls.Label Label19;
		protected System.Web.UI.WebControls.Label lblContract;
		protected System.Web.UI.WebControls.Label Label20;
		protected System.Web.UI.WebControls.Label Label21;
		protected System.Web.UI.WebControls.Label lblTempContract;
		protected System.Web.UI.WebControls.Image Image5;
		/// <summary>
		/// Hand-back date picker. Its posted value, txtlblHandBackDate, becomes both the event's
		/// occur date and the change-rent date when saving.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblHandBackDate;
		protected System.Web.UI.WebControls.ImageButton ibtHandBackOpen;
		protected System.Web.UI.WebControls.Panel pnlHandBack;
		/// <summary>
		/// Ratify date picker. The save requires its posted value, txtlblRatifyDate, to parse as a
		/// date.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblRatifyDate;
		/// <summary>
		/// Bound to the same user table as ddlOperator, with the user name as text and the user ID
		/// as value. Its selected value becomes the operator ID of the saved rent event.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlOperaterID;
		protected System.Web.UI.WebControls.TextBox txtRatifyContain;
		protected System.Web.UI.WebControls.TextBox txtEventDec;
		/// <summary>
		/// Filled by initCurrencyType. The save stores the selected item's text, which is the
		/// currency code, not its nID value.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlsCurrencyType;
		protected System.Web.UI.WebControls.TextBox txtRentPrice;
		protected System.Web.UI.WebControls.TextBox txtTotalPrice;
		protected System.Web.UI.WebControls.TextBox txtEventRatifier;
		protected System.Web.UI.WebControls.RangeValidator rvMomey;
		protected System.Web.UI.WebControls.RangeValidator Rangevalidator2;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.Label Label15;
		protected System.Web.UI.WebControls.Label Label16;
		/// <summary>
		/// Holds the contract's current rent price, read by GetContracteInfo and hidden on the
		/// first request. It is saved as the old rent price, while txtRentPrice carries the new
		/// one.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtOldRentPrice;
		/// <summary>
		/// Holds the contract's current total price, saved as the old total price beside the new
		/// value in txtTotalPrice.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtOldTotalPrice;
		/// <summary>
		/// Filled from the contract row's nOldContractID column.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtOldContractID;
		/// <summary>
		/// Serialises load, change and save of HouseRentExpense.xml among requests handled by this
		/// class in one application domain, since every user's staging sits in that single file.
		/// HouseRentProcess.xml and PreConcert.xml are written without this lock.
		/// </summary>
		private static readonly object expenseFileLock = new object();
	
		//==============================================================
		//功能：页面加载处理
		//输入参数：
		//sender: 事件发起人
		//e：参数
		//==============================================================
		private void Page_Load(object sender, System.EventArgs e)
		{	
			// Stays 0 unless a non-zero SysOperateID arrives in the query.
			int SysOperateID = 0;	
			int nContractID = 0;			
			// These two lines run on every request. On postbacks they show the expense grid and
			// house panel again; on a first request, step(1) later hides the house panel.
			this.dgdExpense.Visible = true;
			this.pnlHouseData.Visible = true;
			//把ltItemExpenseSave.xml文档里的项目登记到数据表table里
			RentExpenseTableSet();
			//绑定时间
			LoadDateTime();
			// Everything in this block runs only on the first request. Postbacks keep the control
			// state and act only through the event handlers wired in InitializeComponent.
			if(!(IsPostBack))
			{
				// The old-price boxes stay hidden; they carry the contract's current prices
				// through to the save.
				txtOldTotalPrice.Visible = false;
				txtOldRentPrice.Visible = false;
				//接受操作类型
				if((Request.Params["SysOperateID"] != null)&&(Request.Params["SysOperateID"].ToString() !="0"))
				{
					// int.Parse throws on a non-numeric value, so a malformed SysOperateID fails
					// the request instead of redirecting.
					SysOperateID = int.Parse(Request.Params["SysOperateID"].ToString());
					txtSysOperate.Text = SysOperateID.ToString();
					//接受houseID
					LoadHouseID();
					// A missing nContractID is treated as 0, which leads to the redirect to the
					// explorer page.
					if(Request.Params["nContractID"] != null)
						nContractID = int.Parse(Request.Params["nContractID"].ToString());
					else
						nContractID = 0;
					//判断是普通退租，过户还是转租
					if(nContractID !=0)
					{
						// Storing the ID in a control lets SaveContractAndH2C read it on a later
						// postback.
						txtContractID.Text = nContractID.ToString();
						//从Xml文档里读数据显示到网页上
						InitHouseRentExpense("Yes");
						//如果是过户或者转租，根据合同号，初始化房租合同基本信息
						if(SysOperateID == 103)
							InitContract(nContractID,SysOperateID);
					}
					else
						Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID=0");
				}
				else
					Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID=0");				
				
				//如果房间ID为空，返回
				if(txtHouseID.Text == "0")
					Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID=0");
				// Response.Redirect with its default arguments ends the request. This line is
				// reached only when the operation code, contract ID and house ID were all
				// accepted.
				if(Request.Params["nPrecedencyContractID"] != null)
					this.txtPrecedencyID.Text = Request.Params["nPrecedencyContractID"].ToString();
				int iUserID = nGetUserID();
				//显示客户名称（可修改，可删除）
				this.dgdH2C.Visible =  true;
				//绑定客户经理
				ddlOperatorBind(nGetProjectID());
				//根据APP形参读出房间信息
				GetHouseInformation(txtHouseID.Text);
				// step(1) leaves only the customer panel open and hides the house, contract and
				// process panels and the action buttons.
				step(1);
				lblHandBackDate.Visible = true;
				// Both pickers start at today's date. GetChangeRentInformation below replaces them
				// when a change-rent record already exists for the contract.
				DateTime curDate = DateTime.Now;
				lblHandBackDate.Text = "<SCRIPT language=javascript>var lblHandBackDate=new rlCtrl('lblHandBackDate'," +
					curDate.Year+","+curDate.Month+","+curDate.Day+");"+"</SCRIPT>";
				lblRatifyDate.Visible = true;
				curDate = DateTime.Now;
				lblRatifyDate.Text = "<SCRIPT language=javascript>var lblRatifyDate=new rlCtrl('lblRatifyDate'," +
					curDate.Year+","+curDate.Month+","+curDate.Day+");"+"</SCRIPT>";
				//通过合同号读出调租合同信息
				GetChangeRentInformation(nContractID);				
			}
		}
		/// <summary>
		/// Attaches the event handlers, Page_Load among them, before base.OnInit raises Init, then
		/// calls CALDETEC_PageInit with this page.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{			
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}	
		/// <summary>
		/// The hand-back toggle button is wired to Imagebutton1_Click, and Page_Load is attached
		/// here as the Load handler.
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
		//==============================================================
		//功能：加载时间控件
		//输入参数：
		//==============================================================
		private void LoadDateTime()
		{
			//系统时间
			DateTime tempDateTime = DateTime.Now;
			// Runs on every request, so a date picked in the browser and posted back is drawn
			// again on the next page. Each posted value is checked with IfStrtoDateTime before
			// DateTime.Parse, so a missing or unparseable field leaves that label's Text
			// unchanged.
			CALDETEC.Web.Toolkit.CheckData hDate = new CALDETEC.Web.Toolkit.CheckData();
			//设置起租时间
			if((Request.Params["txtlblRentBeginDate"] !=null)&&(hDate.IfStrtoDateTime(Request.Params["txtlblRentBeginDate"])))
			{
				// Only the year, month and day are passed to rlCtrl, so any time part of the
				// posted value is dropped.
				DateTime RentBeginDate = DateTime.Parse(Request.Params["txtlblRentBeginDate"]);
				lblRentBeginDate.Text = "<SCRIPT language=javascript>var lblRentBeginDate=new rlCtrl('lblRentBeginDate'," +
					RentBeginDate.Year+","+RentBeginDate.Month+","+RentBeginDate.Day+");"+"</SCRIPT>";
			}
			//设置截止时间
			if((Request.Params["txtlblRentEndDate"] !=null)&&(hDate.IfStrtoDateTime(Request.Params["txtlblRentEndDate"])))
			{
				DateTime RentEndDate = DateTime.Parse(Request.Params["txtlblRentEndDate"]);
				lblRentEndDate.Text = "<SCRIPT language=javascript>var lblRentEndDate=new rlCtrl('lblRentEndDate'," +
					RentEndDate.Year+","+RentEndDate.Month+","+RentEndDate.Day+");"+"</SCRIPT>";
			}
			//设置临时合同生成时间
			if((Request.Params["txtlblTempContractDate"] !=null)&&(hDate.IfStrtoDateTime(Request.Params["txtlblTempContractDate"])))
			{
				DateTime TempContractDate = DateTime.Parse(Request.Params["txtlblTempContractDate"]);
				lblTempContractDate.Text = "<SCRIPT language=javascript>var lblTempContractDate=new rlCtrl('lblTempContractDate'," +
					TempContractDate.Year+","+TempContractDate.Month+","+TempContractDate.Day+");"+"</SCRIPT>";
			}
			//设置正式合同起始时间
			if((Request.Params["txtlblFormalContractDate"] !=null)&&(hDate.IfStrtoDateTime(Request.Params["txtlblFormalContractDate"])))
			{
				DateTime FormalContractDate = DateTime.Parse(Request.Params["txtlblFormalContractDate"]);
				lblFormalContractDate.Text = "<SCRIPT language=javascript>var lblFormalContractDate=new rlCtrl('lblFormalContractDate'," +
					FormalContractDate.Year+","+FormalContractDate.Month+","+FormalContractDate.Day+");"+"</SCRIPT>";
			}
			//设置装修开始时间
			if((Request.Params["txtlblFitmentBeginDate"] !=null)&&(hDate.IfStrtoDateTime(Request.Params["txtlblFitmentBeginDate"])))
			{
				DateTime FitmentBeginDate = DateTime.Parse(Request.Params["txtlblFitmentBeginDate"]);
				lblFitmentBeginDate.Text = "<SCRIPT language=javascript>var lblFitmentBeginDate=new rlCtrl('lblFitmentBeginDate'," +
					FitmentBeginDate.Year+","+FitmentBeginDate.Month+","+FitmentBeginDate.Day+");"+"</SCRIPT>";
			}
			//设置装修截止时间
			if((Request.Params["txtlblFitmentFinishDate"] !=null)&&(hDate.IfStrtoDateTime(Request.Params["txtlblFitmentFinishDate"])))
			{
				DateTime FitmentFinishDate = DateTime.Parse(Request.Params["txtlblFitmentFinishDate"]);
				lblFitmentFinishDate.Text = "<SCRIPT language=javascript>var lblFitmentFinishDate=new rlCtrl('lblFitmentFinishDate'," +
					FitmentFinishDate.Year+","+FitmentFinishDate.Month+","+FitmentFinishDate.Day+");"+"</SCRIPT>";
			}
			//交房时间
			if((Request.Params["txtlblHandBackDate"] !=null)&&(hDate.IfStrtoDateTime(Request.Params["txtlblHandBackDate"])))
			{
				DateTime HandBackDate = DateTime.Parse(Request.Params["txtlblHandBackDate"]);
				lblHandBackDate.Text = "<SCRIPT language=javascript>var lblHandBackDate=new rlCtrl('lblHandBackDate'," +
					HandBackDate.Year+","+HandBackDate.Month+","+HandBackDate.Day+");"+"</SCRIPT>";
			}
			//批准时间
			if((Request.Params["txtlblRatifyDate"] !=null)&&(hDate.IfStrtoDateTime(Request.Params["txtlblRatifyDate"])))
			{
				// SaveContractAndH2C parses the same two posted fields, hand-back and ratify,
				// without this check.
				DateTime RatifyDate = DateTime.Parse(Request.Params["txtlblRatifyDate"]);
				lblRatifyDate.Text = "<SCRIPT language=javascript>var lblRatifyDate=new rlCtrl('lblRatifyDate'," +
					RatifyDate.Year+","+RatifyDate.Month+","+RatifyDate.Day+");"+"</SCRIPT>";
			}
		}
		//==============================================================
		//功能：接受房间ID值
		//输入参数：
		//==============================================================
		private void LoadHouseID()
		{
			// A missing or blank value becomes "0", which Page_Load treats as no house. Otherwise
			// the value is taken as it is, and GetHouseInformation checks its format before using
			// it in a query.
			if((Request.Params["nHouseID"] != null)&&(Request.Params["nHouseID"].Trim() != ""))
				txtHouseID.Text = Request.Params["nHouseID"].ToString();
			else
				txtHouseID.Text = "0";
		}
		//==============================================================
		//功能：得到合同关联房间表（多个房间）
		//输入参数：
		//nContractID 合同ID
		//==============================================================
		private void GetContractExtendsHouse(int nContractID)
		{
			
			// Looks up the contract's house links with the condition nContractID ='id'. Their
			// house IDs are joined into txtHouseID, replacing the single ID from the query. If the
			// contract has no linked houses, txtHouseID keeps that ID.
			string[] aFields = {"*"};
			string[] aConditionNames = {"nContractID"};
			string[] aOperates = {"='"+Convert.ToString(nContractID)+"'"};
			HouseRentContractHouseExtendsDB Rent = new HouseRentContractHouseExtendsDB();
			HouseRentContractHouseExtendsDetail[] SaleDetail = Rent.GetHouseRentContractHouseExtendsInfo(aFields,aConditionNames,aOperates);
			System.Data.DataTable table = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(SaleDetail,typeof(HouseRentContractHouseExtendsDetail));
			string sHouseID = "";
			//把这些房间号加入测试面板
			if(table !=null && table.Rows.Count > 0)
			{
				// Example: linked houses 12 and 15 give "12,15,", and removing the trailing comma
				// leaves "12,15".
				for(int i=0;i<table.Rows.Count;i++)
					sHouseID = sHouseID + table.Rows[i]["nHouseID"].ToString()+",";
				if(sHouseID!=null && sHouseID!="")
				{
					sHouseID = sHouseID.Remove(sHouseID.Length-1,1);
					txtHouseID.Text = sHouseID;
				}
				else
					txtHouseID.Text = "0";
			}
		}
		//==============================================================
		//功能：根据传入的合同号，初始化房租合同
		//输入参数：
		//nContractID是合同号
		//nSysOperateID是操作类型代号
		//==============================================================
		private void InitContract(int nContractID,int nSysOperateID)
		{
			//function:InitContract
			if(nContractID<0)
				Response.Write("<script language = 'javascript'>alert('生成进程失败,请稍后再进行认购！');</script>");
			else
			{
				// GetContractExtendsHouse runs first so that txtHouseID holds all of the
				// contract's houses before Page_Load calls GetHouseInformation.
				GetContractExtendsHouse(nContractID);
				// GetCustomer ends by calling step(1), so the customer panel is the one left open.
				GetCustomer(nContractID);
				GetContracteInfo(nContractID,nSysOperateID);
				// GetExpenseList appends ExpenseItem nodes to the user's staging node, which
				// InitHouseRentExpense emptied earlier in Page_Load. The grid rebind that follows
				// therefore shows the expenses staged for this contract.
				GetExpenseList(nContractID);
				//把ltItemExpenseSave.xml文档里的项目登记到数据表table里
				RentExpenseTableSet();
				this.dgdExpense.Visible = true;
				// Also replaces the user's node in HouseRentProcess.xml with this contract's
				// process rows.
				GetRentProcessList(nContractID);
			}
		}
		//==============================================================
		//功能：根据合同号取得费用信息
		//输入参数：
		//nContractID：合同ID
		//==============================================================
		private void GetExpenseList(int nContractID)
		{
			string[] aFields = {"*"};
			string[] aConditionNames = {"nContractID"};
			string[] aOperates = {"='"+Convert.ToString(nContractID)+"'"};
			HouseRentExpenseDB Rent = new HouseRentExpenseDB();
			HouseRentExpenseDetail[] RentDetail = Rent.GetHouseRentExpenseInfo(aFields,aConditionNames,aOperates);
			// The converted table has one row per detail, in array order. The loop relies on this
			// when it passes RentDetail[i] together with row i's nRentExpenseID.
			System.Data.DataTable table = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(RentDetail,typeof(HouseRentExpenseDetail));
			if(table != null && table.Rows.Count>0)
			{
				// With no expense rows nothing is staged, and the expense grid stays empty.
				for(int i=0;i<table.Rows.Count;i++)
					WriteHouseRentExpense("Init",nContractID,int.Parse(table.Rows[i]["nRentExpenseID"].ToString()),RentDetail[i]);				
			}	
		}
		//==============================================================
		//功能：根据合同号取到进程信息
		//输入参数：
		//nContractID：合同ID
		//==============================================================
		private void GetRentProcessList(int nContractID)
		{
			string[] aFields = {"*"};
			string[] aConditionNames = {"nContractID"};
			string[] aOperates = {"='"+Convert.ToString(nContractID)+"'"};
			HouseRentProcessDB Rent = new HouseRentProcessDB();
			HouseRentProcessDetail[] RentDetail = Rent.GetHouseRentProcessInfo(aFields,aConditionNames,aOperates);
			System.Data.DataTable table = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(RentDetail,typeof(HouseRentProcessDetail));
			// With no process rows, neither the XML staging nor the grid is touched, so the grid
			// keeps whatever binding it had.
			if((table!=null)&&(table.Rows.Count>0))
			{
				// Written with the flag Init, replacing every process item the user had staged
				// before.
				WriteHouseRentProcess(table,"Init");
				dgdSaleTempProcess.DataSource = table;
				dgdSaleTempProcess.DataBind();
			}
		}
		//==============================================================
		//功能：取得租赁客户
		//输入参数：
		//nContractID：合同ID
		//==============================================================
		private void GetCustomer(int nContractID)
		{
			string[] aFields = {"*"};
			string[] aConditionNames = {"nContractID"};
			string[] aOperates = {"='"+Convert.ToString(nContractID)+"'"};
			HouseRentContractCustomerExtendsDB Rent2Customer = new HouseRentContractCustomerExtendsDB();
			HouseRentContractCustomerExtendsDetail[] Rent2CustomerDetail = Rent2Customer.GetHouseRentContractCustomerExtendsInfo(aFields,aConditionNames,aOperates);
			System.Data.DataTable table = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(Rent2CustomerDetail,typeof(HouseRentContractCustomerExtendsDetail));
			// Each linked customer is added through DisplaySelectCustomerName, which appends to
			// the rows already in dgdH2C. After the loop the grid lists every customer of the
			// contract in query order, and the first customer's details fill the form.
			if((table!=null)&&(table.Rows.Count>0))
			{
				int ncid=0;
				for(int i=0;i<table.Rows.Count;i++)
				{
					ncid = int.Parse(table.Rows[i]["nCustomerID"].ToString());
					DisplaySelectCustomerName(ncid);
				}
				// The contract panel shown here is hidden again by the step(1) call below.
				this.pnlContractData.Visible =true;
				this.pnlCustomerData.Visible=true;
				step(1);
			}
		}
		//==============================================================
		//功能：取得合同列表
		//输入参数：
		//nContractID：合同ID
		//nSysOperateID操作类型ID
		//==============================================================
		private void GetContracteInfo(int nContractID,int nSysOperateID)
		{
			//根据操作类型，设置网页相应的样式
			if((nSysOperateID==94) || (nSysOperateID==100))
			{
				//如果是转租或者首付出售，显示正式合同字符
				this.lblContract.Visible = true;
				// Operation codes 94 and 100 show the formal contract number, its labels and its
				// date, and hide Label17. Any other code, including the 103 that Page_Load passes,
				// reverses this.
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
			string[] aFields = {"*"};
			string[] aConditionNames = {"nContractID"};
			string[] aOperates = {"='"+Convert.ToString(nContractID)+"'"};
			HouseRentContractDB Rent = new HouseRentContractDB();
			HouseRentContractDetail[] RentDetail = Rent.GetHouseRentContractInfo(aFields,aConditionNames,aOperates);
			System.Data.DataTable table = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(RentDetail,typeof(HouseRentContractDetail));
			// Only the first matching contract row is used.
			if(table!=null && table.Rows.Count>0)
			{
				txtTempContractNo.Text = table.Rows[0]["nTempContractNo"].ToString();
				txtInExchangeRate.Text = table.Rows[0]["dlInExchangeRate"].ToString();
				this.txtRentCourse.Text = table.Rows[0]["sRentCourse"].ToString();
				this.txtFormalContractNo.Text = table.Rows[0]["nFormalContractNo"].ToString();
				this.txtNoRentCourse.Text = table.Rows[0]["sNoRentCourse"].ToString();
				this.txtMobilePlace.Text = table.Rows[0]["sMobilePlace"].ToString();
				this.txtTelephoneDec.Text = table.Rows[0]["sTelephoneDec"].ToString();
				this.txtAdvertisementplaceDec.Text = table.Rows[0]["sAdvertisementplaceDec"].ToString();
				this.txtOtherDec.Text = table.Rows[0]["sOtherDec"].ToString();
				this.txtBreachContractDec.Text = table.Rows[0]["sBreachContractDec"].ToString();
				this.txtRemark.Text = table.Rows[0]["sRemark"].ToString();
				txtOldContractID.Text = table.Rows[0]["nOldContractID"].ToString();
				// The stored prices fill both the hidden old-price boxes and the editable
				// new-price boxes. A form saved unchanged therefore records new prices equal to
				// the old ones.
				txtOldRentPrice.Text= table.Rows[0]["dlRentPrice"].ToString();
				txtOldTotalPrice.Text = table.Rows[0]["dlTotalPrice"].ToString();
				txtTotalPrice.Text = txtOldTotalPrice.Text;
				txtRentPrice.Text = txtOldRentPrice.Text;
				this.lblRentBeginDate.Visible = true;
				// DateTime.Parse throws if a stored date column is empty or not a date, which
				// stops the rest of the form fill.
				DateTime dtRentBeginDate = DateTime.Parse(table.Rows[0]["dtRentBeginDate"].ToString());
				lblRentBeginDate.Text = "<SCRIPT language=javascript>var lblRentBeginDate=new rlCtrl('lblRentBeginDate'," +
					dtRentBeginDate.Year+","+dtRentBeginDate.Month+","+dtRentBeginDate.Day+");"+"</SCRIPT>";
				this.lblRentEndDate.Visible = true;
				DateTime dtRentEndDate = DateTime.Parse(table.Rows[0]["dtRentEndDate"].ToString());
				lblRentEndDate.Text = "<SCRIPT language=javascript>var lblRentEndDate=new rlCtrl('lblRentEndDate'," +
					dtRentEndDate.Year+","+dtRentEndDate.Month+","+dtRentEndDate.Day+");"+"</SCRIPT>";
				this.lblTempContractDate.Visible = true;
				DateTime dtTempContractDate = DateTime.Parse(table.Rows[0]["dtTempContractDate"].ToString());
				lblTempContractDate.Text = "<SCRIPT language=javascript>var lblTempContractDate=new rlCtrl('lblTempContractDate'," +
					dtTempContractDate.Year+","+dtTempContractDate.Month+","+dtTempContractDate.Day+");"+"</SCRIPT>";
				if((nSysOperateID == 94) || (nSysOperateID == 100))
				{
					this.lblFormalContractDate.Visible = true;
					DateTime dtFormalContractDate = DateTime.Parse(table.Rows[0]["dtFormalContractDate"].ToString());
					// For codes 94 and 100, a formal contract date more than five years before now
					// is shown as today instead.
					if(dtFormalContractDate < DateTime.Now.AddYears(-5))
						dtFormalContractDate = DateTime.Now;
					lblFormalContractDate.Text = "<SCRIPT language=javascript>var lblFormalContractDate=new rlCtrl('lblFormalContractDate'," +
						dtFormalContractDate.Year+","+dtFormalContractDate.Month+","+dtFormalContractDate.Day+");"+"</SCRIPT>";
				}
				else
				{
					this.lblFormalContractDate.Visible = false;
					// For other codes the stored date is still written into the hidden label,
					// without the five-year replacement.
					DateTime dtFormalContractDate = DateTime.Parse(table.Rows[0]["dtFormalContractDate"].ToString());
					lblFormalContractDate.Text = "<SCRIPT language=javascript>var lblFormalContractDate=new rlCtrl('lblFormalContractDate'," +
						dtFormalContractDate.Year+","+dtFormalContractDate.Month+","+dtFormalContractDate.Day+");"+"</SCRIPT>";
				}
				this.lblFitmentBeginDate.Visible = true;
				DateTime dtFitmentBeginDate = DateTime.Parse(table.Rows[0]["dtFitmentBeginDate"].ToString());
				lblFitmentBeginDate.Text = "<SCRIPT language=javascript>var lblFitmentBeginDate=new rlCtrl('lblFitmentBeginDate'," +
					dtFitmentBeginDate.Year+","+dtFitmentBeginDate.Month+","+dtFitmentBeginDate.Day+");"+"</SCRIPT>";
				this.lblFitmentFinishDate.Visible = true;
				DateTime dtFitmentFinishDate = DateTime.Parse(table.Rows[0]["dtFitmentFinishDate"].ToString());
				lblFitmentFinishDate.Text = "<SCRIPT language=javascript>var lblFitmentFinishDate=new rlCtrl('lblFitmentFinishDate'," +
					dtFitmentFinishDate.Year+","+dtFitmentFinishDate.Month+","+dtFitmentFinishDate.Day+");"+"</SCRIPT>";
			    // The currency list is bound only when the contract row exists.
			    initCurrencyType();
			}
		}
		//==============================================================
		//功能：读取房间信息
		//输入参数：
		//sHouseID：房间ID
		//==============================================================
		private int GetHouseInformation(string sHouseID)
		{			
			// Always returns 0; callers use only its effect on the house grid and labels. The
			// pattern accepts one or more digit runs separated by commas, with optional spaces,
			// such as "12" or "12, 15". Anything else, including null or empty text, returns
			// before the query is built.
			int ReValue = 0;
			//房间ID只允许逗号分隔的数字
			if(!System.Text.RegularExpressions.Regex.IsMatch(sHouseID == null ? "" : sHouseID,@"^\s*\d+(\s*,\s*\d+)*\s*$"))
				return ReValue;
			// The checked list is spliced into an IN clause, giving for example nHouseID in (12,
			// 15).
			HousesDB House = new HousesDB();
			HousesDetail[] Housedtl = House.GetHousesInfo("*","nHouseID"," in ("+sHouseID+")");
			System.Data.DataTable HouseTB = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(Housedtl,typeof(HousesDetail));
			int ni = HouseTB.Rows.Count;
			if((HouseTB!=null)&&(HouseTB.Rows.Count>0))
			{
				this.dgdHouseMes.DataSource = HouseTB;
				this.dgdHouseMes.DataBind();
				int i;
				decimal TotalArea = 0;
				decimal TotalRent = 0;
				decimal AvgRent = 0;
				// Rent is weighted by area. TotalRent sums price times build area, and AvgRent
				// divides it by TotalArea, rounded to two places. Example: 100 m² at 30 and 50 m²
				// at 60 give 3000 + 3000 = 6000 over 150 m², an average of 40.00.
				for(i=0;i<ni;i++)
				{
					TotalArea = TotalArea + decimal.Parse(HouseTB.Rows[i]["dlBuildArea"].ToString());
					TotalRent = TotalRent + decimal.Parse(HouseTB.Rows[i]["dlHouseRentPrice"].ToString())*decimal.Parse(HouseTB.Rows[i]["dlBuildArea"].ToString());
				}
				if(ni>0)
					AvgRent = decimal.Round(TotalRent/TotalArea,2);
				lblTotalArea.Text = TotalArea.ToString() +"  平方米";
				// The currency text for both labels comes from the first house row only.
				lblHouseRentPrice.Text = Convert.ToString(AvgRent) + "  "+ HouseTB.Rows[0]["sRentCurrencyType"].ToString() +"/月/平米";
				lblHouseRentTotalPrice.Text = Convert.ToString(TotalRent) + "  "+ HouseTB.Rows[0]["sRentCurrencyType"].ToString() +"/月";
			}
			return ReValue;
		}
		//==============================================================
		//功能：绑定房屋客户经理
		//输入参数：
		//nProjectID：项目ID
		//==============================================================
		private int ddlOperatorBind(int nProjectID)
		{
			// Selects users whose nProjectID equals the given project and whose nSystemRole equals
			// 1. The same table is bound to ddlOperator and ddlOperaterID, with the first user
			// selected in each.
			string[] aFields = {"nUserID","sUserName"};	
			string[] aConditionNames = {"nProjectID","nSystemRole"};   
			string[] aOperates = {"="+nProjectID.ToString(),"=1"}; 
			CALDETEC.Common.Data.UserAndRoleDetail[] aCOwners = new CALDETEC.DataAccess.Role2UserDB().rGetUserRole
				(aFields,aConditionNames,aOperates);			
			System.Data.DataTable dt = new System.Data.DataTable();
			// With no such users, both lists are left unbound and the method still returns 0.
			if(aCOwners != null && aCOwners.Length > 0)
			{				
				dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable((Object[])aCOwners,typeof(CALDETEC.Common.Data.UserAndRoleDetail));		
				ddlOperator.DataSource = dt;
				ddlOperator.DataBind();				
				ddlOperator.SelectedIndex = 0;	
				//调租登录人
				this.ddlOperaterID.DataSource = dt;
				ddlOperaterID.DataTextField = "sUserName";
				ddlOperaterID.DataValueField = "nUserID";
				this.ddlOperaterID.DataBind();		
				this.ddlOperaterID.SelectedIndex = 0;
			}
			return 0;
		}
		//==============================================================
		//功能：选择客户类型
		//输入参数：
		//sender:事件的发送者
		//e：selectCustomerType的值
		//==============================================================
		private void ddlCustomerType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 shows the personal panel; any other index shows the company panel.
			if (this.ddlCustomerType.SelectedIndex ==0)
			{
				this.pnlCompany.Visible=false;
				this.pnlPersonal.Visible=true;
			}
			else 
			{
				this.pnlCompany.Visible=true;
				this.pnlPersonal.Visible=false;
			}
		}
		//==============================================================
		//功能：取得客户信息
		//输入参数：
		//nCustomerID：客户ID
		//==============================================================
		private void GetCustomerInfo(int nCustomerID)
		{
			CustomersDB customer = new CustomersDB();
            CustomersDetail custDt = customer.GetCustomersInfo(nCustomerID);	
			// A missing customer is replaced by a new CustomersDetail, so the assignments below
			// work on that object's default values.
			if (custDt == null)
				custDt = new CustomersDetail() ;
			this.txtCustomerName.Text ="";
			ddlCustomerSex.SelectedIndex = 0;
			// Clears the selection, then selects the first item whose value equals the customer's
			// operator ID. With no match, nothing stays selected.
			this.ddlOperator.SelectedIndex = -1;
			foreach(System.Web.UI.WebControls.ListItem item in this.ddlOperator.Items )
			{
				int userID = int.Parse(item.Value.ToString());
				if (userID == custDt.nOperatorID)
				{	
					item.Selected = true;
					break;
				}
			}
			//客户经理不能更改
			this.ddlOperator.Enabled = false ;
			// nEntityTypeID 1 fills the personal panel and 2 fills the company panel. Any other
			// value leaves the panels and the type list as they were.
			if (custDt.nEntityTypeID == 1 ) 
			{
				this.pnlCompany.Visible=false;
				this.pnlPersonal.Visible=true;
				this.txtPPostNo.Text = custDt.sPostalNo;
				this.txtCustomerName.Text = custDt.sName ;
				this.txtPAddress.Text = custDt.sAddress;
				//添加性别选择
				if (custDt.sSex.Equals("男"))
					this.ddlCustomerSex.SelectedIndex = 0;
				if (custDt.sSex.Equals("女"))
					this.ddlCustomerSex.SelectedIndex = 1;
				this.ddlCustomerType.SelectedIndex = 0;
			}
			if (custDt.nEntityTypeID == 2 )
			{
				this.pnlCompany.Visible=true;
				this.pnlPersonal.Visible=false;
				this.ddlCustomerType.SelectedIndex = 1;
				this.txtEPostNo.Text = custDt.sPostalNo;
				this.txtAddress.Text = custDt.sAddress;
				// For a company, the contact person's name goes into txtCustomerName, and the
				// contact's gender sets ddlCustomerSex.
				this.txtCustomerName.Text = custDt.sOtherContactPerson;
				if (custDt.sContactPersonGender.Equals("男"))
					this.ddlCustomerSex.SelectedIndex = 0;
				if (custDt.sContactPersonGender.Equals("女"))
					this.ddlCustomerSex.SelectedIndex = 1;
			}
			// The fields from here on are written for both entity types, so the hidden panel's
			// boxes also hold this customer's values.
			this.txtFirstPhone.Text=custDt.sFirstTelephone;
			this.txtNameSpell_com.Text=custDt.sNameSpell;
			this.txtMobile.Text = custDt.sMobile ; 
			this.txtCompanyName.Text = custDt.sWorkshopName ;
			this.txtIDCode.Text = custDt.sCertificateNo ;
			this.txtIDName.Text = custDt.sCertificateName ;
			this.txtRegisterAddress.Text = custDt.sRegisteredAddress ;
			// The "d" format gives the short date pattern of the current culture.
			this.txtRegisterTime.Text = custDt.dtRegisteredTime.ToString("d") ;
			this.txtCountry.Text = custDt.sNationality ;
			this.txtNameSpell.Text=custDt.sNameSpell;
			this.txtRegisterAddress_com.Text = custDt.sRegisteredAddress ;
			this.txtRegisterTime_com.Text = custDt.dtRegisteredTime.ToString("d") ;
			this.txtIncorporator_com.Text = custDt.sIncorporator ;
			this.txtName_com.Text = custDt.sName ;
			this.txtCountry_com.Text = custDt.sIncorporatorNational ;
			this.txtBusinessLicenseNo_com.Text = custDt.sBusinessLicenseNo ;
			this.txtMobile_com.Text = custDt.sMobile ;		
		}
		//==============================================================
		//功能：加载认购内的租赁客户
		//输入参数：
		//nCustomerID:被选择的客户ID
		//==============================================================
		private void DisplaySelectCustomerName(int nCustomerID)
		{
			// The grid keeps no data source between calls, so its table is rebuilt from its own
			// rendered cells before the requested customer is appended at the end.
			System.Data.DataTable table = new System.Data.DataTable();
			System.Data.DataRow newRow = null;
			CustomersDetail customerDetail = null;
			table.Columns.Add(new System.Data.DataColumn("nCustomerID",typeof(Int32)));
			table.Columns.Add(new System.Data.DataColumn("sName",typeof(string)));
			table.Columns.Add(new System.Data.DataColumn("sFirstTelephone",typeof(string)));
			table.Columns.Add(new System.Data.DataColumn("sRegisteredAddress",typeof(string)));
			table.Columns.Add(new System.Data.DataColumn("nOperatorID",typeof(int)));
			int i;
			// Cell 2 is not carried over; only the five columns declared above are rebuilt from
			// cells 0, 1, 3, 4 and 5.
			for(i=0;i<dgdH2C.Items.Count;i++)
			{
				newRow = table.NewRow();
				//客户ID
				newRow["nCustomerID"] = dgdH2C.Items[i].Cells[0].Text ;
				//客户名称
				newRow["sName"] = dgdH2C.Items[i].Cells[1].Text ;
				//联系电话
				newRow["sFirstTelephone"] = dgdH2C.Items[i].Cells[3].Text ;
				//注册地址
				newRow["sRegisteredAddress"] = dgdH2C.Items[i].Cells[4].Text ;
				//客户经理
				newRow["nOperatorID"] = dgdH2C.Items[i].Cells[5].Text;
				table.Rows.InsertAt(newRow,i);
			}
			// A customer ID of 0 or less only rebinds the existing rows. Nothing stops an ID
			// already in the grid from being added a second time.
			if(nCustomerID>0)
			{
				//选中新客户
				CustomersDB customer = new CustomersDB();
				customerDetail = customer.GetCustomersInfo(nCustomerID);
				// If the customer is not found, the method returns before rebinding, and the grid
				// stays as it was.
				if (customerDetail == null)
					return ;
				newRow = table.NewRow();
				newRow["nCustomerID"]  = nCustomerID.ToString();
				newRow["sName"] = customerDetail.sName ;
				newRow["sFirstTelephone"] = customerDetail.sFirstTelephone ;
				newRow["sRegisteredAddress"] = customerDetail.sRegisteredAddress ;
				newRow["nOperatorID"] = customerDetail.nOperatorID;
				table.Rows.InsertAt(newRow,table.Rows.Count);
			}
			dgdH2C.DataSource = table;
			dgdH2C.DataBind();
			//显示第一个客户的信息
			if (dgdH2C.Items.Count > 0 )
			{
				// The first row is selected after every rebind, so the detail fields show the
				// first customer, not the one just added.
				dgdH2C.SelectedIndex = 0 ;
				GetCustomerInfo(int.Parse(dgdH2C.SelectedItem.Cells[0].Text ));
			}
		}
		//==============================================================
		//功能：选择客户，显示客户信息
		//==============================================================
		private void dgdH2C_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Cell 0 of the selected row holds the customer ID used to fill the detail fields.
			int nCustomerID = 0 ;
			nCustomerID = int.Parse(dgdH2C.SelectedItem.Cells[0].Text);

			GetCustomerInfo(nCustomerID);
			//0表示原客户，1表示更换了客户
			txtEditType.Text = "1";
		}
		//==============================================================
		//功能：取得调租项目信息
		//输入参数：
		//nContractID：合同ID
		//==============================================================
		private void GetChangeRentInformation(int nContractID)
		{
			string[] aFields = {"*"};
			string[] aConditionNames = {"nContractID"};
			string[] aOperates = {"="+nContractID.ToString()};
			HouseRentChangeRentEventDB ChangeRent = new HouseRentChangeRentEventDB();
			HouseRentChangeRentEventDetail[] ChangeRentDetail = ChangeRent.GetHouseRentChangeRentEventInfo(aFields,aConditionNames,aOperates);
			// When a change-rent record exists, its first entry overrides the prices copied from
			// the contract and the two dates Page_Load set to today. It also fills the ratifier,
			// ratify text and remark fields.
			if(ChangeRentDetail!=null)
			{
				txtTotalPrice.Text = ChangeRentDetail[0].dlTotalPrice.ToString();
				txtRentPrice.Text = ChangeRentDetail[0].dlRentPrice.ToString();
				DateTime dtChangeRentDate = ChangeRentDetail[0].dtChangeRentDate;
				lblHandBackDate.Text = "<SCRIPT language=javascript>var lblHandBackDate=new rlCtrl('lblHandBackDate'," +
					dtChangeRentDate.Year+","+dtChangeRentDate.Month+","+dtChangeRentDate.Day+");"+"</SCRIPT>";
				DateTime dtRatifyDate = ChangeRentDetail[0].dtChangeRentRatifyDate;
				lblRatifyDate.Text = "<SCRIPT language=javascript>var lblRatifyDate=new rlCtrl('lblRatifyDate'," +
					dtRatifyDate.Year+","+dtRatifyDate.Month+","+dtRatifyDate.Day+");"+"</SCRIPT>";
				txtRatifyContain.Text = ChangeRentDetail[0].sChangeRentRatifyMes;
				txtEventDec.Text = ChangeRentDetail[0].sRemark;
				txtEventRatifier.Text = ChangeRentDetail[0].sChangeRentRatifier;
			}
		}
		//==============================================================
		//功能：保存调租合同信息
		//输入参数：
		//==============================================================
		private int SaveContractAndH2C()
		{
			// Each price below is guarded by IfStrToDecimal, so a blank or non-numeric price
			// leaves that field at its default in the detail object instead of throwing.
			CALDETEC.Web.Toolkit.CheckData rMoney = new CALDETEC.Web.Toolkit.CheckData();
			// int.Parse throws if txtContractID is empty or not a number, before anything is
			// written.
			int ncid=int.Parse(txtContractID.Text);		
			string SaleCues = "";//流程控制符
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, "房间退租管理保存", "SaveContractAndH2C()", "被退租赁合同：" + ncid.ToString());

			//退租事件表
			HouseRentEventDetail rentEvent = new HouseRentEventDetail();
			rentEvent.nContractID = int.Parse(txtContractID.Text);
			rentEvent.nHouseRentEventID = 0;
			rentEvent.nEventType = 5; //租赁事件类型――1租赁,2转租,3调租,4过户,5退租
			// The event stores house ID 0; the house list reaches the business layer separately as
			// strHouseID.
			rentEvent.nHouseID = 0;
			rentEvent.nProjectID = nGetProjectID();
			rentEvent.nUserID = nGetUserID();
			rentEvent.nOperaterID = int.Parse(this.ddlOperaterID.SelectedItem.Value);
			// DateTime.Parse throws if the posted hand-back or ratify date is missing or
			// unparseable. These two fields feed both the event and the change-rent record.
			rentEvent.dtOccorDate = DateTime.Parse(Request.Params["txtlblHandBackDate"]);
			rentEvent.dtRatifyDate = DateTime.Parse(Request.Params["txtlblRatifyDate"]);
			rentEvent.sEventRatifier = this.txtEventRatifier.Text;
			rentEvent.sRatifyContain = this.txtRatifyContain.Text;
			rentEvent.sEventDec = this.txtEventDec.Text;

			//调租
			HouseRentChangeRentEventDetail changeRent = new HouseRentChangeRentEventDetail();
			changeRent.nContractID = int.Parse(this.txtContractID.Text);
			changeRent.nHouseRentEventID = "";
			changeRent.nChangeRentEventID = 0;
			changeRent.sChangeRentRatifier = this.txtEventRatifier.Text ;
			changeRent.sChangeRentRatifyMes = this.txtRatifyContain.Text;
			// The currency is stored as the code text shown in the list.
			changeRent.sCurrencyType = this.ddlsCurrencyType.SelectedItem.Text;
			changeRent.sRemark = this.txtEventDec.Text;
			if (txtOldRentPrice.Text != "" && rMoney.IfStrToDecimal(txtOldRentPrice.Text))
				changeRent.dlOldRentPrice = decimal.Parse(txtOldRentPrice.Text);
			if (txtOldTotalPrice.Text != "" && rMoney.IfStrToDecimal(txtOldTotalPrice.Text)) 
				changeRent.dlOldTotalPrice = decimal.Parse(txtOldTotalPrice.Text);
			if (this.txtRentPrice.Text!="" && rMoney.IfStrToDecimal(txtRentPrice.Text) )
				changeRent.dlRentPrice = decimal.Parse(txtRentPrice.Text) ;
			if (this.txtTotalPrice.Text != "" && rMoney.IfStrToDecimal(txtTotalPrice.Text))
				changeRent.dlTotalPrice = decimal.Parse(txtTotalPrice.Text);
			// The change-rent date and the event's occur date come from the same posted field and
			// are always equal.
			changeRent.dtChangeRentDate = DateTime.Parse(Request.Params["txtlblHandBackDate"]);
			changeRent.dtChangeRentRatifyDate = DateTime.Parse(Request.Params["txtlblRatifyDate"]);;
			
			//用户ID
			int nUserID = nGetUserID();
			

			// May hold several comma-separated house IDs when the contract covers more than one
			// house.
			string strHouseID = this.txtHouseID.Text;
			CALDETEC.Common.Data.HouseRentLogDetail logDetail = new CALDETEC.Common.Data.HouseRentLogDetail();
			logDetail.dtEventDatetime = System.DateTime.Now;
			logDetail.nUserID = nGetUserID();
			logDetail.nProjectID = nGetProjectID();
			logDetail.sLogContent = "调租处理";
			logDetail.nLogLevel = 1;
			// Both module fields take the same nGetModuleID value.
			logDetail.nMainModeID = nGetModuleID();
			logDetail.nSubModeID = nGetModuleID();
			logDetail.nRentLogID = 0;
			// ChangeRentSaveControl receives the event, the change-rent record, the contract ID,
			// the house list and the log entry together. A non-negative result counts as success.
			int nRet = new CALDETEC.BusinessRules.SaveChangeRent().ChangeRentSaveControl(rentEvent,changeRent,ncid,strHouseID,logDetail);
				if(nRet>=0)
				{
					// On success the alert script is written and the page redirects to the
					// explorer for the same house ID text; the redirect ends the request.
					Response.Write("<script language = 'javascript'>alert('保存成功！');</script>");
					this.Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID="+ this.txtHouseID.Text);
				}
				else
				{
					// On failure the form stays on the page with its entries. The negative result
					// goes back to the click handler, which does not use it.
					Response.Write("<script language = 'javascript'>alert('保存失败,先查明原因然后再重试！');</script>");	
					return nRet;
				}
			return nRet;
		}
		//下拉框选择行
		private void ibtCustomerOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Toggles the customer panel and keeps the customer grid in line with it. The image
			// switches between tan-08 for open and tan-07 for closed, the same pair step uses.
			this.pnlCustomerData.Visible = !this.pnlCustomerData.Visible;
			this.dgdH2C.Visible = this.pnlCustomerData.Visible;
			if(this.pnlCustomerData.Visible)
				this.ibtCustomerOpen.ImageUrl="../Images/tan-08.gif" ;
			else
				this.ibtCustomerOpen.ImageUrl="../Images/tan-07.gif" ;
		}
		//下拉框选择购房合同信息
		private void ibtContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The contract panel can be toggled only once the customer grid has at least one row;
			// otherwise an alert script is written.
			if (dgdH2C.Items.Count == 0 ) 
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
			else
			{
				this.pnlContractData.Visible = !this.pnlContractData.Visible;
				if(this.pnlContractData.Visible)
					this.ibtContractOpen.ImageUrl="../Images/tan-08.gif" ;
				else
					this.ibtContractOpen.ImageUrl="../Images/tan-07.gif" ;
			}
		}
		//下拉框选择办理流程
		private void Imagebutton9_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Like the contract toggle, this needs at least one customer row before it opens or
			// closes the process panel and its grid.
			if (dgdH2C.Items.Count == 0 ) 
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
			else
			{
				this.pnlProcessData.Visible = !this.pnlProcessData.Visible;
				this.dgdSaleTempProcess.Visible = this.pnlProcessData.Visible;
				if(this.pnlProcessData.Visible)
					this.Imagebutton9.ImageUrl="../Images/tan-08.gif" ;
				else
					this.Imagebutton9.ImageUrl="../Images/tan-07.gif" ;
			}
		}
    
		/// <summary>
		/// Toggles the hand-back panel and, whether opening or closing it, shows the save, print
		/// and payment buttons that step(1) hid on the first request.
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlHandBack.Visible = !this.pnlHandBack.Visible;
			if(this.pnlHandBack.Visible)
				this.ibtHandBackOpen.ImageUrl="../Images/tan-08.gif" ;
			else
				this.ibtHandBackOpen.ImageUrl="../Images/tan-07.gif" ;
			this.ibtSaveContract.Visible = true;
			this.ibtPrint.Visible = true;
			this.ibtPayment.Visible = true;
		}
		/// <summary>
		/// Sets which panels and action buttons show for a stage numbered 0 to 4. Any other number
		/// changes only the two grid visibilities at the end.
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
					this.ibtCustomerOpen.ImageUrl="../Images/tan-07.gif" ;
					this.ibtContractOpen.ImageUrl="../Images/tan-07.gif" ;
					this.Imagebutton9.ImageUrl="../Images/tan-07.gif" ;
					break;
				case 1:
					// Stage 1 opens the customer data and hides the house data and every action
					// button.
					this.pnlCustomerData.Visible = true;
					this.pnlContractData.Visible = false;
					this.pnlProcessData.Visible = false;
					this.pnlHouseData.Visible = false;
					this.ibtSaveContract.Visible = false;
					this.ibtPayment.Visible = false;
					this.ibtPrint.Visible = false;
					this.ibtCustomerOpen.ImageUrl="../Images/tan-08.gif" ;
					this.ibtContractOpen.ImageUrl="../Images/tan-07.gif" ;
					this.Imagebutton9.ImageUrl="../Images/tan-07.gif" ;
					break;
				case 2:
					// Stage 2 swaps to the contract and house data, with every action button
					// hidden.
					this.pnlCustomerData.Visible = false;
					this.pnlContractData.Visible = true;
					this.pnlHouseData.Visible = true;
					this.pnlProcessData.Visible = false;
					this.ibtSaveContract.Visible = false;
					this.ibtPrint.Visible = false;
					this.ibtPayment.Visible = false;
					this.ibtCustomerOpen.ImageUrl="../Images/tan-07.gif" ;
					this.ibtContractOpen.ImageUrl="../Images/tan-08.gif" ;
					this.Imagebutton9.ImageUrl="../Images/tan-07.gif" ;
					break;
				// Stages 3 and 4 show everything except the customer panel, and enable save and
				// print but not payment.
				case 3:
					this.dgdExpense.Visible = true;
					this.pnlHouseData.Visible = true;
					this.pnlCustomerData.Visible = false;
					this.pnlContractData.Visible = true;
					this.pnlProcessData.Visible = true;
					this.ibtSaveContract.Visible = true;
					this.ibtPrint.Visible = true;
					this.ibtPayment.Visible = false;
					this.ibtCustomerOpen.ImageUrl="../Images/tan-07.gif" ;
					this.ibtContractOpen.ImageUrl="../Images/tan-08.gif" ;
					this.Imagebutton9.ImageUrl="../Images/tan-08.gif" ;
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
					// The second assignment takes effect, so stage 4 leaves the open image on the
					// hand-back button.
					this.ibtHandBackOpen.ImageUrl="../Images/tan-07.gif" ;
					this.ibtHandBackOpen.ImageUrl="../Images/tan-08.gif" ;
					this.ibtContractOpen.ImageUrl="../Images/tan-08.gif" ;
					break;
			}
			// These two lines run for every stage and copy each panel's visibility to its grid.
			this.dgdSaleTempProcess.Visible = this.pnlProcessData.Visible;
			this.dgdH2C.Visible = this.pnlCustomerData.Visible;
		}
		//==============================================================
		//功能：初始化租赁合同的租赁币种
		//输入参数：
		//==============================================================
		private void initCurrencyType()
		{
			//销售币种
			string[] aFields = {"*"};
			// Lists the currency systems whose nCompanyID equals the current company, with nID as
			// the value and sCurrencySystemCode as the text.
			string[] aConditionNames = {"nCompanyID"};
			string[] aOperates = {"='"+Convert.ToString(nGetCompanyID())+"'"};
			CurrencySystemsDB CurrencySystem = new CurrencySystemsDB();
			CurrencySystemsDetail[] CurrencySystemDetail = CurrencySystem.GetCurrencySystemsInfo(aFields,aConditionNames,aOperates);
			System.Data.DataTable table = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(CurrencySystemDetail,typeof(CurrencySystemsDetail));
			//初始化销售币种类型
			this.ddlsCurrencyType.DataSource = table;
			this.ddlsCurrencyType.DataValueField = "nID";
			this.ddlsCurrencyType.DataTextField = "sCurrencySystemCode";
			this.ddlsCurrencyType.DataBind();
		}
		//==============================================================
		//功能：保存调租合同信息
		//输入参数：
		//sender：事件发出处
		//e：保存参数
		//==============================================================
		private void ibtSaveContract_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		    // The result of SaveContractAndH2C is not used here; success and failure are reported
		    // by the scripts it writes.
		    SaveContractAndH2C();
		}
		//==============================================================
		//功能：初始化租赁费用
		//输入参数：
		//IsInit：判断是从合同账单表里查询显示的还是假设显示的
		//==============================================================
		private int InitHouseRentExpense(string IsInit)
		{	
			// All users share HouseRentExpense.xml. Each user owns one User node under the root,
			// with sFunction set to PreConcert, that holds a RentExpense list.
			int nUserID;
			nUserID = nGetUserID();
			// The whole load, change and save runs under the lock, so two requests in this process
			// cannot save over each other's edits to the shared file.
			lock(expenseFileLock)
			{
			System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
			xDoc.Load(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
			System.Xml.XmlNode rFather;
			string Function = "PreConcert";
			//如果用户存在节点，删除
			rFather = xDoc.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID.ToString()+"' and @sFunction='"+Function+"']");
			if(rFather!=null)
			{
				// With "Yes", the user's node is dropped and a fresh empty one is created below,
				// discarding any staged expenses.
				if(IsInit=="Yes")
				{
					rFather.ParentNode.RemoveChild(rFather);
				}
				else//读文档，赋值到数据集
				{
					// Any other value keeps the node. Items not flagged Delete are marked New,
					// Delete items are removed, and the file is saved without creating a new node.
					rFather = xDoc.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID.ToString()+"' and @sFunction='"+Function+"']/RentExpense");
					System.Xml.XmlNodeList nl2 = rFather.ChildNodes;
					System.Collections.IEnumerator myEnum2 = nl2.GetEnumerator();
					System.Xml.XmlNode xNode;
					while(myEnum2.MoveNext())
					{
						xNode = (System.Xml.XmlNode) myEnum2.Current;
						if(xNode.Attributes["sOperateFlag"].Value!="Delete")
							xNode.Attributes["sOperateFlag"].Value="New";
						else
							xNode.ParentNode.RemoveChild(xNode);
					}
					xDoc.Save(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
					return 0;
				}
			}
			// Reached when the node was just removed or never existed. The new User node holds an
			// empty RentExpense element, ready for WriteHouseRentExpense to append to.
			System.Xml.XmlElement User;
			User = xDoc.CreateElement("User");
			User.SetAttribute("nUserID",nUserID.ToString());
			User.SetAttribute("sFunction",Function);
				System.Xml.XmlElement RentUnit = xDoc.CreateElement("RentExpense");
				User.AppendChild(RentUnit);
			xDoc.DocumentElement.AppendChild(User);
			xDoc.Save(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
			return 0;
			}
		}
		//==============================================================
		//功能：写入租赁费用
		//输入参数：
		//sFlag:用来表示文档是否为空
		//nContractID：合同号
		//nRentExpenseID：租赁费用表ID
		//==============================================================
		private int WriteHouseRentExpense(string sFlag,int nContractID,int nRentExpenseID,HouseRentExpenseDetail RentDetail)
		{	
			// Appends one ExpenseItem for the given detail to the current user's RentExpense list,
			// under the same lock as the other code that changes this file.
			int nUserID;
			nUserID = nGetUserID();
			lock(expenseFileLock)
			{
			string Function = "PreConcert";
			System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
			xDoc.Load(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
			//在HouseRentItemExpense里面创建节点
			System.Xml.XmlNode rFather;
			rFather = xDoc.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID.ToString()+"' and @sFunction='"+Function+"']/RentExpense");
			if(rFather==null)
			{
				System.Xml.XmlNode UserFather;
				UserFather = xDoc.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID.ToString()+"' and @sFunction='"+Function+"']");
				//判断是否存在节点
				if(UserFather!=null)
				{
					System.Xml.XmlElement RentUnit = xDoc.CreateElement("RentHouse");
					UserFather.AppendChild(RentUnit);
				}
				else
				{
					System.Xml.XmlElement User;
					User = xDoc.CreateElement("User");
					User.SetAttribute("nUserID",nUserID.ToString());
					User.SetAttribute("sFunction",Function);
					System.Xml.XmlElement RentUnit = xDoc.CreateElement("RentExpense");
					User.AppendChild(RentUnit);
				}
				rFather = xDoc.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID.ToString()+"' and @sFunction='"+Function+"']/RentExpense");
			}
			// Nothing is added unless sFlag is Init and a detail is given, and the file is saved
			// only in that case.
			if(sFlag=="Init" && RentDetail !=null)
			{
				System.Xml.XmlElement headConcert;
				headConcert = xDoc.CreateElement("ExpenseItem");
				headConcert.SetAttribute("nContractID",RentDetail.nContractID.ToString());
				headConcert.SetAttribute("sCurrencyType",RentDetail.sCurrencyType);
				headConcert.SetAttribute("nExchangeRateType",RentDetail.nExchangeRateType.ToString());
				headConcert.SetAttribute("nRentExpenseID",RentDetail.nRentExpenseID.ToString());
				// The expense project ID is stored under the attribute name sExpenseProjectID.
				headConcert.SetAttribute("sExpenseProjectID",RentDetail.nExpenseProjectID.ToString());
				headConcert.SetAttribute("sExpenseProjectName",RentDetail.sExpenseProjectName);
				headConcert.SetAttribute("nParentProjectID",RentDetail.nParentProjectID.ToString());
				headConcert.SetAttribute("sPaymentCycle",RentDetail.sPaymentCycle);
				headConcert.SetAttribute("dtPaymentDate",RentDetail.dtPaymentDate.ToString());
				headConcert.SetAttribute("nPaymentModeID",RentDetail.nPaymentModeID.ToString());
				headConcert.SetAttribute("dlPaymentValue",RentDetail.dlPaymentValue.ToString());
				headConcert.SetAttribute("sRemark",RentDetail.sRemark);
				headConcert.SetAttribute("nUserID",RentDetail.nUserID.ToString());
				headConcert.SetAttribute("sPaymentModeName",RentDetail.sPaymentModeName);
				headConcert.SetAttribute("sPaymentModeType",RentDetail.sPaymentModeType);
				// Marks items loaded from the stored contract. InitHouseRentExpense can later turn
				// Init into New, and RentExpenseTableSet leaves out only items flagged Delete.
				headConcert.SetAttribute("sOperateFlag","Init");
				rFather.AppendChild(headConcert);
				xDoc.Save(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
			}
			}
			return 0;
		}
		//==============================================================
		//功能：把租赁费用订入字段
		//输入参数：
		//==============================================================
		private void RentExpenseTableSet()
		{
			// Builds a table of string columns from the user's staged ExpenseItem nodes and binds
			// it to dgdExpense. It runs on every request, so the grid always mirrors the XML.
			int nUserID;
			nUserID = nGetUserID();
			string Function = "PreConcert";
			System.Xml.XmlNode rFather;
			//创建数据集
			System.Data.DataTable table = new System.Data.DataTable();
			table.Columns.Add("nContractID");
			table.Columns.Add("sCurrencyType");
			table.Columns.Add("nExchangeRateType");
			table.Columns.Add("nRentExpenseID");
			table.Columns.Add("sExpenseProjectName");
			table.Columns.Add("nParentProjectID");
			table.Columns.Add("sPaymentCycle");
			table.Columns.Add("dtPaymentDate");
			table.Columns.Add("nPaymentModeID");
			table.Columns.Add("dlPaymentValue");
			table.Columns.Add("sRemark");
			table.Columns.Add("nUserID");
			table.Columns.Add("sPaymentModeName");
			table.Columns.Add("sPaymentModeType");
			System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
			// Only the load is locked; the parsed copy is then read without holding the lock.
			lock(expenseFileLock)
				xDoc.Load(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
			rFather = xDoc.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID.ToString()+"' and @sFunction='"+Function+"']/RentExpense");
			// If the user has no staging node yet, the grid is left as it was.
			if(rFather==null)
				return;
			System.Xml.XmlNodeList nl2 = rFather.ChildNodes;
			System.Collections.IEnumerator myEnum2 = nl2.GetEnumerator();
			System.Xml.XmlNode xNode;
			System.Data.DataRow newRow = null;		
			while(myEnum2.MoveNext())
			{
				xNode = (System.Xml.XmlNode) myEnum2.Current;
				// Items flagged Delete are left out of the grid.
				if(xNode.Attributes["sOperateFlag"].Value!="Delete")
				{
					newRow = table.NewRow();
					// Attributes[name] returns null for a missing attribute, so each ExpenseItem
					// must carry every attribute read here.
					newRow["nContractID"] = xNode.Attributes["nContractID"].Value;
					newRow["sCurrencyType"] = xNode.Attributes["sCurrencyType"].Value;
					// An nExchangeRateType of 0 is shown as the actual-rate text, and any other
					// value as the contract-rate text.
					if(xNode.Attributes["nExchangeRateType"].Value =="0")
						newRow["nExchangeRateType"] = "实际汇率";
					else
						newRow["nExchangeRateType"] = "合同汇率";
					newRow["nRentExpenseID"] = xNode.Attributes["nRentExpenseID"].Value;
					newRow["sExpenseProjectName"] = xNode.Attributes["sExpenseProjectName"].Value;
					newRow["nParentProjectID"] = xNode.Attributes["nParentProjectID"].Value;
					newRow["sPaymentCycle"] = xNode.Attributes["sPaymentCycle"].Value;
					newRow["dtPaymentDate"] = xNode.Attributes["dtPaymentDate"].Value;
					newRow["nPaymentModeID"] = xNode.Attributes["nPaymentModeID"].Value;
					newRow["dlPaymentValue"] = xNode.Attributes["dlPaymentValue"].Value;
					newRow["sRemark"] = xNode.Attributes["sRemark"].Value;
					newRow["nUserID"] = xNode.Attributes["nUserID"].Value;
					newRow["sPaymentModeName"] = xNode.Attributes["sPaymentModeName"].Value;
					newRow["sPaymentModeType"] = xNode.Attributes["sPaymentModeType"].Value;
					table.Rows.Add(newRow);
				}
			}
			dgdExpense.DataSource = table;
			dgdExpense.DataBind();
		}
		//==============================================================
		//功能：改变节点状态
		//输入参数：
		//nCompleteStatus：进程状态
		//dtFinishTime：完成时间
		//nSystemOperateID：操作类型ID
		//==============================================================
		private void SetRentProcessStatus(int nCompleteStatus,DateTime dtFinishTime,int nSystemOperateID)
		{
			// Updates one staged process item of the current user in HouseRentProcess.xml, found
			// by nSystemOperateID. The file is saved whether or not the item was found, and no
			// lock is taken.
			int nUserID;
			string Function = "PreConcert";
			nUserID = nGetUserID();
			System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
			System.Xml.XmlNode rFather;
			xDoc.Load(Server.MapPath("..\\HouseRent\\HouseRentProcess.xml"));
			rFather = xDoc.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID.ToString()+"' and @sFunction='"+Function+"']/RentProcess/ProcessItem[@nSystemOperateID='"+nSystemOperateID+"']");
			if(rFather!=null)
			{
				// Items flagged New keep that flag; any other flag becomes Modify.
				if(rFather.Attributes["sOperateFlag"].Value != "New")
					rFather.Attributes["sOperateFlag"].Value = "Modify";
				rFather.Attributes["nCompleteStatus"].Value = nCompleteStatus.ToString();
				rFather.Attributes["dtFinishTime"].Value = dtFinishTime.ToString();
			}
			xDoc.Save(Server.MapPath("..\\HouseRent\\HouseRentProcess.xml"));	
		}
		//==============================================================
		//功能：从节点里读信息到网页
		//输入参数：
		//table：数据集
		//sFlag：节点操作标识
		//==============================================================
		private void WriteHouseRentProcess(System.Data.DataTable table,string sFlag)
		{
			// Replaces the current user's node in HouseRentProcess.xml with one ProcessItem per
			// table row, each flagged with sFlag.
			int nUserID;
			string Function = "PreConcert";
			nUserID = nGetUserID();
			System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
			System.Xml.XmlNode rFather;
			xDoc.Load(Server.MapPath("..\\HouseRent\\HouseRentProcess.xml"));

			rFather = xDoc.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID.ToString()+"' and @sFunction='"+Function+"']");
			if(rFather!=null)//节点的删除
				rFather.ParentNode.RemoveChild(rFather);
			System.Xml.XmlElement User;
			User = xDoc.CreateElement("User");
			User.SetAttribute("nUserID",nUserID.ToString());
			User.SetAttribute("sFunction",Function);
			System.Xml.XmlElement RentProcess = xDoc.CreateElement("RentProcess");
			User.AppendChild(RentProcess);
			int i,j;
			// Every column named below must exist in the table; the row indexer throws on a
			// missing one.
			j = table.Rows.Count;
			if(j>0)
			{
				for(i=0;i<j;i++)
				{
					System.Xml.XmlElement ProcessItem;
					ProcessItem = xDoc.CreateElement("ProcessItem");
					ProcessItem.SetAttribute("nCompleteStatus",table.Rows[i]["nCompleteStatus"].ToString());
					ProcessItem.SetAttribute("nContractID",table.Rows[i]["nContractID"].ToString());
					ProcessItem.SetAttribute("sCurrencySystemCode",table.Rows[i]["sCurrencySystemCode"].ToString());
					ProcessItem.SetAttribute("sDescription",table.Rows[i]["sDescription"].ToString());
					ProcessItem.SetAttribute("nExpenseProjectID",table.Rows[i]["nExpenseProjectID"].ToString());
					ProcessItem.SetAttribute("sExpenseProjectName",table.Rows[i]["sExpenseProjectName"].ToString());
					ProcessItem.SetAttribute("dtFinishTime",table.Rows[i]["dtFinishTime"].ToString());
					ProcessItem.SetAttribute("dtFinishTimeLimit",table.Rows[i]["dtFinishTimeLimit"].ToString());
					ProcessItem.SetAttribute("nFundTypeID",table.Rows[i]["nFundTypeID"].ToString());
					ProcessItem.SetAttribute("sItemName",table.Rows[i]["sItemName"].ToString());
					ProcessItem.SetAttribute("dlLateDeratePay",table.Rows[i]["dlLateDeratePay"].ToString());
					ProcessItem.SetAttribute("dlLateFeePayed",table.Rows[i]["dlLateFeePayed"].ToString());
					ProcessItem.SetAttribute("dlLateFeePayLeft",table.Rows[i]["dlLateFeePayLeft"].ToString());
					ProcessItem.SetAttribute("dlLateFeeToPay",table.Rows[i]["dlLateFeeToPay"].ToString());
					ProcessItem.SetAttribute("dlMoneyPayed",table.Rows[i]["dlMoneyPayed"].ToString());
					ProcessItem.SetAttribute("dlMoneyPayLeft",table.Rows[i]["dlMoneyPayLeft"].ToString());
					ProcessItem.SetAttribute("dlMoneyToPay",table.Rows[i]["dlMoneyToPay"].ToString());
					ProcessItem.SetAttribute("sPaymentTypeName",table.Rows[i]["sPaymentTypeName"].ToString());
					ProcessItem.SetAttribute("nPrefixProcess",table.Rows[i]["nPrefixProcess"].ToString());
					ProcessItem.SetAttribute("dlPrincipalDeratePay",table.Rows[i]["dlPrincipalDeratePay"].ToString());
					ProcessItem.SetAttribute("nProcessOrder",table.Rows[i]["nProcessOrder"].ToString());
					ProcessItem.SetAttribute("nProductType",table.Rows[i]["nProductType"].ToString());
					// The project and user IDs come from the current session, not from the row.
					ProcessItem.SetAttribute("nProjectID",nGetProjectID().ToString());
					ProcessItem.SetAttribute("sRemark",table.Rows[i]["sRemark"].ToString());
					ProcessItem.SetAttribute("nUserID",nGetUserID().ToString());
					ProcessItem.SetAttribute("nSystemOperateID",table.Rows[i]["nSystemOperateID"].ToString());
					ProcessItem.SetAttribute("nRentProcessID",table.Rows[i]["nRentProcessID"].ToString());
					ProcessItem.SetAttribute("sOperateFlag",sFlag);
					RentProcess.AppendChild(ProcessItem);
				}
			}
			// The new node is appended even when the table has no rows, leaving an empty
			// RentProcess element.
			xDoc.DocumentElement.AppendChild(User);
			xDoc.Save(Server.MapPath("..\\HouseRent\\HouseRentProcess.xml"));	
		}
		//==============================================================
		//功能：写入租赁房间信息
		//输入参数：
		//==============================================================
		private int WriteRentHouseMes(int nContractID)
		{
			// Replaces the user's node in PreConcert.xml with the houses shown in dgdHouseMes and
			// the customers shown in dgdH2C, both read from their grid cells.
			int nUserID = nGetUserID();        
			string Function = "PreConcert";
			System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
			try
			{
				xDoc.Load(Server.MapPath("..\\HouseRent\\PreConcert.xml"));
				System.Xml.XmlNode rFather;
				//如果用户存在节点，删除
				rFather = xDoc.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID.ToString()+"' and @sFunction='"+Function+"']");
				if(rFather!=null)
					rFather.ParentNode.RemoveChild(rFather);
				System.Xml.XmlElement User;
				User = xDoc.CreateElement("User");
				User.SetAttribute("nUserID",nUserID.ToString());
				User.SetAttribute("sFunction",Function);
				System.Xml.XmlElement HouseUnit = xDoc.CreateElement("RentHouse");
				User.AppendChild(HouseUnit);
				int i;
				for(i = 0;i<this.dgdHouseMes.Items.Count;i++)
				{
					System.Xml.XmlElement HouseNode;
					HouseNode = xDoc.CreateElement("HouseItem");
					HouseNode.SetAttribute("nHouseID",this.dgdHouseMes.Items[i].Cells[0].Text);
					HouseNode.SetAttribute("sBuildingName",this.dgdHouseMes.Items[i].Cells[1].Text);
					HouseNode.SetAttribute("sHouseNo",this.dgdHouseMes.Items[i].Cells[2].Text);
					HouseNode.SetAttribute("dlBuildArea",this.dgdHouseMes.Items[i].Cells[3].Text);
					HouseNode.SetAttribute("dlHouseRentPrice",this.dgdHouseMes.Items[i].Cells[4].Text);
					HouseUnit.AppendChild(HouseNode);
				}
				System.Xml.XmlElement CustomerUnit = xDoc.CreateElement("Customer");
				User.AppendChild(CustomerUnit);
				int ik;
				for(ik = 0;ik<this.dgdH2C.Items.Count;ik++)
				{
					System.Xml.XmlElement CustNode;
					// Customer entries are also written as HouseItem elements, under the Customer
					// element, with nContractType set to 0.
					CustNode = xDoc.CreateElement("HouseItem");
					CustNode.SetAttribute("nContractID",nContractID.ToString());	
					CustNode.SetAttribute("nCustomerID",this.dgdH2C.Items[ik].Cells[0].Text);
					CustNode.SetAttribute("sCustomerName",this.dgdH2C.Items[ik].Cells[1].Text);
					CustNode.SetAttribute("nOperatorID",this.dgdH2C.Items[ik].Cells[5].Text);
					CustNode.SetAttribute("nContractType","0");
					CustomerUnit.AppendChild(CustNode);
				}
				xDoc.DocumentElement.AppendChild(User);
				xDoc.Save(Server.MapPath("..\\HouseRent\\PreConcert.xml"));
				return 0;
			}
			catch 
			{
				// Any failure while loading, changing or saving the file returns -1; success
				// returns 0.
				return -1;
			}
		}
		//==============================================================
		//功能：选择认购费用
		//输入参数：
		//source：事件发出处
		//==============================================================
		private void dgdExpense_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Any command raised from a row selects that row.
			this.dgdExpense.SelectedIndex = e.Item.ItemIndex ;
		}
		/// <summary>
		/// Returns to the explorer for the current house ID text without saving; the staged XML is
		/// left as it is.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//退出当前界面
			this.Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID="+ this.txtHouseID.Text);
		}
		//==============================================================
		//功能：打印
		//输入参数：
		//==============================================================
		private void ibtPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}
       
		private void ibtPayment_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}
	}
}
