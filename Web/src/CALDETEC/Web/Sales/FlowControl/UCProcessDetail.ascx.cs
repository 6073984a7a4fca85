/*
 * Edits one sale process record stored in an XML file on the server. The host page calls
 * SetSaleTempProcessData with a process id, contract id, operate type and virtual path: type 0
 * hides Save and disables the panel, type 1 prepares a blank form for a new record, and type 2
 * loads the record whose ProcessID matches. The ids, type and path are kept in hidden text boxes
 * and ViewState, so that on postback ibtSave_Click can reopen the file, locate or clone the record
 * element, overwrite its child nodes from the form and save the file. The drop-down lists are
 * filled from the data layer on the first request and filtered by the company id in session. A
 * successful save rebinds the host page and hides the parent container.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Xml;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.Sales.FlowControl
{
	/// <summary>
	/// UCProcessDetail 的摘要说明。
	/// </summary>
	public abstract class UCProcessDetail : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.TextBox txtItemName;
		protected System.Web.UI.WebControls.DropDownList ddlCurrencyName;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentTypeName;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentTypeItemName;
		protected System.Web.UI.WebControls.DropDownList ddlSystemOperateID;
		protected System.Web.UI.WebControls.DropDownList ddlHouseStatus;
		protected System.Web.UI.WebControls.TextBox txtMoneyToPay;
		protected System.Web.UI.WebControls.TextBox txtMoneyPayed;
		protected System.Web.UI.WebControls.TextBox txtMoneyPayLeft;
		protected System.Web.UI.WebControls.TextBox txtDescripte;
		protected System.Web.UI.WebControls.TextBox txtFinishTimeLimit;
		protected System.Web.UI.WebControls.TextBox txtOrderNo;
		/// <summary>
		/// txtProcessID, txtContractID and txtOperateType carry the values passed to
		/// SetSaleTempProcessData across postbacks; ibtSave_Click and GetSaleProcessTemplateDetail
		/// parse them back from text.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtOperateType;
		protected System.Web.UI.WebControls.TextBox TxtParentID;
        /// <summary>
        /// Shows the XML path, but the save handler reads the copy kept in ViewState rather than
        /// this box.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtXMLPath;
		/// <summary>
		/// Its selected value must be an integer, because GetSaleProcessTemplateDetail parses it
		/// into nPrefixProcess.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlFixPrepareProcess;
		protected System.Web.UI.WebControls.CheckBox ckbAllFinishedTime;
		protected System.Web.UI.WebControls.ImageButton ibtSave;
		protected System.Web.UI.WebControls.ImageButton ibtClose;
        /// <summary>
        /// Disabled for operate type 0, together with hiding Save, so the record can only be
        /// viewed.
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnlSaleTempProcess;

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the handlers, including Page_Load to Load, before
		/// base.OnInit runs, so they are in place for this request's events.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlPaymentTypeName.SelectedIndexChanged += new System.EventHandler(this.ddlPaymentTypeName_SelectedIndexChanged);
			this.txtMoneyToPay.TextChanged += new System.EventHandler(this.txtMoneyToPay_TextChanged);
			this.txtMoneyPayed.TextChanged += new System.EventHandler(this.txtMoneyPayed_TextChanged);
			this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Lists are bound only on the first request; on postbacks they keep their items and
		/// selections from view state.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				// ListAllPaymentType must run before ListAllPaymentHouseType, which reads the
				// selected payment type to choose the sub-types; with the leading "- -" row
				// selected, that value is 0.
				this.GetPaymentTypeAndCurrency();
				this.ListAllHouseStatus();
				this.ListAllPaymentType();
				this.ListAllPaymentHouseType();
			}
		}

		#region 查询销售业务进程临时表
		/// <summary>
		/// Prepares the form for one record, with sPath resolved through Server.MapPath. Drop-down
		/// selections made here can only match items that are already bound, so the lists must be
		/// filled before this call.
		/// </summary>
		public void SetSaleTempProcessData(int nProcessID, int nContractID, int nOperateType, int nParentID, string sPath)
		{
			TxtParentID.Text     = nParentID.ToString();
			txtContractID.Text   = nContractID.ToString();
			txtProcessID.Text    = nProcessID.ToString();
			txtOperateType.Text  = nOperateType.ToString();
            txtXMLPath.Text = sPath;
            // ViewState keeps the path for ibtSave_Click, which reads it from there and not from
            // the text box.
            ViewState["XMLPath"] = sPath;

            // The three checks are independent. A type other than 0, 1 or 2 changes no control
            // state and falls into the new-record defaults below.
            if (nOperateType == 0)
			{
                ibtSave.Visible = false;
                pnlSaleTempProcess.Enabled = false;
                ckbAllFinishedTime.Enabled = false;
                ddlSystemOperateID.Enabled = true;
			}
			if(nOperateType == 1)
			{
				ckbAllFinishedTime.Visible = false;
				ddlSystemOperateID.Enabled = true;
			}
			if(nOperateType == 2)
			{
				ddlSystemOperateID.Enabled = false;
			}

			// For types 0 and 1 the list is enabled and offers only ids 66, 67 and 98. For type 2
			// it is disabled and holds every id below 2000, so any stored value in that range can
			// be selected further down.
			this.ListAllSystemOperateID(ddlSystemOperateID.Enabled);

			///当表记录的情况下
			if(nOperateType == 2)
			{
                XmlDataDocument oXmlDocument = new XmlDataDocument();
                // With no resolver, external resources that the file refers to are not fetched
                // while loading.
                oXmlDocument.XmlResolver = null;
                oXmlDocument.Load(Server.MapPath(sPath));
                
                // 检查XML的根节点
				XmlNode rootNode = oXmlDocument.SelectSingleNode("Subscribe/HouseSaleProcesses/SaleProcesses/ProcessID[.=\"" + nProcessID.ToString() + "\"]");
			 	// The XPath matches the ProcessID element whose text equals the id, so 12 selects
			 	// <ProcessID>12</ProcessID>. Its parent is the record whose children are read
			 	// below. A record with that id must exist, because rootNode is dereferenced
			 	// directly.
			 	XmlNode rootNode1 = rootNode.ParentNode;
				TraceDebug.nWriteLog(1, "销售管理", "SetSaleTempProcessData()", " root节点内容:" + rootNode1.OuterXml);

				txtDescripte.Text          = sGetNodeInnerText(rootNode1.SelectSingleNode("Description"));
				// FinishTimeLimit must hold a parseable date. A missing node yields an empty
				// string, which DateTime.Parse rejects.
				txtFinishTimeLimit.Text    = DateTime.Parse(sGetNodeInnerText(rootNode1.SelectSingleNode("FinishTimeLimit"))).ToShortDateString();
				txtItemName.Text           = sGetNodeInnerText(rootNode1.SelectSingleNode("ItemName"));
				txtMoneyPayed.Text         = sGetNodeInnerText(rootNode1.SelectSingleNode("MoneyPayed"));
				txtMoneyPayLeft.Text       = sGetNodeInnerText(rootNode1.SelectSingleNode("MoneyPayLeft"));
				txtMoneyToPay.Text		   = sGetNodeInnerText(rootNode1.SelectSingleNode("MoneyToPay"));
				txtOrderNo.Text			   = sGetNodeInnerText(rootNode1.SelectSingleNode("ProcessOrder"));
				ddlSelected(ddlCurrencyName, sGetNodeInnerText(rootNode1.SelectSingleNode("CurrencySystemCode")));
				ddlSelected(ddlPaymentTypeName, sGetNodeInnerText(rootNode1.SelectSingleNode("PaymentType")));
				// Rebinds the sub-type list for the payment type just selected, so the stored
				// PaymentTypeItem can be matched on the next line; swapping these calls would
				// search the previous list.
				this.ListAllPaymentHouseType();
				ddlSelected(ddlPaymentTypeItemName, sGetNodeInnerText(rootNode1.SelectSingleNode("PaymentTypeItem")));
				ddlSelected(ddlSystemOperateID, sGetNodeInnerText(rootNode1.SelectSingleNode("SystemOperateID")));
				ddlSelected(ddlHouseStatus, sGetNodeInnerText(rootNode1.SelectSingleNode("HouseStatus")));
			}
			///当表新增一条记录的情况下
			else
			{
				// Types 0 and 1 start from zero amounts, order 0 and today's date as the deadline.
				txtMoneyPayed.Text         = "0";
				txtMoneyPayLeft.Text       = "0";
				txtMoneyToPay.Text		   = "0";
				txtFinishTimeLimit.Text    = DateTime.Now.ToShortDateString();
				txtOrderNo.Text			   = "0";
				txtItemName.Text		   = "";
			}
		}

		/// <summary>
		/// Returns the node's text, or an empty string when the node is null or reading it throws,
		/// so a missing child element reads as empty.
		/// </summary>
		private string sGetNodeInnerText(System.Xml.XmlNode node)
		{
			string sNodeValue = "";
			try
			{
				sNodeValue = node.InnerText;
			}
			catch{}
			return sNodeValue;
		}

		/// <summary>
		/// Fills the currency list with the codes of the session's company, using the code as both
		/// text and value. Session["nCompanyID"] must be set, and the filter is passed as "="
		/// followed by the id.
		/// </summary>
		private void GetPaymentTypeAndCurrency()
		{
			CurrencySystemsDB currencysystemsdb      = new CurrencySystemsDB();

			CurrencySystemsDetail[] tmpcurrencysystemsarry = new CurrencySystemsDetail[0];
			tmpcurrencysystemsarry = currencysystemsdb.GetCurrencySystemsInfo("*","nCompanyID","=" + Session["nCompanyID"].ToString());
			ddlCurrencyName.Items.Clear();
			for (int i=0;i<tmpcurrencysystemsarry.Length;i++)
			{
				ddlCurrencyName.Items.Add(new ListItem(tmpcurrencysystemsarry[i].sCurrencySystemCode,tmpcurrencysystemsarry[i].sCurrencySystemCode));
			}
		}

		/// <summary>
		/// Builds a SaleProcessTemplateDetail from the form. A positive process id loads the stored
		/// template first, so fields not set here keep their stored values. nProductType follows
		/// the contract id's ten-million band: 25000000 gives 2 and 45000000 gives 4. Ids outside
		/// 10000000 to 49999999 leave it as loaded or default.
		/// </summary>
		private SaleProcessTemplateDetail GetSaleProcessTemplateDetail()
		{
			SaleProcessTemplateDetail tmpSaleProcessTemplateDetail = new SaleProcessTemplateDetail();
			if(int.Parse(txtProcessID.Text) > 0)
			{
				SaleProcessTemplateDB tmpSaleProcessTemplateDB = new SaleProcessTemplateDB();
				tmpSaleProcessTemplateDetail = tmpSaleProcessTemplateDB.GetSaleProcessTemplateInfo(int.Parse(txtProcessID.Text));
			}
			if(int.Parse(txtContractID.Text) >= 10000000 && int.Parse(txtContractID.Text) < 20000000)
                tmpSaleProcessTemplateDetail.nProductType = 1;
			if(int.Parse(txtContractID.Text) >= 20000000 && int.Parse(txtContractID.Text) < 30000000) 
                tmpSaleProcessTemplateDetail.nProductType = 2;
			if(int.Parse(txtContractID.Text) >= 30000000 && int.Parse(txtContractID.Text) < 40000000) 
                tmpSaleProcessTemplateDetail.nProductType = 3;
			if(int.Parse(txtContractID.Text) >= 40000000 && int.Parse(txtContractID.Text) < 50000000) 
                tmpSaleProcessTemplateDetail.nProductType = 4;
        

			// Each parse throws on text it cannot read, and every drop-down read below must have a
			// selected item.
			tmpSaleProcessTemplateDetail.dlMoneyToPay						=      decimal.Parse(txtMoneyToPay.Text);
			tmpSaleProcessTemplateDetail.dlMoneyPayed						=      decimal.Parse(txtMoneyPayed.Text);
			tmpSaleProcessTemplateDetail.dlMoneyPayLeft						=      decimal.Parse(txtMoneyPayLeft.Text);
			tmpSaleProcessTemplateDetail.dtFinishTimeLimit					=      DateTime.Parse(txtFinishTimeLimit.Text);
			tmpSaleProcessTemplateDetail.sProcessOrder						=      txtOrderNo.Text;
			tmpSaleProcessTemplateDetail.sDescription                       =      txtDescripte.Text;
			tmpSaleProcessTemplateDetail.nPaymentType						=      int.Parse(ddlPaymentTypeName.SelectedItem.Value);
			tmpSaleProcessTemplateDetail.nPaymentTypeItem					=      int.Parse(ddlPaymentTypeItemName.SelectedItem.Value);
			tmpSaleProcessTemplateDetail.sCurrencySystemCode				=      ddlCurrencyName.SelectedItem.Value;
			tmpSaleProcessTemplateDetail.nPrefixProcess						=      int.Parse(ddlFixPrepareProcess.SelectedItem.Value);
			tmpSaleProcessTemplateDetail.sItemName							=      txtItemName.Text;
			tmpSaleProcessTemplateDetail.nSystemOperateID					=      int.Parse(ddlSystemOperateID.SelectedItem.Value);
			// An operate id of 0 is replaced by 66 when the amount to pay is non-zero, otherwise
			// by 67; for example, MoneyToPay 0 gives 67.
			if(tmpSaleProcessTemplateDetail.nSystemOperateID == 0)
                tmpSaleProcessTemplateDetail.nSystemOperateID = (tmpSaleProcessTemplateDetail.dlMoneyToPay != 0) ? 66 : 67;
			tmpSaleProcessTemplateDetail.nContractID		                =      int.Parse(txtContractID.Text);
			tmpSaleProcessTemplateDetail.nProcessID		                    =      int.Parse(txtProcessID.Text);
			return tmpSaleProcessTemplateDetail;
		}

		/// <summary>
		/// Writes the form into the XML record and closes the panel. The process id is parsed
		/// first; null, non-numeric or out-of-range text is logged and alerted, and the handler
		/// stops before the file is opened.
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int           nProcessID = -1;

			try
			{
				nProcessID = int.Parse(txtProcessID.Text);
			}
			catch(ArgumentNullException oe)
			{
				TraceDebug.nWriteLog(1, "销售管理", "UCTempProcessesDetail/ibtSave_Click()"," 读XML文件异常:" + oe.ToString());
				Response.Write("<script language = 'javascript'>alert('没有选择销售业务流程，不能进行操作');</script>");
				return;
			}
			catch(FormatException ofe)
			{
				TraceDebug.nWriteLog(1, "销售管理", "UCTempProcessesDetail/ibtSave_Click()"," 读XML文件异常:" + ofe.ToString());
				Response.Write("<script language = 'javascript'>alert('没有选择销售业务流程，不能进行操作');</script>");
				return;
			}
			catch(OverflowException oofe)
			{
				TraceDebug.nWriteLog(1, "销售管理", "UCTempProcessesDetail/ibtSave_Click()"," 读XML文件异常:" + oofe.ToString());
				Response.Write("<script language = 'javascript'>alert('没有选择销售业务流程，不能进行操作');</script>");
				return;
			}

			try
			{
				// The path comes only from ViewState, so SetSaleTempProcessData must have run on
				// an earlier request of this page.
				string sXMLPath = (string)ViewState["XMLPath"];
				XmlDataDocument oXmlDocument = new XmlDataDocument();
				oXmlDocument.XmlResolver = null;
                oXmlDocument.Load(Server.MapPath(sXMLPath));
				XmlNode deNode = oXmlDocument.SelectSingleNode("Subscribe/HouseSaleProcesses/SaleProcesses/ProcessID[.=\"" + nProcessID.ToString() + "\"]");
				XmlNode srcNode = null;
				
				// The operate type is compared as text: "2" edits the matched record in place and
				// "1" appends a copy.
				if(txtOperateType.Text == "2")
				{
					srcNode = deNode.ParentNode;
				}
				else if(txtOperateType.Text == "1")
				{
					// For a new record, the first child of HouseSaleProcesses is deep-copied and
					// appended as a template, so every child element queried below exists. Its
					// completion status and finish time are then reset to fixed values.
					deNode = oXmlDocument.SelectSingleNode("Subscribe/HouseSaleProcesses");
					srcNode = deNode.FirstChild.CloneNode(true);
					deNode.AppendChild(srcNode);
					//取得完成状态节点
					XmlNode compeletStatusNode = srcNode.SelectSingleNode("CompleteStatus");
					compeletStatusNode.InnerText = "0";
					//完成时间
					XmlNode finishTimenode = srcNode.SelectSingleNode("FinishTime");
					finishTimenode.InnerText = "1900-01-01T00:00:00.0000000+08:00";
				}
				//描述
				XmlNode desNode  = srcNode.SelectSingleNode("Description");
				desNode.InnerText = txtDescripte.Text;
				//完成期限
				XmlNode datenode  = srcNode.SelectSingleNode("FinishTimeLimit");
				// Stored as the date in yyyy-MM-dd, followed by a fixed midnight time and +08:00
				// offset, whatever time of day the box held.
				datenode.InnerText = DateTime.Parse(txtFinishTimeLimit.Text).ToString("yyyy-MM-dd") + "T00:00:00.0000000+08:00";
				//流程名称
				XmlNode itemNameNode  = srcNode.SelectSingleNode("ItemName");
				itemNameNode.InnerText = txtItemName.Text;
				//已付金额
				XmlNode moneypayedNode  = srcNode.SelectSingleNode("MoneyPayed");
				// Each amount is parsed, so thousands separators from the "n2" formatting done by
				// the TextChanged handlers are removed, e.g. 1,234.50 is stored as 1234.50, and an
				// amount that is no number fails the save.
				moneypayedNode.InnerText =XmlConvert.ToString(decimal.Parse(txtMoneyPayed.Text));
				//未付金额
				XmlNode paylidNode  = srcNode.SelectSingleNode("MoneyPayLeft");
				paylidNode.InnerText =XmlConvert.ToString(decimal.Parse(txtMoneyPayLeft.Text));
				//应付金额
				XmlNode payToNode  = srcNode.SelectSingleNode("MoneyToPay");
				payToNode.InnerText =XmlConvert.ToString(decimal.Parse(txtMoneyToPay.Text));
				//排序
				XmlNode orderNode  = srcNode.SelectSingleNode("ProcessOrder");
				orderNode.InnerText =txtOrderNo.Text;
				//ProcessID
				XmlNode pIDNode  = srcNode.SelectSingleNode("ProcessID");
				// Writes the current process id into the record; for an appended copy, this
				// replaces the id taken from the template.
				pIDNode.InnerText = txtProcessID.Text;
				//币种
				XmlNode currencynameNode  = srcNode.SelectSingleNode("CurrencySystemCode");
				currencynameNode.InnerText = this.ddlCurrencyName.SelectedItem.Value;
				///销售状态
				XmlNode housestatusNode  = srcNode.SelectSingleNode("HouseStatus");
				housestatusNode.InnerText = this.ddlHouseStatus.SelectedItem.Value;

				///付款类型
				XmlNode paymenttypeNode  = srcNode.SelectSingleNode("PaymentType");
				paymenttypeNode.InnerText = this.ddlPaymentTypeName.SelectedItem.Value;
				///付款子类型
				XmlNode paymenttypeitemNode  = srcNode.SelectSingleNode("PaymentTypeItem");
				paymenttypeitemNode.InnerText = this.ddlPaymentTypeItemName.SelectedItem.Value;
				///业务操作
				XmlNode systemoperateNode  = srcNode.SelectSingleNode("SystemOperateID");
				systemoperateNode.InnerText = this.ddlSystemOperateID.SelectedItem.Value;

				///修改表示
				XmlNode modifyflagNode  = srcNode.SelectSingleNode("ModifyFlag");
				// Every saved record gets ModifyFlag "2", whether it was edited or newly added.
				modifyflagNode.InnerText ="2";

				// Save runs only if every earlier write succeeded; on any exception the user is
				// told and the panel stays open with his input.
				oXmlDocument.Save(Server.MapPath(sXMLPath));
			}
			catch(Exception oe)
			{
				// Only the exception message is logged here, while the parse errors above log the
				// full exception text.
				TraceDebug.nWriteLog(1, "销售管理", "UCTempProcessesDetail/ibtSave_Click()"," 读写 XML文件异常:" + oe.Message);
				Response.Write("<script language = 'javascript'>alert('保存进程失败，请检查输入的数据');</script>");
				return;
			}
						
			((Contractscribe)Page).BindProcess();
			// After a successful save, the host page, which must be a Contractscribe, rebinds its
			// process list, and then this control's parent container is hidden.
			this.Parent.Visible = false;
		}

		private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Closing only hides the parent container; nothing is written to the file.
			this.Parent.Visible = false;
		}

		private void ddlPaymentTypeName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 is the "- -" row added by ListAllPaymentType. The sub-type list is enabled
			// for any other entry except index 2, so index 1 enables it and index 2 disables it.
			ddlPaymentTypeItemName.Enabled = (ddlPaymentTypeName.SelectedIndex > 0 && !(ddlPaymentTypeName.SelectedIndex == 2));
			if(ddlPaymentTypeName.SelectedIndex > 0)
			{
				txtMoneyToPay.Enabled = true;
			}
			else
			{
				// With no payment type chosen, all three amounts are reset to 0 and the amount to
				// pay is locked.
				txtMoneyPayed.Text = "0";
				txtMoneyToPay.Text = "0";
				txtMoneyPayLeft.Text = "0";
				txtMoneyToPay.Enabled = false;
			}
			// The sub-type list is rebound for the new type on every change, whichever branch ran.
			ListAllPaymentHouseType();
		}

		private void txtMoneyToPay_TextChanged(object sender, System.EventArgs e)
		{
			// Left = ToPay - Payed, e.g. 1000 - 250 gives "750.00"; the result uses "n2", so it
			// can contain thousands separators; a non-numeric field shows a message.
			try
			{
				txtMoneyPayLeft.Text = (decimal.Parse(txtMoneyToPay.Text) - decimal.Parse(txtMoneyPayed.Text)).ToString("n2");
			}
			catch(System.FormatException)
			{
				Response.Write("<script language = 'javascript'>alert('请输入正确的金额');</script>");
			}
		}

		/// <summary>
		/// Recomputes the remaining amount exactly as the MoneyToPay handler does, so editing
		/// either amount updates it.
		/// </summary>
		private void txtMoneyPayed_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				txtMoneyPayLeft.Text = (decimal.Parse(txtMoneyToPay.Text) - decimal.Parse(txtMoneyPayed.Text)).ToString("n2");
			}
			catch(System.FormatException)
			{
				Response.Write("<script language = 'javascript'>alert('请输入正确的金额');</script>");
			}
		}

		/// <summary>
		/// Binds the payment types of the session's company. A "- -" row with value 0 is always
		/// inserted first. When the company has no types, a "-1" row comes right after it, so index
		/// 0 always means no type chosen.
		/// </summary>
		private void ListAllPaymentType()
		{
			// 调用业务逻辑取得数据
			string[] saFields				= new string[2];
			string[] saWhereFields		    = new string[1];
			string[] saWhereValues          = new string[1];
			saFields[0]						= "nFundTypeID";
			saFields[1]						= "sFundTypeName";
			saWhereFields[0]				= "nCompanyID";
			saWhereValues[0]				= "=" + Session["nCompanyID"].ToString();
			
			FundTypesDB tmpFundTypesDB		= new FundTypesDB();
			FundTypesDetail[] tmpArray		= new FundTypesDetail[0];
			tmpArray						= tmpFundTypesDB.GetFundTypesInfo(saFields, saWhereFields, saWhereValues);
			DataTable tmpTable				= ArraryToDataTable.rConvertArraryToDataTable(tmpArray, typeof(FundTypesDetail));
			if(tmpTable.Rows.Count == 0)
			{
				DataRow dr = tmpTable.NewRow();
				dr["nFundTypeID"]			= "-1";
				dr["sFundTypeName"]			= "没有数据";
				tmpTable.Rows.InsertAt(dr, 0);
			}
			DataRow dr1						= tmpTable.NewRow();
			dr1["nFundTypeID"]				= "0";
			dr1["sFundTypeName"]			= "- -";

			tmpTable.Rows.InsertAt(dr1, 0);
			ddlPaymentTypeName.DataValueField	= "nFundTypeID";
			ddlPaymentTypeName.DataTextField		= "sFundTypeName";
			ddlPaymentTypeName.DataSource			= tmpTable;
			ddlPaymentTypeName.DataBind();	
		}

		/// <summary>
		/// Binds the sub-types of the selected payment type for the session's company, or of type 0
		/// when nothing is selected. A "无" row with value 0 always comes first, followed by a "-1"
		/// row when there are none. Any exception is logged and swallowed.
		/// </summary>
		private void ListAllPaymentHouseType()
		{
			try
			{
				int nFundTypeID = 0;
				if(ddlPaymentTypeName.SelectedIndex > -1)
				{
					nFundTypeID                     = int.Parse(ddlPaymentTypeName.SelectedItem.Value);
				}
				FundTypesMng oFundTypesMng			= new FundTypesMng();
				FundTypeItemDetail[] tmpArray		= new FundTypeItemDetail[0];
				tmpArray							= oFundTypesMng.rGetFundTypeItemInfo(nFundTypeID,int.Parse(Session["nCompanyID"].ToString()));
				DataTable tmpTable					= ArraryToDataTable.rConvertArraryToDataTable(tmpArray, typeof(FundTypeItemDetail));
				ddlPaymentTypeItemName.DataTextField	= "sFundTypeItemCaption";
				ddlPaymentTypeItemName.DataValueField	= "nFundTypeItemID";
				if(tmpTable.Rows.Count == 0)
				{
					DataRow dr					= tmpTable.NewRow();
					dr["nFundTypeItemID"]		= "-1";
					dr["sFundTypeItemCaption"]	= "没有数据";
					tmpTable.Rows.InsertAt(dr, 0);
				}
				DataRow dr1						= tmpTable.NewRow();
				dr1["nFundTypeItemID"]			= "0";
				dr1["sFundTypeItemCaption"]		= "无";
				tmpTable.Rows.InsertAt(dr1, 0);
				ddlPaymentTypeItemName.DataSource		= tmpTable;
				ddlPaymentTypeItemName.DataBind();
			}
			catch
			{
				TraceDebug.nWriteLog(1, "修改销售进程", "ListAllPaymentHouseType", " 获取款项子类型错误，请检测是否有选中的款项类型");
			}
		}

		/// <summary>
		/// Binds only sale statuses with nUseStatus 1. There is no leading blank row, so the first
		/// status is selected by default; an empty result yields a single "-1" row.
		/// </summary>
		private void ListAllHouseStatus()
		{
			// 调用业务逻辑取得数据
			string[] saFields				   = new string[2];
			string[] saWhereFields		       = new string[1];
			string[] saWhereValues             = new string[1];
			saFields[0]						   = "nSaleStatusID";
			saFields[1]						   = "sSaleStatusName";
			saWhereFields[0]				   = "nUseStatus";
			saWhereValues[0]				   = "=1";

			SaleStatusDB tmpsalestatusDB	   = new SaleStatusDB();
			SaleStatusDetail[] tmpArray		   = new SaleStatusDetail[0];
			tmpArray					 	   = tmpsalestatusDB.GetSaleStatusInfo(saFields,saWhereFields,saWhereValues);
			DataTable tmpTable				   = ArraryToDataTable.rConvertArraryToDataTable(tmpArray, typeof(SaleStatusDetail));
			if(tmpTable.Rows.Count == 0)
			{
				DataRow dr = tmpTable.NewRow();
				dr["nSaleStatusID"]			= "-1";
				dr["sSaleStatusName"]			= "没有数据";
				tmpTable.Rows.InsertAt(dr, 0);
			}
			ddlHouseStatus.DataValueField	= "nSaleStatusID";
			ddlHouseStatus.DataTextField		= "sSaleStatusName";
			ddlHouseStatus.DataSource		= tmpTable;
			ddlHouseStatus.DataBind();	
		}

		private void ListAllSystemOperateID(bool bEnable)
		{
			// 调用业务逻辑取得数据
			string[] saFields	            = new string[2];
			string[] saWhereFields		    = new string[1];
			string[] saWhereValues          = new string[1];
			saFields[0]						= "nSystemOperateID";
			saFields[1]						= "sSystemOperateName";
			saWhereFields[0]				= "nSystemOperateID";
			saWhereValues[0]				= "<2000";
			TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","ListAllSystemOperateID()取得所有付款模版事件入口参数：￥￥￥￥",saWhereValues);
			SystemOperateDB tmpSystemOperateDB	   = new SystemOperateDB();
			SystemOperateDetail[] tmpArray		   = new SystemOperateDetail[0];
			tmpArray							   = tmpSystemOperateDB.GetSystemOperateInfo(saFields,saWhereFields,saWhereValues);
			TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","ListAllSystemOperateID()取得所有付款模版事件返回参数：￥￥￥￥",tmpArray,typeof(SystemOperateDetail));
			DataTable allTable				   = ArraryToDataTable.rConvertArraryToDataTable(tmpArray, typeof(SystemOperateDetail));
			// Clone copies the columns without rows, giving an empty table of the same shape to
			// collect the filtered rows.
			DataTable tmpTable			       = allTable.Clone(); 
			
			if(allTable!=null && allTable.Rows.Count>0)
			{
				if(bEnable)
				{
					for(int i = 0; i<allTable.Rows.Count; i++)
					{
						// Ids are compared as text, so only rows reading exactly 66, 67 or 98 are
						// kept. When bEnable is false, every row returned for ids below 2000 is
						// used instead, and an empty result becomes a single "-1" row.
						if( allTable.Rows[i]["nSystemOperateID"].ToString() == "66" || allTable.Rows[i]["nSystemOperateID"].ToString() == "67" || allTable.Rows[i]["nSystemOperateID"].ToString() == "98" )
						{
							tmpTable.ImportRow(allTable.Rows[i]);
						}
					}
					tmpTable.AcceptChanges();
				}
				else
				{
					tmpTable = allTable;
				}
			}
			

			if(tmpTable.Rows.Count == 0)
			{
				DataRow dr = tmpTable.NewRow();
				dr["nSystemOperateID"]			= "-1";
				dr["sSystemOperateName"]		= "没有数据";
				tmpTable.Rows.InsertAt(dr, 0);
			}
			ddlSystemOperateID.DataValueField	= "nSystemOperateID";
			ddlSystemOperateID.DataTextField	= "sSystemOperateName";
			ddlSystemOperateID.DataSource		= tmpTable;
			ddlSystemOperateID.DataBind();	
		}

		/// <summary>
		/// Selects the first item whose value equals ID exactly. An empty ID, or one that matches
		/// no item, leaves the current selection as it was.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject, string ID)
		{
			if(ID != "")
			{
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					if(ID == ddlObject.Items[i].Value.ToString())
					{
						// Clearing the selection first keeps two items from being marked selected,
						// which a DropDownList rejects when it renders.
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected = true;
						break;
					}
				}
			}
		}
        #endregion
    }
}
