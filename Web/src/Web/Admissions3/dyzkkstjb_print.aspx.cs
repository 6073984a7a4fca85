/*
 * Builds a cWeb report script that fills a statistics template with the rows p_ss_zkkstj_proc
 * returns for the year in zs_dwxx.zsnd, then asks for a print preview. Page_Load uses the same
 * sheet-paging and cell-writing scheme as the candidate roster print page, but with 71 rows per
 * sheet and 14 fields per row. Every value passes through JsString before it is quoted in the
 * script. The zydm field also passes through StringToAlert first. The result stays in stmp.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Common;
using Admissions5.Component;

namespace Web.Admissions3
{
	/// <summary>
	/// dyzkkstjb_print 的摘要说明。
	/// 准考考生统计表(打印)
	/// </summary>
	public class dyzkkstjb_print : System.Web.UI.Page
	{
		/// <summary>
		/// Generated script text, filled only during Page_Load and readable by the derived .aspx
		/// page because it is protected.
		/// </summary>
		protected System.Text.StringBuilder stmp=new System.Text.StringBuilder();

		private void Page_Load(object sender, System.EventArgs e)
		{
			//建立行列关系常数
			int i,j,k,m;
			// a is the first field position, b is the row position (which restarts at 5 on every
			// sheet), and c holds a plus a field offset.
			int a=2;
			int b=5;
			int c=0;
			// Unlike the roster, the title puts zsnd before dwmc.
			string title=new Comm().ExecuteScalar("select zsnd from zs_dwxx")+new Comm().ExecuteScalar("select dwmc from zs_dwxx")+"准考考生统计表";  
			this.stmp.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_ID','LICENSE_KEY');");
			Comm comm = new Comm();
			SqlParameter[] paras = new SqlParameter[1];
			paras[0] = new SqlParameter("@nd",System.Data.SqlDbType.VarChar);
			// The year comes from zs_dwxx, not from the list page's dropdown, so the printout can
			// differ from what was on screen when another year was chosen.
			paras[0].Value = new Comm().ExecuteScalar("select zsnd from zs_dwxx");
			DataSet ds = comm.ExecuteStored ("p_ss_zkkstj_proc",paras);
			System.Data.DataTable dtcount=  ds.Tables[0];
			System.Data.DataTable dtyxsbm=new Comm().GetList("select dwmc from zs_dwxx").Tables[0];
			// The template must be loaded before the sheet calls that follow.
			stmp.Append("cWeb.OpenFile('../celltemplate/zkkstjb_ss.cll','');");
			if (dtcount.Rows.Count>1)
			{				
				// For 150 rows, k = 150/71 = 2, so two sheets are inserted after the first.
				k=dtcount.Rows.Count/71;
                
				if (k>0)
					stmp.Append("cWeb.InsertSheet(1,"+k+");");
                
			}             
			// Copies sheet 0's layout into sheets 1..Count/71; for 150 rows that is sheets 1 and
			// 2.
			for (i=1;i<dtcount.Rows.Count/71+1;i++)
			{

				stmp.Append("cWeb.CopySheet("+i+",0);");

			}  
			if (dtcount.Rows.Count>0)
			{
				for (i=0;i<dtcount.Rows.Count;i++)
				{
					// Index 71 goes to sheet 1 and index 142 to sheet 2.
					m=i/71;
					stmp.Append("cWeb.SetCurSheet("+m+");");
                         
					// Each sheet's first row writes the title and puts b back to 5.
					if (i%71==0)
					{
						stmp.Append("cWeb.SetCellString(2,2,"+m+",'"+JsString(title)+"'); ");
						a=2;b=5;c=0;

					}
					
					// The 14 fields go to positions a through a+13 (2 to 15) at the current b.
					stmp.Append("cWeb.SetCellString("+a+","+b+","+m+",'"+JsString(dtcount.Rows[i]["yx"].ToString())+"'); ");
					c=a+1;
					// zydm has its line breaks and quotes stripped before escaping.
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(StringToAlert(dtcount.Rows[i]["zydm"].ToString()).Trim())+"'); ");
					c=a+2;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["zy"].ToString())+"'); ");
					c=a+3;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["hjrs"].ToString())+"'); ");
					c=a+4;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["snrs"].ToString())+"'); ");
					c=a+5;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["swrs"].ToString())+"'); ");
					c=a+6;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["yjsrs"].ToString())+"'); ");	
					c=a+7;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["bkrs"].ToString())+"'); ");
					c=a+8;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["bkyxrs"].ToString())+"'); ");
                
                
					c=a+9;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["yjbkrs"].ToString())+"'); ");
					c=a+10;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["nanrs"].ToString())+"'); ");
					c=a+11;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["nvrs"].ToString())+"'); ");
					c=a+12;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["hzrs"].ToString())+"'); ");
					c=a+13;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["ssmzrs"].ToString())+"'); ");
				
                                                                                                        
					// A full sheet of 71 rows covers b = 5 to 75.
					b++;  
                

				}
				// The print setup and preview are added only when rows exist.
				stmp.Append("cWeb.PrintSetSheetOpt(3);");
				stmp.Append("cWeb.PrintPreview(0,0);");
                 
			}
		}

		/// <summary>
		/// 过滤特殊字符
		/// </summary>
		/// <param name="value">传入的值</param>
		/// <returns></returns>
		public string StringToAlert(string value)
		{
			// Removes CR, LF and single quotes and changes double quotes to spaces; value must not
			// be null.
			string testvalue=value.Replace("\n","");
			testvalue=testvalue.Replace("\r","");
			testvalue=testvalue.Replace('"',' ');
			testvalue=testvalue.Replace("'","");

			return testvalue;
		}

		private static string JsString(string value)
		{
			if (value==null)
				return "";
			System.Text.StringBuilder sb=new System.Text.StringBuilder(value.Length);
			foreach (char ch in value)
			{
				if (ch<0x20||ch=='\''||ch=='"'||ch=='\\'||ch=='<'||ch=='>'||ch=='&'||ch=='\u2028'||ch=='\u2029')
					sb.AppendFormat("\\u{0:x4}",(int)ch);
				else
					sb.Append(ch);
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
