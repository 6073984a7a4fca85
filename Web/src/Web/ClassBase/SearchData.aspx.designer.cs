namespace Web.ClassBase
{


    public partial class SearchData
    {
        /// <summary>
        /// form1 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// TestRuslt control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label TestRuslt;
        
        /// <summary>
        /// ItemGridView control.
        /// </summary>
        protected global::YYControls.SmartGridView ItemGridView;
        
        /// <summary>
        /// objSrcGridView control.
        /// </summary>
        protected global::System.Web.UI.WebControls.ObjectDataSource objSrcGridView;
    }
}
