/*
 * Manages marketing activities for one entity, either a company (type "1") or a project (type
 * "2"). The entity's ID, type and name sit in hidden text boxes that survive postbacks and are
 * read by every handler. The grid lists the activities filtered by that entity ID; the selected
 * row's first cell is passed to the UCMArkrtingActivity control, which shows it locked. The
 * UCButtonList buttons wired in OnInit insert, update, save, delete or cancel through that
 * control. A separate customer panel replaces the marketing panel while customers are picked, and
 * the checked customers are handed back to the activity control.
 */
namespace CALDETEC.Web.MarketingManage
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Common.Constant;
	using CALDETEC.Common.Data;
	using CALDETEC.Common.Debug;
	using CALDETEC.Common;
	using CALDETEC.DataAccess;
	using CALDETEC.BusinessRules;
	using CALDETEC.Web.Include;
	using CALDETEC.Web.WorkFlow;
	/// <summary>
	/// 营销活动。
	/// </summary>
	public class MarketingActivity : PageBase
	{

	
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.DataGrid dgdMarketingActivity;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		/// <summary>
		/// Public, unlike the other controls, so code outside the page can reach the activity
		/// editor directly.
		/// </summary>
		public UCMArkrtingActivity myUCMarkrtingActivity;
		protected System.Web.UI.WebControls.RadioButton rbtCompany;
		protected System.Web.UI.WebControls.DropDownList ddlCompany;
		protected System.Web.UI.WebControls.RadioButton rbtProject;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		/// <summary>
		/// Holds the current entity ID; dgdMarketingActivityBind and the handlers parse it with
		/// int.Parse, so it must always contain a number.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnEntityID;
		protected System.Web.UI.WebControls.TextBox txtnEntityType;
		protected System.Web.UI.WebControls.TextBox txtEntityName;
		protected System.Web.UI.WebControls.DataGrid dgdCustomerInfo;
		protected System.Web.UI.WebControls.Panel pnlCustomer;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div3;
		protected System.Web.UI.WebControls.Panel pnlMarkting;
		protected System.Web.UI.WebControls.CheckBox chkSelectAll;
		protected System.Web.UI.WebControls.ImageButton ibtSubmit;
		protected CALDETEC.Web.Include.UCButtonList myUCButtonList;

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);//初始化页面
			
			//营销活动参数设置
			myUCButtonList.ibtInsert.Click+=new ImageClickEventHandler(ibtInsert_Click);
			myUCButtonList.ibtSave.Click+=new ImageClickEventHandler(ibtSave_Click);
			myUCButtonList.ibtDelete.Click+=new ImageClickEventHandler(ibtDelete_Click);
			myUCButtonList.ibtCancel.Click+=new ImageClickEventHandler(ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click+=new ImageClickEventHandler(ibtUpdate_Click);

		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.rbtCompany.CheckedChanged += new System.EventHandler(this.rbtCompany_CheckedChanged);
			this.rbtProject.CheckedChanged += new System.EventHandler(this.rbtProject_CheckedChanged);
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.dgdMarketingActivity.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdMarketingActivity_PageIndexChanged);
			this.dgdMarketingActivity.SelectedIndexChanged += new System.EventHandler(this.dgdMarketingActivity_SelectedIndexChanged);
			this.dgdCustomerInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdCustomerInfo_PageIndexChanged);
			this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
			this.ibtSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region//页面加载部分
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				GetAndSetParameter();
			}		
		}
		/// <summary>
		/// 初始化参数
		/// </summary>
		private void GetAndSetParameter()
		{
			int nCompanyID=0;
			//获取公司ID
			if(Request.Params["nCompanyID"]!=null&&Request.Params["nCompanyID"].Trim()!="")
				nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID=int.Parse(Session["nCompanyID"].ToString());
	
			// Must come before the grid bind: ddlCompanyBind writes the company ID into
			// txtnEntityID, which the next line reads, so the page opens in company mode.
			ddlCompanyBind(nCompanyID);
			ddlProjectBind(nCompanyID);
			dgdMarketingActivityBind(int.Parse(txtnEntityID.Text));

		}
		/// <summary>
		/// 公司所有项目绑定
		/// </summary>
		/// <param name="nCompanyID"></param>
		private void ddlProjectBind(int nCompanyID)
		{
			//判断用户是否有权限查看该项目
			int nRoleID = 0;
			// If the session has no usable role, nRoleID stays 0, the value is logged, and the
			// project query runs with role 0.
			try
			{
				nRoleID = int.Parse(Session["nRoleID"].ToString());
			}
			catch
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,nRoleID.ToString());
			}
			DataTable dt;			 			
			//获取项目信息数据库操作类
			RealtyProjectsDB ProjectsDB=new RealtyProjectsDB();
			dt=ProjectsDB.GetProjects(nCompanyID,nRoleID);				  			
			//如果没有记录则插入一条空记录
			if(dt.Rows.Count==0)
			{
				DataRow dr;
				dr = dt.NewRow();
				dr["ProjectID"] = "0";
				dr["ProjectName"] = "没有项目";
				dt.Rows.InsertAt(dr,0);
			}
			ddlProject.DataValueField="ProjectID";
			ddlProject.DataTextField="ProjectName";
			ddlProject.DataSource=dt;
			ddlProject.DataBind();
		}
		/// <summary>
		/// 根据项目公司ID获取公司名称
		/// </summary>
		/// <param name="nCompanyID"></param>
		private void ddlCompanyBind(int nCompanyID)
		{
			string sCompanyName="";
			CompaniesDB companyDB=new CompaniesDB();
			CompaniesDetail com=companyDB.GetCompaniesInfo(nCompanyID);
			sCompanyName=com.sCompanyName;
			ddlCompany.Items.Clear();
			ddlCompany.Items.Add(sCompanyName);
			// The company list always has exactly one item, whose value is the company ID.
			ddlCompany.Items[0].Value=nCompanyID.ToString();

			// Puts the page into company mode: only the company list is enabled, and the entity
			// fields describe the company.
			ddlCompany.Enabled=true;
			ddlProject.Enabled=false;
			rbtCompany.Checked=true;
			rbtProject.Checked=false;

			txtnEntityID.Text=nCompanyID.ToString();
			txtnEntityType.Text="1";
			txtEntityName.Text=sCompanyName;
		}
	
		/// <summary>
		/// 数据绑定
		/// </summary>
		/// <param name="nID"></param>
		private void dgdMarketingActivityBind(int nID)
		{
			string[] sColumnArr = { "nMarkingActivityID",
									  "sMarkingActivityTopic",
									  "dtBeginDate"
									  };
			string[] sConditionColumnArr = { "nEntityID"
											  };							  
			// Condition values are paired with the condition columns by index, each as operator
			// plus value; for ID 12 the filter is nEntityID "=12".
			string[] sConditionValueArr = { "=" + nID.ToString()
											 };
			TraceDebug.nWriteLog(0,
				"项目设置(页面层)","ProjectManage/dgdProjectBind()营销活动数据绑定","*************************************************Start");
			TraceDebug.nWriteLog(3,"营销管理（价格管理页面层）","GetMarketingActivityInfo()营销活动数据绑定入口参数字段名称：",sColumnArr);
			TraceDebug.nWriteLog(3,"营销管理（价格管理页面层）","GetMarketingActivityInfo()营销活动数据绑定入口参数条件名称：",sConditionColumnArr);
			TraceDebug.nWriteLog(3,"营销管理（价格管理页面层）","GetMarketingActivityInfo()营销活动数据绑定入口参数条件值：",sConditionValueArr);
			//获得营销活动数据
			CALDETEC.DataAccess.MarketingActivityDB MarkettingActivityDB = new MarketingActivityDB();
			CALDETEC.Common.Data.MarketingActivityDetail[] MarkettingActivityArr 
				= MarkettingActivityDB.GetMarketingActivityInfo(sColumnArr,sConditionColumnArr,sConditionValueArr);
			TraceDebug.nWriteLog(3,
				"营销管理(价格管理页面层)","GetMarketingActivityInfo()取营销活动数据返回参数：",MarkettingActivityArr,typeof(MarketingActivityDetail));
			System.Data.DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(MarkettingActivityArr,typeof(MarketingActivityDetail));

			//页面数据绑定
			int nRowsCount = dt.Rows.Count;
			int nPageCount;
			int nPageSize = dgdMarketingActivity.PageSize;
			// Rounds the page count up; 0 rows give 0 pages, and the check below then sets the
			// index back to 0.
			if(nRowsCount%nPageSize==0)
				nPageCount = nRowsCount/nPageSize;
			else
				nPageCount = nRowsCount/nPageSize +1;

			if(nPageCount <= dgdMarketingActivity.CurrentPageIndex || dgdMarketingActivity.CurrentPageIndex<0)
				dgdMarketingActivity.CurrentPageIndex = 0;

			// When paging is on, the selection is checked against the rows on the current page
			// only. For example, with a page size of 10 and 25 rows, page index 2 holds min(10,
			// 25-20) = 5 rows, so a selected index of 7 falls back to 0.
			if(dgdMarketingActivity.SelectedIndex == -1 || dgdMarketingActivity.SelectedIndex >= (dgdMarketingActivity.AllowPaging ? Math.Min(nPageSize, nRowsCount - dgdMarketingActivity.CurrentPageIndex*nPageSize) : nRowsCount))
				dgdMarketingActivity.SelectedIndex = 0;

			dgdMarketingActivity.DataSource = dt;
			dgdMarketingActivity.DataBind();
			//首张明细表显示
			if(nRowsCount>0)
			{
				// Parses the selected row's first cell as the activity ID; this relies on the
				// grid's column order.
				int nTemp=int.Parse(dgdMarketingActivity.SelectedItem.Cells[0].Text);
				string sEntityType;
				string sEntityName;
				int nEntityID;
				sEntityType=txtnEntityType.Text;
				sEntityName=txtEntityName.Text;
				nEntityID=int.Parse(txtnEntityID.Text);
				myUCMarkrtingActivity.DataRefash(nTemp,nEntityID,sEntityType,sEntityName);
				myUCMarkrtingActivity.LockmyUC();
				myUCMarkrtingActivity.DisplayData();
				myUCButtonList.Visible=true;
				myUCButtonList.ibtListRefresh();
			}
			else
			{//没有数据时初始化
				// With no activities, the detail area is hidden and the buttons are put into their
				// insert state.
				myUCMarkrtingActivity.HidedData();
				myUCButtonList.ibtListInsert();
			}
			TraceDebug.nWriteLog(0,
				"项目设置(页面层)","ProjectManage/dgdProjectBind()营销活动数据绑定","*************************************************End");
		}
		#endregion
		#region//页面事件及方法

		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Switches the entity to the chosen project (type "2") before rebinding, so later
			// handlers see the project.
			txtnEntityID.Text=ddlProject.SelectedItem.Value;
			txtnEntityType.Text="2";
			txtEntityName.Text=ddlProject.SelectedItem.Text;
			dgdMarketingActivityBind(int.Parse(ddlProject.SelectedItem.Value));

		}
		private void dgdMarketingActivity_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdMarketingActivity.CurrentPageIndex = e.NewPageIndex;  
			// The bind above already loads the selected activity when rows exist; the empty catch
			// below swallows failures from this second load, such as a missing selected row.
			dgdMarketingActivityBind(int.Parse(txtnEntityID.Text));
			string sEntityType;
			string sEntityName;
			int    nEntityID;
			sEntityType=txtnEntityType.Text;
			sEntityName=txtEntityName.Text;
			nEntityID=int.Parse(txtnEntityID.Text);
			try
			{
				int nTemp=int.Parse(dgdMarketingActivity.SelectedItem.Cells[0].Text);
				myUCMarkrtingActivity.DataRefash(nTemp,nEntityID,sEntityType,sEntityName);
				myUCMarkrtingActivity.LockmyUC();
				myUCButtonList.ibtListRefresh();
			}
			catch
			{
			}

		}

		private void dgdMarketingActivity_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The detail is reloaded with the entity values from the hidden boxes, then locked
			// until Update unlocks it.
			int nTemp=int.Parse(dgdMarketingActivity.SelectedItem.Cells[0].Text);
			string sEntityType;
			string sEntityName;
			int nEntityID;
			sEntityType=txtnEntityType.Text;
			sEntityName=txtEntityName.Text;
			nEntityID=int.Parse(txtnEntityID.Text);
			myUCMarkrtingActivity.DataRefash(nTemp,nEntityID,sEntityType,sEntityName);
			myUCMarkrtingActivity.LockmyUC();
			myUCButtonList.ibtListRefresh();
		}

		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sEntityType;
			string sEntityName;
			int nEntityID;
			sEntityType=txtnEntityType.Text;
			sEntityName=txtEntityName.Text;
			nEntityID=int.Parse(txtnEntityID.Text);
			//营销活动数据区解锁
			myUCMarkrtingActivity.unLockmyUC();
			myUCMarkrtingActivity.DisplayData();
			myUCMarkrtingActivity.NewRecord(sEntityType,sEntityName,nEntityID);
		}

		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.myUCMarkrtingActivity.ButtonSave();
		}

		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			myUCMarkrtingActivity.Delete();

		}

		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Only unlocks the editor for the current record; saving is left to the Save button.
			myUCMarkrtingActivity.unLockmyUC();
		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				// Cancel reloads the selected activity and locks it again; when there is no
				// selected row or the parse fails, the catch switches the buttons to insert mode
				// instead.
				int nTemp=int.Parse(dgdMarketingActivity.SelectedItem.Cells[0].Text);
				string sEntityType;
				string sEntityName;
				int nEntityID;
				sEntityType=txtnEntityType.Text;
				sEntityName=txtEntityName.Text;
				nEntityID=int.Parse(txtnEntityID.Text);
				myUCMarkrtingActivity.DataRefash(nTemp,nEntityID,sEntityType,sEntityName);	
				myUCMarkrtingActivity.LockmyUC();
				myUCButtonList.ibtListRefresh();
			}
			catch
			{
				myUCButtonList.ibtListInsert();
			}
		}

		/// <summary>
		/// Public entry point that rebinds the activity grid for the given entity ID.
		/// </summary>
		public void RefrashDataGridBind(int nID)
		{
			dgdMarketingActivityBind(nID);
		}

		private void rbtCompany_CheckedChanged(object sender, System.EventArgs e)
		{
			ddlCompany.Enabled=true;
			ddlProject.Enabled=false;
			rbtCompany.Checked=true;
			rbtProject.Checked=false;

			// Returning to company mode reads the company list's single item back into the entity
			// fields.
			txtnEntityID.Text=ddlCompany.SelectedItem.Value;
			txtnEntityType.Text="1";
			txtEntityName.Text=ddlCompany.SelectedItem.Text;
			dgdMarketingActivityBind(int.Parse(ddlCompany.SelectedItem.Value));
			
		}

		private void rbtProject_CheckedChanged(object sender, System.EventArgs e)
		{
			ddlCompany.Enabled=false;
			ddlProject.Enabled=true;			
			rbtCompany.Checked=false;
			rbtProject.Checked=true;
			string sEntityType="2";
			string sEntityName=ddlProject.SelectedItem.Text;
			// Uses the project list's current item, which may be the placeholder with ID 0.
			int nEntityID=int.Parse(ddlProject.SelectedItem.Value);
			txtnEntityID.Text=nEntityID.ToString();
			txtnEntityType.Text=sEntityType;
			txtEntityName.Text=sEntityName;
			dgdMarketingActivityBind(int.Parse(ddlProject.SelectedItem.Value));						

		}

		/// <summary>
		/// 参与营销方案的客户
		/// </summary>
		/// <param name="nProjectID"></param>
		/// <returns></returns>
		public int CustomerInfobinding(int nProjectID)
		{
			
			string[] sColArr={"nCustomerID","nEntityTypeID","sName","sTelephone","sWorkshopName","sOperatorName","dtContactDate"};
			string[] sWhereColArr;
			string[] sLinkValueArr;
			// An ID of -1 drops the project filter; the status condition is repeated so that both
			// arrays still have two entries paired by index.
			if(nProjectID==-1)
			{
				sWhereColArr = new string[]{"nAvailableStatus","nAvailableStatus"};
				sLinkValueArr = new string[]{"=1","=1"};
			}
			else
			{
				sWhereColArr = new string[]{"nProjectID","nAvailableStatus"};
				sLinkValueArr = new string[]{"="+nProjectID.ToString(),"=1"};
			}
			CustomersDB customersDB=new CustomersDB();			
			int nReturn;
			CustomersDetail[] customers=customersDB.GetCustomersInfo(sColArr,sWhereColArr,sLinkValueArr);
			DataTable dt=new DataTable();
			dt=ArraryToDataTable.rConvertArraryToDataTable(customers,typeof(CustomersDetail));
			int nRowsCount = dt.Rows.Count;
			//记录数
			nReturn=nRowsCount;
			int nPageCount;
			int nPageSize = dgdCustomerInfo.PageSize;
			if(nRowsCount%nPageSize==0)
				nPageCount = nRowsCount/nPageSize;
			else
				nPageCount = nRowsCount/nPageSize +1;

			if(nPageCount <= dgdCustomerInfo.CurrentPageIndex || dgdCustomerInfo.CurrentPageIndex<0)
				dgdCustomerInfo.CurrentPageIndex = 0;

			if(dgdCustomerInfo.SelectedIndex == -1 || dgdCustomerInfo.SelectedIndex >= nRowsCount)
				dgdCustomerInfo.SelectedIndex = 0;

			dgdCustomerInfo.DataSource = dt;
			dgdCustomerInfo.DataBind();
			// Swaps the panels so that the customer picker replaces the activity view;
			// ibtSubmit_Click swaps them back.
			pnlCustomer.Visible=true;
			pnlMarkting.Visible=false;
			return 	nReturn;
		}
		
		/// <summary>
		/// 点击确定选择客户参与活动点击后，向父窗体传值
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlCustomer.Visible=false;
			pnlMarkting.Visible=true;
			string sCheckboxValue="";
			string sEntityValue="";
			string sNmaeValue="";
			// DataGrid.Items holds only the rows of the current page, so ticks on other pages are
			// not collected.
			foreach(DataGridItem dgi in dgdCustomerInfo.Items)
			{	
				//取得CheckBox对象,此行根据CheckBox所在的位置而定
				CheckBox chk=(CheckBox)(dgi).FindControl("chkData");
				//测试CheckBox是否被选中
				if(chk.Checked == true)
				{
					// Cell 1 supplies the customer ID and cell 2 the name, and each ticked row
					// adds entity type "1". For example, ticked rows 5 and 9 give "5,9", "1,1" and
					// their names.
					sCheckboxValue+=dgi.Cells[1].Text+",";
					sEntityValue+="1,";
					sNmaeValue+=dgi.Cells[2].Text+",";
				}
			}
			// Strips the trailing comma; with nothing ticked, each string stays empty and is
			// passed on as empty.
			if(sCheckboxValue.Length>1)
				sCheckboxValue=sCheckboxValue.Substring(0,sCheckboxValue.Length-1);
			if(sEntityValue.Length>1)
				sEntityValue=sEntityValue.Substring(0,sEntityValue.Length-1);
			if(sNmaeValue.Length>1)
				sNmaeValue=sNmaeValue.Substring(0,sNmaeValue.Length-1);
			//赋回给营销活动对象，点击保存，保存所有参与营销活动的客户ID
			myUCMarkrtingActivity.SelectCustomer(sCheckboxValue,sEntityValue,sNmaeValue);

		}
		private void dgdCustomerInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.dgdCustomerInfo.CurrentPageIndex = e.NewPageIndex;
			// Customer paging always rebinds with the project currently selected in ddlProject.
			int nTem=int.Parse(ddlProject.SelectedItem.Value);
			this.CustomerInfobinding(nTem);
		}
		/// <summary>
		/// 全选和全不选
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{

			// Sets every chkData box on the current page to match the select-all box; rows on
			// other pages are not touched.
			if(this.chkSelectAll.Checked)
			{
				foreach(DataGridItem dgi in dgdCustomerInfo.Items)
				{	
					//取得CheckBox对象,此处chkData根据CheckBox所在的位置而定
					CheckBox chk=(CheckBox)(dgi).FindControl("chkData");
					chk.Checked=true;						
				}
			}
			else
			{
				foreach(DataGridItem dgi in dgdCustomerInfo.Items)
				{	
					//取得CheckBox对象,此处chkData根据CheckBox所在的位置而定
					CheckBox chk=(CheckBox)(dgi).FindControl("chkData");
					chk.Checked=false;						
				}
			}		
		}

		#endregion

	}
}
