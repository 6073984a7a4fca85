/*
 * Builds, in the stmp buffer, a sequence of script statements that drive a cWeb spreadsheet
 * object. The statements open a template, add enough sheets for the dataset held in session under
 * "ds_nlqmddy", write headings and one block of cells per record, then ask for a print preview.
 * Records from Tables[1] and Tables[2] share the same sheets, 20 records per sheet, with the first
 * group starting at row coordinate 2 and the second at 13. Every value passes through JsString
 * before it is placed inside a single-quoted literal, and lqlb values pass through StringToAlert
 * first.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Data;
namespace Web.Admissions
{
	public class dynlqmd_print_ss1 : System.Web.UI.Page
	{
		/// <summary>
		/// Set from session in Page_Load; it must hold at least three tables, and only Tables[1]
		/// and Tables[2] are read.
		/// </summary>
		protected DataSet ds;
		/// <summary>
		/// Collects the generated statements in the order the cWeb calls are meant to run; nothing
		/// in this class writes it out.
		/// </summary>
		protected System.Text.StringBuilder stmp = new System.Text.StringBuilder();
		private void Page_Load(object sender, System.EventArgs e)
		{
			int i,j,nrows;
			// These starting values are never read: at i = 0, i % 20 is 0, so the page-start
			// branch resets nrows1 and ncols1 before the first write.
			int nrows1=2;
			int ncols1=5;
			int nrows2=0;

            stmp.Append("  cWeb.Login( 'ExampleUser','','LICENSE_ID','LICENSE_KEY');");
                       
            // A missing session entry leaves ds null, and the first Tables access below then
            // throws NullReferenceException.
            ds = (DataSet)Session["ds_nlqmddy"];
            
				
			stmp.Append("cWeb.OpenFile('../celltemplate/nlqmd_ss.cll','');");

			// The sheet count comes from the larger table so both groups fit. For example, 45 and
			// 12 rows give 45 / 20 = 2, which emits InsertSheet(1,2), CopySheet(1,0) and
			// CopySheet(2,0), so sheets 0 to 2 hold rows 0–19, 20–39 and 40–44.
			if(ds.Tables[1].Rows.Count>=ds.Tables[2].Rows.Count) //说明是旧生的行数大
			{
				if(ds.Tables[1].Rows.Count>1)
				{
					nrows = ds.Tables[1].Rows.Count/20;
					if(nrows>0)  //页数大于1
						stmp.Append("cWeb.InsertSheet(1,"+nrows+");");
				}
                
				// Each added sheet gets a copy of sheet 0, so every page starts from the template
				// layout.
				for(i=1;i<ds.Tables[1].Rows.Count/20+1;i++)
					stmp.Append("cWeb.CopySheet("+i+",0"+");");
			}
			else   //新生的行数大
			{
				if(ds.Tables[2].Rows.Count>1)
				{
					nrows = ds.Tables[2].Rows.Count/20;
					if(nrows>0)  //页数大于1
						stmp.Append("cWeb.InsertSheet(1,"+nrows+");");
					
				}
				for(i=1;i<ds.Tables[2].Rows.Count/20+1;i++)
					stmp.Append("cWeb.CopySheet("+i+",0"+");");
			}


			if(ds.Tables[1].Rows.Count>0)
			{
				for(i=0;i<ds.Tables[1].Rows.Count;i++)
				{
					// Integer division picks the sheet: record 25 goes to sheet 1 as its sixth
					// record, since 25 % 20 = 5.
					j=i/20;
					stmp.Append("cWeb.SetCurSheet("+j+");");
					// On the first record of each sheet the bt1 and bt2 headings are written and
					// the position resets. A missing session key throws here.
					if(i%20==0)   //需要换页
					{
						stmp.Append("cWeb.SetCellString(2,2,"+j+",'"+JsString(Session["bt1"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(8,2,"+j+",'"+JsString(Session["bt2"].ToString())+"'); ");

						nrows1=2;
						ncols1 = 8;
						nrows2=0;

					}
                    // Each record fills eleven cells. The first coordinate steps from nrows1 to
                    // nrows1+10, one per field, while the second stays at ncols1, so record k of a
                    // sheet uses 8 + k.
                    stmp.Append("cWeb.SetCellString(" + nrows1 + "," + ncols1+"," + j + ",'" + JsString(ds.Tables[1].Rows[i]["xm"].ToString()) + "'); ");
					nrows2=nrows1+1;
					stmp.Append("cWeb.SetCellString(" + nrows2 + "," + ncols1+"," + j + ",'" + JsString(ds.Tables[1].Rows[i]["cscj"].ToString()) + "'); ");
					nrows2=nrows1+2;
					stmp.Append("cWeb.SetCellString(" + nrows2 + "," + ncols1+"," + j + ",'" + JsString(ds.Tables[1].Rows[i]["jscj1"].ToString()) + "'); ");
					nrows2=nrows1+3;
					stmp.Append("cWeb.SetCellString(" + nrows2 + "," + ncols1+"," + j + ",'" + JsString(ds.Tables[1].Rows[i]["jscj2"].ToString()) + "'); ");
					nrows2=nrows1+4;
					stmp.Append("cWeb.SetCellString(" + nrows2 + "," + ncols1+"," + j + ",'" + JsString(ds.Tables[1].Rows[i]["mscj"].ToString()) + "'); ");
					nrows2=nrows1+5;
					stmp.Append("cWeb.SetCellString(" + nrows2 + "," + ncols1+"," + j + ",'" + JsString(ds.Tables[1].Rows[i]["fscj"].ToString()) + "'); ");
					nrows2=nrows1+6;
					stmp.Append("cWeb.SetCellString(" + nrows2 + "," + ncols1+"," + j + ",'" + JsString(ds.Tables[1].Rows[i]["zhcj"].ToString()) + "'); ");
					nrows2=nrows1+7;
					stmp.Append("cWeb.SetCellString(" + nrows2 + "," + ncols1+"," + j + ",'" + JsString(ds.Tables[1].Rows[i]["pm"].ToString()) + "'); ");
					nrows2=nrows1+8;
					stmp.Append("cWeb.SetCellString(" + nrows2 + "," + ncols1+"," + j + ",'" + JsString(ds.Tables[1].Rows[i]["ssnlq"].ToString()) + "'); ");
					nrows2=nrows1+9;
					stmp.Append("cWeb.SetCellString(" + nrows2 + "," + ncols1+"," + j + ",'" + JsString(ds.Tables[1].Rows[i]["ssmzbj"].ToString()) + "'); ");

					nrows2=nrows1+10;
                    // lqlb is first stripped by StringToAlert and then escaped by JsString; the
                    // other fields are only escaped.
                    stmp.Append("cWeb.SetCellString(" + nrows2 + "," + ncols1 + "," + j + ",'" + JsString(StringToAlert(ds.Tables[1].Rows[i]["lqlb"].ToString())) + "'); ");
					ncols1++;		
				}
			}

			
			if(ds.Tables[2].Rows.Count>0)
			{
				for(i=0;i<ds.Tables[2].Rows.Count;i++)
				{
					// Paging works as in the first loop, but nrows1 and ncols1 are reset again, so
					// this group reuses the second-coordinate range from 8 on each sheet.
					j=i/20;
					stmp.Append("cWeb.SetCurSheet("+j+");");
					if(i%20==0)   //需要换页
					{
						stmp.Append("cWeb.SetCellString(2,2,"+j+",'"+JsString(Session["bt1"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(8,2,"+j+",'"+JsString(Session["bt2"].ToString())+"'); ");

						// The second group starts at 13, below the first group's rows 2 to 12, and
						// writes ten fields, leaving out ssmzbj.
						nrows1=13;
						ncols1 = 8;
						nrows2=0;

					}
                    stmp.Append("cWeb.SetCellString(" + nrows1 + "," + ncols1+"," + j + ",'" + JsString(ds.Tables[2].Rows[i]["xm"].ToString()) + "'); ");
					nrows2=nrows1+1;
					stmp.Append("cWeb.SetCellString(" + nrows2 + "," + ncols1+"," + j + ",'" + JsString(ds.Tables[2].Rows[i]["cscj"].ToString()) + "'); ");
					nrows2=nrows1+2;
					stmp.Append("cWeb.SetCellString(" + nrows2 + "," + ncols1+"," + j + ",'" + JsString(ds.Tables[2].Rows[i]["jscj1"].ToString()) + "'); ");
					nrows2=nrows1+3;
					stmp.Append("cWeb.SetCellString(" + nrows2 + "," + ncols1+"," + j + ",'" + JsString(ds.Tables[2].Rows[i]["jscj2"].ToString()) + "'); ");
					nrows2=nrows1+4;
					stmp.Append("cWeb.SetCellString(" + nrows2 + "," + ncols1+"," + j + ",'" + JsString(ds.Tables[2].Rows[i]["mscj"].ToString()) + "'); ");
					nrows2=nrows1+5;
					stmp.Append("cWeb.SetCellString(" + nrows2 + "," + ncols1+"," + j + ",'" + JsString(ds.Tables[2].Rows[i]["fscj"].ToString()) + "'); ");
					nrows2=nrows1+6;
					stmp.Append("cWeb.SetCellString(" + nrows2 + "," + ncols1+"," + j + ",'" + JsString(ds.Tables[2].Rows[i]["zhcj"].ToString()) + "'); ");
					nrows2=nrows1+7;
					stmp.Append("cWeb.SetCellString(" + nrows2 + "," + ncols1+"," + j + ",'" + JsString(ds.Tables[2].Rows[i]["pm"].ToString()) + "'); ");
					nrows2=nrows1+8;
					stmp.Append("cWeb.SetCellString(" + nrows2 + "," + ncols1+"," + j + ",'" + JsString(ds.Tables[2].Rows[i]["ssnlq"].ToString()) + "'); ");
					nrows2=nrows1+9;
                    stmp.Append("cWeb.SetCellString(" + nrows2 + "," + ncols1 + "," + j + ",'" + JsString(StringToAlert(ds.Tables[2].Rows[i]["lqlb"].ToString())) + "'); ");

					ncols1++;			
				}
			}
			// The print option and preview calls come after every cell write, so they act on
			// filled sheets.
			stmp.Append("cWeb.PrintSetSheetOpt(3);");
			stmp.Append("cWeb.PrintPreview(0,0);");
		}
		
		/// <summary>
		/// Removes LF, CR and single quotes and turns double quotes into spaces. For example, A,
		/// CR, LF, 'B" becomes "AB ". A null value throws.
		/// </summary>
		public string StringToAlert(string value)
		{
			string str = value.Replace("\n","");
			str = str.Replace("\r","");
			str = str.Replace('\u0022',' ');
			str = str.Replace("'","");
			return str;
		}

		private static string JsString(string value)
		{
			StringBuilder sb = new StringBuilder(value.Length);
			foreach (char c in value)
			{
				switch (c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\'': sb.Append("\\'"); break;
					case '"': sb.Append("\\\""); break;
					case '\r': sb.Append("\\r"); break;
					case '\n': sb.Append("\\n"); break;
					default:
						// U+2028 and U+2029 end a line inside a JavaScript string literal, and
						// escaping <, > and & keeps those markup characters out of the emitted
						// text.
						if (c < 0x20 || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
							sb.Append("\\u").Append(((int)c).ToString("x4"));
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
			// InitializeComponent runs before base.OnInit, so Page_Load is attached to Load before
			// the page reaches its load stage.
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
