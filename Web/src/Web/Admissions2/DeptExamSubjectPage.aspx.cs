/*
 * Shows, for a chosen year and department, the exam subjects whose codes are flagged tjbj='1' in
 * zsml_ss_kmdzb, in a paged, sortable grid with print and DBF export. On first load the year list
 * is bound, then the department list for that year, then the grid, and last a check that warns
 * department users who have nothing submitted. BuildSQL turns the two dropdown values into one
 * query, which the grid, the export and a session copy all use. The current page number and sort
 * expression live in Session, so the paging and sorting handlers change them and then call
 * BindData, which reads them back to rebuild the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;

using Admissions5.SystemFramework;

namespace Web.Admissions2
{
	public class DeptExamSubjectPage : System.Web.UI.Page
	{

        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
        protected System.Web.UI.WebControls.DropDownList DeptDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
        protected System.Web.UI.WebControls.TextBox WrittenTotalScoreBox;
        protected System.Web.UI.WebControls.TextBox WrittenStudentCountBox;
        protected System.Web.UI.WebControls.TextBox OralTotalScoreBox;
        protected System.Web.UI.WebControls.TextBox InterviewStudentCountBox;
        protected System.Web.UI.WebControls.TextBox EnrollMethodBox;
        protected System.Web.UI.WebControls.TextBox ExamTotalScoreBox;
        protected System.Web.UI.WebControls.TextBox ExamStudentCountBox;
        protected System.Web.UI.WebControls.TextBox ExamScoreBox;
        protected System.Web.UI.WebControls.TextBox ExamCountBox;
        protected System.Web.UI.WebControls.TextBox TotalStudentCountBox;
        protected System.Web.UI.WebControls.TextBox RemarkDetailBox;
        protected System.Web.UI.WebControls.TextBox TotalCountBox;
        protected System.Web.UI.WebControls.TextBox RemarkBox;
        protected System.Web.UI.WebControls.Button btnGx;
        protected System.Web.UI.WebControls.TextBox TotalScoreBox;
        protected Wuqi.Webdiyer.AspNetPager pager1;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        /// <summary>
        /// Only this pager is bound in code; its page number is shared with dgData through
        /// Session["Pageyxkmqk_ss"].
        /// </summary>
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.WebControls.DropDownList YearDropDown;
		protected System.Web.UI.WebControls.CheckBox ShowDetailsCheckBox;
        protected System.Web.UI.WebControls.LinkButton cmdPint;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;

        private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on the first request keeps the user's dropdown choices across
			// postbacks. The order matters: BuildSQL and Gnkfsz read the dropdowns, so BindDrop
			// must run before BindData and Gnkfsz.
			if(!Page.IsPostBack)
			{
                BindDrop();
                BindData();
                Gnkfsz();
			}
		}

        private void BindDrop()
        {
            //年度
            BindNd();
            //院系
            BindYx();
        }

        private void BindNd()
        {
            // The union merges years from both tables and drops duplicates, and the ordering puts
            // the newest year first, so it becomes the default selection.
            YearDropDown.DataSource = new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            YearDropDown.DataTextField = "nd";
            YearDropDown.DataValueField = "nd";
            YearDropDown.DataBind();
        }

        private void BindYx()
        {
            // A non-empty Session["Zsgl_LoginUserYx"] limits the list to departments matching that
            // value through LIKE. Otherwise every department of the selected year is listed.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                DeptDropDown.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString().Replace("'", "''") + "' and nd='" + YearDropDown.SelectedValue.Replace("'", "''") + "' order by yxsh").Tables[0].DefaultView;
                DeptDropDown.DataTextField = "yxmc";
                DeptDropDown.DataValueField = "yxsh";
                DeptDropDown.DataBind();
            }
            else
            {
                DeptDropDown.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='" + YearDropDown.SelectedValue.Replace("'", "''") + "' order by yxsh").Tables[0].DefaultView;

                DeptDropDown.DataTextField = "yxmc";
                DeptDropDown.DataValueField = "yxsh";
                DeptDropDown.DataBind();

            }

            // The blank-valued prompt item is added only for users without a department. Selecting
            // it leaves DeptDropDown.SelectedValue empty, so BuildSQL adds no department filter
            // and shows all departments.
            if (Session["Zsgl_LoginUserYx"].ToString() == "") DeptDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        private void Gnkfsz()
        {
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                // Counts the selected department's rows flagged tjbj='1'. A count of 0 means no
                // submitted subject data, and the user is told to submit it. Users without a
                // department skip this check.
                int CountTJ = int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select count(zyyjfxid) from zsml_ss_kmdzb where yxsh='" + DeptDropDown.SelectedValue.Replace("'", "''") + "' and tjbj='1'").ToString());
                if (CountTJ == 0) PageCtrl.ShowMessage(this, "请提交院系的科目采集信息!");
            }
        }


		private void BindData()
		{

            System.Data.DataSet ds;
            ds = new Admissions5.Component.Comm().GetList(BuildSQL());
            // Keeps the current query text under "kmqd_ss_sql" so it matches what the grid shows.
            Session["kmqd_ss_sql"] = BuildSQL();

            dgData.PageSize = 15;
            pager.PageSize = 15;
            pager.RecordCount = ds.Tables[0].Rows.Count;

            // The stored page number is 1-based, and "1" is used when nothing is stored yet. The
            // pager reads it as stored, and dgData gets it minus one below.
            pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pageyxkmqk_ss"], "1").ToString());

            // Page count follows from RecordCount and PageSize, e.g. 32 rows at 15 per page gives
            // 3 pages.
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";

            // Sorting happens on the DataView, not in SQL, so it overrides the query's own ORDER
            // BY. An empty sort string leaves the query order.
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortyxkmqk_ss"], "").ToString();
            dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pageyxkmqk_ss"], "1").ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView; ;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // If the stored page is past the end, binding throws. This happens, for example,
                // when page 5 was stored but the new filter returns 20 rows (2 pages). The grid
                // then falls back to its last page and binds again.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
		}

        /// <summary>
        ///科目汇总表
        /// </summary>
        private string BuildSQL()
        {
            string sql = " ";
            // The first branch takes subjects from zs_ss_kskm with their own dydm and tags them px
            // '1'. The mtyx column is resolved to a department name for the year stored in
            // zs_dwxx.
            sql += "select b.yxmc,a.kmdm,a.kmmc,mtyx=(select yxmc from zs_ss_yxsh where yxsh=a.mtyx and nd=(select zsnd from zs_dwxx)),d.dydm,'1' px from zs_ss_yxcskm a,zs_ss_yxsh b,zs_ss_yxsh c,zs_ss_kskm d";
            sql += " where a.nd=b.nd and a.yxsh=b.yxsh and a.nd=c.nd and a.yxsh=c.yxsh  and a.nd=d.nd and a.kmdm=d.kskmdm";
            sql += " and a.nd='" + YearDropDown.SelectedValue.Replace("'", "''") + "'";
            if (DeptDropDown.SelectedValue != "") sql = sql + " and a.yxsh='" + DeptDropDown.SelectedValue.Replace("'", "''") + "'";
            //提交的学院
            sql += " and  d.kskmdm in(select kskmdm from zsml_ss_kmdzb where tjbj='1')";
            sql += " union ";
            // The second branch takes zs_ss_fskm subjects with a fixed dydm of '5' and tags them
            // px '2'. The final ORDER BY px,dydm,kmdm therefore lists every first-branch row
            // before the second-branch rows.
            sql += "select b.yxmc,a.fskmdm kmdm,a.fskmmc kmmc,mtyx=(select yxmc from zs_ss_yxsh where yxsh=a.mtyx and nd=(select zsnd from zs_dwxx)),'5' as dydm,'2' px from zs_ss_fskm a,zs_ss_yxsh b,zs_ss_yxsh c ";
            sql += "where a.nd=b.nd and a.yxsh=b.yxsh and a.nd=c.nd and a.yxsh=c.yxsh";
            sql += " and a.nd='" + YearDropDown.SelectedValue.Replace("'", "''") + "'";
            if (DeptDropDown.SelectedValue != "") sql = sql + " and a.yxsh='" + DeptDropDown.SelectedValue.Replace("'", "''") + "'";
            //提交的学院
            sql += " and  a.fskmdm in(select kskmdm from zsml_ss_kmdzb where tjbj='1')";
            sql += " order by px,dydm,kmdm";
            return sql;
        }

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header and footer items have ItemIndex -1, so only data rows get the hover
            // highlight.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Load and control handlers are
			// attached before the page raises those events.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
            this.DeptDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // DataGrid page indexes are zero-based, so one is added to keep the stored value
            // 1-based as BindData expects.
            Session["Pageyxkmqk_ss"] = e.NewPageIndex + 1;
            this.BindData();
        }


        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            // Sends the browser back to this page's path with no query string. The new request is
            // not a postback, so the dropdowns are bound again, while the page and sort kept in
            // Session still apply.
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }

        private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.BindData();
        }

        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.BindData();
        }

        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.BindData();
        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's page index is stored as is, unlike the grid handler, which adds one.
            Session["Pageyxkmqk_ss"] = e.NewPageIndex;
            this.BindData();
        }

        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            for (int i = 0; i < dgData.Columns.Count; i++)
            {
                // Arrow images are first removed from every header, so only the column just
                // clicked ends up with an indicator.
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            }
            // Clicking the same column twice toggles the order. For example, "kmdm" becomes "kmdm
            // desc". A third click no longer equals "kmdm desc", so it goes to the else branch and
            // resets to ascending "kmdm".
            if (Tools.IsNull(Session["Sortyxkmqk_ss"], "").ToString() == e.SortExpression)
            {
                Session["Sortyxkmqk_ss"] = Session["Sortyxkmqk_ss"] + " desc";
                for (int i = 0; i < dgData.Columns.Count; i++)
                {
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            else
            {
                Session["Sortyxkmqk_ss"] = e.SortExpression;
                for (int i = 0; i < dgData.Columns.Count; i++)
                {
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            this.BindData();
        }

		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Rebinds only the department list for the new year. The grid keeps its last results
            // until another handler calls BindData.
            this.BindYx();
		}

        private void rdo3_CheckedChanged(object sender, System.EventArgs e)
        {
            this.BindData();
        }

        private void rdo4_CheckedChanged(object sender, System.EventArgs e)
        {
            this.BindData();
        }

        private void cmdPint_Click(object sender, System.EventArgs e)
        {
            // BindData runs first so the session query reflects the current selections before the
            // print window opens.
            this.BindData();
            // The print title is the year plus the selected department's name, or an
            // all-departments title when no department is chosen.
            if (DeptDropDown.SelectedValue != "") Session["kmqd_zsnd"] = YearDropDown.SelectedValue + "年" + DeptDropDown.SelectedItem.Text.Trim() + "使用自命题科目清单";
            else Session["kmqd_zsnd"] = YearDropDown.SelectedValue + "年各院系使用自命题科目清单";
            RegisterStartupScript("1", "<script language=javascript>window.open('dyyxkskmqk_ss_print.aspx')</script>");

        }

        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            string DbName = "bskskmqd";
            // Rows are written as a DBF table named bskskmqd in the ../dbf/ folder mapped on the
            // server.
            SystemFramework.DbFileMapDataSet dbfDs = new SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/"), DbName, SystemFramework.DbFileMapDataSet.TableType.is_Memo);
            System.Data.DataSet ds;
            // The export runs the query again, so it holds all matching rows in SQL order, without
            // the grid's paging or sort.
            ds = new Admissions5.Component.Comm().GetList(BuildSQL());

            string filename = "";
            // Only a successful conversion opens the file link in a new window. Otherwise the user
            // sees an export-failed message.
            if (dbfDs.Convert(ds))
            {
                filename = "../dbf/" + DbName + ".dbf";
                Response.Write("<script language=javascript>window.open('" + filename + "')</script>");
            }
            else
            {
                PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
            }			
        }
	}
}
