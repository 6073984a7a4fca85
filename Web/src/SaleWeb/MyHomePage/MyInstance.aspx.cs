/*
 * Builds a sales user's home page from three parts: a collapsible navigation menu, signed-contract
 * counts per salesperson, and a customer summary for a chosen date range. The first request builds
 * all three. After that, only the date drop-down posts back, and it refreshes just the customer
 * summary. Project, role and user IDs come from the base page's getters and go into the query
 * string of every generated link. Menus and links are written as raw HTML strings into labels and
 * divs, along with an inline script that toggles the menu sections.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using CALDETEC.Web;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;

namespace SaleWeb.MyHomePage
{
	/// <summary>
	/// MyInstance 的摘要说明。
	/// </summary>
	public class MyInstance : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.DropDownList ddlDates;
		protected System.Web.UI.WebControls.Label lblMyCustomer;
		protected System.Web.UI.WebControls.Table tableSale;
		protected System.Web.UI.WebControls.TextBox txtScript;
		protected System.Web.UI.WebControls.TextBox txtScriptEnd;
		protected System.Web.UI.WebControls.Label lblTelephone;
		protected System.Web.UI.WebControls.Label lblCallIn;
		protected System.Web.UI.WebControls.Label lblSubscribe;
		protected System.Web.UI.WebControls.Label lblContacted;
		protected System.Web.UI.WebControls.Label lblNewCustomer;
		protected System.Web.UI.HtmlControls.HtmlGenericControl divM;
		protected System.Web.UI.WebControls.Label lblList;
		protected System.Web.UI.HtmlControls.HtmlGenericControl divListSale;
		protected System.Web.UI.HtmlControls.HtmlGenericControl divIframe;
		protected System.Web.UI.HtmlControls.HtmlTable tblM;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.IsPostBack)
			{
				InitMenu();

				tableSaleBind();

				// Needs ddlDates to have a selected item on first load; its value picks the date
				// range.
				GetMyCustomer(ddlDates.SelectedItem.Value);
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
			// Runs after InitializeComponent has wired the handlers and base.OnInit has run.
			this.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlDates.SelectedIndexChanged += new System.EventHandler(this.ddlDates_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Renders one parent entry's children as an HTML table of links. Each link calls the
		/// client-side show function with the child's page plus the ID query string. Returns an
		/// empty string when the navigation lookup returns null.
		/// </summary>
		private string WriteLbl(NavigationDetail NDetail)
		{
			string str = "";

			string myUrl = "?nProjectID=" + nGetProjectID().ToString() + "&nRoleID=" + nGetRoleID().ToString() + "&nUserID=" + nGetUserID();
			string ReturnUrl;
			ReturnUrl = myUrl;

			NavigationDetail [] childNavigationDetail = new NavigationDB().GetNavigationInfo("MyInstance.aspx",2,NDetail.nNavigationID);
			if (childNavigationDetail != null)
			{
				str = "<TABLE id='Table6' cellSpacing='0' cellPadding='0' width='80%' border='0'>";

				for (int i = 0; i < childNavigationDetail.Length; i++)
				{
					string strName = childNavigationDetail[i].sNavigationName;
					// 任务提醒的链接传参数
					if (childNavigationDetail[i].nParentNavigationID==1)
					{
						switch(childNavigationDetail[i].nNavigationID)
						{
							case 11: // 临时任务
								ReturnUrl = myUrl + "&TaskType=1";
								strName = strName + "（" + nTaskCount("1").ToString() + "）";
								// Child 11 is also loaded into the iframe, so its task list shows
								// without a click.
								divIframe.InnerHtml = "<IFRAME language=\"C#\" id=\"ListFrame\" style=\"BACKGROUND-COLOR: transparent\" name=\"Main\" marginWidth=\"0\" marginHeight=\"0\" src=\"" + childNavigationDetail[i].sNavigationPage + ReturnUrl + "\" width=\"100%\" scrolling=\"no\" height=\"100%\"></IFRAME>";
								break;
							case 12: // VIP客户回访
								ReturnUrl = myUrl + "&TaskType=3";
								strName = strName + "（" + nTaskCount("3").ToString() + "）";
								break;
							case 13: // 普通客户恢复
								ReturnUrl = myUrl + "&TaskType=2";
								strName = strName + "（" + nTaskCount("2").ToString() + "）";
								break;
						}
					}

					str += "<TR><TD height='30'><a href='#' onclick='show(\"" + childNavigationDetail[i].sNavigationPage + ReturnUrl + "\");'>" + strName + "<a></TD></TR>";
				}

				str += "</TABLE>";
			}

			return str;
		}

		/// <summary>
		/// Writes one header cell and one DIV for each level-1 entry, with WriteLbl's child table
		/// inside the DIV. The IDs menu{i} and td_menu{i} reuse the loop index so the generated
		/// script can find the elements. Nothing is written when the lookup returns null.
		/// </summary>
		private void InitMenu()
		{
			string strHtml="";
			NavigationDetail[]_NavigationDetail = new NavigationDB().GetNavigationInfo("MyInstance.aspx",1,0);
			if (_NavigationDetail !=null)
			{
				strHtml+="<table id=tblMenu height=430 width=160>";
 
				//父导航菜单i
				for(int i=0;i<_NavigationDetail.Length;i++)
				{	
					//输出行
					strHtml+="<tr>";
					//父导航输出td
					strHtml+="<td class=button height=25 align=center bgColor=#42afe8 onclick=\"show_submenu("+i.ToString()+");\">";
					strHtml+="<font color=white>"+_NavigationDetail[i].sNavigationName+"</font>";
					strHtml+="</td>";
					
					//父导航菜单行
					strHtml+="</tr>";
					strHtml+="<tr>";

					//子导航td
					strHtml+="<td height=100% id=td_menu"+i.ToString()+">";
					// Only the entry whose ID is 1 is written with an expanded style.
					if (_NavigationDetail[i].nNavigationID==1)//判断当前层的导航是否是实例首页：实例首页缺省状态是展开的
						strHtml+="<DIV id=menu"+i.ToString()+" style=\"DISPLAY: block\">";
					else
						strHtml+="<DIV id=menu"+i.ToString()+" style=\"DISPLAY: no\">";

					//子导航菜单栏
					strHtml+="<TABLE height=100% cellSpacing=0 cellPadding=0 width=140  border=0>";
					strHtml+="<TR>";
					strHtml+="<TD valign=top align=center>"+WriteLbl(_NavigationDetail[i]);
					strHtml+="</TD>";
					strHtml+="</TR>";
					strHtml+="</TABLE>";
					strHtml+="</DIV>";
					strHtml+="</td>";
					strHtml+="</tr>";
				}
				strHtml+="</table>";

				lblList.Text = strHtml;
				// The generated show_submenu hides every section and shrinks its cell to height 1,
				// then shows the clicked one at full height. The loop bound is fixed at render
				// time: with 4 entries, j runs from 0 to 3.
				string jScript = "<SCRIPT language=javascript>";
				jScript += "function show_submenu(id){";
				jScript += "for(var j=0;j<" + _NavigationDetail.Length.ToString() + ";j++){";
				jScript += "var jj = 'menu'+j;";
				jScript += "var menj = document.getElementById(jj);";
				jScript += "menj.style.display=\"none\";";
				jScript += "var kk = 'td_menu'+j;";
				jScript += "var menk = document.getElementById(kk);";
				jScript += "menk.height=\"1\";";
				jScript += "}";
				jScript += "for(var j=0;j<" + _NavigationDetail.Length.ToString() + ";j++){";
				jScript += "if(id == j){\t";
				jScript += "var jj = 'menu'+j;";
				jScript += "var menj = document.getElementById(jj);";
				jScript += "menj.style.display=\"block\";";
				jScript += "var kk = 'td_menu'+j;";
				jScript += "var menk = document.getElementById(kk);";
				jScript += "menk.height=\"100%\";";
				jScript += "}";
				jScript += "}";
				jScript += "}";
				jScript += "</SCRIPT>";
				lblList.Text += jScript;
			}
		}

		/// <summary>
		/// 得到我的客户信息
		/// </summary>
		private void GetMyCustomer(string sType)
		{
			// Fills the five count labels and the total caption for customers since the chosen
			// start date. Each label links to the customer info page and appends a type from 1 to
			// 5 to the trailing sCustomerType=.
			string ReturnUrl = "../CustomerInfo/CustomerInfo.aspx";
			string myUrl = "?nProjectID=" + nGetProjectID().ToString() + "&nRoleID=" + nGetRoleID().ToString() + "&nUserID=" + nGetUserID();
			DateTime objDateTime;

			// 当前日期
			objDateTime = System.DateTime.Now;

			// "1" keeps today, "2" goes back 7 days and "3" goes back one calendar month; any
			// other value also keeps today.
			switch (sType)
			{
				case "1" : // 当前日期
					break;
				case "2" : // 一周前
					objDateTime = objDateTime.AddDays(-7);
					break;
				case "3" : // 一月前
					objDateTime = objDateTime.AddMonths(-1);
					break;
			}

			myUrl += "&dtDate=" + objDateTime.ToShortDateString();
			myUrl += "&sCustomerType=";
			ReturnUrl = ReturnUrl + myUrl;
			
			DataTable objDataTable;

			// The same short-date string goes to the query and into the links, so the counts and
			// the linked lists share one start date.
			objDataTable = new CustomersDB().dtGetMyCustomerInfo(nGetUserID(), nGetProjectID(), nGetRoleID(), objDateTime.ToShortDateString());
			int iTotalCount=0;
			if (objDataTable!=null)
			{
				// Only the first row is read.
				lblTelephone.Text = "来电数量（<a href=\"" + ReturnUrl + "1\" target='_parent'>"+ objDataTable.Rows[0]["TelephoneCount"].ToString() + "</a>）";
				lblCallIn.Text = "来访数量（<a href=\"" + ReturnUrl + "2\" target='_parent'>" + objDataTable.Rows[0]["CallInCount"].ToString() + "</a>）";
				lblNewCustomer.Text = "新增数量（<a href=\"" + ReturnUrl + "3\" target='_parent'>" + objDataTable.Rows[0]["NewCount"].ToString() + "</a>）";
				lblSubscribe.Text = "认购数量（<a href=\"" + ReturnUrl + "4\" target='_parent'>" + objDataTable.Rows[0]["SubcribeCount"].ToString() + "</a>）";
				lblContacted.Text = "签约数量（<a href=\"" + ReturnUrl + "5\" target='_parent'>" + objDataTable.Rows[0]["SignContractCount"].ToString()+ "</a>）";
				// The total is the sum of the five counts; for example, 2+1+3+0+1 = 7. int.Parse
				// throws if a count is empty or not an integer.
				iTotalCount=int.Parse(objDataTable.Rows[0]["TelephoneCount"].ToString())+
							int.Parse(objDataTable.Rows[0]["CallInCount"].ToString())+
							int.Parse(objDataTable.Rows[0]["NewCount"].ToString())+
							int.Parse(objDataTable.Rows[0]["SubcribeCount"].ToString())+
							int.Parse(objDataTable.Rows[0]["SignContractCount"].ToString());
			}
			else
			{
				// With no table, every link still appears showing 0, and the total stays 0.
				lblTelephone.Text = "来电数量（<a href=\"" + ReturnUrl + "1\" target='_parent'>0</a>）";
				lblCallIn.Text = "来访数量（<a href=\"" + ReturnUrl + "2\" target='_parent'>0</a>）";
				lblNewCustomer.Text = "新增数量（<a href=\"" + ReturnUrl + "3\" target='_parent'>0</a>）";
				lblSubscribe.Text = "认购数量（<a href=\"" + ReturnUrl + "4\" target='_parent'>0</a>）";
				lblContacted.Text = "签约数量（<a href=\"" + ReturnUrl + "5\" target='_parent'>0</a>）";
			}
			
			// System role 4 changes only the caption wording, not the total.
			if(this.nGetSystemRole()==4)
				lblMyCustomer.Text = "项目客户（" + iTotalCount.ToString() + "）";
			else
				lblMyCustomer.Text = "我的客户（" + iTotalCount.ToString() + "）";
		}
		/// <summary>
		/// 统计员工签约套数与各视图的跳转
		/// </summary>
		private void tableSaleBind()
		{
			// Lists each user's signed-contract count for the project. Each count links through
			// OperatorMain to the signed-contract report for that user. With no rows, the div is
			// emptied.
			string strhtml="";
			DataTable dtCount = new DataTable();
			dtCount = new ProcessDB().dtGetSignContractToUserCount(nGetProjectID());
			
			if(dtCount!=null&&dtCount.Rows.Count>0)
			{
				strhtml+="<table id=tblMenu width=100%>";	
				for(int i=0;i<dtCount.Rows.Count;i++)
				{
					string url = "../Include/OperatorMain.aspx?sPageCode=MyInstance";
					string mystr = "&ShowUrl=../StatisticReport/SalesReport/ReportSubscribe_Select.aspx?sShowPage=ReportSignContract_Data.aspx";
					// The inner parameters are joined with || rather than &, so they stay inside
					// the ShowUrl value instead of splitting off as parameters of the OperatorMain
					// query.
					mystr = mystr+"||nUserID="+dtCount.Rows[i]["UserID"].ToString();
					mystr = mystr+"||nRoleID="+nGetRoleID().ToString();
					mystr = mystr+"||nProjectID="+nGetProjectID().ToString();
					mystr = mystr+"||nCompanyID="+nGetCompanyID().ToString();
						
					mystr += "&ReturnUrl=../MyHomePage/MyInstance.aspx";//报表返回胡首页
					url+=mystr;
					string strHtml="";
					strHtml = "<a href=\""+url+"\" target=_parent>";
					strHtml=strHtml+dtCount.Rows[i]["Counts"].ToString()+"</a>";

					strhtml+="<TR height=20>";
					strhtml+="<TD>"+dtCount.Rows[i]["UserName"].ToString()+"（"+strHtml+"）";
					strhtml+="</TD>";
					strhtml+="</TR>";
				}
				strhtml+="</table>";
			}
			divListSale.InnerHtml = strhtml;
		}

		/// <summary>
		/// 按所选日期范围刷新我的客户信息
		/// </summary>
		private void ddlDates_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			GetMyCustomer(ddlDates.SelectedItem.Value);
		}

		/// <summary>
		/// Returns the number of reminder rows of one task type for the current project, role and
		/// user, using the same call and literal "1" as the task grid page. A null table counts as
		/// 0.
		/// </summary>
		private int nTaskCount(string sTaskType)
		{
			//检查是否有新任务
			DataTable objDataTable = new DataTable();

			objDataTable =  new CALDETEC.DataAccess.TaskAwokeDB().dtGetTaskAwoke(sTaskType, this.nGetProjectID().ToString() ,this.nGetRoleID().ToString(),"1",this.nGetUserID().ToString());

			int iCount = 0;

			if(objDataTable!=null)
				iCount = objDataTable.Rows.Count;

			return iCount;
		}
	}
}
