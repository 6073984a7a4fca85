/*
 * Turns a saved query into a print preview. It reads a SQL query and a year from session, runs the
 * query, and builds a script in Script that drives the cWeb report control. For each result row
 * the script fills one sheet copied from a template file with that row's fields, the year from the
 * first zs_dwxx row and a photo if one exists. Rows are handled in batches of 250, and each batch
 * reopens the template and ends with its own print preview. The session keys are removed once the
 * script is built.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;

namespace Web.Retest
{
	public class dyfstgjcb_ss_print : System.Web.UI.Page
	{
		protected System.Text.StringBuilder  Script = new System.Text.StringBuilder(); 
		protected System.Data.DataTable ResultTable;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// If either session value is missing, the method returns and Script stays empty.
			if(Session["sqldyfstgjcb"]==null||Session["nd"]==null) return;
			Script.Append("  cWeb.Login( '东软通用报表系统','','YOUR_LICENSE_ID','YOUR_LICENSE_KEY');");
			
			int i;
			int k;
			int l;
			string zs_nd;
			string strsql = "";

			strsql = Session["sqldyfstgjcb"].ToString();
			zs_nd = Session["nd"].ToString();
			
			DataTable dtsql = new Admissions5.Component.Comm().GetList(strsql).Tables[0];
			// Single quotes in the year are doubled so it can sit inside the SQL literal, and only
			// its last two characters are kept; for example "2023" becomes "23" for photo file
			// names.
			DataTable dt2 = new Admissions5.Component.Comm().GetList("select zsnd,right('"+zs_nd.Replace("'","''")+"',2) as nd,dwdm from zs_dwxx").Tables[0];

			if(dtsql.Rows.Count > 0)
			{
				int x250,y250;
				// For example, 620 rows give x250 = 2 full batches and y250 = 120 leftover rows.
				x250 = dtsql.Rows.Count/250;
				y250 = dtsql.Rows.Count%250;
				if(x250 > 0)
				{
					for(i=0; i<(x250*250); i++)
					{
						// Each full batch reopens the template and inserts 249 sheets, each a copy
						// of sheet 0, giving sheets 0 to 249.
						if(i % 250 == 0)
						{
							Script.Append("cWeb.OpenFile('../celltemplate/dyfstgjcb_ss.cll','');");
							l = 249;
							Script.Append("cWeb.InsertSheet(1,"+l+");");
							for(k=1; k<250; k++)
							{
								Script.Append("cWeb.CopySheet("+k+",0);");
							}
						}
				
						// This is the sheet index within the batch, so row 251 lands on sheet 1.
						l = i % 250;
						Script.Append("cWeb.SetCurSheet("+l+");");

						Script.Append("cWeb.SetCellString(3,3,"+l+",'"+StringToAlert(dtsql.Rows[i]["yxsm"].ToString())+"'); ");
						Script.Append("cWeb.SetCellString(5,3,"+l+",'"+StringToAlert(dtsql.Rows[i]["zymc"].ToString())+"'); ");
						Script.Append("cWeb.SetCellString(8,3,"+l+",'"+StringToAlert(dtsql.Rows[i]["ksbh"].ToString())+"'); ");
						Script.Append("cWeb.SetCellString(3,4,"+l+",'"+StringToAlert(dtsql.Rows[i]["xm"].ToString())+"'); ");
						
						if (dt2.Rows.Count > 0)
						{
							Script.Append("cWeb.SetCellString(2,2,"+l+",'"+dt2.Rows[0]["zsnd"].ToString()+"'); ");
						}
						// The photo file is checked on the server, but the script loads it by its
						// relative URL.
						if (System.IO.File.Exists(Server.MapPath("../photo/"+dt2.Rows[0]["dwdm"].ToString()+"_"+dt2.Rows[0]["nd"].ToString()+"_"+dtsql.Rows[i]["bmh"].ToString().Trim()+".jpg")))
						{
							Script.Append("photo=cWeb.AddImage('../Photo/"+dt2.Rows[0]["dwdm"].ToString()+"_"+dt2.Rows[0]["nd"].ToString()+"_"+dtsql.Rows[i]["bmh"].ToString().Trim()+".jpg');");
							Script.Append("cWeb.SetCellImage(8,4,"+l+",photo,1,1,1); ");
						}
						// After a batch's 250th row, that batch is previewed before the next
						// OpenFile replaces it.
						if((i+1) % 250 ==0)
						{
							Script.Append("cWeb.PrintSetSheetOpt(3);");
							Script.Append("cWeb.PrintPreview(0,0);");
						}
					}
				}
				if(y250 > 0)
				{
					Script.Append("cWeb.OpenFile('../celltemplate/dyfstgjcb_ss.cll','');");
					// The leftover batch needs y250 sheets, so for 120 rows 119 copies are added
					// to sheet 0.
					l = y250-1;
					Script.Append("cWeb.InsertSheet(1,"+l+");");
					for(k=1; k<y250; k++)
					{
						Script.Append("cWeb.CopySheet("+k+",0);");
					}
					for(i=(x250*250); i<dtsql.Rows.Count; i++)
					{
						// Since i starts at x250*250, the sheet index starts again at 0.
						l = i % 250;
						Script.Append("cWeb.SetCurSheet("+l+");");
						Script.Append("cWeb.SetCellString(3,3,"+l+",'"+StringToAlert(dtsql.Rows[i]["yxsm"].ToString())+"'); ");
						Script.Append("cWeb.SetCellString(5,3,"+l+",'"+StringToAlert(dtsql.Rows[i]["zymc"].ToString())+"'); ");
						Script.Append("cWeb.SetCellString(8,3,"+l+",'"+StringToAlert(dtsql.Rows[i]["ksbh"].ToString())+"'); ");
						Script.Append("cWeb.SetCellString(3,4,"+l+",'"+StringToAlert(dtsql.Rows[i]["xm"].ToString())+"'); ");
						
						if (dt2.Rows.Count > 0)
						{
							Script.Append("cWeb.SetCellString(2,2,"+l+",'"+dt2.Rows[0]["zsnd"].ToString()+"'); ");
						}
						if (System.IO.File.Exists(Server.MapPath("../photo/"+dt2.Rows[0]["dwdm"].ToString()+"_"+dt2.Rows[0]["nd"].ToString()+"_"+dtsql.Rows[i]["bmh"].ToString().Trim()+".jpg")))
						{
							Script.Append("photo=cWeb.AddImage('../Photo/"+dt2.Rows[0]["dwdm"].ToString()+"_"+dt2.Rows[0]["nd"].ToString()+"_"+dtsql.Rows[i]["bmh"].ToString().Trim()+".jpg');");
							Script.Append("cWeb.SetCellImage(8,4,"+l+",photo,1,1,1); ");
						}
					}
					Script.Append("cWeb.PrintSetSheetOpt(3);");
					Script.Append("cWeb.PrintPreview(0,0);");
				}
			}

			// Because the keys are cleared, reloading the page outputs nothing until they are set
			// again.
			Session.Remove("sqldyfstgjcb");
			Session.Remove("nd");
		}

		public string StringToAlert(string value)
		{
			// Line breaks are removed, double quotes become spaces and single quotes are dropped
			// before JavaScript encoding, so the value fits inside the script's single-quoted
			// string.
			string s = value.Replace("\n","");
			s = s.Replace("\r","");
			s = s.Replace('"',' ');
			s = s.Replace("'",""); 
			return HttpUtility.JavaScriptStringEncode(s); 
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent hooks up Page_Load before base.OnInit runs.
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
