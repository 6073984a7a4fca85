/*
 * Shows a sales contract's price figures, the customers linked to it and its payment-process rows.
 * It lets the user add or edit process rows through an embedded detail control, confirm the sale,
 * go back or cancel. On first load, Page_Load fills the contract and house boxes from the query
 * string. It then binds three views in order: contract figures, the customer grid and the process
 * grid. The process step reads the total price label written by the first step. Confirming saves
 * the processes, records a house event built from the first row of each grid, updates the house
 * status and redirects.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess ;

using CALDETEC.Common.Data ;
using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.Common.Debug;

namespace CALDETEC.Web
{
	/// <summary>
	/// Derives from PageBase, whose CALDETEC_PageInit is called from OnInit.
	/// </summary>
	public class AdjuestSaleProcess : PageBase
	{
		#region 控件初始化

		protected System.Web.UI.WebControls.DataGrid dgdH2C;
		protected System.Web.UI.WebControls.ImageButton ibtAddProcess;
		protected System.Web.UI.WebControls.ImageButton ibtDeleteProcess;
		protected System.Web.UI.WebControls.ImageButton ibtSaleProcess;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.ImageButton ibtEditProcess;
		protected System.Web.UI.WebControls.DataGrid dgdSaleTempProcess;
		/// <summary>
		/// Contract and house IDs are kept in these text boxes so the click handlers, which run on
		/// postback, can parse them after Page_Load has refilled them.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.ImageButton ibtPrior;
		protected UCSaleTempProcessDetail UCSaleTempProcessDetail1;

		protected System.Web.UI.WebControls.Label txtPaymentTypeName;
		protected System.Web.UI.WebControls.Label txtCurrencyName;
		protected System.Web.UI.WebControls.Label txtDiscount;
		protected System.Web.UI.WebControls.Label txtTotalPrice;
		protected System.Web.UI.WebControls.Label txtMortgagePercent;
		protected System.Web.UI.WebControls.Label txtMortgage;
		/// <summary>
		/// Labels for the sum of process amounts converted to the contract currency and for what
		/// remains of the total price; DisplaySaleProcess writes both.
		/// </summary>
		protected System.Web.UI.WebControls.Label txtDistruMoney;
		protected System.Web.UI.WebControls.Label txtUnDistruMoney;
		
		protected System.Web.UI.WebControls.Panel pnlUCSaleTempProcessDetail;

		#endregion

		#region 页面设置

		private void Page_Load(object sender, System.EventArgs e)
		{
            // A missing nHouseID falls back to a fixed house ID and a missing nContractID to 0;
            // the boxes are rewritten on every request, postbacks included.
            if (Request.Params["nHouseID"] != null)
                txtHouseID.Text = Request.Params["nHouseID"].ToString();
            else
                txtHouseID.Text = "4627";
            if (Request.Params["nContractID"] != null)
                txtContractID.Text = Request.Params["nContractID"].ToString();
            else
                txtContractID.Text = "0";

            // The three loaders take the contract ID from the query string. DisplayContractData
            // must run before DisplaySaleProcess, which parses the total price label it writes.
            if (!IsPostBack)
            {
                // 绑定数据
                DisplayContractData(int.Parse(Request.Params["nContractID"].ToString()));
                DisplayH2C(int.Parse(Request.Params["nContractID"].ToString()));
                DisplaySaleProcess(int.Parse(Request.Params["nContractID"].ToString()));
            }
		}

		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET WEB 窗体设计器所必需的。
			InitializeComponent();
			// Handlers are wired by InitializeComponent before base initialization, and the
			// PageBase hook runs last.
			base.OnInit(e);
            CALDETEC_PageInit(this);		
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtAddProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAddProcess_Click);
			this.ibtEditProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtEditProcess_Click);
			this.ibtDeleteProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDeleteProcess_Click);
			this.ibtPrior.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrior_Click);
			this.ibtSaleProcess.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSaleProcess_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 邦定Grid

        private void DisplayContractData(
            int nContractID)
        {
            ContractsDB db = new ContractsDB();
            ContractsDetail detail = db.GetContractsInfo(nContractID);
            // The discount is held as a fraction and shown as a percent, so 0.05 is shown as 5.00.
            txtDiscount.Text = (detail.dlDiscount * 100).ToString("n2");
            txtCurrencyName.Text = detail.sCurrencySystemCode;
            txtPaymentTypeName.Text = detail.sPaymentMethod;
            // The total price is written in n2 format, and DisplaySaleProcess parses this text
            // back with decimal.Parse, so both steps rely on the same current culture.
            txtTotalPrice.Text = detail.dlSaleTotalPrices.ToString("n2");

        }

        private void DisplayH2C(int nContractID)
        {
            // The query takes parallel arrays of selected columns, column names and condition
            // strings; there is one condition here, and for contract 12 the value is "=12".
            string[] sQueryItem = new string[1];
            string[] sParamName = new string[1];
            string[] sParamValue = new string[1];

            sQueryItem[0] = "*";
            sParamName[0] = "nContractID";
            sParamValue[0] = "=" + nContractID;

            //增加资料到GRID中
           House2CustomerDB db = new House2CustomerDB();
           House2CustomerDetail[] details =
               db.GetHouse2CustomerInfo(
                   sQueryItem, sParamName, sParamValue);

           // Only customer ID and name go to the grid; ibtSaleProcess_Click later reads the first
           // cell of the first row as the customer for the sale event.
           DataTable dtMain = new DataTable();
           DataRow dtrMain = null;
           dtMain.Columns.Add(new DataColumn("nCustomerID", typeof(int)));
           dtMain.Columns.Add(new DataColumn("sName", typeof(string)));

           // With no result, the grid is left unbound and only a log entry is written.
           if (details == null)
           {
               //如有错误提示错误讯息，把错误讯息写入日志档
               TraceDebug.nWriteLog(
                   0,
                   "认购房间(查询H2C 资料不存在)",
                   "DisplayH2C",
                   "sQueryContent=" + sQueryItem
                   + ", sParamName=" + sParamName
                   + ", sParamValue=" + sParamValue);
           }
           else
           {
                // Each customer name comes from a separate lookup per row, so n linked customers
                // cost n extra queries.
                for (int i = 0; i < details.Length; i++)
                {
                    dtrMain = dtMain.NewRow();
                    dtrMain["nCustomerID"] = details[i].nCustomerID.ToString();
                    dtrMain["sName"] = new CustomersDB().GetCustomersInfo
                        (details[i].nCustomerID).sName ;
                    dtMain.Rows.InsertAt(dtrMain, i);
                }

                dgdH2C.DataSource = dtMain;
                dgdH2C.DataBind();
           }
        }

        private void DisplaySaleProcess(int nContractID)
        {
            // The same single-condition query as DisplayH2C, passed here as plain strings instead
            // of arrays.
            string sQueryItem = "*";
            string sParamName = "nContractID";
            string sParamValue = "=" + nContractID;

            ContractsDetail detail = new ContractsDB().GetContractsInfo(nContractID);
            string sSaleCurrencySystemCode = detail.sCurrencySystemCode;

            //增加资料到GRID中
            SaleProcessTemplateDB db = new SaleProcessTemplateDB();
            SaleProcessTemplateDetail[] details =
                db.GetSaleProcessTemplateInfo(
                    sQueryItem, sParamName, sParamValue);

            if (details == null)
            {
                //如有错误提示错误讯息，把错误讯息写入日志档
                TraceDebug.nWriteLog(
                    0, "认购房间(查询进程表 资料不存在)",
                    "DisplayH2C",
                    "sQueryContent=" + sQueryItem
                    + ", sParamName=" + sParamName
                    + ", sParamValue=" + sParamValue);
            }
            else
            {
                // Each row's amount is converted from its own currency into the contract's
                // currency using the company's exchange rate, then summed; for example, 100,000 at
                // a rate of 7 adds 700,000.
                decimal dlTempTotal = 0;
                for (int i = 0; i < details.Length; i++)
                {
                    dlTempTotal = dlTempTotal + details[i].dlMoneyToPay * new CurrencySystemsDB()
                        .dlExchangeRateTransfer(
                            details[i].sCurrencySystemCode,
                            sSaleCurrencySystemCode,
                            int.Parse(Session["nCompanyID"].ToString()));
                    // A row with payment type item 430 fills the mortgage labels using its
                    // unconverted amount; against a total price of 1,000,000.00, an amount of
                    // 300,000 shows as 30.00 percent. A zero total price makes this division
                    // throw.
                    if (details[i].nPaymentTypeItem == 430)
                    {
                        txtMortgage.Text = details[i].dlMoneyToPay.ToString("n2");
                        txtMortgagePercent.Text = (details[i].dlMoneyToPay / decimal.Parse(txtTotalPrice.Text) * 100).ToString("n2");
                    }

                }
                txtDistruMoney.Text = dlTempTotal.ToString("n2");
                // Undistributed money is the total price minus the converted sum: 1,000,000.00
                // minus 600,000 shows 400,000.00, and the result goes negative when the rows
                // exceed the price.
                txtUnDistruMoney.Text = (decimal.Parse(txtTotalPrice.Text) - dlTempTotal).ToString("n2");
                // 转换对象为 DataTable 对象 
                DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(
                    details,typeof(SaleProcessTemplateDetail));

                // The date columns get string twins in short date format for display.
                dt.Columns.Add(new DataColumn("sFinishTime", typeof(string)));
                dt.Columns.Add(new DataColumn("sFinishTimeLimit", typeof(string)));

                for (int j = 0; j < dt.Rows.Count; j++)
                {                  
                    dt.Rows[j]["sFinishTimeLimit"] = 
                        DateTime.Parse(dt.Rows[j]["dtFinishTimeLimit"].ToString()).ToString("d");
                    // A finish time equal to 1900-1-1 is shown blank rather than as a date.
                    if (DateTime.Parse(dt.Rows[j]["dtFinishTime"].ToString()) == DateTime.Parse("1900-1-1"))
                        dt.Rows[j]["sFinishTime"] = "";
                    else
                        dt.Rows[j]["sFinishTime"] =
                            DateTime.Parse(dt.Rows[j]["dtFinishTime"].ToString()).ToString("d");
                }

                dgdSaleTempProcess.DataSource = dt;
                dgdSaleTempProcess.DataBind();
            }

        }
		#endregion

		#region 事件码

		/// <summary>
		/// Saves the process rows, adjusts contract validity with 0, records a house event and
		/// updates the house status from the contract, in that order, then redirects.
		/// </summary>
		private void ibtSaleProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{ 
            //认购程式表生效
			OperatorDetail tOperator = new OperatorDetail();

			tOperator.dtOperatorDate = DateTime.Today;
			// Session must hold nCompanyID, nUserID and nProjectID; if one is missing, calling
			// ToString on it throws a NullReferenceException.
			tOperator.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			tOperator.nOperatorID = int.Parse(Session["nUserID"].ToString());
			tOperator.nProjectID = int.Parse(Session["nProjectID"].ToString());

			int nResult = new ProcessMng().nSaveSaleProcesses(int.Parse(txtContractID.Text), tOperator);
			nResult = new ProcessMng().nAdjustContractValid(int.Parse(txtContractID.Text), 0, tOperator);

            //认购确认

			HouseEventsDetail detail = new HouseEventsDetail();

			detail.dtApplyDate = DateTime.Today ;
			detail.dtCheckDate = DateTime.Today;
			detail.dtConfirmDate = DateTime.Today;
			detail.dtFinanceCheckDate = DateTime.Today;
			detail.dtHappenDateTime = DateTime.Today ;
			detail.nContractID = int.Parse(txtContractID.Text);
			// Customer and process IDs come from the first cell of the first row in each grid, so
			// both grids must have at least one row or indexing Items[0] throws.
			detail.nCustomerID = int.Parse(dgdH2C.Items[0].Cells[0].Text);
			detail.nEventType = 1 ;
			detail.nHouseID = int.Parse(txtHouseID.Text);
			detail.nProcessID = int.Parse(dgdSaleTempProcess.Items[0].Cells[0].Text);
			detail.nProjectID = int.Parse(Session["nProjectID"].ToString());

			nResult = new ProcessMng().nHouseSale(detail, tOperator);
			nResult = new HousesDB().nModifyStatusByContract(int.Parse(txtContractID.Text));

			// Redirects through the shared wait page, with the house page for this house as
			// ReturnUrl.
			Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID=" + txtHouseID.Text);
		}

		private void ibtPrior_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // Going back sets the house status to 1 and returns to BigSubscribe with the same
            // contract and house IDs.
            int iResult = new HousesDB().nModifyHouseStatus(int.Parse(txtHouseID.Text),1);
            Response.Redirect("BigSubscribe.aspx?nContractID=" + txtContractID.Text + "&nHouseID=" + txtHouseID.Text);
		}

		private void ibtAddProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlUCSaleTempProcessDetail.Visible = true;
			// Shows the detail panel and passes the contract ID to the embedded control; add
			// passes 1 and edit passes 2 as the third argument, with the other arguments the same.
			UCSaleTempProcessDetail1.SetSaleTempProcessData(0, int.Parse(txtContractID.Text), 1, 1);

		}

		private void ibtEditProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlUCSaleTempProcessDetail.Visible = true;
			UCSaleTempProcessDetail1.SetSaleTempProcessData(0, int.Parse(txtContractID.Text), 2, 1);
		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Cancel sets the same house status 1 as going back, but returns to the house page
			// through the wait page.
			int nResult = new HousesDB().nModifyHouseStatus(int.Parse(txtHouseID.Text), 1);
			Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID=" + txtHouseID.Text);
		}

		private void ibtDeleteProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}

        #endregion
    }
}
