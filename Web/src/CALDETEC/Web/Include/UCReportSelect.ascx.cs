/*
 * Implements a cascading report filter with company, project, region, building, unit and floor
 * drop-downs, plus house number, customer name and two date ranges. A host page calls
 * ddlProjectBind, which binds and selects the company and then fills each lower list in turn:
 * project, region, building, then unit and floor. Each SelectedIndexChanged handler repeats that
 * chain from the list that changed downward. Below project, every list begins with a "所有" row
 * valued -1. After a postback the host calls GetValue to copy the selections into the public
 * fields, and GetBeginSaleDate to read the optional sale-date pair.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace CALDETEC.Web.Include
{
	/// <summary>
	///		UCReportSelect 的摘要说明。
	/// </summary>
	public abstract class UCReportSelect : System.Web.UI.UserControl
	{
		//以下是UCReportSelect的属性
		public int nProjectID;//项目ID
		/// <summary>
		/// Filled only by GetValue; for region, building, floor and unit a value of -1 means the
		/// inserted "所有" row was selected.
		/// </summary>
		public int nRegionID;//区域ID
		public int nBuildingID;//楼宇ID
		public int nFloor;//楼层
		public int nUnit;//单元号
		public string sHouseCode;//房号
		public string sCustomerName;//客户名称
		/// <summary>
		/// GetValue overwrites these only when the text box passes IfStrtoDateTime, so an
		/// unparsable entry leaves the previous value, initially 1900/1/1, which is the same value
		/// GetBeginSaleDate returns for a blank box.
		/// </summary>
		public DateTime dtBeginDate = Convert.ToDateTime("1900/1/1");//查询开始日期
		public DateTime dtEndDate =	Convert.ToDateTime("1900/1/1");//查询结束日期

		protected System.Web.UI.WebControls.Label lblProject;
		protected System.Web.UI.WebControls.DropDownList ddlProject;
		protected System.Web.UI.WebControls.Label lblRegion;
		protected System.Web.UI.WebControls.DropDownList ddlRegion;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.DropDownList ddlBuilding;
		protected System.Web.UI.WebControls.Label lblUnit;
		protected System.Web.UI.WebControls.DropDownList ddlUnit;
		protected System.Web.UI.WebControls.Label lblFloor;
		protected System.Web.UI.WebControls.DropDownList ddlFloor;
		protected System.Web.UI.WebControls.Label lblHouseNo;
		protected System.Web.UI.WebControls.TextBox txtHouseNO;
		protected System.Web.UI.WebControls.Label lblCustomerName;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.Label lblStatContact;//统计口径
		protected System.Web.UI.WebControls.TextBox txtdtBeginDate;//查询开始日期
		/// <summary>
		/// Public, unlike the other controls, so a page hosting this control can reach the buttons
		/// directly, for instance to attach its own Click handlers.
		/// </summary>
		public System.Web.UI.WebControls.ImageButton ibtGO;
		public System.Web.UI.WebControls.ImageButton ibtConcertToExcel;//转换成Excel
		protected System.Web.UI.WebControls.TextBox txtdtEndDate;//查询结束日期
		protected System.Web.UI.WebControls.ValidationSummary vdsSaleStat;//校验输入内容
		protected System.Web.UI.WebControls.RangeValidator rgvBeginDate;//校验开始时间
		protected System.Web.UI.WebControls.RangeValidator rgvEndDate;//校验结束时间
		protected System.Web.UI.WebControls.TextBox txtBeginSaleEndDate;
		protected System.Web.UI.WebControls.TextBox txtBeginSaleStartDate;
		protected System.Web.UI.WebControls.Label lblSaleDate;
		protected System.Web.UI.WebControls.Label lblTo;
		protected System.Web.UI.WebControls.Label lblCompany;
		protected System.Web.UI.WebControls.DropDownList ddlCompany;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		/// <summary>
		/// 对网页的系统事件进行处理过程
		/// </summary>
		/// <param name="sender">被触发网页对象</param>
		/// <param name="e">发生的系统事件</param>
		private void Page_Load(object sender, System.EventArgs e)
		{

		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN 所需的构造函数调用。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlCompany.SelectedIndexChanged += new System.EventHandler(this.ddlCompany_SelectedIndexChanged);
			this.ddlProject.SelectedIndexChanged += new System.EventHandler(this.ddlProject_SelectedIndexChanged);
			this.ddlRegion.SelectedIndexChanged += new System.EventHandler(this.ddlRegion_SelectedIndexChanged);
			this.ddlBuilding.SelectedIndexChanged += new System.EventHandler(this.ddlBuilding_SelectedIndexChanged);
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}


		/// <summary>
		/// 根据传入的对象设置开始时间和结束时间是否可见
		/// </summary>
		/// <param name="visible"></param>
		public void SetBeginSaleDateVisible(bool visible)
		{
			// Shows or hides the sale-date boxes together with their two labels; GetBeginSaleDate
			// reads the boxes whether or not they are visible.
			txtBeginSaleEndDate.Visible=visible;
			txtBeginSaleStartDate.Visible=visible;
			lblSaleDate.Visible=visible;
			lblTo.Visible=visible;
		}

		/// <summary>
		/// Both ref arguments are always assigned: a box that is blank or fails IfStrtoDateTime
		/// yields 1900-1-1, so the caller gets that date rather than an exception for missing
		/// input.
		/// </summary>
		public void GetBeginSaleDate(ref DateTime start,ref DateTime End)
		{
			if (this.txtBeginSaleStartDate.Text.Trim()!="" && new CALDETEC.Web.Toolkit.CheckData().IfStrtoDateTime(this.txtBeginSaleStartDate.Text) == true)
				start=DateTime.Parse(this.txtBeginSaleStartDate.Text);
			else
				start=DateTime.Parse("1900-1-1");
			if (this.txtBeginSaleEndDate.Text.Trim()!="" && new CALDETEC.Web.Toolkit.CheckData().IfStrtoDateTime(this.txtBeginSaleEndDate.Text) == true)
				End=DateTime.Parse(this.txtBeginSaleEndDate.Text);
			else
				End=DateTime.Parse("1900-1-1");
		}

		/// <summary>
		///  绑定公司DropDownList
		/// </summary>
		/// <param name="nCompanyID">公司ID</param>
		public void ddlCompanyBind(int nCompanyID)
		{
			// GetCompanies is keyed by the given ID; when it yields no rows, one row built from
			// GetCompaniesInfo for that same ID is inserted, so the list always shows at least the
			// requested company and ddlSelected can find it.
			DataTable dtblProject=new CALDETEC.DataAccess.
				CompaniesDB().GetCompanies(nCompanyID);
			//如果没有记录（带*记录）可以插入一条空记录
			if (dtblProject.Rows.Count==0)
			{
				//先根据nCompanyID查询
				CALDETEC.Common.Data.CompaniesDetail compInfo=new CALDETEC.DataAccess.CompaniesDB().GetCompaniesInfo(nCompanyID);

				DataRow dr=dtblProject.NewRow();
				dr["CompanyID"]=nCompanyID.ToString();
				dr["CompanyName"]=compInfo.sCompanyName;
				dtblProject.Rows.InsertAt(dr,0);
			}

			ddlCompany.DataValueField="CompanyID";
			ddlCompany.DataTextField="CompanyName";
			ddlCompany.DataSource=dtblProject;
			ddlCompany.DataBind();
			ddlCompany.Visible=true;
			lblCompany.Visible=true;
			//根据角色决定公司下拉框是否可用
			int roleID=0;
			try
			{
				// The role comes from Session["nSystemRole"]; a missing or non-numeric value is
				// caught and roleID stays 0, which falls into the disabled group below.
				roleID=int.Parse(Session["nSystemRole"].ToString());
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,roleID.ToString());
			}
			catch
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,roleID.ToString());
			}
			// For roles 0 to 4 and 11 the company list is greyed out, so the user stays on the
			// bound company; any other role may switch companies, which fires
			// ddlCompany_SelectedIndexChanged.
			switch(roleID)
			{
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 11:
					ddlCompany.Enabled=false;
					break;
				default:
					ddlCompany.Enabled=true;
					break;
			}

		}

		/// <summary>
		///  绑定项目DropDownList
		/// </summary>
		/// <param name="nCompanyID">公司ID</param>
		public void ddlProjectBind(int nCompanyID)
		{
			//如果没有公司ID，可以去session里找
			if (nCompanyID<=0)
			{
				// With no positive ID passed in, the session value is used; if that is missing or
				// not a number, the method returns without binding any list, leaving every
				// drop-down as it was.
				try
				{
					nCompanyID=int.Parse(Session["nCompanyID"].ToString());
				}
				catch
				{
					return;
				}
			}

			//绑定公司
			this.ddlCompanyBind(nCompanyID);
			// Selects the matching company; SelectedIndex is checked before SelectedItem is read,
			// so projects are bound only when a selection exists.
			ddlSelected(ddlCompany,nCompanyID.ToString());
			if (ddlCompany.SelectedIndex!=-1)
				this.ddlProjectBindForThis(int.Parse(ddlCompany.SelectedItem.Value));
		}
		private void ddlProjectBindForThis(int nCompanyID)
		{
			// Binding projects also resets both query-date boxes to today, so each company change
			// discards dates the user typed.
			txtdtBeginDate.Text=System.DateTime.Today.Date.ToShortDateString();
			txtdtEndDate.Text=System.DateTime.Today.Date.ToShortDateString();
			//Session里的角色ID
			int roleID=0;
			try
			{
				// This reads Session["nRoleID"], a different key from the Session["nSystemRole"]
				// read in ddlCompanyBind; on failure roleID stays 0 and is still passed to
				// GetProjects.
				roleID=int.Parse(Session["nRoleID"].ToString());
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,roleID.ToString());
			}
			catch
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,roleID.ToString());
			}
			DataTable dtblProject=new CALDETEC.DataAccess.
				RealtyProjectsDB().GetProjects(nCompanyID,roleID);
			//如果没有记录（带*记录）可以插入一条空记录
			if (dtblProject.Rows.Count==0)
			{
				// An empty result gets a placeholder row with ProjectID "0"; since the session
				// default below is also "0", that row is selected and regions are bound for
				// project 0.
				DataRow dr=dtblProject.NewRow();
				dr["ProjectID"]="0";
				dr["ProjectName"]="没有项目";
				dtblProject.Rows.InsertAt(dr,0);
			}

			ddlProject.DataValueField="ProjectID";
			ddlProject.DataTextField="ProjectName";
			ddlProject.DataSource=dtblProject;
			ddlProject.DataBind();
			string project="0";
			//从Session里读取项目ID
			if (Session["nProjectID"]!=null)
				project=Session["nProjectID"].ToString();
			// Marks every item whose value equals the session project ID; when none matches, the
			// list keeps its default first item, and because the list always holds at least one
			// row, SelectedItem below is present.
			for (int i=0;i<this.ddlProject.Items.Count;i++)
			{
				if (this.ddlProject.Items[i].Value==project)
					this.ddlProject.Items[i].Selected=true;
			}
			//选中项目后再绑定区域
			ddlRegionBind(int.Parse(ddlProject.SelectedItem.Value));
		}

		/// <summary>
		/// ddlSelected是对DropDownList使用中进行Web控制的方法
		/// </summary>
		/// <param name="ddlObject"> 为DropDownList对象</param>
		/// <param name="ID"> 为需要绑定到DropDownList上的数值</param>
		private void ddlSelected(DropDownList ddlObject, string ID)
		{
			// An empty ID, or an ID with no matching item, leaves the current selection untouched.
			if (ID!="")
			{
				for (int i=0; i<ddlObject.Items.Count; i++)
				{
					if (ID == ddlObject.Items[i].Value.ToString())
					{
						// Clearing the selection first keeps exactly one item marked Selected; a
						// DropDownList refuses to render with several selected items.
						ddlObject.SelectedIndex = -1;
						ddlObject.Items[i].Selected = true;
						break;
					}			
				}
			}
		
		}

		/// <summary>
		/// 根据项目ID绑定到区域设置页面区域列表中
		/// </summary>
		/// <param name="nProjectID">项目ID</param>
		private void ddlRegionBind(int nProjectID)
		{
			// ColumnName lists the columns to return, while sColumn and sConstraint pair a filter
			// column with an operator-and-value string; for project 12 the filter is nProjectID
			// with "=12".
			string[] ColumnName = new string[2];                //需要返回的数据库列
			ColumnName[0] = "nRegionID";
			ColumnName[1] = "sRegionName";

			string[] sColumn = new string[1];  //需要匹配的数据库列
			string[] sConstraint = new string[1]; //需要匹配的参数	
	
			sColumn[0] = "nProjectID";
			sConstraint[0] = "="+nProjectID.ToString();

			CALDETEC.Common.Data.BuildingRegionsDetail[] dtlRegion = new CALDETEC.DataAccess.BuildingRegionsDB().GetBuildingRegionsInfo(ColumnName, sColumn, sConstraint);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"项目设置(房间资料页面层)","ddlRegionBind",dtlRegion,typeof(CALDETEC.Common.Data.BuildingRegionsDetail));
			DataTable dtblTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(dtlRegion,typeof(CALDETEC.Common.Data.BuildingRegionsDetail));

			// The "所有" row with value -1 goes in at index 0 and so becomes the default selection
			// after DataBind, which means the cascade below always starts with region -1, giving
			// buildings the filter "=-1".
			DataRow dr = dtblTable.NewRow();
			dr["nRegionID"] = -1;
			dr["sRegionName"] = "所有";

			dtblTable.Rows.InsertAt(dr,0);

			ddlRegion.DataValueField = "nRegionID";
			ddlRegion.DataTextField = "sRegionName";
			ddlRegion.DataSource = dtblTable;
			ddlRegion.DataBind();
			ddlBuildingBind(int.Parse(ddlRegion.SelectedItem.Value));
		}
		
		/// <summary>
		/// 根据区域ID绑定楼宇
		/// </summary>
		/// <param name="nRegionID">区域ID</param>
		private void ddlBuildingBind(int nRegionID)
		{
			string[] ColumnName = new string[2];                //需要返回的数据库列
			ColumnName[0] = "nBuildingID";
			ColumnName[1] = "sBuildingName";

			string[] sColumn = new string[1];  //需要匹配的数据库列
			string[] sConstraint = new string[1]; //需要匹配的参数	
	
			// Same filter shape as ddlRegionBind, keyed on nRegionID; while the region list is on
			// its "所有" row this is "=-1".
			sColumn[0] = "nRegionID";
			sConstraint[0] = "="+nRegionID.ToString();

			CALDETEC.Common.Data.BuildingsDetail[] Building = new CALDETEC.DataAccess.BuildingsDB().GetBuildingsInfo(ColumnName,sColumn,sConstraint);
	
			DataTable dtblTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(Building,typeof(CALDETEC.Common.Data.BuildingsDetail));

			DataRow dr = dtblTable.NewRow();
			dr["nBuildingID"] = -1;
			dr["sBuildingName"] = "所有";

			dtblTable.Rows.InsertAt(dr,0);

			ddlBuilding.DataValueField = "nBuildingID";
			ddlBuilding.DataTextField = "sBuildingName";
			ddlBuilding.DataSource = dtblTable;
			ddlBuilding.DataBind();
			// The freshly bound list selects its "所有" row, so units and floors are first bound for
			// building -1.
			int nbuildingID=int.Parse(ddlBuilding.SelectedItem.Value);
			ddlUnitBind(nbuildingID);
			ddlFloorBind(nbuildingID);
		}

		private void ddlUnitBind(int nBuildingID)
		{

			CALDETEC.Common.Data.UnitDetail[] unitDetail = new CALDETEC.DataAccess.BuildingsDB().GetBuildingUnit(nBuildingID);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"项目设置(页面层)","ddlUnitBind()返回数据：",unitDetail,typeof(CALDETEC.Common.Data.UnitDetail));
			DataTable dtblTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(unitDetail,typeof(CALDETEC.Common.Data.UnitDetail));
			DataRow dr = dtblTable.NewRow();
			dr = dtblTable.NewRow();
			dr["nUnitSN"] = -1;
			dr["sUnitName"] = "所有";
			dtblTable.Rows.InsertAt(dr,0);
			ddlUnit.DataValueField = "nUnitSN";
			ddlUnit.DataTextField = "sUnitName";
			ddlUnit.DataSource = dtblTable;
			ddlUnit.DataBind();

		}

		private void ddlFloorBind(int nBuildingID)
		{
			CALDETEC.Common.Data.FloorDetail[] floorInfo = new CALDETEC.DataAccess.BuildingsDB().GetBuildingFloor(nBuildingID);
			DataTable dtblTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(floorInfo,typeof(CALDETEC.Common.Data.FloorDetail));
			ddlFloor.DataSource = dtblTable;
			ddlFloor.DataValueField = "nFloorNo";
			ddlFloor.DataTextField = "sFloorName";
			// The placeholder row is inserted after DataSource is assigned but before DataBind, so
			// it still appears first in the list.
			DataRow dr = dtblTable.NewRow();
			dr["nFloorNo"] = -1;
			dr["sFloorName"] = "所有";
			dtblTable.Rows.InsertAt(dr,0);
			ddlFloor.DataBind();

		}

		/// <summary>
		/// 当选择项目的下拉列表变化时所调用的方法
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the project rebinds regions, which in turn rebinds buildings, units and
			// floors, each reset to its "所有" row.
			ddlRegionBind(int.Parse(ddlProject.SelectedItem.Value));
		}
		/// <summary>
		/// 当选择区域的下拉列表变化时所调用的方法
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlRegion_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlBuildingBind(int.Parse(ddlRegion.SelectedItem.Value));
		}
		/// <summary>
		/// 当选择楼宇的下拉列表变化时所调用的方法
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ddlBuilding_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the unit and floor lists depend on the building, so the region and project
			// selections are left as they are.
			int nBuildingID = int.Parse(ddlBuilding.SelectedItem.Value);
			ddlUnitBind(nBuildingID);
			ddlFloorBind(nBuildingID);
		}


		/// <summary>
		/// 获取选择的值
		/// </summary>
		public void GetValue()
		{
			// Expects ddlProjectBind to have filled the lists; once bound, every list holds at
			// least one row, so SelectedItem is present for each.
			nProjectID = int.Parse(ddlProject.SelectedItem.Value);
			nRegionID = int.Parse(ddlRegion.SelectedItem.Value);
			nBuildingID = int.Parse(ddlBuilding.SelectedItem.Value);
			nFloor = int.Parse(this.ddlFloor.SelectedItem.Value);
			nUnit = int.Parse(this.ddlUnit.SelectedItem.Value);
			// House number and customer name are copied as typed, without trimming; empty boxes
			// give empty strings.
			sHouseCode = txtHouseNO.Text;
			sCustomerName = txtCustomerName.Text;
			if ( new CALDETEC.Web.Toolkit.CheckData().IfStrtoDateTime(txtdtBeginDate.Text) == true)
				dtBeginDate = DateTime.Parse(this.txtdtBeginDate.Text);
			if ( new CALDETEC.Web.Toolkit.CheckData().IfStrtoDateTime(txtdtEndDate.Text) == true)
				dtEndDate = DateTime.Parse(this.txtdtEndDate.Text);
		}

		public void SetName(string sName)
		{
			this.lblStatContact.Text = sName;
		}

		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		
		}

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		
		}

		private void ddlCompany_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Switching company rebinds projects for the new company and cascades down, also
			// resetting the date boxes to today; the company list itself is not rebound.
			ddlProjectBindForThis(int.Parse(ddlCompany.SelectedItem.Value));
		}
	}
}
