/*
 * Builds a client-side script that fills the cell template kmtjsjqd_bs.cll through the cWeb object
 * and opens a print preview. The data is the DataSet SubjectReportPage left in Session, removed at
 * the end so a reload emits only the login call. Rows go 52 per sheet, starting at sheet row 4,
 * with kmdm, kmmc, mtyxsmc and sjfs in columns 2 to 5.
 */
namespace Web.Admissions3
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Admissions5.Component;
    using Admissions5.SystemFramework;

    /// <summary>
    /// 按科目统计表打印
    /// </summary>
    public class kmtjsjqd_bs_print : System.Web.UI.Page
    {
        /// <summary>
        /// JavaScript statements appended in order by Page_Load.
        /// </summary>
        protected StringBuilder ScriptBuffer = new StringBuilder();
        protected System.Data.DataSet ds;


        #region 页面初始化
        private void Page_Load(object sender, System.EventArgs e)
        {

            this.ScriptBuffer.Append("  cWeb.Login( '东软通用报表系统','','YOUR_SERIAL','YOUR-LICENSE-KEY');");
            ds = (System.Data.DataSet)this.Session["kmtjsjqd_ds"];
            // Without Session data the script stops after the login call.
            if (ds == null)
                return;
            this.ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/kmtjsjqd_bs.cll','');");
            int i, sn_sheet, ygs;

            if (this.ds.Tables[0].Rows.Count > 1)
            {
                // Sheets added beyond the first: 120 rows give 120/52 = 2.
                ygs = ds.Tables[0].Rows.Count / 52;//页数

                this.ScriptBuffer.Append("cWeb.InsertSheet(1," + ygs + ");");

            }
            //产生所需的工作表

            for (sn_sheet = 1; sn_sheet < this.ds.Tables[0].Rows.Count / 52 + 1; sn_sheet++)
                this.ScriptBuffer.Append("cWeb.CopySheet(" + sn_sheet + ",0);");

            int ilen = 0;

            for (i = 0; i < this.ds.Tables[0].Rows.Count; i++)
            {

                sn_sheet = i / 52;

                this.ScriptBuffer.Append("cWeb.SetCurSheet(" + sn_sheet + ");");//指定当前工作表
                this.ScriptBuffer.Append("cWeb.SetCellString(2,2," + sn_sheet + ",' 按科目统计表'); "); //表头
                // Row i lands on sheet i/52 at row 4 + i%52; i = 53 goes to sheet 1, row 5.
                if (i % 52 == 0)
                {
                    ilen = 4;
                }
                this.ScriptBuffer.Append("cWeb.SetCellString(2," + ilen + "," + sn_sheet + ",'" + ToScriptString(this.ds.Tables[0].Rows[i]["kmdm"].ToString()) + "'); ");
                this.ScriptBuffer.Append("cWeb.SetCellString(3," + ilen + "," + sn_sheet + ",'" + ToScriptString(this.ds.Tables[0].Rows[i]["kmmc"].ToString()) + "'); ");
                this.ScriptBuffer.Append("cWeb.SetCellString(4," + ilen + "," + sn_sheet + ",'" + ToScriptString(this.ds.Tables[0].Rows[i]["mtyxsmc"].ToString()) + "'); ");
                this.ScriptBuffer.Append("cWeb.SetCellString(5," + ilen + "," + sn_sheet + ",'" + ToScriptString(this.ds.Tables[0].Rows[i]["sjfs"].ToString().Trim()) + "'); ");
                ilen = ilen + 1;

            }
            this.ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
            this.ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
            // Removed so a repeated request finds no data.
            this.Session.Remove("kmtjsjqd_ds");
        }
        #endregion

        //过滤字符串，将字符串中的\n\r'"所有的符号全部转换

        public string StringToAlert(string value)
        {
            //过滤 "\n"
            string noR = value.Replace("\n", "");
            //过滤 "\r"
            string noR_N = noR.Replace("\r", "");
            string noR_N_dm = noR_N.Replace('"', ' ');  //双引号
            return noR_N_dm.Replace("'", "");   //单引号
        }

        /// <summary>
        /// Prepares a value for a single-quoted script string. Backslashes are doubled first so the
        /// \x3C and \x3E escapes added last stay single. StringToAlert then drops line breaks and
        /// single quotes and turns double quotes into spaces. For example, a'b&lt;c becomes
        /// ab\x3Cc.
        /// </summary>
        private string ToScriptString(string value)
        {
            return StringToAlert(value.Replace("\\", "\\\\")).Replace("<", "\\x3C").Replace(">", "\\x3E");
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
