/*
 * Displays a person customer's profile read-only and sends insert and update actions to the
 * separate NewPersonCustomer.aspx page. GetAndSetParameter runs in OnInit on every request,
 * including postbacks. This means the IDs are re-read from the query string or session, and the
 * data is reloaded before button events fire. DataRefresh fills the text boxes from the customer
 * record and looks up the owner operator linked with hold status 1. For system role 1, it may also
 * switch the buttons to their insert set, depending on the current user's own hold status for this
 * customer. Delete removes the customer through CustomerMng and redirects the top frame through a
 * wait page.
 */
namespace CALDETEC.Web.CustomerInfo
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Microsoft.Web.UI.WebControls;
	using CALDETEC.Common.Debug;
	using CALDETEC.DataAccess;
	using CALDETEC.Common;
	using CALDETEC.Common.Data;
	using CALDETEC.BusinessRules;
	using CALDETEC.Web.Toolkit;

	/// <summary>
	/// CustomerPersonData 的摘要说明。
	/// </summary>
	public class CustomerPersonData : PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.Label		lblProjectName;
		protected System.Web.UI.WebControls.TextBox   txtCustomerName;
		protected System.Web.UI.WebControls.TextBox			txtsNameSpell;
		protected System.Web.UI.WebControls.TextBox			txtsCertificateNo;
		protected System.Web.UI.WebControls.TextBox			txtsCertificateNo2;
		protected System.Web.UI.WebControls.TextBox			txtsIDCard;
		protected System.Web.UI.WebControls.ValidationSummary vdsCustomerData;
		/// <summary>
		/// These text boxes hold the resolved IDs; the handlers parse or URL-encode them instead of
		/// re-reading the request.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox			txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox			txtnProjectID;
		protected System.Web.UI.WebControls.TextBox			txtnCustomerID;
		protected System.Web.UI.WebControls.TextBox			txtSaveStatus;
		protected System.Web.UI.WebControls.Panel				pnlCustomerPerson;
		/// <summary>
		/// Cast to UCButtonList for each button-set call and Click subscription.
		/// </summary>
		protected System.Web.UI.UserControl					myUCButtonList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The button image URLs are changed only on the first request.
			if(!this.IsPostBack)
			{
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ChangeImgUrl();
			}
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);	// RSMS页面框架事件定义,这里就这样写了,免得常常被格式化掉
			// Runs before the Click handlers are attached and before Load, on every request, so
			// each postback first rebuilds the IDs and the displayed data.
			GetAndSetParameter();
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtDelete.Click += new ImageClickEventHandler(ibtDelete_Click);

			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click += new ImageClickEventHandler(ibtCancel_Click);

			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click += new ImageClickEventHandler(ibtUpdate_Click);

			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtInsert.Click += new ImageClickEventHandler(ibtInsert_Click);


		}
		#region Web Form 设计器生成的代码
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 基本信息控件
		protected System.Web.UI.WebControls.TextBox			txtBirthday;
		protected System.Web.UI.WebControls.TextBox			txtRegisteredTime;
		protected System.Web.UI.WebControls.TextBox			txtSaleActor;
		protected System.Web.UI.WebControls.TextBox			txtEntityType;
		protected System.Web.UI.WebControls.TextBox			txtNational;
		protected System.Web.UI.WebControls.TextBox			txtCertificationName;
		protected System.Web.UI.WebControls.TextBox			txtCertificationName2;
		protected System.Web.UI.WebControls.TextBox			txtGraduate;
		protected System.Web.UI.WebControls.TextBox			txtDevelopType;
		protected System.Web.UI.WebControls.TextBox			txtAgeRange;
		protected System.Web.UI.WebControls.TextBox			txtRegisteredAddress;
		protected System.Web.UI.WebControls.TextBox			txtSex;
		protected System.Web.UI.WebControls.TextBox			txtResidenceAddress;
		/// <summary>
		/// Receives the ID of the operator found by DataRefresh's owner lookup.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox			txtnOperatorID;
		protected System.Web.UI.WebControls.TextBox			txtIdentityTypeName;
		protected System.Web.UI.WebControls.TextBox			txtNativePlace;
		#endregion

		/// <summary>
		/// 读取客户信息和客户机会信息
		/// </summary>
		public  void GetAndSetParameter()
		{
			int nCompanyID;
			// Unlike the opportunity page, a blank query value also falls back to session.
			if((Request.Params["nCompanyID"]!=null)&&(Request.Params["nCompanyID"].Trim()!=""))
				nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID=int.Parse(Session["nCompanyID"].ToString());
			this.txtnCompanyID.Text=nCompanyID.ToString();

			int nProjectID;
			if((Request.Params["nProjectID"]!=null)&&(Request.Params["nProjectID"].Trim()!=""))
				nProjectID=int.Parse(Request.Params["nProjectID"].ToString());
			else
				nProjectID=int.Parse(Session["nProjectID"].ToString());
			this.txtnProjectID.Text= nProjectID.ToString();
			
			int nCustomerID;
			if((Request.Params["nCustomerID"]!=null)&&(Request.Params["nCustomerID"].Trim()!=""))
				nCustomerID= int.Parse(Request.Params["nCustomerID"].ToString());
			else
			{
				nCustomerID=0;
			}
			this.txtnCustomerID.Text=nCustomerID.ToString();
			// Any non-blank nbtlVisible hides the button list; its value is not examined.
			if(Request.Params["nbtlVisible"]!=null&&Request.Params["nbtlVisible"].Trim()!="")
			{
				this.myUCButtonList.Visible = false;
			}
			// Without a customer, HidedTable hides the panel and shows the insert buttons.
			if(nCustomerID>0)
			{
				pnlCustomerPerson.Visible=true;
				DataRefresh();
				LockmyUC();
			}
			else
				HidedTable();
		}
		/// <summary>
		/// 显示客户基本信息
		/// </summary>
		public void DataRefresh()
		{
			int nCustomerID = int.Parse(txtnCustomerID.Text);
			int nCompanyID = int.Parse(txtnCompanyID.Text);
			TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","DataRefresh()","************************Start");
			TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","DataRefresh()","nCustomerID="+nCustomerID.ToString());

			//读客户资料
			CustomersDB myDisplayPersonDB=new CustomersDB();
			CustomersDetail myDisplayPersonDetail=new CustomersDetail();

			// If GetCustomersInfo throws, the error is only logged and the empty detail created
			// above stays in place, so the block below still runs with it.
			try
			{
				myDisplayPersonDetail=myDisplayPersonDB.GetCustomersInfo(nCustomerID);
				//调用数据访问对象
				TraceDebug.nWriteLog(0,"客户信息(客户信息页面层)","CustomerDataGetCustomersInfo()返回值：",myDisplayPersonDetail,typeof(CustomersDetail));
			}
			catch
			{		
				TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","GetCustomersInfo()取个人客户：","调用该方法出错！");
			}

			if(myDisplayPersonDetail!=null)
			{
				lblProjectName.Text=myDisplayPersonDetail.sProjectName;
				txtRegisteredAddress.Text = myDisplayPersonDetail.sRegisteredAddress;
				// Any trimmed value other than "男" is shown as "女", including an empty one.
				if(myDisplayPersonDetail.sSex.Trim()=="男")
					this.txtSex.Text="男";
				else
					this.txtSex.Text="女";
				txtDevelopType.Text = myDisplayPersonDetail.sDevelopType;
				txtGraduate.Text = myDisplayPersonDetail.sGraduate;
				txtEntityType.Text = myDisplayPersonDetail.sEntityTypeName;
				txtCertificationName.Text = myDisplayPersonDetail.sCertificateName;
				txtCertificationName2.Text = myDisplayPersonDetail.sCertificateName2;
				txtAgeRange.Text = myDisplayPersonDetail.sAgeRange;
				txtNational.Text = myDisplayPersonDetail.sNationality;
				txtResidenceAddress.Text = myDisplayPersonDetail.sResidenceAddressName;
				txtNativePlace.Text = myDisplayPersonDetail.sNativePlaceName;

				txtCustomerName.Text=myDisplayPersonDetail.sName;
				txtsNameSpell.Text=myDisplayPersonDetail.sNameSpell;

				txtsCertificateNo.Text=myDisplayPersonDetail.sCertificateNo;
				txtsCertificateNo2.Text=myDisplayPersonDetail.sCertificateNo2;
				txtsIDCard.Text=myDisplayPersonDetail.sIDCard;
				// ToShortDateString follows the current culture, so the date is blanked only when
				// that format yields exactly "1900-1-1".
				txtBirthday.Text = myDisplayPersonDetail.dtBirthday.ToShortDateString();
				txtIdentityTypeName.Text=myDisplayPersonDetail.sIdentityTypeName;
				if(this.txtBirthday.Text.Trim()=="1900-1-1")
					this.txtBirthday.Text="";
				txtRegisteredTime.Text = myDisplayPersonDetail.dtRegisteredTime.ToShortDateString();
				if(this.txtRegisteredTime.Text.Trim()=="1900-1-1")
					this.txtRegisteredTime.Text="";
				//获取业主
				string[]	sOperator=new string[2];
				// Index-matched filter pairs: nHoldStatusID "=1" and nCustomerID "=<id>", e.g.
				// "=42" for customer 42; the returned columns are nOperatorID and sOperatorName.
				string[]	strFieldNameToQuery2= new string[2];
				string[]	strFieldToQuery2=new string[2];
				
				strFieldToQuery2[0]="nHoldStatusID";
				sOperator[0]="=1";//主要业主
				strFieldNameToQuery2[0]="nOperatorID";
				strFieldNameToQuery2[1]="sOperatorName";
				strFieldToQuery2[1]="nCustomerID";
				sOperator[1]="=" + txtnCustomerID.Text;
				TraceDebug.nWriteLog(0,"客户信息:界面层","GetCustOperator",strFieldNameToQuery2);			
				TraceDebug.nWriteLog(0,"客户信息:界面层","GetCustOperator",strFieldToQuery2);			
				TraceDebug.nWriteLog(0,"客户信息:界面层","GetCustOperator",sOperator);	


				Operator2CustomerDB	myOperator2Customer=new Operator2CustomerDB();
				Operator2CustomerDetail[] arrOperator2Customer=myOperator2Customer.GetOperator2CustomerInfo(strFieldNameToQuery2,
					strFieldToQuery2,sOperator);//数据访问访问返回

				TraceDebug.nWriteLog(0,"客户信息:界面层","GetCustOperator",arrOperator2Customer,typeof(Operator2CustomerDetail));

				// Only the first returned row fills the operator fields; when the call returns
				// null, the fields keep their previous text.
				if(arrOperator2Customer!=null)
				{
					txtnOperatorID.Text=arrOperator2Customer[0].nOperatorID.ToString();
					txtSaleActor.Text=arrOperator2Customer[0].sOperatorName.ToString();
				}
			}
			TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","DataRefresh()","************************End");
			// This check runs even when no customer record was read, and the nSystemRole session
			// entry must hold an integer.
			int iRightType=int.Parse(Session["nSystemRole"].ToString());
			// Only for role value 1, the current user's own link to this customer is read; a first
			// row with nHoldStatusID 2 switches the buttons to their insert set.
			if (iRightType == 1)
			{
				string[] strFieldNameToQuery1= new string[2];
				string[] strFieldToQuery1=new string[2];
				string[] strPropertyToQuery1=new string[2];

				// This query returns nHoldStatusID and nRightType, filtered by the session user ID
				// and the customer ID.
				strFieldNameToQuery1[0]="nHoldStatusID";
				strFieldNameToQuery1[1]="nRightType";
				strFieldToQuery1[0]="nOperatorID";
				strPropertyToQuery1[0]="=" + Session["nUserID"].ToString();
				strFieldToQuery1[1]="nCustomerID";
				strPropertyToQuery1[1]="="+this.txtnCustomerID.Text;
				TraceDebug.nWriteLog(0,"客户信息:界面层","GetCustOperator",strFieldNameToQuery1);			
				TraceDebug.nWriteLog(0,"客户信息:界面层","GetCustOperator",strFieldToQuery1);			
				TraceDebug.nWriteLog(0,"客户信息:界面层","GetCustOperator",strPropertyToQuery1);	


				Operator2CustomerDB	myOperator2Customer1=new Operator2CustomerDB();
				Operator2CustomerDetail[] oaaarrOperator2Customer=myOperator2Customer1.GetOperator2CustomerInfo(strFieldNameToQuery1,
					strFieldToQuery1,strPropertyToQuery1);//数据访问访问返回

				TraceDebug.nWriteLog(0,"客户信息:界面层","GetCustOperator",oaaarrOperator2Customer,typeof(Operator2CustomerDetail));

				if (oaaarrOperator2Customer!= null)
				{
					if (oaaarrOperator2Customer[0].nHoldStatusID == 2)
					{
						((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListInsert();
					}
				}
			}
		}
		/// <summary>
		/// 显示客户基本信息
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// A blank or "0" project ID shows an alert instead of navigating; otherwise the IDs
			// are URL-encoded and the grandparent frame loads the insert page.
			if (this.txtnProjectID.Text != "" && this.txtnProjectID.Text != "0")
			{
				string strUrl = "";
				strUrl = "NewPersonCustomer.aspx?nReturnStatus=0&nCompanyID="+HttpUtility.UrlEncode(this.txtnCompanyID.Text)+
					"&nProjectID="+HttpUtility.UrlEncode(this.txtnProjectID.Text)+"&nCustomerID="+HttpUtility.UrlEncode(this.txtnCustomerID.Text)+"&nEntityTypeID=1&sPageCode=CustomerInfo";								
				Response.Write("<script Language=javascript>parent.parent.location.href='" + strUrl + "';</script>"); 
			} 
			else if (this.txtnProjectID.Text == "0" || this.txtnProjectID.Text == "")
				Response.Write("<script Language=javascript>alert('" + "对不起，您的项目不确定！请选择项目点击查询！" + "');</script>");
			
		}

		/// <summary>
		/// 客户资料删除
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The stored Customer_PageIndex and Customer_SelectIndex session entries are cleared
			// before deleting.
			Session.Remove("Customer_PageIndex");
			Session.Remove("Customer_SelectIndex");
			Delete();
		}

		/// <summary>
		///客户资料更新
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The URL matches the insert URL except for sSaveStatus=Update; nTemplateID is
			// forwarded only when the request carries a non-empty value.
			string strUrl = "NewPersonCustomer.aspx?nReturnStatus=0&nCompanyID=" + HttpUtility.UrlEncode(txtnCompanyID.Text) + 
				"&nProjectID=" + HttpUtility.UrlEncode(txtnProjectID.Text) + "&nCustomerID=" + HttpUtility.UrlEncode(txtnCustomerID.Text) + "&nEntityTypeID=1&sPageCode=CustomerInfo&sSaveStatus=Update";
			if ((Request.Params["nTemplateID"] != null) && (Request.Params["nTemplateID"].ToString() != ""))
				strUrl = strUrl + "&nTemplateID=" + HttpUtility.UrlEncode(Request.Params["nTemplateID"].ToString());

			Response.Write("<script Language=javascript>parent.parent.location.href='"+strUrl+"';</script>");
		}

		/// <summary>
		///客户资料更新取消
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Cancel reloads and locks for an existing customer; for 0 it hides the panel as on
			// first load.
			int nCustomerID = int.Parse(this.txtnCustomerID.Text);
			if (nCustomerID > 0)
			{
				DataRefresh();
				LockmyUC(); 
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListRefresh();
			}
			else
				HidedTable();
		}

		/// <summary>
		///锁住客户资料
		/// </summary>
		public void LockmyUC()
		{
			// Only direct children of the panel whose runtime type name is exactly "TextBox" are
			// disabled; nested controls are not visited.
			for(int x=0;x<pnlCustomerPerson.Controls.Count;x++)
			{
				System.Web.UI.Control ctrl=	pnlCustomerPerson.Controls[x];
				if(ctrl.GetType().Name=="TextBox")
				{
					((System.Web.UI.WebControls.TextBox)ctrl).Enabled=false;
				}
			}
		}
		/// <summary>
		/// 如果客户资料不能读取不能操作
		/// </summary>
		public void HidedTable()
		{
			// With no customer to show, the insert button set is offered instead.
			pnlCustomerPerson.Visible=false;
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListInsert();
		}


		/// <summary>
		///客户资料删除
		/// </summary>
		public void Delete()
		{
			// Deletion proceeds only when the customer ID text parses as an int; otherwise the
			// method does nothing.
			CheckData myCheckData=new CheckData();
			//注意:传入nProjectID是为了指出操作员从属于哪个项目.而不是为了检查操作员能不能操作(一开始设计就是这样的)

			if(myCheckData.IfStrToInt(txtnCustomerID.Text))
			{	
				int nCustomerID =int.Parse(txtnCustomerID.Text);
				int nCompanyID=int.Parse(txtnCompanyID.Text);
				int nProjectID=int.Parse(txtnProjectID.Text);
				OperatorDetail myOperatorDetail=new OperatorDetail();
				myOperatorDetail.nCompanyID=nCompanyID;
				myOperatorDetail.nOperatorID=int.Parse(Session["nUserID"].ToString());
				myOperatorDetail.nProjectID=nProjectID;
				// The operator code here is taken from the sUserName session entry.
				myOperatorDetail.sOperatorCode=(Session["sUserName"].ToString());
				myOperatorDetail.dtOperatorDate=DateTime.Now.Date;
				TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","Delete()","****************************Start");
				TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","Delete()","nCustomerID="+nCustomerID.ToString());
			
				
				int nDeleteResult;

				try
				{
					CustomerMng myDelCustomerMng = new CustomerMng();
					//调用数据访问对象
					nDeleteResult = myDelCustomerMng.nDeleteCustomer(nCustomerID,myOperatorDetail);
				}
				catch
				{		
					// Any exception from the delete is turned into this fixed result code, which
					// then goes through the same error lookup as other failures.
					nDeleteResult = -31603;
				}
				TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","Delete()返回结果：","nDeleteResult="+nDeleteResult.ToString());

				if(nDeleteResult==0)
				{
					// The nested query uses "||" rather than "&", so the outer query string sees a
					// single ReturnUrl parameter.
					string	strRefreshUrl="../Include/WaitAndRedirect.aspx?ReturnUrl=../CustomerInfo/CustomerInfo.aspx?nCompanyID="+nCompanyID.ToString()+
						"||nProjectID="+nProjectID.ToString()+"||nCustomerID="+nCustomerID.ToString()+"||nReturnStatus=0";
					if ((Request.Params["nTemplateID"] != null) && (Request.Params["nTemplateID"].ToString() != ""))
						strRefreshUrl = strRefreshUrl + "||nTemplateID=" + HttpUtility.UrlEncode(Request.Params["nTemplateID"].ToString());
					Response.Write("<script Language=javascript>parent.parent.location.href='"+strRefreshUrl+"';</script>");
				}

				else 
				{
					//调用错误报告接口
					try
					{
						// If the error lookup itself throws, a generic alert is written instead of
						// the description.
						ErrorInformationsDB myErrorInformationsDB = new ErrorInformationsDB();
						ErrorInformationsDetail myErrorInformationsDetail = myErrorInformationsDB.GetErrorInformationsInfo(nDeleteResult);

						string strErrors = "<script language= javascript>alert('操作数据库错误：" + myErrorInformationsDetail.sErrorDescription + "');</script>";
						Response.Write(strErrors);
					}
					catch
					{
						string strErrors="<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
						Response.Write(strErrors);
					}

				}

				TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","Delete()","****************************END");
			}

		
		}


	}



}
