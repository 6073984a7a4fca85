/*
 * Shows a read-only summary of one parking space and its sale contract, and embeds an iframe with
 * the page for the current sales step. Page_Load reads the IDs from the request, copies them into
 * hidden text boxes, and on first load fills the parking labels, the buyer grid and the contract
 * labels. On every request it rebuilds the iframe from the operation ID and asks the flow user
 * control for process info. Image buttons then open or close each panel on postback.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.DataAccess;
using CALDETEC.Common.Data;

namespace CALDETEC.Web.Sales.Parking
{
	/// <summary>
	/// Page for one parking contract; the text boxes txtParkingID, txtContractID and txtProcessID
	/// carry the request IDs that later steps parse back.
	/// </summary>
	public class ParkingProcess : PageBase
	{
		/// <summary>
		/// Holds raw iframe markup built by ShowFrame rather than plain text.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblShowIframe;
		protected System.Web.UI.WebControls.Panel pnlProcessData;
		protected System.Web.UI.WebControls.Label lblMorg;
		protected System.Web.UI.WebControls.Label lblSaleArea;
		protected System.Web.UI.WebControls.Label lblSaleTotalPrice;
		protected System.Web.UI.WebControls.Label lblSaleUnitPrice;
		protected System.Web.UI.WebControls.Label lblDiscount;
		protected System.Web.UI.WebControls.Label lblPaymentName;
		protected System.Web.UI.WebControls.Label lblSaleDate;
		protected System.Web.UI.WebControls.Label lblContractCode;
		protected System.Web.UI.WebControls.Panel pnlContractData;
		protected System.Web.UI.WebControls.ImageButton ibtContractOpen;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.DataGrid dgdH2C;
		protected System.Web.UI.WebControls.Panel pnlCustomerData;
		protected System.Web.UI.WebControls.ImageButton ibtCustomerOpen;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label txtTotalPrices;
		protected System.Web.UI.WebControls.Label txtUnitPrice;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.TextBox txtProcessID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtParkingID;
		protected System.Web.UI.WebControls.Label txtParkingCode;
		protected System.Web.UI.WebControls.Label txtParkingType;
		protected System.Web.UI.WebControls.Label txtCurrency;
		protected System.Web.UI.WebControls.Label txtArea;
		protected System.Web.UI.WebControls.ImageButton ibtParkingOpen;
		protected System.Web.UI.WebControls.Panel pnlParkingData;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.Label lblMorgatPrecent;
	    /// <summary>
	    /// Flow user control, filled on every request with the contract and parking IDs.
	    /// </summary>
	    protected ParkingFlow UCSalesFlow1;
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the click and Load handlers are attached
		/// before the page lifecycle raises those events.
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
			this.ibtParkingOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtParkingOpen_Click);
			this.ibtCustomerOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCustomerOpen_Click);
			this.ibtContractOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtContractOpen_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without a parking ID or a contract ID the method returns before filling any data or
			// building the iframe, so the page renders empty.
			if(Request.Params["nParkingID"]!=null)
				txtParkingID.Text = Request.Params["nParkingID"].ToString();
			else return;
			if(Request.Params["nParkingContractID"]!=null)
				txtContractID.Text = Request.Params["nParkingContractID"].ToString();
			else return;
			// The process ID is optional; if absent, txtProcessID keeps its markup value and is
			// still passed to the iframe.
			if(Request.Params["nProcessID"]!=null)
				txtProcessID.Text = Request.Params["nProcessID"].ToString();
			// Requires nUserID in session; a missing value throws here, before anything is
			// displayed.
			int nUserID = int.Parse(Session["nUserID"].ToString());

			// Defaults to 3, which ShowFrame maps to ParkingSignSubScribe.aspx.
			int nSystemOperateID = 3;
			if(Request.Params["nSystemOperateID"]!=null)
				nSystemOperateID = int.Parse(Request.Params["nSystemOperateID"].ToString());

			// Data is loaded only on the first request; on postbacks the labels and grid keep
			// their values through view state.
			if(!IsPostBack)
			{
				step(3);
				DisplayParkingData(int.Parse(txtParkingID.Text));
				DisplayData(int.Parse(txtContractID.Text));
			}
			// Runs on every request, so the iframe follows the operation ID in the current query
			// string.
			ShowFrame(nSystemOperateID);

		    // int.Parse throws if either request value is not a whole number.
		    UCSalesFlow1.GetSalesProcessInfo(int.Parse(txtContractID.Text), int.Parse(txtParkingID.Text));
		}

		/// <summary>
		/// 显示车位资料
		/// </summary>
		/// <param name="nParkingID">车位ID</param>
		private void DisplayParkingData(int nParkingID)
		{
			//显示车位数据
			ParkingsDB pdbAccess = new ParkingsDB();
			ParkingsDetail pdModel = pdbAccess.GetParkingsInfo(nParkingID);
			// If the parking record is not found, the parking labels keep their markup text.
			if(pdModel!=null)
			{
				txtParkingCode.Text = pdModel.sparkingCode;		//车位编号
				txtParkingType.Text = pdModel.sParkingTypeName;	//类型
				txtArea.Text = pdModel.dlArea.ToString("n2");	//面积
				txtUnitPrice.Text = pdModel.dlUnitPrice.ToString("n2");	//单位价格
				txtTotalPrices.Text = pdModel.dlTotalPrices.ToString("n2"); //总价
				txtCurrency.Text =pdModel.sCurrencySystem; //币种
			}
		}
		/// <summary>
		/// 显示H2C和合同数据
		/// </summary>
		/// <param name="nParkingContractID">车位合同ID</param>
		private void DisplayData(int nParkingContractID)
		{
			string[] sQueryContent={"*"};
			string[] sParamName ={"nParkingContractID"};
			// The value carries its own operator, e.g. contract 42 gives "=42", so the query
			// matches rows where nParkingContractID equals 42.
			string[] sParamValue ={"="+nParkingContractID};

			//显示该车位H2C信息
			System.Data.DataTable dtH2C = new System.Data.DataTable();
			System.Data.DataRow drH2C = null;
			CALDETEC.Common.Data.CustomersDetail cdModel = null;

			dtH2C.Columns.Add(new System.Data.DataColumn("nCustomerID",typeof(int)));
			dtH2C.Columns.Add(new System.Data.DataColumn("sName",typeof(string)));
			dtH2C.Columns.Add(new System.Data.DataColumn("sFirstTelephone",typeof(string)));
			dtH2C.Columns.Add(new System.Data.DataColumn("sRegisteredAddress",typeof(string)));

			// A contract ID of 0 skips every lookup and binds an empty four-column grid.
			if(nParkingContractID!=0)
			{
				CALDETEC.Common.Data.Parking2CustomerDetail[] dpcdModel = new Parking2CustomerDB().GetParking2CustomerInfo(sQueryContent, sParamName, sParamValue);
				if(dpcdModel == null)
				{
					CALDETEC.Common.Debug.TraceDebug.nWriteLog(0, "认购房间(查询H2C 资料不存在)", "DisplayH2C",
						"sQueryContent="+sQueryContent+", sParamName="+sParamName+", sParamValue="+sParamValue);
					// Returning here leaves the grid unbound and the contract labels unfilled.
					return;
				}
				for(int i=0;i<dpcdModel.Length;i++)
				{
					drH2C = dtH2C.NewRow();
					drH2C["nCustomerID"] = dpcdModel[i].nCustomerID;
					// Each buyer row costs one extra customer lookup, and cdModel is read without
					// a null check.
					cdModel = new CustomersDB().GetCustomersInfo(dpcdModel[i].nCustomerID);
					drH2C["sName"] = cdModel.sName;
					drH2C["sFirstTelephone"] = cdModel.sFirstTelephone;
					drH2C["sRegisteredAddress"] = cdModel.sRegisteredAddress;
					// Inserting at index i keeps the rows in the order of the returned array.
					dtH2C.Rows.InsertAt(drH2C, i);
				}

				//显示合同数据
				CALDETEC.Common.Data.ParkingContractsDetail pcdModel = new ParkingContractsDB().GetParkingContractsInfo(nParkingContractID);
				if(pcdModel!= null)
				{
					lblContractCode.Text = pcdModel.nParkingContractID.ToString();
					// The discount is stored as a fraction and shown as a percentage, e.g. 0.05
					// becomes "5.00".
					lblDiscount.Text = (pcdModel.dlDiscount * 100).ToString("n2");
					lblMorg.Text =pcdModel.dlTakeMoney.ToString("n2");
					lblPaymentName.Text =pcdModel.sPaymentMethod;
					lblSaleArea.Text = pcdModel.dlParkingArea.ToString("n2");
					// "d" is the short date pattern of the current culture.
					lblSaleDate.Text = pcdModel.dtSalesTime.ToString("d");
					lblSaleTotalPrice.Text = pcdModel.dlSalePrice.ToString("n2");
					lblSaleUnitPrice.Text =pcdModel.dlSaleUnitPrice.ToString("n2");
					// Also shown as a percentage, e.g. 0.7 becomes 70 with the culture's default
					// number of decimals.
					lblMorgatPrecent.Text=(pcdModel.dlTakeRatio*100).ToString("n");
				}
			}

			dgdH2C.DataSource = dtH2C;
			dgdH2C.DataBind();
		}

		/// <summary>
		/// 显示相应步骤的面板
		/// </summary>
		/// <param name="stepNo">步骤</param>
		private void step(int stepNo)
		{
			// Case 0 closes every panel, cases 1 and 2 open one panel and mark its arrow with
			// tan-08, and case 3 shows only the process panel. Any other number changes nothing.
			switch(stepNo)
			{
				case 0:
					pnlParkingData.Visible = false;
					pnlCustomerData.Visible = false;
					pnlContractData.Visible = false;
					pnlProcessData.Visible = false;
					ibtParkingOpen.ImageUrl = "../../Images/tan-07.gif";
					ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
					ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
					break;
				case 1:
					pnlParkingData.Visible = false;
					pnlCustomerData.Visible = true;
					pnlContractData.Visible = false;
					pnlProcessData.Visible = false;
					ibtParkingOpen.ImageUrl = "../../Images/tan-07.gif";
					ibtCustomerOpen.ImageUrl = "../../Images/tan-08.gif";
					ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
					break;
				case 2:
					pnlParkingData.Visible = false;
					pnlCustomerData.Visible = false;
					pnlContractData.Visible = true;
					pnlProcessData.Visible = false;
					ibtParkingOpen.ImageUrl = "../../Images/tan-07.gif";
					ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
					ibtContractOpen.ImageUrl = "../../Images/tan-08.gif";
					break;
				case 3:
					pnlParkingData.Visible = false;
					pnlCustomerData.Visible = false;
					pnlContractData.Visible = false;
					pnlProcessData.Visible = true;
					ibtParkingOpen.ImageUrl = "../../Images/tan-07.gif";
					ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";
					ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";
					break;
			}
		}
		/// <summary>
		/// 显示相应步骤的网页
		/// </summary>
		/// <param name="nSystemOperateID">SystemOperate表的ID</param>
		private void ShowFrame(int nSystemOperateID)
		{
			string sURL = "";
			// Each ID is URL-encoded on its own so that it cannot break the query string.
			string sParams = "?nContractID=" + HttpUtility.UrlEncode(txtContractID.Text) + "&nParkingID=" + HttpUtility.UrlEncode(txtParkingID.Text) + "&nProcessID=" + HttpUtility.UrlEncode(txtProcessID.Text);

			// Operation IDs 3, 5, 8, 9, 10 and 67 each select a step page; for any other ID sURL
			// stays empty and src is only the query string.
			if(nSystemOperateID == 3)
				sURL = "ParkingSignSubScribe.aspx";
			else if(nSystemOperateID == 5)
				sURL = "ContractSubScribe.aspx";
			else if(nSystemOperateID == 8)
				sURL = "ParkingTakeDeal.aspx";
			else if(nSystemOperateID == 9)
				sURL = "ParkingSalesMortgage.aspx";
			else if(nSystemOperateID == 10)
				sURL = "ParkingDrawProof.aspx";
			else if(nSystemOperateID == 67)
				sURL = "ProcessDeal.aspx";

			sURL += sParams;

			// The whole URL is attribute-encoded because it is inserted into a single-quoted src
			// attribute.
			lblShowIframe.Text = "<IFRAME id='IfSaleProcess' name='IfSaleProcess' style='Z-INDEX: 101;' src='" + HttpUtility.HtmlAttributeEncode(sURL) + "' frameBorder='0' width='540' scrolling='no' height='220' runat='server'></IFRAME>";
		}
		private void ibtParkingOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Each click reverses the panel's current visibility, and the arrow image follows it:
			// tan-08 when open, tan-07 when closed.
			pnlParkingData.Visible = !pnlParkingData.Visible;
			if(pnlParkingData.Visible)
				ibtParkingOpen.ImageUrl = "../../Images/tan-08.gif";
			else
				ibtParkingOpen.ImageUrl = "../../Images/tan-07.gif";
		}

		private void ibtCustomerOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnlCustomerData.Visible = !pnlCustomerData.Visible;
			// The grid is shown and hidden together with the customer panel.
			dgdH2C.Visible = pnlCustomerData.Visible;
			if(pnlCustomerData.Visible)
				ibtCustomerOpen.ImageUrl = "../../Images/tan-08.gif";
			else
				ibtCustomerOpen.ImageUrl = "../../Images/tan-07.gif";	
		}

		private void ibtContractOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Toggles the contract panel in the same way as the parking panel.
			pnlContractData.Visible = !pnlContractData.Visible;
			if(pnlContractData.Visible)
				ibtContractOpen.ImageUrl = "../../Images/tan-08.gif";
			else
				ibtContractOpen.ImageUrl = "../../Images/tan-07.gif";				
		}
	}
}
