/*
 * Builds a script of cWeb report calls that fills a cell template with one row per record from a
 * query kept in session, then asks for a print preview. Page_Load runs the query, opens the
 * template, adds and copies sheets, and writes each field through JsString, which escapes text for
 * a single-quoted script literal. The name field is also cleaned by StringToAlert first. Records
 * are split into sheets of 29. All output collects in the stmp buffer rather than being written to
 * the response here.
 */
using System;
using System.Data;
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
	/// dyzkksmc_print 的摘要说明。
	/// 硕士研究生招生准考考生名册
	/// </summary>
	public class dyzkksmc_print : System.Web.UI.Page
	{
		/// <summary>
		/// Generated script text, filled only during Page_Load; being protected, the .aspx page
		/// that derives from this class can read it.
		/// </summary>
		protected System.Text.StringBuilder stmp=new System.Text.StringBuilder();

		private void Page_Load(object sender, System.EventArgs e)
		{
			//建立行列关系常数
			int i,j,k,m;
			// a is the position of the first field, b is the record position (starting at 5 on
			// every sheet), and c is scratch for a plus a field offset.
			int a=2;
			int b=5;
			int c=0;
			string title="";
			string SQLstr="";

			// The title joins dwmc, then zsnd, then a fixed suffix, using two separate scalar
			// queries on zs_dwxx.
			title=new Comm().ExecuteScalar("select dwmc from zs_dwxx")+new Comm().ExecuteScalar("select zsnd from zs_dwxx")+"年招收硕士研究生准考考生名册";  
			// The session key must be set before this page loads, or ToString on the missing value
			// throws; the query must return every column read below, from ksbh to xxgzdw.
			SQLstr=Session["sql"].ToString(); 
			this.stmp.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_ID','LICENSE_KEY');");
			System.Data.DataTable dtcount=new Comm().GetList(SQLstr).Tables[0];
			System.Data.DataTable dtyxsbm=new Comm().GetList("select dwmc from zs_dwxx").Tables[0];
			// The template is opened before any sheet call, because those calls act on the loaded
			// file.
			stmp.Append("cWeb.OpenFile('../celltemplate/kscjc_ss.cll','');");
			if (dtcount.Rows.Count>1)
			{				
				// k is the number of extra sheets: 60 rows gives 60/29 = 2, so InsertSheet(1,2)
				// adds two; with a single row the Count>1 test skips this.
				k=dtcount.Rows.Count/29;
                
				if (k>0)
					stmp.Append("cWeb.InsertSheet(1,"+k+");");
                
			}             
			// Copies sheet 0's layout into each added sheet 1..Count/29; for 60 rows that is
			// CopySheet(1,0) and CopySheet(2,0).
			for (i=1;i<dtcount.Rows.Count/29+1;i++)
			{

				stmp.Append("cWeb.CopySheet("+i+",0);");

			}  
			if (dtcount.Rows.Count>0)
			{
				for (i=0;i<dtcount.Rows.Count;i++)
				{
					// Rows 0–28 go to sheet 0, rows 29–57 to sheet 1, and row 58 to sheet 2.
					m=i/29;
					stmp.Append("cWeb.SetCurSheet("+m+");");
                         
					// The first row of each sheet writes the title and resets b to 5, so every
					// sheet starts filling at the same spot.
					if (i%29==0)
					{
						stmp.Append("cWeb.SetCellString(2,2,"+m+",'"+JsString(title)+"'); ");
						a=2;b=5;c=0;

					}
					
					// The 21 fields of a record go to positions a through a+20 (2 to 22), all at
					// the record's b.
					stmp.Append("cWeb.SetCellString("+a+","+b+","+m+",'"+JsString(dtcount.Rows[i]["ksbh"].ToString())+"'); ");
					c=a+1;
					// The name is run through StringToAlert before JsString, so its quotes and
					// line breaks are removed or spaced instead of escaped.
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(StringToAlert(dtcount.Rows[i]["xm1"].ToString()).Trim())+"'); ");
					c=a+2;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["xb"].ToString())+"'); ");
					c=a+3;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["mz"].ToString())+"'); ");
					c=a+4;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["hkszd"].ToString().Trim())+"'); ");
					c=a+5;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["zzmm"].ToString())+"'); ");	
					c=a+6;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["ksly"].ToString())+"'); ");
					c=a+7;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["xsmc"].ToString())+"'); ");
                
                
					c=a+8;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["bkzy"].ToString())+"'); ");
					c=a+9;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["yjfx"].ToString())+"'); ");
					c=a+10;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["ksfs"].ToString())+"'); ");
					c=a+11;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["byyx"].ToString())+"'); ");
					c=a+12;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["byzymc"].ToString())+"'); ");
					c=a+13;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["xl"].ToString())+"'); ");
					c=a+14;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["xw"].ToString())+"'); ");
					c=a+15;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["zzllmc"].ToString())+"'); ");
					c=a+16;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["wgymc"].ToString())+"'); ");
					c=a+17;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["ywk1mc"].ToString())+"'); ");
					c=a+18;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["ywk2mc"].ToString())+"'); ");
					c=a+19;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["zf"].ToString())+"'); ");
					c=a+20;
					stmp.Append("cWeb.SetCellString("+c+","+b+","+m+",'"+JsString(dtcount.Rows[i]["xxgzdw"].ToString())+"'); ");    
                                                                                                        
					// Moves to the next record position; for example, index 30 lands on sheet 1 at
					// b=6.
					b++;  
                

				}
				// The print calls are added only when at least one row exists; an empty result
				// leaves just the Login and OpenFile calls.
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
			// Drops CR, LF and single quotes and turns double quotes into spaces, so a'b"c becomes
			// ab c; value must not be null.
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
