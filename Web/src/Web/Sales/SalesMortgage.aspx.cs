/*
 * Records the arrival of mortgage funds for a house sales contract, and can also correct that
 * record afterwards. On the first request it reads the house, contract and process ids from the
 * query string. It then fills the receipt-book list and the next receipt number, locks the house
 * for the current user, and loads the active contract, the company banks, the paid and remaining
 * amounts and any existing receipt. A finished process turns the page read-only. Save and Add both
 * call Save, which either completes the mortgage or updates the existing receipt, then refreshes
 * the agency payment list, unlocks the house and redirects. Cancel only unlocks and redirects. The
 * ids travel between requests in the text boxes, not in fields.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;

using CALDETEC.Common.Data;
using CALDETEC.Common;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using CALDETEC.Common.Debug;
using System.Data.SqlClient;
using CALDETEC.Common.RSException;


namespace Web.Sales
{
	/// <summary>
	/// SalesMortgage 的摘要说明。
	/// </summary>
	public class SalesMortgage : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.TextBox Textbox4;
		protected HouseResource myUCHouse;
		protected CustomerListInfomation myH2C;
		protected System.Web.UI.WebControls.TextBox TxtMortgageBanker;
		protected System.Web.UI.WebControls.TextBox TxtBankAccount;
		protected System.Web.UI.WebControls.TextBox TxtDealDate;
		protected System.Web.UI.WebControls.TextBox TxtMoney;
		protected System.Web.UI.WebControls.TextBox TxtMortgageLayer;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		protected System.Web.UI.WebControls.DropDownList ddlBank;
		protected System.Web.UI.WebControls.TextBox TxtTakeDate;
		protected System.Web.UI.WebControls.Image Image2;
		protected string strReturnUrl;
		/// <summary>
		/// This box, together with txtContractID and txtProcessID, carries ids from the first
		/// request into postbacks, where later steps parse them with int.Parse.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RangeValidator rgvDate1;
		protected System.Web.UI.WebControls.RangeValidator rgvDate2;
		protected System.Web.UI.WebControls.ImageButton ibtnSave;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.ImageButton ImgBtnAdd;
		protected System.Web.UI.WebControls.TextBox txtMortagageDetail;
		protected System.Web.UI.WebControls.DropDownList ddlCredenceType;
		protected System.Web.UI.WebControls.TextBox txtAccounted;
		protected System.Web.UI.WebControls.TextBox txtAccounting;
		protected System.Web.UI.WebControls.TextBox txtCredenceNo;
		protected System.Web.UI.WebControls.DropDownList ddlCredenceBookNo;
		protected System.Web.UI.WebControls.DropDownList ddlPayBank;
		/// <summary>
		/// A new page instance serves each request, so this is read again from the session before
		/// every use.
		/// </summary>
		private int nUserID;
		/// <summary>
		/// Filled by GetRecieptCode with the selected book's prefix, which is then passed on to the
		/// receipt-code lookup.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPrefixCode;
		
		/// <summary>
		/// All setup happens only on the first request; on postbacks the controls keep their posted
		/// values, and Save reads from them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				if(Request.Params["nProcessID"]!=null)			
					txtProcessID.Text=Request.Params["nProcessID"].ToString();
				// Without a house id the page stops here, leaving only the process id filled and
				// taking no lock.
				if(Request.Params["nHouseID"] == null)
					return;
				
				txtHouseID.Text=Request.Params["nHouseID"].ToString();

				if(Request.Params["nContractID"]!=null)			
					txtContractID.Text=Request.Params["nContractID"].ToString();
				if(Request.Params["ReturnUrl"]!=null)
					strReturnUrl=Request.Params["ReturnUrl"].ToString();
				
				//显示当前日期
				TxtDealDate.Text=DateTime.Today.ToString("d");
				
				//显示公司的收据号

				int nCompanyID=0;
				// A missing or empty session company id leaves 0, so the company queries below
				// filter on nCompanyID = 0.
				if(Session["nCompanyID"]!=null && Session["nCompanyID"].ToString()!="")
					nCompanyID=int.Parse(Session["nCompanyID"].ToString());

				ReceiptBooksDetail[] rbc;
				// The condition is passed as operator plus value text, e.g. company 3 gives "=3".
				rbc=new ReceiptBooksDB().GetReceiptBooksInfo("*","nCompanyID","="+nCompanyID.ToString());

				DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(rbc,typeof(ReceiptBooksDetail));

				ddlCredenceBookNo.DataTextField="sBookCode";
				ddlCredenceBookNo.DataValueField="nReceiptBookID";
				ddlCredenceBookNo.DataSource=dt;
				ddlCredenceBookNo.DataBind();
				// SelectedIndex is 0 or more only when at least one book was bound; the first book
				// then supplies the suggested receipt number.
				if(ddlCredenceBookNo.SelectedIndex>=0)
					txtCredenceNo.Text=GetRecieptCode(int.Parse(ddlCredenceBookNo.SelectedItem.Value));	

				//锁定产品
				nUserID=int.Parse(Session["nUserID"].ToString());
				// Lock request for the house; the inline comments mark status 0 as lock and
				// product type 1 as a house, and Cancel and Save later send status 1 to release
				// it.
				ProductLockDetail pCond=new ProductLockDetail();
				pCond.nLockStatus=0; //锁定
				pCond.nLockUserID=nUserID;
				pCond.nProductID=int.Parse(txtHouseID.Text);
				pCond.nProductType=1; //房产
				pCond.sLockReason="按揭到帐";

				ProcessMng pro=new ProcessMng();
				int nLockRes=pro.nLockProduct(pCond);

				// A negative result means the lock was not obtained, and the user is sent back to
				// the house page instead of editing.
				if(nLockRes<0)
				{
					Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+txtHouseID.Text);
				}
				//订单
				string[] sFields={"*"};
				// The arrays are parallel: sFu[i] names a column and sValue[i] holds its operator
				// and value, e.g. house 12 gives nHouseID " = 12" and nActivityStatus " = 1".
				string[] sValue=new string[2];
				string[] sFu=new string[2];
				sFu[0]="nHouseID";

				sFu[1]="nActivityStatus";
				sValue[0]=" = "+int.Parse(txtHouseID.Text);
				sValue[1]=" = 1";
				ContractsDB cDB=new ContractsDB();
                // Null when nothing matches; only the first element is ever used.
                ContractsDetail[] logCon = cDB.GetContractsInfo(sFields, sFu, sValue);
				
				// Today is only the default; an existing receipt's date replaces it below.
				TxtTakeDate.Text=DateTime.Today.ToShortDateString() ;

				//初始化页面
				if(logCon!=null)
				{
					// n2 gives two decimals with group separators, e.g. 150000 shows as
					// "150,000.00"; Save parses this text back with decimal.Parse, which accepts
					// the separators.
					TxtMoney.Text=logCon[0].dlTakeMoney.ToString("n2");
					TxtMortgageLayer.Text=logCon[0].dlTakeRatio.ToString("n2");
					TxtDealDate.Text=DateTime.Today.ToShortDateString();
					TxtMortgageBanker.Text=logCon[0].sCustomerName.ToString();
					// The actual take-bank detail is shown when present, otherwise the
					// mortgage-bank detail.
					if(logCon[0].sTakeBankInFact.Trim()!="")
						txtMortagageDetail.Text=logCon[0].sTakeBankInFact;
					else
						txtMortagageDetail.Text=logCon[0].sMortagageBankDeTail;

					txtUserName.Text= new UsersDB().GetUsersInfo(int.Parse(Session["nUserID"].ToString())).sName;

					//银行

					BanksDetail[] bd=new BanksDB().GetBanksInfo("*","nCompanyID","= "+nCompanyID.ToString());
					if(bd!=null)
					{
						// Both lists get the same banks in the same order, so item i matches bd[i]
						// in both of the search loops below.
						for(int a=0;a<bd.Length;a++)
						{
							ddlBank.Items.Add(new ListItem(bd[a].sBankName,bd[a].nBankID.ToString()));
							ddlPayBank.Items.Add(new ListItem(bd[a].sBankName,bd[a].nBankID.ToString()));
						}
						for(int i=0;i< bd.Length;i++)
							if(ddlBank.Items[i].Value ==logCon[0].nTakeBankID.ToString())
						{
							// Clearing the selection first is needed because a DropDownList allows
							// only one selected item.
							ddlBank.SelectedIndex=-1;
							ddlBank.Items[i].Selected=true;
							break;
						}

						for(int i=0;i< bd.Length;i++)
							if(ddlPayBank.Items[i].Value ==logCon[0].nPayBankID.ToString())
						{
							ddlPayBank.SelectedIndex=-1;
							ddlPayBank.Items[i].Selected=true;
							break;
						}
					}

					//得到已付费用和未付费用

					ProcessEntryDetail pd=new ProcessDB().GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
					{
				
						// The paid and remaining amounts come from the sales process named by
						// nProcessID.
						txtAccounted.Text=pd.dlMoneyPayed.ToString("n2");
						txtAccounting.Text=pd.dlMoneyPayLeft.ToString("n2");
					}
				
					//获得按揭到帐日期和收据号
					if(!IsPostBack)
					{
						int nContractID=0;
						// A contract id that is not a number leaves 0 for the lookups below.
						try
						{
							nContractID=int.Parse(txtContractID.Text);
						}
						catch
						{
						}

						// The same arrays are reused to find the receipt id of payments made for
						// this contract and process.
						sFields[0]="nReceiptID" ;
						sFu[0]="nContractID"; 
						sFu[1]="nProcessID"; 
						sValue[0]=" = "+nContractID ;
						sValue[1]=" = "+int.Parse(txtProcessID.Text) ;

						PaymentsDetail[] vc=new PaymentsDB().GetPaymentsInfo(sFields,sFu,sValue);
						if( vc!=null)
						{
							// Only the first payment's receipt is shown; Save's correction branch
							// edits that same receipt.
							int nReceiptId=vc[0].nReceiptID;

							ReceiptsDB receiptdb=new ReceiptsDB();
							ReceiptsDetail receiptdetail = receiptdb.GetReceiptsInfo(nReceiptId);
							if(receiptdetail!=null)
							{
								TxtTakeDate.Text=receiptdetail.dtCreateDate.ToShortDateString();
								TxtBankAccount.Text=receiptdetail.sRelationReceiptCode;
								txtUserName.Text=receiptdetail.sUserName;
								TxtTakeDate.Text=receiptdetail.dtCreateDate.ToString("d");
							}
						}

						// For a completed process the inputs become read-only and both save
						// buttons are hidden, so only Cancel remains.
						if(pd.nCompleteStatus==1)
						{

							ImgBtnAdd.ImageUrl="../Images/finan-25.gif";
						
							ddlPayBank.Enabled=false;
							ddlCredenceBookNo.Enabled=false;
							ddlCredenceType.Enabled=false;

							txtMortagageDetail.ReadOnly=true;
							txtAccounting.ReadOnly=true;
							txtAccounted.ReadOnly=true;
							txtCredenceNo.ReadOnly=true;
							TxtBankAccount.ReadOnly=true;
							ibtnSave.Visible=false;
							ImgBtnAdd.Visible=false;
						}

						//取完成日期
						sFields[0]="*" ;
					
						sFu[0]="nContractID"; 
						sFu[1]="nSystemOperateID"; 
						sValue[0]=" = "+nContractID ;
						sValue[1]=" = 8" ;  //按揭到帐
						ProcessEntryDetail[] procDetail=new ProcessDB().GetSaleProcessesInfo(sFields,sFu,sValue);
						if(procDetail!=null)
						{
							if(procDetail[0].nCompleteStatus ==1)
								TxtDealDate.Text=procDetail[0].dtFinishTime.ToString("d");
						}
						else
						{
							// With no such entry the deal date is left blank.
							TxtDealDate.Text="";
						}
					}
				}
			}
		}


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// The handlers are attached here, before Load runs, so that postback events reach them.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			//##CUSTOMER_CONTROL##
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ddlCredenceBookNo.SelectedIndexChanged += new System.EventHandler(this.ddlCredenceBookNo_SelectedIndexChanged);
			this.ibtnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSave_Click);
			this.ImgBtnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnAdd_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Releases the lock taken on first load and redirects whatever the unlock returns.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			//解锁定住的产品

			nUserID=int.Parse(Session["nUserID"].ToString());
			ProductLockDetail pCond=new ProductLockDetail();
			pCond.nLockStatus=1; //解除锁定
			pCond.nLockUserID=nUserID;
			pCond.nProductID=int.Parse(txtHouseID.Text);
			pCond.nProductType=1; //房产
			pCond.sLockReason="办理按揭手续";

			ProcessMng pro=new ProcessMng();
			int nLockRes=pro.nUnLockProduct(pCond);

			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+txtHouseID.Text);


		}

		private void ImgBtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			// "Complete" turns on the amount check in Save; the Save button passes "save" and
			// skips it.
			Save("Complete");
		}
		/// <summary>
		/// 保存
		/// </summary>
		/// <param name="sStatus">保存按揭到帐还是终止退房</param>
		private void Save(string sStatus)
		{
			decimal dlMoneyPayedTotal=decimal.Parse(TxtMoney.Text);//按揭总金额
			decimal dlMoneyPayed=decimal.Parse(txtAccounted.Text);//已付基金
			decimal dlMoneyPayedLeft=decimal.Parse(txtAccounting.Text);//应付基金

			// The check applies only to "Complete". Example: total 300,000, paid 200,000, left
			// 150,000 gives a sum of 350,000, which exceeds the total, so the alert is written and
			// nothing is saved or unlocked.
			if(dlMoneyPayedTotal<(dlMoneyPayed+dlMoneyPayedLeft)&&sStatus=="Complete")//按揭总金额小于已付与应付金额之和时不能完成按揭
				Response.Write("<script language = 'javascript'>alert('按揭金额未全部到帐，不能完成按揭到帐操作！')</script>");
			else
			{
				// Both bank choices are written to the contract in either mode, before the branch
				// below.
				int nContractID=int.Parse(txtContractID.Text);
				ContractsDB con=new ContractsDB();
                ContractsDetail logCon = con.GetContractsInfo(nContractID);
				logCon.nTakeBankID=int.Parse(ddlBank.SelectedItem.Value);
				logCon.sTakeBank=ddlBank.SelectedItem.Text;
				logCon.sTakeBankInFact=txtMortagageDetail.Text;
				logCon.nPayBankID=int.Parse(this.ddlPayBank.SelectedItem.Value);
				logCon.sPayBank=ddlPayBank.SelectedItem.Text;

				new ContractsDB().nUpdateContracts(logCon);

				ProcessDB pb=new ProcessDB();
				//获取付款信息
				
				ProcessEntryDetail ped=pb.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
				
				// A process not yet completed gets the full completion; a completed one only has
				// its receipt and finish date corrected.
				if(ped.nCompleteStatus==0)
				{
				
					OperatorDetail lo=new OperatorDetail();
					lo.dtOperatorDate=DateTime.Today ;
					lo.nCompanyID=int.Parse(Session["nCompanyID"].ToString());
					lo.nOperatorID=int.Parse(Session["nUserID"].ToString());
					lo.nProjectID=int.Parse(Session["nProjectID"].ToString());

					// Because sOperatorName is assigned twice, the later assignment wins and the
					// operator name comes from txtUserName.
					MortgageOverDetail lm=new MortgageOverDetail();
					lm.nContractID=int.Parse(txtContractID.Text);
					lm.nFinishFlag=1;
					lm.nProductID=int.Parse(txtHouseID.Text);

					HousesDB housesDB=new HousesDB();
					lm.sProductName=housesDB.sGetHouseName(int.Parse(txtHouseID.Text)) ;
					lm.sBankName=ddlBank.SelectedItem.Text;
					lm.nBankID=int.Parse(ddlBank.SelectedItem.Value);
					lm.sOperatorName=TxtMortgageBanker.Text.ToString();
					lm.dlMortgageAmount=decimal.Parse(TxtMoney.Text);
					lm.nProductType=1;
					lm.dtFinishTime=DateTime.Parse(TxtTakeDate.Text);
					lm.sCustomerName=TxtMortgageBanker.Text;
					lm.sMortgageCode=TxtBankAccount.Text;
					lm.sOperatorName=txtUserName.Text;

					//合同单位事件记录
					HouseEventsDetail houseEvent=new HouseEventsDetail();
					houseEvent.nContractID=int.Parse(txtContractID.Text);
					houseEvent.nHouseID=int.Parse(txtHouseID.Text);
					houseEvent.nFinishSatus=1;
					houseEvent.nSystemOperateID=9;

					//获取未付金额
					ped.dlMoneyPayed=decimal.Parse(this.txtAccounting.Text);
					ped.dlMoneyPayLeft=ped.dlMoneyPayed;

					//更新 
					long nId=0;
					// Completion is passed the process id, the operator, mortgage, event and
					// process records, the chosen receipt book's id and code, the receipt number
					// and the status string.
					nId=new FinancialMng().nMortgageOver(int.Parse(txtProcessID.Text),lo,lm,houseEvent,ped,
                                    int.Parse(ddlCredenceBookNo.SelectedItem.Value),
									ddlCredenceBookNo.SelectedItem.Text,
						txtCredenceNo.Text,sStatus);
					//暂时函数
					new HousesDB().nModifyStatusByContract(int.Parse(txtContractID.Text)); 
				}
				else //更新后的确定
				{
					// This is the same payment lookup as on first load, so the receipt being
					// edited is the one that was displayed.
					string[] sFields= new string[1];
					string[] sCondition= new string[2];
					string[] sFunction=new string[2];
					sFields[0]="nReceiptID" ;
					sFunction[0]="nContractID"; 
					sFunction[1]="nProcessID"; 
					sCondition[0]=" = "+nContractID ;
					sCondition[1]=" = "+int.Parse(txtProcessID.Text) ;

					PaymentsDetail[] vc=new PaymentsDB().GetPaymentsInfo(sFields,sFunction,sCondition);
					int nReceiptId=vc[0].nReceiptID;

					ReceiptsDB receiptdb=new ReceiptsDB();
					ReceiptsDetail receiptdetail=receiptdb.GetReceiptsInfo(nReceiptId);

					receiptdetail.sRelationReceiptCode=TxtBankAccount.Text;
					receiptdetail.sBankName=ddlBank.SelectedItem.Text;
					receiptdetail.nBankID=int.Parse(ddlBank.SelectedItem.Value);
					receiptdetail.dtCreateDate=DateTime.Parse(TxtTakeDate.Text);

					receiptdetail.nReceiptBookID=int.Parse(this.ddlCredenceBookNo.SelectedItem.Value);
					receiptdetail.sReceiptBookCode=this.ddlCredenceBookNo.SelectedItem.Text;
					receiptdetail.sReceiptCode=txtCredenceNo.Text;

					new ReceiptsDB().nUpdateReceipts(receiptdetail);


					//最后完成日期
					try
					{
						ped.dtFinishTime=DateTime.Parse(TxtTakeDate.Text);
						new ProcessDB().nUpdateSaleProcesses(ped);
					}
					catch
					{
					}

				}
				//代收费
				try
				{
					string strPath;
					// A per-user XML file one folder up, e.g. user 5 maps "../5.xml".
					strPath=Server.MapPath("../"+nGetUserID()+".xml");
					new FundTypesMng().nUpdateAgencyPaymentList(nGetUserID(),int.Parse(txtContractID.Text),strPath,nGetProjectID());//取最后一个付款方式
				}
				catch (Exception ex)
				{
					// Failures are only logged, so the house is still unlocked.
					TraceDebug.nWriteLog(1,"更改代收费清单:界面层","BtnAdd_Click",ex.Message);
				}
				//解锁按揭到帐的产品

				nUserID=int.Parse(Session["nUserID"].ToString());
				ProductLockDetail pCond=new ProductLockDetail();
				pCond.nLockStatus=1; //解除锁定
				pCond.nLockUserID=nUserID;
				pCond.nProductID=int.Parse(txtHouseID.Text);
				pCond.nProductType=1; //房产
				pCond.sLockReason="办理按揭手续";

				ProcessMng pro=new ProcessMng();
				int nLockRes=pro.nUnLockProduct(pCond);

				Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+txtHouseID.Text);
				
			}



		}

		//保存按揭到帐
		private void ibtnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Save mode skips the check that the amounts are fully covered.
			Save("save");
		}

		

		#region 获得收据号
		/// <summary>
		/// 获得收据号
		/// </summary>
		private string GetRecieptCode(int nBookID)
		{
			string strReceiptCode="";
			string sEndReceiptCode="";

			// The book record supplies the prefix, which is stored in txtPrefixCode and then
			// passed to the code lookup.
			ReceiptBooksDetail bookDetail=new ReceiptBooksDB().GetReceiptBooksInfo(nBookID);
			txtPrefixCode.Text=bookDetail.sPrefixCode;

			string sPrefix=txtPrefixCode.Text;
			// Returns the next code and sets sEndReceiptCode, by ref, to the book's last code.
			strReceiptCode=new ReceiptsDB().GetReceiptCode(nBookID,ref sEndReceiptCode, sPrefix);

			// This is a string comparison, so it orders codes numerically only when they have the
			// same length, e.g. "A0105" against the end code "A0200" is accepted.
			if(sEndReceiptCode.CompareTo(strReceiptCode)>=0 & strReceiptCode!="")
				return strReceiptCode;
			else
			{
				Response.Write("<script language= javascript>alert('该收据本已经用完或者有不正确的收据号码！');</script>");
				// An empty result clears the receipt number box, after the alert that the book is
				// used up or invalid.
				return "";
			}
		}

		#endregion

		/// <summary>
		/// When another book is chosen, its next receipt number and prefix replace the current
		/// ones.
		/// </summary>
		private void ddlCredenceBookNo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtCredenceNo.Text=GetRecieptCode(int.Parse(ddlCredenceBookNo.SelectedItem.Value));	
	
		}
	}
}
