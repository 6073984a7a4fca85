/*
 * Lists applicants from zs_sbm for a chosen year, each joined to its zs_ss_lqb row, filtered by
 * exam type, college, lqbj flag and exam number, then pages and sorts them in a grid. The user
 * picks an lqlbm per row, and every visible row is written back in one transaction. Page_Load
 * fills the drop-downs before the grid, because BindYx and BindData both read
 * YearList.SelectedValue. Every filter change, the search button, and the paging and sorting
 * handlers all rebuild the whole query through BindData. The current page and sort expression sit
 * in the session keys Page_nlqsh_ss and Sort_nlqsh_ss, so they survive postbacks. The per-row
 * drop-downs are filled in dgData_ItemDataBound, and btnsh_Click reads their selections.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.SystemFramework;
using Admissions5.Component;
using Wuqi.Webdiyer;

namespace Web.Admissions
{
    public class AdmissionReviewPage2 : System.Web.UI.Page
    {
        #region HTML字段
        protected System.Web.UI.WebControls.DropDownList CollegeList;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.RadioButton rdoys;
        protected System.Web.UI.WebControls.ImageButton Ibselect;
        protected System.Web.UI.WebControls.RadioButton Rdows;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.DropDownList ExamTypeList;
        protected System.Web.UI.WebControls.Button ReviewButton;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.TextBox ExamNumberBox;
        protected System.Web.UI.WebControls.DropDownList YearList;
        /// <summary>
        /// Shows the record count and page links next to the grid. Its page index is one-based,
        /// while dgData's is zero-based; BindData converts between them through the shared session
        /// key.
        /// </summary>
        protected Wuqi.Webdiyer.AspNetPager pager;
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Returning false from the confirm dialog cancels the postback, so btnsh_Click
                // runs only after the user accepts.
                ReviewButton.Attributes.Add("onclick", "return confirm('确定审核吗?')");
                // Order matters: BindDrop must fill YearList (and through BindYx, CollegeList)
                // before BindData reads their selected values to build the query.
                BindDrop();
                BindData();
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; for example
        /// O'Neil becomes O''Neil. A null value becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void BindDrop()
        {
            #region 绑定高考方式======
            // The placeholder item has an empty value, and BindData treats an empty value as "no
            // exam-type filter".
            ExamTypeList.DataSource = new Comm().GetList("select * from dm_ksfs ");
            ExamTypeList.DataTextField = "ksfs";
            ExamTypeList.DataValueField = "ksfsm";
            ExamTypeList.DataBind();
            ExamTypeList.Items.Insert(0, new ListItem("--请选择", ""));
            #endregion

            #region 绑定年度
            // Years are distinct and newest first. The placeholder at index 0 is what is selected
            // until the user picks a year.
            YearList.DataSource = new Comm().GetList("select distinct nd from zs_ss_lqb order by nd desc ");
            YearList.DataTextField = "nd";
            YearList.DataValueField = "nd";
            YearList.DataBind();
            YearList.Items.Insert(0, new ListItem("--请选择", ""));
            #endregion

            // Called last because its college query depends on YearList.SelectedValue.
            BindYx();
        }

        #region 绑定院系======
        private void BindYx()
        {
            // Requires Session["Zsgl_LoginUserYx"] to be set, since ToString is called on it
            // directly. A non-empty value restricts the user to matching colleges; an empty value
            // shows all colleges for the year.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                // The session value is used as a LIKE pattern, so any wildcard characters in it
                // widen the match. No placeholder is added on this branch, so a restricted user
                // always has a real college selected whenever the list is non-empty.
                CollegeList.DataSource = new Comm().GetList("select * from zs_ss_yxsh  where  nd='" + SqlText(YearList.SelectedValue) + "'  and yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' order by yxsh").Tables[0].DefaultView;
                CollegeList.DataTextField = "yxmc";
                CollegeList.DataValueField = "yxsh";
                CollegeList.DataBind();
            }
            else
            {
                CollegeList.DataSource = new Comm().GetList("select * from zs_ss_yxsh  where  nd='" + SqlText(YearList.SelectedValue) + "'  order by yxsh").Tables[0].DefaultView;
                CollegeList.DataTextField = "yxmc";
                CollegeList.DataValueField = "yxsh";
                CollegeList.DataBind();
            }
            
            // Only unrestricted users get the empty "choose" item, which BindData reads as "all
            // colleges".
            if (Session["Zsgl_LoginUserYx"].ToString()=="") CollegeList.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        #endregion

        #region 填充数据
        private void BindData()
        {
            // Builds one row per zs_sbm applicant of the year, left-joined on ksbh and nd to
            // zs_ss_lqb. Correlated subqueries turn codes into display names. bkzy looks majors up
            // by the zsnd year from zs_dwxx, not by the page's selected year.
            string sql = "select a.nd,a.ksbh,a.xm,ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),a.ksfsm,xsmc=(select xsmc from py_xs where xsbh=b.yxsm) ";
            sql+=",bklb=(select bklb from dm_bklbm where bklbm=a.bklbm),a.bklbm";
            sql+=",bkzy=(select zymc from zs_ss_zydm where zydm=a.bkzydm and nd=(select zsnd from zs_dwxx) and yxsh=a.yxsm)";
            sql += " ,a.bkzydm,b.lqlbm1,lqlb=(select lqlbmc from dm_lqlb1 where lqlbm=b.lqlbm1),b.lqlbm,b.zydm ,a.zxjh from zs_sbm a";
            sql += " left join zs_ss_lqb b on a.ksbh=b.ksbh and a.nd=b.nd where a.nd='" + SqlText(YearList.SelectedValue) + "'  ";
            // Each filter is appended only when its control has a value. Conditions on b columns
            // remove applicants who have no zs_ss_lqb row, because the left join leaves b as null
            // for them.
            if (ExamTypeList.SelectedValue != "") sql += " and a.ksfsm='" + SqlText(ExamTypeList.SelectedValue) + "' ";
            // Rdows and rdoys select lqbj '2' and '1' respectively. If neither is checked, no lqbj
            // condition is added.
            if (Rdows.Checked) sql += " and b.lqbj='2'";
            if (rdoys.Checked) sql += " and b.lqbj='1'";
            if (CollegeList.SelectedValue != "") sql += " and b.yxsm='" + SqlText(CollegeList.SelectedValue) + "' ";
            if (ExamNumberBox.Text.Trim() != "") sql += " and a.ksbh='" + SqlText(ExamNumberBox.Text) + "' ";

            // Fixed SQL ordering. It is the order shown whenever the session sort expression is
            // empty.
            sql+= " order by a.ksfsm,a.yxsm,b.lqlbm1,a.ksbh";

            DataSet ds = new Comm().GetList(sql);


            #region 分页程序
            // Both sizes must match so that the pager's page count agrees with the grid's pages.
            dgData.PageSize = 100;
            pager.PageSize = 100;
            pager.RecordCount = ds.Tables[0].Rows.Count;
            // The session holds a one-based page number and defaults to 1 on first visit. The info
            // text below is built after RecordCount is set, so PageCount reflects this query; for
            // example, 250 rows gives 3 pages.
            pager.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Page_nlqsh_ss"], 1).ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize + "</b></font>条记录";
            // The sort is applied to the DataView rather than the SQL, so it only reorders rows
            // already fetched.
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sort_nlqsh_ss"], "").ToString();
            // Converts the one-based session page to the grid's zero-based index. For example,
            // session page 3 gives index 2, which shows rows 200 to 299.
            dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Page_nlqsh_ss"], 1).ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView;
            // DataBind throws when the stored page index is past the end, for example after a
            // narrower filter leaves fewer pages. The catch rebinds on the last available page
            // instead.
            try
            {
                dgData.DataBind();
            }
            catch
            {
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
            #endregion
        } 
        #endregion

        /// <summary>
        /// ItemIndex is -1 for header, footer and pager rows, so only data rows get the hover
        /// highlight.
        /// </summary>
        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }

        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        #region 翻页
        /// <summary>
        /// The DataGrid reports a zero-based NewPageIndex. It is stored plus one to keep the
        /// session value one-based like the pager's.
        /// </summary>
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["Page_nlqsh_ss"] = e.NewPageIndex + 1;
            BindData();
        } 
        #endregion

        #region pager分页(ASPNetPager)
        /// <summary>
        /// AspNetPager's NewPageIndex is already one-based, so it is stored unchanged.
        /// </summary>
        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            Session["Page_nlqsh_ss"] = e.NewPageIndex;
            BindData();
        }
        #endregion

        #region 排序====
        /// <summary>
        /// Toggles the sort. Arrows are first removed from every header; then a click on the column
        /// already stored sorts descending, and any other click sorts ascending. Example: click xm
        /// gives "xm" with an up arrow; click again gives "xm desc" with a down arrow; a third
        /// click compares "xm desc" with "xm", finds them different, and returns to "xm" ascending.
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            for (int i = 0; i < dgData.Columns.Count; i++)
            {
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            }
            if (Tools.IsNull(Session["Sort_nlqsh_ss"], "").ToString() == e.SortExpression)
            {
                // Appending to the session object produces a string, so the value becomes, for
                // example, "xm desc", which DataView.Sort accepts.
                Session["Sort_nlqsh_ss"] += " desc";
                for (int j = 0; j < dgData.Columns.Count; j++)
                {
                    if (dgData.Columns[j].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[j].HeaderText += "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            else
            {
                Session["Sort_nlqsh_ss"] = e.SortExpression;
                for (int j = 0; j < dgData.Columns.Count; j++)
                {
                    if (dgData.Columns[j].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[j].HeaderText += "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            BindData();
        } 
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load handler and the control events
        /// are attached before the page lifecycle raises them.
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
            this.ExamTypeList.SelectedIndexChanged += new System.EventHandler(this.drpksfs_SelectedIndexChanged);
            this.CollegeList.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.Ibselect.Click += new System.Web.UI.ImageClickEventHandler(this.Ibselect_Click);
            this.Rdows.CheckedChanged += new System.EventHandler(this.RdoN_CheckedChanged);
            this.rdoys.CheckedChanged += new System.EventHandler(this.rdoY_CheckedChanged);
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.ReviewButton.Click += new System.EventHandler(this.btnsh_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.YearList.SelectedIndexChanged+=new EventHandler(drpnd_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        } 
        #endregion

        /// <summary>
        /// Both radio buttons rebind, because BindData and dgData_ItemDataBound read their Checked
        /// state.
        /// </summary>
        private void rdoY_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void RdoN_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// Runs for every grid item. The four template controls are found only in data rows, so
        /// header and footer rows skip the body. Each data row runs two lookup queries, so a full
        /// page of 100 rows issues 200.
        /// </summary>
        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            DropDownList drplqlb = (DropDownList)e.Item.FindControl("drplqlb");
            DropDownList drplqzy = (DropDownList)e.Item.FindControl("drplqzy");
            Label lbllqlb = (Label)e.Item.FindControl("lbllqlb");
            Label lbllqzy = (Label)e.Item.FindControl("lbllqzy");
            if (drplqlb != null && drplqzy != null && lbllqlb != null && lbllqzy != null)
            {
                drplqlb.DataSource = new Comm().GetList("select lqlbm,lqlbmc from dm_lqlb").Tables[0].DefaultView;
                drplqlb.DataValueField = "lqlbm";
                drplqlb.DataTextField = "lqlbmc";
                drplqlb.DataBind();
                drplqlb.Items.Insert(0, new ListItem("请选择", ""));
                // The display text joins the major code and name, for example a code followed by
                // its name. The list is limited to the selected college (when one is chosen) and
                // the selected year.
                string sqlzy = "select zydm+' '+zymc zymc,zydm from zs_ss_zydm where 1=1";
                if(CollegeList.SelectedValue!="") sqlzy +=" and yxsh='"+SqlText(CollegeList.SelectedValue)+"'";
                sqlzy+=" and nd='"+SqlText(YearList.SelectedValue)+"' order by zydm";
                drplqzy.DataSource = new Comm().GetList(sqlzy).Tables[0].DefaultView;
                drplqzy.DataTextField = "zymc";
                drplqzy.DataValueField = "zydm";
                drplqzy.DataBind();
                drplqzy.Items.Insert(0, new ListItem("请选择", ""));

                // With Rdows checked, drplqlb is preselected from the cell text at indexes 7, 12
                // and 9. Cell 7 equal to 23 or 25 gives 12 when cell 12 is "4" and 23 otherwise.
                // Cell 7 equal to 27 always gives 12. Cell 7 equal to 22 gives 12 or 11. Any other
                // cell 7 value leaves the placeholder selected.
                if (Rdows.Checked)
                {
                    #region 按报考专业计算录取类别
                    if (e.Item.Cells[7].Text == "23")
                    {
                        if (e.Item.Cells[12].Text == "4")
                        {
                            for (int i = 0; i < drplqlb.Items.Count; i++)
                            {
                                if (drplqlb.Items[i].Value == "12") drplqlb.Items[i].Selected = true;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < drplqlb.Items.Count; i++)
                            {
                                if (drplqlb.Items[i].Value == "23") drplqlb.Items[i].Selected = true;
                            }
                        }
                    }
                    if (e.Item.Cells[7].Text == "25")
                    {
                        if (e.Item.Cells[12].Text == "4")
                        {
                            for (int i = 0; i < drplqlb.Items.Count; i++)
                            {
                                if (drplqlb.Items[i].Value == "12") drplqlb.Items[i].Selected = true;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < drplqlb.Items.Count; i++)
                            {
                                if (drplqlb.Items[i].Value == "23") drplqlb.Items[i].Selected = true;
                            }
                        }
                    }
                    if (e.Item.Cells[7].Text == "27")
                    {
                        if (e.Item.Cells[12].Text == "4")
                        {
                            for (int i = 0; i < drplqlb.Items.Count; i++)
                            {
                                if (drplqlb.Items[i].Value == "12") drplqlb.Items[i].Selected = true;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < drplqlb.Items.Count; i++)
                            {
                                if (drplqlb.Items[i].Value == "12") drplqlb.Items[i].Selected = true;
                            }
                        }
                    }
                    // Unless cell 12 is "4", the value is taken from cell 9, but only when cell 9
                    // is 11 or 24. Any other value leaves nothing preselected.
                    if (e.Item.Cells[7].Text == "21")
                    {
                        if (e.Item.Cells[12].Text == "4")
                        {
                            for (int i = 0; i < drplqlb.Items.Count; i++)
                            {
                                if (drplqlb.Items[i].Value == "12") drplqlb.Items[i].Selected = true;
                            }
                        }
                        else
                        {
                            if (e.Item.Cells[9].Text == "11")
                            {
                                for (int i = 0; i < drplqlb.Items.Count; i++)
                                {
                                    if (drplqlb.Items[i].Value == "11") drplqlb.Items[i].Selected = true;
                                }
                            }
                            if (e.Item.Cells[9].Text == "24")
                            {
                                for (int i = 0; i < drplqlb.Items.Count; i++)
                                {
                                    if (drplqlb.Items[i].Value == "24") drplqlb.Items[i].Selected = true;
                                }
                            }
                        }
                    }
                    if (e.Item.Cells[7].Text == "22")
                    {
                        if (e.Item.Cells[12].Text == "4")
                        {
                            for (int i = 0; i < drplqlb.Items.Count; i++)
                            {
                                if (drplqlb.Items[i].Value == "12") drplqlb.Items[i].Selected = true;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < drplqlb.Items.Count; i++)
                            {
                                if (drplqlb.Items[i].Value == "11") drplqlb.Items[i].Selected = true;
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    // Otherwise the saved codes shown in the row's labels are handed to
                    // PageCtrl.SetDrpValue for the two lists.
                    PageCtrl.SetDrpValue(drplqlb, lbllqlb.Text);
                    PageCtrl.SetDrpValue(drplqzy, lbllqzy.Text);
                }
            }
        }

        private void Ibselect_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// Changing the exam type only rebinds the grid; the college list does not depend on it.
        /// </summary>
        private void drpksfs_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }
       
        /// <summary>
        /// 审核
        /// </summary>
        private void btnsh_Click(object sender, System.EventArgs e)
        {
            // Writes lqbj '1' and the chosen lqlbm for every row on the current grid page, because
            // dgData.Items holds only the displayed rows. All rows share one transaction, so one
            // failed update rolls back the rest. Only drplqlb is saved; the drplqzy choice is not
            // written here.
            SqlTransaction sqlTran = null;
            Comm objComm = new Comm();
            SqlConnection conn = objComm.OpenConnection();

            try
            {
                sqlTran = conn.BeginTransaction();

                DropDownList drplqlb;
                foreach (DataGridItem dgit in dgData.Items)
                {

                    drplqlb = (DropDownList)dgit.FindControl("drplqlb");
                    if (drplqlb != null)
                    {
                        #region 审核
                        // Each row is keyed by the text of cell 2 and the selected year.
                        Comm.ExecuteNonQuery(sqlTran, CommandType.Text, "Update zs_ss_lqb set lqbj='1',lqlbm='" + SqlText(drplqlb.SelectedValue) + "'  Where ksbh='" + SqlText(dgit.Cells[2].Text) + "' and nd='" + SqlText(YearList.SelectedValue) + "' ");
                        #endregion
                    }
                }
                sqlTran.Commit();
                PageCtrl.ShowMessage(this, "审核成功!");
            }
            catch (Exception ex)
            {
                // The exception is rethrown after the rollback, so the success message and the
                // rebind are skipped.
                sqlTran.Rollback();
                throw ex;
            }
            finally
            {
                // The connection is closed on both commit and rollback paths.
                objComm.CloseConnection(conn);
            }

            // Rebinding after the commit re-applies the filters, so with Rdows checked the rows
            // just updated no longer match lqbj '2' and drop out of the list.
            BindData();
        }

        /// <summary>
        /// 审核统计
        /// </summary>
        private void Button1_Click(object sender, System.EventArgs e)
        {
            Page.Response.Redirect("nlqshtj_ss.aspx");
        }

        /// <summary>
        /// Colleges are rebound before the grid because both BindData and the per-row major lists
        /// read CollegeList for the new year.
        /// </summary>
        private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindYx();
            BindData();
        }

    }
}
