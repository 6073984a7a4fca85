/*
 * Fills the search page's two province dropdowns from the facade's province table, once, on first
 * load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class _Search : System.Web.UI.Page
{
    protected Module_Top Top1;
    protected System.Web.UI.HtmlControls.HtmlSelect ddlType;
    protected System.Web.UI.HtmlControls.HtmlSelect ddlChar;
    protected System.Web.UI.HtmlControls.HtmlSelect ddlJob;
    protected System.Web.UI.HtmlControls.HtmlSelect ddlPro1;
    protected System.Web.UI.HtmlControls.HtmlSelect ddlPro2;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            GetProvince();
        }
    }

    /// <summary>
    /// 绑定省份
    /// </summary>
    public void GetProvince()
    {
        if (ddlPro1.Items.Count > 0)
            ddlPro1.Items.Clear();
        if (ddlPro2.Items.Count > 0)
            ddlPro2.Items.Clear();
        // Each list starts with an entry whose value is empty, so leaving the province unset
        // submits an empty string; a null or empty table leaves only that entry.
        ddlPro1.Items.Add(new ListItem("不限", ""));
        ddlPro2.Items.Add(new ListItem("不限", ""));
        DataTable pro = Facade.ProvinceSystem.GetProvince();
        if (pro != null && pro.Rows.Count > 0)
        {
            foreach (DataRow row in pro.Rows)
            {
                // The pro column gives both text and value, and the same ListItem instance is
                // added to both lists.
                ListItem _item = new ListItem(row["pro"].ToString(), row["pro"].ToString());
                ddlPro1.Items.Add(_item);
                ddlPro2.Items.Add(_item);
            }
        }
    }
}
