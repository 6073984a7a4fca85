/*
 * Builds the same cWeb print-preview script as the _bs page, but from p_ss_amlfyxsxfx_proc and the
 * mlfyxsxfx.cll template. The procedure is filtered by the year read from zs_dwxx and by the code
 * in session under "mlfyxsxfx_ml". Records fill 26 rows per sheet, starting at column 2 and row 4.
 * Each sheet after the first is inserted and then copied from sheet 0. The session entry is
 * removed once the script is built.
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

	public class mlfyxsxfx_print : System.Web.UI.Page
	{
		/// <summary>
		/// Holds the accumulated script. It is protected so the inheriting page can reach it.
		/// </summary>
		protected System.Text.StringBuilder stmp = new StringBuilder();
		protected System.Data.DataSet ds;//定义DataSet对象

		private void Page_Load(object sender, System.EventArgs e)
		{
			int vrow,
				col=2,
				row=4,
				basecol=0;

			stmp.Append("  cWeb.Login( 'ExampleReportUser','','LICENSE_ID','XXXX-XXXX-XXXX-XXXX');");

			Admissions5.Component.Comm common=new Admissions5.Component.Comm();
			// Takes the single zsnd value from zs_dwxx, with "" as the fallback for a database
			// null, and passes it as @nd.
			string nd=Admissions5.SystemFramework.Tools.IsDBNull(common.ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();
			// The two parameters are filled in order: @nd first, then @xkdm.
			SqlParameter[] sqlp=new SqlParameter[2];
			sqlp[0]=new SqlParameter("@nd",System.Data.SqlDbType.VarChar);
			sqlp[1]=new SqlParameter("@xkdm",System.Data.SqlDbType.VarChar);
		
			sqlp[0].Value=nd;
			sqlp[1].Value=Admissions5.SystemFramework.Tools.IsNull(Session["mlfyxsxfx_ml"],"").ToString();
			
			ds=common.ExecuteStored("p_ss_amlfyxsxfx_proc",sqlp);
			
			stmp.Append("cWeb.OpenFile('../celltemplate/mlfyxsxfx.cll','');");//打开文件
			
			// Adds Rows/26 sheets. For 30 rows, vrow = 1, so one sheet is inserted.
			if(ds.Tables[0].Rows.Count>1)
			{
				vrow=ds.Tables[0].Rows.Count / 26;
				if(vrow>0)
				stmp.Append("cWeb.InsertSheet(1," + vrow.ToString() + ");");
			}			

			// Each inserted sheet, numbered 1 to Rows/26, gets sheet 0's layout copied onto it.
			for(int i=1;i<(ds.Tables[0].Rows.Count/26)+1;i++)
				stmp.Append("cWeb.CopySheet("+i.ToString()+",0);");  

			for(int i=0;i<ds.Tables[0].Rows.Count;i++)
			{		
				// The sheet is i/26. At every 26th record, col, row and basecol reset to 2, 4 and
				// 0 for the new sheet.
				int curriculum_sheet=i/26;

				stmp.Append("cWeb.SetCurSheet(" + curriculum_sheet + ");");//'当前sheet

				if(i%26==0)
				{
					col=2;
					row=4;
					basecol=0;
				}

				// Each record fills columns 2 to 21. Four text fields go in columns 2 to 5, then
				// three groups of five counts go in columns 6 to 10, 11 to 15 and 16 to 20, and
				// msrs goes in column 21.
				stmp.Append("cWeb.SetCellString(" + (col) + "," + row + "," + curriculum_sheet + ",'" + ds.Tables[0].Rows[i]["xkdm"].ToString() +"'); ");
			
				basecol=col+1;
				stmp.Append("cWeb.SetCellString(" + (basecol) + "," + row + "," + curriculum_sheet + ",'" + ds.Tables[0].Rows[i]["xkmc"].ToString() +"'); ");

				basecol=col+2;
				stmp.Append("cWeb.SetCellString(" + (basecol) + "," + row + "," + curriculum_sheet + ",'" + ds.Tables[0].Rows[i]["yxsh"].ToString() +"'); ");

				basecol=col+3;
				// Only yxmc is passed through StringToAlert before it is quoted.
				stmp.Append("cWeb.SetCellString(" + (basecol) + "," + row + "," + curriculum_sheet + ",'" + StringToAlert(ds.Tables[0].Rows[i]["yxmc"].ToString()).ToString() +"'); ");

				//第一志愿
				basecol=col+4;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["mnx1rs"].ToString()+"); ");
				
				basecol=col+5;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["tk1rs"].ToString()+"); ");

				basecol=col+6;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["c20f1rs"].ToString()+"); ");

				basecol=col+7;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["dk1rs"].ToString()+"); ");

				basecol=col+8;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["qj1rs"].ToString()+"); ");

				//第二志愿
				basecol=col+9;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["mnx2rs"].ToString()+"); ");
				
				basecol=col+10;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["tk2rs"].ToString()+"); ");

				basecol=col+11;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["c20f2rs"].ToString()+"); ");

				basecol=col+12;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["dk2rs"].ToString()+"); ");

				basecol=col+13;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["qj2rs"].ToString()+"); ");

				//第三志愿
				basecol=col+14;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["mnx3rs"].ToString()+"); ");
				
				basecol=col+15;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["tk3rs"].ToString()+"); ");

				basecol=col+16;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["c20f3rs"].ToString()+"); ");

				basecol=col+17;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["dk3rs"].ToString()+"); ");

				basecol=col+18;
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["qj3rs"].ToString()+"); ");

				basecol=col+19;
				// msrs stands outside the three five-column groups, in the last column.
				stmp.Append("cWeb.SetCellDouble(" + (basecol) + "," + row + "," + curriculum_sheet + ","+ds.Tables[0].Rows[i]["msrs"].ToString()+"); ");


				// Moves to the next row of the current sheet. The reset at i % 26 == 0 undoes this
				// when a new sheet starts.
				row=row+1;
				
			}

			stmp.Append("cWeb.PrintSetSheetOpt(3);");
			stmp.Append("cWeb.PrintPreview(0,0);");//打印预览
			// Removing the key means a reload without setting it again sends "" as @xkdm.
			Session.Remove("mlfyxsxfx_ml");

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
			// Strips newline and single-quote characters and turns double quotes into spaces, so
			// the name stays a valid single-quoted literal on one line.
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
			// Page_Load is attached by InitializeComponent before the base Init logic runs.
			base.OnInit(e);
		}

	}
}
