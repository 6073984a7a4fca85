/*
 * Builds a JavaScript string that drives a client-side cWeb report control to print per-subject
 * statistics. The session supplies a year and a subject code, a stored procedure returns one row
 * per record, and each row is written into a spreadsheet template. Rows go 62 to a sheet and 250
 * sheets to a file, so every 15500 rows open a fresh copy of the template, and leftover rows go
 * into one final, smaller file. Cell values pass through ToScriptValue so they can sit inside
 * single-quoted script literals. Both session keys are cleared after a run, so a reload prints
 * nothing.
 */
#region
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Text;
using System.Data.SqlClient;
using Admissions5.Component;
using Wuqi.Webdiyer;
#endregion
namespace Web.Admissions3
{
    public class dyakskmtjsjrs_ss_print : System.Web.UI.Page
    {
        protected System.Data.DataSet dsXsInfo;
        /// <summary>
        /// Collects JavaScript statements, each one a call on the cWeb object, in the order
        /// Page_Load emits them.
        /// </summary>
        protected StringBuilder ScriptBuffer = new StringBuilder();

        /// <summary>
        /// Walks the result rows once, turning each row into cWeb calls that fill five vertically
        /// stacked cells in one column of a sheet.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // row and col point at the top cell for the next record, and sum is the zero-based
            // sheet index passed as the third SetCellString argument.
            int c, l, d;
            int row = 2;
            int coli, rowj;
            int col = 5;

            int num, yu;
            int sum = 0;

            // Stops before any work when no subject code is present; the read of "nd" on the next
            // line expects that key to be set along with "kmdm".
            if (Session["kmdm"] == null) return;
            String nd = Session["nd"].ToString();
            String kmdm = Session["kmdm"].ToString();

            Comm MyComm = new Comm();
            SqlParameter[] parameter = { new SqlParameter("@nd", SqlDbType.NVarChar),
                                        new SqlParameter("@kskmdm",SqlDbType.NVarChar)};
            parameter[0].Value = nd;
            parameter[1].Value = kmdm;

            // Table 0 must provide the columns kskmdm, kskmmc, bdbmdrs, wbmdrs and zrs, which are
            // read for every row below.
            DataSet DataSet1 = MyComm.ExecuteStored("p_akskmtjsjrs_ss_proc", parameter);


