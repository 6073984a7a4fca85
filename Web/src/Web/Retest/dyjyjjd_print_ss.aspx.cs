/*
 * Builds a print-preview script that lays out records from p_xwdc_yjdy_proc, called with the
 * session year and the fixed value "2", 15 to a sheet. Each sheet has a left and a right half that
 * receive the same three fields per record, plus the same header and footer. The header text comes
 * from the first row of zs_dwxx and today's date. The footers carry a per-sheet count and the
 * overall page and record totals. After the loop, the last sheet's count is rewritten when that
 * sheet is only partly filled. Field text goes through ToScriptText, and the session year is
 * removed at the end.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;

namespace Web.Retest
{
	public class dyjyjjd_print_ss : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["zsnd"]==null) return;
			DataSet ds;

			//定义变量
			int j;
			int X = 2, Y = 5;
			int e1 = 0;
			
			//连接打印服务器
			ScriptBuilder.Append("  cWeb.Login( '东软通用报表系统','','REPORT_SERIAL','REPORT_LICENSE_KEY');");

			//获取数据集
			string nd = Session["zsnd"].ToString();
			
			SqlParameter[] parameters = 
				{
					new SqlParameter("@nd",SqlDbType.VarChar),
					new SqlParameter("@bb",SqlDbType.VarChar)
				};

			parameters[0].Value =nd;
			parameters[1].Value ="2";

			ds = new Comm().ExecuteStored("p_xwdc_yjdy_proc",parameters);

			// Only the first row of zs_dwxx is used. If the table is empty, dt.Rows[0] throws as
			// soon as there is a record to print.
			DataTable dt=new Comm().GetList("select dwmc,lxbm from zs_dwxx").Tables[0];

			if(ds.Tables[0].Rows.Count>0)
			{

                //打开文件
				ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/dcwx_jyjjd.cll','');");	
				// The extra sheet count here is always count/15, with no exact-multiple
				// adjustment. With 40 rows, 2 sheets are inserted and indexes 1 and 2 copied,
				// matching total=3. With 30 rows, 2 sheets are also inserted, while total is 2 and
				// only sheets 0 and 1 are filled.
				int sheetadd=ds.Tables[0].Rows.Count/15;
				if(sheetadd>0)ScriptBuilder.Append("cWeb.InsertSheet(1,"+sheetadd+");");
				for(j=1;j<ds.Tables[0].Rows.Count/15+1;j++)ScriptBuilder.Append("cWeb.CopySheet("+j+",0);");
				int Yu3=ds.Tables[0].Rows.Count%15;
				int total;
				// total is the page count ceil(n/15), and every footer prints it alongside the
				// record count.
				if(Yu3>0)total=ds.Tables[0].Rows.Count/15+1;
				else total=ds.Tables[0].Rows.Count/15;

				int i;
				for(i=0; i<ds.Tables[0].Rows.Count;i++)
				{
					int PageIndex=i/15;
					ScriptBuilder.Append("cWeb.SetCurSheet("+PageIndex+");");
					if(i%15==0)
					{
						ScriptBuilder.Append("cWeb.SetCellString(2,2,"+PageIndex+",'"+ToScriptText(dt.Rows[0]["dwmc"].ToString()+dt.Rows[0]["lxbm"].ToString())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(13,2,"+PageIndex+",'"+ToScriptText(dt.Rows[0]["dwmc"].ToString()+dt.Rows[0]["lxbm"].ToString())+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(2,3,"+PageIndex+",'"+DateTime.Now.ToString("yyyy年MM月dd日")+"'); ");
						ScriptBuilder.Append("cWeb.SetCellString(13,3,"+PageIndex+",'"+DateTime.Now.ToString("yyyy年MM月dd日")+"'); ");

						// Each sheet's footer first shows a full count of 15 in both halves. The
						// count on the last sheet, when it is partly filled, is corrected after
						// the loop.
						ScriptBuilder.Append("cWeb.SetCellString(1,21,"+PageIndex+",'本页合计   15   件'); ");
						ScriptBuilder.Append("cWeb.SetCellString(1,22,"+PageIndex+",'本号单  '+'"+total+"'+' 页 '+'"+ds.Tables[0].Rows.Count+"'+'  件'); ");

						ScriptBuilder.Append("cWeb.SetCellString(12,21,"+PageIndex+",'本页合计   15   件'); ");
						ScriptBuilder.Append("cWeb.SetCellString(12,22,"+PageIndex+",'本号单  '+'"+total+"'+' 页 '+'"+ds.Tables[0].Rows.Count+"'+'  件'); ");

						// Records start at Y=6 on every sheet, so the initial Y=5 is replaced
						// before it is ever used.
						X=2;
						Y=6;
						e1=0;					
					}


				
					// Each record is written twice: the left half at columns 2, 3 and 8 (X, X+1,
					// X+6) and the right half at 13, 14 and 19 (X+11, X+12, X+17).
					ScriptBuilder.Append("cWeb.SetCellString("+X+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["jdjm"].ToString())+"'); ");
					e1=X+6;
					ScriptBuilder.Append("cWeb.SetCellString("+e1+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["sjjm"].ToString())+"'); ");
					e1=X+1;
					ScriptBuilder.Append("cWeb.SetCellString("+e1+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["sjhm"].ToString())+"'); ");


					e1=X+11;
					ScriptBuilder.Append("cWeb.SetCellString("+e1+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["jdjm"].ToString())+"'); ");
					e1=X+17;
					ScriptBuilder.Append("cWeb.SetCellString("+e1+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["sjjm"].ToString())+"'); ");
					e1=X+12;
					ScriptBuilder.Append("cWeb.SetCellString("+e1+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["sjhm"].ToString())+"'); ");

					Y=Y+1;
				}

				// After the loop, i equals the row count, so PageIndex is count/15, which is
				// total-1 whenever Yu3>0. For example, 40 rows give sheet 2, whose count of 15 is
				// replaced by 10.
				if(Yu3>0)
				{
					int PageIndex=i/15;
					if(PageIndex==total-1)
					{
						ScriptBuilder.Append("cWeb.SetCellString(1,21,"+PageIndex+",'本页合计   '+'"+Yu3+"'+'   件'); ");
						ScriptBuilder.Append("cWeb.SetCellString(1,22,"+PageIndex+",'本号单  '+'"+total+"'+' 页 '+'"+ds.Tables[0].Rows.Count+"'+'  件'); ");
						ScriptBuilder.Append("cWeb.SetCellString(12,21,"+PageIndex+",'本页合计   '+'"+Yu3+"'+'   件'); ");
						ScriptBuilder.Append("cWeb.SetCellString(12,22,"+PageIndex+",'本号单  '+'"+total+"'+' 页 '+'"+ds.Tables[0].Rows.Count+"'+'  件'); ");

					}
				}
						

				ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);"); 
				ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
			}
			

			Session.Remove("zsnd");
		}

		private static string ToScriptText(string value)
		{
			System.Text.StringBuilder sb=new System.Text.StringBuilder(value.Length);
			foreach(char c in value)
			{
				if(c=='\\'||c=='\''||c=='"'||c<' '||c=='<'||c=='>'||c=='&'||c=='\u2028'||c=='\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		#region 转换换行符
		/// <summary>
		/// Returns the text without CR, LF or single quotes, with double quotes turned into spaces.
		/// </summary>
		public string StringToAlert(string value)
		{
			string NewValue=value.Replace("\n","");
			NewValue=NewValue.Replace("\r","");
			NewValue=NewValue.Replace('"',' ');
			NewValue=NewValue.Replace("'","");
			return NewValue;
		}
		#endregion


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
		/// Collects the script for the current request and starts empty with each new page
		/// instance.
		/// </summary>
		protected System.Text.StringBuilder ScriptBuilder =new System.Text.StringBuilder();
	}
}
