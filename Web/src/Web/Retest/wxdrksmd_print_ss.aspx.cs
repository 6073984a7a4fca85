/*
 * Builds a client-side script that fills a spreadsheet template with a roster read from the
 * database, then opens a print preview. Page_Load reads optional year and department filters from
 * session and runs one query into RosterData. It then appends cWeb calls to ScriptBuilder in
 * order: login, open the template, add sheets, write titles and rows, set print options, preview.
 * Eighteen rows go on each sheet, and the session filters are cleared at the end so they apply to
 * one load only.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Retest
{
	public class Wxdrksmd_Print_ss : System.Web.UI.Page
	{
		/// <summary>
		/// Query result; the code reads only its first table.
		/// </summary>
		protected DataSet RosterData;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Queued first so every later cWeb call in the script runs after login.
			ScriptBuilder.Append("  cWeb.Login( 'Sample Licensee','','<SERIAL_NUMBER>','<LICENSE_KEY>');");
			
			string sql="select ksbh,ltrim(rtrim(xm)) as xm,";
            // top 1 keeps the subquery to one value when several units share a code.
            sql+="ybkdw=(select top 1 dwmc from zs_yzdw where dwdm=a.bkdwdm),";

            sql+="(select zymc from zs_zyk where zydm=a.bkzydm)+' '+a.bkzydm ybkzy,";
			sql+="a.zzllcj,a.wgycj,a.ywk1cj,a.ywk2cj,a.zcj,";
			sql+="bklb=(select bklb from dm_bklbm where bklbm=a.bklbm),";
			sql+="tjyx=(select xsmc from py_xs where  xsbh=a.tjyxsm),";
			sql+="tjzy=(select mc from py_zy where  zydm=a.tjzydm ),";
			// The always-true 1=1 lets each optional filter below be appended with a leading and.
			sql+="ksly=(select ksly from dm_ksly where kslym=a.kslym) from zs_ss_tjxxb a where 1=1";
			// A missing or empty session value adds no filter; single quotes are doubled so the
			// value stays inside the SQL literal.
			if(Tools.IsNull(Session["Dywxdrksmd_nd"],"").ToString()!="")
				sql=sql+" and a.nd='"+Session["Dywxdrksmd_nd"].ToString().Replace("'","''")+"'";
			if(Tools.IsNull(Session["Dywxdrksmd_yx"],"").ToString()!="")
				sql=sql+" and a.tjyxsm='"+Session["Dywxdrksmd_yx"].ToString().Replace("'","''")+"'";
			// Only rows whose drbj is '1' are listed; a null drbj counts as '0' and is left out.
			sql+=" and isnull(a.drbj,'0')='1'";
			RosterData=new Comm().GetList(sql);
			
			ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/wydrksmd_ss.cll','');");
			if(RosterData.Tables[0].Rows.Count>1)
			{
				// With 40 rows this gives 40/18 = 2, passed as the second argument to InsertSheet.
				int pageCount=RosterData.Tables[0].Rows.Count / 18;
				ScriptBuilder.Append("cWeb.InsertSheet(1,"+pageCount+");");
			}
			// Runs for isheet from 1 to rows/18, for example 1 and 2 when there are 40 rows.
			for(int isheet=1;isheet<RosterData.Tables[0].Rows.Count/18+1;isheet++)
				ScriptBuilder.Append("cWeb.CopySheet("+isheet+",0);");
			
			int k=0;
			for(int i=0;i<RosterData.Tables[0].Rows.Count;i++)
			{
				// With 40 rows, rows 0–17 go to sheet 0, rows 18–35 to sheet 1 and rows 36–39 to
				// sheet 2.
				int ibook=i/18;
				ScriptBuilder.Append("cWeb.SetCurSheet("+ibook+");");
				
				// The title is the unit name from zs_dwxx, followed by the department name when a
				// department filter was set.
				string strbmtitle=new Comm().ExecuteScalar("select dwmc from zs_dwxx");
				if(Tools.IsNull(Session["Dywxdrksmd_yx"],"").ToString()!="")
				{
					strbmtitle+=Tools.IsNull(Session["Dywxdrksmd_yxmc"],"").ToString()+"调剂考生名册";
				}
				else
				{
					strbmtitle+="调剂考生名册";
				}
				ScriptBuilder.Append("cWeb.SetCellString(2,2,"+ibook+",'"+StringToAlert(strbmtitle)+"'); ");
				// k is the target row on the current sheet; it resets to 5 at the start of each
				// sheet, so a sheet's 18 rows land on rows 5 to 22.
				if(i%18==0)
					k=5;

				ScriptBuilder.Append("cWeb.SetCellString(2,"+k+","+ibook+",'"+StringToAlert(RosterData.Tables[0].Rows[i]["ksbh"].ToString())+"'); ");
				ScriptBuilder.Append("cWeb.SetCellString(3,"+k+","+ibook+",'"+StringToAlert(RosterData.Tables[0].Rows[i]["xm"].ToString().Trim())+"'); ");
				ScriptBuilder.Append("cWeb.SetCellString(4,"+k+","+ibook+",'"+StringToAlert(RosterData.Tables[0].Rows[i]["ybkdw"].ToString())+"'); ");
				ScriptBuilder.Append("cWeb.SetCellString(5,"+k+","+ibook+",'"+StringToAlert(RosterData.Tables[0].Rows[i]["ybkzy"].ToString())+"'); ");
				// Score columns are written as their raw ToString text.
				ScriptBuilder.Append("cWeb.SetCellString(6,"+k+","+ibook+",'"+RosterData.Tables[0].Rows[i]["zzllcj"].ToString()+"'); ");
				ScriptBuilder.Append("cWeb.SetCellString(7,"+k+","+ibook+",'"+RosterData.Tables[0].Rows[i]["wgycj"].ToString()+"'); ");
				ScriptBuilder.Append("cWeb.SetCellString(8,"+k+","+ibook+",'"+RosterData.Tables[0].Rows[i]["ywk1cj"].ToString()+"'); ");
				ScriptBuilder.Append("cWeb.SetCellString(9,"+k+","+ibook+",'"+RosterData.Tables[0].Rows[i]["ywk2cj"].ToString()+"'); ");
				ScriptBuilder.Append("cWeb.SetCellString(10,"+k+","+ibook+",'"+RosterData.Tables[0].Rows[i]["zcj"].ToString()+"'); ");
				ScriptBuilder.Append("cWeb.SetCellString(11,"+k+","+ibook+",'"+StringToAlert(RosterData.Tables[0].Rows[i]["tjyx"].ToString())+"'); ");
				ScriptBuilder.Append("cWeb.SetCellString(12,"+k+","+ibook+",'"+StringToAlert(RosterData.Tables[0].Rows[i]["tjzy"].ToString())+"'); ");
				k++;
			}
			// Print options and preview come last so they apply after all cells are written.
			ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
			ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
			
			// A later load that does not set these keys again lists rows with no year or
			// department filter.
			Session.Remove("Dywxdrksmd_yx");
            Session.Remove("Dywxdrksmd_nd");
			Session.Remove("Dywxdrksmd_yxmc");
		}
		/// <summary>
		/// Removes line breaks and single quotes, turns double quotes into spaces, then
		/// JavaScript-encodes the rest; O'Neil followed by a newline becomes ONeil.
		/// </summary>
		public string StringToAlert(string value)
		{
			string strstr=value.Replace("\n", "");
			strstr=strstr.Replace("\r", "");
			strstr=strstr.Replace('"', ' ');
			strstr=strstr.Replace("'", "");
				
			return HttpUtility.JavaScriptStringEncode(strstr);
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

		/// <summary>
		/// Script text built by Page_Load, kept in call order.
		/// </summary>
		protected StringBuilder ScriptBuilder=new StringBuilder();
	}

}
