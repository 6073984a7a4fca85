/*
 * Hosts the parameter maintenance pages: each link button replaces lblFrame's text with an IFRAME
 * tag whose src is one sibling .aspx page, so that page loads inside this one. Page_Load sets the
 * customer-info frame on every request, postbacks included. A link's Click is raised after Load,
 * so its frame tag overwrites that default.
 */
using System;
using Microsoft.Web.UI.WebControls;

namespace CALDETEC.Web.ParameterSetting {
    /// <summary>
    /// 系统参数维护主页框架
    /// </summary>
    public class ParameterVindicate : CALDETEC.Web.PageBase {
        protected System.Web.UI.WebControls.LinkButton lbtCustomerInfo;
        protected System.Web.UI.WebControls.LinkButton lbtHouseResource;
        protected System.Web.UI.WebControls.LinkButton lbtMarketingManage;
        protected System.Web.UI.WebControls.LinkButton lbtFinanceManage;
        protected System.Web.UI.WebControls.LinkButton lbtSaleFlowManage;
        protected System.Web.UI.WebControls.LinkButton lbtClubManage;
        protected System.Web.UI.WebControls.LinkButton lbtFitmentManage;
        protected System.Web.UI.WebControls.Label lblFrame;

        #region 加载页面事件
        private void Page_Load(object sender, System.EventArgs e) {
            // Calls the handler directly with null arguments, which it ignores, so this only sets
            // the default frame.
            this.lbtCustomerInfo_Click(null,null);	
        }
        #endregion 加载页面事件

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            //使用了权限控制
            CALDETEC_PageInit(this);
        }
		
        /// <summary>
        /// 设计器支持所需的控件 - 请勿使用代码编辑器修改
        /// </summary>
		private void InitializeComponent()
        {    
            this.lbtCustomerInfo.Click += new System.EventHandler(this.lbtCustomerInfo_Click);
            this.lbtHouseResource.Click += new System.EventHandler(this.lbtHouseResource_Click);
            this.lbtMarketingManage.Click += new System.EventHandler(this.lbtMarketingManage_Click);
            this.lbtFinanceManage.Click += new System.EventHandler(this.lbtFinanceManage_Click);
            this.lbtSaleFlowManage.Click += new System.EventHandler(this.lbtSaleFlowManage_Click);
            this.lbtClubManage.Click += new System.EventHandler(this.lbtClubManage_Click);
            this.lbtFitmentManage.Click += new System.EventHandler(this.lbtFitmentManage_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        #region 超链接选择框点击事件
        /// <summary>
        /// lbtCustomerInfo
        /// </summary>
        private void lbtCustomerInfo_Click(object sender, System.EventArgs e)
        {
            // Label renders its Text without encoding, so this string is emitted as frame markup;
            // the runat attribute inside it reaches the browser as plain text and creates no
            // server control.
            this.lblFrame.Text="<IFRAME language=\'C#\' id=\'ListFrame\' style=\'BACKGROUND-COLOR: transparent\' name=\'Main\' marginWidth=\'0\' marginHeight=\'0\' src=\'CustomerInfoParameter.aspx\' frameBorder=\'0\' width=\'100%\' scrolling=\'no\' height=\'100%\' runat=\'server\'></IFRAME>";
        }
        /// <summary>
        /// lbtHouseResource
        /// </summary>
        private void lbtHouseResource_Click(object sender, System.EventArgs e)
        {
            // Every frame tag uses the same id and name, and the label holds one tag at a time, so
            // the last handler run decides the page shown.
            this.lblFrame.Text="<IFRAME language=\'C#\' id=\'ListFrame\' style=\'BACKGROUND-COLOR: transparent\' name=\'Main\' marginWidth=\'0\' marginHeight=\'0\' src=\'HouseResourceParameter.aspx\' frameBorder=\'0\' width=\'100%\' scrolling=\'no\' height=\'100%\' runat=\'server\'></IFRAME>";
        }

        private void lbtMarketingManage_Click(object sender, System.EventArgs e)
        {
            // The src has no query string, so MarketingManageParameter gets no sModule and uses
            // its default module name.
            this.lblFrame.Text="<IFRAME language=\'C#\' id=\'ListFrame\' style=\'BACKGROUND-COLOR: transparent\' name=\'Main\' marginWidth=\'0\' marginHeight=\'0\' src=\'MarketingManageParameter.aspx\' frameBorder=\'0\' width=\'100%\' scrolling=\'no\' height=\'100%\' runat=\'server\'></IFRAME>";
        }

        private void lbtFinanceManage_Click(object sender, System.EventArgs e)
        {
            this.lblFrame.Text="<IFRAME language=\'C#\' id=\'ListFrame\' style=\'BACKGROUND-COLOR: transparent\' name=\'Main\' marginWidth=\'0\' marginHeight=\'0\' src=\'FinanceManageParameter.aspx\' frameBorder=\'0\' width=\'100%\' scrolling=\'no\' height=\'100%\' runat=\'server\'></IFRAME>";
        }

        private void lbtSaleFlowManage_Click(object sender, System.EventArgs e)
        {
            this.lblFrame.Text="<IFRAME language=\'C#\' id=\'ListFrame\' style=\'BACKGROUND-COLOR: transparent\' name=\'Main\' marginWidth=\'0\' marginHeight=\'0\' src=\'SaleFlowParameter.aspx\' frameBorder=\'0\' width=\'100%\' scrolling=\'no\' height=\'100%\' runat=\'server\'></IFRAME>";
        }

        private void lbtClubManage_Click(object sender, System.EventArgs e)
        {
            this.lblFrame.Text="<IFRAME language=\'C#\' id=\'ListFrame\' style=\'BACKGROUND-COLOR: transparent\' name=\'Main\' marginWidth=\'0\' marginHeight=\'0\' src=\'ClubManageParameter.aspx\' frameBorder=\'0\' width=\'100%\' scrolling=\'no\' height=\'100%\' runat=\'server\'></IFRAME>";
        }

        private void lbtFitmentManage_Click(object sender, System.EventArgs e)
        {
            this.lblFrame.Text="<IFRAME language=\'C#\' id=\'ListFrame\' style=\'BACKGROUND-COLOR: transparent\' name=\'Main\' marginWidth=\'0\' marginHeight=\'0\' src=\'FitmentManageParameter.aspx\' frameBorder=\'0\' width=\'100%\' scrolling=\'no\' height=\'100%\' runat=\'server\'></IFRAME>";
        }
        #endregion 事件结束
        }
}
