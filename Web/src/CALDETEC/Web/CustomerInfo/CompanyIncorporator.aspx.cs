/*
 * Shows and edits the incorporator fields of one customer record. On first load, company, project
 * and customer IDs come from the query string or session into text boxes that later handlers
 * parse. A customer ID above 0 loads the record and locks the panel; otherwise the panel is
 * hidden. The user-control buttons move through update mode, where the fields are unlocked and
 * save and cancel are shown. Save rereads the record, overwrites only the incorporator fields,
 * writes a history entry and then the update, and either redirects or alerts the error text.
 */
namespace CALDETEC.Web.CustomerInfo
{
	using System;
	using CALDETEC.Web;
	/// <summary>
	/// CompanyIncorporator 的摘要说明。
	/// </summary>
	public class CompanyIncorporator : PageBase
	{
		#region 页面控件声明
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnCustomerID;
		/// <summary>
		/// ibtUpdate_Click sets this to "Modify".
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		/// <summary>
		/// LockmyUC and unLockmyUC change only the direct child controls of this panel.
		/// </summary>
		protected System.Web.UI.WebControls.Panel pnlConnection;//数据
		protected System.Web.UI.WebControls.TextBox txtIncorporator;
		protected System.Web.UI.WebControls.DropDownList ddlIncorporatorNational;
		protected System.Web.UI.WebControls.RadioButtonList rblIncorporatorSex;
		protected System.Web.UI.WebControls.DropDownList ddlIncorporatorCertificationName;
		protected System.Web.UI.WebControls.TextBox txtIncorporatorCertificationNo;
		protected System.Web.UI.WebControls.TextBox txtIncorporatorTel;
		
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.UserControl myUCButtonList;
		protected System.Web.UI.WebControls.TextBox txtBirthday;
		#endregion
		/// <summary>
		/// Carries the SetValue calls built in DataRefresh, naming each drop-down list with its
		/// stored ID.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtScript;
		
		#region 系统生成内容
		private void Page_Load(object sender, System.EventArgs e)
		{	
			// Postbacks keep their values from view state; only the first request reads parameters
			// and loads data.
			if (!this.Page.IsPostBack)				
			{
				//1.0获得传入参数并赋值
				GetAndSetParameter();
				//2.0更改控件图片
				((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ChangeImgUrl();
			}
			
		}
		#endregion

		#region 页面控件初始化
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// The save, cancel and update buttons belong to the user control, so their handlers
			// are attached here rather than in InitializeComponent.
			this.CALDETEC_PageInit(this);	//页面初始化
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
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

		#region 自定义函数
		//2.GetAndSetParameter()获得传入参数并赋值
		private void GetAndSetParameter()
		{
			
			//1.1获得公司编号CompanyID
			int iCompanyID;
			// A query value wins over the session; if neither is present, ToString on the null
			// session entry throws.
			if (Request.Params["nCompanyID"]!=null) iCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else iCompanyID = int.Parse(Session["nCompanyID"].ToString());
			txtnCompanyID.Text = iCompanyID.ToString();
			//1.2获得项目编号ProjectID
			int iProjectID;
			if (Request.Params["nProjectID"]!=null) iProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			else iProjectID = int.Parse(Session["nProjectID"].ToString());
			
			txtnProjectID.Text = iProjectID.ToString();
			//1.3获得客户编号CustomerID
			int iCustomerID;
			// No nCustomerID gives 0, which later hides the panel instead of loading data.
			if (Request.Params["nCustomerID"]!=null) iCustomerID = int.Parse(Request.Params["nCustomerID"].ToString());
			else iCustomerID = 0;
			txtnCustomerID.Text = iCustomerID.ToString();
			// Any non-blank nbtlVisible hides the button list, and the value 1 also sets Div1's
			// height to 120; a non-numeric value throws at int.Parse.
			if (Request.Params["nbtlVisible"] != null && Request.Params["nbtlVisible"].Trim()!="")
			{
				if (int.Parse(Request.Params["nbtlVisible"])==1) Div1.Style.Add("height","120");
				myUCButtonList.Visible = false;
			}
			// Only an existing customer is shown, read-only, until Update is pressed.
			if (iCustomerID > 0) 
			{
				this.DataRefresh();
				this.LockmyUC();
			}
			else this.HidedTable();
			
		}
		//3.DataRefresh()显示所选项目数据
		public void DataRefresh()
		{
			// Puts the button list into update mode, then loads the customer by nCustomerID;
			// nCompanyID is parsed but not used to load.
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户法人页面层）", "DataRefresh()显示所选数据", "***********************************************Start");			
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListUpdate();
			int nCustomerID = int.Parse(this.txtnCustomerID.Text);
			int nCompanyID = int.Parse(this.txtnCompanyID.Text);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户法人页面层）", "DataRefresh()", "nCustomerID=" + nCustomerID.ToString());	
			
			CALDETEC.DataAccess.CustomersDB myCustomersDB =  new CALDETEC.DataAccess.CustomersDB();	
			CALDETEC.Common.Data.CustomersDetail myCustomersDetail  = myCustomersDB.GetCustomersInfo(nCustomerID);
            // A missing record hides the panel and buttons.
            if (myCustomersDetail == null) { this.HidedTable(); return; }
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户法人页面层）", "GetCustomerExtendsInfo (nCustomerID)显示所选数据返回值1", myCustomersDetail, typeof(CALDETEC.Common.Data.CustomersDetail)); 
			//如果客户信息存在，则显示数据
			this.txtIncorporator.Text = myCustomersDetail.sIncorporator;
			this.txtIncorporatorCertificationNo.Text	 = myCustomersDetail.sIncorporatorCertificationNo;
			this.txtIncorporatorTel.Text = myCustomersDetail.sIncorporatorTel;
			// For example, national ID 5 produces
			// "SetValue(5,'ddlIncorporatorNational','CountryID');", and the certification call is
			// appended after it.
			this.txtScript.Text="SetValue(" +myCustomersDetail.nIncorporatorNationalID
				+",'ddlIncorporatorNational','CountryID');";
		
			this.txtScript.Text=this.txtScript.Text+"SetValue(" +myCustomersDetail.nIncorporatorCertificationID
				+",'ddlIncorporatorCertificationName','Certification');";
			// Any value not equal to the first item, including null, selects the second item.
			if (myCustomersDetail.sIncorporatorSex == this.rblIncorporatorSex.Items[0].Value) this.rblIncorporatorSex.SelectedIndex = 0; 
			else this.rblIncorporatorSex.SelectedIndex = 1;
			this.txtBirthday.Text = myCustomersDetail.dtIncorporatorBirthday.ToShortDateString();
			// ToShortDateString follows the current culture, so the date is blanked only when that
			// culture prints it as "1900-1-1".
			if(this.txtBirthday.Text.Trim() == "1900-1-1")this.txtBirthday.Text = "";
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户法人页面层）", "DataRefresh()显示所选数据", "***********************************************End");
		}

		#region  保存按钮事件
		//4.处理页面保存按钮事件
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ButtonSave();
		}
		#endregion
		
		#region  修改按钮事件
		//5.处理页面修改按钮事件
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Unlocks the panel and switches the buttons to save and cancel; the record itself is
			// not reloaded.
			this.unLockmyUC();
			this.txtSaveStatus.Text = "Modify";
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListSaveAndCancel();//保存、取消
		}
		#endregion
		
