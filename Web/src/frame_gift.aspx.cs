/*
 * Runs the gift-sending frame. On first load it requires a fid query value and a logged-in user,
 * then prefills the coin box and binds the gift types to rptGiftList. Clicking add builds a
 * GiftData for one gift of the posted type to fid and inserts it. It then puts into info either a
 * script that calls the parent window's actGiftCB or a failure message. DataBindPage runs again
 * after every click so the repeater is rebound.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Common;
using Common.Data;
using Facade;

public class FrameGift : Page
{
    protected Repeater rptGiftList;
    protected HtmlInputText txtType;
    protected HtmlInputText txtTotal;
    protected TextBox txtCoin;
    protected Button btnAdd;
    protected HtmlForm form1;
    protected string info;
    protected string userid;
    protected int useridx;
    protected int fid;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // A missing fid only sets the message; nothing is bound and no login check runs.
            if (js.GetQuertString("fid") == null)
            {
                info = "参数不全!";
            }
            else
            {
                DataBindPage();
            }
        }
    }
    public void DataBindPage()
    {
        useridx = MediaUtil.ReturnUserIDX();
        fid = Convert.ToInt32(js.GetQuertString("fid"));

        // A user index of 0 means no logged-in user. The current absolute URL is URL-encoded into
        // go so the login frame can return here.
        if (useridx == 0)
        {
            string sl = HttpContext.Current.Request.Url.AbsoluteUri;
            string go = Server.UrlEncode(sl);
            js.Redirct("FrameLogin.aspx?go=" + go);
        }
        else
        {
            int cd = 5000;
            txtCoin.Text = cd.ToString();

            DataTable dtGift = ActionSystem.GiftSelectType();
            rptGiftList.DataSource = dtGift;
            rptGiftList.DataBind();
        }
        
    }

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        // Convert.ToInt32 throws on a non-numeric hidden type value; an empty value throws as
        // well.
        int giftType = Convert.ToInt32(this.txtType.Value);
        
        useridx = MediaUtil.ReturnUserIDX();
        if (useridx == 0)
        {
            // When the user is no longer logged in, DataBindPage takes its redirect-to-login path.
            DataBindPage();
            return;
        }
        // This local fid shadows the field of the same name.
        int fid = Convert.ToInt32(js.GetQuertString("fid"));
        GiftData gift = new GiftData();
        gift.UserID = useridx.ToString();
        gift.UserIDX = useridx;
        gift.UserFace = MediaUtil.ReturnUserPhoto();
        gift.FID = fid;
        gift.GiftName = "";
        gift.GiftType = giftType;
        gift.GiftCount = 1;
        gift.GiftMoney = 0;
        gift.FireNum = 0;
        int myres = ActionSystem.ActionInsertGift(gift);
        if (myres > 0)
        {
            
            // Placeholders map {0} to FireNum (set to 0 above), {1} to the gift type, {2} to
            // userid and {3} to the insert result. For example, type 3 with result 17 produces
            // parent.actGiftCB(3,'…',17,0).
            info = string.Format("<script type=\"text/javascript\">parent.actGiftCB({1},'{2}',{3},{0});alert('送礼成功，您今日给该相册送礼物贡献了{0}个火点!');</script>",
                gift.FireNum, giftType, userid, myres);
        }
        else
        {
            info = "送礼失败！";
        }
        // The hidden type and total fields are reset to "0" before the list is rebound.
        txtType.Value = "0";
        txtTotal.Value = "0";
        DataBindPage();
    }
}
