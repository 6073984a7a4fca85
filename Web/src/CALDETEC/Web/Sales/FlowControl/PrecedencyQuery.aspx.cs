/*
 * Lets a user find precedency contracts and act on the selected one. Page_Load resolves a company
 * id and, on the first request, fills cascading lists: project, then region and period, then
 * building, then house, with each Init method reading the selection of the list above it.
 * Searching, either through ibtGo or through a direct-house entry, runs PrecedencyBind.
 * PrecedencyBind picks one of three queries, binds the grid, selects row 0, and fills the detail
 * labels from that contract and its customer. The first cell of the selected grid row holds the
 * contract id, which GetPrecedencyInfo, ibtQuit_Click and ibtChange_Click all read.
 */
namespace CALDETEC.Web.Sales.FlowControl
{
	using System;
	using System.Data;
	using Web;
	using CALDETEC.Web.Sales.FlowControl;
	using Common;
	using Common.Data;
	using DataAccess;
	using BusinessRules;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;	
	using System.Resources;

	/// <summary>
	/// 优先认购查询
	/// </summary>
	public class PrecedencyQuery : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton ibtQuit;
		protected System.Web.UI.WebControls.ImageButton ibtChange; 
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.DropDownList ddlPeriodID;
		protected System.Web.UI.WebControls.DropDownList ddlProjectID;
		protected System.Web.UI.WebControls.TextBox txtComtomer;
		protected System.Web.UI.WebControls.TextBox txtID;
		protected System.Web.UI.WebControls.ImageButton ibtGo; 
		protected System.Web.UI.WebControls.DropDownList ddlRegionID;
		protected System.Web.UI.WebControls.DropDownList ddlBuildingID;
		protected System.Web.UI.WebControls.DropDownList ddlHouseID;
		protected System.Web.UI.WebControls.CheckBox cbxNoPointHouse;
		protected System.Web.UI.WebControls.Label lblMobile;
		protected System.Web.UI.WebControls.Label lblWorkTel;
		protected System.Web.UI.WebControls.Label lblFamilyTel;
		protected System.Web.UI.WebControls.Label lblWork;
		protected System.Web.UI.WebControls.Label lblAddress;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label lblCustomerType;
		protected System.Web.UI.WebControls.Label lblFirstPhone;
		protected System.Web.UI.WebControls.Label lblSex;
		protected System.Web.UI.WebControls.Label lblCustomerName;
		protected System.Web.UI.WebControls.Label lblExpireDate;
		protected System.Web.UI.WebControls.Label lblSalesTime;
		protected System.Web.UI.WebControls.Label lblUserName;
		protected System.Web.UI.WebControls.Label lblSaleTotalPrices;
		protected System.Web.UI.WebControls.Label lblSaleUnitPrice;
		protected System.Web.UI.WebControls.Label lblCurrency;
		protected System.Web.UI.WebControls.Label lblSincerity;
		protected System.Web.UI.WebControls.Label lblMortgagePercent;
		protected System.Web.UI.WebControls.Label lblPayType;
		protected System.Web.UI.WebControls.Label lblDiscount;
		protected System.Web.UI.WebControls.Label lblPriorityNo;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtDirectHouse;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox txtFirstTel;
		protected System.Web.UI.WebControls.DataGrid dgdPrecedency;

