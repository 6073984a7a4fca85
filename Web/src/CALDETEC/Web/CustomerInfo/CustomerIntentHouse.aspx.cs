/*
 * Lists one customer's intended houses in a paged DataGrid and edits the selected one in a side
 * panel. On the first request Page_Load copies the company, project and customer IDs from the
 * query string or session into hidden text boxes, binds the grid and loads its first row into the
 * panel. Postbacks from the UCButtonList user control switch txtSaveStatus between "Insert" and
 * "Update" and lock or unlock the panel's inputs. Save then sends the panel through
 * IntentHouseInsert, which chooses the data call from that mode. The hidden boxes and
 * txtSaveStatus carry state between postbacks, so every handler parses them back rather than
 * rereading the request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.Web.Include;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.CustomerInfo
{
	/// <summary>
	///		CustomerIntentHouse 的摘要说明。
	/// </summary>
	public class CustomerIntentHouse : PageBase
	{
		/// <summary>
		/// Cells[0] of each row holds nHouseID; GetAndSetParameter, Delete and DataRefresh all
		/// parse it from the selected item.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdIntent;
		protected System.Web.UI.WebControls.Panel pnlListEvents;
		/// <summary>
		/// Holds "Insert" or "Update" across postbacks; IntentHouseInsert reads it to pick the
		/// insert or update path, and any other value saves nothing.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		/// <summary>
		/// These hidden boxes keep the keys between requests; later handlers call int.Parse on the
		/// company and project boxes, so they must hold integers.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnCustomerID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnCustomerRelationID;
		/// <summary>
		/// LockmyUC, unLockmyUC and unClearUC walk only this panel's direct child controls.
		/// </summary>
		protected System.Web.UI.WebControls.Panel pnlOprateEvents;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.TextBox txtPrecedenceLevel;		
		protected System.Web.UI.WebControls.Label txtHouseType;
		protected System.Web.UI.WebControls.Label txtHouseCode;
		protected System.Web.UI.WebControls.ImageButton ibtnSearch;
		protected System.Web.UI.WebControls.Label lblSaleStatus;		
		/// <summary>
		/// Holds the numeric sale status id as text, which is saved into sSaleStatus; lblSaleStatus
		/// shows the matching label.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHouseStatus;
		protected System.Web.UI.WebControls.Label txtTotalPrices;
		protected System.Web.UI.WebControls.Label txtBuildArea;
		protected System.Web.UI.WebControls.Label txtUnitPrice;
		protected System.Web.UI.WebControls.Label txtHouseTypeCode;
		/// <summary>
		/// Declared as UserControl, so every use casts it to UCButtonList to reach its buttons and
		/// methods.
		/// </summary>
		protected System.Web.UI.UserControl myUCButtonList;
		
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent has already wired the grid, search button and Load before
			// base.OnInit runs; the button list handlers are attached here so they exist before
			// postback events are raised.
			base.OnInit(e);
			CALDETEC_PageInit(this.Page);

			//注册按钮事件
			((UCButtonList)myUCButtonList).ibtInsert.Click+=new ImageClickEventHandler(ibtIntentInsert_Click);
			((UCButtonList)myUCButtonList).ibtSave.Click+=new ImageClickEventHandler(ibtIntentSave_Click);
			((UCButtonList)myUCButtonList).ibtDelete.Click+=new ImageClickEventHandler(ibtIntentDelete_Click);
			((UCButtonList)myUCButtonList).ibtCancel.Click+=new ImageClickEventHandler(ibtIntentCancel_Click);
			((UCButtonList)myUCButtonList).ibtUpdate.Click+=new ImageClickEventHandler(ibtIntentUpdate_Click);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdIntent.SelectedIndexChanged += new System.EventHandler(this.dgdIntent_SelectedIndexChanged);
			this.ibtnSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request reads parameters; postbacks rely on view state and the hidden
			// boxes.
			if(!IsPostBack)
			{
				((UCButtonList)myUCButtonList).ChangeImgUrl();
				GetAndSetParameter();
			}
		}

		private void GetAndSetParameter()
		{
			// A query string value takes precedence over the session value; int.Parse throws if
			// the chosen source is not an integer, and a missing session entry makes ToString
			// throw.
			int nCompanyID,nProjectID;
			//写入Hidden控件

			if(Request.Params["nCompanyID"] != null)
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			txtnCompanyID.Text = nCompanyID.ToString();
			if(Request.Params["nProjectID"] != null)
				nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			else
				nProjectID = int.Parse(Session["nProjectID"].ToString());
			txtnProjectID.Text = nProjectID.ToString();
			
			int nCustomerID;
			// Without nCustomerID the customer is 0, so BindIntent then queries intents with
			// nCustomerID =0.
			if(Request.Params["nCustomerID"] != null)
				nCustomerID = int.Parse(Request.Params["nCustomerID"].ToString());
			else
				nCustomerID = 0;
			txtnCustomerID.Text = nCustomerID.ToString();
			
			// Any non-blank nbtlVisible hides the whole button list, leaving the page read-only.
			if(Request.Params["nbtlVisible"] != null && Request.Params["nbtlVisible"].Trim() != "")
			{
				myUCButtonList.Visible = false;
			}			

			// BindIntent returns the row count and selects row 0 whenever rows exist, so
			// SelectedItem is the first intent here.
			if(BindIntent() > 0)
			{
				CheckData check = new CheckData();
				if(check.IfStrToInt(dgdIntent.SelectedItem.Cells[0].Text))
				{
					int nHouseID =int.Parse(dgdIntent.SelectedItem.Cells[0].Text);
					GetHouseInfo(nHouseID);
					DataRefresh();
					// The panel starts locked, showing the first intent.
					LockmyUC();
				}
			}
			else
			{
				((UCButtonList)myUCButtonList).ibtListInsert();
			}

			// A numeric nNewHouseID fills the panel with that house, unlocks it, clears precedence
			// and remark and sets Insert mode, so the next Save creates an intent for it; it runs
			// after the binding above and replaces the first-row display.
			CheckData checkmy = new CheckData();
			if(Request.Params["nNewHouseID"] != null && checkmy.IfStrToInt(Request.Params["nNewHouseID"].ToString()))
			{
				GetHouseInfo(int.Parse(Request.Params["nNewHouseID"].ToString()));
				txtHouseID.Text = Request.Params["nNewHouseID"].ToString();
				unLockmyUC();

				txtPrecedenceLevel.Text = "";
				txtRemark.Text = "";
				((UCButtonList)myUCButtonList).ibtListSaveAndCancel();
				txtSaveStatus.Text = "Insert";
			}
		}
		
		private void GetHouseInfo(int nHouseID)
		{
			HousesDB objHouseDB = new HousesDB();
			HousesDetail objHouseDetail = objHouseDB.GetHousesInfo(nHouseID);
			if(objHouseDetail != null)
			{
				// Concatenated with no separator, e.g. region "A", building "3", unit "2", floor
				// "5", number "01" gives "A32501".
				txtHouseCode.Text = objHouseDetail.sRegionName
									+ objHouseDetail.sBuildingName
									+ objHouseDetail.sUnitName
									+ objHouseDetail.sFloorName
									+ objHouseDetail.sHouseNo;
				txtHouseType.Text = objHouseDetail.sHouseTypeName;
				txtHouseStatus.Text = objHouseDetail.nSaleStatusID.ToString();
				// "n2" gives two decimals with group separators, e.g. 1234.5 becomes "1,234.50" in
				// a culture that groups with commas.
				txtBuildArea.Text = objHouseDetail.dlBuildArea.ToString("n2");				
				txtTotalPrices.Text = objHouseDetail.dlTotalPrices.ToString("n2");
				txtUnitPrice.Text = objHouseDetail.dlUnitPrice.ToString("n2");
				
				HouseTypesDB objHouseTypeDB = new HouseTypesDB();
				// If the house type is not found, txtHouseTypeCode keeps whatever text it had
				// before.
				HouseTypesDetail objHouseTypeDetail = objHouseTypeDB.GetHouseTypesInfo(objHouseDetail.nHouseTypeID);
				if(objHouseTypeDetail != null)
				{
					txtHouseTypeCode.Text = objHouseTypeDetail.sHouseTypeCode;	
				}
				// Only statuses 1 and 5 get their own labels; every other value, including 0,
				// falls to the default label.
				switch(objHouseDetail.nSaleStatusID)
				{
						
					case(1):
						lblSaleStatus.Text = "可售";
						break;
                    case(5):
						lblSaleStatus.Text = "保留";
						break;
					default:
                        lblSaleStatus.Text = "已售他人";
						break;
                   
				}


				
			}			
		}
		#region 增、删、改、查 客户意向房间
		private void IntentHouseInsert()
		{
			// When validation fails nothing is saved and the panel is left as it is.
			if(Page.IsValid)
			{
				TraceDebug.nWriteLog(3,"客户信息（客户意向页面层）","Insert()新增客户意向：","============================Start");
				CheckData checkdata = new CheckData();

				//获得主关健
				int nCompanyID = int.Parse(txtnCompanyID.Text);
				int nProjectID = int.Parse(txtnProjectID.Text);
				int nCustomerID = int.Parse(txtnCustomerID.Text);
				// Stays 0 when txtHouseID does not hold an integer.
				int nHouseID = 0;

				CustomerIntentDetail oneCustomerIntentDetail = new CustomerIntentDetail();
				oneCustomerIntentDetail.nCustomerID = nCustomerID;
				if(checkdata.IfStrToInt(txtHouseID.Text))
					nHouseID = int.Parse(txtHouseID.Text);
				// In Update mode the stored record, found by customer and house, replaces the new
				// detail, so fields not shown on screen keep their stored values before the screen
				// fields below overwrite the rest.
				if(txtSaveStatus.Text == "Update")
				{
					CustomerIntentDB oneCustomerIntentDB = new CustomerIntentDB();
					oneCustomerIntentDetail = oneCustomerIntentDB.GetCustomerIntentInfo(nCustomerID,nHouseID);
				}
				//写入界面数据
				oneCustomerIntentDetail.nHouseID = nHouseID;				
				oneCustomerIntentDetail.sHouseCode = txtHouseCode.Text;
				oneCustomerIntentDetail.sHouseType = txtHouseType.Text;				
				oneCustomerIntentDetail.sPrecedenceLevel = txtPrecedenceLevel.Text;
				oneCustomerIntentDetail.sRemark = txtRemark.Text;
				oneCustomerIntentDetail.sSaleStatus = txtHouseStatus.Text;

				//写入操作员资料
				OperatorDetail fOperatorDetail = new OperatorDetail();
				// Operator data comes from the session, not the hidden boxes, so it reflects the
				// signed-in user even when the page was opened for another company or project.
				fOperatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
				fOperatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());				
				fOperatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
				fOperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString();
				fOperatorDetail.dtOperatorDate = DateTime.Now.Date;

				TraceDebug.nWriteLog(3,"客户信息（客户意向页面层）","Insert()新增客户意向入口参数：(^_^)",oneCustomerIntentDetail,typeof(CALDETEC.Common.Data.CustomerIntentDetail));
				// Starts at 1 because the update call's result is not read; an update therefore
				// counts as success unless it throws.
				int nInsertResult = 1;
				try
				{
					if(txtSaveStatus.Text == "Insert")
					{
						//新增客户意向内容
						CustomerIntentMng oneCustomerIntentMng = new CustomerIntentMng();
						nInsertResult = oneCustomerIntentMng.nInsertCustomerIntentHouse(oneCustomerIntentDetail,fOperatorDetail);
					}
					else if(txtSaveStatus.Text == "Update")
					{
						//修改客户意向内容
						CustomerIntentDB oneCustomerIntentDB = new CustomerIntentDB();
						oneCustomerIntentDB.nUpdateCustomerIntent(oneCustomerIntentDetail);
					}
				}
				catch
				{
					// Any exception is replaced by this fixed negative code, which the error
					// lookup below turns into a message.
					nInsertResult = -31601;
				}
				TraceDebug.nWriteLog(3,"客户信息（客户意向页面层）","Insert()新增客户意向返回参数：(^_^)nInsertResult=",nInsertResult.ToString());				
				// Insert reports success with a positive value; zero or negative goes to the error
				// lookup.
				if( nInsertResult > 0)
				{	
					BindIntent();
					DataRefresh();					
				}
				else
				{
					// The description is looked up by result code and shown in a script alert
					// written into the response; if the lookup throws, a generic alert is written
					// instead.
					try
					{
						ErrorInformationsDB errdb = new ErrorInformationsDB();
						ErrorInformationsDetail errdetail = errdb.GetErrorInformationsInfo(nInsertResult);
						string sclient3 = "<script language= javascript>alert('操作数据库错误："+errdetail.sErrorDescription+"');</script>";
						Response.Write(sclient3);
					}
					catch
					{
						string sclient4 = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
						Response.Write(sclient4);
					}
				}
				// The panel is locked after both success and failure.
				LockmyUC();
				TraceDebug.nWriteLog(3,"客户信息（客户意向页面层）","Insert()新增客户意向","=================================END");
			}
				
		}

        /// <summary>
        /// IntentHouseInsert already rebinds on success; these calls also rebind and lock after a
        /// failure or an invalid page.
        /// </summary>
        private void ibtIntentSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{			
			IntentHouseInsert();
			BindIntent();
			LockmyUC();
		}

		/// <summary>
		/// Starts a new entry: Insert mode, inputs enabled and emptied.
		/// </summary>
		private void ibtIntentInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			txtSaveStatus.Text = "Insert";
			unLockmyUC();
			unClearUC();
			
		}
		/// <summary>
		/// Keeps the current values, so the user edits the intent now shown.
		/// </summary>
		private void ibtIntentUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{			
			txtSaveStatus.Text = "Update";
			unLockmyUC();
		}

		public void ibtIntentDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{			
			Delete();
			LockmyUC();	
			BindIntent();	
		}
 	
		/// <summary>
		/// Only disables the inputs; edited values and txtSaveStatus stay as they are.
		/// </summary>
		private void ibtIntentCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			LockmyUC();
		}


		public void Delete()
		{
			// Does nothing when no row is selected or the grid is empty.
			if(dgdIntent.SelectedIndex != -1 && dgdIntent.Items.Count > 0)  
			{
				int nHouseID = 0;
				int nCustomerID = 0;

				CheckData checkdata = new CheckData();
				//取值
				if(checkdata.IfStrToInt(dgdIntent.SelectedItem.Cells[0].Text))
					nHouseID = int.Parse(dgdIntent.SelectedItem.Cells[0].Text);
				// An unparsable customer id falls back to 0.
				if(checkdata.IfStrToInt(txtnCustomerID.Text))
					nCustomerID = int.Parse(txtnCustomerID.Text);
				int nCompanyID = int.Parse(txtnCompanyID.Text);				
				int nProjectID = int.Parse(txtnProjectID.Text);

				//写入操作员资料
				OperatorDetail fOperatorDetail = new OperatorDetail();
				fOperatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
				fOperatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());				
				fOperatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
				fOperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString();
				fOperatorDetail.dtOperatorDate = DateTime.Now.Date;				

				TraceDebug.nWriteLog(3,"客户信息（客户意向页面层）","Delete()","****************************Start");
				TraceDebug.nWriteLog(3,"客户信息（客户意向页面层）","Delete()入口参数","nCustomerID="+nCustomerID.ToString()+";nHouseID="+nHouseID.ToString());
				int nDeleteResult;
				try
				{
					//删除客户意向房间信息
					CustomerIntentMng oneCustomerIntentMng = new CustomerIntentMng();
					nDeleteResult = oneCustomerIntentMng.nDeleteCustomerIntentHouse(nHouseID,nCustomerID,fOperatorDetail);		
				}
				catch
				{
					nDeleteResult = -31603;
				}
				TraceDebug.nWriteLog(3,"客户信息（客户意向页面层）","Delete()返回结果：","nDeleteResult="+nDeleteResult.ToString());
				// Delete treats exactly 0 as success, unlike insert, which needs a positive
				// result.
				if( nDeleteResult == 0)
				{
					BindIntent();
				}
				else
				{
					try
					{
						ErrorInformationsDB errdb = new ErrorInformationsDB();
						ErrorInformationsDetail errdetail = errdb.GetErrorInformationsInfo(nDeleteResult);
						string sclient3 = "<script language= javascript>alert('操作数据库错误："+errdetail.sErrorDescription+"');</script>";
						Response.Write(sclient3);
					}
					catch
					{
						string sclient4 = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
						Response.Write(sclient4);
					}
				}
				TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","Delete()","****************************END");
			}
		}
	
		#endregion

		public void LockmyUC()
		{
			// Matches the exact type name, so subclasses of these controls and controls nested
			// inside other children are left unchanged.
			foreach(Control oneControl in pnlOprateEvents.Controls)
			{
				if(oneControl.GetType().Name == "TextBox")
					((TextBox)oneControl).Enabled = false;
				else if(oneControl.GetType().Name == "RadioButtonList")
					((RadioButtonList)oneControl).Enabled = false;
				else if(oneControl.GetType().Name == "DropDownList")
					((DropDownList)oneControl).Enabled = false;
			}
			
		}

		public void unLockmyUC()
		{
			foreach(Control oneControl in pnlOprateEvents.Controls)
			{
				if(oneControl.GetType().Name == "TextBox")
					((TextBox)oneControl).Enabled = true;				
				else if(oneControl.GetType().Name == "RadioButtonList")
					((RadioButtonList)oneControl).Enabled = true;
				else if(oneControl.GetType().Name == "DropDownList")
					((DropDownList)oneControl).Enabled = true;
			}
		}

		/// <summary>
		/// Empties text boxes in the panel plus the house code, type and status; price, area, type
		/// code and sale status labels keep their old text.
		/// </summary>
		public void unClearUC()
		{
			foreach(Control oneControl in pnlOprateEvents.Controls)
			{
				if(oneControl.GetType().Name == "TextBox")
					((TextBox)oneControl).Text = "";
				
			}
			txtHouseCode.Text = "";
			txtHouseType.Text = "";
			txtHouseStatus.Text = "";
		}

		/// <summary>
		/// Queries the customer's intents with parallel arrays: field names, condition names and
		/// condition values; it returns the row count, or 0 when nothing comes back.
		/// </summary>
		public int BindIntent()
		{	
			int nCustomerID = int.Parse(txtnCustomerID.Text);
			int nRecords = 0;
			string[] sFields = new string[6];
			string[] sConditionName = new string[1];
			string[] sCondition = new string[1];
			sFields[0] = "nHouseID";
			sFields[1] = "sPrecedenceLevel";
			sFields[2] = "sSaleStatus";
			sFields[3] = "sHouseCode";
			sFields[4] = "sHouseType";
			sFields[5] = "sSaleStatusName";				
			sConditionName[0] = "nCustomerID";
			// The value carries its operator, e.g. customer 42 gives "=42".
			sCondition[0] = "="+nCustomerID.ToString();

			TraceDebug.nWriteLog(0,"客户信息(客户意向房间页面层)","dgdIntentBind(int nCustomerID)","客户意向房间资料数据绑定:%%%%%%%%%%%%%%%%%%%%%%%%%%%Start");
			TraceDebug.nWriteLog(0,"客户信息(客户意向房间页面层)","dgdIntentBind(int nCustomerID)客户意向房间资料数据绑定入口参数字段：",sFields);
			TraceDebug.nWriteLog(0,"客户信息(客户意向房间页面层)","dgdIntentBind(int nCustomerID)客户意向房间资料数据绑定入口参数条件名：",sConditionName);
			TraceDebug.nWriteLog(0,"客户信息(客户意向房间页面层)","dgdIntentBind(int nCustomerID)客户意向房间资料数据绑定入口参数字段条件值：",sCondition);
			CustomerIntentDetail[] aCustomerIntentDetail = new CustomerIntentDB().GetCustomerIntentInfo(sFields,sConditionName,sCondition);
			TraceDebug.nWriteLog(0,"客户信息(客户意向房间页面层)","BindIntent(int nCustomerID)客户意向房间资料数据绑返回数据：",aCustomerIntentDetail,typeof(CALDETEC.Common.Data.CustomerIntentDetail));

			DataTable dt = new DataTable();
			// When the query returns null, dt stays an empty table with no columns and the grid
			// binds empty.
			if(aCustomerIntentDetail != null)
			{
				try
				{
					// If conversion throws, dt stays the empty table and the steps below run on
					// zero rows.
					dt = ArraryToDataTable.rConvertArraryToDataTable(aCustomerIntentDetail,typeof(CALDETEC.Common.Data.CustomerIntentDetail));
				}
				catch
				{
					TraceDebug.nWriteLog(0,"客户信息(客户意向房间页面层)","rConvertArraryToDataTable()","客户意向房间资料数据绑定:数据转换失败！");
				}					
				//切换页面调整
				nRecords = dt.Rows.Count;
				int nTotalRecords = dt.Rows.Count;
				int nPageSize = dgdIntent.PageSize;
				int nPageCount;
				// Rounds the page count up, e.g. 23 rows at page size 10: 23 % 10 = 3, so 23 / 10
				// + 1 = 3 pages; an index of 3 or more is reset to 0, and zero rows always reset
				// it.
				if(nTotalRecords % nPageSize == 0)
					nPageCount = nTotalRecords / nPageSize;
				else
					nPageCount = nTotalRecords / nPageSize + 1;
				if(nPageCount <= dgdIntent.CurrentPageIndex
					|| dgdIntent.CurrentPageIndex < 0)
					dgdIntent.CurrentPageIndex = 0;
				if(dgdIntent.SelectedIndex == -1 || dgdIntent.SelectedIndex >= nTotalRecords)
					dgdIntent.SelectedIndex = 0;

                // Adds a column holding an HTML link to the sales page for rows whose sSaleStatus
                // is "1", opened in the parent frame; other rows get an empty string.
                dt.Columns.Add("sSaleHouse");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow row = dt.Rows[i];
				    if (row["sSaleStatus"].ToString() == "1")
                    {
                        row["sSaleHouse"] = "<a href='../Sales/VelvaRia.aspx?nHouseID=" + row["nHouseID"].ToString() + "' target=_parent>认购</a>";
                    }
                    else 
					    row["sSaleHouse"] = "";

					// Marks the row unchanged, so the table carries no pending edits when bound.
					row.AcceptChanges();				
                }				
				// Selection always returns to the first row, so after a save or delete the panel
				// follows row 0.
				dgdIntent.SelectedIndex = 0;

			}


			dgdIntent.DataSource = dt;
			dgdIntent.DataBind();
			TraceDebug.nWriteLog(0,"客户信息(客户意向房间页面层)","dgdIntentBind(int nCustomerID)","客户意向房间资料数据绑定:%%%%%%%%%%%%%%%%%%%%%%%%%%%End");

			// With rows, the button list is refreshed; with none, the panel is cleared.
			if(dgdIntent.Items.Count > 0)
			{
				((UCButtonList)myUCButtonList).ibtListRefresh();
			}
			else
			{
				unClearUC();
			}
			
			return nRecords;
		}
		
		private void dgdIntent_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DataRefresh();
		}

		/// <summary>
		/// Reloads the selected intent by customer and house id with all fields, fills house id,
		/// precedence and remark, then the house details.
		/// </summary>
		public void DataRefresh()
		{
			if(dgdIntent.SelectedIndex != -1 && dgdIntent.Items.Count > 0)  
			{				
				//绑定客户意向房间数据
				string nHouseID = dgdIntent.SelectedItem.Cells[0].Text;
				CheckData checkdata = new CheckData();
				// A non-integer customer id becomes "0" in the condition.
				string nCustomerID = checkdata.IfStrToInt(txtnCustomerID.Text) ? int.Parse(txtnCustomerID.Text).ToString() : "0";
				string[] sFields = new string[1];
				string[] sConditionName = new string[2];
				string[] sCondition = new string[2];
				sFields[0] = "*";
				sConditionName[0] = "nCustomerID";
				sCondition[0] = "="+nCustomerID;
				sConditionName[1] = "nHouseID";
				sCondition[1] = "="+nHouseID;

				TraceDebug.nWriteLog(0,"客户信息(客户意向房间页面层)","dgdIntentBind(int nCustomerID)","客户意向房间资料数据绑定:%%%%%%%%%%%%%%%%%%%%%%%%%%%Start");
				TraceDebug.nWriteLog(0,"客户信息(客户意向房间页面层)","dgdIntentBind(int nCustomerID)客户意向房间资料数据绑定入口参数字段：",sFields);
				TraceDebug.nWriteLog(0,"客户信息(客户意向房间页面层)","dgdIntentBind(int nCustomerID)客户意向房间资料数据绑定入口参数条件名：",sConditionName);
				TraceDebug.nWriteLog(0,"客户信息(客户意向房间页面层)","dgdIntentBind(int nCustomerID)客户意向房间资料数据绑定入口参数字段条件值：",sCondition);
				CustomerIntentDetail[] aCustomerIntentDetail = new CustomerIntentDB().GetCustomerIntentInfo(sFields,sConditionName,sCondition);
				TraceDebug.nWriteLog(0,"客户信息(客户意向房间页面层)","BindIntent(int nCustomerID)客户意向房间资料数据绑返回数据：",aCustomerIntentDetail,typeof(CALDETEC.Common.Data.CustomerIntentDetail));
				if( aCustomerIntentDetail != null )
				{
					// Only the first returned record is used.
					txtHouseID.Text = aCustomerIntentDetail[0].nHouseID.ToString();
					txtPrecedenceLevel.Text = aCustomerIntentDetail[0].sPrecedenceLevel;
					txtRemark.Text = aCustomerIntentDetail[0].sRemark;
					GetHouseInfo(int.Parse(nHouseID));

				}
			}
		}

		private void ibtnSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sUrlString = "";
			// Builds a link to the house selection page with fixed query values and a return URL;
			// a non-blank nTemplateID is appended URL-encoded.
			sUrlString = "SelectIntentHouse.aspx?nOldHouseID=0&sPageCode=CustomerInfo&sReturnStatus=12&";
					
			sUrlString = sUrlString +"ReturnUrl=CustomerInfo.aspx";

			if(Request.Params["nTemplateID"] != null && Request.Params["nTemplateID"].ToString() != "")
				sUrlString = sUrlString + "?nTemplateID="+HttpUtility.UrlEncode(Request.Params["nTemplateID"].ToString());

			// The script sets the parent window's location, so the whole enclosing page navigates,
			// not just this frame.
			Response.Write("<script Language=javascript>parent.location.href='"+sUrlString+"';</script>");
		}
	
	}
}
