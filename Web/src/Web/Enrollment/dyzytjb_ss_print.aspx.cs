/*
 * Builds a client-side script, one call per statement, that fills a spreadsheet-style report
 * template through an object named cWeb and then shows a print preview. It runs the same stored
 * procedure as the listing page for the year in Session["nd"], which must be set first. It also
 * takes the unit name, year and responsible person from the first row of zs_dwxx. Each record
 * fills one column of 32 cells, 31 records go on a sheet, and extra copies of the template sheet
 * are added when there are more records. All text goes into the protected ScriptBuilder field.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using Admissions5;
using Admissions5.Component;
using Admissions5.Common;
using Admissions5.SystemFramework;
using System.Text;

namespace Web.Enrollment
{
    public class dyzytjb_ss_print : System.Web.UI.Page
    {

        /// <summary>
        /// Holds the procedure's result; only its first table is read, and the code expects the
        /// columns used in the loop.
        /// </summary>
        protected System.Data.DataSet ReportData;
        private void Page_Load(object sender, System.EventArgs e)
        {
            int i;
            // RowS is the first coordinate of a record's first cell, and a record's fields run
            // from RowS to RowS+31. ColS is the second coordinate: it starts at 7 and moves up by
            // one for each record on a sheet.
            int RowS = 2;// 取数据库中第一列数据的起始行
            int ColS = 7; // 取数据库中第一列的数字
            int ColT;
            int m;
            ColT = 0;// 显示所取的文本内容起始行

            // 增加sheet copy实现人数多时的打印预览
            int sheetNum;     // copy 的数量
            int PageNum;     //当前sheet

            // The login call is the first statement in the generated script, placed before the
            // template is opened.
            ScriptBuilder.Append("  cWeb.Login( '东软通用报表系统','','<LICENSE_USER>','<LICENSE_SERIAL>');");
            //数据源
            SqlParameter[] parameters3 = { new SqlParameter("@nd", SqlDbType.VarChar)};
            // ToString throws if the listing page has not stored the year, because Session["nd"]
            // is then null.
            parameters3[0].Value = Session["nd"].ToString();
            ReportData = new Comm().ExecuteStored("azytjqkb_ss_proc", parameters3);

            //单位
            DataTable dt = new Comm().GetList("select dwmc,zsnd,fzr from zs_dwxx").Tables[0];

            // Loads the template that becomes sheet 0; every later cell call points at a sheet
            // index.
            ScriptBuilder.Append("cWeb.OpenFile('../celltemplate/azytjqkb_ss.cll','');");
            if (ReportData.Tables[0].Rows.Count> 1) //不只一行的时候
            {
                // Works out how many extra sheets are needed beyond sheet 0. With 70 rows, 70/31 =
                // 2 and the remainder is 8, so 2 sheets are added, giving sheets 0 to 2. With 62
                // rows the remainder is 0, so the count drops to 1, giving sheets 0 and 1.
                sheetNum = ReportData.Tables[0].Rows.Count/31;
                m = ReportData.Tables[0].Rows.Count % 31;

                if (m == 0)
                {
                    sheetNum--;
                }

                if (sheetNum > 0)//分页
                {
                    // Extra sheets are inserted only when more than 31 rows exist; a single row or
                    // up to 31 rows stay on sheet 0.
                    ScriptBuilder.Append("cWeb.InsertSheet(1," + sheetNum + ");");

                }

                for (i = 1; i <= sheetNum; i++)
                {
                    // Pairs each new sheet index, 1 to sheetNum, with sheet 0, so every added
                    // sheet gets the same template layout.
                    ScriptBuilder.Append("cWeb.CopySheet(" + i + ",0);");
                }

            }
            for (i = 0; i < ReportData.Tables[0].Rows.Count; i++)
            {
                // Record i goes on sheet i/31. For example, record 45 goes on sheet 1 as its 15th
                // record.
                PageNum = i / 31;
                ScriptBuilder.Append("cWeb.SetCurSheet(" + PageNum + ");");
                if (i % 31 == 0)//每页顶头，显示题头信息，单位名称，学院...
                {
                    // Resets the coordinates at the start of each sheet, so every sheet starts
                    // again at column position 7 and writes its own heading cells.
                    ColT = 0;
                    RowS = 2;
                    ColS = 7;

                    // The title joins the unit name, the year from zs_dwxx (not the year in the
                    // session) and fixed heading text; dt must have at least one row.
                    ScriptBuilder.Append("cWeb.SetCellString(2,2," + PageNum + ",'" + StringToAlert(dt.Rows[0]["dwmc"].ToString()) + dt.Rows[0]["zsnd"].ToString() + "年招收攻读硕士学位研究生报考情况统计表(专业统计)'); ");
                    ScriptBuilder.Append("cWeb.SetCellString(3,3," + PageNum + ",'" + StringToAlert(dt.Rows[0]["dwmc"].ToString()) + "'); ");
                    ScriptBuilder.Append("cWeb.SetCellString(11,3," + PageNum + ",'" + StringToAlert(dt.Rows[0]["fzr"].ToString()) + "'); ");
                }
                #region 小循环
                // The major code and major name are escaped through StringToAlert because they are
                // quoted text.
                ScriptBuilder.Append("cWeb.SetCellString(" + RowS + "," + ColS + "," + PageNum + ",'" + StringToAlert(ReportData.Tables[0].Rows[i]["bkzydm"].ToString()) + "'); ");//专业代码
                // ColT is just the first coordinate of the current field, RowS plus an offset from
                // 1 to 31.
                ColT = RowS + 1;
                ScriptBuilder.Append("cWeb.SetCellString(" + ColT + "," + ColS + "," + PageNum + ",'" + StringToAlert(ReportData.Tables[0].Rows[i]["zymc"].ToString()) + "'); ");//专业名称
                ColT = RowS + 2;
                // These counts go in as quoted strings without passing through StringToAlert.
                ScriptBuilder.Append("cWeb.SetCellString(" + ColT + "," + ColS + "," + PageNum + ",'" + ReportData.Tables[0].Rows[i]["gjzsjhrs"].ToString() + "'); ");//国家招生计划
                ColT = RowS + 3;
                ScriptBuilder.Append("cWeb.SetCellString(" + ColT + "," + ColS + "," + PageNum + ",'" + ReportData.Tables[0].Rows[i]["bmrs"].ToString() + "'); ");//报名人数
                ColT = RowS + 4;
                ScriptBuilder.Append("cWeb.SetCellString(" + ColT + "," + ColS + "," + PageNum + ",'" + ReportData.Tables[0].Rows[i]["brs"].ToString() + "'); ");//报考人数
                ColT = RowS + 5;
                // From here on, values are written into the script unquoted as numbers, exactly as
                // the procedure returns them.
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["grs"].ToString() + "); ");//国考人数
                ColT = RowS + 6;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["nl25yxrs"].ToString() + "); ");//25岁以下报考人数
                ColT = RowS + 7;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["nl26to35rs"].ToString() + "); ");//26--35岁报考人数
                ColT = RowS + 8;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["nl35ysrs"].ToString() + "); ");//35岁以上报考人数
                ColT = RowS + 9;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["zgdyrs"].ToString() + "); ");//政治面貌_中共党员人数
                ColT = RowS + 10;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["gqtyrs"].ToString() + "); ");//政治面貌_共青团员人数
                ColT = RowS + 11;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["qtmmrs"].ToString() + "); ");//政治面貌_群体/民主党派人数
                ColT = RowS + 12;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["xjrs"].ToString() + "); ");//政治面貌_学生人数
                ColT = RowS + 13;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["kjryrs"].ToString() + "); ");//政治面貌_科技人员人数
                ColT = RowS + 14;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["gxjsrs"].ToString() + "); ");//职业_高校教师人数
                ColT = RowS + 15;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["zjjsrs"].ToString() + "); ");//职业_中、中级教师人数
                ColT = RowS + 16;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["qtzzrs"].ToString() + "); ");//职业_其他职业人数
                ColT = RowS + 17;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["yjbkrs"].ToString() + "); ");//职业_研究/保密人员人数
                ColT = RowS + 18;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["cryjbkrs"].ToString() + "); ");//职业_从事与研究、保密工作有关人数
                ColT = RowS + 19;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["qtryrs"].ToString() + "); ");//职业_其他人员人数
                ColT = RowS + 20;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["qgtkrs"].ToString() + "); ");//工作单位性质_全国统考人数
                ColT = RowS + 21;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["tjmsrs"].ToString() + "); ");//工作单位性质_统计免试人数
                ColT = RowS + 22;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["ddksrs"].ToString() + "); ");//工作单位性质_单独考试人数
                ColT = RowS + 23;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["gsglsslkrs"].ToString() + "); ");//工作单位性质_国、省部、留口外考生人数
                ColT = RowS + 24;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["flsslkrs"].ToString() + "); ");//工作单位性质_非留所在考区的考生人数
                ColT = RowS + 25;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["qjjhrs"].ToString() + "); ");//工作单位性质_全脱军籍的现役军人数
                ColT = RowS + 26;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["yzjhrs"].ToString() + "); ");//工作单位性质_未脱军籍的现役军人数
                ColT = RowS + 27;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["ncjyssrs"].ToString() + "); ");//工作单位性质_农村籍应试生人数
                ColT = RowS + 28;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["ssmzjhrs"].ToString() + "); ");//工作单位性质_少数民族籍人数
                ColT = RowS + 29;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["yjsrs"].ToString() + "); ");//第二学士学位_已计算人数
                ColT = RowS + 30;
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["bkrs"].ToString() + "); ");//第二学士学位_本科人数
                ColT = RowS + 31;
                // The last field, at offset 31, fills the 32nd cell of the record's column.
                ScriptBuilder.Append("cWeb.SetCellDouble(" + ColT + "," + ColS + "," + PageNum + "," + ReportData.Tables[0].Rows[i]["tdxlrs"].ToString() + "); ");//第二学士学位_同等学历人数
                #endregion
                // Moves the next record one position over on the same sheet; the reset at the
                // start of each 31-record block brings it back to 7.
                ColS++;//每行往下错一列
            }
            // Appended after every cell call, so print options and the preview apply to the fully
            // filled sheets.
            ScriptBuilder.Append("cWeb.PrintSetSheetOpt(3);");
            ScriptBuilder.Append("cWeb.PrintPreview(0,0);");
        }

        /// <summary>
        /// 替换字符串
        /// </summary>
        public string StringToAlert(string value)
        {
            string s;
            // Removes line breaks and single quotes and turns double quotes into spaces.
            // JavaScriptStringEncode then escapes whatever is left, so the value can sit inside
            // the single-quoted literals the script builds. For example, A'B"C becomes AB C.
            s = value.Replace("\n", "");
            s = s.Replace("\r", "");
            s = s.Replace('\"', ' ');
            s = s.Replace("'", "");
            return HttpUtility.JavaScriptStringEncode(s);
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
        /// A new page object is created for each request, so the builder starts empty before
        /// Page_Load appends to it.
        /// </summary>
        protected System.Text.StringBuilder ScriptBuilder = new System.Text.StringBuilder();

    }
}
