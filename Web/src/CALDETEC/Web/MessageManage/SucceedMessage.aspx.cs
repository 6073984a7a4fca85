/*
 * Lists sent short messages filtered by name, mobile, message type and send-date range, shows them
 * in a paged grid, and deletes the rows whose checkboxes are ticked. The query handler builds
 * parallel column and condition arrays for SucceedMessageDB, converts the returned array to a
 * DataTable, keeps the page and selection indices in range, then binds. Page load, delete and
 * paging all go back through the query handler, so the grid always reflects the current filter
 * boxes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
namespace CALDETEC.Web.MessageManage
{
	public class SucceedMessage : PageBase
	{
		#region 声明变量
		//定义控件
		protected System.Web.UI.WebControls.TextBox txtMobile;
		protected System.Web.UI.WebControls.DropDownList ddlType;
		protected System.Web.UI.WebControls.TextBox txtSendBegin;
		protected System.Web.UI.WebControls.TextBox txtSendEnd;
		protected System.Web.UI.WebControls.ImageButton ibtQuery;
		protected System.Web.UI.WebControls.ImageButton ibtDelete;
		protected System.Web.UI.WebControls.DataGrid dgdSucceedMessage;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.TextBox txtName;
		#endregion


		#region 页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request queries here; on postbacks each event handler rebinds the
			// grid itself.
			if (!this.Page.IsPostBack)
				ibtQuery_Click(null,null);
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuery_Click);
			this.dgdSucceedMessage.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdSucceedMessage_PageIndexChanged);
			this.ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		#region 查询信息
		private void ibtQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//获得输入的编辑条件
			string sName = txtName.Text.Trim();
            string sMobile = txtMobile.Text.Trim();
			// int.Parse throws if the selected value is not an integer.
			int nNoteType = int.Parse(ddlType.SelectedItem.Value);
			string sSendTimeBegin = txtSendBegin.Text;
			string sSendTimeEnd = txtSendEnd.Text;
			// Empty dates become wide bounds so both range conditions can always be sent: the
			// start becomes 1900-1-1 and the end becomes 100 years from now, in the server's short
			// date format.
			if (txtSendBegin.Text == "")
				sSendTimeBegin = "1900-1-1";
			if (txtSendEnd.Text == "")
				sSendTimeEnd = DateTime.Now.AddYears(100).ToShortDateString();
			string[] parSelectName = new string[6];
			parSelectName[0] = "nID";
			parSelectName[1] = "nCustomerID";
			parSelectName[2] = "sName";
            parSelectName[3] = "sMobile";
			parSelectName[4] = "sNoteContent";
			parSelectName[5] = "dtSendTime";
            // parWhereName and parLogic are parallel: parLogic[i] is the condition applied to
            // column parWhereName[i]. dtSendTime appears twice, once for each end of the range.
            string[] parWhereName = new string[5];
			string[] parLogic = new string[5];
            parWhereName[0] = "sName";
			parWhereName[1] = "sMobile";
			parWhereName[2] = "nNoteType";
			parWhereName[3] = "dtSendTime";
			parWhereName[4] = "dtSendTime";
            // Single quotes are doubled so the text stays inside the SQL literal. An empty box
            // gives like '%%', which adds no real filter.
            parLogic[0] = "like '%"+sName.Replace("'", "''")+"%'";
			parLogic[1] = "like '%"+sMobile.Replace("'", "''")+"%'";
			// The type is matched as a substring, so type 1 also matches 10 or 21.
			parLogic[2] = "like '%"+nNoteType.ToString()+"%'";
			parLogic[3] = ">= '"+sSendTimeBegin.Replace("'", "''")+"'";
			parLogic[4] = "<= '"+sSendTimeEnd.Replace("'", "''")+"'";

			//调用方法，查询记录
            SucceedMessageDetail[] SucceedClass = new SucceedMessageDB().GetSucceedMessageInfo(parSelectName, parWhereName, parLogic);
			
			//数组转化为DataTable;
			DataTable SucceedTable = ArraryToDataTable.rConvertArraryToDataTable(SucceedClass, typeof(SucceedMessageDetail));
			
			//设置Grid的属性，根据返回的记录数，进行绑定
			int count = SucceedTable.Rows.Count;
			// This is ceiling division: 25 rows with a PageSize of 10 gives 2 remainder 5, so
			// pagecount is 3. Zero rows gives a pagecount of 0.
			int pagecount;
			int size=this.dgdSucceedMessage.PageSize;
			if (count % size == 0)
				pagecount = count/size;
			else
				pagecount = count/size+1;
			// Deleting rows or narrowing the filter can leave the index past the last page. For
			// example, index 3 with a pagecount of 3 is reset to 0.
			if (pagecount <= this.dgdSucceedMessage.CurrentPageIndex || this.dgdSucceedMessage.CurrentPageIndex < 0)
				this.dgdSucceedMessage.CurrentPageIndex = 0;
			if(this.dgdSucceedMessage.SelectedIndex == -1 || this.dgdSucceedMessage.SelectedIndex >= count)
				this.dgdSucceedMessage.SelectedIndex = 0;
			
			this.dgdSucceedMessage.DataSource = SucceedTable;
			this.dgdSucceedMessage.DataBind();
		}
		#endregion	
			
			
		#region 删除已发记录
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Any failure, such as a bad nID parse or a failed delete, is swallowed. The rebind is
			// then skipped, so deletes already done stay hidden until the next query.
			try
			{
				// Items holds only the rows of the current page. Cell 0 holds nID and cell 2 holds
				// the chkData checkbox.
				for (int i=0;i < this.dgdSucceedMessage.Items.Count;i++)
				{
					if (((CheckBox)(this.dgdSucceedMessage.Items[i].Cells[2].FindControl("chkData"))).Checked)
					{
						//获得删除条件
						int nID = int.Parse(this.dgdSucceedMessage.Items[i].Cells[0].Text.ToString());
						//调用方法，删除记录
						new SucceedMessageDB().nDeleteSucceedMessage(nID);
					}		
				}
				//重新绑定
				ibtQuery_Click(null,null);
			}
			catch
			{
			}
		}
		#endregion


		#region 翻页事件
		/// <summary>
		/// The new index must be set first because the query handler reads it when checking the
		/// page range.
		/// </summary>
		private void dgdSucceedMessage_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//改变分页的索引	
			dgdSucceedMessage.CurrentPageIndex = e.NewPageIndex;

			//将记录以分页的形式重新绑定到控件。
			ibtQuery_Click(null,null);
		}
		#endregion
	}
}
