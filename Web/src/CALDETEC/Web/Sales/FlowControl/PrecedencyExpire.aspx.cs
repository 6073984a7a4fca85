/*
 * Shows one house together with its priority-purchase contracts, and the details of whichever
 * contract is selected in the grid. Page_Load fills the house labels and the grid, and the grid's
 * selection then drives GetPrecedencyInfo. GetPrecedencyInfo fills the contract labels, loads the
 * customer through GetCustomerInfo and binds the process-entry grid. txtHouseID keeps the house ID
 * between postbacks. The quit, change and payment buttons each act on the selected grid row and
 * leave the page by redirect.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Web;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.BusinessRules;
using CALDETEC.Common.ParameterCheck;
using CALDETEC.Web.Toolkit;
using CALDETEC.Common.Resources;
using CALDETEC.Common.Debug; 
using CALDETEC.Common.ErrorProcess;
using CALDETEC.Web.Print;	

namespace CALDETEC.Web.Sales.FlowControl
{
	/// <summary>
	/// PrecedencyExpire 的摘要说明。
	/// </summary>
	public class PrecedencyExpire : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgdPrecedency;
		protected System.Web.UI.WebControls.DataGrid dgdProcess;
		protected System.Web.UI.WebControls.ImageButton ibtChange;
		protected System.Web.UI.WebControls.ImageButton ibtQuit;
		protected System.Web.UI.WebControls.Label lblCustomerName;
		protected System.Web.UI.WebControls.Label lblFirstPhone;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label lblWork;
		protected System.Web.UI.WebControls.Label lblMobile;
		protected System.Web.UI.WebControls.Label lblFamilyTel;
		protected System.Web.UI.WebControls.Label lblAddress;
		protected System.Web.UI.WebControls.Label lblCustomerType;
		protected System.Web.UI.WebControls.Label lblExpireDate;
		protected System.Web.UI.WebControls.Label lblSaleTotalPrices;
		protected System.Web.UI.WebControls.Label lblSincerity;
		protected System.Web.UI.WebControls.Label lblDiscount;
		protected System.Web.UI.WebControls.Label lblPayType;
		protected System.Web.UI.WebControls.Label lblUserName;
		protected System.Web.UI.WebControls.Label lblCurrency;
		protected System.Web.UI.WebControls.Label lblPriorityNo;
		protected System.Web.UI.WebControls.Label lblMortgagePercent;
		protected System.Web.UI.WebControls.Label lblSaleUnitPrice;
		protected System.Web.UI.WebControls.Label lblSalesTime;
		protected System.Web.UI.WebControls.Label lblHouseCode;
		protected System.Web.UI.WebControls.Label lblHouseType;
		protected System.Web.UI.WebControls.Label lblBuildArea;
		protected System.Web.UI.WebControls.Label lblPublicArea;
		protected System.Web.UI.WebControls.Label lblUseArea;
		protected System.Web.UI.WebControls.Label lblGardenArea;
		protected System.Web.UI.WebControls.Label lblUnitPrice;
		protected System.Web.UI.WebControls.Label lblTotalPrices;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		protected System.Web.UI.WebControls.Label lblSex;
		protected System.Web.UI.WebControls.ImageButton ibtPayment;
		protected System.Web.UI.WebControls.Label lblClosed;

		protected System.Web.UI.WebControls.Label lblWorkTel;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Defaults to 10 and is replaced by the nHouseID request parameter when one is
			// present. This runs on every request, postbacks included.
			txtHouseID.Text="10"; 
			if(Request.Params["nHouseID"]!=null)
				txtHouseID.Text=Request.Params["nHouseID"].ToString();
			// Needs nUserID in session on every request; a missing entry throws before any data is
			// loaded.
			int nUsersID=int.Parse(Session["nUserID"].ToString());
			if(!IsPostBack)
			{
				DisplayHouseData(int.Parse(txtHouseID.Text));
				this.DisplayPrecedencyContractData(int.Parse(txtHouseID.Text));
				UsersDB objUsersDB=new UsersDB();
				// Shows the logged-in user's name first. GetPrecedencyInfo below replaces it with
				// the contract's salesperson when a row is selected.
				lblUserName.Text=objUsersDB.GetUsersInfo(nUsersID).sName;
				// SelectedIndex was set just before by DisplayPrecedencyContractData: 0 when
				// contracts came back, -1 when the result was null.
				if(this.dgdPrecedency.SelectedIndex>-1)
					this.GetPrecedencyInfo(int.Parse(this.dgdPrecedency.SelectedItem.Cells[0].Text));
			}
		}

		/// <summary>
		/// Does nothing if the contract is not found. Otherwise it fills the money and date labels,
		/// and then loads the customer and the process entries for the same contract ID.
		/// </summary>
		private void GetPrecedencyInfo(int nPrecedencyID)
		{
			PrecedencyContractsDB pdb=new PrecedencyContractsDB();
			PrecedencyContractsDetail pcDetail=pdb.GetPrecedencyContractsInfo(nPrecedencyID);
			if(pcDetail!=null)
			{
				this.lblPriorityNo.Text=pcDetail.sPriorityNo;
				// Discount, sincerity amount, mortgage ratio and prices all show with two
				// decimals. Dates show in the short date format.
				this.lblDiscount.Text=pcDetail.dlDiscount.ToString("n2");
				this.lblSincerity.Text=pcDetail.dlSincerityAmount.ToString("n2");
				this.lblMortgagePercent.Text=pcDetail.dlMortgageRatio.ToString("n2");
				this.lblSaleUnitPrice.Text=pcDetail.dlSaleUnitPrice.ToString("n2");
				this.lblSaleTotalPrices.Text=pcDetail.dlSaleTotalPrices.ToString("n2");
				this.lblSalesTime.Text=pcDetail.dtSalesTime.ToString("d");
				this.lblExpireDate.Text=pcDetail.dtExpireDate.ToString("d");
				
				this.lblUserName.Text=pcDetail.sSales;
				this.lblCurrency.Text=pcDetail.sCurrencySystem;
				this.lblPayType.Text=pcDetail.sPaymentMethod;
				this.GetCustomerInfo(pcDetail.nCustomerID);
				this.DisplayProcessData(nPrecedencyID);
			}			
		}

		private void DisplayHouseData(int nHouseID)
		{
			HousesDB hdb=new HousesDB();
			HousesDetail hDetail=hdb.GetHousesInfo(nHouseID);
			
			if(hDetail!=null)
			{
				this.lblHouseCode.Text=hDetail.sHouseName;
				this.lblClosed.Text=hDetail.dlTerraceArea.ToString("n2");
				this.lblHouseType.Text=hDetail.sHouseTypeName;
				this.lblBuildArea.Text=hDetail.dlBuildArea.ToString("n2");
				this.lblPublicArea.Text=hDetail.dlPublicArea.ToString("n2");
				this.lblUnitPrice.Text=hDetail.dlUnitPrice.ToString("n2");
				this.lblUseArea.Text=hDetail.dlUseArea.ToString("n2");
				this.lblGardenArea.Text=hDetail.dlGardenArea.ToString("n2");
				this.lblTotalPrices.Text=hDetail.dlTotalPrices.ToString("n2");
			}
		}

		/// <summary>
		/// Lists every contract of the house whose activity status is above zero, rather than one
		/// exact status.
		/// </summary>
		private void DisplayPrecedencyContractData(int nHouseID)
		{
			PrecedencyContractsDB pdb=new PrecedencyContractsDB();
			string[] fieldsName=new string[]{"*"};
			string[] tcollist=new string[]{"nHouseID","nActivityStatus"};
			string[] paralist=new string[]{"="+nHouseID.ToString(),">0"}; 

			CALDETEC.Common.Data.PrecedencyContractsDetail[] PrecedencyDetail=(CALDETEC.Common.Data.PrecedencyContractsDetail[])pdb.GetPrecedencyContractsInfo(fieldsName,tcollist,paralist);
			TraceDebug.nWriteLog(0,"销售指引--认购优先权","DisplayPrecedencyContractData",PrecedencyDetail ,typeof(PrecedencyContractsDetail));

			DataTable dTable=ArraryToDataTable.rConvertArraryToDataTable(PrecedencyDetail,typeof(PrecedencyContractsDetail));

			dgdPrecedency.DataSource =dTable;
			dgdPrecedency.DataBind();

			// A null result clears the selection, so the handlers that check SelectedIndex > -1 do
			// nothing.
			if(PrecedencyDetail!=null)
				dgdPrecedency.SelectedIndex=0;
			else
				dgdPrecedency.SelectedIndex=-1;
		}

		/// <summary>
		/// Binds the process entries whose nContractID equals the given contract ID.
		/// </summary>
		private void DisplayProcessData(int nContractID)
		{
			ProcessDB sdb=new ProcessDB();
			string[] fieldsName=new string[]{"*"};
			string[] tcollist=new string[]{"nContractID"};
			string[] paralist=new string[]{"="+nContractID.ToString()}; 

			CALDETEC.Common.Data.ProcessEntryDetail[] ProcessDetai=(CALDETEC.Common.Data.ProcessEntryDetail[])sdb.GetSaleProcessesInfo(fieldsName,tcollist,paralist);
			TraceDebug.nWriteLog(0,"销售指引--认购优先权","DisplayProcessData",ProcessDetai ,typeof(ProcessEntryDetail));

			DataTable dTable=ArraryToDataTable.rConvertArraryToDataTable(ProcessDetai,typeof(ProcessEntryDetail));

			dgdProcess.DataSource =dTable;
			dgdProcess.DataBind();
		}

		/// <summary>
		/// Leaves the customer labels unchanged when no customer is found.
		/// </summary>
		private void GetCustomerInfo(int nCustomerID)
		{
			CustomersDB cdb=new CustomersDB();
			CustomersDetail cDetail=cdb.GetCustomersInfo(nCustomerID);
			if(cDetail==null)
				return;
			this.lblFirstPhone.Text=cDetail.sFirstTelephone;
			this.lblCustomerName.Text=cDetail.sName;
			this.lblSex.Text=cDetail.sSex;
			// A develop type of 1 shows the label for an individual customer. Any other value
			// shows the label for a company customer.
			if(cDetail.nDevelopTypeID.ToString()=="1")
				lblCustomerType.Text="个人客户";
			else
				lblCustomerType.Text="公司客户";
			this.lblAddress.Text=cDetail.sRegisteredAddress;
			this.lblDate.Text=cDetail.dtRegisteredTime.ToString("d");
			this.lblMobile.Text=cDetail.sMobile;
			this.lblWork.Text=cDetail.sWorkshopName;
			this.lblWorkTel.Text=cDetail.sTelephone;
			this.lblFamilyTel.Text=cDetail.sFamilyTelephone;
		}

		/// <summary>
		/// DataGrid does not rebind on its own, so the new page index is stored first and the grid
		/// is refilled from the database.
		/// </summary>
		private void dgdPrecedency_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdPrecedency.CurrentPageIndex =e.NewPageIndex;
			this.DisplayPrecedencyContractData(int.Parse(this.txtHouseID.Text));
		}
		
		private void dgdPrecedency_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.dgdPrecedency.SelectedIndex>-1)
				this.GetPrecedencyInfo(int.Parse(this.dgdPrecedency.SelectedItem.Cells[0].Text));
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdPrecedency.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdPrecedency_PageIndexChanged);
			this.dgdPrecedency.SelectedIndexChanged += new System.EventHandler(this.dgdPrecedency_SelectedIndexChanged);
			this.ibtPayment.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPayment_Click);
			this.ibtChange.Click += new System.Web.UI.ImageClickEventHandler(this.ibtChange_Click);
			this.ibtQuit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Disables the selected contract through PrecedencyMng and passes a new, empty
		/// OperatorDetail. It then redirects to PrecedencyMain for the same house through
		/// WaitAndRedirect.aspx. Without a selection the button does nothing.
		/// </summary>
		private void ibtQuit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            if(this.dgdPrecedency.SelectedIndex>-1)
			{
				OperatorDetail mOperatorDetail=new OperatorDetail();
				int nPrecedencyID=int.Parse(this.dgdPrecedency.SelectedItem.Cells[0].Text);
				PrecedencyMng PrecedencyMng=new PrecedencyMng();
				PrecedencyMng.nDisablePrecedency(nPrecedencyID,mOperatorDetail);
				DisplayPrecedencyContractData(int.Parse(this.txtHouseID.Text));

				string redirectURL="../../include/WaitAndRedirect.aspx?ReturnUrl=../Sales/FlowControl/PrecedencyMain.aspx?nHouseID="+ this.txtHouseID.Text;
				Response.Redirect(redirectURL);
			}

		}

		/// <summary>
		/// Passes the house ID and the selected contract ID to BigSubscribe.aspx in the query
		/// string.
		/// </summary>
		private void ibtChange_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.dgdPrecedency.SelectedIndex>-1)
				Response.Redirect("BigSubscribe.aspx?nHouseID="+txtHouseID.Text+"&nPrecedencyID="+this.dgdPrecedency.SelectedItem.Cells[0].Text);
		}

		private void ibtPayment_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string startPupedencyUrl,url;
			if(this.dgdPrecedency.SelectedIndex>-1)
			{
				int nPrecedencyContractID=int.Parse(this.dgdPrecedency.SelectedItem.Cells[0].Text);
				startPupedencyUrl="PrecedencyMain.aspx?nHouseID="+int.Parse(txtHouseID.Text);
				// Sends the contract ID and the integer value of ProductType.PrecedencyProduct to
				// the payment page. These use "$$" as the inner separator and "||" between the
				// path parts, the same scheme PrecedencyControl uses.
				url="../../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=PrecedencyMain||ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+nPrecedencyContractID+"$$nProductType="+(int)ProductType.PrecedencyProduct+"||ReturnUrl=../Sales/FlowControl/"+startPupedencyUrl;
				Response.Redirect(url);
			}
			else
			{
				string strScript="<script language= javascript>alert('请先填写或选择认购优先权合同');</script>";					
				Response.Write(strScript);
			}
		}
	}
}
