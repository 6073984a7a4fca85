/*
 * Turns the candidate dataset held in Session["cscjmcdy_ds"] into a script of cWeb calls,
 * collected in stmp, that fills a cell-report template and opens a print preview. Page_Load takes
 * the title from zs_dwxx, adds sheets according to the zys value in the second table, and writes
 * one line of twenty fields per candidate on the sheet given by its yh column. Every value is
 * escaped with JsString because each one ends up inside a single-quoted script string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Text;
using Admissions5.Component;


namespace Web.Admissions3
{
	public class dycscjmcfzy_ss1 : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			int j,w,v,q;
			// nYHStart is the first coordinate of a record's first field. nXHStart is the second
			// coordinate shared by all of that record's fields, and it carries over between
			// records so each record lands one step after the last.
			int nYHStart=2;
			int nXHStart=5;
			int nXHStep=0;
			string sTitle=JsString(new Admissions5.Component.Comm().ExecuteScalar("select dwmc from zs_dwxx")+new Admissions5.Component.Comm().ExecuteScalar("select zsnd from zs_dwxx")+"年硕士研究生初试考生名册");
			DataSet ds=(DataSet)(Session["cscjmcdy_ds"]);

			DataTable dtNames=ds.Tables[0];

			stmp.Append("  cWeb.Login( '示例通用报表系统','','LICENSE_ID','LICENSE-KEY');");
			stmp.Append("cWeb.OpenFile('../celltemplate/cscjs_ss.cll','');");

			// v counts the sheets to add. For example, zys 4 gives v 3, which emits
			// InsertSheet(1,3) and then CopySheet for sheets 1 to 3. When v is 0 or below, neither
			// step emits anything.
			v=int.Parse(ds.Tables[1].Rows[0]["zys"].ToString())-1;
			//复制表页
			if (ds.Tables[1].Rows.Count>0 && v>0)
				stmp.Append("cWeb.InsertSheet(1,"+v+");");
			for (q=1;q<v+1;q++)
				stmp.Append("cWeb.CopySheet("+q+",0);");
			if (dtNames.Rows.Count>0)
				{
				for(j=0;j<dtNames.Rows.Count;j++)				
				{		
					w=int.Parse(dtNames.Rows[j]["yh"].ToString());
					stmp.Append("cWeb.SetCurSheet("+w+");");
					// A record whose hh is a multiple of 31 writes the title and restarts at
					// nXHStart 5, so hh 30 lands at 35 and hh 31 goes back to 5. Every other
					// record follows the previous one, so the layout relies on records arriving in
					// hh order.
					if(int.Parse(dtNames.Rows[j]["hh"].ToString())%31==0)
					{
						stmp.Append("cWeb.SetCellString(2,2,"+w+",'"+sTitle+"'); ");//页标题						
						nYHStart=2;
						nXHStep=0;
						nXHStart=5;
					}
					// The fields fill first coordinates nYHStart to nYHStart+19 at one second
					// coordinate. nXHStep only holds the current field's position.
					stmp.Append("cWeb.SetCellString("+nYHStart+","+nXHStart+","+w+",'"+JsString(dtNames.Rows[j]["ksbh"].ToString())+"'); ");//考生编号
					nXHStep=nYHStart+1;
					// The name is cleaned, trimmed and then escaped, so ' O"Neil' becomes O Neil.
					stmp.Append("cWeb.SetCellString("+nXHStep+","+nXHStart+","+w+",'"+JsString(StringToAlert(dtNames.Rows[j]["xm1"].ToString()).Trim())+"'); ");//姓名
					nXHStep=nYHStart+2;
					stmp.Append("cWeb.SetCellString("+nXHStep+","+nXHStart+","+w+",'"+JsString(dtNames.Rows[j]["xb"].ToString())+"'); ");//性别
					nXHStep=nYHStart+3;
					stmp.Append("cWeb.SetCellString("+nXHStep+","+nXHStart+","+w+",'"+JsString(dtNames.Rows[j]["mz"].ToString())+"'); ");//民族
					nXHStep=nYHStart+4;
					stmp.Append("cWeb.SetCellString("+nXHStep+","+nXHStart+","+w+",'"+JsString(dtNames.Rows[j]["hkszd"].ToString().Trim())+"'); ");//户口省
					nXHStep=nYHStart+5;
					stmp.Append("cWeb.SetCellString("+nXHStep+","+nXHStart+","+w+",'"+JsString(dtNames.Rows[j]["zzmm"].ToString())+"'); ");//政治面貌
					nXHStep=nYHStart+6;
					stmp.Append("cWeb.SetCellString("+nXHStep+","+nXHStart+","+w+",'"+JsString(dtNames.Rows[j]["ksly"].ToString())+"'); ");//生源地
					nXHStep=nYHStart+7;
					stmp.Append("cWeb.SetCellString("+nXHStep+","+nXHStart+","+w+",'"+JsString(dtNames.Rows[j]["xsmc"].ToString())+"'); ");//系所名称
					nXHStep=nYHStart+8;
					stmp.Append("cWeb.SetCellString("+nXHStep+","+nXHStart+","+w+",'"+JsString(dtNames.Rows[j]["bkzy"].ToString())+"'); ");//报考专业
					nXHStep=nYHStart+9;
					stmp.Append("cWeb.SetCellString("+nXHStep+","+nXHStart+","+w+",'"+JsString(dtNames.Rows[j]["yjfx"].ToString())+"'); ");//研究方向
					nXHStep=nYHStart+10;
					stmp.Append("cWeb.SetCellString("+nXHStep+","+nXHStart+","+w+",'"+JsString(dtNames.Rows[j]["ksfs"].ToString())+"'); ");//考试方式
					nXHStep=nYHStart+11;
					stmp.Append("cWeb.SetCellString("+nXHStep+","+nXHStart+","+w+",'"+JsString(dtNames.Rows[j]["byyx"].ToString())+"'); ");//毕业院校
					nXHStep=nYHStart+12;
					stmp.Append("cWeb.SetCellString("+nXHStep+","+nXHStart+","+w+",'"+JsString(dtNames.Rows[j]["byzymc"].ToString())+"'); ");//毕业专业
					nXHStep=nYHStart+13;
					stmp.Append("cWeb.SetCellString("+nXHStep+","+nXHStart+","+w+",'"+JsString(dtNames.Rows[j]["xl"].ToString())+"'); ");//学历
					nXHStep=nYHStart+14;
					stmp.Append("cWeb.SetCellString("+nXHStep+","+nXHStart+","+w+",'"+JsString(dtNames.Rows[j]["xw"].ToString())+"'); ");//学位
					nXHStep=nYHStart+15;
					stmp.Append("cWeb.SetCellString("+nXHStep+","+nXHStart+","+w+",'"+JsString(dtNames.Rows[j]["zzll"].ToString())+"'); ");//政治理论
					nXHStep=nYHStart+16;
					stmp.Append("cWeb.SetCellString("+nXHStep+","+nXHStart+","+w+",'"+JsString(dtNames.Rows[j]["wgy"].ToString())+"'); ");//外国语
					nXHStep=nYHStart+17;
					stmp.Append("cWeb.SetCellString("+nXHStep+","+nXHStart+","+w+",'"+JsString(dtNames.Rows[j]["ywk1"].ToString())+"'); ");//第一业务课
					nXHStep=nYHStart+18;
					stmp.Append("cWeb.SetCellString("+nXHStep+","+nXHStart+","+w+",'"+JsString(dtNames.Rows[j]["ywk2"].ToString())+"'); ");//第二业务课
					nXHStep=nYHStart+19;
					stmp.Append("cWeb.SetCellString("+nXHStep+","+nXHStart+","+w+",'"+JsString(dtNames.Rows[j]["zf"].ToString())+"'); ");//总分
					nXHStep=nYHStart+20;
					stmp.Append("cWeb.SetCellString("+nXHStep+","+nXHStart+","+w+",'"+JsString(dtNames.Rows[j]["xxgzdw"].ToString())+"'); ");//报考点或学习单位
					nXHStart++;
				}//填充数据
				stmp.Append("cWeb.PrintSetSheetOpt(3);");
				stmp.Append("cWeb.PrintPreview(0,0);");
			}//dtNames.Rows.Count>0
		}
		/// <summary>
		/// Removes CR, LF and single quotes and turns each double quote into a space, so it's
		/// becomes its.
		/// </summary>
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
		/// <summary>
		/// Collects the script statements in order. Every request gets a new page instance and
		/// therefore an empty builder.
		/// </summary>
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
