/*
 * Builds a client-side script that fills and previews printable re-examination notices on the cWeb
 * cell-sheet control, one notice per candidate. Page_Load picks rows from zs_sbm in one of two
 * ways: by filters held in session state, or by an explicit list of candidate numbers in
 * Session["Dyfstzs_sID"]. It then reads the shared schedule row from zs_ss_fstzsbz. Rows go one
 * per sheet into workbooks of at most 250 sheets; each workbook is opened from the same template
 * and sent to print preview. Every text value from session or the database passes through
 * EscapeSql before entering SQL and through JsEncode before entering the script.
 */
using System;
using System.Data;
using System.Text;
using Admissions5.Component;

namespace Web.Retest
{
    public class Dyfstzs_print_ss : System.Web.UI.Page
    {
        /// <summary>
        /// Collects the script statements, in call order, that drive the cWeb control; Page_Load
        /// only ever appends to it.
        /// </summary>
        protected StringBuilder ScriptBuffer = new StringBuilder();
        protected DataTable ExamTable;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The login call is appended first, so it precedes every OpenFile and SetCellString
            // call in the script.
            ScriptBuffer.Append("  cWeb.Login( '示例用户单位','','LICENSE_ID_PLACEHOLDER','LICENSE_KEY_PLACEHOLDER');");

            int i,j,re,k,m;
            int ip;

            string strsql="";
                // When Dyfstzs_Check is "1", the query is built from the session filters; any
                // other value uses the explicit candidate list.
                if (Session["Dyfstzs_Check"].ToString() == "1")
                {
                    // First half of the union covers current-year rows (year taken from
                    // zs_dwxx.zsnd) with fsbj '1' and ksfsm other than '22'. They are tagged px
                    // '1', with px1 set to the last five characters of ksbh.
                    strsql += "select * from((select a.ksbh,a.xm,a.xlm,a.yxsm,a.bmh,a.bkzydm,";
                    strsql += "zymc=(select mc from py_zy where zydm=a.bkzydm),a.kslym,";
                    strsql += "'1' px,right(a.ksbh,5) px1,a.ksfsm,a.zxjh";
                    strsql += " from zs_sbm a where a.nd=(select zsnd from zs_dwxx) and fsbj='1'";
                    if (Admissions5.SystemFramework.Tools.IsNull(Session["Dyfstzs_yx"], "").ToString() != "")
                        strsql += " and a.yxsm='" + EscapeSql(Admissions5.SystemFramework.Tools.IsNull(Session["Dyfstzs_yx"], "").ToString()) + "'";
                    if (Admissions5.SystemFramework.Tools.IsNull(Session["Dyfstzs_zy"], "").ToString() != "")
                        strsql += " and a.bkzydm='" + EscapeSql(Admissions5.SystemFramework.Tools.IsNull(Session["Dyfstzs_zy"], "").ToString()) + "'";
                    strsql += " and a.ksfsm<>'22')";
                    strsql += " union ";
                    // Second half covers ksfsm '22' rows, tagged px '0' with px1 set to '1' plus
                    // the last four ksbh characters. Because '0' sorts before '1', these rows come
                    // first within each yxsm.
                    strsql += "(select a.ksbh,a.xm,a.xlm,a.yxsm,a.bmh,a.bkzydm,";
                    strsql += "zymc=(select mc from py_zy where zydm=a.bkzydm),a.kslym,";
                    strsql += "'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,a.zxjh";
                    strsql += " from zs_sbm a where 1=1";
                    if (Admissions5.SystemFramework.Tools.IsNull(Session["Dyfstzs_yx"], "").ToString() != "")
                        strsql += " and a.yxsm='" + EscapeSql(Admissions5.SystemFramework.Tools.IsNull(Session["Dyfstzs_yx"], "").ToString()) + "'";
                    if (Admissions5.SystemFramework.Tools.IsNull(Session["Dyfstzs_zy"], "").ToString() != "")
                        strsql += " and a.bkzydm='" + EscapeSql(Admissions5.SystemFramework.Tools.IsNull(Session["Dyfstzs_zy"], "").ToString()) + "'";
                    strsql += " and a.nd=(select zsnd from zs_dwxx) and  a.ksfsm='22')) c where 1=1";
                    // Mode filter on the union: "my" drops the ksfsm '22' half, and "30" keeps
                    // rows whose zxjh (null read as '0') is '4'. Any other value must equal ksfsm
                    // exactly; an unset key reads as "" and so matches only an empty ksfsm.
                    if (Admissions5.SystemFramework.Tools.IsNull(Session["Dyfstzs_ksfs"], "").ToString() != "my")
                    {
                        if (Admissions5.SystemFramework.Tools.IsNull(Session["Dyfstzs_ksfs"], "").ToString() == "30")
                        {
                            strsql += " and isnull(c.zxjh,'0')='4'";
                        }
                        else
                        {
                            strsql += " and c.ksfsm='" + EscapeSql(Admissions5.SystemFramework.Tools.IsNull(Session["Dyfstzs_ksfs"], "").ToString()) + "'";
                        }
                    }
                    else
                    { strsql += " and c.ksfsm<>'22'"; }
                    // A non-empty search term matches either the exact ksbh or any xm containing
                    // it.
                    if (Admissions5.SystemFramework.Tools.IsNull(Session["Dyfstzs_ksbh"], "").ToString() != "")
                    {
                        strsql += " and (c.ksbh='" + EscapeSql(Admissions5.SystemFramework.Tools.IsNull(Session["Dyfstzs_ksbh"], "").ToString()) + "'";
                        strsql += " or c.xm like'%" + EscapeSql(Admissions5.SystemFramework.Tools.IsNull(Session["Dyfstzs_ksbh"], "").ToString()) + "%')";
                    }
                    // Sort groups notices by yxsm, puts the px '0' rows ahead of the rest, then
                    // orders by ksfsm, major code and the px1 suffix.
                    strsql += "  order by c.yxsm,c.px,c.ksfsm,c.bkzydm,c.px1";
                }
                else
                {
                    // Expects a non-empty string array. Each id is quoted and escaped, then the
                    // trailing comma is cut, e.g. {"001","002"} gives '001','002'.
                    string[] ids = (string[])Session["Dyfstzs_sID"];
                    string strksbh = "";

                    for (i = 0; i < ids.Length; i++)
                    {
                        strksbh += "'" + EscapeSql(ids[i].ToString()) + "',";
                    }

                    strksbh = strksbh.Substring(0, strksbh.Length - 1);

                    // This branch selects no px, px1 or zxjh columns and has no ORDER BY; the
                    // layout code below reads only columns that both queries return.
                    strsql += "select a.ksbh,a.xm,a.xlm,a.yxsm,a.bmh,a.bkzydm,";
                    strsql += "zymc=(select mc from py_zy where zydm=a.bkzydm),a.kslym,a.ksfsm";
                    strsql += " from zs_sbm a where a.nd=(select zsnd from zs_dwxx)";
                    strsql += " and a.ksbh in(" + strksbh + ")";

                }

