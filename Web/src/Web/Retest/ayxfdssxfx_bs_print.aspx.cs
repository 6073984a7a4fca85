/*
 * Builds a cWeb script that prints the rows of p_bs_ayxfdssxfx_proc, filtered by the ayxfsds_hxlb
 * session value, across as many sheets of the yxfdshzsxfx_bs.cll template as needed, at 43 rows
 * per sheet. Page_Load first sizes the workbook with InsertSheet and CopySheet, then selects each
 * row's sheet and writes ten columns. Finally it sets the print option and opens the preview.
 * StringToAlert cleans every value before it is quoted into the script.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Retest
{
	public class ayxfdssxfx_bs_print : System.Web.UI.Page
	{
		protected System.Text.StringBuilder OutputScript=new System.Text.StringBuilder();
		protected System.Data.DataSet dsXsInfo;

		protected System.Data.DataSet ReportData;
		private void Page_Load(object sender, System.EventArgs e)
		{
			int i;
			int j=2;
			int k=3;
			OutputScript.Append("  cWeb.Login( '东软通用报表系统','','<LICENSE_USER>','<LICENSE_SERIAL>');");
				int iSheet,iRow,n;
				SqlParameter[] sqlParams = new SqlParameter[1];
				sqlParams[0] = new SqlParameter("@hxlb", SqlDbType.VarChar);
				// A missing session entry sends an empty string as @hxlb.
				sqlParams[0].Value = Admissions5.SystemFramework.Tools.IsNull(Session["ayxfsds_hxlb"],"").ToString();
				ReportData=new Admissions5.Component.Comm().ExecuteStored("p_bs_ayxfdssxfx_proc",sqlParams);
				
				OutputScript.Append("cWeb.OpenFile('../celltemplate/yxfdshzsxfx_bs.cll','');");
				// With more than one row, j becomes the number of full 43-row blocks, and that
				// number is passed to InsertSheet; for 100 rows, 100/43 gives 2.
				if(ReportData.Tables[0].Rows.Count>1)
				{
					j=ReportData.Tables[0].Rows.Count/43;
					k=ReportData.Tables[0].Rows.Count%43;
					n=j+1;
					OutputScript.Append("cWeb.InsertSheet(1,"+j+");");
				}
				// Runs for sheets 1 up to Count/43, always with 0 as the second argument; 100 rows
				// give CopySheet(1,0) and CopySheet(2,0), so sheets 0 to 2 exist.
				for(iSheet=1;iSheet<ReportData.Tables[0].Rows.Count/43+1;iSheet++)
					OutputScript.Append("cWeb.CopySheet("+iSheet+",0);");
				int m=0;
				for(i=0;i<ReportData.Tables[0].Rows.Count;i++)
				{
					// Row i goes to sheet i/43, and m restarts at 3 on each sheet's first row, so
					// each sheet uses rows 3 to 45. With 100 rows, row 86 is written to sheet 2,
					// row 3, and row 99 to sheet 2, row 16.
					iSheet=i/43;
					OutputScript.Append("cWeb.SetCurSheet("+iSheet+");");
					if(i%43==0)
						m=3;
					OutputScript.Append("cWeb.SetCellString(2,"+m+","+iSheet+",'"+StringToAlert(ReportData.Tables[0].Rows[i]["yxsh"].ToString())+"'); ");
					OutputScript.Append("cWeb.SetCellString(3,"+m+","+iSheet+",'"+StringToAlert(ReportData.Tables[0].Rows[i]["yxmc"].ToString())+"'); ");
					OutputScript.Append("cWeb.SetCellString(4,"+m+","+iSheet+",'"+StringToAlert(ReportData.Tables[0].Rows[i]["dsbh"].ToString())+"'); ");
					OutputScript.Append("cWeb.SetCellString(5,"+m+","+iSheet+",'"+StringToAlert(ReportData.Tables[0].Rows[i]["dsxm"].ToString())+"'); ");
					// The count fields from bmrs onward go through IsDBNull first, so a null
					// prints as an empty cell; yxsh to dsxm are converted directly.
					OutputScript.Append("cWeb.SetCellString(6,"+m+","+iSheet+",'"+StringToAlert(Admissions5.SystemFramework.Tools.IsDBNull(ReportData.Tables[0].Rows[i]["bmrs"],"").ToString())+"'); ");
					OutputScript.Append("cWeb.SetCellString(7,"+m+","+iSheet+",'"+StringToAlert(Admissions5.SystemFramework.Tools.IsDBNull(ReportData.Tables[0].Rows[i]["tkrs"],"").ToString())+"'); ");
					OutputScript.Append("cWeb.SetCellString(8,"+m+","+iSheet+",'"+StringToAlert(Admissions5.SystemFramework.Tools.IsDBNull(ReportData.Tables[0].Rows[i]["ptrs"],"").ToString())+"'); ");
					OutputScript.Append("cWeb.SetCellString(9,"+m+","+iSheet+",'"+StringToAlert(Admissions5.SystemFramework.Tools.IsDBNull(ReportData.Tables[0].Rows[i]["wprs"],"").ToString())+"'); ");
					OutputScript.Append("cWeb.SetCellString(10,"+m+","+iSheet+",'"+StringToAlert(Admissions5.SystemFramework.Tools.IsDBNull(ReportData.Tables[0].Rows[i]["tqgbrs"],"").ToString())+"'); ");
					OutputScript.Append("cWeb.SetCellString(11,"+m+","+iSheet+",'"+StringToAlert(Admissions5.SystemFramework.Tools.IsDBNull(ReportData.Tables[0].Rows[i]["sbldrs"],"").ToString())+"'); ");
					m++;
				}

				OutputScript.Append("cWeb.PrintSetSheetOpt(3);");
				OutputScript.Append("cWeb.PrintPreview(0,0);");
				Session.Remove("kcapsyb_sql"); 
		}
		/// <summary>
		/// Removes newlines and single quotes and replaces double quotes with spaces before a value
		/// is wrapped in single quotes in the script.
		/// </summary>
		public string StringToAlert(string value)
		{
			string str=value.Replace("\n","");
			str=str.Replace("\r","");
			str=str.Replace('"',' ');
			str=str.Replace("'","");
			return str;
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
