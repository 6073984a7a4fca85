/*
 * Shows album search results for the query value. Empty queries and a few excluded terms are
 * skipped. The album ids found are loaded as albums and bound to the results repeater, together
 * with a picture total, a pager and a hot-search block. When the search finds nothing, the results
 * panel is hidden and up to 8 hot albums are shown instead.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Text;

public partial class SearchResult : System.Web.UI.Page
{
    /// <summary>
    /// Read once when the type is first used; a missing or non-numeric AvgAlbumPic setting makes
    /// every use of the class fail.
    /// </summary>
    private static readonly int averageAlbumPics = int.Parse(System.Configuration.ConfigurationManager.AppSettings["AvgAlbumPic"]);    
    protected int total = 0;
    protected int TotalPic = 0;
    protected string pager;
    protected string query;
    protected string morequey;
    protected string HotSearch;

    protected void Page_Load(object sender, EventArgs e)
    {

        if (!Page.IsPostBack)
        {
            query = Server.UrlDecode(Request.QueryString["query"]);
            morequey = "更多" + query + "美女相册";

            // The exclusions are exact, case-sensitive matches, so "moko" and "MOKO" are skipped
            // but "Moko" is searched.
            if (!string.IsNullOrEmpty(query) && query != "美空" && query != "moko" && query!="MOKO")
            {
            	string pageStr = Request.QueryString["pageIndex"];
            	int page = 0;
            	// A missing or non-numeric pageIndex falls back to page 0; negative numbers are
            	// passed through as they are.
            	try
            	{
            		page = int.Parse(pageStr);
            	}
            	catch
            	{
            		page = 0;
            	}
                int pagesize = Facade.Searcher.PageSize;
                // Pages count from zero and the start offset is page × pagesize; for example, page
                // 2 with a page size of 20 starts at 40.
                IList<int> albums = Facade.Searcher.SearchByQuery(query, page * pagesize, out total);
                //is no results
                if (total <= 0)
                {
                    //search none
                    yesResultP.Visible = false;
                    noResultP.Visible = true;
                    DataTable hotTable = Facade.AlbumSystem.GetIndexHotAlbum();
                    if (hotTable != null)
                    {                        
                        // Clone copies only the schema, so the first rows are copied in one at a
                        // time, at most 8 of them.
                        DataTable currHotTable = hotTable.Clone();
                        int rowNumber = hotTable.Rows.Count > 8 ? 8 : hotTable.Rows.Count;
                        for (int i = 0; i < rowNumber; i++)
                        {                            
                            currHotTable.ImportRow(hotTable.Rows[i]);
                        }

                        hotAlbum.Visible = true;
                        hotRep.DataSource = currHotTable;
                        hotRep.DataBind();
                    }
                    // Returning here skips BindHotSearch, so HotSearch stays null when there are
                    // no results.
                    return;
                }
                IList<Common.AlbumInfo> albumList = new List<Common.AlbumInfo>(albums.Count);
                foreach (int albumId in albums)
                {
                    Common.AlbumInfo ai = Facade.UserAlbum.GetAlbumById(albumId);
                    // Ids that no longer load an album are dropped, so the list can be shorter
                    // than the page.
                    if (ai != null)
                    {
                        albumList.Add(ai);
                    }
                }
                int pageCount = (total % pagesize == 0) ? (total / pagesize) : ((total / pagesize) + 1);
                // With more than one page the picture total is estimated. For example, 45 results
                // with an average of 30 give 1350. With a single page the real AlbumNumber values
                // are added up.
                if (pageCount > 1) {
                    TotalPic = total * averageAlbumPics; 
                } else {
                    foreach (Common.AlbumInfo ai in albumList) {
                        TotalPic += ai.AlbumNumber;
                    }                    
                }
                
                // create bind pager
                pager = Pager.GetPaginationOld("/web/", total, pageCount, page);
                rptResult.DataSource = albumList;
                rptResult.DataBind();
                BindHotSearch();
            }
        }

    }

    /// <summary>
    /// Builds the hot-search HTML from at most the first 10 rows; the counter j ends the loop at
    /// the eleventh row.
    /// </summary>
    private void BindHotSearch()
    {
        StringBuilder sbHotHtml = new StringBuilder();
        DataTable dt = Facade.AlbumSystem.RecommendAlbumOrSearchKey(2);
        sbHotHtml.Append("<h1 class=\"h_title\">热门推荐<a href=\"http://www.ixreza.example/searchindex.aspx\" style=\"padding-left:100px\">更多</a></h1>");
        sbHotHtml.Append("<div class=\"favs\"><ul>");
        int j = 0;
        foreach (DataRow drow in dt.Rows)
        {
            if (j != 10)
            {
                string subcategoryname = drow["subcategoryname"].ToString();
                string subcategoryurl = drow["subcategoryurl"].ToString();
                string strDate;
                if (!drow.IsNull("addtime"))
                {
                    string mydatetime = drow["addtime"].ToString();
                    // The date is cut from the text form of addtime at fixed positions. When the
                    // text contains "2011", "2011-3-15 10:00" gives "3/15". Otherwise, "2010-03-15
                    // 10:00" gives "03/15". A shorter text throws.
                    if (mydatetime.Contains("2011"))
                    {
                        strDate = mydatetime.Substring(5, 1) + "/" + mydatetime.Substring(7, 2);
                    }
                    else
                    {
                        strDate = mydatetime.Substring(5, 2) + "/" + mydatetime.Substring(8, 2);
                    }
                }
                else
                {
                    // A null addtime shows today's month and day without leading zeros, for
                    // example "3/5".
                    strDate = System.DateTime.Now.Month.ToString() + "/" + System.DateTime.Now.Day.ToString();
                }
                sbHotHtml.AppendFormat("<li><a href='{0}' target='_blank' class='fs_12'>{1}</a>{2}</li>", subcategoryurl, subcategoryname, strDate);
                j = j + 1;
            }
            else
            {
                break;
            }
        }
        sbHotHtml.Append("</ul></div>");
        HotSearch = sbHotHtml.ToString();
    }
}
