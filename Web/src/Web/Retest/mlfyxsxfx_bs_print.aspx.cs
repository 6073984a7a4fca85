/*
 * Builds, on each page load, a client-side script string that drives a spreadsheet control named
 * cWeb: it logs in, opens the mlfyxsxfx_bs.cll template, adds sheets, fills one row per record,
 * and finishes with a print preview. The records come from the stored procedure
 * p_bs_amlfyxsxfx_proc, filtered by the code kept in session under "mlfyxsxfx_ml_bs". That session
 * entry is removed at the end, so it must be set again before the next load. Page_Load is hooked
 * to Load only through OnInit and InitializeComponent.
 */
namespace Web.Retest
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Text;

	public class mlfyxsxfx_bs_print : System.Web.UI.Page
	{
		/// <summary>
		/// Collects every script statement in order. It is protected so the page that inherits this
		/// class can reach it.
		/// </summary>
		protected System.Text.StringBuilder stmp = new StringBuilder();
		protected System.Data.DataSet ds;//定义DataSet对象

		private void Page_Load(object sender, System.EventArgs e)
		{
			// col is the first data column and row the first data row of a sheet; basecol is the
			// working column for the fields after the first.
			int vrow,
				col=2,
				row=4,
				basecol=0;

			// The script must log in to the control before the template is opened or any cell is
			// written.
			stmp.Append("  cWeb.Login( 'ExampleReportUser','','LICENSE_ID','XXXX-XXXX-XXXX-XXXX');");

			Admissions5.Component.Comm common=new Admissions5.Component.Comm();
			string nd=Admissions5.SystemFramework.Tools.IsDBNull(common.ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
			SqlParameter[] sqlp=new SqlParameter[1];
			sqlp[0]=new SqlParameter("@xkdm",System.Data.SqlDbType.VarChar);

			// Tools.IsNull is given "" as its fallback for the session value, and the result
			// becomes the single @xkdm argument.
			sqlp[0].Value=Admissions5.SystemFramework.Tools.IsNull(Session["mlfyxsxfx_ml_bs"],"").ToString();

			ds=common.ExecuteStored("p_bs_amlfyxsxfx_proc",sqlp);
			
			stmp.Append("cWeb.OpenFile('../celltemplate/mlfyxsxfx_bs.cll','');");//打开文件
			
			// There are Rows/26 extra sheets. For 60 rows, vrow = 2, so InsertSheet(1,2) runs; for
			// 1 row nothing is inserted.
			if(ds.Tables[0].Rows.Count>1)
			{
				vrow=ds.Tables[0].Rows.Count / 26;
				if(vrow>0)
				stmp.Append("cWeb.InsertSheet(1," + vrow.ToString() + ");");
			}			

			// Copies sheet 0, the template layout, onto each inserted sheet. For 60 rows this
			// emits CopySheet(1,0) and CopySheet(2,0).
			for(int i=1;i<(ds.Tables[0].Rows.Count/26)+1;i++)
				stmp.Append("cWeb.CopySheet("+i.ToString()+",0);");  

			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{		
				// Each sheet holds 26 records. Record 30 goes to sheet 1, and because 30 % 26 = 4
				// it lands on row 4 + 4 = 8.
				int curriculum_sheet=i/26;

				stmp.Append("cWeb.SetCurSheet(" + curriculum_sheet + ");");//'当前sheet

				if(i%26==0)
				{
					col=2;
					row=4;
					basecol=0;
				}

				// Each record fills columns 2 to 23. Four text fields go in columns 2 to 5, then
				// three groups of six counts go in columns 6 to 11, 12 to 17 and 18 to 23.
				stmp.Append("cWeb.SetCellString(" + (col) + "," + row + "," + curriculum_sheet + ",'" + ds.Tables[0].Rows[i]["xkdm"].ToString() +"'); ");
			
				basecol=col+1;
				stmp.Append("cWeb.SetCellString(" + (basecol) + "," + row + "," + curriculum_sheet + ",'" + ds.Tables[0].Rows[i]["xkmc"].ToString() +"'); ");

				basecol=col+2;
				stmp.Append("cWeb.SetCellString(" + (basecol) + "," + row + "," + curriculum_sheet + ",'" + ds.Tables[0].Rows[i]["yxsh"].ToString() +"'); ");

				basecol=col+3;
				// Of the text fields, only yxmc passes through StringToAlert before it is placed
				// inside the single-quoted script literal.
				stmp.Append("cWeb.SetCellString(" + (basecol) + "," + row + "," + curriculum_sheet + ",'" + StringToAlert(ds.Tables[0].Rows[i]["yxmc"].ToString()).ToString() +"'); ");

				//第一志愿
				basecol=col+4;
				// Numeric fields go into the script unquoted, exactly as their ToString text
				// reads.
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["mnx1rs"].ToString()+"); ");
				
				basecol=col+5;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["tk1rs"].ToString()+"); ");

				basecol=col+6;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["wp1rs"].ToString()+"); ");

				basecol=col+7;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["pt1rs"].ToString()+"); ");

				basecol=col+8;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["tqgb1rs"].ToString()+"); ");

				basecol=col+9;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["sbld1rs"].ToString()+"); ");

				//第二志愿
				basecol=col+10;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["mnx2rs"].ToString()+"); ");
				
				basecol=col+11;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["tk2rs"].ToString()+"); ");

				basecol=col+12;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["wp2rs"].ToString()+"); ");

				basecol=col+13;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["pt2rs"].ToString()+"); ");

				basecol=col+14;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["tqgb2rs"].ToString()+"); ");

				basecol=col+15;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["sbld2rs"].ToString()+"); ");

				//第三志愿
				basecol=col+16;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["mnx3rs"].ToString()+"); ");
				
				basecol=col+17;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["tk3rs"].ToString()+"); ");

				basecol=col+18;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["wp3rs"].ToString()+"); ");

				basecol=col+19;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["pt3rs"].ToString()+"); ");

				basecol=col+20;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["tqgb3rs"].ToString()+"); ");

				basecol=col+21;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["sbld3rs"].ToString()+"); ");

				row=row+1;
				
			}

			// These two calls come after all cells are filled, so the preview shows the complete
			// workbook.
			stmp.Append("cWeb.PrintSetSheetOpt(3);");
			stmp.Append("cWeb.PrintPreview(0,0);");//打印预览
			Session.Remove("mlfyxsxfx_ml_bs");

		}

		#region Web 窗体设计器生成的代码
       
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion	

		/// <summary>
		/// 去掉字符串的哪些网页显示时出错的字符
		/// </summary>
		/// <param name="value">要进行转码的字符串</param>
		/// <returns>去掉哪些可能引起错误的字符后的字符串</returns>
		public string StringToAlert(string value)
		{
			// Removes newlines and single quotes and turns double quotes into spaces. For example,
			// a"b'c becomes a bc, which keeps the text on one script line and inside its quotes.
			string s=value.Replace("\n","");
			s=s.Replace("\r","");
			s=s.Replace('"',' ');
			s=s.Replace("'","");
			return s;
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first, so Page_Load is already attached when the page
			// reaches its Load stage.
			base.OnInit(e);
		}

	}
}
