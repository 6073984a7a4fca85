/*
 * Reruns the subject query that the list page left in Session["dydadbq_bs"] and builds, in stmp, a
 * script that fills the dadbq_bs cell template with each subject's code and name and then previews
 * printing. Rows are handled in chunks of 2750. Each full chunk opens the template again and
 * inserts 249 sheets, and any remainder opens it once more with just enough sheets for its rows at
 * twelve per sheet.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Admissions5.Component;
namespace Web.Admissions3
{
	public class dydadbq_bs_print : System.Web.UI.Page
	{
		protected System.Data.DataSet dsXsInfo;

		private void Page_Load(object sender, System.EventArgs e)
		{
			int i,hj,j,k,dhs;
			int nYHStart=2;
			int nXHStep=0;
			j=0;
			string sql=Session["dydadbq_bs"].ToString();
			stmp.Append("  cWeb.Login( '示例通用报表系统','','LICENSE_ID','LICENSE-KEY');");

			DataTable dt = new Comm().GetList(sql).Tables[0];
			DataTable dtpt=new Comm().GetList("select dwmc,cjtzdbzxx,zsnd from zs_dwxx").Tables[0];
			if (dt.Rows.Count>0)
			{
				// For example, 3000 rows give hj 1 full chunk and a remainder k of 250.
				hj=dt.Rows.Count/2750;
				k=dt.Rows.Count%2750;
				if (hj>0)
				{
					for (i=0;i<hj*2750;i++)
					{
						// A chunk boundary reopens the template, emits its sheet copies and
						// restarts the sheet index j at 0.
						if (i%2750==0)
						{
							stmp.Append("cWeb.OpenFile('../celltemplate/dadbq_bs.cll','');");
							dhs=249;
							stmp.Append("cWeb.InsertSheet(1,"+dhs+");");
							for (int l=1;l<dhs+1;l++)
								stmp.Append("cWeb.CopySheet("+l+",0);");
							j=0;
						}
						// Records pair up in bands: an even index writes code and name at first
						// coordinate 3 and an odd index at 7, each at second coordinates
						// nYHStart+2 and +3, after blanking two cells. Each odd record moves the
						// band down 5, so twelve records use bands starting at 2, 7, 12, 17, 22
						// and 27. For example, i=0 goes to (3,4),(3,5), i=1 to (7,4),(7,5) and i=2
						// to (3,9),(3,10).
						if (i%12==0)
							nYHStart=2;

						{
							//标题
							if (i%2==0)
							{
								nXHStep=nYHStart+2;
								stmp.Append("cWeb.SetCellString(2,"+nXHStep+","+j+",''); ");
								nXHStep=nYHStart+3;
								stmp.Append("cWeb.SetCellString(2,"+nXHStep+","+j+",''); ");
								nXHStep=nYHStart+2;
								stmp.Append("cWeb.SetCellString(3,"+nXHStep+","+j+",'"+JsString(dt.Rows[i]["kmdm"].ToString())+"'); ");
								nXHStep=nYHStart+3;
								stmp.Append("cWeb.SetCellString(3,"+nXHStep+","+j+",'"+JsString(dt.Rows[i]["kmmc"].ToString())+"'); ");
							}
							else
							{
								nXHStep=nYHStart+2;
								stmp.Append("cWeb.SetCellString(7,"+nXHStep+","+j+",''); ");
								nXHStep=nYHStart+3;
								stmp.Append("cWeb.SetCellString(7,"+nXHStep+","+j+",''); ");
								nXHStep=nYHStart+2;
								stmp.Append("cWeb.SetCellString(7,"+nXHStep+","+j+",'"+JsString(dt.Rows[i]["kmdm"].ToString())+"'); ");
								nXHStep=nYHStart+3;
								stmp.Append("cWeb.SetCellString(7,"+nXHStep+","+j+",'"+JsString(dt.Rows[i]["kmmc"].ToString())+"'); ");
							}
							if ((i+1)%2==0)
							{
								nYHStart=nYHStart+5;
							}
							// After every twelfth record, writing moves to the next sheet.
							if ((i+1)%12==0)
							{
								j=j+1;
							}

							// The last record of a full chunk closes it with print setup and
							// preview before the next chunk reopens the template.
							if ((i+1)%2750==0)
							{
								stmp.Append("cWeb.PrintSetSheetOpt(3);");
								stmp.Append("cWeb.PrintPreview(0,0);");
							}
						}
					}//填充数据
					
				}//打印页数
				if (k>0)
				{
					stmp.Append("cWeb.OpenFile('../celltemplate/dadbq_bs.cll','');");
					// dhs is one less than k/12 rounded up. For example, k 250 gives dhs 20 and k
					// 24 gives dhs 1.
					if (k%12==0)
						dhs=k/12-1;
					else
						dhs=k/12;
					stmp.Append("cWeb.InsertSheet(1,"+dhs+");");
					for (int l=1;l<dhs+1;l++)
						stmp.Append("cWeb.CopySheet("+l+",0);");
					j=0;
					for (i=hj*2750;i<dt.Rows.Count;i++)
					{		
						// Band and sheet positions count from the start of the remainder. The i%2
						// test below can still use the absolute index because 2750 is even.
						if ((i-hj*2750)%12==0)
							nYHStart=2;

						{
							//标题
							if (i%2==0)
							{
								nXHStep=nYHStart+2;
								stmp.Append("cWeb.SetCellString(3,"+nXHStep+","+j+",''); ");
								nXHStep=nYHStart+3;
								stmp.Append("cWeb.SetCellString(3,"+nXHStep+","+j+",''); ");
								nXHStep=nYHStart+2;
								stmp.Append("cWeb.SetCellString(3,"+nXHStep+","+j+",'"+JsString(dt.Rows[i]["kmdm"].ToString())+"'); ");
								nXHStep=nYHStart+3;
								stmp.Append("cWeb.SetCellString(3,"+nXHStep+","+j+",'"+JsString(dt.Rows[i]["kmmc"].ToString())+"'); ");
							}
							else
							{
								nXHStep=nYHStart+2;
								stmp.Append("cWeb.SetCellString(7,"+nXHStep+","+j+",''); ");
								nXHStep=nYHStart+3;
								stmp.Append("cWeb.SetCellString(7,"+nXHStep+","+j+",''); ");
								nXHStep=nYHStart+2;
								stmp.Append("cWeb.SetCellString(7,"+nXHStep+","+j+",'"+JsString(dt.Rows[i]["kmdm"].ToString())+"'); ");
								nXHStep=nYHStart+3;
								stmp.Append("cWeb.SetCellString(7,"+nXHStep+","+j+",'"+JsString(dt.Rows[i]["kmmc"].ToString())+"'); ");
							}
							if ((i+1)%2==0)
							{
								nYHStart=nYHStart+5;
							}
							if ((i-hj*2750+1)%12==0)
							{
								j=j+1;
							}
						}
					}//填充数据
					
				}
			}//大于0的话			
			// This final print setup and preview is emitted even when the query returned no rows.
			stmp.Append("cWeb.PrintSetSheetOpt(3);");
			stmp.Append("cWeb.PrintPreview(0,0);");
		
		}
		public string StringToAlert(string value)
		{
			string s=value.Replace("\n","");
			s=s.Replace("\r","");
			s=s.Replace('\"',' ');
			s=s.Replace("\'","");
			return s;
		}
		private static string JsString(string value)
		{
			StringBuilder sb=new StringBuilder();
			foreach (char c in value)
			{
				switch (c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\'': sb.Append("\\'"); break;
					case '\"': sb.Append("\\\""); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '<': sb.Append("\\x3C"); break;
					case '>': sb.Append("\\x3E"); break;
					case '&': sb.Append("\\x26"); break;
					default:
						if (c<0x20 || c=='\u2028' || c=='\u2029')
							sb.Append("\\u"+((int)c).ToString("x4"));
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
		protected StringBuilder stmp=new StringBuilder();
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
