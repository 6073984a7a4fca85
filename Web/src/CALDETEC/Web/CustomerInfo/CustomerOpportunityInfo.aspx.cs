/*
 * Shows and edits one customer's opportunity record for a project: its phase, subjective rate and
 * feedback text. On the first request, GetAndSetParameter takes the company, project and customer
 * IDs from the query string, or from session, and stores them in text boxes. Later postbacks read
 * the IDs back from those boxes instead of the request. DataRefresh binds the project's phase list
 * before selecting the customer's current phase. The button user control drives a lock and edit
 * cycle: Update unlocks the inputs, Save writes through OpportunityPhasesMng and locks them again,
 * and Cancel reloads the record and locks.
 */
namespace CALDETEC.Web.CustomerInfo
{
	using System;
	using System.Data;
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
	/// CustomerOpportunityInfo 的摘要说明。
	/// </summary>
	public class CustomerOpportunityInfo : PageBase
	{
		protected System.Web.UI.WebControls.Label			lbldlSubjectiveRate;
		protected System.Web.UI.WebControls.TextBox			txtdlSubjectiveRate;
		protected System.Web.UI.WebControls.Label			lblnPhaseStatus;
		protected System.Web.UI.WebControls.DropDownList		ddlPhaseID2;
		protected System.Web.UI.WebControls.Label			lblsFeedbackMind;
		protected System.Web.UI.WebControls.TextBox			txtsFeedbackMind;
		protected System.Web.UI.WebControls.Panel				pnlOpportunityaInfo;

		/// <summary>
		/// These ID holders carry state across postbacks; DataRefresh and Update call int.Parse on
		/// them, so they must always hold integer text.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox			txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox			txtnProjectID;
		protected System.Web.UI.WebControls.TextBox			txtnCustomerID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.ValidationSummary vdsOpportunityInfo;
		protected System.Web.UI.WebControls.RangeValidator	rgvSubjectiveRate;
		/// <summary>
		/// Declared as a plain UserControl and cast to UCButtonList wherever its buttons or
		/// button-set methods are used.
		/// </summary>
		protected System.Web.UI.UserControl					myUCButtonList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Parameters are read only on the first request; postback handlers rely on the IDs
			// already posted back in the text boxes.
			if (!this.Page.IsPostBack)
				this.GetAndSetParameter();
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			// The Click handlers are attached on every request, not only the first, so postback
			// button events can reach them.
			CALDETEC_PageInit(this);

			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click += new ImageClickEventHandler(ibtSave_Click);

			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click += new ImageClickEventHandler(ibtCancel_Click);

			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click += new ImageClickEventHandler(ibtUpdate_Click);
		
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

		/// <summary>
		/// 读取客户机会信息
		/// </summary>
		private void GetAndSetParameter()
		{
			int nCompanyID,nProjectID ;
			// The query string wins over session; int.Parse throws when the chosen value is not
			// numeric.
			if(Request.Params["nCompanyID"]!=null)
				nCompanyID= int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID= int.Parse(Session["nCompanyID"].ToString());
			this.txtnCompanyID.Text=nCompanyID.ToString();
			if(Request.Params["nProjectID"]!=null)
				nProjectID= int.Parse(Request.Params["nProjectID"].ToString());
			else
				nProjectID= int.Parse(Session["nProjectID"].ToString());
			this.txtnProjectID.Text= nProjectID.ToString();

			// Any non-blank nbtlVisible hides the buttons; the value 1 also sets Div1's height.
			// For example, nbtlVisible=1 gives height 120 and no buttons, and nbtlVisible=0 only
			// hides the buttons.
			if(Request.Params["nbtlVisible"]!=null&&Request.Params["nbtlVisible"].Trim()!="")
			{
				if(int.Parse(Request.Params["nbtlVisible"])==1)
					Div1.Style.Add("height","120");
				this.myUCButtonList.Visible = false;
			}

			int nCustomerID;
			if(Request.Params["nCustomerID"]!=null)
				nCustomerID= int.Parse(Request.Params["nCustomerID"].ToString());
			else
				nCustomerID=0;
			this.txtnCustomerID.Text=nCustomerID.ToString();
			// Without a customer ID (0), the panel and buttons are hidden and no data is loaded.
			if(nCustomerID>0)
			{
				DataRefresh();
				LockmyUC();
			}
			else
				HidedTable();
		}

