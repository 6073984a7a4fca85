/*
 * Builds a two-level navigation menu for the message pages from the NavigationDB entries
 * registered for "SendMessageMain.aspx". Level-1 entries become header rows, and each header's
 * level-2 children become links built by WriteLbl. The HTML and a generated show_submenu script
 * are written into lblList; the script collapses every section and expands the clicked one by
 * index. The child whose nNavigationID is 24 is also loaded into an iframe in divList.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common.Constant;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.MessageManage
{
	/// <summary>
	/// SendMessageMain 的摘要说明。
	/// </summary>
	public class SendMessageMain : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtScript;
		protected System.Web.UI.HtmlControls.HtmlGenericControl divList;
		protected System.Web.UI.WebControls.Label lblList;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
            CALDETEC_PageInit(this);	//生成公共页面构件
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

		private void Page_Load(object sender, System.EventArgs e)
		{
			
			InitMenu();			//初始化菜单

		}

		#region 菜单生成过程代码
		private string WriteLbl(NavigationDetail NDetail)
		{
			string sChild="";
			string sSearchParam;
			// Project, role and user IDs from PageBase are appended to every link; for example,
			// project 3, role 2 and user 7 give "?nProjectID=3&nSystemRoleID=2&nUserID=7".
			sSearchParam = "?nProjectID=" + nGetProjectID().ToString() + "&nSystemRoleID=" + nGetSystemRole().ToString() + "&nUserID=" + nGetUserID();

			//初始化菜单
			NavigationDB ndbNavigationDB = new NavigationDB();
			NavigationDetail[] NDetail2;
			// Children are fetched at level 2 under this header's nNavigationID. If there are
			// none, an empty string is returned and the header's section stays empty.
			NDetail2 = ndbNavigationDB.GetNavigationInfo("SendMessageMain.aspx",2,NDetail.nNavigationID);
			if (NDetail2==null) return sChild;

			sChild = "<TABLE id='Table6' cellSpacing='0' cellPadding='0' width='80%' border='0'>";

			for (int i=0;i<NDetail2.Length;i++)
			{
				// If more than one child across the headers has this ID, the last one processed
				// sets the iframe.
				if (NDetail2[i].nNavigationID == 24)
					divList.InnerHtml = "<iframe height=100% name=main scrolling=no width=100% id=listiframe src=\"" + NDetail2[i].sNavigationPage +"\"></iframe>";
				// Each link calls the client function show with the target page plus the ID
				// parameters, rather than navigating directly.
				sChild = sChild + "<TR>" +
					"<TD height='30'>" + 
					"<a href='#' onclick='show(\"" + NDetail2[i].sNavigationPage + sSearchParam + "\");'>" + NDetail2[i].sNavigationName + "<a></TD></TR>";
			}  

			sChild = sChild  + "</TABLE>" ;

			return sChild;
		}
		
		//生成菜单
		private void InitMenu()
		{
			string sMenuHtml="";
			
			//初始化菜单
			NavigationDB ndbNavigationDB = new NavigationDB();
			NavigationDetail[] NDetail;
			// Level 1 with parent 0 gives the headers. A null result leaves lblList unset and
			// writes no script.
			NDetail = ndbNavigationDB.GetNavigationInfo("SendMessageMain.aspx",1,0);
			if (NDetail==null) return;

			//为菜单赋值			
			sMenuHtml += "<table id=tblMenu height=445 width=190>";

			for (int i=0;i<NDetail.Length;i++)
			{
				//生成标题行
				sMenuHtml +=	"<tr>";
				// Index i ties the header's onclick argument to the ids td_menu{i} and menu{i}
				// that the script looks up.
				sMenuHtml +=	"<td class=button height=25 align=center bgColor=#66ccff" +
					" onclick=\"show_submenu(" + i.ToString() + ");\">";
				sMenuHtml +=	"<font color=white>" + NDetail[i].sNavigationName + "</font>";
				sMenuHtml +=	"</td>";
				sMenuHtml +=	"</tr>";
				sMenuHtml +=	"<tr>";
				sMenuHtml +=	"<td height=100% id=td_menu" + i.ToString() + ">";
				// Every section starts expanded until a header is clicked.
				sMenuHtml +=	"<DIV id=menu" + i.ToString() + " style=\"DISPLAY: block\">";

				//生成菜单明细
				sMenuHtml +=		"<TABLE height=100% cellSpacing=0 cellPadding=0 width=140  border=0>";
				sMenuHtml +=			"<TR>";
				sMenuHtml +=				"<TD valign=top align=center>" +
					WriteLbl(NDetail[i]);
				sMenuHtml +=				"</TD>";
				sMenuHtml +=			"</TR>";
				sMenuHtml +=			"</TABLE>";

				sMenuHtml +=		"</DIV>";
				sMenuHtml +=	"</td>";
				sMenuHtml +=	"</tr>";
			}

			sMenuHtml += "</table>";				
			lblList.Text = sMenuHtml;
			
			//生成javascript
			string sMenuScript = "<SCRIPT language=javascript>";
			sMenuScript += "function show_submenu(id){";
			// The loop bound is the header count fixed at render time, so the script only visits
			// ids that exist in the generated HTML.
			sMenuScript += "for(var j=0;j<" + NDetail.Length.ToString() + ";j++){";
			sMenuScript += "var jj = 'menu'+j;";
			sMenuScript += "var menj = document.getElementById(jj);";
			sMenuScript += "menj.style.display=\"none\";";
			sMenuScript += "var kk = 'td_menu'+j;";
			sMenuScript += "var menk = document.getElementById(kk);";
			sMenuScript += "menk.height=\"1\";";
			sMenuScript += "}";
			sMenuScript += "for(var j=0;j<" + NDetail.Length.ToString() + ";j++){";
			sMenuScript += "if(id == j){  ";
			sMenuScript += "var jj = 'menu'+j;";
			sMenuScript += "var menj = document.getElementById(jj);";
			sMenuScript += "menj.style.display=\"block\";";
			sMenuScript += "var kk = 'td_menu'+j;";
			sMenuScript += "var menk = document.getElementById(kk);";
			sMenuScript += "menk.height=\"100%\";";
			sMenuScript += "}";
			sMenuScript += "}";
			sMenuScript += "}";
			sMenuScript += "</SCRIPT>";
			lblList.Text += sMenuScript;
		}
		#endregion
	}
}
