/*
 * Runs the query text in Session["sql"] and writes client-side script into ScriptBuffer. The
 * script fills the dyfsmd.cll template through cWeb at 26 records per sheet, writes
 * Session["zsnd"] at cell (2,2) of each sheet and then queues a print preview.
 */
using System.Data;
using System.Text;

namespace Web.Retest;

public class dyyxfsmd_ss_print : System.Web.UI.Page {
    protected StringBuilder ScriptBuffer = new StringBuilder();

    private void Page_Load(object sender, System.EventArgs e) {
        if (Session["zsnd"] == null || Session["sql"] == null) return;
        int i, k, m, n;
        int j = 2;
        int l = 4;
        int c = 0;

        string sql = "";

        string zsnd = Session["zsnd"].ToString();
        sql = Session["sql"].ToString();

        ScriptBuffer.Append("  cWeb.Login( 'Example Report System','','YOUR_CELL_USER_ID','YOUR_CELL_SERIAL_NUMBER');");
        // The session query runs as it is. Its result must contain every column read in the loop
        // below.
        DataTable dt = new Admissions5.Component.Comm().GetList(sql).Tables[0];
        DataTable dtnm = new Admissions5.Component.Comm().GetList("select dwmc from zs_dwxx").Tables[0];
        ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/dyfsmd.cll','');");
        if (dt.Rows.Count > 1) {
            // For 60 rows, k = 2, so sheets 1 and 2 are added and copied from sheet 0, and rows 52
            // to 59 go on sheet 2 at rows 4 to 11.
            k = (dt.Rows.Count) / 26;
            if (k > 0)
                ScriptBuffer.Append("cWeb.InsertSheet(1," + k + ");");
        }
        for (m = 1; m < dt.Rows.Count / 26 + 1; m++)
            ScriptBuffer.Append("cWeb.CopySheet(" + m + ",0);");

        if (dt.Rows.Count > 0) {
            for (i = 0; i < dt.Rows.Count; i++) {
                n = i / 26;
                ScriptBuffer.Append("cWeb.SetCurSheet(" + n + ");");
                // Each sheet restarts at row 4. j stays at 2, so the columns used are 2–5, 8 and
                // 11–15.
                if (i % 26 == 0) {
                    ScriptBuffer.Append("cWeb.SetCellString(2,2," + n + ",'" + JsEncode(zsnd) + "'); ");
                    j = 2;
                    l = 4;
                    c = 0;
                }
                ScriptBuffer.Append("cWeb.SetCellString(" + j + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["ksbh"].ToString()) + "'); ");
                c = j + 1;
                // Only the name has line breaks and quotes removed and is trimmed.
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(StringToAlert(dt.Rows[i]["xm1"].ToString()).Trim()) + "'); ");
                c = j + 2;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["ksfs"].ToString()) + "'); ");
                c = j + 3;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["xsmc"].ToString()) + "'); ");
                c = j + 6;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["bkzy"].ToString()) + "'); ");
                c = j + 9;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["zzll"].ToString()) + "'); ");
                c = j + 10;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["wgy"].ToString()) + "'); ");
                c = j + 11;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["ywk1"].ToString()) + "'); ");
                c = j + 12;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["ywk2"].ToString()) + "'); ");
                c = j + 13;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + l + "," + n + ",'" + JsEncode(dt.Rows[i]["zf"].ToString()) + "'); ");
                l += 1;
            }
            ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
            ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
        }
        // Session["sql"] is left in place. Because zsnd is cleared, a reload produces no script
        // until zsnd is set again.
        Session.Remove("zsnd");
    }

    /// <summary>
    /// 替换特殊字符，主要用于弹出框的信息显示，如：\r\n等等
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public string StringToAlert(string value) {
        // For example, "x'y\r\n" becomes "xy". A null value throws.
        string temp = value.Replace("\n", "");
        temp = temp.Replace("\r", "");
        temp = temp.Replace('"', ' ');
        temp = temp.Replace("'", "");//控制“'”号，防止脚本出错
        return temp;
    }

    private static string JsEncode(string value) {
        return System.Web.HttpUtility.JavaScriptStringEncode(value);
    }
    #region Web 窗体设计器生成的代码
    protected override void OnInit(System.EventArgs e) {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        // Load is already wired to Page_Load when base.OnInit runs.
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
