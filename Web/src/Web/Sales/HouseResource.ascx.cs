/*
 * Displays one house's code, type, areas and prices as text. A host page passes a house id to
 * InitData, which loads the house through HousesDB and copies each figure into its text box with
 * ToString. The control's own Load handler does nothing, so the boxes stay as the markup left them
 * until InitData runs.
 */
namespace Web.Sales
{
    using CALDETEC.DataAccess;
    using CALDETEC.Common.Data;
	using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
	using System.Web.UI;
	using CALDETEC.BusinessRules;

	public abstract class HouseResource : System.Web.UI.UserControl
	{
        protected System.Web.UI.WebControls.TextBox txtHouseCode;
        protected System.Web.UI.WebControls.Label lblHouse;
        protected System.Web.UI.WebControls.TextBox txtHouseType;
        protected System.Web.UI.WebControls.TextBox txtBuildArea;
        protected System.Web.UI.WebControls.TextBox txtUseArea;
        protected System.Web.UI.WebControls.TextBox txtPublicArea;
        protected System.Web.UI.WebControls.TextBox txtGardenArea;
        protected System.Web.UI.WebControls.TextBox txtUnitPrice;
        protected System.Web.UI.WebControls.TextBox txtTotalPrices;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
		}

        /// <summary>
        /// Fills the boxes from the record GetHousesInfo returns for HouseID. The HousesDetail
        /// created on the line above is replaced by that result straight away. lblHouse is not set
        /// here.
        /// </summary>
        public void InitData(int HouseID)
        {
            // An id of 0 leaves every box unchanged and makes no database call.
            if (HouseID == 0) return;
            HousesDB HouseDB = new HousesDB();
            HousesDetail HouseInfo = new HousesDetail();
            HouseInfo = HouseDB.GetHousesInfo(HouseID);
            
            txtBuildArea.Text = HouseInfo.dlBuildArea.ToString();
            txtHouseType.Text = HouseInfo.sBuildType.ToString();
            txtPublicArea.Text = HouseInfo.dlPublicArea.ToString();
            txtGardenArea.Text = HouseInfo.dlGardenArea.ToString();
            txtUnitPrice.Text = HouseInfo.dlUnitPrice.ToString();
            txtTotalPrices.Text = HouseInfo.dlTotalPrices.ToString();
            txtHouseCode.Text = HouseInfo.sHouseCode.ToString();
            txtUseArea.Text = HouseInfo.dlUseArea.ToString();
        }

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that Page_Load is already attached when
		/// the Load event fires.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
