public partial class _Default
{
    protected global::System.Web.UI.HtmlControls.HtmlInputText userName;

    protected global::System.Web.UI.HtmlControls.HtmlInputPassword password;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divlog;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl dstate;

    protected global::System.Web.UI.WebControls.Repeater rptView;

    protected global::System.Web.UI.WebControls.Repeater vipRep;

    protected global::System.Web.UI.WebControls.Repeater rptFreshAlbum;
}
