/*
 * Lists the contracts that match the house filter chosen in the UCHouseSelect control, shows
 * payment totals and contract details for the selected row, and sends the user on to the payment
 * operation page. On first load it reads the company ID, initializes the filter control, binds the
 * grid and disables the text boxes in Div1. Every grid refresh (first load, the Go button, paging)
 * binds the rows, makes sure a row is selected, and then calls dgdSelected to fill the detail
 * fields. txtProductType carries the filter's product type from dgdRefresh to dgdSelected and to
 * the redirect, so dgdRefresh must run before either of them reads it.
 */
using System;
using System.Data;
using System.Web;


using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.SystemFrame.BusinessRule;
using CALDETEC.Common.Debug;
namespace CALDETEC.Web.Financial.FinancialOperate
{
	/// <summary>
	/// PaymentManage 的摘要说明。
	/// </summary>
	public class PaymentManage : PageBase
    {
        /// <summary>
        /// Supplies the project, region, building, floor, unit and product type filters; its
        /// properties are read only after its GetValue call.
        /// </summary>
        protected CALDETEC.Web.Include.UCHouseSelect myUCHouseSelect;

        protected System.Web.UI.WebControls.TextBox txtCompanyID;

        //按钮命令
        protected System.Web.UI.WebControls.ImageButton imgPaymentOperate;
        protected System.Web.UI.WebControls.ImageButton ibtGo;

        //数据列表
        protected System.Web.UI.WebControls.DataGrid dgdList;

        protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
        protected System.Web.UI.WebControls.Panel pnlList;
        protected System.Web.UI.WebControls.Label lblNoget;
        protected System.Web.UI.WebControls.TextBox txtAllNoget;
        protected System.Web.UI.WebControls.Label lblTotalPrices;
        protected System.Web.UI.WebControls.TextBox txtTotalPrices;
        protected System.Web.UI.WebControls.TextBox txtNoget;
        protected System.Web.UI.WebControls.Label lblOtherNoget;
        protected System.Web.UI.WebControls.TextBox txtOtherNoget;
        protected System.Web.UI.WebControls.Label lblAllget;
        protected System.Web.UI.WebControls.TextBox txtAllget;
        protected System.Web.UI.WebControls.Label lblOtherTotal;
        protected System.Web.UI.WebControls.TextBox txtOtherTotal;
        protected System.Web.UI.WebControls.Label lblLastFee;
        protected System.Web.UI.WebControls.TextBox txtLastFee;
        protected System.Web.UI.WebControls.Label lblAllNoget;
        protected System.Web.UI.WebControls.TextBox txtHouseAllName;
        protected System.Web.UI.WebControls.TextBox txtCustomerName;
        protected System.Web.UI.WebControls.TextBox txtPaymentTemplete;
        protected System.Web.UI.WebControls.Label lblHouseAllName;
        protected System.Web.UI.WebControls.Label lblCustomerName;
        protected System.Web.UI.WebControls.Label lblPaymentTemplete;
        protected System.Web.UI.WebControls.Label lblTotalPaid;
        protected System.Web.UI.WebControls.TextBox txtTotalPaid;
        protected System.Web.UI.WebControls.TextBox txtOutOfPayment;
        protected System.Web.UI.WebControls.Label lblOutOfPayment;
        /// <summary>
        /// Holds the product type chosen in the filter as text; int.Parse on it throws if it is
        /// empty, and dgdSelected and the redirect both parse it.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtProductType;
        protected System.Web.UI.WebControls.TextBox txtLeftCashAmount;
        protected System.Web.UI.WebControls.Label lblLeftCashAmount;
        /// <summary>
        /// Container whose direct TextBox children LockAll disables.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;

	    
 
