/*
 * Turns the query saved by the list page into client-side script calls for a report control,
 * writing one sheet per result row in batches of up to 250 sheets per opened template. Page_Load
 * reruns the SQL from Session["sprs_bs"] and reads zsnd and dwmc from zs_dwxx. For each batch it
 * appends an OpenFile, InsertSheet and CopySheet sequence, then SetCellString calls for each row,
 * then a print preview. Every row value is written into the script through JsString. The saved
 * query is removed at the end, so a reload prints nothing until the list page stores a new one.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.Admissions
{
	public class dyxsbxb_bs_print : System.Web.UI.Page
	{
		protected System.Data.DataSet dsXsInfo;
		/// <summary>
		/// Collects the generated script calls and starts empty on each request.
		/// </summary>
		protected System.Text.StringBuilder ScriptBuilder = new System.Text.StringBuilder();

		private void Page_Load(object sender, System.EventArgs e)
		{
				int j,i,status,s,t,u;
				string nd;
				// Prints nothing if the list page has not stored a query in this session, for
				// example after a previous print removed it.
				if (Session["sprs_bs"] == null)
					return;
				string sql = Session["sprs_bs"].ToString();
				nd = new Admissions5.Component.Comm().ExecuteScalar("select zsnd from zs_dwxx").ToString();
				// Transfer date stored by the list page's print link alongside the query.
				string sDdrq = Session["ddrq_bs"].ToString();
				DataTable dt = new Admissions5.Component.Comm().GetList(sql).Tables[0];
				// Only dwmc from the first row is read below, and it is prefixed to each row's
				// yxmc1.
				DataTable dt_dwxx = new Admissions5.Component.Comm().GetList("select zsnd,right('"+nd+"',2) as nd,dwdm,dwmc from zs_dwxx").Tables[0];
				ScriptBuilder.Append("  cWeb.Login( '东软通用报表系统','','YOUR_CELL_SERIAL','YOUR_CELL_KEY');");
				if (dt.Rows.Count>0)
				{
					// For example, 600 rows give status = 2 full batches and s = 100 leftover
					// rows.
					status = dt.Rows.Count / 250;//共多少张模板
					s=dt.Rows.Count % 250;//多出来的是多少。
					if (status>0)
					{
						// Rows 0 to status*250-1 are written in full batches; with 600 rows that
						// is rows 0 to 499.
						for (i=0;i<status*250;i++)
						{
							// Each batch opens a fresh template, inserts sheets 1 to 249 and emits
							// CopySheet(u,0) for each of them, giving sheet indexes 0 to 249.
							if (i%250 == 0)
							{ 
								ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/xsbxqkb_bs.cll','');");
								t=250-1;
								ScriptBuilder.Append("cWeb.InsertSheet(1,"+t+");");
					
								//拷贝sheet
								u=1;
								while(u<250)
								{
									ScriptBuilder.Append("cWeb.CopySheet("+u+",0);");
									u++;
								}
							}
							//确定写入第几张表
							j=i %250;
							// j = i % 250 picks the row's sheet within its batch; for example, row
							// 263 goes to sheet 13.
							ScriptBuilder.Append("cWeb.SetCurSheet("+j+");");
							ScriptBuilder.Append("cWeb.SetCellString(3,2,"+j+",'"+JsString(nd)+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(3,4,"+j+",'"+JsString(dt.Rows[i]["xm"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(7,4,"+j+",'"+JsString(dt.Rows[i]["zzmm"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(10,4,"+j+",'"+JsString(dt.Rows[i]["ksbh"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(4,5,"+j+",'"+JsString(dt.Rows[i]["yxmc"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(10,5,"+j+",'"+JsString(dt.Rows[i]["zymc"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(10,6,"+j+",'"+JsString(dt.Rows[i]["ksfs"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(4,6,"+j+",'"+JsString(dt.Rows[i]["lqds"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(7,6,"+j+",'"+JsString(dt.Rows[i]["lqlb"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(4,7,"+j+",'"+JsString(dt.Rows[i]["xxgzdw"])+"'); ");
							// The transfer date is reparsed for each row and reformatted with
							// year, month and day characters.
							ScriptBuilder.Append("cWeb.SetCellString(3,15,"+j+",'"+JsString(DateTime.Parse(sDdrq).ToString("yyyy年MM月dd日"))+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(4,16,"+j+",'"+JsString(dt.Rows[i]["yjdz"].ToString().Trim())+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(4,19,"+j+",'"+JsString(dt.Rows[i]["yzbm"].ToString().Trim())+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(4,20,"+j+",'"+JsString(dt.Rows[i]["lxfs"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(4,17,"+j+",'"+JsString(dt_dwxx.Rows[0]["dwmc"].ToString()+dt.Rows[i]["yxmc1"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(4,18,"+j+",'分党委研究生工作负责人'); ");
							// The last row of a batch, for example i = 249 or 499, adds print
							// options and a preview before the next template opens.
							if((i+1)%250 == 0)
							{
								ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
								ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
							}
						}
					}
					// Leftover rows get their own template with only s sheets; 100 leftovers
					// insert 99 sheets and copy into sheets 1 to 99.
					if(s>0)
					{   
						ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/xsbxqkb_bs.cll','');");
						t=s-1;
						ScriptBuilder.Append("cWeb.InsertSheet(1,"+t+");");

						//拷贝sheet
						u=1;
						while(u<s)
						{
							ScriptBuilder.Append("cWeb.CopySheet("+u+",0);");
							u++;
						}				
						// Continues from the first row after the full batches, so with 600 rows it
						// writes rows 500 to 599 to sheets 0 to 99.
						for (i=status*250;i<dt.Rows.Count;i++)
						{ 
							j=i %250;
							ScriptBuilder.Append("cWeb.SetCurSheet("+j+");");
							ScriptBuilder.Append("cWeb.SetCellString(3,2,"+j+",'"+JsString(nd)+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(3,4,"+j+",'"+JsString(dt.Rows[i]["xm"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(7,4,"+j+",'"+JsString(dt.Rows[i]["zzmm"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(10,4,"+j+",'"+JsString(dt.Rows[i]["ksbh"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(4,5,"+j+",'"+JsString(dt.Rows[i]["yxmc"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(10,5,"+j+",'"+JsString(dt.Rows[i]["zymc"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(10,6,"+j+",'"+JsString(dt.Rows[i]["ksfs"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(4,6,"+j+",'"+JsString(dt.Rows[i]["lqds"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(7,6,"+j+",'"+JsString(dt.Rows[i]["lqlb"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(4,7,"+j+",'"+JsString(dt.Rows[i]["xxgzdw"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(3,15,"+j+",'"+JsString(DateTime.Parse(sDdrq).ToString("yyyy年MM月dd日"))+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(4,16,"+j+",'"+JsString(dt.Rows[i]["yjdz"].ToString().Trim())+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(4,19,"+j+",'"+JsString(dt.Rows[i]["yzbm"].ToString().Trim())+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(4,20,"+j+",'"+JsString(dt.Rows[i]["lxfs"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(4,17,"+j+",'"+JsString(dt_dwxx.Rows[0]["dwmc"].ToString()+dt.Rows[i]["yxmc1"])+"'); ");
							ScriptBuilder.Append("cWeb.SetCellString(4,18,"+j+",'分党委研究生工作负责人'); ");
						


						}
						// The preview for the partial batch is added once, after all its rows.
						ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
						ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
					}
				}
				// Removed after building, so reloading this page without a new print request prints
				// nothing.
				Session.Remove("sprs_bs");

		}

		/// <summary>
		/// Escapes a value for use inside a single-quoted script string literal; Convert.ToString
		/// turns null into an empty string, and O'Neil becomes O\'Neil.
		/// </summary>
		private static string JsString(object value)
		{
			string s = Convert.ToString(value);
			System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
			foreach(char c in s)
			{
				switch(c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\'': sb.Append("\\'"); break;
					case '"': sb.Append("\\\""); break;
					case '\r': sb.Append("\\r"); break;
					case '\n': sb.Append("\\n"); break;
					// Angle brackets become hex escapes so that a value cannot close the
					// surrounding script element with a literal </script>.
					case '<': sb.Append("\\x3c"); break;
					case '>': sb.Append("\\x3e"); break;
					default:
						if(c < ' ' || c == '\u2028' || c == '\u2029')
							sb.Append("\\u").Append(((int)c).ToString("x4"));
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
