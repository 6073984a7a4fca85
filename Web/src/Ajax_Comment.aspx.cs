/*
 * Serves one ASP.NET page as an ajax endpoint that adds, lists or deletes comments on a user's
 * page, chosen by the "op" request value. The "fid" value picks the page owner's comments and
 * "cid" picks a single comment. Each handler reads the current user through Common.MediaUtil,
 * calls Facade for storage and writes a plain-text or HTML fragment straight to the response. Add
 * replies begin with a status digit (1 success, 0 refused or failed, 3 blocked) for the client to
 * read.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Text;

public partial class Ajax_Comment : System.Web.UI.Page
{
    //操作类型
    //1:留言表述
    //2:获取留言列表
    //3:删除留言
    protected void Page_Load(object sender, EventArgs e)
    {

        // The handlers run only when the request is not a postback, so a postback gets an empty
        // response.
        if (!Page.IsPostBack)
        {
            DataBindPage();
        }
    }

    public void DataBindPage()
    {
        // A missing "op" converts to 0 and matches no case, so nothing is written; non-numeric
        // text throws a FormatException.
        switch (Convert.ToInt32(Request["op"]))
        {
            case 1:
                AddOneComment();
                break;
            case 2:
                GetCommentList();
                break;
            case 3:
                DelOneComment();
                break;
        }


    }

    /// <summary>
    /// 添加一条留言
    /// </summary>
    public void AddOneComment()
    {
        int fans_idx = Common.MediaUtil.ReturnUserIDX();
        string fans_id = fans_idx.ToString();
        int secret_number = Common.MediaUtil.ReturnUserIDX();

        // A user index of 0 is handled as a visitor, and the visitor is keyed by IP address, so
        // the lock list and the daily count use the IP for visitors and the index text for
        // logged-in users.
        if (fans_id == "0")
        {
            string ip = Request.UserHostAddress;
            fans_id = ip;
        }

        //检查一下是否禁留言
        ArrayList allLockUser = Facade.UserSystem.GetLockUser();
        if (allLockUser.Contains(fans_id))
        {
            Response.Write("3对不起！您的IP被封，请联系客服！");
            // Response.End stops the request here, so a blocked sender never reaches the insert
            // below.
            Response.End();
        }

        int curr_userid = Convert.ToInt32(Request["fid"]);
        int todayCount = Facade.ActionSystem.GetUserTodayCommentCount(curr_userid, fans_id);
        // A sender who already has 5 comments today is refused, so the sixth comment of the day
        // fails.
        if (todayCount >= 5)
        {
            Response.Write("0对不起！每个IP每天最多只能发表5条留言！");
            Response.End();
        }
        else
        {
            Common.CommentData cob = new Common.CommentData();
            cob.CType = 1;
            cob.DataID = Convert.ToInt32(Request["fid"]);
            cob.OwnerIdx = curr_userid;
            cob.ObserverIdx = secret_number;
            cob.ObserverId = fans_id;
            if (secret_number == 0)
            {
                cob.ObserverName = "游客";
            }
            else
            {
                cob.ObserverName = Common.MediaUtil.ReturnMyname();
            }

            // The content is trimmed and HTML-encoded before regImg adds its img tags, so only the
            // emoticon tags survive as markup; a missing "content" value throws on Trim.
            cob.CContent = regImg(Common.MediaUtil.htmlReplace(Server.HtmlEncode(Request["content"].Trim())));
            // Without "cid" the comment is top-level, with parent 0.
            cob.TParent = Request["cid"] != null ? Convert.ToInt32(Request["cid"]) : 0;
            cob.TStep = 0;

            bool b = Facade.ActionSystem.CommentInsertOne(cob);
            if (b)
            {
                Response.Write("1发表评论成功!");
            }
            else
            {
                Response.Write("0发表评论失败!");
            }
        }
    }

    /// <summary>
    ///获取留言列表 
    /// </summary>
    public void GetCommentList()
    {
        int curr_userid = Convert.ToInt32(Request["fid"]);
        int pageindex = Convert.ToInt32(Request["index"]);
        int pagesize = 5;
        int totalnumber=0;

        DataTable dt = Facade.ActionSystem.CommentSelectList(curr_userid, pageindex, pagesize, out totalnumber);
        

        if (totalnumber > 0)
        {
            int pagecount;
            // This is ceiling division: 12 comments at 5 per page give 2 full pages plus 1, so 3
            // pages.
            if (totalnumber % pagesize == 0)
            {
                pagecount = totalnumber / pagesize;
            }
            else
            {
                pagecount = (totalnumber / pagesize) + 1;
            }

            // The page owner or user index 20185 sees every secret comment and gets delete links.
            bool isuser = ((Common.MediaUtil.ReturnUserIDX() == curr_userid) || (Common.MediaUtil.ReturnUserIDX() == 20185)) ? true : false;
            int secret_number = Common.MediaUtil.ReturnUserIDX();
            if (secret_number == 0) //未登陆用户
            {
                // A visitor's 0 becomes -1, so it does not match a Secreter value of 0.
                secret_number = -1;
            }

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
				// A secret comment is left out unless the viewer is privileged or is its Secreter;
				// the empty branch writes nothing.
				if ((isuser == false) && (Convert.ToInt32(dt.Rows[i]["IsSecret"]) == 1) && (Convert.ToInt32(dt.Rows[i]["IsSecret"]) == 1) && (!(Convert.ToInt32(dt.Rows[i]["Secreter"]) == secret_number))) 
				{
				}
				else
				{
					sb.Append("<div id=\"rptItem");
					sb.Append(dt.Rows[i]["CID"].ToString());
					sb.Append("\" class=\"item\" ");
					// Steps 2 and 3 narrow the item to 90% and 80% to show nesting; other steps
					// keep full width.
					switch (Convert.ToInt32(dt.Rows[i]["TStep"]))
					{
						case 2:
							sb.Append("style=\"width:90%;\"");
							break;
						case 3:
							sb.Append("style=\"width:80%;\"");
							break;
					}
					sb.Append("><div class=\"title clearfix\"><ul class=\"name fleft\" style=\"width:300px;position:relative;\">");
					if (Convert.ToInt32(dt.Rows[i]["ObserverIdx"]) == 0)
					{
						sb.Append("<li><a href=\"#@\">游客");
					}
					else
					{
						sb.Append("<li><a href=\"my_space.aspx?uid=");
						sb.Append(dt.Rows[i]["ObserverId"].ToString());
						sb.Append("\">");
						sb.Append(dt.Rows[i]["ObserverName"].ToString());
						
					}
					sb.Append("</a>");
					if(Convert.ToInt32(dt.Rows[i]["IsSecret"]) == 1)
					{
						sb.Append("悄悄的");
					}
					sb.Append("说：</li>");
					sb.Append("<li><span class=\"c_999\">发表于：");
					sb.Append(Convert.ToDateTime(dt.Rows[i]["AddTime"]).ToString("yy-MM-dd HH:mm"));
					sb.Append("</span></li></ul>");
					sb.Append("<ul class=\"active fright\">");
					if (isuser)
					{
						sb.Append("<li><a href=\"#@\" onclick=\"deleteComment(this,");
						sb.Append(dt.Rows[i]["CID"].ToString());
						sb.Append(");\">删除</a></li>");
					}

					//3 -> deep
					if (Convert.ToInt32(dt.Rows[i]["TStep"]) != 3)
					{
						// Omitting the reply link at step 3 stops new replies from being started
						// at that depth.
						sb.Append("<li><a href=\"#@\" onclick=\"replyComment(");
						sb.Append(dt.Rows[i]["CID"].ToString());
						sb.Append(");\">回复</a></li>");
					}
					sb.Append("<li><a href=\"#\">TOP</a></li>");
					sb.Append("</ul></div>");
					sb.Append("<div class=\"item_con\">");
					// Content is written unencoded; text saved through AddOneComment was encoded
					// at insert time.
					sb.Append(dt.Rows[i]["CContent"].ToString());
					sb.Append("</div></div>");
				}
            }
            // The pager is added only when there is more than one page.
            if (totalnumber > pagesize)
            {
                sb.Append("<div class=\"fenye02\">");
                sb.Append(Pager.GetPaginationJs(curr_userid.ToString(), totalnumber, pagecount, pageindex));
                sb.Append("</div>");
            }
            // The hidden div carries the total count for the client script.
            sb.Append("<div id=\"commentcount\" style=\"display:none;\">");
            sb.Append(totalnumber);
            sb.Append("</div>");
            Response.Write(sb.ToString());

        }
        else
        {
            Response.Write("无评论信息");
        }
    }

    /// <summary>
    /// 删除评论信息
    /// </summary>
    public void DelOneComment()
    {
        int cur_userIdx = Common.MediaUtil.ReturnUserIDX();
        int show_id = Convert.ToInt32(Request["fid"]);

        // Deletion needs a logged-in user who is either index 20185 or the owner given by "fid";
        // both "cid" and "fid" go to the delete call.
        bool isuser = ((cur_userIdx != 0) && ((cur_userIdx == 20185) || (cur_userIdx == show_id))) ? true : false;

        if (isuser)
        {

            int show_cid = Convert.ToInt32(Request["cid"]);
            bool b = Facade.ActionSystem.CommentDeleteOne(show_cid, show_id);
            if (b)
            {
                Response.Write("删除成功!");
            }
            else
            {
                Response.Write("删除失败!");
            }
        }
        else
        {
            Response.Write("登录失效，请重新登录！");
        }
    }

    /// <summary>
    /// 替换图片路径
    /// </summary>
    private string regImg(string txt)
    {
        // The pattern matches tags such as [img]12.gif[/img], with any case in the tag names.
        System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"(\[img\])(\d+\.gif)(\[\/img\])", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        string returntxt = txt;

        if (r.IsMatch(txt))
        {
            System.Text.RegularExpressions.MatchCollection mc = r.Matches(txt);
            foreach (System.Text.RegularExpressions.Match ma in mc)
            {
                string strneed = ma.Value;
                // The offset 5 skips the five characters of "[img]" and the text up to the dot is
                // kept, so "[img]12.gif[/img]" gives "12" and then face_12.gif.
                strneed = strneed.Substring(5, strneed.IndexOf(".") - 5);
                // Replace changes every copy of the matched text at once, so a repeated tag is
                // replaced on its first match and later matches find nothing to replace.
                returntxt = returntxt.Replace(ma.Value, "<img src=Common/Images/face/face_" + strneed + ".gif />");
            }
        }
        return returntxt;
    }
}
