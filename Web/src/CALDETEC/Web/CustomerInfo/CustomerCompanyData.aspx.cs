/*
 * Shows one company customer's record read-only inside a frame and routes the clicks of the shared
 * button bar. During OnInit, GetAndSetParameter resolves the company, project and customer IDs
 * from the request or the session and stores them in hidden text boxes. It then either fills and
 * locks the panel through DataRefresh and LockmyUC, or hides the panel when there is no customer.
 * Because this runs in OnInit, it repeats on every request, postbacks included, before any click
 * handler fires. The handlers read the IDs back from those boxes: Insert and Update send the
 * window two frame levels up to an editing page, Delete goes through CustomerMng, and Cancel
 * reloads and relocks.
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
	/// CustomerCompanyData 的摘要说明。
	/// </summary>
	public class CustomerCompanyData : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Label lblProjectName;

		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.TextBox txtsNameSpell;

		protected System.Web.UI.WebControls.TextBox txtWorkArea;
		
		protected System.Web.UI.WebControls.TextBox txtBusinessLicenseNo;
		protected System.Web.UI.WebControls.TextBox txtRegistedMoney;
		protected System.Web.UI.WebControls.TextBox txtBusinessRange;
		protected System.Web.UI.WebControls.TextBox txtsCompanyRegistedAddress;
		protected System.Web.UI.WebControls.TextBox txtInterestRate;
		protected System.Web.UI.WebControls.TextBox txtCompanyAddr;
		protected System.Web.UI.WebControls.TextBox txtHouseServiceRent;
		protected System.Web.UI.WebControls.TextBox txtAverageArea;
		protected System.Web.UI.WebControls.TextBox txtnEntityTypeID;
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		/// <summary>
		/// Holds the customer ID as text between requests; 0 means no customer, and DataRefresh,
		/// ibtCancel_Click and Delete parse it back with int.Parse.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCustomerID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.Panel pnlCustomerCompany;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;

		/// <summary>
		/// Declared as a plain UserControl, so every use casts it to UCButtonList to reach its
		/// image buttons and its mode methods.
		/// </summary>
		protected System.Web.UI.UserControl myUCButtonList;

		protected System.Web.UI.WebControls.TextBox txtRegisteredTime;
		protected System.Web.UI.WebControls.TextBox txtEntityType;
		protected System.Web.UI.WebControls.TextBox txtPersonSize;
		protected System.Web.UI.WebControls.TextBox txtCompanyType;
		protected System.Web.UI.WebControls.TextBox txtCompanyWay;
		protected System.Web.UI.WebControls.TextBox txtHouseServiceType;
		protected System.Web.UI.WebControls.TextBox txtCompanyTurnOver;
		protected System.Web.UI.WebControls.TextBox txtCarCount;
		protected System.Web.UI.WebControls.TextBox txtRegisteredAddress;
		protected System.Web.UI.WebControls.TextBox txtCompanyWorkDistrict;
		protected System.Web.UI.WebControls.TextBox txtnOperatorID;
		protected System.Web.UI.WebControls.TextBox txtIdentityTypeName;
		protected System.Web.UI.WebControls.TextBox txtSaleActor;
		
		private void Page_Load(object sender, System.EventArgs e)
		{

			if (!IsPostBack)
				(myUCButtonList as CALDETEC.Web.Include.UCButtonList).ChangeImgUrl();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);

			CALDETEC_PageInit(this);
		
			// Runs before Load and before the button handlers are attached, so on a postback the
			// panel has already been refreshed and locked by the time a click handler runs.
			GetAndSetParameter();
			
			(myUCButtonList as CALDETEC.Web.Include.UCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(ibtInsert_Click);
			(myUCButtonList as CALDETEC.Web.Include.UCButtonList).ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(ibtDelete_Click);
			(myUCButtonList as CALDETEC.Web.Include.UCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(ibtCancel_Click);
			(myUCButtonList as CALDETEC.Web.Include.UCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(ibtUpdate_Click);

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

		///
		///获取并且设置参数
		///
		public void GetAndSetParameter()
		{
			int nCompanyID,nProjectID;

			// A missing or blank request value falls back to the session value; whichever source
			// is used must hold integer text for int.Parse.
			if (Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].Trim()!="")
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID = int.Parse(Session["nCompanyID"].ToString());

			txtnCompanyID.Text = nCompanyID.ToString();
			
			if (Request.Params["nProjectID"] != null && Request.Params["nProjectID"].Trim()!="")
				nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			else
				nProjectID = int.Parse(Session["nProjectID"].ToString());

			txtnProjectID.Text = nProjectID.ToString();

			int nCustomerID;
			// Unlike the company and project IDs, this one has no session fallback: when it is
			// absent the customer ID is 0, which leads to HidedTable below.
			if (Request.Params["nCustomerID"] != null && Request.Params["nCustomerID"].Trim()!="")
				nCustomerID = int.Parse(Request.Params["nCustomerID"].ToString());
			else
				nCustomerID = 0;

			txtnCustomerID.Text = nCustomerID.ToString();
			//隐藏按钮两行信息
			if (Request.Params["nbtlVisible"] != null && Request.Params["nbtlVisible"].Trim()!="")
				(myUCButtonList as CALDETEC.Web.Include.UCButtonList).Visible = false;

			// Only a positive ID loads data; 0 or a negative value hides the panel and calls
			// ibtListInsert on the button bar.
			if (nCustomerID > 0)
			{
                pnlCustomerCompany.Visible = true;
				DataRefresh();
				LockmyUC();//锁定
			}
			else
				HidedTable();
		}

      
		//客户资料列表显示
		public void DataRefresh()
		{
			// The IDs come back from the hidden boxes filled by GetAndSetParameter, so this method
			// depends on that one having run first.
			int nCustomerID = int.Parse(txtnCustomerID.Text);
			int nCompanyID = int.Parse(txtnCompanyID.Text);
			int nTransactionCode = 3;//交易代码
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(nTransactionCode, "客户信息（客户资料页面层）",
				"DataRefresh()",
				"************************Start");
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(nTransactionCode, "客户信息（客户资料页面层）",
				"DataRefresh()",
				"nCustomerID=" + nCustomerID.ToString());
		
			
			// Starting from an empty detail rather than null means that if GetCustomersInfo
			// throws, the catch only logs and the boxes below are filled from this empty object;
			// only a null returned by GetCustomersInfo skips the fill.
			CALDETEC.Common.Data.CustomersDetail CustomersInfo = new CALDETEC.Common.Data.CustomersDetail();
			try
			{
				CustomersInfo = new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(nCustomerID);				
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(
					0,"客户信息(客户信息页面层)",
					"CustomerDataGetCustomersInfo()返回值：",
					CustomersInfo,
					typeof(CALDETEC.Common.Data.CustomersDetail));
			}
			catch
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(nTransactionCode, "客户信息（客户资料页面层）",
					"GetCustomersInfo()取个人客户：",
					"调用该方法出错！");
			}

			if(CustomersInfo != null)
			{
				this.lblProjectName.Text = CustomersInfo.sProjectName;

				this.txtAverageArea.Text = CustomersInfo.sCompanyAverageArea;
				this.txtBusinessLicenseNo.Text = CustomersInfo.sBusinessLicenseNo;
				this.txtBusinessRange.Text = CustomersInfo.sBusinessRange;
				this.txtCarCount.Text = CustomersInfo.sCompanyCarCount;
			
				this.txtCompanyAddr.Text = CustomersInfo.sCompanyAddr;
				this.txtCustomerName.Text = CustomersInfo.sName;
				this.txtsNameSpell.Text = CustomersInfo.sNameSpell;
				this.txtsCompanyRegistedAddress.Text = CustomersInfo.sCompanyRegistedAddress;
				this.txtWorkArea.Text = CustomersInfo.sCompanyWorkArea;
				this.txtRegistedMoney.Text = CustomersInfo.sCompanyRegistedMoney;
				// A stored date whose short date text is exactly 1900-1-1 is shown as an empty
				// box; the test compares formatted text, so it depends on the current culture's
				// short date pattern.
				this.txtRegisteredTime.Text = CustomersInfo.dtRegisteredTime.ToShortDateString();
				if ( txtRegisteredTime.Text.Trim() == "1900-1-1")
					this.txtRegisteredTime.Text = "";
				this.txtCompanyTurnOver.Text = CustomersInfo.sCompanyTurnOver;
				this.txtCompanyType.Text = CustomersInfo.sCompanyType;
				this.txtCompanyWay.Text = CustomersInfo.sCompanyWay;
				this.txtEntityType.Text = CustomersInfo.sEntityTypeName;
				this.txtHouseServiceRent.Text = CustomersInfo.sHouseServiceRent;
				this.txtHouseServiceType.Text = CustomersInfo.sHouseServiceType;
				this.txtInterestRate.Text = CustomersInfo.sCompanyInterestRate;
				this.txtPersonSize.Text = CustomersInfo.sCompanyPersonSize;
				this.txtRegisteredAddress.Text = CustomersInfo.sRegisteredAddress;
				this.txtCompanyWorkDistrict.Text = CustomersInfo.sCompanyWorkDistrictName;
							
				this.txtIdentityTypeName.Text = CustomersInfo.sIdentityTypeName;
			
				/*客户维系人信息*/
				string[] fields = new string[2];
				// The key and value arrays are paired by index to form the lookup conditions, here
				// nHoldStatusID =1 and nCustomerID equal to this page's customer, so customer 42
				// gives the value "=42"; fields names the two columns to return.
				string[] Keyfields = new string[2];
				string[] ValueFields = new string[2];
				
				fields[0] = "nOperatorID";
				fields[1] = "sOperatorName";
				
				Keyfields[0] = "nHoldStatusID";
				ValueFields[0] = "=1";
				
				Keyfields[1] = "nCustomerID";
				ValueFields[1] = "=" + this.txtnCustomerID.Text;
				
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(
					0,"客户信息:界面层",
					"GetCustOperator",
					fields);

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(
					0,"客户信息:界面层",
					"GetCustOperator",
					Keyfields);

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(
					0,"客户信息:界面层",
					"GetCustOperator",
					ValueFields);

				CALDETEC.DataAccess.Operator2CustomerDB operator2customerDB = new CALDETEC.DataAccess.Operator2CustomerDB();
				
				CALDETEC.Common.Data.Operator2CustomerDetail[] oper=operator2customerDB.GetOperator2CustomerInfo(fields,Keyfields,ValueFields);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(
					0,"客户信息:界面层",
					"GetCustOperator",
					oper,typeof(CALDETEC.Common.Data.Operator2CustomerDetail));

				// Only the first returned row supplies the operator ID and name; a null result
				// leaves both boxes as they were.
				if(oper!=null)
				{
					this.txtnOperatorID.Text=oper[0].nOperatorID.ToString();
					this.txtSaleActor.Text=oper[0].sOperatorName.ToString();
				}
			}
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(
				nTransactionCode,"客户信息（客户资料页面层）",
				"DataRefresh()",
				"************************End");
				
			/*如果当前登录用户为超级权限，则判断当前客户是否为释放客户处于释放客户时
			 * 可以执行提取客户操作*/
			int nRoleID=int.Parse(Session["nSystemRole"].ToString());
			// This block sits outside the customer null test, so it runs even when no record was
			// loaded; it looks up the session user's own link to this customer, and when the first
			// row's nHoldStatusID is 2 it calls ibtListInsert on the button bar.
			if(nRoleID==1)
			{
				string[] fields=new string[2];
				
				string[] Keyfields=new string[2];
				Keyfields[0]="nOperatorID";
				Keyfields[1]="nCustomerID";
				
				string[] ValueFields=new string[2];
				ValueFields[0]="="+Session["nUserID"].ToString();
				ValueFields[1]="="+this.txtnCustomerID.Text;
				
				fields[0]="nHoldStatusID";
				fields[1]="nRightType";
				
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(
					0,"客户信息:界面层",
					"GetCustOperator",
					fields);

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(
					0,"客户信息:界面层",
					"GetCustOperator",
					Keyfields);

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(
					0,"客户信息:界面层",
					"GetCustOperator",
					ValueFields);

				CALDETEC.DataAccess.Operator2CustomerDB operator2customerDB = new CALDETEC.DataAccess.Operator2CustomerDB();
				
				CALDETEC.Common.Data.Operator2CustomerDetail[] oper=operator2customerDB.GetOperator2CustomerInfo(fields,Keyfields,ValueFields);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(
					0,"客户信息:界面层",
					"GetCustOperator",
					oper,typeof(CALDETEC.Common.Data.Operator2CustomerDetail));

				if(oper!=null)
				{
					if(oper[0].nHoldStatusID==2)
					{
						(myUCButtonList as CALDETEC.Web.Include.UCButtonList).ibtListInsert();
					}
				}
			}
		
		}
		/// 新增按钮
		/// 
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Sends the window two frame levels up to NewPersonCustomer.aspx in Insert mode with
			// entity type 1, passing the current IDs, by writing a script into the response rather
			// than redirecting on the server.
			String ReturnUrl = "";

			//判断带窗体连接条件
			ReturnUrl = "NewPersonCustomer.aspx?nReturnStatus=0&nCompanyID=" 
						+ txtnCompanyID.Text + "&nProjectID=" 
						+ txtnProjectID.Text + "&nCustomerID=" 
						+ txtnCustomerID.Text + "&nEntityTypeID=1&sPageCode=CustomerInfo&sSaveStatus=Insert";
	
			Response.Write("<script Language=javascript>parent.parent.location.href='" + ReturnUrl + "';</script>");
		}

		///删除按钮
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Delete();
		}
		///
		///修改按钮
		///
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			String ReturnUrl="";
		
			// Update targets NewCompanyCustomer.aspx with entity type 2 in Update mode;
			// nTemplateID is carried over only when it is present and non-empty, encoded through
			// EncodeQueryValue.
			ReturnUrl = "NewCompanyCustomer.aspx?nReturnStatus=0&nCompanyID=" 
				+ txtnCompanyID.Text + "&nProjectID=" 
				+ txtnProjectID.Text + "&nCustomerID=" 
				+ txtnCustomerID.Text + "&nEntityTypeID=2&sPageCode=CustomerInfo&sSaveStatus=Update";
			
			
			//记录模板ID
			if (Request.Params["nTemplateID"]!=null && Request.Params["nTemplateID"].ToString()!="")
				ReturnUrl = ReturnUrl + "&nTemplateID=" + EncodeQueryValue(Request.Params["nTemplateID"].ToString());
			
			Response.Write("<script Language=javascript>parent.parent.location.href='" + ReturnUrl + "';</script>");
		}
		

		///
		///取消按钮
		///
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Parses the stored ID again; a positive ID reloads and relocks the panel and calls
			// ibtListRefresh, otherwise the panel is hidden as it is on first load.
			int nCustomerID = int.Parse(txtnCustomerID.Text);
			if (nCustomerID > 0)
			{
				
				DataRefresh();
				LockmyUC();
				(myUCButtonList as CALDETEC.Web.Include.UCButtonList).ibtListRefresh();
			}
			else
				HidedTable();
		} 

		
		///
		///锁定用户自定义界面控件
		///
		public void LockmyUC()
		{
			// Visits only direct children of the panel, and the runtime type name must be exactly
			// TextBox, so boxes nested inside other controls or belonging to a TextBox subclass
			// stay enabled.
			for (int i=0;i<pnlCustomerCompany.Controls.Count;i++)
			{
				System.Web.UI.Control ctlTemp = pnlCustomerCompany.Controls[i];
				if (ctlTemp.GetType().Name == "TextBox")
						((System.Web.UI.WebControls.TextBox) ctlTemp).Enabled = false;			
			}
		}			


		///
		///对URL参数值进行编码
		///
		private static string EncodeQueryValue(string sValue)
		{
			// HttpUtility.UrlEncode leaves apostrophes unencoded, so they are replaced with %27
			// because the result is placed inside a single-quoted JavaScript string; for example
			// a'b becomes a%27b.
			return HttpUtility.UrlEncode(sValue).Replace("'", "%27");
		}

		///
		///隐藏用户自定义表格
		///
		public void HidedTable()
		{
			// Used both for the no-customer case and from Cancel; the panel is hidden but its
			// boxes are not cleared.
			pnlCustomerCompany.Visible = false;
			(myUCButtonList as CALDETEC.Web.Include.UCButtonList).ibtListInsert();
		}

		///
		///删除客户
		///
		public void Delete()
		{
			// Nothing happens unless CheckData.IfStrToInt accepts the customer ID text; the
			// company and project IDs are parsed without that check.
			if (new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(txtnCustomerID.Text))
			{
				int nCustomerID = int.Parse(txtnCustomerID.Text);
				int nCompanyID = int.Parse(txtnCompanyID.Text);
				int nProjectID = int.Parse(txtnProjectID.Text);

				// The operator record combines the page's company and project IDs with the session
				// user ID and user name; dtOperatorDate takes today's date at midnight.
				CALDETEC.Common.Data.OperatorDetail operatorInfo = new CALDETEC.Common.Data.OperatorDetail();
				operatorInfo.nCompanyID = nCompanyID;
				operatorInfo.nOperatorID = int.Parse(Session["nUserID"].ToString());
				operatorInfo.nProjectID = nProjectID;
				operatorInfo.sOperatorCode = Session["sUserName"].ToString();
				operatorInfo.dtOperatorDate = System.DateTime.Now.Date;

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(
					3,"客户信息（客户资料页面层）",
					"Delete()",
					"****************************Start");
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(
					3,"客户信息（客户资料页面层）",
					"Delete()",
					"nCustomerID=" + nCustomerID.ToString());
				int nDeleteResult=0;
				try
				{
					nDeleteResult = new CALDETEC.BusinessRules.CustomerMng().nDeleteCustomer(nCustomerID,operatorInfo);
				}
				catch
				{
					// An exception from nDeleteCustomer becomes the fixed code -31603, which then
					// goes through the same error-text lookup as any nonzero result.
					nDeleteResult = -31603; 
				}
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(
					3,"客户信息（客户资料页面层）",
					"Delete()返回结果：",
					"nDeleteResult=" + nDeleteResult.ToString());
				// Zero is the only result treated as success.
				if(nDeleteResult==0)
				{
					// The inner CustomerInfo.aspx parameters are joined with || instead of &, so
					// the whole inner address stays one ReturnUrl value in the outer query;
					// company 5, project 7 and customer 42 give
					// ReturnUrl=../CustomerInfo/CustomerInfo.aspx?nCompanyID=5||nProjectID=7||nCustomerID=42||nReturnStatus=0.
					string sReturnUrl = "../Include/WaitAndRedirect.aspx?ReturnUrl=../CustomerInfo/CustomerInfo.aspx?nCompanyID=" 
											+ nCompanyID.ToString() + "||nProjectID=" 
											+ nProjectID.ToString() + "||nCustomerID=" 
											+ nCustomerID.ToString() + "||nReturnStatus=0";
					
					//记录模板ID
					if (Request.Params["nTemplateID"]!=null && Request.Params["nTemplateID"].ToString()!="")
						sReturnUrl = sReturnUrl + "||nTemplateID=" + EncodeQueryValue(Request.Params["nTemplateID"].ToString());
					
					Response.Write("<script Language=javascript>parent.parent.location.href='" + sReturnUrl + "';</script>");
				}
				else
				{					
					try
					{
						// Looks up the description for the result code and shows it in a browser
						// alert; if the lookup throws, or returns null so that reading
						// sErrorDescription throws, the catch shows a fixed alert instead.
						CALDETEC.Common.Data.ErrorInformationsDetail error = new 
							CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nDeleteResult);
						string  s="<script language= javascript>alert('操作数据库错误：" 
									+  error.sErrorDescription +  "');</script>";
						Response.Write(s);
					}
					catch
					{
						string s = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
						Response.Write(s);
					}
				}
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(
																	3,"客户信息（客户资料页面层）",
																	"Delete()",
																	"****************************END");
					

			}
		}

		
	}
}
