/*
 * Builds a client-side script of cWeb calls in PrintScript to print seat labels, eight candidates
 * per sheet. Session["kcbh_bs"] holds comma-separated values that are matched against jsbh. For
 * each value the page opens the dyzwbq_bs.cll template, adds enough sheets for the candidates, and
 * fills each candidate's sequence number, room number, candidate number and name into fixed cells.
 * It then sets the print option and opens a preview. The login call is added once, before any room
 * is processed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Admissions3
{
	public class dyzwbq_bs_print : System.Web.UI.Page
	{
		protected System.Data.DataSet dsXsInfo;

		private void Page_Load(object sender, System.EventArgs e)
		{

            // These start values are overwritten inside the loop before they are used.
            int i = 1;
            int k = 1;
            int m = 3;
            int n = 2;
            
            // Session["kcbh_bs"] must be set before this page is requested; calling ToString on a
            // missing key throws.
            string kch_list = Session["kcbh_bs"].ToString();
            

            string[] arrkch = kch_list.Split(',');
            PrintScript.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_NUMBER','LICENSE_SERIAL_KEY');");
            for (int category = 0; category < arrkch.Length; category++)
            {
                #region 
                string strsql = "";
                strsql += "select distinct a.kch,ksdd=(select dz from zs_jsjbxx where jsdm=a.jsbh),";
                strsql += "a.ksbh,xm=(select xm from zs_bbk where ksbh=a.ksbh)  from zs_bs_kcap a";
                // Candidates are matched by jsbh and ordered by candidate number, so labels come
                // out in candidate order.
                strsql=strsql+" where a.jsbh='"+arrkch[category].Replace("'","''")+"' order by a.ksbh";
                DataTable tb = new Comm().GetList(strsql).Tables[0];


                PrintScript.Append("cWeb.OpenFile('../celltemplate/dyzwbq_bs.cll','');");

          
                //如果行数<8行则增加空纸数

                int row = tb.Rows.Count/8;
                int s = tb.Rows.Count%8;

           
                // Traces: 19 rows gives row 2 and s 3, so 2 sheets are inserted and CopySheet runs
                // for sheets 1 and 2, giving 3 sheets. 16 rows gives s 0, so row drops to 1 and
                // sheets total 2. 5 rows or 0 rows add no sheets.
                if (s > 0)
                {
                    //每行都有数据
                    if (row > 0)
                        PrintScript.Append("cWeb.InsertSheet(1," + row + ");");
                 
                    for (int j1 = 1; j1 < (tb.Rows.Count / 8 + 1); j1++)
                        PrintScript.Append("cWeb.CopySheet(" + j1 + ",0);");
                        
                }
                else
                {
                    //行数是8的整倍数
                    //少插入1行
                    if (row > 0)
                    {
                        row = row - 1;
                        PrintScript.Append("cWeb.InsertSheet(1," + row + ");");
                    }
                    //如果只有一行，无须进行复制
                    for (int j2 = 1; j2 < (tb.Rows.Count / 8); j2++)
                        PrintScript.Append("cWeb.CopySheet(" + j2 + ",0);");
                       
                }
                //输出
                int d;
                for (k = 0; k < tb.Rows.Count; k++)
                {
                    // Sheet index: rows 0–7 go on sheet 0, rows 8–15 on sheet 1, and so on.
                    d = k / 8;

                    PrintScript.Append("cWeb.SetCurSheet(" + d + ");");
                    
                    if (k % 8 == 0)
                    {
                        m = 3;
                    }

                    // Numbering runs on across sheets and restarts with each room.
                    i= k + 1;
                    m = 3;
                    // Each label takes two rows. For example, k=11 gives sheet 1 and n=8: the
                    // number goes in (3,8), the room number in (5,8), the candidate number in
                    // (2,9) and the name in (7,9).
                    n = 2 + 2 * (k % 8);
                    PrintScript.Append("cWeb.SetCellString(" + m + "," + n + "," + d + ",'" + i + "'); ");

                    m = 5;
                  
                    // JsLiteral keeps database text from ending the single-quoted script string.
                    PrintScript.Append("cWeb.SetCellString(" + m + "," + n + "," + d + ",'" + JsLiteral(tb.Rows[k]["kch"].ToString()) + "'); ");

                    m = 2;
                    n = 3 + 2 * (k % 8);
                    PrintScript.Append("cWeb.SetCellString(" + m + "," + n + "," + d +  ",'" + JsLiteral(tb.Rows[k]["ksbh"].ToString()) + "'); ");

                    m = 7;
                    PrintScript.Append("cWeb.SetCellString(" + m + "," + n + "," + d +  ",'" + JsLiteral(tb.Rows[k]["xm"].ToString()) + "'); ");
                  
                }
                #endregion
                // Print option and preview are issued once per room, inside the loop.
                PrintScript.Append("cWeb.PrintSetSheetOpt(3);");
              
                PrintScript.Append("cWeb.PrintPreview(0,0);");

            }
			
		}

		private static string JsLiteral(string value)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in (value ?? ""))
			{
				if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
					sb.AppendFormat("\\u{0:x4}", (int)c);
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Removes CR, LF and single quotes and turns double quotes into spaces. For example, a"b'c
		/// becomes "a bc".
		/// </summary>
		public string StringToAlert(string value)
		{
			string style = value.Replace("\n","");
			style = style.Replace("\r","");
			style = style.Replace('\"',' ');
			style = style.Replace("\'","");
			return style;
		} 
 
 
		#region Web Form 设计器生成的代码

 
		protected override void OnInit(EventArgs e)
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

        /// <summary>
        /// Page_Load only appends to this builder; nothing in this class clears it.
        /// </summary>
        protected System.Text.StringBuilder PrintScript = new StringBuilder();
	}
}
