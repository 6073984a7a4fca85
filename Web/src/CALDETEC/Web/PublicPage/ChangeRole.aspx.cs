/*
 * Lists the signed-in user's roles in a grid. When a role is picked, the page rewrites the session
 * identity entries from that user and role, then redirects to the role's default URL under the
 * configured RootPath. Both steps catch and drop every exception.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using CALDETEC.Common;
using CALDETEC.BusinessRules;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.PublicPage
{
	/// <summary>
	/// ChangeRole 的摘要说明。
	/// </summary>
	public class ChangeRole : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgdRole;
		protected System.Web.UI.WebControls.ImageButton ibtBack;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面			
			ibtBack.Attributes["OnClick"] = "javascript:window.history.back(-1); return false;";
			
			if(!Page.IsPostBack)
			{
				// Stays null when the user has no role links or when any lookup throws; it is
				// still converted and bound below.
				RolesDetail[] md_s=null;
				//取用户ID
				try
				{
					int n =int.Parse(Session["nUserID"].ToString());  //登录界面中当前用户的 ID				
					//取该用户的角色，拼成查询角色的字符串条件			
					Role2UserDetail[] md_r2u=new Role2UserDB().GetRole2UserInfo("*", "nUserID", "="+n.ToString());			
					
					if(md_r2u!=null)
					{
						// Builds a comma list of role ids for the query; for example, roles 3 and
						// 7 give "3,7", used as "in (3,7)".
						string s="";
						for(int i=0;i<md_r2u.Length;i++)
						{
							if(s=="")
							{
								s=md_r2u[i].nRoleID.ToString();
							}
							else
							{
								s=s + "," +md_r2u[i].nRoleID.ToString();
							}
						}
						//查当前用户的角色显示
						md_s = new RolesDB().GetRolesInfo("*", "nRoleID", "in (" + s.ToString() + ")");			
					}
				}
				catch
				{}

				System.Data.DataTable dtb = ArraryToDataTable.rConvertArraryToDataTable(md_s, typeof(RolesDetail));
				dgdRole.DataSource = dtb;
				dgdRole.DataBind();
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdRole.SelectedIndexChanged += new System.EventHandler(this.dgdRole_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgdRole_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//取选择用户变换得的角色ID
			int nRole = 0; //初始化，未选中，显示者错误页面
			try
			{
				// The role id is read from the first cell of the selected row, so the grid's first
				// column must show the id as integer text.
				nRole = int.Parse(dgdRole.SelectedItem.Cells[0].Text);////2005-05-09初定nRoleID为第一列数据,目前设定角色ID为int型数据
				//根据UserID获取UserName
				int nUserID = int.Parse(Session["nUserID"].ToString());
				string sLoginName = new UsersDB().GetUsersInfo(nUserID).sUserCode;

				//首先将SESSION中相关的信息重新写入
				//然后跳转到变换后的角色默认页面

				// 读取用户、角色相关信息
				UserAndRoleDetail md = new Role2UserDB().rGetUserRole(sLoginName, nRole);
				// A null result means no user-role record was found. The session is left unchanged
				// and the page stays after the alert.
				if(md!=null)
				{
					Session["nUserID"] = md.nUserID;			//用户 ID
					Session["nRoleID"] = md.nRoleID;			//角色 ID
					Session["nSystemRole"] = md.nSystemRole;	//超级 ID
					Session["nProjectID"] = md.nProjectID;		//客户 ID
					Session["nCompanyID"] = md.nCompanyID;		//所属公司 ID
					Session["nModuleID"] = md.nModuleID;		//模块 ID
					// ------------------------------
					Session["sOperatorCode"] = md.sUserCode;		//登录名用于记录操作日志
					Session["sUserName"] = md.sUserName;	//用户中文名称（名字）
				}
				else					
				{
					Response.Write("<script language= javascript>alert('系统提示：该用户未设置角色！');</script>");
					return;
				}
				
				//显示角色的默认URL
				string sPath = ConfigurationSettings.AppSettings["RootPath"];
								
				//重定向到角色的默认页面
				Response.Redirect(sPath + md.sDefaultURL);
			}

			catch{}
            

		}
	}
}
