/*
 * Lists albums for a tag chosen by the type query value, fifteen per page. The rows are bound to
 * rptList, and pager HTML is built into divPageNum. A missing type falls back to 1, and any value
 * outside 1 to 7 uses the same tag as 1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Facade;


public partial class app360_index : System.Web.UI.Page
{
    public string divPageNum;
    public string tagkey = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        // int.Parse throws when type is present but not a number.
        int t = js.GetQuertString("type") == null ? 1 : int.Parse(js.GetQuertString("type").ToString());
      
        switch (t)
        {
            case 1:
                // Each tag is wrapped in percent signs before it is passed to GetTagAlbumList.
                bind("%性感%");
                break;
            case 2:
                bind("%清纯%");
                break;
            case 3:
                bind("%美腿%");
                break;
            case 4:
                bind("%可爱%");
                break;
            case 5:
                bind("%美胸%");
                break;
            case 6:
                bind("%浴室%");
                break;
            case 7:
                bind("%内衣%");
                break;
            default:
                bind("%性感%");
                break;
        }   
        
    }

    #region 绑定数据

    /// <summary>
    /// The tagkey parameter hides the tagkey field, so the field keeps its empty value.
    /// </summary>
    public void bind(string tagkey)
    {
        int pageNum = 0;//页数
        int pageIndex = 0;//页码
        int pageSize = 15;//每页数

        if (js.GetQuertString("pageIndex") != null)
        {
            pageIndex = Convert.ToInt32(js.GetQuertString("pageIndex"));
        }
        // pageIndex stays 0 when absent; pageNum comes back through the out parameter and is used
        // below as the total record count.
        DataTable dt = UserAlbum.GetTagAlbumList(tagkey, pageIndex, pageSize, out pageNum);

        if (dt.Rows.Count > 0)
        {
            int totalPages;
            // Rounds the page count up: 31 records give 31 / 15 = 2, plus 1 for the remainder, so
            // 3 pages, while 30 records give exactly 2.
            if (pageNum % pageSize == 0)
            {
                totalPages = pageNum / pageSize;
            }
            else
            {
                totalPages = pageNum / pageSize + 1;
            }
            rptList.DataSource = dt;
            rptList.DataBind();
            // Pager HTML is built only when there are more than 10 records, so divPageNum stays
            // null for smaller result sets.
            if (pageNum > 10) //小于10条不分页
            {
                divPageNum = Pager.GetPaginationOld(Request.RawUrl, pageNum, totalPages, pageIndex);
            }
        }
        else
        {
            divPageNum = "暂无记录!";
        }
    }

    #endregion

}
