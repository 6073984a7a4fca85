public partial class mm_show
{
    protected global::System.Web.UI.WebControls.Repeater rptList;
}
