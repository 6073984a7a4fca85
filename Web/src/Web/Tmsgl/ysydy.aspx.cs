/*
 * Produces the same kind of label-printing script as the eight-label page, but with a
 * three-per-page template, @bb "3" and only the first result set of p_tmsdy_proc. It needs
 * Session["zsnd"] and removes it once the script is built.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Admissions5.SystemFramework;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.Tmsgl
{
	/// <summary>
	/// 推免生地址标签打印（每页3个）。
	/// </summary>
	public class dydzbq3_print_tms : System.Web.UI.Page
	{
		protected StringBuilder ScriptBuffer = new StringBuilder();

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["zsnd"]==null) return;
			int i;
			int k=2,x=2;
			int sheet;

			string nd = Session["zsnd"].ToString();
			//初始化
			ScriptBuffer.Append("  cWeb.Login( '东软通用报表系统','',\'YOUR_CELL_USER_ID\',\'YOUR_CELL_SERIAL_KEY\');");
			Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
			SqlParameter[] param = new SqlParameter[2];
			param[0] = new SqlParameter("@nd",SqlDbType.VarChar);
			param[1] = new SqlParameter("@bb",SqlDbType.VarChar);
			param[0].Value = nd;
			param[1].Value = "3";
			DataSet ds = comm.ExecuteStored("p_tmsdy_proc",param);
			if (ds.Tables[0].Rows.Count>0)
			{
				ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/dcwx_dzbq3.cll','');");
				// Sheet counts follow n/3. For example, n=7 emits InsertSheet(1,2) and copies to
				// sheets 1 and 2, while n=6 emits InsertSheet(1,1) and a single copy.
				int sheetrow = ds.Tables[0].Rows.Count/3;
				int sheetformore = ds.Tables[0].Rows.Count%3;
				if (sheetformore>0)
				{
					if (sheetrow>0)
					{
						ScriptBuffer.Append("cWeb.InsertSheet(1," + sheetrow + ");");
					}
					for (i=1; i<(ds.Tables[0].Rows.Count/3+1); i++)
					{
						ScriptBuffer.Append("cWeb.CopySheet(" + i + ",0);");
					}
				}
				else
				{
					if (sheetrow>0)
					{
						sheetrow = sheetrow-1;
						ScriptBuffer.Append("cWeb.InsertSheet(1," + sheetrow + ");");
					}
					for (i=1;i<ds.Tables[0].Rows.Count/3;i++)
					{
						ScriptBuffer.Append("cWeb.CopySheet(" + i +",0);");
					}
				}
				// Row i goes to sheet i/3, slot i%3, with slots 13 apart on the second coordinate
				// and every field on first coordinate 2. For i=4 that is sheet 1, with postcode at
				// 15, address at 17 and recipient at 23.
				for (i=0; i<ds.Tables[0].Rows.Count;i++)
				{
					sheet = i/3;
					ScriptBuffer.Append("cWeb.SetCurSheet(" + sheet +");");
					k = 2;
					x = 2+i%3*13;
					ScriptBuffer.Append("cWeb.SetCellString(" + k + "," + x + "," + sheet + 
						",'" + ToJsString(ds.Tables[0].Rows[i]["yzbm"].ToString()) + "'); ");
					x = 4+i%3*13;
					ScriptBuffer.Append("cWeb.SetCellString(" + k + "," + x + "," + sheet + 
						",'" + ToJsString(ds.Tables[0].Rows[i]["dz"].ToString()) + "'); ");
					x = 10+i%3*13;
					ScriptBuffer.Append("cWeb.SetCellString(" + k + "," + x + "," + sheet + 
						",'" + ToJsString(ds.Tables[0].Rows[i]["sjr"].ToString()) + "'); ");
				}
				ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
				ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
			}
			// Once the year is removed, a refresh returns at the top and emits no script.
			Session.Remove("zsnd"); 
		}
		public string StringToAlert(string value)
		{
			string tmp = value.Replace("\n","");
			tmp = tmp.Replace("\r","");
			tmp = tmp.Replace('"',' ');
			tmp = tmp.Replace("'","");
			return tmp;
		}
		private static string ToJsString(string value)
		{
			StringBuilder sb = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				switch (c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\'': sb.Append("\\'"); break;
					case '"': sb.Append("\\\""); break;
					default:
						if (c < ' ' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
							sb.Append("\\u").Append(((int)c).ToString("x4"));
						else
							sb.Append(c);
						break;
				}
			}
			return sb.ToString();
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
