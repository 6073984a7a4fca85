// Stand-in for the outside date-entry control Infragistics.WebUI.WebDataInput.WebDateTimeEdit,
// written from the pages that use it: they read and write its Text and set Enabled. It renders a
// text box and takes back what the browser posts.
using System;
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.WebUI.WebDataInput
{
	[ToolboxData("<{0}:WebDateTimeEdit runat=server></{0}:WebDateTimeEdit>")]
	public class WebDateTimeEdit : WebControl, IPostBackDataHandler
	{
		public WebDateTimeEdit() : base(HtmlTextWriterTag.Input)
		{
		}

		public string Text
		{
			get { object o = ViewState["Text"]; return o == null ? "" : (string)o; }
			set { ViewState["Text"] = value; }
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
			writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			writer.AddAttribute(HtmlTextWriterAttribute.Value, Text);
			base.AddAttributesToRender(writer);
		}

		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			string posted = postCollection[postDataKey];
			if (posted == null || posted == Text)
				return false;
			Text = posted;
			return true;
		}

		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
		}
	}
}
