/*
 * Builds a JavaScript script that fills a printable list of admitted doctoral candidates in a
 * report-cell control. Page_Load logs in to the control, opens a template, and queries candidates
 * in the current intake window, narrowed by optional session filters. It then splits the rows 26
 * per sheet, copies the template sheet once per extra sheet, and writes one candidate per row
 * before opening a print preview. All output is collected in ScriptBuilder in call order, and the
 * session filters are cleared afterwards.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Admissions
{
	/// <summary>
	/// dynlqmd_print 的摘要说明。
	/// </summary>
	public class dynlqmd_print_bs : System.Web.UI.Page
	{
		/// <summary>
		/// Result of the candidate query; the row count of Tables[0] decides how many sheets are
		/// prepared and how many rows are written.
		/// </summary>
		protected DataSet QueryResult;

		/// <summary>
		/// The control needs Login first, then OpenFile, and only then the sheet commands, so the
		/// order of the appends below matters.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			ScriptBuilder.Append("  cWeb.Login( '示例报表系统','','YOUR_SERIAL','YOUR_LICENSE_KEY');");
			int i, k;

			int yy = 2; //起始位置列
			int xx = 6; //起始行
			int y = 0; //起始位置行

			string nd = Tools.IsDBNull(new Comm().ExecuteScalar( "select zsnd from zs_dwxx"), "").ToString();

			// One row per candidate, each label looked up by a subquery; a missing code gives
			// NULL, which prints as an empty cell.
			string strsql="select a.ksbh,b.xm,ksfs=(select dmmc from dm_ksfs_bs where dm=b.ksfsm),";
			strsql+="lqlb=(select bklb from dm_bklbm_bs where bklbm=lqlbm),";
			strsql+="lqyx=(select yxmc from zs_bs_yxsh where yxsh=a.yxsm),";
			strsql+="lqzy=(select zymc from zs_bs_zydm where zydm=a.zydm and yxsh=a.yxsm),";
			strsql+="dsxm=(select top 1 dsxm from zs_bs_dsxx where dsbh=a.dsbh),";
			// Negative scores count as zero, so scores 80, -1 and 75 give 155; a candidate with no
			// score rows gets NULL.
			strsql+="cscj=(select sum(case when cj<0 then 0 else cj end) from zs_bs_cscj where ksbh=a.ksbh),";
			strsql+="jxjdj=(select lbmc from zs_bs_jxjlb where lbdm=a.jxjlb),";
			// Maps rxjj '1' or '2' to an intake label; any other value yields NULL.
			strsql += "case when b.rxjj='1' then '春季入学' when b.rxjj='2' then '秋季入学' end rxsj";
			// Keeps only candidates whose intake matches, and whose application date falls within
			// the window, of the zs_bszsbmsz row marked currentxq='1'.
			strsql+=" from zs_bs_lqb a,zs_bbk b where a.ksbh=b.ksbh and rxjj=(select rxjj from zs_bszsbmsz where currentxq='1') and sqrq between (select wbksrq from zs_bszsbmsz where currentxq='1')  and (select wbjzrq from zs_bszsbmsz where currentxq='1') ";
			// Each filter is appended only when its session value is non-empty, with single quotes
			// doubled inside the SQL literal.
			if (Tools.IsNull(Session["nlqmd_yxsh_bs"], "").ToString()!="") strsql = strsql +" and a.yxsm='" + Session["nlqmd_yxsh_bs"].ToString().Replace("'","''")+"'";
			if (Tools.IsNull(Session["nlqmd_zydm_bs"], "").ToString()!="") strsql = strsql +" and a.zydm='"+Session["nlqmd_zydm_bs"].ToString().Replace("'","''")+"'";
			if (Tools.IsNull(Session["nlqmd_ksfs_bs"], "").ToString()!="") strsql = strsql +" and b.ksfsm='"+Session["nlqmd_ksfs_bs"].ToString().Replace("'","''")+"'";
			// Sorting by department and major keeps each group together across sheet breaks.
			strsql +=" order by a.yxsm,a.zydm,a.lqlb,dsxm ";
			QueryResult= new Comm().GetList(strsql);
			
			ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/dynlqmd_bs.cll','');");



			int x;
			// For example, 60 rows give x = 60/26 = 2, so InsertSheet(1,2) is emitted.
			if (QueryResult.Tables[0].Rows.Count>1) //每张表可装26个人
			{
				x=QueryResult.Tables[0].Rows.Count/26;
				if (x>0) ScriptBuilder.Append("cWeb.InsertSheet(1,"+x+");");  
			}

			
			// Copies template sheet 0 into sheets 1 to Count/26; with 60 rows that is sheets 1 and
			// 2.
			for (k = 1; k <QueryResult.Tables[0].Rows.Count/26+1; k++)
			{
				ScriptBuilder.Append("cWeb.CopySheet("+k+",0);");//sheet0为拷贝源表
			}

			if (QueryResult.Tables[0].Rows.Count>0) //每张表可装26个人
			{

				for (i =0 ; i <QueryResult.Tables[0].Rows.Count; i++)
				{
					// Rows 0-25 go to sheet 0, 26-51 to sheet 1, and 52-59 to sheet 2.
					k=i/26;
					ScriptBuilder.Append("cWeb.SetCurSheet("+k+");");
					//生成表头
					ScriptBuilder.Append("cWeb.SetCellString(10,3,"+k+",'"+QueryResult.Tables[0].Rows.Count+"人'); ");
					// The head-count and date cells are rewritten with the same values for every
					// row.
					ScriptBuilder.Append("cWeb.SetCellString(10,32,"+k+",'"+System.DateTime.Now.ToString("yyyy-MM-dd")+"'); ");
					// The first row of each sheet sets the title, which names the department when
					// nlqmd_yxmc_bs is set, and resets the position back to row 6.
					if (i%26==0) 
					{
						if (((Session["nlqmd_yxmc_bs"] ==null)?String.Empty:Session["nlqmd_yxmc_bs"]).ToString()=="") 
							ScriptBuilder.Append("cWeb.SetCellString(2,2,"+k+",'"+JsString((new Comm().ExecuteScalar( "select zsnd from zs_dwxx")).ToString())+ "年各院系拟录取博士生名单'); ");
						else ScriptBuilder.Append("cWeb.SetCellString(2,2,"+k+",'"+JsString((new Comm().ExecuteScalar( "select zsnd from zs_dwxx")).ToString())+ "年"+JsString(Session["nlqmd_yxmc_bs"].ToString())+"'+'拟录取博士生名单'); ");
						yy = 2;
						xx = 6;
						y = 0;
					}

					// The arguments are column, row and sheet; the ten fields fill columns 2 to 11
					// of the current row.
					ScriptBuilder.Append("cWeb.SetCellString("+yy+","+xx+","+k+",'"+JsString(QueryResult.Tables[0].Rows[i]["ksbh"].ToString())+"'); ");
					y=yy+1;
					ScriptBuilder.Append("cWeb.SetCellString("+y+","+xx+","+k+",'"+JsString(QueryResult.Tables[0].Rows[i]["xm"].ToString())+"'); ");
					y=yy+2;
					ScriptBuilder.Append("cWeb.SetCellString("+y+","+xx+","+k+",'"+JsString(QueryResult.Tables[0].Rows[i]["ksfs"].ToString())+"'); ");
					y=yy+3;
					ScriptBuilder.Append("cWeb.SetCellString("+y+","+xx+","+k+",'"+JsString(QueryResult.Tables[0].Rows[i]["lqlb"].ToString())+"'); ");
					y=yy+4;
					ScriptBuilder.Append("cWeb.SetCellString("+y+","+xx+","+k+",'"+JsString(QueryResult.Tables[0].Rows[i]["lqyx"].ToString())+"'); ");
					y=yy+5;
					ScriptBuilder.Append("cWeb.SetCellString("+y+","+xx+","+k+",'"+JsString(QueryResult.Tables[0].Rows[i]["lqzy"].ToString())+"'); ");
					y=yy+6;
					ScriptBuilder.Append("cWeb.SetCellString("+y+","+xx+","+k+",'"+JsString(QueryResult.Tables[0].Rows[i]["dsxm"].ToString())+"'); ");
					y=yy+7;
					ScriptBuilder.Append("cWeb.SetCellString("+y+","+xx+","+k+",'"+JsString(QueryResult.Tables[0].Rows[i]["cscj"].ToString())+"'); ");
					y=yy+8;
					ScriptBuilder.Append("cWeb.SetCellString("+y+","+xx+","+k+",'"+JsString(QueryResult.Tables[0].Rows[i]["jxjdj"].ToString())+"'); ");
                    y = yy + 9;
                    ScriptBuilder.Append("cWeb.SetCellString(" + y + "," + xx + "," + k + ",'" + JsString(QueryResult.Tables[0].Rows[i]["rxsj"].ToString()) + "'); ");
					// Row i = 27 lands on sheet 1 at row 6 + 1 = 7.
					xx=xx+1;
				}
                // Printing options and the preview are sent only when at least one row was
                // written.
                ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
               ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
            }
			// Clearing the filters means the next request without new filters lists every
			// candidate in the window.
			Session.Remove("nlqmd_yxsh_bs");
			Session.Remove("nlqmd_zydm_bs");
			Session.Remove("nlqmd_ksfs_bs");
			Session.Remove("nlqmd_yxmc_bs");

		}

		/// <summary>
		/// Strips CR and LF, turns double quotes into spaces, and removes single quotes.
		/// </summary>
		public string StringToAlert(string value)
		{
			string strName=value.Replace("\n","");
			strName=strName.Replace("\r","");
			strName=strName.Replace('"',' ');
			strName=strName.Replace("'","");
			return strName;
		}

		/// <summary>
		/// Returns an empty string for null input.
		/// </summary>
		private static string JsString(string value)
		{
			if (value == null) return String.Empty;
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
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

		/// <summary>
		/// Accumulates every control command of the request in the order the steps append them.
		/// </summary>
		protected System.Text.StringBuilder ScriptBuilder = new System.Text.StringBuilder();
	}
}
