/*
 * Runs a page where questionnaire questions are searched, paged, created, edited and deleted, and
 * where each question's answer options are listed and maintained. Every search, page change,
 * insert and delete builds the same four-part filter (business type, question type, creation date
 * from and to) and passes it to QuestionDataBind. QuestionDataBind refills the question list,
 * keeps the current page and selected row in range, and then loads the selected question into the
 * input panel through DataRefresh, which also binds that question's answer options. State is
 * carried between postbacks in hidden text boxes: the last searched type filters, the current
 * question ID and the save mode. The buttons shown move between a browse set (insert, modify,
 * delete) and an edit set (save, cancel).
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace CALDETEC.Web.MarketingManage
{
	/// <summary>
	/// QuestionnaireManage 的摘要说明。
	/// </summary>
	public class QuestionnaireManage : CALDETEC.Web.PageBase
	{
		#region 变量定义 ********************
		/// <summary>
		/// Puts the input panel into insert mode; see ibtInsert_Click.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton ibtInsert;
		protected System.Web.UI.WebControls.ImageButton ibtCopy;
		protected System.Web.UI.WebControls.ImageButton ibtModify;
		/// <summary>
		/// Has a browser confirm prompt attached in Page_Load, so a cancelled prompt sends no
		/// postback.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton ibtDelete;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.Label lblBusinessType;
		protected System.Web.UI.WebControls.Label lblQuestionType;
		/// <summary>
		/// Optional start of the creation-date filter. An empty or unparseable value falls back to
		/// 1900/1/1.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtCreateDateStart;
		/// <summary>
		/// Optional end of the creation-date filter. An empty or unparseable value falls back to
		/// 3000/1/1.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtCreateDateEnd;
		/// <summary>
		/// Filled by ddlBusinessTypeDataBind from runtime parameters. Its selected value is parsed
		/// as an int, so every item value must be numeric.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlBusinessType;
	
		protected System.Web.UI.WebControls.DropDownList ddlQuestionType;
		
		protected System.Web.UI.WebControls.Label lblCreateDateStart;
		protected System.Web.UI.WebControls.Label lblCreateDateEnd;



		protected System.Web.UI.WebControls.ImageButton ibtSearch;
		/// <summary>
		/// Cell 0 of each item holds the question ID, which is parsed whenever a row is selected.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdQuestions;



		protected System.Web.UI.WebControls.ValidationSummary vds;
		/// <summary>
		/// Holds the ID of the question shown in the input panel. Update, delete and every
		/// answer-option handler read it back on later postbacks.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnQuestionID;
		protected System.Web.UI.WebControls.Label lblQuestionText;
		protected System.Web.UI.WebControls.Label lblCreateDateRange;
		protected System.Web.UI.WebControls.Label lblCreateDate;

		/// <summary>
		/// Holds the question-type filter from the last search. Paging, insert and delete reuse it
		/// instead of the drop-down, so they keep using what was actually searched.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtQuestionType;
		/// <summary>
		/// Holds the business-type filter from the last search, in the same way as txtQuestionType.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtBusinessType;
		/// <summary>
		/// Holds the project ID resolved by GetAndSetParameter.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		/// <summary>
		/// Holds the company ID resolved by GetAndSetParameter.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.Label lblOrderNo;
		protected System.Web.UI.WebControls.TextBox txtOrderNo;
		protected System.Web.UI.WebControls.TextBox txtCreateDate;
		protected System.Web.UI.WebControls.TextBox txtQuextionText;

		protected System.Web.UI.WebControls.Panel pnlQustion;
		protected System.Web.UI.WebControls.ImageButton ibtSave;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		/// <summary>
		/// Save mode flag: "1" is written by ibtInsert_Click and "0" by ibtModify_Click.
		/// ibtSave_Click treats "0" as update and any other value as insert.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		/// <summary>
		/// Cell 0 of each item holds the option ID. In edit mode, cell 1's first control is the
		/// TextBox with the option text.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdAnswerOption;
		protected System.Web.UI.WebControls.LinkButton lbtInsert;
		protected System.Web.UI.WebControls.CheckBox chkData;
		/// <summary>
		/// Text for a new answer option. It is cleared after every rebind of dgdAnswerOption.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtsOptionText;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvOptionText;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvQuextionText;
		protected System.Web.UI.WebControls.RangeValidator rgvOrderNO;
		protected System.Web.UI.WebControls.RangeValidator rgvCreateDate;
		protected System.Web.UI.WebControls.Panel pnlAnswerOption;
		protected System.Web.UI.WebControls.HyperLink hplQuestionnaireCreate;
		/// <summary>
		/// Choosing index 1 leaves this page for QuestionnaireCreate.aspx.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rblQuestion;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		#endregion


		/// <summary>
		/// Attaches the delete confirm only when no OnClick attribute is already set, so it is not
		/// added twice. Initial parameters and the first query run on the first request only.
		/// Postbacks rely on view state and the hidden fields.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//********************显示删除提示信息
			if(ibtDelete.Attributes["OnClick"]==null)
				ibtDelete.Attributes["OnClick"]="javascript:return confirm('确认删除？')";

			// 在此处放置用户代码以初始化页面
			if( !IsPostBack )
			{
				//得到参数
				GetAndSetParameter();
			}

		}

		/// <summary>
		/// Wires the event handlers before base.OnInit, so they are in place for the rest of the
		/// page lifecycle. CALDETEC_PageInit runs after base initialisation has finished.
		/// </summary>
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
			this.rblQuestion.SelectedIndexChanged += new System.EventHandler(this.rblQuestion_SelectedIndexChanged);
			this.ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearch_Click);
			this.dgdQuestions.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdQuestions_PageIndexChanged);
			this.dgdQuestions.SelectedIndexChanged += new System.EventHandler(this.dgdQuestions_SelectedIndexChanged);
			this.dgdAnswerOption.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgdAnswerOption_CancelCommand);
			this.dgdAnswerOption.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgdAnswerOption_EditCommand);
			this.dgdAnswerOption.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgdAnswerOption_UpdateCommand);
			this.dgdAnswerOption.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgdAnswerOption_DeleteCommand);
			this.lbtInsert.Click += new System.EventHandler(this.lbtInsert_Click);
			this.ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			this.ibtModify.Click += new System.Web.UI.ImageClickEventHandler(this.ibtModify_Click);
			this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#region 自定义方法
		/// <summary>
		/// Resolves company and project, binds the business-type list, and runs the first question
		/// query with whatever the filter controls hold. Request.Params takes priority. A missing
		/// or blank value falls back to the session, and a missing session entry makes ToString
		/// throw.
		/// </summary>
		private void GetAndSetParameter()
		{
			//得到公司
			int nCompanyID;
			if(Request.Params["nCompanyID"] != null && Request.Params["nCompanyID"].Trim() != "")
				nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
			else
			{
				nCompanyID=int.Parse(Session["nCompanyID"].ToString());
			}
			txtnCompanyID.Text= nCompanyID.ToString();

			//得到堆场
			int nProjectID ;
			if(Request.Params["nProjectID"] != null && Request.Params["nProjectID"].Trim() != "")
				nProjectID=int.Parse(Request.Params["nProjectID"].ToString());
			else
			{
				nProjectID=int.Parse(Session["nProjectID"].ToString());
			}
			txtnProjectID.Text = nProjectID.ToString();

			// Must run before the selected business type is read on the next lines. Otherwise the
			// drop-down has no items to select.
			ddlBusinessTypeDataBind();

            CALDETEC.Web.Toolkit.CheckData CheckData=new CALDETEC.Web.Toolkit.CheckData();
			int nBusinessType=int.Parse(this.ddlBusinessType.SelectedItem.Value);
			int nQuestionType=int.Parse(this.ddlQuestionType.SelectedItem.Value);
			// Saves the starting filter so that paging and the other postbacks use the same
			// values.
			this.txtQuestionType.Text=nQuestionType.ToString();
			this.txtBusinessType.Text=nBusinessType.ToString();
			DateTime dtCreateDateStart=DateTime.Parse("1900/1/1");
			if(CheckData.IfStrtoDateTime(this.txtCreateDateStart.Text))
				dtCreateDateStart=DateTime.Parse(this.txtCreateDateStart.Text);
			DateTime dtCreateDateEnd=DateTime.Parse("3000/1/1");
			if(CheckData.IfStrtoDateTime(this.txtCreateDateEnd.Text))
				dtCreateDateEnd=DateTime.Parse(this.txtCreateDateEnd.Text);
			// Asks for all columns. Each name in sParamName pairs by index with an operator
			// fragment in sParamValue. For example, business type 5 gives nBusinessType "=5", and
			// an empty start date gives dtCreateDate ">='" followed by the short date of 1900/1/1
			// and a closing quote.
			string[] sQueryContent= new string[]{"*"};

			string[] sParamName=new string[]{"nBusinessType","nQuestionType","dtCreateDate","dtCreateDate"};
			string[] sParamValue=new string[]{"="+nBusinessType.ToString(),"="+nQuestionType.ToString(),
												  ">='"+dtCreateDateStart.ToShortDateString()+"'",
												  "<='"+dtCreateDateEnd.ToShortDateString()+"'"};

			int iRowCount=QuestionDataBind(sQueryContent,sParamName,sParamValue);
		}
		/// <summary>
		/// 问题列表数据绑定
		/// </summary>
		private int QuestionDataBind(string[] sQueryContent,string[] sParamName,string[] sParamValue)
		{
			CALDETEC.Common.Debug.TraceDebug.nWriteLog (0,"营销管理（问卷维护页面层）","dgdQuestionsBind()%%%%%%%%入口参数字段名称：",sQueryContent);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog (0,"营销管理（问卷维护页面层）","dgdQuestionsBind()%%%%%%%%入口参数条件名：",sParamName);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog (0,"营销管理（问卷维护页面层）","dgdQuestionsBind(D)%%%%%%%%入口参数条件名值：",sParamValue);

			int iRowCount;
			CALDETEC.DataAccess.QuestionsDB QuestionsDB=new CALDETEC.DataAccess.QuestionsDB();
			CALDETEC.Common.Data.QuestionsDetail[] Questions=QuestionsDB.GetQuestionsInfo(sQueryContent,sParamName,sParamValue);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","GetQuestionsInfo()",Questions,typeof(CALDETEC.Common.Data.QuestionsDetail));

			DataTable dt=new DataTable();
			dt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(Questions,typeof(CALDETEC.Common.Data.QuestionsDetail));
			int iRowCount1=dt.Rows.Count;
			iRowCount=iRowCount1;
			int nPageCount,nPageRow;
			// Page count is the row count divided by page size, rounded up. With 23 rows and page
			// size 10: nPageRow = 3 and nPageCount = 3. With 20 rows: nPageRow = 0 and nPageCount
			// = 2.
			int iPageSize=this.dgdQuestions.PageSize;
			nPageRow=iRowCount1%iPageSize;
			if(iRowCount1%iPageSize==0)
				nPageCount=iRowCount1/iPageSize;
			else
				nPageCount=iRowCount1/iPageSize+1;
			
			// A page index left over from an earlier, larger result (or a negative one) is reset
			// to the first page before binding, so the grid gets a page index inside the new page
			// count.
			if ((nPageCount<=this.dgdQuestions.CurrentPageIndex)||(this.dgdQuestions.CurrentPageIndex<0))
			{
				this.dgdQuestions.CurrentPageIndex=0;
			}
			// Keeps a selection in place, so SelectedItem below is not null when rows exist.
			if(dgdQuestions.SelectedIndex==-1||dgdQuestions.SelectedIndex>=iRowCount1)
				dgdQuestions.SelectedIndex=0;
			// On the last page the selection is reset when it would pass the rows there. For
			// example, with 3 rows on that page and SelectedIndex 5: 3 < 7, so the selection goes
			// to 0. When the row count divides evenly, nPageRow is 0 and this always resets to 0
			// on the last page.
			if((dgdQuestions.CurrentPageIndex==nPageCount-1)&&nPageRow<dgdQuestions.SelectedIndex+2)
				dgdQuestions.SelectedIndex=0;

			this.dgdQuestions.DataSource = dt;
			this.dgdQuestions.DataBind();
////////////////////////////////////录入界面数据绑定
			if(iRowCount>0)
			{
				int nQuestionID=int.Parse(this.dgdQuestions.SelectedItem.Cells[0].Text);
				DataRefresh(nQuestionID);

				LockUC();
				btnVisibleInit(true,true,true,false,false,false);
				this.pnlQustion.Visible=true;
			}
			else
			{
				btnVisibleInit(true,false,false,false,false,false);
				this.pnlQustion.Visible=false;
			}

			return iRowCount;
		}

		/// <summary>
		/// ddlBusinessType下拉列表初始化
		/// </summary>
		private void ddlBusinessTypeDataBind()
		{
			string[] sQueryContent= new string[]{"nID","sParameterValue"};
			string[] sParamName=new string[]{"sParameterName"};
			string[] sParamValue=new string[]{"='AnswerType'"};
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","ListAllQuestionnairType()取问卷类型","**********************************Start！");
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","ListAllQuestionnairType()取取问卷类型入口参数字段名称：",sQueryContent);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","ListAllQuestionnairType()取取问卷类型入口参数条件名：",sParamName);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","ListAllQuestionnairType()取取问卷类型入口参数条件值：",sParamValue);
			CALDETEC.DataAccess.RunTimeParameterDB RunTimeParameterDB=new CALDETEC.DataAccess.RunTimeParameterDB();
			CALDETEC.Common.Data.RunTimeParameterDetail[] QuestionnairTypes=RunTimeParameterDB.GetRunTimeParameterInfo(sQueryContent,sParamName,sParamValue);	
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息(客户问卷页面层)","CustomerQuestionnaire/GetRunTimeParameterInfo()取问卷类型",QuestionnairTypes,typeof(CALDETEC.Common.Data.RunTimeParameterDetail));

			DataTable dt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(QuestionnairTypes,typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
			
			// When no parameters exist, one placeholder item with value -1 is added. The list is
			// never empty, and int.Parse on the selected value still succeeds.
			if (dt.Rows.Count==0)
			{
				DataRow dr = dt.NewRow();
				dr["nID"] = "-1";
				dr["sParameterValue"] = "没有数据";
				dt.Rows.InsertAt(dr,0);
			}
			this.ddlBusinessType.DataValueField="nID";
			this.ddlBusinessType.DataTextField="sParameterValue";
			this.ddlBusinessType.DataSource=dt;
			this.ddlBusinessType.DataBind();
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","ListAllQuestionnairType()取问卷类型","**********************************End！");
		}
		#endregion
		#region 搜索相关方法
		/// <summary>
		/// 搜索按钮事件
		/// </summary>
		private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//得到查询条件
			CALDETEC.Web.Toolkit.CheckData CheckData=new CALDETEC.Web.Toolkit.CheckData();
			int nBusinessType=int.Parse(this.ddlBusinessType.SelectedItem.Value);
			int nQuestionType=int.Parse(this.ddlQuestionType.SelectedItem.Value);
			DateTime dtCreateDateStart=DateTime.Parse("1900/1/1");
			if(this.txtCreateDateStart.Text!="")
				if(CheckData.IfStrtoDateTime(this.txtCreateDateStart.Text))
					dtCreateDateStart=DateTime.Parse(this.txtCreateDateStart.Text);
				else
				{
					string strScripts = "<script language= javascript>alert('入库开始时间错误！');</script>";	
					Response.Write(strScripts);
					return;
				}

			DateTime dtCreateDateEnd=DateTime.Parse("3000/1/1");
			if(this.txtCreateDateEnd.Text!="")
				if(CheckData.IfStrtoDateTime(this.txtCreateDateEnd.Text))
					dtCreateDateEnd=DateTime.Parse(this.txtCreateDateEnd.Text);
				else
				{
					string strScripts = "<script language= javascript>alert('入库结束时间错误！');</script>";	
					Response.Write(strScripts);
					return;
				}
			// Written only after both dates pass, so a failed search leaves the previous stored
			// filter in place.
			txtQuestionType.Text=nQuestionType.ToString();
			txtBusinessType.Text=nBusinessType.ToString();

			string[] sQueryContent= new string[]{"*"};
			string[] sParamName=new string[]{"nBusinessType","nQuestionType","dtCreateDate","dtCreateDate"};
			
			string[] sParamValue=new string[]{"="+nBusinessType.ToString(),"="+nQuestionType.ToString(),
												 ">='"+dtCreateDateStart.ToShortDateString()+"'",
												  "<='"+dtCreateDateEnd.ToShortDateString()+"'"};

			QuestionDataBind(sQueryContent,sParamName,sParamValue);
		}
		#endregion

		#region 列表相关方法
		/// <summary>
		/// 问题列表翻页
		/// </summary>
		private void dgdQuestions_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdQuestions.CurrentPageIndex=e.NewPageIndex;
			//得到查询条件
			CALDETEC.Web.Toolkit.CheckData CheckData=new CALDETEC.Web.Toolkit.CheckData();
			int nBusinessType=int.Parse(this.txtBusinessType.Text);
			int nQuestionType=int.Parse(this.txtQuestionType.Text);
			DateTime dtCreateDateStart=DateTime.Parse("1900/1/1");
			if(CheckData.IfStrtoDateTime(this.txtCreateDateStart.Text))
				dtCreateDateStart=DateTime.Parse(this.txtCreateDateStart.Text);
			DateTime dtCreateDateEnd=DateTime.Parse("3000/1/1");
			if(CheckData.IfStrtoDateTime(this.txtCreateDateEnd.Text))
				dtCreateDateEnd=DateTime.Parse(this.txtCreateDateEnd.Text);
			string[] sQueryContent= new string[]{"*"};
			string[] sParamName=new string[]{"nBusinessType","nQuestionType","dtCreateDate","dtCreateDate"};
			
			string[] sParamValue=new string[]{"="+nBusinessType.ToString(),"="+nQuestionType.ToString(),
												 ">='"+dtCreateDateStart.ToShortDateString()+"'",
												  "<='"+dtCreateDateEnd.ToShortDateString()+"'"};

			QuestionDataBind(sQueryContent,sParamName,sParamValue);
		}
		
	
		#endregion

		#region 录入字段相关方法
		/// <summary>
		/// 锁定输入控件
		/// </summary>
		private void LockUC()
		{
			this.txtQuextionText.Enabled=false;
			this.txtCreateDate.Enabled=false;
			this.txtOrderNo.Enabled=false;

		}

		/// <summary>
		/// 解锁输入控件
		/// </summary>
		private void unLockUC()
		{
			txtQuextionText.Enabled=true;
			txtCreateDate.Enabled=true;
			txtOrderNo.Enabled=true;
		}
        #endregion

		#region 输入区域相关方法
		/// <summary>
		/// 按钮可见性初始化方法
		/// </summary>	
		private void btnVisibleInit(bool blInsert,bool blModify,
			bool blDelete,bool blCopy,bool blSave,bool blcancel)
			{
				ibtInsert.Visible=blInsert;
				ibtModify.Visible=blModify;
				ibtDelete.Visible=blDelete;
				ibtCopy.Visible=blCopy;
				ibtSave.Visible=blSave;
				ibtCancel.Visible=blcancel;
			}

		/// <summary>
		/// 插入操作触发函数
		/// </summary>
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlQustion.Visible=true;
			NewRecorder();
			unLockUC();

			btnVisibleInit(false,false,false,false,true,true);
			txtSaveStatus.Text="1";
		}

		/// <summary>
		/// NewRecorder
		/// </summary>
		private void NewRecorder()
		{
			txtQuextionText.Text ="";
			txtCreateDate.Text=DateTime.Today.Date.ToShortDateString();
			txtOrderNo.Text="";
			this.pnlAnswerOption.Visible=false;
		}
		/// <summary>
		/// 刷新输入区域
		/// </summary>
		private void DataRefresh(int nQuestionID)
		{
			CALDETEC.DataAccess.QuestionsDB QuestionsDB=new CALDETEC.DataAccess.QuestionsDB();
			CALDETEC.Common.Data.QuestionsDetail Question=QuestionsDB.GetQuestionsInfo(nQuestionID);

			txtnQuestionID.Text=Question.nQuestionID.ToString();
			txtQuextionText.Text=Question.sQuestionText;
			txtCreateDate.Text=Question.dtCreateDate.ToShortDateString();
			txtOrderNo.Text=Question.nOrderNo.ToString();

			dgdAnswerOPtionDataBind(nQuestionID);

			this.pnlAnswerOption.Visible=true;

		}
		#endregion
		
		#region 按钮相关方法
		/// <summary>
		/// dgdQuestionsItemCommandMethod
		/// </summary>
		private void dgdQuestions_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nQuestionID=int.Parse(this.dgdQuestions.SelectedItem.Cells[0].Text);
			DataRefresh(nQuestionID);
		}
		/// <summary>
		/// 修改操作触发函数
		/// </summary>
		private void ibtModify_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			unLockUC();
			btnVisibleInit(false,false,false,false,true,true);
			txtSaveStatus.Text="0";
		}
		/// <summary>
		/// 取消操作按钮
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if (this.dgdQuestions.Items.Count>0)
			{
				int nQuestionID=int.Parse(this.dgdQuestions.SelectedItem.Cells[0].Text);
				DataRefresh(nQuestionID);
				LockUC();
				btnVisibleInit(true,true,true,false,false,false);
				this.pnlQustion.Visible=true;
			}
		}
		/// <summary>
		/// 保存按钮搜索支持
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			// "0" is set only by ibtModify_Click. Any other value, including "1" from
			// ibtInsert_Click, is saved as a new question.
			if (txtSaveStatus.Text=="0")
			{
				Update();
			}
			else
			{
				Insert();
			}
		}
		/// <summary>
		/// 插入操作
		/// </summary>
		private void  Insert()
		{
			if(this.Page.IsValid) 
			{
				CALDETEC.Web.Toolkit.CheckData CheckData=new CALDETEC.Web.Toolkit.CheckData();
				int nBusinessType=int.Parse(txtBusinessType.Text);
				int nQuestionType=int.Parse(txtQuestionType.Text);
				
				CALDETEC.Common.Data.QuestionsDetail Question=new CALDETEC.Common.Data.QuestionsDetail();
				
				Question.nBusinessType=nBusinessType;
				Question.nQuestionType=nQuestionType;
				// The question type ID is always sent as -1 from this page.
				Question.nQuestionTypeID=-1;
				Question.sQuestionText = txtQuextionText.Text;
				//时间格式有可能不对
				if(CheckData.IfStrtoDateTime(txtCreateDate.Text))
					Question.dtCreateDate = DateTime.Parse(txtCreateDate.Text);
				if(CheckData.IfStrToInt(txtOrderNo.Text))
					Question.nOrderNo =int.Parse(txtOrderNo.Text);
				// Operator details come from the session, and each entry must be present or
				// ToString throws.
				CALDETEC.Common.Data.OperatorDetail objUserDetail=new CALDETEC.Common.Data.OperatorDetail();
				objUserDetail.nCompanyID=int.Parse(Session["nCompanyID"].ToString());
				objUserDetail.nOperatorID=int.Parse(Session["nUserID"].ToString());
				objUserDetail.nProjectID=int.Parse(Session["nProjectID"].ToString());
				objUserDetail.sOperatorCode=Session["sOperatorCode"].ToString();
				objUserDetail.dtOperatorDate=DateTime.Now.Date;

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","Insert()","****************************Start");
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","Insert()入口参数：￥￥￥￥",Question,typeof(CALDETEC.Common.Data.QuestionsDetail));
				CALDETEC.BusinessRules.QuestionnaireMng oQuestionnaireMng=new CALDETEC.BusinessRules.QuestionnaireMng();
				int nReturnResult=oQuestionnaireMng.nInsertQuestion(Question,objUserDetail);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","Insert()返回值：￥￥￥￥","nReturnResult="+nReturnResult.ToString());

				if(nReturnResult<0)//操作出错提示信息
				{
					CALDETEC.DataAccess.ErrorInformationsDB ErrorInformationsDB=new CALDETEC.DataAccess.ErrorInformationsDB();
					CALDETEC.Common.Data.ErrorInformationsDetail ErrorInformation=ErrorInformationsDB.GetErrorInformationsInfo(nReturnResult);
					string strScripts = "<script language= javascript>alert('操作数据库错误："+ErrorInformation.sErrorDescription+"');</script>";	
					Response.Write(strScripts);
				}
				else	//更新界面
				{
										//得到查询条件
					
					DateTime dtCreateDateStart=DateTime.Parse("1900/1/1");
					if(CheckData.IfStrtoDateTime(this.txtCreateDateStart.Text))
						dtCreateDateStart=DateTime.Parse(this.txtCreateDateStart.Text);
					DateTime dtCreateDateEnd=DateTime.Parse("3000/1/1");
					if(CheckData.IfStrtoDateTime(this.txtCreateDateEnd.Text))
						dtCreateDateEnd=DateTime.Parse(this.txtCreateDateEnd.Text);

					string[] sQueryContent= new string[4];
					sQueryContent[0]="*";
					string[] sParamName=new string[]{"nBusinessType","nQuestionType","dtCreateDate","dtCreateDate"};			
					string[] sParamValue=new string[]{"="+nBusinessType.ToString(),"="+nQuestionType.ToString(),
														 ">='"+dtCreateDateStart.ToShortDateString()+"'",
														 "<='"+dtCreateDateEnd.ToShortDateString()+"'"};

					QuestionDataBind(sQueryContent,sParamName,sParamValue);
				}
				// Runs on both success and failure, so the fields end up locked either way.
				LockUC();

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","Insert()","****************************END");
			}

	
		}
		/// <summary>
		/// 修改触发函数
		/// </summary>
		private void  Update()
		{
			if(Page.IsValid) 
			{
				
				CALDETEC.Web.Toolkit.CheckData CheckData=new CALDETEC.Web.Toolkit.CheckData();
				int nBusinessType=int.Parse(txtBusinessType.Text);
				int nQuestionType=int.Parse(txtQuestionType.Text);
				
				int nQuestionID=int.Parse(txtnQuestionID.Text);
				CALDETEC.DataAccess.QuestionsDB QuestionsDB=new CALDETEC.DataAccess.QuestionsDB();
				CALDETEC.Common.Data.QuestionsDetail Question=QuestionsDB.GetQuestionsInfo(nQuestionID);

				Question.nQuestionID=nQuestionID;
				Question.nBusinessType=nBusinessType;
				Question.nQuestionType=nQuestionType;
				Question.nQuestionTypeID=-1;
				Question.sQuestionText = txtQuextionText.Text;
				//时间格式有可能不对
				if(CheckData.IfStrtoDateTime(txtCreateDate.Text))
					Question.dtCreateDate = DateTime.Parse(txtCreateDate.Text);
				if(CheckData.IfStrToInt(txtOrderNo.Text))
					Question.nOrderNo =int.Parse(txtOrderNo.Text);
				
				CALDETEC.Common.Data.OperatorDetail objUserDetail=new CALDETEC.Common.Data.OperatorDetail();
				objUserDetail.nCompanyID=int.Parse(Session["nCompanyID"].ToString());
				objUserDetail.nOperatorID=int.Parse(Session["nUserID"].ToString());
				objUserDetail.nProjectID=int.Parse(Session["nProjectID"].ToString());
				objUserDetail.sOperatorCode=Session["sOperatorCode"].ToString();
				objUserDetail.dtOperatorDate=DateTime.Now.Date;
			
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","Update()","****************************Start");
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","Update()入口参数：￥￥￥￥",Question,typeof(CALDETEC.Common.Data.QuestionsDetail));
				CALDETEC.BusinessRules.QuestionnaireMng oQuestionnaireMng=new CALDETEC.BusinessRules.QuestionnaireMng();
				int nReturnResult=oQuestionnaireMng.nUpdateQuestion(Question,objUserDetail);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","Update()返回值：￥￥￥￥","nReturnResult="+nReturnResult.ToString());
				if(nReturnResult<0)//操作出错提示信息
				{
					CALDETEC.DataAccess.ErrorInformationsDB ErrorInformationsDB=new CALDETEC.DataAccess.ErrorInformationsDB();
					CALDETEC.Common.Data.ErrorInformationsDetail ErrorInformation=ErrorInformationsDB.GetErrorInformationsInfo(nReturnResult);
					string strScripts = "<script language= javascript>alert('操作数据库错误："+ErrorInformation.sErrorDescription+"');</script>";	
					Response.Write(strScripts);
				}
				else	//更新界面
				{
					// Only the input panel and options are reloaded. The question list is not
					// rebound here.
					DataRefresh(nQuestionID);
				}
				LockUC();
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","Update()","****************************END");
		
			}
		}
		/// <summary>
		/// 删除操作触发函数
		/// </summary>
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CALDETEC.Web.Toolkit.CheckData CheckData=new CALDETEC.Web.Toolkit.CheckData();
			if(CheckData.IfStrToInt(txtnQuestionID.Text))
			{
				int nQuestionID=int.Parse(txtnQuestionID.Text);
				
				int nBusinessType=int.Parse(txtBusinessType.Text);
				int nQuestionType=int.Parse(txtQuestionType.Text);
				CALDETEC.Common.Data.OperatorDetail objUserDetail=new CALDETEC.Common.Data.OperatorDetail();
				objUserDetail.nCompanyID=int.Parse(Session["nCompanyID"].ToString());
				objUserDetail.nOperatorID=int.Parse(Session["nUserID"].ToString());
				objUserDetail.nProjectID=int.Parse(Session["nProjectID"].ToString());
				objUserDetail.sOperatorCode=Session["sOperatorCode"].ToString();
				objUserDetail.dtOperatorDate=DateTime.Now.Date;

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","Delete()","****************************Start");
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","Delete()入口参数：￥￥￥￥","nQuestionID="+nQuestionID.ToString());
				CALDETEC.BusinessRules.QuestionnaireMng oQuestionnaireMng=new CALDETEC.BusinessRules.QuestionnaireMng();
				int nReturnResult=oQuestionnaireMng.nDeleteQuestion(nQuestionID,objUserDetail);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","Delete()返回值：￥￥￥￥","nReturnResult="+nReturnResult.ToString());
				if(nReturnResult<0)//操作出错提示信息
				{
					CALDETEC.DataAccess.ErrorInformationsDB ErrorInformationsDB=new CALDETEC.DataAccess.ErrorInformationsDB();
					CALDETEC.Common.Data.ErrorInformationsDetail ErrorInformation=ErrorInformationsDB.GetErrorInformationsInfo(nReturnResult);
					string strScripts = "<script language= javascript>alert('操作数据库错误："+ErrorInformation.sErrorDescription+"');</script>";	
					Response.Write(strScripts);
				}
				else
				{
					DateTime dtCreateDateStart=DateTime.Parse("1900/1/1");
					if(CheckData.IfStrtoDateTime(this.txtCreateDateStart.Text))
						dtCreateDateStart=DateTime.Parse(this.txtCreateDateStart.Text);
					DateTime dtCreateDateEnd=DateTime.Parse("3000/1/1");
					if(CheckData.IfStrtoDateTime(this.txtCreateDateEnd.Text))
						dtCreateDateEnd=DateTime.Parse(this.txtCreateDateEnd.Text);

					string[] sQueryContent= new string[4];
					sQueryContent[0]="*";
					string[] sParamName=new string[]{"nBusinessType","nQuestionType","dtCreateDate","dtCreateDate"};			
					string[] sParamValue=new string[]{"="+nBusinessType.ToString(),"="+nQuestionType.ToString(),
													 ">='"+dtCreateDateStart.ToShortDateString()+"'",
													 "<='"+dtCreateDateEnd.ToShortDateString()+"'"};

					QuestionDataBind(sQueryContent,sParamName,sParamValue);

				}
				LockUC();
			}
		}
		#endregion

		#region 答案选项列表
		/// <summary>
		/// dgdAnswerOptionOptionContanerMethod
		/// </summary>
		private void dgdAnswerOption_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgdAnswerOption.EditItemIndex = e.Item.ItemIndex;
			rfvOptionText.Enabled=false;
			rfvQuextionText.Enabled=false;
			rgvCreateDate.Enabled=false;
			rgvOrderNO.Enabled=false;
			int nQuestionID=int.Parse(this.txtnQuestionID.Text);
			dgdAnswerOPtionDataBind(nQuestionID);

		}

		/// <summary>
		/// dgdAnswerOptionCancelContanerMethod
		/// </summary>
		private void dgdAnswerOption_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			dgdAnswerOption.EditItemIndex = -1;
			rfvOptionText.Enabled=true;
			rfvQuextionText.Enabled=true;
			rgvCreateDate.Enabled=true;
			rgvOrderNO.Enabled=true;
			int nQuestionID=int.Parse(this.txtnQuestionID.Text);
			dgdAnswerOPtionDataBind(nQuestionID);
		}

		/// <summary>
		/// dgdAnswerOptionUpdateContanerMethod
		/// </summary>
		private void dgdAnswerOption_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			CALDETEC.Web.Toolkit.CheckData CheckData=new CALDETEC.Web.Toolkit.CheckData();
			int nOptionID=int.Parse(e.Item.Cells[0].Text);
			int nQuestionID=int.Parse(this.txtnQuestionID.Text);
			CALDETEC.DataAccess.AnswerOptionsDB answerOptionsDB=new CALDETEC.DataAccess.AnswerOptionsDB();
			CALDETEC.Common.Data.AnswerOptionsDetail AnswerOption=answerOptionsDB.GetAnswerOptionsInfo(nOptionID);
			string updateOptionText="";
			if(((TextBox)e.Item.Cells[1].Controls[0]).Text!="")
				updateOptionText=((TextBox)e.Item.Cells[1].Controls[0]).Text;
			else
			{
				string strScripts = "<script language= javascript>alert('试题选项不能为空！');</script>";	
				Response.Write(strScripts);
				return;
			}
			//绑定数据到mObject
			AnswerOption.nOptionID=nOptionID;
			AnswerOption.sOptionText=updateOptionText;
			CALDETEC.Common.Data.OperatorDetail objUserDetail=new CALDETEC.Common.Data.OperatorDetail();
			objUserDetail.nCompanyID=int.Parse(Session["nCompanyID"].ToString());
			objUserDetail.nOperatorID=int.Parse(Session["nUserID"].ToString());
			objUserDetail.nProjectID=int.Parse(Session["nProjectID"].ToString());
			objUserDetail.sOperatorCode=Session["sOperatorCode"].ToString();
			objUserDetail.dtOperatorDate=DateTime.Now.Date;
			//进行编辑
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","Update()","****************************Start");
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","Update()入口参数：￥￥￥￥",answerOptionsDB,typeof(CALDETEC.DataAccess.AnswerOptionsDB));
			CALDETEC.BusinessRules.QuestionnaireMng oQuestionnaireMng=new CALDETEC.BusinessRules.QuestionnaireMng();

			int nReturnResult=oQuestionnaireMng.nUpdateAnswerOption(AnswerOption,objUserDetail);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","Update()返回值：￥￥￥￥","nReturnResult="+nReturnResult.ToString());
			if(nReturnResult<0)//操作出错提示信息
			{
				CALDETEC.DataAccess.ErrorInformationsDB ErrorInformationsDB=new CALDETEC.DataAccess.ErrorInformationsDB();
				CALDETEC.Common.Data.ErrorInformationsDetail ErrorInformation=ErrorInformationsDB.GetErrorInformationsInfo(nReturnResult);
				string strScripts = "<script language= javascript>alert('操作数据库错误："+ErrorInformation.sErrorDescription+"');</script>";	
				Response.Write(strScripts);
			}
			else	//更新界面
			{
				
				// Edit mode and the validators are reset only after a successful save, so a failed
				// save keeps the row open for correction.
				dgdAnswerOption.EditItemIndex = -1;
				rfvOptionText.Enabled=true;
				rfvQuextionText.Enabled=true;
				rgvCreateDate.Enabled=true;
				rgvOrderNO.Enabled=true;
				dgdAnswerOPtionDataBind(nQuestionID);
			}
			LockUC();
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","Update()","****************************END");

		}
		/// <summary>
		/// dgdAnswerOptionDeleteContanerMethod
		/// </summary>
		private void dgdAnswerOption_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			CALDETEC.Web.Toolkit.CheckData CheckData=new CALDETEC.Web.Toolkit.CheckData();
			if (CheckData.IfStrToInt(e.Item.Cells[0].Text))
			{
				int nOptionID=int.Parse(e.Item.Cells[0].Text);
				int nQuestionID=int.Parse(this.txtnQuestionID.Text);
				CALDETEC.Common.Data.OperatorDetail objUserDetail=new CALDETEC.Common.Data.OperatorDetail();
				objUserDetail.nCompanyID=int.Parse(Session["nCompanyID"].ToString());
				objUserDetail.nOperatorID=int.Parse(Session["nUserID"].ToString());
				objUserDetail.nProjectID=int.Parse(Session["nProjectID"].ToString());
				objUserDetail.sOperatorCode=Session["sOperatorCode"].ToString();
				objUserDetail.dtOperatorDate=DateTime.Now.Date;
				
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","Delete()","****************************Start");
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","Delete()入口参数：￥￥￥￥","nOptionID="+nOptionID.ToString());
				CALDETEC.BusinessRules.QuestionnaireMng oQuestionnaireMng=new CALDETEC.BusinessRules.QuestionnaireMng();

				int nReturnResult=oQuestionnaireMng.nDeleteAnswerOption(nOptionID,objUserDetail);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","Delete()返回值：￥￥￥￥","nReturnResult="+nReturnResult.ToString());
				if(nReturnResult<0)//操作出错提示信息
				{
					CALDETEC.DataAccess.ErrorInformationsDB ErrorInformationsDB=new CALDETEC.DataAccess.ErrorInformationsDB();
					CALDETEC.Common.Data.ErrorInformationsDetail ErrorInformation=ErrorInformationsDB.GetErrorInformationsInfo(nReturnResult);
					string strScripts = "<script language= javascript>alert('操作数据库错误："+ErrorInformation.sErrorDescription+"');</script>";	
					Response.Write(strScripts);
				}
				else	//更新界面
				{
					
					dgdAnswerOPtionDataBind(nQuestionID);//dgdAnswerOPtion也要刷新
				}
				LockUC();
			
			}


		}
		/// <summary>
		///    dgdAnswerOptionDataBind
		/// </summary>
		private void dgdAnswerOPtionDataBind(int nQuestionID)
		{
			CALDETEC.DataAccess.AnswerOptionsDB answerOptionsDB=new CALDETEC.DataAccess.AnswerOptionsDB();

			CALDETEC.Common.Data.AnswerOptionsDetail[] arrAnswerOptions=answerOptionsDB.GetAnswerOptionsInfo("*","nQuestionID","="+nQuestionID.ToString());
			DataTable dt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(arrAnswerOptions,typeof(CALDETEC.Common.Data.AnswerOptionsDetail));
			
			this.dgdAnswerOption.DataSource = dt;
			dgdAnswerOption.DataBind();

			// Clears the new-option box after every bind, so a saved option's text is not left
			// behind for the next insert.
			txtsOptionText.Text="";

			if(arrAnswerOptions != null)
			{
				for(int i = 0; i < arrAnswerOptions.Length; i++)
				{
					if(arrAnswerOptions[i].nChecked == 1)
					{
						((CheckBox)this.dgdAnswerOption.Items[i].FindControl("chkChecked")).Checked = true;
					}
				}
			}
		}
		/// <summary>
		/// 保存页面按钮选择
		/// </summary>
		private void lbtInsert_Click(object sender, System.EventArgs e)
		{
			if(this.Page.IsValid) 
			{
				CALDETEC.Web.Toolkit.CheckData CheckData=new CALDETEC.Web.Toolkit.CheckData();
				int nQuestionID=int.Parse(txtnQuestionID.Text);
				string sOptionText=txtsOptionText.Text;
				CALDETEC.Common.Data.AnswerOptionsDetail AnswerOption=new CALDETEC.Common.Data.AnswerOptionsDetail();
				AnswerOption.sOptionText=sOptionText;
				AnswerOption.nQuestionID=nQuestionID;
				CALDETEC.Common.Data.OperatorDetail objUserDetail=new CALDETEC.Common.Data.OperatorDetail();
				objUserDetail.nCompanyID=int.Parse(Session["nCompanyID"].ToString());
				objUserDetail.nOperatorID=int.Parse(Session["nUserID"].ToString());
				objUserDetail.nProjectID=int.Parse(Session["nProjectID"].ToString());
				objUserDetail.sOperatorCode=Session["sOperatorCode"].ToString();
				objUserDetail.dtOperatorDate=DateTime.Now.Date;

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","lbtInsert_Click()","****************************Start");
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","lbtInsert_Click()入口参数：￥￥￥￥",AnswerOption,typeof(CALDETEC.DataAccess.AnswerOptionsDB));
				CALDETEC.BusinessRules.QuestionnaireMng oQuestionnaireMng=new CALDETEC.BusinessRules.QuestionnaireMng();
				int nReturnResult=oQuestionnaireMng.nInsertAnswerOption(AnswerOption,objUserDetail);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","lbtInsert_Click()返回值：￥￥￥￥","nReturnResult="+nReturnResult.ToString());
				if(nReturnResult<0)//操作出错提示信息
				{
					CALDETEC.DataAccess.ErrorInformationsDB ErrorInformationsDB=new CALDETEC.DataAccess.ErrorInformationsDB();
					CALDETEC.Common.Data.ErrorInformationsDetail ErrorInformation=ErrorInformationsDB.GetErrorInformationsInfo(nReturnResult);
					string strScripts = "<script language= javascript>alert('操作数据库错误："+ErrorInformation.sErrorDescription+"');</script>";	
					Response.Write(strScripts);
				}
				else//更新界面
				{
					dgdAnswerOPtionDataBind(nQuestionID);
				}
				LockUC();
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","lbtInsert_Click()","****************************END");
			}
		}
        
		/// <summary>
		/// Index 1 redirects to the questionnaire-creation page and passes this page's code in
		/// sPageCode. Any other index stays on this page.
		/// </summary>
		private void rblQuestion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.rblQuestion.SelectedIndex==1)
				Response.Redirect("QuestionnaireCreate.aspx?sPageCode=QuestionnaireManage");
		}
		#endregion
		
	}
}
