/*
 * Edits the guaranty record of one house within a sales process step, and holds a product lock on
 * that house while the page is open. On first load, PageInit reads the query string, locks the
 * house through ProcessMng, fills the sales-manager drop-down, and copies the process entry and
 * any existing guaranty row into the text boxes. The ids kept in txtID, txtHouseID, txtContractID
 * and txtProcessID carry that state across postbacks. ImgBtnAdd saves the guaranty and marks the
 * process entry finished, ibtnSave saves only the guaranty, and ImgBtnClose saves nothing. After a
 * successful save, and always for Close, each handler releases the lock and redirects through the
 * wait page back to Velvaria.aspx.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web.Toolkit;
namespace Web.Sales
{
	/// <summary>
	/// HouseGuaranty 的摘要说明。
	/// </summary>
	public class HouseGuaranty : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		/// <summary>
		/// Holds the guaranty row id. On save, 0 means insert a new row and any other value means
		/// update that row. PageInit sets it only when a guaranty row already exists for the house.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtID;
		protected System.Web.UI.WebControls.ImageButton ImgBtnAdd;
		protected System.Web.UI.WebControls.ImageButton ImgBtnClose;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.TextBox txtTelephone;
		protected System.Web.UI.WebControls.TextBox txtFinishDate;
		protected System.Web.UI.WebControls.TextBox txtIDCard;
		protected System.Web.UI.WebControls.TextBox txtLocation;
		protected System.Web.UI.WebControls.TextBox txtHypothecMan;
		protected System.Web.UI.WebControls.TextBox txtHypothecManLocation;
		protected System.Web.UI.WebControls.TextBox txtHypothecUser;
		protected System.Web.UI.WebControls.TextBox txtHypothecUserTelephone;
		protected System.Web.UI.WebControls.TextBox txtHypothecLocation;
		protected System.Web.UI.WebControls.TextBox txtHypothecUserIDCard;
		protected System.Web.UI.WebControls.Image Image2;
		protected string strReturnUrl;
		protected System.Web.UI.WebControls.DropDownList ddlSaleActor;
		/// <summary>
		/// Page fields are rebuilt on every request, so this value set in PageInit is gone on
		/// postback; each click handler calls nGetUserID again before using it.
		/// </summary>
		private int nUserID;
		protected System.Web.UI.WebControls.ImageButton ibtnSave;
		protected System.Web.UI.WebControls.TextBox txtGuarantyRecordDate;
		protected System.Web.UI.WebControls.TextBox txtPresellContractToBarDate;
		protected System.Web.UI.WebControls.TextBox txtPresellContractToBankDate;
		protected System.Web.UI.WebControls.TextBox txtGuarantyScount;
		protected System.Web.UI.WebControls.TextBox txtDiliverToBank;

		/// <summary>
		/// PageInit runs only on the first GET. On postbacks the text boxes keep their values
		/// through view state, so the click handlers read them rather than the query string.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            if(!Page.IsPostBack)
                PageInit();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the click handlers and the Load
			// handler are attached before the page lifecycle raises those events.
			base.OnInit(e);
            this.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.ibtnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSave_Click);
            this.ImgBtnAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnAdd_Click);
            this.ImgBtnClose.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnClose_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		/// <summary>
		/// Order matters: the house must be locked before the process and guaranty data are shown.
		/// Without an nHouseID parameter the method stops early, with no lock taken, no drop-down
		/// bound and no data loaded.
		/// </summary>
		private void PageInit()
		{
			if(Request.Params["nProcessID"]!=null)
				txtProcessID.Text = Request.Params["nProcessID"].ToString();
      
			if(Request.Params["nHouseID"]!=null)
				txtHouseID.Text = Request.Params["nHouseID"].ToString();
			else
				return;
     
			strReturnUrl = "";
			if(Request.Params["ReturnUrl"]!=null)
			strReturnUrl = Request.Params["ReturnUrl"].ToString();
			if(Request.Params["nContractID"]!=null)
				txtContractID.Text=Request.Params["nContractID"];

			nUserID = nGetUserID();

			// Binds the drop-down before the guaranty row is read, because ddlSelected below can
			// only pick an item that is already in the list.
			ddlSaleActorBind(nGetProjectID());
			//锁定
			CALDETEC.Common.Data.ProductLockDetail loProductLock = new CALDETEC.Common.Data.ProductLockDetail();
			loProductLock.nLockStatus = (int)CALDETEC.Common.Data.nLockProductStatus.SELL_PROCESS_;
			loProductLock.nLockUserID = nUserID;
			// txtHouseID was just filled from nHouseID, so the early return above guarantees this
			// parse has input.
			loProductLock.nProductID = int.Parse(txtHouseID.Text);
			loProductLock.nProductType = 1;
			loProductLock.sLockReason = "抵押登记";
			CALDETEC.BusinessRules.ProcessMng loProcessBR = new CALDETEC.BusinessRules.ProcessMng();
			// A negative result from nLockProduct sends the user straight to the wait page for
			// this house instead of showing the form.
			int n = loProcessBR.nLockProduct(loProductLock);
			if(n<0)
				Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+txtHouseID.Text);


			//
			//设置工作流程进度   表T_ProcessEntry
			//
			CALDETEC.DataAccess.ProcessDB loProcess = new CALDETEC.DataAccess.ProcessDB();
			CALDETEC.Common.Data.ProcessEntryDetail loProcessEntry = new CALDETEC.Common.Data.ProcessEntryDetail();
			loProcessEntry = loProcess.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));

			// When the stored finish time formats as "1900-1-1", it is treated as unset and
			// replaced with today's date, so the box always shows a usable default.
			txtFinishDate.Text = loProcessEntry.dtFinishTime.ToShortDateString();
			if(txtFinishDate.Text=="1900-1-1")
				txtFinishDate.Text = DateTime.Now.ToShortDateString();
			// For a finished step, the stored finish date is shown unchanged and the Add button
			// gets a different image.
			if(loProcessEntry.nCompleteStatus ==(int)CALDETEC.Common.Data.nInputStatus.INPUT_FINISH)
			{
				txtFinishDate.Text = loProcessEntry.dtFinishTime.ToShortDateString();
				ImgBtnAdd.ImageUrl = "../Images/finan-25.gif";
			}
			

			

			//小流程信息
			CALDETEC.DataAccess.GuarantyDB loGuarantyDB = new CALDETEC.DataAccess.GuarantyDB();
			// Looks up guaranty rows by house id, and only the first returned row is used. When
			// the lookup returns null, txtID keeps its markup value and the fields stay empty.
			CALDETEC.Common.Data.GuarantyDetail[] loGuarantyDetails = loGuarantyDB.GetGuarantyInfo("*","nHouseID","= "+txtHouseID.Text);

			if(loGuarantyDetails!=null)
			{
				txtID.Text = loGuarantyDetails[0].nID.ToString();
				txtContractID.Text = loGuarantyDetails[0].nContractID.ToString();
				txtHypothecLocation.Text = loGuarantyDetails[0].sHypothecLocation;
				txtHypothecMan.Text = loGuarantyDetails[0].sHypothecMan;
				txtHypothecManLocation.Text = loGuarantyDetails[0].sHypothecManLocation;
				txtHypothecUser.Text = loGuarantyDetails[0].sHypothecUser;
				txtHypothecUserIDCard.Text = loGuarantyDetails[0].sHypothecUserIDCard;
				txtHypothecUserTelephone.Text = loGuarantyDetails[0].sHypothecUserTelephone;
				txtIDCard.Text = loGuarantyDetails[0].sIDCard;
				txtLocation.Text = loGuarantyDetails[0].sLocation;
				txtRemark.Text = loGuarantyDetails[0].sRemark;
				txtTelephone.Text = loGuarantyDetails[0].sTelephone;
				// Reselects the user stored on the guaranty, overriding the session-user default
				// chosen in ddlSaleActorBind.
				this.ddlSelected(ddlSaleActor,loGuarantyDetails[0].nUserID.ToString());


				txtGuarantyRecordDate.Text = loGuarantyDetails[0].dtGuarantyRecordDate.ToShortDateString();
				txtGuarantyScount.Text=loGuarantyDetails[0].sGuarantyScount;
				txtPresellContractToBankDate.Text=loGuarantyDetails[0].dtPresellContractToBankDate.ToShortDateString();
				txtPresellContractToBarDate.Text=loGuarantyDetails[0].dtPresellContractToBarDate.ToShortDateString();
				txtDiliverToBank.Text=loGuarantyDetails[0].dtDeliverToBankDate.ToShortDateString();
			}
		}
		/// <summary>
		/// Selects the first item whose value equals ID. An empty ID, or no match, leaves the
		/// current selection as it is.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			if(ID != "")
			{
			int selected;
			for(selected=0;selected<ddlObject.Items.Count;selected++)
			{
				if(ID == ddlObject.Items[selected].Value.ToString())
				{
					// Clearing the selection first keeps a single item selected; a DropDownList
					// that ends up with two selected items fails when rendered.
					ddlObject.SelectedIndex = -1;
					ddlObject.Items[selected].Selected=true;
					break;
				}

			}
			}
		}


		#region　绑定按揭员下拉框数据









		/// <summary>
		/// Fills ddlSaleActor with users of the given project whose system role is SALE_MANAGER,
		/// using nUserID as the value and sUserName as the text. It then preselects the current
		/// session user and records the final choice in Session["SelectOperatorID"]. It always
		/// returns SUCCESS.
		/// </summary>
		private int ddlSaleActorBind(int nProjectID)
		{
			string[] lsSelFieldLst =  new string[2];
			string[] lsQryFieldLst =  new string[2];
			string[] lsQryVlueLst = new string[2];
			lsSelFieldLst[0] = "nUserID";
			lsSelFieldLst[1] = "sUserName";
			lsQryFieldLst[0] = "nProjectID";
			lsQryFieldLst[1] = "nSystemRole";
			// Each query value carries its own operator; for example, project 7 becomes "=7".
			lsQryVlueLst[0] = "="+nProjectID.ToString();
			lsQryVlueLst[1] = "="+(int)CALDETEC.Common.Data.nRole.SALE_MANAGER;
			CALDETEC.DataAccess.Role2UserDB loRole2UserDB = new CALDETEC.DataAccess.Role2UserDB();
			CALDETEC.Common.Data.UserAndRoleDetail[] loUserRole = loRole2UserDB.rGetUserRole(lsSelFieldLst,lsQryFieldLst,lsQryVlueLst);

			DataTable loUserDataTbl = new DataTable();
			if(loUserRole!=null && loUserRole.Length>0)
			{
				loUserDataTbl = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(loUserRole,typeof(CALDETEC.Common.Data.UserAndRoleDetail));
				ddlSaleActor.DataSource = loUserDataTbl;
				ddlSaleActor.DataBind();
			}	
			string lsUserID = "-1";
			// Both session entries are read with ToString, so they must be present.
			int nRole = int.Parse(Session["nSystemRole"].ToString());
			lsUserID = Session["nUserID"].ToString();
			if(loUserRole!= null)	
			{
				//选择
				for(int i=0;i<ddlSaleActor.Items.Count;i++)
				{
					if(ddlSaleActor.Items[i].Value.ToString()==lsUserID)
					{
						ddlSaleActor.SelectedIndex = -1;
						ddlSaleActor.SelectedIndex = i;
						break;
					}
				}
			}
			// A sales manager cannot change the choice, so the list stays fixed on their own entry
			// whenever users were found.
			if(nRole == (int)CALDETEC.Common.Data.nRole.SALE_MANAGER && loUserRole!=null)
				ddlSaleActor.Enabled = false;

			// With no user list, a single "=所有=" item is added at index 0 with the session user's
			// id as its value, and it is selected if nothing else is.
			if ( loUserRole == null )
			{
				ddlSaleActor.Items.Insert(0,new ListItem("=所有=",lsUserID));
				if(ddlSaleActor.SelectedIndex == -1)
					ddlSaleActor.SelectedIndex =0;
			}
			Session["SelectOperatorID"] = this.ddlSaleActor.SelectedItem.Value.ToString();

			return (int)CALDETEC.Common.Data.enmResult.SUCCESS;
		}



		#endregion

		#region　按钮点击事件
		/// <summary>
		/// Saves the guaranty and completes the process step. The process entry is marked
		/// INPUT_FINISH with the date in txtFinishDate before the guaranty row is written. A first
		/// insert also updates the house status for the contract linked to that process entry.
		/// </summary>
		private void ImgBtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CheckData cd = new CheckData();
			nUserID = nGetUserID();
			
			//操作员
			CALDETEC.Common.Data.OperatorDetail loOperator = new CALDETEC.Common.Data.OperatorDetail();
			loOperator.dtOperatorDate = System.DateTime.Today;
			loOperator.nCompanyID = nGetCompanyID();
			loOperator.nOperatorID = nUserID;
			loOperator.nProjectID = nGetProjectID();

			//小流程
			try{
				// The record is rebuilt from the form controls on every click. Numeric ids are
				// parsed here, and any parse failure falls into the outer catch.
				CALDETEC.Common.Data.GuarantyDetail loGuaranty = new CALDETEC.Common.Data.GuarantyDetail();
				loGuaranty.nContractID = int.Parse(txtContractID.Text);
				loGuaranty.nHouseID = int.Parse(txtHouseID.Text);
				loGuaranty.nProjectID = nGetProjectID();
				loGuaranty.sHypothecLocation = txtHypothecLocation.Text;
				loGuaranty.sHypothecMan = txtHypothecMan.Text;
				loGuaranty.sHypothecManLocation = txtHypothecManLocation.Text;
				loGuaranty.sHypothecUser = txtHypothecUser.Text;
				loGuaranty.sHypothecUserIDCard = txtHypothecUserIDCard.Text;
				loGuaranty.sHypothecUserTelephone = txtHypothecUserTelephone.Text;
				loGuaranty.sIDCard = txtIDCard.Text;
				loGuaranty.sLocation = txtLocation.Text;
				loGuaranty.sRemark = txtRemark.Text;
				loGuaranty.sTelephone = txtTelephone.Text;
				loGuaranty.nID = int.Parse(txtID.Text);
				loGuaranty.sGuarantyScount=txtGuarantyScount.Text;
				// If the drop-down has no selected item or a non-numeric value, this inner catch
				// swallows the error and nUserID and sUserName keep their defaults, so the save
				// still goes ahead.
				try
				{
					//添加
					loGuaranty.nUserID = int.Parse(ddlSaleActor.SelectedItem.Value);
					loGuaranty.sUserName = ddlSaleActor.SelectedItem.Text;
				}
				catch(Exception ex)
				{ex.ToString();}
                cd = new CheckData();
				// Each date is assigned only when CheckData accepts the text; otherwise the field
				// keeps its default value.
				if (cd.IfStrtoDateTime(txtGuarantyRecordDate.Text))
					loGuaranty.dtGuarantyRecordDate=DateTime.Parse(this.txtGuarantyRecordDate.Text);
				if (cd.IfStrtoDateTime(txtPresellContractToBankDate.Text))
				    loGuaranty.dtPresellContractToBankDate=DateTime.Parse(this.txtPresellContractToBankDate.Text);
				if (cd.IfStrtoDateTime(txtPresellContractToBarDate.Text))
					loGuaranty.dtPresellContractToBarDate=DateTime.Parse(this.txtPresellContractToBarDate.Text);
				if (cd.IfStrtoDateTime(txtDiliverToBank.Text))
					loGuaranty.dtDeliverToBankDate=DateTime.Parse(this.txtDiliverToBank.Text);
				if(cd.IfStrtoDateTime(txtFinishDate.Text))
				loGuaranty.dtFinishDate = DateTime.Parse(txtFinishDate.Text);
				//
				// 修改工作流程进度    表T_ProcessEntry
				//
				//查看此工作流程对应的合同ID
				CALDETEC.DataAccess.ProcessDB loProcess = new CALDETEC.DataAccess.ProcessDB();
				CALDETEC.Common.Data.ProcessEntryDetail loProcessDetail = loProcess.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
				int nContractID = loProcessDetail.nContractID;
				int n = 0;
				//修改状态为已完成
				loProcessDetail.dtFinishTime = DateTime.Parse(txtFinishDate.Text);
				loProcessDetail.nCompleteStatus = (int)CALDETEC.Common.Data.nInputStatus.INPUT_FINISH;
				n = new CALDETEC.BusinessRules.ProcessMng().nUpdateSalesProcess(loProcessDetail,loOperator);
				//当小流程进度信息为空的时候，回插入新信息。否则更新
                    
					if(int.Parse(txtID.Text)==0)
					{
						n = new CALDETEC.DataAccess.GuarantyDB().nInsertGuaranty(loGuaranty);
						n = new CALDETEC.DataAccess.HousesDB().nModifyStatusByContract(nContractID);
					}
					else
						n = new CALDETEC.DataAccess.GuarantyDB().nUpdateGuaranty(loGuaranty);
		
			}
			catch(Exception ex)
			{
				// Any failure above is logged at level 3 and reported with an alert script. The
				// method then returns before the fee-list update, the unlock and the redirect, so
				// the user stays on the form.
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"售楼指引 （抵押登记）","add()",ex.Message);
				Page.RegisterStartupScript("SaveError","<script>alert('保存失败！');</script>");
				return;
			}
            
	    

			//更新代收费清单
			try
			{
				// The per-user XML path is built from the user id, for example user 15 maps to
				// "../15.xml". A failure here is logged at level 1 only and does not stop the
				// unlock and redirect.
				string lsUserXml = Server.MapPath("../"+nGetUserID()+".xml");
				CALDETEC.BusinessRules.FundTypesMng fundtypes_mng = new CALDETEC.BusinessRules.FundTypesMng();
				fundtypes_mng.nUpdateAgencyPaymentList(nGetUserID(),int.Parse(txtContractID.Text),lsUserXml,nGetProjectID());
			}
			catch(Exception ex)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"更改代收费清单:界面层","BtnAdd_Click",ex.Message);
			}
			CALDETEC.Common.Data.ProductLockDetail loProductLock = new CALDETEC.Common.Data.ProductLockDetail();
			// Unlocking uses the same product id, product type 1 and reason as the lock in
			// PageInit, with status NOTSALE.
			loProductLock.nLockStatus = (int)CALDETEC.Common.Data.nLockProductStatus.NOTSALE;
			loProductLock.nLockUserID = nUserID;
			loProductLock.nProductID = int.Parse(txtHouseID.Text);
			loProductLock.nProductType = 1;
			loProductLock.sLockReason = "抵押登记";
			CALDETEC.BusinessRules.ProcessMng loProcessBR = new CALDETEC.BusinessRules.ProcessMng();
			int n1 = loProcessBR.nUnLockProduct(loProductLock);
			
			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+txtHouseID.Text);			
		}

		/// <summary>
		/// Leaves without saving, releasing the lock taken in PageInit. txtHouseID still holds the
		/// house id from view state.
		/// </summary>
		private void ImgBtnClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			nUserID = nGetUserID();
			CALDETEC.Common.Data.ProductLockDetail loProductLock = new CALDETEC.Common.Data.ProductLockDetail();
			loProductLock.nLockStatus = (int)CALDETEC.Common.Data.nLockProductStatus.NOTSALE;
			loProductLock.nLockUserID = nUserID;
			loProductLock.nProductID = int.Parse(txtHouseID.Text);
			loProductLock.nProductType = 1;
			loProductLock.sLockReason = "抵押登记";
			CALDETEC.BusinessRules.ProcessMng loProcessBR = new CALDETEC.BusinessRules.ProcessMng();
			int n = loProcessBR.nUnLockProduct(loProductLock);
			
			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+txtHouseID.Text);
		}

		/// <summary>
		/// Saves the guaranty fields only. Unlike ImgBtnAdd, it leaves the process entry, its
		/// finish date and the house status unchanged, then updates the fee list, unlocks and
		/// redirects the same way.
		/// </summary>
		private void ibtnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//更新记录
			nUserID = nGetUserID();
			//操作员
			CALDETEC.Common.Data.OperatorDetail loOperator = new CALDETEC.Common.Data.OperatorDetail();
			loOperator.dtOperatorDate = System.DateTime.Today;
			loOperator.nCompanyID = nGetCompanyID();
			loOperator.nOperatorID = nUserID;
			loOperator.nProjectID = nGetProjectID();

			//小流程
			try
			{
				CALDETEC.Common.Data.GuarantyDetail loGuaranty = new CALDETEC.Common.Data.GuarantyDetail();
				loGuaranty.nContractID = int.Parse(txtContractID.Text);
				loGuaranty.nHouseID = int.Parse(txtHouseID.Text);
				loGuaranty.nProjectID = nGetProjectID();
				loGuaranty.sHypothecLocation = txtHypothecLocation.Text;
				loGuaranty.sHypothecMan = txtHypothecMan.Text;
				loGuaranty.sHypothecManLocation = txtHypothecManLocation.Text;
				loGuaranty.sHypothecUser = txtHypothecUser.Text;
				loGuaranty.sHypothecUserIDCard = txtHypothecUserIDCard.Text;
				loGuaranty.sHypothecUserTelephone = txtHypothecUserTelephone.Text;
				loGuaranty.sIDCard = txtIDCard.Text;
				loGuaranty.sLocation = txtLocation.Text;
				loGuaranty.sRemark = txtRemark.Text;
				loGuaranty.sTelephone = txtTelephone.Text;
				loGuaranty.nID = int.Parse(txtID.Text);
				loGuaranty.sGuarantyScount=txtGuarantyScount.Text;
				try
				{
					//添加
					loGuaranty.nUserID = int.Parse(ddlSaleActor.SelectedItem.Value);
					loGuaranty.sUserName = ddlSaleActor.SelectedItem.Text;
				}
				catch(Exception ex)
				{ex.ToString();}
                CheckData cd = new CheckData();
				if (cd.IfStrtoDateTime(txtGuarantyRecordDate.Text))
					loGuaranty.dtGuarantyRecordDate=DateTime.Parse(this.txtGuarantyRecordDate.Text);
				if (cd.IfStrtoDateTime(txtPresellContractToBankDate.Text))
					loGuaranty.dtPresellContractToBankDate=DateTime.Parse(this.txtPresellContractToBankDate.Text);
				if (cd.IfStrtoDateTime(txtPresellContractToBarDate.Text))
					loGuaranty.dtPresellContractToBarDate=DateTime.Parse(this.txtPresellContractToBarDate.Text);
				if (cd.IfStrtoDateTime(txtDiliverToBank.Text))
					loGuaranty.dtDeliverToBankDate=DateTime.Parse(this.txtDiliverToBank.Text);
				//当小流程进度信息为空的时候，回插入新信息。否则更新

				int n=0;
				// The same insert-or-update rule as in ImgBtnAdd applies: txtID equal to 0 inserts
				// a new row, and any other value updates that row.
				if(int.Parse(txtID.Text)==0)
					n = new CALDETEC.DataAccess.GuarantyDB().nInsertGuaranty(loGuaranty);
				else
					n = new CALDETEC.DataAccess.GuarantyDB().nUpdateGuaranty(loGuaranty);
		
			}
			catch(Exception ex)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"售楼指引 （抵押登记）","add()",ex.Message);
				Page.RegisterStartupScript("SaveError","<script>alert('保存失败！');</script>");
				return;
			}
	    

			//更新代收费清单
			try
			{
				string lsUserXml = Server.MapPath("../"+nGetUserID()+".xml");
				CALDETEC.BusinessRules.FundTypesMng fundtypes_mng = new CALDETEC.BusinessRules.FundTypesMng();
				fundtypes_mng.nUpdateAgencyPaymentList(nGetUserID(),int.Parse(txtContractID.Text),lsUserXml,nGetProjectID());
			}
			catch(Exception ex)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"更改代收费清单:界面层","BtnAdd_Click",ex.Message);
			}

			// The user id is read again because the lock owner has to match the user releasing it;
			// the field value from earlier in this request would also serve.
			nUserID = nGetUserID();
			CALDETEC.Common.Data.ProductLockDetail loProductLock = new CALDETEC.Common.Data.ProductLockDetail();
			loProductLock.nLockStatus = (int)CALDETEC.Common.Data.nLockProductStatus.NOTSALE;
			loProductLock.nLockUserID = nUserID;
			loProductLock.nProductID = int.Parse(txtHouseID.Text);
			loProductLock.nProductType = 1;
			loProductLock.sLockReason = "抵押登记";
			CALDETEC.BusinessRules.ProcessMng loProcessBR = new CALDETEC.BusinessRules.ProcessMng();
			int n1 = loProcessBR.nUnLockProduct(loProductLock);
			
			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+txtHouseID.Text);			
		}
		#endregion

	
	}
}
