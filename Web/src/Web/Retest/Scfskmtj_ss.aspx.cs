/*
 * Lets a user pick a year and a department, runs the stored procedure p_scyxfskmtj_ss_proc with
 * them, and shows its first result table in the dgData grid. The grid supports sorting and paging,
 * can be exported to CSV, and a button checks which departments still have unmatched candidates.
 * On first load BindNd fills the year list, BindYx fills departments for the selected year, and
 * BindData queries and binds. Later postbacks call BindData again from the query button, the
 * department list, paging and sorting. The sort order is kept in Session["SortScfskmtj_ss"], and
 * Session["Zsgl_LoginUserYx"] limits which departments appear.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;
using System.Data.SqlClient;


namespace Web.Retest
{
	public class RetestSubjectStatsPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox txtbszf;
		protected System.Web.UI.WebControls.TextBox txtbsxs;
		protected System.Web.UI.WebControls.TextBox txtmszf;
		protected System.Web.UI.WebControls.TextBox txtmsxs;
		protected System.Web.UI.WebControls.TextBox txtzsfs;
		protected System.Web.UI.WebControls.TextBox txtkyzff;
		protected System.Web.UI.WebControls.TextBox txtkyxss;
		protected System.Web.UI.WebControls.TextBox txtkyzf;
		protected System.Web.UI.WebControls.TextBox txtkyxs;
		protected System.Web.UI.WebControls.TextBox txttlxss;
		protected System.Web.UI.WebControls.TextBox txtbzz;
		protected System.Web.UI.WebControls.TextBox txttlxs;
		protected System.Web.UI.WebControls.TextBox txtbz;
		protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox txttlzf;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		protected System.Web.UI.WebControls.LinkButton lnkToExcel;
		protected System.Web.UI.WebControls.LinkButton Linkbutton1;
		protected System.Web.UI.WebControls.DropDownList drpnd;
	
		/// <summary>
		/// Dropdowns and grid are filled only on the first request; on postback, view state keeps
		/// them and the event handlers rebind as needed.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				BindDrop();
				BindData();
			}
		}
		/// <summary>
		/// BindNd must run first because BindYx filters by drpnd.SelectedValue, which after binding
		/// is the first, newest year.
		/// </summary>
		private void BindDrop()
		{
			BindNd();
			BindYx();
		}
		private void BindNd()
		{
			// The union merges years from both tables and removes duplicates, and the descending
			// order makes the newest year the default selection.
			drpnd.DataSource=new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
			drpnd.DataTextField="nd";
			drpnd.DataValueField="nd";
			drpnd.DataBind();
		}
		private void BindYx()
		{
            // Expects the session key to be set, though it may be empty. A non-empty value becomes
            // the LIKE pattern, so the user sees only matching department codes for the year.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                drpyx.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString().Replace("'", "''") + "' and nd='" + drpnd.SelectedValue.Replace("'", "''") + "' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
            }
            else
            {
                drpyx.DataSource = new Comm().GetList("select * from zs_ss_yxsh where nd='" + drpnd.SelectedValue.Replace("'", "''") + "' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
            }
            // Only users without a department restriction get the leading blank item; its empty
            // value makes BindData send "%" for the department.
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                drpyx.Items.Insert(0, new ListItem("--请选择--", ""));

		}
	
		private void BindData()
		{
			//条件
            SqlParameter[] param = new SqlParameter[2]; 
            param[0] = new SqlParameter("@nd", SqlDbType.NVarChar);
            param[1] = new SqlParameter("@yxsh", SqlDbType.NVarChar);
            param[0].Value = drpnd.SelectedValue;
            // The blank item's empty value is sent as "%" rather than as an empty string.
            if (drpyx.SelectedValue != "")
                param[1].Value = drpyx.SelectedValue;
            else
                param[1].Value = "%";
			DataSet ds=new Comm().ExecuteStored("p_scyxfskmtj_ss_proc",param);	

			dgData.DataSource=ds.Tables[0].DefaultView;                                                                                                                                 

			// The sort is set on the same view already assigned as data source, so it takes effect
			// at DataBind; an empty session value leaves rows in the order the procedure returns
			// them.
			ds.Tables[0].DefaultView.Sort=Tools.IsNull(Session["SortScfskmtj_ss"],"").ToString();
			// If the current page index lies past the end of a smaller result, the bind throws.
			// The catch then moves to the grid's last page and binds again.
			try
			{
				dgData.DataBind();
			}
			catch
			{
				dgData.CurrentPageIndex = dgData.PageCount-1 ;
				dgData.DataBind();
			}
		}

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have an ItemIndex of -1, so only data rows get the
			// hover highlight.
			if(e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so every handler, including Page_Load, is
		/// attached before the page raises its events.
		/// </summary>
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
			this.drpnd.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
			this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		/// <summary>
		/// Stores the new index in Session["PageFsmdcx_ss"], sets it on the grid, then rebinds so
		/// the grid shows that page's rows.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["PageFsmdcx_ss"] = e.NewPageIndex;
			dgData.CurrentPageIndex = e.NewPageIndex;
			BindData();
		}

	

		#region 刷新页面
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			// Reloads through client script using the path without its query string, so the page
			// comes back as a first request with default selections.
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}
		#endregion
		#region 查询click事件
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindData();
		}
		#endregion
		#region 院系选择事件
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion
		#region 专业选择事件
		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}
		#endregion
		#region 经分页后调用分页函数
		private void pager_PageChanged( Object src, Wuqi.Webdiyer.PageChangedEventArgs e )
		{
			Session["PageFsmdcx_ss"]=e.NewPageIndex;
			BindData();
		}
		#endregion

		#region 排序后调用
		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
			for(int i=0; i<dgData.Columns.Count;i++)
			{
				// Arrow images from any earlier sort are stripped from every header first, so at
				// most one header carries an arrow afterwards.
				dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>","").Replace("<img src='../images/up_arrow.gif' border=0>","");
			}
			// Example for a column with expression X: the first click stores "X" and shows the up
			// arrow. A second click finds "X" stored, so it saves "X desc" and shows the down
			// arrow. A third click sees "X desc", which differs from "X", and goes back to
			// ascending.
			if(Tools.IsNull(Session["SortScfskmtj_ss"],"").ToString()==e.SortExpression)
			{
				Session["SortScfskmtj_ss"]=Session["SortScfskmtj_ss"]+" desc";
				for(int i=0; i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/down_arrow.gif' border=0>"; ;
						break;
					}
				}
			}
			else
			{
				Session["SortScfskmtj_ss"]=e.SortExpression;
				for(int i=0; i<dgData.Columns.Count;i++)
				{
					if(dgData.Columns[i].SortExpression==e.SortExpression)
					{
						dgData.Columns[i].HeaderText=dgData.Columns[i].HeaderText+"<img src='../images/up_arrow.gif' border=0>"; ;
						break;
					}
				}
			}
			BindData();
		}
		#endregion

		#region 年度选择
		/// <summary>
		/// Only the department list is rebound here. The grid keeps the previous rows until a
		/// query, department change, sort or page change calls BindData.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
		}
		#endregion

		#region  导出excel
		private void lnkToExcel_Click(object sender, System.EventArgs e)
		{
			// Rebinds first so the grid holds the current rows, then exports every column, from
			// the first to the last, under the given title.
			BindData();
			string strTitle="复试科目统计";
			Response.Write(PageCtrl.ExportDvToCsvFile(this,dgData,0,dgData.Columns.Count-1,strTitle));
		}
		#endregion

		#region  检查院系同是进行考生科目对应确认
		private void Linkbutton1_Click(object sender, System.EventArgs e)
		{
			// For the selected year, the query counts rows per yxsm with fsbj='1' whose ksbh has
			// no entry in zs_ss_ksfskm, and looks up each name from py_xs.
			string strSql="select yxsm,yxmc=(select xsmc from py_xs where xsbh=a.yxsm),";
			strSql=strSql+"case when count(yxsm)>0 then '未完成' else '完成' end zt";
			strSql=strSql+ " from zs_sbm a where fsbj='1' and nd='"+drpnd.SelectedValue.Replace("'","''")+"'";
			strSql=strSql+" and ksbh not in(select ksbh from zs_ss_ksfskm)";
			strSql=strSql+" group by yxsm order by yxsm";
			DataTable dt=new Comm().GetList(strSql).Tables[0];
			// The "\\n\\r" pairs stay as backslash sequences in the text handed to ShowMessage.
			// With no rows returned, the message holds only this heading.
			string strmsg="院系考生科目对应确认没有完成如下:\\n\\r";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                strmsg = strmsg + dt.Rows[i]["yxmc"].ToString() + " " + dt.Rows[i]["zt"] + "\\n\\r"; 
            }
            PageCtrl.ShowMessage(this, strmsg);
		}
		#endregion

	}
}
