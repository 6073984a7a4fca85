public partial class RegFans
{
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtEmail;
}
