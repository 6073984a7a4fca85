/*
 * Lists club member activities in a paged grid filtered by status, shows the selected activity
 * across three panels (activity data, remark, attending members), and inserts, updates or deletes
 * activities and attendance rows through ClubMng. Data flows from dgdActBind, which queries
 * MemberActivityDB and binds dgdAct, to DataFrash, which fills the form and calls GetActMember,
 * which binds the attendee grid and then loads one member's attendance through DataFrashMemAttend.
 * State between requests lives in the controls: txtMemberActivityID decides insert versus update
 * and gates the member and remark tabs, and txtAMID identifies the attendance row that confirm and
 * delete act on. Handlers for the shared button user control are attached on every request, while
 * grid setup, event types and the first load run only when the page is not posted back.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace CALDETEC.Web.Club
{
	/// <summary>
    /// 会员管理─会员俱乐部─会员活动
	/// </summary>
	public class ClubActivity : PageBase
	{
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Image Image2;
		/// <summary>
		/// Key of the activity shown in the form. An empty value makes ibtSave_Click insert instead
		/// of update, and a non-integer value blocks the member and remark tabs and member
		/// operations.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtMemberActivityID;
		protected System.Web.UI.WebControls.Label lblMemberActivityName;
		protected System.Web.UI.WebControls.TextBox txtMemberActivityName;
		protected System.Web.UI.WebControls.Label lblTopicDescription;
		protected System.Web.UI.WebControls.TextBox txtTopicDescription;
		protected System.Web.UI.WebControls.Label lblClubEventTypeID;
		protected System.Web.UI.WebControls.Label lblActivityStatus;
		protected System.Web.UI.WebControls.Label lblCustomerRange;
		protected System.Web.UI.WebControls.TextBox txtCustomerRange;
		protected System.Web.UI.WebControls.Label lblActivityCost;
		protected System.Web.UI.WebControls.TextBox txtActivityCost;
		protected System.Web.UI.WebControls.Label lblMasterTransact;
		protected System.Web.UI.WebControls.TextBox txtMasterTransact;
		protected System.Web.UI.WebControls.Label lblAssistTransact;
		protected System.Web.UI.WebControls.TextBox txtAssistTransact;
		protected System.Web.UI.WebControls.Label lblActivityAddress;
		protected System.Web.UI.WebControls.TextBox txtActivityAddress;
		protected System.Web.UI.WebControls.Label lblPlanEndDate;
		protected System.Web.UI.WebControls.TextBox txtPlanEndDate;
		protected System.Web.UI.WebControls.Label lblBeginDate;
		protected System.Web.UI.WebControls.TextBox txtBeginDate;
		protected System.Web.UI.WebControls.Label lblEndDate;
		protected System.Web.UI.WebControls.DataGrid dgdAct;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.DropDownList ddlClubEventTypeID;
		protected System.Web.UI.WebControls.DropDownList ddlActivityStatus;
		/// <summary>
		/// Attendance record ID of the member loaded by DataFrashMemAttend. GetActMember clears it,
		/// and confirm and delete do nothing unless it parses as an integer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtAMID;
		protected System.Web.UI.WebControls.TextBox txtMasterCustomerID;
		protected System.Web.UI.WebControls.TextBox Textbox1;
		protected System.Web.UI.WebControls.Label lblAttend;
		protected System.Web.UI.WebControls.Label lblContact;
		protected System.Web.UI.WebControls.Label lblAddPo;
		protected System.Web.UI.WebControls.Panel pnlActData;
		protected System.Web.UI.WebControls.Panel pnlMemo;
		protected System.Web.UI.WebControls.Panel pnlActMember;
		protected System.Web.UI.WebControls.DataGrid Datagrid1;
		protected System.Web.UI.WebControls.ImageButton ibtPageMemo;
		protected System.Web.UI.WebControls.ImageButton ibtPageMember;
		protected System.Web.UI.WebControls.ImageButton ibtPageActData;
		protected System.Web.UI.WebControls.ImageButton ibtSelMember;
		/// <summary>
		/// Comma-separated customer IDs built by GetActMember and placed into the "in" condition of
		/// the customer query.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtMemberStr;
		protected System.Web.UI.WebControls.DataGrid dgdActMember;
		protected System.Web.UI.WebControls.RadioButtonList rbgAttend;
		protected System.Web.UI.WebControls.ImageButton ibtComfirmAttend;
		protected System.Web.UI.WebControls.TextBox txtAddPoint;
		protected System.Web.UI.WebControls.ImageButton ibtSelCust;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.ListBox lstCust;
		protected System.Web.UI.WebControls.ImageButton ibtDelMember;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.ImageButton ibtSaveRemark;
		protected System.Web.UI.WebControls.ImageButton ibtCancelRemark;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.RadioButtonList rbgContact;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RegularExpressionValidator rngClubPoint;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvName;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator2;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator3;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		/// <summary>
		/// Status filter for the activity grid: index 0 selects nActivityStatus = 0, and any other
		/// index selects nActivityStatus &gt; 0.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rbgStatus;
		/// <summary>
		/// Declared as a plain UserControl and cast to UCButtonList wherever its buttons or
		/// ibtListRefresh are needed.
		/// </summary>
		protected System.Web.UI.UserControl MyUCButtonList;

		/// <summary>
		/// Handlers added in code are not kept between requests, so the shared insert, save,
		/// delete, cancel and update buttons are wired again on every load. Load runs before
		/// postback click events, so the clicks reach these handlers.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAdd_Click);
			((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtRemove_Click);
			((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAbandon_Click);
			((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtModify_Click);
			// The order matters: ListEventType must fill ddlClubEventTypeID before dgdActBind,
			// because dgdActBind calls DataFrash, which selects the event type by matching item
			// values.
			if(!this.Page.IsPostBack)
			{
				InitMemberGride();
				InitActGride();
				ListEventType();
				dgdActBind();

				// When both query parameters are present, the given activity is loaded and the
				// member tab is opened. int.Parse throws if nMemberActivityID is not an integer.
				if(Request.Params["nFromPage"]!=null && Request.Params["nMemberActivityID"]!=null )
				{
					int nID=int.Parse(Request.Params["nMemberActivityID"].ToString());
					DataFrash(nID);
					ibtPageMember_Click(null,null);
				}				
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the page's own control events before base.OnInit runs.
		/// CALDETEC_PageInit from PageBase is then called with this page.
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
			this.dgdAct.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdAct_PageIndexChanged);
			this.dgdAct.SelectedIndexChanged += new System.EventHandler(this.dgdAct_SelectedIndexChanged);
			this.ibtPageActData.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPageActData_Click);
			this.ibtPageMember.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPageMember_Click);
			this.dgdActMember.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdActMember_PageIndexChanged);
			this.dgdActMember.SelectedIndexChanged += new System.EventHandler(this.dgdActMember_SelectedIndexChanged);
			this.ibtSelMember.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSelMember_Click);
			this.ibtComfirmAttend.Click += new System.Web.UI.ImageClickEventHandler(this.ibtComfirmAttend_Click);
			this.ibtDelMember.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelMember_Click);
			this.ibtPageMemo.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPageMemo_Click);
			this.ibtSaveRemark.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.ibtCancelRemark.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancelRemark_Click);
			this.rbgStatus.SelectedIndexChanged += new System.EventHandler(this.rbgStatus_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Binds the member grid to whatever the converter returns for a null array of
		/// MasterCustomersDetail. GetActMember calls this first, so the previous activity's members
		/// are replaced even when it returns early.
		/// </summary>
		private void InitMemberGride()
		{
			CALDETEC.Common.Data.MasterCustomersDetail[] myArray=null;
			DataTable myTable=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(myArray,typeof(CALDETEC.Common.Data.MasterCustomersDetail));
			this.dgdActMember.DataSource=myTable;
			this.dgdActMember.DataBind();
		}
		/// <summary>
		/// Binds the activity grid the same way as InitMemberGride, before the real data is bound
		/// on first load.
		/// </summary>
		private void InitActGride()
		{
			CALDETEC.Common.Data.MemberActivityDetail[] myArray=null;
			DataTable myTable=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(myArray,typeof(CALDETEC.Common.Data.MemberActivityDetail));
			this.dgdAct.DataSource=myTable;
			this.dgdAct.DataBind();
			
		}
		/// <summary>
		/// Builds the query as parallel arrays: the select list, the field names, and condition
		/// fragments appended to each field. nMemberActivityID &gt;= 0 matches every non-negative
		/// key, and the status condition follows rbgStatus. After binding, the selected row is
		/// loaded into the form.
		/// </summary>
		private void dgdActBind()
		{
			#region 执行获取数据

			string[] strSubClause = new string[1];
			string[] strFieldName = new string[2];
			string[] strFieldValue = new string[2];

			strSubClause[0]="*";
			strFieldName[0]="nMemberActivityID";
			strFieldValue[0]=" >= 0 ";
			strFieldName[1]="nActivityStatus";
			if(this.rbgStatus.SelectedIndex==0)
				strFieldValue[1]=" = 0 ";
			else
				strFieldValue[1]=" > 0 ";

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","dgdActBind",strSubClause);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","dgdActBind",strFieldName);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","dgdActBind",strFieldValue);

			CALDETEC.DataAccess.MemberActivityDB myClass=new CALDETEC.DataAccess.MemberActivityDB();
			CALDETEC.Common.Data.MemberActivityDetail[] myArray=myClass.GetMemberActivityInfo(strSubClause,strFieldName,strFieldValue);

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","dgdActBind",myArray,typeof(CALDETEC.Common.Data.MemberActivityDetail));

			System.Data.DataTable myTable=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(myArray,typeof(CALDETEC.Common.Data.MemberActivityDetail));
			int rowcount=myTable.Rows.Count;//数据表总行数
			int pageSize=this.dgdAct.PageSize;//数据列表中一面的行数
			int pageCount;//数据列表的页数
			// Page count rounds up. For example, 25 rows with a page size of 10 gives 25 % 10 = 5,
			// so 25 / 10 + 1 = 3 pages. A page size of 0 would divide by zero.
			if (rowcount%pageSize == 0) 
				pageCount = rowcount/pageSize;  
			else 
				pageCount = rowcount/pageSize + 1; 
			// Resets the page when the current index no longer exists, for example index 3 after a
			// status filter leaves only 2 pages. DataGrid throws on an out-of-range
			// CurrentPageIndex when paging is enabled. With 0 rows, pageCount is 0 and the index
			// is set to 0.
			if (pageCount <= dgdAct.CurrentPageIndex || dgdAct.CurrentPageIndex < 0)
			{
				dgdAct.CurrentPageIndex= 0;  // 设置为第一页
			}
			// rowcount minus the rows on earlier pages is the number of rows left from this page
			// on. For example, 25 rows on page 2 with a page size of 10 leaves 5, so a selected
			// index of 7 is reset to 0.
			if (dgdAct.SelectedIndex < 0 || dgdAct.SelectedIndex >= (rowcount - dgdAct.CurrentPageIndex * dgdAct.PageSize))		// 无选择记录
			{
				dgdAct.SelectedIndex= 0;				// 设第一行为选择行
			}

			this.dgdAct.DataSource=myTable;
			this.dgdAct.DataBind();

			// Loads the selected row's activity by parsing the first cell, so column 0 of dgdAct
			// must hold nMemberActivityID. When nothing is returned, the form keeps its previous
			// contents.
			if(myArray!=null && myArray.Length>0)
			{
				if(dgdAct.Items.Count>0)
				{
					if(new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(dgdAct.SelectedItem.Cells[0].Text))
					{
						int nID = int.Parse(dgdAct.SelectedItem.Cells[0].Text);
						DataFrash(nID);					
					}
				}
			}

			#endregion
		}
		/// <summary>
		/// Fills the activity form from one record, then rebinds the attendee grid for nID. When
		/// the record is not found, the form fields keep their old values, but GetActMember still
		/// runs for nID.
		/// </summary>
		private void DataFrash(int nID)
		{
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","DataFrash",nID.ToString());

			CALDETEC.DataAccess.MemberActivityDB myClass=new CALDETEC.DataAccess.MemberActivityDB();
			CALDETEC.Common.Data.MemberActivityDetail myDetail=myClass.GetMemberActivityInfo(nID);

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","DataFrash",myDetail,typeof(CALDETEC.Common.Data.MemberActivityDetail));

			if(myDetail!=null)
			{
				this.txtMemberActivityID.Text				=	myDetail.nMemberActivityID.ToString();
				this.txtMemberActivityName.Text				=	myDetail.sMemberActivityName;
				this.txtTopicDescription.Text				=	myDetail.sTopicDescription;
				this.txtCustomerRange.Text					=	myDetail.sCustomerRange;
				this.txtActivityCost.Text					=	myDetail.dlActivityCost.ToString();
				this.txtMasterTransact.Text					=	myDetail.sMasterTransact;
				this.txtAssistTransact.Text					=	myDetail.sAssistTransact;
				this.txtActivityAddress.Text				=	myDetail.sActivityAddress;
				// Dates are shown with the current culture's short date format. InsRecord and
				// UpRecord parse them back with DateTime.Parse under the same culture.
				this.txtPlanEndDate.Text					=	myDetail.dtPlanEndDate.ToShortDateString();
				this.txtBeginDate.Text						=	myDetail.dtBeginDate.ToShortDateString();
				this.txtEndDate.Text						=	myDetail.dtEndDate.ToShortDateString();
				this.txtRemark.Text							=   myDetail.sRemark;

				// Status 3 is the only status under which the completion date is shown.
				if(myDetail.nActivityStatus!=3)	//3-实施
				{
					this.lblEndDate.Visible=false;
					this.txtEndDate.Visible=false;
				}
				else
				{
					this.lblEndDate.Visible=true;
					this.txtEndDate.Visible=true;
				}
				//活动类别
				int i=0;
				// Clears the previous choice before searching. If no item value equals
				// nClubEventTypeID, nothing is explicitly selected. Item values come from
				// ListEventType as nID strings, so int.Parse reads them back.
				this.ddlClubEventTypeID.SelectedIndex=-1;
				for(i=0;i<this.ddlClubEventTypeID.Items.Count;i++)
				{
					if(int.Parse(this.ddlClubEventTypeID.Items[i].Value)==myDetail.nClubEventTypeID )
					{
						this.ddlClubEventTypeID.SelectedIndex=i;
						break;
					}
				}
				//活动状况
				this.ddlActivityStatus.SelectedIndex=-1;
				// The same match-by-value loop for the status list. The stored status integer must
				// equal one item's Value.
				for(i=0;i<this.ddlActivityStatus.Items.Count;i++)
				{
					if(int.Parse(this.ddlActivityStatus.Items[i].Value)==myDetail.nActivityStatus)
					{
						this.ddlActivityStatus.SelectedIndex=i;
						break;
					}
				}
			}

			//绑定会员
			GetActMember(nID.ToString());
		}
		/// <summary>
		/// Disables the activity fields after a save, delete or cancel. txtRemark is not in this
		/// list, so the remark stays editable.
		/// </summary>
		private void LockUC()
		{
			this.txtMemberActivityID.Enabled		=false;
			this.txtMemberActivityName.Enabled		=false;
			this.txtTopicDescription.Enabled		=false;
			this.ddlClubEventTypeID.Enabled			=false;
			this.ddlActivityStatus.Enabled			=false;
			this.txtCustomerRange.Enabled			=false;
			this.txtActivityCost.Enabled			=false;
			this.txtMasterTransact.Enabled			=false;
			this.txtAssistTransact.Enabled			=false;
			this.txtActivityAddress.Enabled			=false;
			this.txtPlanEndDate.Enabled				=false;
			this.txtBeginDate.Enabled				=false;			
			this.txtEndDate.Enabled					=false;
		}
		/// <summary>
		/// Enables the same fields as LockUC. Add and modify call it.
		/// </summary>
		private void UnLockUC()
		{
			this.txtMemberActivityID.Enabled		=true;
			this.txtMemberActivityName.Enabled		=true;
			this.txtTopicDescription.Enabled		=true;
			this.ddlClubEventTypeID.Enabled			=true;
			this.ddlActivityStatus.Enabled			=true;
			this.txtCustomerRange.Enabled			=true;
			this.txtActivityCost.Enabled			=true;
			this.txtMasterTransact.Enabled			=true;
			this.txtAssistTransact.Enabled			=true;
			this.txtActivityAddress.Enabled			=true;
			this.txtPlanEndDate.Enabled				=true;
			this.txtBeginDate.Enabled				=true;			
			this.txtEndDate.Enabled					=true;
		}
		/// <summary>
		/// Switches to the data tab and blanks the form. The empty ID routes the next save to
		/// InsRecord. The cost "0" and today's dates pass the parse checks in InsRecord unless the
		/// user changes them.
		/// </summary>
		private void ibtAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{	
			ibtPageActData_Click(null,null);
			//增加空记录
			this.txtMemberActivityID.Text			="";
			this.txtMemberActivityName.Text			="";
			this.txtTopicDescription.Text			="";
			this.ddlClubEventTypeID.SelectedIndex	=-1;
			this.ddlActivityStatus.SelectedIndex	=-1;
			this.txtCustomerRange.Text				="";
			this.txtActivityCost.Text				="0";
			this.txtMasterTransact.Text				="";
			this.txtAssistTransact.Text				="";
			this.txtActivityAddress.Text			="";
			this.txtRemark.Text						="";
			this.txtPlanEndDate.Text				=System.DateTime.Now.ToShortDateString();
			this.txtBeginDate.Text					=System.DateTime.Now.ToShortDateString();			
			this.txtEndDate.Text					=System.DateTime.Now.ToShortDateString();

			this.UnLockUC();
		}

		/// <summary>
		/// Only switches to the data tab and unlocks. The loaded record and its ID stay, so the
		/// next save updates.
		/// </summary>
		private void ibtModify_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ibtPageActData_Click(null,null);
			this.UnLockUC();
		}

		private void ibtRemove_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.DelRecord();
		}

		/// <summary>
		/// Also wired to the remark panel's save button, so saving a remark sends the whole form
		/// through UpRecord. Nothing is saved when any validator fails.
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if ( this.Page.IsValid )
			{
				if(this.txtMemberActivityID.Text.Trim()!="")
					this.UpRecord();
				else 
					this.InsRecord();
			}
		}

		/// <summary>
		/// Discards edits by locking the fields and reloading the activity at the grid's current
		/// selection from the database.
		/// </summary>
		private void ibtAbandon_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			LockUC();
			CALDETEC.Web.Toolkit.CheckData on_check=new CALDETEC.Web.Toolkit.CheckData();
			if(dgdAct.Items.Count>0)
			{
				if(on_check.IfStrToInt(dgdAct.SelectedItem.Cells[0].Text))
				{
					int nID = int.Parse(dgdAct.SelectedItem.Cells[0].Text);
					DataFrash(nID);					
				}
			}
			((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtListRefresh();

		}
		/// <summary>
		/// Fields whose text fails the decimal or date checks are not assigned and keep the new
		/// MemberActivityDetail's defaults.
		/// </summary>
		private void InsRecord()
		{
			CALDETEC.Web.Toolkit.CheckData on_check=new CALDETEC.Web.Toolkit.CheckData();

			CALDETEC.Common.Data.MemberActivityDetail myDetail=new CALDETEC.Common.Data.MemberActivityDetail(); 
			myDetail.sMemberActivityName				=	this.txtMemberActivityName.Text;
			myDetail.sTopicDescription					=	this.txtTopicDescription.Text;
			myDetail.sMasterTransact					=	this.txtMasterTransact.Text;
			myDetail.sAssistTransact					=	this.txtAssistTransact.Text;
			myDetail.sActivityAddress					=	this.txtActivityAddress.Text;
			myDetail.sCustomerRange						=	this.txtCustomerRange.Text;
			myDetail.nClubEventTypeID					=	int.Parse(this.ddlClubEventTypeID.SelectedItem.Value);
			myDetail.nActivityStatus					=	int.Parse(this.ddlActivityStatus.SelectedItem.Value);
			myDetail.sRemark							=   this.txtRemark.Text;
			if(on_check.IfStrToDecimal(this.txtActivityCost.Text))				myDetail.dlActivityCost				= decimal.Parse(this.txtActivityCost.Text);
			if(on_check.IfStrtoDateTime(this.txtBeginDate.Text))				myDetail.dtBeginDate				= System.DateTime.Parse(this.txtBeginDate.Text);
			if(on_check.IfStrtoDateTime(this.txtEndDate.Text))					myDetail.dtEndDate					= System.DateTime.Parse(this.txtEndDate.Text);
			if(on_check.IfStrtoDateTime(this.txtPlanEndDate.Text))				myDetail.dtPlanEndDate				= System.DateTime.Parse(this.txtPlanEndDate.Text);
			
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","InsRecord",myDetail,typeof(CALDETEC.Common.Data.MemberActivityDetail));

			CALDETEC.Common.Data.OperatorDetail myOperator= this.GetOperatorDetail();			
			CALDETEC.BusinessRules.ClubMng MyPackClass=new CALDETEC.BusinessRules.ClubMng();
			int iReturn=MyPackClass.nInsertMemberActivity(myDetail,myOperator);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","InsRecord",iReturn.ToString());
			
			// A non-negative return from the business layer means success. A negative return is
			// mapped to a message and written into the response as an alert script.
			if( iReturn >= 0 )
			{
                // 插入成功
				this.dgdActBind();
				this.LockUC();
				((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtListRefresh();

			}
			else
			{
				string strTemMessage="<script language= javascript>alert('操作数据库错误："+CALDETEC.Web.Toolkit.CheckData.nErrorNoToErrorString(iReturn)+"');</script>";		//提示信息
				Response.Write(strTemMessage);
			}
		}
		/// <summary>
		/// Fetches the stored record first and overwrites only the fields on the form, so columns
		/// not shown here keep their stored values. It returns silently when the ID is not an
		/// integer.
		/// </summary>
		private void UpRecord()
		{
			CALDETEC.Web.Toolkit.CheckData on_check=new CALDETEC.Web.Toolkit.CheckData();
			if(!on_check.IfStrToInt(this.txtMemberActivityID.Text))return;	// 判断数据有效性

			CALDETEC.DataAccess.MemberActivityDB MyPackClass2=new CALDETEC.DataAccess.MemberActivityDB();	 
			CALDETEC.Common.Data.MemberActivityDetail myDetail=MyPackClass2.GetMemberActivityInfo(int.Parse(this.txtMemberActivityID.Text));	

			myDetail.sMemberActivityName						=	this.txtMemberActivityName.Text;				//会员活动名称
			myDetail.sTopicDescription							=	this.txtTopicDescription.Text;					//活动主题描述
			myDetail.sMasterTransact							=	this.txtMasterTransact.Text;					//主办人员
			myDetail.sAssistTransact							=	this.txtAssistTransact.Text;					//协办人员
			myDetail.sActivityAddress							=	this.txtActivityAddress.Text;					//活动地点
			myDetail.sCustomerRange								=	this.txtCustomerRange.Text;						//客户范围
			myDetail.nClubEventTypeID							=	int.Parse(this.ddlClubEventTypeID.SelectedItem.Value);					//活动类型ＩＤ
			myDetail.nActivityStatus							=	int.Parse(this.ddlActivityStatus.SelectedItem.Value);
			myDetail.sRemark									=   this.txtRemark.Text;
			if(on_check.IfStrToDecimal(this.txtActivityCost.Text))				myDetail.dlActivityCost				= decimal.Parse(this.txtActivityCost.Text);		//活动费用
			if(on_check.IfStrtoDateTime(this.txtBeginDate.Text))				myDetail.dtBeginDate				= System.DateTime.Parse(this.txtBeginDate.Text);		//活动开始日期
			if(on_check.IfStrtoDateTime(this.txtEndDate.Text))					myDetail.dtEndDate					= System.DateTime.Parse(this.txtEndDate.Text);			//完成日期
			if(on_check.IfStrtoDateTime(this.txtPlanEndDate.Text))				myDetail.dtPlanEndDate				= System.DateTime.Parse(this.txtPlanEndDate.Text);		//计划完成日期

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","UpRecord",myDetail,typeof(CALDETEC.Common.Data.MemberActivityDetail));
			
			CALDETEC.Common.Data.OperatorDetail myOperator= this.GetOperatorDetail();
			CALDETEC.BusinessRules.ClubMng MyPackClass=new CALDETEC.BusinessRules.ClubMng();
			int iReturn=MyPackClass.nUpdateMemberActivity(myDetail,myOperator);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","UpRecord",iReturn.ToString());

			if( iReturn >= 0 )
			{
				this.dgdActBind();
				this.LockUC();
				((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtListRefresh();
			}
			else
			{
				string strTemMessage="<script language= javascript>alert('操作数据库错误："+CALDETEC.Web.Toolkit.CheckData.nErrorNoToErrorString(iReturn)+"');</script>";		//提示信息
				Response.Write(strTemMessage);
			}
		}
		/// <summary>
		/// Deletes by the ID in the form, then rebinds the grid. The form then shows the grid's
		/// selected row from the remaining records.
		/// </summary>
		private void DelRecord()
		{
			CALDETEC.Web.Toolkit.CheckData on_check=new CALDETEC.Web.Toolkit.CheckData();
			if(!on_check.IfStrToInt(this.txtMemberActivityID.Text))return;	// 判断数据有效性
			
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","DelRecord",this.txtMemberActivityID.Text);
			
			CALDETEC.Common.Data.OperatorDetail myOperator= this.GetOperatorDetail();
			CALDETEC.BusinessRules.ClubMng MyPackClass=new CALDETEC.BusinessRules.ClubMng();
			int iReturn=MyPackClass.nDeleteMemberActivity(int.Parse(this.txtMemberActivityID.Text),myOperator);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","DelRecord Return",iReturn.ToString());
			
			if( iReturn >= 0 )
			{
				this.dgdActBind();
				this.LockUC();
				((CALDETEC.Web.Include.UCButtonList)MyUCButtonList).ibtListRefresh();
			}
			else
			{
				string strTemMessage="<script language= javascript>alert('操作数据库错误："+CALDETEC.Web.Toolkit.CheckData.nErrorNoToErrorString(iReturn)+"');</script>";		//提示信息
				Response.Write(strTemMessage);
			}
		}

		/// <summary>
		/// Appends one item per event type, with sName as the text and nID as the value. It runs
		/// only on first load, and the list's items are carried to later requests by view state.
		/// The condition nIsActive &gt;= 0 applies no narrower filter.
		/// </summary>
		private void ListEventType()
		{

			string[] strSubClause = new string[1];
			string[] strFieldName = new string[1];
			string[] strFieldValue = new string[1];

			strSubClause[0]="*";
			strFieldName[0]="nIsActive";
			strFieldValue[0]=" >= 0 ";
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","ListEventType",strSubClause);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","ListEventType",strFieldName);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","ListEventType",strFieldValue);
			
			CALDETEC.DataAccess.ClubEventTypeDB MyPackClass=new CALDETEC.DataAccess.ClubEventTypeDB();
			CALDETEC.Common.Data.ClubEventTypeDetail[] myArray=MyPackClass.GetClubEventTypeInfo(strSubClause,strFieldName,strFieldValue);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","ListEventType",myArray,typeof(CALDETEC.Common.Data.ClubEventTypeDetail));
			
			if(myArray != null && myArray.Length>0)
			{
				for(int i=0;i<myArray.Length;i++)
				{
					this.ddlClubEventTypeID.Items.Add(new ListItem(myArray[i].sName,myArray[i].nID.ToString()));
				}
			}

		}

		/// <summary>
		/// Loads the activity whose ID is in the first cell of the newly selected row.
		/// </summary>
		private void dgdAct_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(dgdAct.SelectedItem.Cells[0].Text))
				DataFrash(int.Parse(dgdAct.SelectedItem.Cells[0].Text));
		}

		/// <summary>
		/// The new page is set before rebinding. dgdActBind keeps the selected index if it fits on
		/// that page, otherwise resets it to 0, and loads that row.
		/// </summary>
		private void dgdAct_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// 设置新页
			dgdAct.CurrentPageIndex=e.NewPageIndex;
			dgdActBind();
		}

		/// <summary>
		/// The tab whose panel is shown gets tan-08.gif and the other two get tan-07.gif. This tab
		/// needs no loaded activity, unlike the other two.
		/// </summary>
		private void ibtPageActData_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//活动资料
			this.ibtPageActData.ImageUrl="../Images/tan-08.gif";
			this.ibtPageMemo.ImageUrl="../Images/tan-07.gif";
			this.ibtPageMember.ImageUrl="../Images/tan-07.gif";

			this.pnlActData.Visible=true;
			this.pnlMemo.Visible=false;
			this.pnlActMember.Visible=false;
		}

		/// <summary>
		/// Refused, with an alert, until an activity with an integer ID is loaded.
		/// </summary>
		private void ibtPageMemo_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(!CheckSelAct())return;

			//备註
			this.ibtPageActData.ImageUrl="../Images/tan-07.gif";
			this.ibtPageMemo.ImageUrl="../Images/tan-08.gif";
			this.ibtPageMember.ImageUrl="../Images/tan-07.gif";

			this.pnlActData.Visible=false;
			this.pnlMemo.Visible=true;
			this.pnlActMember.Visible=false;
		}

		/// <summary>
		/// Same guard as the remark tab. Page_Load also calls it directly when opened with an
		/// activity ID.
		/// </summary>
		private void ibtPageMember_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(!CheckSelAct())return;

			//参与会员
			this.ibtPageActData.ImageUrl="../Images/tan-07.gif";
			this.ibtPageMemo.ImageUrl="../Images/tan-07.gif";
			this.ibtPageMember.ImageUrl="../Images/tan-08.gif";

			this.pnlActData.Visible=false;
			this.pnlMemo.Visible=false;
			this.pnlActMember.Visible=true;
		}

		/// <summary>
		/// Returns false and writes an alert script when the form holds no integer activity ID.
		/// </summary>
		private bool CheckSelAct()
		{
			bool flag=true;
			CALDETEC.Web.Toolkit.CheckData on_check=new CALDETEC.Web.Toolkit.CheckData();
			if(!on_check.IfStrToInt(this.txtMemberActivityID.Text))
			{
				flag=false;
				string strTemMessage="<script language= javascript>alert('没有选择会员活动');</script>";		//提示信息
				Response.Write(strTemMessage);
			}
			return flag;
		}
		/// <summary>
		/// Uses two queries. Attendance rows for the activity give the customer IDs, and those IDs
		/// select the customers shown in dgdActMember. The member grid, txtMemberStr and txtAMID
		/// are cleared first, so a non-integer ID, such as the empty ID of a new record, leaves an
		/// empty list.
		/// </summary>
		private void GetActMember(string sMemberActivityID)
		{
			//填充空的DataGrid
			InitMemberGride();
			this.txtMemberStr.Text="";
			this.txtAMID.Text="";
			if(!new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(sMemberActivityID))return;
			//填充会员ID
			string[] strSubClause = new string[1];
			string[] strFieldName = new string[1];
			string[] strFieldValue = new string[1];

			strSubClause[0]="*";
			strFieldName[0]="nMemberActivityID";
			// The ID is appended after "=" with no separating space. The later conditions in this
			// file use " = ".
			strFieldValue[0]="="+sMemberActivityID;

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","GetActMember",strSubClause);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","GetActMember",strFieldName);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","GetActMember",strFieldValue);

			CALDETEC.DataAccess.AttendMemberDB myClass = new CALDETEC.DataAccess.AttendMemberDB();
			CALDETEC.Common.Data.AttendMemberDetail[] myArray=myClass.GetAttendMemberInfo(strSubClause,strFieldName,strFieldValue);
			
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","GetActMember",myArray,typeof(CALDETEC.Common.Data.AttendMemberDetail));
			
			// An activity with no attendees ends here with the empty grid already bound.
			if(myArray==null || myArray.Length==0)return;
			
			for(int i=0;i<myArray.Length;i++)
			{
				// For example, attendees 12 and 40 give "12,40,", and the next step trims the
				// trailing comma to "12,40". The customer condition then becomes " in ( 12,40)".
				this.txtMemberStr.Text+=myArray[i].nMasterCustomerID.ToString()+",";
			}
			if(this.txtMemberStr.Text.Length>0)
				this.txtMemberStr.Text=this.txtMemberStr.Text.Substring(0,this.txtMemberStr.Text.Length-1);
			//绑定会员列表界面列表
			strSubClause[0]="*";
			strFieldName[0]="nMasterCustomerID";
			strFieldValue[0]=" in ( "+this.txtMemberStr.Text+")";

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","GetActMember",strSubClause);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","GetActMember",strFieldName);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","GetActMember",strFieldValue);

			CALDETEC.DataAccess.MasterCustomersDB myClass2=new CALDETEC.DataAccess.MasterCustomersDB();
			CALDETEC.Common.Data.MasterCustomersDetail[] myArray2=myClass2.GetMasterCustomersInfo(strSubClause,strFieldName,strFieldValue);

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","GetActMember",myArray2,typeof(CALDETEC.Common.Data.MasterCustomersDetail));

			// The same page-count and selection clamps as dgdActBind, applied to the member grid.
			System.Data.DataTable myTable=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(myArray2,typeof(CALDETEC.Common.Data.MasterCustomersDetail));
			int rowcount=myTable.Rows.Count;//数据表总行数
			int pageSize=this.dgdActMember.PageSize;//数据列表中一面的行数
			int pageCount;//数据列表的页数
			if (rowcount%pageSize == 0) 
				pageCount = rowcount/pageSize;  
			else 
				pageCount = rowcount/pageSize + 1; 
			if (pageCount <= dgdActMember.CurrentPageIndex || dgdActMember.CurrentPageIndex < 0)
			{
				dgdActMember.CurrentPageIndex= 0;  // 设置为第一页
			}
			if (dgdActMember.SelectedIndex < 0 || dgdActMember.SelectedIndex >= (rowcount - dgdActMember.CurrentPageIndex * dgdActMember.PageSize))		// 无选择记录
			{
				dgdActMember.SelectedIndex= 0;				// 设第一行为选择行
			}

			this.dgdActMember.DataSource=myTable;
			this.dgdActMember.DataBind();

			// Loads the attendance of the selected member. Column 0 of dgdActMember must hold
			// nMasterCustomerID.
			if(myArray2!=null && myArray2.Length>0)
			{
				if(dgdActMember.Items.Count>0)
				{
					if(new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(dgdActMember.SelectedItem.Cells[0].Text))
					{
						string strTemMasterCustomerID = dgdActMember.SelectedItem.Cells[0].Text;
						DataFrashMemAttend(sMemberActivityID,strTemMasterCustomerID);					
					}
				}
			}
		}
		/// <summary>
		/// Looks up the attendance row for one activity and customer pair and shows only the first
		/// match. Either ID failing the integer check, or no match, leaves the attendance fields
		/// unchanged.
		/// </summary>
		private void DataFrashMemAttend(string sMemberActivityID,string sMasterCustomerID)
		{
			CALDETEC.Web.Toolkit.CheckData on_check=new CALDETEC.Web.Toolkit.CheckData();
			if(!on_check.IfStrToInt(sMemberActivityID) || !on_check.IfStrToInt(sMasterCustomerID))return;

			string[] strSubClause = new string[1];
			string[] strFieldName = new string[2];
			string[] strFieldValue = new string[2];

			strSubClause[0]		="*";
			strFieldName[0]		="nMemberActivityID";
			strFieldValue[0]	=" = "+sMemberActivityID;
			strFieldName[1]		="nMasterCustomerID";
			strFieldValue[1]	=" = "+sMasterCustomerID;

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","DataFrashMemAttend",strSubClause);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","DataFrashMemAttend",strFieldName);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","DataFrashMemAttend",strFieldValue);

			CALDETEC.DataAccess.AttendMemberDB myClass = new CALDETEC.DataAccess.AttendMemberDB();
			CALDETEC.Common.Data.AttendMemberDetail[] myArray=myClass.GetAttendMemberInfo(strSubClause,strFieldName,strFieldValue);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","DataFrashMemAttend",myArray,typeof(CALDETEC.Common.Data.AttendMemberDetail));
			
			if(myArray==null || myArray.Length==0)return;
			
			this.txtAMID.Text								=	myArray[0].nAMID.ToString();
			this.txtMasterCustomerID.Text					=	myArray[0].nMasterCustomerID.ToString();
			// Rewrites the activity ID with the value it was queried by.
			this.txtMemberActivityID.Text					=	myArray[0].nMemberActivityID.ToString();
			// The stored nContact and nAttend integers are used directly as radio list positions.
			// For example, 1 selects the second option. Each list is cleared to -1 first.
			this.rbgContact.SelectedIndex					=	-1;
			this.rbgContact.SelectedIndex					=	myArray[0].nContact;
			this.txtAddPoint.Text							=	myArray[0].nAddPoint.ToString();
			this.rbgAttend.SelectedIndex					=	-1;
			this.rbgAttend.SelectedIndex					=	myArray[0].nAttend;

		}
		/// <summary>
		/// Writes the edited attendance back by nAMID. The radio list positions are stored as
		/// nAttend and nContact, the reverse of DataFrashMemAttend, and an unselected list gives
		/// -1. Fields failing the integer check keep the new detail's defaults. On success nothing
		/// is rebound.
		/// </summary>
		private void ibtComfirmAttend_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CALDETEC.Web.Toolkit.CheckData on_check=new CALDETEC.Web.Toolkit.CheckData();
			if(!on_check.IfStrToInt(this.txtAMID.Text))return;	// 判断数据有效性

			CALDETEC.Common.Data.AttendMemberDetail myDetail=new CALDETEC.Common.Data.AttendMemberDetail();
			myDetail.nAMID												=		int.Parse(this.txtAMID.Text);                                     
			if(on_check.IfStrToInt(this.txtMasterCustomerID.Text))		myDetail.nMasterCustomerID					=		int.Parse(this.txtMasterCustomerID.Text);  
			if(on_check.IfStrToInt(this.txtMemberActivityID.Text))		myDetail.nMemberActivityID					=		int.Parse(this.txtMemberActivityID.Text);  	
			if(on_check.IfStrToInt(this.txtAddPoint.Text))				myDetail.nAddPoint							=		int.Parse(this.txtAddPoint.Text);                      
			myDetail.nAttend															=		this.rbgAttend.SelectedIndex;                      
			myDetail.nContact															=		this.rbgContact.SelectedIndex;  
            
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","ibtComfirmAttend_Click",myDetail,typeof(CALDETEC.Common.Data.AttendMemberDetail));

			CALDETEC.Common.Data.OperatorDetail myOperator	= this.GetOperatorDetail();
			CALDETEC.BusinessRules.ClubMng myClass	= new CALDETEC.BusinessRules.ClubMng();
			int iReturn									= myClass.nUpdateAttendMember(myDetail,myOperator);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","ibtComfirmAttend_Click Return",iReturn.ToString());

			if( iReturn < 0 )
			{
				string strTemMessage="<script language= javascript>alert('操作数据库错误："+CALDETEC.Web.Toolkit.CheckData.nErrorNoToErrorString(iReturn)+"');</script>";		//提示信息
				Response.Write(strTemMessage);
			}
		}

		/// <summary>
		/// After a successful delete, GetActMember rebuilds the attendee list, which clears txtAMID
		/// and loads the newly selected member.
		/// </summary>
		private void ibtDelMember_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CALDETEC.Web.Toolkit.CheckData on_check=new CALDETEC.Web.Toolkit.CheckData();
			if(!on_check.IfStrToInt(this.txtAMID.Text))return;	// 判断数据有效性
			
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","ibtDelMember_Click",this.txtAMID.Text);
			
			CALDETEC.Common.Data.OperatorDetail myOperator= this.GetOperatorDetail();
			CALDETEC.BusinessRules.ClubMng MyPackClass=new CALDETEC.BusinessRules.ClubMng();
			int iReturn=MyPackClass.nDeleteAttendMember(int.Parse(this.txtAMID.Text),myOperator);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"会员：活动:界面层","ibtDelMember_Click Return",iReturn.ToString());
			
			if( iReturn >= 0 )
			{
				this.GetActMember(this.txtMemberActivityID.Text);	//删除以后重新列出已选择会员列表
			}
			else
			{
				string strTemMessage="<script language= javascript>alert('操作数据库错误："+CALDETEC.Web.Toolkit.CheckData.nErrorNoToErrorString(iReturn)+"');</script>";		//提示信息
				Response.Write(strTemMessage);
			}
		}

		/// <summary>
		/// Passes the current activity ID to the member search page. An empty form sends an empty
		/// nMemberActivityID.
		/// </summary>
		private void ibtSelMember_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("ClubSeekClubMember.aspx?sPageCode=ClubActivity&nMemberActivityID="+this.txtMemberActivityID.Text);
		}

		/// <summary>
		/// Discards remark edits by reloading the whole activity from the database.
		/// </summary>
		private void ibtCancelRemark_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DataFrash(int.Parse(this.txtMemberActivityID.Text));
		}

		/// <summary>
		/// Saves only when validation passes and an activity is loaded. This path never inserts.
		/// </summary>
		private void ibtSaveRemark_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.Page.IsValid)
				if(this.txtMemberActivityID.Text.Trim()!="")
					this.UpRecord();
		}

		/// <summary>
		/// Guards against an empty grid or no selected row before loading the chosen member's
		/// attendance for the activity in the form.
		/// </summary>
		private void dgdActMember_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(dgdActMember.Items.Count>0)
			{
				if(dgdActMember.SelectedItem!=null)
				{
					if(new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(dgdActMember.SelectedItem.Cells[0].Text))
						DataFrashMemAttend(this.txtMemberActivityID.Text,dgdActMember.SelectedItem.Cells[0].Text);					
				}
			}
		}

		/// <summary>
		/// Rebinding goes through GetActMember, which clamps the page and selection and reloads
		/// attendance for the selected member.
		/// </summary>
		private void dgdActMember_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// 设置新页
			dgdActMember.CurrentPageIndex=e.NewPageIndex;
			this.GetActMember(this.txtMemberActivityID.Text);
		}

		/// <summary>
		/// Changing the status filter rebinds the activity grid. Page and selection are clamped
		/// there, and the resulting row is loaded.
		/// </summary>
		private void rbgStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.dgdActBind();
		}
	}
}
