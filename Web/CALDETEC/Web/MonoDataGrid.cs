using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CALDETEC.Web
{
	/// <summary>
	/// The DataGrid of the views (web.config maps every DataGrid onto it). Mono's DataGrid saves the grid's
	/// own style at index 9 of its view state and its generated columns at index 10, but reads the columns
	/// from index 9: a grid whose width or height the code sets (the report data pages' DisplayHeadAndField)
	/// failed its next post back with an InvalidCastException. The style is read back here instead.
	/// Mono's FindControl keeps a table of each item's named controls, built at the first lookup and dropped only
	/// when a control is added or removed, not when a control gets its automatic id (ctl00, ...). An item's
	/// controls get those ids as the item joins the grid, after ItemCreated: a page whose ItemCreated called
	/// e.Item.FindControl(...) left every item a table without the pager's links (nor any other control the view
	/// names no id for), so the post back of a click on them found no control and the grid's page links did nothing.
	/// The item's table is dropped here after ItemCreated, so the next lookup builds it with those ids.
	/// </summary>
	public class MonoDataGrid : System.Web.UI.WebControls.DataGrid
	{
		static readonly FieldInfo namedControls = typeof(Control).GetField("_controlsCache", BindingFlags.NonPublic | BindingFlags.Instance);

		protected override void OnItemCreated(DataGridItemEventArgs e)
		{
			base.OnItemCreated(e);
			namedControls?.SetValue(e.Item, null);
		}

		protected override void LoadViewState(object savedState)
		{
			object[] pieces = savedState as object[];
			object style = pieces != null && pieces.Length > 10 ? pieces[9] : null;
			if (style != null)
				pieces[9] = null;
			base.LoadViewState(savedState);
			if (style != null)
				((IStateManager)ControlStyle).LoadViewState(style);
		}
	}
}
