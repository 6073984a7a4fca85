/*
 * Builds a cWeb report script for a table of candidate rows, twenty per sheet. Page_Load reads
 * three session keys, fetches rows through GetList with the dyfshzb_bs value and sizes the sheets
 * to the row count. It writes a title on each sheet and nine fields per candidate, ending with
 * print options and a preview. The title's year comes from a scalar query on zs_dwxx, and the
 * dyfshzb_yx value only decides whether the dyfshzb_yxmc name appears in it. The session keys are
 * cleared after use.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace Web.Retest
{
    /// <summary>
    /// dyfshzb_bs_print 的摘要说明。
    /// </summary>
    public class dyfshzb_bs_print : System.Web.UI.Page
    {
        protected System.Text.StringBuilder stmp = new System.Text.StringBuilder();
        /// <summary>
        /// Filled by GetList; only its first table is used.
        /// </summary>
        protected System.Data.DataSet ds;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The check comes before the login append, so a missing key yields an empty script.
            if (Session["dyfshzb_bs"] == null || Session["dyfshzb_yx"] == null || Session["dyfshzb_yxmc"] == null) return;
            string mc = "";
            string tj = "";
            string yxmc = "";

            int m;
            int z1 = 2;
            int z2 = 5;
            int k = 0;

            stmp.Append("  cWeb.Login( '东软通用报表系统','','YOUR_LICENSE_USER','YOUR_LICENSE_KEY');");

            // All three session keys are set by the calling page; without them nothing is printed.
            mc = Session["dyfshzb_bs"].ToString();
            tj = Session["dyfshzb_yx"].ToString();
            yxmc = Session["dyfshzb_yxmc"].ToString();

       

            ds = new Admissions5.Component.Comm().GetList(mc);
            stmp.Append("cWeb.OpenFile('../celltemplate/fshzb_bs.cll','');");

            // With 45 rows, i=2 and q=5: two sheets are inserted and copied, three in total; with
            // 40 rows i drops to 1, for two sheets. With no rows neither branch emits a sheet
            // call, yet the template has already been opened.
            int i = ds.Tables[0].Rows.Count / 20;
            int q = ds.Tables[0].Rows.Count % 20;
            if (q > 0)
            {
                if (i > 0)
                    stmp.Append("cWeb.InsertSheet(1," + i + ");");

                for (int l = 1; l < ds.Tables[0].Rows.Count / 20 + 1; l++)
                    stmp.Append("cWeb.CopySheet(" + l + ",0);");
            }
            else
            {
                if (i > 0)
                {
                    i = i - 1;
                    stmp.Append("cWeb.InsertSheet(1," + i + ");");
                }

                for (int l = 1; l < ds.Tables[0].Rows.Count / 20; l++)
                    stmp.Append("cWeb.CopySheet(" + l + ",0);");
            }

            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int h = 0; h < ds.Tables[0].Rows.Count; h++)
                {
                    m = h / 20;
                    stmp.Append("cWeb.SetCurSheet(" + m + ");");

                    // The first row of each sheet writes the title at 2,2 and resets the cursor to
                    // second coordinate 5, so rows fill 5 to 24 on every sheet.
                    if (h % 20 == 0)
                    {
                        // An empty dyfshzb_yx value gives the title without a department name;
                        // otherwise yxmc is inserted after the year.
                        if (tj == "")
                        {
                            // The year is queried again for each sheet, one scalar query per
                            // twenty rows.
                            stmp.Append("cWeb.SetCellString(2,2," + m + ",'" + HttpUtility.JavaScriptStringEncode(Convert.ToString(new Admissions5.Component.Comm().ExecuteScalar("select zsnd from zs_dwxx"))) + "'+'年各院系复试成绩汇总表'); ");
                        }
                        else
                        {
                            stmp.Append("cWeb.SetCellString(2,2," + m + ",'" + HttpUtility.JavaScriptStringEncode(Convert.ToString(new Admissions5.Component.Comm().ExecuteScalar("select zsnd from zs_dwxx"))) + "'+'年"+HttpUtility.JavaScriptStringEncode(yxmc)+"'+'复试成绩汇总表'); ");
                        }
                        z1 = 2;
                        z2 = 5;
                        k = 0;
                    }

                    // Fields go into first coordinates 2 through 10, all on second coordinate z2;
                    // k is reused here as a column counter, not a sheet index. Row 23 lands on
                    // sheet 1 at second coordinate 8.
                    stmp.Append("cWeb.SetCellString(" + z1 + "," + z2 + "," + m + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[h]["ksbh"].ToString()) + "'); ");

                    k = z1 +1;
                    // xm and ksfs are trimmed; the other fields go in as they are.
                    stmp.Append("cWeb.SetCellString(" + k + "," + z2 + "," + m + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[h]["xm"].ToString().Trim()) + "'); ");

                    k = z1 + 2;
                    stmp.Append("cWeb.SetCellString(" + k + "," + z2 + "," + m + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[h]["ksfs"].ToString().Trim()) + "'); ");

                    k = z1 + 3;
                    stmp.Append("cWeb.SetCellString(" + k + "," + z2 + "," + m + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[h]["bklb"].ToString()) + "'); ");

                    k = z1 + 4;
                    stmp.Append("cWeb.SetCellString(" + k + "," + z2 + "," + m + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[h]["yxmc"].ToString()) + "'); ");

                    k = z1 + 5;
                    stmp.Append("cWeb.SetCellString(" + k + "," + z2 + "," + m + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[h]["zymc"].ToString()) + "'); ");

                    k = z1 + 6;
                    stmp.Append("cWeb.SetCellString(" + k + "," + z2 + "," + m + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[h]["bkbdxm"].ToString()) + "'); ");

                    k = z1 + 7;
                    stmp.Append("cWeb.SetCellString(" + k + "," + z2 + "," + m + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[h]["cscj"].ToString()) + "'); ");

                    k = z1 + 8;
                    stmp.Append("cWeb.SetCellString(" + k + "," + z2 + "," + m + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[h]["fscj"].ToString()) + "'); ");
                    z2 = z2+1;
                }
                stmp.Append("cWeb.PrintSetSheetOpt(3);");
                stmp.Append("cWeb.PrintPreview(0,0);");
            }

            // Cleared only after the script is built, so an exception earlier leaves the keys in
            // session for the next request.
            Session.Remove("dyfshzb_bs");
            Session.Remove("dyfshzb_yx");
            Session.Remove("dyfshzb_yxmc");
         
        }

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
