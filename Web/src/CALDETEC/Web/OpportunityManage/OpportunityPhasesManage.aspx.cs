/*
 * Serves the page that maintains the opportunity phases of one project. A paged grid lists each
 * phase's ID, name and rate, an editor shows the selected phase, and a button bar drives add,
 * modify, save, delete and cancel. Selecting or paging the grid loads a row through DataRefash and
 * locks the editor. Add or Modify unlock it, and Save then inserts or updates depending on the
 * mode text held in txtsStatus. Every successful write rebinds the grid, which also rebuilds a
 * name-and-rate table, and reloads the affected record. Database errors and failed validation come
 * back to the browser as a script alert.
 */
using System;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Data;
using CALDETEC.Common;
using CALDETEC.Web.Toolkit;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using CALDETEC.DataAccess;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.Web.UI.WebControls;
using Microsoft.Web.UI;
using CALDETEC.BusinessRules;
using CALDETEC.Web.Include;
using System.Data.SqlClient;

namespace CALDETEC.Web.OpportunityManage
{
	/// <summary>
	/// Summary description for OpportunityPhasesManage.
	/// </summary>
	public class OpportunityPhasesManage : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtnOpportunityPhaseID;
		protected System.Web.UI.WebControls.TextBox txtsPhaseName;
		protected System.Web.UI.WebControls.TextBox txtnPhaseOrder;
		protected System.Web.UI.WebControls.TextBox txtdlPhaseRate;
		protected System.Web.UI.WebControls.TextBox txtsPhaseDescription;
		/// <summary>
		/// Holds the editor mode, "AddNew" or "Modify"; SaveRecord branches on it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtsStatus;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnUserID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnOperator;

		protected System.Web.UI.UserControl MyUCButtonList;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.TextBox txtdtCreateDate;
		protected System.Web.UI.WebControls.TextBox txtnActivityStatus;
		/// <summary>
		/// Project whose phases the grid lists; every rebind and insert reads it. txtnProjectID
		/// instead holds the project of the loaded record, for updates.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCurProjectID;
		protected System.Web.UI.WebControls.Label Label21;
		protected System.Web.UI.WebControls.Label lblsPhaseName;
		protected System.Web.UI.WebControls.Label lbldlPhaseRate;
		protected System.Web.UI.WebControls.Table tblComment;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.RegularExpressionValidator revSubrate;
		protected System.Web.UI.WebControls.RequiredFieldValidator vreqPhaseName;
		protected System.Web.UI.WebControls.TextBox txtOldURL;
		protected System.Web.UI.WebControls.TextBox txtCurURL;
		protected System.Web.UI.WebControls.RangeValidator vrngPhaseRate;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.ImageButton btnPage1;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.DataGrid dgdOpportunity;
		
		/// <summary>
		/// Runs on every request, so the button-bar handlers are attached again each time; event
		/// handlers are not kept between postbacks, and without this the buttons would do nothing
		/// on postback.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			((UCButtonList)MyUCButtonList).ibtInsert.Click+=new ImageClickEventHandler(ibtAdd_Click);
			((UCButtonList)MyUCButtonList).ibtSave.Click+=new ImageClickEventHandler(ibtSave_Click);
			((UCButtonList)MyUCButtonList).ibtDelete.Click+=new ImageClickEventHandler(ibtRemove_Click);
			((UCButtonList)MyUCButtonList).ibtCancel.Click+=new ImageClickEventHandler(ibtAbandon_Click);
			((UCButtonList)MyUCButtonList).ibtUpdate.Click+=new ImageClickEventHandler(ibtModify_Click);

