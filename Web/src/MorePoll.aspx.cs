/*
 * Lists one page of poll records for the caller's IP from PopularityTopSystem.SelectDayMorePoll,
 * ten records per page. It binds them to Repeater1 and sets divPageNum to the pager markup or to a
 * no-records message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using Facade;
using DataAccess;

public class MorePoll : System.Web.UI.Page
{
    protected Module_Top2 Top1;
    protected Repeater Repeater1;
    protected string divPageNum = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        bind();
    }
    public void bind()
    {
        // When the X-Forwarded-For header is present, its value is used as given in place of
        // UserHostAddress.
        string userIp = Request.Headers["X-Forwarded-For"] == null ? Request.UserHostAddress : Request.Headers["X-Forwarded-For"].ToString();
    
        int pIndex = 0;
        int totalCount = 0;
        int pSize = 10;
        // pageIndex defaults to 0 when it is absent from the query.
        if (js.GetQuertString("pageIndex") != null)
        {
            pIndex = Convert.ToInt32(js.GetQuertString("pageIndex"));
        }
        System.Data.DataTable dt = Facade.PopularityTopSystem.SelectDayMorePoll(userIp, pIndex, pSize, out totalCount);
        if (dt.Rows.Count > 0)
        {
            // Ceiling of totalCount over pSize, so 25 records give two full pages plus a
            // remainder, which is 3 pages.
            int pCount = ((totalCount % pSize) == 0) ? (totalCount / pSize) : (totalCount / pSize + 1);
            Repeater1.DataSource = dt;
            Repeater1.DataBind();
            // The pager appears only when there are more records than fit on one page of 10.
            if (totalCount > 10)
            {
                divPageNum = Pager.GetPaginationOld(Request.RawUrl, totalCount, pCount, pIndex);
            }
        }
        else
        {
            divPageNum = "暂无记录!";
        }
    }
}
