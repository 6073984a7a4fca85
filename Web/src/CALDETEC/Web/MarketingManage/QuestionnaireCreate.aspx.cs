/*
 * Lists questionnaire sheets for one project and business type within a created-date range. It
 * shows the selected sheet's fields and its question items, and lets the user insert, modify or
 * delete a sheet or attach questions picked from a searchable list. On the first request
 * GetAndSetParameter resolves the company, binds the project and type dropdowns, and then
 * SetDefaultData copies the dropdown choices into the hidden boxes txtnProjectID and
 * txtBusinessType before binding the sheet grid. Paging, saving and deleting later read the filter
 * back from those boxes through GetDefaultData, so they reuse the last search rather than the
 * current dropdown values. Every write builds an OperatorDetail from session values, and a
 * negative result is turned into an alert through ErrorInformationsDB.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.Common;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Constant;
using CALDETEC.Web.DepartManage;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.MarketingManage
{
	/// <summary>
	/// Derives from PageBase; OnInit calls its CALDETEC_PageInit after the base initialization has
	/// run.
	/// </summary>
	public class QuestionnaireCreate : PageBase
	{
    protected System.Web.UI.WebControls.Label lblBusinessType;
    protected System.Web.UI.WebControls.DropDownList ddlBusinessType;
    protected System.Web.UI.WebControls.Label lblCreateDateRange;
    protected System.Web.UI.WebControls.Label lblCreateDateStart;
    protected System.Web.UI.WebControls.Label lblCreateDateEnd;
    protected System.Web.UI.WebControls.ImageButton ibtSearch;
    protected System.Web.UI.WebControls.ValidationSummary vds;
    /// <summary>
    /// Business type used by the last search; GetDefaultData, Insert, Update and the delete handler
    /// read it instead of ddlBusinessType.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox txtBusinessType;
    /// <summary>
    /// Project id used by the last search; like txtBusinessType, later postbacks read it instead of
    /// ddlProject.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox txtnProjectID;
    /// <summary>
    /// Receives the company id resolved on the first request.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox txtnCompanyID;
    protected System.Web.UI.WebControls.ImageButton ibtInsert;
    protected System.Web.UI.WebControls.ImageButton ibtModify;
    protected System.Web.UI.WebControls.ImageButton ibtSave;
    protected System.Web.UI.WebControls.ImageButton ibtDelete;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
    protected System.Web.UI.WebControls.HyperLink hplQuestionnaireManage;
    protected System.Web.UI.WebControls.Label lblProject;
    protected System.Web.UI.WebControls.DropDownList ddlProject;
    protected System.Web.UI.WebControls.TextBox txtCreateDateStart;
    protected System.Web.UI.WebControls.TextBox txtCreateDateEnd;
    /// <summary>
    /// Detail panel for the current sheet; hidden when the grid has no rows.
    /// </summary>
    protected System.Web.UI.WebControls.Panel pnlQustion;
    /// <summary>
    /// Id of the sheet shown in the detail panel, written by DataRefresh and read by Update, the
    /// delete handler and SaveQustionSheetItem.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox txtnQuestionSheetID;
    /// <summary>
    /// Save mode: "1" after the insert button, "0" after the modify button; ibtSave_Click routes on
    /// it.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox txtSaveStatus;
    protected System.Web.UI.WebControls.Label lblQuestionText;
    protected System.Web.UI.WebControls.TextBox txtSheetSubject;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvQuextionText;
    protected System.Web.UI.WebControls.Label lblDateCreate;
    protected System.Web.UI.WebControls.TextBox txtDateCreate;
    protected System.Web.UI.WebControls.RangeValidator rgvCreateDate;
    protected System.Web.UI.WebControls.Label lblDefaultUsing;
    protected System.Web.UI.WebControls.CheckBox chkDefaultUsing;
    protected System.Web.UI.WebControls.Label lblDescription;
    protected System.Web.UI.WebControls.TextBox txtDescription;
    protected System.Web.UI.WebControls.Panel pnlAnswerOption;
    protected System.Web.UI.WebControls.DataGrid dgdQuestion;
    protected System.Web.UI.WebControls.LinkButton lbtInsert;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
    /// <summary>
    /// Question pick list, opened by lbtInsert and closed by submit or cancel.
    /// </summary>
    protected System.Web.UI.WebControls.Panel pnlQuestionSelect;
    protected System.Web.UI.WebControls.DataGrid dgdQuestionSelect;
    protected System.Web.UI.WebControls.ImageButton ibtQuerySubmit;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Div3;
    protected System.Web.UI.WebControls.CheckBox chkSelectAll;
    protected System.Web.UI.WebControls.ImageButton ibtCancel;
    protected System.Web.UI.WebControls.ImageButton ibtCancelSearch;
    protected System.Web.UI.WebControls.RadioButtonList rblQuestion;
    protected System.Web.UI.WebControls.Label labQuestionKind;
    protected System.Web.UI.WebControls.DropDownList ddlQuestionKind;
    protected System.Web.UI.WebControls.Label labQuestionType;
    protected System.Web.UI.WebControls.DropDownList ddlQuestionType;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.Label Label3;
    protected System.Web.UI.WebControls.ImageButton ibtSearchQuestion;
    protected System.Web.UI.WebControls.TextBox txtStartDatetime;
    protected System.Web.UI.WebControls.TextBox txtEndDatetime;
    protected System.Web.UI.WebControls.DataGrid dgdQuestionSheet;

 
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Adds the confirm prompt only when no OnClick attribute is set yet; if the user
			// declines, confirm returns false and the postback is cancelled, so ibtDelete_Click
			// never runs.
			if(ibtDelete.Attributes["OnClick"]== null)
				ibtDelete.Attributes["OnClick"] = "javascript:return confirm('确认删除？')";
			// Only the first request binds the dropdowns and grid; postbacks rely on view state
			// and the hidden filter boxes.
			if(!IsPostBack)
			{
				GetAndSetParameter();
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers are wired in InitializeComponent before base.OnInit, so they are attached
		/// before the Load event fires.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
      //恢复页面状态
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
			this.dgdQuestionSheet.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdQuestionSheet_PageIndexChanged);
			this.dgdQuestionSheet.SelectedIndexChanged += new System.EventHandler(this.dgdQuestionSheet_SelectedIndexChanged);
			this.dgdQuestion.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgdQuestion_DeleteCommand);
			this.lbtInsert.Click += new System.EventHandler(this.lbtInsert_Click);
			this.ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			this.ibtModify.Click += new System.Web.UI.ImageClickEventHandler(this.ibtModify_Click);
			this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			this.dgdQuestionSelect.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdQuestionSelect_PageIndexChanged);
			this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
			this.ibtQuerySubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuerySubmit_Click);
			this.ibtCancelSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancelSearch_Click);
			this.ibtSearchQuestion.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearchQuestion_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
    //获取并设置参数
    private void GetAndSetParameter()
    {
      // Company id comes from the query string when it is present and not blank, and from the
      // session otherwise.
      int nCompanyID;
      if(Request.Params["nCompanyID"]!=null && Request.Params["nCompanyID"].Trim()!="")
      {
        // A non-numeric query value makes Int32.Parse throw a FormatException.
        nCompanyID = Int32.Parse((Request.Params["nCompanyID"]).ToString());
      }
      else
      {
        // When the session has no nCompanyID entry, the ToString call on null throws.
        nCompanyID = Int32.Parse((Session["nCompanyID"]).ToString());
      }
      txtnCompanyID.Text = nCompanyID.ToString() ;
      // Both dropdowns must be bound before SetDefaultData, which reads their SelectedItem values.
      ddlProjectBind(nCompanyID);
      ddlBusinessTypeDataBind();
      SetDefaultData();

    }

    //设置缺省数据
    private void SetDefaultData()
    {
      CheckData checkData = new CheckData();
      // When no type or project exists, the placeholder item with value "-1" is selected, so the
      // filter becomes "=-1" instead of a parse failure.
      int nBusinessType = Int32.Parse(ddlBusinessType.SelectedItem.Value);
      int nProjectID = Int32.Parse(ddlProject.SelectedItem.Value);
      // Stores the searched filter so paging and saves keep using it even if the user later
      // changes the dropdowns.
      txtnProjectID.Text = nProjectID.ToString();
      txtBusinessType.Text = nBusinessType.ToString();
      // A blank start date leaves the lower bound open at 1900/1/1.
      DateTime dtstart = DateTime.Parse("1900/1/1");
      if(txtCreateDateStart.Text!="")
      {
        string sCheckMsg;
        // An unparsable start date writes an alert script and returns before binding, so the grid
        // keeps its previous rows.
        if(checkData.IfStrtoDateTime(txtCreateDateStart.Text))
        {
          dtstart = DateTime.Parse(txtCreateDateStart.Text);
        }
        else
        {
          sCheckMsg = "<script language= javascript>alert('入库开始时间错误！');</script>";
          Response.Write(sCheckMsg);
          return;
        }
      }
      // A blank end date leaves the upper bound open at 3000/1/1.
      DateTime dtend = DateTime.Parse("3000/1/1");
      if( txtCreateDateEnd.Text!="")
      {
        string sCheckMsg;
        // An unparsable end date also alerts and returns without rebinding.
        if(checkData.IfStrtoDateTime(txtCreateDateEnd.Text))
        {
          dtend = DateTime.Parse(txtCreateDateEnd.Text);
        }
        else
        {
          sCheckMsg = "<script language= javascript>alert('入库结束时间错误！');</script>";
          Response.Write(sCheckMsg);
          return;
        }
      }
      // Column list and condition pairs go positionally to GetQuestionSheetsInfo; each value
      // carries its own comparison operator.
      string[] sQueryContent = new string[1];
      string[] sParamName = new string[4];
      string[] sParamValue = new string[4];
      sQueryContent[0] = "*";
      sParamName[0] = "nQuestionSheetType";
      sParamName[1] = "nProjectID";
      // dtDateCreated appears twice so that the two values form an inclusive range.
      sParamName[2] = "dtDateCreated";
      sParamName[3] = "dtDateCreated";
      sParamValue[0] = "=" + nBusinessType.ToString();
      sParamValue[1] = "=" + nProjectID.ToString();
      // For example, type 3, project 12 and no dates give "=3", "=12", ">='1900/1/1'" and
      // "<='3000/1/1'", with the dates written in the server culture's short date pattern.
      sParamValue[2] = ">='" + dtstart.ToShortDateString() + "'" ;
      sParamValue[3] = "<='" + dtend.ToShortDateString() + "'";
      QuestionSheetDataBind(sQueryContent,sParamName,sParamValue);

    }

    //获取缺省数据
    private void GetDefaultData()
    {
      CheckData checkData = new CheckData();
      int nBusinessType = Int32.Parse(txtBusinessType.Text);
      int nProjectID = Int32.Parse(txtnProjectID.Text);
      DateTime dtstart = DateTime.Parse("1900/1/1");
      // Invalid text is not reported here; the search simply widens to the open lower bound.
      if(checkData.IfStrtoDateTime(txtCreateDateStart.Text))
      {
        dtstart = DateTime.Parse(txtCreateDateStart.Text);
      }
      DateTime dtend = DateTime.Parse("3000/1/1");
      if(checkData.IfStrtoDateTime(txtCreateDateEnd.Text))
      {
        dtend = DateTime.Parse(txtCreateDateEnd.Text);
      }

      string[] sQueryContent = new string[1];
      string[] sParamName = new string[4];
      string[] sParamValue = new string[4];
      sQueryContent[0] = "*";
      sParamName[0] = "nQuestionSheetType";
      sParamName[1] = "nProjectID";
      sParamName[2] = "dtDateCreated";
      sParamName[3] = "dtDateCreated";
      sParamValue[0] = "=" + nBusinessType.ToString();
      sParamValue[1] = "=" + nProjectID.ToString();
      sParamValue[2] = ">='" + dtstart.ToShortDateString() + "'" ;
      sParamValue[3] = "<='" + dtend.ToShortDateString() + "'";
      QuestionSheetDataBind(sQueryContent,sParamName,sParamValue);

    }

    //实根项目的公司标识绑定项目
    private void ddlProjectBind(int nCompanyID)
    {
      // Requests only the id and name columns of the company's projects.
      string[] sQueryContent = new string[2];
      string[] sParamName = new string[1];
      string[] sParamValue = new string[1];
      sQueryContent[0] = "nProjectID";
      sQueryContent[1] = "sProjectName";
      sParamName[0] = "nCompanyID";
      sParamValue[0] = "=" + nCompanyID.ToString();

      RealtyProjectsDB db = new RealtyProjectsDB();
      RealtyProjectsDetail[] aRealtyProjectsDetails = db.GetRealtyProjectsInfo(sQueryContent,sParamName,sParamValue);
      TraceDebug.nWriteLog(0, "项目设置(房间资料页面层)", "ddlProjectBind", String.Concat("sQueryContent=", sQueryContent, ", sParamName=", sParamName, ", sParamValue=", sParamValue));
      DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(aRealtyProjectsDetails, typeof(RealtyProjectsDetail));
      int iRecords = dt.Rows.Count;
      
      // With at least one project, the dropdown is bound with nProjectID as value and sProjectName
      // as text.
      if (iRecords >0)
      {
        ddlProject.DataValueField = "nProjectID";
        ddlProject.DataTextField = "sProjectName";
        ddlProject.DataSource = dt;
        ddlProject.DataBind();
      }
      else
      {
        // With no projects, a single disabled item with value "-1" is added, so later Int32.Parse
        // calls on the selected value still succeed.
        ddlProject.Items.Clear();
        ddlProject.Items.Add("没有项目");
        ddlProject.Items[0].Value="-1";
        ddlProject.Enabled = false;
      }

    }

    //绑定DataGrid
    private int QuestionSheetDataBind(string[] sQueryContent,string[] sParamName,string[] sParamValue)
    {
      TraceDebug.nWriteLog(0,"营销管理（试卷生成页面层）","dgdQuestionSheetBind()%%%%%%%%入口参数字段名称：",sQueryContent);
      TraceDebug.nWriteLog(0,"营销管理（试卷生成页面层）","dgdQuestionSheetBind()%%%%%%%%入口参数条件名：",sParamName);
      TraceDebug.nWriteLog(0,"营销管理（试卷生成页面层）","dgdQuestionSheetBind(D)%%%%%%%%入口参数条件名值：",sParamValue);
      // Returns the total row count across all pages, not just the rows on the current page.
      int iRecords;
      QuestionSheetsDB rdb = new QuestionSheetsDB();
      QuestionSheetsDetail[] aQuestionSheetsDetails = rdb.GetQuestionSheetsInfo(sQueryContent,sParamName,sParamValue);
      TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","GetQuestionsInfo()",aQuestionSheetsDetails,typeof(QuestionSheetsDetail));

      DataTable dt = new DataTable();
      dt=ArraryToDataTable.rConvertArraryToDataTable(aQuestionSheetsDetails,typeof(QuestionSheetsDetail));

      int iTotalRecords = dt.Rows.Count;
      iRecords = iTotalRecords;

      // Page count rounds up: 23 rows at page size 10 gives 23/10 = 2, remainder 3, so 3 pages; 0
      // rows gives 0 pages.
      int  iTotalPages;
      int pagesize = dgdQuestionSheet.PageSize;
      if (iTotalRecords%pagesize ==0) 
        iTotalPages = iTotalRecords/pagesize;
      else
        iTotalPages = iTotalRecords/pagesize + 1;
      // A current index at or past the page count is reset to 0; with 3 pages, index 3 becomes 0,
      // and with no rows any index becomes 0.
      if (iTotalPages <=dgdQuestionSheet.CurrentPageIndex || dgdQuestionSheet.CurrentPageIndex< 0)
        dgdQuestionSheet.CurrentPageIndex=0;

      if (dgdQuestionSheet.SelectedIndex==-1 || dgdQuestionSheet.SelectedIndex>=iTotalRecords)
        dgdQuestionSheet.SelectedIndex=0;
      
      // The first row of the current page always ends up selected, so the detail panel shows that
      // row after every rebind.
      dgdQuestionSheet.SelectedIndex = 0;
      dgdQuestionSheet.DataSource=dt;
      dgdQuestionSheet.DataBind();

      // Cell 0 of the selected row must hold nQuestionSheetID; it loads the detail panel, which is
      // then locked for browsing.
      if(iRecords>0)
      {
        int nQuestionSheetID = Int32.Parse(dgdQuestionSheet.SelectedItem.Cells[0].Text);
        DataRefresh(nQuestionSheetID);
        LockUC();   
        // Browsing state: insert, modify and delete are shown, and save and cancel are hidden.
        btnVisibleInit(true,true,true,true,false,false);
        pnlQustion.Visible = true;
      }
      else
      {
        // With no rows, only insert is offered and the detail panel is hidden.
        btnVisibleInit(true,false,false,false,false,false);
        pnlQustion.Visible = false;        
        
      }
      return iRecords;
    }
    //绑定类型条件
    private void ddlBusinessTypeDataBind()
    {
      // Reads runtime parameter rows whose sParameterName is 'AnswerType', using nID as the value
      // and sParameterValue as the text.
      string[] sQueryContent = new string[2];
      string[] sParamName = new string[1];
      string[] sParamValue = new string[1];
      sQueryContent[0] = "nID";
      sQueryContent[1] = "sParameterValue";
      sParamName[0] = "sParameterName";
      sParamValue[0] = "='AnswerType'";
      TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","ListAllQuestionnairType()取问卷类型","**********************************Start！");
      TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","ListAllQuestionnairType()取取问卷类型入口参数字段名称：",sQueryContent);
      TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","ListAllQuestionnairType()取取问卷类型入口参数条件名：",sParamName);
      TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","ListAllQuestionnairType()取取问卷类型入口参数条件值：",sParamValue);
      RunTimeParameterDB dbRunTimeParameter = new RunTimeParameterDB();

      RunTimeParameterDetail[] aRunTimeParameterDetails = dbRunTimeParameter.GetRunTimeParameterInfo(sQueryContent,sParamName,sParamValue);
      TraceDebug.nWriteLog(3,"客户信息(客户问卷页面层)","CustomerQuestionnaire/GetRunTimeParameterInfo()取问卷类型",aRunTimeParameterDetails,typeof(RunTimeParameterDetail));
      DataTable dtruntimeparameter = ArraryToDataTable.rConvertArraryToDataTable(aRunTimeParameterDetails,typeof(RunTimeParameterDetail));

      // An empty result gets a placeholder row with nID -1, so SetDefaultData's Int32.Parse on the
      // selected value still succeeds.
      if(dtruntimeparameter.Rows.Count==0)
      {
        DataRow newrow = dtruntimeparameter.NewRow() ;
        newrow["nID"] = "-1";
        newrow["sParameterValue"] =  "没有数据" ;
        dtruntimeparameter.Rows.InsertAt(newrow,0);
      }
      ddlBusinessType.DataValueField = "nID";
      ddlBusinessType.DataTextField = "sParameterValue";
      ddlBusinessType.DataSource=dtruntimeparameter;
      ddlBusinessType.DataBind();
      TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","ListAllQuestionnairType()取问卷类型","**********************************End！");

    }


    #region 页面控制部分
///////////////////////////////////////////////////////////////////////////////////////////////////////////    
    private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      // Search takes the dropdown and date values as they are now, and stores them as the new
      // filter.
      SetDefaultData();
    }
    //翻页
    private void dgdQuestionSheet_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
      // The new page index is set before rebinding with the stored filter; GetDefaultData then
      // selects that page's first row.
      dgdQuestionSheet.CurrentPageIndex=e.NewPageIndex;
      GetDefaultData();
    }

    //锁定用户输入资料
    private void LockUC()
    {
      // Read-only browsing state for the detail fields.
      txtSheetSubject.Enabled=false;
      txtDateCreate.Enabled=false;
      txtDescription.Enabled=false;
      chkDefaultUsing.Enabled=false;
    }
    //解锁用户输入资料
    private void unLockUC()
    {
      // Editable state, used by insert and modify.
      txtSheetSubject.Enabled=true;
      txtDateCreate.Enabled=true;
      txtDescription.Enabled=true;
      chkDefaultUsing.Enabled=true;
    }
    //初始化按钮显示
    private void btnVisibleInit(bool blInsert, bool blModify, bool blDelete, bool blCopy, bool blSave, bool blcancel)
    {
      ibtInsert.Visible = blInsert;
      ibtModify.Visible = blModify;
      ibtDelete.Visible = blDelete;
      ibtSave.Visible = blSave;
      ibtCancel.Visible = blcancel;
    }
    //按纽插入方
    private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      // Starts a new sheet: clears the form, unlocks it, swaps to the edit buttons and sets the
      // save mode to insert.
      pnlQustion.Visible = true;
      NewRecorder();
      unLockUC();
      btnVisibleInit(false,false,false,false,true,true);
      txtSaveStatus.Text = "1";
    }

    #endregion


    #region 工具函数
///////////////////////////////////////////////////////////////////////////////////////////////////////////
        //新增记录的缺省显示
    private void NewRecorder()
    {
      txtSheetSubject.Text="";
      // A new sheet defaults its creation date to today.
      txtDateCreate.Text=DateTime.Now.Date.ToShortDateString();
      txtDescription.Text="";
      chkDefaultUsing.Checked=false;
      // The question item panel is hidden because a new sheet has no items yet.
      pnlAnswerOption.Visible=false;
    }
    //场景控件资料刷新
    private void DataRefresh(int nQuestionSheetID)
    {
      // Loads one sheet by id and copies its fields into the detail panel, including the id that
      // later writes depend on.
      QuestionSheetsDB rdb = new QuestionSheetsDB();
      QuestionSheetsDetail aQuestionSheetsDetails;
      aQuestionSheetsDetails  = rdb.GetQuestionSheetsInfo(nQuestionSheetID);

      txtnQuestionSheetID.Text = aQuestionSheetsDetails.nQuestionSheetID.ToString();
      txtSheetSubject.Text=aQuestionSheetsDetails.sSheetSubject;
      txtDateCreate.Text=aQuestionSheetsDetails.dtDateCreated.ToShortDateString();
      txtDescription.Text=aQuestionSheetsDetails.sDescription;
      // Only nDefaultUsing == 1 checks the box; any other value leaves it unchecked.
      if(aQuestionSheetsDetails.nDefaultUsing==1)
        chkDefaultUsing.Checked= true;
      else
        chkDefaultUsing.Checked= false;
      dgdQuestionDataBind(nQuestionSheetID);
      pnlAnswerOption.Visible=true;
    }
    //绑定试卷题目
    private void dgdQuestionDataBind(int nQuestionSheetID)
    {
      QuestionSheetItemsDB rdb = new QuestionSheetItemsDB();
      // Single-condition overload: all item columns where nQuestionSheetID equals the given id.
      QuestionSheetItemsDetail[] aQuestionSheetItemsDetails = rdb.GetQuestionSheetItemsInfo("*","nQuestionSheetID","=" + nQuestionSheetID.ToString());

      DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(aQuestionSheetItemsDetails,typeof(QuestionSheetItemsDetail));
      dgdQuestion.DataSource=dt;
      dgdQuestion.DataBind();
    }
    #endregion
///////////////////////////////////////////////////////////////////////////////////////////////////////////
    private void dgdQuestionSheet_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Reloads the detail panel for the row the user selected, read from cell 0; lock and button
      // state are left unchanged.
      int nQuestionSheetID = Int32.Parse(dgdQuestionSheet.SelectedItem.Cells[0].Text);
      DataRefresh(nQuestionSheetID);
    }

    /// <summary>
    /// Enters edit mode for the sheet already loaded; save mode "0" makes ibtSave_Click call Update
    /// with the current txtnQuestionSheetID.
    /// </summary>
    private void ibtModify_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      unLockUC();
      btnVisibleInit(false,false,false,false,true,true);
      txtSaveStatus.Text = "0";
    }

    /// <summary>
    /// Discards edits by reloading the selected sheet from storage and returning to browsing state;
    /// with an empty grid nothing changes.
    /// </summary>
    private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      if(dgdQuestionSheet.Items.Count>0)
      {
        int nCreateRecordID = Int32.Parse(dgdQuestionSheet.SelectedItem.Cells[0].Text);
        DataRefresh(nCreateRecordID);
        LockUC();
        btnVisibleInit(true,true,true,true,false,false);   
        pnlQustion.Visible = true;

      }

    }

    private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      // Any save mode other than "0", including an empty box, leads to Insert.
      if(this.txtSaveStatus.Text=="0")
        Update();
      else
        Insert();
    }

    //保存（插入）试卷
    private void Insert()
    {
      // Page.IsValid reflects the validators, such as the subject and date checks, which ASP.NET
      // runs before the click handler.
      if(this.Page.IsValid)
      {
        CheckData checkData = new CheckData();

        // The new sheet is assigned the last-searched type and project, not the current dropdown
        // values.
        int nBusinessType = Int32.Parse(txtBusinessType.Text);
        int nProjectID = Int32.Parse(txtnProjectID.Text);

        QuestionSheetsDetail aQuestionSheetDetail = new QuestionSheetsDetail();
        aQuestionSheetDetail.nQuestionSheetType =nBusinessType;
        aQuestionSheetDetail.nProjectID=nProjectID;
        aQuestionSheetDetail.sSheetSubject = txtSheetSubject.Text;
        aQuestionSheetDetail.sDescription = txtDescription.Text;
        // When the box is unchecked, nDefaultUsing keeps the value a new QuestionSheetsDetail
        // starts with.
        if(chkDefaultUsing.Checked)
          aQuestionSheetDetail.nDefaultUsing = 1;
        // An unparsable date leaves dtDateCreated at the new object's initial value.
        if(checkData.IfStrtoDateTime(txtDateCreate.Text))
          aQuestionSheetDetail.dtDateCreated = DateTime.Parse(txtDateCreate.Text);

        // The sheet is created with an empty question id list; questions are attached afterwards
        // through the pick list.
        string strQuestionIDs ="";
        OperatorDetail aOperatorDetail = new OperatorDetail();
        // Each session entry must exist and hold the right type; a missing key or non-numeric
        // value throws here.
        aOperatorDetail.nCompanyID = Int32.Parse(Session["nCompanyID"].ToString());
        aOperatorDetail.nOperatorID = Int32.Parse(Session["nUserID"].ToString());
        aOperatorDetail.nProjectID = Int32.Parse(Session["nProjectID"].ToString());
        aOperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString();
        aOperatorDetail.dtOperatorDate = DateTime.Now.Date;
        TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","Insert()","****************************Start");
        TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","Insert()入口参数：￥￥￥￥",aQuestionSheetDetail,typeof(QuestionSheetsDetail));
        QuestionnaireMng db = new QuestionnaireMng();
        int nReturnResult = db.nInsertQuestionSheet(aQuestionSheetDetail,strQuestionIDs,aOperatorDetail);
        TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","Insert()返回值：￥￥￥￥","nReturnResult="+nReturnResult.ToString());
        // A negative result is an error code; its description is looked up and shown in an alert
        // written into the response.
        if(nReturnResult<0)
        {
          ErrorInformationsDB errordb = new ErrorInformationsDB();
          ErrorInformationsDetail erroatail = errordb.GetErrorInformationsInfo(nReturnResult);
          string strCheckMsg;
          strCheckMsg = "<script language= javascript>alert('操作数据库错误："+erroatail.sErrorDescription+"');</script>";
          Response.Write(strCheckMsg);
        }
        else
          GetDefaultData();

        // The inputs are locked whatever the result, but the save and cancel buttons stay as they
        // were.
        LockUC();
        TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","Insert()","****************************END");
      
      }

    }

    //保存（修改）试卷
    private void Update()
    {
      if(this.Page.IsValid)
      {
        CheckData checkData = new CheckData();

        int nBusinessType = Int32.Parse(txtBusinessType.Text);
        int nProjectID = Int32.Parse(txtnProjectID.Text);
        int nQuestionSheetID = Int32.Parse(txtnQuestionSheetID.Text);

        
        QuestionSheetsDB dbqs = new QuestionSheetsDB();
        // Starts from the stored record, so columns not on the form keep their saved values.
        QuestionSheetsDetail aQuestionSheetDetail =dbqs.GetQuestionSheetsInfo(nQuestionSheetID);
        aQuestionSheetDetail.nQuestionSheetType =nBusinessType;
        aQuestionSheetDetail.nProjectID=nProjectID;
        aQuestionSheetDetail.sSheetSubject = txtSheetSubject.Text;
        aQuestionSheetDetail.sDescription = txtDescription.Text;
        // Unlike Insert, an unchecked box explicitly writes 0.
        if(chkDefaultUsing.Checked)
          aQuestionSheetDetail.nDefaultUsing = 1;
        else
          aQuestionSheetDetail.nDefaultUsing = 0;
        if(checkData.IfStrtoDateTime(txtDateCreate.Text))
          aQuestionSheetDetail.dtDateCreated = DateTime.Parse(txtDateCreate.Text);

        string strQuestionIDs ="";
        OperatorDetail aOperatorDetail = new OperatorDetail();
        aOperatorDetail.nCompanyID = Int32.Parse(Session["nCompanyID"].ToString());
        aOperatorDetail.nOperatorID = Int32.Parse(Session["nUserID"].ToString());
        aOperatorDetail.nProjectID = Int32.Parse(Session["nProjectID"].ToString());
        aOperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString();
        aOperatorDetail.dtOperatorDate = DateTime.Now.Date;
        TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","Update()","****************************Start");
        TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","Update()入口参数：￥￥￥￥",aQuestionSheetDetail,typeof(QuestionSheetsDetail));
        QuestionnaireMng db = new QuestionnaireMng();
      // Passes an empty question list and -1; SaveQustionSheetItem uses the same call with real
      // ids and the question type.
      int nReturnResult = db.nUpdateQuestionSheet(aQuestionSheetDetail,strQuestionIDs,-1,aOperatorDetail);
        TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","Update()返回值：￥￥￥￥","nReturnResult="+nReturnResult.ToString());
        if(nReturnResult<0)
        {
          ErrorInformationsDB errordb = new ErrorInformationsDB();
          ErrorInformationsDetail erroatail = errordb.GetErrorInformationsInfo(nReturnResult);
          string strCheckMsg;
          strCheckMsg = "<script language= javascript>alert('操作数据库错误："+erroatail.sErrorDescription+"');</script>";
          Response.Write(strCheckMsg);
        }
        else
        {
          // The grid rebinds and selects its first row, and then the edited sheet is reloaded so
          // the panel still shows it.
          GetDefaultData();
          DataRefresh(nQuestionSheetID );
          }

        LockUC();
        TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","Update()","****************************END");
      
      }

    }

    //删除试卷
    private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      CheckData checkData = new CheckData();
      // Deletes only when a sheet id has been loaded and parses as an integer; otherwise the click
      // does nothing.
      if(checkData.IfStrToInt(txtnQuestionSheetID.Text))
      {
        int nBusinessType = Int32.Parse(txtBusinessType.Text);
        int nProjectID = Int32.Parse(txtnProjectID.Text);
        int nQuestionSheetID = Int32.Parse(txtnQuestionSheetID.Text);
        OperatorDetail aOperatorDetail = new OperatorDetail();
        aOperatorDetail.nCompanyID = Int32.Parse(Session["nCompanyID"].ToString());
        aOperatorDetail.nOperatorID = Int32.Parse(Session["nUserID"].ToString());
        aOperatorDetail.nProjectID = Int32.Parse(Session["nProjectID"].ToString());
        aOperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString();
        aOperatorDetail.dtOperatorDate = DateTime.Now.Date;
        TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","Delete()","****************************Start");
        TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","Delete()入口参数：￥￥￥￥","nQuestionSheetID="+nQuestionSheetID.ToString());
        QuestionnaireMng db = new QuestionnaireMng();
        // Deletes by id, with operator data taken from the session.
        int nReturnResult = db.nDeleteQuestionSheet(nQuestionSheetID,aOperatorDetail);
        TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","Delete()返回值：￥￥￥￥","nReturnResult="+nReturnResult.ToString());
        if(nReturnResult<0)
        {
          ErrorInformationsDB errordb = new ErrorInformationsDB();
          ErrorInformationsDetail erroatail = errordb.GetErrorInformationsInfo(nReturnResult);
          string strCheckMsg;
          strCheckMsg = "<script language= javascript>alert('操作数据库错误："+erroatail.sErrorDescription+"');</script>";
          Response.Write(strCheckMsg);
        }
        else
          GetDefaultData();

        LockUC();
      }
    }

    private void dgdQuestion_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
 
    }

    private void lbtInsert_Click(object sender, System.EventArgs e)
    {
      // The kind dropdown is bound first because dgdQuestionSelectDataBind parses the selected
      // values of ddlQuestionKind and ddlQuestionType.
      ddlQuestionKindDataBind();
      dgdQuestionSelectDataBind();
      pnlQuestionSelect.Visible = true;

    }

    private void ibtQuerySubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      string strQuestionIDs="";
      // Only rows of the page currently shown are visited, so checks made on other pages are not
      // included.
      foreach(DataGridItem dgdi in dgdQuestionSelect.Items)
      {
        if(((CheckBox)dgdi.FindControl("chkData")).Checked)
          strQuestionIDs = strQuestionIDs + dgdi.Cells[0].Text + ",";
      }
      // Strips the trailing comma: "5,9," becomes "5,9" and "7," becomes "7"; an empty string
      // stays empty.
      if(strQuestionIDs.Length>1)
        strQuestionIDs = strQuestionIDs.Substring(0,strQuestionIDs.Length-1);
      pnlQuestionSelect.Visible = false;
      SaveQustionSheetItem(strQuestionIDs);
    }

    //保存试卷题目
    private void SaveQustionSheetItem(string sQuestionIDs)
    {
      // An empty id list makes no call, so submitting with nothing checked only closes the picker.
      if(sQuestionIDs.Length>0)
      {
        int nDefaultUsing = -1;
        // The selected question type is passed as the third argument of nUpdateQuestionSheet.
        nDefaultUsing = Int32.Parse(ddlQuestionType.SelectedItem.Value);
        CheckData checkData = new CheckData();

        // Relies on txtnQuestionSheetID holding the loaded sheet; an empty box makes Int32.Parse
        // throw.
        int nQuestionSheetID = Int32.Parse(txtnQuestionSheetID.Text);
        QuestionSheetsDB dbqs = new QuestionSheetsDB();
        QuestionSheetsDetail aQuestionSheetDetail =dbqs.GetQuestionSheetsInfo(nQuestionSheetID);
        aQuestionSheetDetail.nQuestionSheetID=nQuestionSheetID;

        OperatorDetail aOperatorDetail = new OperatorDetail();
        aOperatorDetail.nCompanyID = Int32.Parse(Session["nCompanyID"].ToString());
        aOperatorDetail.nOperatorID = Int32.Parse(Session["nUserID"].ToString());
        aOperatorDetail.nProjectID = Int32.Parse(Session["nProjectID"].ToString());
        aOperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString();
        aOperatorDetail.dtOperatorDate = DateTime.Now.Date;
        TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","SaveQustionSheetItem()保存试卷","****************************Start");
        TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","SaveQustionSheetItem()保存试卷入口参数：￥￥￥￥",aQuestionSheetDetail,typeof(QuestionSheetsDetail));
        TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","SaveQustionSheetItem())保存试卷入口参数：￥￥￥￥","sQuestionIDs="+sQuestionIDs.ToString());
        QuestionnaireMng db = new QuestionnaireMng();
        int nReturnResult = db.nUpdateQuestionSheet(aQuestionSheetDetail,sQuestionIDs,nDefaultUsing,aOperatorDetail);
        TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","SaveQustionSheetItem()保存试卷返回值：￥￥￥￥","nReturnResult="+nReturnResult.ToString());
        if(nReturnResult<0)
        {
          ErrorInformationsDB errordb = new ErrorInformationsDB();
          ErrorInformationsDetail erroatail = errordb.GetErrorInformationsInfo(nReturnResult);
          string strCheckMsg;
          strCheckMsg = "<script language= javascript>alert('操作数据库错误："+erroatail.sErrorDescription+"');</script>";
          Response.Write(strCheckMsg);
        }
        else
          dgdQuestionDataBind(nQuestionSheetID);

        LockUC();
        TraceDebug.nWriteLog(3,"营销管理（试卷生成页面层）","SaveQustionSheetItem()保存试卷","****************************END");
      }
    }
    private void ibtCancelSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      pnlQuestionSelect.Visible = false;
    }

    /// <summary>
    /// Fills the pick list by question kind, question type and a dtCreateDate range, using the same
    /// open-bound and alert rules as SetDefaultData.
    /// </summary>
    private void dgdQuestionSelectDataBind()
    {
      CheckData checkData = new CheckData();
      int nQuestionKind = Int32.Parse(ddlQuestionKind.SelectedItem.Value);
      int nQuestionType = Int32.Parse(ddlQuestionType.SelectedItem.Value);
      DateTime dtstart = DateTime.Parse("1900/1/1");
      if(txtStartDatetime.Text!="")
      {
        string sCheckMsg;
        if(checkData.IfStrtoDateTime(txtStartDatetime.Text))
        {
          dtstart = DateTime.Parse(txtStartDatetime.Text);
        }
        else
        {
          sCheckMsg = "<script language= javascript>alert('入库开始时间错误！');</script>";
          Response.Write(sCheckMsg);
          return;
        }
      }
      DateTime dtend = DateTime.Parse("3000/1/1");
      if( txtEndDatetime.Text!="")
      {
        string sCheckMsg;
        if(checkData.IfStrtoDateTime(txtEndDatetime.Text))
        {
          dtend = DateTime.Parse(txtEndDatetime.Text);
        }
        else
        {
          sCheckMsg = "<script language= javascript>alert('入库结束时间错误！');</script>";
          Response.Write(sCheckMsg);
          return;
        }
      }
      string[] sQueryContent = new string[1];
      string[] sParamName = new string[4];
      string[] sParamValue = new string[4];
      sQueryContent[0] = "*";
      sParamName[0] = "nBusinessType";
      sParamName[1] = "nQuestionType";
      sParamName[2] = "dtCreateDate";
      sParamName[3] = "dtCreateDate";
      // The kind dropdown value filters the nBusinessType column of the questions.
      sParamValue[0] = "=" + nQuestionKind.ToString();
      sParamValue[1] = "=" + nQuestionType.ToString();
      sParamValue[2] = ">='" + dtstart.ToShortDateString() + "'" ;
      sParamValue[3] = "<='" + dtend.ToShortDateString() + "'";
      QuestionsDB rdb = new QuestionsDB();
      QuestionsDetail[] aQuestionsDetails = rdb.GetQuestionsInfo(sQueryContent,sParamName,sParamValue);
      TraceDebug.nWriteLog(3,"营销管理（问卷维护页面层）","GetQuestionsInfo()",aQuestionsDetails,typeof(QuestionsDetail));

      DataTable dt = new DataTable();
      dt=ArraryToDataTable.rConvertArraryToDataTable(aQuestionsDetails,typeof(QuestionsDetail));

      int iTotalRecords = dt.Rows.Count;

      int  iTotalPages;
      int pagesize = dgdQuestionSelect.PageSize;
      if (iTotalRecords%pagesize ==0) 
        iTotalPages = iTotalRecords/pagesize;
      else
        iTotalPages = iTotalRecords/pagesize + 1;
      // Same page-count clamp as the sheet grid; for example, 5 rows at page size 10 make 1 page,
      // so any index of 1 or more resets to 0.
      if (iTotalPages <=dgdQuestionSelect.CurrentPageIndex || dgdQuestionSelect.CurrentPageIndex< 0)
        dgdQuestionSelect.CurrentPageIndex=0;

      if (dgdQuestionSelect.SelectedIndex==-1 || dgdQuestionSelect.SelectedIndex>=iTotalRecords)
        dgdQuestionSelect.SelectedIndex=0;
      
      // Rebinding recreates the rows, so check marks from before the bind are cleared.
      dgdQuestionSelect.DataSource=dt;
      dgdQuestionSelect.DataBind();

    }

    private void dgdQuestionSelect_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
      // Paging rebinds from the current dropdown and date values, so checks on the page being left
      // are lost.
      dgdQuestionSelect.CurrentPageIndex=e.NewPageIndex;
      dgdQuestionSelectDataBind();
    }

    private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
    {
      // Sets or clears chkData in every row of the current page only.
      if(chkSelectAll.Checked)
      {
        foreach(DataGridItem dgdi in dgdQuestionSelect.Items)
        {
          ((CheckBox)dgdi.FindControl("chkData")).Checked= true;
        }
      }
      else
      {
        foreach(DataGridItem dgdi in dgdQuestionSelect.Items)
        {
          ((CheckBox)dgdi.FindControl("chkData")).Checked= false;
        }
      }
 
    }

    private void rblQuestion_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Choosing the first option leaves for QuestionnaireManage.aspx; any other option keeps this
      // page.
      if(rblQuestion.SelectedIndex==0)
        Response.Redirect("QuestionnaireManage.aspx");
 
    }

    /// <summary>
    /// Binds the same 'AnswerType' runtime parameters as ddlBusinessTypeDataBind, with a "-1"
    /// placeholder when there are none.
    /// </summary>
    private void ddlQuestionKindDataBind()
    {
      string[] sQueryContent = new string[2];
      string[] sParamName = new string[1];
      string[] sParamValue = new string[1];
      sQueryContent[0] = "nID";
      sQueryContent[1] = "sParameterValue";
      sParamName[0] = "sParameterName";
      sParamValue[0] = "='AnswerType'";
      RunTimeParameterDB dbRunTimeParameter = new RunTimeParameterDB();

      RunTimeParameterDetail[] aRunTimeParameterDetails = dbRunTimeParameter.GetRunTimeParameterInfo(sQueryContent,sParamName,sParamValue);
      DataTable dtruntimeparameter = ArraryToDataTable.rConvertArraryToDataTable(aRunTimeParameterDetails,typeof(RunTimeParameterDetail));

      if(dtruntimeparameter.Rows.Count==0)
      {
        DataRow newrow = dtruntimeparameter.NewRow() ;
        newrow["nID"] = "-1";
        newrow["sParameterValue"] =  "没有数据" ;
        dtruntimeparameter.Rows.InsertAt(newrow,0);
      }
      ddlQuestionKind.DataValueField = "nID";
      ddlQuestionKind.DataTextField = "sParameterValue";
      ddlQuestionKind.DataSource=dtruntimeparameter;
      ddlQuestionKind.DataBind();


    }

    private void ibtSearchQuestion_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
      // Re-queries with the current filters; the page index is kept unless it is now out of range.
      dgdQuestionSelectDataBind();
    }
	}
}
