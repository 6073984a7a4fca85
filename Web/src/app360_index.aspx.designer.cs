public partial class app360_index
{
    protected global::System.Web.UI.WebControls.Repeater rptList;
}