		/// <summary>
		/// 显示客户机会信息
		/// </summary>
		public void DataRefresh()
		{
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListUpdate();
			int nCustomerID = int.Parse(this.txtnCustomerID.Text);
			int nProjectID = int.Parse(this.txtnProjectID.Text);

			//拿客户机会字段 
			CustomerOpportunityPhaseDB customerOpportunityPhaseDB=new CustomerOpportunityPhaseDB();
			// The filter is a field name plus an operator-prefixed value, e.g. "=42" for customer
			// 42; only the first returned row is shown.
			CustomerOpportunityPhaseDetail[] customerOpportunityPhaseDetail=customerOpportunityPhaseDB.GetCustomerOpportunityPhaseInfo("*", "nCustomerID","="+nCustomerID.ToString());
			TraceDebug.nWriteLog(0,"客户信息页面层（客户机会信息）：","DataFresh()返回值%%%%%%%:",customerOpportunityPhaseDetail,typeof(OpportunityPhasesDetail));
			// Binding the list resets its selection, so it must come before the selection loop
			// below.
			ListAllPhaseID(nProjectID);
			
			if(customerOpportunityPhaseDetail!=null && customerOpportunityPhaseDetail.Length>0)
			{
				this.txtsFeedbackMind.Text=customerOpportunityPhaseDetail[0].sFeedbackMind;
				// The rate is stored as a fraction and shown as a percentage: 0.35 becomes
				// "35.00", and Update divides by 100 to store it back.
				this.txtdlSubjectiveRate.Text=(customerOpportunityPhaseDetail[0].dlSubjectiveRate*100).ToString();
				// Linear search for the stored phase ID; if none matches, the list keeps its
				// default first item.
				for(int i=0;i<this.ddlPhaseID2.Items.Count;i++)
				{
					if(int.Parse(this.ddlPhaseID2.Items[i].Value)==(customerOpportunityPhaseDetail[0].nOpportunityPhaseID))
					{
						this.ddlPhaseID2.Items[i].Selected=true;
						break;
					}
				}
			}
		}

		/// <summary>
		/// 向客户机会列表添加项目
		/// </summary>
		/// <param name="nProjectID"></param>
		private void ListAllPhaseID(int nProjectID)
		{
			// Three index-matched arrays: the columns to return, the filter columns, and the
			// filter expressions with their operator prefix.
			string[] strFieldNameToQuery=new string[3];
			strFieldNameToQuery[0]="nOpportunityPhaseID";
			strFieldNameToQuery[1]="sPhaseName";
			strFieldNameToQuery[2]="dlPhaseRate";
			
			string[] strFieldToQuery=new string[1];
			strFieldToQuery[0]="nProjectID";
			
			string[] strPropertyToQuery=new string[1];
			strPropertyToQuery[0]="="+nProjectID.ToString();

			TraceDebug.nWriteLog(0,"机会:意向客户:界面层","ListAllPhaseID",strFieldNameToQuery);
			TraceDebug.nWriteLog(0,"机会:意向客户:界面层","ListAllPhaseID",strFieldToQuery);
			TraceDebug.nWriteLog(0,"机会:意向客户:界面层","ListAllPhaseID",strPropertyToQuery);

			OpportunityPhasesDB myOpportunityPhasesDB=new OpportunityPhasesDB();
			OpportunityPhasesDetail[] arrOpportunityPhases=myOpportunityPhasesDB.GetOpportunityPhasesInfo(strFieldNameToQuery,strFieldToQuery,strPropertyToQuery);//数据访问访问返回

			// Converted to a DataTable so that the DataTextField and DataValueField names below
			// resolve as column names.
			DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(arrOpportunityPhases,typeof(OpportunityPhasesDetail));

			this.ddlPhaseID2.DataTextField="sPhaseName";
			this.ddlPhaseID2.DataValueField="nOpportunityPhaseID";

			this.ddlPhaseID2.DataSource=dt;
			this.ddlPhaseID2.DataBind();
		}


		/// <summary>
		/// 保存客户机会信息
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ButtonSave();
		}

