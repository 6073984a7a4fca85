/*
 * User control that lists a contract's sales processes as rows of hyperlinks in tblSalesFlow.
 * GetSalesProcessInfo reads every process of the contract through ProcessDB and skips the rows
 * noted below. It maps each remaining operation code to a detail page opened in the IfSaleProcess
 * frame. A link is disabled when its process has a prefix and the entry before it is incomplete.
 */
using System;
using System.Web;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common.Security;

namespace CALDETEC.Web
{
	/// <summary>
	///		UCSalesFlow 的摘要说明。
	/// </summary>
	public abstract class UCSalesFlow : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label lblHouseName;
		protected System.Web.UI.WebControls.Table tblSalesFlow;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		
	

		public void GetSalesProcessInfo(int nContractID,int nHouseID) 
		{
			HyperLink  Link = null;
			TableRow   TableLink = null;		
			TableCell  CellProLink = null;
			string strLink ="";
			string strUrl = "";
			int nProcessID =0;
		
			ProcessDB rdSaleProcess = new ProcessDB();
			string[] ssqueryconten ={"*"};
			string[] sstrParamName ={"nContractID"};
			string[] sstrParamValue ={"="+nContractID.ToString()};
			ProcessEntryDetail[] rarrProcessEntryDetail = rdSaleProcess.GetSaleProcessesInfo(ssqueryconten,sstrParamName,sstrParamValue);
						
			// A null result leaves the table as it is. Rows are only ever appended, so each call
			// adds to what the table already holds.
			if (rarrProcessEntryDetail == null) 
				return;
			for(int i =0;i<rarrProcessEntryDetail.GetLength(0);i++)
			{
				// Records with operation code 0 are never shown.
				if (rarrProcessEntryDetail[i].nSystemOperateID == 0){
					continue;
				}
				// Records with a payment type are skipped, except operation code 9, which is shown
				// even with a payment type.
				if ((rarrProcessEntryDetail[i].nPaymentType >0)&&(rarrProcessEntryDetail[i].nSystemOperateID!=9)){
					continue;
				}
				Link = new System.Web.UI.WebControls.HyperLink();
				strLink = "";

				strUrl="?nContractID="+nContractID.ToString()+"&nHouseID="+nHouseID.ToString()+"&nProcessID="+rarrProcessEntryDetail[i].nProcessID.ToString();
				// Codes without a page leave strLink empty. The link is then only a query string,
				// which resolves to the current page with new parameters.
				switch(rarrProcessEntryDetail[i].nSystemOperateID)
				{
					case 3: //预订
						strLink = ("SubScribe.aspx");
						break;
					case 5: //认购
						strLink = ("ContractSubScribe.aspx");
						break;
					case 6: //签约
						break;
					case 7: //签约
						break;
					case 8: //付清
						strLink = ("TakeDeal.aspx");
						break;
					case 9: //按揭

						strLink=("SalesMortgage.aspx");
						break;
					case 10: //通知入伙

						strLink = ("InformResident.aspx");
						break;
					case 11: //入伙
						strLink = ("MoveInTransact.aspx");
						break;
					case 12: //面积补差
						strLink = ("AreaCompensate.aspx");
						break;
					case 13://入住证
						strLink = ("ResidencePaper.aspx");
						break;
					case 14 ://房产证
						strLink = ("HousePaper.aspx");
						break;
					case 20://签约备案
						strLink = ("ContractPutOnRecords.aspx");
						break;
					case 24://房屋按揭联办保证函
                            strLink = ("HouseGuaranty.aspx");
						break;
					case 64://签约进度
						break;
					case 66://签约进度
						break;
					case 67://挂账退款处理

						strLink = ("InformResident.aspx");
						break;
					//不显示在业务流程中
					case 4://自己增加
						break;
					case 15://商业签约单
						break;
					case 16: //商业认购单
						break;
					case 17://经营用房租赁合同
						break;
					case 18://经营用房补充协议
						break;
					case 19://代售面积分摊
						break;
					case 21://业务变更单
						break;
					case 22://户型变更单
						break;
					case 23://办理入住
						break;
					case 65://户型变更单
						break;
					default:
						break;
				}
				Link.Target="IfSaleProcess" ;
				Link.Text = rarrProcessEntryDetail[i].sItemName;
				Link.NavigateUrl = (strLink+strUrl);
				string str = "AgencyPaymentList.aspx?nContractID="+nContractID+"&nSystemOperateID="+rarrProcessEntryDetail[i].nSystemOperateID;
				// Clicking also points the AgencyPaymentList frame at the list for this contract
				// and operation code.
				Link.Attributes["onClick"] = "AgencyPaymentList.location=\"" + str + "\";";
				
				nProcessID = rarrProcessEntryDetail[i].nPrefixProcess;
				// The check uses the previous array entry by position, not the record whose ID is
				// nPrefixProcess. That entry may also be one of the skipped rows. For example, if
				// entry 3 has a prefix and entry 2's nCompleteStatus is 0, entry 3's link gets an
				// empty URL.
				if ((nProcessID > 0) && (i > 0))
				{
					if (rarrProcessEntryDetail[i-1].nCompleteStatus == 0) 
						Link.NavigateUrl = ("");
				}

				// 设置显示选项
				CellProLink = new System.Web.UI.WebControls.TableCell();
				TableLink = new System.Web.UI.WebControls.TableRow();
				CellProLink.Controls.Add(Link);
				TableLink.Cells.Add(CellProLink);
				TableLink.Height = new System.Web.UI.WebControls.Unit( 30);
				// Each link gets its own 30-pixel-high row with one cell.
				tblSalesFlow.Rows.Add(TableLink );
			}
		}

	}
}
