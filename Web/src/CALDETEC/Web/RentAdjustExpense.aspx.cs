/*
 * Lets an operator adjust the charge items of an existing house rental contract, using a per-user
 * XML file as a scratch store between postbacks. On first load it reads the contract, its houses
 * and its customers, fills the lookup dropdowns, and writes the contract's expense rows into the
 * file's PaymentKind node. The add, edit and delete handlers each reload that file into a DataSet,
 * change one HouseRentExpense element, save the file and rebind dgdExpense. The complete button
 * reads the final table back from the file and passes it, with the house and customer IDs, to
 * RentProcessMng.nAdjustRentExpense, then redirects to the house explorer.
 */
using System;
using System.Data;
using System.Xml;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;

namespace CALDETEC.Web
{
	/// <summary>
	/// Hidden text boxes such as txtContractID, txtHouseID, txtXMLPath, txtExpenseOperate and
	/// txtRentExpenseID carry state across postbacks. The handlers read them back as their only
	/// source of IDs, of the file path and of the pending edit mode, so clearing or renaming one
	/// breaks every later step.
	/// </summary>
	public class RentAdjustExpense : PageBase
	{
		protected System.Web.UI.WebControls.Label lblHouseName;
		protected System.Web.UI.WebControls.DataGrid dgdHouseMes;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label lblTotalArea;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblHouseRentPrice;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpen;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.DataGrid dgdH2C;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.Label lblSex;
		protected System.Web.UI.WebControls.DropDownList ddlCustomerSex;
		protected System.Web.UI.WebControls.DropDownList ddlOperator;
		protected System.Web.UI.WebControls.TextBox txtFirstPhone;
		protected System.Web.UI.WebControls.DropDownList ddlCustomerType;
		protected System.Web.UI.WebControls.Label lblRegisterTime_com;
		protected System.Web.UI.WebControls.DropDownList ddlRegisteredAddress_Com;
		protected System.Web.UI.WebControls.TextBox txtNameSpell_com;
		protected System.Web.UI.WebControls.TextBox txtIncorporator_com;
		protected System.Web.UI.WebControls.TextBox txtEPostNo;
		protected System.Web.UI.WebControls.DropDownList ddlIncorporatorNational;
		protected System.Web.UI.WebControls.TextBox txtBusinessLicenseNo_com;
		protected System.Web.UI.WebControls.TextBox txtAddress;
		protected System.Web.UI.WebControls.TextBox txtMobile_com;
		protected System.Web.UI.WebControls.Panel pnlCompany;
		protected System.Web.UI.WebControls.DropDownList ddlRegisteredAddress;
		protected System.Web.UI.WebControls.TextBox txtNameSpell;
		protected System.Web.UI.WebControls.DropDownList ddlNational;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtPPostNo;
		protected System.Web.UI.WebControls.DropDownList ddlCertificationName;
		protected System.Web.UI.WebControls.TextBox txtMobile;
		protected System.Web.UI.WebControls.TextBox txtIDCode;
		protected System.Web.UI.WebControls.TextBox txtCompanyName;
		protected System.Web.UI.WebControls.TextBox txtPAddress;
		protected System.Web.UI.WebControls.Panel pnlPersonal;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerNext;
		protected System.Web.UI.WebControls.Panel pnlCustomerData;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.ImageButton ibtContractOpen;
		protected System.Web.UI.WebControls.TextBox txtTempContractNo;
		protected System.Web.UI.WebControls.TextBox txtInExchangeRate;
		protected System.Web.UI.WebControls.TextBox txtRentCourse;
		protected System.Web.UI.WebControls.TextBox txtNoRentCourse;
		protected System.Web.UI.WebControls.TextBox txtMobilePlace;
		protected System.Web.UI.WebControls.TextBox txtTelephoneDec;
		protected System.Web.UI.WebControls.TextBox txtAdvertisementplaceDec;
		protected System.Web.UI.WebControls.TextBox txtOtherDec;
		protected System.Web.UI.WebControls.TextBox txtBreachContractDec;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtOldContractID;
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		/// <summary>
		/// Set to "1" whenever a row of dgdH2C is selected.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtEditType;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DataGrid dgdExpense;
		protected System.Web.UI.WebControls.ImageButton ibtCreateExpense;
		protected System.Web.UI.WebControls.ImageButton ibtModifyExpense;
		protected System.Web.UI.WebControls.ImageButton ibtDelExpense;
		protected System.Web.UI.WebControls.Panel pnlContractData;
		protected System.Web.UI.WebControls.ImageButton ibtContractPrior;
		protected System.Web.UI.WebControls.ImageButton ibtOK;
		protected System.Web.UI.WebControls.Label txtDistruMoney;
		protected System.Web.UI.WebControls.Label txtUnDistruMoney;
		protected System.Web.UI.WebControls.TextBox txtSignProtocolDate;
		protected System.Web.UI.WebControls.TextBox txtRentStartDate;
		protected System.Web.UI.WebControls.TextBox txtRentEndDate;
		protected System.Web.UI.WebControls.TextBox txtFitmentStartDate;
		protected System.Web.UI.WebControls.TextBox txtFitmentEndDate;
		protected System.Web.UI.WebControls.Label lblRegisterTime;
		protected System.Web.UI.WebControls.TextBox txtScript;
		protected System.Web.UI.WebControls.DropDownList ddlExpenseProjectName;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentCycle;
		protected System.Web.UI.WebControls.TextBox txtPaymentValue;
		protected System.Web.UI.WebControls.DropDownList ddlParentProjectID;
		protected System.Web.UI.WebControls.TextBox txtExpenseRemark;
		protected System.Web.UI.WebControls.ImageButton ibtExpenseSave;
		protected System.Web.UI.WebControls.ImageButton ibtExpenseCancle;
		protected System.Web.UI.WebControls.RangeValidator rvMomey;
		protected System.Web.UI.WebControls.DropDownList ddlExchangeRateType;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DIV_Expense;
		protected System.Web.UI.WebControls.TextBox txtPaymentDate;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentMode;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentType;
		protected System.Web.UI.WebControls.DropDownList ddlPaymentTypeItem;
		/// <summary>
		/// Edit mode of the expense editor: ibtCreateExpense sets "1" (add) and ibtModifyExpense
		/// sets "2". ibtExpenseSave_Click checks for "1" and treats any other value as an edit.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtExpenseOperate;
		protected System.Web.UI.WebControls.TextBox txtLocation;
		protected System.Web.UI.WebControls.DropDownList ddlCurrencyType;
		/// <summary>
		/// RentExpenseID of the row being modified or deleted, copied from column 0 of dgdExpense.
		/// dtEditHouseRentExpense matches both the DataSet row and the XML element against this
		/// text.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtRentExpenseID;
		/// <summary>
		/// Relative path of the per-user scratch XML file. Every read and write goes through
		/// Server.MapPath of this value.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtXMLPath;
		protected System.Web.UI.WebControls.TextBox txtCreateProcessFlag;
		protected System.Web.UI.WebControls.Label lblHouseRentTotalPrice;
		protected System.Web.UI.WebControls.Panel pnlUCTempProcessDetail;
		protected System.Web.UI.WebControls.TextBox txtContractCode;
		protected System.Web.UI.WebControls.DropDownList ddlSignContractOperator;
		protected System.Web.UI.WebControls.TextBox txtSignContractDate;
		/// <summary>
		/// Receives "0" when the page opens for an existing rent event and "1" otherwise; see the
		/// end of Page_Load.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtReadOnly;
		protected System.Web.UI.WebControls.ImageButton imgBtnComplete;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.ImageButton ibtPrint;
		protected CALDETEC.Web.UCTempProcessDetail UCTempProcessDetail1;
		/// <summary>
		/// Rent event ID taken from the query string, or "0". A positive value puts the page into
		/// its restricted mode.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtHouseRentEventID;
		
