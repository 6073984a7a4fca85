/*
 * Builds a script of cWeb calls that fills a spreadsheet template with one record per row of the
 * query held in Session["sql"], 31 rows per sheet, and ends with a print preview. Page_Load first
 * reads a title from zs_dwxx plus Session["fskslx"]. It then appends commands to SheetCommands in
 * a fixed order: login, open the template, add and copy sheets, then fill each row. Every value
 * passes through JsEncode so it can sit inside a single-quoted JavaScript argument. The xm1 name
 * first goes through StringToAlert.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using System.Text;
namespace Web.Admissions3
{
	public class StudentSheetPrintPage: System.Web.UI.Page
	{
		/// <summary>
		/// Accumulates the JavaScript calls on cWeb; it is protected so the page class generated
		/// from the .aspx markup can write it out.
		/// </summary>
		protected System.Text.StringBuilder SheetCommands = new StringBuilder();

		private void Page_Load(object sender, System.EventArgs e)
		{
			int i,j,m;
			// rowcount and colcount are the first two SetCellString arguments. The first steps
			// through a record's 22 fields (2 to 23) via colused. The second is fixed for a record
			// and moves on by one per record, starting at 5 on each sheet.
			int rowcount=2;
			int colcount=5;			
			string sql="";
			int colused=0;
			// The leading empty string turns the + chain into string concatenation of the two
			// ExecuteScalar results and the session value.
			string xxmc=""+new Admissions5.Component.Comm().ExecuteScalar("select dwmc from zs_dwxx")+new Admissions5.Component.Comm().ExecuteScalar("select zsnd from zs_dwxx")+Session["fskslx"].ToString();
			sql=Session["sql"].ToString();
			// Login is appended first so it comes before OpenFile and every later cell call.
			SheetCommands.Append("  cWeb.Login( 'Example Reports','','CELL_LICENSE_ID','CELL_LICENSE_KEY');");
			DataTable dt=new Admissions5.Component.Comm().GetList(sql).Tables[0];
			DataTable dt1=new Admissions5.Component.Comm().GetList("select dwmc from zs_dwxx").Tables[0];
			SheetCommands.Append("cWeb.OpenFile('../celltemplate/fsksmc_ss.cll','');");
			if (dt.Rows.Count>1)
			{
				// Rows go 31 to a sheet, so j counts the sheets needed beyond sheet 0. For
				// example, 70 rows give j=2: rows 0-30, 31-61 and 62-69.
				j=dt.Rows.Count/31;
				if(j>0)
                    SheetCommands.Append("cWeb.InsertSheet(1,"+j+");");
			}
			// Pairs each added sheet i with sheet 0 through CopySheet; 70 rows emit CopySheet(1,0)
			// and CopySheet(2,0). With fewer than 31 rows the loop does not run.
			for(i=1;i<dt.Rows.Count/31+1;i=i+1)
				SheetCommands.Append("cWeb.CopySheet("+i+",0);");
			// With no rows nothing more is appended, so no preview command is emitted.
			if (dt.Rows.Count>0)
			{
				for(i=0;i<dt.Rows.Count;i=i+1)
				{
					// m is the sheet for row i. SetCurSheet is emitted for every row, but its
					// value only changes every 31 rows.
					m=i/31;
					SheetCommands.Append("cWeb.SetCurSheet("+m+");");
					// The first row of each sheet writes the title at (2,2) and resets the
					// positions. For example, row 31 starts sheet 1 at colcount 5, and row 33
					// lands at colcount 7.
					if(i%31==0)
					{
						SheetCommands.Append("cWeb.SetCellString(2,2,"+m+",'"+JsEncode(xxmc)+"'); ");
						rowcount=2;
						colcount=5;
						colused=0;
					}
					SheetCommands.Append("cWeb.SetCellString("+rowcount+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["ksbh"].ToString())+"'); ");
					// colused carries the first coordinate of each following field, from
					// rowcount+1 up to rowcount+21.
					colused=rowcount+1;
					// The name goes through StringToAlert and Trim before encoding; hkszd below is
					// trimmed as well.
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(StringToAlert(dt.Rows[i]["xm1"].ToString()).Trim())+"'); ");
					colused=rowcount+2;
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["xb"].ToString())+"'); ");
					colused=rowcount+3;
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["mz"].ToString())+"'); ");
					colused=rowcount+4;
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["hkszd"].ToString().Trim())+"'); ");
					colused=rowcount+5;
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["zzmm"].ToString())+"'); ");
					colused=rowcount+6;
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["ksly"].ToString())+"'); ");
					colused=rowcount+7;
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["xsmc"].ToString())+"'); ");
					colused=rowcount+8;
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["bkzy"].ToString())+"'); ");
					colused=rowcount+9;
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["yjfx"].ToString())+"'); ");
					colused=rowcount+10;
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["ksfs"].ToString())+"'); ");
					colused=rowcount+11;
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["byyx"].ToString())+"'); ");
					colused=rowcount+12;
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["byzymc"].ToString())+"'); ");
					colused=rowcount+13;
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["xl"].ToString())+"'); ");
					colused=rowcount+14;
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["xw"].ToString())+"'); ");
					colused=rowcount+15;
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["zzll"].ToString())+"'); ");
					colused=rowcount+16;
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["wgy"].ToString())+"'); ");
					colused=rowcount+17;
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["ywk1"].ToString())+"'); ");
					colused=rowcount+18;
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["ywk2"].ToString())+"'); ");
					colused=rowcount+19;
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["zf"].ToString())+"'); ");
					colused=rowcount+20;
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["xxgzdw"].ToString())+"'); ");
					colused=rowcount+21;
					SheetCommands.Append("cWeb.SetCellString("+colused+","+colcount+","+m+",'"+JsEncode(dt.Rows[i]["bz"].ToString())+"'); ");
					// The next record moves one step along the second coordinate.
					colcount=colcount+1;
				}
				// Print setup and preview are appended only after every row has been written.
				SheetCommands.Append("cWeb.PrintSetSheetOpt(3);");
                SheetCommands.Append("cWeb.PrintPreview(0,0);");
			}	

		}
		/// <summary>
		/// Removes line feeds, carriage returns and single quotes, and turns double quotes into
		/// spaces. For example, the input a"b'c gives a bc.
		/// </summary>
		public string StringToAlert(string value)
		{
			string str=value;
			str =str.Replace("\n","");
			str =str.Replace("\r","");
			str =str.Replace('"',' ');
			str =str.Replace("'","");
			return str;
		}

		private static string JsEncode(string value)
		{
			StringBuilder sb = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c < 0x20 || c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load before base.OnInit runs, so the handler is in
		/// place when Load fires.
		/// </summary>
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
