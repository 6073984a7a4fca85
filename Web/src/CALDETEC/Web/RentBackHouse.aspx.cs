/*
 * Runs the page for returning rented houses under a contract. On the first request, Page_Load
 * reads house, contract and event ids from the query string into hidden text boxes, fills the
 * lookup lists, and shows the houses, contract customers, contract fields, expense rows and
 * progress list. Later postbacks read those hidden boxes and grids back from view state, so they
 * depend on Page_Load having run first. Expense rows are also written into a per-user XML file
 * named in txtXMLPath, and the expense handlers read them back from there. The complete button
 * passes the house and customer ids to RentProcessMng.nRentBackHouse and then redirects to the
 * rent explorer.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Microsoft.Web.UI.WebControls;
using Microsoft.Office.Interop.Word;

using System.Xml;

using CALDETEC.Common.Constants;
using CALDETEC.Common.Update;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;

using CALDETEC.Common.Data.Extends;
using CALDETEC.DataAccess.Extends;

using CALDETEC.Common.Operator;

using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web
{
	/// <summary>
	/// RentBackHouse 的摘要说明。
	/// </summary>
	public class RentBackHouse : PageBase
	{
		protected System.Web.UI.WebControls.Label  lblHouseName;
		/// <summary>
		/// House grid; cell 0 holds the house id read by imgBtnComplete_Click and cell 3 the area
		/// summed by GetContractRentArea.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdHouseMes;
		protected System.Web.UI.WebControls.Label  Label9;
		protected System.Web.UI.WebControls.Label  lblTotalArea;
		protected System.Web.UI.WebControls.Label  Label1;
		protected System.Web.UI.WebControls.Label  lblHouseRentPrice;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpen;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		/// <summary>
		/// Customer grid; cell 0 is the customer id, cell 1 the name, cells 3 to 5 phone,
		/// registered address and operator, as copied by DisplaySelectCustomerName.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdH2C;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.Label lblSex;
		protected System.Web.UI.WebControls.DropDownList ddlCustomerSex;
		protected System.Web.UI.WebControls.DropDownList ddlOperator;
		protected System.Web.UI.WebControls.TextBox txtFirstPhone;
		protected System.Web.UI.WebControls.DropDownList ddlCustomerType;
		protected System.Web.UI.WebControls.Label lblRegisterTime_com;
		protected System.Web.UI.WebControls.DropDownList ddlRegisteredAddress_Com;
		protected System.Web.UI.WebControls.TextBox txtNameSpell_com;
		protected System.Web.UI.WebControls.TextBox txtIncorporator_com;
		protected System.Web.UI.WebControls.TextBox txtEPostNo;
		protected System.Web.UI.WebControls.DropDownList ddlIncorporatorNational;
		protected System.Web.UI.WebControls.TextBox txtBusinessLicenseNo_com;
		protected System.Web.UI.WebControls.TextBox txtAddress;
		protected System.Web.UI.WebControls.TextBox txtMobile_com;
		protected System.Web.UI.WebControls.Panel pnlCompany;
		protected System.Web.UI.WebControls.DropDownList ddlRegisteredAddress;
		protected System.Web.UI.WebControls.TextBox txtNameSpell;
		protected System.Web.UI.WebControls.DropDownList ddlNational;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtPPostNo;
		protected System.Web.UI.WebControls.DropDownList ddlCertificationName;
		protected System.Web.UI.WebControls.TextBox txtMobile;
		protected System.Web.UI.WebControls.TextBox txtIDCode;
		protected System.Web.UI.WebControls.TextBox txtCompanyName;
		protected System.Web.UI.WebControls.TextBox txtPAddress;
		protected System.Web.UI.WebControls.Panel pnlPersonal;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerNext;
		protected System.Web.UI.WebControls.Panel pnlCustomerData;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.ImageButton ibtContractOpen;
		protected System.Web.UI.WebControls.TextBox txtTempContractNo;
		protected System.Web.UI.WebControls.TextBox txtInExchangeRate;
		protected System.Web.UI.WebControls.TextBox txtRentCourse;
		protected System.Web.UI.WebControls.TextBox txtNoRentCourse;
		protected System.Web.UI.WebControls.TextBox txtMobilePlace;
		protected System.Web.UI.WebControls.TextBox txtTelephoneDec;
		protected System.Web.UI.WebControls.TextBox txtAdvertisementplaceDec;
		protected System.Web.UI.WebControls.TextBox txtOtherDec;
		protected System.Web.UI.WebControls.TextBox txtBreachContractDec;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		/// <summary>
		/// Hidden contract id; holds "0" when the query string gives none, and every handler parses
		/// it back with int.Parse.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtOldContractID;
		/// <summary>
		/// Hidden house id; may hold a comma list such as "5,7" when the houses come from a
		/// contract.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.TextBox txtEditType;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label Label2;
		/// <summary>
		/// Expense grid; cell 0 of the selected row is the RentExpenseID that
		/// ibtModifyExpense_Click looks up in the XML file.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdExpense;
		protected System.Web.UI.WebControls.ImageButton ibtModifyExpense;
		protected System.Web.UI.WebControls.Panel pnlContractData;
		protected System.Web.UI.WebControls.ImageButton ibtContractPrior;
		protected System.Web.UI.WebControls.ImageButton ibtOK;
		protected System.Web.UI.WebControls.Label  txtDistruMoney;
		protected System.Web.UI.WebControls.Label  txtUnDistruMoney;
		protected System.Web.UI.WebControls.TextBox txtSignProtocolDate;
		protected System.Web.UI.WebControls.TextBox txtRentStartDate;
		protected System.Web.UI.WebControls.TextBox txtRentEndDate;
		protected System.Web.UI.WebControls.TextBox txtFitmentStartDate;
		protected System.Web.UI.WebControls.TextBox txtFitmentEndDate;
		/// <summary>
		/// Its text is a script block rather than plain text, so the registration date reaches the
		/// browser as rlCtrl constructor arguments.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblRegisterTime;
		/// <summary>
		/// Holds client calls of the form SetValue(id,'control','kind') built by GetCustomerInfo
		/// for the nationality and certificate lists.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtScript;
		protected System.Web.UI.WebControls.DropDownList ddlExpenseProjectName;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentCycle;
		protected System.Web.UI.WebControls.TextBox txtPaymentValue;
		protected System.Web.UI.WebControls.DropDownList ddlParentProjectID;
		protected System.Web.UI.WebControls.TextBox txtExpenseRemark;
		protected System.Web.UI.WebControls.ImageButton ibtExpenseCancle;
		protected System.Web.UI.WebControls.RangeValidator rvMomey;
		protected System.Web.UI.WebControls.DropDownList ddlExchangeRateType;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DIV_Expense;
		protected System.Web.UI.WebControls.TextBox txtPaymentDate;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentMode;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentType;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentTypeItem;
		/// <summary>
		/// Edit mode of the expense editor; ibtModifyExpense_Click sets it to "2".
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtExpenseOperate;
		protected System.Web.UI.WebControls.TextBox txtLocation;
		protected System.Web.UI.WebControls.DropDownList ddlCurrencyType;
		protected System.Web.UI.WebControls.TextBox txtRentExpenseID;
		/// <summary>
		/// Relative path of this user's XML work file, rebuilt on every request from the user id.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtXMLPath;
		protected System.Web.UI.WebControls.TextBox txtCreateProcessFlag;
		protected System.Web.UI.WebControls.Label lblHouseRentTotalPrice;
		protected System.Web.UI.WebControls.TextBox txtContractCode;
		protected System.Web.UI.WebControls.DropDownList ddlSignContractOperator;
		protected System.Web.UI.WebControls.TextBox txtSignContractDate;
		/// <summary>
		/// Set to "0" when an event id was supplied and to "1" otherwise.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtReadOnly;
		protected System.Web.UI.WebControls.ImageButton imgBtnComplete;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		/// <summary>
		/// Hidden event id; a value above zero switches the page to the finance-processing buttons.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHouseRentEventID;
		protected System.Web.UI.WebControls.Image Image4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.ImageButton Imagebutton9;
		protected System.Web.UI.WebControls.ImageButton ibtPrior;
		protected System.Web.UI.WebControls.Panel pnlProcessData;
		protected System.Web.UI.WebControls.RadioButtonList rblProcess;
		protected System.Web.UI.WebControls.DataGrid dgdList;
		protected System.Web.UI.WebControls.ImageButton imgBtnFinanceProcess;
		protected CALDETEC.Web.UCTempProcessDetail UCTempProcessDetail1;

		#region 页面初始化
		//***************************************************************
		// 
		// 页面初始化方法
		// 
		//***************************************************************
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Set before the IsPostBack test so every postback handler that maps this path gets
			// the current user's file; for user 42 it becomes "../42.xml".
			txtXMLPath.Text = "../" + nGetUserID().ToString() + ".xml";
			if (!IsPostBack)
			{
				// 初始化
				txtXMLPath.Text = "../" + nGetUserID().ToString() + ".xml";
				new XMLTool().vLoadXML(this.Server.MapPath(this.txtXMLPath.Text),this.Server.MapPath("RentXml/RentSubscribe.xml"));
				// A missing or blank nHouseID falls back to "0"; the value is not checked here,
				// because GetHouseInformation validates each comma part before querying.
				if ( Request.Params["nHouseID"] != null && Request.Params["nHouseID"].Trim() != "")
					this.txtHouseID.Text = Request.Params["nHouseID"].ToString();
				else
					this.txtHouseID.Text = "0";

				// Same fallback as the house id; a non-numeric value would make the int.Parse
				// below throw.
				if ( Request.Params["nContractID"] != null )
				{
					if ( Request.Params["nContractID"].ToString().Trim() != "" )
						this.txtContractID.Text = Request.Params["nContractID"].ToString();
					else
						this.txtContractID.Text = "0";
				}
				else
					this.txtContractID.Text = "0";

				// The event id follows the same rule: absent or blank becomes "0".
				if ( Request.Params["nHouseRentEventID"] != null )
				{
					if ( Request.Params["nHouseRentEventID"].ToString().Trim() != "" )
						this.txtHouseRentEventID.Text = Request.Params["nHouseRentEventID"].ToString();
					else
						this.txtHouseRentEventID.Text = "0";
				}
				else
					this.txtHouseRentEventID.Text = "0";

				// With a contract, the house id from the query string is replaced by the
				// contract's own houses, e.g. houses 5 and 7 give "5,7".
				int nContractID   = int.Parse(this.txtContractID.Text);
				if ( nContractID > 0 )
					txtHouseID.Text = sGetHouseIDByContractID(nContractID);

				int nHouseRentEventID = int.Parse(this.txtHouseRentEventID.Text);

				// ListAllPaymentType must run before ListAllPaymentHouseType, which reads the
				// selected item of ddlPaymentType to pick the sub-items.
				InitCurrencyType();
				ListAllPaymentType();
				ListAllPaymentHouseType();
				InitExpenseName();

				// 初始化下拉列表
				// 个人/客户资料
				ddlIncorporatorNational.Items.Add(new ListItem("中国","100"));
				ddlNational.Items.Add(new ListItem("中国","100"));
				ddlCertificationName.Items.Add(new ListItem("- -","0"));

				// Both lists must be bound before vPreviewContract and GetCustomerInfo try to
				// select values in them; ListAllProject also needs Session["nProjectID"].
				ListAllProject();
				ddlOperatorBind(nGetProjectID()); 
        
				//form添加隐含值                                                                   
				this.lblRegisterTime.Visible = true;
				// Seeds the date control with today's year, month and day; GetCustomerInfo later
				// replaces this with the customer's registration date.
				lblRegisterTime.Text = "<SCRIPT language=javascript>var lblRegisterTime=new rlCtrl('lblRegisterTime'," + System.DateTime.Now.Year + "," + System.DateTime.Now.Month +"," + System.DateTime.Now.Day +");</SCRIPT>";

				this.lblRegisterTime_com.Visible = true;
				lblRegisterTime_com.Text = "<SCRIPT language=javascript>var lblRegisterTime_com=new rlCtrl('lblRegisterTime_com'," + System.DateTime.Now.Year + "," + System.DateTime.Now.Month +"," + System.DateTime.Now.Day +");</SCRIPT>";
				// Binds the same two operator lists a second time, resetting both selections to
				// the first item.
				ddlOperatorBind(nGetProjectID()); 

				// Order matters: the house grid is bound first, vPreviewContract then fills the
				// customer grid and expense file, and step(3) opens only the progress panel.
				GetHouseInformation(txtHouseID.Text);
				SetUsersList();
				vPreviewContract();
				vProcessList();
				step(3);

				// An event id above zero hides the complete button and shows the finance button;
				// otherwise only the finance button is hidden.
				if ( nHouseRentEventID > 0 )
				{
					this.txtReadOnly.Text = "0";
					this.imgBtnComplete.Visible = false;
					this.imgBtnFinanceProcess.Visible = true;
					this.vDisableAllControl();
				}
				else
				{
					this.txtReadOnly.Text = "1";
					this.imgBtnFinanceProcess.Visible = false;
				}
			}
		
		}
		#endregion

		#region 绑定业主信息列表
		/// <summary>
		/// Joins the house ids of the contract with commas and trims the trailing comma; e.g. ids 5
		/// and 7 give "5,7", and no rows or a null array give "0".
		/// </summary>
		private string sGetHouseIDByContractID(int nContractID)
		{
			string sHouseID = "";
			HouseRentContractHouseExtendsDetail[] arrHouseRentContractHouseExtendsDetail 
				= new  HouseRentContractHouseExtendsDB().GetHouseRentContractHouseExtendsInfo(nContractID);
			if (arrHouseRentContractHouseExtendsDetail!=null)
			{
				for(int i = 0;i<arrHouseRentContractHouseExtendsDetail.Length;i++)
					sHouseID += arrHouseRentContractHouseExtendsDetail[i].nHouseID.ToString()+",";
			}

			if (sHouseID.Length>0)
				sHouseID = sHouseID.Substring(0,sHouseID.Length-1);
			else
				sHouseID = "0";

			TraceDebug.nWriteLog(1, "租赁管理","RentBackHouse/sGetHouseIDByContractID()", " sHouseID = " + sHouseID  );

			return sHouseID;
		}

		//***************************************************************
		// 
		// 进度列表
		// 
		//***************************************************************
		private void vProcessList()
		{
			// The selected value of rblProcess is passed as the second filter, so the list needs a
			// selected item when this runs.
			int nContractID = int.Parse(this.txtContractID.Text);
			CALDETEC.DataAccess.HouseRentProcessDB houseRentProcessDB = new CALDETEC.DataAccess.HouseRentProcessDB();
			CALDETEC.Common.Data.HouseRentProcessDetail[] arrDetail = houseRentProcessDB.rGetAmountProcessInfo(nContractID,int.Parse(this.rblProcess.SelectedItem.Value));
			System.Data.DataTable dataTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrDetail,typeof(CALDETEC.Common.Data.HouseRentProcessDetail));

			// Replaces the status code with display text: "0" shows 否, and any other value, not
			// only 1, shows 是.
			foreach(DataRow rowCompleteStatus in dataTable.Rows)
				if (rowCompleteStatus["nCompleteStatus"].ToString() == "0")
					rowCompleteStatus["nCompleteStatus"] = "否";
				else
					rowCompleteStatus["nCompleteStatus"] = "是";

			dgdList.DataSource = dataTable;
			this.dgdList.DataBind();
			// Clears any row selection left from a previous binding.
			dgdList.SelectedIndex = -1;
		}

		//***************************************************************
		// 
		// 预览合同
		// 
		//***************************************************************
		private void vPreviewContract()
		{
			// Reads the contract and fills its fields, then the customer grid, then the expense
			// grid; a contract id of 0 still runs each step.
			int nContractID = int.Parse(this.txtContractID.Text);
			CALDETEC.DataAccess.HouseRentContractDB houseRentContractDB = new CALDETEC.DataAccess.HouseRentContractDB();
			CALDETEC.Common.Data.HouseRentContractDetail houseRentContractDetail = houseRentContractDB.GetHouseRentContractInfo(nContractID);


			vDisplayRentContractInfo(houseRentContractDetail);

			vDisplayRentContractCustomerInfo();

			CALDETEC.BusinessRules.RentProcessMng rentProcessMng = new RentProcessMng();
			CALDETEC.DataAccess.HouseRentExpenseDB houseRentExpenseDB = new CALDETEC.DataAccess.HouseRentExpenseDB();
			DataTable dataTable = houseRentExpenseDB.dtGetRentExpenseByContractID(nContractID);
			// The table name matters: it becomes the element name written to the XML file, and
			// GetContractRentPrice and ibtModifyExpense_Click look up Tables["HouseRentExpense"]
			// after reading the file back.
			dataTable.TableName = "HouseRentExpense";
			// 增加修改标志
			dataTable = rentProcessMng.dtAddModifyColumnForTable(dataTable);
			// The file is written before the grid is bound, so the grid and the XML copy show the
			// same rows.
			this.vWritePaymentKindToXML(dataTable);
			this.dgdExpense.DataSource = dataTable;
			this.dgdExpense.DataBind();

		}

		/// <summary>
		/// Each customer id of the contract goes to DisplaySelectCustomerName, which rebuilds the
		/// grid from its current rows plus the new one; with customers 3 and 8 the grid holds 3
		/// after the first call and 3, 8 after the second.
		/// </summary>
		private void vDisplayRentContractCustomerInfo()
		{
			HouseRentContractCustomerExtendsDetail[] arrHouseRentContractCustomerExtendsDetail = null;
			HouseRentContractCustomerExtendsDB houseRentContractCustomerExtendsDB = new HouseRentContractCustomerExtendsDB();
			// The condition is passed as text, " = " followed by the contract id from the hidden
			// box.
			arrHouseRentContractCustomerExtendsDetail = houseRentContractCustomerExtendsDB.GetHouseRentContractCustomerExtendsInfo("*","nContractID"," = " + this.txtContractID.Text);

			if (arrHouseRentContractCustomerExtendsDetail!=null)
			{
				for(int i=0;i<arrHouseRentContractCustomerExtendsDetail.Length;i++)
				{
					DisplaySelectCustomerName(arrHouseRentContractCustomerExtendsDetail[i].nCustomerID);
				}
			}
		}

		/// <summary>
		/// A null contract returns at once and leaves every contract field as it was.
		/// </summary>
		private void vDisplayRentContractInfo(CALDETEC.Common.Data.HouseRentContractDetail rContractDetail)
		{
			if ((object)rContractDetail == null)
				return;

			// Mode 0 matches by item value, so the signing operator is found by user id, not by
			// name.
			ddlSelected(this.ddlSignContractOperator,rContractDetail.nUserID.ToString(),0);
			this.txtAdvertisementplaceDec.Text = rContractDetail.sAdvertisementplaceDec;
			this.txtBreachContractDec.Text = rContractDetail.sBreachContractDec;
			// Two decimals using the page's nfi number format.
			this.txtInExchangeRate.Text = rContractDetail.dlInExchangeRate.ToString("n2",nfi);
			this.txtFitmentStartDate.Text = rContractDetail.dtFitmentBeginDate.ToShortDateString();
			this.txtFitmentEndDate.Text = rContractDetail.dtFitmentFinishDate.ToShortDateString();
			this.txtMobilePlace.Text = rContractDetail.sMobilePlace;
			this.txtNoRentCourse.Text = rContractDetail.sNoRentCourse;
			this.txtOldContractID.Text = rContractDetail.nOldContractID.ToString();
			this.txtRemark.Text = rContractDetail.sRemark;
			this.txtSignContractDate.Text  = rContractDetail.dtFormalContractDate.ToShortDateString();
			this.txtRentStartDate.Text = rContractDetail.dtRentBeginDate.ToShortDateString();
			this.txtRentCourse.Text = rContractDetail.sRentCourse;
			this.txtRentEndDate.Text = rContractDetail.dtRentEndDate.ToShortDateString();
			this.txtTelephoneDec.Text = rContractDetail.sTelephoneDec;
			this.txtSignProtocolDate.Text  = rContractDetail.dtTempContractDate.ToShortDateString();
			this.txtTempContractNo.Text = rContractDetail.sTempContractNo;
			this.txtContractCode.Text = rContractDetail.sFormalContractNo;
			ddlSelected(this.ddlSignContractOperator,rContractDetail.nUserID.ToString(),0);
		}

		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are wired in InitializeComponent before base.OnInit runs; CALDETEC_PageInit
		/// runs after both.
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
			this.ibtCustomerOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerOpen_Click);
			this.dgdH2C.SelectedIndexChanged += new System.EventHandler(this.dgdH2C_SelectedIndexChanged);
			this.ddlCustomerType.SelectedIndexChanged += new System.EventHandler(this.ddlCustomerType_SelectedIndexChanged);
			this.ibtCustomerNext.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerNext_Click);
			this.ibtContractOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtContractOpen_Click);
			this.ibtModifyExpense.Click += new System.Web.UI.ImageClickEventHandler(this.ibtModifyExpense_Click);
			this.ibtContractPrior.Click += new System.Web.UI.ImageClickEventHandler(this.ibtContractPrior_Click);
			this.ibtOK.Click += new System.Web.UI.ImageClickEventHandler(this.ibtOK_Click);
			this.rblProcess.SelectedIndexChanged += new System.EventHandler(this.rblProcess_SelectedIndexChanged);
			this.ibtPrior.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrior_Click);
			this.imgBtnComplete.Click += new System.Web.UI.ImageClickEventHandler(this.imgBtnComplete_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.imgBtnFinanceProcess.Click += new System.Web.UI.ImageClickEventHandler(this.imgBtnFinanceProcess_Click);
			this.ddlPaymentType.SelectedIndexChanged += new System.EventHandler(this.ddlPaymentType_SelectedIndexChanged);
			this.ibtExpenseCancle.Click += new System.Web.UI.ImageClickEventHandler(this.ibtExpenseCancle_Click);
			this.ID = "RentBackHouse";
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		#region 绑定相关下拉列表

		//***************************************************************
		// 
		// 绑定该楼盘跟进人列表
		// 
		//***************************************************************
		private int ddlOperatorBind(int nProjectID)
		{
			// Selects id and name of users whose nProjectID equals the given project and whose
			// nSystemRole equals 1; each condition is an operator plus value string.
			string[] sColumns		= new string[]{"nUserID","sUserName"};
			string[] sColumNames	= new string[]{"nProjectID","nSystemRole"};
			string[] sColumValues	= new string[]{"="+nProjectID.ToString(),"="+"1"};

			CALDETEC.DataAccess.Role2UserDB rUserAndRoleDB = new CALDETEC.DataAccess.Role2UserDB();
			CALDETEC.Common.Data.UserAndRoleDetail[] arrDetail = rUserAndRoleDB.rGetUserRole(sColumns,sColumNames,sColumValues);

			System.Data.DataTable dtUserInfo = new DataTable();
			// With no users found, both lists keep whatever items they had; either way the method
			// returns 0.
			if (arrDetail != null && arrDetail.Length > 0)
			{
				dtUserInfo = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrDetail,typeof(CALDETEC.Common.Data.UserAndRoleDetail));
				this.ddlOperator.DataSource = dtUserInfo;			
				this.ddlOperator.DataBind();
				this.ddlOperator.SelectedIndex = 0;

				// Both operator lists share one table, so their items always match after a
				// successful bind.
				this.ddlSignContractOperator.DataSource = dtUserInfo;
				this.ddlSignContractOperator.DataBind();
				this.ddlSignContractOperator.SelectedIndex = 0;
			}
				return 0;
		}

		/// <summary>
		/// Joins the customer ids from cell 0 of every grid row, e.g. "3,8", and passes them to
		/// GetUsersByCustomerIDs; an empty grid skips the query.
		/// </summary>
		private void SetUsersList()
		{
			string nCustomerIDs = "";
			UsersDetail[] usersDetails = null;
			if (this.dgdH2C.Items.Count>0)
			{
				for (int i = 0;i<dgdH2C.Items.Count;i++)
					if (nCustomerIDs == "")
						nCustomerIDs += this.dgdH2C.Items[i].Cells[0].Text;
					else
						nCustomerIDs += ","+this.dgdH2C.Items[i].Cells[0].Text;

				//检查客户关联
				UsersDB usersDB = new UsersDB();
				usersDetails = usersDB.GetUsersByCustomerIDs(nCustomerIDs);
			}
		}

		private void ListAllProject()
		{
			CALDETEC.DataAccess.RealtyProjectsDB dBHProject = new CALDETEC.DataAccess.RealtyProjectsDB();
			CALDETEC.Common.Data.RealtyProjectsDetail[] arrProjectInfo = dBHProject.rGetAllProjectInfo();
			
			// The value and text fields are set before binding so both branches below bind the
			// same way.
			ddlRegisteredAddress.DataValueField = "nProjectID";
			ddlRegisteredAddress.DataTextField = "sProjectName" ;

			ddlRegisteredAddress_Com.DataValueField = "nProjectID";
			ddlRegisteredAddress_Com.DataTextField = "sProjectName" ;

			if (arrProjectInfo!=null)
			{
				DataTable dbArrProject = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrProjectInfo,typeof(CALDETEC.Common.Data.RealtyProjectsDetail));

				if (dbArrProject.Rows.Count == 0) // 如果括号内为0，则
				{
					DataRow row = dbArrProject.NewRow();
					row["nID"]="0";
					row["sParameterValue"]="没有数据";
					dbArrProject.Rows.InsertAt(row,0);
				}
				this.ddlRegisteredAddress.DataSource = dbArrProject;			
				this.ddlRegisteredAddress.DataBind();

				this.ddlRegisteredAddress_Com.DataSource = dbArrProject;			
				this.ddlRegisteredAddress_Com.DataBind();

				// Selection is by position: item i is compared with the session project, so it
				// assumes the bound items follow the order of arrProjectInfo.
				string nProjectID = Session["nProjectID"].ToString();
				for (int i =0;i<arrProjectInfo.Length;i++)
				{
					if (ddlRegisteredAddress.Items[i].Value.ToString() == nProjectID)
					{
						ddlRegisteredAddress.SelectedIndex = i;
						ddlRegisteredAddress_Com.SelectedIndex = i;
						break;
					}
				}
			}
			else
			{
				// With no project array, a one-row table with value 0 and text 没有数据 is bound so
				// the lists are never empty.
				System.Data.DataTable dbArrProject = new System.Data.DataTable();
				dbArrProject.Columns.Add(new DataColumn("nProjectID",typeof(int)));;
				dbArrProject.Columns.Add(new DataColumn("sProjectName",typeof(string)));
				
				DataRow row = dbArrProject.NewRow();
				row["nProjectID"]="0";
				row["sProjectName"]="没有数据";
				dbArrProject.Rows.InsertAt(row,0);

				this.ddlRegisteredAddress.DataSource = dbArrProject;			
				this.ddlRegisteredAddress.DataBind();

				this.ddlRegisteredAddress_Com.DataSource = dbArrProject;			
				this.ddlRegisteredAddress_Com.DataBind();
			}
		}

		//***************************************************************
		// 
		// 客户信息列表绑定
		// 
		//***************************************************************

		private void DisplaySelectCustomerName(int nCustomerID)
		{
			// A DataGrid cannot take a new item directly, so the table is rebuilt from the current
			// rows, taking cells 0, 1, 3, 4 and 5, and then rebound.
			System.Data.DataTable dtCustomer = new System.Data.DataTable();
			System.Data.DataRow row = null;
			CustomersDetail mCustomersDetail = null;

			dtCustomer.Columns.Add(new DataColumn("nCustomerID",typeof(int)));
			dtCustomer.Columns.Add(new DataColumn("sName",typeof(string)));
			dtCustomer.Columns.Add(new DataColumn("sFirstTelephone",typeof(string)));
			dtCustomer.Columns.Add(new DataColumn("sRegisteredAddress",typeof(string)));
			dtCustomer.Columns.Add(new DataColumn("nOperatorID",typeof(int)));

			for(int i=0;i<dgdH2C.Items.Count;i++)
			{
				row = dtCustomer.NewRow();
				row["nCustomerID"] = this.dgdH2C.Items[i].Cells[0].Text;
				row["sName"] =  this.dgdH2C.Items[i].Cells[1].Text;
				row["sFirstTelephone"] =  this.dgdH2C.Items[i].Cells[3].Text;
				row["sRegisteredAddress"] =  this.dgdH2C.Items[i].Cells[4].Text;
				row["nOperatorID"] =  this.dgdH2C.Items[i].Cells[5].Text;
				dtCustomer.Rows.InsertAt(row,i);
			}
			// Only a positive id appends a new customer, as the last row; passing 0 just rebuilds
			// the grid from its existing rows.
			if ( nCustomerID > 0 )
			{
				CustomersDB mCustomersDB = new CustomersDB();
				mCustomersDetail = mCustomersDB.GetCustomersInfo(nCustomerID);

				row = dtCustomer.NewRow();
				row["nCustomerID"] = nCustomerID.ToString();
				row["sName"] =  mCustomersDetail.sName;
				row["sFirstTelephone"] =  mCustomersDetail.sFirstTelephone;
				row["sRegisteredAddress"] =  mCustomersDetail.sRegisteredAddress;
				row["nOperatorID"] =  mCustomersDetail.nOperatorID;
				dtCustomer.Rows.InsertAt(row,dtCustomer.Rows.Count);
			}
			this.dgdH2C.DataSource = dtCustomer;
			this.dgdH2C.DataBind();


			// After every rebuild the first row is selected and its details loaded, so the detail
			// panels always show the first customer.
			if (this.dgdH2C.Items.Count>0)
			{
				this.dgdH2C.SelectedIndex = 0;
				this.GetCustomerInfo(int.Parse(this.dgdH2C.SelectedItem.Cells[0].Text));
			}
		}
		private void ibtCustomerNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// At least one customer must be in the grid before moving to the contract step.
			if (dgdH2C.Items.Count == 0)
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
			else
			{
				this.SetUsersList();
				step(2);
			}
		}
		private void ibtContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Toggles the contract panel; tan-08.gif marks an open section and tan-07.gif a closed
			// one, and the expense grid follows the panel.
			pnlContractData.Visible = !pnlContractData.Visible;
			if (pnlContractData.Visible)
				ibtContractOpen.ImageUrl = "../../Images/tan-08.gif";
			else
				ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
			dgdExpense.Visible = pnlContractData.Visible;
		}

		private void ibtCustomerOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Same toggle for the customer panel, with the customer grid following it.
			pnlCustomerData.Visible =! pnlCustomerData.Visible;
			dgdH2C.Visible = pnlCustomerData.Visible;

			if (pnlCustomerData.Visible)
				ibtCustomerOpen.ImageUrl = "../../Images/tan-08.gif";
			else
				ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";

		}

		private void GetCustomerInfo(int nCustomerID)
		{
			CustomersDB customersDB = new CustomersDB();
			CustomersDetail customersDetail = customersDB.GetCustomersInfo(nCustomerID);

			// An unknown id gives an empty detail and unlocks the customer type; a known customer
			// keeps its type locked.
			if ((object)customersDetail == null)
			{
				customersDetail = new CustomersDetail();
				this.ddlCustomerType.Enabled = true;
			}
			else
				ddlCustomerType.Enabled=false;

			txtCustomerName.Text = "";
			ddlCustomerSex.SelectedIndex = 0;
			ddlOperator.SelectedIndex = -1;
			// Every operator item value must parse as an int; the first item whose value equals
			// the customer's operator id is selected, and the list is then locked.
			foreach(ListItem li in ddlOperator.Items)
			{
				int nValue = int.Parse(li.Value.ToString());
				if (nValue == customersDetail.nOperatorID)
				{
					li.Selected = true;
					break;
				}
			}
			ddlOperator.Enabled=false;
			// Type 1 fills the personal panel and type 2 the company panel; any other value leaves
			// both panels as they were and only the shared fields below are set.
			if (customersDetail.nEntityTypeID == 1)//执行个人客户赋值
			{

				pnlCompany.Visible = false;
				pnlPersonal.Visible = true;
				lblSex.Text = "性别";
				txtPPostNo.Text = customersDetail.sPostalNo;
				txtCustomerName.Text = customersDetail.sName;
				txtMobile.Text = customersDetail.sMobile;
				// The nationality and certificate lists are set on the client through this script
				// text rather than on the server.
				txtScript.Text = "SetValue("+customersDetail.nNationalID.ToString()+",'ddlNational','CountryID');";
				txtScript.Text += "SetValue("+customersDetail.nCertificationID.ToString()+",'ddlCertificationName','Certification');";
				txtPAddress.Text = customersDetail.sAddress;
				
				this.lblRegisterTime.Text="<SCRIPT language=javascript>var lblRegisterTime=new rlCtrl('lblRegisterTime'," + customersDetail.dtRegisteredTime.Year + "," + customersDetail.dtRegisteredTime.Month +"," + customersDetail.dtRegisteredTime.Day +");</SCRIPT>";

				// "男" selects item 0 and "女" item 1; any other value keeps the index 0 set above.
				if (customersDetail.sSex.Equals("男"))
					ddlCustomerSex.SelectedIndex = 0;
				if (customersDetail.sSex.Equals("女"))
					ddlCustomerSex.SelectedIndex = 1;

				ddlCustomerType.SelectedIndex = 0;

			}
			if (customersDetail.nEntityTypeID == 2)//执行公司客户赋值
			{
				pnlCompany.Visible = true;
				pnlPersonal.Visible = false;
				lblSex.Text = "法人性别";

				txtScript.Text = "SetValue("+customersDetail.nIncorporatorNationalID.ToString()+",'ddlIncorporatorNational','CountryID');";

				this.lblRegisterTime_com.Text="<SCRIPT language=javascript>var lblRegisterTime_com=new rlCtrl('lblRegisterTime_com'," + customersDetail.dtRegisteredTime.Year + "," + customersDetail.dtRegisteredTime.Month +"," + customersDetail.dtRegisteredTime.Day +");</SCRIPT>";

				ddlCustomerType.SelectedIndex = 1;
				txtEPostNo.Text = customersDetail.sPostalNo;
				txtAddress.Text = customersDetail.sAddress;
				txtMobile_com.Visible = false;
				txtCustomerName.Text = customersDetail.sName;
				
				if (customersDetail.sIncorporatorSex.Equals("男"))
					ddlCustomerSex.SelectedIndex = 0;
				if (customersDetail.sIncorporatorSex.Equals("女"))
					ddlCustomerSex.SelectedIndex = 1;
			}
			

			txtFirstPhone.Text = customersDetail.sFirstTelephone;
			txtNameSpell_com.Text = customersDetail.sNameSpell;
			txtCompanyName.Text = customersDetail.sWorkshopName;
			txtIDCode.Text = customersDetail.sCertificateNo;

			// When the customer's registered address id is found in the list and is 0, the
			// customer's project id is selected instead; an id not in the list leaves nothing
			// selected.
			ddlRegisteredAddress.SelectedIndex=-1;
			if (ddlRegisteredAddress.Items.FindByValue(customersDetail.nRegisteredAddressID.ToString())!=null)
			{
				if (customersDetail.nRegisteredAddressID ==0)
					ddlRegisteredAddress.Items.FindByValue(customersDetail.nProjectID.ToString()).Selected = true;
				else
					ddlRegisteredAddress.Items.FindByValue(customersDetail.nRegisteredAddressID.ToString()).Selected = true;
			}

			txtNameSpell.Text = customersDetail.sNameSpell;


			ddlRegisteredAddress_Com.SelectedIndex=-1;
			if (ddlRegisteredAddress_Com.Items.FindByValue(customersDetail.nRegisteredAddressID.ToString())!=null)
			{
				if (customersDetail.nRegisteredAddressID ==0)
					ddlRegisteredAddress_Com.Items.FindByValue(customersDetail.nProjectID.ToString()).Selected = true;
				else
					ddlRegisteredAddress_Com.Items.FindByValue(customersDetail.nRegisteredAddressID.ToString()).Selected = true;
			}

			txtIncorporator_com.Text = customersDetail.sIncorporator;
			txtBusinessLicenseNo_com.Text = customersDetail.sBusinessLicenseNo;

		}
		//***************************************************************
		// 
		// 分步骤隐藏/显示相应栏目区域
		// 
		//***************************************************************
		private void step(int stepNo)
		{
			// Step 1 opens the customer panel, step 2 opens the contract panel and shows the OK
			// button, step 3 closes both and opens the progress panel; steps 1 and 2 do not hide
			// the progress panel.
			switch (stepNo)
			{
				case 1:
					pnlCustomerData.Visible = true;
					pnlContractData.Visible = false;
					ibtCustomerOpen.ImageUrl = "../../Images/tan-08.gif";
					ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
					break;
				case 2:
					pnlCustomerData.Visible = false;
					pnlContractData.Visible = true;
					ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
					ibtContractOpen.ImageUrl = "../../Images/tan-08.gif";
					ibtOK.Visible = true;
					break;
				case 3:
					pnlCustomerData.Visible = false;
					pnlContractData.Visible = false;
					pnlProcessData.Visible = true;
					ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
					ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
					Imagebutton9.ImageUrl = "../../Images/tan-08.gif";
					break;
				default:
					break;
			}

			// Runs for every step, including unknown numbers: the expense editor is hidden and
			// each grid follows its panel.
			DIV_Expense.Visible = false;
			dgdH2C.Visible = pnlCustomerData.Visible;	
			dgdExpense.Visible = pnlContractData.Visible;
		}
		private void ddlCustomerType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 is the personal type; any other index shows the company panel.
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


		#endregion

		#region 客户选项改变事件
		private void dgdH2C_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nCustomerID=0;

			// Reads the id from cell 0 of the selected row and marks the form as editing with "1".
			nCustomerID = int.Parse(this.dgdH2C.SelectedItem.Cells[0].Text);
			GetCustomerInfo(nCustomerID);
			txtEditType.Text="1";
		}
		#endregion

		#region 绑定房子列表
		private int GetHouseInformation(string sHouseID)
		{
			int nRet = 0;
			// Each comma part must parse as an int, else the whole value becomes "0", so only
			// digits and commas reach the "in (...)" condition; e.g. "5,7" passes and "5,x"
			// becomes "0".
			if (sHouseID == null)
				sHouseID = "0";
			foreach (string sPart in sHouseID.Split(','))
			{
				int nPart;
				if (!int.TryParse(sPart.Trim(), out nPart))
				{
					sHouseID = "0";
					break;
				}
			}
			HousesDB housesDB	= new HousesDB();
			HousesDetail[] infos = housesDB.GetHousesInfo("*","nHouseID"," in ("+ sHouseID + ")");

			//记录返回的查询集合
			DataTable dt		= CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(infos,typeof(CALDETEC.Common.Data.HousesDetail));

			int nCount = dt.Rows.Count;

			// No matching houses leaves the grid and labels untouched and returns 0.
			if (dt!=null && dt.Rows.Count > 0)
			{
					
				this.dgdHouseMes.DataSource = dt;
				this.dgdHouseMes.DataBind();

				int i;
				decimal dlTotalArea = new decimal(0);
				decimal dlHouseRentPrice = new decimal(0);
				decimal dlPrice = new decimal(0);
				// Total area is the sum of build areas and total rent the sum of price times area;
				// 100 m² at 50 and 50 m² at 80 give 150 m² and 9000 per month.
				for(i=0;i<nCount;i++)
				{
					dlTotalArea += decimal.Parse(dt.Rows[i]["dlBuildArea"].ToString());
					dlHouseRentPrice += decimal.Parse(dt.Rows[i]["dlHouseRentPrice"].ToString())*decimal.Parse(dt.Rows[i]["dlBuildArea"].ToString());
				}

				// A zero total area returns -1 before dividing, with the grid bound but the labels
				// not set.
				if (dlTotalArea == 0)
					return -1;
				if (nCount > 0)
					dlPrice = decimal.Round(dlHouseRentPrice/dlTotalArea,2);

				this.lblTotalArea.Text = dlTotalArea.ToString()+"  平方米";
							
				// The currency text is taken from the first house only.
				this.lblHouseRentPrice.Text = Convert.ToString(dlPrice)+"  "+dt.Rows[0]["sRentCurrencyType"].ToString()+"/月/平米";
									
				this.lblHouseRentTotalPrice.Text = Convert.ToString(dlHouseRentPrice)+"  "+dt.Rows[0]["sRentCurrencyType"].ToString()+"/月";
			}			
			
			return nRet;
		}
		#endregion

		#region 退租
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, "租赁管理","RentBackHouse/ibtCancel_Click()", " ReturnUrl=../HouseRent/HouseRentExplorer.aspx?nHouseID=" + this.txtHouseID.Text);
			// Returns through the wait page to the rent explorer with the hidden house id, which
			// may be a comma list.
			Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=../HouseRent/HouseRentExplorer.aspx?nHouseID=" + this.txtHouseID.Text);
		}
		#endregion

		#region 合同预览
		/// <summary>
		/// Reads the user's XML file into a data set named RentSubscribe and returns the
		/// PaymentValue of that user's row with ExpenseProjectID 1302; only a SecurityException is
		/// caught while reading.
		/// </summary>
		private decimal GetContractRentPrice()
		{
			decimal nHouseRentPrice = 0;
			// 初始化表格，表格生成
			DataTable dtPaymentMode = new RentProcessMng().dtGetPaymentKind();
			DataSet dstPaymentMode = new DataSet("RentSubscribe");
			dstPaymentMode.Tables.Add(dtPaymentMode);
			try
			{
				dstPaymentMode.ReadXml(this.Server.MapPath(this.txtXMLPath.Text));
			}
			catch(System.Security.SecurityException ex)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, "租赁管理","RentBackHouse/GetContractRentPrice()", " 读XML文件异常:" + ex.ToString() );
			}
			if (dstPaymentMode.Tables["HouseRentExpense"] != null && dstPaymentMode.Tables["HouseRentExpense"].Rows.Count > 0)
			{
				string filter = "UserID = " + this.nGetUserID().ToString() + " and ExpenseProjectID = 1302";
				// Sorting by RentExpenseID descending makes foundRow[0] the row with the highest
				// id; no match makes the index throw, which is logged and leaves 0 as the result.
				DataRow[] foundRow = dstPaymentMode.Tables["HouseRentExpense"].Select(filter,"RentExpenseID desc"); 
				try
				{
					nHouseRentPrice = decimal.Parse(foundRow[0]["PaymentValue"].ToString());
				}
				catch(Exception ex)
				{
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, "租赁管理","RentBackHouse/GetContractRentPrice()", " 取租金异常:" + ex.ToString() );
				}
			}
			return nHouseRentPrice;
		}

		private decimal GetContractRentArea()
		{
			decimal nHouseRentArea = 0;
			// Sums the text of cell 3 of each house row; an empty grid gives 0 and non-numeric
			// text throws.
			int nCount = this.dgdHouseMes.Items.Count;
			if (nCount > 0)
			{
				for(int i=0; i<nCount; i++)
				{
					nHouseRentArea += decimal.Parse(this.dgdHouseMes.Items[i].Cells[3].Text);
				}
			}
			return nHouseRentArea;
		}

		private DataTable InitRentExpenseTable()
		{
			// 初始化表格，表格生成
			DataTable dtPaymentMode = new RentProcessMng().dtGetPaymentKind();
			this.dgdExpense.DataSource = dtPaymentMode;
			this.dgdExpense.DataBind();
			this.vDisplayPaymentButton();
			this.vClearPaymentModeNode("//PaymentKind");
			return dtPaymentMode;
		}

		#endregion
		private void vClearPaymentModeNode(string sNode)
		{
			// Loads the user file, removes all children and attributes of the first node matching
			// the XPath, and saves it back; the node must exist, since a null result would throw.
			System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
			xmldoc.Load(this.Server.MapPath(this.txtXMLPath.Text));
			System.Xml.XmlNode node = xmldoc.SelectSingleNode(sNode);
			node.RemoveAll();
			xmldoc.Save(this.Server.MapPath(this.txtXMLPath.Text));
		}

		#region 费用调整
		private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlObject,string sValue,int nMode)
		{
			// An empty value leaves the current selection as it is; otherwise the selection is
			// cleared and the first matching item selected.
			if (sValue != "")
			{
				ddlObject.SelectedIndex = -1;
				for (int k=0;k<ddlObject.Items.Count;k++)
				{
					// Mode 0 compares item values, any other mode compares item texts; no match
					// leaves nothing selected.
					if (nMode == 0)
					{
						if (sValue == ddlObject.Items[k].Value.ToString())
						{
							ddlObject.Items[k].Selected = true;
							break;
						}
					}
					else
					{
						if (sValue == ddlObject.Items[k].Text.ToString())
						{
							ddlObject.Items[k].Selected = true;
							break;
						}
					}
				}
			}
		}


		//***************************************************************
		// 
		// 修改周期性收费
		// 
		//***************************************************************
		private void ibtModifyExpense_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Sets edit mode "2" and locks the fields that identify the expense, so only amount,
			// cycle, date and remark stay editable.
			this.txtExpenseOperate.Text = "2";
			this.ddlExpenseProjectName.Enabled =false;
			this.ddlPaymentMode.Enabled =false;
			this.ddlPaymentType.Enabled =false;
			this.ddlPaymentTypeItem.Enabled =false;
			this.ddlExchangeRateType.Enabled =false;
			

			// 初始化表格，表格生成
			DataTable dtPaymentMode = new RentProcessMng().dtGetPaymentKind();
			DataSet dstPaymentMode = new DataSet("RentSubscribe");
			dstPaymentMode.Tables.Add(dtPaymentMode);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, "租赁管理","RentBackHouse/ibtModifyExpense_Click()", " XML文件路径:" + this.Server.MapPath(this.txtXMLPath.Text));
			try
			{
				dstPaymentMode.ReadXml(this.Server.MapPath(this.txtXMLPath.Text));
			}
			catch(System.Security.SecurityException ex)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, "租赁管理","RentBackHouse/ibtModifyExpense_Click()", " 读XML文件异常:" + ex.ToString() );
			}

			int nRentExpenseID ;
			// A grid row must be selected; otherwise an alert is written and the editor stays
			// hidden.
			if (dgdExpense.SelectedIndex < 0)
			{
				Response.Write("<script language= javascript>alert('没有选择收费项目，请选择周期性收费项目进行调整！');</script>");
			}
			else
			{
				try
				{
					this.txtRentExpenseID.Text = this.dgdExpense.SelectedItem.Cells[0].Text;
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, "租赁管理","RentBackHouse/ibtModifyExpense_Click()", " nRentExpenseID = " + this.txtRentExpenseID.Text);
					// A non-numeric cell 0 is logged at level 2 and shown as the same no-selection
					// alert.
					nRentExpenseID = int.Parse( this.txtRentExpenseID.Text );
				}
				catch(System.Exception ex)
				{
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(2, "租赁管理","RentBackHouse/ibtModifyExpense_Click()", ex.ToString());
					Response.Write("<script language= javascript>alert('没有选择收费项目，请选择周期性收费项目进行调整！');</script>");
					return;
				}
				if (dstPaymentMode.Tables["HouseRentExpense"] != null && dstPaymentMode.Tables["HouseRentExpense"].Rows.Count > 0)
				{

					// Looks up the row by user id and RentExpenseID in the XML copy, not in the
					// database.
					string filter = "UserID = " + this.nGetUserID().ToString() + " and RentExpenseID = " + nRentExpenseID.ToString();
					DataRow[] foundRow = dstPaymentMode.Tables["HouseRentExpense"].Select(filter,"RentExpenseID desc"); 
				
					if (foundRow.Length > 0)
					{
						// A row with PaymentModeID "1" and ModifyFlag "0" is refused with an
						// alert; the same mode with any other flag may still be edited.
						if (foundRow[0]["PaymentModeID"].ToString() == "1"  && foundRow[0]["ModifyFlag"].ToString() == "0") // 一次性并没有调整过
						{
							Response.Write("<script language= javascript>alert('选择收费项目为一次性收费，不能够调整，请选择周期性收费项目进行调整！');</script>");
							return;
						}

						CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, "租赁管理","RentBackHouse/ibtModifyExpense_Click()", " nRentExpenseID = " + foundRow[0]["RentExpenseID"].ToString());
						CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, "租赁管理","RentBackHouse/ibtModifyExpense_Click()", " ExpenseProjectID = " + foundRow[0]["ExpenseProjectID"].ToString());
						this.ddlSelected(this.ddlExpenseProjectName,foundRow[0]["ExpenseProjectID"].ToString(),0);
						this.ddlSelected(this.ddlPaymentMode,foundRow[0]["PaymentModeID"].ToString(),0);
						this.ddlSelected(this.ddlPaymentCycle,foundRow[0]["PaymentCycle"].ToString(),0);
						Decimal dmPaymentValue = decimal.Parse(foundRow[0]["PaymentValue"].ToString());
						this.txtPaymentValue.Text = dmPaymentValue.ToString("n2",nfi);
						// Currency is matched by text (mode 1), because the stored value is
						// compared with the currency codes shown as item text.
						this.ddlSelected(this.ddlCurrencyType,foundRow[0]["CurrencyType"].ToString(),1);
						this.ddlSelected(this.ddlExchangeRateType,foundRow[0]["ExchangeRateType"].ToString(),0);
						this.ddlSelected(this.ddlParentProjectID,foundRow[0]["ParentProjectID"].ToString(),0);
						this.txtPaymentDate.Text = DateTime.Parse(foundRow[0]["PaymentDate"].ToString()).ToShortDateString();
						this.txtRemark.Text = foundRow[0]["Remark"].ToString();
						this.ddlSelected(this.ddlPaymentType,foundRow[0]["PaymentType"].ToString(),0);
						this.ddlSelected(this.ddlPaymentTypeItem,foundRow[0]["PaymentTypeItem"].ToString(),0);
					}
				}
				// The editor is shown even when no matching row was found, leaving the fields as
				// they were.
				this.DIV_Expense.Visible = true;
			}
		}
		#endregion


		private void ibtExpenseCancle_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Re-checks whether the modify button should be visible before hiding the editor.
			this.vDisplayPaymentButton();
			this.DIV_Expense.Visible = false;
		}

		private void vDisplayPaymentButton()
		{
			int nDataGridRows1 = dgdExpense.Items.Count;//底部一次性添加的项目数量

			// The modify button is shown only when the expense grid has rows.
			if (nDataGridRows1 == 0)
				this.ibtModifyExpense.Visible = false;
			else
				this.ibtModifyExpense.Visible = true;
		}

		#region 初始化币种
		private void InitCurrencyType()
		{
			string[] sSelectColumns					= new string[1]; 
			string[] sColumnNames					= new string[1];
			string[] sColumnValues					= new string[1];
			int nComputeTermTypeID					= nGetCompanyID();
			sSelectColumns[0] = "*";
			sColumnNames[0]	= "nCompanyID";
			// Filters currencies by the company id, compared as a quoted string; items carry nID
			// as value and sCurrencySystemCode as text.
			sColumnValues[0]= "='" + Convert.ToString(nComputeTermTypeID) + "'";

			CurrencySystemsDB mDB=new CurrencySystemsDB();
			CurrencySystemsDetail[] mDetails =mDB.GetCurrencySystemsInfo(sSelectColumns,sColumnNames,sColumnValues);
			System.Data.DataTable dtCurrencyType = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(mDetails,typeof(CALDETEC.Common.Data.CurrencySystemsDetail));
					
			this.ddlCurrencyType.DataSource = dtCurrencyType;
			this.ddlCurrencyType.DataValueField = "nID";
			this.ddlCurrencyType.DataTextField = "sCurrencySystemCode" ;
			this.ddlCurrencyType.DataBind();
		}
		#endregion

		private void InitExpenseName()
		{
			string[] sColumns;
			string[] sColumnNames;
			string[] sColumnValues;
			sColumns = new string[2]; //列名数组
			sColumnNames = new string[1]; //查询列名数组
			sColumnValues = new string[1]; //查询列值数组
			sColumns[0] = "nID"; 
			sColumns[1] = "sParameterValue"; 
			sColumnNames[0] = "sParameterName"; 
			// Loads runtime parameters whose sParameterName is 'RentPayment' as the expense names,
			// with nID as the item value.
			sColumnValues[0] = "='RentPayment'"; 
			CALDETEC.DataAccess.RunTimeParameterDB rDB=new CALDETEC.DataAccess.RunTimeParameterDB();
			CALDETEC.Common.Data.RunTimeParameterDetail[] D=rDB.GetRunTimeParameterInfo(sColumns,sColumnNames,sColumnValues);
			System.Data.DataTable dtt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(D,typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
			this.ddlExpenseProjectName.DataSource=dtt;
			this.ddlExpenseProjectName.DataValueField="nID";
			this.ddlExpenseProjectName.DataTextField="sParameterValue";
			this.ddlExpenseProjectName.DataBind();
		}


		//***************************************************************
		// 
		// 绑定款项大类
		// 
		//***************************************************************
		private void ListAllPaymentType()
		{
			string[] sColumns = new string[2];
			string[] sColumnNames = new string[1];
			string[] sColumnValues = new string[1];
			sColumns[0] = "nFundTypeID";
			sColumns[1] = "sFundTypeName";
			sColumnNames[0] = "nCompanyID";
			// Fund types are filtered by Session["nCompanyID"], which must be set.
			sColumnValues[0] = "=" + Session["nCompanyID"].ToString();
			CALDETEC.DataAccess.FundTypesDB mFB = new CALDETEC.DataAccess.FundTypesDB();

			CALDETEC.Common.Data.FundTypesDetail[] mFTDetail = mFB.GetFundTypesInfo(sColumns,sColumnNames,sColumnValues);
			System.Data.DataTable dtFundTypeInfo = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(mFTDetail,typeof(CALDETEC.Common.Data.FundTypesDetail));
			// An empty result binds one placeholder with value -1 and text 没有数据.
			if (dtFundTypeInfo.Rows.Count == 0) // 如果括号内为0，则
			{
				DataRow row = dtFundTypeInfo.NewRow();
				row["nFundTypeID"]="-1";
				row["sFundTypeName"]="没有数据";
				dtFundTypeInfo.Rows.InsertAt(row,0);
			}
			this.ddlPaymentType.DataValueField="nFundTypeID";
			this.ddlPaymentType.DataTextField="sFundTypeName";
			this.ddlPaymentType.DataSource = dtFundTypeInfo; 
			this.ddlPaymentType.DataBind();

		}

		//***************************************************************
		// 
		// 依选定款项大类绑定款项子类
		// 
		//***************************************************************

		private void ListAllPaymentHouseType()
		{
			try
			{
				int nTypeID = 0;
				// With no payment type selected, type 0 is used for the lookup.
				if (this.ddlPaymentType.SelectedIndex > -1)
					nTypeID = int.Parse(this.ddlPaymentType.SelectedItem.Value);
				CALDETEC.Common.Data.FundTypeItemDetail[] mFTIDetail = new  CALDETEC.BusinessRules.FundTypesMng().rGetFundTypeItemInfo(nTypeID,nGetCompanyID());
				System.Data.DataTable dtFundTypeItemInfo = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(mFTIDetail,typeof(CALDETEC.Common.Data.FundTypeItemDetail));					
				this.ddlPaymentTypeItem.DataTextField="sFundTypeItemCaption";
				this.ddlPaymentTypeItem.DataValueField="nFundTypeItemID";
				// The final list always starts with 无 (value 0); below it come the items, or the
				// -1 placeholder when there are none.
				if (dtFundTypeItemInfo.Rows.Count == 0) // 如果括号内为0，则
				{
					DataRow row = dtFundTypeItemInfo.NewRow();
					row["nFundTypeItemID"]="-1";
					row["sFundTypeItemCaption"]="没有数据";
					dtFundTypeItemInfo.Rows.InsertAt(row,0);
				}
				DataRow rowNull = dtFundTypeItemInfo.NewRow();
				rowNull["nFundTypeItemID"]="0";
				rowNull["sFundTypeItemCaption"]="无";
				dtFundTypeItemInfo.Rows.InsertAt(rowNull,0);
				this.ddlPaymentTypeItem.DataSource = dtFundTypeItemInfo; 
				this.ddlPaymentTypeItem.DataBind();
			}
			catch
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, "租赁管理","ListAllPaymentHouseType", " 获取款项子类型错误，请检测是否有选中的款项类型");
			}
		}


		private void vWritePaymentKindToXML(System.Data.DataTable dtPaymentKind)
		{
			

			// The node is emptied first, so each call replaces the stored rows instead of adding
			// to them; a null or empty table leaves the node empty.
			this.vClearPaymentModeNode("//PaymentKind");

			if (dtPaymentKind!= null && dtPaymentKind.Rows.Count > 0)
			{
				DataSet mydataset = new DataSet();	
				mydataset.Tables.Add(dtPaymentKind);
				// Rows are taken in RentExpenseID order, so the XML elements follow that order.
				DataRow[] dr = dtPaymentKind.Select("","RentExpenseID");				
				// Constraints are off so the table can be mapped into the XmlDataDocument without
				// constraint checks.
				mydataset.EnforceConstraints = false; //不强制约束
				XmlDataDocument dataxml = new XmlDataDocument(mydataset);
				
				XmlElement elm;
				string sNodes = "";
				for(int i=0;i<dr.Length;i++)
				{
					// Each row becomes an element named after the table, here HouseRentExpense,
					// and its markup is appended to the PaymentKind node.
					elm = dataxml.GetElementFromRow(dr[i]);
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, "租赁管理","RentBackHouse/vWritePaymentKindToXML()", " XML节点内容:" + elm.OuterXml);
					sNodes += elm.OuterXml;
				}

				XmlDataDocument xmldoc = new XmlDataDocument();
				xmldoc.Load(this.Server.MapPath(this.txtXMLPath.Text));

				XmlNode worknode = xmldoc.SelectSingleNode("//PaymentKind");
				worknode.InnerXml += sNodes;

				xmldoc.Save(this.Server.MapPath(this.txtXMLPath.Text));		

			}
		}

		

		private void ibtContractPrior_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Goes back from the contract step to the customer step.
			step(1);
		}

		private void ibtPrior_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Goes back from the progress step to the contract step.
			step(2);
		}

		private void imgBtnComplete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sCustomerName = "";
			// Ids come from the grids as restored from view state, so they match what Page_Load
			// bound.
			int nCustomerCount = dgdH2C.Items.Count;
			int nHousesCount = dgdHouseMes.Items.Count;
			int nContractID = int.Parse(this.txtContractID.Text);

			// 取客户列表
			int[] arrCustomerID = new int[nCustomerCount];
			for(int i = 0; i<nCustomerCount;i++)
			{
				arrCustomerID[i] = int.Parse(dgdH2C.Items[i].Cells[0].Text);
				sCustomerName += dgdH2C.Items[i].Cells[1].Text+",";
			}

			// Names are joined with commas, e.g. "A,B", and the trailing comma is removed.
			if (sCustomerName.Length > 0)
				sCustomerName = sCustomerName.Substring(0,sCustomerName.Length-1);
			// 取房子列表
			int[] arrHouseID = new int[nHousesCount];
			for(int i = 0; i<nHousesCount;i++)
			{
				arrHouseID[i] = int.Parse(dgdHouseMes.Items[i].Cells[0].Text);
			}

			// 调用退租方法
			CALDETEC.BusinessRules.RentProcessMng rentProcessMng = new RentProcessMng();
			// rOperatorDetail identifies the acting operator; a negative result keeps the user on
			// the page with an alert.
			int nRet = rentProcessMng.nRentBackHouse(arrHouseID,arrCustomerID,sCustomerName,nContractID,rOperatorDetail);

			if (nRet<0)
			{
				Response.Write("<script language = 'javascript'>alert('退租失败');</script>");
				return;
			}

			// Only a non-negative result redirects to the explorer.
			Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=../HouseRent/HouseRentExplorer.aspx?nHouseID=" + this.txtHouseID.Text);
		}

		private void vDisableAllControl()
		{
		}

		private void rblProcess_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinds the progress list using the newly selected filter value.
			this.vProcessList();
		}

		private void ibtOK_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Moves from the contract step to the progress step.
			step(3);
		}

		private void imgBtnFinanceProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sHouseID = this.txtHouseID.Text;
			string sReturnUrl = "HouseRentExplorer.aspx?HouseID=" + sHouseID;
			// The finance page and contract id are carried inside the ShowUrl parameter, and the
			// return path goes back to the explorer with the house id.
			string sUrl = "../include/OperatorMain.aspx?sPageCode=HouseRentExplorer&ShowUrl=../Financial/FinancialOperate/HouseRentPaymentOperate.aspx?nContractID=" + txtContractID.Text + "||nProductType=1&ReturnUrl=../HouseRent/"+sReturnUrl;
			// The URL is escaped before being placed in a single-quoted script string that sets
			// the parent window's location.
			Response.Write("<script Language=javascript>parent.location.href='"+sEscapeJsString(sUrl)+"';</script>");
		}

		private static string sEscapeJsString(string sValue)
		{
			// Null becomes an empty string.
			if (sValue == null)
				return "";
			// Backslashes are doubled first so the backslashes added by later replacements are not
			// doubled again; e.g. a'b becomes a\'b, and < and > become \x3c and \x3e so the output
			// never contains a literal closing script tag.
			return sValue.Replace("\\","\\\\").Replace("'","\\'").Replace("\"","\\\"")
				.Replace("<","\\x3c").Replace(">","\\x3e").Replace("\r","\\r").Replace("\n","\\n");
		}

		private void ddlPaymentType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A new payment type rebinds the sub-item list for that type.
			this.ListAllPaymentHouseType();
		}
	}
}
