/*
 * Handles the area compensation step of a house sale. On first load it reads the process, house
 * and contract IDs from the query string and fills in the contract prices and house areas. If the
 * process is already finished it shows the stored compensation; otherwise it locks the house and
 * proposes new values. caclMarginMoney and MarginMoney keep margin area, amount, ratio, total
 * price and unit price consistent as TextChanged events fire. ImgBtnAdd_Click completes the
 * process and writes everything, ibtnSave_Click writes the same data without completing it, and
 * ImgBtnClose_Click writes nothing; all three release the lock and redirect to the house page.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;

namespace Web.Sales
{
	/// <summary>
	/// Summary description for AreaCompensate.
	/// </summary>
	public class AreaCompensate : CALDETEC.Web.PageBase
	{
		protected HouseResource myUCHouse;
		protected CustomerListInfomation myH2C;

		/// <summary>
		/// The three ID boxes carry the process, house and contract IDs across postbacks; every
		/// handler parses them back with Int32.Parse, so their text must remain a valid integer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.TextBox txtDealer;
		protected System.Web.UI.WebControls.TextBox txtFinishTime;
		/// <summary>
		/// The margin boxes are shown to the user and are also read back by the add and save
		/// handlers as the values to store, so their text must parse as decimals when those
		/// handlers run.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtMarginMoney;
		protected System.Web.UI.WebControls.TextBox txtMarginUnitPrice;
		protected System.Web.UI.WebControls.TextBox txtMarginRatio;
		protected System.Web.UI.WebControls.TextBox txtMarginArea;
		protected System.Web.UI.WebControls.TextBox txtActualArea;
		/// <summary>
		/// These labels hold the contract's area and prices, formatted with n2, and are parsed
		/// again as the fixed base of every margin calculation.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblSaleArea;
		protected System.Web.UI.WebControls.Label lblSalePrice;
		protected System.Web.UI.WebControls.Label lblSaleUnitPrice;
		protected string strReturnUrl;
		protected System.Web.UI.WebControls.Image Image2;
        protected System.Web.UI.WebControls.TextBox txtSaleTotalPrice;	
		//面积补差修改
		protected System.Web.UI.WebControls.TextBox txtGardenArea;
		protected System.Web.UI.WebControls.TextBox txtBasementArea;
		protected System.Web.UI.WebControls.TextBox txtFinishGardenArea;
		protected System.Web.UI.WebControls.TextBox txtFinishBasementArea;
		protected System.Web.UI.WebControls.ImageButton ImgBtnClose;
		protected System.Web.UI.WebControls.ImageButton ImgBtnAdd;
		protected ImageButton ibtnSave;
        protected TextBox txtSaleAreaType;
        protected ImageButton ibtPrint;
		/// <summary>
		/// Assigned from the session at the top of every request, so the lock and unlock calls on
		/// postbacks use the current user.
		/// </summary>
		private int nUserID;

		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			nUserID = int.Parse(Session["nUserID"].ToString());
			if (!Page.IsPostBack)
			{ 

				// Each ID starts at -1 and is overwritten only when the query string supplies a
				// value.
				txtProcessID.Text="-1";
				txtHouseID.Text="-1";
				strReturnUrl = "";
				txtContractID.Text="-1";

				if (Request.Params["nProcessID"] != null) txtProcessID.Text=Request.Params["nProcessID"].ToString();
				if (Request.Params["nHouseID"] != null) txtHouseID.Text=Request.Params["nHouseID"].ToString();
				if (Request.Params["ReturnUrl"] != null) strReturnUrl = Request.Params["ReturnUrl"].ToString();
				if (Request.Params["nContractID"] != null) txtContractID.Text=Request.Params["nContractID"].ToString();

                // Contract data must load first, because it fills the sale labels and seeds the
                // margin unit price from the sale unit price, which the later calculation reads.
                GetContractInfo(Int32.Parse(txtContractID.Text));
				GetHouseInfo(Int32.Parse(txtHouseID.Text));

				txtFinishTime.Text = System.DateTime.Today.ToString("d");
				UsersDB objUserDB=new UsersDB();
				txtDealer.Text=objUserDB.GetUsersInfo(Int32.Parse(Session["nUserID"].ToString())).sName;
                

				// The completion flag chooses the mode: 1 shows the already finished compensation,
				// and any other value starts entry of a new one.
				ProcessEntryDetail mySaleProcess = new ProcessDB().GetSaleProcessesInfo(Int32.Parse(txtProcessID.Text));
				//办理完成

				if (mySaleProcess.nCompleteStatus == 1)
				{
					ImgBtnAdd.ImageUrl = "../Images/finan-25.gif";
					txtFinishTime.Text = mySaleProcess.dtFinishTime.ToString("d");
					    // No lock is taken in this branch, and FillArea is skipped, so the stored
					    // margin fields appear exactly as saved.
					    InitAreaMargin();		
				}
				else 
				{
                    //加锁
                    nUserID = int.Parse(Session["nUserID"].ToString());
                    // Locks the house with status 0 and product type 1; the unlock calls in the
                    // click handlers send the same user, product and type with status 1.
                    ProductLockDetail objProductLock = new ProductLockDetail();
                    objProductLock.nLockStatus = 0;
                    objProductLock.nLockUserID = nUserID;
                    objProductLock.nProductID = int.Parse(txtHouseID.Text);
                    objProductLock.nProductType = 1;//客售类业务
                    objProductLock.sLockReason = "办理面积补差";
                    int iRet = new ProcessMng().nLockProduct(objProductLock);
                    // A negative result means the lock was not obtained; Response.Redirect ends
                    // the response, so the form below is never filled.
                    if (iRet < 0)
                    {
                        Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl" +
                            "=../Sales/Velvaria.aspx?nHouseID=" + txtHouseID.Text);
                    }
					// FillArea proposes an actual area and computes a margin first, then
					// InitAreaMargin overwrites those fields with any record already saved for
					// this process, so a saved draft wins.
					FillArea();
					InitAreaMargin();		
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
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.txtActualArea.TextChanged += new System.EventHandler(this.txtActualArea_TextChanged);
			this.txtMarginMoney.TextChanged += new System.EventHandler(this.txtMarginMoney_TextChanged);
			this.txtMarginUnitPrice.TextChanged += new System.EventHandler(this.txtMarginUnitPrice_TextChanged);
			this.ibtnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSave_Click);
			this.ImgBtnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnAdd_Click);
			this.ImgBtnClose.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnClose_Click);
			this.ibtPrint.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrint_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Picks the house area that matches the contract's area type and passes it to
		/// caclMarginMoney. Types 0 and 1 use build area, 2 use area, 4 measured build area and 5
		/// measured use area. Type 3, any other value or a failed lookup leaves the box empty,
		/// which makes the calculation fail and clear the margin fields.
		/// </summary>
		private void FillArea()
		{
			int nContractID=0;
			int nHouseID=0;
			string sFinishArea ="";
			try
			{
				nContractID = int.Parse(txtContractID.Text);
				nHouseID=int.Parse(txtHouseID.Text);
				ContractsDetail myContract = new ContractsDB().GetContractsInfo(nContractID);
				HousesDetail myHouse = new HousesDB().GetHousesInfo(nHouseID);
				
				switch (myContract.nAreaType)
				{
					case 0://计算建筑面积
					case 1://计算建筑面积
						sFinishArea = myHouse.dlBuildArea.ToString("n2",nfi);
						break;
					case 3://不计算实测面积
						sFinishArea = "";
						break;
					case 2://计算套内面积
						sFinishArea = myHouse.dlUseArea.ToString("n2",nfi);
						break;
					case 4://计算实测建筑面积
						sFinishArea = myHouse.dlFinishBuildArea.ToString("n2",nfi);
						break;
					case 5://计算实测套内面积
						sFinishArea = myHouse.dlFinishUseArea.ToString("n2",nfi);
						break;
				}
			}
			catch{}
			txtActualArea.Text=sFinishArea;
			caclMarginMoney();
		}

		/// <summary>
		/// Fills the sale labels from the contract; a null contract leaves them empty, which later
		/// makes every calculation fail to parse. Area type 1 shows one caption and every other
		/// type shows the other.
		/// </summary>
		private void GetContractInfo(int nContractID)
		{
			ContractsDetail myContract = new ContractsDB().GetContractsInfo(nContractID);
			if (myContract!=null)
			{
				lblSalePrice.Text = myContract.dlSaleTotalPrices.ToString("n2",nfi);
				lblSaleUnitPrice.Text  = myContract.dlSaleUnitPrice.ToString("n2",nfi);
				txtMarginUnitPrice.Text  = lblSaleUnitPrice.Text;
				lblSaleArea.Text  = myContract.dlBargainArea.ToString("n2",nfi);
                //添加判断计算面积方式
                if (myContract.nAreaType == 1)
                {
                    txtSaleAreaType.Text = "建筑面积";
                }
                else
                    txtSaleAreaType.Text = "套内建筑面积";
			}
		}

		/// <summary>
		/// Copies the planned and measured garden and basement areas into editable boxes; the add
		/// and save handlers write them back to the house.
		/// </summary>
		private void GetHouseInfo(int nHouseID)
		{
			HousesDetail myHouse = new HousesDB().GetHousesInfo(nHouseID);
			if (myHouse!=null)
			{
				txtGardenArea.Text = myHouse.dlGardenArea.ToString("n2",nfi);
				txtFinishGardenArea.Text = myHouse.dlFinishGardenArea.ToString("n2",nfi);
				txtBasementArea.Text  =  myHouse.dlBasementArea.ToString("n2",nfi);
				txtFinishBasementArea.Text  = myHouse.dlFinishBasementArea.ToString("n2",nfi);
			}
		}

		/// <summary>
		/// Shows the margin record stored for this process, if there is one. The actual area is
		/// rebuilt as stored margin area plus contract area, so 2.50 + 90.00 gives 92.50. Any error
		/// is swallowed, leaving whatever FillArea set.
		/// </summary>
		private void InitAreaMargin()
		{
			try
			{
				AreaMarginsDetail myAreaMargin = new AreaMarginsDB().GetAreaMarginsInfo(Int32.Parse(txtProcessID.Text));
				if (myAreaMargin!= null)
				{
					txtMarginUnitPrice.Text = myAreaMargin.dlPrice.ToString("n2",nfi);
					txtMarginArea.Text = myAreaMargin.dlMarginArea.ToString("n2",nfi);
					txtMarginMoney.Text = myAreaMargin.dlMarginAmount.ToString("n2",nfi);
					txtMarginRatio.Text = myAreaMargin.dlMarginRatio.ToString("n2",nfi);

					txtFinishTime.Text = myAreaMargin.dtOperationDate.ToString("d");

					txtDealer.Text = new UsersDB().GetUsersInfo(myAreaMargin.nUserID).sName;
					txtActualArea.Text = (myAreaMargin.dlMarginArea + decimal.Parse(this.lblSaleArea.Text)).ToString("n2",nfi);

					txtSaleTotalPrice.Text = (decimal.Parse(lblSalePrice.Text)+decimal.Parse(txtMarginMoney.Text)).ToString("n2",nfi);

					// When the stored date formats as the literal compared here, today's date is
					// shown instead.
					if (txtFinishTime.Text=="1900-1-1") txtFinishTime.Text = System.DateTime.Now.ToShortDateString();
				}
			}
			catch{}
		}

		/// <summary>
		/// Recomputes the margin from the actual area against the contract area. With actual 92.50
		/// and contract 90.00, the margin area is 2.50 and the ratio is 2.50*100/90.00 = 2.78. The
		/// amount comes from ProcessMng.dlComputeCompensatoryMoney using contract area, contract
		/// unit price and margin area, and the total adds that amount to the contract price.
		/// </summary>
		private void caclMarginMoney()
		{
			try
			{
				decimal dlMarginUnitPrice = decimal.Parse(txtMarginUnitPrice.Text);
				decimal dlMarginArea = decimal.Parse(txtActualArea.Text) - decimal.Parse(lblSaleArea.Text);
				decimal dlMarginMoney = dlMarginArea * dlMarginUnitPrice;

				txtMarginArea.Text = dlMarginArea.ToString("n2",nfi);
                //计算补差金额
				txtMarginMoney.Text = new ProcessMng().dlComputeCompensatoryMoney(decimal.Parse(lblSaleArea.Text),
                    decimal.Parse(lblSaleUnitPrice.Text), dlMarginArea).ToString("n2", nfi);

				//添加入日志。
				TraceDebug.nWriteLog(1, "面积补差", @"AreaCompensate/caclMarginMoney() ", 
					"dlMarginMoney = " + dlMarginArea.ToString() + 
					" lblSaleArea = " + lblSaleArea.Text);

				//可根据集团的计算方法（修改调整）
				//补差比率= 补差面积 * 100 / 合同面积
				decimal dlRatio = dlMarginArea*100/(decimal.Parse(lblSaleArea.Text));//业务面积
				// A contract area of zero makes the division above throw, and the catch then
				// clears the output fields.
				TraceDebug.nWriteLog(1, "面积补差", @"AreaCompensate/caclMarginMoney() ", "dlRatio = " + dlRatio.ToString());

				txtMarginRatio.Text = dlRatio.ToString("n2",nfi);

				txtSaleTotalPrice.Text = (decimal.Parse(lblSalePrice.Text)+decimal.Parse(txtMarginMoney.Text)).ToString("n2",nfi);

				// The new unit price is total over actual area, so a total of 900000.00 over 92.50
				// gives 9729.73; with no margin it is shown as 0.00.
				if(dlMarginArea != 0)
				{
					txtMarginUnitPrice.Text = (decimal.Parse(txtSaleTotalPrice.Text) / decimal.Parse(txtActualArea.Text)).ToString("n2",nfi);
				}
				else
				{
					txtMarginUnitPrice.Text = "0.00";
				}
			}
			catch(Exception ex)
			{
				// Any parse or arithmetic failure is logged and clears the outputs;
				// txtMarginUnitPrice keeps its previous text.
				TraceDebug.nWriteLog(1, "面积补差", @"AreaCompensate/caclMarginMoney() ", ex.Message);
				txtMarginArea.Text = "";
				txtMarginMoney.Text = "";
				txtMarginRatio.Text = "";

				txtSaleTotalPrice.Text = "";
			}
		}

		/// <summary>
		/// Runs when the amount is typed directly: it keeps that amount, adds it to the contract
		/// price and divides by the actual area to get the unit price. Margin area and ratio are
		/// not recalculated, and on failure only the total is cleared.
		/// </summary>
		private void MarginMoney()
		{
			try
			{
				txtSaleTotalPrice.Text = (decimal.Parse(lblSalePrice.Text)+decimal.Parse(txtMarginMoney.Text)).ToString("n2",nfi);
				txtMarginUnitPrice.Text = (decimal.Parse(txtSaleTotalPrice.Text) / decimal.Parse(txtActualArea.Text)).ToString("n2",nfi);
			}
			catch
			{
				txtSaleTotalPrice.Text = "";
			}
		}
		#region Events

		// 面积补差录入时也更改其他信息
		private void ImgBtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Status code for the error lookup at the end: 0 means success, and any other value is
			// looked up as an error ID.
			int iRet = -1;//0成功,非零失败

			// Stops before any database write when a page validator has failed.
			if (this.Page.IsValid != true) return;

			// 录入面积补差信息，并更新合同表，卡房表
			//面积补差信息
			try
			{

				ProcessEntryDetail mySaleProcess = new ProcessDB().GetSaleProcessesInfo(Int32.Parse(txtProcessID.Text));
				
				//操作员信息
				OperatorDetail myOperator = new OperatorDetail();
				myOperator.dtOperatorDate = System.DateTime.Today;
				myOperator.nCompanyID = Int32.Parse(Session["nCompanyID"].ToString());
				myOperator.nOperatorID = Int32.Parse(Session["nUserID"].ToString());
				myOperator.nProjectID = Int32.Parse(Session["nProjectID"].ToString());
			
				// Status 0 means first completion: insert the margin record, mark the process
				// finished with the entered date, and update the house status from the contract.
				// iRet keeps only the result of the last of these calls.
				if (mySaleProcess.nCompleteStatus == 0) {
					AreaMarginsDetail newMyAreaMargin = new AreaMarginsDetail();

					newMyAreaMargin.dlMarginAmount = decimal.Parse(txtMarginMoney.Text);
					newMyAreaMargin.dlMarginArea = decimal.Parse(txtMarginArea.Text);
					newMyAreaMargin.dlMarginRatio = decimal.Parse(txtMarginRatio.Text);
					newMyAreaMargin.dlPrice = decimal.Parse(txtMarginUnitPrice.Text);

					newMyAreaMargin.dtOperationDate = System.DateTime.Parse(txtFinishTime.Text);
					newMyAreaMargin.nHouseID = Int32.Parse(txtHouseID.Text);
					newMyAreaMargin.nProcessID = Int32.Parse(txtProcessID.Text);
					newMyAreaMargin.nUserID = Int32.Parse(Session["nUserID"].ToString());

					iRet = new ProcessMng().nAreaMargins(newMyAreaMargin,myOperator);

					//完成面积补差
					mySaleProcess.dtFinishTime = System.DateTime.Parse(txtFinishTime.Text);
					mySaleProcess.nCompleteStatus = 1;
					iRet = new ProcessMng().nUpdateSalesProcess(mySaleProcess,myOperator);

				
					iRet = new HousesDB().nModifyStatusByContract(Int32.Parse(txtContractID.Text));
				}
				else {
					try {
						// Finds the contract's compensation collection process. The field-name and
						// condition arrays are parallel, so index 0 filters nContractID and index
						// 1 filters the operation type.
						string[] aFields=new string[1];
						string[] aConditions=new string[2];
						string[] aConditios=new string[2];
						aFields[0]="*";
						aConditios[0]="nContractID";
						aConditios[1]="nSystemOperateID";
						aConditions[0]=" = " + Int32.Parse(txtContractID.Text);
						aConditions[1]=" = 64 ";//补差
						ProcessEntryDetail[] processQuerys =
							new ProcessDB().GetSaleProcessesInfo( aFields ,aConditios, aConditions);
						if( processQuerys != null && processQuerys.Length > 0 ){
							// If that process is already completed, the handler alerts and returns
							// before any update, so nothing on this page is written.
							if( processQuerys[0].nCompleteStatus == 1 ){
								string   sRet = "<script language= javascript>alert('该房间的面积补差收款操作已经完成，不允许再修改!');</script>";
								Response.Write(sRet);
								return;
							}

							// Resets the amount due to the new margin and recomputes what is left,
							// so 5000.00 due with 2000.00 paid leaves 3000.00.
							processQuerys[0].dlMoneyToPay = decimal.Parse(txtMarginMoney.Text);//增加时对多卡代收款项消除
							processQuerys[0].dlMoneyPayLeft = processQuerys[0].dlMoneyToPay - processQuerys[0].dlMoneyPayed; //尚需要支付的款项
							new ProcessDB().nUpdateSaleProcesses(processQuerys[0]);
						}

						// The stored margin record is updated in place; if none exists, setting
						// its fields throws and the outer catch reports an error.
						AreaMarginsDetail newMyAreaMargin = new AreaMarginsDB().GetAreaMarginsInfo(Int32.Parse(txtProcessID.Text));

						newMyAreaMargin.dlMarginAmount = decimal.Parse(txtMarginMoney.Text);
						newMyAreaMargin.dlMarginArea = decimal.Parse(txtMarginArea.Text);
						newMyAreaMargin.dlMarginRatio = decimal.Parse(txtMarginRatio.Text);
						newMyAreaMargin.dlPrice = decimal.Parse(txtMarginUnitPrice.Text);

						newMyAreaMargin.dtOperationDate = System.DateTime.Parse(txtFinishTime.Text);					
						
						new AreaMarginsDB().nUpdateAreaMargins(newMyAreaMargin);

						//完成面积补差
						mySaleProcess.dtFinishTime = System.DateTime.Parse(txtFinishTime.Text);
						new ProcessDB().nUpdateSaleProcesses(mySaleProcess);	
						// Set explicitly because none of the update calls in this branch assign
						// iRet.
						iRet = 0;
					}
					catch { throw; }
				}
				
				//房间面积：条件：同时捆绑修改
				HousesDetail myHouse = new HousesDB().GetHousesInfo(Int32.Parse(txtHouseID.Text));
				// Both branches then write the edited areas to the house, storing the actual area
				// as its measured build area, and write area and margin amount to the contract.
				if (myHouse!=null)
				{
					myHouse.dlGardenArea = decimal.Parse(txtGardenArea.Text);
					myHouse.dlFinishGardenArea = decimal.Parse(txtFinishGardenArea.Text);

					myHouse.dlBasementArea = decimal.Parse(txtBasementArea.Text);
					myHouse.dlFinishBasementArea = decimal.Parse(txtFinishBasementArea.Text);
					myHouse.dlFinishBuildArea = decimal.Parse(txtActualArea.Text);

					new HousesDB().nUpdateHouses(myHouse);
				}

				//合同面积
				ContractsDetail myContract = new ContractsDB().GetContractsInfo(Int32.Parse(txtContractID.Text));
				myContract.dlFinishBuildArea = decimal.Parse(txtActualArea.Text);
				myContract.dlAreaCompensateMoney =decimal.Parse(txtMarginMoney.Text);

				new ContractsMng().nUpdateContracts(myContract,myOperator);
				
				// A non-zero iRet is reported with the stored error text, but the writes above
				// stay in place and the flow still goes on to unlock and redirect.
				if (iRet != 0)
				{
					ErrorInformationsDetail myInfo = new ErrorInformationsDB().GetErrorInformationsInfo(iRet);

					string   sRet = "<script language= javascript>alert('操作数据库错误：" + myInfo.sErrorDescription + "');</script>";
					Response.Write(sRet);
				}
			}
			catch
			{
				// Any exception shows a generic alert and returns before the unlock and redirect,
				// so the user stays on this page.
				string   sRet = "<script language= javascript>alert('操作数据库错误！--修改错误');</script>";
				Response.Write(sRet);
				return;
			}

			//多卡业务处理，更改当前客户代收费清单对应的条款记录
			//以合同ID作参数代替客户ID
			try
			{

				// Rebuilds the agency payment list for this contract using a per-user XML path one
				// level above this folder; failures are only logged and do not stop the unlock.
				string sPath=Server.MapPath("../"+nGetUserID()+".xml");

				new FundTypesMng().nUpdateAgencyPaymentList
					(nGetUserID(),Int32.Parse(txtContractID.Text),sPath,nGetProjectID());

			}
			catch (Exception ex)
			{
				TraceDebug.nWriteLog(1, "更改代收费清单:界面层", @"BtnAdd_Click", ex.Message);
			}
			//增加解锁功能
			ProductLockDetail objProductLock = new ProductLockDetail();
			// Unlocks with the same user, product and type as the lock taken in Page_Load, then
			// returns to the house page.
			objProductLock.nLockStatus = 1;
			objProductLock.nLockUserID = nUserID;
			objProductLock.nProductID = int.Parse(txtHouseID.Text);
			objProductLock.nProductType = 1;//客售类业务
			objProductLock.sLockReason = "办理面积补差";
			int iError =new ProcessMng().nUnLockProduct(objProductLock);     
			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl" +
				"=../Sales/Velvaria.aspx?nHouseID=" + txtHouseID.Text);  
		}
		/// <summary>
		/// Leaves without saving anything: releases the lock taken in Page_Load and returns to the
		/// house page.
		/// </summary>
		private void ImgBtnClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//增加解锁功能
			ProductLockDetail objProductLock = new ProductLockDetail();
			objProductLock.nLockStatus = 1;
			objProductLock.nLockUserID = nUserID;
			objProductLock.nProductID = int.Parse(txtHouseID.Text);
			objProductLock.nProductType = 1;//客售类业务
			objProductLock.sLockReason = "办理面积补差";
			int iError =new ProcessMng().nUnLockProduct(objProductLock); 
			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl" +
				"=../Sales/Velvaria.aspx?nHouseID=" + txtHouseID.Text);  
		}
		/// <summary>
		/// An edited actual area or unit price reruns the full calculation, which overwrites the
		/// unit price from total and area.
		/// </summary>
		private void txtActualArea_TextChanged(object sender, System.EventArgs e)
		{
			caclMarginMoney();
		}

		private void txtMarginUnitPrice_TextChanged(object sender, System.EventArgs e)
		{
			caclMarginMoney();
		}

		/// <summary>
		/// An edited amount only refreshes total and unit price through MarginMoney.
		/// </summary>
		private void txtMarginMoney_TextChanged(object sender, System.EventArgs e)
		{
			MarginMoney();
		}
		/// <summary>
		/// Saves a draft: inserts or updates the margin record and writes the house and contract
		/// areas, but never changes the process completion status, so the page opens again in entry
		/// mode. This path sets no operation date on the record.
		/// </summary>
		private void ibtnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//操作员信息
			OperatorDetail myOperator = new OperatorDetail();
			myOperator.dtOperatorDate = System.DateTime.Today;
			myOperator.nCompanyID = Int32.Parse(Session["nCompanyID"].ToString());
			myOperator.nOperatorID = Int32.Parse(Session["nUserID"].ToString());
			myOperator.nProjectID = Int32.Parse(Session["nProjectID"].ToString());
			//面积补差信息
			try
			{

				//面积补差信息
				AreaMarginsDetail myAreaMargin = new AreaMarginsDB().GetAreaMarginsInfo(Int32.Parse(txtProcessID.Text));
				// With no record for this process, a new one is created; otherwise every field of
				// the existing record is overwritten.
				if (myAreaMargin == null)
				{
					myAreaMargin = new AreaMarginsDetail();
					myAreaMargin.nUserID = Int32.Parse(Session["nUserID"].ToString());
					myAreaMargin.nHouseID = Int32.Parse(txtHouseID.Text);
					myAreaMargin.nProcessID = Int32.Parse(txtProcessID.Text);
					myAreaMargin.dlMarginAmount = decimal.Parse(txtMarginMoney.Text);
					myAreaMargin.dlMarginArea = decimal.Parse(txtMarginArea.Text);
					myAreaMargin.dlMarginRatio = decimal.Parse(txtMarginRatio.Text);
					myAreaMargin.dlPrice = decimal.Parse(txtMarginUnitPrice.Text);

					new AreaMarginsDB().nInsertAreaMargins(myAreaMargin);
				}
				else
				{
				
					myAreaMargin.nUserID = Int32.Parse(Session["nUserID"].ToString());
					myAreaMargin.nHouseID = Int32.Parse(txtHouseID.Text);
					myAreaMargin.nProcessID = Int32.Parse(txtProcessID.Text);
					myAreaMargin.dlMarginAmount = decimal.Parse(txtMarginMoney.Text);
					myAreaMargin.dlMarginArea = decimal.Parse(txtMarginArea.Text);
					myAreaMargin.dlMarginRatio = decimal.Parse(txtMarginRatio.Text);
					myAreaMargin.dlPrice = decimal.Parse(txtMarginUnitPrice.Text);

					new AreaMarginsDB().nUpdateAreaMargins(myAreaMargin);

				}
				//保存面积信息
				//房间面积
				HousesDetail myHouse = new HousesDB().GetHousesInfo(Int32.Parse(txtHouseID.Text));
				if (myHouse!=null)
				{
					myHouse.dlGardenArea = decimal.Parse(txtGardenArea.Text);
					myHouse.dlFinishGardenArea = decimal.Parse(txtFinishGardenArea.Text);

					myHouse.dlBasementArea = decimal.Parse(txtBasementArea.Text);
					myHouse.dlFinishBasementArea = decimal.Parse(txtFinishBasementArea.Text);
					myHouse.dlFinishBuildArea = decimal.Parse(txtActualArea.Text);

					new HousesDB().nUpdateHouses(myHouse);
				}

				//合同面积
				ContractsDetail myContract = new ContractsDB().GetContractsInfo(Int32.Parse(txtContractID.Text));
				myContract.dlFinishBuildArea = decimal.Parse(txtActualArea.Text);
				myContract.dlAreaCompensateMoney =decimal.Parse(txtMarginMoney.Text);

				new ContractsMng().nUpdateContracts(myContract,myOperator);

			}
			catch
			{
				string   sRet = "<script language= javascript>alert('操作数据库错误！--保存错误');</script>";
				Response.Write(sRet);
				return;
			}

			try
			{

				string sPath=Server.MapPath("../"+nGetUserID()+".xml");

				new FundTypesMng().nUpdateAgencyPaymentList
					(nGetUserID(),Int32.Parse(txtContractID.Text),sPath,nGetProjectID());

			}
			catch (Exception ex)
			{
				TraceDebug.nWriteLog(1, "更改代收费清单:界面层", @"BtnAdd_Click", ex.Message);
			}

			//增加解锁功能
			ProductLockDetail objProductLock = new ProductLockDetail();
			objProductLock.nLockStatus = 1;
			objProductLock.nLockUserID = nUserID;
			objProductLock.nProductID = int.Parse(txtHouseID.Text);
			objProductLock.nProductType = 1;//客售类业务
			objProductLock.sLockReason = "办理面积补差";
			int iError =new ProcessMng().nUnLockProduct(objProductLock);
			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl" +
				"=../Sales/Velvaria.aspx?nHouseID=" + txtHouseID.Text);  
		}
        /// <summary>
        /// 打印面积补差协议凭证
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            try
            {
                int nUserID = nGetUserID();//当前操作员ID号
                string sContractID = Int32.Parse(txtContractID.Text).ToString();//合同ID号
                // A fixed template number, passed to the print page together with the contract ID.
                string nDataObjectID = "26";//业务编号

                string sSrc = @"../StatisticReport/PrintTemplate/DocPrintOne.aspx?nDataObjectID="+nDataObjectID+@"&nContractID="+sContractID;

                // The window.open call is written into the response as script, so the print page
                // opens in a window named print once the browser loads this response.
                Response.Write("<script>window.open ('" + sSrc + "','print','');</script>");
            }
            catch(Exception ex)
            {
                TraceDebug.nWriteLog(4, "批量打印:界面层", @"ibtPrint_Click", ex.Message);
            }


        }
		#endregion
	}
}
