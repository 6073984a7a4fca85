/*
 * Shows a contract's fee totals and its receipts, lists the payments tied to the selected receipt,
 * and splits that receipt either by a typed amount or by its payments. The contract and product
 * type come from the query string on first load and are kept in text boxes, which every later
 * postback reads back. PageRefresh is the single reload path: it fills the totals, rebinds the
 * receipt grid, selects the first row if none is selected, then binds the payments of that row.
 * Changing the selected receipt and pressing the split button both end by calling it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.Financial.FinancialOperate
{
	/// <summary>
	/// ReceiptSplit 的摘要说明。
	/// </summary>
	public class ReceiptSplit : PageBase
	{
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
		protected System.Web.UI.WebControls.DataGrid dgdReceipt;
		protected System.Web.UI.WebControls.DataGrid dgdPayment;
		protected System.Web.UI.WebControls.TextBox txtProductType;
		protected System.Web.UI.WebControls.ImageButton ibtClose;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.Label lblSplitAmount;
		protected System.Web.UI.WebControls.Label lblSplitType;
		protected System.Web.UI.WebControls.RadioButtonList rbtSplitType;
		protected System.Web.UI.WebControls.TextBox txtSplitAmount;
		protected System.Web.UI.WebControls.ImageButton ibtSplit;
		protected System.Web.UI.WebControls.RangeValidator rgvSplitAmount;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvSplitAmount;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are wired before base.OnInit so that Load and control events reach this page,
		/// and the shared page setup runs after the base initialisation.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			
			///Common页面初始化。	
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdReceipt.SelectedIndexChanged += new System.EventHandler(this.dgdReceipt_SelectedIndexChanged);
			this.rbtSplitType.SelectedIndexChanged += new System.EventHandler(this.rbtSplitType_SelectedIndexChanged);
			this.ibtSplit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSplit_Click);
			this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request reads the query string; on postbacks the two text boxes keep
			// their values through view state.
			if(!this.Page.IsPostBack)
			{
				if(Request.Params["nContractID"] != null)
					txtContractID.Text = Request.Params["nContractID"].ToString();

				
				if(Request.Params["nProductType"] != null)
					txtProductType.Text = Request.Params["nProductType"].ToString();
								
				PageRefresh();
			}

		}
		private void PageRefresh()
		{
			// Both boxes must hold integers here, because unlike the bind methods this parse has
			// no catch.
			int nContractID = int.Parse(txtContractID.Text);
			int nProductType = int.Parse(txtProductType.Text);

			InitContract(nContractID, nProductType);

			dgdReceiptBind();

			// SelectedIndex is kept across postbacks, so a row the user picked stays selected; row
			// 0 is chosen only when nothing is selected, giving PaymentBind a row to read.
			if(dgdReceipt.SelectedIndex == -1)
				dgdReceipt.SelectedIndex = 0;

			PaymentBind();

			// The split button appears only when the contract has at least one receipt, since
			// ibtSplit_Click reads the selected row.
			if(dgdReceipt.Items.Count > 0)
				ibtSplit.Visible = true;
			else
				ibtSplit.Visible = false;
		}
		private void InitContract(int nContractID, int nProductType)
		{
			try
			{
                ContractPaymentDetail contractFee = new FinancialDB().rStatContractPayment(nContractID, nProductType);

				txtTotalPrices.Text = contractFee.dlTotalAmount.ToString();
				// Other-fee total is the outstanding other amount plus the paid other amount, e.g.
				// 300 outstanding and 200 paid shows 500, while txtOtherNoget shows 300.
				txtOtherTotal.Text =  (contractFee.dlOtherAmount + contractFee.dlPaidOtherAmount).ToString();
				txtOtherNoget.Text = contractFee.dlOtherAmount.ToString();
				txtLastFee.Text = contractFee.dlLastFee.ToString();

				txtNoget.Text = (contractFee.dlTotalAmount - contractFee.dlPaidAmount).ToString();
				txtAllget.Text = (contractFee.dlPaidAmount + contractFee.dlPaidOtherAmount + contractFee.dlPaidLastFee + contractFee.dlPaidHandlingCharge).ToString();
				// Total outstanding adds unpaid principal, other amount, last fee and handling
				// charge, e.g. total 100000, paid 60000, other 300, last fee 50, handling 20 gives
				// 40370.
				txtAllNoget.Text = (contractFee.dlTotalAmount - contractFee.dlPaidAmount
					+ contractFee.dlOtherAmount + contractFee.dlLastFee + contractFee.dlHandlingCharge).ToString();
				txtOutOfPayment.Text = contractFee.dlOutOfPayment.ToString();
				txtLeftCashAmount.Text = contractFee.dlLeftCashAmount.ToString();

				ContractHouseExtendsDetail housePropertyExtend = new ContractHouseExtendsDB().GetContractHouseExtendsInfo(nContractID);
				txtHouseAllName.Text = housePropertyExtend.sHouseName;
				lblHouseAllName.Text = "房间全称";
			
				ContractsDetail cont = new ContractsDB().GetContractsInfo(nContractID);
				txtCustomerName.Text = cont.sCustomerName.ToString();
				txtTotalPaid.Text = cont.dlSaleTotalPrices.ToString();
				txtPaymentTemplete.Text = cont.sPaymentMethod.ToString();
			}
			catch
			{
                // A failure in any of the three lookups is logged with the contract and product
                // type and otherwise ignored, so the remaining boxes stay as they were.
                string[] sMessages = { "条件为：nContractID＝", nContractID.ToString(), "nProductType =", nProductType.ToString() };
                TraceDebug.nWriteLog(3, "收款操作", "PageRefresh－new FinancialDB().rStatContractPayment", string.Concat(sMessages));
			}

		}
		private void dgdReceiptBind()
		{
			int nContractID = 0;
			int nProductType = 0;
			// If either box fails to parse, its ID stays 0 and the receipt query runs with 0
			// instead of throwing.
			try
			{
				nContractID = int.Parse(txtContractID.Text);
				nProductType = int.Parse(txtProductType.Text);
			}
			catch
			{
				
			}
			
			ReceiptsDB          cls  = new ReceiptsDB();
			ReceiptsDetail  []  objs = cls.rGetReceiptsByContract(nContractID,  nProductType,  1, 1);
			DataTable           dt   = ArraryToDataTable.rConvertArraryToDataTable(objs,  typeof(ReceiptsDetail));
			
			// The two display columns are added after conversion so the grid can bind to them even
			// though ReceiptsDetail has no such fields.
			dt.Columns.Add("sBookCode", typeof(string)).DefaultValue = "";
			dt.Columns.Add("sReceiptStatus", typeof(string)).DefaultValue = "";
			for(int i=0; i<dt.Rows.Count; i++)
			{
				DataRow dr = dt.Rows[i];

				ReceiptBooksDetail receiptBooksDetail = new ReceiptBooksDetail();
				
				try
				{					
					// When the book ID does not parse or the lookup throws, the new empty
					// ReceiptBooksDetail stays in place and its code is written; a null result
					// skips the write.
					receiptBooksDetail = new ReceiptBooksDB().GetReceiptBooksInfo(int.Parse(dr["nReceiptBookID"].ToString()));
				}
				catch
				{
					
				}
				if(receiptBooksDetail != null)
					dr["sBookCode"] = receiptBooksDetail.sBookCode;
				
			}

			dgdReceipt.DataSource = dt;
			dgdReceipt.DataBind();		
		}

		private void PaymentBind()
		{
			int nReceiptID = 0;
			try
			{
				// Cell 0 of the selected receipt row is read as the receipt ID and cell 2 as its
				// amount, so these reads depend on the grid's column order.
				nReceiptID = int.Parse(dgdReceipt.SelectedItem.Cells[0].Text);
			}
			catch
			{
				
			}

			decimal dlReceiptTotalAmout = 1;
			try
			{
				dlReceiptTotalAmout = decimal.Parse(dgdReceipt.SelectedItem.Cells[2].Text);

			}
			catch
			{
				
			}

			// The range validator's maximum becomes the selected receipt's amount to cap the split
			// amount; if the amount cell does not parse, the maximum stays 1.
			rgvSplitAmount.MaximumValue = dlReceiptTotalAmout.ToString();

			int nContractID = 0;
			try
			{
				nContractID = int.Parse(txtContractID.Text);
			}
			catch
			{
				
			}

			string []  sTableFields  =  {"*"};
			string []  sFields       =  {"nContractID",  "nHistoryStatus",  "nReceiptID"};
			// Each field is paired with a condition string, selecting payments of this contract
			// and the selected receipt whose nHistoryStatus is 1.
			string []  sValues       =  {"=" + nContractID,  "=1", "=" + nReceiptID};

			PaymentsDB          cls  = new PaymentsDB();
			PaymentsDetail  []  objs = cls.GetPaymentsInfo(sTableFields, sFields, sValues);

			DataTable           dt   = ArraryToDataTable.rConvertArraryToDataTable(objs, typeof(PaymentsDetail));
			
			// Setting DataSource before adding columns works because the grid holds this same
			// table and only reads it at DataBind.
			dgdPayment.DataSource = dt;

			dt.Columns.Add("交款名称",typeof(string)).DefaultValue = "";
			dt.Columns.Add("款项类型",typeof(string)).DefaultValue = "";
			dt.Columns.Add("应交日期",typeof(string)).DefaultValue = "";			
			
			foreach(DataRow dr in dt.Rows)
			{

				try
				{
					// Each payment's process supplies its payment type name and due date; a failed
					// parse or lookup leaves the type empty and the date null.
					ProcessEntryDetail processesDetail = new ProcessDB().GetSaleProcessesInfo(Int32.Parse(dr["nProcessID"].ToString()));

					dr["款项类型"] = processesDetail.sPaymentTypeName;
					dr["应交日期"] = processesDetail.dtFinishTimeLimit.ToShortDateString();
				}
				catch
				{
					dr["款项类型"] = "";
					dr["应交日期"] = null;
				}
			}


			dgdPayment.DataBind();		

		}

		private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Returns to the payment page with the same contract and product type so it reopens on
			// this contract.
			Response.Redirect("PaymentOperate.aspx?nContractID=" + txtContractID.Text + "&nProductType=" + txtProductType.Text);
		}

		private void dgdReceipt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Reloads the whole page rather than only the payment grid, so totals and the
			// validator maximum follow the new selection.
			PageRefresh();
		}

		private void rbtSplitType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the amount option shows the amount label and box; any other item hides them.
			if(rbtSplitType.SelectedItem.Text == "按金额拆分")
			{
				lblSplitAmount.Visible = true;
				txtSplitAmount.Visible = true;
				
			}
			else
			{
				lblSplitAmount.Visible = false;
				txtSplitAmount.Visible = false;
			}
		}

		private void ibtSplit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(rbtSplitType.SelectedItem.Text == "按金额拆分")
			{
				OperatorDetail operatorDetail = rOperatorDetail;
				// This path parses the amount and the selected receipt ID without a catch, then
				// passes them with an empty string and the current operator to nSplitPayment.
				decimal dlSplitAmount = decimal.Parse(txtSplitAmount.Text);
				int nReceiptID = int.Parse(dgdReceipt.SelectedItem.Cells[0].Text);

				int nResult = new FinancialMng().nSplitPayment(nReceiptID,  dlSplitAmount,  "",  operatorDetail);
			}
			else
			{
				// The other path repeats PaymentBind's query and hands the first matching payment
				// to rSplitReceiptByPayment; a null result writes a browser alert instead.
				int nReceiptID = 0;
				try
				{
					nReceiptID = int.Parse(dgdReceipt.SelectedItem.Cells[0].Text);
				}
				catch
				{
				
				}

				int nContractID = 0;
				try
				{
					nContractID = int.Parse(txtContractID.Text);
				}
				catch
				{
				
				}

				string []  sTableFields  =  {"*"};
				string []  sFields       =  {"nContractID",  "nHistoryStatus",  "nReceiptID"};
				string []  sValues       =  {"=" + nContractID,  "=1", "=" + nReceiptID};

				PaymentsDB          cls  = new PaymentsDB();
				PaymentsDetail  []  objs = cls.GetPaymentsInfo(sTableFields,  sFields,  sValues);
				
				if(objs != null)
				{
					int nResult = new FinancialMng().rSplitReceiptByPayment(objs[0]);
				}
				else
					Response.Write("<script language= javascript>alert('系统错误：无法按用途拆分！');</script>");
			}
			
			// Reloading after either path shows the receipts and payments as they now stand, and
			// it runs even when the alert was written.
			PageRefresh();
		}

	}
}
