/*
 * Fetches an image from the address in the url query value and sends it to the client re-encoded
 * as JPEG, as a download attachment when s is 1. IsAllowedImageUrl gates the fetch. It accepts
 * http and https addresses on this site's own host. Any other host is resolved, and the request is
 * refused if the host resolves to a private, loopback, link-local, multicast or similar range. Any
 * failure while downloading or decoding redirects to an error page.
 */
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
        // The handler keeps no per-request state, so one instance can serve many requests.
        get { return true; }
    }

    public void ProcessRequest (HttpContext context)
    {

        string imgUrl = context.Request.QueryString["url"];
        if(null == imgUrl || !IsAllowedImageUrl(imgUrl, context.Request.Url))
            return;

        context.Response.ClearContent();
        if(context.Request.QueryString["s"] == "1")
        {
            // The file name keeps its leading slash; for example, "/a/b.jpg" gives "/b.jpg".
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
            // Redirects are not followed, so the fetch stays on the host that was checked.
            hwr.AllowAutoRedirect = false;
            ioStream = hwr.GetResponse().GetResponseStream();
            // Decoding into a Bitmap and saving as JPEG means only data that parses as an image is
            // written out.
            img = new Bitmap(ioStream);
            
            img.Save(context.Response.OutputStream, ImageFormat.Jpeg);
        }
        catch(Exception)
        {
            // Redirect ends the response here, but the finally block still runs and closes the
            // stream and bitmap.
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

    private static bool IsAllowedImageUrl(string url, Uri site)
    {
        Uri uri;
        // Only absolute http or https addresses pass; relative text, file addresses and other
        // schemes return false.
        if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
            return false;
        // the site's own pictures (their addresses name the site, as PicSaver gives them)
        if (string.Equals(uri.GetLeftPart(UriPartial.Authority), site.GetLeftPart(UriPartial.Authority), StringComparison.OrdinalIgnoreCase))
            return true;
        IPAddress[] addrs;
        // A host that cannot be resolved, or that resolves to no addresses, is refused.
        try { addrs = Dns.GetHostAddresses(uri.DnsSafeHost); }
        catch (Exception) { return false; }
        if (addrs.Length == 0)
            return false;
        // Every resolved address must pass, so one private address among several public ones
        // refuses the whole host.
        foreach (IPAddress a in addrs)
        {
            byte[] b = a.GetAddressBytes();
            if (b.Length == 16)
            {
                // An IPv6 address whose first ten bytes are zero and whose next two are 0xFF is
                // IPv4-mapped, and its last four bytes are checked as IPv4 below. Other IPv6
                // addresses are refused if they are loopback, unspecified, link-local, site-local,
                // in fc00::/7 or multicast, and otherwise skipped.
                bool mapped = true;
                for (int i = 0; i < 10; i++) if (b[i] != 0) mapped = false;
                if (mapped && b[10] == 0xFF && b[11] == 0xFF)
                    b = new byte[] { b[12], b[13], b[14], b[15] };
                else if (IPAddress.IsLoopback(a) || a.Equals(IPAddress.IPv6Any) || a.IsIPv6LinkLocal || a.IsIPv6SiteLocal || (b[0] & 0xFE) == 0xFC || b[0] == 0xFF)
                    return false;
                else
                    continue;
            }
            if (b[0] == 0 || b[0] == 10 || b[0] == 127 || b[0] >= 224 || (b[0] == 169 && b[1] == 254) || (b[0] == 172 && b[1] >= 16 && b[1] <= 31) || (b[0] == 192 && b[1] == 168) || (b[0] == 100 && b[1] >= 64 && b[1] <= 127))
                return false;
        }
        return true;
    }
    #endregion
    }
