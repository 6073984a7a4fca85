/*
 * Builds a client script that fills and previews a cWeb spreadsheet template with the rows of the
 * query that the statistics page left in Session["dyyxbktjb_bs"]. Page_Load runs that query, then
 * adds template sheets based on how many blocks of 55 rows there are. It writes each row into
 * columns 2 to 11 of its sheet, starting at row 4, and ends with print preview. The session entry
 * is removed once the script is built.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Enrollment
{
	public class dyyxbktjb_bs_print : System.Web.UI.Page
	{	
        protected DataSet Records;
        /// <summary>
        /// Collects every cWeb call made in Page_Load as one script text.
        /// </summary>
        protected StringBuilder ScriptBuffer=new StringBuilder();
		private void Page_Load(object sender, System.EventArgs e)
		{
            // The query is removed after the print, so a page opened directly or reloaded prints nothing.
            if(Session["dyyxbktjb_bs"]==null)
                return;
            ScriptBuffer.Append("  cWeb.Login( '示例授权用户','','LICENSE_ID','LICENSE-KEY-PLACEHOLDER');");
            int m,n,j,l;            
            string strSql=Session["dyyxbktjb_bs"].ToString();
            Records=new Comm().GetList(strSql);
            // The title is the zsnd value of zs_dwxx joined to a fixed caption.
            string sdwmc=new Comm().ExecuteScalar("select zsnd+'年度招收攻读博士学位研究生考生统计表' from zs_dwxx");
            ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/yxbkqkb_bs.cll','');");
            //插入sheet表
            if(Records.Tables[0].Rows.Count>1)
            {
               
                // One extra sheet is asked for per full block of 55 rows. For 120 rows, j is 2,
                // and sheets 1 and 2 are then filled by copying sheet 0.
                j=Records.Tables[0].Rows.Count/55;//总记录/55=sheet的份数
                ScriptBuffer.Append("cWeb.InsertSheet(1," + j + ");");
            }  
            for(m=1;m<=Records.Tables[0].Rows.Count/55;m++)
                ScriptBuffer.Append("cWeb.CopySheet(" + m + ",0);");
            l=0;
            int iQh=1;
            for(m = 0;m < Records.Tables[0].Rows.Count;m++)
            {
                // Row m goes to sheet m/55. For 120 rows, rows 0–54 land on sheet 0, rows 55–109
                // on sheet 1 and rows 110–119 on sheet 2.
                n=m/55;
                ScriptBuffer.Append("cWeb.SetCurSheet("+n+");");
                //标题
                ScriptBuffer.Append("cWeb.SetCellString(2,2,"+n+",'" + sdwmc + "'); ");
                ScriptBuffer.Append("cWeb.SetCellString(19,3,"+n+",'" + DateTime.Now.ToString("yyyy-MM-dd") + "'); ");
                // Each new sheet restarts at spreadsheet row 4, so row 55 is written to row 4 of
                // sheet 1.
                if(m%55==0)
                    l=4;
                // Values are placed inside single-quoted script strings; the names pass through
                // StringToAlert, which drops the quotes that would end the string early.
                ScriptBuffer.Append("cWeb.SetCellString(2," + l + "," + n + ",'" + StringToAlert(Records.Tables[0].Rows[m]["bkyxsmc"].ToString()) + "'); ");
                ScriptBuffer.Append("cWeb.SetCellString(3," + l + "," + n + ",'" + StringToAlert(Records.Tables[0].Rows[m]["bkzymc"].ToString()) + "'); ");
                ScriptBuffer.Append("cWeb.SetCellString(4," + l + "," + n + ",'" + StringToAlert(Records.Tables[0].Rows[m]["bkbdxm"].ToString()) + "'); ");
                // The count columns are written without filtering, and an empty count stays a
                // blank cell.
                ScriptBuffer.Append("cWeb.SetCellString(5," + l + "," + n + ",'" + Records.Tables[0].Rows[m]["bkrs"].ToString().Trim() + "'); ");
                ScriptBuffer.Append("cWeb.SetCellString(6," + l + "," + n + ",'" + Records.Tables[0].Rows[m]["pt"].ToString() + "'); ");
                ScriptBuffer.Append("cWeb.SetCellString(7," + l + "," + n + ",'" + Records.Tables[0].Rows[m]["wp"].ToString() + "'); ");
                ScriptBuffer.Append("cWeb.SetCellString(8," + l + "," + n + ",'" + Records.Tables[0].Rows[m]["bx"].ToString() + "'); ");
                ScriptBuffer.Append("cWeb.SetCellString(9," + l + "," + n + ",'" + Records.Tables[0].Rows[m]["yj"].ToString() + "'); ");
                ScriptBuffer.Append("cWeb.SetCellString(10," + l + "," + n + ",'" + Records.Tables[0].Rows[m]["sbld"].ToString() + "'); ");
                ScriptBuffer.Append("cWeb.SetCellString(11," + l + "," + n + ",'" + Records.Tables[0].Rows[m]["tqgb"].ToString() + "'); ");
                       
                l++;
            }   
            // Page options are set before preview, and the session entry is removed only after the
            // whole script is built.
            ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
            ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
            Session.Remove("dyyxbktjb_bs");
		}
        /// <summary>
        /// 表达式过滤
        /// </summary>
        /// <param name="value">表达式</param>
        /// <returns>过滤后表达式</returns>
        public string StringToAlert(string value)
        {
            // Line breaks are removed, double quotes become spaces and single quotes are dropped
            // before JavaScript encoding escapes what remains. For example, A'B"C with a trailing
            // newline becomes AB C.
            string temp=value.Replace("\n","");
            temp=temp.Replace("\r","");
            temp=temp.Replace('"',' ');
            temp=temp.Replace("'","");
            return HttpUtility.JavaScriptStringEncode(temp);
        }
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Calls base.OnInit after InitializeComponent, so the Load handler is attached before
			// the Load event fires.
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
