/*
 * Reads the title and DataSet that the listing page's print action leaves in session and builds in
 * stmp a script of cWeb calls. The script opens the dsxx.cll template, gives every 11 records
 * their own sheet, writes the title and three fields per record, and asks for a print preview.
 * Both session values are removed afterwards, so each hand-off is used once.
 */
namespace Web.Admissions2
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using System.Web;

	/// <summary>
	///		dsxxcx 的摘要说明。
	/// </summary>
	public class dsxxcx_ss_print : System.Web.UI.Page
	{
		protected System.Text.StringBuilder stmp=new System.Text.StringBuilder();
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["dsxx_zsnd"]==null||Session["dsxx_DataSet"]==null) return;
			int    i,j,t,r;
			int    row=2;
			int    column=4;
			int    col=0;

			string  zsnd=Session["dsxx_zsnd"].ToString();
			DataSet  ds=(DataSet)Session["dsxx_DataSet"];
 
			stmp.Append("  cWeb.Login( '东软通用报表系统','','YOUR_CELL_REG_ID','YOUR_CELL_SERIAL_KEY');");
			//加载数据到DATASET
			DataTable sspmTable=ds.Tables[0];

			Admissions5.Component.Comm comm=new Admissions5.Component.Comm();
			DataTable dwTable=comm.GetList("select dwmc from zs_dwxx").Tables[0];
						
			stmp.Append("cWeb.OpenFile('../celltemplate/dsxx.cll','');");   

			//插入相应的SHEET页数
			if (sspmTable.Rows.Count>1)
			{
				// For 25 rows t is 2, so two sheets are inserted and copied from sheet 0. Rows
				// 0–10 go to sheet 0, rows 11–21 to sheet 1, and rows 22–24 to columns 4–6 of
				// sheet 2.
				t=sspmTable.Rows.Count/11;				
				if (t>0)
					stmp.Append("cWeb.InsertSheet(1,"+t+");");
			}

			//复制模板
			for (r=1;r<sspmTable.Rows.Count/11+1;r++)
				stmp.Append("cWeb.CopySheet("+r+",0);"); 
					
			if (sspmTable.Rows.Count>0)
			{	
				for (i=0;i<sspmTable.Rows.Count;i++)
				{
					j=i/11;
					stmp.Append("cWeb.SetCurSheet("+j+");"); 
					// Each sheet starts with its title cell and a column counter reset to 4.
					if (i%11==0)
					{
						stmp.Append("cWeb.SetCellString(2,2,"+j+",'"+JsString(zsnd)+"'); ");
						row=2;
						column=4;
						col=0;
					}

					// zydm, zymc and dsxm take first-argument values 2, 3 and 4 in the current
					// column.
					stmp.Append("cWeb.SetCellString("+row+","+column+","+j+",'"+JsString(sspmTable.Rows[i]["zydm"].ToString())+"'); ");							
					col=row+1;
					stmp.Append("cWeb.SetCellString("+(col)+","+column+","+j+",'"+JsString(sspmTable.Rows[i]["zymc"].ToString())+"'); ");							
					col=row+2;
					stmp.Append("cWeb.SetCellString("+(col)+","+column+","+j+",'"+JsString(sspmTable.Rows[i]["dsxm"].ToString())+"'); ");							

					column=column+1;
				}
				stmp.Append("cWeb.PrintSetSheetOpt(3);");
				stmp.Append("cWeb.PrintPreview(0,0);");
			}

			// The session values are used once; a reload of this page prints nothing.
			Session.Remove("dsxx_zsnd");
			Session.Remove("dsxx_DataSet");	
		}
		public    string   StringToAlert(string    value)   
		{   
			string    tmp=value.Replace("\n","");   
			tmp=tmp.Replace("\r","");
			tmp=tmp.Replace('"',' ');     
			tmp=tmp.Replace("'","");   
			return    tmp;
		}   
		private static string JsString(string value)
		{
			StringBuilder sb=new StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c=='\\' || c=='\'' || c=='"' || c=='<' || c=='>' || c=='&' || c<' ' || c=='\u2028' || c=='\u2029')
					sb.AppendFormat("\\u{0:x4}",(int)c);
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
