/*
 * Returns a bare HTML select element listing the print models of the hospital named in the
 * HospitalID query value, ordered by model name. Each option carries the model ID as its value and
 * the template path in an Mpath attribute, and its text is "name(path)". Without a HospitalID the
 * response body is empty. The page never renders its own markup, because Response.End follows the
 * write.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
#region 命名空间
using BLL;
using System.Data.SqlClient;
#endregion


namespace Web.PrintModel
{
    public partial class GetPrintList : System.Web.UI.Page
    {
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Turns off client and proxy caching, so every request rebuilds the list from the
            // current table.
            Response.Expires = 0;
            Response.Cache.SetNoStore();

            string strHospitalID = "";
            string strOption = "";
            SqlDataReader reader = null;

            if (Request.QueryString["HospitalID"] != null)
            {
                // The value goes through SqlEncode because it is placed between quotes in the
                // filter text below.
                strHospitalID = BLL.BLL.SqlEncode(Request.QueryString["HospitalID"]);
            }

            if (strHospitalID != "")
            {
                ArrayList arr = new ArrayList();
                arr.Add("PrintModel.HospitalID='" + strHospitalID + "'");
                reader = DBSelect.SeletTable(new string[] { "PrintModel" }, new string[] { "PrintModel.PrtModelID", "PrintModel.PrtModelName", "PrintModel.PrtMPath" }, arr, "PrintModel.PrtModelName", true);
                string strPModelID = "";
                string strPModelName = "";
                string strPModelPath = "";
                strOption = "<select id=\"Models\" name=\"Models\" onchange=\"ModelListOnclick(this.value)\" style=\"WIDTH: 264px\">\r\n";
                // The blank first option means no model starts out selected, so picking any real
                // model fires onchange.
                strOption += "<option value=\"\" Mpath=\"\"></option>\r\n";
                while (reader.Read())
                {
                    strPModelID = Convert.ToString(reader["PrtModelID"]).Trim();
                    // Name and path are HTML-encoded because they go into attribute values and
                    // option text. The ID is only trimmed.
                    strPModelName = HttpUtility.HtmlEncode(Convert.ToString(reader["PrtModelName"]).Trim());
                    strPModelPath = HttpUtility.HtmlEncode(Convert.ToString(reader["PrtMPath"]).Trim());

                    if (strPModelName == "")
                    {
                        // An empty name becomes two non-breaking spaces so the option is not
                        // blank. The entity is added after encoding, so it stays raw.
                        strPModelName = "&nbsp;&nbsp;";
                    }

                    strOption = strOption + "<option value=\"" + strPModelID + "\" Mpath=\"" + strPModelPath + "\">" + strPModelName + "(" + strPModelPath + ")</option>\r\n";
                }

                strOption += "</select>\r\n";
            }
            // A reader exists only when a HospitalID was given. It is closed before the write.
            if (reader != null)
            {
                reader.Close();
            }

            Response.Write(strOption);
            // Ends the response so that only the fragment is sent.
            Response.End();
        }
    }
}
