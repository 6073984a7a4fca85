/*
 * Lets a user choose an account set, a selection mode and a date range, and then generates
 * vouchers through Voucher before redirecting to NewVoucher.aspx with the chosen filters. The
 * first load fills the company ID and today's dates, and binds the account sets for that company.
 * The button click reads those controls back, so the dropdown must have been bound first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Business;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.Financial.FinancialOperate
{
	public class FinanceInterface : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton ibtNewVoucher;
		protected System.Web.UI.WebControls.DropDownList ddlAccountSets;
		protected System.Web.UI.WebControls.RadioButtonList rbtSelect;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtBgnDate;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label lblto;
		protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// The company ID comes from the session first, then from the request parameters,
				// and defaults to "1" otherwise; AccountSetsBind later parses this text with
				// int.Parse.
				if(Session["nCompanyID"]!=null)
					this.txtnCompanyID.Text = Session["nCompanyID"].ToString();
				else if(Request.Params["nCompanyID"]!=null)
					this.txtnCompanyID.Text = Request.Params["nCompanyID"].ToString();
				else
					this.txtnCompanyID.Text = "1";

				this.txtBgnDate.Text = DateTime.Today.ToShortDateString();
				this.txtEndDate.Text = DateTime.Today.ToShortDateString();
				PageRefresh();
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			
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
			this.ibtNewVoucher.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNewVoucher_Click);
			this.rbtSelect.SelectedIndexChanged += new System.EventHandler(this.rbtSelect_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		
		}
		#endregion

		#region 无表格方法	
		#region 页面刷新
		private void PageRefresh()
		{
			AccountSetsBind();
		}
		#endregion

		#region	账套绑定
		private void AccountSetsBind()
		{
			// A non-numeric company ID in the text box throws here, and Page_Load does not catch
			// it.
			int nCompanyID = int.Parse(this.txtnCompanyID.Text);
			string[] sFields = new string[2];
			string sTable = "";
			string sCondsition = "";
			sFields[0] = "nAccountSetID";
			sFields[1] = "sAccountSetName";
			sTable = "nCompanyID";
			// The condition is built from the parsed integer rather than raw text, so it is always
			// " = " followed by a number, e.g. " = 1".
			sCondsition	= " = " + nCompanyID.ToString();
			AccountSetsDetail[] objInfo	= null;
			objInfo	= new AccountSetsDB().GetAccountSetsInfo(sFields,sTable,sCondsition);
			DataTable dtbl=ArraryToDataTable.rConvertArraryToDataTable(objInfo, typeof(CALDETEC.Common.Data.AccountSetsDetail));
			this.ddlAccountSets.DataSource = dtbl;
			this.ddlAccountSets.DataValueField ="nAccountSetID";
			this.ddlAccountSets.DataTextField = "sAccountSetName";
			// The row is added after DataSource is assigned but before DataBind, so "所有" with
			// value -1 shows as the first item and is selected by default.
			DataRow dr=dtbl.NewRow();
			dr["nAccountSetID"]="-1";
			dr["sAccountSetName"]="所有";
			dtbl.Rows.InsertAt(dr,0);
			this.ddlAccountSets.DataBind();
		}
		#endregion
		#endregion

		#region 控件事件
		#region 新增
		private void ibtNewVoucher_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nAccountSetsID = 0;
			int nNewCount = 0;
			try
			{
				nAccountSetsID = int.Parse(this.ddlAccountSets.SelectedItem.Value);
				// Both date boxes are parsed before the switch, so bad date text fails even in
				// mode 0, which ignores them.
				DateTime bgnDate = DateTime.Parse(this.txtBgnDate.Text);
				DateTime endDate = DateTime.Parse(this.txtEndDate.Text);
				int nSelectType = int.Parse(this.rbtSelect.SelectedItem.Value);
				switch(this.rbtSelect.SelectedIndex)
				{
					case 0:
						// Mode 0 passes a fixed, very wide date range in place of the text-box
						// dates.
						nNewCount = new Voucher().nCreateVoucher(DateTime.Parse("2001-12-31"),DateTime.Parse("3100-12-31"),int.Parse(this.RadioButtonList1.SelectedItem.Value),nAccountSetsID);
						break;
					case 1:
						// 根据日期生成凭证信息
						nNewCount = new Voucher().nCreateVoucher(DateTime.Parse(this.txtBgnDate.Text),DateTime.Parse(this.txtEndDate.Text),int.Parse(this.RadioButtonList1.SelectedItem.Value),nAccountSetsID);
						break;
					case 2:
						// 根据日期生成所有数据
						nNewCount = new Voucher().nCreateAllVoucher(DateTime.Parse(this.txtBgnDate.Text),DateTime.Parse(this.txtEndDate.Text),int.Parse(this.RadioButtonList1.SelectedItem.Value),nAccountSetsID);
						break;
				}
				// The query string carries the account set, both dates and the selected value of
				// rbtSelect, so NewVoucher.aspx can show the same selection.
				Response.Redirect("NewVoucher.aspx?sPageCode=FinanceInterface&nAccountSetsID=" + nAccountSetsID.ToString() + "&bgnDate=" + bgnDate.ToShortDateString() + "&endDate=" + endDate.ToShortDateString() + "&nSelectType=" + nSelectType.ToString());
			}
			catch
			{
				this.RegisterStartupScript("VoucherError", "<script>alert('凭证生成失败，请检查输入的日期。');</script>");
			}						
		}
		#endregion
		#region 选择方式改变
		/// <summary>
		/// All four date controls are shown first and then hidden only for value 0, so switching
		/// back to modes 1 or 2 brings them back.
		/// </summary>
		private void rbtSelect_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.lblDate.Visible = true;
			this.lblto.Visible = true;
			this.txtBgnDate.Visible = true;
			this.txtEndDate.Visible = true;
			switch(int.Parse(this.rbtSelect.SelectedItem.Value))
			{
				case 0:
					this.lblDate.Visible = false;
					this.lblto.Visible = false;
					this.txtBgnDate.Visible = false;
					this.txtEndDate.Visible = false;
					break;
				case 1:
					break;
				case 2:
					break;
			}	
		}
		#endregion
		#endregion
	}
}
