/*
 * Builds, on page load, a client-side script that fills a spreadsheet report template with roster
 * rows and opens a print preview. Page_Load runs the query held in session, lays rows out 31 per
 * sheet, and appends one cell-write call per field to ScriptBuilder. Every value passes through
 * JsText so it can sit inside a single-quoted script string; the name field is first stripped by
 * StringToAlert. OnInit hooks Page_Load to the Load event, so nothing runs without that wiring.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;

namespace Web.Admissions3
{
	/// <summary>
	///电子印刷版一志愿
	/// </summary>
	public class AdmissionRosterExportPage : System.Web.UI.Page
	{


		/// <summary>
		/// Collects the generated statements in call order; login and OpenFile must come first,
		/// since the sheet and cell calls act on the opened template.
		/// </summary>
		protected System.Text.StringBuilder ScriptBuilder = new StringBuilder();
		private  void Page_Load(object sender, System.EventArgs e)
		{

			int k,wzc;
			int zdh=2;
			int szd=5;
			int ld=0;
			string tiaojian="";
			// The title is the two scalar results joined directly, then a fixed suffix.
			string title = new Admissions5.Component.Comm().ExecuteScalar("select dwmc from zs_dwxx")
				+new Admissions5.Component.Comm().ExecuteScalar("select zsnd from zs_dwxx") +"年硕士研究生一志愿上线名册";
			// Throws NullReferenceException if the session holds no query; the stored text is
			// executed as given.
			tiaojian=Session["sql"].ToString();
			ScriptBuilder.Append("  cWeb.Login( 'REPORT_LICENSE_USER','','REPORT_LICENSE_ID','REPORT_LICENSE_KEY');");
			DataTable dt=new Admissions5.Component.Comm().GetList(tiaojian).Tables[0];
			DataTable  dtmesg=new Admissions5.Component.Comm().GetList("select dwmc from zs_dwxx").Tables[0];
			ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/yzyksmc_ss.cll','');");
			//插入模板
			if (dt.Rows.Count>1)
			{
				// One extra sheet per full block of 31 rows: 70 rows gives k = 2, so two sheets
				// are inserted and then filled by copying sheet 0 in the loop below.
				k=dt.Rows.Count/31 ;
				if (k>0)
					ScriptBuilder.Append("cWeb.InsertSheet(1,"+k+");");

			}
			//复制页
			for(int i=1;i<dt.Rows.Count/31+1;i++)
				ScriptBuilder.Append("cWeb.CopySheet("+i+",0);");
			// With no rows, no cell writes or print calls are emitted, leaving only the login and
			// open-file steps.
			if (dt.Rows.Count>0)
			{
				for (int i=0;i<dt.Rows.Count;i++)
				{
				// Sheet index comes from integer division: row 69 goes to sheet 2, and its second
				// argument is 12, since that block restarts at row 62 with 5 and adds one per row.
				wzc=i/31;
				 ScriptBuilder.Append("cWeb.SetCurSheet("+wzc+");");  
					// The first row of each sheet writes the title and resets the starting
					// coordinates, so every sheet begins at the same template position.
					if (i%31==0)
					{
					ScriptBuilder.Append("cWeb.SetCellString(2,2,"+wzc+",'"+JsText(title)+"'); ");
					zdh=2;
					szd=5;
					ld=0;

					}
				// A row's 22 fields go to consecutive first-argument positions 2 through 23, all
				// sharing the row's second argument szd.
				ScriptBuilder.Append("cWeb.SetCellString("+zdh+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["ksbh"]) +"'); ");
				
				ld=zdh+1;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(StringToAlert(dt.Rows[i]["xm1"].ToString()).Trim())+"'); ");
				ld=zdh+2;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["xb"])+"'); ");
				ld=zdh+3;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["mz"])+"'); ");
				ld=zdh+4;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["hkszd"].ToString().Trim())+"'); ");
				ld=zdh+5;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["zzmm"])+"'); ");
				ld=zdh+6;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["ksly"])+"'); ");
				ld=zdh+7;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["xsmc"])+"'); ");
				ld=zdh+8;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["bkzy"])+"'); ");
				ld=zdh+9;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["yjfx"])+"'); ");
				ld=zdh+10;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["ksfs"])+"'); ");
				ld=zdh+11;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["byyx"])+"'); ");
				ld=zdh+12;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["byzymc"])+"'); ");
				ld=zdh+13;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["xl"])+"'); ");
				ld=zdh+14;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["xw"])+"'); ");
				ld=zdh+15;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["zzll"])+"'); ");
				ld=zdh+16;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["wgy"])+"'); ");
				ld=zdh+17;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["ywk1"])+"'); ");
				ld=zdh+18;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["ywk2"])+"'); ");
				ld=zdh+19;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["zf"])+"'); ");
				ld=zdh+20;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["xxgzdw"])+"'); ");
				ld=zdh+21;
				ScriptBuilder.Append("cWeb.SetCellString("+ld+","+szd+","+wzc+",'"+JsText(dt.Rows[i]["bz"])+"'); ");
				// Moves the next row one step further in the second argument.
				szd=szd+1;
				}
				ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
				ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
			}

		}

		public string StringToAlert(string value)
		{
			  // Removes line breaks and single quotes outright, so a value like "O'Neil" becomes
			  // "ONeil" before JsText sees it.
			  string temp = value.Replace("\n","");
			  temp = temp.Replace("\r","");
			  // Double quotes become spaces rather than being dropped.
			  temp = temp.Replace('"',' ');
			  temp = temp.Replace("'","");
		
			return temp;
		}

		private static string JsText(object value)
		{
			// Convert.ToString turns null and DBNull into an empty string, so empty database
			// fields produce an empty literal.
			string s = Convert.ToString(value);
			StringBuilder sb = new StringBuilder(s.Length);
			foreach (char c in s)
			{
				switch (c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\'': sb.Append("\\'"); break;
					case '"': sb.Append("\\\""); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					// Angle brackets and ampersand become hex escapes, so the output holds no raw
					// markup characters and text like "</script>" cannot appear literally.
					case '<': sb.Append("\\x3C"); break;
					case '>': sb.Append("\\x3E"); break;
					case '&': sb.Append("\\x26"); break;
					default:
						if (c < 0x20 || c == '\u2028' || c == '\u2029')
							sb.AppendFormat("\\u{0:X4}", (int)c);
						else
							sb.Append(c);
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
			// The Load subscription is added before the base Init work runs, so it is in place
			// well before the Load event fires.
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