		/// <summary>
		/// Only the path assignment runs on postbacks. All loading and binding happens on the first
		/// request, and later requests depend on control and view state plus the XML file.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Recomputed on every request, postbacks included, so each handler resolves the same
			// file: user 42 gives "../42.xml". Two sessions of the same user share that one file.
			txtXMLPath.Text = "../" + nGetUserID().ToString() + ".xml";
			if(!IsPostBack)
			{
				ibtDelExpense.Visible = false;
				txtXMLPath.Text = "../" + nGetUserID().ToString() + ".xml";
				// Creates or refreshes the user's file from the RentXml/RentSubscribe.xml
				// template. vPreviewContract later clears and refills the PaymentKind node, so the
				// file must exist before that call.
				new XMLTool().vLoadXML(Server.MapPath(txtXMLPath.Text), Server.MapPath("RentXml/RentSubscribe.xml"));

				// A missing or blank nHouseID becomes "0". Any other text is kept as given and is
				// later filtered by GetHouseInformation.
				if(Request.Params["nHouseID"] != null && Request.Params["nHouseID"].Trim() != "")
					txtHouseID.Text = Request.Params["nHouseID"].ToString();
				else
					txtHouseID.Text = "0";

				// A missing or blank nContractID becomes "0". Other text goes through int.Parse
				// below unchecked, so a non-numeric value throws a FormatException.
				if(Request.Params["nContractID"] != null)
				{
					if(Request.Params["nContractID"].ToString().Trim() != "")
						txtContractID.Text = Request.Params["nContractID"].ToString();
					else
						txtContractID.Text = "0";
				}
				else
					txtContractID.Text = "0";

				// Same defaulting for nHouseRentEventID. Here too a non-numeric value makes
				// int.Parse below throw.
				if(Request.Params["nHouseRentEventID"] != null)
				{
					if(Request.Params["nHouseRentEventID"].ToString().Trim() != "")
						txtHouseRentEventID.Text = Request.Params["nHouseRentEventID"].ToString();
					else
						txtHouseRentEventID.Text = "0";
				}
				else
					txtHouseRentEventID.Text = "0";

				// For a positive contract ID, the house list comes from the contract and replaces
				// any nHouseID from the query string. The result can be a comma list such as
				// "12,15".
				int nContractID = int.Parse(txtContractID.Text);
				if(nContractID > 0)
					txtHouseID.Text = sGetHouseIDByContractID(nContractID);

				int nHouseRentEventID = int.Parse(txtHouseRentEventID.Text);

				// ListAllPaymentType must run before ListAllPaymentHouseType, because the latter
				// reads the selected fund type from ddlPaymentType to choose the sub-items it
				// lists.
				InitCurrencyType();
				ListAllPaymentType();
				ListAllPaymentHouseType();
				InitExpenseName();

				ddlIncorporatorNational.Items.Add(new ListItem("中国", "100"));
				ddlNational.Items.Add(new ListItem("中国", "100"));
				ddlCertificationName.Items.Add(new ListItem("- -", "0"));

				// The project and operator lists must be bound before vPreviewContract. That call
				// selects items in ddlRegisteredAddress, ddlOperator and ddlSignContractOperator,
				// and a selection in an empty list does nothing.
				ListAllProject();
				ddlOperatorBind(nGetProjectID());

				lblRegisterTime.Visible = true;
				// Writes a client script into the label that builds an rlCtrl for lblRegisterTime
				// from today's year, month and day. GetCustomerInfo replaces this script with the
				// customer's registration date when it loads a personal customer.
				lblRegisterTime.Text = "<SCRIPT language=javascript>var lblRegisterTime=new rlCtrl('lblRegisterTime'," + DateTime.Now.Year + "," + DateTime.Now.Month + "," + DateTime.Now.Day + ");</SCRIPT>";
				lblRegisterTime_com.Visible = true;
				lblRegisterTime_com.Text = "<SCRIPT language=javascript>var lblRegisterTime_com=new rlCtrl('lblRegisterTime_com'," + DateTime.Now.Year + "," + DateTime.Now.Month + "," + DateTime.Now.Day + ");</SCRIPT>";

				ddlOperatorBind(nGetProjectID());
				// txtHouseID may hold one ID or a comma list. GetHouseInformation binds
				// dgdHouseMes, and imgBtnComplete_Click later reads the house IDs from that grid.
				GetHouseInformation(txtHouseID.Text);
				SetUsersList();
				// Loads the contract fields, the customer grid and the expense grid, and seeds the
				// XML file. step(2) then shows the contract panel and hides the expense editor.
				vPreviewContract();
				step(2);

				// A positive event ID hides the complete button and the add, delete and save
				// buttons. Modify stays available, but its changes cannot be saved while
				// ibtExpenseSave is hidden.
				if(nHouseRentEventID > 0)
				{
					txtReadOnly.Text = "0";
					imgBtnComplete.Visible = false;
					vDisableAllControl();
				}
				else
				{
					txtReadOnly.Text = "1";
					// The client-side confirm returns false when the user cancels, which stops the
					// postback before ibtDelExpense_Click runs.
					ibtDelExpense.Attributes["OnClick"] = "javascript:return confirm('确认删除选择的收费项目吗？');";
				}
			}
		}

		/// <summary>
		/// 根据合同编号取得房屋编号列表
		/// </summary>
		/// <param name="nContractID"></param>
		/// <returns></returns>
		private string sGetHouseIDByContractID(int nContractID)
		{
			// Joins the contract's house IDs with commas and trims the last comma: houses 12 and
			// 15 give "12,15," and then "12,15". A null or empty result gives "0", which keeps the
			// later "in (…)" house query valid.
			string sHouseID = "";
			HouseRentContractHouseExtendsDetail[] houses = new HouseRentContractHouseExtendsDB().GetHouseRentContractHouseExtendsInfo(nContractID);
			if(houses != null)
			{
				for(int i = 0; i < houses.Length; i++)
					sHouseID = sHouseID + houses[i].nHouseID.ToString() + ",";
			}
			if(sHouseID.Length > 0)
				sHouseID = sHouseID.Substring(0, sHouseID.Length - 1);
			else
				sHouseID = "0";
			TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/sGetHouseIDByContractID()" , " sHouseID = " + sHouseID );
			return sHouseID;
		}

		/// <summary>
		/// 显示合同信息及收费项目
		/// </summary>
		private void vPreviewContract()
		{
			// txtContractID must already hold a number. For contract "0" the lookup probably finds
			// no contract, and vDisplayRentContractInfo then returns without changing any field.
			int nContractID = int.Parse(txtContractID.Text);
			HouseRentContractDetail contract = new HouseRentContractDB().GetHouseRentContractInfo(nContractID);
			vDisplayRentContractInfo(contract);
			vDisplayRentContractCustomerInfo();

			RentProcessMng mng = new RentProcessMng();
			DataTable dtExpense = new HouseRentExpenseDB().dtGetRentExpenseByContractID(nContractID);
			// The table name sets the XML element name, and the other handlers look rows up by
			// that name: through ds.Tables["HouseRentExpense"] and the XPath
			// //PaymentKind/HouseRentExpense.
			dtExpense.TableName = "HouseRentExpense";
			dtExpense = mng.dtAddModifyColumnForTable(dtExpense);
			// The rows are written to the scratch file before the grid is bound. From then on the
			// file, not the database, is the working copy that add, edit, delete and complete
			// operate on.
			vWritePaymentKindToXML(dtExpense);

			dgdExpense.DataSource = dtExpense;
			dgdExpense.DataBind();
		}

		/// <summary>
		/// 显示合同的客户信息
		/// </summary>
		private void vDisplayRentContractCustomerInfo()
		{
			// Each DisplaySelectCustomerName call rebuilds dgdH2C from its current rows and
			// appends one customer. Two contract customers therefore leave the grid with two rows,
			// in query order.
			HouseRentContractCustomerExtendsDetail[] customers = null;
			HouseRentContractCustomerExtendsDB custDB = new HouseRentContractCustomerExtendsDB();
			// The filter is built by concatenating the text of txtContractID, which Page_Load sets
			// from the query string.
			customers = custDB.GetHouseRentContractCustomerExtendsInfo("*", "nContractID", " = " + txtContractID.Text);
			if(customers != null)
			{
				for(int i = 0; i < customers.Length; i++)
					DisplaySelectCustomerName(customers[i].nCustomerID);
			}
		}

