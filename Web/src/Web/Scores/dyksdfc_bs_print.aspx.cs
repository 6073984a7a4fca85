/*
 * Builds, on each page load, a JavaScript command script in PrintScript that drives a client-side
 * object named cWeb to fill and preview score sheets. Subjects come from a query held in session,
 * and the candidate query, also from session, is narrowed per subject by the subject codes, the
 * -1/-2 score flags and, optionally, the school. Candidates are read in ksbh order and their
 * scores are fetched one query each. They are laid out 100 per sheet in four blocks of 25 rows.
 * SqlValue escapes values spliced into SQL text, and JsValue escapes values spliced into the
 * script's quoted strings.
 */
namespace Web.Scores
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    /// <summary>
    /// Code-behind whose work is filling PrintScript from session inputs. Page_Load is attached to
    /// the Load event by InitializeComponent, which OnInit calls, so the script is built once per
    /// request.
    /// </summary>
    public class dyksdfc_bs_print : System.Web.UI.Page
    {
        protected System.Data.DataSet dsXsInfo;

        /// <summary>
        /// All seven session reads happen first. A missing key throws a NullReferenceException from
        /// its ToString call before even the Login command is appended. After that, the path is:
        /// one Login, then for each subject (and, in the per-school branch, each school) with
        /// candidates, one OpenFile, the cell writes for every sheet, and one PrintPreview. The
        /// session keys are removed only if the whole build finishes without an exception.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Run unchanged as the subject query. Each row must supply kskmdm and kskmmc, and
            // every returned row yields its own set of sheets.
            string sqlstr = Session["kskm_bs"].ToString();
            // The base candidate query. Later steps append " and ..." clauses and a trailing "
            // order by ksbh", so the text must be a SELECT that ends inside a WHERE clause. Its
            // rows must carry ksbh, and xm when names are printed.
            string sqlstrxs = Session["xs_bs"].ToString();
            string sqlstrxstmp;
            // This value picks the branch. An empty string selects the per-school split at the
            // outer if. Any other value, including "-1", runs once per subject, and a value that
            // is neither "-1" nor empty also filters candidates by bkyxsm.
            string yxsh = Session["yxsm_bs"].ToString();
            // Only the exact string "1" adds the candidate's name after the ksbh and switches the
            // column label to the longer form; any other value prints ksbh alone.
            string xm = Session["xm_bs"].ToString();
            // Only "1" turns on this flag and the one on the next line. If both are "1", the "not
            // in" and "in" clauses built from the same subquery contradict each other, so every
            // subject returns zero candidates and produces no sheets.
            string bdyqkwj = Session["bdyqkwj_bs"].ToString();
            string dyqkwj = Session["dyqkwj_bs"].ToString();
            int rscount;
            string the;
            // In the sheet layout, cols is the base first coordinate 2 and x the base score
            // coordinate 4. n is the first data row 5. m and y are the shifted coordinates of the
            // current block. cols is reused later to hold the total sheet count printed in the
            // footer.
            Int32 cols, pages, pages1, pages2, yushu, count, yushu1, lieshu, lingtou, page, k, d, f, h, j, l, m, n, x, y;

            // Appended once, ahead of every OpenFile, so the script starts with this call whether
            // or not any sheet follows.
            PrintScript.Append("  cWeb.Login( '示例单位','','00000000','0000-0000-0000-0000');");
            // Only the first row of zs_dwxx is read, for the dwmc and tbr header cells. If the
            // table is empty, Rows[0] throws the first time a header is written, which happens
            // only once some candidate list is non-empty.
            DataTable dtdw = new Admissions5.Component.Comm().GetList("select * from zs_dwxx").Tables[0];
            DataTable dtkskm = new Admissions5.Component.Comm().GetList(sqlstr).Tables[0];
            // The school clause goes into the base query once, before any subject clause is added.
            // For example, a yxsh of "105" appends " and bkyxsm='105'", while "-1" and "" leave
            // the base as it came from session.
            if (yxsh != "-1" && yxsh != "")
            {
                sqlstrxs = sqlstrxs + " and bkyxsm='" + SqlValue(yxsh) + "'";
            }
            // Snapshot of the base query plus any school clause; each subject iteration restarts
            // from it so clauses never pile up across subjects.
            sqlstrxstmp = sqlstrxs;
            string strxstmp;
            // Used only by the single-run branch, where the school cell is written only when this
            // lookup finds a row. With a yxsh such as "-1" that matches no code, that cell is
            // simply not written.
            DataTable dtyx = new Admissions5.Component.Comm().GetList("select yxsh,yxmc from zs_bs_yxsh where yxsh='" + SqlValue(yxsh) + "'").Tables[0];


            // With no subject rows, nothing follows the Login command and the page goes straight
            // to clearing the session keys.
            if (dtkskm.Rows.Count > 0)
            {



                // Because the second test requires an empty string, the first test is then always
                // true. This branch runs exactly when yxsh is empty and splits each subject's
                // candidates by school.
                if (yxsh != "-1" && yxsh == "")
                {
                    // One pass per subject row, in the order the session subject query returned
                    // them.
                    for (d = 0; d < dtkskm.Rows.Count; d++)
                    {
                        // Restore the query from the snapshot so the previous subject's flag and
                        // subject clauses are dropped.
                        sqlstrxs = sqlstrxstmp;
                        // Candidates are matched by ksbh against rows in zs_bs_cscj for this
                        // subject whose cj is '-1' or '-2'. Only zs_bs_cscj is checked here, not
                        // zs_bs_cscjtmp1.
                        if (bdyqkwj == "1")//排除缺考违纪
                        {
                            sqlstrxs = sqlstrxs + @" and ksbh not in
                                            (select distinct ksbh from zs_bs_cscj where cj in('-1','-2') and kskmdm='" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "')";
                        }
                        if (dyqkwj == "1")//只含缺考违纪
                        {
                            sqlstrxs = sqlstrxs + @" and ksbh  in
                                            (select distinct ksbh from zs_bs_cscj where cj in('-1','-2') and kskmdm='" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "') ";

                        }
                        // A candidate belongs to the subject when its code appears in any one of
                        // wgym, ywk1m or ywk2m. The three tests are wrapped in parentheses so the
                        // "or" stays inside this clause and does not override the earlier "and"
                        // conditions.
                        sqlstrxs = sqlstrxs + " and (wgym='" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "' or ywk1m='" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "' or ywk2m='" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "')";
                        // Per-subject snapshot, taken after the flag and subject clauses, so each
                        // school below starts from the same subject filter.
                        strxstmp = sqlstrxs;

                        //按专业学生成绩单
                        DataTable dtyx1 = new Admissions5.Component.Comm().GetList(@"select yxsh,yxmc from zs_bs_yxsh where yxsh in(select distinct bkyxsm
                                    from zs_bbk where (wgym='" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "' or  ywk1m='" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "' or ywk2m='" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "') ) order by yxsh").Tables[0];
                        // dtyx1 lists, in yxsh order, the schools in zs_bs_yxsh whose code appears
                        // as bkyxsm in some zs_bbk row for this subject. With no such school the
                        // subject emits nothing.
                        if (dtyx1.Rows.Count > 0)
                        {
                            // Each school becomes its own document: it gets its own OpenFile and
                            // PrintPreview, and its sheets are numbered from sheet 0 again.
                            for (int n1 = 0; n1 < dtyx1.Rows.Count; n1++)
                            {
                                // Reset to the subject snapshot so only the current school's
                                // clause is appended.
                                sqlstrxs = strxstmp;
                                // The order by has to come last in the SQL text, so it is appended
                                // together with the school clause. Sorting by ksbh fixes the row
                                // order that the index arithmetic below relies on.
                                sqlstrxs = sqlstrxs + " and bkyxsm='" + SqlValue(dtyx1.Rows[n1]["yxsh"].ToString()) + "' order by ksbh";
                                // dtxs is indexed by position from here on. Every row index used
                                // below stays below Rows.Count because of the 100/25 splits.
                                DataTable dtxs = new Admissions5.Component.Comm().GetList(sqlstrxs).Tables[0];
                                rscount = dtxs.Rows.Count;


                                // A school with no matching candidates gets no OpenFile and no
                                // preview.
                                if (dtxs.Rows.Count > 0)
                                {
                                    // Split into full 100-row sheets and a remainder. For example,
                                    // 230 candidates give yushu 2 and yushu1 30, and 42 candidates
                                    // give yushu 0 and yushu1 42.
                                    yushu = rscount / 100;
                                    yushu1 = rscount % 100;

                                    // Fewer than 100 candidates fit on sheet 0 of the template, so
                                    // no sheets are inserted and every write uses sheet index 0.
                                    if (yushu == 0)
                                    {

                                        // The template path is relative to this page's folder and
                                        // is reopened for every school, so each school's data
                                        // lands on a fresh template.
                                        PrintScript.Append("cWeb.OpenFile('../celltemplate/cscjdfc_bs.cll','');");

                                        #region  首页

                                        // Each header cell is written empty first and then written
                                        // with its value. The header holds the dwmc at (4,3), the
                                        // subject code and name joined without a separator at
                                        // (2,2), the tbr at (3,31), and the current server time at
                                        // (3,33).
                                        PrintScript.Append("cWeb.SetCellString(4,3,0,''); ");
                                        PrintScript.Append("cWeb.SetCellString(2,2,0,''); ");
                                        PrintScript.Append("cWeb.SetCellString(3,31,0,''); ");
                                        PrintScript.Append("cWeb.SetCellString(3,33,0,''); ");
                                        PrintScript.Append("cWeb.SetCellString(4,3,0,'" + JsValue(dtdw.Rows[0]["dwmc"].ToString()) + "'); ");
                                        PrintScript.Append("cWeb.SetCellString(2,2,0,'" + JsValue(dtkskm.Rows[d]["kskmdm"].ToString() + dtkskm.Rows[d]["kskmmc"].ToString()) + "'); ");
                                        PrintScript.Append("cWeb.SetCellString(3,31,0,'" + JsValue(dtdw.Rows[0]["tbr"].ToString()) + "'); ");
                                        // DateTime.Now is turned into text with the server
                                        // thread's current culture, so the timestamp's format
                                        // depends on server settings.
                                        PrintScript.Append("cWeb.SetCellString(3,33,0,'" + DateTime.Now + "'); ");

                                        PrintScript.Append("cWeb.SetCellString(8,3,0,''); ");
                                        // The school code and name, joined without a separator, go
                                        // into cell (8,3) of this school's sheet.
                                        PrintScript.Append("cWeb.SetCellString(8,3,0,'" + JsValue(dtyx1.Rows[n1]["yxsh"].ToString() + dtyx1.Rows[n1]["yxmc"].ToString()) + "'); ");

                                        // Split the rows on the sheet into full 25-row blocks and
                                        // a leftover. For example, 60 rows give lieshu 2 and
                                        // lingtou 10, while 17 rows give lieshu 0 and lingtou 17.
                                        lieshu = yushu1 / 25;
                                        lingtou = yushu1 % 25;

                                        // Under 25 candidates means one partial block, so the
                                        // coordinates stay at the first block: label 2, score 4.
                                        if (lieshu == 0)
                                        {
                                            cols = 2;
                                            x = 4;
                                            m = 2;
                                            y = 4;
                                            // The column label sits on row 4 of the block's first
                                            // coordinate, just above data row 5. Its text depends
                                            // on whether names are included.
                                            if (xm == "1")//要有姓名
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号及姓名'); ");
                                            }
                                            else
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号'); ");
                                            }
                                            // h here is both the row index into dtxs and the row
                                            // offset on the sheet.
                                            for (h = 0; h < lingtou; h++)
                                            {
                                                n = 5;
                                                // Data rows start at 5. For example, the seventh
                                                // candidate (h 6) lands on row 11, and the 17th on
                                                // row 21.
                                                count = n + h;
                                                // One database round trip per candidate. The query
                                                // takes cj from the union of zs_bs_cscj and
                                                // zs_bs_cscjtmp1, matching on the concatenated
                                                // ksbh+kskmdm against the two escaped literals. With
                                                // no order by, which cj comes back when several rows
                                                // match is up to the database.
                                                the = new Admissions5.Component.Comm().ExecuteScalar(@"select top 1 cj from (select * from zs_bs_cscj union select * from zs_bs_cscjtmp1) a 
                                                where ksbh+kskmdm='" + SqlValue(dtxs.Rows[h]["ksbh"].ToString()) + "'+'" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "'").ToString();
                                                // In the name form, ksbh and xm are joined by a
                                                // single space before encoding. The score always
                                                // goes to coordinate y on the same row.
                                                if (xm == "1")
                                                {
                                                    PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,''); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,'" + JsValue(dtxs.Rows[h]["ksbh"].ToString() + " " + dtxs.Rows[h]["xm"].ToString()) + "'); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + y + "," + count + ",0,'" + JsValue(the) + "'); ");
                                                }
                                                else
                                                {
                                                    PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,''); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,'" + JsValue(dtxs.Rows[h]["ksbh"].ToString()) + "'); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + y + "," + count + ",0,'" + JsValue(the) + "'); ");
                                                }

                                            }

                                        }
                                        else//如果有整数页
                                        {
                                            // One iteration per full 25-row block on this single
                                            // sheet. Because yushu1 is at least 25 times lieshu,
                                            // every index in each block exists.
                                            for (h = 0; h < lieshu; h++)//循环多少页
                                            {
                                                cols = 2;
                                                x = 4;
                                                // The blocks sit side by side, 4 apart: h 0..3 gives
                                                // label coordinates 2, 6, 10 and 14, and score
                                                // coordinates 4, 8, 12 and 16.
                                                m = cols + 4 * h;
                                                y = x + 4 * h;
                                                if (xm == "1")//要有姓名
                                                {
                                                    PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号及姓名'); ");
                                                }
                                                else
                                                {
                                                    PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号'); ");
                                                }
                                                // f is the row index in dtxs; the rows for block h
                                                // are h*25 through h*25+24.
                                                for (f = h * 25; f < (h + 1) * 25; f++)//循环一个sheet的人
                                                {
                                                    n = 5;
                                                    // f % 25 folds the index back onto rows 5..29. For
                                                    // example, f 37 in block 1 lands on row 17.
                                                    count = n + f % 25;
                                                    the = new Admissions5.Component.Comm().ExecuteScalar(@"select top 1 cj from (select * from zs_bs_cscj union select * from zs_bs_cscjtmp1) a 
                                                    where ksbh+kskmdm='" + SqlValue(dtxs.Rows[f]["ksbh"].ToString()) + "'+'" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "'").ToString();
                                                    if (xm == "1")
                                                    {
                                                        PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,''); ");
                                                        PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,'" + JsValue(dtxs.Rows[f]["ksbh"].ToString() + " " + dtxs.Rows[f]["xm"].ToString()) + "'); ");
                                                        PrintScript.Append("cWeb.SetCellString(" + y + "," + count + ",0,'" + JsValue(the) + "'); ");
                                                    }
                                                    else
                                                    {
                                                        PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,''); ");
                                                        PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,'" + JsValue(dtxs.Rows[f]["ksbh"].ToString()) + "'); ");
                                                        PrintScript.Append("cWeb.SetCellString(" + y + "," + count + ",0,'" + JsValue(the) + "'); ");
                                                    }

                                                }

                                            }
                                            // The leftover block reuses h as the loop left it,
                                            // which equals lieshu, so it sits right after the full
                                            // blocks. For example, with 60 rows h is 2, the label
                                            // coordinate is 10 and the score coordinate 12, and
                                            // rows 50..59 fill rows 5..14.
                                            if (lingtou != 0)//剩下的零头
                                            {
                                                cols = 2;
                                                x = 4;
                                                m = cols + 4 * h;
                                                y = x + 4 * h;
                                                if (xm == "1")//要有姓名
                                                {
                                                    PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号及姓名'); ");
                                                }
                                                else
                                                {
                                                    PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号'); ");
                                                }
                                                // The loop runs to the end of dtxs rather than a
                                                // fixed count, which covers exactly the lingtou rows
                                                // left after the full blocks.
                                                for (f = h * 25; f < dtxs.Rows.Count; f++)
                                                {
                                                    n = 5;
                                                    count = n + f % 25;
                                                    the = new Admissions5.Component.Comm().ExecuteScalar(@"select top 1 cj from (select * from zs_bs_cscj union select * from zs_bs_cscjtmp1) a 
                                                    where ksbh+kskmdm='" + SqlValue(dtxs.Rows[f]["ksbh"].ToString()) + "'+'" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "'").ToString();
                                                    if (xm == "1")
                                                    {
                                                        PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,''); ");
                                                        PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,'" + JsValue(dtxs.Rows[f]["ksbh"].ToString() + " " + dtxs.Rows[f]["xm"].ToString()) + "'); ");
                                                        PrintScript.Append("cWeb.SetCellString(" + y + "," + count + ",0,'" + JsValue(the) + "'); ");
                                                    }
                                                    else
                                                    {
                                                        PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,''); ");
                                                        PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,'" + JsValue(dtxs.Rows[f]["ksbh"].ToString()) + "'); ");
                                                        PrintScript.Append("cWeb.SetCellString(" + y + "," + count + ",0,'" + JsValue(the) + "'); ");
                                                    }
                                                }
                                            }
                                        }
                                        #endregion
                                        // A single-sheet document always reports page 1 of 1 in
                                        // cell (2,31).
                                        PrintScript.Append("cWeb.SetCellString(2,31,0,''); ");
                                        PrintScript.Append("cWeb.SetCellString(2,31,0,'第 1 页,共 1 页'); ");

                                        PrintScript.Append("cWeb.SetCellString(14,31,0,''); ");
                                        // With fewer than 100 rows, yushu1 equals the full count,
                                        // so both numbers match. For example, 42 candidates read
                                        // "本页 42 人,共 42 人".
                                        PrintScript.Append("cWeb.SetCellString(14,31,0,'本页 " + yushu1 + " 人,共 " + yushu1 + " 人'); ");
                                        // Each school's document ends with its own preview call
                                        // before the next school's OpenFile is appended.
                                        PrintScript.Append("cWeb.PrintPreview(0,0);");
                                    }
                                    else//供N页
                                    {
                                        // From here on, 100 or more candidates. Extra sheets are
                                        // added to the template, and every write names its sheet
                                        // index.
                                        PrintScript.Append("cWeb.OpenFile('../celltemplate/cscjdfc_bs.cll','');");
                                        // k starts as the number of full sheets and pages2 holds
                                        // the count of leftover rows. For example, 250 gives k 2
                                        // and pages2 50, and 300 gives k 3 and pages2 0.
                                        k = dtxs.Rows.Count / 100;
                                        pages2 = dtxs.Rows.Count % 100;

                                        // With leftover rows, one sheet beyond the full ones is
                                        // needed, so k extra sheets follow sheet 0. For example,
                                        // 250 candidates emit InsertSheet(1,2), then
                                        // CopySheet(1,0) and CopySheet(2,0).
                                        if (pages2 > 0)
                                        {
                                            // Count at least 100 keeps k at 1 or more in this
                                            // branch, so this guard always passes here.
                                            if (k > 0)//大于一个sheet
                                                PrintScript.Append("cWeb.InsertSheet(1," + k + ");");

                                            for (j = 1; j < k + 1; j++)//循环出要加多少个sheet
                                                PrintScript.Append("cWeb.CopySheet(" + j + ",0);");

                                        }
                                        else
                                        {
                                            // With no leftover, sheet 0 already holds the first
                                            // 100, so only k-1 sheets are added. For example, 300
                                            // emits InsertSheet(1,2) plus two copies. Exactly 100
                                            // emits InsertSheet(1,0) and no copy.
                                            if (k > 0)//大于一个sheet
                                            {
                                                k = k - 1;
                                                PrintScript.Append("cWeb.InsertSheet(1," + k + ");");
                                            }
                                            for (j = 1; j < k + 1; j++)//循环出要加多少个sheet
                                            {
                                                PrintScript.Append("cWeb.CopySheet(" + j + ",0);");
                                            }
                                        }
                                        // k now equals the total number of sheets in both cases:
                                        // 250 gives 3, 300 gives 3, and 100 gives 1. This value is
                                        // printed as the "of" count in every footer.
                                        k = k + 1;//因为起始页不变
                                        // The full sheets are indexes 0 through yushu-1, and each
                                        // holds rows page*100 through page*100+99.
                                        for (page = 0; page < yushu; page++)//读N页sheet
                                        {
                                            pages = page;
                                            // The same header cells as the single-sheet case,
                                            // repeated on every sheet with its sheet index as the
                                            // third argument, because each sheet's header is
                                            // filled separately.
                                            PrintScript.Append("cWeb.SetCellString(4,3," + pages + ",''); ");
                                            PrintScript.Append("cWeb.SetCellString(2,2," + pages + ",''); ");
                                            PrintScript.Append("cWeb.SetCellString(3,31," + pages + ",''); ");
                                            PrintScript.Append("cWeb.SetCellString(3,33," + pages + ",''); ");
                                            PrintScript.Append("cWeb.SetCellString(4,3," + pages + ",'" + JsValue(dtdw.Rows[0]["dwmc"].ToString()) + "'); ");
                                            PrintScript.Append("cWeb.SetCellString(2,2," + pages + ",'" + JsValue(dtkskm.Rows[d]["kskmdm"].ToString() + dtkskm.Rows[d]["kskmmc"].ToString()) + "'); ");
                                            PrintScript.Append("cWeb.SetCellString(3,31," + pages + ",'" + JsValue(dtdw.Rows[0]["tbr"].ToString()) + "'); ");
                                            PrintScript.Append("cWeb.SetCellString(3,33," + pages + ",'" + DateTime.Now + "'); ");

                                            PrintScript.Append("cWeb.SetCellString(8,3," + pages + ",''); ");
                                            // The school cell is repeated on each sheet, taken
                                            // from the current dtyx1 row.
                                            PrintScript.Append("cWeb.SetCellString(8,3," + pages + ",'" + JsValue(dtyx1.Rows[n1]["yxsh"].ToString() + dtyx1.Rows[n1]["yxmc"].ToString()) + "'); ");


                                            // A full sheet always has all four blocks of 25, so no
                                            // leftover handling is needed inside this loop.
                                            for (h = 0; h < 4; h++)
                                            {
                                                cols = 2;
                                                x = 4;
                                                m = cols + 4 * h;
                                                y = x + 4 * h;
                                                if (xm == "1")//要有姓名
                                                {
                                                    PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",''); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",'考生编号及姓名'); ");
                                                }
                                                else
                                                {
                                                    PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",''); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",'考生编号'); ");
                                                }
                                                for (f = h * 25; f < 25 * (h + 1); f++)
                                                {
                                                    n = 5;
                                                    count = n + f % 25;
                                                    // l maps the position on the sheet to the row in
                                                    // dtxs. For example, page 1, block 2, f 60 gives l
                                                    // 160, written at row 15 with label coordinate 10
                                                    // and score coordinate 12.
                                                    l = f + page * 100;
                                                    the = new Admissions5.Component.Comm().ExecuteScalar(@"select top 1 cj from (select * from zs_bs_cscj union select * from zs_bs_cscjtmp1) a 
                                                    where ksbh+kskmdm='" + SqlValue(dtxs.Rows[l]["ksbh"].ToString()) + "'+'" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "'").ToString();
                                                    if (xm == "1")
                                                    {
                                                        PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",''); ");
                                                        PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",'" + JsValue(dtxs.Rows[l]["ksbh"].ToString() + " " + dtxs.Rows[l]["xm"].ToString()) + "'); ");
                                                        PrintScript.Append("cWeb.SetCellString(" + y + "," + count + "," + pages + ",'" + JsValue(the) + "'); ");
                                                    }
                                                    else
                                                    {
                                                        PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",''); ");
                                                        PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",'" + JsValue(dtxs.Rows[l]["ksbh"].ToString()) + "'); ");
                                                        PrintScript.Append("cWeb.SetCellString(" + y + "," + count + "," + pages + ",'" + JsValue(the) + "'); ");
                                                    }

                                                }


                                            }
                                            // The sheet number shown to the reader is 1-based, and
                                            // cols now carries the total from k. For 250
                                            // candidates the full sheets read "第 1 页,共 3 页" and "第
                                            // 2 页,共 3 页".
                                            pages1 = pages + 1;
                                            cols = k;
                                            PrintScript.Append("cWeb.SetCellString(2,31," + pages + ",''); ");
                                            PrintScript.Append("cWeb.SetCellString(2,31," + pages + ",'第 " + pages1 + " 页,共 " + cols + " 页'); ");
                                            PrintScript.Append("cWeb.SetCellString(14,31," + pages + ",''); ");
                                            // A full sheet always shows 100 on this page, next to
                                            // the school's total row count.
                                            PrintScript.Append("cWeb.SetCellString(14,31," + pages + ",'本页 100 人,共 " + dtxs.Rows.Count + " 人'); ");


                                        }
                                        // The leftover rows go on the last sheet, index yushu,
                                        // which the insert and copy steps above created.
                                        if (pages2 != 0)
                                        {
                                            // For example, 230 candidates put their last 30 rows
                                            // on sheet 2, starting at dtxs row 200.
                                            pages = yushu;

                                            PrintScript.Append("cWeb.SetCellString(4,3," + pages + ",''); ");
                                            PrintScript.Append("cWeb.SetCellString(2,2," + pages + ",''); ");
                                            PrintScript.Append("cWeb.SetCellString(3,31," + pages + ",''); ");
                                            PrintScript.Append("cWeb.SetCellString(3,33," + pages + ",''); ");
                                            PrintScript.Append("cWeb.SetCellString(4,3," + pages + ",'" + JsValue(dtdw.Rows[0]["dwmc"].ToString()) + "'); ");
                                            PrintScript.Append("cWeb.SetCellString(2,2," + pages + ",'" + JsValue(dtkskm.Rows[d]["kskmdm"].ToString() + dtkskm.Rows[d]["kskmmc"].ToString()) + "'); ");
                                            PrintScript.Append("cWeb.SetCellString(3,31," + pages + ",'" + JsValue(dtdw.Rows[0]["tbr"].ToString()) + "'); ");
                                            PrintScript.Append("cWeb.SetCellString(3,33," + pages + ",'" + DateTime.Now + "'); ");

                                            PrintScript.Append("cWeb.SetCellString(8,3," + pages + ",''); ");
                                            PrintScript.Append("cWeb.SetCellString(8,3," + pages + ",'" + JsValue(dtyx1.Rows[n1]["yxsh"].ToString() + dtyx1.Rows[n1]["yxmc"].ToString()) + "'); ");

                                            // The same 25-row split as on a single sheet, applied
                                            // to the yushu1 leftover rows.
                                            lieshu = yushu1 / 25;
                                            lingtou = yushu1 % 25;

                                            // Under 25 leftover rows form one partial block at the
                                            // first coordinates.
                                            if (lieshu == 0)//不够25人
                                            {
                                                cols = 2;
                                                x = 4;
                                                m = cols;
                                                y = x;
                                                if (xm == "1")//要有姓名
                                                {
                                                    PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",''); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",'考生编号及姓名'); ");
                                                }
                                                else
                                                {
                                                    PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",''); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",'考生编号'); ");
                                                }
                                                for (h = 0; h < lingtou; h++)
                                                {
                                                    n = 5;
                                                    count = n + h;
                                                    // The sheet offset pages*100 turns the on-sheet row
                                                    // into the dtxs row. For example, 112 candidates put
                                                    // rows 100..111 on sheet 1, rows 5..16.
                                                    l = h + pages * 100;
                                                    the = new Admissions5.Component.Comm().ExecuteScalar(@"select top 1 cj from (select * from zs_bs_cscj union select * from zs_bs_cscjtmp1) a 
                                                    where ksbh+kskmdm='" + SqlValue(dtxs.Rows[l]["ksbh"].ToString()) + "'+'" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "'").ToString();
                                                    if (xm == "1")
                                                    {
                                                        PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",''); ");
                                                        PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",'" + JsValue(dtxs.Rows[l]["ksbh"].ToString() + " " + dtxs.Rows[l]["xm"].ToString()) + "'); ");
                                                        PrintScript.Append("cWeb.SetCellString(" + y + "," + count + "," + pages + ",'" + JsValue(the) + "'); ");
                                                    }
                                                    else
                                                    {
                                                        PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",''); ");
                                                        PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",'" + JsValue(dtxs.Rows[l]["ksbh"].ToString()) + "'); ");
                                                        PrintScript.Append("cWeb.SetCellString(" + y + "," + count + "," + pages + ",'" + JsValue(the) + "'); ");
                                                    }

                                                }

                                            }
                                            else//如果有整数页
                                            {
                                                // Full blocks on the last sheet. Each f range starts
                                                // at pages*100, so f % 25 still yields rows 5..29,
                                                // because the offset is a multiple of 25.
                                                for (h = 0; h < lieshu; h++)//循环多少页
                                                {
                                                    cols = 2;
                                                    x = 4;
                                                    m = cols + 4 * h;
                                                    y = x + 4 * h;
                                                    if (xm == "1")//要有姓名
                                                    {
                                                        PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",''); ");
                                                        PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",'考生编号及姓名'); ");
                                                    }
                                                    else
                                                    {
                                                        PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",''); ");
                                                        PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",'考生编号'); ");
                                                    }
                                                    for (f = h * 25 + pages * 100; f < (h + 1) * 25 + pages * 100; f++)//循环一个sheet的人
                                                    {
                                                        n = 5;
                                                        count = n + f % 25;
                                                        the = new Admissions5.Component.Comm().ExecuteScalar(@"select top 1 cj from (select * from zs_bs_cscj union select * from zs_bs_cscjtmp1) a 
                                                        where ksbh+kskmdm='" + SqlValue(dtxs.Rows[f]["ksbh"].ToString()) + "'+'" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "'").ToString();
                                                        if (xm == "1")
                                                        {
                                                            PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",''); ");
                                                            PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",'" + JsValue(dtxs.Rows[f]["ksbh"].ToString() + " " + dtxs.Rows[f]["xm"].ToString()) + "'); ");
                                                            PrintScript.Append("cWeb.SetCellString(" + y + "," + count + "," + pages + ",'" + JsValue(the) + "'); ");
                                                        }
                                                        else
                                                        {
                                                            PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",''); ");
                                                            PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",'" + JsValue(dtxs.Rows[f]["ksbh"].ToString()) + "'); ");
                                                            PrintScript.Append("cWeb.SetCellString(" + y + "," + count + "," + pages + ",'" + JsValue(the) + "'); ");
                                                        }

                                                    }

                                                }
                                                // The leftover block again uses h as the loop left
                                                // it. For example, 230 candidates give lieshu 1 and
                                                // lingtou 5, so rows 225..229 go to label coordinate
                                                // 6 and score coordinate 8, rows 5..9.
                                                if (lingtou != 0)//剩下的零头
                                                {
                                                    cols = 2;
                                                    x = 4;
                                                    m = cols + 4 * h;
                                                    y = x + 4 * h;
                                                    if (xm == "1")//要有姓名
                                                    {
                                                        PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",''); ");
                                                        PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",'考生编号及姓名'); ");
                                                    }
                                                    else
                                                    {
                                                        PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",''); ");
                                                        PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",'考生编号'); ");
                                                    }
                                                    // Runs to the end of dtxs, picking up only the rows
                                                    // past the last full block.
                                                    for (f = h * 25 + pages * 100; f < dtxs.Rows.Count; f++)
                                                    {
                                                        n = 5;
                                                        count = n + f % 25;
                                                        the = new Admissions5.Component.Comm().ExecuteScalar(@"select top 1 cj from (select * from zs_bs_cscj union select * from zs_bs_cscjtmp1) a 
                                                        where ksbh+kskmdm='" + SqlValue(dtxs.Rows[f]["ksbh"].ToString()) + "'+'" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "'").ToString();
                                                        if (xm == "1")
                                                        {
                                                            PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",''); ");
                                                            PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",'" + JsValue(dtxs.Rows[f]["ksbh"].ToString() + " " + dtxs.Rows[f]["xm"].ToString()) + "'); ");
                                                            PrintScript.Append("cWeb.SetCellString(" + y + "," + count + "," + pages + ",'" + JsValue(the) + "'); ");
                                                        }
                                                        else
                                                        {
                                                            PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",''); ");
                                                            PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",'" + JsValue(dtxs.Rows[f]["ksbh"].ToString()) + "'); ");
                                                            PrintScript.Append("cWeb.SetCellString(" + y + "," + count + "," + pages + ",'" + JsValue(the) + "'); ");
                                                        }
                                                    }
                                                }
                                            }
                                            // The last sheet's number equals the total k. For
                                            // example, 250 candidates read "第 3 页,共 3 页".
                                            pages1 = pages + 1;
                                            cols = k;
                                            PrintScript.Append("cWeb.SetCellString(2,31," + pages + ",''); ");
                                            PrintScript.Append("cWeb.SetCellString(2,31," + pages + ",'第 " + pages1 + " 页,共 " + cols + " 页'); ");
                                            PrintScript.Append("cWeb.SetCellString(14,31," + pages + ",''); ");
                                            // The last sheet reports only its own yushu1 rows,
                                            // next to the full count.
                                            PrintScript.Append("cWeb.SetCellString(14,31," + pages + ",'本页 " + yushu1 + " 人,共 " + dtxs.Rows.Count + " 人'); ");
                                        }


                                        // Emitted only for multi-sheet documents; single-sheet
                                        // documents go straight to the preview.
                                        PrintScript.Append("cWeb.PrintSetSheetOpt(3);");
                                        PrintScript.Append("cWeb.PrintPreview(0,0);");

                                    }

                                }
                            }

                        }
                    }
                }
                else
                {
                    // The single-run branch handles yxsh "-1" or a specific code. It produces one
                    // document per subject covering either all candidates or only that school's.
                    for (d = 0; d < dtkskm.Rows.Count; d++)
                    {
                        // Restore the base so the previous subject's clauses are dropped. Any
                        // school clause from the start of the method is kept.
                        sqlstrxs = sqlstrxstmp;
                        // The same -1/-2 exclusion as the per-school branch; turning on both flags
                        // again leaves no rows.
                        if (bdyqkwj == "1")//排除缺考违纪
                        {
                            sqlstrxs = sqlstrxs + @" and ksbh not in
                                            (select distinct ksbh from zs_bs_cscj where cj in('-1','-2') and kskmdm='" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "')";
                        }
                        if (dyqkwj == "1")//只含缺考违纪
                        {
                            sqlstrxs = sqlstrxs + @" and ksbh  in
                                            (select distinct ksbh from zs_bs_cscj where cj in('-1','-2') and kskmdm='" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "') ";
                        }
                        // The same three-column subject match as the per-school branch.
                        sqlstrxs = sqlstrxs + " and (wgym='" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "' or ywk1m='" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "' or ywk2m='" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "')";
                        // No school clause follows in this branch, so the order by can be appended
                        // directly after the subject clause.
                        sqlstrxs = sqlstrxs + " order by ksbh";
                        // With yxsh "-1", this list mixes every school's candidates, sorted by
                        // ksbh alone.
                        DataTable dtxs = new Admissions5.Component.Comm().GetList(sqlstrxs).Tables[0];
                        rscount = dtxs.Rows.Count;

                        // A subject with no matching candidates emits no OpenFile and no preview.
                        if (dtxs.Rows.Count > 0)
                        {
                            // The same 100-row sheet split as above. For example, 99 candidates
                            // stay on one sheet, and 100 move to the multi-sheet path.
                            yushu = rscount / 100;
                            yushu1 = rscount % 100;

                            if (yushu == 0)
                            {

                                // One template open per subject in this branch.
                                PrintScript.Append("cWeb.OpenFile('../celltemplate/cscjdfc_bs.cll','');");

                                #region  首页

                                PrintScript.Append("cWeb.SetCellString(4,3,0,''); ");
                                PrintScript.Append("cWeb.SetCellString(2,2,0,''); ");
                                PrintScript.Append("cWeb.SetCellString(3,31,0,''); ");
                                PrintScript.Append("cWeb.SetCellString(3,33,0,''); ");
                                PrintScript.Append("cWeb.SetCellString(4,3,0,'" + JsValue(dtdw.Rows[0]["dwmc"].ToString()) + "'); ");
                                PrintScript.Append("cWeb.SetCellString(2,2,0,'" + JsValue(dtkskm.Rows[d]["kskmdm"].ToString() + dtkskm.Rows[d]["kskmmc"].ToString()) + "'); ");
                                PrintScript.Append("cWeb.SetCellString(3,31,0,'" + JsValue(dtdw.Rows[0]["tbr"].ToString()) + "'); ");
                                PrintScript.Append("cWeb.SetCellString(3,33,0,'" + DateTime.Now + "'); ");
                                // The school cell comes from the single dtyx lookup made before
                                // the loop, so every subject shows the same school when a row was
                                // found.
                                if (dtyx.Rows.Count > 0)
                                {
                                    PrintScript.Append("cWeb.SetCellString(8,3,0,''); ");
                                    PrintScript.Append("cWeb.SetCellString(8,3,0,'" + JsValue(dtyx.Rows[0]["yxsh"].ToString() + dtyx.Rows[0]["yxmc"].ToString()) + "'); ");
                                }
                                // Blocks of 25 across the single sheet. For example, 73 rows give
                                // two full blocks and 23 leftover rows.
                                lieshu = yushu1 / 25;
                                lingtou = yushu1 % 25;

                                // Under 25 rows use the first block only.
                                if (lieshu == 0)
                                {
                                    cols = 2;
                                    x = 4;
                                    m = 2;
                                    y = 4;
                                    if (xm == "1")//要有姓名
                                    {
                                        PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                        PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号及姓名'); ");
                                    }
                                    else
                                    {
                                        PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                        PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号'); ");
                                    }
                                    // The row index doubles as the on-sheet offset, giving rows 5
                                    // up to 5+lingtou-1.
                                    for (h = 0; h < lingtou; h++)
                                    {
                                        n = 5;
                                        count = n + h;
                                        the = new Admissions5.Component.Comm().ExecuteScalar(@"select top 1 cj from (select * from zs_bs_cscj union select * from zs_bs_cscjtmp1) a 
                                                where ksbh+kskmdm='" + SqlValue(dtxs.Rows[h]["ksbh"].ToString()) + "'+'" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "'").ToString();
                                        if (xm == "1")
                                        {
                                            PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,'" + JsValue(dtxs.Rows[h]["ksbh"].ToString() + " " + dtxs.Rows[h]["xm"].ToString()) + "'); ");
                                            PrintScript.Append("cWeb.SetCellString(" + y + "," + count + ",0,'" + JsValue(the) + "'); ");
                                        }
                                        else
                                        {
                                            PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,'" + JsValue(dtxs.Rows[h]["ksbh"].ToString()) + "'); ");
                                            PrintScript.Append("cWeb.SetCellString(" + y + "," + count + ",0,'" + JsValue(the) + "'); ");
                                        }
                                    }
                                }
                                else//如果有整数页
                                {
                                    // Full blocks at label coordinates 2+4h and score coordinates
                                    // 4+4h.
                                    for (h = 0; h < lieshu; h++)//循环多少页
                                    {
                                        cols = 2;
                                        x = 4;
                                        m = cols + 4 * h;
                                        y = x + 4 * h;
                                        if (xm == "1")//要有姓名
                                        {
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号及姓名'); ");
                                        }
                                        else
                                        {
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号'); ");
                                        }
                                        for (f = h * 25; f < (h + 1) * 25; f++)//循环一个sheet的人
                                        {
                                            n = 5;
                                            // For example, f 52 in block 2 writes row 7 at label
                                            // coordinate 10 and score coordinate 12.
                                            count = n + f % 25;
                                            the = new Admissions5.Component.Comm().ExecuteScalar(@"select top 1 cj from (select * from zs_bs_cscj union select * from zs_bs_cscjtmp1) a 
                                                where ksbh+kskmdm='" + SqlValue(dtxs.Rows[f]["ksbh"].ToString()) + "'+'" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "'").ToString();
                                            if (xm == "1")
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,'" + JsValue(dtxs.Rows[f]["ksbh"].ToString() + " " + dtxs.Rows[f]["xm"].ToString()) + "'); ");
                                                PrintScript.Append("cWeb.SetCellString(" + y + "," + count + ",0,'" + JsValue(the) + "'); ");
                                            }
                                            else
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,'" + JsValue(dtxs.Rows[f]["ksbh"].ToString()) + "'); ");
                                                PrintScript.Append("cWeb.SetCellString(" + y + "," + count + ",0,'" + JsValue(the) + "'); ");
                                            }

                                        }

                                    }
                                    // h equals lieshu here, so the leftover block sits right after
                                    // the last full block.
                                    if (lingtou != 0)//剩下的零头
                                    {
                                        cols = 2;
                                        x = 4;
                                        m = cols + 4 * h;
                                        y = x + 4 * h;
                                        if (xm == "1")//要有姓名
                                        {
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号及姓名'); ");
                                        }
                                        else
                                        {
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,''); ");
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4,0,'考生编号'); ");
                                        }
                                        // Reads up to the last dtxs row, which covers exactly the
                                        // lingtou leftover rows.
                                        for (f = h * 25; f < dtxs.Rows.Count; f++)
                                        {
                                            n = 5;
                                            count = n + f % 25;
                                            the = new Admissions5.Component.Comm().ExecuteScalar(@"select top 1 cj from (select * from zs_bs_cscj union select * from zs_bs_cscjtmp1) a 
                                                where ksbh+kskmdm='" + SqlValue(dtxs.Rows[f]["ksbh"].ToString()) + "'+'" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "'").ToString();
                                            if (xm == "1")
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,'" + JsValue(dtxs.Rows[f]["ksbh"].ToString() + " " + dtxs.Rows[f]["xm"].ToString()) + "'); ");
                                                PrintScript.Append("cWeb.SetCellString(" + y + "," + count + ",0,'" + JsValue(the) + "'); ");
                                            }
                                            else
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + count + ",0,'" + JsValue(dtxs.Rows[f]["ksbh"].ToString()) + "'); ");
                                                PrintScript.Append("cWeb.SetCellString(" + y + "," + count + ",0,'" + JsValue(the) + "'); ");
                                            }
                                        }
                                    }
                                }
                                #endregion
                                // A single sheet always shows page 1 of 1.
                                PrintScript.Append("cWeb.SetCellString(2,31,0,''); ");
                                PrintScript.Append("cWeb.SetCellString(2,31,0,'第 1 页,共 1 页'); ");

                                PrintScript.Append("cWeb.SetCellString(14,31,0,''); ");
                                // Both counts equal the subject's full candidate count when it is
                                // under 100.
                                PrintScript.Append("cWeb.SetCellString(14,31,0,'本页 " + yushu1 + " 人,共 " + yushu1 + " 人'); ");

                                PrintScript.Append("cWeb.PrintPreview(0,0);");
                            }

                            else//供N页
                            {
                                // The multi-sheet path for this subject, starting from the
                                // template's sheet 0.
                                PrintScript.Append("cWeb.OpenFile('../celltemplate/cscjdfc_bs.cll','');");
                                // For example, 150 gives k 1 and pages2 50, leading to one
                                // inserted sheet and CopySheet(1,0).
                                k = dtxs.Rows.Count / 100;
                                pages2 = dtxs.Rows.Count % 100;

                                // A leftover needs k sheets after sheet 0.
                                if (pages2 > 0)
                                {
                                    if (k > 0)//大于一个sheet
                                        PrintScript.Append("cWeb.InsertSheet(1," + k + ");");

                                    for (j = 1; j < k + 1; j++)//循环出要加多少个sheet
                                        PrintScript.Append("cWeb.CopySheet(" + j + ",0);");

                                }
                                else
                                {
                                    // No leftover needs k-1 sheets after sheet 0. For example, 200
                                    // emits InsertSheet(1,1) and CopySheet(1,0).
                                    if (k > 0)//大于一个sheet
                                    {
                                        k = k - 1;
                                        PrintScript.Append("cWeb.InsertSheet(1," + k + ");");
                                    }
                                    for (j = 1; j < k + 1; j++)//循环出要加多少个sheet
                                    {
                                        PrintScript.Append("cWeb.CopySheet(" + j + ",0);");
                                    }
                                }
                                // k becomes the total sheet count shown in every footer of this
                                // subject.
                                k = k + 1;//因为起始页不变
                                // Full sheets 0..yushu-1 each take 100 consecutive dtxs rows.
                                for (page = 0; page < yushu; page++)//读N页sheet
                                {
                                    pages = page;
                                    PrintScript.Append("cWeb.SetCellString(4,3," + pages + ",''); ");
                                    PrintScript.Append("cWeb.SetCellString(2,2," + pages + ",''); ");
                                    PrintScript.Append("cWeb.SetCellString(3,31," + pages + ",''); ");
                                    PrintScript.Append("cWeb.SetCellString(3,33," + pages + ",''); ");
                                    PrintScript.Append("cWeb.SetCellString(4,3," + pages + ",'" + JsValue(dtdw.Rows[0]["dwmc"].ToString()) + "'); ");
                                    PrintScript.Append("cWeb.SetCellString(2,2," + pages + ",'" + JsValue(dtkskm.Rows[d]["kskmdm"].ToString() + dtkskm.Rows[d]["kskmmc"].ToString()) + "'); ");
                                    PrintScript.Append("cWeb.SetCellString(3,31," + pages + ",'" + JsValue(dtdw.Rows[0]["tbr"].ToString()) + "'); ");
                                    PrintScript.Append("cWeb.SetCellString(3,33," + pages + ",'" + DateTime.Now + "'); ");
                                    // The guarded school cell is repeated on each full sheet.
                                    if (dtyx.Rows.Count > 0)
                                    {
                                        PrintScript.Append("cWeb.SetCellString(8,3," + pages + ",''); ");
                                        PrintScript.Append("cWeb.SetCellString(8,3," + pages + ",'" + JsValue(dtyx.Rows[0]["yxsh"].ToString() + dtyx.Rows[0]["yxmc"].ToString()) + "'); ");
                                    }

                                    // Four full blocks per full sheet. Rows exist because page is
                                    // below yushu.
                                    for (h = 0; h < 4; h++)
                                    {
                                        cols = 2;
                                        x = 4;
                                        m = cols + 4 * h;
                                        y = x + 4 * h;
                                        if (xm == "1")//要有姓名
                                        {
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",''); ");
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",'考生编号及姓名'); ");
                                        }
                                        else
                                        {
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",''); ");
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",'考生编号'); ");
                                        }
                                        for (f = h * 25; f < 25 * (h + 1); f++)
                                        {
                                            n = 5;
                                            count = n + f % 25;
                                            // For example, page 2, f 99 gives l 299, written at
                                            // row 29 with label coordinate 14 and score coordinate
                                            // 16.
                                            l = f + page * 100;
                                            the = new Admissions5.Component.Comm().ExecuteScalar(@"select top 1 cj from (select * from zs_bs_cscj union select * from zs_bs_cscjtmp1) a 
                                                where ksbh+kskmdm='" + SqlValue(dtxs.Rows[l]["ksbh"].ToString()) + "'+'" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "'").ToString();
                                            if (xm == "1")
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",'" + JsValue(dtxs.Rows[l]["ksbh"].ToString() + " " + dtxs.Rows[l]["xm"].ToString()) + "'); ");
                                                PrintScript.Append("cWeb.SetCellString(" + y + "," + count + "," + pages + ",'" + JsValue(the) + "'); ");
                                            }
                                            else
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",'" + JsValue(dtxs.Rows[l]["ksbh"].ToString()) + "'); ");
                                                PrintScript.Append("cWeb.SetCellString(" + y + "," + count + "," + pages + ",'" + JsValue(the) + "'); ");
                                            }

                                        }


                                    }
                                    // A 1-based sheet number out of k. For example, 200 candidates
                                    // show "第 1 页,共 2 页" and "第 2 页,共 2 页".
                                    pages1 = pages + 1;
                                    cols = k;
                                    PrintScript.Append("cWeb.SetCellString(2,31," + pages + ",''); ");
                                    PrintScript.Append("cWeb.SetCellString(2,31," + pages + ",'第 " + pages1 + " 页,共 " + cols + " 页'); ");
                                    PrintScript.Append("cWeb.SetCellString(14,31," + pages + ",''); ");
                                    PrintScript.Append("cWeb.SetCellString(14,31," + pages + ",'本页 100 人,共 " + dtxs.Rows.Count + "人'); ");


                                }
                                // Only a count that is not a multiple of 100 gets this last
                                // partial sheet at index yushu.
                                if (pages2 != 0)
                                {
                                    // For example, 150 candidates put rows 100..149 on sheet 1.
                                    pages = yushu;

                                    PrintScript.Append("cWeb.SetCellString(4,3," + pages + ",''); ");
                                    PrintScript.Append("cWeb.SetCellString(2,2," + pages + ",''); ");
                                    PrintScript.Append("cWeb.SetCellString(3,31," + pages + ",''); ");
                                    PrintScript.Append("cWeb.SetCellString(3,33," + pages + ",''); ");
                                    PrintScript.Append("cWeb.SetCellString(4,3," + pages + ",'" + JsValue(dtdw.Rows[0]["dwmc"].ToString()) + "'); ");
                                    PrintScript.Append("cWeb.SetCellString(2,2," + pages + ",'" + JsValue(dtkskm.Rows[d]["kskmdm"].ToString() + dtkskm.Rows[d]["kskmmc"].ToString()) + "'); ");
                                    PrintScript.Append("cWeb.SetCellString(3,31," + pages + ",'" + JsValue(dtdw.Rows[0]["tbr"].ToString()) + "'); ");
                                    PrintScript.Append("cWeb.SetCellString(3,33," + pages + ",'" + DateTime.Now + "'); ");
                                    if (dtyx.Rows.Count > 0)
                                    {
                                        PrintScript.Append("cWeb.SetCellString(8,3," + pages + ",''); ");
                                        PrintScript.Append("cWeb.SetCellString(8,3," + pages + ",'" + JsValue(dtyx.Rows[0]["yxsh"].ToString() + dtyx.Rows[0]["yxmc"].ToString()) + "'); ");
                                    }
                                    // Split the leftover into 25-row blocks. For example, 50
                                    // leftover rows give two full blocks and no leftover block.
                                    lieshu = yushu1 / 25;
                                    lingtou = yushu1 % 25;

                                    // Under 25 leftover rows use the first block coordinates.
                                    if (lieshu == 0)//不够25人
                                    {
                                        cols = 2;
                                        x = 4;
                                        m = cols;
                                        y = x;
                                        if (xm == "1")//要有姓名
                                        {
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",''); ");
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",'考生编号及姓名'); ");
                                        }
                                        else
                                        {
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",''); ");
                                            PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",'考生编号'); ");
                                        }
                                        for (h = 0; h < lingtou; h++)
                                        {
                                            n = 5;
                                            count = n + h;
                                            // The sheet offset converts the on-sheet row into a
                                            // dtxs row.
                                            l = h + pages * 100;
                                            the = new Admissions5.Component.Comm().ExecuteScalar(@"select top 1 cj from (select * from zs_bs_cscj union select * from zs_bs_cscjtmp1) a 
                                                where ksbh+kskmdm='" + SqlValue(dtxs.Rows[l]["ksbh"].ToString()) + "'+'" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "'").ToString();
                                            if (xm == "1")
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",'" + JsValue(dtxs.Rows[l]["ksbh"].ToString() + " " + dtxs.Rows[l]["xm"].ToString()) + "'); ");
                                                PrintScript.Append("cWeb.SetCellString(" + y + "," + count + "," + pages + ",'" + JsValue(the) + "'); ");
                                            }
                                            else
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",'" + JsValue(dtxs.Rows[l]["ksbh"].ToString()) + "'); ");
                                                PrintScript.Append("cWeb.SetCellString(" + y + "," + count + "," + pages + ",'" + JsValue(the) + "'); ");
                                            }

                                        }

                                    }
                                    else//如果有整数页
                                    {
                                        // Full blocks on the last sheet, with f offset by
                                        // pages*100.
                                        for (h = 0; h < lieshu; h++)//循环多少页
                                        {
                                            cols = 2;
                                            x = 4;
                                            m = cols + 4 * h;
                                            y = x + 4 * h;
                                            if (xm == "1")//要有姓名
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",'考生编号及姓名'); ");
                                            }
                                            else
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",'考生编号'); ");
                                            }
                                            // The offset keeps f % 25 aligned to rows 5..29.
                                            for (f = h * 25 + pages * 100; f < (h + 1) * 25 + pages * 100; f++)//循环一个sheet的人
                                            {
                                                n = 5;
                                                count = n + f % 25;
                                                the = new Admissions5.Component.Comm().ExecuteScalar(@"select top 1 cj from (select * from zs_bs_cscj union select * from zs_bs_cscjtmp1) a 
                                                where ksbh+kskmdm='" + SqlValue(dtxs.Rows[f]["ksbh"].ToString()) + "'+'" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "'").ToString();
                                                if (xm == "1")
                                                {
                                                    PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",''); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",'" + JsValue(dtxs.Rows[f]["ksbh"].ToString() + " " + dtxs.Rows[f]["xm"].ToString()) + "'); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + y + "," + count + "," + pages + ",'" + JsValue(the) + "'); ");
                                                }
                                                else
                                                {
                                                    PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",''); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",'" + JsValue(dtxs.Rows[f]["ksbh"].ToString()) + "'); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + y + "," + count + "," + pages + ",'" + JsValue(the) + "'); ");
                                                }

                                            }

                                        }
                                        // The leftover block is placed at the h value left by the
                                        // loop, so it follows the last full block.
                                        if (lingtou != 0)//剩下的零头
                                        {
                                            cols = 2;
                                            x = 4;
                                            m = cols + 4 * h;
                                            y = x + 4 * h;
                                            if (xm == "1")//要有姓名
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",'考生编号及姓名'); ");
                                            }
                                            else
                                            {
                                                PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",''); ");
                                                PrintScript.Append("cWeb.SetCellString(" + m + ",4," + pages + ",'考生编号'); ");
                                            }
                                            // Reads to the end of dtxs.
                                            for (f = h * 25 + pages * 100; f < dtxs.Rows.Count; f++)
                                            {
                                                n = 5;
                                                count = n + f % 25;
                                                the = new Admissions5.Component.Comm().ExecuteScalar(@"select top 1 cj from (select * from zs_bs_cscj union select * from zs_bs_cscjtmp1) a 
                                                where ksbh+kskmdm='" + SqlValue(dtxs.Rows[f]["ksbh"].ToString()) + "'+'" + SqlValue(dtkskm.Rows[d]["kskmdm"].ToString()) + "'").ToString();
                                                if (xm == "1")
                                                {
                                                    PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",''); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",'" + JsValue(dtxs.Rows[f]["ksbh"].ToString() + " " + dtxs.Rows[f]["xm"].ToString()) + "'); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + y + "," + count + "," + pages + ",'" + JsValue(the) + "'); ");
                                                }
                                                else
                                                {
                                                    PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",''); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + m + "," + count + "," + pages + ",'" + JsValue(dtxs.Rows[f]["ksbh"].ToString()) + "'); ");
                                                    PrintScript.Append("cWeb.SetCellString(" + y + "," + count + "," + pages + ",'" + JsValue(the) + "'); ");
                                                }
                                            }
                                        }
                                    }
                                    // The last sheet's number equals the total k.
                                    pages1 = pages + 1;
                                    cols = k;
                                    PrintScript.Append("cWeb.SetCellString(2,31," + pages + ",''); ");
                                    PrintScript.Append("cWeb.SetCellString(2,31," + pages + ",'第 " + pages1 + " 页,共 " + cols + " 页'); ");
                                    PrintScript.Append("cWeb.SetCellString(14,31," + pages + ",''); ");
                                    // The last sheet counts only its own yushu1 rows.
                                    PrintScript.Append("cWeb.SetCellString(14,31," + pages + ",'本页 " + yushu1 + " 人,共 " + dtxs.Rows.Count + " 人'); ");
                                }

                                // Multi-sheet documents get this option call before the preview;
                                // single sheets do not.
                                PrintScript.Append("cWeb.PrintSetSheetOpt(3);");
                                PrintScript.Append("cWeb.PrintPreview(0,0);");
                            }

                        }
                    }

                }
            }




            // Cleanup runs after the whole script is built. An exception earlier in the method
            // leaves every key in place.
            Session.Remove("kskm_bs");
            Session.Remove("xs_bs");
            Session.Remove("yxsm_bs");
            Session.Remove("xm_bs");
            // bdyqkwj_bs and dyqkwj_bs are not removed here. A reload without the removed keys
            // being set again throws at the first session read.
            Session.Remove("bmd_bs");
        }

        public string StringToAlert(string value)
        {
            string temp = value.Replace("\n", "");
            temp = temp.Replace("\r", "");
            temp = temp.Replace('"', ' ');
            temp = temp.Replace("'", "");
            return temp;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal. For example,
        /// a'b becomes a''b. A null value throws, but every caller here passes a ToString result.
        /// </summary>
        private string SqlValue(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// HttpUtility.JavaScriptStringEncode without its quote flag returns the text without
        /// surrounding quotes. The callers add the single quotes around it in the script, and
        /// quotes and backslashes inside the value are escaped.
        /// </summary>
        private string JsValue(string value)
        {
            return HttpUtility.JavaScriptStringEncode(value);
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load handler is attached before the
        /// Load event can fire.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// The finished script is held here and is protected, so the page markup class derived from
        /// this one can read it. Nothing in this class writes it to the response.
        /// </summary>
        protected System.Text.StringBuilder PrintScript = new System.Text.StringBuilder();
    }
}
