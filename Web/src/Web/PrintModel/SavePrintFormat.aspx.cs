/*
 * Saves a print format file posted as XML in the request body to the PrintFormat folder of the
 * application's physical path, creating that folder if needed. The body is scanned for a FileName
 * element followed directly by a FileData element with base64 content, and each such file replaces
 * any existing file of that name. The response is the last file name read, or the exception text
 * if anything fails. GetTargetPath keeps the name inside that folder and refuses executable or
 * configuration extensions.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL.Admin;
using System.Xml;


namespace Web.PrintModel
{
    public partial class SavePrintFormat : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Expiry zero and no-store stop browsers and proxies from caching the reply.
            Response.Expires = 0;
            Response.Cache.SetNoStore();
            string filename = "";
            //获取应用程序目录
            string fsPath = Request.ServerVariables["APPL_PHYSICAL_PATH"] + "PrintFormat";
            //获取发布内容;
            byte[] b = Request.BinaryRead(Request.TotalBytes);
            // An empty body produces no output at all.
            if (b.Length > 0)
            {
                MemoryStream ms = new MemoryStream(b);
                XmlTextReader xmlReader = new XmlTextReader(ms);

                if (!Directory.Exists(fsPath))
                {
                    Directory.CreateDirectory(fsPath);
                }
  
                try
                {
                    int i = 0;
                    byte[] bFileBit = new byte[1000];
                    while (xmlReader.Read())
                    {
                        //获取文件名;
                        if ("FileName" == xmlReader.Name)
                        {
                            // ReadInnerXml leaves the reader on the node after FileName, which is
                            // why the FileData test sits inside this branch: only a FileData
                            // element that directly follows FileName is saved.
                            filename = xmlReader.ReadInnerXml();
                        
                            //获取文件内容
                            if ("FileData" == xmlReader.Name)
                            {
                                // Throws for a name outside the folder or with a refused
                                // extension; the catch below then writes the error.
                                string filePath = GetTargetPath(fsPath, filename);

                                //文件是否存在,存在就删除
                                if (System.IO.File.Exists(filePath))
                                {
                                    System.IO.File.Delete(filePath);
                                }

                                //保存文件
                                using (System.IO.FileStream fs = System.IO.File.Create(filePath))
                                {
                                    // ReadBase64 decodes up to 50 bytes per call and returns 0
                                    // once the element is used up, moving the reader past it; that
                                    // ends this loop.
                                    while ("FileData" == xmlReader.Name)
                                    {
                                        i = xmlReader.ReadBase64(bFileBit, 0, 50);
                                        for (int j = 0; j < i; j++)
                                        {
                                            fs.WriteByte(bFileBit[j]);
                                        }
                                    }
                                    fs.Close();
                                }
                            }
                          
                        }
                    }

                    xmlReader.Close();
               
                }
                catch (Exception ex)
                {
                    Response.Write(ex);
                    xmlReader.Close();
                    return;
                }
                
                //提示保存有结果
                Response.Write(filename);
                // Ends the response so no page markup follows the file name.
                Response.End();
                return;
            }
           
        }

        private static string GetTargetPath(string basePath, string fileName)
        {
            // The base gets exactly one trailing separator, so a sibling folder such as
            // PrintFormatX cannot pass the prefix test.
            string baseFull = Path.GetFullPath(basePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(baseFull, fileName));
            // Rejects names that resolve outside the folder, such as "..\web.config" or an
            // absolute path (which Path.Combine keeps as given). Also rejects names such as "."
            // that resolve to the folder itself.
            if (!fullPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase) || fullPath.Length == baseFull.Length)
            {
                throw new ArgumentException("Invalid file name: " + fileName);
            }
            // Trailing dots and spaces are removed before the extension is taken, so "a.aspx." and
            // "a.ASPX" both count as ".aspx".
            string ext = Path.GetExtension(fullPath.TrimEnd('.', ' ')).ToLowerInvariant();
            if (Array.IndexOf(ExecutableExtensions, ext) >= 0)
            {
                throw new ArgumentException("Invalid file name: " + fileName);
            }
            return fullPath;
        }

        /// <summary>
        /// Lower-case extensions that the save refuses; the lookup is an exact match, so entries
        /// must stay lower-case.
        /// </summary>
        private static readonly string[] ExecutableExtensions = new string[]
        {
            ".aspx", ".asmx", ".ashx", ".asax", ".ascx", ".asp", ".asa", ".axd", ".config", ".cshtml", ".vbhtml",
            ".svc", ".master", ".cs", ".vb", ".dll", ".exe", ".bat", ".cmd", ".php", ".jsp", ".shtml", ".shtm",
            ".stm", ".soap", ".rem", ".xamlx", ".cer", ".cdx", ".htr", ".idc", ".ps1", ".compiled", ".skin", ".browser"
        };
    }
}
