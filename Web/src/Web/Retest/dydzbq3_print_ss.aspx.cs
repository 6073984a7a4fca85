/*
 * Builds, for the year held in session key "zsnd", a chain of client-side calls to a cWeb report
 * control that lays out three records per sheet and opens a print preview. Page_Load runs the
 * stored procedure p_xwdc_yjdy_proc with that year and "3". It then appends to stmp a login, the
 * template open, sheet insert and copy calls sized to the row count, three SetCellString calls per
 * row, and the print calls. When the first result table is empty, only the login is appended.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Web.Retest
{
	/// <summary>
	/// dydzbq3_print_ss 的摘要说明。
	/// </summary>
	public class dydzbq3_print_ss : System.Web.UI.Page
    {
        
        /// <summary>
        /// Collects the generated script text; being protected, it can be read from the page
        /// markup.
        /// </summary>
        protected System.Text.StringBuilder stmp = new System.Text.StringBuilder();

        private void Page_Load(object sender, System.EventArgs e)
        {
            System.Data.DataSet ds;
            int i;
            int z1 = 2;
            int z2 = 2;
            int k = 0; int m, h; int q = 0;
            // Builds no report if "zsnd" is missing from session; the key is removed at the end,
            // so a refresh without the calling page finds no year here.
            if (Session["zsnd"] == null)
                return;
            string nd = Session["zsnd"].ToString();
                

            // The login call is the first statement, ahead of any template or sheet call.
            stmp.Append("  cWeb.Login( '东软通用报表系统','','YOUR_LICENSE_USER','YOUR_LICENSE_KEY');");


            SqlParameter[] parameters = {
					new SqlParameter("@nd", SqlDbType.VarChar),
                    new SqlParameter("@bb", SqlDbType.VarChar)
                    };

            parameters[0].Value = nd;
            parameters[1].Value = "3";


            ds = new Admissions5.Component.Comm().ExecuteStored("p_xwdc_yjdy_proc", parameters);

            if (ds.Tables[0].Rows.Count > 0)
            {
                stmp.Append("cWeb.OpenFile('../celltemplate/dcwx_dzbq3.cll','');");
                // m counts full sheets of three and q the leftover rows; 7 rows give m=2, q=1, so
                // two sheets are inserted and copied from sheet 0, for three sheets in all.
                m = ds.Tables[0].Rows.Count / 3;
                q = ds.Tables[0].Rows.Count % 3;

                if (q > 0)
                {
                    if (m > 0)
                        stmp.Append("cWeb.InsertSheet(1," + m + ");");

                    for (h = 1; h < ds.Tables[0].Rows.Count / 3 + 1; h++)
                        stmp.Append("cWeb.CopySheet(" + h + ",0);");
                }
                else
                {
                    // With no remainder the template sheet already holds the first three rows, so
                    // one fewer sheet is added: 6 rows give m=2, reduced to 1, and sheets 0 and 1.
                    if (m > 0)
                    {
                        m = m - 1;
                        stmp.Append("cWeb.InsertSheet(1," + m + ");");
                    }

                    for (h = 1; h < ds.Tables[0].Rows.Count / 3; h++)
                        stmp.Append("cWeb.CopySheet(" + h + ",0);");
                }

                for (i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    k = i / 3;
                    stmp.Append("cWeb.SetCurSheet(" + k + ");");
                    z1 = 2;

                    // Slots on a sheet are 13 apart in the second coordinate: row 4 goes to sheet
                    // 1, slot 1, at 15, 17 and 23 for yzbm, dz and sjr.
                    z2 = 2 + (i % 3) * 13;
                    // JavaScriptStringEncode escapes quotes and backslashes, so a field value
                    // cannot close the single-quoted literal early.
                    stmp.Append("cWeb.SetCellString(" + z1 + "," + z2 + "," + k + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[i]["yzbm"].ToString()) + "'); ");
                    z2 = 4 + (i % 3) * 13;
                    stmp.Append("cWeb.SetCellString(" + z1 + "," + z2 + "," + k + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[i]["dz"].ToString()) + "'); ");
                    z2 = 10 + (i % 3) * 13;
                    stmp.Append("cWeb.SetCellString(" + z1 + "," + z2 + "," + k + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[i]["sjr"].ToString()) + "'); ");

                }

                stmp.Append("cWeb.PrintSetSheetOpt(3);");
                stmp.Append("cWeb.PrintPreview(0,0);");

            }  

            Session.Remove("zsnd");

        }

        /// <summary>
        /// Drops line breaks and single quotes and turns double quotes into spaces: a'b"c becomes
        /// ab c.
        /// </summary>
        public string StringToAlert(string value)
        {
            string strvalue;
            strvalue = value.Replace("\n", "");
            strvalue = strvalue.Replace("\r", "");
            strvalue = strvalue.Replace('"', ' ');
            strvalue = strvalue.Replace("'", "");
            return strvalue;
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
