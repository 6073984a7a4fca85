/*
 * On every request, copies the first element returned for each of two system parameters into
 * hidden fields, so client script on the page can read both values.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL.Admin;
using Parameter = BLL.Admin.Parameter;

namespace Web.UserMenu
{
    public partial class oDoctMenu : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.HiddenField Hid_Word;
        protected System.Web.UI.WebControls.HiddenField Hid_Xml;

        protected void Page_Load(object sender, EventArgs e)
        {
            Hid_Xml.Value = Parameter.GetParameterValue("采用XML结构化电子病历", "")[0];
            Hid_Word.Value = Parameter.GetParameterValue("采用Word电子病历", "")[0];
        }
    }
}
