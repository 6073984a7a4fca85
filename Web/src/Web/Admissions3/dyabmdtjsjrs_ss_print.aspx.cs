/*
 * Builds a cWeb print script from p_abmdtjsjrs_ss_proc, passing it nd and bmddm read from Session,
 * and writes each record's bmddm with bmdmc, kskmdm, kskmmc and ksrs. Records are laid out 62 per
 * sheet, in two bands of 31 columns. Each batch of 15500 records (250 sheets) opens the template
 * afresh, creates and fills its sheets and requests a preview. A remainder is handled the same way
 * but gets only as many sheets as it needs. Every load that gets past the nd check ends by
 * removing the nd and kmdm Session keys.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Admissions5.Component;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

namespace Web.Admissions3
{
    public partial class dyabmdtjsjrs_ss_print : System.Web.UI.Page
    {
        protected System.Data.DataSet dsXsInfo;
        protected StringBuilder Script = new StringBuilder();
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
        private void Page_Load(object sender, EventArgs e)
        {
            int sheet;
            int pages;
            int i, j, k; int row = 2; int col = 0; int col2 = 5;
            int ixRow = 0;
            string strguid;
            string strXm;
            string strnd;
            string strbmdh;

            // Throws if bmddm is missing from Session, so the caller must set it before
            // redirecting here; without nd (a reload after the removal below) nothing is printed.
            if (Session["nd"] == null) return;
            strnd = Session["nd"].ToString();
            strbmdh = Session["bmddm"].ToString();
            Comm comm = new Comm();
            SqlParameter[] parameters = { 
                                        new SqlParameter("@nd", SqlDbType.VarChar),
                                        new SqlParameter("@bmddm", SqlDbType.VarChar)
                                        ,};
            parameters[0].Value = strnd;
            parameters[1].Value = strbmdh;

            DataSet ds = comm.ExecuteStored("p_abmdtjsjrs_ss_proc", parameters);
            Script.Append("  cWeb.Login( '东软通用报表系统','','YOUR_LICENSE_ID','YOUR_LICENSE_KEY');");
            DataTable dtb = ds.Tables[0];
            DataTable dtbdwxx = new Comm().GetList("select dwmc,cjtzdbzxx,zsnd from zs_dwxx").Tables[0];
            // With no rows, only Login is appended: no template is opened and no preview is
            // requested. The Session keys are still removed below.
            if (dtb.Rows.Count > 0)
            {
                // 15500 = 250 sheets × 62 records, so batch boundaries always fall on sheet
                // boundaries. With 16000 rows, sheet = 1 and k = 500. That gives one full batch of
                // 250 sheets, then a second document for the remaining 500 records.
                sheet = dtb.Rows.Count / 15500;
                k = dtb.Rows.Count % 15500;
                if (sheet > 0)
                {
                    for (i = 0; i < sheet * 15500; i++)
                    {
                        if (i % 15500 == 0)
                        {
                            //生成cll模板 

                            Script.Append("cWeb.OpenFile('../celltemplate/abmdtjsjrs_ss.cll','');");
                            // The 249 inserted sheets plus template sheet 0 make up the 250 sheets
                            // one batch fills. ixRow restarts at 0 for the new document.
                            pages = 249;
                            Script.Append("cWeb.InsertSheet(1," + pages + ");");
                            for (j = 1; j < 250; j++)
                                Script.Append("cWeb.CopySheet(" + j + ",0);");
                            ixRow = 0;
                        }

                        // At the start of each sheet, the next record goes into the upper band at
                        // row 2, column 5.
                        if (i % 62 == 0)
                        {
                            col2 = 5;
                            row = 2;
                        }
                        // Each record takes one column of a band: its label at l = row, kskmdm at
                        // row+1, kskmmc at row+2 and ksrs at row+4, leaving row+3 unwritten. Each
                        // cell is first set to '' and then to its value.
                        int r = col2;
                        int l = row;
                        Script.Append("cWeb.SetCellString(" + l + "," + r + "," + ixRow + ",''); ");

                        l = row + 1;
                        Script.Append("cWeb.SetCellString(" + l + "," + r + "," + ixRow + ",''); ");

                        l = row + 2;
                        Script.Append("cWeb.SetCellString(" + l + "," + r + "," + ixRow + ",''); ");

                        l = row + 4;
                        Script.Append("cWeb.SetCellString(" + l + "," + r + "," + ixRow + ",''); ");

                        l = row;
                        Script.Append("cWeb.SetCellString(" + l + "," + r + "," + ixRow + ",'" + StringToAlert(dtb.Rows[i]["bmddm"].ToString()) + " " + StringToAlert(dtb.Rows[i]["bmdmc"].ToString()) + "'); ");

                        l = row + 1;
                        Script.Append("cWeb.SetCellString(" + l + "," + r + "," + ixRow + ",'" + StringToAlert(dtb.Rows[i]["kskmdm"].ToString()) + "'); ");

                        l = row + 2;
                        Script.Append("cWeb.SetCellString(" + l + "," + r + "," + ixRow + ",'" + StringToAlert(dtb.Rows[i]["kskmmc"].ToString()) + "'); ");

                        l = row + 4;
                        Script.Append("cWeb.SetCellString(" + l + "," + r + "," + ixRow + ",'" + StringToAlert(dtb.Rows[i]["ksrs"].ToString()) + "'); ");
                        col2 = col2 + 1;
                        // After 31 records, the column returns to 5 and the lower band at row 8 is
                        // used; after 62, the sheet index advances. For example, record 40 of a
                        // batch lands on sheet 0, band row 8, column 5 + 9 = 14.
                        if ((i + 1) % 31 == 0)
                        {
                            col2 = 5;
                            row = 8;
                        }
                        if ((i + 1) % 62 == 0)
                            ixRow++;

                        // Each full batch appends its own print option and preview before the next
                        // OpenFile starts a new document.
                        if ((i + 1) % 15500 == 0)
                        {
                            Script.Append("cWeb.PrintSetSheetOpt(3);");

                            Script.Append("cWeb.PrintPreview(0,0);");// 打印预览，弹出预览对话框
                        }
                    }
                }
                if (k > 0)              
                {
                    //生成cll模板 
                    Script.Append("cWeb.OpenFile('../celltemplate/abmdtjsjrs_ss.cll','');");

                    // Counts the extra sheets beyond template sheet 0 for k remainder records. k =
                    // 100 gives 1, for two sheets of 62 + 38 records. k = 124 gives 124/62 − 1 =
                    // 1. k = 62 gives 0, so no copy is made.
                    if (k % 62 == 0)
                        pages = k / 62 - 1;
                    else
                        pages = k / 62;
                    Script.Append("cWeb.InsertSheet(1," + pages + ");");
                    for (j = 1; j < pages + 1; j++)
                        Script.Append("cWeb.CopySheet(" + j + ",0);");
                    ixRow = 0;
                    // i starts at sheet × 15500, a multiple of 62. So the i % 62 and (i + 1) % 31
                    // tests line up with the new document's first sheet exactly as in a full
                    // batch.
                    for (i = sheet * 15500; i < dtb.Rows.Count; i++)
                    {
                        if (i % 62 == 0)
                        {
                            col2 = 5;
                            row = 2;
                        }
                        int r = col2;
                        int l = row;
                        Script.Append("cWeb.SetCellString(" + l + "," + r + "," + ixRow + ",''); ");

                        l = row + 1;
                        Script.Append("cWeb.SetCellString(" + l + "," + r + "," + ixRow + ",''); ");

                        l = row + 2;
                        Script.Append("cWeb.SetCellString(" + l + "," + r + "," + ixRow + ",''); ");

                        l = row + 4;
                        Script.Append("cWeb.SetCellString(" + l + "," + r + "," + ixRow + ",''); ");

                        l = row;
                        Script.Append("cWeb.SetCellString(" + l + "," + r + "," + ixRow + ",'" + StringToAlert(dtb.Rows[i]["bmddm"].ToString()) + " " + StringToAlert(dtb.Rows[i]["bmdmc"].ToString()) + "'); ");

                        l = row + 1;
                        Script.Append("cWeb.SetCellString(" + l + "," + r + "," + ixRow + ",'" + StringToAlert(dtb.Rows[i]["kskmdm"].ToString()) + "'); ");

                        l = row + 2;
                        Script.Append("cWeb.SetCellString(" + l + "," + r + "," + ixRow + ",'" + StringToAlert(dtb.Rows[i]["kskmmc"].ToString()) + "'); ");

                        l = row + 4;
                        Script.Append("cWeb.SetCellString(" + l + "," + r + "," + ixRow + ",'" + StringToAlert(dtb.Rows[i]["ksrs"].ToString()) + "'); ");
                        col2 = col2 + 1;
                        if ((i + 1) % 31 == 0)
                        {
                            col2 = 5;
                            row = 8;
                        }
                        if ((i + 1) % 62 == 0)
                            ixRow++;
                    }

                }
                // 设定打印相关参数
                Script.Append("cWeb.PrintSetSheetOpt(3);");

                Script.Append("cWeb.PrintPreview(0,0);");// 打印预览，弹出预览对话框
            }
            // Removes nd, so a reload without setting it again prints nothing. The bmddm key is
            // left in Session.
            Session.Remove("kmdm");
            Session.Remove("nd");
        }

       

        //数据转换成JS下显示格式 (去除回车、双引号)
        public string StringToAlert(string value)
        {
            // Escapes a value for a single-quoted JavaScript literal. Backslashes are doubled
            // first, line breaks and single quotes are dropped, double quotes become spaces, and
            // angle brackets become \x3C and \x3E. For example, a<b'c becomes a\x3Cbc.
            string str = value.Replace("\\", "\\\\");
            str = str.Replace("\n", "");
            str = str.Replace("\r", "");
            str = str.Replace('"', ' ');
            str = str.Replace("'", "");
            str = str.Replace("<", "\\x3C");
            str = str.Replace(">", "\\x3E");
            return str;
        }


    }
}
