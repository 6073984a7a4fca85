/*
 * Turns the DataSet left in session under mtyxtjsjqd_ds into JavaScript calls on a client object
 * named cWeb. These calls open a template, fill one sheet for every 36 records and show a print
 * preview. Page_Load builds the calls in ScriptBuffer and fetches a bkyxsm list for each record
 * through GetSyyx. Afterwards it removes only the DataSet from session; the title entry stays
 * until the listing page overwrites it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.Admissions3
{
	public class mtyxtjsjqd_bs_print : System.Web.UI.Page
	{
	
		protected System.Text.StringBuilder ScriptBuffer=new System.Text.StringBuilder();
		protected DataSet ResultSet;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			ScriptBuffer.Append("  cWeb.Login( '示例报表系统','','SERIAL_PLACEHOLDER','KEY_PLACEHOLDER');");
			
			// A null here (page opened directly, or a refresh after removal below) leaves nothing
			// to print.
			ResultSet =(DataSet)Session["mtyxtjsjqd_ds"];
			if (ResultSet == null) return;
			ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/yxtjsjfs_bs.cll','');");
			int x,y,i,page,amp;
			// For example, 80 records give page = 80/36 = 2, so InsertSheet(1,2) is emitted and
			// the loop below emits CopySheet(1,0) and CopySheet(2,0). Records 0-35, 36-71 and
			// 72-79 then go to sheets 0, 1 and 2. With one record or none, no sheet calls are
			// emitted.
			if (ResultSet.Tables[0].Rows.Count>1)
			{
				page=ResultSet.Tables[0].Rows.Count/36;
				amp=ResultSet.Tables[0].Rows.Count%36;
				i=page+1;
				ScriptBuffer.Append("cWeb.InsertSheet(1,"+page+");");
			}
            
			for(int j=1;j<ResultSet.Tables[0].Rows.Count/36+1;j++)
                ScriptBuffer.Append("cWeb.CopySheet("+j+",0);");
            
			int k=0,z=1;

			string syyx="";

			for(x=0;x<ResultSet.Tables[0].Rows.Count;x++)
			{
				y=x/36;
				ScriptBuffer.Append("cWeb.SetCurSheet("+y+");");
				ScriptBuffer.Append("cWeb.SetCellString(2,2,"+y+",'"+JsText(Session["mtyxtjsjqd_yxmc"])+"按命题院系试卷统计表'); ");
				// k goes back to 4 at the first record of each sheet, so every sheet fills from
				// the same position. The fields take first arguments 2 through 6.
				if (x%36==0) k=4;
				ScriptBuffer.Append("cWeb.SetCellString(2,"+k+","+y+",'"+JsText(ResultSet.Tables[0].Rows[x]["mtyx"].ToString())+"'); ");
				ScriptBuffer.Append("cWeb.SetCellString(3,"+k+","+y+",'"+JsText(ResultSet.Tables[0].Rows[x]["kskmdm"].ToString())+"'); ");
				ScriptBuffer.Append("cWeb.SetCellString(4,"+k+","+y+",'"+JsText(ResultSet.Tables[0].Rows[x]["kskmmc"].ToString())+"'); ");
				
				syyx = GetSyyx(ResultSet.Tables[0].Rows[x]["kskmdm"].ToString());
				
				ScriptBuffer.Append("cWeb.SetCellString(5,"+k+","+y+",'"+ JsText(syyx) + "'); " );
				ScriptBuffer.Append("cWeb.SetCellString(6,"+k+","+y+",'"+JsText(ResultSet.Tables[0].Rows[x]["sjfs"].ToString().Trim())+"'); ");
				k++;
			}
			
			ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
			ScriptBuffer.Append("cWeb.PrintPreview(0,0);");

			Session.Remove("mtyxtjsjqd_ds");

		}

		private static string SqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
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

		/// <summary>
		/// Does the same comma-joined bkyxsm lookup as the listing page's GetSyyx, but without
		/// limiting zs_bbk to the rxjj and sqrq period of the current zs_bszsbmsz row.
		/// </summary>
		public string GetSyyx(string kskmdm)
		{
			string sql ="";
			string tmp="";

			if (kskmdm.Substring(0,1) == "1")
				sql = "select distinct bkyxsm,bkyxsmc from zs_bbk where wgym='" + SqlText(kskmdm) + "'";
			
			if (kskmdm.Substring(0,1) == "2")
				sql = "select distinct bkyxsm,bkyxsmc from zs_bbk where ywk1m='" + SqlText(kskmdm) + "'";
			
			if (kskmdm.Substring(0,1) == "3")
				sql = "select distinct bkyxsm,bkyxsmc from zs_bbk where ywk2m='" + SqlText(kskmdm) + "'";
			
			DataTable dt= new Admissions5.Component.Comm().GetList(sql).Tables[0];
			for (int i=0; i<dt.Rows.Count;i++)
				tmp =tmp + dt.Rows[i]["bkyxsm"].ToString() + "," ;

			if (tmp != "") tmp = tmp.Substring(0,tmp.Length-1);
			return tmp;
		}

		/// <summary>
		/// Strips CR and LF, turns double quotes into spaces and drops single quotes, so a"b'c
		/// becomes a bc. A null value throws.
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
