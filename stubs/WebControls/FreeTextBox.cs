// Stand-in for the outside rich-text editor FreeTextBoxControls.FreeTextBox, written from the pages
// that use it: they read and write its Text (HTML) and set ReadOnly. It renders a text area holding
// the HTML and takes back what the browser posts.
using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FreeTextBoxControls
{
	[ToolboxData("<{0}:FreeTextBox runat=server></{0}:FreeTextBox>")]
	[ValidationProperty("Text")]
	public class FreeTextBox : WebControl, IPostBackDataHandler
	{
		public FreeTextBox() : base(HtmlTextWriterTag.Textarea)
		{
		}

		public string Text
		{
			get { object o = ViewState["Text"]; return o == null ? "" : (string)o; }
			set { ViewState["Text"] = value; }
		}

		public bool ReadOnly
		{
			get { object o = ViewState["ReadOnly"]; return o != null && (bool)o; }
			set { ViewState["ReadOnly"] = value; }
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			writer.AddAttribute(HtmlTextWriterAttribute.Rows, "12");
			writer.AddAttribute(HtmlTextWriterAttribute.Cols, "80");
			if (ReadOnly)
				writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "readonly");
			base.AddAttributesToRender(writer);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.Write(HttpUtility.HtmlEncode(Text));
		}

		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			string posted = postCollection[postDataKey];
			if (ReadOnly || posted == null || posted == Text)
				return false;
			Text = posted;
			return true;
		}

		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
		}
	}
}
