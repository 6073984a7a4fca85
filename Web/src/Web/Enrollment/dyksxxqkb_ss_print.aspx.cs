/*
 * Builds, on page load, the text of a script that fills a spreadsheet template with the rows of a
 * query held in session and then asks for a print preview. Page_Load reads the SQL and a heading
 * string from session, fetches the rows and a unit table, and appends cWeb calls to the
 * PrintScript builder. Every field value goes through StringToAlert before it is placed inside a
 * single-quoted script literal. Rows are laid out nine to a sheet, three sheet rows each. Full
 * workbooks of 250 sheets (2250 rows) are written first, then one shorter workbook for any
 * remainder.
 */
namespace Web.Enrollment
{
    #region

    using System;
    using System.Data;
    using System.Text;

    using SystemFramework;

    using Admissions5.Component;

    #endregion

    /// <summary>
    /// dyksxxqkb_ss_print 的摘要说明。
    /// </summary>
    public class dyksxxqkb_ss_print : System.Web.UI.Page
    {
        #region 变量和常量定义

        protected DataSet dsXsInfo;

        #endregion

        #region 函数定义

        /// <summary>
        /// 载入Page_Load事件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // i indexes the query rows, while j and n count sheets to insert and copy. k is the
            // number of full 2250-row workbooks and l is the number of rows left over after them.
            int i;
            int j;
            int n;
            int k;
            int l;
            // row1 is the first sheet row of the current record. It starts at 9 on each sheet and
            // steps by 3 per record, so the nine records on a sheet use rows 9 to 35.
            int row1 = 9;
            int i2;
            // sheet is the zero-based sheet index passed to every SetCellString call. It is reset
            // to 0 each time a new template file is opened.
            int sheet = 0;

            #region 表格数据赋值
            // If either session key is missing, ToString is called on null and throws a
            // NullReferenceException before any script is built.
            string strSql = Session["sql"].ToString();
            string yxdmmc = Session["yxdmmc"].ToString();


            // Appended first so that the login call comes before every OpenFile and SetCellString
            // call later in the script.
            PrintScript.Append("  cWeb.Login( '示例单位','','YOUR_SERIAL','YOUR_LICENSE_KEY');");

            DataTable dt = new Comm().GetList(strSql).Tables[0];
            // Only the first row of this table is read, for the unit name and the year in each
            // sheet title. Row 0 must exist whenever the query returns rows, or the header lines
            // throw.
            DataTable dtDw = new Comm().GetList("select dwmc,cjtzdbzxx,zsnd from zs_dwxx").Tables[0];

            #region 打印内容

