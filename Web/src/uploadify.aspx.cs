/*
 * Receives one posted file in the Filedata field along with integer mid and aid form values, saves
 * the image through PicSaver and records it in the album with its size and dimensions. Nothing is
 * written to the response; every outcome, including any exception, only goes to the log.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing.Imaging;
using Common;

public partial class uploadify : System.Web.UI.Page
{
    /// <summary>
    /// 5 MiB (5 × 1024 × 1024 bytes); larger files are skipped without a log entry.
    /// </summary>
    private const int MaxSize = 5242880;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (Request.HttpMethod == "POST")
            {
                Request.ContentEncoding = System.Text.Encoding.GetEncoding("gb2312");
                Response.ContentEncoding = System.Text.Encoding.GetEncoding("gb2312");

                // A missing or non-numeric mid or aid throws and lands in the catch below.
                int mid = int.Parse(Request.Form["mid"]);
                int aid = int.Parse(Request.Form["aid"]);

                HttpPostedFile file = Request.Files["Filedata"];
                if (file != null)
                {
                    if (file.ContentLength <= MaxSize)
                    {
                        String resultFile = file.FileName;
                        Log.WriteLog("用户上传" + resultFile);
                        string srcfile;
                        int width, height;
                        bool issuc = PicSaver.SaveImage(file.InputStream, resultFile, out srcfile, out width, out height);
                        if (issuc)
                        {
                            // With a dot present, the description is the file name without its
                            // last extension, e.g. a.b.jpg gives a.b.
                            int size = resultFile.LastIndexOf('.');
                            string picDesc = resultFile.Substring(0, (size == -1 ? resultFile.Length - 1 : size));
                            Log.WriteLog("用户上传数据插入到数据库");
                            // srcfile is passed for both path arguments.
                            bool issuc2 = Facade.AlbumSystem.AddNewPic(mid, aid, srcfile, srcfile, picDesc, width, height, file.ContentLength);
                            if (!issuc2)
                            {
                                Log.WriteLog("保存用户上传的照片后写入数据库时发生错误。 aid=" + aid);
                            }
                        }
                        else Log.WriteLog("保存图片失败,文件名：" + resultFile);
                    }
                }
            }
        }
        catch (Exception exp)
        {
            Log.WriteLog("用户上传失败：" + exp.Message + "," + exp.StackTrace);
        }
    }
}
