/*
 * Builds a client-side script that prints address labels for applicants in zs_sbm, eight labels
 * per sheet. Page_Load reads the filter values that the calling page left in session. It then
 * builds either a filtered union query or a query over an explicit list of IDs, and runs it
 * through Comm.GetList. From the result it appends cWeb calls to ScriptBuffer that open a cell
 * template, add sheets and fill each label. SqlQuote is applied to session text before that text
 * is placed in SQL literals.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Web.Retest
{
    public class Dytxdzbq_ss_print : System.Web.UI.Page
    {
        /// <summary>
        /// Collects the JavaScript statements for the cWeb object in the order they must run; it
        /// stays empty when the year key is absent.
        /// </summary>
        protected System.Text.StringBuilder ScriptBuffer = new System.Text.StringBuilder();

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (Session["Dyfstzs_nd"] == null) return;
            System.Data.DataSet ds;
            int i, j;
            int row = 2, col = 2, k = 0;
            string strWhere = "";
            // Every session key read here is set by the calling page and removed below; without
            // them nothing is printed.
            string nd = Session["Dyfstzs_nd"].ToString();
            string check = Session["Dyfstzs_Check"].ToString();
            // Each text value goes through SqlQuote because it is concatenated into single-quoted
            // SQL literals below.
            string yx = SqlQuote(Session["Dyfstzs_yx"].ToString());
            string zy = SqlQuote(Session["Dyfstzs_zy"].ToString());
            string ksbh = SqlQuote(Session["Dyfstzs_ksbh"].ToString());
            string ksfs = SqlQuote(Session["Dyfstzs_ksfs"].ToString());
            // The login call is appended first so it comes before every other cWeb call in the
            // buffer.
            ScriptBuffer.Append("  cWeb.Login( '东软通用报表系统','','YOUR_SERIAL','YOUR_LICENSE_KEY');");

            if (check == "1")
            {
                // Unions two sets for the year held in zs_dwxx. Rows with ksfsm other than '22'
                // and fsbj '1' get px '1' and take px1 from the last five characters of ksbh. Rows
                // with ksfsm '22' get px '0' and px1 of '1' plus the last four characters. Under
                // the final order, the '22' rows sort first within one yxsm.
                strWhere += "select * from((select a.ksbh,a.xm,yxmc=(select xsmc from py_xs where xsbh=a.yxsm),zymc=(select mc from py_zy where zydm=a.bkzydm),";
                strWhere += "a.txdz,a.yzbm,'1' px,right(a.ksbh,5) px1,a.ksfsm,a.yxsm,a.bkzydm,a.zxjh";
                strWhere += " from zs_sbm a ";
                strWhere += "where a.nd=(select zsnd from zs_dwxx) and fsbj='1'";
                if (yx != "") strWhere = strWhere + " and a.yxsm='" + yx + "'";
                if (zy != "") strWhere = strWhere + " and a.bkzydm='" + zy + "'";
                strWhere += " and a.ksfsm<>'22')";
                strWhere += " union ";
                strWhere += "(select a.ksbh,a.xm,xsmc=(select xsmc from py_xs where xsbh=a.yxsm),zymc=(select mc from py_zy where zydm=a.bkzydm),";
                strWhere += "a.txdz,a.yzbm,";
                strWhere += "'0' px,'1'+right(a.ksbh,4) px1,a.ksfsm,a.yxsm,a.bkzydm,a.zxjh ";
                strWhere += " from zs_sbm a where 1=1";
                if (yx != "") strWhere = strWhere + " and a.yxsm='" + yx + "'";
                if (zy != "") strWhere = strWhere + " and a.bkzydm='" + zy + "'";
                strWhere += " and a.nd=(select zsnd from zs_dwxx) and  a.ksfsm='22')) c where 1=1";
                // 'my' keeps every row except ksfsm '22'; '30' keeps rows whose zxjh is '4',
                // treating null as '0'; any other value must equal ksfsm.
                if (ksfs != "my")
                    if (ksfs == "30") strWhere += " and isnull(c.zxjh,'0')='4'";
                    else strWhere = strWhere + " and c.ksfsm='" + ksfs + "'";
                else strWhere += " and c.ksfsm<>'22'";
                // The search text matches ksbh exactly or any part of xm.
                if (ksbh.Trim() != "")
                {
                    strWhere = strWhere + " and (c.ksbh='" + ksbh + "' or c.xm like'%" + ksbh + "%')";
                }
                strWhere += "  order by c.yxsm,c.px,c.ksfsm,c.bkzydm,c.px1";
            }
            else
            {
                // Each selected ID is quoted and joined with commas, so {A, B} gives 'A','B' once
                // the trailing comma is cut. The array needs at least one item, since an empty one
                // makes Substring get length -1 and throw.
                string[] sID = (string[])Session["Dyfstzs_sID"];
                string tmpID = "";
                for (i = 0; i < sID.Length; i++)
                    tmpID = tmpID + "'" + SqlQuote(sID[i].ToString()) + "',";
                tmpID = tmpID.Substring(0, tmpID.Length - 1);
                strWhere += "select a.txdz,a.yzbm,a.xm";
                strWhere += " from zs_sbm a where a.nd=(select zsnd from zs_dwxx)";
                strWhere = strWhere + " and a.ksbh in(" + tmpID + ")";
            }
            Admissions5.Component.Comm comm = new Admissions5.Component.Comm();
            ds = comm.GetList(strWhere);

            // With no rows no template is opened, so only the login call is emitted.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ScriptBuffer.Append("cWeb.OpenFile('../celltemplate/fstzsdzbq_ss.cll','');");
                // The sheet count is rows/8 rounded up. For 20 rows tmpPage is 2 and tmpj is 4, so
                // InsertSheet(1,2) plus CopySheet for 1 and 2 are emitted, covering sheets 0 to 2.
                // For 16 rows tmpPage drops to 1, and one CopySheet is emitted.
                int tmpPage = ds.Tables[0].Rows.Count / 8;
                int tmpj = ds.Tables[0].Rows.Count % 8;
                if (tmpj > 0)
                {
                    if (tmpPage > 0) ScriptBuffer.Append("cWeb.InsertSheet(1," + tmpPage + ");");
                    for (j = 1; j < ds.Tables[0].Rows.Count / 8 + 1; j++) ScriptBuffer.Append("cWeb.CopySheet(" + j + ",0);");
                }
                else
                {
                    if (tmpPage > 0)
                    {
                        tmpPage--;
                        ScriptBuffer.Append("cWeb.InsertSheet(1," + tmpPage + ");");
                    }
                    for (j = 1; j < ds.Tables[0].Rows.Count / 8; j++) ScriptBuffer.Append("cWeb.CopySheet(" + j + ",0);");
                }
                for (i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Row i goes on sheet i/8, and its slot i%8 shifts the columns by 5. Row 11
                    // lands on sheet 1, slot 3, which puts the postal code at (2,17), the address
                    // at (2,18) and the name at (5,20).
                    k = i / 8;
                    ScriptBuffer.Append("cWeb.SetCurSheet(" + k + ");");
                    row = 2; col = 2 + i % 8 * 5;
                    ScriptBuffer.Append("cWeb.SetCellString(" + row + "," + col + "," + k + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[i]["yzbm"].ToString().Trim()) + "'); ");
                    row = 2; col = 3 + i % 8 * 5;
                    ScriptBuffer.Append("cWeb.SetCellString(" + row + "," + col + "," + k + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[i]["txdz"].ToString().Trim()) + "'); ");
                    row = 5; col = 5 + i % 8 * 5;
                    ScriptBuffer.Append("cWeb.SetCellString(" + row+ "," + col +  "," + k + ",'" + HttpUtility.JavaScriptStringEncode(ds.Tables[0].Rows[i]["xm"].ToString().Trim()) + "'); ");
                }
                // Print options and the preview come last, after all cells are filled.
                ScriptBuffer.Append("cWeb.PrintSetSheetOpt(3);");
                ScriptBuffer.Append("cWeb.PrintPreview(0,0);");
            }
            // Clearing the keys means a reload of this page prints nothing until the calling page
            // sets them again.
            Session.Remove("Dyfstzs_Check");
            Session.Remove("Dyfstzs_nd");
            Session.Remove("Dyfstzs_yx");
            Session.Remove("Dyfstzs_zy");
            Session.Remove("Dyfstzs_ksbh");
            Session.Remove("Dyfstzs_ksfs");
            Session.Remove("Dyfstzs_sID");
        }

        private static string SqlQuote(string value)
        {
            // Doubling single quotes keeps a value inside a SQL string literal, so O'Neil becomes
            // O''Neil; null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 处理页面提示信息
        /// </summary>
        /// <param name="value">页面属性字符串</param>
        /// <returns>处理后属性字符串</returns>
        public string StringToAlert(string value)
        {
            string fstring = value.Replace("\n", "");//将字符串转换,不显示换行
            fstring = fstring.Replace("\r", "");
            fstring = fstring.Replace('"', ' ');//将双引号替换为空格
            // Single quotes are removed outright, unlike double quotes which become spaces, so
            // a"b'c yields a bc.
            fstring = fstring.Replace("'", "");
            return fstring;
        }

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Page_Load is private and runs only through this Load handler, which OnInit registers
        /// before calling base.OnInit.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
