/*
 * User control for entering and listing 代收费 records (system operation 102) for one contract. A
 * host calls ShowData with the contract ID, amount and order number. ShowData stores these in text
 * boxes, locks the edit panel and binds the grid of the contract's existing 102 records. Insert or
 * Update on the child button list unlocks the panel and sets txtSaveStatus. Save then runs
 * ButtonSave, which builds a ProcessEntryDetail with GetProcessEntryDetail and inserts or updates
 * it through ProcessDB before rebinding the grid. txtProcessID and txtSaveStatus hold the current
 * record and the mode across postbacks.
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
using CALDETEC.Web.Include;
using CALDETEC.Common.Security;

namespace CALDETEC.Web
{
	public abstract class UCAgencyPayment : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.DropDownList ddlPaymentTypeName;
		protected System.Web.UI.WebControls.TextBox txtMoneyToPay;
		protected System.Web.UI.WebControls.DropDownList ddlCurrencyName;
		protected System.Web.UI.WebControls.TextBox txtDescripte;
		protected System.Web.UI.WebControls.TextBox txtFinishTimeLimit;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		public System.Web.UI.WebControls.ImageButton ibtClose;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentTypeItemName;
		protected System.Web.UI.WebControls.Panel pnlSaleTempProcess;
		protected System.Web.UI.WebControls.TextBox txtOrderNo;
		protected System.Web.UI.WebControls.DataGrid dgdSaleTempProcess;
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.UserControl myUCButtonList;

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// After the base call, the Click events of the Insert, Save, Cancel, Update and Delete
			// buttons, which live in the UCButtonList child, are wired by casting myUCButtonList.
			// The cast throws if that child is another control type.
			base.OnInit(e);

			((UCButtonList)myUCButtonList).ibtInsert.Click += new ImageClickEventHandler(ibtInsert_Click);
			((UCButtonList)myUCButtonList).ibtSave.Click += new ImageClickEventHandler(ibtSave_Click);
			((UCButtonList)myUCButtonList).ibtCancel.Click += new ImageClickEventHandler(ibtCancel_Click);
			((UCButtonList)myUCButtonList).ibtUpdate.Click += new ImageClickEventHandler(ibtUpdate_Click);
			((UCButtonList)myUCButtonList).ibtDelete.Click += new ImageClickEventHandler(ibtDelete_Click);

		}

		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdSaleTempProcess.SelectedIndexChanged += new System.EventHandler(this.dgdSaleTempProcess_SelectedIndexChanged);
			this.ddlPaymentTypeName.SelectedIndexChanged += new System.EventHandler(this.ddlPaymentTypeName_SelectedIndexChanged);
			this.ibtClose.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClose_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
        

		//代收费用
		private void Page_Load(object sender, System.EventArgs e)
		{
						
			// 在此处放置用户代码以初始化页面
			if (!this.IsPostBack)
			{
				// Currencies and payment types are bound once on the first load. Postbacks keep
				// them through view state.
				this.GetPaymentTypeAndCurrency();
				this.ListAllPaymentType();
				this.txtFinishTimeLimit.Text  = System.DateTime.Now.ToShortDateString();
				
			}
		}

		/// <summary>
		/// This is the public entry point for a host page. It sets insert mode but locks the panel,
		/// so the user must press Insert or Update before editing.
		/// </summary>
		public void ShowData(int nContractID,string sMoneyTopay,string sOrder)
		{
			this.txtOrderNo.Text = sOrder; //订单号
			this.txtContractID.Text = nContractID.ToString();
			this.txtMoneyToPay.Text = sMoneyTopay;
			txtSaveStatus.Text = "insert";
			LockmyUC(false);
			// This call needs txtContractID to be set first, because DisplaySaleProcess parses it.
			DisplaySaleProcess();
			this.GetPaymentTypeAndCurrency();
			// The sub-type list is filtered by the payment type currently selected, so it is
			// rebuilt here after the other lists.
			this.ListAllPaymentHouseType(); //款项子类型
		}

		private void GetPaymentTypeAndCurrency()
		{
			CurrencySystemsDB rdlCurrencyName = new CurrencySystemsDB();
			string scontion ="nCompanyID"; 
			// Currencies are filtered by the company ID held in the session. Each item uses the
			// currency code as both its text and its value. Clearing the list first drops any
			// earlier selection.
			string svalue ="=" + Session["nCompanyID"].ToString(); 
			CurrencySystemsDetail[] rdCurrencyName =null;
			rdCurrencyName = rdlCurrencyName.GetCurrencySystemsInfo("*", scontion, svalue);
			this.ddlCurrencyName.Items.Clear();
			for (int i = 0; i < rdCurrencyName.Length; i++)
			{
				this.ddlCurrencyName.Items.Add(new ListItem(rdCurrencyName[i].sCurrencySystemCode,
				rdCurrencyName[i].sCurrencySystemCode));
			}
		}

		/// <summary>
		/// An existing record is updated in place when txtProcessID is positive. Otherwise a fresh
		/// detail is filled, and every field below is overwritten from the form.
		/// </summary>
		private ProcessEntryDetail GetProcessEntryDetail()
		{ 		
			ProcessEntryDetail rdProcess = new ProcessEntryDetail();

			//首先进行判断，如果存在该进程的记录时，取出记录且修改；如果不存在，则为新增。
			if (int.Parse(txtProcessID.Text) >0)
			{
				//修改，取出原来的记录做出修改动作
				ProcessDB rdProcessUpdate = new ProcessDB();
				// If no record exists for that ID, the method falls back to a new detail, so the
				// form values still produce a complete object.
				rdProcess = rdProcessUpdate.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
				if (rdProcess == null)
					rdProcess = new ProcessEntryDetail();
			}
			// nProductType is chosen by the contract ID's range of ten million. For example,
			// 23456789 gives 2. IDs outside 10000000–49999999 keep the loaded or default value.
			if (int.Parse(txtContractID.Text)>=10000000 && int.Parse(txtContractID.Text)<20000000)
			{rdProcess.nProductType =1; }
			if (int.Parse(txtContractID.Text)>=20000000 && int.Parse(txtContractID.Text)<30000000)
			{rdProcess.nProductType =2; }
			if (int.Parse(txtContractID.Text)>=30000000 && int.Parse(txtContractID.Text)<40000000)
			{rdProcess.nProductType =3; }
			if (int.Parse(txtContractID.Text)>=40000000 && int.Parse(txtContractID.Text)<50000000)
			{rdProcess.nProductType =4; }
									
			rdProcess.nHouseStatus =0;
			rdProcess.dlMoneyToPay = decimal.Parse(txtMoneyToPay.Text);
			rdProcess.dtFinishTimeLimit = System.DateTime.Parse(txtFinishTimeLimit.Text);
			rdProcess.sDescription = txtDescripte.Text;
			rdProcess.nPaymentType = int.Parse(ddlPaymentTypeName.SelectedItem.Value);
			rdProcess.nPaymentTypeItem = int.Parse(ddlPaymentTypeItemName.SelectedItem.Value);
			rdProcess.sCurrencySystemCode = ddlCurrencyName.SelectedItem.Value;
			rdProcess.nSystemOperateID = 102; //代收费
			rdProcess.nContractID = int.Parse(txtContractID.Text);
			rdProcess.nProcessID = int.Parse(txtProcessID.Text);
			rdProcess.nUserID = int.Parse(Session["nUserID"].ToString());
			rdProcess.nProjectID = int.Parse(Session["nProjectID"].ToString());
			return rdProcess;
		}

		public void ButtonSave()
		{
			// The form is parsed outside the try block, so a bad amount, date or empty dropdown
			// value throws to the click handler instead of being logged.
			ProcessEntryDetail rdProcess = GetProcessEntryDetail();

			try
			{
				if (this.txtSaveStatus.Text.ToLower() == "insert")
				{
					//增加款项类别和子类别验证 
					//保存之前首先验证该合同是否存在该类型的记录;存在，则修改；不存在，则新增
					bool bsame = CheckTheSame();
					// When a new record is inserted, the amount left to pay equals the full amount
					// to pay.
					rdProcess.dlMoneyPayLeft = rdProcess.dlMoneyToPay;
					rdProcess.sItemName = "代收费";
					rdProcess.sProcessOrder = txtOrderNo.Text;
					if (!bsame)
					{
						ProcessDB rdProcessInsert = new ProcessDB();
						// The new ID is written back, so a later update or delete targets the
						// inserted record.
						txtProcessID.Text  = rdProcessInsert.nInsertSaleProcesses(rdProcess).ToString();
					}
				}
						
				// The update check runs after the insert branch. After an insert its status is
				// still insert, and after a duplicate CheckTheSame has set it to 2, so neither
				// case also runs an update.
				if (this.txtSaveStatus.Text.ToLower() == "update")
				{
					ProcessDB rdProcessUpdate = new ProcessDB();
					rdProcessUpdate.nUpdateSaleProcesses(rdProcess);
				}
			}
			catch(Exception excep)
			{
				// A failed save is only logged. The grid below is still rebound.
				TraceDebug.nWriteLog(4, "代收费(保存记录)", "ButtonSave", excep.Message);
			}

			this.DisplaySaleProcess();

			return;
		}

		/// <summary>
		/// Looks for an existing 102 record on this contract with the same payment type and
		/// sub-type. If one is found, its ID becomes current, an alert naming the sub-type is
		/// written, and true is returned. Any exception, such as an empty dropdown value, yields
		/// false.
		/// </summary>
		private bool CheckTheSame()
		{
			bool bsame =false;
			try
			{
				string nSystemOpratorID = 102.ToString();
				string nPaymentType = int.Parse(ddlPaymentTypeName.SelectedItem.Value).ToString();
				string nPaymentTypeItem = int.Parse(ddlPaymentTypeItemName.SelectedItem.Value).ToString();
				string nContractID = int.Parse(txtContractID.Text).ToString();

				string[] squerycontents ={"nProcessID"};
				string[] strParamName={"nSystemOperateID","nPaymentType","nPaymentTypeItem","nContractID"};			
				string[] strParamValue={"="+nSystemOpratorID,"="+nPaymentType,"="+nPaymentTypeItem,"="+nContractID};

				ProcessEntryDetail[] rdProcess = new ProcessDB().GetSaleProcessesInfo(squerycontents,strParamName,strParamValue);
				if (rdProcess!=null)
				{
					if (rdProcess.Length>0)
					{
						txtProcessID.Text = rdProcess[0].nProcessID.ToString();
						// The status becomes 2, which matches neither insert nor update, so a
						// further save through ButtonSave does nothing until Insert or a grid
						// selection resets the mode.
						txtSaveStatus.Text = "2";
						string alertStr= "款项已经存在!";
						alertStr="<font color='red'>"+ddlPaymentTypeItemName.SelectedItem.Text+"</font><br>"+alertStr;
						alertStr = "<script language= javascript>alert('"+alertStr+"');</script>";
						Response.Write(alertStr);
						bsame =true;
					}
				}
			}
			catch{}

			return bsame;

		}

		private void ibtClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Close hides the parent container, not only this control.
			this.Parent.Visible =false;
		}
		//增加款项类型
		private void ListAllPaymentType()
		{
			string[] squerycontents={"nFundTypeID","sFundTypeName"};
			string[] strParamName={"nCompanyID"};
			string[] strParamValue={"="+Session["nCompanyID"].ToString()};
			FundTypesDB rdFundTypeName = new FundTypesDB();
			FundTypesDetail[] rsarrName = rdFundTypeName.GetFundTypesInfo(squerycontents,strParamName,strParamValue);
			DataTable dtsalearea = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rsarrName,typeof(CALDETEC.Common.Data.FundTypesDetail));
			DataRow drnew = dtsalearea.NewRow();
			drnew["nFundTypeID"] ="";
			drnew["sFundTypeName"] ="";
			// A blank row is inserted at index 0, so index 0 always means no payment type chosen.
			dtsalearea.Rows.InsertAt(drnew,0);
			
			this.ddlPaymentTypeName.DataValueField ="nFundTypeID";
			this.ddlPaymentTypeName.DataTextField ="sFundTypeName";
			this.ddlPaymentTypeName.DataSource = dtsalearea;
			ddlPaymentTypeName.DataBind();
			// After DataBind, index 0 (the blank row) is selected if nothing else is.
			if( this.ddlPaymentTypeName.SelectedIndex ==-1) this.ddlPaymentTypeName.SelectedIndex =0;

		}

		private void ListAllPaymentHouseType()
		{
			try
			{
				int nFundTypeID =0;
				if(this.ddlPaymentTypeName.SelectedIndex>-1)
					nFundTypeID = int.Parse(this.ddlPaymentTypeName.SelectedItem.Value);
				FundTypesMng rdFundTypeItem = new FundTypesMng();
				FundTypeItemDetail[] rdPaymentTypeItemName;
				rdPaymentTypeItemName = rdFundTypeItem.rGetFundTypeItemInfo(nFundTypeID,int.Parse(Session["nCompanyID"].ToString()));
				DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rdPaymentTypeItemName,typeof(CALDETEC.Common.Data.FundTypeItemDetail));
				this.ddlPaymentTypeItemName.DataTextField = "sFundTypeItemCaption";
				this.ddlPaymentTypeItemName.DataValueField = "nFundTypeItemID";
				// If there are no sub-types, a 没有数据 row with value -1 is added. The 无 row with
				// value 0 is then inserted above it, giving 无, 没有数据.
				if (dt.Rows.Count ==0)
				{
					DataRow r=dt.NewRow();
					r["nFundTypeItemID"]="-1";
					r["sFundTypeItemCaption"]="没有数据";
					dt.Rows.InsertAt(r,0);
				}
				DataRow r1=dt.NewRow();
				r1["nFundTypeItemID"]="0";
				r1["sFundTypeItemCaption"]="无";
				// The 无 row, with value 0, is always first, so resetting to index 0 selects no
				// sub-type.
				dt.Rows.InsertAt(r1,0);
				ddlPaymentTypeItemName.DataSource = dt;
				ddlPaymentTypeItemName.DataBind();				
			}
			catch
			{
				TraceDebug.nWriteLog(1, "新增代收费", "ListAllPaymentHouseType", " 获取款项子类型错误，请检测是否有选中的款项类型");
			}
		}

		#region 一段在付清款中使用//获得一个dropdownlist，正确选中他的值
		/// <summary>
		/// Selects the item whose value equals ID. An empty ID or no match leaves the current
		/// selection unchanged.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			if (ID!="")
			{
				for(int i=0; i<ddlObject.Items.Count; i++) 
				{
					if (ID == ddlObject.Items[i].Value.ToString())
					{ 
						// The selection is cleared before the match is marked, because a
						// DropDownList with two items marked selected throws when it renders.
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected=true; 
						break; 
					} 
				}
			}
		}
		#endregion

		private void DisplayData()
		{
			try
			{
				// Loads the record named by txtProcessID into the form. Any failure, such as a
				// missing record, is swallowed, and fields already set keep their new values.
				int nProcessID = int.Parse(txtProcessID.Text);
				ProcessEntryDetail rdDisplayTempProcess = new ProcessDB().GetSaleProcessesInfo(nProcessID);
				this.txtMoneyToPay.Text = rdDisplayTempProcess.dlMoneyToPay.ToString("n2");
				// A finish date of 1900-1-1 is treated as unset and shown as today.
				if (rdDisplayTempProcess.dtFinishTimeLimit== DateTime.Parse("1900-1-1"))
					this.txtFinishTimeLimit.Text = System.DateTime.Today.ToString("d");
				else
					txtFinishTimeLimit.Text  = rdDisplayTempProcess.dtFinishTimeLimit.ToString("d");
				txtOrderNo.Text = rdDisplayTempProcess.sProcessOrder;  //单号
				this.txtDescripte.Text =rdDisplayTempProcess.sDescription;
				ddlSelected(this.ddlPaymentTypeName,rdDisplayTempProcess.nPaymentType.ToString());
				ddlSelected(this.ddlPaymentTypeItemName,rdDisplayTempProcess.nPaymentTypeItem.ToString());
				ddlSelected(this.ddlCurrencyName,rdDisplayTempProcess.sCurrencySystemCode );
			}
			catch{}
			
		}

		private void dgdSaleTempProcess_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The first cell of the selected grid row is taken as the process ID, so the grid's
			// first column must hold nProcessID.
			txtProcessID.Text = this.dgdSaleTempProcess.SelectedItem.Cells[0].Text.ToString();
			DisplayData();
			txtSaveStatus.Text = "update";
		}

		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			txtSaveStatus.Text = "insert";
			// Process ID 0 makes GetProcessEntryDetail build a new record.
			txtProcessID.Text = "0";
			LockmyUC(true);    //设置自己，编辑状态
			this.txtDescripte.Text = "";
			ddlPaymentTypeName.SelectedIndex = 0;
			// Index 0 is the blank payment type and the 无 sub-type, the rows inserted when the
			// lists were bound.
			ddlPaymentTypeItemName.SelectedIndex = 0;
		}

		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			txtSaveStatus.Text = "update";
			LockmyUC(true);    //设置自己，编辑状态
		}

		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Deletion proceeds only when the record exists and is not marked complete (status 1).
			// A missing record does nothing.
			int nSaleProcessID = int.Parse(txtProcessID.Text);
			ProcessEntryDetail rdSaleProcess = new ProcessDB().GetSaleProcessesInfo(nSaleProcessID);
			if (rdSaleProcess !=null)
			{
				if(rdSaleProcess.nCompleteStatus ==1)//完成
				{
					string alertStr= "不能删除已完成的进程!";
					alertStr = "<script language= javascript>alert('"+alertStr+"');</script>";
					Response.Write(alertStr);
				}
				else
				{
					try
					{
						ProcessDB rdSaleProcess1 =new ProcessDB();
						rdSaleProcess1.nDeleteSaleProcesses(nSaleProcessID);
						DisplaySaleProcess();
					}
					catch(Exception excep)
					{
						TraceDebug.nWriteLog(4, "代收费(删除记录)", "ibtDelete_Click", excep.Message);
					}
				}
			}
		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			LockmyUC(false);     //设置自己，还原
		}

		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ButtonSave();     //保存数据
			LockmyUC(false);  //设置自己，锁定
		}

		public void unClearUC()
		{
			this.txtDescripte.Text = "";
			this.txtFinishTimeLimit.Text  = System.DateTime.Now.ToShortDateString();
		}

		public void LockmyUC(bool bEnabled)
		{
			// Only the panel's direct children are toggled, matched by exact type name. Nested
			// controls and subclasses of TextBox or DropDownList keep their state.
			foreach (System.Web.UI.Control c in this.pnlSaleTempProcess.Controls)
			{
				//判断C是不是TextBox，如果是，将Enabled状态赋为bEnabled
				if (c.GetType().Name == "TextBox")
				{((System.Web.UI.WebControls.TextBox)c).Enabled = bEnabled;}
				else
				{
					if (c.GetType().Name == "DropDownList")
					{((System.Web.UI.WebControls.DropDownList)c).Enabled = bEnabled;}
				}
			}

		}
			
		public void DisplaySaleProcess()
		{
			// Binds every 102 record of the current contract to the grid.
			int nContractID = int.Parse(txtContractID.Text);
			string[] squerycontents={"*"}; 
			string[] strParamName={"nContractID","nSystemOperateID"};
			string[] strParamValue={"="+nContractID,"="+102};
			ProcessDB rdSaleProcess = new ProcessDB();
			ProcessEntryDetail[] rdarrSaleProcess = rdSaleProcess.GetSaleProcessesInfo(squerycontents,strParamName,strParamValue);
			if (rdarrSaleProcess ==null)
				TraceDebug.nWriteLog(0, "代收费(查询进程表 资料不存在)", "DisplayH2C", "sQueryContent="+squerycontents+", sParamName="+strParamName+", sParamValue="+strParamValue);

			DataTable dtSaleProcess = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(rdarrSaleProcess,typeof(CALDETEC.Common.Data.ProcessEntryDetail));
			// A string column is added, holding each finish date in short date format. The loop
			// below fills it from dtFinishTimeLimit for display.
			dtSaleProcess.Columns.Add(new DataColumn("sFinishTimeLimit",typeof(string)));
			for (int i=0; i<dtSaleProcess.Rows.Count; i++)
			{
				dtSaleProcess.Rows[i]["sFinishTimeLimit"] = DateTime.Parse(dtSaleProcess.Rows[i]["dtFinishTimeLimit"].ToString()).ToString("d");
			}

			dgdSaleTempProcess.DataSource = dtSaleProcess;
			dgdSaleTempProcess.DataBind();	
		}
		private void ddlPaymentTypeName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the payment type rebuilds the sub-type list for it.
			this.ListAllPaymentHouseType();
		}
	}
}
