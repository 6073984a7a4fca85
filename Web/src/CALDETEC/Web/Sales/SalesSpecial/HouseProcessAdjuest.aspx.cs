/*
 * Lets a user rework the sale process rows of one house contract and then commit them. On first
 * load it reads the house and contract ids, fills the contract and house labels, calls
 * nOutputSaleProcess for the contract, locks the house for this user and lists the process rows
 * with allocated and unallocated sums. Add, edit and delete go through the
 * UCSaleTempProcessDetail1 control or SaleProcessTemplateDB, and rows marked complete are refused.
 * Saving is allowed only when nothing remains unallocated; it then records a house event and
 * unlocks. Cancelling only unlocks, and both leave by redirect to Velvaria.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;
using CALDETEC.Common;


	namespace CALDETEC.Web.Sales.SalesSpecial
	{
		/// <summary>
		/// HouseProcessAdjue 的摘要说明。
		/// </summary>
		public class HouseProcessAdjuest : CALDETEC.Web.PageBase
		{
			protected System.Web.UI.WebControls.Label lblHouseName;
			protected System.Web.UI.WebControls.ImageButton ImageButton1;
			protected System.Web.UI.WebControls.Label Label1;
			protected System.Web.UI.WebControls.Image imgHouse;
			protected System.Web.UI.WebControls.LinkButton lbtHouse;
			protected System.Web.UI.WebControls.LinkButton lbtApply;
			protected System.Web.UI.WebControls.TextBox txtHouseID;
			protected System.Web.UI.WebControls.Image Image1;
			protected System.Web.UI.WebControls.Label Label6;
			protected System.Web.UI.WebControls.ImageButton ibtHouseOpen;
			protected System.Web.UI.WebControls.Label lblCustomerName;
			protected System.Web.UI.WebControls.Label lblDate;
			protected System.Web.UI.WebControls.Label lblPaymentType;
			protected System.Web.UI.WebControls.Label lblCurrency;
			protected System.Web.UI.WebControls.Label lblUnitPrice;
			protected System.Web.UI.WebControls.Label lblTotalPrice;
			protected System.Web.UI.WebControls.Label lblDiscount;
			protected System.Web.UI.WebControls.TextBox txtContractID;
			protected System.Web.UI.WebControls.Label lblStatue;
			protected System.Web.UI.WebControls.Label lblSales;
			protected System.Web.UI.WebControls.Panel pnlHouseInfo;
			protected System.Web.UI.WebControls.Image Image4;
			protected System.Web.UI.WebControls.Label Label5;
			protected System.Web.UI.WebControls.DataGrid dgdSaleTempProcess;
			protected System.Web.UI.WebControls.ImageButton ibtAddProcess;
			protected System.Web.UI.WebControls.ImageButton ibtEditProcess;
			protected System.Web.UI.WebControls.ImageButton ibtDeleteProcess;
			protected System.Web.UI.WebControls.Panel pnlProcessData;
			protected System.Web.UI.WebControls.ImageButton ibtSaleProcess;
			protected System.Web.UI.WebControls.ImageButton ibtCancel;
			protected System.Web.UI.WebControls.Image imgAdjuest;
			protected System.Web.UI.WebControls.TextBox txtProcessID;
			protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
			protected CALDETEC.Web.UCSaleTempProcessDetail UCSaleTempProcessDetail1;
			protected System.Web.UI.WebControls.Panel pnlUCSaleTempProcessDetail;
			/// <summary>
			/// Re-read from the query on every request, postbacks included, so the page address
			/// must keep nHouseID and nContractID (or nProcessID) for the click handlers to act on
			/// the right house and contract.
			/// </summary>
			private int nHouseID;
			private int nContractID;
			protected System.Web.UI.WebControls.ImageButton ImgAdjuestOpen;
			protected System.Web.UI.WebControls.Label txtUnDistruMoney;
			protected System.Web.UI.WebControls.Label txtDistruMoney;
			/// <summary>
			/// Taken from session on each request; it stays 0 when no user is in session, and that
			/// 0 is then sent as lock user and event operator.
			/// </summary>
			private int nUserID;

	
			private void Page_Load(object sender, System.EventArgs e)
			{
				nUserID=0;
				if(Session["nUserID"]!=null)
					nUserID=int.Parse(Session["nUserID"].ToString());

				nHouseID=0;
				nContractID=0;
				if(Request.Params["nHouseID"]!=null)
					nHouseID=int.Parse(Request.Params["nHouseID"]);
				if(Request.Params["nContractID"]!=null)
					nContractID=int.Parse(Request.Params["nContractID"]);
				// When only nProcessID is given, its value is used as the contract id.
				if(Request.Params["nProcessID"]!=null && Request.Params["nContractID"]==null)
					nContractID=int.Parse(Request.Params["nProcessID"]);

				if(!Page.IsPostBack)
				{
					// The confirm is added once; returning false from it cancels the delete
					// postback in the browser.
					if(ibtDeleteProcess.Attributes["OnClick"]==null)
						ibtDeleteProcess.Attributes["OnClick"]="javascript:return confirm('确认删除？')";
					GetContractInfo(nContractID);
					// Setup(1) flips pnlProcessData, so after first load that panel's visibility
					// is the opposite of its markup default.
					Setup(1);
					int nRevertSaleFlag=0;
					nRevertSaleFlag=new ProcessDB().nOutputSaleProcess(nContractID);

					// Locks the house as product type 1 with lock status 0 for this user; save and
					// cancel send the same fields with status 1 to nUnLockProduct.
					ProductLockDetail orProductLockDetail=new ProductLockDetail();
					orProductLockDetail.nLockStatus=0;
					orProductLockDetail.nLockUserID=nUserID;
					orProductLockDetail.nProductID=nHouseID;
					orProductLockDetail.nProductType=1;
					orProductLockDetail.sLockReason="调整购房进程";
					int lockFlag=new ProcessMng().nLockProduct(orProductLockDetail);
					// A negative result means the lock failed. The script alerts and navigates
					// away in the browser, but the server still goes on to render the process
					// rows.
					if(lockFlag <0)
					{
						string strUrl="";
						strUrl="../../Include/WaitAndRedirect.aspx?ReturnUrl=../Sales/VelvaRia.aspx?nHouseID="+nHouseID;
						Response.Write("<script language=javascript>alert('锁定房间失败,请稍后再进行退房！');location.href='"+strUrl+"';</script>");
					}
					DisplaySaleProcess();
				}
			}

			/// <summary>
			/// Fills the contract labels and then the house status and name. The house is read
			/// through the nHouseID field, not a parameter. The discount is multiplied by 100 for
			/// display, so 0.05 is shown as 5.00.
			/// </summary>
			private void GetContractInfo(int nContractID)
			{
				//调入楼价基本信息
				ContractsDB ocontractsDB=new ContractsDB();
				ContractsDetail ocontractsDetail=ocontractsDB.GetContractsInfo(nContractID);
				lblCustomerName.Text=ocontractsDetail.sCustomerName;
				lblDate.Text=ocontractsDetail.dtSalesTime.ToShortDateString();
				lblPaymentType.Text=ocontractsDetail.sPaymentMethod;
				lblUnitPrice.Text=ocontractsDetail.dlSaleUnitPrice.ToString("n2");	
				lblTotalPrice.Text=ocontractsDetail.dlSaleTotalPrices.ToString("n2");
				lblDiscount.Text=(ocontractsDetail.dlDiscount*100).ToString("n2");
				lblCurrency.Text=ocontractsDetail.sCurrencySystemCode;
				lblSales.Text=ocontractsDetail.sSales;
				HousesDB ohousesDB=new HousesDB();
				HousesDetail ohousesDetail = new HousesDetail();
				//调入房间数据
				ohousesDetail =ohousesDB.GetHousesInfo(nHouseID);			
				lblStatue.Text=ohousesDetail.sSaleStatusDesc;
				lblHouseName.Text=ohousesDetail.sHouseName;


			}

			/// <summary>
			/// 0 flips the house-info panel, 1 flips the process panel, and any other value flips
			/// nothing. Afterwards each panel's marker image and its open/close button image are
			/// set from the panel's current visibility, so both buttons always match their panels.
			/// </summary>
			private void Setup(int nSetupNo)
			{
				switch(nSetupNo)
				{
					case 0:	
						this.pnlHouseInfo.Visible = !this.pnlHouseInfo.Visible;
						break;
					case 1:
						this.pnlProcessData.Visible=!this.pnlProcessData.Visible;
						break ;
				}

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
				if(this.pnlProcessData.Visible)
				{
					this.imgAdjuest.Visible=true;
					ImgAdjuestOpen.ImageUrl="../../Images/tan-08.gif";
				}
				else
				{
					ImgAdjuestOpen.ImageUrl="../../Images/tan-07.gif";
					imgAdjuest.Visible=false;
				}

			}


			#region Web 窗体设计器生成的代码
			override protected void OnInit(EventArgs e)
			{
				//
				// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
				this.lbtHouse.Click += new System.EventHandler(this.lbtHouse_Click);
				this.lbtApply.Click += new System.EventHandler(this.lbtApply_Click);
				this.ibtHouseOpen.Click+=new ImageClickEventHandler(ibtHouseOpen_Click);
				this.ImgAdjuestOpen.Click+=new ImageClickEventHandler(ImgAdjuestOpen_Click);
				this.ibtAddProcess.Click+=new ImageClickEventHandler(ibtAddProcess_Click);
				this.ibtEditProcess.Click+=new ImageClickEventHandler(ibtEditProcess_Click);
				this.ibtDeleteProcess.Click+=new ImageClickEventHandler(ibtDeleteProcess_Click);
				this.ibtSaleProcess.Click+=new ImageClickEventHandler(ibtSaleProcess_Click);
				this.ibtCancel.Click+=new ImageClickEventHandler(ibtCancel_Click);
				this.Load += new System.EventHandler(this.Page_Load);
			}
			#endregion
			private void ibtHouseOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
			{
				Setup(0);
			}
			private void ImgAdjuestOpen_Click(object sender, System.Web.UI.ImageClickEventArgs e)
			{
				Setup(1);
			}


			/// <summary>
			/// lbtApply flips the process panel just as ImgAdjuestOpen does; lbtHouse below does
			/// the same for the house panel.
			/// </summary>
			private void lbtApply_Click(object sender, System.EventArgs e)
			{
				Setup(1);
			}
			/// <summary>
			/// Lists the contract's process rows and computes the totals. The query takes all
			/// fields where nContractID equals the contract and nSystemOperateID is not 0, given as
			/// parallel name and compare arrays with one field entry.
			/// </summary>
			public void DisplaySaleProcess()
			{
                string[] sFields = new string[1];
                string[] sFieldNames = new string[2];
                string[] sCompares = new string[2];
                sFields[0] = "*";
                sFieldNames[0] = "nContractID";
                sCompares[0] = "=" + nContractID;
                sFieldNames[1] = "nSystemOperateID";
                sCompares[1] = "<>0";
                CALDETEC.Common.Data.ContractsDetail ocont = null;

                // Returns early for contract 0, and also when the contract lookup throws; either
                // way the grid and totals keep their previous content.
                if (nContractID == 0) return;
                string sCurren = "";
                try
                {
                    ocont = new ContractsDB().GetContractsInfo(nContractID);
                    sCurren = ocont.sCurrencySystemCode;
                }
                catch
                {
                    return;
                }
                //先读出合计值
                CALDETEC.Common.Data.SaleProcessTemplateDetail[] osaledetail = new SaleProcessTemplateDB().GetSaleProcessTemplateInfo(sFields, sFieldNames, sCompares);

                if (osaledetail == null) return;
                decimal Distru = 0;
                for (int i = 0; i < osaledetail.Length; i++)
                {
                    // Only rows with payment type 110 or 260 count toward the allocated sum. Each
                    // is converted from its own currency into the contract's currency at the
                    // company's rate, so 100000 at rate 1 plus 50000 at rate 0.9 gives 145000.
                    if (osaledetail[i].nPaymentType == 110 || osaledetail[i].nPaymentType == 260)
                        Distru += osaledetail[i].dlMoneyToPay * new CurrencySystemsDB().dlExchangeRateTransfer(osaledetail[i].sCurrencySystemCode, sCurren, nGetCompanyID());
                }

                txtDistruMoney.Text = Distru.ToString("n2");
                // Unallocated is area compensation plus total price minus allocated. For example
                // 2000 + 500000 - 480000 = 22000, which would block saving.
                txtUnDistruMoney.Text = (ocont.dlAreaCompensateMoney + ocont.dlSaleTotalPrices - Distru).ToString("n2");
                DataTable dataTable = ArraryToDataTable.rConvertArraryToDataTable(osaledetail, typeof(CALDETEC.Common.Data.SaleProcessTemplateDetail));
                // String columns for display: the time limit is always shown as a short date. A
                // finish time equal to the fixed default compared against below is shown as an
                // empty string.
                dataTable.Columns.Add(new DataColumn("sFinishTime", typeof(string)));
                dataTable.Columns.Add(new DataColumn("sFinishTimeLimit", typeof(string)));
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    dataTable.Rows[i]["sFinishTimeLimit"] = DateTime.Parse(dataTable.Rows[i]["dtFinishTimeLimit"].ToString()).ToString("d");
                    if (DateTime.Parse(dataTable.Rows[i]["dtFinishTime"].ToString()) == DateTime.Parse("1900-1-1"))
                        dataTable.Rows[i]["sFinishTime"] = "";
                    else
                        dataTable.Rows[i]["sFinishTime"] = DateTime.Parse(dataTable.Rows[i]["dtFinishTime"].ToString()).ToString("d");
                }
                dgdSaleTempProcess.DataSource = dataTable;
                dgdSaleTempProcess.DataBind();
			}
			/// <summary>
			/// Does nothing while the grid is empty. Otherwise it opens the detail control with
			/// process id 0 and mode 1 for this contract, then reloads the list.
			/// </summary>
			private void ibtAddProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
			{
				if(dgdSaleTempProcess.Items.Count == 0)
					return;
				pnlUCSaleTempProcessDetail.Visible=true;
				UCSaleTempProcessDetail1.SetSaleTempProcessData(0,nContractID,1,1);
				if(nContractID!=0)
					DisplaySaleProcess();
				pnlProcessData.Visible=true;
			}

			private void ibtEditProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
			{
				if(dgdSaleTempProcess.SelectedItem==null)
					return;
				// Cell 0 of the selected row must hold the process id.
				int nProcessID=int.Parse(dgdSaleTempProcess.SelectedItem.Cells[0].Text);
				SaleProcessTemplateDB osaleprecessTemplateDB=new SaleProcessTemplateDB();
				SaleProcessTemplateDetail saleprocesstemplateDetail =osaleprecessTemplateDB.GetSaleProcessTemplateInfo(nProcessID);
				// A row with nCompleteStatus 1 is refused with an alert; otherwise the detail
				// control opens in mode 2 on that row.
				if(saleprocesstemplateDetail.nCompleteStatus==1)
					Response.Write("<script language = 'javascript'>alert('此进程已完成，不可更改！');</script>");
				else
				{
					pnlUCSaleTempProcessDetail.Visible=true;
					UCSaleTempProcessDetail1.SetSaleTempProcessData(nProcessID,nContractID,2,1);
					pnlProcessData.Visible=true;
				}

			}

			private void ibtDeleteProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
			{
				if(dgdSaleTempProcess.SelectedItem==null)
					return;
				int nProcessID=int.Parse(dgdSaleTempProcess.SelectedItem.Cells[0].Text);
				SaleProcessTemplateDB osaleprecessTemplateDB=new SaleProcessTemplateDB();
				SaleProcessTemplateDetail saleprocesstemplateDetail =osaleprecessTemplateDB.GetSaleProcessTemplateInfo(nProcessID);
				if(saleprocesstemplateDetail.nCompleteStatus==1)
					Response.Write("<script language = 'javascript'>alert('此进程已完成，不可删除！');</script>");
				else
				{
					// The delete is written at once and the list and totals are recomputed.
					osaleprecessTemplateDB.nDeleteSaleProcessTemplate(nProcessID);
					DisplaySaleProcess();
					pnlProcessData.Visible=true;
				}
			}

			/// <summary>
			/// Commits the adjusted process. The check reads the unallocated figure from its label:
			/// any value above zero, or text that does not parse, stops here with an alert. Zero or
			/// a negative amount passes.
			/// </summary>
			private void ibtSaleProcess_Click(object sender, System.Web.UI.ImageClickEventArgs e)
			{
				try
				{
					if(decimal.Parse(txtUnDistruMoney.Text)>0)
					{
						Response.Write("<script language = 'javascript'>alert('房款分配不正确！');</script>");
						return ;
					}

				}
				catch
				{
					Response.Write("<script language = 'javascript'>alert('房款分配不正确！');</script>");
					return ;
				}	
			
			
				OperatorDetail orOperatorDetail=new OperatorDetail();
				orOperatorDetail.dtOperatorDate=System.DateTime.Today;
				orOperatorDetail.nCompanyID=nGetCompanyID();
				orOperatorDetail.nOperatorID=nGetUserID();
				orOperatorDetail.nProjectID=nGetProjectID();
				ProcessMng oprocessMng=new ProcessMng();
				// nSaveSaleProcesses runs first, then nHouseSale with a type-13 house event whose
				// dates are all today. Neither returned flag changes what follows: the page always
				// unlocks and redirects.
				int SaleFlag=oprocessMng.nSaveSaleProcesses(nContractID,orOperatorDetail);
				HouseEventsDetail ohouseEventsDetail=new HouseEventsDetail();
				ohouseEventsDetail.dtApplyDate=System.DateTime.Today;
				ohouseEventsDetail.dtCheckDate=System.DateTime.Today;
				ohouseEventsDetail.dtConfirmDate=System.DateTime.Today;
				ohouseEventsDetail.dtFinanceCheckDate=System.DateTime.Today;
				ohouseEventsDetail.dtHappenDateTime=System.DateTime.Today;
				ohouseEventsDetail.nContractID=nContractID;
				ohouseEventsDetail.nSystemOperateID=nUserID;
				ohouseEventsDetail.sExecutor=nUserID.ToString();
				ohouseEventsDetail.nEventType=13;
				ohouseEventsDetail.nHouseID=nHouseID;
				// The event's process id is taken from cell 0 of the first row on the current grid
				// page, so at least one row must be shown.
				ohouseEventsDetail.nProcessID=int.Parse(dgdSaleTempProcess.Items[0].Cells[0].Text);
				ohouseEventsDetail.nProjectID=nGetProjectID();
				ohouseEventsDetail.sDescription=System.DateTime.Today.ToShortDateString()+"调整购房进程";
				SaleFlag=oprocessMng.nHouseSale(ohouseEventsDetail,orOperatorDetail);
				ProductLockDetail orProductLockDetail=new ProductLockDetail();
				orProductLockDetail.nLockStatus=1;
				orProductLockDetail.nLockUserID=nUserID;
				orProductLockDetail.nProductID=nHouseID;
				orProductLockDetail.nProductType=1;
				orProductLockDetail.sLockReason="调整购房进程";
				int lockFlag=new ProcessMng().nUnLockProduct(orProductLockDetail);	
				// The address passes through WaitAndRedirect twice before reaching Velvaria.aspx
				// for this house.
				Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+nHouseID);
			}

			private void lbtHouse_Click(object sender, System.EventArgs e)
			{
				Setup(0);
			}
			/// <summary>
			/// These session readers throw when the key is missing, instead of falling back to 0 as
			/// the nUserID field does.
			/// </summary>
			private int nGetProjectID()
			{
				return int.Parse(Session["nProjectID"].ToString());
			}
			private int nGetCompanyID()
			{
				return int.Parse(Session["nCompanyID"].ToString());
			}
			private int nGetUserID()
			{
				return int.Parse(Session["nUserID"].ToString());
			}

			
			/// <summary>
			/// Leaves without saving: it releases the lock taken on first load and returns to the
			/// house page. Deletions made here were already written through SaleProcessTemplateDB
			/// and are not undone.
			/// </summary>
			private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
			{
				ProductLockDetail orProductLockDetail=new ProductLockDetail();
				orProductLockDetail.nLockStatus=1;
				orProductLockDetail.nLockUserID=nUserID;
				orProductLockDetail.nProductID=nHouseID;
				orProductLockDetail.nProductType=1;
				orProductLockDetail.sLockReason="调整购房进程";
				int lockFlag=new ProcessMng().nUnLockProduct(orProductLockDetail);	
				Response.Redirect("../../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+nHouseID);
			}
		}
	}
