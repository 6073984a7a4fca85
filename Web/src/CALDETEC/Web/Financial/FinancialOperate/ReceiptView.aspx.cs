/*
 * Shows one stored receipt and lets the user edit a few of its text fields, void it, or go back to
 * the payment page. On the first request the contract, product type and receipt ids are read from
 * the query string into text boxes, which carry them across postbacks, and PageRefresh then fills
 * the form from the receipt record and related lookups. Modify re-reads the record, overwrites
 * four fields and saves it. Cancel voids the receipt through FinancialMng and then, like Close,
 * redirects back to PaymentOperate.aspx.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Microsoft.Web.UI.WebControls;
using System.Data.SqlClient;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Constant;
namespace CALDETEC.Web.Financial.FinancialOperate
{
	/// <summary>
	/// Each dropdown here is filled with just the one stored value, so it shows data rather than
	/// offering a choice.
	/// </summary>
	public class ReceiptView :PageBase
	{
		protected System.Web.UI.WebControls.ImageButton ibtPrint;
		protected System.Web.UI.WebControls.ImageButton ibtClose;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.TextBox txtReceiptID;
		protected System.Web.UI.WebControls.TextBox txtProductID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtCompanyID;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		protected System.Web.UI.WebControls.TextBox txtProductType ;
		protected System.Web.UI.WebControls.TextBox txtExchangeProductID;		
		protected System.Web.UI.WebControls.Label lblReceiptBookCode;
		protected System.Web.UI.WebControls.DropDownList ddlReceiptBookCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvddlReceiptBookCode;
		protected System.Web.UI.WebControls.Label lblHistoryStatus;
		protected System.Web.UI.WebControls.TextBox txtHistoryStatus;
		protected System.Web.UI.WebControls.Label lblReceiptCode;
		protected System.Web.UI.WebControls.TextBox txtReceiptCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator6;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblPayHouse;
		protected System.Web.UI.WebControls.TextBox txtPayHouse;
		protected System.Web.UI.WebControls.Label lblPayer;
		protected System.Web.UI.WebControls.TextBox txtPayer;
		protected System.Web.UI.WebControls.Label lblFundUsage;
		protected System.Web.UI.WebControls.DropDownList ddlFundUsage;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.Label lbltDocket;
		protected System.Web.UI.WebControls.TextBox txtDocket;
		protected System.Web.UI.WebControls.Label lblPayMethod;
		protected System.Web.UI.WebControls.DropDownList ddlPayMethod;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.Label lblCurrencySystemPayed;
		protected System.Web.UI.WebControls.DropDownList ddlCurrencySystemPayed;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.Label lblMoneyPayed;
		protected System.Web.UI.WebControls.TextBox txtMoneyPayed;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.Label lblRemark;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.Label lblExchangeHouse;
		protected System.Web.UI.WebControls.TextBox txtExchangeHouse;
		protected System.Web.UI.WebControls.Label lblOutBank;
		protected System.Web.UI.WebControls.TextBox txtOutBank;
		protected System.Web.UI.WebControls.Label lblRelationReceiptCode;
		protected System.Web.UI.WebControls.TextBox txtRelationReceiptCode;
		protected System.Web.UI.WebControls.Label lblReceiver;
		protected System.Web.UI.WebControls.TextBox txtReceiver;
		protected System.Web.UI.WebControls.Label lblInBank;
		protected System.Web.UI.WebControls.DropDownList ddlInBank;
		protected System.Web.UI.WebControls.Label lblPosFeeRate;
		protected System.Web.UI.WebControls.TextBox txtPosFeeRate;
		protected System.Web.UI.WebControls.Label lblDateTime;
		protected System.Web.UI.WebControls.TextBox txtDateTime;
		protected System.Web.UI.WebControls.Label lblInAccount;
		protected System.Web.UI.WebControls.DropDownList ddlInAccount;
		protected System.Web.UI.WebControls.Label lblPosFee;
		protected System.Web.UI.WebControls.TextBox txtPosFee;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div3;
		protected System.Web.UI.WebControls.TextBox txtConvertAmount_L;
		protected System.Web.UI.WebControls.Label lblConvertAmount_L;
		protected System.Web.UI.WebControls.TextBox txtConvertAmount_C;
		protected System.Web.UI.WebControls.Label lblConvertAmount_C;
		protected System.Web.UI.WebControls.TextBox txtsCurrencySystem;
		protected System.Web.UI.WebControls.ImageButton ibtModify;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The query string is read only on the first request; after that the ids come back
			// from the text boxes.
			if(!this.Page.IsPostBack)
			{
				// A missing parameter leaves the id at 0, while a non-numeric one makes
				// Int32.Parse throw.
				int nContractID =0;
				if(Request.Params["nContractID"]!=null)
					nContractID = System.Int32.Parse(Request.Params["nContractID"].ToString());
				txtContractID.Text = nContractID.ToString();

				int nProductType =0;
				if(Request.Params["nProductType"]!=null)
					nProductType = System.Int32.Parse(Request.Params["nProductType"].ToString());
				txtProductType.Text= nProductType.ToString();

				int nReceiptID =0;
				if(Request.Params["nReceiptID"]!=null)
					nReceiptID = System.Int32.Parse(Request.Params["nReceiptID"].ToString());
				txtReceiptID.Text = nReceiptID.ToString();

				// Must run after txtReceiptID is set, because PageRefresh parses that box to find
				// the receipt.
				this.PageRefresh();	
			}			
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent wires the button and Load handlers before the base init runs.
			base.OnInit(e);
			this.CALDETEC_PageInit(this);
		}
		#endregion

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtModify.Click += new System.Web.UI.ImageClickEventHandler( this.ibtModify_Click );
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
	
		/// <summary>
		/// 重新装配页面
		/// </summary>
		private void PageRefresh()
		{
			ReceiptsDB oReceiptsDB =new ReceiptsDB();
			ReceiptsDetail oReceiptsDetail ;
			// When no receipt is given the id is 0, and if the lookup returns null every field
			// stays empty.
			oReceiptsDetail = oReceiptsDB.GetReceiptsInfo(int.Parse(this.txtReceiptID.Text));
			
			if (oReceiptsDetail!=null) 
			{
				
                this.txtMoneyPayed.Text= oReceiptsDetail.dlMoneyPayed.ToString();

				this.txtDateTime.Text =oReceiptsDetail.dtCreateDate.ToShortDateString();

				// A zero id means no payment manner is stored, so the lookup is skipped and the
				// dropdown stays empty; the bank id below follows the same rule.
				if (oReceiptsDetail.nPayedMannerID!=0)
				{
					this.ddlPayMethod.Items.Add(new PayedMannersDB().GetPayedMannersInfo(oReceiptsDetail.nPayedMannerID).sPayedMannerName);
				}

				this.ddlFundUsage.Items.Add(oReceiptsDetail.sFundUsageNames);

				this.ddlCurrencySystemPayed.Items.Add(oReceiptsDetail.sPayedCurrencySystemCode);

				if (oReceiptsDetail.nBankID!=0)
				{
					this.ddlInBank.Items.Add(new BanksDB().GetBanksInfo(oReceiptsDetail.nBankID).sBankName);
				}

				this.ddlInAccount.Items.Add(oReceiptsDetail.sAccountNo);

				// If the receipt book lookup fails, the exception is swallowed and the book
				// dropdown is left empty.
				try
				{
				this.ddlReceiptBookCode.Items.Add(new ReceiptBooksDB().GetReceiptBooksInfo(oReceiptsDetail.nReceiptBookID).sBookCode);
				}
				catch{}

				this.txtHistoryStatus.Text = oReceiptsDetail.sReceiptStatusName;

				// The void button is shown only when nReceiptStatus is exactly 1.
				if (oReceiptsDetail.nReceiptStatus==1) this.ibtCancel.Visible =true;
				else  this.ibtCancel.Visible =false;

				this.txtDocket.Text = oReceiptsDetail.sDocket.ToString();

				try
				{
					// Uses the first payment row linked to this receipt; for receipt 42 the
					// condition passed is "=42". Its contract id then gives the house name.
					int nContractID = new PaymentsDB().GetPaymentsInfo("nContractID","nReceiptID","=" + this.txtReceiptID.Text)[0].nContractID;
					
					this.txtPayHouse.Text = new ContractHouseExtendsDB().GetContractHouseExtendsInfo(nContractID).sHouseName;

				}
				catch
				{
					this.txtPayHouse.Text ="";
				}

				this.txtPayer.Text = oReceiptsDetail.sPayer;
				this.txtReceiptCode.Text = oReceiptsDetail.sReceiptCode;
				this.txtReceiver.Text = oReceiptsDetail.sReceiver;
				this.txtRelationReceiptCode.Text = oReceiptsDetail.sRelationReceiptCode;
				this.txtRemark.Text = oReceiptsDetail.sRemark;
				// Both POS values are shown with default number formatting.
				this.txtPosFeeRate.Text = oReceiptsDetail.dlPosFeeRate.ToString();
				this.txtPosFee.Text = oReceiptsDetail.dlPosFee.ToString();

			}
		}

		/// <summary>
		/// 点关闭按钮对应的操作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>

		private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			 // If the contract box does not parse, the id stays 0 and the plain page is used.
			 int nContractID=0;
			
				try
				{
					nContractID = int.Parse(this.txtContractID.Text);

				}
				catch
				{	
				}

				TraceDebug.nWriteLog(0,"收据查看","ibtClose_Click关闭","关闭时链接为PaymentOperate.aspx?nContractID=" + nContractID + "&nProductType=" + this.txtProductType.Text );
							
				// A non-zero id returns to that contract's payments; for example contract 15 with
				// product type 2 gives PaymentOperate.aspx?nContractID=15&nProductType=2.
				if (nContractID!=0)
				{
					Response.Redirect("PaymentOperate.aspx?nContractID=" + nContractID +"&nProductType=" + this.txtProductType.Text );
				}
				else
				{
                    Response.Redirect("PaymentOperate.aspx");
				}
		}

		/// <summary>
		/// 点修改按钮对应的操作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>

		private void ibtModify_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ReceiptsDB oReceiptsDB=new ReceiptsDB();

			// Re-reads the stored record so every field the form does not edit keeps its saved
			// value; only the four fields below come from the form.
			ReceiptsDetail oReceiptsDetail = oReceiptsDB.GetReceiptsInfo(int.Parse(this.txtReceiptID.Text));

			oReceiptsDetail.sRelationReceiptCode = this.txtRelationReceiptCode.Text;
			oReceiptsDetail.sReceiptCode = this.txtReceiptCode.Text;
			oReceiptsDetail.sDocket = this.txtDocket.Text;
			oReceiptsDetail.sRemark = this.txtRemark.Text;

			// A negative result is an error code, which is then used as the key to look up its
			// text.
			int nResult = oReceiptsDB.nUpdateReceipts(oReceiptsDetail);

			TraceDebug.nWriteLog(0,"收据查看","ibtModify_Click修改－new ReceiptsDB().GetReceiptsInfo"
				,"条件为nReceiptID＝" + this.txtReceiptID.Text);

			// A zero or positive result shows no message, and the page stays where it is.
			if (nResult <0)
			{
				ErrorInformationsDetail oErrorInformationsDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nResult);

				// When no description exists for the code, the failure is not reported.
				if (oErrorInformationsDetail!=null)
					Response.Write("<script language= javascript>alert('操作数据库错误：" + oErrorInformationsDetail.sErrorDescription + "');</script>");
			}

		}

		/// <summary>
		/// 点作废按钮对应的操作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Stays 0 unless the void call returns a value.
			int nResult = 0;

			try
			{
				// Passes rOperatorDetail along with the receipt id; the log line is written only
				// when the call does not throw.
				nResult = new FinancialMng().nReceiptCancel(int.Parse(this.txtReceiptID.Text),rOperatorDetail);

				TraceDebug.nWriteLog(0,"收据查看","ibtCancel_Click作废－new ReceiptsDB().nModifyStatus"
							,"条件为nReceiptID＝" + this.txtReceiptID.Text);
			}

			catch
			{
				// Any exception shows a generic alert and stops here, so there is no redirect and
				// the page is not refreshed.
				Response.Write("<script language= javascript>alert('系统错误');</script>");
				return;
			}

			if (nResult <0)
			{
				ErrorInformationsDetail oErrorInformationsDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nResult);

				if (oErrorInformationsDetail!=null)
					Response.Write("<script language= javascript>alert('系统错误：" + oErrorInformationsDetail.sErrorDescription + "');</script>");
				// Returns on any negative result, even when no description was found, so a failed
				// void never redirects.
				return;
			}

			// Reached only after a successful void; the same redirect rule as Close applies from
			// here.
			int nContractID=0;
			
			try
			{
				nContractID = int.Parse(this.txtContractID.Text);

			}
			catch
			{
					
			}

			// Logs the target URL before redirecting, using the parsed contract id, which is 0 if
			// parsing failed.
			TraceDebug.nWriteLog(0,"收据查看","ibtCancel_Click作废","关闭时链接为PaymentOperate.aspx?nContractID=" + nContractID + "&nProductType=" + this.txtProductType.Text );

			if (nContractID!=0)
			{
				Response.Redirect("PaymentOperate.aspx?nContractID=" + nContractID +"&nProductType=" + this.txtProductType.Text );
			}
			else
			{
				Response.Redirect("PaymentOperate.aspx");
			}
		}
		}
	}
