/*
 * Handles the move-in step of a house sale. On first load, the page reads the process, house and
 * contract ids and the type from the query string. It fills the form from the house record and the
 * process entry, and it may lock the house for the session user. Finish and Save write the garage
 * code and the entry fields back, rebuild the agency payment list, then unlock the house and
 * redirect. Finish also marks the step complete and updates the house status by contract. Cancel
 * only unlocks and redirects. Across postbacks, the ids live in the txtHouseID, txtProcessID and
 * txtContractID text boxes.
 */
namespace CALDETEC.Web.Sales
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Microsoft.Web.UI.WebControls;
	using CALDETEC.DataAccess;
	using CALDETEC.Common.Data;
	using CALDETEC.BusinessRules;
	using CALDETEC.Web;
	
	public class MoveInTransact : PageBase
	{
		/**********客户入住办理界面部分*******************/
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.TextBox txtMaintainMoney;
		protected System.Web.UI.WebControls.TextBox txtHandCharge;
		protected System.Web.UI.WebControls.ImageButton imgBtnFinish;
		protected System.Web.UI.WebControls.ImageButton imgBtnCancel;
		protected System.Web.UI.WebControls.TextBox txtTradeCharge;
		protected System.Web.UI.WebControls.TextBox txtContractTax;
		protected System.Web.UI.WebControls.TextBox txtOutGarageCode;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.TextBox txtFinishTimeLimit;
		protected System.Web.UI.WebControls.TextBox txtFinishTime;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected string strReturnUrl;
		/// <summary>
		/// Set only during the first, non-postback load; on a postback it is 0.
		/// </summary>
		protected int nType;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		/// <summary>
		/// Overwritten from Session["nUserID"] just before each lock or unlock request.
		/// </summary>
		private int nUserID;
		/// <summary>
		/// Every handler parses this box as the house id, so a postback with empty or non-numeric
		/// text throws.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtOrder;
		protected System.Web.UI.WebControls.ImageButton ibtnSave;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				if(Request.Params["nProcessID"] != null)
					txtProcessID.Text = Request.Params["nProcessID"];
				// Without nHouseID the load stops here, leaving every other box and the title
				// unfilled.
				if(Request.Params["nHouseID"] != null)
					txtHouseID.Text = Request.Params["nHouseID"];
				else
					return;
				if(Request.Params["nContractID"] != null)
					txtContractID.Text = Request.Params["nContractID"];
				if(Request.Params["nType"] != null)
				{
					// Int32.Parse throws on a non-numeric nType. The title chosen below is later
					// replaced by the process entry's item name.
					nType = Int32.Parse(Request.Params["nType"].ToString());

					if(nType==1)
						lblTitle.Text = "入住通知";
					else
						lblTitle.Text = "办理入住";
				}

                if(Request.Params["ReturnUrl"] != null)
                    strReturnUrl = Request.Params["ReturnUrl"];

				// txtFinishTime is assigned three times on this path; the value from the process
				// entry wins.
				txtFinishTime.Text = DateTime.Now.ToShortDateString();
				
				//显示房屋信息，获得门岗登记编号
				HousesDetail objHD= new HousesDetail();
				HousesDB objHDDB = new HousesDB();
				objHD = objHDDB.GetHousesInfo(Int32.Parse(txtHouseID.Text));

				// If no house record is found, the garage code box stays empty.
				if(objHD != null)
					txtOutGarageCode.Text = objHD.sOutGarageCode;

				//显示合同信息 
				string[] strField=new string[1];
				strField[0]="*";
				// strLogic holds field names and strCondition holds operator plus value at the
				// same index. For house 42 this gives nHouseID = 42 and nActivityStatus = 1.
				string[] strCondition =new string[2];
				string[] strLogic = new string[2];
				strLogic[0]="nHouseID";
				strLogic[1]="nActivityStatus";
				strCondition[0]=" = "+txtHouseID.Text;
				strCondition[1]=" = 1";
				ContractsDetail[] objContract = (new ContractsDB()).GetContractsInfo(strField ,strLogic,strCondition);

				txtFinishTime.Text =DateTime.Today.ToShortDateString();
			
				//显示流程标准信息
				ProcessDB objPDB = new ProcessDB();
				ProcessEntryDetail objPD = new ProcessEntryDetail();
				objPD = objPDB.GetSaleProcessesInfo(Int32.Parse(txtProcessID.Text));
				txtFinishTimeLimit.Text = objPD.dtFinishTimeLimit.ToShortDateString();
				txtFinishTime.Text = objPD.dtFinishTime.ToShortDateString();

				txtDescription.Text=objPD.sDescription;
				txtRemark.Text =objPD.sRemark;
				lblTitle.Text=objPD.sItemName;
				// A stored finish time that prints as 1900-1-1 is treated as unset and replaced
				// with today.
				if(txtFinishTime.Text == "1900-1-1")
					txtFinishTime.Text =DateTime.Now.ToShortDateString(); 

				// A completed step takes no lock and gets a different finish-button image.
				if(objPD.nCompleteStatus == 1)  //已经办理
				{
					txtDescription.Text=objPD.sDescription;
					txtRemark.Text =objPD.sRemark;

					txtFinishTime.Text =((System.DateTime)objPD.dtFinishTime).ToShortDateString();
					this.imgBtnFinish.ImageUrl="../Images/finan-25.gif";
				}
				else
				{
					// The house is locked only when the type is not 1 and a contract id was
					// passed. A type 1 request never locks.
					if(nType !=1 && txtContractID.Text.Trim().Length > 0)
					{
						//合同交付返回日
						string[] strField10=new string[1];
						string[] strCondition10 =new string[2];
						string[] strLogic10 = new string[2];
						strField10[0]="*";
						strLogic10[0]="nContractID";
						strLogic10[1]="nSystemOperateID";
						// Trimming, parsing and printing the id back out normalises the text, so
						// "007" becomes "7". Non-numeric text throws.
						strCondition10[0]=" = "+Int32.Parse(txtContractID.Text.Trim()).ToString();
						strCondition10[1]=" = 10";
						ProcessEntryDetail[] objPES = objPDB.GetSaleProcessesInfo(strField10, strCondition10, strLogic10);
						// Only the first matching entry's finish time is used. With no match, the
						// time from the process entry stays.
						if(objPES != null && objPES.Length > 0)
							txtFinishTime.Text =((System.DateTime)objPES[0].dtFinishTime).ToShortDateString();

						//锁定物业
                        nUserID =Int32.Parse(Session["nUserID"].ToString());
						ProductLockDetail lockProduct = new ProductLockDetail();
						// Status 0 requests a lock and 1 requests an unlock, as the handlers below
						// use it.
						lockProduct.nLockStatus=0;//加锁;
						lockProduct.nLockUserID=nUserID;//操作人员ID;
						lockProduct.nProductID=Int32.Parse(txtHouseID.Text);//产品ID;
						lockProduct.nProductType=1;//--产品类型:1--为住宅;
						lockProduct.sLockReason="产权登记"; //加锁原因;
						int iLock = new ProcessMng().nLockProduct(lockProduct);

						// A negative result from nLockProduct means the lock was not taken, and
						// the user is sent back to the house page through the wait-and-redirect
						// page.
						if(iLock < 0)
                            this.Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+ txtHouseID.Text + "");
					}
				}
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the handlers, including Load, before base.OnInit runs.
		/// CALDETEC_PageInit runs last.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.ibtnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSave_Click);
			this.imgBtnFinish.Click += new System.Web.UI.ImageClickEventHandler(this.imgBtnFinish_Click);
			this.imgBtnCancel.Click += new System.Web.UI.ImageClickEventHandler(this.imgBtnCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Order: save garage code, complete the step, set the status, rebuild the fee list,
		/// unlock, redirect. The unlock still runs if an earlier step throws.
		/// </summary>
		private void imgBtnFinish_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// These session values are parsed before the try block, so a missing or bad key throws
			// here without reaching the unlock in finally.
			OperatorDetail objOper = new OperatorDetail();
			objOper.dtOperatorDate = DateTime.Today;
			objOper.nCompanyID = Int32.Parse(Session["nCompanyID"].ToString());
			objOper.nOperatorID = Int32.Parse(Session["nUserID"].ToString());
			objOper.nProjectID = Int32.Parse(Session["nProjectID"].ToString());

            try
            {
            //更改门卡登记编号
            HousesDetail objHouse = new HousesDetail();
            HousesDB objHouseDB = new HousesDB();
            objHouse = objHouseDB.GetHousesInfo( Int32.Parse(txtHouseID.Text) );
            if(  objHouse != null )
            {
                objHouse.sOutGarageCode=txtOutGarageCode.Text;
                //写入数据
                objHouseDB.nUpdateHouses( objHouse );
            }

			//更改流程标准信息
			ProcessDB objPDB = new ProcessDB();
			ProcessEntryDetail objPD = new ProcessEntryDetail();
			// The process is looked up again by id from the text box rather than reusing the state
			// from the first load.
			objPD = objPDB.GetSaleProcessesInfo( Int32.Parse(txtProcessID.Text) );
			if(objPD != null)
			{
				// DateTime.Parse throws on text it cannot read. Control then goes to finally for
				// the unlock, and the exception propagates, so the redirect is not reached.
				objPD.dtFinishTime=System.DateTime.Parse(txtFinishTime.Text.ToString());
				objPD.nCompleteStatus=1;
				objPD.sDescription = txtDescription.Text;
				objPD.sRemark = txtRemark.Text;
				ProcessMng objMng = new ProcessMng();

				int D = objMng.nUpdateSalesProcess(objPD,objOper); //更改流程

                //物业当前状态设置为已销售
                // Runs only when the process record was found and the contract ID box holds one.
                int nContractID;
                if (int.TryParse(txtContractID.Text.Trim(), out nContractID))
                {
                    HousesDB pDB = new HousesDB();
                    // Changes the house status for the contract parsed above.
                    pDB.nModifyStatusByContract(nContractID);
                }
                
			}

            //产生新代收费用清单
            try
            {
                // The XML file is named after the user id; for user 15 it maps "../15.xml" to a
                // physical path.
                string xmlPath = Server.MapPath("../"+nGetUserID()+".xml");
                // Convert.ToInt32 throws on an empty contract id. The catch below logs it, so a
                // fee-list failure does not stop the unlock or the redirect.
                new FundTypesMng().nUpdateAgencyPaymentList(nGetUserID(), Convert.ToInt32(txtContractID.Text), xmlPath,nGetProjectID());
            }
            catch(Exception error)
            {
                // Level 1 entry carrying the layer label, the handler name as written, and the
                // exception message.
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"更改代收费清单:界面层","BtnAdd_Click",error.Message);                  
            }


            }
            finally
            {
            //解锁物业
            nUserID =Int32.Parse(Session["nUserID"].ToString());
            ProductLockDetail lockProduct = new ProductLockDetail();
            lockProduct.nLockStatus=1;//解锁;
            lockProduct.nLockUserID= nUserID;//操作人员ID;
            lockProduct.nProductID=Int32.Parse(txtHouseID.Text);//产品ID;
            lockProduct.nProductType=1;//--产品类型:1--为住宅;
            lockProduct.sLockReason="办理入住"; //加锁原因;
            // The unlock result is not checked; the unlock is requested whether or not this page
            // took the lock.
            int iUnLock = new ProcessMng().nUnLockProduct(lockProduct);
            }

			
			// Reached only when the try block finished without an uncaught exception.
			this.Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+ txtHouseID.Text + "");
		}

		/// <summary>
		/// Unlocks and redirects without saving anything typed into the form.
		/// </summary>
		private void imgBtnCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//解锁物业
            nUserID=Int32.Parse(Session["nUserID"].ToString());
			ProductLockDetail lockProduct = new ProductLockDetail();
			lockProduct.nLockStatus=1;//解锁;
            lockProduct.nLockUserID= nUserID;//操作人员ID;
			lockProduct.nProductID=Int32.Parse(txtHouseID.Text);//产品ID;
			lockProduct.nProductType=1;//--产品类型:1--为住宅;
			lockProduct.sLockReason="办理入住"; //加锁原因;
			// The unlock is requested even when the load took no lock, for example on a completed
			// step or a type 1 request.
			int iUnLock = new ProcessMng().nUnLockProduct(lockProduct);


            this.Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+ txtHouseID.Text + "");
		}

		/// <summary>
		/// Same sequence as finish, but nCompleteStatus is not set and the house status is not
		/// changed, so the step stays open.
		/// </summary>
		private void ibtnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			OperatorDetail objOper = new OperatorDetail();
			objOper.dtOperatorDate = DateTime.Today;
			objOper.nCompanyID = Int32.Parse(Session["nCompanyID"].ToString());
			objOper.nOperatorID = Int32.Parse(Session["nUserID"].ToString());
			objOper.nProjectID = Int32.Parse(Session["nProjectID"].ToString());

			try
			{
			//更改门卡登记编号
			HousesDetail objHouse = new HousesDetail();
			HousesDB objHouseDB = new HousesDB();
			objHouse = objHouseDB.GetHousesInfo( Int32.Parse(txtHouseID.Text) );
			if(  objHouse != null )
			{
				objHouse.sOutGarageCode=txtOutGarageCode.Text;
				//写入数据
				objHouseDB.nUpdateHouses( objHouse );
			}

			//更改流程标准信息
			ProcessDB objPDB = new ProcessDB();
			ProcessEntryDetail objPD = new ProcessEntryDetail();
			objPD = objPDB.GetSaleProcessesInfo( Int32.Parse(txtProcessID.Text) );
			if(objPD != null)
			{
				// An unreadable finish time throws here, skipping the fee list but still unlocking
				// in finally.
				objPD.dtFinishTime=System.DateTime.Parse(txtFinishTime.Text.ToString());
				objPD.sDescription = txtDescription.Text;
				objPD.sRemark = txtRemark.Text;
				ProcessMng objMng = new ProcessMng();

				int D = objMng.nUpdateSalesProcess(objPD,objOper); //更改流程
			
			}

			//产生新代收费用清单
			try
			{
				string xmlPath = Server.MapPath("../"+nGetUserID()+".xml");
				// An empty or non-numeric contract id fails here and is only logged by the catch
				// below.
				new FundTypesMng().nUpdateAgencyPaymentList(nGetUserID(), Convert.ToInt32(txtContractID.Text), xmlPath,nGetProjectID());
			}
			catch(Exception error)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"更改代收费清单:界面层","BtnAdd_Click",error.Message);                  
			}

			}
			finally
			{
			//解锁物业
            nUserID =Int32.Parse(Session["nUserID"].ToString());
			ProductLockDetail lockProduct = new ProductLockDetail();
			lockProduct.nLockStatus=1;//解锁;
            lockProduct.nLockUserID= nUserID;//操作人员ID;
			lockProduct.nProductID=Int32.Parse(txtHouseID.Text);//产品ID;
			lockProduct.nProductType=1;//--产品类型:1--为住宅;
			lockProduct.sLockReason="办理入住"; //加锁原因;
			int iUnLock = new ProcessMng().nUnLockProduct(lockProduct);
			}

			// As in the finish handler, this redirect is skipped when an exception escapes the try
			// block.
			this.Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+ txtHouseID.Text + "");
		}
	}
}
