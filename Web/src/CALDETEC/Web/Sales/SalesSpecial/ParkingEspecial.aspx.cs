/*
 * Shows a house sale contract and its parking contract for one house event, in two panels of which
 * only one is open at a time, and sends the user on to the payment page or back to the house page.
 * On first load the event ID from the request flows into GetHouseContract. That method fills the
 * house labels through GetContractInfo and stores the linked parking contract ID, which
 * GetParkingContract then uses to fill the parking labels. The hidden text boxes hold the IDs that
 * the redirect handlers later read, so they must be filled before those buttons are used.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;

using Microsoft.Win32;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.Sales.SalesSpecial
{
	public class ParkingEspecial : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Image imgHouse;
		protected System.Web.UI.WebControls.LinkButton lbtHouse;
		protected System.Web.UI.WebControls.Image imgCancel;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.ImageButton ibtHouseOpen;
		protected System.Web.UI.WebControls.Label lblCustomerName;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label lblPaymentType;
		protected System.Web.UI.WebControls.Label lblCurrency;
		protected System.Web.UI.WebControls.Label lblUnitPrice;
		protected System.Web.UI.WebControls.Label lblDiscount;
		protected System.Web.UI.WebControls.Label lblStatue;
		protected System.Web.UI.WebControls.Label lblSales;
		protected System.Web.UI.WebControls.Panel pnlHouseInfo;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.LinkButton ibtParking;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label lblCustomerName2;
		protected System.Web.UI.WebControls.Label lblDate2;
		protected System.Web.UI.WebControls.Label lblPaymentType2;
		protected System.Web.UI.WebControls.Label lblCurrency2;
		protected System.Web.UI.WebControls.Label lblUnitPrice2;
		protected System.Web.UI.WebControls.Label lblTotalPrice2;
		protected System.Web.UI.WebControls.Label lblDiscount2;
		protected System.Web.UI.WebControls.Label lblSales2;
		protected System.Web.UI.WebControls.ImageButton ibtParkingOpen;
		protected System.Web.UI.WebControls.Panel pnlParking;
		protected System.Web.UI.WebControls.ImageButton ibtToFinance;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		/// <summary>
		/// These text boxes carry IDs between requests because a TextBox posts its text back; the
		/// cancel and payment handlers build their URLs only from txtHouseID and txtOldContractID.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHouseEventID;
		protected System.Web.UI.WebControls.TextBox txtParkingContractID;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.TextBox Textbox1;
		protected System.Web.UI.WebControls.TextBox txtOldContractID;
		protected System.Web.UI.WebControls.Label lblHousePrice;
		protected System.Web.UI.WebControls.Label lblSumPrice;
		protected System.Web.UI.WebControls.Label lblParkingPrice;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;


		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Data is loaded only on the first request; on postbacks the labels keep their text
			// from view state and only the tab and redirect handlers run.
			if (!this.Page.IsPostBack)
			{
				if(Request.Params["nHouseEventID"]!=null)
					this.txtHouseEventID.Text = Request.Params["nHouseEventID"].ToString();                
                
				CheckData ck = new CheckData();
				// Each step needs the ID the previous one produced: a missing or non-numeric event
				// ID stops here, and an event with no parking contract leaves txtParkingContractID
				// empty and stops at the next check. Both early returns also skip setting the two
				// tab images below.
				if(!ck.IfStrToInt(txtHouseEventID.Text)) return;              	
				GetHouseContract(int.Parse(txtHouseEventID.Text));
                if(!ck.IfStrToInt(txtParkingContractID.Text)) return;
				GetParkingContract(int.Parse(txtParkingContractID.Text));

                // Both tab buttons start with the closed image; the tab handlers switch the open
                // tab's button to tan-08.gif.
                this.ibtParkingOpen.ImageUrl ="../../Images/tan-07.gif" ; 
				this.ibtHouseOpen.ImageUrl ="../../Images/tan-07.gif" ; 
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            this.lbtHouse.Click += new System.EventHandler(this.lbtHouse_Click);
            this.ibtParking.Click += new System.EventHandler(this.ibtParking_Click);
            this.ibtHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHouseOpen_Click);
            this.ibtParkingOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtParkingOpen_Click);
            this.ibtToFinance.Click += new System.Web.UI.ImageClickEventHandler(this.ibtToFinance_Click);
            this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Fills the house panel from the contract record and keeps the house ID and old contract
		/// ID for the redirect buttons; if no contract is found every label is left as it was. The
		/// discount is multiplied by 100 before n2 formatting, so a stored 0.05 shows as 5.00.
		/// </summary>
		private void GetContractInfo(int nContractID)
		{
			ContractsDB db = new ContractsDB();
			ContractsDetail detail = db.GetContractsInfo(nContractID); 
            if (detail != null)
			{                
				this.lblCustomerName.Text = detail.sCustomerName;
				this.lblDate.Text = detail.dtSalesTime.ToShortDateString();
				this.lblPaymentType.Text = detail.sPaymentMethod;
				this.lblUnitPrice.Text =detail.dlSaleUnitPrice.ToString();
				this.lblHousePrice.Text =detail.dlHouseAmount.ToString("n2");
				this.lblDiscount.Text = (detail.dlDiscount*100).ToString("n2");
				this.lblCurrency.Text = detail.sCurrencySystemCode;
				this.lblSales.Text = detail.sSales;
				this.lblSumPrice.Text=detail.dlSaleTotalPrices.ToString("n2");
				this.txtHouseID.Text = detail.nHouseID.ToString();
				this.txtOldContractID.Text=detail.nOldContractID.ToString();
				
				// The sale status label comes from the house record rather than the contract,
				// found through the contract's nHouseID.
				HousesDB houseDB = new HousesDB();
				HousesDetail hdetail = new HousesDetail();
				hdetail = houseDB.GetHousesInfo(detail.nHouseID);
				this.lblStatue.Text=hdetail.sSaleStatusDesc ;
			}
		}

		/// <summary>
		/// Resolves a house event to its contract, fills the house panel, then finds the parking
		/// contract tied to the same contract ID. The filter is passed as text, so contract 42
		/// becomes the condition "= 42" on column nContractID; when several parking contracts
		/// match, only the first one's ID is kept.
		/// </summary>
		private void GetHouseContract(int nHouseEventID)
		{
			HouseEventsDB db = new HouseEventsDB();
			HouseEventsDetail detail = db.GetHouseEventsInfo(nHouseEventID);
            if (detail != null)
			{
				GetContractInfo(detail.nContractID);
				ParkingContractsDB ParkingDB = new ParkingContractsDB();
				ParkingContractsDetail[] ParkingDetail = ParkingDB.GetParkingContractsInfo("*","nContractID","= "+detail.nContractID+"");
				if(ParkingDetail!=null)
				    this.txtParkingContractID.Text=ParkingDetail[0].nParkingContractID.ToString();
			}
		}

		/// <summary>
		/// Fills the parking panel from the parking contract; lblParkingPrice copies the already
		/// formatted total, so both labels always show the same text, such as 1,250.00, and the
		/// discount is scaled by 100 as on the house side.
		/// </summary>
		private void GetParkingContract(int nParkingContractID)
		{
			ParkingContractsDB db = new ParkingContractsDB();
			ParkingContractsDetail detail = db.GetParkingContractsInfo(nParkingContractID);

            if (detail != null)
			{

				this.lblCustomerName2.Text = detail.sCustomerName;
				this.lblDate2.Text = detail.dtSalesTime.ToShortDateString();
				this.lblPaymentType2.Text = detail.sPaymentMethod;
				this.lblUnitPrice2.Text = detail.dlSaleUnitPrice.ToString("n2");
				this.lblTotalPrice2.Text=detail.dlSalePrice.ToString("n2");
                this.lblParkingPrice.Text = this.lblTotalPrice2.Text;
				this.lblDiscount2.Text = (detail.dlDiscount*100).ToString("n2");
				this.lblCurrency2.Text = detail.sCurrencySystemCode;
				this.lblSales2.Text = detail.sSales;
			
				ParkingsDB ParkingDB = new ParkingsDB();
				ParkingsDetail ParkingDetail = new ParkingsDetail();
				ParkingDetail = ParkingDB.GetParkingsInfo(detail.nParkingID);
			}
		}

		/// <summary>
		/// Returns to the house page through the wait-and-redirect page, passing nHouseID only when
		/// txtHouseID holds an integer, so a page whose contract was never loaded goes back without
		/// a house.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CheckData ck = new CheckData();
			if(ck.IfStrToInt(txtHouseID.Text))
				Response.Redirect ("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID="+txtHouseID.Text);
			else
				Response.Redirect ("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx");
		}

		/// <summary>
		/// Opens the payment page for the old contract inside the operator page and sets the house
		/// page as the place to return to afterwards. The whole chain travels as one ReturnUrl
		/// value: its inner parts are joined with '||' and '$$' instead of '&amp;', which would
		/// otherwise end the ReturnUrl parameter early. txtHouseID and txtOldContractID are
		/// inserted as they are, even when empty.
		/// </summary>
		private void ibtToFinance_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sUrl="";
			string sReDirectUrl="";

			sReDirectUrl = "Velvaria.aspx?nHouseID="+txtHouseID.Text+"";
			sUrl="../../Include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+txtOldContractID.Text+"$$nProductType=1||ReturnUrl=../Sales/"+sReDirectUrl;
			
			Response.Redirect(sUrl);
		}

		/// <summary>
		/// The house and parking tabs each have two triggers, an image button and a link button,
		/// with identical bodies; showing one panel always hides the other and swaps the images so
		/// the open tab's button shows tan-08.gif and the other tan-07.gif.
		/// </summary>
		private void ibtHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.ibtParkingOpen.ImageUrl ="../../Images/tan-07.gif" ; 
			this.ibtHouseOpen.ImageUrl ="../../Images/tan-08.gif" ; 
			
			this.pnlHouseInfo.Visible =true;
			this.pnlParking.Visible =false;
		}



		
		private void ibtParkingOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{ 
		    this.ibtParkingOpen.ImageUrl ="../../Images/tan-08.gif" ; 
			this.ibtHouseOpen.ImageUrl ="../../Images/tan-07.gif" ; 
			
			this.pnlHouseInfo.Visible =false;
			this.pnlParking.Visible =true;
		}

		/// <summary>
		/// Same body as ibtParkingOpen_Click, for the parking link button; a change to one tab
		/// handler needs the same change in its twin.
		/// </summary>
		private void ibtParking_Click(object sender, System.EventArgs e)
		{
            this.ibtParkingOpen.ImageUrl ="../../Images/tan-08.gif" ; 
			this.ibtHouseOpen.ImageUrl ="../../Images/tan-07.gif" ; 
			
			this.pnlHouseInfo.Visible =false;
			this.pnlParking.Visible =true;
		}

		private void lbtHouse_Click(object sender, System.EventArgs e)
		{
			this.ibtParkingOpen.ImageUrl ="../../Images/tan-07.gif" ; 
			this.ibtHouseOpen.ImageUrl ="../../Images/tan-08.gif" ; 
			
			this.pnlHouseInfo.Visible =true;
			this.pnlParking.Visible =false;
		}
	}
}
