/*
 * Produces two print-preview scripts for one year from a single stored-procedure call. Page_Load
 * passes the year from Session["zsnd"] and the fixed value "5" to p_xwdc_yjdy_proc. It renders
 * result table 0 into one template at 25 records per sheet, then result table 1 into a second
 * template at 35 records per sheet. Each block opens its own template, prepares sheets, writes a
 * title on each sheet's first record and one row per record, then ends with its own PrintPreview.
 * All cell text goes through ToScriptText, and the session year is removed afterwards.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;

namespace Web.Retest
{
	public class dyjssjkmczqd_print_ss : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without a year in session, nothing is emitted. The key is cleared at the end, so
			// reloading after a print produces an empty script.
			if(Session["zsnd"]==null) return;
			DataSet ds;

			//定义变量
			int j;
			// X stays at 2, and e1 is X plus a field offset for each column. Y is the current row
			// and is reset to 5 when a new sheet starts.
			int X = 2, Y = 5;
			int e1 = 0;
			
			//连接打印服务器
			ScriptBuilder.Append("  cWeb.Login( '东软通用报表系统','','REPORT_SERIAL','REPORT_LICENSE_KEY');");

			//获取数据集
			string nd = Session["zsnd"].ToString();
			
			SqlParameter[] parameters = 
				{
					new SqlParameter("@nd",SqlDbType.VarChar),
					new SqlParameter("@bb",SqlDbType.VarChar)
				};

			parameters[0].Value =nd;
			// The code below expects at least two result tables, since Tables[1] is read even when
			// Tables[0] is empty.
			parameters[1].Value ="5";

			ds = new Comm().ExecuteStored("p_xwdc_yjdy_proc",parameters);

			if(ds.Tables[0].Rows.Count>0)
			{
				ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/dyjssjksqd_ss.cll','');");	
				// With 25 records per sheet, 60 rows give sheetadd=2 and Yu3=10, so 2 sheets are
				// inserted and indexes 1 and 2 are copied. With 50 rows, sheetadd drops to 1 and
				// only index 1 is copied, for two sheets in all.
				int sheetadd=ds.Tables[0].Rows.Count/25;
				int Yu3=ds.Tables[0].Rows.Count%25;
				if(Yu3>0)
				{
					if(sheetadd>0)ScriptBuilder.Append("cWeb.InsertSheet(1,"+sheetadd+");");
					for(j=1;j<ds.Tables[0].Rows.Count/25+1;j++)ScriptBuilder.Append("cWeb.CopySheet("+j+",0);");
				}
				else
				{
					if(sheetadd>0)
					{
						sheetadd=sheetadd-1;
						ScriptBuilder.Append("cWeb.InsertSheet(1,"+sheetadd+");");
					}
					for(j=1;j<ds.Tables[0].Rows.Count/25;j++)ScriptBuilder.Append("cWeb.CopySheet("+j+",0);");
				}						

				for(int i=0; i<ds.Tables[0].Rows.Count;i++)
				{
					int PageIndex=i/25;
					ScriptBuilder.Append("cWeb.SetCurSheet("+PageIndex+");");
					// Each sheet's first record writes the year-prefixed title at (2,2) and resets
					// Y to 5. As a result, row 30 of 60 lands on sheet 1 at Y=10.
					if(i%25==0)
					{
						ScriptBuilder.Append("cWeb.SetCellString(2,2,"+PageIndex+",'"+ToScriptText(nd)+"'+'打印寄送试卷考生清单'); ");
						X=2;
						Y=5;
						e1=0;							
					}		                    					

					// Thirteen fields go to columns X through X+12 (2 to 14) of row Y, in the
					// order the template lays them out. Inserting a field means shifting every
					// later offset.
					ScriptBuilder.Append("cWeb.SetCellString("+X+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["ksbh"].ToString().Trim())+"'); ");
					e1=X+1;
					ScriptBuilder.Append("cWeb.SetCellString("+e1+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["xm"].ToString().Trim())+"'); ");
					e1=X+2;
					ScriptBuilder.Append("cWeb.SetCellString("+e1+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["zzllm"].ToString().Trim())+"'); ");
					e1=X+3;
					ScriptBuilder.Append("cWeb.SetCellString("+e1+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["zzllmc"].ToString().Trim())+"'); ");
					e1=X+4;
					ScriptBuilder.Append("cWeb.SetCellString("+e1+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["wgym"].ToString().Trim())+"'); ");
					e1=X+5;
					ScriptBuilder.Append("cWeb.SetCellString("+e1+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["wgymc"].ToString().Trim())+"'); ");
					e1=X+6;									
					ScriptBuilder.Append("cWeb.SetCellString("+e1+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["ywk1m"].ToString().Trim())+"'); ");
					e1=X+7;					
					ScriptBuilder.Append("cWeb.SetCellString("+e1+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["ywk1mc"].ToString().Trim())+"'); ");
					e1=X+8;
					ScriptBuilder.Append("cWeb.SetCellString("+e1+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["ywk2m"].ToString().Trim())+"'); ");
					e1=X+9;
					ScriptBuilder.Append("cWeb.SetCellString("+e1+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["ywk2mc"].ToString().Trim())+"'); ");
					e1=X+10;					
					ScriptBuilder.Append("cWeb.SetCellString("+e1+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["tjdwdm"].ToString().Trim())+"'); ");
					e1=X+11;
					ScriptBuilder.Append("cWeb.SetCellString("+e1+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["tjdwmc"].ToString().Trim())+"'); ");
					e1=X+12;
					ScriptBuilder.Append("cWeb.SetCellString("+e1+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["yzbm"].ToString().Trim())+"'); ");

					Y=Y+1;
				}

				ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);"); 
				ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
			}

			// The second list does not depend on the first and runs even when the first table is
			// empty. When both tables have rows, two templates are opened and previewed one after
			// the other.
			if(ds.Tables[1].Rows.Count>0)
			{
				ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/dykmczqd_ss.cll','');");	
				// With 35 records per sheet, 70 rows give Yu3=0, so sheetadd drops to 1 and there
				// are two sheets. With 71 rows, 2 sheets are inserted, for three in all.
				int sheetadd=ds.Tables[1].Rows.Count/35;
				int Yu3=ds.Tables[1].Rows.Count%35;
				if(Yu3>0)
				{
					if(sheetadd>0)ScriptBuilder.Append("cWeb.InsertSheet(1,"+sheetadd+");");
					for(j=1;j<ds.Tables[1].Rows.Count/35+1;j++)ScriptBuilder.Append("cWeb.CopySheet("+j+",0);");
				}
				else
				{
					if(sheetadd>0)
					{
						sheetadd=sheetadd-1;
						ScriptBuilder.Append("cWeb.InsertSheet(1,"+sheetadd+");");
					}
					for(j=1;j<ds.Tables[1].Rows.Count/35;j++)ScriptBuilder.Append("cWeb.CopySheet("+j+",0);");
				}						

				for(int i=0; i<ds.Tables[1].Rows.Count;i++)
				{
					int PageIndex=i/35;
					ScriptBuilder.Append("cWeb.SetCurSheet("+PageIndex+");");
					if(i%35==0)
					{
						ScriptBuilder.Append("cWeb.SetCellString(2,2,"+PageIndex+",'"+ToScriptText(nd)+"'+'打印科目查找清单'); ");
						X=2;
						Y=5;
						e1=0;							
					}		                    					

					// Writes four fields per row at columns 2 to 5, starting at Y=5 on each sheet.
					ScriptBuilder.Append("cWeb.SetCellString("+X+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[1].Rows[i]["kmdm"].ToString().Trim())+"'); ");
					e1=X+1;
					ScriptBuilder.Append("cWeb.SetCellString("+e1+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[1].Rows[i]["kmmc"].ToString().Trim())+"'); ");
					e1=X+2;
					ScriptBuilder.Append("cWeb.SetCellString("+e1+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[1].Rows[i]["ksbh"].ToString().Trim())+"'); ");
					e1=X+3;
					ScriptBuilder.Append("cWeb.SetCellString("+e1+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[1].Rows[i]["xm"].ToString().Trim())+"'); ");
		
					Y=Y+1;
				}

				ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);"); 
				ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
			}

			Session.Remove("zsnd");
		}

		private static string ToScriptText(string value)
		{
			System.Text.StringBuilder sb=new System.Text.StringBuilder(value.Length);
			foreach(char c in value)
			{
				if(c=='\\'||c=='\''||c=='"'||c<' '||c=='<'||c=='>'||c=='&'||c=='\u2028'||c=='\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		#region 转换换行符
		/// <summary>
		/// Strips CR, LF and single quotes and turns double quotes into spaces.
		/// </summary>
		public string StringToAlert(string value)
		{
			string NewValue=value.Replace("\n","");
			NewValue=NewValue.Replace("\r","");
			NewValue=NewValue.Replace('"',' ');
			NewValue=NewValue.Replace("'","");
			return NewValue;
		}
		#endregion


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Attaches Page_Load through InitializeComponent before base.OnInit runs.
		/// </summary>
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
		/// <summary>
		/// Holds the script for this request only, because each request gets a new page instance.
		/// </summary>
		protected System.Text.StringBuilder ScriptBuilder =new System.Text.StringBuilder();
	}
}
