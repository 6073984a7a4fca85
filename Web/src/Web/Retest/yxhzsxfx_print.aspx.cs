/*
 * Produces the script that loads the yxhzsxfx.cll template, fills one column per college with ten
 * values from p_ss_ayxhzsxfx_proc, and opens a print preview. Page_Load first reads the enrolment
 * year from zs_dwxx and passes it with the session filter as @nd and @hxlb. It then writes to
 * ScriptBuffer in the order Login, OpenFile, cell writes, PrintPreview. Text fields are escaped by
 * JsStringEncode, and numeric columns go in as their raw string form. The session filter is
 * dropped at the end.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using Admissions5.Component;
using Admissions5.SystemFramework;

namespace Web.Retest {
	/// <summary>
	/// yxhzsxfx_print 的摘要说明。
	/// </summary>
	public class yxhzsxfx_print : System.Web.UI.Page {
		protected DataSet ResultData;
		protected System.Text.StringBuilder ScriptBuffer = new System.Text.StringBuilder();
		private void Page_Load(object sender, System.EventArgs e) {
			//在此处放置用户代码以初始化页面
			int i;
			int row = 2;
			int col = 3;
			int iRec = 0;
			ScriptBuffer.Append("  cWeb.Login( '东软通用报表系统','','SERIAL_PLACEHOLDER','LICENSE_KEY_PLACEHOLDER');");
           
			// Reads zsnd from zs_dwxx with an empty-string default handed to Tools.IsDBNull, and
			// appending "" turns the result into a string for the @nd parameter.
			string strnd = Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"), "")+ "";
            SqlParameter[] parameters = new SqlParameter[2];
            
            parameters[0] = new SqlParameter("@nd", SqlDbType.NVarChar);
            parameters[1] = new SqlParameter("@hxlb", SqlDbType.NVarChar);
            parameters[0].Value = strnd;
            parameters[1].Value = Tools.IsNull(this.Session["yxhzsffx_hxlb"], "").ToString();


            ResultData = new Comm().ExecuteStored("p_ss_ayxhzsxfx_proc",parameters);
            
            ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/yxhzsxfx.cll','');");
           

			// For each record, rows 2 through 11 of the current column receive the code, the name
			// and eight counts. Since col starts at 3, the first record fills column 3 and its
			// xdjhs value lands in row 11.
			for (i = 0;i < ResultData.Tables[0].Rows.Count;i ++) {
                ScriptBuffer.Append("cWeb.SetCellString(" + row + "," + col + ",0,'" + JsStringEncode(ResultData.Tables[0].Rows[i]["yxsh"].ToString()) + "'); ");
                iRec = row + 1; 

                ScriptBuffer.Append("cWeb.SetCellString(" + iRec + "," + col + ",0,'" + JsStringEncode(ResultData.Tables[0].Rows[i]["yxmc"].ToString()) + "'); ");
                iRec = row + 2;

                ScriptBuffer.Append("cWeb.SetCellDouble(" + iRec + "," + col + ",0," + ResultData.Tables[0].Rows[i]["fhtjrs"].ToString() + "); ");
                iRec = row + 3; 

                ScriptBuffer.Append("cWeb.SetCellDouble(" + iRec + "," + col + ",0," + ResultData.Tables[0].Rows[i]["zfc20frs"].ToString() + "); ");
                iRec = row + 4; 

                ScriptBuffer.Append("cWeb.SetCellDouble(" + iRec + "," + col + ",0," + ResultData.Tables[0].Rows[i]["msrs"].ToString() + "); ");
                iRec = row + 5; 

                ScriptBuffer.Append("cWeb.SetCellDouble(" + iRec + "," + col + ",0," + ResultData.Tables[0].Rows[i]["dkrs"].ToString() + "); ");
                iRec = row + 6; 

                ScriptBuffer.Append("cWeb.SetCellDouble(" + iRec + "," + col + ",0," + ResultData.Tables[0].Rows[i]["qjrs"].ToString() + "); ");
                iRec = row + 7; 
                
                ScriptBuffer.Append("cWeb.SetCellDouble("+iRec+","+col+",0,"+ResultData.Tables[0].Rows[i]["hj"].ToString()+"); ");
                iRec = row + 8;

                ScriptBuffer.Append("cWeb.SetCellDouble(" + iRec + "," + col + ",0," + ResultData.Tables[0].Rows[i]["yxzbjhs"].ToString() + "); ");
                iRec = row + 9;

                ScriptBuffer.Append("cWeb.SetCellDouble(" + iRec + "," + col + ",0," + ResultData.Tables[0].Rows[i]["xdjhs"].ToString() + "); ");
                col++;
			}
            
			ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
         
            // Removing the key means a later print that does not set yxhzsffx_hxlb again reads it
            // through Tools.IsNull with the empty-string default.
            Session.Remove("yxhzsffx_hxlb");
      }

		/// <summary>
		/// Strips CR, LF and single quotes and turns double quotes into spaces, so the result can
		/// be placed inside a quoted alert string. Unlike JsStringEncode, it drops or replaces
		/// characters instead of escaping them.
		/// </summary>
		public string StringToAlert(string value) {
			string tempValue=value.Replace("\n","");
			tempValue=tempValue.Replace("\r","");
			tempValue=tempValue.Replace('"',' ');
			tempValue=tempValue.Replace("'","");
			return tempValue;
		}

		private static string JsStringEncode(string value) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
			foreach (char c in value) {
				if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
					sb.AppendFormat("\\u{0:x4}", (int)c);
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e) {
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
		private void InitializeComponent() {    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
