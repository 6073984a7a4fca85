namespace Web.UserDesk
{
    public partial class bottom
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm logon;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl showname;

        protected global::System.Web.UI.WebControls.Label SeverDeptID;

        protected global::System.Web.UI.WebControls.DropDownList ddl_Dept;

        protected global::System.Web.UI.WebControls.HiddenField hidSSOUrl;
    }
}
