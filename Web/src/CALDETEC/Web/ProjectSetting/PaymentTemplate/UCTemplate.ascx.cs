/*
 * Edits the header fields of one payment template for its host PaymentTemplate page. The host
 * calls NewRecord to clear the form for an insert, or DataRefash to load a saved template; each
 * sets txtSaveStatus to "AddNew" or "Modify", and ButtonSave later reads that flag to choose
 * Insert or Update. A successful save reloads the form through DataRefash and asks the host to
 * rebind its grid. A failed save looks up the returned code in the error table and shows its
 * description in a script alert. Changes to the template type are passed on to the host page.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.BusinessRules;
using CALDETEC.Web.Toolkit;
using CALDETEC.Common.Debug;
namespace CALDETEC.Web.ProjectSetting.PaymentTemplate
{
	/// <summary>
	///		UCTemplate 的摘要说明。
	/// </summary>
	public abstract class UCTemplate : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.Label lblsProjectName;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		/// <summary>
		/// Holds the save mode across postbacks; ButtonSave treats any value other than "AddNew" as
		/// an update.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		protected System.Web.UI.WebControls.Label lblTempleteName;
		protected System.Web.UI.WebControls.TextBox txtsTempleteName;
		protected System.Web.UI.WebControls.Label lblTempleteCode;
		protected System.Web.UI.WebControls.TextBox txtsTempleteCode;
		protected System.Web.UI.WebControls.Label lblTempleteType;
		protected System.Web.UI.WebControls.DropDownList ddlTempleteType;
		protected System.Web.UI.WebControls.Label lblEstablishTime;
		protected System.Web.UI.WebControls.TextBox txtdtEstablishTime;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvsTempLateName;
		/// <summary>
		/// Id of the template being edited: NewRecord sets "0" and DataRefash sets the loaded id.
		/// Update and Delete do nothing when this text is not an integer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnTemplateID;
		protected System.Web.UI.WebControls.ValidationSummary vds1;
		/// <summary>
		/// Only NewRecord fills this box, and Insert parses it with int.Parse, so an insert must
		/// follow a NewRecord call.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtProductType;

		/// <summary>
		/// Assigned in OnInit by casting Page, so this control can only sit on a PaymentTemplate
		/// page; on any other page the cast throws.
		/// </summary>
		public PaymentTemplate ParentPage;    //定义实际指向UCTemplate的父窗口PaymentTemplate的接口
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// Runs during init, so the host reference is set before Load and before any event
			// handler that uses it.
			ParentPage = (PaymentTemplate)Page;
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlTempleteType.SelectedIndexChanged += new System.EventHandler(this.ddlTempleteType_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Reads the template by id and fills the form from it. The project name comes from the
		/// caller because the record supplies only the project id. The type is then selected in the
		/// dropdown and sent to the host, and the host's checkedIbtMyUCPTA runs after it. Setting
		/// "Modify" last makes the next ButtonSave an update.
		/// </summary>
		public void DataRefash(int nTemplateID, string sProjectName)
		{
			PaymentTemplateDB mydb = new PaymentTemplateDB();
			PaymentTemplateDetail md = mydb.GetPaymentTemplateInfo(nTemplateID);
			lblsProjectName.Text = sProjectName;
			txtnProjectID.Text = md.nProjectID.ToString();
			txtnTemplateID.Text = nTemplateID.ToString();
			txtsTempleteName.Text = md.sTemplateName;
			txtsTempleteCode.Text = md.sTemplateCode;
			txtdtEstablishTime.Text = md.dtEstablishTime.ToShortDateString();
			DropDownlistSelected(md.nTemplateTypeID);
			ParentPage.SetTemplateType(md.nTemplateTypeID.ToString());
			ParentPage.checkedIbtMyUCPTA();
			txtSaveStatus.Text = "Modify";//修改记录
		}

		/// <summary>
		/// Selects the first item whose value parses to nID; -1 only clears the selection, and so
		/// does an id with no matching item. Types "2" and "3" also call the host's
		/// SetIbtMyUCPTA(true); any other type makes no call, so that host state is not reset here.
		/// Every item value must parse as an int, or int.Parse throws.
		/// </summary>
		private void DropDownlistSelected(int nID)
		{
			if(nID!=-1)
			{
				// Clearing first matters because setting Items[i].Selected alone would leave an
				// earlier selection marked too, and a DropDownList with two selected items throws
				// when it renders.
				ddlTempleteType.SelectedIndex=-1;
				for(int i=0 ;i<this.ddlTempleteType.Items.Count;i++)
				{
					if(nID==int.Parse(this.ddlTempleteType.Items[i].Value.ToString()))
					{
						ddlTempleteType.Items[i].Selected=true;
						if(ddlTempleteType.Items[i].Value=="2" ||ddlTempleteType.Items[i].Value=="3")
							ParentPage.SetIbtMyUCPTA(true);
						break;
					}
				}
			}
			else
			{
				ddlTempleteType.SelectedIndex=-1;
			}
		}

		/// <summary>
		/// Prepares a blank insert: template id "0", empty name and code, and today's date. The
		/// dropdown selection is left as it was.
		/// </summary>
		public void NewRecord(int nProjectID, string sProjectName, int nProductType)
		{
			lblsProjectName.Text = sProjectName;
			txtnProjectID.Text = nProjectID.ToString();
			txtProductType.Text = nProductType.ToString();
			txtnTemplateID.Text = "0";
			txtsTempleteName.Text = "";
			txtsTempleteCode.Text = "";
			txtdtEstablishTime.Text = System.DateTime.Now.Date.ToShortDateString(); 
			txtSaveStatus.Text = "AddNew";
		}

		/// <summary>
		/// The text boxes get both Enabled and ReadOnly; a DropDownList has no ReadOnly, so it is
		/// only disabled. unLockmyUC reverses exactly these seven settings.
		/// </summary>
		public void LockmyUC()
		{
			txtsTempleteName.Enabled = false;
			txtsTempleteCode.Enabled = false;
			txtdtEstablishTime.Enabled = false;
			ddlTempleteType.Enabled = false;
			txtsTempleteName.ReadOnly = true;
			txtsTempleteCode.ReadOnly = true;
			txtdtEstablishTime.ReadOnly = true;
		}
		

		public void unLockmyUC()
		{
			txtsTempleteName.Enabled = true;
			txtsTempleteCode.Enabled = true;
			txtdtEstablishTime.Enabled = true;
			ddlTempleteType.Enabled = true;
			txtsTempleteName.ReadOnly = false;
			txtsTempleteCode.ReadOnly = false;
			txtdtEstablishTime.ReadOnly = false;
		}

		/// <summary>
		/// Called by the host's save button; the mode comes from the flag that NewRecord or
		/// DataRefash wrote.
		/// </summary>
		public void ButtonSave()
		{
			if(txtSaveStatus.Text == "AddNew")
			{
				Insert();
			}
			else
			{
				Update();
			}
		}

		/// <summary>
		/// Returns early when page validators fail or the type is not 1, 2 or 3. Project id and
		/// establish date are copied only when they parse; otherwise md keeps its defaults.
		/// Operator details come from four session keys, and if any key is missing the ToString
		/// call throws before the save. A positive result is the new template id; zero or below is
		/// treated as an error code.
		/// </summary>
		private void Insert()
		{
			if(!this.Page.IsValid) 
			{
				return;
			}
			//追加
			int nTempLateType=int.Parse(ddlTempleteType.SelectedItem.Value.ToString());
			// For example, an item value of 4 shows the alert and nothing is saved.
			if((nTempLateType!=1)&&(nTempLateType!=2)&&(nTempLateType!=3))
			{
				Response.Write("<script language=javascript>alert('请选择付款方案类别');</script>");
				return;
			}

			//保存新记录
			PaymentTemplateDetail md = new PaymentTemplateDetail();
			md.nProductType= int.Parse(txtProductType.Text);
			if(new CheckData().IfStrToInt(txtnProjectID.Text) == true)
			{
				md.nProjectID = int.Parse(txtnProjectID.Text);
			}
			md.sTemplateName = txtsTempleteName.Text;
			md.sTemplateCode = txtsTempleteCode.Text;
			if(new CheckData().IfStrtoDateTime(txtdtEstablishTime.Text) ==true )
			{
				md.dtEstablishTime = DateTime.Parse(txtdtEstablishTime.Text);
			}
			md.nTemplateTypeID = nTempLateType;
			md.sTemplateType = ddlTempleteType.SelectedItem.Text.ToString();

			OperatorDetail myOperator = new OperatorDetail();
			myOperator.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			myOperator.nOperatorID = int.Parse(Session["nUserID"].ToString());
			myOperator.nProjectID = int.Parse(Session["nProjectID"].ToString());
			myOperator.sOperatorCode = Session["sOperatorCode"].ToString();
			myOperator.dtOperatorDate = System.DateTime.Now.Date;
			
			PaymentTemplateMng mybll = new PaymentTemplateMng();
			int nInsertResult = mybll.nInsertPaymentTemplate(md, myOperator);

			string msProjectName = lblsProjectName.Text;
			TraceDebug.nWriteLog(0, "付款模式设置（页面层）", "Insert()", md, typeof(PaymentTemplateDetail));
			int mnProjectID = int.Parse(txtnProjectID.Text);

			// With result 57 the form reloads template 57, the host grid is rebound and the form
			// is locked; with result -3 the error description for code -3 is shown.
			if (nInsertResult > 0)
			{
					//执行成功，参数回退					
					DataRefash(nInsertResult, msProjectName);	
				ParentPage.RefrashDataGridBind(mnProjectID, "1");//执行成功后刷新下拉框中的列表
				LockmyUC();
			}
			else
			{
				//执行失败，弹出错误对话框
					ErrorInformationsDB mydb = new ErrorInformationsDB();
					ErrorInformationsDetail md1 = mydb.GetErrorInformationsInfo(nInsertResult);
					string sErrorString = "<script language= " + "javascript>alert('"
						+ "操作数据库错误：" + md1.sErrorDescription + "');</script>";
					Response.Write(sErrorString);
			}
		}

		/// <summary>
		/// Loads the stored record first and overwrites only the fields on the form, so other
		/// stored values are kept. Unlike Insert, success is result 0, and any other value is an
		/// error code. The form is not locked afterward, and a non-integer template id makes the
		/// whole method do nothing.
		/// </summary>
		private void Update()
		{
			if(!this.Page.IsValid) 
			{
				return;
			}
			//编辑
			int nTempLateType=int.Parse(ddlTempleteType.SelectedItem.Value.ToString());
			if((nTempLateType!=1)&&(nTempLateType!=2)&&(nTempLateType!=3))
			{
				Response.Write("<script language=javascript>alert('请选择付款方案类别');</script>");
				return;
			}
			//获取记录内容
			if(new CheckData().IfStrToInt(txtnTemplateID.Text) == true)
			{
				int n = int.Parse(txtnTemplateID.Text);
				PaymentTemplateDetail md = new PaymentTemplateDB().GetPaymentTemplateInfo(n);
				// Copies the id onto the loaded object so that the update call carries the
				// template being edited.
				md.nTemplateID = n;

				if(new CheckData().IfStrToInt(txtnProjectID.Text) == true)
				{
					md.nProjectID = int.Parse(txtnProjectID.Text);
				}
				md.sTemplateName = txtsTempleteName.Text;
				md.sTemplateCode = txtsTempleteCode.Text;
				if(new CheckData().IfStrtoDateTime(txtdtEstablishTime.Text) ==true )
				{
					md.dtEstablishTime = DateTime.Parse(txtdtEstablishTime.Text);
				}
				md.nTemplateTypeID = nTempLateType;
				md.sTemplateType = ddlTempleteType.SelectedItem.Text;

				OperatorDetail myOperator = new OperatorDetail();
				myOperator.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
				myOperator.nOperatorID = int.Parse(Session["nUserID"].ToString());
				myOperator.nProjectID = int.Parse(Session["nProjectID"].ToString());
				myOperator.sOperatorCode = Session["sOperatorCode"].ToString();
				myOperator.dtOperatorDate = System.DateTime.Now.Date;

				// Level-3 trace lines bracket the business call with start and end markers and
				// record both the input object and the result.
				TraceDebug.nWriteLog(3, "付款模式设置（页面层）", "Update()更新模版基本资料：", "$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$Start");
				TraceDebug.nWriteLog(3, "付款模式设置（页面层）", "Update()更新模版基本资料入口参数：", md, typeof(PaymentTemplateDetail));
				
				//更新操作
				PaymentTemplateMng mybll = new PaymentTemplateMng();
				int nUpdateResult = mybll.nUpdatePaymentTemplate(md, myOperator);

				TraceDebug.nWriteLog(3, "付款模式设置（页面层）", "Update()更新模版基本资料返回参数：", "nUpdateResult=" + nUpdateResult.ToString());
				TraceDebug.nWriteLog(3, "付款模式设置（页面层）", "Update()更新模版基本资料：", "$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$End");

				string msProjectName = lblsProjectName.Text;
				int mnProjectID = int.Parse(txtnProjectID.Text);

				if (nUpdateResult == 0)
				{
					//执行成功，参数回退					
					DataRefash(n, msProjectName);	
					ParentPage.RefrashDataGridBind(mnProjectID, "1");//执行成功后刷新下拉框中的列表
				}
				else
				{
					//执行失败，弹出错误对话框
					ErrorInformationsDB mydb = new ErrorInformationsDB();
					ErrorInformationsDetail md1 = mydb.GetErrorInformationsInfo(nUpdateResult);
					string sErrorString = "<script language= " + "javascript>alert('"
						+ "操作数据库错误：" + md1.sErrorDescription + "');</script>";
					Response.Write(sErrorString);
				}
			}
		}
		/// <summary>
		/// Public so the host can call it. It runs no validation or type check. On result 0 only
		/// the host grid is rebound; the form keeps showing the deleted record's fields.
		/// </summary>
		public void Delete()
		{
			if(new CheckData().IfStrToInt(txtnTemplateID.Text) == true)
			{
				int n = int.Parse(txtnTemplateID.Text);
				OperatorDetail myOperator = new OperatorDetail();
				myOperator.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
				myOperator.nOperatorID = int.Parse(Session["nUserID"].ToString());
				myOperator.nProjectID = int.Parse(Session["nProjectID"].ToString());
				myOperator.sOperatorCode = Session["sOperatorCode"].ToString();
				myOperator.dtOperatorDate = System.DateTime.Now.Date;

				PaymentTemplateMng mybll = new PaymentTemplateMng();
				int nDeleteResult = mybll.nDeletePaymentTemplate(n, myOperator);

				string msProjectName = lblsProjectName.Text;
				int mnProjectID = int.Parse(txtnProjectID.Text);
				
				TraceDebug.nWriteLog(0, "付款模式设置（页面层）", "Delete()", "nTemplateID=" + n.ToString() + "nDeleteResult=" + nDeleteResult.ToString());
				if(nDeleteResult == 0)
				{

					ParentPage.RefrashDataGridBind(mnProjectID, "1");//执行成功后刷新下拉框中的列表
					
				}
				else
				{
					//执行失败，弹出错误对话框
					ErrorInformationsDB mydb = new ErrorInformationsDB();
					ErrorInformationsDetail md1 = mydb.GetErrorInformationsInfo(nDeleteResult);
					string sErrorString = "<script language= " + "javascript>alert('"
						+ "操作数据库错误：" + md1.sErrorDescription + "');</script>";
					Response.Write(sErrorString);
				}
			}
		}

		/// <summary>
		/// Sends the raw item value to the host and re-runs its check. Unlike DropDownlistSelected,
		/// it does not call SetIbtMyUCPTA.
		/// </summary>
		private void ddlTempleteType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ParentPage.SetTemplateType(ddlTempleteType.SelectedItem.Value);
			ParentPage.checkedIbtMyUCPTA();
		}
	}
}
