/*
 * Runs the workflow for changing the customers named on an existing house contract. On first entry
 * it shows the old contract's details, seeds the dgdH2C grid with that contract's current
 * customers and locks the house. The user then edits that customer list by picking from the
 * searchable dgdCustomer grid or by creating or editing a customer in the form panels. Finish
 * creates a new contract with its house-to-customer links, records the change through ProcessMng
 * and unlocks the house. State that must survive postbacks is kept in text boxes: txtHouseID,
 * txtOldContractID, txtNewContractID, txtIsQuery ("0" for a new change, "1" when viewing a stored
 * one) and txtEditType ("0" inserts a customer, "1" updates one).
 */
namespace CALDETEC.Web.Sales.SalesSpecial
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.BusinessRules;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;
	using CALDETEC.Common;
	using CALDETEC.Common.Debug;


	/// <summary>
	///		HouseRename 的摘要说明。
	/// </summary>
	public class HouseRename : CALDETEC.Web.PageBase
	{
		/// <summary>
		/// The designer binds these controls to the page markup by ID. Several handlers below read
		/// dgdH2C and dgdCustomer rows by fixed cell position, so the column layout in the markup
		/// is part of the contract with this code.
		/// </summary>
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.TextBox txtNewHouseID;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.LinkButton lbtPoundage;
		protected System.Web.UI.WebControls.Image imgPoungage;
		protected System.Web.UI.WebControls.LinkButton lbtApply;
		protected System.Web.UI.WebControls.Image imgApply;
		protected System.Web.UI.WebControls.LinkButton lbtNewHouse;
		protected System.Web.UI.WebControls.LinkButton lbtHouse;
		protected System.Web.UI.WebControls.Image imgHouse;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.Label lblHouseName;
		protected System.Web.UI.HtmlControls.HtmlForm HouseChange;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.ImageButton ibtHouseOpen;
		protected System.Web.UI.WebControls.Panel pnlHouseInfo;
		protected System.Web.UI.WebControls.Label lblCustomerName;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label lblPaymentType;
		protected System.Web.UI.WebControls.Label lblCurrency;
		protected System.Web.UI.WebControls.Label lblUnitPrice;
		protected System.Web.UI.WebControls.Label lblTotalPrice;
		protected System.Web.UI.WebControls.Label lblDiscount;
		protected System.Web.UI.WebControls.Label lblStatue;
		protected System.Web.UI.WebControls.Label lblSales;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.ImageButton ibtApplyOpen;
		protected System.Web.UI.WebControls.Panel pnlApplyInfo;
		protected System.Web.UI.WebControls.TextBox txtApplyDate;
		protected System.Web.UI.WebControls.TextBox txtReason;
		protected System.Web.UI.WebControls.ImageButton ibtNextApply;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Image Image6;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.ImageButton ibtPoundageOpen;
		protected System.Web.UI.WebControls.Panel pnlPoundageInfo;
		protected System.Web.UI.WebControls.ImageButton ibtFinish;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.ImageButton ibtAddName;
		protected System.Web.UI.WebControls.ImageButton ibtDelName;
		protected System.Web.UI.WebControls.ImageButton ibtRenameOpen;
		protected System.Web.UI.WebControls.Image imgRename;
		protected System.Web.UI.WebControls.ImageButton ibtPreRename;
		protected System.Web.UI.WebControls.ImageButton ibtNextRename;
		protected System.Web.UI.WebControls.RangeValidator rgvApplyDate;
		protected System.Web.UI.WebControls.DataGrid dgdH2C;
		protected System.Web.UI.WebControls.Panel pnlRenameInfo;
		/// <summary>
		/// Holds the contract being changed, copied from the query string or from a stored change
		/// record; it stays "0" when neither supplies one.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtOldContractID;
		/// <summary>
		/// Stays "0" until SaveContractAndH2C stores the ID of the contract it inserted. A non-zero
		/// value tells the next save to roll that contract back first.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtNewContractID;
		/// <summary>
		/// "0" sends ibtFinish_Click down the save path. "1" sends it to the payment redirect
		/// without saving anything.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtIsQuery;
		protected System.Web.UI.WebControls.RangeValidator rgvPoundage;
		protected System.Web.UI.WebControls.TextBox txtSales;
		protected System.Web.UI.WebControls.TextBox txtPoundage;
		protected System.Web.UI.WebControls.TextBox TextBox25;
		protected System.Web.UI.WebControls.ImageButton ibtPrePoundage;
		protected System.Web.UI.WebControls.Label lblDemo;
		protected System.Web.UI.WebControls.ImageButton ibtNewCustomer;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.Label lblSex;
		protected System.Web.UI.WebControls.DropDownList ddlCustomerSex;
		protected System.Web.UI.WebControls.DropDownList ddlOperator;
		protected System.Web.UI.WebControls.TextBox txtFirstPhone;
		protected System.Web.UI.WebControls.DropDownList ddlCustomerType;
		protected System.Web.UI.WebControls.TextBox txtMobile_com;
		protected System.Web.UI.WebControls.TextBox txtAddress;
		protected System.Web.UI.WebControls.TextBox txtBusinessLicenseNo_com;
		protected System.Web.UI.WebControls.DropDownList ddlIncorporatorNational;
		protected System.Web.UI.WebControls.TextBox txtEPostNo;
		protected System.Web.UI.WebControls.TextBox txtIncorporator_com;
		protected System.Web.UI.WebControls.TextBox txtNameSpell_com;
		protected System.Web.UI.WebControls.DropDownList ddlRegisteredAddress_Com;
		protected System.Web.UI.WebControls.Label lblRegisterTime_com;
		protected System.Web.UI.WebControls.Panel pnlCompany;
		protected System.Web.UI.WebControls.TextBox txtPAddress;
		protected System.Web.UI.WebControls.TextBox txtCompanyName;
		protected System.Web.UI.WebControls.TextBox txtIDCode;
		protected System.Web.UI.WebControls.TextBox txtMobile;
		protected System.Web.UI.WebControls.DropDownList ddlCertificationName;
		protected System.Web.UI.WebControls.TextBox txtPPostNo;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList ddlNational;
		protected System.Web.UI.WebControls.TextBox txtNameSpell;
		protected System.Web.UI.WebControls.DropDownList ddlRegisteredAddress;
		protected System.Web.UI.WebControls.Label lblRegisterTime;
		protected System.Web.UI.WebControls.Panel pnlPersonal;
		protected System.Web.UI.WebControls.ImageButton ibtSaveCustomerData;
		/// <summary>
		/// Receives JavaScript SetValue(...) call text built in GetCustomerInfo, one call per
		/// dropdown that must be preset for the loaded customer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtScript;
		protected System.Web.UI.UserControl UCCounty;
		/// <summary>
		/// "0" makes the next SaveCustomerData insert a new customer and "1" makes it update the
		/// loaded one. SaveCustomerData sets it back to "1" after every save.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtEditType;
		protected System.Web.UI.WebControls.RadioButtonList rblCustomerName;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.ImageButton ibtSearch;
		protected System.Web.UI.WebControls.DataGrid dgdCustomer;
		protected System.Web.UI.WebControls.ImageButton ImageButton2;
		protected System.Web.UI.WebControls.ImageButton ibtCancelSearch;
		protected System.Web.UI.WebControls.Panel pnlCustomer;
		/// <summary>
		/// Set on every request in Page_Load from the session user. It stays 0 when no user is in
		/// the session, and it is the user ID put on lock and unlock requests.
		/// </summary>
		int nUserID;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			TextBox25.Visible=false;
			// nGetUserID comes from PageBase. It is called only when the session holds a user, so
			// nUserID never reads a missing key here.
			if(Session["nUserID"] != null)
			{
				nUserID = nGetUserID();
			}
			
			// Initial binding and the product lock happen once, on the first GET. Postbacks rely
			// on view state and on the state text boxes instead.
			if(!Page.IsPostBack)
			{
				// Defaults of "0" keep the later int.Parse calls on these boxes from throwing when
				// the query string omits the values.
				txtIsQuery.Text ="0";
				txtNewContractID.Text ="0";
				txtHouseID.Text ="0";
				if(Request.Params["nHouseID"] != null)
					txtHouseID.Text = Request.Params["nHouseID"].ToString();
				
				// Each of these lists receives one fixed item. SaveCustomerData reads the posted
				// values of these lists by name through Request.Params.
				ddlIncorporatorNational.Items.Add(new ListItem("中国","100"));
				ddlNational.Items.Add(new ListItem("中国","100"));
				ddlCertificationName.Items.Add(new ListItem("- -","0"));

				// Must run before any GetCustomerInfo call, because that method selects items in
				// the two registered-address lists this binds.
				ListAllProject();
				((CALDETEC.Web.PublicPage.County)(object)this.UCCounty).ShowCounty("0","UCCounty_",true);
				// Fills ddlOperator with the project's users. GetCustomerInfo later selects the
				// customer's operator from this list, and SaveCustomerData reads it back.
				ddlOperatorBind(nGetProjectID());
				lblRegisterTime.Visible=true;
				// Emits a script that builds the client-side rlCtrl date control seeded with
				// today's date. SaveCustomerData reads the registration date from the posted field
				// txtlblRegisterTime.
				this.lblRegisterTime.Text="<SCRIPT language=javascript>var lblRegisterTime=new rlCtrl('lblRegisterTime',"+System.DateTime.Now.Year+","+System.DateTime.Now.Month+","+System.DateTime.Now.Day+");</SCRIPT>";
				lblRegisterTime_com.Visible=true;
				this.lblRegisterTime_com.Text="<SCRIPT language=javascript>var lblRegisterTime_com=new rlCtrl('lblRegisterTime_com',"+System.DateTime.Now.Year+","+System.DateTime.Now.Month+","+System.DateTime.Now.Day+");</SCRIPT>";
				
				/*若为树形菜单中的二次查询*/
				if(Request.Params["nHouseEventID"] != null)  
				{
					// A non-numeric nHouseEventID makes int.Parse throw. When no record is found,
					// the page keeps only the defaults set above.
					Common.Data.HouseRenamesDetail vHouseRenames = new HouseRenamesDB().GetHouseRenamesInfo(int.Parse(Request.Params["nHouseEventID"].ToString()));
					if(vHouseRenames != null)
					{
						// Old contract labels are filled first so lblCustomerName shows the
						// previous customers. The grid below shows the new contract's customers.
						GetContractInfo(vHouseRenames.nOldContractID);
						InitHouseRename(vHouseRenames.nHouseEventID);
						txtNewHouseID.Text = txtHouseID.Text;
						txtNewContractID.Text = vHouseRenames.nNewContractID.ToString();
						txtOldContractID.Text = vHouseRenames.nOldContractID.ToString();
						// Switches the page to view mode, so ibtFinish_Click redirects to the
						// payment page instead of creating a second contract.
						txtIsQuery.Text="1";
						ibtFinish.ImageUrl ="../../Images/Stat-009.gif";
						ibtFinish.AlternateText="财务操作";
						txtOldContractID.Text = vHouseRenames.nOldContractID.ToString();
						// The grid is loaded from the new contract. The add and remove buttons are
						// then hidden, so this list cannot be edited in view mode.
						DisplayData(vHouseRenames.nNewContractID);
						ibtAddName.Visible =false;
						ibtDelName.Visible =false;
					}
				}
				else  //第一次进入编辑
				{
					// New change: with no nContractID in the query string, the old contract stays
					// "0".
					txtOldContractID.Text ="0";
					if(Request.Params["nContractID"] != null)
						txtOldContractID.Text = Request.Params["nContractID"].ToString();

					GetContractInfo(int.Parse(txtOldContractID.Text));
					InitData();
					// The grid starts as a copy of the old contract's customers. The user edits
					// from the current owners, and Finish detects "no change" by comparing names.
					DisplayData(int.Parse(txtOldContractID.Text));
					// Empty search text becomes LIKE '%%', which lists every customer visible to
					// this project, user and role.
					DisplayCustomerNameList("");
					// Setup toggles, so this flips whatever visibility the markup gave the apply
					// panel and then syncs all header images.
					Setup(1);
					
					// Locks the house (product type 1) with status 0 while the change is in
					// progress. ibtFinish_Click and ibtCancel_Click release it with status 1. The
					// returned value is not inspected.
					ProductLockDetail vProductLock = new ProductLockDetail();
					vProductLock.nLockStatus = 0;
					vProductLock.nLockUserID = nUserID;
					vProductLock.nProductID = int.Parse(txtHouseID.Text);
					vProductLock.nProductType = 1;
					vProductLock.sLockReason ="更名";
					int nLock = new ProcessMng().nLockProduct(vProductLock);
				}
			}
		}
		#region 初始化界面

		//初始化面面
		private void InitData()
		{
			// Stored as a culture-formatted short date. ibtFinish_Click parses it back with
			// DateTime.Parse under the same culture.
			this.txtApplyDate.Text = System.DateTime.Now.ToShortDateString();
			// Requires Session["sUserName"]; if that key is missing, ToString throws
			// NullReferenceException.
			this.txtSales.Text = Session["sUserName"].ToString();
		}

		//初始化客户名称
		private void InitCustomerName()
		{
			// Passing 0 makes AddCustomerName rebuild the grid from its own rows without appending
			// a customer.
			AddCustomerName(0);
		}

		//初始化租户名称
		private void InitHouseRename(int nHouseRenameID) 
		{
			// Restores the reason, date and charge from the stored change record. The charge is
			// formatted "n2", so 1500 shows as "1,500.00" in the current culture.
			HouseRenamesDetail vHouseRenames = new HouseRenamesDB().GetHouseRenamesInfo(nHouseRenameID);
			if(vHouseRenames != null)
			{
				txtReason.Text = vHouseRenames.sReason;
				txtApplyDate.Text = vHouseRenames.dtHandlingChargeDate.ToString("d");
				txtPoundage.Text = vHouseRenames.dlHandlingCharge.ToString("n2");
				// Always shows the current session user, not any user stored with the record.
				txtSales.Text = Session["sUserName"].ToString();
			}
		}

		//根据合同ID，取相应合同的信息
		private void GetContractInfo(int nContractID)
		{
			// When no contract is found, nothing is written and the labels keep their markup
			// values.
			ContractsDetail vContracts = new ContractsDB().GetContractsInfo(nContractID);
			if(vContracts != null)
			{
				this.lblCustomerName.Text = vContracts.sCustomerName;
				this.lblDate.Text =  vContracts.dtSalesTime.ToShortDateString();
				this.lblPaymentType.Text = vContracts.sPaymentMethod;
				this.lblUnitPrice.Text = vContracts.dlSaleUnitPrice.ToString("n2");
				this.lblTotalPrice.Text = vContracts.dlSaleTotalPrices.ToString("n2");
				// The discount is stored as a fraction and shown as a percentage, so 0.95 displays
				// as "95.00".
				this.lblDiscount.Text = (vContracts.dlDiscount*100).ToString("n2");
				this.lblCurrency.Text = vContracts.sCurrencySystemCode;
				this.lblSales.Text = vContracts.sSales;
				//统一取房间相关信息
				HousesDetail vHouses = new HousesDetail();
				vHouses = new HousesDB().GetHousesInfo(vContracts.nHouseID);
				// Status and house name come from the house record referenced by the contract, not
				// from the house ID in the query string.
				this.lblStatue.Text = vHouses.sSaleStatusDesc;
				this.lblHouseName.Text = vHouses.sHouseName;
			}
		}
		#endregion
	
		#region 变更客户名的代码

		/// <summary>
		/// Builds parallel name and value arrays that CustomersDB combines into one condition per
		/// pair. Each value carries its own operator, such as "=1" or "like '%x%'".
		/// </summary>
		private void DisplayCustomerNameList(string sSearchTxt)
		{
			//设置查询结果
			string[] sQueryContent = new string[4]{"nCustomerID","sName","sFirstTelephone","sIDCard"};
			//设置查询条件
			string[] sParamName = new string[5];
			// Radio index 0 searches the spelling column; any other selection searches the name
			// column.
			if(rblCustomerName.SelectedIndex==0)
				sParamName[0]="sNameSpell";
			else
				sParamName[0]="sName";
			sParamName[1]="nAvailableStatus";
			sParamName[2]="nProjectID";
			sParamName[3]="nOperatorID";
			sParamName[4]="nRoleID";
			string[] sParamValue = new string[5];
			// Single quotes are doubled and the text is wrapped in wildcards, so O'Neil becomes
			// '%O''Neil%'. A null argument becomes an empty string through the + "" concatenation.
			sSearchTxt="'%"+(sSearchTxt+"").Replace("'","''")+"%'";
			sParamValue[0]="like "+sSearchTxt;
			sParamValue[1]="=1";
			// Results are restricted to the session's project, user and role. Each of these
			// session keys must exist, or ToString throws.
			sParamValue[2]="="+Session["nProjectID"].ToString();
			sParamValue[3]="="+Session["nUserID"].ToString();
			sParamValue[4]="="+Session["nRoleID"].ToString();

			CustomersDetail[] vCustomers = new CustomersDB().GetCustomersInfo(sQueryContent,sParamName,sParamValue);
			DataTable vTB = ArraryToDataTable.rConvertArraryToDataTable(vCustomers,typeof(CustomersDetail));
			if(vCustomers != null)
			{
				dgdCustomer.AllowPaging =true;
				// Page count is rows divided by page size, rounded up. For example, 25 rows at
				// size 10 gives 25/10+1 = 3 pages.
				int nRowSum = vTB.Rows.Count,nPageSum;
				int Page_Size = dgdCustomer.PageSize;

				if(nRowSum%Page_Size ==0)
					nPageSum = nRowSum/Page_Size;
				else
					nPageSum = nRowSum/Page_Size +1;

				// Resets a page index that a narrower search has left past the last page. For
				// example, index 4 with only 3 pages goes back to 0.
				if( nPageSum <= dgdCustomer.CurrentPageIndex || dgdCustomer.CurrentPageIndex < 0)
					dgdCustomer.CurrentPageIndex = 0;

				// Keeps the selection inside the result, so ImageButton2_Click always finds a
				// selected row.
				if(dgdCustomer.SelectedIndex == -1 || dgdCustomer.SelectedIndex >= nRowSum)
					dgdCustomer.SelectedIndex = 0;
			}
			else
			{
				// Shows a single placeholder row with customer ID "0". AddCustomerName ignores IDs
				// that are not positive, so choosing this row adds nothing.
				vTB.Clear();
				DataRow vDR = vTB.NewRow();
				vDR["nCustomerID"] = "0";
				vDR["sName"]="没有客户资料";
				vDR["sMobile"] ="";
				vDR["sIDCard"]="";
				vTB.Rows.InsertAt(vDR,0);
				// Paging is turned off so the single placeholder row shows without a pager.
				dgdCustomer.AllowPaging = false;
				dgdCustomer.SelectedIndex = 0;
			}

			dgdCustomer.DataSource = vTB;
			dgdCustomer.DataBind();
		}


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires every handler before base.OnInit runs. CALDETEC_PageInit, from
		/// PageBase, runs after both.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			//RSMS登陆参数初始化
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			lbtHouse.Click += new EventHandler(lbtHouse_Click);
			lbtApply.Click += new EventHandler(lbtApply_Click);
			lbtNewHouse.Click += new EventHandler(lbtNewHouse_Click);
			lbtPoundage.Click += new EventHandler(lbtPoundage_Click);
			ibtHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(ibtHouseOpen_Click);
			ibtApplyOpen.Click += new System.Web.UI.ImageClickEventHandler(ibtApplyOpen_Click);
			ibtNextApply.Click += new System.Web.UI.ImageClickEventHandler(ibtNextApply_Click);
			ibtRenameOpen.Click += new System.Web.UI.ImageClickEventHandler(ibtRenameOpen_Click);
			dgdH2C.SelectedIndexChanged += new System.EventHandler(dgdH2C_SelectedIndexChanged);
			ibtNewCustomer.Click += new System.Web.UI.ImageClickEventHandler(ibtNewCustomer_Click);
			ibtAddName.Click += new System.Web.UI.ImageClickEventHandler(ibtAddName_Click);
			ibtDelName.Click += new System.Web.UI.ImageClickEventHandler(ibtDelName_Click);
			ibtSaveCustomerData.Click += new System.Web.UI.ImageClickEventHandler(ibtSaveCustomerData_Click);
			ddlCustomerType.SelectedIndexChanged += new EventHandler(ddlCustomerType_SelectedIndexChanged);
			ibtPreRename.Click += new System.Web.UI.ImageClickEventHandler(ibtPreRename_Click);
			ibtNextRename.Click += new System.Web.UI.ImageClickEventHandler(ibtNextRename_Click);
			ibtPoundageOpen.Click += new System.Web.UI.ImageClickEventHandler(ibtPoundageOpen_Click);
			ibtPrePoundage.Click += new System.Web.UI.ImageClickEventHandler(ibtPrePoundage_Click);
			ibtFinish.Click += new System.Web.UI.ImageClickEventHandler(ibtFinish_Click);
			ibtCancel.Unload += new EventHandler(ibtCancel_Unload);
			ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(ibtCancel_Click);
			dgdCustomer.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(dgdCustomer_PageIndexChanged);
			ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(ImageButton2_Click);
			ibtCancelSearch.Click += new System.Web.UI.ImageClickEventHandler(ibtCancelSearch_Click);
			ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(ibtSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		//客户姓名选择结束
		#endregion
		#region 代码
		private void lbtHouse_Click(object sender, System.EventArgs e)
		{ Setup(0);}

		/// <summary>
		/// The link buttons and the open image buttons map to the same section numbers: 0 house, 1
		/// application, 2 new customers, 3 handling charge.
		/// </summary>
		private void lbtApply_Click(object sender, System.EventArgs e)
		{ Setup(1);}

		private void lbtNewHouse_Click(object sender, System.EventArgs e)
		{ Setup(2);}
		
		private void lbtPoundage_Click(object sender, System.EventArgs e)
		{ Setup(3);}
		
		private void ibtHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{ Setup(0);}
		private void ibtApplyOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{ Setup(1);}
		
		private void ibtRenameOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{ Setup(2);}

		private void ibtPoundageOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{ Setup(3); }
		
		/// <summary>
		/// Flips the visibility of the one panel named by nSetupNo. Any other number flips nothing
		/// but still syncs the header images.
		/// </summary>
		private void Setup(int nSetupNo)
		{
			try
			{
				switch(nSetupNo)
				{
					case 0:
						pnlHouseInfo.Visible = !pnlHouseInfo.Visible;
						break;
					case 1:
						pnlApplyInfo.Visible = !pnlApplyInfo.Visible;
						break;
					case 2:
						pnlRenameInfo.Visible = !(pnlRenameInfo).Visible;
						break;
					case 3:
						pnlPoundageInfo.Visible = !(pnlPoundageInfo).Visible;
						break;
				}
							
				// Every section's indicator image and open/closed icon is re-derived from its
				// panel's current visibility. This keeps the headers correct after the next and
				// previous handlers force panels hidden.
				if(pnlHouseInfo.Visible)
				{
					imgHouse.Visible = true;	
					ibtHouseOpen.ImageUrl = "../../Images/tan-08.gif";
				}	
				else
				{
					imgHouse.Visible = false;	
					ibtHouseOpen.ImageUrl = "../../Images/tan-07.gif";
				}
	
				if(pnlApplyInfo.Visible)
				{
					imgApply.Visible = true;	
					ibtApplyOpen.ImageUrl = "../../Images/tan-08.gif";
				}	
				else
				{
					imgApply.Visible = false;	
					ibtApplyOpen.ImageUrl = "../../Images/tan-07.gif";
				}
					
				if((pnlRenameInfo).Visible)
				{
					imgRename.Visible = true;	
					ibtRenameOpen.ImageUrl = "../../Images/tan-08.gif";
				}	
				else
				{
					imgRename.Visible = false;
					ibtRenameOpen.ImageUrl = "../../Images/tan-07.gif";
				}
					
				if((pnlPoundageInfo).Visible)
				{
					imgPoungage.Visible = true;	
					ibtPoundageOpen.ImageUrl = "../../Images/tan-08.gif";
				}
				else
				{
					imgPoungage.Visible = false;	
					ibtPoundageOpen.ImageUrl = "../../Images/tan-07.gif";
				}
			}
			catch
			{
			}
		}
		
		//下一步必须进行的处理及跳步处理
		private void ibtNextApply_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{ 
			// Both panels are forced hidden first, so Setup(2) always flips rename from false to
			// true. The net result is that the application panel closes and the rename panel
			// opens.
			pnlApplyInfo.Visible=false;
			pnlRenameInfo.Visible = false;
			Setup(2);
		}
		
		/// <summary>
		/// Net result: the rename panel closes and the charge panel opens.
		/// </summary>
		private void ibtNextRename_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlRenameInfo.Visible = false;
			pnlPoundageInfo.Visible=false;
			Setup(3);
		}
		
		/// <summary>
		/// Net result: the rename panel closes and the application panel opens.
		/// </summary>
		private void ibtPreRename_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlRenameInfo.Visible = false;
			pnlApplyInfo.Visible=false;
			Setup(1);
		}
		
		/// <summary>
		/// Net result: the charge panel closes and the rename panel opens.
		/// </summary>
		private void ibtPrePoundage_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlPoundageInfo.Visible=false;
			pnlRenameInfo.Visible = false;
			Setup(2);
		}
		//必须进行的处理及跳步处理结束

		
		//输入全部信息后，存数据库及调整流动方向
		private void ibtFinish_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sTemp;
			// In the new-change path, any failure before the unlock leaves the house locked, so
			// the user must cancel to release it.
			if(txtIsQuery.Text =="0")//非修改
			{
				// SaveContractAndH2C returns the new contract ID on success. It returns 0 when the
				// customers are unchanged and a negative code when an insert fails, so any value
				// of 0 or less stops here.
				if(SaveContractAndH2C() <= 0)
				{
					sTemp = "<script language= javascript>alert('生成新合同失败');</script>";
					Response.Write(sTemp);
					return;
				}
				
				// Re-reads the inserted contract to get the comma-joined customer names and
				// currency that SaveContractAndH2C wrote.
				ContractsDetail vNewContracts = new ContractsDB().GetContractsInfo(int.Parse(txtNewContractID.Text));				
				
				//更名表对象
				HouseRenamesDetail vHouseRenames = new HouseRenamesDetail();
				vHouseRenames.nNewContractID = int.Parse(txtNewContractID.Text);
				vHouseRenames.nOldContractID = int.Parse(txtOldContractID.Text);
				vHouseRenames.sReason = txtReason.Text;
				vHouseRenames.dtHandlingChargeDate = System.DateTime.Parse(txtApplyDate.Text);
				vHouseRenames.sOldCustomerName = lblCustomerName.Text;
				vHouseRenames.sNewCustomerName = vNewContracts.sCustomerName;
				vHouseRenames.sCurrencySystemCode = vNewContracts.sCurrencySystemCode;
				// The first grid row supplies the new customer ID here and in the event record, so
				// the grid must hold at least one row.
				vHouseRenames.nNewCustomerID = int.Parse(dgdH2C.Items[0].Cells[0].Text);
				House2CustomerDetail[] vOldH2C = new House2CustomerDB().GetHouse2CustomerInfo(new string[1]{"*"},new string[1]{"nContractID"},new string[1]{"="+vHouseRenames.nOldContractID});
				// The old customer is the first link found for the old contract, or 0 when the
				// contract has none.
				vHouseRenames.nOldCustomerID = (vOldH2C != null && vOldH2C.Length > 0) ? vOldH2C[0].nCustomerID : 0;
				vHouseRenames.nProjectID = nGetProjectID();
				// decimal.Parse throws FormatException if the charge text is not a number in the
				// current culture.
				vHouseRenames.dlHandlingCharge = decimal.Parse(txtPoundage.Text);
				//事件表对象
				HouseEventsDetail vHouseEvents = new HouseEventsDetail();
				// Every date on the event record is set to today.
				vHouseEvents.dtApplyDate = System.DateTime.Today;
				vHouseEvents.dtCheckDate = System.DateTime.Today;
				vHouseEvents.dtConfirmDate=System.DateTime.Today;	
				vHouseEvents.dtFinanceCheckDate =System.DateTime.Today;
				vHouseEvents.dtHappenDateTime =System.DateTime.Today;
				vHouseEvents.nContractID = int.Parse(txtOldContractID.Text);
				vHouseEvents.nCustomerID  = int.Parse(dgdH2C.Items[0].Cells[0].Text);
				vHouseEvents.sDescription = System.DateTime.Today.ToString("d") + "--客户：" +  vNewContracts.sCustomerName + "--更名";
				vHouseEvents.nEventType=2;
				vHouseEvents.nHouseID= int.Parse(txtHouseID.Text);
				vHouseEvents.nProcessID = -1;
				vHouseEvents.nProjectID = nGetProjectID();
				//操作表对象
				OperatorDetail vOperator = new OperatorDetail();
				vOperator.dtOperatorDate = System.DateTime.Today;
				vOperator.nCompanyID = nGetCompanyID();
				vOperator.nOperatorID = nGetUserID();
				vOperator.nProjectID = nGetProjectID();
				// Records the change together with the operator and event records. Its result is
				// not checked before the house is unlocked.
				int nInsert = new ProcessMng().nChangeHouseRename(vHouseRenames,0,vOperator,vHouseEvents);

				// Mirrors the lock taken in Page_Load, using the same user, product ID, type and
				// reason but status 1.
				ProductLockDetail vProductLock = new ProductLockDetail();
				vProductLock.nLockStatus = 1;
				vProductLock.nLockUserID = nUserID;
				vProductLock.nProductID = int.Parse(txtHouseID.Text);
				vProductLock.nProductType = 1;
				vProductLock.sLockReason ="更名";
				int nLock = new ProcessMng().nUnLockProduct(vProductLock);

				Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID="+txtHouseID.Text);
		
			}
			else
			{
				// In view mode nothing is saved; the user is sent to the payment operation for the
				// old contract. The nested parameters are joined with "||" and "$$" instead of
				// "&", so they stay inside the single outer ReturnUrl value.
				string sRedirect="";
				string sBackURL="";
				sBackURL = "Velvaria.aspx?nHouseID="+txtHouseID.Text;
				sRedirect = "../../Include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+txtOldContractID.Text+"$$nProductType=1||ReturnUrl=../Sales/"+sBackURL;
				Response.Redirect(sRedirect);
			}
		}

		//选择房间
		private void ibtSelectHouse_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("../SelectHouse.aspx?ReturnURL=HouseChange.aspx");
		}

		#region 查询客户代码

		private void ibtAddFind_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Opens the customer search panel and lists all customers by passing empty search
			// text.
			pnlCustomer.Visible = true;
			DisplayCustomerNameList("");
		}

		private void ibtUpdateFind_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlCustomer.Visible = true;
			DisplayCustomerNameList("");
		}

		private void ibtCancelSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Closes the search panel and shows again the dropdowns that ibtAddName_Click hid.
			pnlCustomer.Visible = false;
			vddlVisible(true);
		}

		private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Keeps the current page index; DisplayCustomerNameList resets it to 0 if the new
			// result has fewer pages.
			DisplayCustomerNameList(this.txtName.Text);
		}

		#endregion
		
		private int SaveContractAndH2C()
		{
			int nTempID=0;
			string sTemp="";
			// Joins column 1 (name) of every grid row with commas. For example, rows "A" and "B"
			// give "A,B", and an empty grid gives "".
			if(dgdH2C.Items.Count>0)
				sTemp=dgdH2C.Items[0].Cells[1].Text.ToString();
			for(int i=1;i<dgdH2C.Items.Count;i++)
				sTemp=sTemp+","+dgdH2C.Items[i].Cells[1].Text;
			// An unchanged name list means no change, so it returns 0. The caller then shows its
			// own failure alert after this one.
			if(sTemp == lblCustomerName.Text)
			{
				sTemp = "<script language= javascript>alert('客户没有更改，请更改客户');</script>";
				Response.Write(sTemp);
				return 0;
			}

			// A contract created by an earlier Finish on this page is rolled back before another
			// is inserted. Repeated attempts therefore leave only the latest contract.
			if(int.Parse(txtNewContractID.Text) != 0)  //退回最先生成的合同。
				new ProcessDB().nBackProcess(int.Parse(txtNewContractID.Text),1);		

			//合同表对象
			ContractsDetail vContracts = new ContractsDB().GetContractsInfo(int.Parse(txtOldContractID.Text));
			vContracts.sCustomerName = sTemp;
			vContracts.nUserID = nGetUserID();
			vContracts.nOldContractID = int.Parse(txtOldContractID.Text);
			vContracts.nActivityStatus = 0;
			//操作表对象
			OperatorDetail vOperator = new OperatorDetail();
			vOperator.dtOperatorDate = System.DateTime.Today;
			vOperator.nCompanyID = nGetCompanyID();
			vOperator.nOperatorID = nGetUserID();
			vOperator.nProjectID = nGetProjectID();

			nTempID = new ContractsMng().nInsertContracts(vContracts,vOperator);
			// Stored immediately, even when the insert returned a negative code. The next Finish
			// then sees a non-zero value here.
			txtNewContractID.Text = nTempID.ToString();

			if(nTempID < 0)
			{
				TraceDebug.nWriteLog(0,"认购房间(新增合同出错)","SaveContractAndH2C",
					"返回值="+nTempID);
				return nTempID;
			}

			//H2C对象
			House2CustomerDetail vH2C  = null;
			//合同对客户对象
			ContractCustomerExtendsDetail vContractCustomerExtends = null;

			int nReturn=0;
			// Each grid row gets one house-to-customer link and one contract-customer record. The
			// first failure returns its negative code, and rows already inserted remain.
			for(int i=0;i<dgdH2C.Items.Count;i++)
			{
				vH2C = new House2CustomerDetail();
				vH2C.dtCreateTime = System.DateTime.Today;
				vH2C.dtUpdateTime = System.DateTime.Today;
				vH2C.nActivityStatus = 1;
				vH2C.nContractID = nTempID;
				vH2C.nCustomerID = int.Parse(dgdH2C.Items[i].Cells[0].Text.ToString());
				vH2C.nHouseID = int.Parse(txtHouseID.Text);
				vH2C.nProjectID = nGetProjectID();

				nReturn = new House2CustomerMng().nInsertHouse2Customer(vH2C,vOperator);
				if(nReturn < 0)
				{
					TraceDebug.nWriteLog(0,"认购房间(新增H2C出错)","House2CustomerMng().nInsertHouse2Customer",
						"返回值="+nReturn);
					return nReturn;
				}
				
				vContractCustomerExtends = new ContractCustomerExtendsDetail();
				vContractCustomerExtends.nContractID = nTempID;
				vContractCustomerExtends.nCustomerID = int.Parse(dgdH2C.Items[i].Cells[0].Text.ToString());
				nReturn = new ContractCustomerExtendsDB().nInsertContractCustomerExtends(vContractCustomerExtends);

				if(nReturn < 0)
				{
					TraceDebug.nWriteLog(0,"认购房间(新增合同对客户表记录出错)","nInsertContractCustomerExtends",
						"返回值="+nReturn);
					return nReturn;
				}	
			}

			return nTempID;
		}

		/// <summary>
		/// Rebuilds dgdH2C from the contract's house-to-customer links, fetching each customer's
		/// details. With contract ID 0, or when no links are found, the grid is not rebound and
		/// keeps its previous rows.
		/// </summary>
		private void DisplayData(int nContractID)
		{
			string[] sQueryContent = new string[1]{"*"};
			string[] sParamName = new string[1]{"nContractID"};
			string[] sParamValue = new string[1]{"="+nContractID};

			DataTable vT =new DataTable();
			DataRow vDR = null;
			CustomersDetail vCustomers = null;
			vT.Columns.Add(new DataColumn("nCustomerID", typeof(int)));	
			vT.Columns.Add(new DataColumn("sName", typeof(string)));	
			vT.Columns.Add(new DataColumn("sFirstTelephone", typeof(string)));	
			vT.Columns.Add(new DataColumn("sRegisteredAddress", typeof(string)));	
			vT.Columns.Add(new DataColumn("nOperatorID", typeof(int)));	

			if(nContractID != 0)
			{
				House2CustomerDetail[] vHouse2Customers = new House2CustomerDB().GetHouse2CustomerInfo(sQueryContent,sParamName,sParamValue);
				if(vHouse2Customers == null)
				{
					TraceDebug.nWriteLog(0,"认购房间(查询H2C 资料不存在)","DisplayH2C",
						"sQueryContent="+sQueryContent+", sParamName="+sParamName+", sParamValue="+sParamValue);	
				}
				else
				{
					for(int i=0;i<vHouse2Customers.Length;i++)
					{
						vDR = vT.NewRow();
						vDR["nCustomerID"] = vHouse2Customers[i].nCustomerID;
						vCustomers = new CustomersDB().GetCustomersInfo(vHouse2Customers[i].nCustomerID);
						vDR["sName"] = vCustomers.sName;
						vDR["sFirstTelephone"] = vCustomers.sFirstTelephone;
						vDR["sRegisteredAddress"] = vCustomers.sRegisteredAddress;
						vDR["nOperatorID"] = vCustomers.nOperatorID;
						// Inserting at index i on a table holding i rows appends, so rows keep the
						// order of the links.
						vT.Rows.InsertAt(vDR,i);
					}	
					dgdH2C.DataSource = vT;
					dgdH2C.DataBind();
				}
			}
		}

		// 只在点击删除键时发生，网格水平上移一位
		private void RemoveSelectCustomerName(int Index)
		{
			//重新把数据表放到数据表里面
			DataTable vT =new DataTable();
			DataRow vDR = null;
			vT.Columns.Add(new DataColumn("nCustomerID", typeof(int)));	
			vT.Columns.Add(new DataColumn("sName", typeof(string)));	
			vT.Columns.Add(new DataColumn("sFirstTelephone", typeof(string)));	
			vT.Columns.Add(new DataColumn("sRegisteredAddress", typeof(string)));	
			vT.Columns.Add(new DataColumn("nOperatorID", typeof(int)));	
			 
			for(int i=0;i<dgdH2C.Items.Count;i++)
			{
				// After the skipped row, i runs one past the row count. InsertAt with a position
				// beyond the count appends, so removing row 1 of 3 still yields the old rows 0 and
				// 2 in order.
				if(i!=Index)
				{
					vDR = vT.NewRow();
					// Cell text goes into int columns, where DataTable converts it. Text that is
					// not numeric makes the assignment throw.
					vDR["nCustomerID"] = dgdH2C.Items[i].Cells[0].Text;
					vDR["sName"] = dgdH2C.Items[i].Cells[1].Text;
					vDR["sFirstTelephone"] = dgdH2C.Items[i].Cells[3].Text;
					vDR["sRegisteredAddress"] = dgdH2C.Items[i].Cells[4].Text;
					vDR["nOperatorID"] = dgdH2C.Items[i].Cells[5].Text;
					vT.Rows.InsertAt(vDR,i);
				}
			}
			dgdH2C.DataSource = vT;
			dgdH2C.DataBind();
		}

		/// <summary>
		/// Copies the grid's current rows, appends the given customer when its ID is positive, and
		/// rebinds. No duplicate check is made, so adding a listed customer again produces a second
		/// row.
		/// </summary>
		private void AddCustomerName(int nCustomerID)
		{
			//重新把数据表放到数据表里面
			DataTable vT =new DataTable();
			DataRow vDR = null;
			CustomersDetail vCustomers = null;
			vT.Columns.Add(new DataColumn("nCustomerID", typeof(int)));	
			vT.Columns.Add(new DataColumn("sName", typeof(string)));	
			vT.Columns.Add(new DataColumn("sFirstTelephone", typeof(string)));	
			vT.Columns.Add(new DataColumn("sRegisteredAddress", typeof(string)));	
			vT.Columns.Add(new DataColumn("nOperatorID", typeof(int)));	

			for(int i=0;i<dgdH2C.Items.Count;i++)
			{
				vDR = vT.NewRow();
				vDR["nCustomerID"] = dgdH2C.Items[i].Cells[0].Text;
				vDR["sName"] = dgdH2C.Items[i].Cells[1].Text;
				vDR["sFirstTelephone"] = dgdH2C.Items[i].Cells[3].Text;
				vDR["sRegisteredAddress"] = dgdH2C.Items[i].Cells[4].Text;
				vDR["nOperatorID"] = dgdH2C.Items[i].Cells[5].Text;
				vT.Rows.InsertAt(vDR,i);
			}
			if(nCustomerID > 0)
			{
				vCustomers = new CustomersDB().GetCustomersInfo(nCustomerID);
				vDR = vT.NewRow();
				vDR["nCustomerID"] = nCustomerID.ToString();
				vDR["sName"] = vCustomers.sName;
				vDR["sFirstTelephone"] = vCustomers.sFirstTelephone;
				vDR["sRegisteredAddress"] = vCustomers.sRegisteredAddress;
				vDR["nOperatorID"] = vCustomers.nOperatorID;
				vT.Rows.InsertAt(vDR,vT.Rows.Count);
			}
			dgdH2C.DataSource = vT;
			dgdH2C.DataBind();
		}

		/// <summary>
		/// Does nothing unless a grid row is selected. Selection comes from the grid's select
		/// command or from DisplaySelectCustomerName.
		/// </summary>
		private void ibtDelName_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(dgdH2C.Items.Count == 0)
				return;
			if(dgdH2C.SelectedItem==null)//删除客户
				return;
			RemoveSelectCustomerName(dgdH2C.SelectedIndex);
		}
		
		//根据所选客户名称生成切换后的客户名称显示
		private void ibtAddName_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Opens the search panel and hides the form's dropdowns and county control while it is
			// shown.
			pnlCustomer.Visible = true;
			vddlVisible(false);
			dgdCustomer.Visible = true;
		}
	
		/// <summary>
		/// Does nothing without a selection. A placeholder row with ID 0 is passed through, and
		/// AddCustomerName ignores it.
		/// </summary>
		private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(dgdCustomer.Items.Count == 0)
				return;
			if(dgdCustomer.SelectedItem==null)//增加客户
				return;
			AddCustomerName(int.Parse(dgdCustomer.SelectedItem.Cells[0].Text));
			pnlCustomer.Visible = false;
			vddlVisible(true);

		}

		/// <summary>
		/// Releases the lock taken in Page_Load and leaves without saving the change record.
		/// </summary>
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			ProductLockDetail vProductLock = new ProductLockDetail();
			vProductLock.nLockStatus = 1;
			vProductLock.nLockUserID = nUserID;
			vProductLock.nProductID = int.Parse(txtHouseID.Text);
			vProductLock.nProductType = 1;
			vProductLock.sLockReason ="更名";
			int nLock = new ProcessMng().nUnLockProduct(vProductLock);
			Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID="+txtHouseID.Text);
		}

		private void dgdCustomer_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Moves the grid to the new page and requeries with the current search text, because
			// the grid is not bound from view state.
			dgdCustomer.CurrentPageIndex = e.NewPageIndex ;
			DisplayCustomerNameList(txtName.Text);
		}

		private void ibtCancel_Unload(object sender, System.EventArgs e)
		{
		}


		/// <summary>
		/// The order matters: DisplaySelectCustomerName reloads the first grid customer into the
		/// form, and vCleanCustomerInfo then blanks it. Entry of the new customer therefore starts
		/// from an empty form in insert mode.
		/// </summary>
		private void ibtNewCustomer_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			txtEditType.Text="0";
			DisplaySelectCustomerName(0);
			vCleanCustomerInfo();
			ddlOperator.Enabled=true;
			ddlCustomerType.Enabled=true;
		}

		private void ddlCustomerType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 shows the personal panel; any other index shows the company panel.
			if(ddlCustomerType.SelectedIndex==0)
			{
				pnlCompany.Visible=false;
				pnlPersonal.Visible=true;
			}
			else
			{
				pnlCompany.Visible=true;
				pnlPersonal.Visible=false;
			}
		}

		private void ibtSaveCustomerData_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			try
			{
				// Insert mode appends the new customer to the grid by its returned ID. When the
				// insert is refused, SaveCustomerData returns 0 and nothing is appended.
				if (int.Parse(txtEditType.Text)==0)
				{
					int tempID;
					tempID=SaveCustomerData(0);
					DisplaySelectCustomerName(tempID);
				}
				else
				{
					// Update mode saves over the customer in the selected grid row. With no
					// selection, SelectedItem is null and the catch below reports the failure.
					SaveCustomerData(int.Parse(dgdH2C.SelectedItem.Cells[0].Text));
					DisplaySelectCustomerName(0);
				}
			}
			catch(Exception ex)
			{
				TraceDebug.nWriteLog(4,"销售指引（页面层）","BigSubscribe/ibtSaveCustomerData_Click() ",ex.Message);
				Response.Write("<script language = 'javascript'>alert('保存客户信息失败！请先点击新客户按钮！');</script>");
			}
		}

		#region	saveCustomer
		/// <summary>
		/// Starts from a blank detail for ID 0 or from the stored customer, copies the common
		/// fields, then the fields for the selected type. It then updates or inserts according to
		/// txtEditType and returns the manager's result, or 0 when nothing ran.
		/// </summary>
		private int SaveCustomerData(int nCustomerID)
		{
			int nReturn=0;

			CustomersDetail vCustomer = null;
			if (nCustomerID == 0)
				vCustomer= new CustomersDetail();
			else
				vCustomer=new CustomersDB().GetCustomersInfo(nCustomerID);

			vCustomer.sName=txtCustomerName.Text;
			vCustomer.sFirstTelephone=txtFirstPhone.Text;
			vCustomer.sSex=ddlCustomerSex.SelectedItem.Text;
			vCustomer.sWorkshopName=txtCompanyName.Text;
			vCustomer.sCertificateNo=txtIDCode.Text;
			vCustomer.nAvailableStatus=1;
			vCustomer.nOperatorID=int.Parse(ddlOperator.SelectedItem.Value.ToString());
			vCustomer.sOperatorName = ddlOperator.SelectedItem.Text.ToString();

			// Type value 1 fills the personal fields and value 2 fills the company fields. A
			// different value fills only the common fields above.
			if(int.Parse(ddlCustomerType.SelectedItem.Value)==1)
			{
				vCustomer.nEntityTypeID = 1;
				vCustomer.sRegisteredAddress = ddlRegisteredAddress.SelectedItem.Text;
				vCustomer.nRegisteredAddressID= int.Parse(ddlRegisteredAddress.SelectedItem.Value);
				vCustomer.sMobile=txtMobile.Text;
				vCustomer.sSex=ddlCustomerSex.SelectedItem.Text;
				vCustomer.sAddress=txtPAddress.Text;
				// These values are read from the posted form by control name rather than from the
				// server controls, so the posted field must exist and hold an integer.
				vCustomer.nNationalID=int.Parse(Request.Params["ddlNational"].ToString());
				vCustomer.nCertificationID=int.Parse(Request.Params["ddlCertificationName"].ToString());
				vCustomer.nResidenceAddress=int.Parse(((CALDETEC.Web.PublicPage.County)(object)UCCounty).GetCountyValue());
				vCustomer.sNameSpell=txtNameSpell.Text;
				vCustomer.sPostalNo=txtPPostNo.Text;
				vCustomer.sCertificateNo=txtIDCode.Text;
				vCustomer.sCompanyName=txtCompanyName.Text;
				// The registration date comes from the posted field txtlblRegisterTime. When that
				// field is missing, ToString throws.
				vCustomer.dtRegisteredTime=System.DateTime.Parse(Request.Params["txtlblRegisterTime"].ToString());
			}
			if(int.Parse(ddlCustomerType.SelectedItem.Value)==2)
			{
				vCustomer.nEntityTypeID = 2;
				vCustomer.sIncorporatorSex=ddlCustomerSex.SelectedItem.Text;
				vCustomer.sCompanyName=txtCustomerName.Text;
				vCustomer.sPostalNo=txtEPostNo.Text;
				vCustomer.nIncorporatorNationalID=int.Parse(Request.Params["ddlIncorporatorNational"].ToString());
				vCustomer.sNameSpell=txtNameSpell_com.Text;
				vCustomer.sRegisteredAddress = ddlRegisteredAddress_Com.SelectedItem.Text;
				vCustomer.nRegisteredAddressID= int.Parse(ddlRegisteredAddress_Com.SelectedItem.Value);
				vCustomer.dtRegisteredTime=System.DateTime.Parse(Request.Params["txtlblRegisterTime_com"].ToString());
				vCustomer.sFirstTelephone=txtFirstPhone.Text;
				vCustomer.sIncorporator=txtIncorporator_com.Text;
				vCustomer.sBusinessLicenseNo=txtBusinessLicenseNo_com.Text;
				vCustomer.sMobile=txtMobile_com.Text;
				vCustomer.sAddress=txtAddress.Text;

			}
			OperatorDetail vOperator = new OperatorDetail();
			vOperator.nCompanyID=int.Parse(Session["nCompanyID"].ToString());
			vOperator.nOperatorID=int.Parse(Session["nUserID"].ToString());
			vOperator.nProjectID=int.Parse(Session["nProjectID"].ToString());
			vOperator.sOperatorCode=Session["sOperatorCode"].ToString();
			vOperator.dtOperatorDate=System.DateTime.Now.Date;

			//更新
			if (int.Parse(txtEditType.Text)==1)
			{
				vCustomer.nOperatorID=int.Parse(ddlOperator.SelectedItem.Value.ToString());
				nReturn=new CustomerMng().nUpdateCustomer(vCustomer,vOperator);
			}
			//新增
			string[] sQueryContent,sParamName,sParamValue;
			// Before inserting, this looks for a customer in the same project with the same
			// certificate number, name and type, with quotes doubled in the values.
			if((int.Parse(txtEditType.Text)==0))
			{
				vCustomer.nProjectID = nGetProjectID();
				vCustomer.nDevelopTypeID=3;

				sQueryContent = new string[1]{"nCustomerID"};
				sParamName = new string[4] {"nProjectID","sCertificateNo","sName","nEntityTypeID"};
				sParamValue = new string[4] {"="+vCustomer.nProjectID,"='"+vCustomer.sCertificateNo.Replace("'","''")+"'","='"+vCustomer.sName.Replace("'","''")+"'","="+vCustomer.nEntityTypeID};

				CustomersDB vCustomersDB = new CustomersDB();
				CustomersDetail[] vCustomerInfo=vCustomersDB.rGetAllCustomerInfo(sQueryContent,sParamName,sParamValue);

				// A match blocks the insert only when the certificate number is not blank. With a
				// blank certificate the customer is always inserted, even if duplicated.
				if (vCustomerInfo!=null&&vCustomer.sCertificateNo.Trim()!="")
					Response.Write("<script language= javascript>alert('对不起，已有客户名称、证件号码完全一致的客户！');</script>");
				else
					nReturn = new CustomerMng().nInsertCustomer(vCustomer,vOperator);
			}
			// Switches to update mode after any save, so the next save updates the selected grid
			// row's customer.
			txtEditType.Text = "1";
			return nReturn;
		}

		/// <summary>
		/// Same rebuild as AddCustomerName, then it selects the first row and loads that customer
		/// into the form. The first row is loaded even when a customer was just appended at the
		/// end.
		/// </summary>
		private void DisplaySelectCustomerName(int nCustomerID)
		{
			//重新把数据表放到数据表里面
			DataTable vT =new DataTable();
			DataRow vDR = null;
			CustomersDetail vCustomers = null;
			vT.Columns.Add(new DataColumn("nCustomerID", typeof(int)));	
			vT.Columns.Add(new DataColumn("sName", typeof(string)));	
			vT.Columns.Add(new DataColumn("sFirstTelephone", typeof(string)));	
			vT.Columns.Add(new DataColumn("sRegisteredAddress", typeof(string)));	
			vT.Columns.Add(new DataColumn("nOperatorID", typeof(int)));	

			for(int i=0;i<dgdH2C.Items.Count;i++)
			{
				vDR = vT.NewRow();
				vDR["nCustomerID"] = dgdH2C.Items[i].Cells[0].Text;
				vDR["sName"] = dgdH2C.Items[i].Cells[1].Text;
				vDR["sFirstTelephone"] = dgdH2C.Items[i].Cells[3].Text;
				vDR["sRegisteredAddress"] = dgdH2C.Items[i].Cells[4].Text;
				vDR["nOperatorID"] = dgdH2C.Items[i].Cells[5].Text;
				vT.Rows.InsertAt(vDR,i);
			}
			if(nCustomerID > 0)
			{
				vCustomers = new CustomersDB().GetCustomersInfo(nCustomerID);
				vDR = vT.NewRow();
				vDR["nCustomerID"] = nCustomerID.ToString();
				vDR["sName"] = vCustomers.sName;
				vDR["sFirstTelephone"] = vCustomers.sFirstTelephone;
				vDR["sRegisteredAddress"] = vCustomers.sRegisteredAddress;
				vDR["nOperatorID"] = vCustomers.nOperatorID;
				vT.Rows.InsertAt(vDR,vT.Rows.Count);
			}
			dgdH2C.DataSource = vT;
			dgdH2C.DataBind();
			if(dgdH2C.Items.Count>0)
			{
				dgdH2C.SelectedIndex =0;
				GetCustomerInfo(int.Parse(dgdH2C.SelectedItem.Cells[0].Text));
			}
		}

		#endregion
		
		//选择可供切换的名称
		private void dgdH2C_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Loads the clicked customer into the form, switches to update mode and shows the save
			// button.
			int nCustomerID=0;
			nCustomerID=int.Parse(dgdH2C.SelectedItem.Cells[0].Text);
			GetCustomerInfo(nCustomerID);
			txtEditType.Text = "1";
			ibtSaveCustomerData.Visible=true;
		}

		private void GetCustomerInfo(int nCustomerID)
		{
			// An unknown ID loads a blank detail and leaves the type dropdown enabled. A known
			// customer locks the type so an update keeps it.
			CustomersDetail vCustomer = new CustomersDB().GetCustomersInfo(nCustomerID);
			if( vCustomer == null)
			{
				vCustomer = new CustomersDetail();
				ddlCustomerType.Enabled = true;
			}
			else
				ddlCustomerType.Enabled = false;
			
			txtCustomerName.Text="";
			ddlCustomerSex.SelectedIndex=0;
			// Clears the selection, then selects the first operator whose value equals the
			// customer's operator ID. Every item value must parse as an integer.
			ddlOperator.SelectedIndex=-1;
			int nValue=0;
			foreach (ListItem item in ddlOperator.Items)
			{
				nValue=int.Parse(item.Value.ToString());

				if (nValue == vCustomer.nOperatorID)
				{
					item.Selected = true;
					break;
				}
			}
			ddlOperator.Enabled=false;	
			//让资料类型与客户类型一致
			if(vCustomer.nEntityTypeID == 1)
			{
				pnlCompany.Visible =false;
				pnlPersonal.Visible =true;
				lblSex.Text = "性别";
				txtPPostNo.Text=vCustomer.sPostalNo;
				txtCustomerName.Text=vCustomer.sName;
				txtMobile.Text=vCustomer.sMobile;
				// Builds client script text that presets the nationality and certificate dropdowns
				// for this customer. The second call is appended to the first.
				txtScript.Text ="SetValue("+vCustomer.nNationalID.ToString()+",'ddlNational','CountryID');";
				txtScript.Text +="SetValue("+vCustomer.nCertificationID.ToString()+",'ddlCertificationName','Certification');";
				txtPAddress.Text =vCustomer.sAddress;
				((CALDETEC.Web.PublicPage.County)(object)UCCounty).ShowCounty(vCustomer.nResidenceAddress.ToString(),"UCCounty_",true);
				
				this.lblRegisterTime.Text="<SCRIPT language=javascript>var lblRegisterTime=new rlCtrl('lblRegisterTime',"
					+vCustomer.dtRegisteredTime.Year+","+vCustomer.dtRegisteredTime.Month+
					","+vCustomer.dtRegisteredTime.Day+");</SCRIPT>";

				// Sex values other than the two compared leave index 0, set above.
				if (vCustomer.sSex.Equals("男"))
					ddlCustomerSex.SelectedIndex =0;
				if (vCustomer.sSex.Equals("女"))
					ddlCustomerSex.SelectedIndex =1;

				ddlCustomerType.SelectedIndex =0;
			}
			// Company customers fill the company panel; the incorporator's sex drives the shared
			// sex dropdown.
			if(vCustomer.nEntityTypeID == 2)
			{
				pnlCompany.Visible =true;
				pnlPersonal.Visible =false;
				lblSex.Text = "法人性别";
				txtScript.Text ="SetValue("+vCustomer.nIncorporatorNationalID.ToString()+",'ddlIncorporatorNational','CountryID');";
				this.lblRegisterTime_com.Text="<SCRIPT language=javascript>var lblRegisterTime_com=new rlCtrl('lblRegisterTime_com',"
					+vCustomer.dtRegisteredTime.Year+","+vCustomer.dtRegisteredTime.Month+
					","+vCustomer.dtRegisteredTime.Day+");</SCRIPT>";
				ddlCustomerType.SelectedIndex =1;
				txtEPostNo.Text = vCustomer.sPostalNo;
				txtAddress.Text=vCustomer.sAddress;
				txtMobile_com.Text = vCustomer.sMobile;
				txtCustomerName.Text = vCustomer.sName;
				
				if (vCustomer.sIncorporatorSex.Equals("男"))
					ddlCustomerSex.SelectedIndex =0;
				if (vCustomer.sIncorporatorSex.Equals("女"))
					ddlCustomerSex.SelectedIndex =1;			
			}

			// These fields are filled for every customer type, including a blank detail when the
			// ID was unknown.
			txtFirstPhone.Text = vCustomer.sFirstTelephone;
			txtNameSpell_com.Text= vCustomer.sNameSpell;
			txtCompanyName.Text = vCustomer.sWorkshopName;
			txtIDCode.Text = vCustomer.sCertificateNo;

			// An item is selected only when one matches the stored registered-address ID. A stored
			// ID of 0 selects the item for the customer's project ID instead.
			ddlRegisteredAddress.SelectedIndex = -1;
			if(ddlRegisteredAddress.Items.FindByValue(vCustomer.nRegisteredAddressID.ToString())!=null)
				if(vCustomer.nRegisteredAddressID==0)
					ddlRegisteredAddress.Items.FindByValue(vCustomer.nProjectID.ToString()).Selected=true;
				else
					ddlRegisteredAddress.Items.FindByValue(vCustomer.nRegisteredAddressID.ToString()).Selected=true;

			txtNameSpell.Text = vCustomer.sNameSpell;
		
			ddlRegisteredAddress_Com.SelectedIndex=-1;
			if(ddlRegisteredAddress_Com.Items.FindByValue(vCustomer.nRegisteredAddressID.ToString())!=null)
				if(vCustomer.nRegisteredAddressID==0)
					ddlRegisteredAddress_Com.Items.FindByValue(vCustomer.nProjectID.ToString()).Selected=true;
				else
					ddlRegisteredAddress_Com.Items.FindByValue(vCustomer.nRegisteredAddressID.ToString()).Selected=true;

			txtIncorporator_com.Text=vCustomer.sIncorporator;
			txtBusinessLicenseNo_com.Text=vCustomer.sBusinessLicenseNo;
		}

		/// <summary>
		/// Binds ddlOperator to the project's users with nSystemRole 1 and selects the first one.
		/// With no users the list is left as it was. The method always returns 0.
		/// </summary>
		private int ddlOperatorBind(int nProjectID)
		{
			string[] sQueryContent = new string[2]{"nUserID","sUserName"};
			string[] sParamName = new string[2]{"nProjectID","nSystemRole"};
			string[] sParamValue = new string[2]{"="+nProjectID.ToString(),"=1"};

			UserAndRoleDetail[] vUserInfo=new Role2UserDB().rGetUserRole(sQueryContent,sParamName,sParamValue);

			DataTable vT=new DataTable();
			if (vUserInfo!=null && vUserInfo.Length>0)
			{
				vT = ArraryToDataTable.rConvertArraryToDataTable(vUserInfo,typeof(UserAndRoleDetail));
				ddlOperator.DataSource=vT;
				ddlOperator.DataBind();
				ddlOperator.SelectedIndex=0;				
			}

			return 0;

		}

		/// <summary>
		/// 绑定 公司 列表项
		/// </summary>
		private void ListAllProject()
		{
			// Both registered-address lists are bound to the same project table, using project ID
			// as value and project name as text.
			RealtyProjectsDetail[] vRealtyProjects = new RealtyProjectsDB().rGetAllProjectInfo();
			
			//绑定 公司 列表项
			ddlRegisteredAddress.DataValueField="nProjectID";
			ddlRegisteredAddress.DataTextField="sProjectName";
			ddlRegisteredAddress_Com.DataValueField="nProjectID";
			ddlRegisteredAddress_Com.DataTextField="sProjectName";
			if(vRealtyProjects != null)
			{
				DataTable vP = ArraryToDataTable.rConvertArraryToDataTable(vRealtyProjects,typeof(RealtyProjectsDetail));
				// Adds a placeholder row when the query returns an empty array, so the lists are
				// never bound to an empty table.
				if(vP.Rows.Count == 0)
				{
					DataRow vDR = vP.NewRow();
					vDR["nID"]="0";
					vDR["sParameterValue"]="没有数据";
					vP.Rows.InsertAt(vDR,0);
				}
				ddlRegisteredAddress.DataSource=vP;
				ddlRegisteredAddress.DataBind();
				ddlRegisteredAddress_Com.DataSource=vP;
				ddlRegisteredAddress_Com.DataBind();
			}
			else
			{
				// When the query returns null, a one-row placeholder table is built and bound to
				// both lists.
				DataTable vP = new DataTable();
				vP.Columns.Add(new DataColumn("nID", typeof(int)));	
				vP.Columns.Add(new DataColumn("sParameterValue", typeof(string)));	

				DataRow vDR = vP.NewRow();
				vDR["nID"]="0";
				vDR["sParameterValue"]="没有数据";
				vP.Rows.InsertAt(vDR,0);
										
				ddlRegisteredAddress.DataSource=vP;
				ddlRegisteredAddress.DataBind();
				ddlRegisteredAddress_Com.DataSource=vP;
				ddlRegisteredAddress_Com.DataBind();
			}
		}
		#endregion

		#region  清除
		//  清除客户基本信息
		private void vCleanCustomerInfo()
		{
			// Returns the form to a blank personal entry and re-enables the operator dropdown. The
			// script text, county control and registration-date labels are left unchanged.
			txtCustomerName.Text="";
			ddlCustomerSex.SelectedIndex=0;
			txtFirstPhone.Text="";
			ddlCustomerType.SelectedIndex=0;
			txtNameSpell_com.Text = "";
			txtIncorporator_com.Text="";
			ddlRegisteredAddress_Com.SelectedIndex=-1;
			txtBusinessLicenseNo_com.Text="";
			txtMobile_com.Text="";
			txtNameSpell.Text = "";
			ddlRegisteredAddress.SelectedIndex=-1;
			txtIDCode.Text="";
			txtCompanyName.Text="";
			txtMobile.Text="";
			ddlOperator.Enabled=true;
			txtEPostNo.Text="";
			txtPPostNo.Text="";
			txtPAddress.Text="";
			txtAddress.Text="";

		}

		private void vddlVisible(bool IsVisible)
		{
			// Toggles the form's dropdowns and county control together. Callers hide them while
			// the customer search panel is open and restore them when it closes.
			UCCounty.Visible=IsVisible;
			ddlCustomerSex.Visible=IsVisible;
			ddlOperator.Visible=IsVisible;
			ddlCustomerType.Visible=IsVisible;			
			ddlIncorporatorNational.Visible=IsVisible;
			ddlRegisteredAddress_Com.Visible=IsVisible;
			ddlCertificationName.Visible=IsVisible;
			ddlNational.Visible=IsVisible;
			ddlRegisteredAddress.Visible=IsVisible;
		}
		#endregion
	}
}
