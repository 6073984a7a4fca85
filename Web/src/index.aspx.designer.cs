public partial class appqq_index
{
    protected global::System.Web.UI.WebControls.Repeater rptList;
}
