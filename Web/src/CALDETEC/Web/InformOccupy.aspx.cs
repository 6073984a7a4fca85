/*
 * Shows a house-rent contract's houses, customers and terms, and updates the contract's process
 * record when the print button is pressed. On first load, Page_Load reads the operation, contract
 * and house ids from the query string and resets this user's entry in HouseRentExpense.xml. It
 * then fills the house grid, the contract's customers and the contract terms through the
 * data-access classes. A missing operation, contract or house id sends the browser back to the
 * explorer through the wait-and-redirect page. Hidden text boxes carry the contract id, the
 * comma-separated house ids and other values across postbacks, while step and the three toggle
 * buttons decide which panels show.
 */
using System;
using System.Data;

namespace CALDETEC.Web
{
	/// <summary>
	/// Control fields are bound by name to the page markup. The text boxes txtContractID,
	/// txtHouseID, txtSysOperate, txtPrecedencyID, txtOldContractID and txtEditType hold ids and
	/// flags that later postback handlers read back.
	/// </summary>
	public class InformOccupy : PageBase
	{
		protected System.Web.UI.WebControls.Label lblHouse;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpen;
		protected System.Web.UI.WebControls.Label lblHouseName;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.CheckBox chkPre;
		protected System.Web.UI.WebControls.TextBox txtPrecedencyID;
		protected System.Web.UI.WebControls.TextBox txtPrecedencyMoney;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.Label lblTotalArea;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.DataGrid dgdHouseMes;
		protected System.Web.UI.WebControls.Label lblHouseRentPrice;
		protected System.Web.UI.WebControls.Label lblHouseRentTotalPrice;
		protected System.Web.UI.WebControls.Panel pnlCustomerData;
		protected System.Web.UI.WebControls.DataGrid dgdH2C;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.Label lblSex;
		protected System.Web.UI.WebControls.DropDownList ddlCustomerSex;
		protected System.Web.UI.WebControls.DropDownList ddlOperator;
		protected System.Web.UI.WebControls.TextBox txtFirstPhone;
		protected System.Web.UI.WebControls.DropDownList ddlCustomerType;
		protected System.Web.UI.WebControls.Panel pnlCompany;
		protected System.Web.UI.WebControls.TextBox txtNameSpell_com;
		protected System.Web.UI.WebControls.TextBox txtIncorporator_com;
		protected System.Web.UI.WebControls.TextBox txtName_com;
		protected System.Web.UI.WebControls.TextBox txtCountry_com;
		protected System.Web.UI.WebControls.TextBox txtRegisterTime_com;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox txtEPostNo;
		protected System.Web.UI.WebControls.TextBox txtRegisterAddress_com;
		protected System.Web.UI.WebControls.TextBox txtAddress;
		protected System.Web.UI.WebControls.TextBox txtBusinessLicenseNo_com;
		protected System.Web.UI.WebControls.TextBox txtMobile_com;
		protected System.Web.UI.WebControls.Panel pnlPersonal;
		protected System.Web.UI.WebControls.TextBox txtNameSpell;
		protected System.Web.UI.WebControls.TextBox txtCountry;
		protected System.Web.UI.WebControls.TextBox txtRegisterTime;
		protected System.Web.UI.WebControls.TextBox txtResidence;
		protected System.Web.UI.WebControls.TextBox txtRegisterAddress;
		protected System.Web.UI.WebControls.TextBox txtPAddress;
		protected System.Web.UI.WebControls.TextBox txtIDName;
		protected System.Web.UI.WebControls.TextBox txtIDCode;
		protected System.Web.UI.WebControls.TextBox txtCompanyName;
		protected System.Web.UI.WebControls.TextBox txtMobile;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtPPostNo;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.ImageButton ibtContractOpen;
		protected System.Web.UI.WebControls.Panel pnlContractData;
		/// <summary>
		/// Set once on first load. ibtPrint_Click parses it back with int.Parse, so it must still
		/// hold the numeric contract id on postback.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtContractID;
		/// <summary>
		/// Holds one of three things: a single house id from the query string, a comma-joined list
		/// such as "12,15" from GetContractExtendsHouse, or "0" when no id was given.
		/// GetHouseInformation and ibtCancel_Click both read it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.TextBox txtEditType;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.Label lblRentBeginDate;
		protected System.Web.UI.WebControls.Label lblFitmentBeginDate;
		protected System.Web.UI.WebControls.Label lblRentEndDate;
		protected System.Web.UI.WebControls.Label lblFitmentFinishDate;
		protected System.Web.UI.WebControls.ImageButton ibtSaveContract;
		protected System.Web.UI.WebControls.ImageButton ibtPrint;
		protected System.Web.UI.WebControls.TextBox txtAdvertisementplaceDec;
		protected System.Web.UI.WebControls.TextBox txtMobilePlace;
		protected System.Web.UI.WebControls.TextBox txtTelephoneDec;
		protected System.Web.UI.WebControls.TextBox txtNoRentCourse;
		protected System.Web.UI.WebControls.TextBox txtRentCourse;
		protected System.Web.UI.WebControls.TextBox txtExpenseOperate;
		protected System.Web.UI.WebControls.TextBox txtOtherDec;
		protected System.Web.UI.WebControls.TextBox txtSysOperate;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.ImageButton ibtHandBackOpen;
		protected System.Web.UI.WebControls.Panel pnlHandBack;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Font3;
		protected System.Web.UI.WebControls.TextBox txtOldContractID;
		/// <summary>
		/// Static, so one lock object is shared by every request in the application domain.
		/// InitHouseRentExpense holds it around its load, change and save of HouseRentExpense.xml,
		/// so two requests do not interleave their edits to that file.
		/// </summary>
		private static readonly object oHouseRentExpenseLock = new object();
	
