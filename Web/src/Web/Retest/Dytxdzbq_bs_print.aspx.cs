/*
 * Builds a client-side script that fills an address-label print template from applicant records
 * and then opens a print preview. Page_Load reads either filter values or a list of selected IDs
 * from session keys set elsewhere, queries zs_bbk through Comm.GetList, and appends cWeb calls to
 * ScriptBuilder in a fixed order: log in, open the template, prepare one sheet per eight records,
 * write three cells per record, then preview. Every field value passes through ToScriptText before
 * it is placed inside a single-quoted script string. The session keys are removed at the end, so
 * each set of values serves one print request.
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
	public class Dytxdzbq_bs_print : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// All five Dyfstzs_* strings below are read with ToString, so the caller must set each
			// of them whenever Dyfstzs_Check is set. Without Check, no script is emitted at all.
			if(Session["Dyfstzs_Check"]==null) return;
			DataSet ds;

			//定义变量
			int j;
			int X = 2, Y = 2;
			
			//连接打印服务器
			ScriptBuilder.Append("  cWeb.Login( '东软通用报表系统','','REPORT_SERIAL','REPORT_LICENSE_KEY');");

			string Check=Session["Dyfstzs_Check"].ToString();
			string yx=Session["Dyfstzs_yx"].ToString();
			string zy=Session["Dyfstzs_zy"].ToString();
			string ksbh=Session["Dyfstzs_ksbh"].ToString();
			string ksfs=Session["Dyfstzs_ksfs"].ToString();

			string strSql="";

			// Check "1" selects records by the filter fields, skipping any that are empty, within
			// the current intake window. Any other value prints the explicit ID list in
			// Dyfstzs_sID. Quotes in the filter text are doubled before concatenation.
			if(Check=="1")
			{
				strSql+="select a.ksbh,a.xm,yxmc=(select xsmc from py_xs where xsbh=a.bkyxsm),zymc=(select zymc from zs_bs_zydm where zydm=a.bkzydm and yxsh=a.bkyxsm),";
				strSql+="a.txdz,a.yzbm,right(a.ksbh,5) px1,a.ksfsm,a.bkyxsm,a.bkzydm,a.zxjh";
				strSql+=" from zs_bbk a ";
				strSql+="where fsbj='1' and a.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and a.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
				if(yx!="")
					strSql+=" and a.bkyxsm='"+yx.Replace("'","''")+"'";
				if(zy!="")
					strSql+=" and a.bkzydm='"+zy.Replace("'","''")+"'";
				if(ksfs!="")
					strSql+=" and a.ksfsm='"+ksfs.Replace("'","''")+"'";
				// ksbh matches either an exact ID or a substring of the name. Only this filter is
				// trimmed before its empty check.
				if(ksbh.Trim()!="")
					strSql+=" and (a.ksbh='"+ksbh.Replace("'","''")+"' or a.xm like'%"+ksbh.Replace("'","''")+"%')";
				strSql+="  order by a.bkyxsm,a.ksfsm,a.bkzydm,px1";
			}
			else
			{
				string[] range=(string[])Session["Dyfstzs_sID"];
				string drange="";
				for(int i=0;i<range.Length;i++)
					drange+="'"+range[i].ToString().Replace("'","''")+"',";
				// Drops the trailing comma, so {"A1","B2"} gives 'A1','B2'. The array must hold at
				// least one ID, or Substring(0,-1) throws.
				drange=drange.Substring(0,drange.Length-1);
				strSql+="select a.txdz,a.yzbm,a.xm";
				strSql+=" from zs_bbk a where a.ksbh in("+drange+") and a.rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and a.sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1')";
			}		

			ds=new Comm().GetList(strSql);

			if(ds.Tables[0].Rows.Count>0)
			{
				ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/fstzsdzbq_bs.cll','');");	
				// Each sheet holds eight records, so ceil(n/8) sheets are needed. With 19 rows,
				// sheetadd=2 and Yu3=3, so InsertSheet gets 2 and CopySheet runs for indexes 1 and
				// 2. With 16 rows, sheetadd drops to 1 and only index 1 is copied.
				int sheetadd=ds.Tables[0].Rows.Count/8;
				int Yu3=ds.Tables[0].Rows.Count%8;
				if(Yu3>0)
				{
					if(sheetadd>0)ScriptBuilder.Append("cWeb.InsertSheet(1,"+sheetadd+");");
					for(j=1;j<ds.Tables[0].Rows.Count/8+1;j++)ScriptBuilder.Append("cWeb.CopySheet("+j+",0);");
				}
				else
				{
					if(sheetadd>0)
					{
						sheetadd=sheetadd-1;
						ScriptBuilder.Append("cWeb.InsertSheet(1,"+sheetadd+");");
					}
					for(j=1;j<ds.Tables[0].Rows.Count/8;j++)ScriptBuilder.Append("cWeb.CopySheet("+j+",0);");
				}						

				for(int i=0; i<ds.Tables[0].Rows.Count;i++)
				{
					int PageIndex=i/8;
					ScriptBuilder.Append("cWeb.SetCurSheet("+PageIndex+");");
					X=2;
					// Each record fills a five-row block: postcode at Y=2+k*5, address at 3+k*5
					// and name at X=5, Y=5+k*5, where k=i%8. For example, record 10 goes to sheet
					// 1 with k=2, at rows 12, 13 and 15.
					Y=2+i%8*5;

					ScriptBuilder.Append("cWeb.SetCellString("+X+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["yzbm"].ToString().Trim())+"'); ");	

					X=2;
					Y=3+i%8*5;

					ScriptBuilder.Append("cWeb.SetCellString("+X+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["txdz"].ToString().Trim())+"'); ");

					X=5;
					Y=5+i%8*5;
					ScriptBuilder.Append("cWeb.SetCellString("+X+","+Y+","+PageIndex+",'"+ToScriptText(ds.Tables[0].Rows[i]["xm"].ToString().Trim())+"'); ");

				}

				ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);"); 
				ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
			}

			Session.Remove("Dyfstzs_Check");
			Session.Remove("Dyfstzs_yx");
			Session.Remove("Dyfstzs_zy");
			Session.Remove("Dyfstzs_ksbh");
			Session.Remove("Dyfstzs_ksfs");
			Session.Remove("Dyfstzs_sID");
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
		/// Removes CR, LF and single quotes and turns double quotes into spaces, which leaves one
		/// line of text with no quote characters.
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
		/// Collects the whole script for one request. ASP.NET creates a new page instance per
		/// request, so the builder starts empty each time.
		/// </summary>
		protected System.Text.StringBuilder ScriptBuilder =new System.Text.StringBuilder();
	}
}
