/*
 * Builds a client-side script, one command string at a time, that drives a report control named
 * cWeb to fill and preview a printable scholarship list. Page_Load reads the student rows and a
 * summary row from session and opens a template. It gives each block of 41 students its own sheet,
 * copied from sheet 0, writes a title and five fields per student, then opens the print preview.
 * StringToAlert cleans each value before it is placed inside a single-quoted script literal.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Web.Caching;
using Admissions5.SystemFramework; //自定义的类库集，有些接口或扩展方法是基于这个类库的
namespace Web.Admissions
{
    /// <summary>
    /// 用途：奖学金名单打印
    /// </summary>
    public class ScholarshipListPage : System.Web.UI.Page
    {
        /// <summary>
        /// Collects the script commands; this class only appends to it.
        /// </summary>
        protected System.Text.StringBuilder ScriptBuffer = new StringBuilder();
        protected System.Data.DataSet StudentData;
        protected System.Data.DataSet SummaryData;
        private void Page_Load(object sender, System.EventArgs e)
        {
            // i is the student index, sh the first of the five field positions, hm the record
            // position starting at 5, and hmy the field position being written.
            int i = 0;
            int sh = 2;
            int hm = 5;
            int hmy = 0;
            // The lists are removed at the end of the first load, so a reload or a reopen prints nothing.
            if (this.Session["ds"] == null || this.Session["yxsh"] == null)
                return;
            this.ScriptBuffer.Append("  cWeb.Login( '示例单位','','REPORT_LICENSE_ID','REPORT_LICENSE_KEY');");
            this.StudentData = ((DataSet)this.Session["ds"]);
            this.SummaryData = ((DataSet)this.Session["ds1"]);
            int i1, i2, i3;
            string yxsh = this.Session["yxsh"].ToString();
            string yxmc = this.Session["yxmc"].ToString();
            string nd = this.Session["nd"].ToString() + "年度";
            this.ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/jxjmd.cll','');");  //插入0号sheet页
            if (this.StudentData.Tables[0].Rows.Count > 1)
            {
                // One sheet holds 41 students, so 85 rows give 85/41 = 2 extra sheets after sheet
                // 0, filled by copies of sheet 0 below.
                i1 = (this.StudentData.Tables[0].Rows.Count/41);
                if (i1 > 0)
                    this.ScriptBuffer.Append("cWeb.InsertSheet(1," + i1 + ");");  //插入{end}个空白sheet页
            }

            //Copy 0页到所有sheet尾部
            for (i2 = 1; i2 < (this.StudentData.Tables[0].Rows.Count/41) + 1; i2++)
            {
                this.ScriptBuffer.Append("cWeb.CopySheet(" + i2 + ",0);");
            }


            if (this.StudentData.Tables[0].Rows.Count > 0)
            {
                {
                    // For 85 rows, i3 = i/41 puts rows 0–40 on sheet 0, 41–81 on sheet 1 and 82–84
                    // on sheet 2.
                    for (i = 0; i < this.StudentData.Tables[0].Rows.Count; i++)//Excel行数
                    {
                        this.ScriptBuffer.Append("cWeb.SetCellString(2,3,0,'" + this.SummaryData.Tables[0].Rows[0]["lqqk"].ToString() + "'); ");
                        this.ScriptBuffer.Append("cWeb.SetCellString(5,3,0,'学院（系）盖章 '); ");
                        this.ScriptBuffer.Append("cWeb.SetCellString(6,3,0,'领导签字：'); ");
                        i3 = i/41;
                        this.ScriptBuffer.Append("cWeb.SetCurSheet(" + i3 + ");");
                        // The first student of each sheet writes that sheet's title and resets the
                        // positions, so every sheet starts again at record position 5.
                        if (i%41 == 0)
                        {
                            // An empty yxsh gives the all-departments title; otherwise the title
                            // uses yxmc.
                            if (yxsh == "")
                            {
                                this.ScriptBuffer.Append("cWeb.SetCellString(2,2," + i3 + ",'" + nd + "'+'各院系奖学金名单'); ");
                            }
                            else
                            {
                                this.ScriptBuffer.Append("cWeb.SetCellString(2,2," + i3 + ",'" + nd + "'+'" + yxmc + "'+'奖学金名单'); ");
                            }
                            sh = 2;
                            hm = 5;
                            hmy = 0;
                        }
                        // The first argument steps from sh to sh+4 across the five fields of one
                        // student, while hm holds that student's record position.
                        this.ScriptBuffer.Append("cWeb.SetCellString(" + sh + "," + hm + "," + i3 + ",'" + StringToAlert(this.StudentData.Tables[0].Rows[i]["ksbh"].ToString()) + "'); ");

                        hmy = sh + 1;
                        this.ScriptBuffer.Append("cWeb.SetCellString(" + hmy + "," + hm + "," + i3 + ",'" + StringToAlert(this.StudentData.Tables[0].Rows[i]["xm"].ToString()) + "'); ");

                        hmy = sh + 2;
                        this.ScriptBuffer.Append("cWeb.SetCellString(" + hmy + "," + hm + "," + i3 + ",'" + StringToAlert(this.StudentData.Tables[0].Rows[i]["xsmc"].ToString()) + "'); ");

                        hmy = sh + 3;
                        this.ScriptBuffer.Append("cWeb.SetCellString(" + hmy + "," + hm + "," + i3 + ",'" + StringToAlert(this.StudentData.Tables[0].Rows[i]["zymc"].ToString()) + "'); ");

                        hmy = sh + 4;
                        this.ScriptBuffer.Append("cWeb.SetCellString(" + hmy + "," + hm + "," + i3 + ",'" + StringToAlert(this.StudentData.Tables[0].Rows[i]["jxjdj"].ToString()) + "'); ");


                        // Moves the next student to the next record position on the same sheet.
                        hm = hm + 1;
                    }
                    this.ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);"); //设置打印方式
                    this.ScriptBuffer.Append("cWeb.PrintPreview(0,0);");//设置打印预览，打印格式（1：标准打印；2：表格自定义-内容适应每页广度；3：表格自定义-内容适应每页高度），预览打开时是否进行打印设置（1：是；0：否）
                }
            }
            // Only yxsh and ds are removed; ds1, yxmc and nd stay in session.
            if (this.Session["yxsh"] != null)
            {
                this.Session.Remove("yxsh");
            }

            if (this.Session["ds"] != null)
            {
                this.Session.Remove("ds");
            }
        }
        //字符串过滤函数
        public string StringToAlert(string value)
        {
            // Line breaks are dropped, double quotes become spaces and single quotes are dropped,
            // so "O'Neil\r\n" becomes "ONeil".
            string value1 = value.Replace("\n", "");
            value1 = value1.Replace("\r", "");
            value1 = value1.Replace('"', ' ');
            value1 = value1.Replace("'", "");
            // The cleaned value is then escaped for a script string, because the callers place it
            // between single quotes.
            return System.Web.HttpUtility.JavaScriptStringEncode(value1);
        }

        #region Web 窗体设计器生成的代码

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs first so that Page_Load is attached to Load before the base
            // class raises any events.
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