		private void Page_Load(object sender, System.EventArgs e)
		{		

			// 在此处放置用户代码以初始化页面
			txtID.Text = "2";
			// txtID starts as "2". A request nCompanyID replaces it, and a session nCompanyID,
			// checked later, replaces both.
			if (Request.Params["nCompanyID"]!=null)
				txtID.Text = Request.Params["nCompanyID"];

			// These request values are copied on every load, postbacks included; when they are
			// absent, the text boxes keep their posted values.
			if(Request.Params["nHouseID"]!=null)
				txtHouseID.Text = Request.Params["nHouseID"];

			if(Request.Params["IsDirectHouse"] != null)
				txtDirectHouse.Text = Request.Params["IsDirectHouse"];

            

			if (Session["nCompanyID"]!=null)
				txtID.Text = Session["nCompanyID"].ToString();

			if (!Page.IsPostBack)
			{             			
                			
				// Order matters here. Region and period read the project that InitProject
				// selected, building reads the selected region, and house reads the selected
				// building. On a fresh load the region list sits on its "所有" item (value -1), so
				// buildings are queried with "=-1".
				InitProject();

				InitRegion();

				InitPeriod();

				InitBuilding();

				InitHouse();

				// Binds an empty two-column table so the grid renders with no rows until a search
				// runs.
				InitPrecedencyContractData();

				// When IsDirectHouse was 2, the lists are moved to that house's region, period,
				// building and house, and the search runs at once.
				if(txtDirectHouse.Text == "2")
				{
					HousesDetail objHousesDetail = new HousesDB().GetHousesInfo(int.Parse(txtHouseID.Text));
					if(objHousesDetail!=null)
					{
						ddlSelete(ddlRegionID,objHousesDetail.nRegionID.ToString());

						ddlSelete(ddlPeriodID,objHousesDetail.nPeriodID.ToString());

                        // Building and house lists are rebuilt after their parent is selected, so
                        // each one is filtered by the new parent value before its own selection is
                        // applied.
                        ddlBuildingID.Items.Clear();
						InitBuilding();
						ddlSelete(ddlBuildingID,objHousesDetail.nBuildingID.ToString());

                        ddlHouseID.Items.Clear();
						InitHouse();
						ddlSelete(ddlHouseID,objHousesDetail.nHouseID.ToString());

						PrecedencyBind();	
					}
				}
			}
		}
		/// <summary>
		/// Selects the first item whose Value equals sID exactly. An empty sID, or no matching
		/// item, leaves the selection as it was.
		/// </summary>
		private void ddlSelete(DropDownList objddl,string sID)
		{
			if (sID!="")
			{
				for(int i=0;i<objddl.Items.Count;i++)
				{
					if(sID == objddl.Items[i].Value.ToString())
					{
						objddl.SelectedIndex = i;
						break;
					}
				}
			}
		}
		private void InitProject()
		{
			// If txtID is not a number, the parse failure is swallowed and projects are looked up
			// for company 0.
			int nCompanyID = 0;
			try
			{
				nCompanyID = int.Parse(txtID.Text);
			}
			catch (Exception)
			{
			}

			// The three arrays hold the fields to return, the column to test and the condition
			// text for it. For company 2 the pair passed is nCompanyID and "=2".
			string[] sFields={"nProjectID","sProjectName"};
			string[] sTables={"nCompanyID"};
			string[] sConditions={"="+nCompanyID.ToString()};

			RealtyProjectsDB objRealtyProjectsDB = new RealtyProjectsDB();
			RealtyProjectsDetail[] objRealtyProjectsDetail = objRealtyProjectsDB.GetRealtyProjectsInfo(sFields,sTables,sConditions);

			DataTable objDataTable = ArraryToDataTable.rConvertArraryToDataTable(objRealtyProjectsDetail,typeof(RealtyProjectsDetail));
			ddlProjectID.DataSource=objDataTable;
			ddlProjectID.DataValueField="nProjectID";
			ddlProjectID.DataTextField="sProjectName";
			ddlProjectID.DataBind();

			// txtHouseID must hold an integer here, or int.Parse throws. The project of that house
			// is preselected when the house exists.
			HousesDetail objHousesDetail = new HousesDB().GetHousesInfo(int.Parse(txtHouseID.Text));
			if(objHousesDetail!=null)
				ddlSelete(ddlProjectID,objHousesDetail.nProjectID.ToString());

		}
		private void InitRegion()
		{
			string[] sFields={"nRegionID","sRegionName"};
			string[] sTables={"nProjectID"};

			string[] sConditions=new string[1];
			// With nothing selected in the project list, the condition becomes "= -1" in place of
			// a project id.
			if(ddlProjectID.SelectedIndex>-1)
				sConditions[0]="="+int.Parse(ddlProjectID.SelectedItem.Value).ToString();
			else
				sConditions[0]="= -1";

			BuildingRegionsDB objBuildingRegionsDB = new BuildingRegionsDB();
			BuildingRegionsDetail[] objBuildingRegionsDetail = objBuildingRegionsDB.GetBuildingRegionsInfo(sFields,sTables,sConditions);

			DataTable objDataTable = ArraryToDataTable.rConvertArraryToDataTable(objBuildingRegionsDetail,typeof(BuildingRegionsDetail));
			ddlRegionID.DataSource=objDataTable;
			ddlRegionID.DataValueField="nRegionID";
			ddlRegionID.DataTextField="sRegionName";
			ddlRegionID.DataBind();
			// The "所有" entry (value -1) is inserted after binding so that it sits at index 0. The
			// cascade handlers select it, and its -1 then feeds the child list's condition.
			ddlRegionID.Items.Insert(0,new ListItem("所有","-1"));
		}

