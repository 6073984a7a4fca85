/*
 * Builds a JPEG for each request from a random four-digit code and today's month and day, and
 * stores that text in session state under RegPic. It paints a background image onto a white 24-bit
 * bitmap of the same size and overlays a tinted, semi-transparent strip cut from a second image.
 * It then writes the text over the strip and sends the encoded bytes as the whole response.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Common;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Security.Cryptography;
using Facade;

public partial class DownPicView : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The string kept in session and the string drawn are the same value, so the session copy
        // always matches what the image shows.
        string VValue = String.Format("Code: {0}        {1}", NextCode().ToString(), DateTime.Now.ToString("MM月dd日"));

        Session["RegPic"] = VValue;

        System.Drawing.Image imgBackGround = System.Drawing.Image.FromFile(Server.MapPath(".") + "/common/images/big_head.jpg");
        System.Drawing.Image imgBackGroundsm = System.Drawing.Image.FromFile(Server.MapPath(".") + "/common/images/Shadebg.jpg");
        int width = imgBackGround.Width;
        int height = imgBackGround.Height;

        // The canvas takes the background's pixel size and resolution, so the background is drawn
        // one to one without scaling.
        Bitmap theBitMap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
        theBitMap.SetResolution(imgBackGround.HorizontalResolution, imgBackGround.VerticalResolution);

        Graphics theGraphics = Graphics.FromImage(theBitMap);

        try
        {
            theGraphics.Clear(Color.White);
            theGraphics.SmoothingMode = SmoothingMode.AntiAlias;

            theGraphics.DrawImage(imgBackGround, new Rectangle(0, 0, width, height),
                 0, 0, width, height, GraphicsUnit.Pixel);

            ImageAttributes theImgAttr = new ImageAttributes();
            // The matrix diagonal scales red by 0.2, green by 0.3, blue by 1.8 and alpha by 0.7,
            // so the strip turns bluish and lets the background show through.
            float[][] matrixItems ={ 
			   new float[] {0.2f, 0,  0,  0, 0},
			   new float[] {0,  0.3f,  0, 0, 0},
			   new float[] {0,  0,  1.8f, 0, 0}, 
			   new float[] {0,  0,  0,  0.7f,  0}, 
			   new float[] {0, 0, 0, 0, 1}};

            ColorMatrix theColorMatrix = new ColorMatrix(matrixItems);
            theImgAttr.SetColorMatrix(theColorMatrix,
             ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            // A 100x20 region of the second image is stretched to 152x20 at y=143, and the text is
            // placed at y=145 so it sits inside that strip.
            theGraphics.DrawImage(imgBackGroundsm,
             new Rectangle(0, 143, 152, 20), 0, 0, 100, 20,
             GraphicsUnit.Pixel, theImgAttr);

            theGraphics.DrawString(VValue, new Font("微软雅黑", 8, FontStyle.Bold),
             new SolidBrush(Color.FromArgb(254, 254, 254)), 5f, 145f);

            System.IO.MemoryStream theMemStream = new System.IO.MemoryStream();

            theBitMap.Save(theMemStream, ImageFormat.Jpeg);


            Response.Clear();
            Response.ContentType = "image/jpeg";
            Response.BinaryWrite(theMemStream.ToArray());
        }
        finally
        {
            theGraphics.Dispose();
            theBitMap.Dispose();
        }
    }

    private static int NextCode()
    {
        byte[] bytes = new byte[4];
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            rng.GetBytes(bytes);
        }
        // The result is 1000 to 9998: the unsigned value modulo 8999 is 0 to 8998, so a remainder
        // of 8998 gives 9998.
        return 1000 + (int)(BitConverter.ToUInt32(bytes, 0) % 8999);
    }
}
