/*
 * Shows one precedency contract with its house, customers and preference choices, and offers three
 * actions on it: change, payment and quit. On the first request, Page_Load reads the contract,
 * house and direct-house ids from the query string and stores them in text boxes. It then loads
 * the house, the contract and the customers. On later postbacks the button handlers read those ids
 * back from the text boxes, because the query string is not read again. Three collapsible panels
 * share a single toggle routine, Setup, which keeps each panel's icons in step with whether it is
 * visible.
 */
namespace CALDETEC.Web.Sales.FlowControl
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Common;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;
	using CALDETEC.Common.Debug;
	using CALDETEC.BusinessRules;

	/// <summary>
	/// Code-behind page whose only state between requests is the control values that ASP.NET
	/// carries across postbacks, mainly the hidden id text boxes and lblnAvtivty.
	/// </summary>
	public class PrecedencySearch : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblHouseName;
		protected System.Web.UI.WebControls.ImageButton Imagebutton2;
		protected System.Web.UI.WebControls.Label lblPrecedency;
		protected System.Web.UI.WebControls.Image imgHouse;
		protected System.Web.UI.WebControls.LinkButton lbtHouse;     
		protected System.Web.UI.WebControls.Image imgCustomer;
		protected System.Web.UI.WebControls.LinkButton lbtCustomer;  
		protected System.Web.UI.WebControls.Image imgPrecedency;
		protected System.Web.UI.WebControls.LinkButton lbtPrecedencyContract;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label lblHouse;
		protected System.Web.UI.WebControls.ImageButton ibtHouseOpen;                                      
		protected System.Web.UI.WebControls.TextBox txtHouseCode;
		protected System.Web.UI.WebControls.TextBox txtBuildArea;
		protected System.Web.UI.WebControls.TextBox txtPublicArea;
		protected System.Web.UI.WebControls.TextBox txtUseArea;
		protected System.Web.UI.WebControls.TextBox txtGardenArea;
		protected System.Web.UI.WebControls.TextBox txtUnitPrice;
		protected System.Web.UI.WebControls.TextBox txtTotalPrices;
		protected System.Web.UI.WebControls.Panel pnlHouseInfo;
		protected System.Web.UI.WebControls.Image Image4;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpen;                                     
		protected System.Web.UI.WebControls.Panel pnlCustomerInfo;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label lblPrecedencyContract;
		protected System.Web.UI.WebControls.ImageButton ibtPrecedencyContractOpen;                                                                     
		protected System.Web.UI.WebControls.Panel pnlPrecedencyContract;
		protected System.Web.UI.WebControls.Label lblCustomerName;
		protected System.Web.UI.WebControls.Label lblFirstPhone;
		protected System.Web.UI.WebControls.Label lblCustomerType; 
		protected System.Web.UI.WebControls.Label lblDate; 
		protected System.Web.UI.WebControls.Label lblAddress;
		protected System.Web.UI.WebControls.Label lblPriorityNo;
		protected System.Web.UI.WebControls.Label lblDiscount;
		protected System.Web.UI.WebControls.Label lblMortgagePercent;
		protected System.Web.UI.WebControls.Label lblSincerity;
		protected System.Web.UI.WebControls.Label lblSaleUnitPrice;
		protected System.Web.UI.WebControls.Label lblSaleTotalPrices;
		protected System.Web.UI.WebControls.Label lblSalesTime;
		protected System.Web.UI.WebControls.Label lblExpireDate;
		protected System.Web.UI.WebControls.Label lblPayType;
		protected System.Web.UI.WebControls.Label lblCurrency;
		protected System.Web.UI.WebControls.Label lblUserName;
		protected System.Web.UI.WebControls.ImageButton ibtChange;
		protected System.Web.UI.WebControls.ImageButton ibtQuit;
		/// <summary>
		/// Holds the IsDirectHouse flag as text, "0" by default, so that ibtChange_Click can choose
		/// how to check and where to redirect.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtDirectHouse;
		/// <summary>
		/// Holds the house id as text, "0" when none was given; ibtChange_Click, ibtQuit_Click and
		/// ibtPayment_Click all parse it with int.Parse.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		/// <summary>
		/// Holds the contract id as text, "-1" when the query string has none; every action handler
		/// does nothing unless this parses to a value above zero.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnPrecedencyContractID;
		protected System.Web.UI.WebControls.ImageButton ibtPayment;
		protected System.Web.UI.WebControls.Label lblActivityStatus;
		protected System.Web.UI.WebControls.Label lblSincerityAmount;
		protected System.Web.UI.WebControls.DataGrid dgdH2C;
		protected System.Web.UI.WebControls.Label lblPostalCode;
		protected System.Web.UI.WebControls.Label lblMobile;
		protected System.Web.UI.WebControls.Label lblHouseType;
		protected System.Web.UI.WebControls.CheckBoxList chlHouseType;
		protected System.Web.UI.WebControls.Label lblBuildArea;
		protected System.Web.UI.WebControls.CheckBoxList chlBuildArea;
		protected System.Web.UI.WebControls.Label lblFirstPeriodID;
		protected System.Web.UI.WebControls.Label lblMonthPayID;
		protected System.Web.UI.WebControls.CheckBoxList chkMonthPayID;
		protected System.Web.UI.WebControls.Label lblTotalPrice;
		protected System.Web.UI.WebControls.CheckBoxList chlTotalPrice;
		protected System.Web.UI.WebControls.CheckBoxList chlFirstPeriodID;
		protected System.Web.UI.WebControls.TextBox txtHouseType;
		protected System.Web.UI.WebControls.TextBox txtFinishUseArea;
		protected System.Web.UI.WebControls.TextBox txtFinishPublicArea;
		protected System.Web.UI.WebControls.TextBox txtFinishBuildArea;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		/// <summary>
		/// Holds the numeric activity status written by GetPrecedencyInfo, so that ibtChange_Click
		/// can check the status on a postback without reading the database again.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblnAvtivty;
		protected System.Web.UI.WebControls.TextBox txtClosed;
		protected System.Web.UI.WebControls.Label lblDateName;
		protected System.Web.UI.WebControls.Label lblMobileName;
		protected System.Web.UI.WebControls.Label lblCustomerTitle;
		protected System.Web.UI.WebControls.Label lblCustomer;

	
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Loading and panel setup run only on the first request; on a postback the controls
			// keep the values set here.
			if(!IsPostBack)
			{
				// Defaults used when a parameter is missing. A value that is present but not
				// numeric makes int.Parse throw, so the page fails.
				int nPrecedencyID=-1;
				int isDirectHouse=0;

				int nHouseID=0;

				if (Request.Params["nPrecedencyContractID"]!=null )
					nPrecedencyID = int.Parse(Request.Params["nPrecedencyContractID"].Trim());
				
				// The id is written back even when it is the default -1, so the handlers always
				// find a parseable value.
				txtnPrecedencyContractID.Text=nPrecedencyID.ToString();

				if (Request.Params["IsDirectHouse"]!=null )
					isDirectHouse =int.Parse(Request.Params["IsDirectHouse"].Trim());
				txtDirectHouse.Text = isDirectHouse.ToString();

				if (Request.Params["nHouseID"]!=null )
					nHouseID = int.Parse(Request.Params["nHouseID"].Trim());
				txtHouseID.Text = nHouseID.ToString();

				// House details load only for a positive id; otherwise the house fields stay as
				// they are in the markup.
				if(nHouseID > 0)
				{
					DisplayHouseData(nHouseID);
				}
			

				// Must run before the Setup calls, but only visibility depends on order: this
				// fills the contract, preferences and customer grid, and may hide the action
				// buttons.
				GetPrecedencyInfo(nPrecedencyID);
				// Setup toggles visibility, so these two calls invert the customer and contract
				// panels' markup defaults. The house panel is not toggled, but its icons are still
				// synced.
				this.Setup(1);
				this.Setup(2);
			}
			
			// Added on every request so that the browser asks for confirmation before posting back
			// the quit click; returning false from confirm cancels the postback.
			this.ibtQuit.Attributes["OnClick"] = "javascript:return confirm('确认要放弃优先认购权吗？')";
		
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.lbtHouse.Click += new System.EventHandler(this.lbtHouse_Click);
			this.lbtCustomer.Click += new System.EventHandler(this.lbtCustomer_Click);
			this.lbtPrecedencyContract.Click += new System.EventHandler(this.lbtPrecedencyContract_Click);
			this.ibtHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHouseOpen_Click);
			this.ibtCustomerOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerOpen_Click);
			this.dgdH2C.SelectedIndexChanged += new System.EventHandler(this.dgdH2C_SelectedIndexChanged);
			this.ibtPrecedencyContractOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrecedencyContractOpen_Click);
			this.ibtChange.Click += new System.Web.UI.ImageClickEventHandler(this.ibtChange_Click);
			this.ibtPayment.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPayment_Click);
			this.ibtQuit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

	
		private void lbtHouse_Click(object sender, System.EventArgs e)
		{
			Setup (0);
		}

		private void lbtCustomer_Click(object sender, System.EventArgs e)
		{
			Setup(1);
		}

		
		private void lbtPrecedencyContract_Click(object sender, System.EventArgs e)
		{
			Setup(2);
		}

		

		/// <summary>
		/// Toggles panel 0 (house), 1 (customer) or 2 (contract), then sets all three panels'
		/// marker image and arrow icon from their current visibility. Any other number toggles
		/// nothing and only resyncs the icons. Every exception is swallowed, so a failure leaves
		/// the icons partly updated with no sign.
		/// </summary>
		private void Setup(int nSetupNo)
		{
			try
			{
				switch (nSetupNo)
				{
					case 0:
						pnlHouseInfo.Visible = ! pnlHouseInfo.Visible;
						break;
					case 1:
						pnlCustomerInfo.Visible = ! pnlCustomerInfo.Visible;
						break;
					case 2:
						pnlPrecedencyContract.Visible = ! pnlPrecedencyContract.Visible;
						break;
				}

				// Each panel pairs a visible marker with tan-08.gif, and a hidden marker with
				// tan-07.gif on its open button.
				if (pnlHouseInfo.Visible)
				{
					imgHouse.Visible = true;
					ibtHouseOpen.ImageUrl = "../../Images/tan-08.gif";
				}
				else
				{
					imgHouse.Visible = false;
					ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
				}
				if (pnlCustomerInfo.Visible)
				{
					imgCustomer.Visible = true;
					ibtCustomerOpen.ImageUrl = "../../Images/tan-08.gif";
				}
				else
				{
					imgCustomer.Visible = false;
					ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
				}
				if (pnlPrecedencyContract.Visible)
				{
					imgPrecedency.Visible = true;
					ibtPrecedencyContractOpen.ImageUrl = "../../Images/tan-08.gif";
				}
				else
				{
					imgPrecedency.Visible = false;
					ibtPrecedencyContractOpen.ImageUrl = "../../Images/tan-07.gif";
				}
			}
			catch{}
		
		}

		private void ibtHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(0);
		}

		private void ibtCustomerOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(1);
		}

		private void ibtPrecedencyContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(2);
		}

		private void ibtNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(1);
			Setup(2);
		}
		
		/// <summary>
		/// 取优先认购合同记录
		/// </summary>
		/// <param name="nPrecedencyID"></param>
		private void GetPrecedencyInfo(int nPrecedencyID)
		{
			PrecedencyContractsDB precedencyContractdb = new PrecedencyContractsDB();
			// When no contract is found, none of the fields below are filled and the action
			// buttons stay visible.
			PrecedencyContractsDetail precedencyContractDetail=precedencyContractdb.GetPrecedencyContractsInfo(nPrecedencyID);
			if(precedencyContractDetail!=null)
			{
				this.lblPriorityNo.Text = precedencyContractDetail.sPriorityNo;
				// The "n2" format gives two decimals with group separators, e.g. 1234.5 becomes
				// "1,234.50" under an en-US culture. The "d" format used for the dates gives the
				// culture's short date.
				this.lblDiscount.Text = precedencyContractDetail.dlDiscount.ToString("n2");
				this.lblSincerity.Text = precedencyContractDetail.dlSincerityAmount.ToString("n2");
				this.lblMortgagePercent.Text = precedencyContractDetail.dlMortgageRatio.ToString("n2");
				this.lblSaleUnitPrice.Text = precedencyContractDetail.dlSaleUnitPrice.ToString("n2");
				this.lblSaleTotalPrices.Text = precedencyContractDetail.dlSaleTotalPrices.ToString("n2");
				this.lblSalesTime.Text = precedencyContractDetail.dtSalesTime.ToString("d");
				this.lblExpireDate.Text = precedencyContractDetail.dtExpireDate.ToString("d");
				this.lblUserName.Text = precedencyContractDetail.sSales;
				this.lblCurrency.Text = precedencyContractDetail.sCurrencySystem;
				this.lblPayType.Text = precedencyContractDetail.sPaymentMethod;
				this.txtRemark.Text = precedencyContractDetail.sRemark;


				// Totals the payments for this contract from four paid parts, e.g. 5000 + 0 + 0 +
				// 20 gives "5020", written with no format. Any exception leaves the label with its
				// previous text.
				ContractPaymentDetail financialDetail = null;
				try
				{
					FinancialDB financialDB = new FinancialDB();
					financialDetail = financialDB.rStatContractPayment(nPrecedencyID, 4);

					this.lblSincerityAmount.Text = (financialDetail.dlPaidAmount+financialDetail.dlPaidOtherAmount +financialDetail.dlPaidLastFee + financialDetail.dlPaidHandlingCharge).ToString() ;
				}
				catch{}
		
				// The raw number is kept alongside the text so that ibtChange_Click can compare it
				// with the status enum values.
				this.lblnAvtivty.Text =precedencyContractDetail.nActivityStatus.ToString();
				// Turns the status code 0–6 into display text; a code outside that range leaves
				// lblActivityStatus unchanged.
				switch(precedencyContractDetail.nActivityStatus)
				{
					case 0:
					{
						this.lblActivityStatus.Text = "失效";
						break;
					}
					case 1:
					{
						this.lblActivityStatus.Text = "有效";
						break;
					}
					case 5:
					{
						this.lblActivityStatus.Text = "待交款";
						break;
					}
					case 3:
					{
						this.lblActivityStatus.Text = "已放弃待退款";
						break;
					}
					case 4:
					{
						this.lblActivityStatus.Text = "已放弃已退款";
						break;
					}
					case 2:
					{
						this.lblActivityStatus.Text = "已使用未转款";
						break;
					}
					case 6:
					{
						this.lblActivityStatus.Text = "已使用已转款";
						break;
					}
				}
				// Each list is bound from the run-time parameter whose name matches. Binding must
				// come before chlSelected, which can only mark items that already exist. The
				// argument already includes the "=" operator and the quotes.
				CheckBoxListInit (this.chlHouseType ,"='HouseTypeID'");
				CheckBoxListInit (this.chlBuildArea,"='BuildAreaID'");
				CheckBoxListInit (this.chlFirstPeriodID,"='FirstPeriodID'");
				CheckBoxListInit (this.chkMonthPayID,"='MonthPayID'");
				CheckBoxListInit (this.chlTotalPrice,"='TotalPriceID'");


				PrecedencyCustomerLikeExDB rPCDB = new PrecedencyCustomerLikeExDB();
				// Reads the saved preferences for this contract. Only the first returned record is
				// used, and each of its fields is a comma-separated list of option ids.
				PrecedencyCustomerLikeExDetail [] rPCDetail = rPCDB.GetCustomerLikeExInfo("*","nPrecedencyContractID","=" + nPrecedencyID.ToString());
				if (rPCDetail != null)
				{
					chlSelected(chlHouseType,rPCDetail[0].sHouseTypeIDs);
					chlSelected(chlBuildArea,rPCDetail[0].sBuildAreaIDs);
					chlSelected(chlFirstPeriodID,rPCDetail[0].sFirstPeriodID);
					chlSelected(chkMonthPayID,rPCDetail[0].sMonthPayID);
					chlSelected(chlTotalPrice,rPCDetail[0].sTotalPriceIDs);
							
				}

				// Binds the customer grid, which also fills the customer labels from the first
				// row.
				dgdH2CDataBind(nPrecedencyID);

			
				//如果该合同不是正常的，则隐藏置业按钮；

				if(precedencyContractDetail.nActivityStatus == (int)Cy_PrecedencyActivityStatus_DB.Invalid
					|| precedencyContractDetail.nActivityStatus == (int)Cy_PrecedencyActivityStatus_DB.Quited
					|| precedencyContractDetail.nActivityStatus == (int)Cy_PrecedencyActivityStatus_DB.Cancelled)

				{
					this.ibtChange.Visible = false;
					this.ibtPayment.Visible = false;
					this.ibtQuit.Visible = false;
				}
			}

		}
		
		/// <summary>
		/// 取客户信息
		/// </summary>
		/// <param name="nCustomerID"></param>
		private void GetCustomerInfo(int nCustomerID)
		{
			CustomersDB rCustomersDB=new CustomersDB();
			CustomersDetail rCustomersDetail=rCustomersDB.GetCustomersInfo(nCustomerID);
            if (rCustomersDetail == null)
				return;
			
			this.lblFirstPhone.Text = rCustomersDetail.sFirstTelephone;
			this.lblCustomerName.Text = rCustomersDetail.sName;
			this.lblPostalCode.Text=rCustomersDetail.sPostalNo;
			if (rCustomersDetail.nEntityTypeID == 1)
			{
				this.lblDateName.Text="出生日期";
				this.lblCustomerType.Text="个人客户";
				this.lblDate.Text=rCustomersDetail.dtBirthday.ToString("d");
				lblCustomerTitle.Text="姓&nbsp;&nbsp;&nbsp; 名";
				this.lblMobileName.Visible=true;
				this.lblMobile.Visible=true;
			}
			else
			{
				this.lblDateName.Text="登记时间";
				this.lblDate.Text=rCustomersDetail.dtRegisteredTime.ToString("d");
				this.lblPostalCode.Text=rCustomersDetail.sCompanyPostalNo;
				this.lblMobileName.Visible=false;
				this.lblMobile.Visible=false;
				this.lblCustomerType.Text="公司客户";
				this.lblCustomerTitle.Text="公司名称";
			}
			this.lblAddress.Text=rCustomersDetail.sAddress;
			// Set for both kinds, but for a company the label was hidden just above.
			lblMobile.Text=rCustomersDetail.sMobile;
		}
		/// <summary>
		/// 转认购
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtChange_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nIsDirectHouse=int.Parse(this.txtDirectHouse.Text);
			int nPrecedencyID=int.Parse(this.txtnPrecedencyContractID.Text);

			//如果要转为正式认购，则检查该房间是否已经被认购或保留过
			//如果该房间已经被认购或保留，则弹出提示信息
			//如果没有被认购或保留，则可以做转正式认购操作

			if(nIsDirectHouse != 0)
			{

				HousesDB rHouseDB = new HousesDB();
				// Reads the house id saved on the first request, not the current form values.
				HousesDetail rHousesDetail = rHouseDB.GetHousesInfo(int.Parse(this.txtHouseID.Text));
				if(rHousesDetail.nSaleStatusID != (int)CyBldHouseSaleStatus_DB.Ordinary)	//不是可售状态
				{
					string str = "<script language= javascript>alert('该房间已被认购或保留，不能够转向正式认购！');</script>";
					Response.Write(str);
					return;
				}
			}
			
			if(nPrecedencyID > 0)
			{
				// Compares text with text because lblnAvtivty holds the status as a string; for
				// example, if Valid were 1, "1" would pass.
				if(this.lblnAvtivty.Text != ((int)Cy_PrecedencyActivityStatus_DB.Valid).ToString() &&
					this.lblnAvtivty.Text != ((int)Cy_PrecedencyActivityStatus_DB.UsedNotMortgage).ToString())
				{
					string str = "<script language= javascript>alert('该优先认购合同不能不能转向正式认购！');</script>";
					Response.Write(str);
					return;
				}
				else
				{
					//判断是否已转认购，如果已转认购，则跳出提示窗口
					//取合同信息
					PrecedencyContractsDB rPCDB = new PrecedencyContractsDB();
					// Read again instead of trusting page state, so that a conversion made
					// elsewhere since the page loaded is caught.
					PrecedencyContractsDetail rPCDetail = rPCDB.GetPrecedencyContractsInfo(nPrecedencyID);

					if(rPCDetail != null)
					{
						if(rPCDetail.nContractID == 0)			//没有转认购
						{
							// When the flag is 0, the redirect carries only the contract id;
							// otherwise it goes to BigSubscribe with both the house and contract
							// ids.
							if(nIsDirectHouse == 0)		//是指定房间的转认购			
							{
								Response.Redirect ("../../include/WaitAndRedirect.aspx?ReturnUrl=" + "../Sales/velvaria.aspx?" +
								 "nPrecedencyContractID=" + nPrecedencyID.ToString());
							}
							else
							{
								Response.Redirect ("BigSubscribe.aspx?nHouseID=" + txtHouseID.Text +
										"&nPrecedencyContractID=" + nPrecedencyID.ToString());
							}
						}
						else
						{
							string str = "<script language= javascript>alert('该优先认购合同只能认购一次');</script>";
							Response.Write(str);
						}
						
					}
				}

				
			}
			
					
		}

		/// <summary>
		/// 放弃
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtQuit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nPrecendencyID = int.Parse(this.txtnPrecedencyContractID.Text);
			if(nPrecendencyID > 0)
			{

				//进行记录和认筹金额的冲正
				OperatorDetail rOperatorDetail = new OperatorDetail();
				PrecedencyMng rPrecedencyMng = new PrecedencyMng();
				rPrecedencyMng.nDisablePrecedency(nPrecendencyID , rOperatorDetail);

				if(int.Parse(this.txtHouseID.Text) > 0)
				{
					string str ="../../include/WaitAndRedirect.aspx?ReturnUrl=" + "../Sales/FlowControl/PrecedencyMain.aspx?nHouseID=" + 
						this.txtHouseID.Text;

					Response.Redirect(str);
				}
				else
				{
					string str ="../../include/WaitAndRedirect.aspx?ReturnUrl=" + 
						"../Sales/FlowControl/PrecendencyMainNoHouse.aspx?sPageCode=PrecedencyMain&nHouseID=0";

					Response.Redirect(str);
				}

			}


		}

		/// <summary>
		/// 取得房间的详细信息
		/// </summary>		
		private void DisplayHouseData(int nHouseID)
		{

			HousesDB rHousesDB=new HousesDB();
			HousesDetail rHousesDetail=rHousesDB.GetHousesInfo(nHouseID);

			if(rHousesDetail != null)
			{
                this.txtHouseCode.Text = rHousesDetail.sHouseCode;
				this.txtHouseType.Text=rHousesDetail.sHouseTypeName;
				this.txtUnitPrice.Text = rHousesDetail.dlUnitPrice.ToString("n2");
				this.txtBuildArea.Text=rHousesDetail.dlBuildArea.ToString("n2");
				this.txtPublicArea.Text= rHousesDetail.dlPublicArea.ToString("n2");
				this.txtUseArea.Text =rHousesDetail.dlUseArea.ToString("n2");
				this.txtFinishBuildArea.Text=rHousesDetail.dlFinishBuildArea.ToString("n2");
				this.txtFinishPublicArea.Text=rHousesDetail.dlFinishPublicArea.ToString("n2");
				this.txtFinishUseArea.Text=rHousesDetail.dlFinishUseArea.ToString("n2");
				this.txtGardenArea.Text =rHousesDetail.dlGardenArea.ToString("n2");
				this.txtClosed.Text=rHousesDetail.dlTerraceArea.ToString("n2");
				this.txtTotalPrices.Text = rHousesDetail.dlTotalPrices.ToString("n2");
			}
			else
			{
				this.pnlHouseInfo.Visible=false;
			}
		}
		/// <summary>
		/// 置业
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtPayment_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Builds a nested redirect for WaitAndRedirect, using "||" between its parameters and
			// "$$" in place of "&" inside ShowUrl. For contract 12 and house 34 the result
			// contains
			// "ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID=12$$nProductType=<Precedency>||ReturnUrl=../Sales/FlowControl/PrecedencyMain.aspx?nHouseID=34".
			int nPrecedencyID = int.Parse(this.txtnPrecedencyContractID.Text);		
			if (nPrecedencyID > 0)
			{	
				//已使用未转款,返回的时候返回到优先认购页面
				string s="PrecedencyMain.aspx?nHouseID=" + int.Parse(this.txtHouseID.Text);;
				string str="../../include/WaitAndRedirect.aspx?" + 
					"ReturnUrl=OperatorMain.aspx?sPageCode=PrecedencyMain" +
					"||ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID=" + nPrecedencyID.ToString() +
					"$$nProductType=" + (int)Cy_ContractProductType_DB.Precedency +
					"||ReturnUrl=../Sales/FlowControl/" + s;
				Response.Redirect (str);
			}
		}
		
		
		/// <summary>
		/// 客户数据
		/// </summary>
		/// <param name="nPrecedencyContractID"></param>
		private void dgdH2CDataBind(int nPrecedencyContractID)
		{
			DataTable table =new DataTable();
			// For an id of zero or less the grid is not rebound, and the count check below sees
			// only the rows it already holds.
			if(nPrecedencyContractID>0)
			{
				ContractCustomerExtendsDB contractCustomerExtendsDB=new ContractCustomerExtendsDB();
				ContractCustomerExtendsDetail [] contractCustomerExtendsDetail=contractCustomerExtendsDB.GetContractCustomerExtendsInfo("*","nContractID","=" + nPrecedencyContractID.ToString());

				table=ArraryToDataTable.rConvertArraryToDataTable((object[])contractCustomerExtendsDetail,typeof(ContractCustomerExtendsDetail));
				
				this.dgdH2C.DataSource=table;
				this.dgdH2C.DataBind();
			}
			// An empty result leaves the customer labels blank and nothing selected.
			if(this.dgdH2C.Items.Count > 0)
			{
				this.dgdH2C.SelectedIndex=0;
				this.GetCustomerInfo(int.Parse(this.dgdH2C.SelectedItem.Cells[0].Text));
			}
			
		}

		/// <summary>
		/// Reloads the customer section for the clicked row, using the same first-cell id as
		/// dgdH2CDataBind.
		/// </summary>
		private void dgdH2C_SelectedIndexChanged(object sender, System.EventArgs e)
		{			
			if (dgdH2C.Items.Count > 0)
				this.GetCustomerInfo(int.Parse(dgdH2C.SelectedItem.Cells[0].Text));
		}

		
		/// <summary>
		/// 获得客户的置业数据并且绑定到选择框
		/// </summary>
		/// <param name="rCheckBoxList">多项选择框</param>
		/// <param name="sParamValues">需要取的选项Value值</param>
		private void CheckBoxListInit(CheckBoxList rCheckBoxList,string sParamValues)
		{
			string [] clm = new string []
							{
								"nID","sParameterCaption"
							};
			string [] nam = new string []
						{
							"sParameterName"
						};
			string [] cnd = new string []
						{
							sParamValues
						};
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：字段名",clm);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件名",nam);
			TraceDebug.nWriteLog(3,"客户信息（客户置业页面层）","取户型入参：条件职",cnd);

			RunTimeParameterDB dataBean = new RunTimeParameterDB();
			RunTimeParameterDetail [] result;
			
			result = dataBean.GetRunTimeParameterInfo(clm,nam,cnd);
			TraceDebug.nWriteLog(3,"客户信息(客户置业页面层)","GetRunTimeParameterInfo()取" + rCheckBoxList.ToString() + "返回值",result,typeof(RunTimeParameterDetail));

			DataTable dtbResult = ArraryToDataTable.rConvertArraryToDataTable(result, typeof(RunTimeParameterDetail));
			
			// With no matching parameters, the list is not bound and stays empty, so chlSelected
			// later finds nothing to mark.
			if (dtbResult.Rows.Count != 0)
			{				
				// 设置数据绑定字段	
				rCheckBoxList.DataTextField = "sParameterCaption";  
				rCheckBoxList.DataValueField = "nID";
				rCheckBoxList.RepeatColumns = 4;
				rCheckBoxList.RepeatDirection = RepeatDirection.Horizontal;
				// 数据绑定
				rCheckBoxList.DataSource = dtbResult;
				rCheckBoxList.DataBind();				
			}	
		}
		/// <summary>
		/// 置业框－默认选择
		/// </summary>
		/// <param name="chlID"></param>
		/// <param name="chlValue"></param>
		private void chlSelected(CheckBoxList chlID, string chlValue)
		{
			char[] sValue;
			string[] sList;
			int i;
			sValue= new Char[] {','};
			sList=chlValue.Split(sValue);
			for(i=0;i<sList.Length;i++)
			{
				foreach (ListItem li in chlID.Items)
				{
					if(li.Value == sList[i].ToString())
						li.Selected=true;
				}
			}
		}
		
	}
	
	

}
