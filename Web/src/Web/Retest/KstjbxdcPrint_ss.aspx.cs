/*
 * Builds, on the server, a client-side script string that fills in and previews registration forms
 * for a list of candidate ids held in session. Page_Load reads the comma-separated ids and the
 * year from session. For each id it runs one SQL query through Comm().GetList and cleans the
 * single returned row with EscapeRowForScript, which relies on StringToAlert. It then appends cWeb
 * calls that write each field into a template cell. Ids are grouped into batches of 250: each
 * batch reopens the template, gets one sheet per id and ends with a print preview. The accumulated
 * printScript is the page's output, and the session list is removed once the script is built.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.Web.UI.WebControls;
namespace Web.Retest {
    /// <summary>
    /// 考生报名登记表列表打印（神硕）
    /// </summary>
    public class KstjbxdcPrint_ss : System.Web.UI.Page {
        /// <summary>
        ///打印脚本的StringBuilder变量
        /// </summary>
        protected StringBuilder printScript = new StringBuilder();
        protected System.Data.DataSet SheetData;

        #region
        /// <summary>
        /// 页面加载，生成报表打印脚本
        /// </summary>

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Without a selection in session the method returns at once and printScript stays
            // empty, so the page emits no print commands.
            if (Session["Dytjsxx"] == null) return;
            string dytjsxx;
            dytjsxx = Session["Dytjsxx"].ToString();
            string[] Jxzy;
            int s;
            int w;
            int g;
            int n;
            int i;
            int k;
            string strSql;
            string Nd;

            // Single quotes are doubled before splitting so each id can sit inside a quoted SQL
            // literal. Ids are not trimmed, so "a, b" yields " b" with its leading space. An empty
            // session string still splits into one empty id.
            Jxzy = dytjsxx.Replace("'", "''").Split(',');
            DataSet ds;
            DataSet dt;

            // The script starts by logging into the report control, and every later cWeb call in
            // printScript is appended after this one.
            printScript.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_USER','LICENSE_SERIAL');");
            strSql = "";
            // The year is quoted the same way as the ids. Session["zsnd"] must be set, since
            // ToString on a missing entry throws.
            Nd = Session["zsnd"].ToString().Replace("'", "''");
            // Splits the ids into full batches and a remainder. For 600 ids, i = 600 / 250 = 2
            // full batches (ids 0–499) and k = 600 % 250 = 100 leftover ids, which the block
            // further down handles.
            i = Jxzy.Length / 250;
            k = Jxzy.Length % 250;
            if (i > 0)
            {
                // Covers only the ids in the full batches: s runs from 0 to i*250-1, so with 600
                // ids it stops at 499.
                for (s = 0; s < i * 250; s++)
                {
                    // At s = 0, 250, 500 and so on a new batch begins, so the template is reopened
                    // and expanded before any sheet of that batch is filled.
                    if (s % 250 == 0)
                    {
                        printScript.Append("cWeb.OpenFile('../celltemplate/xntj_ss.cll','');");
                        // Requests 249 extra sheets, then emits CopySheet(w,0) for w = 1 to 249,
                        // so together with sheet 0 a batch has one sheet for each index 0–249 that
                        // SetCurSheet can target.
                        n = 250 - 1;
                        printScript.Append("cWeb.InsertSheet(1," + n + ");");
                        w = 1;
                        for (w = 1; w < 250; w++)
                            printScript.Append("cWeb.CopySheet(" + w + ",0);");
                    }
                    // g is the sheet index within the batch: id 263 lands on sheet 13 of the
                    // second batch.
                    g = s % 250;
                    printScript.Append("cWeb.SetCurSheet(" + g + ");");
                    // Reads one row per candidate from zs_sbm, joined to lookup tables through
                    // scalar subqueries. Codes outside the CASE branches give NULL, while a NULL
                    // xyjrm is treated as '0' and shown as 否.
                    strSql = "select ksbh,xm,xmpy,bmh,mz=(select mz from dm_mz where mzm=zs_sbm.mzm),";//考生编号 姓名 姓名拼音 编码号 民族
                    strSql += "csrq,case when xbm='1' then '男'  when xbm='2' then '女' end xbm,";
                    strSql += "case when hfm='0' then '未婚' when hfm='1' then '己婚' end hfm,";
                    strSql += "bklb=(select bklb from dm_bklbm where bklbm=zs_sbm.bklbm),";//出生日期  性别 婚否 报考类别
                    strSql += "ksly=(select ksly from dm_ksly where kslym=zs_sbm.kslym),";//生源地
                    strSql += "ksfs=(select ksfs from dm_ksfs where ksfsm=zs_sbm.ksfsm),";//考试方式
                    strSql += "zjhm,case when isnull(xyjrm,'0')='1' then '是' when isnull(xyjrm,'0')='0' then '否' end xyjrm,";//证件号码 是否是应届生
                    strSql += "zzmm=(select zzmm from dm_zzmm where zzmmm=zs_sbm.zzmmm),";//政治面貌
                    strSql += "zhxl=(select xl from dm_zhxl where xlm=zs_sbm.xlm),";//最高学位
                    strSql += "byny,bydwmc,byzymc,daszdw,daszdwdz,daszdwyzbm,bkdw=(select yxmc from dm_gdyxdw where yxdm=zs_sbm.bkdwdm),";//毕业时间 毕业单位名称 毕业专业名称 档案所在单位、地址、邮编
                    strSql += "bkzy=(select mc from py_zy where zydm=zs_sbm.bkzydm),yjfx=(select yjfxmc from zs_ss_yjfx where yxsh=zs_sbm.yxsm and zydm=bkzydm and yjfxm=zs_sbm.yjfxm),";//报考院系 报考专业 研究方向
                    strSql += "xxgzdw,txdz,yzbm,lxdh,dzxx,ywk1mc,ywk2mc,";//现在从事的工作 现通信地址 邮政编码 联系电话 电子信箱
                    strSql += "bkyx=(select xsmc from py_xs where xsbh=zs_sbm.yxsm),";//报考院系
                    // These three columns come from zs_ss_tjxxb, matched by year and the current
                    // id, so a candidate without an entry there gets NULL for jsyx, jszy and tjly.
                    strSql += "jsyx=(select xsmc from py_xs where xsbh=(select tjyxsm from zs_ss_tjxxb where nd='" + Nd + "' and ksbh='" + Jxzy[s] + "')),";//预计接收院系
                    strSql += "jszy=(select mc from py_zy where zydm=(select tjzydm from zs_ss_tjxxb where nd='" + Nd + "' and ksbh='" + Jxzy[s] + "')),";  //预计接收专业
                    strSql += "tjly=(select tjyy from zs_ss_tjxxb where nd='" + Nd + "' and ksbh='" + Jxzy[s] + "')," ;//推荐理由
                    // Each subject score takes the zs_ss_cscj row whose dydm matches the subject
                    // code mapped through v_ss_kskm for the same year. zfcj, further down, sums
                    // all of the candidate's scores for that year.
                    strSql += "zzcj=(select cj from zs_ss_cscj where ksbh=zs_sbm.ksbh and dydm=(select dydm from v_ss_kskm where kskmdm=zs_sbm.zzllm and nd=zs_sbm.nd) and nd=zs_sbm.nd),";//政治理论
                    strSql += "wy=(select cj from zs_ss_cscj where ksbh=zs_sbm.ksbh and dydm=(select dydm from v_ss_kskm where kskmdm=zs_sbm.wgym and nd=zs_sbm.nd) and nd=zs_sbm.nd),";//外语
                    strSql += "ywk1=(select cj from zs_ss_cscj where ksbh=zs_sbm.ksbh and dydm=(select dydm from v_ss_kskm where kskmdm=zs_sbm.ywk1m and nd=zs_sbm.nd) and nd=zs_sbm.nd),";//业务课一
                    strSql += "ywk2=(select cj from zs_ss_cscj where ksbh=zs_sbm.ksbh and dydm=(select dydm from v_ss_kskm where kskmdm=zs_sbm.ywk2m and nd=zs_sbm.nd) and nd=zs_sbm.nd),";
                    // The filter uses the id and year, and the code below treats Rows[0] as the
                    // only row; if the query returns no row, the Rows[0] reads throw.
                    strSql += "zfcj=(select sum(cj) from zs_ss_cscj where nd=zs_sbm.nd and ksbh=zs_sbm.ksbh) from zs_sbm where ksbh='" + Jxzy[s] + "' and nd='" + Nd + "'";

                    // Each id costs one database round trip, so a full batch runs 250 queries.
                    ds = new Admissions5.Component.Comm().GetList(strSql);
                    // Strips line breaks and quotes from the row's string columns before any value
                    // is placed inside a single-quoted script literal.
                    EscapeRowForScript(ds);
                    // In each SetCellString call the third argument is the sheet index g and the
                    // last is the value as a single-quoted script string. Fields not passed
                    // through JavaScriptStringEncode rely only on the earlier cleaning, and a NULL
                    // value concatenates as an empty string.
                    printScript.Append(" cWeb.SetCellString(11,3," + g + ",'" + ds.Tables[0].Rows[0]["ksbh"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,4," + g + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[0]["xm"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(12,4," + g + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[0]["xmpy"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(17,4," + g + ",'" + ds.Tables[0].Rows[0]["bmh"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,5," + g + ",'" + ds.Tables[0].Rows[0]["mz"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(12,5," + g + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[0]["csrq"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(17,5," + g + ",'" + ds.Tables[0].Rows[0]["xbm"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(19,5," + g + ",'" + ds.Tables[0].Rows[0]["hfm"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,6," + g + ",'" + ds.Tables[0].Rows[0]["bklb"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(12,6," + g + ",'" + ds.Tables[0].Rows[0]["ksly"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,7," + g + ",'" + ds.Tables[0].Rows[0]["ksfs"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(12,7," + g + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[0]["zjhm"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,8," + g + ",'" + ds.Tables[0].Rows[0]["xyjrm"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(12,8," + g + ",'" + ds.Tables[0].Rows[0]["zzmm"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,9," + g + ",'" + ds.Tables[0].Rows[0]["zhxl"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(12,9," + g + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[0]["byny"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,10," + g + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[0]["bydwmc"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,11," + g + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[0]["byzymc"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,12," + g + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[0]["daszdw"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(18,13," + g + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[0]["daszdwyzbm"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,13," + g + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[0]["daszdwdz"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,14," + g + ",'" + ds.Tables[0].Rows[0]["bkdw"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,15," + g + ",'" + ds.Tables[0].Rows[0]["bkzy"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,16," + g + ",'" + ds.Tables[0].Rows[0]["yjfx"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,17," + g + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[0]["xxgzdw"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,18," + g + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[0]["txdz"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,19," + g + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[0]["lxdh"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,20," + g + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[0]["dzxx"].ToString()) + "'); ");
                    // zfcj, zzcj and wy are written as their default text form with no encoding,
                    // and a missing score prints as an empty cell.
                    printScript.Append(" cWeb.SetCellString(5,21," + g + ",'" + ds.Tables[0].Rows[0]["zfcj"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,22," + g + ",'" + ds.Tables[0].Rows[0]["zzcj"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,23," + g + ",'" + ds.Tables[0].Rows[0]["wy"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(9,22," + g + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[0]["ywk1mc"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(9,23," + g + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[0]["ywk2mc"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(18,22," + g + ",'" + ds.Tables[0].Rows[0]["ywk1"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(18,23," + g + ",'" + ds.Tables[0].Rows[0]["ywk2"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,25," + g + ",'" + ds.Tables[0].Rows[0]["bkyx"] + "'); ");
                    // bkzy is written to two cells of the form: once here and once at 5,15.
                    printScript.Append(" cWeb.SetCellString(15,25," + g + ",'" + ds.Tables[0].Rows[0]["bkzy"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,27," + g + ",'" + ds.Tables[0].Rows[0]["jsyx"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(15,27," + g + ",'" + ds.Tables[0].Rows[0]["jszy"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,29," + g + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[0]["tjly"].ToString()) + "'); ");

                    // After the 250th id of a batch (s = 249, 499, ...) the filled workbook is
                    // previewed, before the next batch reopens the template.
                    if ((s + 1) % 250 == 0)
                    {
                        printScript.Append("cWeb.PrintSetSheetOpt(3);");
                        printScript.Append("cWeb.PrintPreview(0,0);");
                    }
                }
            }


            // Runs only when the id count is not a multiple of 250; with exactly 500 ids k is 0
            // and nothing more is emitted.
            if (k > 0)
            {
                printScript.Append("cWeb.OpenFile('../celltemplate/xntj_ss.cll','');");
                // With k = 100 this asks for 99 extra sheets and copies sheet 0 to indices 1–99,
                // matching the g = 0–99 used below.
                n = k - 1;
                printScript.Append("cWeb.InsertSheet(1," + n + ");");
                w = 1;
                for (w = 1; w < k; w++)
                    printScript.Append("cWeb.CopySheet(" + w + ",0);");
                s = i * 250;
                // Continues from the first id after the full batches, so s = 500 maps to g = 0.
                // The body repeats the batch block's query and cell mapping, so a change to one
                // must be made to both.
                for (s = i * 250; s < Jxzy.Length; s++)
                {
                    g = s % 250;
                    printScript.Append("cWeb.SetCurSheet(" + g + ");");
                    strSql = "select ksbh,xm,xmpy,bmh,mz=(select mz from dm_mz where mzm=zs_sbm.mzm),";
                    strSql += "csrq,case when xbm='1' then '男'  when xbm='2' then '女' end xbm,";
                    strSql += "case when hfm='0' then '未婚' when hfm='1' then '己婚' end hfm,";
                    strSql += "bklb=(select bklb from dm_bklbm where bklbm=zs_sbm.bklbm),";
                    strSql += "ksly=(select ksly from dm_ksly where kslym=zs_sbm.kslym),";
                    strSql += "ksfs=(select ksfs from dm_ksfs where ksfsm=zs_sbm.ksfsm),";
                    strSql += "zjhm,case when isnull(xyjrm,'0')='1' then '是' when isnull(xyjrm,'0')='0' then '否' end xyjrm,";
                    strSql += "zzmm=(select zzmm from dm_zzmm where zzmmm=zs_sbm.zzmmm),";
                    strSql += "zhxl=(select xl from dm_zhxl where xlm=zs_sbm.xlm),";
                    strSql += "byny,bydwmc,byzymc,daszdw,daszdwdz,daszdwyzbm,bkdw=(select yxmc from dm_gdyxdw where yxdm=zs_sbm.bkdwdm),";
                    strSql += "bkzy=(select mc from py_zy where zydm=zs_sbm.bkzydm),yjfx=(select yjfxmc from zs_ss_yjfx where yxsh=zs_sbm.yxsm and zydm=bkzydm and yjfxm=zs_sbm.yjfxm),";
                    strSql += "xxgzdw,txdz,yzbm,lxdh,dzxx,ywk1mc,ywk2mc,";
                    strSql += "bkyx=(select xsmc from py_xs where xsbh=zs_sbm.yxsm),";//报考院系

                    strSql += "jsyx=(select xsmc from py_xs where xsbh=(select tjyxsm from zs_ss_tjxxb where nd='" + Nd + "' and ksbh='" + Jxzy[s] + "')),";   //预计接收院系
                    strSql += "jszy=(select mc from py_zy where zydm=(select tjzydm from zs_ss_tjxxb where nd='" + Nd + "' and ksbh='" + Jxzy[s] + "')),";   //预计接收专业
                    strSql += "tjly=(select tjyy from zs_ss_tjxxb where nd='" + Nd + "' and ksbh='" + Jxzy[s] + "'),";
                    strSql += "zzcj=(select cj from zs_ss_cscj where ksbh=zs_sbm.ksbh and dydm=(select dydm from v_ss_kskm where kskmdm=zs_sbm.zzllm and nd=zs_sbm.nd) and nd=zs_sbm.nd),";
                    strSql += "wy=(select cj from zs_ss_cscj where ksbh=zs_sbm.ksbh and dydm=(select dydm from v_ss_kskm where kskmdm=zs_sbm.wgym and nd=zs_sbm.nd) and nd=zs_sbm.nd),";
                    strSql += "ywk1=(select cj from zs_ss_cscj where ksbh=zs_sbm.ksbh and dydm=(select dydm from v_ss_kskm where kskmdm=zs_sbm.ywk1m and nd=zs_sbm.nd) and nd=zs_sbm.nd),";
                    strSql += "ywk2=(select cj from zs_ss_cscj where ksbh=zs_sbm.ksbh and dydm=(select dydm from v_ss_kskm where kskmdm=zs_sbm.ywk2m and nd=zs_sbm.nd) and nd=zs_sbm.nd),";
                    strSql += "zfcj=(select sum(cj) from zs_ss_cscj where nd=zs_sbm.nd and ksbh=zs_sbm.ksbh) from zs_sbm where ksbh='" + Jxzy[s] + "' and nd='" + Nd + "'";
                    // Same query and cleaning as in the batch block; dt holds the single candidate
                    // row.
                    dt = new Admissions5.Component.Comm().GetList(strSql);
                    EscapeRowForScript(dt);
                    printScript.Append(" cWeb.SetCellString(11,3," + g + ",'" + dt.Tables[0].Rows[0]["ksbh"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,4," + g + ",'" + HttpUtility.JavaScriptStringEncode(dt.Tables[0].Rows[0]["xm"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(12,4," + g + ",'" + HttpUtility.JavaScriptStringEncode(dt.Tables[0].Rows[0]["xmpy"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(17,4," + g + ",'" + dt.Tables[0].Rows[0]["bmh"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,5," + g + ",'" + dt.Tables[0].Rows[0]["mz"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(12,5," + g + ",'" + HttpUtility.JavaScriptStringEncode(dt.Tables[0].Rows[0]["csrq"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(17,5," + g + ",'" + dt.Tables[0].Rows[0]["xbm"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(19,5," + g + ",'" + dt.Tables[0].Rows[0]["hfm"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,6," + g + ",'" + dt.Tables[0].Rows[0]["bklb"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(12,6," + g + ",'" + dt.Tables[0].Rows[0]["ksly"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,7," + g + ",'" + dt.Tables[0].Rows[0]["ksfs"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(12,7," + g + ",'" + HttpUtility.JavaScriptStringEncode(dt.Tables[0].Rows[0]["zjhm"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,8," + g + ",'" + dt.Tables[0].Rows[0]["xyjrm"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(12,8," + g + ",'" + dt.Tables[0].Rows[0]["zzmm"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,9," + g + ",'" + dt.Tables[0].Rows[0]["zhxl"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(12,9," + g + ",'" + HttpUtility.JavaScriptStringEncode(dt.Tables[0].Rows[0]["byny"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,10," + g + ",'" + HttpUtility.JavaScriptStringEncode(dt.Tables[0].Rows[0]["bydwmc"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,11," + g + ",'" + HttpUtility.JavaScriptStringEncode(dt.Tables[0].Rows[0]["byzymc"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,12," + g + ",'" + HttpUtility.JavaScriptStringEncode(dt.Tables[0].Rows[0]["daszdw"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(18,13," + g + ",'" + HttpUtility.JavaScriptStringEncode(dt.Tables[0].Rows[0]["daszdwyzbm"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,13," + g + ",'" + HttpUtility.JavaScriptStringEncode(dt.Tables[0].Rows[0]["daszdwdz"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,14," + g + ",'" + dt.Tables[0].Rows[0]["bkdw"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,15," + g + ",'" + dt.Tables[0].Rows[0]["bkzy"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,16," + g + ",'" + dt.Tables[0].Rows[0]["yjfx"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,17," + g + ",'" + HttpUtility.JavaScriptStringEncode(dt.Tables[0].Rows[0]["xxgzdw"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,18," + g + ",'" + HttpUtility.JavaScriptStringEncode(dt.Tables[0].Rows[0]["txdz"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,19," + g + ",'" + HttpUtility.JavaScriptStringEncode(dt.Tables[0].Rows[0]["lxdh"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,20," + g + ",'" + HttpUtility.JavaScriptStringEncode(dt.Tables[0].Rows[0]["dzxx"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,21," + g + ",'" + dt.Tables[0].Rows[0]["zfcj"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,22," + g + ",'" + dt.Tables[0].Rows[0]["zzcj"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,23," + g + ",'" + dt.Tables[0].Rows[0]["wy"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(9,22," + g + ",'" + HttpUtility.JavaScriptStringEncode(dt.Tables[0].Rows[0]["ywk1mc"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(9,23," + g + ",'" + HttpUtility.JavaScriptStringEncode(dt.Tables[0].Rows[0]["ywk2mc"].ToString()) + "'); ");
                    printScript.Append(" cWeb.SetCellString(18,22," + g + ",'" + dt.Tables[0].Rows[0]["ywk1"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(18,23," + g + ",'" + dt.Tables[0].Rows[0]["ywk2"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,25," + g + ",'" + dt.Tables[0].Rows[0]["bkyx"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(15,25," + g + ",'" + dt.Tables[0].Rows[0]["bkzy"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,27," + g + ",'" + dt.Tables[0].Rows[0]["jsyx"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(15,27," + g + ",'" + dt.Tables[0].Rows[0]["jszy"] + "'); ");
                    printScript.Append(" cWeb.SetCellString(5,29," + g + ",'" + HttpUtility.JavaScriptStringEncode(dt.Tables[0].Rows[0]["tjly"].ToString()) + "'); ");
                }
                // The remainder workbook is previewed once, after all its sheets are filled.
                printScript.Append("cWeb.PrintSetSheetOpt(3);");
                printScript.Append("cWeb.PrintPreview(0,0);");
            }
            // Clears the selection, so a reload or postback of this page emits no print script
            // until a new list is stored.
            Session.Remove("Dytjsxx");

        }
        #endregion
        //字符串转换

        #region StringToAlert
        public string StringToAlert(string value)
        {
            // Removes LF and CR, turns double quotes into spaces and drops single quotes, so the
            // result fits on one line inside a quoted script string: "O'Neil\r\n" becomes "ONeil".
            // A null value throws here, which is why EscapeRowForScript skips null fields.
            string ret = value.Replace("\n", "");
            ret = ret.Replace("\r", "");
            ret = ret.Replace('"', ' ');
            ret = ret.Replace("'", "");
            return ret;
        }
        #endregion

        /// <summary>
        /// Cleans, in place, the first row of the first table, and only its string columns that
        /// hold a value; numeric and date columns and DBNull fields are left as they are.
        /// </summary>
        private void EscapeRowForScript(DataSet data)
        {
            DataRow row = data.Tables[0].Rows[0];
            foreach (DataColumn col in data.Tables[0].Columns)
            {
                // The IsNull check keeps DBNull out of the string cast and StringToAlert, both of
                // which would fail on it.
                if (col.DataType == typeof(string) && !row.IsNull(col))
                {
                    // Clearing ReadOnly lets the assignment below store the cleaned value, and
                    // MaxLength -1 removes any length limit set on the column.
                    col.ReadOnly = false;
                    col.MaxLength = -1;
                    row[col] = StringToAlert((string)row[col]);
                }
            }
        }

        #region
        /// <summary>
        /// InitializeComponent attaches Page_Load to Load, so it runs in the Load phase of the page
        /// lifecycle.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            // base.OnInit then raises Init for any other handlers attached to the page.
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
