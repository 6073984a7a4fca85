/*
 * Code-behind for a contract subscription form: it declares server controls for the contract,
 * price, payment, bank, certificate and date fields. Page_Load does nothing, so the page shows
 * only what the markup and view state give those controls. OnInit hooks Page_Load to the Load
 * event through InitializeComponent and then runs the base initialization.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess;
using CALDETEC.Common;

namespace Sales_product_web.Sales
{
	/// <summary>
	/// DepartSubcribe 的摘要说明。
	/// </summary>
	public class DepartSubcribe : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtTotalPrice;
		protected System.Web.UI.WebControls.TextBox TxtFitMent;
		protected System.Web.UI.WebControls.TextBox TxtPark;
		protected System.Web.UI.WebControls.TextBox txtDiscount;
		protected System.Web.UI.WebControls.TextBox TxtPayMethod;
		protected System.Web.UI.WebControls.TextBox Textbox6;
		protected System.Web.UI.WebControls.TextBox TxtCurrency;
		protected System.Web.UI.WebControls.TextBox TxtMoney;
		/// <summary>
		/// Unlike the fields around it, this is a table cell and not a text box, so code must set
		/// its content through the HtmlTableCell API.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTableCell txtBuildArea;
		protected System.Web.UI.WebControls.TextBox txtContractNo;
		protected System.Web.UI.WebControls.TextBox txtNotarialState;
		protected System.Web.UI.WebControls.DropDownList ddlContractType;
		protected System.Web.UI.WebControls.TextBox txtUnitPriceOfManagement;
		protected System.Web.UI.WebControls.TextBox txtSalesCertificateNo;
		protected System.Web.UI.WebControls.TextBox txtExportCertificateNo;
		protected System.Web.UI.WebControls.TextBox txtPayBank;
		protected System.Web.UI.WebControls.TextBox txtPayBankAccountName;
		protected System.Web.UI.WebControls.TextBox txtPayBankAccount;
		protected System.Web.UI.WebControls.DropDownList ddlArbitrationMethod;
		protected System.Web.UI.WebControls.TextBox txtContractTime;
		protected System.Web.UI.WebControls.TextBox txtGiveHouseTime;
	
	
		/// <summary>
		/// The body is empty, so no field is filled from data or read back when the page loads.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load to Load here, before base.OnInit runs, so the
		/// handler is in place before the page goes past initialization.
		/// </summary>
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
