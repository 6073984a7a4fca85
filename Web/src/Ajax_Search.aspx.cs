/*
 * Answers an asynchronous album search by reading up to twelve filter conditions from the request
 * and counting how many are set. Unless exactly one or two are chosen, it writes a rejection and
 * ends the request. Otherwise RankSystem.SearchAlbum returns one page of albums, and each row
 * becomes a list item linking to the album and its owner. The reply is a plain string of the form
 * count@@html, and the rejection replies use 0 as the count.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Facade;
using Common;
using DataAccess;

public class Ajax_Search : System.Web.UI.Page
{
    /// <summary>
    /// Page size sent to SearchAlbum, because the client supplies only the page number.
    /// </summary>
    private int pagesize = 20;//每页显示数

    protected void Page_Load(object sender, EventArgs e)
    {

        //验证搜索类型是否为2项数据
        int cns = 0;//搜索总条件数
        int page, type, charType, age, job, star, bust, waist, hips, height, weight;
        // TryParse leaves 0 when the text is not a number, and 0 means the filter is unset, so it
        // is not counted. Trim is called on each raw value, so every parameter is expected in the
        // request.
        int.TryParse(Request["page"].Trim(), out page);

        int.TryParse(Request["type"].Trim(), out type);
        if (type > 0) cns++;
        int.TryParse(Request["char"].Trim(), out charType);
        if (charType > 0) cns++;
        int.TryParse(Request["age"].Trim(), out age);
        if (age > 0) cns++;
        int.TryParse(Request["job"].Trim(), out job);
        if (job > 0) cns++;
        int.TryParse(Request["star"].Trim(), out star);
        if (star > 0) cns++;
        int.TryParse(Request["bust"].Trim(), out bust);
        if (bust > 0) cns++;
        int.TryParse(Request["waist"].Trim(), out waist);
        if (waist > 0) cns++;
        int.TryParse(Request["hips"].Trim(), out hips);
        if (hips > 0) cns++;
        int.TryParse(Request["height"].Trim(), out height);
        if (height > 0) cns++;
        int.TryParse(Request["weight"].Trim(), out weight);
        if (weight > 0) cns++;

        string pro = Request["pro1"].Trim();
        string city = Request["city1"].Trim();
        // Province and city together count as one condition, even when both are filled.
        if (pro != "" || city != "") cns++;

        string pro2 = Request["pro2"].Trim();
        string city2 = Request["city2"].Trim();
        if (pro2 != "" || city2 != "") cns++;

        // Example: type=3 and age=2 give cns=2 and pass, but adding star=1 makes 3 and the request
        // is refused. Response.End stops the request in both branches, so nothing else is written.
        if (cns == 0)
        {
            //消息提示
            Response.Write("0@@<div class=\"bigpp_c\">请选择搜索条件，最多两项！</div>");
            Response.End();
        }
        if (cns > 2)
        {
            //消息提示
            Response.Write("0@@<div class=\"bigpp_c\">最多只能选择两个条件进行搜索！</div>");
            Response.End();
        }

        //信息计数
        int toalcount = 0;

        StringBuilder sb = new StringBuilder();
        sb.Append("<ul class=\"pp_cl clearfix\" style=\"padding-left:50px;\">");
        // Every parsed value is passed, including unset zeros and empty place strings. toalcount
        // receives the total number of matches, not just the size of this page.
        System.Data.DataTable dt = Facade.RankSystem.SearchAlbum(page, pagesize, type, charType, age, job, star, bust, waist,
                                   hips, height, weight, pro, city, pro2, city2, out toalcount);

        if (dt != null && dt.Rows.Count > 0)
        {

            foreach (DataRow dr in dt.Rows)
            {
                sb.Append("<li style=\"width: 154px; height: 216px;\">");
                sb.Append("<table width=\"152\" height=\"163\" border=\"0\">");
                sb.Append("<tbody><tr>");
                //图集链接，图片
                sb.AppendFormat("<td align='center'><a href='/AlbumShowV_aid_{0}.html' target='_blank' class='bq'>", encrypttools.Encrypt(dr["aid"].ToString(), encrypttools.myKey));
                sb.AppendFormat("<img alt='5show美女' src='{0}' /></a></td></tr>", HttpUtility.HtmlEncode(dr["acover"].ToString()));
                sb.Append("</tbody></table>");
                //妹名,用户邦定后可查看图集所属用户空间
                sb.AppendFormat("<p><span>&gt;</span><a class='fs_12' href='/GirlShow_fid_{0}.html' target='_blank'>{1}</a></p>", dr["fid"], HttpUtility.HtmlEncode(dr["nickname"].ToString()));
                //信息
                sb.AppendFormat("<p>共<span class='fs_12'>{0}</span>张照片</p>", dr["picNum"].ToString());
                sb.Append("</li>");
            }
        }
        else
        {
            // The no-match message is still wrapped in the ul that is opened above and closed
            // below.
            sb.Append("<div class=\"bigpp_c\">没有搜索到匹配的用户相册！</div>");
        }

        sb.Append("</ul>");

        // The total and the markup are joined by @@, the same separator the rejection replies use.
        Response.Write(toalcount + "@@" + sb.ToString());
    }
}
