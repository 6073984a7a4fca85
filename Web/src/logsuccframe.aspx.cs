/*
 * Builds a call to parent.loginClose with the signed-in user's index, name and photo, and passes
 * it to js.ExecuteScript. The name and photo are JavaScript-string-encoded so they fit inside
 * single quotes, while the index is plain digits.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

/// <summary>
/// 这张页面是用来触发父页面创建ＪＳ
/// </summary>
public partial class logsuccframe : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!Page.IsPostBack)
        {
            DataBindPage();
        }

    }

    public void DataBindPage()
    {

        int userid = Common.MediaUtil.ReturnUserIDX();
        string fromid = userid.ToString();
        js.ExecuteScript(string.Format("parent.loginClose('{0}','{1}','{2}');", fromid, HttpUtility.JavaScriptStringEncode(Common.MediaUtil.ReturnMyname()), HttpUtility.JavaScriptStringEncode(Common.MediaUtil.ReturnUserPhoto())));
    }
}
