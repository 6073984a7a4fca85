/*
 * Builds the HTML for a search index page from three facade tables: provinces with their cities,
 * album types with their tags, and job groups with job names. Each table is read once in row
 * order, and rows of one group must be adjacent: a group's first row opens a heading and list, and
 * later rows only add items to the list that is open. The sections go to ProCity, TypeTag and Job.
 * sbAll collects a jump menu of in-page anchors for all three, which ends up in KeyIndex. Item
 * links point to static /SearchResult/ pages named by the GB2312 URL-encoded text.
 */
using System;
using System.Text;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Facade;
using System.Collections;

public partial class SearchIndex : System.Web.UI.Page
{
    protected string ProCity = "";
    protected string TypeTag = "";
    protected string KeyIndex = "";
    protected string Job = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            //拼接省市
            StringBuilder sbProCity = new StringBuilder();
            // Holds the provinces already opened, so only the first row of each province starts a
            // new block.
            Hashtable ht = new Hashtable();
            DataTable dt = AlbumSystem.GetAllProviceAndCity();

            DataTable dtTT = AlbumSystem.GetAllTypeAndTag();

            DataTable dtJob = AlbumSystem.GetAllJob();

            StringBuilder sbAll = new StringBuilder();
            sbAll.Append("<p><a href='#p' style='color:#FF7200'>地区......</a></p><ul class='list1 blue1'>");

            #region ↑拼接省市信息
            if (dt != null)
            {
                bool isCount = false;
                int z = 0;
                // Example: rows (P1,A), (P1,B), (P2,C). Row 1 opens P1 with A and sets z to 1. Row
                // 2 adds B and sets isCount. Row 3 closes P1's list and opens P2 with C. The check
                // after the loop closes P2.
                foreach (DataRow dr in dt.Rows)
                {
                    object Id_Pro = dr["Pro"];
                    string City = dr["City"].ToString();
                    if (!ht.Contains(Id_Pro))
                    {
                        ht[Id_Pro] = 1;
                        // z is always 1 while a block is open (it is reset and then incremented
                        // for each new block), so this closes the previous list; it is false only
                        // for the very first group.
                        if (z == 1 || isCount)
                        {
                            z = 0;
                            sbProCity.Append("</ul>");
                            isCount = false;
                        }
                        // The anchor p{id} takes the id of the group's first row, and the menu
                        // entry added below links to the same id.
                        sbProCity.AppendFormat("<p><a name='p{0}' style='color:#FF7200'>{1}......</a></p><ul class='list1 blue1'>", dr["id"], Id_Pro);
                        // City names are URL-encoded as GB2312 bytes, so each Chinese character
                        // becomes two %XX pairs in the path.
                        sbProCity.AppendFormat("<li><a href='/SearchResult/{0}.html' target='_blank'>{1}</a></li>", HttpUtility.UrlEncode(City, Encoding.GetEncoding("gb2312")), City);

                        sbAll.AppendFormat("<li><a href='#p{0}'>{1}</a></li>", dr["id"], Id_Pro);
                        z++;
                    }
                    else
                    {
                        // Further cities of the current province go into the list that is still
                        // open.
                        isCount = true;
                        sbProCity.AppendFormat("<li><a href='/SearchResult/{0}.html' target='_blank'>{1}</a></li>", HttpUtility.UrlEncode(City, Encoding.GetEncoding("gb2312")), City);
                    }
                }
                // Closes the last open list; an empty table leaves z at 0, and nothing is
                // appended.
                if (z == 1)
                {
                    sbProCity.Append("</ul>");
                }
            }

            // ProCity becomes an empty string when dt is null, while the region part of the menu
            // is still closed.
            ProCity = sbProCity.ToString();
            sbAll.Append("</ul>");
            #endregion

            #region ↑拼接类型及标签信息
            sbAll.Append("<p><a href='#c' style='color:#FF7200'>类型特征......</a></p><ul class='list1 blue1'>");

            StringBuilder sbTT = new StringBuilder();
            Hashtable htTT = new Hashtable();

