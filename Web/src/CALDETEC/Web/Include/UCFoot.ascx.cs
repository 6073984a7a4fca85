/*
 * A footer user control. On the first request only, it sets the footer panel's background image
 * from the current module's record. It then fills a label with today's long date, the weekday in
 * Chinese, the user name and the role name, followed by a welcome phrase. Inputs come from the
 * session keys nModuleID, nRoleID and sUserName, and from ModulesDB and RolesDB lookups.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
namespace CALDETEC.Web.Include
{
	/// <summary>
	///		UCFoot 的摘要说明。
	/// </summary>
	public abstract class UCFoot : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label lblFootText;
		protected System.Web.UI.WebControls.Panel pnlFoot;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用于初始化页面的用户代码
			
			ModulesDB objModulesDB=new ModulesDB();				
			// Postbacks keep the label text and panel image through view state, so the lookups run
			// only once.
			if (!this.Page.IsPostBack) 				
			{
				string rootPath=System.Configuration.ConfigurationSettings.AppSettings["RootPath"];
				int	nModuleID=0;				
				if (this.Session["nModuleID"]!=null)
				{
					nModuleID=int.Parse(this.Session["nModuleID"].ToString());
					ModulesDetail myModulesDetail=objModulesDB.GetModulesInfo(nModuleID);					
					if (myModulesDetail!=null)
					{
						// A blank sFootImage leaves the panel's background as given in the markup.
						if (myModulesDetail.sFootImage.ToString().Trim()!="")
						{
							pnlFoot.BackImageUrl = rootPath + "/images/" + myModulesDetail.sFootImage.ToString();							
						}
					}					
				}	
				//当前日期处理
				try
				{
					lblFootText.Text=DateTime.Today.ToLongDateString()+"&nbsp;&nbsp;";
					string strDay="";
					// The weekday is mapped from the English DayOfWeek name, so this part does not
					// follow the server culture the way ToLongDateString above does.
					switch(DateTime.Today.DayOfWeek.ToString()) 
					{
						case "Monday": strDay="星期一";break;
						case "Tuesday": strDay="星期二";break;
						case "Wednesday": strDay="星期三";break;
						case "Thursday": strDay="星期四";break;
						case "Friday": strDay="星期五";break;
						case "Saturday": strDay="星期六";break;
						case "Sunday": strDay="星期日";break;							
					}							
					lblFootText.Text=lblFootText.Text + strDay.ToString()+ "&nbsp;&nbsp;";
					// If nRoleID or sUserName is missing, or the role lookup fails, the empty
					// catch swallows the error. The label then keeps only the date and weekday
					// already appended.
					int nRoleID=int.Parse(this.Session["nRoleID"].ToString());
					lblFootText.Text=lblFootText.Text + this.Session["sUserName"].ToString();
					lblFootText.Text=lblFootText.Text + "（" + new RolesDB().GetRolesInfo(nRoleID).sRoleName +"），" + "欢迎您使用本系统！"+"&nbsp;";
				}
				catch
				{
				}
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
