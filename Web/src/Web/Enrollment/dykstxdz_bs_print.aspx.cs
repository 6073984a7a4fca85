/*
 * Builds a client script that drives a report control, cWeb, to fill and preview a label template.
 * Page_Load takes a SQL query from the session and runs it through Comm().GetList. It opens the
 * template, prepares one sheet per six rows and writes five fields of each row into cells. It then
 * starts print preview and clears the session entry, with every row value escaped by JsString
 * first.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;

namespace Web.Enrollment
{
	public class dykstxdz_bs_print : System.Web.UI.Page
	{
		/// <summary>
		/// Holds the script text; ASP.NET creates a new page object per request, so each request
		/// starts with an empty buffer.
		/// </summary>
		protected StringBuilder ScriptBuffer=new StringBuilder();
		

	

		private void Page_Load(object sender, System.EventArgs e)
		{
            // 在此处放置用户代码以初始化页面
			DataSet ds;
			int i;
		    int m=2;
		    int n=2;
		    int m1=0;
		    int n1=0;
		    int j,k,l,g;
		    // The query is removed after the print, so a reload prints nothing.
		    if(Session["dykstxdz_bs"]==null)
		        return;
		    string sql=Session["dykstxdz_bs"].ToString();
            ScriptBuffer.Append("  cWeb.Login( '东软通用报表系统','','SERIAL_PLACEHOLDER','LICENSE_KEY_PLACEHOLDER');");
			ds=new Comm().GetList(sql);
			if(ds.Tables[0].Rows.Count>0)
			{
				
				ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/dykstxdz_bs.cll','');");
				// j counts full groups of six and g the remainder. For 13 rows, j=2 and g=1, so
				// InsertSheet gets 2 and k runs from 1 to 2. For 12 rows, j drops to 1 and k runs
				// only 1. Either way this matches the highest sheet index that i/6 reaches.
				j=ds.Tables[0].Rows.Count/6;
				g=ds.Tables[0].Rows.Count%6;
				if(g>0)
				{
					if(j>0)
						ScriptBuffer.Append("cWeb.InsertSheet(1,"+j+");");
				
					for(k=1;k<ds.Tables[0].Rows.Count/6+1;k++)
					ScriptBuffer.Append("cWeb.CopySheet("+k+",0);");
				}
				else
				{
                    if (j > 0)
                    {
                        j = j - 1;
                        ScriptBuffer.Append("cWeb.InsertSheet(1," + j + ");");
                    }
					for(k=1;k<ds.Tables[0].Rows.Count/6;k++)
						ScriptBuffer.Append("cWeb.CopySheet("+k+",0);");
				}
				
				for(i=0;i<ds.Tables[0].Rows.Count;i++)
				{
					l=i/6;
					ScriptBuffer.Append("cWeb.SetCurSheet("+l+");");
					m=2;
					// Each label's offsets step by five per position within its sheet; for i=9,
					// i%6 is 3, so the fields land at 17, 18 and 20.
					n=2+i%6*5;
					ScriptBuffer.Append("cWeb.SetCellString("+m+","+n+","+l+",'"+JsString(ds.Tables[0].Rows[i]["yzbm"].ToString())+"'); ");
					m1=10;
                    n1 = 2 + i % 6 * 5;
					ScriptBuffer.Append("cWeb.SetCellString("+m1+","+n1+","+l+",'考生编号:"+JsString(ds.Tables[0].Rows[i]["ksbh"].ToString())+"'); ");
					m=2;
					n=3+i%6*5;
					ScriptBuffer.Append("cWeb.SetCellString("+m+","+n+","+l+",'"+JsString(ds.Tables[0].Rows[i]["txdz"].ToString())+"'); ");
					m=5;
					n=5+i%6*5;
					ScriptBuffer.Append("cWeb.SetCellString("+m+","+n+","+l+",'"+JsString(ds.Tables[0].Rows[i]["xm"].ToString())+" <收>'); ");
					m1=2;
					n1=5+i%6*5;
					ScriptBuffer.Append("cWeb.SetCellString("+m1+","+n1+","+l+",'电话:"+JsString(ds.Tables[0].Rows[i]["yddh"].ToString())+"'); ");
				}
					ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
					ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
				
			}		
		    Session.Remove("dykstxdz_bs");
		}
		
		/// <summary>
		/// Strips line breaks and single quotes and turns double quotes into spaces.
		/// </summary>
		public string StringToAlert(string value)
		{
			string iS = value.Replace("\n", "");
			iS = iS.Replace("\r", "");
			iS = iS.Replace('"',' ');
			iS = iS.Replace("'","");
			return iS;
		}

		private static string JsString(string value)
		{
			StringBuilder sb = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				switch (c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\'': sb.Append("\\'"); break;
					case '"': sb.Append("\\\""); break;
					case '<': case '>': case '&': case '\u2028': case '\u2029':
						sb.Append("\\u").Append(((int)c).ToString("x4")); break;
					default:
						if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
						else sb.Append(c);
						break;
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
