/*
 * Builds a JavaScript command script that fills a client-side cell report and opens its print
 * preview. The rows come from the query text that Session["sql"] holds. Page_Load does all the
 * work on each request. It makes a title from two scalar values read from zs_dwxx, lays the rows
 * out 31 per sheet with 21 columns each, and passes every cell value through JsEncode before
 * placing it in a single-quoted script literal. StringToAlert also cleans the xm1 column. The
 * script collects in ScriptBuffer in the order the commands are meant to run on the client.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing.Imaging; 
using Admissions5.Component;
using System.Text;
using System.Data.SqlClient;
using Admissions5.SystemFramework;
using Wuqi.Webdiyer;

namespace Web.Admissions3
{
	public class dycscjmc_ss1 : System.Web.UI.Page
	{
		/// <summary>
		/// Holds the client script, one statement per Append: the template is opened before any
		/// sheet commands, and cell writes are appended only after the sheets have been inserted.
		/// </summary>
		protected System.Text.StringBuilder ScriptBuffer=new StringBuilder();

		

		private void Page_Load(object sender, System.EventArgs e)
		{
            int rs,i;
            // iLeft and iTop are the cell cursor. Column 2 is the first data column and row 5 the
            // first data row of each sheet, and both are reset whenever a new sheet starts.
            int iLeft=2;
            int iTop=5;
            int icol=0;
            string dqnd="";
            // The title joins the dwmc value, the zsnd value and a fixed suffix, each value read
            // from zs_dwxx with its own query.
            string dwmc=(new Comm().ExecuteScalar("select dwmc from zs_dwxx")+new Comm().ExecuteScalar("select zsnd from zs_dwxx")+"年硕士研究生初试考生名册");
            // Session["sql"] must already hold the full query text, because a missing entry makes
            // ToString throw before any script is built.
            dqnd=Session["sql"].ToString();

            ScriptBuffer.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_USER','LICENSE_KEY');");

            DataTable dtx=new Comm().GetList(dqnd).Tables[0];
            DataTable dtdwmc=new Comm().GetList("select dwmc from zs_dwxx").Tables[0];

            ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/cscjs_ss.cll','');");
            if (dtx.Rows.Count>1)
            {
                // rs is the number of extra sheets. For example, 70 rows give rs = 2, so sheets 0
                // to 2 hold rows 0-30, 31-61 and 62-69.
                rs=dtx.Rows.Count/31;
                if (rs>0)
                    ScriptBuffer.Append("cWeb.InsertSheet(1,"+rs+");");
            }

            // Issues CopySheet(i,0) for each added sheet index i from 1 to rows/31. With fewer
            // than 31 rows the loop body never runs.
            for (i=1;i<dtx.Rows.Count/31+1;i++)
            {
                ScriptBuffer.Append("cWeb.CopySheet("+i+",0);");
            }

            // With no rows only the login and template commands are emitted, and no print preview
            // is requested.
            if (dtx.Rows.Count>0)
            {
                for(i=0;i<dtx.Rows.Count;i++)
                {
                    // Integer division maps the row index to its sheet: row 45 goes to sheet 1,
                    // and i%31 == 0 marks the first row of a sheet.
                    int sheet=i/31;
                    ScriptBuffer.Append("cWeb.SetCurSheet("+sheet +");");
                    if (i%31==0)
                    {
                        // Writes the title into cell (2,2) once per sheet and puts the cursor back
                        // at column 2, row 5, so each sheet's rows fill rows 5 to 35.
                        ScriptBuffer.Append("cWeb.SetCellString(2,2,"+sheet+",'"+JsEncode(dwmc)+"'); ");
                        iLeft = 2;
                        iTop = 5;
                        icol = 0;
                    }
                    ScriptBuffer.Append("cWeb.SetCellString("+iLeft+","+iTop+","+sheet+",'"+JsEncode(dtx.Rows[i]["ksbh"].ToString())+"'); ");
                    // Columns run from iLeft to iLeft+20, that is columns 2 to 22, in a fixed
                    // column order. icol only holds the column for the next write.
                    icol = iLeft+1;
                    // xm1 goes through StringToAlert before Trim and JsEncode, so for this column
                    // only, line breaks and apostrophes are removed instead of escaped.
                    ScriptBuffer.Append("cWeb.SetCellString("+icol+","+iTop+","+sheet+",'"+JsEncode(StringToAlert(dtx.Rows[i]["xm1"].ToString()).Trim())+"'); ");
                    icol = iLeft+2;
                    ScriptBuffer.Append("cWeb.SetCellString("+icol+","+iTop+","+sheet+",'"+JsEncode(dtx.Rows[i]["xb"].ToString())+"'); ");
                    icol = iLeft+3;
                    ScriptBuffer.Append("cWeb.SetCellString("+icol+","+iTop+","+sheet+",'"+JsEncode(dtx.Rows[i]["mz"].ToString())+"'); ");
                    icol = iLeft+4;
                    ScriptBuffer.Append("cWeb.SetCellString("+icol+","+iTop+","+sheet+",'"+JsEncode(dtx.Rows[i]["hkszd"].ToString().Trim())+"'); ");
                    icol = iLeft+5;
                    ScriptBuffer.Append("cWeb.SetCellString("+icol+","+iTop+","+sheet+",'"+JsEncode(dtx.Rows[i]["zzmm"].ToString())+"'); ");
                    icol = iLeft+6;
                    ScriptBuffer.Append("cWeb.SetCellString("+icol+","+iTop+","+sheet+",'"+JsEncode(dtx.Rows[i]["ksly"].ToString())+"'); ");
                    icol = iLeft+7;
                    ScriptBuffer.Append("cWeb.SetCellString("+icol+","+iTop+","+sheet+",'"+JsEncode(dtx.Rows[i]["xsmc"].ToString())+"'); ");
                    icol = iLeft+8;
                    ScriptBuffer.Append("cWeb.SetCellString("+icol+","+iTop+","+sheet+",'"+JsEncode(dtx.Rows[i]["bkzy"].ToString())+"'); ");
                    icol = iLeft+9;
                    ScriptBuffer.Append("cWeb.SetCellString("+icol+","+iTop+","+sheet+",'"+JsEncode(dtx.Rows[i]["yjfx"].ToString())+"'); ");
                    icol = iLeft+10;
                    ScriptBuffer.Append("cWeb.SetCellString("+icol+","+iTop+","+sheet+",'"+JsEncode(dtx.Rows[i]["ksfs"].ToString())+"'); ");
                    icol = iLeft+11;
                    ScriptBuffer.Append("cWeb.SetCellString("+icol+","+iTop+","+sheet+",'"+JsEncode(dtx.Rows[i]["byyx"].ToString())+"'); ");
                    icol = iLeft+12;
                    ScriptBuffer.Append("cWeb.SetCellString("+icol+","+iTop+","+sheet+",'"+JsEncode(dtx.Rows[i]["byzymc"].ToString())+"'); ");
                    icol = iLeft+13;
                    ScriptBuffer.Append("cWeb.SetCellString("+icol+","+iTop+","+sheet+",'"+JsEncode(dtx.Rows[i]["xl"].ToString())+"'); ");
                    icol = iLeft+14;
                    ScriptBuffer.Append("cWeb.SetCellString("+icol+","+iTop+","+sheet+",'"+JsEncode(dtx.Rows[i]["xw"].ToString())+"'); ");
                    icol = iLeft+15;
                    ScriptBuffer.Append("cWeb.SetCellString("+icol+","+iTop+","+sheet+",'"+JsEncode(dtx.Rows[i]["zzll"].ToString())+"'); ");
                    icol = iLeft+16;
                    ScriptBuffer.Append("cWeb.SetCellString("+icol+","+iTop+","+sheet+",'"+JsEncode(dtx.Rows[i]["wgy"].ToString())+"'); ");
                    icol = iLeft+17;
                    ScriptBuffer.Append("cWeb.SetCellString("+icol+","+iTop+","+sheet+",'"+JsEncode(dtx.Rows[i]["ywk1"].ToString())+"'); ");
                    icol = iLeft+18;
                    ScriptBuffer.Append("cWeb.SetCellString("+icol+","+iTop+","+sheet+",'"+JsEncode(dtx.Rows[i]["ywk2"].ToString())+"'); ");
                    icol = iLeft+19;
                    ScriptBuffer.Append("cWeb.SetCellString("+icol+","+iTop+","+sheet+",'"+JsEncode(dtx.Rows[i]["zf"].ToString())+"'); ");
                    icol = iLeft+20;
                    ScriptBuffer.Append("cWeb.SetCellString("+icol+","+iTop+","+sheet+",'"+JsEncode(dtx.Rows[i]["xxgzdw"].ToString())+"'); ");
                    // Moves to the next row. The reset at the start of each sheet keeps iTop
                    // between 5 and 35.
                    iTop++;
                 }
                // Print setup and preview are appended once, after every row has been written.
                ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
                ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
			}
	
		}
        /// <summary>
        /// Removes CR and LF, turns double quotes into spaces and drops apostrophes. For example,
        /// O"Ne'il with a trailing CR LF becomes "O Neil". Null input throws at the first Replace.
        /// </summary>
        public string  StringToAlert(string value)
        {
            string str=value.Replace("\n", "");
            str = str.Replace("\r", "");
            str = str.Replace('\"', ' ');
            str = str.Replace("'", "");
            return str;
        }

        private static string JsEncode(string value)
        {
            if (value == null)
                return "";
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

		#region Web 窗体设计器生成的代码

		/// <summary>
		/// Hooks Page_Load to the Load event, then runs the base Init.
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
