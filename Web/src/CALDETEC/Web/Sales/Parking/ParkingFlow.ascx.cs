/*
 * Builds the list of sales-process steps for a parking contract as a one-column table of links.
 * Each link opens the step's handling page in the frame or window named IfSaleProcess. Steps come
 * from ProcessDB in stored order. Steps with no operation are left out, and so are payment steps,
 * except for operation 9. A link is made inert when its step has a prerequisite and the array
 * entry just before it is not complete.
 */
namespace CALDETEC.Web.Sales.Parking
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.DataAccess;
	using CALDETEC.Common.Data;


	/// <summary>
	///		ParkingFlow 的摘要说明。
	/// </summary>
	public abstract class ParkingFlow : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Table tblSalesFlow;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		

		/// <summary>
		/// Appends one row per shown step. Nothing clears tblSalesFlow first, so a second call in
		/// the same request duplicates the rows. nHouseID is only passed on in the query string.
		/// </summary>
		public void GetSalesProcessInfo(int nContractID,int nHouseID)
		{
			string sURL="";
			string sParam ="";
			ProcessEntryDetail[] cProcesses;
			ProcessDB cProcessDB;
			cProcessDB = new ProcessDB();
			int nCount;
			cProcesses = cProcessDB.GetParkingProcessInfo(nContractID);
			TableRow objRow;
			TableCell objCell;
			HyperLink objLink;
			int nPrefixProcessID=0;
			if(cProcesses != null)
			{
				nCount = cProcesses.GetLength(0);
				for(int i = 0;i<nCount;i++)
				{
					//无需办理的
					if(cProcesses[i].nSystemOperateID == 0)
					{
						continue;
					}
					//付款
					if(cProcesses[i].nPaymentType > 0 && cProcesses[i].nSystemOperateID != 9)
					{
						continue;
					}
					objLink = new HyperLink();
					// Every link carries the contract, house and process IDs, whichever page it
					// opens.
					sParam = "?nContractID=" + nContractID.ToString() + "&nHouseID=" + nHouseID.ToString() + "&nProcessID=" + cProcesses[i].nProcessID.ToString();
					switch(cProcesses[i].nSystemOperateID)
					{
						case 3:			//签署
							sURL = "ParkingSignSubscribe.aspx";
							break;
						case 5:			//实测
							sURL = "ContractSubScribe.aspx";
							break;
						case 8:			//办理银行按揭
							sURL = "ParkingTakeDeal.aspx";
							break;
						case 9:			//办理银行按揭放款
							sURL = "ParkingSalesMortgage.aspx";
							break;
						case 10:		//办理车位证
							sURL = "ParkingDrawProof.aspx";
							break;
						case 67:		//一般办理
							sURL = "ProcessDeal.aspx";
							break;
						// An unknown operation code gives an empty page name, so the link points
						// at the bare query string relative to the current page.
						default:
							sURL = "";
							break;
					}
					objLink.Target = "IfSaleProcess";
					objLink.Text = cProcesses[i].sItemName;
					objLink.NavigateUrl = sURL + sParam;
					nPrefixProcessID = cProcesses[i].nPrefixProcess;
					// The check looks at the previous array entry, not at the step whose ID is
					// held in nPrefixProcess, and the first entry (i = 0) is never blocked.
					// Example: entry A with status 0 followed by entry B with a prefix of 5 leaves
					// B with an empty NavigateUrl, so B renders without a target address.
					if(nPrefixProcessID > 0)
					{
						if(i > 0)
						{
							if(cProcesses[i-1].nCompleteStatus == 0)
							{
								objLink.NavigateUrl = "";
							}
						}
					}

					objCell = new TableCell();
					objRow = new TableRow();
					objCell.Controls.Add(objLink);
					objRow.Cells.Add(objCell);
					objRow.Height = 30;
					tblSalesFlow.Rows.Add(objRow);
				}
			}
		}
	}
}
