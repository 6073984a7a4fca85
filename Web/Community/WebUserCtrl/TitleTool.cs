// The title bar of the HIS pages (Web.UserCtrl): a row of buttons, each a text and the script its click runs.
// Its view is Web/src/Web/UserCtrl/TitleTool.ascx.
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

namespace Web.UserCtrl
{
    public class TitleTool : UserControl
    {
        private readonly List<KeyValuePair<string, string>> buttons = new List<KeyValuePair<string, string>>();

        /// <summary>Adds a button: its text and the script its click runs.</summary>
        public void Add(string text, string onclick)
        {
            buttons.Add(new KeyValuePair<string, string>(text, onclick));
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<div class=\"TitleTool\">");
            foreach (KeyValuePair<string, string> b in buttons)
                writer.Write("<input type=\"button\" class=\"TitleToolButton\" value=\"{0}\" onclick=\"{1}\" />",
                    HttpUtility.HtmlAttributeEncode(b.Key), HttpUtility.HtmlAttributeEncode(b.Value));
            writer.Write("</div>");
            base.Render(writer);
        }
    }
}
