namespace Web.UserMenu
{
    public partial class oBill1
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::System.Web.UI.WebControls.HiddenField h_Flag;
        protected global::System.Web.UI.WebControls.RadioButton radVisitNo;
        protected global::System.Web.UI.WebControls.TextBox txt_VisitNo;
        protected global::System.Web.UI.WebControls.RadioButton radPatientID;
        protected global::System.Web.UI.WebControls.TextBox txt_PatientID;
        protected global::System.Web.UI.WebControls.ImageButton oBill_btn_Query;
        protected global::System.Web.UI.WebControls.RadioButton RadioButton3;
        protected global::System.Web.UI.WebControls.TextBox txtInvoiceNo;
        protected global::System.Web.UI.WebControls.ImageButton oBill_imgbtn_Query;
    }
}
