/*
 * Lets staff enter retest marks: they pick a year, college and major, list the candidates flagged
 * fsbj='1', and then save or finally submit those candidates' marks to zs_ss_fscj. The dropdowns
 * are bound in chained order (year, then college, then major) because each query filters by the
 * selection above it, and BindData reads all three to build the grid. Editing any of the three
 * mark boxes in a row posts back, recomputes that row's derived scores from the weights in
 * zs_ss_zhcjxsb or zs_ss_zhcjxsb_mba, and rewrites that one candidate's zs_ss_fscj row. Save
 * rewrites every unlocked row on the current grid page, and submit sets tjbj='1' so that
 * ItemDataBound locks those rows afterwards. The grid's page index and sort expression live in the
 * session keys Fscjlr_sspage and Fscjlr_ss, so they survive rebinding.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;


namespace Web.Retest
{
	/// <summary>
	/// Code-behind for the page. Each database call creates a new Admissions5.Component.Comm
	/// instance and sends SQL text built by concatenation. String values from controls and session
	/// are wrapped with SqlText where they go inside quoted literals.
	/// </summary>
	public class RetestScoreEntryPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgData;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image3;
		protected System.Web.UI.WebControls.Label lblNum;
		protected System.Web.UI.WebControls.DropDownList CollegeDropDown;
		protected System.Web.UI.WebControls.DropDownList MajorDropDown;
		protected System.Web.UI.WebControls.LinkButton cmdAdd;
		protected System.Web.UI.WebControls.LinkButton cmdRefresh;
		protected System.Web.UI.HtmlControls.HtmlInputImage Image2;
		protected System.Web.UI.WebControls.TextBox WrittenMaxScoreBox;
		protected System.Web.UI.WebControls.TextBox WrittenWeightBox;
		protected System.Web.UI.WebControls.TextBox InterviewMaxScoreBox;
		protected System.Web.UI.WebControls.TextBox InterviewWeightBox;
		protected System.Web.UI.WebControls.TextBox ConversionRatioBox;
		protected System.Web.UI.WebControls.TextBox ResearchMaxScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchWeightAltBox;
		protected System.Web.UI.WebControls.TextBox ResearchFullScoreBox;
		protected System.Web.UI.WebControls.TextBox ResearchWeightBox;
		protected System.Web.UI.WebControls.TextBox ListeningWeightAltBox;
		protected System.Web.UI.WebControls.TextBox WrittenRemarkAltBox;
		protected System.Web.UI.WebControls.TextBox ListeningWeightBox;
		protected System.Web.UI.WebControls.TextBox WrittenRemarkBox;
        protected System.Web.UI.WebControls.Button btnGx;
		protected System.Web.UI.WebControls.TextBox ListeningMaxScoreBox;
		protected System.Web.UI.WebControls.DataGrid dgData1;
		protected Wuqi.Webdiyer.AspNetPager pager1;
		protected HyperLink lnkExit;
		/// <summary>
		/// TextBox1 and Textbox2 receive two values from the TextChanged handlers: the index of the
		/// last edited grid row and the name of the field that changed (bscj, kycj or mscj).
		/// </summary>
		protected TextBox TextBox1;
		protected LinkButton SubmitButton;
		protected TextBox Textbox2;
		protected TextBox Textbox3;
		protected System.Web.UI.WebControls.DropDownList YearDropDown;
	
		/// <summary>
		/// Setup runs only on the first request; on postbacks all work happens in the wired event
		/// handlers.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				// Fills the year, college and major lists before anything reads their
				// SelectedValue.
				BindDrop(); 
				// Returning false from onclick cancels the postback, so Save and Submit run only
				// after the user accepts the confirm dialog.
				cmdAdd.Attributes.Add( "onclick", "return confirm('确定保存吗?')");
                SubmitButton.Attributes.Add("onclick", "return confirm('提交成绩成后，成绩不可以修改确定提交吗?')");
                // The 1=2 condition returns no rows but keeps the column schema, so the grid
                // renders empty until a search calls BindData; xm is supplied here as a literal
                // blank.
                dgData.DataSource = new Admissions5.Component.Comm().GetList("select ksbh,' ' xm,kycj,mscj,tlcj,bscj,fscj,bz from zs_ss_fscj  where 1=2" ).Tables[0].DefaultView;
				dgData.DataBind();

                // The feature-switch check runs after binding, so a closed feature still sends the
                // page, but the written script then sends the browser back.
                Gnkfsz();

			}
		}


        /// <summary>
        /// Checks the per-college feature switch in zs_ss_zykfsz, matched on lb+gndm concatenated
        /// to 'S5ksfscjlr'; btntj_Click later sets czzt on that same row. Only users with a
        /// non-empty Zsgl_LoginUserYx are checked.
        /// </summary>
        private void Gnkfsz()
        {
            if (Session["Zsgl_LoginUserYx"].ToString() != "")
            {
                System.Data.DataTable dt = new Admissions5.Component.Comm().GetList("select syzt,czzt from zs_ss_zykfsz where lb+gndm='S5ksfscjlr' and yxsh='" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "'").Tables[0];
                // Only a syzt of "0" closes the page; any other value, or no matching row, lets
                // the user in.
                if (dt.Rows.Count > 0 && dt.Rows[0]["syzt"].ToString() == "0")
                {
                    PageCtrl.ShowMessage1(this, "该功能已关闭,请与招生办联系！");
                    // Written during Load, the script lands ahead of the page markup, and
                    // history.back() returns the browser to the previous page.
                    Response.Write("<script language=javascript>history.back();</script>");
                }
            }
        }

		/// <summary>
		/// Doubles every single quote so the value can sit inside a '...' SQL literal; for example
		/// ab'c becomes ab''c. Null becomes the empty string, so callers never get null back.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		#region 绑定下拉菜单
		/// <summary>
		/// Order matters: BindYx filters by YearDropDown.SelectedValue, and BindZy filters by both
		/// year and college. After each DataBind, the first item is the selection.
		/// </summary>
		private void BindDrop()
		{
			BindNd();
			BindYx();
			BindZy();
		}


        private void BindNd()
        {
            // The union merges the years from zs_sbm.nd and zs_dwxx.zsnd into one distinct list
            // under the first select's column name nd, newest first, so the latest year becomes
            // the default selection.
            YearDropDown.DataSource = new Admissions5.Component.Comm().GetList("select distinct nd from zs_sbm union select zsnd from zs_dwxx order by nd desc").Tables[0].DefaultView;
            YearDropDown.DataTextField = "nd";
            YearDropDown.DataValueField = "nd";
            YearDropDown.DataBind();
        }


		/// <summary>
		/// A user with a college in session sees only colleges whose yxsh matches that value under
		/// LIKE, and the first one is preselected. A user without one gets every college for the
		/// year plus a leading blank item.
		/// </summary>
		private void BindYx()
		{
			if (Session["Zsgl_LoginUserYx"].ToString() != "")
			{
                CollegeDropDown.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where yxsh like '" + SqlText(Session["Zsgl_LoginUserYx"].ToString()) + "' and nd='" + SqlText(YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
                CollegeDropDown.DataTextField = "yxmc";
                CollegeDropDown.DataValueField = "yxsh";
				CollegeDropDown.DataBind();
			}
			else
			{
                CollegeDropDown.DataSource = new Admissions5.Component.Comm().GetList("select * from zs_ss_yxsh where nd='" + SqlText(YearDropDown.SelectedValue) + "' order by yxsh").Tables[0].DefaultView;
				CollegeDropDown.DataTextField = "yxmc";
				CollegeDropDown.DataValueField = "yxsh";
				CollegeDropDown.DataBind();
			}
			// Because only unrestricted users get the blank item, their SelectedValue starts as
			// "". BindData treats that as no college filter, and cmdAdd_Click and btntj_Click
			// reject it.
			if (Session["Zsgl_LoginUserYx"].ToString() == "")
				CollegeDropDown.Items.Insert( 0, new ListItem("--请选择--", "") ); 
		}


		/// <summary>
		/// Lists the majors of the selected year and college; with no college selected, the query
		/// matches yxsh=''. The blank item inserted at index 0 becomes the selection, so a freshly
		/// bound list applies no major filter.
		/// </summary>
		private void BindZy()
		{
            MajorDropDown.DataSource = new Admissions5.Component.Comm().GetList("select zydm,zymc from zs_ss_zydm where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsh='" + SqlText(CollegeDropDown.SelectedValue) + "' order by zydm").Tables[0].DefaultView;
			MajorDropDown.DataTextField = "zymc";
			MajorDropDown.DataValueField = "zydm";
			MajorDropDown.DataBind();
			MajorDropDown.Items.Insert( 0, new ListItem("--请选择--", "") ); 
		}
		#endregion

		/// <summary>
		/// Reloads the grid from zs_sbm joined with v_zs_ss_cjk on ksbh, restricted to fsbj='1'.
		/// Each candidate's stored marks are pulled by correlated subqueries from zs_ss_fscj, and
		/// each empty dropdown simply drops its filter.
		/// </summary>
		private void BindData()
		{
			// Each correlated subquery must return at most one row per ksbh, or SQL Server raises
			// an error for the whole query.
			string strSql = "select a.ksbh,a.xm,b.zf cscj,tlcj=(select isnull(cj,0) cj  from zs_ss_yytlcj where nd=a.nd and ksbh=a.ksbh),";
			strSql +=" bscj=(select bscj from zs_ss_fscj where ksbh=a.ksbh),";
			strSql +=" mscj=(select mscj from zs_ss_fscj where ksbh=a.ksbh),";
			strSql +=" fscj=(select fscj from zs_ss_fscj where ksbh=a.ksbh),";
			strSql +=" kycj=(select kycj from zs_ss_fscj where ksbh=a.ksbh),";
			strSql +=" tlcj=(select tlcj from zs_ss_fscj where ksbh=a.ksbh),";
			strSql +=" zhcj=(select convert(numeric(7,2),zhcj) from zs_ss_fscj where ksbh=a.ksbh),";
			// tjbj comes back as '0' when it is stored as null; when the candidate has no
			// zs_ss_fscj row at all, the subquery yields null.
			strSql +=" tjbj=(select isnull(tjbj,'0') from zs_ss_fscj where ksbh=a.ksbh),";
            // top 1 keeps the subquery single-valued when a candidate has several subjects in
            // zs_ss_ksfskm; with no order by, the fskmmc of any one of them may be shown.
            strSql += " fsbskm=(select top 1 fskmmc from zs_ss_fskmtmp c,zs_ss_ksfskm d where c.nd=d.nd and c.nd=a.nd and c.fskmdm=d.fskmdm and d.ksbh=a.ksbh)";
			strSql += " from zs_sbm a,v_zs_ss_cjk b where a.ksbh=b.ksbh and fsbj='1'";

			if(YearDropDown.SelectedValue!="")
				strSql=strSql+" and nd='"+SqlText(YearDropDown.SelectedValue)+"'";
			if(CollegeDropDown.SelectedValue!="")
				strSql=strSql+" and yxsm='"+SqlText(CollegeDropDown.SelectedValue)+"'"; 
			if(MajorDropDown.SelectedValue!="")
				strSql=strSql+" and bkzydm='"+SqlText(MajorDropDown.SelectedValue)+"'"; 

			// right(a.ksbh,5) orders candidates within a major by the last five characters of
			// ksbh. This is the order shown until a session sort is applied to the DataView.
			strSql = strSql + " order by  yxsm,ksfsm,bkzydm,right(a.ksbh,5)";

			DataView dv = (new Admissions5.Component.Comm().GetList(strSql)).Tables[0].DefaultView;
			
			// The count covers every row returned, not only the rows on the current grid page.
			lblNum.Text="信息共有：("+dv.Table.Rows.Count+")条";

			// The page index and sort come from session so that paging and sorting persist across
			// postbacks. After a filter change, the stored page may no longer exist.
			dgData.CurrentPageIndex=int.Parse(Tools.IsNull(Session["Fscjlr_sspage"],"0").ToString());
			// An empty sort string leaves the DataView in the query's own order.
			dv.Sort=Tools.IsNull(Session["Fscjlr_ss"],"").ToString();
			dgData.DataSource= dv;
            // DataBind throws when CurrentPageIndex lies beyond the data, so the catch moves to
            // the last page and binds again. Example: with index 4 stored and a new filter giving
            // 2 pages, the retry uses index 1. The session value itself is not updated.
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

		/// <summary>
		/// ItemIndex is -1 for header, footer and pager items, so only data rows get the hover
		/// highlight.
		/// </summary>
		private void dgData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemIndex>=0)
			{
				e.Item.Attributes.Add( "onMouseOver", "javascript:this.bgColor='#CBD5FF';" );
				e.Item.Attributes.Add( "onMouseOut", "javascript:this.bgColor='#ffffff';" );
			}
		}


        /// <summary>
        /// Handles a change in a row's txtbscj. It finds the row, checks txtbscj against its upper
        /// bound, recomputes the row's derived scores, and replaces that candidate's zs_ss_fscj row
        /// for the year.
        /// </summary>
        protected void txtbscj_TextChanged(object sender, EventArgs e)
        {
            // The sender's Parent must be the TableCell and that cell's Parent the DataGridItem;
            // placing the text box inside another container would make these casts throw.
            System.Web.UI.WebControls.TextBox txt = (System.Web.UI.WebControls.TextBox)sender;
            System.Web.UI.WebControls.TableCell cell = (System.Web.UI.WebControls.TableCell)txt.Parent;
            System.Web.UI.WebControls.DataGridItem dr = (System.Web.UI.WebControls.DataGridItem)cell.Parent;
            System.Web.UI.WebControls.TextBox txtbscj = (System.Web.UI.WebControls.TextBox)dr.FindControl("txtbscj");
            System.Web.UI.WebControls.TextBox txtmscj = (System.Web.UI.WebControls.TextBox)dr.FindControl("txtmscj");
            System.Web.UI.WebControls.TextBox txtkycj = (System.Web.UI.WebControls.TextBox)dr.FindControl("txtkycj");
            System.Web.UI.WebControls.TextBox txtfszhcj = (System.Web.UI.WebControls.TextBox)dr.FindControl("txtfszhcj");
            System.Web.UI.WebControls.Label lblfscj = (System.Web.UI.WebControls.Label)dr.FindControl("lblfscj");

            // zydm is the candidate's bkzydm from zs_sbm, and it decides which weight table
            // applies below.
            string zydm = new Admissions5.Component.Comm().ExecuteScalar("select bkzydm from zs_sbm where nd='" + SqlText(YearDropDown.SelectedValue) + "' and ksbh='" + SqlText(dgData.Items[dr.ItemIndex].Cells[0].Text) + "'").ToString();

            // jskssf is a count rendered as text. "0" means the major has no row in
            // zs_ss_zhcjxsb_mba, so the college-level zs_ss_zhcjxsb is used; any other count
            // selects the per-major _mba rules.
            string jskssf = new Admissions5.Component.Comm().ExecuteScalar("select count(sfqy) from zs_ss_zhcjxsb_mba where zydm='" + SqlText(zydm) + "' and nd='" + SqlText(YearDropDown.SelectedValue)+"'").ToString();
            int cscj = 0;
            decimal bscj = 0;
            decimal mscj = 0;
            decimal kycj = 0;
            decimal fszhcj = 0;
            try
            {
                // Cells[2] must hold an integer and Cells[4] a decimal; if either does not, the
                // outer catch returns before anything is saved.
                cscj = int.Parse(dgData.Items[dr.ItemIndex].Cells[2].Text);
                fszhcj = decimal.Parse(dgData.Items[dr.ItemIndex].Cells[4].Text);

                if (txtbscj.Text != "")
                {
                    try
                    {
                        // An unparsable entry counts as 0 here, so it passes the bound check that
                        // follows.
                        bscj = decimal.Parse(txtbscj.Text);
                    }
                    catch
                    {
                        bscj = 0;
                    }
                    if (jskssf == "0")
                    {
                        // On the college path, the value may not exceed czf. If it does, the box
                        // is cleared, a message is shown and the handler returns without saving.
                        decimal bzf = decimal.Parse(new Admissions5.Component.Comm().ExecuteScalar("select czf from zs_ss_zhcjxsb where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsh='" + SqlText(CollegeDropDown.SelectedValue) + "'").ToString());
                        if (bscj > bzf)
                        {
                            txtbscj.Text = "";
                            PageCtrl.ShowMessage(this, "复试笔试成绩不得大于复试笔试满分!");
                            return;
                        }
                    }
                    else
                    {
                        decimal bzf;
                        try
                        {
                            // On the _mba path, an absent or unparsable czf becomes 0, so any
                            // positive entry is rejected; for example, 5 > 0 clears the box.
                            bzf = decimal.Parse(new Admissions5.Component.Comm().ExecuteScalar("select czf from zs_ss_zhcjxsb_mba where nd='" + SqlText(YearDropDown.SelectedValue) + "' and zydm='" + SqlText(zydm) + "'").ToString());
                        }
                        catch
                        {
                            bzf = 0;
                        }
                        if (bscj > bzf)
                        {
                            txtbscj.Text = "";
                            PageCtrl.ShowMessage(this, "复试笔试成绩不得大于复试笔试满分!");
                            return;
                        }
                    }
                }


                // A non-numeric mscj silently stays 0 here because the catch is empty.
                if (txtmscj.Text != "")
                {
                    try
                    {
                        mscj = decimal.Parse(txtmscj.Text);
                    }
                    catch
                    {

                    }
                }
                else
                    mscj = 0;

                    if (txtkycj.Text.Trim() != "")
                    {
                        try
                        {
                            kycj = decimal.Parse(txtkycj.Text);
                        }
                        catch
                        {

                        }
                    }
                    else
                        kycj = 0;

                // The label shows "0" until all three boxes are filled. Otherwise, ReturnFscj gets
                // bscj as its first argument and kycj + mscj + Cells[4] as its second; for
                // example, 10 + 15 + 5 gives 30.
                if (txtbscj.Text == "" || txtmscj.Text == "" || txtkycj.Text == "")
                    lblfscj.Text = "0";
                else
                    lblfscj.Text = ReturnFscj(bscj, kycj + mscj + fszhcj).ToString();



                // The total box may be absent from the row template; in that case, only lblfscj is
                // set in this step.
                if (txtfszhcj != null)
                {
                    if (jskssf != "0")
                    {
                        // On the _mba path, the label is overwritten with mscj alone, and that
                        // value is the fscj passed to ReturnMBAZhcj; for example, mscj 85 shows 85
                        // and feeds the second term.
                        lblfscj.Text = mscj.ToString();
                        if (txtbscj.Text == "" || txtmscj.Text == "" || txtkycj.Text == "")
                            txtfszhcj.Text = "0";
                        else
                        {
                            // Once computed, the box is disabled so the derived total cannot be
                            // edited by hand.
                            txtfszhcj.Text = ReturnMBAZhcj(zydm, cscj, decimal.Parse(lblfscj.Text)).ToString();
                            txtfszhcj.Enabled = false;
                        }
                    }
                    else
                    {
                        // A sfqy of "1" in zs_ss_zhcjxsb makes the total computed and read-only.
                        // Any other value blanks the box, and the insert then stores '' as zhcj.
                        string bs = new Admissions5.Component.Comm().ExecuteScalar("select sfqy from zs_ss_zhcjxsb where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsh='" + SqlText(CollegeDropDown.SelectedValue) + "'");
                        if (bs == "1") //当为1时要显示并不能修改
                        {
                            if (txtbscj.Text == "" || txtmscj.Text == "" || txtkycj.Text == "")
                                txtfszhcj.Text = "0";
                            else
                            {
                                // ReturnFscj is called again instead of reusing lblfscj.Text; the
                                // figure is the same, and the ToString/Parse round trip only
                                // converts it back to decimal.
                                txtfszhcj.Text = ReturnFsZhcj(cscj, decimal.Parse(ReturnFscj(bscj, kycj + mscj + fszhcj).ToString())).ToString();
                                txtfszhcj.Enabled = false;
                            }
                        }
                        else
                            txtfszhcj.Text = "";
                    }
                }

                // Records the edited row index; Textbox2 below records which field changed.
                TextBox1.Text = dr.ItemIndex.ToString();
            }
            catch { return; }
            Textbox2.Text = "bscj";

            // Delete-then-insert replaces any existing row for this candidate and year with one
            // built from the current inputs.
            new Admissions5.Component.Comm().ExecuteSql("delete from zs_ss_fscj where ksbh='" + SqlText(dgData.Items[dr.ItemIndex].Cells[0].Text) + "' and nd='" + SqlText(YearDropDown.SelectedValue) + "'");

            // Values go in column order: year, ksbh, Cells[2] as cscj, Cells[4] as tlcj, kycj,
            // mscj and bscj as unquoted decimals, lblfscj as fscj, and txtfszhcj as zhcj. These
            // are followed by null bz and pm, and tjbj '0' so the row stays editable.
            string strSql = " insert into zs_ss_fscj(nd,ksbh,cscj,tlcj,kycj,mscj,bscj,fscj,zhcj,bz,pm,tjbj)";
            strSql += " select ";
            strSql += " '" + SqlText(YearDropDown.SelectedValue) + "'";
            strSql += ",'" + SqlText(dgData.Items[dr.ItemIndex].Cells[0].Text) + "'";
            strSql += ",'" + SqlText(dgData.Items[dr.ItemIndex].Cells[2].Text) + "'";
            strSql += ",'" + SqlText(dgData.Items[dr.ItemIndex].Cells[4].Text) + "'";
            strSql += "," + kycj + "," + mscj + "," + bscj + ",'" + SqlText(lblfscj.Text) + "','" + SqlText(txtfszhcj.Text);
            strSql += "',null,null,'0'";

            new Admissions5.Component.Comm().ExecuteSql(strSql);
        }

        /// <summary>
        /// Same flow as txtbscj_TextChanged, run when txtkycj changes, including the check of
        /// txtbscj against czf. Only the marker written to Textbox2 differs.
        /// </summary>
        protected void txtkycj_TextChanged(object sender, EventArgs e)
        {
            System.Web.UI.WebControls.TextBox txt = (System.Web.UI.WebControls.TextBox)sender;
            System.Web.UI.WebControls.TableCell cell = (System.Web.UI.WebControls.TableCell)txt.Parent;
            System.Web.UI.WebControls.DataGridItem dr = (System.Web.UI.WebControls.DataGridItem)cell.Parent;
            System.Web.UI.WebControls.TextBox txtbscj = (System.Web.UI.WebControls.TextBox)dr.FindControl("txtbscj");
            System.Web.UI.WebControls.TextBox txtmscj = (System.Web.UI.WebControls.TextBox)dr.FindControl("txtmscj");
            System.Web.UI.WebControls.TextBox txtkycj = (System.Web.UI.WebControls.TextBox)dr.FindControl("txtkycj");
            System.Web.UI.WebControls.TextBox txtfszhcj = (System.Web.UI.WebControls.TextBox)dr.FindControl("txtfszhcj");
            System.Web.UI.WebControls.Label lblfscj = (System.Web.UI.WebControls.Label)dr.FindControl("lblfscj");
            string zydm = new Admissions5.Component.Comm().ExecuteScalar("select bkzydm from zs_sbm where nd='" + SqlText(YearDropDown.SelectedValue) + "' and ksbh='" + SqlText(dgData.Items[dr.ItemIndex].Cells[0].Text) + "'").ToString();

            string jskssf = new Admissions5.Component.Comm().ExecuteScalar("select count(sfqy) from zs_ss_zhcjxsb_mba where zydm='" + SqlText(zydm) + "' and nd='" + SqlText(YearDropDown.SelectedValue) + "'").ToString();
            int cscj = 0;
            decimal bscj = 0;
            decimal mscj = 0;
            decimal kycj = 0;
            decimal fszhcj = 0;
            try
            {
                cscj = int.Parse(dgData.Items[dr.ItemIndex].Cells[2].Text);
                fszhcj = decimal.Parse(dgData.Items[dr.ItemIndex].Cells[4].Text);

                if (txtbscj.Text != "")
                {
                    try
                    {
                        bscj = decimal.Parse(txtbscj.Text);
                    }
                    catch
                    {
                        bscj = 0;
                    }
                    if (jskssf == "0")
                    {
                        decimal bzf = decimal.Parse(new Admissions5.Component.Comm().ExecuteScalar("select czf from zs_ss_zhcjxsb where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsh='" + SqlText(CollegeDropDown.SelectedValue) + "'").ToString());
                        if (bscj > bzf)
                        {
                            txtbscj.Text = "";
                            PageCtrl.ShowMessage(this, "复试笔试成绩不得大于复试笔试满分!");
                            return;
                        }
                    }
                    else
                    {
                        decimal bzf;
                        try
                        {
                            bzf = decimal.Parse(new Admissions5.Component.Comm().ExecuteScalar("select czf from zs_ss_zhcjxsb_mba where nd='" + SqlText(YearDropDown.SelectedValue) + "' and zydm='" + SqlText(zydm) + "'").ToString());
                        }
                        catch
                        {
                            bzf = 0;
                        }
                        if (bscj > bzf)
                        {
                            txtbscj.Text = "";
                            PageCtrl.ShowMessage(this, "复试笔试成绩不得大于复试笔试满分!");
                            return;
                        }
                    }
                }

               

                if (txtmscj.Text != "")
                {
                    try
                    {
                        mscj = decimal.Parse(txtmscj.Text);
                    }
                    catch
                    {

                    }
                }
                else
                    mscj = 0;

                if (txtkycj.Text.Trim() != "")
                {
                    try
                    {
                        kycj = decimal.Parse(txtkycj.Text);
                    }
                    catch
                    {

                    }
                }
                else
                    kycj = 0;

                if (txtbscj.Text == "" || txtmscj.Text == "" || txtkycj.Text == "")
                    lblfscj.Text = "0";
                else
                    lblfscj.Text = ReturnFscj(bscj, kycj + mscj + fszhcj).ToString();



                if (txtfszhcj != null)
                {
                    if (jskssf != "0")
                    {
                        lblfscj.Text = mscj.ToString();
                        if (txtbscj.Text == "" || txtmscj.Text == "" || txtkycj.Text == "")
                            txtfszhcj.Text = "0";
                        else
                        {
                            txtfszhcj.Text = ReturnMBAZhcj(zydm, cscj, decimal.Parse(lblfscj.Text)).ToString();
                            txtfszhcj.Enabled = false;
                        }
                    }
                    else
                    {
                        string bs = new Admissions5.Component.Comm().ExecuteScalar("select sfqy from zs_ss_zhcjxsb where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsh='" + SqlText(CollegeDropDown.SelectedValue) + "'");
                        if (bs == "1")
                        {
                            if (txtbscj.Text == "" || txtmscj.Text == "" || txtkycj.Text == "")
                                txtfszhcj.Text = "0";
                            else
                            {
                                txtfszhcj.Text = ReturnFsZhcj(cscj, decimal.Parse(ReturnFscj(bscj, kycj + mscj + fszhcj).ToString())).ToString();
                                txtfszhcj.Enabled = false;
                            }
                        }
                        else
                            txtfszhcj.Text = "";
                    }
                }
                TextBox1.Text = dr.ItemIndex.ToString();
            }
            catch { return; }
            Textbox2.Text = "kycj";

            new Admissions5.Component.Comm().ExecuteSql("delete from zs_ss_fscj where ksbh='" + SqlText(dgData.Items[dr.ItemIndex].Cells[0].Text) + "' and nd='" + SqlText(YearDropDown.SelectedValue) + "'");

            string strSql = " insert into zs_ss_fscj(nd,ksbh,cscj,tlcj,kycj,mscj,bscj,fscj,zhcj,bz,pm,tjbj)";
            strSql += " select ";
            strSql += " '" + SqlText(YearDropDown.SelectedValue) + "'";
            strSql += ",'" + SqlText(dgData.Items[dr.ItemIndex].Cells[0].Text) + "'";
            strSql += ",'" + SqlText(dgData.Items[dr.ItemIndex].Cells[2].Text) + "'";
            strSql += ",'" + SqlText(dgData.Items[dr.ItemIndex].Cells[4].Text) + "'";
            strSql += "," + kycj + "," + mscj + "," + bscj + ",'" + SqlText(lblfscj.Text) + "','" + SqlText(txtfszhcj.Text);
            strSql += "',null,null,'0'";

            new Admissions5.Component.Comm().ExecuteSql(strSql);
        }

        /// <summary>
        /// Same flow for a change in txtmscj, with two differences. txtbscj is parsed without its
        /// own try, so a non-numeric value there ends the handler through the outer catch. The
        /// bound check applies to mscj instead of bscj.
        /// </summary>
        protected void txtmscj_TextChanged(object sender, EventArgs e)
        {
            System.Web.UI.WebControls.TextBox txt = (System.Web.UI.WebControls.TextBox)sender;
            System.Web.UI.WebControls.TableCell cell = (System.Web.UI.WebControls.TableCell)txt.Parent;
            System.Web.UI.WebControls.DataGridItem dr = (System.Web.UI.WebControls.DataGridItem)cell.Parent;
            System.Web.UI.WebControls.TextBox txtbscj = (System.Web.UI.WebControls.TextBox)dr.FindControl("txtbscj");
            System.Web.UI.WebControls.TextBox txtmscj = (System.Web.UI.WebControls.TextBox)dr.FindControl("txtmscj");
            System.Web.UI.WebControls.TextBox txtkycj = (System.Web.UI.WebControls.TextBox)dr.FindControl("txtkycj");
            System.Web.UI.WebControls.TextBox txtfszhcj = (System.Web.UI.WebControls.TextBox)dr.FindControl("txtfszhcj");
            System.Web.UI.WebControls.Label lblfscj = (System.Web.UI.WebControls.Label)dr.FindControl("lblfscj");

            string zydm = new Admissions5.Component.Comm().ExecuteScalar("select bkzydm from zs_sbm where nd='" + SqlText(YearDropDown.SelectedValue) + "' and ksbh='" + SqlText(dgData.Items[dr.ItemIndex].Cells[0].Text) + "'").ToString();

            string jskssf = new Admissions5.Component.Comm().ExecuteScalar("select count(sfqy) from zs_ss_zhcjxsb_mba where zydm='" + SqlText(zydm) + "' and nd='" + SqlText(YearDropDown.SelectedValue) + "'").ToString();
            int cscj = 0;
            decimal bscj = 0;
            decimal mscj = 0;
            decimal kycj = 0;
            decimal fszhcj = 0;
            try
            {
                cscj = int.Parse(dgData.Items[dr.ItemIndex].Cells[2].Text);
                fszhcj = decimal.Parse(dgData.Items[dr.ItemIndex].Cells[4].Text);

                if (txtbscj.Text == "")
                    bscj = 0;
                else
                    bscj = decimal.Parse(txtbscj.Text);

                if (txtmscj.Text != "")
                {
                    try
                    {
                        mscj = decimal.Parse(txtmscj.Text);
                    }
                    catch
                    {
                        mscj = 0;
                    }
                    if (jskssf == "0")
                    {
                        // On the college path, mscj is checked against dzf, the same divisor
                        // ReturnFscj uses for its second term.
                        decimal bzf = decimal.Parse(new Admissions5.Component.Comm().ExecuteScalar("select dzf from zs_ss_zhcjxsb where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsh='" + SqlText(CollegeDropDown.SelectedValue) + "'").ToString());
                        if (mscj > bzf)
                        {
                            txtmscj.Text = "";
                            PageCtrl.ShowMessage(this, "复试面试成绩不得大于复试面试满分!");
                            return;
                        }
                    }
                    else
                    {
                        decimal manf;
                        try
                        {
                            // An absent or unparsable bzf in zs_ss_zhcjxsb_mba becomes 0, so any
                            // positive mscj is rejected.
                            manf = decimal.Parse(new Admissions5.Component.Comm().ExecuteScalar("select bzf from zs_ss_zhcjxsb_mba where nd='" + SqlText(YearDropDown.SelectedValue) + "' and zydm='" + SqlText(zydm) + "'").ToString());
                        }
                        catch
                        {
                            manf = 0;
                        }
                        if (mscj > manf)
                        {
                            txtmscj.Text = "";
                            PageCtrl.ShowMessage(this, "复试面试成绩不得大于复试面试满分!");
                            return;
                        }
                    }
                }

                // mscj is parsed a second time; if the value is unparsable, it keeps the 0 set by
                // the catch above.
                if (txtmscj.Text != "")
                {
                    try
                    {
                        mscj = decimal.Parse(txtmscj.Text);
                    }
                    catch
                    {

                    }
                }
                else
                    mscj = 0;

                if (txtkycj.Text.Trim() != "")
                {
                    try
                    {
                        kycj = decimal.Parse(txtkycj.Text);
                    }
                    catch
                    {

                    }
                }
                else
                    kycj = 0;
                if (txtbscj.Text == "" || txtmscj.Text == "" || txtkycj.Text == "")
                    lblfscj.Text = "0";
                else
                    lblfscj.Text = ReturnFscj(bscj, kycj + mscj + fszhcj).ToString();



                if (txtfszhcj != null)
                {
                    if (jskssf != "0")
                    {
                        lblfscj.Text = mscj.ToString();
                        if (txtbscj.Text == "" || txtmscj.Text == "" || txtkycj.Text == "")
                            txtfszhcj.Text = "0";
                        else
                        {
                            txtfszhcj.Text = ReturnMBAZhcj(zydm, cscj, decimal.Parse(lblfscj.Text)).ToString();
                            txtfszhcj.Enabled = false;
                        }
                    }
                    else
                    {
                        string bs = new Admissions5.Component.Comm().ExecuteScalar("select sfqy from zs_ss_zhcjxsb where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsh='" + SqlText(CollegeDropDown.SelectedValue) + "'");
                        if (bs == "1")
                        {
                            if (txtbscj.Text == "" || txtmscj.Text == "" || txtkycj.Text == "")
                                txtfszhcj.Text = "0";
                            else
                            {
                                txtfszhcj.Text = ReturnFsZhcj(cscj, decimal.Parse(ReturnFscj(bscj, kycj + mscj + fszhcj).ToString())).ToString();
                                txtfszhcj.Enabled = false;
                            }
                        }
                        else
                            txtfszhcj.Text = "";
                    }
                }
                TextBox1.Text = dr.ItemIndex.ToString();
            }
            catch { return; }
            Textbox2.Text = "mscj";
            new Admissions5.Component.Comm().ExecuteSql("delete from zs_ss_fscj where ksbh='" + SqlText(dgData.Items[dr.ItemIndex].Cells[0].Text) + "' and nd='" + SqlText(YearDropDown.SelectedValue) + "'");

            string strSql = " insert into zs_ss_fscj(nd,ksbh,cscj,tlcj,kycj,mscj,bscj,fscj,zhcj,bz,pm,tjbj)";
            strSql += " select ";
            strSql += " '" + SqlText(YearDropDown.SelectedValue) + "'";
            strSql += ",'" + SqlText(dgData.Items[dr.ItemIndex].Cells[0].Text) + "'";
            strSql += ",'" + SqlText(dgData.Items[dr.ItemIndex].Cells[2].Text) + "'";
            strSql += ",'" + SqlText(dgData.Items[dr.ItemIndex].Cells[4].Text) + "'";
            strSql += "," + kycj + "," + mscj + "," + bscj + ",'" + SqlText(lblfscj.Text) + "','" + SqlText(txtfszhcj.Text);
            strSql += "',null,null,'0'";

            new Admissions5.Component.Comm().ExecuteSql(strSql);
        }
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that the Load handler and control events
		/// are attached before the page raises them.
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
			this.Image3.ServerClick += new System.Web.UI.ImageClickEventHandler(this.Image3_ServerClick);
			this.YearDropDown.SelectedIndexChanged += new System.EventHandler(this.drpnd_SelectedIndexChanged);
			this.CollegeDropDown.SelectedIndexChanged += new System.EventHandler(this.drpyx_SelectedIndexChanged);
			this.MajorDropDown.SelectedIndexChanged += new System.EventHandler(this.drpzy_SelectedIndexChanged);
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			this.SubmitButton.Click += new System.EventHandler(this.btntj_Click);
			this.dgData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemCreated);
			this.dgData.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgData_PageIndexChanged);
			this.dgData.SortCommand += new System.Web.UI.WebControls.DataGridSortCommandEventHandler(this.dgData_SortCommand);
			this.dgData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// The new page index is stored in session before rebinding because BindData reads the
		/// index only from there.
		/// </summary>
		private void dgData_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			Session["Fscjlr_sspage"] = e.NewPageIndex;
			BindData();
		}

		/// <summary>
		/// Navigates the browser to the same path on the client side, so the next request is a
		/// fresh GET that rebinds the dropdowns from scratch.
		/// </summary>
		private void cmdRefresh_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>location.href='"+Request.CurrentExecutionFilePath+"'</script>");
		}
		/// <summary>
		/// Acts as the search action: it reloads the grid with the current dropdown filters.
		/// </summary>
		private void Image3_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			BindData();
		}
	
		/// <summary>
		/// Majors are refreshed first, so BindData sees the new blank major selection instead of
		/// one from the old college.
		/// </summary>
		private void drpyx_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindZy();
			BindData();
		}

		private void drpzy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindData();
		}

		/// <summary>
		/// Saves the page. A college is required, and the whole save is rejected if any non-empty
		/// mark box fails to parse. It then replaces the zs_ss_fscj rows of the unlocked rows on
		/// the current grid page; rows whose Cells[10] is "1" are neither deleted nor rewritten.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			if (CollegeDropDown.SelectedValue=="")
				PageCtrl.ShowMessage(this, "请选择院系");
			else
			{
				string strErr ="";
				foreach (System.Web.UI.WebControls.DataGridItem dr in dgData.Items)
				{
					System.Web.UI.WebControls.TextBox bscj = (System.Web.UI.WebControls.TextBox)dr.FindControl("txtbscj");
					System.Web.UI.WebControls.TextBox mscj = (System.Web.UI.WebControls.TextBox)dr.FindControl("txtmscj");
					System.Web.UI.WebControls.TextBox kycj = (System.Web.UI.WebControls.TextBox)dr.FindControl("txtkycj");
					string  xm = dr.Cells[1].Text;
					if(bscj!=null&&mscj!=null&&kycj!=null)
					{
						if(bscj.Text.Trim()!="")
						{
							try
							{
								decimal.Parse(bscj.Text);
							}
							catch
							{
								// Errors are collected for every row before anything is written.
								// The doubled backslashes put the two-character sequences \n and
								// \r into the message text.
								strErr += "姓名为:" + xm + "的学生录入的分数不是合法数值!\\n\\r";
							}
						}
						if(mscj.Text.Trim()!="")
						{
							try
							{
								decimal.Parse(mscj.Text);
							}
							catch
							{
								strErr += "姓名为:" + xm + "的学生录入的分数不是合法数值!\\n\\r";
							}
						}
						if(kycj.Text.Trim()!="")
						{
							try
							{
								decimal.Parse(kycj.Text);
							}
							catch
							{
								strErr += "姓名为:" + xm + "的学生录入的分数不是合法数值!\\n\\r";
							}
						}
					}

				}
				if(strErr.Length>0)
					PageCtrl.ShowMessage(this,strErr);
				else
				{


					string strSql="";
				
					decimal kycj=0,mscj=0,bscj=0, fszhcj=0,fscj=0;
					// Counts candidates of the year and college with fsbj='1' who have no
					// zs_ss_fscj row with tjbj='1'. Writing proceeds only when this count is above
					// zero.
					string sql="select count(ksbh) from zs_sbm";
					sql+=" where nd='"+SqlText(YearDropDown.SelectedValue)+"' and yxsm='"+SqlText(CollegeDropDown.SelectedValue)+"'";
					sql+=" and fsbj='1'";
					sql +=" and ksbh not in(select ksbh from zs_ss_fscj where nd='"+SqlText(YearDropDown.SelectedValue)+"' and tjbj='1')";

					string pdybj="select count(ksbh) from zs_sbm";
					pdybj+=" where nd='"+SqlText(YearDropDown.SelectedValue)+"' and yxsm='"+SqlText(CollegeDropDown.SelectedValue)+"'";
					pdybj+=" and fsbj='1'";
					pdybj += " and ksbh not in(select ksbh from zs_ss_fscj where nd='" + SqlText(YearDropDown.SelectedValue) + "' and tjbj='1')";

					if(int.Parse(new Admissions5.Component.Comm().ExecuteScalar(sql))>0)
					{
						// The list starts with '' so the IN clause stays valid even when every row
						// on the page is locked; for example, two unlocked rows A and B give
						// '','A','B'.
						string ksbhs = "''";
						foreach (DataGridItem item in dgData.Items)
						{
							if (item.Cells[10].Text != "1")
								ksbhs += ",'" + SqlText(item.Cells[0].Text) + "'";
						}
						// With a major selected, the delete is narrowed to that major. In both
						// branches, it touches only ksbh values listed from this grid page.
						if(MajorDropDown.SelectedValue!="")
						{
							//删除
							new Admissions5.Component.Comm().ExecuteSql("delete from zs_ss_fscj where ksbh in(select ksbh from zs_sbm where nd='"+SqlText(YearDropDown.SelectedValue)+"' and yxsm='"+SqlText(CollegeDropDown.SelectedValue)+"'and bkzydm='"+SqlText(MajorDropDown.SelectedValue)+"' and fsbj='1') and ksbh in(" + ksbhs + ")");
						}
						else
						{
							new Admissions5.Component.Comm().ExecuteSql("delete from zs_ss_fscj where ksbh in(select ksbh from zs_sbm where nd='"+SqlText(YearDropDown.SelectedValue)+"' and yxsm='"+SqlText(CollegeDropDown.SelectedValue)+"' and fsbj='1') and ksbh in(" + ksbhs + ")");
						}
						//添加记录
						foreach (DataGridItem dr in dgData.Items)
						{
							if (dr.Cells[10].Text == "1")
								continue;
							TextBox txtbscj = (TextBox)dr.FindControl("txtbscj");
							TextBox txtmscj = (TextBox)dr.FindControl("txtmscj");
							TextBox txtkycj = (TextBox)dr.FindControl("txtkycj");

							Label lblfscj = (Label)dr.FindControl("lblfscj");
							TextBox txtfszhcj = (TextBox)dr.FindControl("txtfszhcj");

							// The single & evaluates every null test, and all five controls must
							// be found before their values are read.
							if (txtbscj != null & txtmscj != null & lblfscj != null & txtfszhcj != null & txtkycj != null)
							{
								
								// An empty box becomes the marker 999 so the insert can tell blank
								// from a real value: a blank kycj is stored as 0, and a blank mscj
								// or bscj as null. A typed 999 is treated the same way.
								if(txtkycj.Text.Trim()!="")
									kycj = decimal.Parse(txtkycj.Text);
								else
									kycj = 999;
								if(txtmscj.Text.Trim()!="")
									mscj = decimal.Parse(txtmscj.Text);
								else
									mscj = 999;
								if(txtbscj.Text.Trim()!="")
									bscj = decimal.Parse(txtbscj.Text);
								else
									bscj = 999;

								// fscj and zhcj are taken from what the row currently shows in
								// lblfscj and txtfszhcj, not recalculated here; blank means 0.
								if (lblfscj.Text.Trim() != "")
									fscj = decimal.Parse(lblfscj.Text);
								else
									fscj = 0;
								if (txtfszhcj.Text.Trim() != "")
									fszhcj = decimal.Parse(txtfszhcj.Text);
								else
									fszhcj = 0;
							}

							// Inserts are appended to one batch string and sent in a single
							// ExecuteSql after the loop, each with tjbj '0'.
							strSql += " insert into zs_ss_fscj(nd,ksbh,cscj,tlcj,kycj,mscj,bscj,fscj,zhcj,bz,pm,tjbj)";
							strSql += " select ";
							strSql += " '" + SqlText(YearDropDown.SelectedValue) + "'";
							strSql += ",'" + SqlText(dr.Cells[0].Text) + "'";
							strSql += ",'" + SqlText(dr.Cells[2].Text) + "'";
							strSql += ",'" + SqlText(dr.Cells[4].Text) + "',";
							if (kycj == 999)
								strSql += "0,";
							else
								strSql += "" + kycj + ",";
							if (mscj == 999)
								strSql += "null,";
							else
								strSql += "" + mscj + ",";
							if (bscj == 999)
								strSql += "null,";
							else
								strSql += "" + bscj + ",";
							// Unlike the three marks above, fscj and fszhcj are placed inside
							// quotes.
							strSql += "'" + fscj + "'";
							strSql += ",'" + fszhcj;
							strSql += "',null,null,'0'";
						}
						if (strSql != "")
							new Admissions5.Component.Comm().ExecuteSql(strSql);
						// Rebinding reloads the saved values and the lock state from the database.
						BindData();

						PageCtrl.ShowMessage(this,"保存成功");
					}
					else 
					{
						// Reached when no unsubmitted candidate remains for the college, and
						// chooses which message to show.
						if(int.Parse(new Admissions5.Component.Comm().ExecuteScalar(pdybj))==0)
						{
							PageCtrl.ShowMessage(this,"成绩己提交");
						}
						else
						{
							PageCtrl.ShowMessage(this,"保存成功");
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets per-row input behaviour and locks rows whose Cells[10] is "1". It also sets the
		/// Save and Submit buttons on every row, so the last item bound decides their final state.
		/// </summary>
		private void dgData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{


			System.Web.UI.WebControls.TextBox txtbscj = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtbscj");
			System.Web.UI.WebControls.TextBox txtkycj = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtkycj");
			System.Web.UI.WebControls.TextBox txtmscj = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtmscj");
			System.Web.UI.WebControls.TextBox txtfszhcj = (System.Web.UI.WebControls.TextBox)e.Item.FindControl("txtfszhcj");
			if (txtmscj != null)
			{
				if (txtbscj != null)
				if (txtfszhcj != null)
				{
					
					// The onkeydown script turns Enter (13) into Tab (9) where the browser allows
					// writing event.keyCode, moving focus to the next box instead of submitting
					// the form.
					txtkycj.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
					txtbscj.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
					txtmscj.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
					txtfszhcj.Attributes.Add("Onkeydown", "if(event.keyCode==13){ event.keyCode=9}");
						
					
				}
			 }
			 
			 // Items without these text boxes, such as the header or footer, throw on a null
			 // control in this block, and the empty catch skips them.
			 try
			{
				if(e.Item.Cells[10].Text=="1")
				{
						txtkycj.Enabled=false;
						txtbscj.Enabled=false;
						txtmscj.Enabled=false;
						txtfszhcj.Enabled=false;

					// Clearing Attributes removes the confirm script, along with anything else set
					// on the button, before disabling it.
					cmdAdd.Attributes.Clear();
					cmdAdd.Enabled=false;

					SubmitButton.Attributes.Clear();
					SubmitButton.Enabled=false;

				}
				else
				{
					// A sfqy of "1" disables only the total box and leaves the three mark boxes as
					// the template made them; otherwise all four are enabled. This query runs once
					// for each unlocked row.
					if(new Admissions5.Component.Comm().ExecuteScalar("select sfqy from zs_ss_zhcjxsb where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsh='" + SqlText(CollegeDropDown.SelectedValue) +  "'")=="1")
						 txtfszhcj.Enabled=false;
					else
					{
						txtkycj.Enabled=true;
						txtbscj.Enabled=true;
						txtmscj.Enabled=true;
						txtfszhcj.Enabled=true;  
					}
				


					 cmdAdd.Attributes.Add( "onclick", "return confirm('确定保存吗?')");
					cmdAdd.Enabled=true;
					SubmitButton.Attributes.Add( "onclick", "return confirm('提交成绩成后，成绩不可以修改确定提交吗?')");
					SubmitButton.Enabled=true;

				}

			}
			catch{}
		}
		/// <summary>
		/// Weighted total using the college's zs_ss_zhcjxsb row: cscj / azf * zsfs * axs/100 plus
		/// fscj / bzf * zsfs * bxs/100, rounded to 2 places with decimal.Round's to-even rule.
		/// Example: cscj 350, azf 500, zsfs 100, axs 60 gives 42; fscj 80, bzf 100, bxs 40 gives
		/// 32; the total is 74.00. With no row, 0 is returned; an azf or bzf of 0 throws
		/// DivideByZeroException.
		/// </summary>
		private decimal ReturnFsZhcj(int cscj,decimal fscj)
		{
			decimal azhcj = 0;
			decimal bzhcj = 0;
			decimal zhcj=0;
			DataTable dt = new Admissions5.Component.Comm().GetList("select * from zs_ss_zhcjxsb where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsh='" + SqlText(CollegeDropDown.SelectedValue) + "'").Tables[0];
			if (dt.Rows.Count > 0)
			{
				azhcj = decimal.Parse(cscj.ToString()) / decimal.Parse(dt.Rows[0]["azf"].ToString()) * decimal.Parse(dt.Rows[0]["zsfs"].ToString()) * (decimal.Parse(dt.Rows[0]["axs"].ToString())/100);
				bzhcj = decimal.Parse(fscj.ToString()) / decimal.Parse(dt.Rows[0]["bzf"].ToString()) * decimal.Parse(dt.Rows[0]["zsfs"].ToString()) * (decimal.Parse(dt.Rows[0]["bxs"].ToString())/100);
			}
			zhcj = azhcj + bzhcj;
			return decimal.Round(zhcj,2);
		}
        /// <summary>
        /// 专业学位MBA学位复试成绩计算
        /// </summary>
        /// <param name="zydm">专业代码</param>
        /// <param name="cscj">初试成绩</param>
        /// <param name="fscj">复试成绩</param>
        /// <returns>返回MBA的复试成绩</returns>
        private decimal ReturnMBAZhcj(string zydm, int cscj, decimal fscj)
        {
            decimal azhcj = 0;
            decimal bzhcj = 0;
            decimal zhcj = 0;
            // Same formula as ReturnFsZhcj, but the weights come from zs_ss_zhcjxsb_mba for the
            // year and zydm. Callers pass the row's mscj as fscj.
            DataTable dt = new Admissions5.Component.Comm().GetList("select * from zs_ss_zhcjxsb_mba where nd='" + SqlText(YearDropDown.SelectedValue) + "' and zydm='" + SqlText(zydm) + "'").Tables[0];
            if (dt.Rows.Count > 0)
            {
                azhcj = decimal.Parse(cscj.ToString()) / decimal.Parse(dt.Rows[0]["azf"].ToString()) * decimal.Parse(dt.Rows[0]["zsfs"].ToString()) * (decimal.Parse(dt.Rows[0]["axs"].ToString()) / 100);
                bzhcj = decimal.Parse(fscj.ToString()) / decimal.Parse(dt.Rows[0]["bzf"].ToString()) * decimal.Parse(dt.Rows[0]["zsfs"].ToString()) * (decimal.Parse(dt.Rows[0]["bxs"].ToString()) / 100);
            }
            zhcj = azhcj + bzhcj;
            return decimal.Round(zhcj, 2);
        }

		/// <summary>
		/// Computes bscj / czf * fszsfs * cxs/100 plus the second argument / dzf * fszsfs *
		/// dxs/100, rounded to 2 places; with no weight row, it returns 0. Example: bscj 60, czf
		/// 100, fszsfs 100, cxs 40 gives 24; a second argument of 30 with dzf 50 and dxs 60 gives
		/// 36; the result is 60.00. Callers pass kycj + mscj + Cells[4] as the second argument.
		/// </summary>
		private decimal ReturnFscj(decimal bscj,decimal mscj)
		{
			decimal cfz = 0;
			decimal fsc=0;
			decimal fsf=0;
			DataTable dt = new Admissions5.Component.Comm().GetList("select * from zs_ss_zhcjxsb where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsh='" + SqlText(CollegeDropDown.SelectedValue) + "'").Tables[0];
			if (dt.Rows.Count > 0)
			{
				fsc = decimal.Parse(bscj.ToString()) / decimal.Parse(dt.Rows[0]["czf"].ToString()) * decimal.Parse(dt.Rows[0]["fszsfs"].ToString()) * (decimal.Parse(dt.Rows[0]["cxs"].ToString())/100);
				fsf = decimal.Parse(mscj.ToString()) / decimal.Parse(dt.Rows[0]["dzf"].ToString()) * decimal.Parse(dt.Rows[0]["fszsfs"].ToString()) * (decimal.Parse(dt.Rows[0]["dxs"].ToString())/100);
			}
			cfz = fsc + fsf;
			return decimal.Round(cfz,2);
		}

		/// <summary>
		/// Changing the year rebinds colleges and majors but not the grid; the grid reloads on a
		/// search or on a college or major change.
		/// </summary>
		private void drpnd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BindYx();
			BindZy();
		}

        /// <summary>
        /// Submits the page. After several gate checks, it marks the unlocked rows on the page with
        /// tjbj='1'; ItemDataBound then locks those rows and disables Save and Submit.
        /// </summary>
        private void btntj_Click(object sender, EventArgs e)
        {
            if (CollegeDropDown.SelectedValue == "")
                PageCtrl.ShowMessage(this, "请选择院系");
            else
            {
                string sql = "select count(ksbh) from zs_ss_ksfskm";
                // Requires at least one submitted zs_ss_ksfskm row for the college's retest
                // candidates. Candidates with bkzydm '120280' are left out of this count.
                sql += " where ksbh in(select ksbh from zs_sbm where fsbj='1' and yxsm='" + SqlText(CollegeDropDown.SelectedValue) + "' and bkzydm<>'120280') and tjbj='1'";
                if (int.Parse(new Admissions5.Component.Comm().ExecuteScalar(sql)) == 0)
                    PageCtrl.ShowMessage(this, "没有提交考生复试科目,请提交考生复试科目");
                else
                {
                    string strErr = "";
                    foreach (System.Web.UI.WebControls.DataGridItem dr in dgData.Items)
                    {
                        System.Web.UI.WebControls.TextBox bscj = (System.Web.UI.WebControls.TextBox)dr.FindControl("txtbscj");
                        System.Web.UI.WebControls.TextBox mscj = (System.Web.UI.WebControls.TextBox)dr.FindControl("txtmscj");
                        System.Web.UI.WebControls.TextBox kycj = (System.Web.UI.WebControls.TextBox)dr.FindControl("txtkycj");
                        // txttlcj is validated as well. A row that lacks any of the four boxes
                        // skips validation entirely.
                        System.Web.UI.WebControls.TextBox tlcj = (System.Web.UI.WebControls.TextBox)dr.FindControl("txttlcj");
                        string xm = dr.Cells[1].Text;
                        if (bscj != null && mscj != null && kycj != null && tlcj != null)
                        {
                            if (tlcj.Text.Trim() != "")
                            {
                                try
                                {
                                    decimal.Parse(tlcj.Text);
                                }
                                catch
                                {
                                    strErr += "姓名为:" + xm + "的学生录入的分数不是合法数值!\\n\\r";
                                }
                            }
                            if (bscj.Text.Trim() != "")
                            {
                                try
                                {
                                    decimal.Parse(bscj.Text);
                                }
                                catch
                                {
                                    strErr += "姓名为:" + xm + "的学生录入的分数不是合法数值!\\n\\r";
                                }
                            }
                            if (mscj.Text.Trim() != "")
                            {
                                try
                                {
                                    decimal.Parse(mscj.Text);
                                }
                                catch
                                {
                                    strErr += "姓名为:" + xm + "的学生录入的分数不是合法数值!\\n\\r";
                                }
                            }
                            if (kycj.Text.Trim() != "")
                            {
                                try
                                {
                                    decimal.Parse(kycj.Text);
                                }
                                catch
                                {
                                    strErr += "姓名为:" + xm + "的学生录入的分数不是合法数值!\\n\\r";
                                }
                            }
                        }

                    }
                    if (strErr.Length > 0)
                        PageCtrl.ShowMessage(this, strErr);
                    else
                    {
                        string pdysfz = "select count(ksbh) from zs_sbm";
                        pdysfz += " where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsm='" + SqlText(CollegeDropDown.SelectedValue) + "'";
                        pdysfz += " and fsbj='1' ";
                        // pdysfz counts candidates of the year and college who have no zs_ss_fscj
                        // row for the year, that is, candidates never saved.
                        pdysfz += " and ksbh not in(select ksbh from zs_ss_fscj where nd='" + SqlText(YearDropDown.SelectedValue) + "')";


                        string strSql = "";


                        string pdybj = "select count(ksbh) from zs_sbm";
                        pdybj += " where nd='" + SqlText(YearDropDown.SelectedValue) + "' and yxsm='" + SqlText(CollegeDropDown.SelectedValue) + "'";
                        pdybj += " and fsbj='1'";
                        pdybj += " and ksbh not in(select ksbh from zs_ss_fscj where nd='" + SqlText(YearDropDown.SelectedValue) + "' and tjbj='1')";


                        string pdytj = "select count(ksbh) from zs_ss_fscj where  nd='" + SqlText(YearDropDown.SelectedValue) + "'";
                        // pdytj counts saved rows of the college's candidates where fscj or mscj
                        // is still null. A blank mscj saved by cmdAdd_Click is stored as null and
                        // blocks submission.
                        pdytj += " and ksbh in(select ksbh from zs_sbm where yxsm='" + SqlText(CollegeDropDown.SelectedValue) + "' and fsbj='1') and (fscj is null or mscj is null)  and  nd='" + SqlText(YearDropDown.SelectedValue) + "'";//是否有成绩信息为空的


                        // Either count above zero blocks the submit, and both counts cover the
                        // whole college, not just the current grid page.
                        if (int.Parse(new Admissions5.Component.Comm().ExecuteScalar(pdysfz)) > 0 || int.Parse(new Admissions5.Component.Comm().ExecuteScalar(pdytj)) > 0)
                        {
                            PageCtrl.ShowMessage(this, "该院系部分学生成绩未录完，不可以提交");
                        }
                        else
                        {
                            if (int.Parse(new Admissions5.Component.Comm().ExecuteScalar(pdybj)) == 0)
                                PageCtrl.ShowMessage(this, "成绩己提交");
                            else
                            {

                                foreach (DataGridItem dr in dgData.Items)
                                {
                                    // Only rows on the current grid page whose Cells[10] text is
                                    // exactly "0" are updated. Rows on other pages need their own
                                    // submit.
                                    if (dr.Cells[10].Text == "0")
                                    {
                                        strSql += "Update zs_ss_fscj set tjbj='1' where nd='" + SqlText(YearDropDown.SelectedValue) + "' and ksbh='" + SqlText(dr.Cells[0].Text) + "' ";
                                    }
                                }

                                new Admissions5.Component.Comm().ExecuteSql(strSql);
                                BindData();
                                PageCtrl.ShowMessage(this, "提交成功！");
                                // Sets czzt to '0' on the college's switch row, the same row
                                // Gnkfsz reads by lb+gndm; syzt is left unchanged.
                                new Admissions5.Component.Comm().ExecuteSql("update zs_ss_zykfsz set czzt='0' where yxsh='" + SqlText(CollegeDropDown.SelectedValue) + "' and lb='S5' and gndm='ksfscjlr'");

                            }
                        }
                    }
                }
            }
        }

        #region 排序

        /// <summary>
        /// Session Fscjlr_ss holds the expression that BindData hands to DataView.Sort. Example: a
        /// click on ksbh stores "ksbh" with an up arrow, and a second click stores "ksbh desc" with
        /// a down arrow. On a third click, "ksbh desc" differs from "ksbh", so "ksbh" is stored
        /// again.
        /// </summary>
        private void dgData_SortCommand(object source, System.Web.UI.WebControls.DataGridSortCommandEventArgs e)
        {

            for (int i = 0; i < dgData.Columns.Count; i++)
            {

                // Arrow images are stripped from every header first so that only the active column
                // keeps one. These Replace strings must match the appended markup exactly.
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/down_arrow.gif' border=0>", "");
                dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText.Replace("<img src='../images/up_arrow.gif' border=0>", "");
            }
            if (Tools.IsNull(Session["Fscjlr_ss"], "").ToString() == e.SortExpression)
            {

                Session["Fscjlr_ss"] = Session["Fscjlr_ss"] + " desc";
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
                Session["Fscjlr_ss"] = e.SortExpression;
                for (int i = 0; i < dgData.Columns.Count; i++)
                {

                    if (dgData.Columns[i].SortExpression == e.SortExpression)
                    {

                        dgData.Columns[i].HeaderText = dgData.Columns[i].HeaderText + "<img src='../images/up_arrow.gif' border=0>";
                        break;
                    }
                }
            }


            // The page index still comes from session, so sorting keeps the current page number.
            BindData();
        }

        #endregion 排序
	}
}
