/*
 * Lists rows of sys_user in a paged, sortable DataGrid, filtered by the chosen yxsh value and user
 * group, and lets the user delete an account or go to UseEdit.aspx to add one. Page_Load fills
 * both filter lists and binds the grid only on the first request. After that, each event handler
 * updates Session state and then calls BindData: the page number goes under PageUserManager and
 * the sort expression under SortUserManager. BindData rebuilds the query from the current filter
 * selections and rebinds the grid and the pager. Because paging and sort live in Session, they
 * carry over between visits to the page in the same session.
 */
namespace Web.SystemManage
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using Admissions5.SystemFramework;

	public class UserManager : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList dlistyx;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.DropDownList UserGroupList;
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;


		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{	
				Bindyx();
				BindData();
			}
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a single-quoted SQL literal, and turns
		/// null into an empty string; for example O'Neil becomes O''Neil.
		/// </summary>
		private static string SqlStr(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		private void Bindyx()
		{
			Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
			// The nested select keeps only rows whose nd equals the zsnd value read from zs_dwxx.
			this.dlistyx.DataSource =comm.GetList("select yxmc,yxsh from zs_ss_yxsh where nd=(select zsnd from zs_dwxx)");
			this.dlistyx.DataTextField="yxmc";
			this.dlistyx.DataValueField="yxsh";
			this.dlistyx.DataBind();
			// Inserting at index 0 twice puts 全部 (value XXXX) first and 研究生院 (empty value) second.
			// BindData treats XXXX as no filter, while the empty value matches only rows whose
			// ssyx is empty.
			this.dlistyx.Items.Insert(0,new ListItem("研究生院",""));
			this.dlistyx.Items.Insert(0,new ListItem("全部","XXXX"));

			this.UserGroupList.DataSource =new Admissions5.Component.t_comm_usergroup().GetList();
			this.UserGroupList.DataTextField="groupdesc";
			this.UserGroupList.DataValueField="groupcode";
			this.UserGroupList.DataBind();
			// An empty group value makes BindData skip the group filter.
			this.UserGroupList.Items.Insert(0,new ListItem("全部",""));
		}
		private void BindData()
		{
			 // A status of '1' shows as 无效 and any other value as 有效. yhz takes one of the user's
			 // group descriptions through top 1, with no order by.
			 string strSQL = "select userid,ssyx,username,passwd,case when status='1' then '无效' else '有效' end as status,role,";
             strSQL +=" yhz=(select top 1 groupdesc from t_comm_usergroup where groupcode in(select groupcode from t_comm_useringroup where userid=sys_user.userid)) from "
						+ " sys_user where 1=1 ";
			if (this.dlistyx.SelectedValue!="XXXX")
				strSQL+="and ssyx = '"+SqlStr(this.dlistyx.SelectedValue)+"'";
            if (this.UserGroupList.SelectedValue != "")
                strSQL += " and userid in(select userid from t_comm_useringroup where groupcode in(select groupcode from t_comm_usergroup where groupcode='" + SqlStr(UserGroupList.SelectedValue)+ "'))";
			strSQL += " order by userid ";
			Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
			DataSet ds=comm.GetList(strSQL);
             
			dgData.PageSize=15;
			pager.PageSize=dgData.PageSize;
			// RecordCount is the full row count, because the whole result is loaded and the
			// DataGrid pages it in memory.
			pager.RecordCount = ds.Tables[0].Rows.Count;
			// The stored page number is one-based and defaults to 1 when Session holds nothing.
			pager.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["PageUserManager"],"1").ToString());
			pager.CustomInfoText="记录总数："+"<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 总页数："+"<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText+=" 当前页："+"<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText+=" 每页："+"<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
			// The sort is applied to the DataView, so it reorders the bound rows without touching
			// the query's order by.
			ds.Tables[0].DefaultView.Sort =Admissions5.SystemFramework.Tools.IsNull(Session["SortUserManager"],"").ToString();
             
			// DataGrid page indexes are zero-based, hence the minus one; a stored page 3 becomes
			// index 2.
			dgData.CurrentPageIndex=int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["PageUserManager"],"1").ToString())-1;
			dgData.DataSource=ds.Tables[0].DefaultView;
			try
			{
				dgData.DataBind();
			}
			catch
			{
				// If the stored page lies past the end, for example after a delete or a narrower
				// filter, binding throws. The grid then moves to its last page and binds again.
				dgData.CurrentPageIndex=dgData.PageCount-1;
				dgData.DataBind();
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
			this.pager.PageChanged +=new Wuqi.Webdiyer.PageChangedEventHandler(pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		//增加项目时触发
		private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			DropDownList droTemp=(DropDownList)e.Item.FindControl("droSSYX1");
			if (droTemp!=null)
			{
				droTemp.DataSource=new Admissions5.Component.Comm().GetList("select xsbh,xsmc from py_xs");
				droTemp.DataTextField="xsmc";
				droTemp.DataValueField="xsbh";
				droTemp.DataBind();
			}

			droTemp=(DropDownList)e.Item.FindControl("droSSYX");
			if (droTemp!=null)
			{
				droTemp.DataSource=new Admissions5.Component.Comm().GetList("select xsbh,xsmc from py_xs");
				droTemp.DataTextField="xsmc";
				droTemp.DataValueField="xsbh";
				droTemp.DataBind();
			}
		}

		//删除项
		private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			// DataKeys holds one key per row on the current page, indexed by the item's position
			// within that page.
			string DelKey=SqlStr(dgData.DataKeys[e.Item.ItemIndex].ToString());
							
			// Both statements run in one batch, so the user row and its group memberships are
			// removed together.
			string sql="delete sys_user where userid='"+DelKey+"'"+
						" delete from t_comm_useringroup where userid='"+DelKey+"'";
			new Admissions5.Component.Comm().ExecuteSql(sql);
			BindData();
		}

		private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			// Header and footer items have negative indexes, so only data rows get the hover
			// highlight.
			if (e.Item.ItemIndex >=0)
			{
				e.Item.Attributes.Add("onMouseOver","javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut","javascript:this.bgColor='#ffffff';");
			}
			// The client-side confirm on the delete link cancels the postback when the user
			// declines.
			LinkButton l=(LinkButton)e.Item.FindControl("LinkButton1");
			if (l!=null)
				l.Attributes.Add("onclick","return confirm('确定要删除该记录吗?')");
		}


		private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
            // The grid's zero-based index is stored one-based, which is the form BindData reads
            // back.
            Session["PageUserManager"] = e.NewPageIndex + 1;
            BindData();
		}
		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{	
			BindData();
		}

		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			// Adding a user happens on a separate page.
			Response.Redirect("UseEdit.aspx");
		}
		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{	
			Session["PageUserManager"] = e.NewPageIndex;
            BindData();
		}
		//点击列标题后自动排序
		private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
		{
			// Arrow images are stripped from every header first, so only the column just sorted
			// shows one.
			for (int i=0;i<dgData.Columns.Count;i++)
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			// A second click on the same column appends desc. A third click compares "x desc" with
			// "x", finds no match and resets to ascending.
			if (Admissions5.SystemFramework.Tools.IsNull(Session["SortUserManager"],"").ToString()==e.SortExpression)
			{
				Session["SortUserManager"]=Session["SortUserManager"]+" desc";
				for (int i=0;i<dgData.Columns.Count;i++)
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>";
						break;
					}
			}
			else
			{
				Session["SortUserManager"]=e.SortExpression;
				for (int i=0;i<dgData.Columns.Count;i++)
					if (dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>";
						break;
					}
			}
			BindData();
		}
	}
}
