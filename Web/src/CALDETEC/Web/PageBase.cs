/*
 * Base page class that reads the logged-in operator's data from session and applies permissions to
 * the whole page and to single controls. The nGet and sGet accessors and CheckSessionStatus all
 * redirect to the login page, with the current path as returnUrl, when their session key is
 * missing or blank. CALDETEC_PageInit takes the page as its argument and fills rOperatorDetail
 * from session. It then asks LoginMng whether the operator may open the page, ends the response if
 * not, and blocks each control whose ID matches an operation the operator lacks. GetOperatorDetail
 * instead builds a fresh OperatorDetail through the accessors.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Globalization;

using CALDETEC.Common.Data;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web 
{
	public partial class PageBase : System.Web.UI.Page
	{
		/// <summary>
		/// 页面编码
		/// </summary>
		public string sCurrentPageCode = "";
		/// <summary>
		/// 操作者信息
		/// </summary>
		public OperatorDetail rOperatorDetail = new OperatorDetail(); 

		/// <summary>
		/// 用户控件集合
		/// </summary>
		private Hashtable UserControl=new Hashtable();
		/// <summary>
		/// 数字型样式
		/// </summary>
		protected static System.Globalization.NumberFormatInfo nfi = null;

		public PageBase()
		{
		}

		#region Session公共部分方法
		/// <summary>
		/// 获取操作员ID
		/// </summary>
		/// <returns>string</returns>
		public int nGetUserID()
		{
			// Every accessor follows this pattern: a missing or whitespace-only key redirects to
			// login with the current file path as returnUrl. Otherwise the stored value is parsed,
			// so a value that is not an integer throws FormatException.
			if(Session["nUserID"] == null || Session["nUserID"].ToString().Trim() =="")
			{
				string sReturnUrl;
				// 为了正常跳转, RootPath 是必须有的
				sReturnUrl = Request.CurrentExecutionFilePath ;	//	/sampleproject/bl/test_conn.aspx
				string sRootPath;
				sRootPath = ConfigurationSettings.AppSettings["RootPath"] ;	// /SampleProject        
				Response.Redirect(sRootPath + "/PublicPage/LoginPage.aspx?returnUrl=" + sReturnUrl);
				// 如果是在子页面中, 下面的不会执行
				return 0;
			}
			else
				return int.Parse(Session["nUserID"].ToString());
		}

		/// <summary>
		/// 获取操作员角色
		/// </summary>
		/// <returns>string</returns>		
		public int nGetRoleID()
		{
			if(Session["nRoleID"] == null || Session["nRoleID"].ToString().Trim() =="")
			{
				 string sReturnUrl;
				// 为了正常跳转, RootPath 是必须有的
				sReturnUrl = Request.CurrentExecutionFilePath ;	//	/sampleproject/bl/test_conn.aspx
				string sRootPath;
				sRootPath = ConfigurationSettings.AppSettings["RootPath"] ;	// /SampleProject        
				Response.Redirect(sRootPath + "/PublicPage/LoginPage.aspx?returnUrl=" + sReturnUrl);
				// 如果是在子页面中, 下面的不会执行
				return 0;
			}
			else
				return int.Parse(Session["nRoleID"].ToString());
		}

		/// <summary>
		/// 获取操作员系统操作权限
		/// </summary>
		/// <returns>string</returns>	
		public int nGetSystemRole()
		{
			if(Session["nSystemRole"] == null || Session["nSystemRole"].ToString().Trim() =="")
			{
				 string sReturnUrl;
				// 为了正常跳转, RootPath 是必须有的
				sReturnUrl = Request.CurrentExecutionFilePath ;	//	/sampleproject/bl/test_conn.aspx
				string sRootPath;
				sRootPath = ConfigurationSettings.AppSettings["RootPath"] ;	// /SampleProject        
				Response.Redirect(sRootPath + "/PublicPage/LoginPage.aspx?returnUrl=" + sReturnUrl);
				// 如果是在子页面中, 下面的不会执行
				return 0;
			}
			else
				return int.Parse(Session["nSystemRole"].ToString());
		}

		/// <summary>
		/// 获取用户所在的项目
		/// </summary>
		/// <returns>int</returns>	
		public int nGetProjectID()
		{
			if(Session["nProjectID"] == null || Session["nProjectID"].ToString().Trim() =="")
			{
				 string sReturnUrl;
				// 为了正常跳转, RootPath 是必须有的
				sReturnUrl = Request.CurrentExecutionFilePath ;	//	/sampleproject/bl/test_conn.aspx
				string sRootPath;
				sRootPath = ConfigurationSettings.AppSettings["RootPath"] ;	// /SampleProject        
				Response.Redirect(sRootPath + "/PublicPage/LoginPage.aspx?returnUrl=" + sReturnUrl);
				// 如果是在子页面中, 下面的不会执行
				return 0;
			}
			else
				return int.Parse(Session["nProjectID"].ToString());
		}

		/// <summary>
		/// 当前所用模块
		/// </summary>
		/// <returns>int</returns>	
		public int nGetModuleID()
		{
			if(Session["nModuleID"] == null || Session["nModuleID"].ToString().Trim() =="")
			{
				 string sReturnUrl;
				// 为了正常跳转, RootPath 是必须有的
				sReturnUrl = Request.CurrentExecutionFilePath ;	//	/sampleproject/bl/test_conn.aspx
				string sRootPath;
				sRootPath = ConfigurationSettings.AppSettings["RootPath"] ;	// /SampleProject        
				Response.Redirect(sRootPath + "/PublicPage/LoginPage.aspx?returnUrl=" + sReturnUrl);
				// 如果是在子页面中, 下面的不会执行
				return 0;
			}
			else
				return int.Parse(Session["nModuleID"].ToString());
		}

		public int nGetCompanyID()
		{
			if(Session["nCompanyID"] == null || Session["nCompanyID"].ToString().Trim() =="")
			{
				 string sReturnUrl;
				// 为了正常跳转, RootPath 是必须有的
				sReturnUrl = Request.CurrentExecutionFilePath ;	//	/sampleproject/bl/test_conn.aspx
				string sRootPath;
				sRootPath = ConfigurationSettings.AppSettings["RootPath"] ;	// /SampleProject        
				Response.Redirect(sRootPath + "/PublicPage/LoginPage.aspx?returnUrl=" + sReturnUrl);
				// 如果是在子页面中, 下面的不会执行
				return 0;
			}
			else
				return int.Parse(Session["nCompanyID"].ToString());
		}

		public string sGetOperatorCode()
		{
			// This accessor reads the session key sGetOperatorCode, while CALDETEC_PageInit reads
			// sOperatorCode.
			if(Session["sGetOperatorCode"] == null || Session["sGetOperatorCode"].ToString().Trim() =="")
			{
				 string sReturnUrl;
				// 为了正常跳转, RootPath 是必须有的
				sReturnUrl = Request.CurrentExecutionFilePath ;	//	/sampleproject/bl/test_conn.aspx
				string sRootPath;
				sRootPath = ConfigurationSettings.AppSettings["RootPath"] ;	// /SampleProject        
				Response.Redirect(sRootPath + "/PublicPage/LoginPage.aspx?returnUrl=" + sReturnUrl);
				// 如果是在子页面中, 下面的不会执行
				return "";
			}
			else
				return Session["sGetOperatorCode"].ToString();
		}

		public string sGetUserName()
		{
			if(Session["sUserName"] == null || Session["sUserName"].ToString().Trim() =="")
			{
				string sReturnUrl;
				// 为了正常跳转, RootPath 是必须有的
				sReturnUrl = Request.CurrentExecutionFilePath ;	//	/sampleproject/bl/test_conn.aspx
				string sRootPath;
				sRootPath = ConfigurationSettings.AppSettings["RootPath"] ;	// /SampleProject        
				Response.Redirect(sRootPath + "/PublicPage/LoginPage.aspx?returnUrl=" + sReturnUrl);
				// 如果是在子页面中, 下面的不会执行
				return "";
			}
			else
				return Session["sUserName"].ToString();
		}

		
		#endregion


		#region "check session exists"
		public bool CheckSessionStatus()
		{
			string sReturnUrl="";
            // Checks only nUserID, returning true when it is present and otherwise redirecting to
            // login and returning false.
            if ( Session["nUserID"] == null || Session["nUserID"].ToString().Trim() =="")
			{
				sReturnUrl = Request.CurrentExecutionFilePath;	// bl/LableControl.aspx
				string sRootPath;
				sRootPath = ConfigurationSettings.AppSettings["RootPath"];	// /SampleProject        
				Response.Redirect(sRootPath + "/PublicPage/LoginPage.aspx?returnUrl=" + sReturnUrl);
				// 如果是在子页面中, 下面的不会执行
				return false;
			}
			else
				return true;
		}

		#endregion

		#region 用户控件权限部分
		/// <summary>
		/// 取得页面中的用户控件
		/// </summary>
		/// <param name="Sender"></param>
		private void GetUserControl(Control Sender)
		{
			//遍历当前页面中的所有控件
            for (int j=0; j < Sender.Controls.Count ; j++)
            {
				//如果该控件集合中的成员是用户控件
				if(Sender.Controls[j].GetType().BaseType.BaseType.FullName.IndexOf("UserControl") > 0)
				{
					// A control counts as a user control when the full name of its type's
					// grandparent contains UserControl after position 0. Such a control is stored
					// under the next integer key and its children are not searched, while other
					// controls with children are searched recursively.
					UserControl.Add(UserControl.Count,Sender.Controls[j]);
				}
				else if(Sender.Controls[j].Controls.Count >0)
				{
					GetUserControl(Sender.Controls[j]);
				}
			}
		}

		/// <summary>
		/// 在页面控件集合中查找指定控件，如果未找到则返回为空
		/// </summary>
		/// <param name="Sender">需要查找的页面或控件</param>
		/// <param name="controlID">需要查找的控件编码</param>
		/// <returns></returns>
		private Control MyFindControl(Control Sender,string controlID)
		{
			// Performs a depth-first search for a control whose ID equals controlID, ignoring
			// case. Sender.FindControl is tried first and its hit is discarded unless the IDs
			// match. Then each child that has children is searched recursively, stopping at the
			// first match, and null is returned when nothing matches.
			Control FindControl=null;
			//="UC_DetailTable1" 
			FindControl = Sender.FindControl(controlID);
			//web form处理ID会产生"_ctl",因此需要判断
			if(FindControl != null && FindControl.ID.ToLower() != controlID.ToLower())
			{
				FindControl = null;
			}
			//如果没找到
			if(FindControl == null)
			{
				//如果页面存在子级控件
				for(int j=0; j < Sender.Controls.Count ; j++)
				{
					if(Sender.Controls[j].Controls.Count > 0)
					{
						//"UC_DetailTable1":查找的控件ID
						if(FindControl == null)
							FindControl = MyFindControl(Sender.Controls[j],controlID);

						if(FindControl != null)
						{
							if(FindControl.ID.ToLower() != controlID.ToLower())
							{
								FindControl=null;
							}
							else
							{
								break;
							}
						}
					}
				}

			}
			return FindControl;
		}

        /// <summary>
		/// 初始化页面中显示内容根据权限设置
		/// </summary>
		/// <param name="CurrentPage"></param>
		public void CALDETEC_PageInit(Control CurrentPage)
		{
			// 数值不要有千位分隔符
			nfi = new CultureInfo( "en-US", false ).NumberFormat;
			// nfi is static, so every page in the application shares it, and it is rebuilt as
			// en-US formatting on each call.
			nfi.NumberGroupSeparator = "";
			// Drops the last five characters of the page's runtime type name to get the page code,
			// so a type named OrderList_aspx gives OrderList. This code drives the operation query
			// and both permission lookups below.
			sCurrentPageCode = CurrentPage.GetType().Name.Substring(0, CurrentPage.GetType().Name.Length  - 5);

			int nSystemTest ;
			// 测试的时候改为0，正式发布为1
			nSystemTest = 1 ;
			// With nSystemTest at 0 the session is filled with fixed sample values. At 1,
			// CheckSessionStatus either confirms nUserID or redirects, in which case this method
			// returns.
			if (nSystemTest == 0 )
			{
				Session["nUserID"] = 1 ;
				Session["nProjectID"] = 8 ;
				Session["nCompanyID"] = 5 ;
				Session["nModuleID"] = 2 ;
				Session["nRoleID"] = 2 ;
				Session["sOperatorCode"] = "velvaria" ;
				Session["sUserName"] = "示例用户";
			}
			//=== 为了正常登陆系统, 所以此段不可处理任何异常
			else if (CheckSessionStatus() == false)
				return ;
			//=== end
			
			//--得到操作员信息
			try
			{
				// A missing session key makes ToString throw and a value that is not an integer
				// makes int.Parse throw. Either one lands in the catch, which redirects to login.
				rOperatorDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString())  ;
				rOperatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString())  ;
				rOperatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString())  ;
				rOperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString()  ;
				rOperatorDetail.dtOperatorDate =  DateTime.Today ;
				rOperatorDetail.nModuleID =int.Parse(Session["nModuleID"].ToString())  ;
				rOperatorDetail.nRoleID = int.Parse(Session["nRoleID"].ToString())  ;

				//--得到操作ID
				CALDETEC.DataAccess.SystemOperateDB aSystemOperateDB = new CALDETEC.DataAccess.SystemOperateDB() ;
				SystemOperateDetail[] r_SystemOperateDetail;
				// Queries the operation records whose sSystemOperateCode equals the page code and
				// uses the first record's ID. A null result falls back to the fixed ID 9.
				r_SystemOperateDetail =aSystemOperateDB.GetSystemOperateInfo("*","sSystemOperateCode","='" + sCurrentPageCode.ToString() + "'")  ;
				if (r_SystemOperateDetail != null)
					rOperatorDetail.nSystemOperateID = r_SystemOperateDetail[0].nSystemOperateID ;
				else
					rOperatorDetail.nSystemOperateID = 9;
				rOperatorDetail.sUserName = Session["sUserName"].ToString().ToString() ;
			}
			catch
			{
				/*
				 * 由于环境不正确
				 */
				string sRootPath;
				// The redirect carries the current file path as returnUrl, the same way the
				// session accessors do.
				sRootPath = ConfigurationSettings.AppSettings["RootPath"];	// /SampleProject
				Response.Redirect(sRootPath + "/PublicPage/LoginPage.aspx?returnUrl=" + Request.CurrentExecutionFilePath);
				return;

				rOperatorDetail.nCompanyID = 5 ;
				rOperatorDetail.nOperatorID = 1 ;
				rOperatorDetail.nProjectID = 8 ;
				rOperatorDetail.sOperatorCode = "Velvaria" ;
				rOperatorDetail.dtOperatorDate =  DateTime.Today ;
				rOperatorDetail.nModuleID = 2 ;
				rOperatorDetail.nRoleID = 2;
				rOperatorDetail.nSystemOperateID =1 ;
				rOperatorDetail.sUserName = "示例用户" ;
			}



			//=== 控制页面级权限 ==================================================
			LoginMng aLoginMng = new LoginMng() ;

			int nReturn;
			// A result of 0 means the page itself is denied. A message with the operator, role,
			// operation ID and page code is written, and Response.End stops the request.
			nReturn = aLoginMng.nHaveFunctionRight(rOperatorDetail.nOperatorID ,rOperatorDetail.nRoleID,sCurrentPageCode,sCurrentPageCode);
			if (nReturn == 0)
			{
				Response.Write("对不起，您没有访问本页面的权限！"+rOperatorDetail.nOperatorID +"--"+ rOperatorDetail.nRoleID.ToString()+"--"+rOperatorDetail.nSystemOperateID.ToString() + "--" + sCurrentPageCode + "--<br>");
				Response.Write ("<a href=\"javascript:history.back()\" >请点击此处返回前页</a>");
				// 下面表示请求终止
				Response.End () ;
			}
			//=== end 控制页面级权限 ==============================================

			// 取滤页面已有的权限集合
			PageRightDetail[] rPageRightDetail;
			// The result holds rights for operations on this page. Only entries with nHaveRight 0
			// are acted on, and a null result leaves every control unchanged.
			rPageRightDetail = aLoginMng.nHavePageRight(rOperatorDetail.nOperatorID ,rOperatorDetail.nRoleID,sCurrentPageCode);
			string sSystemOperateCode;
			int nHaveIt;
			nHaveIt = 0;
			if (rPageRightDetail != null)
			{
				for (int i = 0; i < rPageRightDetail.Length; i ++)
				{
					sSystemOperateCode = rPageRightDetail[i].sSystemOperateCode ;
					nHaveIt = rPageRightDetail[i].nHaveRight;
					if (nHaveIt == 0)
					{
						// The control is matched by an ID equal to the operation code. The switch
						// then compares exact runtime type names, so derived control types fall to
						// default. ImageButton, Button and LinkButton get an OnMouseDown handler
						// that alerts and returns false, while a HyperLink loses its NavigateUrl.
						Control objControl = MyFindControl(CurrentPage, sSystemOperateCode);

						//根据button找出执行功能
						if (objControl != null)
						{
							//判定控件类型，再分别执行操作
							switch(objControl.GetType().ToString())
							{
								// 图象按钮
								case "System.Web.UI.WebControls.ImageButton":
									((WebControl)objControl).Attributes["OnMouseDown"] = "javascript:alert('对不起，无此权限！');return false;";
									break;
								case "System.Web.UI.WebControls.Button":

									((WebControl)objControl).Attributes["OnMouseDown"] = "javascript:alert('对不起，无此权限！');return false;";	
									break;
								case "System.Web.UI.WebControls.LinkButton":

									((WebControl)objControl).Attributes["OnMouseDown"] = "javascript:alert('对不起，无此权限！');return false;";
									break;
								case "System.Web.UI.WebControls.HyperLink":
									((HyperLink)objControl).NavigateUrl="";
									break;
								default:
									break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// 取得操作员所属人员信息
		/// </summary>
		/// <returns>操作员信息明细属性</returns>
		public OperatorDetail GetOperatorDetail()
		{
			// Builds a separate OperatorDetail, distinct from the rOperatorDetail field, through
			// the session accessors, so any missing key redirects to login. sOperatorCode,
			// nModuleID and nSystemOperateID are not set here, and dtOperatorDate takes the
			// current time rather than today's date.
			OperatorDetail rOperatorDetail = new OperatorDetail();
			rOperatorDetail.nCompanyID = this.nGetCompanyID();
			rOperatorDetail.nOperatorID = this.nGetUserID();
			rOperatorDetail.nProjectID = this.nGetProjectID();
			rOperatorDetail.nRoleID = this.nGetRoleID();
			rOperatorDetail.sUserName = this.sGetUserName();
			// 这个不能为空的	
			rOperatorDetail.dtOperatorDate = System.DateTime.Now;
			return rOperatorDetail;
		}
		#endregion * 用户控件权限部分 *

	}
}
