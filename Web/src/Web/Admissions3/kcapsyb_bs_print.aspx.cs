/*
 * Reruns the room-list query that ExamRoomArrangementList saved in Session["kcapsyb_sql"] and
 * builds a cWeb script in PrintScript. The script fills the dykcsyb_bs.cll template with one line
 * per room, 21 lines per sheet. Each line holds a running number, room number, candidate range,
 * capacity, candidate count, address and invigilators. Each sheet also gets the title cell. The
 * saved query is removed at the end, so each visit to the list page allows one print.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Admissions3
{
	public class kcapsyb_bs_print : System.Web.UI.Page
	{
		protected System.Data.DataSet dsXsInfo;
        /// <summary>
        /// Holds the result of the saved query; its column names come from the list page's SQL.
        /// </summary>
        protected DataSet ExamData;
		private void Page_Load(object sender, System.EventArgs e)
		{
            PrintScript.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_NUMBER','LICENSE_SERIAL_KEY');");
            // Nothing is printed if the list page did not store the query in this session.
            if (Session["kcapsyb_sql"] == null) return;
            ExamData = new Comm().GetList(Session["kcapsyb_sql"].ToString());
            
            PrintScript.Append("cWeb.OpenFile('../celltemplate/dykcsyb_bs.cll','');");
            int i, s,row, d;

            // For example, 45 rooms give row 2, so 2 sheets are inserted and the copy loop runs
            // for sheets 1 and 2. Rooms 0–20 then land on sheet 0, 21–41 on sheet 1 and 42–44 on
            // sheet 2.
            if (ExamData.Tables[0].Rows.Count > 1)
            {
                row = ExamData.Tables[0].Rows.Count / 21;
               
                s = ExamData.Tables[0].Rows.Count % 21;
                d = row + 1;
                PrintScript.Append("cWeb.InsertSheet(1," + row + ");");
               
            }
            // The loop bound is Rows.Count/21, so a single room or an empty result makes no
            // copies.
            for(int j1=1;j1<(ExamData.Tables[0].Rows.Count/21+1);j1++)
                PrintScript.Append("cWeb.CopySheet(" + j1 + ",0);");

            int m = 0; int k = 1;
		
            for(i=0;i<ExamData.Tables[0].Rows.Count;i++)
            {
                d = i / 21;

                PrintScript.Append("cWeb.SetCurSheet(" + d + ");");
                PrintScript.Append("cWeb.SetCellString(2,2," + d + ",'考场安排情况索引表'); ");
                // m restarts at 4 on each new sheet, putting room i in row 4 + i%21.
                if (i % 21 == 0)
                {
                    m = 4;
                }
                // k keeps counting across sheets. For example, i=21 is written on sheet 1 in row 4
                // with number 22.
                PrintScript.Append("cWeb.SetCellString(2," + m + "," + d + ",'" + k + "'); ");

                PrintScript.Append("cWeb.SetCellString(3," + m + "," + d + ",'" + JsLiteral(ExamData.Tables[0].Rows[i]["kch"].ToString()) + "'); ");

                PrintScript.Append("cWeb.SetCellString(4," + m + "," + d + ",'" + JsLiteral(ExamData.Tables[0].Rows[i]["ksbh"].ToString()) + "'); ");

                // Columns 2 to 8 hold number, room, candidate range, capacity, candidate count,
                // address and invigilators.
                PrintScript.Append("cWeb.SetCellString(5,"+ m + "," + d + ",'" + JsLiteral(ExamData.Tables[0].Rows[i]["ksrl"].ToString()) + "'); ");

                PrintScript.Append("cWeb.SetCellString(6," + m + "," + d + ",'" + JsLiteral(ExamData.Tables[0].Rows[i]["yprs"].ToString()) + "'); ");

                PrintScript.Append("cWeb.SetCellString(7," + m + "," + d + ",'" + JsLiteral(ExamData.Tables[0].Rows[i]["dz"].ToString()) + "'); ");

                PrintScript.Append("cWeb.SetCellString(8," + m + "," + d + ",'" + JsLiteral(ExamData.Tables[0].Rows[i]["jkry"].ToString()) + "'); ");

                m = m + 1;
              
                k =k + 1;

            }
            PrintScript.Append("cWeb.PrintSetSheetOpt(3);");
            PrintScript.Append("cWeb.PrintPreview(0,0);");
            // The saved query is removed after use; reloading this page without going back through
            // the list page prints nothing.
            Session.Remove("kcapsyb_sql");
			
		}

		private static string JsLiteral(string value)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in (value ?? ""))
			{
				if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
					sb.AppendFormat("\\u{0:x4}", (int)c);
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Strips CR, LF and single quotes, and replaces double quotes with spaces.
		/// </summary>
		public string StringToAlert(string value)
		{
			string style = value.Replace("\n","");
			style = style.Replace("\r","");
			style = style.Replace('\"',' ');
			style = style.Replace("\'","");
			return style;
		} 
 
 
		#region Web Form 设计器生成的代码

 
		protected override void OnInit(EventArgs e)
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

        protected System.Text.StringBuilder PrintScript = new StringBuilder();
	}
}
