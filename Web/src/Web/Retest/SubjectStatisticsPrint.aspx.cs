/*
 * Builds, on the server, a script of calls to a client-side cWeb report object. The script logs
 * in, opens the yxfmlsxfx.cll template, fills one sheet with the rows of p_ss_ayxfmlsxfx_proc, and
 * opens a print preview. Page_Load does all of the work on each request: it reads zsnd, runs the
 * procedure, then appends one statement per cell to OutputScript in the order the script must run.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Retest
{
	public class SubjectStatisticsPrint : System.Web.UI.Page
	{
		/// <summary>
		/// Holds the generated JavaScript statements in call order; it is protected so the derived
		/// .aspx page class can reach it.
		/// </summary>
		protected System.Text.StringBuilder OutputScript=new System.Text.StringBuilder();

		protected System.Data.DataSet ReportData;
		/// <summary>
		/// Each result row becomes one sheet row k, starting at 4, and its sixteen fields fill
		/// columns j to j+15, that is 2 to 17, on sheet 0. For example, the third row goes to row
		/// 6, with yxsh in column 2 and gbrs in column 17. Fields written with SetCellDouble are
		/// inlined unquoted, and the rest go inside single quotes.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			int i;
			int j=2;
			int k=4;
			int n=0;
			OutputScript.Append("  cWeb.Login( '东软通用报表系统','','<LICENSE_USER>','<LICENSE_SERIAL>');");
				// A DBNull zsnd becomes an empty string, which is then sent as @nd.
				string nd=Admissions5.SystemFramework.Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
				SqlParameter[] sqlParams = new SqlParameter[2];
				sqlParams[0] = new SqlParameter("@nd", SqlDbType.VarChar);
				sqlParams[1] = new SqlParameter("@yxsh", SqlDbType.VarChar);
				sqlParams[0].Value = nd;
				// @yxsh is always the literal "%" here, not a value taken from the request.
				sqlParams[1].Value = "%";
				ReportData=new Admissions5.Component.Comm().ExecuteStored("p_ss_ayxfmlsxfx_proc",sqlParams);
				
				OutputScript.Append("cWeb.OpenFile('../celltemplate/yxfmlsxfx.cll','');");
				for(i=0;i<ReportData.Tables[0].Rows.Count;i++)
				{
					OutputScript.Append("cWeb.SetCellString("+j+","+k+",0,'"+ReportData.Tables[0].Rows[i]["yxsh"].ToString()+"'); ");
					n=j+1;
					OutputScript.Append("cWeb.SetCellString("+n+","+k+",0,'"+ReportData.Tables[0].Rows[i]["yxmc"].ToString()+"'); ");
					n=j+2;
					OutputScript.Append("cWeb.SetCellDouble("+n+","+k+",0,"+ReportData.Tables[0].Rows[i]["xkdm"].ToString()+"); ");
					n=j+3;
					OutputScript.Append("cWeb.SetCellString("+n+","+k+",0,'"+ReportData.Tables[0].Rows[i]["xkmc"].ToString()+"'); ");
					n=j+4;
					OutputScript.Append("cWeb.SetCellDouble("+n+","+k+",0,"+ReportData.Tables[0].Rows[i]["qnlqs"].ToString()+"); ");
					n=j+5;
					OutputScript.Append("cWeb.SetCellString("+n+","+k+",0,'"+ReportData.Tables[0].Rows[i]["qnsxxxrs"].ToString()+"'); ");
					n=j+6;
					OutputScript.Append("cWeb.SetCellDouble("+n+","+k+",0,"+ReportData.Tables[0].Rows[i]["stjx1rs"].ToString()+"); ");
					n=j+7;
					OutputScript.Append("cWeb.SetCellString("+n+","+k+",0,'"+ReportData.Tables[0].Rows[i]["stjx2rs"].ToString()+"'); ");
					n=j+8;
					OutputScript.Append("cWeb.SetCellDouble("+n+","+k+",0,"+ReportData.Tables[0].Rows[i]["stjx3rs"].ToString()+"); ");
					n=j+9;
					OutputScript.Append("cWeb.SetCellString("+n+","+k+",0,'"+ReportData.Tables[0].Rows[i]["c20frs"].ToString()+"'); ");
					n=j+10;
					OutputScript.Append("cWeb.SetCellDouble("+n+","+k+",0,"+ReportData.Tables[0].Rows[i]["msrs"].ToString()+"); ");
					n=j+11;
					OutputScript.Append("cWeb.SetCellDouble("+n+","+k+",0,"+ReportData.Tables[0].Rows[i]["dkrs"].ToString()+"); ");
					n=j+12;
					OutputScript.Append("cWeb.SetCellDouble("+n+","+k+",0,"+ReportData.Tables[0].Rows[i]["qjrs"].ToString()+"); ");
					n=j+13;
					OutputScript.Append("cWeb.SetCellDouble("+n+","+k+",0,"+ReportData.Tables[0].Rows[i]["ntrs"].ToString()+"); ");
					n=j+14;
					OutputScript.Append("cWeb.SetCellDouble("+n+","+k+",0,"+ReportData.Tables[0].Rows[i]["zbrs"].ToString()+"); ");
					n=j+15;
					OutputScript.Append("cWeb.SetCellDouble("+n+","+k+",0,"+ReportData.Tables[0].Rows[i]["gbrs"].ToString()+"); ");

					k++;
				}
				
				OutputScript.Append("cWeb.PrintPreview(0,0);");
		}
		/// <summary>
		/// Strips line breaks and single quotes and turns double quotes into spaces, so the text
		/// can sit inside a single-quoted script literal; for example, a'b"c followed by a newline
		/// becomes ab c.
		/// </summary>
		public string StringToAlert(string value)
		{
			string str=value.Replace("\n","");
			str=str.Replace("\r","");
			str=str.Replace('"',' ');
			str=str.Replace("'","");
			return str;
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load to the Load event before the base initialization
		/// runs; without it the report script would never be built.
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
