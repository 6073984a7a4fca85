/*
 * Lists examinees for the current admission term in a paged, sortable grid, filtered by college,
 * major, exam type, category and an examinee-number range, and hands the same query to the label
 * print page. Binddrop fills the dropdowns on the first request, college before major, because
 * BindZy reads the selected college. BindData assembles the SQL, saves it in
 * Session["dykstxdz_bs"] for dykstxdz_bs_print to read, and binds the grid. The page number and
 * sort expression live in the session keys Pagekstxdz_bs and Sortdykstxdz_bs, so every event
 * handler only updates those keys and calls BindData again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Enrollment
{
	public class ExamineeListPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink lnkExit;
		/// <summary>
		/// The pager's CurrentPageIndex is 1-based while dgData's is 0-based, and BindData converts
		/// between them.
		/// </summary>
		protected Wuqi.Webdiyer.AspNetPager pager;
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected string sUploadPath;
		protected System.Web.UI.WebControls.ImageButton btnSearch;
		protected System.Web.UI.WebControls.DropDownList drpksfs;		
		protected System.Web.UI.WebControls.TextBox txtksdm;
		protected System.Web.UI.WebControls.TextBox txtjsdm;
		protected System.Web.UI.WebControls.LinkButton linkPrint;		
		protected System.Web.UI.WebControls.DropDownList drpzy;
		protected System.Web.UI.WebControls.DropDownList drpyx;
		protected System.Web.UI.WebControls.DropDownList drplb;
		protected string sFileName;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Dropdowns and grid are bound only on the first request. Postbacks keep them through
			// view state and rebind them through the event handlers.
			if(!Page.IsPostBack)
			{
				Binddrop();
				BindData();
			}
		}

		private void Binddrop()
		{	
            
            BindYx();
			BindZy();
			
			drpksfs.DataSource=new Comm().GetList("select dmmc,dm from dm_ksfs_bs");
			drpksfs.DataTextField="dmmc";			
			drpksfs.DataValueField="dm";
			drpksfs.DataBind();
			// An empty-valued first item means BindData applies no exam-type filter.
			drpksfs.Items.Insert(0,new ListItem("--请选择--",""));
		}

        private void BindYx()
        {
             
            // A user tied to a college sees only colleges whose yxsh matches the session value
            // with LIKE, and gets no empty choice, so a college filter always applies. Other users
            // see every college plus an empty choice.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                drpyx.DataSource = new Comm().GetList("select * from zs_bs_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + "' order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
            }
            else
            {
                drpyx.DataSource = new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
                drpyx.DataTextField = "yxmc";
                drpyx.DataValueField = "yxsh";
                drpyx.DataBind();
            }

            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                drpyx.Items.Insert(0, new ListItem("--请选择--", ""));
        }

		private void BindZy()
		{						
			// Majors are limited to the selected college, so this must run after drpyx is bound or
			// changed.
			drpzy.DataSource=new Comm().GetList("select zydm,zymc from zs_bs_zydm where  yxsh='"+drpyx.SelectedValue+"' order by zydm").Tables[0].DefaultView;
			drpzy.DataTextField="zymc";
			drpzy.DataValueField="zydm";
			drpzy.DataBind();
			drpzy.Items.Insert(0,new ListItem("--请选择--",""));
		}
        private void BindData()
        {
            string strSql = "select a.ksbh,a.xm,ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),case when xbm='1' then '男' else '女' end xb,";
            strSql += "a.bkyxsmc,a.bkzymc,lxdh,yzbm,txdz,yddh";
            // Restricts rows to the term flagged currentxq='1' in zs_bszsbmsz: rows must have its
            // rxjj and an sqrq inside its wbksrq–wbjzrq window.
            strSql += " from zs_bbk a where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
            if (drpyx.SelectedValue != "")
                strSql = strSql + " and a.bkyxsm='" + drpyx.SelectedValue + "'";
            if (drpzy.SelectedValue != "")
                strSql = strSql + " and a.bkzydm='" + drpzy.SelectedValue + "'";

            if (drpksfs.SelectedValue != "")
                strSql = strSql + " and a.ksfsm='" + drpksfs.SelectedValue + "'";

            // Category "1" keeps rows with fsbj='1', and any other non-empty value keeps rows with
            // lqbj='1'. Through isnull, a null flag counts as not set.
            if (drplb.SelectedValue != "")
                if (drplb.SelectedValue == "1")
                    strSql += " and isnull(a.fsbj,'')='1'";
                else
                    strSql += " and isnull(a.lqbj,'')='1'";


            // When both bounds are given, they must parse as long and the start may not exceed the
            // end. Otherwise a message is shown and BindData returns before the session or the
            // grid changes. A single bound is not parsed.
            if (txtksdm.Text != "" && txtjsdm.Text != "")
            {
                try
                {
                    if (long.Parse(txtksdm.Text) > long.Parse(txtjsdm.Text))
                    {
                        PageCtrl.ShowMessage(this, "开始编号不能大于结束编号！");
                        return;
                    }
                }
                catch
                {
                    PageCtrl.ShowMessage(this, "请输入正确的考生编号!");
                    return;
                }
            }


            if (txtksdm.Text != "")
                strSql = strSql + " and a.ksbh>='" + txtksdm.Text.Replace("'", "''") + "'";

            if (txtjsdm.Text != "")
                strSql = strSql + " and a.ksbh<='" + txtjsdm.Text.Replace("'", "''") + "'";

            strSql += "   order by a.ksbh ";

            // The query is saved before it runs, so the print page uses exactly the filters shown
            // here.
            Session["dykstxdz_bs"] = strSql;
            DataSet ds = new Comm().GetList(strSql);

            // Grid and pager share a page size of 15, so their page counts agree: 40 records give
            // 3 pages.
            this.dgData.PageSize =15;
            this.pager.PageSize = 15;
            this.pager.RecordCount = ds.Tables[0].Rows.Count;
            // The session holds a 1-based page that defaults to 1. A stored 3 shows pager page 3
            // and grid index 2.
            this.pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pagekstxdz_bs"], "1").ToString());
            this.pager.CustomInfoText = "记录总数：<font color='blue'><b>" + this.pager.RecordCount.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 总页数：<font color='blue'><b>" + this.pager.PageCount.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 当前页：<font color='red'><b>" + this.pager.CurrentPageIndex.ToString() + "</b></font>";
            this.pager.CustomInfoText += " 每页：<font color='blue'><b>" + this.pager.PageSize.ToString() + "</b></font>条记录";
            // The stored sort expression, such as "ksbh desc", is applied through the DataView
            // before binding.
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortdykstxdz_bs"], "").ToString();
            this.dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pagekstxdz_bs"], "1").ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView;
            try
            {
                dgData.DataBind();
            }
            catch
            {  //放置绑定完数据后产生错误。如删除记录后，不能回到原来的页
                // Falls back to the last page, for example index 1 when the filtered data now
                // fills 2 pages. The session value and the pager index are left as they were.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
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
			this.drpyx.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
			this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager items have ItemIndex -1, so only data rows get the hover
			// colours.
			if (e.Item.ItemIndex >= 0)
			{
				e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
				e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
			}
		}

		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid reports a 0-based index, which is stored 1-based to match the pager.
			Session["Pagekstxdz_bs"] = e.NewPageIndex + 1; 
			BindData();	
		}

		private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{			
			BindData();
		}

		private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
		{
			Session["Pagekstxdz_bs"]=e.NewPageIndex; 
			BindData();		
		}

		private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
		{
            for (int ii = 0; ii < dgData.Columns.Count; ii++)
            {
                // Strips any arrow image from every header so that only the clicked column shows
                // one.
                dgData.Columns[ii].HeaderText = dgData.Columns[ii].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            }
            // Clicking the same column twice toggles the order. "ksbh" becomes "ksbh desc" with a
            // down arrow. A third click no longer matches, so the sort returns to "ksbh" ascending
            // with an up arrow.
            if (Tools.IsNull(Session["Sortdykstxdz_bs"], "").ToString() == e.SortExpression)
            {
                Session["Sortdykstxdz_bs"] = Session["Sortdykstxdz_bs"] + " desc";
                for (int ii = 0; ii < dgData.Columns.Count; ii++)
                {
                    if (dgData.Columns[ii].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[ii].HeaderText = dgData.Columns[ii].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            else
            {
                Session["Sortdykstxdz_bs"] = e.SortExpression;
                for (int ii = 0; ii < dgData.Columns.Count; ii++)
                {
                    if (dgData.Columns[ii].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[ii].HeaderText = dgData.Columns[ii].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            BindData();
				
		}


		private void linkPrint_Click(object sender, System.EventArgs e)
		{
			// Rebinds first so that Session["dykstxdz_bs"] holds the current filters before the
			// print window opens and reads it.
			BindData();
			this.Page.RegisterStartupScript("1","<script language=javascript>"+"window.open('dykstxdz_bs_print.aspx')"+"</script>");
		}

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Majors are reloaded for the new college before BindData reads drpzy, so a major from
			// the old college never filters the list.
			BindZy();
			BindData();
		}
	}
}
