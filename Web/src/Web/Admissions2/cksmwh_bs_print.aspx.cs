/*
 * Turns the DataSet and title that the list page left in session into a client-side script in
 * ScriptBuilder. The script drives a cWeb report object: it logs in, opens a cell template, makes
 * one sheet per 11 records by copying sheet 0, writes each record's code, name and reference text,
 * and opens print preview. The session values are cleared afterwards, so each print needs a fresh
 * click on the list page.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Admissions5.Component;

namespace Web.Admissions2
{
	public class cksmwh_bs_print : System.Web.UI.Page
	{
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (Session["zsxx_zsnd"] == null || Session["cksmwh_bs_Set"] == null) return;
            // H and L are the two cell coordinates passed to SetCellString. H stays 2, L starts at
            // 4 and advances by one per record, and M is H+1 or H+2 for the name and reference
            // cells.
            int sheet = 0;
            int H = 2;
            int L = 4;
            int M = 0;
            // Both session values are set by ReferenceBookPage just before it opens this page;
            // without them nothing is printed.
            string zsnd = Session["zsxx_zsnd"].ToString();

            DataSet ds = (DataSet)Session["cksmwh_bs_Set"];  

            ScriptBuilder.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_USER_ID','LICENSE_SERIAL_NUMBER');");

            DataTable dt = ds.Tables[0];

            DataTable dtdwmc = new Comm().GetList("select dwmc from zs_dwxx").Tables[0];
            
            ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/cskmwh.cll','');");
            // Inserts rows/11 extra sheets and then copies sheet 0 into each one. With 25 records,
            // 2 sheets are inserted, records 0 to 10 go on sheet 0, 11 to 21 on sheet 1 and 22 to
            // 24 on sheet 2.
            if (dt.Rows.Count > 1)
            {
                int i = dt.Rows.Count / 11;
                if (i > 0)
                    ScriptBuilder.Append("cWeb.InsertSheet(1," + i + ");");
            }

            for (int j = 1; j < (dt.Rows.Count / 11) + 1; j++)
                ScriptBuilder.Append("cWeb.CopySheet(" + j + ",0);");

            if (dt.Rows.Count > 0)
            {
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    sheet = j / 11;//页码
                    ScriptBuilder.Append("cWeb.SetCurSheet(" + sheet + ");");

                    // At the first record of each sheet the title is written at (2,2) and the
                    // coordinates are reset, so record 11 lands on sheet 1 at L=4.
                    if (j % 11 == 0)
                    {
                        ScriptBuilder.Append("cWeb.SetCellString(2,2," + sheet + ",'" + HttpUtility.JavaScriptStringEncode(zsnd) + "'); ");
                        H = 2;
                        L = 4;
                        M = 0;
                    }

                    // JavaScriptStringEncode keeps quotes and line breaks in the data from ending
                    // the single-quoted script literal.
                    ScriptBuilder.Append("cWeb.SetCellString(" + H + "," + L + "," + sheet + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[j]["kskmdm"].ToString()) + "'); ");

                     M = H + 1;
                     ScriptBuilder.Append("cWeb.SetCellString(" + M + "," + L + "," + sheet + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[j]["kskmmc"].ToString()) + "'); ");

                     M = H + 2;
                     ScriptBuilder.Append("cWeb.SetCellString(" + M + "," + L + "," + sheet + ",'" + HttpUtility.JavaScriptStringEncode(dt.Rows[j]["cksm"].ToString()) + "'); ");
                     L++;
                }

                ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
                ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
                         
            }
            // Removed once used, so a reload cannot print old data and prints nothing until the list
            // page sets them again.
            Session.Remove("cksmwh_bs_Set");
            Session.Remove("zsxx_zsnd");
        }

        /// <summary>
        /// Removes line breaks and single quotes and turns double quotes into spaces, so "a'b\n"
        /// becomes "ab".
        /// </summary>
        public string StringToAlert(string value)
        {
            string str;
            str = value.Replace("\n", "");
            str = str.Replace("\r", "");
            str = str.Replace('"', ' ');
            str = str.Replace("'", "");
            return str;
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
        /// <summary>
        /// Holds the script text for this request; each request gets a new page instance and
        /// therefore an empty builder.
        /// </summary>
        protected System.Text.StringBuilder ScriptBuilder = new System.Text.StringBuilder();       
	}
}