		private void InitPeriod()
		{
			string[] sFields={"nID","sPeriodName"};
			string[] sTables={"nProjectID"};

			string[] sConditions=new string[1];
			if(ddlProjectID.SelectedIndex>-1)
				sConditions[0]="="+int.Parse(ddlProjectID.SelectedItem.Value).ToString();
			else
				sConditions[0]="= -1";

			ProjectPeriodsDB objPeriodsDB = new ProjectPeriodsDB();
			ProjectPeriodsDetail[] objProjectPeriodsDetail = objPeriodsDB.GetProjectPeriodsInfo(sFields,sTables,sConditions);

			DataTable objDataTable = ArraryToDataTable.rConvertArraryToDataTable(objProjectPeriodsDetail,typeof(ProjectPeriodsDetail));
			ddlPeriodID.DataSource=objDataTable;
			ddlPeriodID.DataValueField="nID";
			ddlPeriodID.DataTextField="sPeriodName";
			ddlPeriodID.DataBind();
			ddlPeriodID.Items.Insert(0,new ListItem("所有","-1"));
		}

		private void InitBuilding()
		{
			string[] sFields={"nBuildingID","sBuildingName"};
			// Buildings are filtered only by region; the period selection does not affect this
			// list.
			string[] sTables={"nRegionID"};

			string[] sConditions=new string[1];
			if(ddlRegionID.SelectedIndex>-1)
				sConditions[0]="="+int.Parse(ddlRegionID.SelectedItem.Value).ToString();
			else
				sConditions[0]="= -1";

			BuildingsDB objBuildingsDB = new BuildingsDB();
			BuildingsDetail[] objBuildingsDetail = objBuildingsDB.GetBuildingsInfo(sFields,sTables,sConditions);

			DataTable objDataTable = ArraryToDataTable.rConvertArraryToDataTable(objBuildingsDetail,typeof(BuildingsDetail));
			ddlBuildingID.DataSource=objDataTable;
			ddlBuildingID.DataValueField="nBuildingID";
			ddlBuildingID.DataTextField="sBuildingName";
			ddlBuildingID.DataBind();
			ddlBuildingID.Items.Insert(0,new ListItem("所有","-1"));
		}

