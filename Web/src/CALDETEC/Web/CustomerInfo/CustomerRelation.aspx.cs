/*
 * Shows one customer's contact persons in a paged grid and edits the selected one in a panel of
 * inputs. On first load it reads the company, project and customer IDs from the query string (with
 * a session fallback for company and project) into hidden text boxes. It then fills the
 * certification list, binds the grid and shows the first row's details read-only. Buttons in a
 * shared toolbar drive the edit cycle: Insert and Update unlock the panel and set txtSaveStatus,
 * Save routes to Insert or Update by that flag, and each write rebinds the grid and locks the
 * panel again. Later postbacks parse the IDs from the hidden boxes, not from the request.
 */
using System;

namespace CALDETEC.Web.CustomerInfo
{
	public class CustomerRelation : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgdRelation;
		protected System.Web.UI.WebControls.Panel pnlListEvents;
		protected System.Web.UI.WebControls.TextBox txtRelationName;
		protected System.Web.UI.WebControls.RadioButtonList rblRelationSex;
		protected System.Web.UI.WebControls.DropDownList ddlCertificationName;
		protected System.Web.UI.WebControls.TextBox txtCertificationNo;
		protected System.Web.UI.WebControls.TextBox txtRelationMobile;
		protected System.Web.UI.WebControls.TextBox txtRelationFirstTelephone;
		protected System.Web.UI.WebControls.TextBox txtRelationFax;
		protected System.Web.UI.WebControls.TextBox txtRelationTelephone;
		protected System.Web.UI.WebControls.TextBox txtRelationEmail;
		protected System.Web.UI.WebControls.TextBox txtRelationRemark;
		protected System.Web.UI.WebControls.Panel pnlOprateEvents;
		/// <summary>
		/// Holds the pending save mode: ibtInsert_Click writes "AddNew" and ibtUpdate_Click writes
		/// "Modify". ButtonSave treats any value other than "Modify" as an insert.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		/// <summary>
		/// The hidden ID boxes carry the values read in GetAndSetParameter across postbacks.
		/// txtnCustomerRelationID is the record that Update and Delete act on.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCustomerID;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnCustomerRelationID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.DropDownList ddlRelationLeaderID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		/// <summary>
		/// Declared as a plain UserControl, so every use casts it to UCButtonList to reach its
		/// image buttons and mode methods.
		/// </summary>
		protected System.Web.UI.UserControl myUCButtonList;

		#region 页面初始化
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ChangeImgUrl();		// 调用提示信息资料
				
