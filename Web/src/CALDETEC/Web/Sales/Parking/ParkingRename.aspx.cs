/*
 * Handles the transfer of a parking space's purchase contract to new customers, and also shows a
 * stored transfer before sending the user to its finance step. On first load it reads the parking,
 * the old contract and, when an event ID is given, the stored transfer. It keeps the IDs in text
 * boxes that survive postbacks, and in new mode it locks the parking. The user builds the new
 * holder list in dgdH2C by picking from the customer search grid, and moves between four
 * collapsible panels through Setup. On finish, SaveContractAndP2C creates the new contract and its
 * holder links, nParkingChangeHolder records the transfer, and the lock is released; cancel
 * releases the lock too.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.Sales.Parking
{
	/// <summary>
	/// 车位更名界面
	/// </summary>
	public class ParkingRename : PageBase
	{
		protected System.Web.UI.WebControls.RangeValidator rgvPoundage;
		protected System.Web.UI.WebControls.ImageButton ibtCancelSearch;
		protected System.Web.UI.WebControls.ImageButton ImageButton2;
		protected System.Web.UI.WebControls.DataGrid dgdCustomer;
		protected System.Web.UI.WebControls.ImageButton ibtSearch;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.RadioButtonList rblCustomerName;
		protected System.Web.UI.WebControls.Panel pnlCustomer;
		protected System.Web.UI.WebControls.RangeValidator rgvApplyDate;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.ImageButton ibtFinish;

		#region 页面变量
		protected System.Web.UI.WebControls.ImageButton ibtPrePoundage;
		protected System.Web.UI.WebControls.TextBox txtPoundage;
		protected System.Web.UI.WebControls.TextBox txtSales;
		protected System.Web.UI.WebControls.Panel pnlPoundageInfo;
		protected System.Web.UI.WebControls.ImageButton ibtPoundageOpen;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Image Image6;
		protected System.Web.UI.WebControls.ImageButton ibtNextRename;
		protected System.Web.UI.WebControls.ImageButton ibtPreRename;
		protected System.Web.UI.WebControls.ImageButton ibtDelName;
		protected System.Web.UI.WebControls.ImageButton ibtAddName;
		/// <summary>
		/// Grid of the holders the contract passes to. Other methods read its cells by position:
		/// cell 0 is the customer ID, cell 1 the name, cell 3 the phone and cell 4 the registered
		/// address.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdH2C;
		protected System.Web.UI.WebControls.Panel pnlRenameInfo;
		protected System.Web.UI.WebControls.ImageButton ibtRenameOpen;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.ImageButton ibtNextApply;
		protected System.Web.UI.WebControls.TextBox txtReason;
		protected System.Web.UI.WebControls.TextBox txtApplyDate;
		protected System.Web.UI.WebControls.Panel pnlApplyInfo;
		protected System.Web.UI.WebControls.ImageButton ibtApplyOpen;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label lblSales;
		protected System.Web.UI.WebControls.Label lblStatue;
		protected System.Web.UI.WebControls.Label lblDiscount;
		protected System.Web.UI.WebControls.Label lblTotalPrice;
		protected System.Web.UI.WebControls.Label lblUnitPrice;
		protected System.Web.UI.WebControls.Label lblCurrency;
		protected System.Web.UI.WebControls.Label lblPaymentType;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label lblCustomerName;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Image Image1;
		/// <summary>
		/// Mode flag kept across postbacks: "0" for a new transfer, "1" when an existing transfer
		/// record is being viewed. ibtFinish_Click branches on it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtIsQuery;
		protected System.Web.UI.WebControls.LinkButton lbtPoundage;
		protected System.Web.UI.WebControls.Image imgPoungage;
		protected System.Web.UI.WebControls.Image imgRename;
		protected System.Web.UI.WebControls.LinkButton lbtApply;
		protected System.Web.UI.WebControls.Image imgApply;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.HtmlControls.HtmlForm HouseChange;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.Label lblParkingName;
		protected System.Web.UI.WebControls.Image imgParking;
		protected System.Web.UI.WebControls.LinkButton lbtParking;
		protected System.Web.UI.WebControls.LinkButton lbtNewParking;
		/// <summary>
		/// Parking ID kept across postbacks. It defaults to "0" when the request has no nParkingID,
		/// and is used for locking, unlocking, new holder links and redirects.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtParkingID;
		protected System.Web.UI.WebControls.ImageButton ibtParkingOpen;
		protected System.Web.UI.WebControls.Panel pnlParkingInfo;
		/// <summary>
		/// ID of the contract being transferred away. It is the source that SaveContractAndP2C
		/// copies, and it is the contract the finance redirect uses.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtOldParkingContractID;
		/// <summary>
		/// ID of the contract created for the new holders. It stays "0" until SaveContractAndP2C
		/// stores the insert result here, so a nonzero value on a later finish means an earlier
		/// attempt already created one.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtNewParkingContractID;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		/// <summary>
		/// Read from the session again on every request, because page fields do not persist between
		/// requests. It stays 0 if the session has no user, and it is the lock owner passed to lock
		/// and unlock.
		/// </summary>
		private int nUserID; //更名操作的人ID

		#endregion

		#region 页面初始化
		private void Page_Load(object sender, System.EventArgs e)
		{
            // Runs on postbacks as well, so the lock and unlock handlers always get the current
            // user.
            if(Session["nUserID"]!=null)
                nUserID = int.Parse(Session["nUserID"].ToString());
			if(!this.Page.IsPostBack)
			{
				// These defaults make the int.Parse calls below succeed when query parameters are
				// missing.
				txtIsQuery.Text = "0";
				txtNewParkingContractID.Text = "0";
				txtParkingID.Text = "0";
				if(Request.Params["nParkingID"] != null)
					txtParkingID.Text = Request.Params["nParkingID"].ToString();
				// Fills the parking caption; if the ID is 0 and no parking is found, the label
				// keeps its markup text.
				GetParkingInfo(int.Parse(txtParkingID.Text));
				// An event ID means an existing transfer is being viewed rather than a new one
				// being started.
				if(Request.Params["nParkingEventID"] != null)
				{
					ParkingRenamesDetail parkingRenamesDetail = new ParkingRenamesDB().GetParkingRenamesInfo(int.Parse(Request.Params["nParkingEventID"].ToString()));
					if(parkingRenamesDetail != null)
					{
						GetParkingContractInfo(parkingRenamesDetail.nOldParkingContractID);
						// Fetches the same transfer record again by the same ID to fill the
						// reason, apply date and fee boxes.
						InitParkingRename(parkingRenamesDetail.nParkingEventID);
						txtNewParkingContractID.Text = parkingRenamesDetail.nNewParkingContractID.ToString();
						txtOldParkingContractID.Text =parkingRenamesDetail.nOldParkingContractID.ToString();
						txtIsQuery.Text = "1";
						// In view mode the finish button switches to the finance action that
						// ibtFinish_Click's else branch performs.
						ibtFinish.ImageUrl = "../../Images/Stat-009.gif";
						ibtFinish.AlternateText = "财务操作";
						txtOldParkingContractID.Text = parkingRenamesDetail.nOldParkingContractID.ToString();
						// Shows the holders of the new contract. Add and delete are hidden because
						// this list is read-only here.
						DisplayData(parkingRenamesDetail.nNewParkingContractID);
						ibtAddName.Visible = false;
						ibtDelName.Visible = false;
					}
				}
				else
				{
					txtOldParkingContractID.Text = "0";
					if(Request.Params["nParkingContractID"] != null)
						txtOldParkingContractID.Text = Request.Params["nParkingContractID"].ToString();
					// In new mode the holder grid starts as a copy of the old contract's holders,
					// which the user then edits.
					GetParkingContractInfo(int.Parse(txtOldParkingContractID.Text));
					InitData();
					DisplayData(int.Parse(txtOldParkingContractID.Text));
					DisplayCustomerNameList("");
					// Toggles the apply panel from its markup state and syncs its icons.
					Setup(1);
                    //锁定销控表车位
                    ProductLockDetail productLockDetail = new ProductLockDetail();
                    productLockDetail.nLockStatus = 0;  //1为解锁，0为锁定
                    productLockDetail.nLockUserID = nUserID;
                    productLockDetail.nProductID = int.Parse(txtParkingID.Text);
                    productLockDetail.nProductType = 2;
                    productLockDetail.sLockReason = "更名";
                    int nReturnCode = new ProcessMng().nLockProduct(productLockDetail);
		
                }
			}
		}
		private void InitData()
		{
			// Defaults the apply date to today and the handler to the logged-in user's name; this
			// requires sUserName to be in the session.
			txtApplyDate.Text = System.DateTime.Now.ToShortDateString();
			txtSales.Text = Session["sUserName"].ToString();
		}
		private void InitCustomerName()
		{
			// Passing 0 adds no customer, so this only rebinds dgdH2C from its current rows.
			AddCustomerName(0);
		}
		private void InitParkingRename(int nParkingRenameID)
		{
			CALDETEC.Common.Data.ParkingRenamesDetail parkingRenamesDetail = new CALDETEC.DataAccess.ParkingRenamesDB().GetParkingRenamesInfo(nParkingRenameID);
			if(parkingRenamesDetail != null)
			{
				txtReason.Text = parkingRenamesDetail.sReason;
				// The date is formatted with "d" and the fee with "n2", so a fee of 1500 shows as
				// "1,500.00" in the current culture.
				txtApplyDate.Text = parkingRenamesDetail.dtHandlingChargeDate.ToString("d");
				txtPoundage.Text = parkingRenamesDetail.dlHandlingCharge.ToString("n2");
				txtSales.Text = Session["sUserName"].ToString();
				txtReason.Text = parkingRenamesDetail.sReason;
			}
		}
		private void GetParkingInfo(int nParkingID)
		{
			ParkingsDetail parkingsDetail = new ParkingsDB().GetParkingsInfo(nParkingID);
			if(parkingsDetail != null)
			{
				// Caption joins project, region, building and parking code with hyphens.
				lblParkingName.Text = parkingsDetail.sProjectName +"-"
					+parkingsDetail.sRegionName+ "-"+parkingsDetail.sBuildingName+"-"+parkingsDetail.sparkingCode;
			}
		}
		private void GetParkingContractInfo(int nParkingContractID)
		{
			ParkingContractsDetail parkingContractsDetail = new ParkingContractsDB().GetParkingContractsInfo(nParkingContractID);
			if(parkingContractsDetail != null)
			{
				lblCustomerName.Text = parkingContractsDetail.sCustomerName;
				lblDate.Text = parkingContractsDetail.dtSalesTime.ToShortDateString();
				lblPaymentType.Text = parkingContractsDetail.sPaymentMethod;
				lblUnitPrice.Text = parkingContractsDetail.dlSaleUnitPrice.ToString("n2");
				lblTotalPrice.Text = parkingContractsDetail.dlSalePrice.ToString("n2");
				// The discount is stored as a fraction and shown as a percentage, so 0.05 displays
				// as "5.00".
				lblDiscount.Text = (parkingContractsDetail.dlDiscount*100).ToString("n2");
				lblCurrency.Text = parkingContractsDetail.sCurrencySystemCode;
				lblSales.Text  = parkingContractsDetail.sSales;
				ParkingsDetail detail = new ParkingsDetail();
				// A second lookup gets the sale status from the contract's own parking. This
				// assumes the parking exists, because detail is used without a null check.
				detail = new ParkingsDB().GetParkingsInfo(parkingContractsDetail.nParkingID);
				lblStatue.Text = detail.sSaleStatusDesc;
			}
		}
		/// <summary>
		/// 展示客户名单的数据
		/// </summary>
		/// <param name="sSearchTxt">查找条件</param>
		private void DisplayCustomerNameList(string sSearchTxt)
		{
			// Columns to fetch, and five filters combined by the data layer: name or spelling
			// match, available status, project, operator and role.
			string[] sQueryContent = new string[4] {"nCustomerID","sName","sFirstTelephone","sIDCard"};
			string[] sParamName = new string[5];
			string[] sParamValue = {"","","","",""};
			// The first radio option searches by name spelling; any other choice searches by the
			// name itself.
			if(rblCustomerName.SelectedIndex == 0)
				sParamName[0] = "sNameSpell";
			else
				sParamName[0] = "sName";
			sParamName[1] = "nAvailableStatus";
			sParamName[2] = "nProjectID";
			sParamName[3] = "nOperatorID";
			sParamName[4] = "nRoleID";
			if(sSearchTxt != null)
				sSearchTxt = sSearchTxt.Replace("'", "''");
			sSearchTxt = "'%"+sSearchTxt+"%'";
			sParamValue[0] = "like "+sSearchTxt;
			sParamValue[1] = "=1";
			// The filter values come straight from the session, so nProjectID, nUserID and nRoleID
			// must be present or ToString throws.
			sParamValue[2] = "="+Session["nProjectID"].ToString();
			sParamValue[3] = "="+Session["nUserID"].ToString();
			sParamValue[4] = "="+Session["nRoleID"].ToString();
			CustomersDetail[] Customers = new CustomersDB().GetCustomersInfo(sQueryContent, sParamName,sParamValue);
			DataTable dt = new DataTable();
			dt = ArraryToDataTable.rConvertArraryToDataTable(Customers, typeof(CustomersDetail));
			if(Customers !=null)
			{
				dgdCustomer.AllowPaging = true;
				int count = dt.Rows.Count;				//数据总数
				int nMax;								//总页数
				int pagesize = dgdCustomer.PageSize;	//每页显示数据数
				// Rounds the page count up; for example, 23 rows at 10 per page gives 3 pages.
				if(count%pagesize == 0)
					nMax = count /pagesize;
				else
					nMax = count/pagesize+1;
				// Resets to the first page when a new search leaves the remembered page past the
				// end; for example, page index 3 with only 3 pages becomes 0.
				if(nMax <= dgdCustomer.CurrentPageIndex  || dgdCustomer.CurrentPageIndex < 0)	//判断是否越界
					dgdCustomer.CurrentPageIndex = 0;
				// count minus the rows on earlier pages is the number of rows left from this page
				// on. With 23 rows on page 2 that is 3, so a selected index of 5 resets to 0.
				if(dgdCustomer.SelectedIndex == -1 || dgdCustomer.SelectedIndex >= count - dgdCustomer.CurrentPageIndex * pagesize)	//DataGrid中选择的行是否有效
					dgdCustomer.SelectedIndex=0;
			}
			else
			{
				dt.Clear();								//清除原来的数据
				// With no customers, a single placeholder row with ID 0 is shown. Paging is turned
				// off and that row is selected; ImageButton2_Click then ignores it because
				// AddCustomerName skips ID 0.
				DataRow workRow = dt.NewRow();
				workRow["nCustomerID"] = "0";
				workRow["sName"] = "没有客户资料";
				workRow["sMobile"] = "";
				workRow["sIDCard"] = "";
				dt.Rows.InsertAt(workRow,0);
				dgdCustomer.AllowPaging = false;
				dgdCustomer.SelectedIndex=0;			//设置DataGrid的当前选择行
			}
			dgdCustomer.DataSource = dt;
			dgdCustomer.DataBind();
		}
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// Runs after base.OnInit, so the page's own handlers are already wired when it is
			// called.
			CALDETEC_PageInit(this);
			
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.lbtParking.Click += new System.EventHandler(this.lbtParking_Click);
			this.lbtApply.Click += new System.EventHandler(this.lbtApply_Click);
			this.lbtPoundage.Click += new System.EventHandler(this.lbtPoundage_Click);
			this.ibtParkingOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtParkingOpen_Click);
			this.ibtApplyOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtApplyOpen_Click);
			this.ibtNextApply.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNextApply_Click);
			this.ibtRenameOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtRenameOpen_Click);
			this.ibtAddName.Click += new System.Web.UI.ImageClickEventHandler(this.ibtAddName_Click);
			this.ibtDelName.Click += new System.Web.UI.ImageClickEventHandler(this.ibtDelName_Click);
			this.ibtPreRename.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPreRename_Click);
			this.ibtNextRename.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNextRename_Click);
			this.ibtPoundageOpen.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPoundageOpen_Click);
			this.ibtPrePoundage.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrePoundage_Click);
			this.ibtFinish.Click += new System.Web.UI.ImageClickEventHandler(this.ibtFinish_Click);
			this.ibtCancel.Unload += new System.EventHandler(this.ibtCancel_Unload);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.ibtSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSearch_Click);
			this.dgdCustomer.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdCustomer_PageIndexChanged);
			this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
			this.ibtCancelSearch.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancelSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region 页面Tab转换
		//车位信息
		private void lbtParking_Click(object sender, System.EventArgs e)
		{
			Setup(0);
		}
		//申请资料
		private void lbtApply_Click(object sender, System.EventArgs e)
		{
			Setup(1);
		}
		//更名车位
		private void lbtNewParking_Click(object sender, System.EventArgs e)
		{
			Setup(2);
		}
		//更名手续费
		private void lbtPoundage_Click(object sender, System.EventArgs e)
		{
			Setup(3);
		}
		private void ibtParkingOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(0);
		}
		private void ibtApplyOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(1);
		}
		private void ibtRenameOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(2);
		}
		private void ibtPoundageOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Setup(3);
		}
		/// <param name="nSetupNo">0 == 车位信息；1 == 申请资料；2== 更名车位；3== 更名手续费</param>
		private void Setup(int nSetupNo)
		{
			try
			{
				switch(nSetupNo)
				{
					case 0:
						// Each case flips visibility rather than forcing it open, so clicking the
						// same tab twice closes it again. An unknown number changes nothing but
						// still resyncs the icons.
						pnlParkingInfo.Visible =!pnlParkingInfo.Visible;
						break;
					case 1:
						pnlApplyInfo.Visible = !pnlApplyInfo.Visible;
						break;
					case 2:
						pnlRenameInfo.Visible = !pnlRenameInfo.Visible;
						break;
					case 3:
						pnlPoundageInfo.Visible = !pnlPoundageInfo.Visible;
						break;
				}
				if(pnlParkingInfo.Visible)
				{
					imgParking.Visible = true;
					ibtParkingOpen.ImageUrl = "../../Images/tan-08.gif";
				}
				else
				{
					imgParking.Visible = false;
					ibtParkingOpen.ImageUrl = "../../Images/tan-07.gif";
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
				if(pnlRenameInfo.Visible)
				{
					imgRename.Visible = true;
					ibtRenameOpen.ImageUrl = "../../Images/tan-08.gif";
				}
				else
				{
					imgRename.Visible = false;
					ibtRenameOpen.ImageUrl = "../../Images/tan-07.gif";
				}
				if(pnlPoundageInfo.Visible)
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
		private void ibtNextApply_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Clearing the target panel first makes Setup's toggle always open it. The net effect
			// is to close the apply panel and open the rename panel, leaving the others as they
			// are.
			pnlApplyInfo.Visible = false;
			pnlRenameInfo.Visible = false;
			Setup(2);
		}
		private void ibtNextRename_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Same pattern: close the rename panel and open the fee panel.
			pnlRenameInfo.Visible = false;
			pnlPoundageInfo.Visible = false;
			Setup(3);
		}
		private void ibtPreRename_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Same pattern: close the rename panel and reopen the apply panel.
			pnlRenameInfo.Visible = false;
			pnlApplyInfo.Visible = false;
			Setup(1);
		}
		private void ibtPrePoundage_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Same pattern: close the fee panel and reopen the rename panel.
			pnlPoundageInfo.Visible = false;
			pnlRenameInfo.Visible = false;
			Setup(2);
		}
		#endregion
		/// <summary>
		/// 完成更名，保存
		/// </summary>
		private void ibtFinish_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(txtIsQuery.Text == "0")
			{
				//如果查询标记为0，则为新增，否则为查询
				if(txtPoundage.Text.Trim() == "")
				{
					Response.Write("<script language= javascript>alert('请填写更名手续费');</script>");
					return;
				}
				// This creates the new contract and holder links; it returns 0 when the holders
				// are unchanged and a negative code on failure. It also writes the new contract's
				// ID to txtNewParkingContractID, which is read just below.
				if(this.SaveContractAndP2C() <= 0)
				{
					return;
				}
                
				ParkingContractsDetail parkingContractDetail = new ParkingContractsDB().GetParkingContractsInfo(int.Parse(txtNewParkingContractID.Text));
				ParkingRenamesDetail parkingRenameDetail = new ParkingRenamesDetail();
				parkingRenameDetail.nNewParkingContractID = int.Parse(txtNewParkingContractID.Text);
				parkingRenameDetail.nOldParkingContractID = int.Parse(txtOldParkingContractID.Text);
				parkingRenameDetail.sReason = txtReason.Text;
				parkingRenameDetail.dtHandlingChargeDate = System.DateTime.Parse(txtApplyDate.Text);
				parkingRenameDetail.sOldCustomerName = lblCustomerName.Text;
				// The new contract's customer name is the comma-joined holder list built in
				// SaveContractAndP2C, for example "A,B".
				parkingRenameDetail.sNewCustomerName = parkingContractDetail.sCustomerName;
				parkingRenameDetail.sCurrencySystemCode = parkingContractDetail.sCurrencySystemCode;
				// Only the first row of the holder grid is recorded as the new customer, and only
				// the first link of the old contract as the old customer. The old contract must
				// have at least one holder link.
				parkingRenameDetail.nNewCustomerID = int.Parse(dgdH2C.Items[0].Cells[0].Text);
				Parking2CustomerDetail[] oldParking2Customer = new Parking2CustomerDB().GetParking2CustomerInfo(new string[] {"*"}, new string[] {"nParkingContractID"}, new string[] {"=" + int.Parse(txtOldParkingContractID.Text)});
				parkingRenameDetail.nOldCustomerID = oldParking2Customer[0].nCustomerID;
				parkingRenameDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
				parkingRenameDetail.dlHandlingCharge = decimal.Parse(txtPoundage.Text);
				// The event, of type 2, is stamped with today for every date and carries -1 as its
				// ID.
				ParkingEventsDetail parkingEventsDetail = new ParkingEventsDetail();     //车位历史事件
				parkingEventsDetail.dtApplyDate = System.DateTime.Today;
				parkingEventsDetail.dtCheckDate = System.DateTime.Today;
				parkingEventsDetail.dtConfirmDate = System.DateTime.Today;
				parkingEventsDetail.dtFinanceCheckDate = System.DateTime.Today;
				parkingEventsDetail.dtHappenDateTime = System.DateTime.Today;
				parkingEventsDetail.nParkingContractID = int.Parse(txtOldParkingContractID.Text);
				parkingEventsDetail.nCustomerID =int.Parse(dgdH2C.Items[0].Cells[0].Text);
				parkingEventsDetail.sDescription = System.DateTime.Today.ToString("d") + "--客户：" + parkingContractDetail.sCustomerName
					+ "--更名";
				parkingEventsDetail.nEventType = 2;
				parkingEventsDetail.nParkingID = int.Parse(txtParkingID.Text);
				parkingEventsDetail.nParkingEventID = -1;
				parkingEventsDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
				//操作日志
				OperatorDetail opeDetail  = new OperatorDetail();
				opeDetail.dtOperatorDate = System.DateTime.Today;
				opeDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
				opeDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
				opeDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
				//插入更名时间，手续费及更名处理人
				int nRet = new ParkingProcessMng().nParkingChangeHolder(parkingRenameDetail, parkingEventsDetail, opeDetail);
				if (nRet < 0)
				{
					Response.Write("<script language= javascript>alert('更名失败,请稍后再试！');</script>");
					// Returning here skips the unlock, so the parking stays locked and
					// txtNewParkingContractID keeps the new ID. A retry then goes through
					// SaveContractAndP2C, which first passes that ID to nBackProcess.
					return;
				}
                //为解锁车位
                ProductLockDetail productLockDetail = new ProductLockDetail();
                productLockDetail.nLockStatus = 1;  //1为解锁，0为锁定
                productLockDetail.nLockUserID = nUserID;
                productLockDetail.nProductID = int.Parse(txtParkingID.Text);
                productLockDetail.nProductType = 2;
                productLockDetail.sLockReason = "更名";
                int nReturnCode = new ProcessMng().nUnLockProduct(productLockDetail);
				// The lock is released only after the transfer succeeds, and then the user is sent
				// back to the parking's page.
				Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/Parking/Parkingspot.aspx?nParkingID=" +txtParkingID.Text);
			}
			else
			{
				//新增手续费和 财务操作
				string sReturnUrl="";
				string sShowUrl="";
				sShowUrl = "Parking/Parkingspot.aspx?nParkingID="+txtParkingID.Text;
				// In view mode no data is written. It builds one ReturnUrl that carries the
				// payment page for the old contract with product type 2 and a return to the
				// parking page, joined with the || and $$ separators.
				sReturnUrl = "../../Include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria"
					+"||ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+txtOldParkingContractID.Text
					+"$$nProductType=2||ReturnUrl=../Sales/"+sShowUrl;
				Response.Redirect(sReturnUrl);
			}



		}
		//选择车位
		private void ibtSelectParking_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Sends the user to the parking picker, with ParkingChange.aspx as the page to come
			// back to.
			Response.Redirect("../SelectParking.aspx?ReturnURL="+"ParkingChange.aspx");
		}

		#region 客户名单的查询、选择、存储

		private void ibtAddFind_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Opens the search panel and lists all customers, because the search text is empty.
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
			// Closing the panel leaves the holder grid untouched.
			pnlCustomer.Visible = false;
		}

		private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The filtered result keeps the current page when it is still in range; otherwise
			// DisplayCustomerNameList resets it to 0.
			DisplayCustomerNameList(txtName.Text);
		}

        /// <summary>
        /// 插入车位合同表
        /// </summary>
        private int SaveContractAndP2C()
        {
            // Returns the new contract ID on success, 0 when the holders did not change, or the
            // first negative code from either insert.
            int ret = 0;
            string sCustomerName = "";
            // Joins the holder names in grid order with commas; rows "A" and "B" give "A,B". This
            // is then compared with the old contract's customer label.
            if (dgdH2C.Items.Count > 0)
                sCustomerName = dgdH2C.Items[0].Cells[1].Text.ToString();
            for (int i = 1; i < dgdH2C.Items.Count; i++)
                sCustomerName = sCustomerName + "," + dgdH2C.Items[i].Cells[1].Text;
            // An identical name list means the holders did not change, so nothing is written. The
            // 0 return makes ibtFinish_Click stop.
            if (sCustomerName == lblCustomerName.Text)
            {
                string sMsg = "<script language= javascript>alert('客户没有更改，请更改客户');</script>";
                Response.Write(sMsg);
                return 0;
            }
            // A nonzero ID means an earlier finish already created a contract; nBackProcess with
            // type 2 is called on it before a new one is inserted.
            if (int.Parse(txtNewParkingContractID.Text) != 0)
                new ProcessDB().nBackProcess(int.Parse(txtNewParkingContractID.Text), 2);
            // The new contract starts as a copy of the old one. Only the customer name, user, link
            // back to the old contract and activity status 0 are changed.
            ParkingContractsDetail parkingContractsDetail = new ParkingContractsDB().GetParkingContractsInfo(int.Parse(txtOldParkingContractID.Text));
            parkingContractsDetail.sCustomerName = sCustomerName;
            parkingContractsDetail.nUserID = int.Parse(Session["nUserID"].ToString());
            parkingContractsDetail.nOldParkingContractID = int.Parse(txtOldParkingContractID.Text);
            parkingContractsDetail.nActivityStatus = 0;
            OperatorDetail opeDetail = new OperatorDetail();
            opeDetail.dtOperatorDate = System.DateTime.Today;
            opeDetail.nCompanyID = int.Parse(Session["nCompanyID"].ToString());
            opeDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
            opeDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
            ret = new ParkingContractMng().nInsertParikingContract(parkingContractsDetail, opeDetail);
            // The insert result is stored before it is checked, so the caller reads the new ID
            // from this box.
            txtNewParkingContractID.Text = ret.ToString();
            if (ret < 0)
            {
                TraceDebug.nWriteLog(0, "认购车位更名(新增车位合同出错)", "SaveContractAndP2C", "返回值=" + ret.ToString());
                return ret;
            }
            Parking2CustomerDetail parking2CustomerDeail = null;
            int nReturnCode = 0;
            // One active holder link is added per grid row, in grid order, to the new contract's
            // ID. The first failing insert stops the loop with its code, and links already
            // inserted stay in place.
            for (int i = 0; i < dgdH2C.Items.Count; i++)
            {
                parking2CustomerDeail = new Parking2CustomerDetail();
                parking2CustomerDeail.dtCreateTime = System.DateTime.Today;
                parking2CustomerDeail.dtUpdateTime = System.DateTime.Today;
                parking2CustomerDeail.nActivityStatus = 1;
                parking2CustomerDeail.nParkingContractID = ret;
                parking2CustomerDeail.nCustomerID = int.Parse(dgdH2C.Items[i].Cells[0].Text.ToString());
                parking2CustomerDeail.nParkingID = int.Parse(txtParkingID.Text);
                parking2CustomerDeail.nProjectID = int.Parse(Session["nProjectID"].ToString());
                nReturnCode = new Parking2CustomerMng().nInsertParking2Customer(parking2CustomerDeail, opeDetail);
                if (nReturnCode < 0)
                {
                    TraceDebug.nWriteLog(0, "认购房间(新增H2C出错)", "Parking2CustomerMng().nInsertParking2Customer", "返回值=" + nReturnCode.ToString());
                    return nReturnCode;
                }
            }
            return ret;
        }
		/// <summary>
		/// 查询并显示客户合同对应的车位和客户信息
		/// </summary>
		/// <param name="nParkingContractID">合同ID</param>
		private void DisplayData(int nParkingContractID)
		{
            string[] sQueryContent = {"*" };
            string[] sParamName = { "nParkingContractID" };
			string[] sParamValue = {"="+nParkingContractID.ToString()};
			DataTable dt = new DataTable();
			DataRow workRow = null;
			CustomersDetail customersDetail = null;
			dt.Columns.Add(new DataColumn("nCustomerID",typeof(int)));			
			dt.Columns.Add(new DataColumn("sName",typeof(string)));
			dt.Columns.Add(new DataColumn("sFirstTelephone",typeof(string)));
			dt.Columns.Add(new DataColumn("sRegisteredAddress",typeof(string)));
			// For contract ID 0 nothing is queried, so the grid keeps whatever it already shows.
			if(nParkingContractID != 0)
			{
				Parking2CustomerDetail[] parking2CustomerDetail = new Parking2CustomerDB().GetParking2CustomerInfo(sQueryContent, sParamName,sParamValue);
				// With no holder links the grid is left as it was, and only a log entry is
				// written.
				if(parking2CustomerDetail ==null)
				{
					TraceDebug.nWriteLog(0, "认购房间(查询H2C 资料不存在)", "DisplayH2C","sQueryContent="+sQueryContent+", sParamName="+sParamName+", sParamValue="+sParamValue);
					return;
				}
				else
				{
					for(int i = 0; i < parking2CustomerDetail.Length; i++)
					{
						workRow = dt.NewRow();
						workRow["nCustomerID"] = parking2CustomerDetail[i].nCustomerID;
						// Each link costs one customer lookup. The customer is assumed to exist,
						// because its fields are read without a null check.
						customersDetail = new CustomersDB().GetCustomersInfo(parking2CustomerDetail[i].nCustomerID);
						workRow["sName"] = customersDetail.sName;
						workRow["sFirstTelephone"] = customersDetail.sFirstTelephone;
						workRow["sRegisteredAddress"] = customersDetail.sRegisteredAddress;
						dt.Rows.InsertAt(workRow,i);
					}
					dgdH2C.DataSource = dt;
					dgdH2C.DataBind();
				}
			}
		}
		private void RemoveSelectCustomerName(int Index)
		{
			DataTable dt = new DataTable();
			DataRow workRow = null;
			dt.Columns.Add(new DataColumn("nCustomerID",typeof(int)));
			dt.Columns.Add(new DataColumn("sName",typeof(string)));
			dt.Columns.Add(new DataColumn("sFirstTelephone",typeof(string)));
			dt.Columns.Add(new DataColumn("sRegisteredAddress",typeof(string)));
			// Rebuilds the grid from its own rows, skipping Index. When a row is skipped, i runs
			// past the table's row count, and DataRowCollection.InsertAt then appends, so order is
			// kept. For example, removing index 1 of three rows puts row 2 at the end, after row
			// 0.
			for(int i = 0; i < dgdH2C.Items.Count; i++)
			{
				if(i != Index)
				{
					workRow = dt.NewRow();
					workRow["nCustomerID"] = dgdH2C.Items[i].Cells[0].Text;
					workRow["sName"] = dgdH2C.Items[i].Cells[1].Text;
					workRow["sFirstTelephone"] = dgdH2C.Items[i].Cells[3].Text;
					workRow["sRegisteredAddress"] = dgdH2C.Items[i].Cells[4].Text;
					dt.Rows.InsertAt(workRow,i);
				}
			}
			// Selection returns to the first row after every removal.
			dgdH2C.SelectedIndex = 0;
			dgdH2C.DataSource = dt;
			dgdH2C.DataBind();
		}
		private void AddCustomerName(int nCustomerID)
		{
			DataTable dt = new DataTable();
			DataRow workRow  = null;
			CustomersDetail customersDetail = null;
			dt.Columns.Add(new DataColumn("nCustomerID",typeof(int)));
			dt.Columns.Add(new DataColumn("sName",typeof(string)));
			dt.Columns.Add(new DataColumn("sFirstTelephone",typeof(string)));
			dt.Columns.Add(new DataColumn("sRegisteredAddress",typeof(string)));
			// Copies the current grid rows first, because rebinding with a new table would
			// otherwise drop them.
			for(int i = 0;i<dgdH2C.Items.Count;i++)
			{
				workRow = dt.NewRow();
				workRow["nCustomerID"] = dgdH2C.Items[i].Cells[0].Text;
				workRow["sName"] = dgdH2C.Items[i].Cells[1].Text;
				workRow["sFirstTelephone"] = dgdH2C.Items[i].Cells[3].Text;
				workRow["sRegisteredAddress"] = dgdH2C.Items[i].Cells[4].Text;
				dt.Rows.InsertAt(workRow,i);
			}
			// ID 0, or any negative ID, only rebinds. The new customer is appended last, and
			// nothing checks the existing rows, so picking a customer already listed adds a second
			// row.
			if(nCustomerID >0)
			{
				customersDetail = new CustomersDB().GetCustomersInfo(nCustomerID);
				workRow = dt.NewRow();
				workRow["nCustomerID"] = nCustomerID.ToString();
				workRow["sName"] = customersDetail.sName;
				workRow["sFirstTelephone"] = customersDetail.sFirstTelephone ;
				workRow["sRegisteredAddress"] = customersDetail.sRegisteredAddress ;
				dt.Rows.InsertAt(workRow, dt.Rows.Count);
			}
			dgdH2C.DataSource = dt;
			dgdH2C.DataBind();
		}
		#endregion
		#region 添加、删除变更后的房产人员
		private void ibtDelName_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Nothing is removed when the grid is empty or has no selected row.
			if(dgdH2C.Items.Count == 0)
				return;
			if(dgdH2C.SelectedIndex == -1)
				return;
			RemoveSelectCustomerName(dgdH2C.SelectedIndex);
		}

		private void ibtAddName_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Opens the search panel over whatever customer list was last bound.
			pnlCustomer.Visible = true;
			dgdCustomer.Visible = true;
		}

		private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(dgdCustomer.Items.Count == 0)
				return;
			if(dgdCustomer.SelectedIndex == -1)
				return;
			// Cell 0 of the selected search row is the customer ID. The "no customers" placeholder
			// has ID 0, so it adds nothing, yet the panel still closes.
			AddCustomerName(int.Parse(dgdCustomer.SelectedItem.Cells[0].Text));
			pnlCustomer.Visible = false;
		}
		#endregion

		#region 放弃更名

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            //解锁销控表车位
            ProductLockDetail productLockDetail = new ProductLockDetail();
            productLockDetail.nLockStatus = 1;  //1为解锁，0为锁定
            productLockDetail.nLockUserID = nUserID;
            productLockDetail.nProductID = int.Parse(txtParkingID.Text);
            productLockDetail.nProductType = 2;
            productLockDetail.sLockReason = "更名";
            int nReturnCode = new ProcessMng().nUnLockProduct(productLockDetail);
			Response.Redirect("../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/Parking/Parkingspot.aspx?nParkingID=" +txtParkingID.Text);
		}
		#endregion
		private void dgdCustomer_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Sets the new page before rebinding. Rebinding reuses the current search text, so
			// paging keeps the filter.
			dgdCustomer.CurrentPageIndex = e.NewPageIndex;
			DisplayCustomerNameList(txtName.Text);
		}

		private void ibtCancel_Unload(object sender, EventArgs e)
		{
			
		}

	}
}
