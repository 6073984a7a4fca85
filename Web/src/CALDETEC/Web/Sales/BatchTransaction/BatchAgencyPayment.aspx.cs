/*
 * Lets a user filter houses, list their agency-fee payments in dgdHouse, and mark the checked
 * payments as transferred out. On the first request, Page_Load resolves the company ID and stores
 * it in txtnCompanyID. PageRefresh then binds the cascading project, region, building, unit and
 * house-type lists, the fund types and the sale actors, and only after that calls HouseBind.
 * HouseBind depends on that order because it parses every list's SelectedItem. Each grid bind or
 * selection change refreshes the house labels, the customer grid, the contract labels and the
 * agency-payment form from cells of the selected row. ibtAdd inserts one agency-payment record per
 * checked row and sets that payment's nOutputStatus to 1.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using CALDETEC.Common;

namespace CALDETEC.Web.Sales.BatchTransaction
{
	/// <summary>
	/// BatchAgencyPayment 的摘要说明。
	/// </summary>
	public class BatchAgencyPayment : PageBase
	{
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
		protected System.Web.UI.WebControls.RadioButtonList rblFinishFlag;
		protected System.Web.UI.WebControls.ImageButton ibtSearch;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.CheckBox chkSelectAll;
		protected System.Web.UI.WebControls.DataGrid dgdHouse;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.ImageButton ibtHouseOpen;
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
		protected System.Web.UI.WebControls.DataGrid dgdH2C;
		protected System.Web.UI.WebControls.Panel pnlCustomerData;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.ImageButton ibtContractOpen;
		protected System.Web.UI.WebControls.Label lblContractCode;
		protected System.Web.UI.WebControls.Label lblSaleDate;
		protected System.Web.UI.WebControls.Label lblPaymentName;
		protected System.Web.UI.WebControls.Label lblSaleTotalPrice;
		protected System.Web.UI.WebControls.Label lblDiscount ;
		protected System.Web.UI.WebControls.Label lblMorgatPrecent;
		protected System.Web.UI.WebControls.Label lblMorg;
		protected System.Web.UI.WebControls.Panel pnlContractData;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.TextBox txtFinishDate;
		protected System.Web.UI.WebControls.ImageButton ibtAdd;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		/// <summary>
		/// Holds the company ID chosen in Page_Load across postbacks; PageRefresh parses it back
		/// and uses 0 if the text is not a number.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentTypeItem;
		protected System.Web.UI.WebControls.DropDownList ddlSaleActor;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox Textbox2;
		protected System.Web.UI.WebControls.TextBox txtConfirmBy;
		protected System.Web.UI.WebControls.TextBox txtReason;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
	
		/// <summary>
		/// Setup runs only on the first request; later postbacks rely on the controls' view state
		/// and the handlers wired in InitializeComponent.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				// The request parameter is used only when the session has no company ID and the
				// parameter is present; in every other case the session value is parsed.
				int nCmpID = 0;
				//解决无法外网无法打开的问题。在最初就应该取得D.
				if (Session["nCompanyID"]==null && Request.Params["nCompanyID"]!=null)
					nCmpID = int.Parse(Request.Params["nCompanyID"].ToString());
				else
					nCmpID = int.Parse( Session["nCompanyID"].ToString());

				txtnCompanyID.Text = nCmpID.ToString();
				PageRefresh();
			}
		}

		#region Web Form Designer generated code
		/// <summary>
		/// Handlers are wired before base.OnInit, and CALDETEC_PageInit then runs with the page
		/// itself.
		/// </summary>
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

		/// <summary>
		/// Binds every filter list and then loads the grid. The order matters: each step reads
		/// selections that the earlier steps created.
		/// </summary>
		private void PageRefresh()
		{
			int nCmpID = 0;
			try{nCmpID = int.Parse(this.txtnCompanyID.Text);}
			catch{}


			string[] Fields=new string[2];
			Fields[0]="nProjectID";
			Fields[1]="sProjectName";
			string sParamName="nCompanyID";
			// The value carries its own comparison operator, so company 5 becomes the filter text
			// " = 5" on nCompanyID.
			string sParamValue=" = " + nCmpID.ToString() ;
			RealtyProjectsDB myPro=new RealtyProjectsDB();
			RealtyProjectsDetail[] myObjectInfo = myPro.GetRealtyProjectsInfo(Fields,sParamName,sParamValue);

			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(myObjectInfo,typeof(CALDETEC.Common.Data.RealtyProjectsDetail));

			ddlProject.DataSource = dt;
			ddlProject.DataValueField = "nProjectID";
			ddlProject.DataTextField = "sProjectName";
			ddlProject.DataBind();
			// Fills the region and house-type lists and resets building and unit to the single
			// "所有" entry. The lists must exist before HouseBind parses their selected values.
			ProjectSelect();

			BindPaymentType();
			ddlSaleActorBind(nGetProjectID());
			HouseBind();
		}

		/// <summary>
		/// Binds users whose nProjectID matches the given project and whose nSystemRole is 1, then
		/// preselects the logged-in user. Role-1 users get a locked list. The chosen value is
		/// published in Session["SelectOperatorID"]. The method always returns 0.
		/// </summary>
		private int ddlSaleActorBind(int nProjectID)
		{
			string[] sQueryContent=new string[2];
			sQueryContent[0]="nUserID";
			sQueryContent[1]="sUserName";
			string[] sParamName=new string[2];
			sParamName[0]="nProjectID";
			sParamName[1]="nSystemRole";
			string[] sParamValue=new string[2];
			sParamValue[0]="=" + nProjectID.ToString();
			sParamValue[1]="=1";
			Role2UserDB objRole2UserDB  =   new Role2UserDB();
			CALDETEC.Common.Data.UserAndRoleDetail[] arrSalesInfo   =  objRole2UserDB.rGetUserRole(sQueryContent, sParamName, sParamValue);
			DataTable dt = new DataTable();
			// On a null or empty result the list is not rebound and keeps whatever items it
			// already had.
			if ( arrSalesInfo!=null && arrSalesInfo.Length>0)
			{
				dt  = ArraryToDataTable.rConvertArraryToDataTable(arrSalesInfo, typeof(CALDETEC.Common.Data.UserAndRoleDetail));
				ddlSaleActor.DataSource =   dt;
				ddlSaleActor.DataBind();
			}
			string sSelectedValue   =   "-1";
			int nSystemRole = int.Parse(Session["nSystemRole"].ToString());		//角色，1为销售人员，2为非销售人员
			// The "-1" start value is replaced at once, so the matching below always looks for the
			// session's nUserID.
			sSelectedValue          =   Session["nUserID"].ToString();
			if (arrSalesInfo!=null)
			{
				for(int i=0;i<this.ddlSaleActor.Items.Count;i++)
				{
					if (ddlSaleActor.Items[i].Value.ToString() == sSelectedValue)
					{
						// Clearing the selection first leaves the matched item as the only
						// selected one.
						this.ddlSaleActor.SelectedIndex = -1;
						this.ddlSaleActor.SelectedIndex = i;
						break;
					}
				}
			}
			if  (nSystemRole == 1 && arrSalesInfo!=null)                      //一般销售人员不能让其修改选择销售人员
				this.ddlSaleActor.Enabled  =    false;

			// With no query result, a "=所有=" entry is added whose value is the current user's ID,
			// so choosing it still saves that ID as nUserID.
			if (arrSalesInfo==null)
			{
				this.ddlSaleActor.Items.Insert(0,new ListItem("=所有=",sSelectedValue));
				if ( this.ddlSaleActor.SelectedIndex == -1 )
					this.ddlSaleActor.SelectedIndex =   0;
			}

			Session["SelectOperatorID"] =   this.ddlSaleActor.SelectedItem.Value.ToString() ;
			return 0;
		}

		/// <summary>
		/// Queries the agency-payment rows for the current filters and binds them to dgdHouse. It
		/// then repositions the selection and refreshes all the detail areas. Optional filters fall
		/// back when their input cannot be parsed: finish flag 0, house type -1, area -1, payment
		/// type -1. -1 is the value given to each "所有" entry.
		/// </summary>
		private void HouseBind()
		{
			ProductBaseDetail myProduct     =   new ProductBaseDetail();
			myProduct.nProjectID            =   int.Parse(ddlProject.SelectedItem.Value);
			myProduct.nBuildingRegionID     =   int.Parse(ddlRegion.SelectedItem.Value);
			myProduct.nBuildingID           =   int.Parse(ddlBuilding.SelectedItem.Value);
			myProduct.nBuildingUnitID       =   int.Parse(ddlUnit.SelectedItem.Value);
			int iFinishFlag =   0;
			try
			{
				iFinishFlag =   int.Parse(rblFinishFlag.SelectedItem.Value);
			}
			catch{}
			int iHouseTypeID    =   -1;
			try
			{
				iHouseTypeID =   int.Parse(ddlHouseType.SelectedItem.Value);
			}
			catch{}
			decimal decBuildArea          =   -1;
			try
			{
				// An empty or non-numeric area, such as "abc", makes decimal.Parse throw, so
				// decBuildArea stays -1.
				decBuildArea  =   decimal.Parse(txtSaleArea.Text);
			}
			catch{}
			string sCustomerName    =   this.txtsCustomerName.Text;
			int nPaymentType = -1;
			try
			{
				nPaymentType = int.Parse(this.ddlPaymentTypeItem.SelectedItem.Value);
			}
			catch{}

			ProcessDB  myProcess    =   new ProcessDB();
			DataTable dt = myProcess.GetAgencyPaymentHouseInfo(myProduct,iFinishFlag,iHouseTypeID,sCustomerName,decBuildArea,int.Parse(this.ddlPaymentTypeItem.SelectedItem.Value));
			dgdHouse.DataSource  =   dt;
			// The column is added after DataSource is set but before DataBind, so bound columns
			// can show it. Its text depends only on the first radio item: when that item is
			// selected, every row reads "未转出", otherwise "已转出".
			dt.Columns.Add(new DataColumn("sFinishFlag",typeof(string)));
			for(int i   =   0;i<dt.Rows.Count;i++)
			{
				DataRow dr = dt.Rows[i];
				if ( this.rblFinishFlag.Items[0].Selected )
					dr["sFinishFlag"] = "未转出";
				else
					dr["sFinishFlag"] = "已转出";
			}
                dgdHouse.DataBind();
			// After paging or filtering to fewer rows, an old index is pulled back to 0. For
			// example, index 7 on a 3-row page becomes 0. With an empty grid the index is still 0,
			// and the display methods guard their reads with try/catch.
			if ( dgdHouse.SelectedIndex == -1 || dgdHouse.SelectedIndex >= dgdHouse.Items.Count )
			{
				dgdHouse.SelectedIndex   =   0;
			}

			// The transfer button is shown only while untransferred rows (flag 0) are listed.
			if ( iFinishFlag == 0 )
				this.ibtAdd.Visible =   true;
			else
				this.ibtAdd.Visible =   false;

			// These run after the selection is fixed, so all three read the same row.
			DisplayHouseData();
			//显示客户资料
			DisplayData();
			//显示代收费内容
			InitAgencyPayment();
		}

		/// <summary>
		/// The three cascade handlers only rebuild the lists below them; the grid changes only on
		/// search or paging.
		/// </summary>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ProjectSelect();
		}

		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RegionSelect();
		}

		private void ddlBuilding_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BuildingSelect();
		}

		/// <summary>
		/// For a real project, loads its regions and house types, each headed by a "所有" row valued
		/// -1. For project -1, only the region list is reset and the house types keep their
		/// previous items. Building and unit are reset in both cases.
		/// </summary>
		private void ProjectSelect()
		{
			//地区下拉框绑定
			int iProjectID=int.Parse(ddlProject.SelectedItem.Value);
				if (iProjectID != -1)
				{
					//地区下拉框
					string[] Fields=new string[2];
					Fields[0]="nRegionID";
					Fields[1]="sRegionName";
					string sParamName="nProjectID";
					string sParamValue=" = " + iProjectID.ToString() ;
					BuildingRegionsDB myRegion=new BuildingRegionsDB();
					BuildingRegionsDetail[] myObjectInfo = myRegion.GetBuildingRegionsInfo(Fields,sParamName,sParamValue);
		
					DataTable dtRegion = ArraryToDataTable.rConvertArraryToDataTable(myObjectInfo,typeof(CALDETEC.Common.Data.BuildingRegionsDetail));
		
					ddlRegion.DataSource=dtRegion;
					ddlRegion.DataValueField="nRegionID";
					ddlRegion.DataTextField="sRegionName";
		
					// The "all" row is inserted into the table after it is assigned as DataSource;
					// DataBind reads the table afterwards, so the row appears first.
					DataRow drRegion=dtRegion.NewRow();
					drRegion["nRegionID"]="-1";
					drRegion["sRegionName"]="所有";
					dtRegion.Rows.InsertAt(drRegion,0);
					ddlRegion.DataBind();

					//绑定户型
					CALDETEC.Common.Data.HouseTypesDetail[] oHouseTypes  =   new HouseTypesDB().GetHouseTypesInfo("*",
                                                                                                "nProjectID",
                                                                                                "=" + iProjectID.ToString());
					// dtRegion and drRegion are reused here to hold the house types.
					dtRegion  =     ArraryToDataTable.rConvertArraryToDataTable(oHouseTypes, typeof(CALDETEC.Common.Data.HouseTypesDetail));
					ddlHouseType.DataSource =   dtRegion;
					ddlHouseType.DataValueField =   "nHouseTypeID";
					ddlHouseType.DataTextField  =   "sHouseTypeCode";
					drRegion                =   dtRegion.NewRow();
					drRegion["nHouseTypeID"]  =   "-1";
					drRegion["sHouseTypeCode"]=   "所有";
					dtRegion.Rows.InsertAt(drRegion,0);
					ddlHouseType.DataBind();
				}
				else
				{
					ddlRegion.Items.Clear();
					ddlRegion.Items.Add("所有");
					ddlRegion.Items[0].Value="-1";
				}
				//绑定楼栋下拉框
				ddlBuilding.Items.Clear();
				ddlBuilding.Items.Add("所有");
				ddlBuilding.Items[0].Value="-1";
			//绑定单元下拉框
			ddlUnit.Items.Clear();
			ddlUnit.Items.Add("所有");
			ddlUnit.Items[0].Value="-1";
		}

		/// <summary>
		/// Loads the selected region's buildings with a leading "所有" (-1) entry, or resets the
		/// building list for -1. The unit list is always reset because it depended on the old
		/// building.
		/// </summary>
		private void RegionSelect()
		{
			int iRegionID=int.Parse(ddlRegion.SelectedItem.Value);
			if(iRegionID!=-1)
			{
				//地区楼栋
				string[] Fields=new string[2];
				Fields[0]="nBuildingID";
				Fields[1]="sBuildingName";
				string sParamName="nRegionID";
				string sParamValue=" = " + iRegionID.ToString() ;
				BuildingsDB myBuildingsDB=new BuildingsDB();
				BuildingsDetail[] myObjectInfo = myBuildingsDB.GetBuildingsInfo(Fields,sParamName,sParamValue);
		
				DataTable dtBuilding = ArraryToDataTable.rConvertArraryToDataTable(myObjectInfo,typeof(CALDETEC.Common.Data.BuildingsDetail));
		
				ddlBuilding.DataSource = dtBuilding;
				ddlBuilding.DataValueField = "nBuildingID";
				ddlBuilding.DataTextField = "sBuildingName";
		
				DataRow drBuilding=dtBuilding.NewRow();
				drBuilding["nBuildingID"]="-1";
				drBuilding["sBuildingName"]="所有";
				dtBuilding.Rows.InsertAt(drBuilding,0);
				ddlBuilding.DataBind();
			}
			else
			{
				ddlBuilding.Items.Clear();
				ddlBuilding.Items.Add("所有");
				ddlBuilding.Items[0].Value="-1";
			}
			//绑定单元下拉框
			ddlUnit.Items.Clear();
			ddlUnit.Items.Add("所有");
			ddlUnit.Items[0].Value="-1";
		}

		/// <summary>
		/// Loads the building's units keyed by nUnitSN with a leading "所有" entry. When
		/// GetBuildingUnit returns null, the unit list is left as it was.
		/// </summary>
		private void BuildingSelect()
		{
			int iBuildingID=int.Parse(ddlBuilding.SelectedItem.Value);
			if(iBuildingID!=-1)
			{
				//单元
				CALDETEC.Common.Data.UnitDetail[] arrUnit    =   new BuildingsDB().GetBuildingUnit(iBuildingID);
				if(arrUnit!=null)
				{
					DataTable dt    =   ArraryToDataTable.rConvertArraryToDataTable(arrUnit,typeof(CALDETEC.Common.Data.UnitDetail));
					ddlUnit.DataSource      =   dt;
					ddlUnit.DataValueField  =   "nUnitSN";
					ddlUnit.DataTextField   =   "sUnitName";
					DataRow dr  =   dt.NewRow();
					dr["nUnitSN"]   =   "-1";
					dr["sUnitName"] =   "所有";
					dt.Rows.InsertAt(dr,0);
					ddlUnit.DataBind();
				}                
			}
			else
			{
				ddlUnit.Items.Clear();
				ddlUnit.Items.Add("所有");
				ddlUnit.Items[0].Value  =   "-1";
			}
		}



		/// <summary>
		/// Toggles the house panel and swaps the button image: tan-08 while shown, tan-07 while
		/// hidden.
		/// </summary>
		private void ibtHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlHouseData.Visible = !this.pnlHouseData.Visible;
			if ( this.pnlHouseData.Visible )
				this.ibtHouseOpen.ImageUrl = "../../Images/tan-08.gif";
			else
				this.ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
		}

		private void ibtCustomerOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlCustomerData.Visible = !this.pnlCustomerData.Visible;
			// The customer grid's visibility follows its panel.
			this.dgdH2C.Visible = this.pnlCustomerData.Visible ;
			if ( this.pnlCustomerData.Visible )
				this.ibtCustomerOpen.ImageUrl = "../../Images/tan-08.gif";
			else
				this.ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
		}

		private void ibtContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlContractData.Visible = !this.pnlContractData.Visible;
			if ( this.pnlContractData.Visible )
				this.ibtContractOpen.ImageUrl = "../../Images/tan-08.gif";
			else
				this.ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
		}

		/// <summary>
		/// Requeries with the current filters while keeping the current page index.
		/// </summary>
		private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			HouseBind();
		}

		/// <summary>
		/// Refreshes only the detail areas from the newly selected row, without requerying the
		/// grid.
		/// </summary>
		private void dgdHouse_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DisplayHouseData();
			//显示客户资料
			DisplayData();
			//显示代收费内容
			InitAgencyPayment();
		}

		/// <summary>
		/// Walks only the rows of the current grid page. For each checked row it reads the payment
		/// ID from cell 3 and saves it separately. BatchAgencyPaymentSave catches its own
		/// exceptions, so a failing row shows an alert and the loop moves on to the next row.
		/// </summary>
		private void ibtAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			for(int i= 0 ; i< dgdHouse.Items.Count ; i++)
			{
				if(((CheckBox)(dgdHouse.Items[i].Cells[1].FindControl("chkSelect"))).Checked == true )
				{
					int iPaymentID = int.Parse(dgdHouse.Items[i].Cells[3].Text);
					BatchAgencyPaymentSave(iPaymentID);
				}
			}
		}

		/// <summary>
		/// Every saved row gets the same form values: finish date, sale actor, confirm-by, reason
		/// and remark. The method inserts the agency-payment record and then sets the payment's
		/// nOutputStatus to 1. Errors surface only as alert scripts written into the response.
		/// </summary>
		private void BatchAgencyPaymentSave(int nPaymentID)
		{
			try
			{
				int myError=0;
				OperatorDetail myOper=new OperatorDetail();
				myOper = rOperatorDetail;

				CALDETEC.Common.Data.AgencyPaymentDetail myObjectInfo = new AgencyPaymentDetail();
				try
				{
					// The date is parsed before any insert. A bad date, such as "abc", throws
					// before anything is written for that row.
					myObjectInfo.dtCreateDate=DateTime.Parse(txtFinishDate.Text.Trim());
					myObjectInfo.nPaymentID=nPaymentID;
					myObjectInfo.nUserID=int.Parse(this.ddlSaleActor.SelectedItem.Value);
					myObjectInfo.sConfirmBy = txtConfirmBy.Text;
					myObjectInfo.sReason = txtReason.Text;
					myObjectInfo.sRemark = txtRemark.Text;

					myError = new AgencyPaymentDB().nInsertAgencyPayment(myObjectInfo);

					//修改首期款的是否被转出
					PaymentsDB myPayment = new PaymentsDB();
					PaymentsDetail paymentsDetailInfo = myPayment.GetPaymentsInfo(nPaymentID);
					paymentsDetailInfo.nOutputStatus = 1;
					myError = myPayment.nUpdatePayments(paymentsDetailInfo);
				}
				catch(Exception Err)
				{
					// The failure is logged at level 4 and rethrown, so the outer catch shows the
					// generic alert.
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(4,"BatchAgencyPaymentSave","批量代收费转出（修改收款表中的是否导出OutputStatus）",Err.Message.ToString());
					throw;
				}

				// A nonzero return code is looked up in ErrorInformations, and its description is
				// shown in a script alert.
				if ( myError!=0 )
				{
					ErrorInformationsDetail  errInfo=new ErrorInformationsDB().GetErrorInformationsInfo(myError);
					string Temp = "<script language= javascript>alert('操作数据库错误：" + errInfo.sErrorDescription +"');</script>" ;
					Response.Write(Temp);
				}
			}
			catch
			{
				// Every exception, including the one rethrown above, ends in this generic alert.
				string Temp = "<script language= javascript>alert('操作数据库错误！--修改错误');</script>" ;
				Response.Write(Temp);
			}
		}

		private void dgdHouse_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// HouseBind then pulls the selected index back into range for the new page.
			dgdHouse.CurrentPageIndex   =   e.NewPageIndex;
			HouseBind();
		}

		/// <summary>
		/// Reads the house ID from cell 0 of the selected row. With no selected row or non-numeric
		/// text, nHouseID stays 0 and the labels are cleared. txtHouseID changes only when the
		/// parse succeeds. When GetHousesInfo returns null, the labels keep their earlier values.
		/// </summary>
		private void DisplayHouseData()
		{
			int nHouseID = 0;
			try{nHouseID = int.Parse(this.dgdHouse.SelectedItem.Cells[0].Text);
				txtHouseID.Text=nHouseID.ToString();
			}catch{}

			if (nHouseID != 0)
			{

				CALDETEC.Common.Data.HousesDetail InfoHouse=new HousesDB().GetHousesInfo(nHouseID);
				if(InfoHouse != null)
				{
					txtHouseCode.Text=InfoHouse.sHouseCode;
					txtHouseType.Text=InfoHouse.sHouseTypeName;
					// "n2" gives two decimals with group separators, so 1234.5 shows as "1,234.50"
					// under an en-US culture.
					txtBuildArea.Text=InfoHouse.dlBuildArea.ToString("n2");
					txtPublicArea.Text=InfoHouse.dlPublicArea.ToString("n2");
					txtUnitPrice.Text=InfoHouse.dlUnitPrice.ToString("n2");
					txtUseArea.Text=InfoHouse.dlUseArea.ToString("n2");
					txtGardenArea.Text=InfoHouse.dlGardenArea.ToString("n2");
					txtClosed.Text=InfoHouse.dlTerraceArea.ToString("n2");
					txtTotalPrices.Text=InfoHouse.dlTotalPrices.ToString("n2");
				}
			}
			else
			{
				txtHouseCode.Text="";
				txtHouseType.Text="";
				txtBuildArea.Text="";
				txtPublicArea.Text="";
				txtUnitPrice.Text="";
				txtUseArea.Text="";
				txtGardenArea.Text="";
				txtClosed.Text="";
				txtTotalPrices.Text="";
			}    


		}

		/// <summary>
		/// Reads the contract ID from cell 2 of the selected row, or uses 0. It builds a
		/// four-column customer table from the contract's House2Customer links and fetches each
		/// customer individually. It then fills the contract labels, or clears them when the ID is
		/// 0.
		/// </summary>
		private void DisplayData()
		{
			int nContractID = 0;
			try{nContractID = int.Parse(this.dgdHouse.SelectedItem.Cells[2].Text);
				txtContractID.Text=nContractID.ToString();
			}catch{}

			//客户资料
			string[] sQueryContent=new string[1];
			string[] sParamName=new string[1];
			string[] sParamValue=new string[1];
			sQueryContent[0]="*";
			sParamName[0]="nContractID";
			// The filter string carries its own operator, so contract 42 gives "=42".
			sParamValue[0]="="+nContractID;

			DataTable dt=new DataTable();
			DataRow dr=null;

			CALDETEC.Common.Data.CustomersDetail myCustomerInfo = null;

			dt.Columns.Add(new DataColumn("nCustomerID",typeof(int)));
			dt.Columns.Add(new DataColumn("sName",typeof(string)));
			dt.Columns.Add(new DataColumn("sFirstTelephone",typeof(string)));
			dt.Columns.Add(new DataColumn("sRegisteredAddress",typeof(string)));

			CALDETEC.Common.Data.House2CustomerDetail[] arrH2CInfo = null;
			if ( nContractID != 0 )
				arrH2CInfo= new House2CustomerDB().GetHouse2CustomerInfo(sQueryContent,sParamName,sParamValue);	//客户信息

			// With no links (or ID 0) the call is logged at level 0, and the empty table is still
			// bound so the grid clears.
			if ( arrH2CInfo == null )
			{
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,
									"(查询H2C 资料不存在)",
									"DisplayH2C",
									"sQueryContent="+ sQueryContent + ", sParamName=" + sParamName + ", sParamValue=" + sParamValue + "");
			}
			else
			{
				for(int i=0;i<arrH2CInfo.Length;i++)
				{
					dr=dt.NewRow();
					dr["nCustomerID"]=arrH2CInfo[i].nCustomerID;
					myCustomerInfo = new CustomersDB().GetCustomersInfo(arrH2CInfo[i].nCustomerID);
					dr["sName"]=myCustomerInfo.sName;
					dr["sFirstTelephone"]=myCustomerInfo.sFirstTelephone;
					dr["sRegisteredAddress"]=myCustomerInfo.sRegisteredAddress;
					// i always equals the current row count here, so InsertAt keeps the link
					// order.
					dt.Rows.InsertAt(dr,i);
				}
			}
			//将数据绑定到页面
			dgdH2C.DataSource=dt;
			dgdH2C.DataBind();

			//绑定销售资料
			if(nContractID!=0)
			{
				CALDETEC.Common.Data.ContractsDetail myContract = new  ContractsDB().GetContractsInfo(nContractID);
				if ( myContract != null )
				{
					lblContractCode.Text=myContract.sContractNo;
					// A discount below 1 is treated as a fraction and scaled, so 0.95 shows
					// "95.00". A discount of 95 is shown unchanged as "95.00".
					if (myContract.dlDiscount < 1)
						lblDiscount.Text=(myContract.dlDiscount*100).ToString("n2");
					else
						lblDiscount.Text=myContract.dlDiscount.ToString("n2");
					lblMorg.Text=myContract.dlTakeMoney.ToString("n2");
					lblPaymentName.Text=myContract.sPaymentMethod;
					lblSaleDate.Text=myContract.dtSalesTime.ToString("d");
					lblSaleTotalPrice.Text=myContract.dlSaleTotalPrices.ToString("n2");
					// The take ratio is always scaled, so 0.7 shows "70.00".
					lblMorgatPrecent.Text=(myContract.dlTakeRatio*100).ToString("n2");
				}

			
			}
			else
			{
				lblContractCode.Text="";
				lblDiscount.Text="";
				lblDiscount.Text="";
				lblMorg.Text="";
				lblPaymentName.Text="";
				lblSaleDate.Text="";
				lblSaleTotalPrice.Text="";
				lblMorgatPrecent.Text="";
			}
		}

		/// <summary>
		/// Fills the transfer form from the selected row. The row counts as transferred when cell 6
		/// holds the same "已转出" text HouseBind writes into sFinishFlag. For a transferred row, the
		/// form loads its saved agency-payment record for the payment ID in cell 3. Otherwise, or
		/// when the grid is empty, it resets to today's date and blank text. Exceptions are
		/// swallowed and the form keeps its prior values.
		/// </summary>
		private void InitAgencyPayment()
		{
		
			if(dgdHouse.Items.Count > 0)
			{
				try
				{
					if(this.dgdHouse.SelectedItem.Cells[6].Text =="已转出")
					{
						CALDETEC.Common.Data.AgencyPaymentDetail[] myaryAgency = new AgencyPaymentDB().GetAgencyPaymentInfo("*", "nPaymentID", "= " + this.dgdHouse.SelectedItem.Cells[3].Text);
						if(myaryAgency !=null)
						{
							// Only the first record returned for the payment is shown.
							this.txtFinishDate.Text = myaryAgency[0].dtCreateDate.ToShortDateString();
							this.txtReason.Text = myaryAgency[0].sReason;
							this.txtRemark.Text = myaryAgency[0].sRemark;
							this.txtConfirmBy.Text = myaryAgency[0].sConfirmBy;
							this.ddlSelected(this.ddlSaleActor, myaryAgency[0].nUserID.ToString());
						}
					}
					else
					{
						this.txtFinishDate.Text = DateTime.Now.ToShortDateString();
						this.txtReason.Text = "";
						this.txtConfirmBy.Text = "";
						this.txtRemark.Text = "";

					}
				}
				catch
				{

				}
          
			}
			else
			{
				this.txtFinishDate.Text = DateTime.Now.ToShortDateString();
				this.txtReason.Text = "";
				this.txtConfirmBy.Text = "";
				this.txtRemark.Text = "";

			}
		}
		/// <summary>
		/// Selects the first item whose value equals ID. An empty ID or no match leaves the current
		/// selection unchanged.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject , string ID)
		{
			if( ID !=  "")
			{
				for (int i=0 ; i < ddlObject.Items.Count ; i++)
				{
					if (ID == ddlObject.Items[i].Value.ToString())
					{
						// Clearing first avoids two selected items, which DropDownList rejects
						// when rendering.
						ddlObject.SelectedIndex = -1;
						ddlObject.Items[i].Selected = true;
						break;
					}
				}
			}
          
		}

		/// <summary>
		/// Applies the header box's state to the row checkboxes on the current grid page only.
		/// </summary>
		private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			bool bChecked = chkSelectAll.Checked;
			for(int i=0 ; i <  dgdHouse.Items.Count ; i++)
			{
				((CheckBox)(dgdHouse.Items[i].Cells[1].FindControl("chkSelect"))).Checked = bChecked ;
			}
		}

		/// <summary>
		/// Binds the agency fund types for nGetCompanyID() with a leading "-所有-" entry valued -1,
		/// which HouseBind reads as the payment-type filter.
		/// </summary>
		private void BindPaymentType()
		{
			//取币种
			FundTypesDetail[] arrFundTypes = new FundTypesMng().rGetFundTypesInfoForAgency(nGetCompanyID());
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(arrFundTypes,typeof(FundTypesDetail));
			this.ddlPaymentTypeItem.DataTextField="sFundTypeName";
			this.ddlPaymentTypeItem.DataValueField="nFundTypeID";

			DataRow drCurrencyBlank = dt.NewRow();
			drCurrencyBlank["sFundTypeName"] = "-所有-";
			drCurrencyBlank["nFundTypeID"] = "-1";
			// Inserted before DataBind so the "all" entry comes first.
			dt.Rows.InsertAt(drCurrencyBlank,0);
			this.ddlPaymentTypeItem.DataSource = dt;
               
			this.ddlPaymentTypeItem.DataBind();
		}
	}
}
