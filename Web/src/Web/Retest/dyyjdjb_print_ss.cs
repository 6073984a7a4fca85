/*
 * Builds client-side script in ScriptBuffer that drives an object named cWeb to fill the
 * dcwx_yjdjb.cll template and print-preview it. Page_Load passes Session["zsnd"] to
 * p_xwdc_yjdy_proc and then handles each of the first two result tables that has rows in the same
 * way: it opens the template, adds a sheet for every full 20 records, writes each record twice
 * across its row and queues a preview. Text goes through JsEncode, and bz also through
 * StringToAlert, before it is placed inside single-quoted script literals.
 */
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace Web.Retest;

public class dyyjdjb_print_ss : System.Web.UI.Page {
    /// <summary>
    /// Holds the generated statements in the order they must run; each one ends with a semicolon.
    /// Nothing in this class writes the buffer to the response.
    /// </summary>
    protected StringBuilder ScriptBuffer = new StringBuilder();

    private void Page_Load(object sender, System.EventArgs e) {
        // Without the session value no script is generated and ScriptBuffer stays empty.
        if (Session["zsnd"] == null) return;
        DataSet ds;
        int i;
        int m = 2;
        int n = 5;
        int c = 0;
        int j, k;

        string sql = "";

        string zsnd = Session["zsnd"].ToString();

        ScriptBuffer.Append("  cWeb.Login( 'Example Report System','','YOUR_CELL_USER_ID','YOUR_CELL_SERIAL_NUMBER');");

        // @nd carries the session value and @bb is fixed at "1". The result must contain at least
        // two tables, because Tables[1] is read below.
        SqlParameter[] parm = new SqlParameter[2];
        parm[0] = new SqlParameter("@nd", SqlDbType.VarChar);
        parm[1] = new SqlParameter("@bb", SqlDbType.VarChar);
        parm[0].Value = zsnd;
        parm[1].Value = "1";

        ds = new Admissions5.Component.Comm().ExecuteStored("p_xwdc_yjdy_proc", parm);
        // Only the first row of zs_dwxx is used, for the header text. If the table is empty,
        // dt.Rows[0] throws as soon as a record is printed.
        DataTable dt = new Admissions5.Component.Comm().GetList("select dwmc,lxbm from zs_dwxx").Tables[0];
        if (ds.Tables[0].Rows.Count > 0) {
            ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/dcwx_yjdjb.cll','');");
            // One extra sheet is added for every full 20 records. For 45 rows, j = 2, so sheets 1
            // and 2 are inserted and copied from sheet 0, and k = i / 20 runs from 0 to 2.
            j = (ds.Tables[0].Rows.Count) / 20;
            if (j > 0)
                ScriptBuffer.Append("cWeb.InsertSheet(1," + j + ");");
            for (i = 1; i < ds.Tables[0].Rows.Count / 20 + 1; i++)
                ScriptBuffer.Append("cWeb.CopySheet(" + i + ",0);");


            for (i = 0; i < ds.Tables[0].Rows.Count; i++) {
                k = i / 20;
                ScriptBuffer.Append("cWeb.SetCurSheet(" + k + ");");
                // The first record on each sheet writes the header at columns 2 and 8 and restarts
                // at row 5, so record 20 lands on sheet 1, row 5.
                if (i % 20 == 0) {
                    ScriptBuffer.Append("cWeb.SetCellString(2,2," + k + ",'" + JsEncode(dt.Rows[0]["dwmc"].ToString() + dt.Rows[0]["lxbm"]) + "'); ");
                    ScriptBuffer.Append("cWeb.SetCellString(8,2," + k + ",'" + JsEncode(dt.Rows[0]["dwmc"].ToString() + dt.Rows[0]["lxbm"]) + "'); ");
                    m = 2;
                    n = 5;
                    c = 0;
                }
                // Each record fills columns m to m+3 and m+6 to m+9 on row n, which is columns 2–5
                // and 8–11. This gives two identical copies side by side.
                ScriptBuffer.Append("cWeb.SetCellString(" + m + "," + n + "," + k + ",'" + JsEncode(ds.Tables[0].Rows[i]["sjhm"].ToString()) + "'); ");
                c = m + 1;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + n + "," + k + ",'" + JsEncode(ds.Tables[0].Rows[i]["sjjm"].ToString()) + "'); ");
                c = m + 2;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + n + "," + k + ",'" + JsEncode(ds.Tables[0].Rows[i]["jdjm"].ToString()) + "'); ");
                c = m + 3;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + n + "," + k + ",'" + JsEncode(StringToAlert(ds.Tables[0].Rows[i]["bz"].ToString())) + "'); ");
                c = m + 6;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + n + "," + k + ",'" + JsEncode(ds.Tables[0].Rows[i]["sjhm"].ToString()) + "'); ");
                c = m + 7;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + n + "," + k + ",'" + JsEncode(ds.Tables[0].Rows[i]["sjjm"].ToString()) + "'); ");
                c = m + 8;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + n + "," + k + ",'" + JsEncode(ds.Tables[0].Rows[i]["jdjm"].ToString()) + "'); ");
                c = m + 9;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + n + "," + k + ",'" + JsEncode(StringToAlert(ds.Tables[0].Rows[i]["bz"].ToString())) + "'); ");
                n += 1;
            }
            ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
            ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
        }
        // The second table becomes its own document with the same template. Its first record
        // resets m, n and c, so values left from the first table do not carry over.
        if (ds.Tables[1].Rows.Count > 0) {
            ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/dcwx_yjdjb.cll','');");
            j = (ds.Tables[1].Rows.Count) / 20;
            if (j > 0)
                ScriptBuffer.Append("cWeb.InsertSheet(1," + j + ");");
            for (i = 1; i < ds.Tables[1].Rows.Count / 20 + 1; i++)
                ScriptBuffer.Append("cWeb.CopySheet(" + i + ",0);");


            for (i = 0; i < ds.Tables[1].Rows.Count; i++) {
                k = i / 20;
                ScriptBuffer.Append("cWeb.SetCurSheet(" + k + ");");
                if (i % 20 == 0) {
                    ScriptBuffer.Append("cWeb.SetCellString(2,2," + k + ",'" + JsEncode(dt.Rows[0]["dwmc"].ToString() + dt.Rows[0]["lxbm"]) + "'); ");
                    ScriptBuffer.Append("cWeb.SetCellString(8,2," + k + ",'" + JsEncode(dt.Rows[0]["dwmc"].ToString() + dt.Rows[0]["lxbm"]) + "'); ");
                    m = 2;
                    n = 5;
                    c = 0;
                }
                ScriptBuffer.Append("cWeb.SetCellString(" + m + "," + n + "," + k + ",'" + JsEncode(ds.Tables[1].Rows[i]["sjhm"].ToString()) + "'); ");
                c = m + 1;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + n + "," + k + ",'" + JsEncode(ds.Tables[1].Rows[i]["sjjm"].ToString()) + "'); ");
                c = m + 2;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + n + "," + k + ",'" + JsEncode(ds.Tables[1].Rows[i]["jdjm"].ToString()) + "'); ");
                c = m + 3;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + n + "," + k + ",'" + JsEncode(StringToAlert(ds.Tables[1].Rows[i]["bz"].ToString())) + "'); ");
                c = m + 6;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + n + "," + k + ",'" + JsEncode(ds.Tables[1].Rows[i]["sjhm"].ToString()) + "'); ");
                c = m + 7;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + n + "," + k + ",'" + JsEncode(ds.Tables[1].Rows[i]["sjjm"].ToString()) + "'); ");
                c = m + 8;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + n + "," + k + ",'" + JsEncode(ds.Tables[1].Rows[i]["jdjm"].ToString()) + "'); ");
                c = m + 9;
                ScriptBuffer.Append("cWeb.SetCellString(" + c + "," + n + "," + k + ",'" + JsEncode(StringToAlert(ds.Tables[1].Rows[i]["bz"].ToString())) + "'); ");
                n += 1;
            }
            ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
            ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
        }
        // The year is removed after one use, so reloading the page without setting Session["zsnd"]
        // again prints nothing.
        Session.Remove("zsnd");
    }

    /// <summary>
    /// 替换特殊字符，主要用于弹出框的信息显示，如：\r\n等等
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public string StringToAlert(string value) {
        // Removes line feeds, carriage returns and single quotes, and turns double quotes into
        // spaces. For example, "a'b\"c\r\n" becomes "ab c". A null value throws at the first
        // Replace.
        string temp = value.Replace("\n", "");
        temp = temp.Replace("\r", "");
        temp = temp.Replace('"', ' ');
        temp = temp.Replace("'", "");//控制“'”号，防止脚本出错
        return temp;
    }

    private static string JsEncode(string value) {
        // Escapes quotes, backslashes and control characters without adding surrounding quotes;
        // the callers supply single quotes themselves.
        return System.Web.HttpUtility.JavaScriptStringEncode(value);
    }

    #region Web 窗体设计器生成的代码
    protected override void OnInit(System.EventArgs e) {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        // InitializeComponent has already attached Page_Load to the Load event before base.OnInit
        // runs.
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
