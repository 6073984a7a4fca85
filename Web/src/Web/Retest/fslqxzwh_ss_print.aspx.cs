/*
 * Builds a block of client script that drives a spreadsheet-style control named cWeb and exposes
 * it as ScriptBuilder. The script logs in, opens the yxfslqxzgy.cll template, writes report values
 * into cells and ends with a print preview. The values come from one stored procedure called with
 * the admission year and the session's college code. That procedure must return at least four
 * result tables, since tables 0 to 3 are indexed directly. Every value passes through JsString
 * before it is placed in a single-quoted script literal. Session["yxsh"] is consumed and removed
 * at the end.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using Admissions5.SystemFramework;
using System.Text;

namespace Web.Retest
{
	public class fslqxzwh_ss_print : System.Web.UI.Page
	{
		/// <summary>
		/// Statements are appended in the order they must run: login, open template, fill cells,
		/// preview.
		/// </summary>
		protected StringBuilder ScriptBuilder=new StringBuilder();
		protected DataSet ReportData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			int i;
			// Nothing is printed without the session's college, as on a reload after its removal below.
			if(Session["yxsh"]==null) return;
			// The first coordinate of each major's cells starts at row and runs to row+8. The
			// second coordinate starts at coln and grows by one per major. For example, the first
			// major fills (2..10, 6) and the second fills (2..10, 7).
			int row=2;
			int coln=6;
			int colm=0;

			ScriptBuilder.Append("  cWeb.Login( '示例单位','','LICENSE_ID','LICENSE_KEY');");
			string nd=Tools.IsDBNull(new Admissions5.Component.Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
			SqlParameter[] sqlPara=new SqlParameter[2];
			sqlPara[0]=new SqlParameter("@nd",SqlDbType.NVarChar);
			sqlPara[1]=new SqlParameter("@yxsh",SqlDbType.NVarChar);
			sqlPara[0].Value=nd;
			sqlPara[1].Value=Tools.IsNull(Session["yxsh"].ToString(),"").ToString();
			// Tables[0] holds one row per major. Tables[1] to Tables[3] are single-row summaries
			// read only from row 0.
			this.ReportData=new Admissions5.Component.Comm().ExecuteStored("p_scyxfslqgy_ss_proc",sqlPara);
			ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/yxfslqxzgy.cll','');");
			int bj;
			// bj is the count of matching rows in zs_ss_fsdkjfgzb. When it is zero, cells (9,5)
			// and (10,5) are blanked. The loop then skips first coordinates 9 and 10 (row+7 and
			// row+8), so fs1 and fs2 are never written.
			bj=int.Parse(new Admissions5.Component.Comm().ExecuteScalar("select count(*) from zs_ss_fsdkjfgzb where nd='"+nd.Replace("'","''")+"' and yxsh='"+Session["yxsh"].ToString().Replace("'","''")+"'").ToString());
			if(bj==0)
			{
				ScriptBuilder.Append("cWeb.SetCellString(9,5,0,''); ");
				ScriptBuilder.Append("cWeb.SetCellString(10,5,0,''); ");
			}
			
			
			if(this.ReportData.Tables[0].Rows.Count>0)
			{
				// Rows[0] assumes py_xs has a row for the college code. The title is built from
				// the year, the college name (xsmc) and a fixed suffix.
				DataTable dt=new Admissions5.Component.Comm().GetList("select xsmc,xsbh from py_xs where xsbh='"+Session["yxsh"].ToString().Replace("'","''")+"'").Tables[0];

				ScriptBuilder.Append("cWeb.SetCellString(2,2,0,'"+JsString(nd+"年"+dt.Rows[0]["xsmc"].ToString()+"硕士研究生复试录取细则概要")+"'); ");

				for(i=0;i<this.ReportData.Tables[0].Rows.Count;i++)
				{
					ScriptBuilder.Append("cWeb.SetCellString("+row+","+coln+",0,'"+JsString(this.ReportData.Tables[0].Rows[i]["zydm"].ToString())+"'); ");
					colm=row+1;ScriptBuilder.Append("cWeb.SetCellString("+colm+","+coln+",0,'"+JsString(this.ReportData.Tables[0].Rows[i]["zymc"].ToString())+"'); ");
					colm=row+2;ScriptBuilder.Append("cWeb.SetCellString("+colm+","+coln+",0,'"+JsString(this.ReportData.Tables[0].Rows[i]["zzcj"].ToString())+"'); ");
					colm=row+3;ScriptBuilder.Append("cWeb.SetCellString("+colm+","+coln+",0,'"+JsString(this.ReportData.Tables[0].Rows[i]["wgycj"].ToString())+"'); ");
					colm=row+4;ScriptBuilder.Append("cWeb.SetCellString("+colm+","+coln+",0,'"+JsString(this.ReportData.Tables[0].Rows[i]["ywk1cj"].ToString())+"'); ");
					colm=row+5;ScriptBuilder.Append("cWeb.SetCellString("+colm+","+coln+",0,'"+JsString(this.ReportData.Tables[0].Rows[i]["ywk2cj"].ToString())+"'); ");
					colm=row+6;ScriptBuilder.Append("cWeb.SetCellString("+colm+","+coln+",0,'"+JsString(this.ReportData.Tables[0].Rows[i]["zf"].ToString())+"'); ");
					colm=row+7;if(bj!=0)
							   ScriptBuilder.Append("cWeb.SetCellString("+colm+","+coln+",0,'"+JsString(this.ReportData.Tables[0].Rows[i]["fs1"].ToString())+"'); ");
					colm=row+8;if(bj!=0)
							   ScriptBuilder.Append("cWeb.SetCellString("+colm+","+coln+",0,'"+JsString(this.ReportData.Tables[0].Rows[i]["fs2"].ToString())+"'); ");
					coln=coln+1;
				}
			}

			// These summary values go to fixed cells. Table 1 fills second coordinates 24 and 26
			// in row 3 and row 8. Table 2 fills z1 to z11 across second coordinates 26 to 36 of
			// row 3.
			if(this.ReportData.Tables[1].Rows.Count>0)
			{
				ScriptBuilder.Append("cWeb.SetCellString(3,24,0,'"+JsString(this.ReportData.Tables[1].Rows[0]["sxrs"].ToString())+"'); ");
				ScriptBuilder.Append("cWeb.SetCellString(8,24,0,'"+JsString(this.ReportData.Tables[1].Rows[0]["fsbl"].ToString())+"'); ");
			}
			if(this.ReportData.Tables[2].Rows.Count>0)
			{
				ScriptBuilder.Append("cWeb.SetCellString(3,26,0,'"+JsString(this.ReportData.Tables[2].Rows[0]["z1"].ToString())+"'); ");
				ScriptBuilder.Append("cWeb.SetCellString(3,27,0,'"+JsString(this.ReportData.Tables[2].Rows[0]["z2"].ToString())+"'); ");
				ScriptBuilder.Append("cWeb.SetCellString(3,28,0,'"+JsString(this.ReportData.Tables[2].Rows[0]["z3"].ToString())+"'); ");
				ScriptBuilder.Append("cWeb.SetCellString(3,29,0,'"+JsString(this.ReportData.Tables[2].Rows[0]["z4"].ToString())+"'); ");
				ScriptBuilder.Append("cWeb.SetCellString(3,30,0,'"+JsString(this.ReportData.Tables[2].Rows[0]["z5"].ToString())+"'); ");
				ScriptBuilder.Append("cWeb.SetCellString(3,31,0,'"+JsString(this.ReportData.Tables[2].Rows[0]["z6"].ToString())+"'); ");
				ScriptBuilder.Append("cWeb.SetCellString(3,32,0,'"+JsString(this.ReportData.Tables[2].Rows[0]["z7"].ToString())+"'); ");
				ScriptBuilder.Append("cWeb.SetCellString(3,33,0,'"+JsString(this.ReportData.Tables[2].Rows[0]["z8"].ToString())+"'); ");
				ScriptBuilder.Append("cWeb.SetCellString(3,34,0,'"+JsString(this.ReportData.Tables[2].Rows[0]["z9"].ToString())+"'); ");
				ScriptBuilder.Append("cWeb.SetCellString(3,35,0,'"+JsString(this.ReportData.Tables[2].Rows[0]["z10"].ToString())+"'); ");
				ScriptBuilder.Append("cWeb.SetCellString(3,36,0,'"+JsString(this.ReportData.Tables[2].Rows[0]["z11"].ToString())+"'); ");
			}
			
			if(this.ReportData.Tables[3].Rows.Count>0)
				ScriptBuilder.Append("cWeb.SetCellString(3,39,0,'"+JsString(StringToAlert(this.ReportData.Tables[3].Rows[0]["q1"].ToString()).ToString())+"'); ");
			ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
			// This is the last step. If anything above throws, the session key stays set and a
			// reload tries again.
			Session.Remove("yxsh");
		}
		/// <summary>
		/// Removes CR and LF, turns double quotes into spaces and drops single quotes. For example,
		/// it'ok"x becomes itok x.
		/// </summary>
		public string StringToAlert(string value)
		{
			string s=value.Replace("\n","");
			s=s.Replace("\r","");
			s=s.Replace('"',' ');
			s=s.Replace("'","");
			return s;
		}

		private static string JsString(string value)
		{
			StringBuilder sb=new StringBuilder(value.Length);
			foreach(char c in value)
			{
				if(c=='\\'||c=='\''||c=='"'||c<' '||c=='<'||c=='>'||c=='&'||c=='\u2028'||c=='\u2029')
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
	}
}
