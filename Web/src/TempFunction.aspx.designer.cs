public partial class TempFunction
{
    protected global::System.Web.UI.WebControls.Repeater rptView;

    protected global::System.Web.UI.WebControls.Repeater rptNoticeTitle;

    protected global::System.Web.UI.WebControls.Repeater vipRep;

    protected global::System.Web.UI.WebControls.Repeater rptFreshAlbum;
}
