/*
 * Shows and saves one lqgzdm per yxsh row in zs_ss_xylqgzb for the year chosen in yearDropDown,
 * plus the lqsm text for the row whose code is "03". On first load the page fills collegeDropDown
 * according to Session["Zsgl_LoginUserYx"] and fills yearDropDown. binddata then builds the grid
 * and gives each row a DropDownList of codes from zs_ss_dm_lqgz, and Gnkfsz sets what may be
 * edited. An empty session value leaves the page browse-only, and the zs_ss_zykfsz row for the
 * selected yxsh can send the browser back or lock editing. Saving calls proc_zs_ss_lqgzsz per row
 * and then sets czzt to '0' for that yxsh, so the next Gnkfsz call locks the controls. Sort and
 * page choices live in session keys Sort_ss_lqgzsz and Page_ss_lqgzsz, which binddata reads back
 * on every bind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Admissions
{
    /// <summary>
    /// 院系录取规则设置
    /// </summary>
    public class AdmissionRuleSettingsPage : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DropDownList yearDropDown;
        protected System.Web.UI.WebControls.ImageButton btnOk;
        protected System.Web.UI.WebControls.DropDownList collegeDropDown;
        protected System.Web.UI.WebControls.Label recordCountLabel;
        protected System.Web.UI.WebControls.LinkButton cmdsave;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected Wuqi.Webdiyer.AspNetPager pager;        
        protected System.Web.UI.WebControls.TextBox otherRuleTextBox;
        protected System.Web.UI.WebControls.Label lblTitle;

        /// <summary>
        /// Set to "0" at the start of every Page_Load and to "1" only by btnOk_Click just before it
        /// rebinds; binddata reads it while filling each row's list.
        /// </summary>
        string xgbj;

        /// <summary>
        /// Doubles each apostrophe so the value can sit inside a single-quoted SQL literal, e.g.
        /// O'Neil becomes O''Neil; null becomes "".
        /// </summary>
        static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        #region 页面加载
        private void Page_Load(object sender, System.EventArgs e)
        {
            // The page object is created anew for each request, so this field never carries a
            // value from an earlier postback.
            xgbj = "0";
            if (!this.Page.IsPostBack)
            {
                // The order matters: binddata reads SelectedValue of both lists, so they must be
                // bound first; after a fresh bind the first item of each list is the selected one.
                yxdata();
                nd_binddata();
                binddata();

                Comm comm = new Comm();
                DataTable dttemp = comm.GetList("select * from zs_ss_xylqgzb where nd='" + SqlText(yearDropDown.SelectedValue) + "' and yxsh='" + SqlText(collegeDropDown.SelectedValue) + "' and lqgzdm='03'").Tables[0];
                // With no code "03" row for this year and yxsh, the text box is cleared and
                // disabled.
                if (dttemp.Rows.Count > 0)
                {
                    otherRuleTextBox.Enabled = true;
                    otherRuleTextBox.Text = dttemp.Rows[0]["lqsm"].ToString();
                }
                else
                {
                    otherRuleTextBox.Text = "";
                    otherRuleTextBox.Enabled = false;
                }

                // Runs after binddata because it walks dgData.Items and the lqgzmc list in each
                // row.
                Gnkfsz();
            }
            
        }

        //权限功能控制
        void Gnkfsz()
        {
            // Every row overwrites lblTitle and otherRuleTextBox, so the result follows the last
            // row in dgData.Items; with no rows they keep their earlier state.
            foreach (DataGridItem dgitem in dgData.Items)
            {
                DropDownList drp = (DropDownList)dgitem.FindControl("lqgzmc");
                if (drp.SelectedValue == "03")
                {
                    lblTitle.Visible = true;
                    if (Session["Zsgl_LoginUserYx"].ToString() != "")
                        otherRuleTextBox.Enabled = true;
                    else
                        otherRuleTextBox.Enabled = false;
                    otherRuleTextBox.Visible = true;
                }
                else
                {
                    lblTitle.Visible = false;
                    otherRuleTextBox.Enabled = false;
                    otherRuleTextBox.Visible = false;
                }
            
            }
            
            //控制是否开放该功能
            DataTable dt_gn = new Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='S5yxlqpmgzsz' and yxsh='" + SqlText(collegeDropDown.SelectedValue) + "'").Tables[0];
            // The zs_ss_zykfsz checks apply only to users with a non-empty session value, and only
            // the first returned row is read. syzt "0" closes the page; otherwise czzt "0" locks
            // saving and every row; no row changes nothing.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                if (dt_gn.Rows.Count > 0)
                { 
                    if (dt_gn.Rows[0]["syzt"].ToString() == "0")
                    {
                        PageCtrl.ShowMessage1(this, "该功能已关闭,请与招生办联系！");
                        // Response.Write does not stop the request, so the page still renders; the
                        // written script then moves the browser back.
                        Response.Write("<script language=javascript>history.back();</script>");
                    }
                    else if (dt_gn.Rows[0]["czzt"].ToString() == "0")
                    {
                        cmdsave.Enabled = false;
                        
                        foreach (DataGridItem item in dgData.Items)
                        {
                            DropDownList drplqgz = (DropDownList)item.FindControl("lqgzmc"); 
                            TextBox tblqgz=(TextBox)item.FindControl("TBlqgzdm"); 
    
                            drplqgz.Enabled = false;
                            tblqgz.Enabled = false;
                            otherRuleTextBox.Enabled = false;
                }
                    }
                }
            }

            //权限：如果是不是院级管理员：只允许浏览，
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
            {
                // An empty session value makes the page read-only, whatever zs_ss_zykfsz holds.
                cmdsave.Enabled = false;
                otherRuleTextBox.Enabled = false;
                foreach (DataGridItem item in dgData.Items)
                {
                    DropDownList drplqgz = (DropDownList)item.FindControl("lqgzmc");
                    TextBox tblqgz = (TextBox)item.FindControl("TBlqgzdm");

                    drplqgz.Enabled = false;
                    tblqgz.Enabled = false;  
                }
                
            }
        }
    


        #region "绑定院系列表"
        private void yxdata()
        {
            string stryx;
            // stryx is the scalar result of looking up the session yxsh in zs_ss_yxsh for the zsnd
            // year from zs_dwxx; it is compared with the session value below.
            stryx = Tools.IsNull(new Comm().ExecuteScalar("select * from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh='" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "'"), "").ToString();

            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                // The two branches differ only in the order by clause; both match the session
                // value with like, so a plain value matches just itself.
                if (Session["Zsgl_LoginUserYx"].ToString() != stryx)
                {
                    collegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where  nd=(select zsnd from zs_dwxx) and yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' order by yxsh").Tables[0].DefaultView;
                    collegeDropDown.DataTextField = "yxmc";
                    collegeDropDown.DataValueField = "yxsh";
                    collegeDropDown.DataBind();
                }
                else
                {
                    collegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where   nd=(select zsnd from zs_dwxx) and yxsh  like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "'").Tables[0].DefaultView;
                    collegeDropDown.DataTextField = "yxmc";
                    collegeDropDown.DataValueField = "yxsh";
                    collegeDropDown.DataBind();
                }
                return;
            }
            else
            {
                // With an empty session value, every zs_ss_yxsh row is listed with no year filter.
                collegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh order by yxsh").Tables[0].DefaultView;
                collegeDropDown.DataTextField = "yxmc";
                collegeDropDown.DataValueField = "yxsh";
                collegeDropDown.DataBind();
            }
        }
        #endregion

        void SetDrpValue(DropDownList drp, string id)
        {
            // Matches on item Text rather than Value; the first match is selected and setting i to
            // Count ends the loop. With no match the selection is left as it was.
            for (int i = 0; i < drp.Items.Count; i++)
            {
                if (drp.Items[i].Text == id)
                {
                    drp.Items[i].Selected = true;
                    i = drp.Items.Count;
                }
            }

        }

        #region "绑定年度列表"
        private void nd_binddata()
        {
            // The union drops duplicate years, and descending order puts the newest year first, so
            // it is the one selected after the first bind.
            yearDropDown.DataSource = new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            yearDropDown.DataTextField = "nd";
            yearDropDown.DataValueField = "nd";
            yearDropDown.DataBind();
        }
        #endregion

        #region "绑定数据"
        void binddata()
        {
            DropDownList drpz;
            TextBox tbz;
            string drpvalue;
            // The first half gives rows that have a rule for the year and yxsh, with names from
            // py_xs and zs_ss_dm_lqgz. The second half adds zs_ss_yxsh rows for the year with no
            // rule at all, with empty lqgzdm and lqgzmc.
            string strSql = "select a.yxsh,b.xsmc,a.lqgzdm,c.lqgzmc  from zs_ss_xylqgzb a join py_xs b on a.yxsh=b.xsbh " + "  join zs_ss_dm_lqgz c on a.lqgzdm=c.lqgzdm where nd like '" + SqlText(yearDropDown.SelectedValue) + "' and a.yxsh like '" + SqlText(collegeDropDown.SelectedValue) + "'"
                     +" "
                     +" union "
                     +" "
                     +" select yxsh,yxmc,'' lqgzdm,'' lqgzmc from zs_ss_yxsh "
                     +" where nd='" + SqlText(yearDropDown.SelectedValue) + "' and yxsh not in "
                     +" (select yxsh from zs_ss_xylqgzb where nd='" + SqlText(yearDropDown.SelectedValue) + "') "
                     +" and yxsh like '" + SqlText(collegeDropDown.SelectedValue)+"'"
                     +" order by yxsh";
            
            
                        
            DataSet ds = new Comm().GetList(strSql);
           
            
            dgData.PageSize = 15;

            // An empty string leaves the view unsorted; the sort handler stores values such as
            // "lqgzmc" or "lqgzmc desc".
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sort_ss_lqgzsz"], "").ToString();
            // The session stores a 1-based page number, so a stored 3 gives index 2; with nothing
            // stored, the default "1" gives index 0.
            dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Page_ss_lqgzsz"],"1").ToString()) - 1;

            dgData.DataSource = ds.Tables[0].DefaultView;
            
            // DataGrid throws when CurrentPageIndex is past the last page, which can happen after
            // a rebind returns fewer rows. The catch retries on the last page PageCount reports,
            // without updating the session value.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }            
            

            // Items.Count counts the rows bound on this request, which is the current page when
            // paging is on, not the query total.
            recordCountLabel.Text = "列表记录总数：" + dgData.Items.Count.ToString();

            // The count covers every yxsh for the year, so one saved rule anywhere puts all rows
            // on this path. Each row's list is then preselected from its hidden TBlqgzdm text.
            if (int.Parse(new Comm().ExecuteScalar("select count(*) from zs_ss_xylqgzb where nd='" + SqlText(yearDropDown.SelectedValue) + "'")) > 0)
            {
                // Save starts disabled and is enabled only inside the row loop, so a year with
                // rules but no grid rows leaves it disabled.
                cmdsave.Enabled = false;
                dgData.Enabled = true;
                for (int i = 0; i < dgData.Items.Count; i++)
                {
                    string strsql;                   
                    drpz = (DropDownList)dgData.Items[i].FindControl("lqgzmc");
                    tbz = (TextBox)dgData.Items[i].FindControl("TBlqgzdm");
                    
                    // Both branches run the same steps, so xgbj does not change the result here.
                    if (xgbj == "0")
                    {
                        strsql = "select lqgzdm,lqgzmc from zs_ss_dm_lqgz order by lqgzdm";
                        drpz.DataSource = new Comm().GetList(strsql);
                        drpz.DataValueField = "lqgzdm";
                        drpz.DataTextField = "lqgzmc";
                        drpz.DataBind();
                        
                        drpvalue = tbz.Text;
                        SetDrpValue(drpz, drpvalue);
                        cmdsave.Enabled = true;
                        dgData.Enabled = true;

                        tbz.Visible = false;
                        drpz.Visible = true;
                        drpz.Enabled = true;
                    }
                    else
                    {
                        strsql = "select lqgzdm,lqgzmc from zs_ss_dm_lqgz order by lqgzdm";
                        drpz.DataSource = new Comm().GetList(strsql);
                        drpz.DataValueField = "lqgzdm";
                        drpz.DataTextField = "lqgzmc";
                        drpz.DataBind();
                        
                        drpvalue = tbz.Text;
                        SetDrpValue(drpz, drpvalue);
                        cmdsave.Enabled = true;
                        dgData.Enabled = true;
                        tbz.Visible = false;
                        drpz.Visible = true;
                        drpz.Enabled = true;
                        
                    }
                }
            }
            else
            {
                cmdsave.Enabled = true;
                dgData.Enabled = true;
                for (int i = 0; i < dgData.Items.Count; i++)
                {
                    
                        string strsql;
                        strsql = "select lqgzdm,lqgzmc from zs_ss_dm_lqgz order by lqgzdm";
                        DropDownList ldr = (DropDownList)dgData.Items[i].FindControl("lqgzmc");
                        ldr.DataSource = new Comm().GetList(strsql);
                        ldr.DataValueField = "lqgzdm";
                        ldr.DataTextField = "lqgzmc";
                        ldr.DataBind();    
                        // The blank item at index 0 stays selected until the user picks a rule;
                        // cmdsave_Click stops at the first row whose value is "".
                        ldr.Items.Insert(0, new ListItem("---选择录取规则---", ""));
                        ldr.Enabled = true;

                }
            }
            // Reloads lqsm here because year or college changes reach this method without passing
            // through Page_Load.
            DataTable dttemp = new Comm().GetList("select * from zs_ss_xylqgzb where nd='" + SqlText(yearDropDown.SelectedValue) + "' and yxsh='" + SqlText(collegeDropDown.SelectedValue) + "' and lqgzdm='03'").Tables[0];
            if (dttemp.Rows.Count > 0)
            {
                otherRuleTextBox.Enabled = true;
                otherRuleTextBox.Text = dttemp.Rows[0]["lqsm"].ToString();
            }
            else
            {
                otherRuleTextBox.Text = "";
                otherRuleTextBox.Enabled = false;
            }


            //权限：如果是不是院级管理员：只允许浏览，
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
            {
                // The steps above re-enable the save button and the row lists on every rebind.
                // Repeating the read-only lock here keeps users with an empty session value from
                // editing after a postback.
                cmdsave.Enabled = false;
                otherRuleTextBox.Enabled = false;
                foreach (DataGridItem item in dgData.Items)
                {
                    DropDownList drplqgz = (DropDownList)item.FindControl("lqgzmc");
                    TextBox tblqgz = (TextBox)item.FindControl("TBlqgzdm");

                    drplqgz.Enabled = false;
                    tblqgz.Enabled = false; 
                }
            
            }
            

        }
        #endregion

        #region "格式化数据表格"
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            //当鼠标停留时更改背景色
            if (e.Item.ItemIndex >= 0)
            {
                // Header, footer and pager items have ItemIndex -1, so only data rows get the
                // hover colours.
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            //添加保存提示
            Comm comm = new Comm();

            // This count query runs once for every item the grid creates. While the year has no
            // rules, saving first asks for confirmation.
            if (int.Parse(comm.ExecuteScalar("select count(*) from zs_ss_xylqgzb where nd='" + SqlText(yearDropDown.SelectedValue) + "'")) <= 0)
            {

                LinkButton singleLB = cmdsave;
                if (singleLB != null)
                    singleLB.Attributes.Add("onclick", "return confirm('保存后不能修改，确定保存吗?')");

            }

        }
        #endregion

        #region "列表翻页事件"

        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // Stores the 0-based index from the event as a 1-based page number, since binddata
            // subtracts 1 from the session value.
            Session["Page_ss_lqgzsz"] = e.NewPageIndex + 1;
            binddata();
        }
        /// <summary>
        /// Stores e.NewPageIndex unchanged; binddata subtracts 1, so the stored value is treated as
        /// a 1-based page number.
        /// </summary>
        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            Session["Page_ss_lqgzsz"] = e.NewPageIndex;
            binddata();
        }
        #endregion

        #region "列表排序事件"
        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Strips both arrow images from every header first, so that only the column just
            // clicked shows an arrow.
            for (int i = 0; i < this.dgData.Columns.Count; i++)
                this.dgData.Columns[i].HeaderText = this.dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");


            // A second click on the same column appends " desc", turning "lqgzmc" into "lqgzmc
            // desc". A third click no longer matches and goes back to ascending.
            if (Tools.IsNull(Session["Sort_ss_lqgzsz"], "").ToString() == e.SortExpression)
            {
                Session["Sort_ss_lqgzsz"] = Session["Sort_ss_lqgzsz"] + " desc";
                //增加箭头图标
                for (int i = 0; i < this.dgData.Columns.Count; i++)
                    if (this.dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        this.dgData.Columns[i].HeaderText = this.dgData.Columns[i].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
            }
            else
            {
                Session["Sort_ss_lqgzsz"] = e.SortExpression;
                //增加箭头图标
                for (int i = 0; i < this.dgData.Columns.Count; i++)
                    if (this.dgData.Columns[i].SortExpression == e.SortExpression)
                    {
                        this.dgData.Columns[i].HeaderText = this.dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
            }
            // binddata applies the new session value through DefaultView.Sort.
            binddata();
        }
        #endregion
        #endregion

        #region 
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent attaches Page_Load and the control handlers before base.OnInit
            // runs.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.yearDropDown.SelectedIndexChanged += new System.EventHandler(this.yearDropDown_SelectedIndexChanged);
            this.collegeDropDown.SelectedIndexChanged += new System.EventHandler(this.collegeDropDown_SelectedIndexChanged);
            this.btnOk.Click += new System.Web.UI.ImageClickEventHandler(this.btnOk_Click);
            this.cmdsave.Click += new System.EventHandler(this.cmdsave_Click); 
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void yearDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            // binddata reapplies the read-only lock and reloads lqsm for the new year.
            binddata();
           
        }
      

        private void btnOk_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {

            String strSql;

            // Copies every college's rule from the previous year, not only the selected college;
            // colleges that already have rules for the selected year are skipped.
            strSql = "insert into zs_ss_xylqgzb(nd,yxsh,lqgzdm) select '" + SqlText(yearDropDown.SelectedValue) + "',a.yxsh,c.lqgzdm  from zs_ss_xylqgzb a left join py_xs b on a.yxsh=b.xsbh ";
            // The database subtracts 1 from the quoted year, so for a selected nd of N the rows
            // copied are those with nd N-1.
            strSql = strSql + "left join zs_ss_dm_lqgz c on a.lqgzdm=c.lqgzdm where nd= '" + SqlText(yearDropDown.SelectedValue) + "'-1 ";
            strSql = strSql + " and not exists (select 1 from zs_ss_xylqgzb d where d.nd='" + SqlText(yearDropDown.SelectedValue) + "' and d.yxsh=a.yxsh) ";
            strSql = strSql + "  order by a.yxsh";
            new Comm().ExecuteSql(strSql);

            // Marks the rebind as following a copy; binddata reads this flag.
            xgbj = "1";
            binddata();
        }
      

        #region "保存数据"

        private void cmdsave_Click(object sender, EventArgs e)
        {
            // Enabled is the server-side value restored from view state, so a disabled button
            // saves nothing even if a click is posted.
            if (cmdsave.Enabled == true)
            {
                int i;
                DropDownList drpz;
                String strsql = "";
                for (i = 0; i < dgData.Items.Count; i++)
                {
                    drpz = (DropDownList)dgData.Items[i].FindControl("lqgzmc");
                    // Each row is saved as soon as it is checked, so rows before the first empty
                    // choice have already been written when this message stops the loop.
                    if (drpz.SelectedValue == "")
                    {
                        PageCtrl.ShowMessage(this, "请选择录取规则");
                        return;
                    }
                    // Passes the text of the row's second cell and the chosen code to the stored
                    // procedure.
                    strsql = "exec proc_zs_ss_lqgzsz '" + SqlText(dgData.Items[i].Cells[1].Text) + "','" + SqlText(drpz.SelectedValue) + "'";
                    
                    new Comm().GetList(strsql);
                }

                // The lqsm text is written only to the code "03" row of the selected year and
                // yxsh.
                if (otherRuleTextBox.Enabled == true)
                {
                    strsql = "update zs_ss_xylqgzb set lqsm='" + SqlText(otherRuleTextBox.Text) + "' where nd='" + SqlText(yearDropDown.SelectedValue) + "' and yxsh='" + SqlText(collegeDropDown.SelectedValue) + "' and lqgzdm='03'";
                    new Comm().GetList(strsql);
                }
                PageCtrl.ShowMessage(this, "保存成功！");

                //根据功能控制表控制该功能在保存后是否关闭操作
                new Comm().ExecuteSql("update zs_ss_zykfsz set czzt='0' where yxsh='" + SqlText(collegeDropDown.SelectedValue) + "' and lb='S5' and gndm='yxlqpmgzsz'");

                binddata();
            }

            // Runs even when the button was disabled, so the access rules are always reapplied
            // after a save attempt.
            Gnkfsz();
                           
        }
        #endregion   
        
        //选择院


        protected void collegeDropDown_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            binddata();
            // Same visibility rule as the loop in Gnkfsz, so the last row again decides; the
            // zs_ss_zykfsz checks are not applied here.
            foreach (DataGridItem dgitem in dgData.Items)
            {
                DropDownList drp = (DropDownList)dgitem.FindControl("lqgzmc");
                if (drp.SelectedValue == "03")
                {
                    lblTitle.Visible = true;
                    if (Session["Zsgl_LoginUserYx"].ToString() != "")
                        otherRuleTextBox.Enabled = true;
                    else
                        otherRuleTextBox.Enabled = false;
                    otherRuleTextBox.Visible = true;
                }
                else
                {
                    lblTitle.Visible = false;
                    otherRuleTextBox.Enabled = false;
                    otherRuleTextBox.Visible = false;
                }

            }
            

        }
       
        
        //录取规则切换事件
        public void lqgzmc_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            DropDownList drp = (DropDownList)sender;
            // Finds the row by walking up two parents, which assumes the list sits directly inside
            // its grid cell.
            TableCell tbl = (TableCell)drp.Parent;
            DataGridItem dt = (DataGridItem)tbl.Parent;
            DropDownList drpgz = (DropDownList)dt.FindControl("lqgzmc");
            if (drpgz.SelectedValue == "03")
            {
                lblTitle.Visible = true;
                otherRuleTextBox.Enabled = true;
                otherRuleTextBox.Visible = true;
            }
            else
            {
                lblTitle.Visible = false;
                otherRuleTextBox.Enabled = false;
                otherRuleTextBox.Visible = false;
            }
        }

    }
}
