/*
 * Lets an administrator assign users of the selected company to the selected role with two list
 * boxes. Selecting a role fills lstRole2User with the company's users in that role and lstAllUser
 * with the rest, through IN and NOT IN filters on an id list headed by 0. Update shows the move
 * buttons, and the move handlers shift items between the boxes without touching the database. Save
 * sends the ids left in lstRole2User to Role2UserDB.nUpdateBatch, then rebinds both boxes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;

namespace CALDETEC.Web.SystemAdministrate
{
	/// <summary>
	/// Role2User 的摘要说明。
	/// </summary>
	public partial class Role2User : PageBase
	{
		public CALDETEC.Web.Include.UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.ImageButton ibtInsert;
		protected System.Web.UI.WebControls.ImageButton ibtDelete;
		protected System.Web.UI.WebControls.Label lblsCompanyName;
		protected System.Web.UI.WebControls.Label lblsProjectName;
		protected System.Web.UI.WebControls.DropDownList ddlsProjectName;
		protected System.Web.UI.WebControls.DataGrid dgdRole;
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList DropDownList2;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.ListBox lstRole2User;
		protected System.Web.UI.WebControls.ListBox lstAllUser;
		protected System.Web.UI.WebControls.ImageButton ibtClear;
		/// <summary>
		/// Static images shown in place of the move buttons outside edit mode; SetR2UStatus swaps
		/// the two sets.
		/// </summary>
		protected System.Web.UI.WebControls.Image imgInsert;
		protected System.Web.UI.WebControls.Image imgDelete;
		protected System.Web.UI.WebControls.Image imgClear;
		protected System.Web.UI.WebControls.DropDownList ddlsCompanyName;

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);

			CALDETEC_PageInit(this);
			myUCButtonList.ibtListUpdate();
			myUCButtonList.ibtSave.Click += new ImageClickEventHandler(this.ibtSave_Click);
			myUCButtonList.ibtCancel.Click += new ImageClickEventHandler(this.ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click += new ImageClickEventHandler(this.ibtUpdate_Click);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ddlsCompanyName.SelectedIndexChanged += new System.EventHandler(this.ddlsCompanyName_SelectedIndexChanged);
			this.ddlsProjectName.SelectedIndexChanged += new System.EventHandler(this.ddlsProjectName_SelectedIndexChanged);
			this.dgdRole.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdRole_PageIndexChanged);
			this.dgdRole.SelectedIndexChanged += new System.EventHandler(this.dgdRole_SelectedIndexChanged);
			this.ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			this.ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			this.ibtClear.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClear_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
				PageRefresh();
		}

		/// <summary>
		/// CompanyBind already cascades into ProjectBind and RoleBind.
		/// </summary>
		private void PageRefresh()
		{
			CompanyBind();
			RoleBind();
		}

		private void CompanyBind()
		{
			int nCompanyID = nGetCompanyID();
			CompaniesDB CompaniesDB = new CompaniesDB();
			DataTable dtbCompanies = CompaniesDB.GetCompanies(nCompanyID);
			DataRow dRow= dtbCompanies.NewRow();
			ddlsCompanyName.DataTextField="CompanyName";
			ddlsCompanyName.DataValueField="CompanyID";
			ddlsCompanyName.DataSource = dtbCompanies;
			ddlsCompanyName.DataBind();

			ProjectBind();
		}

		/// <summary>
		/// The company id falls back to 0 if there is no selection or it is not numeric; that
		/// company's projects are bound under a placeholder id-0 entry, then roles are rebound.
		/// </summary>
		private void ProjectBind()
		{
			int nCompanyID = 0;
			try
			{
				nCompanyID = int.Parse(ddlsCompanyName.SelectedItem.Value);
			}
			catch{}

			string[] sFieldNames = new string[2];
			string sFieldList = "";
			string sFieldValueList = "";

			sFieldNames[0] = "nProjectID";
			sFieldNames[1] = "sProjectName";
			sFieldList = "nCompanyID";
			sFieldValueList = " = "+nCompanyID.ToString();

			RealtyProjectsDB RealtyProjectsDB = new RealtyProjectsDB();
			RealtyProjectsDetail[] RealtyProjectsDetails = RealtyProjectsDB.GetRealtyProjectsInfo(sFieldNames , sFieldList , sFieldValueList);

			DataTable dtbrd = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(RealtyProjectsDetails , typeof(RealtyProjectsDetail));
			ddlsProjectName.DataSource = dtbrd;
			ddlsProjectName.DataValueField = "nProjectID";
			ddlsProjectName.DataTextField = "sProjectName";
			DataRow dNewRow= dtbrd.NewRow();
			dNewRow["nProjectID"]="0";
			dNewRow["sProjectName"]="不设定到项目";
			dtbrd.Rows.InsertAt(dNewRow , 0);
			ddlsProjectName.DataBind();

			RoleBind();
		}

		/// <summary>
		/// Builds the role's member ids as "0" plus ",id" per member, e.g. "0,3,7", and binds the
		/// company's users whose id is not in that list. The 0 keeps the NOT IN list non-empty when
		/// the role has no users. Role2UserBind differs only in using IN and filling lstRole2User.
		/// </summary>
		private void UserBind()
		{
			int nRoleID = 0;
			try
			{
				nRoleID = int.Parse(dgdRole.SelectedItem.Cells[0].Text);
			}
			catch{}
			Role2UserDB Role2UserDB = new Role2UserDB();
			Role2UserDetail[] Role2UserDetails = Role2UserDB.GetRole2UserInfo("nUserID" , "nRoleID" , "="+nRoleID.ToString());

			string UserIDs = "0";
			if(Role2UserDetails != null)
			{
				for(int i = 0 ; i < Role2UserDetails.Length ; i ++)
					UserIDs = UserIDs+","+Role2UserDetails[i].nUserID.ToString();
			}

			UsersDetail[] UsersDetails = null;
			int nCompanyID = 0;
			if(ddlsCompanyName.Items.Count > 0)
				nCompanyID = int.Parse(ddlsCompanyName.SelectedItem.Value);
			UsersDB UsersDB = new UsersDB();
			DataTable dtb = null;
			UsersDetails = UsersDB.GetUsersInfo(new String[]{"*"}	 , new String[]{"nCompanyID", "nUserID" } , new String[]{"="+nCompanyID.ToString(), "not in ("+UserIDs.ToString()+")"});
			dtb = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(UsersDetails , typeof(UsersDetail));
			lstAllUser.DataTextField="sName";
			lstAllUser.DataValueField="nUserID";
			lstAllUser.DataSource = dtb;
			lstAllUser.DataBind();
		}

		private void Role2UserBind()
		{
			int nRoleID = 0;
			try
			{
				nRoleID = int.Parse(dgdRole.SelectedItem.Cells[0].Text);
			}
			catch{}
			Role2UserDB Role2UserDB = new Role2UserDB();
			Role2UserDetail[] Role2UserDetails = Role2UserDB.GetRole2UserInfo("nUserID" , "nRoleID" , "="+nRoleID.ToString());

			string UserIDs = "0";
			if(Role2UserDetails != null)
			{
				for(int i = 0 ; i < Role2UserDetails.Length ; i ++)
					UserIDs = UserIDs+","+Role2UserDetails[i].nUserID.ToString();
			}

			UsersDetail[] UsersDetails = null;
			int nCompanyID = 0;
			if(ddlsCompanyName.Items.Count > 0)
				nCompanyID = int.Parse(ddlsCompanyName.SelectedItem.Value);
			UsersDB UsersDB = new UsersDB();
			DataTable dtb = null;
			UsersDetails = UsersDB.GetUsersInfo(new String[]{"*"}	 , new String[]{"nCompanyID", "nUserID" } , new String[]{"="+nCompanyID.ToString(), "in ("+UserIDs.ToString()+")"});
			dtb = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(UsersDetails , typeof(UsersDetail));
			lstRole2User.DataTextField="sName";
			lstRole2User.DataValueField="nUserID";
			lstRole2User.DataSource = dtb;
			lstRole2User.DataBind();
		}

		private void ibtClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// i-- then i++ leaves i at 0, so each pass moves the first member, and the loop ends
			// once lstRole2User is empty.
			for (int i=0; i< lstRole2User.Items.Count; i--,i++)
			{
				lstAllUser.Items.Add(lstRole2User.Items[i]);
				lstRole2User.Items.Remove(lstRole2User.Items[i]);
			}
		}

		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			for (int i=0; i< lstAllUser.Items.Count; i++)
				if (lstAllUser.Items[i].Selected)
				{
					lstRole2User.Items.Add(lstAllUser.Items[i]);
					lstAllUser.Items.Remove(lstAllUser.Items[i]);
					// After a removal the next item shifts into index i, so i-- rechecks that
					// index: removing C from [A,B,C,D] moves D to index 2, which is checked next.
					i--;
				}
			// Moved items arrive still selected, so the receiving box's selection is cleared.
			lstRole2User.ClearSelection();
		}

		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			for (int i=0; i< lstRole2User.Items.Count; i++)
				if (lstRole2User.Items[i].Selected)
				{
					lstAllUser.Items.Add(lstRole2User.Items[i]);
					lstRole2User.Items.Remove(lstRole2User.Items[i]);
					i--;
				}
			lstAllUser.ClearSelection();
		}

		private void ddlsCompanyName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ProjectBind();
			myUCButtonList.ibtListUpdate();
		}

		private void ddlsProjectName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RoleBind();
			myUCButtonList.ibtListUpdate();
		}

		/// <summary>
		/// Rebinds both boxes for the new role and leaves edit mode, so moves need Update first.
		/// </summary>
		private void dgdRole_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UserBind();
			myUCButtonList.ibtListUpdate();
			Role2UserBind();
			SetR2UStatus(false);
		}

		/// <summary>
		/// true shows the move buttons and hides their static images; false does the reverse.
		/// </summary>
		private void SetR2UStatus(bool ModifyFlag)
		{
			ibtInsert.Visible = ModifyFlag;
			ibtDelete.Visible = ModifyFlag;
			ibtClear.Visible = ModifyFlag;
			imgInsert.Visible = !ModifyFlag;
			imgDelete.Visible = !ModifyFlag;
			imgClear.Visible = !ModifyFlag;
		}

		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SetR2UStatus(true);
		}

		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Joins member ids with commas and no leading 0, e.g. "3,7"; an empty box gives "".
			// Parsing and re-printing each value turns it into a plain integer string.
			string sUserIDsList = "";
			for (int nUser=0; nUser< lstRole2User.Items.Count; nUser++)
				if(sUserIDsList == "")
					sUserIDsList += int.Parse(lstRole2User.Items[nUser].Value).ToString();
				else
					sUserIDsList = sUserIDsList + "," + int.Parse(lstRole2User.Items[nUser].Value).ToString();

			int nRoleID = 0;
			try
			{
				nRoleID = int.Parse(dgdRole.SelectedItem.Cells[0].Text);
			}
			catch{}

			// The batch update runs only with a role selected; the lists are rebound from the
			// database either way.
			if(nRoleID != 0)
			{
				int retCode = new Role2UserDB().nUpdateBatch(nRoleID , sUserIDsList);
			}
			
			SetR2UStatus(false);
			myUCButtonList.ibtListUpdate();
			Role2UserBind();
			UserBind();
		}

		/// <summary>
		/// Discards unsaved moves by rebinding both boxes from the database.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			myUCButtonList.ibtListUpdate();
			SetR2UStatus(false);
			Role2UserBind();
			UserBind();
		}

		/// <summary>
		/// The new page index must be set before RoleBind runs.
		/// </summary>
		private void dgdRole_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdRole.CurrentPageIndex=e.NewPageIndex;
			RoleBind();
		}
	}
}
