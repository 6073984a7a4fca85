/*
 * Builds the data behind the page header's top strip: the account area as HTML, a cached block of
 * hot-keyword links and a count taken from the album system. Page_Load fills the protected fields
 * for the control's markup to read. It first decides whether a RenRen id from the query string
 * still matches the signed-in user, and then picks one of three account-area variants.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Cache;

public partial class Module_Top : System.Web.UI.UserControl
{
    protected string userland;
    protected string query;
    protected string keywords;
    protected int Users;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Read into a field, presumably so the markup can use it.
        query = Request.QueryString["query"];
        int RenRenID = 0;
        try
        {
            // A missing or non-numeric renrenid falls back to 0, which means no RenRen identity.
            RenRenID = System.Convert.ToInt32(js.GetQuertString("renrenid"));
        }
        catch
        {
            RenRenID = 0;
        }
        string UserVal = Common.MediaUtil.ReturnAjaxUserID();
        int userID = Common.MediaUtil.ReturnUserIDX();
        // The RenRen id is kept only when a user is signed in and that id's member record has the
        // same UserIDX. For example, renrenid=123 mapped to UserIDX 7 while userID is 9 resets
        // RenRenID to 0.
        if (RenRenID != 0 && (userID == 0 || Facade.RenRenSystem.GetMemberNoRegInfoByRenRenUid(RenRenID).UserIDX != userID))
            RenRenID = 0;
        DataTable dt;
        if (RenRenID != 0)
        {
            Common.MemberInfo memInfo = Facade.RenRenSystem.GetMemberNoRegInfoByRenRenUid(RenRenID);
            int UserIDX = memInfo.UserIDX;
            string UsersIDX = UserIDX.ToString();
            string UserName = HttpUtility.HtmlEncode(memInfo.NickName);
            userland = string.Format("hi, <a id=\"uland\" href='/my_space.aspx'>{0}</a> <a href=\"/LoginOut.aspx\">[登出]</a>", UserName, UsersIDX);
        }
        else
        {
            // A userID of 0 means nobody is signed in, so the login and registration links are
            // shown.
            if (userID == 0)
            {
                userland = "<a href=\"/LoginUser.aspx\" style=\"color:#cc3300; font-weight:600;\">[登录]</a> <a href=\"/RegOption.aspx\" style=\"color:#cc3300; font-weight:600;\">[注册]</a>";
            }
            else
            {
                userland = string.Format("hi, <a id=\"uland\" href='/my_space.aspx'>{0}</a> <a href=\"/LoginOut.aspx\">[登出]</a>", Common.MediaUtil.ReturnMyname(), userID);
            }
        }
        keywords = GetHotKeywords();
        // Only the first element of the returned array is used.
        Users = Facade.AlbumSystem.GetUserAndTodayPicCount()[0];

    }

    /// <summary>
    /// Returns the keyword HTML from the cache under "HotKeywords". On a miss, it rebuilds the HTML
    /// from the comma-separated keyword list and caches it.
    /// </summary>
    public string GetHotKeywords()
    {
        Cache.ICacheStrategy cache = new Cache.DefaultCacheStrategy();
         string objMenu = cache.RetrieveObject("HotKeywords") as string;
         if (string.IsNullOrEmpty(objMenu))
        {
            lock (lockHelper)
            {
                StringBuilder sb = new StringBuilder();
                string theSearchText1 = Facade.RankSystem.HotKeywordsGet();
                ArrayList HotKeyWord1 = new ArrayList(theSearchText1.Split(','));
                sb.Append("<ul>");
                for (int i = 0; i < HotKeyWord1.Count; i++)
                {
                    // Index 5 closes the first list and opens an indented second one, so the first
                    // five keywords form a row of their own.
                    if (i == 5)
                    {
                        sb.Append("</ul><ul style='margin-left:60px;'>");
                    }
                    sb.Append("<li>");
                    sb.AppendFormat("<li><a href='/SearchResult/{0}.html'>{1}</a></li>", System.Web.HttpUtility.UrlEncode(HotKeyWord1[i].ToString()), HotKeyWord1[i].ToString());
                   // The separator is skipped after every fifth keyword (i = 4, 9, ...), so a row
                   // does not end with a bar.
                   if ((i + 1) % 5 != 0) sb.Append("&nbsp;|"); 
                    sb.Append("</li>");
                }
                sb.Append("<li><a href='http://search.gallery.example' style='color:#BD0A01'>更多</a></li>");
                sb.Append("</ul>");
                objMenu = sb.ToString();

                // The timeout is set before AddObject is called.
                cache.TimeOut = 10;
                cache.AddObject("HotKeywords", objMenu);
            }
        }
        return objMenu;
    }

    /// <summary>
    /// Because it is static, all control instances share this one lock for cache rebuilds.
    /// </summary>
    private static object lockHelper = new object();

}
