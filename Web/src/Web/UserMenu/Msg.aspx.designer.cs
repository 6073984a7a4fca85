namespace Web.UserMenu
{


    public partial class Msg
    {
        /// <summary>
        /// Head1 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        /// <summary>
        /// Form1 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
    }
}
