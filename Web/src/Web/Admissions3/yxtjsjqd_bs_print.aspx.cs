/*
 * Renders the DataSet stored under yxtjsjqd_ds as JavaScript calls on a client object named cWeb.
 * These calls open a template, fill 55 records per sheet and show a print preview. Both session
 * keys are removed afterwards, so reloading the window prints nothing.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.Admissions3
{
	public class yxtjsjqd_bs_print : System.Web.UI.Page
	{
	
		protected System.Text.StringBuilder ScriptBuffer=new System.Text.StringBuilder();
		protected DataSet ResultSet;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			ScriptBuffer.Append("  cWeb.Login( '示例报表系统','','SERIAL_PLACEHOLDER','KEY_PLACEHOLDER');");

			// Missing if the listing page did not store the DataSet first, or if this page is
			// reloaded after the removal below; nothing is printed then.
			ResultSet =(DataSet)Session["yxtjsjqd_ds"];
			if (ResultSet==null) return;
			ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/mtyxtjsjfs_bs.cll','');");
			int x,y,i,page,amp;
			// For example, 120 records give page = 2, so InsertSheet(1,2), CopySheet(1,0) and
			// CopySheet(2,0) are emitted. Records 0-54, 55-109 and 110-119 then land on sheets 0,
			// 1 and 2.
			if (ResultSet.Tables[0].Rows.Count>1)
			{
				page=ResultSet.Tables[0].Rows.Count/55;
				amp=ResultSet.Tables[0].Rows.Count%55;
				i=page+1;
				ScriptBuffer.Append("cWeb.InsertSheet(1,"+page+");");
			}
            
			for(int j=1;j<ResultSet.Tables[0].Rows.Count/55+1;j++)
                ScriptBuffer.Append("cWeb.CopySheet("+j+",0);");
            
			int k=0,z=1;
			for(x=0;x<ResultSet.Tables[0].Rows.Count;x++)
			{
				y=x/55;
				ScriptBuffer.Append("cWeb.SetCurSheet("+y+");");
				// The title is the picked text from yxtjsjqd_yxmc passed through JsText. It is
				// written again for each record, at 2,2 of the current sheet, and k restarts at 4
				// on each sheet.
				ScriptBuffer.Append("cWeb.SetCellString(2,2,"+y+",'"+JsText(Session["yxtjsjqd_yxmc"])+"按院系试卷统计表'); ");
				if (x%55==0) k=4;
				// Reads the columns bkyxsmc, kmdm, kmmc, mtyxsmc and sjfs, so the stored procedure
				// behind the listing page has to return them.
				ScriptBuffer.Append("cWeb.SetCellString(2,"+k+","+y+",'"+JsText(ResultSet.Tables[0].Rows[x]["bkyxsmc"].ToString())+"'); ");
				ScriptBuffer.Append("cWeb.SetCellString(3,"+k+","+y+",'"+JsText(ResultSet.Tables[0].Rows[x]["kmdm"].ToString())+"'); ");
				ScriptBuffer.Append("cWeb.SetCellString(4,"+k+","+y+",'"+JsText(ResultSet.Tables[0].Rows[x]["kmmc"].ToString())+"'); ");
				ScriptBuffer.Append("cWeb.SetCellString(5,"+k+","+y+",'"+JsText(ResultSet.Tables[0].Rows[x]["mtyxsmc"].ToString())+"'); " );
				ScriptBuffer.Append("cWeb.SetCellString(6,"+k+","+y+",'"+JsText(ResultSet.Tables[0].Rows[x]["sjfs"].ToString().Trim())+"'); ");
				k++;
			}
			
			ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
			ScriptBuffer.Append("cWeb.PrintPreview(0,0);");

			Session.Remove("yxtjsjqd_ds");
			Session.Remove("yxtjsjqd_yxmc");

		}

		private static string JsText(object value)
		{
			string s = Convert.ToString(value);
			System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
			foreach (char c in s)
			{
				if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
					sb.AppendFormat("\\u{0:x4}", (int)c);
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		public string StringToAlert(string value)
		{
			string str=value.Replace("\n","");
			str=str.Replace("\r","");
			str=str.Replace('"',' ');
			str=str.Replace("'","");
			return str;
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
