/*
 * Builds, from the query text in session key "dylqdslqqk_sql", a script in ScriptBuffer that
 * drives the client object cWeb. It logs in, opens the dslqqk.cll template, adds sheets by 46-row
 * blocks and fills one column per result row. It finishes with print options and a preview.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace Web.Admissions
{
	public class ReceiptStatusPrintPage : System.Web.UI.Page
	{
		protected System.Text.StringBuilder ScriptBuffer=new System.Text.StringBuilder();
		private void Page_Load(object sender, System.EventArgs e)
		{
			int i,c,ipageno;
			int rowcfm=2;
			int colcfm=4;
			int intcfm=0;
			string sql="";
			// The key is removed after each print, so a reload without a new bind builds no script.
			if(Session["dylqdslqqk_sql"]==null)
				return;
			sql=Session["dylqdslqqk_sql"].ToString();
			ScriptBuffer.Append("  cWeb.Login( '东软通用报表系统','','YOUR_SERIAL','YOUR_LICENSE_KEY');");
		
			Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
			DataTable dtTmp=comm.GetList(sql).Tables[0];
			ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/dslqqk.cll','');");
			
			// With 100 rows, 100/46 = 2 sheets are inserted after position 1; with 46 rows one
			// sheet is added.
			if(dtTmp.Rows.Count>1)
			{
				c=dtTmp.Rows.Count/46;
				if(c>0)
					ScriptBuffer.Append("cWeb.InsertSheet(1,"+c.ToString()+");");
			}
			// The loop bound rows/46+1 gives one CopySheet(i,0) call for each inserted sheet index
			// i.
			for(i=1;i<dtTmp.Rows.Count/46+1;i++)
				ScriptBuffer.Append("cWeb.CopySheet("+i.ToString()+",0);");


			if(dtTmp.Rows.Count>0)
			{
				for(c=0;c<dtTmp.Rows.Count;c++)
				{
					// Sheet index comes from c/46. Resetting at every multiple of 46 restarts
					// colcfm at 4, so record c=47 writes in colcfm 5 of sheet 1.
					ipageno=c/46;
					ScriptBuffer.Append("cWeb.SetCurSheet("+ipageno.ToString()+");");
					if(c%46==0)
					{
						rowcfm=2;
						colcfm=4;
						intcfm=0;
					}
				
					// Seven cells per record at rowcfm+0 to rowcfm+6. yx and ds are text and are
					// escaped; the numeric counts are written unescaped inside the quotes.
					ScriptBuffer.Append("cWeb.SetCellString("+rowcfm+","+colcfm+","+ipageno.ToString()+",'"+StringToAlert(dtTmp.Rows[c]["yx"].ToString())+"'); ");
					intcfm=rowcfm+1;
					ScriptBuffer.Append("cWeb.SetCellString("+intcfm+","+colcfm+","+ipageno.ToString()+",'"+StringToAlert(dtTmp.Rows[c]["ds"].ToString()).Trim()+"'); ");
					intcfm=rowcfm+2;
					ScriptBuffer.Append("cWeb.SetCellString("+intcfm+","+colcfm+","+ipageno.ToString()+",'"+dtTmp.Rows[c]["dnlqs"].ToString()+"'); ");
					intcfm=rowcfm+3;
					ScriptBuffer.Append("cWeb.SetCellString("+intcfm+","+colcfm+","+ipageno.ToString()+",'"+dtTmp.Rows[c]["tqgbs"].ToString().Trim()+"'); ");
					intcfm=rowcfm+4;
					ScriptBuffer.Append("cWeb.SetCellString("+intcfm+","+colcfm+","+ipageno.ToString()+",'"+dtTmp.Rows[c]["sblds"].ToString()+"'); ");
					intcfm=rowcfm+5;
					ScriptBuffer.Append("cWeb.SetCellString("+intcfm+","+colcfm+","+ipageno.ToString()+",'"+dtTmp.Rows[c]["cjs"].ToString()+"'); ");
					intcfm=rowcfm+6;
					ScriptBuffer.Append("cWeb.SetCellString("+intcfm+","+colcfm+","+ipageno.ToString()+",'"+dtTmp.Rows[c]["qjs"].ToString()+"'); ");
					colcfm++;
				}


				// Reached only when rows exist, so an empty result yields a script with just login
				// and template opening.
				ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
				ScriptBuffer.Append("cWeb.PrintPreview(0,0);");

			}	
			// Runs whether or not rows were found, so an empty result also consumes the stored
			// query.
			Session.Remove("dylqdslqqk_sql");
				


		
		}

		/// <summary>
		/// Strips line breaks, turns double quotes into spaces, deletes single quotes and then
		/// escapes the rest for a script literal. For instance x"y'z becomes x yz.
		/// </summary>
		public string StringToAlert(string value)
		{
			string s=value.Replace("\n","");
			s=s.Replace("\r","");
			s=s.Replace('"',' ');
			s=s.Replace("'","");
			return HttpUtility.JavaScriptStringEncode(s);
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
