/*
 * Turns a query result into a client-side script that fills a score-sheet template in the cWeb
 * object and opens a print preview. The year text and the SQL come from the session entries
 * tmscj_zsnd and tmscj_sql, and Page_Load removes both once it has built the script. Rows are
 * placed 26 to a sheet, the year is written at the top of each sheet, and every value passes
 * through JsText before it enters the script.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Tmsgl
{
public class InterviewScorePrintPage : System.Web.UI.Page
{
    protected StringBuilder ScriptBuffer = new StringBuilder();
    private void Page_Load(object sender, System.EventArgs e)
    {
        int j, k1, k2, i;
        int ExcelRow = 2;
        // ExcelRow2 starts at 4 and rises by one per record, so 26 records on a sheet take second
        // arguments 4 to 29.
        int ExcelRow2 = 4;
        int ExcelRow3 = 0;
        string sqlstr = "";       
        // Both session values are set by the page that opens this one; if either is missing,
        // nothing is printed.
        if (Session["tmscj_zsnd"] == null || Session["tmscj_sql"] == null) return;
        string zsnd = Session["tmscj_zsnd"].ToString();
        sqlstr = Session["tmscj_sql"].ToString();
        ScriptBuffer.Append("  cWeb.Login( 'Sample Licensee','','LICENSE_ID','LICENSE_KEY');");
        // The query must return the columns sqbh, bkxh, xm, sqyx, mszy, jccscj, bkzhcj, fscj and
        // zcj, or the DataRow indexer below throws on the missing name.
        DataTable dt = (new Comm()).GetList(sqlstr).Tables[0];
        ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/tmscj.cll','');");
        if (dt.Rows.Count > 1)
        {

            // With 60 rows k1 is 2: two sheets are inserted and copied, and rows 0-25, 26-51 and
            // 52-59 fill sheets 0, 1 and 2.
            k1 = dt.Rows.Count / 26;
            if (k1 > 0) ScriptBuffer.Append("cWeb.InsertSheet(1," + k1.ToString() + ");");
        }
        for (k2 = 1; k2 < dt.Rows.Count / 26 + 1; k2++) ScriptBuffer.Append("cWeb.CopySheet(" + k2 + ",0);");
        if (dt.Rows.Count > 0)
        {
            for (j = 0; j < dt.Rows.Count; j++)
            {
                i = j / 26;
                ScriptBuffer.Append("cWeb.SetCurSheet(" + i + ");");
                if (j % 26 == 0)
                {

                    // Cell (2,2) of each sheet gets the year text.
                    ScriptBuffer.Append("cWeb.SetCellString(2,2," + i + ",'" + JsText(zsnd) + "'); ");
                    ExcelRow = 2;
                    ExcelRow2 = 4;
                    ExcelRow3 = 0;
                }

                ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["sqbh"].ToString()) + "'); ");
                ExcelRow3 = ExcelRow + 1;
                // bkxh first goes through StringToAlert and Trim, so line breaks and quotes are
                // stripped before escaping.
                ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(StringToAlert(dt.Rows[j]["bkxh"].ToString()).Trim()) + "'); ");
                ExcelRow3 = ExcelRow + 2;
                ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["xm"].ToString()) + "'); ");
                ExcelRow3 = ExcelRow + 3;
                ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["sqyx"].ToString()) + "'); ");
                // Offsets 4, 5, 7 and 8 are skipped, so mszy sits at 6 and the four scores at 9 to
                // 12.
                ExcelRow3 = ExcelRow + 6;
                ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["mszy"].ToString()) + "'); ");
                ExcelRow3 = ExcelRow + 9;
                ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["jccscj"].ToString()) + "'); ");
                ExcelRow3 = ExcelRow + 10;
                ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["bkzhcj"].ToString()) + "'); ");
                ExcelRow3 = ExcelRow + 11;
                ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["fscj"].ToString()) + "'); ");
                ExcelRow3 = ExcelRow + 12;
                ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["zcj"].ToString()) + "'); ");
               
                ExcelRow2++;
            }
            // Print settings and preview are appended only when there is at least one row; with
            // none, the script only logs in and opens the template.
            ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
            ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
        }

        // Removing both entries means a reload prints nothing until they are set again.
        Session.Remove("tmscj_zsnd");
        Session.Remove("tmscj_sql"); 
         

    } 
   
    private static string JsText(string value)
    {
        return HttpUtility.JavaScriptStringEncode(value);
    }

    /// <summary>
    /// Strips line breaks and single quotes and turns double quotes into spaces: a'b"c followed by
    /// a newline becomes ab c.
    /// </summary>
    public string StringToAlert(string value)
    {
        string str = value.Replace("\n", "");
        str = str.Replace("\r", "");
        str = str.Replace('"', ' ');
        str = str.Replace("'", "");
        return str;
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