            // Login is emitted first, so it comes before every file and cell command in the
            // script.
            ScriptBuffer.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_SERIAL','LICENSE_KEY');");
            DataTable dtXsxx = DataSet1.Tables[0];
            DataTable dtt = new Comm().GetList("select dwmc,cjtzdbzxx,zsnd from zs_dwxx").Tables[0];
            if (dtXsxx.Rows.Count > 0)
            {
                // For example, 40000 rows give num = 2 full files of 15500 and yu = 9000 remaining
                // rows.
                num = dtXsxx.Rows.Count / 15500;
                yu = dtXsxx.Rows.Count % 15500;
                if (num > 0)
                {
                    for (d = 0; d < num * 15500; d++)
                    {
                        if (d % 15500 == 0)
                        {
                            // Each full file opens the template, inserts 249 sheets and copies
                            // sheet 0's layout into sheets 1 to 249; 250 sheets times 62 records
                            // equals the 15500 block size.
                            ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/akskmtjsjrs_ss.cll','');");
                            c = 249;
                            ScriptBuffer.Append("cWeb.InsertSheet(1," + c + ");");
                            for (l = 1; l < 250; l++)
                                ScriptBuffer.Append("cWeb.CopySheet(" + l + ",0);");
                            sum = 0;
                        }

                        // Every 62nd record starts a new sheet, so the position returns to the top
                        // band at row 2, column 5.
                        if (d % 62 == 0)
                        {
                            col = 5;
                            row = 2;
                        }
                        coli = col;
                        rowj = row;
                        // All five target cells are blanked first, and the values are written over
                        // them afterwards.
                        ScriptBuffer.Append("cWeb.SetCellString(" + rowj + "," + coli + "," + sum + ",''); ");
                        rowj = row + 1;
                        ScriptBuffer.Append("cWeb.SetCellString(" + rowj + "," + coli + "," + sum + ",''); ");
                        rowj = row + 2;
                        ScriptBuffer.Append("cWeb.SetCellString(" + rowj + "," + coli + "," + sum + ",''); ");
                        rowj = row + 3;
                        ScriptBuffer.Append("cWeb.SetCellString(" + rowj + "," + coli + "," + sum + ",''); ");
                        rowj = row + 4;
                        ScriptBuffer.Append("cWeb.SetCellString(" + rowj + "," + coli + "," + sum + ",''); ");

                        rowj = row;
                        ScriptBuffer.Append("cWeb.SetCellString(" + rowj + "," + coli + "," + sum + ",'" + ToScriptValue(dtXsxx.Rows[d]["kskmdm"]) + "'); ");
                        rowj = row + 1;
                        ScriptBuffer.Append("cWeb.SetCellString(" + rowj + "," + coli + "," + sum + ",'" + ToScriptValue(dtXsxx.Rows[d]["kskmmc"]) + "'); ");
                        rowj = row + 2;
                        ScriptBuffer.Append("cWeb.SetCellString(" + rowj + "," + coli + "," + sum + ",'" + ToScriptValue(dtXsxx.Rows[d]["bdbmdrs"]) + "'); ");
                        rowj = row + 3;
                        ScriptBuffer.Append("cWeb.SetCellString(" + rowj + "," + coli + "," + sum + ",'" + ToScriptValue(dtXsxx.Rows[d]["wbmdrs"]) + "'); ");
                        rowj = row + 4;
                        ScriptBuffer.Append("cWeb.SetCellString(" + rowj + "," + coli + "," + sum + ",'" + ToScriptValue(dtXsxx.Rows[d]["zrs"]) + "'); ");


                        // Each band holds 31 records across columns 5 to 35; for example, d = 30
                        // finishes the top band, so d = 31 lands at row 8, column 5 in the lower
                        // band (rows 8 to 12).
                        col = col + 1;
                        if ((d + 1) % 31 == 0)
                        {
                            col = 5;
                            row = 8;
                        }

                        // Once 62 records are placed, later cells go to the next sheet.
                        if ((d + 1) % 62 == 0)
                            sum = sum + 1;


                        // A completed 15500-row file is previewed before the next iteration opens
                        // a new template.
                        if ((d + 1) % 15500 == 0)
                        {
                            ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
                            ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
                        }
                    }
                }


                // The leftover rows get their own file, sized to hold only the sheets they need.
                if (yu > 0)
                {
                    ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/akskmtjsjrs_ss.cll','');");
                    // c counts the sheets beyond sheet 0; yu = 100 gives c = 1 (62 + 38 records),
                    // and yu = 124 gives 124 / 62 - 1 = 1 (two full sheets).
                    if (yu % 62 == 0)
                        c = yu / 62 - 1;
                    else
                        c = yu / 62;

                    ScriptBuffer.Append("cWeb.InsertSheet(1," + c + ");");
                    for (l = 1; l < c + 1; l++)
                        ScriptBuffer.Append("cWeb.CopySheet(" + l + ",0);");


                    sum = 0;
                    // The start index is a multiple of 15500 and so a multiple of 62, which makes
                    // the reset on the next check fire on the first leftover row.
                    for (d = num * 15500; d < dtXsxx.Rows.Count; d++)
                    {
                        if (d % 62 == 0)
                        {
                            col = 5;
                            row = 2;
                        }
                        coli = col;
                        rowj = row;
                        ScriptBuffer.Append("cWeb.SetCellString(" + rowj + "," + coli + "," + sum + ",''); ");
                        rowj = row + 1;
                        ScriptBuffer.Append("cWeb.SetCellString(" + rowj + "," + coli + "," + sum + ",''); ");
                        rowj = row + 2;
                        ScriptBuffer.Append("cWeb.SetCellString(" + rowj + "," + coli + "," + sum + ",''); ");
                        rowj = row + 3;
                        ScriptBuffer.Append("cWeb.SetCellString(" + rowj + "," + coli + "," + sum + ",''); ");
                        rowj = row + 4;
                        ScriptBuffer.Append("cWeb.SetCellString(" + rowj + "," + coli + "," + sum + ",''); ");

                        rowj = row;
                        ScriptBuffer.Append("cWeb.SetCellString(" + rowj + "," + coli + "," + sum + ",'" + ToScriptValue(dtXsxx.Rows[d]["kskmdm"]) + "'); ");
                        rowj = row + 1;
                        ScriptBuffer.Append("cWeb.SetCellString(" + rowj + "," + coli + "," + sum + ",'" + ToScriptValue(dtXsxx.Rows[d]["kskmmc"]) + "'); ");
                        rowj = row + 2;
                        ScriptBuffer.Append("cWeb.SetCellString(" + rowj + "," + coli + "," + sum + ",'" + ToScriptValue(dtXsxx.Rows[d]["bdbmdrs"]) + "'); ");
                        rowj = row + 3;
                        ScriptBuffer.Append("cWeb.SetCellString(" + rowj + "," + coli + "," + sum + ",'" + ToScriptValue(dtXsxx.Rows[d]["wbmdrs"]) + "'); ");
                        rowj = row + 4;
                        ScriptBuffer.Append("cWeb.SetCellString(" + rowj + "," + coli + "," + sum + ",'" + ToScriptValue(dtXsxx.Rows[d]["zrs"]) + "'); ");

                        col = col + 1;
                        if ((d + 1) % 31 == 0)
                        {
                            col = 5;
                            row = 8;
                        }

                        if ((d + 1) % 62 == 0)
                            sum = sum + 1;
                    }
                }
                // These preview calls are emitted whenever any rows exist.
                ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
                ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
            }

            // The keys are cleared only after a run that found "kmdm", so the early return leaves
            // the session untouched.
            Session.Remove("kmdm");
            Session.Remove("nd");

        }

        /// <summary>
        /// Removes carriage returns, line feeds and single quotes and turns double quotes into
        /// spaces, so the text can be placed inside a quoted script literal on one line.
        /// </summary>
        public string StringToAlert(string value)
        {
            string temp = value.Replace("\n", "");
            temp = temp.Replace("\r", "");
            temp = temp.Replace('"', ' ');
            temp = temp.Replace("'", "");
            return temp;
        }

        /// <summary>
        /// Converts a cell to text, where DBNull becomes empty text. Backslashes are doubled before
        /// '&lt;' is replaced, so the backslash in \x3c is not doubled, and the script reads it
        /// back as '&lt;'.
        /// </summary>
        private string ToScriptValue(object value)
        {
            string temp = StringToAlert(value.ToString()).Replace("\\", "\\\\");
            return temp.Replace("<", "\\x3c");
        }


        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so Page_Load is hooked up before the
            // page raises its Load event.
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
