/*
 * Lists online applications for review, filters them and marks their registration fee as received
 * or not received. On the first request, Page_Load fills the college, major and supervisor lists
 * and then the grid. Later postbacks run handlers that change a filter, the page, the sort or the
 * database and then call BindData again. BindData reads every filter from the controls and reads
 * the grid's page number and sort expression from two session keys, Pagwbsjsh_bs and
 * Sortwbsjsh_bs, so these survive between requests. A separate panel lists rows whose sqshzt and
 * bmfbj disagree, and the same list can be exported as a FoxPro file.
 */
namespace Web.Bswb
{
    using System;
    using System.Data;
    using System.IO;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Admissions5.Component;
    using Admissions5.SystemFramework;

    public class ApplicantRegistrationPage : System.Web.UI.Page
    {
        protected DataGrid dgData;
        protected HtmlInputImage Image3;
        protected DropDownList CollegeDropDown;
        protected DropDownList MajorDropDown;
        protected LinkButton cmdRefresh;
        protected HtmlInputImage Image2;
        protected TextBox UndergradScore;
        protected TextBox UndergradCount;
        protected TextBox InterviewScore;
        protected TextBox InterviewCount;
        protected TextBox AdmissionScore;
        protected TextBox ExamScoreTotal;
        protected TextBox ExamCountTotal;
        protected TextBox ExamScore;
        protected TextBox ExamCount;
        protected TextBox TotalCandidateCount;
        protected TextBox RemarkDetail;
        protected TextBox TotalCount;
        protected TextBox RemarkText;
        protected Button btnGx;
        protected TextBox TotalScore;
        protected Wuqi.Webdiyer.AspNetPager pager1;
        protected HyperLink lnkExit;
        protected Wuqi.Webdiyer.AspNetPager pager;
        protected RadioButton FilterRadioOne;
        protected RadioButton FilterRadioTwo;
        protected CheckBox InterviewCheckBox;
        protected DropDownList ExamTypeDropDown;
        protected TextBox CandidateNumberBox;
        protected RadioButton Radiobutton1;
        protected RadioButton Radiobutton2;
        protected RadioButton Radiobutton3;
        protected DropDownList SupervisorDropDown;
        protected Button FeePaidButton;
        protected Button Button1;
        protected Button ShowDetailsButton;
        protected Panel DetailPanel;
        protected LinkButton Linkbutton1;
        protected Label PendingCountLabel;
        protected Label PaidCountLabel;
        protected DataGrid dgDataXd;
        protected RadioButton FeeUnpaidRadio;
        protected RadioButton FeePaidRadio;
        protected Infragistics.WebUI.WebDataInput.WebDateTimeEdit BirthDateEdit;

