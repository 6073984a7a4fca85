/*
 * Builds a client-side script that drives a report control (cWeb) to fill a cell template with the
 * reference-book rows that the maintenance page stored in session, then shows a print preview.
 * Page_Load reads the title and DataSet, adds sheets so each one holds up to 11 rows, and writes a
 * title plus three cells per row. ScriptBuilder is protected so the page markup can read the
 * generated script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Admissions5.Component;


namespace Web.Admissions2
{
    /// <summary>
    /// 参考书目打印。
    /// </summary>
    public class cksmwh_ss_print : System.Web.UI.Page
    {
        protected System.Text.StringBuilder ScriptBuilder = new System.Text.StringBuilder();

        private void Page_Load(object sender, System.EventArgs e)
        {
            // If either session value is missing, no script is built.
            if (Session["zsxx_zsnd"] == null || Session["cksmwh_ss_Set"] == null) return;
            int index;//行号
            int tmpuserform;
            int j;
            int sheet;
            // Page is the first data column and hang is the first data row. Both are reset on
            // every new sheet.
            int Page = 2;
            int hang = 4;
            int column = 0;
            string zsnd = Session["zsxx_zsnd"].ToString();
            DataSet ds = (DataSet)Session["cksmwh_ss_Set"];
            ScriptBuilder.Append("  cWeb.Login( '东软通用报表系统','','<CELL_USER_ID>','<CELL_LICENSE_KEY>');");

            DataTable dtjg = ds.Tables[0];
            DataTable dtdwxx = new Admissions5.Component.Comm().GetList("select dwmc from zs_dwxx").Tables[0];
                  
            ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/cskmwh.cll','');");
            //复制工作表
            if (dtjg.Rows.Count > 1)
            {
                // Adds one extra sheet per full 11 rows: 25 rows insert 2, giving sheets 0, 1 and
                // 2.
                tmpuserform = dtjg.Rows.Count / 11;
                if ((tmpuserform > 0))
                {
                    ScriptBuilder.Append("cWeb.InsertSheet(1," + tmpuserform + ");");
                }
            }
            // Copies the template sheet 0 onto each added sheet so every sheet has the same
            // layout.
            for (j = 1; j < dtjg.Rows.Count / 11 + 1; j++)
            {
                ScriptBuilder.Append("cWeb.CopySheet(" + j + ",0);");
            }
            
            if (dtjg.Rows.Count > 0)
            {
                index = 0;
                while ((index < dtjg.Rows.Count))
                {
                    // Row 23 lands on sheet 2. The reset at row 22 set hang to 4, so row 23 is
                    // written to row 5.
                    sheet = index / 11;//页号
                    //将结果数据填入EXCEL
                    ScriptBuilder.Append("cWeb.SetCurSheet(" + sheet + ");");
                    //自定义表头
                    if (index % 11 == 0)
                    {
                        // The title goes to column 2, row 2 of every sheet.
                        ScriptBuilder.Append("cWeb.SetCellString(2,2," + (sheet) + ",'" + JsText(zsnd) + "'); ");
                        Page = 2;
                        hang = 4;
                        column = 0;
                    }
                	//自定义表体
                    ScriptBuilder.Append("cWeb.SetCellString(" + Page + "," + hang + "," + sheet + ",'" + JsText(StringToAlert(dtjg.Rows[index]["kskmdm"].ToString())) + "'); ");
                    // Code, name and reference text fill columns 2, 3 and 4 of the current row.
                    column = Page + 1;
                    ScriptBuilder.Append("cWeb.SetCellString(" + column + "," + hang + "," + sheet + ",'" + JsText(StringToAlert(dtjg.Rows[index]["kskmmc"].ToString())) + "'); ");
                    column = Page + 2;
                    ScriptBuilder.Append("cWeb.SetCellString(" + column + "," + hang + "," + sheet + ",'" + JsText(StringToAlert(dtjg.Rows[index]["cksm"].ToString())) + "'); ");
                    hang = hang + 1;
                    index++;
                }
                ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
                ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
            }

            // Both session values are removed after one use, so reloading this page without going
            // through the print button prints nothing.
            Session.Remove("cksmwh_ss_Set");
            Session.Remove("zsxx_zsnd");
        }

        /// <summary>
        /// Removes CR, LF and single quotes and turns double quotes into spaces: "a'b\r\nc" becomes
        /// "abc".
        /// </summary>
        public string StringToAlert(String value)
        {
            string valueStr = value.Replace("\n", "");
            valueStr = valueStr.Replace("\r", "");
            valueStr = valueStr.Replace('"', ' ');
            valueStr = valueStr.Replace("'", "");
            return valueStr;
        }

        /// <summary>
        /// Escapes text for a single-quoted JavaScript literal. &lt;, &gt; and &amp; become hex
        /// escapes, so none of them appears literally in the emitted script. Null becomes "".
        /// </summary>
        private static string JsText(string value)
        {
            if (value == null) return "";
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\'': sb.Append("\\'"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '<': sb.Append("\\x3c"); break;
                    case '>': sb.Append("\\x3e"); break;
                    case '&': sb.Append("\\x26"); break;
                    case '\u2028': sb.Append("\\u2028"); break;
                    case '\u2029': sb.Append("\\u2029"); break;
                    default: sb.Append(c); break;
                }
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
