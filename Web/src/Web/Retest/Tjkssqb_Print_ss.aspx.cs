/*
 * Builds a browser script that fills one copy of a printed form per applicant in a report control,
 * then opens its print preview. Page_Load takes the applicant numbers left in session under
 * "Tjkssqb_ss" and queries each applicant's record, looking up names through subqueries. It then
 * appends calls that write those values into fixed cells of that applicant's sheet. Applicants go
 * in batches of 250 sheets, each reopening the template and ending in a preview, and the leftover
 * batch follows the full ones. The script collects in ScriptBuilder, and the session list is
 * dropped at the end.
 */
namespace Web.Retest
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Admissions5.Component;
	using System.Web.SessionState;

	public class Tjkssqb_Print_ss : System.Web.UI.Page
	{
        /// <summary>
        /// Holds the latest per-applicant query result; each iteration overwrites it, so only the
        /// current applicant's row is valid.
        /// </summary>
        protected System.Data.DataSet QueryResult;
		#region##变量##
		/// <summary>
		/// Collects every control call as one script string; being protected, the page markup can
		/// reach it, and it starts empty on each request because a new page object serves each
		/// request.
		/// </summary>
		protected System.Text.StringBuilder ScriptBuilder=new System.Text.StringBuilder();
		#endregion

		#region###属性###
		#endregion

		#region##方法##
		private void Page_Load(object sender, System.EventArgs e)
		{ 
			int i;
			int ii;
			int page_id;
			int pageCounter;
			int remainder;
			int another_id;
			string sql;
			// A missing entry leaves ksbhs null, so the Length read below throws; an empty array
			// yields a script holding only the login call.
			string[] ksbhs=(string[])Session["Tjkssqb_ss"];
			ScriptBuilder.Append("  cWeb.Login( '东软通用报表系统','','YOUR_SERIAL','YOUR_LICENSE_KEY');");
			// Example: 600 numbers give pageCounter 2 and remainder 100, so the first loop fills
			// sheets 0-249 twice (applicants 0-499) and the last block fills sheets 0-99 with
			// applicants 500-599.
			pageCounter=ksbhs.Length/250;	
			remainder=ksbhs.Length%250;

			for(i=0;i<pageCounter*250;i++)
			{			
				// At each batch start the template is reopened and grown to 250 sheets:
				// InsertSheet adds 249, and CopySheet is called with each index 1 through 249 and
				// 0.
				if(i%250==0)//每页插入250行多页
				{
					ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/tjsqb_ss.cll','');");
					page_id=(250-1);
					ScriptBuilder.Append("cWeb.InsertSheet(1,"+page_id+");");
					for(another_id=1;another_id<250;another_id++)
					{
						ScriptBuilder.Append("cWeb.CopySheet("+another_id+",0);");
					}
				}
				// ii is the sheet index inside the current batch and the sheet argument of every
				// SetCellString below.
				ii=i%250;
				ScriptBuilder.Append("cWeb.SetCurSheet("+ii+");");
				sql="select xm,case when xbm='1' then '男' when xbm='2' then '女' end xb,";
				sql+="ksbh,bydwmc+byzymc bydwjzy,byzymc,(select xl from dm_zhxl where xlm=zs_ss_tjxxb.xlm)+' '+byny zhxljsj,";
				sql+="bkyx=(select yxmc from dm_gdyxdw where yxdm=zs_ss_tjxxb.bkdwdm),";
				sql+="(select mc from py_zy where zydm=zs_ss_tjxxb.bkzydm)+' '+bkzydm bkzyjdm,";
				sql+="daszdw,zzllcj,wgycj,ywk1cj,ywk2cj,zcj,tjyx=(select xsmc from py_xs where xsbh=zs_ss_tjxxb.tjyxsm),";
				sql+="tjzy=(select mc from py_zy where zydm=zs_ss_tjxxb.tjzydm),";
				sql+="jszy=(select mc from py_zy where zydm=zs_ss_tjxxb.tjzydm),";
				sql+="pylb=(select bklb from dm_bklbm where bklbm=zs_ss_tjxxb.bklbm)";
				// Single quotes in the number are doubled so it stays one SQL string literal.
				sql+="from zs_ss_tjxxb where ksbh='"+ksbhs[i].ToString().Replace("'","''")+"'";
				QueryResult=new Admissions5.Component.Comm().GetList(sql);
				// With no matching record, the sheet keeps the template's empty cells.
				if(QueryResult.Tables[0].Rows.Count>0)
				{
					// The column and row pairs are fixed cell positions in the template; JsText
					// keeps each value inside the single-quoted script literal.
					ScriptBuilder.Append(" cWeb.SetCellString(3,4,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["xm"])+"'); ");
					ScriptBuilder.Append(" cWeb.SetCellString(5,4,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["xb"])+"'); ");
					ScriptBuilder.Append(" cWeb.SetCellString(7,4,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["ksbh"])+"'); ");
					
					ScriptBuilder.Append(" cWeb.SetCellString(3,5,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["bydwjzy"])+"'); ");
					ScriptBuilder.Append(" cWeb.SetCellString(4,6,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["zhxljsj"])+"'); ");
					ScriptBuilder.Append(" cWeb.SetCellString(3,7,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["bkyx"])+"'); ");
			  
					ScriptBuilder.Append(" cWeb.SetCellString(4,8,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["bkzyjdm"])+"'); ");
					ScriptBuilder.Append(" cWeb.SetCellString(4,9,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["daszdw"])+"'); ");
			   
					ScriptBuilder.Append(" cWeb.SetCellString(3,12,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["zzllcj"])+"'); ");
					ScriptBuilder.Append(" cWeb.SetCellString(5,12,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["wgycj"])+"'); ");
					ScriptBuilder.Append(" cWeb.SetCellString(6,12,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["ywk1cj"])+"'); ");
					ScriptBuilder.Append(" cWeb.SetCellString(7,12,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["ywk2cj"])+"'); ");
					ScriptBuilder.Append(" cWeb.SetCellString(8,12,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["zcj"])+"'); ");

					ScriptBuilder.Append(" cWeb.SetCellString(3,13,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["tjyx"])+"'); ");
					ScriptBuilder.Append(" cWeb.SetCellString(7,13,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["tjzy"])+"'); ");
				}
				// True after sheet 249 of a batch, e.g. i=249 and i=499, so each full batch gets
				// its own preview before the next OpenFile.
				if((i+1)%250==0)
				{
				  ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
				  ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
				}
			}
			// Same steps as a full batch but sized to the remainder; since pageCounter*250 is a
			// multiple of 250, ii restarts at 0 here.
			if(remainder>0)	//最后页
			{
				ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/tjsqb_ss.cll','');");
				page_id=(remainder-1);
				ScriptBuilder.Append("cWeb.InsertSheet(1,"+page_id+");");
				for(another_id=1;another_id<remainder;another_id++)
				{
					ScriptBuilder.Append("cWeb.CopySheet("+another_id+",0);");
				}
				for(i=(pageCounter*250);i<ksbhs.Length;i++)
				{
					ii=i%250;
					ScriptBuilder.Append("cWeb.SetCurSheet("+ii+");");
					sql="select xm,case when xbm='1' then '男' when xbm='2' then '女' end xb,";
					sql+="ksbh,bydwmc+byzymc bydwjzy,byzymc,(select xl from dm_zhxl where xlm=zs_ss_tjxxb.xlm)+' '+byny zhxljsj,";
					sql+="bkyx=(select yxmc from dm_gdyxdw where yxdm=zs_ss_tjxxb.bkdwdm),";
					sql+="(select mc from py_zy where zydm=zs_ss_tjxxb.bkzydm)+' '+bkzydm bkzyjdm,";
					sql+="daszdw,zzllcj,wgycj,ywk1cj,ywk2cj,zcj,tjyx=(select xsmc from py_xs where xsbh=zs_ss_tjxxb.tjyxsm),";
					sql+="tjzy=(select mc from py_zy where zydm=zs_ss_tjxxb.tjzydm),";
					sql+="jszy=(select mc from py_zy where zydm=zs_ss_tjxxb.tjzydm),";
					sql+="pylb=(select bklb from dm_bklbm where bklbm=zs_ss_tjxxb.bklbm)";
					sql+="from zs_ss_tjxxb where ksbh='"+ksbhs[i].ToString().Replace("'","''")+"'";
					QueryResult=new Admissions5.Component.Comm().GetList(sql);
					if(QueryResult.Tables[0].Rows.Count>0)
					{
						ScriptBuilder.Append(" cWeb.SetCellString(3,4,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["xm"])+"'); ");
						ScriptBuilder.Append(" cWeb.SetCellString(5,4,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["xb"])+"'); ");
						ScriptBuilder.Append(" cWeb.SetCellString(7,4,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["ksbh"])+"'); ");
					
						ScriptBuilder.Append(" cWeb.SetCellString(3,5,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["bydwjzy"])+"'); ");
						ScriptBuilder.Append(" cWeb.SetCellString(4,6,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["zhxljsj"])+"'); ");
						ScriptBuilder.Append(" cWeb.SetCellString(3,7,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["bkyx"])+"'); ");
			  
						ScriptBuilder.Append(" cWeb.SetCellString(4,8,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["bkzyjdm"])+"'); ");
						ScriptBuilder.Append(" cWeb.SetCellString(4,9,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["daszdw"])+"'); ");
			   
						ScriptBuilder.Append(" cWeb.SetCellString(3,12,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["zzllcj"])+"'); ");
						ScriptBuilder.Append(" cWeb.SetCellString(5,12,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["wgycj"])+"'); ");
						ScriptBuilder.Append(" cWeb.SetCellString(6,12,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["ywk1cj"])+"'); ");
						ScriptBuilder.Append(" cWeb.SetCellString(7,12,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["ywk2cj"])+"'); ");
						ScriptBuilder.Append(" cWeb.SetCellString(8,12,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["zcj"])+"'); ");

						ScriptBuilder.Append(" cWeb.SetCellString(3,13,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["tjyx"])+"'); ");
						ScriptBuilder.Append(" cWeb.SetCellString(7,13,"+ii+",'"+JsText(QueryResult.Tables[0].Rows[0]["tjzy"])+"'); ");
					}
				}
				// The last batch previews once, after all its sheets are filled.
				ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
				ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
			}
			
			// Removing the list ties it to one print run; another load of this page finds no
			// array.
			Session.Remove("Tjkssqb_ss");
		}

		/// <summary>
		/// Escapes quotes, backslashes and control characters for a JavaScript string; a database
		/// null becomes an empty string through DBNull's ToString.
		/// </summary>
		private static string JsText(object value)
		{
			return HttpUtility.JavaScriptStringEncode(value.ToString());
		}
		#endregion

		#region##web窗体设计器##
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so Page_Load is attached before the page
		/// reaches its Load stage.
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
	}
}
