/*
 * Builds an environment compatibility report. On the first request, four private builders fill
 * strWebTab, strDBTab, strClientTab and strZKSCMTab with HTML table rows, and each row pairs an
 * item and its detected value with a pass or fail icon from BuildCheckHtml. The web rows come from
 * the process environment and server variables, and the database rows from two scalar queries over
 * CBase.strConn. The client rows come from the request's user agent and browser capabilities, and
 * the last set from service paths read from two configuration tables. BuildWebServerInfo is
 * exposed through AjaxPro and returns a separate table of runtime figures on demand.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxPro;
using System.Data;
using DAL;
using AdminBLL.InsInt;

namespace Web.UserDesk
{
    public partial class CheckVersion : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// Each field holds only concatenated &lt;tr&gt; rows, not a whole table. A new page
        /// instance starts them empty, so they stay empty on postbacks.
        /// </summary>
        protected string strWebTab = "";
        protected string strDBTab = "";
        protected string strClientTab = "";
        protected string strZKSCMTab = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Registration runs on every request, postbacks included, so client script can reach
            // the [AjaxMethod] BuildWebServerInfo at any time.
            AjaxPro.Utility.RegisterTypeForAjax(typeof(CheckVersion));

            if (!Page.IsPostBack)
            {
                BuildWebTab();
                BuildDBTab();
                BuildClientTab();
                BuildZKSCMTab();
            }
        }

        private void BuildWebTab()
        {
            // Environment.OSVersion.ToString() gives text such as "Microsoft Windows NT 6.1.7601
            // Service Pack 1", which is why the checks below look for "NT x.y" substrings.
            string osVersion = Environment.OSVersion.ToString();
            string serverSoftware = Request.ServerVariables["SERVER_SOFTWARE"];
            string clrVersion = Environment.Version.ToString();

            bool checkOSResult = false;
            // Only NT 6.1, 6.0 and 5.2 pass. For example, "Microsoft Windows NT 5.1.2600" leaves
            // checkOSResult false.
            if (osVersion.Contains("NT 6.1") || osVersion.Contains("NT 6.0") || osVersion.Contains("NT 5.2"))
            {
                checkOSResult = true;
            }
            // The raw string is swapped for a friendly name only after the check above has used
            // it, so this line must stay below the check.
            osVersion = GetOSNameByUserAgent(osVersion) + " " + Environment.OSVersion.ServicePack;

            bool checkServerResult = false;
            // This is a plain substring test anywhere in the text. For example,
            // "Microsoft-IIS/7.5" passes and "Microsoft-IIS/8.0" fails.
            if (serverSoftware.Contains("6.0") || serverSoftware.Contains("7.0") || serverSoftware.Contains("7.5"))
            {
                checkServerResult = true;
            }

            bool checkCLRVersion = false;
            // Environment.Version is the CLR version, matched as a substring. For example,
            // "2.0.50727.5485" passes.
            if (clrVersion.Contains("2.0"))
            {
                checkCLRVersion = true;
            }

            // The three rows are the operating system, IIS and the CLR. The middle cell shows the
            // value and the last cell shows the icon for the matching check.
            strWebTab = @"
                <tr class='Row'>
                    <td>操作系统</td>
                    <td>" + osVersion + @"</td>
                    <td>" + BuildCheckHtml(checkOSResult) + @"</td>
                </tr>
                <tr class='Row'>
                    <td>IIS</td>
                    <td>" + serverSoftware + @"</td>
                    <td>" + BuildCheckHtml(checkServerResult) + @"</td>
                </tr>
                <tr class='Row'>
                    <td>.Net CLR解析器</td>
                    <td>" + clrVersion + @"</td>
                    <td>" + BuildCheckHtml(checkCLRVersion) + @"</td>
                </tr>
            ";
        }

        private void BuildDBTab()
        {
            // @@version returns the server banner, which includes the host line (for example "...
            // on Windows NT 6.1 ..."), so the same NT substring tests are applied to the database
            // host.
            string dbEnvironment = SqlHelper.ExecuteScalar(CBase.strConn, CommandType.Text, "select @@version").ToString();

            // The first CASE branch compares the first three characters of productversion and the
            // second compares the first four. So "9.00.5000" matches "9.0" and "10.0.2531" matches
            // "10.0", while "10.50.1600" gives "10.5" and matches neither. An unmatched CASE
            // yields NULL, and under default null concatenation the whole expression is then NULL.
            string dbversionSql = @"SELECT (case when cast(SERVERPROPERTY('productversion') as  varchar(3))='9.0'
            then 'SQL SERVER 2005' when  cast(SERVERPROPERTY('productversion') as  varchar(4))='10.0' then 'SQL SERVER 2008' end) 
            +' ' + cast(SERVERPROPERTY ('productlevel') as varchar(20))
            +' ' + cast(SERVERPROPERTY ('edition') as varchar(50))";

            string dbversion = SqlHelper.ExecuteScalar(CBase.strConn, CommandType.Text, dbversionSql).ToString();

            bool checkDBScriptResult = false;
            // The check runs on the raw banner before the next line replaces dbEnvironment with a
            // friendly name.
            if (dbEnvironment.Contains("NT 6.1") || dbEnvironment.Contains("NT 6.0") || dbEnvironment.Contains("NT 5.2"))
            {
                checkDBScriptResult = true;
            }
            dbEnvironment = GetOSNameByUserAgent(dbEnvironment) + " " + Environment.OSVersion.ServicePack;

            bool checkDBVersion = false;
            // The database passes only for version 2005 or 2008 and an Enterprise or Datacenter
            // edition. ToUpper makes the match case-insensitive, so "SQL SERVER 2008 SP1 Standard
            // Edition" fails and "... Enterprise Edition" passes.
            if (dbversion.ToUpper().Contains("SQL SERVER 2005") || dbversion.ToUpper().Contains("SQL SERVER 2008"))
            {
                if (dbversion.ToUpper().Contains("ENTERPRISE") || dbversion.ToUpper().Contains("DATACENTER"))
                {
                    checkDBVersion = true;
                }
            }

            strDBTab = @"
                <tr class='Row'>
                    <td>操作系统</td>
                    <td>" + dbEnvironment + @"</td>
                    <td>" + BuildCheckHtml(checkDBScriptResult) + @"</td>
                </tr>
                <tr class='Row'>
                    <td>数据库</td>
                    <td>" + dbversion + @"</td>
                    <td>" + BuildCheckHtml(checkDBVersion) + @"</td>
                </tr>
            ";
        }

        private void BuildZKSCMTab()
        {
            // Gathers every non-empty ServicePath from both tables. DISTINCT removes duplicates,
            // so each endpoint gets one row.
            string sql = @"select distinct ServicePath from (
            select ServicePath from G_S_InsuranceType
            union all
            select ServicePath from G_S_IfInvoice_Config
            ) a where isnull(ServicePath,'')<>''";
            DataTable dt = SqlHelper.ExecuteDataset(CBase.strConn, CommandType.Text, sql).Tables[0];

            foreach (DataRow dr in dt.Rows)
            {
                string path = dr["ServicePath"].ToString();
                string info = Insur_Base.Get_InsuranceDLL_Info(path);

                string moudleStr = "";
                if (info != "")
                {
                    // The info text is read as "|"-separated key:value entries. Adding a trailing
                    // "|" makes Split yield a final empty element, which the loop skips by
                    // stopping at Length - 1. For example, "A:1.0|B:2.0" becomes
                    // ["A:1.0","B:2.0",""], which builds "  1.0  |  2.0  |".
                    info += "|";
                    string[] infoArr = info.Split('|');
                    for (int i = 0; i < infoArr.Length - 1; i++)
                    {
                        string[] singleInfo = infoArr[i].Split(':');
                        // Only the part after the first ":" is kept. An entry with no ":" makes
                        // singleInfo[1] throw IndexOutOfRangeException.
                        moudleStr += "  " + singleInfo[1] + "  |";
                    }
                    if (moudleStr != "")
                    {
                        // Drops the final "|", so "  1.0  |  2.0  |" becomes "  1.0  |  2.0  ".
                        moudleStr = moudleStr.Substring(0, moudleStr.Length - 1);
                    }
                }

                strZKSCMTab += @"<tr class='Row'>
                    <td>" + path.Replace("http://", "") + @"</td>
                    <td>" + moudleStr + @"</td>
                    <td>" + BuildCheckHtml((moudleStr != "")) + @"</td>
                </tr>";
            }
        }

        private void BuildClientTab()
        {
            string userAgent = Request.UserAgent;
            string clientOSInfo = GetOSNameByUserAgent(userAgent);
            // Browser name and version are joined with no separator. For example, "IE" + "8.0"
            // gives "IE8.0", so the "IE8" test below matches.
            string clientBrowser = Request.Browser.Browser + Request.Browser.Version;
            // The text means "supported" or "not supported", chosen from the same capability
            // booleans used by the row icons.
            string clientActiveXControls = Request.Browser.ActiveXControls ? "支持" : "不支持";
            string clientCookies = Request.Browser.Cookies ? "支持" : "不支持";
            string clientCSS = Request.Browser.SupportsCss ? "支持" : "不支持";
            string clientXmlHttp = Request.Browser.SupportsXmlHttp ? "支持" : "不支持";

            bool checkClientOS = false;
            // Any mapped Windows name passes. Mac, Linux and the unknown result "未知" fail.
            if (clientOSInfo.ToUpper().Contains("WINDOWS"))
            {
                checkClientOS = true;
            }
            bool checkClientBrowser = false;
            // IE6 through IE9 pass by substring. For example, "IE7.0" passes and "IE10.0" fails.
            if (clientBrowser.Contains("IE6") || clientBrowser.Contains("IE7") || clientBrowser.Contains("IE8") || clientBrowser.Contains("IE9"))
            {
                checkClientBrowser = true;
            }
            if (clientBrowser.Contains("IE8") || clientBrowser.Contains("IE9"))  //IE8,IE9需开启兼容模式
            {
                // The suffix is added after the pass check, so it changes only the displayed text.
                clientBrowser += " (需开启兼容模式)";
            }

            strClientTab = @"
                <tr class='Row'>
                    <td>操作系统</td>
                    <td>" + clientOSInfo + @"</td>
                    <td>" + BuildCheckHtml(checkClientOS) + @"</td>
                </tr>
                <tr class='Row'>
                    <td>浏览器</td>
                    <td>" + clientBrowser + @"</td>
                    <td>" + BuildCheckHtml(checkClientBrowser) + @"</td>
                </tr>
                <tr class='Row'>
                    <td>ActiveX</td>
                    <td>" + clientActiveXControls + @"</td>
                    <td>" + BuildCheckHtml(Request.Browser.ActiveXControls) + @"</td>
                </tr>
                <tr class='Row'>
                    <td>Cookies</td>
                    <td>" + clientCookies + @"</td>
                    <td>" + BuildCheckHtml(Request.Browser.Cookies) + @"</td>
                </tr>
                <tr class='Row'>
                    <td>CSS</td>
                    <td>" + clientCSS + @"</td>
                    <td>" + BuildCheckHtml(Request.Browser.SupportsCss) + @"</td>
                </tr>
                <tr class='Row'>
                    <td>XmlHttp</td>
                    <td>" + clientXmlHttp + @"</td>
                    <td>" + BuildCheckHtml(Request.Browser.SupportsXmlHttp) + @"</td>
                </tr>
            ";
        }

        /// <summary>
        /// Returns one of two fixed image tags, the first for true and the second for false. Their
        /// paths are relative to this page's folder.
        /// </summary>
        private string BuildCheckHtml(bool checkResult)
        {
            string strImg = "";
            if (checkResult)
            {
                strImg = "<img src='../image/gridbutton/shenhe.gif' />";
            }
            else
            {
                strImg = "<img src='../image/gridbutton/delete2.gif' />";
            }
            return strImg;
        }

        private string GetOSNameByUserAgent(string userAgent)
        {
            string os = "未知";

            if (userAgent.Contains("NT 6.1"))
                os = "Windows 7/Server 2008 R2";
            else if (userAgent.Contains("NT 6.0"))
                os = "Windows Vista/Server 2008";
            else if (userAgent.Contains("NT 5.2"))
                os = "Windows Server 2003";
            else if (userAgent.Contains("NT 5.1"))
                os = "Windows XP";
            else if (userAgent.Contains("NT 5"))
                os = "Windows 2000";
            else if (userAgent.Contains("NT 4"))
                os = "Windows NT4";
            else if (userAgent.Contains("Me"))
                os = "Windows Me";
            else if (userAgent.Contains("98"))
                os = "Windows 98";
            else if (userAgent.Contains("95"))
                os = "Windows 95";
            else if (userAgent.Contains("Mac"))
                os = "Mac";
            else if (userAgent.Contains("Unix"))
                os = "UNIX";
            else if (userAgent.Contains("Linux"))
                os = "Linux";
            else if (userAgent.Contains("SunOS"))
                os = "SunOS";

            return os;
        }

        /// <summary>
        /// Called from the browser through AjaxPro. It returns the whole table as HTML, and on any
        /// exception it returns ex.ToString() instead, so the caller always gets a string.
        /// </summary>
        [AjaxMethod]
        public string BuildWebServerInfo()
        {
            try
            {
                // These environment variables may be absent. A null value joins into the HTML as
                // empty text.
                string NUMBER_OF_PROCESSORS = Environment.GetEnvironmentVariable("NUMBER_OF_PROCESSORS");
                string PROCESSOR_IDENTIFIER = Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER");
                // Counts the items in the current session and application state, and falls back to
                // "0" when either object is unavailable.
                string CurrentSiteSessionCount = System.Web.HttpContext.Current.Session == null ? "0" : System.Web.HttpContext.Current.Session.Contents.Count.ToString();
                string CurrentSiteAppCount = System.Web.HttpContext.Current.Application == null ? "0" : System.Web.HttpContext.Current.Application.Contents.Count.ToString();
                // TickCount is milliseconds since boot, converted to hours. For example, 7,200,000
                // gives "2.00". Being an int, it wraps negative after about 24.9 days.
                string MachineRunningTime = (Environment.TickCount / 1000.0 / 3600).ToString("N2");
                string ProcessStartTime = System.Diagnostics.Process.GetCurrentProcess().StartTime.ToString();
                // Total processor time of this process in seconds, formatted with no decimals.
                string ProcessUseCPUTime = System.Diagnostics.Process.GetCurrentProcess().TotalProcessorTime.TotalSeconds.ToString("N0");
                // GC.GetTotalMemory(false) reads managed heap bytes without forcing a collection.
                // For example, 52,428,800 bytes gives "50.00M".
                string ProcessUserMemory = (GC.GetTotalMemory(false) / (1024.0 * 1024.0)).ToString("N2") + "M";
                // WorkingSet64 is the process's physical memory in bytes, converted to MB the same
                // way.
                string ProcessMemory = (System.Diagnostics.Process.GetCurrentProcess().WorkingSet64 / (1024.0 * 1024.0)).ToString("N2") + "M";

                string strHtml = @"
                <table id='tab_web_detail' class='gridViewstyle' border='1'  style='background-color:White;border-color:#ACC2E2;border-width:1px;border-style:None;width:90%;border-collapse:collapse;'>
                <tr class='HeaderRow' style='color:Black;border-style:Double;font-weight:bold;'>
                    <th width='50%' >
                    项目
                    </th>
                    <th  width='50%'>
                    数值（仅供参考）
                    </th>
                </tr>
                <tr class='Row'>
                    <td>CPU核心/个数</td>
                    <td>" + NUMBER_OF_PROCESSORS + @"</td>
                </tr>
                <tr class='Row'>
                    <td>CPU类型</td>
                    <td>" + PROCESSOR_IDENTIFIER + @"</td>
                </tr>
                <tr class='Row'>
                    <td>当前站点Session总数</td>
                    <td>" + CurrentSiteSessionCount + @"</td>
                </tr>
                <tr class='Row'>
                    <td>当前站点Application总数</td>
                    <td>" + CurrentSiteAppCount + @"</td>
                </tr>
                <tr class='Row'>
                    <td>服务器已开机时长（小时）</td>
                    <td>" + MachineRunningTime + @"</td>
                </tr>
                <tr class='Row'>
                    <td>站点启动时间</td>
                    <td>" + ProcessStartTime + @"</td>
                </tr>
                <tr class='Row'>
                    <td>站点共使用CPU时间（分）</td>
                    <td>" + ProcessUseCPUTime + @"</td>
                </tr>
                <tr class='Row'>
                    <td>当前站点占用内存</td>
                    <td>" + ProcessUserMemory + @"</td>
                </tr>
                <tr class='Row'>
                    <td>Asp.Net所占内存</td>
                    <td>" + ProcessMemory + @"</td>
                </tr>
                </table>
            ";
                return strHtml;
            }
            catch (Exception ex)
            {
                return ex.ToString();
            }
        }
    }
}
