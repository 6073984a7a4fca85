/*
 * Takes the uploaded file from the "Filedata" form field and saves it in the site's temp folder
 * under a new GUID name. It then reads the saved file back and returns its bytes as one Base64
 * plain-text string. When the request carries no such file, it returns "0" instead.
 */
using System;
using System.Web;
using System.IO;
using BLL;
using System.Web.UI;
using System.Data.SqlClient;

namespace Web.Include
{
    ///<summary> 
    ///JQuery.Uploadify 异步图片上传控件辅助 
    ///</summary> 
    public class JQueryUploadify_Handler : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            context.Response.Charset = "utf-8";

            HttpPostedFile file = context.Request.Files["Filedata"];

            string url_temp = HttpContext.Current.Server.MapPath("~/temp") + "\\";   // 临时存放路径(存放图片路径)

            if (file != null)
            {
                if (!Directory.Exists(url_temp))  // 虚拟路径,不存在则创建
                {
                    Directory.CreateDirectory(url_temp);
                }

                // "N" format gives 32 hex digits with no hyphens, so the saved file has no
                // extension and never collides with an earlier upload.
                string fileName = Guid.NewGuid().ToString("N");
                file.SaveAs(url_temp + fileName);

                FileStream fs = new FileStream(url_temp + fileName, FileMode.Open, FileAccess.Read);
                byte[] bytFile = new byte[fs.Length];
                // The whole file is read into memory at once, so its length must fit in an int.
                fs.Read(bytFile, 0, Convert.ToInt32(fs.Length));
                fs.Close();

                context.Response.Write(Convert.ToBase64String(bytFile));
            }
            else
            {
                context.Response.Write("0");
            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
