/*
 * Runs a page for browsing and editing user records: a company grid filters a paged user grid, and
 * the selected user row fills a detail form that stays read-only until Insert or Update is
 * pressed. A full refresh runs PageRefresh, which fills the company drop-down, then CompanyBind,
 * then UserBind, and UserBind ends in UserDisplay, so the detail fields always follow the grid's
 * selected row. The txtStatus box carries the pending mode ("Insert" or "Update") across the
 * postback to ibtSave_Click, which chooses insert or update from it. A negative result from a
 * database call is turned into a browser alert through the error-information table.
 */
using System; 
using System.Data;
using System.Web;
using System.Web.UI.WebControls;

using CALDETEC.Common;
using CALDETEC.Web.Toolkit;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;

namespace CALDETEC.Web.SystemAdministrate
{
	/// <summary>
	/// 功能描述：用户管理。 
	/// </summary>
	 	 
    public class UserManage: PageBase
	{
		/// <summary>
		/// Shared toolbar control; OnInit wires its Insert, Save, Delete, Cancel and Update buttons
		/// to this page's handlers.
		/// </summary>
		public Web.Include.UCButtonList myUCButtonList; 
		
		#region 浏览器生成代码
		protected System.Web.UI.WebControls.DataGrid dgdUser;		
		protected System.Web.UI.WebControls.Label lblnUserID;		
		protected System.Web.UI.WebControls.TextBox txtnUserID;		
		protected System.Web.UI.WebControls.Label lblsUserCode;		
		protected System.Web.UI.WebControls.Label lblsName;		
		protected System.Web.UI.WebControls.TextBox txtsUserCode;		
		protected System.Web.UI.WebControls.TextBox txtsName;		
		protected System.Web.UI.WebControls.Label lblsPassword;		
		protected System.Web.UI.WebControls.TextBox txtsPassword;		
		protected System.Web.UI.WebControls.Label lblsEMailAddress;		
		protected System.Web.UI.WebControls.TextBox txtsEMailAddress;		
		protected System.Web.UI.WebControls.Label lblsPosition;		
		protected System.Web.UI.WebControls.TextBox txtsPosition;		
		protected System.Web.UI.WebControls.Label lblsDuty;		
		protected System.Web.UI.WebControls.TextBox txtsDuty;		
		protected System.Web.UI.WebControls.Label lblnWorkGradeID;		
		protected System.Web.UI.WebControls.Label lblsCreateDate; 		
		protected System.Web.UI.WebControls.TextBox txtsCreateDate;
		protected System.Web.UI.WebControls.TextBox txtStatus; 		
		protected System.Web.UI.WebControls.DropDownList ddlsProjectName; 		
		protected System.Web.UI.WebControls.DropDownList ddlsCompanyName; 		
		protected System.Web.UI.WebControls.Label lblsProjectName; 		
		protected System.Web.UI.WebControls.Label lblsCompanyName;
		protected System.Web.UI.WebControls.DataGrid dgdCompany; 	
		protected System.Web.UI.WebControls.CheckBox chkDisplayAll;		
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvsUserCode;		
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvsName;		
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvsPassword;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1; 		
		protected System.Web.UI.WebControls.ImageButton ibtSearch; 		
		protected System.Web.UI.WebControls.TextBox txtName;		
		protected System.Web.UI.WebControls.DropDownList ddlnWorkGrade;
		#endregion

		#region 页面初始化
		/// <summary>
		/// Binds only on the first request; on postbacks the controls are left as restored, and the
		/// event handlers decide what to rebind.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{ 
			if(!this.Page.IsPostBack) 
				PageRefresh();		
		}

		protected override void OnInit(EventArgs e) 
		{	
			// Control events are wired before base.OnInit so the Load handler is attached before
			// Load can fire.
			InitializeComponent();
			base.OnInit(e);				
			// 创建页面菜单		
			CALDETEC_PageInit(this);			
			// Toolbar clicks route to this page's handlers; myUCButtonList must be non-null by
			// this point, or OnInit throws.
			myUCButtonList.ibtInsert.Click	+= new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			myUCButtonList.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			myUCButtonList.ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			myUCButtonList.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
		}	
		
