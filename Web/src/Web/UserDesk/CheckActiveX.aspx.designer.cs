namespace Web.UserDesk
{


    public partial class CheckActiveX
    {
        /// <summary>
        /// form1 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
