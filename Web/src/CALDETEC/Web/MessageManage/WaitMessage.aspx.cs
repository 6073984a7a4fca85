/*
 * Lists waiting messages filtered by name, mobile number and type, and lets the user delete
 * checked rows. ibtQuery_Click is the only path that rebinds the grid: it reads the filters,
 * fetches WaitMessageDetail records through WaitMessageDB, turns them into a DataTable and binds
 * it. The load, delete and paging handlers all end by calling it, so each postback reruns the
 * whole query.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Web.Toolkit;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.MessageManage
{
	/// <summary>
	/// WaitMessage 的摘要说明。
	/// </summary>
	public class WaitMessage : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtMobile;
		protected System.Web.UI.WebControls.DropDownList ddlType;
		protected System.Web.UI.WebControls.DataGrid dgdNoteMessage;
		protected System.Web.UI.WebControls.ImageButton ibtDelete;
		protected System.Web.UI.WebControls.ImageButton ibtQuery;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.TextBox txtName;
	
		
		#region 页面初始化函数
		/// <summary>
		/// Only the first request queries here, using the filters' default values; postbacks rebind
		/// through the event handlers.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            if (!Page.IsPostBack)
                ibtQuery_Click(null, null);
        }
		#endregion

		#region Web 窗体设计器生成的代码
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ibtQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuery_Click);
			this.dgdNoteMessage.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdNoteMessage_PageIndexChanged);
			this.ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		
        #endregion

        #region 首次进来或者点击查询时产生结果集

        private void ibtQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string name = txtName.Text.Trim();
            string moible = txtMobile.Text.Trim();
            // Every ddlType item value must parse as an int, or the query throws before reaching
            // the database.
            int nNoteType = int.Parse(ddlType.SelectedItem.Value);
            
            string[] sField = new string[6];
            sField[0]="nID";
            sField[1]="nCustomerID";
            sField[2]="sName";
            sField[3]="sMobile";
            sField[4]="sNoteContent";
            sField[5]="nTryNumber";
            
            // sFieldValue0 names each search column and sFieldValue1 holds the condition at the
            // same index; single quotes are doubled so they stay inside the SQL literal, and an
            // empty box gives like '%%'.
            string[] sFieldValue0 = new string[3];
            string[] sFieldValue1 = new string[3];
            sFieldValue0[0]="sName";
            sFieldValue0[1]="sMobile";
            sFieldValue0[2]="nNoteType";
            sFieldValue1[0]="like '%"+name.Replace("'","''")+"%'";
            sFieldValue1[1]="like '%"+moible.Replace("'","''")+"%'";
            sFieldValue1[2]="like '%"+nNoteType.ToString()+"%'";

            WaitMessageDB db = new WaitMessageDB();
            WaitMessageDetail[] retDetail=db.GetWaitMessageInfo(sField,sFieldValue0,sFieldValue1);
            DataTable dt= ArraryToDataTable.rConvertArraryToDataTable(retDetail,typeof(WaitMessageDetail));

            int mls_dg_num=dt.Rows.Count;

            int mls_temp; 
            int mls_page_size=dgdNoteMessage.PageSize;   
            // The page count is rows divided by page size, rounded up: 25 rows at 10 per page
            // gives 2 + 1 = 3 pages. A DataGrid rejects a CurrentPageIndex outside that count, so
            // after deletions shrink the result the index goes back to 0.
            if (mls_dg_num%mls_page_size==0)
                mls_temp=mls_dg_num/mls_page_size; 
            else
                mls_temp=mls_dg_num/mls_page_size+1; 
            if (mls_temp <= dgdNoteMessage.CurrentPageIndex || dgdNoteMessage.CurrentPageIndex < 0)
                dgdNoteMessage.CurrentPageIndex=0; 
            // No selection, or a selection past the last row, becomes row 0.
            if (dgdNoteMessage.SelectedIndex == -1 || dgdNoteMessage.SelectedIndex >= mls_dg_num)
                dgdNoteMessage.SelectedIndex=0;     
            dgdNoteMessage.DataSource=dt;
            dgdNoteMessage.DataBind();
        }
        #endregion

        #region 点击删除按钮
        private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            try
            {
                // Only rows on the current page are visited; cell 2 holds the chkData box and cell
                // 0 the ID. If any step throws, the remaining deletions and the requery are
                // skipped without a message.
                for (int i = 0; i < dgdNoteMessage.Items.Count; i++)
                {
                    if (((CheckBox)dgdNoteMessage.Items[i].Cells[2].FindControl("chkData")).Checked)
                    {
                        int nid=int.Parse(dgdNoteMessage.Items[i].Cells[0].Text);
                        WaitMessageDB db = new WaitMessageDB();
                        db.nDeleteWaitMessage(nid);
                    }
                }
                ibtQuery_Click(null,null);
            }
            catch
            {
            }
        }

        #endregion

        #region datagrid控件换页
        private void dgdNoteMessage_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The new index is set before requerying so the range check in ibtQuery_Click sees it.
            dgdNoteMessage.CurrentPageIndex = e.NewPageIndex;
            ibtQuery_Click(null,null);
        }
        #endregion

    }
}
