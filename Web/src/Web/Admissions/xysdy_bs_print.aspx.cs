/*
 * Turns the DataSet stored in Session["xysds_bs"] into a client-side script, kept in PrintScript,
 * that fills report templates through cWeb calls and opens print previews. Rows are handled in
 * batches of 250. Each full batch opens a template, sets up 250 sheets, writes one row per sheet
 * and then previews. A final batch holds the remaining rows. Session["xyslx_bs"] chooses between
 * two templates with different cell positions, and string values are escaped for a single-quoted
 * script literal before they are inserted.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Text;

namespace Web.Admissions
{
	public class xysdy_bs_print : System.Web.UI.Page
	{
		/// <summary>
		/// Protected so the page markup that derives from this class can write the script out;
		/// Page_Load only appends to it.
		/// </summary>
		protected System.Text.StringBuilder PrintScript = new StringBuilder();
		protected System.Data.DataSet SheetData;
		protected DataTable SheetTable;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			PrintScript.Append("  cWeb.Login( '东软通用报表系统','','YOUR_LICENSE_ID','YOUR_LICENSE_KEY');");
			// The session entry must hold a DataSet with at least one table, or the cast or
			// Tables[0] fails. The copy keeps the escaping below from changing the session's data.
			SheetData=(DataSet)Session["xysds_bs"];
			SheetTable=SheetData.Tables[0].Copy();
			EncodeForScript(SheetTable);
			
			if(SheetTable.Rows.Count>0)
			{
				int i,k,l;
				// For example, 620 rows give kkh 2 full batches and kh 120 leftover rows. 500 rows
				// give 2 and 0, so no leftover batch is emitted.
				int kkh=SheetTable.Rows.Count/250;
				int kh=SheetTable.Rows.Count%250;
				int ii;		

				if(kkh>0){
					for (i=0; i<kkh*250; i++)
					{ 
						if(i%250==0){
							// "23" picks the xys_ss_wp template and any other value picks
							// xys_ss_zc; the same test picks the set of cells written below.
							if(Session["xyslx_bs"].ToString()=="23"){
								PrintScript.Append("cWeb.OpenFile('../celltemplate/xys_ss_wp.cll','');");
							}
							else{
								PrintScript.Append("cWeb.OpenFile('../celltemplate/xys_ss_zc.cll','');");
							}
							l=249;
							// Emits InsertSheet with 249 and then one CopySheet for each sheet
							// index from 1 to 249, so the batch uses sheet indexes 0 to 249, one
							// per row.
							PrintScript.Append("cWeb.InsertSheet(1," + l + ");");	        
							for(k=1;k<250;k++){	     
								PrintScript.Append("cWeb.CopySheet("+k+",0);");     //复制表页
							}
						}
						// Row i goes on sheet i%250; for example, row 260 lands on sheet 10 of the
						// second batch.
						ii = i%250;
						PrintScript.Append("cWeb.SetCurSheet("+ii+");");      //设置当前活动表页
               
						if(Session["xyslx_bs"].ToString()=="23"){
							PrintScript.Append("cWeb.SetCellString(10,2,"+ii+",'" + SheetTable.Rows[i]["xh"].ToString() + "'); ");
							PrintScript.Append("cWeb.SetCellString(10,3,"+ii+",'" + SheetTable.Rows[i]["ksbh"].ToString() + "'); ");
							PrintScript.Append("cWeb.SetCellString(8,10,"+ii+",'" + HttpUtility.JavaScriptStringEncode(SheetTable.Rows[i]["xxgzdw"].ToString()) + "'); ");
							PrintScript.Append("cWeb.SetCellString(5,14,"+ii+",'" + HttpUtility.JavaScriptStringEncode(SheetTable.Rows[i]["xm"].ToString()) + "'); ");
						}
						else{
							PrintScript.Append("cWeb.SetCellString(10,2,"+ii+",'" + SheetTable.Rows[i]["xh"].ToString() + "'); ");
							PrintScript.Append("cWeb.SetCellString(10,3,"+ii+",'" + SheetTable.Rows[i]["ksbh"].ToString() + "'); ");
							PrintScript.Append("cWeb.SetCellString(2,16,"+ii+",'" + SheetTable.Rows[i]["zymc"].ToString() + "'); ");
							PrintScript.Append("cWeb.SetCellString(3,11,"+ii+",'" + HttpUtility.JavaScriptStringEncode(SheetTable.Rows[i]["xm"].ToString()) + "'); ");	
						}
						// The preview follows the 250th row of a batch, before the next batch's
						// OpenFile.
						if((i+1)%250==0){
							PrintScript.Append("cWeb.PrintSetSheetOpt(3);");
							PrintScript.Append("cWeb.PrintPreview(0,0);");		                
						}
					}		
				}
          
				if(kh>0){      
					if(Session["xyslx_bs"].ToString()=="23"){
						PrintScript.Append("cWeb.OpenFile('../celltemplate/xys_ss_wp.cll','');");
					}
					else{
						PrintScript.Append("cWeb.OpenFile('../celltemplate/xys_ss_zc.cll','');");
					}
					// The leftover batch gets kh sheets instead of 250, for example 120 sheets
					// when there are 620 rows.
					l=kh-1;
					PrintScript.Append("cWeb.InsertSheet(1,"+l+");");   
					for(k=1;k<kh;k++){   
						PrintScript.Append("cWeb.CopySheet("+k+",0);");//复制表页
					}
					// kkh is reused as the index of the first leftover row, which is 500 for 620
					// rows.
					kkh=kkh*250;
	        
					for (i=kkh; i<SheetTable.Rows.Count; i++){ 
						ii = i%250;              
						PrintScript.Append("cWeb.SetCurSheet("+ii+");");         //设置当前活动表页
						if(Session["xyslx_bs"].ToString()=="23"){
							PrintScript.Append("cWeb.SetCellString(10,2,"+ii+",'" + SheetTable.Rows[i]["xh"].ToString() + "'); ");
							PrintScript.Append("cWeb.SetCellString(10,3,"+ii+",'" + SheetTable.Rows[i]["ksbh"].ToString() + "'); ");
							PrintScript.Append("cWeb.SetCellString(8,10,"+ii+",'" + HttpUtility.JavaScriptStringEncode(SheetTable.Rows[i]["xxgzdw"].ToString()) + "'); ");
							PrintScript.Append("cWeb.SetCellString(5,14,"+ii+",'" + HttpUtility.JavaScriptStringEncode(SheetTable.Rows[i]["xm"].ToString()) + "'); ");
						}
						else{
							PrintScript.Append("cWeb.SetCellString(10,2,"+ii+",'" + SheetTable.Rows[i]["xh"].ToString() + "'); ");
							PrintScript.Append("cWeb.SetCellString(10,3,"+ii+",'" + SheetTable.Rows[i]["ksbh"].ToString() + "'); ");
							PrintScript.Append("cWeb.SetCellString(2,16,"+ii+",'" + SheetTable.Rows[i]["zymc"].ToString() + "'); ");
							PrintScript.Append("cWeb.SetCellString(3,11,"+ii+",'" + HttpUtility.JavaScriptStringEncode(SheetTable.Rows[i]["xm"].ToString()) + "'); ");													
						}
					}		
					// The leftover batch gets a single preview, emitted after all of its rows.
					PrintScript.Append("cWeb.PrintSetSheetOpt(3);");
					PrintScript.Append("cWeb.PrintPreview(0,0);");
				}			
			}
		}
		private static void EncodeForScript(DataTable table)
		{
			foreach(DataColumn column in table.Columns)
			{
				// Computed columns cannot be assigned, and non-string columns are left as they
				// are.
				if(column.DataType!=typeof(string) || column.Expression!="")
					continue;
				column.ReadOnly=false;
				column.MaxLength=-1;
				foreach(DataRow row in table.Rows)
				{
					// DBNull values are left untouched, since ScriptString needs a real string.
					if(row[column]!=DBNull.Value)
						row[column]=ScriptString((string)row[column]);
				}
			}
		}

		private static string ScriptString(string value)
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
					case '<': sb.Append("\\u003c"); break;
					case '>': sb.Append("\\u003e"); break;
					case '&': sb.Append("\\u0026"); break;
					case '\u2028': sb.Append("\\u2028"); break;
					case '\u2029': sb.Append("\\u2029"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		#region 处理查询对话框
		/// <summary>
		/// 将字符串中的非法信息过滤掉
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string StringToAlert(string value)
		{
			// Removes newlines and carriage returns, turns double quotes into spaces and drops
			// single quotes; for example, a"b'c becomes a bc.
			string sResult=value.Replace("\n","");
			sResult=sResult.Replace("\r","");
			sResult=sResult.Replace('"',' ');
			sResult=sResult.Replace("'","");
			return sResult;
		}
		#endregion


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent attaches Page_Load before base.OnInit, so the handler is in
			// place when Load fires.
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
