/*
 * Emits cWeb commands that print one sheet per id in the comma list Session["kcbh_bs"]. For each
 * id it fills the dykcbs_bs template with the room's kch and its lowest and highest ksbh from
 * zs_bs_kcap. The session key is removed once all commands are built, so the list is used once.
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
namespace Web.Admissions3
{
	public class dykcbs_bs_print: System.Web.UI.Page
	{
		protected System.Data.DataSet dsXsInfo;
		protected System.Text.StringBuilder SheetCommands = new StringBuilder();

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Nothing is printed if the session key is missing, for example when the page is
			// reloaded after the key has been removed.
			if (Session["kcbh_bs"]==null) return;
			string kcb=Session["kcbh_bs"].ToString();
			string sql;
			char[] split=new char[]{','};
			string[] kcbh;
			int i;
			// Splits on commas; for example, A,C gives two ids and two open, fill and print
			// cycles.
			kcbh=kcb.Split(split);
			DataTable kcdt;
			SheetCommands.Append("  cWeb.Login( 'Example Reports','','CELL_LICENSE_ID','CELL_LICENSE_KEY');");
			for(i=0;i<kcbh.Length;i=i+1)
			{
				// Each id starts with its own OpenFile, so its cells are set on a freshly opened
				// template before printing.
				SheetCommands .Append("cWeb.OpenFile('../celltemplate/dykcbs_bs.cll','');");
				sql = "";
				sql+="select a.dz,jszh=(select max(ksbh) from zs_bs_kcap where jsbh=a.jsdm),kszh=(select min(ksbh) from zs_bs_kcap where jsbh=a.jsdm),";
				sql+="kch=(select distinct kch from zs_bs_kcap where jsbh=a.jsdm)";
				// Single quotes in the id are doubled so it stays inside the SQL string literal.
				sql=sql +" from zs_jsjbxx a  where a.jsdm='"+kcbh[i].Replace("'","''")+"'";
				kcdt=new Comm().GetList(sql).Tables[0];
				if(kcdt.Rows.Count>0)
				{
					SheetCommands .Append("cWeb.SetCellString(5,6,0,'"+JsEncode(kcdt.Rows[0]["kch"].ToString())+"'); ");
					SheetCommands .Append("cWeb.SetCellString(1,8,0,'"+JsEncode(kcdt.Rows[0]["kszh"].ToString())+"'); ");
					SheetCommands .Append("cWeb.SetCellString(2,10,0,'"+JsEncode(kcdt.Rows[0]["jszh"].ToString())+"'); ");
					SheetCommands .Append("cWeb.PrintSheet(0,0);");
				}
				else
				{
					// When no room matches the id, the template is printed with none of the three
					// cells filled.
					SheetCommands .Append("cWeb.PrintSheet(0,0);");
				}
			}
			Session.Remove("kcbh_bs");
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
		/// Drops line feeds, carriage returns and single quotes, and turns double quotes into
		/// spaces.
		/// </summary>
		public string StringToAlert(string value)
		{
			string str=value;
			str =str.Replace("\n","");
			str =str.Replace("\r","");
			str =str.Replace('"',' ');
			str =str.Replace("'","");
			return str;
		}

		private static string JsEncode(string value)
		{
			StringBuilder sb = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c < 0x20 || c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
