/*
 * Shows the payment summary of one contract for review. PageRefresh fills two groups of text
 * boxes. The first group holds amounts due and paid, taken from a payment statistics record and
 * combined into totals. The second holds the house name, the agreed total price and the payment
 * method from the contract records. Each group has its own try block, so a failure in one only
 * logs the error and leaves the other filled. The close button hides the control and shows the
 * host page's pnlList panel if there is one.
 */
namespace CALDETEC.Web.Financial.FinancialOperate
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.DataAccess;
	using CALDETEC.Common;
	using CALDETEC.Common.Data;
	using CALDETEC.Common.Debug;

	public abstract class UCPaymentOperate : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.DataGrid dgdList;
		protected System.Web.UI.WebControls.TextBox txtCompanyID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.ImageButton ibtClose;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.TextBox txtAllNoget;
		protected System.Web.UI.WebControls.Label lblAllNoget;
		protected System.Web.UI.WebControls.TextBox txtLastFee;
		protected System.Web.UI.WebControls.Label lblLastFee;
		protected System.Web.UI.WebControls.TextBox txtOtherTotal;
		protected System.Web.UI.WebControls.Label lblOtherTotal;
		protected System.Web.UI.WebControls.TextBox txtAllget;
		protected System.Web.UI.WebControls.Label lblAllget;
		protected System.Web.UI.WebControls.TextBox txtOtherNoget;
		protected System.Web.UI.WebControls.Label lblOtherNoget;
		protected System.Web.UI.WebControls.TextBox txtNoget;
		protected System.Web.UI.WebControls.Label lblNoget;
		protected System.Web.UI.WebControls.TextBox txtTotalPrices;
		protected System.Web.UI.WebControls.Label lblTotalPrices;
		protected System.Web.UI.WebControls.TextBox txtPaymentTemplete;
		protected System.Web.UI.WebControls.Label lblPaymentTemplete;
		protected System.Web.UI.WebControls.TextBox txtTotalPaid;
		protected System.Web.UI.WebControls.Label lblTotalPaid;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.Label lblCustomerName;
		protected System.Web.UI.WebControls.TextBox txtHouseAllName;
		protected System.Web.UI.WebControls.Label lblHouseAllName;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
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
			this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region 退出当前窗体
		private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.Visible = false;
			// FindControl is checked for null, so the control also works on pages that have no
			// pnlList.
			if (this.Page.FindControl("pnlList") != null)
				this.Page.FindControl("pnlList").Visible = true;
		}
		#endregion

		#region 刷新楼盘收费操作的审核
		/// <summary>
		/// 刷新楼盘收费操作的审核
		/// </summary>
		/// <param name="nContractID"></param>
		public void PageRefresh(int nContractID)
		{
			#region 获取应收买家款总计、已收买家款、违约金
			
			// Take a total of 100000 with 60000 paid, 2000 other due, a last fee of 500 and a
			// handling charge of 300. The amount outstanding is 100000 - 60000 = 40000, and the
			// receivable total is 40000 + 2000 + 500 + 300 = 42800. The second argument to
			// rStatContractPayment is fixed at 1, which the log below reports as nProductID.
			try
			{
				//获取应收买家款总计、已收买家款、违约金
				ContractPaymentDetail myContractPaymentDetail = new FinancialDB().rStatContractPayment(nContractID,1);

				//应收买家款总计dlTotalAmount
				this.txtTotalPrices.Text = myContractPaymentDetail.dlTotalAmount.ToString();
				//其他款合计 = 其他待收金额 dlOtherAmount + 其他已收金额 dlPaidOtherAmount
				this.txtOtherTotal.Text = (myContractPaymentDetail.dlOtherAmount + myContractPaymentDetail.dlPaidOtherAmount).ToString();
				//其他待收金额 dlOtherAmount
				this.txtOtherNoget.Text = myContractPaymentDetail.dlOtherAmount.ToString();
				//余使费 dlLastFee从数据库读出
				this.txtLastFee.Text = myContractPaymentDetail.dlLastFee.ToString();
				//待收款 = 买家款 - 已收买家款
				this.txtNoget.Text = (myContractPaymentDetail.dlTotalAmount - myContractPaymentDetail.dlPaidAmount).ToString();
				//已收款合计 = dlPaidAmount +  dlPaidOtherAmount + dlPaidLastFee + dlPaidHandlingCharge
				this.txtAllget.Text = (myContractPaymentDetail.dlPaidAmount +  myContractPaymentDetail.dlPaidOtherAmount + myContractPaymentDetail.dlPaidLastFee + myContractPaymentDetail.dlPaidHandlingCharge).ToString();
				//应收款合计 = 待收款 + dlOtherAmount + dlLastFee + dlHandlingCharge
				this.txtAllNoget.Text = (myContractPaymentDetail.dlTotalAmount - myContractPaymentDetail.dlPaidAmount + myContractPaymentDetail.dlOtherAmount + myContractPaymentDetail.dlLastFee + myContractPaymentDetail.dlHandlingCharge).ToString();

			}
			catch
			{
				// Any exception in the block, including a null statistics record, blanks all seven
				// amount boxes. This way the boxes never show a mix of old and new figures.
				TraceDebug.nWriteLog(3,"收款操作","PageRefresh－new FinancialDB().rStatContractPayment","条件为：nContractID＝" + nContractID + "nProductID = 1");
				this.txtTotalPrices.Text = "";
				this.txtOtherTotal.Text = "";
				this.txtOtherNoget.Text = "";
				this.txtLastFee.Text = "";
				this.txtNoget.Text = "";
				this.txtAllget.Text = "";
				this.txtAllNoget.Text = "";
			}
			#endregion

			#region 获取签署价格、付款模版
			
			// These three boxes are cleared before the lookups, so any box a failed lookup never
			// reaches stays empty instead of showing another contract's values.
			this.txtHouseAllName.Text = "";
			this.txtTotalPaid.Text = "";
			this.txtPaymentTemplete.Text = "";
			try
			{
				//获取签署价格、付款模版
				ContractHouseExtendsDetail myContractHouseExtendsDetail = new ContractHouseExtendsDB().GetContractHouseExtendsInfo(nContractID);
				this.txtHouseAllName.Text = myContractHouseExtendsDetail.sHouseName;
				// The house name comes from the contract-house extension record, and the price and
				// payment method come from the contract itself; both lookups use the same contract
				// ID.
				ContractsDetail myContractsDetail = new ContractsDB().GetContractsInfo(nContractID);

				this.txtTotalPaid.Text = myContractsDetail.dlTotalPrices.ToString();

				
				this.txtPaymentTemplete.Text = myContractsDetail.sPaymentMethod.ToString();
				

			}
			catch
			{
				TraceDebug.nWriteLog(3,"收款操作","PageRefresh选中记录－new ContractHouseExtendsDB().GetContractHouseExtendsInfo","条件为：nContractID＝" + nContractID );
			}
			#endregion

		}
		#endregion

	}
}
