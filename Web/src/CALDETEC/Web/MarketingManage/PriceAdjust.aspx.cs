/*
 * Adjusts fixed prices for a chosen set of houses. Cascading drop-downs filter the list: project,
 * then region or period, then building. The filters feed dgdHousePriceBind, which queries house
 * prices (product type 1) into a paged DataGrid. A row button toggles a house in and out of
 * lstProductID, a hidden-style list that survives paging and rebinding, and each bind re-checks
 * the rows found in it. Confirm joins the selected IDs with commas and calls nAdjustProductPrice
 * with the price, the sale-status codes and the adjust flag. On success it clears the selection
 * and rebinds; on failure it writes an alert script. Query also clears the selection before
 * rebinding.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Web.Toolkit;

namespace CALDETEC.Web.MarketingManage
{
	/// <summary>
	/// PriceAdjust 的摘要说明。
	/// </summary>
	public class PriceAdjust : PageBase
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label8;
		/// <summary>
		/// Each of the four drop-downs always holds an item with value -1 at index 0. The cascading
		/// code treats a selected value of -1 as "nothing chosen".
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.DropDownList ddlPeriod;
		protected System.Web.UI.WebControls.DropDownList ddlBuilding;
		protected System.Web.UI.WebControls.TextBox txtPrice;
		/// <summary>
		/// Checked sends adjust flag 2; unchecked sends 1.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox chknAdjustFlag;
		/// <summary>
		/// chkss1, chkss2 and chkss3 add the sale-status codes "1", "5" and "6" to the list sent
		/// with the adjustment.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox chkss1;
		protected System.Web.UI.WebControls.CheckBox chkss2;
		protected System.Web.UI.WebControls.CheckBox chkss3;
		protected System.Web.UI.WebControls.ImageButton ibtConfirm;
		protected System.Web.UI.WebControls.RegularExpressionValidator vnumDiscount;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.ImageButton ibtQuery;
		protected System.Web.UI.WebControls.DataGrid dgdHousePrice;
		/// <summary>
		/// Stores the selected houses across postbacks. Each item has the row's cell 1 text as its
		/// Text and cell 0 as its Value. Its values become the ID list passed to the price
		/// adjustment.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox lstProductID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				// The company comes from the nCompanyID parameter when present, otherwise from the
				// logged-in user's company.
				int nCompanyID;
				if(Request.Params["nCompanyID"]!=null)
					nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
				else
					nCompanyID=int.Parse(nGetCompanyID().ToString());				
				ListAllProject(nCompanyID);
				// ListAllProject selects the first real project before it inserts the -1 item at
				// index 0. The selection stays on that project, so this test is true whenever at
				// least one project exists.
				if(int.Parse(ddlProject.SelectedItem.Value)>-1)
				{
					ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
					ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));
				}
				else
				{
					ddlRegion.Items.Clear();
					ddlPeriod.Items.Clear();
					ddlRegion.Items.Insert(0,new ListItem("==选择所有==","-1"));
					ddlPeriod.Items.Insert(0,new ListItem("==选择所有==","-1"));
				}

				// A chosen region takes precedence over a chosen period when loading buildings.
				if(int.Parse(ddlRegion.SelectedItem.Value)>-1)
					ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
				else if(int.Parse(ddlPeriod.SelectedItem.Value)>-1)
					ListAllBuildings(2,int.Parse(ddlPeriod.SelectedItem.Value));
				else
				{
					ddlBuilding.Items.Clear();
					ddlBuilding.Items.Insert(0,new ListItem("==选择所有==","-1"));
				}
				dgdHousePriceBind();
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
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
			this.ddlPeriod.SelectedIndexChanged += new System.EventHandler(this.ddlPeriod_SelectedIndexChanged);
			this.ibtQuery.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuery_Click);
			this.dgdHousePrice.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgdHousePrice_ItemCommand);
			this.dgdHousePrice.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdHousePrice_PageIndexChanged);
			this.ibtConfirm.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConfirm_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region DataGrid控制函数

		/// <summary>
		/// 绑定到dgdHousePrice关联数据库
		/// </summary>
		private int dgdHousePriceBind()
		{
			#region 内部变量定义
			// Stays -1 unless the query returned rows. None of the callers use the return value.
			int nRet=-1;
			ProductBaseDetail pbd=new ProductBaseDetail();
			#endregion

			#region 组合查询条件
			//项目
			pbd.nProjectID=int.Parse(ddlProject.SelectedItem.Value);
			//区域
			pbd.nBuildingRegionID=int.Parse(ddlRegion.SelectedItem.Value);
			//分期
			pbd.nProjectPeriodID=int.Parse(ddlPeriod.SelectedItem.Value);
			//楼宇
			pbd.nBuildingID=int.Parse(ddlBuilding.SelectedItem.Value);
			//产品类型
			pbd.nProductType=1;
			// Every filter value can be -1, which is passed through unchanged to
			// rGetHouseFixPrice.
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "dgdHousePriceBind",
				pbd, typeof(ProductBaseDetail));
			#endregion

			#region 查询产品调整价格表格
			ProductFixPriceDB pfp=new ProductFixPriceDB();
			HouseFixPriceDetail[] HFP=pfp.rGetHouseFixPrice(pbd);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "dgdHousePriceBind",
				HFP, typeof(HouseFixPriceDetail));
			System.Data.DataTable DT 
				= ArraryToDataTable.rConvertArraryToDataTable(HFP,
						typeof(CALDETEC.Common.Data.HouseFixPriceDetail));
			#endregion

			#region 初始化页面
			int nctRecord=DT.Rows.Count;
			int nctPage;
			int nPageSize=dgdHousePrice.PageSize;
			// Rounds the page count up. For example, 23 records with a page size of 10 give 23/10
			// + 1 = 3 pages, and zero records give zero pages.
			if(nctRecord%nPageSize==0)
				nctPage=nctRecord/nPageSize;
			else
				nctPage=(nctRecord/nPageSize)+1;			
			// Sends the grid back to the first page when the current index is past the end. For
			// example, index 3 with 3 pages resets to 0, and with zero records it is always 0.
			if(nctPage <= dgdHousePrice.CurrentPageIndex || 
				dgdHousePrice.CurrentPageIndex<0)
				dgdHousePrice.CurrentPageIndex=0;
			// Resets the selection to the first row when it falls beyond the rows on the current
			// page. For example, 23 records on page index 2 leave 23 - 20 = 3 rows, so a
			// SelectedIndex of 5 becomes 0.
			if(dgdHousePrice.SelectedIndex<0 || 
				dgdHousePrice.SelectedIndex >= 
					(nctRecord- dgdHousePrice.CurrentPageIndex *(dgdHousePrice.PageSize)))
				dgdHousePrice.SelectedIndex=0;
			dgdHousePrice.DataSource=DT;
			dgdHousePrice.DataBind();
			#endregion

			#region 根据选中的队列初始化复选项
			if(HFP!=null && HFP.Length > 0)
			{
				nRet=0;
				for (int i=0;i<dgdHousePrice.Items.Count;i++)
				{
					// ListItem equality compares both Text and Value, so a row is marked only when
					// its cell 1 and cell 0 texts both match a stored item. This restores the
					// ticks and the "移除" captions after paging or requerying.
					if(lstProductID.Items.IndexOf(new ListItem(dgdHousePrice.Items[i].Cells[1].Text,dgdHousePrice.Items[i].Cells[0].Text))>=0)
					{
						((CheckBox)dgdHousePrice.Items[i].FindControl("chkData")).Checked=true;
						((Button)dgdHousePrice.Items[i].FindControl("btnSel")).Text="移除";
					}
				}
			}
			#endregion

			return nRet;
		}
		/// <summary>
		/// Reloads the project list for one company. It returns true only when at least one project
		/// was found. The -1 item is inserted after binding, so the list is never empty even when
		/// the query finds nothing.
		/// </summary>
		private bool ListAllProject(int nCompanyID)
		{
			#region 内部变量定义
			bool bRet=false;
			ddlProject.Items.Clear();
			string[] sField=new string[2];
			string[] sTable=new string[1];
			string[] sWhere=new string[1];
			#endregion

			#region 组合查询条件
			sField[0]="nProjectID";
			sField[1]="sProjectName";
			sTable[0]="nCompanyID";
			sWhere[0]=" = "+nCompanyID.ToString();

			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllProject",sField);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllProject",sTable);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllProject",sWhere);

			RealtyProjectsDB realtyDB=new RealtyProjectsDB();
			RealtyProjectsDetail[] realtyProject=realtyDB.GetRealtyProjectsInfo(sField,sTable,sWhere);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllProject",realtyProject,
				typeof(CALDETEC.Common.Data.RealtyProjectsDetail));
			#endregion 

			#region 把数据赋值到项目列表中
			DataTable aDataTable=new DataTable();
			if(realtyProject!=null && realtyProject.Length>0)
			{
				aDataTable=ArraryToDataTable.rConvertArraryToDataTable(realtyProject,
					typeof(CALDETEC.Common.Data.RealtyProjectsDetail));
				ddlProject.DataSource=aDataTable;
				ddlProject.DataBind();
				ddlProject.SelectedIndex=0;
				bRet=true;
			}
			#endregion

			ddlProject.Items.Insert(0,new ListItem("==选择所有==","-1"));
			return bRet;
		}

		/// <summary>
		/// 列出某产品项目下所有区域。
		/// </summary>
		/// <param name="nProjectID">产品项目ID</param>
		/// <returns>true/false</returns>
		private bool ListAllRegion(int nProjectID)
		{
			#region 内部变量定义
			bool bRet=false;
			ddlRegion.Items.Clear();
			string[] sField=new string[2];
			string[] sTable=new string[1];
			string[] sWhere=new string[1];
			#endregion

			#region 组合查询条件
			sField[0]="nRegionID";
			sField[1]="sRegionName";
			sTable[0]="nProjectID";
			sWhere[0]=" = "+nProjectID.ToString();

			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllRegion",sField);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllRegion",sTable);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllRegion",sWhere);

			BuildingRegionsDB bRegDB=new BuildingRegionsDB();
			BuildingRegionsDetail[] ag=bRegDB.GetBuildingRegionsInfo(sField,sTable,sWhere);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllRegion", ag,
				typeof(CALDETEC.Common.Data.BuildingRegionsDetail));
			#endregion 

			#region 把数据赋值到区域列表中
			DataTable aDataTable=new DataTable();
			if(ag!=null && ag.Length>0)
			{
				aDataTable=ArraryToDataTable.rConvertArraryToDataTable(ag,
					typeof(CALDETEC.Common.Data.BuildingRegionsDetail));
				ddlRegion.DataSource=aDataTable;
				ddlRegion.DataBind();
				ddlRegion.SelectedIndex=0;
				bRet=true;
			}
			#endregion

			ddlRegion.Items.Insert(0,new ListItem("==选择所有==","-1"));
			return bRet;
		}
		
		/// <summary>
		/// 列出某产品项目下所有分期。
		/// </summary>
		/// <param name="nProjectID">产品项目ID</param>
		/// <returns>true/false</returns>
		private bool ListAllPeriod(int nProjectID)
		{
			#region 内部变量定义
			bool bRet=false;
			ddlPeriod.Items.Clear();
			string[] sField=new string[2];
			string[] sTable=new string[1];
			string[] sWhere=new string[1];
			#endregion

			#region 组合查询条件
			sField[0]="nID";
			sField[1]="sPeriodName";
			sTable[0]="nProjectID";
			sWhere[0]=" = "+nProjectID.ToString();

			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllPeriod",sField);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllPeriod",sTable);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllPeriod",sWhere);

			ProjectPeriodsDB pp=new ProjectPeriodsDB();
			ProjectPeriodsDetail[] ah=pp.GetProjectPeriodsInfo(sField,sTable,sWhere);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllPeriod", ah,
				typeof(CALDETEC.Common.Data.ProjectPeriodsDetail));
			#endregion

			#region 把数据赋值到分期列表中
			DataTable aDataTable=new DataTable();
			if(ah!=null && ah.Length>0)
			{
				aDataTable=ArraryToDataTable.rConvertArraryToDataTable(ah,
					typeof(CALDETEC.Common.Data.ProjectPeriodsDetail));
				ddlPeriod.DataSource=aDataTable;
				ddlPeriod.DataBind();
				ddlPeriod.SelectedIndex=0;
				bRet=true;
			}
			#endregion

			ddlPeriod.Items.Insert(0,new ListItem("==选择所有==","-1"));
			return bRet;
		}
		
		/// <summary>
		/// 列出某区域或分期下所有楼宇。
		/// </summary>
		/// <param name="nType">区域或分期</param>
		/// <param name="nID">ID</param>
		/// <returns>true/false</returns>
		private bool ListAllBuildings(int nType,int nID)
		{
			#region 内部变量定义
			bool bRet=false;
			ddlBuilding.Items.Clear();
			string[] sField=new string[2];
            string[] sTable=new string[1];
			string[] sWhere=new string[1];
			#endregion

			#region 组合查询条件
			sField[0]="nBuildingID";
			sField[1]="sBuildingName";
			if(nType==1)
			{
				sTable[0]="nRegionID";
			}
			else
			{
				sTable[0]="nPeriodID";
			}
			sWhere[0]=" = "+nID.ToString();

			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings",sField);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings",sTable);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings",sWhere);
			BuildingsDB bB=new BuildingsDB();
			BuildingsDetail[] ad=bB.GetBuildingsInfo(sField,sTable,sWhere);
			TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ListAllBuildings", ad,
				typeof(CALDETEC.Common.Data.BuildingsDetail));
			#endregion 
			
			#region 把数据赋值到楼宇列表中
			DataTable aDataTable=new DataTable();
			if(ad!=null && ad.Length>0)
			{
				aDataTable=ArraryToDataTable.rConvertArraryToDataTable(ad,
					typeof(CALDETEC.Common.Data.BuildingsDetail));
				ddlBuilding.DataSource=aDataTable;
				ddlBuilding.DataBind();
				ddlBuilding.SelectedIndex=0;
				bRet=true;
			}
			#endregion

			ddlBuilding.Items.Insert(0,new ListItem("==选择所有==","-1"));
			return bRet;
		}
		#endregion

		#region 控件改变事件处理
		/// <summary>
		/// A real project reloads regions and periods, and then buildings, using the same
		/// region-before-period order as the first load. Choosing the -1 item resets all three
		/// dependent lists to only their -1 item.
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{			
			if(int.Parse(ddlProject.SelectedItem.Value)>-1)
			{
				ListAllRegion(int.Parse(ddlProject.SelectedItem.Value));
				ListAllPeriod(int.Parse(ddlProject.SelectedItem.Value));
				if(int.Parse(ddlRegion.SelectedItem.Value)>-1)
				    ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
				else if(int.Parse(ddlPeriod.SelectedItem.Value)>-1)
					ListAllBuildings(2,int.Parse(ddlPeriod.SelectedItem.Value));
				else
				{
					ddlBuilding.Items.Clear();
					ddlBuilding.Items.Insert(0,new ListItem("==选择所有==","-1"));
				}
			}
			else
			{
				ddlRegion.Items.Clear();
				ddlPeriod.Items.Clear();
				ddlBuilding.Items.Clear();
				ddlRegion.Items.Insert(0,new ListItem("==选择所有==","-1"));
				ddlPeriod.Items.Insert(0,new ListItem("==选择所有==","-1"));
				ddlBuilding.Items.Insert(0,new ListItem("==选择所有==","-1"));
			}
		}

		/// <summary>
		/// Choosing the -1 region empties the buildings and moves the period list to its -1 item.
		/// Setting -1 first clears any existing selection, so that 0 selects only the first item.
		/// </summary>
		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(int.Parse(ddlRegion.SelectedItem.Value)>-1)
				ListAllBuildings(1,int.Parse(ddlRegion.SelectedItem.Value));
			else
			{
				ddlBuilding.Items.Clear();
				ddlBuilding.Items.Insert(0,new ListItem("==选择所有==","-1"));
				ddlPeriod.SelectedIndex=-1;
				ddlPeriod.SelectedIndex=0;
			}
		}

		/// <summary>
		/// Mirrors the region handler: the -1 period empties the buildings and moves the region
		/// list to its -1 item.
		/// </summary>
		private void ddlPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(int.Parse(ddlPeriod.SelectedItem.Value)>-1)
                ListAllBuildings(2,int.Parse(ddlPeriod.SelectedItem.Value));
			else
			{
				ddlBuilding.Items.Clear();
				ddlBuilding.Items.Insert(0,new ListItem("==选择所有==","-1"));
				ddlRegion.SelectedIndex=-1;
				ddlRegion.SelectedIndex=0;
			}
		}
		#endregion

		#region 按钮事件处理
		/// <summary>
		/// 执行价格调整
		/// </summary>
		private void ibtConfirm_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			#region 价格调整
			// Runs only when the page validators pass, including vnumDiscount on the price text.
			if(this.Page.IsValid)
			{
				#region 内部变量定义
				string sID=GetIDlst();
				// With no houses selected, the handler returns without calling the adjustment.
				if(sID=="")return;
				decimal nPrice=new decimal(0);
				// Text that is not a valid decimal leaves the price at 0 rather than throwing.
				if(new CheckData().IfStrToDecimal(txtPrice.Text))
					nPrice=decimal.Parse(txtPrice.Text);
                int nAdjustFlag=1;
				if(chknAdjustFlag.Checked)
					nAdjustFlag=2;

				// Joins the checked codes with commas. For example, checking chkss1 and chkss3
				// gives "1,6". Checking none leaves an empty string, which is still passed on.
				string sSaleStatus="";
				if(chkss1.Checked)
					if(sSaleStatus=="")
						sSaleStatus=sSaleStatus+"1";
					else
						sSaleStatus=sSaleStatus+",1";
				if(chkss2.Checked)
					if(sSaleStatus=="")
						sSaleStatus=sSaleStatus+"5";
					else
						sSaleStatus=sSaleStatus+",5";
				if(chkss3.Checked)
					if(sSaleStatus=="")
						sSaleStatus=sSaleStatus+"6";
					else
						sSaleStatus=sSaleStatus+",6";

				TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ibtConfirm_Click",sID);
				TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ibtConfirm_Click",nPrice.ToString());
				TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ibtConfirm_Click",sSaleStatus);
				TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ibtConfirm_Click",nAdjustFlag.ToString());
				#endregion

                #region 调用价格调整接口
				CALDETEC.Common.Data.OperatorDetail od=GetOperatorDetail();
				ProductFixPriceMng pfpmg=new ProductFixPriceMng();
				int nRet=pfpmg.nAdjustProductPrice(sID, nPrice, sSaleStatus, nAdjustFlag, 1, od);
				TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "ibtConfirm_Click", "Return: " + nRet.ToString());
				#endregion

				#region 出错信息处理
				// Only a return of 0 counts as success. Any other value is turned into the alert
				// text by CheckData.nErrorNoToErrorString.
				if(nRet==0)
				{
					lstProductID.Items.Clear();
					dgdHousePriceBind();
				}
				else
				{
					string sJScript="<script language= javascript>alert('操作数据库错误："+
						CheckData.nErrorNoToErrorString(nRet)+"');</script>";
					Response.Write(sJScript);
				}
				#endregion
			}
			#endregion
		}

		/// <summary>
		/// 组合队列中的ID字符，以便一次可以修改多条记录
		/// </summary>
		/// <returns></returns>
		private string GetIDlst()
		{
			// Prefixes every value with a comma and then drops the first character. For example,
			// values 7 and 9 give ",7,9", which becomes "7,9". An empty list returns "".
			string sIDs="";
			string sRet="";
			for(int i=0;i<lstProductID.Items.Count;i++)
			{
				sIDs=sIDs+","+lstProductID.Items[i].Value;
			}
			if(sIDs.Length>0)
				sRet=sIDs.Substring(1,sIDs.Length-1);
			return sRet;
		}

		private void ibtQuery_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Clears the selection before showing a new filter, so IDs that are no longer on
			// screen are not adjusted.
			lstProductID.Items.Clear();
			dgdHousePriceBind();
		}
		#endregion

		#region DataGrid控件中按钮选择样式事件处理

		private void dgdHousePrice_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			#region 按钮选择样式事件处理
			// ItemIndex is negative for header and footer rows, so only data rows toggle.
			if(e.CommandName=="SelectItem" && e.Item.ItemIndex >= 0)
			{
				dgdHousePrice.SelectedIndex=e.Item.ItemIndex;
				ListItem li=new ListItem(e.Item.Cells[1].Text,e.Item.Cells[0].Text);
				// Uses the button caption as the row's state. "选中" adds the house and switches the
				// caption to "移除"; any other caption removes the house. The IndexOf checks keep
				// lstProductID free of duplicates.
				if(((Button)e.Item.FindControl("btnSel")).Text=="选中")
				{
					((CheckBox)e.Item.FindControl("chkData")).Checked=true;
					((Button)e.Item.FindControl("btnSel")).Text="移除";
					if(lstProductID.Items.IndexOf(li)<0)
						lstProductID.Items.Add(li);
				}
				else
				{
					((CheckBox)e.Item.FindControl("chkData")).Checked=false;
					((Button)e.Item.FindControl("btnSel")).Text="选中";
					if(lstProductID.Items.IndexOf(li)>=0)
						lstProductID.Items.Remove(li);
				}
				TraceDebug.nWriteLog(0, "营销:价格调整:界面层", "dgdHousePrice_ItemCommand","");
			}
			#endregion
		}

		private void dgdHousePrice_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{		
			#region 转到第几个页面控制
			// lstProductID is left untouched, so selections made on other pages are kept and
			// re-ticked by the rebind.
			dgdHousePrice.CurrentPageIndex=e.NewPageIndex;
			dgdHousePriceBind();
			#endregion
		}
		#endregion
	}
}
