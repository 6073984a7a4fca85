/*
 * Lists users 30 per page from UserAlbum.GetAll5ShowUserAll into vipRep, taking pageIndex from the
 * query string, and fills divPageNum with pager markup or an empty-result message on first load
 * only.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Common;
using Facade;

public partial class mm_vip : Page
{
    protected Module_Top Top1;
    protected Repeater vipRep;
    public string divPageNum;//分页标签
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            bind();
        }
    }

    public void bind()
    {
        int pageIndex = 0;
        int pageCount = 0;
        int pageSize = 30;
        if (js.GetQuertString("pageIndex") != null)
        {
            pageIndex = Convert.ToInt32(js.GetQuertString("pageIndex"));
        }
        // The out value is the total record count, not a page count; it is turned into pages
        // below.
        IList<UserInfo> test = Facade.UserAlbum.GetAll5ShowUserAll(pageIndex, pageSize, out pageCount);
        if (test.Count > 0)//获取到数据
        {
            int recordCount = pageCount;
            // Rounds up: 61 records at 30 per page give 61 / 30 = 2 with remainder 1, so 3 pages.
            pageCount = (pageCount % pageSize == 0) ? (pageCount / pageSize) : (pageCount / pageSize + 1);
            vipRep.DataSource = test;
            vipRep.DataBind();

            // With one page divPageNum stays null and no pager is shown.
            if (pageCount > 1)//当总页数大于1的时候，进行绑定循环
            {
                divPageNum = Pager.GetPaginationOld(Request.RawUrl, recordCount, pageCount, pageIndex);
            }
        }
        else
        {
            // The empty message is placed where the pager would go.
            divPageNum = "暂无记录!";
        }
    }
}
