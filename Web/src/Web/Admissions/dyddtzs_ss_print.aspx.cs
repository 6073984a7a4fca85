/*
 * Reruns the candidate query saved in the session by the list page and turns each row into
 * JavaScript calls on a cWeb object, filling one sheet of a notice template per candidate. The
 * script text accumulates in ScriptBuilder. Rows are handled in batches of 250, and each batch
 * emits a template open, sheet setup sized to the batch, per-row cell writes and closing
 * print-preview calls. String fields are escaped with JsText before they are embedded in quoted
 * script arguments. The session query and year are removed once the script is built.
 */
namespace Web.Admissions
{
    using System;
    using System.Data;
    using System.Web;
    using System.Text;
    using System.Data.SqlClient;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Admissions5.Component ;

    public class dyddtzs_ss_print : System.Web.UI.Page
    {
        //打印标签
        protected StringBuilder ScriptBuilder = new StringBuilder();
        private void Page_Load(object sender, System.EventArgs e)
        {
            // These session values are set by the list page before it opens this window. ddrs and
            // zsnd are removed at the end, so reloading this page finds them null and prints nothing.
            if (Session["ddrs"] == null)
                return;
            // Session["zsnd"] and Session["ddrq"] must also be set whenever ddrs is, because
            // ToString is called on them directly.
            string sqlstr = Session["ddrs"].ToString();
            // The year goes into a quoted script argument, so it is escaped the same way as the
            // table strings.
            string zsnd = JsText(Session["zsnd"].ToString());
            // The dispatch date stays raw and is only parsed with DateTime.Parse below; a value it
            // cannot read throws at the first row that needs it.
            string ddrq = Session["ddrq"].ToString();
            DataTable dt = new Comm().GetList(sqlstr).Tables[0];
            // Only dwmc from the first row is used, so this table needs at least one row whenever
            // the query returns candidates.
            DataTable dtzsdw = new Comm().GetList("select dwmc,dwdz,yzbm,lxdh,fzr,tbr from zs_dwxx").Tables[0];
            EncodeStrings(dt);
            EncodeStrings(dtzsdw);
            //打印开始
            ScriptBuilder.Append("  cWeb.Login( 'LICENSEE_NAME','','LICENSE_ID','LICENSE_SERIAL');");
            if (dt.Rows.Count > 0)
            {
                int pagecount;
                int sheetcount;           
                int pages;           
                int pageofremainder;
                // Example: 615 rows give pages = 2 and pageofremainder = 115, so rows 0–499 go
                // into two full batches and rows 500–614 into a third. Exactly 500 rows give no
                // remainder batch.
                pages = dt.Rows.Count / 250;
                pageofremainder = dt.Rows.Count % 250;
                if (pages > 0)
                {
                    for (int i = 0; i < pages*250; i++)
                    {
                        // At the first row of each full batch, the script emits OpenFile, then
                        // InsertSheet(1, 249), then CopySheet(k, 0) for k = 1…249. This gives one
                        // sheet index per row of the batch, from 0 to 249.
                        if (i % 250 == 0)
                        {
                            ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/ddh_ss.cll','');");
                            sheetcount = 249;
                            ScriptBuilder.Append("cWeb.InsertSheet(1," + sheetcount + ");");
                            for (int k = 1; k < 250; k++)
                                ScriptBuilder.Append("cWeb.CopySheet(" + k + ",0);");   
                        }
                        // The row's position within its batch picks its sheet; for example, row
                        // 263 lands on sheet 13 of the second batch.
                        pagecount = i % 250;
                        ScriptBuilder.Append("cWeb.SetCurSheet(" + pagecount + ");");
                        // Each call writes one field at fixed template coordinates; xm and ksbh
                        // are each written twice, at different positions.
                        ScriptBuilder.Append("cWeb.SetCellString(6,3," + pagecount + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["xm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(10,3," + pagecount + ",'" + dt.Rows[i]["ksbh"].ToString() + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(4,14," + pagecount + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["zjhm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(6,4," + pagecount + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["xxgzdw"].ToString().Trim()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(10,4," + pagecount + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["txdz"].ToString().Trim()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(6,6," + pagecount + ",'" + dt.Rows[i]["yxmc"].ToString().Trim() + " " + dt.Rows[i]["zydm"].ToString() + " " + dt.Rows[i]["zymc"].ToString() + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(10,14," + pagecount + ",'" + dt.Rows[i]["ksbh"].ToString() + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(2,16," + pagecount + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["daszdw"].ToString().Trim()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(5,17," + pagecount + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["xm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(7,17," + pagecount + ",'" + zsnd + "'); ");
                        // Rows whose kslym is 5 or 6 get fixed text in this cell instead of the
                        // dispatch date. All other rows get the date formatted as yyyy年MM月dd日,
                        // followed by 前.
                        if (dt.Rows[i]["kslym"].ToString() == "5" || dt.Rows[i]["kslym"].ToString() == "6" )
                            ScriptBuilder.Append("cWeb.SetCellString(2,19," + pagecount + ",'考生毕业后'); ");
                        else
                            ScriptBuilder.Append("cWeb.SetCellString(2,19," + pagecount + ",'" + DateTime.Parse(ddrq).ToString("yyyy年MM月dd日") + "前'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(8,19," + pagecount + ",'" + dt.Rows[i]["yxmc"].ToString().Trim() + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(6,23," + pagecount + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["yjdz"].ToString().Trim()) + "'); ");                        
                        ScriptBuilder.Append("cWeb.SetCellString(6,26," + pagecount + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["yzbm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(6,27," + pagecount + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["lxfs"].ToString()) + "'); ");
                        // Joins the unit name from the first zs_dwxx row with the college name,
                        // with no separator between them.
                        ScriptBuilder.Append("cWeb.SetCellString(6,24," + pagecount + ",'" + dtzsdw.Rows[0]["dwmc"].ToString() + dt.Rows[i]["yxmc"].ToString() + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(6,25," + pagecount + ",'" + dt.Rows[i]["zsfzr"].ToString() + "'); ");
                        // After the last row of a batch (i = 249, 499, ...), print options and a
                        // preview are emitted, so each full batch is previewed before the next
                        // OpenFile.
                        if ((i + 1) % 250 == 0)
                        {
                            ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
                            ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
                        }
                    }
                }
                if (pageofremainder > 0)
                {
                    ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/ddh_ss.cll','');");
                    // The remainder batch sizes its sheets to its rows. For 115 rows it emits
                    // InsertSheet(1, 114) and copies for k = 1…114, and rows 500–614 fill sheets
                    // 0–114.
                    sheetcount = pageofremainder - 1;
                    ScriptBuilder.Append("cWeb.InsertSheet(1," + sheetcount + ");");
                    for (int k = 1; k < pageofremainder; k++)
                        ScriptBuilder.Append("cWeb.CopySheet(" + k + ",0);");
                    for (int i = pages * 250; i < dt.Rows.Count; i++)
                    {
                        pagecount = i % 250;
                        ScriptBuilder.Append("cWeb.SetCurSheet(" + pagecount + ");");
                        ScriptBuilder.Append("cWeb.SetCellString(6,3," + pagecount + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["xm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(10,3," + pagecount + ",'" + dt.Rows[i]["ksbh"].ToString() + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(4,14," + pagecount + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["zjhm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(6,4," + pagecount + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["xxgzdw"].ToString().Trim()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(10,4," + pagecount + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["txdz"].ToString().Trim()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(6,6," + pagecount + ",'" + dt.Rows[i]["yxmc"].ToString().Trim() + " " + dt.Rows[i]["zydm"].ToString() + " " + dt.Rows[i]["zymc"].ToString() + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(10,14," + pagecount + ",'" + dt.Rows[i]["ksbh"].ToString() + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(2,16," + pagecount + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["daszdw"].ToString().Trim()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(5,17," + pagecount + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["xm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(7,17," + pagecount + ",'" + zsnd + "'); ");
                        if (dt.Rows[i]["kslym"].ToString() == "5" || dt.Rows[i]["kslym"].ToString() == "6")
                            ScriptBuilder.Append("cWeb.SetCellString(2,19," + pagecount + ",'考生毕业后'); ");
                        else
                            ScriptBuilder.Append("cWeb.SetCellString(2,19," + pagecount + ",'" + DateTime.Parse(ddrq).ToString("yyyy年MM月dd日") + "前'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(8,19," + pagecount + ",'" + dt.Rows[i]["yxmc"].ToString().Trim() + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(6,23," + pagecount + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["yjdz"].ToString().Trim()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(6,26," + pagecount + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["yzbm"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(6,27," + pagecount + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[i]["lxfs"].ToString()) + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(6,24," + pagecount + ",'" + dtzsdw.Rows[0]["dwmc"].ToString() + dt.Rows[i]["yxmc"].ToString() + "'); ");
                        ScriptBuilder.Append("cWeb.SetCellString(6,25," + pagecount + ",'" + dt.Rows[i]["zsfzr"].ToString() + "'); ");
                    }
                    // One print setup and one preview follow the remainder batch, after all of its
                    // rows.
                    ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
                    ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
                }
            }
            // These removals run even when the query returned no rows, and ddrq is left in the
            // session.
            Session.Remove("ddrs");
            Session.Remove("zsnd");
        }

        //将表中的字符串字段转义为JavaScript字符串内容
        private static void EncodeStrings(DataTable table)
        {
            // Only columns typed as string are rewritten; DBNull cells and non-string columns,
            // such as dates, are left as they are.
            foreach (DataRow row in table.Rows)
                foreach (DataColumn col in table.Columns)
                    if (col.DataType == typeof(string) && !row.IsNull(col))
                        row[col] = JsText((string)row[col]);
        }

        private static string JsText(string value)
        {
            if (value == null)
                return "";
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent attaches Page_Load before base.OnInit runs, which is ahead of
            // the Load event.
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
