namespace Web.UserDesk
{


    public partial class DeskTopNew
    {
        /// <summary>
        /// Head2 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlHead Head2;
    }
}
