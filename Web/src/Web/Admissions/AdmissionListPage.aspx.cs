/*
 * Shows a paged, sortable grid of admitted students, read by one large SQL query and narrowed by
 * year, college, major, admission type and exam-number filters. On first load the drop-downs are
 * filled in the order year, college, major, because each later list is queried with the earlier
 * list's selection; the grid is bound after that. Search, paging, sorting, college changes and
 * printing all end in BindData, which rebuilds the query from the current filter controls and
 * binds again. The page number and sort expression are kept in the session keys Pagedylqspb_ss and
 * Sortdylqspb_ss, so the grid, the pager and the sort handler share them across postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;


namespace Web.Admissions
{
	public class AdmissionListPage : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        /// <summary>
        /// Paging bar shown with the grid; BindData keeps its current page in step with dgData
        /// through the same session key.
        /// </summary>
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected string sUploadPath;
        protected System.Web.UI.WebControls.LinkButton linkPrint;
        protected System.Web.UI.WebControls.DropDownList YearDropDown;
        protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
        protected System.Web.UI.WebControls.DropDownList MajorDropDown;
        protected System.Web.UI.WebControls.DropDownList AdmissionTypeDropDown;
        protected System.Web.UI.WebControls.TextBox ExamNumberBox;
        protected System.Web.UI.WebControls.TextBox StartExamNumberBox;
        protected System.Web.UI.WebControls.TextBox EndExamNumberBox;
        protected System.Web.UI.WebControls.ImageButton btnSearch;
        protected string sFileName;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs only on the first request; on postbacks the controls keep their view state and
			// the event handlers rebind.
			if (!Page.IsPostBack)
			{							
				Binddrop();
                BindData();
			}
		}
        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        private void Binddrop()
        {
            // Order matters: BindYx reads the year selection and BindZy reads the college
            // selection, so each must be bound before the next.
            BindNd();
            BindYx();
            BindZy();
            AdmissionTypeDropDown.DataSource = new Comm().GetList("select lqlbm,lqlbmc from dm_lqlb order by lqlbm");
            AdmissionTypeDropDown.DataTextField = "lqlbmc";
            AdmissionTypeDropDown.DataValueField = "lqlbm";
            AdmissionTypeDropDown.DataBind();
            AdmissionTypeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        private void BindNd()
        {
            // Lists years from both tables, newest first; with no placeholder item, the newest
            // year is selected by default.
            YearDropDown.DataSource = new Comm().GetList("select distinct nd from zs_ss_lqb union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            YearDropDown.DataTextField = "nd";
            YearDropDown.DataValueField = "nd";
            YearDropDown.DataBind();
        }
        private void BindYx()
        {
            
            // Expects the login college in session; when it is set, the LIKE match limits the list
            // to that user's colleges.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                this.CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' and nd='" + SqlText(YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                this.CollegeDropDown.DataTextField = "yxmc";
                this.CollegeDropDown.DataValueField = "yxsh";
                this.CollegeDropDown.DataBind();
            }
            else
            {
                CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where nd='" + SqlText(YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                CollegeDropDown.DataTextField = "yxmc";
                CollegeDropDown.DataValueField = "yxsh";
                CollegeDropDown.DataBind();
            }
            // The blank "all colleges" choice is added only for users with no college of their
            // own, so restricted users always filter by a college.
            if (Session["Zsgl_LoginUserYx"].ToString() == "") CollegeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
           
        }
        private void BindZy()
        {
            
            // Majors depend on both the year and the college selection; an empty college yields
            // only the placeholder item.
            this.MajorDropDown.DataSource = new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsh='" + SqlText(CollegeDropDown.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
            this.MajorDropDown.DataTextField = "zymc";
            this.MajorDropDown.DataValueField = "zydm";
            this.MajorDropDown.DataBind();
            MajorDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        private void BindData()
        {
            // Each lookup column is a scalar subquery keyed on a code in zs_ss_lqb, and xh from
            // zs_ss_xjybk is the column the result is ordered by.
            string strsql = "select xh=(select xh from zs_ss_xjybk where nd=a.nd and ksbh=a.ksbh ), a.ksbh,";
			strsql += "a.bmh,";
			strsql += "a.xm,a.xmpy,";
            strsql += "mz=(select mz from dm_mz where mzm=a.mzm ),";
            strsql += "ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			strsql += "case when a.xbm='1' then '男' else '女' end xb,";
			strsql += "yxmc=(select top 1 xsmc from py_xs where xsbh=a.yxsm),";
			strsql += "zymc=(select  top 1 mc from py_zy where zydm=a.zydm),";
			strsql += "bydwmc=( select yxmc from dm_gdyxdw where yxdm=a.bydwm ),";
            strsql += "a.byny,csrq=convert(varchar,a.csrq,111),ksly=(select ksly from dm_ksly where kslym=a.kslym),";
            strsql += "bklb=(select bklb from dm_bklbm where bklbm=a.bklbm),";
			strsql += "a.byzymc,a.zzllmc,a.wgymc,a.ywk1mc,a.ywk2mc,";
			strsql += "xl=(select xl from dm_zhxl where xlm=a.xlm),a.byny,a.daszdw,a.daszdwyzbm,a.daszdwdz,a.txdz,a.yzbm,";
			strsql += "case xyjrm when '0' then '否' else '是' end xyjr,";
			strsql += "zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
			strsql += "a.zjhm,case hfm when '0' then '否' else '是' end hf,";
			strsql += "bkzy=(select top 1  mc from py_zy where zydm=a.yzy),ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),";
			strsql += "lqzy=(select top 1   mc from py_zy where zydm=a.zydm),";
			strsql += "a.lxdh,a.dzxx,a.dxwpdw,pylb=(select lqlbmc from dm_lqlb where lqlbm=a.lqlbm),";
			strsql += "zjlx=(select zjlx from dm_zjlxm where zjlxm=a.zjlx),";
			strsql += "a.hkszdxxdz,xw=(select xw from dm_zhxw where xwm=(select xwm from zs_sbm where nd=a.nd and ksbh=a.ksbh)),";
			strsql += "xwzsbh=(select xwzsbh from zs_sbm where ksbh=a.ksbh and nd=a.nd),";
			strsql += "xlzsbh=(select xlzsbh from zs_sbm where ksbh=a.ksbh and nd=a.nd),";
			strsql += "a.fszhcj,a.zhcj,a.jskm1,a.jscj1,a.jskm2,a.jscj2,a.ksfsm,";
            strsql += " xh=(select xh from zs_ss_xjybk where nd=a.nd and ksbh=a.ksbh),";
            strsql += " a.zzlr as zzllcj,a.wgy as wgycj,a.ywk1 as ywk1cj,a.ywk2 as ywk2cj,a.zf,";
            // Short exam number: for ksfsm '22', '1' plus the last four characters, otherwise the
            // last five; e.g. ksbh ending 0000987 gives 10987 or 00987.
            strsql += "case when a.ksfsm='22' then '1'+right(a.ksbh,4) else right(a.ksbh,5) end ksbh1,";
            strsql += "a.xxgzdw as xxgzdw1,";
            // The trimmed work unit is filled only for admission types 12 and 23 and is blank for
            // all others; the raw value is kept as xxgzdw1.
            strsql += "case when a.lqlbm='12' then ltrim(rtrim(a.xxgzdw)) ";
            strsql += "when a.lqlbm='23' then ltrim(rtrim(a.xxgzdw)) else '' end xxgzdw";
			strsql += "  from zs_ss_lqb a,";
            strsql += "v_zs_ss_cjk b";            
			strsql += " where 1=1";
            // Keeps only rows with lqbj '1'; a null blbj is treated as 0, so it passes.
            strsql += " and lqbj='1' and isnull(blbj,0)!='1' ";
            // Outer-join syntax: every row of a is kept even when b has no matching ksbh.
            strsql += " and a.ksbh*=b.ksbh";
			// Each filter is added only when its control is non-empty, so an empty selection means
			// no restriction on that column.
			if(this.CollegeDropDown.SelectedValue !="")strsql= strsql+" and a.yxsm='"+SqlText(this.CollegeDropDown.SelectedValue) +"'";
			if(this.MajorDropDown.SelectedValue !="")strsql = strsql+" and a.zydm='"+SqlText(this.MajorDropDown.SelectedValue) +"'";
            if (this.AdmissionTypeDropDown.SelectedValue != "") strsql = strsql + " and a.lqlbm='" + SqlText(this.AdmissionTypeDropDown.SelectedValue) + "'";
            if (ExamNumberBox.Text != "") strsql += " and a.ksbh='" + SqlText(ExamNumberBox.Text) + "'";
            // The range is checked only when both bounds are given; a start above the end, or text
            // that is not a 64-bit integer, shows a message and returns without binding.
            if (StartExamNumberBox.Text != "" && EndExamNumberBox.Text != "")
            {
                try
                {
                    if (Int64.Parse(StartExamNumberBox.Text) > Int64.Parse(EndExamNumberBox.Text))
                    {
                        PageCtrl.ShowMessage(this, "开始编号不能大于结束编号！");
                        return;
                    }
                }
                catch { PageCtrl.ShowMessage(this, "请输入正确的考生编号!"); return; }
            }
            // Compares the row's own xh against the bound; a row with no zs_ss_xjybk match gives a
            // null subquery and is dropped.
            if (StartExamNumberBox.Text != "") strsql += " and a.ksbh>=(select ksbh from zs_ss_xjybk where nd=a.nd and ksbh=a.ksbh and xh>='" + SqlText(StartExamNumberBox.Text) + "'  )";
            if (EndExamNumberBox.Text != "") strsql += " and a.ksbh<=(select ksbh from zs_ss_xjybk where nd=a.nd and ksbh=a.ksbh and xh<='" + SqlText(EndExamNumberBox.Text) + "' )";
			if(this.YearDropDown.SelectedValue !="")strsql= strsql+" and a.nd='"+SqlText(this.YearDropDown.SelectedValue) +"'";
            strsql += "  order by xh ";
            // The exact query text is kept in session under sprs and overwritten on every bind.
            Session["sprs"] = strsql;
            DataSet ds = new Comm().GetList(strsql);
            // Both sizes must match so that the pager's page count agrees with the grid's own
            // paging.
            dgData.PageSize = 10;
            pager.PageSize = 10;
            // The grid pages in memory over the full result, so the record count is the number of
            // rows the query returned.
            pager.RecordCount = ds.Tables[0].Rows.Count;
            // The session holds a one-based page, defaulting to 1; the grid index below subtracts
            // one, so page 3 becomes grid index 2.
            pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pagedylqspb_ss"], "1").ToString());
			pager.CustomInfoText = "记录总数：<font color='blue'><b>"+pager.RecordCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 总页数：<font color='blue'><b>"+pager.PageCount.ToString()+"</b></font>";
			pager.CustomInfoText += " 当前页：<font color='red'><b>"+pager.CurrentPageIndex.ToString()+"</b></font>";
			pager.CustomInfoText += " 每页：<font color='blue'><b>"+pager.PageSize.ToString()+"</b></font>条记录";
            // Applying the stored sort to the view before binding makes paging follow the chosen
            // order.
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortdylqspb_ss"], "").ToString();
            dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pagedylqspb_ss"], "1").ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView;

            // If binding throws, for instance because the stored page is past the end after a
            // narrower search (page 5 of 3), the grid falls back to its last page.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
        }
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that the handlers, including the one for
		/// Load, are attached before those events fire.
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
            this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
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
            DropDownList dropx1 = (DropDownList)e.Item.FindControl("droSSYX1");
            if (dropx1 != null)
            {
                dropx1.DataSource = new Comm().GetList("select xsbh,xsmc from py_xs");
                dropx1.DataTextField = "xsmc";
                dropx1.DataValueField = "xsbh";
                dropx1.DataBind();
            }
            dropx1 = (DropDownList)e.Item.FindControl("droSSYX");
            if (dropx1 != null)
            {
                dropx1.DataSource = new Comm().GetList("select xsbh,xsmc from py_xs");
                dropx1.DataTextField = "xsmc";
                dropx1.DataValueField = "xsbh";
                dropx1.DataBind();
            }
        }
        /// <summary>
        /// ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
        /// highlight.
        /// </summary>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }

            System.Web.UI.WebControls.LinkButton lbtn = (System.Web.UI.WebControls.LinkButton)e.Item.FindControl("LinkButton1");
            // Returning false from confirm cancels the delete postback.
            if (null != lbtn)
                lbtn.Attributes.Add("onclick", "return confirm('确定要删除该记录吗?')");
        }
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // The grid reports a zero-based index, and the session stores it one-based to match
            // the pager.
            Session["Pagedylqspb_ss"] = e.NewPageIndex + 1;
            BindData();
        }
        private void btnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }
        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // The pager's index is stored unchanged, since BindData reads the session value as
            // one-based.
            Session["Pagedylqspb_ss"] = e.NewPageIndex;
            BindData();
        }

        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {

            for (int i = 0; i < dgData.Columns.Count; i++)
            {
                // Strips the arrow images from every header first, so at most one column shows an
                // arrow afterwards.
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            }
            // A second click on the same column appends " desc". A third click compares "zf desc"
            // with "zf", finds no match and returns to ascending, so repeated clicks toggle the
            // order.
            if (Tools.IsNull(Session["Sortdylqspb_ss"], "").ToString() == e.SortExpression)
            {
                Session["Sortdylqspb_ss"] = Session["Sortdylqspb_ss"] + " desc";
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
                Session["Sortdylqspb_ss"] = e.SortExpression;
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

        private void linkPrint_Click(object sender, EventArgs e)
        {
            // Rebinds first so the session query under sprs matches the current filters before the
            // print window opens.
            BindData();
            Session["zsnd"] = YearDropDown.SelectedValue;
            Page.RegisterStartupScript("1", "<script language=javascript>window.open('dylqspb_ss_print.aspx')</script>");
        }

        private void drpnd_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindYx();
            BindZy();
        }
        private void drpyx_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new college invalidates the major list, so majors are rebound to the placeholder
            // before the grid reloads with the new college filter.
            BindZy();
            BindData();
        }
        
    }
}
