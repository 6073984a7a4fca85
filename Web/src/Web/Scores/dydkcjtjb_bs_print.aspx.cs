/*
 * Builds a block of client-side script that fills a report template with a score summary and opens
 * a print preview for each printed page. Page_Load reads three session values set elsewhere and
 * passes two of them to a stored procedure. It then appends cWeb calls to the shared StringBuilder
 * stmp: one login call, and for each page an OpenFile, eleven header values taken from the
 * comma-separated gs_bs value, up to 15 record rows, and a PrintPreview. Every value placed inside
 * a script string literal is encoded by JsText first. The session keys are removed at the end, so
 * each set of values drives a single print.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using System.Web.UI;
using System.Data .SqlClient;
using System.Text;

namespace Web.Scores
{
    /// <summary>
    /// Code-behind for the print page; all of its work is accumulating script text in stmp during
    /// Load.
    /// </summary>
    public class dydkcjtjb_bs_print : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the generated script for the whole request. It is protected rather than private,
        /// which lets the markup page deriving from this class read it; Page_Load only appends to
        /// it and never clears it.
        /// </summary>
        protected StringBuilder stmp = new StringBuilder();
        private void Page_Load(object sender, System.EventArgs e)
        {
            // The login call is appended first so every later cWeb call in the script runs after
            // it.
            stmp.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_USER','XXXX-XXXX-XXXX-XXXX');");

            //获取传来的参数值
            string gs = Session["gs_bs"].ToString();
            // arr must hold at least 11 entries, because indexes 0 to 10 are read when the header
            // is written; fewer throw IndexOutOfRangeException there, extras are ignored, and
            // empty entries stay as empty strings.
            string[] arr = gs.Split(',');
            for (int n = 0; n < arr.Length; n++)
            {
                // Encoding in place lets every header block below paste arr entries straight into
                // single-quoted script literals without encoding them again.
                arr[n] = JsText(arr[n]);
            }
            // Calling ToString on a missing session key throws NullReferenceException, for gs_bs
            // above as well as for fz_bs and nd_bs here, so the page depends on another page
            // having stored all three.
            string fz = Session["fz_bs"].ToString();
            string nd = Session["nd_bs"].ToString();

            //定义参数数组,并调用自编函数,获取dataset
            SqlParameter[] parms = new SqlParameter[2];
            // nd feeds @nd and fz feeds @mfz; gs_bs is used only for the header text and never
            // reaches the database.
            parms[0] = new SqlParameter("@nd", SqlDbType.VarChar);
            parms[0].Value = nd;
            parms[1] = new SqlParameter("@mfz", SqlDbType.VarChar);
            parms[1].Value = fz;
            // Only the first table of the returned set is used; if the procedure returns no table,
            // indexing Tables[0] throws.
            DataTable dt1 = new Admissions5.Component.Comm().ExecuteStored("p_bs_dydkcjtjb", parms).Tables[0];

            // With records the output is paged; with none, a single page with only the header is
            // produced.
            if (dt1.Rows.Count > 0)
            {
                #region  有数据时每页15行
                // jls is the record count, xzhs the number of full 15-row pages and ddhs the
                // leftover rows; for example 37 rows give xzhs 2 and ddhs 7, and exactly 15 rows
                // give xzhs 1 and ddhs 0.
                int jls = dt1.Rows.Count;
                int xzhs = jls / 15;
                int ddhs = jls % 15;
                int i, j, k;

                // xzhs is 0 only for 1 to 14 records, which fit on one page; 15 or more go through
                // the else branch.
                if (xzhs == 0)
                {
                    stmp.Append("cWeb.OpenFile('../celltemplate/dkcjtjb_bs.cll','');");

                    // The loop plus switch writes arr[0] to arr[10], in order, to the positions 2,
                    // 5, 6, 7, 9 to 15 with second argument 3. The same mapping is repeated in all
                    // four page blocks, so any change to the template layout must be made in each
                    // copy.
                    for (i = 0; i < 11; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                stmp.Append("cWeb.SetCellString(2,3,0,'" + arr[i].ToString() + "'); ");
                                break;
                            case 1:
                                stmp.Append("cWeb.SetCellString(5,3,0,'" + arr[i].ToString() + "'); ");
                                break;
                            case 2:
                                stmp.Append("cWeb.SetCellString(6,3,0,'" + arr[i].ToString() + "'); ");
                                break;
                            case 3:
                                stmp.Append("cWeb.SetCellString(7,3,0,'" + arr[i].ToString() + "'); ");
                                break;
                            case 4:
                                stmp.Append("cWeb.SetCellString(9,3,0,'" + arr[i].ToString() + "'); ");
                                break;
                            case 5:
                                stmp.Append("cWeb.SetCellString(10,3,0,'" + arr[i].ToString() + "'); ");
                                break;
                            case 6:
                                stmp.Append("cWeb.SetCellString(11,3,0,'" + arr[i].ToString() + "'); ");
                                break;
                            case 7:
                                stmp.Append("cWeb.SetCellString(12,3,0,'" + arr[i].ToString() + "'); ");
                                break;
                            case 8:
                                stmp.Append("cWeb.SetCellString(13,3,0,'" + arr[i].ToString() + "'); ");
                                break;
                            case 9:
                                stmp.Append("cWeb.SetCellString(14,3,0,'" + arr[i].ToString() + "'); ");
                                break;
                            case 10:
                                stmp.Append("cWeb.SetCellString(15,3,0,'" + arr[i].ToString() + "'); ");
                                break;

                        }
                    }

                    for (j = 0; j < jls; j++)
                    {
                        // Records start at second argument 4; since j stays below 15 here, k runs
                        // from 4 to at most 18.
                        k = 4 + j;
                        // Each record fills the same eleven positions as the header, in the same
                        // order, with kskm, mfz, ksrs, jgrs, jgl, pjf and fs1drs to fs5drs. A
                        // DBNull column turns into an empty string through ToString.
                        stmp.Append("cWeb.SetCellString(2," + k + ",0,'" + JsText(dt1.Rows[j]["kskm"].ToString()) + "'); ");
                        stmp.Append("cWeb.SetCellString(5," + k + ",0,'" + JsText(dt1.Rows[j]["mfz"].ToString()) + "'); ");
                        stmp.Append("cWeb.SetCellString(6," + k + ",0,'" + JsText(dt1.Rows[j]["ksrs"].ToString()) + "'); ");
                        stmp.Append("cWeb.SetCellString(7," + k + ",0,'" + JsText(dt1.Rows[j]["jgrs"].ToString()) + "'); ");
                        stmp.Append("cWeb.SetCellString(9," + k + ",0,'" + JsText(dt1.Rows[j]["jgl"].ToString()) + "'); ");
                        stmp.Append("cWeb.SetCellString(10," + k + ",0,'" + JsText(dt1.Rows[j]["pjf"].ToString()) + "'); ");
                        stmp.Append("cWeb.SetCellString(11," + k + ",0,'" + JsText(dt1.Rows[j]["fs1drs"].ToString()) + "'); ");
                        stmp.Append("cWeb.SetCellString(12," + k + ",0,'" + JsText(dt1.Rows[j]["fs2drs"].ToString()) + "'); ");
                        stmp.Append("cWeb.SetCellString(13," + k + ",0,'" + JsText(dt1.Rows[j]["fs3drs"].ToString()) + "'); ");
                        stmp.Append("cWeb.SetCellString(14," + k + ",0,'" + JsText(dt1.Rows[j]["fs4drs"].ToString()) + "'); ");
                        stmp.Append("cWeb.SetCellString(15," + k + ",0,'" + JsText(dt1.Rows[j]["fs5drs"].ToString()) + "'); ");
                        
                    }
                    // One preview closes the single page.
                    stmp.Append("cWeb.PrintPreview(0,0);");
                }
                else
                {
                    // One iteration per full page, with i as the page index starting at 0.
                    for (i = 0; i < xzhs; i++)
                    {


                        // Every page reopens the template, so the header is written again below.
                        stmp.Append("cWeb.OpenFile('../celltemplate/dkcjtjb_bs.cll','');");

                        for (j = 0; j < 11; j++)
                        {
                            switch (j)
                            {
                                case 0:
                                    stmp.Append("cWeb.SetCellString(2,3,0,'" + arr[j].ToString() + "'); ");
                                    break;
                                case 1:
                                    stmp.Append("cWeb.SetCellString(5,3,0,'" + arr[j].ToString() + "'); ");
                                    break;
                                case 2:
                                    stmp.Append("cWeb.SetCellString(6,3,0,'" + arr[j].ToString() + "'); ");
                                    break;
                                case 3:
                                    stmp.Append("cWeb.SetCellString(7,3,0,'" + arr[j].ToString() + "'); ");
                                    break;
                                case 4:
                                    stmp.Append("cWeb.SetCellString(9,3,0,'" + arr[j].ToString() + "'); ");
                                    break;
                                case 5:
                                    stmp.Append("cWeb.SetCellString(10,3,0,'" + arr[j].ToString() + "'); ");
                                    break;
                                case 6:
                                    stmp.Append("cWeb.SetCellString(11,3,0,'" + arr[j].ToString() + "'); ");
                                    break;
                                case 7:
                                    stmp.Append("cWeb.SetCellString(12,3,0,'" + arr[j].ToString() + "'); ");
                                    break;
                                case 8:
                                    stmp.Append("cWeb.SetCellString(13,3,0,'" + arr[j].ToString() + "'); ");
                                    break;
                                case 9:
                                    stmp.Append("cWeb.SetCellString(14,3,0,'" + arr[j].ToString() + "'); ");
                                    break;
                                case 10:
                                    stmp.Append("cWeb.SetCellString(15,3,0,'" + arr[j].ToString() + "'); ");
                                    break;

                            }
                        }

                        // Page i covers records 15*i to 15*i+14; for i = 1 that is records 15 to
                        // 29, always exactly 15, because only full pages reach this loop.
                        for (j = (0 + i * 15); j < (15 + i * 15); j++)
                        {
                            // j % 15 restarts the position at 4 on each page: record 15 goes to 4
                            // and record 29 to 18.
                            k = 4 + (j % 15);
                            stmp.Append("cWeb.SetCellString(2," + k + ",0,'" + JsText(dt1.Rows[j]["kskm"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(5," + k + ",0,'" + JsText(dt1.Rows[j]["mfz"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(6," + k + ",0,'" + JsText(dt1.Rows[j]["ksrs"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(7," + k + ",0,'" + JsText(dt1.Rows[j]["jgrs"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(9," + k + ",0,'" + JsText(dt1.Rows[j]["jgl"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(10," + k + ",0,'" + JsText(dt1.Rows[j]["pjf"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(11," + k + ",0,'" + JsText(dt1.Rows[j]["fs1drs"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(12," + k + ",0,'" + JsText(dt1.Rows[j]["fs2drs"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(13," + k + ",0,'" + JsText(dt1.Rows[j]["fs3drs"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(14," + k + ",0,'" + JsText(dt1.Rows[j]["fs4drs"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(15," + k + ",0,'" + JsText(dt1.Rows[j]["fs5drs"].ToString()) + "'); ");
                           
                        }
                        // Each page gets its own preview, so the script alternates open, fill and
                        // preview once per page.
                        stmp.Append("cWeb.PrintPreview(0,0);");
                    }
                    // The remainder page is emitted only when the count is not a multiple of 15,
                    // so 30 records give exactly two pages and no empty third one.
                    if (ddhs != 0)
                    {

                        // The remainder page uses the same template and header as the full pages.
                        stmp.Append("cWeb.OpenFile('../celltemplate/dkcjtjb_bs.cll','');");

                        for (j = 0; j < 11; j++)
                        {
                            switch (j)
                            {
                                case 0:
                                    stmp.Append("cWeb.SetCellString(2,3,0,'" + arr[j].ToString() + "'); ");
                                    break;
                                case 1:
                                    stmp.Append("cWeb.SetCellString(5,3,0,'" + arr[j].ToString() + "'); ");
                                    break;
                                case 2:
                                    stmp.Append("cWeb.SetCellString(6,3,0,'" + arr[j].ToString() + "'); ");
                                    break;
                                case 3:
                                    stmp.Append("cWeb.SetCellString(7,3,0,'" + arr[j].ToString() + "'); ");
                                    break;
                                case 4:
                                    stmp.Append("cWeb.SetCellString(9,3,0,'" + arr[j].ToString() + "'); ");
                                    break;
                                case 5:
                                    stmp.Append("cWeb.SetCellString(10,3,0,'" + arr[j].ToString() + "'); ");
                                    break;
                                case 6:
                                    stmp.Append("cWeb.SetCellString(11,3,0,'" + arr[j].ToString() + "'); ");
                                    break;
                                case 7:
                                    stmp.Append("cWeb.SetCellString(12,3,0,'" + arr[j].ToString() + "'); ");
                                    break;
                                case 8:
                                    stmp.Append("cWeb.SetCellString(13,3,0,'" + arr[j].ToString() + "'); ");
                                    break;
                                case 9:
                                    stmp.Append("cWeb.SetCellString(14,3,0,'" + arr[j].ToString() + "'); ");
                                    break;
                                case 10:
                                    stmp.Append("cWeb.SetCellString(15,3,0,'" + arr[j].ToString() + "'); ");
                                    break;

                            }
                        }

                        // Continues after the last full page; with 37 records j runs from 30 to 36
                        // and k from 4 to 10.
                        for (j = (15 * xzhs); j < dt1.Rows.Count; j++)
                        {
                            k = 4 + (j % 15);
                            stmp.Append("cWeb.SetCellString(2," + k + ",0,'" + JsText(dt1.Rows[j]["kskm"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(5," + k + ",0,'" + JsText(dt1.Rows[j]["mfz"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(6," + k + ",0,'" + JsText(dt1.Rows[j]["ksrs"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(7," + k + ",0,'" + JsText(dt1.Rows[j]["jgrs"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(9," + k + ",0,'" + JsText(dt1.Rows[j]["jgl"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(10," + k + ",0,'" + JsText(dt1.Rows[j]["pjf"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(11," + k + ",0,'" + JsText(dt1.Rows[j]["fs1drs"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(12," + k + ",0,'" + JsText(dt1.Rows[j]["fs2drs"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(13," + k + ",0,'" + JsText(dt1.Rows[j]["fs3drs"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(14," + k + ",0,'" + JsText(dt1.Rows[j]["fs4drs"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(15," + k + ",0,'" + JsText(dt1.Rows[j]["fs5drs"].ToString()) + "'); ");
                           
                        }
                        // Closes the remainder page with its own preview, as each full page does.
                        stmp.Append("cWeb.PrintPreview(0,0);");
                    }
                }
                // The keys are removed only after the whole script is built, so an exception
                // earlier leaves them in the session. Once removed, loading this page again fails
                // at the ToString calls until the values are stored again.
                Session.Remove("fz_bs");
                Session.Remove("nd_bs");
                Session.Remove("gs_bs");

                #endregion
            }
            else
            {
                #region  无数据时只填表头
                //页面打印
                    stmp.Append("cWeb.OpenFile('../celltemplate/dkcjtjb_bs.cll','');");

                    // Even with no records arr is read at indexes 0 to 10, so gs_bs still needs
                    // eleven values here.
                    for (int i = 0; i < 11; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                stmp.Append("cWeb.SetCellString(2,3,0,'" + arr[i].ToString() + "'); ");
                                break;
                            case 1:
                                stmp.Append("cWeb.SetCellString(5,3,0,'" + arr[i].ToString() + "'); ");
                                break;
                            case 2:
                                stmp.Append("cWeb.SetCellString(6,3,0,'" + arr[i].ToString() + "'); ");
                                break;
                            case 3:
                                stmp.Append("cWeb.SetCellString(7,3,0,'" + arr[i].ToString() + "'); ");
                                break;
                            case 4:
                                stmp.Append("cWeb.SetCellString(9,3,0,'" + arr[i].ToString() + "'); ");
                                break;
                            case 5:
                                stmp.Append("cWeb.SetCellString(10,3,0,'" + arr[i].ToString() + "'); ");
                                break;
                            case 6:
                                stmp.Append("cWeb.SetCellString(11,3,0,'" + arr[i].ToString() + "'); ");
                                break;
                            case 7:
                                stmp.Append("cWeb.SetCellString(12,3,0,'" + arr[i].ToString() + "'); ");
                                break;
                            case 8:
                                stmp.Append("cWeb.SetCellString(13,3,0,'" + arr[i].ToString() + "'); ");
                                break;
                            case 9:
                                stmp.Append("cWeb.SetCellString(14,3,0,'" + arr[i].ToString() + "'); ");
                                break;
                            case 10:
                                stmp.Append("cWeb.SetCellString(15,3,0,'" + arr[i].ToString() + "'); ");
                                break;

                        }
                    }
                    // A single preview of the header-only page.
                    stmp.Append("cWeb.PrintPreview(0,0);");
                    // Same three keys as the other branch; the order of removal has no effect.
                    Session.Remove("gs_bs");
                    Session.Remove("fz_bs");
                    Session.Remove("nd_bs");
                #endregion
            }
        }

        /// <summary>
        /// Escapes the value, including quote characters, so it can sit inside a single-quoted
        /// script literal. This overload adds no surrounding quotes, which is why callers wrap the
        /// result in quotes themselves.
        /// </summary>
        private static string JsText(string value)
        {
            return HttpUtility.JavaScriptStringEncode(value);
        }

        /// <summary>
        /// Strips line breaks and single quotes and turns double quotes into spaces; for example,
        /// a'b"c followed by a newline becomes ab c. A null value throws when Replace is called on
        /// it.
        /// </summary>
        public string StringToAlert(string value)
        {
            string charvalue = value.Replace("\n", "");
            charvalue = charvalue.Replace("\r", "");
            charvalue = charvalue.Replace('\"', ' ');
            charvalue = charvalue.Replace("'", "");
            return charvalue;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Runs during Init, before the Load event is raised, so the Page_Load handler attached by
        /// InitializeComponent is in place by then.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Calling the base method raises the Init event for any other handlers; skipping it
            // would stop them from running.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        protected System.Data.DataSet dsXsInfo;

    }
}
