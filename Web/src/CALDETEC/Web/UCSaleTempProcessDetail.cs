/*
 * Shows, adds or edits one step of a sale process template for a contract, and saves it back. The
 * host page calls SetSaleTempProcessData with a process ID, contract ID, mode and parent code.
 * That method stores these in hidden text boxes, loads the stored template record into the form
 * and selects the matching dropdown entries. Page_Load binds the status, payment type and sub-type
 * lists on the first request only. ddlSelected can match only values already in those lists. On
 * save, the form is read back into a record, which is inserted or updated; the parent container is
 * hidden and the host page, chosen by the parent code, redisplays its process list.
 */
namespace CALDETEC.Web
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using System.Web.UI.WebControls;
	
	/// <summary>
	///	UCSaleTempProcessDetail 的摘要说明。
	/// </summary>
	public abstract class UCSaleTempProcessDetail : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel pnlSaleTempProcess;
		protected System.Web.UI.WebControls.ImageButton ibtClose;
		protected System.Web.UI.WebControls.ImageButton ibtSave;
		protected System.Web.UI.WebControls.TextBox txtContractID; //合同ID
		protected System.Web.UI.WebControls.TextBox txtProcessID; //进程ID
		protected System.Web.UI.WebControls.DropDownList ddlSystemOperateID; //系统操作ID
		protected System.Web.UI.WebControls.TextBox txtOrderNo; //进程顺序
		protected System.Web.UI.WebControls.TextBox txtFinishTimeLimit; //进程时限
		protected System.Web.UI.WebControls.TextBox txtDescripte; //进程描述
		protected System.Web.UI.WebControls.DropDownList ddlHouseStatus; //房屋当前状态
		protected System.Web.UI.WebControls.DropDownList ddlPaymentTypeName; //款项类型
		protected System.Web.UI.WebControls.DropDownList ddlPaymentTypeItemName; //款项子类型
		protected System.Web.UI.WebControls.TextBox txtMoneyToPay; //应付金额
		protected System.Web.UI.WebControls.TextBox txtMoneyPayed; //已付金额
		protected System.Web.UI.WebControls.TextBox txtMoneyPayLeft; //剩余金额
		protected System.Web.UI.WebControls.DropDownList ddlCurrencyName; //款项货币
		/// <summary>
		/// Holds the mode (0 browse, 1 add, 2 edit) across postbacks; the save handler and the
		/// payment-type enabling rule read it back from here.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtOperateType; //操作类型
		protected System.Web.UI.WebControls.DropDownList ddlFixPrepareProcess; //固定准备期进程
		protected System.Web.UI.WebControls.CheckBox ckbAllFinishedTime; //确定后续进程时限是否统一长度，标明且进行相应处理
		protected System.Web.UI.WebControls.TextBox txtItemName;
		/// <summary>
		/// Holds the parent code that the save handler uses to pick which host page type to call
		/// DisplaySaleProcess on.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox TxtParentID;
		
		/// <summary>
		/// Reset to 0 on every load and again in the save handler, so it carries nothing between
		/// requests; it only selects the host page cast.
		/// </summary>
		private int nControlID; 
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			nControlID = 0;
			// Lists are bound only on the first request; on postbacks their items and selections
			// come back from view state, and rebinding would discard the user's choices.
			if(!IsPostBack)
			{
				// Fills the currency list without a selection; SetSaleTempProcessData clears and
				// refills it with the proper selection.
				GetPaymentTypeAndCurrency();
				ListAllHouseStatus();
				ListAllPaymentType();
				// Must follow ListAllPaymentType because it reads the payment type selection; on
				// first load that is the "- -" row at index 0, so sub-types are fetched for fund
				// type 0.
				ListAllPaymentHouseType();
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN：该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.txtMoneyToPay.TextChanged += new System.EventHandler(this.txtMoneyToPay_TextChanged);
			this.txtMoneyPayed.TextChanged += new System.EventHandler(this.txtMoneyPayed_TextChanged);
			this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
			this.ddlPaymentTypeName.SelectedIndexChanged += new System.EventHandler(this.ddlPaymentTypeName_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		/// <summary>
		/// 初始化函数
		/// </summary>
		/// <param name="nProcessID"></param>
		/// <param name="nContractID"></param>
		/// <param name="nOperateType">0,浏览，1－新增，2－修改</param>
		public void SetSaleTempProcessData(int nProcessID, int nContractID, int nOperateType, int nParentID)
		{
			// Each argument goes into a hidden text box so the save postback can read it back.
			TxtParentID.Text = nParentID.ToString();
			txtContractID.Text = nContractID.ToString();
			txtProcessID.Text = nProcessID.ToString();
			txtOperateType.Text = nOperateType.ToString();

			// Mode 0 hides save and locks the panel, mode 1 hides the apply-to-following checkbox,
			// and mode 2 shows it and locks the system operation list; any other value leaves the
			// controls as they are.
			switch(nOperateType)
			{
				case 0://浏览状态
				{
					this.ibtSave.Visible = false;//保存
					pnlSaleTempProcess.Enabled=false;
					ckbAllFinishedTime.Enabled = false;
					// The Enabled flag also shapes the list: when enabled (modes 0 and 1)
					// ListAllSystemOperateID keeps only IDs 66, 67 and 98, and when disabled (mode
					// 2) it keeps every ID under 2000, so the record's stored ID can still be
					// matched.
					ddlSystemOperateID.Enabled = true;
					break;
				}
				case 1://新增状态
				{
					this.ckbAllFinishedTime.Visible = false;
					ddlSystemOperateID.Enabled = true;
					break;
				}
				case 2://修改状态
				{
					this.ckbAllFinishedTime.Visible = true;
					ddlSystemOperateID.Enabled = false;
					break;
				}
				
			}

			//加载系统操作--状态
			ListAllSystemOperateID(ddlSystemOperateID.Enabled);
			
			//加载固定前期进程标志列表
			CALDETEC.Common.Data.SaleProcessTemplateDetail SaleProcessTemplateInfo = (new CALDETEC.DataAccess.SaleProcessTemplateDB()).GetSaleProcessTemplateInfo(nProcessID);
			// With no stored record, an empty detail is used so its default values fill the form.
			if(SaleProcessTemplateInfo == null)
				SaleProcessTemplateInfo = new CALDETEC.Common.Data.SaleProcessTemplateDetail();
			// nPrefixProcess is applied as a list position, not as a value, so the item order in
			// ddlFixPrepareProcess must line up with those numbers.
			ddlFixPrepareProcess.SelectedIndex = SaleProcessTemplateInfo.nPrefixProcess;

			//加载进程详细信息
			txtMoneyToPay.Text = SaleProcessTemplateInfo.dlMoneyToPay.ToString("n2");
			txtMoneyPayed.Text = SaleProcessTemplateInfo.dlMoneyPayed.ToString("n2");
			txtMoneyPayLeft.Text = SaleProcessTemplateInfo.dlMoneyPayLeft.ToString("n2");
			// A stored limit equal to 1900-1-1 is treated as unset and shows today's date in short
			// date format.
			if(SaleProcessTemplateInfo.dtFinishTimeLimit == DateTime.Parse("1900-1-1"))
				txtFinishTimeLimit.Text = System.DateTime.Today.ToString("d");
			else
				txtFinishTimeLimit.Text = SaleProcessTemplateInfo.dtFinishTimeLimit.ToString("d");
			txtOrderNo.Text = SaleProcessTemplateInfo.sProcessOrder;
			txtDescripte.Text = SaleProcessTemplateInfo.sDescription;
			txtItemName.Text = SaleProcessTemplateInfo.sItemName;

			// Each call selects by exact value string; a value absent from the list leaves that
			// list's selection unchanged.
			ddlSelected(this.ddlPaymentTypeName,SaleProcessTemplateInfo.nPaymentType.ToString()); 
			ddlSelected(this.ddlPaymentTypeItemName,SaleProcessTemplateInfo.nPaymentTypeItem.ToString()); 
			ddlSelected(this.ddlSystemOperateID,SaleProcessTemplateInfo.nSystemOperateID.ToString()); 
			ddlSelected(this.ddlHouseStatus,SaleProcessTemplateInfo.nHouseStatus.ToString()); 
		

			int i;
			// Stays 0 when no code matches, so the first currency is then selected.
			int nSelected = 0;

			//设置货币类型，加载货币类别
			CALDETEC.Common.Data.CurrencySystemsDetail[] CurrencySystemsInfo = (new CALDETEC.DataAccess.CurrencySystemsDB()).GetCurrencySystemsInfo("*","nCompanyID","=" + Session["nCompanyID"].ToString());

			// Cleared first because Page_Load has already filled this list; without it every code
			// would appear twice.
			ddlCurrencyName.Items.Clear();
			string sLoccalCurrencyCode = new CALDETEC.DataAccess.CurrencySystemsDB().sGetLocalCurrencyCode(int.Parse(Session["nCompanyID"].ToString()));

			string sCurrencyCode = SaleProcessTemplateInfo.sCurrencySystemCode;
			// In add mode the company's local currency is preselected, otherwise the record's
			// stored code; if three codes load and the wanted code is the third, nSelected ends as
			// 2.
			for (i=0;i<CurrencySystemsInfo.Length;i++)
			{
				ddlCurrencyName.Items.Add (new ListItem(CurrencySystemsInfo[i].sCurrencySystemCode,CurrencySystemsInfo[i].sCurrencySystemCode));
				if(nOperateType == 1)//新增状态
				{
					if( sLoccalCurrencyCode == CurrencySystemsInfo[i].sCurrencySystemCode)
						nSelected = i;
				}
				else//浏览、修改状态
				{
					if(sCurrencyCode == CurrencySystemsInfo[i].sCurrencySystemCode)
						nSelected = i;
				}
				
			}
			this.ddlCurrencyName.SelectedIndex = nSelected ;

			// Payment type can change only while adding; the sub-type list is enabled only when an
			// index above the "- -" row at 0 is selected.
			ddlPaymentTypeName.Enabled = ((int.Parse(this.txtOperateType.Text) == 1)?true:false);
			ddlPaymentTypeItemName.Enabled = ((this.ddlPaymentTypeName.SelectedIndex > 0)?true:false);


			// Same rule as the payment type change handler: with no payment type, the three
			// amounts are reset to 0 and the amount due is locked.
			if (ddlPaymentTypeName.SelectedIndex > 0)
			{
				this.txtMoneyToPay.Enabled=true;
			}
			else
			{
				txtMoneyPayed.Text="0";
				txtMoneyToPay.Text="0";
				txtMoneyPayLeft.Text="0";
				this.txtMoneyToPay.Enabled = false;
			}			
		}


		/// <summary>
		/// Lists the current company's currency codes, each used as both text and value, with no
		/// selection made.
		/// </summary>
		void GetPaymentTypeAndCurrency()
		{
			//加载货币系统列表
			CALDETEC.Common.Data.CurrencySystemsDetail[] CurrencySystemsInfo = (new CALDETEC.DataAccess.CurrencySystemsDB()).GetCurrencySystemsInfo("*","nCompanyID","=" + Session["nCompanyID"].ToString());
			ddlCurrencyName.Items.Clear();
			for (int i=0;i<CurrencySystemsInfo.Length;i++)
			{
				this.ddlCurrencyName.Items.Add (new ListItem(CurrencySystemsInfo[i].sCurrencySystemCode,CurrencySystemsInfo[i].sCurrencySystemCode));
			}
		}
		/// <summary>
		/// 设置保存参数
		/// </summary>
		/// <returns></returns>
		private CALDETEC.Common.Data.SaleProcessTemplateDetail GetSaleProcessTemplateDetail()
		{
			// Starts empty, but a positive process ID loads the stored record first, so fields the
			// form never shows keep their stored values on update.
			CALDETEC.Common.Data.SaleProcessTemplateDetail SaleProcessTemplateInfo = new CALDETEC.Common.Data.SaleProcessTemplateDetail();
			if (int.Parse(txtProcessID.Text) >0)
			{
				SaleProcessTemplateInfo = (new CALDETEC.DataAccess.SaleProcessTemplateDB()).GetSaleProcessTemplateInfo(int.Parse(txtProcessID.Text));
			}

			// Product type follows the contract ID range: 25000000 gives 2 and 40000001 gives 4.
			// IDs outside 10000000 to 49999999 leave the loaded or default value.
			if (int.Parse(txtContractID.Text) >= 10000000 && int.Parse(txtContractID.Text) < 20000000)
				SaleProcessTemplateInfo.nProductType = 1;
			if (int.Parse(txtContractID.Text) >= 20000000 && int.Parse(txtContractID.Text) < 30000000)
				SaleProcessTemplateInfo.nProductType = 2;
			if (int.Parse(txtContractID.Text) >= 30000000 && int.Parse(txtContractID.Text) < 40000000)
				SaleProcessTemplateInfo.nProductType = 3;
			if (int.Parse(txtContractID.Text) >= 40000000 && int.Parse(txtContractID.Text) < 50000000)
				SaleProcessTemplateInfo.nProductType = 4;

			// These parses throw on text that is not a valid number or date; the "n2" display
			// format with group separators still parses, because decimal.Parse accepts thousands
			// separators.
			SaleProcessTemplateInfo.dlMoneyToPay = decimal.Parse(txtMoneyToPay.Text);
			SaleProcessTemplateInfo.dlMoneyPayed = decimal.Parse(txtMoneyPayed.Text);
			SaleProcessTemplateInfo.dlMoneyPayLeft = decimal.Parse(txtMoneyPayLeft.Text);
			SaleProcessTemplateInfo.dtFinishTimeLimit = DateTime.Parse(txtFinishTimeLimit.Text);
			SaleProcessTemplateInfo.sProcessOrder = txtOrderNo.Text;
			SaleProcessTemplateInfo.sDescription = txtDescripte.Text;
			SaleProcessTemplateInfo.nPaymentType = int.Parse(ddlPaymentTypeName.SelectedItem.Value);
			SaleProcessTemplateInfo.nPaymentTypeItem = int.Parse(ddlPaymentTypeItemName.SelectedItem.Value);
			SaleProcessTemplateInfo.sCurrencySystemCode = ddlCurrencyName.SelectedItem.Value;
			SaleProcessTemplateInfo.nPrefixProcess = int.Parse(ddlFixPrepareProcess.SelectedItem.Value);
			SaleProcessTemplateInfo.sItemName = txtItemName.Text;

			try
			{
				// If this parse fails the error is only logged, and the loaded value is kept for
				// the default rule below.
				SaleProcessTemplateInfo.nSystemOperateID = int.Parse(ddlSystemOperateID.SelectedItem.Value);
			}
			catch(Exception e)
			{
				Common.Debug.TraceDebug.nWriteLog(4, "修改进程", "SaleProcessTemplateDetail()取得所有付款模版事件返回参数：",e.Message);
			}
			//default value for  nSystemOperateID
			if(SaleProcessTemplateInfo.nSystemOperateID == 0)
			{
				// A zero ID is replaced by 66 when an amount is due and by 67 otherwise; for
				// example, dlMoneyToPay 500 yields 66.
				if(SaleProcessTemplateInfo.dlMoneyToPay != 0)
				{
					SaleProcessTemplateInfo.nSystemOperateID = 66;
				}
				else
				{
					SaleProcessTemplateInfo.nSystemOperateID = 67;
				}
			}

			// Set last so the hidden-box IDs override whatever the loaded record held.
			SaleProcessTemplateInfo.nContractID = int.Parse(txtContractID.Text);
			SaleProcessTemplateInfo.nProcessID = int.Parse(txtProcessID.Text);

			return SaleProcessTemplateInfo;
		}

		/// <summary>
		/// 进程参数修改或添加
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Builds the record before branching, so adding and editing use the same form parsing
			// and defaults.
			CALDETEC.Common.Data.SaleProcessTemplateDetail SaleProcessTemplateInfo = GetSaleProcessTemplateDetail();

			if ( int.Parse(txtOperateType.Text) == 1) //新增进程
			{
				// The new ID returned by the insert is written into the hidden process ID box.
				txtProcessID.Text = (new CALDETEC.DataAccess.SaleProcessTemplateDB()).nInsertSaleProcessTemplate(SaleProcessTemplateInfo).ToString();	
			}
			if (int.Parse(txtOperateType.Text) == 2)//更新进程
			{
				if (ckbAllFinishedTime.Checked)//确定后续进程时限是否统一长度，更新至当前进程
				{
					// Re-reads the stored record to get the old finish limit before it is
					// overwritten.
					CALDETEC.Common.Data.SaleProcessTemplateDetail DestSaleProcessTemplateInfo = (new CALDETEC.DataAccess.SaleProcessTemplateDB()).GetSaleProcessTemplateInfo(int.Parse(txtProcessID.Text));
					DateTime dtToData = DateTime.Parse(txtFinishTimeLimit.Text);
					// Only whole days count; a stored limit on day 5 and a form date on day 15 of
					// the same month give nDays 10.
					TimeSpan dDays = dtToData - DestSaleProcessTemplateInfo.dtFinishTimeLimit;	//求时间间隔
					int nDays = dDays.Days;//仅得到时间间隔中的天数，无小时数			
					// The update keeps this step's old limit, and the change is left to
					// nAdjustTemplateProcessFinishTime from this process ID, which is called only
					// when the day difference is nonzero.
					SaleProcessTemplateInfo.dtFinishTimeLimit = DestSaleProcessTemplateInfo.dtFinishTimeLimit;	//先得到数据，再更新
					(new CALDETEC.DataAccess.SaleProcessTemplateDB()).nUpdateSaleProcessTemplate(SaleProcessTemplateInfo);
					//根据天数的差值进行进程时限的自动调整
					if (nDays != 0)
					{
						(new CALDETEC.BusinessRules.ProcessMng()).nAdjustTemplateProcessFinishTime(int.Parse(txtProcessID.Text),nDays);
					}
				}
				else
					(new CALDETEC.DataAccess.SaleProcessTemplateDB()).nUpdateSaleProcessTemplate(SaleProcessTemplateInfo);

			}
			// Hides the containing control, not this control, so the host page returns to its
			// normal view.
			this.Parent.Visible = false;

			nControlID = 0;
			// Parent codes 0 to 6 pick the host page type, and any other code falls back to
			// BigSubscribe; the page must really be that type, since the cast fails otherwise.
			if (TxtParentID.Text.Length >= 1)
				nControlID =  int.Parse(TxtParentID.Text);

			switch (nControlID)
			{
				case 0:
					((BigSubscribe)Page).DisplaySaleProcess();
					break;
				case 1:
					((CALDETEC.Web.Sales.SalesSpecial.HouseProcessAdjuest)Page).DisplaySaleProcess();
					break;
				case 2:
					((CALDETEC.Web.Sales.Parking.ParkingSubscribe)Page).DisplaySaleProcess();
					break;
				case 3:
					((CALDETEC.Web.Sales.SalesSpecial.ChangeDiscount)Page).DisplaySaleProcess();
					break;
				case 4:
					((CALDETEC.Web.Sales.Parking.ParkingDiscount)Page).DisplaySaleProcess();
					break;
				case 5:
					((CALDETEC.Web.Sales.SalesSpecial.HouseChange)Page).DisplaySaleProcess();
					break;
				case 6:
					((CALDETEC.Web.Sales.Parking.ParkingChange)Page).DisplaySaleProcess();
					break;

				default:
					((BigSubscribe)Page).DisplaySaleProcess();
					break;

			}

		}

		/// <summary>
		/// 处理进程参数界面关闭事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Closing only hides the container; nothing entered in the form is saved.
			this.Parent.Visible = false;
		}

		/// <summary>
		/// 取得付款类型
		/// </summary>
		void ListAllPaymentType()
		{
			System.Data.DataTable dtbResult;

			// Fetches the fund type ID and name, pairing nCompanyID with "=" plus the session
			// company ID.
			string[] fildsToGet = new string[]{"nFundTypeID", "sFundTypeName"};
			string[] fildsToOrder = new string[]{"nCompanyID"};
			string[] fildsToSearch = new string[]{"=" + Session["nCompanyID"].ToString()};
			CALDETEC.Common.Data.FundTypesDetail[] FundTypesInfo = (new CALDETEC.DataAccess.FundTypesDB()).GetFundTypesInfo(fildsToGet, fildsToOrder, fildsToSearch);
			
			dtbResult = (System.Data.DataTable)Common.ArraryToDataTable.rConvertArraryToDataTable(FundTypesInfo,typeof(CALDETEC.Common.Data.FundTypesDetail));

			// An empty result gets a "-1" placeholder row so the list is never blank.
			if(dtbResult.Rows.Count == 0)
			{
				DataRow dr = dtbResult.NewRow();
				dr["nFundTypeID"] = "-1";
				dr["sFundTypeName"] = "没有数据";
				dtbResult.Rows.InsertAt(dr,0);
			}
			
			// The "- -" row with value 0 is always inserted at the top, so index 0 means no
			// payment type and every real type sits at index 1 or above.
			DataRow dr1 = dtbResult.NewRow();
			dr1["nFundTypeID"] = "0";
			dr1["sFundTypeName"] = "- -";
			dtbResult.Rows.InsertAt(dr1,0);

			ddlPaymentTypeName.DataValueField = "nFundTypeID";
			ddlPaymentTypeName.DataTextField = "sFundTypeName";
			ddlPaymentTypeName.DataSource = dtbResult;
			ddlPaymentTypeName.DataBind();
		}

		void ListAllPaymentHouseType()
		{
			//得到“款项子类型”列表
			try
			{
			int nFundTypeID =0;
			// Uses the selected payment type's value, 0 for the "- -" row; any failure in this
			// block is only logged, and the sub-type list keeps its previous items.
			if ((ddlPaymentTypeName.SelectedIndex) >-1)
				nFundTypeID = int.Parse(ddlPaymentTypeName.SelectedItem.Value);

			CALDETEC.Common.Data.FundTypeItemDetail[] FundTypeItemInfo = new CALDETEC.BusinessRules.FundTypesMng().rGetFundTypeItemInfo(nFundTypeID,int.Parse(Session["nCompanyID"].ToString()));
			DataTable dtbResult = (System.Data.DataTable)Common.ArraryToDataTable.rConvertArraryToDataTable(FundTypeItemInfo,typeof(CALDETEC.Common.Data.FundTypeItemDetail));
			ddlPaymentTypeItemName.DataTextField = "sFundTypeItemCaption";
			ddlPaymentTypeItemName.DataValueField = "nFundTypeItemID";
			if(dtbResult.Rows.Count == 0)
			{
				DataRow dr = dtbResult.NewRow();
				dr["nFundTypeItemID"] = "-1";
				dr["sFundTypeItemCaption"] = "没有数据";
				dtbResult.Rows.InsertAt(dr,0);
			}


			//添加其它选项
			DataRow dr1 = dtbResult.NewRow();
			// The "无" row with value 0 always sits first, so an unused sub-type saves as 0.
			dr1["nFundTypeItemID"] = "0";
			dr1["sFundTypeItemCaption"] = "无";
			dtbResult.Rows.InsertAt(dr1,0);
			ddlPaymentTypeItemName.DataSource = dtbResult;
			ddlPaymentTypeItemName.DataBind();
			}
			catch
			{
				Common.Debug.TraceDebug.nWriteLog(1, "销售进程修改", "ListAllPaymentHouseType", " 获取款项子类型错误，请检测是否有选中的款项类型");
			
			}

		}

		/// <summary>
		/// 当选择款项类型时则设置有关款项项目
		/// 描述：无特殊类型；之下的选项选择“无”
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlPaymentTypeName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Indexes count the inserted "- -" row; sub-types are enabled for any real type except
			// the one at index 2. The amounts then follow the same reset rule as
			// SetSaleTempProcessData, and the sub-type list is refetched for the new type.
			this.ddlPaymentTypeItemName.Enabled =((this.ddlPaymentTypeName.SelectedIndex > 0 && !(this.ddlPaymentTypeName.SelectedIndex == 2))?true:false);
			if (ddlPaymentTypeName.SelectedIndex > 0)
			{
				this.txtMoneyToPay.Enabled=true;
			}
			else
			{
				txtMoneyPayed.Text="0";
				txtMoneyToPay.Text="0";
				txtMoneyPayLeft.Text="0";
				this.txtMoneyToPay.Enabled = false;
			}
			ListAllPaymentHouseType();
		}

		/// <summary>
		/// 编辑款项金额--集成，触发剩余金额编辑
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtMoneyToPay_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Remaining amount is due minus paid, for example 1000 minus 250 shows 750.00. Bad
				// input writes a browser alert script into the response and leaves the remaining
				// amount unchanged.
				this.txtMoneyPayLeft.Text = (decimal.Parse(this.txtMoneyToPay.Text) - decimal.Parse(this.txtMoneyPayed.Text)).ToString("n2");
			}
			catch(System.FormatException)
			{
				Response.Write("<script language = 'javascript'>alert('请输入正确的金额');</script>");
			}
		}

		/// <summary>
		/// 编辑已付金额--集成，触发剩余金额编辑
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtMoneyPayed_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Same calculation as the amount-due handler, so editing either amount keeps the
				// remaining amount current.
				this.txtMoneyPayLeft.Text = (decimal.Parse(this.txtMoneyToPay.Text) - decimal.Parse(this.txtMoneyPayed.Text)).ToString("n2");
			}
			catch(System.FormatException)
			{
				Response.Write("<script language = 'javascript'>alert('请输入正确的金额');</script>");
			}
		}

		void ListAllHouseStatus()
		{
			// Fetches sale statuses, pairing nUseStatus with "=1"; there is no "- -" row here, so
			// the first status is the default selection.
			string[] fildsToGet = new string[]{"nSaleStatusID", "sSaleStatusName"};
			string[] fildsToOrder = new string[]{"nUseStatus"};
			string[] fildsToSearch = new string[]{"=1"};
			CALDETEC.Common.Data.SaleStatusDetail[] SaleStatusDetailInfo = (new CALDETEC.DataAccess.SaleStatusDB()).GetSaleStatusInfo(fildsToGet,fildsToOrder,fildsToSearch);
			DataTable dtbResult = (DataTable)Common.ArraryToDataTable.rConvertArraryToDataTable(SaleStatusDetailInfo,typeof(CALDETEC.Common.Data.SaleStatusDetail));

			if(dtbResult.Rows.Count == 0)
			{
				DataRow dr = dtbResult.NewRow();
				dr["nSaleStatusID"] = "-1";
				dr["sSaleStatusName"] = "没有数据";
				dtbResult.Rows.InsertAt(dr,0);
			}
			
			ddlHouseStatus.DataValueField = "nSaleStatusID";
			ddlHouseStatus.DataTextField = "sSaleStatusName";
			ddlHouseStatus.DataSource = dtbResult;
			ddlHouseStatus.DataBind();
		}


		void ListAllSystemOperateID(bool bEnable)
		{

			string[] fildsToGet = new string[]{"nSystemOperateID", "sSystemOperateName"};
			string[] fildsToOrder = new string[]{"nSystemOperateID"};

			string[] fildsToSearch = new string[]{"<2000"};
			// Logs the search criteria here and the returned records after the fetch, both at
			// level 3.
			Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "ListAllSystemOperateID()取得所有付款模版事件入口参数：￥￥￥￥", fildsToSearch);

			CALDETEC.Common.Data.SystemOperateDetail[] SystemOperateInfo = (new CALDETEC.DataAccess.SystemOperateDB()).GetSystemOperateInfo(fildsToGet, fildsToOrder, fildsToSearch);
			Common.Debug.TraceDebug.nWriteLog(3, "客户信息（客户资料页面层）", "ListAllSystemOperateID()取得所有付款模版事件返回参数：￥￥￥￥", SystemOperateInfo, typeof(CALDETEC.Common.Data.SystemOperateDetail));
			
			DataTable dtbResult = (DataTable)Common.ArraryToDataTable.rConvertArraryToDataTable(SystemOperateInfo,typeof(CALDETEC.Common.Data.SystemOperateDetail));
			// Clone copies only the columns; matching rows are imported into this empty table.
			DataTable dtbResultNew = dtbResult.Clone();
			if(dtbResult != null && dtbResult.Rows.Count > 0)
			{
				if (bEnable)
				{
					for(int i = 0; i < dtbResult.Rows.Count; i++)
					{
							if (dtbResult.Rows[i]["nSystemOperateID"].ToString() == "66" 
								||dtbResult.Rows[i]["nSystemOperateID"].ToString() == "67" 
								||dtbResult.Rows[i]["nSystemOperateID"].ToString() == "98" 
								)
							dtbResultNew.ImportRow(dtbResult.Rows[i]);
					}
					// Marks the imported rows as unchanged.
					dtbResultNew.AcceptChanges();
				}
				else
					dtbResultNew = dtbResult ;
			}
				
			// An empty list gets a "-1" placeholder row.
			if(dtbResultNew.Rows.Count == 0)
			{
				DataRow dr = dtbResultNew.NewRow();
				dr["nSystemOperateID"] = "-1";
				dr["sSystemOperateName"] = "没有数据";
				dtbResultNew.Rows.InsertAt(dr,0);
			}
			
			ddlSystemOperateID.DataValueField = "nSystemOperateID";
			ddlSystemOperateID.DataTextField = "sSystemOperateName";
			ddlSystemOperateID.DataSource = dtbResultNew;
			ddlSystemOperateID.DataBind();
		}

		#region 设置下拉列表选中状态。利用Value值进行设置
		/// <summary>
		/// 设置下拉列表选中状态。利用Value值进行设置
		/// </summary>
		/// <param name="ddlObject"></param> 下拉列表对象
		/// <param name="ID"></param> Value值
		private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlObject,string ID)
		{
			// An empty ID selects nothing. The first item with an exactly matching value wins, and
			// the earlier selection is cleared first so that only one item ends up selected, as a
			// DropDownList requires.
			if (ID != "")
			{
				for(int i=0; i < ddlObject.Items.Count; i++)
				{
					if (ID == ddlObject.Items[i].Value.ToString())
					{
						ddlObject.SelectedIndex = -1;
						ddlObject.Items[i].Selected = true;
						break;
					}
				}
			}
		}
		#endregion
	}
}
