/*
 * Builds the sales guide for one house. It reads the house ID from the request, fills the house
 * summary labels and asks the data layer for the house's sale status. It then draws tblSaleProcess
 * either as one message row (sold, locked, waiting for finance, reserved, no contract, no process)
 * or as the list of purchase-process steps for the house's active contract. Page_Load runs on
 * every request, postbacks included, and stores HouseID and nContractID in fields that the click
 * handlers read afterwards, so the handlers rely on Load running before them. Process rows are
 * first thinned by dtDeletePartExpenseProcess; each remaining row then gets a guide icon, a link
 * to the step's operation page, a date and a completion icon, and the table is padded to twelve
 * rows. The other handlers either unlock the house and rebuild the table, or redirect through
 * OperatorMain.aspx or WaitAndRedirect.aspx, passing a ReturnUrl back to Velvaria.aspx for the
 * same house.
 */
#region

using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Microsoft.Web.UI.WebControls;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.Web;

#endregion

namespace Web.Sales
{
	/// <summary>
	/// 销售指引页面。
	/// </summary>
	public class Flowcontrol : PageBase
	{
		/// <summary>
		/// Server controls bound from the markup; tblSaleProcess starts empty in code and is filled
		/// row by row on every request.
		/// </summary>
		protected Table tblSaleProcess;
		protected Label lblHouseRoom;
		protected Label lblHouseStatus;
		protected Label lblHouseStyle;
		protected Label lblHouseSquare;
		protected Label lblHousePrice;
		protected DropDownList ddlEspecialEvents;
		protected Label lblHouseS;
		protected HtmlGenericControl divInner;
		protected ImageButton lnkEventSubmit;
		protected ImageButton ImgUnlock;
		protected TextBox txtContractID;
		protected LinkButton lbtHouseEvent;
		protected LinkButton LnkCustomName;
		/// <summary>
		/// Set by Page_Load from the request on every round trip and left at 0 when the request has
		/// no house ID; the click handlers build their URLs from whatever value Load left here.
		/// </summary>
		protected int HouseID;
		protected LinkButton LnkHouseRoom;
		protected Label lblOutOfPayment;
		protected LinkButton lnkParking;
		protected LinkButton lnkPrecedency;
		protected Label lblCancelContract;
		protected Label txtWaitFinancial;
		protected ImageButton ibtSubmit;
		/// <summary>
		/// Contract ID of the house's first active contract, filled by Page_Load;
		/// LnkCustomName_Click uses it to find the contract's customers, and it stays 0 when no
		/// such contract was found.
		/// </summary>
		protected int nContractID;

		#region 页面初始化

