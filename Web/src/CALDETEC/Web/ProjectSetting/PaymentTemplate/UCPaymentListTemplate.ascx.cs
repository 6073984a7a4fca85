/*
 * Shows the items of one payment template in a paged grid and sends the user to an item's detail
 * page when a row is selected. dgdPaymentListTemplateBind queries the items for a template ID,
 * stores that ID in txtnTemplateID and binds the grid. The page-change handler reads the ID back
 * from that text box to rebind, so a bind must have happened before any paging. Selecting a row
 * with an integer key builds a redirect through the shared operator frame page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Debug;
using CALDETEC.Common;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.ProjectSetting.PaymentTemplate
{
	public abstract class UCPaymentListTemplate : System.Web.UI.UserControl
	{
	    protected System.Web.UI.WebControls.TextBox txtnTemplateID;		
	    protected System.Web.UI.WebControls.DataGrid dgdPaymentListTemplate;
	 
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdPaymentListTemplate.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgdPaymentListTemplate_PageIndexChanged);
            this.dgdPaymentListTemplate.SelectedIndexChanged += new EventHandler(this.dgdPaymentListTemplate_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Loads the items of template nTemplateID, binds them to the grid and returns the item
		/// count, which is 0 when the template has none. The column names in args pick the fields
		/// read, and each condition pairs a column name with a value string that carries its own
		/// comparison operator.
		/// </summary>
		public int dgdPaymentListTemplateBind(Int32 nTemplateID)
		{
		    string[] args = new string[4];
            string[] dEqualConditionArgs = new string[1];
            string[] dEqualConditionValue = new string[1];

            args[0] = "nTemplateItemID";
            args[1] = "nTemplateID";
            args[2] = "sItemName";
            args[3] = "sDescription";

            dEqualConditionArgs[0] = "nTemplateID";
            // For template 12 this gives "=12".
            dEqualConditionValue[0] = "=" + nTemplateID.ToString();
                     
            TraceDebug.nWriteLog(0, "项目设置(付款模式明细设置页面层)", "dgdPaymentListTemplateBind(int nTemplateID)", "sQueryContent=" + args + ", sParamName=" + dEqualConditionArgs + ", sParamValue=" + dEqualConditionValue);

            PaymentListTemplateDetail[] paymentListTemplateDetail;

            PaymentListTemplateDB paymentListTemplateDB = new PaymentListTemplateDB();

            paymentListTemplateDetail = paymentListTemplateDB.GetPaymentListTemplateInfo(args, dEqualConditionArgs, dEqualConditionValue);

            // Kept in the text box so the paging handler can rebind the same template on a later
            // postback.
            txtnTemplateID.Text = nTemplateID.ToString();
            
            DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(paymentListTemplateDetail, typeof(PaymentListTemplateDetail));

            int rows = dt.Rows.Count;

            bool Result = (rows != 0);

            int MaxCurrentPageIndex;
            int pagesize = dgdPaymentListTemplate.PageSize;

            // Page count is rows divided by page size, rounded up: 25 rows at size 10 gives 3
            // pages, 20 rows gives 2, and 0 rows gives 0.
            if (rows % pagesize == 0)
                MaxCurrentPageIndex = rows / pagesize;
            else
                MaxCurrentPageIndex = rows / pagesize + 1;

            // A page index at or past the page count, or a negative one, is reset to the first
            // page; with 0 rows every index resets to 0.
            if (MaxCurrentPageIndex <= dgdPaymentListTemplate.CurrentPageIndex || dgdPaymentListTemplate.CurrentPageIndex < 0)
                dgdPaymentListTemplate.CurrentPageIndex = 0;

            if (dgdPaymentListTemplate.SelectedIndex == -1 || dgdPaymentListTemplate.SelectedIndex >= rows)
                dgdPaymentListTemplate.SelectedIndex = 0;

            dgdPaymentListTemplate.DataSource = dt;
            dgdPaymentListTemplate.DataBind();
            // After binding, the first row of the shown page is the selected one, whatever index
            // was kept above.
            dgdPaymentListTemplate.SelectedIndex = 0;

            return rows;
		}

        
		public void DataRefash()
		{
            ;
		}
		
		
		public void NewRecord()
		{

        }

        #region
		public void LockmyUC()
		{

		}
			
		public void unLockmyUC()
		{

		}
		#endregion


		public void ButtonSave()
		{
			Insert();
		}

		private void Insert()
		{
            if (Page.IsValid)
            {
            }
		}
        
        private void Update()
        {
            if (Page.IsValid)
            {
            }

        }

        public void Delete()
        {

        }

        #region  控件事件
        private void dgdPaymentListTemplate_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            CheckData checkdata = new CheckData();
            // Only rows whose first cell holds an integer lead anywhere; the first two cells are
            // read as the item ID and the template ID.
            if (checkdata.IfStrToInt(dgdPaymentListTemplate.SelectedItem.Cells[0].Text))
            {
                int nTemplateItemID = int.Parse(dgdPaymentListTemplate.SelectedItem.Cells[0].Text);
                int nTemplateID = int.Parse(dgdPaymentListTemplate.SelectedItem.Cells[1].Text);

                // The inner parameters are joined with "||" rather than "&", so the whole string
                // stays inside the single ShowUrl value of the outer query string.
                string sShowUrl = "../ProjectSetting/PaymentTemplate/PaymentListTemplate.aspx?nTemplateItemID=" + nTemplateItemID.ToString() + "||nTemplateID=" + nTemplateID.ToString();
                string sReturnUrl = "../ProjectSetting/PaymentTemplate/PaymentTemplate.aspx";

                string sUrl = "../../Include/OperatorMain.aspx?sPageCode=PaymentTemplate&ShowUrl=" + sShowUrl + "&ReturnUrl=" + sReturnUrl;


                // Redirect ends this response, so nothing after it runs on this request.
                Response.Redirect(sUrl);
            }
        }

        private void dgdPaymentListTemplate_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The new index is set before rebinding so that the range check in the bind method
            // sees it.
            dgdPaymentListTemplate.CurrentPageIndex = e.NewPageIndex;

            // Throws if no bind has yet stored a template ID in the text box.
            int nTemplateID = int.Parse(txtnTemplateID.Text);

            dgdPaymentListTemplateBind(nTemplateID);
        }

        #endregion
	}
}
