/*
 * Shows answer statistics for one questionnaire sheet, taking the sheet ID, customer ID and sheet
 * subject from the query string. GetAndSetParameter runs from OnInit on every request, postbacks
 * included, so the table rows are rebuilt each time; this is needed because a Table does not keep
 * dynamically added rows in view state. InitQustionnaire loads the sheet's question items and its
 * statistics rows. Display then writes two table rows per question: the order number with the
 * question text, then each option's name and percentage as collected by statInit. The close button
 * returns to CustomerQuestionnaire.aspx for the same customer.
 */
namespace CALDETEC.Web.CustomerInfo
{
	using System;
	using System.Data;
	using System.Web.UI;
	using System.Web.UI.WebControls;	
	using CALDETEC.Common.Data;
	using CALDETEC.Common.Resource;
	using CALDETEC.Common.Debug;
	using CALDETEC.DataAccess;
	using CALDETEC.Web.Toolkit;
	using CALDETEC.Common;
	using CALDETEC.Common.Configuration.PageConfiguration;
	
	/// <summary>
	///		客户信息
	///		2004/08/12
	/// </summary>
	public class QuestionnaireQuery : System.Web.UI.Page
	{		
		protected System.Web.UI.WebControls.Table tabQuestionArea;
		protected System.Web.UI.WebControls.TextBox txtnQuestionSheetID;
		protected System.Web.UI.WebControls.Panel pnlCustomerQuestionnaire;
		protected System.Web.UI.WebControls.ImageButton ibtClose;
		protected System.Web.UI.WebControls.TextBox txtnCustomerID;
		protected System.Web.UI.WebControls.Label lblQuestionnaireStab;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		private void Page_Load(object sender, System.EventArgs e)
		{								
			if(this.Page.IsPostBack)
			{
				
			}		
		}

		private void Page_Init(object sender, System.EventArgs e)
		{
		}

		
		protected override void OnInit(EventArgs e)
		{	
		
			// base.OnInit runs before GetAndSetParameter, and parameters are read on every
			// request, not only the first.
			InitializeComponent();
			base.OnInit(e);
			GetAndSetParameter();
		}
		
		private void InitializeComponent()
		{			
			
			ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);			
			this.Load   += new System.EventHandler(this.Page_Load);			
		}
	

		private void GetAndSetParameter()
		{
			// When present, both IDs must be numeric, because int.Parse throws otherwise; a
			// missing value stays 0.
			int nQuestionSheetID = 0;
			int nCustomerID = 0;
			string sSheetSubject = "";

			//问卷ID
			if(Request.Params["nQuestionSheetID"]!=null)
				nQuestionSheetID = int.Parse(Request.Params["nQuestionSheetID"].ToString());
			txtnQuestionSheetID.Text = nQuestionSheetID.ToString();

			//客户ID
			if(Request.Params["nCustomerID"]!=null)
				nCustomerID = int.Parse(Request.Params["nCustomerID"].ToString());
			txtnCustomerID.Text = nCustomerID.ToString();

			if(Request.Params["sSheetSubject"] != null)
				sSheetSubject = Request.Params["sSheetSubject"];

			// The subject is HTML-encoded before a fixed suffix is appended, because the label
			// renders its text as markup.
			lblQuestionnaireStab.Text = Server.HtmlEncode(sSheetSubject) + "统计";

			// A sheet ID of 0 or below, including a missing one, builds no questions.
			if( nQuestionSheetID>0)

				InitQustionnaire(nQuestionSheetID);
		}
		
		/// <summary>
		/// 生成问卷
		/// </summary>
		public void InitQustionnaire(int nQuestionSheetID)
		{
			TraceDebug.nWriteLog(3,"客户信息（客户问卷页面层）","InitQustionnaire()","生成问卷**********************************！");
			// These one-element arrays form a single query: all columns where nQuestionSheetID
			// equals the given ID.
			string[] sSelectIndex = new string[1];
			string[] sConditionName = new string[1];
			string[] sConditionValue = new string[1];			
			sSelectIndex[0] = "*";
			sConditionName[0] = "nQuestionSheetID";
			sConditionValue[0] = "=" + nQuestionSheetID.ToString();

			TraceDebug.nWriteLog(3,"客户信息（客户问卷页面层）","InitQustionnaire()入口参数字段名称：",sSelectIndex);
			TraceDebug.nWriteLog(3,"客户信息（客户问卷页面层）","InitQustionnaire()入口参数条件名：",sConditionName);
			TraceDebug.nWriteLog(3,"客户信息（客户问卷页面层）","InitQustionnaire()入口参数条件值：",sConditionValue);

			QuestionSheetItemsDB myQuestionSheetDB = new QuestionSheetItemsDB();

			QuestionSheetItemsDetail[] voQuestionItem = myQuestionSheetDB.GetQuestionSheetItemsInfo(sSelectIndex,sConditionName,sConditionValue);
			TraceDebug.nWriteLog(3,"客户信息(客户问卷页面层)","CustomerQuestionnaire/InitQustionnaire()生成问卷返回值：",voQuestionItem,typeof(QuestionSheetItemsDetail));

			QuestionSheetsDB myStatSheetsDB = new QuestionSheetsDB();
            QuestionSheetStatDetail[] voStat = myStatSheetsDB.rStatQuestionSheet(nQuestionSheetID);
			TraceDebug.nWriteLog(3,"客户信息(客户问卷页面层)","CustomerQuestionnaire/InitQustionnaire()统计问卷返回值：",voStat,typeof(QuestionSheetStatDetail));


			// Statistics appear only when both arrays are non-null. A failed conversion falls back
			// to an empty table, so the page renders with no rows or no percentages instead of
			// failing.
			if(voQuestionItem!=null)
			{
				DataTable myTable;
				try
				{
					myTable = ArraryToDataTable.rConvertArraryToDataTable(voQuestionItem,typeof(QuestionSheetItemsDetail));
				}
				catch
				{
					myTable = new DataTable();
				}

				if(voStat!=null)
				{
					DataTable statTable;
					try
					{
						statTable = ArraryToDataTable.rConvertArraryToDataTable(voStat,typeof(QuestionSheetStatDetail));
					}
					catch
					{
						statTable = new DataTable();
					}

					Display(myTable,statTable);
				}
			}
				

			TraceDebug.nWriteLog(3,"客户信息（客户问卷页面层）","InitQustionnaire()","生成问卷**********************************！");
		}
		
