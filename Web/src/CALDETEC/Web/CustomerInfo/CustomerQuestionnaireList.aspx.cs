/*
 * Renders a customer questionnaire as an ASP.NET page and saves the customer's answers. During
 * OnInit, GetAndSetParameter reads the query string into hidden text boxes. Depending on customer
 * ID, answer sheet ID and lock status, it then builds either a blank questionnaire in
 * tabQuestionArea or a read-only filled answer sheet in tabAnswerArea, with one heading row and
 * one option row per question. The option lists are created in code, so they must be rebuilt on
 * every request before posted data is applied; ButtonSave then walks tabQuestionArea to collect
 * the chosen option IDs. The Insert and Cancel handlers redirect back to this page with a
 * different nLockStatus to switch between the editable and locked modes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

//---
using CALDETEC.Common.Data;
using CALDETEC.Common;

using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;

using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.CustomerInfo
{
    /// <summary>
    /// CustomerQuestionnaireList 的摘要说明。
    /// </summary>
    public class CustomerQuestionnaireList : CALDETEC.Web.PageBase
	{
		#region Web窗体设计器生成的代码
		/// <summary>
		/// The question tables are built here rather than in Page_Load so that the option lists
		/// added in code exist before ASP.NET restores view state and posted selections. ButtonSave
		/// depends on this to read what the user ticked.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
            this.CALDETEC_PageInit(this.Page);//页面初始化

            // Must run on every request, postbacks included, because it rebuilds the question
            // controls. Without them the posted answers would have no controls to land in, and
            // ButtonSave would find nothing selected.
            GetAndSetParameter();
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
            this.ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
            this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
            this.ibtQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuery_Click);
			this.Load += new EventHandler(this.Page_Load);
		}
		#endregion

        protected System.Web.UI.WebControls.Label lbltest;

        //定义变量及控件
        protected System.Web.UI.WebControls.Table tabQuestionArea;
        /// <summary>
        /// Hidden by HidedTable when no customer ID above zero was supplied.
        /// </summary>
        protected System.Web.UI.WebControls.Panel pnlCustomerQuestionnaire;
        /// <summary>
        /// Receives the read-only rows built by DisplayAnswer. ButtonSave, LockData and unLockData
        /// never reach it, since they walk only tabQuestionArea.
        /// </summary>
        protected System.Web.UI.WebControls.Table tabAnswerArea;

        /*--------问卷显示参数-------------*/
        protected System.Web.UI.WebControls.TextBox txtnQuestionSheetID;
        /// <summary>
        /// These text boxes hold the request parameters written by GetAndSetParameter. The button
        /// handlers read them back to build redirect URLs and the answer sheet record.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtnAnswerSheetID;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
        protected System.Web.UI.WebControls.TextBox txtnCustomerID;
        protected System.Web.UI.WebControls.TextBox txtsSheetSubject;
        protected System.Web.UI.WebControls.TextBox txtdtAnswerDate;
        /// <summary>
        /// Inside GetAndSetParameter a local int with this same name hides this field; the answer
        /// type is carried in txtnCustomerAnswerType instead.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox nCustomerAnswerType;//问卷类型----1：客户回访 2：客户周边单位
        /// <summary>
        /// In code, the visibility of these buttons is set only through ibtVisisbleInit, and the
        /// visible set tells the user which mode the page is in.
        /// </summary>
        protected System.Web.UI.WebControls.ImageButton ibtSave;
        protected System.Web.UI.WebControls.ImageButton ibtInsert;
        protected System.Web.UI.WebControls.ImageButton ibtCancel;
        protected System.Web.UI.WebControls.ImageButton ibtQuery;
        protected System.Web.UI.WebControls.ImageButton ibtDelete;
        protected System.Web.UI.WebControls.TextBox txtnCustomerAnswerType;



		/// <summary>
		/// Does nothing; all set-up happens in OnInit through GetAndSetParameter.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
         
        }

        /// <summary>
        /// 获取参数，并初始化显示
        /// </summary>
        private void GetAndSetParameter()
        {
            // These are the defaults used when a parameter is absent. nAnswerSheetID of -1 means
            // no answer sheet exists yet, which selects the blank questionnaire in the switch
            // below.
            int nQuestionSheetID = 0;
            int nAnswerSheetID = -1;
            // This local hides the TextBox field of the same name; the parsed value is written to
            // txtnCustomerAnswerType.
            int nCustomerAnswerType = 0;
            int nCustomerID = 0;
            string sSheetSubject = "";
            // The answer date defaults to today in the server's short date format, so a missing
            // sAnswerDate still leaves a value for ButtonSave to try to parse.
            string sAnswerDate = DateTime.Now.Date.ToShortDateString();

            //取问卷表头ID
            if (Request.Params["nQuestionSheetID"] != null)
                nQuestionSheetID = int.Parse(Request.Params["nQuestionSheetID"].ToString());
            // int.Parse throws on a non-numeric value and nothing here catches it, so a malformed
            // ID parameter fails the whole request. The same holds for the other integer
            // parameters below.
            this.txtnQuestionSheetID.Text = nQuestionSheetID.ToString();
            //取答卷ID
            if (Request.Params["nAnswerSheetID"] != null)
                nAnswerSheetID = int.Parse(Request.Params["nAnswerSheetID"].ToString());
            // When the parameter is missing, -1 is written back, so a redirect carrying
            // nAnswerSheetID=-1 and a request without it behave the same.
            this.txtnAnswerSheetID.Text = nAnswerSheetID.ToString();
            //取答卷类型
            if (Request.Params["nCustomerAnswerType"] != null)
                nCustomerAnswerType = int.Parse(Request.Params["nCustomerAnswerType"].ToString());
            this.txtnCustomerAnswerType.Text = nCustomerAnswerType.ToString();
            //取客户ID
            if (Request.Params["nCustomerID"] != null)
                nCustomerID = int.Parse(Request.Params["nCustomerID"].ToString());
            this.txtnCustomerID.Text = nCustomerID.ToString(); 
            //取问卷主题
            if (Request.Params["sSheetSubject"] != null)
                sSheetSubject = Request.Params["sSheetSubject"].ToString();
            this.txtsSheetSubject.Text = sSheetSubject;
            //取问卷日期
            if (Request.Params["sAnswerDate"] != null)
                sAnswerDate = Request.Params["sAnswerDate"].ToString();
            this.txtdtAnswerDate.Text = sAnswerDate;

            //页面锁定标志
            int nLockStatus;
            // nLockStatus selects the mode: 0, the default, gives a locked view and 1 gives an
            // editable questionnaire. Any other value builds no tables and leaves button
            // visibility untouched.
            if (Request.Params["nLockStatus"] != null)
                nLockStatus = int.Parse(Request.Params["nLockStatus"].ToString());
            else
                nLockStatus = 0;//0:新增
          

            // A customer ID of 0 or less, including the default when nCustomerID is missing, hides
            // the panel and all buttons instead.
            if (nCustomerID > 0)
            {
                // Worked example with nCustomerID=5. nLockStatus=0 and nAnswerSheetID=-1 give a
                // disabled blank questionnaire showing only Insert and Query. The same with
                // nAnswerSheetID=12 shows sheet 12 read-only with no buttons. nLockStatus=1 gives
                // an enabled questionnaire with Save, Cancel and Query.
                switch (nLockStatus)
                {   case 0://0:新增
                        if (nAnswerSheetID == -1)
                        {
                            InitQustionnaire(nQuestionSheetID);
                            // Must follow InitQustionnaire, because LockData only disables
                            // controls already present in tabQuestionArea.
                            LockData();
                        }
                        else//已生成答卷
                        {
                            // Existing answer sheets go to tabAnswerArea, whose lists
                            // DisplayAnswer already disables, so LockData is not needed. Hiding
                            // every button leaves the sheet view-only.
                            InitAnswer(nQuestionSheetID,nAnswerSheetID);
                            this.ibtVisisbleInit(false,false,false,false,false);
                        }
                        break;
                        
                    case 1://1：保存
                        // Reached from ibtInsert_Click. The options are built with nothing
                        // selected and then enabled, so the user can answer and press Save.
                        InitQustionnaire(nQuestionSheetID);
                        unLockData();
                        break; 
                }
            }
            else
            {
                HidedTable();
            }
        }

        #region 显示问卷
        /// <summary>
        /// 显示问卷（客户回访）
        /// </summary>
        /// <param name="nQuestionSheetID">问卷表单ID</param>
        public void InitQustionnaire(int nQuestionSheetID )
        {
            //客户回访
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户问卷页面层）", "InitQustionnaire()", "生成问卷**********************************！");
            // The query is described by three arrays used in parallel: the fields to return ("*"),
            // the filter column names, and filter values that include the comparison operator. For
            // sheet 7 the filter value is "=7".
            string[] sToFindNames = new string[1];
            string[] sToFindColumns = new string[1];
            string[] sFindValues = new string[1];

            sToFindNames[0] = "*";
            sToFindColumns[0] = "nQuestionSheetID";
            sFindValues[0] = "=" + nQuestionSheetID.ToString();

            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户问卷页面层）", "InitQustionnaire()入口参数字段名称：", sToFindNames);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户问卷页面层）", "InitQustionnaire()入口参数条件名：", sToFindColumns);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户问卷页面层）", "InitQustionnaire()入口参数条件值：", sFindValues);
            
            try
            {
                // A null result means nothing is displayed. Any exception from the query, the
                // conversion's caller or Display lands in the outer catch and is only logged,
                // leaving the table partly or wholly empty.
                QuestionSheetItemsDetail[] QuestionItems = new CALDETEC.DataAccess.QuestionSheetItemsDB().GetQuestionSheetItemsInfo(sToFindNames, sToFindColumns, sFindValues);
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户信息(客户问卷页面层)",
                        "CustomerQuestionnaire/InitQustionnaire()生成问卷返回值：", QuestionItems, typeof(CALDETEC.Common.Data.QuestionSheetItemsDetail));
                //如果查询值不为空生成问卷
                if (QuestionItems != null)
                {
                    DataTable myQustionnaire = new DataTable();
                    try
                    {
                        myQustionnaire = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(QuestionItems, typeof(CALDETEC.Common.Data.QuestionSheetItemsDetail));
                    }
                    catch
                    {
                        CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户信息(客户问卷页面层)",
                                "CustomerQuestionnaire/rConvertArraryToDataTable()：", "数据转换卷操作错误！");
                    }
                    finally
                    {
                        // Called from finally, so a failed conversion still reaches Display with
                        // the empty DataTable created above, which renders no rows.
                        Display(myQustionnaire);
                    }
                }
            }
            catch 
            {
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户信息(客户问卷页面层)",
                        "CustomerQuestionnaire/InitQustionnaire()生成问卷：", "取问卷操作错误！");
            }
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户问卷页面层）", "InitQustionnaire()", "生成问卷**********************************！");
        }
        
        /// <summary>
        /// 显示问卷详细内容
        /// </summary>
        /// <param name="myTable"></param>
        private void Display(System.Data.DataTable myTable)
        {
            CheckBoxList chkAnswerType;
            RadioButtonList radAnswerType;

            int nQuestionID;
            string sQuestionText;
            int nQuestionType;//题目类型--- 1：单选 2：多选；3：回答
            int nOrderNo;//题序

            //行定义
            TableRow rowContext;
            //处理创建列
            TableCell cellContext;

            //遍历每个问题
            foreach (DataRow rowQuestion in myTable.Rows)
            {
                //--问卷题目行
                nQuestionID = int.Parse(rowQuestion["nQuestionID"].ToString());
                // Each question row must supply nQuestionID, sQuestionText, nQuestionType and
                // nOrderNo. int.Parse throws on a missing or non-numeric value, and that exception
                // ends the loop inside InitQustionnaire's catch.
                sQuestionText = rowQuestion["sQuestionText"].ToString();
                nQuestionType = int.Parse(rowQuestion["nQuestionType"].ToString());
                nOrderNo = int.Parse(rowQuestion["nOrderNo"].ToString());
                //追加一个行
                rowContext = new TableRow();
                //序列 
                cellContext = new TableCell();
                // The heading row has four cells: the order number followed by a non-breaking
                // space, the question text, and two blank cells. The option row below uses the
                // same four-cell layout.
                cellContext.Controls.Add(new LiteralControl(nOrderNo.ToString() + "&nbsp;"));
                rowContext.Cells.Add(cellContext);
                //内容
                cellContext = new TableCell();
                cellContext.Controls.Add(new LiteralControl(sQuestionText));
                rowContext.Cells.Add(cellContext);
                //占一格
                cellContext = new TableCell();
                cellContext.Controls.Add(new LiteralControl(" "));
                rowContext.Cells.Add(cellContext);
                //占一格
                cellContext = new TableCell();
                cellContext.Controls.Add(new LiteralControl(" "));
                rowContext.Cells.Add(cellContext);
                //加入问卷区域
                tabQuestionArea.Rows.Add(rowContext);

                //--问卷选项行
                //查询调查主题的名称
                DataTable myAnswers = new System.Data.DataTable();
                #region  取调查项目
                //设定查询参数
                string[] sToFindNames = new string[1];
                string[] sToFindColumns = new string[1];
                string[] sFindValues = new string[1];

                sToFindNames[0] = "*";
                sToFindColumns[0] = "nQuestionID";
                // Options are looked up once per question, so a sheet with N questions makes N
                // further database calls.
                sFindValues[0] = "=" + nQuestionID.ToString();

                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户问卷页面层）", "GetQuestionsInfo()入口参数字段名称：", sToFindNames);
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户问卷页面层）", "GetQuestionsInfo()入口参数条件名：", sToFindColumns);
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户问卷页面层）", "GetQuestionsInfo()入口参数条件值：", sFindValues);
                try
                {
                    AnswerOptionsDetail[] GetAnswerOptions = new CALDETEC.DataAccess.AnswerOptionsDB().GetAnswerOptionsInfo(sToFindNames, sToFindColumns, sFindValues);
                    //设置未选择
                    foreach (AnswerOptionsDetail AnswerOption in GetAnswerOptions)
                    {
                        // Every option is forced to unchecked before conversion, so a fresh
                        // questionnaire never shows a preselected answer. chkInit and rbtInit
                        // select only items whose nChecked is 1.
                        AnswerOption.nChecked = 0;//未选择
                    }
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户信息(客户问卷页面层)",
                            "CustomerQuestionnaire/GetAnswerOptionsInfo()问卷题目", GetAnswerOptions, typeof(CALDETEC.Common.Data.AnswerOptionsDetail));
                    if (GetAnswerOptions != null)
                    {
                        try
                        {
                            // If the lookup or conversion fails, myAnswers stays an empty
                            // DataTable. The question then gets an empty option list and the loop
                            // carries on with the next question.
                            myAnswers = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(GetAnswerOptions, typeof(CALDETEC.Common.Data.AnswerOptionsDetail));
                        }
                        catch
                        {
                            CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户信息(客户问卷页面层)",
                                    "CustomerQuestionnaire/rConvertArraryToDataTable()：", "问卷题目数据转换卷操作错误！");
                        }
                    }
                }
                catch
                {
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户信息(客户问卷页面层)",
                            "CustomerQuestionnaire/GetAnswerOptionsInfo()生成问卷：", "问卷题目操作错误！");
                }
                #endregion
                
                //追加一个行
                rowContext = new TableRow();
                //序号 
                cellContext = new TableCell();
                // The option row has a blank first cell under the order number, the option list in
                // the second cell, and two blank cells.
                cellContext.Controls.Add(new LiteralControl(""));
                rowContext.Cells.Add(cellContext);
                //内容
                cellContext = new TableCell();
                // Only type 2 gets a CheckBoxList. Every other value, 1 or otherwise, is rendered
                // as a RadioButtonList.
                if (nQuestionType == 2)//2：多选
                {
                    chkAnswerType = chkInit(myAnswers);
                    cellContext.Controls.Add(chkAnswerType);
                }
                else //单选
                {
                    radAnswerType=rbtInit(myAnswers);
                    cellContext.Controls.Add(radAnswerType);
                }
                rowContext.Cells.Add(cellContext);
                //占一格
                cellContext = new TableCell();
                cellContext.Controls.Add(new LiteralControl(" "));
                rowContext.Cells.Add(cellContext);
                //占一格
                cellContext = new TableCell();
                cellContext.Controls.Add(new LiteralControl(" "));
                rowContext.Cells.Add(cellContext);
                //加入问卷区域
                tabQuestionArea.Rows.Add(rowContext);

                //问卷选项完成
            }
        }

        /// <summary>
        /// 显示问卷复选选项控件
        /// </summary>
        /// <param name="myTable"></param>
        /// <returns></returns>
        private System.Web.UI.WebControls.CheckBoxList chkInit(System.Data.DataTable myTable)
        {
            //设定复选控件
            CheckBoxList chkList = new CheckBoxList();
            
            // Lays items out horizontally, six per line, so 8 options render as one line of 6 and
            // one line of 2.
            chkList.RepeatDirection = RepeatDirection.Horizontal;//水平
            chkList.RepeatColumns = 6;

            //将选项表中的值赋至复选控件

            for (int i = 0; i < myTable.Rows.Count; i++)
            {
                ListItem item = new ListItem();

                DataRow row = myTable.Rows[i];
                // The table must have nOptionID, sOptionText and nChecked columns. The option ID
                // becomes the item value, which ButtonSave later collects.
                item.Value = row["nOptionID"].ToString();
                item.Text = row["sOptionText"].ToString();
                // int.Parse throws if nChecked is empty or non-numeric. Only the value 1 selects
                // the item.
                if (int.Parse(row["nChecked"].ToString()) == 1) item.Selected = true;

                chkList.Items.Add(item);

            }
            return chkList;
        }

        /// <summary>
        /// 显示问卷单选选项控件
        /// </summary>
        /// <param name="myTable"></param>
        /// <returns></returns>
        private System.Web.UI.WebControls.RadioButtonList rbtInit(System.Data.DataTable myTable)
        {
            //设定单选控件
            RadioButtonList rbtList =new RadioButtonList();
            // Mirrors chkInit: horizontal, six per line, reading nOptionID, sOptionText and
            // nChecked from each row.
            rbtList.RepeatDirection = RepeatDirection.Horizontal;//水平
            rbtList.RepeatColumns = 6;
            //将选项表中的值赋至单选控件

            for (int i = 0; i < myTable.Rows.Count; i++)
            {
                ListItem item = new ListItem();

                DataRow row = myTable.Rows[i];
                item.Value = row["nOptionID"].ToString();
                item.Text = row["sOptionText"].ToString();
                if (int.Parse(row["nChecked"].ToString()) == 1) item.Selected = true;

                rbtList.Items.Add(item);

            }
            return rbtList;
        }
        #endregion

        #region 显示答卷
        /// <summary>
        /// 显示答卷
        /// </summary>
        /// <param name="nQuestionSheetID">问卷表单ID</param>
        /// <param name="nAnswerSheetID">答卷ID</param>
        public void InitAnswer(int nQuestionSheetID, int nAnswerSheetID)
        {
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户问卷页面层）", "InitAnswer()", "显示答卷**********************************Start！");
            // This is the same question-sheet query as InitQustionnaire; only the rendering step
            // differs, which receives the answer sheet ID as well.
            string[] sToFindNames = new string[1];
            string[] sToFindColumns = new string[1];
            string[] sFindValues = new string[1];

            sToFindNames[0] = "*";
            sToFindColumns[0] = "nQuestionSheetID";
            sFindValues[0] = "=" + nQuestionSheetID.ToString();

            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户问卷页面层）", "InitAnswer()显示答卷入口参数字段名称：", sToFindNames);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户问卷页面层）", "InitAnswer()显示答卷入口参数条件名：", sToFindColumns);
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户问卷页面层）", "InitAnswer()显示答卷入口参数条件值：", sFindValues);
      
            //生成问卷

            try
            {
                // As in InitQustionnaire, a null result shows nothing, and any exception is logged
                // and swallowed.
                QuestionSheetItemsDetail[] QuestionItems = new CALDETEC.DataAccess.QuestionSheetItemsDB().GetQuestionSheetItemsInfo(sToFindNames, sToFindColumns, sFindValues);
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户信息(客户问卷页面层)",
                        "CustomerQuestionnaire/InitAnswer()显示答卷", QuestionItems, typeof(CALDETEC.Common.Data.QuestionSheetItemsDetail));

                //如果查询值不为空生成问卷
                if (QuestionItems != null)
                {
                    DataTable myAnswaire = new DataTable();
                    try
                    {
                        myAnswaire = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(QuestionItems, typeof(CALDETEC.Common.Data.QuestionSheetItemsDetail));
                    }
                    catch
                    {
                        CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户信息(客户问卷页面层)",
                                "CustomerQuestionnaire/rConvertArraryToDataTable()：", "数据转换卷操作错误！");
                    }
                    finally
                    {
                        // Reached even when conversion fails, with the empty table, so the answer
                        // area simply stays empty.
                        DisplayAnswer(myAnswaire, nAnswerSheetID);
                    }
                }
            }
            catch 
            {
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户信息(客户问卷页面层)",
                        "CustomerQuestionnaire/InitAnswer()显示答卷：", "取问卷操作错误！");
            }
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户问卷页面层）", "InitAnswer()", "显示答卷**********************************END！");
        }
        
        /// <summary>
        /// 显示答卷详细内容
        /// </summary>
        /// <param name="myTable"></param>
        /// <param name="nAnswerSheetID"></param>
        private void DisplayAnswer(System.Data.DataTable myTable, int nAnswerSheetID)
        {
            CheckBoxList chkAnswerType;
            RadioButtonList radAnswerType;
          
            int nQuestionID;
            string sQuestionText;
            int nQuestionType;//题目类型--- 1：单选 2：多选；
            int nOrderNo;//题序

            //行定义
            TableRow rowContext;
            //处理创建列
            TableCell cellContext;

            //遍历每个问题
            foreach (DataRow rowQuestion in myTable.Rows)
            { 
                //--问卷题目行
                nQuestionID = int.Parse(rowQuestion["nQuestionID"].ToString());
                // Reads the same four question columns as Display and builds an identical heading
                // row, but adds it to tabAnswerArea.
                sQuestionText = rowQuestion["sQuestionText"].ToString();
                nQuestionType = int.Parse(rowQuestion["nQuestionType"].ToString());
                nOrderNo = int.Parse(rowQuestion["nOrderNo"].ToString());
                //追加一个行
                rowContext = new TableRow();
                //序列 
                cellContext = new TableCell();
                cellContext.Controls.Add(new LiteralControl(nOrderNo.ToString() + "&nbsp;"));
                rowContext.Cells.Add(cellContext);
                //内容
                cellContext = new TableCell();
                cellContext.Controls.Add(new LiteralControl(sQuestionText));
                rowContext.Cells.Add(cellContext);
                //占一格
                cellContext = new TableCell();
                cellContext.Controls.Add(new LiteralControl(" "));
                rowContext.Cells.Add(cellContext);
                //占一格
                cellContext = new TableCell();
                cellContext.Controls.Add(new LiteralControl(" "));
                rowContext.Cells.Add(cellContext);
                //加入问卷区域
                tabAnswerArea.Rows.Add(rowContext);

                //--问卷选项行
                //查询调查主题的名称
                DataTable myAnswers = new System.Data.DataTable();
                #region 生成选项
                //设定查询参数
                string[] sToFindNames = new string[1];
                // The two filters are paired by position, so sToFindColumns[i] goes with
                // sFindValues[i]. For example, nAnswerSheetID "=12" and nAnswerQuestionID "=7"
                // request the stored selections for question 7 of sheet 12.
                string[] sToFindColumns = new string[2];
                string[] sFindValues = new string[2];

                sToFindNames[0] = "*";
                
                sToFindColumns[0] = "nAnswerSheetID";
                sToFindColumns[1] = "nAnswerQuestionID";
                
                sFindValues[0] = "=" + nAnswerSheetID.ToString();
                sFindValues[1] = "=" + nQuestionID.ToString();

                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户问卷页面层）",
                        "GetAnswerSelectsInfo()入口参数字段名称：", sToFindNames);
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户问卷页面层）",
                        "GetAnswerSelectsInfo()入口参数条件名：", sToFindColumns);
                CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户问卷页面层）",
                        "GetAnswerSelectsInfo()入口参数条件值：", sFindValues);
                try
                {
                    // The converted rows are handed to chkInit or rbtInit, so the resulting table
                    // needs nOptionID, sOptionText and nChecked. An nChecked of 1 is what shows a
                    // stored answer as selected.
                    AnswerSelectsDetail[] AnswerSelects = new CALDETEC.DataAccess.AnswerSelectsDB().GetAnswerSelectsInfo(sToFindNames, sToFindColumns, sFindValues);
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户信息(客户问卷页面层)",
                            "CustomerQuestionnaire/GetAnswerSelectsInfo()显示答卷题目", AnswerSelects, typeof(CALDETEC.Common.Data.AnswerSelectsDetail));
                    if (AnswerSelects != null)
                    {
                        try
                        {
                            myAnswers = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(AnswerSelects, typeof(CALDETEC.Common.Data.AnswerOptionsDetail));
                        }
                        catch
                        {
                            CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户信息(客户问卷页面层)",
                                    "CustomerQuestionnaire/rConvertArraryToDataTable()：", "显示答卷题目数据转换卷操作错误！");
                        }
                    }
                }
                catch
                {
                    CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "客户信息(客户问卷页面层)",
                            "CustomerQuestionnaire/GetAnswerOptionsInfo()显示答卷题目：", "答卷题目操作错误！");
                }
                #endregion
                
                //追加一个行
                rowContext = new TableRow();
                //序号 
                cellContext = new TableCell();
                cellContext.Controls.Add(new LiteralControl(""));
                rowContext.Cells.Add(cellContext);
                //内容
                cellContext = new TableCell();
                if (nQuestionType == 2)//2：多选
                { 
                    chkAnswerType = chkInit(myAnswers);
                    // Disabled so the stored answers are shown but cannot be changed. LockData and
                    // unLockData never reach these lists, because they walk only tabQuestionArea.
                    chkAnswerType.Enabled = false;
                    cellContext.Controls.Add(chkAnswerType);
                }
                else//--1：单选 
                {
                    radAnswerType = rbtInit(myAnswers);
                    radAnswerType.Enabled = false;
                    cellContext.Controls.Add(radAnswerType);
                }
                rowContext.Cells.Add(cellContext);
                //占一格
                cellContext = new TableCell();
                cellContext.Controls.Add(new LiteralControl(" "));
                rowContext.Cells.Add(cellContext);
                //占一格
                cellContext = new TableCell();
                cellContext.Controls.Add(new LiteralControl(" "));
                rowContext.Cells.Add(cellContext);
                //加入回答区域区域
                tabAnswerArea.Rows.Add(rowContext);

                //问卷选项完成
            }
        }

        #endregion
        
        #region 按钮事件
        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            ButtonSave();
        }
        
        /// <summary>
        /// 新增按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Reloads this page as a fresh request with nLockStatus=1 and nAnswerSheetID=-1, which
            // GetAndSetParameter turns into an enabled blank questionnaire. The other values come
            // from the hidden text boxes and are URL-encoded.
            string nQuestionSheetID = this.txtnQuestionSheetID.Text;
            string nCustomerAnswerType = this.txtnCustomerAnswerType.Text;
            string sSheetSubject = this.txtsSheetSubject.Text;
            string sAnswerDate = this.txtdtAnswerDate.Text;
            string nCustomerID = this.txtnCustomerID.Text;
            // nReturnStatus=8 is passed along but is not read by GetAndSetParameter.
            string sLocationUrl = "CustomerQuestionnaireList.aspx?nQuestionSheetID=" + HttpUtility.UrlEncode(nQuestionSheetID) + "&nAnswerSheetID=-1&sSheetSubject=" + HttpUtility.UrlEncode(sSheetSubject) + 
                                 "&sAnswerDate=" + HttpUtility.UrlEncode(sAnswerDate) + "&nCustomerAnswerType=" + HttpUtility.UrlEncode(nCustomerAnswerType) + "&nCustomerID=" + HttpUtility.UrlEncode(nCustomerID) + "&nLockStatus=1&nReturnStatus=8";
            Response.Redirect(sLocationUrl);
        }
        
        /// <summary>
        /// 选定或已查询数据后单击“撤消”按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Same redirect as Insert except for nLockStatus=0. Unsaved selections are dropped,
            // and the page returns to the locked blank view with Insert and Query.
            string nQuestionSheetID = this.txtnQuestionSheetID.Text;
            string nCustomerAnswerType = this.txtnCustomerAnswerType.Text;
            string sSheetSubject = this.txtsSheetSubject.Text;
            string sAnswerDate = this.txtdtAnswerDate.Text;
            string nCustomerID = this.txtnCustomerID.Text;
            string sLocationUrl = "CustomerQuestionnaireList.aspx?nQuestionSheetID=" + HttpUtility.UrlEncode(nQuestionSheetID) + "&nAnswerSheetID=-1&sSheetSubject=" + HttpUtility.UrlEncode(sSheetSubject) + 
                                 "&sAnswerDate=" + HttpUtility.UrlEncode(sAnswerDate) + "&nCustomerAnswerType=" + HttpUtility.UrlEncode(nCustomerAnswerType) + "&nCustomerID=" + HttpUtility.UrlEncode(nCustomerID) + "&nLockStatus=0&nReturnStatus=8";
            Response.Redirect(sLocationUrl);
        }
        
        /// <summary>
        /// 选定数据后单击“删除”按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
           
        }
        #endregion

        #region 自定义函数
        /// <summary>
        /// 保存按钮单击的事件处理程序
        /// </summary>
        public void ButtonSave()
        {
            string sSheetSubject = this.txtsSheetSubject.Text; 
            CheckData Check = new CheckData();
            // Collects the value, that is the option ID, of every selected item across all option
            // lists in tabQuestionArea into one comma-separated string.
            string sOptionIDs = "";
            //遍历问卷外框表单TABLE
            foreach (TableRow rowContext in tabQuestionArea.Rows)
            {
                foreach (TableCell cellContext in rowContext.Cells)
                {
                    // Controls are matched by their exact runtime type name, so a subclass of
                    // either list type would be skipped. Cells holding only LiteralControls
                    // contribute nothing.
                    foreach (System.Web.UI.Control toCheckControl in cellContext.Controls)
                    {
                        //选项控件类型
                        if (toCheckControl.GetType().Name == "CheckBoxList" && ((CheckBoxList)toCheckControl).SelectedIndex > -1)//判断是否有选择
                        {
                            // Reached only when the check box list has at least one ticked item.
                            // Radio lists are scanned without that check, and an unselected one
                            // adds nothing either.
                            foreach (ListItem li in ((CheckBoxList)toCheckControl).Items)
                                if (li.Selected == true)
                                    sOptionIDs += li.Value + ",";
                        }
                        if (toCheckControl.GetType().Name == "RadioButtonList")
                        {
                            foreach (ListItem li in ((RadioButtonList)toCheckControl).Items)
                                if (li.Selected == true)
                                    sOptionIDs += li.Value + ","; 
                        }
                    }
                }
            }
            //去除末“，”
            if (sOptionIDs.Length > 1)
            {
                // Drops the trailing comma: ticks 3 and 5 plus radio 7 give "3,5,7," and then
                // "3,5,7". A single "7," becomes "7", and with nothing selected the string stays
                // empty.
                sOptionIDs = sOptionIDs.Substring(0, sOptionIDs.Length - 1);
            }
            AnswerSheetsDetail AnswerSheet = new CALDETEC.Common.Data.AnswerSheetsDetail();
            //答卷回访日期初始化
            if (Check.IfStrtoDateTime(this.txtdtAnswerDate.Text))
                AnswerSheet.dtAnswerDate = System.DateTime.Parse(this.txtdtAnswerDate.Text);//初始化
            else
                AnswerSheet.dtAnswerDate = System.DateTime.Now.Date;
            // The activity ID is always -1 here; it does not come from the page.
            AnswerSheet.nActivityID = -1;//活动ID
            // These int.Parse calls read the hidden text boxes filled by GetAndSetParameter. A
            // non-numeric value throws here, before anything is saved.
            AnswerSheet.nCustomerAnswerType = int.Parse(this.txtnCustomerAnswerType.Text);//单位类型---1：客户回访；2：客户周边单位
            AnswerSheet.nCustomerID = int.Parse(this.txtnCustomerID.Text);
            AnswerSheet.nQuestionSheetID = int.Parse(this.txtnQuestionSheetID.Text);
            // Today's date in the server's long date format is appended to the subject. The answer
            // date itself comes from txtdtAnswerDate, falling back to today when it does not
            // parse.
            AnswerSheet.sSheetSubject = this.txtsSheetSubject.Text + System.DateTime.Now.Date.ToLongDateString();
            AnswerSheet.sOptionIDs = sOptionIDs;

            //操作者
            OperatorDetail Operator = new CALDETEC.Common.Data.OperatorDetail();
            // Operator details come from session state. If nCompanyID, nUserID, nProjectID or
            // sOperatorCode is missing, the ToString call throws and the save is never attempted.
            Operator.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
            Operator.nOperatorID = int.Parse(Session["nUserID"].ToString());
            Operator.nProjectID = int.Parse(Session["nProjectID"].ToString());
            Operator.sOperatorCode = Session["sOperatorCode"].ToString();
            Operator.dtOperatorDate = System.DateTime.Now.Date;
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）",
                            "ButtonSave()保存答卷：", "****************************Start");
            
            //增加
            int nInsertResult;
            try
            {
                // A positive return is the new answer sheet ID, while zero or a negative value is
                // an error code. Any exception is mapped to -31601 so that it follows the same
                // error path.
                nInsertResult = new CALDETEC.BusinessRules.QuestionnaireMng().nInsertAnswerSheet(AnswerSheet, Operator);
            }
            catch
            {
                 nInsertResult = -31601;//业务层问卷调用操作数据库错误!
            }
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）",
                            "Insert()保存答卷入口参数：", AnswerSheet, typeof(CALDETEC.Common.Data.AnswerSheetsDetail));
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）",
                            "Insert()保存答卷返回参数：", "nInsertResult=" + nInsertResult.ToString());
            //成功
            if (nInsertResult > 0)
            {
                //取得客户ID
                string nCustomerID = this.txtnCustomerID.Text;
                // ReturnUrl separates its own parameters with "||", so they stay inside the single
                // ReturnUrl value instead of being read as parameters of WaitAndRedirect.aspx. The
                // new sheet ID travels as nAnswerSheetID.
                string sLocationUrl = "../Include/WaitAndRedirect.aspx?ReturnUrl=../CustomerInfo/CustomerQuestionnaire.aspx?" + "nCustomerID=" + nCustomerID + "||nReturnStatus=8" + "||nAnswerSheetID=" + nInsertResult;
                // The one-argument Response.Redirect ends the response, so the LockData call below
                // runs only on the failure path.
                Response.Redirect(sLocationUrl);
            }
            else
            {
                try
                {
                    //操作错误，取得错误信息并显示
                    ErrorInformationsDetail ErrorMessge = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nInsertResult);
                    
                    // The error code is looked up to get a readable description, which is shown
                    // through an alert script written into the response. If the lookup throws, a
                    // fixed message is shown instead.
                    string CheckScript = "<script language= javascript>alert('操作数据库错误：" + ErrorMessge.sErrorDescription + "');</script>";
                    Response.Write(CheckScript);
                }
                catch
                {
                    string CheckScript = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
                    Response.Write(CheckScript);
                }
            }
          
            // After a failed save, the questionnaire is disabled and only Insert and Query remain,
            // so the user starts again through Insert.
            LockData();
            CALDETEC.Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）",
                            "ButtonSave()保存答卷：", "****************************END");
        }
        
        /// <summary>
        /// 锁定框
        /// </summary>
        public void LockData()
        {
            //遍历问卷外框表单TABLE
            foreach (TableRow rowContext in tabQuestionArea.Rows)
            {
                // Walks the same row, cell and control structure as ButtonSave and disables every
                // option list it finds.
                foreach (TableCell cellContext in rowContext.Cells)
                {
                    foreach (System.Web.UI.Control toCheckControl in cellContext.Controls)
                    {
                        //选项控件类型
                        if (toCheckControl.GetType().Name == "CheckBoxList") ((CheckBoxList)toCheckControl).Enabled = false;
                        if (toCheckControl.GetType().Name == "RadioButtonList") ((RadioButtonList)toCheckControl).Enabled = false;
                    }
                }
            }
            // Arguments are in the order Save, Insert, Cancel, Delete, Query, so only Insert and
            // Query stay visible.
            ibtVisisbleInit(false, true, false, false, true);
        }
        
        /// <summary>
        /// 解锁框
        /// </summary>
        public void unLockData()
        {
            //遍历问卷外框表单TABLE
            foreach (TableRow rowContext in tabQuestionArea.Rows)
            {
                // Re-enables the lists so that selections are posted back and can be read by
                // ButtonSave.
                foreach (TableCell cellContext in rowContext.Cells)
                {
                    foreach (System.Web.UI.Control toCheckControl in cellContext.Controls)
                    {
                        //选项控件类型
                        if (toCheckControl.GetType().Name == "CheckBoxList") ((CheckBoxList)toCheckControl).Enabled = true;
                        if (toCheckControl.GetType().Name == "RadioButtonList") ((RadioButtonList)toCheckControl).Enabled = true;
                    }
                }
            }
            // Leaves Save, Cancel and Query visible, with Insert and Delete hidden.
            ibtVisisbleInit(true, false, true, false, true);
        }
        
        /// <summary>
        /// 按钮可见基本初始化
        /// </summary>
        /// <param name="ibtSav"></param>
        /// <param name="ibtIns"></param>
        /// <param name="ibtCance"></param>
        /// <param name="ibtDel"></param>
        /// <param name="ibtQue"></param>
        public void ibtVisisbleInit(bool ibtSav, bool ibtIns, bool ibtCance, bool ibtDel, bool ibtQue)
        {
            // Each argument sets Visible on one button, in the order Save, Insert, Cancel, Delete,
            // Query. Every caller in this page passes false for Delete.
            this.ibtSave.Visible = ibtSav;
            this.ibtInsert.Visible = ibtIns;
            this.ibtCancel.Visible = ibtCance;
            this.ibtDelete.Visible = ibtDel;
            this.ibtQuery.Visible = ibtQue;
        }
        
        /// <summary>
        /// 隐藏表
        /// </summary>
        private void HidedTable()
        {
            // Used when no customer ID above zero is supplied; it hides the questionnaire panel
            // and every button.
            pnlCustomerQuestionnaire.Visible = false;
            ibtVisisbleInit(false, false, false, false, false);
        }
        #endregion

        private void ibtQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Both IDs are parsed from the hidden text boxes and throw if they are not numeric.
            int nQuestionSheetID = int.Parse(this.txtnQuestionSheetID.Text);
            int nCustomerID = int.Parse(this.txtnCustomerID.Text);
            string sSheetSubject = this.txtsSheetSubject.Text;

            string location = "QuestionnaireQuery.aspx?nQuestionSheetID=" + nQuestionSheetID.ToString();

            //弹出一个查询窗口
            string strScript = "<script language='JavaScript'>";
            strScript += "\tif (window.screen){";
            strScript += "\t\tvar windowstyle;";
            strScript += "\t\tvar w = screen.width;";
            strScript += "\t\tvar h = screen.height;";
            strScript += "\t\tif(w<740){";
            strScript += "\t\t\twindowstyle = 'height=500, width=700, top=0, left=0,toolbar=no, menubar=no, scrollbars=no, resizable=no, location=no, status=no'";            
	        strScript += "\t\t}";
	        strScript += "\t\tif(w>=740 & w<835){";
            strScript += "\t\t\twindowstyle = 'height=500, width=700, top=0, left=0,toolbar=no, menubar=no, scrollbars=no, resizable=no, location=no, status=no'";
	        strScript += "\t\t}";
	        strScript += "\t\tif(w>835){";
            strScript += "\t\t\twindowstyle = 'height=500, width=700, top=' + (h-600)/2 + ', left=' + (w-800)/2 + ',toolbar=no, menubar=no, scrollbars=no,  resizable=no, location=no, status=no'";
	        strScript += "\t\t}";
	        strScript += "\t\twindow.open ('" +location+"', 'QueryWindow',windowstyle) ";
	        strScript += "\t}";
	        strScript += "</script>";

            // Opens the query page through WaitAndRedirect, again joining the nested parameters
            // with "||". Only the subject is URL-encoded; the two IDs are plain integers.
            string sLocationUrl = "../Include/WaitAndRedirect.aspx?ReturnUrl=../CustomerInfo/QuestionnaireQuery.aspx?nQuestionSheetID=" + nQuestionSheetID + "||nCustomerID=" + nCustomerID + "||sSheetSubject=" + HttpUtility.UrlEncode(sSheetSubject);
            Response.Redirect(sLocationUrl);
        }

	}
}
