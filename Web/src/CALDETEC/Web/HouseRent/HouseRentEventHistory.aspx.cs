/*
 * Shows the rental event history of the houses named by the nHouseID request parameter. Each event
 * record gets one summary row with an expand button and its contract's customer name, and an
 * expanded row gets detail rows that link each of that contract's events to its handling page.
 * Page_Load rebuilds the summary rows on every request, so the buttons exist again before their
 * Command event is raised. Requests share state through Session: DisplayDetailRows lists the
 * expanded row indexes, each followed by a comma; HistoryTable holds the summary rows;
 * TotalItemObj holds the buttons.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Exceptions;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.HouseRent
{
	/// <summary>
	/// 房客历史事务
	/// </summary>
	public class HouseRentEventHistory : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		protected System.Web.UI.WebControls.Table tblEvent;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				// A fresh visit starts with no expanded rows. The check below runs before
				// LoadHouseID, so it sees the text box value before the request parameter is
				// copied into it.
				Session["DisplayDetailRows"] = "";			
				if(txtHouseID.Text=="0")
					Response.Redirect("../Include/WaitAndRedirect.aspx?ReturnUrl=..\\HouseRent\\HouseRentExplorer.aspx?nHouseID=0");
			}  
			Session["TotalItemObj"] = null;    		 
			LoadHouseID();
			GetHouseTotalItem(txtHouseID.Text);
		}
	
		private void LoadHouseID()
		{
			// A missing or blank parameter becomes "0"; the value may hold several comma-separated
			// IDs, which GetHouseTotalItem filters.
			if((Request.Params["nHouseID"] != null)  && (Request.Params["nHouseID"].Trim() != ""))
				txtHouseID.Text = Request.Params["nHouseID"].ToString();
			else
				txtHouseID.Text = "0";
		}
		
		/// <summary>
		/// 只保留整数编号
		/// </summary>
		private static string sSafeIDList(string sIDs)
		{
			// Keeps only the parts that parse as Int32, rebuilt from the parsed numbers: " 12,
			// x,007" gives "12,7". A null input, or one with no valid part, gives "0", so the
			// caller's in (...) list is never empty.
			string sResult = "";
			if(sIDs != null)
			{
				string[] sParts = sIDs.Split(',');
				for(int k = 0; k < sParts.Length; k ++)
				{
					try
					{
						int nID = int.Parse(sParts[k].Trim());
						sResult += (sResult == "" ? "" : ",") + nID.ToString();
					}
					catch(FormatException) {}
					catch(OverflowException) {}
				}
			}
			if(sResult == "")
				sResult = "0";
			return sResult;
		}
		
		/// <summary>
		/// 点击三角后获取物件视图
		/// </summary>
		private void GetHouseTotalItem(string sHouseID)
		{
			string[] columns = {"nContractID","nEventType"};	
			string[] parm = {"nHouseID"};							
			// The condition text goes into the query as given, so only the integer list from
			// sSafeIDList is placed in it.
			string[] value = {"in ("+ sSafeIDList(sHouseID) +")"};	
			HouseRentEventDB dbContractEvent = new HouseRentEventDB();			

			HouseRentEventDetail[] details = dbContractEvent.GetHouseRentEventInfo(columns,parm,value);
			TraceDebug.nWriteLog(0,"房间租赁--房间事务","HouseRentEventDetail" ,details,typeof(HouseRentEventDetail));

			DataTable dtHistory = ArraryToDataTable.rConvertArraryToDataTable(details,typeof(HouseRentEventDetail));
		
			TableRow tr;
			TableCell td;
			ImageButton lbt;
			Label lbl;
			// The row index i is the key shared by the button ID, its CommandName, the
			// HistoryTable row and the entries of DisplayDetailRows.
			int nUnitCount = dtHistory.Rows.Count;
			Session["HistoryTable"] = dtHistory;
			ImageButton[] imgBtn = new ImageButton[nUnitCount];
			Session["HistoryItemRows"] = nUnitCount;
			for(int i =0 ;i < nUnitCount ; i++)
			{
							
				tr = new TableRow();
				tr.BackColor = Color.FromName("#42afe8");
				tr.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
				td = new TableCell();
				lbl = new Label();
				lbt = new ImageButton();
				lbt.Height = 13;
				lbt.Width = 32;
				lbt.AlternateText = "明细";
                
				// An expanded row shows tan-08 and a collapsed one tan-07; LinkButton_Command
				// reads this URL to decide which way to toggle.
				if(Session["DisplayDetailRows"] != null && (string)Session["DisplayDetailRows"] != "")
				{
					string s = (string)Session["DisplayDetailRows"];
					// Drops the trailing comma: "0,3," becomes "0,3" and splits into 0 and 3, so
					// rows 0 and 3 are drawn as expanded.
					s = s.Remove(s.Length-1,1);
					string[] sTempRows = s.Split(',');
					bool bIsRow = false;
					for(int j = 0 ; j < sTempRows.Length ; j ++)
					{
						if(int.Parse(sTempRows[j]) == i )
						{
							bIsRow = true;
							break;
						}
					}
					
					if(bIsRow == true )
					{
						lbt.ImageUrl = "../Images/tan-08.gif";
					}
					else
					{
						lbt.ImageUrl = "../Images/tan-07.gif";
					}
				}
				else
				{
					lbt.ImageUrl = "../Images/tan-07.gif";
				}
				
				lbt.EnableViewState = false;
				lbt.CausesValidation = true;
				// The same ID on each request lets the postback reach this button; the "Click_"
				// prefix is six characters, which LinkButton_Command strips with Remove(0,6).
				lbt.ID = "IbtTotal"+i.ToString();
				lbt.CommandName = "Click_" + i.ToString();
				lbt.Command += new CommandEventHandler(LinkButton_Command);
				if(lbt != null )
					imgBtn[i] = lbt;
				string nContractIDFlag = dtHistory.Rows[i]["nContractID"].ToString();

				string sContractIDFlag = "";
				// 委托 (event type 4) names a consign contract, the other events a rental contract
				if(int.Parse(dtHistory.Rows[i]["nEventType"].ToString()) == 4)
					 sContractIDFlag = GetContracIDCustomer(nContractIDFlag,1);
				else
					 sContractIDFlag = GetContracIDCustomer(nContractIDFlag,0);
				//客户名
				lbl.Text = sContractIDFlag;
				lbl.ID = "lbl"+i.ToString();

				// 添加:静态的,动态的
				td.Controls.Add(lbt);

				td.Controls.Add(lbl);
				tr.Cells.Add(td);

				tblEvent.Rows.Add(tr);
			}
			// Kept so LinkButton_Command can read and change the image URL of the clicked button.
			Session["TotalItemObj"] = imgBtn;
		}

		/// <summary>
		/// 获得合同号对应的客户名
		/// </summary>
		/// <param name="sContractID">合同号</param>
		private string GetContracIDCustomer(string sContractID,int nContractType)
		{
			string sCustomerName = "";
			// Throws if the contract ID is not an integer. Type 0 reads a rental contract, any
			// other value a consign contract; a missing record yields an empty name.
			int nContractID = int.Parse(sContractID);
			if(nContractType == 0)
			{
				HouseRentContractDB houseRentContractDB = new HouseRentContractDB();
				HouseRentContractDetail houseRentContractDetail = houseRentContractDB.GetHouseRentContractInfo(nContractID);
				if(houseRentContractDetail != null)
					sCustomerName = houseRentContractDetail.sCustomerName;
			}
			else
			{
				ConsignContractDB consignContractDB = new ConsignContractDB();
				ConsignContractDetail consignContractDetail = consignContractDB.GetConsignContractInfo(nContractID);
				if(consignContractDetail != null)
					sCustomerName = consignContractDetail.sCustomerName;
			}
			return sCustomerName;			
		}


        /// <summary>
        /// 获得相关的事务信息
        /// </summary>
		/// <param name="sItems">选择项目的序号</param>
		private void GetHouseEvent(string sItems)
		{	
			// sItems is a comma-separated list of summary row indexes with no trailing comma, such
			// as "0,2".
			string sContractID = "0";
			if(Session["HistoryTable"] != null)
			{
				DataTable dt = (DataTable)Session["HistoryTable"];
				if(dt != null && dt.Rows.Count > 0)
				{
					//每一组合同记录对应的合同事务记录数
					int nEventNums = 0;
					string[] items = sItems.Split(',');
					int[] nItems = new int[items.Length];
					for(int k = 0; k < items.Length; k ++)
						nItems[k] = int.Parse(items[k].ToString());

					// Sorting makes the groups insert from the top down, which the insertion index
					// below depends on.
					Array.Sort(nItems);
					if(items.Length > 0)
					{
						for(int i = 0; i < items.Length; i ++)
						{
							int nItem = nItems[i];
							sContractID = dt.Rows[nItem]["nContractID"].ToString();
							string[]  columns = new string[]{"nContractID","sEventDec","nEventType","dtOccorDate", "nHouseRentEventID"};
							string[] parm = new string[]{"nContractID"};							
							string[] value = new string[]{" = " + sContractID};	
							HouseRentEventDB dbContractEvent = new HouseRentEventDB();			
							HouseRentEventDetail[] houseRentEventDetails = dbContractEvent.GetHouseRentEventInfo(columns,parm,value);
							TraceDebug.nWriteLog(0,"房间租赁--房间事务","HouseRentEventDetail" ,houseRentEventDetails,typeof(HouseRentEventDetail));

							DataTable dtAllEvent = ArraryToDataTable.rConvertArraryToDataTable(houseRentEventDetails,typeof(HouseRentEventDetail));
							dtAllEvent = dtProcessHouseRentEvent(dtAllEvent);
							if(dtAllEvent != null && dtAllEvent.Rows.Count > 0)
							{
								int nCount = dtAllEvent.Rows.Count;
								TableRow tr;
								for(int j = 0; j < nCount; j ++)
								{
									tr = new TableRow();
									tr.BackColor = Color.FromName("#ffebcd");
									tr.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
									int nHouseRentEventID = int.Parse(dtAllEvent.Rows[j]["nHouseRentEventID"].ToString());
									TableCell tdEvent = new TableCell();
									HyperLink hlEvent = new HyperLink();
									hlEvent.Text = dtAllEvent.Rows[j]["dtOccorDate"].ToString() + " , "+dtAllEvent.Rows[j]["sEventDec"].ToString();
									int eventType = int.Parse(dtAllEvent.Rows[j]["nEventType"].ToString());									
									string strUrl = sGetUrl(eventType,sContractID,nHouseRentEventID);
									if(strUrl != null && strUrl != "")
										hlEvent.NavigateUrl =  strUrl;
									tdEvent.Controls.Add(hlEvent);
									tr.Cells.Add(tdEvent);
									// nItem is the summary row position as added by
									// GetHouseTotalItem, pushed down by the nEventNums detail rows
									// already inserted above it; +1 puts the first event just
									// under it and +j keeps the order. With items 0 and 2 and two
									// events each, row 0's events go to 1 and 2, row 2 then sits
									// at 4, and its events go to 2+2+0+1=5 and 6.
									tblEvent.Rows.AddAt(nEventNums + nItem + j + 1,tr); 
								}
								//记录这组合同的事务数
								nEventNums += nCount;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// 删除重复的事务记录
		/// </summary>
		private DataTable dtProcessHouseRentEvent(DataTable dtHouseRentEvent)
		{
			if(dtHouseRentEvent == null)
				return null;
			// Sorting by contract and then description puts equal pairs next to each other, so one
			// pass comparing each row with the last kept one finds them. Sorted rows (5,"B"),
			// (5,"B"), (5,"A") lose the second row, and the third becomes the new reference;
			// tables with zero or one row come back unchanged.
			DataRow[] Rows = dtHouseRentEvent.Select("","nContractID, sEventDec desc");
			TraceDebug.nWriteLog(1,"租赁管理","HouseRentEventHistory/dtProcessHouseRentEvent()"," 删除以前事件数量:"+dtHouseRentEvent.Rows.Count.ToString());
			if(Rows.Length > 1)
			{
				string nFirstContractID = Rows[0]["nContractID"].ToString();
				string sFirstEventDec = Rows[0]["sEventDec"].ToString();
				for(int i = 1; i < Rows.Length; i ++)
				{
					if(nFirstContractID == Rows[i]["nContractID"].ToString() 
							&& sFirstEventDec == Rows[i]["sEventDec"].ToString())
					{					
						// AcceptChanges right after Delete removes the row from the table; the
						// Rows array still holds it, but the loop never reads it again.
						Rows[i].Delete();
						dtHouseRentEvent.AcceptChanges();
					}
					else
					{
						nFirstContractID = Rows[i]["nContractID"].ToString();
						sFirstEventDec = Rows[i]["sEventDec"].ToString();
					}
				}
			}
			TraceDebug.nWriteLog(1,"租赁管理","HouseRentEventHistory/dtProcessHouseRentEvent()"," 删除后事件数量:"+dtHouseRentEvent.Rows.Count.ToString());
			return dtHouseRentEvent;		
		}

	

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
			this.Load += new System.EventHandler(this.Page_Load);
		}

		
		/// <summary>
		/// Builds the link for one event type. The target page and its parameters are packed into
		/// one ReturnUrl value for WaitAndRedirect.aspx, the inner page's parameters joined with $$
		/// and the outer ones with ||. Types 1 and 3 open the same page; types 4 and 6 pass the
		/// house ID first and no event ID; any other type links back to HouseRentExplorer for the
		/// current house.
		/// </summary>
		private string sGetUrl(int nEventType,string sContractID,int nHouseRentEventID)
		{
			string sUrl = "";
			string sHouseID = txtHouseID.Text;
			string sReturnHouseUrl = "HouseRentExplorer.aspx?nHouseID="+sHouseID;
			switch(nEventType)
			{
				case 1://认租
					sUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../HouseRent/RentSubscribe.aspx?nContractID="+sContractID+
						"$$nHouseRentEventID="+nHouseRentEventID
						+ "$$nHouseID="+sHouseID + "$$nProductType="+"1" + "||ReturnUrl=../HouseRent/" + sReturnHouseUrl;
					break;
				case 2://签约
					sUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../HouseRent/RentSignContract.aspx?nContractID="+sContractID
						+ "$$nHouseRentEventID="+nHouseRentEventID
						+ "$$nHouseID="+sHouseID + "$$nProductType="+"1" + "||ReturnUrl=../HouseRent/" + sReturnHouseUrl;
					break;
				case 3:
					sUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../HouseRent/RentSubscribe.aspx?nContractID="+sContractID
						+ "$$nHouseRentEventID="+nHouseRentEventID
						+ "$$nHouseID="+sHouseID + "$$nProductType="+"1" + "||ReturnUrl=../HouseRent/" + sReturnHouseUrl;
					break;
				case 4:
					sUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../HouseRent/EntrustManage.aspx?nHouseID="+sHouseID
						+ "$$SysOperateID=102$$sSaleContractID="+sContractID
						+ "||ReturnUrl=../HouseRent/" + sReturnHouseUrl;
					break;
				case 5://计算租金换算
					sUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../HouseRent/RentAdjustExpense.aspx?nContractID="+sContractID
						+ "$$nHouseRentEventID="+nHouseRentEventID
						+ "$$nHouseID="+sHouseID + "$$nProductType="+"1" + "||ReturnUrl=../HouseRent/" + sReturnHouseUrl;
					break;
				case 6://预约看房
					sUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../HouseRent/PreConcert.aspx?nHouseID="+sHouseID+"$$SysOperateID=100$$nContractID="+sContractID+"||ReturnUrl=../HouseRent/"+sReturnHouseUrl;
					break;
				case 7://退房
					sUrl = "../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=HouseRentExplorer||ShowUrl=../HouseRent/RentBackHouse.aspx?nContractID="+sContractID
						+ "$$nHouseRentEventID="+nHouseRentEventID
						+ "$$nHouseID="+sHouseID + "$$nProductType="+"1" + "||ReturnUrl=../HouseRent/" + sReturnHouseUrl;
					break;
				default:
					sUrl = sReturnHouseUrl;
					break;
			}
			return sUrl;				
		}

		/// <summary>
		/// 单位拵表层
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LinkButton_Command(Object sender, CommandEventArgs e)
		{
			string sCommandName = e.CommandName;
			// CommandName is "Click_N"; removing the six-character prefix leaves the row index N.
			int nRows = int.Parse(sCommandName.Remove(0,6));

			string sRows = nRows.ToString()+",";
			string sDisplayDetailRows = (string)Session["DisplayDetailRows"];
			ImageButton[] imgBtn = (ImageButton[])Session["TotalItemObj"];
            
			if(imgBtn != null && imgBtn[nRows] != null)
			{
				// tan-07 means collapsed: the row is appended to the list, and every expanded row
				// gets its detail rows again, because Page_Load rebuilds only the summary rows.
				if(imgBtn[nRows].ImageUrl == "../Images/tan-07.gif")
				{
					imgBtn[nRows].ImageUrl  = "../Images/tan-08.gif";
					//加入被选中的项目
					sDisplayDetailRows += sRows;				
					GetHouseEvent(sDisplayDetailRows.Remove(sDisplayDetailRows.Length-1,1));
				}
				else if(imgBtn[nRows].ImageUrl == "../Images/tan-08.gif")
				{
					imgBtn[nRows].ImageUrl  = "../Images/tan-07.gif";
					//从被选中的项目里删除
					if(sDisplayDetailRows != "" &&  sDisplayDetailRows != null)
					{
						// Prefixing a comma and replacing ",N," removes only the whole entry: with
						// "1,12,2," and N = 2, ",1,12,2," becomes ",1,12," and then "1,12,",
						// leaving 12 alone.
						sDisplayDetailRows = ("," + sDisplayDetailRows).Replace("," + sRows,",").Substring(1);
					}
					// Rows still expanded get their detail rows drawn again; an empty list leaves
					// only the summary rows.
					if(sDisplayDetailRows != "" &&  sDisplayDetailRows != null)
						GetHouseEvent(sDisplayDetailRows.Remove(sDisplayDetailRows.Length-1,1));
				}
			}
			else
				return;
			// Not reached when the button array is missing, so the stored list is then left
			// unchanged.
			Session["DisplayDetailRows"] = sDisplayDetailRows;
		}
	}
}
