namespace Web.Demo
{


    public partial class ZKWZGL
    {
        /// <summary>
        /// Head1 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        /// <summary>
        /// logon control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm logon;

        /// <summary>
        /// HospitalIDName control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label HospitalIDName;

        /// <summary>
        /// Versions control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label Versions;

        /// <summary>
        /// hidHospitalCount control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hidHospitalCount;
    }
}
