/*
 * Signs a user in and sets up the Session values the rest of the site reads. There are two ways
 * in. OnInit reads a user name out of the AUTH_PASSWORD server variable on every request and logs
 * in without a form when it finds one. Otherwise the login button checks the typed name and
 * password. Both paths end in User_Login. It resolves the user's role, stores user, role, project,
 * company and module IDs in Session, and passes the company to ProjectMng. It then redirects to
 * the role's default page under the configured RootPath.
 */
#region System
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

#endregion

namespace CALDETEC.Web.PublicPage
{
    #region LoginPage Class
    /// <summary>
    /// 系统登录页面
    /// </summary>
    public class LoginPage : System.Web.UI.Page
    {
        #region 控件定义
        protected System.Web.UI.WebControls.ImageButton LoginButton;
        protected System.Web.UI.WebControls.Label Label1;
        /// <summary>
        /// NAME and PWD hold the typed credentials that LoginButton_Click passes on.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox NAME;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.LinkButton LinkButton3;
        protected System.Web.UI.WebControls.LinkButton LinkButton4;
        protected System.Web.UI.WebControls.LinkButton LinkButton5;
        protected System.Web.UI.WebControls.LinkButton LinkButton6;
        protected System.Web.UI.WebControls.LinkButton LinkButton7;
        protected System.Web.UI.WebControls.LinkButton LinkButton8;
        protected System.Web.UI.WebControls.LinkButton LinkButton9;
        /// <summary>
        /// Shown only by LoginButton_Click after the credential check rejects a login.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblDisplay;
        protected System.Web.UI.WebControls.TextBox PWD;
        #endregion

        #region 页面的加载
        /// <summary>
        /// Runs after OnInit, so it only runs when automatic login did not redirect. The error
        /// label is hidden at the start of every request. The click handler runs after Load and
        /// shows it again, so the message appears only on the response to a failed attempt.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用于正在进行页面初始化的用户代码
            this.lblDisplay.Visible = false;
			if (!IsPostBack) 
			{
				// Server.MapPath(".") gives the physical folder of this page. That path goes to
				// RunTimeParameterMng only on the first GET, not on postbacks.
				string sApplicationPath = Server.MapPath(@".");
				new CALDETEC.BusinessRules.RunTimeParameterMng().ChangeRunTimeParameterToXml(sApplicationPath);
			}
		}
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// Automatic login runs on every request, postbacks included. When a name is found and
			// has a role, User_Login redirects, and the rest of the page life cycle, including
			// LoginButton_Click, does not run.
			string UserName = "";
			string x = Request.ServerVariables.Get("AUTH_PASSWORD");

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(DEBUG.TRACE_INFO, "销售控制：ProcessDB", "rGetSpecialHandlingCharge","Auth=***");
			string[] x1 = x.Split(',');
			string[] x2 = x1[0].Split('=');
			if(x2.Length>1) UserName = x2[1];
			string[] x3= UserName.Split('\\');
			if(x3.Length>1) UserName = x3[1];
			string[] x4= UserName.Split('"');
			if(x4.Length>1) UserName = x4[0];
			// An empty or whitespace-only name skips automatic login and leaves the form for
			// manual entry.
			if(UserName.Trim().Length>0) 
			User_Login(UserName);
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

