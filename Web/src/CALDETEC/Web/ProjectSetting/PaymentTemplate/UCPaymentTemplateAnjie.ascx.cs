/*
 * Edits the mortgage settings of one payment template inside a host page of type PaymentTemplate.
 * DataRefash reads a stored template and fills the bank list and every input. It decides which
 * inputs are enabled from the first-period type, the year-or-period choice and whether the
 * template type is "3", and marks the form as "Modify". ButtonSave routes by that status: "AddNew"
 * goes to Insert and anything else goes to Update, which rereads the record, lays the form values
 * over it, saves through PaymentTemplateMng and, on success, reloads the form and asks the host
 * page to rebind its grid. IDs and the template type travel between postbacks in text boxes, and
 * the radio handlers keep both radio pairs exclusive.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Debug;
using CALDETEC.Common;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.ProjectSetting.PaymentTemplate
{
	public abstract class UCPaymentTemplateAnjie : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.DropDownList ddlBank;
		protected System.Web.UI.WebControls.RadioButton rbtFirstPeriodRatio;
		protected System.Web.UI.WebControls.DropDownList ddlFirstPeriodRatio;
		protected System.Web.UI.WebControls.RadioButton rbtFirstPeriodMoney;
		protected System.Web.UI.WebControls.TextBox txtdlFirstPeriodMoney;
		protected System.Web.UI.WebControls.RadioButton rbtYear;
		protected System.Web.UI.WebControls.RadioButton rbtPeriod;
		protected System.Web.UI.WebControls.DropDownList ddlBankTakeRatio;
		protected System.Web.UI.WebControls.DropDownList ddlPeriod;
		protected System.Web.UI.WebControls.TextBox txtdlBankTakeMonthInterestRate;
		protected System.Web.UI.WebControls.DropDownList ddlYear1;
		protected System.Web.UI.WebControls.DropDownList ddlPeriod1;
		protected System.Web.UI.WebControls.TextBox txtdlInnerTakeMonthInterestRate;
		protected System.Web.UI.WebControls.RadioButtonList rblCountMethod;
		protected System.Web.UI.WebControls.DropDownList ddlMonthsOfYear;
		protected System.Web.UI.WebControls.TextBox txtdlMoneyPrecision;
		protected System.Web.UI.WebControls.RangeValidator rgvMoneyPrecision;
		/// <summary>
		/// txtnTemplateID, txtsTemplateType, txtnCompanyID and txtnProjectID carry the keys between
		/// postbacks; Update and the radio handlers read them back.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnTemplateID;
		protected System.Web.UI.WebControls.TextBox txtsTemplateType;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtsTemplateName;
		protected System.Web.UI.WebControls.DropDownList ddlInnerTakeRatio;
		/// <summary>
		/// Holds "Modify" after DataRefash and "AddNew" after NewRecord; ButtonSave reads it to
		/// choose between Update and Insert.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		protected System.Web.UI.WebControls.DropDownList ddlYear;
		/// <summary>
		/// Set in Page_Load from the host page; Update uses it to ask that page to rebind its grid.
		/// </summary>
		public PaymentTemplate ParentPage;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The cast throws InvalidCastException when the control sits on any page type other
			// than PaymentTemplate.
			ParentPage = (PaymentTemplate)this.Page;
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
            this.rbtFirstPeriodRatio.CheckedChanged += new System.EventHandler(rbtFirstPeriodRatio_CheckedChanged);
            this.rbtFirstPeriodMoney.CheckedChanged += new System.EventHandler(rbtFirstPeriodMoney_CheckedChanged);
            this.rbtYear.CheckedChanged += new System.EventHandler(rbtYear_CheckedChanged);
            this.rbtPeriod.CheckedChanged += new System.EventHandler(rbtPeriod_CheckedChanged);

			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        #region 数据事件
        /// <summary>
        /// Fills the form from template nTemplateID. nCompanyID limits the bank list, and
        /// nProjectID and the template type are stored in text boxes for later use by Update and
        /// the radio handlers.
        /// </summary>
        public void DataRefash(int nTemplateID, int nCompanyID,string sTemplateType, int nProjectID)
        {
            PaymentTemplateDetail paymentTemplateDetail = new PaymentTemplateDB().GetPaymentTemplateInfo(nTemplateID);
            // The stored template type ID, as text, replaces the sTemplateType argument; the "3"
            // checks below compare against it.
            if (paymentTemplateDetail.sTemplateType.Trim() != null)
                sTemplateType = paymentTemplateDetail.nTemplateTypeID.ToString();
            
            txtsTemplateType.Text = sTemplateType;
            txtnTemplateID.Text = nTemplateID.ToString();
            txtsTemplateName.Text = paymentTemplateDetail.sTemplateName;
            

            // The bank list must be rebuilt before the stored bank name can be selected in it.
            ListAllBanks(nCompanyID);
            // FindByText returns null when the stored name is not in the list; the exception from
            // setting Selected is swallowed, leaving no bank marked selected.
            try
            {
                ddlBank.SelectedIndex = -1;
                ddlBank.Items.FindByText(paymentTemplateDetail.sBankName).Selected = true;
            }
            catch
            {
            }

            // Type 1 means a first-period ratio and any other value means a fixed first-period
            // money amount; Update writes back 1 or 2 to match.
            if (paymentTemplateDetail.nFirstPeriodType.ToString() == "1")
            {
                rbtFirstPeriodRatio.Checked = true;
                rbtFirstPeriodMoney.Checked = false;
                
                ddlFirstPeriodRatio.Enabled = true;
                txtdlFirstPeriodMoney.Enabled = false;
            } 
            else         
            {
                rbtFirstPeriodRatio.Checked = false;
                rbtFirstPeriodMoney.Checked = true;
                
                ddlFirstPeriodRatio.Enabled=false;
                txtdlFirstPeriodMoney.Enabled = true;
            }

            // Both first-period values are loaded whichever one is active, so switching the radio
            // shows the stored value of the other input.
            ddlSelected(ddlFirstPeriodRatio, paymentTemplateDetail.dlFirstPeriodRatio.ToString());           
            txtdlFirstPeriodMoney.Text = paymentTemplateDetail.dlFirstPeriodMoney.ToString();
            
            // A stored "年" selects the year lists; any other value, including the "期" that Update
            // writes, selects the period lists.
            if(paymentTemplateDetail.sYearOrPeriod=="年")
            {                
                rbtYear.Checked = true;
                rbtPeriod.Checked = false;

                ddlYear.Enabled = true;
                ddlPeriod.Enabled = false;
                // Only template type "3" uses the inner-take controls; for other types they stay
                // disabled in both branches.
                if (sTemplateType == "3")
                {
                    ddlYear1.Enabled = true;
                    ddlPeriod1.Enabled = false;
                    ddlInnerTakeRatio.Enabled = true;
                    txtdlInnerTakeMonthInterestRate.Enabled = true;
                }
                else
                {
                    ddlYear1.Enabled = false;
                    ddlPeriod1.Enabled = false;
                    ddlInnerTakeRatio.Enabled = false;
                    txtdlInnerTakeMonthInterestRate.Enabled = false;                
                }

            }
            else
            {               
                rbtYear.Checked = false;
                rbtPeriod.Checked = true;
                
                ddlYear.Enabled = false;
                ddlPeriod.Enabled = true;
                if (sTemplateType == "3")
                {
                    ddlYear1.Enabled = false;
                    ddlPeriod1.Enabled = true;
                    ddlInnerTakeRatio.Enabled = true;
                    txtdlInnerTakeMonthInterestRate.Enabled = true;
                }
                else
                {
                    ddlYear1.Enabled = false;
                    ddlPeriod1.Enabled = false;
                    ddlInnerTakeRatio.Enabled = false;
                    txtdlInnerTakeMonthInterestRate.Enabled = false;                
                }
            }
            
            ddlSelected(ddlBankTakeRatio, paymentTemplateDetail.dlBankTakeRatio.ToString());
            
            // The same stored bank period is selected in both the year list and the period list;
            // Update reads only the list that matches the checked radio.
            ddlSelected(ddlYear, paymentTemplateDetail.nBankTakePeriod.ToString());
            ddlSelected(ddlPeriod, paymentTemplateDetail.nBankTakePeriod.ToString());
            
            ddlSelected(ddlInnerTakeRatio, paymentTemplateDetail.dlInnerTakeRatio.ToString());
            
            // The inner period works the same way: both lists get the stored value, and a value
            // missing from a list leaves that list with nothing selected.
            ddlSelected(ddlYear1, paymentTemplateDetail.dlInnerTakePeriod.ToString());
            ddlSelected(ddlPeriod1, paymentTemplateDetail.dlInnerTakePeriod.ToString());
            
            ddlSelected(ddlMonthsOfYear, paymentTemplateDetail.nMonthsOfYear.ToString());
            
            txtdlBankTakeMonthInterestRate.Text = paymentTemplateDetail.dlBankTakeMonthInterestRate.ToString();
            txtdlInnerTakeMonthInterestRate.Text = paymentTemplateDetail.dlInnerTakeMonthInterestRate.ToString();

            // The count method matches on item value, so the stored text must equal a list value
            // exactly.
            rblSelected(rblCountMethod, paymentTemplateDetail.sCountMethod);
            ddlSelected(ddlMonthsOfYear, paymentTemplateDetail.nMonthsOfYear.ToString());
            
            txtdlMoneyPrecision.Text = paymentTemplateDetail.nMoneyPrecision.ToString().Trim();
            txtsTemplateType.Text = sTemplateType;
            txtnCompanyID.Text = nCompanyID.ToString();
            txtnProjectID.Text = nProjectID.ToString();

            // Marks the form as editing an existing record, so ButtonSave will call Update.
            txtSaveStatus.Text = "Modify";            
        }

        /// <summary>
        /// Binds ddlBank to the banks of company nCompanyID, using the bank ID as the value and the
        /// bank name as the text.
        /// </summary>
        private void ListAllBanks(int nCompanyID)
        {
            string[] args = new string[2];
            string[] dEqualConditionArgs = new string[1];
            string[] dEqualConditionValue = new string[1];

            args[0] = "nBankID";
            args[1] = "sBankName";

            dEqualConditionArgs[0] = "nCompanyID";
            dEqualConditionValue[0] = "=" + nCompanyID.ToString();

            BanksDB banksDB = new BanksDB();
            BanksDetail[] banksDetail = banksDB.GetBanksInfo(args, dEqualConditionArgs, dEqualConditionValue);
            
            TraceDebug.nWriteLog(3, "付款模式设置（页面层）", "ListAllBanks()&&&&&返回参数：", banksDetail, typeof(BanksDetail));

            DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(banksDetail, typeof(BanksDetail));

            // With no banks, one placeholder row with ID "0" is added so the list is never empty.
            if (dt.Rows.Count == 0)
            {
                DataRow dr = dt.NewRow();
                dr["nBankID"] = "0";
                dr["sBankName"] = "没有数据";
                dt.Rows.InsertAt(dr, 0);
            }

            ddlBank.DataTextField ="sBankName";
            ddlBank.DataValueField = "nBankID";   			
            ddlBank.DataSource = dt;
            ddlBank.DataBind();
        }

		/// <summary>
		/// 使下拉框定位到指定的项目
		/// </summary>
		/// <param name="ddlObject">下拉框</param>
		/// <param name="ID">定位的值</param>
		private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlObject, string ID)
		{
			// Clears any earlier selection first, so when ID is empty or no item matches, the list
			// ends with nothing selected. Matching is an exact comparison against the ToString
			// text, so a stored decimal 0.30 gives "0.30", which does not match an item valued
			// "0.3".
			ddlObject.SelectedIndex = -1;
			if (ID != "")
			{
				for (int i = 0; i < ddlObject.Items.Count; i++)
				{
					if (ID == ddlObject.Items[i].Value.ToString())
					{
						ddlObject.Items[i].Selected = true;
						// Stops at the first match, so when values are duplicated only the first
						// such item is selected.
						break;
					}
				}
			}
		}

        /// <summary>
        /// 使下单框定位到指定的项目
        /// </summary>
        /// <param name="rblObject">radiobuttonlist</param>
        /// <param name="ID">定位的值</param>
        private void rblSelected(RadioButtonList rblObject, string ID)
        {
            // Works like ddlSelected but on a RadioButtonList: it clears the selection, then
            // selects the first item whose value equals ID.
            rblObject.SelectedIndex = -1;
            if (ID != "")
            {
                for (int i = 0; i < rblObject.Items.Count; i++)
                {
                    if (ID == rblObject.Items[i].Value.ToString())
                    {
                        rblObject.Items[i].Selected = true;
                        break;
                    }
                }
            }
        }
        #endregion

        public void NewRecord()
        {
            // Switches ButtonSave to the Insert path; the field values are left as they are.
            txtSaveStatus.Text = "AddNew";
        }
        
        #region 被模版窗体调用

        //被模版窗体调用,以锁定本模版中的所有字段
        public void LockmyUC()
        {
            // Disables the listed inputs so the form is read-only; ddlFirstPeriodRatio and
            // ddlPeriod are not in this list and keep their current state.
            txtnTemplateID.Enabled = false;
            txtsTemplateName.Enabled = false;
            ddlBank.Enabled = false;
            txtdlFirstPeriodMoney.Enabled = false;
            txtdlBankTakeMonthInterestRate.Enabled = false;
            txtdlInnerTakeMonthInterestRate.Enabled = false;
            txtdlMoneyPrecision.Enabled = false;
            txtsTemplateType.Enabled = false;
            txtnCompanyID.Enabled = false;
            txtnProjectID.Enabled = false;
            ddlPeriod1.Enabled = false;
            ddlYear1.Enabled = false;
            ddlInnerTakeRatio.Enabled = false;
            txtdlInnerTakeMonthInterestRate.Enabled = false;
            rbtFirstPeriodRatio.Enabled = false;
            rbtFirstPeriodMoney.Enabled = false;
            rbtYear.Enabled = false;
            rbtPeriod.Enabled = false;
            rblCountMethod.Enabled = false;
            ddlMonthsOfYear.Enabled = false;
            
            txtdlMoneyPrecision.Enabled = false;           

            ddlBankTakeRatio.Enabled = false;
            
            ddlYear.Enabled = false;
            
        }

        /// <summary>
        /// 被模版窗体调用,以解除锁定本模版中的所有字段
        /// </summary>
        public void unLockmyUC(string sTemplateType)
        {
            // Re-enables the listed inputs, including ddlYear and both first-period inputs,
            // without checking which radio is checked; ddlYear1, ddlPeriod1, ddlInnerTakeRatio,
            // ddlFirstPeriodRatio and ddlPeriod are not touched here.
            txtnTemplateID.Enabled = true;            
            txtsTemplateName.Enabled = true;
            ddlBank.Enabled = true;
            txtdlFirstPeriodMoney.Enabled = true;
            txtdlBankTakeMonthInterestRate.Enabled = true;
            txtdlInnerTakeMonthInterestRate.Enabled = true;
            txtdlMoneyPrecision.Enabled = true;
            txtsTemplateType.Enabled = true;
            txtnCompanyID.Enabled = true;
            txtnProjectID.Enabled = true;
            
            rbtFirstPeriodRatio.Enabled = true;
            rbtFirstPeriodMoney.Enabled = true;

            rbtYear.Enabled = true;
            rbtPeriod.Enabled = true;

            rblCountMethod.Enabled = true;

            ddlMonthsOfYear.Enabled = true;

            txtdlMoneyPrecision.Enabled = true;            
            
            ddlBankTakeRatio.Enabled = true;

            ddlYear.Enabled = true;
        }
        #endregion

        public void ButtonSave()
		{	
            // Any status other than "AddNew", including an empty one, takes the Update path.
            if (txtSaveStatus.Text == "AddNew")
                Insert();
            else
                Update();
		}

		private void Insert()
		{
            if (Page.IsValid)
            {
            }
            
		}

        private void Update()
        {
            // Reading Page.IsValid throws unless validation has run on this request; the range
            // check on the money precision is among the validators counted.
            if (Page.IsValid)
            {
                // The ID comes from the text box that DataRefash filled; an empty or non-numeric
                // value throws here.
                int nTemplateID = int.Parse(txtnTemplateID.Text);

                CheckData checkData = new CheckData();
                PaymentTemplateDB paymentTemplateDB = new PaymentTemplateDB();
                // The stored record is reread and only the form's values are laid over it, so
                // fields this form does not show keep their saved values.
                PaymentTemplateDetail paymentTemplateDetail = paymentTemplateDB.GetPaymentTemplateInfo(nTemplateID);

                // The bank is saved by its display name, which matches how DataRefash selects it
                // by text.
                paymentTemplateDetail.sBankName = ddlBank.SelectedItem.Text.Trim();
            
                // Text that fails the decimal check keeps the stored amount, but the first-period
                // type is still set from the checked radio: 1 for ratio, 2 for money.
                if (rbtFirstPeriodRatio.Checked)
                {
                    if (checkData.IfStrToDecimal(ddlFirstPeriodRatio.SelectedItem.Value))
                        paymentTemplateDetail.dlFirstPeriodRatio = decimal.Parse(ddlFirstPeriodRatio.SelectedItem.Value);
                    paymentTemplateDetail.nFirstPeriodType = 1;
                }

                if (rbtFirstPeriodMoney.Checked)
                {
                    if (checkData.IfStrToDecimal(txtdlFirstPeriodMoney.Text))
                       paymentTemplateDetail.dlFirstPeriodMoney = decimal.Parse(txtdlFirstPeriodMoney.Text);
                    paymentTemplateDetail.nFirstPeriodType = 2;
                }

                // Ratio lists are read only while enabled; a disabled inner-take list, as for
                // types other than "3", leaves the stored ratio untouched.
                if (ddlBankTakeRatio.Enabled)
                    paymentTemplateDetail.dlBankTakeRatio = decimal.Parse(ddlBankTakeRatio.SelectedItem.Value.ToString());
            
                if(ddlInnerTakeRatio.Enabled)
                    paymentTemplateDetail.dlInnerTakeRatio = decimal.Parse(ddlInnerTakeRatio.SelectedItem.Value.ToString());


                 // Interest rates are written whenever their text parses, whether or not the box
                 // is enabled; text that does not parse keeps the stored rate.
                 if (checkData.IfStrToDecimal(txtdlBankTakeMonthInterestRate.Text))
                     paymentTemplateDetail.dlBankTakeMonthInterestRate = decimal.Parse(txtdlBankTakeMonthInterestRate.Text);
           

                if  (checkData.IfStrToDecimal(txtdlInnerTakeMonthInterestRate.Text))
                    paymentTemplateDetail.dlInnerTakeMonthInterestRate = decimal.Parse(txtdlInnerTakeMonthInterestRate.Text);
            
                // With the year radio checked, both periods come from the year lists and the flag
                // is set to "年"; the period radio does the same from the period lists with "期".
                // The parses throw if a list has no selected item or holds a non-numeric value.
                if (rbtYear.Checked)
                {
                    paymentTemplateDetail.sYearOrPeriod = "年";
                    paymentTemplateDetail.nBankTakePeriod = int.Parse(ddlYear.SelectedItem.Value.ToString());
                    paymentTemplateDetail.dlInnerTakePeriod = decimal.Parse(ddlYear1.SelectedItem.Value.ToString());
                }
                
                if (rbtPeriod.Checked)
                {
                    paymentTemplateDetail.sYearOrPeriod = "期";
                    paymentTemplateDetail.nBankTakePeriod = int.Parse(ddlPeriod.SelectedItem.Value.ToString());
                    paymentTemplateDetail.dlInnerTakePeriod = decimal.Parse(ddlPeriod1.SelectedItem.Value.ToString());
                }
            
                // SelectedItem is null when nothing is selected, so the count method and
                // months-of-year lists must both have a selection here.
                paymentTemplateDetail.sCountMethod = rblCountMethod.SelectedItem.Value.ToString();

                paymentTemplateDetail.nMonthsOfYear = int.Parse(ddlMonthsOfYear.SelectedItem.Value.ToString());
                // A precision that is not an integer keeps the stored value.
                if (checkData.IfStrToInt(txtdlMoneyPrecision.Text))
                    paymentTemplateDetail.nMoneyPrecision = int.Parse(txtdlMoneyPrecision.Text);
            

                // Only the project ID comes from the form; the company, operator ID and code are
                // fixed values, and the date is today's date with no time part.
                OperatorDetail operatorDetail = new OperatorDetail();
                operatorDetail.nCompanyID = 0;
                operatorDetail.nOperatorID = 0;
                operatorDetail.nProjectID = int.Parse(txtnProjectID.Text);
                operatorDetail.sOperatorCode = "0000";
                operatorDetail.dtOperatorDate = System.DateTime.Now.Date;

                TraceDebug.nWriteLog(3, "付款模式设置（页面层）", "Update()更新模版按揭资料：","******************************Start");
                TraceDebug.nWriteLog(3, "付款模式设置（页面层）", "Update()更新模版按揭资料入口参数：",paymentTemplateDetail, typeof(PaymentTemplateDetail));

                // 0 means success; any other value is an error code that is looked up in
                // ErrorInformationsDB below.
                int nUpdateResult = new PaymentTemplateMng().nUpdatePaymentTemplate(paymentTemplateDetail, operatorDetail);

                TraceDebug.nWriteLog(3, "付款模式设置（页面层）", "Update()更新模版按揭资料返回参数：", "nUpdateResult="+nUpdateResult.ToString());
                TraceDebug.nWriteLog(3, "付款模式设置（页面层）", "Update()更新模版按揭资料：", "******************************End");
            
                // The keys are read back from the text boxes so the form can be reloaded with the
                // same arguments.
                int nProjectID = int.Parse(txtnProjectID.Text);
                string sTemplateType = txtsTemplateType.Text;
                int nCompanyID = int.Parse(txtnCompanyID.Text);
          
                if(nUpdateResult==0)
                {
                    // Reloading shows the values as saved and sets the status back to "Modify";
                    // the host page then rebinds its grid for the project.
                    DataRefash(nTemplateID, nCompanyID, sTemplateType, nProjectID);
                    ParentPage.RefrashDataGridBind(nProjectID, "2");
                }
                else        // 更新失败
                {
                    ErrorInformationsDetail errorInformationsDetail = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nUpdateResult);
                    // The error description is placed inside a script alert that is written
                    // straight into the response.
                    string sWrite = "<script language= javascript>alert('操作数据库错误：" + errorInformationsDetail.sErrorDescription + "');</script>";
                    Response.Write(sWrite);
                }
            }         
        }

        public void Delete()
        {

        }

        #region  控件事件
        /// <summary>
        /// Runs on the postback after this radio's checked state changes and forces the pair to one
        /// choice: the ratio list on and the money box off.
        /// </summary>
        private void rbtFirstPeriodRatio_CheckedChanged(object sender, System.EventArgs e)
        {
            rbtFirstPeriodMoney.Checked = false;
            rbtFirstPeriodRatio.Checked = true;
           
            txtdlFirstPeriodMoney.Enabled = false;
            
            ddlFirstPeriodRatio.Enabled = true;
        }

        /// <summary>
        /// Mirrors the ratio handler: the money box on and the ratio list off.
        /// </summary>
        private void rbtFirstPeriodMoney_CheckedChanged(object sender, System.EventArgs e)
        {
            rbtFirstPeriodMoney.Checked = true;
            rbtFirstPeriodRatio.Checked = false;

            txtdlFirstPeriodMoney.Enabled = true;

            ddlFirstPeriodRatio.Enabled = false;
        }

        /// <summary>
        /// Repeats the enabling rules of DataRefash's year branch, reading the type from the text
        /// box, so the enabled inputs match what Update will read.
        /// </summary>
        private void rbtYear_CheckedChanged(object sender, System.EventArgs e)
        {
            string sTemplateType = txtsTemplateType.Text.Trim();

            rbtYear.Checked = true;
            rbtPeriod.Checked = false;

            ddlYear.Enabled = true;

            ddlPeriod.Enabled = false;

            if (sTemplateType == "3")
            {
                ddlYear1.Enabled = true;

                ddlPeriod1.Enabled = false;

                ddlInnerTakeRatio.Enabled = true;

                txtdlInnerTakeMonthInterestRate.Enabled = true;
            }
            else
            {
                ddlYear1.Enabled = false;

                ddlPeriod1.Enabled = false;

                ddlInnerTakeRatio.Enabled = false;

                txtdlInnerTakeMonthInterestRate.Enabled = false;
            }
        }

        /// <summary>
        /// Applies the same rules as the period branch of DataRefash: period lists on, year lists
        /// off, and the inner-take controls on only for type "3".
        /// </summary>
        private void rbtPeriod_CheckedChanged(object sender, System.EventArgs e)
        {
            string sTemplateType = txtsTemplateType.Text.Trim();
                        
            rbtYear.Checked = false;
            rbtPeriod.Checked = true;

            ddlYear.Enabled = false;
            
            ddlPeriod.Enabled = true;

            if (sTemplateType == "3")
            {
                ddlYear1.Enabled = false;

                ddlPeriod1.Enabled = true;

                ddlInnerTakeRatio.Enabled = true;

                txtdlInnerTakeMonthInterestRate.Enabled = true;
            }
            else
            {
                ddlYear1.Enabled = false;

                ddlPeriod1.Enabled = false;

                ddlInnerTakeRatio.Enabled = false;

                txtdlInnerTakeMonthInterestRate.Enabled = false;
            }
        }
        #endregion
	}
}
