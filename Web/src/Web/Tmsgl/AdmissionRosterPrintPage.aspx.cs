/*
 * Builds, for each college that has applications (or only the college in the yx session value), a
 * client-side script that opens a roster template in the cWeb object, fills one block of cells per
 * applicant and ends with a print preview. Page_Load runs one query for the colleges, then one per
 * college for its applicants, and appends every statement to ScriptBuffer. SQL values pass through
 * QuoteSql and displayed values through JsText. Applicants go 18 to a sheet, so the sheet insert
 * and copy calls are appended before any cell is written.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Tmsgl
{
public class AdmissionRosterPrintPage : System.Web.UI.Page
{
    /// <summary>
    /// Holds the script text built during load; it is protected, so the page's markup can reach it.
    /// </summary>
    protected StringBuilder ScriptBuffer = new StringBuilder();
    private void Page_Load(object sender, System.EventArgs e)
    {

        // Each college row carries its code and a display name made of the trimmed college name
        // plus a fixed suffix, looked up for the year held in zs_dwxx.
        string sqlstr = "select distinct sqyxsh,yxmc=(select rtrim(yxmc)+' '+'盖章' from zs_ss_yxsh where nd=(select zsnd from zs_dwxx) and yxsh=zs_tmsxxb.sqyxsh) from zs_tmsxxb ";
        // A non-empty yx session value narrows the roster to that one college; QuoteSql keeps a
        // quote in it from ending the literal.
        if (Tools.IsNull(Session["yx"], "").ToString() != "")
            sqlstr += " where sqyxsh='" + QuoteSql(Session["yx"]) + "'";
        sqlstr += " order by sqyxsh";
        DataSet ds1 = (new Comm()).GetList(sqlstr);
        foreach (DataRow dr in ds1.Tables[0].Rows)
        {
            int j, k1, k2, i;
            // ExcelRow is the base first argument from which each field of a record is offset;
            // ExcelRow2 is the second argument and moves on by one per record; ExcelRow3 holds the
            // computed first argument for each field.
            int ExcelRow = 2;
            int ExcelRow2 = 5;
            int ExcelRow3 = 0;
            sqlstr = "select a.sqbh,a.bkxh,a.xm,byyx=(select yxmc from dm_gdyxdw where yxdm=a.byyx),nlqzy=(select zymc from zs_ss_zydm where zydm=a.lqzydm and yxsh=a.lqyxsh  and nd=(select zsnd from zs_dwxx)),";
            sqlstr += "dsxm=(select dsxm from zs_dsxx where dsbh=a.dsbh and yxsh=a.lqyxsh and zydm=a.lqzydm),isnull(lqbj,0) as lq,";
            sqlstr += "case when isnull(a.sbldbj,0)='1' then '是' else '否' end sbld,case when isnull(a.lqbj,0)='1' then '是' else '否' end lqqk,";
            // Only applications whose sqshzt and fscj are both non-zero are listed; isnull counts
            // null as zero, so left-joined rows without a score row drop out too.
            sqlstr += "b.bkzhcj,b.jccscj,b.fscj,b.zcj from zs_tmsxxb a left join zs_ss_tmscj b on a.sqbh=b.sqbh where a.sqyxsh='" + QuoteSql(dr["sqyxsh"]) + "' and isnull(a.sqshzt,0)!='0' and isnull(b.fscj,0)!='0' ";
            // Sorting by lq desc puts rows with lqbj set to 1 first, then orders by the sbld text.
            sqlstr += " order by a.sqyxsh,lq desc ,sbld desc ";
            DataTable dt = (new Comm()).GetList(sqlstr).Tables[0];
            // Every college gets its own Login and OpenFile pair, so the buffer holds one full
            // template run per college, one after another.
            ScriptBuffer.Append("  cWeb.Login( 'Sample Licensee','','LICENSE_ID','LICENSE_KEY');");
            ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/tmsnlqqd.cll','');");
            if (dt.Rows.Count > 1)
            {

                // One extra sheet per full 18 rows: with 40 rows k1 is 2, so two sheets are
                // inserted and the next loop emits CopySheet(1,0) and CopySheet(2,0).
                k1 = dt.Rows.Count / 18;
                if (k1 > 0) ScriptBuffer.Append("cWeb.InsertSheet(1," + k1.ToString() + ");");
            }
            // With 1 to 17 rows the bound is 1, so no copy is made and only sheet 0 is used.
            for (k2 = 1; k2 < dt.Rows.Count / 18 + 1; k2++) ScriptBuffer.Append("cWeb.CopySheet(" + k2 + ",0);");
            if (dt.Rows.Count > 0)
            {
                for (j = 0; j < dt.Rows.Count; j++)
                {
                    // Row j goes to sheet j / 18; with 40 rows, rows 0-17 land on sheet 0, 18-35
                    // on sheet 1 and 36-39 on sheet 2.
                    i = j / 18;
                    ScriptBuffer.Append("cWeb.SetCurSheet(" + i + ");");
                    // The first row of each sheet writes the college name at (3,3) and resets the
                    // offsets, so every sheet starts its records at second argument 5.
                    if (j % 18 == 0)
                    {

                        ScriptBuffer.Append("cWeb.SetCellString(3,3," + i + ",'" + JsText(dr["yxmc"].ToString()) + "'); ");
                        ExcelRow = 2;
                        ExcelRow2 = 5;
                        ExcelRow3 = 0;
                    }

                    ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["sqbh"].ToString()) + "'); ");
                    ExcelRow3 = ExcelRow + 1;
                    ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["bkxh"].ToString()) + "'); ");
                    ExcelRow3 = ExcelRow + 2;
                    ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["xm"].ToString().Trim()) + "'); ");
                    ExcelRow3 = ExcelRow + 3;
                    ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["byyx"].ToString()) + "'); ");
                    ExcelRow3 = ExcelRow + 4;
                    ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["nlqzy"].ToString()) + "'); ");
                    // Offset 5 is skipped, so the four scores and two yes/no fields sit at offsets
                    // 6 to 11 after the five text fields at 0 to 4.
                    ExcelRow3 = ExcelRow + 6;
                    ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["bkzhcj"].ToString()) + "'); ");
                    ExcelRow3 = ExcelRow + 7;
                    ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["jccscj"].ToString()) + "'); ");
                    ExcelRow3 = ExcelRow + 8;
                    ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["fscj"].ToString()) + "'); ");
                    ExcelRow3 = ExcelRow + 9;
                    ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["zcj"].ToString()) + "'); ");
                    ExcelRow3 = ExcelRow + 10;
                    ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["sbld"].ToString()) + "'); ");
                    ExcelRow3 = ExcelRow + 11;
                    ScriptBuffer.Append("cWeb.SetCellString(" + ExcelRow3 + "," + ExcelRow2 + "," + i + ",'" + JsText(dt.Rows[j]["lqqk"].ToString()) + "'); ");
                    // Moves to the next record slot; 18 records on a sheet take second arguments 5
                    // to 22.
                    ExcelRow2 = ExcelRow2 + 1;
                }

            }
            ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
            ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
            // Removing yx does not change the college list already fetched; a later load without
            // yx set again lists every college.
            Session.Remove("yx");
        }
    }

    /// <summary>
    /// Doubles each single quote so the value can sit inside a single-quoted SQL literal, e.g. a'b
    /// becomes a''b; a null value gives an empty string through Convert.ToString.
    /// </summary>
    private static string QuoteSql(object value)
    {
        return Convert.ToString(value).Replace("'", "''");
    }

    /// <summary>
    /// Escapes the text with JavaScriptStringEncode so it can be placed between the single quotes
    /// of the generated cWeb calls.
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
