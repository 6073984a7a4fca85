/*
 * Lets an administrator pick a company, project and role, then edit which system operations that
 * role may use. Every module and its nested menus become a tree whose nodes link to
 * RightModify.aspx in the treeModify frame. Selecting a role loads its operation ids into
 * Session["sOperateList"] as a comma list headed by "0". Update sets Session["RightStatus"] to
 * "Modify" and reloads the frame so its checkboxes become editable, and the frame edits the
 * session list. Save strips the leading "0," and passes the rest to LoginMng.nRoleSaveRight;
 * company, project and role changes and Cancel all clear RightStatus.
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
using TreeNode = Microsoft.Web.UI.WebControls.TreeNode;

namespace CALDETEC.Web.SystemAdministrate
{
	/// <summary>
	/// RightManage 的摘要说明。
	/// </summary>
	public partial class RightManage : PageBase
	{
		public CALDETEC.Web.Include.UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.Label lblsCompanyName;
		protected System.Web.UI.WebControls.DropDownList ddlsCompanyName;
		protected System.Web.UI.WebControls.Label lblsProjectName;
		protected System.Web.UI.WebControls.DropDownList ddlsProjectName;
		protected System.Web.UI.WebControls.DataGrid dgdRole;
		protected System.Web.UI.WebControls.Label lblFrame;
		protected System.Web.UI.HtmlControls.HtmlGenericControl treeModify;
		protected System.Web.UI.WebControls.Label Label1;

		/// <summary>
		/// Module tree; each node's Target names the treeModify frame, and its NavigateUrl is what
		/// ibtUpdate_Click loads into that frame.
		/// </summary>
		protected Microsoft.Web.UI.WebControls.TreeView treMenu;

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);

			CALDETEC_PageInit(this);
			myUCButtonList.ibtListUpdate();
			// Handlers are attached in OnInit on every request, so postback clicks on the shared
			// button list reach this page.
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
		/// CompanyBind cascades into ProjectBind and RoleBind; InitTree then builds the module tree
		/// on first load only.
		/// </summary>
		private void PageRefresh()
		{
			CompanyBind();
			RoleBind();
			InitTree();
		}

		/// <summary>
		/// Queries every module and adds one root node per module; AddFirstNode fills it with the
		/// menus whose parent id is 0.
		/// </summary>
		private void InitTree()
		{
			ModulesDB ModulesDB = new ModulesDB();
			ModulesDetail[] ModulesDetails = ModulesDB.GetModulesInfo("*" , "" , "");
			for(int i = 0 ; i < ModulesDetails.Length ; i++)
			{
				TreeNode node = new TreeNode();
				node.Text = ModulesDetails[i].sModuleName;
				node.NavigateUrl = "RightModify.aspx";
				node.NodeData = ModulesDetails[i].nModuleID.ToString();
				node.Target = "treeModify";
				AddFirstNode(node , ModulesDetails[i].nModuleID , 0);
				treMenu.Nodes.Add(node);
			}
		}

		/// <summary>
		/// Attaches under node the menus of nModuleID whose parent is nParentMenuID, then recurses
		/// with each menu's own nMenuID as the parent, so module → menu 4 → menu 9 becomes nested
		/// nodes. A query returning null or no rows ends that branch. Returns the node it was
		/// given.
		/// </summary>
		private TreeNode AddFirstNode(TreeNode node , int nModuleID , int nParentMenuID)
		{
			string[] sFieldNames = new string[1];
			string[] sFieldList = new string[2];
			string[] sFieldValueList = new string[2];
			sFieldNames[0] = "*";
			sFieldList[0] = "nModuleID";
			// Each filter value carries its own operator, such as "=12", and pairs with the field
			// at the same index.
			sFieldValueList[0] = "="+nModuleID.ToString();
			sFieldList[1] = "nParentMenuID";
			sFieldValueList[1] = "="+nParentMenuID.ToString();

			SystemOperateDB SystemOperateDB = new SystemOperateDB();
			MenuDictionaryDB MenuDictionaryDB = new MenuDictionaryDB();
			MenuDictionaryDetail[] MenuDictionaryDetailNode = MenuDictionaryDB.GetMenuDictionaryInfo(sFieldNames , sFieldList , sFieldValueList);
			if(MenuDictionaryDetailNode != null)
			{
				for(int j = 0 ; j < MenuDictionaryDetailNode.Length ; j++)
				{
					int nSystemOperateID = MenuDictionaryDetailNode[j].nSystemOperateID;
					SystemOperateDetail[] SystemOperateDetails = SystemOperateDB.GetSystemOperateInfo("*" , "nSystemOperateID" , "="+nSystemOperateID.ToString());
					string sOperatePageCode = "";
					// Only the first matching operation's page code is used; with no operation
					// found the node gets the plain URL.
					if(SystemOperateDetails != null)
						sOperatePageCode = SystemOperateDetails[0].sOperatePageCode;
					TreeNode SuNode = new TreeNode();
					SuNode.Text = MenuDictionaryDetailNode[j].sMenuName;
					SuNode.NodeData = MenuDictionaryDetailNode[j].nMenuID.ToString();
					// A node with a page code links RightModify.aspx with sPageCode in the query
					// so the frame lists that page's operations; without one the frame hides its
					// grid.
					if(sOperatePageCode != null && sOperatePageCode != "")
					{
						SuNode.ImageUrl = "../Images/110.gif";
						SuNode.NavigateUrl = "RightModify.aspx?sPageCode="+sOperatePageCode.ToString();
					}
					else
					{
						SuNode.ImageUrl = "../Images/111.gif";
						SuNode.NavigateUrl = "RightModify.aspx";
					}
					SuNode.Target = "treeModify";
					AddFirstNode(SuNode , MenuDictionaryDetailNode[j].nModuleID , MenuDictionaryDetailNode[j].nMenuID);
					node.Nodes.Add(SuNode);
				}
			}

			return node;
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
		/// The company id falls back to 0 when the list has no selection or the value is not
		/// numeric.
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
			// A placeholder row with id 0 is inserted at index 0 after conversion, so it is the
			// first entry in the list.
			DataRow dNewRow= dtbrd.NewRow();
			dNewRow["nProjectID"]="0";
			dNewRow["sProjectName"]="不设定到项目";
			dtbrd.Rows.InsertAt(dNewRow , 0);
			ddlsProjectName.DataBind();

			RoleBind();
		}


		/// <summary>
		/// Stores the selected role's granted operation ids as "0" plus ",id" per grant, e.g.
		/// grants 5 and 9 give "0,5,9"; with no role selected the id stays 0. The leading 0 lets
		/// RightModify find any id by searching for ",id,".
		/// </summary>
		private void GetSystemOperateList()
		{
			int nRoleID = 0;
			try
			{
				nRoleID = int.Parse(dgdRole.SelectedItem.Cells[0].Text);
			}
			catch{}

			CALDETEC.DataAccess.Role2SystemOperateDB Role2SystemOperateDB = new CALDETEC.DataAccess.Role2SystemOperateDB();
			Role2SystemOperateDetail[] Role2SystemOperateDetails = Role2SystemOperateDB.GetRole2SystemOperateInfo("*" , "nRoleID" , "="+nRoleID.ToString());
			string sScreenList = "0";
			if(Role2SystemOperateDetails != null)
			{
				for(int nCount = 0 ; nCount < Role2SystemOperateDetails.Length ; nCount ++)
					sScreenList = sScreenList +","+ Role2SystemOperateDetails[nCount].nSystemOperateID.ToString();
			}
			Session["sOperateList"] = sScreenList.ToString();
		}

		private void ddlsCompanyName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ProjectBind();
			myUCButtonList.ibtListUpdate();
			// Clearing RightStatus makes RightModify disable its checkboxes the next time it
			// loads.
			Session["RightStatus"] = null;
		}

		private void ddlsProjectName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RoleBind();
			myUCButtonList.ibtListUpdate();
			Session["RightStatus"] = null;
		}

		private void dgdRole_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myUCButtonList.ibtListUpdate();
			GetSystemOperateList();
			Session["RightStatus"] = null;
		}

		/// <summary>
		/// Enters modify mode and rebuilds the frame around the selected tree node's URL, so
		/// RightModify reloads with RightStatus set and its checkboxes enabled.
		/// </summary>
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session["RightStatus"] = "Modify";
			string src = treMenu.GetNodeFromIndex(treMenu.SelectedNodeIndex).NavigateUrl;
			lblFrame.Text = "<IFRAME id='treeModify' style='WIDTH: 100%; HEIGHT: 100%' name='treeModify' src='"+src+"' frameBorder='0' scrolling='auto' runat='server'></IFRAME>";
		}

		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nRoleID = 0;
			try
			{
				nRoleID = int.Parse(dgdRole.SelectedItem.Cells[0].Text);
			}
			catch{}

			OperatorDetail OperatorDetail = rOperatorDetail;

			// Saving needs an operation list from a role selection and a nonzero role id;
			// otherwise an alert is written and edit mode ends.
			if((Session["sOperateList"] == null) || (nRoleID == 0))
			{
				Response.Write("<script language= javascript>alert('操作数据库错误：保存失败！');</script>");
				myUCButtonList.ibtListUpdate();
				Session["RightStatus"] = null;
			}
			else
			{
				string ScreenList = Session["sOperateList"].ToString();
				// Drops the leading "0,": "0,5,9" becomes "5,9", and a bare "0" becomes empty,
				// meaning no operations.
				if(ScreenList.Length > 2)
					ScreenList = ScreenList.Substring(2);
				else
					ScreenList = "";

				if(nRoleID != 0)
				{
					CALDETEC.BusinessRules.LoginMng LoginMng = new CALDETEC.BusinessRules.LoginMng();
					int nRetCode = LoginMng.nRoleSaveRight(nRoleID , ScreenList , OperatorDetail);
					// A negative return code is looked up in the error table and its description
					// shown in an alert; a code with no entry shows nothing.
					if(nRetCode < 0)
					{
						ErrorInformationsDB ErrorInformationsDB = new ErrorInformationsDB();
						ErrorInformationsDetail ErrorInformationsDetail = ErrorInformationsDB.GetErrorInformationsInfo(nRetCode);
						if(ErrorInformationsDetail != null)
						{
							string sHint = "<script language= javascript>alert('操作数据库错误："+ErrorInformationsDetail.sErrorDescription+"');</script>";
							Response.Write(sHint);
						}
					}
				}

				myUCButtonList.ibtListUpdate();
				Session["RightStatus"] = null;
			}
		}

		/// <summary>
		/// Reloads the role's grants from the database, discarding checkbox edits made in the
		/// frame.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			myUCButtonList.ibtListUpdate();
			Session["RightStatus"] = null;
			GetSystemOperateList();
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
