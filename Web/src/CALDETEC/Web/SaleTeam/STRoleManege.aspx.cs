/*
 * Lets a user reassign which lower-level users sit under a chosen user in a project. Page_Load
 * resolves the current user and project from session or request and reloads the lower-level user
 * list on every request, but binds it to dgdSalesCmd only on first load. Selecting a grid row
 * fills listAllUser with candidates not yet assigned and listLowerUser with those already
 * assigned. Insert, Delete and Clear move items between the two lists in the page only, Save sends
 * the listLowerUser IDs to the database and logs an event, and Cancel rebuilds the lists from the
 * database.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common;


namespace CALDETEC.Web.SaleTeam
{
	/// <summary>
	/// STRoleManege 的摘要说明。
	/// </summary>
	public class STRoleManege : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.ImageButton ibtClear;
		protected System.Web.UI.WebControls.ImageButton ibtDelete;
		protected System.Web.UI.WebControls.ImageButton ibtInsert;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.ImageButton ibtSave;
		protected System.Web.UI.WebControls.DataGrid Datagrid1;
		protected System.Web.UI.WebControls.DataGrid dgdC2O;
		protected System.Web.UI.WebControls.DataGrid dgdSalesCmd;
		protected System.Web.UI.WebControls.ListBox ListBox2;
	
		/// <summary>
		/// Read in Page_Load from session first, then the request; stays 0 when neither has it.
		/// </summary>
		protected int nUserID = 0;
		/// <summary>
		/// Used when neither source supplies a project; for this value the request is checked
		/// before session, the reverse of nUserID.
		/// </summary>
		protected int nProjectID = 8;
		protected CALDETEC.DataAccess.User2UserDB User2user;
		/// <summary>
		/// Rebuilt on every request, so later handlers can index it with the grid's SelectedIndex
		/// and get the row that was shown.
		/// </summary>
		protected CALDETEC.Common.Data.UsersDetail[] UserDetail;
		protected System.Web.UI.WebControls.ListBox listAllUser;
		protected System.Web.UI.WebControls.ListBox listLowerUser;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
       
			if (Session["nUserID"]!=null)
				nUserID =int.Parse(Session["nUserID"].ToString());
			else if (Request.Params["nUserID"] != null)
				nUserID = int.Parse(Request.Params["nUserID"].ToString());

			CALDETEC.DataAccess.UsersDB UserDB=new CALDETEC.DataAccess.UsersDB();

			User2user = new CALDETEC.DataAccess.User2UserDB();
			
			if (Request.Params["nProjectID"] != null)
				nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			else if (Session["nProjectID"]!=null)
				nProjectID =int.Parse(Session["nProjectID"].ToString());
			
			UserDetail = new CALDETEC.DataAccess.UsersDB().rGetAllLowerLevelUser(nUserID,nGetRoleID(),nProjectID);
		
			// Postbacks keep the grid rows from view state, while UserDetail is still rebuilt
			// above.
			if(!IsPostBack)
			{
				DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(UserDetail, typeof(UsersDetail));
				dgdSalesCmd.DataSource = dt;
				dgdSalesCmd.DataBind();
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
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
			this.dgdSalesCmd.SelectedIndexChanged += new System.EventHandler(this.dgdSalesCmd_SelectedIndexChanged);
			this.ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			this.ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			this.ibtClear.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClear_Click);
			this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgdSalesCmd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ibtClear.Visible = true;
			ibtDelete.Visible = true;
			ibtInsert.Visible = true;
			// Looks up the selected user's role rows; only the first row's nRoleID is used to find
			// that user's lower-level users.
			Role2UserDetail[] RU = new CALDETEC.DataAccess.Role2UserDB().GetRole2UserInfo("*","nUserID","="+UserDetail[dgdSalesCmd.SelectedIndex].nUserID.ToString());
			UsersDetail[] LUU = new CALDETEC.DataAccess.UsersDB().rGetAllLowerLevelUser(UserDetail[dgdSalesCmd.SelectedIndex].nUserID,RU[0].nRoleID,nProjectID);
			// Candidate users of the project for the listed roles.
			UsersDetail[] AUU = new CALDETEC.DataAccess.UsersDB().GetInfoByProjectRole(nProjectID,"1,2,11");

			// 绑定未分配的Users

			DataTable dt = new DataTable();
			dt.Columns.Add("sName",typeof(string));
			dt.Columns.Add("nUserID",typeof(int));
			if(LUU != null && AUU != null)
			{
				// Keeps each AUU user that matches no LUU entry: a match breaks the inner loop,
				// and only reaching the last LUU index without one adds the row. For AUU IDs 3, 5,
				// 7 and LUU ID 5, rows 3 and 7 are added.
				for(int i = 0; i < AUU.Length; i++)
				{
					for(int j = 0; j < LUU.Length; j++)
					{
						if(LUU[j].nUserID == AUU[i].nUserID)
						{
							break;
						}
						if(j == LUU.Length-1)
						{
							DataRow dr = dt.NewRow();
							dr["sName"] = AUU[i].sName;
							dr["nUserID"] = AUU[i].nUserID.ToString();
							dt.Rows.Add(dr);
						}
					}
				}
			}
			else
			{
				// When either array is null, AUU is converted as it stands.
				dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(AUU, typeof(UsersDetail));
			}
			this.listAllUser.DataSource = dt;
			this.listAllUser.DataBind();
			
			// 绑定已分配的Users
			dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(LUU, typeof(UsersDetail));
			this.listLowerUser.DataSource = dt;
			this.listLowerUser.DataBind();
			
		}


		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// 重新分配Users的具体代码
			ibtCancel.Visible = false;
			ibtSave.Visible = false;
			
			EventLogsDetail EventLog = new EventLogsDetail();
			EventLog.vSetDefault();
			EventLog.dtEventTime = System.DateTime.Now;

			// Locals shadow the fields and repeat Page_Load's lookup order; the company ID for the
			// log is read only here, request first, then session.
			int nUserID = 0;
			int nProjectID = 8;
			if (Request.Params["nProjectID"] != null)
				nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			else if (Session["nProjectID"]!=null)
				nProjectID =int.Parse(Session["nProjectID"].ToString());

			if (Request.Params["nCompanyID"] != null)
				EventLog.nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else if (Session["nCompanyID"]!=null)
				EventLog.nCompanyID =int.Parse(Session["nCompanyID"].ToString());
			EventLog.nProjectID = nProjectID;

			if (Session["nUserID"]!=null)
				nUserID =int.Parse(Session["nUserID"].ToString());
			else if (Request.Params["nUserID"] != null)
				nUserID = int.Parse(Request.Params["nUserID"].ToString());
			EventLog.nUserID = nUserID;
			EventLog.sDescription = "STRoleManage::ibtSave_Click";

			
			// The selected row's user is updated with the current user and this list, so
			// SelectedIndex must point into UserDetail as rebuilt in Page_Load.
			string userid ="";

			// Joins the assigned IDs with commas, e.g. items 3 and 7 give "3,7"; an empty list
			// leaves the string empty.
			for (int i=0;i<this.listLowerUser.Items.Count;i++)
			{
				if(userid == "")
					userid += this.listLowerUser.Items[i].Value.ToString();
				else
					userid = userid +","+ this.listLowerUser.Items[i].Value.ToString();	
			}
			//将低一层级User分配给相应的高层User

			new CALDETEC.DataAccess.UsersDB().nUpdateUser2User(
				this.UserDetail[this.dgdSalesCmd.SelectedIndex].nUserID,nUserID,userid);
			new CALDETEC.DataAccess.EventLogsDB().nInsertEventLogs(EventLog);
		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ibtCancel.Visible = false;
			ibtSave.Visible = false;

			// Binds the UserDetail reloaded in Page_Load, so the grid shows the database state.
			DataTable dt = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(UserDetail, typeof(UsersDetail));
			dgdSalesCmd.DataSource = dt;
			dgdSalesCmd.DataBind();
			
			// 重置操作
			if(UserDetail != null)
			{
				// Selects the first row and replays the selection handler, rebuilding both lists
				// from the database and dropping unsaved moves.
				dgdSalesCmd.SelectedIndex = 0;
				dgdSalesCmd_SelectedIndexChanged(sender, e);
			}
			else
			{
				dgdSalesCmd.SelectedIndex = -1;
				listAllUser.DataSource = null;
				listAllUser.DataBind();
				listLowerUser.DataSource = null;
				listLowerUser.DataBind();	
			}
		}

		private void ibtClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The i--,i++ step leaves i at 0, so each pass moves the current first item of
			// listLowerUser until it is empty; Save and Cancel appear only if there was at least
			// one item.
			for (int i=0;i<this.listLowerUser.Items.Count;i--,i++)
			{
				ibtCancel.Visible = true;
				ibtSave.Visible = true;
				this.listAllUser.Items.Add(this.listLowerUser.Items[i]);
				this.listLowerUser.Items.Remove(this.listLowerUser.Items[i]);	
			}
		}

		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Moved items keep their selected state, so the selection in listLowerUser is cleared
			// after the loop.
			for (int i=0;i<this.listAllUser.Items.Count;i++)
			{
				if(this.listAllUser.Items[i].Selected)
				{
					ibtCancel.Visible = true;
					ibtSave.Visible = true;
					this.listLowerUser.Items.Add(this.listAllUser.Items[i]);
					this.listAllUser.Items.Remove(this.listAllUser.Items[i]);	
					// Removing the item shifts later items down one index, so i steps back to
					// check the item now at this position.
					i--;
				}
			}
			//清空选项状态
			this.listLowerUser.ClearSelection();
		}

		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Mirrors Insert in the other direction; moved items stay selected until listAllUser's
			// selection is cleared.
			for (int i=0;i<this.listLowerUser.Items.Count;i++)
			{
				if(this.listLowerUser.Items[i].Selected)
				{
					ibtCancel.Visible = true;
					ibtSave.Visible = true;
					this.listAllUser.Items.Add(this.listLowerUser.Items[i]);
					this.listLowerUser.Items.Remove(this.listLowerUser.Items[i]);	
				
					// Steps back because the removal shifted the next item into this index.
					i--;
				}
			}
			// 清空选项状态
			this.listAllUser.ClearSelection();
		}
	}
}