            // With no rows, none of the sheet-building script is produced. Only the login call and
            // the final preview calls are appended.
            if (dt.Rows.Count > 0)
            {
                // 2250 is 250 sheets of 9 records each. For example, 5000 rows give k = 2 full
                // workbooks and l = 500 rows for a last, shorter workbook.
                k = dt.Rows.Count / 2250;
                l = dt.Rows.Count % 2250;

                if (k > 0)
                {

                    // Covers only the rows that fill whole workbooks. Rows from k*2250 onward are
                    // handled by the remainder branch below.
                    for (i = 0; i < k * 2250; i++)
                    {
                        // At the start of each 2250-row block the template is reopened. 249 sheets
                        // are inserted after it, and each is filled with a copy of sheet 0, giving
                        // 250 identical sheets, one per group of nine records.
                        if (i % 2250 == 0)
                        {
                            PrintScript.Append("cWeb.OpenFile('../celltemplate/dyksxxqkb_ss.cll','');");
                            j = 249;
                            PrintScript.Append("cWeb.InsertSheet(1," + j + ");");
                            for (j = 1; j < 250; j++)
                                PrintScript.Append("cWeb.CopySheet(" + j + ",0);");
                            sheet = 0;
                        }
                        // Because 2250 is a multiple of 9, i % 9 == 0 exactly when a record is the
                        // first on its sheet. The sheet title (unit name, year and fixed text) and
                        // the heading string are therefore written once per sheet.
                        if (i % 9 == 0)
                        {

                            PrintScript.Append("cWeb.SetCellString(2,2," + sheet + ",'" + StringToAlert(dtDw.Rows[0]["dwmc"].ToString()) + dtDw.Rows[0]["zsnd"].ToString() + "年硕士考生详细情况表'); ");
                            PrintScript.Append("cWeb.SetCellString(3,4," + sheet + ",'" + StringToAlert(yxdmmc) + "'); ");
                        }
                        // Each record spreads its fields over columns 2 to 14 and the three rows
                        // row1, row1+1 and row1+2. i2 selects one of those three rows before each
                        // call, so the order of assignments decides which row a field lands in.
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(2," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["ksbh"].ToString().Trim()) + "'); ");
                        i2 = row1 + 1;
                        PrintScript.Append("cWeb.SetCellString(2," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["bmh"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(2," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["xm"].ToString().Trim()) + "'); ");
                        // Columns 3 and 4 share row1 here. Column 4 gets only this one field per
                        // record.
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(3," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["xb"].ToString().Trim()) + "'); ");
                        PrintScript.Append("cWeb.SetCellString(4," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["hf"].ToString().Trim()) + "'); ");
                        i2 = row1 + 1;
                        PrintScript.Append("cWeb.SetCellString(3," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["csrq"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(3," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["zzmm"].ToString().Trim()) + "'); ");
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(5," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["xl"].ToString().Trim()) + "'); ");
                        i2 = row1 + 1;
                        PrintScript.Append("cWeb.SetCellString(5," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["xw"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(5," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["mz"].ToString().Trim()) + "'); ");
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(6," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["yxmc"].ToString().Trim()) + "'); ");
                        i2 = row1 + 1;
                        PrintScript.Append("cWeb.SetCellString(6," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["zymc"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(6," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["byny"].ToString().Trim()) + "'); ");
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(7," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["xxgzdw"].ToString().Trim()) + "'); ");
                        i2 = row1 + 1;
                        PrintScript.Append("cWeb.SetCellString(7," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["daszdw"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(7," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["lxdh"].ToString().Trim()) + "'); ");
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(8," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["daszss"].ToString().Trim()) + "'); ");
                        i2 = row1 + 1;
                        PrintScript.Append("cWeb.SetCellString(8," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["hkszss"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(8," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["xyjrm"].ToString().Trim()) + "'); ");
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(9," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["yxmc"].ToString().Trim()) + "'); ");
                        i2 = row1 + 1;
                        PrintScript.Append("cWeb.SetCellString(9," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["zymc"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(9," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["yjfx"].ToString().Trim()) + "'); ");
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(10," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["bklb"].ToString().Trim()) + "'); ");
                        i2 = row1 + 1;
                        PrintScript.Append("cWeb.SetCellString(10," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["ksly"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(10," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["ksfs"].ToString().Trim()) + "'); ");
                        // In columns 11, 12 and 13 only the top and bottom rows of the record are
                        // filled, and the middle row is left blank.
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(11," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["bmdmc"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(11," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["zjhm"].ToString().Trim()) + "'); ");
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(12," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["zzll"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(12," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["wgy"].ToString().Trim()) + "'); ");
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(13," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["ywk1"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(13," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["ywk2"].ToString().Trim()) + "'); ");
                        // Column 14 holds a single field, placed on the middle row of the record.
                        i2 = row1 + 1;
                        PrintScript.Append("cWeb.SetCellString(14," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["zxbz"].ToString().Trim()) + "'); ");

                        // Moves to the next three-row slot. After nine records, row1 would be 36,
                        // so the reset below sets it back to 9 for the new sheet.
                        row1 = row1 + 3;
                        // (i + 1) % 9 == 0 marks the ninth record on a sheet. For example, i = 8
                        // closes sheet 0 and i = 17 closes sheet 1.
                        if ((i + 1) % 9 == 0)
                        {
                            sheet++;
                            row1 = 9;
                        }
                        // At the end of each full block, the preview for that workbook is appended
                        // before the next OpenFile call loads a fresh template in its place.
                        if ((i + 1) % 2250 == 0)
                        {
                            PrintScript.Append("cWeb.PrintSetSheetOpt(3);");
                            PrintScript.Append("cWeb.PrintPreview(0,0);");
                        }


                    }
                }
                // Handles the last l rows in one template file that holds only as many sheets as
                // those rows need.
                if (l > 0)
                {
                    PrintScript.Append("cWeb.OpenFile('../celltemplate/dyksxxqkb_ss.cll','');");
                    // j is the number of extra sheets to insert, so the total is j + 1 = ceil(l /
                    // 9). For example, l = 20 gives j = 2 and three sheets (9 + 9 + 2 records). l
                    // = 18 gives 2, reduced to 1, and two sheets. l = 5 gives j = 0, so no sheet
                    // is inserted and the copy loop does not run.
                    j = l / 9;
                    if (l % 9 == 0) j--;
                    PrintScript.Append("cWeb.InsertSheet(1," + j + ");");
                    for (n = 1; n < j + 1; n++)
                        PrintScript.Append("cWeb.CopySheet(" + n + ",0);");
                    sheet = 0;

                    // Starts right after the full blocks. Since k*2250 is a multiple of 9, row1 is
                    // back at 9 and the i % 9 header test still lines up with the first record of
                    // each sheet.
                    for (i = k * 2250; i < dt.Rows.Count; i++)
                    {

                        // Same sheet header as in the full-block loop, written for the first
                        // record of each remainder sheet.
                        if (i % 9 == 0)
                        {
                            PrintScript.Append("cWeb.SetCellString(2,2," + sheet + ",'" + StringToAlert(dtDw.Rows[0]["dwmc"].ToString()) + dtDw.Rows[0]["zsnd"].ToString() + "年硕士考生详细情况表'); ");
                            PrintScript.Append("cWeb.SetCellString(3,4," + sheet + ",'" + StringToAlert(yxdmmc) + "'); ");
                        }
                        // Same cell layout as the full-block loop, field for field. A change to
                        // one copy must be repeated in the other, or the last workbook will differ
                        // from the earlier ones.
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(2," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["ksbh"].ToString().Trim()) + "'); ");
                        i2 = row1 + 1;
                        PrintScript.Append("cWeb.SetCellString(2," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["bmh"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(2," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["xm"].ToString().Trim()) + "'); ");
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(3," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["xb"].ToString().Trim()) + "'); ");
                        PrintScript.Append("cWeb.SetCellString(4," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["hf"].ToString().Trim()) + "'); ");
                        i2 = row1 + 1;
                        PrintScript.Append("cWeb.SetCellString(3," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["csrq"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(3," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["zzmm"].ToString().Trim()) + "'); ");
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(5," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["xl"].ToString().Trim()) + "'); ");
                        i2 = row1 + 1;
                        PrintScript.Append("cWeb.SetCellString(5," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["xw"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(5," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["mz"].ToString().Trim()) + "'); ");
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(6," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["yxmc"].ToString().Trim()) + "'); ");
                        i2 = row1 + 1;
                        PrintScript.Append("cWeb.SetCellString(6," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["zymc"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(6," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["byny"].ToString().Trim()) + "'); ");
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(7," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["xxgzdw"].ToString().Trim()) + "'); ");
                        i2 = row1 + 1;
                        PrintScript.Append("cWeb.SetCellString(7," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["daszdw"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(7," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["lxdh"].ToString().Trim()) + "'); ");
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(8," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["daszss"].ToString().Trim()) + "'); ");
                        i2 = row1 + 1;
                        PrintScript.Append("cWeb.SetCellString(8," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["hkszss"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(8," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["xyjrm"].ToString().Trim()) + "'); ");
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(9," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["yxmc"].ToString().Trim()) + "'); ");
                        i2 = row1 + 1;
                        PrintScript.Append("cWeb.SetCellString(9," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["zymc"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(9," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["yjfx"].ToString().Trim()) + "'); ");
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(10," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["bklb"].ToString().Trim()) + "'); ");
                        i2 = row1 + 1;
                        PrintScript.Append("cWeb.SetCellString(10," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["ksly"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(10," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["ksfs"].ToString().Trim()) + "'); ");
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(11," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["bmdmc"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(11," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["zjhm"].ToString().Trim()) + "'); ");
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(12," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["zzll"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(12," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["wgy"].ToString().Trim()) + "'); ");
                        i2 = row1;
                        PrintScript.Append("cWeb.SetCellString(13," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["ywk1"].ToString().Trim()) + "'); ");
                        i2 = row1 + 2;
                        PrintScript.Append("cWeb.SetCellString(13," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["ywk2"].ToString().Trim()) + "'); ");
                        i2 = row1 + 1;
                        PrintScript.Append("cWeb.SetCellString(14," + i2 + "," + sheet + ",'" + StringToAlert(dt.Rows[i]["zxbz"].ToString().Trim()) + "'); ");

                        // Same paging as above. No preview is appended here, because the calls
                        // after the loops handle the remainder workbook.
                        row1 = row1 + 3;
                        if ((i + 1) % 9 == 0)
                        {
                            sheet++;
                            row1 = 9;
                        }


                    }

                }
            }
            #endregion

            #endregion
            // Appended after both branches. They preview whichever workbook was opened last, which
            // is the only preview for a remainder workbook.
            PrintScript.Append("cWeb.PrintSetSheetOpt(3);");
            PrintScript.Append("cWeb.PrintPreview(0,0);");
            // Clears this session key once the script has been built. The key is not read anywhere
            // in this page.
            Session.Remove("sfdytxdz");
        }

        /// <summary>
        /// Description : 判断 value 值中是否含有 HTML 特殊字符，若含有进行替换处理
        /// </summary>
        /// <param name="value">文本内容</param>
        /// <returns>string</returns>
        public string StringToAlert(string value)
        {
            // The value is placed inside a single-quoted script literal by the callers. Callers
            // always pass a ToString result, so value is never null here.
            string newstring;
            // Line breaks and single quotes are removed and double quotes become spaces. For
            // example, "O'Neil\r\n" becomes "ONeil" and a"b becomes "a b".
            newstring = value.Replace("\n", "");
            newstring = newstring.Replace("\r", "");
            newstring = newstring.Replace('\"', ' ');
            newstring = newstring.Replace("'", "");
            // JavaScriptStringEncode then escapes what is left, such as backslashes and control
            // characters, so the text cannot end the literal early.
            return System.Web.HttpUtility.JavaScriptStringEncode(newstring);
        }
        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// OnInit("System.EventArgs")
        /// </summary>
        /// <param name="e">介绍</param>
        protected override void OnInit(System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent attaches Page_Load to the Load event. Without it, no script
            // would be built.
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
        /// Filled only by Page_Load. Because ASP.NET creates a new page object for each request,
        /// each request starts with an empty builder.
        /// </summary>
        protected System.Text.StringBuilder PrintScript = new StringBuilder();
    }
}