		#region  取消按钮事件
		//6.处理页面取消按钮事件
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Discards the edits by reloading from the database, then locks the fields again.
			this.DataRefresh();
			this.LockmyUC();
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListUpdate();//修改
		}
		#endregion

		
		#region  锁定TABLE
		//7.LockmyUC() Lock Table锁定列表
		public void LockmyUC()
		{
			//锁定
			foreach(System.Web.UI.Control myControl in this.pnlConnection.Controls)
			{
				// Matches the exact runtime type name, so a subclass of TextBox under another name
				// is not locked.
				if (myControl.GetType().Name == "TextBox")((System.Web.UI.WebControls.TextBox)myControl).Enabled = false;
				else if (myControl.GetType().Name == "RadioButtonList") ((System.Web.UI.WebControls.RadioButtonList)myControl).Enabled = false;
				else if (myControl.GetType().Name == "DropDownList") ((System.Web.UI.WebControls.DropDownList)myControl).Enabled = false;
			};
		}
		#endregion
		#region  解锁TABLE
		//8.unLockmyUC() unLock Table解锁列表
		public void unLockmyUC()
		{
			//解锁
			foreach(System.Web.UI.Control myControl in this.pnlConnection.Controls)
			{
				if (myControl.GetType().Name == "TextBox")((System.Web.UI.WebControls.TextBox)myControl).Enabled = true;
				else if (myControl.GetType().Name == "RadioButtonList") ((System.Web.UI.WebControls.RadioButtonList)myControl).Enabled = true;
				else if (myControl.GetType().Name == "DropDownList") ((System.Web.UI.WebControls.DropDownList)myControl).Enabled = true;

			};
		}
		#endregion
		#region  设置隐藏TABLE
		//9.HidedTable()			设置页面信息不可见
		public void HidedTable()
		{
			// Hides both the data panel and the button list, leaving no way to edit.
			this.pnlConnection.Visible = false;
			this.myUCButtonList.Visible = false;

		}
		#endregion

		//10.ButtonSave()保存客户法人数据
		public void ButtonSave()
		{

			// Saving is just the update; this page never inserts a customer.
			this.Update();
			

		}


