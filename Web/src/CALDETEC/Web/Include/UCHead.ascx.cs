/*
 * A header user control that builds the two-level navigation menu for the current module, user and
 * role on every request, postbacks included. First-level entries from rGetFirstMenuStru fill the
 * fixed slots ibtMenu1 to ibtMenu19 or imgMenu1 to imgMenu19 by position. The selected entry's ID
 * then drives rGetSecondMenuStru, whose entries are added to lblSecMenu as labels or links. Module
 * images and colors come from ModulesDB, and the page title is set by an injected script built
 * from the selected menu names. The host page must derive from PageBase, because OnInit casts to
 * it.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
namespace CALDETEC.Web.Include
{ 
	/// <summary>
	///		UCHead 的摘要说明。
	/// </summary>
	public abstract class UCHead : System.Web.UI.UserControl
	{

		protected System.Web.UI.WebControls.ImageButton ibtMenu2;
		protected System.Web.UI.WebControls.ImageButton ibtMenu3;
		protected System.Web.UI.WebControls.ImageButton ibtMenu4;
		protected System.Web.UI.WebControls.ImageButton ibtMenu5;
		protected System.Web.UI.WebControls.ImageButton ibtMenu;
		public System.Web.UI.WebControls.Image imgBlank;
		protected System.Web.UI.WebControls.ImageButton ImageButton4;
		protected System.Web.UI.WebControls.ImageButton ImageButton5;
		protected System.Web.UI.WebControls.ImageButton ImageButton6;
		protected System.Web.UI.WebControls.ImageButton ibtMenu10;
		protected System.Web.UI.WebControls.ImageButton ibtMenu11;
		protected System.Web.UI.WebControls.Image imgMenu2;
		protected System.Web.UI.WebControls.ImageButton ibtMenu6;
		protected System.Web.UI.WebControls.ImageButton ibtMenu7;
		protected System.Web.UI.WebControls.ImageButton ibtMenu9;
		protected System.Web.UI.WebControls.Image imgMenu3;
		protected System.Web.UI.WebControls.Image imgMenu4;
		protected System.Web.UI.WebControls.Image imgMenu5;
		protected System.Web.UI.WebControls.Image imgMenu6;
		protected System.Web.UI.WebControls.Image imgMenu7;
		protected System.Web.UI.WebControls.Image imgMenu8;
		protected System.Web.UI.WebControls.Image imgMenu9;
		protected System.Web.UI.WebControls.Image imgMenu10;
		protected System.Web.UI.WebControls.Label lblSecMenu;
		protected System.Web.UI.WebControls.Image imgTools;
		protected System.Web.UI.WebControls.Image imgIndex2;
		protected System.Web.UI.WebControls.Table tblBackColor;
		protected System.Web.UI.WebControls.Panel pnlIndex3;
		protected System.Web.UI.WebControls.Image imgIndex4;
		protected System.Web.UI.WebControls.Panel pnlIndex1;
		protected System.Web.UI.WebControls.Panel pnlOver;
		protected System.Web.UI.WebControls.ImageButton ibt;
		protected System.Web.UI.WebControls.ImageButton ibtTools;
		protected System.Web.UI.WebControls.ImageButton ibtHelp;
		protected System.Web.UI.WebControls.HyperLink hplCalculator_buy;
		protected System.Web.UI.WebControls.HyperLink hplCalculator;
		protected System.Web.UI.WebControls.HyperLink hplCalendar;
		protected System.Web.UI.WebControls.HyperLink Hyperlink1;
		protected System.Web.UI.WebControls.HyperLink Hyperlink2;
		protected System.Web.UI.WebControls.HyperLink Hyperlink3;
		protected System.Web.UI.WebControls.HyperLink Hyperlink4;
		protected System.Web.UI.HtmlControls.HtmlImage img1;
		protected System.Web.UI.HtmlControls.HtmlImage img22;
		protected System.Web.UI.HtmlControls.HtmlImage img2;
		protected System.Web.UI.HtmlControls.HtmlImage img21;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.ImageButton ibtMenu8;
		protected System.Web.UI.WebControls.Image imgMenu12;
		protected System.Web.UI.WebControls.Image imgMenu13;
		protected System.Web.UI.WebControls.ImageButton ibtMenu17;
		protected System.Web.UI.WebControls.ImageButton ibtMenu15;
		protected System.Web.UI.WebControls.Image imgMenu16;
		protected System.Web.UI.WebControls.Image imgMenu15;
		protected System.Web.UI.WebControls.ImageButton ibtMenu12;
		protected System.Web.UI.WebControls.ImageButton ibtMenu13;
		protected System.Web.UI.WebControls.ImageButton ibtMenu14;
		protected System.Web.UI.WebControls.ImageButton ibtMenu16;
		protected System.Web.UI.WebControls.ImageButton ibtMenu18;
		protected System.Web.UI.WebControls.ImageButton ibtMenu1;
		protected System.Web.UI.WebControls.Image imgMenu1;
		protected System.Web.UI.WebControls.Image imgMenu11;
		protected System.Web.UI.WebControls.Image imgMenu14;
		protected System.Web.UI.WebControls.Image imgMenu17;
		protected System.Web.UI.WebControls.Image imgMenu18;
		protected System.Web.UI.WebControls.ImageButton ibtMenu19;
		protected System.Web.UI.WebControls.Image imgMenu19;
		/// <summary>
		/// This holds the host page, set in OnInit. Its sCurrentPageCode is the fallback page code
		/// when the request carries none.
		/// </summary>
		private PageBase myPageBase;
		protected System.Web.UI.WebControls.ImageButton ibtLogin;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用于初始化页面的用户代码

			string moduleName="";
		
			string rootPath=System.Configuration.ConfigurationSettings.AppSettings["RootPath"];
			imgTools.ImageUrl =rootPath.ToString()+"/images/an-07.gif";
			// The session keys nModuleID, nUserID and nRoleID must be present and numeric;
			// otherwise Page_Load throws.
			int nModuleID=int.Parse(this.Session["nModuleID"].ToString());//模块ID
			string sPageCode="";//页面代码
			if (this.Request.Params["sPageCode"]!=null)
				sPageCode=this.Request.Params["sPageCode"].ToString();
			else
				sPageCode=myPageBase.sCurrentPageCode.ToString();
			int nUserID=int.Parse(this.Session["nUserID"].ToString());//用户ID
			int nRoleID=int.Parse(this.Session["nRoleID"].ToString());//角色ID
			int nMenuID=0;//当前一级菜单ID
			
			
			
			// On null, the lookup inputs are logged and nothing else is set. No module images,
			// second-level menu or title script are produced.
			CALDETEC.Common.Data.MenuStruDetail[] myMenuStruDetailArray=new MenuDictionaryDB().rGetFirstMenuStru(nModuleID,sPageCode,nUserID,nRoleID);                
			if (myMenuStruDetailArray==null)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"界面层 UCHEAD","Page_Load 取第一层","nModuleID="+nModuleID+"sPageCode="+sPageCode+"nUserID="+nUserID+"nRoleID="+nRoleID);				
			}
			else
			{
			
				//20041212:是为了解决同一个用户既是维护人员又是业务人员模块所属ID不一致
				if (myMenuStruDetailArray[0].nModuleID!=nModuleID)
				{					
					// When the first entry belongs to another module, that module is used for the
					// images below. It is also written back to the session, so later requests,
					// such as the footer control's, use it too.
					nModuleID=myMenuStruDetailArray[0].nModuleID;
					this.Session["nModuleID"] = nModuleID;
				}
				// Entry i goes to slot i+1. For example, entry 0 with sImageURL a.gif and sPageURL
				// /x.aspx under RootPath /app makes ibtMenu1 visible with image /app/Images/a.gif
				// and target /app/x.aspx. An entry with no URL instead shows imgMenu1 as a plain
				// image.
				for (int i=0;i<myMenuStruDetailArray.Length;i++)
				{                        
					if (myMenuStruDetailArray[i].sPageURL!="")
					{
						// If several entries are selected, the last one wins. If none is selected,
						// nMenuID stays 0 and is passed to the second-level lookup as 0.
						if (myMenuStruDetailArray[i].nIsSelect==1) //IsSelect为1时表示该菜单当前被选中
						{							
							nMenuID=myMenuStruDetailArray[i].nMenuID;//记住当前一级菜单ID，方便取第二层菜单
							moduleName=myMenuStruDetailArray[i].sMenuName;
						}
						((ImageButton)this.FindControl("ibtMenu"+(i+1).ToString())).ImageUrl=rootPath.ToString()+"/Images/"+myMenuStruDetailArray[i].sImageURL;  
						((ImageButton)this.FindControl("ibtMenu"+(i+1).ToString())).AlternateText=myMenuStruDetailArray[i].sMenuName;
						((ImageButton)this.FindControl("ibtMenu"+(i+1).ToString())).CommandArgument=rootPath.ToString()+myMenuStruDetailArray[i].sPageURL;;
						((ImageButton)this.FindControl("ibtMenu"+(i+1).ToString())).Visible=true;
						CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"界面层 UCHEAD","Page_Load 系统生成URL=",rootPath.ToString()+myMenuStruDetailArray[i].sPageURL);
						CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"界面层 UCHEAD","Page_Load 附加到一级菜单URL=",((ImageButton)this.FindControl("ibtMenu"+(i+1).ToString())).CommandArgument.ToString());						
					}
					else
					{
						((System.Web.UI.WebControls.Image)this.FindControl("imgMenu"+(i+1).ToString())).ImageUrl=rootPath.ToString()+"/Images/"+myMenuStruDetailArray[i].sImageURL; 
						((System.Web.UI.WebControls.Image)this.FindControl("imgMenu"+(i+1).ToString())).Visible=true;
					}
				}
				// For example, 9 entries show img1 and img2, while 8 hide them.
				if (myMenuStruDetailArray.Length>8)
				{
					this.img1.Visible=true;
					this.img2.Visible=true;            
				}
				else
				{
					this.img1.Visible=false;
					this.img2.Visible=false;            
				}
				//取一级菜单结束			
				
				string sMenuForeColor="#000000"; //二级菜单字颜色(非选中状态)
				string sMenuSelectedForeColor="#ff0000";//二级菜单字颜色(选中状态)
				// A module record replaces the header images, the background colors and the two
				// menu text colors. Without one, the defaults above and the markup images remain.
				ModulesDB objModulesDB=new ModulesDB();
				ModulesDetail myModulesDetail=objModulesDB.GetModulesInfo(nModuleID);
				if (myModulesDetail!=null)
				{
					this.pnlIndex1.BackImageUrl=rootPath+"/Images/"+myModulesDetail.sHeadImage1.ToString();
					this.imgIndex2.ImageUrl=rootPath+"/Images/"+myModulesDetail.sHeadImage2.ToString();
					this.pnlIndex3.BackImageUrl=rootPath+"/Images/"+myModulesDetail.sHeadImage3.ToString();
					this.imgIndex4.ImageUrl=rootPath+"/Images/"+myModulesDetail.sHeadImage4.ToString();				
					((TableCell)this.tblBackColor.FindControl("celBackColor")).BackColor=Color.FromName(myModulesDetail.sHeadBackColor.ToString());				
					this.pnlOver.BackColor=Color.FromName(myModulesDetail.sHeadBackColor.ToString());				
					sMenuForeColor=myModulesDetail.sForeColor.ToString();
					sMenuSelectedForeColor=myModulesDetail.sSelectedForeColor.ToString();
				}
		
				// The previous array is overwritten, so from here it holds second-level entries
				// only.
				myMenuStruDetailArray=new MenuDictionaryDB().rGetSecondMenuStru(nMenuID,sPageCode,nUserID,nRoleID);                
				if (myMenuStruDetailArray==null)
				{
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"界面层 UCHEAD","Page_Load 取第二层","nMenuID="+nMenuID+"sPageCode="+sPageCode+"nUserID="+nUserID+"nRoleID="+nRoleID);
					//页面TITLE,标题生成
					Label objTitleLabel=new Label();
					// With no second-level menu, the title is the selected first-level name alone,
					// escaped for a single-quoted script string.
					objTitleLabel.Text="<script language=javascript>document.title = '"+EscapeScriptString(moduleName.ToString())+"';</script>";
					this.Controls.Add(objTitleLabel);
					this.img21.Visible=false;
					this.img22.Visible=false;
				}
				else
				{					
					// Each entry becomes a Label when it has no URL, or a HyperLink to RootPath
					// plus its URL. Each one gets the selected or normal color and is followed by
					// an empty 13-pixel Label used as a spacer.
					for (int i=0;i<myMenuStruDetailArray.Length;i++)
					{   						
						if (myMenuStruDetailArray[i].sPageURL=="") //当前菜单不是超链接
						{                        
							Label objSecMenuLabel=new Label();
							objSecMenuLabel.Text=myMenuStruDetailArray[i].sMenuName;
							if (myMenuStruDetailArray[i].nIsSelect==1)  //当前菜单被选中
							{
								objSecMenuLabel.ForeColor =Color.FromName(sMenuSelectedForeColor);
								// Each selected name is appended after a hyphen. For example,
								// first-level A with selected B gives the title A-B.
								moduleName=moduleName+"-"+ myMenuStruDetailArray[i].sMenuName;
							}
							else
								objSecMenuLabel.ForeColor =Color.FromName(sMenuForeColor);                        
							this.lblSecMenu.Controls.Add(objSecMenuLabel);
						}
						else //当前菜单是超链接
						{                        
							HyperLink objHyperLink=new HyperLink();
							objHyperLink.Text=myMenuStruDetailArray[i].sMenuName;
							objHyperLink.NavigateUrl=rootPath.ToString()+myMenuStruDetailArray[i].sPageURL;
							if (myMenuStruDetailArray[i].nIsSelect==1)  //当前菜单被选中
							{
								objHyperLink.ForeColor =Color.FromName(sMenuSelectedForeColor);
								moduleName=moduleName+"-"+myMenuStruDetailArray[i].sMenuName;
							}
							else
								objHyperLink.ForeColor =Color.FromName(sMenuForeColor);                        
							this.lblSecMenu.Controls.Add(objHyperLink);
						}

						Label objDisLabel=new Label();
						objDisLabel.Width=Unit.Pixel(13);
						this.lblSecMenu.Controls.Add(objDisLabel);
					}                
					// More than 9 entries show img21 and img22; 9 or fewer hide them.
					if (myMenuStruDetailArray.Length>9)
					{
						this.img21.Visible=true;
						this.img22.Visible=true;            
					}
					else
					{
						this.img21.Visible=false;
						this.img22.Visible=false;            
					}

					//页面TITLE,标题生成
					Label objTitleLabel=new Label();
					objTitleLabel.Text="<script language=javascript>document.title = '"+EscapeScriptString(moduleName.ToString())+"';</script>";
					this.Controls.Add(objTitleLabel);
				}
			}
		}

		/// <summary>
		/// This prepares text for a single-quoted JavaScript literal inside a script element.
		/// Backslashes are doubled first so the later escapes are not doubled again. Quotes are
		/// escaped, angle brackets become \x3c and \x3e so the text cannot close the script tag,
		/// and CR and LF become \r and \n. A null input gives an empty string.
		/// </summary>
		private static string EscapeScriptString(string sText)
		{
			if (sText==null)
				return "";
			return sText.Replace("\\","\\\\").Replace("'","\\'").Replace("<","\\x3c").Replace(">","\\x3e").Replace("\r","\\r").Replace("\n","\\n");
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			myPageBase=(PageBase)this.Page;
			InitializeComponent();
			base.OnInit(e);
		}		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtMenu1.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMenu_Click);
			this.ibtMenu2.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMenu_Click);
			this.ibtMenu3.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMenu_Click);
			this.ibtMenu4.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMenu_Click);
			this.ibtMenu5.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMenu_Click);
			this.ibtMenu6.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMenu_Click);
			this.ibtMenu7.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMenu_Click);
			this.ibtMenu8.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMenu_Click);
			this.ibtMenu9.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMenu_Click);
			this.ibtMenu10.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMenu_Click);
			this.ibtMenu11.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMenu_Click);
			this.ibtMenu12.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMenu_Click);
			this.ibtMenu13.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMenu_Click);
			this.ibtMenu14.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMenu_Click);
			this.ibtMenu15.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMenu_Click);
			this.ibtMenu16.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMenu_Click);
			this.ibtMenu17.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMenu_Click);
			this.ibtMenu18.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMenu_Click);
			this.ibtMenu19.Click += new System.Web.UI.ImageClickEventHandler(this.ibtMenu_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}



		#endregion
		/// <summary>
		/// This handler is shared by all 19 first-level buttons. Load runs before postback events,
		/// so the sender's CommandArgument was already rebuilt by Page_Load on this request and
		/// serves as the redirect target.
		/// </summary>
		private void ibtMenu_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"界面层 UCHEAD","ibtMenu_Click 选择一级菜单URL=",((ImageButton)sender).CommandArgument.ToString());
			this.Response.Redirect(((ImageButton)sender).CommandArgument);
		}
	}
}
