/*
 * Builds, on page load, one long block of client script that drives a control named cWeb to fill a
 * print template and preview it, with two records per sheet. Page_Load runs the SQL text held in
 * session key zkz_bs and a one-row title query. It passes both tables through EncodeForScript,
 * which uses ScriptString to escape string values for single-quoted script literals, and then
 * appends cWeb calls to the stmp builder. Records go in batches of 500, and each batch opens the
 * template, adds sheets, fills them and previews them; any leftover records get one smaller set of
 * sheets. OnInit wires Page_Load to the Load event through InitializeComponent.
 */
using System;
using System.Data;

namespace Web.Enrollment
{
    /// <summary>
    /// dyzkz_bs_print 的摘要说明。
    /// </summary>
    public class dyzkz_bs_print : System.Web.UI.Page
    {
        protected System.Data.DataSet dsXsInfo;
        /// <summary>
        /// Collects every generated script call in order; it is protected, so the page's markup,
        /// which derives from this class, can read it after Page_Load has run.
        /// </summary>
        protected System.Text.StringBuilder stmp = new System.Text.StringBuilder();

        /// <summary>
        /// Turns each result row into cell writes on a sheet index j. Even row indexes fill the
        /// upper block and odd ones the lower block of the same sheet, so sheet j holds rows 2j and
        /// 2j+1 of the current batch.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            //在此处放置用户代码以初始化页面
            int t, m, i, n, k;
            // Sheet index inside the current batch; it is reset at each batch start and at the
            // start of the leftover part.
            int j = 0;
            // Requires the zkz_bs session entry to be set; if it is missing, ToString on null
            // throws before any script is built.
            string sqlall = Session["zkz_bs"].ToString();
            // The first appended call logs the control in with fixed argument strings, so it
            // precedes every file, sheet and cell call in the script.
            stmp.Append("  cWeb.Login( '东软通用报表系统','','SERIAL_PLACEHOLDER','LICENSE_KEY_PLACEHOLDER');");
            DataTable dt = (new Admissions5.Component.Comm()).GetList(sqlall).Tables[0];
            // Builds a title string per row by concatenating zsnd with fixed text; only Rows[0] is
            // ever read, so zs_dwxx must return at least one row or the later indexing throws.
            DataTable dt1 = (new Admissions5.Component.Comm()).GetList("select zsnd+'年博士研究生入学考试时间通知单' as zsnd from zs_dwxx").Tables[0];
            // Escaping rewrites the string cells in place before any value is concatenated between
            // single quotes below; read-only and null cells stay unchanged.
            EncodeForScript(dt);
            EncodeForScript(dt1);
            if (dt.Rows.Count > 0)
            {
                // Splits the row count into full batches of 500 and a remainder; for example 1234
                // rows give n = 2 (rows 0 to 999) and k = 234 (rows 1000 to 1233).
                n = dt.Rows.Count / 500;
                k = dt.Rows.Count % 500;

                if (n > 0)
                {
                    // Walks every row that belongs to a full batch, so t runs from 0 to n*500 - 1
                    // and never reaches the remainder rows.
                    for (t = 0; t < n * 500; t++)
                    {
                        // Each batch starts at a multiple of 500 with a fresh template, whatever
                        // the previous batch left in the control.
                        if ((t % 500) == 0)
                        {
                            stmp.Append("cWeb.OpenFile('../celltemplate/zkz_bs.cll','');");//打开准考证
                            // A full batch needs 250 sheets (500 rows, two per sheet), so 249 more
                            // are requested beside the template's own sheet, and the copy loop
                            // clones sheet 0 into indexes 1 to 249.
                            m = 250 - 1;
                            stmp.Append("cWeb.InsertSheet(1," + m.ToString() + ");");
                            for (i = 1; i < 250; i++)
                                stmp.Append("cWeb.CopySheet(" + i.ToString() + ",0);");//Sheet复制
                            // Restarts sheet numbering so the batch's first row lands on sheet 0
                            // again.
                            j = 0;
                        }
                        // Even t goes to the upper block (second coordinate 2 to 9); because each
                        // batch begins on an even t, the first row of a sheet is always the upper
                        // one.
                        if ((t % 2) == 0)
                        {
                            // Blanks the sixteen upper-block cells of sheet j before they are
                            // written, so each of these cells gets two writes in a row.
                            stmp.Append("cWeb.SetCellString(2,2," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,3," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(6,3," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(8,3," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,4," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(6,4," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,5," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(2,7," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,7," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(5,7," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(2,8," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,8," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(5,8," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(2,9," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,9," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(5,9," + j.ToString() + ",''); ");

                            // Fills the upper block: the title from dt1, then the row's fields; xm
                            // alone also goes through StringToAlert.
                            stmp.Append("cWeb.SetCellString(2,2," + j.ToString() + ",'" + dt1.Rows[0]["zsnd"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,3," + j.ToString() + ",'" + dt.Rows[t]["ksbh"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(6,3," + j.ToString() + ",'" + StringToAlert(dt.Rows[t]["xm"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(8,3," + j.ToString() + ",'" + dt.Rows[t]["xb"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,4," + j.ToString() + ",'" + dt.Rows[t]["bkyxsmc"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(6,4," + j.ToString() + ",'" + dt.Rows[t]["bkbdxm"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,5," + j.ToString() + ",'" + dt.Rows[t]["bkzymc"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(2,7," + j.ToString() + ",'" + dt.Rows[t]["ksrq1"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,7," + j.ToString() + ",'" + dt.Rows[t]["kssj1"].ToString() + "'); ");
                            // Two columns are joined with no separator into one cell; the same
                            // pattern is used for ywk1m/ywk1mc and ywk2m/ywk2mc.
                            stmp.Append("cWeb.SetCellString(5,7," + j.ToString() + ",'" + dt.Rows[t]["wgym"].ToString() + dt.Rows[t]["wgymc"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(2,8," + j.ToString() + ",'" + dt.Rows[t]["ksrq2"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,8," + j.ToString() + ",'" + dt.Rows[t]["kssj2"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(5,8," + j.ToString() + ",'" + dt.Rows[t]["ywk1m"].ToString() + dt.Rows[t]["ywk1mc"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(2,9," + j.ToString() + ",'" + dt.Rows[t]["ksrq3"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,9," + j.ToString() + ",'" + dt.Rows[t]["kssj3"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(5,9," + j.ToString() + ",'" + dt.Rows[t]["ywk2m"].ToString() + dt.Rows[t]["ywk2mc"].ToString() + "'); ");



                        }
                        else
                        {
                            // Odd t fills the lower block of the same sheet j, using the
                            // upper-block cells with the second coordinate raised by 13 (2 to 15,
                            // 3 to 16, up to 9 to 22).
                            stmp.Append("cWeb.SetCellString(2,15," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,16," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(6,16," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(8,16," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,17," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(6,17," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,18," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(2,20," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,20," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(5,20," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(2,21," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,21," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(5,21," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(2,22," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,22," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(5,22," + j.ToString() + ",''); ");

                            stmp.Append("cWeb.SetCellString(2,15," + j.ToString() + ",'" + dt1.Rows[0]["zsnd"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,16," + j.ToString() + ",'" + dt.Rows[t]["ksbh"].ToString() + "'); ");
                            // xm was already escaped by EncodeForScript; StringToAlert then
                            // removes line breaks and single quotes and turns double quotes into
                            // spaces.
                            stmp.Append("cWeb.SetCellString(6,16," + j.ToString() + ",'" + StringToAlert(dt.Rows[t]["xm"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(8,16," + j.ToString() + ",'" + dt.Rows[t]["xb"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,17," + j.ToString() + ",'" + dt.Rows[t]["bkyxsmc"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(6,17," + j.ToString() + ",'" + dt.Rows[t]["bkbdxm"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,18," + j.ToString() + ",'" + dt.Rows[t]["bkzymc"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(2,20," + j.ToString() + ",'" + dt.Rows[t]["ksrq1"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,20," + j.ToString() + ",'" + dt.Rows[t]["kssj1"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(5,20," + j.ToString() + ",'" + dt.Rows[t]["wgym"].ToString() + dt.Rows[t]["wgymc"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(2,21," + j.ToString() + ",'" + dt.Rows[t]["ksrq2"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,21," + j.ToString() + ",'" + dt.Rows[t]["kssj2"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(5,21," + j.ToString() + ",'" + dt.Rows[t]["ywk1m"].ToString() + dt.Rows[t]["ywk1mc"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(2,22," + j.ToString() + ",'" + dt.Rows[t]["ksrq3"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,22," + j.ToString() + ",'" + dt.Rows[t]["kssj3"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(5,22," + j.ToString() + ",'" + dt.Rows[t]["ywk2m"].ToString() + dt.Rows[t]["ywk2mc"].ToString() + "'); ");
                        }
                        // Moves to the next sheet only after an odd t, so with t = 0 and 1 on
                        // sheet 0 and t = 2 and 3 on sheet 1, j ends a full batch at 249.
                        if (((t + 1) % 2) == 0)
                            j = j + 1;
                        // After the 500th row of a batch, appends the sheet option and preview
                        // calls for that batch before the next batch reopens the template.
                        if (((t + 1) % 500) == 0)
                        {
                            stmp.Append("cWeb.PrintSetSheetOpt(3);");//选择打印页
                            stmp.Append("cWeb.PrintPreview(0,0);");//打印预览
                        }
                    }
                }


                // Leftover rows after the full batches get their own template and only as many
                // sheets as they need.
                if (k > 0)
                {
                    stmp.Append("cWeb.OpenFile('../celltemplate/zkz_bs.cll','');");//打开准考证
                    // m is the number of extra sheets, ceil(k/2) - 1: k = 7 gives m = 3 (sheets 0
                    // to 3 hold 7 rows) and k = 6 gives m = 2; k = 1 gives m = 0, so no copies are
                    // made and only sheet 0 is used.
                    if ((k % 2) == 0)
                        m = (k / 2) - 1;
                    else
                        m = (k / 2);
                    stmp.Append("cWeb.InsertSheet(1," + m.ToString() + ");");
                    for (i = 1; i < (m + 1); i++)
                        stmp.Append("cWeb.CopySheet(" + i.ToString() + ",0);");//Sheet复制
                    j = 0;
                    // Starts at n*500, which is even, so the parity test below still puts the
                    // first leftover row in the upper block of sheet 0.
                    for (t = n * 500; t < dt.Rows.Count; t++)
                    {
                        // Same cell layout as the full-batch loop; the upper block is used for
                        // even t.
                        if ((t % 2) == 0)
                        {
                            stmp.Append("cWeb.SetCellString(2,2," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,3," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(6,3," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(8,3," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,4," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(6,4," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,5," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(2,7," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,7," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(5,7," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(2,8," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,8," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(5,8," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(2,9," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,9," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(5,9," + j.ToString() + ",''); ");

                            stmp.Append("cWeb.SetCellString(2,2," + j.ToString() + ",'" + dt1.Rows[0]["zsnd"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,3," + j.ToString() + ",'" + dt.Rows[t]["ksbh"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(6,3," + j.ToString() + ",'" + StringToAlert(dt.Rows[t]["xm"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(8,3," + j.ToString() + ",'" + dt.Rows[t]["xb"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,4," + j.ToString() + ",'" + dt.Rows[t]["bkyxsmc"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(6,4," + j.ToString() + ",'" + dt.Rows[t]["bkbdxm"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,5," + j.ToString() + ",'" + dt.Rows[t]["bkzymc"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(2,7," + j.ToString() + ",'" + dt.Rows[t]["ksrq1"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,7," + j.ToString() + ",'" + dt.Rows[t]["kssj1"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(5,7," + j.ToString() + ",'" + dt.Rows[t]["wgym"].ToString() + dt.Rows[t]["wgymc"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(2,8," + j.ToString() + ",'" + dt.Rows[t]["ksrq2"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,8," + j.ToString() + ",'" + dt.Rows[t]["kssj2"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(5,8," + j.ToString() + ",'" + dt.Rows[t]["ywk1m"].ToString() + dt.Rows[t]["ywk1mc"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(2,9," + j.ToString() + ",'" + dt.Rows[t]["ksrq3"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,9," + j.ToString() + ",'" + dt.Rows[t]["kssj3"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(5,9," + j.ToString() + ",'" + dt.Rows[t]["ywk2m"].ToString() + dt.Rows[t]["ywk2mc"].ToString() + "'); ");



                        }
                        else
                        {
                            // Lower block for odd t, with the same plus-13 offset as in the full
                            // batches.
                            stmp.Append("cWeb.SetCellString(2,15," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,16," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(6,16," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(8,16," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,17," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(6,17," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,18," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(2,20," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,20," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(5,20," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(2,21," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,21," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(5,21," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(2,22," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(3,22," + j.ToString() + ",''); ");
                            stmp.Append("cWeb.SetCellString(5,22," + j.ToString() + ",''); ");

                            stmp.Append("cWeb.SetCellString(2,15," + j.ToString() + ",'" + dt1.Rows[0]["zsnd"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,16," + j.ToString() + ",'" + dt.Rows[t]["ksbh"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(6,16," + j.ToString() + ",'" + StringToAlert(dt.Rows[t]["xm"].ToString()) + "'); ");
                            stmp.Append("cWeb.SetCellString(8,16," + j.ToString() + ",'" + dt.Rows[t]["xb"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,17," + j.ToString() + ",'" + dt.Rows[t]["bkyxsmc"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(6,17," + j.ToString() + ",'" + dt.Rows[t]["bkbdxm"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,18," + j.ToString() + ",'" + dt.Rows[t]["bkzymc"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(2,20," + j.ToString() + ",'" + dt.Rows[t]["ksrq1"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,20," + j.ToString() + ",'" + dt.Rows[t]["kssj1"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(5,20," + j.ToString() + ",'" + dt.Rows[t]["wgym"].ToString() + dt.Rows[t]["wgymc"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(2,21," + j.ToString() + ",'" + dt.Rows[t]["ksrq2"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,21," + j.ToString() + ",'" + dt.Rows[t]["kssj2"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(5,21," + j.ToString() + ",'" + dt.Rows[t]["ywk1m"].ToString() + dt.Rows[t]["ywk1mc"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(2,22," + j.ToString() + ",'" + dt.Rows[t]["ksrq3"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(3,22," + j.ToString() + ",'" + dt.Rows[t]["kssj3"].ToString() + "'); ");
                            stmp.Append("cWeb.SetCellString(5,22," + j.ToString() + ",'" + dt.Rows[t]["ywk2m"].ToString() + dt.Rows[t]["ywk2mc"].ToString() + "'); ");
                        }
                        // Same sheet advance as in the batch loop; for k = 7, j reaches 3 when t -
                        // n*500 = 6, matching m = 3.
                        if (((t + 1) % 2) == 0)
                            j = j + 1;
                    }
                }
            }
            // Appended regardless of the row count, so the script ends with these two calls even
            // when the query returns no rows.
            stmp.Append("cWeb.PrintSetSheetOpt(3);");//选择打印页
            stmp.Append("cWeb.PrintPreview(0,0);");//打印预览
            // Removes a different session key, sfdytxdz; zkz_bs itself stays in the session.
            Session.Remove("sfdytxdz");
        }


        /// <summary>
        /// Runs ScriptString over every non-null value in writable string columns and writes the
        /// result back into the row. Columns of other types and read-only columns keep their
        /// original values, which are then concatenated into the script as they are.
        /// </summary>
        private static void EncodeForScript(DataTable table)
        {
            // Every row and every column is visited, so the work grows with rows times columns.
            foreach (DataRow row in table.Rows)
                foreach (DataColumn col in table.Columns)
                    if (col.DataType == typeof(string) && !col.ReadOnly && !row.IsNull(col))
                        row[col] = ScriptString(row[col].ToString());
        }

        /// <summary>
        /// Escapes one string for use inside a JavaScript string literal, one character at a time,
        /// into a builder sized to the input length. Because each input character is handled once,
        /// backslashes added by an escape are never escaped again: for example a'b becomes a\'b,
        /// and a\b becomes a\\b.
        /// </summary>
        private static string ScriptString(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    // Backslash and both quote kinds are escaped so a value cannot end the literal
                    // early, whether it is single- or double-quoted.
                    case '\\': sb.Append("\\\\"); break;
                    case '\'': sb.Append("\\'"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    // Angle brackets and ampersand become hex escapes; the script then contains no
                    // literal < or > from data, so text such as </script> in a value cannot end a
                    // surrounding script element.
                    case '<': sb.Append("\\x3c"); break;
                    case '>': sb.Append("\\x3e"); break;
                    case '&': sb.Append("\\x26"); break;
                    default:
                        if (c < 0x20 || c == '\u2028' || c == '\u2029')
                            sb.AppendFormat("\\u{0:x4}", (int)c);
                        else
                            sb.Append(c);
                        break;
                }
            }
            // An empty input returns an empty string.
            return sb.ToString();
        }

        /// <summary>
        /// 去掉指定字符串值里面的换行符和单引号，双引号替换为空格
        /// </summary>
        /// <param name="value">字符串值</param>
        public string StringToAlert(string value)
        {
            // Removes newlines and carriage returns, turns double quotes into spaces and removes
            // single quotes, in that order; for example a"b'c becomes a bc. A null value throws on
            // the first Replace.
            string str_value = value.Replace("\n", "");
            str_value = str_value.Replace("\r", "");
            str_value = str_value.Replace('\"', ' ');
            str_value = str_value.Replace("'", "");
            return str_value;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load handler is attached before the
        /// base page runs its own initialization, and Page_Load runs when the page's Load event
        /// fires.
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
