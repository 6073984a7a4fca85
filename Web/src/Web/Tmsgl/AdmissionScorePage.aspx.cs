/*
 * Lets staff enter each applicant's undergraduate composite, basic test and interview scores for a
 * chosen year, college and major, shows a weighted total per row, and saves the scores back to the
 * database. Page_Load first checks that score weights exist for the current admission year, then
 * fills the year, college and major lists in that order, because each list's query filters on the
 * previous list's selection. BindData loads the grid from the query BuildSQL assembles. Each score
 * box's TextChanged handler checks the entered value against the year's maximum and recomputes the
 * row total through ReturnZhcj. cmdAdd_Click validates every row, replaces each applicant's stored
 * score rows in one SQL batch and rebinds the grid, while a non-empty Zsgl_LoginUserYx session
 * value narrows the college list and locks rows flagged in cell 10.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Tmsgl
{
    /// <summary>
    /// State between requests lives in the grid's controls, the drop-down selections and the
    /// session value Zsgl_LoginUserYx; every query is built by concatenating values passed through
    /// SqlText.
    /// </summary>
    public class AdmissionScorePage : System.Web.UI.Page
    {
        /// <summary>
        /// Score grid: cell 0 holds the application number, cell 1 text used both as the name in
        /// error messages and as the xh key in jccscj_tms, and cell 10 a flag that locks the row
        /// for college users; each row carries the text boxes txtbkzhcj, txtjccscj, txtfscj and the
        /// label lblzcj.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgData;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
        protected System.Web.UI.WebControls.Label lblNum;
        protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
        protected System.Web.UI.WebControls.DropDownList MajorDropDown;
        protected System.Web.UI.WebControls.LinkButton cmdAdd;
        protected System.Web.UI.WebControls.LinkButton cmdRefresh;
        protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
        protected System.Web.UI.WebControls.TextBox BsWeightBox;
        protected System.Web.UI.WebControls.TextBox BsCoefficientBox;
        protected System.Web.UI.WebControls.TextBox MsWeightBox;
        protected System.Web.UI.WebControls.TextBox MsCoefficientBox;
        protected System.Web.UI.WebControls.TextBox TotalScoreBox;
        protected System.Web.UI.WebControls.TextBox ResearchWeightBox;
        protected System.Web.UI.WebControls.TextBox ResearchCoefficientBox;
        protected System.Web.UI.WebControls.TextBox ResearchScoreBox;
        protected System.Web.UI.WebControls.TextBox ResearchFactorBox;
        protected System.Web.UI.WebControls.TextBox TotalCoefficientBox;
        protected System.Web.UI.WebControls.TextBox SpareWeightBox;
        protected System.Web.UI.WebControls.TextBox TotalFactorBox;
        protected System.Web.UI.WebControls.TextBox RemarkBox;
        protected System.Web.UI.WebControls.Button btnGx;
        protected System.Web.UI.WebControls.TextBox TotalWeightBox;
        protected System.Web.UI.WebControls.DataGrid dgData1;
        protected Wuqi.Webdiyer.AspNetPager pager1;
        protected System.Web.UI.WebControls.HyperLink lnkExit;
        /// <summary>
        /// Set by the three TextChanged handlers to the index of the grid row whose score changed
        /// last.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox TextBox1;
        /// <summary>
        /// Set by the three TextChanged handlers to the field that changed last: jccscj, bkzhcj or
        /// fscj.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox Textbox2;
        protected System.Web.UI.WebControls.TextBox Textbox3;
        /// <summary>
        /// When checked, the grid lists only students whose byyx is not among the zs_dwxx unit
        /// codes, and ReturnZhcj uses the second weight row and leaves out the undergraduate score.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton rdowx;
        /// <summary>
        /// When checked, the grid lists only students whose byyx is one of the zs_dwxx unit codes,
        /// and the basic test and interview maximums come from the lbid '1' weight row.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton OwnSchoolRadio;
        protected System.Web.UI.WebControls.DropDownList YearDropDown;
        protected string sUploadPath;
        protected string sFileName;

        private void Page_Load(object sender, EventArgs e)
        {
                // Runs on the first request only; on postbacks the lists keep their items across
                // the round trip and the change handlers do any rebinding.
                if (!Page.IsPostBack)
                {
                    
                    // With no weight rows for the admission year stored in zs_dwxx, the page shows
                    // only an alert and leaves every list empty, since the maximum checks and
                    // ReturnZhcj read those rows.
                    if (Tools.IsNull(new Comm().ExecuteScalar("select count(*) from zcjqzwh_tms where nd=(select zsnd from zs_dwxx)"), "0").ToString() == "0")
                    {
                        Response.Write("<script>alert('复试成绩权重没有维护,请联系研究生院!')</script>");
                    }
                    else
                    {
                        BindDrop();
                        // Returning false from the browser's confirm dialog cancels the save
                        // postback.
                        cmdAdd.Attributes.Add("onclick", "return confirm('确定保存吗?')");
                    }
                    
                }
               

        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. ab'c
        /// becomes ab''c; null yields an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 绑定年度、院系,专业
        /// </summary>
        private void BindDrop()
        {
            // Order matters: BindYx filters on YearDropDown.SelectedValue and BindZy on
            // CollegeDropDown.SelectedValue, so each list must be bound before the one after it.
            BindNd();
            BindYx();
            BindZy();

        }
        /// <summary>
        /// 绑定年度
        /// </summary>
        private void BindNd()
        {
            // UNION drops duplicate years, and descending order puts the newest year first, so it
            // is the default selection the following binds read.
            YearDropDown.DataSource = new Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            YearDropDown.DataTextField = "nd";
            YearDropDown.DataValueField = "nd";
            YearDropDown.DataBind();
        }
        /// <summary>
        /// 绑定学院
        /// </summary>

        private void BindYx()
        {

            // A non-empty session college code marks a college user; a missing session entry makes
            // ToString throw NullReferenceException here and in the other session checks.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                // The session value is matched with LIKE, so any % or _ in it acts as a wildcard;
                // no placeholder is added, so the first matching college is selected.
                CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' and nd='" + SqlText(YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                CollegeDropDown.DataTextField = "yxmc";
                CollegeDropDown.DataValueField = "yxsh";
                CollegeDropDown.DataBind();
            }
            else
            {
                CollegeDropDown.DataSource = new Comm().GetList("select * from zs_ss_yxsh where nd='" + SqlText(YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                CollegeDropDown.DataTextField = "yxmc";
                CollegeDropDown.DataValueField = "yxsh";
                CollegeDropDown.DataBind();
            }
            // Only unrestricted users get the empty placeholder, whose empty value drops the
            // college filter in BuildSQL and blocks saving in cmdAdd_Click.
            if (Session["Zsgl_LoginUserYx"].ToString() == "")
                CollegeDropDown.Items.Insert(0, new ListItem("--请选择--", ""));


        }
        //绑定专业
        private void BindZy()
        {

            MajorDropDown.DataSource = new Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsh='" + SqlText(CollegeDropDown.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
            MajorDropDown.DataTextField = "zymc";
            MajorDropDown.DataValueField = "zydm";
            MajorDropDown.DataBind();
            // The placeholder is inserted after binding so it sits first and is selected; its
            // empty value drops the major filter in BuildSQL.
            MajorDropDown.Items.Insert(0, new ListItem("--请选择--", ""));

        }
        private void BindData()
        {
            // Columns 1 and 7 are hidden while rdowx is checked and shown again otherwise, so the
            // visibility always follows the current radio state.
            if (rdowx.Checked)
            {
                dgData.Columns[1].Visible = false;
                dgData.Columns[7].Visible = false;

            }
            else
            {
                dgData.Columns[1].Visible = true;
                dgData.Columns[7].Visible = true;
            }
            DataView dv = new Comm().GetList(BuildSQL()).Tables[0].DefaultView;
            
            // The count covers every row the query returned, not only those on the current grid
            // page.
            lblNum.Text = "信息共有：(" + dv.Table.Rows.Count + ")条";
            dgData.DataSource = dv;
            // If binding throws, for example because CurrentPageIndex points past the last page
            // after the row count shrank, the grid falls back to its last page and binds again.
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

        private string BuildSQL()
        {
            // The byyx, sqyx and mszy result columns are filled by correlated subqueries with
            // display names rather than codes, and the two name lookups that use year tables are
            // tied to the selected year.
            string strSQL = "select a.sqbh,a.xm,a.bkxh,";
            strSQL += "byyx=(select yxmc from dm_gdyxdw where yxdm=a.byyx),";
            strSQL += "sqyx=(select yxmc from zs_ss_yxsh where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsh=a.sqyxsh),";
            strSQL += "mszy=(select zymc from zs_ss_zydm where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsh=a.sqyxsh and zydm=a.mszy ),";
            // These scores come through left joins, so applicants without a saved score row or
            // basic test row show nulls.
            strSQL += " b.bkzhcj,c.jccscj,b.fscj,b.zcj,b.tjbj ";
            // left(a.sqbh,4) compares the first four characters of the application number with the
            // selected year.
            strSQL += " from zs_tmsxxb a left join zs_ss_tmscj b on  a.sqbh=b.sqbh  left join jccscj_tms c  on a.bkxh=c.xh where  left(a.sqbh,4)='" + SqlText(YearDropDown.SelectedValue) + "' ";
            // Keeps applications whose status magnitude is at least 2, with null treated as 0, and
            // whose msbj is '1'.
            strSQL += " and abs(isnull(a.sqshzt,0))>=2 and isnull(a.msbj,'0')='1' ";
            // An applicant belongs to the chosen college either through its application college
            // when tjbj is '0' or null, or through tjyx when tjbj is '1'.
            if (CollegeDropDown.SelectedValue != "")
                strSQL += " and ((a.sqyxsh='" + SqlText(CollegeDropDown.SelectedValue) + "' and isnull(a.tjbj,'0')='0') or (a.tjyx='" + SqlText(CollegeDropDown.SelectedValue) + "' and isnull(a.tjbj,'0')='1'))";
            if (MajorDropDown.SelectedValue != "")
                strSQL += " and a.mszy='" + SqlText(MajorDropDown.SelectedValue) + "'";
            // When neither radio is checked, no filter on byyx is added and all graduating schools
            // appear.
            if (OwnSchoolRadio.Checked)
            {
                strSQL += " and a.byyx in(select distinct dwdm From zs_dwxx)";
            }
            if (rdowx.Checked)
            {
                strSQL += " and a.byyx not in (select distinct dwdm From zs_dwxx)";
            }
            // Sorting by bkxh then sqbh gives a stable row order, so row positions stay the same
            // from one bind to the next.
            strSQL += " order by a.bkxh,a.sqbh";

            return strSQL;
        }


        private void dgData_ItemCreated(object sender, DataGridItemEventArgs e)
        {

            // Header, footer and pager items have ItemIndex -1, so only data rows get the hover
            // highlight.
            if (e.Item.ItemIndex >= 0)
            {


                e.Item.Attributes.Add("onMouseOver", "javascript:this.bgColor='#CBD5FF';");
                e.Item.Attributes.Add("onMouseOut", "javascript:this.bgColor='#ffffff';");
            }
        }



        /// <summary>
        /// Handles an edit of the basic test box: it reaches the row through the sender's parent
        /// cell and row, reparses all three scores of that row, checks each against its maximum and
        /// then updates the row total. txtbkzhcj_TextChanged and txtfscj_TextChanged repeat this
        /// logic and differ only in the marker written to Textbox2, so a change must be made in all
        /// three.
        /// </summary>
        protected void txtjccscj_TextChanged(object sender, System.EventArgs e)
        {
            TextBox thisTB = (TextBox)sender;
            TableCell thisTC = (TableCell)thisTB.Parent;
            DataGridItem thisDGI = (DataGridItem)thisTC.Parent;
            TextBox txtbkzhcj = (TextBox)thisDGI.FindControl("txtbkzhcj");
            TextBox txtjccscj = (TextBox)thisDGI.FindControl("txtjccscj");
            TextBox txtfscj = (TextBox)thisDGI.FindControl("txtfscj");
            Label lblzcj = (Label)thisDGI.FindControl("lblzcj");
            decimal bkzhcj = 0;
            decimal jccscj = 0;
            decimal fscj = 0;
            // Text that fails to parse is swallowed and stays 0, so it passes the maximum check
            // and counts as 0 in the total; cmdAdd_Click is where such text gets reported.
            if (txtbkzhcj.Text != "")
            {
                 try
                 {
                     bkzhcj = decimal.Parse(txtbkzhcj.Text);
                 }
                 catch { }
                 // The undergraduate composite maximum always comes from the lbid '1' row,
                 // whichever radio is checked. On failure the box is cleared and the handler
                 // returns before the total is recomputed, so lblzcj keeps its earlier value.
                 if (bkzhcj >decimal.Parse(new Comm().ExecuteScalar("select pscjmf from zcjqzwh_tms  where nd='"+SqlText(YearDropDown.SelectedValue)+"' and lbid='1' ").ToString()))
                 {
                     txtbkzhcj.Text = "";
                     PageCtrl.ShowMessage(this, "本科综合成绩不得大于本科综合成绩满分!");
                     return;
                 }
            }
            else
                bkzhcj = 0;
            if (txtjccscj.Text != "")
            {
                 try
                 {
                     jccscj = decimal.Parse(txtjccscj.Text);
                 }
                 catch { }
                // The basic test maximum comes from the lbid '1' row when OwnSchoolRadio is
                // checked and from the lbid '0' row otherwise.
                if (OwnSchoolRadio.Checked)
                {
                    if (jccscj >decimal.Parse(new Comm().ExecuteScalar("select jccjmf from zcjqzwh_tms  where nd='"+SqlText(YearDropDown.SelectedValue)+"' and lbid='1' ").ToString()))
                    {
                        txtjccscj.Text = "";
                        PageCtrl.ShowMessage(this, "基础测试成绩不得大于基础测试成绩满分!");
                        return;
                    }

                }
                else if (jccscj > decimal.Parse(new Comm().ExecuteScalar("select jccjmf from zcjqzwh_tms  where nd='" + SqlText(YearDropDown.SelectedValue) + "' and lbid='0' ").ToString()))
                {
                    txtjccscj.Text = "";
                    PageCtrl.ShowMessage(this, "基础测试成绩不得大于基础测试成绩满分!");
                    return;
                }
            }
            else
                jccscj = 0;
            if (txtfscj.Text != "")
            {
                 try
                 {
                     fscj = decimal.Parse(txtfscj.Text);
                 }
                 catch { }
                // The interview maximum follows the same rule: the lbid '1' row for
                // OwnSchoolRadio, the lbid '0' row otherwise.
                if (OwnSchoolRadio.Checked)
                {
                    if (fscj > decimal.Parse(new Comm().ExecuteScalar("select fscjmf from zcjqzwh_tms  where nd='"+SqlText(YearDropDown.SelectedValue)+"' and lbid='1' ").ToString()))
                    {
                        txtfscj.Text = "";
                        PageCtrl.ShowMessage(this, "复试成绩不得大于复试成绩满分!");
                        return;
                    }

                }
                else if (fscj > decimal.Parse(new Comm().ExecuteScalar("select fscjmf from zcjqzwh_tms  where nd='" + SqlText(YearDropDown.SelectedValue) + "' and lbid='0' ").ToString()))
                {
                    txtfscj.Text = "";
                    PageCtrl.ShowMessage(this, "复试成绩不得大于复试成绩满分!");
                    return;
                }
                
            }
            else
                fscj = 0;
            // The total is reached only after all three checks pass, so it always reflects the
            // values left in the boxes.
            lblzcj.Text = ReturnZhcj(bkzhcj, jccscj, fscj).ToString();

            // Records the edited row's index and which field changed, overwriting the previous
            // edit's values.
            TextBox1.Text = thisDGI.ItemIndex.ToString();
            Textbox2.Text = "jccscj";
        }

        /// <summary>
        /// Same checks and total as txtjccscj_TextChanged, triggered by the undergraduate composite
        /// box; writes bkzhcj as the field marker.
        /// </summary>
        protected void txtbkzhcj_TextChanged(object sender, System.EventArgs e)
        {
            TextBox thisTB = (TextBox)sender;
            TableCell thisTC = (TableCell)thisTB.Parent;
            DataGridItem thisDGI = (DataGridItem)thisTC.Parent;
            TextBox txtbkzhcj = (TextBox)thisDGI.FindControl("txtbkzhcj");
            TextBox txtjccscj = (TextBox)thisDGI.FindControl("txtjccscj");
            TextBox txtfscj = (TextBox)thisDGI.FindControl("txtfscj");
            Label lblzcj = (Label)thisDGI.FindControl("lblzcj");
            decimal bkzhcj = 0;
            decimal jccscj = 0;
            decimal fscj = 0;
            if (txtbkzhcj.Text != "")
            {
                 try
                 {
                     bkzhcj = decimal.Parse(txtbkzhcj.Text);
                 }
                 catch { }
                // Each check runs its own scalar query, so one edit can cost up to three queries
                // before ReturnZhcj loads the weight table.
                if (bkzhcj > decimal.Parse(new Comm().ExecuteScalar("select pscjmf from zcjqzwh_tms  where nd='" + SqlText(YearDropDown.SelectedValue) + "' and lbid='1' ").ToString()))
                {
                    txtbkzhcj.Text = "";
                    PageCtrl.ShowMessage(this, "本科综合成绩不得大于本科综合成绩满分!");
                    return;
                }
            }
            else
                bkzhcj = 0;
            if (txtjccscj.Text != "")
            {
                 try
                 {
                     jccscj = decimal.Parse(txtjccscj.Text);
                 }
                 catch { }
                if (OwnSchoolRadio.Checked)
                {
                    if (jccscj > decimal.Parse(new Comm().ExecuteScalar("select jccjmf from zcjqzwh_tms  where nd='" + SqlText(YearDropDown.SelectedValue) + "' and lbid='1' ").ToString()))
                    {
                        txtjccscj.Text = "";
                        PageCtrl.ShowMessage(this, "基础测试成绩不得大于基础测试成绩满分!");
                        return;
                    }

                }
                else if (jccscj > decimal.Parse(new Comm().ExecuteScalar("select jccjmf from zcjqzwh_tms  where nd='" + SqlText(YearDropDown.SelectedValue) + "' and lbid='0' ").ToString()))
                {
                    txtjccscj.Text = "";
                    PageCtrl.ShowMessage(this, "基础测试成绩不得大于基础测试成绩满分!");
                    return;
                }
            }
            else
                jccscj = 0;
            if (txtfscj.Text != "")
            {
                 try
                 {
                     fscj = decimal.Parse(txtfscj.Text);
                 }
                 catch { }
                if (OwnSchoolRadio.Checked)
                {
                    if (fscj > decimal.Parse(new Comm().ExecuteScalar("select fscjmf from zcjqzwh_tms  where nd='" + SqlText(YearDropDown.SelectedValue) + "' and lbid='1' ").ToString()))
                    {
                        txtfscj.Text = "";
                        PageCtrl.ShowMessage(this, "复试成绩不得大于复试成绩满分!");
                        return;
                    }

                }
                else if (fscj > decimal.Parse(new Comm().ExecuteScalar("select fscjmf from zcjqzwh_tms  where nd='" + SqlText(YearDropDown.SelectedValue) + "' and lbid='0' ").ToString()))
                {
                    txtfscj.Text = "";
                    PageCtrl.ShowMessage(this, "复试成绩不得大于复试成绩满分!");
                    return;
                }
            }
            else
                fscj = 0;
            lblzcj.Text = ReturnZhcj(bkzhcj, jccscj, fscj).ToString();
            TextBox1.Text = thisDGI.ItemIndex.ToString();
            Textbox2.Text = "bkzhcj";
        }


        /// <summary>
        /// Same checks and total as the other two handlers, triggered by the interview score box;
        /// writes fscj as the field marker.
        /// </summary>
        protected void txtfscj_TextChanged(object sender, System.EventArgs e)
        {
            TextBox thisTB = (TextBox)sender;
            TableCell thisTC = (TableCell)thisTB.Parent;
            DataGridItem thisDGI = (DataGridItem)thisTC.Parent;
            TextBox txtbkzhcj = (TextBox)thisDGI.FindControl("txtbkzhcj");
            TextBox txtjccscj = (TextBox)thisDGI.FindControl("txtjccscj");
            TextBox txtfscj = (TextBox)thisDGI.FindControl("txtfscj");
            Label lblzcj = (Label)thisDGI.FindControl("lblzcj");
            decimal bkzhcj = 0;
            decimal jccscj = 0;
            decimal fscj = 0;
            if (txtbkzhcj.Text != "")
            {
                 try
                 {
                     bkzhcj = decimal.Parse(txtbkzhcj.Text);
                 }
                 catch { }
                 if (bkzhcj > decimal.Parse(new Comm().ExecuteScalar("select pscjmf from zcjqzwh_tms  where nd='" + SqlText(YearDropDown.SelectedValue) + "' and lbid='1' ").ToString()))
                 {
                     txtbkzhcj.Text = "";
                     PageCtrl.ShowMessage(this, "本科综合成绩不得大于本科综合成绩满分!");
                     return;
                 }
            }
            else
                bkzhcj = 0;
            if (txtjccscj.Text != "")
            {
                 try
                 {
                     jccscj = decimal.Parse(txtjccscj.Text);
                 }
                 catch { }
                 if (OwnSchoolRadio.Checked)
                 {
                     if (jccscj > decimal.Parse(new Comm().ExecuteScalar("select jccjmf from zcjqzwh_tms  where nd='" + SqlText(YearDropDown.SelectedValue) + "' and lbid='1' ").ToString()))
                     {
                         txtjccscj.Text = "";
                         PageCtrl.ShowMessage(this, "基础测试成绩不得大于基础测试成绩满分!");
                         return;
                     }

                 }
                 else if (jccscj > decimal.Parse(new Comm().ExecuteScalar("select jccjmf from zcjqzwh_tms  where nd='" + SqlText(YearDropDown.SelectedValue) + "' and lbid='0' ").ToString()))
                 {
                     txtjccscj.Text = "";
                     PageCtrl.ShowMessage(this, "基础测试成绩不得大于基础测试成绩满分!");
                     return;
                 }
            }
            else
                jccscj = 0;
            if (txtfscj.Text != "")
            {
                 try
                 {
                     fscj = decimal.Parse(txtfscj.Text);
                 }
                 catch { }
                if (OwnSchoolRadio.Checked)
                {
                    if (fscj > decimal.Parse(new Comm().ExecuteScalar("select fscjmf from zcjqzwh_tms  where nd='" + SqlText(YearDropDown.SelectedValue) + "' and lbid='1' ").ToString()))
                    {
                        txtfscj.Text = "";
                        PageCtrl.ShowMessage(this, "复试成绩不得大于复试成绩满分!");
                        return;
                    }

                }
                else if (fscj > decimal.Parse(new Comm().ExecuteScalar("select fscjmf from zcjqzwh_tms  where nd='" + SqlText(YearDropDown.SelectedValue) + "' and lbid='0' ").ToString()))
                {
                    txtfscj.Text = "";
                    PageCtrl.ShowMessage(this, "复试成绩不得大于复试成绩满分!");
                    return;
                }
            }
            else
                fscj = 0;
            lblzcj.Text = ReturnZhcj(bkzhcj, jccscj, fscj).ToString();
            TextBox1.Text = thisDGI.ItemIndex.ToString();
            Textbox2.Text = "fscj";
        }
        /// <summary>
        /// The query button rebinds the grid with the current year, college, major and radio
        /// filters.
        /// </summary>
        private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
               BindData();
        }

        /// <summary>
        /// Majors are rebound first because BindData reads MajorDropDown; afterwards the
        /// placeholder is selected, so the grid shows every major of the new college.
        /// </summary>
        private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            BindZy();
            BindData();
        }

        /// <summary>
        /// A major change needs only a grid rebind, since no other list depends on the major.
        /// </summary>
        private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
        {
               BindData();
        }

        /// <summary>
        /// Saves in two passes: the first only checks that every non-empty score parses as a
        /// decimal and collects one message per bad box, and the second runs only when nothing
        /// failed and builds one SQL batch for all rows.
        /// </summary>
        private void cmdAdd_Click(object sender, System.EventArgs e)
        {

            // Saving needs a selected college; college users get no placeholder in their list.
            if (CollegeDropDown.SelectedValue == "")
                PageCtrl.ShowMessage(this, "请选择院系");
            else
            {
                string strErr = "";
                foreach (DataGridItem thisDGI in dgData.Items)
                {
                    TextBox txtbkzhcj = (TextBox)thisDGI.FindControl("txtbkzhcj");
                    TextBox txtjccscj = (TextBox)thisDGI.FindControl("txtjccscj");
                    TextBox txtfscj = (TextBox)thisDGI.FindControl("txtfscj");
                    // The text of cell 1 is used as the student's name in the error messages.
                    string xm = thisDGI.Cells[1].Text;
                    if ((txtbkzhcj != null) && (txtjccscj != null) && (txtfscj != null))
                    {
                        if (txtbkzhcj.Text.Trim() != "")
                        {
                            try
                            {
                                decimal.Parse(txtbkzhcj.Text);
                            }
                            catch
                            {
                                strErr += "姓名为:" + xm + "的学生录入的分数不是合法数值!\\n\\r";
                            }
                        }
                        if (txtjccscj.Text.Trim() != "")
                        {
                            try
                            {
                                decimal.Parse(txtjccscj.Text);
                            }
                            catch
                            {
                                strErr += "姓名为:" + xm + "的学生录入的分数不是合法数值!\\n\\r";
                            }
                        }
                        if (txtfscj.Text.Trim() != "")
                        {
                            try
                            {
                                decimal.Parse(txtfscj.Text);
                            }
                            catch
                            {
                                strErr += "姓名为:" + xm + "的学生录入的分数不是合法数值!\\n\\r";
                            }
                        }
                    }
                }
                // Any parse error shows the collected messages and stops the save, so no row is
                // written.
                if (strErr.Length != 0)
                    PageCtrl.ShowMessage(this, strErr);
                else
                {
                    decimal bkzh = 0, jccscj = 0, fscj = 0, zcj = 0;
                    string strSql = "";
                    foreach (DataGridItem thisDGI in dgData.Items)
                    {
                        TextBox txtbkzhcj = (TextBox)thisDGI.FindControl("txtbkzhcj");
                        TextBox txtjccscj = (TextBox)thisDGI.FindControl("txtjccscj");
                        TextBox txtfscj = (TextBox)thisDGI.FindControl("txtfscj");
                        Label lblzcj = (Label)thisDGI.FindControl("lblzcj");
                        // Rows locked for a college user cannot be edited and keep their stored row.
                        if (Session["Zsgl_LoginUserYx"].ToString() != "" && thisDGI.Cells[10].Text == "1")
                            continue;
                        if ((txtbkzhcj != null) && (txtjccscj != null) && (lblzcj != null) && (txtfscj != null))
                        {
                            if (txtbkzhcj.Text.Trim() != "")
                                bkzh = decimal.Parse(txtbkzhcj.Text);
                            else
                                bkzh = 0;
                            if (txtjccscj.Text.Trim() != "")
                                jccscj = decimal.Parse(txtjccscj.Text);
                            else
                                jccscj = 0;
                            if (txtfscj.Text.Trim() != "")
                                fscj = decimal.Parse(txtfscj.Text);
                            else
                                fscj = 0;
                            // The total is read from lblzcj as the TextChanged handlers last set
                            // it, not recomputed here, so an empty label saves 0.
                            if (lblzcj.Text.Trim() != "")
                                zcj = decimal.Parse(lblzcj.Text);
                            else
                                zcj = 0;
                        }
                        // Each row's stored score row is deleted and reinserted with pm reset to
                        // null and tjbj to '0'. The basic test score is also rewritten in
                        // jccscj_tms, keyed by year and the cell 1 text.
                        strSql += " delete from zs_ss_tmscj where sqbh='" + SqlText(thisDGI.Cells[0].Text) + "' ";
                        strSql += " insert into zs_ss_tmscj (sqbh,bkzhcj,jccscj,fscj,zcj,pm,tjbj)";
                        strSql += " select '" + SqlText(thisDGI.Cells[0].Text) + "','" + bkzh + "','" + jccscj + "','" + fscj + "'," + " '" + zcj + "',null,'0'  ";
                        strSql += "   delete from jccscj_tms where nd='" + SqlText(YearDropDown.SelectedValue) + "'and xh='" + SqlText(thisDGI.Cells[1].Text) + "' ";
                        strSql += " insert into jccscj_tms(nd,xh,jccscj) select '" + SqlText(YearDropDown.SelectedValue) + "','" + SqlText(thisDGI.Cells[1].Text) + "','"+jccscj+"'";
                            
                    }
                    // The batch runs in one ExecuteSql call only when at least one row produced
                    // statements; the success message and rebind happen either way.
                    if (strSql != "")
                        new Comm().ExecuteSql(strSql);
                    PageCtrl.ShowMessage(this, "保存成功");
                    BindData();

                }
            }
        }
        /// <summary>
        /// Adds client-side keyboard and focus behaviour to each row's score boxes and, for college
        /// users, sets which boxes can be edited.
        /// </summary>
        private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {

            TextBox txtbkzhcj = (TextBox)e.Item.FindControl("txtbkzhcj");
            TextBox txtjccscj = (TextBox)e.Item.FindControl("txtjccscj");
            TextBox txtfscj = (TextBox)e.Item.FindControl("txtfscj");


            if ((txtbkzhcj != null)  && (txtjccscj != null)  && (txtfscj != null))
            {
                // Key code 13 (Enter) is rewritten to 9 (Tab), so in browsers that allow assigning
                // event.keyCode, Enter moves focus instead of submitting the form.
                txtbkzhcj.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
                txtjccscj.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
                txtfscj.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
                // Selecting the contents on focus lets a typed score replace the old one.
                txtbkzhcj.Attributes.Add("onFocus", "javascript:select();");
                txtjccscj.Attributes.Add("onFocus", "javascript:select();");
                txtfscj.Attributes.Add("onFocus", "javascript:select();");
            }
            // Only college users get per-row locking; for other users these lines leave Enabled
            // untouched.
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                // Header, footer and pager items have no score boxes or fewer cells, so the null
                // dereference or index error they raise here is swallowed.
                try
                {
                    // A '1' in cell 10 locks all three boxes. Otherwise a college user may edit
                    // the composite and interview scores, but the basic test box stays disabled.
                    if (e.Item.Cells[10].Text == "1")
                    {

                        txtbkzhcj.Enabled = false;
                        txtjccscj.Enabled = false;
                        txtfscj.Enabled = false;

                    }
                    else
                    {
                         txtbkzhcj.Enabled = true;
                         txtjccscj.Enabled = false;
                         txtfscj.Enabled = true;
                    }
                }
                catch { }

            }

        }

        /// <summary>
        /// Loads every weight row for the selected year and turns the three scores into one
        /// weighted total, rounded to six decimal places.
        /// </summary>
        private decimal ReturnZhcj(decimal bkzhcj, decimal jccscj, decimal fscj)
        {
            decimal zcj = 0;
            decimal pscjxs = 0;
            decimal jccjxs = 0;
            decimal fscjxs = 0;
            decimal pscjmf = 0;
            decimal jccjmf = 0;
            decimal fscjmf = 0;
            decimal zcjmf = 0;
            decimal jccjxs1 = 0;
            decimal fscjxs1 = 0;
            decimal jccjmf1 = 0;
            decimal fscjmf1 = 0;
            decimal zcjmf1 = 0;
            // Rows are ordered by lbid descending, so Rows[0] is expected to hold the lbid 1
            // settings and Rows[1] the lbid 0 settings; a year with only one row leaves the
            // lbid 0 values at 0.
            DataTable dt = new Comm().GetList("select * from zcjqzwh_tms where nd='"+SqlText(YearDropDown.SelectedValue)+"'  order by nd,lbid desc ").Tables[0];
            // A column holding DBNull turns into an empty string, which decimal.Parse rejects with
            // FormatException.
            if (dt.Rows.Count > 0)
            {
                pscjxs = decimal.Parse(dt.Rows[0]["pscjxs"].ToString());
                pscjmf = decimal.Parse(dt.Rows[0]["pscjmf"].ToString());
                jccjxs = decimal.Parse(dt.Rows[0]["jccjxs"].ToString());
                jccjmf = decimal.Parse(dt.Rows[0]["jccjmf"].ToString());
                fscjxs = decimal.Parse(dt.Rows[0]["fscjxs"].ToString());
                fscjmf = decimal.Parse(dt.Rows[0]["fscjmf"].ToString());
                zcjmf = decimal.Parse(dt.Rows[0]["zcjmf"].ToString());
                if (dt.Rows.Count > 1)
                {
                jccjxs1 = decimal.Parse(dt.Rows[1]["jccjxs"].ToString());
                jccjmf1 = decimal.Parse(dt.Rows[1]["jccjmf"].ToString());
                fscjxs1 = decimal.Parse(dt.Rows[1]["fscjxs"].ToString());
                fscjmf1 = decimal.Parse(dt.Rows[1]["fscjmf"].ToString());
                zcjmf1 = decimal.Parse(dt.Rows[1]["zcjmf"].ToString());
                }
            }
            // With rdowx checked only the basic test and interview scores count, using the second
            // row: a 60 of 100 with zcjmf1 100 and weight 40 gives 24, and a 90 of 100 with weight
            // 60 gives 54, for 78. A zero maximum, as when the year has only one row, makes the
            // decimal division throw DivideByZeroException.
            if (rdowx.Checked)
            {
                    zcj=Math.Round((jccscj/jccjmf1*zcjmf1*jccjxs1/100+fscj/fscjmf1*zcjmf1*fscjxs1/100),6);
                    return Decimal.Round(zcj, 6);
            }
            else
            {
                // Each score is scaled to its share of the total maximum and weighted by its
                // percentage: with every maximum 100 and weights 30, 20 and 50, scores of 80, 60
                // and 90 give 24 + 12 + 45 = 81.
                zcj = Math.Round((bkzhcj / pscjmf * zcjmf * pscjxs / 100 + jccscj / jccjmf * zcjmf * jccjxs / 100 + fscj / fscjmf * zcjmf * fscjxs / 100),6);
                 return Decimal.Round(zcj, 6);
            }

        }

        /// <summary>
        /// A year change rebinds colleges and then majors, in that order; the grid keeps its old
        /// rows until another event calls BindData.
        /// </summary>
        private void drpnd_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindYx();
            BindZy();
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so every handler, Load included, is
        /// attached before the page raises those events.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
            this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
            this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
            this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
            this.rdowx.CheckedChanged += new System.EventHandler(this.rdowx_CheckedChanged);
            this.OwnSchoolRadio.CheckedChanged += new System.EventHandler(this.rdobx_CheckedChanged);
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
            this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
            this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// BuildSQL reads OwnSchoolRadio, so changing it rebuilds the grid.
        /// </summary>
        private void rdobx_CheckedChanged(object sender, EventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// BindData and BuildSQL read rdowx, so changing it rebuilds the grid with the matching
        /// filter and column visibility.
        /// </summary>
        private void rdowx_CheckedChanged(object sender, EventArgs e)
        {
            BindData();
        }

        
    }
}
