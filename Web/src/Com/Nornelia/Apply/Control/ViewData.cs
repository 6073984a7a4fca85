/*
 * Renders a Repeater that pages an in-memory list itself and appends a pager row with first,
 * previous, next and last links, a page counter, a page drop-down and an optional delete button.
 * The caller sets DataSource to an IList, which also fixes ItemCount. On binding, OnDataBinding
 * passes the base Repeater only the slice for CurrentPageIndex. Page changes come from the "page"
 * request value on load or from "CHANGEPAGE$n" postbacks, and they only raise PageIndexChanged.
 * The handler must set CurrentPageIndex and call DataBind again before the new page shows.
 */
using System;
using System.Web.UI;
using System.Collections;
using System.Web.UI.WebControls;
using Com.Nornelia.Apply.Control;
using System.Text.RegularExpressions;

namespace Com.Nornelia.Apply.Control
{
	/// <summary>
	/// 支持数据库分页信息提示的数据展示控件
	/// </summary>
	public class ViewData : Repeater, IPostBackEventHandler
	{
		/// <summary>
		/// Strips a "&amp;page=" parameter and its digits only where it begins the string, so
		/// "&amp;page=3&amp;x=1" becomes "&amp;x=1" while "&amp;x=1&amp;page=3" is left as it is.
		/// </summary>
		private static readonly Regex RX = new Regex("^&page=\\d+", RegexOptions.Compiled);

		private const string CHANGEPAGE = "CHANGEPAGE";
		private const string HTML1 = "<tr ><td class=td11  colspan={0} align=right>";
		private const string HTML2 = "</td></tr>";
		private const string PAGEORDER = "&nbsp;页次：{0}/{1}页&nbsp;|";
		private const string PAGECOUNT = "&nbsp;共有{0}条记录&nbsp;";
		private const string LINK_ADD = "&nbsp;<input type=\"button\" class=\"button\" value=\"添加\" onclick=\"javascript:location.href='{0}'\">";
		protected string emptyText;
		private string LINK_FIRST = "";
		private string LINK_LAST = "";
		private string addUrl = "";
		const string KEY_PAGE = "page";
		const string COMMA = "?";
		const string AMP = "&";
		private int pageSize = 14;
		private bool allowPageing = true;//是否允许分页
		private bool searching = false;//是否包含查询条件
		IList dataSource;
		private int currentPageIndex;
		private int itemCount;
		private int col;
		

		public event DataGridPageChangedEventHandler PageIndexChanged;
		/// <summary>
		/// 执行button按钮或不带CommandName的LinkButton按钮后执行
		/// </summary>
		public event EventHandler Click;
		#region Properties
		/// <summary>
		/// 数据源
		/// </summary>
		public override object DataSource
		{
			set
			{
				try
				{
					// A value that is not an IList fails the cast, and a null value fails on
					// Count; both land in the catch, leaving no list and zero items.
					dataSource = (IList)value;
					ItemCount = dataSource.Count;
				}
				catch
				{
					dataSource = null;
					ItemCount = 0;
				}
			}
		}
		/// <summary>
		/// 页面记录大小
		/// </summary>
		public int PageSize
		{
			get { return pageSize; }
			set { pageSize = value; }
		}
		/// <summary>
		/// 是否检索
		/// </summary>
		public bool Searching
		{
			get { return searching; }
			set { searching = value; }
		}
		/// <summary>
		/// 列数
		/// </summary>
		public int Cols
		{
			set { col = value; }
		}
		/// <summary>
		/// 添加页面URL
		/// </summary>
		public string AddUrl
		{
			set { addUrl = value; }
		}
		protected int PageCount
		{
			get
			{
				// Rounds up: 30 items at 14 per page give 30/14 = 2 with remainder 2, so 3 pages,
				// and 0 items give 0 pages. PageSize is the divisor and must not be zero.
				if (ItemCount % pageSize == 0)
					return ItemCount / pageSize;
				else return (ItemCount / pageSize) + 1;
			}
		}
		/// <summary>
		/// 记录总数
		/// </summary>
		protected virtual int ItemCount
		{
			get { return itemCount; }
			set { itemCount = value; }
		}
		/// <summary>
		/// 当前页面记录索引
		/// </summary>
		public virtual int CurrentPageIndex
		{
			// A one-based page number, where 0 means unset and is bound as page 1.
			get { return currentPageIndex; }
			set { currentPageIndex = value; }
		}
		/// <summary>
		/// 无记录时的提示文字
		/// </summary>
		public string EmptyText
		{
			set { emptyText = value; }
		}

		public bool AllowPageing
		{
			set { allowPageing = value; }
		}
		#endregion

		public void SetPage(int index)
		{
			// Only raises the event; currentPageIndex stays unchanged until a handler assigns it.
			OnPageIndexChanged(new DataGridPageChangedEventArgs(this, index));
		}

		protected override void OnLoad(System.EventArgs e)
		{
			if (Visible)
			{
				EnableViewState = false;
				// A missing "page" value means page 1, and a value that is not an integer makes
				// int.Parse throw.
				string pageNo = Context.Request[KEY_PAGE];
				int cur = (pageNo == null ? 1 : int.Parse(pageNo));
				SetPage(cur);
			}
		}

