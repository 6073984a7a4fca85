/*
 * Runs a customer list page. A paged DataGrid lists customers filtered by company, project,
 * operator and search inputs, and an IFRAME shows one detail tab for the selected customer. On the
 * first request Page_Load takes each context value from the query string, or from Session if it is
 * absent, and stores it in a TextBox; later postbacks read state back from those boxes, not from
 * fields. Every binding path turns a data-access array into a DataTable, clamps the page and
 * selection indices, and binds the grid. ReturnURL then rebuilds the IFRAME markup and tab images
 * from the selected row. txtnPageType records which query filled the list, so rtnResults can
 * repeat that query when the grid is paged.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.CustomerInfo
{
	/// <summary>
	/// The class has no fields of its own besides the declared controls. All state between requests
	/// lives in those controls and in the Session keys nCompanyID, nProjectID, nRoleID, nUserID,
	/// nSystemRole, SelectOperatorID, Customer_PageIndex and Customer_SelectIndex.
	/// </summary>
	public class CustomerInfo : PageBase
	{
		#region 事件处理代码
		/// <summary>
		/// On the first request it resolves each context value, binds the company, project,
		/// operator and develop-type lists, and picks one of four sources to fill the grid. It then
		/// renders the detail IFRAME. On a postback only sReturnStatus is worked out here; the
		/// event handlers do the rest.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			int nProjectID=0,nTemplateID,nCompanyID;
			string sReturnStatus;
			// A URL value wins, so a link can open a given tab directly. Otherwise the tab last
			// chosen, which txtsReturnStatus keeps across postbacks, is reused.
			if(Request.Params["nReturnStatus"]!=null)
				sReturnStatus=Request.Params["nReturnStatus"].ToString();
			else
				sReturnStatus=txtsReturnStatus.Text;
			
			CheckData objCheckData=new CheckData();
			if(!Page.IsPostBack)
			{
				// int.Parse throws on a non-numeric value, and the Session fallback throws if
				// nCompanyID was never stored; nothing here catches either.
				if(Request.Params["nCompanyID"]!=null)
					nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
				else
					nCompanyID=int.Parse(Session["nCompanyID"].ToString());
				txtnCompanyID.Text=nCompanyID.ToString();
				
				// Runs before the project list is built, because InitddlProjectIDData reads the
				// company from txtnCompanyID, and ddlCompanyBind may replace that value with the
				// company actually selected.
				ddlCompanyBind(nCompanyID);
				
				//项目id
				if(Request.Params["nProjectID"]!=null)
					nProjectID=int.Parse(Request.Params["nProjectID"].ToString());
				else
					nProjectID=int.Parse(Session["nProjectID"].ToString());
				txtnProjectID.Text=nProjectID.ToString();
				
				//初始化项目绑定
				InitddlProjectIDData();

				// Read again because InitddlProjectIDData may replace txtnProjectID with the first
				// project in the list, for roles that are allowed to choose a project.
				nProjectID=int.Parse(txtnProjectID.Text);
				
				//角色id
				if(Request.Params["nRoleID"]!=null)
					txtnRoleID.Text=Request.Params["nRoleID"].ToString();
				else
					txtnRoleID.Text=Session["nRoleID"].ToString();
				//用户ID
				if(Request.Params["nUserID"]!=null)
					txtnUserID.Text=Request.Params["nUserID"].ToString();
				else
					txtnUserID.Text=Session["nUserID"].ToString();
				//接收时间
				if(Request.Params["dtDate"]!=null)
					txtdtDate.Text=Request.Params["dtDate"].ToString();
				//资料类型
				if(Request.Params["sCustomerType"]!=null)
					txtsCustomerType.Text=Request.Params["sCustomerType"].ToString();
				//接收模板ID
				if(Request.Params["nTemplateID"]!=null)
					nTemplateID=int.Parse(Request.Params["nTemplateID"].ToString());
				else
					nTemplateID=0;
				// Zero means no query template. ReturnURL then leaves nTemplateID out of the tab
				// links.
				txtnTemplateID.Text=nTemplateID.ToString();
				
				int nRecordCount=0;
				
				//操作员绑定
				ddlOperatorBind(nProjectID);
			
				// Fills ddlDevelopType, with an "=所有=" row of value -1 first, so index 0 means no
				// develop-type filter.
				ListRunTimeParame(ddlDevelopType,"DevelopTypeID");

				// Link to the analysis query page, carrying the current project and company.
				// ReturnUrl brings the user back to this page.
				hplTemplateQuery.NavigateUrl="CustomerAnalysisQuery.aspx?nProjectID="+nProjectID+"&nCompanyID="+nCompanyID+"&sPageCode=CustomerInfo&ReturnUrl=customerInfo.aspx";
				// Without sAnalysisGroupID this is a normal open. With it, the page is coming back
				// from the analysis query page, and the result is read from a per-user XML file.
				if(Request.Params["sAnalysisGroupID"]==null)
				{
					// A template ID above 0 wins and forces page type 4 and customer type "0", so
					// paging replays the template. Otherwise customer type "0" lists the whole
					// project, and any other type lists by user, role, date and type.
					if(nTemplateID>0)
					{
						txtnPageType.Text="4";
						txtsCustomerType.Text="0";
						nRecordCount=CustomerInfobinding1(nProjectID,nTemplateID);
					}
					else if(txtsCustomerType.Text=="0")
						nRecordCount=dgdCustomerInfoBind(nProjectID);
					else
						nRecordCount=dgdCustomerInfoBind(txtnProjectID.Text,txtnRoleID.Text,txtnUserID.Text,txtdtDate.Text,txtsCustomerType.Text);
					// An explicit nCustomerID is kept as given, even if it differs from the grid's
					// selected row. Otherwise the first cell of the selected row is used, but only
					// if the grid has rows and that cell parses as an integer.
					if(Request.Params["nCustomerID"]!=null)
					{
						int nCustomerID=int.Parse(Request.Params["nCustomerID"].ToString());
						txtnCustomerID.Text=nCustomerID.ToString();
					}
					else if(nRecordCount>0 && objCheckData.IfStrToInt(dgdCustomerInfo.SelectedItem.Cells[0].Text))
						txtnCustomerID.Text=dgdCustomerInfo.SelectedItem.Cells[0].Text;
				}//以下是从专家系统中返回的处理过程
				else
				{
					int nUseID=nGetUserID();
					XmlDocument xmlDoc;
					XmlNode xmlNode;
                    xmlDoc = new XmlDocument();
                    // The file is named after the user ID, so each user has one saved analysis
                    // result, in the folder above this page. Load throws if the file is missing,
                    // and this path has no catch.
                    xmlDoc.Load(Server.MapPath("../"+nGetUserID()+".xml"));
                    // The node text is passed unchanged as one string to
                    // rGetCustomerInfoBySection. The value "-1", or a missing node, leaves the
                    // grid unbound.
                    xmlNode = xmlDoc.SelectSingleNode("CustomerAnalysisQuery/CustomerInfoPart/CustomerID");
					if(xmlNode!=null)
					{
						string sValue="-1";
						sValue=xmlNode.InnerText;
						if(sValue!="-1")
						{
							dgdCustomerInfoBind(sValue);
						}
					}
				}//以上是从专家系统中返回的处理过程
				
				// Runs on every first request. On the analysis path dgdCustomerInfoBind(string)
				// has already called ReturnURL("0"), so this call renders again with the tab from
				// sReturnStatus.
				ReturnURL(sReturnStatus);
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires every handler, including Page_Load, before the base Init runs.
		/// CALDETEC_PageInit then gets a page whose handlers are already in place.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			CALDETEC_PageInit(this);	//由父类PageBase提供，用于检查权限
			// Attached here rather than in InitializeComponent; the handler colours the name cell
			// of each data row by develop type.
			this.dgdCustomerInfo.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgdCustomerInfo_ItemDataBound);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{  
			this.ddlCompany.SelectedIndexChanged+= new EventHandler(ddlCompany_SelectedIndexChanged);
			this.ddlProjectID.SelectedIndexChanged+= new EventHandler(ddlProjectID_SelectedIndexChanged);
			this.ddlOperator.SelectedIndexChanged+= new EventHandler(ddlOperator_SelectedIndexChanged);
			this.ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearch_Click);
			this.ibtA.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtB.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtC.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtD.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtE.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtF.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtG.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtH.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtI.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtJ.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtK.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtL.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtM.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtN.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtP.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtQ.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtR.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtS.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtT.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtU.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtV.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtW.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtX.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtY.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.ibtZ.Click += new System.Web.UI.ImageClickEventHandler(this.ibtA_Click);
			this.dgdCustomerInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdCustomerInfo_PageIndexChanged);
			this.dgdCustomerInfo.SelectedIndexChanged += new EventHandler(this.dgdCustomerInfo_SelectedIndexChanged);
			this.ibtCustomerData.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtnCompanyIncorporator.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerConnection.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtnCompanyStructure.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerEvent.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerAction.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerFamily.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtnIntent.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerProfession.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerCognition.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerPurchase.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerQuestionnaire.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerOpportunityInfo.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtCustomerHistory.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerData_Click);
			this.ibtHouseResouce.Click+= new ImageClickEventHandler(ibtCustomerData_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region 系统函数
		//操作员绑定
		private int ddlOperatorBind(int nProjectID)
		{
			// Fills ddlOperator with the users that rGetUser returns for the project under the
			// session role and user, asking only for the nUserID and sUserName columns. It always
			// returns 0.
			string[] sQueryContent=new String[2];
			string[] sParamName=new String[2];
			string[] sParamValue=new String[2];

			sQueryContent[0]="nUserID";
			sQueryContent[1]="sUserName";

			
			Role2UserDB pRole2UserDB=new Role2UserDB();
			CALDETEC.Common.Data.UserAndRoleDetail[] nUserAndRoleDetail=pRole2UserDB.rGetUser(sQueryContent,nProjectID,1,int.Parse(Session["nRoleID"].ToString()),int.Parse(Session["nUserID"].ToString()));
			DataTable objDataTable=new DataTable();
			//将自定义的数组类型转化成DataTable
			if(nUserAndRoleDetail!=null && nUserAndRoleDetail.Length>0)
			{
				objDataTable=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(nUserAndRoleDetail,typeof(CALDETEC.Common.Data.UserAndRoleDetail)); 

				ddlOperator.DataSource=objDataTable;
				ddlOperator.DataBind();
			}
			string sSelectOpeID="-1";
			int nSystemRole=int.Parse(Session["nSystemRole"].ToString());
			// For nSystemRole 1 the list is pinned to the session user and then disabled. The loop
			// runs to the array length, which matches the item count only because the list was
			// just bound from that same array.
			if(nSystemRole==1 && nUserAndRoleDetail!=null) //表示是营销员
			{
				sSelectOpeID=Session["nUserID"].ToString();
				for(int i=0;i<nUserAndRoleDetail.Length;i++)
				{
					if(ddlOperator.Items[i].Value.ToString()==sSelectOpeID)
					{
						ddlOperator.SelectedIndex=i;
						break;
					}
				}
				ddlOperator.Enabled=false;
			}
			else
			{
				// Every other role gets a leading "=所有=" item of value -1.
				// dgdCustomerInfoBind(int), rtnResults and ibtSearch_Click read that value as "use
				// the session user and role".
				ddlOperator.Items.Insert(0,new ListItem("=所有=",sSelectOpeID));
				ddlOperator.SelectedIndex=0;
			}
			// Mirrors the current operator into Session. ddlOperator_SelectedIndexChanged updates
			// it again when the user changes the selection.
			Session["SelectOperatorID"]=ddlOperator.SelectedItem.Value.ToString();
			return 0;
		}

		//客户信息绑定（项目ID查询）
		private int dgdCustomerInfoBind(int nProjectID)
		{
			// Lists the available customers (nAvailableStatus 1) in the project that the chosen
			// operator can see, with ten display columns. Each condition value carries its own
			// comparison operator; for example, project 12 becomes "=12".
			string[] sQueryContent=new String[10];
			string[] sParamName=new String[4];
			string[] sParamValue=new String[4];
	
			sQueryContent[0]="nCustomerID";
			sQueryContent[1]="nEntityTypeID";
			sQueryContent[2]="sName";
			sQueryContent[3]="sFirstTelephone";
			sQueryContent[4]="sWorkshopName";
			sQueryContent[5]="sOperatorName";
			sQueryContent[6]="dtRegisteredTime";
			sQueryContent[7]="dtRegisterSystemTime";
			sQueryContent[8]="nDevelopTypeID";
			sQueryContent[9]="sDevelopType";
            
			sParamName[0]="nProjectID";
			sParamName[1]="nAvailableStatus";
			sParamName[2]="nOperatorID";
			sParamName[3]="nRoleID";
			
			sParamValue[0]="="+nProjectID.ToString();
			sParamValue[1]="=1";
			
			string sUserID="0",sRoleID="0";
			// The -1 item filters by the logged-in user and role. A real operator ID looks up that
			// operator's role in this project instead. With no selected item this line throws.
			int nOperatorID=int.Parse(ddlOperator.SelectedItem.Value.ToString());
			if(nOperatorID==-1)
			{
				sUserID=Session["nUserID"].ToString();
				sRoleID=Session["nRoleID"].ToString();
			}
			else
			{
				Role2UserDB objRole2UserDB=new Role2UserDB();
				CALDETEC.Common.Data.UserAndRoleDetail objUserAndRoleDetail=objRole2UserDB.rGetUserRole(nOperatorID,1,nProjectID);
				sUserID=nOperatorID.ToString();
				sRoleID=objUserAndRoleDetail.nRoleID.ToString();
			}
			sParamValue[2]="="+sUserID;
			sParamValue[3]="="+sRoleID;
			// Page type 1 tells rtnResults to call this overload again when the grid is paged.
			txtnPageType.Text="1";
			TraceDebug.nWriteLog(0,"客户信息(客户信息页面层)","dgdCustomerInfoBind(int nProjectID)入口参数字段名称：",sQueryContent);
			TraceDebug.nWriteLog(0,"客户信息(客户信息页面层)","dgdCustomerInfoBind(int nProjectID)入口参数条件名：",sParamName);
			TraceDebug.nWriteLog(0,"客户信息(客户信息页面层)","dgdCustomerInfoBind(int nProjectID)入口参数条件名值：",sParamValue);
			return CustomerInfobinding(sQueryContent,sParamName,sParamValue);
		}
		//客户信息绑定（客户绑定函数1）
		private int CustomerInfobinding(string[] sQueryContent,string[] sParamName,string[] sParamValue)
		{
			// Shared binder for column and condition queries. It fetches customers, converts them
			// to a table with dtRegisteredTime passed as a date column, binds the grid, and fills
			// the total and current-count labels. On the first request only, it also restores the
			// page and row saved in Session. It returns the number of rows fetched, not the rows
			// on the current page.
			int nRecordCount;
			CustomersDB pCustomersDB=new CustomersDB();
			CALDETEC.Common.Data.CustomersDetail[]pCustomers=pCustomersDB.GetCustomersInfo(sQueryContent,sParamName,sParamValue);
			DataTable pdt=new DataTable();
			string[] sDateTimeCols=new string[]{"dtRegisteredTime"};
			pdt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(pCustomers,typeof(CALDETEC.Common.Data.CustomersDetail),2,sDateTimeCols);
			//记录数
			int nTotalCount=pdt.Rows.Count;
			nRecordCount=nTotalCount;
			//将结果写到用户界面上去
			//总页数
			int nPageCount;
			int nDataPageSize=dgdCustomerInfo.PageSize;
			// Ceiling division. 25 rows with PageSize 10 give 2 full pages plus 1, so 3; 20 rows
			// give exactly 2. With 0 rows the count is 0, so any page index is reset to 0.
			if(nTotalCount%nDataPageSize==0)
				nPageCount=nTotalCount/nDataPageSize;
			else
				nPageCount=nTotalCount/nDataPageSize+1;
			// Clamping before DataBind keeps CurrentPageIndex inside the new result. For example,
			// page 4 after a narrower search that returns only 3 pages goes back to 0.
			if(nPageCount<=dgdCustomerInfo.CurrentPageIndex || dgdCustomerInfo.CurrentPageIndex<0)
				dgdCustomerInfo.CurrentPageIndex=0;
			// SelectedIndex is compared with the total row count, not with the rows on the current
			// page. -1 becomes 0, so a row is normally selected for ReturnURL to read.
			if(dgdCustomerInfo.SelectedIndex==-1 || dgdCustomerInfo.SelectedIndex>=nTotalCount)
				dgdCustomerInfo.SelectedIndex=0;
			dgdCustomerInfo.DataSource=pdt;
			dgdCustomerInfo.DataBind();
			TraceDebug.nWriteLog(0,"客户信息(客户信息页面层)","dgdCustomerInfoBind()%%%%%%%%入口参数字段名称：",sQueryContent);
			TraceDebug.nWriteLog(0,"客户信息(客户信息页面层)","dgdCustomerInfoBind()%%%%%%%%入口参数条件名：",sParamName);
			TraceDebug.nWriteLog(0,"客户信息(客户信息页面层)","dgdCustomerInfoBind(D)%%%%%%%%入口参数条件名值：",sParamValue);
			int nCountNumber;
			try
			{
				// The total comes from a separate count query over the same conditions. Any
				// failure shows 0 instead of stopping the bind.
				nCountNumber=pCustomersDB.nGetCustomerNumber(sParamName,sParamValue);
			}
			catch
			{
				nCountNumber=0;
			}
			int nCureentCount=nRecordCount;
			lblListTotalCustomer.Text=nCountNumber.ToString();
			lblCureent.Text=nCureentCount.ToString();
			// IsPostBack is the page's flag, so event handlers never restore a position. Only the
			// first-request path reuses the page and row saved by the paging and row-click
			// handlers. Each restore rebinds the grid, and an exception from a stale saved value
			// is swallowed, leaving whatever was already applied.
			if(!IsPostBack)	//如果是第一次打开本页
			{
				try
				{
					if(Session["Customer_PageIndex"]!=null)
					{
						dgdCustomerInfo.CurrentPageIndex=int.Parse(Session["Customer_PageIndex"].ToString()) ; 
						dgdCustomerInfo.DataBind();
					}
					if(Session["Customer_SelectIndex"]!=null)
					{
						dgdCustomerInfo.SelectedIndex=-1 ; 
						dgdCustomerInfo.SelectedIndex=int.Parse(Session["Customer_SelectIndex"].ToString()); 
						dgdCustomerInfo.DataBind();
					}
				}
				catch
				{
				}
			}
			return nRecordCount;
		}

		//客户信息绑定（客户绑定函数1）
		private int CustomerInfobinding1(int nProjectID,int nTemplateID)
		{
			// Same bind-and-restore sequence as CustomerInfobinding, but the rows come from a
			// saved query template run under the session user and role. The total label shows the
			// template's stored nQueryCount, not a live count.
			int nRecordCount;
			CustomersDB pCustomersDB=new CustomersDB();
			CALDETEC.Common.Data.CustomersDetail[]pCustomers=pCustomersDB.rFindQueryTemplateCustomer(nProjectID,nTemplateID,int.Parse(Session["nUserID"].ToString()),int.Parse(Session["nRoleID"].ToString()));
			DataTable pdt=new DataTable();
			string[] sDateTimeCols=new string[]{"dtRegisteredTime"};
			pdt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(pCustomers,typeof(CALDETEC.Common.Data.CustomersDetail),2,sDateTimeCols);
			//记录数
			int nTotalCount=pdt.Rows.Count;
			nRecordCount=nTotalCount;
			//将结果写到用户界面上去
			//总页数
			int nPageCount;
			int nDataPageSize=dgdCustomerInfo.PageSize;
			if(nTotalCount%nDataPageSize==0)
				nPageCount=nTotalCount/nDataPageSize;
			else
				nPageCount=nTotalCount/nDataPageSize+1;
			if(nPageCount<=dgdCustomerInfo.CurrentPageIndex || dgdCustomerInfo.CurrentPageIndex<0)
				dgdCustomerInfo.CurrentPageIndex=0;
			if(dgdCustomerInfo.SelectedIndex==-1 || dgdCustomerInfo.SelectedIndex>=nTotalCount)
				dgdCustomerInfo.SelectedIndex=0;
			dgdCustomerInfo.DataSource=pdt;
			dgdCustomerInfo.DataBind();
			
			int nCountNumber;
			try
			{
				QueryTemplateDB pQueryTemplateDB=new QueryTemplateDB();
				// If GetQueryTemplateInfo throws or returns null, the catch sets the total to 0.
				CALDETEC.Common.Data.QueryTemplateDetail pQueryTemplateDetail=pQueryTemplateDB.GetQueryTemplateInfo(nTemplateID);
				nCountNumber=pQueryTemplateDetail.nQueryCount;
			}
			catch
			{
				nCountNumber=0;
			}
			int nCureentCount=nRecordCount;
			lblListTotalCustomer.Text=nCountNumber.ToString();
			lblCureent.Text=nCureentCount.ToString();

			if(!IsPostBack)	//如果是第一次打开本页
			{
				try
				{
					if(Session["Customer_PageIndex"]!=null)
					{
						dgdCustomerInfo.CurrentPageIndex=int.Parse(Session["Customer_PageIndex"].ToString()) ; 
						dgdCustomerInfo.DataBind();
					}
					if(Session["Customer_SelectIndex"]!=null)
					{
						dgdCustomerInfo.SelectedIndex=-1 ; 
						dgdCustomerInfo.SelectedIndex=int.Parse(Session["Customer_SelectIndex"].ToString()); 
						dgdCustomerInfo.DataBind();
					}
				}
				catch
				{
				}
			}
			return nRecordCount;
		}

		private void ibtCustomerData_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Maps the clicked tab button's ID to a status code from "0" to "14". The code is
			// stored in txtsReturnStatus so later postbacks reopen the same tab, and the IFRAME is
			// rendered again. All fifteen tab buttons share this handler.
			string sReturnStatus;
			string sButtonName=(((ImageButton)sender).ID).ToString();
			switch(sButtonName)
			{
				case "ibtCustomerData":
					sReturnStatus="0";
					break;
				case "ibtCustomerEvent":
					sReturnStatus="1";
					break;
				case "ibtCustomerAction":
					sReturnStatus="2";
					break;
				case "ibtCustomerConnection":
					sReturnStatus="3";
					break;
				case "ibtCustomerFamily":
					sReturnStatus="4";
					break;
				case "ibtCustomerProfession":
					sReturnStatus="5";
					break;
				case "ibtCustomerCognition":
					sReturnStatus="6";
					break;
				case "ibtCustomerPurchase":
					sReturnStatus="7";
					break;
				case "ibtCustomerQuestionnaire":
					sReturnStatus="8";
					break;
				case "ibtCustomerOpportunityInfo":
					sReturnStatus="9";
					break;
				case "ibtnCompanyIncorporator":
					sReturnStatus="10";
					break;
				case "ibtnCompanyStructure":
					sReturnStatus="11";
					break;
				case "ibtnIntent":
					sReturnStatus="12";
					break;
				case "ibtCustomerHistory":
					sReturnStatus="13";
					break;
				case "ibtHouseResouce":
					sReturnStatus="14";
					break;
				// An unknown ID falls back to "0", the same code as ibtCustomerData.
				default:
					sReturnStatus="0";
					break;
			}
			txtsReturnStatus.Text=sReturnStatus;
			ReturnURL(sReturnStatus);
		}
		#region 链接初始化
		private void ImageUrlinitial(string sEntityTypeID)
		{
			// Resets every tab to its normal image, so ReturnURL can then switch exactly one to
			// its "B" version. It then shows or hides tabs by entity type: "1" gets the personal
			// set, and any other value the company set.
			ibtCustomerData.ImageUrl="../Images/cus-an01.gif";
			ibtCustomerEvent.ImageUrl="../Images/cus-an02.gif";
			ibtCustomerAction.ImageUrl="../Images/cus-an03.gif";
			ibtCustomerConnection.ImageUrl="../Images/cus-an04.gif";
			ibtCustomerFamily.ImageUrl="../Images/cus-an05.gif";
			ibtCustomerProfession.ImageUrl="../Images/cus-an06.gif";
			ibtCustomerCognition.ImageUrl="../Images/cus-an07.gif";
			ibtCustomerPurchase.ImageUrl="../Images/cus-an08.gif";
			ibtCustomerQuestionnaire.ImageUrl="../Images/cus-an09.gif";
			ibtCustomerOpportunityInfo.ImageUrl="../Images/cus-an10.gif";
			ibtnCompanyIncorporator.ImageUrl="../Images/cus-an11.gif";
			ibtnCompanyStructure.ImageUrl="../Images/cus-an12.gif";
			ibtnIntent.ImageUrl="../Images/cus-an13.gif";
			ibtCustomerHistory.ImageUrl="../Images/cus-an15.gif";
			ibtHouseResouce.ImageUrl="../Images/cus-an16.gif";
			// For type "1" the ibtnCompanyStructure button becomes the relation tab. That is why
			// its image and text are swapped here, and why ReturnURL case "11" branches on the
			// same type.
			if(sEntityTypeID=="1")//表示是个人客户
			{
				ibtnCompanyStructure.ImageUrl="../Images/cus-an14.gif";
				ibtnCompanyStructure.AlternateText="客户关系";
				int nRoleID=nGetRoleID();
				CALDETEC.Common.Data.RolesDetail objRolesDetail=new CALDETEC.Common.Data.RolesDetail();
				objRolesDetail=new RolesDB().GetRolesInfo(nRoleID);
				if(objRolesDetail!=null)
				{
					// For type "1", a role whose nSystemRole is 4 sees the history tab in place of
					// the relation tab. If GetRolesInfo finds no role, both buttons keep their
					// earlier visibility.
					if(objRolesDetail.nSystemRole==4)
					{
						ibtCustomerHistory.Visible=true;
						ibtnCompanyStructure.Visible=false;
					}
					else
					{
						ibtCustomerHistory.Visible=false;
						ibtnCompanyStructure.Visible=true;
					}
				}
				ibtCustomerEvent.Visible=true;
				ibtCustomerConnection.Visible=true;
				ibtCustomerFamily.Visible=true;
				ibtCustomerProfession.Visible=true;
				ibtCustomerCognition.Visible=true;
				ibtCustomerPurchase.Visible=true;
				ibtCustomerQuestionnaire.Visible=true;
				ibtnCompanyIncorporator.Visible=false;
			}
			else//表示是公司客户
			{
				// Buttons this branch does not set, such as ibtCustomerHistory, ibtCustomerEvent
				// and ibtCustomerQuestionnaire, keep the visibility from the last render, because
				// control state persists across postbacks.
				ibtCustomerFamily.Visible=false;
				ibtCustomerProfession.Visible=false;
				ibtCustomerCognition.Visible=false;
				ibtCustomerPurchase.Visible=true;
				ibtnCompanyStructure.ImageUrl="../Images/cus-an12.gif";
				ibtnCompanyStructure.AlternateText="组织结构";
				ibtnCompanyIncorporator.Visible=true;
			}
		}
		#endregion

		//更改表格内容（按不同的链接切换到相应的页面）
		private void ReturnURL(string sReturnStatus)
		{
			// Builds the query string shared by every tab page from the company, project and
			// customer boxes. Each value goes through sUrlParam because it ends up inside a
			// single-quoted src attribute. Company 3, project 12 and customer 450 give
			// "?nReturnStatus=1&nCompanyID=3&nProjectID=12&nCustomerID=450".
			string sCompanyID=txtnCompanyID.Text;
			string sProjectID=txtnProjectID.Text;
			string sCustomerID=txtnCustomerID.Text;
			string sParamter="?nReturnStatus=1&nCompanyID="+sUrlParam(sCompanyID)+"&nProjectID="+sUrlParam(sProjectID)+"&nCustomerID="+sUrlParam(sCustomerID);
			// nTemplateID is appended only when a template is active, that is, when the box is not
			// "0".
			if(txtnTemplateID.Text.Trim()!="0")
				sParamter+="&nTemplateID="+sUrlParam(txtnTemplateID.Text);
			string sCustomerType;
			try
			{
				// The second cell of the selected row is read as the entity type. With an empty
				// grid or no selection the access throws, and the type defaults to "1".
				sCustomerType=dgdCustomerInfo.SelectedItem.Cells[1].Text;
			}
			catch
			{
				sCustomerType="1";
			}
			// Called before the switch, so the highlighted image chosen by the case overrides the
			// reset.
			ImageUrlinitial(sCustomerType);
			// Each case writes a complete IFRAME into lblListFrame and highlights its own button.
			// A status that matches no case leaves the previous frame markup in place, though the
			// images have already been reset.
			switch(sReturnStatus)
			{
				case "0":
					// Only the data tab passes nEntityTypeID on to its child page.
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerData.aspx"+sParamter+"&sReturnStatus=0&nEntityTypeID="+sCustomerType+"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerData.ImageUrl="../Images/cus-an01B.gif";
					break;
				case "1":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerEvent.aspx"+sParamter+"&sReturnStatus=1' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerEvent.ImageUrl="../Images/cus-an02B.gif";
					break;
				case "2":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerAction.aspx"+sParamter+"&sReturnStatus=2' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerAction.ImageUrl="../Images/cus-an03B.gif";
					break;
				case "3":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerConnection.aspx"+sParamter+"&sReturnStatus=3' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerConnection.ImageUrl="../Images/cus-an04B.gif";
					break;
				case "4":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerFamily.aspx"+sParamter+"&sReturnStatus=4' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerFamily.ImageUrl="../Images/cus-an05B.gif";
					break;
				case "5":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerProfession.aspx"+sParamter+"&nReturnStatus=5' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerProfession.ImageUrl="../Images/cus-an06B.gif";
					break;
				case "6":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerCognition.aspx"+sParamter+"&nReturnStatus=6' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerCognition.ImageUrl="../Images/cus-an07B.gif";
					break;
				case "7":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerPurchaseQuestion.aspx"+sParamter+"&nReturnStatus=7' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerPurchase.ImageUrl="../Images/cus-an08B.gif";
					break;
				case "8":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerQuestionnaire.aspx"+sParamter+"&nReturnStatus=8' frameBorder='' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerQuestionnaire.ImageUrl="../Images/cus-an09B.gif";
					break;
				case "9":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerOpportunityInfo.aspx"+sParamter+"&nReturnStatus=9' frameBorder='' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerOpportunityInfo.ImageUrl="../Images/cus-an10B.gif";
					break;
				case "10":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CompanyIncorporator.aspx"+sParamter+"&nReturnStatus=10"+"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtnCompanyIncorporator.ImageUrl="../Images/cus-an11B.gif";
					break;
				case "11":
					// Status 11 opens a different page for each entity type, matching how
					// ImageUrlinitial relabels the button.
					if(sCustomerType=="1")
					{
						//只是工作单位
						lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerRelation.aspx"+sParamter+"&nReturnStatus=11"+"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
						ibtnCompanyStructure.ImageUrl="../Images/cus-an14B.gif";
					}
					else
					{
						//公司组织结构
						lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CompanyStructure.aspx"+sParamter+"&nReturnStatus=11"+"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
						ibtnCompanyStructure.ImageUrl="../Images/cus-an12B.gif";
					}

					break;
				case "12":
					// nNewHouseID is forwarded from this page's own request parameters, encoded
					// the same way as the other values.
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerIntentHouse.aspx"+sParamter+
						"&nNewHouseID="+sUrlParam(Request.Params["nNewHouseID"])+"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtnIntent.ImageUrl="../Images/cus-an13B.gif";
					break;
				case "13":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerHistory.aspx"+sParamter+
						"&nNewHouseID="+sUrlParam(Request.Params["nNewHouseID"])+"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtCustomerHistory.ImageUrl="../Images/cus-an15B.gif";
					break;
				case "14":
					lblListFrame.Text="<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0' src='CustomerMerchant.aspx"+sParamter+"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtHouseResouce.ImageUrl="../Images/cus-an16B.gif";
					break;
			}
		}

		//链接参数值编码（用于属性中的URL）
		private static string sUrlParam(string sValue)
		{
			// URL-encodes first, so characters such as & or spaces cannot split the query string,
			// then attribute-encodes so the value cannot end the src attribute. For example, "a&b"
			// becomes "a%26b".
			return HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(sValue));
		}
		#endregion

		#region 单击记录
		private void dgdCustomerInfo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Handles a row click. It takes the customer ID from the first cell, moves the project
			// context to that customer's project, saves the row index for the next first request,
			// and renders the current tab again for the new customer. A non-numeric first cell
			// leaves the ID at 0 and skips the project update.
			int nCustomerID=0;
			if(new CheckData().IfStrToInt(dgdCustomerInfo.SelectedItem.Cells[0].Text))
			{
				nCustomerID=int.Parse(dgdCustomerInfo.SelectedItem.Cells[0].Text);

				CALDETEC.Common.Data.CustomersDetail objCustomers=new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(nCustomerID);
				// txtnProjectID follows the clicked customer's own project, which every tab link
				// then carries.
				int nProjectID=objCustomers.nProjectID;
                this.txtnProjectID.Text = nProjectID.ToString();
                try
                {
                    // The dropdown is moved only when it is not on its first item. If the project
                    // is not listed, FindByValue's result cannot be marked selected, and the
                    // swallowed exception leaves the dropdown as it was.
                    if (this.ddlProjectID.SelectedIndex != 0)
                    {
                        ddlProjectID.SelectedIndex = -1;
                        ddlProjectID.Items.FindByValue(txtnProjectID.Text).Selected = true;
                    }
                }
                catch
                {
                }
                try
                {
                    // Reselects the current company in ddlCompany; any failure is ignored.
                    this.ddlCompany.SelectedIndex = -1;
                    ddlSelected(ddlCompany, txtnCompanyID.Text);
                }
                catch
                {

                }
			}
			txtnCustomerID.Text=nCustomerID.ToString();
			// Saves the row index within the current page. CustomerInfobinding restores it on the
			// next first request, together with Customer_PageIndex.
			Session.Remove("Customer_SelectIndex") ; 
			Session["Customer_SelectIndex"]=dgdCustomerInfo.SelectedIndex;
			string sReturnStatus=txtsReturnStatus.Text;
			ReturnURL(sReturnStatus);
		}
		#endregion

		#region DataGrid分页处理
		private void dgdCustomerInfo_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Normal mode rebinds by replaying the last query through rtnResults, selects the
			// first row of the new page, and saves both page and row for later first requests.
			// Analysis-return mode rebinds from the per-user XML file. Any exception, including
			// one from ReturnURL, is swallowed.
			try
			{
                //客户信息
                if (Request.Params["sAnalysisGroupID"] == null)
                {
                    // Set before rtnResults so the rebind lands on the new page. The binders'
                    // clamp resets it to 0 if the replayed query now has fewer pages.
                    dgdCustomerInfo.CurrentPageIndex = e.NewPageIndex;
                    dgdCustomerInfo.SelectedIndex = -1;
                    dgdCustomerInfo.SelectedIndex = 0;//以下目的是像点击翻页按钮一样再执行更改记录后外框的操作。
                    int nCustomerID = 0;
                    int nResults;
                    nResults = rtnResults();
                    if (nResults > 0 && new CheckData().IfStrToInt(dgdCustomerInfo.SelectedItem.Cells[0].Text))
                        nCustomerID = int.Parse(dgdCustomerInfo.SelectedItem.Cells[0].Text);
                    txtnCustomerID.Text = nCustomerID.ToString();
                    //以下是当点击时初始化客户表格的页数
                    Session.Remove("Customer_PageIndex");
                    Session["Customer_PageIndex"] = e.NewPageIndex;
                    Session.Remove("Customer_SelectIndex");
                    Session["Customer_SelectIndex"] = 0;
                }
                //以下是从专家系统中返回的处理过程
                else
                {
                    dgdCustomerInfo.CurrentPageIndex = e.NewPageIndex;
                    int nUseID = nGetUserID();
                    XmlDocument xmlDoc;
                    XmlNode xmlNode;
                    xmlDoc = new XmlDocument();
                    xmlDoc.Load(Server.MapPath("../" + nGetUserID() + ".xml"));
                    xmlNode = xmlDoc.SelectSingleNode("CustomerAnalysisQuery/CustomerInfoPart/CustomerID");
                    if (xmlNode != null)
                    {
                        string sValue = "-1";
                        sValue = xmlNode.InnerText;
                        if (sValue != "-1")
                        {
                            // This overload calls ReturnURL("0") itself. The shared call below
                            // then renders again with the stored tab.
                            dgdCustomerInfoBind(sValue);
                        }
                    }
                }
				string sReturnStatus=txtsReturnStatus.Text;
				ReturnURL(sReturnStatus);
			}
			catch
			{
			}
		}
		#endregion

		#region 得到POST返回的结果的中间过程
		private void dgdCustomerInfoBind(string sCustomerIDs)
		{
			// Binds the grid from a customer ID string, the analysis result, and picks the first
			// valid ID. It always switches to tab "0" without updating txtsReturnStatus. It
			// returns nothing and leaves the count labels untouched.
			int nRecordCount=0;
			TraceDebug.nWriteLog(0," 客户信息(公共客户信息页面层)"," 客户信息数据绑定（入口参数：用逗号隔开的CustomerID）：&&&&&&&&&&&&&&&&&&&&&&Start");
			
			TraceDebug.nWriteLog(0," 客户信息(公共客户信息页面层)"," dgdCustomerInfoBind( string sCustomerIDs )%%%%%%%%入口参数：sCustomerIDs=", sCustomerIDs);
			CustomersDB pCustomersDB=new CustomersDB();
			CALDETEC.Common.Data.CustomersDetail[]pCustomers=pCustomersDB.rGetCustomerInfoBySection(sCustomerIDs);
			TraceDebug.nWriteLog(0,"客户信息(客户信息页面层)","Customerinfo/GetCustomersInfo()",pCustomers,typeof(CALDETEC.Common.Data.CustomersDetail));
			DataTable pdt=new DataTable();
			pdt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(pCustomers,typeof(CALDETEC.Common.Data.CustomersDetail));
			//记录数
			int nTotalCount=pdt.Rows.Count;
			nRecordCount=nTotalCount;
			//将结果写到用户界面上去
			//总页数
			int nPageCount;
			int nDataPageSize=dgdCustomerInfo.PageSize;
			if(nTotalCount%nDataPageSize==0)
				nPageCount=nTotalCount/nDataPageSize;
			else
				nPageCount=nTotalCount/nDataPageSize+1;
			if(nPageCount<=dgdCustomerInfo.CurrentPageIndex || dgdCustomerInfo.CurrentPageIndex<0)
				dgdCustomerInfo.CurrentPageIndex=0;
			if(dgdCustomerInfo.SelectedIndex==-1 || dgdCustomerInfo.SelectedIndex>=nTotalCount)
				dgdCustomerInfo.SelectedIndex=0;
			dgdCustomerInfo.DataSource=pdt;
			dgdCustomerInfo.DataBind();
            if (nRecordCount > 0 && new CheckData().IfStrToInt(dgdCustomerInfo.SelectedItem.Cells[0].Text))
                txtnCustomerID.Text = dgdCustomerInfo.SelectedItem.Cells[0].Text;
			string sReturnStatus="0";
			ReturnURL(sReturnStatus);
		}

		#endregion
		#region 模糊查询
		private int rtnResults()
		{
			// Replays the query that last filled the grid, chosen by txtnPageType, so paging keeps
			// the same filter. Returns the row count, or 0 when the page type matches no case.
			int nResults=0;
			#region 查询准备
			int nPageType=0,nProjectID=0,nTemplateID=0;
			//0,表示是左上角的基本信息,1,表示客户分类(客户信息) 2,表示高级查询按钮 3,表示快速查询 4.表示是根据模板查询  5.是根据参数表查询
			
			try
			{
				// The first parse that fails stops the rest. If txtnPageType is empty, all three
				// values stay 0 and no case in the switch below runs.
				nPageType=int.Parse(txtnPageType.Text);
				nProjectID=int.Parse(txtnProjectID.Text);
				nTemplateID=int.Parse(txtnTemplateID.Text);
			}
			catch
			{
			}
			#endregion

			//基本信息搜索按钮
			if(txtsCustomerType.Text=="0")
			{
				// Doubling single quotes keeps the typed text inside the quoted like patterns
				// built below; O'Neil becomes O''Neil.
				string sName=txtsName.Text.Trim().Replace("'","''");
				string sNameSpell=txtsNameSpell.Text.Trim().Replace("'","''");
				string sTelephone=txtsTelephone.Text.Trim().Replace("'","''");
				string sIDCard=txtsIDCard.Text.Trim().Replace("'","''");
				string[] sQueryContent=new String[10];
				string[] sParamName=new String[8];
				string[] sParamValue=new String[8];
				// A chosen develop type, meaning an index past the "=所有=" row, grows both arrays
				// to 9 and adds an equality condition on nDevelopTypeID.
				if(ddlDevelopType.SelectedIndex>0)
				{
					sParamName=new String[9];
					sParamValue=new String[9];
					sParamName[8]="nDevelopTypeID";
					sParamValue[8]="="+ddlDevelopType.SelectedItem.Value;
				}
				sQueryContent[0]="nCustomerID";
				sQueryContent[1]="nEntityTypeID";
				sQueryContent[2]="sName";
				sQueryContent[3]="sFirstTelephone";
				sQueryContent[4]="sWorkshopName";
				sQueryContent[5]="sOperatorName";
				sQueryContent[6]="dtRegisteredTime";
				sQueryContent[7]="dtRegisterSystemTime";
				sQueryContent[8]="nDevelopTypeID";
				sQueryContent[9]="sDevelopType";
            
				sParamName[0]="nProjectID";
				sParamName[1]="sName";
				sParamName[2]="sNameSpell";
				sParamName[3]="sFirstTelephone";
				sParamName[4]="sCertificateNo";
				sParamName[5]="nAvailableStatus";
				sParamValue[0]="="+nProjectID.ToString();
				sParamValue[1]="like '%"+sName+"%'";
				sParamValue[2]="like '%"+sNameSpell+"%'";
				sParamValue[3]="like '%"+sTelephone+"%'";
				sParamValue[4]="like '%"+sIDCard+"%'";
				sParamValue[5]="=1";
				string sUserID="0",sRoleID="0";
				int nOperatorID=int.Parse(ddlOperator.SelectedItem.Value.ToString());
				if(nOperatorID==-1)
				{
					sUserID=Session["nUserID"].ToString();
					sRoleID=Session["nRoleID"].ToString();
				}
				else
				{
					Role2UserDB objRole2UserDB=new Role2UserDB();
					CALDETEC.Common.Data.UserAndRoleDetail objUserAndRoleDetail=objRole2UserDB.rGetUserRole(nOperatorID,1,nProjectID);
					sUserID=nOperatorID.ToString();
					sRoleID=objUserAndRoleDetail.nRoleID.ToString();
				}
				sParamName[6]="nOperatorID";
				sParamValue[6]="="+sUserID;
				sParamName[7]="nRoleID";
				sParamValue[7]="="+sRoleID;
				//快速查询的条件
				string sQuickSearch=sQuickSearchStr.Text;
				// sQuickSearchStr comes back with the posted form, so it is accepted only in the
				// exact form ibtA_Click writes, such as like 'K%'. Anything else is blanked.
				if(sQuickSearch!="" && !System.Text.RegularExpressions.Regex.IsMatch(sQuickSearch,"^like '[A-Z]%'$"))
					sQuickSearch="";
				string[] sQuickParamName=new String[5];
				string[] sQuickParamValue=new String[5];
				sQuickParamName[0]="nProjectID";
				sQuickParamName[1]="sNameSpell";
				sQuickParamName[2]="nAvailableStatus";
				sQuickParamName[3]="nOperatorID";
				sQuickParamValue[0]="="+nProjectID.ToString();
				sQuickParamValue[1]=sQuickSearch;
				sQuickParamValue[2]="=1";
				// Quick search filters by the session user and role, not by ddlOperator, as
				// ibtA_Click does.
				sQuickParamValue[3]="="+int.Parse(Session["nUserID"].ToString());
				sQuickParamName[4]="nRoleID";
				sQuickParamValue[4]="="+Session["nRoleID"].ToString();
				// Cases match the code that sets each type: 1 comes from dgdCustomerInfoBind(int),
				// 2 from ibtSearch_Click, 3 from ibtA_Click, and 4 from the template path and the
				// project change. Case 2 rebuilds its conditions from the current text boxes and
				// dropdowns, so edits made since the search apply when paging.
				switch(nPageType)
				{
					case 1:
						nResults=dgdCustomerInfoBind(nProjectID);break;
					case 2:
						nResults=CustomerInfobinding(sQueryContent,sParamName,sParamValue);break;
					case 3:
						nResults=CustomerInfobinding(sQueryContent,sQuickParamName,sQuickParamValue);break;
					case 4:
						nResults=CustomerInfobinding1(nProjectID,nTemplateID);break;
				}
		
			}
			else//客户分类
			{
				nResults=dgdCustomerInfoBind(txtnProjectID.Text,txtnRoleID.Text,txtnUserID.Text,txtdtDate.Text,txtsCustomerType.Text);
			}
			return nResults;
		}
		#endregion

		#region 快速查询名字
		private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			#region 查询user_card_mobile
			// Runs the search-box query. Name, spelling, phone and certificate number are
			// contains-matches, limited to available customers, the chosen operator and an
			// optional develop type. It sets page type 2 for paging, always opens tab "0", and
			// clears the template and the saved page and row, so a later first request does not
			// restore a position from another list.
			int nProjectID=int.Parse(txtnProjectID.Text.Trim());
			txtsCustomerType.Text="0";//基本信息查询的特点
			string sName=txtsName.Text.Trim().Replace("'","''");
			string sNameSpell=txtsNameSpell.Text.Trim().Replace("'","''");
			string sTelephone=txtsTelephone.Text.Trim().Replace("'","''");
			string sIDCard=txtsIDCard.Text.Trim().Replace("'","''");
			txtnPageType.Text="2";
			string[] sQueryContent=new String[10];
			string[] sParamName=new String[8];
			string[] sParamValue=new String[8];
			if(ddlDevelopType.SelectedIndex>0)
			{
				sParamName=new String[9];
				sParamValue=new String[9];
				sParamName[8]="nDevelopTypeID";
				sParamValue[8]="="+ddlDevelopType.SelectedItem.Value;
			}

			sQueryContent[0]="nCustomerID";
			sQueryContent[1]="nEntityTypeID";
			sQueryContent[2]="sName";
			sQueryContent[3]="sFirstTelephone";
			sQueryContent[4]="sWorkshopName";
			sQueryContent[5]="sOperatorName";
			sQueryContent[6]="dtRegisteredTime";
			sQueryContent[7]="dtRegisterSystemTime";
			sQueryContent[8]="nDevelopTypeID";
			sQueryContent[9]="sDevelopType";
            
			sParamName[0]="nProjectID";
			sParamName[1]="sName";
			sParamName[2]="sNameSpell";
			sParamName[3]="sFirstTelephone";
			sParamName[4]="sCertificateNo";
			sParamName[5]="nAvailableStatus";
			sParamValue[0]="="+nProjectID.ToString();
			// Each box becomes a contains-pattern; a phone box holding 138 yields like '%138%',
			// and an empty box yields like '%%'.
			sParamValue[1]="like '%"+sName+"%'";
			sParamValue[2]="like '%"+sNameSpell+"%'";
			sParamValue[3]="like '%"+sTelephone+"%'";
			sParamValue[4]="like '%"+sIDCard+"%'";
			sParamValue[5]="=1";
			string sUserID="0",sRoleID="0";
			int nOperatorID=int.Parse(ddlOperator.SelectedItem.Value.ToString());
			if(nOperatorID==-1)
			{
				sUserID=Session["nUserID"].ToString();
				sRoleID=Session["nRoleID"].ToString();
			}
			else
			{
				Role2UserDB objRole2UserDB=new Role2UserDB();
				CALDETEC.Common.Data.UserAndRoleDetail objUserAndRoleDetail=objRole2UserDB.rGetUserRole(nOperatorID,1,nProjectID);
				sUserID=nOperatorID.ToString();
				sRoleID=objUserAndRoleDetail.nRoleID.ToString();
			}
			sParamName[6]="nOperatorID";
			sParamValue[6]="="+sUserID;
			sParamName[7]="nRoleID";
			sParamValue[7]="="+sRoleID;
			#endregion 基本查询过程
			#region 参数
			TraceDebug.nWriteLog(0,"客户信息(客户资料页面层)","btnSearch_Click查询：","****************************Start");
			TraceDebug.nWriteLog(0,"客户信息(客户资料页面层)","btnSearch_Click查询入口参数字段名称：",sQueryContent);
			TraceDebug.nWriteLog(0,"客户信息(客户资料页面层)","btnSearch_Click查询入口参数条件名：",sParamName);
			TraceDebug.nWriteLog(0,"客户信息(客户资料页面层)","btnSearch_Click查询入口参数条件名值：",sParamValue);
			#endregion
			#region 得到user_card_mobile查询结果
			int nCount=CustomerInfobinding(sQueryContent,sParamName,sParamValue);
			int nCustomerID=0;
			CheckData objCheckData=new CheckData();
			if(nCount>0 && objCheckData.IfStrToInt(dgdCustomerInfo.SelectedItem.Cells[0].Text))
				nCustomerID=int.Parse(dgdCustomerInfo.SelectedItem.Cells[0].Text);
			txtnCustomerID.Text=nCustomerID.ToString();
			txtsReturnStatus.Text="0";
			ReturnURL("0");
			#endregion
			// Cleared after ReturnURL has built the links, so only later renders drop nTemplateID.
			txtnTemplateID.Text="0";

			Session.Remove("Customer_PageIndex"); 
			Session.Remove("Customer_SelectIndex");
			//结束
			TraceDebug.nWriteLog(0,"客户信息(客户资料页面层)","btnSearch_Click查询：","****************************End");
		}
		#endregion

		#region 快速查询
		private void ibtA_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Shared handler for the 26 letter buttons. It lists available customers in the
			// project whose sNameSpell starts with the button's letter, as seen by the session
			// user and role. It filters only on project, spelling prefix, availability, user and
			// role.
			string sButtonName=(((ImageButton)sender).ID).ToString();
			int nProjectID=int.Parse(txtnProjectID.Text.Trim());
			string sName=txtsName.Text.Trim();
			string sNameSpell=txtsNameSpell.Text.Trim();
			string sTelephone=txtsTelephone.Text.Trim();
			string sIDCard=txtsIDCard.Text.Trim();
			txtnPageType.Text="3";
			txtsCustomerType.Text="0";
			string[] sQueryContent=new String[10];
			string[] sParamName=new String[5];
			string[] sParamValue=new String[5];
			
			sQueryContent[0]="nCustomerID";
			sQueryContent[1]="nEntityTypeID";
			sQueryContent[2]="sName";
			sQueryContent[3]="sFirstTelephone";
			sQueryContent[4]="sWorkshopName";
			sQueryContent[5]="sOperatorName";
			sQueryContent[6]="dtRegisteredTime";
			sQueryContent[7]="dtRegisterSystemTime";
			sQueryContent[8]="nDevelopTypeID";
			sQueryContent[9]="sDevelopType";
            
			sParamName[0]="nProjectID";
			sParamName[1]="sNameSpell";
			sParamName[2]="nAvailableStatus";
			sParamValue[0]="="+nProjectID.ToString();
			sParamValue[2]="=1";
			//以下增加经营人ID和经营人角色ID为了将该经营人可见的客户列出
			sParamName[3]="nOperatorID";
			sParamValue[3]="="+int.Parse(Session["nUserID"].ToString());
			sParamName[4]="nRoleID";
			sParamValue[4]="="+int.Parse(Session["nRoleID"].ToString());
			//以上增加经营人ID和经营人角色ID为了将该经营人可见的客户列出

			switch(sButtonName)
			{
				case "ibtA":
					sParamValue[1]="like 'A%'";
					break;
				case "ibtB":
					sParamValue[1]="like 'B%'";
					break;
				case "ibtC":
					sParamValue[1]="like 'C%'";
					break;
				case "ibtD":
					sParamValue[1]="like 'D%'";
					break;
				case "ibtE":
					sParamValue[1]="like 'E%'";
					break;
				case "ibtF":
					sParamValue[1]="like 'F%'";
					break;
				case "ibtG":
					sParamValue[1]="like 'G%'";
					break;
				case "ibtH":
					sParamValue[1]="like 'H%'";
					break;
				case "ibtI":
					sParamValue[1]="like 'I%'";
					break;
				case "ibtJ":
					sParamValue[1]="like 'J%'";
					break;
				case "ibtK":
					sParamValue[1]="like 'K%'";
					break;
				case "ibtL":
					sParamValue[1]="like 'L%'";
					break;
				case "ibtM":
					sParamValue[1]="like 'M%'";
					break;
				case "ibtN":
					sParamValue[1]="like 'N%'";
					break;
				case "ibtO":
					sParamValue[1]="like 'O%'";
					break;
				case "ibtP":
					sParamValue[1]="like 'P%'";
					break;
				case "ibtQ":
					sParamValue[1]="like 'Q%'";
					break;
				case "ibtR":
					sParamValue[1]="like 'R%'";
					break;
				case "ibtS":
					sParamValue[1]="like 'S%'";
					break;
				case "ibtT":
					sParamValue[1]="like 'T%'";
					break;
				case "ibtU":
					sParamValue[1]="like 'U%'";
					break;
				case "ibtV":
					sParamValue[1]="like 'V%'";
					break;
				case "ibtW":
					sParamValue[1]="like 'W%'";
					break;
				case "ibtX":
					sParamValue[1]="like 'X%'";
					break;
				case "ibtY":
					sParamValue[1]="like 'Y%'";
					break;
				case "ibtZ":
					sParamValue[1]="like 'Z%'";
					break;
				// Every button wired to this handler matches a case, so the default is reached
				// only if another button is wired here.
				default:
					break;
			}
			//保存所有的sParamValue[1]值，以便分页使用
			sQuickSearchStr.Text=sParamValue[1];
			//query
			TraceDebug.nWriteLog(0,"客户信息(客户资料页面层)","ibtA_Click查询：","****************************Start");
			TraceDebug.nWriteLog(0,"客户信息(客户资料页面层)","ibtA_Click查询入口参数字段名称：",sQueryContent);
			TraceDebug.nWriteLog(0,"客户信息(客户资料页面层)","ibtA_Click查询入口参数条件名：",sParamName);
			TraceDebug.nWriteLog(0,"客户信息(客户资料页面层)","ibtA_Click查询入口参数条件名值：",sParamValue);
			// Page type 3 and the pattern stored in sQuickSearchStr let rtnResults repeat this
			// search when paging, after checking the pattern's form.
			int nCount=CustomerInfobinding(sQueryContent,sParamName,sParamValue);
			int nCustomerID=0;
			CheckData objCheckData=new CheckData();
			if(nCount>0 && objCheckData.IfStrToInt(dgdCustomerInfo.SelectedItem.Cells[0].Text))
				nCustomerID=int.Parse(dgdCustomerInfo.SelectedItem.Cells[0].Text);
			txtnCustomerID.Text=nCustomerID.ToString();
			txtsReturnStatus.Text="0";
			ReturnURL("0");
			//query
			TraceDebug.nWriteLog(0,"客户信息(客户资料页面层)","ibtA_Click查询：","****************************Start");
		}
		#endregion

		#region 操作员改变事件
		private void ddlOperator_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only records the choice. The grid is not rebound until a search or a paging event
			// reads ddlOperator again.
			Session["SelectOperatorID"]=ddlOperator.SelectedItem.Value.ToString();
		}
		#endregion

		#region 初始化
		private void InitddlProjectIDData()
		{
			// Fills ddlProjectID with the company's projects for the session role. When there are
			// none it adds a "没有项目" row with ID 0, so the list is never empty. Roles allowed to
			// choose keep the list enabled and take its first project; all others have the list
			// pinned to the current txtnProjectID and disabled.
			int nCompanyID=int.Parse(txtnCompanyID.Text);

			int nRoleID=0;
			// A missing or non-numeric nRoleID leaves 0, and the failure is only logged.
			try
			{
				nRoleID=int.Parse(Session["nRoleID"].ToString());
				TraceDebug.nWriteLog(0,nRoleID.ToString());
			}
			catch
			{
				TraceDebug.nWriteLog(1,nRoleID.ToString());
			}
			DataTable pDataTable=new RealtyProjectsDB().GetProjects(nCompanyID,nRoleID);
			if(pDataTable.Rows.Count==0)
			{
				DataRow objDataRow=pDataTable.NewRow();
				objDataRow["ProjectID"]="0";
				objDataRow["ProjectName"]="没有项目";
				pDataTable.Rows.InsertAt(objDataRow,0);
			}
			ddlProjectID.DataValueField="ProjectID";
			ddlProjectID.DataTextField="ProjectName";
			ddlProjectID.DataSource=pDataTable;
			ddlProjectID.DataBind();
			ddlProjectID.SelectedIndex=0;//系统默认全部项目


			// 如果是企划或统计或负责人，设置为可重新选择周查看客户记录
			if(Session["nSystemRole"].ToString()=="5" ||Session["nSystemRole"].ToString()=="6" || Session["nSystemRole"].ToString()=="7" || Session["nSystemRole"].ToString()=="8" || Session["nSystemRole"].ToString()=="9"
				|| Session["nSystemRole"].ToString()=="12" || Session["nSystemRole"].ToString()=="13" || Session["nSystemRole"].ToString()=="14" || Session["nSystemRole"].ToString()=="15")
			{
				this.ddlProjectID.Enabled=true;
				txtnProjectID.Text=this.ddlProjectID.SelectedItem.Value.ToString();
			}
			else
			{
                ddlProjectID.SelectedIndex = -1;
                try
                {
                    // If the current project is not in the list, the exception is swallowed and no
                    // item is marked. The dropdown then shows its first item while txtnProjectID
                    // keeps the original ID.
                    ddlProjectID.Items.FindByValue(txtnProjectID.Text).Selected = true;
                }
                catch
                { }
				ddlProjectID.Enabled=false;
			}
		}
		#endregion
		#region 项目下拉菜单的更改处理过程
		private void ddlProjectID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Handles a project change. It switches to template mode (page type 4, customer type
			// "0"), rebinds the operators, takes the company from the project, clears quick
			// search, goes back to page 0 and lists customers through the current template. It
			// does not call ReturnURL, so the IFRAME keeps its previous markup.
			int nProjectID=0;
			txtnPageType.Text="4";
			txtsCustomerType.Text="0";
			// Reads only the controls, never sender or e, which is why
			// ddlCompany_SelectedIndexChanged can call it with nulls.
			nProjectID=int.Parse(ddlProjectID.SelectedItem.Value);
			txtnProjectID.Text=nProjectID.ToString();
			//重新绑定操作员信息
			try
			{
				// A failure while rebinding operators is ignored, so the customer list still
				// refreshes.
				ddlOperatorBind(nProjectID);
			}
			catch
			{}
			int nCompanyID=0;
			RealtyProjectsDB pRealtyProjectsDB=new RealtyProjectsDB();
			nCompanyID=pRealtyProjectsDB.nGetCompanyID(nProjectID);
			txtnCompanyID.Text=nCompanyID.ToString();
			//客户人员绑定
			//根据查询页的模板iD绑定
			int nTemplateID=0;
			nTemplateID=int.Parse(txtnTemplateID.Text);
			sQuickSearchStr.Text="";
			dgdCustomerInfo.CurrentPageIndex=0;
			int nCount=CustomerInfobinding1(nProjectID,nTemplateID);
			hplTemplateQuery.NavigateUrl="CustomerAnalysisQuery.aspx?nProjectID="+nProjectID+"&nCompanyID="+nCompanyID+"&sPageCode=CustomerInfo&ReturnUrl=customerInfo.aspx";
		}
		#endregion
		#region 客户信息DataGrid的一些事件处理
		protected void dgdCustomerInfo_ItemDataBound(object source, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows are skipped. In data rows the third cell turns blue
			// for develop type "1" and red for "4"; other values keep the default colour.
			if(e.Item.ItemType ==ListItemType.Item 
				|| e.Item.ItemType==ListItemType.AlternatingItem 
				|| e.Item.ItemType==ListItemType.SelectedItem)
			{
				string sDevelopTypeID;
				sDevelopTypeID=(string) DataBinder.Eval(e.Item.DataItem,"nDevelopTypeID");
				if (sDevelopTypeID=="1")
					e.Item.Cells[2].ForeColor=Color.Blue;
				else if(sDevelopTypeID=="4")
					e.Item.Cells[2].ForeColor=Color.Red;
			}
	
		}

		#endregion
		#region 录入的项目信息的绑定
		private void ListRunTimeParame(System.Web.UI.WebControls.DropDownList ddlObject,string sParameterName)
		{
			// Loads the runtime parameters named sParameterName into a dropdown, with nID as value
			// and sParameterCaption as text. A leading "=所有=" row of value -1 is added, which
			// callers treat as no filter by testing SelectedIndex > 0.
			string[] sQueryContent=new String[2];
			string[] sParamName=new String[1];
			string[] sParamValue=new String[1];

			sQueryContent[0]="nID";
			sQueryContent[1]="sParameterCaption";

			sParamName[0]="sParameterName";
			// The name is wrapped in quotes to form a condition; "DevelopTypeID" becomes
			// ='DevelopTypeID'.
			sParamValue[0]="='"+sParameterName+"'";

			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","ListRunTimeParame()",sParamName);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","ListRunTimeParame()",sQueryContent);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"客户信息（客户资料页面层）","ListRunTimeParame()",sParamValue);

			RunTimeParameterDB objRunTimeParameterDB=new RunTimeParameterDB();
			CALDETEC.Common.Data.RunTimeParameterDetail[] objRunTimeParameterDetail=objRunTimeParameterDB.GetRunTimeParameterInfo(sQueryContent,sParamName,sParamValue);
			DataTable objDataTable=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(objRunTimeParameterDetail,typeof(CALDETEC.Common.Data.RunTimeParameterDetail));
			DataRow pRow=objDataTable.NewRow();
			pRow["nID"]="-1";
			pRow["sParameterCaption"]="=所有=";
			objDataTable.Rows.InsertAt(pRow,0);
			ddlObject.DataTextField="sParameterCaption";
			ddlObject.DataValueField="nID";
			ddlObject.DataSource=objDataTable;
			ddlObject.DataBind();
			
			if(ddlDevelopType.SelectedIndex==-1)
				ddlDevelopType.SelectedIndex=0;
 
		}

		#endregion
		#region 公司下拉菜单绑定
		public void ddlCompanyBind(int nCompanyID)
		{
			// Fills ddlCompany according to nSystemRole. Roles 0 to 4 and 11 see only nCompanyID,
			// with the list locked; any other role sees the companies for nGetCompanyID() and may
			// switch. The chosen company is then selected and written back to txtnCompanyID.
			DataTable pDataTable=new DataTable();
			
			int nRoleID=0;
			// A missing or non-numeric nSystemRole leaves 0, which falls into the locked
			// single-company case.
			try
			{
				nRoleID=int.Parse(Session["nSystemRole"].ToString());
				TraceDebug.nWriteLog(0,nRoleID.ToString());
			}
			catch
			{
				TraceDebug.nWriteLog(1,nRoleID.ToString());
			}

			switch(nRoleID)
			{
				case 0:
					ddlCompany.Enabled=false;
					pDataTable=new CompaniesDB().GetCompanies(nCompanyID);
					break;
				case 1:  //营销主管
					ddlCompany.Enabled=false;
					pDataTable=new CompaniesDB().GetCompanies(nCompanyID);
					break;
				case 2: //策划部
					ddlCompany.Enabled=false;
					pDataTable=new CompaniesDB().GetCompanies(nCompanyID);
					break;
				case 3: //销售部
					ddlCompany.Enabled=false;
					pDataTable=new CompaniesDB().GetCompanies(nCompanyID);
					break;
				case 4://市场部
					ddlCompany.Enabled=false;
					pDataTable=new CompaniesDB().GetCompanies(nCompanyID);
					break;
				case 11: //主持人
					ddlCompany.Enabled=false;
					pDataTable=new CompaniesDB().GetCompanies(nCompanyID);
					break;
				default://juese
					pDataTable=new CompaniesDB().GetCompanies(nGetCompanyID());
					ddlCompany.Enabled=true;
					break;
			}
			// If the query returns nothing, one row is built from GetCompaniesInfo. If that fails,
			// the error is logged and the list stays empty.
			if(pDataTable.Rows.Count==0)
			{
				try
				{
					DataRow pDataRow=pDataTable.NewRow();
					pDataRow["CompanyID"]=nCompanyID;
					CompaniesDetail pCompaniesDetail=new CompaniesDB().GetCompaniesInfo(nCompanyID);
					pDataRow["CompanyName"]=pCompaniesDetail.sCompanyName;
					pDataTable.Rows.InsertAt(pDataRow,0);
				}
				catch(Exception ex)
				{
					TraceDebug.nWriteLog(4,"ddlCompanyBind",@"绑定公司",ex.Message);
				}
			}
			ddlCompany.DataValueField="CompanyID";
			ddlCompany.DataTextField="CompanyName";
			ddlCompany.DataSource=pDataTable;
			ddlCompany.DataBind();
			// If nCompanyID is not in the list, nothing is marked and SelectedItem is the first
			// item, so txtnCompanyID can change to that company. With an empty list the exception
			// is swallowed.
			try
			{
				ddlSelected(ddlCompany,nCompanyID.ToString());
				txtnCompanyID.Text=ddlCompany.SelectedItem.Value;
			}
			catch
			{
			}
		}
		#endregion
		#region 公司下拉菜单
		private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlObject,string ID)
		{
			// Linear search by value. The current selection is cleared before the match is marked,
			// because a DropDownList cannot render with two selected items. An empty ID or no
			// match leaves the selection unchanged.
			if(ID!="")
			{
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					if(ID==ddlObject.Items[i].Value.ToString())
					{
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected=true;
						break;
					}
				}
			}
		}
		#endregion
		#region 公司下拉菜单的更改处理过程
		private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Cascades a company change: it stores the company, rebuilds the project list, forces
			// the first project, then runs the project-change handler to rebind operators and
			// customers. Any exception is logged instead of rethrown.
			try
			{
				txtnCompanyID.Text=ddlCompany.SelectedItem.Value;
				//项目内容的绑定
				InitddlProjectIDData();
				try
				{
					// Forced even for roles whose project list is disabled, so a company change
					// always starts on that company's first project.
					ddlProjectID.SelectedIndex=0;
					txtnProjectID.Text=ddlProjectID.SelectedItem.Value;
				}
				catch
				{}
				ddlProjectID_SelectedIndexChanged(null,null);
			}
			catch(Exception el)
			{
				TraceDebug.nWriteLog(4,"ddlCompany_SelectedIndexChanged",@"更改公司ID",el.Message);
			}
		}
		#endregion
		//客户分类的通过条件查找的绑定
		private int dgdCustomerInfoBind(string nProjectID,string nRoleID,string nUserID,string dtDate,string sCustomerType)
		{
			// Category list for a user, project, role, date and type, all passed as text. It binds
			// with the same page and selection clamping as the other binders, but sets no page
			// type and no count labels. rtnResults comes back here whenever txtsCustomerType is
			// not "0".
			int nRecordCount=0;
			CustomersDB pCustomersDB=new CustomersDB();
			CALDETEC.Common.Data.CustomersDetail[]pCustomers=pCustomersDB.rGetMyCustomerInfo(nUserID,nProjectID,nRoleID,dtDate,sCustomerType);
			DataTable pdt=new DataTable();
			pdt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(pCustomers,typeof(CALDETEC.Common.Data.CustomersDetail));
			//记录数
			int nTotalCount=pdt.Rows.Count;
			nRecordCount=nTotalCount;
			//将结果写到用户界面上去
			//总页数
			int nPageCount;
			int nDataPageSize=dgdCustomerInfo.PageSize;
			if(nTotalCount%nDataPageSize==0)
				nPageCount=nTotalCount/nDataPageSize;
			else
				nPageCount=nTotalCount/nDataPageSize+1;
			if(nPageCount<=dgdCustomerInfo.CurrentPageIndex || dgdCustomerInfo.CurrentPageIndex<0)
				dgdCustomerInfo.CurrentPageIndex=0;
			if(dgdCustomerInfo.SelectedIndex==-1 || dgdCustomerInfo.SelectedIndex>=nTotalCount)
				dgdCustomerInfo.SelectedIndex=0;
			dgdCustomerInfo.DataSource=pdt;
			dgdCustomerInfo.DataBind();
			return nRecordCount;

		}
		#region web 控件定义
		/// <summary>
		/// TextBoxes such as txtnProjectID, txtnCompanyID, txtnCustomerID, txtnTemplateID,
		/// txtnPageType, txtsCustomerType and txtsReturnStatus carry page state across postbacks.
		/// The handlers above read them where another page might use fields.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.Label lblListCustomer1;
		protected System.Web.UI.WebControls.Label lblListCustomer2;
		protected System.Web.UI.WebControls.Label lblsName;
		protected System.Web.UI.WebControls.TextBox txtsName;
		protected System.Web.UI.WebControls.Label lblNameSpell;
		protected System.Web.UI.WebControls.TextBox txtsNameSpell;
		protected System.Web.UI.WebControls.Label lblsTelephone;
		protected System.Web.UI.WebControls.Label lblIdCard;
		protected System.Web.UI.WebControls.TextBox txtsIDCard;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		/// <summary>
		/// Every binder clamps its page and selection. The paging and row-click handlers save them
		/// to Customer_PageIndex and Customer_SelectIndex in Session.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdCustomerInfo;
		protected System.Web.UI.WebControls.TextBox txtnCustomerID;
		protected System.Web.UI.WebControls.Label lblListFrame;
		protected System.Web.UI.WebControls.TextBox txtsTelephone;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerData;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerEvent;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerFamily;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerProfession;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerCognition;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerPurchase;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerQuestionnaire;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerAction;
		protected System.Web.UI.WebControls.ImageButton ibtA;
		protected System.Web.UI.WebControls.ImageButton ibtB;
		protected System.Web.UI.WebControls.ImageButton ibtC;
		protected System.Web.UI.WebControls.ImageButton ibtD;
		protected System.Web.UI.WebControls.ImageButton ibtE;
		protected System.Web.UI.WebControls.ImageButton ibtF;
		protected System.Web.UI.WebControls.ImageButton ibtG;
		protected System.Web.UI.WebControls.ImageButton ibtH;
		protected System.Web.UI.WebControls.ImageButton ibtI;
		protected System.Web.UI.WebControls.ImageButton ibtJ;
		protected System.Web.UI.WebControls.ImageButton ibtK;
		protected System.Web.UI.WebControls.ImageButton ibtL;
		protected System.Web.UI.WebControls.ImageButton ibtM;
		protected System.Web.UI.WebControls.ImageButton ibtN;
		protected System.Web.UI.WebControls.ImageButton ibtO;
		protected System.Web.UI.WebControls.ImageButton ibtP;
		protected System.Web.UI.WebControls.ImageButton ibtQ;
		protected System.Web.UI.WebControls.ImageButton ibtR;
		protected System.Web.UI.WebControls.ImageButton ibtS;
		protected System.Web.UI.WebControls.ImageButton ibtT;
		protected System.Web.UI.WebControls.ImageButton ibtU;
		protected System.Web.UI.WebControls.ImageButton ibtV;
		protected System.Web.UI.WebControls.ImageButton ibtW;
		protected System.Web.UI.WebControls.ImageButton ibtX;
		protected System.Web.UI.WebControls.ImageButton ibtY;
		protected System.Web.UI.WebControls.ImageButton ibtZ;
		protected System.Web.UI.WebControls.ImageButton ibtSearch;
		protected System.Web.UI.WebControls.Label lblListTotalCustomer;
		protected System.Web.UI.WebControls.Label lblCustomer3;
		protected System.Web.UI.WebControls.Label lblCureent;
		protected System.Web.UI.WebControls.Label lblCustomer4;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.TextBox txtnPageType;
		/// <summary>
		/// Holds the last letter pattern from ibtA_Click; rtnResults accepts it only in the form
		/// like 'X%'.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox sQuickSearchStr;
		protected System.Web.UI.WebControls.TextBox txtsReturnStatus;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerConnection;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpportunityInfo;
		protected System.Web.UI.WebControls.TextBox txtnTemplateID;
		protected System.Web.UI.WebControls.HyperLink hplTemplateQuery;
		protected System.Web.UI.WebControls.Label lblOperator;
		protected System.Web.UI.WebControls.DropDownList ddlOperator;
		protected System.Web.UI.HtmlControls.HtmlTable tblCustomer;
		protected System.Web.UI.WebControls.Label lblNewCustomerFrame;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.ImageButton ibtnCompanyIncorporator;
		protected System.Web.UI.WebControls.ImageButton ibtnIntent;
		protected System.Web.UI.WebControls.DropDownList ddlProjectID;
		protected System.Web.UI.WebControls.TextBox txtsCustomerIDs;
		protected System.Web.UI.WebControls.Label lblDevelopType;
		protected System.Web.UI.WebControls.DropDownList ddlDevelopType;
		protected System.Web.UI.WebControls.DropDownList ddlCompany;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerHistory;
		protected System.Web.UI.WebControls.ImageButton ibtElse;
		protected System.Web.UI.WebControls.ImageButton ibtHouseResouce;
		protected System.Web.UI.WebControls.TextBox txtnUserID;
		protected System.Web.UI.WebControls.TextBox txtdtDate;
		protected System.Web.UI.WebControls.TextBox txtnRoleID;
		protected System.Web.UI.WebControls.TextBox txtsCustomerType;
		protected System.Web.UI.WebControls.ImageButton ibtnCompanyStructure;
		#endregion
		#endregion
	}
}