		private void InitHouse()
		{
			string[] sFields={"nHouseID","sHouseCode"};
			string[] sTables={"nBuildingID"};

			string[] sConditions=new string[1];
			if(ddlBuildingID.SelectedIndex>-1)
				sConditions[0]="="+int.Parse(ddlBuildingID.SelectedItem.Value).ToString();
			else
				sConditions[0]="= -1";

			HousesDB objHousesDB = new HousesDB();
			HousesDetail[] objHousesDetail = objHousesDB.GetHousesInfo(sFields,sTables,sConditions);

			DataTable objDataTable = ArraryToDataTable.rConvertArraryToDataTable(objHousesDetail,typeof(HousesDetail));
			ddlHouseID.DataSource=objDataTable;
			ddlHouseID.DataValueField="nHouseID";
			ddlHouseID.DataTextField="sHouseCode";
			ddlHouseID.DataBind();
			ddlHouseID.Items.Insert(0,new ListItem("所有","-1"));
		}
		/// <summary>
		/// Fills the contract labels. Amounts use the "n2" format (1234.5 becomes "1,234.50" under
		/// en-US settings) and dates use the short "d" format. The customer is then loaded. A null
		/// contract leaves all labels unchanged.
		/// </summary>
		private void GetPrecedencyInfo(int nPrecedencyID)
		{
			PrecedencyContractsDetail objPrecedencyContractsDetail =new PrecedencyContractsDB().GetPrecedencyContractsInfo(nPrecedencyID);

			if(objPrecedencyContractsDetail!=null)
			{
				lblPriorityNo.Text = objPrecedencyContractsDetail.sPriorityNo;
				lblDiscount.Text = objPrecedencyContractsDetail.dlDiscount.ToString("n2");
				lblSincerity.Text = objPrecedencyContractsDetail.dlSincerityAmount.ToString("n2");
				lblMortgagePercent.Text = objPrecedencyContractsDetail.dlMortgageRatio.ToString("n2");
				lblSaleUnitPrice.Text = objPrecedencyContractsDetail.dlSaleUnitPrice.ToString("n2");
				lblSaleTotalPrices.Text = objPrecedencyContractsDetail.dlSaleTotalPrices.ToString("n2");
				lblSalesTime.Text = objPrecedencyContractsDetail.dtSalesTime.ToString("d");
				lblExpireDate.Text = objPrecedencyContractsDetail.dtExpireDate.ToString("d");
				lblUserName.Text = objPrecedencyContractsDetail.sSales;
				lblCurrency.Text = objPrecedencyContractsDetail.sCurrencySystem;
				lblPayType.Text = objPrecedencyContractsDetail.sPaymentMethod;
				GetCustomerInfo(objPrecedencyContractsDetail.nCustomerID);
			}
		}
		private void InitPrecedencyContractData()
		{
			DataTable objDataTable = new DataTable();
			// Only the column layout matters here, because this table is bound with no rows.
			objDataTable.Columns.Add("sPriorityNo",typeof(int));
			objDataTable.Columns.Add("sCustomerName",typeof(string));
			dgdPrecedency.AllowPaging = false;
			dgdPrecedency.DataSource = objDataTable;
			dgdPrecedency.DataBind();
		}
		private void GetCustomerInfo(int nCustomerID)
		{
			CustomersDetail objCustomersDetail =new CustomersDB().GetCustomersInfo(nCustomerID);
			if(objCustomersDetail==null)
				return;
			lblFirstPhone.Text = objCustomersDetail.sFirstTelephone;
			lblCustomerName.Text = objCustomersDetail.sName;
			lblSex.Text = objCustomersDetail.sSex;
			// nDevelopTypeID 1 shows 个人客户; any other value shows 公司客户.
			if(objCustomersDetail.nDevelopTypeID.ToString()=="1")
				lblCustomerType.Text = "个人客户";
			else
				lblCustomerType.Text = "公司客户";
			lblAddress.Text = objCustomersDetail.sRegisteredAddress;
			lblDate.Text = objCustomersDetail.dtRegisteredTime.ToString("d");
			lblMobile.Text = objCustomersDetail.sMobile;
			lblWork.Text = objCustomersDetail.sWorkshopName;
			lblWorkTel.Text = objCustomersDetail.sTelephone;
			lblFamilyTel.Text = objCustomersDetail.sFamilyTelephone;

		}
		private void dgdPrecedency_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Paging rebinds through PrecedencyBind, which reruns the whole query and resets the
			// selection.
			dgdPrecedency.CurrentPageIndex = e.NewPageIndex;
			PrecedencyBind();
		}

		private void dgdPrecedency_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The selected row's first cell must hold the contract id as integer text.
			if(dgdPrecedency.SelectedIndex>-1)
				GetPrecedencyInfo(int.Parse(dgdPrecedency.SelectedItem.Cells[0].Text));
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
			this.ddlProjectID.SelectedIndexChanged += new System.EventHandler(this.ddlProjectID_SelectedIndexChanged);
			this.ddlRegionID.SelectedIndexChanged += new System.EventHandler(this.ddlRegionID_SelectedIndexChanged);
			this.ddlPeriodID.SelectedIndexChanged += new System.EventHandler(this.ddlPeriodID_SelectedIndexChanged);
			this.ddlBuildingID.SelectedIndexChanged += new System.EventHandler(this.ddlBuildingID_SelectedIndexChanged);
			this.ibtGo.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGo_Click);
			this.dgdPrecedency.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdPrecedency_PageIndexChanged);
			this.dgdPrecedency.SelectedIndexChanged += new System.EventHandler(this.dgdPrecedency_SelectedIndexChanged);
			this.ibtChange.Click += new System.Web.UI.ImageClickEventHandler(this.ibtChange_Click);
			this.ibtQuit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtQuit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ddlProjectID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Changing the project rebuilds all four child lists from the new project. Region is
            // rebuilt before building, so the buildings are queried with region -1.
            ddlRegionID.Items.Clear();
            ddlPeriodID.Items.Clear();
            ddlBuildingID.Items.Clear();
            ddlHouseID.Items.Clear();
			InitRegion();
			InitPeriod();
			InitBuilding();
			InitHouse();

			// Index 0 is always the inserted "所有" item, because each Init method puts it at the
			// top.
			ddlRegionID.SelectedIndex = 0;
			ddlPeriodID.SelectedIndex = 0;
			ddlBuildingID.SelectedIndex = 0;
			ddlHouseID.SelectedIndex = 0;
		}

		private void ddlRegionID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            ddlBuildingID.Items.Clear();
            ddlHouseID.Items.Clear();
			InitBuilding();
			InitHouse();

			ddlBuildingID.SelectedIndex = 0;
			ddlHouseID.SelectedIndex = 0;
		}

		private void ddlPeriodID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // InitBuilding reads only the region, so after a period change the building list is
            // rebuilt with the same filter.
            ddlBuildingID.Items.Clear();
            ddlHouseID.Items.Clear();			
			InitBuilding();
			InitHouse();

			ddlBuildingID.SelectedIndex = 0;
			ddlHouseID.SelectedIndex = 0;
		}

		private void ddlBuildingID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            ddlHouseID.Items.Clear();
			InitHouse();           
			ddlHouseID.SelectedIndex = 0;
		}

		private void ibtGo_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			PrecedencyBind();	
		}
		/// <summary>
		/// Exactly one query runs. The checkbox takes precedence over a customer name, and a
		/// customer name takes precedence over the list filters.
		/// </summary>
		private void PrecedencyBind()
		{
			int i;
			//根据楼栋的变化而变化
			PrecedencyContractsDetail[] objPrecedencyContractsDetail;


			if (cbxNoPointHouse.Checked == true)
			{
				string[] nvSelect={"*"};
				string[] nvField1={"nHouseID","nProjectID","nActivityStatus"};
				// This path returns contracts in the selected project that have nHouseID 0 and
				// nActivityStatus above 0. ddlProjectID must have a selection here.
				string[] nvWhere1={"=0","="+int.Parse(ddlProjectID.SelectedItem.Value),">0" };

				objPrecedencyContractsDetail  = new PrecedencyContractsDB().GetPrecedencyContractsInfo(nvSelect,nvField1,nvWhere1);	
			}
			else if (txtComtomer.Text.Trim()!="")
			{
				string[] nvSelect={"*"};
				string[] nvField1={"sCustomerName","nActivityStatus"};
				// Single quotes are doubled before the name enters the like pattern, so O'Neil
				// becomes "like '%O''Neil%'". No project condition is added on this path.
				string[] nvWhere1={" like '%"+txtComtomer.Text.Replace("'","''")+"%'", ">0" };

				objPrecedencyContractsDetail  = new PrecedencyContractsDB().GetPrecedencyContractsInfo(nvSelect,nvField1,nvWhere1);				  
			}
			else
			{              
				i =1;
				ProductBaseDetail objListProductBaseDetail = new ProductBaseDetail();

				// Each selected list value, including -1 for "所有", becomes a field of the filter
				// object passed to rGetPrecedencyContractInfo.
				if(ddlProjectID.SelectedIndex>-1)
					objListProductBaseDetail.nProjectID = int.Parse(ddlProjectID.SelectedItem.Value);
				else
					objListProductBaseDetail.nProductID = -1;

				if(ddlRegionID.SelectedIndex>-1)
					objListProductBaseDetail.nBuildingRegionID = int.Parse(ddlRegionID.SelectedItem.Value);
				else
					objListProductBaseDetail.nBuildingRegionID = -1;

				if(ddlPeriodID.SelectedIndex>-1)
					objListProductBaseDetail.nProjectPeriodID = int.Parse(ddlPeriodID.SelectedItem.Value);
				else
					objListProductBaseDetail.nProjectPeriodID = -1;
                
				if(ddlBuildingID.SelectedIndex>-1)
					objListProductBaseDetail.nBuildingID = int.Parse(ddlBuildingID.SelectedItem.Value);
				else
					objListProductBaseDetail.nBuildingID = -1;

				if(ddlHouseID.SelectedIndex>-1)
					objListProductBaseDetail.nProductID = int.Parse(ddlHouseID.SelectedItem.Value);
				else
					objListProductBaseDetail.nProductID = -1;

				objPrecedencyContractsDetail  = new PrecedencyContractsDB().rGetPrecedencyContractInfo(objListProductBaseDetail,i);

				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"销售指引--认购优先权","ibtGo_Click",objPrecedencyContractsDetail,typeof(PrecedencyContractsDetail));				
			}
			
			DataTable objDataTable=ArraryToDataTable.rConvertArraryToDataTable(objPrecedencyContractsDetail,typeof(PrecedencyContractsDetail));

			if (objPrecedencyContractsDetail != null)
			{
				dgdPrecedency.AllowPaging = true;
				int nRowCount ;
				nRowCount = objDataTable.Rows.Count;
				bool bAllowPage = (nRowCount==0?false:true);
				int nPageCount;
				int nPageSize;
				nPageSize = dgdPrecedency.PageSize;
				// The page count rounds up: 25 rows with a PageSize of 10 give 2 full pages and a
				// remainder of 5, so 3 pages. A current page index at or beyond the count resets
				// to 0.
				if ((nRowCount%nPageSize)==0)
					nPageCount = (nRowCount/nPageSize);
				else
					nPageCount = (nRowCount / nPageSize) + 1;

				if (nPageCount <= dgdPrecedency.CurrentPageIndex || dgdPrecedency.CurrentPageIndex < 0)
                    dgdPrecedency.CurrentPageIndex = 0;

				// After any non-null result the grid ends with row 0 selected, so the first
				// contract is the one shown.
				if (dgdPrecedency.SelectedIndex == -1 || dgdPrecedency.SelectedIndex >= nRowCount)
					dgdPrecedency.SelectedIndex = 0;
				dgdPrecedency.SelectedIndex = 0;
			}
			else
			{
				// When the query returns null, the table is emptied and paging is turned off
				// before binding.
				objDataTable.Clear();
				dgdPrecedency.AllowPaging = false;
			}
            
			dgdPrecedency.DataSource=objDataTable;
			dgdPrecedency.DataBind();

			// The detail labels follow the contract in the selected row.
			if(dgdPrecedency.SelectedIndex > -1)
				GetPrecedencyInfo(int.Parse(dgdPrecedency.SelectedItem.Cells[0].Text));
		}

		private void ibtQuit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            // Disables the selected contract through PrecedencyMng, passing a newly constructed
            // OperatorDetail. It then sends the browser to WaitAndRedirect, whose ReturnUrl is
            // PrecedencyMain for the current house.
            if (dgdPrecedency.SelectedIndex > -1)
            {
                OperatorDetail objOperatorDetail = new OperatorDetail();

                int nPrecedencyID;
                nPrecedencyID = int.Parse(dgdPrecedency.SelectedItem.Cells[0].Text);

                new PrecedencyMng().nDisablePrecedency(nPrecedencyID, objOperatorDetail);

                string Url;
                Url = ("../../include/WaitAndRedirect.aspx?ReturnUrl=../Sales/FlowControl/PrecedencyMain.aspx?nHouseID=" + txtHouseID.Text);
                // Response.Redirect with only a URL ends the response, so nothing after it runs.
                Response.Redirect(Url);
            }
		}

		private void ibtChange_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(dgdPrecedency.SelectedIndex > -1)
			{
				PrecedencyContractsDetail objPrecedencyContractsDetail=new PrecedencyContractsDB().GetPrecedencyContractsInfo(int.Parse(dgdPrecedency.SelectedItem.Cells[0].Text));

				if(objPrecedencyContractsDetail != null)
				{
					// Only a contract whose nContractID is 0 moves on to BigSubscribe.aspx,
					// carrying the house id and contract id. Any other contract gets a script
					// alert saying it can be subscribed only once.
					if (objPrecedencyContractsDetail.nContractID==0)
					{
						Response.Redirect("BigSubscribe.aspx?nHouseID="+txtHouseID.Text+"&nPrecedencyContractID="+dgdPrecedency.SelectedItem.Cells[0].Text+"");
					}
					else
					{
						String strJavaScript ="<script language= javascript>alert('该优先认购合同只能认购一次');</script>";
						Response.Write(strJavaScript);
					}
				}
			}
		}
	}
}
