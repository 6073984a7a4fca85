/*
 * A navigation user control for the financial settings area: it only declares hyperlink fields,
 * and its Page_Load is empty. Nothing in this code sets the links' text or targets, so everything
 * they show is defined by the markup.
 */
namespace CALDETEC.Financial
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.BusinessRules;
	using CALDETEC.DataAccess;
	using CALDETEC.Common;
	using CALDETEC.Common.Data;
	using CALDETEC.Common.Debug;
	using CALDETEC.Common.Web;
	using CALDETEC.Common.ChineseConvert;

	/// <summary>
	///		FinancialSettingLeft 的摘要说明。
	/// </summary>
    public abstract class FinancialSettingLeft : System.Web.UI.UserControl
	{
		/// <summary>
		/// The protected hyperlink fields are filled by ASP.NET with the markup controls that have
		/// the same IDs; this class never reads or changes them.
		/// </summary>
		protected System.Web.UI.WebControls.HyperLink hlBankNameSet;
		protected System.Web.UI.WebControls.HyperLink hlBankAccountSet;
		protected System.Web.UI.WebControls.HyperLink hlFinanceAccountSet;
		protected System.Web.UI.WebControls.HyperLink hlFinanceAllot;
		protected System.Web.UI.WebControls.HyperLink hlAccountSet;
		protected System.Web.UI.WebControls.HyperLink hlAccountDetailSet;
		protected System.Web.UI.WebControls.HyperLink hlSumProjectSet;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.HyperLink hlCurrencySet;
		protected System.Web.UI.WebControls.HyperLink Hyperlink2;
		protected System.Web.UI.WebControls.HyperLink Hyperlink3;
		protected System.Web.UI.WebControls.HyperLink Hyperlink4;
		protected System.Web.UI.WebControls.HyperLink hlBalanceTypeSet;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load handler is attached before the
		/// Load event fires.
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
