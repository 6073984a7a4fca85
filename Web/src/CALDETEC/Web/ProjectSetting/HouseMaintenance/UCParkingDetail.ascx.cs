/*
 * Edits one parking-space record inside a ParkingManage page. The host page calls DataRefresh to
 * load an existing record or NewRecord to blank the form, LockmyUC and unLockmyUC to switch
 * editing off and on, then ButtonSave or Delete to write through the business-rule layer. Record
 * keys and the save mode are kept in text boxes so they come back with each postback, and Update
 * reads them from there. After a successful write the control calls back into the host page to
 * rebind its grid. On failure it writes a JavaScript alert carrying the stored error description.
 */
using System;
using System.Data;

using DataAccess = CALDETEC.DataAccess;
using CommonDataType = CALDETEC.Common.Data;
using CommonDebug = CALDETEC.Common.Debug;


namespace CALDETEC.Web.ProjectSetting.HouseMaintenance
{
	/// <summary>
	///		UCParkingDetail 的摘要说明。
	/// </summary>
	public abstract class UCParkingDetail : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.TextBox txtnParkingID;
		protected System.Web.UI.WebControls.TextBox txtnAllotTypeID;
		protected System.Web.UI.WebControls.TextBox txtdlArea;
		protected System.Web.UI.WebControls.TextBox txtdlUnitPrice;
		protected System.Web.UI.WebControls.TextBox txttdlTotalPrice;
		protected System.Web.UI.WebControls.TextBox txtsParkingCode;
		protected System.Web.UI.WebControls.DropDownList ddlParkingType;
		protected System.Web.UI.WebControls.TextBox txtnEntityID;
		protected System.Web.UI.WebControls.Label lblEntityName;

		/// <summary>
		/// Set on every load by casting the hosting page; Update and Delete use it to rebind the
		/// parking grid after a successful write.
		/// </summary>
		public ParkingManage ParentPage;

		/// <summary>
		/// Holds "Modify" after DataRefresh and "AddNew" after NewRecord as the form's save mode.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		protected System.Web.UI.WebControls.TextBox txtsCurrencySystem;
		protected System.Web.UI.WebControls.TextBox txtsSaleStatusName;
		protected System.Web.UI.WebControls.RangeValidator rgvArea;
		protected System.Web.UI.WebControls.RangeValidator rgvTotalPrice;
		protected System.Web.UI.WebControls.RangeValidator rgvUnitPrice;

