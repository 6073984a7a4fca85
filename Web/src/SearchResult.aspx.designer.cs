public partial class SearchResult
{
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl yesResultP;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl noResultP;

    protected global::System.Web.UI.HtmlControls.HtmlGenericControl hotAlbum;

    protected global::System.Web.UI.WebControls.Repeater hotRep;

    protected global::System.Web.UI.WebControls.Repeater rptResult;
}
