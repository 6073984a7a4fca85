/*
 * Builds a script that fills a report template for printing, with one record per column. Page_Load
 * runs ayxtjbkqkb_ss_proc with the nd and yx session values, then appends cWeb commands to
 * PrintBuffer in order: open the template, add and format extra sheets, write each record's 22
 * fields down one column, then set print options and preview. Every 31 records start a new sheet
 * and reset the column to 5. String fields pass through JsString because they are embedded in
 * single-quoted script literals.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Admissions5.SystemFramework;
using System.Data.SqlClient;

namespace Web.Enrollment
{
	/// <summary>
	/// dyyxbktjb_ss_print 的摘要说明。
	/// </summary>
	public class dyyxbktjb_ss_print : System.Web.UI.Page
	{
   		/// <summary>
   		/// Result of the stored procedure; only Tables[0] is read.
   		/// </summary>
   		protected System.Data.DataSet ResultData;
		/// <summary>
		/// Holds the generated script text; every appended command ends in a semicolon so the
		/// commands can be concatenated.
		/// </summary>
		protected System.Text.StringBuilder PrintBuffer =new System.Text.StringBuilder();
		private void Page_Load(object sender, System.EventArgs e)
		{
			int i;
			// j is the first row of a record's fields and k is its column; both reset at each
			// 31-record boundary.
			int j=2;//行数
			int k=5;//列数
			int SheetNo=0;
			PrintBuffer.Append("  cWeb.Login( '东软通用报表系统','','<SERIAL_NUMBER>','<LICENSE_KEY>');");
			SqlParameter[] parameters = {  
											new SqlParameter("@nd", SqlDbType.VarChar),
											new SqlParameter("@yxsh", SqlDbType.VarChar)};
			// Session["nd"] and Session["yx"] must be present, because ToString is called on them
			// directly.
			parameters[0].Value = Session["nd"].ToString();
			parameters[1].Value = Session["yx"].ToString();
			ResultData= new Admissions5.Component.Comm().ExecuteStored("ayxtjbkqkb_ss_proc", parameters);
			//加载模板
			PrintBuffer.Append("cWeb.OpenFile('../celltemplate/ayxtjbmrs_ss.cll','');");
			//调整工作表
			if(ResultData.Tables[0].Rows.Count>1)
			{
				// Rows/31 extra sheets are inserted after sheet 0; e.g. 70 rows insert 2 sheets.
				int rowcount=ResultData.Tables[0].Rows.Count/31;
				if(rowcount>0)
					PrintBuffer.Append("cWeb.InsertSheet(1,"+rowcount+");");
			}
			//拷贝格式
			for(int l=1;l<ResultData.Tables[0].Rows.Count/31+1;l++)
			{
				// Sheets 1 through Rows/31 each receive sheet 0's format, so the 70-row case
				// copies it to sheets 1 and 2.
				PrintBuffer.Append("cWeb.CopySheet("+l+",0);");
			}

			//写记录
			for(i=0;i<ResultData.Tables[0].Rows.Count;i++)
			{
				//当前工作表
				SheetNo=i/31;
				// Integer division picks the sheet: records 0 to 30 go to sheet 0, records 31 to
				// 61 to sheet 1, and so on.
				PrintBuffer.Append("cWeb.SetCurSheet("+SheetNo+");");
				//设置起始行和列
				if(i%31==0)
				{
					j=2;
					k=5;
				}
				//第I行数据


				PrintBuffer.Append("cWeb.SetCellString("+j+","+k+","+SheetNo+",'"+JsString(ResultData.Tables[0].Rows[i]["yxsmmc"].ToString())+"'); ");
				// Each field sits one row below the previous one in the same column, so a record
				// spans rows j to j+21, i.e. rows 2 to 23.
				int a=j+1;
				PrintBuffer.Append("cWeb.SetCellString("+a+","+k+","+SheetNo+",'"+JsString(ResultData.Tables[0].Rows[i]["bmrs"].ToString())+"'); ");
				int b=j+2;
				PrintBuffer.Append("cWeb.SetCellString("+b+","+k+","+SheetNo+",'"+JsString(ResultData.Tables[0].Rows[i]["msrs"].ToString())+"'); ");
				int c=j+3;
				PrintBuffer.Append("cWeb.SetCellString("+c+","+k+","+SheetNo+",'"+JsString(ResultData.Tables[0].Rows[i]["ksrs"].ToString())+"'); ");
				int d=j+4;
				// Numeric fields are written unquoted through SetCellDouble, so their ToString
				// text becomes a script number literal.
				PrintBuffer.Append("cWeb.SetCellDouble("+d+","+k+","+SheetNo+","+ResultData.Tables[0].Rows[i]["zttkrs"].ToString()+"); ");
				int ee=j+5;
				PrintBuffer.Append("cWeb.SetCellDouble("+ee+","+k+","+SheetNo+","+ResultData.Tables[0].Rows[i]["ztdkrs"].ToString()+"); ");
				int f=j+6;
				PrintBuffer.Append("cWeb.SetCellDouble("+f+","+k+","+SheetNo+","+ResultData.Tables[0].Rows[i]["ztzmts1"].ToString()+"); ");
				int g=j+7;
				PrintBuffer.Append("cWeb.SetCellDouble("+g+","+k+","+SheetNo+","+ResultData.Tables[0].Rows[i]["ztzmts2"].ToString()+"); ");
				int h=j+8;
				PrintBuffer.Append("cWeb.SetCellDouble("+h+","+k+","+SheetNo+","+ResultData.Tables[0].Rows[i]["ztzmts3"].ToString()+"); ");
				int x=j+9;
				PrintBuffer.Append("cWeb.SetCellDouble("+x+","+k+","+SheetNo+","+ResultData.Tables[0].Rows[i]["ztzmts4"].ToString()+"); ");
				int y=j+10;
				PrintBuffer.Append("cWeb.SetCellDouble("+y+","+k+","+SheetNo+","+ResultData.Tables[0].Rows[i]["bdtkrs"].ToString()+"); ");
				int z=j+11;
				PrintBuffer.Append("cWeb.SetCellDouble("+z+","+k+","+SheetNo+","+ResultData.Tables[0].Rows[i]["bddkrs"].ToString()+"); ");
				int aa=j+12;
				PrintBuffer.Append("cWeb.SetCellDouble("+aa+","+k+","+SheetNo+","+ResultData.Tables[0].Rows[i]["bdzmts1"].ToString()+"); ");
				int ab=j+13;
				PrintBuffer.Append("cWeb.SetCellDouble("+ab+","+k+","+SheetNo+","+ResultData.Tables[0].Rows[i]["bdzmts2"].ToString()+"); ");
				int ac=j+14;
				PrintBuffer.Append("cWeb.SetCellDouble("+ac+","+k+","+SheetNo+","+ResultData.Tables[0].Rows[i]["bdzmts3"].ToString()+"); ");
				int ad=j+15;
				PrintBuffer.Append("cWeb.SetCellDouble("+ad+","+k+","+SheetNo+","+ResultData.Tables[0].Rows[i]["bdzmts4"].ToString()+"); ");
				int ae=j+16;
				PrintBuffer.Append("cWeb.SetCellDouble("+ae+","+k+","+SheetNo+","+ResultData.Tables[0].Rows[i]["wdtkrs"].ToString()+"); ");
				int af=j+17;
				PrintBuffer.Append("cWeb.SetCellDouble("+af+","+k+","+SheetNo+","+ResultData.Tables[0].Rows[i]["wddkrs"].ToString()+"); ");
				int ag=j+18;
				PrintBuffer.Append("cWeb.SetCellDouble("+ag+","+k+","+SheetNo+","+ResultData.Tables[0].Rows[i]["wdzmts1"].ToString()+"); ");
				int ah=j+19;
				PrintBuffer.Append("cWeb.SetCellDouble("+ah+","+k+","+SheetNo+","+ResultData.Tables[0].Rows[i]["wdzmts2"].ToString()+"); ");
				int ai=j+20;
				PrintBuffer.Append("cWeb.SetCellDouble("+ai+","+k+","+SheetNo+","+ResultData.Tables[0].Rows[i]["wdzmts3"].ToString()+"); ");
				int aj=j+21;
				PrintBuffer.Append("cWeb.SetCellDouble("+aj+","+k+","+SheetNo+","+ResultData.Tables[0].Rows[i]["wdzmts4"].ToString()+"); ");
				// Advancing k moves the next record to the next column; with 31 records per sheet,
				// columns 5 to 35 are used.
				k++;
			}
			// Print options and preview are queued only after all cells are written.
			PrintBuffer.Append("cWeb.PrintSetSheetOpt(3);");
			PrintBuffer.Append("cWeb.PrintPreview(0,0);");
			
		}
		/// <summary>
		/// 处理返回的字符串，把"\n","\r",单引号等替掉
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string JsString(string value)
		{
			// Escapes each character so the result can sit inside a quoted script string.
			// Backslash and both quote marks get a backslash, CR and LF become \r and \n, and <
			// and > become \x3c and \x3e so a literal </script> cannot appear. U+2028 and U+2029
			// are escaped because script treats them as line breaks. For example, a'b becomes
			// a\'b. The value must not be null.
			System.Text.StringBuilder sb=new System.Text.StringBuilder(value.Length);
			foreach(char ch in value)
			{
				switch(ch)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\'': sb.Append("\\'"); break;
					case '"': sb.Append("\\\""); break;
					case '\r': sb.Append("\\r"); break;
					case '\n': sb.Append("\\n"); break;
					case '<': sb.Append("\\x3c"); break;
					case '>': sb.Append("\\x3e"); break;
					case '\u2028': sb.Append("\\u2028"); break;
					case '\u2029': sb.Append("\\u2029"); break;
					default: sb.Append(ch); break;
				}
			}
			return sb.ToString();
		}
		public string StringToAlert(string value)
		{
			// Removes CR, LF and single quotes and turns double quotes into spaces, so say "hi"
			// becomes say  hi .
			string temp=value.Replace("\n","");
			temp=temp.Replace("\r","");
			temp=temp.Replace('"',' ');
			temp=temp.Replace("'","");
			return temp;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			// Load is wired in InitializeComponent before base.OnInit so that Page_Load runs.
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
