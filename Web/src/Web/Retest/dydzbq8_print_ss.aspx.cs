/*
 * Builds a cWeb report script for the year in session key "zsnd", printing eight records per sheet
 * from the stored procedure p_xwdc_yjdy_proc called with that year and "4". Page_Load handles the
 * first and then the second result table with the same steps: open the template, add sheets for
 * the row count, write yzbm, dz and sjr for each row, then set print options and preview. Each
 * non-empty table therefore opens the template again and gets its own preview call, all appended
 * to stmp in one response.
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
	/// dydzbq8_print_ss 的摘要说明。
	/// </summary>
	public class dydzbq8_print_ss : System.Web.UI.Page
    {
        
        /// <summary>
        /// Holds the generated script; protected, so the page markup can read it.
        /// </summary>
        protected System.Text.StringBuilder stmp = new System.Text.StringBuilder();

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Without the year in session no script is produced at all, not even the login.
            if (Session["zsnd"] == null) return;
            System.Data.DataSet ds;
            int i;
            int z1 = 2;
            int z2 = 2;
            int k = 0; int m, h; int q = 0;
            string nd = Session["zsnd"].ToString();


            stmp.Append("  cWeb.Login( '东软通用报表系统','','YOUR_LICENSE_USER','YOUR_LICENSE_KEY');");


            SqlParameter[] parameters = {
					new SqlParameter("@nd", SqlDbType.VarChar),
                    new SqlParameter("@bb", SqlDbType.VarChar)
                    };

            parameters[0].Value = nd;
            parameters[1].Value = "4";


            ds = new Admissions5.Component.Comm().ExecuteStored("p_xwdc_yjdy_proc", parameters);

            if (ds.Tables[0].Rows.Count > 0)
            {
                stmp.Append("cWeb.OpenFile('../celltemplate/dcwx_dzbq8.cll','');");
                // 17 rows give m=2, q=1: two sheets are inserted and copied from sheet 0, three
                // sheets in all, and row 16 lands on sheet 2, slot 0.
                m = ds.Tables[0].Rows.Count / 8;
                q = ds.Tables[0].Rows.Count % 8;

                if (q > 0)
                {
                    if (m > 0)
                        stmp.Append("cWeb.InsertSheet(1," + m + ");");

                    for (h = 1; h < ds.Tables[0].Rows.Count / 8 + 1; h++)
                        stmp.Append("cWeb.CopySheet(" + h + ",0);");
                }
                else
                {
                    // An exact multiple fills the template sheet first, so one fewer sheet is
                    // added: 16 rows give m=1, and sheets 0 and 1.
                    if (m > 0)
                    {
                        m = m - 1;
                        stmp.Append("cWeb.InsertSheet(1," + m + ");");
                    }

                    for (h = 1; h < ds.Tables[0].Rows.Count / 8; h++)
                        stmp.Append("cWeb.CopySheet(" + h + ",0);");
                }

                for (i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    k = i / 8;
                    stmp.Append("cWeb.SetCurSheet(" + k + ");");
                    z1 = 2;

                    // Slots are 5 apart in the second coordinate; yzbm and dz share first
                    // coordinate 2 at offsets 2 and 3, while sjr sits at first coordinate 5 with
                    // offset 5, so slot 3 uses 17, 18 and 20.
                    z2 = 2 + (i % 8) * 5;
                    stmp.Append("cWeb.SetCellString(" + z1 + "," + z2 + "," + k + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[i]["yzbm"].ToString()) + "'); ");
                   
                   z1 = 2;
                   z2 = 3 + (i % 8) * 5;
                   stmp.Append("cWeb.SetCellString(" + z1 + "," + z2 + "," + k + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[i]["dz"].ToString()) + "'); ");
                   
                   z1 = 5;
                   z2 = 5 + (i % 8) * 5;
                   stmp.Append("cWeb.SetCellString(" + z1 + "," + z2 + "," + k + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[i]["sjr"].ToString()) + "'); ");

                }

                stmp.Append("cWeb.PrintSetSheetOpt(3);");
                stmp.Append("cWeb.PrintPreview(0,0);");

            }

            // The second table is read whether or not the first had rows, and it uses the same
            // template and layout; its sheet indexes start again at 0.
            if (ds.Tables[1].Rows.Count > 0)
            {
                stmp.Append("cWeb.OpenFile('../celltemplate/dcwx_dzbq8.cll','');");
                m = ds.Tables[1].Rows.Count / 8;
                q = ds.Tables[1].Rows.Count % 8;

                if (q > 0)
                {
                    if (m > 0)
                        stmp.Append("cWeb.InsertSheet(1," + m + ");");

                    for (h = 1; h < ds.Tables[1].Rows.Count / 8 + 1; h++)
                        stmp.Append("cWeb.CopySheet(" + h + ",0);");
                }
                else
                {
                    if (m > 0)
                    {
                        m = m - 1;
                        stmp.Append("cWeb.InsertSheet(1," + m + ");");
                    }

                    for (h = 1; h < ds.Tables[1].Rows.Count / 8; h++)
                        stmp.Append("cWeb.CopySheet(" + h + ",0);");
                }

                for (i = 0; i < ds.Tables[1].Rows.Count; i++)
                {
                    k = i / 8;
                    stmp.Append("cWeb.SetCurSheet(" + k + ");");
                    z1 = 2;

                    z2 = 2 + (i % 8) * 5;
                    stmp.Append("cWeb.SetCellString(" + z1 + "," + z2 + "," + k + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[1].Rows[i]["yzbm"].ToString()) + "'); ");

                    z1 = 2;
                    z2 = 3 + (i % 8) * 5;
                    stmp.Append("cWeb.SetCellString(" + z1 + "," + z2 + "," + k + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[1].Rows[i]["dz"].ToString()) + "'); ");

                    z1 = 5;
                    z2 = 5 + (i % 8) * 5;
                    stmp.Append("cWeb.SetCellString(" + z1 + "," + z2 + "," + k + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[1].Rows[i]["sjr"].ToString()) + "'); ");

                }

                stmp.Append("cWeb.PrintSetSheetOpt(3);");
                stmp.Append("cWeb.PrintPreview(0,0);");

            }  

            // Removed after both tables are handled; reloading this page without the calling page
            // setting "zsnd" again prints nothing.
            Session.Remove("zsnd");

        }

        /// <summary>
        /// Drops CR, LF and single quotes and replaces double quotes with spaces: a'b"c becomes ab
        /// c.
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
        /// <summary>
        /// InitializeComponent is what subscribes Page_Load to the Load event.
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
