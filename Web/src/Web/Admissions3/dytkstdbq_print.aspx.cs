/*
 * Builds a client-side script of cWeb calls that fills copies of a cell template with four fields
 * per record and shows a print preview. The records come from running the SQL that the list page
 * left in Session["ksbq"], and that key is removed afterwards. Rows are handled in blocks of 2750,
 * each opening the template and making copied sheets, with the rows past the last full block
 * handled by a second loop. Every value goes through JsEncode because it is placed inside
 * single-quoted script string literals.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;

namespace Web.Admissions3
{
	/// <summary>
	/// 准考证打印
	/// </summary>
	public class dytkstdbq_print : System.Web.UI.Page
	{
		/// <summary>
		/// Collects the whole script during Page_Load; it stays empty when no query is found in
		/// session.
		/// </summary>
		protected StringBuilder scriptBuilder=new StringBuilder();

		protected System.Data.DataSet dsXsInfo;

		private void Page_Load(object sender, System.EventArgs e)
		{
			int allcount;
			int color;
			int FirstRow = 2;
			//第一行学生所在行
			int FirstCol;
			int j;
			//总页数
			int k;
			//剩余记录数

			int i;

			int rows;

			allcount=0;

			// Without a stored query nothing is appended, so reloading the page after the key has
			// been removed yields an empty script.
			if(Session["ksbq"]==null) return;
			string sqltext=Session["ksbq"].ToString();

			// The login call is placed first so it runs before any file is opened.
			scriptBuilder.Append("  cWeb.Login( '示例用户','','YOUR_CELL_SERIAL','YOUR_CELL_LICENSE_KEY');");

            System.Data.DataTable dtStd= new Comm().GetList(sqltext).Tables[0];

			System.Data.DataTable dtZSXX=new Comm().GetList("select dwmc,cjtzdbzxx,zsnd from zs_dwxx").Tables[0];
			color=0;

			if(dtStd.Rows.Count>0)
			{
				// j counts full blocks of 2750 rows and k the rows left over: for 6000 rows, j=2
				// and k=500.
				j=dtStd.Rows.Count/2750;

				k=dtStd.Rows.Count%2750;				

				if(j>0)
				{
					for(i=0;i<j*2750;i++)
					{
						if(i%2750==0)
						{
							scriptBuilder.Append("cWeb.OpenFile('../celltemplate/dytkstdbq.cll','');");
							// Each full block issues InsertSheet(1,249) and then copies sheet 0
							// into sheets 1 to 249, so every sheet starts from the template's
							// first sheet.
							allcount=250-1;
							scriptBuilder.Append("cWeb.InsertSheet(1,"+allcount+");");
							for(rows=1;rows<allcount+1;rows++)
								scriptBuilder.Append("cWeb.CopySheet("+rows+",0);");
							color=0;
						}
						// Records are placed in pairs: even indexes go to column 3 and odd ones to
						// column 7, and each pair moves down five rows from row 2, giving rows 2,
						// 7, 12, 17, 22 and 27 for twelve records. The start row then goes back to
						// 2 and color rises by one, so i=0 writes to (3,2..5,0), i=11 to
						// (7,27..30,0) and i=12 to (3,2..5,1).
						if(i%12==0)
							FirstRow=2;
				    	if(i%2==0)
						{
							FirstCol=FirstRow;
							// Each of the four cells is first set to an empty string and then to
							// the record's ksbh, xm, bmddm and bmd values.
							scriptBuilder.Append("cWeb.SetCellString(3,"+FirstCol+","+color+",''); ");
							FirstCol=FirstRow+1;
							scriptBuilder.Append("cWeb.SetCellString(3,"+FirstCol+","+color+",''); ");
							FirstCol=FirstRow+2;
							scriptBuilder.Append("cWeb.SetCellString(3,"+FirstCol+","+color+",''); ");
							FirstCol=FirstRow+3;
							scriptBuilder.Append("cWeb.SetCellString(3,"+FirstCol+","+color+",''); ");

							FirstCol=FirstRow;
							scriptBuilder.Append("cWeb.SetCellString(3,"+FirstCol+","+color+",'"+JsEncode(dtStd.Rows[i]["ksbh"].ToString())+"'); ");
							FirstCol=FirstRow+1;
							scriptBuilder.Append("cWeb.SetCellString(3,"+FirstCol+","+color+",'" + JsEncode(dtStd.Rows[i]["xm"].ToString()) + "'); ");
							FirstCol=FirstRow+2;
							scriptBuilder.Append("cWeb.SetCellString(3,"+FirstCol+","+color+",'" + JsEncode(dtStd.Rows[i]["bmddm"].ToString()) + "'); ");
                            FirstCol = FirstRow + 3;
                            scriptBuilder.Append("cWeb.SetCellString(3," + FirstCol + "," + color + ",'" + JsEncode(dtStd.Rows[i]["bmd"].ToString()) + "'); ");
						}

						else
						{
							FirstCol=FirstRow;
							scriptBuilder.Append("cWeb.SetCellString(7,"+FirstCol+","+color+",''); ");
							FirstCol=FirstRow+1;
							scriptBuilder.Append("cWeb.SetCellString(7,"+FirstCol+","+color+",''); ");
							FirstCol=FirstRow+2;
							scriptBuilder.Append("cWeb.SetCellString(7,"+FirstCol+","+color+",''); ");
							FirstCol=FirstRow+3;
							scriptBuilder.Append("cWeb.SetCellString(7,"+FirstCol+","+color+",''); ");

							FirstCol=FirstRow;
							scriptBuilder.Append("cWeb.SetCellString(7,"+FirstCol+","+color+",'"+JsEncode(dtStd.Rows[i]["ksbh"].ToString())+"'); ");
							FirstCol=FirstRow+1;
							scriptBuilder.Append("cWeb.SetCellString(7,"+FirstCol+","+color+",'" + JsEncode(dtStd.Rows[i]["xm"].ToString()) + "'); ");
							FirstCol=FirstRow+2;
							scriptBuilder.Append("cWeb.SetCellString(7,"+FirstCol+","+color+",'" + JsEncode(dtStd.Rows[i]["bmddm"].ToString()) + "'); ");
                            FirstCol = FirstRow + 3;
                            scriptBuilder.Append("cWeb.SetCellString(7," + FirstCol + "," + color + ",'" + JsEncode(dtStd.Rows[i]["bmd"].ToString()) + "'); ");
						}
						if((i+1)%2==0)
							FirstRow+=5;
						if((i+1)%12==0)
							color++;
				   
						// At the end of every full block the print option is set and a preview is
						// shown, before the next block opens the template again.
						if((i+1)%2750==0)
						{
							scriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
							scriptBuilder.Append("cWeb.PrintPreview(0,0);");
						}
					}
				}
				if(k>0)
				{
					scriptBuilder.Append("cWeb.OpenFile('../celltemplate/dytkstdbq.cll','');");
					// The remainder gets ceil(k/12)-1 extra sheets: k=30 gives 2, so sheets 0 to 2
					// hold 12, 12 and 6 records; k=24 gives 1.
					if(k%12==0)
						allcount=k/12-1;
					else
						allcount=k/12;
					scriptBuilder.Append("cWeb.InsertSheet(1,"+allcount+");");
					for(rows=1;rows<allcount+1;rows++)
						scriptBuilder.Append("cWeb.CopySheet("+rows+",0);");
					color=0;
					for(i=j*2750;i<dtStd.Rows.Count;i++)
					{
						// Positions are counted from the start of the remainder so layout and
						// sheet numbers restart at 0; because j*2750 is even, i%2 still picks the
						// same column as the offset index would.
						if((i-j*2750)%12==0)
							FirstRow=2;
										
						if(i%2==0)
						{
							FirstCol=FirstRow;
							scriptBuilder.Append("cWeb.SetCellString(3,"+FirstCol+","+color+",''); ");
							FirstCol=FirstRow+1;
							scriptBuilder.Append("cWeb.SetCellString(3,"+FirstCol+","+color+",''); ");
							FirstCol=FirstRow+2;
							scriptBuilder.Append("cWeb.SetCellString(3,"+FirstCol+","+color+",''); ");
							FirstCol=FirstRow+3;
							scriptBuilder.Append("cWeb.SetCellString(3,"+FirstCol+","+color+",''); ");
							FirstCol=FirstRow;
							scriptBuilder.Append("cWeb.SetCellString(3,"+FirstCol+","+color+",'"+JsEncode(dtStd.Rows[i]["ksbh"].ToString())+"'); ");
							FirstCol=FirstRow+1;
							scriptBuilder.Append("cWeb.SetCellString(3,"+FirstCol+","+color+",'" + JsEncode(dtStd.Rows[i]["xm"].ToString()) + "'); ");
							FirstCol=FirstRow+2;
							scriptBuilder.Append("cWeb.SetCellString(3,"+FirstCol+","+color+",'" + JsEncode(dtStd.Rows[i]["bmddm"].ToString()) + "'); ");
							FirstCol=FirstRow+3;
							scriptBuilder.Append("cWeb.SetCellString(3,"+FirstCol+","+color+",'" + JsEncode(dtStd.Rows[i]["bmd"].ToString()) + "'); ");
						}
						else
						{
							FirstCol=FirstRow;
							scriptBuilder.Append("cWeb.SetCellString(7,"+FirstCol+","+color+",''); ");
							FirstCol=FirstRow+1;
							scriptBuilder.Append("cWeb.SetCellString(7,"+FirstCol+","+color+",''); ");
							FirstCol=FirstRow+2;
							scriptBuilder.Append("cWeb.SetCellString(7,"+FirstCol+","+color+",''); ");
							FirstCol=FirstRow+3;
							scriptBuilder.Append("cWeb.SetCellString(7,"+FirstCol+","+color+",''); ");


							FirstCol=FirstRow;
							scriptBuilder.Append("cWeb.SetCellString(7,"+FirstCol+","+color+",'"+JsEncode(dtStd.Rows[i]["ksbh"].ToString())+"'); ");
							FirstCol=FirstRow+1;
							scriptBuilder.Append("cWeb.SetCellString(7,"+FirstCol+","+color+",'" + JsEncode(dtStd.Rows[i]["xm"].ToString()) + "'); ");
							FirstCol=FirstRow+2;
							scriptBuilder.Append("cWeb.SetCellString(7,"+FirstCol+","+color+",'" + JsEncode(dtStd.Rows[i]["bmddm"].ToString()) + "'); ");
							FirstCol=FirstRow+3;
							scriptBuilder.Append("cWeb.SetCellString(7,"+FirstCol+","+color+",'" + JsEncode(dtStd.Rows[i]["bmd"].ToString()) + "'); ");
						}
						if((i+1)%2==0)
							FirstRow+=5;
						if((i+1-j*2750)%12==0)
							color++;
					}
				}
			}
						
			// Appended unconditionally, so these calls also end the script when the query returns
			// no rows.
			scriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
			scriptBuilder.Append("cWeb.PrintPreview(0,0);");

			// The query is consumed once; printing again requires the list page to store it again.
			Session.Remove("ksbq");
		}
		
		/// <summary>
		/// Removes CR and LF, turns double quotes into spaces and removes single quotes, e.g. a"b'c
		/// becomes "a bc".
		/// </summary>
		public string StringToAlert(string value)
		{
			string str=value.Replace("\n","");
			str=str.Replace("\r","");
			str = str.Replace('"', ' ');
			str=str.Replace("'","");	
			return str;
		}

		private static string JsEncode(string value)
		{
			StringBuilder sb=new StringBuilder();
			foreach(char c in value)
			{
				if(c=='\\'||c=='\''||c=='"'||c=='<'||c=='>'||c=='&'||c<' '||c=='\u2028'||c=='\u2029')
					sb.Append("\\u"+((int)c).ToString("x4"));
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
