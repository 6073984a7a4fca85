/*
 * Reports debug files found on the server. On the first, non-postback request it asks
 * BLL.BLL.DLLCheck for a list of file names and renders them as an HTML table with one row per
 * file. That markup alone is written as the whole response. When the list is empty, strHtml keeps
 * its initial empty string and the body is empty.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using System.Text;

namespace  Web
{
    public class appcheck : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        //记录非正常的路径
        protected string strHtml = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip everything, so the check runs only on the first request for the page.
            if (!this.Page.IsPostBack)
            {
             
                HisControl.HisLogin.SetHeaderNoCache();
                //调试文件
                ArrayList ar = BLL.BLL.DLLCheck();
      
                #region 系统文件异常
                if (ar.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(@"
                <table width='300' name='tb_dll' id='tb_dll' height='100%' border='0' cellpadding='0' cellspacing='0' class='innerTable' color='white' style='display:'>
                <tr align='center'>
                    <td class='innerTd'>
                        文件名
                    </td>
                    <td class='innerTd'>
                        状态
                    </td>
                    <td class='innerTd'>
                        含义
                    </td>
                </tr>
                ");
                    for (int i = 0; i < ar.Count; i++)
                    {
                        // Each list entry is written through ToString as the file name. The status
                        // column always shows the same debug-file text, and the meaning column is
                        // always blank.
                        sb.Append(@"
                    <tr align='center'>
                    <td class='innerTd'>
                        " + ar[i].ToString() + @"
                    </td>
                    <td class='innerTd'>
                        调试文件
                    </td>
                    <td class='innerTd'>
                        &nbsp;
                    </td>
                    </tr>
                    ");
                    }
                    sb.Append(@"</table>");

                    strHtml = sb.ToString();
                }
                #endregion

                Response.Write(strHtml);
                // Response.End stops the request here, so none of the page's own markup follows
                // the table.
                Response.End();
            }
        }
    }
}
