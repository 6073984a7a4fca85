/*
 * Handles the login form: when the image button is clicked it reads the name and password boxes
 * and checks them with LoginMng. Only a return of 0 lets it go on to look up the user's default
 * role, log that record, copy five of its ids into session state and redirect to the URL stored
 * with the role.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
namespace CALDETEC.Web
{
	/// <summary>
	/// LoginPage1 的摘要说明。
	/// </summary>
	public class LoginPage1 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox NAME;
		protected System.Web.UI.WebControls.TextBox PWD;
		protected System.Web.UI.WebControls.DropDownList LoginPosList;
        protected System.Web.UI.WebControls.ImageButton LoginButton;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.LoginButton.Click += new System.Web.UI.ImageClickEventHandler(this.LoginButton_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void LoginButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{	
			string sLogin     = NAME.Text;
			string sPassword  = PWD.Text;

			LoginMng loginMng = new LoginMng();
			// Any nonzero result ends the handler with no message shown and no session value
			// written.
			int nRtn = loginMng.nCheckLoginUser(sLogin, sPassword);
			if(nRtn!=0)
				return;
	
	
			//Role2User
			Role2UserDB role2UserDB =  new Role2UserDB();
			//变量名以r开头标识返回值
			UserAndRoleDetail rUserAndRole = new UserAndRoleDetail();
			//每个用户有一个默认的角色,根据用户查询其默认角色
			rUserAndRole = role2UserDB.rGetUserDefaultRole(sLogin);

			TraceDebug.nWriteLog(0, "界面层", "LoginButton_Click",
				rUserAndRole,typeof( UserAndRoleDetail));

			// These session keys are written only after the check returned 0, so a user who fails
			// the check never gets them set here.
			Session["UserID"] = rUserAndRole.nUserID;
			Session["RoleID"] = rUserAndRole.nRoleID;
			Session["ProjectID"] = rUserAndRole.nProjectID;
			Session["CompanyID"] = rUserAndRole.nCompanyID;
			Session["ModuleID"] = rUserAndRole.nModuleID;
			
			// The redirect target comes from the default-role record, so different default roles
			// can land on different start pages.
			Response.Redirect( rUserAndRole.sDefaultURL );
			
		}
	}
}
