// Stand-in for the outside page-number control Thinksea.WebControls.PageNavigate (PageNavigate, its
// PageNumberEventHandler, PageNumberEventArgs), written from the pages that use it: they set
// RecordsCount, PageSize and PageIndex (0-based, from the query string) and give every page-number
// link its NavigateUrl in PageNumberDataBound. The control renders those links.
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Thinksea.WebControls.PageNavigate
{
	public class PageNumberEventArgs : EventArgs
	{
		private readonly int pageNumber;
		private readonly HyperLink pageNumberControl;

		public PageNumberEventArgs(int pageNumber, HyperLink pageNumberControl)
		{
			this.pageNumber = pageNumber;
			this.pageNumberControl = pageNumberControl;
		}

		/// <summary>The page (0-based) the link leads to.</summary>
		public int PageNumber
		{
			get { return pageNumber; }
		}

		/// <summary>The link, whose NavigateUrl the handler sets.</summary>
		public HyperLink PageNumberControl
		{
			get { return pageNumberControl; }
		}
	}

	[ToolboxData("<{0}:PageNavigate runat=server></{0}:PageNavigate>")]
	public class PageNavigate : WebControl, INamingContainer
	{
		public delegate void PageNumberEventHandler(object source, PageNumberEventArgs e);

		private const int NumberCount = 10;

		public event PageNumberEventHandler PageNumberDataBound;

		public PageNavigate() : base(HtmlTextWriterTag.Div)
		{
		}

		public int RecordsCount
		{
			get { object o = ViewState["RecordsCount"]; return o == null ? 0 : (int)o; }
			set { ViewState["RecordsCount"] = value < 0 ? 0 : value; }
		}

		public int PageSize
		{
			get { object o = ViewState["PageSize"]; return o == null ? 10 : (int)o; }
			set { ViewState["PageSize"] = value < 1 ? 1 : value; }
		}

		/// <summary>The current page, counted from 0.</summary>
		public int PageIndex
		{
			get { object o = ViewState["PageIndex"]; return o == null ? 0 : (int)o; }
			set { ViewState["PageIndex"] = value; }
		}

		private int PageCount
		{
			get { return Math.Max(1, (RecordsCount + PageSize - 1) / PageSize); }
		}

		protected virtual void OnPageNumberDataBound(PageNumberEventArgs e)
		{
			if (PageNumberDataBound != null)
				PageNumberDataBound(this, e);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			Controls.Clear();
			int pageCount = PageCount;
			int current = Math.Max(0, Math.Min(PageIndex, pageCount - 1));
			int first = (current / NumberCount) * NumberCount;
			int last = Math.Min(first + NumberCount, pageCount) - 1;

			AddLink(0, "首页", current > 0);
			AddLink(current - 1, "上一页", current > 0);
			if (first > 0)
				AddLink(first - 1, "...", true);
			for (int i = first; i <= last; i++)
				AddLink(i, (i + 1).ToString(CultureInfo.InvariantCulture), i != current);
			if (last < pageCount - 1)
				AddLink(last + 1, "...", true);
			AddLink(current + 1, "下一页", current < pageCount - 1);
			AddLink(pageCount - 1, "尾页", current < pageCount - 1);
			Controls.Add(new LiteralControl(string.Format(CultureInfo.InvariantCulture,
				"共{0}条 第{1}/{2}页", RecordsCount, current + 1, pageCount)));
		}

		private void AddLink(int page, string text, bool enabled)
		{
			HyperLink link = new HyperLink();
			link.Text = text;
			link.Enabled = enabled;
			Controls.Add(link);
			if (enabled)
				OnPageNumberDataBound(new PageNumberEventArgs(page, link));
			Controls.Add(new LiteralControl("&nbsp;"));
		}
	}
}
