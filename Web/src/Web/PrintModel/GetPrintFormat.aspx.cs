/*
 * Streams a file from the application's PrintFormat folder, named by the FileName query value,
 * with caching turned off. Nothing is written when the name is empty, resolves outside that folder
 * or names no existing file. The response is ended in every case.
 */
namespace Web.PrintModel
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class GetPrintFormat : Page
    {
        private void Page_Load(object sender, EventArgs e)
        {
            base.Response.Expires = 0;
            base.Response.Cache.SetNoStore();
            string strFN = "";
            if (base.Request.QueryString["FileName"] != null)
            {
                strFN = base.Request.QueryString["FileName"].Trim();
            }
            if (strFN != "")
            {
                string strBaseDir = Path.GetFullPath(base.Request.ServerVariables["APPL_PHYSICAL_PATH"] + @"PrintFormat\");
                // GetFullPath collapses segments such as "..\". The StartsWith test that follows
                // then accepts only paths under strBaseDir, ignoring case. The trailing backslash
                // stops a sibling folder like "PrintFormatX" from matching.
                strFN = Path.GetFullPath(strBaseDir + strFN);
                if (strFN.StartsWith(strBaseDir, StringComparison.OrdinalIgnoreCase) && File.Exists(strFN))
                {
                    FileInfo DownloadFile = new FileInfo(strFN);
                    Stream iStream = DownloadFile.OpenRead();
                    int length = 1;
                    byte[] buffer = new byte[length];
                    while (iStream.Read(buffer, 0, length) > 0)
                    {
                        base.Response.BinaryWrite(buffer);
                    }
                    iStream.Close();
                }
            }
            // Ends the response so no page markup follows the file bytes.
            base.Response.End();
        }
    }
}
