/*
 * Edits one step of a sale process for a contract inside a host page, in three modes chosen by the
 * host: 0 shows the step read-only, 1 inserts a new step and 2 updates an existing one. The host
 * calls SetSaleTempProcessData to store the process ID, contract ID and mode in hidden text boxes
 * and fill the fields. Save later reads them back through GetSaleProcessTemplateDetail, writes to
 * the database and asks the host to redisplay. The two TextChanged handlers keep the amount still
 * to pay equal to the amount due minus the amount paid. The host must be a HouseProcessAdjuest
 * page, since Save casts Page to it.
 */
namespace CALDETEC.Web
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DataAccess;
	using Common.Data;

	public abstract class UCAdjuestProcess : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel pnlSaleTempProcess;
		protected System.Web.UI.WebControls.ImageButton ibtClose;
		protected System.Web.UI.WebControls.ImageButton ibtSave;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.TextBox txtOrderNo;
		protected System.Web.UI.WebControls.TextBox txtFinishTimeLimit;
		protected System.Web.UI.WebControls.TextBox txtDescripte;
		protected System.Web.UI.WebControls.TextBox txtMoneyPayLeft;
		protected System.Web.UI.WebControls.TextBox txtMoneyPayed;
		protected System.Web.UI.WebControls.DropDownList ddlCurrencyName;
		protected System.Web.UI.WebControls.TextBox txtMoneyToPay;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentTypeItemName;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentTypeName;
		protected System.Web.UI.WebControls.TextBox txtOperateType;
		protected System.Web.UI.WebControls.DropDownList ddlFixPrepareProcess;
		protected System.Web.UI.WebControls.TextBox txtItemName;
	
		private void Page_Load(object sender, System.EventArgs e)
		{			
			// Currencies are loaded only while the list is empty, so postbacks keep the user's
			// selection; SetSaleTempProcessData can only preselect a currency once the list holds
			// items.
			if(ddlCurrencyName.Items.Count==0)
				GetPaymentTypeAndCurrency();
		}

		#region Web form 设计器生成的代码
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
			this.ddlPaymentTypeName.SelectedIndexChanged += new System.EventHandler(this.ddlPaymentTypeName_SelectedIndexChanged);
			this.txtMoneyToPay.TextChanged += new System.EventHandler(this.txtMoneyToPay_TextChanged);
			this.txtMoneyPayed.TextChanged += new System.EventHandler(this.txtMoneyPayed_TextChanged);
			this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Mode 0 hides Save and disables the whole panel; modes 1 and 2 leave it editable. A
		/// missing record gives a blank default detail, so insert mode starts from the detail's
		/// default values.
		/// </summary>
		public void SetSaleTempProcessData(int nProcessID,int nContractID,int nOperateType)
		{
			txtContractID.Text = nContractID.ToString();
			txtProcessID.Text = nProcessID.ToString();
			txtOperateType.Text = nOperateType.ToString();
			
			if(nOperateType==0)
			{
				this.ibtSave.Visible =false;
				this.pnlSaleTempProcess.Enabled =false;
			}

			SaleProcessTemplateDB db = new SaleProcessTemplateDB();
			SaleProcessTemplateDetail detail = db.GetSaleProcessTemplateInfo(nProcessID);
			if(detail == null)
				detail = new SaleProcessTemplateDetail();
			
			txtMoneyToPay.Text =  detail.dlMoneyToPay.ToString("n2");
			txtMoneyPayed.Text = detail.dlMoneyPayed.ToString("n2");
			txtMoneyPayLeft.Text = detail.dlMoneyPayLeft.ToString("n2");
			
			// A finish limit equal to the fixed sentinel date parsed here is shown as today's date
			// instead.
			if(detail.dtFinishTimeLimit==System.DateTime.Parse("1900-1-1"))
				txtFinishTimeLimit.Text =  System.DateTime.Today.ToString("d");
			else
				txtFinishTimeLimit.Text = detail.dtFinishTimeLimit.ToString("d");

			txtOrderNo.Text = detail.sProcessOrder;
			txtDescripte.Text = detail.sDescription;
			txtItemName.Text=detail.sItemName;

			// The first list item whose value equals the stored payment type is selected, and with
			// no match the current selection stays; every item value must be an integer, since
			// int.Parse throws otherwise.
			for(int i=0;i< ddlPaymentTypeName.Items.Count ;i++)
				if(int.Parse(ddlPaymentTypeName.Items[i].Value.ToString())== detail.nPaymentType)
				{
					ddlPaymentTypeName.SelectedIndex =i;
					break;
				}
			
			for(int i=0;i< ddlCurrencyName.Items.Count ;i++)
				if(ddlCurrencyName.Items[i].Value.ToString().Equals(detail.sCurrencySystemCode))
				{
					ddlCurrencyName.SelectedIndex =i;
					break;
				}

			// The payment type can be changed only when inserting; in update mode it stays fixed
			// at the stored value.
			this.ddlPaymentTypeName.Enabled = int.Parse(this.txtOperateType.Text)==1;
		}

		private void GetPaymentTypeAndCurrency()
		{
			CurrencySystemsDB currencyDB = new CurrencySystemsDB();
			CurrencySystemsDetail[] currencyDetail;
			// Requires Session["nCompanyID"] to be set, since ToString on a missing entry throws;
			// the filter text, such as "=3", limits the currencies to that company.
			currencyDetail = currencyDB.GetCurrencySystemsInfo("*","nCompanyID", "="+ Session["nCompanyID"].ToString()+"");

			// The list is cleared first so a reload never duplicates entries; each currency code
			// serves as both the shown text and the value.
			ddlCurrencyName.Items.Clear();
			for(int i=0;i<currencyDetail.Length;i++)
				ddlCurrencyName.Items.Add(new ListItem(currencyDetail[i].sCurrencySystemCode, currencyDetail[i].sCurrencySystemCode));
		}

		/// <summary>
		/// Rebuilds the record from the form for saving; each amount and date box must hold
		/// parseable text, as Parse throws otherwise, and each drop-down must have a selected item.
		/// </summary>
		private SaleProcessTemplateDetail GetSaleProcessTemplateDetail()
		{
			SaleProcessTemplateDetail detail = new SaleProcessTemplateDetail();
				
			detail.dlMoneyToPay = decimal.Parse(this.txtMoneyToPay.Text);
			detail.dlMoneyPayed = decimal.Parse(this.txtMoneyPayed.Text);
			detail.dlMoneyPayLeft = decimal.Parse(this.txtMoneyPayLeft.Text);
			detail.dtFinishTimeLimit = System.DateTime.Parse(this.txtFinishTimeLimit.Text);
			detail.sProcessOrder = this.txtOrderNo.Text;
			detail.sDescription = this.txtDescripte.Text;
			detail.nPaymentType = int.Parse(ddlPaymentTypeName.SelectedItem.Value.ToString());
			detail.nPaymentTypeItem = int.Parse(ddlPaymentTypeItemName.SelectedItem.Value.ToString());
			detail.sCurrencySystemCode = ddlCurrencyName.SelectedItem.Value.ToString();
			detail.nPrefixProcess =int.Parse(ddlFixPrepareProcess.SelectedItem.Value.ToString());            
			detail.sItemName = this.txtItemName.Text;

            // A fresh detail gets nSystemOperateID from the amount due: a nonzero amount such as
            // 500.00 gives 66, and an amount of 0 gives 67.
            if (detail.nSystemOperateID == 0)
            {	//最后默认值保证赋值成功
                if (detail.dlMoneyToPay != 0)
                    detail.nSystemOperateID = 66;
                else
                    detail.nSystemOperateID = 67;
            }
			detail.nContractID =int.Parse(this.txtContractID.Text);
			detail.nProcessID=int.Parse(this.txtProcessID.Text);
			return detail;
		}

		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaleProcessTemplateDetail detail = GetSaleProcessTemplateDetail();
			
			// Mode 1 inserts and mode 2 updates; any other mode saves nothing but still closes and
			// refreshes.
			if(int.Parse(this.txtOperateType.Text)==1)
				new SaleProcessTemplateDB().nInsertSaleProcessTemplate(detail);
			if(int.Parse(this.txtOperateType.Text)==2)
				new SaleProcessTemplateDB().nUpdateSaleProcessTemplate(detail);
                
			// The container around this control is hidden, not the control itself, and the host
			// then redraws its process list.
			this.Parent.Visible =false;
			((Web.Sales.SalesSpecial.HouseProcessAdjuest)Page).DisplaySaleProcess();
		}

		private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.Parent.Visible =false; 	
		}

		/// <summary>
		/// Index 0 counts as no payment type: the item list and the amount due are disabled and all
		/// three amounts reset to 0.
		/// </summary>
		private void ddlPaymentTypeName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.ddlPaymentTypeItemName.Enabled = ddlPaymentTypeName.SelectedIndex>0;
			if(ddlPaymentTypeName.SelectedIndex>0)
				this.txtMoneyToPay.Enabled =true;
			else
			{
				this.txtMoneyPayed.Text="0";
				this.txtMoneyToPay.Text="0";
				this.txtMoneyPayLeft.Text="0";
				this.txtMoneyToPay.Enabled =false;
			}
		}

		/// <summary>
		/// Recomputes the remaining amount, so a due amount of 1000 and a paid amount of 250 give
		/// 750.00; text that is not a number leaves it unchanged and writes an alert script to the
		/// response.
		/// </summary>
		private void txtMoneyToPay_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				txtMoneyPayLeft.Text = (decimal.Parse(txtMoneyToPay.Text) - decimal.Parse(txtMoneyPayed.Text)).ToString("n2");
			}
			catch(System.FormatException)
			{
				Response.Write("<script language = 'javascript'>alert('请输入正确的金额');</script>");
			}
		}

		/// <summary>
		/// Same calculation when the paid amount changes, so an edit to either amount keeps the
		/// remainder current.
		/// </summary>
		private void txtMoneyPayed_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				txtMoneyPayLeft.Text = (decimal.Parse(txtMoneyToPay.Text) - decimal.Parse(txtMoneyPayed.Text)).ToString("n2");
			}
			catch(System.FormatException)
			{
				Response.Write("<script language = 'javascript'>alert('请输入正确的金额');</script>");
			}
		}
	}
}
