/*
 * Shows a contract's payment totals and its receipts with money not tied to any payment, and
 * records a refund for each such receipt. Page_Load reads the contract id and product type on the
 * first request, keeps them in text boxes, and calls PageRefresh. PageRefresh fills the summary
 * fields, the party details and the receipt grid, then shows the first receipt through PaymentBind
 * and ReceiptsDisplay. Picking another grid row shows that receipt. ibtOutOfPayment_Click opens
 * the refund panel, ibtSubmit_Click writes the refunds, and PageClose returns to
 * PaymentOperate.aspx with the same contract.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.Financial.FinancialOperate
{
	/// <summary>
	/// Web page class built on PageBase; all state between requests lives in its controls, chiefly
	/// the txtContractID and txtProductType text boxes that postbacks parse back into numbers.
	/// </summary>
	public class OutOfPayment : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtProductType;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label lblHouseAllName;
		protected System.Web.UI.WebControls.TextBox txtHouseAllName;
		protected System.Web.UI.WebControls.Label lblCustomerName;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.Label lblTotalPaid;
		protected System.Web.UI.WebControls.TextBox txtTotalPaid;
		protected System.Web.UI.WebControls.Label lblPaymentTemplete;
		protected System.Web.UI.WebControls.TextBox txtPaymentTemplete;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.Label lblTotalPrices;
		protected System.Web.UI.WebControls.TextBox txtTotalPrices;
		protected System.Web.UI.WebControls.Label lblNoget;
		protected System.Web.UI.WebControls.TextBox txtNoget;
		protected System.Web.UI.WebControls.Label lblLeftCashAmount;
		protected System.Web.UI.WebControls.TextBox txtLeftCashAmount;
		protected System.Web.UI.WebControls.Label lblOtherTotal;
		protected System.Web.UI.WebControls.TextBox txtOtherTotal;
		protected System.Web.UI.WebControls.Label lblOtherNoget;
		protected System.Web.UI.WebControls.TextBox txtOtherNoget;
		protected System.Web.UI.WebControls.Label lblLastFee;
		protected System.Web.UI.WebControls.TextBox txtLastFee;
		protected System.Web.UI.WebControls.Label lblAllget;
		protected System.Web.UI.WebControls.TextBox txtAllget;
		protected System.Web.UI.WebControls.Label lblAllNoget;
		protected System.Web.UI.WebControls.TextBox txtAllNoget;
		protected System.Web.UI.WebControls.Label lblOutOfPayment;
		protected System.Web.UI.WebControls.TextBox txtOutOfPayment;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.ImageButton ibtClose;
		protected System.Web.UI.WebControls.Label txtsReceiptCode;
		protected System.Web.UI.WebControls.Label lblsReceiptCode;
        protected System.Web.UI.WebControls.DataGrid dgdPayment;
		protected System.Web.UI.WebControls.ImageButton ibtOutOfPayment;
		protected System.Web.UI.WebControls.TextBox txtReceiptID;
		protected System.Web.UI.WebControls.DataGrid dgdReceipt;
		protected System.Web.UI.WebControls.Label lbldtReceiptDate;
		protected System.Web.UI.WebControls.Label txtdtReceiptDate;
		protected System.Web.UI.WebControls.Label lblsPayedMannerName;
		protected System.Web.UI.WebControls.Label txtsPayedMannerName;
		protected System.Web.UI.WebControls.Label lblsPayedCurrencySystemCode;
		protected System.Web.UI.WebControls.Label txtsPayedCurrencySystemCode;
		protected System.Web.UI.WebControls.Label lblsDocket;
		protected System.Web.UI.WebControls.Label txtsDocket;
		protected System.Web.UI.WebControls.Label lblsFundUsageNames;
		protected System.Web.UI.WebControls.Label txtsFundUsageNames;
		protected System.Web.UI.WebControls.Label lblsInBankName;
		protected System.Web.UI.WebControls.Label txtsInBankName;
		protected System.Web.UI.WebControls.Label lblsInAccount;
		protected System.Web.UI.WebControls.Label txtsInAccount;
		protected System.Web.UI.WebControls.Label lblsReceiptBookCode;
		protected System.Web.UI.WebControls.Label txtsReceiptBookCode;
		protected System.Web.UI.WebControls.Label lbldlMoneyPayed;
		protected System.Web.UI.WebControls.Label txtdlMoneyPayed;
		protected System.Web.UI.WebControls.Label lblsPayer;
		protected System.Web.UI.WebControls.Label txtsPayer;
		protected System.Web.UI.WebControls.Label lblsTransferBankName;
		protected System.Web.UI.WebControls.Label txtsTransferBankName;
		protected System.Web.UI.WebControls.Label lblsRemark;
		protected System.Web.UI.WebControls.Label txtsRemark;
		protected System.Web.UI.WebControls.Label lblsRelationReceiptCode;
		protected System.Web.UI.WebControls.Label txtsRelationReceiptCode;
		protected System.Web.UI.WebControls.Label lbldlPosFeeRate;
		protected System.Web.UI.WebControls.Label txtdlPosFeeRate;
		protected System.Web.UI.WebControls.Label lbldlPosFee;
		protected System.Web.UI.WebControls.Label txtdlPosFee;
		protected System.Web.UI.WebControls.Label lblsReceiver;
		protected System.Web.UI.WebControls.Label lbldtCreateDate;
		protected System.Web.UI.WebControls.Label txtdtCreateDate;
		protected System.Web.UI.WebControls.Label lblsBackReceiptCode;
		protected System.Web.UI.WebControls.TextBox txtsBackReceiptCode;
		protected System.Web.UI.WebControls.Label lbldtBackReceiptDate;
		protected System.Web.UI.WebControls.TextBox txtdtBackReceiptDate;
		protected System.Web.UI.WebControls.Label lblsBackReceiptCreator;
		protected System.Web.UI.WebControls.TextBox txtsBackReceiptCreator;
		protected System.Web.UI.WebControls.Label lblsBackPayManner;
		protected System.Web.UI.WebControls.DropDownList ddlsBackPayManner;
		protected System.Web.UI.WebControls.ImageButton ibtSubmit;
		protected System.Web.UI.WebControls.Panel pnlBack;
		protected System.Web.UI.WebControls.Label txtsReceiver;

		/// <summary>
		/// Runs only on the first request, not on postbacks. A missing parameter becomes 0, but a
		/// non-numeric value makes int.Parse throw. The ids are written to text boxes so that the
		/// close and submit handlers can read them on later postbacks.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				int	nContractID = 0;
				if(Request.Params["nContractID"] != null)	nContractID = int.Parse(Request.Params["nContractID"].ToString());
				txtContractID.Text = nContractID.ToString();
				int	nProductType = 0;
				if(Request.Params["nProductType"] != null)	nProductType = int.Parse(Request.Params["nProductType"].ToString());
				txtProductType.Text = nProductType.ToString();
				PageRefresh(nContractID, nProductType);
			}
		}

		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the handlers, including Page_Load, are
		/// attached before the base class raises its events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}

		/// <summary>
		/// Connects the grid's selection and the three image buttons to their handlers, and
		/// attaches Page_Load to Load.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdReceipt.SelectedIndexChanged += new System.EventHandler(this.dgdReceipt_SelectedIndexChanged);
			this.ibtOutOfPayment.Click += new System.Web.UI.ImageClickEventHandler(this.ibtOutOfPayment_Click);
			this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
			this.ibtSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		/// <summary>
		/// Fills the summary, party details and receipt grid for one contract. Each of the first
		/// two blocks catches its own failure and only writes a level-3 log, so a failed lookup
		/// leaves those fields at their markup values and the rest of the page still loads.
		/// </summary>
		public void PageRefresh(int nContractID, int nProductType)
		{
			//取得物业合同的收支信息
			try
			{
				ContractPaymentDetail rContractPayment = new FinancialDB().rStatContractPayment(nContractID, nProductType);
				txtTotalPrices.Text	= rContractPayment.dlTotalAmount.ToString();
				// Total other charges is the unpaid part plus the paid part: 1500 unpaid and 500
				// paid shows 2000.
				txtOtherTotal.Text=(rContractPayment.dlOtherAmount+rContractPayment.dlPaidOtherAmount).ToString();
				txtOtherNoget.Text=rContractPayment.dlOtherAmount.ToString();
				txtLastFee.Text=rContractPayment.dlLastFee.ToString();
				// Unpaid price is total minus paid: 300000 total and 180000 paid shows 120000.
				txtNoget.Text=(rContractPayment.dlTotalAmount-rContractPayment.dlPaidAmount).ToString();
				// Everything received adds the paid price, other charges, last fee and handling
				// charge: 180000 + 500 + 200 + 100 shows 180800.
				txtAllget.Text=(rContractPayment.dlPaidAmount+rContractPayment.dlPaidOtherAmount+rContractPayment.dlPaidLastFee+rContractPayment.dlPaidHandlingCharge).ToString();
				// Everything outstanding is the unpaid price plus the outstanding other charges,
				// last fee and handling charge: (300000 - 180000) + 1500 + 300 + 150 = 121950.
				txtAllNoget.Text=(rContractPayment.dlTotalAmount-rContractPayment.dlPaidAmount+rContractPayment.dlOtherAmount+rContractPayment.dlLastFee+rContractPayment.dlHandlingCharge).ToString();
				txtOutOfPayment.Text= rContractPayment.dlOutOfPayment.ToString();
				txtLeftCashAmount.Text = rContractPayment.dlLeftCashAmount.ToString();
			}
			catch
			{
				TraceDebug.nWriteLog(3, "多收款操作", "PageRefresh－new FinancialDB().rStatContractPayment", "条件为：nContractID＝"+nContractID+"nProductType ="+nProductType);
			}

			//取得物业相关信息
			try
			{
				// Product types 1 to 4 each load the name, customer and price from their own
				// contract table. Any other value matches no case, so those fields stay unchanged.
				switch(nProductType)
				{
					case 1:		//房屋
					{
						// Type 1 takes the full room name from the extended house record and the
						// customer, price and payment method from the contract.
						ContractHouseExtendsDetail rHouse = new ContractHouseExtendsDB().GetContractHouseExtendsInfo(nContractID);
						txtHouseAllName.Text = rHouse.sHouseName;
						lblHouseAllName.Text = "房间全称";

						ContractsDetail contractdetail = new ContractsDB().GetContractsInfo(nContractID);
						txtCustomerName.Text = contractdetail.sCustomerName.ToString();
						txtTotalPaid.Text		= contractdetail.dlSaleTotalPrices.ToString();
						txtPaymentTemplete.Text = contractdetail.sPaymentMethod.ToString();

						int nHouseID = contractdetail.nHouseID;
						
						int nSaleStatus = new HousesDB().GetHousesInfo(nHouseID).nSaleStatusID;
						
						HouseEventsDetail[] houseevents = new HouseEventsDB().GetHouseEventsInfo("*","nHouseID","="+nHouseID);
						int nEventType = 0;
						if(houseevents.Length>0)
						{
							nEventType = houseevents[houseevents.Length-1].nEventType;
						}
						break;
					}
					case 2:	//车位
					{
						// Type 2 shows the parking code in place of the room name and relabels the
						// field to match.
						ParkingContractsDetail	rParking =	new ParkingContractsDB().GetParkingContractsInfo(nContractID);
						txtHouseAllName.Text = rParking.sParkingCode;
						lblHouseAllName.Text = "车位编码";
						txtCustomerName.Text = rParking.sCustomerName.ToString();
						txtTotalPaid.Text		= rParking.dlParkingTotalPrice.ToString();;
						txtPaymentTemplete.Text = rParking.sPaymentMethod.ToString();;
						break;
					}
					case 3:	//装修合同
					{
						// Type 3 takes the room name and customer from the contract linked by
						// rFitment.nContractID. It sets no payment method text.
						FitmentContractsDetail	rFitment =	new FitmentContractsDB().GetFitmentContractsInfo(nContractID);
						txtHouseAllName.Text = new ContractsDB().GetContractsInfo(rFitment.nContractID).sHouseName;
						lblHouseAllName.Text = "房间全称";
						txtCustomerName.Text = new ContractsDB().GetContractsInfo(rFitment.nContractID).sCustomerName;
						txtTotalPaid.Text		= rFitment.dlSaleTotalPrices.ToString();
						break;
					}
					case 4:	//定金抵扣合同
					{
						// Type 4 resolves the room name from the house id on the record.
						PrecedencyContractsDetail rPrecedency =	new PrecedencyContractsDB().GetPrecedencyContractsInfo(nContractID);
						txtHouseAllName.Text = new HousesDB().sGetHouseName(rPrecedency.nHouseID);
						lblHouseAllName.Text = "房间全称";
						txtCustomerName.Text = rPrecedency.sCustomerName.ToString();
						txtTotalPaid.Text		= rPrecedency.dlSaleTotalPrices.ToString();
						txtPaymentTemplete.Text = rPrecedency.sPaymentMethod.ToString();
						break;
					}
				}
			}
			catch
			{
				TraceDebug.nWriteLog(3, "多收款操作", "PageRefresh选中记录－new ContractHouseExtendsDB().GetContractHouseExtendsInfo", "条件为：nContractID＝"+nContractID);
			}

			// This call is outside any try, so a failure here or in the conversion reaches the
			// page's error handling instead of being logged.
			ReceiptsDetail[] receipts=new FinancialDB().rGetOutPaymentOfContract(nContractID, nProductType);
			// The receipts become a DataTable so that extra display columns can be added for the
			// grid.
			System.Data.DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(receipts, typeof(ReceiptsDetail));
			dt.Columns.Add("sBookCode",typeof(string)).DefaultValue="";
			dt.Columns.Add("sReceiptStatus", typeof(string)).DefaultValue="";
			//在收款票据纪录集中添加列帐本编码
			for(int i=0; i<dt.Rows.Count; i++)
			{
				// For each receipt, looks up its book code and turns the numeric status into a
				// label.
				System.Data.DataRow row=dt.Rows[i];
				// The lookup is in a try. When it fails, the new empty ReceiptBooksDetail stays in
				// place, and its sBookCode is written to the row.
				ReceiptBooksDetail receiptbook=new ReceiptBooksDetail();
				try
				{
					receiptbook=new ReceiptBooksDB().GetReceiptBooksInfo(int.Parse(row["nReceiptBookID"].ToString()));
				}
				catch {}
				if(receiptbook!=null)
					row["sBookCode"]=receiptbook.sBookCode;
				// Status codes 0, 1, 2 and 4 get labels. Code 3 and any other value leave
				// sReceiptStatus as it is.
				switch(row["nReceiptStatus"].ToString())
				{
					case "0":
						row["sReceiptStatus"]="无效";
						break;
					case "1":
						row["sReceiptStatus"]="有效";
						break;
					case "2":
						row["sReceiptStatus"]="已转发票";
						break;
					case "4":
						row["sReceiptStatus"]="已退款";
						break;
					default:
						break;
				}
			}

			dgdReceipt.DataSource = dt;
			dgdReceipt.DataBind();
			
			// The first row is always selected, so the details below match receipts[0].
			dgdReceipt.SelectedIndex = 0;

			//选中的记录中第一条记录的编号
			int	nReceiptID=0;
			// With no receipts, or a null array, the id stays 0. PaymentBind and ReceiptsDisplay
			// then query for receipt 0.
			if(receipts != null && receipts.Length > 0)	nReceiptID=receipts[0].nReceiptID;	
			txtReceiptID.Text =nReceiptID.ToString();
			
			PaymentBind(nReceiptID);
			ReceiptsDisplay(nReceiptID);
		}

		/// <summary>
		/// Lists the payments recorded against one receipt. For each payment it looks up the
		/// payment process to add the payment type and due date.
		/// </summary>
		private void PaymentBind(int nReceiptID)
		{
			PaymentsDB db = new PaymentsDB();
			PaymentsDetail[] details = db.GetPaymentsInfo("*", "nReceiptID", "=" + nReceiptID.ToString());
			System.Data.DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(details, typeof(PaymentsDetail));
			// The source is assigned before the columns are added. That works because the grid
			// reads the table only at DataBind below.
			dgdPayment.DataSource = dt ;
			dt.Columns.Add("交款名称", typeof(string)).DefaultValue="";
			dt.Columns.Add("款项类型", typeof(string)).DefaultValue="";
			dt.Columns.Add("应交日期", typeof(string)).DefaultValue="";
			foreach(System.Data.DataRow row in dt.Rows)
			{
				try
				{
					// When nProcessID does not parse or the process lookup fails, the catch clears
					// the type and sets the due date to null, so one bad row does not stop the
					// binding.
					ProcessEntryDetail	rProcess= new ProcessDB().GetSaleProcessesInfo(int.Parse(row["nProcessID"].ToString()));
					row["款项类型"] = rProcess.sPaymentTypeName;
					row["应交日期"] = rProcess.dtFinishTimeLimit.ToShortDateString() ;
				}
				catch
				{
					row["款项类型"] = "";
					row["应交日期"] = null ;
				}
			}
			
			dgdPayment.DataBind();
		}

		private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			PageClose();
		}

		//页面关闭
		private void PageClose()
		{
			int nContractID=0;
			// A text box that does not parse leaves nContractID at 0, which selects the redirect
			// without parameters.
			try{nContractID=int.Parse(txtContractID.Text);}catch{}
			TraceDebug.nWriteLog(0, "多收款操作", "ibtClose_Click关闭", "关闭时链接为PaymentOperate.aspx?nContractID="+nContractID+"&nProductType="+txtProductType.Text);

			if(nContractID!=0)
				Response.Redirect("PaymentOperate.aspx?nContractID="+nContractID+"&nProductType="+txtProductType.Text);
			else
				Response.Redirect("PaymentOperate.aspx");
		}

		/// <summary>
		/// Shows one receipt's details. The payment manner and bank names are looked up only when
		/// their ids are non-zero. A failed book lookup is ignored and leaves the previous book
		/// code showing.
		/// </summary>
		private void ReceiptsDisplay(int nReceiptID)
		{
			//选中的记录中第一条记录的详细信息
			ReceiptsDetail receipt=new ReceiptsDB().GetReceiptsInfo(nReceiptID);

			if(receipt.nPayedMannerID!=0)
				txtsPayedMannerName.Text  = new PayedMannersDB().GetPayedMannersInfo(receipt.nPayedMannerID).sPayedMannerName;
			txtsFundUsageNames.Text   = receipt.sFundUsageNames;
			txtsPayedCurrencySystemCode.Text = receipt.sPayedCurrencySystemCode;
			if(receipt.nBankID!=0)
				txtsInBankName.Text = new BanksDB().GetBanksInfo(receipt.nBankID).sBankName;
			txtsInAccount.Text = receipt.sAccountNo;
			try{txtsReceiptBookCode.Text = new ReceiptBooksDB().GetReceiptBooksInfo(receipt.nReceiptBookID).sBookCode;}
			catch{}
			txtsReceiptCode.Text = receipt.sReceiptCode;
			txtsDocket.Text          = receipt.sDocket.ToString();
			txtdtReceiptDate.Text     = receipt.dtReceiptDate.ToShortDateString();
			txtdlMoneyPayed.Text     = receipt.dlMoneyPayed.ToString();
			txtsPayer.Text           = receipt.sPayer;
			txtsRemark.Text          = receipt.sRemark;
			txtsTransferBankName.Text = receipt.sTransferBankName;
			txtdtCreateDate.Text     = receipt.dtCreateDate.ToShortDateString();
			txtsReceiver.Text       = receipt.sReceiver;
			txtsRelationReceiptCode.Text = receipt.sRelationReceiptCode;
			txtdlPosFeeRate.Text     = receipt.dlPosFeeRate.ToString();
			txtdlPosFee.Text         = receipt.dlPosFee.ToString();
		}

		/// <summary>
		/// Reads the receipt id from the first cell of the selected row, so the grid's first column
		/// must show nReceiptID as plain text or int.Parse throws.
		/// </summary>
		private void dgdReceipt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int	nReceiptID = int.Parse(dgdReceipt.SelectedItem.Cells[0].Text);			
			PaymentBind(nReceiptID);
			ReceiptsDisplay(nReceiptID);
		}
		
		/// <summary>
		/// Prepares the refund panel with a default code, today's date and the current operator,
		/// then fills the refund manner list for the session's company.
		/// </summary>
		private void ibtOutOfPayment_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//设置初始退款日期为当天
			txtsBackReceiptCode.Text= System.DateTime.Now.ToShortDateString()+System.DateTime.Now.ToLongTimeString()+System.DateTime.Now.Millisecond.ToString();
			txtdtBackReceiptDate.Text = System.DateTime.Today.ToShortDateString();
			txtsBackReceiptCreator.Text=rOperatorDetail.sUserName;
			//绑定退款方式下拉列表框
			int	nCompanyID = 0;
			try
			{
				// A missing or non-numeric company id in session leaves nCompanyID at 0, and the
				// list is then loaded for company 0.
				nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			}
			catch
			{
			}
			PayedMannersDetail[] payedmanners = new PayedMannersDB().GetPayedMannersInfo("*","nCompanyID","="+nCompanyID.ToString());
			System.Data.DataTable dtPayedMannerName	   = ArraryToDataTable.rConvertArraryToDataTable(payedmanners,typeof(PayedMannersDetail));
			// Items show sPayedMannerName and carry nPayedMannerID. The submit handler stores only
			// the shown text.
			ddlsBackPayManner.DataTextField		   = "sPayedMannerName";
			ddlsBackPayManner.DataValueField		   = "nPayedMannerID";
			ddlsBackPayManner.DataSource			   = dtPayedMannerName;
			ddlsBackPayManner.DataBind();
			this.pnlBack.Visible=true;
		}

		/// <summary>
		/// Writes one refund record for each receipt that has money not tied to a payment, using
		/// the panel's inputs for every record. Any thrown error is logged, an alert is shown and
		/// the page stays open. When all receipts succeed, the panel is hidden and the user is sent
		/// back to the payment list.
		/// </summary>
		private void ibtSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//当前的操作员编号
			OperatorDetail ope=rOperatorDetail;
			//合同编号
			int contractid=int.Parse(this.txtContractID.Text);
			//产品类型
			int producttype=int.Parse(this.txtProductType.Text);
			//计算所有与交款脱钩的收款票据纪录转入退款表的钱
			try
			{
				// The receipts are fetched again here rather than read from the grid, so the list
				// reflects the database at the moment of submit.
				ReceiptsDetail[] receipts=new FinancialDB().rGetOutPaymentOfContract(contractid, producttype);
				System.Data.DataTable dtReceipts=ArraryToDataTable.rConvertArraryToDataTable(receipts, typeof(ReceiptsDetail));
				foreach(System.Data.DataRow ROW1 in dtReceipts.Rows)
				{
					//计算当前收据编号的退款金额
					int nReceiptID=int.Parse(ROW1["nReceiptID"].ToString());
					// The three arrays are matched by index: all columns, where nReceiptID equals
					// this receipt and nProcessID equals 0.
					string[] sColumnName=new string[]{"*"};
					string[] sKeyName=new string[]{"nReceiptID","nProcessID"};
					string[] sOperator=new string[]{"="+nReceiptID.ToString(),"=0"};
					PaymentsDetail[] payments=new PaymentsDB().GetPaymentsInfo(sColumnName, sKeyName, sOperator);
					System.Data.DataTable dtPayments=ArraryToDataTable.rConvertArraryToDataTable(payments, typeof(PaymentsDetail));
					decimal nSum=new Decimal(0);
					// Adds up dlConvertAmount over those payments, for example 300.00 + 200.00
					// gives 500.00.
					foreach(System.Data.DataRow ROW2 in dtPayments.Rows)
						nSum+=decimal.Parse(ROW2["dlConvertAmount"].ToString());

					BackReceiptDetail rBack=new BackReceiptDetail();
					// A date that does not parse, or an empty manner list where SelectedItem is
					// null, shows an alert and returns. Receipts handled earlier in the loop keep
					// their refund records.
					try
					{
						rBack.nReceiptID=nReceiptID;
						rBack.nContractID=contractid;
						rBack.sBackReceiptCode= this.txtsBackReceiptCode.Text;
						rBack.sBackReceiptCreator=this.txtsBackReceiptCreator.Text;
						rBack.dtBackReceiptDate=DateTime.Parse(this.txtdtBackReceiptDate.Text);
						rBack.sBackPayManner=this.ddlsBackPayManner.SelectedItem.Text;
					}
					catch
					{
						Response.Write("<script language= javascript>alert('退款日期或退款方式无效');</script>");
						return;
					}
					// Runs once for every receipt with the same contract and operator. A negative
					// result is an error code, and it skips the insert.
					int ir=new FinancialMng().nBackMoneyForLeft(contractid, ope);
					if(ir>=0)
						ir=new BackReceiptDB().nInsertBackReceipt(rBack);
					// A negative result from either call is looked up as an error code. Its
					// description is alerted when found, and the method returns without closing
					// the page.
					if(ir<0)
					{
						ErrorInformationsDetail err=new ErrorInformationsDB().GetErrorInformationsInfo(ir);
						if(err!=null)
						{
							string Message="<script language= javascript>alert('操作数据库错误："+err.sErrorDescription+"');</script>";
							Response.Write(Message);
						}
						return;
					}
				}
			}
			catch(Exception ex)
			{
				TraceDebug.nWriteLog(3, "多收款操作", "ibtSubmit_Click", ex.Message);
				Response.Write("<script language= javascript>alert('退款操作失败');</script>");
				return;
			}
			this.pnlBack.Visible=false;
			//完成后关闭本页面并打开父节点
			PageClose();
		}
	}
}
