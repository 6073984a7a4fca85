/*
 * Produces a random four-digit code and stores it in session under "validateNum". It then writes
 * the code to the response as a small JPEG, drawn in orange-red on white inside a silver border.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Security.Cryptography;

/// <summary>
///Page_ValidateNum 的摘要说明
/// </summary>
public partial class ValidateNum : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Random rd = new Random();
        const string chars = "0123456789";
        string value = string.Empty;
        byte[] rndBytes = new byte[4];
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            rng.GetBytes(rndBytes);
        }
        // Each of the four random bytes (0 to 255) becomes a digit by taking it modulo 10; for
        // example, byte 237 gives index 7, which is the digit '7'.
        for (int i = 0; i < 4; i++)
        {
            int tindex = rndBytes[i] % chars.Length;
            value += chars[tindex];
        }

        Session["validateNum"] = value;

        // Width is 14.5 pixels per character, rounded up: four digits give 58 pixels, with a fixed
        // height of 22.
        Bitmap image = new Bitmap((int)Math.Ceiling(value.Length * 14.5), 22);

        Graphics g = Graphics.FromImage(image);

        try
        {

            g.Clear(Color.White);

            Font font = new Font("Arial", 12, (FontStyle.Bold | FontStyle.Italic));

            // Both gradient colors are the same, so the text comes out a solid orange-red.
            LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, image.Width, image.Height), Color.OrangeRed,Color.OrangeRed, 1.2f, true);

            // rd.Next(1) always returns 0, so the text is always drawn at offset (1, 1).
            g.DrawString(value, font, brush, ((float)rd.Next(1)+1), ((float)rd.Next(1)+1));

            Pen pen = new Pen(Color.Silver);

            g.DrawRectangle(pen, 0, 0, image.Width - 1, image.Height - 1);

            MemoryStream ms = new MemoryStream();

            image.Save(ms, ImageFormat.Jpeg);

            // Clearing first drops any buffered page output, so the response body holds only the
            // image bytes.
            Response.Clear();

            Response.ContentType = "image/jpeg";

            Response.BinaryWrite(ms.ToArray());
        }
        finally
        {
            // The Graphics is released before the Bitmap it draws on, even when drawing or saving
            // throws.
            g.Dispose();

            image.Dispose();
        }
    }
}