        /// <summary>
        /// Runs only on the first GET, because BindDrop must run before BindData: BindData builds
        /// its WHERE clause from the dropdown selections. On postbacks the lists keep their items
        /// and selections from view state.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                BindDrop();
                DetailPanel.Visible = false;
                BindData();
            }
        }

        /// <summary>
        /// The order matters. BindZy reads the college selection and BindDs reads both the college
        /// and the major selection, so each list must be filled before the next one.
        /// </summary>
        private void BindDrop()
        {
            BindYx();
            BindZy();
            BindDs();
        }

        private void BindYx()
        {

            // A non-empty session value limits the college list to rows matching it with LIKE, so
            // % or _ in that value act as wildcards.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {

                // Single quotes are doubled so the value stays inside the SQL string literal.
                CollegeDropDown.DataSource = new Comm().GetList("select * from zs_bs_yxsh where yxsh like '" + Session["Zsgl_LoginUserYx"].ToString().Replace("'", "''") + "' order by yxsh").Tables[0].DefaultView;
                CollegeDropDown.DataTextField = "yxmc";
                CollegeDropDown.DataValueField = "yxsh";
                CollegeDropDown.DataBind();
            }

            else
            {
                CollegeDropDown.DataSource = new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
                CollegeDropDown.DataTextField = "yxmc";
                CollegeDropDown.DataValueField = "yxsh";
                CollegeDropDown.DataBind();
            }


            // Only unrestricted users get the blank "please select" item with value "". In
            // BindData that value adds no college filter. A restricted user gets no blank item, so
            // the first matching college is selected and used by BindZy.
            if (Session["Zsgl_LoginUserYx"].ToString() == "") CollegeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }


        /// <summary>
        /// Fills the majors of the selected college. When the college is blank, this queries
        /// yxsh='' and so shows only the placeholder plus any majors whose yxsh is empty.
        /// </summary>
        private void BindZy()
        {

            MajorDropDown.DataSource = new Comm().GetList("select zydm,zymc from zs_bs_zydm where yxsh='" + CollegeDropDown.SelectedValue.Replace("'", "''") + "' order by zydm").Tables[0].DefaultView;
            MajorDropDown.DataTextField = "zymc";
            MajorDropDown.DataValueField = "zydm";
            MajorDropDown.DataBind();
            // The blank first item is selected after binding, so the major filter starts off.
            MajorDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }


        /// <summary>
        /// Lists each dsbh/dsxm pair whose dsbh appears in zs_bs_kmcj for the selected college and
        /// major. DISTINCT removes duplicates caused by several zs_bs_kmcj rows.
        /// </summary>
        private void BindDs()
        {
            string sql = "select distinct dsxm,dsbh from zs_bs_dsxx";
            sql += " where dsbh in";
            sql += " (select dsbh from zs_bs_kmcj where";
            sql += " yxsh='" + CollegeDropDown.SelectedValue.Replace("'", "''") + "' and zydm='" + MajorDropDown.SelectedValue.Replace("'", "''") + "')";

            SupervisorDropDown.DataSource = new Comm().GetList(sql).Tables[0].DefaultView;
            SupervisorDropDown.DataTextField = "dsxm";
            SupervisorDropDown.DataValueField = "dsbh";
            SupervisorDropDown.DataBind();
            SupervisorDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }


        #region 初始化页面
        /// <summary>
        /// Fills the panel shown by ShowDetailsButton. The two counts and the list cover the whole
        /// zs_bswbxxb table and ignore the dropdowns, the search box and the date window used by
        /// BindData.
        /// </summary>
        private void XdBindData()
        {
            PendingCountLabel.Text = new Comm().ExecuteScalar("select count(sqshzt) from zs_bswbxxb where sqshzt='4'");
            PaidCountLabel.Text = new Comm().ExecuteScalar("select count(sqshzt) FROM zs_bswbxxb where bmfbj='1'");

            // Keeps rows where exactly one side is set: sqshzt='4' without bmfbj='1' gives the
            // "fee not received" status, and bmfbj='1' without sqshzt='4' gives the "materials not
            // received" status. In SQL a NULL in either column fails both <> tests, so such rows
            // drop out.
            DataTable xdTable = new Comm().GetList("select userid,xm,bkyxsmc,sqshzt,bmfbj,lxdh,yddh,case when sqshzt='4' and bmfbj<>'1' then '报名费未收到' when sqshzt<>'4' and bmfbj='1' then '材料未收到' end status from zs_bswbxxb where (sqshzt='4' and bmfbj<>'1') or (sqshzt<>'4' and bmfbj='1') order by status,userid").Tables[0];
            HtmlEncodeTextColumns(xdTable, null);
            dgDataXd.DataSource = xdTable.DefaultView;
            dgDataXd.DataBind();
        }

        /// <summary>
        /// Replaces every non-null string cell with its HTML-encoded form, in place, except in the
        /// column named by skipColumn. Passing null skips no column. Example: "A&amp;B" becomes
        /// "A&amp;amp;B". Running it twice on one table would encode the &amp; again.
        /// </summary>
        private static void HtmlEncodeTextColumns(DataTable table, string skipColumn)
        {
            foreach (DataRow row in table.Rows)
                foreach (DataColumn column in table.Columns)
                    if (column.DataType == typeof(string) && column.ColumnName != skipColumn && !row.IsNull(column))
                        row[column] = HttpUtility.HtmlEncode(row[column].ToString());
        }

        /// <summary>
        /// Builds one SELECT over zs_bswbxxb. Subselects turn codes into names. Rows are limited to
        /// the rxjj of the zs_bszsbmsz row with currentxq='1' and to sqrq between that row's wbksrq
        /// and wbjzrq. Optional filters are then appended, the result is paged from session state
        /// and bound to dgData.
        /// </summary>
        private void BindData()
        {
            // sqbh starts as userid converted to varchar(8000), so the string column is wide
            // enough to later hold the link markup. sqbh1 keeps the plain id.
            string cmdText = "select convert(varchar(8000),userid) sqbh,userid as sqbh1,xm,case when xbm='1' then '男' else '女' end xb,ksly=(select ksly from dm_ksly_bs where kslym=zs_bswbxxb.kslym),";
            cmdText += "bkyx=(select yxmc from zs_bs_yxsh where yxsh=zs_bswbxxb.bkyxsm),bkzy=(select zymc from zs_bs_zydm where zydm=zs_bswbxxb.bkzydm and yxsh=zs_bswbxxb.bkyxsm),";
            cmdText += "bklb=(select bklb from dm_bklbm_bs where bklbm=zs_bswbxxb.bklbm),bkbdxm ds,";
            cmdText += "ksfs=(select dmmc from dm_ksfs_bs where dm=zs_bswbxxb.ksfsm),";
            cmdText += "sqshzt,clbj,bmfbj,convert(varchar(10),sqrq,120) as sqrq,";
            cmdText += "case when isnull(bmfbj,'0')='1' then '报名费收到' when isnull(bmfbj,'0')='0' then '报名费未收到' end zt from zs_bswbxxb where rxjj=(select rxjj from zs_bszsbmsz where currentxq='1'  )";
            cmdText += " and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
            if (CollegeDropDown.SelectedValue != "") cmdText = cmdText + " and bkyxsm='" + CollegeDropDown.SelectedValue.Replace("'", "''") + "'";
            if (MajorDropDown.SelectedValue != "") cmdText = cmdText + " and bkzydm='" + MajorDropDown.SelectedValue.Replace("'", "''") + "'";
            if (SupervisorDropDown.SelectedValue != "") cmdText = cmdText + " and bkbdbh='" + SupervisorDropDown.SelectedValue.Replace("'", "''") + "'";
            // The search text matches any part of userid or of xm.
            if (CandidateNumberBox.Text.Trim() != "") cmdText = cmdText + " and (userid like '%" + CandidateNumberBox.Text.Replace("'", "''") + "%' or xm like '%" + CandidateNumberBox.Text.Replace("'", "''") + "%')";

            // FeePaidRadio alone picks the branch. When it is not checked, only bmfbj NULL or '0'
            // rows are shown, so a bmfbj value other than '0' or '1' appears in neither view.
            if (FeePaidRadio.Checked) cmdText += " and bmfbj='1'";
            else cmdText += " and isnull(bmfbj,'0')='0'";
            cmdText += " order by userid";

            DataSet ds = new Comm().GetList(cmdText);
            // Turns each sqbh cell into a link that opens sqxxView.aspx for that id. The id is
            // URL-encoded inside the script, the whole onclick is attribute-encoded, and the
            // visible text is HTML-encoded.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                string userid = row.IsNull("sqbh1") ? "" : row["sqbh1"].ToString();
                string onclick = "javascript:window.open('sqxxView.aspx?sqbh=" + HttpUtility.UrlEncode(userid) + "&Action=view','','')";
                row["sqbh"] = "<a href=# onclick=\"" + HttpUtility.HtmlAttributeEncode(onclick) + "\" >" + HttpUtility.HtmlEncode(userid) + "</a>";
            }
            // Must follow the link loop. sqbh is skipped so its markup is rendered, while every
            // other text column is encoded.
            HtmlEncodeTextColumns(ds.Tables[0], "sqbh");
            dgData.PageSize = 15;
            pager.PageSize = 15;
            pager.RecordCount = ds.Tables[0].Rows.Count;
            // The session value is 1-based and defaults to 1 when missing. Example: a stored 3
            // gives pager index 3 and grid page index 2 (see the line that subtracts 1).
            pager.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagwbsjsh_bs"], "1").ToString());
            pager.CustomInfoText = "记录总数：<font color='blue'><b>" + pager.RecordCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 总页数：<font color='blue'><b>" + pager.PageCount.ToString() + "</b></font>";
            pager.CustomInfoText += " 当前页：<font color='red'><b>" + pager.CurrentPageIndex.ToString() + "</b></font>";
            pager.CustomInfoText += " 每页：<font color='blue'><b>" + pager.PageSize.ToString() + "</b></font>条记录";


            // An empty sort expression leaves the query's userid order. Otherwise the value is a
            // column name, optionally followed by " desc", set by dgData_SortCommand.
            ds.Tables[0].DefaultView.Sort = Admissions5.SystemFramework.Tools.IsNull(Session["Sortwbsjsh_bs"], "").ToString();
            dgData.CurrentPageIndex = int.Parse(Admissions5.SystemFramework.Tools.IsNull(Session["Pagwbsjsh_bs"], "1").ToString()) - 1;
            dgData.DataSource = ds.Tables[0].DefaultView;
            // DataBind throws when the stored page index is past the last page, for example when
            // page 5 was stored and a new filter leaves 2 pages. The catch then binds the grid's
            // last page. The session value is left unchanged.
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
        #endregion

        #region 绑定datagrid
        /// <summary>
        /// grid绑定时单条鼠标事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }

            LinkButton lb = (LinkButton)e.Item.FindControl("Linkbutton1");
            if (lb != null) lb.Attributes.Add("onclick", "return confirm('确定要撤消该学生的申请信息吗?')");


        }
        #endregion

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
            this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
            this.SupervisorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpds_SelectedIndexChanged);
            this.FeeUnpaidRadio.CheckedChanged += new System.EventHandler(this.rdoclwsd_CheckedChanged);
            this.FeePaidRadio.CheckedChanged += new System.EventHandler(this.rdoclsd_CheckedChanged);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_EditCommand);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgData_DeleteCommand);
            this.pager.PageChanged += new Wuqi.Webdiyer.PageChangedEventHandler(this.pager_PageChanged);
            this.FeePaidButton.Click += new System.EventHandler(this.btnbmf_Click);
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.ShowDetailsButton.Click += new System.EventHandler(this.btnxd_Click);
            this.Linkbutton1.Click += new System.EventHandler(this.Linkbutton1_Click);
            this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        /// <summary>
        /// The grid's NewPageIndex is 0-based. Adding 1 stores the same 1-based number the pager
        /// uses: grid page 0 is stored as 1.
        /// </summary>
        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            Session["Pagwbsjsh_bs"] = e.NewPageIndex + 1;
            BindData();
        }

        /// <summary>
        /// Sends the browser a script that reloads the page path without its query string. The new
        /// GET runs Page_Load's first-load branch, which resets the lists, while the session page
        /// and sort keys persist.
        /// </summary>
        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");

        }

        /// <summary>
        /// Rebinds the grid with whatever filters are currently set.
        /// </summary>
        private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A change of college rebinds majors and then the supervisor list, so neither keeps a
            // selection from the old college.
            BindZy();
            BindDs();
            BindData();
        }

        /// <summary>
        /// BindDs is called before BindData, so the supervisor list matches the new major before
        /// the grid query reads it.
        /// </summary>
        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindDs();
            BindData();
        }
        /// <summary>
        /// The pager's NewPageIndex is already 1-based, so it is stored without adjustment.
        /// </summary>
        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            Session["Pagwbsjsh_bs"] = e.NewPageIndex;
            BindData();
        }

        /// <summary>
        /// datagrid 排序
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            for (int i = 0; i < dgData.Columns.Count; i++)
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            if (Admissions5.SystemFramework.Tools.IsNull(Session["Sortwbsjsh_bs"], "").ToString() == e.SortExpression)
            {
                Session["Sortwbsjsh_bs"] = Session["Sortwbsjsh_bs"] + " desc";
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
                Session["Sortwbsjsh_bs"] = e.SortExpression;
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




        /// <summary>
        /// Sets sqshzt='2' in zs_tmsxxb for each id returned by GetChkID. An empty selection only
        /// writes an alert script. The split result is used only when something is selected,
        /// because splitting "" yields one empty id.
        /// </summary>
        private void Image1_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string cid = "";
            cid = GetChkID();
            string[] arr_id;
            arr_id = cid.Split(',');
            if (cid == "")
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
            else
            {
                for (int i = 0; i < arr_id.Length; i++) new Comm().ExecuteSql("UpDate zs_tmsxxb set sqshzt='2' where id='" + arr_id[i].ToString().Replace("'", "''") + "'");
                BindData();
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "审核通过!");
            }
        }

        /// <summary>
        /// 得到已选记录
        /// </summary>
        /// <returns></returns>
        private string GetChkID()
        {
            int i;
            string cid = "";
            for (i = 0; i < this.dgData.Items.Count; i++)
            {
                DataGridItem Item = this.dgData.Items[i];
                CheckBox chk = (CheckBox)Item.FindControl("chkSel");
                if (chk.Checked)
                    cid = cid + Item.Cells[1].Text + ",";
            }
            if (cid != "") cid = cid.Substring(0, cid.Length - 1);
            return cid;
        }

        /// <summary>
        /// Same flow as Image1_ServerClick, but writes sqshzt='-2'.
        /// </summary>
        private void Image4_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string cid = "";
            cid = GetChkID();
            string[] arr_id;
            arr_id = cid.Split(',');
            if (cid == "")
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
            else
            {
                for (int i = 0; i < arr_id.Length; i++) new Comm().ExecuteSql("UpDate zs_tmsxxb set sqshzt='-2' where id='" + arr_id[i].ToString().Replace("'", "''") + "'");
                BindData();
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "审核完成!");
            }
        }

        /// <summary>
        /// Reaches the grid row through the parent chain of the list that changed: the list, its
        /// TableCell, then the DataGridItem. It then finds the sibling drpnmszy, which is always
        /// cleared and is enabled only when drpshzt is "1".
        /// </summary>
        protected void drpshzt_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropDownList ddl = (DropDownList)sender;
            TableCell tb = (TableCell)ddl.Parent;

            DataGridItem row = (DataGridItem)tb.Parent;
            DropDownList ddl1 = (DropDownList)row.FindControl("drpshzt");
            DropDownList ddl2 = (DropDownList)row.FindControl("drpnmszy");
            if (ddl1.SelectedValue != "")
            {
                if (ddl1.SelectedValue == "1")
                {
                    ddl2.SelectedIndex = -1;
                    ddl2.Enabled = true;

                }
                else
                {
                    ddl2.SelectedIndex = -1;
                    ddl2.Enabled = false;
                }
            }
            else
            {
                ddl2.SelectedIndex = -1;
                ddl2.Enabled = false;
            }

        }

        /// <summary>
        /// Deletes the zs_bswbxxb row whose userid equals the row's lblsqbh1 label text. If that
        /// label is absent, nothing is deleted, and the grid is still rebound.
        /// </summary>
        private void dgData_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            Label lblsqbh1 = (Label)e.Item.FindControl("lblsqbh1");
            if (lblsqbh1 != null) new Comm().ExecuteSql("Delete from zs_bswbxxb where userid='" + lblsqbh1.Text.Replace("'", "''") + "'");
            BindData();
            Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "删除成功!");
        }

        private void dgData_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Setting EditItemIndex before rebinding makes that row render its edit template.
            dgData.EditItemIndex = e.Item.ItemIndex;
            BindData();
        }

        #region 导出
        /// <summary>
        /// Renders the table through a throwaway unpaged DataGrid into an HTML string and sends it
        /// as UTF-8 with the Excel MIME type. Response.End stops the rest of the request. A null
        /// table writes nothing.
        /// </summary>
        public void DataTable2Excel(DataTable dtData)
        {
            DataGrid dgExport = null;
            HttpContext curContext = HttpContext.Current;
            StringWriter strWriter = null;
            HtmlTextWriter htmlWriter = null;
            if (dtData != null)
            {
                curContext.Response.ContentType = "application/vnd.ms-excel";
                curContext.Response.ContentEncoding = System.Text.Encoding.UTF8;
                curContext.Response.Charset = "";
                strWriter = new StringWriter();
                htmlWriter = new HtmlTextWriter(strWriter);
                dgExport = new DataGrid();
                dgExport.DataSource = dtData.DefaultView;
                dgExport.AllowPaging = false;
                dgExport.DataBind();
                dgExport.RenderControl(htmlWriter);
                curContext.Response.Write(strWriter.ToString());
                curContext.Response.End();
            }
        }
        #endregion

        /// <summary>
        /// This handler and the radio handlers below only rebind the grid, so the new radio state
        /// takes effect through BindData's checks.
        /// </summary>
        private void rdotj_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdowtj_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdoshtg_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdoclsd_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdobmfsd_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void drpds_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// Sets bmfbj='1' for each selected userid. The rows then leave the unpaid view, because
        /// BindData's else branch keeps only NULL or '0'.
        /// </summary>
        private void btnbmf_Click(object sender, System.EventArgs e)
        {
            string cid = "";
            cid = GetChkID();
            string[] arr_id;
            arr_id = cid.Split(',');
            if (cid == "")
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
            else
            {
                for (int i = 0; i < arr_id.Length; i++) new Comm().ExecuteSql("Update zs_bswbxxb set bmfbj='1' where userid='" + arr_id[i].ToString().Replace("'", "''") + "'");
                BindData();
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "保存成功!");
            }
        }

        private void drpxxyw_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// Reverse of btnbmf_Click: sets bmfbj='0', which moves the selected rows back into the
        /// unpaid view.
        /// </summary>
        private void Button1_Click(object sender, System.EventArgs e)
        {
            string cid = "";
            cid = GetChkID();
            string[] arr_id;
            arr_id = cid.Split(',');
            if (cid == "")
                Response.Write("<SCRIPT>alert('请选择学生!')</SCRIPT>");
            else
            {
                for (int i = 0; i < arr_id.Length; i++) new Comm().ExecuteSql("Update zs_bswbxxb set bmfbj='0' where userid='" + arr_id[i].ToString().Replace("'", "''") + "'");
                BindData();
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "保存成功!");
            }
        }

        /// <summary>
        /// The panel is hidden on first load and is filled only when it is shown.
        /// </summary>
        private void btnxd_Click(object sender, System.EventArgs e)
        {
            DetailPanel.Visible = true;
            XdBindData();

        }

        private void Linkbutton1_Click(object sender, System.EventArgs e)
        {

            string strFileName = "info";

            string cmdText = "select userid,xm,bkyxsmc,sqshzt,bmfbj,lxdh,yddh,case when sqshzt='4' and bmfbj<>'1' then '报名费未收到' when sqshzt<>'4' and bmfbj='1' then '材料未收到' end status from zs_bswbxxb where (sqshzt='4' and bmfbj<>'1') or (sqshzt<>'4' and bmfbj='1') order by status,userid";
            // Each export writes info.dbf in a folder of its own under the dbf folder, so no export
            // replaces another. The query matches the mismatch list shown on the page.
            string sSubDir = Guid.NewGuid().ToString("N");
            // The target folder is the dbf folder plus the new GUID folder, with file name info,
            // written as a FoxPro table.
            global::SystemFramework.DbFileMapDataSet dbf = new global::SystemFramework.DbFileMapDataSet(Server.MapPath("../dbf/" + sSubDir + "/"), strFileName, global::SystemFramework.DbFileMapDataSet.TableType.FoxPro);

            DataSet ds = new Comm().GetList(cmdText);
            string strResult = "";
            // Convert reports success as a bool. On success a script opens the file by its
            // relative URL in a new window; otherwise an error message is shown.
            if (dbf.Convert(ds))
            {
                strResult = "../dbf/" + sSubDir + "/" + strFileName + ".dbf";
                Response.Write("<script language=javascript>window.open('" + strResult + "')</script>");
            }
            else
            {
                Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "导出失败，请联系管理员!");
            }
        }

        /// <summary>
        /// Unpaid is BindData's else branch, so this only needs to rebind.
        /// </summary>
        private void rdoclwsd_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }
    }
}