		/// <summary>
		/// Checks conditions in a fixed order: sold status first, then the contract lookup, then
		/// the lock, then the other statuses, and only then the process list; the first match
		/// decides what the table shows.
		/// </summary>
		private void Page_Load(object sender, EventArgs e)
		{
			// Reset here because ImgUnlock_Click calls this method a second time within the same
			// request.
			HouseID = 0;
			nContractID = 0;
			int nCancelContractID = 0;

			// 定义变量
			int nTempInt = 0;
			int nNum = 0;

			//取得房间ID
			if (Request.Params["HouseID"] != null)
				HouseID = int.Parse(Request.Params["houseid"]);
			else return;

			//判断此房间销售状态
			int saleStatus;
			// Also fills the house labels as a side effect; the returned status code picks the
			// branch below.
			saleStatus = GetHouseInformation(HouseID);
			TableRow theRow;
			TableCell theCell;

			//房间已经售出
			if (saleStatus == 18)
			{
				theRow = new TableRow();
				theCell = new TableCell();
				Label msg = new Label();
				msg.Text = "此房间已售";
				theCell.Controls.Add(msg);
				theRow.Cells.Add(theCell);
				theRow.HorizontalAlign = HorizontalAlign.Center;
				tblSaleProcess.Height = 369;
				theRow.BackColor = Color.FromName("#E5E4E2");
				tblSaleProcess.Rows.Add(theRow);
				lnkEventSubmit.Enabled = false;
				ddlEspecialEvents.Enabled = false;
			}
			else
			{
				//查询合同信息
				//取得合同的面积以及总价
				string[] sContractField = new string[1] {"*"};
				// The field and where arrays are paired by index, each where entry holding the
				// operator and value for its field, which gives nHouseID = HouseID and
				// nActivityStatus = 1.
				string[] sWhere = new string[2];

				string[] sFieldContract = new string[2];
				sFieldContract[0] = "nHouseID";
				sFieldContract[1] = "nActivityStatus";
				sWhere[0] = " = " + HouseID.ToString();
				sWhere[1] = " = 1"; //正常合同状态

				ContractsDB theContractsDB = new ContractsDB();

				ContractsDetail[] theaRrayContracts;
				theaRrayContracts = theContractsDB.GetContractsInfo(sContractField, sFieldContract, sWhere);


				// Only the first returned contract is used. Its area and price overwrite the
				// values GetHouseInformation put into the same labels from the house record, so
				// these lines must stay after that call.
				if (theaRrayContracts != null)
				{
					lblHouseSquare.Text = theaRrayContracts[0].dlBargainArea.ToString("n2", nfi);
					lblHousePrice.Text = theaRrayContracts[0].dlSaleTotalPrices.ToString("n2", nfi);
					nContractID = theaRrayContracts[0].nContractID; // 取得合同号
					// The old contract ID is looked up later to see whether a previous contract is
					// still waiting for finance.
					nCancelContractID = theaRrayContracts[0].nOldContractID;
					txtContractID.Text = theaRrayContracts[0].nContractID.ToString();
					LnkCustomName.Text = theaRrayContracts[0].sCustomerName;
					LnkCustomName.Enabled = true;
					if (theaRrayContracts[0].nCancelSign == 1)
					{
						lblCancelContract.Visible = true;
					}
					else
					{
						lblCancelContract.Visible = false;
					}
				}
				else
				{
					LnkCustomName.Enabled = false;
				}

				string URL, URL2;
				string URL1 = "";
				int nBuildingID = 0;
				int nProjectID = 0;
				int nYearNum = 0;
				HyperLink theLink = new HyperLink();

				//****************判断房间是否被锁定，如已经被锁定给出提示
				ProductLockDB theProductLockDB = new ProductLockDB();
				ProductLockDetail theProductLockDetail;
				// Lock record for this house with product type 1, the same type ImgUnlock_Click
				// writes when unlocking.
				theProductLockDetail = theProductLockDB.rGetLockDetail(HouseID, 1);
				TraceDebug.nWriteLog(1, "销售指引页面", "Flowcontrol/PageLoad", theProductLockDetail,
					typeof (ProductLockDetail));
				// A lock status of 0 is shown as locked here, and ImgUnlock_Click writes 1.
				// Because this check comes before the status branches, a locked house shows the
				// lock even when its status is 22, 5 or 1.
				if ((theProductLockDetail != null) && (theProductLockDetail.nLockStatus == 0))
				{
					tblSaleProcess.Height = 250;
					theRow = new TableRow();
					theCell = new TableCell();
					Label msg = new Label();
					msg.Text = "此房间操作已经被锁定";
					theCell.Controls.Add(msg);
					theRow.Cells.Add(theCell);
					theRow.BackColor = Color.FromName("#E5E4E2");
					tblSaleProcess.Rows.Add(theRow);

					TableRow theRow2 = new TableRow();
					TableCell theCell2 = new TableCell();
					Label msg2 = new Label();
					msg2.Text = "锁定人    ：" + theProductLockDetail.sUserName;
					theCell2.Controls.Add(msg2);
					theRow2.Cells.Add(theCell2);
					tblSaleProcess.Rows.Add(theRow2);

					TableRow theRow3 = new TableRow();
					TableCell theCell3 = new TableCell();
					Label msg3 = new Label();
					msg3.Text = "锁定时间：    " + theProductLockDetail.dtLockDatetime.ToShortDateString();
					theCell3.Controls.Add(msg3);
					theRow3.Cells.Add(theCell3);
					tblSaleProcess.Rows.Add(theRow3);

					TableRow theRow4 = new TableRow();
					TableCell theCell4 = new TableCell();
					Label msg4 = new Label();
					msg4.Text = "锁定原因：    " + theProductLockDetail.sLockReason;
					theCell4.Controls.Add(msg4);
					theRow4.Cells.Add(theCell4);
					tblSaleProcess.Rows.Add(theRow4);

					TableRow theRow5 = new TableRow();
					TableCell theCell5 = new TableCell();
					// The page's own unlock button is moved into the last row of the generated
					// table so it appears under the lock details.
					ImgUnlock.Visible = true;
					theCell5.Controls.Add(ImgUnlock);
					theRow5.Cells.Add(theCell5);
					tblSaleProcess.Rows.Add(theRow5);
					lnkEventSubmit.Enabled = false;
					ddlEspecialEvents.Enabled = false;
				}
					//判断此房间销售状态
				else if (saleStatus == 22)
				{
					theRow = new TableRow();
					theCell = new TableCell();
					Label msg = new Label();
					msg.Text = "此房间处于等待财务处理";
					theCell.Controls.Add(msg);
					theRow.Cells.Add(theCell);
					theRow.HorizontalAlign = HorizontalAlign.Center;
					tblSaleProcess.Height = 369;
					theRow.BackColor = Color.FromName("#E5E4E2");
					tblSaleProcess.Rows.Add(theRow);
					lnkEventSubmit.Enabled = false;
					ddlEspecialEvents.Enabled = false;
				}
					//房间保留 房间可售不存在
				else if (saleStatus == 5 || saleStatus == 6 || saleStatus == 23)
				{
					theRow = new TableRow();
					theCell = new TableCell();
					Label msg = new Label();
					msg.Text = "此房间处于保留状态";
					if (saleStatus == 23)
						msg.Text = "此房间处于样板间保留状态";
					theCell.Controls.Add(msg);
					theRow.Cells.Add(theCell);
					theRow.HorizontalAlign = HorizontalAlign.Center;
					tblSaleProcess.Height = 369;
					theRow.BackColor = Color.FromName("#E5E4E2");
					tblSaleProcess.Rows.Add(theRow);
					lnkEventSubmit.Enabled = false;
					ddlEspecialEvents.Enabled = false;
				}
					//房间尚未认购
				else if (saleStatus == 1 || saleStatus == 20)
				{
					theRow = new TableRow();
					theCell = new TableCell();
					theLink.Target = "_parent";
					theLink.ImageUrl = "../images/flowstar.gif";
					theLink.Text = "认购";
					URL2 = "";
					URL = "";

					// 根据进度状态条件转到相应事件
					URL2 = "Velvaria.aspx?nHouseID=" + HouseID.ToString();
					// A precedency contract ID in the request is passed through to the
					// subscription page. The inner page's parameters are joined with || because an
					// & would split them off as OperatorMain's own parameters; only the final
					// &ReturnUrl belongs to OperatorMain.
					if (Request.Params["nPrecedencyContractID"] != null)
					{
						URL1 =
							"../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/FlowControl/BigSubscribe.aspx?nHouseID=" +
							HouseID.ToString();
						URL1 += "||nPrecedencyContractID=" + Request.Params["nPrecedencyContractID"].ToString() +
							"||nProductType=1&ReturnUrl=../Sales/" + URL2;
					}
					else
					{
						URL1 =
							"../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/FlowControl/BigSubscribe.aspx?nHouseID=" +
							HouseID.ToString();
						URL1 +=
							"||nProductType=1&ReturnUrl=../Sales/" + URL2;
					}


					// 检查该条记录对应的进程是否具有执行权限
					LoginMng theLoginMng = new LoginMng();
					// A result of 1 grants the right. Any other value leaves the link without a
					// target, and its click shows an alert and returns false, which cancels the
					// navigation. Missing nUserID or nRoleID session values make this line throw.
					nNum = theLoginMng.nHaveFunctionRight(int.Parse(Session["nUserID"].ToString()),
						int.Parse(Session["nRoleID"].ToString()),
						"FlowControl", "LnkTemp");

					URL = URL1;
					if (nNum == 1) theLink.NavigateUrl = URL;
					else
					{
						theLink.NavigateUrl = "";
						theLink.Attributes["OnClick"] = "javascript:alert('对不起，无此权限！');return false;";
					}


					theCell.Controls.Add(theLink);
					theRow.Cells.Add(theCell);
					theRow.HorizontalAlign = HorizontalAlign.Center;
					tblSaleProcess.Height = 369;
					tblSaleProcess.Rows.Add(theRow);
					lnkEventSubmit.Enabled = false;
					ddlEspecialEvents.Enabled = false;
				}
				else if (nContractID == 0)
				{
					theRow = new TableRow();
					theCell = new TableCell();
					Label msg = new Label();
					msg.Text = "此房间没有对应的有效合同";
					theCell.Controls.Add(msg);
					theRow.Cells.Add(theCell);
					theRow.HorizontalAlign = HorizontalAlign.Center;
					tblSaleProcess.Height = 369;
					theRow.BackColor = Color.FromName("#E5E4E2");
					tblSaleProcess.Rows.Add(theRow);
				}
				else
				{
					ContractsDB theContractsDB2 = new ContractsDB();

					ContractsDetail theContractsDetail;

					// nCancelContractID is 0 when the active contract had no predecessor. A null
					// result leaves the waiting label in its markup state.
					theContractsDetail = theContractsDB2.GetContractsInfo(nCancelContractID);

					// An old contract with activity status 2 shows the waiting-for-finance label
					// and disables the special-event controls; the process list is still drawn
					// below.
					if (theContractsDetail != null)
						if (theContractsDetail.nActivityStatus == 2)
						{
							txtWaitFinancial.Visible = true;
							lnkEventSubmit.Enabled = false;
							ddlEspecialEvents.Enabled = false;
						}
						else
						{
							txtWaitFinancial.Visible = false;
						}


					string[] field = new string[4];
					field[0] = "*";

					// 根据合同查询购房进展事件
					ProcessDB theProcessDB = new ProcessDB();
					ProcessEntryDetail[] theaProcessDetail;
					// Loads every process entry of the current contract. A null result ends the
					// method with a message row, before any padding rows are added.
					theaProcessDetail = theProcessDB.GetSaleProcessesInfo(field, "nContractID", "=" + nContractID.ToString());
					// 判断是否有购房进程
					if (theaProcessDetail == null)
					{
						theRow = new TableRow();
						theCell = new TableCell();
						Label msg = new Label();
						msg.Text = "此房间没有对应的有效的购房进程";
						theCell.Controls.Add(msg);
						theRow.Cells.Add(theCell);
						theRow.HorizontalAlign = HorizontalAlign.Center;
						tblSaleProcess.Height = 369;
						theRow.BackColor = Color.FromName("#E5E4E2");
						tblSaleProcess.Rows.Add(theRow);
						return;
					}

					TraceDebug.nWriteLog(1, "销售指引（页面层）", "Flowcontrol/Page_Load", theaProcessDetail,
						typeof (ProcessEntryDetail));

					int nLength;
					int nNonePart = 0;
					DataTable dtProcessDetail;
					// The entries are turned into a DataTable so they can be filtered and sorted
					// with DataTable.Select.
					dtProcessDetail = CALDETEC.Common.ArraryToDataTable.rConvertArraryToDataTable(theaProcessDetail,
						typeof (ProcessEntryDetail));
					// Two passes: the first over unfinished entries in ascending due-date order,
					// the second over all entries in descending due-date order; see
					// dtDeletePartExpenseProcess for which duplicates each pass drops.
					dtProcessDetail = dtDeletePartExpenseProcess(dtProcessDetail, 0, 0);
					dtProcessDetail = dtDeletePartExpenseProcess(dtProcessDetail, 2, 1);

					nLength = dtProcessDetail.Rows.Count;

					// blIsLock alternates the grey background between rows, blIsGuider lets only
					// the first unfinished step get the guide icon, and nNum counts linked rows
					// for the padding loop at the end.
					bool blIsLock = true;
					bool blIsGuider = true;
					int nCompleteStatus = 0;
					nNum = 0;
					int nSystemOperateID = 0;
					int nPrefixProcess = 0;
					URL2 = "Velvaria.aspx?HouseID=" + HouseID.ToString() + "||BuildingID=" + nBuildingID + "||ProjectID=" +
						nProjectID;

					// When the contract's payment statistics show an outstanding amount above
					// zero, the overdue label is made visible.
					ContractPaymentDetail theContractPaymentDetail = new FinancialDB().rStatContractPayment(nContractID, 1);

					if (theContractPaymentDetail != null)
					{
						TraceDebug.nWriteLog(1, "销售指引（页面层）", "Flowcontrol/Page_Load", theContractPaymentDetail,
							typeof (ContractPaymentDetail));
						if (theContractPaymentDetail.dlOutOfPayment > 0)
							lblOutOfPayment.Visible = true;
					}
					// Rows keep the order left by the second cleanup pass. A row whose
					// nSystemOperateID is 0 is still added to the table, but with no cells, and
					// isn't counted in nNum or nNonePart.
					for (int nRow = 0; nRow < nLength; nRow++)
					{
						theRow = new TableRow();
						string strtemp;
						int nProcessID;
						nSystemOperateID = int.Parse(dtProcessDetail.Rows[nRow]["nSystemOperateID"].ToString());
						nCompleteStatus = int.Parse(dtProcessDetail.Rows[nRow]["nCompleteStatus"].ToString());
						strtemp = dtProcessDetail.Rows[nRow]["sItemName"].ToString();
						nProcessID = int.Parse(dtProcessDetail.Rows[nRow]["nProcessID"].ToString());
						nPrefixProcess = int.Parse(dtProcessDetail.Rows[nRow]["nPrefixProcess"].ToString());

						// Both dates are parsed from their string form, so an empty value throws a
						// FormatException.
						DateTime dtResponseTimeLimit = DateTime.Parse(dtProcessDetail.Rows[nRow]["dtFinishTimeLimit"].ToString());
						DateTime dtFinishTime = DateTime.Parse(dtProcessDetail.Rows[nRow]["dtFinishTime"].ToString());


						if (nSystemOperateID != 0)
						{
							if (blIsLock)
							{
								theRow.BackColor = Color.FromName("#E5E4E2");
								blIsLock = false;
							}
							else
								blIsLock = true;

							//添加二列数据装进度标识
							theRow.BorderWidth = 1;
							theRow.Height = 30;
							theCell = new TableCell();

							switch (nCompleteStatus)
							{
								case 0: //未完成的
									// Only the first unfinished row gets the guide image; later
									// unfinished rows and all finished rows get an empty literal,
									// so every row keeps the same number of cells.
									if (blIsGuider)
									{
										System.Web.UI.WebControls.Image img = new System.Web.UI.WebControls.Image();
										img.ImageUrl = "../Images/Guider.gif";
										blIsGuider = false;
										theCell.Controls.Add(img);
									}
									else
										theCell.Controls.Add(new LiteralControl(""));
									break;
								default: //已完成的
									theCell.Controls.Add(new LiteralControl(""));
									break;
							}
							theRow.Cells.Add(theCell); //

							//添加二列数据装进度描述
							theCell = new TableCell();
							// Each row gets its own link; the link created before the branches is
							// used only for the subscription row.
							theLink = new HyperLink();
							theLink.Target = "_parent";
							theLink.Text = strtemp;
							theLink.ForeColor = Color.FromName("#448CCB");
							theLink.ForeColor = Color.FromName("blue");
							nTempInt = nSystemOperateID;
							URL2 = "Velvaria.aspx?nHouseID=" + HouseID.ToString();

							// nYearNum carries the process ID into the nProcessID parameter of the
							// target URL.
							nYearNum = nProcessID;

							// Operations 2, 4, 6, 7, 64, 66, 98 and 102 open the payment page. The
							// other listed operations open ProcessOperate.aspx, and all of them
							// except 3 also pass nSystemOperateID. An unlisted operation gets an
							// empty URL, and nNum is decremented so that the increment after the
							// switch leaves it unchanged; such rows therefore don't reduce the
							// padding.
							switch (nTempInt)
							{
									//事件指向
								case 2:
									URL1 =
										"../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID=" +
										nContractID + "||nProcessID=" + nYearNum.ToString() +
										"||nProductType=1&ReturnUrl=../Sales/" + URL2;
									break;
								case 3:
									URL1 = "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID=" +
										nContractID.ToString() + "||nProcessID=" + nYearNum.ToString() + "||nHouseID=" +
										HouseID.ToString() + "||ReturnUrl=" + URL2 + "&ReturnUrl=../Sales/" + URL2;
									break;
								case 4:
									URL1 =
										"../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID=" +
										nContractID + "||nProcessID=" + nYearNum.ToString() +
										"||nProductType=1&ReturnUrl=../Sales/" + URL2;
									break;
								case 5:
									URL1 = "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID=" +
										nContractID.ToString() + "||nProcessID=" + nYearNum.ToString() + "||nHouseID=" +
										HouseID.ToString() + "||nSystemOperateID=" + nTempInt.ToString() + "||ReturnUrl=" + URL2 +
										"&ReturnUrl=../Sales/" + URL2;
									// Once operation 5 is completed, the special-event list is cut
									// down to the items with values -1 and 13. Looping from the
									// end keeps RemoveAt from shifting items that haven't been
									// visited yet.
									if (nCompleteStatus == 1)
									{
										for (int i = ddlEspecialEvents.Items.Count - 1; i >= 0; i--)
										{
											if (ddlEspecialEvents.Items[i].Value == "-1" || ddlEspecialEvents.Items[i].Value == "13")
												continue;
											ddlEspecialEvents.Items.RemoveAt(i);
										}
									}
									break;
								case 6:
									URL1 =
										"../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID=" +
										nContractID + "||nProcessID=" + nYearNum.ToString() +
										"||nProductType=1&ReturnUrl=../Sales/" + URL2;
									break;
								case 7:
									URL1 =
										"../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID=" +
										nContractID + "||nProcessID=" + nYearNum.ToString() +
										"||nProductType=1&ReturnUrl=../Sales/" + URL2;
									break;
								case 8:
									URL1 = "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID=" +
										nContractID.ToString() + "||nProcessID=" + nYearNum.ToString() + "||nHouseID=" +
										HouseID.ToString() + "||nSystemOperateID=" + nTempInt.ToString() + "||ReturnUrl=" + URL2 +
										"&ReturnUrl=../Sales/" + URL2;
									break;
								case 9:
									URL1 = "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID=" +
										nContractID.ToString() + "||nProcessID=" + nYearNum.ToString() + "||nHouseID=" +
										HouseID.ToString() + "||nSystemOperateID=" + nTempInt.ToString() + "||ReturnUrl=" + URL2 +
										"&ReturnUrl=../Sales/" + URL2;
									break;
								case 10:
									URL1 = "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID=" +
										nContractID.ToString() + "||nProcessID=" + nYearNum.ToString() + "||nHouseID=" +
										HouseID.ToString() + "||nSystemOperateID=" + nTempInt.ToString() + "||ReturnUrl=" + URL2 +
										"&ReturnUrl=../Sales/" + URL2;
									break;
								case 11:
									URL1 = "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID=" +
										nContractID.ToString() + "||nProcessID=" + nYearNum.ToString() + "||nHouseID=" +
										HouseID.ToString() + "||nSystemOperateID=" + nTempInt.ToString() + "||ReturnUrl=" + URL2 +
										"&ReturnUrl=../Sales/" + URL2;
									break;
								case 12:
									URL1 = "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID=" +
										nContractID.ToString() + "||nProcessID=" + nYearNum.ToString() + "||nHouseID=" +
										HouseID.ToString() + "||nSystemOperateID=" + nTempInt.ToString() + "||ReturnUrl=" + URL2 +
										"&ReturnUrl=../Sales/" + URL2;
									break;
								case 13:
									URL1 = "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID=" +
										nContractID.ToString() + "||nProcessID=" + nYearNum.ToString() + "||nHouseID=" +
										HouseID.ToString() + "||nSystemOperateID=" + nTempInt.ToString() + "||ReturnUrl=" + URL2 +
										"&ReturnUrl=../Sales/" + URL2;
									break;
								case 14:
									URL1 = "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID=" +
										nContractID.ToString() + "||nProcessID=" + nYearNum.ToString() + "||nHouseID=" +
										HouseID.ToString() + "||nSystemOperateID=" + nTempInt.ToString() + "||ReturnUrl=" + URL2 +
										"&ReturnUrl=../Sales/" + URL2;
									break;
								case 64:
									URL1 =
										"../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID=" +
										nContractID + "||nProcessID=" + nYearNum.ToString() +
										"||nProductType=1&ReturnUrl=../Sales/" + URL2;
									break;
								case 66:
									URL1 =
										"../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID=" +
										nContractID + "||nProcessID=" + nYearNum.ToString() +
										"||nProductType=1&ReturnUrl=../Sales/" + URL2;
									break;
								case 67:
									URL1 = "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID=" +
										nContractID.ToString() + "||nProcessID=" + nYearNum.ToString() + "||nHouseID=" +
										HouseID.ToString() + "||nSystemOperateID=" + nTempInt.ToString() + "||ReturnUrl=" + URL2 +
										"&ReturnUrl=../Sales/" + URL2;
									break;
								case 20:
									URL1 = "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID=" +
										nContractID.ToString() + "||nProcessID=" + nYearNum.ToString() + "||nHouseID=" +
										HouseID.ToString() + "||nSystemOperateID=" + nTempInt.ToString() + "||ReturnUrl=" + URL2 +
										"&ReturnUrl=../Sales/" + URL2;
									break;
								case 24:
									URL1 = "../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../sales/ProcessOperate.aspx?nContractID=" +
										nContractID.ToString() + "||nProcessID=" + nYearNum.ToString() + "||nHouseID=" +
										HouseID.ToString() + "||nSystemOperateID=" + nTempInt.ToString() + "||ReturnUrl=" + URL2 +
										"&ReturnUrl=../Sales/" + URL2;
									break;
								case 102:
									URL1 =
										"../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID=" +
										nContractID + "||nProcessID=" + nYearNum.ToString() +
										"||nProductType=1&ReturnUrl=../Sales/" + URL2;
									break;
								case 98:
									URL1 =
										"../include/OperatorMain.aspx?sPageCode=velvaria&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID=" +
										nContractID + "||nProcessID=" + nYearNum.ToString() +
										"||nProductType=1&ReturnUrl=../Sales/" + URL2;
									break;
								default:
									URL1 = "";
									nNum--;
									break;
							}


							URL = URL1;
							theLink.NavigateUrl = URL;
							theLink.Enabled = true;
							// A step with a prefix process is linkable only when every earlier row
							// was completed, because nNonePart counts the completed rows so far.
							// For the third row (nRow 2), nNonePart must be 2. If row 1 was
							// unfinished, nNonePart is 1, so the link is disabled and its target
							// cleared.
							if (nPrefixProcess > 0)
								if (nNonePart == nRow)
									theLink.Enabled = true;
								else
								{
									theLink.Enabled = false;
									theLink.NavigateUrl = "";
								}
							// Counted for every row that reaches here, including unlisted
							// operations, whose earlier decrement cancels this increment out.
							nNum++;
							theCell.Controls.Add(theLink);
							theRow.Cells.Add(theCell); //

							theCell = new TableCell();
							Label Datestr;
							Datestr = new Label();
							// Completed rows show the finish date and unfinished rows the due
							// date. The finish date is cut to its day before comparing, so a step
							// finished at 15:00 on its due day isn't late, while one finished the
							// next day turns red with the due date in the tooltip.
							if (nCompleteStatus == 1)
							{
								Datestr.Text = dtFinishTime.ToShortDateString();
								if (DateTime.Parse(dtFinishTime.ToShortDateString()) > dtResponseTimeLimit)
								{
									Datestr.ToolTip = "应完成日期：" + dtResponseTimeLimit.ToShortDateString().ToString();
									Datestr.ForeColor = Color.Red;
								}
							}
							else Datestr.Text = dtResponseTimeLimit.ToShortDateString().ToString();
							theCell.Controls.Add(Datestr);
							theRow.Cells.Add(theCell); //

							//添加二列数据装进度标识2
							theCell = new TableCell();
							TraceDebug.nWriteLog(0, "销售指引Page", "FlowControl/Page_Load", "nCompleteStatus = " + nCompleteStatus);
							switch (nCompleteStatus)
							{
								case 1: //已完成的
									// Incremented after this row's link was decided, so a row's
									// own completion only affects the rows after it.
									nNonePart++;
									System.Web.UI.WebControls.Image imgSmile;
									imgSmile = new System.Web.UI.WebControls.Image();
									imgSmile.ImageUrl = "../images/smile.gif";
									theCell.HorizontalAlign = HorizontalAlign.Left;
									theCell.Controls.Add(imgSmile);
									break;
								default: //未完成的
									theCell.Controls.Add(new LiteralControl(""));
									break;
							}
							theRow.Cells.Add(theCell); //
						}
						tblSaleProcess.Rows.Add(theRow);
					}
					// Pads the table to twelve counted rows with blank rows spanning four columns,
					// continuing the colour alternation. With 9 linked rows, three blank rows are
					// added; with 12 or more, none are.
					for (; nNum < 12; nNum++)
					{
						theRow = new TableRow();
						theCell = new TableCell();
						theCell.ColumnSpan = 4;
						theRow.Height = 30;
						if (blIsLock)
						{
							theRow.BackColor = Color.FromName("#E5E4E2");
							blIsLock = false;
						}
						else
							blIsLock = true;

						theCell.Controls.Add(new LiteralControl(""));
						theRow.Cells.Add(theCell);
						tblSaleProcess.Rows.Add(theRow);
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Loads the house record and its house type and writes the location, type, status, area
		/// and price labels. It returns the sale status code from nGetHouseSaleStatus for the
		/// current user and system role. The HouseID parameter hides the field of the same name.
		/// Missing nUserID or nSystemRole session values make int.Parse throw.
		/// </summary>
		private int GetHouseInformation(int HouseID)
		{
			//取得开发项目
			String ProjectName;

			//取得期数
			String BuildingName = "";
			String RegionName = "";
			String UnitName = "";
			String FloorName = "";
			String HouseNo = "";
			int HouseTypeID = 0;

			HousesDB myHousesDB = new HousesDB();
			HousesDetail aHousesDetail = new HousesDetail();
			aHousesDetail = myHousesDB.GetHousesInfo(HouseID);

			// Area and price here come from the house record; Page_Load replaces them with the
			// contract's figures when an active contract exists.
			lblHouseSquare.Text = aHousesDetail.dlBuildArea.ToString("n2", nfi);

			RegionName = aHousesDetail.sRegionName;
			UnitName = aHousesDetail.sUnitName;
			BuildingName = aHousesDetail.sBuildingName;
			FloorName = aHousesDetail.sFloorName;
			HouseNo = aHousesDetail.sHouseNo;
			HouseTypeID = aHousesDetail.nHouseTypeID;

			HouseTypesDB myHouseTypesDB = new HouseTypesDB();
			HouseTypesDetail aHouseTypesDetail = new HouseTypesDetail();
			aHouseTypesDetail = myHouseTypesDB.GetHouseTypesInfo(HouseTypeID);
			// When no house type is found, lblHouseS keeps its markup text.
			if (aHouseTypesDetail != null) lblHouseS.Text = aHouseTypesDetail.sHouseTypeName;

			lblHouseStatus.Text = aHousesDetail.sSaleStatusDesc;

			// The parking and precedency links are switched by the status description text, not by
			// the numeric status. Only the text 可售 enables precedency and disables parking; any
			// other text does the reverse.
			if (lblHouseStatus.Text == "可售")
			{
				lnkParking.Enabled = false;
				lnkPrecedency.Enabled = true;
			}
			else
			{
				lnkParking.Enabled = true;
				lnkPrecedency.Enabled = false;
			}

			lblHousePrice.Text = aHousesDetail.dlTotalPrices.ToString("n2", nfi);


			//取得区域
			RegionName = aHousesDetail.sRegionName;

			//取得楼号
			BuildingName = aHousesDetail.sBuildingName;

			//取得开发项目
			ProjectName = aHousesDetail.sProjectName;

			// The location parts are joined with <BR> tags, which the link renders as line breaks;
			// the floor name and house number are joined with no separator.
			LnkHouseRoom.Text = "";
			LnkHouseRoom.Text += ProjectName + "<BR>";
			LnkHouseRoom.Text += RegionName + "<BR>";
			LnkHouseRoom.Text += BuildingName + "<BR>";
			LnkHouseRoom.Text += UnitName + "<BR>";
			LnkHouseRoom.Text += FloorName;
			LnkHouseRoom.Text += HouseNo;

			// 取得销售状态
			int nSessionUserId = int.Parse(Session["nUserID"].ToString());
			int nSessionRoleId = int.Parse(Session["nSystemRole"].ToString());
			return myHousesDB.nGetHouseSaleStatus(HouseID, nSessionUserId, nSessionRoleId);
		}

		#region Web 窗体设计器生成的代码

		/// <summary>
		/// InitializeComponent attaches the event handlers, Page_Load included, before base.OnInit
		/// runs; CALDETEC_PageInit is called last.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
			this.LnkHouseRoom.Click += new System.EventHandler(this.LnkHouseRoom_Click);
			this.LnkCustomName.Click += new System.EventHandler(this.LnkCustomName_Click);
			this.lnkParking.Click += new System.EventHandler(this.lnkParking_Click);
			this.lnkPrecedency.Click += new System.EventHandler(this.lnkPrecedency_Click);
			this.lbtHouseEvent.Click += new System.EventHandler(this.lbtHouseEvent_Click);
			this.lnkEventSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.lnkEventSubmit_Click);
			this.ibtSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSubmit_Click);
			this.ImgUnlock.Click += new System.Web.UI.ImageClickEventHandler(this.ImgUnlock_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion

		#region

		// 提交执行
		private void lnkEventSubmit_Click(object sender, ImageClickEventArgs e)
		{
			string URLS = "";
			string RetURL = "";
			// A selected value of -1 returns without redirecting. This handler runs after
			// Page_Load, so HouseID is already set for this request.
			if (int.Parse(ddlEspecialEvents.SelectedItem.Value) == -1) return;
			URLS = "Velvaria.aspx?nHouseID=" + HouseID.ToString();
			// Values 2, 3, 7, 8, 12 and 13 pick a special-event page and pass the contract ID from
			// txtContractID. Parameters of the target page are joined with $$ inside ShowUrl,
			// which is itself joined with || inside WaitAndRedirect's ReturnUrl. Values 10, 11 and
			// any unlisted value leave RetURL empty, and that empty string is still passed to
			// Response.Redirect.
			switch (int.Parse(ddlEspecialEvents.SelectedItem.Value))
			{
				case 2:
					RetURL =
						"../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../Sales/SalesSpecial/HouseRename.aspx?nHouseID=" +
						HouseID + "$$nContractID=" + txtContractID.Text + "||ReturnUrl=../Sales/" + URLS;
					break;
				case 3:
					RetURL =
						"../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../Sales/SalesSpecial/HouseChange.aspx?nHouseID=" +
						HouseID + "$$nContractID=" + txtContractID.Text + "||ReturnUrl=../Sales/" + URLS;
					break;
				case 7:
					RetURL =
						"../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../Sales/SalesSpecial/ChangeDiscount.aspx?nHouseID=" +
						HouseID + "$$nContractID=" + txtContractID.Text + "||ReturnUrl=../Sales/" + URLS;
					break;
				case 8:
					RetURL =
						"../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../Sales/SalesSpecial/HouseWithdraw.aspx?nHouseID=" +
						HouseID + "$$nContractID=" + txtContractID.Text + "||ReturnUrl=../Sales/" + URLS;
					break;
				case 10:
					break;
				case 11:
					break;
				case 12:
					RetURL =
						"../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../Sales/SalesSpecial/HouseCancel.aspx?nHouseID=" +
						HouseID + "$$nContractID=" + txtContractID.Text + "||ReturnUrl=../Sales/" + URLS;
					break;
					//进程调整
				case 13:
					RetURL =
						"../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../Sales/SalesSpecial/HouseProcessAdjuest.aspx?nHouseID=" +
						HouseID + "$$nContractID=" + txtContractID.Text + "||ReturnUrl=../Sales/" + URLS;
					break;
			}

			Response.Redirect(RetURL);
		}

		private void ImgUnlock_Click(object sender, ImageClickEventArgs e)
		{
			// Builds an unlock record with status 1 for product type 1 and the current user, and
			// asks ProcessMng to unlock. It then re-enables the special-event controls, clears the
			// generated rows and calls Page_Load again, so the table is rebuilt from the new lock
			// state in the same response. Clearing first matters because Page_Load already added
			// the lock rows earlier in this request and only appends.
			ProductLockDetail theProductLockDetail = new ProductLockDetail();
			theProductLockDetail.nLockStatus = 1;
			theProductLockDetail.nLockUserID = int.Parse(Session["nUserID"].ToString());
			theProductLockDetail.nProductID = HouseID;
			theProductLockDetail.nProductType = 1;
			theProductLockDetail.nProductType = 1;
			theProductLockDetail.sLockReason = "强制解锁";
			ProcessMng theProcessMng = new ProcessMng();
			int nResult = theProcessMng.nUnLockProduct(theProductLockDetail);
			EventArgs eArg = new EventArgs();
			lnkEventSubmit.Enabled = true;
			ddlEspecialEvents.Enabled = true;
			tblSaleProcess.Rows.Clear();
			Page_Load(this, eArg);
		}

		// 跳转销售特殊事件历史记录
		private void lbtHouseEvent_Click(object sender, EventArgs e)
		{
			int nRightNum;
			// A system role of 1 returns without redirecting; the value comes from the session,
			// and int.Parse throws if it is absent.
			nRightNum = int.Parse(Session["nSystemRole"].ToString());
			if (nRightNum == 1) return;

			string strURL = "";
			strURL = "../Sales/SalesSpecial/HouseEventHistory.aspx?nHouseID=" + HouseID.ToString();
			Response.Redirect(strURL);
		}

		// 显示单个客户
		private void LnkCustomName_Click(object sender, EventArgs e)
		{
			string RetURL = "";
			string strustomerIDs = "";
			string strField = "nCustomerID";
			string strFieldName;
			string strWhere;
			string strCall = "Velvaria.aspx?nHouseID=" + HouseID.ToString();
			strFieldName = "nContractID";
			strWhere = " = " + nContractID.ToString();
			House2CustomerDB theHouse2CustomerDB = new House2CustomerDB();
			// Loads the nCustomerID of each customer linked to the current contract.
			House2CustomerDetail[] aHouse2CustomerDetail = theHouse2CustomerDB.GetHouse2CustomerInfo(strField, strFieldName, strWhere);
			int nLength = 0;
			int i = 0;
			// Joins the IDs with commas and no trailing comma, so customers 5 and 9 give "5,9".
			// With no rows the list is empty, and the redirect still happens.
			if (aHouse2CustomerDetail != null)
			{
				nLength = aHouse2CustomerDetail.Length;
				i = 0;
				while (i < nLength)
				{
					strustomerIDs += aHouse2CustomerDetail[i].nCustomerID.ToString();
					if (i < nLength - 1) strustomerIDs += ",";
					i++;
				}
			}
			RetURL =
				"../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../CustomerInfo/PublicCustomerInfo.aspx?sCustomerIDs=" + strustomerIDs +
				"||ReturnUrl=../Sales/" + strCall;
			Response.Redirect(RetURL);
		}

		// 显示房间信息概要
		private void LnkHouseRoom_Click(object sender, EventArgs e)
		{
			string RetURL;
			string strCall = "Velvaria.aspx?nHouseID=" + HouseID.ToString();
			// Shows the house summary page through WaitAndRedirect, returning afterwards to
			// Velvaria.aspx for the same house.
			RetURL =
				"../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=velvaria||ShowUrl=../sales/flowcontrol/HouseInfo.aspx?nHouseID=" + HouseID.ToString() +
				"||ReturnUrl=../Sales/" + strCall;
			Response.Redirect(RetURL);
		}

		// 关联车位选择页面
		private void lnkParking_Click(object sender, EventArgs e)
		{
			string RetURL;
			string strCall = "VelvaRia.aspx?nHouseID=" + HouseID.ToString();
			// Opens the parking subscription page with this house as nNewHouseID and product type
			// 2, under the Parkingspot page code.
			RetURL =
				"../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=Parkingspot||ShowUrl=../sales/Parking/ParkingSubscribe.aspx?nNewHouseID=" +
				HouseID.ToString() + "$$nProductType=2||ReturnUrl=../Sales/" + strCall;
			Response.Redirect(RetURL);
		}

		// 优先选择房间页面
		private void lnkPrecedency_Click(object sender, EventArgs e)
		{
			string RetURL;
			string strCall = "VelvaRia.aspx?nHouseID=" + HouseID.ToString();
			// Opens the precedency sales page for this house with nIsDirectHouse and nIsNew both
			// set to 1, under the PrecedencyMain page code.
			RetURL =
				"../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=PrecedencyMain||ShowUrl=../Sales/FlowControl/PrecedencySales.aspx?nHouseID=" +
				HouseID + "$$nIsDirectHouse=1$$nIsNew=1||ReturnUrl=../Sales/" + strCall;
			Response.Redirect(RetURL);
		}

		/// <summary>
		/// 销售流程处理
		/// 删除事项名称和系统操作都相同、且应付金额不为零的重复进程。
		/// </summary>
		/// <param name="dtProcessDetail"></param>
		/// <param name="nCompleteStatus"></param>
		/// <param name="nOrderMode"></param>
		/// <returns></returns>
		private DataTable dtDeletePartExpenseProcess(DataTable dtProcessDetail, int nCompleteStatus, int nOrderMode)
		{
			// Rows matching the filter are sorted by item name, operation and due date, and the
			// first becomes the reference. Each later row with the same item name and operation as
			// the reference is deleted, unless its dlMoneyToPay is zero; a row with a new name or
			// operation becomes the reference. Only mode (0, 0) limits the rows to unfinished ones
			// in ascending due order. Every other pair takes all rows in descending due order, so
			// the row kept is the earliest due in the first case and the latest due in the second.
			if (dtProcessDetail == null)
				return null;
			else
			{
				TraceDebug.nWriteLog(1, "销售管理", "FlowControl/dtDeletePartExpenseProcess()",
					" 删除以前进程数量:" + dtProcessDetail.Rows.Count.ToString());
				DataRow[] drExpenseProcess = null;

				//未完成
				if (nCompleteStatus == 0 && nOrderMode == 0)
					drExpenseProcess = dtProcessDetail.Select("nCompleteStatus = 0", "sItemName, nSystemOperateID, dtFinishTimeLimit");
				else
					//全部进程，按应完成时间倒排
					drExpenseProcess = dtProcessDetail.Select("", "sItemName, nSystemOperateID, dtFinishTimeLimit desc");


				if (drExpenseProcess != null)
				{
					TraceDebug.nWriteLog(1, "销售管理", "FlowControl/dtDeletePartExpenseProcess()",
						" 查询到事件数量:" + drExpenseProcess.Length.ToString());
					if (drExpenseProcess.Length > 1)
					{
						string strTemp1;
						string strTemp2;
						strTemp1 = drExpenseProcess[0]["sItemName"].ToString();
						strTemp2 = drExpenseProcess[0]["nSystemOperateID"].ToString();

						for (int i = 1; i < drExpenseProcess.Length; i++)
						{
							// Zero-amount rows are never deleted and never become the reference.
							// For A/2 entries due May (50), April (0) and March (100) in
							// descending order, May stays as the reference, April is kept for its
							// zero amount and March is deleted. decimal.Parse throws if the amount
							// is empty.
							if (decimal.Parse(drExpenseProcess[i]["dlMoneyToPay"].ToString()) == 0)
							{
								continue;
							}

							if (strTemp1 == drExpenseProcess[i]["sItemName"].ToString() &&
								strTemp2 == drExpenseProcess[i]["nSystemOperateID"].ToString())
							{
								// AcceptChanges right after Delete removes the row from the table
								// at once; the selected array still holds the row, but the loop
								// never reads that element again.
								drExpenseProcess[i].Delete();
								dtProcessDetail.AcceptChanges();
							}
							else
							{
								strTemp1 = drExpenseProcess[i]["sItemName"].ToString();
								strTemp2 = drExpenseProcess[i]["nSystemOperateID"].ToString();
							}
						}
					}
				}
				TraceDebug.nWriteLog(1, "销售管理", "FlowControl/dtDeletePartExpenseProcess()",
					" 第一次删除以后进程数量:" + dtProcessDetail.Rows.Count.ToString());
				// The same table instance is changed in place and returned; a null input returns
				// null.
				return dtProcessDetail;
			}
		}

		#endregion

		#region 协议解约

		private void ibtSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Writes a script block that opens RelieveAgreement.aspx in a popup for the contract
			// in txtContractID, with JavaScriptStringEncode escaping the ID for use inside the
			// quoted script string. The literal is added at the end of the page's control tree, so
			// it is rendered into this response.
			System.Web.UI.WebControls.Literal lit = new System.Web.UI.WebControls.Literal();
			lit.Text = "<script>PopWindow('../PublicPage/PopWindow.aspx?src=../sales/RelieveAgreement.aspx&nContractID=" +
				HttpUtility.JavaScriptStringEncode(txtContractID.Text) + "',350,200);</script>";
			this.Controls.Add(lit);
		}

		#endregion
	}
}
