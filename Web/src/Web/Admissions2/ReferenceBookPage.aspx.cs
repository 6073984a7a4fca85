/*
 * Lists the exam subjects for one faculty together with their reference-book text, and lets the
 * user edit, save, submit, print and export them. BindData is the hub. The first load, a faculty
 * change, the image button, paging and sorting all rebind through it. Paging and sort state live
 * in session keys Pagecksmwh_bs (a 1-based page number) and Sortcksmwh_bs, and BindData stores its
 * result in cksmwh_bs_Set for the print page to read. Submit runs Save first and then sets tjbj to
 * '1', which dgData_ItemDataBound reads to lock editing.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Admissions2
{
    public class ReferenceBookPage : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DropDownList FacultyDropDown;
        protected System.Web.UI.WebControls.DropDownList MajorDropDown;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.WebControls.LinkButton btnSave;
        protected System.Web.UI.WebControls.LinkButton SubmitButton;
        protected System.Web.UI.WebControls.LinkButton cmdPint;
        protected System.Web.UI.WebControls.LinkButton lnkToExcel;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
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
            this.FacultyDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.SubmitButton.Click += new System.EventHandler(this.btntj_Click);
            this.cmdPint.Click += new System.EventHandler(this.cmdPint_Click);
            this.dgData.ItemCreated += new DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
            this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
            this.lnkToExcel.Click += new System.EventHandler(this.lnkToExcel_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, and turns
        /// null into an empty string; for example O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Only the first request binds here; on postbacks the event handlers decide when to
        /// rebind.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if(!Page.IsPostBack)
            {
                BindDrop();
                BindData();
            }
        }

        private void BindDrop()
        {
            BindYx();
        }

        /// <summary>
        /// Session["Zsgl_LoginUserYx"] must be present, or ToString throws. A non-empty value
        /// narrows the list with LIKE, so any wildcard characters in it widen the match. An empty
        /// value lists every faculty and adds a prompt item whose value is "", which becomes the
        /// initial SelectedValue.
        /// </summary>
        private void BindYx()
        {
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                FacultyDropDown.DataSource = new Comm().GetList("select * from zs_bs_yxsh where yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' order by yxsh").Tables[0].DefaultView;
                FacultyDropDown.DataTextField = "yxmc";
                FacultyDropDown.DataValueField = "yxsh";
                FacultyDropDown.DataBind();
            }
            else
            {
                FacultyDropDown.DataSource = new Comm().GetList("select * from zs_bs_yxsh order by yxsh").Tables[0].DefaultView;
                FacultyDropDown.DataTextField = "yxmc";
                FacultyDropDown.DataValueField = "yxsh";
                FacultyDropDown.DataBind();
            }
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                FacultyDropDown.Items.Insert(0, new ListItem("--请选择--", ""));
        }
        /// <summary>
        /// Filters subjects on b.mtyx equal to the selected faculty, so the prompt item's "" value
        /// yields only rows with an empty mtyx. The same DataSet is kept in session, so the print
        /// page prints exactly what was last bound.
        /// </summary>
        private void BindData()
        {
            string strSql = "";
            strSql += "select distinct a.kskmdm,b.kskmmc,b.cksm,isnull(b.tjbj,'0') tjbj";
            strSql += " from zs_bs_kmcj a,zs_bs_kskm b,zs_bs_yxsh c";
            strSql += " where a.kskmdm=b.kskmdm and a.yxsh=c.yxsh and b.mtyx='" + SqlText(FacultyDropDown.SelectedValue) + "'";
            
            DataSet ds = new Comm().GetList(strSql);
            Session["cksmwh_bs_Set"] = ds;

            dgData.PageSize = 15;
            ds.Tables[0].DefaultView.Sort = Tools.IsNull(Session["Sortcksmwh_bs"], "").ToString();
            // The session holds a 1-based page number and the grid wants a 0-based index; a
            // missing value gives "1" and therefore index 0, and a stored 3 gives index 2.
            dgData.CurrentPageIndex = int.Parse(Tools.IsNull(Session["Pagecksmwh_bs"], "1").ToString()) -1;
            dgData.DataSource = ds.Tables[0].DefaultView;
            // A stored page can point past the data once the faculty or the rows change, and
            // DataBind then throws. The catch moves to the last page, for example from stored page
            // 4 with 20 rows at 15 per page to index 1.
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

        private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // colours.
            if (e.Item.ItemIndex >= 0)
            {
                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';"); e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }


        private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Adds one so the session keeps the 1-based convention that BindData subtracts again.
            Session["Pagecksmwh_bs"] = e.NewPageIndex + 1;
            BindData();
        }

        private void cmdRefresh_Click(object sender, System.EventArgs e)
        {
            // Sends a script that reloads the page with a plain GET of its own path, which
            // discards the postback state.
            Response.Write("<script>location.href='" + Request.CurrentExecutionFilePath + "'</script>");
        }


        private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            BindData();
        }

        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void pager_PageChanged(object src, Wuqi.Webdiyer.PageChangedEventArgs e)
        {
            Session["Pagecksmwh_bs"] = e.NewPageIndex;
            BindData();
        }

        /// <summary>
        /// Clicking the column that matches the stored sort appends " desc". A third click sees
        /// "kskmmc desc" not equal to "kskmmc", so it returns to ascending. Arrow images are
        /// stripped from every header first, so only the sorted column shows one.
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {
            //去掉标题内容中的排序图标
            for (int i = 0; i < dgData.Columns.Count; i++)
            {
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "").Replace("<img src='../images/up_arrow.gif' border=0>", "");
            }

            //设置排序索引并加上排序图标
            if (Tools.IsNull(Session["Sortcksmwh_bs"], "").ToString() == e.SortExpression)
            {
                Session["Sortcksmwh_bs"] = Session["Sortcksmwh_bs"] + " desc";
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
                Session["Sortcksmwh_bs"] = e.SortExpression;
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

        private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindYx();
        }

        private void rdo3_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }

        private void rdo4_CheckedChanged(object sender, System.EventArgs e)
        {
            BindData();
        }


        /// <summary>
        /// Shows the success message after Save returns, so it does not reflect the affected row
        /// count.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
           Save();
            PageCtrl.ShowMessage(this,"保存成功!");
        }
        /// <summary>
        /// Builds one SQL string holding an UPDATE for each grid row that has the text box, writing
        /// the text and resetting tjbj to '0', then sends it in a single ExecuteSql call.
        /// Cells[0].Text supplies the subject code, so the first grid column must hold kskmdm.
        /// </summary>
        private void Save()
        {
            string strSql = "";
            foreach (DataGridItem i in dgData.Items)
            {
                TextBox txt_cksm = (TextBox)(i.FindControl("txtcksm"));
                if (txt_cksm != null)
                {
                    strSql = strSql + "Update zs_bs_kskm set cksm='" + SqlText(txt_cksm.Text) +
                              "',tjbj='0' where kskmdm='" + SqlText(i.Cells[0].Text) + "'";
                }
            }
            new Comm().ExecuteSql(strSql);
        }
        /// <summary>
        /// Save runs before validation, so the text is stored and tjbj is reset even when an empty
        /// box then aborts the submit. Rows are marked '1' only if their code exists in zs_bs_kskm.
        /// The czzt reset targets the selected faculty, and the final rebind lets ItemDataBound
        /// lock the submitted rows.
        /// </summary>
        private void btntj_Click(object sender, System.EventArgs e)
        {
            string strSql = "";

            Save();
            foreach (DataGridItem i in dgData.Items)
            {
                string kskmdm = i.Cells[0].Text;
                int count = 0 ;
                TextBox txt_cksm = (TextBox)(i.FindControl("txtcksm"));
                count = int.Parse(new Comm().ExecuteScalar("select count(kskmdm) from zs_bs_kskm where kskmdm='" + SqlText(kskmdm) + "'").ToString());
                if (txt_cksm != null)
                {
                    if (txt_cksm.Text.Trim() == "")
                    {
                        Admissions5.SystemFramework.PageCtrl.ShowMessage(this, "参考书目不可为空！");
                        return;
                    }

                    if (count != 0) 
                        strSql = strSql + "Update zs_bs_kskm set tjbj='1' where kskmdm='" + SqlText(i.Cells[0].Text) + "'";
                }
            }
            new Comm().ExecuteSql(strSql);
            new Comm().ExecuteSql("update zs_ss_zykfsz set czzt='0' where yxsh='" + SqlText(FacultyDropDown.SelectedValue) + "' and lb='B1' and gndm='cksmwh'");  
            BindData();
            PageCtrl.ShowMessage(this,"提交成功");
        }

        /// <summary>
        /// A single row with tjbj "1" disables Save and Submit for the whole page, besides that
        /// row's text box. The text box cast assumes any row with the label also has txtcksm.
        /// </summary>
        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            Label lbl_tjbj = (Label)e.Item.FindControl("lbltjbj");
            TextBox txt_cksm = (TextBox)(e.Item.FindControl("txtcksm"));
            if (lbl_tjbj != null && lbl_tjbj.Text == "1")
            {
                btnSave.Enabled = false;
                SubmitButton.Enabled = false;
                txt_cksm.Enabled = false;
            }
        }


        /// <summary>
        /// Adds up the rows on the current grid page whose tjbj label is "1"; printing needs at
        /// least one. It rebinds before opening the print window, so cksmwh_bs_Set is fresh, and
        /// the title in zsxx_zsnd combines the year from zs_dwxx with either the selected faculty
        /// name or a general heading.
        /// </summary>
        private void cmdPint_Click(object sender, System.EventArgs e)
        {
            int total = 0;
            for (int i = 0; i < dgData.Items.Count; i++)
            {
                Label lbl_tjbj = (Label)dgData.Items[i].FindControl("lbltjbj");
                if (lbl_tjbj != null)
                {
                    if (lbl_tjbj.Text == "1")
                    {
                        try
                        {
                            total += int.Parse(lbl_tjbj.Text);
                        }
                        catch { }
                    }
                }
            }
            if (total == 0)
            {
                PageCtrl.ShowMessage(this, "请提交信息后打印！");
                return;
            }
            else
            {
                BindData();
                string nd = new Comm().ExecuteScalar("select zsnd from zs_dwxx");
                if (FacultyDropDown.SelectedValue != "")
                    Session["zsxx_zsnd"] = nd + "年" + FacultyDropDown.SelectedItem.Text.Trim() + "命题科目参考书目";
                else
                    Session["zsxx_zsnd"] = nd + "年各院系命题参考书目";

                this.Page.RegisterStartupScript("1", "<script language=javascript>window.open('cksmwh_bs_print.aspx')</script>");
            }

        }

        /// <summary>
        /// The query has neither the faculty filter nor the third table, so the export covers every
        /// subject and ignores the grid's sort and paging.
        /// </summary>
        private void lnkToExcel_Click(object sender, System.EventArgs e)
        {
            string strSql = "";
            strSql += "select distinct a.kskmdm,b.kskmmc,b.cksm,isnull(b.tjbj,'0') tjbj";
            strSql += " from zs_bs_kmcj a,zs_bs_kskm b";
            strSql += " where a.kskmdm=b.kskmdm";

            DataTable dt = new Comm().GetList(strSql).Tables[0];
            DataTable2Excel(dt);
        }
        /// <summary>
        /// Renders a temporary unpaged DataGrid to HTML and sends it with an Excel content type.
        /// Response.End stops the request, so the page's own markup is not appended; a null table
        /// writes nothing and the page renders normally.
        /// </summary>
        public void DataTable2Excel(System.Data.DataTable dtData)
        {
            System.Web.UI.WebControls.DataGrid dgExport = null;
            HttpContext curContext = HttpContext.Current;
            System.IO.StringWriter strWriter = null;
            System.Web.UI.HtmlTextWriter htmlWriter = null;

            if (dtData != null)
            {
                curContext.Response.ContentType = "application/vnd.ms-excel";
                curContext.Response.ContentEncoding = System.Text.Encoding.UTF8;
                curContext.Response.Charset = "";

                strWriter = new System.IO.StringWriter();
                htmlWriter = new System.Web.UI.HtmlTextWriter(strWriter);

                dgExport = new DataGrid();
                dgExport.DataSource = dtData.DefaultView;
                dgExport.AllowPaging = false;
                dgExport.DataBind();

                dgExport.RenderControl(htmlWriter);
                curContext.Response.Write(strWriter.ToString());
                curContext.Response.End();
            }
        }
    }
}
