/*
 * Drives a multi-step screen that records an entrustment (consignment) contract for one or more
 * houses. On the first request it reads the operation code and house ID from the request, then
 * fills the currency lists, the operator list, the house grid and the total area. The user then
 * builds a list of chosen customers in dgdH2C by searching, adding, editing or removing them.
 * Hidden text boxes for house ID, edit mode, operation code and contract ID carry state across
 * postbacks, and step() decides which panels show. Saving writes the houses and customers into
 * PreConcert.xml for the current user, then passes the contract detail and an event record to
 * SaveEntrust.PreConcertSaveControl and redirects back to the house explorer on success.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace CALDETEC.Web
{
	/// <summary>
	/// 代理合同管理
	/// </summary>
	public class EntrustManage : PageBase
	{
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are attached in InitializeComponent before base.OnInit runs, so they are in
		/// place before the Load event fires. CALDETEC_PageInit runs after the base initialization.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			//CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);			
		}
		
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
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
			this.ibtSaveContract.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSaveContract_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.ibtPrint.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrint_Click);
			this.ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearch_Click);
			this.dgdCustomer.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdCustomer_PageIndexChanged);
			this.dgdCustomer.SelectedIndexChanged += new System.EventHandler(this.dgdCustomer_SelectedIndexChanged);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.ibtCancelSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancelSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 前台元素引用区
		/// <summary>
		/// Server controls declared by the markup. Only those whose cell layout or role the code
		/// depends on are described below.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblHouse;
		protected System.Web.UI.WebControls.Panel pnlCustomer;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpen;
		protected System.Web.UI.WebControls.Label lblHouseName;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.CheckBox chkPre;
		/// <summary>
		/// Selects the search column in DisplayCustomerNameList: index 0 searches sNameSpell, and
		/// any other index searches sName.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rblCustomerName;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.ImageButton ibtSearch;
		/// <summary>
		/// Search results for picking an existing customer. Cell 0 holds the customer ID that
		/// ImageButton1_Click parses.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdCustomer;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.ImageButton ibtCancelSearch;
		/// <summary>
		/// Holds the summed building area of the shown houses. SaveContractAndH2C divides the hoped
		/// rent by it to get a price per unit area.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblTotalArea;
		protected System.Web.UI.WebControls.Label Label9;
		/// <summary>
		/// House grid. WriteRentHouseMes reads cells 0 to 4 as house ID, building name, house
		/// number, build area and rent price.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdHouseMes;
		protected System.Web.UI.WebControls.Panel pnlCustomerData;
		/// <summary>
		/// Chosen customers for the contract, kept only in this grid between postbacks. Cells 0, 1,
		/// 3, 4 and 5 hold ID, name, first telephone, registered address and operator ID, and cell
		/// 2 is never read.
		/// </summary>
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
		protected System.Web.UI.WebControls.ImageButton ibtCustomerNext;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.ImageButton ibtContractOpen;
		protected System.Web.UI.WebControls.Panel pnlContractData;
		protected System.Web.UI.HtmlControls.HtmlGenericControl FONT1;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		/// <summary>
		/// Contract ID that SaveContractAndH2C converts to an integer for both the event record and
		/// the consign contract.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtContractID;
		/// <summary>
		/// House ID, or a comma list of IDs, carried across postbacks. The value "0" sends the
		/// first request back to the explorer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		/// <summary>
		/// Customer edit mode: 0 inserts a new customer on save, 1 updates the one selected in
		/// dgdH2C.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtEditType;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		/// <summary>
		/// The three date labels carry script text that builds an rlCtrl picker. The posted values
		/// read back from txtlblRentBeginDate, txtlblRentEndDate and txtlblFormalContractDate feed
		/// LoadDateTime and SaveContractAndH2C.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblRentBeginDate;
		protected System.Web.UI.WebControls.Label lblFormalContractDate;
		protected System.Web.UI.WebControls.Label lblRentEndDate;
		protected System.Web.UI.WebControls.ImageButton ibtSaveContract;
		protected System.Web.UI.WebControls.ImageButton ibtPrint;
		protected System.Web.UI.WebControls.TextBox txtAdvertisementplaceDec;
		protected System.Web.UI.WebControls.TextBox txtBreachContractDec;
		protected System.Web.UI.WebControls.TextBox txtMobilePlace;
		protected System.Web.UI.WebControls.TextBox txtTelephoneDec;
		protected System.Web.UI.WebControls.TextBox txtRentCourse;
		protected System.Web.UI.WebControls.TextBox txtFormalContractNo;
		protected System.Web.UI.WebControls.TextBox txtOtherDec;
		/// <summary>
		/// Operation code from the query string, kept so SaveContractAndH2C can pass it to
		/// SaveEntrust.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSysOperate;
		protected System.Web.UI.WebControls.Label lblContract;
		protected System.Web.UI.WebControls.Label Label20;
		protected System.Web.UI.WebControls.Label Label17;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Font3;
		protected System.Web.UI.WebControls.DropDownList ddlsCurrencyRent;
		protected System.Web.UI.WebControls.TextBox txtHopeRent;
		protected System.Web.UI.WebControls.RangeValidator rvRentMomey;
		protected System.Web.UI.WebControls.TextBox txtCommission;
		protected System.Web.UI.WebControls.DropDownList ddlsCurrencyCommission;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.RangeValidator rvCommission;
		protected System.Web.UI.WebControls.TextBox txtConsignToUser;
		protected System.Web.UI.WebControls.Label Label21;
		#endregion
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			int nSysOperateID=0;//前台过来的操作方式
			// Runs on every request, postbacks included, so each date picker is rebuilt from the
			// date the request sent for it.
			LoadDateTime();//载入日期

			// Everything below runs only on the first request. On postbacks the controls keep
			// their values through view state.
			if(!Page.IsPostBack)
			{
				//载入参数
				if(Request.Params["SysOperateID"]!=null&&Request.Params["SysOperateID"].ToString()!="0")
				{
					nSysOperateID=int.Parse(Request.Params["SysOperateID"].ToString());
					txtSysOperate.Text=nSysOperateID.ToString();
					// Only code 102 loads a house ID. Other codes leave txtHouseID at its markup
					// value before the check for "0".
					if(nSysOperateID==102)//办公楼委托
					{
						LoadHouseID();//载入楼盘ID
						if(Request.Params["sSaleContractID"]!=null)
						{
							string sSaleContractID=Request.Params["sSaleContractID"].ToString();
							// The numeric contract ID passed is 0, so the house-extension lookup
							// queries contract 0. The sSaleContractID string drives the customer
							// lookup.
							InitContract(0,nSysOperateID,sSaleContractID);
						}
						// Seeds all three pickers with today's date. This overrides anything
						// LoadDateTime set earlier in the same request.
						RentEndDate(System.DateTime.Now,nSysOperateID);//绑定结束日期
					}
				}
				else
					Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID=0");
				// Response.Redirect ends the response, so a house ID of "0" stops the page before
				// any data is bound.
				if(txtHouseID.Text=="0")
					Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID=0");

				int nUserId = nGetUserID();
				InitCurrencyType();
				ddlOperatorBind(nGetProjectID());
				GetHouseInformation(txtHouseID.Text);
				// Opens the customer panel and closes the contract panel as the starting state.
				step(1);
			}
		}

		/// <summary>
		/// 绑定结束日期
		/// </summary>
		/// <param name="BindDate">绑定日期</param>
		public void RentEndDate(System.DateTime BindDate, int nSysOperateID)
		{
			// Each label becomes a script block calling rlCtrl with the label name and the year,
			// month and day as plain numbers. For example, month 3 is written as 3, not 03. Only
			// BindDate is used to build the text.
			lblRentBeginDate.Visible=true;
			lblRentBeginDate.Text="<SCRIPT language=javascript>var lblRentBeginDate=new rlCtrl('lblRentBeginDate',"+BindDate.Year+","+BindDate.Month+","+BindDate.Day+");</SCRIPT>";

			lblRentEndDate.Visible=true;
			lblRentEndDate.Text="<SCRIPT language=javascript>var lblRentEndDate=new rlCtrl('lblRentEndDate',"+BindDate.Year+","+BindDate.Month+","+BindDate.Day+");</SCRIPT>";

			lblFormalContractDate.Visible=true;
			lblFormalContractDate.Text="<SCRIPT language=javascript>var lblFormalContractDate=new rlCtrl('lblFormalContractDate',"+BindDate.Year+","+BindDate.Month+","+BindDate.Day+");</SCRIPT>";
		}

		/// <summary>
		/// 载入日期
		/// </summary>
		private void LoadDateTime()
		{
			//Data
			System.DateTime dtNow = System.DateTime.Now;
			// CheckData.IfStrtoDateTime is checked before each DateTime.Parse, so text that fails
			// the check is never parsed.
			CALDETEC.Web.Toolkit.CheckData checkDate = new CALDETEC.Web.Toolkit.CheckData();

			// When the value is absent or fails the check, the label keeps the text it already had
			// from markup or view state.
			if(Request.Params["txtlblRentBeginDate"]!=null&&checkDate.IfStrtoDateTime(Request.Params["txtlblRentBeginDate"]))
			{
				System.DateTime dtRentBeginDate = System.DateTime.Parse(Request.Params["txtlblRentBeginDate"]);
				lblRentBeginDate.Text="<SCRIPT language=javascript>var lblRentBeginDate=new rlCtrl('lblRentBeginDate',"+dtRentBeginDate.Year+","+dtRentBeginDate.Month+","+dtRentBeginDate.Day+");</SCRIPT>";
			}

			if(Request.Params["txtlblRentEndDate"]!=null&&checkDate.IfStrtoDateTime(Request.Params["txtlblRentEndDate"]))
			{
				System.DateTime dtRentEndDate = System.DateTime.Parse(Request.Params["txtlblRentEndDate"]);
				lblRentEndDate.Text="<SCRIPT language=javascript>var lblRentEndDate=new rlCtrl('lblRentEndDate',"+dtRentEndDate.Year+","+dtRentEndDate.Month+","+dtRentEndDate.Day+");</SCRIPT>";
			}

			if(Request.Params["txtlblFormalContractDate"]!=null&&checkDate.IfStrtoDateTime(Request.Params["txtlblFormalContractDate"]))
			{
				System.DateTime dtFormalContractBeginDate = System.DateTime.Parse(Request.Params["txtlblFormalContractDate"]);
				lblFormalContractDate.Text="<SCRIPT language=javascript>var lblFormalContractDate=new rlCtrl('lblFormalContractDate',"+dtFormalContractBeginDate.Year+","+dtFormalContractBeginDate.Month+","+dtFormalContractBeginDate.Day+");</SCRIPT>";
			}
		}

		/// <summary>
		/// 从查询串内获得HouseID
		/// </summary>
		private void LoadHouseID()
		{
			// A missing or whitespace-only nHouseID becomes "0", which makes Page_Load redirect
			// back to the explorer.
			if(Request.Params["nHouseID"]!=null&&Request.Params["nHouseID"].Trim()!="")
				txtHouseID.Text=Request.Params["nHouseID"].ToString();
			else
				txtHouseID.Text="0";
		}

		/// <summary>
		/// 只保留ID列表中的数字和逗号
		/// </summary>
		private static string sSafeIDList(string sIDs)
		{
			// Null is returned unchanged. Otherwise every character except digits and commas is
			// dropped, so "12, 3a;4" becomes "12,34".
			if(sIDs==null)
				return sIDs;
			System.Text.StringBuilder sbIDs = new System.Text.StringBuilder();
			foreach(char c in sIDs)
			{
				if((c>='0'&&c<='9')||c==',')
					sbIDs.Append(c);
			}
			return sbIDs.ToString();
		}

		/// <summary>
		/// 转义查询条件中的单引号
		/// </summary>
		private static string sEscapeSql(string sText)
		{
			// Doubles each single quote so the text stays inside a quoted SQL literal; for
			// example, O'Neil becomes O''Neil. Null passes through unchanged.
			return sText==null?sText:sText.Replace("'","''");
		}

		private void GetContractExtendsHouse(int nContractID)
		{
			//查询合同房屋扩展
			string [] saFields = new string[1];	
			// The data layer takes parallel arrays: a column name and, at the same index, an
			// operator-and-value string such as "='7'".
			string [] saColumn = new string[1];	
			string [] saColumnData = new string[1];
			string sHouseID="";
			saFields[0]="*";
			saColumn[0]="nContractID";
			saColumnData[0]="='"+Convert.ToString(nContractID)+"'";

			CALDETEC.DataAccess.HouseRentContractHouseExtendsDB HouseRentContractHouseExtendsDB = new CALDETEC.DataAccess.HouseRentContractHouseExtendsDB();
			CALDETEC.Common.Data.HouseRentContractHouseExtendsDetail[] HouseRentContractHouseExtendsDetail = HouseRentContractHouseExtendsDB.GetHouseRentContractHouseExtendsInfo(saFields,saColumn,saColumnData);
			
			System.Data.DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(HouseRentContractHouseExtendsDetail,typeof(CALDETEC.Common.Data.HouseRentContractHouseExtendsDetail));
			// With no rows, txtHouseID keeps the value LoadHouseID gave it.
			if(dt!=null &&dt.Rows.Count>0)
			{
				for(int i=0;i<dt.Rows.Count;i++)
				{
					//房屋ID
					sHouseID+=dt.Rows[i]["nHouseID"].ToString();

				}
				// An empty concatenation sets "0", which the first-request check in Page_Load
				// turns into a redirect.
				if(sHouseID!=null&&sHouseID!="")
				{
					txtHouseID.Text=sHouseID;
				}
				else
				{
					txtHouseID.Text="0";
				}
				
			}
		}

		private void InitContract(int nContractID,int nSysOperateID,string sContractID)//初始化
		{		
			// The house is resolved before the customers, because GetCustomer ends by calling
			// step(1) with the house already set.
			GetContractExtendsHouse(nContractID);//查询合同房屋扩展
			GetCustomer(sContractID);//客户
		}
		private void GetCustomer(string sContractID)
		{
			string sFields="nCustomerID";
			string sColumn="nContractID";
			// The contract string is reduced to digits and commas before it goes into the IN list.
			string sColumnData=" in ("+sSafeIDList(sContractID)+")";

			CALDETEC.Common.Data.ContractCustomerExtendsDetail[] ContractCustomerExtendsDetail = new CALDETEC.DataAccess.ContractCustomerExtendsDB().GetContractCustomerExtendsInfo(sFields,sColumn,sColumnData);
			int nAccounts=0;//客户个数
			int nCustomerID=0;//客户ID
			int nCurrentIndex=0;//当前索引
			// A null result leaves the customer grid and panels untouched.
			if(ContractCustomerExtendsDetail!=null)
			{
				nAccounts=ContractCustomerExtendsDetail.Length;
				for(nCurrentIndex=0;nCurrentIndex<nAccounts;nCurrentIndex++)
				{
					nCustomerID=ContractCustomerExtendsDetail[nCurrentIndex].nCustomerID;
					// Each call rebuilds dgdH2C from its current rows plus this customer, so the
					// loop accumulates every customer of the contract. Each call also reloads the
					// detail of the first row.
					DisplaySelectCustomerName(nCustomerID);
					
				}
				//合同编辑控件设为打开
				this.pnlContractData.Visible=true;
				//控制客户资料为可见
				pnlCustomer.Visible=false;
				this.pnlCustomerData.Visible=true;
				// step(1) runs last and sets the final panel state, with the customer panel shown
				// and the contract panel hidden.
				step(1);
			}
		}

		private int GetHouseInformation(string sHouseID)//获取房源信息
		{
			// The returned value stays 0 on every path. Callers use the method for its side
			// effects on the house grid and lblTotalArea.
			int s=0;

			// Loads every house in the ID list, after stripping the list to digits and commas.
			CALDETEC.Common.Data.HousesDetail[] HousesDetails= new CALDETEC.DataAccess.HousesDB().GetHousesInfo("*","nHouseID"," in ("+sSafeIDList(sHouseID)+")");
            
			System.Data.DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(HousesDetails,typeof(CALDETEC.Common.Data.HousesDetail));
			int nrowsnum = dt.Rows.Count;
			// With no houses, the grid is not rebound and lblTotalArea keeps its previous text.
			if (dt != null && dt.Rows.Count>0)
			{
				dgdHouseMes.DataSource = dt;
				dgdHouseMes.DataBind();

				int i;
				decimal FBuildArea=0;
				decimal DElecPrice=0;
				decimal DaverageRent=0;
				for(i=0;i<nrowsnum;i++)
				{
					// Sums each row's dlBuildArea parsed as a decimal; for example, 120.5 and 80
					// give 200.5.
					FBuildArea=FBuildArea+decimal.Parse(dt.Rows[i]["dlBuildArea"].ToString());//总面积		
				}
				lblTotalArea.Text=FBuildArea.ToString();
			}
	        return s;

		}
		/// <summary>
		/// 负责人ddl的绑定
		/// </summary>
		private int ddlOperatorBind(int nProjectID)
		{
			// Loads users of the given project whose nSystemRole is 1 into the
			// responsible-operator list.
			string[] sFields = new string[2];
			string[] sColumn = new string[2];
			string[] sColumnData = new string[2];
			sFields[0] = "nUserID";
			sFields[1] = "sUserName";
			sColumn[0] = "nProjectID";
			sColumn[1] = "nSystemRole";
			sColumnData[0] = "=" + nProjectID.ToString();
			sColumnData[1] = "=1";
			CALDETEC.Common.Data.UserAndRoleDetail[] objUserDetail;

			System.Data.DataTable ObjData = new System.Data.DataTable();
			CALDETEC.DataAccess.Role2UserDB objRoleResource = new CALDETEC.DataAccess.Role2UserDB();

			objUserDetail = objRoleResource.rGetUserRole(sFields,sColumn,sColumnData);
			
			// An empty result leaves the list unbound. GetCustomerInfo and SaveCustomerData later
			// read its item values as integers.
			if(objUserDetail!=null && objUserDetail.Length>0)
			{
				ObjData=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(objUserDetail,typeof(CALDETEC.Common.Data.UserAndRoleDetail));
				ddlOperator.DataSource = ObjData;
				ddlOperator.DataBind();
				// The first operator is preselected. GetCustomerInfo replaces this with the
				// customer's own operator.
				ddlOperator.SelectedIndex=0;
			}
			return 0;
		}

		/// <summary>
		/// 初始化币种
		/// </summary>
		private void InitCurrencyType()
		{
			string[] sFields = new string[1];
			string[] sColumn = new string[1];
			string[] sColumnData = new string[1];

			int nCompanyID=this.nGetCompanyID();//获取登录者所属公司ID

			sFields[0]="*";
			sColumn[0]="nCompanyID";
			// Filters currency systems by the logged-in user's company ID.
			sColumnData[0]="='"+Convert.ToString(nCompanyID)+"'";

			CALDETEC.DataAccess.CurrencySystemsDB CurrencySystemsDB = new CALDETEC.DataAccess.CurrencySystemsDB();
			CALDETEC.Common.Data.CurrencySystemsDetail[] CurrencySystemsDetail = CurrencySystemsDB.GetCurrencySystemsInfo(sFields,sColumn,sColumnData);
			System.Data.DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(CurrencySystemsDetail,typeof(CALDETEC.Common.Data.CurrencySystemsDetail));

			// Both currency lists bind to the same table, with nID as the value and
			// sCurrencySystemCode as the text. SaveContractAndH2C stores the selected text, which
			// is the code.
			ddlsCurrencyCommission.DataSource = dt;
			ddlsCurrencyCommission.DataValueField = "nID";
			ddlsCurrencyCommission.DataTextField = "sCurrencySystemCode";
			ddlsCurrencyCommission.DataBind();

			ddlsCurrencyRent.DataSource = dt;
			ddlsCurrencyRent.DataValueField = "nID";
			ddlsCurrencyRent.DataTextField = "sCurrencySystemCode";
			ddlsCurrencyRent.DataBind();

		}

		private void ddlCustomerType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 is treated as personal and any other index as company. GetCustomerInfo uses
			// the same mapping, while SaveCustomerData checks the item values 1 and 2.
			if(ddlCustomerType.SelectedIndex  == 0)
			{
				pnlCompany.Visible=false;
				pnlPersonal.Visible=true;
			}
			else
			{
				pnlCompany.Visible=true;
				pnlPersonal.Visible=false;
			}
		}

		/// <summary>
		/// 获取客户详细资料
		/// </summary>
		/// <param name="nCustomerID"></param>
		private void GetCustomerInfo(int nCustomerID)
		{
			// A null lookup is replaced by an empty detail object, so an ID with no record (such
			// as 0 after the last customer is removed) still fills the editor.
			CALDETEC.Common.Data.CustomersDetail objData =new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(nCustomerID);

			if(objData == null)
				objData=new CALDETEC.Common.Data.CustomersDetail();

			txtCustomerName.Text="";
			ddlCustomerSex.SelectedIndex=0;
			// Clears the operator selection before the loop, so at most one item ends up selected.
			// If no value matches, none is selected.
			ddlOperator.SelectedIndex = -1;

			int n;
			foreach(ListItem item in ddlOperator.Items)
			{
				// Each list value is parsed as an integer and compared with the customer's
				// nOperatorID. The loop stops at the first match.
				n = int.Parse(item.Value.ToString());
				if(n == objData.nOperatorID)
				{
					item.Selected = true;
					break;
				}
			}

			//禁止客户的负责人修改
			ddlOperator.Enabled = false;

			// nEntityTypeID 1 fills the personal panel and 2 fills the company panel. Any other
			// value leaves the panels and type list as they were.
			if(objData.nEntityTypeID == 1)//判断是否为个人
			{
				pnlCompany.Visible=false;
				pnlPersonal.Visible=true;					
				txtPPostNo.Text=objData.sPostalNo;						
				txtCustomerName.Text=objData.sName;
				txtPAddress.Text=objData.sAddress ; 
				if(objData.sSex.Equals("男"))ddlCustomerSex.SelectedIndex=0;
				if(objData.sSex.Equals("女"))ddlCustomerSex.SelectedIndex=1;					
				ddlCustomerType.SelectedIndex=0;
			}			

			if(objData.nEntityTypeID == 2)//判断是否为公司
			{
				pnlCompany.Visible=true;
				pnlPersonal.Visible=false;
				ddlCustomerType.SelectedIndex=1;
				txtEPostNo.Text=objData.sPostalNo;
				txtAddress.Text=objData.sAddress;
				txtCustomerName.Text=objData.sName;
				if(objData.sContactPersonGender.Equals("男"))ddlCustomerSex.SelectedIndex=0;
				if(objData.sContactPersonGender.Equals("女"))ddlCustomerSex.SelectedIndex=1;
			}

			// These fields are filled for both customer types, so both panels' boxes hold the
			// customer's data whichever panel is shown.
			txtFirstPhone.Text=objData.sFirstTelephone;
			txtNameSpell_com.Text = objData.sNameSpell;
			txtMobile.Text = objData.sMobile;
			txtCompanyName.Text=objData.sWorkshopName;
			txtIDCode.Text=objData.sCertificateNo;
			txtIDName.Text=objData.sCertificateName;
			txtRegisterAddress.Text=objData.sRegisteredAddress;
			// The registration date is shown in the current culture's short date format.
			txtRegisterTime.Text=objData.dtRegisteredTime.ToString("d");
			txtCountry.Text=objData.sNationality;
			txtNameSpell.Text=objData.sNameSpell;
			txtRegisterAddress_com.Text=objData.sRegisteredAddress;
			txtRegisterTime_com.Text=objData.dtRegisteredTime.ToString("d");
			txtIncorporator_com.Text=objData.sIncorporator;
			txtName_com.Text = objData.sName;
			txtCountry_com.Text=objData.sIncorporatorNational;
			txtBusinessLicenseNo_com.Text=objData.sBusinessLicenseNo;
			txtMobile_com.Text=objData.sMobile;
			
		}


		private int SaveCustomerData(int nCustomerID)
		{
			// Returns the result of nUpdateCustomer or nInsertCustomer, or -1 on an invalid
			// registration date. It returns 0 when a duplicate blocks the insert or when the edit
			// mode is neither 0 nor 1.
			int nResult=0;
			CALDETEC.Common.Data.CustomersDetail objData = null;
            
			// ID 0 starts a fresh record. Any other ID reloads the stored record, so fields this
			// form does not edit keep their stored values.
			if(nCustomerID==0)
				objData= new CALDETEC.Common.Data.CustomersDetail();
			else
				objData = new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(nCustomerID);

			objData.sName=txtCustomerName.Text;
			
			objData.sFirstTelephone=txtFirstPhone.Text;
			objData.sSex=ddlCustomerSex.SelectedItem.Text;
			
			objData.sWorkshopName=txtCompanyName.Text;
			objData.sCertificateNo=txtIDCode.Text;
			objData.sCertificateName=txtIDName.Text;
			
			objData.nAvailableStatus = 1;
			objData.nOperatorID = int.Parse(ddlOperator.SelectedItem.Value.ToString());
			objData.sOperatorName = ddlOperator.SelectedItem.Text.ToString();
			
			
			// Type value 1 is a personal customer, and value 2 (below) is a company.
			if(int.Parse(ddlCustomerType.SelectedItem.Value) == 1)
			{
				objData.nEntityTypeID=1;
				objData.sRegisteredAddress=txtRegisterAddress.Text;
				objData.sAddress=txtPAddress.Text;
				objData.sMobile=txtMobile.Text;
				// A personal customer is saved with the personal address box's text.
				objData.sAddress=txtPAddress.Text;
				objData.sNationality=txtCountry.Text;
				objData.sNameSpell=txtNameSpell.Text;
				objData.sPostalNo=txtPPostNo.Text;
				objData.sCertificateName=txtIDName.Text;
				objData.sCertificateNo=txtIDCode.Text;
				objData.sCompanyName=txtCompanyName.Text;
				try
				{
					// A date that cannot be converted shows an alert and returns -1 before
					// anything is written, and txtEditType is left unchanged.
					objData.dtRegisteredTime=System.Convert.ToDateTime(txtRegisterTime.Text);
				}
				catch
				{
					Response.Write("<script language = 'javascript'>alert('注册日期无效！');</script>");
					return -1;
				}
			}
			if(int.Parse(ddlCustomerType.SelectedItem.Value) == 2)
			{
				objData.nEntityTypeID=2;
				objData.sContactPersonGender=ddlCustomerSex.SelectedItem.Text;
				objData.sOtherContactPerson=txtCustomerName.Text;
				objData.sPostalNo=txtEPostNo.Text;
				objData.sNameSpell=txtNameSpell_com.Text;
				objData.sRegisteredAddress=txtRegisterAddress_com.Text;
				try
				{
					objData.dtRegisteredTime=System.DateTime.Parse(txtRegisterTime_com.Text);
				}
				catch
				{
					Response.Write("<script language = 'javascript'>alert('注册日期无效！');</script>");
					return -1;
				}
				
				objData.sIncorporator=txtIncorporator_com.Text;
				objData.sName=txtName_com.Text;
				objData.sIncorporatorNational=txtCountry_com.Text;
				objData.sBusinessLicenseNo=txtBusinessLicenseNo_com.Text;
				objData.sMobile=txtMobile_com.Text;
				objData.sAddress=txtAddress.Text;
			}
            
			CALDETEC.Common.Data.OperatorDetail OperatorDetail=new CALDETEC.Common.Data.OperatorDetail();
			// Operator details for the business layer come from the session: company, user,
			// project and operator code, stamped with today's date.
			OperatorDetail.nCompanyID=int.Parse(Session["nCompanyID"].ToString());
			OperatorDetail.nOperatorID=int.Parse(Session["nUserID"].ToString());
			OperatorDetail.nProjectID=int.Parse(Session["nProjectID"].ToString());
			OperatorDetail.sOperatorCode=Session["sOperatorCode"].ToString();
			OperatorDetail.dtOperatorDate=System.DateTime.Now.Date;

			// Edit mode 1 updates the loaded record.
			if(int.Parse(txtEditType.Text) == 1)    // 更新资料
			{
				objData.nOperatorID = int.Parse(ddlOperator.SelectedItem.Value.ToString());
				nResult = new CALDETEC.BusinessRules.CustomerMng().nUpdateCustomer(objData,OperatorDetail);
			}
			// Edit mode 0 inserts a new record, tagged with the current project and nDevelopTypeID
			// 3.
			if(int.Parse(txtEditType.Text) == 0)    //新增资料
			{
				objData.nProjectID=nGetProjectID();
				objData.nDevelopTypeID=3;//委托房源 
				
				//判断客户是否已经存在，写入过滤条件
				string [] saFields = new string[1];			
				// The duplicate check matches on project, certificate number, name and entity type
				// together, with the text values escaped for quoting.
				string [] saColumn = new string[4];			
				string [] saColumnData = new string[4];
				saFields[0]="nCustomerID";
								
				saColumn[0]="nProjectID";
				saColumn[1]="sCertificateNo";
				saColumn[2]="sName";
				saColumn[3]="nEntityTypeID";
				saColumnData[0]="="+objData.nProjectID;
				saColumnData[1]="='"+sEscapeSql(objData.sCertificateNo)+"'";
				saColumnData[2]="='"+sEscapeSql(objData.sName)+"'";
				saColumnData[3]="="+objData.nEntityTypeID;
										
				CALDETEC.DataAccess.CustomersDB objY = new CALDETEC.DataAccess.CustomersDB();
				CALDETEC.Common.Data.CustomersDetail[] objCustomersDetail;
				objCustomersDetail=objY.rGetAllCustomerInfo(saFields,saColumn,saColumnData);
				// A duplicate is only reported when the certificate number is not blank. With a
				// blank certificate number the insert always goes ahead.
				if(objCustomersDetail!=null && objData.sCertificateNo.Trim()!="")
					Response.Write("<script language= javascript>alert('对不起，已有客户名称、证件号码完全一致的客户！');</script>");
				else
					nResult = new CALDETEC.BusinessRules.CustomerMng().nInsertCustomer(objData,OperatorDetail);
			}
			// After any save attempt that gets this far, the mode becomes update, so a second
			// click edits instead of inserting again.
			txtEditType.Text="1";
			return nResult;
		}

		private void DisplayCustomerNameList(string sSearchTxt)
		{			
			// Four fields are requested, and five parallel criteria filter on the search column,
			// active status, and the session's project, user and role.
			string [] saFields = new string[4];
			string [] saColumn = new string[5];
			string [] saColumnData = new string[5];
			saFields[0]="nCustomerID";
			saFields[1]="sName";
			saFields[2]="sFirstTelephone";
			saFields[3]="sCertificateNo";
			if(rblCustomerName.SelectedIndex == 0)
				saColumn[0]="sNameSpell";
			else
				saColumn[0]="sName";
			
			saColumn[1]="nAvailableStatus";
			saColumn[2]="nProjectID";
			saColumn[3]="nOperatorID";
			saColumn[4]="nRoleID";
			// The escaped search text is wrapped for a contains match; for example, Li becomes
			// like '%Li%'. An empty search becomes '%%' and matches any value.
			sSearchTxt="'%"+sEscapeSql(sSearchTxt)+"%'";
			saColumnData[0]="like "+sSearchTxt;
			saColumnData[1]="=1";
			saColumnData[2]="="+Session["nProjectID"].ToString();
			saColumnData[3]="="+Session["nUserID"].ToString();
			saColumnData[4]="="+Session["nRoleID"].ToString();			

			CALDETEC.Common.Data.CustomersDetail[] CustomersDetails= new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(saFields,saColumn,saColumnData);
			System.Data.DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(CustomersDetails,typeof(CALDETEC.Common.Data.CustomersDetail));
			
			if(CustomersDetails !=null)
			{
				this.dgdCustomer.AllowPaging=true;
				int rowsnum = dt.Rows.Count;
				int PageCount;
				int PageSize = this.dgdCustomer.PageSize;
				// The page count is rounded up; for example, 23 rows with a page size of 10 give 3
				// pages.
				if (rowsnum % PageSize == 0)
					PageCount = rowsnum / PageSize;
				else
					PageCount = rowsnum / PageSize + 1;

				// A page index past the last page, or a negative index, is reset to the first
				// page. This happens after a new search shrinks the result.
				if((PageCount <= this.dgdCustomer.CurrentPageIndex)||(this.dgdCustomer.CurrentPageIndex<0))
				{			
					this.dgdCustomer.CurrentPageIndex = 0;
				}
				// SelectedIndex is an index into the rows on the page, so it is compared here
				// with the number of rows on the current page.
				if((this.dgdCustomer.SelectedIndex == -1)||(this.dgdCustomer.SelectedIndex >= rowsnum - this.dgdCustomer.CurrentPageIndex * PageSize))
					this.dgdCustomer.SelectedIndex = 0;
			}
			else
			{
				// With no results, the grid shows one placeholder row whose ID is "0". Confirming
				// it passes 0 to DisplaySelectCustomerName, which then adds nothing.
				dt.Clear();
				DataRow dr = dt.NewRow();
				dr["nCustomerID"]="0";
				dr["sName"]="没有客户资料";
				dr["sMobile"]="";
				dr["sIDCard"]="";
				dt.Rows.InsertAt(dr,0);
				this.dgdCustomer.AllowPaging=false;
				this.dgdCustomer.SelectedIndex=0;
			}	
			dgdCustomer.DataSource = dt;
			dgdCustomer.DataBind();

		}
		private void DisplaySelectCustomerName(int nCustomerID)
		{
			// Rebuilds the chosen-customer table from the grid's rendered cells, because the grid
			// is the only place the list is kept between postbacks.
			System.Data.DataTable SelectCustomerdt = new System.Data.DataTable();
			SelectCustomerdt.Columns.Add(new System.Data.DataColumn("nCustomerID",typeof(System.Int32)));
			SelectCustomerdt.Columns.Add(new System.Data.DataColumn("sName",typeof(System.String)));
			SelectCustomerdt.Columns.Add(new System.Data.DataColumn("sFirstTelephone",typeof(System.String)));
			SelectCustomerdt.Columns.Add(new System.Data.DataColumn("sRegisteredAddress",typeof(System.String)));
			SelectCustomerdt.Columns.Add(new System.Data.DataColumn("nOperatorID",typeof(System.Int32)));
			
			System.Data.DataRow dr = null;
			CALDETEC.Common.Data.CustomersDetail CustomersDetails = null;
			
			for(int i=0;i<this.dgdH2C.Items.Count;i++)
			{
				dr = SelectCustomerdt.NewRow();
				dr["nCustomerID"]=this.dgdH2C.Items[i].Cells[0].Text;
				dr["sName"]=this.dgdH2C.Items[i].Cells[1].Text;
				dr["sFirstTelephone"]=this.dgdH2C.Items[i].Cells[3].Text;
				dr["sRegisteredAddress"]=this.dgdH2C.Items[i].Cells[4].Text;
				dr["nOperatorID"]=this.dgdH2C.Items[i].Cells[5].Text;
				SelectCustomerdt.Rows.InsertAt(dr,i);
			}

			// Only a positive ID is looked up and appended at the end. An ID of 0 just rebinds the
			// existing rows.
			if(nCustomerID>0)
			{
				CustomersDetails =new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(nCustomerID);
				// When the customer is not found, the method returns before rebinding, so the grid
				// and editor stay unchanged.
				if(CustomersDetails==null)
					return;

				dr = SelectCustomerdt.NewRow();
				dr["nCustomerID"]=nCustomerID.ToString();
				dr["sName"]=CustomersDetails.sName;
				dr["sFirstTelephone"]=CustomersDetails.sFirstTelephone;
				dr["sRegisteredAddress"]=CustomersDetails.sRegisteredAddress;
				dr["nOperatorID"]=CustomersDetails.nOperatorID;
				SelectCustomerdt.Rows.InsertAt(dr,SelectCustomerdt.Rows.Count);
			}
			this.dgdH2C.DataSource=SelectCustomerdt;
			this.dgdH2C.DataBind();
			// After rebinding, the first row is always selected and its detail loaded, so the
			// editor shows the first customer and not the one just added.
			if(this.dgdH2C.Items.Count>0)
			{
				this.dgdH2C.SelectedIndex=0;
				GetCustomerInfo(int.Parse(dgdH2C.SelectedItem.Cells[0].Text));
			}
		}

		private void RemoveSelectCustomerName(int Index)
		{
			System.Data.DataTable SelectCustomerdt = new System.Data.DataTable();
			SelectCustomerdt.Columns.Add(new System.Data.DataColumn("nCustomerID",typeof(System.Int32)));
			SelectCustomerdt.Columns.Add(new System.Data.DataColumn("sName",typeof(System.String)));
			SelectCustomerdt.Columns.Add(new System.Data.DataColumn("sFirstTelephone",typeof(System.String)));
			SelectCustomerdt.Columns.Add(new System.Data.DataColumn("sRegisteredAddress",typeof(System.String)));
			SelectCustomerdt.Columns.Add(new System.Data.DataColumn("nOperatorID",typeof(System.Int32)));
			
			System.Data.DataRow dr = null;
			// Copies every row except the one at Index. InsertAt appends when the position is past
			// the end, so removing index 1 of rows 0, 1 and 2 leaves rows 0 and 2 in order.
			for(int i=0;i<this.dgdH2C.Items.Count;i++)
			{
				if(i!=Index)
				{
					dr = SelectCustomerdt.NewRow();
					dr["nCustomerID"]=this.dgdH2C.Items[i].Cells[0].Text;
					dr["sName"]=this.dgdH2C.Items[i].Cells[1].Text;
					dr["sFirstTelephone"]=this.dgdH2C.Items[i].Cells[3].Text;
					dr["sRegisteredAddress"]=this.dgdH2C.Items[i].Cells[4].Text;
					dr["nOperatorID"]=this.dgdH2C.Items[i].Cells[5].Text;
					SelectCustomerdt.Rows.InsertAt(dr,i);
				}
			}
			
			this.dgdH2C.DataSource=SelectCustomerdt;
			this.dgdH2C.DataBind();
			// When rows remain, the first one is selected and shown. An empty list loads ID 0,
			// which leaves an empty detail in the editor.
			if(this.dgdH2C.Items.Count>0)
			{
				this.dgdH2C.SelectedIndex=0;
				int nCustomerID=0;
				nCustomerID=int. Parse(dgdH2C.SelectedItem.Cells[0].Text);
				GetCustomerInfo(nCustomerID);
			}
			else
				GetCustomerInfo(0);
		}

		/// <summary>
		/// 选择代理业务客户按钮单击
		/// </summary>
		private void ibtSelectCustomer_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Entering the search view sets update mode, then lists all matching customers with an
			// empty search text.
			txtEditType.Text="1";
			DisplayCustomerNameList("");
			pnlCustomer.Visible=true;
			this.pnlContractData.Visible=false;
			this.pnlCustomer.Style.Add("Top","0");
			this.dgdCustomer.Visible=true;
			this.pnlCustomerData.Visible=false;
		}

		/// <summary>
		/// 取消查询按钮单击
		/// </summary>
		private void ibtCancelSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Leaves the search view without changing the chosen-customer list.
			pnlCustomer.Visible=false;
			pnlCustomerData.Visible=true;
			step(1);
		}

		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Confirms the customer selected in dgdCustomer. step(1) hides the contract panel, and
			// the last line shows it again.
			this.pnlCustomer.Visible=false;
			pnlCustomerData.Visible=true;	
			step(1);	
			int nCustomerID=0;
			nCustomerID=int. Parse(dgdCustomer.SelectedItem.Cells[0].Text);
			GetCustomerInfo(nCustomerID);
			// DisplaySelectCustomerName appends the customer and then reloads the first row's
			// detail. The editor therefore ends on the first chosen customer, not necessarily this
			// one.
			DisplaySelectCustomerName(nCustomerID);
			pnlContractData.Visible=true;
		}

		private void ibtRemoveCustomer_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Does nothing unless the grid has rows and one of them is selected.
			if(dgdH2C.Items.Count>0&&dgdH2C.SelectedItem!=null)
				RemoveSelectCustomerName(dgdH2C.SelectedIndex);
		}

		private void dgdH2C_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nCustomerID=0;
			// Loads the clicked customer into the editor and switches to update mode, so the next
			// save updates that record.
			nCustomerID=int. Parse(dgdH2C.SelectedItem.Cells[0].Text);
			GetCustomerInfo(nCustomerID);
			txtEditType.Text="1";
			ibtSaveCustomerData.Visible=true;
		}

		private void ibtNewCustomer_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{			
			// Sets insert mode. The grid is rebound and its first row reloaded before the boxes
			// are cleared, so the clearing is not overwritten.
			txtEditType.Text="0";
			ibtSaveCustomerData.Visible=true;
			DisplaySelectCustomerName(0);
			vCleanCustomerInfo();
			ddlOperator.Enabled = true;
		}

		private int SaveContractAndH2C()
		{
			CALDETEC.Web.Toolkit.CheckData checkDate = new CALDETEC.Web.Toolkit.CheckData();
			int RetVal=0;//返回结果 
			string CustomerName="";//客户名称
			// Joins the chosen customers' names with commas; for example, rows A and B give "A,B".
			// An empty grid gives an empty string.
			if(dgdH2C.Items.Count>0)
				CustomerName=dgdH2C.Items[0].Cells[1].Text.ToString();
			
			for(int i=1;i<dgdH2C.Items.Count;i++)
				CustomerName=CustomerName+","+dgdH2C.Items[i].Cells[1].Text;

			int nStates = 0;
			// Writes the house and customer lists into PreConcert.xml first. If that fails, the
			// method returns -1 without showing an alert.
			RetVal=WriteRentHouseMes(nStates);
			if(RetVal < 0)
				return -1;
			
			CALDETEC.Common.Data.HouseRentEventDetail objHouseRentEvent = new CALDETEC.Common.Data.HouseRentEventDetail();//租赁事项表
			objHouseRentEvent.nContractID=System.Convert.ToInt32(txtContractID.Text.ToString());//合同ID
			objHouseRentEvent.nHouseRentEventID=0;
			// Event type 4 with house ID 0 and the fixed description is what this page records for
			// a signed entrustment.
			objHouseRentEvent.nEventType=4;//事件类型
			objHouseRentEvent.nHouseID=0;//号码
			objHouseRentEvent.nProjectID=this.nGetProjectID();
			objHouseRentEvent.nUserID=this.nGetUserID();

			objHouseRentEvent.nOperaterID=0;//约会租赁员
			objHouseRentEvent.dtOccorDate=System.DateTime.Now;//事项日期
			objHouseRentEvent.sEventRatifier="";//审批人
			objHouseRentEvent.sRatifyContain="";
			objHouseRentEvent.sEventDec="签定委托协议,SysOperate=102,操作人员ID";
			CALDETEC.Common.Data.ConsignContractDetail ConsignContractDetail = new CALDETEC.Common.Data.ConsignContractDetail();
			ConsignContractDetail.nContractID=System.Convert.ToInt32(txtContractID.Text.ToString());
			
			ConsignContractDetail.sConsignToUser=txtConsignToUser.Text;			
			ConsignContractDetail.nContractState=1;//合同状态
			ConsignContractDetail.nOperateID=this.nGetUserID();
			// Commission and hoped rent are parsed as decimals from their text boxes.
			ConsignContractDetail.dlCommission=decimal.Parse(txtCommission.Text);
			ConsignContractDetail.dlHopeRent=decimal.Parse(txtHopeRent.Text);

			decimal dlHopeRentPrice=0;
			decimal dlCommission=0;
			// Price per unit area is the hoped rent over the total area, rounded to two places.
			// For example, 5000 over 200.5 gives 24.94. A rent of 0 or less leaves the price at 0
			// and skips the division.
			if(decimal.Parse(txtHopeRent.Text)>0)
				dlHopeRentPrice=decimal.Round(decimal.Parse(txtHopeRent.Text)/decimal.Parse(lblTotalArea.Text),2);
			ConsignContractDetail.dlHopeRentPrice=dlHopeRentPrice;

			ConsignContractDetail.sCustomerName=CustomerName;
			ConsignContractDetail.sAdvertisementplaceDec=txtAdvertisementplaceDec.Text;
			ConsignContractDetail.sBreachContractDec=txtBreachContractDec.Text;
			ConsignContractDetail.sCurrencyCommissionCode=ddlsCurrencyCommission.SelectedItem.Text;
			ConsignContractDetail.sCurrencyRentCode=ddlsCurrencyRent.SelectedItem.Text;
			ConsignContractDetail.sMobilePlace=txtMobilePlace.Text;
			ConsignContractDetail.sOtherDec=txtOtherDec.Text;
			ConsignContractDetail.sTelephoneDec=txtTelephoneDec.Text;
			ConsignContractDetail.sRemark=txtRemark.Text;

			// Each of the three dates is set only when its posted text passes the check. Otherwise
			// it keeps the detail object's default.
			if(checkDate.IfStrtoDateTime(Request.Params["txtlblFormalContractDate"]))
				ConsignContractDetail.dtContractDate=System.DateTime.Parse(Request.Params["txtlblFormalContractDate"].ToString());
			if(checkDate.IfStrtoDateTime(Request.Params["txtlblRentBeginDate"]))
				ConsignContractDetail.dtConsignBeginDate=System.DateTime.Parse(Request.Params["txtlblRentBeginDate"].ToString());
			if(checkDate.IfStrtoDateTime(Request.Params["txtlblRentEndDate"]))
				ConsignContractDetail.dtConsignEndDate=System.DateTime.Parse(Request.Params["txtlblRentEndDate"].ToString());			
 
			// Points at the same XML file that WriteRentHouseMes has just written for this user
			// under the PreConcert function.
			string strPath = Server.MapPath("..\\HouseRent\\PreConcert.xml");//预存控制文件
			string sFunction="PreConcert";//写入预存的类别名
			int nUserID = this.nGetUserID();
			int nSysOperateID = int.Parse(txtSysOperate.Text);
			int nReturnResult=0;
			//预存事件
			nReturnResult = new CALDETEC.BusinessRules.SaveEntrust().PreConcertSaveControl(strPath,ConsignContractDetail,objHouseRentEvent,nUserID,sFunction,txtHouseID.Text,nSysOperateID);
			// A non-negative result redirects to the explorer for this house, which ends the
			// response. A negative result shows an alert and is returned.
			if(nReturnResult>=0)
				Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID="+txtHouseID.Text);
			else
			{
				Response.Write("<script language = 'javascript'>alert('保存失败,先查明原因然后再重试！');</script>");
				return nReturnResult;
			}
			return nReturnResult;

		}



		private void ibtSaveCustomerData_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			// Insert mode passes the value SaveCustomerData returns to DisplaySelectCustomerName
			// as the new customer's ID. Update mode saves the selected grid row's customer and
			// then only refreshes the editor.
			if(int.Parse(txtEditType.Text) == 0)
			{
				int nCustomerID=SaveCustomerData(0);
				DisplaySelectCustomerName(nCustomerID);
			}
			else
			{
				SaveCustomerData(int. Parse(dgdH2C.SelectedItem.Cells[0].Text));
				DisplaySelectCustomerName(0);
			}
			
		}


		private void lbtCustomer_Click(object sender, System.EventArgs e)
		{

		}

		private void ibtCustomerOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Toggles the customer panel, and the chosen-customer grid follows it. Image tan-08
			// marks the open state and tan-07 the closed state.
			pnlCustomerData.Visible=!pnlCustomerData.Visible;//客户资料
			dgdH2C.Visible=pnlCustomerData.Visible;//控制合同基本信息
			//set image url
			if(pnlCustomerData.Visible)
			{
				//客户打开按钮
				ibtCustomerOpen.ImageUrl = "../Images/tan-08.gif";
			}
			else
			{
				//客户关闭按钮
				ibtCustomerOpen.ImageUrl = "../Images/tan-07.gif";
			}			
		}

		private void ibtContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Toggles the contract panel and swaps its button image the same way.
			pnlContractData.Visible=!pnlContractData.Visible;

			if(pnlContractData.Visible)
			ibtContractOpen.ImageUrl = "../Images/tan-08.gif";//打开按钮
			else
			ibtContractOpen.ImageUrl = "../Images/tan-07.gif";//关闭按钮
		}
	
		/// <summary>
		/// 
		/// 0 为 没有选择客户和签定合同
		/// 1 为 选择客户
		/// 2 签定合同
        /// </summary>
		private void step(int stepNo)
		{
			// 0 closes both panels, 1 shows the customer panel, and 2 shows the contract panel
			// with its save and print buttons. 3 hides the customer panel, shows the buttons and
			// leaves the contract panel as it is.
			switch (stepNo) 
			{
				//没有选择客户和签定合同
				case 0:
					pnlCustomerData.Visible=false;
					pnlContractData.Visible=false;
					ibtSaveContract.Visible=false;
					ibtPrint.Visible=false;
					ibtCustomerOpen.ImageUrl = "../Images/tan-07.gif";
					ibtContractOpen.ImageUrl = "../Images/tan-07.gif";//关闭按钮
				break;
				//选择客户
				case 1:
					pnlCustomerData.Visible=true;
					pnlContractData.Visible=false;
					ibtSaveContract.Visible=false;
					ibtPrint.Visible=false;
					ibtCustomerOpen.ImageUrl = "../Images/tan-08.gif";
					ibtContractOpen.ImageUrl = "../Images/tan-07.gif";//关闭按钮
				break;
				//签定合同
				case 2:
					pnlCustomerData.Visible=false;
					pnlContractData.Visible=true;
					ibtSaveContract.Visible=true;
					ibtPrint.Visible=true;
					ibtCustomerOpen.ImageUrl = "../Images/tan-07.gif";
					ibtContractOpen.ImageUrl = "../Images/tan-08.gif";
					break;
				case 3:
					pnlCustomerData.Visible=false;
					ibtSaveContract.Visible=true;
					ibtPrint.Visible=true;
					ibtCustomerOpen.ImageUrl = "../Images/tan-07.gif";
					ibtContractOpen.ImageUrl = "../Images/tan-08.gif";
					break;
			}
			// For every step value, the chosen-customer grid ends with the same visibility as the
			// customer panel. A value outside 0 to 3 changes only this.
			dgdH2C.Visible=pnlCustomerData.Visible;//控制合同基本信息
		}

		private void ibtCustomerNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The contract step is reached only when at least one customer has been chosen.
			if(dgdH2C.Items.Count==0)
			{
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
			}
			else
			{
				step(2);
			}
		}
		/// <summary>
		/// 客户资料清空输入框
		/// </summary>
		private void vCleanCustomerInfo()
		{
			txtCustomerName.Text="";
			ddlCustomerSex.SelectedIndex=0;
			txtFirstPhone.Text="";
			// Setting the index in code does not raise the type list's change event, so the
			// visible panel does not switch here.
			ddlCustomerType.SelectedIndex=0;
			txtNameSpell_com.Text = "";
			txtIncorporator_com.Text="";
			txtName_com.Text = ""; 
			txtCountry_com.Text="";
			txtRegisterTime_com.Text="";
			txtRegisterAddress_com.Text="";
			txtBusinessLicenseNo_com.Text="";   
			txtMobile_com.Text="";
			txtNameSpell.Text="";
			txtCountry.Text=""; 
			txtRegisterTime.Text="";
			txtRegisterAddress.Text="";
			txtIDName.Text="";
			txtIDCode.Text="";
			txtCompanyName.Text="";
			txtMobile.Text="";	
			// Clearing also unlocks the operator list, which GetCustomerInfo locks for existing
			// customers.
			ddlOperator.Enabled = true;
		}

		/// <summary>
		/// 按条件搜索客户资料单击
		/// </summary>
		private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Searches with the typed text. DisplayCustomerNameList escapes it and wraps it for a
			// contains match.
			DisplayCustomerNameList(this.txtName.Text);
		}

		private void dgdCustomer_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page is set before the rebind, and DisplayCustomerNameList resets it to 0 if
			// it is out of range.
			this.dgdCustomer.CurrentPageIndex = e.NewPageIndex;
			DisplayCustomerNameList(this.txtName.Text);	
		}

		private void dgdCustomer_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void ibtSaveContract_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The contract view is set before saving, so it stays open when the save fails. On
			// success the save redirects away.
			step(2);
			SaveContractAndH2C();
		}
		/// <summary>
		/// 将数据写入PreConcert.xml
		/// </summary>
		private int WriteRentHouseMes(int nContractID)
		{
			// Returns 0 on success and -1 if loading, editing or saving the XML throws. The
			// parameter value is copied into every customer item; the one caller passes 0.
			int iRetVal=0;
			int iUserID=this.nGetUserID();
			string strFunction="PreConcert";//文件功能
			//写入
			System.Xml.XmlDocument objXmlDocumentCon = new System.Xml.XmlDocument();
			//开始写入
			try
			{
				objXmlDocumentCon.Load(Server.MapPath("..\\HouseRent\\PreConcert.xml"));
				// Finds this user's earlier PreConcert entry and removes it, so the new entry
				// replaces it and does not add a second one.
				System.Xml.XmlNode XmlNodeVers = objXmlDocumentCon.SelectSingleNode("PreConcert/User[@nUserID='"+iUserID.ToString()+"' and @sFunction='"+strFunction+"']");
				//如果存在则删除所有信息
				if(XmlNodeVers!=null) 
					XmlNodeVers.ParentNode.RemoveChild(XmlNodeVers);
				
				//创建用户结点
				System.Xml.XmlElement objXmlElementUser = objXmlDocumentCon.CreateElement("User");
				objXmlElementUser.SetAttribute("nUserID",iUserID.ToString());
				objXmlElementUser.SetAttribute("sFunction",strFunction);

				//创建子结点
				System.Xml.XmlElement objXmlElementCust = objXmlDocumentCon.CreateElement("RentHouse");
				objXmlElementUser.AppendChild(objXmlElementCust);
				// Each house row becomes a HouseItem element under RentHouse, built from grid
				// cells 0 to 4.
				for(int i=0;i<dgdHouseMes.Items.Count;i++)
				{
					//房间信息
					System.Xml.XmlElement objXmlElementhouse = objXmlDocumentCon.CreateElement("HouseItem");
					objXmlElementhouse.SetAttribute("nHouseID",dgdHouseMes.Items[i].Cells[0].Text);
					objXmlElementhouse.SetAttribute("sBuildingName",dgdHouseMes.Items[i].Cells[1].Text);
					objXmlElementhouse.SetAttribute("sHouseNo",dgdHouseMes.Items[i].Cells[2].Text);
					objXmlElementhouse.SetAttribute("dlBuildArea",dgdHouseMes.Items[i].Cells[3].Text);
					objXmlElementhouse.SetAttribute("dlHouseRentPrice",dgdHouseMes.Items[i].Cells[4].Text);
					objXmlElementCust.AppendChild(objXmlElementhouse);
				}

				//创建客户子结点
				System.Xml.XmlElement objXmlElementCustomer = objXmlDocumentCon.CreateElement("Customer");
				objXmlElementUser.AppendChild(objXmlElementCustomer);	
			
				//客户明细
				for(int i=0;i<dgdH2C.Items.Count;i++)
				{
					//客户信息
					System.Xml.XmlElement objXmlElementCustomerMes = objXmlDocumentCon.CreateElement("HouseItem");
					objXmlElementCustomerMes.SetAttribute("nContractID",nContractID.ToString());
					objXmlElementCustomerMes.SetAttribute("nCustomerID",dgdH2C.Items[i].Cells[0].Text);
					objXmlElementCustomerMes.SetAttribute("sCustomerName",dgdH2C.Items[i].Cells[1].Text);
					objXmlElementCustomerMes.SetAttribute("nOperatorID",dgdH2C.Items[i].Cells[5].Text);
					objXmlElementCustomerMes.SetAttribute("nContractType","1");
					objXmlElementCustomer.AppendChild(objXmlElementCustomerMes);
				}
				// The user node is attached under the document's root element, and the file is
				// saved back to the same path it was loaded from.
				objXmlDocumentCon.DocumentElement.AppendChild(objXmlElementUser);
				objXmlDocumentCon.Save(Server.MapPath("..\\HouseRent\\PreConcert.xml"));
				return iRetVal;
			}
			catch
			{
				return -1;
			}
		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Goes back to the explorer for the current house without saving anything.
			Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID="+txtHouseID.Text);
		}
		

		private void ibtPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}

		private void ibtOK_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Moves to step 3, which shows the save and print buttons and leaves the contract
			// panel's visibility unchanged.
			step(3);
		}
	}
}
