public partial class Module_WebLogin
{
    protected global::System.Web.UI.HtmlControls.HtmlInputText userName;

    protected global::System.Web.UI.HtmlControls.HtmlInputPassword password;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlog;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl dstate;
}
