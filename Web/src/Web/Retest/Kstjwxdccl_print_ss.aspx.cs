/*
 * Builds a client-side printing script for candidate forms and does nothing else on the server.
 * Page_Load reads the year and a comma-separated list of candidate numbers from session. It loads
 * the unit details once. For each candidate it queries the details and scores, then appends the
 * calls that fill one sheet of a report template. The finished script is kept in PrintScript.
 * JsText and StringToAlert make each value fit inside a single-quoted script literal.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Admissions5.Common;

namespace Web.Retest
{
    public class Kstjwxdccl_print_ss : System.Web.UI.Page
    {
    
        /// <summary>
        /// Collects the cWeb statements in the order they must run: login, open the template,
        /// create the sheets, fill each sheet, then preview.
        /// </summary>
        protected System.Text.StringBuilder PrintScript = new StringBuilder();


        private void Page_Load(object sender, System.EventArgs e)
        {
            int j,l,n;
            string strsql = "";
            // Single quotes are doubled because the year is pasted into SQL string literals
            // further down.
            string nd = Session["zsnd"].ToString().Replace("'", "''");
            // One entry per candidate number, and each entry gets its own sheet. For example,
            // "A,B,C" becomes three sheets, numbered 0 to 2.
            string ksbh = Session["Dywxtjsxx"].ToString();
            string[] sksbh;
            System.Data.DataTable dt;
            System.Data.DataTable dt1;
            sksbh = ksbh.Split(',');

            PrintScript.Append("  cWeb.Login( '东软通用报表系统','','LICENSE_USER','LICENSE_KEY');");
            //查询单位信息
            dt = (new Admissions5.Component.Comm()).GetList("select dwdm,dwmc,dwdm+'_'+right(zsnd,2)+'_' nd from zs_dwxx").Tables[0];

            PrintScript.Append("cWeb.OpenFile('../celltemplate/tjwxb.cll','');");

            // With three candidates, n is 2. InsertSheet(1,2) adds two sheets, and CopySheet(1,0)
            // and CopySheet(2,0) copy the layout of sheet 0 into each of them. A single candidate
            // uses the template's sheet 0 as it is.
            if (sksbh.Length > 1)
            {
                n = sksbh.Length - 1;
                PrintScript.Append("cWeb.InsertSheet(1," + n + ");");
            }
            for (n = 1; n < sksbh.Length; n++)
                PrintScript.Append("cWeb.CopySheet(" + n + ",0);");
            for (j = 0; j < sksbh.Length; j++)
            {
                // Every SetCellString call below passes j as its third argument, so the values
                // land on this candidate's sheet.
                PrintScript.Append("cWeb.SetCurSheet(" + j + ");");
                // zf is the sum of the four scores, with null or negative scores counted as 0. For
                // example, zzll 60, wgy null, ywk1 -1 and ywk2 80 give zf 140.
                strsql = "select *,case when isnull(zzll,0)<0 then 0 else isnull(zzll,0) end";
                strsql = strsql + "+case when isnull(wgy,0)<0 then 0 else isnull(wgy,0) end+case when isnull(ywk1,0)<0 then 0 else isnull(ywk1,0) end";
                strsql = strsql + "+case when isnull(ywk2,0)<0 then 0 else isnull(ywk2,0) end  zf from ";
                strsql = strsql + " ( select a.xm,case when a.xbm='1' then '男' else '女'end xb,mz=(select mz from dm_mz where mzm=a.mzm),a.bmh,a.ksbh,";
                strsql = strsql + "a.zjhm,ksfs=(select ksfs from dm_ksfs where ksfsm=a.ksfsm),a.lxdh,zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
                strsql = strsql + "bkzy=(select mc from py_zy where zydm=a.bkzydm),zhxl=(select xl from dm_zhxl where xlm=a.xlm),";
                strsql = strsql + "a.bydwmc,a.byzymc,a.daszdw,a.daszdwdz,a.daszdwyzbm,";
                strsql = strsql + "zhxw=(select xw from dm_zhxw where xwm=a.xwm),a.jlcf,";
                strsql = strsql + "wgymc=(select kskmmc from v_ss_kskm where kskmdm=a.wgym and nd='" + nd + "'),";
                strsql = strsql + "ywk1mc=(select kskmmc from v_ss_kskm where kskmdm=a.ywk1m and nd='" + nd + "'),";
                strsql = strsql + "ywk2mc=(select kskmmc from v_ss_kskm where kskmdm=a.ywk2m and nd='" + nd + "'),";
                strsql = strsql + "zzll=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='1'),";
                strsql = strsql + "wgy=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='2'),";
                strsql = strsql + "ywk1=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and dydm='3'),";
                // The fourth score is taken from a row whose dydm is either 4 or 5.
                strsql = strsql + "ywk2=(select cj from zs_ss_cscj where nd=a.nd and ksbh=a.ksbh and (dydm='4' or dydm='5')),";
                strsql = strsql + "b.tjdwdm,tjdw=(select dwmc from zs_yzdw where dwdm=b.tjdwdm)";
                // The candidate number gets the same quote doubling as the year before it is
                // embedded in the query.
                strsql = strsql + " from zs_sbm a,zs_ss_tjxxb b where a.ksbh=b.ksbh and a.nd='" + nd + "' and a.ksbh='" + sksbh[j].Replace("'", "''") + "') c";
                strsql = strsql + " order by c.tjdwdm,c.ksbh";

                //执行考生信息的查询
                dt1 = (new Admissions5.Component.Comm()).GetList(strsql).Tables[0];


                // Only the first row of the result is read. JsText escapes each value so it cannot
                // end the single-quoted literal early.
                PrintScript.Append("cWeb.SetCellString(3,3," + j + ",'" + JsText(dt1.Rows[0]["xm"]) + "'); ");
                PrintScript.Append("cWeb.SetCellString(5,3," + j + ",'" + JsText(dt1.Rows[0]["xb"]) + "'); ");
                PrintScript.Append("cWeb.SetCellString(7,3," + j + ",'" + JsText(dt1.Rows[0]["mz"]) + "'); "); //民族
                PrintScript.Append("cWeb.SetCellString(3,4," + j + ",'" + JsText(dt1.Rows[0]["bmh"]) + "'); "); //报名号
                PrintScript.Append("cWeb.SetCellString(6,4," + j + ",'" + JsText(dt1.Rows[0]["ksbh"]) + "'); ");
                PrintScript.Append("cWeb.SetCellString(3,5," + j + ",'" + JsText(dt1.Rows[0]["zjhm"]) + "'); ");
                PrintScript.Append("cWeb.SetCellString(7,5," + j + ",'" + JsText(dt1.Rows[0]["ksfs"]) + "'); ");
                PrintScript.Append("cWeb.SetCellString(3,6," + j + ",'" + JsText(dt1.Rows[0]["lxdh"]) + "'); "); //电话
                PrintScript.Append("cWeb.SetCellString(7,6," + j + ",'" + JsText(dt1.Rows[0]["zzmm"]) + "'); "); //政治面貌
                PrintScript.Append("cWeb.SetCellString(5,1," + j + ",'" + JsText(dt1.Rows[0]["tjdwdm"]) + "'); ");
                PrintScript.Append("cWeb.SetCellString(7,1," + j + ",'" + JsText(dt1.Rows[0]["tjdw"]) + "'); ");

                // The unit name comes from the first row of the unit query, so every sheet shows
                // the same value.
                PrintScript.Append("cWeb.SetCellString(3,7," + j + ",'" + JsText(dt.Rows[0]["dwmc"]) + "'); ");//报名地区
                PrintScript.Append("cWeb.SetCellString(7,7," + j + ",'" + JsText(dt1.Rows[0]["bkzy"]) + "'); ");

                PrintScript.Append("cWeb.SetCellString(3,8," + j + ",'" + JsText(dt1.Rows[0]["daszdw"]) + "'); ");
                PrintScript.Append("cWeb.SetCellString(3,9," + j + ",'" + JsText(dt1.Rows[0]["daszdwdz"]) + "'); ");
                PrintScript.Append("cWeb.SetCellString(8,9," + j + ",'" + JsText(dt1.Rows[0]["daszdwyzbm"]) + "'); ");
                PrintScript.Append("cWeb.SetCellString(3,10," + j + ",'" + JsText(dt1.Rows[0]["bydwmc"]) + "'); ");
                PrintScript.Append("cWeb.SetCellString(3,11," + j + ",'" + JsText(dt1.Rows[0]["byzymc"]) + "'); ");
                PrintScript.Append("cWeb.SetCellString(8,10," + j + ",'" + JsText(dt1.Rows[0]["zhxl"]) + "'); ");
                PrintScript.Append("cWeb.SetCellString(8,11," + j + ",'" + JsText(dt1.Rows[0]["zhxw"]) + "'); ");
                // The remarks field is stripped of line breaks and quotes first, then encoded like
                // the other values.
                PrintScript.Append("cWeb.SetCellString(3,12," + j + ",'" + HttpUtility.JavaScriptStringEncode(StringToAlert(dt1.Rows[0]["jlcf"].ToString())) + "'); ");
                PrintScript.Append("cWeb.SetCellString(4,19," + j + ",'" + JsText(dt1.Rows[0]["wgymc"]) + "'); ");
                PrintScript.Append("cWeb.SetCellString(5,19," + j + ",'" + JsText(dt1.Rows[0]["ywk1mc"]) + "'); ");
                PrintScript.Append("cWeb.SetCellString(7,19," + j + ",'" + JsText(dt1.Rows[0]["ywk2mc"]) + "'); ");
                PrintScript.Append("cWeb.SetCellString(3,20," + j + ",'" + JsText(dt1.Rows[0]["zzll"]) + "'); ");
                PrintScript.Append("cWeb.SetCellString(4,20," + j + ",'" + JsText(dt1.Rows[0]["wgy"]) + "'); ");
                PrintScript.Append("cWeb.SetCellString(5,20," + j + ",'" + JsText(dt1.Rows[0]["ywk1"]) + "'); ");
                PrintScript.Append("cWeb.SetCellString(7,20," + j + ",'" + JsText(dt1.Rows[0]["ywk2"]) + "'); ");
                PrintScript.Append("cWeb.SetCellString(3,21," + j + ",'" + JsText(dt1.Rows[0]["zf"]) + "'); ");
                
                
                // The photo name is the nd column of the unit row followed by bmh. For example,
                // dwdm "10" with zsnd ending "23" gives nd "10_23_", and bmh "7" then gives
                // "10_23_7.jpg". When that file is absent, the image cell stays empty.
                if (System.IO.File.Exists(Server.MapPath("../photo/" + dt.Rows[0]["nd"].ToString().Trim() + dt1.Rows[0]["bmh"].ToString() + ".jpg")))
                {
                    PrintScript.Append("photo=cWeb.AddImage('../Photo/" + HttpUtility.JavaScriptStringEncode(dt.Rows[0]["nd"].ToString().Trim() + dt1.Rows[0]["bmh"].ToString()) + ".jpg');");
                    PrintScript.Append("cWeb.SetCellImage(8,3," + j + ",photo,1,1,1); ");
                }
            }

            
            // These two calls run once, after all sheets are filled, so the preview shows every
            // candidate.
            PrintScript.Append("cWeb.PrintSetSheetOpt(3);");
            PrintScript.Append("cWeb.PrintPreview(0,0);");


        }

        

        /// <summary>
        /// 转换字符串至alert会提示的格式
        /// </summary>
        /// <returns></returns>
        private static string JsText(object value)
        {
            // A DBNull column becomes an empty string through ToString. Surrounding whitespace is
            // trimmed before encoding.
            return HttpUtility.JavaScriptStringEncode(value.ToString().Trim());
        }

        /// <summary>
        /// Carriage returns and line feeds are removed, double quotes become spaces, and single
        /// quotes are dropped. For example, "a\r\n\"b'" becomes "a b".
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
            // Page_Load is attached to Load in InitializeComponent, before the base OnInit runs.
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