		protected System.Web.UI.WebControls.ValidationSummary vds;
		/// <summary>
		/// Public so the hosting page can reach them; this class writes txtnProjectID in
		/// DataRefresh but only reads txtnRegionID and txtnBuildingID, parsing both in Update.
		/// </summary>
		public System.Web.UI.WebControls.TextBox txtnProjectID;
		public System.Web.UI.WebControls.TextBox txtnRegionID;
		public System.Web.UI.WebControls.TextBox txtnBuildingID;
		protected System.Web.UI.WebControls.TextBox txtsDescription;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvParkingCode;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The cast throws InvalidCastException if this control is placed on any page other
			// than ParkingManage.
			ParentPage = (ParkingManage)this.Page;
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.txtdlArea.TextChanged += new System.EventHandler(this.txtdlArea_TextChanged);
			this.txtdlUnitPrice.TextChanged += new System.EventHandler(this.txtdlArea_TextChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		/// <summary>
		/// Loads the parking record and the owning entity's display name into the form. nType
		/// chooses which table nEntityID refers to: 1 shows the project name, 2 the project plus
		/// region name, and 3 the project, region and building names joined with no separator. Any
		/// other value, or an entity that is not found, leaves the label empty.
		/// </summary>
		public void DataRefresh(int nParkingID,int nEntityID,int nType,int nProjectID)
		{
			CommonDataType.ParkingsDetail oParkingsInfo = new DataAccess.ParkingsDB().GetParkingsInfo(nParkingID);
			//lblEntityName
			string sEntityName="";
			switch(nType)
			{
				case 1:
					CommonDataType.RealtyProjectsDetail oRealtyProjectsDetail = new DataAccess.RealtyProjectsDB().GetRealtyProjectsInfo(nEntityID);
					if(oRealtyProjectsDetail!=null)
						sEntityName=oRealtyProjectsDetail.sProjectName;
					break;
				case 2:
					CommonDataType.BuildingRegionsDetail oBuildingRegionsInfo = new DataAccess.BuildingRegionsDB().GetBuildingRegionsInfo(nEntityID);
					if(oBuildingRegionsInfo!=null)
						sEntityName=oBuildingRegionsInfo.sProjectName+oBuildingRegionsInfo.sRegionName;
					break;
				case 3:
					CommonDataType.BuildingsDetail oBuildingsInfo = new DataAccess.BuildingsDB().GetBuildingsInfo(nEntityID);
					if(oBuildingsInfo!=null)
						sEntityName=oBuildingsInfo.sProjectName+oBuildingsInfo.sRegionName+oBuildingsInfo.sBuildingName;
					break;
			}
			lblEntityName.Text=sEntityName;
			
			this.txtnParkingID.Text=nParkingID.ToString();
			this.txtnEntityID.Text=nEntityID.ToString();
			this.txtnAllotTypeID.Text=nType.ToString();
			txtnProjectID.Text=nProjectID.ToString();

			this.txtsParkingCode.Text=oParkingsInfo.sparkingCode;
			this.txtdlArea.Text=oParkingsInfo.dlArea.ToString();
			this.txtdlUnitPrice.Text=oParkingsInfo.dlUnitPrice.ToString();
			this.txttdlTotalPrice.Text=oParkingsInfo.dlTotalPrices.ToString();
			this.txtsSaleStatusName.Text = oParkingsInfo.sSaleStatusDesc;
			// Must run before DropDownlistSelectedParkingType, because binding replaces the list
			// items that the selection step searches.
			ListAllParkingType(nProjectID);
			this.txtsCurrencySystem.Text = oParkingsInfo.sCurrencySystem;
			this.txtsDescription.Text=oParkingsInfo.sDescription;

			DropDownlistSelectedParkingType(oParkingsInfo.nParkingTypeID.ToString());
			txtSaveStatus.Text = "Modify";
		}

		/// <summary>
		/// Blanks the editable fields and rebinds the parking-type list; unit and total price start
		/// at "0" while area starts empty. The key text boxes and the entity label keep whatever
		/// the previous load put in them.
		/// </summary>
		public void NewRecord(int nEntityID,int nType,int nProjectID)
		{
			this.txtsParkingCode.Text="";			
			this.txtdlArea.Text="";			
			this.txtdlUnitPrice.Text="0";
			this.txttdlTotalPrice.Text="0";
			this.txtsSaleStatusName.Text = "";
			this.txtsCurrencySystem.Text = "";
			this.txtsDescription.Text="";
			ListAllParkingType(nProjectID);
			txtSaveStatus.Text = "AddNew";
		}

		public void LockmyUC()
		{
			this.txtsParkingCode.Enabled=false;
			this.txtdlArea.Enabled=false;
			this.txtdlUnitPrice.Enabled=false;
			this.txttdlTotalPrice.Enabled=false;

			this.ddlParkingType.Enabled=false;
			this.txtsDescription.Enabled=false;
		}
		public void unLockmyUC()
		{
			this.txtsParkingCode.Enabled=true;
			this.txtdlArea.Enabled=true;
			this.txtdlUnitPrice.Enabled=true;
			this.txttdlTotalPrice.Enabled=true;

			this.ddlParkingType.Enabled=true;
			this.txtsDescription.Enabled=true;
		}

		#region 车位类型
		private void ListAllParkingType(int nProjectID)
		{
			string [] saFieldName=new string[2] {"nParkingTypeID","sParkingTypeName"};
			string [] saValue = new string[1]{""};
			string [] saFuhao = new string[1]{""};

			CommonDebug.TraceDebug.nWriteLog(3,"项目设置(车位资料页面层)","dgdParkingBind()入口参数条件名值：",saFuhao);
			DataAccess.ParkingTypesDB oParkingTypesDB = new DataAccess.ParkingTypesDB();
			CommonDataType.ParkingTypesDetail[] aoParkingTypesInfo=oParkingTypesDB.GetParkingTypesInfo(saFieldName,saValue,saFuhao);
			CommonDebug.TraceDebug.nWriteLog(3,"项目设置(车位资料页面层))","dgdParkingBind()",aoParkingTypesInfo,typeof(CommonDataType.ParkingTypesDetail));

			DataTable dtParkingTypeList = Common.ArraryToDataTable.rConvertArraryToDataTable(aoParkingTypesInfo, typeof(CommonDataType.ParkingTypesDetail));

			// When no parking types come back, a single placeholder row with value -1 is inserted
			// so the drop-down is never empty.
			if(dtParkingTypeList.Rows.Count==0)
			{
				System.Data.DataRow drSelectAll;
				drSelectAll = dtParkingTypeList.NewRow();
				drSelectAll["nParkingTypeID"]="-1";
				drSelectAll["sParkingTypeName"]="没有数据";
				dtParkingTypeList.Rows.InsertAt(drSelectAll, 0);
			}
	
			ddlParkingType.DataValueField = "nParkingTypeID";    
			ddlParkingType.DataTextField = "sParkingTypeName";   
			ddlParkingType.DataSource = dtParkingTypeList;                    
			ddlParkingType.DataBind();
			
		}

		/// <summary>
		/// Selects the first item whose value equals ID by a linear scan; a null or empty ID, or
		/// one that matches no item, leaves the current selection unchanged.
		/// </summary>
		private void DropDownlistSelectedParkingType(string ID)
		{
			if(ID!=null && ID!="")
			{
				for(int i=0;i<ddlParkingType.Items.Count;i++)
					if(ID==ddlParkingType.Items[i].Value.ToString())
					{
						ddlParkingType.Items[i].Selected=true;
						break;
					}
			}
		}
		#endregion

		#region Update()
		/// <summary>
		///  修改保存、添加保存
		/// </summary>
		public void ButtonSave()
		{
			Update();

		}

		/// <summary>
		/// Saves only when all page validators pass. It re-reads the stored record by txtnParkingID
		/// and overwrites it with the form values, so if no record exists for that ID nothing is
		/// written, yet the form is still locked afterwards.
		/// </summary>
		private void Update()
		{
			if (Page.IsValid == true)
			{
				Web.Toolkit.CheckData oCheckData = new Web.Toolkit.CheckData();
				int nParkingID=int.Parse(this.txtnParkingID.Text);
				int nAllotTypeID=int.Parse(this.txtnAllotTypeID.Text);
				int nEntityID=int.Parse(this.txtnEntityID.Text);
				int nProjectID=int.Parse(this.txtnProjectID.Text);
				int nRegionID=int.Parse(this.txtnRegionID.Text);
				int nBuildingID=int.Parse(this.txtnBuildingID.Text);

				DataAccess.ParkingsDB oParkingsDB = new DataAccess.ParkingsDB();
				CommonDataType.ParkingsDetail oParkingsInfo=oParkingsDB.GetParkingsInfo(nParkingID);
				CommonDebug.TraceDebug.nWriteLog(0,"项目设置(车位资料页面层)","GetParkingsInfo()返回参数",oParkingsInfo,typeof(CommonDataType.ParkingsDetail));

				if(oParkingsInfo!=null)
				{
					//***Change nProjectID ,nRegionID,nBuildingID***
					switch(nAllotTypeID)
					{
						case 1://楼盘
							oParkingsInfo.nProjectID=nEntityID;
							oParkingsInfo.nRegionID=nRegionID;
							oParkingsInfo.nBuildingID=nBuildingID;
							break;
						case 2://区域
							oParkingsInfo.nProjectID=nProjectID;
							oParkingsInfo.nRegionID=nEntityID;
							oParkingsInfo.nBuildingID=nBuildingID;
							break;
						case 3://楼宇
							oParkingsInfo.nProjectID=nProjectID;
							oParkingsInfo.nRegionID=nRegionID;
							oParkingsInfo.nBuildingID=nEntityID;
							break;
					}
					oParkingsInfo.nAllotTypeID=nAllotTypeID;
					oParkingsInfo.sparkingCode=this.txtsParkingCode.Text;
					// Each numeric field is overwritten only when its text passes the decimal
					// check; otherwise the stored value is kept.
					if(oCheckData.IfStrToDecimal(this.txtdlArea.Text))
						oParkingsInfo.dlArea=decimal.Parse(this.txtdlArea.Text);
					if(oCheckData.IfStrToDecimal(this.txtdlUnitPrice.Text))
						oParkingsInfo.dlUnitPrice=decimal.Parse(this.txtdlUnitPrice.Text);
					if(oCheckData.IfStrToDecimal(this.txttdlTotalPrice.Text))
						oParkingsInfo.dlTotalPrices=decimal.Parse(this.txttdlTotalPrice.Text);
					if(oCheckData.IfStrToInt(ddlParkingType.SelectedItem.Value))
						oParkingsInfo.nParkingTypeID=int.Parse(ddlParkingType.SelectedItem.Value);
					oParkingsInfo.nKindID=1;//默认车库类型1
					oParkingsInfo.sDescription=this.txtsDescription.Text;

					CommonDataType.OperatorDetail opOperatorDetail = new CommonDataType.OperatorDetail();
					// Session values are read on every save; a missing key makes ToString fail on
					// null, and a non-numeric value makes Int32.Parse throw.
					opOperatorDetail.nCompanyID = System.Int32.Parse(Session["nCompanyID"].ToString());
					opOperatorDetail.nOperatorID = System.Int32.Parse(Session["nUserID"].ToString());
					opOperatorDetail.nProjectID = System.Int32.Parse(Session["nProjectID"].ToString());
					opOperatorDetail.sOperatorCode=Session["sOperatorCode"].ToString();
					opOperatorDetail.dtOperatorDate=System.DateTime.Now.Date;

					CommonDebug.TraceDebug.nWriteLog(0,"项目设置(车位资料页面层)","Update()@@@@@@@@@@@@@入口参数",oParkingsInfo,typeof(CommonDataType.ParkingsDetail));

					int nUpdateResult = new CALDETEC.BusinessRules.ParkingMng().nUpdateParking(oParkingsInfo,opOperatorDetail);
					CommonDebug.TraceDebug.nWriteLog(0,"项目设置(车位资料页面层)","UpdateH()@@@@@@@@@@@@@返回参数",nUpdateResult.ToString());
					// Zero means success: the form is reloaded from the database so it shows what
					// was stored, and then the host grid is rebound.
					if (nUpdateResult == 0)
					{   
						DataRefresh(nParkingID,nEntityID,nAllotTypeID,nProjectID);
						ParentPage.dgdParkingBind();
					}
					else
					{
						// For a nonzero code the matching error description is fetched and written
						// to the response as a script that shows an alert.
						CommonDataType.ErrorInformationsDetail oErrorInformations = new DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nUpdateResult);
						string ScriptString ="<script language= javascript>alert('操作数据库错误："+ oErrorInformations.sErrorDescription +"');</script>";
						Response.Write(ScriptString);
										
					}
				}
				// Runs after both success and failure, so the form returns to read-only even when
				// the save is rejected.
				LockmyUC();
			}
		}

