/*
 * Turns the query stored by the list page into client-side script, accumulated in CommandScript,
 * that drives a cWeb control to fill one template sheet per record and preview it for printing. It
 * reads three Session keys set by the list page, runs the query again, and writes twelve cells per
 * record. Records are grouped into template files of 250 sheets, and each full group ends with a
 * print preview before the next file opens. The query and year keys are removed once the script is
 * built.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Admissions5.SystemFramework;

namespace Web.Admissions
{
	public class dyxsbxb_ss_print : System.Web.UI.Page
	{
		protected System.Data.DataSet dsXsInfo;
		protected StringBuilder CommandScript=new StringBuilder();

		/// <summary>
		/// Escapes text for use inside a single-quoted JavaScript string, e.g. It's becomes It\'s;
		/// angle brackets become \x3c and \x3e so no literal &lt; or &gt; reaches the page; null
		/// gives an empty string.
		/// </summary>
		private static string JsText(string value)
		{
			if(value==null) return "";
			StringBuilder sb=new StringBuilder(value.Length);
			foreach(char c in value)
			{
				switch(c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\'': sb.Append("\\'"); break;
					case '"': sb.Append("\\\""); break;
					case '\r': sb.Append("\\r"); break;
					case '\n': sb.Append("\\n"); break;
					case '<': sb.Append("\\x3c"); break;
					case '>': sb.Append("\\x3e"); break;
					case '\u2028': sb.Append("\\u2028"); break;
					case '\u2029': sb.Append("\\u2029"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			//获取考生类别和年度
			string strSql;
			// Requires the list page to have set these keys first; a direct visit or a reload
			// prints nothing.
			if(Session["sprs"]==null)
				return;
			strSql=Session["sprs"].ToString();
			// Once sprs is present, both of these keys must be present too, or ToString throws.
			string sNd=Session["dyxsbxb_zsnd"].ToString();
			string sddrq=Session["ddrq"].ToString();

			DataTable dt=new Admissions5.Component.Comm().GetList(strSql).Tables[0];
			//可以与表进行关联的.
			DataTable dtzsnd=new Admissions5.Component.Comm().GetList("select zsnd,right('"+sNd.Replace("'","''")+"',2) as nd,dwdm,dwmc from zs_dwxx").Tables[0];

			// The Login call goes first, ahead of every other cWeb call; if the query returns no
			// rows, it is the only command in the script.
			CommandScript.Append("  cWeb.Login( 'LICENSE_USER','','REGISTRATION_CODE','SERIAL_NUMBER');");
			
			if(dt.Rows.Count>0)
			{
				//分页，贴单页可以显示250条记录
				int iPages=dt.Rows.Count/250;
				int iLeftRec=dt.Rows.Count%250;
				
				if(iPages>0)
				{
					for(int i=0;i<iPages*250;i++)
					{
						// At the start of each batch the template opens, 249 sheets are inserted
						// and CopySheet(k,0) runs for each of them, giving one sheet per record.
						if((i%250)==0)
						{
							CommandScript.Append("cWeb.OpenFile('../celltemplate/xsbxqkb_ss.cll','');");
							int j=249;
							CommandScript.Append("cWeb.InsertSheet(1,"+j+");");
							for(int k=1;k<250;k++)
								CommandScript.Append("cWeb.CopySheet("+k+",0);");
						}

						// The sheet index restarts at 0 for each batch; e.g. row 250 goes to sheet
						// 0 of the second file.
						int sheet=i%250;
						CommandScript.Append("cWeb.SetCurSheet("+sheet+");");
						CommandScript.Append("cWeb.SetCellString(3,2,"+sheet+",'"+JsText(Session["dyxsbxb_zsnd"].ToString())+"'); ");
						CommandScript.Append("cWeb.SetCellString(3,4,"+sheet+",'"+JsText(dt.Rows[i]["xm"].ToString())+"'); ");
						CommandScript.Append("cWeb.SetCellString(7,4,"+sheet+",'"+JsText(dt.Rows[i]["zzmm"].ToString())+"'); ");
						CommandScript.Append("cWeb.SetCellString(10,4,"+sheet+",'"+JsText(dt.Rows[i]["ksbh"].ToString())+"'); ");
						CommandScript.Append("cWeb.SetCellString(4,5,"+sheet+",'"+JsText(dt.Rows[i]["yxmc"].ToString())+"'); ");
						CommandScript.Append("cWeb.SetCellString(4,6,"+sheet+",'"+JsText(dt.Rows[i]["xxgzdw"].ToString())+"'); ");
						CommandScript.Append("cWeb.SetCellString(4,15,"+sheet+",'"+JsText(dt.Rows[i]["yjdz"].ToString().Trim())+"'); ");
						CommandScript.Append("cWeb.SetCellString(4,18,"+sheet+",'"+JsText(dt.Rows[i]["yzbm"].ToString().Trim())+"'); ");
						CommandScript.Append("cWeb.SetCellString(4,19,"+sheet+",'"+JsText(dt.Rows[i]["lxfs"].ToString())+"'); ");
						CommandScript.Append("cWeb.SetCellString(4,16,"+sheet+",'"+JsText(dtzsnd.Rows[0]["dwmc"].ToString()+""+dt.Rows[i]["yxmc1"].ToString())+"'); ");
						CommandScript.Append("cWeb.SetCellString(4,17,"+sheet+",'分党委研究生工作负责人'); ");
						// DateTime.Parse reads the stored date text with the server's culture and
						// throws if it cannot parse it.
						CommandScript.Append("cWeb.SetCellString(3,14,"+sheet+",'"+DateTime.Parse(sddrq).ToString("yyyy年MM月dd日")+"'); ");

						// After a batch's 250th record, the print options and preview run before
						// the next OpenFile.
						if(((i+1)%250)==0)
						{
							CommandScript.Append("cWeb.PrintSetSheetOpt(3);");
							CommandScript.Append("cWeb.PrintPreview(0,0);");
						}
					}
				}
				if(iLeftRec>0)
				{
					CommandScript.Append("cWeb.OpenFile('../celltemplate/xsbxqkb_ss.cll','');");
					// The last file is sized to the leftover count; e.g. 120 rows insert 119
					// sheets after the first.
					int iL=iLeftRec-1;
					CommandScript.Append("cWeb.InsertSheet(1,"+iL+");");
					for(int k=1;k<iLeftRec;k++)
						CommandScript.Append("cWeb.CopySheet("+k+",0);");

					for(int i=iPages*250;i<dt.Rows.Count;i++)
					{
						// i starts at iPages*250, so i%250 starts at sheet 0.
						int sheet=i%250;
						// This loop fills the same twelve cells as the full-batch loop, only in a
						// different order, so any layout change must be made in both loops.
						CommandScript.Append("cWeb.SetCurSheet("+sheet+");");
						CommandScript.Append("cWeb.SetCellString(3,2,"+sheet+",'"+JsText(Session["dyxsbxb_zsnd"].ToString())+"'); ");
						CommandScript.Append("cWeb.SetCellString(3,4,"+sheet+",'"+JsText(dt.Rows[i]["xm"].ToString())+"'); ");
						CommandScript.Append("cWeb.SetCellString(7,4,"+sheet+",'"+JsText(dt.Rows[i]["zzmm"].ToString())+"'); ");
						CommandScript.Append("cWeb.SetCellString(10,4,"+sheet+",'"+JsText(dt.Rows[i]["ksbh"].ToString())+"'); ");
						CommandScript.Append("cWeb.SetCellString(4,5,"+sheet+",'"+JsText(dt.Rows[i]["yxmc"].ToString())+"'); ");
						CommandScript.Append("cWeb.SetCellString(4,6,"+sheet+",'"+JsText(dt.Rows[i]["xxgzdw"].ToString())+"'); ");
						CommandScript.Append("cWeb.SetCellString(3,14,"+sheet+",'"+DateTime.Parse(sddrq).ToString("yyyy年MM月dd日")+"'); ");
						CommandScript.Append("cWeb.SetCellString(4,15,"+sheet+",'"+JsText(dt.Rows[i]["yjdz"].ToString().Trim())+"'); ");
						CommandScript.Append("cWeb.SetCellString(4,18,"+sheet+",'"+JsText(dt.Rows[i]["yzbm"].ToString().Trim())+"'); ");
						CommandScript.Append("cWeb.SetCellString(4,19,"+sheet+",'"+JsText(dt.Rows[i]["lxfs"].ToString())+"'); ");
						CommandScript.Append("cWeb.SetCellString(4,16,"+sheet+",'"+JsText(dtzsnd.Rows[0]["dwmc"].ToString()+""+dt.Rows[i]["yxmc1"].ToString())+"'); ");
						CommandScript.Append("cWeb.SetCellString(4,17,"+sheet+",'分党委研究生工作负责人'); ");
					}
					CommandScript.Append("cWeb.PrintSetSheetOpt(3);");
					CommandScript.Append("cWeb.PrintPreview(0,0);");
				}
				
			}
			// ddrq is left in the session; it is overwritten each time the list page prints.
			Session.Remove("sprs");
			Session.Remove("dyxsbxb_zsnd");
			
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
