/*
 * Lists album spaces page by page. Each load calls belleSpace with sex 1, member type 1 and 30
 * rows per page, taking pageIndex from the query string (default 0). It binds the rows to rptList
 * and builds the pager HTML into divPageNum. The str method prepares a stored name for display in
 * the bound rows.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Facade;
using Common;

public class mm_Space : Page
{
    protected Module_Top Top1;
    protected Repeater rptList;
    public string divPageNum;
    public string show;
    public string cha;
    protected void Page_Load(object sender, EventArgs e)
    {
        bind();
    }
    public void bind()
    {
        cha = "vdate";
        int searchSex = 1;     //搜索条件　性别===1或0
        int searchMember = 1;       //搜索条件二 vip = 2 ,普通 = 1
        // A non-numeric pageIndex makes Convert.ToInt32 throw.
        int pageparameter = 0;
        int totalcount = 0;
        int pageNum = 30;
        if (js.GetQuertString("pageIndex") != null)
        {
            pageparameter = Convert.ToInt32(js.GetQuertString("pageIndex"));
        }
        DataTable dt = AlbumSystem.belleSpace(searchSex, searchMember, pageparameter, pageNum, ref totalcount);
        if (dt.Rows.Count > 0)
        {
            int pageCount;
            // The page count is the total divided by 30 and rounded up. A total of 61 gives 61 %
            // 30 = 1, so 2 + 1 = 3 pages; a total of 60 gives exactly 2.
            if (totalcount % pageNum == 0)
            {
                pageCount = totalcount / pageNum;
            }
            else
            {
                pageCount = totalcount / pageNum + 1;
            }
            rptList.DataSource = dt;
            rptList.DataBind();

            // The pager is built only above 10 records, so with 1 to 10 rows divPageNum stays
            // null.
            if (totalcount > 10)
            {

                divPageNum = Pager.GetPaginationOld(Request.RawUrl, totalcount, pageCount, pageparameter);
            }
        }
        else
        {
            divPageNum = "暂无记录!";
        }
    }

    public string str(object yStr)
    {
        string sw = yStr.ToString().Trim();
        if (sw == "")
        {
            sw = "我";
        }
        return Server.HtmlEncode(Server.UrlDecode(sw.Replace("\\u", "%u")));
    }
}
