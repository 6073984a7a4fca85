/*
 * Shows the price-change record page. It derives directly from Page, so unlike the pages built on
 * PageBase it never calls CALDETEC_PageInit. Its Load handler does nothing, leaving dgdRoom as its
 * markup defines it.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
namespace CALDETEC.Web.MarketingManage
{
	/// <summary>
	/// 变价记录。
	/// </summary>
    public class PriceChangeRecord : System.Web.UI.Page
    {
        #region 声明控件
        protected System.Web.UI.WebControls.DataGrid dgdRoom;
        #endregion

        #region  页面事件
        private void Page_Load(object sender, System.EventArgs e)
        {

        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Only the base initialisation runs here; no extra page setup follows.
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
