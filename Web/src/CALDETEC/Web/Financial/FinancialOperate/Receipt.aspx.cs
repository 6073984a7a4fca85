/*
 * Runs a web page that records a payment receipt against a house, parking, fitment or precedency
 * contract, and reopens a stored receipt to change its details, void it or check it. On the first
 * load, Page_Load reads IDs from the query string into text boxes, fills every drop-down through
 * ddlAllBind, and fills in payer, currency, late fee and outstanding amount from the contract and
 * process. Postbacks then read those text boxes back, so they act as the page's shared state.
 * Selection-change handlers recompute the converted amounts, the docket text, the receipt-code
 * range and the bank accounts. The buttons save, modify, void, check, print or return to
 * PaymentOperate.aspx.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
using CALDETEC.Common;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Base;


namespace CALDETEC.Web.Financial.FinancialOperate
{
	/// <summary>
	/// Page bound to the receipt form. It keeps no state in fields of its own; everything a later
	/// postback needs lives in the controls declared below or in Session.
	/// </summary>
	public class Receipt : PageBase
    {
        #region 控件定义
        protected System.Web.UI.WebControls.TextBox txtDocket;
		protected System.Web.UI.WebControls.TextBox txtMoneyPayed;
		protected System.Web.UI.WebControls.TextBox txtPosFeeRate;
		protected System.Web.UI.WebControls.TextBox txtPosFee;
		protected System.Web.UI.WebControls.TextBox txtRelationReceiptCode;
		protected System.Web.UI.WebControls.TextBox txtReceiptCode;
		protected System.Web.UI.WebControls.TextBox txtPayer;
		protected System.Web.UI.WebControls.TextBox txtReceiver;
		protected System.Web.UI.WebControls.Label lblReceiptBookCode;
		protected System.Web.UI.WebControls.Label lblReceiptCode;
		protected System.Web.UI.WebControls.Label lblHistoryStatus;
		protected System.Web.UI.WebControls.TextBox txtHistoryStatus;
		protected System.Web.UI.WebControls.TextBox txtPayHouse;
		protected System.Web.UI.WebControls.Label lblPayer;
		protected System.Web.UI.WebControls.Label lblPayHouse;
		protected System.Web.UI.WebControls.Label lbltDocket;
		protected System.Web.UI.WebControls.DropDownList ddlPayMethod;
		protected System.Web.UI.WebControls.DropDownList ddlCurrencySystemPayed;
		protected System.Web.UI.WebControls.Label lblPayMethod;
		protected System.Web.UI.WebControls.Label lblMoneyPayed;
		protected System.Web.UI.WebControls.Label lblCurrencySystemPayed;
		protected System.Web.UI.WebControls.Label lblOutBank;
		protected System.Web.UI.WebControls.Label lblInBank;
		protected System.Web.UI.WebControls.Label lblInAccount;
		protected System.Web.UI.WebControls.Label lblPosFeeRate;
		protected System.Web.UI.WebControls.Label lblPosFee;
		protected System.Web.UI.WebControls.Label lblRelationReceiptCode;
		protected System.Web.UI.WebControls.Label lblReceiver;
		protected System.Web.UI.WebControls.DropDownList ddlInBank;
		protected System.Web.UI.WebControls.DropDownList ddlInAccount;
		protected System.Web.UI.WebControls.Label lblFundUsage;
		protected System.Web.UI.WebControls.DropDownList ddlFundUsage;
		protected System.Web.UI.WebControls.ImageButton ibtConfirm;
		protected System.Web.UI.WebControls.Label lblRemark;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.DropDownList ddlReceiptBookCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator6;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvddlReceiptBookCode;
		protected System.Web.UI.WebControls.Label lblTitle;
		/// <summary>
		/// These text boxes carry contract, product, project, company, receipt and process IDs from
		/// the first load to later postbacks, where the handlers parse them back with int.Parse.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtExchangeProductID;
		protected System.Web.UI.WebControls.TextBox txtProductType;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		protected System.Web.UI.WebControls.TextBox txtCompanyID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtProductID;
		protected System.Web.UI.WebControls.TextBox txtReceiptID;
		protected System.Web.UI.WebControls.Label lblExchangeHouse;
		protected System.Web.UI.WebControls.TextBox txtExchangeHouse;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div3;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.Label lblReceiptDate;
		protected System.Web.UI.WebControls.TextBox txtReceiptDate;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
		protected System.Web.UI.WebControls.Label lblConvertAmount_C;
		protected System.Web.UI.WebControls.Label lblConvertAmount_L;
		protected System.Web.UI.WebControls.TextBox txtConvertAmount_C;
		protected System.Web.UI.WebControls.TextBox txtConvertAmount_L;
		protected System.Web.UI.WebControls.TextBox txtsCurrencySystem;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.ImageButton ibtModify;
		protected System.Web.UI.WebControls.Label lblDateTime;
		protected System.Web.UI.WebControls.TextBox txtDateTime;
		protected System.Web.UI.WebControls.ImageButton ibtPrint;
		protected System.Web.UI.WebControls.Label lbldtGetInDate;
		protected System.Web.UI.WebControls.TextBox txtdtGetInDate;
		protected System.Web.UI.WebControls.RangeValidator rgvdtGetInDate;
        protected System.Web.UI.WebControls.RangeValidator rgvReceiptCode;
		protected System.Web.UI.WebControls.ImageButton ibtCheck;
		protected System.Web.UI.WebControls.Label lblLateFeeToPay;
		protected System.Web.UI.WebControls.DropDownList ddlOutBank;
        protected System.Web.UI.WebControls.ImageButton ibtClose;
		/// <summary>
		/// Written as a side effect by GetRecieptCode, GetRecieptCodes and SetReceiptCodeRang, so
		/// it holds the prefix of whichever receipt book was looked up last.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPrefixCode;
        #endregion  控件定义
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{	
				// Each client-side confirm returns false when the user declines, and that stops
				// the postback, so the server handler never runs.
				ibtCancel.Attributes["OnClick"]="javascript:return confirm('确认作废？');";	
				ibtConfirm.Attributes["OnClick"] = "javascript:return confirm('确认操作？');";
				ibtModify.Attributes["OnClick"] = "javascript:return confirm('确认修改？');";
				// Starts the resubmission counter that ibtConfirm_Click compares with the posted
				// FormSubmit field; a save goes ahead only while the posted value is larger than
				// this.
				Session["FormSubmit"] = 1;

						
				// A missing parameter leaves the ID at 0, and 0 means "none" everywhere later (new
				// receipt, no process, no contract). A parameter that is not numeric makes
				// int.Parse throw.
				int nReceiptID =0;
				if (Request.Params["nReceiptID"] != null)
					nReceiptID =int.Parse(Request.Params["nReceiptID"].ToString());//取出收据ID
				txtReceiptID.Text = nReceiptID.ToString();//设置收据ID

				int nContractID=0;
				if (Request.Params["nContractID"] != null)
					nContractID = int.Parse(Request.Params["nContractID"].ToString());//取出合同ID
				txtContractID.Text=nContractID.ToString();//设置合同ID

				int nProductType=0;
				if (Request.Params["nProductType"] != null)
					nProductType=int.Parse(Request.Params["nProductType"].ToString());
				txtProductType.Text = nProductType.ToString();//设置产品类型ID

				int nProcessID=0;
				if (Request.Params["nProcessID"] != null)
					nProcessID = int.Parse(Request.Params["nProcessID"].ToString());//取出流程ID
				txtProcessID.Text = nProcessID.ToString();//设置流程ID

				int nCompanyID=0;
				int nProjectID=0;


				// With no contract nothing is bound, so every drop-down stays empty and the
				// receipt-code prefill at the end of the method is skipped because SelectedIndex
				// is -1.
				if (nContractID != 0)//合同相关信息绑定
				{
					txtReceiver.Text=Session["sUserName"].ToString();
					txtReceiptDate.Text=DateTime.Now.ToShortDateString();

					// Each product type loads its own contract record, then stores project,
					// product and company IDs, binds the lists for that company and project, and
					// sets the paid-for item, payer and contract currency.
					switch (nProductType)  
					{
						case (int)CALDETEC.Common.Constants.ProductType.House:
						{
							ContractsDetail c = new ContractsDB().GetContractsInfo(nContractID);
							nProjectID=c.nProjectID;
							txtProjectID.Text = nProjectID.ToString();
							txtProductID.Text = c.nHouseID.ToString();
							nCompanyID = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID).nCompanyID;
							txtCompanyID.Text = nCompanyID.ToString();
							ddlAllBind(nCompanyID,nProjectID);
							txtPayHouse.Text = c.sHouseName;
							txtPayer.Text = c.sCustomerName;
							txtsCurrencySystem.Text = c.sCurrencySystemCode;
							break;
						}
						case (int)CALDETEC.Common.Constants.ProductType.Parking:
						{
							ParkingContractsDetail c = new ParkingContractsDB().GetParkingContractsInfo(nContractID);
							nProjectID = c.nProjectID;
							txtProjectID.Text = nProjectID.ToString();
							txtProductID.Text = c.nParkingID.ToString();
							nCompanyID = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID).nCompanyID;
							txtCompanyID.Text = nCompanyID.ToString();
							ddlAllBind(nCompanyID,nProjectID);
							lblPayHouse.Text="交款车位";
							txtPayHouse.Text = c.sParkingCode;
							txtPayer.Text = c.sCustomerName;
							txtsCurrencySystem.Text = c.sCurrencySystemCode;
							break;
						}
						case (int)CALDETEC.Common.Constants.ProductType.Fitment:
						{
							FitmentContractsDetail c = new FitmentContractsDB().GetFitmentContractsInfo(nContractID);
							nProjectID = c.nProjectID;
							txtProjectID.Text = nProjectID.ToString();
							txtProductID.Text = c.nFitmentID.ToString();
							nCompanyID = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID).nCompanyID;
							txtCompanyID.Text = nCompanyID.ToString();
							ddlAllBind(nCompanyID,nProjectID);
							// A fitment contract takes its house name and customer from the
							// contract that nContractID points to, which is loaded twice here.
							txtPayHouse.Text = new ContractsDB().GetContractsInfo(c.nContractID).sHouseName;
							txtPayer.Text = new ContractsDB().GetContractsInfo(c.nContractID).sCustomerName;
							txtsCurrencySystem.Text = c.sCurrencySystem;
							break;
						}
						case (int)CALDETEC.Common.Constants.ProductType.Precedency:
						{
							PrecedencyContractsDetail c = new PrecedencyContractsDB().GetPrecedencyContractsInfo(nContractID);
							nProjectID = c.nProjectID;
							txtProjectID.Text = nProjectID.ToString();
							txtProductID.Text = c.nHouseID.ToString();
							nCompanyID = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID).nCompanyID;
							txtCompanyID.Text = nCompanyID.ToString();
							ddlAllBind(nCompanyID,nProjectID);
							txtPayHouse.Text = new HousesDB().sGetHouseName(c.nHouseID);
							txtPayer.Text = c.sCustomerName;

							// Clears the selection and then looks for the "诚意金" item by text. If
							// the item is missing, FindByText returns null, the exception is
							// swallowed and no fund usage stays selected.
							ddlFundUsage.SelectedIndex=-1;
							try
							{
								ddlFundUsage.Items.FindByText("诚意金").Selected =true;
							}
							catch{}

							txtsCurrencySystem.Text = c.sCurrencySystem;
							break;
						}
					}

					txtDateTime.Text=DateTime.Today.ToShortDateString();

					//滞纳金计算
					try
					{
						// Late fee outstanding for the contract, shown to two decimals and turned
						// red when positive. A failure is only logged, so the label keeps its
						// markup text.
						decimal dlLateFeeToPay=new ProcessDB().GetLateFeeToPayToContractID(nContractID,nProductType);
						lblLateFeeToPay.Text=dlLateFeeToPay.ToString("n2",nfi);//显示滞纳金
						if (dlLateFeeToPay >0)
							lblLateFeeToPay.ForeColor=Color.Red;
					}
					catch(Exception ex)
					{
						TraceDebug.nWriteLog((int)CALDETEC.Common.Constants.LogType.DebugLog,"收款页面","滞纳金是否存在:", ex.Message);
					}


					// When the page is opened from a process, the amount defaults to what is still
					// unpaid on that process, and the converted amounts are worked out straight
					// away.
					if (txtProcessID.Text !="0")//付款流程付款
					{
						ProcessEntryDetail c = new ProcessDB().GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
						txtMoneyPayed.Text=c.dlMoneyPayLeft.ToString("n2",nfi);

						// For booking, signing, backup-signing and room-change operations the fund
						// usage defaults to the "房款" item, chosen by its text; a missing item is
						// ignored the same way as above.
						switch (c.nSystemOperateID)//根据进程进行上次选择
						{
							//预定
							case (int)CALDETEC.Common.Constants.SystemOperate.SalesHouseBooking2:
							//签约
							case (int)CALDETEC.Common.Constants.SystemOperate.SalesHouseContractRegister2:
							//补签
							case (int)CALDETEC.Common.Constants.SystemOperate.SalesHouseBackupContract:
							//换房签
							case (int)CALDETEC.Common.Constants.SystemOperate.SalesHouseRenewContract:
							{
								ddlFundUsage.SelectedIndex=-1;
								try
								{
									ddlFundUsage.Items.FindByText("房款").Selected =true;
								}
								catch{}
								break;
							}
						}

						CalConvertAmount();
					}

					// Runs after the fund usage may have changed, so the docket reflects the
					// default usage chosen above.
					FillDocket();


					// An existing receipt opens in edit mode. Amount, currency, payment method,
					// banks and POS fields are locked. Docket, receipt code, related code, remark
					// and dates stay editable for ibtModify_Click. Confirm is hidden; cancel,
					// check and modify are shown.
					if (txtReceiptID.Text !="0")
					{
                        lblHistoryStatus.Visible = true;
                        txtHistoryStatus.Visible = true;
						txtPayHouse.Enabled=false;
						ddlFundUsage.Enabled=false;
						ddlPayMethod.Enabled=false;
						txtPayer.Enabled=false;
						ddlCurrencySystemPayed.Enabled=false;
						txtMoneyPayed.Enabled=false;
						ddlInBank.Enabled=false;
						ddlPayMethod.Enabled=false;
						ddlOutBank.Enabled=false;
						ddlInAccount.Enabled=false;
						txtPosFeeRate.Enabled=false;
						txtPosFee.Enabled=false;
						txtReceiver.Enabled=false;
                        txtdtGetInDate.Enabled = true;

						ibtConfirm.Visible=false;
						ibtCancel.Visible=true;
                        ibtCheck.Visible = true;
						ibtModify.Visible=true;

			
						// Every selection is cleared before it is set from the stored receipt, so
						// no default picked above survives. CalConvertAmount runs after the
						// currency and amount are set because it reads both from the controls.
						ReceiptsDetail c = new ReceiptsDB().GetReceiptsInfo(  int.Parse(txtReceiptID.Text)  );
						if (c != null)
						{
							txtDateTime.Text=c.dtCreateDate.ToShortDateString();
							if (c.nPayedMannerID != 0)
							{
								ddlPayMethod.SelectedIndex =-1;
								ddlSelected(ddlPayMethod, c.nPayedMannerID.ToString());
							}
												
							ddlFundUsage.SelectedIndex=-1;
							ddlSelected(ddlFundUsage, c.sFundUsageIDs);
                            
							ddlCurrencySystemPayed.SelectedIndex =-1;
							// The currency is matched by its displayed code, not by the item
							// value, because the receipt stores the code text.
							ddlCurrencySystemPayed.Items.FindByText(c.sPayedCurrencySystemCode).Selected=true                                                                                                                                                         ;
							txtMoneyPayed.Text=c.dlMoneyPayed.ToString("n2",nfi) ;
							CalConvertAmount();

							// The account list depends on the bank, so it is rebound for the
							// stored bank before the stored account number is selected by text.
							if (c.nBankID != 0)
							{
								ddlInBank.SelectedIndex =-1;
								ddlSelected(ddlInBank, c.nBankID.ToString());
								InBankAccountBind();
							}

							if (c.sAccountNo !=null && c.sAccountNo.Trim() != "")
							{
								ddlInAccount.SelectedIndex =-1;
								ddlInAccount.Items.FindByText(c.sAccountNo).Selected=true;
							}

							// A stored book that is not in the list (for example a book for
							// another company) leaves nothing selected. The exception is swallowed
							// and the range validator keeps its markup values.
							try
							{
								ddlReceiptBookCode.SelectedIndex =-1;
								ddlSelected(ddlReceiptBookCode,c.nReceiptBookID.ToString());
								SetReceiptCodeRang();
							}
							catch{}

							txtHistoryStatus.Text=c.sReceiptStatusName;

							// Void and check are offered only for a receipt whose status is Valid;
							// other statuses hide both buttons.
							if (c.nReceiptStatus == (int)CALDETEC.Common.Constants.ReceiptStatus.Valid)
							{
								ibtCancel.Visible = true;
                                ibtCheck.Visible = true;
							}
							else
							{
								ibtCancel.Visible = false;
                                ibtCheck.Visible = false;
							}

									
							txtDocket.Text=c.sDocket.ToString();
							txtPayer.Text=c.sPayer;
							txtReceiptCode.Text=c.sReceiptCode;
							txtReceiver.Text=c.sReceiver;
							txtRelationReceiptCode.Text=c.sRelationReceiptCode;
							txtRemark.Text=c.sRemark;
							txtReceiptDate.Text = c.dtReceiptDate.ToShortDateString();

							txtPosFeeRate.Text=c.dlPosFeeRate.ToString();
							txtPosFee.Text=c.dlPosFee.ToString();

							// The transfer bank is stored as a name, and ddlSelected matches it
							// against item values.
							ddlSelected(ddlOutBank,c.sTransferBankName);
						}
						
					}
				}

				// Only a new receipt with a receipt book selected gets a suggested next code.
				// GetRecieptCode returns "" and shows an alert when that book has no usable code
				// left.
				if (txtReceiptID.Text=="0" &&  ddlReceiptBookCode.SelectedIndex >=0) txtReceiptCode.Text=GetRecieptCode(int.Parse(ddlReceiptBookCode.SelectedItem.Value));
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the event handlers before base.OnInit, so they are in place
		/// before the Load event fires.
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
			this.ddlReceiptBookCode.SelectedIndexChanged += new System.EventHandler(this.ddlReceiptBookCode_SelectedIndexChanged);
			this.ddlFundUsage.SelectedIndexChanged += new System.EventHandler(this.ddlFundUsage_SelectedIndexChanged);
			this.ddlPayMethod.SelectedIndexChanged += new System.EventHandler(this.ddlPayMethod_SelectedIndexChanged);
			this.ddlCurrencySystemPayed.SelectedIndexChanged += new System.EventHandler(this.ddlCurrencySystemPayed_SelectedIndexChanged);
			this.txtMoneyPayed.TextChanged += new System.EventHandler(this.txtMoneyPayed_TextChanged);
			this.ddlInBank.SelectedIndexChanged += new System.EventHandler(this.ddlInBank_SelectedIndexChanged);
			this.ddlInAccount.SelectedIndexChanged += new System.EventHandler(this.ddlInAccount_SelectedIndexChanged);
			this.ibtConfirm.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConfirm_Click);
			this.ibtModify.Click += new System.Web.UI.ImageClickEventHandler(this.ibtModify_Click);
            this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
            this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
            this.ibtPrint.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrint_Click);
            this.ibtCheck.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCheck_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion

		/// <summary>
		/// 绑定下拉列表
		/// </summary>
		/// <param name="nCompanyID">公司</param>
		/// <param name="nProjectID">楼盘</param>
		private void ddlAllBind(int nCompanyID,int nProjectID)
		{
			
			//收据本
			ReceiptBooksDetail[] c= new ReceiptBooksDB().GetReceiptBooksInfo("*","nCompanyID" ,"=" + nCompanyID.ToString() );
			// The array of receipt books becomes a DataTable so that rows can be removed before
			// binding.
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(c ,typeof(ReceiptBooksDetail));
			
			ddlReceiptBookCode.DataTextField="sBookCode";
			ddlReceiptBookCode.DataValueField="nReceiptBookID";
			try
			{
				// Only for a new receipt, books with no unused code are dropped. Edit mode keeps
				// them so that a receipt from an exhausted book can still show its book. The i--
				// re-checks the row that moves into index i after RemoveAt.
				if (dt!=null && txtReceiptID.Text.Trim() =="0")
				{
					for (int i=0; i<dt.Rows.Count;i++)
					{
						//去掉没有收据号的收据本
						if (  GetRecieptCodes(int.Parse(dt.Rows[i]["nReceiptBookID"].ToString())) == ""    )
						{
							dt.Rows.RemoveAt(i);
							i--;
						}
                    }
                    // AcceptChanges is called after the loop. Errors inside the filter are
                    // swallowed, so the list may end up only partly filtered.
                    dt.AcceptChanges();
				}
			}
			catch{}
			
			ddlReceiptBookCode.DataSource =dt;
			ddlReceiptBookCode.DataBind();
			// Called after binding so the range validator and prefix follow the first listed book.
			// This also resets txtPrefixCode, which the filter loop's GetRecieptCodes calls
			// overwrote.
			SetReceiptCodeRang();
			
			//费用用途
			FundTypesDetail[] f= new CALDETEC.BusinessRules.FundTypesMng().rGetFundTypesInfo(nCompanyID);
			DataTable dt1 = ArraryToDataTable.rConvertArraryToDataTable(f ,typeof(FundTypesDetail));
			
			ddlFundUsage.DataTextField="sFundTypeName";
			ddlFundUsage.DataValueField="nFundTypeID";

			// Both rows go in at index 0, so the blank row ends up first and "通用" (value -1)
			// second, ahead of the company's fund types.
			DataRow drNew2 =dt1.NewRow() ;
			drNew2["sFundTypeName"]="通用";
			drNew2["nFundTypeID"]="-1";
			dt1.Rows.InsertAt(drNew2,0);

			drNew2 =dt1.NewRow() ;
			drNew2["sFundTypeName"]="";
			drNew2["nFundTypeID"]="";
			dt1.Rows.InsertAt(drNew2,0);

			ddlFundUsage.DataSource =dt1;
			ddlFundUsage.DataBind();

			//币值体系
			 CurrencySystemsDetail[] currency = new CurrencySystemsDB().rGetCurrencySystemsByProject(nProjectID);
			DataTable dt2 = ArraryToDataTable.rConvertArraryToDataTable(currency, typeof(CurrencySystemsDetail));
			ddlCurrencySystemPayed.DataTextField="sCurrencySystemCode";
			ddlCurrencySystemPayed.DataValueField="nID";
			ddlCurrencySystemPayed.DataSource=dt2;
			ddlCurrencySystemPayed.DataBind();
			// Clears any selection on the freshly bound currency list.
			ddlCurrencySystemPayed.SelectedIndex = -1;

			//付款方式
			PayedMannersDetail[] d = new PayedMannersDB().GetPayedMannersInfo("*","nCompanyID","=" + nCompanyID.ToString() );
			DataTable dt3 = ArraryToDataTable.rConvertArraryToDataTable(d, typeof(PayedMannersDetail));
			ddlPayMethod.DataTextField="sPayedMannerName";
			ddlPayMethod.DataValueField="nPayedMannerID";
			ddlPayMethod.DataSource=dt3;
			ddlPayMethod.DataBind();

			//收款银行
			BanksDetail[] b = new BanksDB().GetBanksInfo("*","nCompanyID", "=" + nCompanyID.ToString());
			DataTable dt4 = ArraryToDataTable.rConvertArraryToDataTable(b ,typeof(BanksDetail));
			ddlInBank.DataTextField="sBankName";
			ddlInBank.DataValueField="nBankID";
			ddlInBank.DataSource=dt4;
			ddlInBank.DataBind();

			//收款账号
			InBankAccountBind();
			PayMethodSelect();
		}

		private void ddlInBank_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			InBankAccountBind();
		}

		private void ddlInAccount_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}
	
		/// <summary>
		/// Rebinds the account list for the selected bank, replacing any items, including a blank
		/// one PayMethodSelect may have inserted. An empty bank list leaves the accounts as they
		/// are.
		/// </summary>
		private void InBankAccountBind()//收款银行帐号绑定
		{
			//收款账号
			if (ddlInBank.SelectedItem != null)
			{
				int nBankID = int.Parse(ddlInBank.SelectedItem.Value);

				BankAccountsDetail[] f = new BankAccountsDB().GetBankAccountsInfo("*","nBankID","=" + nBankID.ToString() );
				DataTable dt1 = ArraryToDataTable.rConvertArraryToDataTable(f ,typeof(BankAccountsDetail));
				ddlInAccount.DataTextField="sBankAccountCode";
				ddlInAccount.DataValueField="nBankAccountID";
				ddlInAccount.DataSource=dt1;
				ddlInAccount.DataBind();
			}
		}

		/// <summary>
		/// Copies the selected account's POS rate and sets fee = rate × amount; for example, a rate
		/// of 0.01 and an amount of 5000 give 50. An empty amount makes decimal.Parse throw.
		/// </summary>
		private void InBankAccountSelect()
		{
			if (ddlInAccount.SelectedItem != null)
			{
				int nBankAccountID = int.Parse(ddlInAccount.SelectedItem.Value);

				BankAccountsDetail c = new BankAccountsDB().GetBankAccountsInfo(nBankAccountID);
				txtPosFeeRate.Text=c.dlPosRate.ToString();
				txtPosFee.Text=(c.dlPosRate*decimal.Parse(txtMoneyPayed.Text)).ToString();
			}
		}

		/// <summary>
		/// Returns to the payment list, filtered to the contract when a contract ID can be parsed;
		/// an empty or invalid ID goes to the unfiltered list.
		/// </summary>
		private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int i=0;
			try
			{
				i = int.Parse(txtContractID.Text);
			}
			catch{}

			if (i != 0)
				Response.Redirect("PaymentOperate.aspx?nContractID=" + i + "&nProductType=" +  txtProductType.Text);
			else
				Response.Redirect("PaymentOperate.aspx");
		}


		private void ibtConfirm_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int i=0;
			try
			{
				i = int.Parse(txtContractID.Text);
			}
			catch{}

			// A save runs only when the posted FormSubmit field is larger than the session
			// counter. The counter is then raised, so the same posted value is refused next time.
			// A missing field converts to 0, fails the test, and the page just redirects without
			// saving.
			if (Convert.ToInt32(Request.Form["FormSubmit"]) > (int)Session["FormSubmit"])
			{
				Session["FormSubmit"]=(int)Session["FormSubmit"]+1;
				
				ReceiptsDetail c = new ReceiptsDetail();


				// The receipt is built from the form. decimal.Parse, DateTime.Parse and
				// SelectedItem throw on an empty amount, a bad date or an empty list, and nothing
				// here catches those.
				c.dlMoneyPayed= decimal.Parse(txtMoneyPayed.Text);
				c.dtCreateDate=DateTime.Today; 
				c.dtReceiptDate=DateTime.Parse(txtReceiptDate.Text);
				c.nPayedMannerID=int.Parse(ddlPayMethod.SelectedItem.Value);
				c.nProductID=int.Parse(txtProductID.Text);
				c.nProductType=int.Parse(txtProductType.Text);
				c.nProjectID=int.Parse(txtProjectID.Text);
				c.nReceiptBookID=int.Parse(ddlReceiptBookCode.SelectedItem.Value);
				c.nUserID=int.Parse(Session["nUserID"].ToString());
				c.sDocket=txtDocket.Text;
				c.sFundUsageIDs =ddlFundUsage.SelectedItem.Value;
				c.sFundUsageNames=ddlFundUsage.SelectedItem.Text;
				c.sPayedCurrencySystemCode=ddlCurrencySystemPayed.SelectedItem.Text;
				c.sPayer=txtPayer.Text;

				c.sReceiptCode=txtReceiptCode.Text;
				c.sReceiver=txtReceiver.Text;
				c.sRelationReceiptCode=txtRelationReceiptCode.Text;
				c.sRemark=txtRemark.Text;
				

				try
				{
					// A receipt code already used in the same book stops the save.
					// CheckRecieptCode has already written the alert, and the method returns with
					// no redirect.
					if (txtReceiptCode.Text.Trim() != "" &&  CheckRecieptCode(int.Parse(ddlReceiptBookCode.SelectedItem.Value),txtReceiptCode.Text.Trim()))
						return;
				}
				catch(Exception ex)
				{
					TraceDebug.nWriteLog((int)CALDETEC.Common.Constants.LogType.DebugLog, "收据查看", "检验收据编号是否存在:"  ,ex.Message);
				}

				c.nReceiptStatus =  (int)CALDETEC.Common.Constants.ReceiptStatus.Valid;

				try
				{
					//进账汇率 & 出账汇率
					CurrencySystemsDB nCurrencySystemsDB = new CurrencySystemsDB();
					string[] sColumnList = {"*"};
					string[] sConditionColumnList ={"nCompanyID", "sCurrencySystemCode"};
					// The company ID is parsed back to an int and quotes in the currency code are
					// doubled before both go into the query conditions.
					string[] sConditionValueList ={"=" + int.Parse(txtCompanyID.Text).ToString() ,"='" + c.sPayedCurrencySystemCode.Replace("'","''") +"'"};
					CurrencySystemsDetail[] f = nCurrencySystemsDB.GetCurrencySystemsInfo(sColumnList ,sConditionColumnList,sConditionValueList);

					// Uses the first matching currency system. No match throws on f[0], which
					// lands in the catch: an alert is shown and nothing is saved.
					c.dlInExchangeRate = f[0].dlInExchangeRate ;
					c.dlOutExchangeRate = f[0].dlOutExchangeRate;

					// The stored converted amount is the project-currency figure that
					// CalConvertAmount put in txtConvertAmount_L.
					c.dlConvertAmount=decimal.Parse(txtConvertAmount_L.Text);
					c.nContractID=int.Parse(txtContractID.Text);

				}
				catch(Exception ex)
				{
					TraceDebug.nWriteLog((int)CALDETEC.Common.Constants.LogType.DebugLog, "收款页面", "汇率换算:", ex.Message);
					Response.Write("<script language= javascript>alert('汇率换算错误！');</script>");
					return;
				}
	
				//收款账号信息，付款方式(现金和减免的收款账户信息为空，不录收款账号，收款日期为交易日期）
				if (ddlPayMethod.SelectedItem.Text != "现金" && ddlPayMethod.SelectedItem.Text != "减免")
				{
					try
					{
						c.nBankID =int.Parse(ddlInBank.SelectedItem.Value);
						c.sAccountNo=ddlInAccount.SelectedItem.Text;
					}
					catch{}

					c.dlPosFeeRate=decimal.Parse(txtPosFeeRate.Text);
					// The fee is recomputed from the rate and the amount, so a hand-edited
					// txtPosFee is not used; for example, 0.006 × 10000 = 60.
					c.dlPosFee=c.dlPosFeeRate*c.dlMoneyPayed;

					try
					{
						c.sTransferBankName=ddlOutBank.SelectedItem.Text;
					}
					catch{}
					try
					{
						c.dtGetInDate=DateTime.Parse(txtdtGetInDate.Text);
					}
					catch{}
				}


				//操作－两种情况：补录记录和流程付款
				int nDBFlag=0;
				// A standalone entry (process ID 0) goes through nPayment. A process payment goes
				// through nPaymentForProcess and then CheckContractStatus, whose alert appears
				// only when its call returns a negative code.
				if (txtProcessID.Text == "0")
					nDBFlag=new FinancialMng().nPayment(c , int.Parse(txtContractID.Text),this.rOperatorDetail);
				else  //流程付款可改变流程状态
				{
					nDBFlag=new FinancialMng().nPaymentForProcess(c , int.Parse(txtContractID.Text), int.Parse(txtProcessID.Text),this.rOperatorDetail);
					CheckContractStatus();
				}


				//数据操作没有成功，提示操作人员
				if (nDBFlag <0)
				{
					ErrorInformationsDetail props = new ErrorInformationsDB().GetErrorInformationsInfo(nDBFlag);
					if (props != null)
					{
						string myScript = "<script language= javascript>alert('操作数据库错误：" + props.sErrorDescription + "');</script>";
						Response.Write(myScript);
					}
					return;
				}

			}



			// Reached after a successful save and also when the resubmission check refuses the
			// post; both return to the payment list.
			if (i != 0)
				Response.Redirect("PaymentOperate.aspx?nContractID=" + i + "&nProductType=" +  txtProductType.Text);
			else
				Response.Redirect("PaymentOperate.aspx");

		}

		//取得指定收据本的收据号并检查
		private string GetRecieptCode(int nBookID)
		{
			// Gets the next code for the book with the book's prefix and receives the book's end
			// code through the ref argument. The code is accepted only when it is non-empty and
			// not greater than the end code by string comparison; for example, "A0100" against end
			// "A0099" is rejected.
			string sReceiptCode = "";
			string sEndReceiptCode = "";
			//实际收据本是设置前缀
			ReceiptBooksDetail rReceiptBooksDetail = new ReceiptBooksDB().GetReceiptBooksInfo(nBookID);
			txtPrefixCode.Text=rReceiptBooksDetail.sPrefixCode;
			string sPreCode=txtPrefixCode.Text;

			sReceiptCode = new ReceiptsDB().GetReceiptCode( nBookID ,ref  sEndReceiptCode, sPreCode);

			if (sEndReceiptCode.CompareTo(sReceiptCode) >= 0 & sReceiptCode!="")
				return sReceiptCode;
			else
			{
				// Same as GetRecieptCodes except for this alert, which is why ddlAllBind uses the
				// silent version while filtering books.
				Response.Write("<script language= javascript>alert('该收据本已经用完或者有不正确的收据号码！');</script>");
				return "";
			}
		}

		//取得指定收据本的收据号
		private string GetRecieptCodes(int nBookID)
		{
			string sReceiptCode = "";
			string sEndReceiptCode = "";
			//实际收据本是设置前缀
			ReceiptBooksDetail rReceiptBooksDetail = new ReceiptBooksDB().GetReceiptBooksInfo(nBookID);
			txtPrefixCode.Text=rReceiptBooksDetail.sPrefixCode;
			string sPreCode=txtPrefixCode.Text;

			sReceiptCode = new ReceiptsDB().GetReceiptCode( nBookID ,ref  sEndReceiptCode, sPreCode);

			if (sEndReceiptCode.CompareTo(sReceiptCode) >= 0 & sReceiptCode!="")
				return sReceiptCode;
			else
			{
				return "";
			}
		}

		//收据号的检验
		private bool  CheckRecieptCode(int nBookID ,string sReceiptCode)
		{
			// Returns true when another receipt in the book already has this code, and writes an
			// alert in that case.
			bool result =false;

			string[] sColumnList =new string[1];
			string[] sConditionColumnList =new string[2];
			string[] sConditionValueList =new string[2];

			// In edit mode a third condition excludes the receipt being edited, so keeping its own
			// code does not count as a duplicate.
			if (txtReceiptID.Text.Trim() != "0" && txtReceiptID.Text.Trim() != "")
			{
				sConditionColumnList=new string[3] ;
				sConditionValueList=new string [3] ;

				sConditionColumnList[2]="nReceiptID";
				sConditionValueList[2] ="<>" + int.Parse(txtReceiptID.Text.Trim()).ToString();
			}

			sColumnList[0]="sReceiptCode";
			sConditionColumnList[0]="nReceiptBookID";
			sConditionColumnList[1]="sReceiptCode";
			sConditionValueList[0]="=" + nBookID.ToString();
			// The code is quoted with its single quotes doubled. The conditions look like "=5" and
			// "='A0012'".
			sConditionValueList[1]="='" + sReceiptCode.Replace("'","''") + "'";

			ReceiptsDetail[] recieptCode= new ReceiptsDB().GetReceiptsInfo(sColumnList , sConditionColumnList , sConditionValueList);

			if (recieptCode !=null && recieptCode.Length > 0)
			{
					Response.Write("<script language= javascript>alert('此收据编号已存在！');</script>");
					result=true;
			}
		
			return result;
		}

		private void ddlPayMethod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			PayMethodSelect();
		}
		
		/// <summary>
		/// Runs on every change of payment method and at the end of ddlAllBind. It does nothing
		/// when the method list is empty.
		/// </summary>
		private void PayMethodSelect()
		{
			if (ddlPayMethod.SelectedItem != null)
			{
				//现金和减免不填写线上信息
				if (ddlPayMethod.SelectedItem.Text == "现金" || ddlPayMethod.SelectedItem.Text == "减免")
				{
					lbldtGetInDate.Visible=false;
					txtdtGetInDate.Visible=false;
				
					try
					{
						if (ddlInBank.Items[0].Text !="")
						{
							ddlInBank.Items.Insert(0, ""); 
							ddlInBank.SelectedIndex =0;
						}
					}
					catch{}
					try
					{
						if (ddlInAccount.Items[0].Text !="")
						{
							ddlInAccount.Items.Insert(0, ""); 
							ddlInAccount.SelectedIndex = 0; 
						}
					}
					catch{}
				
					// The bank lists themselves are not disabled here; only the POS fields and the
					// transfer bank are.
					txtPosFeeRate.Enabled=false;
					txtPosFee.Enabled=false;
					ddlOutBank.Enabled=false;
				}
				else
				{
					lbldtGetInDate.Visible=true;
					txtdtGetInDate.Visible=true;

					ddlInBank.Enabled=true;
					ddlInAccount.Enabled=true;

					txtPosFeeRate.Enabled=true;
					txtPosFee.Enabled=true;
					ddlOutBank.Enabled=true;

					try
					{
						// Any other method removes the blank first entry again and selects the
						// first real bank and account, which does not rebind the accounts for that
						// bank.
						if (ddlInBank.Items[0].Text =="")
						{
							ddlInBank.Items.RemoveAt(0); 
							ddlInBank.SelectedIndex =0;
						}
					}
					catch{}

					try
					{
						if (ddlInAccount.Items[0].Text =="")
						{
							ddlInAccount.Items.RemoveAt(0); 
							ddlInAccount.SelectedIndex = 0; 
						}
					}
					catch{}
				}
			}
		}

		private int CheckContractStatus()
		{
			// Asks ContractsMng to clear special contract status after a process payment. A
			// negative result is shown as a database error; any non-zero result maps to -1 and
			// zero maps to 0.
			int nContractID = int.Parse(txtContractID.Text);
			int nProductType= int.Parse(txtProductType.Text);
			OperatorDetail rCommRdrp = this.rOperatorDetail;

			int nDBResult= new ContractsMng().nCancelSpecialStatusContract(nContractID , nProductType, rCommRdrp);
			if(nDBResult <0)
			{
				CALDETEC.Common.Data.ErrorInformationsDetail props=new ErrorInformationsDB().GetErrorInformationsInfo(nDBResult);
				if (props!=null)
				{
					string myScript = "<script language= javascript>alert('操作数据库错误：" + props.sErrorDescription +"');</script>";
					Response.Write(myScript);
				}
			}

			if (nDBResult != 0) //合同解约
					return -1 ;
				else				
					return 0;
		}

		/// <summary>
		/// Fills two converted amounts: _C in the contract's currency and _L in the project's first
		/// listed currency. Each is the amount times the rate between the paid currency and the
		/// target; for example, 1000 at a rate of 0.9 shows "900.00". It also refreshes the POS
		/// fee.
		/// </summary>
		private void CalConvertAmount()
		{
			try
			{
				int  nProjectID = int.Parse(txtProjectID.Text) ;	
				string sSourceCurrencySystemCode = txtsCurrencySystem.Text;//合同录入进来的币值
				CurrencySystemsDetail[] c = new CurrencySystemsDB().rGetCurrencySystemsByProject(nProjectID);
				string sCurrencySystemCode = c[0].sCurrencySystemCode ;		
				string sPaymentCurrencySystemCode = ddlCurrencySystemPayed.SelectedItem.Text;
				decimal dlMoneyPayed = decimal.Parse(txtMoneyPayed.Text);	


				int nCompanyID=new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID).nCompanyID; 
				decimal dlExchangeRate = new CurrencySystemsDB().dlExchangeRateTransfer(sPaymentCurrencySystemCode,sSourceCurrencySystemCode,nCompanyID);
					
				txtConvertAmount_C.Text = (dlMoneyPayed * dlExchangeRate ).ToString("n2",nfi);

				dlExchangeRate = new CurrencySystemsDB().dlExchangeRateTransfer(sPaymentCurrencySystemCode,sCurrencySystemCode,nCompanyID);
				txtConvertAmount_L.Text = (dlMoneyPayed * dlExchangeRate ).ToString("n2",nfi);

				txtPosFee.Text=(decimal.Parse(txtPosFeeRate.Text)*decimal.Parse(txtMoneyPayed.Text)).ToString();
		
			}
			catch
			{}
		}

		private void ddlCurrencySystemPayed_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CalConvertAmount();
		}

		private void txtMoneyPayed_TextChanged(object sender, System.EventArgs e)
		{
			CalConvertAmount();
		}

		private void ddlFundUsage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			FillDocket();
		}

		
		/// <summary>
		/// The validator range is updated before the new code is fetched; a book with nothing left
		/// shows an alert and clears the code box.
		/// </summary>
		private void ddlReceiptBookCode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetReceiptCodeRang();
			if (ddlReceiptBookCode.SelectedIndex >=0) txtReceiptCode.Text = GetRecieptCode(int.Parse(ddlReceiptBookCode.SelectedItem.Value));
		}
		

		//收据本设置
		private void SetReceiptCodeRang()
		{
			// Sets the validator bounds to the book's begin and end codes and the input length to
			// that of the end code. With no book selected the exception is swallowed and the old
			// bounds stay.
			try
			{
				int nBookID = int.Parse(ddlReceiptBookCode.SelectedItem.Value);
				ReceiptBooksDetail rProps = new ReceiptBooksDB().GetReceiptBooksInfo(nBookID);
				rgvReceiptCode.MinimumValue = rProps.sBeginCode;
				rgvReceiptCode.MaximumValue = rProps.sEndCode;
				rgvReceiptCode.ErrorMessage ="收据编号应在" + rProps.sBeginCode + "-" + rProps.sEndCode + "范围内！";
				txtReceiptCode.MaxLength=rProps.sEndCode.Length;
				txtPrefixCode.Text = rProps.sPrefixCode;
			}
			catch
			{}
		}

		//生成摘要
		private void FillDocket()
		{
			// The docket reads "收" + project name + paid-for item + fund usage text. The blank
			// usage row adds nothing, so the text then ends with the item name.
			int nProjectID = int.Parse(txtProjectID.Text);
			string sProjectName = new RealtyProjectsDB().GetRealtyProjectsInfo(nProjectID).sProjectName;

			txtDocket.Text="收" + sProjectName +  txtPayHouse.Text + ddlFundUsage.SelectedItem.Text ;
		}


		//作废操作
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nDBFlag =0;

			try
			{
                // Voiding goes through FinancialMng with the current operator. An exception shows
                // a generic alert, and a negative code shows the stored error description; both
                // leave the page open.
                nDBFlag = new FinancialMng().nReceiptCancel(int.Parse(txtReceiptID.Text), this.rOperatorDetail);
				TraceDebug.nWriteLog((int)CALDETEC.Common.Constants.LogType.DebugLog, "收据查看", "ibtCancel_Click作废－new ReceiptsDB().nModifyStatus"  ,"条件为nReceiptID＝" + txtReceiptID.Text);
			}
			catch(Exception ex)
			{
				TraceDebug.nWriteLog((int)CALDETEC.Common.Constants.LogType.DebugLog, "收据查看", "ibtCancel_Click作废", ex.Message);
				Response.Write("<script language= javascript>alert('系统错误：作废失败！');</script>");
				return;
			}
			if (nDBFlag <0)
			{
				ErrorInformationsDetail props = new ErrorInformationsDB().GetErrorInformationsInfo(nDBFlag);
				if (props != null)
					Response.Write("<script language= javascript>alert('系统错误：" + props.sErrorDescription + "');</script>");
				return;
			}
			//只有从收款界面才会执行
			int i=0;
			try
			{
				i = int.Parse(txtContractID.Text);
			}
			catch{}

			// Logs the return link before redirecting so the target can be traced.
			TraceDebug.nWriteLog((int)CALDETEC.Common.Constants.LogType.DebugLog,"收据查看","ibtCancel_Click作废","关闭时链接为PaymentOperate.aspx?nContractID=" + i + "&nProductType=" +  txtProductType.Text);
			
			if (i != 0)
				Response.Redirect("PaymentOperate.aspx?nContractID=" + i + "&nProductType=" +  txtProductType.Text);
			else
				Response.Redirect("PaymentOperate.aspx");
		}


		//修改操作
		private void ibtModify_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Reloads the stored receipt and overwrites only the fields left editable in edit
			// mode, so amount, bank and status keep their stored values.
			ReceiptsDB r = new ReceiptsDB();
			ReceiptsDetail props = r.GetReceiptsInfo( int.Parse(txtReceiptID.Text));


			props.sRelationReceiptCode = txtRelationReceiptCode.Text;
			props.sReceiptCode = txtReceiptCode.Text;
			props.sDocket=txtDocket.Text;
			props.sRemark = txtRemark.Text;
			props.dtReceiptDate=DateTime.Parse(txtReceiptDate.Text);

			try
			{
				// An empty or invalid get-in date keeps the stored value.
				props.dtGetInDate=DateTime.Parse(txtdtGetInDate.Text);
			}
			catch{}

			try
			{
				props.nReceiptBookID = int.Parse(ddlReceiptBookCode.SelectedItem.Value);

				// A duplicate code stops the update before anything is written. A parse failure
				// here is logged and the update still runs.
				if (txtReceiptCode.Text.Trim() != "" &&  CheckRecieptCode(int.Parse(ddlReceiptBookCode.SelectedItem.Value),txtReceiptCode.Text.Trim()))
					return;
			}
			catch(Exception ex)
			{
				TraceDebug.nWriteLog((int)CALDETEC.Common.Constants.LogType.DebugLog, "收据查看", "检验收据编号是否存在:"  ,ex.Message);
			}

			// A negative result shows an alert, but the process step below still runs and the page
			// does not redirect.
			int nDBFlag = r.nUpdateReceipts(props);
			TraceDebug.nWriteLog((int)CALDETEC.Common.Constants.LogType.DebugLog, "收据查看", "ibtModify_Click修改－new ReceiptsDB().GetReceiptsInfo"  ,"条件为nReceiptID＝" + txtReceiptID.Text);
			
			if (nDBFlag <0)
			{
				ErrorInformationsDetail props1 = new ErrorInformationsDB().GetErrorInformationsInfo(nDBFlag);
				if (props1 != null)
					Response.Write("<script language= javascript>alert('操作数据库错误：" + props1.sErrorDescription + "');</script>");
			}

			//更改流程相关数据
			try
			{
				// Finds the payment linked to this receipt and moves its process finish time to
				// the new receipt date. Only the first matching payment is used, and a failure is
				// only logged.
				string[] sColumnList ={"nProcessID"};
				string[] sConditionColumnList ={"nReceiptID"};
				string[] sConditionValueList ={ " = " + int.Parse(txtReceiptID.Text).ToString() };
				PaymentsDetail[]  arrPayments = new PaymentsDB().GetPaymentsInfo(sColumnList,sConditionColumnList,sConditionValueList );
				if (arrPayments != null && arrPayments.Length >0)
				{
					ProcessEntryDetail p = new ProcessDB().GetSaleProcessesInfo(arrPayments[0].nProcessID);
					p.dtFinishTime= DateTime.Parse(txtReceiptDate.Text);
					new ProcessDB().nUpdateSaleProcesses(p);
				}
			}
			catch(Exception ex)
			{
				TraceDebug.nWriteLog((int)CALDETEC.Common.Constants.LogType.ProcessLog, "收据查看：修改进程", "ibtModify_Click:"  ,ex.Message);
			}

		}

		//算账校验操作:根据款项变更进程状态
		private void ibtCheck_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Runs two adjustments in turn: the process payment tied to this receipt, then all
			// process payments of the contract. Neither result is shown, and any exception is only
			// logged.
			try
			{
				OperatorDetail rOperator = this.rOperatorDetail;
                
				int nReceiptID=int.Parse(txtReceiptID.Text);
                int nDBRsult=new FinancialMng().nAdjustProcessPaymentByReceipt(nReceiptID, rOperator);
                
				int nContractID=int.Parse(txtContractID.Text); 
				int nProductType=int.Parse(txtProductType.Text);//产品类型				
				nDBRsult=new ProcessDB().nAdjustProcessPayment(nContractID , nProductType);
			}
			catch
			{
				TraceDebug.nWriteLog((int)CALDETEC.Common.Constants.LogType.DebugLog, "收据", "ibtCheck_Click 收据校验错误");
			}
		}


		/// <summary>
		/// Selects the first item whose value equals ID. An empty ID or no match leaves the current
		/// selection untouched, so callers clear it first when they want nothing selected.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject , string ID)
		{
			if (ID !="")
			{
				for (int i=0;i<ddlObject.Items.Count;i++)
				{
					if (ID== ddlObject.Items[i].Value.ToString()) 
					{
						ddlObject.SelectedIndex=-1; 
						ddlObject.Items[i].Selected=true;
						break;
					}	  
				}
			}
		}

		private void ibtPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Passes the contract, product type and receipt IDs on to the print page; for a new
			// receipt the receipt ID is "0".
			Response.Redirect("ReceiptPrint.aspx?nContractID=" + txtContractID.Text + "&nProductType=" +  txtProductType.Text + "&nReceiptID=" + txtReceiptID.Text);
		}

	}
}