            if (dtTT != null)
            {
                bool isCount = false;
                int z = 0;
                // Several types can share one UseIntro, so this list ensures that each UseIntro
                // heading is printed only once and the types that follow it sit under it.
                ArrayList alUseIntro = new ArrayList();
                foreach (DataRow dr in dtTT.Rows)
                {
                    object UseIntro = dr["UseIntro"];
                    object TypeName = dr["TypeName"];
                    string TagName = dr["TagName"].ToString();
                    if (!htTT.Contains(TypeName))
                    {
                        htTT[TypeName] = 1;
                        if (z == 1 || isCount)
                        {
                            z = 0;
                            // Closes both the tag list and the surrounding txtlist1 div of the
                            // previous type.
                            sbTT.Append("</ul></div>");
                            isCount = false;
                        }
                        if (!alUseIntro.Contains(UseIntro))
                        {
                            alUseIntro.Add(UseIntro);
                            sbTT.AppendFormat("<p><a name='c{0}' style='color:#FF7200'>{1}......</a></p>", dr["TypeId"], UseIntro);
                        }
                        //取类型
                        sbTT.Append("<div class='txtlist1'>");
                        // The type's span links to its own search page and carries the anchor name
                        // c{TypeId}, which the menu entry below targets.
                        sbTT.AppendFormat("<span class='grey1'>『<a href='/SearchResult/{0}.html' name='c{1}'/>{2}</a>』</span>", HttpUtility.UrlEncode(TypeName.ToString(), Encoding.GetEncoding("gb2312")), dr["TypeId"], TypeName);
                        sbTT.Append("<ul class='txtlist2 blue1'>");
                        sbTT.AppendFormat("<li><a href='/SearchResult/{0}.html' target='_blank'>{1}</a></li>", HttpUtility.UrlEncode(TagName, Encoding.GetEncoding("gb2312")), TagName);

                        sbAll.AppendFormat("<li><a href='#c{0}'>{1}</a></li>", dr["TypeId"], TypeName);
                        z++;
                    }
                    else
                    {
                        isCount = true;
                        sbTT.AppendFormat("<li><a href='/SearchResult/{0}.html' target='_blank'>{1}</a></li>", HttpUtility.UrlEncode(TagName, Encoding.GetEncoding("gb2312")), TagName);
                    }
                }
                // Closes the last type's list and div when at least one type was opened.
                if (z == 1)
                {
                    sbTT.Append("</ul></div>");
                }
                // TypeTag stays empty when dtTT is null.
                TypeTag = sbTT.ToString();
            }
            sbAll.Append("</ul>");
            #endregion

            #region ↑拼接职业信息
            sbAll.Append("<p><a href='#j' style='color:#FF7200'>职业......</a></p><ul class='list1 blue1'>");

            StringBuilder sbJob = new StringBuilder();
            Hashtable htJob = new Hashtable();

            if (dtJob != null)
            {
                bool isCount = false;
                int z = 0;
                ArrayList alUseIntro = new ArrayList();
                foreach (DataRow dr in dtJob.Rows)
                {
                    object UseIntro = dr["UseIntro"];
                    object TypeName = dr["TypeName"];
                    string JobName = dr["JobName"].ToString();
                    // The job section uses the same grouping as the types, keyed by TypeName, with
                    // job names as the list items.
                    if (!htJob.Contains(TypeName))
                    {
                        htJob[TypeName] = 1;
                        if (z == 1 || isCount)
                        {
                            z = 0;
                            sbJob.Append("</ul></div>");
                            isCount = false;
                        }
                        if (!alUseIntro.Contains(UseIntro))
                        {
                            alUseIntro.Add(UseIntro);
                            sbJob.AppendFormat("<p><a name='c{0}' style='color:#FF7200'>{1}......</a></p>", dr["TypeId"], UseIntro);
                        }
                        //取类型
                        sbJob.Append("<div class='txtlist1'>");
                        // The group span carries j{TypeId}, which matches the menu link added for
                        // jobs.
                        sbJob.AppendFormat("<span class='grey1'>『<a href='/SearchResult/{0}.html' name='j{1}'/>{2}</a>』</span>", HttpUtility.UrlEncode(TypeName.ToString(), Encoding.GetEncoding("gb2312")), dr["TypeId"], TypeName);
                        sbJob.Append("<ul class='txtlist2 blue1'>");
                        sbJob.AppendFormat("<li><a href='/SearchResult/{0}.html' target='_blank'>{1}</a></li>", HttpUtility.UrlEncode(JobName, Encoding.GetEncoding("gb2312")), JobName);

                        sbAll.AppendFormat("<li><a href='#j{0}'>{1}</a></li>", dr["TypeId"], TypeName);
                        z++;
                    }
                    else
                    {
                        isCount = true;
                        sbJob.AppendFormat("<li><a href='/SearchResult/{0}.html' target='_blank'>{1}</a></li>", HttpUtility.UrlEncode(JobName, Encoding.GetEncoding("gb2312")), JobName);
                    }
                }
                if (z == 1)
                {
                    sbJob.Append("</ul></div>");
                }
                // Job stays empty when dtJob is null.
                Job = sbJob.ToString();
            }
            sbAll.Append("</ul>");
            #endregion

            // KeyIndex receives the three-part jump menu built alongside the sections.
            KeyIndex = sbAll.ToString();
        }
    }
}
