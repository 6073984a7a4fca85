/*
 * Prints a candidate table for each room number in Session["kcqkxxb_bs"], which ExamRoomStatusList
 * fills with the ticked values. For each room the page queries the arranged candidates joined to
 * zs_bbk and opens the dykcqkxxb_bs.cll template. It writes a title with the room number and the
 * room address on sheet 0, then adds sheets at 20 candidates each. Each candidate gets eleven
 * cells in one row: running number, candidate number, name, sex, ID number, department, major,
 * supervisor, foreign language, and the first and second subject. Everything is appended to
 * PrintScript as cWeb calls, ending in a print option and a preview for each room.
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
	public class kcqkxxb_bs_print : System.Web.UI.Page
	{
		protected System.Data.DataSet dsXsInfo;

		private void Page_Load(object sender, System.EventArgs e)
		{

            // l is the running number; it is reset to 1 for each room.
            int l = 1;
            int m = 2;
            int n = 4;

            int xh = 0;
            
            // The session value must exist; calling ToString on a missing key throws.
            string kch_list = Session["kcqkxxb_bs"].ToString();
            

            string[] arrkch = kch_list.Split(',');
            PrintScript.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_NUMBER','LICENSE_SERIAL_KEY');");
            for (int category = 0; category < arrkch.Length; category++)
            {
                #region 
                string strsql = "";
                // xb is 男 only when xbm is '1'. Any other value, including null through isnull,
                // gives 女.
                strsql += "select distinct a.ksbh,b.xm,case when isnull(b.xbm,'0')='1' then '男' else '女' end xb,";
                // Each subject column joins the code and the name, for example wgym+wgymc.
                strsql +="b.zjhm,b.bkyxsmc,b.bkzymc,b.bkbdxm,b.wgym+b.wgymc wgymc,b.ywk1m+b.ywk1mc ywk1mc,";
                strsql += "b.ywk2m+b.ywk2mc ywk2mc from zs_bs_kcap a,zs_bbk b";
                // Here the value is matched against kch, and its quotes are doubled.
                strsql=strsql+" where a.ksbh=b.ksbh and a.kch='"+arrkch[category].Replace("'","''")+"'";
                DataTable tb = new Comm().GetList(strsql).Tables[0];


                PrintScript.Append("cWeb.OpenFile('../celltemplate/dykcqkxxb_bs.cll','');");
                
                string kch=arrkch[category];
                // The address comes from the first arrangement row for that room number.
                string ksdd = new Comm().ExecuteScalar("select dz from zs_jsjbxx where jsdm=(select top 1 jsbh from zs_bs_kcap where kch='"+arrkch[category].Replace("'","''")+"')");
                // Title and address are always written to sheet 0.
                PrintScript.Append("cWeb.SetCellString(2,1,0,'第" + JsLiteral(kch) + "考场准考情况表'); ");
                PrintScript.Append("cWeb.SetCellString(2,2,0,'" + JsLiteral(ksdd) + "'); ");
                
                //如果行数<20行则增加空纸数
                int row = tb.Rows.Count / 20; 
                int s = tb.Rows.Count %20;
                
                    
                // Traces: 45 candidates give row 2 and s 5, so 2 sheets are inserted and copies
                // run for sheets 1 and 2, giving 3 sheets. 40 candidates give s 0, so row drops to
                // 1 and sheets total 2. 20 or fewer candidates add no sheets.
                if (s > 0)
                {
                    //每行都有数据
                    if (row > 0)
                        PrintScript.Append("cWeb.InsertSheet(1," + row + ");");

                    for (int j1 = 1; j1 < (tb.Rows.Count / 20 + 1); j1++)
                        PrintScript.Append("cWeb.CopySheet(" + j1 + ",0);");
                  
                }
                else
                {
                    //行数是20的整倍数
                    //少插入1行
                    if (row > 0)
                    {
                        row = row - 1;
                        PrintScript.Append("cWeb.InsertSheet(1," + row + ");");
                    }
                    //如果只有一行，无须进行复制
                    for (int j2 = 1; j2 < (tb.Rows.Count / 20); j2++)
                        PrintScript.Append("cWeb.CopySheet(" + j2 + ",0);");
                   
                }
                //输出
                int d = 1;
                l = 1;

                for (int d1 = 0; d1 < tb.Rows.Count; d1++)
                {
                    // d is the sheet index, 20 candidates per sheet.
                    d = d1 / 20;

                    PrintScript.Append("cWeb.SetCurSheet(" + d + ");");
                    
                    // Each new sheet starts writing at column 2, row 4.
                    if (d1 % 20 == 0)
                    {
                        m = 2;n = 4;xh = 0;
                    }
                    // Candidate d1 is written in row 4 + d1%20, columns 2 to 12. For example,
                    // d1=25 goes on sheet 1, row 9, with number 26.
                    PrintScript.Append("cWeb.SetCellString(" + m + "," + n + "," + d + ",'" + l + "'); ");
                    // xh is the column offset from m for each field.
                    xh =m +1;
                    PrintScript.Append("cWeb.SetCellString(" + xh + "," + n + "," + d + ",'" + JsLiteral(tb.Rows[d1]["ksbh"].ToString()) + "'); ");
                   
                    xh = m+2;
                    PrintScript.Append("cWeb.SetCellString(" + xh + "," + n + "," + d + ",'" + JsLiteral(tb.Rows[d1]["xm"].ToString()) + "'); ");
                    
                    xh = m +3;
                    PrintScript.Append("cWeb.SetCellString(" + xh + "," + n + "," + d + ",'" + JsLiteral(tb.Rows[d1]["xb"].ToString()) + "'); ");
                    
                    xh =m +4;
                    PrintScript.Append("cWeb.SetCellString(" + xh + "," + n + "," + d + ",'" + JsLiteral(tb.Rows[d1]["zjhm"].ToString()) + "'); ");
                   
                    xh =m +5;
                    PrintScript.Append("cWeb.SetCellString(" + xh + "," + n + "," + d + ",'" + JsLiteral(tb.Rows[d1]["bkyxsmc"].ToString()) + "'); ");
                   
                    xh =m +6;
                    PrintScript.Append("cWeb.SetCellString(" + xh + "," + n  + "," + d + ",'" + JsLiteral(tb.Rows[d1]["bkzymc"].ToString()) + "'); ");
                   
                    xh = m +7;
                    PrintScript.Append("cWeb.SetCellString(" + xh + "," + n + "," + d + ",'" + JsLiteral(tb.Rows[d1]["bkbdxm"].ToString()) + "'); ");
                   
                    xh =m +8;
                    PrintScript.Append("cWeb.SetCellString(" + xh + "," + n + "," + d + ",'" + JsLiteral(tb.Rows[d1]["wgymc"].ToString()) + "'); ");
                    
                    xh = m +9;
                    PrintScript.Append("cWeb.SetCellString(" + xh + "," + n + "," + d + ",'" + JsLiteral(tb.Rows[d1]["ywk1mc"].ToString()) + "'); ");
                   
                    xh =m +10;
                    PrintScript.Append("cWeb.SetCellString(" + xh + "," + n + "," + d + ",'" + JsLiteral(tb.Rows[d1]["ywk2mc"].ToString()) + "'); ");
                    
                    // n moves to the next row and l to the next number.
                    n = n + 1;
                    l =l + 1;

               
                }
            #endregion
            // Still inside the room loop, so each room gets its own print option and preview.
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
		/// Removes CR, LF and single quotes, and replaces double quotes with spaces.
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
        /// Collects every cWeb call built during Page_Load.
        /// </summary>
        protected System.Text.StringBuilder PrintScript = new StringBuilder();
	}
}
