// Stand-in for the outside grid YYControls.SmartGridView, written from the page that uses it
// (Web/ClassBase/SearchData): it uses only what GridView gives (PageIndex, Columns, DataKeyNames,
// paging, sorting and row events), so the grid is a GridView.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace YYControls
{
	[ToolboxData("<{0}:SmartGridView runat=server></{0}:SmartGridView>")]
	public class SmartGridView : GridView
	{
	}
}

namespace YYControls.WF
{
	// The user controls of Web/UserMenu import this namespace and use nothing of it; this keeps the
	// namespace present.
	internal static class NamespaceMarker
	{
	}
}
