/*
 * Builds a client-side script that fills a cell-report template with one sheet per subject row and
 * then opens a print preview. Page_Load runs the query stored in Session["dykmmtz_bs"] and reads
 * zsnd from zs_dwxx, then appends cWeb calls to ScriptBuffer. Every text value passes through
 * JsString before it is placed inside a single-quoted script literal. Rows go out in workbooks of
 * at most 250 sheets, and the template is reopened for each workbook.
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
	public class dykmmtz_bs_print : System.Web.UI.Page
	{
		/// <summary>
		/// Holds the cWeb statements in the order they must run: Login first, then OpenFile, sheet
		/// creation, cell writes and the print calls last.
		/// </summary>
		protected StringBuilder ScriptBuffer=new StringBuilder();
		protected System.Data.DataTable SubjectTable;
	
	

		private void Page_Load(object sender, System.EventArgs e)
		{
            // 在此处放置用户代码以初始化页面
            ScriptBuffer.Append("  cWeb.Login( '东软通用报表系统','','SERIAL_PLACEHOLDER','LICENSE_KEY_PLACEHOLDER');");
		    
		    int i,m1,f,g1,g2,g3;
		    string sql="";
		    string szn="";

					// Session["dykmmtz_bs"] must already hold a query that returns kmdm and kmmc
					// columns. If the key is absent, ToString throws.
					sql=Session["dykmmtz_bs"].ToString();
					szn= new Comm().ExecuteScalar("select zsnd from zs_dwxx");
				    DataTable dt=new Comm().GetList(sql).Tables[0];
				    if(dt.Rows.Count>0)
				    {
						// Splits the rows into full 250-sheet batches (g1) and a remainder (g2).
						// With 620 rows, g1 is 2 and g2 is 120, so rows 0–499 fill two full
						// workbooks and rows 500–619 fill a third with 120 sheets.
						g1=dt.Rows.Count/250;
						g2=dt.Rows.Count%250;
						if(g1>0) // 打印多于250页
						{
							for(i=0;i<g1*250;i++)
							{
									// At the start of a batch the template holds sheet 0.
									// InsertSheet adds 249 more, and CopySheet copies sheet 0 onto
									// sheets 1 to 249 before any cell is written.
									if(i%250==0)
									{
										ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/kmmtz_bs.cll','');");
										f=250-1;
										ScriptBuffer.Append("cWeb.InsertSheet(1,"+f+");");
										for(m1=1;m1<250;m1++)
											ScriptBuffer.Append("cWeb.CopySheet("+m1+",0);");
									}

									g3=i%250;
									ScriptBuffer.Append("cWeb.SetCurSheet("+g3+");");
									ScriptBuffer.Append("cWeb.SetCellString(2,2,"+g3+",'"+JsString(szn.ToString())+"年云南师范大学攻读博士学位研究生入学考试试卷'); ");
									ScriptBuffer.Append("cWeb.SetCellString(3,3,"+g3+",'"+JsString(dt.Rows[i]["kmdm"].ToString())+"'); ");
									ScriptBuffer.Append("cWeb.SetCellString(5,3,"+g3+",'"+JsString(dt.Rows[i]["kmmc"].ToString().Trim())+"'); ");
									// Print setup and preview run after the batch's last row, so
									// each full workbook is previewed before the next OpenFile
									// replaces it.
									if((i+1)%250==0)
									{
										ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
										ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
									}
							}
						}
						if(g2>0)// 打印剩下的打印页
						{
									ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/kmmtz_bs.cll','');");
									f=g2-1;
									ScriptBuffer.Append("cWeb.InsertSheet(1,"+f+");");
									for(m1=1;m1<g2;m1++)
										ScriptBuffer.Append("cWeb.CopySheet("+m1+",0);");

									for(i=g1*250;i<dt.Rows.Count;i++)
									{
										g3=i%250;
										ScriptBuffer.Append("cWeb.SetCurSheet("+g3+");");
										ScriptBuffer.Append("cWeb.SetCellString(2,2,"+g3+",'"+JsString(szn.ToString())+"年云南师范大学攻读博士学位研究生入学考试试卷'); ");
										ScriptBuffer.Append("cWeb.SetCellString(3,3,"+g3+",'"+JsString(dt.Rows[i]["kmdm"].ToString())+"'); ");
										ScriptBuffer.Append("cWeb.SetCellString(5,3,"+g3+",'"+JsString(dt.Rows[i]["kmmc"].ToString().Trim())+"'); ");
									}
									ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
									ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
						}

				    }
		
		}
		
		public string StringToAlert(string value)
		{
			string iS = value.Replace("\n", "");
			iS = iS.Replace("\r", "");
			iS = iS.Replace('"',' ');
            iS = iS.Replace("'", "");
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
