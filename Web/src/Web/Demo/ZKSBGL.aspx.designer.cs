namespace Web.Demo
{
    public partial class ZKSBGL
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm logon;
        protected global::System.Web.UI.WebControls.Label HospitalIDName;
        protected global::System.Web.UI.WebControls.Label Versions;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidHospitalCount;
    }
}
