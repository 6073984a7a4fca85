/*
 * Builds a client-side script that drives a cell-report control named cWeb to fill and preview a
 * printed register for the year held in the session. Page_Load calls a stored procedure and reads
 * two result tables; for each non-empty table it opens the same template and adds one sheet per 20
 * rows. It then writes a header, and each record's four fields twice on the same line. Every value
 * goes through JsString before it lands in a single-quoted script literal, and the session year is
 * cleared once the script is built.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Admissions5.Component;

namespace Web.Tmsgl
{
    public class dyyjdjb_print_tms : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the whole script; it is protected so the class ASP.NET generates from the page
        /// markup can read it after Page_Load.
        /// </summary>
        protected System.Text.StringBuilder scriptBuilder = new System.Text.StringBuilder();
        void Page_Load(object sender, System.EventArgs e)
        {
            DataSet ds;
            int i;
            // ltd is the first coordinate of each record's left-hand copy and tdt the line it goes
            // on; both are reset at the top of every sheet.
            int ltd = 2;
            int tdt = 5;
            int ner = 0;
            int j, k;
            string dwh = "";
            // The year must already be in the session; if it is absent, nothing is printed.
            // It is removed at the end of the load, so a reload without setting it again prints
            // nothing.
            if (Session["zsnd"] == null) return;
            string zsnd = Session["zsnd"].ToString();
            // The control is logged in first, so every later call in the script runs after it.
            scriptBuilder.Append("  cWeb.Login( 'ReportLicensee','','SERIAL_PLACEHOLDER','LICENSE_KEY_PLACEHOLDER');");
            // @nd carries the session year and @bb is fixed at "1"; the procedure must return at
            // least two tables, because Tables[1] is read below.
            SqlParameter[] para = new SqlParameter[2];
            para[0] = new SqlParameter("@nd", SqlDbType.VarChar);
            para[1] = new SqlParameter("@bb", SqlDbType.VarChar);
            para[0].Value = zsnd;
            para[1].Value = "1";
            Comm comm = new Comm();
            ds = comm.ExecuteStored("p_tmsdy_proc", para);
            // Only the first row of zs_dwxx is used: dwmc and lxbm are joined into one header
            // string.
            DataTable tdxxtb = new Comm().GetList("select dwmc,lxbm from zs_dwxx").Tables[0];
            // A table with no rows adds nothing to the script, so no template is opened and no
            // preview is shown for it.
            if (ds.Tables[0].Rows.Count > 0)
            {
                scriptBuilder.Append("cWeb.OpenFile('../celltemplate/dcwx_yjdjb.cll','');");


                //sheet数计算
                j = ds.Tables[0].Rows.Count / 20;
                //插入sheet
                if (j > 0)
                    scriptBuilder.Append("cWeb.InsertSheet(1," + j + ");");
                //复制页模版
                for (k = 1; k < ((ds.Tables[0].Rows.Count / 20)) + 1; k++)
                {
                    // Each extra sheet is filled from sheet 0, the template page. With 45 rows, j
                    // is 2, two sheets are inserted, and sheets 1 and 2 are copied from sheet 0.
                    scriptBuilder.Append("cWeb.CopySheet(" + k + ",0);");
                }
                for (i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Integer division gives the sheet for row i: rows 0 to 19 go on sheet 0, 20
                    // to 39 on sheet 1, and 40 to 44 on sheet 2.
                    k = i / 20;
                    scriptBuilder.Append("cWeb.SetCurSheet(" + k + ");");
                    // The first row of each sheet writes the header at (2,2) and (8,2) and
                    // restarts the layout. Without this reset, tdt would keep growing from sheet
                    // to sheet.
                    if (i % 20 == 0)
                    {
                        scriptBuilder.Append("cWeb.SetCellString(2,2," + k + ",'" + JsString(tdxxtb.Rows[0]["dwmc"].ToString() + tdxxtb.Rows[0]["lxbm"]) + "'); ");
                        scriptBuilder.Append("cWeb.SetCellString(8,2," + k + ",'" + JsString(tdxxtb.Rows[0]["dwmc"].ToString() + tdxxtb.Rows[0]["lxbm"]) + "'); ");
                        ltd = 2;
                        tdt = 5;
                        ner = 0;
                     
                    }
                    scriptBuilder.Append("cWeb.SetCellString(" + ltd + "," + tdt + "," + k + ",'" + JsString(ds.Tables[0].Rows[i]["sjhm"].ToString()) + "'); ");
                    ner = ltd + 1;
                    scriptBuilder.Append("cWeb.SetCellString(" + ner + "," + tdt + "," + k + ",'" + JsString(ds.Tables[0].Rows[i]["sjjm"].ToString()) + "'); ");
                    ner = ltd + 2;
                    scriptBuilder.Append("cWeb.SetCellString(" + ner + "," + tdt + "," + k + ",'" + JsString(ds.Tables[0].Rows[i]["jdjm"].ToString()) + "'); ");
                    ner = ltd + 3;
                    scriptBuilder.Append("cWeb.SetCellString(" + ner + "," + tdt + "," + k + ",'" + JsString(ds.Tables[0].Rows[i]["bz"].ToString()) + "'); ");

                    // The same four fields are written again at 8 through 11, which matches the
                    // second header at (8,2).
                    ner = ltd + 6;
                    scriptBuilder.Append("cWeb.SetCellString(" + ner + "," + tdt + "," + k + ",'" + JsString(ds.Tables[0].Rows[i]["sjhm"].ToString()) + "'); ");
                    ner = ltd + 7;
                    scriptBuilder.Append("cWeb.SetCellString(" + ner + "," + tdt + "," + k + ",'" + JsString(ds.Tables[0].Rows[i]["sjjm"].ToString()) + "'); ");
                    ner = ltd + 8;
                    scriptBuilder.Append("cWeb.SetCellString(" + ner + "," + tdt + "," + k + ",'" + JsString(ds.Tables[0].Rows[i]["jdjm"].ToString()) + "'); ");
                    ner = ltd + 9;
                    scriptBuilder.Append("cWeb.SetCellString(" + ner + "," + tdt + "," + k + ",'" + JsString(ds.Tables[0].Rows[i]["bz"].ToString()) + "'); ");
                    tdt = tdt + 1;
                }
                // Print options and preview are set only after every cell is written, so the
                // preview shows the filled sheets.
                scriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
                scriptBuilder.Append("cWeb.PrintPreview(0,0);");
            }
            // Tables[1] is handled exactly like Tables[0], but it reopens the template in the same
            // control, so its preview follows the first one.
            if (ds.Tables[1].Rows.Count > 0)
            {
                scriptBuilder.Append("cWeb.OpenFile('../celltemplate/dcwx_yjdjb.cll','');");


                //sheet数计算
                j = ds.Tables[1].Rows.Count / 20;
                //插入sheet
                if (j > 0)
                    scriptBuilder.Append("cWeb.InsertSheet(1," + j + ");");
                //复制页模版
                for (k = 1; k < ((ds.Tables[1].Rows.Count / 20)) + 1; k++)
                {
                    scriptBuilder.Append("cWeb.CopySheet(" + k + ",0);");
                }
                for (i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                    k = i / 20;
                    scriptBuilder.Append("cWeb.SetCurSheet(" + k + ");");
                    if (i % 20 == 0)
                    {
                        scriptBuilder.Append("cWeb.SetCellString(2,2," + k + ",'" + JsString(tdxxtb.Rows[0]["dwmc"].ToString() + tdxxtb.Rows[0]["lxbm"]) + "'); ");
                        scriptBuilder.Append("cWeb.SetCellString(8,2," + k + ",'" + JsString(tdxxtb.Rows[0]["dwmc"].ToString() + tdxxtb.Rows[0]["lxbm"]) + "'); ");
                        ltd = 2;
                        tdt = 5;
                        ner = 0;
                    }
                    scriptBuilder.Append("cWeb.SetCellString(" + ltd + "," + tdt + "," + k + ",'" + JsString(ds.Tables[1].Rows[i]["sjhm"].ToString()) + "'); ");
                    ner = ltd + 1;
                    scriptBuilder.Append("cWeb.SetCellString(" + ner + "," + tdt + "," + k + ",'" + JsString(ds.Tables[1].Rows[i]["sjjm"].ToString()) + "'); ");
                    ner = ltd + 2;
                    scriptBuilder.Append("cWeb.SetCellString(" + ner + "," + tdt + "," + k + ",'" + JsString(ds.Tables[1].Rows[i]["jdjm"].ToString()) + "'); ");
                    ner = ltd + 3;
                    scriptBuilder.Append("cWeb.SetCellString(" + ner + "," + tdt + "," + k + ",'" + JsString(ds.Tables[1].Rows[i]["bz"].ToString()) + "'); ");

                    ner = ltd + 6;
                    scriptBuilder.Append("cWeb.SetCellString(" + ner + "," + tdt + "," + k + ",'" + JsString(ds.Tables[1].Rows[i]["sjhm"].ToString()) + "'); ");
                    ner = ltd + 7;
                    scriptBuilder.Append("cWeb.SetCellString(" + ner + "," + tdt + "," + k + ",'" + JsString(ds.Tables[1].Rows[i]["sjjm"].ToString()) + "'); ");
                    ner = ltd + 8;
                    scriptBuilder.Append("cWeb.SetCellString(" + ner + "," + tdt + "," + k + ",'" + JsString(ds.Tables[1].Rows[i]["jdjm"].ToString()) + "'); ");
                    ner = ltd + 9;
                    scriptBuilder.Append("cWeb.SetCellString(" + ner + "," + tdt + "," + k + ",'" + JsString(ds.Tables[1].Rows[i]["bz"].ToString()) + "'); ");
                    tdt = tdt + 1;
                }
                scriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
                scriptBuilder.Append("cWeb.PrintPreview(0,0);");
            }
            // Clearing the year means a reload needs it set again; see the check at the top.
            Session.Remove("zsnd");
        }
        /// <summary>
        /// Flattens text for a quoted alert: line breaks and single quotes are removed and double
        /// quotes become spaces, so a"b'c with a trailing newline gives a bc.
        /// </summary>
        public string StringToAlert(string value)
        {
            string str;
            str = value.Replace("\n", "");
            str = str.Replace("\r", "");
            str = str.Replace('\"', ' ');
            str = str.Replace("\'", "");
            return str;
        }

        private static string JsString(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in value ?? "")
            {
                if (c < 0x20 || c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// InitializeComponent attaches Page_Load before base.OnInit runs. Without it, the Load
        /// event would have no handler and no script would be built.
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
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