		#region 关于登陆时的检查和事件的处理
        //用户登陆的处理
        private void User_Login(string Name)
        {
			CALDETEC.BusinessRules.LoginMng LM = new CALDETEC.BusinessRules.LoginMng();

			CALDETEC.Common.Data.UserAndRoleDetail URDetail = new CALDETEC.Common.Data.UserAndRoleDetail();
			
			CALDETEC.Common.Data.Role2UserDetail [] R2UDetail;
			
			// The user's default role comes first; a null result sends control to the fallback
			// below.
			URDetail = new CALDETEC.DataAccess.Role2UserDB().rGetUserDefaultRole(Name);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(DEBUG.TRACE_INFO, "系统管理（页面层）","LoginPage/User_Login()000 URDetail = ",URDetail,typeof(CALDETEC.Common.Data.UserAndRoleDetail));


			// Any exception in the fallback is swallowed, for example indexing an empty or null
			// result. URDetail then stays null, which leads to the no-role alert.
			if(URDetail==null)
			{
				try
				{
					CALDETEC.Common.Data.UsersDetail [] UDetail; 
					// The fallback looks the user up by sUserCode, with single quotes doubled
					// inside the literal, and takes the first match's nUserID.
					UDetail = new CALDETEC.DataAccess.UsersDB().GetUsersInfo("*","sUserCode","='"+Name.ToString().Replace("'","''")+"'");
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(DEBUG.TRACE_INFO, "系统管理（页面层）","LoginPage/User_Login() UDetail = ",UDetail,typeof(CALDETEC.Common.Data.UsersDetail));

					int nUserID = UDetail[0].nUserID;
					
					R2UDetail = new CALDETEC.DataAccess.Role2UserDB().GetRole2UserInfo("*","nUserID","="+nUserID.ToString());
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(DEBUG.TRACE_INFO, "系统管理（页面层）","LoginPage/User_Login() R2UDetail = ",R2UDetail,typeof(CALDETEC.Common.Data.Role2UserDetail));
					// Only the first role link is used when a user has several, and the
					// user-and-role detail is loaded for that role.
					if(R2UDetail!=null)
					{
						int nRoleID = R2UDetail[0].nRoleID;
						URDetail = new CALDETEC.DataAccess.Role2UserDB().rGetUserRole(Name,nRoleID);
						CALDETEC.Common.Debug.TraceDebug.nWriteLog(DEBUG.TRACE_INFO, "系统管理（页面层）","LoginPage/User_Login()111 URDetail = ",URDetail,typeof(CALDETEC.Common.Data.UserAndRoleDetail));
					}
				}
				catch
				{}
			}
			
            // Session keys are written only when a role was resolved by either route.
            if(URDetail!=null)
            {
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(DEBUG.TRACE_INFO, "系统管理（页面层）","LoginPage/User_Login() URDetail = ",URDetail,typeof(CALDETEC.Common.Data.UserAndRoleDetail));
				//记录到Sesson中
				Session["nUserID"]=URDetail.nUserID;
				// Other pages read these keys; ProjectSelect, for example, reads nCompanyID,
				// nSystemRole and nProjectID.
				Session["nRoleID"]=URDetail.nRoleID;
				Session["nSystemRole"]=URDetail.nSystemRole;
				Session["nProjectID"]=URDetail.nProjectID;
				Session["nCompanyID"]=URDetail.nCompanyID;
				Session["nModuleID"]=URDetail.nModuleID;
				Session["sOperatorCode"]=URDetail.sUserCode;
				Session["sUserName"]=URDetail.sUserName;
				
				//Xml方式的项目设置
				string sApplicationPath = Server.MapPath(@".");
				// The application path and the user's company ID go to ChangeProjectToXml.
				// ProjectSelect later loads its lists from a per-company Project.xml under
				// PublicPage.
				new CALDETEC.BusinessRules.ProjectMng().ChangeProjectToXml(sApplicationPath,URDetail.nCompanyID);
            }
            else
            {
			    // A user with no role gets a browser alert and stays on this page. The return
			    // skips the redirect, and no Session keys are written in this branch.
			    Response.Write("<script language= javascript>alert('系统提示：该用户未设置角色！');</script>");
                return ;
            }
            
            
            string sRootPath = System.Configuration.ConfigurationSettings.AppSettings["RootPath"];
            // No separator is added: RootPath "/App" and sDefaultURL "/Sales/Main.aspx" give
            // "/App/Sales/Main.aspx".
            Response.Redirect(sRootPath + URDetail.sDefaultURL);
        }

