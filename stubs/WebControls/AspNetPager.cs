// Stand-in for the outside pager control Wuqi.Webdiyer.AspNetPager (with PageChangedEventArgs and
// PageChangedEventHandler), written from the pages that use it: they set RecordCount, PageSize,
// CurrentPageIndex (1-based) and CustomInfoText, read PageCount, and handle PageChanged, whose
// NewPageIndex they store and bind with. The pager renders the info text and page links; a click
// posts back and raises PageChanged with the chosen page.
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
	public delegate void PageChangedEventHandler(object src, PageChangedEventArgs e);

	public class PageChangedEventArgs : EventArgs
	{
		private readonly int newPageIndex;

		public PageChangedEventArgs(int newPageIndex)
		{
			this.newPageIndex = newPageIndex;
		}

		/// <summary>The page (1-based) the user chose.</summary>
		public int NewPageIndex
		{
			get { return newPageIndex; }
		}
	}

	[ToolboxData("<{0}:AspNetPager runat=server></{0}:AspNetPager>")]
	public class AspNetPager : WebControl, IPostBackEventHandler
	{
		private const int NumericButtonCount = 10;

		public event PageChangedEventHandler PageChanged;

		public AspNetPager() : base(HtmlTextWriterTag.Div)
		{
		}

		public int RecordCount
		{
			get { object o = ViewState["RecordCount"]; return o == null ? 0 : (int)o; }
			set { ViewState["RecordCount"] = value < 0 ? 0 : value; }
		}

		public int PageSize
		{
			get { object o = ViewState["PageSize"]; return o == null ? 10 : (int)o; }
			set { ViewState["PageSize"] = value < 1 ? 1 : value; }
		}

		/// <summary>The current page, counted from 1.</summary>
		public int CurrentPageIndex
		{
			get { object o = ViewState["CurrentPageIndex"]; return o == null ? 1 : (int)o; }
			set { ViewState["CurrentPageIndex"] = value; }
		}

		/// <summary>Number of pages that RecordCount fills at PageSize; at least 1.</summary>
		public int PageCount
		{
			get
			{
				int count = (RecordCount + PageSize - 1) / PageSize;
				return count < 1 ? 1 : count;
			}
		}

		/// <summary>HTML shown beside the page links.</summary>
		public string CustomInfoText
		{
			get { object o = ViewState["CustomInfoText"]; return o == null ? "" : (string)o; }
			set { ViewState["CustomInfoText"] = value; }
		}

		protected virtual void OnPageChanged(PageChangedEventArgs e)
		{
			if (PageChanged != null)
				PageChanged(this, e);
		}

		void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
		{
			int page;
			if (!int.TryParse(eventArgument, NumberStyles.Integer, CultureInfo.InvariantCulture, out page))
				return;
			if (page > PageCount)
				page = PageCount;
			if (page < 1)
				page = 1;
			CurrentPageIndex = page;
			OnPageChanged(new PageChangedEventArgs(page));
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			int pageCount = PageCount;
			int current = Math.Max(1, Math.Min(CurrentPageIndex, pageCount));

			if (CustomInfoText.Length > 0)
			{
				writer.AddStyleAttribute("float", "left");
				writer.RenderBeginTag(HtmlTextWriterTag.Span);
				writer.Write(CustomInfoText);
				writer.RenderEndTag();
			}

			writer.AddStyleAttribute("float", "right");
			writer.RenderBeginTag(HtmlTextWriterTag.Span);
			RenderLink(writer, 1, "首页", current > 1);
			RenderLink(writer, current - 1, "上一页", current > 1);

			int first = ((current - 1) / NumericButtonCount) * NumericButtonCount + 1;
			int last = Math.Min(first + NumericButtonCount - 1, pageCount);
			if (first > 1)
				RenderLink(writer, first - 1, "...", true);
			for (int i = first; i <= last; i++)
				RenderLink(writer, i, i.ToString(CultureInfo.InvariantCulture), i != current);
			if (last < pageCount)
				RenderLink(writer, last + 1, "...", true);

			RenderLink(writer, current + 1, "下一页", current < pageCount);
			RenderLink(writer, pageCount, "尾页", current < pageCount);
			writer.RenderEndTag();

			writer.AddStyleAttribute("clear", "both");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			writer.RenderEndTag();
		}

		private void RenderLink(HtmlTextWriter writer, int page, string text, bool enabled)
		{
			if (enabled && Enabled)
			{
				string argument = page.ToString(CultureInfo.InvariantCulture);
				string href = Page != null
					? Page.ClientScript.GetPostBackClientHyperlink(this, argument)
					: "javascript:__doPostBack('" + UniqueID + "','" + argument + "')";
				writer.AddAttribute(HtmlTextWriterAttribute.Href, href);
				writer.RenderBeginTag(HtmlTextWriterTag.A);
				writer.WriteEncodedText(text);
				writer.RenderEndTag();
			}
			else
			{
				writer.RenderBeginTag(HtmlTextWriterTag.Span);
				writer.WriteEncodedText(text);
				writer.RenderEndTag();
			}
			writer.Write("&nbsp;");
		}
	}
}
