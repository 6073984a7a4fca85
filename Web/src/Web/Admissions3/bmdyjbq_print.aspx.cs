/*
 * Builds a cWeb print script for labels, placing three records from p_ss_bmdlxfs_proc on each
 * sheet of the dyyjbq_ss.cll template, each in its own four-column block. Sheets are inserted and
 * copied before any cell is written. The print option and preview calls are appended even when the
 * procedure returns no rows.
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
    public partial class bmdyjbq_print : System.Web.UI.Page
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
            int ix;
            int rowsnum;
            int page;
            int row = 3;
            int col = 2;
            Script.Append("  cWeb.Login( '东软通用报表系统','','YOUR_LICENSE_ID','YOUR_LICENSE_KEY');");// 登陆

            int sheet, k, j;

            //调用存储过程,获取数据集
            SqlParameter[] parameters = { new SqlParameter("@nd", SqlDbType.VarChar)};
            parameters[0].Value = "";
            DataTable dt = new Comm().ExecuteStored("p_ss_bmdlxfs_proc", parameters).Tables[0];
         

            Script.Append("cWeb.OpenFile('../celltemplate/dyyjbq_ss.cll','');");
            //生成cll模板 
            sheet = dt.Rows.Count / 3;
            k = dt.Rows.Count % 3;
            if (k > 0)
            {
                if (sheet > 0)
                    Script.Append("cWeb.InsertSheet(1," + sheet + ");");
                for (ix = 1; ix < dt.Rows.Count / 3 + 1; ix++)
                    Script.Append("cWeb.CopySheet(" + ix + ",0);");
            }
            else
            {
                if (sheet > 0)
                {
                    sheet--;
                    Script.Append("cWeb.InsertSheet(1," + sheet + ");");
                }
                for (ix = 1; ix < dt.Rows.Count / 3; ix++)
                    Script.Append("cWeb.CopySheet(" + ix + ",0);");
            }

            for (rowsnum = 0; rowsnum < dt.Rows.Count; rowsnum++)
            {
                page = rowsnum / 3;
                Script.Append("cWeb.SetCurSheet(" + page + ");");

                if ((rowsnum % 3) == 0)
                {
                    row = 3;
                }
                j = rowsnum + 1;
                row = 2;
                // Label slot rowsnum % 3 shifts its block by 4: slot 0 uses col 2–5, slot 1 uses
                // col 6–9 and slot 2 uses col 10–13. Within a block, yb goes to (2, base), dz to
                // (3, base+1), lxbm to (2, base+2) and jsr to (4, base+3).
                col = 2 + 4 * (rowsnum % 3);
                Script.Append("cWeb.SetCellString(" + row + "," + col + "," + page + ",'" + StringToAlert(dt.Rows[rowsnum]["yb"].ToString()) + "'); ");
                row = 3;
                col = 3 + 4 * (rowsnum % 3);
                Script.Append("cWeb.SetCellString(" + row + "," + col + "," + page + ",'" + StringToAlert(dt.Rows[rowsnum]["dz"].ToString()) + "'); ");
                row = 2;
                col = 4 + 4 * (rowsnum % 3);
                Script.Append("cWeb.SetCellString(" + row + "," + col + "," + page + ",'" + StringToAlert(dt.Rows[rowsnum]["lxbm"].ToString()) + "'); ");
                row = 4;
                col = 5 + 4 * (rowsnum % 3);
                Script.Append("cWeb.SetCellString(" + row + "," + col + "," + page + ",'" + StringToAlert(dt.Rows[rowsnum]["jsr"].ToString()) + "'); ");


            }
            // Reached even with zero rows; the preview is then requested for a template with no
            // cells set.
            Script.Append("cWeb.PrintSetSheetOpt(3);");

            Script.Append("cWeb.PrintPreview(0,0);");// 打印预览，弹出预览对话框

        }

        //数据转换成JS下显示格式 (去除回车、双引号)
        public string StringToAlert(string value)
        {
            // Backslashes are doubled before the other replacements so the \x3C and \x3E escapes
            // keep a single backslash. Quotes and line breaks are removed or blanked because
            // values are spliced into single-quoted JavaScript strings.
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
