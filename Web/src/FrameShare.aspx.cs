/*
 * Fills info and title for the page markup. The query value id selects a user's personal space,
 * and the query value aid, which arrives encrypted, selects an album. In both cases info receives
 * a link and title receives a URL-encoded text. When neither value is present the response is
 * ended with both fields left empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class FrameShare : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!Page.IsPostBack)
        {
            //个人空间
            if (js.GetQuertString("id") != null)
            {
                info = string.Format("GirlShow_fid_{0}.html", Common.encrypttools.Encrypt(js.GetQuertString("id").ToString(), Common.encrypttools.myKey));                
                title = "美女" + Facade.AlbumUserSystem.UserSelectNameByFid(System.Convert.ToInt32(js.GetQuertString("id"))) + "的个人空间";
                title = HttpUtility.UrlEncode(title);
            }//相册
            else if (js.GetQuertString("aid") != null)                            
            {
                // The encrypted aid is decrypted only to load the album. The link reuses the
                // encrypted value as received.
                Common.AlbumInfo ac = Facade.UserAlbum.GetAlbumById(System.Convert.ToInt32(Common.encrypttools.Decrypt(js.GetQuertString("aid").ToString(), Common.encrypttools.myKey)));
                info = string.Format("http://www.ixreza.example/AlbumShowV_aid_{0}.html", js.GetQuertString("aid").ToString());                
                title = string.Format("美女{0}的相册：{1}", Facade.AlbumUserSystem.UserSelectNameByFid(ac.UserIdx), ac.AlbumName);
                title = HttpUtility.UrlEncode(title);
            }
            else
            {
                Response.End();
            }

        }
    }
    protected string info;
    protected string title;
}
