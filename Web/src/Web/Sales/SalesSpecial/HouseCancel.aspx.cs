/*
 * Lets a user void a house sale under a contract. On the first request it reads the house and
 * contract IDs from the request, fills the labels from the contract and house records, and locks
 * the house; if the lock fails, it writes a script that alerts and redirects. Confirming updates
 * the customer's develop type, runs the special cancel and then unlocks the house. Backing out
 * only unlocks. The link and image buttons toggle the two panels through Setup.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
using CALDETEC.Web;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;

namespace Web.Sales.SalesSpecial
{
	public class HouseCancel : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.Label lblHouseName;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.ImageButton ibtHouseOpen;
		protected System.Web.UI.WebControls.Label lblCustomerName;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label lblPaymentType;
		protected System.Web.UI.WebControls.Label lblCurrency;
		protected System.Web.UI.WebControls.Label lblUnitPrice;
		protected System.Web.UI.WebControls.Label lblTotalPrice;
		protected System.Web.UI.WebControls.Label lblDiscount;
		protected System.Web.UI.WebControls.Label lblStatue;
		protected System.Web.UI.WebControls.Panel pnlHouseInfo;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.Image imgHouse;
		protected System.Web.UI.WebControls.LinkButton lbtHouse;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.ImageButton ImgBtnOk;
		protected System.Web.UI.WebControls.ImageButton ImgBtnCancel;
		protected System.Web.UI.WebControls.Panel pnlCanleSubmit;
		protected System.Web.UI.WebControls.Image imgCancel;

		/// <summary>
		/// These IDs default to 0 when the matching request parameter is absent, and Page_Load
		/// resets them on every request.
		/// </summary>
		private int nContractID=0;
		private int nHouseID=0;
		protected System.Web.UI.WebControls.LinkButton lbtCancel;
		protected System.Web.UI.WebControls.ImageButton ibtCancelOpen;
		protected System.Web.UI.WebControls.Label lblSales;
		private int nUserID =0;
		private void Page_Load(object sender, System.EventArgs e)
		{
			nContractID=0;
			nHouseID=0;
			nUserID=0;
			// If the user declines the confirmation, the script returns false and ImgBtnOk posts
			// nothing back.
			ImgBtnOk.Attributes["OnClick"]="javascript:return confirm('确认要作废本房间吗？')";
			if(Session["nUserID"]!=null)
				nUserID = nGetUserID();

			// int.Parse throws on a non-numeric value; an absent parameter leaves the ID at 0.
			if(Request.Params["nHouseID"]!=null)
				nHouseID=int.Parse(Request.Params["nHouseID"].ToString());
			if(Request.Params["nContractID"]!=null)
				nContractID=int.Parse(Request.Params["nContractID"].ToString());

			// Filling the labels and locking happen only on the first request; on postback the
			// panel state comes from view state.
			if (!Page.IsPostBack) 
			{
				GetContractInfo(nContractID);
				// Setup(0) flips pnlHouseInfo, so on first load its visibility is the opposite of
				// the markup default.
				Setup(0);				

				// Locking passes nLockStatus 0 and product type 1 under the current user; the
				// unlock calls later pass nLockStatus 1 for the same house.
				ProductLockDetail oDMO=new ProductLockDetail();
				oDMO.nLockStatus=0;
				oDMO.nLockUserID=nUserID;
				oDMO.nProductID=nHouseID;
				oDMO.nProductType=1;
				oDMO.sLockReason="作废";
				ProcessMng oProcessMng=new ProcessMng();
				int nRet=0;
				nRet=oProcessMng.nLockProduct(oDMO);
				// A negative result means the lock failed; the script is written into the
				// response, but the rest of the page still renders.
				if(nRet<0)
				{
					string sReturnUrl="";
					sReturnUrl="../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID="+nHouseID.ToString();
					Response.Write("<script language=javascript>alert('锁定房间失败,请稍后再进行作废操作！');location.href='"+sReturnUrl+"';</script>");						
				}

			}
		    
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
			this.lbtHouse.Click += new System.EventHandler(this.lbtHouse_Click);
			this.lbtCancel.Click += new System.EventHandler(this.lbtCancel_Click);
			this.ibtHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHouseOpen_Click);
			this.ibtCancelOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancelOpen_Click);
			this.ImgBtnOk.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnOk_Click);
			this.ImgBtnCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtnCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void ImgBtnOk_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			nContractID=0;
			nHouseID=0;
			if(Request.Params["nHouseID"]!=null)
				nHouseID=int.Parse(Request.Params["nHouseID"].ToString());
			if(Request.Params["nContractID"]!=null)
				nContractID=int.Parse(Request.Params["nContractID"].ToString());

			CustomerMng omng=new CustomerMng();
			// The develop type is set to 3 before the cancel runs, and it stays set even if the
			// cancel fails.
			omng.nUpdateCustomerDevelopType(nContractID,3);

			OperatorDetail oDetail=new OperatorDetail();
			// These session keys must be present; a missing one makes ToString throw before the
			// cancel runs.
			oDetail.nRoleID=int.Parse(Session["nRoleID"].ToString());
			oDetail.sUserName=Session["sUserName"].ToString();
			oDetail.nProjectID=nGetProjectID();
			oDetail.nCompanyID=nGetCompanyID();
			oDetail.sOperatorCode=Session["sOperatorCode"].ToString();
			oDetail.nModuleID=int.Parse(Session["nModuleID"].ToString());

			ProcessMng prom = new ProcessMng();
			int nRet=prom.nSpecialCancel(nHouseID,nContractID,oDetail);
			// The cancel result is kept separately because nRet is reused for the unlock result.
			int nCancelRet=nRet;

			// The unlock runs before the cancel result is checked, so the house is released on
			// success and on failure alike; the unlock result itself is not checked.
			ProductLockDetail oDMO=new ProductLockDetail();
			oDMO.nLockStatus=1;
			oDMO.nLockUserID=nGetUserID();
			oDMO.nProductID=nHouseID;
			oDMO.nProductType=1;
			oDMO.sLockReason="签定认购须知";
			ProcessMng oProcessMng=new ProcessMng();
			nRet=oProcessMng.nUnLockProduct(oDMO);

			if(nCancelRet<0)
			{
				Response.Write("<script language=javascript>alert('作废房间失败,请稍后再试！');</script>");
				return;
			}

			Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+nHouseID.ToString());
		}

		/// <summary>
		/// Backing out releases the lock taken on first load and returns to the sales page without
		/// touching the contract.
		/// </summary>
		private void ImgBtnCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			nHouseID=0;

			if(Request.Params["nHouseID"]!=null)
				nHouseID=int.Parse(Request.Params["nHouseID"].ToString());

			ProductLockDetail oDMO=new ProductLockDetail();
			oDMO.nLockStatus=1;
			oDMO.nLockUserID=nGetUserID();
			oDMO.nProductID=nHouseID;
			oDMO.nProductType=1;
			oDMO.sLockReason="签定认购须知";
			ProcessMng oProcessMng=new ProcessMng();
			 int nRet=oProcessMng.nUnLockProduct(oDMO);			


			Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+nHouseID.ToString());
		}

		/// <summary>
		/// Each panel has a link button and an image button that call the same Setup case.
		/// </summary>
		private void lbtHouse_Click(object sender, System.EventArgs e)
		{			
			Setup(0);
		}

		private void lbtCancel_Click(object sender, System.EventArgs e)
		{
			Setup(1);
		}

		/// <summary>
		/// The house labels use the field nHouseID, not a parameter, so it must be set before this
		/// is called. A null contract returns early and leaves the house labels empty.
		/// </summary>
		private void GetContractInfo(int nContractID)
		{
			ContractsDetail objInfo = new ContractsDB().GetContractsInfo(nContractID);

			if(objInfo==null) return;
			
			lblCustomerName.Text = objInfo.sCustomerName;
			lblDate.Text = objInfo.dtSalesTime.ToShortDateString();
			lblPaymentType.Text = objInfo.sPaymentMethod;
			lblUnitPrice.Text=objInfo.dlSaleUnitPrice.ToString("n2");
			lblTotalPrice.Text=objInfo.dlSaleTotalPrices.ToString("n2");
			// The discount is stored as a fraction; for example 0.05 × 100 displays as "5.00".
			lblDiscount.Text=((decimal)objInfo.dlDiscount*100).ToString("n2");
			lblCurrency.Text=objInfo.sCurrencySystemCode;
			lblSales.Text=objInfo.sSales;
			

			
			HousesDetail oHousesDetail=new HousesDetail();
			// GetHousesInfo's result is used without a null check.
			oHousesDetail = ((new HousesDB()).GetHousesInfo(nHouseID));

			lblStatue.Text=oHousesDetail.sSaleStatusDesc;
			lblHouseName.Text=oHousesDetail.sHouseName;
		}
		
		#endregion

		/// <summary>
		/// Case 0 toggles the house panel and case 1 the cancel panel. Any other value toggles
		/// nothing but still syncs the images. The house arrow shows tan-08 when the panel is open
		/// and tan-07 when it is closed.
		/// </summary>
		private void Setup(int nSetupNo)
		{
			switch(nSetupNo)
			{
				case 0:
					pnlHouseInfo.Visible = !pnlHouseInfo.Visible;
					break;
	
				case 1:
					pnlCanleSubmit.Visible = !pnlCanleSubmit.Visible;
					break;
			}

			if(pnlHouseInfo.Visible)
			{
				imgHouse.Visible = true;
				ibtHouseOpen.ImageUrl = "../../Images/tan-08.gif";
			}
			else
			{
				imgHouse.Visible = false;
				ibtHouseOpen.ImageUrl= "../../Images/tan-07.gif";
			}


			if(pnlCanleSubmit.Visible)
				imgCancel.Visible = true;
			else
				imgCancel.Visible = false;
		}

		private void ibtCancelOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(1);
		}

		private void ibtHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(0);
		}

	}
}
