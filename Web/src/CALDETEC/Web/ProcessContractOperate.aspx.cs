/*
 * Shows one house sale in a single page: the house's figures, the customers on a contract with the
 * selected customer's details, the contract's subscription figures, and an iframe holding the page
 * for the current sales process step. Page_Load copies the house, contract and process IDs from
 * the query string into hidden text boxes. On the first request it then fills the house and
 * contract panels and picks the first customer. On every request it rebuilds the step iframe from
 * nSystemOperateID and passes the same contract and house to UCSalesFlow1. Image buttons open or
 * close each panel and swap the arrow icon to match, and choosing a grid row or a customer type
 * redraws the customer panels.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.Mail;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CALDETEC.Common;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using Microsoft.Web.UI.WebControls;

namespace CALDETEC.Web
{
	/// <summary>
	/// ProcessContractOperate 的摘要说明。
	/// </summary>
	public class ProcessContractOperate : PageBase
	{
		//房源信息
		protected System.Web.UI.WebControls.Label lblHouse;
		//客户查询
		protected System.Web.UI.WebControls.Panel pnlCustomer;
		protected System.Web.UI.WebControls.DataGrid dgdCustomer;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.ImageButton ibtSearch;
		protected System.Web.UI.WebControls.RadioButtonList rblCustomerName;
		protected System.Web.UI.WebControls.ImageButton ibtCancelSearch;

		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Image Image4;

		//房源信息
		protected System.Web.UI.WebControls.Panel pnlHouseData;
		protected System.Web.UI.WebControls.Label txtHouseType;
		protected System.Web.UI.WebControls.Label txtBuildArea;
		protected System.Web.UI.WebControls.Label txtUnitPrice;
		protected System.Web.UI.WebControls.Label txtGardenArea;
		protected System.Web.UI.WebControls.Label txtTotalPrices;
		protected System.Web.UI.WebControls.Label txtUseArea;
		protected System.Web.UI.WebControls.Label txtPublicArea;

		//客户资料
		protected System.Web.UI.WebControls.Panel pnlCustomerData;
		//认购资料
		protected System.Web.UI.WebControls.Panel pnlContractData;
		

		/// <summary>
		/// Each toggle button's image shows its panel's state: tan-08 when open, tan-07 when
		/// closed.
		/// </summary>
		protected System.Web.UI.WebControls.ImageButton ibtHouseOpen;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpen;
		protected System.Web.UI.WebControls.ImageButton ibtContractOpen;

		protected System.Web.UI.WebControls.Panel pnlProcessData;
		//销售流程信息维护
		
		protected System.Web.UI.WebControls.Label lblHouseName;
		protected System.Web.UI.WebControls.Panel pnlUCSaleTempProcessDetail;

		protected System.Web.UI.WebControls.LinkButton lbtSelectCustomer;
		protected System.Web.UI.WebControls.LinkButton lbtStart;
		protected System.Web.UI.WebControls.LinkButton lbtAdjuestProcess;
		/// <summary>
		/// Grid of the contract's customers, bound in DisplayData to a table of nCustomerID, sName,
		/// sFirstTelephone and sRegisteredAddress; its selected row drives GetCustomerInfo.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdH2C;
		
		//隐藏域
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		/// <summary>
		/// Together with txtHouseID and txtProcessID, this holds the IDs the page works on.
		/// Page_Load rewrites them on every request, and ShowFrame, DisplayData and UCSalesFlow1
		/// read them back as text.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtProcessID;


		//认购资料显示
		protected System.Web.UI.WebControls.Label lblCustomerName;
		protected System.Web.UI.WebControls.Label lblSaleDate;
		protected System.Web.UI.WebControls.Label lblPaymentName;
		protected System.Web.UI.WebControls.Label lblDiscount;
		protected System.Web.UI.WebControls.Label lblSaleUnitPrice;
		protected System.Web.UI.WebControls.Label lblSaleTotalPrice;
		protected System.Web.UI.WebControls.Label lblSaleArea;
		protected System.Web.UI.WebControls.Label lblMorg;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblShowIframe;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;

		protected System.Web.UI.WebControls.Label lblMorgatPrecent;
		//客户信息
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.DropDownList ddlCustomerSex;
		protected System.Web.UI.WebControls.TextBox txtFirstPhone;
		protected System.Web.UI.WebControls.DropDownList ddlCustomerType;
		protected System.Web.UI.WebControls.Panel pnlPublic;

		//公司信息
		protected System.Web.UI.WebControls.TextBox txtNameSpell_com;
		protected System.Web.UI.WebControls.TextBox txtIncorporator_com;
		protected System.Web.UI.WebControls.TextBox txtName_com;
		protected System.Web.UI.WebControls.TextBox txtCountry_com;
		protected System.Web.UI.WebControls.TextBox txtRegisterTime_com;
		protected System.Web.UI.WebControls.TextBox txtType_Com;
		protected System.Web.UI.WebControls.TextBox txtRegisterAddress_com;
		protected System.Web.UI.WebControls.TextBox txtBusinessLicenseNo_com;
		protected System.Web.UI.WebControls.TextBox txtMobile_com;
		protected System.Web.UI.WebControls.TextBox txtIDName_Com;
		protected System.Web.UI.WebControls.TextBox txtIDCode_Com;
		protected System.Web.UI.WebControls.Panel pnlCompany;

		//个人情况
		protected System.Web.UI.WebControls.TextBox txtNameSpell;
		protected System.Web.UI.WebControls.TextBox txtCountry;
		protected System.Web.UI.WebControls.TextBox txtResidence;
		protected System.Web.UI.WebControls.TextBox txtBirth;
		protected System.Web.UI.WebControls.TextBox txtGraduate;
		protected System.Web.UI.WebControls.TextBox txtRegisterTime;
		protected System.Web.UI.WebControls.TextBox txtIDName;
		protected System.Web.UI.WebControls.TextBox txtIDCode;
		protected System.Web.UI.WebControls.TextBox txtIDName2;
		protected System.Web.UI.WebControls.TextBox txtIDCode2;
		protected System.Web.UI.WebControls.TextBox txtTel;
		protected System.Web.UI.WebControls.TextBox txtCompanyName;
		protected System.Web.UI.WebControls.TextBox txtMobile;
		protected System.Web.UI.WebControls.TextBox txtRegisterAddress;
		protected System.Web.UI.WebControls.Panel pnlPersonal;

		protected System.Web.UI.WebControls.Label lblSubNo;

		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.ImageButton ibtPark_fitment;
		protected System.Web.UI.WebControls.Panel pnlPark_Fitment;
		
		protected System.Web.UI.WebControls.Label txtBuildArea1;
		protected System.Web.UI.WebControls.Label txtPublicArea1;
		protected System.Web.UI.WebControls.Label txtUseArea1;
		protected System.Web.UI.WebControls.Label txtClosed;
		protected System.Web.UI.WebControls.Label txtHouseName;
		protected System.Web.UI.WebControls.DataGrid dgdParking;
		protected System.Web.UI.WebControls.ImageButton ibtAddParking;
		protected System.Web.UI.WebControls.ImageButton ibtDelParking;
		protected System.Web.UI.WebControls.DropDownList dgdFitment;
		protected System.Web.UI.WebControls.TextBox txtFitmentMenoy;
		protected System.Web.UI.WebControls.CheckBox cboFitmentJoin;
		
		/// <summary>
		/// Sales flow user control; Page_Load hands it the contract and house IDs on every request,
		/// postbacks included.
		/// </summary>
		protected UCSalesFlow UCSalesFlow1;

		private void Page_Load(object sender, System.EventArgs e)
		{

			// Query string values come first; if nHouseID or nContractID is missing, a fixed
			// default ID is used. These values are later read with int.Parse, which throws on
			// non-numeric text. nProcessID has no default, so without it the text box keeps its
			// current value.
			if (Request.Params["nHouseID"] != null)
				txtHouseID.Text= Request.Params["nHouseID"].ToString();
			else
				txtHouseID.Text= "4743";

			if (Request.Params["nContractID"] != null)
				txtContractID.Text= Request.Params["nContractID"].ToString();
			else
				txtContractID.Text= "10000002";


			if(Request.Params["nProcessID"] != null)
				txtProcessID.Text = Request.Params["nProcessID"].ToString();

			// Needs an integer nUserID in the session; a missing entry makes ToString throw.
			int iUserID = int.Parse(Session["nUserID"].ToString());
			
			lblHouseName.Text = (new HousesDB()).sGetHouseName(int.Parse( txtHouseID.Text));  //房名（栋,单元,层,号房)

			// Without nSystemOperateID the step is 3, which ShowFrame maps to SubScribe.aspx.
			int iStepNo = 3;

			if( Request.Params["nSystemOperateID"] != null)
				iStepNo = int.Parse( Request.Params["nSystemOperateID"].ToString());

			//显示三种数据
			if( !IsPostBack )
			{
				//打卡第一步
				step(3);
				//房源信息
				DisplayHouseData(int.Parse(txtHouseID.Text));
				//客户与认购信息
				DisplayData(int.Parse(txtContractID.Text));
	
				// step(3) has just hidden the house, customer and contract panels. Calling each
				// toggle once therefore flips all three to visible with the open icon, so on first
				// load every panel is shown.
				ibtHouseOpen_Click(null, null);
				ibtCustomerOpen_Click(null, null);
				ibtContractOpen_Click(null, null);
			}
			


			//显示销售流程页面
			ShowFrame(iStepNo);

			// This runs on postbacks too, after ShowFrame, so both the iframe and the sales flow
			// are rebuilt from the hidden IDs on every request.
			UCSalesFlow1.GetSalesProcessInfo(int.Parse(txtContractID.Text), int.Parse(txtHouseID.Text));



		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Wires the control events and Page_Load through InitializeComponent, then runs the base
		/// Init, and last the PageBase hook CALDETEC_PageInit with this page.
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
			this.ibtHouseOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHouseOpen_Click);
			this.ibtCustomerOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerOpen_Click);
			this.dgdH2C.SelectedIndexChanged += new System.EventHandler(this.dgdH2C_SelectedIndexChanged);
			this.ddlCustomerType.SelectedIndexChanged += new System.EventHandler(this.ddlCustomerType_SelectedIndexChanged);
			this.ibtContractOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtContractOpen_Click);
			this.ibtPark_fitment.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPark_fitment_Click);
			this.ibtAddParking.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAddParking_Click);
			this.ibtDelParking.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelParking_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 房源
		/// <summary>
		/// Fetches one house through HousesDB and writes its figures with the n2 format: two
		/// decimals with group separators, so 1234.5 shows as 1,234.50 in a culture that uses comma
		/// groups. txtClosed shows dlTerraceArea, and the labels ending in 1 show the dlFinish
		/// areas beside the planned ones.
		/// </summary>
		private void DisplayHouseData(int nHouseID)
		{
			HousesDetail theHousesDetail =(new HousesDB()).GetHousesInfo(nHouseID); 
			this.txtHouseName.Text = theHousesDetail.sHouseName;
			this.txtHouseType.Text = theHousesDetail.sHouseTypeName;

			this.txtUnitPrice.Text = theHousesDetail.dlUnitPrice.ToString("n2");
			this.txtGardenArea.Text = theHousesDetail.dlGardenArea.ToString("n2");
			this.txtClosed.Text = theHousesDetail.dlTerraceArea.ToString("n2");
			this.txtTotalPrices.Text = theHousesDetail.dlTotalPrices.ToString("n2");
			this.txtBuildArea.Text = theHousesDetail.dlBuildArea.ToString("n2");
			this.txtPublicArea.Text = theHousesDetail.dlPublicArea.ToString("n2");
			this.txtUseArea.Text = theHousesDetail.dlUseArea.ToString("n2");

			this.txtBuildArea1.Text = theHousesDetail.dlFinishBuildArea.ToString("n2");
			this.txtPublicArea1.Text = theHousesDetail.dlFinishPublicArea.ToString("n2");
			this.txtUseArea1.Text = theHousesDetail.dlFinishUseArea.ToString("n2");

		}
		#endregion

		#region 客户
		#endregion

		#region 认购
		/// <summary>
		/// Builds the customer table and the contract labels for one contract, then binds dgdH2C
		/// and loads the first customer's details. A contract ID of 0 skips both lookups, so the
		/// grid is empty and GetCustomerInfo(0) is called.
		/// </summary>
		private void DisplayData(int nContractID)
		{
			//显示客户数据,和认购单资料
			string[] saQueryFields= new string[1];
			string[] saParamName= new string[1];
			string[] saParamValue= new string[1];

			// The three query arrays match up by index: select every field where nContractID
			// matches. The value carries its own comparison operator, so contract 42 gives "=42".
			saQueryFields[0] = "*";
			saParamName[0] = "nContractID";
			saParamValue[0] = "=" + nContractID.ToString();

			//初始化DataTable
			DataTable myDataTable= new DataTable();
			DataRow	myDataRow		= null;
			CustomersDetail	theData=null;
					
			//增加字段名


			myDataTable.Columns.Add(new DataColumn("nCustomerID",typeof(int)));
			myDataTable.Columns.Add(new DataColumn("sName",typeof(string)));
			myDataTable.Columns.Add(new DataColumn("sFirstTelephone",typeof(string)));
			myDataTable.Columns.Add(new DataColumn("sRegisteredAddress",typeof(string)));

			//显示H2C
			if( nContractID!= 0 )
			{
				House2CustomerDetail[]	theH2CDetails = (new House2CustomerDB()).GetHouse2CustomerInfo(saQueryFields,saParamName,saParamValue);

				// A null result is only logged; the grid then stays empty, but the contract labels
				// below are still filled.
				if( theH2CDetails == null )
				{
					TraceDebug.nWriteLog(0, "认购房间(查询H2C 资料不存在)", "DisplayH2C", "sQueryContent=" + saQueryFields + 
						", sParamName="+saParamName + ", sParamValue="+saParamValue);
				}
				else
				{

					for( int i=0; i< theH2CDetails.Length; i++ )
					{
						myDataRow = myDataTable.NewRow();

						myDataRow["nCustomerID"] = theH2CDetails[i].nCustomerID;

            
						// Each customer is looked up on its own, and a customer that is not found
						// gets no row. InsertAt with a position past the current row count
						// appends, so skipped customers leave no gap. For example, if customers 1
						// and 3 are found and 2 is missing, their rows land at 0 and 1.
						theData = (new CustomersDB()).GetCustomersInfo(theH2CDetails[i].nCustomerID);
						if( theData != null )
						{
							myDataRow["sName"] = theData.sName;
							myDataRow["sFirstTelephone"] = theData.sFirstTelephone;
							myDataRow["sRegisteredAddress"] = theData.sRegisteredAddress;

							myDataTable.Rows.InsertAt(myDataRow, i);
						}

					}
				}

				ContractsDetail theCo = (new ContractsDB()).GetContractsInfo(nContractID);
				if( theCo != null )
				{
					lblSubNo.Text = theCo.sSubscribeNo;

					// Ratios are stored as fractions and shown as percentages: a discount of 0.95
					// shows as 95.00, and dlTakeRatio works the same way for lblMorgatPrecent.
					lblDiscount.Text = (theCo.dlDiscount*100).ToString("n2");
					lblMorg.Text = theCo.dlTakeMoney.ToString("n2");
					lblPaymentName.Text = theCo.sPaymentMethod;
					lblSaleArea.Text = theCo.dlBargainArea.ToString("n2");
					// "d" prints the short date pattern of the current culture.
					lblSaleDate.Text = theCo.dtSalesTime.ToString("d");
					lblSaleTotalPrice.Text = theCo.dlSaleTotalPrices.ToString("n2");
					lblSaleUnitPrice.Text = theCo.dlSaleUnitPrice.ToString("n2");
					
					lblMorgatPrecent.Text = (theCo.dlTakeRatio*100).ToString("n2");
				}
			}

			dgdH2C.DataSource = myDataTable;
			dgdH2C.DataBind();

			//默认显示第一个客户
			if(dgdH2C.Items.Count > 0)
			{
				// Selects the first row so the grid's selection matches the details shown. The
				// customer ID is read back from the text of that row's first cell, which int.Parse
				// needs to be numeric.
				dgdH2C.SelectedIndex = 0;
				int nCustomerID = 0;

				nCustomerID = int.Parse(dgdH2C.SelectedItem.Cells[0].Text);
				GetCustomerInfo(nCustomerID);	
			
			}
			else
				GetCustomerInfo(0);	
			
		}


		#endregion

		/// <summary>
		/// Flips the house panel and sets its icon to match. Page_Load also calls this with null
		/// arguments, which it never reads.
		/// </summary>
		private void ibtHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlHouseData.Visible = !this.pnlHouseData.Visible;
			if( pnlHouseData.Visible )
				ibtHouseOpen.ImageUrl= "../Images/tan-08.gif";
			else
				ibtHouseOpen.ImageUrl= "../Images/tan-07.gif";
		}

		/// <summary>
		/// The customer grid is shown and hidden together with the customer panel.
		/// </summary>
		private void ibtCustomerOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlCustomerData.Visible = !this.pnlCustomerData.Visible;
			this.dgdH2C.Visible = this.pnlCustomerData.Visible;
			if( pnlCustomerData.Visible )
				ibtCustomerOpen.ImageUrl= "../Images/tan-08.gif";
			else
				ibtCustomerOpen.ImageUrl= "../Images/tan-07.gif";
		}

		private void ibtContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			this.pnlContractData.Visible = !this.pnlContractData.Visible;
			if( pnlContractData.Visible )
				ibtContractOpen.ImageUrl= "../Images/tan-08.gif";
			else
				ibtContractOpen.ImageUrl= "../Images/tan-07.gif";
		}

		/// <summary>step 0:全关,1:开客户资料,2:开认购资料,3:开流程对话框</summary>
		private void step(int stepNo)
		{
			// Each case sets all four main panels and all three toggle icons, so the result does
			// not depend on the previous state; any other number changes nothing. Case 1 also
			// shows pnlPublic and pnlPersonal.
			switch(stepNo)
			{
				case 0:
					pnlHouseData.Visible = false;
					pnlCustomerData.Visible = false;
					pnlContractData.Visible = false;
					pnlProcessData.Visible = false;

					ibtHouseOpen.ImageUrl= "../Images/tan-07.gif";
					ibtCustomerOpen.ImageUrl= "../Images/tan-07.gif";
					ibtContractOpen.ImageUrl= "../Images/tan-07.gif";
					break;
				case 1:
					pnlHouseData.Visible = false;
					pnlCustomerData.Visible = true;
					pnlContractData.Visible = false;
					pnlProcessData.Visible = false;
					pnlPublic.Visible = true;
					pnlPersonal.Visible = true;


					ibtHouseOpen.ImageUrl= "../Images/tan-07.gif";
					ibtCustomerOpen.ImageUrl= "../Images/tan-08.gif";
					ibtContractOpen.ImageUrl= "../Images/tan-07.gif";
					break;
				case 2:
					pnlHouseData.Visible = false;
					pnlCustomerData.Visible = false;
					pnlContractData.Visible = true;
					pnlProcessData.Visible = false;

					ibtHouseOpen.ImageUrl= "../Images/tan-07.gif";
					ibtCustomerOpen.ImageUrl= "../Images/tan-07.gif";
					ibtContractOpen.ImageUrl= "../Images/tan-08.gif";
					break;
				case 3:
					pnlHouseData.Visible = false;
					pnlCustomerData.Visible = false;
					pnlContractData.Visible = false;
					pnlProcessData.Visible = true;

					ibtHouseOpen.ImageUrl= "../Images/tan-07.gif";
					ibtCustomerOpen.ImageUrl= "../Images/tan-07.gif";
					ibtContractOpen.ImageUrl= "../Images/tan-07.gif";
					break;
			}
		}


		//显示流程步骤,进行到哪一步了
		private void ShowFrame(int nSystemOperateID)
		{
			string src = "";
			// Each ID is URL-encoded on its own, so characters such as & or = inside a value stay
			// part of that value. An empty txtProcessID still adds an empty nProcessID parameter.
			string par ="?nContractID="+ HttpUtility.UrlEncode(txtContractID.Text) +"&nHouseID="+ HttpUtility.UrlEncode(txtHouseID.Text) +"&nProcessID="+  HttpUtility.UrlEncode(txtProcessID.Text);
			
			// Steps with no page, and any step not listed, leave src empty. The iframe address is
			// then only the query string, which the browser resolves against the current page.
			switch(nSystemOperateID)
			{
				case 3:
					src = "SubScribe.aspx";
					break;
				case 5:
					src = "ContractSubScribe.aspx";					
					break;
				case 6:
					break;
				case 7:
					break;
				case 8:
					src = "TakeDeal.aspx";					
					break;
				case 9:
					src = "SalesMortgage.aspx";					
					break;
				case 10:
					src = "InformResident.aspx";					
					break;
				case 11:
					src = "MoveInTransact.aspx";					
					break;
				case 12:
					src = "AreaCompensate.aspx";					
					break;
				case 13:
					src = "ResidencePaper.aspx";					
					break;
				case 14:
					src = "HousePaper.aspx";					
					break;
				case 20:
					src = "ContractPutOnRecords.aspx";					
					break;
				case 24:
					src = "HouseGuaranty.aspx";					
					break;
				case 64:
					break;
				case 66:
					break;
				case 67:
					src="InformResident.aspx";
					break;
				case 4:
					break;
				case 15:
					break;
				case 16:
					break;
				case 17:
					break;
				case 18:
					break;
				case 19:
					break;
				case 21:
					break;
				case 22:
					break;
				case 23:
					break;
				case 65:
					break;
			}

			// Encoding the whole address writes the & separators and any quote as entities, so the
			// text fits inside the double-quoted src attribute; the browser decodes them before
			// loading.
			src = HttpUtility.HtmlAttributeEncode(src + par);

			// Step 13 gets a 380-pixel frame and every other step 300. The markup goes out as
			// label text, so the runat attribute inside it is plain text to the browser.
			if( nSystemOperateID == 13)
				lblShowIframe.Text = "<IFRAME id='IfSaleProcess' name='IfSaleProcess' style='Z-INDEX: 101;' src=\"" + src + "\" frameBorder='0' width='540' scrolling='no' height='380' runat='server'></IFRAME>";		
			else
				lblShowIframe.Text = "<IFRAME id='IfSaleProcess' name='IfSaleProcess' style='Z-INDEX: 101;' src=\"" + src + "\" frameBorder='0' width='540' scrolling='no' height='300' runat='server'></IFRAME>";		

		}

		#region 客户--广播

		/// <summary>
		/// Runs when a grid row is selected on postback and reloads the customer panels for that
		/// row, reading the ID from the first cell as DisplayData does.
		/// </summary>
		private void dgdH2C_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(dgdH2C.Items.Count > 0)
			{
				int nCustomerID = 0;

				nCustomerID = int.Parse(dgdH2C.SelectedItem.Cells[0].Text);
				GetCustomerInfo(nCustomerID);	
			
			}
			else
				GetCustomerInfo(0);
		}
		/// <summary>
		/// Fills the customer panels from CustomersDB; if the customer is not found it returns at
		/// once and leaves every field as it was. nEntityTypeID 1 fills the personal fields and 2
		/// fills the company fields; other types only set the type list and the phone.
		/// </summary>
		private void GetCustomerInfo(int nCustomerID)
		{
			
			CustomersDetail theData = (new CustomersDB()).GetCustomersInfo( nCustomerID);
			if( theData == null )
				return;

			// Entity type IDs start at 1 and list indexes at 0. So type 1 selects the first item,
			// which ddlCustomerType_SelectedIndexChanged treats as personal, and type 2 selects
			// the second.
			ddlCustomerType.SelectedIndex = theData.nEntityTypeID-1 ;

			txtFirstPhone.Text = theData.sFirstTelephone;

			if( theData.nEntityTypeID == 1 )
			{
				#region 个人信息
				this.pnlPersonal.Visible= true;

				this.pnlPublic.Visible = true;
				this.pnlCompany.Visible= false;

				txtCustomerName.Text = theData.sName;
				txtNameSpell.Text= theData.sNameSpell;
				txtCountry.Text = theData.sNationality;
				txtRegisterAddress.Text= theData.sRegisteredAddress;
				txtBirth.Text= theData.dtBirthday.ToString("d");
				txtGraduate.Text= theData.sGraduate;
				txtMobile.Text= theData.sMobile;
				txtCompanyName.Text= theData.sWorkshopName;
				txtIDCode.Text= theData.sCertificateNo;
				txtIDName.Text= theData.sCertificateName;
				txtIDCode2.Text= theData.sCertificateNo2;
				txtIDName2.Text= theData.sCertificateName2;
				txtRegisterAddress.Text= theData.sRegisteredAddress;
				txtResidence.Text= theData.sResidenceAddressName;
				txtRegisterTime.Text= theData.dtRegisteredTime.ToString("d");
				txtCountry.Text= theData.sNationality;
				txtNameSpell.Text= theData.sNameSpell;
				
				// Only these two exact values move the sex list, to its first or second item; any
				// other value leaves the current selection unchanged.
				if (theData.sSex.Equals("男") )
					this.ddlCustomerSex.SelectedIndex = 0;	
				if (theData.sSex.Equals("女"))
					this.ddlCustomerSex.SelectedIndex = 1;	
				#endregion
			}
			else if( theData.nEntityTypeID == 2 )
			{
				#region 公司信息
				this.pnlPersonal.Visible= false;

				this.pnlPublic.Visible = true;
				this.pnlCompany.Visible= true;
				// For a company, the shared name box shows sOtherContactPerson, while the
				// company's own sName goes to txtName_com; the contact person's gender sets the
				// sex list.
				this.txtCustomerName.Text = theData.sOtherContactPerson;
				txtNameSpell_com.Text= theData.sNameSpell;
				txtRegisterAddress_com.Text= theData.sRegisteredAddress;
				txtRegisterTime_com.Text= theData.dtRegisteredTime.ToString("d");
				txtIncorporator_com.Text= theData.sIncorporator;
				txtName_com.Text= theData.sName;
				txtCountry_com.Text= theData.sIncorporatorNational;
				txtBusinessLicenseNo_com.Text= theData.sBusinessLicenseNo;
				txtMobile_com.Text= theData.sMobile;
				
				if (theData.sContactPersonGender.Equals("男"))
					this.ddlCustomerSex.SelectedIndex = 0;
				if (theData.sContactPersonGender.Equals("女"))
					this.ddlCustomerSex.SelectedIndex = 1;
				#endregion
			}
		}

		/// <summary>
		/// Only switches which panel is shown: index 0 shows the personal panel and any other index
		/// the company panel. No customer data is loaded or changed.
		/// </summary>
		private void ddlCustomerType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( ddlCustomerType.SelectedIndex == 0 )
			{
				this.pnlCompany.Visible= false;
				this.pnlPersonal.Visible= true;
			}
			else
			{
				this.pnlCompany.Visible= true;

				this.pnlPersonal.Visible= false;
			}
		}
		#endregion
		#region 车位/装修
		/// <summary>
		/// Uses the button's image URL, kept in view state, as the open or closed flag instead of
		/// the panel's visibility. Any URL other than tan-07 counts as open, so a click closes the
		/// panel.
		/// </summary>
		private void ibtPark_fitment_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(ibtPark_fitment.ImageUrl == "../Images/tan-07.gif")
			{
				ibtPark_fitment.ImageUrl= "../Images/tan-08.gif";
				this.pnlPark_Fitment.Visible = true;
			}
			else
			{
				ibtPark_fitment.ImageUrl= "../Images/tan-07.gif";
				this.pnlPark_Fitment.Visible = false;
			}

		}

		private void ibtAddParking_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

		}

		private void ibtDelParking_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			}
		#endregion

	}
}
