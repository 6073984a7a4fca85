/*
 * Builds a client-side script for a spreadsheet print control from a query stored in session.
 * Page_Load reads the year and SQL, runs the SQL, and appends cWeb calls to printBuffer in order.
 * It opens a template, adds one sheet per 26 records, writes each record's fields into cells, and
 * then shows a print preview. StringToAlert cleans the name field before it goes into a quoted
 * script literal. The session keys are cleared after a run, so each stored query is used once.
 */
namespace Web.Retest
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Text;
    using System.Web.UI.HtmlControls;
    using System.Web.UI;

    public class dyyxfszhcj_ss_print : Page
    {
        /// <summary>
        /// Collects the script statements in call order; each request gets a new page instance, so
        /// it starts empty.
        /// </summary>
        protected System.Text.StringBuilder printBuffer = new System.Text.StringBuilder();

        private void Page_Load(object sender, System.EventArgs e)
        {

            int i, k, j, m;
            // RowNum stays 2 and is the base for the field offsets; xh is the second cell
            // argument, starting at 4 on each sheet and rising by one per record.
            int RowNum = 2;
            int xh = 4;
            int CellC = 0;
            string sql = "";
            // Without both keys the method returns with an empty buffer and leaves the keys in
            // place.
            if (Session["zscjcx_zsnd"] == null || Session["zscjcx_sql"] == null)
                return;
            string zsnd = Session["zscjcx_zsnd"].ToString();
            sql = Session["zscjcx_sql"].ToString();
            printBuffer.Append("  cWeb.Login( 'ExampleUser','','SERIAL_PLACEHOLDER','LICENSE_KEY_PLACEHOLDER');");
            DataTable rsData = new Admissions5.Component.Comm().GetList(sql).Tables[0];
            DataTable rsZsdw = new Admissions5.Component.Comm().GetList("select dwmc from zs_dwxx").Tables[0];            
            printBuffer.Append("cWeb.OpenFile('../celltemplate/dyfszhcj.cll','');");
            if (rsData.Rows.Count > 1)
            {
                // Counts the sheets added after the template: 60 records give 60/26 = 2, so two
                // sheets are inserted after sheet 1.
                k = (rsData.Rows.Count / 26);
                if (k > 0)
                    printBuffer.Append("cWeb.InsertSheet(1," + k + ");");
            }
            // Copies sheet 0 into each added sheet so they share its layout; for 60 records, i
            // runs 1 and 2.
            for (i = 1; i < ((rsData.Rows.Count / 26) + 1); i++)
                printBuffer.Append("cWeb.CopySheet(" + i + ",0);");
            if (rsData.Rows.Count > 0)
            { 
            for (j = 0; j < rsData.Rows.Count; j++)
            {
                // Record j goes on sheet j/26: for 60 records, 0-25 go on sheet 0, 26-51 on sheet
                // 1 and 52-59 on sheet 2.
                m = j / 26;
                printBuffer.Append("cWeb.SetCurSheet(" + m + ");");
                if ((j % 26) == 0)
                {//判断是否写入到向下个SHEET
                    //填写标头部分
                    printBuffer.Append("cWeb.SetCellString(2,2," + m + ",'" + zsnd + "'); ");
                    // Reset on every new sheet so that sheet's first record lands in the same
                    // cells as on sheet 0.
                    RowNum = 2;
                    //写入行的内容	
                    xh = 4;
                    CellC = 0;

                }
                //写入行的内容	
                printBuffer.Append("cWeb.SetCellString(" + RowNum + "," + xh + "," + m + ",'" + rsData.Rows[j]["ksbh"].ToString() + "'); ");
                // Fields go at offsets 0-3, 6 and 9-15 from RowNum; offsets 4, 5, 7 and 8 are
                // never written.
                CellC = RowNum + 1;
                printBuffer.Append("cWeb.SetCellString(" + CellC + "," + xh + "," + m + ",'" + StringToAlert(rsData.Rows[j]["xm1"].ToString()).Trim() + "'); ");
                CellC = RowNum + 2;
                printBuffer.Append("cWeb.SetCellString(" + CellC + "," + xh + "," + m + ",'" + rsData.Rows[j]["ksfs"].ToString() + "'); ");
                CellC = RowNum + 3;
                printBuffer.Append("cWeb.SetCellString(" + CellC + "," + xh + "," + m + ",'" + rsData.Rows[j]["bkyx"].ToString() + "'); ");
                CellC = RowNum + 6;
                printBuffer.Append("cWeb.SetCellString(" + CellC + "," + xh + "," + m + ",'" + rsData.Rows[j]["bkzy"].ToString() + "'); ");
                CellC = RowNum + 9;
                printBuffer.Append("cWeb.SetCellString(" + CellC + "," + xh + "," + m + ",'" + rsData.Rows[j]["cscj"].ToString() + "'); ");
                CellC = RowNum + 10;
                printBuffer.Append("cWeb.SetCellString(" + CellC + "," + xh + "," + m + ",'" + rsData.Rows[j]["tlcj"].ToString() + "'); ");
                CellC = RowNum + 11;
                printBuffer.Append("cWeb.SetCellString(" + CellC + "," + xh + "," + m + ",'" + rsData.Rows[j]["kycj"].ToString() + "'); ");
                CellC = RowNum + 12;
                printBuffer.Append("cWeb.SetCellString(" + CellC + "," + xh + "," + m + ",'" + rsData.Rows[j]["bscj"].ToString() + "'); ");
                CellC = RowNum + 13;
                printBuffer.Append("cWeb.SetCellString(" + CellC + "," + xh + "," + m + ",'" + rsData.Rows[j]["mscj"].ToString() + "'); ");
                CellC = RowNum + 14;
                printBuffer.Append("cWeb.SetCellString(" + CellC + "," + xh + "," + m + ",'" + rsData.Rows[j]["fscj"].ToString() + "'); ");
                CellC = RowNum + 15;
                printBuffer.Append("cWeb.SetCellString(" + CellC + "," + xh + "," + m + ",'" + rsData.Rows[j]["zhcj"].ToString() + "'); ");
                xh++;
            }
            //打印分数线表
			printBuffer.Append("cWeb.PrintSetSheetOpt(3);");
            //打印预览
            printBuffer.Append("cWeb.PrintPreview(0,0);");
            }
            // Reached only when both keys were present, so a reload finds no keys and outputs no
            // script.
            Session.Remove("zscjcx_zsnd");
            Session.Remove("zscjcx_sql");


        }
        public string StringToAlert(string value)
        {
            // Newlines are dropped, double quotes become spaces and single quotes are removed
            // before encoding, so A'B"C becomes AB C.
            string sValue = value.Replace("\n", "");
            sValue = sValue.Replace("\r", "");
            sValue = sValue.Replace('"', ' ');
            sValue = sValue.Replace("'", "");
            return HttpUtility.JavaScriptStringEncode(sValue);
        }
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent has already attached Page_Load to Load; without that call the
            // page would produce no script.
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
