/*
 * Builds, on each page load, a script of cWeb calls that fills a cell template with two records
 * per sheet and then opens a print preview. Page_Load reads a query text and an address flag from
 * session and runs that query and a zs_dwxx lookup through Comm().GetList. It appends each call to
 * ScriptBuffer in this order: login, open template, add and copy sheets, write cells, set print
 * option, preview. Records go in batches of 500, or 250 sheets, with a smaller final workbook
 * sized to the remainder. StringToAlert cleans some text fields before they go inside
 * single-quoted script literals, and OnInit hooks Page_Load onto Load.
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
using System.Xml.Linq;
using System.Text;
using Admissions5.Component;
using System.Data.SqlClient;
namespace Web.Enrollment
{
    /// <summary>
    /// Code-behind whose only output in this code is the script text left in ScriptBuffer; it
    /// writes nothing to the response itself.
    /// </summary>
    public class dyzkz_ss_print : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the whole generated script as one string. Every appended call ends in ';', and
        /// most cell writes add a trailing space, so the pieces can be joined with no separator. It
        /// is filled only by Page_Load and lives for one request.
        /// </summary>
        protected StringBuilder ScriptBuffer = new StringBuilder();
        protected DataSet dsXsInfo;
        /// <summary>
        /// Works in one pass: fetch the rows, write each full batch of 500 and preview it, write
        /// the remainder batch, then append the closing print calls and drop the address flag. Row
        /// order in dt decides which sheet and slot each record lands in.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // i indexes rows in the full batches, j serves both as the copy counter and as the row
            // index of the remainder loop, and k holds the number of extra sheets for the
            // remainder.
            int i, j, k;
            int cj = 0;
            // The session value is passed straight to GetList, the same method that runs the
            // literal select below. If the key is missing, ToString throws NullReferenceException
            // before any script is built.
            string zkz = Session["zkz"].ToString();
            // Convert.ToString turns a missing session value into an empty string, so an absent
            // flag just leaves the address block out. Only the exact string "1" turns it on.
            string sfdytxdz = Convert.ToString(Session["sfdytxdz"]);
            // The login call is appended first, so in the generated script it comes before every
            // OpenFile and cell write.
            ScriptBuffer.Append("  cWeb.Login( " + "'ExampleLicensee'" + ",''," + "'YOUR_SERIAL_1'" + "," + "'YOUR_SERIAL_2'" + ");");
            // Each row must have every column read below by name (bmh, ksbh, txdz, xm, xxgzdw,
            // zymc, zjhm, bmd, ksrq1–4, kssj1–4 and the four name columns). If one is missing, the
            // first read of it throws ArgumentException.
            DataTable dt = new Comm().GetList(zkz).Tables[0];
            // Only Rows[0] of this lookup is read, for dwmc and zsnd, so every record gets the
            // same two values. If there are record rows but zs_dwxx returns none, the first such
            // read throws IndexOutOfRangeException.
            DataTable dt_dwxx = new Comm().GetList("select dwmc,cjtzdbzxx,zsnd from zs_dwxx").Tables[0];
            // With no records neither batch loop runs, and the script holds only the login call
            // and the closing print option and preview calls.
            if (dt.Rows.Count > 0)
            {
                // Splits the rows into t full batches of 500 and a remainder of q. For 1234 rows,
                // t = 2 and q = 234, so rows 0–999 go through the loop below and rows 1000–1233
                // through the remainder block.
                int t = (dt.Rows.Count) / 500;
                int q = (dt.Rows.Count) % 500;
                if (t > 0)
                {


                    // i runs over the rows of all full batches as one continuous index. i % 500 ==
                    // 0 marks the start of a batch and (i + 1) % 500 == 0 its end.
                    for (i = 0; i < t * 500; i++)
                    {
                        #region
                        // At the first row of each batch a fresh copy of the template is opened,
                        // so each batch of 500 records gets its own workbook and its own preview.
                        if (i % 500 == 0)
                        {
                            ScriptBuffer.Append("cWeb.OpenFile(" + "'../celltemplate/zkz_ss.cll'" + ",'');");
                            // 249 inserted sheets plus the template's sheet 0 make 250 sheets,
                            // exactly enough for 500 records at two per sheet.
                            int InsertCount = 251 - 2;
                            ScriptBuffer.Append("cWeb.InsertSheet(" + 1 + "," + InsertCount + ");");
                            // Issues CopySheet(j, 0) for each inserted sheet from 1 to 249. The
                            // upper bound must stay in step with InsertCount, or some sheets
                            // written below get no copy call.
                            for (j = 1; j < 250; j++)
                            {
                                ScriptBuffer.Append("cWeb.CopySheet(" + j + "," + 0 + ");");
                            }

                            // cj is the sheet index passed as the third argument of every
                            // SetCellString. It must restart at 0 for each new workbook, because
                            // the previous batch left it at 250.
                            cj = 0;
                        }
                        #endregion
                        // Even rows fill the upper slot of sheet cj and odd rows the lower slot.
                        // The lower slot keeps the same second coordinate and adds 8 to the first
                        // (2→10, 3→11, 4→12, 6→14). Each batch starts at a multiple of 500, so row
                        // parity always matches the slot.
                        if (i % 2 == 0)
                        {
                            #region 单号考生
                            // The four address-block cells are written only when the flag is "1".
                            // Otherwise this code leaves them untouched on that sheet.
                            if (sfdytxdz == "1")
                            {

                                // Every cell on this page is first set to '' and then to its
                                // value. The value write must stay the second of each pair, or the
                                // cell ends empty.
                                ScriptBuffer.Append("cWeb.SetCellString(2,2," + cj + ",'');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(6,2," + cj + ",'');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(2,3," + cj + ",'');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(2,4," + cj + ",'');" + " ");
                                // In this slot bmh, ksbh, txdz and xm all pass through
                                // StringToAlert. That removes line breaks and quotes before the
                                // text goes between the single quotes of the literal.
                                ScriptBuffer.Append("cWeb.SetCellString(2,2," + cj + ",'" + StringToAlert(dt.Rows[i]["bmh"].ToString()) + "');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(6,2," + cj + ",'" + StringToAlert(dt.Rows[i]["ksbh"].ToString()) + "');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(2,3," + cj + ",'" + StringToAlert(dt.Rows[i]["txdz"].ToString()) + "');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(2,4," + cj + ",'" + StringToAlert(dt.Rows[i]["xm"].ToString()) + "');" + " ");

                            }
                            // These eight cells are written for every record whatever the flag
                            // says. They hold ksbh, zsnd, the name, xxgzdw, dwmc, zymc, zjhm and
                            // bmd, in that order of second coordinate.
                            ScriptBuffer.Append("cWeb.SetCellString(3,6," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(4,8," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,12," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,13," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,14," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,15," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,16," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,17," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,6," + cj + ",'" + dt.Rows[i]["ksbh"].ToString() + "');" + " ");
                            // zsnd and dwmc come from the single zs_dwxx row, so they repeat
                            // unchanged on every sheet of every batch.
                            ScriptBuffer.Append("cWeb.SetCellString(4,8," + cj + ",'" + dt_dwxx.Rows[0]["zsnd"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,12," + cj + ",'" + StringToAlert(dt.Rows[i]["xm"].ToString()) + "');" + " ");
                            // JavaScriptStringEncode on its own keeps an apostrophe by escaping it
                            // ("it's" becomes it\'s inside the literal). StringToAlert, used for
                            // the name, deletes it instead.
                            ScriptBuffer.Append("cWeb.SetCellString(3,13," + cj + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["xxgzdw"].ToString()) + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,14," + cj + ",'" + dt_dwxx.Rows[0]["dwmc"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,15," + cj + ",'" + dt.Rows[i]["zymc"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,16," + cj + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["zjhm"].ToString()) + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,17," + cj + ",'" + dt.Rows[i]["bmd"].ToString() + "');" + " ");


                            // The next twelve cells form four groups of three: a ksrqN date, a
                            // kssjN time and one name column (zzllmc, wgymc, ywk1mc, ywk2mc). They
                            // sit at second coordinates 22–29, are all cleared first and then
                            // filled in group order 1 to 4.
                            ScriptBuffer.Append("cWeb.SetCellString(2,22," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,23," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(4,22," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,24," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,25," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(4,24," + cj + ",'');" + " ");

                            ScriptBuffer.Append("cWeb.SetCellString(2,26," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,27," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(4,26," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,28," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,29," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(4,28," + cj + ",'');" + " ");

                            //添加日期字段信息
                            ScriptBuffer.Append("cWeb.SetCellString(2,22," + cj + ",'" + dt.Rows[i]["ksrq1"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,23," + cj + ",'" + dt.Rows[i]["kssj1"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(4,22," + cj + ",'" + dt.Rows[i]["zzllmc"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,24," + cj + ",'" + dt.Rows[i]["ksrq2"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,25," + cj + ",'" + dt.Rows[i]["kssj2"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(4,24," + cj + ",'" + dt.Rows[i]["wgymc"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,26," + cj + ",'" + dt.Rows[i]["ksrq3"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,27," + cj + ",'" + dt.Rows[i]["kssj3"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(4,26," + cj + ",'" + dt.Rows[i]["ywk1mc"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,28," + cj + ",'" + dt.Rows[i]["ksrq4"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,29," + cj + ",'" + dt.Rows[i]["kssj4"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(4,28," + cj + ",'" + dt.Rows[i]["ywk2mc"].ToString() + "');" + " ");
                            #endregion
                        }
                        else
                        {
                            #region 双号考生
                            // Same set of writes as the even branch, moved to the lower slot by
                            // adding 8 to each first coordinate. The second coordinates and the
                            // sheet index cj are the same as for the record just before it.
                            if (sfdytxdz == "1")
                            {

                                ScriptBuffer.Append("cWeb.SetCellString(10,2," + cj + ",'');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(14,2," + cj + ",'');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(10,3," + cj + ",'');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(10,4," + cj + ",'');" + " ");

                                ScriptBuffer.Append("cWeb.SetCellString(10,2," + cj + ",'" + dt.Rows[i]["bmh"].ToString() + "');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(14,2," + cj + ",'" + dt.Rows[i]["ksbh"].ToString() + "');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(10,3," + cj + ",'" + StringToAlert(dt.Rows[i]["txdz"].ToString()) + "');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(10,4," + cj + ",'" + StringToAlert(dt.Rows[i]["xm"].ToString()) + "');" + " ");

                            }
                            // Clears the lower slot's eight main cells before they are filled
                            // below, the same way as for the upper slot.
                            ScriptBuffer.Append("cWeb.SetCellString(11,6," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(12,8," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,12," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,13," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,14," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,15," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,16," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,17," + cj + ",'');" + " ");

                            ScriptBuffer.Append("cWeb.SetCellString(11,6," + cj + ",'" + dt.Rows[i]["ksbh"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(12,8," + cj + ",'" + dt_dwxx.Rows[0]["zsnd"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,12," + cj + ",'" + StringToAlert(dt.Rows[i]["xm"].ToString()) + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,13," + cj + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["xxgzdw"].ToString()) + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,14," + cj + ",'" + dt_dwxx.Rows[0]["dwmc"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,15," + cj + ",'" + dt.Rows[i]["zymc"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,16," + cj + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["zjhm"].ToString()) + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,17," + cj + ",'" + dt.Rows[i]["bmd"].ToString() + "');" + " ");


                            // The lower slot's four groups of date, time and name sit at first
                            // coordinates 10 and 12, matching 2 and 4 in the upper slot.
                            ScriptBuffer.Append("cWeb.SetCellString(10,22," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,23," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(12,22," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,24," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,25," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(12,24," + cj + ",'');" + " ");

                            ScriptBuffer.Append("cWeb.SetCellString(10,26," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,27," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(12,26," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,28," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,29," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(12,28," + cj + ",'');" + " ");



                            //添加日期字段信息
                            ScriptBuffer.Append("cWeb.SetCellString(10,22," + cj + ",'" + dt.Rows[i]["ksrq1"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,23," + cj + ",'" + dt.Rows[i]["kssj1"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(12,22," + cj + ",'" + dt.Rows[i]["zzllmc"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,24," + cj + ",'" + dt.Rows[i]["ksrq2"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,25," + cj + ",'" + dt.Rows[i]["kssj2"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(12,24," + cj + ",'" + dt.Rows[i]["wgymc"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,26," + cj + ",'" + dt.Rows[i]["ksrq3"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,27," + cj + ",'" + dt.Rows[i]["kssj3"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(12,26," + cj + ",'" + dt.Rows[i]["ywk1mc"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,28," + cj + ",'" + dt.Rows[i]["ksrq4"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,29," + cj + ",'" + dt.Rows[i]["kssj4"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(12,28," + cj + ",'" + dt.Rows[i]["ywk2mc"].ToString() + "');" + " ");

                            #endregion
                        }
                        // cj moves on only after an odd row, so rows 0 and 1 share sheet 0 and
                        // rows 2 and 3 share sheet 1. Row 499 raises cj to 250 just as the batch
                        // ends.
                        if ((i + 1) % 2 == 0)
                        {
                            cj++;
                        }
                        // After the 500th row of a batch, print option 3 is set and that workbook
                        // is previewed before the next OpenFile replaces it.
                        if ((i + 1) % 500 == 0)
                        {
                            ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
                            ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
                        }

                    }
                }
                // The remainder gets its own workbook sized to the rows left over. It is skipped
                // when the row count is an exact multiple of 500.
                if (q > 0)
                {

                    ScriptBuffer.Append("cWeb.OpenFile(" + "'../celltemplate/zkz_ss.cll'" + ",'');");
                    // k is the number of sheets to add beyond sheet 0, so k + 1 sheets hold q
                    // records. q = 6 gives k = 2 and three full sheets. q = 7 gives k = 3 and four
                    // sheets, with the last lower slot unused. q = 1 gives k = 0 and only the
                    // template sheet.
                    if (q % 2 == 0)
                    {
                        k = (q) / 2 - 1;
                    }
                    else
                    {
                        k = (q) / 2;
                    }

                    // Mirrors the full-batch InsertSheet call, with k in place of 249.
                    ScriptBuffer.Append("cWeb.InsertSheet(" + 1 + "," + k + ");");
                    // j counts from 1 to k here to copy each added sheet, then is set again as the
                    // row index in the loop below.
                    for (j = 1; j < k + 1; j++)
                    {
                        ScriptBuffer.Append("cWeb.CopySheet(" + j + "," + 0 + ");");
                    }
                    // Restarts sheet numbering for the remainder workbook. Without this reset, cj
                    // would keep the 250 left by the last full batch, or 0 when there was none.
                    cj = 0;
                    // j starts at t * 500, which is even, so j % 2 still matches the slot
                    // position, and cj pairs rows exactly as in the first loop.
                    for (j = t * 500; j < dt.Rows.Count; j++)
                    {
                        if (j % 2 == 0)
                        {
                            #region 单号考生
                            if (sfdytxdz == "1")
                            {
                                ScriptBuffer.Append("cWeb.SetCellString(2,2," + cj + ",'');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(6,2," + cj + ",'');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(2,3," + cj + ",'');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(2,4," + cj + ",'');" + " ");


                                ScriptBuffer.Append("cWeb.SetCellString(2,2," + cj + ",'" + dt.Rows[j]["bmh"].ToString() + "');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(6,2," + cj + ",'" + dt.Rows[j]["ksbh"].ToString() + "');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(2,3," + cj + ",'" + StringToAlert(dt.Rows[j]["txdz"].ToString()) + "');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(2,4," + cj + ",'" + StringToAlert(dt.Rows[j]["xm"].ToString()) + "');" + " ");
                            }
                            ScriptBuffer.Append("cWeb.SetCellString(3,6," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(4,8," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,12," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,13," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,14," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,15," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,16," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,17," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,6," + cj + ",'" + dt.Rows[j]["ksbh"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(4,8," + cj + ",'" + dt_dwxx.Rows[0]["zsnd"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,12," + cj + ",'" + StringToAlert(dt.Rows[j]["xm"].ToString()) + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,13," + cj + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[j]["xxgzdw"].ToString()) + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,14," + cj + ",'" + dt_dwxx.Rows[0]["dwmc"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,15," + cj + ",'" + dt.Rows[j]["zymc"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,16," + cj + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[j]["zjhm"].ToString()) + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(3,17," + cj + ",'" + dt.Rows[j]["bmd"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,22," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,23," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(4,22," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,24," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,25," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(4,24," + cj + ",'');" + " ");

                            ScriptBuffer.Append("cWeb.SetCellString(2,26," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,27," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(4,26," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,28," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,29," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(4,28," + cj + ",'');" + " ");

                            //添加日期字段信息
                            ScriptBuffer.Append("cWeb.SetCellString(2,22," + cj + ",'" + dt.Rows[j]["ksrq1"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,23," + cj + ",'" + dt.Rows[j]["kssj1"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(4,22," + cj + ",'" + dt.Rows[j]["zzllmc"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,24," + cj + ",'" + dt.Rows[j]["ksrq2"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,25," + cj + ",'" + dt.Rows[j]["kssj2"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(4,24," + cj + ",'" + dt.Rows[j]["wgymc"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,26," + cj + ",'" + dt.Rows[j]["ksrq3"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,27," + cj + ",'" + dt.Rows[j]["kssj3"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(4,26," + cj + ",'" + dt.Rows[j]["ywk1mc"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,28," + cj + ",'" + dt.Rows[j]["ksrq4"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,29," + cj + ",'" + dt.Rows[j]["kssj4"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(4,28," + cj + ",'" + dt.Rows[j]["ywk2mc"].ToString() + "');" + " ");

                            #endregion
                        }
                        else
                        {
                            #region 双号考生
                            if (sfdytxdz == "1")
                            {
                                ScriptBuffer.Append("cWeb.SetCellString(10,2," + cj + ",'');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(14,2," + cj + ",'');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(10,3," + cj + ",'');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(10,4," + cj + ",'');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(10,2," + cj + ",'" + dt.Rows[j]["bmh"].ToString() + "');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(14,2," + cj + ",'" + dt.Rows[j]["ksbh"].ToString() + "');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(10,3," + cj + ",'" + StringToAlert(dt.Rows[j]["txdz"].ToString()) + "');" + " ");
                                ScriptBuffer.Append("cWeb.SetCellString(10,4," + cj + ",'" + StringToAlert(dt.Rows[j]["xm"].ToString()) + "');" + " ");
                            }
                            ScriptBuffer.Append("cWeb.SetCellString(11,6," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(12,8," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,12," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,13," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,14," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,15," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,16," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,17," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,6," + cj + ",'" + dt.Rows[j]["ksbh"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(12,8," + cj + ",'" + dt_dwxx.Rows[0]["zsnd"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,12," + cj + ",'" + StringToAlert(dt.Rows[j]["xm"].ToString()) + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,13," + cj + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[j]["xxgzdw"].ToString()) + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,14," + cj + ",'" + dt_dwxx.Rows[0]["dwmc"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,15," + cj + ",'" + dt.Rows[j]["zymc"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,16," + cj + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[j]["zjhm"].ToString()) + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(11,17," + cj + ",'" + dt.Rows[j]["bmd"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,22," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,23," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(12,22," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,24," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,25," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(12,24," + cj + ",'');" + " ");

                            ScriptBuffer.Append("cWeb.SetCellString(10,26," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,27," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(12,26," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,28," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,29," + cj + ",'');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(12,28," + cj + ",'');" + " ");
                            //添加日期字段信息
                            ScriptBuffer.Append("cWeb.SetCellString(10,22," + cj + ",'" + dt.Rows[j]["ksrq1"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,23," + cj + ",'" + dt.Rows[j]["kssj1"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(12,22," + cj + ",'" + dt.Rows[j]["zzllmc"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,24," + cj + ",'" + dt.Rows[j]["ksrq2"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,25," + cj + ",'" + dt.Rows[j]["kssj2"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(12,24," + cj + ",'" + dt.Rows[j]["wgymc"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,26," + cj + ",'" + dt.Rows[j]["ksrq3"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,27," + cj + ",'" + dt.Rows[j ]["kssj3"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(12,26," + cj + ",'" + dt.Rows[j]["ywk1mc"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,28," + cj + ",'" + dt.Rows[j]["ksrq4"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(10,29," + cj + ",'" + dt.Rows[j]["kssj4"].ToString() + "');" + " ");
                            ScriptBuffer.Append("cWeb.SetCellString(12,28," + cj + ",'" + dt.Rows[j]["ywk2mc"].ToString() + "');" + " ");

                            #endregion
                        }
                        // cj goes up after each odd j, so every sheet index written here lies
                        // between 0 and k. For q = 7 the last row, j - t * 500 = 6, lands on sheet
                        // 3 = k.
                        if ((j + 1) % 2 == 0)
                        {
                            cj++;
                        }
                    }
                }
            }
            // This closing print option and preview pair is appended whatever the loops did. It
            // previews the remainder workbook, and it also ends the script when no rows came back.
            ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
            ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
            // The address flag is removed once the script is built, so a later load writes the
            // address block only if the flag is set again. Session["zkz"] stays in place.
            Session.Remove("sfdytxdz");
        }
        /// <summary>
        /// Prepares text for a single-quoted script literal. For a"b\r\nc'd it drops the LF and CR,
        /// turns the double quote into a space and drops the apostrophe, giving a bcd, and then
        /// JavaScriptStringEncode escapes what remains. A null value throws on the first Replace.
        /// </summary>
        public string StringToAlert(String value)
        {
            string result = value.Replace("\n", string.Empty);
            result = result.Replace("\r", string.Empty);
            result = result.Replace('"', ' ');
            result = result.Replace("'", "");
            return HttpUtility.JavaScriptStringEncode(result);
        }

        /// <summary>
        /// Page_Load is attached to Load through InitializeComponent, which runs before
        /// base.OnInit, so the handler is in place before the page reaches its load stage.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
    }
}
