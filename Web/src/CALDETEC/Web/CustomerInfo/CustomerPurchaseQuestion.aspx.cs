/*
 * Shows a customer's stored questionnaire answers as a read-only grid of check boxes and radio
 * buttons. On every request Page_Load calls GetAndSetParameter, which reads nCustomerID from the
 * request, looks up that customer's answer sheets with the answer type fixed at 4, and passes the
 * first sheet's IDs to InitAnswer. InitAnswer loads the question sheet's items into a DataTable
 * and hands it to DisplayAnswer. DisplayAnswer adds two rows per question to tabAnswerArea and
 * fills each question's options through chkInit or rbtInit. The update button sends the browser to
 * a separate update page for the same customer.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CALDETEC.Common;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
namespace CALDETEC.Web.CustomerInfo
{
	/// <summary>
	/// CustomerPurchaseQuestion 的摘要说明。
	/// </summary>
	public class CustomerPurchaseQuestion : PageBase
	{
		protected System.Web.UI.WebControls.Table tabQuestionArea;
		/// <summary>
		/// Filled only by DisplayAnswer, two rows per question; it stays empty when no answer sheet
		/// is found for the customer.
		/// </summary>
		protected System.Web.UI.WebControls.Table tabAnswerArea;
        /// <summary>
        /// These text boxes carry the values GetAndSetParameter resolves (sheet IDs, customer ID,
        /// subject, answer type), so they appear on the page and ibtUpdate_Click can read the
        /// customer ID back.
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
		protected System.Web.UI.UserControl myUCButtonList;
	
		#region web Form 设计器生成的代码
		/// <summary>
		/// Runs on postbacks too, so GetAndSetParameter rebuilds the answer table on every request,
		/// while the button images are changed only on the first load.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ChangeImgUrl();
			GetAndSetParameter();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// The Save, Cancel and Update click handlers on the user control are attached during
			// Init, after base initialization, so they are in place before postback events are
			// raised.
			CALDETEC_PageInit(this);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click+=new ImageClickEventHandler(ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click+=new ImageClickEventHandler(ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click+=new ImageClickEventHandler(ibtUpdate_Click);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load+=new EventHandler(Page_Load);
		}
		#endregion
		#endregion
		/// <summary>
		/// Resolves the customer and its answer sheet and shows the answers disabled. A missing
		/// nCustomerID leaves the ID at 0, so nothing is queried and the table stays empty, while a
		/// value that is not an integer makes int.Parse throw. When several sheets match, only the
		/// first one returned is used.
		/// </summary>
		private void GetAndSetParameter()
		{			
			//取参数
			int myCustomerAnswerType=4;    //客户类型
            int myCustomerID=0;
			txtnCustomerAnswerType.Text = myCustomerAnswerType.ToString();
            if(Request.Params["nCustomerID"]!=null)
            {
                myCustomerID=int.Parse(Request.Params["nCustomerID"].ToString());
            }
            txtnCustomerID.Text = myCustomerID.ToString();
            
            if(myCustomerID>0)
            {
                AnswerSheetsDB myAnswerSheetsDB=new AnswerSheetsDB();
                string[] fname = {"*"};
                string[] wname = {"nCustomerID","nCustomerAnswerType"};
                // Each condition value pairs by position with a name in wname and starts with the
                // '=' operator; customer 17 gives {"=17","=4"}.
                string[] wvalue = {"="+myCustomerID.ToString(),"="+myCustomerAnswerType.ToString()};
            
                AnswerSheetsDetail[] AnswerSheets=myAnswerSheetsDB.GetAnswerSheetsInfo(fname,wname,wvalue);
                if((AnswerSheets!=null)&&(AnswerSheets.Length>0))
                {
                    string mySheetSubject="";   
                    string myAnswerDate=DateTime.Now.Date.ToShortDateString();

                    int myQuestionSheetID=0;
                    int myAnswerSheetID=-1;
            
                    myQuestionSheetID=AnswerSheets[0].nQuestionSheetID;
                    txtnQuestionSheetID.Text = myQuestionSheetID.ToString();
                    myAnswerDate=AnswerSheets[0].dtAnswerDate.ToShortDateString();    
                    mySheetSubject=AnswerSheets[0].sSheetSubject;
                    txtsSheetSubject.Text = mySheetSubject;
                    myAnswerSheetID=AnswerSheets[0].nAnswerSheetID;
                    txtnAnswerSheetID.Text = myAnswerSheetID.ToString();
                
                    // Passing false disables every generated option list, so the stored answers
                    // are shown but cannot be changed on this page.
                    InitAnswer(myQuestionSheetID,myAnswerSheetID,false);
                    ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListUpdate();
                }
            }
		}
		/// <summary>
		/// Builds a check box list from rows that need nOptionID, sOptionText and nChecked columns,
		/// and pre-selects an item only when nChecked parses to 1. With four repeat columns in
		/// vertical order, ten options fill three rows, running down the first column (1 to 3)
		/// before the next (4 to 6). An empty table gives an empty list.
		/// </summary>
		private CheckBoxList chkInit(System.Data.DataTable myTable)
		{
			int i;
			
			CheckBoxList myCheckBox = new CheckBoxList();			
			myCheckBox.EnableViewState=true;
			myCheckBox.RepeatDirection = RepeatDirection.Vertical;
			myCheckBox.RepeatColumns = 4;
			for(i=0;i<myTable.Rows.Count;i++)
			{
				ListItem myItem = new ListItem();
				DataRow myRow = myTable.Rows[i];
				myItem.Value = myRow["nOptionID"].ToString();
				myItem.Text=myRow["sOptionText"].ToString();
				if(int.Parse(myRow["nChecked"].ToString())==1)
					myItem.Selected = true;
				myCheckBox.Items.Add(myItem);
			}
			return myCheckBox;
		}
		/// <summary>
		/// Radio-button counterpart of chkInit, with the same column requirements, selection rule
		/// and layout.
		/// </summary>
		private RadioButtonList rbtInit(System.Data.DataTable myTable)
		{
			int i;
			
			RadioButtonList myRadioButton = new RadioButtonList();			
			myRadioButton.EnableViewState=true;
			myRadioButton.RepeatDirection = RepeatDirection.Vertical;
			myRadioButton.RepeatColumns = 4;
			for(i=0;i<myTable.Rows.Count;i++)
			{
				ListItem myItem = new ListItem();
				DataRow myRow = myTable.Rows[i];
				myItem.Value = myRow["nOptionID"].ToString();
				myItem.Text=myRow["sOptionText"].ToString();
				if(int.Parse(myRow["nChecked"].ToString())==1)
					myItem.Selected = true;
				myRadioButton.Items.Add(myItem);
			}
			return myRadioButton;
		}
		/// <summary>
		/// Loads the questions for nQuestionSheetID and renders them with the selections stored
		/// under nAnswerSheetID. Any exception from the query or from DisplayAnswer is caught by
		/// the outer catch and only logged, so the page still renders with whatever rows were
		/// already added. A null result skips rendering entirely.
		/// </summary>
		public void InitAnswer(int nQuestionSheetID,int nAnswerSheetID,bool IsEnable)
		{
			TraceDebug.nWriteLog(Debugging.Flag.DEBUG, "客户信息（客户问卷页面层）", "InitAnswer()", "显示答卷**********************************Start！");
			QuestionSheetItemsDB myQuestionSheetItems;
			QuestionSheetItemsDetail[] SheetItems;
						
			string[] fname={"*"};
			string[] wname={"nQuestionSheetID"};
			string[] wvalue={"="+nQuestionSheetID.ToString()};
			TraceDebug.nWriteLog(Debugging.Flag.DEBUG, "客户信息（客户问卷页面层）", "InitAnswer()显示答卷入口参数字段名称：", fname);
			TraceDebug.nWriteLog(Debugging.Flag.DEBUG, "客户信息（客户问卷页面层）", "InitAnswer()显示答卷入口参数条件名：", wname);
			TraceDebug.nWriteLog(Debugging.Flag.DEBUG, "客户信息（客户问卷页面层）", "InitAnswer()显示答卷入口参数条件值：", wvalue);

			try
			{
				myQuestionSheetItems = new QuestionSheetItemsDB();
				SheetItems=myQuestionSheetItems.GetQuestionSheetItemsInfo(fname,wname,wvalue);
				TraceDebug.nWriteLog(Debugging.Flag.DEBUGERROR,"客户信息(客户问卷页面层)", "CustomerQuestionnaire/InitAnswer()显示答卷", SheetItems, typeof(QuestionSheetItemsDetail));
				if(SheetItems!=null)
				{
					System.Data.DataTable QuestionSheetItemsTable=new System.Data.DataTable();
					try
					{
						QuestionSheetItemsTable = ArraryToDataTable.rConvertArraryToDataTable(SheetItems, typeof(QuestionSheetItemsDetail));
					}
					catch
					{
						TraceDebug.nWriteLog(Debugging.Flag.DEBUGERROR, "客户信息(客户问卷页面层)", "CustomerQuestionnaire/rConvertArraryToDataTable()：", "数据转换卷操作错误！");
						
					}
					finally
					{
						// This runs even when the conversion threw. In that case DisplayAnswer
						// receives the empty table created above and adds no rows.
						DisplayAnswer(QuestionSheetItemsTable,nAnswerSheetID,IsEnable);	
					}
				}
			}
			catch
			{
				TraceDebug.nWriteLog(Debugging.Flag.DEBUGERROR, "客户信息(客户问卷页面层)", "CustomerQuestionnaire/InitAnswer()显示答卷：", "取问卷操作错误！");
			}			
			TraceDebug.nWriteLog(Debugging.Flag.DEBUG, "客户信息（客户问卷页面层）", "InitAnswer()", "显示答卷**********************************END！");
		}
		/// <summary>
		/// For each question it adds a tinted row with the question text and two blank cells. It
		/// then adds a white row holding the options and two more blank cells, which keeps three
		/// columns. nQuestionType 2 gives a check box list, and any other value gives a radio
		/// button list.
		/// </summary>
		private void DisplayAnswer(System.Data.DataTable myTable,int nAnswerSheetID,bool IsEnable)
		{	
			foreach(DataRow myRow1 in myTable.Rows)
			{
				int	  nQuestionID=int.Parse(myRow1["nQuestionID"].ToString());
				string sQuestionText=myRow1["sQuestionText"].ToString();
				int	  nQuestionType=int.Parse(myRow1["nQuestionType"].ToString());
				int	  nOrderNo=int.Parse(myRow1["nOrderNo"].ToString());
				
				TableRow myRow = new TableRow();
				myRow.BackColor=System.Drawing.Color.FromName("#EFFEFA");
				myRow.EnableViewState = true;
				TableCell myCell = new TableCell();
				myCell.EnableViewState = true;
				myCell.Controls.Add(new LiteralControl(sQuestionText));
				myRow.Cells.Add(myCell);
	
				myCell = new TableCell();
				myCell.EnableViewState = true;
				myCell.Controls.Add(new LiteralControl(" "));
				myRow.Cells.Add(myCell);
				myCell = new TableCell();
				myCell.EnableViewState = true;
				myCell.Controls.Add(new LiteralControl(" "));
				myRow.Cells.Add(myCell);
				tabAnswerArea.Rows.Add(myRow);

				// Stays an empty table if the selections query throws or returns null, so that
				// question is shown with no options.
				DataTable myOptionsTable=new DataTable();
				AnswerSelectsDB myAnswerSelects;
				AnswerSelectsDetail[] AnswerSelects;			
				string[] fname={"*"};			
				string[] wname={"nAnswerSheetID","nAnswerQuestionID"};			
				// Selections are looked up per question within the answer sheet; sheet 5 and
				// question 12 give {"=5","=12"}.
				string[] wvalue={"="+nAnswerSheetID.ToString(),"="+nQuestionID.ToString()};

				TraceDebug.nWriteLog(Debugging.Flag.DEBUG, "客户信息（客户问卷页面层）", "GetAnswerSelectsInfo()入口参数字段名称：", fname);
				TraceDebug.nWriteLog(Debugging.Flag.DEBUG, "客户信息（客户问卷页面层）", "GetAnswerSelectsInfo()入口参数条件名：", wname);
				TraceDebug.nWriteLog(Debugging.Flag.DEBUG, "客户信息（客户问卷页面层）", "GetAnswerSelectsInfo()入口参数条件值：", wvalue);

				try
				{
					myAnswerSelects = new AnswerSelectsDB();
					AnswerSelects=myAnswerSelects.GetAnswerSelectsInfo(fname,wname,wvalue);
					TraceDebug.nWriteLog(Debugging.Flag.DEBUGERROR,"客户信息(客户问卷页面层)", "CustomerQuestionnaire/GetAnswerSelectsInfo()显示答卷题目", AnswerSelects, typeof(AnswerSelectsDetail));
					if(AnswerSelects!=null)
					{
						try
						{
							myOptionsTable= ArraryToDataTable.rConvertArraryToDataTable(AnswerSelects, typeof(AnswerOptionsDetail));
						}
						catch
						{
							TraceDebug.nWriteLog(Debugging.Flag.DEBUGERROR, "客户信息(客户问卷页面层)", "CustomerQuestionnaire/rConvertArraryToDataTable()：", "显示答卷题目数据转换卷操作错误！");
						}
					}
				}
				catch
				{
					TraceDebug.nWriteLog(Debugging.Flag.DEBUGERROR, "客户信息(客户问卷页面层)", "CustomerQuestionnaire/GetAnswerOptionsInfo()显示答卷题目：", "答卷题目操作错误！");
				}		
			
				myRow = new TableRow();
				myRow.BackColor=System.Drawing.Color.White;
				myRow.EnableViewState = true;
				myCell = new TableCell();
				myCell.EnableViewState = true;
				if(nQuestionType==2)
				{
					CheckBoxList myCheckBox = chkInit(myOptionsTable);
					myCheckBox.EnableViewState = true;
					myCheckBox.Enabled = IsEnable;
					myCell.Controls.Add(myCheckBox);
				}
				else
				{
					RadioButtonList myRadioButton = rbtInit(myOptionsTable);
					myRadioButton.EnableViewState = true;
					myRadioButton.Enabled = IsEnable;
					myCell.Controls.Add(myRadioButton);
				}
				myRow.Cells.Add(myCell);

				myCell = new TableCell();
				myCell.EnableViewState = true;
				myCell.Controls.Add(new LiteralControl(" "));
				myRow.Cells.Add(myCell);
				myCell = new TableCell();
				myCell.EnableViewState = true;
				myCell.Controls.Add(new LiteralControl(" "));
				myRow.Cells.Add(myCell);
				tabAnswerArea.Rows.Add(myRow);
			}

		}
		/// <summary>
		/// Sends the browser to the update page for the same customer, passing the URL-encoded ID
		/// and nLockStatus=0. The redirect is a script written into the response, so the browser
		/// performs it when it reads that script.
		/// </summary>
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string myCustomerID=txtnCustomerID.Text;
			string myURL="CustomerPurchaseQuestionForUpdate.aspx?nCustomerID="+HttpUtility.UrlEncode(myCustomerID)+"&nLockStatus=0";
			Response.Write("<script Language=javascript>this.location.href='"+myURL+"';</script>");
		}
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}

	}
}
