/*
 * Builds client-side script text that drives a page-side report object named cWeb, filling a
 * spreadsheet template with one block of cells per row of a query result. Page_Load reads the
 * query text and a year value from Session, runs the query, and appends to Script the calls that
 * open the template, add sheets, write each record's fields and open a print preview. Every value
 * is passed through JsString before it is embedded in a single-quoted script literal. The page
 * markup presumably emits Script, since nothing here writes it out.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.Admissions3
{
	public class CellReportPage : System.Web.UI.Page
	{
	
		/// <summary>
		/// Accumulates the script during Page_Load; the calls run in the order they are appended.
		/// </summary>
		protected System.Text.StringBuilder Script =new System.Text.StringBuilder();

		private void Page_Load(object sender, System.EventArgs e)
		{
			Script.Append("  cWeb.Login( '东软通用报表系统','','SERIAL-PLACEHOLDER','LICENSE-KEY-PLACEHOLDER');");
			int sheetNums;
			int colindex1 = 2;
			int colindex = 4;
			int colindex2 = 0;
			string sql="";

			// Convert.ToString yields an empty string when the session entry is missing, whereas
			// the ToString call on the next line throws.
			string zsnd=Convert.ToString(Session["zsnd"]);
			sql=Session["sql"].ToString();
			DataTable dt=new Admissions5.Component.Comm().GetList(sql).Tables[0];
			DataTable dt1=new Admissions5.Component.Comm().GetList("select dwmc from zs_dwxx").Tables[0];	
			
			Script.Append("cWeb.OpenFile('../celltemplate/fscjmc_ssaa.cll','');");
     
			// Each sheet holds 26 records, so 60 rows give 60/26 = 2 extra sheets.
			if (dt.Rows.Count>1)
			{
				sheetNums=(dt.Rows.Count)/26;
				if (sheetNums>0)
				 Script.Append("cWeb.InsertSheet(1,"+sheetNums+");");
			} 
			// Runs dt.Rows.Count/26 times, copying sheet 0 into sheets 1 through that count; with
			// fewer than 26 rows it does not run.
			for(int i=1;i<dt.Rows.Count/26+1;i++)
				Script.Append("cWeb.CopySheet("+i+",0);");

				if(dt.Rows.Count>0)
				{
				
					for(int i=0;i<dt.Rows.Count;i++)
                    {
                        // Record i lands on sheet i/26, so record 27 is on sheet 1.
                        sheetNums = i / 26;
                        Script.Append("cWeb.SetCurSheet(" + sheetNums + ");");

                        // On the first record of each sheet, the year is written and the
                        // coordinates reset, so record 26 goes back to second coordinate 4.
                        if (i % 26 == 0)
                        {
                            Script.Append("cWeb.SetCellString(2,2," + sheetNums + ",'" + JsString(zsnd) + "'); ");
                            colindex1 = 2;
                            colindex = 4;
                            colindex2 = 0;
                        }

						Script.Append("cWeb.SetCellString("+colindex1 +","+ colindex +","+ sheetNums +",'" +JsString(dt.Rows[i]["ksbh"].ToString()) +"'); ");

						// The field offsets 1, 2, 3, 6 and 9 to 13 from colindex1 skip positions
						// 4, 5, 7 and 8, which receive no value.
						colindex2 = colindex1 + 1;

						Script.Append("cWeb.SetCellString("+colindex2 +","+colindex +","+sheetNums+",'" +JsString(StringToAlert(dt.Rows[i]["xm1"].ToString()).Trim())+"'); ");

						colindex2 = colindex1 + 2;

						Script.Append("cWeb.SetCellString("+colindex2 +","+ colindex +","+sheetNums+",'" +JsString(dt.Rows[i]["ksfs"].ToString()) +"'); ");

						colindex2 = colindex1 + 3;

						Script.Append("cWeb.SetCellString("+ colindex2 +","+colindex +","+sheetNums+",'" +JsString(dt.Rows[i]["xsmc"].ToString()) +"'); ");

						colindex2 = colindex1 + 6;

						Script.Append("cWeb.SetCellString("+ colindex2 +","+colindex +","+sheetNums+",'" +JsString(dt.Rows[i]["bkzy"].ToString()) +"'); ");

						colindex2 = colindex1 + 9;

						Script.Append("cWeb.SetCellString("+ colindex2 +","+colindex +","+sheetNums+",'" +JsString(dt.Rows[i]["zzll"].ToString()) +"'); ");

						colindex2 = colindex1 + 10;

						Script.Append("cWeb.SetCellString("+ colindex2 +","+colindex +","+ sheetNums +",'" +JsString(dt.Rows[i]["wgy"].ToString()) +"'); ");

						colindex2 = colindex1 + 11;

						Script.Append("cWeb.SetCellString("+ colindex2 +","+colindex +","+ sheetNums +",'" +JsString(dt.Rows[i]["ywk1"].ToString()) +"'); ");

						colindex2 = colindex1 + 12;

						Script.Append("cWeb.SetCellString("+ colindex2 +","+ colindex +","+ sheetNums +",'" +JsString(dt.Rows[i]["ywk2"].ToString()) +"'); ");

						colindex2 = colindex1 + 13;

						Script.Append("cWeb.SetCellString("+ colindex2 +","+ colindex +","+ sheetNums +",'" +JsString(dt.Rows[i]["zf"].ToString()) +"'); ");

						// Advances the second coordinate so the next record goes one step further
						// on.
						colindex++;

				}
                    Script.Append("cWeb.PrintSetSheetOpt(3);");
                    Script.Append("cWeb.PrintPreview(0,0);"); 
				}
			// Only the year entry is cleared; the query text stays in Session.
			Session.Remove("zsnd");

		}

		/// <summary>
		/// Strips CR and LF, turns double quotes into spaces and deletes single quotes, so a"b'c
		/// becomes a bc.
		/// </summary>
		public string StringToAlert(string value)
		{
			string ret =value.Replace("\n","");
            ret = ret.Replace("\r", "");
            ret = ret.Replace('"', ' ');
            ret = ret.Replace("'", "");
            return ret;
		}

		/// <summary>
		/// Escapes text for a single-quoted script literal and hex-escapes angle brackets and
		/// ampersands; null yields an empty string.
		/// </summary>
		private static string JsString(string value)
		{
			if (value == null)
				return "";
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
			foreach (char c in value)
			{
				switch (c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\'': sb.Append("\\'"); break;
					case '"': sb.Append("\\\""); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '<': sb.Append("\\x3c"); break;
					case '>': sb.Append("\\x3e"); break;
					case '&': sb.Append("\\x26"); break;
					default:
						if (c < ' ' || c == '\u2028' || c == '\u2029')
							sb.AppendFormat("\\u{0:x4}", (int)c);
						else
							sb.Append(c);
						break;
				}
			}
			return sb.ToString();
		}

		#region Web 窗体设计器生成的代码

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的
			//
			this.InitializeComponent();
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
