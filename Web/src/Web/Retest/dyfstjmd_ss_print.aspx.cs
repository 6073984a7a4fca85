/*
 * Builds a client-side print script for a list of students who failed a physical examination.
 * Page_Load runs the query stored in session and appends calls on the cWeb object to PrintScript.
 * Those calls open a template, add one sheet for each 49 rows, fill a title and four columns for
 * each row, and then show a print preview.
 */
namespace Web.Retest
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Admissions5.SystemFramework;
	using System.Text;
	using System.Web.UI;

	public class dyfstjmd_ss_print : System.Web.UI.Page
	{
		protected DataSet ResultData;
		private void Page_Load(object sender, System.EventArgs e)
		{
			int i,j,g1=0;			
			int ji=0;
			int sf=0,szh=0;

			PrintScript.Append("  cWeb.Login( '东软通用报表系统','','YOUR_LICENSE_USER','YOUR_LICENSE_KEY');");
			int col1;
		
		    string sql="";
			// These session values must already be set, because a missing key makes ToString
			// throw.
			sql=Session["sqldyfstgjcb"].ToString();
			string year = Session["nd"].ToString();
			ResultData=new Admissions5.Component.Comm().GetList(sql);
			string yx=Session["yx"].ToString();
			string yxm="";
			if (yx=="") 
			{
				yxm="样例学院"+year+"年体检不合格名单";
			}
			else
			{
				yxm="样例学院"+yx+year+"年体检不合格名单";
			}
			PrintScript.Append("cWeb.OpenFile('../celltemplate/tjmd_ss.cll','');");
			//批量打印
			if (ResultData.Tables[0].Rows.Count>1)
			{
				// Each sheet holds 49 rows. For 100 rows, sf is 2, so two sheets are inserted
				// after sheet 0. The next loop copies sheet 0 into sheets 1 and 2, and rows 98 and
				// 99 land on sheet 2.
				sf=ResultData.Tables[0].Rows.Count/49;
				if (sf>0)
					PrintScript.Append("cWeb.InsertSheet(1,"+sf+");");	
			}
			for(i=1;i<ResultData.Tables[0].Rows.Count/49+1;i++)
				PrintScript.Append("cWeb.CopySheet("+(i)+",0);");

			for(j=0;j<ResultData.Tables[0].Rows.Count;j++)
			{
				
				szh=j/49;				
				PrintScript.Append("cWeb.SetCurSheet("+szh+");");
				// The first row of each sheet writes the title into column 2, row 3, and restarts
				// data at column 2, row 6.
				if (j%49==0)
				{
					PrintScript.Append("cWeb.SetCellString(2,3,"+szh+",'"+yxm+"'); ");					
					g1=2;ji=6;
				}
				
				// Each value passes through Tools.StringToAlert and then JavaScript encoding
				// before it is placed in the single-quoted script literal.
				PrintScript.Append("cWeb.SetCellString("+g1+","+ji+","+szh+",'"+HttpUtility.JavaScriptStringEncode(Tools.StringToAlert(ResultData.Tables[0].Rows[j]["ksbh"].ToString()))+"'); ");
				col1=g1+1;
				PrintScript.Append("cWeb.SetCellString("+col1+","+ji+","+szh+",'"+HttpUtility.JavaScriptStringEncode(Tools.StringToAlert(ResultData.Tables[0].Rows[j]["xm"].ToString()))+"'); ");
				col1=g1+2;
				PrintScript.Append("cWeb.SetCellString("+col1+","+ji+","+szh+",'"+HttpUtility.JavaScriptStringEncode(Tools.StringToAlert(ResultData.Tables[0].Rows[j]["xb"].ToString()))+"'); ");
				col1=g1+3;
				PrintScript.Append("cWeb.SetCellString("+col1+","+ji+","+szh+",'"+HttpUtility.JavaScriptStringEncode(Tools.StringToAlert(ResultData.Tables[0].Rows[j]["mz"].ToString()))+"'); ");
				ji++;																							
			}
			PrintScript.Append("cWeb.PrintSetSheetOpt(3);");
			PrintScript.Append("cWeb.PrintPreview(0,0);");				
		}
		/// <summary>
		/// 过滤特殊字符
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public string StringToAlert(string value)
		{
			// Drops line breaks and single quotes, and turns double quotes into spaces.
			string tempValue = value.Replace("\n","");
			tempValue = tempValue.Replace("\r","");
			tempValue = tempValue.Replace('"',' ');
			tempValue = tempValue.Replace("'","");
			return tempValue;
		}
				


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Collects the script text for the request; Page_Load only appends to it.
		/// </summary>
		protected StringBuilder PrintScript = new StringBuilder();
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
