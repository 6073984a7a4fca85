public partial class RegCode
{
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtEmail;

    protected global::System.Web.UI.WebControls.DropDownList ddlJob;

    protected global::System.Web.UI.WebControls.TextBox txtSWeb;
}
