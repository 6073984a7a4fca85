/*
 * Lists user groups in a paged, sortable DataGrid, with inline editing, deletion, and a link to
 * UserGroupEdit.aspx for adding. BindData is the single refresh path: it reloads every group,
 * reads the page from Session["PageUserGroupList"] and the sort expression from
 * Session["SortUserGroupList"], and binds both the grid and the AspNetPager. Each event handler
 * only changes that session state or the grid's edit index and then calls BindData. Because the
 * state lives in the session, the page and sort survive postbacks and later visits in the same
 * session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Common;
using Admissions5.Component;
using Admissions5.SystemFramework;
using Wuqi.Webdiyer;

namespace Web.SystemManage
{
	/// <summary>
	/// UserGroupList 的摘要说明。
	/// </summary>
	public class UserGroupList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList dropInfoClass;
		
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.DataGrid dgData;
		
		protected System.Web.UI.WebControls.DropDownList dropproductlist;
		protected System.Web.UI.WebControls.DropDownList dropspeclist;
		protected System.Web.UI.HtmlControls.HtmlInputImage cmdQuery;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		private t_comm_usergroup t_comm_usergroup1 = new t_comm_usergroup();
		protected Wuqi.Webdiyer.AspNetPager pager;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				this.BindData();
			}
		}

		private void BindData()
		{
			// " 1=1" selects every group. The DataGrid pages over the full result in memory.
			DataSet ds = t_comm_usergroup1.GetDynamic(" 1=1","");
			// RecordCount and PageSize are set before the info text is built, because that text
			// reads PageCount. For example, 23 groups at 10 per page give 3 pages.
			pager.RecordCount = ds.Tables[0].Rows.Count;
			dgData.PageSize = 10;
			pager.PageSize = 10;

			//设定页面数目
			pager.CurrentPageIndex = Int32.Parse(Tools.IsNull(Session["PageUserGroupList"], "1").ToString());
			pager.CustomInfoText="记录总数：<font color='blue'><b>"+pager.RecordCount+"</b></font>";
			pager.CustomInfoText+=" 总页数：<font color='blue'><b>"+pager.PageCount+"</b></font>";
			pager.CustomInfoText+=" 当前页：<font color='red'><b>"+pager.CurrentPageIndex+"</b></font>";
			pager.CustomInfoText+=" 每页：<font color='blue'><b>"+pager.PageSize+"</b></font>条记录";

			//在DataGrid排序时获得其排序项赋给DataView，注意不能将查询条件写在DataView的Sort中
			ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["SortUserGroupList"], "").ToString();
			//设置DataGrid当前显示的这一页
			dgData.CurrentPageIndex = Int32.Parse(Tools.IsNull(Session["PageUserGroupList"], "1").ToString())-1;
			dgData.DataSource = ds.Tables[0].DefaultView;
			// If the stored page no longer exists, for example after deletes shrink 3 pages to 2,
			// the first DataBind throws. The catch then binds the grid's last page instead.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("UserGroupEdit.aspx");
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header and footer items have ItemIndex -1, so only data rows get the hover colours.
			if(e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			} 
			// Rows without the LinkButton1 control, such as the header, return null here, hence
			// the check.
			LinkButton lb=(LinkButton)e.Item.FindControl("LinkButton1"); 
			if(lb!=null)
				lb.Attributes.Add("onclick","return confirm('属于该组的用户对应的操作权限将被取消，确定删除吗？')");
		}
		
		
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			// The row's data key is the group code used for all three deletes.
			string id = dgData.DataKeys[e.Item.ItemIndex].ToString();

			t_comm_usergroup1.Delete(id);
			// After the group row is gone, its memberships and module grants are removed in one
			// batched statement.
			string sql="delete from t_comm_useringroup where groupcode='"+id.Replace("'","''")+"'"
			+" delete from t_comm_groupmodule where groupcode='"+id.Replace("'","''")+"'";	
			
			new Comm().ExecuteSql(sql);
			BindData();
		}

		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			//去除表头的小箭头
			for(int i = 0; i < dgData.Columns.Count ; i++)
			{
				// Clears both arrow images from every header, so only the column sorted now shows
				// one.
				dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace ("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			//如果此次排序的列就是用户点击的列,并且是升序时,
			//那么修改 Session("SortUserGroupList")为该排序项 desc,
			//并且改变表头的小箭头方向；否则，修改Session("SortUserGroupList")为该排序项.
			if(Tools.IsNull(Session["SortUserGroupList"], "").ToString() == e.SortExpression) 
			{
				Session["SortUserGroupList"] = Session["SortUserGroupList"] + " desc";
				//改变表头的小箭头方向
				for(int i = 0; i < dgData.Columns.Count ; i++)
				{ 
					if(dgData.Columns[i].SortExpression == e.SortExpression)
					{ 
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText 
							+ "<img src='../images/down_arrow.gif' border=0>";
						break;
					}
				}
			}
			else
			{
				Session["SortUserGroupList"] = e.SortExpression;
				//改变表头的小箭头方向
				for(int i = 0; i < dgData.Columns.Count ; i++)
				{
					if(dgData.Columns[i].SortExpression == e.SortExpression)
					{ 
						dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText 
							+ "<img src='../images/up_arrow.gif' border=0>";
						break;
					}
				}
			}
			BindData();
		}
		
		private void cmdQuery_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_CancelCommand);
			this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_UpdateCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgData_EditCommand(object source, DataGridCommandEventArgs e)
		{
			// The edit index is set before rebinding so that row renders with its edit template.
			dgData.EditItemIndex = e.Item.ItemIndex;
			BindData();
		}

		private void dgData_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			dgData.EditItemIndex = -1;
			BindData();
		}

		private void dgData_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			t_comm_usergroupData cugDate = new t_comm_usergroupData();
			TextBox t =  (TextBox)e.Item.FindControl("txtgroupdesc");

			// The group code comes from the data key rather than an edit box, so only the
			// description can change.
			cugDate.groupcode = dgData.DataKeys[e.Item.ItemIndex].ToString();
			cugDate.groupdesc = t.Text;

			try
			{
				t_comm_usergroup1.Update(cugDate);
				// Edit mode is left only after a successful update. On failure the row stays in
				// edit mode and the alert is written.
				dgData.EditItemIndex = -1;
				BindData();
			}
			catch(Exception ds)
			{
				Response.Write("<script language=javascript>alert('保存出错!"+Tools.StringToAlert(ds.Message)+"');</script>");
			}
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			// Stores the new page in the session slot that BindData reads, then rebinds.
			Session["PageUserGroupList"]=e.NewPageIndex; 
			BindData();
		}

		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// Writes the same session key as the pager handler, so both controls drive one shared
			// page value.
			Session["PageUserGroupList"]=e.NewPageIndex; 
			BindData();
		}
	}
}
