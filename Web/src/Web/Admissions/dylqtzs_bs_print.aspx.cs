/*
 * Runs the roster query saved by AdmissionRosterPage and turns each result row into one filled
 * sheet of a report template, written as a script of cWeb calls collected in stmp. Rows are
 * handled in batches of 250. Each batch opens the template, makes one sheet per row by copying
 * sheet 0, writes the row's fields into fixed cells, and ends with a print preview. Field values
 * pass through JsText because they are placed inside single-quoted script strings. The saved query
 * is used once; with no saved query stmp stays empty, and with no rows it holds only the login
 * call.
 */
namespace Web.Admissions
{
	using System;
	using System.Data;
	using System.Web;
	using System.Text;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Admissions5.Component;

	public class dylqtzs_bs_print : System.Web.UI.Page
	{
		protected System.Data.DataSet dsXsInfo;
		/// <summary>
		/// A new page object is created for each request, so this buffer starts empty every time.
		/// </summary>
		protected System.Text.StringBuilder stmp=new StringBuilder();
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["lqtzrs_bs"]==null)
				return;
			string strsql=Session["lqtzrs_bs"].ToString();
			stmp.Append("  cWeb.Login( '东软通用报表系统','','YOUR_LICENSE_USER','YOUR_LICENSE_KEY');");

			DataTable dtRes=new Comm().GetList(strsql).Tables[0];
			
			// Only the first row of this table is read, for the unit name on each sheet, so it
			// needs at least one row whenever results exist.
			DataTable dt_dwxx = new Comm().GetList("select dwmc,zsnd,dwdm,yzbm,dwdz from zs_dwxx").Tables[0];

