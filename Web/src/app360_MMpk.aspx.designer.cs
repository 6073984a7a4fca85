public partial class app360_MMpk
{
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden tfid;
}
