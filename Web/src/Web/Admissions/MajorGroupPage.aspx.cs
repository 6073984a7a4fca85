/*
 * Lets a department arrange its majors into groups for a chosen year and save each group's rule
 * code and planned intake. One grid lists majors not yet in any group and the other lists groups
 * with their majors; the page adds groups and assigns or removes majors. Most queries filter by
 * the selected values of YearList and DepartmentList, so yxdata and nd_binddata fill those lists
 * before binddata reads them. Gnkfsz runs after every rebind because it disables buttons inside
 * the freshly bound rows, based on the zs_ss_zykfsz settings row and the login department in
 * session. Paging and sort state sit in two session keys that both grids share.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;
namespace Web.Admissions
{
    public class MajorGroupPage : System.Web.UI.Page
    {
        /// <summary>
        /// Every query on groups and majors filters by the selected values of YearList and
        /// DepartmentList.
        /// </summary>
        protected DropDownList YearList;
        protected DropDownList DepartmentList;
        protected HyperLink lnkExit;
        /// <summary>
        /// dgData lists the majors of the selected year and department that are not yet linked to
        /// any group in zs_ss_zbzy.
        /// </summary>
        protected DataGrid dgData;
        /// <summary>
        /// dgData1 lists each group once per linked major, so a group with three majors takes three
        /// rows.
        /// </summary>
        protected DataGrid dgData1;
        protected Label RecordCountLabel;
        protected LinkButton cmdsave;
        protected LinkButton Linkbutton1;
        /// <summary>
        /// Holds the highest zbdm for the selected year and department; dgData_DeleteCommand adds
        /// majors to this group.
        /// </summary>
        protected Label CurrentGroupCodeLabel;
        protected Label CurrentGroupNameLabel;
        protected Label GroupRecordCountLabel;

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal; null becomes
        /// an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // Binding happens only on the first request; on postbacks the controls keep their
            // state and the event handlers rebind.
            if (!Page.IsPostBack)
            {
                // The order matters: binddata needs both lists filled, and Gnkfsz needs the grid
                // rows to exist before it can disable their buttons.
                yxdata();
                nd_binddata();
                binddata();
                Gnkfsz();
            }



        }
        private void Gnkfsz()
        {
            DataTable dt;
            // The settings row is matched on the concatenation of lb and gndm together with the
            // selected department.
            dt = new Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='S5yxlqpmgzsz' and yxsh='" + SqlText(DepartmentList.SelectedValue) + "'").Tables[0];
            // The session value must be present, because ToString is called on it directly; a
            // non-empty value marks a user tied to a department.
            if (Session["Zsgl_LoginUserYx"].ToString() != "" && dt.Rows.Count > 0)
            { //管理用户
                // syzt "0" shows a message and writes a script that sends the browser back a page,
                // so the page is not used.
                if (dt.Rows[0]["syzt"].ToString() == "0")
                {
                    PageCtrl.ShowMessage1(this, "该功能已关闭,请与招生办联系！");
                    Response.Write("<script language=javascript>history.back();</script>");
                }
                else if (dt.Rows[0]["czzt"].ToString() == "0")
                {
                    cmdsave.Enabled = false;
                    Linkbutton1.Enabled = false;
                    foreach (DataGridItem dgi in dgData.Items)
                    {
                        LinkButton lb = (LinkButton)dgi.FindControl("Linkbutton3");
                        if (lb != null)
                            lb.Enabled = false;
                    }
                    foreach (DataGridItem dgi in dgData1.Items)
                    {
                        LinkButton lb = (LinkButton)dgi.FindControl("Linkbutton2");
                        if (lb != null)
                            lb.Enabled = false;

                    }
                }
            }


            // A user with an empty session department gets the same read-only state whatever the
            // settings row says.
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
            {
                cmdsave.Enabled = false;
                Linkbutton1.Enabled = false;
                foreach (DataGridItem dgi in dgData.Items)
                {
                    LinkButton lb = (LinkButton)dgi.FindControl("Linkbutton3");
                    if (lb != null)
                        lb.Enabled = false;
                }
                foreach (DataGridItem dgi in dgData1.Items)
                {
                    LinkButton lb = (LinkButton)dgi.FindControl("Linkbutton2");
                    if (lb != null)
                        lb.Enabled = false;

                }
            }

        }
        private void yxdata()
        {
            // ExecuteScalar returns the first column of the first matching row, so yxsh holds the
            // matched code for the current zsnd year, if one exists.
            string yxsh = Tools.IsNull(new Comm().ExecuteScalar("select * from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh='" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "'"), "").ToString();
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {//管理用户
                // When the session value has no exact match, it is used as a LIKE pattern and the
                // matches are listed in code order. When it matches exactly, the same LIKE returns
                // that one department.
                if (Session["Zsgl_LoginUserYx"].ToString() != yxsh)
                {
                    DepartmentList.DataSource = new Comm().GetList("select * from zs_ss_yxsh where  nd=(select zsnd from zs_dwxx) and yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' order by yxsh").Tables[0].DefaultView;
                    DepartmentList.DataTextField = "yxmc";
                    DepartmentList.DataValueField = "yxsh";
                    DepartmentList.DataBind();
                }
                else
                {
                    DepartmentList.DataSource = new Comm().GetList("select * from zs_ss_yxsh where   nd=(select zsnd from zs_dwxx) and yxsh  like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "'").Tables[0].DefaultView;
                    DepartmentList.DataTextField = "yxmc";
                    DepartmentList.DataValueField = "yxsh";
                    DepartmentList.DataBind();
                }
            }
            else
            {
                // Users without a department see every department of the current zsnd year.
                DepartmentList.DataSource = new Comm().GetList("select * from zs_ss_yxsh where nd=(select zsnd from zs_dwxx)   order by yxsh").Tables[0].DefaultView;
                DepartmentList.DataTextField = "yxmc";
                DepartmentList.DataValueField = "yxsh";
                DepartmentList.DataBind();


            }
        }
        private void nd_binddata()
        {
            // The union removes duplicates, so the current zsnd year appears once even if zs_sbm
            // also holds it. The newest year comes first.
            YearList.DataSource = new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            YearList.DataTextField = "nd";
            YearList.DataValueField = "nd";
            YearList.DataBind();
        }
        private void binddata()
        {
            string strSql;
            DataSet ds;
            //院系专业
            strSql = "  select zydm,zymc from zs_ss_zydm where nd='" + SqlText(YearList.SelectedValue) + "'and yxsh='" + SqlText(DepartmentList.SelectedValue) + "' ";
            strSql += "and zydm not in (select zydm from zs_ss_zbzy where nd='" + SqlText(YearList.SelectedValue) + "'and yxsh='" + SqlText(DepartmentList.SelectedValue) + "' )";
            ds = new Comm().GetList(strSql);
            dgData.PageSize = 15;
            // Both grids read the same sort and page keys, so a sort or page change on dgData also
            // applies to dgData1.
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sort_ss_lqgzsz"], "").ToString();
            // The session value is one-based here: the default "1" gives page index 0, and a
            // stored 3 gives index 2.
            dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Page_ss_lqgzsz"], "1").ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView;
            try
            {
                dgData.DataBind();
            }
            catch
            {
                // If binding fails, for example because the stored page is past the end after rows
                // were removed, the grid falls back to its last page and binds again.
                dgData.CurrentPageIndex = dgData.PageCount - 1;
                dgData.DataBind();
            }
            // Items.Count counts only the rows on the current page, not every matching row.
            RecordCountLabel.Text = "列表记录总数：" + dgData.Items.Count;
            //组别

            strSql = "  select a.zbdm,a.zbmc,a.gzdm,a.nzrs,b.zydm,zymc=(select  top 1 mc from py_zy where zydm=b.zydm ) ";
            strSql += "  from zs_ss_zbgz a left join zs_ss_zbzy b on a.zbdm=b.zbdm and a.nd=b.nd and a.yxsh=b.yxsh  ";
            strSql += "  where a.nd='" + SqlText(YearList.SelectedValue) + "'and a.yxsh='" + SqlText(DepartmentList.SelectedValue) + "' ";
            // Ordering by zbdm keeps all rows of a group next to each other, which the row merge
            // below and the save checks rely on.
            strSql += " order by a.nd,a.yxsh,a.zbdm ";
            ds = new Comm().GetList(strSql);
            dgData1.PageSize = 15;
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sort_ss_lqgzsz"], "").ToString();
            dgData1.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Page_ss_lqgzsz"], "1").ToString()) - 1;
            dgData1.DataSource = ds.Tables[0].DefaultView;
            try
            {
                dgData1.DataBind();
            }
            catch
            {
                dgData1.CurrentPageIndex = dgData1.PageCount - 1;
                dgData1.DataBind();
            }
            GroupRecordCountLabel.Text = "列表记录总数：" + dgData1.Items.Count;

            //保留组别码
            CurrentGroupCodeLabel.Text = new Comm().ExecuteScalar(" select max(zbdm) zbdm  from zs_ss_zbgz where nd='" + SqlText(YearList.SelectedValue) + "' and yxsh='" + SqlText(DepartmentList.SelectedValue) + "'").ToString();
            DataTable dt = new Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='S5yxlqpmgzsz' and yxsh='" + SqlText(DepartmentList.SelectedValue) + "'").Tables[0];
            // The current group name is shown only when a settings row exists for the selected
            // department and allows editing.
            if (dt.Rows.Count > 0 && dt.Rows[0]["czzt"].ToString() == "1")
            {
                CurrentGroupNameLabel.Text = "当前操作组别:" + new Comm().ExecuteScalar(" select zbmc   from zs_ss_zbgz where nd='" + SqlText(YearList.SelectedValue) + "' and yxsh='" + SqlText(DepartmentList.SelectedValue) + "' and zbdm=(select max(zbdm) zbdm  from zs_ss_zbgz where nd='" + SqlText(YearList.SelectedValue) + "'and yxsh='" + SqlText(DepartmentList.SelectedValue) + "') ");
            }
            //合并行
            if (new Comm().ExecuteScalar("select count(*) From zs_ss_zbzy where nd='" + SqlText(YearList.SelectedValue) + "'and yxsh='" + SqlText(DepartmentList.SelectedValue) + "' ").ToString() != "0")
            {
                int iSpan = 0;
                for (int j = 0; j < dgData1.Items.Count; j++)
                {

                    // The first row of each group spans cells 1–3 over as many rows as the group
                    // has majors. Later rows with the same zbdm in cell 0 hide those cells. For
                    // example, group 1 with three majors gives row 0 a RowSpan of 3, and rows 1
                    // and 2 hide the cells.
                    if (j == 0)
                    {

                        iSpan = int.Parse(new Comm().ExecuteScalar("select count(*) From zs_ss_zbzy where nd='" + SqlText(YearList.SelectedValue) + "'and yxsh='" + SqlText(DepartmentList.SelectedValue) + "' and  zbdm='" + SqlText(dgData1.Items[0].Cells[0].Text) + "'").ToString());
                        dgData1.Items[0].Cells[1].RowSpan = iSpan;
                        dgData1.Items[0].Cells[2].RowSpan = iSpan;
                        dgData1.Items[0].Cells[3].RowSpan = iSpan;
                    }
                    else
                    {
                        if (dgData1.Items[j].Cells[0].Text == dgData1.Items[j - 1].Cells[0].Text)
                        {
                            dgData1.Items[j].Cells[1].Visible = false;
                            dgData1.Items[j].Cells[2].Visible = false;
                            dgData1.Items[j].Cells[3].Visible = false;
                        }
                        else
                        {
                            iSpan = int.Parse(new Comm().ExecuteScalar("select count(*) From zs_ss_zbzy where  nd='" + SqlText(YearList.SelectedValue) + "'and yxsh='" + SqlText(DepartmentList.SelectedValue) + "' and  zbdm='" + SqlText(dgData1.Items[j].Cells[0].Text) + "'").ToString());
                            dgData1.Items[j].Cells[1].RowSpan = iSpan;
                            dgData1.Items[j].Cells[2].RowSpan = iSpan;
                            dgData1.Items[j].Cells[3].RowSpan = iSpan;
                        }

                    }
                }
            }


        }
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager items have an ItemIndex of -1, so only data rows get the
            // hover colour.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton lb = (LinkButton)e.Item.FindControl("LinkButton3");
            if (lb != null)
                lb.Attributes.Add("onclick", "return confirm('确定增加到当前组吗?')");
        }
        private void dgData_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // Stores the grid's new page index and rebinds with it.
            Session["Page_ss_lqgzsz"] = e.NewPageIndex;
            binddata();
        }


        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            // Stores the pager's new page index in the same shared key and rebinds.
            Session["Page_ss_lqgzsz"] = e.NewPageIndex;
            binddata();
        }


        private void dgData_SortCommand(object source, DataGridSortCommandEventArgs e)
        {
            // Removes both arrow images from every header first, so only the column just clicked
            // shows an arrow.
            for (int i = 0; i < dgData.Columns.Count; i++)
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            // Clicking the same column toggles the sort order. Clicking zydm gives "zydm", a
            // second click gives "zydm desc", and a third click starts again at "zydm", because
            // "zydm desc" no longer equals the expression.
            if (Tools.IsNull(Session["Sort_ss_lqgzsz"], "").ToString() == e.SortExpression)
            {
                Session["Sort_ss_lqgzsz"] = Session["Sort_ss_lqgzsz"] + " desc";
                for (int j = 0; j < dgData.Columns.Count; j++)
                {
                    if (dgData.Columns[j].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[j].HeaderText = dgData.Columns[j].HeaderText + "<img src='../images/down_arrow.gif' border=0>";
                        break;
                    }

                }
            }
            else
            {
                Session["Sort_ss_lqgzsz"] = e.SortExpression;
                for (int j = 0; j < dgData.Columns.Count; j++)
                {
                    if (dgData.Columns[j].SortExpression == e.SortExpression)
                    {
                        dgData.Columns[j].HeaderText = dgData.Columns[j].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }
            binddata();

        }



        private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The department list is refreshed before the grids because binddata reads its
            // selection, and Gnkfsz runs last to act on the new rows.
            yxdata();
            binddata();
            Gnkfsz();
        }

        private void cmdsave_Click(object sender, System.EventArgs e)
        {
            //验证专业分组是否完成
            string strSql;
            // Counts majors still outside any group; a save goes ahead only when that count is
            // "0".
            strSql = "  select count(*) from zs_ss_zydm where nd='" + SqlText(YearList.SelectedValue) + "'and yxsh='" + SqlText(DepartmentList.SelectedValue) + "' ";
            strSql += "and zydm not in (select zydm from zs_ss_zbzy where nd='" + SqlText(YearList.SelectedValue) + "'and yxsh='" + SqlText(DepartmentList.SelectedValue) + "' )";
            string str = new Comm().ExecuteScalar(strSql).ToString();
            if (str != "0")
            {
                PageCtrl.ShowMessage(this, "该院系专业分组没有完成!");
                return;
            }
            //验证拟录取人数不能为空
            for (int i = 0; i < dgData1.Items.Count; i++)
            {
                TextBox txt = (TextBox)dgData1.Items[i].FindControl("txtrs");
                if (txt != null)
                {
                    if (i == 0)
                    {
                        if (txt.Text.Trim() == "")
                        {
                            PageCtrl.ShowMessage(this, dgData1.Items[i].Cells[0].Text + "组拟招生人数不可为空!");
                            return;
                        }

                    }
                    else
                    {
                        if (dgData1.Items[i].Cells[0].Text != dgData1.Items[i - 1].Cells[0].Text)
                        {
                            if (txt.Text.Trim() == "")
                            {
                                PageCtrl.ShowMessage(this, dgData1.Items[i].Cells[0].Text + "组拟招生人数不可为空!");
                                return;
                            }

                        }

                    }
                }

            }
            //验证各组的人数之和不能大于研究生院规定的拟录取人数

            //各组总和
            decimal intsum = 0;
            decimal rs;
            // Adds each group's intake once. For example, rows for groups 1, 1, 2 with intakes 10
            // and 5 give a total of 15. A non-numeric entry stops the save.
            for (int i = 0; i < dgData1.Items.Count; i++)
            {
                TextBox txt = (TextBox)dgData1.Items[i].FindControl("txtrs");
                if (txt != null)
                    if (i == 0)
                    {
                        // The running total restarts from the first row; a non-numeric intake
                        // stops the save with a message.
                        if (!decimal.TryParse(txt.Text.Trim(), out rs))
                        {
                            PageCtrl.ShowMessage(this, dgData1.Items[i].Cells[0].Text + "组拟招生人数必须为数字!");
                            return;
                        }
                        intsum = rs;
                    }
                    else if (dgData1.Items[i].Cells[0].Text != dgData1.Items[i - 1].Cells[0].Text)
                    {
                        if (!decimal.TryParse(txt.Text.Trim(), out rs))
                        {
                            PageCtrl.ShowMessage(this, dgData1.Items[i].Cells[0].Text + "组拟招生人数必须为数字!");
                            return;
                        }
                        intsum += rs;
                    }
            }
            //研究生院规定的拟录取人数
            strSql = " select isnull(zsjhxds,0)  from zs_ss_yxsh where nd='" + SqlText(YearList.SelectedValue) + "'and yxsh='" + SqlText(DepartmentList.SelectedValue) + "'   ";
            if (intsum > decimal.Parse(new Comm().ExecuteScalar(strSql).ToString()))
            {
                PageCtrl.ShowMessage(this, "院系总拟招人数不能大于研究生院规定的计划下达人数!");

                return;
            }
            //保存院系各组的松紧基准,拟录取人数
            for (int i = 0; i < dgData1.Items.Count; i++)
            {
                DropDownList drpl = (DropDownList)dgData1.Items[i].FindControl("drpgz");
                TextBox txt = (TextBox)dgData1.Items[i].FindControl("txtrs");
                if (i == 0)
                {
                    if (drpl != null && txt != null)
                    {
                        strSql = "update zs_ss_zbgz set gzdm='" + SqlText(drpl.SelectedValue) + "', nzrs='" + SqlText(txt.Text) + "' where nd='" + SqlText(YearList.SelectedValue) + "'and yxsh='" + SqlText(DepartmentList.SelectedValue) + "'and zbdm='" + SqlText(dgData1.Items[i].Cells[0].Text) + "'";
                        new Comm().ExecuteSql(strSql);
                    }
                }
                else
                {
                    if (dgData1.Items[i].Cells[0].Text != dgData1.Items[i - 1].Cells[0].Text)
                        if (drpl != null && txt != null)
                        {
                            strSql = "update zs_ss_zbgz set gzdm='" + SqlText(drpl.SelectedValue) + "', nzrs='" + SqlText(txt.Text) + "' where nd='" + SqlText(YearList.SelectedValue) + "'and yxsh='" + SqlText(DepartmentList.SelectedValue) + "'and zbdm='" + SqlText(dgData1.Items[i].Cells[0].Text) + "'";
                            new Comm().ExecuteSql(strSql);

                        }

                }



            }
            CurrentGroupNameLabel.Text = "";
            PageCtrl.ShowMessage(this, "保存成功!");
            // After a save, czzt is set to "0" for the department, so the following Gnkfsz call
            // makes the page read-only.
            new Comm().ExecuteSql("update zs_ss_zykfsz set czzt='0' where yxsh='" + SqlText(DepartmentList.SelectedValue) + "' and lb='S5' and gndm='yxlqpmgzsz'");
            Gnkfsz();

        }

        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            binddata();
            Gnkfsz();
        }

        /// <summary>
        /// InitializeComponent attaches all handlers, including Page_Load to Load, before the base
        /// class raises Init.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.YearList.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
            this.DepartmentList.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
            this.cmdsave.Click += new System.EventHandler(this.cmdsave_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.dgData1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData1_ItemCreated_1);
            this.dgData1.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData1_DeleteCommand_1);
            this.dgData1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData1_ItemDataBound_1);
            this.Load += new System.EventHandler(this.Page_Load);

        }


        private void Linkbutton1_Click(object sender, System.EventArgs e)
        {

            int i = 0;
            // The new group code is 1 when the department has no groups, otherwise the largest
            // zbdm parsed as a number plus one; a maximum of "3" gives 4.
            if (new Comm().ExecuteScalar(" select count(*)  from zs_ss_zbgz where nd='" + SqlText(YearList.SelectedValue) + "'and yxsh='" + SqlText(DepartmentList.SelectedValue) + "' ").ToString() == "0")
                i = 1;
            else
                i = int.Parse(new Comm().ExecuteScalar(" select max(zbdm) zbdm  from zs_ss_zbgz where nd='" + SqlText(YearList.SelectedValue) + "' and yxsh='" + SqlText(DepartmentList.SelectedValue) + "'").ToString()) + 1;
            string strSql;
            // The new group starts with a generated name that includes its number and an empty
            // gzdm.
            strSql = " insert into zs_ss_zbgz (nd,yxsh,zbdm,zbmc,gzdm) select '" + SqlText(YearList.SelectedValue) + "','" + SqlText(DepartmentList.SelectedValue) + "','" + i + "','统一排队录取专业" + i + "组' ,'' ";
            new Comm().ExecuteSql(strSql);
            binddata();
        }













        /// <summary>
        /// Each row with a rule dropdown gets its own copy of the rule list, loaded by one query
        /// per row. It then selects the code held in the hidden lblgzdm label.
        /// </summary>
        private void dgData1_ItemDataBound_1(object sender, DataGridItemEventArgs e)
        {
            DropDownList drpgz = (DropDownList)e.Item.FindControl("drpgz");
            Label lblgz = (Label)e.Item.FindControl("lblgzdm");
            if (drpgz != null)
            {
                drpgz.DataSource = new Comm().GetList("select lqgzdm,lqgzmc from zs_ss_dm_lqgz order by lqgzdm ").Tables[0].DefaultView;
                drpgz.DataValueField = "lqgzdm";
                drpgz.DataTextField = "lqgzmc";
                drpgz.DataBind();
            }
            if (lblgz != null)
                PageCtrl.SetDrpValue(drpgz, lblgz.Text);

        }

        private void dgData1_DeleteCommand_1(object source, DataGridCommandEventArgs e)
        {
            string strSql = "";

            // A group with no majors shows a blank major code cell ("&nbsp;"), so deleting that
            // row removes the group itself; otherwise only that major's link to the group is
            // removed.
            if (e.Item.Cells[4].Text == "&nbsp;")
            {
                //删除组别记录 
                strSql = " delete from zs_ss_zbgz where zbdm='" + SqlText(e.Item.Cells[0].Text) + "'and nd='" + SqlText(YearList.SelectedValue) + "'and yxsh='" + SqlText(DepartmentList.SelectedValue) + "'";
                new Comm().ExecuteSql(strSql);
                binddata();
            }
            else
            {
                //删除组别专业记录          
                strSql = " delete from zs_ss_zbzy where nd='" + SqlText(YearList.SelectedValue) + "'and yxsh='" + SqlText(DepartmentList.SelectedValue) + "' and zbdm='" + SqlText(e.Item.Cells[0].Text) + "'and zydm='" + SqlText(e.Item.Cells[4].Text) + "'";
                new Comm().ExecuteSql(strSql);
                binddata();
            }
        }

        /// <summary>
        /// dgData's Delete command is used to add the clicked major to the group named in
        /// CurrentGroupCodeLabel.
        /// </summary>
        private void dgData_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            //验证是否新增组别
            if (new Comm().ExecuteScalar("select count(zbdm) from zs_ss_zbgz where nd='" + SqlText(YearList.SelectedValue) + "' and yxsh='" + SqlText(DepartmentList.SelectedValue) + "' ").ToString() == "0")
                PageCtrl.ShowMessage(this, "请新增组别!");
            else
            {
                //录入组别及专业记录
                new Comm().ExecuteSql("  insert into zs_ss_zbzy (nd,yxsh,zbdm,zydm) select  '" + SqlText(YearList.SelectedValue) + "','" + SqlText(DepartmentList.SelectedValue) + "','" + SqlText(CurrentGroupCodeLabel.Text) + "' , '" + SqlText(e.Item.Cells[0].Text) + "' ");
                // Rebinding moves the major from dgData to its group in dgData1 and refreshes
                // CurrentGroupCodeLabel.
                binddata();
            }
        }

        private void dgData1_ItemCreated_1(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#C7F8AE';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
            LinkButton lb = (LinkButton)e.Item.FindControl("LinkButton2");
            if (lb != null)
                lb.Attributes.Add("onclick", "return confirm('确定要删除该组记录吗?')");
        }
    }
}
