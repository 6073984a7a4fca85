/*
 * Shows a filtered, paged and sortable grid of rows from zs_sbm and prepares the same query for
 * the print page. Page_Load fills the cascading year, department, major and exam-type lists once,
 * then BindData builds the SQL from the current filters, runs it through Comm.GetList and binds
 * one page of the result. Session carries state between requests: Pagedytkstdbq holds the 1-based
 * page, Sortdytkstdbq the DataView sort and ksbq the last built SQL. linkPrint_Click refreshes
 * ksbq and opens dytkstdbq_print.aspx, which reads that SQL.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Admissions3
{
	public class ExamAdmissionList : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected string sUploadPath;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected System.Web.UI.WebControls.DropDownList drpExamType;
        protected System.Web.UI.WebControls.TextBox txtExamNo;
        protected System.Web.UI.WebControls.TextBox txtStartNo;
        protected System.Web.UI.WebControls.TextBox txtEndNo;
        protected System.Web.UI.WebControls.LinkButton linkPrint;
        protected System.Web.UI.WebControls.DropDownList drpMajor;
        protected System.Web.UI.WebControls.DropDownList drpDepartment;
        protected System.Web.UI.WebControls.DropDownList drpYear;
        protected System.Web.UI.WebControls.CheckBox chkIncludeOtherUnits;
        protected string sFileName;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Lists and grid are filled only on the first request; on postbacks the event handlers
			// rebind whatever depends on a changed filter.
			if (!Page.IsPostBack)
			{
                Binddrop();
                BindData();
			}
		}

        private void Binddrop()
        {
            // Order matters: BindYx reads drpYear.SelectedValue and BindZy reads
            // drpDepartment.SelectedValue, so each list must be bound before the one that depends
            // on it.
            BindNd();
            BindYx();
            BindZy();
            drpExamType.DataSource = new Comm().GetList("select ksfsm,ksfs from dm_ksfs");
            drpExamType.DataTextField = "ksfs";
            drpExamType.DataValueField = "ksfsm";
            drpExamType.DataBind();
            // The empty-valued item goes in after DataBind so it stays first and is selected by
            // default; BindData adds no ksfsm condition while it is selected.
            drpExamType.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        private void BindNd()
        {
            // UNION drops duplicate years across both tables, and the descending order makes the
            // newest year the first item and so the default selection.
            drpYear.DataSource = new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            drpYear.DataTextField = "nd";
            drpYear.DataValueField = "nd";
            drpYear.DataBind();
        }

        private void BindYx()
        {
            // A non-empty Zsgl_LoginUserYx limits the list to departments matching that value
            // through LIKE, and no empty item is added, so such a user cannot search across all
            // departments.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                drpDepartment.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString() + "' and nd='" + drpYear.SelectedValue.Replace("'", "''") + "' order by yxsh").Tables[0].DefaultView;
                drpDepartment.DataTextField = "yxmc";
                drpDepartment.DataValueField = "yxsh";
                drpDepartment.DataBind();
            }
            else
            {
                drpDepartment.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='" + drpYear.SelectedValue.Replace("'", "''") + "' order by yxsh").Tables[0].DefaultView;
                drpDepartment.DataTextField = "yxmc";
                drpDepartment.DataValueField = "yxsh";
                drpDepartment.DataBind();
            }
            // Only users with no department restriction get the empty item that leaves BindData's
            // department filter off.
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                drpDepartment.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        private void BindZy()
        {
            // When the department selection is the empty item, the query runs with yxsh='' and the
            // list is built from whatever rows match that, plus its own empty item.
            drpMajor.DataSource = new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='" + drpYear.SelectedValue.Replace("'", "''") + "' and yxsh='" + drpDepartment.SelectedValue.Replace("'", "''") + "' order by zydm").Tables[0].DefaultView;
            drpMajor.DataTextField = "zymc";
            drpMajor.DataValueField = "zydm";
            drpMajor.DataBind();
            drpMajor.Items.Insert(0, new ListItem("--请选择--", ""));
        }

        /// <summary>
        /// Appends one AND clause for each non-empty filter, always leaves out ksfsm '22' and sorts
        /// by ksbh, then stores the SQL in Session["ksbq"] and binds the page and sort kept in
        /// session.
        /// </summary>
        private void BindData()
        {
            string sqltext = "select a.ksbh,a.bmh,a.xm,ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),a.bmddm,";
            sqltext = sqltext + "case when xbm='1' then '男' else '女' end xb,yxmc=(select xsmc from py_xs where xsbh=a.yxsm),zymc=(select mc from py_zy where zydm=a.bkzydm),bmd=(select bmdmc from zs_dm_bmd where bmddm=a.bmddm)";
            sqltext = sqltext + "  from zs_sbm a where 1=1  ";
            if (drpDepartment.SelectedValue != "")
                sqltext = sqltext + " and a.yxsm='" + drpDepartment.SelectedValue.Replace("'", "''") + "'";
            if (drpMajor.SelectedValue != "")
                sqltext = sqltext + " and a.bkzydm='" + drpMajor.SelectedValue.Replace("'", "''") + "'";
            if (drpExamType.SelectedValue != "")
                sqltext = sqltext + " and a.ksfsm='" + drpExamType.SelectedValue.Replace("'", "''") + "'";
            if (txtExamNo.Text != "")
                sqltext = sqltext + " and a.ksbh='" + txtExamNo.Text.Replace("'", "''") + "'";
            long startNo, endNo;
            // The range is rejected only when both values parse as long and start > end, e.g. 100
            // and 99; the method then returns before Session["ksbq"] or the grid is updated, so
            // both keep their previous content.
            if (txtStartNo.Text != "" && txtEndNo.Text != "" && long.TryParse(txtStartNo.Text, out startNo) && long.TryParse(txtEndNo.Text, out endNo) && startNo > endNo)
            {
                PageCtrl.ShowMessage(this, "开始编号不能大于结束编号！"); 
                return;
            }
            // The bounds are compared as quoted strings, so values that do not parse as numbers
            // still reach the query and are compared as text.
            if (txtStartNo.Text != "")
                sqltext = sqltext + " and a.ksbh>='" + txtStartNo.Text.Replace("'", "''") + "'";
            if (txtEndNo.Text != "")
                sqltext = sqltext + " and a.ksbh<='" + txtEndNo.Text.Replace("'", "''") + "'";
            if (drpYear.SelectedValue != "")
                sqltext = sqltext + " and a.nd='" + drpYear.SelectedValue.Replace("'", "''") + "'";
            // With the box unchecked, rows whose bydwm equals the dwdm read from zs_dwxx are
            // excluded; the subquery is compared with <> as a single value.
            if (!chkIncludeOtherUnits.Checked)
                sqltext = sqltext + " and a.bydwm<>(select dwdm from zs_dwxx)";
            sqltext = sqltext + " and a.ksfsm<>'22' order by a.ksbh ";
            // Stored before the query runs, so the print page always receives the SQL for the
            // filters in effect at the last successful BindData.
            Session["ksbq"] = sqltext;
            DataSet ds = new Comm().GetList(sqltext);
            dgData.PageSize = 15;
            pager.PageSize = 15;
            pager.RecordCount = ds.Tables[0].Rows.Count;
            // The session page is 1-based for AspNetPager and lowered by one for the 0-based
            // DataGrid: a stored 3 shows pager page 3 and grid index 2; when the key is absent,
            // page 1 is used.
            pager.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagedytkstdbq"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";
            // Sorting is applied in memory to the DefaultView of the whole result, so paging
            // follows the sorted order; an empty string means the rows keep the ORDER BY a.ksbh
            // order.
            ds.Tables[0].DefaultView.Sort = Admissions5.SystemFramework.Tools.IsNull(Session["Sortdytkstdbq"], "").ToString();
            dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagedytkstdbq"], "1").ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // If the stored page is past the end, for example after a narrower search leaves
                // fewer rows, DataBind throws; the grid then binds to its last page instead, while
                // the session still holds the old page number.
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
            this.drpYear.SelectedIndexChanged += new System.EventHandler(this.drpYear_SelectedIndexChanged);
            this.drpDepartment.SelectedIndexChanged += new System.EventHandler(this.drpDepartment_SelectedIndexChanged);
            this.txtExamNo.TextChanged += new System.EventHandler(this.txtExamNo_TextChanged);
            this.btnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.btnSearch_Click);
            this.linkPrint.Click += new System.EventHandler(this.linkPrint_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void dgData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
        }

        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colour change.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            // The onclick handler returns the confirm result, so choosing Cancel stops the
            // postback that the LinkButton1 click would send.
            LinkButton bt = (LinkButton)e.Item.FindControl("LinkButton1");
            if (bt != null)
                bt.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
        }

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // DataGrid page indexes are 0-based, so one is added to store the 1-based value that
            // BindData expects.
            Session["Pagedytkstdbq"] = e.NewPageIndex + 1;
            BindData();
        }

        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void pager_PageChanged(object src, PageChangedEventArgs e)
        {
            // AspNetPager already reports a 1-based page, so it is stored as it is.
            Session["Pagedytkstdbq"] = e.NewPageIndex;
            BindData();
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Arrow images are removed from every header first so that only the clicked column
            // shows one afterwards.
            for (int i = 0; i < dgData.Columns.Count; i++)
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            // Clicking the same column twice toggles the direction: "xm" becomes "xm desc", and
            // the next click compares "xm desc" with "xm", finds no match and resets it to "xm"
            // ascending.
            if (Tools.IsNull(Session["Sortdytkstdbq"], "").ToString() == e.SortExpression)
            {
                Session["Sortdytkstdbq"] = Session["Sortdytkstdbq"] + " desc";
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
                Session["Sortdytkstdbq"] = e.SortExpression;
                for (int i = 0; i < dgData.Columns.Count; i++)
                {
                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            BindData();
        }

        private void txtExamNo_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void linkPrint_Click(object sender, System.EventArgs e)
        {
            // BindData runs first so Session["ksbq"] reflects the current filters before the print
            // window reads it.
            BindData();
            if(chkIncludeOtherUnits.Checked)
                Session["sfdybkdbq"] ="1";
            else
                Session["sfdybkdbq"] = "0";
            // The startup script opens the print page only after this response reaches the
            // browser, so the session values set above are already in place when that page loads.
            this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('dytkstdbq_print.aspx')</script>");
        }

        private void drpYear_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A new year changes the valid departments and majors, so both lists are rebuilt in
            // dependency order before the grid is refreshed.
            BindYx();
            BindZy();
            BindData();
        }

        private void drpDepartment_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindZy();
            BindData();
        }
        
	}
}
