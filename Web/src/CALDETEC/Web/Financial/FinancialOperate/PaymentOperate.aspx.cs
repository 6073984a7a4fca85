/*
 * Shows the payment state of one contract and offers the actions that act on it: collecting,
 * refunding, changing the contract, handling overpayment, splitting receipts, transferring
 * priority payments and waiving late fees. On the first request, Page_Load reads nContractID and
 * nProductType from the request into the hidden text boxes txtContractID and txtProductType. Every
 * later postback handler parses these boxes back, so they serve as the page's shared state.
 * PageRefresh fills the totals, the receipt grid, the contract fields and the process grid, then
 * enables actions by showing an ImageButton and hiding its greyed Image twin. Most actions
 * redirect to another page with the ids in the query string; refund, priority transfer and waiver
 * run here and then refresh the page or hide panels.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using CALDETEC.Common;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common.Util;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.Financial.FinancialOperate
{
	/// <summary>
	/// PaymentOperate 的摘要说明。
	/// </summary>
	public class PaymentOperate : PageBase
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
		protected System.Web.UI.WebControls.Label lblLastFee;
		protected System.Web.UI.WebControls.TextBox txtLastFee;
		protected System.Web.UI.WebControls.Label lblAllget;
		protected System.Web.UI.WebControls.TextBox txtAllget;
		protected System.Web.UI.WebControls.Label lblAllNoget;
		protected System.Web.UI.WebControls.TextBox txtAllNoget;
		protected System.Web.UI.WebControls.Label lblOutOfPayment;
		protected System.Web.UI.WebControls.TextBox txtOutOfPayment;
		protected System.Web.UI.WebControls.DataGrid dgdList;
		protected System.Web.UI.WebControls.ImageButton ibtCollectMoney;
		protected System.Web.UI.WebControls.ImageButton ibtChangeProductHold;
		protected System.Web.UI.WebControls.ImageButton ibtAjustPark;
		protected System.Web.UI.WebControls.ImageButton ibtBackMoney;
		protected System.Web.UI.WebControls.DataGrid dgdReceipt;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		/// <summary>
		/// Holds the contract id across postbacks; ids from 0 up are stored as text and every
		/// handler parses it with int.Parse.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtProductType;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div3;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.Image imgCollectMoney;
		protected System.Web.UI.WebControls.Image imgChangeProduct;
		protected System.Web.UI.WebControls.Image imgChangeDiscount;
		protected System.Web.UI.WebControls.Image imgAdjuestFitment;
		protected System.Web.UI.WebControls.Image imgMoreGet;
		protected System.Web.UI.WebControls.ImageButton ibtChangeProduct;
		protected System.Web.UI.WebControls.Image imgChangeProductHold;
		protected System.Web.UI.WebControls.Image imgAjustPark;
		protected System.Web.UI.WebControls.ImageButton ibtChangeDiscount;
		protected System.Web.UI.WebControls.ImageButton ibtAdjuestFitment;
		protected System.Web.UI.WebControls.ImageButton ibtMoreGet;
		protected System.Web.UI.WebControls.Image imgBackMoney;
		protected System.Web.UI.WebControls.Panel pnlReceiptList;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div4;
		protected System.Web.UI.WebControls.DataGrid dgdReceiptBack;
		protected System.Web.UI.WebControls.Panel pnlReceiptBack;
		protected System.Web.UI.WebControls.ImageButton ibtClose;
		/// <summary>
		/// Id of the contract that replaced this one; PageRefresh sets "0" and overwrites it only
		/// when the lookup finds a contract whose old-id column matches. TransFormMoney and
		/// ibtAjustPark_Click pass it as nNewContractID.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtNewContractID;
		protected System.Web.UI.WebControls.ImageButton ibtPrecedency;
		protected System.Web.UI.WebControls.Image imgPrecedency;
		protected System.Web.UI.WebControls.ImageButton ibtBackProduct;
		protected System.Web.UI.WebControls.Image imgBackProduct;
		/// <summary>
		/// Process row id chosen in dgdList, or "0" or "" as set by PageRefresh for history
		/// contracts; ibtCollectMoney_Click adds nProcessID to its redirect only when this is not
		/// empty.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		/// <summary>
		/// History status of the contract; the change buttons pass it on as nEventType to
		/// ChangeManage.aspx.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnHistoryStatus;
		protected System.Web.UI.WebControls.ImageButton ibtReceiptSplit;
		protected System.Web.UI.WebControls.Image imgReceiptSplit;
		protected System.Web.UI.WebControls.ImageButton ibtSubmit;
		protected System.Web.UI.WebControls.ImageButton ibtCancle;
		protected System.Web.UI.WebControls.ImageButton ibtReceiptBack;
		protected System.Web.UI.WebControls.Panel pnlBack;
		protected System.Web.UI.WebControls.Label lblsBackReceiptCode;
		protected System.Web.UI.WebControls.TextBox txtsBackReceiptCode;
		protected System.Web.UI.WebControls.TextBox txtsBackReceiptCreator;
		protected System.Web.UI.WebControls.Label lblsBackReceiptCreator;
		protected System.Web.UI.WebControls.TextBox txtdtBackReceiptDate;
		protected System.Web.UI.WebControls.Label lbldtBackReceiptDate;
		protected System.Web.UI.WebControls.Label lblsBackPayManner;
		protected System.Web.UI.WebControls.DropDownList ddlsBackPayManner;
		protected System.Web.UI.WebControls.Label lblLastFeePayed;
		protected System.Web.UI.WebControls.TextBox txtLastFeePayed;
		/// <summary>
		/// Activity status saved by PageRefresh; ibtSubmit_Click checks it for "3" to decide
		/// whether to void the priority contract after a refund.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnActivityStatus;
		protected System.Web.UI.WebControls.DropDownList Dropdownlist1;
		protected System.Web.UI.WebControls.Label lblsMark;
		protected System.Web.UI.WebControls.TextBox txtsMark;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox txtNote;
		protected System.Web.UI.WebControls.ImageButton ibtNodeSubmit;
		protected System.Web.UI.WebControls.ImageButton ibtNodeCancel;
		protected System.Web.UI.WebControls.ImageButton ibtNote;
		protected System.Web.UI.WebControls.Image imgNote;
		protected System.Web.UI.WebControls.Panel pnlNote;
		/// <summary>
		/// These three boxes make up the late-fee waiver panel; ibtNote_Click fills them from the
		/// selected process and ibtNodeSubmit_Click reads back only txtLateDeratePay.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtLateFeeToPay;
		protected System.Web.UI.WebControls.TextBox txtLateFeePayed;
		protected System.Web.UI.WebControls.TextBox txtLateDeratePay;
		protected System.Web.UI.WebControls.Label lblParking;
		protected System.Web.UI.WebControls.Label lblFitment;
		protected System.Web.UI.WebControls.TextBox txtParkingAmount;
		protected System.Web.UI.WebControls.TextBox txtFitmentAmount;
		protected System.Web.UI.WebControls.TextBox txtSaleTotalPrice;
		protected System.Web.UI.WebControls.TextBox txtHouseAmount;
		protected System.Web.UI.WebControls.TextBox txtHousePayed;
		protected System.Web.UI.WebControls.TextBox txtHouseNotPayed;
		protected System.Web.UI.WebControls.TextBox txtNoget;
		protected System.Web.UI.WebControls.TextBox txtLeftCashAmount;
		/// <summary>
		/// Its selected value is parsed as the receipt status filter in dgdReceiptBind, so an item
		/// must always be selected.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rblReceipt;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs only on the first request; postbacks go straight to the event handlers, which
			// rely on the hidden boxes filled here.
			if(!this.Page.IsPostBack)
			{ 
				//刷新页面
				int nContractID=0;
				// A missing parameter leaves 0; text that is present but not an integer makes
				// int.Parse throw.
				if (Request.Params["nContractID"]!=null)
					nContractID=int.Parse(Request.Params["nContractID"].ToString());
				txtContractID.Text=nContractID.ToString();

				int nProductType=0;
				if (Request.Params["nProductType"]!=null)
					nProductType=int.Parse(Request.Params["nProductType"].ToString());
				txtProductType.Text=nProductType.ToString();
				// Fills every display and button state; it must run after both hidden boxes are
				// set, because dgdReceiptBind reads them back from the boxes rather than from its
				// arguments.
				PageRefresh(nContractID,nProductType);

				//编辑按钮的提示信息。
				if (this.ibtPrecedency.Attributes["OnClick"]==null)
				{
					// The confirm dialog returns false when the user cancels, which stops the
					// postback, so ibtPrecedency_Click runs only after confirmation.
					this.ibtPrecedency.Attributes["OnClick"]="javascript:return confirm('是否进行认购优先权转款？')";
				}

				//中心支出相关按钮的显示
				if (this.dgdList != null && this.dgdList.SelectedIndex != -1)
				{
					this.ibtNote.Visible = true;
					this.imgNote.Visible = false;
				}
				else
				{
					this.ibtNote.Visible = false;
					this.imgNote.Visible = true;
				}
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so that the handlers, including
			// Page_Load, are attached before the page raises its events.
			base.OnInit(e);
			//添加有关页面初始化的操作代码到PageBase类
			CALDETEC_PageInit(this);
		}
		
		///	<summary>
		///	设计器支持所需的方法 - 不要使用代码编辑器修改
		///	此方法的内容。
		///	</summary>
		private void InitializeComponent()
		{   
			this.dgdList.SelectedIndexChanged += new System.EventHandler(this.dgdList_SelectedIndexChanged);
			this.ibtCollectMoney.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCollectMoney_Click);
			this.ibtChangeProduct.Click += new System.Web.UI.ImageClickEventHandler(this.ibtChangeProduct_Click);
			this.ibtChangeProductHold.Click += new System.Web.UI.ImageClickEventHandler(this.ibtChangeProductHold_Click);
			this.ibtReceiptSplit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtReceiptSplit_Click);
			this.ibtAjustPark.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAjustPark_Click);
			this.ibtPrecedency.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrecedency_Click);
			this.ibtNote.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNote_Click);
			this.ibtBackMoney.Click += new System.Web.UI.ImageClickEventHandler(this.ibtBackMoney_Click);
			this.ibtBackProduct.Click += new System.Web.UI.ImageClickEventHandler(this.ibtBackProduct_Click);
			this.ibtChangeDiscount.Click += new System.Web.UI.ImageClickEventHandler(this.ibtChangeDiscount_Click);
			this.ibtMoreGet.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMoreGet_Click);
			this.rblReceipt.SelectedIndexChanged += new System.EventHandler(this.rblReceipt_SelectedIndexChanged);
			this.dgdReceipt.SelectedIndexChanged += new System.EventHandler(this.dgdReceipt_SelectedIndexChanged);
			this.ibtReceiptBack.Click += new System.Web.UI.ImageClickEventHandler(this.ibtReceiptBack_Click);
			this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
			this.ibtNodeSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNodeSubmit_Click);
			this.ibtNodeCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNodeCancel_Click);
			this.ibtSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSubmit_Click);
			this.ibtCancle.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancle_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		#region 函数
		//刷新页面-----------------------------------------//
		public void PageRefresh(int nContractID,int nProductType)
		{
			//统计合同的待收、已收金额等。
			this.ContractDisplay(nContractID,nProductType);

			//刷新收据表
			dgdReceiptBind();

			//根据合同ID及产品类型，统计相应合同的收款情况信息，其它信息则做了一些假设
			
			int nActivityStatus=0;
			// Per the code's own comments, activity status 1 is a valid contract, 0 a void one and
			// anything else a history contract. A product type outside 1 to 4 leaves both at 0, so
			// the void path is taken.
			int nHistoryStatus=0;
			try
			{
				// Product type 1 reads house contract tables, 2 parking contracts, 3 fitment
				// contracts and 4 priority contracts; each branch fills the shared name, customer
				// and amount boxes from its own detail type.
				switch (nProductType)
				{
					case 1:
					    //取得房间相关信息
						ContractHouseExtendsDetail sContractHouseExtendsDetail;
						sContractHouseExtendsDetail=new ContractHouseExtendsDB().GetContractHouseExtendsInfo(nContractID);
						this.txtHouseAllName.Text=sContractHouseExtendsDetail.sHouseName;
						this.lblHouseAllName.Text="房间全称";
						
						//取得合同相关信息
						ContractsDetail ContractsDetail=new ContractsDB().GetContractsInfo(nContractID);
						txtCustomerName.Text=ContractsDetail.sCustomerName.ToString();
						txtPaymentTemplete.Text=ContractsDetail.sPaymentMethod.ToString();
						txtParkingAmount.Text=ContractsDetail.dlParkingAmount.ToString();
						txtFitmentAmount.Text=ContractsDetail.dlFitmentAmount.ToString();
						txtHouseAmount.Text=ContractsDetail.dlHouseAmount.ToString();
						txtTotalPaid.Text=ContractsDetail.dlSaleTotalPrices.ToString();
						// txtHousePayed was just filled by ContractDisplay, so that call must come
						// first. If it failed and the box does not parse, the outer catch ends the
						// whole refresh here.
						txtHouseNotPayed.Text=(ContractsDetail.dlHouseAmount - decimal.Parse(txtHousePayed.Text)).ToString();

						//保存合同状态
						nActivityStatus=ContractsDetail.nActivityStatus;
						nHistoryStatus=ContractsDetail.nHistoryStatus;
						
						//判断是否存在认购优先权款项
						if(nActivityStatus == 1)
						{
							// A null result means the contract has no priority payments, and the
							// transfer button stays greyed.
							PaymentsDetail[] PaymentsDetail=new PrecedencyMng().GetPrecedencyPayments(nContractID);
							if(PaymentsDetail!=null)
							{
								//存在认购优先权款项,允许在转款额大于0时修改合同
								this.ibtPrecedency.Visible=true;
								this.imgPrecedency.Visible=false;
							}
							else
							{
								//不存在认购优先权款项,不允许在转款额大于0时修改合同
								this.ibtPrecedency.Visible=false;
								this.imgPrecedency.Visible=true;
							}
						}

						// For house contracts the sale total adds area compensation to the sale
						// price, e.g. 1000000 + 2500 gives 1002500 with two decimals; the other
						// product types copy txtTotalPaid unformatted.
						this.txtSaleTotalPrice.Text=(ContractsDetail.dlAreaCompensateMoney + ContractsDetail.dlSaleTotalPrices).ToString("n2",PageBase.nfi);

						break;
					case 2:
						ParkingContractsDetail ParkingContractsDetail=new ParkingContractsDB().GetParkingContractsInfo(nContractID);
						this.txtHouseAllName.Text=ParkingContractsDetail.sParkingCode;
						this.lblHouseAllName.Text="车位编码";
						txtCustomerName.Text=ParkingContractsDetail.sCustomerName.ToString();
						txtTotalPaid.Text=ParkingContractsDetail.dlParkingTotalPrice.ToString();
						txtPaymentTemplete.Text=ParkingContractsDetail.sPaymentMethod.ToString();
						txtParkingAmount.Text=ParkingContractsDetail.dlSalePrice.ToString();
						txtFitmentAmount.Text="0";

						//保存合同状态
						nActivityStatus=ParkingContractsDetail.nActivityStatus;
						nHistoryStatus=ParkingContractsDetail.nHistoryStatus;

						this.txtSaleTotalPrice.Text=this.txtTotalPaid.Text;
						break;
					case 3:
						FitmentContractsDetail FitmentContractsDetail=new FitmentContractsDB().GetFitmentContractsInfo(nContractID);
						// Fitment contracts take house name and customer from their parent house
						// contract, which is read twice here.
						this.txtHouseAllName.Text=new ContractsDB().GetContractsInfo(FitmentContractsDetail.nContractID).sHouseName;
						this.lblHouseAllName.Text="房间全称";
						txtCustomerName.Text=new ContractsDB().GetContractsInfo(FitmentContractsDetail.nContractID).sCustomerName;
						txtTotalPaid.Text=FitmentContractsDetail.dlSaleTotalPrices.ToString();
						txtParkingAmount.Text="0";
						txtFitmentAmount.Text=FitmentContractsDetail.dlSaleTotalPrices.ToString();

						//保存合同状态
						nActivityStatus=FitmentContractsDetail.nActivityStatus;
						
						this.txtSaleTotalPrice.Text=this.txtTotalPaid.Text;
						break;
					case 4:
						PrecedencyContractsDetail PrecedencyContractsDetail=new PrecedencyContractsDB().GetPrecedencyContractsInfo(nContractID);
						this.txtHouseAllName.Text=new HousesDB().sGetHouseName(PrecedencyContractsDetail.nHouseID);
						this.lblHouseAllName.Text="房间全称";
						this.txtParkingAmount.Text="0";
						this.txtFitmentAmount.Text="0";
						txtCustomerName.Text=PrecedencyContractsDetail.sCustomerName.ToString();
						txtTotalPaid.Text=PrecedencyContractsDetail.dlSaleTotalPrices.ToString();
						txtPaymentTemplete.Text=PrecedencyContractsDetail.sPaymentMethod.ToString();

						//保存合同状态
						nActivityStatus=PrecedencyContractsDetail.nActivityStatus;
						nHistoryStatus=0;

						this.txtSaleTotalPrice.Text=this.txtTotalPaid.Text;
						break;
				}

				this.txtnActivityStatus.Text=nActivityStatus.ToString();

				// Only a valid contract gets collection, refund or overpayment buttons from the
				// totals; the other paths enable buttons from the history status.
				if (nActivityStatus==1) //有效合同
				{
					//刷新进程
					ProcessList(nContractID,0);

					//判断是否有超收
					if(decimal.Parse(this.txtOutOfPayment.Text) > 0)
					{
						this.ibtMoreGet.Visible=true;
						this.imgMoreGet.Visible=false;
					}
					else
					{
						if(decimal.Parse(this.txtLeftCashAmount.Text) > 0)
						{
							this.ibtCollectMoney.Visible=true;
							this.imgCollectMoney.Visible=false;
						}

						if(decimal.Parse(this.txtAllget.Text) > 0)
						{
							this.ibtBackMoney.Visible=true;
							this.imgBackMoney.Visible=false;
						}				
					}
				}
				else
				{
					//刷新进程
					if (nActivityStatus==3)
						ProcessList(nContractID,0);
					else
						ProcessList(nContractID,1);

					if (nActivityStatus==0) //无效合同
					{
						return;
					}
					else //历史合同
					{	
						//将processid设为0
						this.txtProcessID.Text="0";

						//只有有进程的合同，才能做转款、减免及面积补偿等修改操作
						if (this.dgdList.Items.Count>0)
						{
							try
							{
								//根据产品类型，取得被变更的合同
								txtProcessID.Text="";
							}
							catch
							{
							}

							//允许修改收款操作
							this.ibtCollectMoney.Visible=true;
							this.imgCollectMoney.Visible=false;
						}
						
						this.txtnHistoryStatus.Text=nHistoryStatus.ToString();

						//取得(发生变更的)新合同的ContractID
						this.txtNewContractID.Text="0";
						// Each lookup indexes the first match; an empty or null result throws, the
						// catch swallows it, and txtNewContractID keeps "0".
						try
						{
							switch (nProductType)
							{
								case 1:
									this.txtNewContractID.Text=new ContractsDB().GetContractsInfo("*","nOldContractID","="+nContractID)[0].nContractID.ToString();
									break;
								case 2:
									this.txtNewContractID.Text=new ParkingContractsDB().GetParkingContractsInfo("*","nOldParkingContractID","="+nContractID)[0].nParkingContractID.ToString();
									break;
								case 3:
									this.txtNewContractID.Text=new FitmentContractsDB().GetFitmentContractsInfo("*","nOldContractID","="+nContractID)[0].nFitmentContractID.ToString();
									break;
								// Priority contracts have no replacement lookup; for status 3
								// collection is turned off and refund on, overriding the
								// grid-based collection above.
								case 4:
                                    //若是优先权合同转认购，则不允许收款操作
									if (nActivityStatus==3)
									{
										this.ibtCollectMoney.Visible=false;
										this.imgCollectMoney.Visible=true;

										//允许退款操作
										this.ibtBackMoney.Visible=true;
										this.imgBackMoney.Visible=false;
									}
									break;
							}
						}
						catch
						{
						}
						
						//判断操作类型，允许相应操作
						switch (nHistoryStatus)
						{
							case 2:
								this.ibtChangeProductHold.Visible=true;
								this.imgChangeProductHold.Visible=false;
								break;
							case 3:
								this.ibtChangeProduct.Visible=true;
								this.imgChangeProduct.Visible=false;
								break;
							case 7:
								this.ibtChangeDiscount.Visible=true;
								this.imgChangeDiscount.Visible=false;
								break;
							case 10:
								this.ibtAjustPark.Visible=true;
								this.imgAjustPark.Visible=false;
								break;
							case 11:
								break;
							case 12:
								break;
							case 13:
								this.ibtChangeProduct.Visible=true;
								this.imgChangeProduct.Visible=false;
								break;
							case 14:
								this.ibtBackProduct.Visible=true;
								this.imgBackProduct.Visible=false;
								break;
							case 17:
								this.ibtBackProduct.Visible=true;
								this.imgBackProduct.Visible=false;
								break;
						}
					}

				}
				
			}
			catch(Exception ex)
			{
				// Any failure above, from a lookup or a number parse, ends the refresh here,
				// leaving the fields and buttons set so far.
				TraceDebug.nWriteLog(4,"收款操作:Page",ex.Message);
				TraceDebug.nWriteLog(3,"收款操作","PageRefresh选中记录－new ContractHouseExtendsDB().GetContractHouseExtendsInfo","条件为：nContractID＝"+nContractID);
			}
		}

		//统计合同收款情况---------------------------------//
		private void ContractDisplay(int nContractID,int nProductType)
		{
			try
			{
				// One statistics call gives all the totals; the text boxes it fills are parsed
				// again by PageRefresh to decide which buttons to show.
				ContractPaymentDetail ContractPaymentDetail=new FinancialDB().rStatContractPayment(nContractID, nProductType);

				txtTotalPrices.Text=ContractPaymentDetail.dlTotalAmount.ToString();

				txtLastFee.Text = ContractPaymentDetail.dlLastFee.ToString();
				txtLastFeePayed.Text = ContractPaymentDetail.dlPaidLastFee.ToString();
				// Unpaid principal only: total minus paid, e.g. 1000000 − 300000 = 700000.
				txtNoget.Text = (ContractPaymentDetail.dlTotalAmount - ContractPaymentDetail.dlPaidAmount ).ToString();

				// All received is paid principal plus paid other charges, late fees and handling
				// charges, e.g. 300000 + 2000 + 150 + 500 = 302650.
				txtAllget.Text=(ContractPaymentDetail.dlPaidAmount + ContractPaymentDetail.dlPaidOtherAmount + ContractPaymentDetail.dlPaidLastFee + ContractPaymentDetail.dlPaidHandlingCharge).ToString();
				// All outstanding adds the full other charge, late fee and handling charge amounts
				// to the unpaid principal rather than their unpaid parts, e.g. 700000 + 2000 + 150
				// + 500 = 702650.
				txtAllNoget.Text=( ContractPaymentDetail.dlTotalAmount - ContractPaymentDetail.dlPaidAmount + ContractPaymentDetail.dlOtherAmount + ContractPaymentDetail.dlLastFee + ContractPaymentDetail.dlHandlingCharge).ToString();
				txtOutOfPayment.Text=ContractPaymentDetail.dlOutOfPayment.ToString();
				txtLeftCashAmount.Text = ContractPaymentDetail.dlLeftCashAmount.ToString();
				txtHousePayed.Text=ContractPaymentDetail.dlPaidAmount.ToString();
			}

			catch
			{
				// On failure the boxes keep their previous text, which PageRefresh then parses.
				TraceDebug.nWriteLog(3,"收款操作","PageRefresh－new FinancialDB().rStatContractPayment","条件为："+"nContractID＝"+nContractID+"nProductType =" + nProductType);
			}
		}

		//刷新收据表---------------------------------------//
		private void dgdReceiptBind()
		{
			//根据合同ID及产品类型，取得该合同相关收据
			int nReceiptID=0;
			int nContractID=0;
			int nProductType=0;

			// If either box does not parse, the id or type stays 0 and the receipt query runs with
			// it.
			try
			{
				nContractID=int.Parse(txtContractID.Text);
				nProductType=int.Parse(txtProductType.Text);
			}
			catch
			{
			}
			
			int nReceiptStatus=0;
			nReceiptStatus=int.Parse(this.rblReceipt.SelectedItem.Value);

			// The status filter comes from rblReceipt, so changing that list rebinds this grid
			// with another set of receipts.
			ReceiptsDetail[] ReceiptsDetail=new ReceiptsDB().rGetReceiptsByContract(nContractID,nProductType,nReceiptStatus);
			DataTable dtblReceipt=ArraryToDataTable.rConvertArraryToDataTable(ReceiptsDetail,typeof(ReceiptsDetail));

			// Both columns are added so the grid can bind them; sReceiptStatus is never filled
			// here and stays at its default.
			dtblReceipt.Columns.Add("sBookCode").DefaultValue="";
			dtblReceipt.Columns.Add("sReceiptStatus").DefaultValue="";
			
			//取得收据本编号
			for (int i=0;i<dtblReceipt.Rows.Count;i++ )
			{
				DataRow drowReceipt=dtblReceipt.Rows[i];
				
				//根据收据本ID，取得收据本编号
				ReceiptBooksDetail ReceiptBooksDetail=new ReceiptBooksDetail();

				try
				{
					// When the book lookup throws, the freshly created empty detail stays in place
					// and its sBookCode is written instead.
					ReceiptBooksDetail=new ReceiptBooksDB().GetReceiptBooksInfo(int.Parse(drowReceipt["nReceiptBookID"].ToString()));
				}
				catch
				{
				}
				if (ReceiptBooksDetail!=null)
					drowReceipt["sBookCode"]=ReceiptBooksDetail.sBookCode;
			}
	
			dgdReceipt.DataSource=dtblReceipt;
			dgdReceipt.DataBind();

			//根据收据状态判断收据拆分图片的显示
			ReceiptsDetail[] ReceiptsDetail1=new ReceiptsDB().rGetReceiptsByContract(nContractID,nProductType,1);
			if(ReceiptsDetail1!=null)
			{	
				//存在退款收据,允许收据拆分
				this.ibtReceiptSplit.Visible = true;
				this.imgReceiptSplit.Visible = false;
			}
			else
			{
				//不存在退款收据,不允许收据拆分
				this.ibtReceiptSplit.Visible = false;
				this.imgReceiptSplit.Visible = true;
			}


		}

		//刷新进程-----------------------------------------//
		private void ProcessList(int nContractID, int nListType)
		{
			//刷新进程；0为刷新金额类进程列表，1为刷新特殊处理进程列表。
			//取得进程
			ProcessEntryDetail[] ProcessEntryDetail;
			// Type 0 asks for amount processes with argument 2, type 1 for special-handling
			// processes with argument 0; both give the same row type.
			if (nListType==0)
				ProcessEntryDetail=new ProcessDB().rGetAmountProcessEntryInfo(nContractID,2);
			else
				ProcessEntryDetail=new ProcessDB().rGetSpecialHandlingCharge(nContractID,0);	
			DataTable dtblProcessList=ArraryToDataTable.rConvertArraryToDataTable(ProcessEntryDetail,typeof(ProcessEntryDetail));

			foreach(DataRow drowProcessList in dtblProcessList.Rows)
			{
				// Turns the completion flag into display text: "0" becomes 否 (no), any other value
				// 是 (yes).
				if(drowProcessList["nCompleteStatus"].ToString()=="0")
					drowProcessList["nCompleteStatus"]="否";
				else
					drowProcessList["nCompleteStatus"]="是";
			}

			TraceDebug.nWriteLog(3,"收款操作","PageRefresh选中记录－new ProcessDB().rGetAmountProcessEntryInfo","条件为所有有金额进程 所有 2："+"nContractID＝"+nContractID);
			// The handlers read Cells[0] as the process id and Cells[4] and Cells[5] as amounts,
			// so the grid's column order must match.
			dgdList.DataSource=dtblProcessList;
			dgdList.DataBind();
		}

		//刷新退款收据表-----------------------------------//
		private void dgdReceiptBackBind()
		{
			//根据合同ID及产品类型，取得该合同相关收据
			int nReceiptID=0;
			int nContractID=0;
			int nProductType=0;

			try
			{
				nContractID=int.Parse(txtContractID.Text);
				nProductType=int.Parse(txtProductType.Text);
			}
			catch
			{
			}
			// Lists only status 1 receipts, the same filter that enables the split button.
			int nReceiptStatus=1;
			
			ReceiptsDetail[] ReceiptsDetail=new ReceiptsDB().rGetReceiptsByContract(nContractID,nProductType,nReceiptStatus);
			DataTable dtblReceipt=ArraryToDataTable.rConvertArraryToDataTable(ReceiptsDetail,typeof(ReceiptsDetail));

			dtblReceipt.Columns.Add("sBookCode").DefaultValue="";
			dtblReceipt.Columns.Add("sReceiptStatus").DefaultValue="";
			
			int RowCnt = dtblReceipt.Rows.Count;
			//选择有效收据
			for (int i=0;i<RowCnt;i++ )
			{
				DataRow drowReceipt=dtblReceipt.Rows[i];

				//添加判断是收入收据还是支出收据
				if (decimal.Parse(drowReceipt["dlMoneyPayed"].ToString()) <0)
				{
					//删除;
					dtblReceipt.Rows[i].Delete();
					// AcceptChanges removes the deleted row at once, so i and RowCnt are stepped
					// back to read the row that moved into this index. With rows −50 and 100, the
					// first is removed, i becomes −1 and then 0, and the 100 row is processed
					// next.
					dtblReceipt.AcceptChanges();
					i = i - 1;
					RowCnt = RowCnt - 1;
				}
				else
				{
					//根据收据本ID，取得收据本编号
					ReceiptBooksDetail ReceiptBooksDetail=new ReceiptBooksDetail();

					try
					{
						ReceiptBooksDetail=new ReceiptBooksDB().GetReceiptBooksInfo(int.Parse(drowReceipt["nReceiptBookID"].ToString()));
					}
					catch
					{
					}
					if (ReceiptBooksDetail!=null)
						drowReceipt["sBookCode"]=ReceiptBooksDetail.sBookCode;
				}
			}
	
			dgdReceiptBack.DataSource=dtblReceipt;
			dgdReceiptBack.DataBind();
		}
		#endregion


		#region 事件 
		//收款---------------------------------------------//
		private void ibtCollectMoney_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// "0" counts as non-empty here, so it is passed as nProcessID=0.
			if(this.txtProcessID.Text != "")
				Response.Redirect("Receipt.aspx?nContractID="+txtContractID.Text+"&nProductType="+txtProductType.Text+"&nProcessID="+txtProcessID.Text);
			else
				Response.Redirect("Receipt.aspx?nContractID="+txtContractID.Text+"&nProductType="+txtProductType.Text);
		}

		//选择收据---------------------------------------//
		private void rblReceipt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			dgdReceiptBind();
		}
		
		//选择收据
		private void dgdReceipt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nReceiptID=0;
			if (this.dgdReceipt.SelectedItem!=null)
			{
				// The first cell holds the receipt id; the redirect opens that receipt on the
				// receipt page.
				nReceiptID=int.Parse(this.dgdReceipt.SelectedItem.Cells[0].Text);
				Response.Redirect("Receipt.aspx?nContractID="+txtContractID.Text+"&nProductType="+txtProductType.Text+"&nReceiptID="+nReceiptID);
			}
		}

		//变更合同---------------------------------------//
		//更改户型
		private void ibtChangeProduct_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		    // All four contract-change buttons share TransFormMoney, which tells them apart only
		    // by nEventType.
		    TransFormMoney();
		}
		//车位跟换
		private void ibtBackProduct_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			TransFormMoney();
		}

		//更改户型(保留)
		private void ibtChangeProductHold_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			TransFormMoney();
		}

		//更改折扣
		private void ibtChangeDiscount_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			TransFormMoney();
		}

		//跳转金额操作界面
		private void TransFormMoney()
		{
			// nEventType carries the history status, so ChangeManage.aspx gets the same change
			// type that enabled the button.
			Response.Redirect("ChangeManage.aspx?nNewContractID="+txtNewContractID.Text
				+"&nOldContractID="+txtContractID.Text+"&nProductType="+txtProductType.Text
				+"&nEventType="+txtnHistoryStatus.Text);
		}

		//退款---------------------------------------------//
		private void ibtBackMoney_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			decimal dlMoneyPaid = 0;
			decimal dlMoneyRefund = 0;
			try
			{
				// With no row selected, SelectedItem is null, the catch sets both amounts to 0,
				// and the else branch opens the refund receipt list.
				dlMoneyPaid = decimal.Parse(this.dgdList.SelectedItem.Cells[4].Text);
				dlMoneyRefund = decimal.Parse (this.dgdList.SelectedItem.Cells[5].Text);
			}
			catch (Exception)
			{
				dlMoneyPaid = 0;
				dlMoneyRefund = 0;
			}

			// Both amounts must be negative-leaning: −200 and −50 redirect to the refund receipt
			// page, while −200 and −300, or any non-negative first amount, show the receipt list
			// instead.
			if((dlMoneyPaid < 0)&&(dlMoneyPaid < dlMoneyRefund))
			{
				Response.Redirect("RefundmentReceipt.aspx?nContractID="+txtContractID.Text+"&nProductType="+txtProductType.Text+"&nProcessID="+ txtProcessID.Text);
			}
			else
			{
				dgdReceiptBackBind ();
				// Swaps the normal receipt list for the refund list; ibtClose_Click and
				// ibtSubmit_Click swap them back.
				this.pnlReceiptList.Visible = false;
				this.pnlReceiptBack.Visible = true;
			}
		}

		//关闭显示退款收据表
		private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlReceiptList.Visible=true;
			this.pnlReceiptBack.Visible=false;
		}

		//超收操作-------------------------------------//
		private void ibtMoreGet_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("OutOfPayment.aspx?nContractID="+txtContractID.Text+"&nProductType="+txtProductType.Text);
		}

		//拆分收据-------------------------------------//
		private void ibtReceiptSplit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("ReceiptSplit.aspx?nContractID="+this.txtContractID.Text+"&nProductType="+this.txtProductType.Text+"");
		}

		//认购优先权转款-------------------------------------//
		private void ibtPrecedency_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//重新计算gvice、收据待收金额、状态和合同主表相应认款金额和合同状态的操作
			try
			{
				//先取得优先权合同的ContractID
				int nContractID=0;
				nContractID=int.Parse(this.txtContractID.Text);

				//取得优先权合同contractID的转款
				PaymentsDetail[] PaymentsDetail=new PrecedencyMng().GetPrecedencyPayments(nContractID);
				// With no priority payments nothing happens and no message is written.
				if(PaymentsDetail!=null)
				{
					//操作人
					OperatorDetail OperatorDetail=this.rOperatorDetail;

					//封装认购优先权转认购合同transferpaymentmodedetail
					TranferPaymentModeDetail TranferPaymentModeDetail=new TranferPaymentModeDetail();
					// These event and mode codes go unchanged to nTransferPayment together with
					// the payments and the operator.
					TranferPaymentModeDetail.nEventType=18;
					TranferPaymentModeDetail.nNewContractID=nContractID;

					//根据nContractID 取得优先权合同的nPrecedencyContractID
					PrecedencyContractsDetail[] PrecedencyContractsDetails=new PrecedencyContractsDB().GetPrecedencyContractsInfo("*","nContractID","="+nContractID);
					// Takes the first priority contract whose nContractID matches; if there is
					// none, indexing throws and the catch reports failure.
					int nPrecedencyContractID=int.Parse(PrecedencyContractsDetails[0].nPrecedencyContractID.ToString());
					
					TranferPaymentModeDetail.nOldContractID=nPrecedencyContractID;
					TranferPaymentModeDetail.nSourceMode=2;
					TranferPaymentModeDetail.nTargetMode=-1;
					TranferPaymentModeDetail.nTransferMode=1;

					int RecNum=0;
					RecNum=new FinancialMng().nTransferPayment(TranferPaymentModeDetail,null,PaymentsDetail,OperatorDetail);

					// A negative result is an error code, and its description is looked up for the
					// alert; if no description is found, nothing is shown.
					if(RecNum < 0)
					{
						ErrorInformationsDetail ErrorInformationsDetail=new ErrorInformationsDB().GetErrorInformationsInfo(RecNum);
						if (ErrorInformationsDetail!=null)
						{
							string strMessage="<script language= javascript>alert('操作数据库错误："+ErrorInformationsDetail.sErrorDescription+"');</script>";
							Response.Write(strMessage);
						}
					}
					else
					{
						int nProductType=int.Parse(this.txtProductType.Text);
						Response.Write("<script language= javascript>alert('系统提示：认购优先权转款成功！');</script>");
						// Refreshing rebuilds totals and buttons so the transferred amounts appear
						// at once.
						this.PageRefresh(nContractID,nProductType);
					}
				}

			}
			catch
			{
				Response.Write("<script language= javascript>alert('系统提示：认购优先权转款失败！');</script>");
			}
		}

		//按钮消减，退款
		private void dgdList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Saves the chosen process id for collection, refund and the waiver panel.
			this.txtProcessID.Text = this.dgdList.SelectedItem.Cells[0].Text;
			decimal  dlMoneyToPay  =  decimal.Parse(this.dgdList.SelectedItem.Cells[4].Text);
			decimal dlMoneyPayed = decimal.Parse (this.dgdList.SelectedItem.Cells[5].Text);
			// A negative first amount turns collection off; refund is turned on only when it is
			// below the second amount, e.g. −100 and 0. Otherwise the buttons keep their current
			// state.
			if(dlMoneyToPay < 0)
			{
				//显示无法收款button，
				this.imgCollectMoney.Visible =true;
				this.ibtCollectMoney.Visible =false;

				//判断是否可以退款
				if (dlMoneyToPay < dlMoneyPayed)
				{
					this.ibtBackMoney.Visible =true;
					this.imgBackMoney.Visible =false;
				}
			}
			this.ibtNote.Visible = true;
			this.imgNote.Visible = false;
		}

		//车位调整---------------------------------------//
		private void ibtAjustPark_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("ChangeManage.aspx?nNewContractID="+txtNewContractID.Text+"&nOldContractID="+txtContractID.Text+"&nProductType="+txtProductType.Text+"&nEventType="+txtnHistoryStatus.Text);
		}


		//退款提交-----------------------------------------//
		private void ibtReceiptBack_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{	
			//取得收据ID
			//取得选中退款收据
			for (int i=0;i<this.dgdReceiptBack.Items.Count ;i++ )
			{
				// Only the first checked row is used to fill the form; break stops the loop after
				// the panel opens.
				CheckBox CheckBox=(CheckBox) dgdReceiptBack.Items[i].Cells[1].FindControl("chkSelect");
				if (CheckBox.Checked)
				{
					// The refund code is built from the current date, time and milliseconds, so
					// its text format follows the server's culture settings.
					this.txtsBackReceiptCode.Text=DateTime.Now.ToShortDateString()+DateTime.Now.ToLongTimeString()+DateTime.Now.Millisecond.ToString();
					this.txtdtBackReceiptDate.Text=DateTime.Today.ToShortDateString();
					this.txtsBackReceiptCreator.Text=this.rOperatorDetail.sUserName;
					
					//刷新，取得收款方式
					int nCompanyID=0; 
					try 
					{ 
						// A missing or non-numeric company id in the session leaves 0 for the
						// payment-method query.
						nCompanyID=int.Parse(Session["nCompanyID"].ToString()); 
					} 
					catch 
					{ 
					} 
					PayedMannersDetail[] PayedMannersDetail=new PayedMannersDB().GetPayedMannersInfo("*","nCompanyID","="+nCompanyID.ToString());
					DataTable dtblPayedManner=ArraryToDataTable.rConvertArraryToDataTable(PayedMannersDetail,typeof(PayedMannersDetail));
					ddlsBackPayManner.DataTextField="sPayedMannerName";
					ddlsBackPayManner.DataValueField="nPayedMannerID";
					ddlsBackPayManner.DataSource=dtblPayedManner;
					ddlsBackPayManner.DataBind();

					this.pnlBack.Visible=true;
					break;
				}
			}

			//当没有收据可以退还时，弹出信息提示框
			string strMessage;
			// pnlBack becomes visible above only when a checked row was found, so a hidden panel
			// means nothing was checked.
			if (!pnlBack.Visible)
			{
				strMessage="<script language= javascript>alert('系统提示：请先选择收据！ ');</script>";
				Response.Write(strMessage);
				return;
			}
		}

		//退还提交-------------------------------------//
		private void ibtSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//封装
			OperatorDetail OperatorDetail=this.rOperatorDetail;

			// Each checked row with an id is refunded on its own, and any problem shows an alert
			// and moves on to the next row.
			int nReceiptID=0;
			int RecNum=0;

			//整个过程中是否正常的标志
			bool blFlg = true;
			//gvice、收据待收金额、状态和合同主表相应认款金额和合同状态的操作
			for (int i=0;i<this.dgdReceiptBack.Items.Count;i++)
			{
				CheckBox CheckBox=(CheckBox) dgdReceiptBack.Items[i].Cells[1].FindControl("chkSelect");
				//取得选取的记录
				if (CheckBox.Checked)
				{
					// DataGrid renders an empty cell as &nbsp;, so both forms are skipped.
					if (dgdReceiptBack.Items[i].Cells[0].Text!="" && dgdReceiptBack.Items[i].Cells[0].Text!="&nbsp;")
					{

						//封装
						nReceiptID=int.Parse(dgdReceiptBack.Items[i].Cells[0].Text);
						
						// The refund record is built before any money is moved, so bad date or
						// method input skips that row without calling nBackMoney.
						BackReceiptDetail BackReceiptDetail=new BackReceiptDetail();
						try
						{
							BackReceiptDetail.nReceiptID=nReceiptID;
							BackReceiptDetail.nContractID=int.Parse(this.txtContractID.Text);
							BackReceiptDetail.sBackReceiptCode=this.txtsBackReceiptCode.Text;
							BackReceiptDetail.sBackReceiptCreator=this.txtsBackReceiptCreator.Text;
							BackReceiptDetail.dtBackReceiptDate=DateTime.Parse(this.txtdtBackReceiptDate.Text);
							BackReceiptDetail.sBackPayManner=this.ddlsBackPayManner.SelectedItem.Text;
							BackReceiptDetail.sMark=this.txtsMark.Text;
						}
						catch
						{
							Response.Write("<script language= javascript>alert('系统提示：请检查退款日期和退款方式！');</script>");
							blFlg = false;
							continue;
						}

						//退款
						RecNum=new FinancialMng().nBackMoney(nReceiptID,rOperatorDetail);
						if(RecNum < 0)
						{
							ErrorInformationsDetail BackErrorDetail=new ErrorInformationsDB().GetErrorInformationsInfo(RecNum);
							if (BackErrorDetail!=null)
							{
								Response.Write("<script language= javascript>alert('操作数据库错误："+BackErrorDetail.sErrorDescription+"');</script>");
							}
							blFlg = false;
							continue;
						}
						
						RecNum=new BackReceiptDB().nInsertBackReceipt(BackReceiptDetail);
						// A failed record insert only writes an alert; it does not clear blFlg.
						if(RecNum < 0)
						{
							ErrorInformationsDetail ErrorInformationsDetail=new ErrorInformationsDB().GetErrorInformationsInfo(RecNum);
							if (ErrorInformationsDetail!=null)
							{
								string strMessage="<script language= javascript>alert('操作数据库错误："+ErrorInformationsDetail.sErrorDescription+"');</script>";
								Response.Write(strMessage);
							
							}
						}
					}
				}
				else
				{
					//一次不正常
					blFlg = false;
				}
			}

			int nContractID=int.Parse(txtContractID.Text);
			int nProductType=int.Parse(txtProductType.Text);

			//退认购成功
			if (txtnActivityStatus.Text=="3")
			{
				//判断是否是全部退完。
				if (blFlg)
				{
					//对于优先权转认购的 认购退款 ，将优先权合同作废
					PrecedencyContractsDetail PrecedencyContractsDetail=new PrecedencyContractsDB().GetPrecedencyContractsInfo(nContractID);
					PrecedencyContractsDetail.nActivityStatus=0;
					RecNum=new PrecedencyContractsDB().nUpdatePrecedencyContracts(PrecedencyContractsDetail);

					if (RecNum<0)
					{
						Response.Write("<script language= javascript>alert('系统提示：作废优先合同出错');</script>");
					}
				}
			}
			// The page is refreshed and all refund panels closed, whether or not the refunds
			// succeeded.
			PageRefresh(nContractID,nProductType);

			this.pnlReceiptList.Visible=true;
			this.pnlReceiptBack.Visible=false;
			this.pnlBack .Visible =false;
			return;
		}

		//退还取消-----------------------------------------//
		private void ibtCancle_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlBack.Visible=false;
		}

		//减免提交-----------------------------------------//
		private void ibtNodeSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				//封装当前26进程的subentryid
				int nSubentryID = int.Parse(this.dgdList.SelectedItem.Cells[0].Text );
			
				ProcessDB ProcessDB = new ProcessDB();

				//得到当前subentry
				ProcessEntryDetail ProcessEntryDetail = ProcessDB.GetSaleProcessesInfo(nSubentryID);
				
				//封装
				ProcessEntryDetail.sDescription = this.txtNote.Text ;

				//判断
				try
				{
					//滞纳金减免
					decimal dlLateDeratePay = decimal.Parse (this.txtLateDeratePay.Text);
					// The box holds the total waiver, so only the change from the waiver already
					// made is applied. Negative input counts as zero, and the remaining late fee
					// never drops below zero. With 500 left and nothing waived, entering 200 gives
					// 300 and entering 800 gives 0. Input that fails to parse skips the reduction,
					// but the description is still saved below.
					if(dlLateDeratePay < 0) dlLateDeratePay = 0;
					decimal dlLateDeratedBefore = ProcessEntryDetail.dlLateFeeToPay - ProcessEntryDetail.dlLateFeePayed - ProcessEntryDetail.dlLateFeePayLeft;
					if(dlLateDeratedBefore < 0) dlLateDeratedBefore = 0;
					// A total below the earlier waiver raises the remaining fee: with 800 due, 100
					// paid and 500 left, the earlier waiver is 200; entering 300 leaves 400,
					// entering 100 leaves 600.
					ProcessEntryDetail.dlLateFeePayLeft = ProcessEntryDetail.dlLateFeePayLeft - (dlLateDeratePay - dlLateDeratedBefore);
					if(ProcessEntryDetail.dlLateFeePayLeft <0) ProcessEntryDetail.dlLateFeePayLeft = 0;
				}
				catch
				{}

				//修改当前日期25进程
				ProcessDB.nUpdateSaleProcesses(ProcessEntryDetail);
			}
			catch
			{}

			// The panel closes whether or not the save succeeded, and the grid is not refreshed.
			this.pnlNote.Visible = false;

		}

		//减免取消-----------------------------------------//
		private void ibtNodeCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlNote.Visible = false;
		}
		
		//减免显示层----------------------------------------//
		private void ibtNote_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//显示该层
			this.pnlNote.Visible=true;
			//读取当前进程的信息
			try
			{
				//封装当前26进程的subentryid
				int nSubentryID = int.Parse(this.dgdList.SelectedItem.Cells[0].Text );
			
				// Loads the selected process again, so the panel shows stored values rather than
				// the grid cells.
				ProcessDB ProcessDB = new ProcessDB();

				//得到当前subentry
				ProcessEntryDetail ProcessEntryDetail = ProcessDB.GetSaleProcessesInfo(nSubentryID);

				this.txtNote.Text = ProcessEntryDetail.sDescription;
				this.txtLateFeeToPay.Text = ProcessEntryDetail.dlLateFeeToPay.ToString("n2",nfi);
				this.txtLateFeePayed.Text = ProcessEntryDetail.dlLateFeePayed.ToString("n2",nfi); 
				try
				{
					// The shown waiver is derived the same way ibtNodeSubmit_Click computes the
					// earlier waiver, so submitting it unchanged leaves the remaining fee as it
					// was. For example, 800 due, 100 paid and 500 left shows 200.
					decimal dlLateDeratePay = ProcessEntryDetail.dlLateFeeToPay - ProcessEntryDetail.dlLateFeePayed - ProcessEntryDetail.dlLateFeePayLeft;
					if(dlLateDeratePay < 0) dlLateDeratePay = 0;
					this.txtLateDeratePay.Text = dlLateDeratePay.ToString("n2",nfi);
				}
				catch(Exception ex)
				{
					TraceDebug.nWriteLog(4,"收款操作(计算滞纳金减免):Page",ex.Message);
				}
			}
			catch
			{}
		}
		#endregion
	}
}
