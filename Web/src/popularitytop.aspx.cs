/*
 * Builds one of three popularity listings as HTML strings, chosen by the top query value. Value 1,
 * the default when the value is absent, gives the weekly ranking; 2 gives the overall ranking; 3
 * gives the new-member gallery. Each branch fetches its rows, writes a three-tab menu into
 * menuleft with class pre on the active tab, and writes the list into mmTopShow. When the data is
 * null or empty, or top is any other number, both strings stay empty. The rankings request 20
 * rows, and the gallery is capped at 20 on the page side.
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
using System.Text;

public partial class PopularityTop : System.Web.UI.Page
{
    protected string mmTopShow = "";
    protected string menuleft = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack == false)
        {
            bind();
        }

    }

    public void bind()
    {
        StringBuilder sb = new StringBuilder();
        StringBuilder sb1 = new StringBuilder();

        int Size = 20;
        // int.Parse throws on a value that is not an integer, so only a missing top falls back to
        // 1.
        int Top = js.GetQuertString("top") == null ? 1 : int.Parse(js.GetQuertString("top").ToString());
        

        // The three if blocks are independent, but their values exclude each other, so at most one
        // runs.
        if (Top == 1)
        {

            DataTable mmData = Facade.PopularityTopSystem.GetmmRank(Size);
            if (mmData != null && mmData.Rows.Count > 0)
            {
                sb1.Append("<li class=\"pre\"><a href='PopularityTop.aspx?top=1'>周人气榜</a></li>");
                sb1.Append("<li ><a href='PopularityTop.aspx?top=2'>总人气榜</a></li>");
                sb1.Append("<li ><a href='PopularityTop.aspx?top=3'>新 人 馆</a></li>");
                sb.Append("<div class=\"BL_RigCont\">");
                sb.Append("<div class=\"BW_RigContPic\">");
                sb.Append("<ul class=\"newph\"><li><i>5SHOW</i></li><li class=\"bus1\">美女周排行榜</li><li class=\"bus2\">职业</li><li class=\"bus3\">火点数</li></ul>");
                
                for (int i = 0; i < mmData.Rows.Count; i++)
                {
                    DataRow row = mmData.Rows[i];

                    sb.Append("<div class=\"BW_RgtCe\">");
                    sb.Append("<div class=\"BW_dotline\"></div>");
                    sb.Append("<div class=\"BW_RgtCeImg\">");
                    // Every row links to GirlShow_fid_{fid}.html, and a broken head picture falls
                    // back to a default image through onerror.
                    sb.Append("<a class=\"BWimgBd\" href=\"GirlShow_fid_" + row["fid"].ToString() + ".html\"><img src=\"" + row["UserHeadPic"].ToString() + "\" onerror=\"this.src='common/images/defaultpicMMHead.jpg'\"/></a>");
                    sb.Append("</div>");
                    sb.Append("<p class=\"CeName\">");
                    sb.Append("<span class=\"edge\"></span>");

                    // Rows whose source is 15 get a candy icon after the name. source must hold
                    // integer text, or Convert.ToInt32 throws.
                    if (Convert.ToInt32(row["source"].ToString()) == 15)
                    {

                        // Nicknames are HTML-encoded, while fid, picture URLs and job text are
                        // written as stored.
                        sb.Append("<a class=\"BWname\" href=\"GirlShow_fid_" + row["fid"].ToString() + ".html\">" + HttpUtility.HtmlEncode(row["Nickname"].ToString()) + "</a>");
                        sb.Append("<img src=common/images/albumtop/candy.gif />");
                    }
                    else
                    {
                        sb.Append("<a class=\"BWname\" href=\"GirlShow_fid_" + row["fid"].ToString() + ".html\">" + HttpUtility.HtmlEncode(row["Nickname"].ToString()) + "</a>");
                    }
                    
                    sb.Append("</p>");
                    // An empty job, which is also what DBNull gives, shows a placeholder so every
                    // row keeps the same three columns.
                    if (!string.IsNullOrEmpty(row["job"].ToString()))
                    {
                        sb.Append("<p class=\"CeCareer\">" + row["job"].ToString() + "</p>");
                    }
                    else
                    {
                        sb.Append("<p class=\"CeCareer\">未知</p>");
                    }
                    // The weekly list shows FireNum in its last column.
                    sb.Append("<p class=\"CeUv\">" + row["FireNum"].ToString() + "</p>");
                    sb.Append("</div>");
                }
                sb.Append("</div>");
                sb.Append("<div class=\"BW_ClearRow\">");
                sb.Append("</div>");
                sb.Append("</div>");
            }
            this.mmTopShow = sb.ToString();
            this.menuleft = sb1.ToString();
        }


        if (Top == 2)
        {
            // Same row layout as the weekly list, except that the last column shows number and the
            // header row is followed by a clearing div.
            DataTable mmData = Facade.PopularityTopSystem.GetmmAlbumTop(Size);
            if (mmData != null && mmData.Rows.Count > 0)
            {
                sb1.Append("<li ><a href='PopularityTop.aspx?top=1'>周人气榜</a></li>");
                sb1.Append("<li class=\"pre\"><a href='PopularityTop.aspx?top=2'>总人气榜</a></li>");
                sb1.Append("<li ><a href='PopularityTop.aspx?top=3'>新 人 馆</a></li>");
                sb.Append("<div class=\"BL_RigCont\">");
                sb.Append("<div class=\"BW_RigContPic\">");

                sb.Append("<ul class=\"newph\"><li><i>5SHOW</i></li><li class=\"cap1\">人气总榜</li><li class=\"cap2\">职业</li><li class=\"cap3\">浏览量</li></ul>");

                sb.Append("<div style='clear:both; height:0px;'></div>");
                for (int i = 0; i < mmData.Rows.Count; i++)
                {
                    DataRow row = mmData.Rows[i];

                    sb.Append("<div class=\"BW_RgtCe\">");
                    sb.Append("<div class=\"BW_dotline\"></div>");
                    sb.Append("<div class=\"BW_RgtCeImg\">");
                    sb.Append("<a class=\"BWimgBd\" href=\"GirlShow_fid_" + row["fid"].ToString() + ".html\"><img src=\"" + row["UserHeadPic"].ToString() + "\" onerror=\"this.src='common/images/defaultpicMMHead.jpg'\"/></a>");
                    sb.Append("</div>");
                    sb.Append("<p class=\"CeName\">");
                    sb.Append("<span class=\"edge\"></span>");

                    // Same source 15 icon rule as the weekly list.
                    if (Convert.ToInt32(row["source"].ToString()) == 15)
                    {
                        sb.Append("<a class=\"BWname\" href=\"GirlShow_fid_" + row["fid"].ToString() + ".html\">" + HttpUtility.HtmlEncode(row["Nickname"].ToString()) + "</a>");
                        sb.Append("<img src=common/images/albumtop/candy.gif />");
                    }
                    else
                    {
                        sb.Append("<a class=\"BWname\" href=\"GirlShow_fid_" + row["fid"].ToString() + ".html\">" + HttpUtility.HtmlEncode(row["Nickname"].ToString()) + "</a>");
                    }
                    
                    sb.Append("</p>");
                    if (!string.IsNullOrEmpty(row["job"].ToString()))
                    {
                        sb.Append("<p class=\"CeCareer\">" + row["job"].ToString() + "</p>");
                    }
                    else
                    {
                        sb.Append("<p class=\"CeCareer\">未知</p>");
                    }
                    sb.Append("<p class=\"CeUv\">" + row["number"].ToString() + "</p>");
                    sb.Append("</div>");
                }

            }
            this.mmTopShow = sb.ToString();
            this.menuleft = sb1.ToString();
            
        }

        if (Top == 3)
        {
            // The gallery data arrives as an ArrayList whose items are cast to DataRow, so every
            // element must be one.
            ArrayList mmData = Facade.PopularityTopSystem.belleSpace();
            if (mmData != null && mmData.Count > 0)
            {
                sb1.Append("<li ><a href='PopularityTop.aspx?top=1'>周人气榜</a></li>");
                sb1.Append("<li ><a href='PopularityTop.aspx?top=2'>总人气榜</a></li>");
                sb1.Append("<li class=\"pre\"><a href='PopularityTop.aspx?top=3'>新 人 馆</a></li>");
                sb.Append("<div class=\"BL_RigCont\">");

                sb.Append("<div>");
                sb.Append("<img src=common/images/albumtop/new.gif />");
                sb.Append("</div>");
                sb.Append("<div class=\"BL_RigContPic\">");
                sb.Append("<ul class=\"BL_RigContCell\">");
                // Stops at 20 tiles even when more are returned.
                for (int i = 0; i < 20 && i < mmData.Count; i++)
                {
                    DataRow row = (DataRow)mmData[i];
                    sb.Append("<li>");
                    sb.Append("<div class=\"imgbd\">");
                    // Each tile shows the album cover acover with its own default image, then the
                    // nickname, then a line with the job and the photo count anum.
                    sb.Append("<a class=\"BLimgBd\" href=\"GirlShow_fid_" + row["fid"].ToString() + ".html\"><img src=\"" + row["acover"].ToString() + "\" onerror=\"this.src='common/images/defaultpicMM.jpg'\"/></a>");
                    sb.Append("</div>");
                    sb.Append("<p>");
                    sb.Append("<span>&gt;</span>");
                    sb.Append("<a target='_blank' href=\"GirlShow_fid_" + row["fid"].ToString() + ".html\">" + HttpUtility.HtmlEncode(row["nickname"].ToString()) + "</a>");
                    sb.Append("</p>");
                    sb.Append("<p>" + row["job"].ToString() + "&nbsp;&nbsp; 共&nbsp;&nbsp;<b>" + row["anum"].ToString() + "</b>&nbsp;&nbsp;张照片</p>");
                    sb.Append("</li>");
                }
                sb.Append("</ul>");
                sb.Append("</div>");
                sb.Append("<div class=\"BW_ClearRow\">");
                sb.Append("</div>");
                sb.Append("</div>");

            }
            this.mmTopShow = sb.ToString();
            this.menuleft = sb1.ToString();
        }

    }
}
