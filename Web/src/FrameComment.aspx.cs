/*
 * Saves a comment on the item whose id comes from the fid query value, with that id used as both
 * data id and owner. The poster is keyed by user index, or by client address when the index is
 * zero, and the key is checked against the lock list before anything is stored. The text is
 * trimmed, HTML-encoded, passed through htmlReplace, and face tags are then turned into image
 * markup.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

public partial class FrameComment : System.Web.UI.Page
{
    protected System.Web.UI.WebControls.CheckBox cbSecret;
    protected System.Web.UI.WebControls.TextBox txtContent;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected string secret;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (js.GetQuertString("fid") == null)
        {
            Response.End();
        }
        // A zero user index is treated as a guest throughout this page, so guests never see the
        // secret option.
        if (Common.MediaUtil.ReturnUserIDX() == 0)
        {
            cbSecret.Visible = false;
        }
    }


    protected void btnSave_Click(object sender, EventArgs e)
    {
        //检测IP
        int uid = Common.MediaUtil.ReturnUserIDX();
        string userIp = uid.ToString();
        int bindIdx  = Common.MediaUtil.ReturnUserIDX();
        // Signed-in users are matched against the lock list by index and guests by IP address.
        if (userIp == "0")
        {
            userIp = Request.UserHostAddress;
        }
        ArrayList Locklist = Facade.UserSystem.GetLockUser();
        if (Locklist.Contains(userIp))
        {
            Response.Write("对不起！您的IP被封，请联系客服！");
            Response.End();
        }

        int AspID = Convert.ToInt32(js.GetQuertString("fid"));

        Common.CommentData data = new Common.CommentData();
        data.CType = 1;
        data.DataID = AspID;
        data.OwnerIdx = AspID;
        data.ObserverIdx = bindIdx;
        data.ObserverId = userIp;
        if (bindIdx == 0)
        {
            data.ObserverName = "游客";
        }
        else
        {
            data.ObserverName = Common.MediaUtil.ReturnMyname();
        }
        data.CContent = regImg(Common.MediaUtil.htmlReplace(Server.HtmlEncode(txtContent.Text.Trim())));
        data.TParent = 0;
        data.TStep = 0;
        data.IsSecret = cbSecret.Checked ? 1 : 0;
        // If filtering leaves the input empty, it is dropped silently with no insert and no
        // message.
        if (data.CContent != string.Empty)
        {
            Facade.ActionSystem.CommentInsertOne(data);
            js.ShowMsg(this, "发表评论成功!");
        }
    }

    /// <summary>
    /// 替换表情
    /// </summary>
    private string regImg(string txt)
    {
        Regex reg = new Regex(@"(\[img\])(\d+\.gif)(\[\/img\])", RegexOptions.IgnoreCase);
        string _txt;
        _txt = txt;
        if (reg.IsMatch(txt))
        {
            foreach (Match m in reg.Matches(txt))
            {
                string _var;
                _var = m.Value;
                // Each match begins with the five characters of [img], so [img]12.gif[/img] gives
                // IndexOf(".")=7 and Substring(5, 2)="12", which becomes face_12.gif.
                _var = _var.Substring(5, _var.IndexOf(".") - 5);
                //去掉img
                _txt = _txt.Replace(m.Value, "<img src=Common/Images/face/face_" + _var + ".gif />");
            }
        }
        return _txt;
    }
}
