/*
 * Builds a client-side script that fills one sheet of a registration-form template for each row
 * returned by a query passed through the session, then sends the sheets to print preview through a
 * cWeb object. Page_Load runs the query and splits the rows into batches of 250. For each batch it
 * appends script text to OutputScript: open the template, create one sheet per row, write the
 * row's values into fixed cells, then set print options and preview. StringToAlert cleans every
 * database value before it goes inside a single-quoted script string. OnInit attaches Page_Load to
 * the page's Load event through InitializeComponent.
 */
namespace Web.Admissions
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Text;
    using Admissions5.Component;

    public class dylqspb_bs_print : System.Web.UI.Page
    {
        /// <summary>
        /// Declared but never read or written by the code here.
        /// </summary>
        protected System.Data.DataSet dsXsInfo;

        /// <summary>
        /// Produces no output of its own; everything it builds is appended to OutputScript. The
        /// same field-to-cell layout appears twice, once for full batches and once for the
        /// remainder, so any change to a cell or column must be made in both loops.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // sheetnum_ is the number of full 250-row batches, sheetnum_modu the leftover rows,
            // sheetnum the count of sheets to insert after the template's first one, and k the
            // sheet index for the current row.
            int i, j, sheetnum, sheetnum_, sheetnum_modu, k;
            // The query text is handed over through the session by the page that opens this one.
            // If that key is missing, nothing is printed. Because the key is removed at the end,
            // reloading this page prints nothing either.
            if (Session["sprs_bs"] == null)
                return;
            string _sql = Session["sprs_bs"].ToString();
            // The query must return every column named below (xh, xm, lqdw and the rest); a
            // missing column makes the DataRow indexer throw.
            DataTable dtXsInfo = new Comm().GetList(_sql).Tables[0];
            // Only the first row's zsnd is read, for the sheet title, so this table must hold at
            // least one row.
            DataTable dtPrintset = new Comm().GetList("select zsnd,dwdm,dwmc from zs_dwxx").Tables[0];
            // Emitted before any sheet work, so the login call is in the script even when the
            // query returns no rows.
            OutputScript.Append("  cWeb.Login( 'REPORT_LICENSE_USER','','REPORT_LICENSE_ID','REPORT_LICENSE_KEY');");
            if (dtXsInfo.Rows.Count > 0)
            {
                // Example: 620 rows gives sheetnum_ = 2 and sheetnum_modu = 120, so rows 0–499 go
                // through the batch loop and rows 500–619 through the remainder block. With
                // exactly 500 rows the remainder is 0 and that block is skipped.
                sheetnum_ = dtXsInfo.Rows.Count / 250;
                sheetnum_modu = dtXsInfo.Rows.Count % 250;
                if (sheetnum_ > 0)
                {
                    for (i = 0; i < sheetnum_ * 250; i++)
                    {
                        // A new batch starts at row 0, 250, 500 and so on. Each one reopens the
                        // template before any of its rows are written.
                        if (i % 250 == 0)
                        {
                            OutputScript.Append("cWeb.OpenFile('../celltemplate/lqdjb_bs.cll','');");
                            // The template supplies sheet 0, so 249 more sheets give one sheet per
                            // row in a full batch.
                            sheetnum = 250 - 1;//单页打印
                            OutputScript.Append("cWeb.InsertSheet(1," + sheetnum + ");");

                            // Runs for j = 1..249 and uses the template sheet 0 as the source for
                            // each of those sheets.
                            for (j = 1; j < 250; j++)
                                OutputScript.Append("cWeb.CopySheet(" + j + ",0);");
                        }

                        // Because every batch starts at a multiple of 250, k runs 0..249 inside a
                        // batch and matches the sheet index created above.
                        k = i % 250;
                        OutputScript.Append("cWeb.SetCurSheet(" + k + ");");
                        // The photo is placed only when a matching .jpg exists under the server's
                        // photo folder. Otherwise cell (17,5) is left as the template has it.
                        if (System.IO.File.Exists(Server.MapPath("../photo/" + dtXsInfo.Rows[i]["xh"].ToString() + ".jpg")))
                        {
                            OutputScript.Append("photo=cWeb.AddImage('../photo/" + StringToAlert(dtXsInfo.Rows[i]["xh"].ToString().Trim()) + ".jpg');");
                            OutputScript.Append("cWeb.SetCellImage(17,5," + k + ",photo,1,1,1); ");
                        }
                        
                        // The title is the first zs_dwxx row's zsnd followed by the fixed title
                        // text, so every sheet shows the same year.
                        OutputScript.Append("cWeb.SetCellString(2,2," + k + ",'" + StringToAlert(dtPrintset.Rows[0]["zsnd"].ToString()) + "年攻读博士学位研究生录取登记表'); ");

                        OutputScript.Append("cWeb.SetCellString(6,4," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["lqdw"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(14,4," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["xh"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(3,5," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["xm"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(8,5," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["mz"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(14,5," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["xb"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(3,6," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["zjlx"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(8,6," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["zjhm"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(14,6," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["csrq"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(3,7," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["ksly"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(8,7," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["ksfs"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(14,7," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["bklb"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(3,8," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["txdz"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(14,8," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["yzbm"].ToString()) + "'); ");


                        OutputScript.Append("cWeb.SetCellString(5,9," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["xxgzdw"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(6,10," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["daszdw"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(6,11," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["daszdwdz"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(6,12," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["daszdwyzbm"].ToString()) + "'); ");


                        OutputScript.Append("cWeb.SetCellString(4,13," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["xsxwdw"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(4,14," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["xsxwny"].ToString().Trim()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(4,15," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["zhxw"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(14,15," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["xwzsbh"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(4,16," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["zhxl"].ToString().Trim()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(14,16," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["xlzsbh"].ToString()) + "'); ");


                        OutputScript.Append("cWeb.SetCellString(3,18," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["wgymc"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(5,18," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["ywk1mc"].ToString().Trim()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(12,18," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["ywk2mc"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(3,19," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["wgycj"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(5,19," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["ywk1cj"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(12,19," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["ywk2cj"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(18,19," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["zf"].ToString()) + "'); ");


                        OutputScript.Append("cWeb.SetCellString(2,21," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["fscj"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(5,23," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["jscj1"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(10,23," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["jscj2"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(4,25," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["lqyx"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(4,26," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["lqzy"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(4,27," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["lqds"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(4,28," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["lqlb"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(4,29," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["dxwpdw"].ToString()) + "'); ");


                        // Uses the server clock at render time in year-month-day form. Each row
                        // reads DateTime.Now again, so sheets built across midnight could differ.
                        OutputScript.Append("cWeb.SetCellString(13,33," + k + ",'" + (DateTime.Now.ToString("yyyy年MM月dd日")) + "'); ");//////填报时间

                        // After the 250th row of a batch (i = 249, 499, …), print options and a
                        // preview are emitted, so each batch is previewed before the next batch's
                        // OpenFile is emitted.
                        if ((i + 1) % 250 == 0)
                        {
                            OutputScript.Append("cWeb.PrintSetSheetOpt(3);");
                            OutputScript.Append("cWeb.PrintPreview(0,0);");
                        }
                    }
                }
                // Handles the final partial batch, or the only batch when there are fewer than 250
                // rows. Example: 120 leftover rows insert 119 sheets after sheet 0.
                if (sheetnum_modu > 0)
                {
                    OutputScript.Append("cWeb.OpenFile('../celltemplate/lqdjb_bs.cll','');");
                    sheetnum = sheetnum_modu - 1;//单页打印
                    OutputScript.Append("cWeb.InsertSheet(1," + sheetnum + ");");
                    for (j = 1; j < sheetnum_modu; j++)
                        OutputScript.Append("cWeb.CopySheet(" + j + ",0);");

                    // Starts at the first row after the full batches, so k = i % 250 runs from 0
                    // to sheetnum_modu − 1, one per created sheet. This body must stay in step
                    // with the batch loop above.
                    for (i = sheetnum_ * 250; i < dtXsInfo.Rows.Count; i++)
                    {
                        k = i % 250;
                        OutputScript.Append("cWeb.SetCurSheet(" + k + ");");
                        if (System.IO.File.Exists(Server.MapPath("../photo/" + dtXsInfo.Rows[i]["xh"].ToString() + ".jpg")))
                        {
                            OutputScript.Append("photo=cWeb.AddImage('../photo/" + StringToAlert(dtXsInfo.Rows[i]["xh"].ToString().Trim()) + ".jpg');");
                            OutputScript.Append("cWeb.SetCellImage(17,5," + k + ",photo,1,1,1); ");
                        }
                        OutputScript.Append("cWeb.SetCellString(2,2," + k + ",'" + StringToAlert(dtPrintset.Rows[0]["zsnd"].ToString()) + "年攻读博士学位研究生录取登记表'); ");

                        OutputScript.Append("cWeb.SetCellString(6,4," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["lqdw"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(14,4," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["xh"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(3,5," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["xm"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(8,5," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["mz"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(14,5," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["xb"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(3,6," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["zjlx"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(8,6," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["zjhm"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(14,6," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["csrq"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(3,7," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["ksly"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(8,7," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["ksfs"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(14,7," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["bklb"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(3,8," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["txdz"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(14,8," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["yzbm"].ToString()) + "'); ");


                        OutputScript.Append("cWeb.SetCellString(5,9," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["xxgzdw"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(6,10," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["daszdw"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(6,11," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["daszdwdz"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(6,12," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["daszdwyzbm"].ToString()) + "'); ");


                        OutputScript.Append("cWeb.SetCellString(4,13," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["xsxwdw"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(4,14," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["xsxwny"].ToString().Trim()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(4,15," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["zhxw"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(14,15," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["xwzsbh"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(4,16," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["zhxl"].ToString().Trim()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(14,16," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["xlzsbh"].ToString()) + "'); ");


                        OutputScript.Append("cWeb.SetCellString(3,18," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["wgymc"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(5,18," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["ywk1mc"].ToString().Trim()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(12,18," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["ywk2mc"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(3,19," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["wgycj"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(5,19," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["ywk1cj"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(12,19," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["ywk2cj"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(18,19," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["zf"].ToString()) + "'); ");


                        OutputScript.Append("cWeb.SetCellString(2,21," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["fscj"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(5,23," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["jscj1"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(10,23," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["jscj2"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(4,25," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["lqyx"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(4,26," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["lqzy"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(4,27," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["lqds"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(4,28," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["lqlb"].ToString()) + "'); ");

                        OutputScript.Append("cWeb.SetCellString(4,29," + k + ",'" + StringToAlert(dtXsInfo.Rows[i]["dxwpdw"].ToString()) + "'); ");


                        OutputScript.Append("cWeb.SetCellString(13,33," + k + ",'" + (DateTime.Now.ToString("yyyy年MM月dd日")) + "'); ");//////填报时间
                    }

                    // The remainder batch always ends with its own print setup and preview,
                    // because its last row never hits the (i + 1) % 250 test.
                    OutputScript.Append("cWeb.PrintSetSheetOpt(3);");
                    OutputScript.Append("cWeb.PrintPreview(0,0);");
                }
            }

            // Reached only after the whole script is built; an exception earlier in the method
            // leaves the key in the session.
            Session.Remove("sprs_bs");
        }

        /// <summary> 
        /// 提示信息HTML转换处理
        /// </summary>
        public string StringToAlert(string value)
        {
            // Backslashes are doubled first. If this came later, the backslashes added for \x3C
            // and \x3E would be doubled as well and print literally. Example: a\b<c'd becomes
            // a\\b\x3Ccd.
            string str_return = value.Replace("\\", "\\\\");
            // CR, LF, U+2028 and U+2029 all end a JavaScript string literal, so they are removed
            // rather than escaped.
            str_return = str_return.Replace("\n", "");
            str_return = str_return.Replace("\r", "");
            str_return = str_return.Replace("\u2028", "");
            str_return = str_return.Replace("\u2029", "");
            // Double quotes become spaces and single quotes are dropped. The value is placed
            // between single quotes in the emitted script, so a quote would end the literal early.
            str_return = str_return.Replace('"', ' ');
            str_return = str_return.Replace("'", "");
            // Writing < and > as \x3C and \x3E keeps a sequence such as </script> in the data from
            // ending the page's script block, while the cell still shows the original characters.
            str_return = str_return.Replace("<", "\\x3C");
            str_return = str_return.Replace(">", "\\x3E");
            return str_return;
        }

   


        /// <summary>
        /// Collects all script text built during Page_Load. It is protected, so the page's markup
        /// class, which derives from this one, can reach it.
        /// </summary>
        protected System.Text.StringBuilder OutputScript = new System.Text.StringBuilder();

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load handler is attached before the
        /// page reaches its Load stage.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

     

    }
}
