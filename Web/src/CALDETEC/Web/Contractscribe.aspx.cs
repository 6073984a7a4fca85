/*
 * Runs a multi-step wizard that records the purchase of one house: choosing buyers, setting the
 * price and payment terms, and reviewing the payment processes that follow. On the first request,
 * Page_Load reads the house, contract and process IDs from the query string and prepares the
 * per-user XML file named by sGetXMLPath. It then fills the house, customer and contract panels
 * through vPreviewContract and opens a panel with step. Between postbacks, state lives in hidden
 * text boxes (house, contract and process IDs, edit mode, template type, pre-discount total) and
 * in the cells of the dgdH2C grid. SaveContractAndH2C, SetUsersList and DisplayPaymentTypeData
 * read the buyers back from that grid by column position. Price edits flow through
 * DisplayPaymentTypeData or CheckData.nCalculateTxTValue, and always end in GetMortgageMony, which
 * splits the total into mortgage and first payment. Process rows are edited only in the XML file
 * and redisplayed by BindProcess.
 */
namespace CALDETEC.Web
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Xml;

	using CALDETEC.Web.PublicPage;
	using CALDETEC.Common;
	using CALDETEC.Common.Data;
	using CALDETEC.Common.Debug;
	using CALDETEC.BusinessRules;
	using CALDETEC.DataAccess;
	using CALDETEC.Web.Toolkit;

	/// <summary>
	/// Contractscribe 的摘要说明。
	/// </summary>
	public class Contractscribe : PageBase
	{
		protected System.Web.UI.WebControls.Label txtTotalPrices;
		protected System.Web.UI.WebControls.Label lblHouse;
		protected System.Web.UI.WebControls.CheckBox chkPre;
		protected System.Web.UI.WebControls.TextBox txtResidence;
		protected System.Web.UI.WebControls.TextBox txtRegisterAddress;
		protected System.Web.UI.WebControls.TextBox txtIDName;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpen;
		/// <summary>
		/// Buyer grid that acts as the page's customer store: cell 0 holds the customer ID, 1 the
		/// name, 3 the first telephone, 4 the registered address and 5 the operator ID, and every
		/// method that rebuilds it copies those positions.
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
		protected System.Web.UI.WebControls.Label lblRegisterTime;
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
		protected System.Web.UI.WebControls.RadioButtonList rblCustomerName;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.ImageButton ibtSearch;
		/// <summary>
		/// Search-result grid for picking an existing customer; cell 0 holds the customer ID, which
		/// is 0 for the "no customer data" placeholder row.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdCustomer;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerSelectConfirm;
		protected System.Web.UI.WebControls.ImageButton ibtCancelSearch;
		protected System.Web.UI.WebControls.Panel pnlCustomer;
		/// <summary>
		/// Receives client-side SetValue(...) calls from GetCustomerInfo so the national and
		/// certification lists are preselected in the browser; SaveCustomerData reads those lists
		/// from the posted form instead of from these server controls.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtScript;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.LinkButton lbtSelectCustomer;
		protected System.Web.UI.WebControls.LinkButton lbtStart;
		protected System.Web.UI.WebControls.LinkButton lbtAdjuestProcess;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.RangeValidator rvSaleTime;
		protected System.Web.UI.WebControls.TextBox txtPrecedencyID;
		protected System.Web.UI.WebControls.TextBox txtPrecedencyMoney;
		/// <summary>
		/// Total price before the preferential amount is subtracted; handlers compute the shown
		/// total as this copy minus txtPreferentialPrice, and GetMortgageMony rewrites it with the
		/// rounded shown total.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaleTotalPriceCopy;
		/// <summary>
		/// Template type of the selected payment method, written by DisplayPaymentTypeData and read
		/// by DisplaySaleProcess and txtMortgage_TextChanged to pick the full-payment or mortgage
		/// rules.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtTemplateTypeID;
		protected System.Web.UI.WebControls.Image Image6;
		protected System.Web.UI.WebControls.Label txtHouseName;
		protected System.Web.UI.WebControls.Label txtUnitPrice;
		protected System.Web.UI.WebControls.Label txtHouseType;
		protected System.Web.UI.WebControls.Label txtBuildArea;
		protected System.Web.UI.WebControls.Label txtUseArea;
		protected System.Web.UI.WebControls.Label txtFBuildArea;
		protected System.Web.UI.WebControls.Label txtPublicArea;
		protected System.Web.UI.WebControls.Label txtFPublicArea;
		protected System.Web.UI.WebControls.Label txtClosed;
		protected System.Web.UI.WebControls.Label txtFUseArea;
		protected System.Web.UI.WebControls.Label txtGardenArea;
		protected System.Web.UI.WebControls.Panel pnlHouseData;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.ImageButton ibtContractOpen;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentMethod;
		protected System.Web.UI.WebControls.DropDownList ddlCurrencySystem;
		protected System.Web.UI.WebControls.Label lblMortgagePercent;
		protected System.Web.UI.WebControls.TextBox txtMortgagePercent;
		protected System.Web.UI.WebControls.TextBox txtDiscount;
		protected System.Web.UI.WebControls.TextBox txtPreferentialPrice;
		protected System.Web.UI.WebControls.Label lblSaleArea;
		protected System.Web.UI.WebControls.TextBox txtSaleArea;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.DropDownList ddlSaleAreaType;
		protected System.Web.UI.WebControls.TextBox txtSaleUnitPrice;
		protected System.Web.UI.WebControls.TextBox txtSaleTotalPrices;
		protected System.Web.UI.WebControls.DropDownList ddlUsers;
		protected System.Web.UI.WebControls.TextBox txtSalesTime;
		protected System.Web.UI.WebControls.Label txtFirstPay;
		protected System.Web.UI.WebControls.Label lblMortgage;
		protected System.Web.UI.WebControls.TextBox txtMortgage;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		/// <summary>
		/// Contract being edited; "0" means no contract yet, and DisplayData, DisplaySaleProcess
		/// and lbtAdjuestProcess_Click all branch on that value.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtContractID;
		/// <summary>
		/// House ID from the query string, or "0" when absent; it is parsed again on every postback
		/// to reload house and project data.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		/// <summary>
		/// Customer edit mode read by SaveCustomerData and ibtSaveCustomerData_Click: "0" inserts a
		/// new customer, "1" updates the selected one.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtEditType;
		/// <summary>
		/// When checked, edits to the price boxes recompute the linked fields;
		/// ckbCacl_CheckedChanged also turns their AutoPostBack on or off.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox ckbCacl;
		protected System.Web.UI.WebControls.ImageButton ibtCreateProcessAgain;
		protected System.Web.UI.WebControls.ImageButton ibtContractPrior;
		protected System.Web.UI.WebControls.ImageButton ibtOK;
		protected System.Web.UI.WebControls.Panel pnlContractData;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.ImageButton Imagebutton9;
		/// <summary>
		/// Process grid bound from the per-user XML file; cell 0 of a row holds the process ID used
		/// by the edit and delete handlers.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdSaleTempProcess;
		protected System.Web.UI.WebControls.Label txtDistruMoney;
		protected System.Web.UI.WebControls.Label txtUnDistruMoney;
		protected System.Web.UI.WebControls.ImageButton ibtAddProcess;
		protected System.Web.UI.WebControls.ImageButton ibtEditProcess;
		protected System.Web.UI.WebControls.ImageButton ibtDeleteProcess;
		protected System.Web.UI.WebControls.ImageButton ibtPrior;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.Panel pnlProcessData;
		protected System.Web.UI.WebControls.Image Image4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.ImageButton ibtParking;
		protected System.Web.UI.WebControls.Label lblParkingFrame;
		protected System.Web.UI.WebControls.Panel pnlParking;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.ImageButton ibtFitment;
		protected System.Web.UI.WebControls.DropDownList dgdFitment;
		protected System.Web.UI.WebControls.TextBox txtFitmentTotalPrice;
		protected System.Web.UI.WebControls.TextBox txtFitmentSalePrice;
		protected System.Web.UI.WebControls.CheckBox cboFitmentJoin;
		protected System.Web.UI.WebControls.Panel pnlFitment;
		protected System.Web.UI.WebControls.ImageButton ibtHouseOpen;
		public System.Web.UI.UserControl UCCounty;
		protected System.Web.UI.WebControls.Panel pnlUCSaleTempProcessDetail;
		protected CALDETEC.Web.Sales.FlowControl.UCProcessDetail UCProcessDetail1;
		protected System.Web.UI.WebControls.LinkButton lbtHouse;
		protected System.Web.UI.WebControls.LinkButton lbtFitment;
		protected System.Web.UI.WebControls.LinkButton lbtParking;
		/// <summary>
		/// Used as the lock user ID when ibtCancel_Click and ibtCancel_Unload release the house
		/// lock; the local variable of the same name in SetUsersList is a different value.
		/// </summary>
		private int nUserID;
		protected System.Web.UI.WebControls.ImageButton ibtSaveContract;
		protected System.Web.UI.WebControls.ImageButton imgBtnComplete;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.ImageButton ibtPrint;
		/// <summary>
		/// Shows the virtual path of the per-user XML file that holds this wizard's process rows.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtXMLPath;
		protected System.Web.UI.WebControls.TextBox txtLocation;
		protected System.Web.UI.WebControls.ImageButton ibtMortagageDetail;
		protected System.Web.UI.WebControls.Label lblshow;

		/// <summary>
		/// Does all setup on the first request only; postbacks rely on view state and the hidden
		/// text boxes. The order matters: payment templates and currencies must be listed before
		/// vPreviewContract so that DisplayData can select the contract's template, and
		/// DisplayPaymentTypeData runs afterwards, so the discount and prices DisplayData loaded
		/// are replaced by values recomputed from the selected template. The presence of nParkingID
		/// in the query decides whether the contract step (2) or the parking step (3) opens first.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.IsPostBack)
			{
				// Adds a browser confirmation, so the delete postback only happens after the user
				// accepts the prompt.
				this.ibtDeleteProcess.Attributes["OnClick"] = "javascript:return confirm('确认删除选择的销售流程吗？');";

				// Every later XML read and write on this page goes through sGetXMLPath, so this
				// text box and the file prepared below always name the same per-user file.
				this.txtXMLPath.Text = this.sGetXMLPath();
				XMLTool rXMLTool = new XMLTool();
				//创建销售合同流程文件
				rXMLTool.vLoadXML(Server.MapPath(this.sGetXMLPath()),Server.MapPath("FlowControlXml/Subscribe.xml"));


				//房屋ID合法性检查与传值
				if (Request.Params["nHouseID"] != null && Request.Params["nHouseID"].Trim() != "")
					this.txtHouseID.Text = Request.Params["nHouseID"].ToString();
				else 
					this.txtHouseID.Text ="0";

				//传销售合同Contract.ContractID
				if (Request.Params["nContractID"] !=null)
					if (Request.Params["nContractID"].ToString().Trim() != "")
						this.txtContractID.Text =Request.Params["nContractID"].ToString();
					else
						this.txtContractID.Text = "0";
				else
					this.txtContractID.Text = "0";
				
				//传销售合同SaleProcessTemplate.ProcessID
				if (Request.Params["nProcessID"] != null)
					if (Request.Params["nProcessID"].ToString().Trim() != "")
						this.txtProcessID.Text= Request.Params["nProcessID"].ToString();
					else 
						this.txtProcessID.Text = "0";
				else
					this.txtProcessID.Text = "0";

				
				//判读当前销售合同状态---------------------------------------
				int nContractID = int.Parse(this.txtContractID.Text);
				// A missing or blank nProcessID leaves "0" here; the user is told the process ID
				// is invalid and is sent through the wait page back to the house view.
				if (this.txtProcessID.Text == "0")
				{
					Response.Write("<script language = 'javascript'>alert('传入的销售合同进程ID值不正确,请与系统管理员联系确定错误原因');</script>");
					Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../../Sales/VelvaRia.aspx?nHouseID=" + this.txtHouseID.Text);
				}

				// Looks up the sales process record; a null result means the ID matches no process
				// and is handled like an invalid ID.
				CALDETEC.DataAccess.ProcessDB  rProcessDB = new ProcessDB();
				ProcessEntryDetail rProcessEntryDetail = rProcessDB.GetSaleProcessesInfo(int.Parse(this.txtProcessID.Text));
				if (rProcessEntryDetail == null)
				{
					Response.Write("<script language = 'javascript'>alert('销售合同对应销售进程信息不正确,请与系统管理员联系确定错误原因');</script>");
					// Logs the rejected process ID before redirecting, because the browser only
					// shows a generic alert.
					TraceDebug.nWriteLog(1,"销售管理","PageLoad()"," 传入的销售合同进程ID值:" + this.txtProcessID.Text);
					Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../../Sales/VelvaRia.aspx?nHouseID=" + this.txtHouseID.Text);
				}

				//读取并初始化销售合同付款方式
				this.GetPaymentTypeAndCurrency();

				//初始化客户资料
				this.ddlIncorporatorNational.Items.Add(new ListItem("中国","100"));
				// Both national lists start with a single item valued "100"; the value actually
				// saved comes from the posted form field in SaveCustomerData.
				this.ddlNational.Items.Add(new ListItem("中国","100"));
				// Certification list starts with a placeholder item valued "0".
				this.ddlCertificationName.Items.Add(new ListItem("- -","0"));

				//列出所属地区
				this.ListAllProject();
				((County)(object)this.UCCounty).ShowCounty("0","UCCounty_",true);

				//初始化
				this.txtMortgage.Text = "0";
				// Zero defaults keep the later decimal parsing in the price handlers from failing
				// before any mortgage split has been computed.
				this.txtFirstPay.Text = "0";

				// Fills the operator list with users of the current project whose system role is 1
				// and selects the first one.
				this.ddlOperatorBind(this.nGetProjectID());

				this.lblRegisterTime.Visible = true;
				// Writes client script that builds the rlCtrl date control preset to today;
				// SaveCustomerData later parses the posted field txtlblRegisterTime as the
				// registration date.
				this.lblRegisterTime.Text = "<SCRIPT language=javascript>var lblRegisterTime=new rlCtrl('lblRegisterTime',"+System.DateTime.Now.Year
					+","+System.DateTime.Now.Month
					+","+System.DateTime.Now.Day +");</SCRIPT>";

				this.lblRegisterTime_com.Visible = true;
				// Same date control for the company panel; its value is posted as
				// txtlblRegisterTime_com.
				this.lblRegisterTime_com.Text = "<SCRIPT language=javascript>var lblRegisterTime_com=new rlCtrl('lblRegisterTime_com',"+System.DateTime.Now.Year
					+","+System.DateTime.Now.Month
					+","+System.DateTime.Now.Day +");</SCRIPT>";

				// Binds the operator list a second time and then the salesperson list; with no
				// buyers in the grid yet, SetUsersList just selects its first user.
				this.ddlOperatorBind(this.nGetProjectID());
				SetUsersList();				
				

				//显示当前销售合同当前信息
				this.vPreviewContract();

				//选择显示向导步骤位置
				if (Request.Params["nParkingID"] == null)
					this.step(2);
				else
					this.step(3);

				//设置付款方式对应字段随之变化
				if (this.ddlPaymentMethod.Items.Count > 0)
					DisplayPaymentTypeData(int.Parse(this.ddlPaymentMethod.SelectedItem.Value));


				// Completion status 1 marks the on-site pricing stage, where saving and completing
				// are hidden; in every other status, today's date replaces the sales time that
				// DisplayData loaded from the contract.
				if (rProcessEntryDetail.nCompleteStatus == 1)	//进程为现场定价阶段
				{
					this.imgBtnComplete.Visible = false;
					this.ibtSaveContract.Visible = false;
				}
				else
				{
					this.ibtSaveContract.Visible = true;
					this.txtSalesTime.Text = DateTime.Today.ToString("d");
				}

			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the event handlers before base.OnInit runs, and the
		/// project-specific page setup runs after it.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			//initial page basic object
			base.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.lbtHouse.Click += new System.EventHandler(this.lbtHouse_Click);
			this.lbtSelectCustomer.Click += new System.EventHandler(this.lbtSelectCustomer_Click);
			this.lbtStart.Click += new System.EventHandler(this.lbtStart_Click);
			this.lbtParking.Click += new System.EventHandler(this.lbtParking_Click);
			this.lbtFitment.Click += new System.EventHandler(this.lbtFitment_Click);
			this.lbtAdjuestProcess.Click += new System.EventHandler(this.lbtAdjuestProcess_Click);
		
			this.ibtHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHouseOpen_Click);
			this.ibtCustomerOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerOpen_Click);
			this.ibtSelectCustomer.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSelectCustomer_Click);
			this.ibtRemoveCustomer.Click += new System.Web.UI.ImageClickEventHandler(this.ibtRemoveCustomer_Click);
			this.ibtCustomerNext.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerNext_Click);
			this.ibtParking.Click += new System.Web.UI.ImageClickEventHandler(this.ibtParking_Click);
			this.ibtFitment.Click += new System.Web.UI.ImageClickEventHandler(this.ibtFitment_Click);
			this.ibtContractOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtContractOpen_Click);
			this.ibtMortagageDetail.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMortagageDetail_Click);
			this.ibtOK.Click += new System.Web.UI.ImageClickEventHandler(this.ibtOK_Click);
			this.Imagebutton9.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton9_Click);
			this.ibtAddProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAddProcess_Click);
			this.ibtEditProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtEditProcess_Click);
			this.ibtDeleteProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDeleteProcess_Click);
			this.ibtSaveContract.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSaveContract_Click);
			this.ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearch_Click);
			this.ibtCustomerSelectConfirm.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerSelectConfirm_Click);
			this.ibtCancelSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancelSearch_Click);
			this.ibtSaveCustomerData.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSaveCustomerData_Click);
			this.ibtNewCustomer.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNewCustomer_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.ddlPaymentMethod.SelectedIndexChanged += new System.EventHandler(this.ddlPaymentMethod_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 当前用户的销售合同流程文件路径
		/// </summary>
		private string sGetXMLPath()
		{
			// Builds one file name per logged-in user, two folders up: user 42 gives
			// "../../42.xml". Any two wizards open for the same user therefore read and write the
			// same file.
			return "../../" + this.nGetUserID().ToString() + ".xml";
		}

		/// <summary>
		/// 预览当前销售合同
		/// </summary>
		private void vPreviewContract()
		{
			//显示签定销售合同当时的房屋信息
			this.DisplayHouseData(int.Parse(this.txtHouseID.Text));

			//显示销售合同信息
			int nContractID = int.Parse(this.txtContractID.Text);
			// Fills the buyer grid and contract fields from the stored contract;
			// vDisplayContractCustomerInfo then adds any active buyer that is not already listed.
			this.DisplayData(nContractID);
			//显示销售合同购房客户信息
			vDisplayContractCustomerInfo();


			//向XML文件中写入当前销售合同进程信息
			ProcessDB rProcessDB = new ProcessDB();
			// Names the table SaleProcesses so its rows serialize as SaleProcesses elements, the
			// same table name BindProcess reads back and the element name the delete handler's
			// XPath expects.
			DataTable dtProcesses = rProcessDB.dtGetProcessByContractID(nContractID);
			dtProcesses.TableName = "SaleProcesses";
			ProcessMng rProcessMng = new ProcessMng();
			// Passes the table through ProcessMng.dtAddModifyColumnForTable so the columns written
			// to XML match what the process editor and grid expect.
			dtProcesses = rProcessMng.dtAddModifyColumnForTable(dtProcesses);
			this.vWriteProcessesToXML(dtProcesses);
		}

		/// <summary>
		/// 写进程数据到合同细节XML文件
		/// </summary>
		/// <param name="dtProcesses">要写入的进程信息集</param>
		private void vWriteProcessesToXML(DataTable dtProcesses)
		{
			// Empties the HouseSaleProcesses node first, so repeated loads replace the rows
			// instead of appending them; with no rows, the node simply stays empty.
			this.vClearPaymentModeNode("Subscribe/HouseSaleProcesses");
			if (dtProcesses != null && dtProcesses.Rows.Count > 0)
			{
				DataSet ds = new DataSet();
				ds.Tables.Add(dtProcesses);
				// An empty filter selects every row, and the sort argument orders them by
				// FinishTimeLimit ascending, so the XML elements appear in due-date order.
				DataRow[] drsProcesses = dtProcesses.Select("","FinishTimeLimit");		//按进程完成日期的升序排序

				// Constraint checking is switched off before the DataSet is wrapped in an
				// XmlDataDocument.
				ds.EnforceConstraints = false;
				XmlDataDocument xmlDoc = new XmlDataDocument(ds);

				//生成节点对应的XML标记
				XmlElement xElt;
				string sXMLContent = "";
				for (int i=0;i < drsProcesses.Length ;i++)
				{
					// GetElementFromRow returns the XML element bound to each row; their OuterXml
					// strings are concatenated in the sorted order.
					xElt = xmlDoc.GetElementFromRow(drsProcesses[i]);
					TraceDebug.nWriteLog(1,"销售管理","vWriteProcessesToXML()"," XML节点内容:" + xElt.OuterXml);
					sXMLContent += xElt.OuterXml;
				}

				// Reloads the file from disk, which now holds the node emptied above, and appends
				// the new markup to it as inner XML.
				XmlDataDocument xDoc = new XmlDataDocument();
				xDoc.Load(Server.MapPath(this.sGetXMLPath()));

				XmlNode rNode = xDoc.SelectSingleNode("Subscribe/HouseSaleProcesses");
				rNode.InnerXml += sXMLContent;

				// Writes the result back to the same per-user path that BindProcess reads.
				xDoc.Save(Server.MapPath(this.sGetXMLPath()));
			}
		}

		/// <summary>
		/// 清除指定本地销售合同细节所有的付款方式节点
		/// </summary>
		private void vClearPaymentModeNode(string sNode)
		{
			// Any failure here, such as a missing file or node, is only logged, so the caller
			// continues and writes into whatever the file then holds.
			try
			{
				XmlDocument doc=new XmlDocument();
				doc.Load(Server.MapPath(this.sGetXMLPath()));
				XmlNode root=doc.SelectSingleNode(sNode);
				// XmlNode.RemoveAll drops every child and attribute of the node but keeps the node
				// itself, so later appends still find it.
				root.RemoveAll();
				doc.Save(Server.MapPath(this.sGetXMLPath()));
			}
			catch(Exception e)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"销售管理","vClearPaymentModeNode()",e.Message);
			}
		}

		/// <summary>
		/// 把进程信息数据绑定到进程数据表格中
		/// </summary>
		public void BindProcess()
		{
			//数据集结构定义
			ProcessMng tProcessMng = new ProcessMng();
			// Takes the process table schema from ProcessMng so that ReadXml loads the file's rows
			// into typed columns.
			DataTable dt = tProcessMng.dtGetProcesses();
			// The DataSet is named Subscribe to match the root element of the per-user file.
			DataSet ds = new DataSet("Subscribe");
			ds.Tables.Add(dt);

			//读取本地XML文件
			try
			{
				TraceDebug.nWriteLog(1,"销售管理","BindProcess()"," XML文件路径:" + Server.MapPath(this.sGetXMLPath()));
				// Only a SecurityException is caught while reading; any other read error
				// propagates out of BindProcess.
				ds.ReadXml(Server.MapPath(this.sGetXMLPath()));
			}
				//捕捉可能读不到XML文件引起的异常
				catch (System.Security.SecurityException se)
			{
				TraceDebug.nWriteLog(1,"销售管理","BindProcess)"," 读XML文件异常:" + se.ToString());
			}
			TraceDebug.nWriteLog(1,"销售管理","BindProcess()"," 进程数量:" + ds.Tables["SaleProcesses"].Rows.Count.ToString());
			// Binds the rows read from the XML file, so edits made through the process editor or
			// the delete handler show up here.
			this.dgdSaleTempProcess.DataSource = ds.Tables["SaleProcesses"];
			this.dgdSaleTempProcess.DataBind();
		}

		/// <summary>
		/// 显示当前销售合同对应H2C中客户信息
		/// </summary>
		private void vDisplayContractCustomerInfo()
		{
			//查询销售合同对应客户数据
			CALDETEC.Common.Data.House2CustomerDetail[] rHouse2CustomerDetail = null;
			// The query takes column names with operator-prefixed values: contract 15 gives the
			// conditions nContractID "=15" and nActivityStatus "=1", so only active buyer links
			// are returned.
			CALDETEC.DataAccess.House2CustomerDB rHouse2Customer = new House2CustomerDB();
			string[] sQueryContent = { "*" };
			string[] sParamName = { "nContractID","nActivityStatus"};
			string[] sParamValue = { "=" + this.txtContractID.Text, "=1"};
			rHouse2CustomerDetail = rHouse2Customer.GetHouse2CustomerInfo(sQueryContent,sParamName,sParamValue);

			if (rHouse2CustomerDetail != null)		//通过当前销售合同查询H2C记录存在
			{
				for (int i = 0; i<rHouse2CustomerDetail.Length;i++)			//生成客户数据表
				{
					// Compares the cell-0 customer IDs already in the grid, so a buyer already
					// loaded by DisplayData is not added twice.
					bool bExists = false;
					foreach (DataGridItem item in this.dgdH2C.Items)
						if (item.Cells[0].Text == rHouse2CustomerDetail[i].nCustomerID.ToString())
							bExists = true;
					if (!bExists)
						this.DisplaySelectCustomerName(rHouse2CustomerDetail[i].nCustomerID);
				}
			}
		}

		/// <summary>
		/// 绑定Operator下拉框
		/// </summary>
		/// <param name="nProjectID">项目ID</param>
		private int ddlOperatorBind(int nProjectID)
		{
			// Same project-and-system-role query that SetUsersList uses for the salesperson list;
			// the method returns 0 in every case and leaves the list as it was when no user
			// matches.
			string[] sQueryContent = {"nUserID","sUserName"};
			string[] sParamName = {"nProjectID","nSystemRole"};
			string[] sParamValue = { "=" + nProjectID.ToString(),"=1"};
			Role2UserDB  r2u = new Role2UserDB();
			CALDETEC.Common.Data.UserAndRoleDetail[] rUAndR = r2u.rGetUserRole(sQueryContent,sParamName,sParamValue);
			DataTable dt = new DataTable();
			if (rUAndR != null && rUAndR.Length > 0)
			{   
				dt = ArraryToDataTable.rConvertArraryToDataTable(rUAndR, typeof(CALDETEC.Common.Data.UserAndRoleDetail));
				ddlOperator.DataSource = dt;
				ddlOperator.DataBind();
				ddlOperator.SelectedIndex =0;
			}
			return 0;
		}

		/// <summary>
		/// 列出所有可选择的项目
		/// </summary>
		private void  ListAllProject()
		{
			RealtyProjectsDetail []rRealtyProjectsDetail;
			RealtyProjectsDB rRealtyProjectsDB;
			rRealtyProjectsDB = new RealtyProjectsDB();
			// Both registered-address lists are bound to the same project list, with the project
			// ID as the value and the project name as the text.
			rRealtyProjectsDetail =	rRealtyProjectsDB.rGetAllProjectInfo();
			this.ddlRegisteredAddress.DataValueField = "nProjectID";
			this.ddlRegisteredAddress.DataTextField = "sProjectName";
			this.ddlRegisteredAddress_Com.DataValueField = "nProjectID";
			this.ddlRegisteredAddress_Com.DataTextField = "sProjectName";

			if (rRealtyProjectsDetail != null)
			{
				DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(rRealtyProjectsDetail, typeof(CALDETEC.Common.Data.RealtyProjectsDetail));
				// When the project array converts to an empty table, a single placeholder row with
				// ID 0 and a "no data" caption is inserted.
				if (dt.Rows.Count == 0)
				{
					DataRow drNew = dt.NewRow();
					drNew["nID"] = "0";
					drNew["sParameterValue"] = "没有数据";
					dt.Rows.InsertAt(drNew,0);
				}
				this.ddlRegisteredAddress.DataSource = dt;
				this.ddlRegisteredAddress.DataBind();
				this.ddlRegisteredAddress_Com.DataSource = dt;
				this.ddlRegisteredAddress_Com.DataBind();
			}				
			else
			{	
				// With no project data at all, a two-column table holding only the placeholder row
				// is built and bound to both lists.
				DataTable dt = new DataTable();
				dt.Columns.Add(new DataColumn("nID", typeof(int)));
				dt.Columns.Add(new DataColumn("sParameterValue", typeof(string)));
				DataRow drNew = dt.NewRow();
				drNew["nID"] = "0";
				drNew["sParameterValue"] = "没有数据";
				dt.Rows.InsertAt(drNew,0);
				this.ddlRegisteredAddress.DataSource = dt;
				this.ddlRegisteredAddress.DataBind();
				this.ddlRegisteredAddress_Com.DataSource = dt;
				this.ddlRegisteredAddress_Com.DataBind();
			}
		}

		/// <summary>
		/// 选择客户类型
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlCustomerType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 shows the personal panel and any other index shows the company panel,
			// matching GetCustomerInfo, which selects index 0 for entity type 1 and index 1 for
			// type 2.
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

		/// <summary>
		/// 显示房屋数据
		/// </summary>
		/// <param name="nHouseID"></param>
		private void DisplayHouseData(int nHouseID)
		{
			//显示签定销售合同当时的房屋信息
			CALDETEC.Common.Data.HousesDetail rHousesDetail;
			// Loads the house by ID and formats each area and price with "n2", so 1234.5 is shown
			// as "1,234.50"; later code parses these labels back with decimal.Parse, whose default
			// number style accepts the group separator.
			CALDETEC.DataAccess.HousesDB rHousesDB = new HousesDB();
			rHousesDetail = rHousesDB.GetHousesInfo(nHouseID);
			this.txtHouseName.Text = rHousesDetail.sHouseName;
			this.txtHouseType.Text = rHousesDetail.sHouseTypeName;
			this.txtBuildArea.Text = rHousesDetail.dlBuildArea.ToString("n2");
			this.txtFBuildArea.Text = rHousesDetail.dlFinishBuildArea.ToString("n2");
			this.txtPublicArea.Text = rHousesDetail.dlPublicArea.ToString("n2");
			this.txtUnitPrice.Text = rHousesDetail.dlUnitPrice.ToString("n2");
			this.txtUseArea.Text = rHousesDetail.dlUseArea.ToString("n2");
			// The label named txtClosed shows the house's terrace area.
			this.txtClosed.Text = rHousesDetail.dlTerraceArea.ToString("n2");
			this.txtFUseArea.Text = rHousesDetail.dlFinishUseArea.ToString("n2");
			this.txtFPublicArea.Text = rHousesDetail.dlFinishPublicArea.ToString("n2");
			this.txtGardenArea.Text = rHousesDetail.dlGardenArea.ToString("n2");
			this.txtTotalPrices.Text = rHousesDetail.dlTotalPrices.ToString("n2");
		}

		/// <summary>
		/// 获得客户资料
		/// </summary>
		/// <param name="nCustomerID"></param>
		private void GetCustomerInfo(int nCustomerID)
		{
						CALDETEC.Common.Data.CustomersDetail rCustomersDetail;
			CALDETEC.DataAccess.CustomersDB rCustomersDB = new CustomersDB();
			// An unknown ID, including 0, yields a blank detail object and unlocks the customer
			// type so a new record's type can be chosen; an existing customer keeps its type
			// locked.
			rCustomersDetail = rCustomersDB.GetCustomersInfo(nCustomerID);
			if (rCustomersDetail==null)	//数据库中无客户资料
			{
				rCustomersDetail = new CALDETEC.Common.Data.CustomersDetail();
				this.ddlCustomerType.Enabled = true;
			}
			else
			{
				this.ddlCustomerType.Enabled = false;
			}
			this.txtCustomerName.Text="";
			this.ddlCustomerSex.SelectedIndex = 0;
			// The selection is cleared before an item is marked, because a DropDownList cannot
			// render with two selected items; if no operator value matches the record, nothing
			// stays selected, and the list is then locked.
			this.ddlOperator.SelectedIndex = -1;
			int nOperatatorID;
			foreach (ListItem li in this.ddlOperator.Items)
			{
				nOperatatorID = int.Parse(li.Value.ToString());
				if (nOperatatorID == rCustomersDetail.nOperatorID)
				{
					li.Selected = true;
					break;
				}
			}
			this.ddlOperator.Enabled = false;
				
			// Entity type 1 fills the personal panel and type 2 the company panel; any other value
			// leaves both panels' visibility as it was.
			if (rCustomersDetail.nEntityTypeID == 1 )
			{	
				//客户类型：个人
				this.pnlCompany.Visible = false;
				this.pnlPersonal.Visible = true;
				this.lblSex.Text = "性别";
				this.txtPPostNo.Text = rCustomersDetail.sPostalNo;
				this.txtCustomerName.Text = rCustomersDetail.sName;
				this.txtMobile.Text = rCustomersDetail.sMobile;
				// The client calls SetValue for the national and certification lists in the
				// browser, because those values are posted back and read from Request.Params.
				this.txtScript.Text = "SetValue(" + rCustomersDetail.nNationalID +",'ddlNational','CountryID');";
				this.txtScript.Text += "SetValue(" + rCustomersDetail.nCertificationID +",'ddlCertificationName','Certification');";
				this.txtPAddress.Text = rCustomersDetail.sAddress;
				((County)(object)this.UCCounty).ShowCounty(rCustomersDetail.nResidenceAddress.ToString(),"UCCounty_",true);
				// Rewrites the date control script with the stored registration date, replacing
				// the default of today set in Page_Load.
				this.lblRegisterTime.Text = "<SCRIPT language=javascript>var lblRegisterTime=new rlCtrl('lblRegisterTime'," +
					rCustomersDetail.dtRegisteredTime.Year + "," + rCustomersDetail.dtRegisteredTime.Month + "," + rCustomersDetail.dtRegisteredTime.Day +");</SCRIPT>"; 
				// Only the two literal values are matched; any other stored value keeps index 0
				// from the reset above.
				if (rCustomersDetail.sSex.Equals("男"))	this.ddlCustomerSex.SelectedIndex = 0;
				if (rCustomersDetail.sSex.Equals("女"))	this.ddlCustomerSex.SelectedIndex = 1;
				this.ddlCustomerType.SelectedIndex = 0;
			}
			if (rCustomersDetail.nEntityTypeID == 2)
			{
				//客户类型；公司
				this.pnlCompany.Visible = true;
				this.pnlPersonal.Visible = false;
				this.lblSex.Text = "法人性别";
				// The company branch replaces txtScript outright, so only the incorporator's
				// national list is preset for company customers.
				this.txtScript.Text = "SetValue(" + rCustomersDetail.nIncorporatorNationalID.ToString()  +",'ddlIncorporatorNational','CountryID');";
				this.lblRegisterTime_com.Text = "<SCRIPT language=javascript>var lblRegisterTime_com="
					+"new rlCtrl('lblRegisterTime_com'," + rCustomersDetail.dtRegisteredTime.Year + ","+ rCustomersDetail.dtRegisteredTime.Month
					+ ","	+ rCustomersDetail.dtRegisteredTime.Day +");</SCRIPT>"; 
				this.ddlCustomerType.SelectedIndex=1;
				this.txtEPostNo.Text = rCustomersDetail.sPostalNo;
				this.txtAddress.Text = rCustomersDetail.sAddress;
				// The company mobile box is hidden, so the value later read from it in
				// SaveCustomerData is whatever text it still holds.
				this.txtMobile_com.Visible = false;
				this.txtCustomerName.Text = rCustomersDetail.sName;
				if (rCustomersDetail.sIncorporatorSex.Equals("男")) this.ddlCustomerSex.SelectedIndex = 0;
				if (rCustomersDetail.sIncorporatorSex.Equals("女")) this.ddlCustomerSex.SelectedIndex = 1;					
			}
			// These fields are filled for both customer types, because the personal and company
			// panels share some inputs.
			this.txtFirstPhone.Text = rCustomersDetail.sFirstTelephone;

			this.txtNameSpell_com.Text = rCustomersDetail.sNameSpell;
			this.txtCompanyName.Text = rCustomersDetail.sWorkshopName;
			this.txtIDCode.Text =rCustomersDetail.sCertificateNo;

			this.ddlRegisteredAddress.SelectedIndex = -1;
			// A registered address is selected only if the list contains the stored ID; when that
			// ID is 0 and a "0" item exists, the customer's project ID is selected instead.
			if (this.ddlRegisteredAddress.Items.FindByValue(rCustomersDetail.nRegisteredAddressID.ToString())!=null)
				if (rCustomersDetail.nRegisteredAddressID == 0)
					this.ddlRegisteredAddress.Items.FindByValue(rCustomersDetail.nProjectID.ToString()).Selected = true;
				else
					this.ddlRegisteredAddress.Items.FindByValue(rCustomersDetail.nRegisteredAddressID.ToString()).Selected = true;
			this.txtNameSpell.Text = rCustomersDetail.sNameSpell;


			this.ddlRegisteredAddress_Com.SelectedIndex = -1;
			// The same rule applies to the company list, so a stored ID missing from either list
			// leaves that list with nothing selected.
			if (this.ddlRegisteredAddress_Com.Items.FindByValue(rCustomersDetail.nRegisteredAddressID.ToString())!=null)
				if (rCustomersDetail.nRegisteredAddressID == 0)
					this.ddlRegisteredAddress_Com.Items.FindByValue(rCustomersDetail.nProjectID.ToString()).Selected = true;
				else
					this.ddlRegisteredAddress_Com.Items.FindByValue(rCustomersDetail.nRegisteredAddressID.ToString()).Selected = true;

			this.txtIncorporator_com.Text = rCustomersDetail.sIncorporator;
			this.txtBusinessLicenseNo_com.Text = rCustomersDetail.sBusinessLicenseNo;
		}

		/// <summary>
		/// 保存客户数据
		/// </summary>
		/// <param name="nCustomerID"></param>
		/// <returns></returns>
		private int SaveCustomerData(int nCustomerID)
		{
			// Returns the ID from the insert or update, 0 when a duplicate blocks an insert, and
			// -1 when the registration date cannot be parsed. For an existing ID the stored record
			// is loaded first, so fields this form does not edit keep their saved values.
			int rValue = 0;
			CustomersDetail rCustomersDetail = null;
			if (nCustomerID ==0)
				rCustomersDetail = new CustomersDetail();
			else
				rCustomersDetail = new CustomersDB().GetCustomersInfo(nCustomerID);
            
			rCustomersDetail.sName = this.txtCustomerName.Text;			
			rCustomersDetail.sFirstTelephone = this.txtFirstPhone.Text;
			// Sex is taken from the shared list here; the company branch also stores the same text
			// as the incorporator's sex.
			rCustomersDetail.sSex = this.ddlCustomerSex.SelectedItem.Text;
			rCustomersDetail.sWorkshopName = this.txtCompanyName.Text;
			rCustomersDetail.sCertificateNo = this.txtIDCode.Text;
			rCustomersDetail.nAvailableStatus = 1;
			rCustomersDetail.nOperatorID = int.Parse(this.ddlOperator.SelectedItem.Value.ToString());
			rCustomersDetail.sOperatorName = this.ddlOperator.SelectedItem.Text.ToString();

			// Branches on the item value (1 for a person, 2 for a company), while
			// ddlCustomerType_SelectedIndexChanged branches on the index.
			if (int.Parse(this.ddlCustomerType.SelectedItem.Value) == 1 )	//客户类型：个人
			{
				rCustomersDetail.nEntityTypeID = 1; 
				rCustomersDetail.sRegisteredAddress = this.ddlRegisteredAddress.SelectedItem.Text;
				rCustomersDetail.nRegisteredAddressID = int.Parse(this.ddlRegisteredAddress.SelectedItem.Value);

				rCustomersDetail.sMobile = this.txtMobile.Text;
				rCustomersDetail.sSex = this.ddlCustomerSex.SelectedItem.Text;
				rCustomersDetail.sAddress = this.txtPAddress.Text;
				// National and certification IDs come from the raw posted form fields, which carry
				// the choices made in the browser.
				rCustomersDetail.nNationalID = int.Parse(Request.Params["ddlNational"].ToString());
				rCustomersDetail.nCertificationID = int.Parse(Request.Params["ddlCertificationName"].ToString());
				// The residence is the county code returned by the county user control, parsed as
				// an integer.
				rCustomersDetail.nResidenceAddress = int.Parse(((County)(object)this.UCCounty).GetCountyValue());
				rCustomersDetail.sNameSpell = this.txtNameSpell.Text;
				rCustomersDetail.sPostalNo = this.txtPPostNo.Text;
				rCustomersDetail.sCertificateNo = this.txtIDCode.Text;
				rCustomersDetail.sCompanyName = this.txtCompanyName.Text;

				try
				{
					// The registration date comes from the posted field created by the rlCtrl
					// script; an unparsable date alerts the user and returns -1 before anything is
					// saved.
					rCustomersDetail.dtRegisteredTime = DateTime.Parse(Request.Params["txtlblRegisterTime"].ToString());
				}
				catch 
				{
					Response.Write("<script language = 'javascript'>alert('注册日期无效！');</script>");
					return -1;
				}
					
			}
			if (int.Parse(this.ddlCustomerType.SelectedItem.Value) == 2)	//客户类型：公司
			{
				rCustomersDetail.nEntityTypeID = 2;
				rCustomersDetail.sIncorporatorSex = this.ddlCustomerSex.SelectedItem.Text;
				rCustomersDetail.sCompanyName = this.txtCustomerName.Text;
				
				rCustomersDetail.sPostalNo = this.txtEPostNo.Text;
				// The company branch reads the incorporator's nationality from the posted form in
				// the same way.
				rCustomersDetail.nIncorporatorNationalID = int.Parse(Request.Params["ddlIncorporatorNational"].ToString());

				rCustomersDetail.sNameSpell = this.txtNameSpell_com.Text;
				rCustomersDetail.sRegisteredAddress = this.ddlRegisteredAddress_Com.SelectedItem.Text;
				rCustomersDetail.nRegisteredAddressID = int.Parse(this.ddlRegisteredAddress_Com.SelectedItem.Value);
				try
				{
					// The company date field has its own posted name; failure again returns -1
					// without saving.
					rCustomersDetail.dtRegisteredTime = DateTime.Parse(Request.Params["txtlblRegisterTime_com"].ToString());
				}
				catch 
				{
					Response.Write("<script language = 'javascript'>alert('注册日期无效！');</script>");
					return -1;
				}
				rCustomersDetail.sFirstTelephone = this.txtFirstPhone.Text;
				rCustomersDetail.sIncorporator = this.txtIncorporator_com.Text;
				rCustomersDetail.sBusinessLicenseNo = this.txtBusinessLicenseNo_com.Text;
				rCustomersDetail.sMobile = this.txtMobile_com.Text;
				rCustomersDetail.sAddress = this.txtAddress.Text;
			}
			// Builds the audit data for the save from the session; nCompanyID, nUserID, nProjectID
			// and sOperatorCode must all be present.
			OperatorDetail rOperatorDetail = new OperatorDetail();
			rOperatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			rOperatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
			rOperatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
			rOperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString();
			rOperatorDetail.dtOperatorDate = DateTime.Now.Date;

			// "1" updates and "0" inserts; any other value saves nothing but still switches the
			// mode to update below.
			switch ( int.Parse(this.txtEditType.Text) )  // 0：新增，1：修改
			{
				case 1:
					rCustomersDetail.nOperatorID = int.Parse(this.ddlOperator.SelectedItem.Value.ToString());
					rValue = new CustomerMng().nUpdateCustomer(rCustomersDetail, rOperatorDetail);
					break;

				case 0:
                    // New customers are assigned to the current project and given develop type 3.
                    rCustomersDetail.nProjectID = this.nGetProjectID();
					rCustomersDetail.nDevelopTypeID = 3 ;		//销售合同中认购客户开发方式设为 销售上门 

					string []sQueryContent = {"nCustomerID"};
					string []sParamName = {"nProjectID", "sCertificateNo", "sName", "nEntityTypeID" };
					// The duplicate check matches project, certificate number, name and entity
					// type; single quotes are doubled for the SQL literal, so A'B becomes ='A''B'.
					string []sParamValue = {"=" + rCustomersDetail.nProjectID, 
											"='" + (rCustomersDetail.sCertificateNo == null ? "" : rCustomersDetail.sCertificateNo.Replace("'", "''")) + "'", 
											"='" + (rCustomersDetail.sName == null ? "" : rCustomersDetail.sName.Replace("'", "''")) + "'",
											"=" + rCustomersDetail.nEntityTypeID}; 
			
					CustomersDB rCustomersDB = new CustomersDB();
					CustomersDetail[] rCustomersDetails = rCustomersDB.rGetAllCustomerInfo(sQueryContent, sParamName, sParamValue);
					// A match blocks the insert only when the certificate number is not blank;
					// with a blank certificate the customer is inserted even if a match exists,
					// and a blocked insert leaves the return value at 0.
					if (rCustomersDetails != null && rCustomersDetail.sCertificateNo.Trim() != "")
						Response.Write("<script language= javascript>alert('对不起，已有客户名称、证件号码完全一致的客户！');</script>");
					else
						rValue = new CustomerMng().nInsertCustomer(rCustomersDetail, rOperatorDetail);
					break;
			}
			// After any save the form stays in update mode, so a second click on save updates
			// instead of inserting again.
			this.txtEditType.Text = "1";

			return rValue;
		}

		/// <summary>
		/// 字母索引，查找客户，放入dataGrid
		/// </summary>
		/// <param name="sSearchTxt"></param>
		private void DisplayCustomerNameList(string sSearchTxt)
		{
			// Builds column-operator pairs for the search: radio index 0 matches the name
			// spelling, any other index matches the name, and results are limited to available
			// customers of the session's project, user and role.
			string[] sQueryContent = {"nCustomerID", "sName", "sFirstTelephone", "sCertificateNo"};
			string[] sParamName =  new string[5];
			if (this.rblCustomerName.SelectedIndex == 0)
				sParamName[0] = "sNameSpell";
			else
				sParamName[0] = "sName";
			sParamName[1] = "nAvailableStatus";
			sParamName[2] = "nProjectID";
			sParamName[3] = "nOperatorID";
			sParamName[4] = "nRoleID";

			// The search text is wrapped for LIKE with its quotes doubled: "zh" becomes like
			// '%zh%', and an empty string matches every customer.
			sSearchTxt = "'%" + (sSearchTxt == null ? "" : sSearchTxt.Replace("'", "''")) + "%'";
			string[] sParamValue = new string[5];
			sParamValue[0] = "like " + sSearchTxt;
			sParamValue[1] = "=1";
			sParamValue[2] = "=" + Session["nProjectID"].ToString();
			sParamValue[3] = "=" + Session["nUserID"].ToString();
			sParamValue[4] = "=" + Session["nRoleID"].ToString();

			CustomersDB rCustomersDB = new CustomersDB();
			CustomersDetail[] rCustomersDetails = rCustomersDB.GetCustomersInfo(sQueryContent, sParamName, sParamValue);
			DataTable dtCustomersDetails = ArraryToDataTable.rConvertArraryToDataTable(rCustomersDetails, typeof(CALDETEC.Common.Data.CustomersDetail));
			if (rCustomersDetails != null )
			{
				this.dgdCustomer.AllowPaging = true;
				// Page count is the row count divided by the page size, rounded up: 23 rows at 10
				// per page gives 2 full pages plus 1. A current page outside that range returns to
				// page 0.
				int nRowCount = dtCustomersDetails.Rows.Count;
				int nPageCount;
				int nPageSize = this.dgdCustomer.PageSize;
				if ( nRowCount % nPageSize == 0 )
					nPageCount = nRowCount / nPageSize;
				else
					nPageCount = nRowCount / nPageSize + 1;
				if (nPageCount <= this.dgdCustomer.CurrentPageIndex || this.dgdCustomer.CurrentPageIndex < 0 )
					this.dgdCustomer.CurrentPageIndex = 0;
				// The selected row resets to 0 when nothing is selected or the index is past the
				// total row count.
				if (this.dgdCustomer.SelectedIndex == -1 || this.dgdCustomer.SelectedIndex >= nRowCount)
					this.dgdCustomer.SelectedIndex = 0;
			}		
			else
			{
				// With no results, the grid shows a single placeholder row with customer ID 0 and
				// paging turned off, so confirming it adds no buyer.
				dtCustomersDetails.Clear();
				DataRow drEmptyCustomer = dtCustomersDetails.NewRow();
				drEmptyCustomer["nCustomerID"] = "0";
				drEmptyCustomer["sName"] = "没有客户资料";
				drEmptyCustomer["sMobile"] = "";
				drEmptyCustomer["sIDCard"] = "";				
				dtCustomersDetails.Rows.InsertAt(drEmptyCustomer, 0);
				this.dgdCustomer.AllowPaging = false;
				this.dgdCustomer.SelectedIndex = 0;
			}
			this.dgdCustomer.DataSource = dtCustomersDetails;
			this.dgdCustomer.DataBind();
		}

		/// <summary>
		/// Lists the project's payment templates for product type 1 (template name as text,
		/// template ID as value). With no template the user is warned, the payment list stays empty
		/// and the currency list is left as it was; Page_Load checks the item count before using
		/// it.
		/// </summary>
		private void GetPaymentTypeAndCurrency()
		{
			int nProjectID = this.nGetProjectID();
			int nCompanyID = this.nGetCompanyID();

			string[] sQueryContent = {"*"};
			string[] sParamName = { "nProjectID","nProductType" };
			string[] sParamValue = { " = " + nProjectID.ToString(),
									  " = 1 " };
			CALDETEC.DataAccess.PaymentTemplateDB rPaymentTemplateDB = new PaymentTemplateDB();
			CALDETEC.Common.Data.PaymentTemplateDetail[] rPaymentTemplateDetail;
			rPaymentTemplateDetail = rPaymentTemplateDB.GetPaymentTemplateInfo(sQueryContent, sParamName, sParamValue);

			this.ddlPaymentMethod.Items.Clear();
			if ( rPaymentTemplateDetail == null)
			{
				Response.Write("<script language = 'javascript'>alert('无有效的付款方案，不可认购房间！');</script>");
			}
			else
			{
				int i = 0;
				while ( i < rPaymentTemplateDetail.Length )
				{
					this.ddlPaymentMethod.Items.Add(new ListItem(rPaymentTemplateDetail[i].sTemplateName,
						rPaymentTemplateDetail[i].nTemplateID.ToString()));
					i++;
				}
				CALDETEC.DataAccess.CurrencySystemsDB  rCurrencySysDB = new CurrencySystemsDB();
				CALDETEC.Common.Data.CurrencySystemsDetail[] rCurrencySysDetail;
				// Currency systems are loaded for the user's company only.
				rCurrencySysDetail = rCurrencySysDB.GetCurrencySystemsInfo("*", "nCompanyID", "=" + nCompanyID.ToString());

				// Preselects the company's local currency; if several entries share that code the
				// last one wins, and index 0 is kept when none match.
				int nSel = 0;
				this.ddlCurrencySystem.Items.Clear();
				string LocalCurrencyCode = rCurrencySysDB.sGetLocalCurrencyCode(nGetCompanyID());
				for (int j=0; j<rCurrencySysDetail.Length; j++)
				{
					this.ddlCurrencySystem.Items.Add(new ListItem(rCurrencySysDetail[j].sCurrencySystemCode,rCurrencySysDetail[j].sCurrencySystemCode));
					if (LocalCurrencyCode == rCurrencySysDetail[j].sCurrencySystemCode)
						nSel = j;
				}
				this.ddlCurrencySystem.SelectedIndex = nSel;
			}
		}

		/// <summary>
		/// 添加公司付款方式
		/// </summary>
		/// <param name="nTemplateID"></param>
		private void DisplayPaymentTypeData(int nTemplateID)
		{
			// Recomputes discount, sale area, unit price and total for the chosen template, then
			// hands the total to GetMortgageMony. It reads the house labels filled by
			// DisplayHouseData and the first buyer in dgdH2C, so both must already be loaded.
			CALDETEC.Common.Data.PaymentTemplateDetail rPaymentTemplateDetail;
			rPaymentTemplateDetail = new PaymentTemplateDB().GetPaymentTemplateInfo(nTemplateID);

			decimal dlDiscount = new decimal(0);
			// The lowest discount and the template's mortgage ratio are applied only once a buyer
			// is in the grid; the lookup uses the first buyer's ID, and a ratio of 0.7 is shown as
			// "70.00".
			if (this.dgdH2C.Items.Count > 0)
			{
				dlDiscount = new SaleDiscountDB().dlGetLowestSaleDiscount(int.Parse(this.txtHouseID.Text), 
					int.Parse(this.dgdH2C.Items[0].Cells[0].Text), nTemplateID);

				this.txtMortgagePercent.Text = (rPaymentTemplateDetail.dlBankTakeRatio*100).ToString("n2");
			}
			this.txtTemplateTypeID.Text = rPaymentTemplateDetail.nTemplateTypeID.ToString();
			// Template type 1 (full payment) disables the mortgage inputs and relabels the second
			// amount as the balance; every other type enables them and shows the mortgage detail
			// button.
			if (rPaymentTemplateDetail.nTemplateTypeID == 1)	//全款
			{
				this.txtMortgagePercent.Enabled = false;
				this.txtMortgage.Enabled = false;
				this.lblMortgage.Text = "余款";
				this.ibtMortagageDetail.Visible = false;
			}
			else
			{
				this.txtMortgagePercent.Enabled = true;
				this.txtMortgage.Enabled = true;
				this.lblMortgage.Text = "按揭款";
				this.ibtMortagageDetail.Visible = true;
			}

			TraceDebug.nWriteLog(1,"销售指引（页面层）","Contractscribe/DisplayPaymentTypeData() ","dlDiscount = " + dlDiscount.ToString());
			// A lowest discount of 0 means none was found and is treated as 1, that is, no
			// discount.
			if (dlDiscount == 0)
				rPaymentTemplateDetail.dlDiscount = 1;
			else
				rPaymentTemplateDetail.dlDiscount = dlDiscount;
			TraceDebug.nWriteLog(1,"销售指引（页面层）","Contractscribe/DisplayPaymentTypeData() ","rPaymentTemplateDetail.dlDiscount = " + rPaymentTemplateDetail.dlDiscount.ToString());

			// The discount is converted to a percentage by its size: above 10 it is taken as a
			// percent (95 gives 95.00), between 1 and 10 it is multiplied by 10 (9.5 gives 95.00),
			// and up to 1 it is multiplied by 100 (0.95 gives 95.00, 1 gives 100.00).
			if (rPaymentTemplateDetail.dlDiscount > 0)
				if (rPaymentTemplateDetail.dlDiscount > 10)
					this.txtDiscount.Text = rPaymentTemplateDetail.dlDiscount.ToString("n2");
				else if (rPaymentTemplateDetail.dlDiscount > 1)
					this.txtDiscount.Text = (rPaymentTemplateDetail.dlDiscount * 10).ToString("n2");
				else if (rPaymentTemplateDetail.dlDiscount > 0)
					this.txtDiscount.Text = (rPaymentTemplateDetail.dlDiscount * 100).ToString("n2");
			TraceDebug.nWriteLog(1,"销售指引（页面层）","Contractscribe/DisplayPaymentTypeData() ","txtDiscount.Text = " + this.txtDiscount.Text);

			
			// Converts the listed unit price from the company's local currency into the selected
			// currency: 10000 at a factor of 0.5 gives 5000.
			string sLocalCurrency = new CurrencySystemsDB().sGetLocalCurrencyCode(this.nGetCompanyID());
			decimal nTransFactor = new CurrencySystemsDB().dlExchangeRateTransfer(sLocalCurrency,this.ddlCurrencySystem.SelectedItem.Value,this.nGetCompanyID());
			decimal amount = decimal.Parse(this.txtUnitPrice.Text)*nTransFactor;
			// Area type 1 uses the finished building area when it is positive, otherwise the
			// planned one; type 2 does the same with the usable area; type 3 is an agreed area
			// typed by the user, defaulting to 0.
			if (this.ddlSaleAreaType.SelectedItem.Value == "1")
			{
				this.lblSaleArea.Text = "销售面积";
				if (decimal.Parse(this.txtFBuildArea.Text) > 0)
					this.txtSaleArea.Text = this.txtFBuildArea.Text;
				else
					this.txtSaleArea.Text = this.txtBuildArea.Text;
				this.txtSaleArea.Enabled = false;
			}
			else if (this.ddlSaleAreaType.SelectedItem.Value == "2")
			{
				this.lblSaleArea.Text = "套内面积";
				if (decimal.Parse(this.txtFUseArea.Text) > 0)
					this.txtSaleArea.Text = this.txtFUseArea.Text;
				else
					this.txtSaleArea.Text = this.txtUseArea.Text;
				this.txtSaleArea.Enabled = false;
			}
			else if (this.ddlSaleAreaType.SelectedItem.Value == "3")
			{
				this.lblSaleArea.Text = "协议面积";
				if (this.txtSaleArea.Text.Trim() == "")
					this.txtSaleArea.Text = "0";
				this.txtSaleArea.Enabled = true;
			}
			// The unit price is the converted price times the discount percentage: 5000 at 95
			// gives 4750, and an area of 100 gives a total of 475000.
			decimal area = decimal.Parse(this.txtSaleArea.Text);
			decimal unitprice = amount*decimal.Parse(this.txtDiscount.Text)/100;
			decimal totalprice = area * unitprice;

			int nHouseID = int.Parse(this.txtHouseID.Text);
			HousesDetail rHouseDetail = new HousesDB().GetHousesInfo(nHouseID);
			if ( rHouseDetail != null )
			{
				int nProjectID = rHouseDetail.nProjectID;
				CALDETEC.Common.Data.RealtyProjectsDetail rRealtyProjectsDetail = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
				// The project's rounding digits are made non-negative (-2 becomes 2) before they
				// and the rounding type IDs are passed to ChangeRoundType for the unit price and
				// the total.
				int nDigit = rRealtyProjectsDetail.nRoundDigit;
				if (rRealtyProjectsDetail.nRoundDigit <= 0)
					nDigit = rRealtyProjectsDetail.nRoundDigit * -1;
				int nUnitRoundDigit = rRealtyProjectsDetail.nUnitRoundDigit;
				if (rRealtyProjectsDetail.nUnitRoundDigit <= 0)
					nUnitRoundDigit = rRealtyProjectsDetail.nUnitRoundDigit * -1;
				int nUnitRoundTypeID = rRealtyProjectsDetail.nUnitRoundTypeID;

				this.txtSaleUnitPrice.Text = new CheckData().ChangeRoundType(unitprice,nUnitRoundTypeID,nUnitRoundDigit).ToString();
				this.txtSaleTotalPrices.Text = new CheckData().ChangeRoundType(totalprice,rRealtyProjectsDetail.nRoundTypeID,nDigit).ToString();

				// The copy keeps the rounded total before the preferential amount; the shown total
				// subtracts it, so 475000 with 5000 off shows 470000.
				this.txtSaleTotalPriceCopy.Text = this.txtSaleTotalPrices.Text;
				decimal dis = decimal.Parse(this.txtSaleTotalPriceCopy.Text) - decimal.Parse(this.txtPreferentialPrice.Text);
				this.txtSaleTotalPrices.Text = dis.ToString();
			}
			// Recomputes the mortgage and first payment from the new total.
			GetMortgageMony();
		}

		/// <summary>
		/// 客户列表
		/// </summary>
		/// <param name="nCustomerID"></param>
		private void DisplaySelectCustomerName(int nCustomerID)
		{
			// Rebuilds the buyer grid from its own cells, adding the given customer from the
			// database when the ID is positive; 0 just rebinds. Afterwards the first row, not the
			// one just added, is selected and loaded into the form.
			DataTable dt = new DataTable();
			DataRow dr = null;
			CustomersDetail rCustomersDetail = null;

			dt.Columns.Add(new DataColumn("nCustomerID", typeof(int)));
			dt.Columns.Add(new DataColumn("sName", typeof(string)));
			dt.Columns.Add(new DataColumn("sFirstTelephone", typeof(string)));
			dt.Columns.Add(new DataColumn("sRegisteredAddress", typeof(string)));
			dt.Columns.Add(new DataColumn("nOperatorID", typeof(int)));

			for ( int i = 0; i < this.dgdH2C.Items.Count; i++ )
			{
				dr = dt.NewRow();
				// Cell 2 is not copied; the table keeps only the five columns read from positions
				// 0, 1, 3, 4 and 5.
				dr["nCustomerID"] = this.dgdH2C.Items[i].Cells[0].Text;
				dr["sName"] = this.dgdH2C.Items[i].Cells[1].Text;
				dr["sFirstTelephone"] = this.dgdH2C.Items[i].Cells[3].Text;
				dr["sRegisteredAddress"] = this.dgdH2C.Items[i].Cells[4].Text;
				dr["nOperatorID"] = this.dgdH2C.Items[i].Cells[5].Text;
				dt.Rows.InsertAt(dr, i);
			}

			if (nCustomerID > 0)
			{
				rCustomersDetail = new CustomersDB().GetCustomersInfo(nCustomerID);
				dr = dt.NewRow();
				dr["nCustomerID"] = nCustomerID.ToString();
				dr["sName"] = rCustomersDetail.sName;
				dr["sFirstTelephone"] = rCustomersDetail.sFirstTelephone;
				dr["sRegisteredAddress"] = rCustomersDetail.sRegisteredAddress;
				dr["nOperatorID"] = rCustomersDetail.nOperatorID;
				// The new buyer is appended after the existing rows, so the order shown stays the
				// order in which buyers were added.
				dt.Rows.InsertAt(dr, dt.Rows.Count);
			}
			this.dgdH2C.DataSource = dt;
			this.dgdH2C.DataBind();

			if ( this.dgdH2C.Items.Count > 0 )
			{
				this.dgdH2C.SelectedIndex = 0;
				this.GetCustomerInfo(int.Parse(this.dgdH2C.SelectedItem.Cells[0].Text));
			}
		}

		/// <summary>
		/// 移除选择的客户数据（没有保存到DB）
		/// </summary>
		/// <param name="Index"></param>
		private void RemoveSelectCustomerName(int Index)
		{
			// Rebuilds the grid without the row at Index; nothing is removed from the database.
			DataTable dt = new DataTable();
			DataRow dr = null;

			dt.Columns.Add(new DataColumn("nCustomerID", typeof(int)));
			dt.Columns.Add(new DataColumn("sName", typeof(string)));
			dt.Columns.Add(new DataColumn("sFirstTelephone", typeof(string)));
			dt.Columns.Add(new DataColumn("sRegisteredAddress", typeof(string)));
			dt.Columns.Add(new DataColumn("nOperatorID", typeof(int)));

			for ( int i = 0; i < this.dgdH2C.Items.Count; i++ )
				if ( i != Index )
				{
					dr = dt.NewRow();
					dr["nCustomerID"] = this.dgdH2C.Items[i].Cells[0].Text;
					dr["sName"] = this.dgdH2C.Items[i].Cells[1].Text;
					dr["sFirstTelephone"] = this.dgdH2C.Items[i].Cells[3].Text;
					dr["sRegisteredAddress"] = this.dgdH2C.Items[i].Cells[4].Text;
					dr["nOperatorID"] = this.dgdH2C.Items[i].Cells[5].Text;
					// Skipping a row leaves later positions past the end, and
					// DataRowCollection.InsertAt appends in that case, so the remaining rows keep
					// their order.
					dt.Rows.InsertAt(dr, i);
				}
			this.dgdH2C.DataSource = dt;
			this.dgdH2C.DataBind();

			if ( this.dgdH2C.Items.Count > 0 )
			{
				this.dgdH2C.SelectedIndex = 0;
				int nCustomerID = 0;
				nCustomerID = int.Parse(this.dgdH2C.SelectedItem.Cells[0].Text);
				// The first remaining buyer is loaded into the form, and with no buyers left
				// GetCustomerInfo(0) blanks it and unlocks the customer type.
				this.GetCustomerInfo(nCustomerID);
			}
			else
				this.GetCustomerInfo(0);
		}


		/// <summary>
		///选择客户
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSelectCustomer_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Opens the search panel in update mode and lists every customer, since an empty
			// search text matches all names.
			this.txtEditType.Text = "1";
			this.DisplayCustomerNameList("");
			this.pnlCustomer.Visible = true;
			this.pnlContractData.Visible = false;
			this.pnlCustomer.Style.Add("Top","0");
			this.dgdCustomer.Visible = true;
			this.pnlCustomerData.Visible = false;
			this.txtScript.Text = "";
		}

		/// <summary>
		/// 取消查找客户
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtCancelSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Closes the search without adding anyone and returns to the customer step.
			this.pnlCustomer.Visible = false;
			this.pnlCustomerData.Visible = true;
			this.step(1);
		}

		/// <summary>
		/// 移除客户
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtRemoveCustomer_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Acts only when a row is selected, because the selected index decides which row is
			// dropped.
			if ( this.dgdH2C.Items.Count > 0 && this.dgdH2C.SelectedItem != null)		
				RemoveSelectCustomerName(this.dgdH2C.SelectedIndex);
		}

		/// <summary>
		/// 客户改变(显示客户信息)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgdH2C_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Loads the clicked buyer into the form and switches to update mode, so saving writes
			// to that customer.
			int nCustomerID = 0;
			nCustomerID = int.Parse(this.dgdH2C.SelectedItem.Cells[0].Text);
			this.GetCustomerInfo(nCustomerID);
			this.txtEditType.Text = "1";
			this.ibtSaveCustomerData.Visible = true;
		}

		/// <summary>
		/// 新客户
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtNewCustomer_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Switches to insert mode and rebinds the grid unchanged, which reloads the first
			// buyer into the form; the form is cleared afterwards so the new customer starts
			// blank, and this order must be kept.
			this.txtEditType.Text = "0";
			
			this.DisplaySelectCustomerName(0);
			this.vCleanCustomerInfo();	//客户清空
			//设置客户类型
			this.ddlOperator.Enabled = true;
			this.ddlUsers.Enabled = true;
			this.ddlCustomerType.Enabled = true;
		}

		/// <summary>
		/// 显示当前销售合同信息
		/// </summary>
		/// <param name="nContractID">合同ID</param>
		private void DisplayData(int nContractID)
		{
			//显示当前合同对应客户CID等。
			string[]  sQueryContent = {"*"};
			// Loads every house-customer link for the contract, with no activity filter, unlike
			// vDisplayContractCustomerInfo. Contract ID 0 skips the lookup and binds an empty
			// grid.
			string[]  sParamName = {"nContractID"};
			string[]  sParamValue = {"=" + nContractID.ToString()};

			DataTable dt = new DataTable();
			DataRow dr = null;
			CustomersDetail rCustomersDetail = null;
			dt.Columns.Add(new DataColumn("nCustomerID", typeof(int)));
			dt.Columns.Add(new DataColumn("sName", typeof(string)));
			dt.Columns.Add(new DataColumn("sFirstTelephone", typeof(string)));
			dt.Columns.Add(new DataColumn("sRegisteredAddress", typeof(string)));
			dt.Columns.Add(new DataColumn("nOperatorID", typeof(int)));
            
			if ( nContractID != 0)
			{
				House2CustomerDetail[]  rHouse2CustomerDetail = null;
				rHouse2CustomerDetail = new House2CustomerDB().GetHouse2CustomerInfo(sQueryContent,sParamName,sParamValue);
			
				// With no links, the method logs and returns before binding the grid or loading
				// any contract fields.
				if (rHouse2CustomerDetail==null ) 
				{
					TraceDebug.nWriteLog(0, "认购房间(查询H2C 资料不存在)", "DisplayH2C" , "sQueryContent=" + sQueryContent + ", sParamName=" + sParamName + ", sParamValue=" + sParamValue);
					return;
				}
			
				for (int i = 0; i<rHouse2CustomerDetail.Length;i++)
				{
					dr = dt.NewRow();           
					dr["nCustomerID"] = rHouse2CustomerDetail[i].nCustomerID;

					rCustomersDetail = new CustomersDB().GetCustomersInfo(rHouse2CustomerDetail[i].nCustomerID);

					dr["sName"] = rCustomersDetail.sName;
					dr["sFirstTelephone"] = rCustomersDetail.sFirstTelephone;
					dr["sRegisteredAddress"] = rCustomersDetail.sRegisteredAddress;
					dr["nOperatorID"] = rCustomersDetail.nOperatorID;
					dt.Rows.InsertAt(dr,i);
				}


				ContractsDetail cd = new ContractsDB().GetContractsInfo(int.Parse( this.txtContractID.Text));
				// The contract stores the discount as a fraction, so 0.95 is shown as 95.
				this.txtDiscount.Text = (cd.dlDiscount*100).ToString();

				int nHouseID = int.Parse(this.txtHouseID.Text);
				HousesDetail rHouseDetail = new HousesDB().GetHousesInfo(nHouseID);

				if( rHouseDetail != null )
				{
					int nProjectID = rHouseDetail.nProjectID;

					RealtyProjectsDetail rRealtyProjectsDetail = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);

					int nDigit = rRealtyProjectsDetail.nRoundDigit;

					if (rRealtyProjectsDetail.nRoundDigit <= 0)
						nDigit = rRealtyProjectsDetail.nRoundDigit*-1;

					// The stored total is rounded with the project's rule and also copied into
					// txtSaleTotalPriceCopy, so later preferential edits start from it.
					decimal dSaleTotalPrices = new CheckData().ChangeRoundType(cd.dlSaleTotalPrices,rRealtyProjectsDetail.nRoundTypeID,nDigit);
					this.txtSaleTotalPrices.Text = dSaleTotalPrices.ToString();
					this.txtSaleTotalPriceCopy.Text = this.txtSaleTotalPrices.Text;
				}

				this.txtSaleUnitPrice.Text = cd.dlSaleUnitPrice.ToString();
				this.txtSalesTime.Text = cd.dtSalesTime.ToString("d");
				// Selects the payment template saved on the contract; if that template is no
				// longer listed, the current selection stays.
				for (int k=0; k<this.ddlPaymentMethod.Items.Count; k++)
					if (int.Parse(this.ddlPaymentMethod.Items[k].Value) == cd.nPaymentTemplateID)
					{
						this.ddlPaymentMethod.SelectedIndex = k;
						break;
					}

				for (int k=0; k<this.ddlCurrencySystem.Items.Count; k++)
					if (this.ddlCurrencySystem.Items[k].Value == cd.sCurrencySystemCode)
					{
						this.ddlCurrencySystem.SelectedIndex = k;
						break;
					}
				// Refreshes the salesperson list now that the grid's buyers are known.
				SetUsersList();
			}

			this.dgdH2C.DataSource = dt;
			this.dgdH2C.DataBind();
			// Loads the first buyer into the form, since the edit panel always shows one customer.
			if (this.dgdH2C.Items.Count > 0)
				this.GetCustomerInfo(int.Parse(this.dgdH2C.Items[0].Cells[0].Text));
		}

		/// <summary>
		/// 保存合同及客户信息
		/// </summary>
		/// <returns></returns>
		private int SaveContractAndH2C()
		{
			// Saves a new contract from the form and links every buyer in dgdH2C to it, returning
			// the new contract ID or the negative code of the step that failed. Order: buyer names
			// are joined, any earlier contract's process is rolled back, the contract is inserted,
			// then each buyer's link rows are inserted, and finally the payment process template
			// is generated.
			int nContractID = 0;
			string sCustomerName = "";

			//得到H2C中所有CustomerID -------------------------------------------
			if (this.dgdH2C.Items.Count > 0)
				sCustomerName = this.dgdH2C.Items[0].Cells[1].Text.ToString();	//合同中客户集合名称初始化

			// Buyer names are joined with commas in grid order: A, B and C give "A,B,C".
			for (int i = 1; i<this.dgdH2C.Items.Count;i++)
			{
				sCustomerName += "," + this.dgdH2C.Items[i].Cells[1].Text;
			}

			//认购房间之前如果有以前认购的合同，回退旧合同的进程
			if (int.Parse(txtContractID.Text) != 0)
			{
				// Runs before the new contract is inserted, on the contract ID the page was opened
				// with.
				int i = new ProcessDB().nBackProcess(int.Parse(txtContractID.Text),1);
			}

			CALDETEC.Common.Data.OperatorDetail rOperatorDetail = this.rOperatorDetail;

			ContractsDetail rContractsDetail = new ContractsDetail();				//销售合同对象

			rContractsDetail.dlBuildArea = decimal.Parse(this.txtBuildArea.Text);	//建筑面积

			// The percentage typed on the page goes back to a fraction: 95 is stored as 0.95.
			rContractsDetail.dlDiscount = decimal.Parse(this.txtDiscount.Text) / 100;	//折扣

			rContractsDetail.dlGardenArea = decimal.Parse(this.txtGardenArea.Text);		//花园面积（庭院面积）
			rContractsDetail.dlHouseAmount = decimal.Parse(this.txtSaleTotalPrices.Text);

			rContractsDetail.dlPublicArea = decimal.Parse(this.txtPublicArea.Text);

			rContractsDetail.dlSaleTotalPrices = decimal.Parse(this.txtSaleTotalPrices.Text);
			rContractsDetail.dlSaleUnitPrice = decimal.Parse(this.txtSaleUnitPrice.Text);
			rContractsDetail.dlBargainArea = decimal.Parse(this.txtSaleArea.Text);
			rContractsDetail.nAreaType = int.Parse(this.ddlSaleAreaType.SelectedItem.Value);

			// With a mortgage ratio the first-payment share is its complement (0.7 gives 30);
			// without one it is the first payment over the total, truncated by the cast, so 100000
			// of 470000 gives 21.
			rContractsDetail.dlTakeRatio = decimal.Parse(this.txtMortgagePercent.Text) /100;
			if (rContractsDetail.dlTakeRatio > 0)
				rContractsDetail.nFirstPayRatio = (int )((1 - rContractsDetail.dlTakeRatio ) *100);
			else
				rContractsDetail.nFirstPayRatio = (int)(decimal.Parse(this.txtFirstPay.Text) * 100 / rContractsDetail.dlHouseAmount);

			rContractsDetail.dlFirstMoney = decimal.Parse(this.txtFirstPay.Text);

			rContractsDetail.dlTotalPrices = decimal.Parse(this.txtSaleTotalPrices.Text);
			rContractsDetail.dlUnitPrice = decimal.Parse(this.txtUnitPrice.Text);				//起售价格
			rContractsDetail.dlUseArea = decimal.Parse(this.txtUseArea.Text);					//房屋套内面积
			// Both the contract time and the sales time come from the single sales date box.
			rContractsDetail.dtContractTime = DateTime.Parse(this.txtSalesTime.Text);
			rContractsDetail.dtSalesTime = DateTime.Parse(this.txtSalesTime.Text);				//销售时间
			rContractsDetail.nActivityStatus = 0;
			rContractsDetail.nHouseID = int.Parse(this.txtHouseID.Text);						//房屋ID																																   
			rContractsDetail.sHouseName = new HousesDB().sGetHouseName(rContractsDetail.nHouseID);	//房屋名称

			rContractsDetail.nPaymentTemplateID = int.Parse(this.ddlPaymentMethod.SelectedItem.Value);	//付款方式对应ID
			rContractsDetail.nProjectID = this.nGetProjectID();								//项目ID															     
			rContractsDetail.nUserID = this.nGetUserID();												//用户ID															     
			rContractsDetail.sCurrencySystemCode = this.ddlCurrencySystem.SelectedItem.Value; 					//货币体系																		   
			rContractsDetail.sHouseType = this.txtHouseType.Text;								//房屋类型																	   
			rContractsDetail.sPaymentMethod = this.ddlPaymentMethod.SelectedItem.Text;			//付款方式名称												   
			rContractsDetail.dlPreferentialPrice = decimal.Parse(this.txtPreferentialPrice.Text);			//本次优惠金额

			// The user ID set from the logged-in user above is replaced here by the salesperson
			// chosen in ddlUsers.
			rContractsDetail.nUserID = int.Parse(this.ddlUsers.SelectedItem.Value);
			rContractsDetail.sCustomerName = sCustomerName;


			//生成指定合同ID，插入H2C表信息----------------------------------------

			
			nContractID = new ContractsMng().nInsertContracts(rContractsDetail, rOperatorDetail);

			// A negative result from the contract insert is logged and returned, and no buyer
			// links are written.
			if (nContractID < 0 )
			{
				TraceDebug.nWriteLog(0, "认购房间(新增合同出错)", "SaveContractAndH2C", "返回值=" + nContractID );
				return  nContractID;
			}
			

			CALDETEC.Common.Data.House2CustomerDetail rH2CDetail = null;
			CALDETEC.Common.Data.ContractCustomerExtendsDetail rContractCustomerExtendsDetail = null;
			
			int nValue = 0;
			//对DataGrid内的客户分别进行处理
			for (int nIndex = 0; nIndex<this.dgdH2C.Items.Count; nIndex++)
			{
				//生成当前销售合同对应的H2C
				rH2CDetail = new House2CustomerDetail();
				// Each buyer gets an active house-customer link carrying the new contract ID, the
				// house and the project.
				rH2CDetail.dtCreateTime = DateTime.Today;
				rH2CDetail.dtUpdateTime = DateTime.Today;
				rH2CDetail.nActivityStatus = 1;
				rH2CDetail.nContractID = nContractID;
				rH2CDetail.nCustomerID = int.Parse(this.dgdH2C.Items[nIndex].Cells[0].Text.ToString());
				rH2CDetail.nHouseID = int.Parse(this.txtHouseID.Text);
				rH2CDetail.nProjectID = this.nGetProjectID();
				nValue = new House2CustomerMng().nInsertHouse2Customer(rH2CDetail, rOperatorDetail);

				if (nValue < 0)
				{
					TraceDebug.nWriteLog(0, "认购房间(新增H2C出错)", "House2CustomerMng().nInsertHouse2Customer", "返回值=" + nValue );
					return  nValue;
				}

				//生成当前销售合同对应客户
				rContractCustomerExtendsDetail = new ContractCustomerExtendsDetail();
				rContractCustomerExtendsDetail.nContractID = nContractID;
				rContractCustomerExtendsDetail.nCustomerID = int.Parse(this.dgdH2C.Items[nIndex].Cells[0].Text.ToString());

				nValue = new  ContractCustomerExtendsDB().nInsertContractCustomerExtends(rContractCustomerExtendsDetail);
				if (nValue < 0)
				{
					TraceDebug.nWriteLog(0,"认购房间(新增合同对客户表记录出错)","nInsertContractCustomerExtends",
						"返回值="+nValue);
					return  nValue;
				}
			}
			// Process generation starts from the full shown total with nothing paid, the
			// contract's template and currency, today's date and the mortgage percentage as a
			// fraction.
			ProcessAmountDetail rPAD = new ProcessAmountDetail();
			rPAD.dlHavePaidMoney = 0;
			rPAD.dlPayMoney = decimal.Parse(this.txtSaleTotalPrices.Text);
			rPAD.nPaymentTemplateID = rContractsDetail.nPaymentTemplateID;
			rPAD.sCurrencySystem = rContractsDetail.sCurrencySystemCode;
			decimal dlTakeRatio = decimal.Parse(this.txtMortgagePercent.Text)/100;
			decimal dlMortgage = new ProcessMng().nCreateProcessTemplate(rPAD,nContractID,DateTime.Today,dlTakeRatio);

			return nContractID;
		}

		/// <summary>
		/// 点击认购须知 触发事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtOK_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The process step is reachable only with at least one buyer; step 5 also rebinds the
			// process grid from the XML file.
			if (this.dgdH2C.Items.Count == 0)
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
			else
			{
				this.step(5);
			}
		}
		/// <summary>
		/// //销售折扣改变时事件
		/// </summary>
		private void vDiscountChanged()
		{
			// A non-numeric discount is reset to 100. With auto-calculation on and a positive
			// discount, nCalculateTxTValue in mode 3 recomputes the linked price boxes, the
			// preferential amount is subtracted again, and the mortgage split is always refreshed.
			decimal Discount;
			try
			{
				Discount = decimal.Parse(this.txtDiscount.Text);
			}
			catch 
			{
				this.txtDiscount.Text="100";
				Discount=100;
			}
			if ( this.ckbCacl.Checked && Discount > 0)
			{
				int nReturn = new CheckData().nCalculateTxTValue(this.txtSaleUnitPrice, this.txtSaleTotalPrices, this.txtDiscount, this.txtSaleArea, this.ddlCurrencySystem.SelectedItem.Value, decimal.Parse(this.txtTotalPrices.Text), 3, nGetCompanyID(), nGetProjectID());
					this.txtSaleTotalPriceCopy.Text = this.txtSaleTotalPrices.Text;
					decimal dis = decimal.Parse(this.txtSaleTotalPriceCopy.Text) - decimal.Parse(this.txtPreferentialPrice.Text);
					this.txtSaleTotalPrices.Text = dis.ToString();
			}
			GetMortgageMony();
		}

		/// <summary>
		/// 销售折扣改变时事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtDiscount_TextChanged(object sender, System.EventArgs e)
		{
			this.vDiscountChanged();
		}

		/// <summary>
		/// 销售单价改变时触发事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtSaleUnitPrice_TextChanged(object sender, System.EventArgs e)
		{
			
			// Same flow as the discount change, but nCalculateTxTValue runs in mode 2 for a unit
			// price edit.
			if ( this.ckbCacl.Checked)
			{
				int nReturn = new CheckData().nCalculateTxTValue(this.txtSaleUnitPrice, this.txtSaleTotalPrices, this.txtDiscount, this.txtSaleArea, this.ddlCurrencySystem.SelectedItem.Value, decimal.Parse(this.txtTotalPrices.Text), 2, nGetCompanyID(), nGetProjectID());
					this.txtSaleTotalPriceCopy.Text = this.txtSaleTotalPrices.Text;
					decimal dis = decimal.Parse(this.txtSaleTotalPriceCopy.Text) - decimal.Parse(this.txtPreferentialPrice.Text);
					this.txtSaleTotalPrices.Text = dis.ToString();
			}
			GetMortgageMony();
		}

		/// <summary>
		/// 销售总价改变时触发事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtSaleTotalPrices_TextChanged(object sender, System.EventArgs e)
		{
			if ( this.ckbCacl.Checked)
			{
				// A typed total is absorbed into the preferential amount: the drop from the stored
				// copy is added to it, and the copy then takes the typed total.
				decimal dis = decimal.Parse(this.txtSaleTotalPriceCopy.Text) - decimal.Parse(this.txtSaleTotalPrices.Text);
				decimal dis1 = dis + decimal.Parse(this.txtPreferentialPrice.Text);
				this.txtPreferentialPrice.Text = dis1.ToString();
				this.txtSaleTotalPriceCopy.Text = this.txtSaleTotalPrices.Text;
			}
			GetMortgageMony();
		}

		/// <summary>
		/// 用户更改付款方式时触发事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlPaymentMethod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Recomputes all template-driven fields for the newly chosen payment method, then
			// refreshes the mortgage split.
			if (this.ddlPaymentMethod.Items.Count > 0)
				DisplayPaymentTypeData(int.Parse(this.ddlPaymentMethod.SelectedItem.Value));
			GetMortgageMony();
		}

		/// <summary>
		/// 退出时触发事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Releases the lock on this house (product type 1) and returns to the house page
			// through the wait page.
			ProductLockDetail rPLD = new ProductLockDetail();
			rPLD.nLockStatus = 1;
			rPLD.nLockUserID = this.nUserID;
			rPLD.nProductID = int.Parse(this.txtHouseID.Text);
			rPLD.nProductType = 1;
			rPLD.sLockReason = "签定认购须知";
			int ret = new ProcessMng().nUnLockProduct(rPLD);
			Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID=" + this.txtHouseID.Text );
		}

		/// <summary>
		/// 保存客户信息相应的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSaveCustomerData_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// In insert mode the returned ID is appended to the grid; a result of 0 or -1 adds
			// nothing, because DisplaySelectCustomerName only appends positive IDs.
			if (int.Parse(this.txtEditType.Text) == 0)
			{
				int nValue;
				nValue = this.SaveCustomerData(0);	
				this.DisplaySelectCustomerName(nValue);
			}
			else
			{
				// In update mode the selected buyer is saved and the grid is rebound unchanged,
				// which reloads the first buyer into the form.
				this.SaveCustomerData(int.Parse(this.dgdH2C.SelectedItem.Cells[0].Text));
				this.DisplaySelectCustomerName(0);
			}
		}

		private void lbtCustomer_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// 显示房屋
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Toggles the house panel; tan-08 is the icon for an open panel and tan-07 for a
			// closed one, the same pair step uses.
			this.pnlHouseData.Visible = !this.pnlHouseData.Visible;
			if (this.pnlHouseData.Visible)	
				this.ibtHouseOpen.ImageUrl = "../../Images/tan-08.gif";
			else 
				this.ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
		}

		/// <summary>
		/// 显示客户
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtCustomerOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The buyer grid follows the customer panel's visibility, because it is a separate
			// control.
			this.pnlCustomerData.Visible = !this.pnlCustomerData.Visible;
			this.dgdH2C.Visible = this.pnlCustomerData.Visible;
			if (this.pnlCustomerData.Visible)	
				this.ibtCustomerOpen.ImageUrl = "../../Images/tan-08.gif";
			else 
				this.ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
		}

		/// <summary>
		/// 合同开关
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Toggles only the contract panel and its icon.
			this.pnlContractData.Visible = !this.pnlContractData.Visible;
			if (this.pnlContractData.Visible)	
				this.ibtContractOpen.ImageUrl = "../../Images/tan-08.gif";
			else 
				this.ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
		}

		/// <summary>
		/// 进程开关
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Imagebutton9_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Opening the process panel also rebinds its grid from the XML file, so the rows shown
			// are current.
			this.pnlProcessData.Visible = !this.pnlProcessData.Visible;
			this.dgdSaleTempProcess.Visible = this.pnlProcessData.Visible;
			if (this.pnlProcessData.Visible)	
			{
				this.Imagebutton9.ImageUrl = "../../Images/tan-08.gif";
				this.BindProcess();
			}
			else 
				this.Imagebutton9.ImageUrl = "../../Images/tan-07.gif";
		}

		/// <summary>
		/// 设置进入向导第几步
		/// </summary>
		/// <param name="stepNo">进入的步数</param>
		private void step(int stepNo)
		{
			// Shows exactly one panel by number: 0 house, 1 customer, 2 contract, 3 parking, 4
			// fitment, 5 processes, and marks its icon as open. Any other number changes no panel,
			// but the two grids are still synchronised below.
			switch( stepNo )
			{
				case 0:
					this.pnlHouseData.Visible = true;
					this.pnlCustomerData.Visible = false;
					this.pnlContractData.Visible = false;
					this.pnlParking.Visible = false;
					this.pnlFitment.Visible = false;
					this.pnlProcessData.Visible = false;
					this.ibtHouseOpen.ImageUrl = "../../Images/tan-08.gif";
					this.ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtParking.ImageUrl = "../../Images/tan-07.gif";
					this.ibtFitment.ImageUrl = "../../Images/tan-07.gif";
					this.Imagebutton9.ImageUrl = "../../Images/tan-07.gif";
					break;
				case 1:
					this.pnlHouseData.Visible = false;
					this.pnlCustomerData.Visible = true;
					this.pnlContractData.Visible = false;
					this.pnlParking.Visible = false;
					this.pnlFitment.Visible = false;
					this.pnlProcessData.Visible = false;
					this.ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtCustomerOpen.ImageUrl = "../../Images/tan-08.gif";
					this.ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtParking.ImageUrl = "../../Images/tan-07.gif";
					this.ibtFitment.ImageUrl = "../../Images/tan-07.gif";
					this.Imagebutton9.ImageUrl = "../../Images/tan-07.gif";
					break;
				case 2:
					this.pnlHouseData.Visible = false;
					this.pnlCustomerData.Visible = false;
					this.pnlContractData.Visible = true;
					this.pnlParking.Visible = false;
					this.pnlFitment.Visible = false;
					this.pnlProcessData.Visible = false;
					this.ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtContractOpen.ImageUrl = "../../Images/tan-08.gif";
					this.ibtParking.ImageUrl = "../../Images/tan-07.gif";
					this.ibtFitment.ImageUrl = "../../Images/tan-07.gif";
					this.Imagebutton9.ImageUrl = "../../Images/tan-07.gif";
					break;
				case 3:
					this.pnlHouseData.Visible = false;
					this.pnlCustomerData.Visible = false;
					this.pnlContractData.Visible = false;
					this.pnlParking.Visible = true;
					this.pnlFitment.Visible = false;
					this.pnlProcessData.Visible = false;
					this.ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtParking.ImageUrl = "../../Images/tan-08.gif";
					this.ibtFitment.ImageUrl = "../../Images/tan-07.gif";
					this.Imagebutton9.ImageUrl = "../../Images/tan-07.gif";
					break;
				case 4:
					this.pnlHouseData.Visible = false;
					this.pnlCustomerData.Visible = false;
					this.pnlContractData.Visible = false;
					this.pnlParking.Visible = false;
					this.pnlFitment.Visible = true;
					this.pnlProcessData.Visible = false;
					this.ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtParking.ImageUrl = "../../Images/tan-07.gif";
					this.ibtFitment.ImageUrl = "../../Images/tan-08.gif";
					this.Imagebutton9.ImageUrl = "../../Images/tan-07.gif";
					break;
				case 5:
					this.pnlHouseData.Visible = false;
					this.pnlCustomerData.Visible = false;
					this.pnlContractData.Visible = false;
					this.pnlParking.Visible = false;
					this.pnlFitment.Visible = false;
					this.pnlProcessData.Visible = true;
					this.ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
					this.ibtParking.ImageUrl = "../../Images/tan-07.gif";
					this.ibtFitment.ImageUrl = "../../Images/tan-07.gif";
					this.Imagebutton9.ImageUrl = "../../Images/tan-08.gif";
					//显示产生的进程
					this.BindProcess();
					break;
			}
			// The grids are separate controls, so their visibility is copied from their panels
			// after every step.
			this.dgdSaleTempProcess.Visible = this.pnlProcessData.Visible;
			this.dgdH2C.Visible = this.pnlCustomerData.Visible;
		}

		/// <summary>
		/// 决定并创建客户点击事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtCustomerNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Moving to the contract step needs at least one buyer; it refreshes the salesperson
			// list and reruns the discount calculation for the current buyers.
			if (this.dgdH2C.Items.Count == 0)
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
			else
			{
				this.SetUsersList();
				this.step(2);
				this.vDiscountChanged();
			}
		}

		/// <summary>
		///设置售予人
		/// </summary>
		private void SetUsersList()
		{
			// Joins the buyers' IDs (12 and 15 give "12,15") to find users already tied to them.
			// It then lists the project's users with system role 1, and if a tied user exists,
			// selects the first such user and locks the list.
			string sCustomerID = "";
			CALDETEC.Common.Data.UsersDetail[] rUsersDetail =  null;
			if (this.dgdH2C.Items.Count > 0)
			{
				for (int i = 0; i < this.dgdH2C.Items.Count; i++ )
					if (sCustomerID == "")
						sCustomerID += this.dgdH2C.Items[i].Cells[0].Text;
					else
						sCustomerID += "," + this.dgdH2C.Items[i].Cells[0].Text;
				rUsersDetail = new UsersDB().GetUsersByCustomerIDs(sCustomerID);
			}



			string[] sQueryContent = {"nUserID","sUserName"};
			string[] sParamName = {"nProjectID","nSystemRole"};
			string[] sParamValue = { "=" + nGetProjectID().ToString(),"=1"};
			CALDETEC.DataAccess.Role2UserDB r2u = new Role2UserDB();
			CALDETEC.Common.Data.UserAndRoleDetail[] rUAndR = r2u.rGetUserRole(sQueryContent,sParamName,sParamValue);
			DataTable dt = new DataTable();
			if (rUAndR != null && rUAndR.Length > 0)
			{
				dt = ArraryToDataTable.rConvertArraryToDataTable(rUAndR, typeof(CALDETEC.Common.Data.UserAndRoleDetail));
				this.ddlUsers.DataSource = dt;
				this.ddlUsers.DataBind();
				// Clearing the selection before setting index 0 keeps a single item selected after
				// rebinding.
				this.ddlUsers.SelectedIndex = -1;
				this.ddlUsers.SelectedIndex = 0;
			}


			if (rUsersDetail != null)
			{
				foreach (ListItem li in this.ddlUsers.Items)
				{
					int nUserID = int.Parse(li.Value.ToString());
					if (nUserID == rUsersDetail[0].nUserID)
					{
						// The old selection is cleared before the match is marked, because a
						// DropDownList cannot render with two selected items.
						this.ddlUsers.SelectedIndex = -1; 
						li.Selected = true;
						this.ddlUsers.Enabled = false;
						break;
					}
				}
			}
		}

		/// <summary>
		/// 回退到合同点击事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtContractPrior_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Goes back to the customer step.
			this.step(1);
		}

		/// <summary>
		/// 进程重新生成点击事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtPrior_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Sets the house status back to Normal before returning to the contract step.
			HousesDB house =  new HousesDB();
			house.nModifyHouseStatus(int.Parse(this.txtHouseID.Text),(int)CEnumHouseStatus.Normal);
			this.step(2);
		}

		/// <summary>
		/// 查询当前合同进程信息
		/// </summary>
		public void DisplaySaleProcess()
		{
			// Totals the contract's payment processes into distributed and undistributed amounts
			// and shows them in the process grid. Contract ID 0 or a failed contract lookup
			// returns silently, and only rows whose nSystemOperateID is not 0 are read.
			int nContractID = int.Parse(this.txtContractID.Text);

			string []sQueryContent = {"*"};
			string []sParamName = {"nContractID", "nSystemOperateID"};
			string []sParamValue = { "=" + nContractID, "<>0" };

			if (nContractID == 0)
				return;
			string rCurrencySystemCode = "";
			try
			{
				rCurrencySystemCode = new ContractsDB().GetContractsInfo(nContractID).sCurrencySystemCode;
			}
			catch
			{
				return;
			}
			SaleProcessTemplateDetail[] rSaleProcessTemplateDetails = new SaleProcessTemplateDB().GetSaleProcessTemplateInfo(sQueryContent, sParamName, sParamValue);
			
			if ( rSaleProcessTemplateDetails == null)
			{
				TraceDebug.nWriteLog(0, "认购房间(查询进程表 资料不存在)", "DisplayH2C" , "sQueryContent=" + sQueryContent + ", sParamName=" + sParamName + ", sParamValue=" + sParamValue);
			}
			else
			{
				decimal DistruMoney = 0;
				decimal UnDistruMoney = 0;
							
				// Payment types 110 and 260 are converted from each row's currency into the
				// contract's currency and added to the distributed total; item codes 410 and 420
				// are summed without conversion.
				for ( int i = 0; i < rSaleProcessTemplateDetails.Length; i++ )
				{
					//付款总额
					if ( rSaleProcessTemplateDetails[i].nPaymentType == 110 ||
						rSaleProcessTemplateDetails[i].nPaymentType == 260)
						DistruMoney += rSaleProcessTemplateDetails[i].dlMoneyToPay 
							* new CurrencySystemsDB().dlExchangeRateTransfer(rSaleProcessTemplateDetails[i].sCurrencySystemCode,rCurrencySystemCode,this.nGetCompanyID());

					//产产权证明
					if (rSaleProcessTemplateDetails[i].nPaymentTypeItem == 410 ||
						rSaleProcessTemplateDetails[i].nPaymentTypeItem == 420)
						UnDistruMoney += rSaleProcessTemplateDetails[i].dlMoneyToPay;
				}

				this.txtDistruMoney.Text = DistruMoney.ToString("n2");
				// The undistributed amount is the shown total minus the distributed one: 470000
				// minus 400000 gives 70000.00.
				this.txtUnDistruMoney.Text = (decimal.Parse(this.txtSaleTotalPrices.Text) - DistruMoney).ToString("n2");

				DataTable AuditData = ArraryToDataTable.rConvertArraryToDataTable(rSaleProcessTemplateDetails, typeof(CALDETEC.Common.Data.SaleProcessTemplateDetail));
								
				AuditData.Columns.Add(new DataColumn("sFinishTime",typeof(string)));
				AuditData.Columns.Add(new DataColumn("sFinishTimeLimit",typeof(string)));
				for ( int i = 0; i < AuditData.Rows.Count; i++ )
				{
					// Due dates are shown as short dates, and a finish time of 1900-1-1 stands for
					// not finished, so it is shown blank.
					AuditData.Rows[i]["sFinishTimeLimit"] = DateTime.Parse(AuditData.Rows[i]["dtFinishTimeLimit"].ToString()).ToString("d");

					//进程实际完成时间
					if ( DateTime.Parse(AuditData.Rows[i]["dtFinishTime"].ToString()) == DateTime.Parse("1900-1-1") )
						AuditData.Rows[i]["sFinishTime"] = "";
					else
						AuditData.Rows[i]["sFinishTime"] = DateTime.Parse(AuditData.Rows[i]["dtFinishTime"].ToString()).ToString("d");
				}

				this.dgdSaleTempProcess.DataSource = AuditData;
				this.dgdSaleTempProcess.DataBind();

				//为显示按揭与首期款信息
				if ( decimal.Parse(this.txtTemplateTypeID.Text) == (int)CEnumTemplateType.FullPaid )
				{
					this.txtFirstPay.Text = UnDistruMoney.ToString();
					decimal tmp = decimal.Parse(this.txtSaleTotalPrices.Text) - UnDistruMoney;
					this.txtMortgage.Text = tmp.ToString();
				}

				// Changes the regenerate button's image once processes exist.
				if ( this.dgdSaleTempProcess.Items.Count > 0)
					this.ibtCreateProcessAgain.ImageUrl = "../../Images/y-ind13.gif";
			}
		}

		/// <summary>
		/// 新增进程点击事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtAddProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Adding is allowed only when processes already exist; the editor gets ID 0, the
			// contract, mode 1 and the XML path, so it writes into the same per-user file.
			if (this.dgdSaleTempProcess.Items.Count == 0)
				return;
			this.pnlUCSaleTempProcessDetail.Visible = true;
			this.step(5);
			this.UCProcessDetail1.SetSaleTempProcessData(0, int.Parse(this.txtContractID.Text),1,0,this.sGetXMLPath());
		}

		/// <summary>
		/// 编辑进程数据点击事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtEditProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Editing needs a selected row; its cell-0 process ID is passed to the editor in mode
			// 2.
			if (this.dgdSaleTempProcess.SelectedItem == null)
				return;
			this.step(5);
			int nID = int.Parse(this.dgdSaleTempProcess.SelectedItem.Cells[0].Text);
			this.pnlUCSaleTempProcessDetail.Visible = true;
				UCProcessDetail1.SetSaleTempProcessData(nID, int.Parse(this.txtContractID.Text),2,0,this.sGetXMLPath());
		}

		/// <summary>
		/// 删除进程数据点击事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtDeleteProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Any failure to parse the selected row's ID is logged and reported, and nothing is
			// deleted.
			int nDelID  = -1;
			if (this.dgdSaleTempProcess.SelectedItem == null)
			{
				Response.Write("<script language = 'javascript'>alert('没有选择租赁业务流程，不能进行删除操作');</script>");
				return;
			}
			try
			{
				nDelID = int.Parse(this.dgdSaleTempProcess.SelectedItem.Cells[0].Text.ToString());
			}
			catch (System.ArgumentNullException ae)
			{
				TraceDebug.nWriteLog(1,"销售管理","SignContract/ibtDelExpense_Click()"," 读XML文件异常:" + ae.ToString());
				Response.Write("<script language = 'javascript'>alert('没有选择租赁业务流程，不能进行删除操作');</script>");
				return;
			}
			catch (System.FormatException fe)
			{
				TraceDebug.nWriteLog(1,"销售管理","SignContract/ibtDelExpense_Click()"," 读XML文件异常:" + fe.ToString());
				Response.Write("<script language = 'javascript'>alert('没有选择租赁业务流程，不能进行删除操作');</script>");
				return;
			}
			catch (System.OverflowException oe)
			{
				TraceDebug.nWriteLog(1,"销售管理","SignContract/ibtDelExpense_Click()"," 读XML文件异常:" + oe.ToString());
				Response.Write("<script language = 'javascript'>alert('没有选择租赁业务流程，不能进行删除操作');</script>");
				return;
			}

			XmlDataDocument doc = new XmlDataDocument();
			doc.Load(Server.MapPath(this.sGetXMLPath()));
			
			//删除XML节点
			XmlNode xxNode = doc.SelectSingleNode("Subscribe/HouseSaleProcesses/SaleProcesses/ProcessID[.=\"" + nDelID.ToString() + "\"]");
			// The XPath finds the ProcessID element whose text equals the ID (7 gives
			// ProcessID[.="7"]); its parent is the whole process record, which is removed from
			// HouseSaleProcesses.
			XmlNode pNode = xxNode.ParentNode;
			XmlNode rootNode = pNode.ParentNode;

			
			
			TraceDebug.nWriteLog(1, "销售管理", "RentSignContract/ibtDeleteProcess_Click()"," root节点内容:" + rootNode.OuterXml);
			rootNode.RemoveChild(pNode);

			// The change lives only in the per-user file until it is saved through other code, and
			// the grid is rebound from it.
			doc.Save(Server.MapPath(this.sGetXMLPath()));

			//刷新住房进程绑定
			this.BindProcess();
		}

		/// <summary>
		/// Jumps straight to the customer step.
		/// </summary>
		private void lbtSelectCustomer_Click(object sender, System.EventArgs e)
		{
			this.step(1);
		}

		private void lbtStart_Click(object sender, System.EventArgs e)
		{
			// The contract step requires at least one buyer.
			if (this.dgdH2C.Items.Count == 0)
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
			else
				this.step(2);
		}

		private void lbtAdjuestProcess_Click(object sender, System.EventArgs e)
		{
			// Sends the user to the first missing prerequisite: no buyers goes to step 1, no
			// contract to step 2, and otherwise it behaves like the OK button.
			if (this.dgdH2C.Items.Count == 0)
			{
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
				this.step(1);
			}
			else if (int.Parse(this.txtContractID.Text) == 0 )
			{
				Response.Write("<script language = 'javascript'>alert('请填写认购资料！');</script>");
				this.step(2);
			}
			else
				this.ibtOK_Click(sender, null);
		}

		/// <summary>
		/// //销售面积改变触发事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtSaleArea_TextChanged(object sender, System.EventArgs e)
		{
						
			// Same flow as the other price edits, with nCalculateTxTValue in mode 4 for an area
			// edit.
			if ( this.ckbCacl.Checked)
			{
				int nReturn = new CheckData().nCalculateTxTValue(this.txtSaleUnitPrice, this.txtSaleTotalPrices, this.txtDiscount, this.txtSaleArea, this.ddlCurrencySystem.SelectedItem.Value, decimal.Parse(this.txtTotalPrices.Text), 4, nGetCompanyID(), nGetProjectID());
					this.txtSaleTotalPriceCopy.Text = this.txtSaleTotalPrices.Text;
					decimal dis = decimal.Parse(this.txtSaleTotalPriceCopy.Text) - decimal.Parse(this.txtPreferentialPrice.Text);
					this.txtSaleTotalPrices.Text = dis.ToString();
			}
			GetMortgageMony();
		}

		/// <summary>
		/// 按揭比例改变时触发的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtMortgagePercent_TextChanged(object sender, System.EventArgs e)
		{
			// Only the mortgage split depends on the percentage, so nothing else is recomputed.
			GetMortgageMony();
		}

		/// <summary>
		/// 取消时触发事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtCancel_Unload(object sender, System.EventArgs e)
		{
			// Releases the house lock exactly as ibtCancel_Click does, but without redirecting.
			ProductLockDetail rPLD = new ProductLockDetail();
			rPLD.nLockStatus = 1;
			rPLD.nLockUserID = this.nUserID;
			rPLD.nProductID = int.Parse(this.txtHouseID.Text);
			rPLD.nProductType = 1;
			rPLD.sLockReason = "签定认购须知";
			int ret = new ProcessMng().nUnLockProduct(rPLD);
		}

		/// <summary>
		/// 跳到海选管理 Web 页
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Imagebutton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Opens the precedence query for this house with IsDirectHouse set to 2.
			string    isDirecthouse="2";//区分优先权类型
			String    ParentURL="PrecedencyQuery.aspx?nHouseID="+this.txtHouseID.Text+"&IsDirectHouse="+isDirecthouse;
			Response.Redirect(ParentURL);
		}

		/// <summary>
		/// 计算按揭款信息
		/// </summary>
		private void GetMortgageMony()
		{
			// Asks ProcessMng for the mortgage on the shown total under the selected template and
			// percentage. The mortgage is shown rounded to a whole number with separators removed
			// (329000.4 gives "329000"), while the first payment uses the unrounded value (470000
			// gives 140999.6).
			ProcessAmountDetail rPAD = new ProcessAmountDetail();
			rPAD.dlHavePaidMoney = 0;
			rPAD.dlPayMoney = decimal.Parse(this.txtSaleTotalPrices.Text);
			rPAD.nPaymentTemplateID = int.Parse(this.ddlPaymentMethod.SelectedItem.Value);
			decimal dlTakeRatio = decimal.Parse(this.txtMortgagePercent.Text)/100;
			decimal dlMortgage = new ProcessMng().dlGetMortgageMony(rPAD, dlTakeRatio);
			this.txtMortgage.Text = dlMortgage.ToString("n0").Replace(",","");
			this.txtFirstPay.Text = ( decimal.Parse(this.txtSaleTotalPrices.Text) - dlMortgage).ToString().Replace(",","");
			int nHouseID = int.Parse(this.txtHouseID.Text);
			HousesDetail rHouseDetail = new HousesDB().GetHousesInfo(nHouseID);
			if ( rHouseDetail != null )
			{
				int nProjectID = rHouseDetail.nProjectID;
				CALDETEC.Common.Data.RealtyProjectsDetail rRealtyProjectsDetail = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID);
				int nDigit = rRealtyProjectsDetail.nRoundDigit;
				if (rRealtyProjectsDetail.nRoundDigit <= 0)
					nDigit = rRealtyProjectsDetail.nRoundDigit * -1;
				decimal dlSaleTotalPrice = decimal.Parse(this.txtSaleTotalPrices.Text);
				// The shown total is rounded with the project's rule and copied into
				// txtSaleTotalPriceCopy, so the copy now holds the total after the preferential
				// amount.
				this.txtSaleTotalPrices.Text = new CheckData().ChangeRoundType(dlSaleTotalPrice,rRealtyProjectsDetail.nRoundTypeID,nDigit).ToString();
				this.txtSaleTotalPriceCopy.Text = this.txtSaleTotalPrices.Text;
			}

		}

		/// <summary>
		/// 币种改变事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlCurrencySystem_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Resets the unit price to the listed price converted at the new rate, without the
			// discount, then recomputes in mode 2 when auto-calculation is on.
			string LocalCurrency = new CurrencySystemsDB().sGetLocalCurrencyCode(nGetCompanyID());
			decimal fTransFactor = new CurrencySystemsDB().dlExchangeRateTransfer(LocalCurrency,this.ddlCurrencySystem.SelectedItem.Value,nGetCompanyID());
			this.txtSaleUnitPrice.Text = (decimal.Parse(this.txtUnitPrice.Text)*fTransFactor).ToString();
			if ( this.ckbCacl.Checked)
			{
				int nReturn = new CheckData().nCalculateTxTValue(this.txtSaleUnitPrice, this.txtSaleTotalPrices, this.txtDiscount, this.txtSaleArea, this.ddlCurrencySystem.SelectedItem.Value, decimal.Parse(this.txtTotalPrices.Text), 2, nGetCompanyID(), nGetProjectID());
					this.txtSaleTotalPriceCopy.Text = this.txtSaleTotalPrices.Text;
					decimal dis = decimal.Parse(this.txtSaleTotalPriceCopy.Text) - decimal.Parse(this.txtPreferentialPrice.Text);
					this.txtSaleTotalPrices.Text = dis.ToString();
			}
			GetMortgageMony();
		}

		/// <summary>
		/// 清楚客户信息
		/// </summary>
		private void vCleanCustomerInfo()
		{
			// Blanks the fields of both panels, resets the type to personal and unlocks the
			// operator list; the date controls, county control and txtScript keep their values.
			this.txtCustomerName.Text="";
			this.ddlCustomerSex.SelectedIndex = 0;
			this.txtFirstPhone.Text="";
			this.ddlCustomerType.SelectedIndex=0;

			this.txtNameSpell_com.Text="";
			this.txtIncorporator_com.Text="";
			this.ddlRegisteredAddress_Com.SelectedIndex = -1;
			this.txtBusinessLicenseNo_com.Text="";
			this.txtMobile_com.Text="";

			this.txtNameSpell.Text="";
			this.ddlRegisteredAddress.SelectedIndex = -1;
			this.txtIDCode.Text="";
			this.txtCompanyName.Text="";
			this.txtMobile.Text="";

			this.ddlOperator.Enabled = true;

			this.txtEPostNo.Text="";
			this.txtPPostNo.Text="";
			this.txtPAddress.Text="";
			this.txtAddress.Text="";
		
		}

		/// <summary>
		/// 销售面积类型改变
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlSaleAreaType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Applies the same area choice as DisplayPaymentTypeData, except that the agreed area
			// (type 3) is always reset to 0 here.
			if (this.ddlSaleAreaType.SelectedItem.Value == "1")
			{
				this.lblSaleArea.Text = "销售面积";
				if (decimal.Parse(this.txtFBuildArea.Text) > 0)
					this.txtSaleArea.Text = this.txtFBuildArea.Text;
				else
					this.txtSaleArea.Text = this.txtBuildArea.Text;
				this.txtSaleArea.Enabled = false;
			}
			else if (this.ddlSaleAreaType.SelectedItem.Value == "2")
			{
				this.lblSaleArea.Text = "套内面积";
				if (decimal.Parse(this.txtFUseArea.Text) > 0)
					this.txtSaleArea.Text = this.txtFUseArea.Text;
				else
					this.txtSaleArea.Text = this.txtUseArea.Text;
				this.txtSaleArea.Enabled = false;
			}
			else if (this.ddlSaleAreaType.SelectedItem.Value == "3")
			{
				this.lblSaleArea.Text = "协议面积";
				this.txtSaleArea.Text = "0";
				this.txtSaleArea.Enabled = true;
			}
		}

		/// <summary>
		/// 索引查找客户
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Searches with the typed text on the field chosen by rblCustomerName.
			this.DisplayCustomerNameList(txtName.Text);
		}

		/// <summary>
		/// 计算按揭款CheckBox改变的事件（添加及失去自动提交功能）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ckbCacl_CheckedChanged(object sender, System.EventArgs e)
		{
			// Turns automatic postback of the six price boxes on or off, so typed changes trigger
			// the recalculating handlers only while auto-calculation is checked.
			if (!this.ckbCacl.Checked)
			{
				this.txtMortgagePercent.AutoPostBack = false;
				this.txtDiscount.AutoPostBack = false;
				this.txtSaleArea.AutoPostBack = false;
				this.txtMortgage.AutoPostBack = false;
				this.txtSaleUnitPrice.AutoPostBack = false;
				this.txtSaleTotalPrices.AutoPostBack = false;
			}
			else
			{
				this.txtMortgagePercent.AutoPostBack = true;
				this.txtDiscount.AutoPostBack = true;
				this.txtSaleArea.AutoPostBack = true;
				this.txtMortgage.AutoPostBack = true;
				this.txtSaleUnitPrice.AutoPostBack = true;
				this.txtSaleTotalPrices.AutoPostBack = true;
			}
		}


		/// <summary>
		/// 客户查找列表页面改变
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgdCustomer_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Sets the new page before rebinding, because DisplayCustomerNameList checks
			// CurrentPageIndex against the page count.
			this.dgdCustomer.CurrentPageIndex = e.NewPageIndex;
			this.DisplayCustomerNameList(txtName.Text);
		}

		/// <summary>
		/// 选择的客户改变
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgdCustomer_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// 按揭款改变
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtMortgage_TextChanged(object sender, System.EventArgs e)
		{
			// For bank or self-financed templates, the percentage is recomputed from the typed
			// mortgage and rounded up to the next 0.01 when rounding fell short: 100000 of 300000
			// gives 33.33, then 33.34. The first payment is always the remainder.
			decimal totalprice = decimal.Parse(this.txtSaleTotalPrices.Text);
			decimal mortgage = decimal.Parse(this.txtMortgage.Text);
			int nTemplateTypeID = int.Parse(this.txtTemplateTypeID.Text);
			if (nTemplateTypeID == (int)CEnumTemplateType.BankTake || nTemplateTypeID == (int)CEnumTemplateType.SelfTake)
			{
				decimal percent = Math.Round(mortgage / totalprice,4) * 100;
				if (percent < mortgage * 100/totalprice)
					percent = percent + 0.01M;
				this.txtMortgagePercent.Text = percent.ToString();
			}
			this.txtFirstPay.Text = (totalprice - mortgage).ToString();
		}

		/// <summary>
		/// 优惠后的金额出发的时间
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtPreferentialPrice_TextChanged(object sender, System.EventArgs e)
		{
			// With auto-calculation on, the shown total is the stored copy minus the preferential
			// amount: 475000 minus 8000 gives 467000.
			if ( this.ckbCacl.Checked)
			{
				decimal dis = decimal.Parse(this.txtSaleTotalPriceCopy.Text) - decimal.Parse(this.txtPreferentialPrice.Text);

				this.txtSaleTotalPrices.Text = dis.ToString();
			}
		}

		private void lbtHouse_Click(object sender, System.EventArgs e)
		{
			// Jumps to the house step.
			this.step(0);
		}

		private void lbtParking_Click(object sender, System.EventArgs e)
		{
			// Jumps to the parking step.
			this.step(3);
		}

		private void lbtFitment_Click(object sender, System.EventArgs e)
		{
			// Jumps to the fitment step.
			this.step(4);
		}

		/// <summary>
		/// Adds the search result selected in dgdCustomer as a buyer. Prices are recomputed now
		/// that a buyer exists, so the lowest discount lookup can run; the contract panel is shown
		/// next to the customer panel, and the salesperson list is refreshed. The placeholder row
		/// has ID 0, so confirming it adds no one.
		/// </summary>
		private void ibtCustomerSelectConfirm_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlCustomer.Visible = false;
			this.pnlCustomerData.Visible = true;
			this.step(1);

			int nCustomerID = 0;
			nCustomerID = int.Parse(this.dgdCustomer.SelectedItem.Cells[0].Text);
			this.GetCustomerInfo(nCustomerID);
			this.DisplaySelectCustomerName(nCustomerID);
			this.DisplayPaymentTypeData(int.Parse(this.ddlPaymentMethod.SelectedItem.Value));
			this.pnlContractData.Visible = true;
			this.SetUsersList();
		}

		private void ibtSaveContract_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		
		}

		/// <summary>
		/// 车位开关
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtParking_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			// Toggles the parking panel and its icon.
			this.pnlParking.Visible = !this.pnlParking.Visible;
			if (this.pnlParking.Visible)	
				this.ibtParking.ImageUrl = "../../Images/tan-08.gif";
			else 
				this.ibtParking.ImageUrl = "../../Images/tan-07.gif";
		}

		/// <summary>
		/// 装修开关
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtFitment_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The process grid is shown and hidden together with the fitment panel.
			this.pnlFitment.Visible = !this.pnlFitment.Visible;
			this.dgdSaleTempProcess.Visible = this.pnlFitment.Visible;			
			if (this.pnlFitment.Visible)	
				this.ibtFitment.ImageUrl = "../../Images/tan-08.gif";
			else 
				this.ibtFitment.ImageUrl = "../../Images/tan-07.gif";
			
		}

		private void ibtAddParking_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Passes the house, contract, process and project IDs to the parking selection page in
			// the query string.
			string Url = "SelectHouseParking.aspx?nHouseID=" + this.txtHouseID.Text + "&nContractID=" + this.txtContractID.Text +
				"&nProcessID=" + this.txtProcessID.Text + "&nProjectID=" + this.nGetProjectID();
			Response.Redirect(Url);
		}


		private void ibtMortagageDetail_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Injects a script into lblshow that opens a 600 by 400 pop-up showing the mortgage
			// amount through the public pop-up page.
			Literal oScript = new Literal();
			oScript.Text = "<script>PopWindow('../../PublicPage/PopWindow.aspx?src=../sales/FlowControl/MonthTakeMoney.aspx?Amount=" + this.txtMortgage.Text + "',600,400);</script>";
			this.lblshow.Controls.Add(oScript);
		}

	}
}