		/// <summary>
		/// 更新客户机会信息
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Edit only enables the inputs and switches to the Save/Cancel buttons; nothing is
			// written until Save.
			this.unLockmyUC();
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListSaveAndCancel();
		}

		/// <summary>
		/// 客户机会信息取消更新
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Cancel discards the edits by reloading the stored values.
			DataRefresh();
			LockmyUC();
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListUpdate();
		}

		/// <summary>
		///锁住客户机会信息
		/// </summary>
		public void LockmyUC()
		{
			// Only the three editable inputs are toggled; the ID text boxes are left as they are.
			this.txtsFeedbackMind.Enabled = false;
			this.txtdlSubjectiveRate.Enabled = false;
			this.ddlPhaseID2.Enabled = false;

		}
		/// <summary>
		/// 客户机会信息取消锁住
		/// </summary>
		public void unLockmyUC()
		{
			this.txtsFeedbackMind.Enabled = true;
			this.txtdlSubjectiveRate.Enabled = true;
			this.ddlPhaseID2.Enabled = true;
		}

		/// <summary>
		/// 如果客户机会信息不能读取不能操作
		/// </summary>
		private void HidedTable()
		{
			pnlOpportunityaInfo.Visible = false;
			this.myUCButtonList.Visible = false;
		}
		/// <summary>
		/// 调用保存方法
		/// </summary>
		public void ButtonSave()
		{
			this.Update();
		}

		/// <summary>
		///更新客户机会信息
		/// </summary>
		private void Update()
		{
			// When validation fails, nothing is saved and the inputs stay unlocked; the end trace
			// is still written.
			if( this.Page.IsValid )
			{
				int nCustomerID = int.Parse(this.txtnCustomerID.Text);
				int nProjectID = int.Parse(this.txtnProjectID.Text);
				
				TraceDebug.nWriteLog(3,"客户信息（客户客户机会信息页面层）","Update()更新客户机会信息信息","****************************Start");
				CheckData myCheckData=new CheckData();

				CustomerOpportunityPhaseDB myCustomerOpportunityPhaseDB=new CustomerOpportunityPhaseDB();
				CustomerOpportunityPhaseDetail myCustomerOpportunityPhaseDetail=new CustomerOpportunityPhaseDetail();
				// The existing row is loaded first so that fields not edited here keep their
				// stored values; if there is none, a blank detail is filled and sent to the same
				// update call.
				CustomerOpportunityPhaseDetail[] myArrCustomerOpportunityPhaseDetail=myCustomerOpportunityPhaseDB.GetCustomerOpportunityPhaseInfo("*", "nCustomerID","="+nCustomerID.ToString());
				TraceDebug.nWriteLog(0,"客户信息页面层（客户机会信息）：","GetCustomerOpportunityPhaseInfo()返回值%%%%%%%:",myArrCustomerOpportunityPhaseDetail,typeof(CustomerOpportunityPhaseDetail));
			
				if(myArrCustomerOpportunityPhaseDetail != null && myArrCustomerOpportunityPhaseDetail.Length > 0)
					myCustomerOpportunityPhaseDetail = myArrCustomerOpportunityPhaseDetail[0];
				myCustomerOpportunityPhaseDetail.nCustomerID=nCustomerID;
				myCustomerOpportunityPhaseDetail.nOperatorID=int.Parse(Session["nUserID"].ToString());
				myCustomerOpportunityPhaseDetail.dtUpdateDate=DateTime.Now.Date;

				// Text that is not a decimal is saved as 0; "35" is saved as 0.35.
				if(myCheckData.IfStrToDecimal(this.txtdlSubjectiveRate.Text))	
					myCustomerOpportunityPhaseDetail.dlSubjectiveRate=decimal.Parse(this.txtdlSubjectiveRate.Text)/100;
				else	
					myCustomerOpportunityPhaseDetail.dlSubjectiveRate=0;
				myCustomerOpportunityPhaseDetail.sFeedbackMind=this.txtsFeedbackMind.Text;
				// With no selected item, the phase fields keep their loaded values.
				if(this.ddlPhaseID2.SelectedIndex>=0)
				{
					myCustomerOpportunityPhaseDetail.nOpportunityPhaseID=int.Parse(this.ddlPhaseID2.SelectedItem.Value);
					myCustomerOpportunityPhaseDetail.sOpportunityPhaseName=this.ddlPhaseID2.SelectedItem.Text;
				}
				TraceDebug.nWriteLog(0,"客户信息页面层（客户机会信息）：","Update()入口参数$$$$$$$$$$$$$$$:",myCustomerOpportunityPhaseDetail,typeof(ActionProcessesDetail));

				OperatorDetail myOperatorDetail=new OperatorDetail();
				// Operator details come from session, not from the ID text boxes, so these session
				// keys must be present.
				myOperatorDetail.nCompanyID=int.Parse(Session["nCompanyID"].ToString());
				myOperatorDetail.nOperatorID=int.Parse(Session["nUserID"].ToString());
				myOperatorDetail.nProjectID=int.Parse(Session["nProjectID"].ToString());
				myOperatorDetail.sOperatorCode=(Session["sOperatorCode"].ToString());
				myOperatorDetail.dtOperatorDate=DateTime.Now.Date;
				
				OpportunityPhasesMng myOpportunityPhasesMng=new OpportunityPhasesMng();
				int nResult=myOpportunityPhasesMng.nUpdateCustomerOpportunityPhase(myCustomerOpportunityPhaseDetail,myOperatorDetail);
				TraceDebug.nWriteLog(0,"客户信息页面层（客户机会信息）：","Update()&&&&&&&&&&&&&&&","Return: "+nResult.ToString());
						
				// 0 means success and the page reloads; any other code is looked up and its
				// description is shown in a script alert written into the response.
				if(nResult==0)
					this.DataRefresh();
				else
				{	
					//调用错误报告接口
					ErrorInformationsDB myErrorInformationsDB=new ErrorInformationsDB();
					ErrorInformationsDetail myErrorInformationsDetail=myErrorInformationsDB.GetErrorInformationsInfo(nResult);
					string strErrors="<script language= javascript>alert('操作数据库错误："+myErrorInformationsDetail.sErrorDescription+"');</script>";
					Response.Write(strErrors);
				}
				// Inputs are locked again whether the update succeeded or not.
				LockmyUC();
			}
			TraceDebug.nWriteLog(3,"客户信息（客户客户机会信息页面层）","Update()更新客户机会信息信息","****************************End");
		}
	}
}
