/*
 * Runs the SQL text left in session under "dykmstdbq_bs" and turns the result rows into a script
 * of cWeb calls collected in ScriptBuilder. Page_Load does all the work in one pass. It appends a
 * login call. Then, for each batch of up to 2750 rows, it opens the dykmstdbq_bs.cll template,
 * adds sheets and writes five values per row, two rows side by side and twelve rows per sheet.
 * Each batch ends with print-option and preview calls. JsString escapes every value so it fits
 * inside the single-quoted literals of that script, while StringToAlert strips characters from a
 * string instead of escaping them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
namespace Web.Admissions3
{
	//标签打印
	public class dykmstdbq_bs_print : System.Web.UI.Page
	{
		protected System.Data.DataSet dsXsInfo;
		/// <summary>
		/// Collects the script text in the order Page_Load appends it; being protected, it is
		/// reachable from the page markup that derives from this class.
		/// </summary>
		protected StringBuilder ScriptBuilder = new StringBuilder();
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			int iCurrentColumn,k,p,l;
			int iTemp=2;
			int i,j,m;
			int jlh=0;
			iCurrentColumn = 0;
			// Throws if nothing was stored under this session key, since ToString is called on the
			// value directly.
			string strSql=Session["dykmstdbq_bs"].ToString();
			// The login call goes in first, so it precedes every other cWeb call in the script.
			ScriptBuilder.Append("  cWeb.Login( 'REPORT_LICENSE_USER','','REPORT_LICENSE_SERIAL','REPORT_LICENSE_KEY');");
			
			Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
			System.Data.DataTable objTable=comm.GetList(strSql).Tables[0];
			if (objTable.Rows.Count>0)
			{
				// Rows are split into j full batches of 2750 and a remainder of m, e.g. 3000 rows
				// give j = 1 and m = 250.
				j=objTable.Rows.Count/2750;
				m=objTable.Rows.Count%2750;
				if(j>0)
				{
					for(i=0;i<j*2750;i++)
					{
						if (i%2750==0)
						{
							// At the start of each full batch the template is reopened, 249 sheets
							// are inserted and CopySheet is issued for indices 1 to 249, and jlh
							// restarts at 0 for the new file.
							ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/dykmstdbq_bs.cll','');");
							k=249;
							ScriptBuilder.Append("cWeb.InsertSheet(1,"+k+");");
							for(p=1;p<250; p++) 
								ScriptBuilder.Append("cWeb.CopySheet("+p+",0);");
							jlh=0;
						}
						// Every 12 rows the position base iTemp returns to 2; with the +6 step
						// after each pair it takes 2, 8, 14, 20, 26 and 32, giving six pairs per
						// group.
						if (i%12==0) iTemp=2;
						// Even-indexed rows use first argument 3 and odd-indexed rows 7, so
						// consecutive rows pair up side by side; positions iTemp to iTemp+4 are
						// first set to empty strings, then refilled with ksbh, xm, kmmc, ksrq and
						// kch-zwh in that order.
						if (i%2==0)
						{
							l=iTemp;
							ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+jlh+",''); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+jlh+",''); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+jlh+",''); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+jlh+",''); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+jlh+",''); ");
							l=iTemp;
							ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+jlh+",'"+JsString(objTable.Rows[i]["ksbh"].ToString())+"'); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+jlh+",'"+JsString(objTable.Rows[i]["xm"].ToString())+"'); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+jlh+",'"+JsString(objTable.Rows[i]["kmmc"].ToString())+"'); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+jlh+",'"+JsString(objTable.Rows[i]["ksrq"].ToString())+"'); ");
							l=l+1;
							// The last cell joins kch and zwh with a hyphen before escaping, e.g.
							// 12 and 05 become 12-05.
							ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+jlh+",'"+JsString(objTable.Rows[i]["kch"].ToString()+"-"+objTable.Rows[i]["zwh"].ToString())+"'); ");
						}
						else
						{
							l=iTemp;
							ScriptBuilder.Append("cWeb.SetCellString(7,"+l+","+jlh+",''); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(7,"+l+","+jlh+",''); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(7,"+l+","+jlh+",''); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(7,"+l+","+jlh+",''); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(7,"+l+","+jlh+",''); ");
							l=iTemp;
							ScriptBuilder.Append("cWeb.SetCellString(7,"+l+","+jlh+",'"+JsString(objTable.Rows[i]["ksbh"].ToString())+"'); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(7,"+l+","+jlh+",'"+JsString(objTable.Rows[i]["xm"].ToString())+"'); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(7,"+l+","+jlh+",'"+JsString(objTable.Rows[i]["kmmc"].ToString()) +"'); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(7,"+l+","+jlh+",'"+JsString(objTable.Rows[i]["ksrq"].ToString())+"'); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(7,"+l+","+jlh+",'"+JsString(objTable.Rows[i]["kch"].ToString()+"-"+objTable.Rows[i]["zwh"].ToString())+"'); ");
						
						}
						// iTemp moves on only after the odd member of a pair, and jlh advances
						// after every 12th row, so rows 0 to 11 share jlh 0 and rows 12 to 23
						// share jlh 1.
						if ((i+1)%2==0) iTemp=iTemp+6;
						if ((i+1)%12==0) jlh++;
						// After the last row of each full batch the print-option and preview calls
						// are appended, so each batch of 2750 is previewed before the next
						// OpenFile call.
						if ((i+1)%2750==0)
						{
							//点击按纽打印
							ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
							ScriptBuilder.Append("cWeb.PrintPreview(0,0);");

						}
					}
					

				}
				if(m>0)
				{
				
					ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/dykmstdbq_bs.cll','');");
					// k counts the extra sheets the remainder needs: with 30 rows and no full
					// batch, k = 29/12 - 0 = 2, so CopySheet runs for 1 and 2 and the rows fill
					// groups 0, 1 and 2.
					k=(objTable.Rows.Count-1)/12-(j*2750)/12;
					ScriptBuilder.Append("cWeb.InsertSheet(1,"+k+");");
					for(p=1;p<k+1; p++) 
						ScriptBuilder.Append("cWeb.CopySheet("+p+",0);");
					jlh=0;
					// The remainder loop starts at the first row after the full batches and
					// applies the same parity and modulo-12 rules to the absolute row index i.
					for(i=j*2750;i<objTable.Rows.Count;i++)
					{
						if (i%12==0) iTemp=2;
						if (i%2==0)
						{
							l=iTemp;
							ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+jlh+",''); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+jlh+",''); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+jlh+",''); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+jlh+",''); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+jlh+",''); ");
							l=iTemp;
							ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+jlh+",'"+JsString(objTable.Rows[i]["ksbh"].ToString())+"'); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+jlh+",'"+JsString(objTable.Rows[i]["xm"].ToString())+"'); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+jlh+",'"+JsString(objTable.Rows[i]["kmmc"].ToString())+"'); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+jlh+",'"+JsString(objTable.Rows[i]["ksrq"].ToString())+"'); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(3,"+l+","+jlh+",'"+JsString(objTable.Rows[i]["kch"].ToString()+"-"+objTable.Rows[i]["zwh"].ToString())+"'); ");
						}
						else
						{
							l=iTemp;
							ScriptBuilder.Append("cWeb.SetCellString(7,"+l+","+jlh+",''); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(7,"+l+","+jlh+",''); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(7,"+l+","+jlh+",''); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(7,"+l+","+jlh+",''); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(7,"+l+","+jlh+",''); ");
							l=iTemp;
							ScriptBuilder.Append("cWeb.SetCellString(7,"+l+","+jlh+",'"+JsString(objTable.Rows[i]["ksbh"].ToString())+"'); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(7,"+l+","+jlh+",'"+JsString(objTable.Rows[i]["xm"].ToString())+"'); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(7,"+l+","+jlh+",'"+JsString(objTable.Rows[i]["kmmc"].ToString())+"'); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(7,"+l+","+jlh+",'"+JsString(objTable.Rows[i]["ksrq"].ToString()) +"'); ");
							l=l+1;
							ScriptBuilder.Append("cWeb.SetCellString(7,"+l+","+jlh+",'"+JsString(objTable.Rows[i]["kch"].ToString()+"-"+objTable.Rows[i]["zwh"].ToString())+"'); ");
						
						}
						if ((i+1)%2==0) iTemp=iTemp+6;
						if ((i+1)%12==0) jlh++;
					}
				}
			}
			//点击按纽打印
			ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
			ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
		}

		private static string JsString(string value)
		{
			StringBuilder sb=new StringBuilder(value.Length);
			foreach(char c in value)
			{
				switch(c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\'': sb.Append("\\'"); break;
					case '"': sb.Append("\\\""); break;
					case '\r': sb.Append("\\r"); break;
					case '\n': sb.Append("\\n"); break;
					case '<': sb.Append("\\x3C"); break;
					case '>': sb.Append("\\x3E"); break;
					case '&': sb.Append("\\x26"); break;
					default:
						if (c<' ' || c=='\u2028' || c=='\u2029')
							sb.Append("\\u").Append(((int)c).ToString("x4"));
						else
							sb.Append(c);
						break;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Removes CR, LF and single quotes and turns double quotes into spaces, e.g. a"b'c becomes
		/// a bc; it drops characters where JsString escapes them.
		/// </summary>
		public string StringToAlert(string value)
		{
			string strResult=value.Replace("\n","");
			strResult=strResult.Replace("\r","");
			strResult=strResult.Replace('"',' ');
			strResult=strResult.Replace("'","");
			return strResult;
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load handler is attached before
			// the page reaches its Load stage.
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
