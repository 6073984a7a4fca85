// The web shop's sign-up code (web.Code): Web/Register checks the code typed against Session["Code"];
// this handler (view Web/ValidateCode.ashx, the picture of Register.aspx) makes the code and draws it.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;
using System.Web.SessionState;

namespace web.Code
{
    public class ValidateCode : IHttpHandler, IRequiresSessionState
    {
        private static readonly Random random = new Random();

        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            string code;
            lock (random) code = random.Next(10000).ToString("0000");
            context.Session["Code"] = code;
            context.Response.ContentType = "image/png";
            context.Response.Cache.SetNoStore();
            using (Bitmap bmp = Draw(code))
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Png);
                ms.WriteTo(context.Response.OutputStream);
            }
        }

        /// <summary>The code's digits, one in each cell of CellWidth pixels.</summary>
        public static Bitmap Draw(string code)
        {
            Bitmap bmp = new Bitmap(CellWidth * code.Length, 20);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font(FontFamily.GenericMonospace, 11, FontStyle.Bold, GraphicsUnit.Pixel))
            {
                g.Clear(Color.White);
                for (int i = 0; i < code.Length; i++)
                    g.DrawString(code[i].ToString(), font, Brushes.Black, i * CellWidth + 2, 3);
            }
            return bmp;
        }

        public const int CellWidth = 14;
    }
}
