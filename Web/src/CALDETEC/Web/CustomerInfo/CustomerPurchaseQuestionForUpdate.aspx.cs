/*
 * Shows a customer's existing purchase questionnaire answers (answer type 4) and lets them be
 * edited and saved. On every request GetAndSetParameter reads nCustomerID from the query, finds
 * that customer's answer sheet and calls InitAnswer, which loads the sheet's questions and has
 * DisplayAnswer rebuild tabAnswerArea: a text row plus an option row per question, holding a
 * CheckBoxList or RadioButtonList. Hidden text boxes carry the sheet and customer IDs across
 * postbacks. The table is rebuilt in the same order on every request, so ASP.NET can put posted
 * selections back into the new lists before a Save click runs ButtonSave. ButtonSave walks the
 * table, joins the selected option IDs into a comma list, updates the sheet and sends the browser
 * back to CustomerPurchaseQuestion.aspx with a script.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CALDETEC.Web.CustomerInfo
{
	/// <summary>
	/// 客户问卷
	/// </summary>
	public class CustomerPurchaseQuestionForUpdate : PageBase
	{
		/// <summary>
		/// Filled only by code at run time, on every request; ButtonSave reads the selections back
		/// out of its cells.
		/// </summary>
		protected System.Web.UI.WebControls.Table tabAnswerArea;
		/// <summary>
		/// These text boxes hold the IDs and the sheet values between requests; ButtonSave and
		/// ibtCancel_Click read them rather than the query string.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnQuestionSheetID;
		protected System.Web.UI.WebControls.TextBox txtnAnswerSheetID;
		protected System.Web.UI.WebControls.TextBox txtnCustomerID;
		protected System.Web.UI.WebControls.TextBox txtsSheetSubject;
		protected System.Web.UI.WebControls.TextBox txtdtAnswerDate;
		protected System.Web.UI.WebControls.TextBox nCustomerAnswerType;
		protected System.Web.UI.WebControls.TextBox txtnCustomerAnswerType;
		protected System.Web.UI.WebControls.Panel pnlCustomerQuestionnaire;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		/// <summary>
		/// Declared as a plain UserControl, so every use casts it to
		/// CALDETEC.Web.Include.UCButtonList to reach its buttons and methods.
		/// </summary>
		protected System.Web.UI.UserControl myUCButtonList;
		#region 页面载入并初始化数据

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The button images are changed only on the first load; the control keeps that state
			// itself on postbacks.
			if(!Page.IsPostBack)
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ChangeImgUrl();
			// Runs on postbacks as well, because the question table is built by code and must
			// exist again before the click handlers read it.
			this.GetAndSetParameter();
		}
		#endregion

		#region 初始化页面

		#region Web 窗体设计器生成的代码

		/// <summary>
		/// Handlers are attached here, before Load, so that the user control's image-button clicks
		/// reach this page in the same request.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click += new ImageClickEventHandler(this.ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click +=  new ImageClickEventHandler(this.ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click += new ImageClickEventHandler(this.ibtUpdate_Click);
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

		#endregion

		#region 取客座资料
		/// <summary>
		/// Fills the hidden fields from the query string and the stored answer sheet, then draws
		/// the answers and switches the button bar; when no customer or sheet is found, the table
		/// stays empty.
		/// </summary>
		private void GetAndSetParameter()
		{
			// Fixed at 4; it is written to the hidden field and used as the second filter in the
			// sheet lookup below.
			int nCustomerAnswerType = 4;//2生态  3客座资料 4老客购买
			int nCustomerID = 0;//客座ID
			
			//参数1客座类型
			this.txtnCustomerAnswerType.Text = nCustomerAnswerType.ToString();
			//参数2客座ID
			if(Request.Params["nCustomerID"] !=null)
				nCustomerID = int.Parse(Request.Params["nCustomerID"].ToString());
			// Stays 0 when the query has no nCustomerID; a value that is not numeric makes
			// int.Parse throw before anything is drawn.
			this.txtnCustomerID.Text = nCustomerID.ToString();
			
			// An ID of 0 or less skips the lookup entirely, leaving the page with no questions.
			if(nCustomerID>0)//存在客座
			{
				// Each condition value carries its own operator, so "=" plus the ID gives e.g.
				// "=57" for nCustomerID 57; names and values are paired by index.
				string[] sFields = new string[1];
				string[] sConditionNames = new string[2];
				string[] sConditionValues = new string[2];
				sFields[0] = "*";
				sConditionNames[0] = "nCustomerID";
				sConditionValues[0] = "="+nCustomerID.ToString();
				sConditionNames[1] = "nCustomerAnswerType";
				sConditionValues[1] = "="+nCustomerAnswerType.ToString();
				
				CALDETEC.DataAccess.AnswerSheetsDB myAnswerSheetsDB = new CALDETEC.DataAccess.AnswerSheetsDB();
				CALDETEC.Common.Data.AnswerSheetsDetail[] myAnswerSheetsDetail = myAnswerSheetsDB.GetAnswerSheetsInfo(sFields, sConditionNames, sConditionValues);
				
				// When several sheets match, only the first one returned is used.
				if(myAnswerSheetsDetail!=null && myAnswerSheetsDetail.Length>0)
				{
					String strSheetSubject = "";
	
					String myAnswerDate = System.DateTime.Now.Date.ToShortDateString();
					int nQuestionSheetID = 0;
					// Starts at -1 and is replaced by the stored sheet's ID just below.
					int nAnswerSheetID = -1;//防止重复显示
									
					nQuestionSheetID = myAnswerSheetsDetail[0].nQuestionSheetID;
					txtnQuestionSheetID.Text = nQuestionSheetID.ToString();
					myAnswerDate = myAnswerSheetsDetail[0].dtAnswerDate.ToShortDateString();
					txtsSheetSubject.Text = strSheetSubject;
					strSheetSubject = myAnswerSheetsDetail[0].sSheetSubject;
					nAnswerSheetID = myAnswerSheetsDetail[0].nAnswerSheetID;
					// The sheet ID saved here is not read by ButtonSave, which looks the sheet up
					// again by question sheet and customer.
					txtnAnswerSheetID.Text = nAnswerSheetID.ToString();
					//初始化显示答卷
					InitAnswer(nQuestionSheetID,nAnswerSheetID,true);
			
					//初始化按钮界面
					((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListSaveAndCancel();
				}
			}
		}

		#endregion

		#region 初始化显示答卷
		//List类型,未选择项
		private CheckBoxList chkInit(DataTable myTable)
		{
			//显示答卷题目
			CheckBoxList myCheckBoxList = new CheckBoxList();
			// Builds a four-per-row checkbox list from option rows and preselects every row whose
			// nChecked is 1; nChecked must parse as an integer or int.Parse throws.
			myCheckBoxList.EnableViewState=true;
			myCheckBoxList.RepeatDirection=RepeatDirection.Horizontal;
			myCheckBoxList.RepeatColumns=4;
			
			foreach(DataRow myRow in myTable.Rows)
			{
				ListItem myListItem = new ListItem();
				myListItem.Value = myRow["nOptionID"].ToString();
				myListItem.Text = myRow["sOptionText"].ToString();
				if(int.Parse(myRow["nChecked"].ToString())==1)
					myListItem.Selected = true;
				myCheckBoxList.Items.Add(myListItem);
			}
			return myCheckBoxList;
		}
		//List类型,保存后再显示答卷时调用
		private CheckBoxList chkInitForPostBack(DataTable myTable)
		{
			//显示答卷题目
			CheckBoxList myCheckBoxList = new CheckBoxList();
			// Same list without any preselection, used on postbacks so the selected state comes
			// only from the posted form data rather than from the stored answers.
			myCheckBoxList.EnableViewState=true;
			myCheckBoxList.RepeatDirection=RepeatDirection.Horizontal;
			myCheckBoxList.RepeatColumns=4;
			
			foreach(DataRow myRow in myTable.Rows)
			{
				ListItem myListItem = new ListItem();
				myListItem.Value = myRow["nOptionID"].ToString();
				myListItem.Text = myRow["sOptionText"].ToString();
				myCheckBoxList.Items.Add(myListItem);
			}
			return myCheckBoxList;
		}

		//RadioButtonList类型,未选择项
		private RadioButtonList rbtInit(DataTable myTable)
		{
			//显示答卷题目
			RadioButtonList myRadioButtonList = new RadioButtonList();
			// Radio version of chkInit: rows with nChecked equal to 1 start selected, and the list
			// shows four options per row.
			myRadioButtonList.EnableViewState=true;
			myRadioButtonList.RepeatDirection=RepeatDirection.Horizontal;
			myRadioButtonList.RepeatColumns=4;

			foreach(DataRow myRow in myTable.Rows)
			{
				ListItem myListItem = new ListItem();
				myListItem.Value = myRow["nOptionID"].ToString();
				myListItem.Text = myRow["sOptionText"].ToString();
				if(int.Parse(myRow["nChecked"].ToString())==1)
					myListItem.Selected = true;
				myRadioButtonList.Items.Add(myListItem);
			}
			return myRadioButtonList;
		}

		//RadioButtonList类型,保存后再显示答卷时调用
		private RadioButtonList rbtInitForPostBack(DataTable myTable)
		{
			//显示答卷题目
			RadioButtonList myRadioButtonList = new RadioButtonList();
			// Radio version of chkInitForPostBack: no item is preselected, so on a postback the
			// posted choice decides the selection.
			myRadioButtonList.EnableViewState=true;
			myRadioButtonList.RepeatDirection=RepeatDirection.Horizontal;
			myRadioButtonList.RepeatColumns=4;

			foreach(DataRow myRow in myTable.Rows)
			{
				ListItem myListItem = new ListItem();
				myListItem.Value = myRow["nOptionID"].ToString();
				myListItem.Text = myRow["sOptionText"].ToString();
				myRadioButtonList.Items.Add(myListItem);
			}
			return myRadioButtonList;
		}
		//显示答卷
		public void InitAnswer(int nQuestionSheetID,int nAnswerSheetID,bool IsEnable)
		{
			// Loads every item of question sheet nQuestionSheetID and passes them as a DataTable
			// to DisplayAnswer; failures are only logged, so a failed load leaves the table
			// without rows.
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户问卷页面层）","InitAnswer()","显示答卷**********************************Start！");
			//****************显示问卷问题答案区***************************
			string[] sFields = new string[1];
			string[] sConditionNames = new string[1];
			string[] sConditionValues = new string[1];
			sFields[0] = "*";
			sConditionNames[0] = "nQuestionSheetID";
			sConditionValues[0] = "="+nQuestionSheetID.ToString();
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户问卷页面层）","InitAnswer()显示答卷入口参数字段名称：",sFields);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户问卷页面层）","InitAnswer()显示答卷入口参数条件名：",sConditionNames);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户问卷页面层）","InitAnswer()显示答卷入口参数条件值：",sConditionValues);

			try
			{
				CALDETEC.Common.Data.QuestionSheetItemsDetail[] myQuestionSheetItemsDetail = new CALDETEC.DataAccess.QuestionSheetItemsDB().GetQuestionSheetItemsInfo(sFields, sConditionNames, sConditionValues);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户问卷页面层)","CustomerQuestionnaire/InitAnswer()显示答卷",myQuestionSheetItemsDetail,typeof(CALDETEC.Common.Data.QuestionSheetItemsDetail));

				// A null result skips drawing altogether.
				if(myQuestionSheetItemsDetail!=null) 
				{
					System.Data.DataTable myDataTable = new DataTable();	//创建一张表
					try
					{
						// If conversion fails, the empty table created above is kept, and
						// DisplayAnswer then adds no rows.
						myDataTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(myQuestionSheetItemsDetail,typeof(CALDETEC.Common.Data.QuestionSheetItemsDetail));
					}
					catch
					{
						CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户问卷页面层)","CustomerQuestionnaire/rConvertArraryToDataTable()：","数据转换卷操作错误！");
					}
					finally
					{
						// Sits in finally, so DisplayAnswer always runs once the item array is not
						// null, even when the conversion throws.
						DisplayAnswer(myDataTable,nAnswerSheetID,IsEnable);
					}
				}
			}
			catch
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户问卷页面层)","CustomerQuestionnaire/InitAnswer()显示答卷：","取问卷操作错误！");
			}
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户问卷页面层）","InitAnswer()","显示答卷**********************************END！");
		}

		//显示答卷
		private void DisplayAnswer(DataTable myTable,int nAnswerSheetID,bool IsEnable)
		{
			// For each question row, adds a shaded row with the question text and then a white row
			// with its option list, each padded to three cells with blank cells. IsEnable sets
			// whether the lists can be changed.
			CheckBoxList cboQuestion;
			RadioButtonList rboQuestion;

			int nQuestionID;
			string sQuestionText;
			// Type 2 draws a CheckBoxList; every other value draws a RadioButtonList.
			int nQuestionType;//1单选;2多选
			int nOrderNo;
			TableRow myOneRow;
			TableCell myOneCell;

			foreach(DataRow myRow in myTable.Rows)
			{
				// The columns nQuestionID, sQuestionText, nQuestionType and nOrderNo must exist
				// and the numeric ones must parse, or the loop throws.
				nQuestionID = int.Parse(myRow["nQuestionID"].ToString());
				sQuestionText =myRow["sQuestionText"].ToString();
				nQuestionType = int.Parse(myRow["nQuestionType"].ToString());
				nOrderNo = int.Parse(myRow["nOrderNo"].ToString());

				myOneRow = new TableRow();
				myOneRow.BackColor = Color.FromName("#EFFEFA");
				myOneRow.EnableViewState = true;
				myOneCell = new TableCell();
				myOneCell.EnableViewState = true;
				myOneCell.Controls.Add(new LiteralControl(sQuestionText));
				myOneRow.Cells.Add(myOneCell);
				myOneCell = new TableCell();
				myOneCell.EnableViewState = true;
				myOneCell.Controls.Add(new LiteralControl(" "));
				myOneRow.Cells.Add(myOneCell);
				myOneCell = new TableCell();
				myOneCell.EnableViewState = true;
				myOneCell.Controls.Add(new LiteralControl(" "));
				myOneRow.Cells.Add(myOneCell);
				tabAnswerArea.Rows.Add(myOneRow);
					
				//显示答卷显示项
				System.Data.DataTable myDataTable = new DataTable();	//显示答卷项表
				string[] sAnswerFields = new string[1];
				string[] sConditionAnswerNames = new string[2];
				string[] sConditionAnswerValues = new string[2];
				sAnswerFields[0] = "*";
				sConditionAnswerNames[0] = "nAnswerSheetID";
				sConditionAnswerNames[1] = "nAnswerQuestionID";
				// Options for this question are looked up by both answer sheet and question, e.g.
				// "=12" and "=305", one query per question.
				sConditionAnswerValues[0] = "=" + nAnswerSheetID.ToString();
				sConditionAnswerValues[1] = "=" + nQuestionID.ToString();
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户问卷页面层）","GetAnswerSelectsInfo()入口参数字段名称：",sAnswerFields);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户问卷页面层）","GetAnswerSelectsInfo()入口参数条件名：",sConditionAnswerNames);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户问卷页面层）","GetAnswerSelectsInfo()入口参数条件值：",sConditionAnswerValues);
				try
				{
					CALDETEC.Common.Data.AnswerSelectsDetail[] myAnswerSelectsDetailArray = new CALDETEC.DataAccess.AnswerSelectsDB().GetAnswerSelectsInfo(sAnswerFields, sConditionAnswerNames, sConditionAnswerValues);
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户问卷页面层)","CustomerQuestionnaire/GetAnswerSelectsInfo()显示答卷题目",myAnswerSelectsDetailArray,typeof(CALDETEC.Common.Data.AnswerSelectsDetail));

					// A null result, a failed query or a failed conversion all leave myDataTable
					// empty, so that question is drawn with an option list that has no items.
					if(myAnswerSelectsDetailArray!=null) 
					{
						try
						{
							myDataTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(myAnswerSelectsDetailArray,typeof(CALDETEC.Common.Data.AnswerOptionsDetail));
						}
						catch
						{
							CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户问卷页面层)","CustomerQuestionnaire/rConvertArraryToDataTable()：","显示答卷题目数据转换卷操作错误！");
						}
					}
				}
				catch
				{
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户问卷页面层)","CustomerQuestionnaire/GetAnswerOptionsInfo()显示答卷题目：","答卷题目操作错误！");
				}
				myOneRow = new TableRow();
				myOneRow.BackColor = Color.White;
				myOneRow.EnableViewState = true;
				myOneCell = new TableCell();
				myOneCell.EnableViewState = true;

				if(nQuestionType==2)
				{
					// On the first load the stored choices are shown through nChecked; on
					// postbacks the lists are built unselected so the user's posted choices fill
					// them.
					if(!IsPostBack) 
						cboQuestion = this.chkInit(myDataTable);
					else
						cboQuestion = this.chkInitForPostBack(myDataTable);
					cboQuestion.EnableViewState = true;
					// IsEnable comes from InitAnswer's caller; GetAndSetParameter passes true, so
					// the lists can be edited.
					cboQuestion.Enabled = IsEnable;
					myOneCell.Controls.Add(cboQuestion);
				}
				else
				{
					if(!IsPostBack)
						rboQuestion = this.rbtInit(myDataTable);
					else
						rboQuestion = this.rbtInitForPostBack(myDataTable);
					rboQuestion.EnableViewState = true;
					rboQuestion.Enabled = IsEnable;
					myOneCell.Controls.Add(rboQuestion);
				}
				myOneRow.Cells.Add(myOneCell);
				myOneCell = new TableCell();
				myOneCell.EnableViewState = true;
				myOneCell.Controls.Add(new LiteralControl(" "));
				myOneRow.Cells.Add(myOneCell);
				myOneCell = new TableCell();
				myOneCell.EnableViewState = true;
				myOneCell.Controls.Add(new LiteralControl(" "));
				myOneRow.Cells.Add(myOneCell);
				tabAnswerArea.Rows.Add(myOneRow);
			}
		}

		#endregion

		//保存答卷
		public void ButtonSave()	
		{
			// Collects the chosen option IDs from the rebuilt table and writes them with the
			// answer date and the operator from Session into the customer's answer sheet, then
			// redirects. Nothing is saved or redirected when no matching sheet is found.
			string sSheetSubject = txtsSheetSubject.Text;
			CALDETEC.Web.Toolkit.CheckData myCheckData = new CALDETEC.Web.Toolkit.CheckData();

			string OutboundWorkerList = "";
			
			//读取结果并存放到数据库中
			foreach(TableRow mySheetRow in tabAnswerArea.Rows) 
			{
				foreach(TableCell mySheetCell in mySheetRow.Cells)
				{
					foreach(System.Web.UI.Control mySheetControl in mySheetCell.Controls)
					{
						// The type name is compared exactly, so only CheckBoxList itself is
						// matched; a list with nothing selected adds nothing.
						if(mySheetControl.GetType().Name == "CheckBoxList" && ((CheckBoxList)mySheetControl).SelectedIndex!=-1)
						{
							foreach(ListItem myItem in ((CheckBoxList)mySheetControl).Items)
							{
								if(myItem.Selected)
									OutboundWorkerList = OutboundWorkerList + myItem.Value + ",";
							}
						}
						
						// Radio lists are scanned without the SelectedIndex check; an unanswered
						// one simply contributes no item.
						if(mySheetControl.GetType().Name == "RadioButtonList" )
						{
							foreach(ListItem myItem in ((RadioButtonList)mySheetControl).Items)
							{
								if(myItem.Selected)
									OutboundWorkerList = OutboundWorkerList + myItem.Value + ",";
							}
						}						
					}//end foreach(System.Web.UI.Control mySheetControl in mySheetCell.Controls)
				}//end foreach(TableCell mySheetCell in mySheetRow.Cells)
			}//end foreach(TableRow mySheetRow in tabAnswerArea.Rows) 
				
			// Drops the trailing comma: "12,15," becomes "12,15" and "7," becomes "7"; an empty
			// string is left as it is.
			if(OutboundWorkerList.Length>1)
			{
				OutboundWorkerList = OutboundWorkerList.Substring(0,OutboundWorkerList.Length-1);
			}
			//取答卷信息
			int nQuestionSheetIDValue;
			// TryParse leaves 0 when the hidden field is empty or not numeric, and the query then
			// uses "=0".
			int.TryParse(txtnQuestionSheetID.Text, out nQuestionSheetIDValue);
			int nCustomerIDValue;
			int.TryParse(txtnCustomerID.Text, out nCustomerIDValue);
			string[] sFields = new string[1];
			string[] sConditionNames = new string[2];
			string[] sConditionValues = new string[2];
			sFields[0] = "*";
			sConditionNames[0] = "nQuestionSheetID";
			sConditionValues[0] = "=" + nQuestionSheetIDValue.ToString();
			sConditionNames[1] = "nCustomerID";
			sConditionValues[1] = "=" + nCustomerIDValue.ToString();
				
			CALDETEC.Common.Data.AnswerSheetsDetail myAnswerSheetsDetail = new CALDETEC.Common.Data.AnswerSheetsDetail();
			CALDETEC.Common.Data.AnswerSheetsDetail[] myAnswerSheetsDetailArray;
			// This lookup filters on question sheet and customer, not on the answer type used when
			// the page loaded.
			myAnswerSheetsDetailArray = new CALDETEC.DataAccess.AnswerSheetsDB().GetAnswerSheetsInfo(sFields, sConditionNames, sConditionValues);

			// When no sheet is returned, the method only writes its end log entry.
			if(myAnswerSheetsDetailArray!=null && myAnswerSheetsDetailArray.Length>0)
			{
				myAnswerSheetsDetail = myAnswerSheetsDetailArray[0];

				// A date the checker rejects, including an empty box, is replaced by today's date
				// without a time part.
				if(myCheckData.IfStrtoDateTime(txtdtAnswerDate.Text))
					myAnswerSheetsDetail.dtAnswerDate = System.DateTime.Parse(txtdtAnswerDate.Text);
				else
					myAnswerSheetsDetail.dtAnswerDate = System.DateTime.Now.Date;

				myAnswerSheetsDetail.sOptionIDs = OutboundWorkerList;
		
				CALDETEC.Common.Data.OperatorDetail myOperatorDetail = new CALDETEC.Common.Data.OperatorDetail();
				// All four Session values must be present, and the numeric ones must parse, or
				// this line and the three after it throw.
				myOperatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
				myOperatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
				myOperatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
				myOperatorDetail.sOperatorCode =Session["sOperatorCode"].ToString();
				myOperatorDetail.dtOperatorDate = System.DateTime.Now.Date;

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","ButtonSave()保存答卷：","****************************Start");
				int nInsertResult;
				try
				{
					// Any exception from the update is turned into the fixed code -31601 instead
					// of leaving the handler.
					nInsertResult = new CALDETEC.BusinessRules.QuestionnaireMng().nUpdateAnswerSheet(myAnswerSheetsDetail,myOperatorDetail);
				}
				catch
				{
					nInsertResult = -31601;
				}
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","Insert()保存答卷入口参数：",myAnswerSheetsDetail,typeof(CALDETEC.Common.Data.AnswerSheetsDetail));
				// The result is only logged; the redirect below happens whatever the update
				// returned.
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","Insert()保存答卷返回参数：","nInsertResult="+ nInsertResult);
				
				// The customer ID is encoded because it goes inside a single-quoted script string
				// in the response.
				string strCustomerID = EncodeQueryValue(txtnCustomerID.Text);
				string strURL = "CustomerPurchaseQuestion.aspx?nCustomerID=" + strCustomerID +	"&nLockStatus=0";
				
				// The page navigates by script written into the response, so the redirect happens
				// in the browser after the page output arrives.
				Response.Write("<script Language=javascript>this.location.href='"+ strURL + "';</script>");
			}
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","ButtonSave()保存答卷：","****************************END");
		}
		#region 按钮响应

		//更新答卷
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		
		}

		//Cancel
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{ 
			// All values are encoded before going into the query string, and the link always sends
			// nAnswerSheetID=-1 and nLockStatus=0.
			string nQuestionSheetID = EncodeQueryValue(this.txtnQuestionSheetID.Text);
			string nCustomerAnswerType = EncodeQueryValue(this.txtnCustomerAnswerType.Text);
			string sSheetSubject = EncodeQueryValue(this.txtsSheetSubject.Text);
			string sAnswerDate = EncodeQueryValue(this.txtdtAnswerDate.Text);
			string strCustomerID = EncodeQueryValue(this.txtnCustomerID.Text);
			string strURL = "CustomerPurchaseQuestion.aspx?nQuestionSheetID=" + nQuestionSheetID
				+ "&nAnswerSheetID=-1&sSheetSubject=" + sSheetSubject + "&sAnswerDate=" + sAnswerDate
				+ "&nCustomerAnswerType=" + nCustomerAnswerType + "&nCustomerID=" + strCustomerID
				+	"&nLockStatus=0";
			Response.Write("<script Language=javascript>this.location.href='"+ strURL + "';</script>");
		}

		//URL参数编码
		private static string EncodeQueryValue(string sValue)
		{
			// A null value becomes an empty string. UrlEncode leaves apostrophes as they are, so
			// each one is changed to %27 to keep the value from ending the single-quoted script
			// strings built by the callers.
			if(sValue == null)
				return "";
			return HttpUtility.UrlEncode(sValue).Replace("'", "%27");
		}

		//保存答卷
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//向数据库中写数据
			ButtonSave();
		}

		#endregion 按钮响应
	}
}