		#region  保存客户信息
		private void Update()
		{
			// Starts from the stored record so that fields outside this page keep their saved
			// values; a null record skips saving and only resets the buttons.
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户法人页面层）", "Update()更新客户法人数据", "***********************************************Start");
			
			
			//2.0获得页面状态
			int nCustomerID = int.Parse(this.txtnCustomerID.Text);
			//3.0获得需更新的客户数据
			int nCompanyID = int.Parse(this.txtnCompanyID.Text);	
			int nProjectID = int.Parse(this.txtnProjectID.Text);	
			CALDETEC.DataAccess.CustomersDB myCustomersDB=new CALDETEC.DataAccess.CustomersDB();
			CALDETEC.Common.Data.CustomersDetail myCustomersDetail=myCustomersDB.GetCustomersInfo(nCustomerID);
            if (myCustomersDetail != null)
            {
                myCustomersDetail.sIncorporator = this.txtIncorporator.Text;
                myCustomersDetail.sIncorporatorCertificationNo = this.txtIncorporatorCertificationNo.Text;
                myCustomersDetail.sIncorporatorTel = this.txtIncorporatorTel.Text;
                // A birthday that fails IfStrtoDateTime leaves the stored date unchanged.
                if (new CALDETEC.Web.Toolkit.CheckData().IfStrtoDateTime(this.txtBirthday.Text))
                    myCustomersDetail.dtIncorporatorBirthday = System.DateTime.Parse(this.txtBirthday.Text);
                myCustomersDetail.sIncorporatorSex = this.rblIncorporatorSex.SelectedItem.Value;
                // Both drop-down values are read from the raw posted form by control name; a
                // missing or non-numeric value throws.
                myCustomersDetail.nIncorporatorNationalID = int.Parse(Request.Params["ddlIncorporatorNational"].ToString());
                myCustomersDetail.nIncorporatorCertificationID = int.Parse(Request.Params["ddlIncorporatorCertificationName"].ToString());

                // The operator is built from session values; any missing key throws on ToString.
                CALDETEC.Common.Data.OperatorDetail myOperatorDetail = new CALDETEC.Common.Data.OperatorDetail();
                myOperatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
                myOperatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
                myOperatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
                myOperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString();
                myOperatorDetail.dtOperatorDate = System.DateTime.Now.Date;

                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户法人页面层）", "Update()更新客户数据入口参数1：", myCustomersDetail, typeof(CALDETEC.Common.Data.CustomersDetail));
                int nCustomersDBStatus;
                try
                {
                    // The history entry is written before the update; an exception from either
                    // call sets the status to -31602, which takes the error path.
                    new CALDETEC.BusinessRules.CustomerMng().nInsertCustomerHistory(myCustomersDetail, int.Parse(Session["nUserID"].ToString()));
                    nCustomersDBStatus = new CALDETEC.BusinessRules.CustomerMng().nUpdateCustomer(myCustomersDetail, myOperatorDetail);
                }
                catch
                {
                    nCustomersDBStatus = -31602;
                }
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户法人页面层）", "Update()更新客户法人数据f返回参数1：", nCustomersDBStatus.ToString());

                // 0 means success. Inner parameters are joined with "||" rather than "&", so the
                // outer query string keeps them inside the single ReturnUrl value.
                if (nCustomersDBStatus == 0)
                {
                    string strRedirectUrl = "../Include/WaitAndRedirect.aspx?ReturnUrl=../CustomerInfo/CustomerInfo.aspx?nCompanyID=" + nCompanyID.ToString() + "||nProjectID=" + nProjectID.ToString() + "||nCustomerID=" + nCustomerID.ToString() + "||nReturnStatus=10";
                    // nTemplateID is passed on only when it is present and non-empty.
                    if (Request.Params["nTemplateID"] != null && Request.Params["nTemplateID"].ToString() != "")
                        strRedirectUrl = strRedirectUrl + "||nTemplateID=" + Request.Params["nTemplateID"].ToString();

                    Response.Redirect(strRedirectUrl);
                }
                else
                {
                    try
                    {
                        // If the lookup throws, or returns null so that reading sErrorDescription
                        // throws, the catch shows a generic alert instead.
                        CALDETEC.Common.Data.ErrorInformationsDetail myErrorInformationsDetail = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nCustomersDBStatus);
                        string strmes = "<script language= javascript>alert('操作数据库错误：" + myErrorInformationsDetail.sErrorDescription + "');</script>";
                        Response.Write(strmes);
                    }
                    catch
                    {
                        string strmes = "<script language= javascript>alert('调用GetErrorInformationsInfo()更新信息错误!');</script>";
                        Response.Write(strmes);
                    }
                }
            }
			((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListUpdate();
			// Whatever the outcome, the button list returns to update mode before this point,
			// though the panel stays as the last lock or unlock left it.
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户法人页面层）", "Update()更新客户法人数据", "***********************************************End");
		}
		#endregion
		#endregion

	}
}
