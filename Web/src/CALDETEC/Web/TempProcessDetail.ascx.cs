/*
 * A user control that edits one rent process stored in an XML file on disk. The host page calls
 * SetSaleTempProcessData with the process ID, contract ID, mode and file path, and the control
 * then fills the form from the matching HouseRentProcess element and keeps the path in ViewState.
 * On save, the element is reloaded from the same file, rebuilt from the form fields plus the
 * values already in the file, and written back. The host RentSubscribe page then rebinds its list
 * and the control's container is hidden. Currency choices are loaded on the first request, and the
 * two money boxes recompute the remaining amount on each change.
 */
namespace CALDETEC.Web
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.DataAccess;
	using CALDETEC.Common.Data;
	using CALDETEC.Common.Debug;


	/// <summary>
	///		TempProcessDetail 的摘要说明。
	/// </summary>
	public abstract class UCTempProcessDetail : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel pnlSaleTempProcess;
		protected System.Web.UI.WebControls.ImageButton ibtClose;
		protected System.Web.UI.WebControls.ImageButton ibtSave;
		/// <summary>
		/// txtContractID, txtProcessID, txtOperateType and TxtParentID hold the values passed to
		/// SetSaleTempProcessData so they survive postbacks, and ibtSave_Click reads txtProcessID
		/// back.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.TextBox txtOrderNo;
		protected System.Web.UI.WebControls.TextBox txtFinishTimeLimit;
		protected System.Web.UI.WebControls.TextBox txtDescripte;
		protected System.Web.UI.WebControls.TextBox txtMoneyPayLeft;
		protected System.Web.UI.WebControls.TextBox txtMoneyPayed;
		protected System.Web.UI.WebControls.DropDownList ddlCurrencyName;
		protected System.Web.UI.WebControls.TextBox txtMoneyToPay;
		protected System.Web.UI.WebControls.TextBox txtOperateType;
		protected System.Web.UI.WebControls.DropDownList ddlFixPrepareProcess;
		protected System.Web.UI.WebControls.CheckBox ckbAllFinishedTime;
		protected System.Web.UI.WebControls.TextBox txtItemName;
		protected System.Web.UI.WebControls.TextBox TxtParentID;
		protected System.Web.UI.WebControls.DropDownList ddlSystemOperateID;
		protected System.Web.UI.WebControls.DropDownList ddlHouseStatus;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentTypeName;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentTypeItemName;
		protected System.Web.UI.WebControls.TextBox txtPrincipalDeratePay;
		protected System.Web.UI.WebControls.TextBox txtXMLPath;

		private void Page_Load(object sender, System.EventArgs e)
		{
			//初始化货币下拉列表
			if(! IsPostBack)
			{
				// Runs only on the first request. On postback the currency items come back from
				// view state, so a currency chosen in SetSaleTempProcessData stays selected.
				GetPaymentTypeAndCurrency();

			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			ddlPaymentTypeName.SelectedIndexChanged += new System.EventHandler(this.ddlPaymentTypeName_SelectedIndexChanged);
			this.txtMoneyToPay.TextChanged += new System.EventHandler(this.txtMoneyToPay_TextChanged);
			this.txtMoneyPayed.TextChanged += new System.EventHandler(this.txtMoneyPayed_TextChanged);
			this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The currency is selected only if the list already holds that code, and the list is
		/// filled in this control's Page_Load on the first request. Mode 0 hides Save and disables
		/// the panel, 1 hides the all-finished check box, and 2 disables the operation list. Other
		/// values change no control state but still load the data.
		/// </summary>
		public void SetSaleTempProcessData(int nRentProcessID,int nContractID,int nOperateType,int nParentID,string sPath)
		{
			TxtParentID.Text		=	nParentID.ToString();
			txtContractID.Text		=	nContractID.ToString();
			txtProcessID.Text		=	nRentProcessID.ToString();
			txtOperateType.Text		=	nOperateType.ToString();
			txtXMLPath.Text			=	sPath;
			// ibtSave_Click reads the path back from this ViewState entry through sGetXMLPath, not
			// from txtXMLPath.
			ViewState["XMLPath"]	=	sPath;
			if(nOperateType==0)//查看
			{
				ibtSave.Visible = false;
				pnlSaleTempProcess.Enabled = false;
				ckbAllFinishedTime.Enabled = false;
				ddlSystemOperateID.Enabled = true;
			}
			if(nOperateType==1)//修改
			{
				ckbAllFinishedTime.Visible = false;
				ddlSystemOperateID.Enabled = true;
			}
			if(nOperateType==2)//新增否决流程
			{
				ddlSystemOperateID.Enabled= false;
			}
			System.Xml.XmlDataDocument xmlContractData = new System.Xml.XmlDataDocument();
			// A null resolver stops the loader from fetching external DTDs or entities that the
			// file refers to.
			xmlContractData.XmlResolver = null;
			xmlContractData.Load(sPath);

			System.Xml.XmlNode eNode;
			// Selects the RentProcessID element whose text equals the ID, e.g.
			// RentProcessID[.="42"], and then works on its parent HouseRentProcess element. If no
			// element matches, eNode is null and reading ParentNode throws.
			eNode = xmlContractData.SelectSingleNode("//RentProcesses/HouseRentProcess/RentProcessID[.=\""+nRentProcessID.ToString()+"\"]");
			System.Xml.XmlNode eNodeParent;
			eNodeParent = eNode.ParentNode;
			TraceDebug.nWriteLog(1,"租赁管理","RentSubscribe/ibtDeleteProcess_Click()"," root节点内容:"+eNodeParent.OuterXml);

			// Missing child elements read as empty strings through sGetNodeInnerText, except that
			// an empty FinishTimeLimit makes DateTime.Parse throw.
			txtDescripte.Text					=			sGetNodeInnerText(eNodeParent.SelectSingleNode("Description"));
			txtFinishTimeLimit.Text				=			System.DateTime.Parse(sGetNodeInnerText(eNodeParent.SelectSingleNode("FinishTimeLimit"))).ToShortDateString();
			txtItemName.Text					=			sGetNodeInnerText(eNodeParent.SelectSingleNode("ItemName"));
			txtMoneyPayed.Text					=			sGetNodeInnerText(eNodeParent.SelectSingleNode("MoneyPayed"));
			txtMoneyPayLeft.Text				=			sGetNodeInnerText(eNodeParent.SelectSingleNode("MoneyPayLeft"));
			txtMoneyToPay.Text					=			sGetNodeInnerText(eNodeParent.SelectSingleNode("MoneyToPay"));
			txtPrincipalDeratePay.Text			=			sGetNodeInnerText(eNodeParent.SelectSingleNode("PrincipalDeratePay"));
			txtOrderNo.Text						=			sGetNodeInnerText(eNodeParent.SelectSingleNode("ProcessOrder"));
			// Matches by value, so the stored CurrencySystemCode must equal one of the codes
			// loaded by GetPaymentTypeAndCurrency.
			ddlSelected(ddlCurrencyName ,sGetNodeInnerText(eNodeParent.SelectSingleNode("CurrencySystemCode")));
		}

		#region 取XML的内容

		private string sGetXMLPath()
		{
			return ViewState["XMLPath"] as string;
		}

		/// <summary>
		/// Returns the node's text, or an empty string when the node is null or reading it fails.
		/// </summary>
		private string sGetNodeInnerText(System.Xml.XmlNode node)
		{
			string sReturn = "";
			try
			{
				sReturn = node.InnerText;
			}
			catch{}
			return sReturn;
		}

		#endregion
		#region 货币类型比较的程序
		/// <summary>
		/// 获取货币的方法
		/// </summary>
		private void GetPaymentTypeAndCurrency()
		{
			// Filters currencies by the session's company ID, passed as the condition string '='
			// plus the ID, e.g. '=3'. Both the text and the value of each item are the currency
			// code, and a missing nCompanyID session value throws here.
			CurrencySystemsDetail[] arrCurrency = new CurrencySystemsDB().GetCurrencySystemsInfo("*","nCompanyID","="+Session["nCompanyID"].ToString());
			ddlCurrencyName.Items.Clear();
			for( int i=0; i<arrCurrency.Length; i++)
			{
				ddlCurrencyName.Items.Add(new ListItem(arrCurrency[i].sCurrencySystemCode,arrCurrency[i].sCurrencySystemCode));
			}
		}
		#endregion

		#region 保存过程
		/// <summary>
		/// A positive process ID loads the stored record first and overwrites its fields; otherwise
		/// a new detail is filled. The product type follows the contract ID's ten-million band,
		/// e.g. 23456789 falls in 20000000 to 29999999 and gives 2, and IDs outside 10000000 to
		/// 49999999 leave the product type unchanged.
		/// </summary>
		private CALDETEC.Common.Data.SaleProcessTemplateDetail GetSaleProcessTemplateDetail()
		{
			CALDETEC.Common.Data.SaleProcessTemplateDetail detail = new CALDETEC.Common.Data.SaleProcessTemplateDetail();
			if(int.Parse(txtProcessID.Text) > 0)
			{
				detail = new SaleProcessTemplateDB().GetSaleProcessTemplateInfo(int.Parse(txtProcessID.Text));
			}
			if( int.Parse(txtContractID.Text) >=10000000 && int.Parse(txtContractID.Text) <20000000)
			{
				detail.nProductType		= 1;		//1:住宅合同
			}
			if( int.Parse(txtContractID.Text) >=20000000 && int.Parse(txtContractID.Text) <30000000)
			{
				detail.nProductType		= 2;		//2:住宅车位合同
			}
			if( int.Parse(txtContractID.Text) >=30000000 && int.Parse(txtContractID.Text) <40000000)
			{
				detail.nProductType		= 3;		//3:商铺合同
			}
			if( int.Parse(txtContractID.Text) >=40000000 && int.Parse(txtContractID.Text) <50000000)
			{
				detail.nProductType		= 4;		//4:商铺车位合同
			}
			detail.dlMoneyToPay					=	decimal.Parse(txtMoneyToPay.Text);
			detail.dlMoneyPayed					= 	decimal.Parse(txtMoneyPayed.Text);
			detail.dlMoneyPayLeft				= 	decimal.Parse(txtMoneyPayLeft.Text);
			detail.dtFinishTimeLimit			= 	System.DateTime.Parse(txtFinishTimeLimit.Text);
			detail.sProcessOrder				=	txtOrderNo.Text;
			detail.sDescription					=	txtDescripte.Text;
			detail.nPaymentType					=	int.Parse(ddlPaymentTypeName.SelectedItem.Value);
			detail.nPaymentTypeItem				=	int.Parse(ddlPaymentTypeItemName.SelectedItem.Value);
			detail.sCurrencySystemCode			= ddlCurrencyName.SelectedItem.Value;
			detail.nPrefixProcess				=	int.Parse(ddlFixPrepareProcess.SelectedItem.Value);
			detail.sItemName					=	txtItemName.Text;
			// A record with no operation gets 66 when an amount is due and 67 when MoneyToPay is
			// 0, and a non-zero stored ID is kept.
			if(detail.nSystemOperateID == 0)   //如果该条业务没有对应的系统品作，应该按相同的付款方式与金额分开统计
			{
				if(detail.dlMoneyToPay != 0)
				{
					detail.nSystemOperateID = 66;
				}
				else 
				{
					detail.nSystemOperateID = 67;
				}
			}
			
			detail.nContractID					= int.Parse(txtContractID.Text);
			detail.nProcessID					= int.Parse(txtProcessID.Text);
			return detail;
		}

		#endregion

		#region 保存
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int iRentProcessID = -1;
			// Any parse failure of txtProcessID, including an empty box, logs the exception,
			// writes an alert script into the response and stops before the file is touched.
			try
			{
				iRentProcessID = int.Parse(txtProcessID.Text);
			}
			catch(System.ArgumentNullException em)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"租赁管理","UCTempProcessesDetail/ibtSave_Click()"," 读XML文件异常:"+em.ToString());
				Response.Write("<script language = 'javascript'>alert('没有选择租赁业务流程，不能进行删除操作');</script>");
				return ;
			}
			catch(System.FormatException em)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"租赁管理","UCTempProcessesDetail/ibtSave_Click()"," 读XML文件异常:"+em.ToString());
				Response.Write("<script language = 'javascript'>alert('没有选择租赁业务流程，不能进行删除操作');</script>");
				return;
			}
			catch(System.OverflowException em)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"租赁管理","UCTempProcessesDetail/ibtSave_Click()"," 读XML文件异常:"+em.ToString());
				Response.Write("<script language = 'javascript'>alert('没有选择租赁业务流程，不能进行删除操作');</script>");
				return;
			}

			// Save depends on SetSaleTempProcessData having stored the path earlier in this page's
			// lifetime, and with no stored path Load receives null.
			string sXMLPath = sGetXMLPath();
			System.Xml.XmlDataDocument xmlContractData = new System.Xml.XmlDataDocument();
			xmlContractData.XmlResolver = null;
			xmlContractData.Load(sXMLPath);

			System.Xml.XmlNode eNode;
			eNode = xmlContractData.SelectSingleNode("//RentProcesses/HouseRentProcess/RentProcessID[.=\""+iRentProcessID.ToString()+"\"]");
			System.Xml.XmlNode eNodeParent;
			eNodeParent = eNode.ParentNode;

			//生成流程表格
			System.Data.DataTable dtProcesses = new CALDETEC.BusinessRules.RentProcessMng().dtGetRentProcesses();
			System.Data.DataRow drNewProccess;
			drNewProccess = dtProcesses.NewRow();
			// Edited fields come from the form. IDs, late-fee amounts, FinishTime, status, product
			// type, remark, user and prefix process are copied unchanged from the stored element,
			// so each of those must exist and parse or the save throws.
			drNewProccess["RentProcessID"] = int.Parse(eNodeParent.SelectSingleNode("RentProcessID").InnerText);
			drNewProccess["ProjectID"] =  int.Parse(eNodeParent.SelectSingleNode("ProjectID").InnerText);
			drNewProccess["ContractID"] = int.Parse(eNodeParent.SelectSingleNode("ContractID").InnerText);
			drNewProccess["FinishTimeLimit"] = System.DateTime.Parse(txtFinishTimeLimit.Text);
			drNewProccess["ItemName"] =  txtItemName.Text;
			drNewProccess["Description"] = txtDescripte.Text;
			drNewProccess["SystemOperateID"] =  int.Parse(eNodeParent.SelectSingleNode("SystemOperateID").InnerText);
			drNewProccess["ExpenseProjectID"] = int.Parse(eNodeParent.SelectSingleNode("ExpenseProjectID").InnerText);
			drNewProccess["FundTypeID"] = int.Parse(eNodeParent.SelectSingleNode("FundTypeID").InnerText);
			drNewProccess["MoneyToPay"] = decimal.Parse(txtMoneyToPay.Text);
			drNewProccess["CurrencySystemCode"] =  ddlCurrencyName.SelectedItem.Text;
			drNewProccess["MoneyPayed"] = decimal.Parse(txtMoneyPayed.Text);
			drNewProccess["MoneyPayLeft"] = decimal.Parse(txtMoneyPayLeft.Text);
			drNewProccess["PrincipalDeratePay"] = decimal.Parse(txtPrincipalDeratePay.Text);
			drNewProccess["LateFeeToPay"] = decimal.Parse(eNodeParent.SelectSingleNode("LateFeeToPay").InnerText);
			drNewProccess["LateFeePayed"] = decimal.Parse(eNodeParent.SelectSingleNode("LateFeePayed").InnerText);
			drNewProccess["LateFeePayLeft"] = decimal.Parse(eNodeParent.SelectSingleNode("LateFeePayLeft").InnerText);
			drNewProccess["LateDeratePay"] = decimal.Parse(eNodeParent.SelectSingleNode("LateDeratePay").InnerText);
			drNewProccess["FinishTime"] = System.DateTime.Parse(eNodeParent.SelectSingleNode("FinishTime").InnerText);
			drNewProccess["CompleteStatus"] = int.Parse(eNodeParent.SelectSingleNode("CompleteStatus").InnerText);
			drNewProccess["ProductType"] = int.Parse(eNodeParent.SelectSingleNode("ProductType").InnerText);
			drNewProccess["Remark"] =  eNodeParent.SelectSingleNode("Remark").InnerText;
			drNewProccess["UserID"] = int.Parse(eNodeParent.SelectSingleNode("UserID").InnerText);
			drNewProccess["ProcessOrder"] = int.Parse(txtOrderNo.Text);
			drNewProccess["PrefixProcess"] = int.Parse(eNodeParent.SelectSingleNode("PrefixProcess").InnerText);
			drNewProccess["ModifyFlag"] = 2;
			dtProcesses.Rows.Add(drNewProccess);

			// Wrapping the table in a DataSet lets XmlDataDocument map the row to an XML element.
			// Constraints are switched off so the row is not checked against the table's keys.
			System.Data.DataSet dsXmlData = new System.Data.DataSet("RentSubscribe");
			dsXmlData.Tables.Add(dtProcesses);
			dsXmlData.EnforceConstraints = false;
			System.Xml.XmlDataDocument xmlSaleContractData = new System.Xml.XmlDataDocument(dsXmlData);
			System.Xml.XmlElement myXml = xmlSaleContractData.GetElementFromRow(dtProcesses.Rows[0]);
			string sXML = myXml.OuterXml;
			eNodeParent.InnerXml = sXML;
			
			// Strips the row's wrapper element to keep only its children. For '<T><A>1</A></T>',
			// iPos is 2 and sPrefix becomes 'T>' and then '</T>'. iSwapPos is 11 and itotal is
			// 11-2-1=8, so the substring from 3 of length 8 is '<A>1</A>'.
			int iPos = sXML.IndexOf('>',0);
			string sPrefix = sXML.Substring(1,iPos);
			sPrefix = "</" + sPrefix;
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"租赁管理","UCTempProcessesDetail/ibtSave_Click()"," sPrefix:"+sPrefix);
			int iSwapPos = sXML.IndexOf(sPrefix,0);
			int itotal = iSwapPos - iPos -1;
			sXML = sXML.Substring(iPos+1,itotal);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"租赁管理","UCTempProcessesDetail/ibtSave_Click()"," sXML:"+sXML);

			// Setting InnerXml on the existing element keeps its position in the file while
			// swapping all of its children for the new values.
			eNodeParent.InnerXml = sXML;

			xmlContractData.Save(sXMLPath);

			((RentSubscribe)this.Page).BindProcess();
			this.Parent.Visible = false;
		}
		#endregion

		#region 关闭


		private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Closing only hides the container and saves nothing.
			this.Parent.Visible=false;
		}
		#endregion

		#region 款项子类型
		/// <summary>
		/// The item list is enabled only when the type index is above 0 and not 2. Choosing index 0
		/// zeroes all three amounts and locks MoneyToPay.
		/// </summary>
		private void ddlPaymentTypeName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//款项子类型
			ddlPaymentTypeItemName.Enabled = (ddlPaymentTypeName.SelectedIndex>0 && ddlPaymentTypeName.SelectedIndex != 2);
			if(ddlPaymentTypeName.SelectedIndex > 0)
			{
				txtMoneyToPay.Enabled = true;
			}
			else
			{ 
				txtMoneyPayed.Text = "0";
				txtMoneyToPay.Text = "0";
				txtMoneyPayLeft.Text="0";
				txtMoneyToPay.Enabled = false;
			}
		}
		#endregion

		#region 计算余额

		/// <summary>
		/// The remainder is to-pay minus paid, formatted with 'n2', e.g. 1200 and 450.5 give
		/// '749.50'. The group separators that 'n2' adds to larger values are accepted when
		/// decimal.Parse reads the box again. Non-numeric input keeps the old remainder and writes
		/// an alert script.
		/// </summary>
		private void txtMoneyToPay_TextChanged(object sender, System.EventArgs e)
		{
			//取得金额已计算余额
			try
			{
				txtMoneyPayLeft.Text = (decimal.Parse(txtMoneyToPay.Text)-decimal.Parse(txtMoneyPayed.Text)).ToString("n2");
			}
			catch(System.FormatException)
			{
				Response.Write("<script language = 'javascript'>alert('请输入正确的金额');</script>");
			}
		}

		/// <summary>
		/// Same calculation as txtMoneyToPay_TextChanged, so a change in either box updates the
		/// remainder.
		/// </summary>
		private void txtMoneyPayed_TextChanged(object sender, System.EventArgs e)
		{
			//取得金额已计算余额
			try
			{
				txtMoneyPayLeft.Text = (decimal.Parse(txtMoneyToPay.Text)-decimal.Parse(txtMoneyPayed.Text)).ToString("n2");
			}
			catch(System.FormatException)
			{
				Response.Write("<script language = 'javascript'>alert('请输入正确的金额');</script>");
			}
		}
		#endregion

		#region 数据绑定

		/// <summary>
		/// 获取款类型的方法
		/// </summary>
		private void ListAllPaymentType()
		{
			// Loads fund types for the session's company into the payment type list. An empty
			// result binds a single placeholder with value -1, so the list always has at least one
			// entry.
			string[] sFields = new string[2]{"nFundTypeID","sFundTypeName"};
			string[] sConFields = new string[]{"nCompanyID"};
			string[] sConValues = new string[]{"="+Session["nCompanyID"].ToString()};
			FundTypesDB objFundTypesDB = new FundTypesDB();
			FundTypesDetail[] arrFundTypes = objFundTypesDB.GetFundTypesInfo(sFields,sConFields,sConValues);
			System.Data.DataTable dtaTemp = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrFundTypes,typeof(FundTypesDetail));
			if(dtaTemp.Rows.Count == 0)
			{
				System.Data.DataRow drNew = dtaTemp.NewRow();
				drNew["nFundTypeID"] = "-1";
				drNew["sFundTypeName"] = "没有数据";
				dtaTemp.Rows.InsertAt(drNew,0);
			}
			ddlPaymentTypeName.DataValueField="nFundTypeID";
			ddlPaymentTypeName.DataTextField = "sFundTypeName";
			ddlPaymentTypeName.DataSource = dtaTemp;
			ddlPaymentTypeName.DataBind();
		}

		/// <summary>
		/// 获取款项类型的子类型的方法
		/// </summary>
		private void ListAllPaymentHouseType()
		{
			try
			{
				// With no selection the item lookup uses type 0. The value-0 entry is always
				// inserted at the top, above the -1 placeholder added when no items exist, so the
				// list holds at least two entries. Any failure is only logged.
				int iSelectedIndex = 0;
				if(ddlPaymentTypeName.SelectedIndex > -1)
				{
					iSelectedIndex = int.Parse(ddlPaymentTypeName.SelectedItem.Value);
				}
				FundTypeItemDetail[] arrFundTypeItems = new CALDETEC.BusinessRules.FundTypesMng().rGetFundTypeItemInfo(iSelectedIndex,int.Parse(Session["nCompanyID"].ToString()));
				System.Data.DataTable dtaTemp = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrFundTypeItems,typeof(FundTypeItemDetail));
				ddlPaymentTypeItemName.DataTextField="sFundTypeItemCaption";
				ddlPaymentTypeItemName.DataValueField = "nFundTypeItemID";
				if(dtaTemp.Rows.Count == 0)
				{
					System.Data.DataRow drNew = dtaTemp.NewRow();
					drNew["nFundTypeItemID"] = "-1";
					drNew["sFundTypeItemCaption"] = "没有数据";
					dtaTemp.Rows.InsertAt(drNew,0);
				}
				System.Data.DataRow drNewTemp = dtaTemp.NewRow();
				drNewTemp["nFundTypeItemID"] = "0";
				drNewTemp["sFundTypeItemCaption"] = "无";
				dtaTemp.Rows.InsertAt(drNewTemp,0);
				ddlPaymentTypeItemName.DataSource = dtaTemp;
				ddlPaymentTypeItemName.DataBind();
			}
			catch
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"房间租赁修改进程","ListAllPaymentHouseType"," 获取款项子类型错误，请检测是否有选中的款项类型");
			}

		}

		/// <summary>
		/// 获取所有产品状况
		/// </summary>
		private void ListAllHouseStatus()
		{
			// 初始产品状况
			string[] sFields = new string[2]{"nSaleStatusID","sSaleStatusName"};
			// Lists only the sale statuses whose nUseStatus equals 1.
			string[] sConFields = new string[]{"nUseStatus"};
			string[] sConValues = new string[]{"=1"};
			SaleStatusDB objSaleStatusDB = new SaleStatusDB();
			SaleStatusDetail[] arrSaleStatus = objSaleStatusDB.GetSaleStatusInfo(sFields,sConFields,sConValues);
			System.Data.DataTable dtaTemp = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrSaleStatus,typeof(SaleStatusDetail));
			if(dtaTemp.Rows.Count == 0)
			{
				System.Data.DataRow drNew = dtaTemp.NewRow();
				drNew["nID"] = "-1";
				drNew["sParameterValue"] = "没有数据";
				dtaTemp.Rows.InsertAt(drNew,0);
			}
			ddlHouseStatus.DataValueField="nSaleStatusID";
			ddlHouseStatus.DataTextField = "sSaleStatusName";
			ddlHouseStatus.DataSource = dtaTemp;
			ddlHouseStatus.DataBind();
		}
			
		/// <summary>
		/// With bEnable true only operations 66, 67 and 98 are kept, and with false every operation
		/// below 2000 is listed. Clone copies the schema but no rows, so ImportRow can add the kept
		/// rows. An empty result gets a -1 placeholder.
		/// </summary>
		private void ListAllSystemOperateID(bool bEnable)
		{
			// 初始整个系统操作
			string[] sFields = new string[2]{"nSystemOperateID","sSystemOperateName"};
			string[] sConFields = new string[]{"nSystemOperateID"};
			string[] sConValues = new string[]{"<2000"};
			TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","ListAllSystemOperateID()取得所有付款模版事件入口参数：￥￥￥￥",sConValues);
			CALDETEC.Common.Data.SystemOperateDetail[] arySystemOperate
				= new CALDETEC.DataAccess.SystemOperateDB().GetSystemOperateInfo(sFields,sConFields,sConValues);
			TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","ListAllSystemOperateID()取得所有付款模版事件返回参数：￥￥￥￥",(object)arySystemOperate, typeof(CALDETEC.Common.Data.SystemOperateDetail));
			System.Data.DataTable dtSystemOperate = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arySystemOperate, typeof(CALDETEC.Common.Data.SystemOperateDetail));
			System.Data.DataTable dtSystemOperateTemp = dtSystemOperate.Clone();
			if(dtSystemOperate != null && dtSystemOperate.Rows.Count > 0)
			{
				if(bEnable == true)
				{
					for ( int i=0;i<dtSystemOperate.Rows.Count;i++)
					{
						if(dtSystemOperate.Rows[i]["nSystemOperateID"].ToString() == "66" || dtSystemOperate.Rows[i]["nSystemOperateID"].ToString() == "67"
							|| dtSystemOperate.Rows[i]["nSystemOperateID"].ToString() == "98")
						{
							dtSystemOperateTemp.ImportRow(dtSystemOperate.Rows[i]);
						}
					}
					dtSystemOperateTemp.AcceptChanges();
				}
				else
				{
					dtSystemOperateTemp = dtSystemOperate;
				}

			}

			if(dtSystemOperateTemp.Rows.Count == 0)
			{
				System.Data.DataRow drNew = dtSystemOperateTemp.NewRow();
				drNew["nSystemOperateID"] = "-1";
				drNew["sSystemOperateName"] = "没有数据";
				dtSystemOperateTemp.Rows.InsertAt(drNew,0);
			}
			ddlSystemOperateID.DataValueField="nSystemOperateID";
			ddlSystemOperateID.DataTextField = "sSystemOperateName";
			ddlSystemOperateID.DataSource = dtSystemOperateTemp;
			ddlSystemOperateID.DataBind();
		}

		#endregion

		/// <summary>
		/// An empty ID leaves the selection untouched, as does an ID that matches no item.
		/// SelectedIndex is reset first so that only one item ends up selected, which a
		/// DropDownList requires when it renders.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject , string ID)
		{
			if(ID != "")
			{
				for ( int i=0; i< ddlObject.Items.Count; i++)
				{
					if( ID == ddlObject.Items[i].Value.ToString())
					{
						ddlObject.SelectedIndex = -1;
						ddlObject.Items[i].Selected = true;
						break;
					}
				}
			}
		}

	}
}