		protected override void Render(System.Web.UI.HtmlTextWriter writer)
		{
			string url = System.Web.HttpContext.Current.Server.UrlDecode(Context.Request.Url.Query.Replace("?", "&"));
			if (searching)
				url += "&searching=1";
			else
				url += "&searching=0";
			url = RX.Replace(url, string.Empty);
			
			base.Render (writer);
			if (allowPageing)
			{
				int imagechangepage;
				writer.Write(string.Format(HTML1, col));

				if (currentPageIndex > 1)
				{
					imagechangepage = currentPageIndex - 1;
					// The first-page link posts back page 0, which OnDataBinding turns into page 1
					// once a handler stores it in CurrentPageIndex.
					writer.Write("&nbsp;<a id=prev" + UniqueID + " href=javascript:" + Page.GetPostBackEventReference(this, "CHANGEPAGE$0") + ">首页</a>&nbsp;|");
					writer.Write("&nbsp;<a id=prev" + UniqueID + " href=javascript:" + Page.GetPostBackEventReference(this, "CHANGEPAGE$" + imagechangepage) + ">上一页</a>&nbsp;|");
				}
				else
				{
					writer.Write("<font color=#757D78>首页</font>&nbsp;|");
					writer.Write("&nbsp;<font color=#757D78>上一页</font>&nbsp;|");
				}

				// Next and last stay links only while pages remain, and with no items PageCount is
				// 0, so they show greyed out.
				if (currentPageIndex < PageCount)
				{
					imagechangepage = currentPageIndex + 1;
					writer.Write("&nbsp;<a id=next" + UniqueID + " href=javascript:" + Page.GetPostBackEventReference(this, "CHANGEPAGE$" + imagechangepage) + ">下一页</a>&nbsp;|");
					writer.Write("&nbsp;<a id=next" + UniqueID + " href=javascript:" + Page.GetPostBackEventReference(this, "CHANGEPAGE$" + PageCount) + ">尾页</a>&nbsp;|");
				}
				else
				{
					writer.Write("&nbsp;<font color=#757D78>下一页</font>&nbsp;|");
					writer.Write("&nbsp;<font color=#757D78>尾页</font>&nbsp;|");
				}
				string PageCounts;
				// With no items PageCount is 0, so "1" is shown to avoid a counter such as "1/0".
				PageCounts = ItemCount == 0 ? "1" : PageCount.ToString();
				writer.Write(string.Format(PAGEORDER, currentPageIndex, PageCounts));
				writer.Write(string.Format(PAGECOUNT, ItemCount));
				if (PageCount > 1)
					writer.Write(GetSelect());
			}

			//addUrl.Equals("#")时显示删除button按钮
			if (addUrl.Equals("#"))
			{
				writer.WriteBeginTag("input");
				writer.WriteAttribute("type", "submit");
				writer.WriteAttribute("Name", UniqueID);
				writer.WriteAttribute("value", "删除");
				writer.WriteAttribute("class", "button");
				writer.WriteAttribute("onclick", "javascript: return SubmitConfig(this.form);");
				writer.Write('>');
			}
			writer.Write(HTML2);
			// The returned string is discarded; the call makes the page emit its __doPostBack
			// script, which the drop-down from GetSelect calls by name.
			Page.GetPostBackEventReference(this);
		}

		public void RaisePostBackEvent(string eventArgument)
		{
			// A null argument or one without '$' raises Click; otherwise the text before the first
			// '$' picks the command and other prefixes are ignored. For "CHANGEPAGE$3", page 3 is
			// requested.
			int index = eventArgument == null ? -1 : eventArgument.IndexOf("$");
			if (index < 0)
			{
				OnClick(EventArgs.Empty);
				return;
			}
			string argument = eventArgument.Substring(0,index);
			if(argument.Equals(CHANGEPAGE))
				SetPage(int.Parse(eventArgument.Substring(index + 1)));
		}

		protected virtual void OnClick(EventArgs e)
		{
			// Handlers receive a null sender, not this control.
			if(Click!=null)
				Click(null,e);
		}

		protected override void OnDataBinding(EventArgs e)
		{
			if (CurrentPageIndex == 0)
				CurrentPageIndex = 1;

			// With page 3, PageSize 14 and 30 items, first = 28 and last = min(14, 2) = 2, so
			// items 28 and 29 are bound. A page past the end gives last ≤ 0 and an empty page.
			int first = (CurrentPageIndex - 1) * pageSize;
			//当前页的记录条数
			int last = Math.Min(pageSize, ItemCount - first);
			IList newDataSource = new ArrayList();
			for (int i = 0; i < last; i++)
				newDataSource.Add(dataSource[first + i]);
			base.DataSource = newDataSource;
			base.OnDataBinding(e);
		}

		protected virtual void OnPageIndexChanged(DataGridPageChangedEventArgs e)
		{
			if(PageIndexChanged != null)
				PageIndexChanged(this,e);
		}

		protected override void OnItemCommand(RepeaterCommandEventArgs e)
		{
			base.OnItemCommand (e);
		}

		private string GetSelect()
		{
			string url = Context.Request.Path;
			string queryparms = System.Web.HttpContext.Current.Server.UrlDecode(Context.Request.Url.Query.Replace("?", "&"));
			queryparms = RX.Replace(queryparms, string.Empty);
			string select=null;
			// Each choice posts back "CHANGEPAGE$" plus the chosen page number, handled by
			// RaisePostBackEvent like the links.
			select = "&nbsp;&nbsp;<select name=\"PageCount\" onchange=\"javascript:__doPostBack('" + UniqueID + "','CHANGEPAGE$'+this.value)\">";
			string option = null;
			for(int i=1;i<=PageCount ;i++)
				if(currentPageIndex == i)
					option = option + "<option value=" + i + " selected>" + i;
				else
					option = option + "<option value=" + i + ">" + i;
			return select + option + "</select>&nbsp;&nbsp;";
		}
	}
}