		//检查是否超出数据库软件限制
        private int nCheckLicense()
        {
			string sPort = System.Configuration.ConfigurationSettings.AppSettings["LicenseServerPort"].ToString();
			string encryptKey = System.Configuration.ConfigurationSettings.AppSettings["License"].ToString();
			string path = "tcp://localhost:" + sPort + "/License";


			//创建一个Tcp信道 
			System.Runtime.Remoting.Channels.Tcp.TcpClientChannel chan=new System.Runtime.Remoting.Channels.Tcp.TcpClientChannel();
			System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(chan); 

			try
			{
				CALDETEC.License.ILicense ica = (CALDETEC.License.ILicense)(Activator.GetObject( 
					typeof(CALDETEC.License.ILicense),
					path)); 

				if (ica==null)
				{
					Response.Write ("<script language=javascript>alert('License服务器没有启动');</script>");
					System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(chan);
					return -1; 
				}
			
				string b = ica.sCheckLicense(encryptKey);
				string c = b.Substring(0,1);
				if (c=="0")
				{
					string d = b.Substring(1,3);
                    int nLianceseProject = int.Parse(b);
                    CALDETEC.BusinessRules.ProjectMng  PM=new CALDETEC.BusinessRules.ProjectMng();
                    PM.vUpdateAuthorizationProjectNum(nLianceseProject );
				}
				else
				{
					Response.Write("<script language=javascript>alert('License过期或错误,请与思源集团技术服务部联系,谢谢!');</script>");	
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(CALDETEC.DEBUG.TRACE_ERROR  ,"登录页面", b);
					System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(chan);
					return -3;
				}
			}
			catch (Exception)
			{
				Response.Write("<script language=javascript>alert('请检查License服务器是否正常启动');</script>");	
				System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(chan);
				return -2;
			}

			System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(chan);
            return 0;
        }
        //清除所有的Session
        private void ClearSession()
        {
            // Each listed key is set to null so that a rejected attempt does not keep the previous
            // login's values under them.
            Session["nUserID"]=null;
            Session["nRoleID"]=null;
            Session["nProjectID"]=null;
            Session["nCompanyID"]=null;
            Session["nModuleID"]=null;
            Session["sOperatorCode"]=null;
            Session["sUserName"]=null;
        }
        //按下登陆按钮事件的处理
        private void LoginButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Clearing happens before the credential check, so even a failed attempt drops the
            // earlier login's IDs.
            ClearSession();
            string sUserName = NAME.Text;
            string sPWD = PWD.Text;
            CALDETEC.BusinessRules.LoginMng LM = new CALDETEC.BusinessRules.LoginMng();
            //检查用户登陆是否合格
            int nC = LM.nCheckLoginUser(sUserName , sPWD );
            // nCheckLoginUser returns 0 for accepted credentials. Any other value only reveals the
            // error label, and the Session stays cleared.
            if (nC!=0)
            {
                this.lblDisplay.Visible = true;
            }
            else
            {
                // The typed name is passed on as entered, so User_Login looks the user up by
                // exactly that text.
                User_Login(sUserName);
            }
        }
		private void LinkButton2_Click(object sender, EventArgs e)
		{
			Session["nUserID"]=3;
			Session["nProjectID"]=8;
			Session["nCompanyID"]=5;
			Session["nModuleID"]=2;
			Session["nRoleID"]=9;
			Session["sOperatorCode"]="1";
			Session["sUserName"]="测试用户";
			string sRootPath = System.Configuration.ConfigurationSettings.AppSettings["RootPath"];
			Response.Redirect(sRootPath + @"/Sales/VelvaRia.aspx");
		}
		private void LinkButton3_Click(object sender, EventArgs e)
		{
			Session["nUserID"]=3;
			Session["nProjectID"]=8;
			Session["nCompanyID"]=5;
			Session["nModuleID"]=3;
			Session["nRoleID"]=9;
			Session["sOperatorCode"]="1";
			Session["sUserName"]="测试用户";
			string sRootPath = System.Configuration.ConfigurationSettings.AppSettings["RootPath"];
			Response.Redirect(sRootPath + @"/Financial/FinancialOperate/PaymentManage.aspx");
		}
		private void LinkButton4_Click(object sender, EventArgs e)
		{
			Session["nUserID"]=3;
			Session["nProjectID"]=8;
			Session["nCompanyID"]=5;
			Session["nModuleID"]=4;
			Session["nRoleID"]=9;
			Session["sOperatorCode"]="1";
			Session["sUserName"]="测试用户";
			string sRootPath = System.Configuration.ConfigurationSettings.AppSettings["RootPath"];
			Response.Redirect(sRootPath + @"/OpportunityManage/OpportunityGroup.aspx");
		}
		private void LinkButton5_Click(object sender, EventArgs e)
		{
		}
		private void LinkButton6_Click(object sender, EventArgs e)
		{
			Session["nUserID"]=3;
			Session["nProjectID"]=8;
			Session["nCompanyID"]=5;
			Session["nModuleID"]=6;
			Session["nRoleID"]=9;
			Session["sOperatorCode"]="1";
			Session["sUserName"]="测试用户";
			string sRootPath = System.Configuration.ConfigurationSettings.AppSettings["RootPath"];
			Response.Redirect(sRootPath + @"/Financial/FinancialOperate/PaymentManage.aspx");
		}
		private void LinkButton7_Click(object sender, EventArgs e)
		{
			Session["nUserID"]=3;
			Session["nProjectID"]=8;
			Session["nCompanyID"]=5;
			Session["nModuleID"]=7;
			Session["nRoleID"]=9;
			Session["sOperatorCode"]="1";
			Session["sUserName"]="测试用户";
			string sRootPath = System.Configuration.ConfigurationSettings.AppSettings["RootPath"];
			Response.Redirect(sRootPath + @"/MarketingManage/PriceManage.aspx");
		}
		private void LinkButton8_Click(object sender, EventArgs e)
		{
			Session["nUserID"]=3;
			Session["nProjectID"]=8;
			Session["nCompanyID"]=5;
			Session["nModuleID"]=8;
			Session["nRoleID"]=9;
			Session["sOperatorCode"]="1";
			Session["sUserName"]="测试用户";
			string sRootPath = System.Configuration.ConfigurationSettings.AppSettings["RootPath"];
			Response.Redirect(sRootPath + @"/ProjectSetting/HouseMaintenance/ProjectManage.aspx");
		}

		private void LinkButton9_Click(object sender, EventArgs e)
		{
			Session["nUserID"]=3;
			Session["nProjectID"]=8;
			Session["nCompanyID"]=5;
			Session["nModuleID"]=9;
			Session["nRoleID"]=9;
			Session["sOperatorCode"]="1";
			Session["sUserName"]="测试用户";
			string sRootPath = System.Configuration.ConfigurationSettings.AppSettings["RootPath"];
			Response.Redirect(sRootPath + @"/SystemAdministrate/MenuSetting.aspx");
		}
		#endregion
		
	}
	#endregion
}
