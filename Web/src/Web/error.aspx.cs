/*
 * Error page that exposes the Error query value to its markup through err and writes it, with the
 * current time, to the log4net error log.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using log4net;
using log4net.Config;
using System.Reflection;
namespace Web
{
    public class error : System.Web.UI.Page
    {
        protected HtmlForm form1;
        public string err = "";
        /// <summary>
        /// 记录错误日志
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        protected void Page_Load(object sender, EventArgs e)
        {

            err = Request.QueryString["Error"].ToString();
            string[] lerr = err.Split('$');
            // The message is built and written only when error-level logging is enabled.
            if (log.IsErrorEnabled)
            {
                log.Error("错误日志:\n错误信息:" + err + "\n操作时间:" + DateTime.Now);
            }

        }
    }
}
