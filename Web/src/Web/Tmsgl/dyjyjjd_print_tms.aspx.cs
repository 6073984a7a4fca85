/*
 * Builds, on each page load, a client-side script that drives a spreadsheet report control to fill
 * and preview a printable list for the admissions year held in session. Page_Load gets the records
 * from a stored procedure and the unit name from zs_dwxx, then lays them out fifteen to a sheet.
 * Each record is written twice on its sheet, in two copies whose first coordinate differs by 11,
 * along with a header, the print date and page totals. Database text passes through JsStringEncode
 * before it is embedded in single-quoted script literals.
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
using System.Data.SqlClient;
using Admissions5.Component;

namespace Web.Tmsgl
{
    public class dyjyjjd_print_tms : System.Web.UI.Page
    {
        /// <summary>
        /// Collects the client-side statements built in Page_Load; it stays empty when the session
        /// year is missing.
        /// </summary>
        protected System.Text.StringBuilder Script = new System.Text.StringBuilder();
        
        private void Page_Load(object sender, EventArgs e)
        {
            if (Session["zsnd"] == null) return;
            DataSet ds=new DataSet ();
            int row = 2;//行
            int u = 5;
            int headrow = 0;
            int i,j,k,l,m,n;
            string baoguanhao="";
            string nd=Session["zsnd"].ToString();
            // Logs in to the report control before any other call is appended, so it must stay
            // first.
            Script.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_SERIAL','LICENSE-KEY-PLACEHOLDER');");
            SqlParameter[] parms = new SqlParameter[] {
                                              new SqlParameter("@nd", SqlDbType.NChar),
                                               new SqlParameter("@bb", SqlDbType.NChar)
                                               };
            parms[0].Value = nd;
            // The second procedure parameter is always the fixed value "2" on this page.
            parms[1].Value = "2";
            ds = new Comm().ExecuteStored("p_tmsdy_proc",parms);
            // Only the first row of this table is read, for the unit name and code in each sheet
            // header.
            DataTable dtdwxx = new Comm().GetList("select dwmc,lxbm from zs_dwxx").Tables[0];
            if (ds.Tables[0].Rows.Count > 0)
            {
               Script.Append("cWeb.OpenFile('../celltemplate/dcwx_jyjjd.cll','');");
               // One sheet per full block of 15 records is added after the template sheet. For
               // example, 37 records give i = 2.
               i = ds.Tables[0].Rows.Count / 15;
               if (i > 0) Script.Append("cWeb.InsertSheet(1," + i + ");");
               // Copies the template sheet 0 into sheets 1 through count/15, so every page starts
               // from the same layout.
               for (j = 1; j < ds.Tables[0].Rows.Count / 15 + 1; j++) Script.Append("cWeb.CopySheet(" + j+",0);");
               m = ds.Tables[0].Rows.Count % 15;
               // l is the page count rounded up: 37 records give 3 pages and 30 records give 2.
               if (m > 0)  l = ds.Tables[0].Rows.Count / 15 + 1; else l = ds.Tables[0].Rows.Count / 15;
               for (j = 0; j < ds.Tables[0].Rows.Count; j++)
                    {
                        // k is the zero-based sheet for record j, so records 0–14 go on sheet 0
                        // and 15–29 on sheet 1.
                        k = j / 15;
                        Script.Append("cWeb.SetCurSheet(" + k + ");");
                        // The first record of each page writes the header and footer, then resets
                        // the write positions.
                        if (j % 15 == 0)
                        {
                            Script.Append("cWeb.SetCellString(2,2," + k + ",'" + JsStringEncode(dtdwxx.Rows[0]["dwmc"].ToString() + dtdwxx.Rows[0]["lxbm"].ToString()) + "'); ");
                            Script.Append("cWeb.SetCellString(13,2," + k + ",'" + JsStringEncode(dtdwxx.Rows[0]["dwmc"].ToString() + dtdwxx.Rows[0]["lxbm"].ToString()) + "'); ");
                            Script.Append("cWeb.SetCellString(2,3," + k + ",'" + DateTime.Now.ToString("yyyy年MM月dd日") + "'); ");
                            Script.Append("cWeb.SetCellString(13,3," + k + ",'" + DateTime.Now.ToString("yyyy年MM月dd日") + "'); ");
                            // The footer first assumes a full page of 15; the last partial page is
                            // overwritten after the loop.
                            Script.Append("cWeb.SetCellString(1,21," + k + ",'本页合计   15   件'); ");
                            Script.Append("cWeb.SetCellString(1,22," + k + ",'本号单  '+'" + l + "'+' 页 '+'" + ds.Tables[0].Rows.Count + "'+'  件'); ");
                            Script.Append("cWeb.SetCellString(12,21," + k + ",'本页合计   15   件'); ");
                            Script.Append("cWeb.SetCellString(12,22," + k + ",'本号单  '+'" + l + "'+' 页 '+'" + ds.Tables[0].Rows.Count + "'+'  件'); ");
                            row = 2;
                            // Records on a page take second coordinates 6 to 20, which leaves 21
                            // and 22 for the footer lines.
                            u = 6;
                            headrow = 0;
                        }

                        Script.Append("cWeb.SetCellString(" + row + "," + u + "," + k + ",'" + JsStringEncode(ds.Tables[0].Rows[j]["jdjm"].ToString()) + "'); ");
                        // Within one copy, jdjm goes at row, sjhm at row+1 and sjjm at row+6. The
                        // second copy repeats these at row+11, row+12 and row+17.
                        headrow = row + 6;
                        Script.Append("cWeb.SetCellString(" + headrow + "," + u + "," + k + ",'" + JsStringEncode(ds.Tables[0].Rows[j]["sjjm"].ToString()) + "'); ");
                        headrow = row + 1;
                        Script.Append("cWeb.SetCellString(" + headrow + "," + u + "," + k + ",'" + JsStringEncode(ds.Tables[0].Rows[j]["sjhm"].ToString()) + "'); ");

                        headrow = row + 11;
                        Script.Append("cWeb.SetCellString(" + headrow + "," + u + "," + k + ",'" + JsStringEncode(ds.Tables[0].Rows[j]["jdjm"].ToString()) + "'); ");
                        headrow = row + 17;
                        Script.Append("cWeb.SetCellString(" + headrow + "," + u + "," + k + ",'" + JsStringEncode(ds.Tables[0].Rows[j]["sjjm"].ToString()) + "'); ");
                        headrow = row + 12;
                        Script.Append("cWeb.SetCellString(" + headrow + "," + u + "," + k + ",'" + JsStringEncode(ds.Tables[0].Rows[j]["sjhm"].ToString()) + "'); ");
                        u++;
                    }
               //最后一页
               if (m > 0)
               {
                   // After the loop j equals the record count, so n = count/15. When m > 0 this is
                   // l-1, the last sheet; with 37 records it is sheet 2, and the footer there says
                   // 7.
                   n = j / 15;
                   if (n == l - 1)
                   {
                       Script.Append("cWeb.SetCellString(1,21," + n + ",'本页合计   '+'" + m + "'+'   件'); ");
                       Script.Append("cWeb.SetCellString(1,22," + n + ",'本号单  '+'" + l + "'+' 页 '+'" + ds.Tables[0].Rows.Count + "'+'  件'); ");
                       Script.Append("cWeb.SetCellString(12,21," + n + ",'本页合计   '+'" + m + "'+'   件'); ");
                       Script.Append("cWeb.SetCellString(12,22," + n + ",'本号单  '+'" + l + "'+' 页 '+'" + ds.Tables[0].Rows.Count + "'+'  件'); ");
                   }
               }
               // The print option is set before the preview opens.
               Script.Append("cWeb.PrintSetSheetOpt(3);");
               Script.Append("cWeb.PrintPreview(0,0);");
            }
            // The year is read from session on every load, so a reload after removal prints
            // nothing.
            Session.Remove("zsnd");
        }
        
        /// <summary>
        /// Makes text fit in an alert by dropping CR, LF and single quotes and turning double
        /// quotes into spaces.
        /// </summary>
        public string StringToAlert(string value)
        {
            string newValue = value.Replace("\n", "");
            newValue = newValue.Replace("\r", "");
            newValue = newValue.Replace('"', ' ');
            newValue = newValue.Replace("'", "");

            return newValue;
        }

        private static string JsStringEncode(string value)
        {
            if (string.IsNullOrEmpty(value)) return "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < 0x20 || c == '\u2028' || c == '\u2029')
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }


        /// <summary>
        /// Page_Load runs only because InitializeComponent attaches it here, before the base
        /// initialisation.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            // 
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
