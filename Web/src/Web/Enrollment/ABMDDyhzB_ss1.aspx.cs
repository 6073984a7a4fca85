/*
 * Turns a candidate list kept in session into a script for a client-side report control, with one
 * sheet per 15 rows, and ends with a print preview. Page_Load reads the year, the list and the
 * site code from session, and fetches the unit and site details with one two-statement query. It
 * then appends calls to ScriptBuffer in the order the control needs: log in, open the template,
 * add and copy sheets, fill each sheet's header and rows, set print options and preview.
 * StringToAlert cleans each text that goes into a quoted script argument.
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
	public class EnrollmentSummaryPage : System.Web.UI.Page
	{
     
		protected System.Data.DataSet SummaryData;  
		protected System.Text.StringBuilder ScriptBuffer =new System.Text.StringBuilder();
		 
		 
      
		private void Page_Load(object sender, System.EventArgs e)
		{              
			//在此处放置用户代码以初始化页面
			ScriptBuffer.Append("  cWeb.Login( '东软通用报表系统','','YOUR_LICENSE_ID','YOUR-LICENSE-KEY');");  
			// A missing year or site code in session throws here or at the query; a missing list
			// leaves SummaryData null, which fails at the row count.
			string nd=Session["nd"].ToString();
			SummaryData=(DataSet)Session["ds_bmdhztj"]; 

			// Two statements in one batch: Tables[0] gets the unit name, its address with the
			// postcode in parentheses, and its contact, and Tables[1] gets the site whose code is
			// in session, with quotes doubled for the SQL literal. Only row 0 of each table is
			// read.
			string sql=" select  dwmc,rtrim(isnull(dwdz,''))+' ('+rtrim(isnull(yzbm,''))+')' as dwdz,rtrim(isnull(fzr,''))+rtrim(isnull(lxdh,'')) as fzr from zs_dwxx "
				+" select bmddm,rtrim(bmdmc) as bmdmc,rtrim(isnull(lxr,''))+' '+rtrim(isnull(dh,''))as fzr from zs_dm_bmd   where bmddm='"+Session["bmd"].ToString().Replace("'","''")+"'";
			Comm comm=new Comm(); 
			DataSet ds1= comm.GetList(sql);  
			string txt=nd+"年"+ds1.Tables[0].Rows[0]["dwmc"].ToString()+"　硕士研究生入学考试初试考生情况汇总表"; 
			ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/bmdhztj_ss.cll','');");  
			if(SummaryData.Tables[0].Rows.Count>1)
			{

				// One sheet holds 15 rows, so Count/15 sheets are added after the template's
				// first; for example, 40 rows adds 2, giving sheets 0 to 2.
				int cell_sheet=SummaryData.Tables[0].Rows.Count/15;
				if(cell_sheet>0)
					ScriptBuffer.Append("cWeb.InsertSheet(1,"+cell_sheet+");");  
			}
			// Calls CopySheet(k,0) for each added sheet, with k running from 1 to Count/15; for 40
			// rows that is k = 1 and k = 2.
			for(int k=1;k<SummaryData.Tables[0].Rows.Count/15+1;k++)
				ScriptBuffer.Append("cWeb.CopySheet("+k+",0);");  
         	 
			int m=0;
			int cell_num;
			for(int i=0;i<SummaryData.Tables[0].Rows.Count;i++)
			{
				// Row i goes to sheet i/15, which is made current before that row's cells are set;
				// for example, row 17 goes to sheet 1.
				cell_num=i/15;
				 
				ScriptBuffer.Append("cWeb.SetCurSheet("+cell_num+");");  
           
				// The first row of each sheet also writes the title and the unit and site details,
				// and resets m to 10, where data rows start. An empty list writes no title at all.
				if(i % 15==0)
				{              
					ScriptBuffer.Append("cWeb.SetCellString(2,2,"+cell_num+",'"+StringToAlert(txt)+"'); ");  
					ScriptBuffer.Append("cWeb.SetCellString(4,4,"+cell_num+",'"+StringToAlert(ds1.Tables[0].Rows[0]["dwmc"].ToString())+"'); ");  
					ScriptBuffer.Append("cWeb.SetCellString(6,4,"+cell_num+",'"+StringToAlert(ds1.Tables[0].Rows[0]["dwdz"].ToString())+"'); ");  
					ScriptBuffer.Append("cWeb.SetCellString(11,4,"+cell_num+",'"+StringToAlert(ds1.Tables[0].Rows[0]["fzr"].ToString())+"'); ");              
					ScriptBuffer.Append("cWeb.SetCellString(3,5,"+cell_num+",'"+StringToAlert(ds1.Tables[1].Rows[0]["bmddm"].ToString())+"'); ");            
					ScriptBuffer.Append("cWeb.SetCellString(5,5,"+cell_num+",'"+StringToAlert(ds1.Tables[1].Rows[0]["bmdmc"].ToString())+"'); ");              
					ScriptBuffer.Append("cWeb.SetCellString(11,5,"+cell_num+",'"+StringToAlert(ds1.Tables[1].Rows[0]["fzr"].ToString())+"'); "); 
					 
					m=10; 
				}  
				// Twelve fields fill columns 2 to 13 of row m; list row 17 is the third row on
				// sheet 1, so m is 12.
				ScriptBuffer.Append("cWeb.SetCellString(2,"+m+","+cell_num+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(SummaryData.Tables[0].Rows[i]["xh"].ToString()))+"'); ");  
				ScriptBuffer.Append("cWeb.SetCellString(3,"+m+","+cell_num+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(SummaryData.Tables[0].Rows[i]["bmh"].ToString()))+"'); ");  
				ScriptBuffer.Append("cWeb.SetCellString(4,"+m+","+cell_num+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(SummaryData.Tables[0].Rows[i]["ksbh"].ToString()))+"'); ");  
				ScriptBuffer.Append("cWeb.SetCellString(5,"+m+","+cell_num+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(SummaryData.Tables[0].Rows[i]["xm"].ToString()))+"'); ");  
				ScriptBuffer.Append("cWeb.SetCellString(6,"+m+","+cell_num+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(SummaryData.Tables[0].Rows[i]["xb"].ToString()))+"'); ");  
				ScriptBuffer.Append("cWeb.SetCellString(7,"+m+","+cell_num+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(SummaryData.Tables[0].Rows[i]["zymc"].ToString()))+"'); ");  
				ScriptBuffer.Append("cWeb.SetCellString(8,"+m+","+cell_num+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(SummaryData.Tables[0].Rows[i]["zzllmc"].ToString()))+"'); ");  
				ScriptBuffer.Append("cWeb.SetCellString(9,"+m+","+cell_num+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(SummaryData.Tables[0].Rows[i]["wgymc"].ToString()))+"'); ");  
				ScriptBuffer.Append("cWeb.SetCellString(10,"+m+","+cell_num+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(SummaryData.Tables[0].Rows[i]["ywk1mc"].ToString()))+"'); ");  
				ScriptBuffer.Append("cWeb.SetCellString(11,"+m+","+cell_num+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(SummaryData.Tables[0].Rows[i]["ywk2mc"].ToString()))+"'); ");  
				ScriptBuffer.Append("cWeb.SetCellString(12,"+m+","+cell_num+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(SummaryData.Tables[0].Rows[i]["tskm"].ToString()))+"'); ");
				ScriptBuffer.Append("cWeb.SetCellString(13,"+m+","+cell_num+",'"+HttpUtility.JavaScriptStringEncode(Admissions5.SystemFramework.Tools.StringToAlert(SummaryData.Tables[0].Rows[i]["bz"].ToString()))+"'); ");    
				 
				m=m+1; 
			} 
			ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");  
			ScriptBuffer.Append("cWeb.PrintPreview(0,0);");  
		}
       
		/// <summary>
		/// Removes line breaks, turns double quotes into spaces and drops single quotes before
		/// JavaScript-encoding, so the text fits in the single-quoted arguments built above. A null
		/// value throws.
		/// </summary>
		public string StringToAlert(string value)
		{
			string val=value.Replace("\n","");
			val=val.Replace("\r","");
			val=val.Replace('"',' ');
			val=val.Replace("'","");
			return HttpUtility.JavaScriptStringEncode(val);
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
