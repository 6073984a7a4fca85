/*
 * Builds a client-side script that fills the tmsnlq.cll list template in the cWeb object from a
 * DataSet kept in session, then opens a print preview. The DataSet and the college text come from
 * the session entries tmsnlqgl_DataSet and tmsnlqgl_yx. Rows go 19 to a sheet, each sheet gets the
 * college text at its top, and every value passes through JsText before it enters the script.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Tmsgl
{
public class tmsnlqPint : System.Web.UI.Page
{
    protected StringBuilder ScriptBuffer = new StringBuilder();
    private void Page_Load(object sender, System.EventArgs e)
    {
        int j, k1, k2, i;
        int ExcelRow = 2;
        int ExcelRow2 = 4;
        int ExcelRow3 = 0;
        // The session entries are set by tmsnlqgl and removed below; without them nothing is printed.
        if (Session["tmsnlqgl_DataSet"] == null) return;
        DataSet ds = (DataSet)Session["tmsnlqgl_DataSet"];
        ScriptBuffer.Append("  cWeb.Login( 'Sample Licensee','','LICENSE_ID','LICENSE_KEY');");
        DataTable dt = ds.Tables[0];
        // tmsnlqgl_yx is read only after the DataSet check, so it must be set whenever the DataSet
        // entry is.
        string nlqyx = Session["tmsnlqgl_yx"].ToString();
        ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/tmsnlq.cll','');");
        if (dt.Rows.Count > 1)
        {

            // With 40 rows k1 is 2, so two sheets are added and copied; rows 0-18, 19-37 and 38-39
            // fill sheets 0, 1 and 2.
            k1 = dt.Rows.Count / 19;
            if (k1 > 0) ScriptBuffer.Append("cWeb.InsertSheet(1," + k1.ToString() + ");");
        }
        for (k2 = 1; k2 < dt.Rows.Count / 19 + 1; k2++) ScriptBuffer.Append("cWeb.CopySheet(" + k2 + ",0);");
        if (dt.Rows.Count > 0)
        {
            for (j = 0; j < dt.Rows.Count; j++)
            {
                i = j / 19;
                ScriptBuffer.Append("cWeb.SetCurSheet(" + i + ");");
                if (j % 19 == 0)
                {

                    // The first row of each sheet writes the college text at (2,2) and resets the
                    // offsets, so records start again at second argument 4.
                    ScriptBuffer.Append("cWeb.SetCellString(2,2," + i + ",'" + JsText(nlqyx) + "'); ");
                    ExcelRow = 2;
                    ExcelRow2 = 4;
                    ExcelRow3 = 0;
                }

                // The six fields take first arguments 2 to 7; the number is read from column
                // sqbh1, not sqbh.
                ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["sqbh1"].ToString()) + "'); ");
                ExcelRow3 = ExcelRow + 1;
                ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["xm"].ToString()) + "'); ");
                ExcelRow3 = ExcelRow + 2;
                ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["byyx"].ToString().Trim()) + "'); ");
                ExcelRow3 = ExcelRow + 3;
                ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["nlqyx"].ToString()) + "'); ");
                ExcelRow3 = ExcelRow + 4;
                ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["lqzy"].ToString()) + "'); ");
                ExcelRow3 = ExcelRow + 5;
                ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["dsxm"].ToString()) + "'); ");

                // 19 records on a sheet use second arguments 4 to 22.
                ExcelRow2++;
            }
            ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
            ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
        }

        // Clearing these session entries means a reload of this page prints nothing until tmsnlqgl sets them again.
        Session.Remove("tmsnlqgl_DataSet");
        Session.Remove("tmsnlqgl_yx");


    }
    /// <summary>
    /// Escapes the text with JavaScriptStringEncode so it can sit between the single quotes of the
    /// generated cWeb calls.
    /// </summary>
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