             DataTable dt1=new Comm().GetList(strsql).Tables[0];
             // Only the first row of this table is read; it supplies the same fssj, fsdd, bz and
             // zysx values to every notice.
             DataTable dt2 = new Comm().GetList("select * from zs_ss_fstzsbz").Tables[0];
            
            if (dt1.Rows.Count > 0)
            {
                // Splits the rows into j full workbooks of 250 and a remainder re, e.g. 620 rows
                // give j=2 and re=120.
                j = dt1.Rows.Count / 250;
                re = dt1.Rows.Count % 250;
                if (j > 0)
                {

                    // Covers only the full batches, rows 0 to j*250-1; the remainder is laid out
                    // in the block below.
                    for (i = 0; i < j * 250; i++)
                    {

                        // At each batch start (i = 0, 250, ...), the template is reopened, then
                        // InsertSheet and 249 CopySheet calls are issued so sheet indexes 0..249
                        // exist, one per row.
                        if (i % 250 == 0)
                        {
                            ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/fstzs.cll','');");
                            ip = 250 - 1;
                            ScriptBuffer.Append("cWeb.InsertSheet(1," + ip + ");");

                            for (k = 1; k < 250; k++)
                            {
                                ScriptBuffer.Append("cWeb.CopySheet(" + k + ",0);");
                            }

                        }


                        // m is the row's sheet index inside its workbook, e.g. row 263 goes to
                        // sheet 13.
                        m = i % 250;
                        ScriptBuffer.Append("cWeb.SetCurSheet(" + m + ");");
                        // Stub part of the sheet: the year from Dyfstzs_nd prefixed to the stub
                        // title, then yxsm, zymc, ksbh, bmh and xm.
                        ScriptBuffer.Append("cWeb.SetCellString(2,2," + m + ",'" + JsEncode(Admissions5.SystemFramework.Tools.IsNull(Session["Dyfstzs_nd"], "").ToString()) + "年招收硕士研究生复试通知书存根'); ");
                        ScriptBuffer.Append("cWeb.SetCellString(2,3," + m + ",'" + JsEncode(dt1.Rows[i]["yxsm"].ToString()) + "'); ");
                        ScriptBuffer.Append("cWeb.SetCellString(6,3," + m + ",'" + JsEncode(dt1.Rows[i]["zymc"].ToString()) + "'); ");
                        ScriptBuffer.Append("cWeb.SetCellString(15,3," + m + ",'" + JsEncode(dt1.Rows[i]["ksbh"].ToString()) + "'); ");
                        ScriptBuffer.Append("cWeb.SetCellString(10,3," + m + ",'" + JsEncode(dt1.Rows[i]["bmh"].ToString()) + "'); ");
                        ScriptBuffer.Append("cWeb.SetCellString(20,3," + m + ",'" + JsEncode(dt1.Rows[i]["xm"].ToString()) + "'); ");


                        // Notice part: the year-prefixed notice title, then the same ksbh, xm,
                        // yxsm and zymc values at other cells.
                        ScriptBuffer.Append("cWeb.SetCellString(2,5," + m + ",'" + JsEncode(Admissions5.SystemFramework.Tools.IsNull(Session["Dyfstzs_nd"], "").ToString()) + "年招收硕士研究生复试通知书'); ");

                        ScriptBuffer.Append("cWeb.SetCellString(18,7," + m + ",'" + JsEncode(dt1.Rows[i]["ksbh"].ToString()) + "'); ");
                        ScriptBuffer.Append("cWeb.SetCellString(2,8," + m + ",'" + JsEncode(dt1.Rows[i]["xm"].ToString()) + "'); ");

                        ScriptBuffer.Append("cWeb.SetCellString(8,7," + m + ",'" + JsEncode(dt1.Rows[i]["yxsm"].ToString()) + "'); ");

                        ScriptBuffer.Append("cWeb.SetCellString(13,7," + m + ",'" + JsEncode(dt1.Rows[i]["zymc"].ToString()) + "'); ");

                        // With no row in zs_ss_fstzsbz, these four cells are not written and keep
                        // whatever the template holds.
                        if (dt2.Rows.Count > 0)
                        {
                            ScriptBuffer.Append("cWeb.SetCellString(7,13," + m + ",'" + JsEncode(dt2.Rows[0]["fssj"].ToString()) + "'); ");
                            ScriptBuffer.Append("cWeb.SetCellString(7,14," + m + ",'" + JsEncode(dt2.Rows[0]["fsdd"].ToString()) + "'); ");
                            ScriptBuffer.Append("cWeb.SetCellString(7,15," + m + ",'" + JsEncode(dt2.Rows[0]["bz"].ToString()) + "'); ");
                            // zysx is flattened by StringToAlert before JS encoding, so its line
                            // breaks and quotes never reach the cell.
                            ScriptBuffer.Append("cWeb.SetCellString(2,20," + m + ",'" + JsEncode(StringToAlert(dt2.Rows[0]["zysx"].ToString())) + "'); ");
                        }

                        // Candidates with xlm "3", or kslym "6" or "7", get the extra-test
                        // reminder in row 16. All others get those two cells set to empty strings.
                        if (dt1.Rows[i]["xlm"].ToString() == "3" || dt1.Rows[i]["kslym"].ToString() == "6" || dt1.Rows[i]["kslym"].ToString() == "7")
                        {
                            ScriptBuffer.Append("cWeb.SetCellString(2,16," + m + ",'提醒'); ");
                            ScriptBuffer.Append("cWeb.SetCellString(7,16," + m + ",'您需参加同等学力加试，具体安排请见院系复试通知！'); ");
                        }
                        else
                        {
                            ScriptBuffer.Append("cWeb.SetCellString(2,16," + m + ",''); ");
                            ScriptBuffer.Append("cWeb.SetCellString(7,16," + m + ",''); ");
                        }

                        // After the 250th row of a batch (i = 249, 499, ...), print options are
                        // set and preview is requested for that workbook, before the next batch's
                        // OpenFile.
                        if ((i + 1) % 250 == 0)
                        {
                            ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
                            ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
                        }
                    }
                }
               

                // The remainder workbook holds re sheets instead of 250. With 620 rows it gets
                // InsertSheet(1,119) and copies for sheets 1..119, and rows 500..619 map to m =
                // 0..119.
                if (re > 0)
                {
                    ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/fstzs.cll','');");
                    ip = re - 1;
                    ScriptBuffer.Append("cWeb.InsertSheet(1," + ip + ");");

                    for (k = 1; k < re; k++)
                    {
                        ScriptBuffer.Append("cWeb.CopySheet(" + k + ",0);");
                    }

                    for (i = j * 250; i < dt1.Rows.Count; i++)
                    {

                        m = i % 250;
                        ScriptBuffer.Append("cWeb.SetCurSheet(" + m + ");");
                        ScriptBuffer.Append("cWeb.SetCellString(2,2," + m + ",'" + JsEncode(Admissions5.SystemFramework.Tools.IsNull(Session["Dyfstzs_nd"], "").ToString()) + "年招收硕士研究生复试通知书存根'); ");
                        ScriptBuffer.Append("cWeb.SetCellString(2,3," + m + ",'" + JsEncode(dt1.Rows[i]["yxsm"].ToString()) + "'); ");
                        ScriptBuffer.Append("cWeb.SetCellString(6,3," + m + ",'" + JsEncode(dt1.Rows[i]["zymc"].ToString()) + "'); ");
                        ScriptBuffer.Append("cWeb.SetCellString(15,3," + m + ",'" + JsEncode(dt1.Rows[i]["ksbh"].ToString()) + "'); ");
                        ScriptBuffer.Append("cWeb.SetCellString(10,3," + m + ",'" + JsEncode(dt1.Rows[i]["bmh"].ToString()) + "'); ");
                        ScriptBuffer.Append("cWeb.SetCellString(20,3," + m + ",'" + JsEncode(dt1.Rows[i]["xm"].ToString()) + "'); ");


                        ScriptBuffer.Append("cWeb.SetCellString(2,5," + m + ",'" + JsEncode(Admissions5.SystemFramework.Tools.IsNull(Session["Dyfstzs_nd"], "").ToString()) + "年招收硕士研究生复试通知书'); ");

                        ScriptBuffer.Append("cWeb.SetCellString(18,7," + m + ",'" + JsEncode(dt1.Rows[i]["ksbh"].ToString()) + "'); ");
                        ScriptBuffer.Append("cWeb.SetCellString(2,8," + m + ",'" + JsEncode(dt1.Rows[i]["xm"].ToString()) + "'); ");

                        ScriptBuffer.Append("cWeb.SetCellString(8,7," + m + ",'" + JsEncode(dt1.Rows[i]["yxsm"].ToString()) + "'); ");

                        ScriptBuffer.Append("cWeb.SetCellString(13,7," + m + ",'" + JsEncode(dt1.Rows[i]["zymc"].ToString()) + "'); ");

                        if (dt2.Rows.Count > 0)
                        {
                            ScriptBuffer.Append("cWeb.SetCellString(7,13," + m + ",'" + JsEncode(dt2.Rows[0]["fssj"].ToString()) + "'); ");
                            ScriptBuffer.Append("cWeb.SetCellString(7,14," + m + ",'" + JsEncode(dt2.Rows[0]["fsdd"].ToString()) + "'); ");
                            ScriptBuffer.Append("cWeb.SetCellString(7,15," + m + ",'" + JsEncode(dt2.Rows[0]["bz"].ToString()) + "'); ");
                            ScriptBuffer.Append("cWeb.SetCellString(2,20," + m + ",'" + JsEncode(StringToAlert(dt2.Rows[0]["zysx"].ToString())) + "'); ");
                        }

                        if (dt1.Rows[i]["xlm"].ToString() == "3" || dt1.Rows[i]["kslym"].ToString() == "6" || dt1.Rows[i]["kslym"].ToString() == "7")
                        {
                            ScriptBuffer.Append("cWeb.SetCellString(2,16," + m + ",'提醒'); ");
                            ScriptBuffer.Append("cWeb.SetCellString(7,16," + m + ",'您需参加同等学力加试，具体安排请见院系复试通知！'); ");
                        }
                        else
                        {
                            ScriptBuffer.Append("cWeb.SetCellString(2,16," + m + ",''); ");
                            ScriptBuffer.Append("cWeb.SetCellString(7,16," + m + ",''); ");
                        }
                    }

                    // The remainder is previewed once after its loop, because its row count never
                    // reaches the (i + 1) % 250 trigger.
                    ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
                    ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
                }
            }

            // Clears these filter keys once the script is built.
            Session.Remove("Dyfstzs_yx");
            Session.Remove("Dyfstzs_zy");
            Session.Remove("Dyfstzs_nd");
            Session.Remove("Dyfstzs_ksbh");
            Session.Remove("Dyfstzs_mys");
        }

        /// <summary>
        /// Doubles single quotes so a session value stays inside its SQL string literal, e.g. a'b
        /// becomes a''b.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value.Replace("'", "''");
        }

        private static string JsEncode(string value)
        {
            if (value == null)
                return "";
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c < 0x20 || c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Removes CR and LF, turns double quotes into spaces and deletes single quotes, e.g. He
        /// said "hi" followed by CRLF becomes He said  hi with a trailing space.
        /// </summary>
        public string StringToAlert(string value)
        {
            string strnew=value.Replace("\n","");
            strnew=strnew.Replace("\r","");
            strnew=strnew.Replace('\"',' ');
            strnew=strnew.Replace("'","");
            return strnew;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Page_Load runs only because InitializeComponent attaches it to the Load event here,
        /// ahead of base.OnInit.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
