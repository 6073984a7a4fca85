using System;
using System.Web;
using System.IO;
using System.Net;
using System.Drawing;
using System.Drawing.Imaging;

/// <summary>
/// 单张图片下载处理页
/// </summary>
public class ImageHttpHandler : IHttpHandler
{
    /// <summary>
    /// You will need to configure this handler in the web.config file of your 
    /// web and register it with IIS before being able to use it. For more information
    /// see the following link: http://go.microsoft.com/?linkid=8101007
    /// </summary>
    #region IHttpHandler Members

    public bool IsReusable
    {
        get { return true; }
    }

    public void ProcessRequest (HttpContext context)
    {

        string imgUrl = context.Request.QueryString["url"];
        if(null == imgUrl)
            return;

        context.Response.ClearContent();
        if(context.Request.QueryString["s"] == "1")
        {
            string strFileName = imgUrl.Substring(imgUrl.LastIndexOf("/"));
            context.Response.ContentType = "application/x-msdownload";
            context.Response.AddHeader("Content-Disposition", "attachment; filename=" + strFileName);
        }
        else
        {
            context.Response.ContentType = "image/jpeg";
        }
			
        HttpWebRequest hwr = null;	
        Stream ioStream = null;
        Bitmap img = null;
        try
        {
            hwr = (HttpWebRequest)WebRequest.Create(imgUrl);
            hwr.Referer = imgUrl;
            ioStream = hwr.GetResponse().GetResponseStream();
            img = new Bitmap(ioStream);
            
            img.Save(context.Response.OutputStream, ImageFormat.Jpeg);
        }
        catch(Exception)
        {
            context.Response.Redirect("/error.html");
        }
        finally
        {
            if(null != ioStream)
            {
                ioStream.Close();
            }
            if(null != img)
            {
                img.Dispose();
            }
        }
        context.Response.End();
    }
    #endregion
    }