		/// <summary>
		/// 显示合同信息
		/// </summary>
		/// <param name="rContractDetail"></param>
		private void vDisplayRentContractInfo(HouseRentContractDetail rContractDetail)
		{
			// A null contract leaves every field as it was.
			if(rContractDetail == null)
				return;

			// Depends on ddlOperatorBind having filled ddlSignContractOperator. If nUserID matches
			// no item, nothing is selected.
			ddlSelected(ddlSignContractOperator, rContractDetail.nUserID.ToString(), 0);
			txtAdvertisementplaceDec.Text = rContractDetail.sAdvertisementplaceDec;
			txtBreachContractDec.Text = rContractDetail.sBreachContractDec;
			// "n2" with the page's nfi format gives two decimals and group separators, so 7.5
			// shows as "7.50".
			txtInExchangeRate.Text = rContractDetail.dlInExchangeRate.ToString("n2", nfi);
			txtFitmentStartDate.Text = rContractDetail.dtFitmentBeginDate.ToShortDateString();
			txtFitmentEndDate.Text = rContractDetail.dtFitmentFinishDate.ToShortDateString();
			txtMobilePlace.Text = rContractDetail.sMobilePlace;
			txtNoRentCourse.Text = rContractDetail.sNoRentCourse;
			txtOldContractID.Text = rContractDetail.nOldContractID.ToString();
			txtRemark.Text = rContractDetail.sRemark;
			txtSignContractDate.Text = rContractDetail.dtFormalContractDate.ToShortDateString();
			txtRentStartDate.Text = rContractDetail.dtRentBeginDate.ToShortDateString();
			txtRentCourse.Text = rContractDetail.sRentCourse;
			txtRentEndDate.Text = rContractDetail.dtRentEndDate.ToShortDateString();
			txtTelephoneDec.Text = rContractDetail.sTelephoneDec;
			txtSignProtocolDate.Text = rContractDetail.dtTempContractDate.ToShortDateString();
			txtTempContractNo.Text = rContractDetail.sTempContractNo;
			txtContractCode.Text = rContractDetail.sFormalContractNo;
			ddlSelected(ddlSignContractOperator, rContractDetail.nUserID.ToString(), 0);
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the event handlers before base.OnInit. CALDETEC_PageInit runs
		/// after the base initialisation.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit( this );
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
			this.ibtCustomerNext.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerNext_Click);
			this.ibtContractOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtContractOpen_Click);
			this.ibtCreateExpense.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCreateExpense_Click);
			this.ibtModifyExpense.Click += new System.Web.UI.ImageClickEventHandler(this.ibtModifyExpense_Click);
			this.ibtDelExpense.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelExpense_Click);
			this.ibtContractPrior.Click += new System.Web.UI.ImageClickEventHandler(this.ibtContractPrior_Click);
			this.imgBtnComplete.Click += new System.Web.UI.ImageClickEventHandler(this.imgBtnComplete_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.ddlPaymentType.SelectedIndexChanged += new System.EventHandler(this.ddlPaymentType_SelectedIndexChanged);
			this.ibtExpenseSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtExpenseSave_Click);
			this.ibtExpenseCancle.Click += new System.Web.UI.ImageClickEventHandler(this.ibtExpenseCancle_Click);
			this.ID = "RentAdjustExpense";
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Fills ddlOperator and ddlSignContractOperator with the project's users whose nSystemRole
		/// is 1, and selects the first user. An empty or null result leaves both lists unbound. The
		/// method always returns 0.
		/// </summary>
		private int ddlOperatorBind(int nProjectID)
		{
			string[] fieldNames = new string[] {"nUserID","sUserName"};
			string[] fieldCondition = new string[] {"nProjectID", "nSystemRole"};
			string[] fieldValue = new string[] {"="+nProjectID.ToString(), "=1"};
			//Get the all users of the project
			UserAndRoleDetail[] userList =new Role2UserDB().rGetUserRole(fieldNames, fieldCondition, fieldValue);
			DataTable dt = new DataTable();	 
			if(userList!= null && userList.Length >0)
			{	
				// The user array is turned into a DataTable so that both dropdowns can bind to the
				// same source.
				dt = ArraryToDataTable.rConvertArraryToDataTable(userList,typeof(UserAndRoleDetail));
				//bind the Users to the dropdown
				ddlOperator.DataSource=dt;
				ddlOperator.DataBind();
				ddlOperator.SelectedIndex = 0;
				//bind the Users to the dropdown
				ddlSignContractOperator.DataSource=dt;
				ddlSignContractOperator.DataBind();
				ddlSignContractOperator.SelectedIndex = 0;
			}

			return 0;
		}

		private void SetUsersList()
		{			
			// Builds a comma list of the customer IDs in column 0 of dgdH2C, such as "5,9", and
			// fetches the matching users. An empty grid skips the query.
			string customerIDs="";
			UsersDetail[] users=null;
			if(dgdH2C.Items.Count > 0)
			{
				for(int i=0;i<dgdH2C.Items.Count;i++)
				{
					if(customerIDs == "")
						customerIDs += dgdH2C.Items[i].Cells[0].Text;
					else
						customerIDs = customerIDs +","+ dgdH2C.Items[i].Cells[0].Text;
				}
				
				UsersDB uDB = new UsersDB();
				users = uDB.GetUsersByCustomerIDs(customerIDs);
			}
		}

		private void ListAllProject()
		{
			// Binds both registered-address dropdowns to all projects, or to a single placeholder
			// row with value "0" when the lookup returns null.
			RealtyProjectsDB oProject =new RealtyProjectsDB();
			RealtyProjectsDetail[] projects=oProject.rGetAllProjectInfo();
			ddlRegisteredAddress.DataValueField="nProjectID";
			ddlRegisteredAddress.DataTextField="sProjectName";
			ddlRegisteredAddress_Com.DataValueField="nProjectID";
			ddlRegisteredAddress_Com.DataTextField="sProjectName";
			if(projects!=null)
			{
				DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(projects,typeof(RealtyProjectsDetail));
				if(dt.Rows.Count==0)
				{
					DataRow row=dt.NewRow();
					row["nID"]="0";
					row["sParameterValue"]="没有数据";
					dt.Rows.InsertAt(row,0);
				}
                ddlRegisteredAddress.DataSource = dt;
                ddlRegisteredAddress.DataBind();
                ddlRegisteredAddress_Com.DataSource = dt;
                ddlRegisteredAddress_Com.DataBind();
                // Session["nProjectID"] must be set, or ToString throws. The loop indexes Items[j]
                // by project position, so it expects one list item per project in array order. The
                // first match is selected in both lists.
                string projID=Session["nProjectID"].ToString();
                for(int j=0;j<projects.Length;j++)
                {
                    if(ddlRegisteredAddress.Items[j].Value.ToString()==projID)
                    {
                        ddlRegisteredAddress.SelectedIndex=j;
                        ddlRegisteredAddress_Com.SelectedIndex=j;
                        break;
                    }
                }
            }
            else
            {
                // The null branch builds its own two-column table, so the dropdowns still bind to
                // the nProjectID and sProjectName fields.
                DataTable dt = new DataTable();
                dt.Columns.Add(new DataColumn("nProjectID",typeof(int)));
                dt.Columns.Add(new DataColumn("sProjectName",typeof(string)));
                DataRow dr = dt.NewRow();
                dr["nProjectID"]="0";
                dr["sProjectName"]="没有数据";
                dt.Rows.InsertAt(dr,0);
                ddlRegisteredAddress.DataSource = dt;
                ddlRegisteredAddress.DataBind();
                ddlRegisteredAddress_Com.DataSource = dt;
                ddlRegisteredAddress_Com.DataBind();            
            }
        }

        private void DisplaySelectCustomerName(int nCustomerID)
        {
            // Rebuilds the customer table from the rows already rendered in dgdH2C, because the
            // grid keeps no data source between calls. Cells 0, 1, 3, 4 and 5 must hold ID, name,
            // phone, address and operator, in the grid's column order.
            DataTable dtCustomer = new DataTable();
            DataRow drNew1 = null;
            CustomersDetail cust = null ;
			
            dtCustomer.Columns.Add(new DataColumn("nCustomerID",typeof(int)));
            dtCustomer.Columns.Add(new DataColumn("sName",typeof(string)));
            dtCustomer.Columns.Add(new DataColumn("sFirstTelephone",typeof(string)));
            dtCustomer.Columns.Add(new DataColumn("sRegisteredAddress",typeof(string)));
            dtCustomer.Columns.Add(new DataColumn("nOperatorID",typeof(int)));

            for (int i = 0; i < dgdH2C.Items.Count; i++)
            {
                drNew1 = dtCustomer.NewRow();
                drNew1["nCustomerID"] = dgdH2C.Items[i].Cells[0].Text;
                drNew1["sName"] = dgdH2C.Items[i].Cells[1].Text;
                drNew1["sFirstTelephone"] = dgdH2C.Items[i].Cells[3].Text;
                drNew1["sRegisteredAddress"] = dgdH2C.Items[i].Cells[4].Text;
                drNew1["nOperatorID"] = dgdH2C.Items[i].Cells[5].Text;
                dtCustomer.Rows.InsertAt(drNew1, i);
            }
            // A customer ID of zero or less only rebinds the existing rows. A positive ID fetches
            // that customer and appends it as the last row.
            if (nCustomerID > 0)
            {
                cust = new CustomersDB().GetCustomersInfo(nCustomerID);


                drNew1 = dtCustomer.NewRow();
                drNew1["nCustomerID"] = nCustomerID.ToString();
                drNew1["sName"] = cust.sName;
                drNew1["sFirstTelephone"] = cust.sFirstTelephone;
                drNew1["sRegisteredAddress"] = cust.sRegisteredAddress;
                drNew1["nOperatorID"] = cust.nOperatorID;
                dtCustomer.Rows.InsertAt(drNew1, dtCustomer.Rows.Count);
            }
            dgdH2C.DataSource = dtCustomer;
            dgdH2C.DataBind();

            // After each rebind the first row is selected and its details are loaded into the
            // customer panels. With several customers the panel shows the first one, not the one
            // just added.
            if (dgdH2C.Items.Count > 0)
            {
                dgdH2C.SelectedIndex = 0;
                GetCustomerInfo(System.Convert.ToInt32(dgdH2C.SelectedItem.Cells[0].Text));
            }
        }


        /// <summary>
        /// //下一步，客户信息
        /// </summary>
        private void ibtCustomerNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Refuses to go on with no customer in the grid and shows an alert, leaving the page
            // as it is.
            if (dgdH2C.Items.Count == 0)
            {
                Response.Write("<script language = 'javascript'>alert('请选择客户！');</script>");
                return;
            }

            SetUsersList();

            step(2);

        }


        private void ibtContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Toggles the contract panel and keeps dgdExpense visible exactly when the panel is.
            // tan-08 marks the open state and tan-07 the closed one, the same mapping step() uses.
            pnlContractData.Visible=!pnlContractData.Visible;
            if(pnlContractData.Visible==true)
                ibtContractOpen.ImageUrl="../../Images/tan-08.gif";
            else
                ibtContractOpen.ImageUrl="../../Images/tan-07.gif";
            dgdExpense.Visible=pnlContractData.Visible;
        }

        /// <summary>
        /// Customer Photo OpenClick
        /// </summary>
        private void ibtCustomerOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Same toggle for the customer panel and dgdH2C.
            pnlCustomerData.Visible = !pnlCustomerData.Visible;
            dgdH2C.Visible = pnlCustomerData.Visible;
            if (pnlCustomerData.Visible == true)
                ibtCustomerOpen.ImageUrl = "../../Images/tan-08.gif";
            else
                ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
        }

        private void GetCustomerInfo(int nCustomerID)
        {
            // Fills both the personal and the company panels from one customer record. An unknown
            // ID gets an empty CustomersDetail, and ddlCustomerType stays editable so the user can
            // choose the type.
            CustomersDB crDB = new CustomersDB();
            CustomersDetail customer = crDB.GetCustomersInfo(nCustomerID);
            if (customer==null)
            {
                customer = new CustomersDetail();
                ddlCustomerType.Enabled = true;
            }
            else
            {
                ddlCustomerType.Enabled = false;
            }

            txtCustomerName.Text = "";
            ddlCustomerSex.SelectedIndex = 0;
            // Clears the operator selection, then selects the first item whose value parses to the
            // customer's nOperatorID. Every item value must parse as an int. The list is then
            // locked.
            ddlOperator.SelectedIndex = -1;
            foreach (ListItem li in ddlOperator.Items)
            {
                int a = int.Parse(li.Value.ToString());
                if (a == customer.nOperatorID)
                {
                    li.Selected = true;
                    break;
                }
            }
            ddlOperator.Enabled = false;

            // Entity type 1 shows the personal panel and type 2 the company panel. Any other type
            // leaves the panel visibility unchanged but still fills the shared fields below.
            if (customer.nEntityTypeID == 1)
            {
                pnlCompany.Visible = false;
                pnlPersonal.Visible = true;
                lblSex.Text = "性别";
                txtPPostNo.Text = customer.sPostalNo;
                txtCustomerName.Text = customer.sName;
                txtMobile.Text = customer.sMobile;
                // Collects SetValue(...) calls in txtScript for client script to set ddlNational
                // and ddlCertificationName. The company branch overwrites txtScript instead of
                // appending to it.
                txtScript.Text = "SetValue(" + customer.nNationalID + ",'ddlNational','CountryID');";
                txtScript.Text += "SetValue(" + customer.nCertificationID + ",'ddlCertificationName','Certification');";
                txtPAddress.Text = customer.sAddress;
                lblRegisterTime.Text = "<SCRIPT language=javascript>var lblRegisterTime=new rlCtrl('lblRegisterTime'," + customer.dtRegisteredTime.Year + "," + customer.dtRegisteredTime.Month + "," + customer.dtRegisteredTime.Day + ");</SCRIPT>";
                if (customer.sSex.Equals("男"))
                    ddlCustomerSex.SelectedIndex = 0;
                if (customer.sSex.Equals("女"))
                    ddlCustomerSex.SelectedIndex = 1;
                ddlCustomerType.SelectedIndex = 0;
            }
            if (customer.nEntityTypeID == 2)
            {
                pnlCompany.Visible = true;
                pnlPersonal.Visible = false;
                lblSex.Text = "法人性别";
                txtScript.Text = "SetValue(" + customer.nIncorporatorNationalID + ",'ddlIncorporatorNational','CountryID');";
                lblRegisterTime_com.Text = "<SCRIPT language=javascript>var lblRegisterTime_com=new rlCtrl('lblRegisterTime_com'," + customer.dtRegisteredTime.Year + "," + customer.dtRegisteredTime.Month + "," + customer.dtRegisteredTime.Day + ");</SCRIPT>";
                ddlCustomerType.SelectedIndex = 1;
                txtEPostNo.Text = customer.sPostalNo;
                txtAddress.Text = customer.sAddress;
                txtMobile_com.Visible = false;
                txtCustomerName.Text = customer.sName;
                if (customer.sIncorporatorSex.Equals("男"))
                    ddlCustomerSex.SelectedIndex = 0;
                if (customer.sIncorporatorSex.Equals("女"))
                    ddlCustomerSex.SelectedIndex = 1;
            }

            // These fields are filled for every entity type, so the personal and company panels
            // share phone, name spelling, workshop name and certificate number.
            txtFirstPhone.Text = customer.sFirstTelephone;
            txtNameSpell_com.Text = customer.sNameSpell;
            txtCompanyName.Text = customer.sWorkshopName;
            txtIDCode.Text = customer.sCertificateNo;
            // The address is selected only when nRegisteredAddressID exists as a list value. A
            // stored 0 falls back to the item for the customer's nProjectID, for example address 0
            // with project 3 selects value "3".
            ddlRegisteredAddress.SelectedIndex = -1;
            if (ddlRegisteredAddress.Items.FindByValue(customer.nRegisteredAddressID.ToString())!=null)
            {
                if(customer.nRegisteredAddressID==0)
                {
                    ddlRegisteredAddress.Items.FindByValue(customer.nProjectID.ToString()).Selected=true;
                }
                else
                {
                    ddlRegisteredAddress.Items.FindByValue(customer.nRegisteredAddressID.ToString()).Selected=true;
                }
            }
            txtNameSpell.Text = customer.sNameSpell;
            // Repeats the address selection for the company panel's dropdown.
            ddlRegisteredAddress_Com.SelectedIndex = -1;
            if (ddlRegisteredAddress_Com.Items.FindByValue(customer.nRegisteredAddressID.ToString())!=null)
            {
                if(customer.nRegisteredAddressID==0)
                {
                    ddlRegisteredAddress_Com.Items.FindByValue(customer.nProjectID.ToString()).Selected=true;
                }
                else
                {
                    ddlRegisteredAddress_Com.Items.FindByValue(customer.nRegisteredAddressID.ToString()).Selected=true;
                }
            }
            
            txtIncorporator_com.Text = customer.sIncorporator;
            txtBusinessLicenseNo_com.Text = customer.sBusinessLicenseNo;
        }

        /// <summary>
        /// Step 1 shows the customer panel and step 2 the contract panel. Any other number changes
        /// only what follows. The expense editor is always hidden, and each grid's visibility
        /// follows its panel.
        /// </summary>
        private void step(int stepNo)
        {
            switch (stepNo)
            {
                case 1:
                    pnlCustomerData.Visible = true;
                    pnlContractData.Visible = false;
                    ibtCustomerOpen.ImageUrl = "../../Images/tan-08.gif";
                    ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
                    break;
                case 2:
                    pnlCustomerData.Visible = false;
                    pnlContractData.Visible = true;
                    ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
                    ibtContractOpen.ImageUrl = "../../Images/tan-08.gif";
                    break;
            }
            DIV_Expense.Visible = false ;
            dgdH2C.Visible = pnlCustomerData.Visible;
            dgdExpense.Visible=pnlContractData.Visible;

        }

        /// <summary>
        /// Index 0 shows the personal panel and any other index the company panel.
        /// </summary>
        private void ddlCustomerType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ddlCustomerType.SelectedIndex == 0)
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
        /// Reads the customer ID from column 0 of the selected row and reloads the customer panels.
        /// </summary>
        private void dgdH2C_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int nCustomerID = 0;
            nCustomerID = System.Convert.ToInt32(dgdH2C.SelectedItem.Cells[0].Text);
            GetCustomerInfo(nCustomerID);
            txtEditType.Text = "1";
        }

        /// <summary>
        /// Binds the given houses to dgdHouseMes and shows their total area, area-weighted rent
        /// price and monthly total. It returns -1 when the total area is 0 and 0 in every other
        /// case, including when no house is found.
        /// </summary>
        private int GetHouseInformation(string sHouseID)
        {
            int nRet = 0;
            DataTable dtHouse = null ;

            // Only tokens that parse as int survive, rejoined with commas: "12, 7,x" becomes
            // "12,7". An empty result becomes "0", so the "in (…)" clause is never empty.
            string sSafeHouseID = "";
            if (sHouseID != null)
            {
                foreach (string sID in sHouseID.Split(','))
                {
                    int nID;
                    if (int.TryParse(sID.Trim(), out nID))
                        sSafeHouseID += (sSafeHouseID == "" ? "" : ",") + nID.ToString();
                }
            }
            if (sSafeHouseID == "")
                sSafeHouseID = "0";
			
            HousesDB hMng = new HousesDB();
            HousesDetail[] houses=hMng.GetHousesInfo("*", "nHouseID"," in ("+ sSafeHouseID +")");
            dtHouse = ArraryToDataTable.rConvertArraryToDataTable(houses , typeof(HousesDetail ));
            int nCount = dtHouse.Rows.Count;
            // The dtHouse null check comes after the Rows.Count read on the line above, so a null
            // table would already have thrown there.
            if (dtHouse != null && dtHouse.Rows.Count > 0)
            {
                dgdHouseMes.DataSource = dtHouse;
                dgdHouseMes.DataBind();
                
                int i = 0;
                // Worked example: 100 m² at 5 and 50 m² at 8 give total area 150 and total rent
                // 500 + 400 = 900. The average price is 900 / 150, rounded to 6.00.
                decimal dlTotalArea = 0, dlRentPrice = 0, dlHouseRentPrice = 0;
				
                for (i = 0; i < nCount; i++)
                {
                    dlTotalArea += decimal.Parse(dtHouse.Rows[i]["dlBuildArea"].ToString());
                    dlRentPrice += decimal.Parse(dtHouse.Rows[i]["dlHouseRentPrice"].ToString()) * decimal.Parse(dtHouse.Rows[i]["dlBuildArea"].ToString());
                }
                // Leaves the labels untouched when the total area is zero; by this point the grid
                // is already bound.
                if (dlTotalArea == 0)
                    return -1;
				
                if (nCount > 0)
                    dlHouseRentPrice = decimal.Round(dlRentPrice / dlTotalArea, 2);
				
                lblTotalArea.Text = dlTotalArea.ToString() + "  平方米";
                // The currency of the first house labels both prices, as if all houses shared one
                // rent currency.
                lblHouseRentPrice.Text = System.Convert.ToString(dlHouseRentPrice) + "  " + dtHouse.Rows[0]["sRentCurrencyType"].ToString() + "/月/平米";
                lblHouseRentTotalPrice.Text = System.Convert.ToString(dlRentPrice) + "  " + dtHouse.Rows[0]["sRentCurrencyType"].ToString() + "/月";
            }
            return (nRet);
        }
      
        private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/ibtCancel_Click()" , " ReturnUrl=../HouseRent/HouseRentExplorer.aspx?nHouseID=" + txtHouseID.Text );
            // Returns through WaitAndRedirect to the house explorer. txtHouseID may be a comma
            // list here.
            Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=../HouseRent/HouseRentExplorer.aspx?nHouseID=" + txtHouseID.Text);
        }

        /// <summary>
        /// 获得合同在计费的租金价格
        /// </summary>
        /// <returns></returns>
        private decimal GetContractRentPrice()
        {
            // Returns the PaymentValue of the current user's row with ExpenseProjectID 1302 that
            // has the highest RentExpenseID, or 0 when the file has no such row.
            decimal dmRentPrice = 0;

            RentProcessMng mng=new RentProcessMng();
            DataTable hestb=mng.dtGetPaymentKind();
            DataSet ds=new DataSet("RentSubscribe");
			
            ds.Tables.Add(hestb);
            try
            {
                // Only a SecurityException is caught and logged. Any other read error propagates
                // to the caller.
                ds.ReadXml(Server.MapPath(txtXMLPath.Text));
            }
            catch (System.Security.SecurityException e)
            {
                TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/GetContractRentPrice()" , " 读XML文件异常:" + e.ToString());
            }
            //如果有数据，则查找租金
            if( ds.Tables["HouseRentExpense"] != null && ds.Tables["HouseRentExpense"].Rows.Count > 0 )
            {
                string strWhere = "UserID = " + nGetUserID().ToString() + " and ExpenseProjectID = 1302";
                DataRow[] drs = ds.Tables["HouseRentExpense"].Select(strWhere , "RentExpenseID desc");
                try
                {
                    // When no row matches, drs is empty, so drs[0] throws. The catch logs it and
                    // the method returns 0.
                    dmRentPrice=decimal.Parse(drs[0]["PaymentValue"].ToString());
                }
                catch(Exception ee)
                {
                    TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/GetContractRentPrice()" , " 取租金异常:" + ee.ToString());
                }
            }
            return dmRentPrice;
        }

        /// <summary>
        /// 获得合同的面积
        /// </summary>
        /// <returns></returns>
        private decimal GetContractRentArea()
        {
            // Sums cell 3 of each dgdHouseMes row, so that column must hold area text that
            // decimal.Parse accepts. An empty grid returns 0.
            decimal dmArea=0;
            int count=dgdHouseMes.Items.Count;
            if(count>0)
            {
                for(int i=0;i<count;i++)
                {
                    dmArea+=decimal.Parse(dgdHouseMes.Items[i].Cells[3].Text);
                }
            }
            return dmArea;
        }


        /// <summary>
        /// 初始化收费项目表对象
        /// </summary>
        private DataTable InitRentExpenseTable()
        {
            // Binds the empty payment-kind table to dgdExpense, updates the modify and delete
            // buttons, and clears PaymentKind in the scratch file so that the grid and the file
            // both start empty.
            RentProcessMng mng=new RentProcessMng();

            DataTable dtPaymentKind=mng.dtGetPaymentKind();

            dgdExpense.DataSource=dtPaymentKind;
            dgdExpense.DataBind();
			
            vDisplayPaymentButton();
            
            //初始化XML文档中节点的数据,因为构造了DataSet对象
            vClearPaymentModeNode("//PaymentKind");

            return dtPaymentKind;
        }

        /// <summary>
        /// 清空XML文档中款项类型记录节点
        /// </summary>
        /// <param name="sNode"></param>
        private void vClearPaymentModeNode(string sNode)
        {
            XmlDocument myXmlDoc=new XmlDocument();		
            // A null XmlResolver stops the document from fetching external resources while it
            // loads.
            myXmlDoc.XmlResolver = null;
            myXmlDoc.Load ( Server.MapPath ( txtXMLPath.Text ));
            XmlNode pcPaymentType = myXmlDoc.SelectSingleNode (sNode);
            // The file must contain a node matching sNode, or pcPaymentType is null and RemoveAll
            // throws. RemoveAll drops the node's children and attributes but keeps the node, so
            // later appends still find //PaymentKind.
            pcPaymentType.RemoveAll();
            myXmlDoc.Save(Server.MapPath ( txtXMLPath.Text ));
        }

        private void ibtCreateExpense_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            //将下拉框控件设置为可选择
            ddlExpenseProjectName.Enabled=true;
            ddlPaymentMode.Enabled=true;
            ddlPaymentType.Enabled=true;
            ddlPaymentTypeItem.Enabled=true;
            ddlExchangeRateType.Enabled=true;

            //赋初值
            txtPaymentDate.Text=DateTime.Now.ToShortDateString();
            txtPaymentValue.Text="0";
            txtExpenseOperate.Text="1"; //表示新增

            DIV_Expense.Visible=true;
        }

        /// <summary>
        /// 判断项目选择情况
        /// </summary>
        /// <param name="ddlObject"></param>
        /// <param name="sValue"></param>
        /// <param name="nMode">0:通过值选择 1:通过文本选择</param>
        private void ddlSelected(DropDownList ddlObject,string sValue,int nMode)
        {
            // Mode 0 matches item values and mode 1 matches item texts. An empty sValue leaves the
            // current selection alone. Otherwise the selection is cleared first and the first
            // match is selected, so a value with no match leaves nothing explicitly selected.
            if(sValue!="")
            {
                ddlObject.SelectedIndex=-1;
                for(int i=0;i<ddlObject.Items.Count;i++)
                {
                    if(nMode==0)
                    {
                        if(sValue==ddlObject.Items[i].Value.ToString())
                        {
                            ddlObject.Items[i].Selected=true;
                            break;
                        }
                    }
                    else
                    {
                        if(sValue==ddlObject.Items[i].Text.ToString())
                        {
                            ddlObject.Items[i].Selected=true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 修改收费项目
        /// </summary>
        private void ibtModifyExpense_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Locks the project, mode, type, item and rate-type dropdowns. The dropdowns left
            // enabled, together with value, date and remark, are the fields this path lets the
            // user change.
            txtExpenseOperate.Text="2"; //表示修改

            //将下拉框控件设置为不可选择
            
            ddlExpenseProjectName.Enabled=false;
            ddlPaymentMode.Enabled=false;
            ddlPaymentType.Enabled=false;
            ddlPaymentTypeItem.Enabled=false;
            ddlExchangeRateType.Enabled=false;


            RentProcessMng mng=new RentProcessMng();

            DataTable hestb=mng.dtGetPaymentKind();
            DataSet ds=new DataSet("RentSubscribe");
			
            ds.Tables.Add(hestb);
            TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/ibtModifyExpense_Click()" , " XML文件路径:" + Server.MapPath ( txtXMLPath.Text ));
            try
            {	
                ds.ReadXml(Server.MapPath ( txtXMLPath.Text ));
            }
            catch (System.Security.SecurityException e1)
            {
                TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/ibtModifyExpense_Click()" , " 读XML文件异常:" + e1.ToString());
            }
            // Without a selected grid row it alerts and returns before the editor opens. The
            // DataSet read above has no effect in that case.
            if(dgdExpense.SelectedIndex<0)
            {
                Response.Write("<script language= javascript>alert('没有选择收费项目，请选择周期性收费项目进行调整！');</script>");
                return ;
          
            }
            int nRentExpenseID;
            //对应的业务节点
            try
            {
                // Column 0 of dgdExpense must hold RentExpenseID. If the text does not parse, the
                // same alert is shown.
                txtRentExpenseID.Text=dgdExpense.SelectedItem.Cells[0].Text;  //租房费用编号

                TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/ibtModifyExpense_Click()" , " nRentExpenseID = " + txtRentExpenseID.Text );
                nRentExpenseID=int.Parse(txtRentExpenseID.Text);
            }
            catch(Exception e1)
            {
                TraceDebug.nWriteLog( 2 , "租赁管理" , "RentAdjustExpense/ibtModifyExpense_Click()" , e1.ToString());
                Response.Write("<script language= javascript>alert('没有选择收费项目，请选择周期性收费项目进行调整！');</script>");
                return ;
            }

            //根据收费编号进行定位
            if(ds.Tables["HouseRentExpense"]!=null && ds.Tables["HouseRentExpense"].Rows.Count>0)
            {
                //做一个筛选
                string myKind="UserID = " + nGetUserID().ToString() + " and RentExpenseID = " + nRentExpenseID.ToString() ;
                // Matches on both the user and the expense ID, so the user's own rows are the only
                // ones that can be loaded into the editor.
                DataRow[] drsensor=ds.Tables["HouseRentExpense"].Select(myKind,"RentExpenseID desc"); 
                //定位到需要修改的这个收费项目
                if(drsensor.Length>0)
                {
                    // A one-time row (PaymentModeID "1") with ModifyFlag "0" cannot be adjusted.
                    // Rows added or edited on this page get flags 1 or 2, so they pass this check.
                    if(drsensor[0]["PaymentModeID"].ToString()=="1" && drsensor[0]["ModifyFlag"].ToString()=="0" )
                    {
                        Response.Write("<script language= javascript>alert('选择收费项目为一次性收费，不能够调整，请选择周期性收费项目进行调整！');</script>");
                        return ;
                    }

                    TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/ibtModifyExpense_Click()" , " nRentExpenseID = " + drsensor[0]["RentExpenseID"].ToString() );
                    TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/ibtModifyExpense_Click()" , " ExpenseProjectID = " + drsensor[0]["ExpenseProjectID"].ToString());
                    
                    // Fills the editor from the stored row. Currency is matched by its text (mode
                    // 1) because rows store the currency code text, not its ID.
                    ddlSelected(ddlExpenseProjectName,drsensor[0]["ExpenseProjectID"].ToString(),0);
                    ddlSelected(ddlPaymentMode,drsensor[0]["PaymentModeID"].ToString(),0);
                    ddlSelected(ddlPaymentCycle,drsensor[0]["PaymentCycle"].ToString(),0);

                    decimal dValue=decimal.Parse(drsensor[0]["PaymentValue"].ToString());
                    txtPaymentValue.Text=dValue.ToString("n2",nfi);

                    ddlSelected(ddlCurrencyType,drsensor[0]["CurrencyType"].ToString(),1);
                    ddlSelected(ddlExchangeRateType,drsensor[0]["ExchangeRateType"].ToString(),0);
                    ddlSelected(ddlParentProjectID,drsensor[0]["ParentProjectID"].ToString(),0);

                    txtPaymentDate.Text=System.DateTime.Parse(drsensor[0]["PaymentDate"].ToString()).ToShortDateString();
                    // The row's Remark is loaded into txtRemark, and the save paths read txtRemark
                    // back into the row.
                    txtRemark.Text=drsensor[0]["Remark"].ToString();
                    ddlSelected(ddlPaymentType,drsensor[0]["PaymentType"].ToString(),0);
                    ddlSelected(ddlPaymentTypeItem,drsensor[0]["PaymentTypeItem"].ToString(),0);
                }
            }
            DIV_Expense.Visible=true;
        }

        /// <summary>
        /// 删除收费项目
        /// </summary>
        private void ibtDelExpense_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {

            // Needs a selected row in dgdExpense. SelectedItem is dereferenced directly here.
            txtRentExpenseID.Text=dgdExpense.SelectedItem.Cells[0].Text;

            TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/ibtDelExpense_Click()" , " nRentExpenseID = " + txtRentExpenseID.Text );

            XmlDataDocument myXML = new XmlDataDocument();
            myXML.XmlResolver = null;
            myXML.Load(Server.MapPath ( txtXMLPath.Text ));
            // Finds the RentExpenseID element whose text equals the selected ID, anywhere under
            // PaymentKind. Its parent is the whole HouseRentExpense record, and removing that
            // parent from its own parent deletes the record from the file.
            string myNode = "//PaymentKind/HouseRentExpense/RentExpenseID[.=\"" + txtRentExpenseID.Text + "\"]";
            XmlNode pcElement = myXML.SelectSingleNode (myNode);
            XmlNode pcParent = pcElement.ParentNode;
            XmlNode root = pcParent.ParentNode;
            

            TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/ibtDelExpense_Click()" , " root节点内容:" + root.OuterXml );
            root.RemoveChild(pcParent);
            myXML.Save(Server.MapPath ( txtXMLPath.Text ));

            // Reloads the file into a fresh DataSet after saving, so the grid reflects the file
            // after the deletion rather than the page's previous data.
            RentProcessMng mng=new RentProcessMng();
            DataTable hestb=mng.dtGetPaymentKind();
            DataSet ds=new DataSet("RentSubscribe");
			
            ds.Tables.Add(hestb);
            try
            {	
                ds.ReadXml(Server.MapPath ( txtXMLPath.Text ));
            }
            catch ( System.Security.SecurityException e1 )
            {
                TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/ibtDelExpense_Click()" , " 读XML文件异常:" + e1.ToString());
            }
            // Expects a HouseRentExpense table to exist after the read. If the last record was
            // deleted, the table may be missing and this line would throw.
            TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/ibtDelExpense_Click()" , " 收费项目数量:" + ds.Tables["HouseRentExpense"].Rows.Count.ToString());
            //绑定DataGrid
            dgdExpense.DataSource=ds.Tables["HouseRentExpense"];
            dgdExpense.DataBind();
            //计算是否显示‘修改’和‘删除’
            vDisplayPaymentButton();
        }

        /// <summary>
        /// 保存收费项目
        /// </summary>
        private void ibtExpenseSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Picks add or edit from txtExpenseOperate, rebinds the grid to the resulting table,
            // updates the buttons and hides the editor.
            DataTable dtPaymentKind;
            if(txtExpenseOperate.Text=="1")
                dtPaymentKind=dtNewHouseRentExpense();
            else
                dtPaymentKind=dtEditHouseRentExpense();

            //绑定DataGrid
            dgdExpense.DataSource=dtPaymentKind;
            dgdExpense.DataBind();
            //计算是否显示‘修改’和‘删除’
            vDisplayPaymentButton();		

            Response.Write("<script language= javascript>alert('收费项目发生变化，将在下一个计费周期生效！');</script>");
            DIV_Expense.Visible=false;
        }

        /// <summary>
        /// 构造新的款项类型数据表
        /// </summary>
        private DataTable dtNewHouseRentExpense()
        {
            // Adds one row to the user's expense table and appends its XML element to PaymentKind
            // in the scratch file. It returns the whole table for binding.
            RentProcessMng mng=new RentProcessMng();

            DataTable hestb=mng.dtGetPaymentKind();
            // The row is created from hestb before ReadXml runs, so it has hestb's columns. It is
            // later added to ds.Tables["HouseRentExpense"], which must therefore be that same
            // table.
            DataRow dr=hestb.NewRow();

            DataSet ds=new DataSet("RentSubscribe");
			
            ds.Tables.Add(hestb);
            TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/dtNewHouseRentExpense()" , " XML文件路径:" + Server.MapPath( txtXMLPath.Text ));
            try
            {	
                ds.ReadXml(Server.MapPath ( txtXMLPath.Text ));
            }
            catch (System.Security.SecurityException e)
            {
                TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/dtNewHouseRentExpense()" , " 读XML文件异常:" + e.ToString());
            }
            int nRentExpenseID;
            if(ds.Tables["HouseRentExpense"]!=null && ds.Tables["HouseRentExpense"].Rows.Count>0)
            {
                string myKind="UserID = " + nGetUserID().ToString() ;

                // The new ID is the user's highest RentExpenseID plus one: existing IDs 3 and 5
                // give 6. An empty table or file starts at 1.
                DataRow[] drsensor = ds.Tables["HouseRentExpense"].Select(myKind , "RentExpenseID desc");
                nRentExpenseID=int.Parse(drsensor[0]["RentExpenseID"].ToString());
            }
            else
                nRentExpenseID=0;

            nRentExpenseID++;
			
            dr["RentExpenseID"]=nRentExpenseID;
            dr["ContractID"]=int.Parse(txtContractID.Text);
            int nExpenseProjectID=int.Parse(ddlExpenseProjectName.SelectedItem.Value.ToString());
            dr["ExpenseProjectID"]=nExpenseProjectID;
            dr["ExpenseProjectName"]=ddlExpenseProjectName.SelectedItem.Text.ToString();
            int nPaymentModeID=int.Parse(ddlPaymentMode.SelectedItem.Value.ToString());
            dr["PaymentModeID"]=nPaymentModeID;
            // Mode 1 gets a fixed one-time name. Any other mode is named from the cycle text, with
            // a prefix added before it.
            if(nPaymentModeID==1)
                dr["PaymentModeName"]="一次性";
            else
                dr["PaymentModeName"]="每"+ ddlPaymentCycle.SelectedItem.Text;
            dr["PaymentCycle"]=int.Parse(ddlPaymentCycle.SelectedItem.Value.ToString());
            dr["PaymentValue"]=decimal.Parse(txtPaymentValue.Text);
            dr["CurrencyType"]=ddlCurrencyType.SelectedItem.Text;
            int nExchangeType=int.Parse(ddlExchangeRateType.SelectedItem.Value.ToString());
            dr["ExchangeRateType"]=nExchangeType;
            // Rate type 1 gets the first description and every other value the second. The same
            // rule appears in dtEditHouseRentExpense.
            if(nExchangeType==1)
                dr["RateDescription"]="实际汇率";
            else
                dr["RateDescription"]="合同汇率";
            dr["ParentProjectID"]=int.Parse(ddlParentProjectID.SelectedItem.Value.ToString());
            dr["PaymentDate"]=System.DateTime.Parse(txtPaymentDate.Text);
            dr["Remark"]=txtRemark.Text;
            dr["UserID"]=nGetUserID();
            dr["PaymentType"] = int.Parse(ddlPaymentType.SelectedItem.Value.ToString());
            dr["PaymentTypeItem"] = int.Parse(ddlPaymentTypeItem.SelectedItem.Value.ToString());
            // SystemOperateID comes from RentProcessMng for the chosen expense project. The
            // late-fee rate starts at 0, and ModifyFlag 1 marks the row as added on this page.
            dr["SystemOperateID"] = mng.nGetRentPaymentSystemOperate(nExpenseProjectID);
            dr["LateFeeRate"] = 0;
            dr["ModifyFlag"] = 1 ;
            
            ds.Tables["HouseRentExpense"].Rows.Add(dr);
            
            // Accepting changes makes the new row count as unchanged, so the table is serialized
            // and bound as plain data.
            ds.Tables["HouseRentExpense"].AcceptChanges();

            try
            {
                //需要重新建立对象再进行关系管理
                DataTable dtChanged = ds.Tables["HouseRentExpense"].Copy();
                DataSet dsChanged = new DataSet();
                dsChanged.Tables.Add(dtChanged);

                XmlDataDocument myXmlDoc = new XmlDataDocument();		
                myXmlDoc.XmlResolver = null;
                myXmlDoc.Load ( Server.MapPath ( txtXMLPath.Text ));
                dsChanged.EnforceConstraints = false;
                XmlDataDocument df = new XmlDataDocument ( dsChanged );
                DataRow[] drArray = dtChanged.Select("RentExpenseID = "+nRentExpenseID.ToString(),"RentExpenseID desc");
                if(drArray.Length > 0 )
                {
                    //取行变化的数据
                    XmlElement nodeChanged = df.GetElementFromRow(drArray[0] );
                    TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/dtNewHouseRentExpense()" , " XML节点内容:" + nodeChanged.OuterXml );
                    //加载这个节点到本身的XML
                    XmlNode nodeInsert = myXmlDoc.SelectSingleNode( "//PaymentKind" );
                    // Appends the element's markup to the existing children of PaymentKind;
                    // nothing already in the file is rewritten.
                    nodeInsert.InnerXml = nodeInsert.InnerXml + nodeChanged.OuterXml;
                }
                //存盘
                myXmlDoc.Save(Server.MapPath ( txtXMLPath.Text ));
            }
            catch (System.Security.SecurityException e)
            {
                TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/dtNewHouseRentExpense()" , " 写XML文件异常:" + e.ToString());
            }
            
			
            return ds.Tables["HouseRentExpense"];
        }


        /// <summary>
        /// 构造修改后的款项类型数据表
        /// </summary>
        private DataTable dtEditHouseRentExpense()
        {
            // Updates the matching row in the DataSet, then replaces the record in the file: it
            // deletes the old XML element and appends a fresh one serialized from the updated row.
            RentProcessMng mng=new RentProcessMng();

            DataTable hestb=mng.dtGetPaymentKind();
            DataSet ds=new DataSet("RentSubscribe");
			
            ds.Tables.Add(hestb);
            try
            {
                TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/dtEditHouseRentExpense()" , " XML文件路径:" + txtXMLPath.Text );
                // Reads with IgnoreSchema, unlike the other readers, so any inline schema in the
                // file is skipped and only data for existing tables is loaded.
                ds.ReadXml(Server.MapPath ( txtXMLPath.Text ),XmlReadMode.IgnoreSchema);
            }
            catch (System.Security.SecurityException e)
            {
                TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/dtEditHouseRentExpense()" , " 读XML文件异常:" + e.ToString());
            }

            if(ds.Tables["HouseRentExpense"]!=null)
            {
                //做一个筛选
                int nCountRent=ds.Tables["HouseRentExpense"].Rows.Count;
                string strUserID=nGetUserID().ToString();
                // Updates only rows whose UserID and RentExpenseID both match as text. ModifyFlag
                // 2 marks the row as edited. The XML lookup below matches on RentExpenseID alone.
                for(int i=0;i<nCountRent;i++)	
                if(ds.Tables["HouseRentExpense"].Rows[i]["UserID"].ToString()==strUserID && ds.Tables["HouseRentExpense"].Rows[i]["RentExpenseID"].ToString()==txtRentExpenseID.Text)
                {
                    int nExpenseProjectID=int.Parse(ddlExpenseProjectName.SelectedItem.Value.ToString());
                    ds.Tables["HouseRentExpense"].Rows[i]["ExpenseProjectID"]=nExpenseProjectID;
                    ds.Tables["HouseRentExpense"].Rows[i]["ExpenseProjectName"]=ddlExpenseProjectName.SelectedItem.Text.ToString();
                    int nPaymentModeID=int.Parse(ddlPaymentMode.SelectedItem.Value.ToString());
                    ds.Tables["HouseRentExpense"].Rows[i]["PaymentModeID"]=nPaymentModeID;
                    if(nPaymentModeID==1)
                        ds.Tables["HouseRentExpense"].Rows[i]["PaymentModeName"]="一次性";
                    else
                        ds.Tables["HouseRentExpense"].Rows[i]["PaymentModeName"]="每"+ ddlPaymentCycle.SelectedItem.Text;
                    ds.Tables["HouseRentExpense"].Rows[i]["PaymentCycle"]=int.Parse(ddlPaymentCycle.SelectedItem.Value.ToString());
                    ds.Tables["HouseRentExpense"].Rows[i]["PaymentValue"]=decimal.Parse(txtPaymentValue.Text);
                    ds.Tables["HouseRentExpense"].Rows[i]["CurrencyType"]=ddlCurrencyType.SelectedItem.Text;
                    int nExchangeType=int.Parse(ddlExchangeRateType.SelectedItem.Value.ToString());
                    ds.Tables["HouseRentExpense"].Rows[i]["ExchangeRateType"]=nExchangeType;
                    if(nExchangeType==1)
                        ds.Tables["HouseRentExpense"].Rows[i]["RateDescription"]="实际汇率";
                    else
                        ds.Tables["HouseRentExpense"].Rows[i]["RateDescription"]="合同汇率";
                    ds.Tables["HouseRentExpense"].Rows[i]["ParentProjectID"]=int.Parse(ddlParentProjectID.SelectedItem.Value.ToString());
                    ds.Tables["HouseRentExpense"].Rows[i]["PaymentDate"]=System.DateTime.Parse(txtPaymentDate.Text);
                    ds.Tables["HouseRentExpense"].Rows[i]["Remark"]=txtRemark.Text;
                    ds.Tables["HouseRentExpense"].Rows[i]["PaymentType"] = int.Parse(ddlPaymentType.SelectedItem.Value.ToString());
                    ds.Tables["HouseRentExpense"].Rows[i]["PaymentTypeItem"] = int.Parse(ddlPaymentTypeItem.SelectedItem.Value.ToString());
                    ds.Tables["HouseRentExpense"].Rows[i]["SystemOperateID"] = mng.nGetRentPaymentSystemOperate ( nExpenseProjectID );
                    ds.Tables["HouseRentExpense"].Rows[i]["ModifyFlag"] = 2 ;
                    ds.Tables["HouseRentExpense"].Rows[i].AcceptChanges();
                    ds.Tables["HouseRentExpense"].AcceptChanges();
                }
            }

            try
            {
                XmlDataDocument myXML = new XmlDataDocument();
                myXML.XmlResolver = null;
                myXML.Load(Server.MapPath ( txtXMLPath.Text ));
                // Locates the old record by the text of its RentExpenseID child, as in
                // ibtDelExpense_Click. If no element matches, pcElement is null and the OuterXml
                // read throws NullReferenceException, which the SecurityException catch does not
                // handle.
                string myNode = "//PaymentKind/HouseRentExpense/RentExpenseID[.=\"" + txtRentExpenseID.Text + "\"]";
                XmlNode pcElement = myXML.SelectSingleNode (myNode);
                TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/dtEditHouseRentExpense()" , " pcElement节点内容:" + pcElement.OuterXml );
                XmlNode pcParent = pcElement.ParentNode;
                TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/dtEditHouseRentExpense()" , " pcParent节点内容:" + pcParent.OuterXml );
                XmlNode root = pcParent.ParentNode;
                TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/dtEditHouseRentExpense()" , " root节点内容:" + root.OuterXml );
                // The file is saved right after the removal and again after the append. If the
                // append fails, the saved file no longer contains the record.
                root.RemoveChild(pcParent);
                myXML.Save(Server.MapPath ( txtXMLPath.Text ));
                //需要重新建立对象再进行关系管理
                DataTable dtChanged = ds.Tables["HouseRentExpense"].Copy();
                DataSet dsChanged = new DataSet();
                dsChanged.Tables.Add(dtChanged);
                dsChanged.EnforceConstraints = false;
                XmlDataDocument df = new XmlDataDocument ( dsChanged );
                // The filter text is built from txtRentExpenseID, which was taken from a grid cell
                // and parsed as an int in ibtModifyExpense_Click.
                DataRow[] drArray = dtChanged.Select("RentExpenseID = " + txtRentExpenseID.Text ,"RentExpenseID desc");
                if(drArray.Length > 0 )
                {
                    //取行变化的数据
                    XmlElement nodeChanged = df.GetElementFromRow(drArray[0] );
                    TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/dtEditHouseRentExpense()" , " XML节点内容:" + nodeChanged.OuterXml );
                    //加载这个节点到本身的XML
                    XmlNode nodeInsert = myXML.SelectSingleNode( "//PaymentKind" );
                    nodeInsert.InnerXml = nodeInsert.InnerXml + nodeChanged.OuterXml;
                }
                //存盘
                myXML.Save(Server.MapPath ( txtXMLPath.Text ));
            }
            catch (System.Security.SecurityException e)
            {
                TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/dtEditHouseRentExpense()" , " 写XML文件异常:" + e.ToString());
            }
            return ds.Tables["HouseRentExpense"];
        }




        private void ibtExpenseCancle_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Closes the editor without touching the file or the grid.
            vDisplayPaymentButton();
            DIV_Expense.Visible=false;
        }

        /// <summary>
        ///控制按钮的显示
        /// </summary>
        private void vDisplayPaymentButton()
        {
            // An empty grid hides both modify and delete. A non-empty grid shows modify but leaves
            // delete's visibility unchanged, and Page_Load hides it on first load.
            int count=dgdExpense.Items.Count;
            //当款项表为空的时候
            if(count==0)
            {
                ibtModifyExpense.Visible=false;
                ibtDelExpense.Visible=false;
            }
            else
            {
                ibtModifyExpense.Visible=true;
            }
        }


        private void InitCurrencyType()
        {
            // Lists the currency systems of the current company by ID and code. Rows store the
            // selected code text, which is why ddlSelected matches currency by text.
            string []fieldNames={"*"};
            string []fieldCondition={"nCompanyID"};
            string []fieldValue={"='"+ System.Convert.ToString(nGetCompanyID()) + "'"};
            CurrencySystemsDB currTypeMng=new CurrencySystemsDB();
            CurrencySystemsDetail[]currencyTypes=currTypeMng.GetCurrencySystemsInfo(fieldNames,fieldCondition,fieldValue);
            DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(currencyTypes,typeof(CurrencySystemsDetail));
            ddlCurrencyType.DataSource=dt;
            ddlCurrencyType.DataValueField="nID";
            ddlCurrencyType.DataTextField="sCurrencySystemCode";
            ddlCurrencyType.DataBind();


        }
        private void InitExpenseName()
        {
            // Expense projects are the runtime parameters named 'RentPayment', bound by nID with
            // their sParameterValue as text.
            string []fieldNames={"nID","sParameterValue"};
            string []fieldCondition={"sParameterName"};
            string []fieldValue={"='RentPayment'"};
            RunTimeParameterDB mng=new RunTimeParameterDB();
            RunTimeParameterDetail[] runTimes= mng.GetRunTimeParameterInfo(fieldNames,fieldCondition,fieldValue);
            DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(runTimes,typeof(RunTimeParameterDetail));
            ddlExpenseProjectName.DataSource=dt;
            ddlExpenseProjectName.DataValueField="nID";
            ddlExpenseProjectName.DataTextField="sParameterValue";
            ddlExpenseProjectName.DataBind();

        }

        #region 款项类型初始化函数
        /// <summary>
        /// 添加款项类型
        /// </summary>
        private void ListAllPaymentType()
        {

            FundTypesDB fundMng = new FundTypesDB();
            // Session["nCompanyID"] must be set. A company with no fund types gets a single
            // placeholder item with value "-1".
            string[] strFundTypeInfoName = new string[2] { "nFundTypeID", "sFundTypeName" };
            string[] strFundTypeInfoCondition = new string[1] { "nCompanyID" };
            string[] strFundTypeInfoValue = new string[1] { "=" + Session["nCompanyID"].ToString() };

            FundTypesDetail[] fundTypes = fundMng.GetFundTypesInfo(strFundTypeInfoName, strFundTypeInfoCondition, strFundTypeInfoValue);
            DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(fundTypes, typeof(FundTypesDetail));
            if (dt.Rows.Count == 0)
            {
                DataRow row = dt.NewRow();
                row["nFundTypeID"] = "-1";
                row["sFundTypeName"] = "没有数据";
                dt.Rows.InsertAt(row, 0);
            }
            ddlPaymentType.DataValueField = "nFundTypeID";
            ddlPaymentType.DataTextField = "sFundTypeName";
            ddlPaymentType.DataSource = dt;
            ddlPaymentType.DataBind();

        }

        private void ListAllPaymentHouseType()
        {
            try
            {
                // Uses fund type 0 when nothing is selected. The list gets the "-1" placeholder if
                // it is empty and always gets a value-"0" item on top, so an empty result shows
                // two items: "0" and then "-1".
                int nFundTypeID = 0; 
                if(ddlPaymentType.SelectedIndex>-1)
                    nFundTypeID=int.Parse(ddlPaymentType.SelectedItem.Value);

                //款项表初始化
                FundTypesMng endMng = new FundTypesMng();
                FundTypeItemDetail[] fundTypeItems = endMng.rGetFundTypeItemInfo(nFundTypeID, nGetCompanyID());
                DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(fundTypeItems, typeof(FundTypeItemDetail));
                ddlPaymentTypeItem.DataTextField = "sFundTypeItemCaption";
                ddlPaymentTypeItem.DataValueField = "nFundTypeItemID";
                if (dt.Rows.Count == 0)
                {
                    DataRow row = dt.NewRow();
                    row["nFundTypeItemID"] = "-1";
                    row["sFundTypeItemCaption"] = "没有数据";
                    dt.Rows.InsertAt(row, 0);
                }
                DataRow dr = dt.NewRow();
                dr["nFundTypeItemID"] = "0";
                dr["sFundTypeItemCaption"] = "无";
                dt.Rows.InsertAt(dr, 0);

                ddlPaymentTypeItem.DataSource = dt;
                ddlPaymentTypeItem.DataBind();
            }
            catch
            {
                TraceDebug.nWriteLog( 1 , "租赁管理" , "ListAllPaymentHouseType" , " 获取款项子类型错误，请检测是否有选中的款项类型");
            }
        }

        #endregion

        /// <summary>
        /// 写款项类型记录到XML文档
        /// </summary>
        /// <param name="dtPaymentKind"></param>
        private void vWritePaymentKindToXML(DataTable dtPaymentKind)
        {
            //初始化XML文档中节点的数据,因为构造了DataSet对象
            vClearPaymentModeNode("//PaymentKind");
            if(dtPaymentKind!=null && dtPaymentKind.Rows.Count>0)
            {

                DataSet dsPayment=new DataSet();
                // A DataTable can belong to only one DataSet, so Tables.Add throws if
                // dtPaymentKind is already in another DataSet.
                dsPayment.Tables.Add(dtPaymentKind);
                //按照付款编号进行排序
                DataRow[] drs=dtPaymentKind.Select("","RentExpenseID");

                // Constraints are turned off before the XmlDataDocument is built over the DataSet,
                // and each row's element is then taken with GetElementFromRow.
                dsPayment.EnforceConstraints=false;//禁止约束
                XmlDataDocument df = new XmlDataDocument(dsPayment);
                XmlElement nodeAdd;
                string myNodeData="";
                for(int i=0;i<drs.Length;i++)
                {
                    nodeAdd=df.GetElementFromRow(drs[i]);
                    TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/vWritePaymentKindToXML()" , " XML节点内容:" + nodeAdd.OuterXml );
                    myNodeData+=nodeAdd.OuterXml;
                }

                XmlDataDocument myXMLAdd = new XmlDataDocument();
                XmlNode pcOrder;

                myXMLAdd.XmlResolver = null;
                myXMLAdd.Load(Server.MapPath ( txtXMLPath.Text ));
                pcOrder = myXMLAdd.SelectSingleNode ("//PaymentKind");
                // The concatenated record markup is appended to PaymentKind in one step and saved.
                pcOrder.InnerXml = pcOrder.InnerXml + myNodeData;

                myXMLAdd.Save(Server.MapPath ( txtXMLPath.Text ));
            }
        }

        private void ibtContractPrior_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Goes back to the customer panel.
            step(1);
        }

        private void ibtPrior_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Shows the contract panel.
            step(2);
        }

        private void imgBtnComplete_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Customer IDs and names come from dgdH2C and house IDs from column 0 of dgdHouseMes.
            // Names are joined with commas, so "A" and "B" give "A,B".
            string strCustomerName="";
            int nCustomerCount=dgdH2C.Items.Count;
            int nHouseCount=dgdHouseMes.Items.Count;
            int nContractID=int.Parse(txtContractID.Text);
			
			
			
            int [] nCustomerID=new int[nCustomerCount];
            for(int i=0;i<nCustomerCount;i++)
            {
                nCustomerID[i]=int.Parse(dgdH2C.Items[i].Cells[0].Text);
                strCustomerName=strCustomerName+ dgdH2C.Items[i].Cells[1].Text+",";
            }
            // Trims the trailing comma, which requires at least one customer row: with none,
            // Substring gets length -1 and throws.
            strCustomerName=strCustomerName.Substring(0,strCustomerName.Length - 1); 

            int [] nHouseID=new int[nHouseCount];
            for(int i=0;i<nHouseCount;i++)
            {
                nHouseID[i]=int.Parse(dgdHouseMes.Items[i].Cells[0].Text);
            }
            
            //收费信息
            DataSet ds=new DataSet("RentSubscribe");
            RentProcessMng mng=new RentProcessMng();
            DataTable hestb=mng.dtGetPaymentKind();
            ds.Tables.Add(hestb);
            // The expense table sent to the adjustment is whatever the scratch file holds now,
            // including every add, edit and delete made on this page since it loaded.
            try
            {	
                ds.ReadXml(Server.MapPath ( txtXMLPath.Text ));
            }
            catch ( System.Security.SecurityException e1 )
            {
                TraceDebug.nWriteLog( 1 , "租赁管理" , "RentAdjustExpense/ibtModifyExpense_Click()" , " 读XML文件异常:" + e1.ToString());
            }
            
            int nHouseRentEventID = int.Parse ( txtHouseRentEventID.Text );
            // A negative result shows a failure alert and stays on the page. Any other result
            // redirects to the house explorer.
            int nRet = mng.nAdjustRentExpense(nHouseID,nCustomerID,strCustomerName,nContractID , ds.Tables["HouseRentExpense"],rOperatorDetail);
            if ( nRet < 0 )
            {
                Response.Write("<script language = 'javascript'>alert('调租失败');</script>");
                return;
            }


            Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=../HouseRent/HouseRentExplorer.aspx?nHouseID=" + txtHouseID.Text );
        }
        
        private void vDisableAllControl()
        {
            // Hides only the add, delete and save buttons. Modify and cancel stay visible.
            ibtDelExpense.Visible = false;
            ibtCreateExpense.Visible = false;
            ibtExpenseSave.Visible = false;
        }

        private void ddlPaymentType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Rebinds the fund-type items to the newly selected fund type.
            ListAllPaymentHouseType();
        }
    }
}
