/*
 * Builds script text in ScriptBuilder that fills one template sheet per applicant through cWeb
 * calls and opens print previews. Page_Load reruns the SQL that the list page saved in
 * Session["ddrs_bs"], and reads zsnd and the first zs_dwxx row. It then escapes every string
 * column with EncodeForScript and appends SetCellString calls for each row. Rows go in batches of
 * 250, and each batch opens the template, adds sheets up to its row count, writes its rows and
 * previews.
 */
using System;
using System.Data;

namespace Web.Admissions
{
	public class dyddtzs_bs_print : System.Web.UI.Page
	{
		/// <summary>
		/// Filled during Page_Load; no code in this class writes it to the response.
		/// </summary>
		protected System.Text.StringBuilder ScriptBuilder=new System.Text.StringBuilder();
		private void Page_Load(object sender, System.EventArgs e)
		{
		
			string strsql,zzl,ddrq;
			int i,j,s,n,m,k;
			// Both session values are set by the list page before it opens this window; without
			// the query (a direct visit or a reload) nothing is printed.
			if(Session["ddrs_bs"]==null)
				return;
			strsql=Session["ddrs_bs"].ToString();
			// zsnd is escaped with JsString because it is placed directly inside a quoted script
			// argument below.
			zzl=JsString(new Admissions5.Component.Comm().ExecuteScalar("select zsnd from zs_dwxx").ToString());
			// ddrq is parsed with DateTime.Parse for each row that needs the deadline text.
			ddrq=Session["ddrq_bs"].ToString();
			DataTable myDT=new Admissions5.Component.Comm().GetList(strsql).Tables[0];
			DataTable myDT1=new Admissions5.Component.Comm().GetList("select dwmc,dwdz,yzbm,lxdh,fzr,tbr from zs_dwxx").Tables[0];
			// Every non-null string cell of both tables is escaped here. This is what lets values
			// such as yxmc and dwmc go into quoted arguments below without further encoding.
			EncodeForScript(myDT);
			EncodeForScript(myDT1);

			ScriptBuilder.Append("  cWeb.Login( '东软通用报表系统','','YOUR_CELL_USER_ID','YOUR_CELL_SERIAL');");
            
			if (myDT.Rows.Count>0)
			{
				// m counts the full 250-row batches and k the rows left over. For example, 620
				// rows give m=2, covering rows 0–499, and k=120, covering rows 500–619.
				m=myDT.Rows.Count/250;
				k=myDT.Rows.Count%250;

				if (m>0)
				{
					for(i=0;i<m*250;i++)
				
					{
						// At the start of each full batch the template is reopened and the
						// InsertSheet and CopySheet calls are appended. Sheet indices 0 to 249 are
						// then addressed, one for each row of the batch.
						if(i%250==0)
						{
				
							ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/ddh_bs.cll','');");
							s=250-1;
							ScriptBuilder.Append("cWeb.InsertSheet(1,"+s+");");
							for(j=1;j<250;j++)
								ScriptBuilder.Append("cWeb.CopySheet("+j+",0);");
						}
						// n is the row's position within its batch and the sheet it is written to;
						// for example, row 263 goes to sheet 13 of the second batch.
						n=i%250;
						ScriptBuilder.Append("cWeb.SetCurSheet("+n+");");
						ScriptBuilder.Append("cWeb.SetCellString(6,3,"+n+",'"+System.Web.HttpUtility.JavaScriptStringEncode(myDT.Rows[i]["xm"].ToString())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(10,3,"+n+",'"+myDT.Rows[i]["ksbh"].ToString()+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(4,14,"+n+",'"+System.Web.HttpUtility.JavaScriptStringEncode(myDT.Rows[i]["zjhm"].ToString())+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(6,4,"+n+",'"+System.Web.HttpUtility.JavaScriptStringEncode(myDT.Rows[i]["xxgzdw"].ToString().Trim())+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(10,4,"+n+",'"+System.Web.HttpUtility.JavaScriptStringEncode(myDT.Rows[i]["txdz"].ToString().Trim())+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(6,6,"+n+",'"+myDT.Rows[i]["yxmc"].ToString().Trim()+" "+myDT.Rows[i]["zydm"].ToString()+" "+myDT.Rows[i]["zymc"].ToString()+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(10,14,"+n+",'"+myDT.Rows[i]["ksbh"].ToString()+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(2,16,"+n+",'"+System.Web.HttpUtility.JavaScriptStringEncode(myDT.Rows[i]["daszdw"].ToString().Trim())+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(5,17,"+n+",'"+System.Web.HttpUtility.JavaScriptStringEncode(myDT.Rows[i]["xm"].ToString())+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(7,17,"+n+",'"+zzl+"'); ");						
                        // Rows with kslym 5 or 6 get fixed text in the deadline cell. Every other
                        // row gets the dispatch date in yyyy年MM月dd日 form followed by 前.
                        if (myDT.Rows[i]["kslym"].ToString() == "5" || myDT.Rows[i]["kslym"].ToString() == "6")
                            ScriptBuilder.Append("cWeb.SetCellString(2,19," + n + ",'考生毕业后'); ");
                        else
                            ScriptBuilder.Append("cWeb.SetCellString(2,19," + n + ",'" + System.DateTime.Parse(ddrq).ToString("yyyy年MM月dd日") + "前'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(8,19,"+n+",'"+myDT.Rows[i]["yxmc"].ToString().Trim()+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(6,23,"+n+",'"+System.Web.HttpUtility.JavaScriptStringEncode(myDT.Rows[i]["yjdz"].ToString().Trim())+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(6,26,"+n+",'"+System.Web.HttpUtility.JavaScriptStringEncode(myDT.Rows[i]["yzbm"].ToString())+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(6,27,"+n+",'"+System.Web.HttpUtility.JavaScriptStringEncode(myDT.Rows[i]["lxfs"].ToString())+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(6,24,"+n+",'"+myDT1.Rows[0]["dwmc"].ToString()+""+myDT.Rows[i]["yxmc"].ToString()+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(6,25,"+n+",'分党委研究生工作负责人'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(9,35,"+n+",'"+DateTime.Now.ToString("yyyy年MM月dd日")+"'); ");						
						// After the last row of a batch (i = 249, 499, …) the print option is set
						// and a preview opened, before the next batch reopens the template.
						if ((i+1)%250==0)
						{
							ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
							ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
						}
					}
				}
				// The remainder repeats the same steps with k sheets. Because i starts at m*250,
				// i%250 counts from 0 again; for example, rows 500–619 go to sheets 0–119.
				if (k>0)
				{
					ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/ddh_bs.cll','');");
					s=k-1;
					ScriptBuilder.Append("cWeb.InsertSheet(1,"+s+");");
					for(j=1;j<k;j++)
						ScriptBuilder.Append("cWeb.CopySheet("+j+",0);");
					for(i=m*250;i<myDT.Rows.Count;i++)
					{
						n=i%250;
						ScriptBuilder.Append("cWeb.SetCurSheet("+n+");");
						ScriptBuilder.Append("cWeb.SetCellString(6,3,"+n+",'"+System.Web.HttpUtility.JavaScriptStringEncode(myDT.Rows[i]["xm"].ToString())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(10,3,"+n+",'"+myDT.Rows[i]["ksbh"].ToString()+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(4,14,"+n+",'"+System.Web.HttpUtility.JavaScriptStringEncode(myDT.Rows[i]["zjhm"].ToString())+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(6,4,"+n+",'"+System.Web.HttpUtility.JavaScriptStringEncode(myDT.Rows[i]["xxgzdw"].ToString().Trim())+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(10,4,"+n+",'"+System.Web.HttpUtility.JavaScriptStringEncode(myDT.Rows[i]["txdz"].ToString().Trim())+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(6,6,"+n+",'"+myDT.Rows[i]["yxmc"].ToString().Trim()+" "+myDT.Rows[i]["zydm"].ToString()+" "+myDT.Rows[i]["zymc"].ToString()+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(10,14,"+n+",'"+myDT.Rows[i]["ksbh"].ToString()+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(2,16,"+n+",'"+System.Web.HttpUtility.JavaScriptStringEncode(myDT.Rows[i]["daszdw"].ToString().Trim())+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(5,17,"+n+",'"+System.Web.HttpUtility.JavaScriptStringEncode(myDT.Rows[i]["xm"].ToString())+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(7,17,"+n+",'"+zzl+"'); ");						
						if (myDT.Rows[i]["kslym"].ToString()=="5" || myDT.Rows[i]["kslym"].ToString()=="6")
							ScriptBuilder.Append("cWeb.SetCellString(2,19,"+n+",'考生毕业后'); ");
						else
							ScriptBuilder.Append("cWeb.SetCellString(2,19,"+n+",'"+System.DateTime.Parse(ddrq).ToString("yyyy年MM月dd日")+"前'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(8,19,"+n+",'"+myDT.Rows[i]["yxmc"].ToString().Trim()+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(6,23,"+n+",'"+System.Web.HttpUtility.JavaScriptStringEncode(myDT.Rows[i]["yjdz"].ToString().Trim())+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(6,26,"+n+",'"+System.Web.HttpUtility.JavaScriptStringEncode(myDT.Rows[i]["yzbm"].ToString())+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(6,27,"+n+",'"+System.Web.HttpUtility.JavaScriptStringEncode(myDT.Rows[i]["lxfs"].ToString())+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(6,24,"+n+",'"+myDT1.Rows[0]["dwmc"].ToString()+""+myDT.Rows[i]["yxmc"].ToString()+"'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(6,25,"+n+",'分党委研究生工作负责人'); ");						
						ScriptBuilder.Append("cWeb.SetCellString(9,35,"+n+",'"+DateTime.Now.ToString("yyyy年MM月dd日")+"'); ");						
					}
					ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
					ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
				}
			}
			// The query is removed after use, so a refresh of this window prints nothing.
			Session.Remove("ddrs_bs");
			// Session["ddrq_bs"] stays in session; only the query key and zsnd are cleared.
			Session.Remove("zsnd");
}

		/// <summary>
		/// Escapes a value for a quoted script string. The backslash is replaced first so the
		/// backslashes added later are not doubled. Quotes, CR and LF, angle brackets (as \x3c and
		/// \x3e) and U+2028/U+2029 follow. For example, O'Neil becomes O\'Neil.
		/// </summary>
		private static string JsString(string value)
		{
			return value.Replace("\\","\\\\").Replace("'","\\'").Replace("\"","\\\"")
				.Replace("\r","\\r").Replace("\n","\\n").Replace("<","\\x3c").Replace(">","\\x3e")
				.Replace("\u2028","\\u2028").Replace("\u2029","\\u2029");
		}

		/// <summary>
		/// Replaces each non-null string cell with its JsString form in place. ReadOnly is cleared
		/// and MaxLength set to -1 (no limit) because escaping can lengthen a value past the
		/// column's limit; for example, a quote adds one character.
		/// </summary>
		private static void EncodeForScript(DataTable table)
		{
			foreach (DataColumn column in table.Columns)
			{
				if (column.DataType != typeof(string))
					continue;
				column.ReadOnly = false;
				column.MaxLength = -1;
				foreach (DataRow row in table.Rows)
					if (!row.IsNull(column))
						row[column] = JsString((string)row[column]);
			}
		}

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

	}
}