				// Runs only on the first request. On postbacks the grid, inputs and hidden IDs are
				// restored from view state, and the button handlers work from those.
				GetAndSetParameter();
				
			}
		}

		/// <summary>
		/// Event wiring must be repeated on every request, because handlers are not kept between
		/// requests. Wiring during Init makes sure the toolbar clicks, which are raised after Load
		/// on a postback, reach this page.
		/// </summary>
		override protected void OnInit(System.EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit( this.Page );
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
		}
		private void InitializeComponent()
		{
			this.dgdRelation.SelectedIndexChanged += new System.EventHandler(this.dgdRelation_SelectedIndexChanged);
			this.dgdRelation.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdRelation_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 绑定数据网格及控件
		/// <summary>
		/// Resolves the context IDs, sets up the toolbar and panel, and binds the grid for the
		/// first view.
		/// </summary>
		private void GetAndSetParameter()
		{
			int nProjectID;
			int nCompanyID;
			//取公司ID值
			if (Request.Params["nCompanyID"] != null)
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID = int.Parse( Session["nCompanyID"].ToString() );
			// A request parameter overrides the session value. For example, ?nCompanyID=5 gives 5
			// even if the session holds another company.
			txtnCompanyID.Text = nCompanyID.ToString();

			//取项目ID值
			if (Request.Params["nProjectID"] != null)
				nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			else
				nProjectID = int.Parse( Session["nProjectID"].ToString() );	
			txtnProjectID.Text = nProjectID.ToString();

			//取客户ID值
			int nCustomerID;
			// The customer ID has no session fallback: without the parameter it becomes 0, and the
			// grid is queried for customer 0.
			if (Request.Params["nCustomerID"] != null)
				nCustomerID = int.Parse(Request.Params["nCustomerID"].ToString());
			else
				nCustomerID = 0;
			txtnCustomerID.Text = nCustomerID.ToString();

			//判断工具条是否隐藏
			if (Request.Params["nbtlVisible"] != null && Request.Params["nbtlVisible"].Trim()!= "") 
			{
				// Any non-blank nbtlVisible hides the toolbar, but only the value 1 also sets
				// Div1's height to 120.
				if (int.Parse(Request.Params["nbtlVisible"]) == 1)
					Div1.Style.Add("height","120");
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).Visible = false;
			}

			// The certification items must be bound before the grid. dgdRelationBind calls
			// DataRefresh, which selects the list item by value and finds nothing in an empty
			// list.
			ListRunTimeParame(ddlCertificationName,"Certification");
			//客户关系人数据绑定
			int num = dgdRelationBind(nCustomerID);
			
			// num is the total row count across all pages. With rows and a numeric ID in the
			// selected row, the record is shown locked. Otherwise the toolbar switches to insert
			// mode and the panel is hidden.
			if (num > 0)
			{
				if (new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(dgdRelation.SelectedItem.Cells[0].Text)==true)
				{
					int nCustomerRelationID = int.Parse(dgdRelation.SelectedItem.Cells[0].Text);
					DataRefresh(nCustomerRelationID);
					LockmyUC();//锁定页面
				}
				else
				{
					((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListInsert();
					HidedTable();
				}
			}
			else
			{
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListInsert();
				HidedTable();
			}			
		}

		/// <summary>
		/// Queries the customer's relations with parallel arrays (fields, condition names,
		/// condition values) and binds them to the grid. It selects the first row of the current
		/// page, loads its details, and returns the total row count, or 0 when nothing comes back.
		/// For customer 12, the condition value is "=12".
		/// </summary>
		private int dgdRelationBind(int nCustomerID)
		{
			int nSumRows=0;
			string[] sFieldName = new string[5]{"sRelationName","sRelationFirstTelephone","sRelationTypeName","nRelationTypeID","nRelationID"};
			string[] sParam = new string[1] {"nCustomerID"};
			string[] sValue = new string[1]{"="+nCustomerID.ToString()};

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户关系人页面层)" ,"dgdRelationBind(int nCustomerID)", "客户关系人资料数据绑定:%%%%%%%%%%%%%%%%%%%%%%%%%%%Start");
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户关系人页面层)" ,"dgdRelationBind(int nCustomerID)客户关系人资料数据绑定入口参数字段：" ,sFieldName);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户关系人页面层)" ,"dgdRelationBind(int nCustomerID)客户关系人资料数据绑定入口参数条件名：" ,sParam);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户关系人页面层)" ,"dgdRelationBind(int nCustomerID)客户关系人资料数据绑定入口参数字段条件值：" ,sValue);
			
			CALDETEC.Common.Data.CustomerRelationDetail[] CustomerRelationsArray = new CALDETEC.DataAccess.CustomerRelationDB().GetCustomerRelationInfo(sFieldName,sParam,sValue);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户关系人页面层)" ,"dgdRelationBind(int nCustomerID)客户关系人资料数据绑返回数据：" ,CustomerRelationsArray,typeof(CALDETEC.Common.Data.CustomerRelationDetail));
			
			System.Data.DataTable dt = new System.Data.DataTable();
			if(CustomerRelationsArray != null)
			{
				try
				{
					// If the conversion throws, dt stays the empty table created above, so the
					// grid binds empty and the count is 0.
					dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(CustomerRelationsArray,typeof(CALDETEC.Common.Data.CustomerRelationDetail));
				}
				catch
				{
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户关系人页面层)" ,"rConvertArraryToDataTable()","客户关系人资料数据绑定:数据转换失败！");
				}
				
				int nRowsCount = dt.Rows.Count;
				nSumRows = nRowsCount;
				// The page count is a ceiling division. Example: 23 rows with PageSize 10 gives 23
				// % 10 = 3, so 23 / 10 + 1 = 3 pages. A CurrentPageIndex of 3 or more is then
				// reset to 0. With 0 rows the page count is 0, so the index is always reset.
				int nPageCount,pageSize=dgdRelation.PageSize;
				if(nRowsCount % pageSize == 0)
					nPageCount = nRowsCount / pageSize;
				else
					nPageCount = nRowsCount / pageSize + 1;

				if(nPageCount <= dgdRelation.CurrentPageIndex || dgdRelation.CurrentPageIndex < 0)
					dgdRelation.CurrentPageIndex = 0;
				// Every rebind selects the first row of the current page. The page-change, insert
				// and delete paths rely on this to pick a record after binding.
				dgdRelation.SelectedIndex = 0;
			}
			dgdRelation.DataSource = dt;
			dgdRelation.DataBind();

			// The first cell of the selected row is read as the relation ID and is parsed only
			// after IfStrToInt accepts it.
			if (dgdRelation!=null && dgdRelation.Items.Count>0)
			{
				if (new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(dgdRelation.SelectedItem.Cells[0].Text)==true)
				{
					int nCustomerRelationID=int.Parse(dgdRelation.SelectedItem.Cells[0].Text);
					DataRefresh(nCustomerRelationID);
			
					// Records the shown relation, so a following Update or Delete acts on it.
					txtnCustomerRelationID.Text = nCustomerRelationID.ToString();
				}
			}
			else
			{
				// With no rows, the panel's text boxes are emptied so no stale record stays
				// visible.
				unClearUC();
			}


			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户关系人页面层)" ,"dgdRelationBind(int nCustomerID)", "客户关系人资料数据绑定:%%%%%%%%%%%%%%%%%%%%%%%%%%%End");

			return nSumRows;
		}
		#endregion

		#region 数据网格管理
		private void dgdRelation_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when no row is selected, and then the handler does nothing.
			if(dgdRelation.SelectedIndex != -1)
			{
				if (new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(dgdRelation.SelectedItem.Cells[0].Text)==true)
				{
					int nCustomerRelationID=int.Parse(dgdRelation.SelectedItem.Cells[0].Text);
					txtnCustomerRelationID.Text = nCustomerRelationID.ToString();
					DataRefresh(nCustomerRelationID);
				
					LockmyUC();//锁定页面
			
				}
			}
		}

		/// <summary>
		/// Rebinds at the new page index for the customer in the hidden box. Because binding
		/// selects row 0, the first record of the new page is loaded and locked. If the hidden
		/// customer ID is not an integer, the grid is not rebound.
		/// </summary>
		private void dgdRelation_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdRelation.CurrentPageIndex = e.NewPageIndex;
			if (new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(txtnCustomerID.Text)==true)
			{
				int ncustomerID=int.Parse(txtnCustomerID.Text);
				dgdRelationBind(ncustomerID);	
			}

			if (new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(dgdRelation.SelectedItem.Cells[0].Text)==true)
			{
				int nCustomerRelationID=int.Parse(dgdRelation.SelectedItem.Cells[0].Text);
				DataRefresh(nCustomerRelationID);
			
				LockmyUC();//锁定页面
			}
			
		}
		#endregion

		#region 从数据库里取资数据
		/// <summary>
		/// Loads one relation by ID and copies its fields into the panel. A null result leaves the
		/// inputs as they were. The drop-downs and radio list are matched by item value: the
		/// relation type by its numeric ID as text, and the certification by the stored name. That
		/// name is the list's nID value, because Insert and Update save SelectedItem.Value.
		/// </summary>
		public void DataRefresh(int nCustomerRelationID)
		{
			CALDETEC.Common.Data.CustomerRelationDetail CustomerRelationInfo = new CALDETEC.DataAccess.CustomerRelationDB().GetCustomerRelationInfo(nCustomerRelationID);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户关系人页面层)" ,"DataRefresh(int nCustomerRelationID)取客户关系人资返回值(^_^)：" ,CustomerRelationInfo,typeof(CALDETEC.Common.Data.CustomerRelationDetail));
			//绑定数据
			if(CustomerRelationInfo != null)
			{
				txtRelationTelephone.Text       = CustomerRelationInfo.sRelationTelephone;
				txtRelationRemark.Text          = CustomerRelationInfo.sRelationRemark;
				txtRelationName.Text            = CustomerRelationInfo.sRelationName;
				txtRelationMobile.Text          = CustomerRelationInfo.sRelationMobile;
				txtRelationFirstTelephone.Text  = CustomerRelationInfo.sRelationFirstTelephone;
				txtRelationFax.Text             = CustomerRelationInfo.sRelationFax;
				txtRelationEmail.Text           = CustomerRelationInfo.sRelationEmail;
				txtCertificationNo.Text         = CustomerRelationInfo.sRelationCertificateNo;
				ddlSelected(ddlRelationLeaderID,CustomerRelationInfo.nRelationTypeID.ToString());
				ddlSelected(ddlCertificationName,CustomerRelationInfo.sRelationCertificateName);
				rblSelected(rblRelationSex,CustomerRelationInfo.sRelationSex);		
				

			}
		
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"客户信息(客户关系人页面层)" ,"DataRefresh(int nCustomerRelationID)","取客户关系人资料:########################End");		

		}
		#endregion

		#region 记录操作
		/// <summary>
		/// Shows the panel and blanks its text boxes. The drop-downs and radio list keep their
		/// current selections.
		/// </summary>
		public void NewRecord()
		{
			//清空页面数据，以便新增操作
			pnlOprateEvents.Visible = true;
			unClearUC();
		}
	
		/// <summary>
		/// Sets the mode before unlocking and clearing, so the next Save inserts instead of
		/// overwriting the selected record.
		/// </summary>
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//执行新增操作
			txtSaveStatus.Text = "AddNew";
			unLockmyUC();
			NewRecord();
		}

		/// <summary>
		/// Any exception that escapes ButtonSave is reported only as a generic alert script written
		/// into the response.
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				ButtonSave();
			}
			catch
			{
				string strScript;
				strScript = "<script language= javascript>alert('操作错误!');</script>";
				Response.Write (strScript);
			}
		}

		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				Delete();
			}
			catch
			{
				string strScript;
				strScript = "<script language= javascript>alert('操作错误!');</script>";
				Response.Write (strScript);
			}
		}

		/// <summary>
		/// Reloads the selected row from the database, which drops any unsaved edits, before
		/// unlocking it. The mode becomes "Modify" even when the row ID is not numeric.
		/// </summary>
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//更新记录
			if (new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(dgdRelation.SelectedItem.Cells[0].Text)==true)
			{
				int nCustomerRelationID=int.Parse(dgdRelation.SelectedItem.Cells[0].Text);
			
				DataRefresh(nCustomerRelationID);//刷新
				unLockmyUC();//解锁按钮
			}
			txtSaveStatus.Text = "Modify";
		}

		/// <summary>
		/// Restores the selected record read-only. With no rows or no selection, the toolbar
		/// returns to insert mode.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//取消操作
			if(dgdRelation.SelectedIndex > -1 && dgdRelation.Items.Count > 0)
			{
				if (new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(dgdRelation.SelectedItem.Cells[0].Text)==true)
				{
					int nCustomerRelationID=int.Parse(dgdRelation.SelectedItem.Cells[0].Text);
					DataRefresh(nCustomerRelationID);
					LockmyUC();//锁定页面
				}
				else
				{
					HidedTable();
				}
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListRefresh();
			}
			else
			{
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListInsert();
			}
		}
		/// <summary>
		/// Disables only the direct children of pnlOprateEvents whose runtime type name matches
		/// exactly. Controls nested in other containers, or subclasses, are left alone.
		/// </summary>
		public void LockmyUC()
		{
			//锁定页面输入对象
			foreach(System.Web.UI.Control oControl in pnlOprateEvents.Controls)
			{
				if(oControl.GetType().Name == "TextBox")
				{
					((System.Web.UI.WebControls.TextBox)oControl).Enabled = false;
				}
				if(oControl.GetType().Name == "DropDownList")
				{
					((System.Web.UI.WebControls.DropDownList)oControl).Enabled =false;
				}
				if(oControl.GetType().Name == "RadioButtonList")
				{
					((System.Web.UI.WebControls.RadioButtonList)oControl).Enabled =false;
				}
			}
		}
		/// <summary>
		/// Mirror of LockmyUC with the same matching rules; it enables the same controls.
		/// </summary>
		public void unLockmyUC()
		{
			//解锁页面输入对象
			foreach(System.Web.UI.Control oControl in pnlOprateEvents.Controls)
			{
				if(oControl.GetType().Name == "TextBox")
				{
					((System.Web.UI.WebControls.TextBox)oControl).Enabled = true;
				}
				if(oControl.GetType().Name == "DropDownList")
				{
					((System.Web.UI.WebControls.DropDownList)oControl).Enabled =true;
				}
				if(oControl.GetType().Name == "RadioButtonList")
				{
					((System.Web.UI.WebControls.RadioButtonList)oControl).Enabled =true;
				}
			}
		}
		public void HidedTable()
		{
			//隐藏输入操作用表格
			pnlOprateEvents.Visible = false;
		}
		/// <summary>
		/// Dispatches on txtSaveStatus. An empty or unknown value, as on first load, takes the
		/// insert path.
		/// </summary>
		public void ButtonSave()
		{
			//保存资料
			string strSaveStatus = txtSaveStatus.Text.Trim();
			if (strSaveStatus=="Modify")
			{
				Update();
			}
			else
			{
				Insert();
			}
		
		}
		private void Insert()
		{
			// The method does nothing unless every validator on the page passes.
			if (this.Page.IsValid == true)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户关系人页面层）" , "Insert()新增客户关系人：" ,"============================Start");

				CALDETEC.Web.Toolkit.CheckData myCheckData = new CALDETEC.Web.Toolkit.CheckData();

				int nCompanyID = int.Parse(txtnCompanyID.Text);
				int nProjectID = int.Parse(txtnProjectID.Text);
				int nCustomerID = int.Parse(txtnCustomerID.Text);

				CALDETEC.Common.Data.CustomerRelationDetail mySaveCustomerRelation = new CALDETEC.Common.Data.CustomerRelationDetail();

				mySaveCustomerRelation.nCustomerID = nCustomerID;
				// nEntityTypeID is always 1 on this page, in both Insert and Update.
				mySaveCustomerRelation.nEntityTypeID = 1;
				mySaveCustomerRelation.nRelationTypeID = int.Parse(ddlRelationLeaderID.SelectedItem.Value);
				mySaveCustomerRelation.sRelationCertificateName = ddlCertificationName.SelectedItem.Value;
				mySaveCustomerRelation.sRelationTelephone = 		txtRelationTelephone.Text;
				mySaveCustomerRelation.sRelationRemark = 		txtRelationRemark.Text;
				mySaveCustomerRelation.sRelationName = 			txtRelationName.Text;
				mySaveCustomerRelation.sRelationMobile = 		txtRelationMobile.Text;
				mySaveCustomerRelation.sRelationFirstTelephone = 	txtRelationFirstTelephone.Text;
				mySaveCustomerRelation.sRelationFax = 		txtRelationFax.Text;
				mySaveCustomerRelation.sRelationEmail = 		txtRelationEmail.Text;
				mySaveCustomerRelation.sRelationCertificateNo = 	txtCertificationNo.Text;
				mySaveCustomerRelation.sRelationSex = 		rblRelationSex.SelectedItem.Value;

				// The operator audit data comes from the session rather than from the hidden
				// boxes. The session keys nCompanyID, nUserID, nProjectID and sOperatorCode must
				// be present.
				CALDETEC.Common.Data.OperatorDetail myOperatorDetail = new CALDETEC.Common.Data.OperatorDetail();
				myOperatorDetail.nCompanyID = int.Parse( Session["nCompanyID"].ToString() );
				myOperatorDetail.nOperatorID = int.Parse( Session["nUserID"].ToString() );
				myOperatorDetail.nProjectID = int.Parse( Session["nProjectID"].ToString() );
				myOperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString();
				myOperatorDetail.dtOperatorDate = DateTime.Now.Date;

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户关系人页面层）" , "Insert()新增客户关系人入口参数：(^_^)" , mySaveCustomerRelation,typeof(CALDETEC.Common.Data.CustomerRelationDetail));

				int nInsertResult;
				try
				{
					nInsertResult = new CALDETEC.BusinessRules.CustomerRelationMng().nInsertCustomerRelation(mySaveCustomerRelation,myOperatorDetail);
				} 
				catch
				{
					// The business call's exception is replaced by this fixed negative code, so it
					// falls into the error-lookup branch below.
					nInsertResult = -31601;//未知错误
				}
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户关系人页面层）",  "Insert()新增客户关系人返回参数：(^_^)nInsertResult=" , nInsertResult.ToString());
				// A positive result is the new relation's ID. For example, 57 rebinds the grid,
				// loads record 57 and stores 57 as the current ID. Zero or negative values are
				// error codes.
				if (nInsertResult > 0)
				{	
					//刷新数据网格资料
					dgdRelationBind(nCustomerID);
					DataRefresh(nInsertResult);
					txtnCustomerRelationID.Text = nInsertResult.ToString();
				}
				else
				{
					try
					{
						// The code is translated to a message through the error-information table.
						// If that lookup fails, a fixed alert is written instead.
						CALDETEC.Common.Data.ErrorInformationsDetail myErrorInformationInfo = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nInsertResult);
						string strScript;
						strScript = "<script language= javascript>alert('操作数据库错误：" + myErrorInformationInfo.sErrorDescription + "');</script>";
						Response.Write (strScript);
					}
					catch
					{
						string strScript;
						strScript = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
						Response.Write (strScript);
					}

				}
				// The panel is locked after both success and failure.
				LockmyUC();
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户关系人页面层）" , "Insert()新增客户关系人新增客户关系人" ,"=================================END");
			}
		}

		private void Update()
		{
			if (this.Page.IsValid == true)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户关系人页面层）" , "Update()更新客户关系人：" ,"============================Start");

				CALDETEC.Web.Toolkit.CheckData myCheckData = new CALDETEC.Web.Toolkit.CheckData();

				// The update only proceeds with an integer current relation ID.
				if( myCheckData.IfStrToInt(txtnCustomerRelationID.Text ) == true)
				{
					int nCustomerID = int.Parse( txtnCustomerID.Text );
					int nCustomerRelationID = int.Parse( txtnCustomerRelationID.Text );
					
					CALDETEC.Common.Data.CustomerRelationDetail myUpdateRelation = new CALDETEC.Common.Data.CustomerRelationDetail();
					//取单个客户关系人信息
					try
					{
						// The existing record is loaded first, so fields not on this form keep
						// their stored values and only the editable ones are overwritten. If the
						// load throws, the empty detail created above is used.
						myUpdateRelation = new CALDETEC.DataAccess.CustomerRelationDB().GetCustomerRelationInfo(nCustomerRelationID);
						CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户关系人页面层）" ,"GetCustomerRelationsInfo()取客户关系人返回值(^_^)：" ,myUpdateRelation,typeof(CALDETEC.Common.Data.CustomerRelationDetail));
					}
					catch
					{

						CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户关系人页面层）" ,"GetCustomerRelationInfo()" ,"取客户关系人返回操作错误！");
	
					}

					myUpdateRelation.nEntityTypeID = 1;
					myUpdateRelation.nRelationTypeID = int.Parse(ddlRelationLeaderID.SelectedItem.Value);
					myUpdateRelation.sRelationCertificateName = ddlCertificationName.SelectedItem.Value;
					myUpdateRelation.sRelationTelephone = 		txtRelationTelephone.Text;
					myUpdateRelation.sRelationRemark = 		txtRelationRemark.Text;
					myUpdateRelation.sRelationName = 			txtRelationName.Text;
					myUpdateRelation.sRelationMobile = 		txtRelationMobile.Text;
					myUpdateRelation.sRelationFirstTelephone = 	txtRelationFirstTelephone.Text;
					myUpdateRelation.sRelationFax = 		txtRelationFax.Text;
					myUpdateRelation.sRelationEmail = 		txtRelationEmail.Text;
					myUpdateRelation.sRelationCertificateNo = 	txtCertificationNo.Text;
					myUpdateRelation.sRelationSex = 		rblRelationSex.SelectedItem.Value;

					CALDETEC.Common.Data.OperatorDetail myOperatorDetail = new CALDETEC.Common.Data.OperatorDetail();
					myOperatorDetail.nCompanyID = int.Parse( Session["nCompanyID"].ToString() );
					myOperatorDetail.nOperatorID = int.Parse( Session["nUserID"].ToString() );
					myOperatorDetail.nProjectID = int.Parse( Session["nProjectID"].ToString() );
					myOperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString();
					myOperatorDetail.dtOperatorDate = DateTime.Now.Date;

					CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户关系人页面层）" , "Update()更新客户关系人入口参数：(^_^)" , myUpdateRelation,typeof(CALDETEC.Common.Data.CustomerRelationDetail));

					int nUpdateResult;
					try
					{
						nUpdateResult = new CALDETEC.BusinessRules.CustomerRelationMng().nUpdateCustomerRelation(myUpdateRelation,myOperatorDetail);
					} 
					catch
					{
						nUpdateResult = -31602;//未知错误
					}
					// Update reports success as 0, unlike Insert, where a positive result means
					// success.
					if (nUpdateResult == 0)
					{
						//刷新数据
						DataRefresh(nCustomerRelationID);
						//刷新数据网格资料
						dgdRelationBind(nCustomerID);
					}
					else
					{
						try
						{
							CALDETEC.Common.Data.ErrorInformationsDetail myErrorInformationInfo = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nUpdateResult);
							string strScript;
							strScript = "<script language= javascript>alert('操作数据库错误：" + myErrorInformationInfo.sErrorDescription + "');</script>";
							Response.Write (strScript);
						}
						catch
						{
							string strScript;
							strScript = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
							Response.Write (strScript);
						}

					}
					
				}
				// The lock is reached even when the ID check above failed.
				LockmyUC();
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户关系人页面层）" , "Update()更新客户关系人" ,"=================================END");

			}
		}

		/// <summary>
		/// Deletes the current relation. It needs a numeric ID in txtnCustomerRelationID and does
		/// nothing otherwise.
		/// </summary>
		public void Delete()
		{
			if (new CALDETEC.Web.Toolkit.CheckData().IfStrToInt(txtnCustomerRelationID.Text)==true)
			{
				int nCustomerID =		int.Parse(txtnCustomerID.Text);
				int nCustomerRelationID = int.Parse(txtnCustomerRelationID.Text);
				int nCompanyID = 		int.Parse(txtnCompanyID.Text);
				int nProjectID = 		int.Parse(txtnProjectID.Text);

				CALDETEC.Common.Data.OperatorDetail myOperatorDetail = new CALDETEC.Common.Data.OperatorDetail();
				myOperatorDetail.nCompanyID = int.Parse( Session["nCompanyID"].ToString() );
				myOperatorDetail.nOperatorID = int.Parse( Session["nUserID"].ToString() );
				myOperatorDetail.nProjectID = int.Parse( Session["nProjectID"].ToString() );
				myOperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString();
				myOperatorDetail.dtOperatorDate = DateTime.Now.Date;

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户关系人页面层）" , "Delete()" ,"****************************Start");
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户关系人页面层）" , "Delete()入口参数" ,"nCustomerID=" + nCustomerID.ToString());


				int nDeleteResult;
				try
				{
					nDeleteResult = new CALDETEC.BusinessRules.CustomerRelationMng().nDeleteCustomerRelation(nCustomerRelationID,myOperatorDetail);
				} 
				catch
				{
					nDeleteResult = -31603;//未知错误
				}

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户关系人页面层）" , "Delete()返回结果：" ,"nDeleteResult=" + nDeleteResult.ToString());

				// On success the grid is rebound, and that selects the first remaining row and
				// refreshes its details and the current ID.
				if (nDeleteResult == 0)
				{
					//刷新数据网格资料
					dgdRelationBind(nCustomerID);
				}
				else
				{
					try
					{
						CALDETEC.Common.Data.ErrorInformationsDetail myErrorInformationInfo = new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nDeleteResult);
						string strScript;
						strScript = "<script language= javascript>alert('操作数据库错误：" + myErrorInformationInfo.sErrorDescription + "');</script>";
						Response.Write (strScript);
					}
					catch
					{
						string strScript;
						strScript = "<script language= javascript>alert('调用GetErrorInformationsInfo()错误!');</script>";
						Response.Write (strScript);
					}

				}
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）" , "Delete()" ,"****************************END");
			}
		}
		#endregion
	
		#region 页面操作方法
		/// <summary>
		/// Binds a drop-down from a runtime-parameter query with nID as the value and
		/// sParameterValue as the text. An empty or null result shows a single "no data" row with
		/// value -1.
		/// </summary>
		private void ListDropdownList(System.Web.UI.WebControls.DropDownList ddlObject,string[] sQueryContent,string[] sParamName,string[] sParamValue)
		{
			CALDETEC.Common.Data.RunTimeParameterDetail[] ListArray = new CALDETEC.DataAccess.RunTimeParameterDB().GetRunTimeParameterInfo(sQueryContent,sParamName,sParamValue);
			if(ListArray != null)
			{
				System.Data.DataTable dt = new System.Data.DataTable();
				dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(ListArray,typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
				if(dt.Rows.Count == 0)
				{
				
					//当数据为NULL时显示默认行
					System.Data.DataRow dr;
					dr = dt.NewRow();
					dr["nID"] = "-1";
					dr["sParameterValue"] = "没有数据";
					dt.Rows.InsertAt(dr,0);
				}
				ddlObject.DataValueField = "nID";
				ddlObject.DataTextField = "sParameterValue";
				ddlObject.DataSource = dt;
				ddlObject.DataBind();
			}
			else
			{
				// A null result has no table to reuse, so the two bound columns are created by
				// hand before the placeholder row is added.
				System.Data.DataTable dt = new System.Data.DataTable();
				dt.Columns.Add(new System.Data.DataColumn("nID",typeof(int)));
				dt.Columns.Add(new System.Data.DataColumn("sParameterValue",typeof(string)));
				//当数据为NULL时显示默认行
				System.Data.DataRow dr;
				dr = dt.NewRow();
				dr["nID"] = "-1";
				dr["sParameterValue"] = "没有数据";
				dt.Rows.InsertAt(dr,0);
				ddlObject.DataValueField = "nID";
				ddlObject.DataTextField = "sParameterValue";
				ddlObject.DataSource = dt;
				ddlObject.DataBind();
			}
		}
		/// <summary>
		/// Selects the item whose value equals ID. An empty ID or no match leaves the current
		/// selection unchanged.
		/// </summary>
		private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlObject,string ID)
		{
			//将数据从数据库到数据的ID转化为值显示在网面上==根据ID显示所在项
			if(ID!="")
			{
				for(int i = 0;i < ddlObject.Items.Count;i++)
				{
					if(ID == ddlObject.Items[i].Value.ToString())
					{
						// Clearing the old selection first keeps exactly one item selected, which
						// a DropDownList requires when it renders.
						ddlObject.SelectedIndex = -1;
						ddlObject.Items[i].Selected = true;
						break;
					}
				}
			}
		}
		/// <summary>
		/// Blanks only text boxes that are direct children of the panel. Lists and radio buttons
		/// are untouched.
		/// </summary>
		public void unClearUC()
		{
			//清空页面输入对象
			foreach(System.Web.UI.Control oControl in pnlOprateEvents.Controls)
			{
				if(oControl.GetType().Name == "TextBox")
				{
					((System.Web.UI.WebControls.TextBox)oControl).Text = "";
				}
			}
		}
		private void ListRunTimeParame(System.Web.UI.WebControls.DropDownList ddlObject,string sParameterName)
		{
			//绑定单值列表框
			string[] sFieldName = new string[2] {"nID","sParameterValue"};
			string[] sParam   = new string[1] {"sParameterName"};
			// The parameter name is wrapped in quotes for the condition. For example,
			// "Certification" becomes "='Certification'".
			string[] sValue   = new string[1] {"='" + sParameterName + "'"};

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）" , "ListRunTimeParame()" ,sParam);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）" , "ListRunTimeParame()" ,sFieldName);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）" , "ListRunTimeParame()" ,sValue);

			CALDETEC.Common.Data.RunTimeParameterDetail[] objArray = new CALDETEC.DataAccess.RunTimeParameterDB().GetRunTimeParameterInfo(sFieldName,sParam,sValue);
			if(objArray != null)
			{
				System.Data.DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(objArray,typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
			
				if(dt.Rows.Count == 0)
				{
					//当数据表为空时显示默认行
					System.Data.DataRow dr;
					dr = dt.NewRow();
					// Here the placeholder value is 0, whereas ListDropdownList uses -1.
					dr["nID"] = "0";
					dr["sParameterValue"] = "没有数据";
					dt.Rows.InsertAt(dr,0);
				}
				ddlObject.DataTextField = "sParameterValue";
				ddlObject.DataValueField = "nID";
				ddlObject.DataSource = dt;
				ddlObject.DataBind();
			}
			else
			{
				System.Data.DataTable dt = new System.Data.DataTable();
				dt.Columns.Add(new System.Data.DataColumn("nID",typeof(int)));
				dt.Columns.Add(new System.Data.DataColumn("sParameterValue",typeof(string)));
				//当数据表为空时显示默认行
				System.Data.DataRow dr;
				dr = dt.NewRow();
				dr["nID"] = "0";
				dr["sParameterValue"] = "没有数据";
				dt.Rows.InsertAt(dr,0);
				ddlObject.DataTextField = "sParameterValue";
				ddlObject.DataValueField = "nID";
				ddlObject.DataSource = dt;
				ddlObject.DataBind();
			}
		}
		/// <summary>
		/// Same matching as ddlSelected, applied to the sex radio list by item value.
		/// </summary>
		private void rblSelected(System.Web.UI.WebControls.RadioButtonList rblObject,string ID)
		{
			//将数据从数据库到数据的ID转化为值显示在网面上==根据ID显示所在项
			if(ID!="")
			{
				for(int i = 0;i < rblObject.Items.Count;i++)
				{
					if(ID == rblObject.Items[i].Value.ToString())
					{
						rblObject.SelectedIndex = -1;
						rblObject.Items[i].Selected = true;
						break;
					}
				}
			}
		}

		#endregion
	}
}
