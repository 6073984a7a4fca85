using System.Web.UI;

namespace CALDETEC.Web
{
	/// <summary>
	/// The DataGrid of the views (web.config maps every DataGrid onto it). Mono's DataGrid saves the grid's
	/// own style at index 9 of its view state and its generated columns at index 10, but reads the columns
	/// from index 9: a grid whose width or height the code sets (the report data pages' DisplayHeadAndField)
	/// failed its next post back with an InvalidCastException. The style is read back here instead.
	/// </summary>
	public class MonoDataGrid : System.Web.UI.WebControls.DataGrid
	{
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
