/*
 * Looks up the cities of the posted province value through ProvinceSystem.GetCity and writes them
 * back as plain response text, for a client script to read.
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

public partial class Ajax_GetCity : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.Form["pro"] != null)
        {
            StringBuilder sbCity = new StringBuilder();
            DataTable dt = ProvinceSystem.GetCity(Request["pro"].Trim());
            if (dt != null && dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Each city name is prefixed with "&", so rows A and B give "&A&B", and
                    // splitting on "&" yields an empty first element; no rows, or a null table,
                    // writes an empty body.
                    sbCity.Append("&" + dr["city"].ToString());
                }
            }
            Response.Write(sbCity.ToString());
        }
    }
}
