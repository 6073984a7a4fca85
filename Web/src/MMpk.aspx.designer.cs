public partial class appqq_MMpk
{
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden tfid;
}
