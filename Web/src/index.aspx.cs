/*
 * Shows one page of albums for a tag. Page_Load turns the query-string type into a LIKE pattern.
 * bind then fetches 15 rows for that pattern, binds them to the repeater, and sets divPageNum to
 * pager markup or a no-records message.
 */
using System;
using System.Web.SessionState;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

public partial class appqq_index : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // With no type the value is 1. A non-numeric type makes int.Parse throw.
        int type = (js.GetQuertString("type") == null) ? 1 : int.Parse(js.GetQuertString("type").ToString());
        switch (type)
        {
            case 1: bind("%性感%"); break;
            case 2: bind("%清纯%"); break;
            case 3: bind("%美腿%"); break;
            case 4: bind("%可爱%"); break;
            case 5: bind("%美胸%"); break;
            case 6: bind("%浴室%"); break;
            case 7: bind("%内衣%"); break;
            // Types outside 1–7 use the same pattern as type 1.
            default: bind("%性感%"); break;
           
        }
    }
     public string divPageNum;
    public void bind(string tagkey)
    {
        int countNum = 0;
        //总数量
        int pageIndex = (js.GetQuertString("pageIndex") == null) ? 0 : Convert.ToInt32(js.GetQuertString("pageIndex"));
        //第几页  
        int pageSize = 15;
        DataTable dt = Facade.UserAlbum.GetTagAlbumList(tagkey, pageIndex, pageSize, out countNum);
        if (dt.Rows.Count > 0)
        {
            // Rounds the page count up; for example, 31 rows at 15 per page gives 2 pages plus 1,
            // so 3 pages.
            int pageCounts = countNum % pageSize == 0 ? (countNum / pageSize) : ((countNum / pageSize) + 1);
            //共有页数 

            rptList.DataSource = dt;
            rptList.DataBind();
            // With 10 or fewer rows in total, divPageNum stays null.
            if (countNum > 10)
            {
                divPageNum = Pager.GetPaginationOld(Request.RawUrl, countNum, pageCounts, pageIndex);
            }

       }
        else
        {
            divPageNum = "暂无记录!";
        }
    }
}
