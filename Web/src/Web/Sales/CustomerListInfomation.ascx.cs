/*
 * User control that lists the customers linked to one contract. A caller must call DisplayH2C with
 * a contract ID, because Page_Load does nothing. DisplayH2C fetches the house-to-customer links
 * for that contract and looks up each linked customer's name. It writes the ID and name pairs into
 * a two-column DataTable and binds that table to dgdH2C.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;

namespace Web.Sales
{
    /// <summary>
    ///		CustomerListInfomation 的摘要说明。
    /// </summary>
    public abstract class CustomerListInfomation : System.Web.UI.UserControl
    {
        /// <summary>
        /// Bound by DisplayH2C to a table with the columns nCustomerID and sName.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid dgdH2C;

        private void Page_Load(object sender, System.EventArgs e)
        {
        }
        public void DisplayH2C(int nContractID)
        {
            string[] sFields = new string[]{"*"};
            string[] sConditionFields = new string[]{"nContractID"};
            // The relation text is paired with the matching condition field: for contract 42 the
            // condition is nContractID with "=42".
            string[] sRelations = new string[]{"=" + nContractID};
            House2CustomerDetail[] h2cInfo = new House2CustomerDB().GetHouse2CustomerInfo(sFields,sConditionFields,sRelations);
            DataTable dtH2C = new DataTable();
            DataRow drH2C = null;
            dtH2C.Columns.Add(new DataColumn("nCustomerID",typeof(int)));
            dtH2C.Columns.Add(new DataColumn("sName",typeof(string)));
           
            // On a null result the method returns before DataBind, so the grid is not rebound and
            // keeps what it showed before.
            if(h2cInfo==null)
                return;
            for(int i=0;i<h2cInfo.Length;i++)
            {
                // A separate customer lookup runs for each link.
                CustomersDetail custInfo = new CustomersDB().GetCustomersInfo(h2cInfo[i].nCustomerID);
                drH2C = dtH2C.NewRow();
                // The ID is stored as a string, but the column is typed int, so the value is held
                // as an int.
                drH2C["nCustomerID"]=h2cInfo[i].nCustomerID.ToString();
                drH2C["sName"]=custInfo.sName;
          
                // Since i always equals the current row count, InsertAt appends, so the rows keep
                // the order of h2cInfo.
                dtH2C.Rows.InsertAt(drH2C,i);
            }
            //将datatable放到datagrid里
            this.dgdH2C.DataSource = dtH2C;
            this.dgdH2C.DataBind();
        }
        protected override void OnInit(EventArgs e)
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
