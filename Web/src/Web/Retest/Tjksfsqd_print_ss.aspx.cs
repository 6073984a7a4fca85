/*
 * Builds, in stmp, a client script that drives a cWeb spreadsheet object: it opens a print
 * template, fills one column per candidate with 26 candidates per sheet, and opens a print
 * preview. The year and an SQL statement are read from the session, the statement is run, and
 * fields from its rows are written into the script.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web.Retest
{
	public class Tjksfsqd_print_ss : System.Web.UI.Page
	{
		protected System.Text.StringBuilder stmp=new System.Text.StringBuilder();

		private void Page_Load(object sender, System.EventArgs e)
		{
			int i, m;
			int line = 2;
			int k1 =4;
			int k2 = 0;
			string sql = "";
            // Both session values are set by the calling page and removed at the end, so each
            // setting yields one print script; a reload prints nothing.
            if(Session["Tjksfsqd_zsnd"]==null)
                return;
            string nd = Session["Tjksfsqd_zsnd"].ToString();
			// Assumes Session["Tjksfssh_sql"] is set whenever the year key is.
			sql=Session["Tjksfssh_sql"].ToString();
			//首先加载InsightPrint进行打印
			stmp.Append(  "  cWeb.Login( 'ExampleReportSuite','','LICENSE_USER_ID','LICENSE_KEY');"  );
			//获取指定的数据集
			System.Data.DataTable tempTable = new Admissions5.Component.Comm().GetList ( sql ).Tables[0];
			System.Data.DataTable jyyxs = new Admissions5.Component.Comm().GetList ( "select dwmc from zs_dwxx" ).Tables[0];
			//打开指定的表格模板文件
			stmp.Append(  "cWeb.OpenFile('../celltemplate/dyfsqd.cll','');"  );
			
			//插入相应的打印模板
			if ( tempTable.Rows.Count > 1 )
			{
				//循环加载相应的模板
				int temp = tempTable.Rows.Count / 26;
				if ( temp > 0 )
				{
					stmp.Append(  "cWeb.InsertSheet(1," + temp + ");"  );	//插入相应的子表
				}
			}
			//加载每一个子表的值
			for ( i = 1; i < ( tempTable.Rows.Count / 26 + 1 ); i ++ )
			{
				stmp.Append(  "cWeb.CopySheet(" + i + ",0);"  );
			}

			//循环加载相应的子表
			if ( tempTable.Rows.Count > 0 )
			{	
				for ( i = 0; i < tempTable.Rows.Count; i ++ )
				{
					// m is the sheet for row i. Every 26th row starts a new sheet, writes the year
					// at (2,2) and restarts the position counters, so i=27 lands on sheet 1 with a
					// second argument of 5.
					m = i / 26;
					//插入相应的子表
					stmp.Append(  "cWeb.SetCurSheet(" + m + ");"  );
					if ( i % 26 == 0 )
					{
						stmp.Append(  "cWeb.SetCellString(2,2," + m + ",'" + HttpUtility.JavaScriptStringEncode(nd) + "'); "  );
						line = 2;
						k1 = 4;	
						k2 = 0;
					}
			
					//报名号
					stmp.Append(  "cWeb.SetCellString(" + line + "," + k1 + "," + m + ",'" + HttpUtility.JavaScriptStringEncode(tempTable.Rows[i]["ksbh"].ToString()) + "'); "  );
					// Each record fills one column. The second argument, k1, advances by one per
					// record from 4, while the first takes fixed offsets 0, 1, 2, 5, 8 and 9 from
					// line for the six fields.
					k2 = line+1;
					//姓名
					stmp.Append(  "cWeb.SetCellString(" + k2 + "," + k1 + "," + m + ",'" + HttpUtility.JavaScriptStringEncode(StringToAlert(tempTable.Rows[i]["xm1"].ToString()).Trim()) + "'); "  );
				
					//原毕业学校
					k2 = line+2;
					stmp.Append(  "cWeb.SetCellString(" + k2 + "," + k1 + "," + m + ",'" + HttpUtility.JavaScriptStringEncode(tempTable.Rows[i]["ybkdw"].ToString()) + "'); "  );

					//所学专业
					k2 = line+5;
					stmp.Append(  "cWeb.SetCellString(" + k2 + "," + k1 + "," + m + ",'" + HttpUtility.JavaScriptStringEncode(tempTable.Rows[i]["ybkzy"].ToString().Trim()) + "'); "  );
				
					//调剂院系
					k2 = line+8;
					stmp.Append(  "cWeb.SetCellString(" + k2 + "," + k1 + "," + m + ",'" + HttpUtility.JavaScriptStringEncode(tempTable.Rows[i]["tjyx"].ToString()) + "'); "  );
				
					//调剂专业
					k2 = line+9;
					stmp.Append(  "cWeb.SetCellString(" + k2 + "," + k1 + "," + m + ",'" + HttpUtility.JavaScriptStringEncode(tempTable.Rows[i]["tjzy"].ToString()) + "'); "  );
					k1=k1+1;
				}
				//进行打印预览
				stmp.Append("cWeb.PrintSetSheetOpt(3);");
				stmp.Append(  "cWeb.PrintPreview(0,0);"  );
			}
            Session.Remove("Tjksfsqd_zsnd");
			Session.Remove("Tjksfssh_sql");
		}

		/// <summary>
		/// Removes CR, LF and single quotes and turns double quotes into spaces, so a'b"c becomes
		/// ab c.
		/// </summary>
		public string StringToAlert( string value )
		{
			string tempValue = value.Replace( "\n" , "" );
			tempValue=tempValue.Replace("\r","");
			tempValue = tempValue.Replace( '"' , ' ' );
			tempValue = tempValue.Replace( "'" , "" );
			return tempValue;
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