		/// <summary>
		///   根据myTable生成问卷显示结果
		/// </summary>
		private void Display(DataTable myTable,DataTable statTable)
		{
			// Questions appear in the order of myTable's rows; nOrderNo is only displayed, not
			// used for sorting. Each row's nQuestionID, nQuestionType and nOrderNo must parse as
			// integers.
			string sStat;
			foreach (DataRow dr in myTable.Rows)
			{
				int nQuestionID = int.Parse(dr["nQuestionID"].ToString());
				string sQuestionText = dr["sQuestionText"].ToString();
				int nQuestionType = int.Parse(dr["nQuestionType"].ToString());
				int nOrderNo = int.Parse(dr["nOrderNo"].ToString());

				TableRow myTR = new TableRow();
				TableCell myTD = new TableCell();

				myTD.Controls.Add(new LiteralControl(nOrderNo.ToString()+"&nbsp;"));
				myTD.Style.Add("font color","#ff3333");
				myTD.Style.Add("align","center");
				myTR.Cells.Add(myTD);

				myTD = new TableCell();
				myTD.Controls.Add(new LiteralControl(sQuestionText));	
				myTR.Cells.Add(myTD);
				tabQuestionArea.Rows.Add(myTR);

				
				//绑定题中的选项
				DataTable selOptions = new DataTable();
				string[] sSelectIndex = new string[1];
				string[] sConditionName = new string[1];
				string[] sConditionValue = new string[1];			
				sSelectIndex[0] = "*";
				sConditionName[0] = "nQuestionID";
				sConditionValue[0] = "=" + nQuestionID.ToString(); 

			
				TraceDebug.nWriteLog(3,"客户信息（客户问卷页面层）","GetQuestionsInfo()入口参数字段名称：",sSelectIndex);
				TraceDebug.nWriteLog(3,"客户信息（客户问卷页面层）","GetQuestionsInfo()入口参数条件名：",sConditionName);
				TraceDebug.nWriteLog(3,"客户信息（客户问卷页面层）","GetQuestionsInfo()入口参数条件值：",sConditionValue);


				// In the second row, an empty first cell keeps the statistics aligned under the
				// question text.
				myTR = new TableRow();
				myTD = new TableCell();
				myTD.Controls.Add(new LiteralControl(""));
				myTR.Cells.Add(myTD);

				myTD = new TableCell();
				sStat = statInit(nQuestionID.ToString(),statTable);
				myTD.Controls.Add(new LiteralControl(sStat));
				myTR.Cells.Add(myTD);
				tabQuestionArea.Rows.Add(myTR);
							
			}
		}
		
		/// <summary>
		/// Scans every stat row and appends those whose nQuestionID matches as a string. Each match
		/// adds the option name, a colon and its dlOdds value with a percent sign in blue, so
		/// question 5 with rows A 40 and B 60 reads "A: 40% B: 60%". No match gives an empty
		/// string.
		/// </summary>
		private string statInit(string sQuestionID,DataTable statTable)
		{
			string sStatResult = "";
			foreach(DataRow dr in statTable.Rows)
			{
				if( sQuestionID != dr["nQuestionID"].ToString() )
				{
					continue;
				}
				else
				{
					sStatResult += dr["sSelectOptionName"].ToString() + ":&nbsp;";
					sStatResult += "<font color='blue'>" + dr["dlOdds"].ToString() + "%</font>&nbsp;&nbsp;";
				}
			}
			return sStatResult;
		}

		/// <summary>
		///   退出生成页面
		/// </summary>
		private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e) 
		{				
			// Returns to the questionnaire page with status 8 and nAnswerSheetID -1, using the
			// customer ID kept in the text box.
			string nCustomerID = txtnCustomerID.Text.Trim();
			string sUrl = "CustomerQuestionnaire.aspx?"+"nCustomerID="+nCustomerID+"&nReturnStatus=8&nAnswerSheetID=-1";
			Response.Redirect(sUrl);
		}


	}
}
