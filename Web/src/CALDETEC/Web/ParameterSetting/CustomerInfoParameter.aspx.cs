/*
 * Edits runtime parameter records filtered by the drop-down's selected value, using a paged
 * DataGrid, two caption/value boxes and a toolbar user control. dgdCustomerMaintainBind filters
 * and binds the grid, then calls DataRefash, which loads the caption and value of the record whose
 * name and id sit in txtsName and txtID. Those two boxes are filled from the selected grid row,
 * taking the id from column 0 and the name from column 3. txtsStatus holds Modify or AddNew
 * between postbacks, and SaveRecord uses it to update or insert, while Lock and UnLock toggle
 * whether the edit boxes accept input.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common;
using CALDETEC.DataAccess;
using CALDETEC.Common.Resources;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.ParameterSetting
{
	/// <summary>
	/// CustomerInfoParameter 的摘要说明。
	/// </summary>
	public class CustomerInfoParameter :PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgdCustomerMaintain;
		protected System.Web.UI.WebControls.TextBox txtsName;
		protected System.Web.UI.WebControls.TextBox txtID;
		protected System.Web.UI.WebControls.TextBox txtsParameterCaption;
		protected System.Web.UI.WebControls.TextBox txtsParameterValue;
		protected System.Web.UI.WebControls.TextBox txtsStatus;
		protected System.Web.UI.WebControls.DropDownList ddlCustomerInfo;
		protected System.Web.UI.UserControl myUCButtonList;
	
		/// <summary>
		/// First request only: bind the first category, load row 0 when rows exist, and leave the
		/// edit boxes locked.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				dgdCustomerMaintainBind(ddlCustomerInfo.SelectedItem.Value);
				//数据绑定
				//参数设置当记录行大于零时判断参数选中条件下的数据行大于零
				if(dgdCustomerMaintain.Items.Count>0)
				{
					dgdCustomerMaintain.SelectedIndex=0;
					// In this grid column 0 holds the id and column 3 the name; every lookup and
					// the delete depend on that layout.
					this.txtID.Text=dgdCustomerMaintain.SelectedItem.Cells[0].Text;
					this.txtsName.Text=dgdCustomerMaintain.SelectedItem.Cells[3].Text;				
					this.DataRefash();
				}					
				Lock();
			}
		}

		#region 页面初始化处理
		/// <summary>
		/// Designer wiring runs before base.OnInit, then CALDETEC_PageInit receives the page, and
		/// the toolbar buttons are reached by casting myUCButtonList.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			CALDETEC_PageInit(this);
			//为工具栏定义事件
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtDelete.Click+=new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click+=new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlCustomerInfo.SelectedIndexChanged+=new System.EventHandler(this.ddlCustomerInfo_SelectedIndexChanged);
			this.dgdCustomerMaintain.PageIndexChanged+=new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdCustomerMaintain_PageIndexChanged);
			this.dgdCustomerMaintain.SelectedIndexChanged+=new System.EventHandler(this.dgdCustomerMaintain_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 过程
		/// <summary>
		/// 根据页面列表框值绑定数据表
		/// </summary>
		private void dgdCustomerMaintainBind(string Parameter)
		{
			#region 数据表绑定
        	// The filter pairs by index, with each condition string holding the operator and a
        	// quoted value whose single quotes are doubled.
        	string[] strReturn = {"*"};
			string[] strField = {"sParameterName"};
			string[] strCondition = {"='"+Parameter.Replace("'","''")+"'"};
			RunTimeParameterDetail[] runtimeParameter= new RunTimeParameterDB().GetRunTimeParameterInfo(strReturn,strField,strCondition);
			
			DataTable dtInfo= ArraryToDataTable.rConvertArraryToDataTable(runtimeParameter,typeof(RunTimeParameterDetail));
			
			int iCount = dtInfo.Rows.Count;
			int iPageCount;
			int iSizeCount = dgdCustomerMaintain.PageSize;

			// Rounded-up page count: 15 rows at PageSize 10 gives 2 pages, so a stale index of 2
			// or more is reset to 0.
			if(iCount%iSizeCount==0)
				iPageCount = iCount/iSizeCount;
			else
				iPageCount = iCount/iSizeCount+1;

			if (iPageCount<=dgdCustomerMaintain.CurrentPageIndex || dgdCustomerMaintain.CurrentPageIndex < 0)
			{
				dgdCustomerMaintain.CurrentPageIndex = 0;
			}
			dgdCustomerMaintain.DataSource= dtInfo;
			dgdCustomerMaintain.DataBind();
			
			// Selection is clamped to row 0 when it lies past the rows of the bound page.
			if (dgdCustomerMaintain.SelectedIndex == -1 || dgdCustomerMaintain.SelectedIndex>=dgdCustomerMaintain.Items.Count) 
			{
				dgdCustomerMaintain.SelectedIndex = 0;
			}
			
			#endregion
            // This refresh uses whatever txtsName and txtID hold before the caller changes the
            // selection, so callers that pick a new row call DataRefash again afterwards.
            this.DataRefash();
		}
			
		
		#endregion

		#region 事件

		//下拉选择项发生改变
		private void ddlCustomerInfo_SelectedIndexChanged(object sender, System.EventArgs e)
		{	
			// An empty category clears the edit boxes; otherwise row 0's keys are loaded and its
			// record shown.
			dgdCustomerMaintainBind(ddlCustomerInfo.SelectedItem.Value.Trim());	
			//设置参数行索引为零
			if(dgdCustomerMaintain.Items.Count>0)
			{
				dgdCustomerMaintain.SelectedIndex=0;
				this.txtID.Text=dgdCustomerMaintain.SelectedItem.Cells[0].Text;
				this.txtsName.Text=dgdCustomerMaintain.SelectedItem.Cells[3].Text;					
				this.DataRefash();
			}	
			else
			{
				NewRecord();
			}			
		}

		//单击当前行显示当前行信息
		private void dgdCustomerMaintain_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The clicked row's keys must be copied before DataRefash, which looks the record up
			// by them.
			this.txtsName.Text=dgdCustomerMaintain.SelectedItem.Cells[3].Text;
			this.txtID.Text=dgdCustomerMaintain.SelectedItem.Cells[0].Text;
			this.DataRefash();    
		}
		
		//重新读取当前行参数信息
		private void DataRefash()
		{
			// Matches on both sParameterName and nID and shows the first result; when the query
			// returns null the boxes keep their current text.
			string[] strReturn = {"*"};
			string[] strField = {"sParameterName","nID"};
			string[] strCondition = {"='"+txtsName.Text.Replace("'","''")+"'","='"+txtID.Text.Replace("'","''")+"'"};
			TraceDebug.nWriteLog(3, "系统管理（参数维护页面层）", "GetRunTimeParameterInfo()参数字段名称：",strReturn);
			TraceDebug.nWriteLog(3, "系统管理（参数维护页面层）", "GetRunTimeParameterInfo()参数条件名称：",strField);
			TraceDebug.nWriteLog(3, "系统管理（参数维护页面层）", "GetRunTimeParameterInfo()参数条件值：",strCondition);
			RunTimeParameterDetail[] runtimeParameter= new RunTimeParameterDB().GetRunTimeParameterInfo(strReturn,strField,strCondition);
			if(runtimeParameter!=null)
			{
				txtsParameterCaption.Text=runtimeParameter[0].sParameterCaption;
				txtsParameterValue.Text= runtimeParameter[0].sParameterValue;			
			}			
		}

		
		//增加记录
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Unlocks and blanks the boxes and sets AddNew; any status other than Modify makes
			// SaveRecord insert.
			UnLock();
			NewRecord();
			txtsStatus.Text ="AddNew";
		}

		//修改记录
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Only unlocks and sets Modify; the write happens when save is pressed.
			UnLock();
			txtsStatus.Text ="Modify";			
		}

		//保存记录
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Saves according to txtsStatus, then re-locks the boxes; the status text itself is
			// not reset.
			SaveRecord();
			Lock();
		}

		//取消记录
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Discards edits by reloading the selected record's stored caption and value, then
			// locks the boxes.
			DataRefash();
			Lock();
		}

		//删除记录
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Failures in the delete, rebind or reselect steps are caught and ignored, and the
			// count check after the block still runs.
			try
			{
                int iDelID = int.Parse(dgdCustomerMaintain.SelectedItem.Cells[0].Text);
                string sDeltName = dgdCustomerMaintain.SelectedItem.Cells[3].Text;

                int iRetVal;
                iRetVal = new RunTimeParameterDB().nDeleteRunTimeParameter(iDelID, sDeltName);
				
				dgdCustomerMaintainBind(ddlCustomerInfo.SelectedItem.Value);

				dgdCustomerMaintain.SelectedIndex =0;
				this.txtsName.Text = dgdCustomerMaintain.SelectedItem.Cells[3].Text.ToString();
				this.txtID.Text = dgdCustomerMaintain.SelectedItem.Cells[0].Text.ToString();
                this.DataRefash();
			}
			catch
			{
		
			}
			// Once no rows remain, the edit boxes are blanked.
			if(dgdCustomerMaintain.Items.Count==0)
			{//显示最初的状态				
				NewRecord();
			}
		}

		/// <summary>
		/// 描述：保存客户属性记录
		/// </summary>
		private void SaveRecord()
		{
			string[] strReturn = {"*"};
			string[] strField = {"sParameterName","nID"};
			string[] strCondition = {"='"+txtsName.Text.Replace("'","''")+"'","='"+txtID.Text.Replace("'","''")+"'"};

			TraceDebug.nWriteLog(3, "系统管理（参数维护页面层）", "GetRunTimeParameterInfo()参数字段名称：",strReturn);
			TraceDebug.nWriteLog(3, "系统管理（参数维护页面层）", "GetRunTimeParameterInfo()参数条件名称：",strField);
			TraceDebug.nWriteLog(3, "系统管理（参数维护页面层）", "GetRunTimeParameterInfo()参数条件值：",strCondition);
			// The arrays built above are used only by the Modify branch.
			if(txtsStatus.Text=="Modify")
			{				
				// Re-reading the stored record keeps its other fields intact when the caption and
				// value are written back through nUpdateRunTimeParameter.
				RunTimeParameterDetail[] runtimeParameter= new RunTimeParameterDB().GetRunTimeParameterInfo(strReturn,strField,strCondition);
				runtimeParameter[0].sParameterCaption=txtsParameterCaption.Text;
				runtimeParameter[0].sParameterValue= txtsParameterValue.Text;

                int iRetVal;
                iRetVal = new RunTimeParameterDB().nUpdateRunTimeParameter(runtimeParameter[0]);

				TraceDebug.nWriteLog(0, "系统管理：参数维护页面层", "UpdateRecord",runtimeParameter,typeof(RunTimeParameterDetail));				
			}
			else
			{
				// Only caption, value, parameter name and sParameterNameCHN are set, with the two
				// edit values trimmed.
				RunTimeParameterDetail runtimeParameter = new RunTimeParameterDetail();
				runtimeParameter.sParameterCaption=txtsParameterCaption.Text.Trim();
				runtimeParameter.sParameterValue= txtsParameterValue.Text.Trim();
				runtimeParameter.sParameterName = ddlCustomerInfo.SelectedItem.Value;
				runtimeParameter.sParameterNameCHN = ddlCustomerInfo.SelectedItem.Text;

                int iRetVal;
                iRetVal = new RunTimeParameterDB().nInsertRunTimeParameter(runtimeParameter);
			
				// After inserting, row 0 of the current page is selected, so the final DataRefash
				// shows that row rather than necessarily the new record.
				dgdCustomerMaintainBind(ddlCustomerInfo.SelectedItem.Value);

				dgdCustomerMaintain.SelectedIndex = 0;
				this.txtsName.Text = dgdCustomerMaintain.SelectedItem.Cells[3].Text.ToString();
				this.txtID.Text = dgdCustomerMaintain.SelectedItem.Cells[0].Text.ToString();
				TraceDebug.nWriteLog(0, "系统管理：参数维护页面层", "InsertRecord", (object)runtimeParameter,typeof(RunTimeParameterDetail));				
			}
			DataRefash();
		}

		/// <summary>
		/// 描述：新增记录
		/// </summary>
		private void NewRecord()
		{
			// Clears only the two edit boxes; the keys and status stay as they were.
			this.txtsParameterCaption.Text="";
            this.txtsParameterValue.Text="";
		}
		
		/// <summary>
		/// 描述：解除对文本框的锁定
		/// </summary>
		public void UnLock()
		{
			this.txtsParameterCaption.Enabled=true;
            this.txtsParameterValue.Enabled = true;
		}
		
		/// <summary>
		/// 描述：调用该函数将锁定文本框控件，处于只读状态
		/// </summary>
		public void Lock()
		{
			this.txtsParameterCaption.Enabled=false;
            this.txtsParameterValue.Enabled = false;
		}			
		
#endregion		

		private void dgdCustomerMaintain_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
            // The page is set before rebinding so the bind method validates it; row 0 of the new
            // page is then loaded.
            this.dgdCustomerMaintain.CurrentPageIndex  = e.NewPageIndex ;
            this.dgdCustomerMaintainBind(ddlCustomerInfo.SelectedItem.Value);
		
            this.dgdCustomerMaintain.SelectedIndex=0;
            this.txtID.Text = dgdCustomerMaintain.SelectedItem.Cells[0].Text;
            this.txtsName.Text = dgdCustomerMaintain.SelectedItem.Cells[3].Text;
            this.DataRefash();
		}

		
	}
}
