/*
 * Shows and edits one customer's contact details (address, postal number, phones, fax, e-mail,
 * mobile) inside a panel driven by the shared button bar. On the first load only,
 * GetAndSetParameter puts the company, project and customer IDs into hidden boxes and either loads
 * and locks the panel or hides it. Postbacks then rely on those boxes keeping the values set here.
 * Update unlocks the boxes; Save writes them back through CustomerMng after recording a history
 * entry and then redirects; Cancel reloads from the database and relocks. The button bar is cast
 * to UCButtonList everywhere, to reach its buttons and mode methods such as ibtListUpdate and
 * ibtListSaveAndCancel.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace CALDETEC.Web.CustomerInfo
{
	/// <summary>
	/// CustomerConnection 的摘要说明。
	/// </summary>
	public class CustomerConnection : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Label lblPostalNo;
		protected System.Web.UI.WebControls.TextBox txtsPostalNo;
		protected System.Web.UI.WebControls.Label lblAddress;
		protected System.Web.UI.WebControls.TextBox txtsAddress;
		protected System.Web.UI.WebControls.Label lblEmail;
		protected System.Web.UI.WebControls.TextBox txtsEmail;
		protected System.Web.UI.WebControls.Label lblTelephone;
		protected System.Web.UI.WebControls.TextBox txtsTelephone;
		protected System.Web.UI.WebControls.Label lblFax;
		protected System.Web.UI.WebControls.TextBox txtsFax;
		protected System.Web.UI.WebControls.Label lblMobile;
		protected System.Web.UI.WebControls.TextBox txtsMobile;
		/// <summary>
		/// Set to AddNew or Modify by the Insert and Update handlers; the save path in this class
		/// does not read it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		protected System.Web.UI.WebControls.TextBox txtnCustomerID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.Label lblFamilyTelephone;
		protected System.Web.UI.WebControls.Label lblFirstTelephone;
		protected System.Web.UI.WebControls.TextBox txtsFirstTelephone;
		protected System.Web.UI.WebControls.TextBox txtsFamilyTelephone;
		protected System.Web.UI.WebControls.Panel pnlConnection;
		protected System.Web.UI.UserControl myUCButtonList;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				// Runs only on the first request; on postbacks the ID boxes keep the values set
				// here, and the handlers parse them back.
				GetAndSetParameter();
				(myUCButtonList as CALDETEC.Web.Include.UCButtonList).ChangeImgUrl();
			}	
			

		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);

			CALDETEC_PageInit(this);

			(myUCButtonList as CALDETEC.Web.Include.UCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(ibtInsert_Click);
			(myUCButtonList as CALDETEC.Web.Include.UCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(ibtSave_Click);
			(myUCButtonList as CALDETEC.Web.Include.UCButtonList).ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(ibtDelete_Click);
			(myUCButtonList as CALDETEC.Web.Include.UCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(ibtCancel_Click);
			(myUCButtonList as CALDETEC.Web.Include.UCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(ibtUpdate_Click);
			// Checked on every request, postbacks included: a value of 1 hides the button bar, and
			// any value present must parse as an integer.
			if (Request.Params["nbtlVisible"] !=null && Request.Params["nbtlVisible"].Trim()!="" && int.Parse (Request.Params["nbtlVisible"]) ==1)
				(myUCButtonList as CALDETEC.Web.Include.UCButtonList).Visible = false;

		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		//获取并且设置参数
		private void GetAndSetParameter()
		{
			int nCompanyID,nProjectID;

			// Only a missing parameter falls back to the session; a parameter that is present must
			// hold integer text for int.Parse.
			if (Request.Params["nCompanyID"] != null)
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID = int.Parse(Session["nCompanyID"].ToString());

			txtnCompanyID.Text = nCompanyID.ToString();
			
			if (Request.Params["nProjectID"] != null)
				nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			else
				nProjectID = int.Parse(Session["nProjectID"].ToString());

			txtnProjectID.Text = nProjectID.ToString();

			
			int nCustomerID;
			if (Request.Params["nCustomerID"]!=null)
				nCustomerID = int.Parse(Request.Params["nCustomerID"].ToString());
			else
				nCustomerID = 0;

			txtnCustomerID.Text = nCustomerID.ToString();
		
			//隐藏按钮两行信息
			if (Request.Params["nbtlVisible"] !=null && Request.Params["nbtlVisible"].Trim()!="")
			{
				// A value of 1 also sets Div1's height to 120; any non-empty value hides the
				// button bar.
				if (int.Parse (Request.Params["nbtlVisible"]) ==1)
					Div1.Style.Add("height", "120");
				(myUCButtonList as CALDETEC.Web.Include.UCButtonList).Visible = false;
			}

            // A positive ID loads and locks the panel; 0, the default when nCustomerID is absent,
            // hides both the panel and the button bar.
            if (nCustomerID > 0)
			{
				DataRefresh();
				LockmyUC();//锁定
			}
			else
				HidedTable();		
		}


       ///客户联络数据显示
		public void DataRefresh()
		{
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(
				3,"客户信息（客户联络页面层）",
				"DataRefresh()显示所选数据",
				"***********************************************Start");
			//设置UCButtonList
			(myUCButtonList as CALDETEC.Web.Include.UCButtonList).ibtListUpdate();
			
			int nCustomerID = int.Parse(txtnCustomerID.Text);
			int nCompanyID = int.Parse(txtnCompanyID.Text);

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(
				3,"客户信息（客户联络页面层）",
				"DataRefresh()",
				"nCustomerID=" + nCustomerID.ToString());
			// A null customer hides the panel and the bar instead of filling the boxes; unlike the
			// company page, exceptions from GetCustomersInfo are not caught here.
			CALDETEC.Common.Data.CustomersDetail customerInfo = 
				new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(nCustomerID);
			
			if(customerInfo == null)
				HidedTable();
			else
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(
					3,"客户信息（客户联络页面层）",
					"GetCustomerExtendsInfo (nCustomerID)显示所选数据返回值1",
					customerInfo,typeof(CALDETEC.Common.Data.CustomersDetail));

				this.txtsPostalNo.Text = customerInfo.sPostalNo;
				this.txtsAddress.Text = customerInfo.sAddress;
				this.txtsEmail.Text = customerInfo.sEmail;
				this.txtsTelephone.Text = customerInfo.sTelephone;
				this.txtsFamilyTelephone.Text = customerInfo.sFamilyTelephone;
				this.txtsFirstTelephone.Text = customerInfo.sFirstTelephone;
				this.txtsFax.Text = customerInfo.sFax;
				this.txtsPostalNo.Text = customerInfo.sPostalNo;
			
				// The mobile number comes from the separate extends record; when that record is
				// null, the mobile box keeps whatever text it already had.
				CALDETEC.Common.Data.CustomerExtendsDetail customerExtendsInfo = 
					new CALDETEC.DataAccess.CustomerExtendsDB().GetCustomerExtendsInfo(nCustomerID);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(
					3,"客户信息（客户联络页面层）",
					"GetCustomerExtendsInfo (nCustomerID)显示所选数据返回值2",
					customerExtendsInfo , typeof(CALDETEC.Common.Data.CustomerExtendsDetail));
				if (customerExtendsInfo !=null )
				this.txtsMobile.Text = customerExtendsInfo.sMobile;
				
				
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(
					3,"客户信息（客户联络页面层）",
					"DataRefresh()显示所选数据",
					"***********************************************End");
			}
		}

		/// 		
		/// 清空列表
		/// 
		public void NewRecord()
		{
			// Clears every contact box when a new entry is started; the ID boxes and the save
			// status are left untouched.
			this.txtsPostalNo.Text="";
			this.txtsAddress.Text="";
			this.txtsEmail.Text="";
			this.txtsTelephone.Text="";
			this.txtsFax.Text="";
			this.txtsMobile.Text="";
			this.txtsFamilyTelephone.Text = "";
			this.txtsFirstTelephone.Text="";
			this.txtsPostalNo.Text="";
		}

        ///点击新增按钮
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Marks the form as a new entry, then enables and empties the boxes; nothing is
			// written until Save.
			txtSaveStatus.Text = "AddNew";
			unLockmyUC();//解锁数据域
			NewRecord();//新建窗口

		}

		///
		///当在新建/修改 窗口中点击保存后执行
		///
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ButtonSave();
		}

		///删除按钮
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Delete();
		}

		///
		///点击修改按钮
		///
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Enables the boxes for editing and switches the bar to its save-and-cancel buttons
			// through ibtListSaveAndCancel.
			unLockmyUC();//解锁数据域
			txtSaveStatus.Text = "Modify";
			(myUCButtonList as CALDETEC.Web.Include.UCButtonList).ibtListSaveAndCancel();
		}

		/// <summary>
		///点击取消按钮时执行
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Discards edits by reading the stored record again, then disables the boxes and
			// returns the bar to its ibtListUpdate state.
			DataRefresh();
			LockmyUC();
			(myUCButtonList as CALDETEC.Web.Include.UCButtonList).ibtListUpdate();
		} 

		///锁定用户自定义界面控件
		public void LockmyUC()
		{
			// Visits only direct children of pnlConnection whose runtime type name is exactly
			// TextBox; unLockmyUC below walks the same set to enable them again.
			foreach (Control ctlTemp in pnlConnection.Controls)
			{
				if (ctlTemp.GetType().Name == "TextBox")
						((System.Web.UI.WebControls.TextBox) ctlTemp).Enabled = false;			
			}
		}		
        ///解锁用户自定义界面控件
        public void unLockmyUC()
        {
			foreach (Control ctlTemp in pnlConnection.Controls)
			{
				if (ctlTemp.GetType().Name == "TextBox")
						((System.Web.UI.WebControls.TextBox) ctlTemp).Enabled = true;			
			}

        }				

		///隐藏用户自定义表格
		public void HidedTable()
		{
			// Hides the button bar as well as the panel, so no action is offered when there is no
			// customer.
			pnlConnection.Visible = false;
			(myUCButtonList as CALDETEC.Web.Include.UCButtonList).Visible = false;
		}
		///选择保存新建或修改之后的处理
		public void ButtonSave()
		{
			// Always calls Update, whatever txtSaveStatus holds.
			Update();
		}
		/*************** 插入资料 **************/
		///
		///插入客户用户信息
		///
		private void Insert()
		{
		}
		/******************** 更新资料 ***************/
		///
		///数据更新
		///
		private void Update()
		{
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(
				3,"客户信息（客户联络页面层）",
				"Update()更新客户联络数据",
				"***********************************************Start");
			int nCustomerID = int.Parse(txtnCustomerID.Text);
			int nCompanyID = int.Parse(txtnCompanyID.Text);
			int nProjectID = int.Parse(txtnProjectID.Text);

			// The stored record is read first so that fields not on this page keep their saved
			// values, and only the contact fields are overwritten from the boxes; a null record
			// skips saving entirely.
			CALDETEC.Common.Data.CustomersDetail CustomersInfo = 
				new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(nCustomerID);
			
			if(CustomersInfo != null)
			{
				//保存客户详细资料
				CustomersInfo.sAddress = txtsAddress.Text;
				CustomersInfo.sEmail = txtsEmail.Text;
				CustomersInfo.sTelephone = txtsTelephone.Text;
				CustomersInfo.sFax = txtsFax.Text;
				CustomersInfo.sFirstTelephone = txtsFirstTelephone.Text;
				CustomersInfo.sFamilyTelephone = txtsFamilyTelephone.Text;
				CustomersInfo.sMobile = txtsMobile.Text;
				CustomersInfo.sPostalNo = txtsPostalNo.Text;
				CustomersInfo.sMobile = txtsMobile.Text;

				//保存操作员资料
				CALDETEC.Common.Data.OperatorDetail operatorInfo = new CALDETEC.Common.Data.OperatorDetail();	
				// The operator record takes company, project, user ID and operator code from the
				// session, not from the page's ID boxes.
				operatorInfo.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
				operatorInfo.nOperatorID = int.Parse(Session["nUserID"].ToString());
				operatorInfo.nProjectID =  int.Parse(Session["nProjectID"].ToString());
				operatorInfo.sOperatorCode = Session["sOperatorCode"].ToString();
				operatorInfo.dtOperatorDate = System.DateTime.Now.Date;

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(
					3,"客户信息（客户联络页面层）",
					"Update()更新客户数据入口参数1：",
					CustomersInfo,typeof(CALDETEC.Common.Data.CustomersDetail));
				int nRet;
				try
				{
					// The history entry is written before the update inside the same try, so if
					// writing it throws, the update is skipped and nRet becomes -31602.
					new CALDETEC.BusinessRules.CustomerMng().nInsertCustomerHistory(
						CustomersInfo,
						int.Parse(Session["nUserID"].ToString()));
					nRet = new CALDETEC.BusinessRules.CustomerMng().nUpdateCustomer(CustomersInfo,operatorInfo);
				}
				catch
				{
					nRet = -31602;
				}
				
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(
					3,"客户信息（客户联络页面层）",
					"Update()更新客户联络数据f返回参数1：",
					nRet.ToString());
				if(nRet == 0)
				{
					// The inner parameters use || instead of & so that the CustomerInfo.aspx
					// address travels as one ReturnUrl value; here nReturnStatus is 3.
					string sReturnUrl = "../Include/WaitAndRedirect.aspx?ReturnUrl=../CustomerInfo/CustomerInfo.aspx?nCompanyID=" 
						+ nCompanyID.ToString() + "||nProjectID=" 
						+ nProjectID.ToString() + "||nCustomerID=" 
						+ nCustomerID.ToString() + "||nReturnStatus=3";
					
					//记录模板ID
					if (Request.Params["nTemplateID"]!=null && Request.Params["nTemplateID"].ToString()!="")
						sReturnUrl = sReturnUrl + "||nTemplateID=" + Request.Params["nTemplateID"].ToString();
					
					// Response.Redirect with one argument ends the request, so after a successful
					// save the ibtListUpdate call and the closing log below do not run.
					Response.Redirect(sReturnUrl);
				}
				else
				{					
					try
					{
						// Looks up the description for nRet and shows it in an alert; any
						// exception, including one caused by a null lookup result, falls through
						// to the fixed alert in the catch.
						CALDETEC.Common.Data.ErrorInformationsDetail error = 
							new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nRet);

						string  s="<script language= javascript>alert('操作数据库错误：" 
									+  error.sErrorDescription +  "');</script>";
						Response.Write(s);
					}
					catch
					{
						string s = "<script language= javascript>alert('调用GetErrorInformationsInfo()更新信息错误!');</script>";
						Response.Write(s);
					}
				}
			}
			//设置UCButtonList
			(myUCButtonList as CALDETEC.Web.Include.UCButtonList).ibtListUpdate();
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(
				3,"客户信息（客户联络页面层）",
				"Update()更新客户联络数据",
				"***********************************************End");
		}
		///删除客户
		public void Delete()
		{			
		}		
	}
}
