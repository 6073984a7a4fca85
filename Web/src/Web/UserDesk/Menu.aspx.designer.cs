namespace Web.UserDesk
{


    public partial class Menu
    {
        /// <summary>
        /// Form1 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        /// <summary>
        /// SYSTEM control.
        /// </summary>
        protected global::Web.UserMenu.SYSTEM SYSTEM;

        /// <summary>
        /// REGIST control.
        /// </summary>
        protected global::Web.UserMenu.REGIST REGIST;
    }
}
