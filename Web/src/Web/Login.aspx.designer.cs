namespace Web
{
    public partial class Login
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.HiddenField hidSource;

        protected global::System.Web.UI.WebControls.HiddenField hidAccountFlag;

        protected global::System.Web.UI.WebControls.HiddenField hidMutiWindows;

        protected global::System.Web.UI.WebControls.HiddenField hidModeWindows;

        protected global::System.Web.UI.WebControls.HiddenField hidRootURL;

        protected global::System.Web.UI.WebControls.HiddenField hidUrlFilePath;
    }
}
