/*
 * Shows one parking space, chosen by the nParkingID query value, and lets the user confirm or
 * close it from inside a frame. On the first load DisplayParkingData fills the labels, including
 * the status ID, and txtParkingID keeps the ID (-1 when none) for the select button.
 * ibtSelect_Click accepts only status 1 and sends the parent window to SelectHouseParkingMain.aspx
 * with the new parking ID, while ibtClose_Click sends it there with no ID. Both write a script
 * block instead of redirecting, so the whole parent page moves rather than just this frame.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;

using CALDETEC.DataAccess;

namespace SaleWeb.Sales.FlowControl
{
	/// <summary>
	/// SelectHouseParkingDetail 的摘要说明。
	/// </summary>
	public class SelectHouseParkingDetail : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtParkingID;
		protected System.Web.UI.WebControls.TextBox txtOldParkingID;
		protected System.Web.UI.WebControls.TextBox txtReturnUrl;
		protected System.Web.UI.WebControls.Label lblParkingCode;
		protected System.Web.UI.WebControls.Label lblArea;
		protected System.Web.UI.WebControls.Label lblParkingTypeName;
		protected System.Web.UI.WebControls.Label lblUnitPrice;
		protected System.Web.UI.WebControls.Label lblTotalPrice;
		protected System.Web.UI.WebControls.Label lblStatus;
		protected System.Web.UI.WebControls.Label lblStatusID;
		protected System.Web.UI.WebControls.ImageButton ibtSelect;
		protected System.Web.UI.WebControls.ImageButton ibtClose;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if((Request.Params["ReturnUrl"]!= null))
				txtReturnUrl.Text = Request.Params["ReturnUrl"].ToString();

			// On the first load the ReturnUrl just copied is cleared again, so the box holds the
			// request's ReturnUrl only on postbacks.
			if(!Page.IsPostBack)
			{
				txtReturnUrl.Text = "";
				int nParkingID = -1;
                           
				if((this.Request.Params["nParkingID"] != null))
				{
					nParkingID = int.Parse(Request.Params["nParkingID"].ToString());
					DisplayParkingData (nParkingID);
				}

				// -1 is stored when no ID was given; ibtSelect_Click parses this box back.
				txtParkingID.Text = nParkingID.ToString();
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
			this.ibtSelect.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSelect_Click);
			this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 读取车位资料

		private void DisplayParkingData (int nParkingID)
		{
			ParkingsDB rParkingSale = new ParkingsDB();
			ParkingsDetail rParkingSaleInfo = rParkingSale.GetParkingsInfo (nParkingID);
			
			// An unknown ID leaves every label empty, including lblStatusID, so a later selection
			// is refused.
			if (rParkingSaleInfo != null)
			{
				lblParkingCode.Text = rParkingSaleInfo.sparkingCode;
				lblParkingTypeName.Text = rParkingSaleInfo.sParkingTypeName;
				lblArea.Text = rParkingSaleInfo.dlArea.ToString();
				lblUnitPrice.Text = rParkingSaleInfo.dlUnitPrice.ToString();
				lblTotalPrice.Text = rParkingSaleInfo.dlTotalPrices.ToString();
				lblStatus.Text = rParkingSaleInfo.sSaleStatusDesc;
				lblStatusID.Text = rParkingSaleInfo.nSaleStatusID.ToString();
			}
		}
		
		#endregion

		#region 确定按钮

		private void ibtSelect_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// An empty status label, meaning no parking was loaded, becomes -1, which never equals
			// the selectable status 1.
			int nStatusID = lblStatusID.Text.Length > 0 ? int.Parse(lblStatusID.Text) : -1;
			
			string strJscript,strURL;
			strJscript="";
			
			int nContractID =0;
			int nProcessID =0;
			int nHouseID =0;
			int nProjectID =0;

			try
			{
				if((Request.Params["nHouseID"] != null))
					nHouseID = int.Parse(Request.Params["nHouseID"].ToString());

				//get nContractID from QueryString
				if((Request.Params["nContractID"] != null))
					nContractID = int.Parse((Request.Params["nContractID"].ToString()));

				//get nProcessID from QueryString
				if((Request.Params["nProcessID"] != null))
					nProcessID = int.Parse(Request.Params["nProcessID"].ToString());
				if((Request.Params["nProjectID"] != null))
					nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
				else
					nProjectID  = int.Parse(Session["nProjectID"].ToString());

			}
			catch
			{}

			int nAvailableStatus = 1;
			if (nStatusID != nAvailableStatus )
			{
				Response.Write("<script language = 'javascript'>alert('请选择可售车位！');</script>");
			}
			else
			{
				string strFinalURL="Velvaria.aspx?nHouseID=" + nHouseID.ToString();

				// The stored ID is parsed again, so the box must hold an integer. -1 cannot reach
				// this point, because no parking was loaded in that case and the status check has
				// already failed.
				strURL = "SelectHouseParkingMain.aspx?nNewParkingID=" + int.Parse(txtParkingID.Text).ToString() ;
				
				strJscript = "<script language=javascript>" ;
				// Setting parent.location.href navigates the window that contains this frame, e.g.
				// the SelectHouseParking page whose main IFRAME loads this page.
				strJscript = strJscript + "parent.location.href='" + strURL ;
				strJscript += "'</script>" ;
				Response.Write(strJscript) ;
				
			}
		}

		#endregion

		#region 关闭事件

		/// <summary>
		/// Discards the choice and sends the parent back to SelectHouseParkingMain.aspx with no
		/// nNewParkingID.
		/// </summary>
		private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strURL="";
			
			string strJscript="";
			int nContractID =0;
			int nProcessID =0;
			int nHouseID =0;
			int nProjectID =0;

			try
			{
				if((Request.Params["nHouseID"] != null))
					nHouseID = int.Parse(Request.Params["nHouseID"].ToString());

				//get nContractID from QueryString
				if((Request.Params["nContractID"] != null))
					nContractID = int.Parse((Request.Params["nContractID"].ToString()));

				//get nProcessID from QueryString
				if((Request.Params["nProcessID"] != null))
					nProcessID = int.Parse(Request.Params["nProcessID"].ToString());
				if((Request.Params["nProjectID"] != null))
					nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
				else
					nProjectID  = int.Parse(Session["nProjectID"].ToString());

			}
			catch
			{}
			
			strURL = "SelectHouseParkingMain.aspx";

			strJscript = "<script language=javascript>" ;
			strJscript = strJscript + "parent.location.href='" + strURL ;
			strJscript += "'</script>" ;
			Response.Write(strJscript) ;
		}
		#endregion
	}



}
