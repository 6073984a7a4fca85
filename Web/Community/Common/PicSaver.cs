// Saves the site's pictures under ~/upload/yyyyMM/ and gives their addresses on the site: uploads as they come,
// and crops of a picture of the site (head pictures and album covers).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Web;

namespace Common
{
    public static class PicSaver
    {
        private static string MapPath(string virtualPath)
        {
            if (HttpContext.Current != null)
                return HttpContext.Current.Server.MapPath(virtualPath);
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, virtualPath.TrimStart('~', '/').Replace('/', Path.DirectorySeparatorChar));
        }

        // A new picture's name: the pages take "...0.jpg" for the small size of a picture, "...1.jpg" for the middle
        // and "....jpg" for the big one; the three are the same picture here.
        private static string NewVirtualPath(string prefix)
        {
            string dir = "/upload/" + DateTime.Now.ToString("yyyyMM") + "/";
            Directory.CreateDirectory(MapPath(dir));
            return dir + prefix + Guid.NewGuid().ToString("N") + "1.jpg";
        }

        // The address of a picture of the site, as the pages show it and fetch it (PicList reads its size over HTTP).
        private static string Url(string virtualPath)
        {
            if (HttpContext.Current == null) return virtualPath;
            return HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority) + virtualPath;
        }

        private static void Save(System.Drawing.Image img, string path)
        {
            string name = path.Substring(0, path.Length - 5);
            foreach (string size in new string[] { "0", "1", "" })
                img.Save(MapPath(name + size + ".jpg"), ImageFormat.Jpeg);
        }

        /// <summary>Saves an uploaded picture as JPEG; gives its address (the middle size) and size.</summary>
        public static bool SaveImage(Stream input, string fileName, out string srcfile, out int width, out int height)
        {
            srcfile = null; width = 0; height = 0;
            try
            {
                using (System.Drawing.Image img = System.Drawing.Image.FromStream(input))
                {
                    string path = NewVirtualPath("");
                    width = img.Width;
                    height = img.Height;
                    Save(img, path);
                    srcfile = Url(path);
                }
                return true;
            }
            catch (ArgumentException ex) { Log.WriteLog("PicSaver " + fileName + ": " + ex.Message); }
            catch (ExternalException ex) { Log.WriteLog("PicSaver " + fileName + ": " + ex.Message); }
            return false;
        }

        /// <summary>Crops the rectangle x, y, w, h out of a picture of the site and saves it;
        /// type 1 is a head picture (h_ prefix), else an album cover (c_ prefix).</summary>
        public static bool SaveImage(string imgUrl, int x, int y, int w, int h, int type, out string savePath)
        {
            savePath = null;
            try
            {
                string path = imgUrl;
                Uri uri;
                if (Uri.TryCreate(imgUrl, UriKind.Absolute, out uri) && (uri.Scheme == "http" || uri.Scheme == "https"))
                    path = uri.AbsolutePath;
                using (System.Drawing.Image src = System.Drawing.Image.FromFile(MapPath(path)))
                using (Bitmap dst = new Bitmap(w, h))
                {
                    using (Graphics g = Graphics.FromImage(dst))
                        g.DrawImage(src, new Rectangle(0, 0, w, h), new Rectangle(x, y, w, h), GraphicsUnit.Pixel);
                    string saved = NewVirtualPath(type == 1 ? "h_" : "c_");
                    Save(dst, saved);
                    savePath = Url(saved);
                }
                return true;
            }
            catch (ArgumentException ex) { Log.WriteLog("PicSaver " + imgUrl + ": " + ex.Message); }
            catch (IOException ex) { Log.WriteLog("PicSaver " + imgUrl + ": " + ex.Message); }
            catch (ExternalException ex) { Log.WriteLog("PicSaver " + imgUrl + ": " + ex.Message); }
            return false;
        }
    }
}
