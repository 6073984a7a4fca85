namespace Web
{
    public partial class ChangeAcount
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;

        protected System.Web.UI.HtmlControls.HtmlForm logon;

        protected System.Web.UI.HtmlControls.HtmlInputHidden hidHospitalCount;
    }
}
