/*
 * Maintains runtime parameter rows of one kind, chosen in ddlParameter. A paged grid lists the
 * rows whose sParameterName matches the dropdown value, and two text boxes show the caption and
 * value of the selected row. txtnID and txtsName hold the key of that row (nID and sParameterName,
 * copied from grid cells 0 and 1), and dataResh reloads the text boxes by that key, so every path
 * that changes the selection sets them first. txtSatus holds the toolbar mode that dataSave
 * branches on. After each rebind the page either selects the first row and puts the toolbar in
 * list state, or clears the text boxes and puts it in insert state.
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
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web.ParameterSetting
{
	/// <summary>
	/// ClubManageParameter 的摘要说明。
	/// </summary>
	public class ClubManageParameter : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgdParameter;
		protected System.Web.UI.WebControls.TextBox txtParameterName;
		protected System.Web.UI.WebControls.TextBox txtParameterValue;
		protected System.Web.UI.WebControls.TextBox txtModule;
		/// <summary>
		/// Key of the row shown in the text boxes; together with txtsName it forms the
		/// nID/sParameterName condition used by dataResh and by the update branch of dataSave.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnID;
		protected System.Web.UI.WebControls.TextBox txtsName;
		protected System.Web.UI.WebControls.DropDownList ddlParameter;
		/// <summary>
		/// Mode text set by the toolbar, "Insert" or "Update"; any value other than "Update",
		/// including an empty box on first load, sends dataSave down the insert branch.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSatus;
		protected System.Web.UI.UserControl myUCButtonList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on first load only; on postbacks the controls keep their state and the event
			// handlers do the rebinding.
			if (!Page.IsPostBack)
			{
				//获得页面（客人分类参数/性别参数）
				this.getparmameter();
				
				//根据页面参数绑定数据表
				this.dgdParameterBind(ddlParameter.SelectedItem.Value);
				if(dgdParameter.Items.Count>0)
				{
					//页面数据列表控件操作
					dgdParameter.SelectedIndex =0;
					// Cell 0 holds nID and cell 1 holds sParameterName; both must be set before
					// dataResh, which queries by them.
					txtnID.Text = dgdParameter.SelectedItem.Cells[0].Text.ToString();
					txtsName.Text = dgdParameter.SelectedItem.Cells[1].Text.ToString();
                    this.dataResh();
					//刷新系统样式按钮
					((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListRefresh();
				}
				else
				{
					this.dataInt();
					//新增系统样式按钮
					((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListInsert();
				}
				// The text boxes start read-only; only the Insert and Update clicks enable them.
				this.txtParameterName.Enabled=false;
				this.txtParameterValue.Enabled=false;
			}
		}


		#region 页面 自动产生的代码

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// Toolbar handlers are attached on every request, postbacks included, so a click
			// raised during postback reaches this page.
			CALDETEC_PageInit(Page);

			//为工具栏定义事件
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtIntentInsert_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtIntentSave_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtDelete.Click+=new System.Web.UI.ImageClickEventHandler(this.ibtIntentDelete_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click+=new System.Web.UI.ImageClickEventHandler(this.ibtIntentCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtIntentUpdate_Click);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlParameter.SelectedIndexChanged+=new System.EventHandler(this.ddlParameter_SelectedIndexChanged);
			this.dgdParameter.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdParameter_PageIndexChanged);
			this.dgdParameter.SelectedIndexChanged+=new System.EventHandler(this.dgdParameter_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 页面过程
		/// <summary>
		/// 获得页面（客人分类参数/性别参数）
		/// </summary>
		private void getparmameter()
		{
			// A non-blank sModule request value names the module stored on inserted rows;
			// otherwise a fixed default module name is used.
			if(Request["sModule"]!=null&&Request["sModule"].Trim()!="")
			{
				txtModule.Text = Request["sModule"].ToString();
			}
			else
			{
				txtModule.Text ="客户信息";
			}

		}

		/// <summary>
		/// 页面数据列表绑定数据
		/// </summary>
		private void dgdParameterBind(string sParamName)
		{
			#region 获得数据表
			string[] strReturn = {"*"};
			string[] strField = {"sParameterName"};
			// Each condition pairs with the field at the same index in strField and is built as
			// ='value' with single quotes doubled, e.g. O'Neil becomes ='O''Neil'.
			string[] strCondition = {"='"+sParamName.Replace("'","''")+"'"};

			TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dgdParameterBind()", strReturn);
			TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dgdParameterBind()", strField);
			TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dgdParameterBind()", strCondition);
			RunTimeParameterDetail[] runtimeParameter= new RunTimeParameterDB().GetRunTimeParameterInfo(strReturn,strField,strCondition);
			DataTable dtInfo = new DataTable();
			dtInfo = ArraryToDataTable.rConvertArraryToDataTable(runtimeParameter,typeof(RunTimeParameterDetail));
			int iCount = dtInfo.Rows.Count;
			int iPageCount;
			int iSizeCount = dgdParameter.PageSize;

			// Page count is rows divided by page size, rounded up: 25 rows with PageSize 10 give 2
			// + 1 = 3 pages, 20 rows give exactly 2, and 0 rows give 0.
			if(iCount%iSizeCount==0)
				iPageCount = iCount/iSizeCount;
			else
				iPageCount = iCount/iSizeCount+1;

			// Resets to the first page when the current index lies past the last page, as after a
			// delete or a switch to a kind with fewer rows; with 0 pages any index is reset to 0.
			if (iPageCount<=dgdParameter.CurrentPageIndex || dgdParameter.CurrentPageIndex < 0)
			{
				dgdParameter.CurrentPageIndex = 0;
			}
            dgdParameter.DataSource= dtInfo;
			dgdParameter.DataBind();

			// An unset or out-of-range selection falls back to row 0; this happens even on an
			// empty grid, so callers check Items.Count before reading SelectedItem.
			if (dgdParameter.SelectedIndex == -1 || dgdParameter.SelectedIndex>=dgdParameter.Items.Count) 
			{
				dgdParameter.SelectedIndex = 0;
			}
			#endregion
		}

		/// <summary>
		/// 刷新数据表数据
		/// </summary>
		private void dataResh()
		{
			string[] strReturn = {"*"};
			string[] strField = {"sParameterName","nID"};
			string[] strCondition = {"='"+txtsName.Text.Replace("'","''")+"'","='"+this.txtnID.Text.Replace("'","''")+"'"};
			
			TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dataResh()", strReturn);
			TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dataResh()", strField);
			TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dataResh()", strCondition);
			RunTimeParameterDetail[] runtimeParameter= new RunTimeParameterDB().GetRunTimeParameterInfo(strReturn,strField,strCondition);
			// Only the first matching record is used, filling the name box from sParameterCaption
			// and the value box from sParameterValue.
			if(runtimeParameter!=null)
			{
				this.txtParameterName.Text = runtimeParameter[0].sParameterCaption;
				this.txtParameterValue.Text = runtimeParameter[0].sParameterValue;
			}
		}

		private void dataSave()
		{
			if(this.txtSatus.Text == "Update")
			{
				#region 更新数据表
				// Update reloads the stored record by its key, overwrites its caption and value
				// with the text-box contents and writes it back.
				string[] strReturn = {"*"};
				string[] strField = {"sParameterName","nID"};
				string[] strCondition = {"='"+txtsName.Text.Replace("'","''")+"'","='"+this.txtnID.Text.Replace("'","''")+"'"};

				TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dataSave()", strReturn);
				TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dataSave()", strField);
				TraceDebug.nWriteLog(3, "系统管理（参数维护）", "dataSave()", strCondition);
				RunTimeParameterDetail[] runtimeParameter= new RunTimeParameterDB().GetRunTimeParameterInfo(strReturn,strField,strCondition);
				if(runtimeParameter!=null)
				{
					runtimeParameter[0].sParameterCaption =this.txtParameterName.Text;
					runtimeParameter[0].sParameterValue = this.txtParameterValue.Text;

					int iRetVal;
					iRetVal = new RunTimeParameterDB().nUpdateRunTimeParameter(runtimeParameter[0]);
				}
				
				//页面数据列表操作
				this.dgdParameterBind(ddlParameter.SelectedItem.Value);
				this.dataResh();
				#endregion
			}
			else
			{
				#region 插入数据表
				// The new record takes its module from txtModule, sParameterName from the dropdown
				// value, sParameterNameCHN from the dropdown text, and caption and value from the
				// text boxes; nID is not set here.
				RunTimeParameterDetail runtimeParameter = new RunTimeParameterDetail();
				runtimeParameter.sModuleName = this.txtModule.Text;
				runtimeParameter.sParameterNameCHN = ddlParameter.SelectedItem.Text.ToString();
				runtimeParameter.sParameterName = ddlParameter.SelectedItem.Value.ToString();
				runtimeParameter.sParameterCaption = this.txtParameterName.Text;
				runtimeParameter.sParameterValue = this.txtParameterValue.Text;

				int iRetVal;
				iRetVal = new RunTimeParameterDB().nInsertRunTimeParameter(runtimeParameter);
			
				//页面数据列表操作
				this.dgdParameterBind(ddlParameter.SelectedItem.Value);
				// After the insert, the first row of the current page is selected and its key is
				// copied to the key boxes before the refresh.
				this.dgdParameter.SelectedIndex=0;
                this.txtsName.Text = dgdParameter.SelectedItem.Cells[1].Text.ToString();
                this.txtnID.Text = dgdParameter.SelectedItem.Cells[0].Text.ToString();

				this.dataResh();
				#endregion
			}		
		}

		/// <summary>
		/// Clears both text boxes; used when the list is empty and at the start of an insert.
		/// </summary>
		private void dataInt()
		{
			this.txtParameterName.Text="";
			this.txtParameterValue.Text="";
		}
		#endregion
		
		#region 独立事件
		/// <summary>
		/// 页面数据列表SelectedIndexChanged
		/// </summary>
		private void dgdParameter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Copies the newly selected row's key from cells 1 and 0, then reloads the text boxes
            // from the database.
            this.txtsName.Text = dgdParameter.SelectedItem.Cells[1].Text.ToString();
            this.txtnID.Text = dgdParameter.SelectedItem.Cells[0].Text.ToString();
			this.dataResh();
		}

		/// <summary>
		/// 页面Combox SelectedIndexChanged事件
		/// </summary>
		private void ddlParameter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//页面数据列表操作
			dgdParameterBind(ddlParameter.SelectedItem.Value);
			// Same pattern as the first load: select row 0 and refresh, or clear and switch the
			// toolbar to insert state when the kind has no rows.
			if(dgdParameter.Items.Count>0)
			{
				//页面数据列表控件操作
				dgdParameter.SelectedIndex =0;
                this.txtsName.Text = dgdParameter.SelectedItem.Cells[1].Text.ToString();
                this.txtnID.Text = dgdParameter.SelectedItem.Cells[0].Text.ToString();
				this.dataResh();
				//刷新系统样式按钮
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListRefresh();
			}
			else
			{
				this.dataInt();
				//新增系统样式按钮
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListInsert();
			}
		}
		
		/// <summary>
		/// 新增按钮事件
		/// </summary>
		private void ibtIntentInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // Insert only clears and enables the text boxes and sets the mode; nothing is written
            // until Save.
            this.dataInt();
            this.txtSatus.Text = "Insert";
            this.txtParameterName.Enabled = true;
            this.txtParameterValue.Enabled = true;
		}
		
		/// <summary>
		/// 保存按钮事件
		/// </summary>
		private void ibtIntentSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // Save locks the text boxes, then inserts or updates according to txtSatus.
            this.txtParameterName.Enabled =false;
            this.txtParameterValue.Enabled = false;
            dataSave();
		}

		/// <summary>
		/// 删除按钮事件
		/// </summary>
		private void ibtIntentDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
                this.txtParameterName.Enabled = false;
                this.txtParameterValue.Enabled = false;
                // The key is taken from the selected grid row rather than from the key boxes; any
                // exception in this block, e.g. from int.Parse on a non-numeric cell, is caught
                // and the page is left as it was.
                int idelID = int.Parse(dgdParameter.SelectedItem.Cells[0].Text);
                string deltName = dgdParameter.SelectedItem.Cells[1].Text.ToString();

                int iRetVal;
                iRetVal = new RunTimeParameterDB().nDeleteRunTimeParameter(idelID, deltName);

                //页面数据列表操作
                this.dgdParameterBind(ddlParameter.SelectedItem.Value);
                if (dgdParameter.Items.Count > 0)
                {
                    //页面数据列表控件操作
                    dgdParameter.SelectedIndex = 0;
                    this.txtsName.Text = dgdParameter.SelectedItem.Cells[1].Text.ToString();
                    this.txtnID.Text = dgdParameter.SelectedItem.Cells[0].Text.ToString();
                    this.dataResh();
                    //刷新系统样式按钮
                    ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListRefresh();
                }
                else
                {
                    this.dataInt();
                    //新增系统样式按钮
                    ((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListInsert();
                }
            }
			catch
			{
			}	
		}

		/// <summary>
		/// 取消按钮事件
		/// </summary>
		private void ibtIntentCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            this.txtParameterName.Enabled =false;
            this.txtParameterValue.Enabled = false;
            // Only after Insert does Cancel reload the selected row, restoring the fields that
            // dataInt cleared; in other modes it just locks the text boxes.
            if(this.txtSatus.Text == "Insert")
            this.dataResh();
		}
		
		/// <summary>
		/// 编辑按钮事件
		/// </summary>
		private void ibtIntentUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // Update sets the mode, enables the text boxes and calls dataSave at once, saving
            // whatever text the postback carried; a later Save click saves again in Update mode.
            this.txtSatus.Text = "Update";
            this.txtParameterName.Enabled = true;
            this.txtParameterValue.Enabled = true;
			this.dataSave();
		}

		/// <summary>
		/// 页面数据列表翻页事件
		/// </summary>
		private void dgdParameter_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
            // Moves to the requested page, rebinds, and selects that page's first row before
            // reloading its details.
            this.dgdParameter.CurrentPageIndex = e.NewPageIndex;
            this.dgdParameterBind(ddlParameter.SelectedItem.Value);
		
            this.dgdParameter.SelectedIndex=0;
            this.txtnID.Text = dgdParameter.SelectedItem.Cells[0].Text.ToString();
            this.txtsName.Text = dgdParameter.SelectedItem.Cells[1].Text.ToString();
            this.dataResh();
		}	
		#endregion
	}
}
