/*
 * Shows competitor building records for a company and project in a paged grid, and frames a detail
 * page for the selected record inside an iframe. On first load the company comes from the query
 * string or session, the company and project lists are bound in that order, and then the grid is
 * bound. Changing project, searching, paging or selecting a row rebinds the grid and rebuilds the
 * iframe. The hidden text box txtsReturnStatus carries the current detail tab (0 to 7) across
 * postbacks, and txtObjectID carries the selected record's ID. Session keys Object_PageIndex and
 * Object_SelectIndex remember the grid page and row so that a fresh load of the page can restore
 * them.
 */
namespace CALDETEC.Web.MarketingManage
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Common;
	using CALDETEC.Common.Enum;
	using CALDETEC.DataAccess;
	using CALDETEC.Web.SystemMng;
	using CALDETEC.Web.Toolkit;
	using CALDETEC.Common.Debug;


	/// <summary>
	/// CompetitorBuildingMain 的摘要说明。
	/// </summary>
	public class CompetitorBuildingMain : PageBase
	{
		protected System.Web.UI.WebControls.Label              Label32;
		protected System.Web.UI.WebControls.ImageButton        ibtSeek;
		protected System.Web.UI.WebControls.DropDownList       ddlCompany;
		protected System.Web.UI.WebControls.DropDownList       ddlProject;
		protected System.Web.UI.WebControls.DataGrid           dgdCE;
		protected System.Web.UI.WebControls.ImageButton        ibtElse;
		/// <summary>
		/// ReturnURL replaces its Text with raw iframe markup, which the label renders as HTML.
		/// </summary>
		protected System.Web.UI.WebControls.Label              lblListFrame;
		protected System.Web.UI.WebControls.TextBox            txtCityName;
		protected System.Web.UI.WebControls.TextBox            txtLocation;
		protected System.Web.UI.WebControls.TextBox            txtHouseUse;
		protected System.Web.UI.WebControls.TextBox            txtHouseType;
		protected System.Web.UI.WebControls.TextBox            txtCustomerSource;
		protected System.Web.UI.WebControls.TextBox            txtSaleAnalyse;
		/// <summary>
		/// Keeps the current detail tab number between postbacks; ibt_Click writes it and the grid,
		/// paging and project handlers read it back.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox            txtsReturnStatus;
		/// <summary>
		/// Holds the first-cell text of the selected grid row, which ReturnURL passes on as
		/// nObjectID.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox            txtObjectID;
		protected System.Web.UI.WebControls.ImageButton        ibtProjectBase;
		protected System.Web.UI.WebControls.ImageButton        ibtAround;
		protected System.Web.UI.WebControls.ImageButton        ibtProjectWhole;
		protected System.Web.UI.WebControls.ImageButton        ibtHouseTypeAnalysys;
		protected System.Web.UI.WebControls.ImageButton        ibtEquipment;
		protected System.Web.UI.WebControls.ImageButton        ibtExtend;
		protected System.Web.UI.WebControls.ImageButton        ibtFitment;
		protected System.Web.UI.WebControls.ImageButton        ibtSale;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;

		#region 页面事件
		/// <summary>
		/// 页面初始化时发生
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{		
			// Only the first request builds the lists and grid; on postbacks the controls keep
			// their state and each event handler rebinds what it needs.
			if (!this.Page.IsPostBack)
			{	//如果页面被第一次加载
				string sReturnStatus;

				// A status in the query string takes precedence, so a link can open a given tab;
				// otherwise the hidden field's initial text is used.
				if (Request.Params["nReturnStatus"]!=null)
					sReturnStatus=Request.Params["nReturnStatus"].ToString();
				else
					sReturnStatus=txtsReturnStatus.Text;

				// The lists and grid must be bound before ReturnURL, which reads the selected
				// company, project and grid row.
				GetAndSetParameter();
				ReturnURL(sReturnStatus);
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 引发 Init 事件。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtSeek.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSeek_Click);
			this.ddlCompany.SelectedIndexChanged += new System.EventHandler(this.ddlCompany_SelectedIndexChanged);
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.dgdCE.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdCE_PageIndexChanged);
			this.dgdCE.SelectedIndexChanged += new System.EventHandler(this.dgdCE_SelectedIndexChanged);
			this.ibtProjectBase.Click += new System.Web.UI.ImageClickEventHandler(this.ibt_Click);
			this.ibtAround.Click += new System.Web.UI.ImageClickEventHandler(this.ibt_Click);
			this.ibtProjectWhole.Click += new System.Web.UI.ImageClickEventHandler(this.ibt_Click);
			this.ibtHouseTypeAnalysys.Click += new System.Web.UI.ImageClickEventHandler(this.ibt_Click);
			this.ibtFitment.Click += new System.Web.UI.ImageClickEventHandler(this.ibt_Click);
			this.ibtEquipment.Click += new System.Web.UI.ImageClickEventHandler(this.ibt_Click);
			this.ibtSale.Click += new System.Web.UI.ImageClickEventHandler(this.ibt_Click);
			this.ibtExtend.Click += new System.Web.UI.ImageClickEventHandler(this.ibt_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#endregion

		#region 数据获取显示相关
		/// <summary>
		/// 得到传来的公司ID,获取并显示相关信息
		/// </summary>
		private void GetAndSetParameter()
		{			
			// The query-string company is used when it is non-blank after trimming; otherwise the
			// session value is used, and either must parse as an integer.
			int nCompanyID=0;
			if ((Request.Params["nCompanyID"]!=null)&&(Request.Params["nCompanyID"].Trim()!=""))
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID=int.Parse(Session["nCompanyID"].ToString());

			//公司楼盘
			ddlCompanyBind(nCompanyID);

			// Selects the requested company if it is among the bound rows; if not, the list keeps
			// its default first item.
			ddlSelected(ddlCompany, nCompanyID.ToString());
			try
			{
				// Re-reads the selection so that the project list matches the company actually
				// shown, which may differ from the one requested.
				if (ddlCompany.SelectedIndex!=-1)
					nCompanyID=int.Parse(ddlCompany.SelectedItem.Value);
			}
			catch
			{
			}
			ddlProjectBind(nCompanyID);

			DataGridBind();
		}

		/// <summary>
		/// 绑定公司下拉列表框
		/// </summary>
		public void ddlCompanyBind(int nCompanyID)
		{
			CompaniesDB myChilds = new CompaniesDB();
			DataTable tbChilds = myChilds.GetCompanies(nCompanyID);
			// When the lookup returns no rows, the company itself is inserted as the only item, so
			// the list is never empty and SelectedItem is available afterwards.
			if(tbChilds.Rows.Count==0)
			{
				DataRow tbRow = tbChilds.NewRow();
				tbRow["CompanyID"]=nCompanyID;
				CALDETEC.Common.Data.CompaniesDetail companyInfo = new CompaniesDB().GetCompaniesInfo(nCompanyID);
				tbRow["CompanyName"]=companyInfo.sCompanyName;
				tbChilds.Rows.InsertAt(tbRow,0);
			}

			ddlCompany.DataValueField="CompanyID";
			ddlCompany.DataTextField="CompanyName";
			ddlCompany.DataSource=tbChilds;
			ddlCompany.DataBind();
		}
		/// <summary>
		/// 绑定项目下拉列表框
		/// </summary>
		public void ddlProjectBind(int nCompanyID)
		{
			int nRoleID=0;
			try
			{
				 // If the session has no role or the role is not numeric, nRoleID stays 0, the
				 // failure is logged, and projects are still fetched with role 0.
				 nRoleID=int.Parse(Session["nRoleID"].ToString());
				TraceDebug.nWriteLog(TraceDebug.EventID.SystemMng,nRoleID.ToString());
			}
			catch
			{
				TraceDebug.nWriteLog(TraceDebug.EventID.SystemMng_Error,nRoleID.ToString());
			}
			DataTable tbChilds=new RealtyProjectsDB().GetProjects(nCompanyID,nRoleID);
			// An empty result gets a single placeholder row with ProjectID 0, so the list always
			// has a selection and DataGridBind then filters on nProjectID = 0.
			if(tbChilds.Rows.Count==0)
			{
				DataRow tbRow = tbChilds.NewRow();
				tbRow["ProjectID"]="0";
				tbRow["ProjectName"]="没有项目";
				tbChilds.Rows.InsertAt(tbRow,0);
			}

			ddlProject.DataValueField="ProjectID";
			ddlProject.DataTextField="ProjectName";
			ddlProject.DataSource=tbChilds;
			ddlProject.DataBind();
		}
		#endregion

		#region 事件触发
		/// <summary>
		/// 查询
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSeek_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Clearing the saved page and row means the next fresh load starts at the first page
			// and row instead of restoring an old position.
			Session.Remove("Object_PageIndex");
			Session.Remove("Object_SelectIndex");

			DataGridBind();
		}

		#region DataGridBind
		private void DataGridBind()
		{
			int nCompanyID=0;
			int nProjectID=0;
			// A missing or unparsable selection leaves the ID at 0; a company ID of 0 skips the
			// query entirely and leaves the grid as it was.
			try
			{
				nCompanyID=int.Parse(ddlCompany.SelectedItem.Value);
			}
			catch
			{
			}

			try
			{
				nProjectID=int.Parse(ddlProject.SelectedItem.Value);
			}
			catch
			{
			}

			if(nCompanyID>0)
			{
				// sFields names the columns to return, and sConditionName and sConditionContent
				// are parallel arrays that pair each column name with the SQL fragment at the same
				// index.
				string[] sFields=new string[5];
				string[] sConditionName=new string[8];
				string[] sConditionContent=new string[8];	

				sFields[0]="sTelephone";
				sFields[1]= "nObjectID";
				sFields[2]="sObjectName";	
				sFields[3]="sCityName";	
				sFields[4]="sDeveloper";	

				//--条件赋值

				sConditionName[0]="sCityName";
				// Single quotes are doubled so the text stays inside the SQL string literal; an
				// empty box yields like '%%', which matches any non-null value, so a blank filter
				// does not narrow the result.
				sConditionContent[0]="like '%"+txtCityName.Text.ToString().Replace("'","''") +"%'";


				sConditionName[1]="sCustomerSource";
				sConditionContent[1]="like '%"+ txtCustomerSource.Text.ToString().Replace("'","''")+"%'";

				sConditionName[2]="sHouseType"; 
				sConditionContent[2]="like '%"+ txtHouseType.Text.ToString().Replace("'","''")+"%'";

				sConditionName[3]="sHouseUse";
				sConditionContent[3]="like '%"+txtHouseUse.Text.ToString().Replace("'","''") +"%'";


				sConditionName[4]="sLocation";
				sConditionContent[4]="like '%"+ txtLocation.Text.ToString().Replace("'","''")+"%'";

				sConditionName[5]="sSaleAnalyse";
				sConditionContent[5]="like '%"+ txtSaleAnalyse.Text.ToString().Replace("'","''")+"%'";

				// Company and project are integers produced by parsing, so they are appended
				// without quoting.
				sConditionName[6]="nCompanyID";
				sConditionContent[6]="="+nCompanyID.ToString();	

				sConditionName[7]="nProjectID";
				sConditionContent[7]="="+nProjectID.ToString();	

				TraceDebug.nWriteLog(TraceDebug.EventID.SystemMng,"竞争楼盘管理","CompetitorEntity/DataGridBind：" + nCompanyID);
				CALDETEC.Common.Data.CompetitorBuildingDetail[] swap=new CompetitorBuildingDB().GetCompetitorBuildingInfo(sFields,sConditionName,sConditionContent);
				TraceDebug.nWriteLog(TraceDebug.EventID.SystemMng,"竞争楼盘管理","CompetitorEntity/DataGridBind 取得数据",swap,typeof(CALDETEC.Common.Data.CompetitorBuildingDetail));
				DataTable dt=CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(swap,typeof(CALDETEC.Common.Data.CompetitorBuildingDetail));
				dgdCE.DataSource=dt;

				// The page count is the ceiling of rows divided by page size: 23 rows with page
				// size 10 gives 23 % 10 = 3, so 2 + 1 = 3 pages, while 20 rows gives exactly 2.
				int nCnt=dt.Rows.Count;
				int nPageSize = dgdCE.PageSize;
				int nPageCnt = 0;
				if((nCnt%nPageSize)==0)
					nPageCnt = nCnt/nPageSize;
				else
					nPageCnt = (nCnt/nPageSize)+1;

				// An index beyond the last page is reset to 0 before binding; this includes any
				// index when there are no rows, because the page count is then 0.
				if(dgdCE.CurrentPageIndex >= nPageCnt || dgdCE.CurrentPageIndex < 0)
					dgdCE.CurrentPageIndex = 0;
				dgdCE.DataBind();

				// With rows present, a missing or out-of-range selection becomes the first row on
				// the current page, and that row's first cell is copied to txtObjectID as the
				// record ID.
				if (dt!=null&&dt.Rows.Count>0)
					if (dgdCE.SelectedIndex==-1 || dgdCE.SelectedIndex >= dgdCE.Items.Count)
					{
						dgdCE.SelectedIndex=0;
						txtObjectID.Text=dgdCE.SelectedItem.Cells[0].Text;

					}
			}


			//用于跳页后指定默认值
			if (!IsPostBack)
			{
				try
				{
					// The position saved by the paging and selection handlers is restored only on
					// first load, and each restore needs another DataBind to take effect.
					if (Session["Object_PageIndex"] != null )
					{
						dgdCE.CurrentPageIndex =int.Parse( Session["Object_PageIndex"].ToString());
						dgdCE.DataBind();
					}
					if (Session["Object_SelectIndex"] != null )
					{
						dgdCE.SelectedIndex=-1;
						dgdCE.SelectedIndex =int.Parse( Session["Object_SelectIndex"].ToString());
						dgdCE.DataBind();
						// A stored row beyond the rows on this page falls back to the first row,
						// or to no row when the page is empty.
						if (dgdCE.SelectedIndex >= dgdCE.Items.Count)
							dgdCE.SelectedIndex = dgdCE.Items.Count > 0 ? 0 : -1;
					}
				}
				catch
				{

				}
			}


		}
		#endregion
		#endregion 

		#region 详细界面状态栏
		/// <summary>
		/// ImageUrl initial
		/// </summary>
		private void ImageUrlinitial()
		{
			// Puts every tab in its _b image so that ReturnURL can then switch only the active tab
			// to its _y image.
			ibtProjectBase.ImageUrl="../Images/baseCondition_b.gif";
			ibtAround.ImageUrl="../Images/allAround_b.gif";
			ibtProjectWhole.ImageUrl="../Images/collectivity_b.gif";
			ibtHouseTypeAnalysys.ImageUrl="../Images/houseType_b.gif";
			ibtEquipment.ImageUrl="../Images/hardware_b.gif";
			ibtExtend.ImageUrl="../Images/extend_b.gif";
			ibtFitment.ImageUrl="../Images/Fitment_b.gif";
			ibtSale.ImageUrl="../Images/saleConditon_b.gif";
		}

		private void ReturnURL(String sReturnStatus)
		{
			// When the grid has rows, its selected row overrides txtObjectID; otherwise the last
			// stored ID is reused.
			if (dgdCE!=null && dgdCE.Items.Count>0)
				txtObjectID.Text=dgdCE.SelectedItem.Cells[0].Text;

			// The ID is URL-encoded and any apostrophe becomes %27, because the URL is placed
			// inside a single-quoted src attribute.
			string sObjectID=HttpUtility.UrlEncode(txtObjectID.Text).Replace("'","%27");
			// Both dropdowns always hold at least one item after binding, so SelectedItem is
			// expected to be present here.
			string str="?nReturnStatus="+sReturnStatus+"&nObjectID="+sObjectID+"&nCompanyID="+ddlCompany.SelectedItem.Value.ToString();
			str=str+"&nProjectID="+ddlProject.SelectedItem.Value.ToString();

			ImageUrlinitial();
			// Each status picks one detail page for the iframe and highlights its tab; a value
			// outside 0 to 7 matches no case, leaving lblListFrame unchanged and every tab in its
			// _b image.
			switch(sReturnStatus)
			{
				case "0":
					lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0'" +
						" src='Competitor_ProjectBase.aspx" + str + "&sReturnStatus=0' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtProjectBase.ImageUrl="../Images/baseCondition_y.gif";
					break;
				case "1":
					lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0'" +
						" src='Competitor_Around.aspx" + str + "&sReturnStatus=1' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtAround.ImageUrl="../Images/allAround_y.gif";
					break;
				case "2":
					lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0'" +
						" src='Competitor_ProjectWhole.aspx" + str + "&sReturnStatus=2' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtProjectWhole.ImageUrl="../Images/collectivity_y.gif";
					break;
				case "3":
					lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0'" +
						" src='Competitor_HouseTypeAnalysys.aspx" + str + "&sReturnStatus=3' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtHouseTypeAnalysys.ImageUrl="../Images/houseType_y.gif";
					break;
				case "4":
					lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0'" +
						" src='Competitor_Fitment.aspx" + str + "&sReturnStatus=4' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtFitment.ImageUrl="../Images/Fitment_y.gif";
					break;
				case "5":
					lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0'" +
						" src='Competitor_Equipment.aspx" + str + "&nReturnStatus=5' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtEquipment.ImageUrl="../Images/hardware_y.gif";
					break;
				case "6":
					lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0'" +
						" src='Competitor_Sale.aspx"+ str + "&nReturnStatus=6' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtSale.ImageUrl="../Images/saleConditon_y.gif";
					break;
				case "7":
					lblListFrame.Text = "<IFRAME language='C#' id='ListFrame' style='BACKGROUND-COLOR: transparent' name='Main' marginWidth='0' marginHeight='0'" +
						" src='Competitor_Extend.aspx" + str + "&nReturnStatus=7' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
					ibtExtend.ImageUrl="../Images/extend_y.gif";
					break;
			}
		}

		private void ibt_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The clicked button is identified by its ID; the mapping does not follow field order
			// (ibtFitment is 4 and ibtEquipment is 5), and it matches the switch in ReturnURL.
			string strID=((ImageButton)sender).ID.ToString();
			string sReturnStatus="0";

			switch(strID)
			{
				case "ibtProjectBase":
					sReturnStatus="0";
					break;
				case "ibtAround":
					sReturnStatus="1";
					break;
				case "ibtProjectWhole":
					sReturnStatus="2";
					break;
				case "ibtHouseTypeAnalysys":
					sReturnStatus="3";
					break;
				case "ibtFitment":
					sReturnStatus="4";
					break;
				case "ibtEquipment":
					sReturnStatus="5";
					break;
				case "ibtSale":
					sReturnStatus="6";
					break;
				case "ibtExtend":
					sReturnStatus="7";
					break;
			}
			// Saved in the hidden box so that later grid, paging and project postbacks reopen the
			// same tab.
			txtsReturnStatus.Text=sReturnStatus;

			ReturnURL(sReturnStatus);
		}
		#endregion

		/// <summary>
		/// 下拉列表选定选择项
		/// </summary>
		/// <param name="ddlObject"></param>
		/// <param name="ID"></param>
		private void ddlSelected(DropDownList ddlObject,string ID)
		{
			// Matches on the item value as a string; an empty ID or no match leaves the current
			// selection unchanged.
			if (ID!="")
			{
				for (int i=0;i<ddlObject.Items.Count;i++)
				{
					if (ID==ddlObject.Items[i].Value.ToString())
					{
						// Clearing the selection first stops two items from being marked selected,
						// which a DropDownList rejects when rendering.
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected=true;
						break;
					}
				}
			}
		}

		private void ibtProjectBase_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		
		}

		private void dgdCE_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//当选定的记录变化时触发
			int nAdID=0;
			// Rows whose first cell is not an integer according to IfStrToInt are ignored, so the
			// ID, the saved row and the iframe stay as they were.
			if((new CheckData()).IfStrToInt(dgdCE.SelectedItem.Cells[0].Text))
			{
				nAdID=int.Parse(dgdCE.SelectedItem.Cells[0].Text);
				txtObjectID.Text=nAdID.ToString();
				Session.Remove("Object_SelectIndex");		//页面跳转后自动选定第一行
				// DataGridBind reads the saved row index back only on a later first load of the
				// page.
				Session["Object_SelectIndex"]=dgdCE.SelectedIndex;

				string sReturnStatus=txtsReturnStatus.Text;
				ReturnURL(sReturnStatus);
			}
		}

		private void dgdCE_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdCE.CurrentPageIndex = e.NewPageIndex;
			// Paging always selects the first row of the new page, and both position values are
			// stored so that a fresh load returns here.
			dgdCE.SelectedIndex=0;

			Session.Remove("Object_PageIndex");		//页面跳转后保持在当前页面
			Session["Object_PageIndex"]=e.NewPageIndex;
			Session.Remove("Object_SelectIndex");
			Session["Object_SelectIndex"]=0;

			DataGridBind();
			// ReturnURL runs after rebinding so that the iframe receives the ID of the new page's
			// first row.
			ReturnURL(txtsReturnStatus.Text);
		}

		private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				int nCompanyID=int.Parse(ddlCompany.SelectedItem.Value.ToString());
				// Only the project list is rebound here; the grid keeps showing the previous
				// results until the project changes or a search runs.
				ddlProjectBind(nCompanyID);
			}
			catch
			{
			}
		}
		
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Any exception from rebinding or building the frame is swallowed, so the page
				// renders with whatever was updated before the failure.
				DataGridBind();
				ReturnURL(txtsReturnStatus.Text);
			}
			catch
			{
			}
		}

	}
}
