/*
 * Builds a JavaScript string in the Script field on each load, and that string drives a cWeb
 * report control to print a contact sheet of registration points. Page_Load first reads the year
 * from zs_dwxx and fetches rows from p_ss_bmdlxfs_proc, calling the procedure with an empty @nd.
 * It then appends calls in a fixed order: Login, OpenFile of the template, sheet insertion and
 * copying for one sheet per 21 records, cell writes for each record, and the print calls. Every
 * database value passes through StringToAlert before it is placed inside a single-quoted
 * JavaScript literal.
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
using Admissions5.Component;
using System.Data.SqlClient;
using System.Text;

using Admissions5.SystemFramework;


namespace Web.Admissions3
{
    public partial class bmdlxfs_print : System.Web.UI.Page
    {
        protected DataSet ContactData = null;
        protected StringBuilder Script = new StringBuilder();

        private void Page_Load(object sender, EventArgs e)
        {
            int i;
            int col = 2;
            int row = 5;
            int col2 = 0;
            Script.Append("  cWeb.Login( '东软通用报表系统','','YOUR_LICENSE_ID','YOUR_LICENSE_KEY');");// 登陆
            int sheet, k, j, l;

            string strYear = Tools.IsDBNull(new Comm().ExecuteScalar("select zsnd from zs_dwxx"),"").ToString();

            //调用存储过程,获取数据集
            SqlParameter[] parameters = { new SqlParameter("@nd", SqlDbType.VarChar) };
            parameters[0].Value = "";
            ContactData = new Comm().ExecuteStored("p_ss_bmdlxfs_proc", parameters);

            Script.Append("cWeb.OpenFile('../celltemplate/bmdlxfs_ss.cll','');");//打开模版文件

            // Counts the sheets needed at 21 records each. With 50 rows, sheet = 2 and l = 8, so
            // two sheets are inserted and sheets 1 and 2 get copies of sheet 0. That gives three
            // sheets, holding records 0–20, 21–41 and 42–49.
            sheet = ContactData.Tables[0].Rows.Count / 21;
            l = ContactData.Tables[0].Rows.Count % 21;
            if (l > 0)
            {
                if (sheet > 0)
                    Script.Append("cWeb.InsertSheet(1," + sheet + ");");
                for (i = 1; i < ContactData.Tables[0].Rows.Count / 21 + 1; i++)
                    Script.Append("cWeb.CopySheet(" + i + ",0);");
            }
            else
            {
                // On an exact multiple of 21, the template sheet already holds the first block, so
                // one fewer sheet is inserted. With 42 rows, sheet becomes 1 and only sheet 1 is
                // copied, giving two sheets. With fewer than 21 rows, no sheet is inserted or
                // copied.
                if (sheet > 0)
                {
                    sheet--;
                    Script.Append("cWeb.InsertSheet(1," + sheet + ");");
                }
                for (i = 1; i < ContactData.Tables[0].Rows.Count / 21; i++)
                    Script.Append("cWeb.CopySheet(" + i + ",0);");
            }
            // With no rows, Script holds only Login and OpenFile, and no cell, print option or
            // preview call is added.
            if (ContactData.Tables[0].Rows.Count > 0)
            {
                for (i = 0; i < ContactData.Tables[0].Rows.Count; i++)
                {
                    // j is the zero-based sheet for record i. For example, record 45 goes to sheet
                    // 2, on its fourth line (row 8).
                    j = i / 21;
                    Script.Append("cWeb.SetCurSheet(" + j + ");");
                    // 逐条插入数据
                    if ((i % 21) == 0)
                    {
                        // On the first record of each sheet, the year and the fixed title go into
                        // cell (2,2). Row restarts at 5 so that every sheet's records begin on the
                        // same template line.
                        Script.Append("cWeb.SetCellString(2,2," + j + ",'" + StringToAlert(strYear) + "'+'年报考示例学院硕士研究生名报名点联系方试'); ");
                        col = 2;
                        row = 5;
                        col2 = 0;
                    }
                    // Each record fills one line, with its 13 fields at col 2 through col + 12 =
                    // 14 in the order id, bmddm, bmdmc, jsr, dh, cz, sj, qq, lxr, bkrs, zkrs,
                    // bzkrs, stfs. Only bmddm and bmdmc are trimmed.
                    Script.Append("cWeb.SetCellString(" + col + "," + row + "," + j + ",'" + StringToAlert(ContactData.Tables[0].Rows[i]["id"].ToString()) + "'); ");
                    col2 = col + 1;
                    Script.Append("cWeb.SetCellString(" + col2 + "," + row + "," + j + ",'" + StringToAlert(ContactData.Tables[0].Rows[i]["bmddm"].ToString().Trim()) + "'); ");
                    col2 = col + 2;
                    Script.Append("cWeb.SetCellString(" + col2 + "," + row + "," + j + ",'" + StringToAlert(ContactData.Tables[0].Rows[i]["bmdmc"].ToString().Trim()) + "'); ");
                    col2 = col + 3;
                    Script.Append("cWeb.SetCellString(" + col2 + "," + row + "," + j + ",'" + StringToAlert(ContactData.Tables[0].Rows[i]["jsr"].ToString()) + "'); "); 
                    col2 = col + 4;
                    Script.Append("cWeb.SetCellString(" + col2 + "," + row + "," + j + ",'" + StringToAlert(ContactData.Tables[0].Rows[i]["dh"].ToString()) + "'); "); 
                    col2 = col + 5;
                    Script.Append("cWeb.SetCellString(" + col2 + "," + row + "," + j + ",'" + StringToAlert(ContactData.Tables[0].Rows[i]["cz"].ToString()) + "'); ");
                    col2 = col + 6;
                    Script.Append("cWeb.SetCellString(" + col2 + "," + row + "," + j + ",'" + StringToAlert(ContactData.Tables[0].Rows[i]["sj"].ToString()) + "'); ");
                    col2 = col + 7;
                    Script.Append("cWeb.SetCellString(" + col2 + "," + row + "," + j + ",'" + StringToAlert(ContactData.Tables[0].Rows[i]["qq"].ToString()) + "'); ");
                    col2 = col + 8;
                    Script.Append("cWeb.SetCellString(" + col2 + "," + row + "," + j + ",'" + StringToAlert(ContactData.Tables[0].Rows[i]["lxr"].ToString()) + "'); ");
                    col2 = col + 9;
                    Script.Append("cWeb.SetCellString(" + col2 + "," + row + "," + j + ",'" + StringToAlert(ContactData.Tables[0].Rows[i]["bkrs"].ToString()) + "'); ");
                    col2 = col + 10;
                    Script.Append("cWeb.SetCellString(" + col2 + "," + row + "," + j + ",'" + StringToAlert(ContactData.Tables[0].Rows[i]["zkrs"].ToString()) + "'); ");
                    col2 = col + 11;
                    Script.Append("cWeb.SetCellString(" + col2 + "," + row + "," + j + ",'" + StringToAlert(ContactData.Tables[0].Rows[i]["bzkrs"].ToString()) + "'); ");
                    col2 = col + 12;
                    Script.Append("cWeb.SetCellString(" + col2 + "," + row + "," + j + ",'" + StringToAlert(ContactData.Tables[0].Rows[i]["stfs"].ToString()) + "'); ");

                    row++;

                }

                // 设定打印相关参数
                Script.Append("cWeb.PrintSetSheetOpt(3);");
                Script.Append("cWeb.PrintPreview(0,0);");// 打印预览，弹出预览对话框   
            }
        }

        //数据转换成JS下显示格式 (去除回车、双引号)
        public string StringToAlert(string value)
        {
            // Backslashes are doubled first so that the backslashes added by the \x3C and \x3E
            // replacements below are not doubled again.
            string str = value.Replace("\\", "\\\\");
            str = str.Replace("\n", "");
            str = str.Replace("\r", "");
            // Values end up inside single-quoted JavaScript strings, so line breaks and single
            // quotes are dropped and double quotes become spaces. For example, a'b"c becomes ab c.
            str = str.Replace('"', ' ');
            str = str.Replace("'", "");
            // Angle brackets become hex escapes, so the emitted text never holds a literal < or >.
            // A null value throws, since Replace is called on it directly.
            str = str.Replace("<", "\\x3C");
            str = str.Replace(">", "\\x3E");
            return str;
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Subscribes the private Page_Load to Load through InitializeComponent before base.OnInit
        /// runs. Page_Load only runs through this subscription.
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
