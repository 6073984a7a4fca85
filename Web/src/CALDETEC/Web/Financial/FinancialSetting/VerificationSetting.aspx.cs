/*
 * Lets a user view and edit the verification code and name stored on a company's houses, parkings
 * and fitment records. On first load it works out the company id, fills the cascading
 * product-type, project, area and floor dropdowns, and binds the grid from the shared dtProduct
 * table. Each dropdown is filled from the current selection of the one above it, and the grid
 * filters on project, floor and product type, so the Init calls must run in that order. Choosing a
 * grid row copies its code and name into the text boxes. Update unlocks those boxes, and Save
 * writes them back through the business managers and rebinds.
 */
namespace CALDETEC.Web.Financial.FinancialSetting
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using CALDETEC.Common;
	using CALDETEC.Common.Data;
	using CALDETEC.Common.Debug;
	using CALDETEC.DataAccess;
	using CALDETEC.BusinessRules;

	/// <summary>
	/// Code-behind for the verification setting page; the protected fields are bound by name to the
	/// server controls declared in the markup.
	/// </summary>
	public class VerificationSetting : PageBase
	{
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblNoRecord;

		protected System.Web.UI.WebControls.DropDownList ddlFloor;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.DropDownList ddlProjectID;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtID;
		protected System.Web.UI.WebControls.TextBox txtVerificationName;
		protected System.Web.UI.WebControls.TextBox txtVerificationCode;
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.DataGrid dgdHouse;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList ddlAreaID;
		protected System.Web.UI.WebControls.DropDownList ddlProductType;
		protected System.Web.UI.WebControls.Label lblCompany;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.ImageButton igbCreateCode;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.UserControl myUCButtonList;
		/// <summary>
		/// Grid source rebuilt on every bind; the Get*Data methods fill columns by position 0 to 5,
		/// so their order must match the column list in dgdHouseBind.
		/// </summary>
		public DataTable dtProduct = new DataTable();

		/// <summary>
		/// The button-list click handlers are attached on every request, before the postback check,
		/// because dynamically added handlers are gone on the next request and the clicks would
		/// otherwise never fire.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListUpdateAndCancel();
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
		
			if(!Page.IsPostBack)
			{
				// Company id precedence: default "1", then the nCompanyID query value, then the
				// session value, which wins last; e.g. query 7 and session 3 give 3.
				txtID.Text = "1";
				if(Request.Params["nCompanyID"]!=null)
					txtID.Text = Request.Params["nCompanyID"].ToString();
				if(Session["nCompanyID"] != null)
					txtID.Text = Session["nCompanyID"].ToString();
				// int.Parse throws on a non-numeric id, so whatever ends up in txtID must be an
				// integer.
				CompaniesDetail company = new CompaniesDB().GetCompaniesInfo(int.Parse(txtID.Text));
				lblCompany.Text = company.sCompanyName;
				// Product type is filled before the grid bind because dgdHouseBind switches on its
				// selected value.
				InitProductType();
				InitProject();
				InitArea();
				InitFloor();
				dgdHouseBind();
				txtState.Text = "";
			}
			
		}	
		

		#region  Public Function
		/// <summary>
		/// Fills the project dropdown with the projects of the current company; the data-layer call
		/// takes the columns to return, the filter column names, and filter texts that begin with
		/// an operator, such as "=1".
		/// </summary>
		private void InitProject()
		{
			string[] strFieldNames= new string[2];
			string[] strFieldTypes= new string[1];
			string[] strFieldValues = new string[1];

			strFieldNames[0] = "nProjectID";
			strFieldNames[1] = "sProjectName";

			strFieldTypes[0] = "nCompanyID";

			strFieldValues[0] = "="+txtID.Text;
			RealtyProjectsDB realtyProjects = new RealtyProjectsDB();
			RealtyProjectsDetail[] realtyProjectss = realtyProjects.GetRealtyProjectsInfo(strFieldNames,strFieldTypes,strFieldValues);
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(realtyProjectss,typeof(RealtyProjectsDetail));
			ddlProjectID.DataSource = dt;
			ddlProjectID.DataValueField="nProjectID";
			ddlProjectID.DataTextField="sProjectName";
			ddlProjectID.DataBind();
		}
		
		/// <summary>
		/// Fills the area dropdown from the project selected in ddlProjectID, so InitProject must
		/// run first.
		/// </summary>
		private void InitArea()
		{
			string[] strFieldNames= new string[2];
			string[] strFieldTypes= new string[1];
			string[] strFieldValues = new string[1];
			strFieldNames[0] = "nRegionID";
			strFieldNames[1] = "sRegionName";
			strFieldTypes[0] = "nProjectID";
			// With no project selected, "= -1" is sent as the filter value instead of a real
			// project id.
			if(ddlProjectID.SelectedIndex >-1)
				strFieldValues[0] ="=" + ddlProjectID.SelectedItem.Value;
			else
				strFieldValues[0] ="= -1";
			BuildingRegionsDB buildingRegions = new BuildingRegionsDB();
			BuildingRegionsDetail[] buildingRegionss		= buildingRegions.GetBuildingRegionsInfo(strFieldNames,strFieldTypes,strFieldValues);
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(buildingRegionss,typeof(BuildingRegionsDetail));
			ddlAreaID.DataSource = dt;
			ddlAreaID.DataValueField="nRegionID";
			ddlAreaID.DataTextField="sRegionName";
			ddlAreaID.DataBind();
		}

		/// <summary>
		/// Fills ddlFloor with buildings of the selected area; its value is nBuildingID, which the
		/// grid loaders later use as their building filter.
		/// </summary>
		private void InitFloor()
		{
			string[] strFieldNames= new string[2];
			string[] strFieldTypes= new string[1];
			string[] strFieldValues = new string[1];
			strFieldNames[0] = "nBuildingID";
			strFieldNames[1] = "sBuildingName";
			strFieldTypes[0] = "nRegionID";
			if(ddlAreaID.SelectedIndex >-1)
				strFieldValues[0] ="=" + ddlAreaID.SelectedItem.Value;
			else
				strFieldValues[0] ="= -1";
			BuildingsDB buildingss = new BuildingsDB();
			BuildingsDetail[] buildings		= buildingss.GetBuildingsInfo(strFieldNames,strFieldTypes,strFieldValues);
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(buildings,typeof(BuildingsDetail));
			ddlFloor.DataSource = dt;
			ddlFloor.DataValueField="nBuildingID";
			ddlFloor.DataTextField="sBuildingName";
			ddlFloor.DataBind();
		}

		/// <summary>
		/// Fills the product-type dropdown from run-time parameter rows whose parameter name is
		/// 'ProductType'; dgdHouseBind expects the values "-1", "1", "2" or "3".
		/// </summary>
		private void InitProductType()
		{
			string[] strFieldNames = new string[2];
			string[] strFieldTypes = new string[2];
			string[] strFieldValues = new string[2];
			
			strFieldNames[0] = "nID";
			strFieldNames[1] = "sParameterValue";
			strFieldTypes[0] = "sParameterName";
			strFieldValues[0] = "='ProductType'";

			RunTimeParameterDB RunTimeParameter = new RunTimeParameterDB();
			RunTimeParameterDetail[]  RunTimeParameters = RunTimeParameter.GetRunTimeParameterInfo(strFieldNames,strFieldTypes,strFieldValues);
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(RunTimeParameters,typeof(RunTimeParameterDetail));

			ddlProductType.DataSource = dt;
			ddlProductType.DataValueField="nID";
			ddlProductType.DataTextField="sParameterValue";
			ddlProductType.DataBind();
		}

		/// <summary>
		/// Appends one row per house in the selected project and building, tagged type 1 with the
		/// house verification fields; it never clears dtProduct, and the caller does that.
		/// </summary>
		private void GetHouseData()
		{
			string[] strFieldNames = new string[1]; 
			string[] strFieldTypes = new string[2]; 
			string[] strFieldValues = new string[2]; 

			strFieldNames[0] = "*";
			strFieldTypes[0] = "nProjectID";
			strFieldTypes[1] = "nBuildingID";
			if(ddlProjectID.SelectedIndex > -1)
				strFieldValues[0] = "=" + ddlProjectID.SelectedItem.Value;
			else
				strFieldValues[0] = "= -1";

			if(ddlFloor.SelectedIndex > -1)
				strFieldValues[1] = "=" + ddlFloor.SelectedItem.Value;
			else
				strFieldValues[1] = "= -1";

			TraceDebug.nWriteLog(0,"财务设置","House/dgdBind");
			HousesDB House= new HousesDB();
			HousesDetail[] Houses = House.GetHousesInfo(strFieldNames,strFieldTypes,strFieldValues);
			TraceDebug.nWriteLog(0,"财务设置","House/dgdBind",Houses,typeof(HousesDetail));
			if(Houses != null)
			{
				// GetUpperBound(0) is the last index, so the loop runs over every element; a null
				// result adds nothing.
				for(int i=0;i<=Houses.GetUpperBound(0);i++)
				{
					DataRow dr = dtProduct.NewRow();
					dr[0] = Houses[i].nHouseID;
					dr[1] = "1";	//1房间
					dr[2] = "房间";
					dr[3] = Houses[i].sHouseCode;
					dr[4] = Houses[i].sHouseVerificationCode;
					dr[5] = Houses[i].sHouseVerificationName;
					dtProduct.Rows.Add(dr);
				}
			}
		}
		/// <summary>
		/// Reads the same houses as GetHouseData but tags them type 3 and takes the fitment
		/// verification fields, so one house can show up as two grid rows.
		/// </summary>
		private void GetFitmentData()
		{
			string[] strFieldNames = new string[1]; 
			string[] strFieldTypes = new string[2]; 
			string[] strFieldValues = new string[2]; 

			strFieldNames[0] = "*";
			strFieldTypes[0] = "nProjectID";
			strFieldTypes[1] = "nBuildingID";
			if(ddlProjectID.SelectedIndex > -1)
				strFieldValues[0] = "=" + ddlProjectID.SelectedItem.Value;
			else
				strFieldValues[0] = "= -1";

			if(ddlFloor.SelectedIndex > -1)
				strFieldValues[1] = "=" + ddlFloor.SelectedItem.Value;
			else
				strFieldValues[1] = "= -1";

			TraceDebug.nWriteLog(0,"财务设置","House/dgdBind");
			HousesDB House= new HousesDB();
			HousesDetail[] Houses = House.GetHousesInfo(strFieldNames,strFieldTypes,strFieldValues);
			TraceDebug.nWriteLog(0,"财务设置","House/dgdBind",Houses,typeof(HousesDetail));
			if(Houses != null)
			{
				for(int i=0;i<=Houses.GetUpperBound(0);i++)
				{
					DataRow dr = dtProduct.NewRow();
					dr[0] = Houses[i].nHouseID;
					dr[1] = "3";	//3装修
					dr[2] = "装修";
					dr[3] = Houses[i].sHouseCode;
					dr[4] = Houses[i].sFitmentVerificationCode;
					dr[5] = Houses[i].sFitmentVerificationName;
					dtProduct.Rows.Add(dr);
				}
			}
		}

		/// <summary>
		/// Appends one row per parking in the selected project and building, tagged type 2 with the
		/// parking verification fields.
		/// </summary>
		private void GetPackingData()
		{
			string[] strFieldNames = new string[1]; 
			string[] strFieldTypes = new string[2]; 
			string[] strFieldValues = new string[2]; 

			strFieldNames[0] = "*";
			strFieldTypes[0] = "nProjectID";
			strFieldTypes[1] = "nBuildingID";
			if(ddlProjectID.SelectedIndex > -1)
				strFieldValues[0] = "=" + ddlProjectID.SelectedItem.Value;
			else
				strFieldValues[0] = "= -1";

			if(ddlFloor.SelectedIndex > -1)
				strFieldValues[1] = "=" + ddlFloor.SelectedItem.Value;
			else
				strFieldValues[1] = "= -1";

			TraceDebug.nWriteLog(0,"财务设置","House/dgdBind");
			ParkingsDB Parking= new ParkingsDB();
			ParkingsDetail[] Packings = Parking.GetParkingsInfo(strFieldNames,strFieldTypes,strFieldValues);
			TraceDebug.nWriteLog(0,"财务设置","Parking/dgdBind",Packings,typeof(ParkingsDetail));
			if(Packings != null)
			{
				for(int i=0;i<=Packings.GetUpperBound(0);i++)
				{
					DataRow dr = dtProduct.NewRow();
					dr[0] = Packings[i].nparkingID;
					dr[1] = "2";	//2车位
					dr[2] = "车位";
					dr[3] = Packings[i].sparkingCode;
					dr[4] = Packings[i].sParkingVerificationCode;
					dr[5] = Packings[i].sParkingVerificationName;
					dtProduct.Rows.Add(dr);
				}
			}
		}
		/// <summary>
		/// Rebuilds dtProduct for the chosen product type, sets paging and selection, binds the
		/// grid and loads the selected row into the edit boxes; returns 0 when rows exist and -1
		/// when the table is empty.
		/// </summary>
		private int dgdHouseBind()
		{
			int rReturn;
			
			// dtProduct is a new table on each request, so the columns are added the first time
			// this runs per request and are skipped on later calls.
			if(dtProduct.Columns.Count< 1)
			{
				dtProduct.Columns.Add("nID", typeof(System.Int32));		//对应的nID
				dtProduct.Columns.Add("nTypeID", typeof(System.Int32));	//产品类型
				dtProduct.Columns.Add("sTypeName", typeof(System.String));	//类型名称
				dtProduct.Columns.Add("sProductName", typeof(System.String));	//产品名称（房间号/车位号/装修号）
				dtProduct.Columns.Add("sVerificationCode", typeof(System.String));	//核算编码
				dtProduct.Columns.Add("sVerificationName", typeof(System.String));	//核算名称
			}
			// Clearing rows first stops repeated binds in one request from piling up duplicates.
			dtProduct.Rows.Clear();


			switch(ddlProductType.SelectedItem.Value)
			{
				// "-1" loads all three kinds, in the order houses, parkings, fitments; a value
				// outside this switch leaves the table empty.
				case "-1":		//集合
					GetHouseData();
					GetPackingData();
					GetFitmentData();
					break;
				case "1":		//房屋
					GetHouseData();
					break;
				case "2":		//车位
					GetPackingData();
					break;
				case "3":		//装修
					GetFitmentData();
					break;
			}

			if(dtProduct.Rows.Count > 0)
			{
				dgdHouse.AllowPaging = true;
				int nRowCount;
				bool bShowFootRow;
				int nPageSize;
				int nPageCount;

				nRowCount = dtProduct.Rows.Count;
				bShowFootRow = (nRowCount!=0);
				nPageSize = dgdHouse.PageSize;
				// Ceiling division: 25 rows with page size 10 give 25 % 10 = 5, so 2 + 1 = 3
				// pages; a stored page index of 3 or more is then reset to 0.
				if(nRowCount % nPageSize==0)
					nPageCount = nRowCount / nPageSize;
				else
					nPageCount = nRowCount / nPageSize + 1;

				if(nPageCount <= dgdHouse.CurrentPageIndex || dgdHouse.CurrentPageIndex<0)
					dgdHouse.CurrentPageIndex = 0;
				if(dgdHouse.SelectedIndex == -1 || dgdHouse.SelectedIndex >= nRowCount)
					dgdHouse.SelectedIndex = 0;
				// The selection always ends on the first row of the page, so InitData below loads
				// that row.
				dgdHouse.SelectedIndex=0;
				rReturn = 0;
			}
			else
			{
				// Paging is turned off for an empty table, and the boxes stay as they were because
				// InitData needs grid items.
				dtProduct.Clear();
				dgdHouse.AllowPaging = false;
				rReturn = -1;
			}
			dgdHouse.DataSource = dtProduct;
			dgdHouse.DataBind();

			// After every rebind the edit boxes are locked, and only the Update button unlocks
			// them.
			LockUC(false);
			InitData();
			return rReturn;
		}
		
		/// <summary>
		/// Saves the edited values and restores the button list to its Update and Cancel state.
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			SaveRecord();
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListUpdateAndCancel();
		}

		#region Save
		/// <summary>
		/// Delegates to UpdateRecord, which does the write and the rebind.
		/// </summary>
		private void SaveRecord()
		{
			UpdateRecord();
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListUpdateAndCancel();

		}
		#endregion End Save

		/// <summary>
		/// Rebinding drops any unsaved text, because InitData reloads the selected row from the
		/// database.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			dgdHouseBind();
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListUpdateAndCancel();

		}

		/// <summary>
		/// Unlocks the boxes, reloads the stored values and marks the page as editing through
		/// txtState.
		/// </summary>
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			LockUC(true);
			InitData();
			txtState.Text = "update";
		}


		
		
		
		#endregion

		#region 用户自定义方法
		/// <summary>
		/// Enables or disables only the two verification text boxes; true means editable.
		/// </summary>
		private void LockUC(bool bLock)
		{
			txtVerificationCode.Enabled = bLock;
			txtVerificationName.Enabled = bLock;
		}
		/// <summary>
		/// Blanks the two edit boxes.
		/// </summary>
		private void NewRecord()
		{
			txtVerificationCode.Text = "";
			txtVerificationName.Text = "";
		}

		/// <summary>
		/// Loads the selected grid row's stored code and name; cell 0 holds the record id and cell
		/// 1 the type code written by the Get*Data methods.
		/// </summary>
		private void InitData()
		{
			if(dgdHouse.Items.Count >0)
			{
				string sType = dgdHouse.SelectedItem.Cells[1].Text;
				// Type 2 rows are parkings and are read from ParkingsDB; all other types are house
				// ids.
				if(sType == "2")
				{
					ParkingsDetail parking = new ParkingsDB().GetParkingsInfo(int.Parse(dgdHouse.SelectedItem.Cells[0].Text));
					txtVerificationCode.Text = parking.sParkingVerificationCode;
					txtVerificationName.Text = parking.sParkingVerificationName;
					return;
				}
				CALDETEC.DataAccess.HousesDB housesDB = new CALDETEC.DataAccess.HousesDB();
				CALDETEC.Common.Data.HousesDetail house = housesDB.GetHousesInfo(int.Parse(dgdHouse.SelectedItem.Cells[0].Text));

				// Type 3 takes the fitment fields of the house, and any other type takes the house
				// fields.
				txtVerificationCode.Text = sType == "3" ? house.sFitmentVerificationCode : house.sHouseVerificationCode;
				txtVerificationName.Text = sType == "3" ? house.sFitmentVerificationName : house.sHouseVerificationName;

			}
		}

		/// <summary>
		/// Writes the edit boxes back to the record of the selected row, picking the entity and
		/// fields by the type code in cell 1, then rebinds on success.
		/// </summary>
		public void UpdateRecord()
		{
			// Nothing is saved unless the page validators pass and a grid row is selected.
			if ( Page.IsValid && dgdHouse.SelectedIndex != -1  )	//有效性验证
			{
				switch(dgdHouse.SelectedItem.Cells[1].Text)
				{
					case "1":	//房屋核算名称
						try
						{
							CALDETEC.DataAccess.HousesDB housesDB = new CALDETEC.DataAccess.HousesDB();
							CALDETEC.Common.Data.HousesDetail house = housesDB.GetHousesInfo(int.Parse(dgdHouse.SelectedItem.Cells[0].Text));

							house.sHouseVerificationCode=txtVerificationCode.Text;
							house.sHouseVerificationName=txtVerificationName.Text;
							TraceDebug.nWriteLog(0,"财务设置","House/UpdateRecord()");

							OperatorDetail myOperator = new OperatorDetail();
							HouseMng houseMng = new HouseMng();
							// A return value of 0 means success; any other value is used as an
							// error id.
							int R_value=houseMng.nUpdateHouse(house, myOperator);
							TraceDebug.nWriteLog(0,"财务设置","House/UpdateRecord()",house,typeof(HousesDetail));
							if(R_value==0)
							{
								dgdHouseBind();	//数据绑定
							}
							else
							{
								ErrorInformationsDB errorInfor = new ErrorInformationsDB();
								// For houses, the failure code is looked up to get a description
								// for the alert; the parking and fitment branches show a generic
								// message instead.
								ErrorInformationsDetail errorInformation=errorInfor.GetErrorInformationsInfo(R_value);

								// The alert script is written straight into the response, so it
								// runs when the returned page loads.
								string strScripts="<script language= javascript>alert('操作数据库错误："+errorInformation.sErrorDescription+"');</script>";
								this.Response.Write(strScripts);
							}
						}
						catch
						{
							// Any exception while fetching or updating the house ends up in this
							// generic alert rather than escaping the page.
							string strScript="<script language= javascript>alert('操作数据库错误！--修改错误');</script>";
							this.Response.Write(strScript); 
						}
						break;
					case "2":	//车位核算名称
						//车位
						ParkingsDB parkingsDB = new ParkingsDB();
						ParkingsDetail parking = parkingsDB.GetParkingsInfo(int.Parse(dgdHouse.SelectedItem.Cells[0].Text));
					
						try
						{
							parking.sParkingVerificationCode=txtVerificationCode.Text;
							parking.sParkingVerificationName=txtVerificationName.Text;
							TraceDebug.nWriteLog(0,"财务设置","House/UpdateRecord()");

							OperatorDetail myOperator = new OperatorDetail();
							HouseMaintanceMng maintanceMng = new HouseMaintanceMng();
							// Parking updates go through HouseMaintanceMng, whereas house and
							// fitment updates use HouseMng.
							int R_value=maintanceMng.nUpdateParking(parking, myOperator);
							TraceDebug.nWriteLog(0,"财务设置","Pack/UpdateRecord()",parking,typeof(ParkingsDetail));
							if(R_value==0)
							{
								dgdHouseBind();	//数据绑定
							}
							else
							{
								string strScripts="<script language= javascript>alert('操作数据库错误！');</script>";
								this.Response.Write(strScripts);
							}
						}
						catch
						{
							string strScript="<script language= javascript>alert('操作数据库错误！--修改错误');</script>";
							this.Response.Write(strScript); 
						}
						break;
					case "3":	//装修核算名称
						CALDETEC.DataAccess.HousesDB housesDB2 = new CALDETEC.DataAccess.HousesDB();
						CALDETEC.Common.Data.HousesDetail house2 = housesDB2.GetHousesInfo(int.Parse(dgdHouse.SelectedItem.Cells[0].Text));

						try
						{
							// Fitment edits change only the fitment fields of the house record and
							// keep its house verification fields.
							house2.sFitmentVerificationCode=txtVerificationCode.Text;
							house2.sFitmentVerificationName=txtVerificationName.Text;
							TraceDebug.nWriteLog(0,"财务设置","House/UpdateRecord()");

							OperatorDetail myOperator = new OperatorDetail();
							HouseMng houseMng2 = new HouseMng();
							int R_value=houseMng2.nUpdateHouse(house2, myOperator);
							TraceDebug.nWriteLog(0,"财务设置","House/UpdateRecord()",house2,typeof(HousesDetail));
							if(R_value==0)
							{
								dgdHouseBind();	//数据绑定
							}
							else
							{
								string strScripts="<script language= javascript>alert('操作数据库错误！');</script>";
								this.Response.Write(strScripts);
							}
						}
						catch
						{
							string strScript="<script language= javascript>alert('操作数据库错误！--修改错误');</script>";
							this.Response.Write(strScript); 
						}
						break;
				}
			}
		}
		#endregion

		#region 页面控件事件
		/// <summary>
		/// Selecting a row loads its values and locks the boxes, so the user must press Update
		/// again before editing.
		/// </summary>
		private void dgdHouse_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			InitData();
			LockUC(false);
		}
		private void dgdHouse_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index must be set before rebinding so the paging check in dgdHouseBind
			// keeps it when it is in range.
			dgdHouse.CurrentPageIndex = e.NewPageIndex;
			dgdHouseBind();

			if(dgdHouse.SelectedItem.Cells[0].Text != null)
			{
				((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListRefresh();
				((CALDETEC.Web.Include.UCButtonList)this.myUCButtonList).ibtListUpdateAndCancel();
			}
		}
		#endregion

		#region Web 窗体设计器生成的代码

		/// <summary>
		/// InitializeComponent attaches the control and Load handlers before base.OnInit runs.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			//增加对页面基本信息的输出，以及权限的验证
			this.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.igbCreateCode.Click += new System.Web.UI.ImageClickEventHandler(this.igbCreateCode_Click);
			this.ddlProjectID.SelectedIndexChanged += new System.EventHandler(this.ddlProjectID_SelectedIndexChanged);
			this.ddlAreaID.SelectedIndexChanged += new System.EventHandler(this.ddlAreaID_SelectedIndexChanged);
			this.ddlFloor.SelectedIndexChanged += new System.EventHandler(this.ddlFloor_SelectedIndexChanged);
			this.ddlProductType.SelectedIndexChanged += new System.EventHandler(this.ddlProductType_SelectedIndexChanged);
			this.dgdHouse.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdHouse_PageIndexChanged);
			this.dgdHouse.SelectedIndexChanged += new System.EventHandler(this.dgdHouse_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Changing the project clears and refills area and floor in cascade order before
		/// rebinding, so the grid filters on the new building.
		/// </summary>
		private void ddlProjectID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlAreaID.Items.Clear();
			ddlFloor.Items.Clear();
			InitArea();
			InitFloor();
			dgdHouseBind();
		}

		/// <summary>
		/// Changing the area refills only the floor list, then rebinds.
		/// </summary>
		private void ddlAreaID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlFloor.Items.Clear();
			InitFloor();
			dgdHouseBind();
		}

		/// <summary>
		/// Changing the building only refilters the grid.
		/// </summary>
		private void ddlFloor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			dgdHouseBind();
		}

		/// <summary>
		/// Changing the product type switches which loaders dgdHouseBind runs.
		/// </summary>
		private void ddlProductType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			dgdHouseBind();
		}

		/// <summary>
		/// Passes the selected product type to VerificationCreate.aspx both in session and in the
		/// query string; Response.Redirect ends this request.
		/// </summary>
		private void igbCreateCode_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Session["nProductType"] = ddlProductType.SelectedItem.Value;	//产品类型存入全局变量
			Response.Redirect("VerificationCreate.aspx?sPagecode=CurrencySetting&nProductType=" + ddlProductType.SelectedItem.Value);
		}
	}
}
