/*
 * Builds, in the stmp buffer, script statements for a cWeb spreadsheet object. The statements open
 * the nlqmd_ss_qrz template, add sheets for the session dataset "ds_nlqmddy", write three headings
 * per sheet and one block of cells per record, then ask for a print preview. Tables[1] and
 * Tables[2] share the same sheets, 18 records per sheet, with the first group starting at row
 * coordinate 2 and the second at 13. Values are escaped by JsString, and lqlb values are also
 * stripped by StringToAlert.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Data;
namespace Web.Admissions
{
	public class dynlqmd_print_ss11 : System.Web.UI.Page
	{
		/// <summary>
		/// Read from session in Page_Load; it needs at least three tables, of which Tables[1] and
		/// Tables[2] are used.
		/// </summary>
		protected DataSet ds;
		/// <summary>
		/// Holds the generated statements in order; nothing in this class writes it out.
		/// </summary>
		protected System.Text.StringBuilder stmp = new System.Text.StringBuilder();
		private void Page_Load(object sender, System.EventArgs e)
		{
			int i,j,nrows;
			int nrows1=2;
			// Overwritten before use, because the page-start branch runs at i = 0.
			int ncols1=5;
			int nrows2=0;

			stmp.Append("  cWeb.Login( 'ExampleUser','','LICENSE_ID','LICENSE_KEY');");
			// If the session entry is missing, ds is null and the Tables access below throws.
			ds = (DataSet)Session["ds_nlqmddy"];
			
			 
			stmp.Append("cWeb.OpenFile('../celltemplate/nlqmd_ss_qrz.cll','');");

			// Pages follow the larger table at 18 per sheet. For example, 40 and 10 rows give 40 /
			// 18 = 2, so InsertSheet(1,2) runs and sheets 1 and 2 are copied from sheet 0, holding
			// rows 18–35 and 36–39.
			if(ds.Tables[1].Rows.Count>=ds.Tables[2].Rows.Count) //说明是旧生的行数大
			{
				if(ds.Tables[1].Rows.Count>1)
				{
					nrows = ds.Tables[1].Rows.Count/18;
					if(nrows>0)  //页数大于1
						stmp.Append("cWeb.InsertSheet(1,"+nrows+");");
				}
				// CopySheet(i,0) gives each added sheet the layout of sheet 0.
				for(i=1;i<ds.Tables[1].Rows.Count/18+1;i++)
					stmp.Append("cWeb.CopySheet("+i+",0"+");");
			}
			else   //新生的行数大
			{
				if(ds.Tables[2].Rows.Count>1)
				{
					nrows = ds.Tables[2].Rows.Count/18;
					if(nrows>0)  //页数大于1
						stmp.Append("cWeb.InsertSheet(1,"+nrows+");");
				}
				for(i=1;i<ds.Tables[2].Rows.Count/18+1;i++)
						stmp.Append("cWeb.CopySheet("+i+",0"+");");
			}


			if(ds.Tables[1].Rows.Count>0)
			{
				for(i=0;i<ds.Tables[1].Rows.Count;i++)
				{
					// Record 20 lands on sheet 20 / 18 = 1 as its third record, since 20 % 18 = 2.
					j=i/18;
					stmp.Append("cWeb.SetCurSheet("+j+");");
					// At each sheet's first record the bt1, bt3 and bt2 headings are written and
					// the position resets; any missing session key throws.
					if(i%18==0)   //需要换页
					{
						stmp.Append("cWeb.SetCellString(8,2,"+j+",'"+JsString(Session["bt1"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(6,4,"+j+",'"+JsString(Session["bt3"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(16,4,"+j+",'"+JsString(Session["bt2"].ToString())+"'); ");
						nrows1=2;
						// Starting the second coordinate at 10 means the 18 records of a full
						// sheet use 10 through 27.
						ncols1 = 10;
						nrows2=0;

					}
                    // Eleven fields go to first coordinates nrows1 through nrows1+10 at the same
                    // ncols1, so each record occupies one line of cells across those rows.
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
                    // lqlb alone is cleaned by StringToAlert before escaping.
                    stmp.Append("cWeb.SetCellString(" + nrows2 + "," + ncols1 + "," + j + ",'" + JsString(StringToAlert(ds.Tables[1].Rows[i]["lqlb"].ToString())) + "'); ");
					ncols1++;		
				}
			}

			
			if(ds.Tables[2].Rows.Count>0)
			{
				for(i=0;i<ds.Tables[2].Rows.Count;i++)
				{
					// Uses the same sheet index as the first loop, so records with the same index
					// in both tables share a sheet.
					j=i/18;
					stmp.Append("cWeb.SetCurSheet("+j+");");
					if(i%18==0)   //需要换页
					{
						stmp.Append("cWeb.SetCellString(8,2,"+j+",'"+JsString(Session["bt1"].ToString())+"'); ");

						stmp.Append("cWeb.SetCellString(6,4,"+j+",'"+JsString(Session["bt3"].ToString())+"'); ");
						stmp.Append("cWeb.SetCellString(16,4,"+j+",'"+JsString(Session["bt2"].ToString())+"'); ");
						// The second group starts at 13, past the first group's last cell at 12,
						// and has ten fields, without ssmzbj.
						nrows1=13;
						ncols1 = 10;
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

					// Advancing ncols1 after the writes puts the next record at the next position.
					ncols1++;			
				}
			}
			// The print calls come after all cell writes so the preview shows the filled sheets.
			stmp.Append("cWeb.PrintSetSheetOpt(3);");
			stmp.Append("cWeb.PrintPreview(0,0);");
		}
		
		/// <summary>
		/// Deletes CR, LF and single quotes and replaces double quotes with spaces, so "x'y"
		/// becomes "xy". It throws on null.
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
						// Characters below 0x20 cannot appear raw in a JavaScript string literal,
						// and neither can U+2028 or U+2029.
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
			// The Load handler is attached by InitializeComponent before base.OnInit runs.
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