			if(dtRes.Rows.Count>0)
			{
				//分页打印
				int iPageCount, iPageLeut, nSheet;
 
				// For example, 530 rows give two full batches of 250 and a remainder of 30.
				iPageCount = dtRes.Rows.Count / 250;
				iPageLeut = dtRes.Rows.Count % 250;
 
 
				if (iPageCount > 0)
				{
					// This loop covers only rows in full batches; rows from iPageCount*250 onward
					// go to the remainder block below.
					for(int i=0; i<iPageCount * 250; i++)
					{
						// At the start of each batch the template is reopened and 249 sheets are
						// inserted after sheet 0. Each new sheet then receives a copy of sheet 0,
						// giving 250 identical sheets.
						if (i % 250 == 0)
						{
								stmp.Append("cWeb.OpenFile('../celltemplate/lqtzd_bs.cll','');");

							int nInsertSize;
							nInsertSize = 250 * 1;
							nInsertSize -= 1;
							stmp.Append("cWeb.InsertSheet(1,"+nInsertSize+");");
 
							for(int j=1; j<(250*1) ;j++)
								stmp.Append("cWeb.CopySheet("+j+",0);");
						}
 
						// The sheet number is the row's position within its batch; for example,
						// row 251 goes on sheet 1 of the second batch.
						nSheet = (i) % (250);

                        stmp.Append("cWeb.SetCurSheet("+nSheet+");");
                        		
					    // Cell arguments are fixed template positions. One field may be written to
					    // several cells, and a later write to the same cell replaces the earlier
					    // one.
					    stmp.Append("cWeb.SetCellString(8,3,"+nSheet+",'"+JsText(dtRes.Rows[i]["ksbh"].ToString())+"');");						
						stmp.Append("cWeb.SetCellString(4,3,"+nSheet+",'"+JsText(dtRes.Rows[i]["xm"].ToString())+"');");							
					    stmp.Append("cWeb.SetCellString(6,3,"+nSheet+",'"+JsText(dtRes.Rows[i]["xb"].ToString())+"'); ");						
						stmp.Append("cWeb.SetCellString(10,3,"+nSheet+",'"+JsText(dtRes.Rows[i]["lqlb"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(12,3,"+nSheet+",'"+JsText(dtRes.Rows[i]["lqds"].ToString())+"'); ");
																	
						stmp.Append("cWeb.SetCellString(12,23,"+nSheet+",'"+JsText(dtRes.Rows[i]["xh"].ToString())+"'); ");

						stmp.Append("cWeb.SetCellString(8,8,"+nSheet+",'"+JsText(dtRes.Rows[i]["yxmc"].ToString())+"'); ");

						stmp.Append("cWeb.SetCellString(2,9,"+nSheet+",'"+JsText(dtRes.Rows[i]["zymc"].ToString())+"'); ");
					
						stmp.Append("cWeb.SetCellString(10,4,"+nSheet+",'"+JsText(dtRes.Rows[i]["zymc"].ToString())+"'); ");

						stmp.Append("cWeb.SetCellString(4,4,"+nSheet+",'  '+'"+JsText(dtRes.Rows[i]["xxgzdw"].ToString().Trim())+"'); ");
                    
						stmp.Append("cWeb.SetCellString(2,7,"+nSheet+",'  '+'"+JsText(dtRes.Rows[i]["xxgzdw"].ToString().Trim())+"'); ");

						stmp.Append("cWeb.SetCellString(4,5,"+nSheet+",'  '+'"+JsText(dtRes.Rows[i]["dxwpdw"].ToString().Trim())+"'); ");

						stmp.Append("cWeb.SetCellString(4,8,"+nSheet+",'"+JsText(dtRes.Rows[i]["xm"].ToString())+"'); ");
					
						stmp.Append("cWeb.SetCellString(2,9,"+nSheet+",'  '+'"+JsText(dtRes.Rows[i]["zymc"].ToString().Trim())+"'); ");

						// Date cells take the server's current date, not a value from the row.
						stmp.Append("cWeb.SetCellString(6,12,"+nSheet+",'  '+'"+System.DateTime.Now.ToString("yyyy-MM-dd")+"'); ");
					
						stmp.Append("cWeb.SetCellString(5,25,"+nSheet+",'"+JsText(dtRes.Rows[i]["xm"].ToString())+"'); ");
					
						stmp.Append("cWeb.SetCellString(8,28,"+nSheet+",'"+JsText(dtRes.Rows[i]["yxmc"].ToString())+"'); ");

						stmp.Append("cWeb.SetCellString(8,29,"+nSheet+",'"+JsText(dtRes.Rows[i]["zymc"].ToString())+"'); ");
								
						stmp.Append("cWeb.SetCellString(8,30,"+nSheet+",'"+JsText(dtRes.Rows[i]["lqds"].ToString())+"'); ");
											
						stmp.Append("cWeb.SetCellString(8,31,"+nSheet+",'"+JsText(dtRes.Rows[i]["lqlb"].ToString())+"'); ");
				

						stmp.Append("cWeb.SetCellString(9,34,"+nSheet+",'"+JsText(dt_dwxx.Rows[0]["dwmc"].ToString())+"'); ");
								
						stmp.Append("cWeb.SetCellString(9,35,"+nSheet+",'"+System.DateTime.Now.ToString("yyyy年MM月dd日")+"'); ");
								
						
						// After the 250th row of a batch, print options are set and a preview is
						// shown before the next batch reopens the template.
						if ((i + 1) % 250 == 0)
						{
							stmp.Append("cWeb.PrintSetSheetOpt(3);");
							stmp.Append("cWeb.PrintPreview(0,0);");
						}
					}
				}
 
				if (iPageLeut > 0)
				{
					// The remainder batch builds only as many sheets as there are rows left; for
					// example, 30 rows insert 29 sheets after sheet 0.
					stmp.Append("cWeb.OpenFile('../celltemplate/lqtzd_bs.cll','');");

					int nInsertSize;
					nInsertSize = iPageLeut - 1;
					stmp.Append("cWeb.InsertSheet(1,"+nInsertSize+");");
 
					for(int j=1; j<iPageLeut; j++)
						stmp.Append("cWeb.CopySheet("+j+",0);");
 
					// i continues from the first row after the full batches, and i % 250 restarts
					// sheet numbers at 0, so row 500 lands on sheet 0.
					for (int i = iPageCount * 250; i < dtRes.Rows.Count ; i++)
					{
						nSheet = i % (250);
                        stmp.Append("cWeb.SetCurSheet("+nSheet+");");

					    stmp.Append("cWeb.SetCellString(8,3,"+nSheet+",'"+JsText(dtRes.Rows[i]["ksbh"].ToString())+"');");						
						stmp.Append("cWeb.SetCellString(4,3,"+nSheet+",'"+JsText(dtRes.Rows[i]["xm"].ToString())+"');");							
					    stmp.Append("cWeb.SetCellString(6,3,"+nSheet+",'"+JsText(dtRes.Rows[i]["xb"].ToString())+"'); ");						
						stmp.Append("cWeb.SetCellString(10,3,"+nSheet+",'"+JsText(dtRes.Rows[i]["lqlb"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(12,3,"+nSheet+",'"+JsText(dtRes.Rows[i]["lqds"].ToString())+"'); ");
																	
						stmp.Append("cWeb.SetCellString(12,23,"+nSheet+",'"+JsText(dtRes.Rows[i]["xh"].ToString())+"'); ");

						stmp.Append("cWeb.SetCellString(8,8,"+nSheet+",'"+JsText(dtRes.Rows[i]["yxmc"].ToString())+"'); ");

						stmp.Append("cWeb.SetCellString(2,9,"+nSheet+",'"+JsText(dtRes.Rows[i]["zymc"].ToString())+"'); ");
					
						stmp.Append("cWeb.SetCellString(10,4,"+nSheet+",'"+JsText(dtRes.Rows[i]["zymc"].ToString())+"'); ");

						stmp.Append("cWeb.SetCellString(4,4,"+nSheet+",'  '+'"+JsText(dtRes.Rows[i]["xxgzdw"].ToString().Trim())+"'); ");
                    
						stmp.Append("cWeb.SetCellString(2,7,"+nSheet+",'  '+'"+JsText(dtRes.Rows[i]["xxgzdw"].ToString().Trim())+"'); ");

						stmp.Append("cWeb.SetCellString(4,5,"+nSheet+",'  '+'"+JsText(dtRes.Rows[i]["dxwpdw"].ToString().Trim())+"'); ");

						stmp.Append("cWeb.SetCellString(4,8,"+nSheet+",'"+JsText(dtRes.Rows[i]["xm"].ToString())+"'); ");
					
						stmp.Append("cWeb.SetCellString(2,9,"+nSheet+",'  '+'"+JsText(dtRes.Rows[i]["zymc"].ToString().Trim())+"'); ");

						stmp.Append("cWeb.SetCellString(6,12,"+nSheet+",'  '+'"+System.DateTime.Now.ToString("yyyy-MM-dd")+"'); ");
					
						stmp.Append("cWeb.SetCellString(5,25,"+nSheet+",'"+JsText(dtRes.Rows[i]["xm"].ToString())+"'); ");
					
						stmp.Append("cWeb.SetCellString(8,28,"+nSheet+",'"+JsText(dtRes.Rows[i]["yxmc"].ToString())+"'); ");

						stmp.Append("cWeb.SetCellString(8,29,"+nSheet+",'"+JsText(dtRes.Rows[i]["zymc"].ToString())+"'); ");
								
						stmp.Append("cWeb.SetCellString(8,30,"+nSheet+",'"+JsText(dtRes.Rows[i]["lqds"].ToString())+"'); ");
											
						stmp.Append("cWeb.SetCellString(8,31,"+nSheet+",'"+JsText(dtRes.Rows[i]["lqlb"].ToString())+"'); ");
				

						stmp.Append("cWeb.SetCellString(9,34,"+nSheet+",'　　"+JsText(dt_dwxx.Rows[0]["dwmc"].ToString())+"'); ");
								
						stmp.Append("cWeb.SetCellString(9,35,"+nSheet+",'"+System.DateTime.Now.ToString("yyyy年MM月dd日")+"'); ");
								

					}
								// The remainder batch is previewed once, after its last row.
								stmp.Append("cWeb.PrintSetSheetOpt(3);");
								stmp.Append("cWeb.PrintPreview(0,0);");


				}
			}

			// The query key is removed after one use, so reloading this page without a new print
			// click prints nothing.
			Session.Remove("lqtzrs_bs");
		}

		private static string JsText(string value)
		{
			StringBuilder sb = new StringBuilder(value.Length);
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
	}
}
