/*
 * Draws the text stored in Session["RegPic"] onto a copy of a fixed head image and sends the
 * result as a JPEG download; without that session value the response just ends empty. The base
 * image sets the canvas size and resolution. A tinted strip taken from a second image is laid
 * across it at y=143, and the text is drawn on top in near-white.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;

public partial class DownPic : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["RegPic"] != null)
        {
            String strPictureURL = Session["RegPic"].ToString();
            
            // The download name is fixed, whatever text is drawn.
            Response.AddHeader("Content-Disposition", "attachment; filename=" + System.Web.HttpUtility.UrlEncode("5ShowMM.jpg", System.Text.Encoding.Default));

            System.Drawing.Image image1 = System.Drawing.Image.FromFile(Server.MapPath(".") + "/common/images/big_head.jpg");
            System.Drawing.Image image2 = System.Drawing.Image.FromFile(Server.MapPath(".") + "/common/images/Shadebg.jpg");

            int iWidth = image1.Width, iHeight = image1.Height;
            Bitmap bmp = new Bitmap(iWidth, iHeight, PixelFormat.Format24bppRgb);
            bmp.SetResolution(image1.HorizontalResolution, image1.VerticalResolution);
            Graphics grap = Graphics.FromImage(bmp);
            try
            {
                // 画布填充白色背景
                grap.Clear(Color.White);
                grap.SmoothingMode = SmoothingMode.AntiAlias;
                grap.DrawImage(image1, new Rectangle(0, 0, iWidth, iHeight), 0, 0, iWidth, iHeight, GraphicsUnit.Pixel);
                ImageAttributes imageAttributes = new ImageAttributes();
                // Diagonal colour matrix: red is scaled by 0.2, green by 0.3, blue by 1.8 and
                // alpha by 0.7, so the strip comes out blue-tinted and partly see-through over the
                // head image.
                ColorMatrix colorMatrix =
                    new ColorMatrix(new float[][] {
                                                        new float[] {.2f, 0, 0, 0, 0},
                                                        new float[] {0, .3f, 0, 0, 0},
                                                        new float[] {0, 0, 1.8f, 0, 0},
                                                        new float[] {0, 0, 0, .7f, 0},
                                                        new float[] {0, 0, 0, 0, 1}});
                imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                // The first 100x20 pixels of the second image are stretched to 152x20.
                grap.DrawImage(image2, new Rectangle(0, 143, 152, 20), 0, 0, 100, 20, GraphicsUnit.Pixel, imageAttributes);
                grap.DrawString(strPictureURL, new Font("微软雅黑", 8f, FontStyle.Bold), new SolidBrush(Color.FromArgb(254, 254, 254)), 5f, 145f);
                MemoryStream ms = new MemoryStream();
                bmp.Save(ms, ImageFormat.Jpeg);
                // Clear drops anything buffered before the image, so the body holds only the JPEG
                // bytes.
                Response.Clear();
                Response.ContentType = "image/jpeg";
                Response.BinaryWrite(ms.ToArray());
            }
            finally
            {
                grap.Dispose();
                bmp.Dispose();
            }
        }
        // Ends the request on both paths, so no page markup follows the image bytes.
        Response.End();
    }
}