		private void Page_Load(object sender, System.EventArgs e)
		{

            // Initialization runs only on the first request; on postbacks the button and grid
            // events call dgdRefresh or dgdSelected themselves.
            if (!Page.IsPostBack)
            {


                int nCompanyID =0;
                // The session value takes precedence over the request parameter; if neither is
                // present, ToString is called on null and throws.
                if(Session["nCompanyID"]!=null)
                    nCompanyID = int.Parse(Session["nCompanyID"].ToString());
                else
                    nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());


                txtCompanyID.Text = nCompanyID.ToString();

                // Passes the company ID and the list "1,2,3,4,5,6" exactly as given to the filter
                // control.
                myUCHouseSelect.UCInit(nCompanyID, "1,2,3,4,5,6");

                dgdRefresh();
                LockAll();
            }


		}

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            CALDETEC_PageInit(this);
        }

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            ibtGo.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGo_Click);
            this.dgdList.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdList_PageIndexChanged);
            this.dgdList.SelectedIndexChanged += new System.EventHandler(this.dgdList_SelectedIndexChanged);
            this.imgPaymentOperate.Click += new ImageClickEventHandler(imgPaymentOperate_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion

		
		//在页面中显示的方法
		//（在显示合同明细中用到）
		private void dgdRefresh()
        {
                     
            //取出相应的合同记录

            myUCHouseSelect.GetValue();

            // The filter object is filled from the control values that GetValue has just
            // refreshed.
            ProductBaseDetail ProductBaseInfo = new ProductBaseDetail();

            ProductBaseInfo.nProjectID = this.myUCHouseSelect.nProjectID;
            ProductBaseInfo.nBuildingRegionID = myUCHouseSelect.nRegionID;
            ProductBaseInfo.nBuildingID = myUCHouseSelect.nBuildingID;
            ProductBaseInfo.nFloorNo = myUCHouseSelect.nFloor;
            ProductBaseInfo.nBuildingUnitID = myUCHouseSelect.nUnit;
            ProductBaseInfo.nProductType = myUCHouseSelect.nProductType;
            // Stored so that dgdSelected and the redirect use the same product type as this query.
            txtProductType.Text = myUCHouseSelect.nProductType.ToString();//用于判断是什么类型的产品

            FinancialDB cls_FinancialDB = new FinancialDB();
            ContractPublicDetail[] cls_ContractOfProductInfo = new ContractPublicDetail[1];


            // The second argument 1 is passed as given.
            cls_ContractOfProductInfo = cls_FinancialDB.rStatAllContractOfProduct(ProductBaseInfo,1);

            DataTable dtbContractBase = new DataTable();
            TraceDebug.nWriteLog(TraceOperate.DBOP_Select, "收款登记", "dgdRefresh 取出此条件的合同记录", ProductBaseInfo, typeof(ProductBaseDetail));
            // The result array is turned into a DataTable so the DataGrid can bind to it and page
            // through it.
            dtbContractBase = ArraryToDataTable.rConvertArraryToDataTable(cls_ContractOfProductInfo,typeof(ContractPublicDetail));

            if (cls_ContractOfProductInfo != null)
            {
                // Page count is the ceiling of rows / page size: 23 rows at page size 10 gives 23
                // % 10 = 3, so 2 + 1 = 3 pages. A stored page index of 3 or more, or a negative
                // one, is reset to 0, because the DataGrid rejects an out-of-range
                // CurrentPageIndex when the new result set is smaller. With 0 rows the count is 0
                // and the index always resets.
                int iRowCount = dtbContractBase.Rows.Count;
                int IPageCount;
                int iPageSize = this.dgdList.PageSize;

                if ((iRowCount % iPageSize) == 0)
                {
                    IPageCount = iRowCount / iPageSize;
                }
                else
                {
                    IPageCount = (iRowCount / iPageSize) + 1;
                }

                if (IPageCount <= this.dgdList.CurrentPageIndex || this.dgdList.CurrentPageIndex < 0)
                {
                    this.dgdList.CurrentPageIndex = 0;

                }

            }


            dgdList.DataSource = dtbContractBase;
            dgdList.DataBind();

            // If no row is selected, or the selected index is past the rows on the current page
            // (for example, a short last page), the first row is selected instead.
            if (dgdList.SelectedIndex == -1 || dgdList.SelectedIndex >= dgdList.Items.Count)
                dgdList.SelectedIndex = 0;

            if (dgdList.SelectedIndex == -1)
                dgdList.SelectedIndex = 0;

            //当存在记录时，选中第一条记录,并显示未支付情况（该处是数据列表的属性刷新的方法）
            if (dgdList.Items.Count != 0 && dgdList.SelectedItem != null)
            {
                // The first cell of the row holds the contract ID; int.Parse throws if that text
                // is not numeric.
                int nContractID = int.Parse(dgdList.SelectedItem.Cells[0].Text);

                this.dgdSelected(nContractID);
            }

        }

        /// <summary>
        /// Redirects to the operator frame page with the target page in ShowUrl. The inner
        /// parameters of ShowUrl are joined with "||" rather than "&amp;", so the only "&amp;" in
        /// the URL makes ReturnUrl a separate parameter of OperatorMain.aspx.
        /// </summary>
        private void imgPaymentOperate_Click(object sender, ImageClickEventArgs e)
        {
            //需要先选择记录，才可以浏览
            if (dgdList.Items.Count != 0)
            {
                // Any parse failure, such as a missing selected row or an empty product type, is
                // swallowed, and no redirect happens.
                try
                {
                    //（从数据列表里面选中的）
                    int nContractID = int.Parse(dgdList.SelectedItem.Cells[0].Text);
                    int Producttype = int.Parse(this.txtProductType.Text);
                    Response.Redirect("../../Include/OperatorMain.aspx?sPageCode=PaymentManage&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID=" + nContractID.ToString() + "||nProductType=" + Producttype.ToString() + "&ReturnUrl=../Financial/FinancialOperate/PaymentManage.aspx");

                }
                catch
                {


                }
            }

        }
        /// <summary>
        /// Reruns the query with the current filter values; the current page index is kept unless
        /// the clamp in dgdRefresh resets it.
        /// </summary>
        private void ibtGo_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {

            dgdRefresh();

        }

        private void dgdList_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            // Fills the detail fields for the row the user just selected.
            if (dgdList.Items.Count != 0 && dgdList.SelectedItem.Cells[0].Text != null)
            {
                int nContractID = int.Parse(dgdList.SelectedItem.Cells[0].Text);

                this.dgdSelected(nContractID);
            }
        }

        /// <summary>
        /// 选中明细显示相应信息
        /// </summary>
        /// <param name="nContractID"></param>
        private void dgdSelected(int nContractID)
        {
            //合同登记类型
            int iContractType = 0;

            //取得主合同收款信息
            this.myUCHouseSelect.GetValue();
            // The contract type comes from the product type saved by dgdRefresh, not from the
            // selected row itself.
            iContractType = int.Parse(this.txtProductType.Text);

            ContractPaymentDetail cls_PaymentInfo;

            // If the payment lookup or any assignment fails, the call is logged and the remaining
            // payment fields keep their previous values.
            try
            {
                FinancialDB cls_FinancialDB = new FinancialDB();
                cls_PaymentInfo = cls_FinancialDB.rStatContractPayment(nContractID, iContractType);
                TraceDebug.nWriteLog(TraceOperate.DBOP_Query, "收款登记", "dgdSelected选中记录－new FinancialDB().rStatContractPayment", "条件为：nContractID＝" + nContractID + "nProductID = 1");
                this.txtTotalPrices.Text = cls_PaymentInfo.dlTotalAmount.ToString();//总款
                // Total other fees are the unpaid other amount plus the paid other amount; for
                // example, 1000 + 500 = 1500.
                this.txtOtherTotal.Text = ((cls_PaymentInfo.dlOtherAmount) + (cls_PaymentInfo.dlPaidOtherAmount)).ToString();//其他相关费
                this.txtOtherNoget.Text = cls_PaymentInfo.dlOtherAmount.ToString();//其他相关费未收
                this.txtLastFee.Text = cls_PaymentInfo.dlLastFee.ToString();//后期服务费

                // Outstanding main payment is the total minus what has been paid; for example,
                // 500000 - 300000 = 200000.
                this.txtNoget.Text = ((cls_PaymentInfo.dlTotalAmount) - (cls_PaymentInfo.dlPaidAmount)).ToString();//本期欠款

                // Total received adds the paid main amount, other fees, last fee and handling
                // charge.
                this.txtAllget.Text = ((cls_PaymentInfo.dlPaidAmount) + (cls_PaymentInfo.dlPaidOtherAmount) + (cls_PaymentInfo.dlPaidLastFee) + (cls_PaymentInfo.dlPaidHandlingCharge)).ToString();//合计已收
                // Total outstanding is the unpaid main amount plus the unpaid other amount, last
                // fee and handling charge; for example, 200000 + 1000 + 2000 + 500 = 203500.
                this.txtAllNoget.Text = ((cls_PaymentInfo.dlTotalAmount) - (cls_PaymentInfo.dlPaidAmount) + (cls_PaymentInfo.dlOtherAmount) + (cls_PaymentInfo.dlLastFee) + (cls_PaymentInfo.dlHandlingCharge)).ToString();
                this.txtOutOfPayment.Text = cls_PaymentInfo.dlOutOfPayment.ToString();//超出
                this.txtLeftCashAmount.Text = cls_PaymentInfo.dlLeftCashAmount.ToString();//该合同客户预收的积金额
            }
            catch
            {
                TraceDebug.nWriteLog(TraceOperate.DBOP_Query, "收款登记", "dgdSelected选中记录－new FinancialDB().rStatContractPayment", "条件为：nContractID＝" + nContractID + "nProductID = 1");

            }

            //取得合同的相关信息


            //（依据数据库库中的表用不同数据库操作来获取数据）
            ContractHouseExtendsDetail cls_ContractHouseExtendsInfo;
            ContractsDetail cls_ContractsInfo;
            ParkingContractsDetail cls_ParkingContractsInfo;
            FitmentContractsDetail cls_FitmentContractsInfo;
            PrecedencyContractsDetail cls_PrecedencyContractsInfo;

            try
            {
                // Each contract type reads its details from a different data class. The label
                // above the house field switches between room name and parking code. Types other
                // than 1 to 4 leave all detail fields unchanged.
                switch (iContractType)
                {
                    //商品住宅标格
                    case 1:

                        //房间全称
                        cls_ContractHouseExtendsInfo = new ContractHouseExtendsDB().GetContractHouseExtendsInfo(nContractID);
                        this.txtHouseAllName.Text = cls_ContractHouseExtendsInfo.sHouseName.ToString();
                        this.lblHouseAllName.Text = "房间全称";

                        //客户姓名
                        cls_ContractsInfo = new ContractsDB().GetContractsInfo(nContractID);
                        this.txtCustomerName.Text = cls_ContractsInfo.sCustomerName.ToString();
                        //总房款
                        this.txtTotalPaid.Text = cls_ContractsInfo.dlSaleTotalPrices.ToString();

                        // 付款方式
                        this.txtPaymentTemplete.Text = cls_ContractsInfo.sPaymentMethod.ToString();


                        break;

                    // 车位
                    case 2:

                        // For parking contracts, the house field shows the parking code and the
                        // total comes from the parking price.
                        cls_ParkingContractsInfo = new ParkingContractsDB().GetParkingContractsInfo(nContractID);

                        this.txtHouseAllName.Text = cls_ParkingContractsInfo.sParkingCode;	//车位代号
                        this.lblHouseAllName.Text = "车位代码";

                        this.txtCustomerName.Text = cls_ParkingContractsInfo.sCustomerName.ToString();
                        this.txtTotalPaid.Text = cls_ParkingContractsInfo.dlParkingTotalPrice.ToString();
                        this.txtPaymentTemplete.Text = cls_ParkingContractsInfo.sPaymentMethod.ToString();

                        break;

                    //装修合同
                    case 3:

                        cls_FitmentContractsInfo = new FitmentContractsDB().GetFitmentContractsInfo(nContractID);
                        // A fitment contract points to a main contract through nContractID. The
                        // house name, customer, price and payment method are all read from that
                        // main contract, which is fetched twice here.
                        int iContractID = cls_FitmentContractsInfo.nContractID;

                        this.txtHouseAllName.Text = new ContractsDB().GetContractsInfo(iContractID).sHouseName;
                        this.lblHouseAllName.Text = "房间全称";

                        ContractsDetail selObj = new ContractsDB().GetContractsInfo(iContractID);


                        this.txtCustomerName.Text = selObj.sCustomerName.ToString();
                        this.txtTotalPaid.Text = selObj.dlSaleTotalPrices.ToString();
                        this.txtPaymentTemplete.Text = selObj.sPaymentMethod.ToString();

                        break;

                    //预售合同登记
                    case 4:

                        cls_PrecedencyContractsInfo = new PrecedencyContractsDB().GetPrecedencyContractsInfo(nContractID);

                        // A presale contract stores only a house ID, so the house name is looked
                        // up separately.
                        this.txtHouseAllName.Text = (new HousesDB()).sGetHouseName(cls_PrecedencyContractsInfo.nHouseID);
                        this.lblHouseAllName.Text = "房间全称";

                        this.txtCustomerName.Text = cls_PrecedencyContractsInfo.sCustomerName.ToString();
                        this.txtTotalPaid.Text = cls_PrecedencyContractsInfo.dlSaleTotalPrices.ToString();
                        this.txtPaymentTemplete.Text = cls_PrecedencyContractsInfo.sPaymentMethod.ToString();

                        break;


                }


            }
            catch
            {
                // A failure in any case is logged, and the fields already set before the failure
                // stay as they are.
                TraceDebug.nWriteLog(TraceOperate.DBOP_Query, "收款登记", "dgdSelected选中记录－new ContractHouseExtendsDB().GetContractHouseExtendsInfo", "条件为：nContractID＝" + nContractID);

            }

        }

        private void dgdList_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // Moves to the requested page and selects its first row before rebinding, so
            // dgdRefresh loads that row's details.
            this.dgdList.CurrentPageIndex = e.NewPageIndex;
            this.dgdList.SelectedIndex = 0;
            dgdRefresh();
        }

        /// <summary>
        /// 将TextBox写为只读,在显示数据时禁止修改
        /// </summary>
        private void LockAll()
        {
            // Only direct children of Div1 are checked, so text boxes nested inside other controls
            // stay enabled. Matching is by the exact type name "TextBox", so subclasses with other
            // names are skipped.
            for (int i = 0; i < this.Div1.Controls.Count; i++)
            {
                if (this.Div1.Controls[i].GetType().Name == "TextBox")
                {
                    ((TextBox)this.Div1.Controls[i]).Enabled = false;
                }
            }
        }


	}
}