		#region 页面初始化
		//页面加载
		private void Page_Load(object sender, System.EventArgs e)
		{
			int nSysOperateID = 0;
			int nContractID = 0;

			// Everything in this block runs only on the first request. On postbacks the controls
			// keep their values from view state and posted data, and only the wired event handlers
			// do work.
			if( !IsPostBack )
			{		
				// The operation id must be present and must not be the text "0". int.Parse then
				// throws on any non-numeric value instead of redirecting.
				if( Request.Params["SysOperateID"] != null && Request.Params["SysOperateID"].ToString()!="0" )
				{
					nSysOperateID = int.Parse(Request.Params["SysOperateID"].ToString());
					this.txtSysOperate.Text = nSysOperateID.ToString();

					// Must run before InitContract, because GetContractExtendsHouse overwrites
					// txtHouseID only when the contract has linked houses; otherwise the
					// query-string value, or "0", stays.
					this.LoadHouseID();
					if( Request.Params["nContractID"] != null )
						nContractID = int.Parse(Request.Params["nContractID"].ToString());
					else
						nContractID = 0;

					// A contract id of 0, whether given or missing, sends the user back.
					// Response.Redirect with one argument ends the response, so nothing after it
					// runs.
					if( nContractID != 0 )
					{
						this.txtContractID.Text = nContractID.ToString();
						// Clears this user's previous entry in HouseRentExpense.xml before the
						// contract is shown.
						this.InitHouseRentExpense("Yes");
						InitContract(nContractID, nSysOperateID);
					}
					else
						Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID=0");
				}
				else
					Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID=0");

				// Reached only when both ids were valid. If neither the query string nor the
				// contract supplied a house, the page goes back to the explorer instead of showing
				// an empty house list.
				if( this.txtHouseID.Text == "0" )
					Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID=0");


				// Copied as given; no check is made that it is numeric.
				if( Request.Params["nPrecedencyContractID"] != null )
					this.txtPrecedencyID.Text = Request.Params["nPrecedencyContractID"].ToString();				

				int nUserID = nGetUserID();
				dgdH2C.Visible = true;
				this.ddlOperatorBind(nGetProjectID());
				// Uses the id list left in txtHouseID by LoadHouseID or GetContractExtendsHouse,
				// so the house grid shows the contract's houses when it has any.
				this.GetHouseInformation(this.txtHouseID.Text);
				// step(1) may already have run inside GetCustomer; calling it again leaves the
				// customer panel open and the contract panel closed either way.
				this.step(1);
			}

		}