		private void InitializeComponent()
		{						
			this.chkDisplayAll.CheckedChanged += new System.EventHandler(this.chkDisplayAll_CheckedChanged);
			this.dgdCompany.SelectedIndexChanged += new System.EventHandler(this.dgdCompany_SelectedIndexChanged);
			this.ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearch_Click);
			this.dgdUser.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdUser_PageIndexChanged);
			this.dgdUser.SelectedIndexChanged += new System.EventHandler(this.dgdUser_SelectedIndexChanged);
			this.ddlsCompanyName.SelectedIndexChanged += new System.EventHandler(this.ddlsCompanyName_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion
		
		#region 公共方法和过程
		/// <summary>
		/// 系统已登陆条件下的页面刷新
		/// </summary>
		private void PageRefresh()
		{					
			//显示公司名称			 			
			CompaniesDetail[] objCompaniesDetail = new CompaniesDB().GetCompaniesInfo("*","","");
			// The array is converted to a DataTable so the drop-down can bind by column name; the
			// two field names below must match columns produced from CompaniesDetail.
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(objCompaniesDetail
				,typeof(CompaniesDetail));
			ddlsCompanyName.DataTextField = "sCompanyName";
			ddlsCompanyName.DataValueField = "nCompanyID";	
			ddlsCompanyName.DataSource = dt;
			ddlsCompanyName.DataBind();
			// Order matters: CompanyBind runs first so dgdCompany has a selected row, which
			// UserBind reads to filter users.
			CompanyBind();
			UserBind();

		}
		private void UserBind()
		{
			// Loads either every user or only those of the company selected in dgdCompany, binds
			// them to the paged grid, keeps the page and selection indices in range, then shows
			// the selected user's details.
			UsersDetail[] users = null;
            if(chkDisplayAll.Checked)
			{
				users = new UsersDB().GetUsersInfo("*","","");
				// The company grid is disabled while all users are shown, because its selection no
				// longer filters.
				dgdCompany.Enabled=false;
			}
			else
			{
				dgdCompany.Enabled=true;
				// With no company rows, users stays null.
				if(dgdCompany.Items.Count > 0)
				{
					// Cell 0 of the selected company row must hold the numeric company ID; the
					// filter is passed as a column name plus an operator-and-value string such as
					// "=5".
					int CompanyID = int.Parse(dgdCompany.SelectedItem.Cells[0].Text);
					users = new UsersDB().GetUsersInfo("*","nCompanyID","=" + CompanyID.ToString());
				}
			}
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(users
				,typeof(UsersDetail));
			dgdUser.DataSource = dt.DefaultView;
			int iDataCount = dt.Rows.Count;
			int iPageCount;
			int iPageSize=dgdUser.PageSize;

			// Ceiling division: 23 rows with PageSize 10 gives 23 % 10 = 3, so 23 / 10 + 1 = 3
			// pages; 20 rows gives exactly 2.
			if(iDataCount % iPageSize == 0)
				iPageCount = iDataCount / iPageSize;
			else
				iPageCount = iDataCount / iPageSize + 1;
			// Returns to the first page when the current index would lie past the end, for example
			// index 3 after the list shrinks to 3 pages (valid 0–2); DataGrid rejects an
			// out-of-range CurrentPageIndex on bind.
			if(iPageCount <= dgdUser.CurrentPageIndex || dgdUser.CurrentPageIndex < 0)
				dgdUser.CurrentPageIndex = 0;			
			dgdUser.DataBind();	
			// The selection is checked after binding because Items.Count is only known then; on an
			// empty grid Items.Count stays 0, which UserDisplay tests.
			if(dgdUser.SelectedIndex == -1 || dgdUser.SelectedIndex >= dgdUser.Items.Count)
				dgdUser.SelectedIndex = 0;

			// Clearing the search box makes later page changes go through PageRefresh rather than
			// the name search.
			txtName.Text ="";
			
			UserDisplay();			
		}
		
		private void UserDisplay()
		{
			// Rebinds the company grid, then fills the form from the stored record of the selected
			// user, or resets it when the grid is empty; the form is left read-only in both cases.
			CompanyBind();
			if(dgdUser.Items.Count > 0)
			{  
				UsersDetail objDetail;				
				int nUserID = int.Parse(dgdUser.SelectedItem.Cells[0].Text);				 
				objDetail = new UsersDB().GetUsersInfo(nUserID);
				// Clears the selection first so that only the user's company ends up selected; if
				// that company is not in the list, FindByValue returns null, the exception is
				// swallowed, and nothing stays selected.
				ddlsCompanyName.SelectedIndex=-1;
				try
				{
                    ddlsCompanyName.Items.FindByValue(objDetail.nCompanyID.ToString()).Selected = true;
				}
				catch
				{}
				txtnUserID.Text = objDetail.nUserID.ToString();
				txtsUserCode.Text = objDetail.sUserCode.ToString();
				txtsName.Text = objDetail.sName; 
				txtsPassword.Text = objDetail.sPassword;
				txtsEMailAddress.Text = objDetail.sEMailAddress;
				txtsPosition.Text = objDetail.sPosition;
				txtsDuty.Text = objDetail.sDuty;
				txtsCreateDate.Text = objDetail.sCreateDate.ToString();		
				myUCButtonList.ibtListRefresh();
			}
			else
			{
				// "0" is the value that ddlsCompanyName_SelectedIndexChanged parses when no user
				// is shown.
				txtnUserID.Text = "0";
				txtsUserCode.Text = "";
				txtsName.Text = ""; 
				txtsPassword.Text = "";
				txtsEMailAddress.Text = "";
				txtsPosition.Text = "";
				txtsDuty.Text = "";
				txtsCreateDate.Text = "";
			}			
			SetUserStatus (false);		
		}  

		/// <summary>
		/// 绑定公司
		/// </summary>
		private void CompanyBind()
		{ 

			int nCompanyID = nGetCompanyID();
			DataTable dt = new CompaniesDB().GetCompanies(nCompanyID);
			DataRow dr = dt.NewRow();
			dgdCompany.DataSource = dt;
			dgdCompany.DataBind();
			// Defaults to the first row so UserBind and ibtSearch_Click find a SelectedItem
			// whenever rows exist.
			if(dgdCompany.SelectedIndex == -1)
				dgdCompany.SelectedIndex = 0;
		}

		/// <summary>
		/// 设置页面的可输入性
		/// </summary>
		/// <param name="DisplayFlag"></param>
		private void SetUserStatus(bool DisplayFlag)
		{			
			// true opens the detail fields for Insert or Update; false locks them for viewing.
			txtnUserID.Enabled=DisplayFlag;		
			txtsUserCode.Enabled=DisplayFlag;		
			txtsName.Enabled=DisplayFlag;		 		
			ddlsCompanyName.Enabled=DisplayFlag;		
			txtsPassword.Enabled=DisplayFlag;		
			txtsEMailAddress.Enabled=DisplayFlag;		
			txtsPosition.Enabled=DisplayFlag;		
			txtsDuty.Enabled=DisplayFlag;		
			txtsCreateDate.Enabled=DisplayFlag;		
		}

		#endregion
		
		#region 事件
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			UsersDetail objDetail = new UsersDetail(); 
			// Blanks the form for a new user, with today's date as the creation date; Save does
			// not read the ID box in Insert mode.
			txtnUserID.Text = "";
			txtsUserCode.Text = "";
			txtsName.Text = ""; 
			txtsPassword.Text = "";
			txtsEMailAddress.Text = "";
			txtsPosition.Text = "";
			txtsDuty.Text = "";
			txtsCreateDate.Text = System.DateTime.Today.ToShortDateString();
			SetUserStatus(true);
			// Save reads this marker to choose insert over update.
			txtStatus.Text = "Insert";
		}		
		
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// With no user listed, ID 0 is passed to nDeleteUsers.
			int nUserID=0;
			if(dgdUser.Items.Count > 0)
				nUserID = int.Parse(dgdUser.SelectedItem.Cells[0].Text);
			int nResult = new UsersDB().nDeleteUsers(nUserID);
			// A negative result is an error code looked up in the error-information table; when a
			// description is found, it is written into the response as an alert script.
			if(nResult < 0)
			{
				ErrorInformationsDetail objErrorDetail;
				objErrorDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nResult);
				if(objErrorDetail !=  null)
				{
					string sScript="<script language= javascript>alert('操作数据库错误："+ objErrorDetail.sErrorDescription +"');</script>";
					Response.Write(sScript);	
				}
			}
			// Refreshes whatever the outcome, so the grids and form show the current data.
			PageRefresh();
		}	

		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{ 
			SetUserStatus(true);
			// Only unlocks the form; nothing is stored until Save is pressed.
			txtStatus.Text = "Update";
		}

		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			UsersDetail objDetail= new UsersDetail(); 
			int nResult = 0;
			objDetail.sUserCode = txtsUserCode.Text;
			objDetail.sName = txtsName.Text; 
			try
			{
				// A missing or non-numeric selection is ignored, leaving nCompanyID unset.
				objDetail.nCompanyID = int.Parse(ddlsCompanyName.SelectedItem.Value);
			}
			catch{}
			objDetail.sPassword = txtsPassword.Text;
			objDetail.sEMailAddress = txtsEMailAddress.Text;
			objDetail.sPosition = txtsPosition.Text;
			objDetail.sDuty = txtsDuty.Text;
			objDetail.sCreateDate = txtsCreateDate.Text;
			// Any status other than "Insert", including an empty one, takes the update path, which
			// needs txtnUserID to hold an integer.
			if(txtStatus.Text != "Insert" )
			{ 
				objDetail.nUserID=int.Parse(txtnUserID.Text);
				nResult=new UsersDB().nUpdateUsers(objDetail);
			}
			else
				nResult = new UsersDB().nInsertUsers(objDetail);
			if(nResult < 0)
			{
				ErrorInformationsDetail objErrorDetail;
				objErrorDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nResult);
				if(objErrorDetail !=  null)
				{
					string sScript="<script language= javascript>alert('操作数据库错误："+ objErrorDetail.sErrorDescription +"');</script>";
					Response.Write(sScript);	
				}
			}
			PageRefresh();
		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Discards edits by reloading the selected user from the database and locking the form
			// again.
			UserDisplay(); 
		}

		private void chkDisplayAll_CheckedChanged(object sender, System.EventArgs e)
		{
			UserBind();
		}

		private void dgdCompany_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UserBind();
		}

		private void dgdUser_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UserDisplay();
		}	
		private void dgdUser_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Selection returns to the first row of the new page; if a search term is present, the
			// search is rerun so paging stays within its results.
			dgdUser.CurrentPageIndex = e.NewPageIndex;
			dgdUser.SelectedIndex = 0;
			if(txtName.Text != "")
				ibtSearch_Click(source, null);
			else
				PageRefresh();
		}

		private void ddlsCompanyName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Stops a user moving to another company while role assignments exist: the stored
			// company is read back, and if the new choice differs and GetRole2UserInfo returns a
			// non-null result, the drop-down returns to the stored company.
			int nUserID = 0;
			int nCompanyID = 0;
			try
			{				
				// If the ID box is not numeric or the user cannot be loaded, the remaining IDs
				// stay 0.
				nUserID = int.Parse(txtnUserID.Text);
				UsersDetail objDetail =new UsersDB().GetUsersInfo(nUserID);
				nCompanyID = objDetail.nCompanyID;
			}
			catch
			{}
			if(ddlsCompanyName.SelectedItem.Value != nCompanyID.ToString())
			{
				Role2UserDetail[] objDetail = new Role2UserDB(). GetRole2UserInfo("*", "nUserID", "=" + nUserID.ToString());
				if(objDetail != null) //该用户已被授予角色
				{
					Response.Write("<script language= javascript>alert('系统提示：请先删除该用户在原公司所分配的角色！');</script>");
					ddlsCompanyName.SelectedIndex=-1;
					ddlsCompanyName.Items.FindByValue(nCompanyID.ToString()).Selected=true;
				}
			}
		}
		private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// An empty search term only raises an alert; nothing is rebound.
			if(txtName.Text == "")
				Response.Write("<script language = 'javascript'>alert('请输入用户名称!')</script>");
			else
			{
				int iCompanyID = 0;	       
				try
				{
					// Falls back to nGetCompanyID when no company row is selected or its cell is
					// not numeric.
					iCompanyID = int.Parse(dgdCompany.SelectedItem.Cells[0].Text);
				}
				catch
				{
					iCompanyID = nGetCompanyID();
				}
			
				// Single quotes are doubled before the term goes into the LIKE pattern, so a'b
				// becomes a''b.
				string UserName = txtName.Text.Replace("'", "''");
				// The query is passed as parallel arrays: each sCol entry pairs with the sTable
				// condition at the same index, here name LIKE '%term%' and company ID equal to the
				// chosen one.
				string[] sField = new string [1];
				string[] sCol = new string [2];
				string[] sTable = new string [2];
				
				sField[0] = "*";
				sCol[0] = "sName";
				sTable[0] = "like '%"+ UserName +"%'";
				sCol[1] = "nCompanyID";
				sTable[1] = "= "+ iCompanyID +" ";

				UsersDetail[] objDetail = new UsersDB().GetUsersInfo(sField , sCol , sTable);
				DataTable dtUser = ArraryToDataTable.rConvertArraryToDataTable(objDetail
					,typeof(UsersDetail));
				dgdUser.DataSource = dtUser.DefaultView;
				int iDataCount = dtUser.Rows.Count;
				int iPageCount;
				int iPageSize=dgdUser.PageSize;

				// Same page count and range checks as in UserBind.
				if(iDataCount % iPageSize == 0)
					iPageCount = iDataCount / iPageSize;
				else
					iPageCount = iDataCount / iPageSize + 1;
				if(iPageCount <= dgdUser.CurrentPageIndex || dgdUser.CurrentPageIndex < 0)
					dgdUser.CurrentPageIndex = 0;			
				dgdUser.DataBind();	
				if(dgdUser.SelectedIndex == -1 || dgdUser.SelectedIndex >= dgdUser.Items.Count)
					dgdUser.SelectedIndex = 0;
			
				if(dgdUser.Items.Count > 0)
				{  
					UsersDetail objDetail1 ;				
					int iUserID = 0;

					// CheckData guards the parse, so a non-numeric ID cell leaves iUserID at 0.
					CheckData ck = new CheckData();

					if(ck.IfStrToInt(dgdUser.SelectedItem.Cells[0].Text))
						iUserID = int.Parse(dgdUser.SelectedItem.Cells[0].Text);
				
					objDetail1 = new UsersDB().GetUsersInfo(iUserID);
					ddlsCompanyName.SelectedIndex=-1;
					try
					{
						ddlsCompanyName.Items.FindByValue(objDetail1.nCompanyID.ToString()).Selected = true;
					}
					catch
					{}
					txtnUserID.Text = objDetail1.nUserID.ToString();
					txtsUserCode.Text = objDetail1.sUserCode.ToString();
					txtsName.Text = objDetail1.sName; 
					txtsPassword.Text = objDetail1.sPassword;
					txtsEMailAddress.Text = objDetail1.sEMailAddress;
					txtsPosition.Text = objDetail1.sPosition;
					txtsDuty.Text = objDetail1.sDuty;
					txtsCreateDate.Text = objDetail1.sCreateDate.ToString();		
				}
				else
				{
					txtnUserID.Text = "0";
					txtsUserCode.Text = "";
					txtsName.Text = ""; 
					txtsPassword.Text = "";
					txtsEMailAddress.Text = "";
					txtsPosition.Text = "";
					txtsDuty.Text = "";
					txtsCreateDate.Text = "";
				}			
				// As in UserDisplay, the form ends locked whether or not a match was found.
				SetUserStatus (false);  
				
			}		
		}
	    #endregion
	}
}
