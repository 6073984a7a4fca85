/*
 * Builds a client-side script that drives a cell-report control named cWeb to fill and preview a
 * printable table of applicant rows. Page_Load reads a SQL query and a department label from
 * session and runs the query through Comm. It then appends one call string per step to
 * ScriptBuilder: opening a template, adding and copying sheets, and writing up to 19 data rows per
 * sheet plus repeated headers. Every value taken from data or session passes through JsEncode
 * before it goes inside a quoted script argument. Both session keys are removed at the end.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Enrollment
{
	/// <summary>
	/// dyksxxqkb_bs_print 的摘要说明。
	/// </summary>
	public class dyksxxqkb_bs_print : System.Web.UI.Page
	{
		protected System.Data.DataSet ds;
		/// <summary>
		/// Collects the script calls in the order they must run on the client; each Append adds one
		/// statement ending in a semicolon.
		/// </summary>
		protected System.Text.StringBuilder ScriptBuilder=new System.Text.StringBuilder();
		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			// The query is removed after the print, so a reload prints nothing.
			if(Session["ksxxqkb_bs"]==null)
				return;
			ScriptBuilder.Append("  cWeb.Login( '东软通用报表系统','','YOUR_LICENSE_USER','YOUR-LICENSE-SERIAL');");
			int i,j,k,n,m,l;
			string strSQL=Session["ksxxqkb_bs"].ToString();
			// An empty label blanks the department header cells on every sheet instead of writing
			// the caption and value.
			string strYx=Session["ksxxqkb_bs_yx"].ToString();
			
			ds=new Comm().GetList(strSQL);
			string strTitle;
			// The title is the zsnd value from zs_dwxx joined with fixed text, and it is written
			// onto every sheet.
			strTitle=new Comm().ExecuteScalar("select zsnd+'年度招收攻读博士学位研究生考生情况表' from zs_dwxx");
            
			ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/ksqkb_bs.cll','');");
			//打印之前检查数据，先生成相应表格
			if(ds.Tables[0].Rows.Count>1)			
			{
				// Each sheet holds 19 rows. With 45 rows, n=2, so two sheets are requested besides
				// the template sheet, and rows 38–44 land on the third sheet.
				n=ds.Tables[0].Rows.Count/19;             
				m=ds.Tables[0].Rows.Count%19;          
				l=n+1;
				ScriptBuilder.Append("cWeb.InsertSheet(1,"+n+");");
			}
			
			// Sheets 1 through rows/19 each receive a copy of sheet 0, the opened template, so
			// every page shares its layout. With 45 rows, sheets 1 and 2 are copied.
			for(j=1;j<ds.Tables[0].Rows.Count/19+1;j++)
			{
				ScriptBuilder.Append("cWeb.CopySheet("+j+",0);");       
			}
			
			
			int c=0,d=1;
			for (i=0;i<ds.Tables[0].Rows.Count;i++)
			{
				// Row i goes to sheet i/19, so i=19 is the first row on sheet 1.
				j=i/19;
				
				ScriptBuilder.Append("cWeb.SetCurSheet("+j+");");


				// Header cells are rewritten for every row, with the same values each time, so
				// each sheet gets them however many rows it holds.
				ScriptBuilder.Append("cWeb.SetCellString(2,2,"+j+",'" + JsEncode(strTitle) +"'); ");
				if(strYx!="")
				{
					ScriptBuilder.Append("cWeb.SetCellString(4,2,"+j+",'报考院系:'); ");
					ScriptBuilder.Append("cWeb.SetCellString(4,3,"+j+",'" + JsEncode(strYx) +"'); ");
				}
				else
				{
					ScriptBuilder.Append("cWeb.SetCellString(4,2,"+j+",''); ");
					ScriptBuilder.Append("cWeb.SetCellString(4,3,"+j+",''); ");
				}
				ScriptBuilder.Append("cWeb.SetCellString(19,3,"+j+",'" + System.DateTime.Now.ToString("yyyy-MM-dd") +"'); ");
				

				// c is the sheet row and restarts at 5 on each new sheet, so data fills rows 5
				// through 23. d is the serial number and keeps counting across sheets, so i=19
				// writes serial 20 in row 5 of sheet 1.
				if(i%19==0)c=5;
				// Arguments are column, row, sheet. Column 2 holds the serial and columns 3
				// through 20 hold the row's fields.
				ScriptBuilder.Append( "cWeb.SetCellString(2," + c + "," + j +",'" + d.ToString()+ "'); ");
				ScriptBuilder.Append("cWeb.SetCellString(3," + c + "," + j +",'" +  JsEncode(ds.Tables[0].Rows[i]["ksbh"].ToString())+ "'); ");
				ScriptBuilder.Append( "cWeb.SetCellString(4," + c + "," + j +",'" + JsEncode(ds.Tables[0].Rows[i]["xm"].ToString().Trim())+ "'); ");
				ScriptBuilder.Append( "cWeb.SetCellString(5," + c + "," + j +",'" + JsEncode(ds.Tables[0].Rows[i]["xb"].ToString())+ "'); ");
				ScriptBuilder.Append( "cWeb.SetCellString(6," + c + "," + j +",'" + JsEncode(ds.Tables[0].Rows[i]["csrq"].ToString())+ "'); ");
				ScriptBuilder.Append( "cWeb.SetCellString(7," + c + "," + j +",'" + JsEncode(ds.Tables[0].Rows[i]["hfm"].ToString())+ "'); ");
				ScriptBuilder.Append( "cWeb.SetCellString(8," + c + "," + j +",'" + JsEncode(ds.Tables[0].Rows[i]["xl"].ToString())+ "'); ");
				ScriptBuilder.Append( "cWeb.SetCellString(9," + c + "," + j +",'" + JsEncode(ds.Tables[0].Rows[i]["bkbydwmc"].ToString())+ "'); ");
				ScriptBuilder.Append( "cWeb.SetCellString(10," + c + "," + j +",'" + JsEncode(ds.Tables[0].Rows[i]["bkbyny"].ToString())+ "'); ");
				ScriptBuilder.Append( "cWeb.SetCellString(11," + c + "," + j +",'" + JsEncode(ds.Tables[0].Rows[i]["xxgzdw"].ToString())+ "'); ");
				ScriptBuilder.Append( "cWeb.SetCellString(12," + c + "," + j +",'" + JsEncode(ds.Tables[0].Rows[i]["ksfs"].ToString())+ "'); ");
				ScriptBuilder.Append( "cWeb.SetCellString(13," + c + "," + j +",'" + JsEncode(ds.Tables[0].Rows[i]["bklb"].ToString())+ "'); ");
				ScriptBuilder.Append( "cWeb.SetCellString(14," + c + "," + j +",'" + JsEncode(ds.Tables[0].Rows[i]["ssbyzymc"].ToString())+ "'); ");
				ScriptBuilder.Append( "cWeb.SetCellString(15," + c + "," + j +",'" + JsEncode(ds.Tables[0].Rows[i]["bkzymc"].ToString())+ "'); ");
				ScriptBuilder.Append( "cWeb.SetCellString(16," + c + "," + j +",'" + JsEncode(ds.Tables[0].Rows[i]["bkbdxm"].ToString())+ "'); ");
				ScriptBuilder.Append( "cWeb.SetCellString(17," + c + "," + j +",'" + JsEncode(ds.Tables[0].Rows[i]["txdz"].ToString())+ "'); ");
				ScriptBuilder.Append( "cWeb.SetCellString(18," + c + "," + j +",'" + JsEncode(ds.Tables[0].Rows[i]["lxdh"].ToString())+ "'); ");
				ScriptBuilder.Append( "cWeb.SetCellString(19," + c + "," + j +",'" + JsEncode(ds.Tables[0].Rows[i]["yddh"].ToString())+ "'); ");
				ScriptBuilder.Append( "cWeb.SetCellString(20," + c + "," + j +",'" + JsEncode(ds.Tables[0].Rows[i]["tdxl"].ToString())+ "'); ");

				c++;
				d++;
			}
			// Print options and the preview come only after every cell has been written.
			ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
			
			ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
			Session.Remove("ksxxqkb_bs_yx");
			Session.Remove("ksxxqkb_bs");

		}
		/// <summary>
		/// Strips line breaks and single quotes and turns double quotes into spaces, so "a\"b'c"
		/// becomes "a bc".
		/// </summary>
		public string StringToAlert(string value)
		{
			string strvalue;
			strvalue=value.Replace("\n","");
			strvalue=strvalue.Replace("\r","");
			strvalue=strvalue.Replace('\"',' ');
			strvalue=strvalue.Replace("'","");
			return  strvalue;

		}
		private static string JsEncode(string value)
		{
			if(value==null)
				return "";
			System.Text.StringBuilder sb=new System.Text.StringBuilder(value.Length);
			foreach(char ch in value)
			{
				switch(ch)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\'': sb.Append("\\'"); break;
					case '\"': sb.Append("\\\""); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '<':
					case '>':
					case '&':
					case '\u2028':
					case '\u2029':
						sb.Append(string.Format("\\u{0:x4}",(int)ch)); break;
					default:
						if(ch<' ')
							sb.Append(string.Format("\\u{0:x4}",(int)ch));
						else
							sb.Append(ch);
						break;
				}
			}
			return sb.ToString();
		}
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent attaches Page_Load to the Load event before the base Init work
			// runs.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent() {    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