		/// <summary>
		/// Event handlers are wired in InitializeComponent before base.OnInit, so they are attached
		/// before later page events fire. CALDETEC_PageInit is called after the base
		/// initialisation.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
			this.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ibtCustomerOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerOpen_Click);
			this.dgdH2C.SelectedIndexChanged += new System.EventHandler(this.dgdH2C_SelectedIndexChanged);
			this.ddlCustomerType.SelectedIndexChanged += new System.EventHandler(this.ddlCustomerType_SelectedIndexChanged);
			this.ibtContractOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtContractOpen_Click);
			this.ibtHandBackOpen.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton1_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.ibtPrint.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrint_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 公用子程序
		/// <summary>
		/// 2007-3-12
		/// 得到房屋编号
		/// </summary>
		private void LoadHouseID()
		{
			// A missing or blank nHouseID becomes "0", which Page_Load treats as no house unless
			// the contract supplies houses.
			if( Request.Params["nHouseID"]!=null && Request.Params["nHouseID"].Trim()!="" )
				this.txtHouseID.Text = Request.Params["nHouseID"].ToString();
			else
				this.txtHouseID.Text = "0";
		}

		/// <summary>
		/// 取得租赁合同部分合同数据包含的房屋ID
		/// </summary>
		/// <param name="nContractID">合同ID</param>
		private void GetContractExtendsHouse(int nContractID)
		{
			// The three arrays are parallel: field list, condition column, and operator-plus-value
			// text for each condition. Here there is one condition, nContractID equal to the
			// quoted contract id.
			string[] sField = new string[1];
			string[] sCond = new string[1];
			string[] sOperator = new string[1];
			string sHouseID = "";

			sField[0] ="*";
			sCond[0] = "nContractID";
			sOperator[0] = "='"+System.Convert.ToString(nContractID)+"'";
	
			CALDETEC.DataAccess.HouseRentContractHouseExtendsDB HouseRentContractHouseExtendsDB = new CALDETEC.DataAccess.HouseRentContractHouseExtendsDB();
			
			CALDETEC.Common.Data.HouseRentContractHouseExtendsDetail[] HouseRentContractHouseExtendsDetail = HouseRentContractHouseExtendsDB.GetHouseRentContractHouseExtendsInfo(sField, sCond, sOperator);
			// Turns the detail array into a DataTable whose columns follow the detail type, so
			// rows can be read by column name.
			System.Data.DataTable objDataTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(HouseRentContractHouseExtendsDetail,typeof(CALDETEC.Common.Data.HouseRentContractHouseExtendsDetail));
			
			// When the contract has no linked houses, txtHouseID keeps the value LoadHouseID set.
			if( objDataTable != null && objDataTable.Rows.Count > 0 )
			{
				// Joins each linked house id with a trailing comma, then the last character is
				// dropped: rows 12 and 15 give "12,15," and then "12,15".
				for( int i=0; i < objDataTable.Rows.Count; i++ )
					sHouseID = sHouseID + objDataTable.Rows[i]["nHouseID"].ToString()+",";


				if( sHouseID != null && sHouseID != "" )
				{
					sHouseID = sHouseID.Remove(sHouseID.Length-1,1);
					txtHouseID.Text = sHouseID;
				}
				else
					txtHouseID.Text = "0";
			}
		}

		/// <summary>
		/// 2007-3-11
		/// 取得要入户认购操作的合同相关信息，在此页面中显示。
		/// </summary>
		/// <param name="nContractID">合同ID</param>
		/// <param name="nSysOperateID">认购所经过的流程类型</param>
		private void InitContract(int nContractID, int nSysOperateID)
		{
			// A negative id writes a script alert and loads nothing. An id of 0 never reaches
			// here, because Page_Load redirects first.
			if( nContractID < 0 )
				Response.Write("<script language = 'javascript'>alert('生成进程失败,请稍后再进行认购！');</script>");
			else
			{
				// Houses come first so txtHouseID holds the contract's list, then customers, then
				// contract terms. All three queries filter on the same contract id.
				this.GetContractExtendsHouse(nContractID);
				this.GetCustomer(nContractID);
				this.GetContracteInfo(nContractID,nSysOperateID);
			}
		}

		/// <summary>
		/// 取得选中的认购客户
		/// </summary>
		/// <param name="nContractID">合同ID</param>
		private void GetCustomer(int nContractID)
		{
			// Same one-condition query shape as GetContractExtendsHouse, run against the
			// contract-to-customer link records.
			string[] sField = new string[1];
			string[] sCond = new string[1];
			string[] sOperator = new string[1];

			sField[0] = "*";
			sCond[0] = "nContractID";
			sOperator[0] = "='"+System.Convert.ToString(nContractID)+"'";

			CALDETEC.DataAccess.HouseRentContractCustomerExtendsDB HouseRentContractCustomerExtendsDB = new CALDETEC.DataAccess.HouseRentContractCustomerExtendsDB();
			CALDETEC.Common.Data.HouseRentContractCustomerExtendsDetail[] HouseRentContractCustomerExtendsDetail = HouseRentContractCustomerExtendsDB.GetHouseRentContractCustomerExtendsInfo(sField,sCond,sOperator);
			System.Data.DataTable objDataTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(HouseRentContractCustomerExtendsDetail,typeof(CALDETEC.Common.Data.HouseRentContractCustomerExtendsDetail));

			// With no linked customers the grid stays empty and the panels keep their state. An
			// empty grid also makes ibtContractOpen_Click refuse to open the contract panel.
			if( objDataTable != null && objDataTable.Rows.Count > 0 )
			{
				int nCustomerID = 0;
				// DisplaySelectCustomerName rebuilds the grid from its own current rows plus one
				// new customer, so calling it once per row accumulates them. Customers 5 then 8
				// give a grid of 5 after the first call and 5, 8 after the second.
				for( int i = 0; i < objDataTable.Rows.Count; i++ )
				{
					nCustomerID = int.Parse(objDataTable.Rows[i]["nCustomerID"].ToString());
					DisplaySelectCustomerName(nCustomerID);
				}
				
				pnlContractData.Visible = true;
				pnlCustomerData.Visible = true;
				this.step(1);
			}
		}

		/// <summary>
		/// 2007-3-12
		/// 显示合同相关信息
		/// </summary>
		/// <param name="nContractID">合同ID</param>
		/// <param name="nSysOperateID">系统操作ID</param>
		private void GetContracteInfo(int nContractID, int nSysOperateID)
		{
			string[] sField = new string[1];
			string[] sCond = new string[1];
			string[] sOperator = new string[1];

			sField[0] = "*";
			sCond[0] = "nContractID";
			sOperator[0] = "='"+System.Convert.ToString(nContractID)+"'";

			CALDETEC.DataAccess.HouseRentContractDB HouseRentContractDB = new CALDETEC.DataAccess.HouseRentContractDB();
			CALDETEC.Common.Data.HouseRentContractDetail[] HouseRentContractDetail = HouseRentContractDB.GetHouseRentContractInfo(sField,sCond,sOperator);
			System.Data.DataTable objDataTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(HouseRentContractDetail,typeof(CALDETEC.Common.Data.HouseRentContractDetail));
			
			// Only the first matching contract row is shown. An id with no row leaves every
			// contract box and date label as the markup set them.
			if( objDataTable != null && objDataTable.Rows.Count > 0 )
			{
				this.txtRentCourse.Text = objDataTable.Rows[0]["sRentCourse"].ToString();
				this.txtNoRentCourse.Text = objDataTable.Rows[0]["sNoRentCourse"].ToString();
				this.txtMobilePlace.Text = objDataTable.Rows[0]["sMobilePlace"].ToString();
				this.txtTelephoneDec.Text = objDataTable.Rows[0]["sTelephoneDec"].ToString();
				this.txtAdvertisementplaceDec.Text = objDataTable.Rows[0]["sAdvertisementplaceDec"].ToString();
				this.txtOtherDec.Text = objDataTable.Rows[0]["sOtherDec"].ToString();
				this.txtOldContractID.Text = objDataTable.Rows[0]["nOldContractID"].ToString();

				lblRentBeginDate.Visible = true;
				// DateTime.Parse reads the column's string form under the current culture and
				// throws on an empty value, so all four date columns must hold a date.
				DateTime dtRentBegin = System.DateTime.Parse(objDataTable.Rows[0]["dtRentBeginDate"].ToString());
				// The custom pattern gives a four-digit year, month and day with literal hyphens,
				// the same for all four contract dates.
				lblRentBeginDate.Text = dtRentBegin.ToString("yyyy-MM-dd");
				
				lblRentEndDate.Visible = true;
				DateTime dtRentEnd = System.DateTime.Parse(objDataTable.Rows[0]["dtRentEndDate"].ToString());
				lblRentEndDate.Text = dtRentEnd.ToString("yyyy-MM-dd");

				lblFitmentBeginDate.Visible = true;
				DateTime dtFitmentBegin = System.DateTime.Parse(objDataTable.Rows[0]["dtFitmentBeginDate"].ToString());
				lblFitmentBeginDate.Text = dtFitmentBegin.ToString("yyyy-MM-dd");
				
				this.lblFitmentFinishDate.Visible = true;
				DateTime dtFitmentFinish = System.DateTime.Parse(objDataTable.Rows[0]["dtFitmentFinishDate"].ToString());
				this.lblFitmentFinishDate.Text = dtFitmentFinish.ToString("yyyy-MM-dd");
			}
		}

		/// <summary>
		/// 2007-3-11
		/// 显示要入住的房屋资料
		/// </summary>
		/// <param name="sHouseID">房屋ID</param>
		/// <returns></returns>
		private int GetHouseInformation(string sHouseID)
		{
			int nReturnType = 0;

			// Every comma-separated piece must parse as an int before the ids go into the IN list.
			// Any other piece, including an empty one from a trailing comma, returns 0 with the
			// grid and labels untouched.
			foreach( string sID in sHouseID.Split(',') )
			{
				int nID;
				if( !int.TryParse(sID.Trim(), out nID) )
					return nReturnType;
			}

			CALDETEC.DataAccess.HousesDB HousesDB = new CALDETEC.DataAccess.HousesDB();
			// The validated list goes into the condition text as given; for example, "12,15"
			// yields the condition in (12,15).
			CALDETEC.Common.Data.HousesDetail[] HousesDetail =  HousesDB.GetHousesInfo("*","nHouseID"," in ("+sHouseID+")");
			System.Data.DataTable objDataTable = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(HousesDetail,typeof(CALDETEC.Common.Data.HousesDetail));

			int nCount = objDataTable.Rows.Count;
			if( objDataTable!=null && objDataTable.Rows.Count > 0 )
			{
				dgdHouseMes.DataSource = objDataTable;
				dgdHouseMes.DataBind();

				int i;
				decimal dlTotalArea = 0;
				decimal dlTotalRentPrice = 0;
				decimal dlRentPrice = 0;
				// Sums area and rent price over all rows. The average price is rounded to two
				// places with decimal.Round, which rounds halves to even: prices 30 and 45.01 give
				// 75.01 / 2 = 37.505, which rounds to 37.50.
				for( i=0; i < nCount; i++ )
				{
					dlTotalArea = dlTotalArea+decimal.Parse(objDataTable.Rows[i]["dlBuildArea"].ToString());
					dlTotalRentPrice = dlTotalRentPrice +decimal.Parse(objDataTable.Rows[i]["dlHouseRentPrice"].ToString());	
				}
				if( nCount > 0 )				
					dlRentPrice = decimal.Round(dlTotalRentPrice/nCount,2);
				
				this.lblTotalArea.Text = dlTotalArea.ToString()+"  平方米";
				// The currency text comes from the first house only, so houses with different
				// currencies all show the first one's.
				this.lblHouseRentPrice.Text = System.Convert.ToString(dlRentPrice)+"  "+objDataTable.Rows[0]["sRentCurrencyType"].ToString()+"/月/平米";
				
				// The total label reuses the same unit suffix as the average label.
				this.lblHouseRentTotalPrice.Text = System.Convert.ToString(dlTotalRentPrice) +"  "+objDataTable.Rows[0]["sRentCurrencyType"].ToString()+"/月/平米";
			}
			return nReturnType;
		}

		/// <summary>
		/// 2007-3-13
		/// 绑定客户资料中的经办人下拉列表
		/// </summary>
		/// <param name="nProjectID">项目ID</param>
		/// <returns></returns>
		private int ddlOperatorBind(int nProjectID)
		{
			// Two conditions: users of the given project whose nSystemRole equals 1. Only their
			// nUserID and sUserName are fetched.
			string[] sField = new string[2];
			string[] sCond = new string[2];
			string[] sOperator = new string[2];
			sField[0] = "nUserID";
			sField[1] = "sUserName";
	
			sCond[0] = "nProjectID";
			sCond[1] = "nSystemRole";
			sOperator[0] = "="+nProjectID.ToString();
			sOperator[1] = "=1";
	
			CALDETEC.DataAccess.Role2UserDB objUserAndRole = new CALDETEC.DataAccess.Role2UserDB();
			CALDETEC.Common.Data.UserAndRoleDetail[] objUserAndRoleInfo = objUserAndRole.rGetUserRole(sField,sCond,sOperator);
			System.Data.DataTable objU = new System.Data.DataTable();

			// With no matching users the list is not rebound and keeps whatever items it already
			// had.
			if (objUserAndRoleInfo!=null && objUserAndRoleInfo.Length>0)
			{
				objU = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(objUserAndRoleInfo,typeof(CALDETEC.Common.Data.UserAndRoleDetail));
				this.ddlOperator.DataSource = objU;
				this.ddlOperator.DataBind();
				this.ddlOperator.SelectedIndex=0;
			}
			return 0;
		}
		/// <summary>
		/// Index 0 is the personal layout and any other index is the company layout. This matches
		/// GetCustomerInfo, which sets index 0 for entity type 1 and index 1 for type 2.
		/// </summary>
		private void ddlCustomerType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( this.ddlCustomerType.SelectedIndex == 0 )
			{
				pnlCompany.Visible = false;
				pnlPersonal.Visible = true;
			}
			else
			{
				pnlCompany.Visible = true;
				pnlPersonal.Visible = false;
			}
		}
		
		/// <summary>
		/// 2007-3-19
		/// 根据不同的客户类型来显示客户的相关资料
		/// </summary>
		/// <param name="nCustomerID">客户ID</param>
		private void GetCustomerInfo( int nCustomerID )
		{
			CALDETEC.DataAccess.CustomersDB customerdb = new CALDETEC.DataAccess.CustomersDB();
			CALDETEC.Common.Data.CustomersDetail customerinfo = customerdb.GetCustomersInfo( nCustomerID );
			// A missing customer is replaced by an empty detail, so the field copies below still
			// run with default values.
			if(customerinfo == null)
				customerinfo = new  CALDETEC.Common.Data.CustomersDetail();
			
			this.txtCustomerName.Text = "";

			this.ddlCustomerSex.SelectedIndex = 0;
			// Clears any selection, then selects the first item whose value equals the customer's
			// operator id; if none matches, nothing is selected. Every item value up to the match
			// must parse as an int.
			this.ddlOperator.SelectedIndex = -1;
			int i;
			foreach( System.Web.UI.WebControls.ListItem li in this.ddlOperator.Items )
			{
				i = int.Parse(li.Value.ToString());
				if(i == customerinfo.nOperatorID)
				{
					li.Selected = true;
					break;
				}
			}
			// Disabled after the selection, so the operator shown cannot be changed on this page.
			this.ddlOperator.Enabled = false;

			// Entity type 1 shows the personal panel and type 2 the company panel. Any other type
			// leaves both panels as they were, while the shared fields below are still filled.
			if( customerinfo.nEntityTypeID == 1 )
			{
				this.pnlCompany.Visible = false;
				this.pnlPersonal.Visible = true;
				
				this.txtPPostNo.Text = customerinfo.sPostalNo;
				this.txtCustomerName.Text = customerinfo.sName;
				this.txtPAddress.Text = customerinfo.sAddress;
				// Only these two exact stored values move the sex list. Any other value leaves the
				// index 0 set above.
				if( customerinfo.sSex.Equals("男") )
					this.ddlCustomerSex.SelectedIndex=0;
				if( customerinfo.sSex.Equals("女") )
					this.ddlCustomerSex.SelectedIndex=1;
				this.ddlCustomerType.SelectedIndex = 0;
			}
			if( customerinfo.nEntityTypeID == 2 )
			{
				this.pnlCompany.Visible = true;
				this.pnlPersonal.Visible = false;
				this.ddlCustomerType.SelectedIndex = 1;

				this.txtEPostNo.Text = customerinfo.sPostalNo;
				this.txtAddress.Text = customerinfo.sAddress;
				// For companies, the name box shows the contact person and the sex list shows the
				// contact person's gender.
				this.txtCustomerName.Text = customerinfo.sOtherContactPerson;
				if( customerinfo.sContactPersonGender.Equals("男") )
					this.ddlCustomerSex.SelectedIndex=0;
				if( customerinfo.sContactPersonGender.Equals("女") )
					this.ddlCustomerSex.SelectedIndex=1;
			}
			// These fields are written to both the personal and the company boxes whatever the
			// entity type, so switching ddlCustomerType shows filled values in either panel.
			this.txtFirstPhone.Text = customerinfo.sFirstTelephone;
			this.txtNameSpell_com.Text = customerinfo.sNameSpell;
			this.txtMobile.Text = customerinfo.sMobile;
			this.txtCompanyName.Text = customerinfo.sWorkshopName;
			this.txtIDCode.Text = customerinfo.sCertificateNo;
			this.txtIDName.Text = customerinfo.sCertificateName;
			this.txtRegisterAddress.Text = customerinfo.sRegisteredAddress;
			// "d" is the current culture's short date pattern, unlike the fixed pattern used for
			// the contract dates.
			this.txtRegisterTime.Text = customerinfo.dtRegisteredTime.ToString("d");
			this.txtCountry.Text = customerinfo.sNationality;
			this.txtNameSpell.Text = customerinfo.sNameSpell;
			this.txtRegisterAddress_com.Text = customerinfo.sRegisteredAddress;
			this.txtRegisterTime_com.Text = customerinfo.dtRegisteredTime.ToString("d");
			this.txtIncorporator_com.Text = customerinfo.sIncorporator;
			this.txtName_com.Text = customerinfo.sName;
			this.txtCountry_com.Text = customerinfo.sIncorporatorNational;
			this.txtBusinessLicenseNo_com.Text = customerinfo.sBusinessLicenseNo;
			this.txtMobile_com.Text = customerinfo.sMobile;
		}

		/// <summary>
		/// 2007-3-12
		/// 显示选中的客户姓名
		/// </summary>
		/// <param name="nCustomerID">客户ID</param>
		private void DisplaySelectCustomerName(int nCustomerID)
		{
			// Builds a fresh table on each call with the five columns the grid shows. The grid's
			// cell order is 0 id, 1 name, 3 first telephone, 4 registered address and 5 operator
			// id; cell 2 is not copied.
			DataTable dt=new DataTable();
			DataRow dr=null;
			CALDETEC.Common.Data.CustomersDetail cd=null;

			//创建列
			dt.Columns.Add(new DataColumn("nCustomerID",typeof(int)));
			dt.Columns.Add(new DataColumn("sName",typeof(string)));
			dt.Columns.Add(new DataColumn("sFirstTelephone",typeof(string)));
			dt.Columns.Add(new DataColumn("sRegisteredAddress",typeof(string)));
			dt.Columns.Add(new DataColumn("nOperatorID",typeof(int)));

			//为已有的合同认购人赋值
			int i=0;
			// Copies the rows already shown from their cell text, so earlier customers survive the
			// rebind below.
			for(i=0;i<dgdH2C.Items.Count;i++)
			{
				dr=dt.NewRow();
				dr["nCustomerID"]=dgdH2C.Items[i].Cells[0].Text;
				dr["sName"]=dgdH2C.Items[i].Cells[1].Text;
				dr["sFirstTelephone"]=dgdH2C.Items[i].Cells[3].Text;
				dr["sRegisteredAddress"]=dgdH2C.Items[i].Cells[4].Text;
				dr["nOperatorID"]=dgdH2C.Items[i].Cells[5].Text;
				dt.Rows.InsertAt(dr,i);
			}

			//取出新添加的客户的信息
			if(nCustomerID>0)
			{
				cd=new CALDETEC.DataAccess.CustomersDB().GetCustomersInfo(nCustomerID);
				if(cd==null)
				{
					return;
				}
				dr=dt.NewRow();
				dr["nCustomerID"]=nCustomerID.ToString();
				dr["sName"]=cd.sName;
				dr["sFirstTelephone"]=cd.sFirstTelephone;
				dr["sRegisteredAddress"]=cd.sRegisteredAddress;
				dr["nOperatorID"]=cd.nOperatorID;
				dt.Rows.InsertAt(dr,dt.Rows.Count);
			}
			this.dgdH2C.DataSource=dt;
			this.dgdH2C.DataBind();

			// After each rebind the first row is selected and loaded. After GetCustomer's loop,
			// the first customer's details therefore fill the panels.
			if(dgdH2C.Items.Count>0)
			{
				dgdH2C.SelectedIndex=0;
				GetCustomerInfo(int.Parse(dgdH2C.SelectedItem.Cells[0].Text));
			}
		}
		#endregion

		#region 事件
		/// <summary>
		/// Reads the customer id from cell 0 of the clicked row and reloads the detail panels.
		/// int.Parse needs that cell to hold only the numeric id.
		/// </summary>
		private void dgdH2C_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nCustomerID = 0;

			nCustomerID = int.Parse(dgdH2C.SelectedItem.Cells[0].Text);
			GetCustomerInfo(nCustomerID);
			this.txtEditType.Text = "1";
		}

		/// <summary>
		/// Toggles the customer panel and keeps the grid's visibility equal to it. The open image
		/// is tan-08 and the closed image tan-07, the same pairing that step and the other toggles
		/// use.
		/// </summary>
		private void ibtCustomerOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlCustomerData.Visible = !pnlCustomerData.Visible;
			this.dgdH2C.Visible = pnlCustomerData.Visible;
			
			if( pnlCustomerData.Visible )
				ibtCustomerOpen.ImageUrl = "../Images/tan-08.gif";
			else
				ibtCustomerOpen.ImageUrl = "../Images/tan-07.gif";
		}

		/// <summary>
		/// The contract panel toggles only when the customer grid has at least one row; otherwise a
		/// script alert is written into the response.
		/// </summary>
		private void ibtContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if( dgdH2C.Items.Count == 0 )
				Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
			else
			{
				pnlContractData.Visible = !pnlContractData.Visible;
			
				if( pnlContractData.Visible )
					ibtContractOpen.ImageUrl = "../Images/tan-08.gif";
				else
					ibtContractOpen.ImageUrl = "../Images/tan-07.gif";
			}
		}

		/// <summary>
		/// Wired to ibtHandBackOpen. It toggles the hand-back panel and shows the print button
		/// whether the panel opens or closes.
		/// </summary>
		private void Imagebutton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlHandBack.Visible = !pnlHandBack.Visible;
			if( pnlHandBack.Visible )
				ibtHandBackOpen.ImageUrl = "../Images/tan-08.gif";
			else
				ibtHandBackOpen.ImageUrl = "../Images/tan-07.gif";
			this.ibtPrint.Visible = true;
		}

		/// <summary>
		/// Sets panel visibility and toggle images for stages 0 to 4. The save button is hidden in
		/// every stage, and print shows only in stages 3 and 4. Any other number leaves the panels
		/// unchanged.
		/// </summary>
		private void step( int stepNo )
		{
			switch(stepNo)
			{
				case 0:
					pnlCustomerData.Visible = false;
					pnlContractData.Visible = false;
					ibtSaveContract.Visible = false;
					ibtPrint.Visible = false;
					ibtCustomerOpen.ImageUrl = "../Images/tan-07.gif";
					ibtContractOpen.ImageUrl = "../Images/tan-07.gif";
					break;
				case 1:
					pnlCustomerData.Visible = true;
					pnlContractData.Visible = false;
					ibtSaveContract.Visible = false;
					ibtPrint.Visible = false;
					ibtCustomerOpen.ImageUrl = "../Images/tan-08.gif";
					ibtContractOpen.ImageUrl = "../Images/tan-07.gif";
					break;
				case 2:
					pnlCustomerData.Visible = false;
					pnlContractData.Visible = true;
					ibtSaveContract.Visible = false;
					ibtPrint.Visible = false;
					ibtCustomerOpen.ImageUrl = "../Images/tan-07.gif";
					ibtContractOpen.ImageUrl = "../Images/tan-08.gif";
					break;
				case 3:
					pnlCustomerData.Visible = false;
					pnlContractData.Visible = true;
					ibtSaveContract.Visible = false;
					ibtPrint.Visible = true;
					ibtCustomerOpen.ImageUrl = "../Images/tan-07.gif";
					ibtContractOpen.ImageUrl = "../Images/tan-08.gif";
					break;
				case 4:
					pnlCustomerData.Visible = false;
					pnlContractData.Visible = true;
					ibtSaveContract.Visible = false;
					ibtPrint.Visible = true;
					ibtHandBackOpen.ImageUrl = "../Images/tan-07.gif";
					ibtHandBackOpen.ImageUrl = "../Images/tan-08.gif";
					ibtContractOpen.ImageUrl = "../Images/tan-08.gif";
					break;
			}
			
				// Runs for every stepNo, including unknown ones, so the customer grid always
				// follows the customer panel.
				dgdH2C.Visible = pnlCustomerData.Visible;
						
		}

		/// <summary>
		/// 修改只取部分XML节点
		/// </summary>
		/// <param name="IsInit">初始化标志:YES初始化,NO修改</param>
		/// <returns></returns>
		private int InitHouseRentExpense(string IsInit)
		{	
			// The user id keys this user's own User element, so each user's entry is replaced
			// without touching other users' entries.
			int nUserID = nGetUserID();

			lock( oHouseRentExpenseLock )
			{
			System.Xml.XmlDocument docXML = new System.Xml.XmlDocument();
			docXML.Load(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));

			// Looks for this user's User element, with sFunction PreConcert, directly under the
			// PreConcert root.
			System.Xml.XmlNode nodeTemp = docXML.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID.ToString()+"' and @sFunction='PreConcert']");

			if(nodeTemp != null)
			{
				// With "Yes", the old element is removed and control falls through to append a
				// new, empty one in its place. Page_Load calls it this way.
				if(IsInit == "Yes")
				{
					nodeTemp.ParentNode.RemoveChild(nodeTemp);
				}	
				else 
				{
					// Any other flag keeps the element. Each RentExpense child not flagged Delete
					// is re-flagged New, and Delete-flagged ones are removed; each child must
					// carry an sOperateFlag attribute.
					System.Xml.XmlNode nodeRentExpense = docXML.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID.ToString()+"' and @sFunction='PreConcert']/RentExpense");

					System.Xml.XmlNodeList nodeList = nodeRentExpense.ChildNodes;
					System.Collections.IEnumerator ie = nodeList.GetEnumerator();		
					while(ie.MoveNext())
					{
						System.Xml.XmlNode objNode = (System.Xml.XmlNode)ie.Current;
						if(objNode.Attributes["sOperateFlag"].Value != "Delete")
							objNode.Attributes["sOperateFlag"].Value = "New";
						else
							objNode.ParentNode.RemoveChild(objNode);
					}
					// Saves and returns here, so the update path never appends a second User
					// element.
					docXML.Save(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));

					return 0;
				}	
			}

			// User
			System.Xml.XmlElement elementUser = docXML.CreateElement("User");
			elementUser.SetAttribute("nUserID",nUserID.ToString());
			elementUser.SetAttribute("sFunction","PreConcert");
				
			//房租费用
			System.Xml.XmlElement elementRentExpense = docXML.CreateElement("RentExpense");
			elementUser.AppendChild(elementRentExpense);
			
			docXML.DocumentElement.AppendChild(elementUser);		

			docXML.Save(Server.MapPath("..\\HouseRent\\HouseRentExpense.xml"));
			// Returns 0 on every path; failures loading or saving the file surface as exceptions.
			return 0;
			}
		}

		/// <summary>
		/// 2007-3-19 
		/// 写入客户、房屋、合同类型的信息
		/// </summary>
		/// <param name="nContractID">合同ID</param>
		/// <returns></returns>
		private int WriteRentHouseMes(int nContractID)
		{
			// Rewrites this user's PreConcert entry in PreConcert.xml from what the house and
			// customer grids currently show.
			int nUserID = this.nGetUserID();

			System.Xml.XmlDocument docXML = new System.Xml.XmlDocument();
			string sFunctionName = "PreConcert";
			try
			{
				docXML.Load(Server.MapPath("..\\HouseRent\\PreConcert.xml"));
				System.Xml.XmlNode nodeTemp = docXML.SelectSingleNode("PreConcert/User[@nUserID='"+nUserID.ToString()+"' and @sFunction='"+sFunctionName+"']");

				// Any earlier element for this user and function is removed first, so the new one
				// replaces it.
				if( nodeTemp != null )
					nodeTemp.ParentNode.RemoveChild(nodeTemp);
						
  
				System.Xml.XmlElement elementUser = docXML.CreateElement("User");
				elementUser.SetAttribute("nUserID", nUserID.ToString());
				elementUser.SetAttribute("sFunction", sFunctionName);
				
				//录入租赁合同的房屋、产权客户等信息
				System.Xml.XmlElement elementRentHouse = docXML.CreateElement("RentHouse");
				elementUser.AppendChild(elementRentHouse);
				
				//房屋的部分
				for(int nIndex = 0; nIndex < dgdHouseMes.Items.Count; nIndex++)
				{
					System.Xml.XmlElement elementHouse = docXML.CreateElement("HouseItem");
					elementHouse.SetAttribute("nHouseID",dgdHouseMes.Items[nIndex].Cells[0].Text);
                    elementHouse.SetAttribute("sBuildingName",dgdHouseMes.Items[nIndex].Cells[1].Text);
					elementHouse.SetAttribute("sHouseNo",dgdHouseMes.Items[nIndex].Cells[2].Text);
					elementHouse.SetAttribute("dlBuildArea",dgdHouseMes.Items[nIndex].Cells[3].Text);
					elementHouse.SetAttribute("dlHouseRentPrice",dgdHouseMes.Items[nIndex].Cells[4].Text);
					
					elementRentHouse.AppendChild(elementHouse);
                    
				}
				
				//合同客户部分
				
				System.Xml.XmlElement elementCustomer = docXML.CreateElement("Customer");
				elementUser.AppendChild(elementCustomer);
				// Customer children are also named HouseItem. Each carries the given contract id,
				// cells 0, 1 and 5 of the customer row, and a fixed nContractType of 0.
				for(int nIndex = 0; nIndex < dgdH2C.Items.Count;nIndex++)
				{
					System.Xml.XmlElement elementHouse = docXML.CreateElement("HouseItem");
					
					elementHouse.SetAttribute("nContractID",nContractID.ToString());
					elementHouse.SetAttribute("nCustomerID",dgdH2C.Items[nIndex].Cells[0].Text);
					elementHouse.SetAttribute("sCustomerName",dgdH2C.Items[nIndex].Cells[1].Text);
					elementHouse.SetAttribute("nOperatorID",dgdH2C.Items[nIndex].Cells[5].Text);
					elementHouse.SetAttribute("nContractType","0");

					elementCustomer.AppendChild(elementHouse);
				}
				
				docXML.DocumentElement.AppendChild(elementUser);
				docXML.Save(Server.MapPath("..\\HouseRent\\PreConcert.xml"));
				
				return 0;
			}
			catch
			{
				// Any failure while loading, building or saving is reported as -1; success returns
				// 0.
				return -1;
			}
		}
		#endregion

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Returns to the explorer with the current txtHouseID, which can be a comma-joined
			// list when the contract has several houses.
			Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID="+this.txtHouseID.Text+"");
		}

		private void ibtPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Fills the process record for this contract: finish time now, status 1 and system
			// operation id 97, keyed by the contract id kept in txtContractID.
			CALDETEC.Common.Data.HouseRentProcessDetail modhouserentprocessdetail = new CALDETEC.Common.Data.HouseRentProcessDetail();
			
			modhouserentprocessdetail.dtFinishTime = System.DateTime.Now;
			modhouserentprocessdetail.nCompleteStatus = 1;
			modhouserentprocessdetail.nSystemOperateID = 97;
			modhouserentprocessdetail.nContractID= int.Parse(this.txtContractID.Text);
			
			CALDETEC.DataAccess.HouseRentProcessDB objdb = new CALDETEC.DataAccess.HouseRentProcessDB();
			int result = objdb.nrUpdateHouseRentProcess(modhouserentprocessdetail);

			// A negative result is written to the debug log with its code, and the user sees no
			// message. Otherwise a script alert confirms the print.
			if( result < 0 )
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1, "设置入住通知操作错误,返回错误：" + result);
			else
				Response.Write("<script language = 'javascript'>alert('打印操作完成！');</script>");
		}
	}
}