			// Only the first request resolves the context and loads data; postbacks rely on view
			// state and the button or grid events.
			if (!Page.IsPostBack)
			{
				LockUC();

				// Each ID comes from the request parameters when present, otherwise from the
				// PageBase helpers.
				if(Request.Params["nCompanyID"] !=null) 
					txtnCompanyID.Text= Request.Params["nCompanyID"].ToString(); 
				else 
					txtnCompanyID.Text = this.nGetCompanyID().ToString();

				if(Request.Params["nProjectID"] !=null) 
					txtnCurProjectID.Text= Request.Params["nProjectID"].ToString(); 
				else 
					txtnCurProjectID.Text = this.nGetProjectID().ToString();

				if(Request.Params["nUserID"] !=null) 
					txtnOperator.Text = Request.Params["nUserID"].ToString(); 
				else 
					txtnOperator.Text = (this.nGetUserID()).ToString();


				// A result of 0 means at least one phase exists, so the grid has a selected row to
				// load into the editor.
				if( dgdOpportunityBind( int.Parse(txtnCurProjectID.Text )) ==0 )

					if (dgdOpportunity.SelectedItem.Cells[0].Text != null)
					{
						int nOperationID = int.Parse(dgdOpportunity.SelectedItem.Cells[0].Text);
						this.DataRefash(nOperationID);
						this.LockUC();
						((UCButtonList)MyUCButtonList).ibtListRefresh();
					}

			}
			// Called on every request, after the first-load work.
			CALDETEC_PageInit(this);
		}
		
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法  ?修改。不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.btnPage1.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage1_Click);
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.btnPage1_Click);
			this.dgdOpportunity.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdOpportunity_PageIndexChanged);
			this.dgdOpportunity.SelectedIndexChanged += new System.EventHandler(this.dgdOpportunity_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 装载
		/// <summary>
		/// 装载
		/// </summary>
		private int dgdOpportunityBind(int nProjectID)
		{
			int nRc =-1;
			string[] sFields=
				{
					"nOpportunityPhaseID",
					"sPhaseName",
					"dlPhaseRate"
				};			
			string[] sWhereNames=
				{
					"nProjectID"
				};
			string[] sWhereValues=
				{
					"="+nProjectID.ToString()
				};
			
			// The query inputs and the result are traced before and after the database call.
			TraceDebug.nWriteLog(0,"机会定义:界面层","dgdOpportunityBind",sFields);
			TraceDebug.nWriteLog(0,"机会定义:界面层","dgdOpportunityBind",sWhereNames);
			TraceDebug.nWriteLog(0,"机会定义:界面层","dgdOpportunityBind",sWhereValues);
			
			OpportunityPhasesDB dbItem = new OpportunityPhasesDB();
			OpportunityPhasesDetail[] aDetail= dbItem.GetOpportunityPhasesInfo(sFields,sWhereNames,sWhereValues);
			
			TraceDebug.nWriteLog(0,"机会定义:界面层","dgdOpportunityBind",aDetail,typeof(OpportunityPhasesDetail));
			
			DataTable dtOperation = ArraryToDataTable.rConvertArraryToDataTable(aDetail,typeof(OpportunityPhasesDetail));
			
			int nRowCount = dtOperation.Rows.Count;
			int nPageCount;
			// Page count is rounded up: 23 rows at PageSize 10 gives 23 % 10 = 3, so 23 / 10 + 1 =
			// 3 pages.
			int nRowCountPerPage = dgdOpportunity.PageSize;
			if(nRowCount % nRowCountPerPage == 0)
				nPageCount = nRowCount / nRowCountPerPage ;
			else
				nPageCount = nRowCount / nRowCountPerPage + 1;
			
			// Resets an out-of-range page to the first page, for example after deletes leave fewer
			// pages than the stored index.
			if (nPageCount<=dgdOpportunity.CurrentPageIndex || dgdOpportunity.CurrentPageIndex<0)
				dgdOpportunity.CurrentPageIndex=0;

			// Rows from the current page to the end are nRowCount minus CurrentPageIndex*PageSize;
			// with 23 rows on page 2 that is 3, so a stored selection of 5 falls back to 0.
			if (dgdOpportunity.SelectedIndex==-1 || dgdOpportunity.SelectedIndex>=(nRowCount-dgdOpportunity.CurrentPageIndex*dgdOpportunity.PageSize))
				dgdOpportunity.SelectedIndex=0;

			dgdOpportunity.DataSource =dtOperation ;
			dgdOpportunity.DataBind();


			// The grid is bound even when empty, but the side table is filled and 0 returned only
			// when rows exist; otherwise -1 is returned.
			if ( aDetail!=null && aDetail.Length>0)
			{
				SetLabels(aDetail);
				nRc = 0;
			}
			return nRc;
		}
		#endregion
		
		#region ibtAdd_Click 
		/// <summary>
		/// ibtAdd_Click 新增功能， 置空，激活，初始化控件
		/// </summary>
		private void ibtAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e) 
		{ 
			// Unlocks the editor first, then clears it and switches the mode to "AddNew".
			UnLockUC();
			NewRecord();

		}
		#endregion

		#region ibtSave_Click
		/// <summary>
		/// ibtSave_Click Save add and modify
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e) 
		{ 
			SaveRecord();
		}
		#endregion

		#region ibtRemove_Click
		/// <summary>
		/// ibtRemove_Click Delete Record Event Wizard
		/// </summary>
		private void ibtRemove_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DelRecord();
		}
		#endregion
		
		#region ibtModify_Click
		/// <summary>
		/// ibtModify_Click Modify Record Event Wizard
		/// </summary>
		private void ibtModify_Click(object sender, System.Web.UI.ImageClickEventArgs e) 
		{ 
			// Only enables the fields; the mode stays as DataRefash left it ("Modify"), so a
			// following Save updates.
			UnLockUC();
		}

		#endregion

		#region ibtAbandon_Click
		/// <summary>
		/// ibtAbandon_Click
		/// </summary>
		private void ibtAbandon_Click(object sender, System.Web.UI.ImageClickEventArgs e) 
		{ 
			// Discards edits by reloading the selected grid row from the database and locking the
			// editor again; nothing happens when no row is selected.
			if (dgdOpportunity.Items.Count > dgdOpportunity.SelectedIndex && dgdOpportunity.SelectedItem != null && dgdOpportunity.SelectedItem.Cells[0].Text != null)
			{
				int nOperationID = int.Parse(dgdOpportunity.SelectedItem.Cells[0].Text);
				this.DataRefash(nOperationID);
				this.LockUC();
				((UCButtonList)MyUCButtonList).ibtListRefresh();
			}
		}
		#endregion
	
		#region RefrashDataGridBind
		/// <summary>
		/// RefrashDataGridBind
		/// </summary>
		public void RefrashDataGridBind(int nProjectID)
		{		
			dgdOpportunityBind(nProjectID);
		}
		#endregion
	
		#region 界面刷新
		/// <summary>
		/// 界面刷新
		/// </summary>
		public void DataRefash(int nOpportunityPhaseID)
		{
			// Loads every column of the one phase whose ID matches; the value carries its own "="
			// operator, as in the grid query.
			string[] sStringSelect = {"*"};
			string[] sStringFieldName ={"nOpportunityPhaseID"};
			string[] sStringFieldValue ={"="+nOpportunityPhaseID.ToString()};
			
			TraceDebug.nWriteLog(0,"机会定义:界面层","DataRefash",sStringSelect);
			TraceDebug.nWriteLog(0,"机会定义:界面层","DataRefash",sStringFieldName);
			TraceDebug.nWriteLog(0,"机会定义:界面层","DataRefash",sStringFieldValue);
			
			OpportunityPhasesDB dbItem = new OpportunityPhasesDB();
			OpportunityPhasesDetail[] recDetails =dbItem.GetOpportunityPhasesInfo(sStringSelect,sStringFieldName,sStringFieldValue);
			
			TraceDebug.nWriteLog(0,"机会定义:界面层","DataRefash",recDetails,typeof(OpportunityPhasesDetail));
			
			// A null result leaves the editor as it was.
			if (recDetails == null)
				return;
			
			txtsPhaseName.Text =recDetails[0].sPhaseName;
			txtnOpportunityPhaseID.Text = recDetails[0].nOpportunityPhaseID.ToString();
			txtdlPhaseRate.Text =recDetails[0].dlPhaseRate.ToString();
			txtnPhaseOrder.Text =recDetails[0].nPhaseOrder.ToString();
			txtnActivityStatus.Text =recDetails[0].nActivityStatus.ToString();
			txtsPhaseDescription.Text =recDetails[0].sPhaseDescription;
			// Project, user and create date are kept in the form so UpRecord can send them back
			// unchanged.
			txtnProjectID.Text =recDetails[0].nProjectID.ToString();
			txtnUserID.Text = recDetails[0].nUserID.ToString();
			txtdtCreateDate.Text =recDetails[0].dtCreateDate.ToShortDateString();
			// A loaded record always puts the editor into update mode.
			txtsStatus.Text="Modify";
		}
		#endregion

		#region LockUC
		/// <summary>
		/// ?锁定用户控件
		/// </summary>
		public void LockUC()
		{
			txtsPhaseName.Enabled =false;
			// The ID box stays disabled in both lock states, so the key is never edited by hand.
			txtnOpportunityPhaseID.Enabled =false;
			txtdlPhaseRate.Enabled =false;
			txtnPhaseOrder.Enabled =false;
			txtnActivityStatus.Enabled =false;
			txtsPhaseDescription.Enabled =false;
			txtdtCreateDate.Enabled =false;
		}
		#endregion
		
		#region UnLockUC 
		/// <summary>
		/// ? 解锁用户控件
		/// </summary>
		public void UnLockUC()
		{
			txtsPhaseName.Enabled =true;
			txtnOpportunityPhaseID.Enabled =false;
			txtdlPhaseRate.Enabled =true;
			txtnPhaseOrder.Enabled =true;
			txtnActivityStatus.Enabled =true;
			txtsPhaseDescription.Enabled =true;
			txtdtCreateDate.Enabled =true;
		}
		#endregion
		
		#region NewRecord
		/// <summary>
		/// 加入新文档
		/// </summary>
		public void NewRecord()
		{	
			//进行初始化；
			txtsPhaseName.Text ="";
			// The ID is emptied, so Delete and the update path of Save both skip until a record is
			// loaded again.
			txtnOpportunityPhaseID.Text ="";
			// The rate starts at 0. Activity status and create date keep their previous text.
			txtdlPhaseRate.Text ="0";
			txtnPhaseOrder.Text ="";
			txtsPhaseDescription.Text ="";
			// InsRecord does not read these two; it takes the project from txtnCurProjectID and
			// the user from nGetUserID.
			txtnProjectID.Text ="";
			txtnUserID.Text ="";
			txtsStatus.Text="AddNew";
		}
		#endregion

		#region SaveRecord
		/// <summary>
		///SaveRecord() ?保存用户控件内容到数据库
		/// </summary>
		public void SaveRecord()
		{	
			// In any mode other than "AddNew", an update is attempted only when the ID text is an
			// integer; otherwise Save does nothing.
			if (txtsStatus.Text =="AddNew")
				InsRecord();
			else if (new CheckData().IfStrToInt(txtnOpportunityPhaseID.Text))
				UpRecord();
		}
		#endregion
		
		#region DelRecord
		/// <summary>
		///  DelRecord() 删除用户控件内容到数据库
		/// </summary>
		public  void DelRecord()
		{
			CheckData chkValues = new CheckData();

			// Returns quietly when no record is loaded, for example right after NewRecord cleared
			// the ID.
			if (!chkValues.IfStrToInt(txtnOpportunityPhaseID.Text))
				return ;

			int nOpportunityPhaseID=int.Parse(txtnOpportunityPhaseID.Text);
			
			//取登陆操作员信息

			OperatorDetail LoginUserInfo=GetOperatorDetail();
			
			OpportunityPhasesMng recActionClassMng =new OpportunityPhasesMng();

			
			TraceDebug.nWriteLog(0,"机会定义:界面层","DelRecord","DelRecordID: "+nOpportunityPhaseID.ToString());

			int aErrorid=recActionClassMng.nDeleteOpportunityPhase(nOpportunityPhaseID,LoginUserInfo);
			
			TraceDebug.nWriteLog(0,"机会定义:界面层","DelRecord","Return: "+aErrorid.ToString());
			
			// 0 is success; any other value is an error code turned into text for the alert.
			if (aErrorid==0)
			{
				RefrashDataGridBind(int.Parse(this.txtnCurProjectID.Text));
				NewRecord();
				// NewRecord switched the mode to "AddNew"; setting it back keeps a following Save
				// from inserting the emptied form.
				txtsStatus.Text="Modify";
				return ;
			}
			else
			{
	 			string str = "<script language= javascript>"+
					"alert('"+"操作数据库错误："+CheckData.nErrorNoToErrorString(aErrorid)+"');"+
					"</script>";
				Response.Write(str);
			}
		}
		#endregion

		#region InsRecord 增加记录
		/// <summary>
		/// InsRecord  增加机会阶段定义内容到数据库
		/// </summary>
		public  void InsRecord()
		{
			// IsValid reflects the page validators for phase name and rate; when they fail,
			// nothing is written.
			if (this.Page.IsValid)
			{
				TraceDebug.nWriteLog(0,"机会定义设置","InsRecord","Begin Insert Record");
				OpportunityPhasesDetail recDestNameDetail =new OpportunityPhasesDetail();

				CheckData chkValues = new CheckData();

				recDestNameDetail.nProjectID				=int.Parse(this.txtnCurProjectID.Text);
				recDestNameDetail.nUserID				=this.nGetUserID();
				recDestNameDetail.sPhaseName				=txtsPhaseName.Text;			
				recDestNameDetail.sPhaseDescription		=txtsPhaseDescription.Text;			
				recDestNameDetail.dtCreateDate				=DateTime.Today;	

				// Optional numeric fields are copied only when their text parses; otherwise the
				// detail keeps its default value.
				if( chkValues.IfStrToInt(txtnPhaseOrder.Text ) ) 
					recDestNameDetail.nPhaseOrder			=int.Parse(txtnPhaseOrder.Text);
				
				if( chkValues.IfStrToInt(txtnActivityStatus.Text) ) 
					recDestNameDetail.nActivityStatus	=int.Parse(txtnActivityStatus.Text);

				if( chkValues.IfStrToDecimal(txtdlPhaseRate.Text ) ) 
					recDestNameDetail.dlPhaseRate			=decimal.Parse(txtdlPhaseRate.Text);		

				TraceDebug.nWriteLog(0,"机会定义:界面层","InsRecord",recDestNameDetail,typeof(OpportunityPhasesDetail));

				//取SESSION中的一些值

				OperatorDetail LoginUserInfo=GetOperatorDetail();
				
				OpportunityPhasesMng recDestNameMng =new OpportunityPhasesMng();

				// A non-negative return is taken as the new phase's ID and a negative one as an
				// error code.
				int aErrorid=recDestNameMng.nInerstOpportunityPhase(recDestNameDetail,LoginUserInfo);

				TraceDebug.nWriteLog(0,"机会定义:界面层","InsRecord","Return: "+aErrorid.ToString());
				
				if (aErrorid>=0)
				{
					// The grid is rebound to show the new row, and the editor shows the inserted
					// record only if the project has rows.
					if( dgdOpportunityBind( int.Parse(txtnCurProjectID.Text) )==0 )				
					{
						this.DataRefash( aErrorid );
						this.LockUC();
						((UCButtonList)MyUCButtonList).ibtListRefresh();
					}
					return ;
				}
				else
				{
	 				string str = "<script language= javascript>"+
						"alert('"+"操作数据库错误："+CheckData.nErrorNoToErrorString(aErrorid)+"');"+
						"</script>";
					Response.Write(str);
				}
			}
			else
			{
				string str = "<script language= javascript>"+
					"alert('"+"数据不完整或类型不对！');"+
					"</script>";
				Response.Write(str);
			}	
		}
		#endregion
		
		#region UpRecord 修改记录
		/// <summary>
		/// UpRecord 机会阶段定义修改函数
		/// </summary>
		public  void UpRecord()
		{
			if (this.Page.IsValid)
			{
				// Parse is safe here because SaveRecord only calls this after checking that the ID
				// text is an integer.
				int nOpportunityPhaseID =int.Parse(txtnOpportunityPhaseID.Text);
				
				OpportunityPhasesDetail recDetail =new OpportunityPhasesDetail();
				
				CheckData chkValues = new CheckData();
				
				recDetail.nOpportunityPhaseID		=nOpportunityPhaseID;
				// These come from the hidden fields DataRefash filled, so project, user and create
				// date are written back as they were loaded.
				recDetail.nProjectID				=int.Parse(txtnProjectID.Text);
				recDetail.nUserID				=int.Parse(txtnUserID.Text);
				
				if( chkValues.IfStrToInt(txtnPhaseOrder.Text ) ) 
					recDetail.nPhaseOrder			=int.Parse(txtnPhaseOrder.Text);
				
				if( chkValues.IfStrToInt(txtnActivityStatus.Text) ) 
					recDetail.nActivityStatus	=int.Parse(txtnActivityStatus.Text);

				if( chkValues.IfStrToDecimal(txtdlPhaseRate.Text ) ) 
					recDetail.dlPhaseRate			=decimal.Parse(txtdlPhaseRate.Text);		

				recDetail.sPhaseName				=txtsPhaseName.Text;			
				recDetail.sPhaseDescription		=txtsPhaseDescription.Text;			
				// Parses the short date string DataRefash wrote, in the server's culture.
				recDetail.dtCreateDate				=DateTime.Parse(txtdtCreateDate.Text);	

				TraceDebug.nWriteLog(0,"机会定义:界面层","UpRecord",recDetail,typeof(OpportunityPhasesDetail));
				
				//取登陆操作员信息

				OperatorDetail LoginUserInfo=GetOperatorDetail();

				OpportunityPhasesMng recDestNameMng =new OpportunityPhasesMng();

				int aErrorid=recDestNameMng.nUpdateOpportunityPhase(recDetail,LoginUserInfo);

				TraceDebug.nWriteLog(0,"机会定义:界面层","UpRecord","Return: "+aErrorid.ToString());

				// Unlike insert, only 0 counts as success.
				if (aErrorid==0)
				{
					if( dgdOpportunityBind( int.Parse(txtnCurProjectID.Text) )==0 )				
					{
						this.DataRefash( nOpportunityPhaseID );
						this.LockUC();
						((UCButtonList)MyUCButtonList).ibtListRefresh();
					}

					return ;
				}
				else
				{
	 				string str = "<script language= javascript>"+
						"alert('"+"操作数据库错误："+CheckData.nErrorNoToErrorString(aErrorid)+"');"+
						"</script>";
					Response.Write(str);
				}
			}
			else
			{
				string str = "<script language= javascript>"+
					"alert('"+"数据不完整或类型不对！');"+
					"</script>";
				Response.Write(str);
			}	
		}
		#endregion
		
		#region dgdOpportunity_SelectedIndexChanged
		/// <summary>
		/// dgdOpportunity_SelectedIndexChanged  Selectindex change and event
		/// </summary>
		private void dgdOpportunity_SelectedIndexChanged(object sender, System.EventArgs e) 
		{ 
			// The first cell of the selected row is parsed as the phase ID and loaded into the
			// locked editor.
			if (dgdOpportunity.SelectedItem.Cells[0].Text != null)
			{
				int nOperationID = int.Parse(dgdOpportunity.SelectedItem.Cells[0].Text);
				this.DataRefash(nOperationID);
				this.LockUC();
				((UCButtonList)MyUCButtonList).ibtListRefresh();
			}
		}

		#endregion 
		
		#region dgdOpportunity_PageIndexChanged 
		/// <summary>
		///	dgdOpportunity_PageIndexChanged
		/// </summary>
		private void dgdOpportunity_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page is set before rebinding so that dgdOpportunityBind can clamp the
			// selection to the rows of that page.
			dgdOpportunity.CurrentPageIndex=e.NewPageIndex;
			if( dgdOpportunityBind( int.Parse(txtnCurProjectID.Text) )==0 && dgdOpportunity.SelectedItem.Cells[0].Text != null )
			{
				int nOperationID = int.Parse(dgdOpportunity.SelectedItem.Cells[0].Text);
				this.DataRefash(nOperationID);
				this.LockUC();
				((UCButtonList)MyUCButtonList).ibtListRefresh();
			}
		}
		#endregion
		
		#region SetLabels 
		/// <summary>
		/// SetLabels
		/// </summary>
		private void SetLabels(OpportunityPhasesDetail[] aDetail)
		{

			// Clears the table and adds one row per phase: the HTML-encoded name in a 160-wide
			// cell and the rate in a 15-wide cell.
			TableRow tr = new TableRow();
			TableCell tc = new TableCell();

			tblComment.Rows.Clear();

			for (int i=0;i<aDetail.Length ;i++)
			{
				tr = new TableRow();
				tc = new TableCell();
				tc.Width =160;
				tc.Text =HttpUtility.HtmlEncode(aDetail[i].sPhaseName) ;
				tc.Wrap=true;
				tr.Cells.Add(tc);

				tc = new TableCell();
				tc.Width =15;
				tc.Text =aDetail[i].dlPhaseRate.ToString();
				tc.Wrap=true;
				tr.Cells.Add(tc);

				tblComment.Rows.Add(tr);
			}
		}
		#endregion 

		/// <summary>
		/// Both image buttons share this handler and go through the wait page to the opportunity
		/// action page, passing this page's code.
		/// </summary>
		private void btnPage1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnURL=../OpportunityManage/OpportunityActionManage.aspx?sPageCode=OpportunityPhasesManage");
		}

	}
}
