/*
 * Lets a user list houses that have, or have not yet, had an agency-fee payment process generated,
 * inspect one house in detail, and create such processes in bulk. On the first request the company
 * ID is taken from session or query string and PageRefresh fills the project, payment type, sales
 * actor, house grid and currency controls in that order. The project, region, building and unit
 * dropdowns cascade, each level resetting the ones below it. HouseBind queries the grid and then
 * refreshes the house, customer and contract panels for the selected row. ibtAdd_Click inserts one
 * process per checked row and rebinds. All of these methods read the grid by fixed cell positions,
 * so the grid's column layout is a contract they share.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.Sales.BatchTransaction
{
	/// <summary>
	/// Page state that must survive postbacks is kept in hidden text boxes such as txtnCompanyID,
	/// txtHouseID and txtContractID rather than in fields.
	/// </summary>
	public class BatchCreateAgencyPayment : PageBase
	{
		#region Control内容
		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label lblRegion;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.DropDownList ddlBuilding;
		protected System.Web.UI.WebControls.Label lblUnit;
		protected System.Web.UI.WebControls.DropDownList ddlUnit;
		protected System.Web.UI.WebControls.Label lblHouseType;
		protected System.Web.UI.WebControls.DropDownList ddlHouseType;
		protected System.Web.UI.WebControls.Label lblSaleArea1;
		protected System.Web.UI.WebControls.TextBox txtSaleArea;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtsCustomerName;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentTypeItem;
		protected System.Web.UI.WebControls.ImageButton ibtSearch;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.CheckBox chkSelectAll;
		/// <summary>
		/// Cell positions used by the code: 0 house ID, 1 the chkSelect checkbox, 2 contract ID, 5
		/// payment type text, 6 amount, 7 generated-status text, 8 process ID.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdHouse;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.ImageButton ibtHouseOpen;
		/// <summary>
		/// These labels show the selected house's data despite the txt prefix.
		/// </summary>
		protected System.Web.UI.WebControls.Label txtHouseCode;
		protected System.Web.UI.WebControls.Label txtBuildArea;
		protected System.Web.UI.WebControls.Label txtHouseType;
		protected System.Web.UI.WebControls.Label txtUseArea;
		protected System.Web.UI.WebControls.Label txtClosed;
		protected System.Web.UI.WebControls.Label txtUnitPrice;
		protected System.Web.UI.WebControls.Label txtGardenArea;
		protected System.Web.UI.WebControls.Label txtTotalPrices;
		protected System.Web.UI.WebControls.Label txtPublicArea;
		protected System.Web.UI.WebControls.Panel pnlHouseData;
		protected System.Web.UI.WebControls.Image Image4;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpen;
		/// <summary>
		/// Lists the customers linked to the selected row's contract.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdH2C;
		protected System.Web.UI.WebControls.Panel pnlCustomerData;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.ImageButton ibtContractOpen;
		protected System.Web.UI.WebControls.Label lblContractCode;
		protected System.Web.UI.WebControls.Label lblSaleDate;
		protected System.Web.UI.WebControls.Label lblPaymentName;
		protected System.Web.UI.WebControls.Label lblSaleTotalPrice;
		protected System.Web.UI.WebControls.Label lblDiscount;
		protected System.Web.UI.WebControls.Label lblMorgatPrecent;
		protected System.Web.UI.WebControls.Label lblMorg;
		protected System.Web.UI.WebControls.Panel pnlContractData;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.ImageButton ibtAdd;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.Panel Panel1;
		/// <summary>
		/// The selected value is parsed as the finish-flag filter, and item 0 being selected marks
		/// the rows as not yet generated.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rblFinishFlag;
		protected System.Web.UI.WebControls.DropDownList ddlCurrencySystem;
		protected System.Web.UI.WebControls.TextBox txtMoneyToPay;
		protected System.Web.UI.WebControls.DropDownList ddlSaleActor;
		protected System.Web.UI.WebControls.TextBox txtFinishDate;
		protected System.Web.UI.WebControls.TextBox txtPaymentType;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		#endregion
		/// <summary>
		/// Dropdowns and grid are built only on the first request; postbacks rely on view state and
		/// the event handlers.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				int nLoginCompanyID=0;
				// The session value wins; the query string is read only when the session has no
				// company ID.
				if (Session["nCompanyID"]==null && Request.Params["nCompanyID"]!=null)
				{
					nLoginCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
				}
				else
				{
					nLoginCompanyID=int.Parse(Session["nCompanyID"].ToString());
				}
				// Kept in a text box so that PageRefresh, and later postbacks, can read the
				// company ID back.
				this.txtnCompanyID.Text=nLoginCompanyID.ToString();
				PageRefresh();
			}
		}
		#region Web 窗体设计器生成的代码

		/// <summary>
		/// InitializeComponent runs before base.OnInit so the handlers, including Page_Load, are
		/// attached before the Load event fires.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
			this.ddlBuilding.SelectedIndexChanged += new System.EventHandler(this.ddlBuilding_SelectedIndexChanged);
			this.ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearch_Click);
			this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
			this.dgdHouse.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdHouse_PageIndexChanged);
			this.dgdHouse.SelectedIndexChanged += new System.EventHandler(this.dgdHouse_SelectedIndexChanged);
			this.ibtHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHouseOpen_Click);
			this.ibtCustomerOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerOpen_Click);
			this.ibtContractOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtContractOpen_Click);
			this.ibtAdd.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAdd_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		
		}
		#endregion

		#region Page Handler
		/// <summary>
		/// 页面刷新，绑定数据源
		/// </summary>
		/// -------------------------------------------------------------------------------
		private void PageRefresh()
		{
			int nCompanyID = 0;
			try
			{
				// If the hidden text is not a number, nCompanyID stays 0 and the project query
				// runs with " = 0".
				nCompanyID = int.Parse(this.txtnCompanyID.Text);
			}
			catch
			{}
			//项目数据读入
			string[] aFields = new string[] {"nProjectID","sProjectName"};
			string sParamName = "";
			string sParamValue = "";
			sParamName = "nCompanyID";
			// The value string carries its own comparison operator, e.g. " = 12" for company 12.
			sParamValue = " = " + nCompanyID.ToString();
			RealtyProjectsDetail[] aRealtyProjectsDetail=new RealtyProjectsDB().GetRealtyProjectsInfo(aFields, sParamName, sParamValue);

			DataTable dtRealtyProject = ArraryToDataTable.rConvertArraryToDataTable(aRealtyProjectsDetail,typeof(RealtyProjectsDetail));
			ddlProject.DataSource = dtRealtyProject;
			ddlProject.DataValueField = "nProjectID";
			ddlProject.DataTextField = "sProjectName";
			ddlProject.DataBind();
			// Must follow DataBind because ProjectSelect reads the project that the binding
			// selected.
			ProjectSelect();
			// HouseBind reads the payment type dropdown and InitAgencyPayment selects a sales
			// actor, so both lists are bound before HouseBind.
			BindPaymentType();
			ddlSaleActorBind(nGetProjectID());
			HouseBind();
			vBindCurrencySystem();
		}
		#endregion

		#region Function
		/// <summary>
		/// Lists the project's users whose nSystemRole is 1, preselects the logged-in user, and
		/// records the final choice in Session["SelectOperatorID"]; it always returns 0.
		/// </summary>
		private int ddlSaleActorBind(int nProjectID)
		{

			string[] Fields ={"nUserID","sUserName"};
			string[] ParamName = {"nProjectID","nSystemRole"};
			// Each value carries its operator and pairs with the parameter name in the same
			// position.
			string[] ParamValue={"="+nProjectID.ToString(),"=1"};

			UserAndRoleDetail[] UserRole=new Role2UserDB().rGetUserRole(Fields,ParamName,ParamValue);
			DataTable dtData=new DataTable();
			// When no users come back, the list is not rebound and keeps whatever items it already
			// held.
			if (UserRole!=null && UserRole.Length>0)
			{
				dtData=ArraryToDataTable.rConvertArraryToDataTable(UserRole,typeof(UserAndRoleDetail));
				ddlSaleActor.DataSource = dtData;
				ddlSaleActor.DataBind();
			}
			string userid="-1";
			int Role = int.Parse(Session["nSystemRole"].ToString());
			userid = Session["nUserID"].ToString();
			if (UserRole!=null)
			{
				for(int i=0;i<ddlSaleActor.Items.Count;i++)
				{
					if(ddlSaleActor.Items[i].Value.ToString()==userid)
					{
						// Clearing first means only the matching item ends up selected.
						ddlSaleActor.SelectedIndex=-1;
						ddlSaleActor.SelectedIndex=i;
						break;
					}
				}
			}
			// A logged-in user with role 1 cannot pick another actor once the list has been
			// loaded.
			if(Role==1 && UserRole!=null)
				ddlSaleActor.Enabled = false;
			// When the query returned null, an extra first entry valued with the logged-in user's
			// ID is added and chosen if nothing else is selected.
			if (UserRole==null)
			{
				ddlSaleActor.Items.Insert(0,new ListItem("=所有=",userid));
				if(ddlSaleActor.SelectedIndex==-1)
					ddlSaleActor.SelectedIndex=0;
			}
			Session["SelectOperatorID"] = ddlSaleActor.SelectedItem.Value.ToString();
			return 0;
		}

		/// <summary>
		/// 房屋绑定
		/// </summary>
		private void HouseBind()
		{
			// Builds the location filter from the cascade, where -1 in any dropdown means no
			// restriction at that level.
			ProductBaseDetail Product=new ProductBaseDetail();

			Product.nProjectID = int.Parse(ddlProject.SelectedItem.Value);
			Product.nBuildingRegionID = int.Parse(ddlRegion.SelectedItem.Value);
			Product.nBuildingID = int.Parse(ddlBuilding.SelectedItem.Value);
			Product.nBuildingUnitID = int.Parse(ddlUnit.SelectedItem.Value);
			
			// If no radio item is selected, the filter defaults to 0, the not-generated case.
			int nFinishFlag = 0;
			try
			{
				nFinishFlag = int.Parse(rblFinishFlag.SelectedItem.Value);
			}
			catch {}
			
			
			// Unparseable input leaves -1; for example, an empty sale-area box gives SaleArea -1.
			int nHouseTypeID = -1;
			try
			{
				nHouseTypeID =	int.Parse(ddlHouseType.SelectedItem.Value);
			}
			catch{}
			decimal SaleArea=new decimal(-1);
			try
			{
				SaleArea=decimal.Parse(txtSaleArea.Text);
			}
			catch{}
			string CustomerName=txtsCustomerName.Text;

			int nPaymentType=-1;
			try
			{
				nPaymentType = int.Parse(ddlPaymentTypeItem.SelectedItem.Value);
			}
			catch{}
			DataTable dtHouse = new ProcessDB().GetCreateAgencyPaymentHouseInfo	(Product,nFinishFlag,nHouseTypeID,CustomerName,SaleArea,nPaymentType);
			dgdHouse.DataSource = dtHouse;

			// The column is added after DataSource is assigned, but it is the same table, so it
			// still shows when DataBind runs below.
			dtHouse.Columns.Add(new DataColumn("sFinishFlag",typeof(string)));
			for(int i=0;i<dtHouse.Rows.Count;i++)
			{
				DataRow row = dtHouse.Rows[i];
				// Every row gets the same status label because the query was already filtered by
				// the chosen flag.
				if (rblFinishFlag.Items[0].Selected)
					row["sFinishFlag"] = "未生成";
				else
					row["sFinishFlag"] = "已生成";
				// Overwrites the query's PaymentTypeName column with the dropdown's text for every
				// row.
				if (ddlPaymentTypeItem.SelectedItem != null)
					row["PaymentTypeName"] = ddlPaymentTypeItem.SelectedItem.Text;
			}
			dgdHouse.DataBind();
			// Resets an out-of-range selection, e.g. index 7 kept from an earlier page when the
			// new page has only 3 rows.
			if( dgdHouse.SelectedIndex == -1 || dgdHouse.SelectedIndex >= dgdHouse.Items.Count)
				dgdHouse.SelectedIndex = 0;
			// Processes can be generated only while the grid shows rows that are not yet
			// generated.
			if ( nFinishFlag ==0)
				ibtAdd.Visible =true;
			else
				ibtAdd.Visible =false;
			// These three read cells 0, 2 and 5 to 8 of the newly selected row, so they must run
			// after DataBind.
			DisplayHouseData();			
			DisplayData();
			InitAgencyPayment();
		}
		#endregion

		#region 事件方法


		#region 查询事件
		private void  ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ProjectSelect();
		}

		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RegionSelect();
		}

		private void  ddlBuilding_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BuildingSelect();
		}

		/// <summary>
		/// Reloads regions and house types for the chosen project, each with a leading -1 entry for
		/// all, and always resets building and unit, which depend on the region.
		/// </summary>
		private void ProjectSelect()
		{
			int nProjectID = int.Parse(ddlProject.SelectedItem.Value);
			if(nProjectID != -1)
			{

				string[] aFields = new string[]  {"nRegionID","sRegionName"};
				string sParamName = "";
				string sParamValue = "";
				sParamName = "nProjectID";
				sParamValue = " = " + nProjectID.ToString();
				BuildingRegionsDetail[] aBuildingRegionsDetail=new BuildingRegionsDB().GetBuildingRegionsInfo(aFields, sParamName, sParamValue);

				DataTable dr = ArraryToDataTable.rConvertArraryToDataTable(aBuildingRegionsDetail,typeof(BuildingRegionsDetail));

				ddlRegion.DataSource = dr;
				ddlRegion.DataValueField = "nRegionID";
				ddlRegion.DataTextField = "sRegionName";
				DataRow drRow = dr.NewRow();
				drRow["nRegionID"] = "-1";
				drRow["sRegionName"] = "所有";
				// The catch-all row is inserted into the table before DataBind so it becomes the
				// first list item.
				dr.Rows.InsertAt(drRow,0);
				ddlRegion.DataBind();


				//绑定户型
				HouseTypesDetail[] aHouseTypeArray = new HouseTypesDB().GetHouseTypesInfo("*","nProjectID","=" + nProjectID.ToString());
				dr = ArraryToDataTable.rConvertArraryToDataTable(aHouseTypeArray,typeof(HouseTypesDetail));
				ddlHouseType.DataSource =dr;
				ddlHouseType.DataValueField = "nHouseTypeID";
				ddlHouseType.DataTextField = "sHouseTypeCode";
				drRow = dr.NewRow();
				drRow["nHouseTypeID"] = "-1";
				drRow["sHouseTypeCode"] = "所有";
				dr.Rows.InsertAt(drRow,0);
				ddlHouseType.DataBind();
			}
			else
			{
				// With no project chosen, the house type list is left as it was.
				ddlRegion.Items.Clear();
				ddlRegion.Items.Add("所有");
				ddlRegion.Items[0].Value="-1";
			}
			ddlBuilding.Items.Clear();
			ddlBuilding.Items.Add("所有");
			ddlBuilding.Items[0].Value="-1";
			ddlUnit.Items.Clear();
			ddlUnit.Items.Add("所有");
			ddlUnit.Items[0].Value="-1";

		}

		/// <summary>
		/// Same pattern one level down: reloads buildings for the region and always resets units.
		/// </summary>
		private void RegionSelect()
		{
			int nRegionID = int.Parse(ddlRegion.SelectedItem.Value);
			if(nRegionID != -1)
			{
				string[] aFields = new string[] {"nBuildingID","sBuildingName"};
				string sParamName = "";
				string sParamValue = "";
				sParamName = "nRegionID";
				sParamValue = " = " + nRegionID.ToString();
				BuildingsDetail[] aBuildingsDetail=new BuildingsDB().GetBuildingsInfo(aFields, sParamName, sParamValue);

				DataTable dr = ArraryToDataTable.rConvertArraryToDataTable(aBuildingsDetail,typeof(BuildingsDetail));
				ddlBuilding.DataSource = dr;
				ddlBuilding.DataValueField = "nBuildingID";
				ddlBuilding.DataTextField = "sBuildingName";
				DataRow drRow = dr.NewRow();
				drRow["nBuildingID"] = "-1";
				drRow["sBuildingName"] = "所有";
				dr.Rows.InsertAt(drRow,0);
				ddlBuilding.DataBind();
			}
			else
			{
				ddlBuilding.Items.Clear();
				ddlBuilding.Items.Add("所有");
				ddlBuilding.Items[0].Value="-1";
			}
			ddlUnit.Items.Clear();
			ddlUnit.Items.Add("所有");
			ddlUnit.Items[0].Value="-1";
			
		}

		private void BuildingSelect()
		{
			// If GetBuildingUnit returns null, ddlUnit keeps its previous items.
			int nBuildingID = int.Parse(ddlBuilding.SelectedItem.Value);
			if(nBuildingID != -1)
			{
				UnitDetail[] aUnitArray = new BuildingsDB().GetBuildingUnit(nBuildingID);
				if(aUnitArray!=null)
				{
					DataTable dr = ArraryToDataTable.rConvertArraryToDataTable(aUnitArray,typeof(UnitDetail));
					ddlUnit.DataSource = dr;
					ddlUnit.DataValueField = "nUnitSN";
					ddlUnit.DataTextField = "sUnitName";
					DataRow drRow = dr.NewRow();
					drRow["nUnitSN"] = "-1";
					drRow["sUnitName"] = "所有";
					dr.Rows.InsertAt(drRow,0);
					ddlUnit.DataBind();
				}
			}
			else
			{
				ddlUnit.Items.Clear();
				ddlUnit.Items.Add("所有");
				ddlUnit.Items[0].Value="-1";
			}
		}
		#endregion
#region 展开数据
		//展开房屋信息
		private void ibtHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Toggles the panel, and the button image switches between two pictures to show the
			// state.
			pnlHouseData.Visible=!pnlHouseData.Visible;
			if (pnlHouseData.Visible)
				ibtHouseOpen.ImageUrl = "../../Images/tan-08.gif";
			else
				ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";

		}

		
		//展开客户信息
		private void ibtCustomerOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlCustomerData.Visible=!pnlCustomerData.Visible;
			// The customer grid's visibility follows its panel.
			dgdH2C.Visible = pnlCustomerData.Visible;
			if (pnlCustomerData.Visible)
				ibtCustomerOpen.ImageUrl = "../../Images/tan-08.gif";
			else
				ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
		}


		//展开合同信息
		private void ibtContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlContractData.Visible=!pnlContractData.Visible;
			if (pnlContractData.Visible)
				ibtContractOpen.ImageUrl = "../../Images/tan-08.gif";
			else
				ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
		}

		/// <summary>
		/// Rebinds with the current filter values, resetting the selection only when it is out of
		/// range.
		/// </summary>
		private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			HouseBind();
		}
		#endregion

		#region 处理事件
		//选择集数据源

		private void dgdHouse_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Same refresh chain that HouseBind runs after binding.
			DisplayHouseData();
			DisplayData();
			InitAgencyPayment();
		}

		//确定按钮
		private void ibtAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Only rows on the current grid page are visited; the row index is passed so the
			// amount is read from the same row.
			for(int i=0; i< dgdHouse.Items.Count; i++)
			{
				CheckBox Check=(CheckBox)(dgdHouse.Items[i].Cells[1].FindControl("chkSelect"));
				if (Check.Checked)
				{
					int nContractID = int.Parse(dgdHouse.Items[i].Cells[2].Text);
					vBatchCreateAgencyPayment(nContractID,i);
				}
			}
			// Rebinding lets rows that were just generated drop out of the not-generated list.
			HouseBind();
		}

		/// <summary>
		/// Inserts one sale process for a contract, with the amount taken from the row and the
		/// currency, actor, finish date and payment type taken from the form, shared by every
		/// checked row.
		/// </summary>
		private void vBatchCreateAgencyPayment(int nContractID,int i)
		{
			int nErr = 0;
			ProcessDB objPro=new ProcessDB();
			ProcessEntryDetail ProcessDetail=new ProcessEntryDetail();
			try
			{
				ProcessDetail.sItemName = "代收费";					//进程收款项目
				ProcessDetail.dlMoneyToPay = decimal.Parse(dgdHouse.Items[i].Cells[6].Text);
				// A new process has nothing paid yet, so the amount left equals the full amount.
				ProcessDetail.dlMoneyPayLeft = ProcessDetail.dlMoneyToPay;
				ProcessDetail.sCurrencySystemCode = ddlCurrencySystem.SelectedItem.Value;
				ProcessDetail.nUserID = int.Parse(ddlSaleActor.SelectedItem.Value);
				// Unparseable text such as an empty box throws here and falls into the catch, so
				// nothing is inserted for this row.
				ProcessDetail.dtFinishTimeLimit =DateTime.Parse(txtFinishDate.Text);
				ProcessDetail.nPaymentType = int.Parse(ddlPaymentTypeItem.SelectedItem.Value);
				// These fixed values are written to every process created here.
				ProcessDetail.sProcessOrder = "6";
				ProcessDetail.nProductType = 1;
				ProcessDetail.nHouseStatus = 0;
				ProcessDetail.nSystemOperateID = 102;
				ProcessDetail.nContractID = nContractID;
				ProcessDetail.nProjectID = nGetProjectID();
				objPro.nInsertSaleProcesses(ProcessDetail);
			}
			catch(Exception e)
			{
				// Any failure, from parsing or the insert, sets nErr to -1, which is then used to
				// look up the message shown in the browser alert.
				nErr = -1;
				TraceDebug.nWriteLog(1, " 新增对应的代收费进程:DB层", "nInsertProcess", e.Message);
			}
			// The loop in ibtAdd_Click continues with the next checked row after an error.
			if(nErr != 0)
			{
				ErrorInformationsDetail aErrState = new ErrorInformationsDB().GetErrorInformationsInfo(nErr);
				String strScript = "<script language= javascript>alert('操作数据库错误：" + aErrState.sErrorDescription + "');</script>";
				Response.Write(strScript);
			}

		}
		//页
		private  void dgdHouse_PageIndexChanged(object source,DataGridPageChangedEventArgs e)
		{
			// Setting the page index alone does not redraw the grid; it must be rebound.
			dgdHouse.CurrentPageIndex=e.NewPageIndex;
			HouseBind();
		}

		//展开房屋信息
		private void DisplayHouseData()
		{
			// Stays 0 when no row is selected or cell 0 is not a number, which clears the house
			// labels below.
			int nHouseID = 0;
			try
			{
				nHouseID = int.Parse(dgdHouse.SelectedItem.Cells[0].Text);
				txtHouseID.Text = nHouseID.ToString();
			}
			catch { }

			if(nHouseID != 0)
			{
				//查找房屋信息
				HousesDetail aHouses=new HousesDB().GetHousesInfo(nHouseID);
				// A null lookup leaves the labels showing the previous house.
				if(aHouses != null)
				{
					txtHouseCode.Text = aHouses.sHouseCode;
					txtHouseType.Text = aHouses.sHouseTypeName;
					// "n2" gives two decimals with group separators, e.g. 1234.5 becomes
					// "1,234.50" under an en-US culture.
					txtBuildArea.Text = aHouses.dlBuildArea.ToString("n2");
					txtPublicArea.Text = aHouses.dlPublicArea.ToString("n2");
					txtUnitPrice.Text = aHouses.dlUnitPrice.ToString("n2");
					txtUseArea.Text = aHouses.dlUseArea.ToString("n2");
					txtGardenArea.Text = aHouses.dlGardenArea.ToString("n2");
					txtClosed.Text = aHouses.dlTerraceArea.ToString("n2");
					// The empty pieces join to the format "n2".
					txtTotalPrices.Text = aHouses.dlTotalPrices.ToString("" +
						"" +
						"" +
						"" +
						"n2");
				}
			}
			else
			{
				txtHouseCode.Text = "";
				txtHouseType.Text = "";
				txtBuildArea.Text = "";
				txtPublicArea.Text = "";
				txtUnitPrice.Text = "";
				txtUseArea.Text = "";
				txtGardenArea.Text = "";
				txtClosed.Text = "";
				txtTotalPrices.Text = "";
			}
		}

		//展开合同信息
		private void DisplayData()
		{
			// Stays 0 when there is no selected row, which skips both lookups and clears the
			// contract labels.
			int nContractID = 0;
			try
			{
				nContractID = int.Parse(dgdHouse.SelectedItem.Cells[2].Text);
				txtContractID.Text = nContractID.ToString();
			}
			catch { }
			//显示H2C
			string[] saFields = new string[] {"*"};
			string[] saParamName = new string[] {"nContractID"};
			string[] saParamValue = new string[] {"=" + nContractID};	

			DataTable dt = new DataTable();
			// Built by hand with only the four columns dgdH2C shows.
			dt.Columns.Add(new DataColumn("nCustomerID",typeof(int)));
			dt.Columns.Add(new DataColumn("sName",typeof(string)));
			dt.Columns.Add(new DataColumn("sFirstTelephone",typeof(string)));
			dt.Columns.Add(new DataColumn("sRegisteredAddress",typeof(string)));
			DataRow row=null;
			CustomersDetail aCustomer=null;
			
			House2CustomerDetail[] aH2CArray=null;
			if(nContractID!=0)
				aH2CArray= new House2CustomerDB().GetHouse2CustomerInfo(saFields, saParamName, saParamValue);
			// With no contract or no links, an empty table is still bound, which empties the
			// customer grid.
			if(aH2CArray == null)
			{
				TraceDebug.nWriteLog(0, "(查询H2C 资料不存在)", "DisplayH2C", "sQueryContent="+saFields+", sParamName="+ saParamName +", sParamValue=" + saParamValue);
			}
			else
			{
				for(int i = 0; i < aH2CArray.Length; i++)
				{
					row=dt.NewRow();
					row["nCustomerID"] = aH2CArray[i].nCustomerID;
					// One customer lookup per linked customer.
					aCustomer = new CustomersDB().GetCustomersInfo(aH2CArray[i].nCustomerID);
						row["sName"] = aCustomer.sName;
						row["sFirstTelephone"] = aCustomer.sFirstTelephone;
						row["sRegisteredAddress"] = aCustomer.sRegisteredAddress;	
					// Index i equals the current row count, so rows are appended in link order.
					dt.Rows.InsertAt(row,i);
				}
			}
			dgdH2C.DataSource = dt;		
			dgdH2C.DataBind();
				
			//展开合同
			if(nContractID != 0)
			{
				ContractsDetail aContractDetail = new ContractsDB().GetContractsInfo(nContractID);
				if(aContractDetail != null)
				{
					lblContractCode.Text = aContractDetail.sContractNo;
					// Values below 1 are treated as fractions and shown as percentages, e.g. 0.95
					// shows as 95.00, while 95 shows as 95.00 unchanged.
					if(aContractDetail.dlDiscount < 1)
						lblDiscount.Text =  (aContractDetail.dlDiscount*100).ToString("n2");
					else
						lblDiscount.Text =  (aContractDetail.dlDiscount).ToString("n2");
					lblMorg.Text = aContractDetail.dlTakeMoney.ToString("n2");
					lblPaymentName.Text = aContractDetail.sPaymentMethod;
					lblSaleDate.Text = aContractDetail.dtSalesTime.ToString("d");
					lblSaleTotalPrice.Text = aContractDetail.dlSaleTotalPrices.ToString("n2");
					// The ratio is always scaled, e.g. 0.3 shows as 30.00.
					lblMorgatPrecent.Text = (aContractDetail.dlTakeRatio*100).ToString("n2");
				}
			}
			else
			{
				lblContractCode.Text = "";
				lblDiscount.Text = "";
				lblDiscount.Text = "";
				lblMorg.Text = "";
				lblPaymentName.Text = "";
				lblSaleDate.Text = "";
				lblSaleTotalPrice.Text = "";
				lblMorgatPrecent.Text = "";
			}
		}

		/// <summary>
		/// Fills the finish date, amount and payment type boxes for the selected row: from its
		/// existing process when already generated, otherwise from today's date and the row's
		/// amount.
		/// </summary>
		private void InitAgencyPayment()
		{
			//文件号与金额初始化.
			if(dgdHouse.Items.Count>0)
			{
				// Any exception, such as no selected row, is swallowed and the boxes keep their
				// previous values.
				try
				{
				// Compares against the label HouseBind wrote into sFinishFlag, which must render
				// at cell 7.
				if (dgdHouse.SelectedItem.Cells[7].Text =="已生成")
				{
					// Cell 8 must hold the row's process ID, which is parsed and used as the
					// lookup key.
					ProcessEntryDetail[] ProcessAry=new ProcessDB().GetSaleProcessesInfo("*","nProcessID","= "+int.Parse(dgdHouse.SelectedItem.Cells[8].Text).ToString());
					if (ProcessAry!=null)
					{
						// Only the first returned process is used.
						txtFinishDate.Text = ProcessAry[0].dtFinishTimeLimit.ToShortDateString();
						txtMoneyToPay.Text = ProcessAry[0].dlMoneyToPay.ToString();
						txtPaymentType.Text = dgdHouse.SelectedItem.Cells[5].Text;
						ddlSelected(ddlCurrencySystem,ProcessAry[0].sCurrencySystemCode);
						ddlSelected(ddlSaleActor,ProcessAry[0].nUserID.ToString());
					}
				}
				else
				{
					txtFinishDate.Text =System.DateTime.Now.ToShortDateString();
					txtMoneyToPay.Text = dgdHouse.SelectedItem.Cells[6].Text;
					txtPaymentType.Text = dgdHouse.SelectedItem.Cells[5].Text;
				}
				}
				catch{}
				
			}

		}

		/// <summary>
		/// Selects the item whose value equals ID; an empty ID or no match leaves the selection
		/// unchanged.
		/// </summary>
		private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlObject,string ID)
		{
			if (ID != "")
			{
				for (int i=0;i < ddlObject.Items.Count;i++)
					if (ID == ddlObject.Items[i].Value.ToString())
					{
						// Clearing first keeps the list at a single selected item, which a
						// DropDownList requires when it renders.
						ddlObject.SelectedIndex =-1;
						ddlObject.Items[i].Selected = true;
						break;
					}
			}
		}

		/// <summary>
		/// Sets or clears the chkSelect checkbox in every row of the current page only.
		/// </summary>
		private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			bool Checked=chkSelectAll.Checked;
			for(int i=0;i<dgdHouse.Items.Count;i++)
			{
				CheckBox Check=(CheckBox)(dgdHouse.Items[i].Cells[1].FindControl("chkSelect"));
				Check.Checked=Checked;
			}
		}

		private void BindPaymentType()
		{
			// Fund types for the logged-in company; their IDs become the values that HouseBind and
			// vBatchCreateAgencyPayment parse.
			FundTypesDetail[] aFunTypeArray= new BusinessRules.FundTypesMng().rGetFundTypesInfoForAgency(this.nGetCompanyID());

			DataTable dtFundTypes=ArraryToDataTable.rConvertArraryToDataTable(aFunTypeArray,typeof(FundTypesDetail));

			ddlPaymentTypeItem.DataTextField="sFundTypeName";
			ddlPaymentTypeItem.DataValueField="nFundTypeID";			
			ddlPaymentTypeItem.DataSource=dtFundTypes;
			ddlPaymentTypeItem.DataBind();
		}
		#endregion

		#endregion

		/// <summary>
		/// The currency code is both text and value, and vBatchCreateAgencyPayment and ddlSelected
		/// work with that code.
		/// </summary>
		private void vBindCurrencySystem()
		{
			CALDETEC.Common.Data.CurrencySystemsDetail[] aCurrencySystems = new CALDETEC.DataAccess.CurrencySystemsDB().GetCurrencySystemsInfo("*", "nCompanyID", "=" + this.nGetCompanyID().ToString());
			ddlCurrencySystem.Items.Clear();
			for(int i=0; i<aCurrencySystems.Length; i++)
			{
				ddlCurrencySystem.Items.Add(new ListItem(aCurrencySystems[i].sCurrencySystemCode, aCurrencySystems[i].sCurrencySystemCode));
			}
			// The list is rebuilt from scratch, so the first currency is chosen by default.
			if(ddlCurrencySystem.SelectedIndex == -1)
				ddlCurrencySystem.SelectedIndex = 0;
		}


	}
}
