/*
 * Runs the query text stored in Session["fsmdcx_sql"] and turns its rows into client-side script
 * in ScriptBuffer. The script fills the dyfsmd_bs.cll template through cWeb at 22 records per
 * sheet and then queues a print preview. Session["Fsmdcx_bs_zsnd"] is written at cell (2,2) of
 * each sheet and is removed at the end.
 */
using System.Data;
using System.Text;

namespace Web.Retest;

public class dyyxfsmd_bs_print : System.Web.UI.Page {
    protected StringBuilder ScriptBuffer = new StringBuilder();

    private void Page_Load(object sender, System.EventArgs e) {
        if (Session["Fsmdcx_bs_zsnd"] == null || Session["fsmdcx_sql"] == null) return;
        int i, k, m, n;
        int j = 2;
        int l = 4;
        int c = 0;

        string sql = "";

        // Both session values are set before this page loads; without them nothing is printed.
        string zsnd = Session["Fsmdcx_bs_zsnd"].ToString();
        sql = Session["fsmdcx_sql"].ToString();

        ScriptBuffer.Append("  cWeb.Login( 'Example Report System','','YOUR_CELL_USER_ID','YOUR_CELL_SERIAL_NUMBER');");
        // The query text from the session runs without parameters. Its result must contain every
        // column read below.
        DataTable dt = new Admissions5.Component.Comm().GetList(sql).Tables[0];
        DataTable dtnm = new Admissions5.Component.Comm().GetList("select dwmc from zs_dwxx").Tables[0];
        // The template is opened even when the result is empty, but with no rows no print preview
        // is queued.
        ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/dyfsmd_bs.cll','');");
        if (dt.Rows.Count > 1) {
            // For 50 rows, k = 2, so sheets 1 and 2 are added, and rows 44 to 49 land on sheet 2
            // at rows 4 to 9.
            k = (dt.Rows.Count) / 22;
            if (k > 0)
                ScriptBuffer.Append("cWeb.InsertSheet(1," + k + ");");
        }
        // This loop runs Rows.Count / 22 times whatever the check above decides, and makes each
        // added sheet a copy of sheet 0.
        for (m = 1; m < dt.Rows.Count / 22 + 1; m++)
            ScriptBuffer.Append("cWeb.CopySheet(" + m + ",0);");

        if (dt.Rows.Count > 0) {
            for (i = 0; i < dt.Rows.Count; i++) {
                n = i / 22;
                ScriptBuffer.Append("cWeb.SetCurSheet(" + n + ");");
                // The first record on each sheet writes the header and restarts at row 4. j stays
                // at 2, so the columns used are fixed at 2–6 and 9–18.
                if (i % 22 == 0) {
                    ScriptBuffer.Append("cWeb.SetCellString(2,2," + n + ",'" + JsEncode(zsnd) + "'); ");
                    j = 2;
                    l = 4;
                    c = 0;
                }
                ScriptBuffer.Append("cWeb.SetCellString(" + j + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["ksbh"].ToString()) + "'); ");
                c = j + 1;
                // Line breaks and quotes are stripped from the name, and the name is trimmed
                // before encoding; the other fields go straight to JsEncode.
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(StringToAlert(dt.Rows[i]["xm1"].ToString()).Trim()) + "'); ");
                c = j + 2;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["xb"].ToString()) + "'); ");
                c = j + 3;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["ksfs"].ToString()) + "'); ");
                c = j + 4;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["bkzy"].ToString()) + "'); ");
                c = j + 7;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["bkbdxm"].ToString()) + "'); ");
                c = j + 8;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["bklb"].ToString()) + "'); ");
                c = j + 9;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["wgymc"].ToString()) + "'); ");
                c = j + 10;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["wgy"].ToString()) + "'); ");
                c = j + 11;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["ywk1mc"].ToString()) + "'); ");
                c = j + 12;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["ywk1"].ToString()) + "'); ");
                c = j + 13;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["ywk2mc"].ToString()) + "'); ");
                c = j + 14;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["ywk2"].ToString()) + "'); ");
                c = j + 15;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["zf"].ToString()) + "'); ");
                c = j + 16;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["rxsj"].ToString()) + "'); ");
                l += 1;
            }
            ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
            ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
        }
        // Only Fsmdcx_bs_zsnd is removed. fsmdcx_sql stays in the session, so the same query runs
        // again once the first key is set again.
        Session.Remove("Fsmdcx_bs_zsnd");
    }

    /// <summary>
    /// 替换特殊字符，主要用于弹出框的信息显示，如：\r\n等等
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public string StringToAlert(string value) {
        // Strips line breaks and single quotes and turns double quotes into spaces. A null value
        // throws here.
        string temp = value.Replace("\n", "");
        temp = temp.Replace("\r", "");
        temp = temp.Replace('"', ' ');
        temp = temp.Replace("'", "");//控制“'”号，防止脚本出错
        return temp;
    }

    /// <summary>
    /// Escapes the value for use inside the single-quoted literals built above; it adds no quotes
    /// of its own.
    /// </summary>
    private static string JsEncode(string value) {
        return System.Web.HttpUtility.JavaScriptStringEncode(value);
    }
    #region Web 窗体设计器生成的代码
    protected override void OnInit(System.EventArgs e) {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        // Page_Load is attached to Load before base.OnInit runs.
        base.OnInit(e);
    }

    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
    private void InitializeComponent() {
        this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion
}
