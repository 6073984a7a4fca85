/*
 * Renders one page of ranked rows. bind reads top (the tab, default 2) and orderby (the time
 * window, default 1), and sets the CSS class strings and tab links that the markup prints. It then
 * loads 30 rows through belleSpace and builds the pager. str formats a stored name for display.
 */
using System;
using System.Data;
using Common;

public partial class mm_show : System.Web.UI.Page {

    #region 页面属性

    public string topStyle1;
    public string topStyle2;
    public string topStyle3;
    public string order;
    public string orderbyStyle1;
    public string orderbyStyle2;
    public string orderbyStyle3;
    public string divPageNum;
    public string show;
    public string cha;
    #endregion
    
    protected void Page_Load(object sender, EventArgs e) {
        bind();
    }

    public void bind() {
        // A missing top or orderby falls back to 2 or 1. A present but non-numeric value makes
        // int.Parse throw, and nothing here catches it.
        int top = (js.GetQuertString("top") == null ? 2 : int.Parse(js.GetQuertString("top").ToString()));
        int orderby = (js.GetQuertString("orderby") == null ? 1 : int.Parse(js.GetQuertString("orderby").ToString()));

        // Exactly one of the three orderby classes is "red". Values outside 1 to 3 highlight the
        // first one.
        switch (orderby) {
            case 1:
                orderbyStyle1 = "red";
                orderbyStyle2 = "";
                orderbyStyle3 = "";
                break;
            case 2:
                orderbyStyle2 = "red";
                orderbyStyle1 = "";
                orderbyStyle3 = "";
                break;
            case 3:
                orderbyStyle3 = "red";
                orderbyStyle1 = "";
                orderbyStyle2 = "";
                break;
            default:
                orderbyStyle1 = "red";
                orderbyStyle2 = "";
                orderbyStyle3 = "";
                break;
        }
        // top picks the active tab, the label and column name (show, cha), and the window links in
        // order. Tabs 2 and 3 offer 24 hours and 7 days, and tab 1 offers none. Any other top
        // value gets 24-, 12- and 6-hour links that point to top=1, while the original top still
        // goes to the query below.
        switch (top) {
            case 1:
                topStyle1 = "on";
                topStyle2 = "";
                topStyle3 = "";
                order = "";
                show = "时间:";
                cha = "vdate";
                break;
            case 2:
                topStyle2 = "on";
                topStyle1 = "";
                topStyle3 = "";
                order = " <li><a href=\"mm_show.aspx?top=2&orderby=1\" class=\"" + orderbyStyle1 + "\">24小时</a> </li> <li><a href=\"mm_show.aspx?top=2&orderby=2\" class=\"" + orderbyStyle2 + "\">7天</a> </li>";
                show = "火点数:";
                cha = "fireNum";
                break;
            case 3:
                topStyle3 = "on";
                topStyle1 = "";
                topStyle2 = "";
                order = " <li><a href=\"mm_show.aspx?top=3&orderby=1\" class=\"" + orderbyStyle1 + "\">24小时</a> </li> <li><a href=\"mm_show.aspx?top=3&orderby=2\" class=\"" + orderbyStyle2 + "\">7天</a> </li>";
                show = "浏览量:";
                cha = "viewNum";
                break;
            default:
                topStyle1 = "on";
                topStyle2 = "";
                topStyle3 = "";
                order = " <li><a href=\"mm_show.aspx?top=1&orderby=1\" class=\"" + orderbyStyle1 + "\">24小时</a> </li>"
                    + "<li><a href=\"mm_show.aspx?top=1&orderby=2\" class=\"" + orderbyStyle2 + "\">12小时</a> </li>"
                    + "<li><a href=\"mm_show.aspx?top=1&orderby=3\" class=\"" + orderbyStyle3 + "\">6小时</a> </li>";
                show = "时间:";
                cha = "vdate";
                break;
        }
        int pageIndex = 0, recordCount = 0, pageSize = 30;
        // A non-numeric pageIndex makes Convert.ToInt32 throw.
        if (js.GetQuertString("pageIndex") != null)
            pageIndex = System.Convert.ToInt32(js.GetQuertString("pageIndex"));

        DataTable myDT = Facade.AlbumSystem.belleSpace(top, orderby, pageIndex, pageSize, ref recordCount);

        if (myDT.Rows.Count > 0) {
            int pageCount = 0;
            // This is ceiling division. 61 records at 30 per page give 61/30 = 2, plus 1 for the
            // remainder, so 3 pages; 60 records give exactly 2.
            if (recordCount % pageSize == 0) {
                pageCount = recordCount / pageSize;
            }
            else {
                pageCount = (recordCount / pageSize) + 1;
            }
            rptList.DataSource = myDT;
            rptList.DataBind();

            // The pager only appears when there are more than 10 records, even though one page
            // holds 30.
            if (recordCount > 10)
                divPageNum = Pager.GetPaginationOld(Request.RawUrl, recordCount, pageCount, pageIndex);
        }
        else
            divPageNum = "暂无记录!";

    }


    public string str(object yStr) {

        string outStr = yStr.ToString().Trim();

        if (outStr == "")
            outStr = "我";


        return Server.HtmlEncode(Server.UrlDecode(outStr.Replace("\\u", "%u")));
    }
}
