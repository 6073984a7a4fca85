/*
 * Serves one page of a user's albums as a JSON array, taking pageindex, fid and t from the query
 * string. BindAlbum loads the whole album table through one of two lookups and adds a caid column
 * holding each aid encrypted. It then copies at most 8 rows for the requested page and writes them
 * out by hand-built JSON. Any exception inside BindAlbum leaves the response empty.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using Facade;

/// <summary>
/// 按页输出用户相册的json格式数据
/// 目的：防止刷新
/// </summary>

public partial class Ajax_Album : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        int pageindex = 0;
        int fid = 0;

        //1、获取当前分页索引
        pageindex = Convert.ToInt16(Request.QueryString["pageindex"]);
        string tempFid = Request.QueryString["fid"];
        fid = Convert.ToInt32(tempFid);
        string userType = Request.QueryString["t"];
        BindAlbum(pageindex, fid, userType);
    }

    private void BindAlbum(int pageindex, int fid, string userType)
    {
        try
        {
            // Only t equal to "1" looks the user up by member id; any other value, including a
            // missing t, looks up by fid.
            DataTable oldTable = userType == "1" ? AlbumSystem.SomeonesAlbumByMemberId(fid) : AlbumSystem.SomeonesAlbum(fid);
            oldTable.Columns.Add(new DataColumn("caid"));

            //加密专辑aid
            for (int i = 0; i < oldTable.Rows.Count; i++)
            {
                oldTable.Rows[i]["caid"] = Common.encrypttools.Encrypt(oldTable.Rows[i]["aid"].ToString(), Common.encrypttools.myKey);
            }

            DataTable newTable = new DataTable();//分页后的数据
            newTable = oldTable.Clone();//克隆结构
            // Page 2 starts at row 16.
            int startIndex = pageindex * 8;//分页开始时的索引
            int index = startIndex;

            while (newTable.Rows.Count < 8)//新表中数据未达到8条时，循环添加新的数据（每分页显示8条数据）
            {
                try
                {
                    // Reading past the last row throws, which ends the copy. With 19 rows and page
                    // 2, rows 16 to 18 are copied, index 19 throws, and the page holds 3 albums.
                    newTable.ImportRow(oldTable.Rows[index++]);//导入数据（外键约束异常）
                }
                catch
                {
                    break;
                }
            }

            //2、拼接字符串==>json格式数据串
            StringBuilder sbRetString = new StringBuilder();
            sbRetString.Append("[");

            foreach (DataRow dr in newTable.Rows)
            {
                string aname = dr["aname"].ToString();
                // Only names whose length leaves remainder 2 when divided by 6 (for example 14
                // characters) are checked for a trailing backslash pair.
                if (aname.Length % 6 == 2)//表示是编码过的utf-8编码（编码方法：%u4E2D）
                {
                    //文字占2个字符长度（注意小数，00）
                    if (aname[aname.Length - 2] == '\\')
                        aname = aname.Substring(0, aname.Length - 2);//多出来是“0”
                }

                sbRetString.Append("{");
                sbRetString.AppendFormat("\"caid\":\"{0}\",", dr["caid"].ToString());
                // Backslashes are doubled and double quotes become single quotes after decoding,
                // so the name cannot end the JSON string early.
                sbRetString.AppendFormat("\"aname\":\"{0}\",", Server.UrlDecode(aname.Trim().Replace("\\\\u", "%u")).Replace("\\", "\\\\").Replace("\"", "'"));
                sbRetString.AppendFormat("\"acover\":\"{0}\",", dr["acover"]);
                sbRetString.AppendFormat("\"anum\":\"{0}\"", dr["anum"]);
                sbRetString.Append("},");
            }
            // Drops the trailing comma after the last object; an empty page gives "[]".
            if (newTable.Rows.Count > 0)
                sbRetString.Remove(sbRetString.Length - 1, 1);
            sbRetString.Append("]");
            //3、页面输出json格式
            Response.Write(sbRetString);
        }
        catch (Exception)
        {
        }
    }
}
