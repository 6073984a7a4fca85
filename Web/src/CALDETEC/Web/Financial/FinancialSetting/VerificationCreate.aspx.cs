/*
 * Lets a user pick a project, region and building for the company in txtID, generate verification
 * codes for the product type in txtProduct, and review the resulting codes in a paged grid. On
 * first load, Page_Load fills txtID and txtProduct, shows the company name, then binds the three
 * cascading drop-downs in the order project, region, building, because each query filters on the
 * previous list's selected value. igbBegin runs CreateCode, then rebuilds dtProduct from house,
 * parking or fitment rows chosen by txtProduct. A second area edits the code formula: the two list
 * boxes build a prefix-plus-fields expression in the Pre labels, which ibtSave stores and
 * InitFormulateValue reads back.
 */
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace CALDETEC.Web.Financial.FinancialSetting
{
	/// <summary>
	/// 核算编码生成页面。
	/// </summary>
	public class VerificationCreate : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtVerificationName;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtVerificationCode;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.DataGrid dgdHouse;
		protected System.Web.UI.WebControls.DropDownList ddlFloor;
		protected System.Web.UI.WebControls.DropDownList ddlAreaID;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList ddlProjectID;
		protected System.Web.UI.WebControls.Label lblCompany;
		protected System.Web.UI.WebControls.Label Label3;
		/// <summary>
		/// Holds the company ID as text; the project query, formula lookup and save all run
		/// int.Parse on it, so it must always contain an integer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtID;
		/// <summary>
		/// Holds the product type: -1 all, 1 room, 2 parking, 3 fitment, 4 combination, per the
		/// switch in dgdHouseBind; it is also parsed as an integer for the formula lookup and save.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtProduct;
		protected System.Web.UI.WebControls.ImageButton igbBegin;
		protected System.Web.UI.WebControls.ImageButton igbCancel;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvName;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.ImageButton ibtInsert;
		protected System.Web.UI.WebControls.ImageButton ibtDelete;
		protected System.Web.UI.WebControls.ImageButton ibtClear;
		protected System.Web.UI.WebControls.ListBox lstAllSelect;
		protected System.Web.UI.WebControls.ListBox lstSelected;
		protected System.Web.UI.WebControls.DropDownList ddlLinkChar;
		protected System.Web.UI.WebControls.Label lblFormulateValue;
		protected System.Web.UI.WebControls.Label lblFormulateName;
		protected System.Web.UI.WebControls.Panel pnlFormulate;
		protected System.Web.UI.WebControls.LinkButton lbtUpdate;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblFormulateNamePre;
		protected System.Web.UI.WebControls.Label lblFormulateValuePre;
		protected System.Web.UI.WebControls.ImageButton ibtSave;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.Label Label1;
	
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
			this.ddlAreaID.SelectedIndexChanged += new System.EventHandler(this.ddlAreaID_SelectedIndexChanged);
			this.ddlFloor.SelectedIndexChanged += new System.EventHandler(this.ddlFloor_SelectedIndexChanged);
			this.igbBegin.Click += new System.Web.UI.ImageClickEventHandler(this.igbBegin_Click);
			this.igbCancel.Click += new System.Web.UI.ImageClickEventHandler(this.igbCancel_Click);
			this.lbtUpdate.Click += new System.EventHandler(this.lbtUpdate_Click);
			this.dgdHouse.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdHouse_PageIndexChanged);
			this.ibtInsert.Click += new System.Web.UI.ImageClickEventHandler(this.ibtInsert_Click);
			this.ibtDelete.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelete_Click);
			this.ibtClear.Click += new System.Web.UI.ImageClickEventHandler(this.ibtClear_Click);
			this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Created by the field initializer on every request, so it never carries rows across
		/// postbacks; the Get*Data methods fill it by column position 0 to 5, which must match the
		/// column order added in dgdHouseBind.
		/// </summary>
		public System.Data.DataTable dtProduct=new System.Data.DataTable();

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{ 
				// Company 1 is the default; a query-string nCompanyID replaces it and a session
				// nCompanyID replaces both, so the session value wins when both are present.
				txtID.Text="1";
				if(Request.Params["nCompanyID"]!=null)
					txtID.Text=Request.Params["nCompanyID"].ToString();
				if(Session["nCompanyID"]!=null)
					txtID.Text=Session["nCompanyID"].ToString();

				txtProduct.Text="1";
				if(Session["nProductType"]!=null)
					txtProduct.Text=Session["nProductType"].ToString() ;
				
				//控件初始化
				CompaniesDB companyDB=new CompaniesDB();
				// int.Parse throws if the query string supplied a non-numeric company ID.
				CompaniesDetail companyDetail=		companyDB.GetCompaniesInfo(int.Parse(txtID.Text));
				lblCompany.Text=companyDetail.sCompanyName;

				// Order matters: InitArea filters on ddlProjectID's selection and InitFloor on
				// ddlAreaID's, so each list must be bound before the next one is built.
				InitProject();
				InitArea();
				InitFloor();	
				
				InitFormulateValue();
			}			
		}

		
		private void InitProject()
		{
			string[] saProjectFields=new string[2];
			string[] saProjectFieldValues=new string[1];
			string[] saProjectValue=new string[1];			
			saProjectFields[0]="nProjectID";
			saProjectFields[1]="sProjectName";
			//条件是公司ID等于真实的UUID
			saProjectFieldValues[0]="nCompanyID";
			// The lookup takes parallel arrays: saProjectFields lists the columns to return,
			// saProjectFieldValues names the filter column and saProjectValue holds its operator
			// and value, e.g. company 5 gives "=5".
			saProjectValue[0]="="+int.Parse(txtID.Text).ToString();

			RealtyProjectsDB projectsDB=new RealtyProjectsDB();
			RealtyProjectsDetail[] projectsDetailArray=projectsDB.GetRealtyProjectsInfo(saProjectFields,saProjectFieldValues,saProjectValue);				 			
			DataTable dtProjects=ArraryToDataTable.rConvertArraryToDataTable(projectsDetailArray,typeof(RealtyProjectsDetail));
			this.ddlProjectID.DataSource =dtProjects;
			this.ddlProjectID.DataValueField="nProjectID";
			this.ddlProjectID.DataTextField="sProjectName";
			this.ddlProjectID.DataBind();
		}

		private void InitArea()
		{
			string[] saAreaFields=new string[2];
			string[] saAreaFieldValues=new string[1];
			string[] saAreaValue=new string[1];			
			saAreaFields[0]="nRegionID";
			saAreaFields[1]="sRegionName";
			//把条件传过来
			saAreaFieldValues[0]="nProjectID";
			// With no project selected, the region filter becomes "= -1", so the query still
			// receives a condition.
			if(ddlProjectID.SelectedIndex>-1)
				saAreaValue[0]="="+int.Parse(ddlProjectID.SelectedItem.Value).ToString();
			else
				saAreaValue[0]="= -1";

			BuildingRegionsDB pBuildingRegionsDB=new BuildingRegionsDB();
			BuildingRegionsDetail[] pBuildingRegionsDetailArray=pBuildingRegionsDB.GetBuildingRegionsInfo(saAreaFields,saAreaFieldValues,saAreaValue);				 			
			DataTable dtBuildingRegions=ArraryToDataTable.rConvertArraryToDataTable(pBuildingRegionsDetailArray,typeof(BuildingRegionsDetail));
			ddlAreaID.DataSource =dtBuildingRegions;
			ddlAreaID.DataValueField="nRegionID";
			ddlAreaID.DataTextField="sRegionName";
			ddlAreaID.DataBind();
		}
		
		private void InitFloor()
		{
			string[] saFloorFields=new string[2];
			string[] saFloorFieldValues=new string[1];
			string[] saFloorValue=new string[1];			
			saFloorFields[0]="nBuildingID";
			saFloorFields[1]="sBuildingName";
			
			saFloorFieldValues[0]="nRegionID";
			// Same fallback as InitArea: with no region selected, the building filter becomes "=
			// -1".
			if(ddlAreaID.SelectedIndex>-1)
				saFloorValue[0]="="+int.Parse(ddlAreaID.SelectedItem.Value).ToString();
			else
				saFloorValue[0]="= -1";

			BuildingsDB pBuildingsDB=new BuildingsDB();
			BuildingsDetail[] pBuildingsDetailArray=pBuildingsDB.GetBuildingsInfo(saFloorFields,saFloorFieldValues,saFloorValue);				 			
			DataTable dtBuildings=ArraryToDataTable.rConvertArraryToDataTable(pBuildingsDetailArray,typeof(BuildingsDetail));
			ddlFloor.DataSource =dtBuildings;
			ddlFloor.DataValueField="nBuildingID";
			ddlFloor.DataTextField="sBuildingName";
			ddlFloor.DataBind();
		}			
		
		/// <summary>
		/// Sends the selected building, the code and name from the two text boxes and the product
		/// type to nProductVerifyCode with a new, empty OperatorDetail; the result is 0 both when
		/// no building is selected and after the call, and the returned array is not read.
		/// </summary>
		private int CreateCode()
		{
			//设置返回的结果码
			int nReturnResult=0;
			if(this.ddlFloor.SelectedItem==null)
				return nReturnResult;
			OperatorDetail pOperatorDetail=new OperatorDetail();
			FinancialInterfaceSettingMng  pFunctionProductMng=new FinancialInterfaceSettingMng();
			VerifyCodeDetail[] pVerifyCodeArray=pFunctionProductMng.nProductVerifyCode(int.Parse(this.ddlFloor.SelectedItem.Value),this.txtVerificationCode.Text,this.txtVerificationName.Text,int.Parse(txtProduct.Text),pOperatorDetail);
			return nReturnResult;
		}		
		
		#region 切换combox 绑定所有combox
		/// <summary>
		/// Changing the project clears and rebinds both dependent lists, regions first, so the
		/// building list follows the new region selection.
		/// </summary>
		private void ddlProjectID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlAreaID.Items.Clear();
			ddlFloor.Items.Clear();
			InitArea();
			InitFloor();
		}
		/// <summary>
		/// Only the building list depends on the region, so only it is rebuilt.
		/// </summary>
		private void ddlAreaID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ddlFloor.Items.Clear();
			InitFloor();
		}
		private void ddlFloor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}	
		#endregion		
			
		private void ddlProductType_SelectedIndexChanged(object sender, System.EventArgs e)
		{		
		}

		/// <summary>
		/// Loads all columns of houses matching both the selected project and the selected
		/// building, each falling back to "= -1" when nothing is selected, and appends one row per
		/// house tagged type 1 with its house verification code and name.
		/// </summary>
		private void GetHouseData()
		{
			#region 房间
			string[] saHouseFields=new string[1];
			string[] saHouseFieldValues=new string[2];
			string[] saHouseFieldValueEnd=new string[2];			
			saHouseFields[0]="*";
			//条件是楼ID等于真实的UUID
			saHouseFieldValues[0]="nProjectID";
			saHouseFieldValues[1]="nBuildingID";
			if(ddlProjectID.SelectedIndex>-1)
				saHouseFieldValueEnd[0]="="+int.Parse(ddlProjectID.SelectedItem.Value).ToString();
			else
				saHouseFieldValueEnd[0]="= -1";
			if(ddlFloor.SelectedIndex>-1)
				saHouseFieldValueEnd[1]="="+int.Parse(ddlFloor.SelectedItem.Value).ToString();
			else
				saHouseFieldValueEnd[1]="= -1";
			TraceDebug.nWriteLog(0,"财务设置","House/dgdBind");
			HousesDB pHousesDB=new HousesDB();
			HousesDetail[] pHousesArray=pHousesDB.GetHousesInfo(saHouseFields,saHouseFieldValues,saHouseFieldValueEnd);
			TraceDebug.nWriteLog(0,"财务设置","House/dgdBind",pHousesArray,typeof(HousesDetail));
			if(pHousesArray!=null)
			{
				// GetUpperBound(0) is the last index, so the loop covers every element; a null
				// array adds nothing.
				for(int i=0;i<=pHousesArray.GetUpperBound(0);i++)
				{
					DataRow dataRow=dtProduct.NewRow();
					dataRow[0]=pHousesArray[i].nHouseID;
					dataRow[1]=1;
					dataRow[2]="房间";
					dataRow[3]=pHousesArray[i].sHouseCode;
					dataRow[4]=pHousesArray[i].sHouseVerificationCode;
					dataRow[5]=pHousesArray[i].sHouseVerificationName;
					dtProduct.Rows.Add(dataRow);
				}
			}
					
			#endregion
		}

		/// <summary>
		/// Runs the same house query as GetHouseData but tags rows type 3 and takes the fitment
		/// verification fields, so with txtProduct -1 each house appears twice, once as a room and
		/// once as fitment.
		/// </summary>
		private void GetFitmentData()
		{
			#region 装修
			string[] saHouseFields=new string[1];
			string[] saHouseFieldValues=new string[2];
			string[] saHouseFieldValueEnd=new string[2];			
			saHouseFields[0]="*";
			//条件是楼ID等于真实的UUID
			saHouseFieldValues[0]="nProjectID";
			saHouseFieldValues[1]="nBuildingID";
			if(ddlProjectID.SelectedIndex>-1)
				saHouseFieldValueEnd[0]="="+int.Parse(ddlProjectID.SelectedItem.Value).ToString();
			else
				saHouseFieldValueEnd[0]="= -1";
			if(ddlFloor.SelectedIndex>-1)
				saHouseFieldValueEnd[1]="="+int.Parse(ddlFloor.SelectedItem.Value).ToString();
			else
				saHouseFieldValueEnd[1]="= -1";
			TraceDebug.nWriteLog(0,"财务设置","House/dgdBind");
			HousesDB pHousesDB=new HousesDB();
			HousesDetail[] pHousesArray=pHousesDB.GetHousesInfo(saHouseFields,saHouseFieldValues,saHouseFieldValueEnd);
			TraceDebug.nWriteLog(0,"财务设置","House/dgdBind",pHousesArray,typeof(HousesDetail));
			if(pHousesArray!=null)
			{
				for(int i=0;i<=pHousesArray.GetUpperBound(0);i++)
				{
					DataRow dataRow=dtProduct.NewRow();
					dataRow[0]=pHousesArray[i].nHouseID;
					dataRow[1]=3;
					dataRow[2]="装修";
					dataRow[3]=pHousesArray[i].sHouseCode;
					dataRow[4]=pHousesArray[i].sFitmentVerificationCode;
					dataRow[5]=pHousesArray[i].sFitmentVerificationName;
					dtProduct.Rows.Add(dataRow);
				}
			}
					
			#endregion
		}

		/// <summary>
		/// Applies the same project and building filter to parking spaces; rows are tagged type 2
		/// and take the parking code and parking verification fields.
		/// </summary>
		private void GetPackingData()
		{
			#region 车位
			string[] saHouseFields=new string[1];
			string[] saHouseFieldValues=new string[2];
			string[] saHouseFieldValueEnd=new string[2];			
			saHouseFields[0]="*";
			//条件是楼ID等于真实的UUID
			saHouseFieldValues[0]="nProjectID";
			saHouseFieldValues[1]="nBuildingID";
			if(ddlProjectID.SelectedIndex>-1)
				saHouseFieldValueEnd[0]="="+int.Parse(ddlProjectID.SelectedItem.Value).ToString();
			else
				saHouseFieldValueEnd[0]="= -1";
			if(ddlFloor.SelectedIndex>-1)
				saHouseFieldValueEnd[1]="="+int.Parse(ddlFloor.SelectedItem.Value).ToString();
			else
				saHouseFieldValueEnd[1]="= -1";
			TraceDebug.nWriteLog(0,"财务设置","House/dgdBind");
			ParkingsDB pHousesDB=new ParkingsDB();
			ParkingsDetail[] pParkingsArray=pHousesDB.GetParkingsInfo(saHouseFields,saHouseFieldValues,saHouseFieldValueEnd);
			TraceDebug.nWriteLog(0,"财务设置","Parking/dgdBind",pParkingsArray,typeof(ParkingsDetail));
			if(pParkingsArray!=null)
			{
				for(int i=0;i<=pParkingsArray.GetUpperBound(0);i++)
				{
					DataRow dataRow=dtProduct.NewRow();
					dataRow[0]=pParkingsArray[i].nparkingID;
					dataRow[1]=2;
					dataRow[2]="车位";
					dataRow[3]=pParkingsArray[i].sparkingCode;
					dataRow[4]=pParkingsArray[i].sParkingVerificationCode;
					dataRow[5]=pParkingsArray[i].sParkingVerificationName;
					dtProduct.Rows.Add(dataRow);
				}
			}
					
			#endregion
		}
		/// <summary>
		/// Rebuilds and binds the grid, returning 0 when rows were loaded and -1 when none were.
		/// Columns are added only while the table has none, and rows are cleared first, so repeated
		/// calls in one request do not stack rows.
		/// </summary>
		private int dgdHouseBind()
		{
			if(dtProduct.Columns.Count<1)
			{
				dtProduct.Columns.Add("nID",typeof(int));
				dtProduct.Columns.Add("nTypeID",typeof(int));
				dtProduct.Columns.Add("sTypeName",typeof(string));
				dtProduct.Columns.Add("sProductName",typeof(string));
				dtProduct.Columns.Add("sVerificationCode",typeof(string));
				dtProduct.Columns.Add("sVerificationName",typeof(string));
			}
			dtProduct.Rows.Clear();

			int nReturnResult=0;			
			// Case "4" and any unmatched value add no rows, which leads to the -1 branch below.
			switch(this.txtProduct.Text)
			{				
				case "-1"://全部
					GetHouseData();
					GetPackingData();
					GetFitmentData();
					break;
				case "1"://房间
					GetHouseData();
					break;
				case "2"://车位
					GetPackingData();
					break;
				case "3"://装修
					GetFitmentData();
					break;
				case "4"://房间 车位 装修组合
					break;
			}
			
			if(dtProduct.Rows.Count>0)
			{
				dgdHouse.AllowPaging=true;
				int iRowCount=dtProduct.Rows.Count;
				bool dataAble=(iRowCount!=0);
				int psiSize=dgdHouse.PageSize;
				int pCounts;
				// Page count is rows divided by page size, rounded up. For example, 25 rows with
				// PageSize 10 leave remainder 5, giving 3 pages, so a stored page index of 3 or
				// more is reset to 0 before binding.
				if(iRowCount%psiSize==0)
					pCounts=iRowCount/psiSize;
				else
					pCounts=iRowCount/psiSize+1;
				if(pCounts<=dgdHouse.CurrentPageIndex||dgdHouse.CurrentPageIndex<0)				
					dgdHouse.CurrentPageIndex=0;				
				if(dgdHouse.SelectedIndex==-1||dgdHouse.SelectedIndex>=iRowCount)				
					dgdHouse.SelectedIndex=0;
				dgdHouse.SelectedIndex=0;
				nReturnResult=0;
			}
			else
			{
				// An empty table is bound with paging off, so the grid shows no pager.
				dtProduct.Clear();
				dgdHouse.AllowPaging=false;
				nReturnResult=-1;
			}
			dgdHouse.DataSource=dtProduct;
			dgdHouse.DataBind();
			return nReturnResult;
		}

		private void igbCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Cancelling leaves this page for VerificationSetting.aspx without saving anything.
			Response.Redirect("VerificationSetting.aspx"); 
		}

		private void igbBegin_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{			
			// Generation runs first, then the grid is rebuilt from a fresh query of the same
			// project and building.
			CreateCode();
			//绑定数据表
			dgdHouseBind();
		}

		private void dgdHouse_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index must be set before rebinding; dgdHouseBind re-queries because
			// dtProduct holds no rows across postbacks.
			dgdHouse.CurrentPageIndex=e.NewPageIndex;
			dgdHouseBind();
		}

		/// <summary>
		/// Moves selected items from lstAllSelect to lstSelected; removing index i shifts the next
		/// item into i, so the i-- keeps it from being skipped.
		/// </summary>
		private void ibtInsert_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//从forwardadd到foarwardresult中
			for(int i=0;i<lstAllSelect.Items.Count;i++)
			{
				if(lstAllSelect.Items[i].Selected)
				{
					//从左面加入右面
					lstSelected.Items.Add(lstAllSelect.Items[i]);
					//将左边的对象删除
					this.lstAllSelect.Items.Remove(this.lstAllSelect.Items[i]);
					i--;
				}
			}
			// Both labels are rebuilt from scratch from lstSelected's full order. With link
			// character "-" and one item with text A and value x, the name becomes 前缀-A and the
			// value becomes 'HVC'+'-'+convert(nvarchar,x), the expression that ibtSave stores.
			this.lblFormulateNamePre.Text="前缀";		
			this.lblFormulateValuePre.Text="'HVC'";
			
			for(int i=0;i<lstSelected.Items.Count;i++)
			{
				lblFormulateNamePre.Text+=this.ddlLinkChar.SelectedItem.Value+lstSelected.Items[i].Text;
				lblFormulateValuePre.Text+="+'"+this.ddlLinkChar.SelectedItem.Value+"'+convert(nvarchar,"+lstSelected.Items[i].Value+")";
			}
			this.lstSelected.ClearSelection();
		}

		/// <summary>
		/// Mirror of ibtInsert: moves selected items back to lstAllSelect, using the same i-- so
		/// that shifted items are not skipped.
		/// </summary>
		private void ibtDelete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//从foarwardresult到forwardadd中
			for(int i=0;i<lstSelected.Items.Count;i++)
			{
				if(lstSelected.Items[i].Selected)
				{
					//从右面加入左面
					lstAllSelect.Items.Add(lstSelected.Items[i]);
					//将右边的对象删除
					lstSelected.Items.Remove(lstSelected.Items[i]);
					i--;
				}
			}
			// The formula labels are rebuilt from the items left in lstSelected, the same way as
			// in ibtInsert.
			this.lblFormulateNamePre.Text="前缀";		
			this.lblFormulateValuePre.Text="'HVC'";
			
			for(int i=0;i<lstSelected.Items.Count;i++)
			{
				lblFormulateNamePre.Text+=this.ddlLinkChar.SelectedItem.Value+lstSelected.Items[i].Text;
				lblFormulateValuePre.Text+="+'"+this.ddlLinkChar.SelectedItem.Value+"'+convert(nvarchar,"+lstSelected.Items[i].Value+")";
			}
			this.lstAllSelect.ClearSelection();
		}

		/// <summary>
		/// The i--,i++ step leaves i at 0, so each pass moves the current first item of lstSelected
		/// back to lstAllSelect until the list is empty.
		/// </summary>
		private void ibtClear_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//全部删除
			for(int i=0;i<lstSelected.Items.Count;i--,i++)
			{
				//从右面加入左面
				lstAllSelect.Items.Add(lstSelected.Items[i]);
				//将右边的对象删除
				lstSelected.Items.Remove(lstSelected.Items[i]);
			}
			// lstSelected is empty at this point, so the loop below adds nothing and the labels
			// keep only the bare prefix.
			this.lblFormulateNamePre.Text="前缀";		
			this.lblFormulateValuePre.Text="'HVC'";
			
			for(int i=0;i<lstSelected.Items.Count;i++)
			{
				lblFormulateNamePre.Text+=this.ddlLinkChar.SelectedItem.Value+lstSelected.Items[i].Text;
				lblFormulateValuePre.Text+="+'"+this.ddlLinkChar.SelectedItem.Value+"'+convert(nvarchar,"+lstSelected.Items[i].Value+")";
			}
		}
		/// <summary>
		/// Looks up the VerifyCode runtime parameter whose nID equals the product type and whose
		/// nProjectID equals the company ID from txtID, then shows the first match's caption and
		/// value; a null result leaves both labels unchanged.
		/// </summary>
		private void InitFormulateValue()
		{
			//编号
			string[] saField=new string[1];
			string[] saFieldValue=new string[3];
			string[] saValue=new string[3];
			saField[0]="*";
			saFieldValue[0]="sParameterName";
			saFieldValue[1]="nID";
			saFieldValue[2]="nProjectID";
			saValue[0]="='VerifyCode'";
			saValue[1]="="+int.Parse(txtProduct.Text).ToString();
			saValue[2]="="+int.Parse(txtID.Text).ToString();

			RunTimeParameterDB pRunTimeParameterDB=new RunTimeParameterDB();
			RunTimeParameterDetail[] pRunTimeParameterDetailArray=pRunTimeParameterDB.GetRunTimeParameterInfo(saField,saFieldValue,saValue);				 			
			if(pRunTimeParameterDetailArray!=null)
			{
				lblFormulateName.Text=pRunTimeParameterDetailArray[0].sParameterCaption;
				lblFormulateValue.Text=pRunTimeParameterDetailArray[0].sParameterValue;
			}
		}
		/// <summary>
		/// Saves the formula built in the Pre labels under the name VerifyCode for this company and
		/// product type, logging the inputs and the result.
		/// </summary>
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nCompanyID=int.Parse(txtID.Text);
			string sVerify="VerifyCode";
			string sFormulateName=this.lblFormulateNamePre.Text;
			string sFormulateValue=this.lblFormulateValuePre.Text;
			int nProductType=int.Parse(this.txtProduct.Text);
			RunTimeParameterDB  pRunTimeParameterDB=new RunTimeParameterDB();
			TraceDebug.nWriteLog(3,"财务设置页面层","ibtSave_Click()更新保存生成公式入口参数：","nCompanyID="+nCompanyID.ToString()+":sVerify="+sVerify+";sFormulateName="+sFormulateName+"sFormulateValue="+sFormulateValue+";nProductType="+nProductType.ToString());
			int nReturnResult=pRunTimeParameterDB.nProductUpdateVerifyFormula(nCompanyID,sVerify,sFormulateName,sFormulateValue,nProductType);
			TraceDebug.nWriteLog(3,"财务设置页面层","ibtSave_Click()更新保存生成公式返回参数：","nRerurnResult="+nReturnResult.ToString());
			// A negative result is resolved through ErrorInformationsDB and shown as a JavaScript
			// alert written into the response; otherwise the shown formula is reloaded and the
			// edit panel is hidden.
			if(nReturnResult<0)
			{
				ErrorInformationsDB pErrorInformationsDB=new ErrorInformationsDB();
				ErrorInformationsDetail pErrorInformationsDetail=		pErrorInformationsDB.GetErrorInformationsInfo(nReturnResult);	
				string js="<script language= javascript>alert('操作数据库错误："+pErrorInformationsDetail.sErrorDescription+"');</script>";
				Response.Write(js);
			}
			else
			{
				InitFormulateValue();
				this.pnlFormulate.Visible=false;
			}
		}

		private void lbtUpdate_Click(object sender, System.EventArgs e)
		{
			// Shows the formula editor; ibtSave or ibtCancel hides it again.
			this.pnlFormulate.Visible=true;
		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Hides the editor without saving; the Pre labels keep their text.
			this.pnlFormulate.Visible=false;
		}

	}
}
