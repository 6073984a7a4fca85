/*
 * Builds a script of cWeb calls that fills a spreadsheet template with per-row statistics from the
 * abmdtjqkb_ss_proc stored procedure and then opens a print preview. Page_Load runs the procedure
 * for the year held in Session["nd"] and reads header texts from zs_dwxx. It then adds enough
 * sheets to hold 31 records each and writes each record across one row of its sheet. Text values
 * pass through JsString before they go inside quoted script literals. The script is only collected
 * in ScriptBuffer, which is protected so the .aspx markup, a subclass of this page, can write it
 * out.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;

namespace Web.Enrollment
{
    public class dybmdtjb_ss_print : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the cWeb statements in the order they are meant to run: login, open template, add
        /// sheets, fill cells, then print settings and preview.
        /// </summary>
        protected System.Text.StringBuilder ScriptBuffer = new System.Text.StringBuilder();
        /// <summary>
        /// Result of the stored procedure; Tables[0] gives one record per printed row, and each
        /// field is read by column name below.
        /// </summary>
        protected System.Data.DataSet ReportData;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // j is the first column of a record (2), m is the row for the next record (7), and n
            // is the column of the field being written; all three are reset at the start of each
            // sheet.
            int i;
            int j=2;
            int m=7;
            int n=0;

            ScriptBuffer.Append("  cWeb.Login( '示例通用报表系统','','YOUR_SERIAL','YOUR_LICENSE_KEY');");

            int a,b,c,e0;

            SqlParameter[] parameters = new SqlParameter[]
					{
						new SqlParameter("@nd",SqlDbType.VarChar),   
					};

            // Session["nd"] supplies the @nd argument; if the key is missing, ToString on null
            // throws before any query runs.
            parameters[0].Value = Session["nd"].ToString();

            ReportData = new Comm().ExecuteStored("abmdtjqkb_ss_proc",parameters);
            // Only row 0 of zs_dwxx is read, and only when a sheet header is written, so an empty
            // zs_dwxx causes a failure only when the procedure returned records.
            DataTable dt = new Comm().GetList("select dwmc,zsnd,fzr from zs_dwxx").Tables [0 ];

            ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/abmdtjqkb_ss.cll','');");
            // With zero or one record, the template's single sheet is enough, so no sheets are
            // added.
            if(this.ReportData.Tables[0].Rows.Count>1)//如果记录数多余1
            {
                // a becomes the number of sheets to add beyond the first. For example, 70 records
                // give a=2 and e0=8, so there are three sheets; 62 records give a=2 and e0=0,
                // which is reduced to 1, so there are two full sheets; 20 records give a=0, and
                // nothing is inserted.
                a=this.ReportData.Tables[0].Rows.Count/31;
                e0=this.ReportData.Tables[0].Rows.Count%31;//每31行分一页
                if(e0==0)
                    a=a-1;
                if(a>0)
                    ScriptBuffer.Append("cWeb.InsertSheet(1,"+a+");");
                // Each added sheet index b, from 1 to a, is passed to CopySheet together with
                // sheet 0.
                for(b=1;b<=a;b++)//添加页数
                    ScriptBuffer.Append("cWeb.CopySheet("+b+",0);");
            }

            for(i=0;i<this.ReportData.Tables[0].Rows.Count;i++)
            {
                // c is the zero-based sheet for record i: records 0–30 go to sheet 0 and records
                // 31–61 to sheet 1.
                c=i/31;//每页存放31条数据
                ScriptBuffer.Append("cWeb.SetCurSheet("+c+");");
                // The first record of each sheet resets the column and row counters and writes
                // that sheet's header cells.
                if (i % 31 == 0)
                {
                    j = 2;
                    m = 7;
                    n = 0;

                    // Title cell (2,2) joins dwmc and zsnd with a fixed suffix; cells (3,3) and
                    // (10,3) receive dwmc and fzr.
                    ScriptBuffer.Append("cWeb.SetCellString(2,2," + c + ",'" + JsString(dt.Rows[0]["dwmc"].ToString() + dt.Rows[0]["zsnd"].ToString()) + "年招收攻读硕士学位研究生报考情况统计表(报名点统计)'); ");
                    ScriptBuffer.Append("cWeb.SetCellString(3,3," + c + ",'" + JsString(dt.Rows[0]["dwmc"].ToString()) + "'); ");
                    ScriptBuffer.Append("cWeb.SetCellString(10,3," + c + ",'" + JsString(dt.Rows[0]["fzr"].ToString()) + "'); ");
                
                }

                // A record fills row m from column j=2 through column j+30=32, with one column per
                // field in the order below; record i=33 is the third on sheet 1 and writes row 9.
                ScriptBuffer.Append("cWeb.SetCellString(" + j + "," + m + "," + c + ",'" + JsString(ReportData.Tables[0].Rows[i]["bmddm"].ToString()) + "'); ");
                n = j + 1;
                ScriptBuffer.Append("cWeb.SetCellString(" + n + "," + m + "," + c + ",'" + JsString(ReportData.Tables[0].Rows[i]["bmdmc"].ToString()) + "'); ");
                n = j + 2;
                ScriptBuffer.Append("cWeb.SetCellString(" + n + "," + m + "," + c + ",'" + JsString(ReportData.Tables[0].Rows[i]["bmrs"].ToString()) + "'); ");
                n = j + 3;
                ScriptBuffer.Append("cWeb.SetCellString(" + n + "," + m + "," + c + ",'" + JsString(ReportData.Tables[0].Rows[i]["brs"].ToString()) + "'); ");
                n = j + 4;
                // From grs onward, the values go into SetCellDouble unquoted and unescaped, so
                // they enter the script as number literals taken directly from ToString.
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["grs"].ToString() + "); ");
                n = j + 5;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["nl25yxrs"].ToString() + "); ");
                n = j + 6;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["nl26to35rs"].ToString() + "); ");
                n = j + 7;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["nl35ysrs"].ToString() + "); ");
                n = j + 8;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["zgdyrs"].ToString() + "); ");
                n = j + 9;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["gqtyrs"].ToString() + "); ");
                n = j + 10;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["qtmmrs"].ToString() + "); ");
                n = j + 11;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["xjrs"].ToString() + "); ");
                n = j + 12;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["kjryrs"].ToString() + "); ");
                n = j + 13;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["gxjsrs"].ToString() + "); ");
                n = j + 14;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["zjjsrs"].ToString() + "); ");
                n = j + 15;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["qtzzrs"].ToString() + "); ");
                n = j + 16;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["yjbkrs"].ToString() + "); ");
                n = j + 17;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["cryjbkrs"].ToString() + "); ");
                n = j + 18;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["qtryrs"].ToString() + "); ");
                n = j + 19;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["qgtkrs"].ToString() + "); ");
                n = j + 20;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["tjmsrs"].ToString() + "); ");
                n = j + 21;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["ddksrs"].ToString() + "); ");
                n = j + 22;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["gsglsslkrs"].ToString() + "); ");
                n = j + 23;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["flsslkrs"].ToString() + "); ");
                n = j + 24;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["qjjhrs"].ToString() + "); ");
                n = j + 25;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["yzjhrs"].ToString() + "); ");
                n = j + 26;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["ncjyssrs"].ToString() + "); ");
                n = j + 27;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["ssmzjhrs"].ToString() + "); ");
                n = j + 28;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["yjsrs"].ToString() + "); ");
                n = j + 29;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["bkrs"].ToString() + "); ");
                n = j + 30;
                ScriptBuffer.Append("cWeb.SetCellDouble(" + n + "," + m + "," + c + "," + ReportData.Tables[0].Rows[i]["tdxlrs"].ToString() + "); ");
                // Moves to the next row; after 31 records m reaches 38 and is reset at the next
                // sheet.
                m = m + 1;
            }

            // Print options and the preview are emitted once, after all sheets are filled; with no
            // records, the script still opens the template and previews it.
            ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
            ScriptBuffer.Append("cWeb.PrintPreview(0,0);");

        }

        #region 字符过滤
        /// <summary>
        /// Removes CR and LF, turns double quotes into spaces and drops single quotes, so a"b'c
        /// followed by a newline becomes a bc.
        /// </summary>
        public string StringToAlert(string value)
        {
            string tmp = value.Replace("\n","");            
            tmp = tmp.Replace("\r","");
            tmp = tmp.Replace('"',' ');
            tmp = tmp.Replace("'", "");
            return tmp;
        }

        private static string JsString(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '\'': sb.Append("\\'"); break;
                    case '"': sb.Append("\\\""); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '<': sb.Append("\\u003c"); break;
                    case '>': sb.Append("\\u003e"); break;
                    case '&': sb.Append("\\u0026"); break;
                    default:
                        if (ch < ' ' || ch == '\u2028' || ch == '\u2029')
                            sb.Append("\\u").Append(((int)ch).ToString("x4"));
                        else
                            sb.Append(ch);
                        break;
                }
            }
            return sb.ToString();
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so Page_Load is attached to Load before
        /// that event is raised.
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
