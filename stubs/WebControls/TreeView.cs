// Stand-in for the outside tree control Microsoft.Web.UI.WebControls.TreeView (with TreeNode and
// TreeNodeCollection), written from the pages that use it: they build nodes (Text, NavigateUrl,
// Target, ImageUrl, NodeData, ID, Expanded, child Nodes), add them to the tree, and on a later
// postback read the node the user clicked through SelectedNodeIndex and GetNodeFromIndex.
// The tree renders nested lists of links; a click records the node's index ("0.2.1") in a hidden
// field posted with the form, and the nodes live in view state across postbacks.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Web.UI.WebControls
{
	public class TreeNode
	{
		private readonly TreeNodeCollection nodes = new TreeNodeCollection();

		public string Text { get; set; } = "";
		public string NavigateUrl { get; set; } = "";
		public string Target { get; set; } = "";
		public string ImageUrl { get; set; } = "";
		public string NodeData { get; set; } = "";
		public string ID { get; set; } = "";
		public bool Expanded { get; set; }

		public TreeNodeCollection Nodes
		{
			get { return nodes; }
		}

		internal object SaveState()
		{
			object[] children = new object[nodes.Count];
			for (int i = 0; i < nodes.Count; i++)
				children[i] = nodes[i].SaveState();
			return new object[] { Text, NavigateUrl, Target, ImageUrl, NodeData, ID, Expanded, children };
		}

		internal static TreeNode LoadState(object state)
		{
			object[] s = (object[])state;
			TreeNode node = new TreeNode();
			node.Text = (string)s[0];
			node.NavigateUrl = (string)s[1];
			node.Target = (string)s[2];
			node.ImageUrl = (string)s[3];
			node.NodeData = (string)s[4];
			node.ID = (string)s[5];
			node.Expanded = (bool)s[6];
			foreach (object child in (object[])s[7])
				node.Nodes.Add(LoadState(child));
			return node;
		}
	}

	public class TreeNodeCollection : CollectionBase
	{
		public TreeNode this[int index]
		{
			get { return (TreeNode)List[index]; }
		}

		public int Add(TreeNode node)
		{
			return List.Add(node);
		}
	}

	[ToolboxData("<{0}:TreeView runat=server></{0}:TreeView>")]
	public class TreeView : WebControl, IPostBackDataHandler
	{
		private readonly TreeNodeCollection nodes = new TreeNodeCollection();

		public TreeView() : base(HtmlTextWriterTag.Div)
		{
		}

		public TreeNodeCollection Nodes
		{
			get { return nodes; }
		}

		/// <summary>Index path of the clicked node: positions from the root, joined by dots.</summary>
		public string SelectedNodeIndex
		{
			get { object o = ViewState["SelectedNodeIndex"]; return o == null ? "0" : (string)o; }
			set { ViewState["SelectedNodeIndex"] = value; }
		}

		/// <summary>The node at an index path such as "0.2.1", or null when there is none.</summary>
		public TreeNode GetNodeFromIndex(string index)
		{
			if (index == null)
				return null;
			TreeNodeCollection level = nodes;
			TreeNode node = null;
			foreach (string part in index.Split('.'))
			{
				int i;
				if (!int.TryParse(part, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)
					|| i < 0 || i >= level.Count)
					return null;
				node = level[i];
				level = node.Nodes;
			}
			return node;
		}

		protected override void LoadViewState(object savedState)
		{
			Pair pair = (Pair)savedState;
			base.LoadViewState(pair.First);
			nodes.Clear();
			if (pair.Second != null)
				foreach (object state in (object[])pair.Second)
					nodes.Add(TreeNode.LoadState(state));
		}

		protected override object SaveViewState()
		{
			object[] states = new object[nodes.Count];
			for (int i = 0; i < nodes.Count; i++)
				states[i] = nodes[i].SaveState();
			return new Pair(base.SaveViewState(), states);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (Page != null)
				Page.RegisterRequiresPostBack(this);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
			writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_selected");
			writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			writer.AddAttribute(HtmlTextWriterAttribute.Value, SelectedNodeIndex);
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();
			RenderNodes(writer, nodes, "", true);
		}

		private void RenderNodes(HtmlTextWriter writer, TreeNodeCollection level, string prefix, bool visible)
		{
			if (level.Count == 0)
				return;
			writer.AddStyleAttribute("list-style", "none");
			writer.AddStyleAttribute("padding-left", "16px");
			writer.AddStyleAttribute("margin", "0");
			if (!visible)
				writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			writer.RenderBeginTag(HtmlTextWriterTag.Ul);
			for (int i = 0; i < level.Count; i++)
			{
				TreeNode node = level[i];
				string index = prefix + i.ToString(CultureInfo.InvariantCulture);
				if (!string.IsNullOrEmpty(node.ID))
					writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_" + node.ID);
				writer.RenderBeginTag(HtmlTextWriterTag.Li);
				if (node.Nodes.Count > 0)
				{
					// +/- opens and closes the child list in the browser.
					writer.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:void(0)");
					writer.AddAttribute(HtmlTextWriterAttribute.Onclick,
						"var l=this.parentNode.getElementsByTagName('ul')[0];var o=l.style.display=='none';"
						+ "l.style.display=o?'':'none';this.innerHTML=o?'-':'+';return false;");
					writer.RenderBeginTag(HtmlTextWriterTag.A);
					writer.Write(node.Expanded ? "-" : "+");
					writer.RenderEndTag();
					writer.Write("&nbsp;");
				}
				if (!string.IsNullOrEmpty(node.ImageUrl))
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Src, ResolveClientUrl(node.ImageUrl));
					writer.AddAttribute(HtmlTextWriterAttribute.Alt, "");
					writer.RenderBeginTag(HtmlTextWriterTag.Img);
					writer.RenderEndTag();
				}
				writer.AddAttribute(HtmlTextWriterAttribute.Href,
					!string.IsNullOrEmpty(node.NavigateUrl) ? ResolveClientUrl(node.NavigateUrl) : "javascript:void(0)");
				if (!string.IsNullOrEmpty(node.Target))
					writer.AddAttribute(HtmlTextWriterAttribute.Target, node.Target);
				writer.AddAttribute(HtmlTextWriterAttribute.Onclick,
					"document.getElementById('" + ClientID + "_selected').value='" + index + "';");
				if (index == SelectedNodeIndex)
					writer.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, "bold");
				writer.RenderBeginTag(HtmlTextWriterTag.A);
				writer.WriteEncodedText(node.Text);
				writer.RenderEndTag();
				RenderNodes(writer, node.Nodes, index + ".", node.Expanded);
				writer.RenderEndTag();
			}
			writer.RenderEndTag();
		}

		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			string posted = postCollection[postDataKey];
			if (posted == null || posted == SelectedNodeIndex)
				return false;
			SelectedNodeIndex = posted;
			return true;
		}

		/// <summary>
		/// Empty here, so no event is raised. The library's TreeView raises its SelectedIndexChange
		/// event when the posted selection differs.
		/// </summary>
		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
		}
	}
}
