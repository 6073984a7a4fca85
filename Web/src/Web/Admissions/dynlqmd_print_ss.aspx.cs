/*
 * Builds a JavaScript script that fills a printable admission list from a stored procedure into a
 * report-cell control. Page_Load reads filters from session, passes them as parameters to p_nlqmd
 * cxdy_ss, and pages the result 26 candidates per sheet over copies of a template sheet. Each
 * candidate takes one row of nine fields. A summary value from the second result table goes to
 * sheet 0. The filters are removed from the session once the script is built.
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
	public class dynlqmd_print_ss : System.Web.UI.Page
	{
		/// <summary>
		/// Tables[0] holds the candidate rows, and Tables[1] row 0 holds the lqqk summary.
		/// </summary>
		protected DataSet QueryResult;

		/// <summary>
		/// Login must precede OpenFile, which must precede every sheet command appended below.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			ScriptBuilder.Append("  cWeb.Login( '示例报表系统','','YOUR_SERIAL','YOUR_LICENSE_KEY');");
			string yxsh,yxmc,ksbhxm,zydm,ksfs,nd;
			int i, k;

			int kaishiweizhilie = 2; //起始位置列
			int kaishihanghao = 5; //起始行
			int kaishiweizhihang = 0; //起始位置行

			// All six session keys must be set; the filters are removed below, so a reload prints
			// nothing. nd is read but not removed below, so it carries over to later requests.
			if (Session["yxsh"] == null)
				return;
			yxsh = Session["yxsh"].ToString(); 
			yxmc = Session["yxmc"].ToString(); 
			ksbhxm = Session["ksbhxm"].ToString();   
			zydm = Session["zydm"].ToString();  
			ksfs = Session["ksfs"].ToString(); 
			nd = Session["nd"].ToString(); 

			//声明参数			
			SqlParameter[] Param ={
									  new SqlParameter("@nd",SqlDbType.VarChar),
									  new SqlParameter ("@yxsh",SqlDbType.VarChar),
									  new SqlParameter("@ksbhxm",SqlDbType.VarChar),
									  new SqlParameter ("@zydm",SqlDbType.VarChar),
									  new SqlParameter ("@ksfs",SqlDbType.VarChar)
								  };

			//赋值参数
			Param[0].Value = nd;
			// An empty filter is sent as "%" rather than an empty string, and a non-empty filter
			// is passed unchanged.
			if (yxsh == "")   Param[1].Value = "%"; else Param[1].Value = yxsh;
			if (ksbhxm == "")   Param[2].Value = "%"; else Param[2].Value = ksbhxm;
			if (zydm == "")   Param[3].Value = "%"; else Param[3].Value = zydm;
			if (ksfs == "") Param[4].Value = "%"; else Param[4].Value = ksfs;
			
			// The procedure must return at least two tables whenever it returns candidate rows,
			// because Tables[1] is read inside the row loop.
			QueryResult= new Comm().ExecuteStored("p_nlqmdcxdy_ss",Param);
			
			// Uses a different template from the doctoral list, with data starting at row 5.
			ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/dynlqmd.cll','');");



			int x;
			// For example, 30 rows give x = 1, so one sheet is inserted.
			if (QueryResult.Tables[0].Rows.Count>1) //每张表可装26个人
			{
				x=QueryResult.Tables[0].Rows.Count/26;
				if (x>0) ScriptBuilder.Append("cWeb.InsertSheet(1,"+x+");");
			}

			
			// Sheet 0 is the copy source, so the 30-row case copies it into sheet 1.
			for (k = 1; k <QueryResult.Tables[0].Rows.Count/26+1; k++)
			{
				ScriptBuilder.Append("cWeb.CopySheet("+k+",0);");//sheet0为拷贝源表
			}

			if (QueryResult.Tables[0].Rows.Count>0) //每张表可装26个人
			{

				for (i =0 ; i <QueryResult.Tables[0].Rows.Count; i++)
				{
					
					// Always targets sheet 0 and is rewritten with the same value for each row.
					ScriptBuilder.Append("cWeb.SetCellString(2,3,0,'"+JsString(QueryResult.Tables[1].Rows[0]["lqqk"].ToString())+"'); ");

					// Candidate i goes on sheet i/26; for example, i = 30 lands on sheet 1.
					k=i/26;
					ScriptBuilder.Append("cWeb.SetCurSheet("+k+");");
					//生成表头
					if (i%26==0) 
					{
						// The title names the department from yxmc when a department filter was
						// given, and otherwise uses the all-departments title.
						if (yxsh=="") ScriptBuilder.Append("cWeb.SetCellString(2,2,"+k+",'各院系拟录取名单'); ");
						else ScriptBuilder.Append("cWeb.SetCellString(2,2,"+k+",'"+JsString(yxmc)+"'+'拟录取名单'); ");
						// Each new sheet restarts at column 2, row 5.
						kaishiweizhilie = 2;
						kaishihanghao = 5;
						kaishiweizhihang = 0;
					}

					// The arguments are column, row and sheet; the nine fields fill columns 2 to
					// 10, with zhcj in place of the doctoral list's score column.
					ScriptBuilder.Append("cWeb.SetCellString("+kaishiweizhilie+","+kaishihanghao+","+k+",'"+JsString(QueryResult.Tables[0].Rows[i]["ksbh"].ToString())+"'); ");
					kaishiweizhihang=kaishiweizhilie+1;
					ScriptBuilder.Append("cWeb.SetCellString("+kaishiweizhihang+","+kaishihanghao+","+k+",'"+JsString(QueryResult.Tables[0].Rows[i]["xm"].ToString())+"'); ");
					kaishiweizhihang=kaishiweizhilie+2;
					ScriptBuilder.Append("cWeb.SetCellString("+kaishiweizhihang+","+kaishihanghao+","+k+",'"+JsString(QueryResult.Tables[0].Rows[i]["ksfs"].ToString())+"'); ");
					kaishiweizhihang=kaishiweizhilie+3;
					ScriptBuilder.Append("cWeb.SetCellString("+kaishiweizhihang+","+kaishihanghao+","+k+",'"+JsString(QueryResult.Tables[0].Rows[i]["lqlb"].ToString())+"'); ");
					kaishiweizhihang=kaishiweizhilie+4;
					ScriptBuilder.Append("cWeb.SetCellString("+kaishiweizhihang+","+kaishihanghao+","+k+",'"+JsString(QueryResult.Tables[0].Rows[i]["lqyx"].ToString())+"'); ");
					kaishiweizhihang=kaishiweizhilie+5;
					ScriptBuilder.Append("cWeb.SetCellString("+kaishiweizhihang+","+kaishihanghao+","+k+",'"+JsString(QueryResult.Tables[0].Rows[i]["lqzy"].ToString())+"'); ");
					kaishiweizhihang=kaishiweizhilie+6;
					ScriptBuilder.Append("cWeb.SetCellString("+kaishiweizhihang+","+kaishihanghao+","+k+",'"+JsString(QueryResult.Tables[0].Rows[i]["dsxm"].ToString())+"'); ");
					kaishiweizhihang=kaishiweizhilie+7;
					ScriptBuilder.Append("cWeb.SetCellString("+kaishiweizhihang+","+kaishihanghao+","+k+",'"+JsString(QueryResult.Tables[0].Rows[i]["zhcj"].ToString())+"'); ");
					kaishiweizhihang=kaishiweizhilie+8;
					ScriptBuilder.Append("cWeb.SetCellString("+kaishiweizhihang+","+kaishihanghao+","+k+",'"+JsString(QueryResult.Tables[0].Rows[i]["jxjdj"].ToString())+"'); ");
					// i = 30 writes to row 5 + 4 = 9 of sheet 1.
					kaishihanghao=kaishihanghao+1;
				}
				// Nothing is printed or previewed when the procedure returns no candidates.
				ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
				ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
			}
			// Removing yxsh makes a reload return before any query runs.
			Session.Remove("yxsh");
			Session.Remove("yxmc");
			Session.Remove("ksbhxm");
			Session.Remove("zydm");
			Session.Remove("ksfs");

			
		}

		/// <summary>
		/// Drops line breaks and single quotes and turns double quotes into spaces.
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
		/// Null input yields an empty string.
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
		/// Collects the whole script for the request in append order.
		/// </summary>
		protected System.Text.StringBuilder ScriptBuilder = new System.Text.StringBuilder();
	}
}