	#endregion

		#region Delete
		/// <summary>
		/// Deletes the record whose ID is in txtnParkingID. On success only the host grid is
		/// rebound, so the form still shows the deleted record's values.
		/// </summary>
		public void Delete()
		{
			int nParkingID=int.Parse(this.txtnParkingID.Text);

			CommonDataType.OperatorDetail opOperatorDetail = new CommonDataType.OperatorDetail();
			opOperatorDetail.nCompanyID = System.Int32.Parse(Session["nCompanyID"].ToString());
			opOperatorDetail.nOperatorID = System.Int32.Parse(Session["nUserID"].ToString());
			opOperatorDetail.nProjectID = System.Int32.Parse(Session["nProjectID"].ToString());
			opOperatorDetail.sOperatorCode=Session["sOperatorCode"].ToString();
			opOperatorDetail.dtOperatorDate=System.DateTime.Now.Date;
			CommonDebug.TraceDebug.nWriteLog(0,"项目设置(车位资料页面层)","Delete()%%%%%%%%%%%%%入口参数:nParkingID=",nParkingID.ToString());

			int nDeleteResult = new CALDETEC.BusinessRules.ParkingMng().nDeleteParking(nParkingID,opOperatorDetail);
			CommonDebug.TraceDebug.nWriteLog(0,"项目设置(车位资料页面层)","Delete()%%%%%%%%%%%%%返回参数:nDeleteResult＝",nDeleteResult.ToString());

			if (nDeleteResult == 0)
			{   
				ParentPage.dgdParkingBind();
			}
			else
			{
				CommonDataType.ErrorInformationsDetail oErrorInformations = new DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nDeleteResult);
				string ScriptString ="<script language= javascript>alert('操作数据库错误："+ oErrorInformations.sErrorDescription +"');</script>";
				Response.Write(ScriptString);
			}
		}
		#endregion
		#region 实现 单价*面积 = 总价
		/// <summary>
		/// Recomputes the total as area times unit price when both parse as decimals. For example,
		/// area 12.5 and unit price 2000 give "25000.0". If either value fails the check, the total
		/// is left unchanged.
		/// </summary>
		private void txtdlArea_TextChanged(object sender, System.EventArgs e)
		{
			Web.Toolkit.CheckData oCheckData = new Web.Toolkit.CheckData();
			if(oCheckData.IfStrToDecimal(this.txtdlArea.Text.ToString()) && oCheckData.IfStrToDecimal(this.txtdlUnitPrice.Text.ToString()))
				this.txttdlTotalPrice.Text =(decimal.Parse(this.txtdlArea.Text.ToString())*decimal.Parse(this.txtdlUnitPrice.Text.ToString())).ToString();

		}
		#endregion


	}
}
