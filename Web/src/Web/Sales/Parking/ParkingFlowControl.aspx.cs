/*
 * Builds the sales-guide panel for one parking spot. Page_Load reads the spot ID from the request
 * and fills the header labels through GetHouseInformation. It then finds the spot's active parking
 * contract and fills tblSaleProcess from the first case that matches: merged into a house
 * contract, locked, a sale status that only shows a notice or a subscribe link, no contract, no
 * process rows, or the list of sale-process steps. Page_Load sets the fields nParkingID and
 * nParkingContractID, and the click handlers read them later, so they only work because Load runs
 * before postback events in the same request. lnkEventSubmit_Click, LnkCustomName_Click and
 * lbtHouseEvent_Click each redirect to another page, while ImgUnlock_Click releases the lock and
 * rebuilds the table.
 */
namespace Web.Sales.Parking
{
	#region 引入命名空间
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Web	;
	using CALDETEC.DataAccess;
	using CALDETEC.Common;
	using CALDETEC.Common.Data ;
	using CALDETEC.Common.Debug;
	using CALDETEC.BusinessRules;
	#endregion
	/// <summary>
	/// 流程控制.
	/// Summary description for FlowControl.
	/// </summary>
	public class ParkingFlowControl : CALDETEC.Web .PageBase
	{
		#region 页面声明
		protected System.Web.UI.WebControls.LinkButton LnkHouseRoom;
		protected System.Web.UI.WebControls.Label lblHouseStatus;
		protected System.Web.UI.WebControls.Label lblHouseS;
		protected System.Web.UI.WebControls.Label lblHouseSquare;
		protected System.Web.UI.WebControls.Label lblHousePrice;
		protected System.Web.UI.WebControls.LinkButton LnkCustomName;
		protected System.Web.UI.WebControls.LinkButton lbtHouseEvent;
		protected System.Web.UI.WebControls.DropDownList ddlEspecialEvents;
		protected System.Web.UI.WebControls.ImageButton lnkEventSubmit;
		protected System.Web.UI.WebControls.ImageButton ImgUnlock;
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.Table tblSaleProcess;
		protected System.Web.UI.HtmlControls.HtmlGenericControl divInner;
		/// <summary>
		/// Set by Page_Load from the request on every load. It stays 0 when the parameter is
		/// missing, and every handler builds its URLs from it.
		/// </summary>
		private int nParkingID;
		/// <summary>
		/// Stays 0 when no active parking contract exists. The no-contract branch and
		/// LnkCustomName_Click depend on that 0.
		/// </summary>
		private int nParkingContractID;
		#endregion

		#region 主流程代码
		/// <summary>
		/// 页面载入.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//获得查询条件
			nParkingID=0;
			nParkingContractID=0;
			int nContractID=0;
			int nHouseID=0;
			int nBuildingID=0;
			int nProjectID=0;
			int nJoinHouseContract=0;
			string strURL="";
			// The spot ID is required. When it is missing or 0 the method returns before any label
			// or table is filled, and int.Parse throws on a non-numeric value.
			if(Request.Params["nParkingID"] !=null)
			{
                nParkingID=int.Parse(Request.Params["nParkingID"]);
				if (nParkingID==0) return;
			}
			else
			{
				return;
			}

			//设置表格
			int nSaleStatusID=GetHouseInformation(nParkingID);

			// Only these columns are asked for, so the other members of the returned details are
			// not filled by this query.
			string[] sParkingContractFields={"nParkingContractID","sCustomerName","nJoinHouseContract","nContractID"};
			ParkingContractsDetail[] arrParkingContractInfo;
			ParkingContractsDB objParkingContractDB=new ParkingContractsDB();
			// Values pair with sFieldArray by position: nParkingID equals the spot and
			// nActivityStatus equals 1, so only contracts with activity status 1 are returned.
			string[] sFieldValueArray={" = "+nParkingID.ToString()," = 1"};
			string[] sFieldArray={"nParkingID","nActivityStatus"};
			arrParkingContractInfo=objParkingContractDB.GetParkingContractsInfo(sParkingContractFields,sFieldArray,sFieldValueArray);
			// Only the first matching contract is used. Any further rows are ignored.
			if(arrParkingContractInfo!=null)
			{
				nParkingContractID=arrParkingContractInfo[0].nParkingContractID;
				// The hidden text box carries the contract ID into the redirect URLs built by
				// lnkEventSubmit_Click on a later postback.
				txtContractID.Text=arrParkingContractInfo[0].nParkingContractID.ToString();
				LnkCustomName.Text=arrParkingContractInfo[0].sCustomerName;
				LnkCustomName.Enabled=true;	
				nJoinHouseContract=arrParkingContractInfo[0].nJoinHouseContract;
				nContractID=arrParkingContractInfo[0].nContractID;
				// nContractID is the contract this parking contract points to. When that contract
				// is found, the name of its house is shown in LblRelationHouse.
				ContractsDetail ContractObj=new ContractsDB().GetContractsInfo(nContractID);
				if(ContractObj!=null)
				{
					nHouseID=ContractObj.nHouseID;
					string strHouse=new HousesDB().sGetHouseName(nHouseID);
					LblRelationHouse.Text=strHouse;
				}
			}
			else
				LnkCustomName.Enabled=false;	
			
			
			// A value of 1 means the spot is merged into a house contract. The table then shows
			// only a notice, and the only special event offered is withdrawal (value 8).
			if(nJoinHouseContract==1) //为合并合同的车位
			{
				TableRow newRow2 = new TableRow();
				TableCell newCell2 = new TableCell(); 
				Label l=new Label();
				
				l.Text="此车位已经并人房间合同";
				newCell2.Controls.Add(l);
				newRow2.Cells.Add(newCell2);
				newRow2.HorizontalAlign=HorizontalAlign.Center;
				tblSaleProcess.Height=Unit.Parse("369");
				newRow2.BackColor=System.Drawing.Color.FromName("#E5E4E2");
				tblSaleProcess.Rows.Add(newRow2);
				// The items are built only on the first load, so view state keeps the user's
				// selection across postbacks.
				if (!IsPostBack)
				{
					ddlEspecialEvents.Items.Clear();
					ddlEspecialEvents.Items.Add(new ListItem("-请选择-","-1")); 
					ddlEspecialEvents.Items.Add(new ListItem("退车位","8")); 	
				}

				//查看此合同是否已经签署合同
				string[] sFields2={"nCompleteStatus"};				
				// Looks for the step with nSystemOperateID 5 on the house contract. If that step
				// is not complete (status other than 1), the special events stay usable.
				string[] sFieldsValue2={" = "+nContractID.ToString()," = 5"};
				string[] sField2={"nContractID","nSystemOperateID"};
				ProcessEntryDetail[] arrSaleInfo2;
				ProcessDB objSaleDB2=new ProcessDB();	
				arrSaleInfo2=objSaleDB2.GetSaleProcessesInfo(sFields2,sField2,sFieldsValue2);
				// When no such step exists, neither branch runs and the controls keep their
				// previous state.
				if(arrSaleInfo2!=null)
					if(arrSaleInfo2[0].nCompleteStatus!=1)
					{
						lnkEventSubmit.Enabled=true;	
						ddlEspecialEvents.Enabled=true;
					}
					else
					{
						lnkEventSubmit.Enabled=false;
						ddlEspecialEvents.Enabled=false;
					}
						
			}
			else
			{
				//查看车位是否被锁定
				ProductLockDetail LockDetail=new ProductLockDB().rGetLockDetail(nParkingID,2);
				TraceDebug.nWriteLog(1,"销售指引页面","Flowcontrol/PageLoad",LockDetail,typeof(ProductLockDetail));
				// A lock counts as active only when nLockStatus is 0. ImgUnlock_Click writes
				// status 1, so a released lock falls through to the sale-status checks.
				if(LockDetail!=null && LockDetail.nLockStatus==0)
				{
					tblSaleProcess.Height=Unit.Parse("250");
					TableRow newRow5 = new TableRow();
					TableCell newCell5 = new TableCell(); 
					Label lbl3=new Label();
					lbl3.Text="此车位操作已经被锁定";
					newCell5.Controls.Add(lbl3);
					newRow5.Cells.Add(newCell5);
					newRow5.BackColor=System.Drawing.Color.FromName("#E5E4E2");
					tblSaleProcess.Rows.Add(newRow5);

					TableRow newRow = new TableRow();
					TableCell newCell = new TableCell(); 
					Label lbl=new Label();
					lbl.Text="锁定人    ："+LockDetail.sUserName;
					newCell.Controls.Add(lbl);
					newRow.Cells.Add(newCell);
					tblSaleProcess.Rows.Add(newRow);

					TableRow newRow1 = new TableRow();
					TableCell newCell1 = new TableCell(); 
					Label lbl1=new Label();
					lbl1.Text="锁定时间：    "+LockDetail.dtLockDatetime.ToShortDateString() ;
					newCell1.Controls.Add(lbl1);
					newRow1.Cells.Add(newCell1);
					tblSaleProcess.Rows.Add(newRow1);

					TableRow newRow2 = new TableRow();
					TableCell newCell2 = new TableCell(); 
					Label lbl2=new Label();
					lbl2.Text="锁定原因：    "+LockDetail.sLockReason ;
					newCell2.Controls.Add(lbl2);
					newRow2.Cells.Add(newCell2);
					tblSaleProcess.Rows.Add(newRow2);

					TableRow newRow3 = new TableRow();
					TableCell newCell3 = new TableCell(); 
					// The page's own ImgUnlock button is made visible and moved into the last
					// table row, so it appears under the lock details.
					ImgUnlock.Visible=true;
					newCell3.Controls.Add(ImgUnlock);
					newRow3.Cells.Add(newCell3);
					tblSaleProcess.Rows.Add(newRow3);

					// While the spot is locked, special events cannot be submitted.
					lnkEventSubmit.Enabled=false;
					ddlEspecialEvents.Enabled=false;
				}
				else
				{
					// nSaleStatusID comes from GetHouseInformation. Statuses 22, 5 and 6 only show
					// a notice and disable special events, while 1 and 20 show a subscribe link.
					if(nSaleStatusID==22)
					{
						TableRow newRow2 = new TableRow();
						TableCell newCell2 = new TableCell(); 
						Label l=new Label();
						
						l.Text="此车位处于等待财务处理";
						newCell2.Controls.Add(l);
						newRow2.Cells.Add(newCell2);
						newRow2.HorizontalAlign=HorizontalAlign.Center;
						tblSaleProcess.Height=Unit.Parse("369");
						newRow2.BackColor=System.Drawing.Color.FromName("#E5E4E2");
						tblSaleProcess.Rows.Add(newRow2);			
						lnkEventSubmit.Enabled=false;
						ddlEspecialEvents.Enabled=false;
					}
					else if(nSaleStatusID==5 || nSaleStatusID==6) //签署、认证
					{
						TableRow newRow2 = new TableRow();
						TableCell newCell2 = new TableCell(); 
						Label l=new Label();
						
						l.Text="此车位处于保留状态";
						newCell2.Controls.Add(l);
						newRow2.Cells.Add(newCell2);
						newRow2.HorizontalAlign=HorizontalAlign.Center;
						tblSaleProcess.Height=Unit.Parse("369");
						newRow2.BackColor=System.Drawing.Color.FromName("#E5E4E2");
						tblSaleProcess.Rows.Add(newRow2);			
						lnkEventSubmit.Enabled=false;
						ddlEspecialEvents.Enabled=false;
					}
					else if(nSaleStatusID==1 || nSaleStatusID==20)  //初始、租出
					{
						TableRow newRow2 = new TableRow();
						TableCell newCell2 = new TableCell(); 
						HyperLink l=new HyperLink();
						l.Target="_parent";	
						l.ImageUrl="../../images/flowstar.gif";
						l.Text="认购";
						strURL="";
						string url="Parking/Parkingspot.aspx?nParkingID="+nParkingID.ToString();
						// The inner page's own parameters are joined with "||" instead of "&", so
						// the outer query string keeps them inside the single ShowUrl value.
						strURL="../../include/OperatorMain.aspx?sPageCode=Parkingspot"+"&"+"ShowUrl="+"../sales/Parking/ParkingSubscribe.aspx?nParkingID="+nParkingID.ToString()+"||nProductType=2&ReturnUrl=../Sales/"+url;
						// Checks the current user and role for the named function. Only a result
						// of 1 gives the link a target. This throws when the session lacks nUserID
						// or nRoleID.
						int nResult=new LoginMng().nHaveFunctionRight(int.Parse(Session["nUserID"].ToString()),int.Parse(Session["nRoleID"].ToString()),"FlowControl","LnkTemp");
						if (nResult==1)l.NavigateUrl=strURL;
						else
						{
							l.NavigateUrl="";
							// Without the right, clicking shows an alert, and returning false
							// stops the navigation.
							l.Attributes["OnClick"]="javascript:alert('对不起，无此权限！');return false;";
						}
						newCell2.Controls.Add(l);
						newRow2.Cells.Add(newCell2);
						newRow2.HorizontalAlign=HorizontalAlign.Center;
						tblSaleProcess.Height=Unit.Parse("369");
						tblSaleProcess.Rows.Add(newRow2);			
						lnkEventSubmit.Enabled=false;
						ddlEspecialEvents.Enabled=false;
					}
					else
					{
						// A status outside the cases above, with no active contract found earlier,
						// only shows a notice.
						if(nParkingContractID==0)
						{
							TableRow newRow2 = new TableRow();
							TableCell newCell2 = new TableCell(); 
							Label l=new Label();
							l.Text="此车位没有对应的有效合同";
							newCell2.Controls.Add(l);
							newRow2.Cells.Add(newCell2);
							newRow2.HorizontalAlign=HorizontalAlign.Center;
							tblSaleProcess.Height=Unit.Parse("369");
							newRow2.BackColor=System.Drawing.Color.FromName("#E5E4E2");
							tblSaleProcess.Rows.Add(newRow2);						
						}
						else
						{
							//设置表格首行内容
							string[] sFields=new string[4];
							sFields[0]="*";
							ProcessEntryDetail[] arrSaleInfo;
							ProcessDB objSaleDB=new ProcessDB();	
							// Loads every sale-process row whose nContractID equals the parking
							// contract ID. One table row is built per returned row.
							arrSaleInfo=objSaleDB.GetSaleProcessesInfo(sFields,"nContractID","="+nParkingContractID.ToString());
							if(arrSaleInfo==null)
							{
								TableRow newRow2 = new TableRow();
								TableCell newCell2 = new TableCell(); 
								Label l=new Label();
								l.Text="此车位没有对应的有效的购车位进程";
								newCell2.Controls.Add(l);
								newRow2.Cells.Add(newCell2);
								newRow2.HorizontalAlign=HorizontalAlign.Center;
								tblSaleProcess.Height=Unit.Parse("369");
								newRow2.BackColor=System.Drawing.Color.FromName("#E5E4E2");
								tblSaleProcess.Rows.Add(newRow2);			
							}
							else
							{
								//一行几个单元格
								int nCellCount=4;
								//查询返回结果集的条数
								int nArrLength=0;
									
								TraceDebug.nWriteLog(1,"销售指引（页面层）","Flowcontrol/Page_Load",arrSaleInfo,typeof(ProcessEntryDetail));
								int nCompleteStatus;
								nArrLength=arrSaleInfo.GetLength(0);
								// Alternates the shaded background row by row. It carries on into
								// the padding loop, so the stripes continue through the blank
								// rows.
								bool fEvenRow =true;
								// Makes sure only the first incomplete step (nCompleteStatus 0)
								// gets the guider image.
								bool fFirstGuider=true;
								int nGuiderCell=0;
								// Counts rows with a recognised operate ID and is used to pad the
								// table to 12 rows. The default branch decrements it and the
								// increment after the switch cancels that out.
								int nItemCount=0;
								int i,j;
								string url="Velvaria.aspx?nParkingID="+nParkingID.ToString()+"||BuildingID="+nBuildingID+"||ProjectID="+nProjectID;
								// j counts completed steps seen so far. The prefix check compares
								// it with the row index.
								j = 0;
								for(i=0;i<nArrLength;i++)
								{									
									TableRow newRow = new TableRow();
									// A row with nSystemOperateID 0 is still added to the table,
									// but with no cells. It is not counted in nItemCount and never
									// advances j.
									if(arrSaleInfo[i].nSystemOperateID!=0)
									{
										if (fEvenRow) 
										{
											newRow.BackColor=System.Drawing.Color.FromName("#E5E4E2");
											fEvenRow =false;
										}
										else 
											fEvenRow = true ; 
										newRow.BorderWidth=1; 
										newRow.Height=30; 
										TableCell newCell = new TableCell();
										nCompleteStatus=arrSaleInfo[i].nCompleteStatus;
										nGuiderCell=nCompleteStatus;
										if (nCompleteStatus==0 && fFirstGuider!=false)
										{
											System.Web.UI.WebControls.Image img=new System.Web.UI.WebControls.Image();
											img.ImageUrl="../../Images/Guider.gif";
											fFirstGuider=false;											
											newCell.Controls.Add(img);
										}
										else
											newCell.Controls.Add(new LiteralControl(""));
										newRow.Cells.Add(newCell);			
										newCell = new TableCell();

										//添加事件链接
										HyperLink newEventLink=new HyperLink();
										newEventLink.Target="_parent";
										newEventLink.Text=arrSaleInfo[i].sItemName;
										newEventLink.ForeColor=System.Drawing.Color.FromName("#448CCB");
										newEventLink.ForeColor=System.Drawing.Color.FromName("blue");
										// nCompleteStatus is reused here to hold the operate ID
										// that drives the switch. It is read again from the row at
										// the status-image step.
										nCompleteStatus=arrSaleInfo[i].nSystemOperateID;
										url="Parking/Parkingspot.aspx?nParkingID="+nParkingID.ToString();
								
										int nProcessID;
										nProcessID=arrSaleInfo[i].nProcessID;
										// Payment-type steps open PaymentOperate with the contract
										// ID. Process steps open ParkingProcess with the contract,
										// process and spot IDs, and most also pass the operate ID.
										// All of them return to the Parkingspot page.
										switch(nCompleteStatus)
										{	
											case 2://付款
												url="Parking/Parkingspot.aspx?nParkingID="+nParkingID.ToString();
												strURL="../../include/OperatorMain.aspx?sPageCode=Parkingspot&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+nParkingContractID+"||nProductType=2&ReturnUrl=../Sales/"+url;
												break;		
											case 3:
												url="Parking/Parkingspot.aspx?nParkingID="+nParkingID.ToString();
												strURL="../../include/OperatorMain.aspx?sPageCode=Parkingspot&ShowUrl=../sales/Parking/ParkingProcess.aspx?nParkingContractID="+nParkingContractID.ToString()+"||nProcessID="+nProcessID.ToString()+"||nParkingID="+nParkingID.ToString()+"&ReturnUrl=../Sales/"+url;
												break;		
											case 4:
												url="Parking/Parkingspot.aspx?nParkingID="+nParkingID.ToString();
												strURL="../../include/OperatorMain.aspx?sPageCode=Parkingspot&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+nParkingContractID+"||nProductType=2&ReturnUrl=../Sales/"+url;
												break;
											case 6:
												url="Parking/Parkingspot.aspx?nParkingID="+nParkingID.ToString();
												strURL="../../include/OperatorMain.aspx?sPageCode=Parkingspot&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+nParkingContractID+"||nProductType=2&ReturnUrl=../Sales/"+url;
												break;
											case 7:
												url="Parking/Parkingspot.aspx?nParkingID="+nParkingID.ToString();
												strURL="../../include/OperatorMain.aspx?sPageCode=Parkingspot&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+nParkingContractID+"||nProductType=2&ReturnUrl=../Sales/"+url;
												break;
											case 8:
												url="Parking/Parkingspot.aspx?nParkingID="+nParkingID.ToString();
												strURL="../../include/OperatorMain.aspx?sPageCode=Parkingspot&ShowUrl=../sales/Parking/ParkingProcess.aspx?nParkingContractID="+nParkingContractID.ToString()+"||nProcessID="+nProcessID.ToString()+"||nParkingID="+nParkingID.ToString()+"||nSystemOperateID="+nCompleteStatus.ToString()+"&ReturnUrl=../Sales/"+url;
												break;
											case 9:
												url="Parking/Parkingspot.aspx?nParkingID="+nParkingID.ToString();
												strURL="../../include/OperatorMain.aspx?sPageCode=Parkingspot&ShowUrl=../sales/Parking/ParkingProcess.aspx?nParkingContractID="+nParkingContractID.ToString()+"||nProcessID="+nProcessID.ToString()+"||nParkingID="+nParkingID.ToString()+"||nSystemOperateID="+nCompleteStatus.ToString()+"&ReturnUrl=../Sales/"+url;
												break;
											case 5:
												url="Parking/Parkingspot.aspx?nParkingID="+nParkingID.ToString();
												strURL="../../include/OperatorMain.aspx?sPageCode=Parkingspot&ShowUrl=../sales/Parking/ParkingProcess.aspx?nParkingContractID="+nParkingContractID.ToString()+"||nProcessID="+nProcessID.ToString()+"||nParkingID="+nParkingID.ToString()+"||nSystemOperateID="+nCompleteStatus.ToString()+"&ReturnUrl=../Sales/"+url;
												// Once step 5 is complete, the special-event
												// controls are switched off for this rendering.
												if(arrSaleInfo[i].nCompleteStatus==1)
												{
													lnkEventSubmit.Enabled=false;	
													ddlEspecialEvents.Enabled=false;
												}
												break;
											case 10:
												url="Parking/Parkingspot.aspx?nParkingID="+nParkingID.ToString();
												strURL="../../include/OperatorMain.aspx?sPageCode=Parkingspot&ShowUrl=../sales/Parking/ParkingProcess.aspx?nParkingContractID="+nParkingContractID.ToString()+"||nProcessID="+nProcessID.ToString()+"||nParkingID="+nParkingID.ToString()+"||nSystemOperateID="+nCompleteStatus.ToString()+"&ReturnUrl=../Sales/"+url;
												break;
											case 19://付款并董事会批准
												url="Parking/Parkingspot.aspx?nParkingID="+nParkingID.ToString();
												strURL="../../include/OperatorMain.aspx?sPageCode=ParkingSpot&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nParkingContractID="+nParkingContractID+"||nProductType=2&ReturnUrl=../Sales/"+url;
												break;	
											case 66://付款申请
												url="Parking/Parkingspot.aspx?nParkingID="+nParkingID.ToString();
												strURL="../../include/OperatorMain.aspx?sPageCode=ParkingSpot&ShowUrl=../Financial/FinancialOperate/PaymentOperate.aspx?nContractID="+nParkingContractID+"||nProductType=2&ReturnUrl=../Sales/"+url;
												break;
											case 67://总部审批
												url="Parking/Parkingspot.aspx?nParkingID="+nParkingID.ToString();
												strURL="../../include/OperatorMain.aspx?sPageCode=ParkingSpot&ShowUrl=../sales/Parking/ParkingProcess.aspx?nParkingContractID="+nParkingContractID.ToString()+"||nProcessID="+nProcessID.ToString()+"||nParkingID="+nParkingID.ToString()+"||nSystemOperateID="+nCompleteStatus.ToString()+"||ReturnUrl="+url+"&ReturnUrl=../Sales/"+url;
												break;
											// Unknown operate IDs get a link with no target and
											// are not counted toward the padding total.
											default:
												strURL="";
												nItemCount--;
												break;
										}
										int nPrefixProcess;
										nPrefixProcess=arrSaleInfo[i].nPrefixProcess;
										url=strURL;
										newEventLink.NavigateUrl = url;
										newEventLink.Enabled =true;
										// A step that has a prefix process is clickable only when
										// j equals i, meaning every earlier row was completed. For
										// example, with rows 0 and 1 complete, j is 2 at row 2 and
										// the link is enabled. If row 1 is incomplete, j is 1 and
										// row 2 is disabled.
										if(nPrefixProcess>0)
										{
											if(j==i)
												newEventLink.Enabled =true;
											else
												newEventLink.Enabled =false;
										}
										nItemCount++;
										newCell.Controls.Add(newEventLink);
										newRow.Cells.Add(newCell);

										//添加截止时间
										newCell = new TableCell();
										//设置截止时间文本类型
										Label l=new Label();
										// Shows the step's deadline as a short date, formatted
										// with the current culture.
										l.Text=arrSaleInfo[i].dtFinishTimeLimit.ToShortDateString().ToString();
										newCell.Controls.Add(l);
										newRow.Cells.Add(newCell);

										//添加完成状态------gif
										newCell=new TableCell();	
										nCompleteStatus=arrSaleInfo[i].nCompleteStatus;
										// Logs the completion status of each step.
										TraceDebug.nWriteLog(0,"销售指引Page","FlowControl/Page_Load","nCompleteStatus = "+nCompleteStatus.ToString());
										// A status of 1 marks the step done. j is incremented
										// after this row's prefix check, so j only ever counts
										// earlier rows.
										if (nCompleteStatus==1)
										{
											j++;
											System.Web.UI.WebControls.Image img=new System.Web.UI.WebControls.Image();
											img.ImageUrl="../../images/smile.gif";
											newCell.HorizontalAlign=HorizontalAlign.Left;
											newCell.Controls.Add(img);		
										}
										else
											newCell.Controls.Add(new LiteralControl(""));										
										newRow.Cells.Add(newCell);	
									}
									// populate the table with content
									tblSaleProcess.Rows.Add(newRow);
								}
								// Pads the table with blank rows up to 12 counted items. For
								// example, 5 counted steps add 7 blank rows, and 12 or more add
								// none. Each blank row spans all 4 columns.
								for(i=nItemCount;i<12;i++)
								{	
									TableRow newRow = new TableRow();
									TableCell newCell = new TableCell();
									newCell.ColumnSpan = nCellCount;
									newRow.Height=30; 
									if (fEvenRow) 
									{
										newRow.BackColor=System.Drawing.Color.FromName("#E5E4E2");
										fEvenRow =false;
									}
									else 
										fEvenRow = true ; 
									newCell.Controls.Add(new LiteralControl(""));
									newRow.Cells.Add(newCell);
									// populate the table with content
									tblSaleProcess.Rows.Add(newRow);
								}
							}
						}
					}
				}
			}
		}
		#endregion	
		
		#region 显示房间基本信息
		/// <summary>
		/// 得到房间基本信息
		/// </summary>
		/// <param name="nParkingID"></param>
		private int GetHouseInformation(int nParkingID)
		{
			string sParkingCode;
			string sBuilding="";
			string sHouse="";
			int nParkingTypeID=0;
			//获取房间基本信息
			ParkingsDB objParkingDB=new ParkingsDB();
			ParkingsDetail objParkingInfo=new ParkingsDetail();
			// The spot record fills the area, type, status and price labels. Its nSaleStatusID is
			// returned so Page_Load can choose a branch.
			objParkingInfo=objParkingDB.GetParkingsInfo(nParkingID);
			lblHouseSquare.Text=objParkingInfo.dlArea.ToString();
			nParkingTypeID=objParkingInfo.nParkingTypeID;
			ParkingTypesDB objParkingTypeDB=new ParkingTypesDB();
			ParkingTypesDetail objParkingTypeInfo=new ParkingTypesDetail();
			objParkingTypeInfo=objParkingTypeDB.GetParkingTypesInfo(nParkingTypeID);
			if(objParkingTypeInfo!=null)
				lblHouseS.Text=objParkingTypeInfo.sParkingTypeName;
			lblHouseStatus.Text=objParkingInfo.sSaleStatusDesc;
			lblHousePrice.Text=objParkingInfo.dlTotalPrices.ToString();
			// The local names do not match their sources: sHouse holds the region name, sBuilding
			// the building name and sParkingCode the project name.
			sHouse=objParkingInfo.sRegionName;
			sBuilding=objParkingInfo.sBuildingName;
			sParkingCode=objParkingInfo.sProjectName;
			int nAllotTypeID=0;
			//for allot type to judge how do the code business rules
			ParkingsDB objParkingsDB=new ParkingsDB();
			ParkingsDetail objParkingsDetail=new ParkingsDetail();
			objParkingsDetail=objParkingsDB.GetParkingsInfo(nParkingID);
			nAllotTypeID=objParkingsDetail.nAllotTypeID;
			LnkHouseRoom.Text="";
			// The allot type decides how many lines the title shows. Type 1 shows the project and
			// spot code, 2 adds the region, and 3 adds the region and building. Any other value
			// leaves the title empty. The lines are separated with HTML line breaks.
			switch(nAllotTypeID)
			{
				case 1: 
					LnkHouseRoom.Text+=sParkingCode+"<BR>";
					LnkHouseRoom.Text+=(objParkingInfo.sparkingCode).ToString();
					break;
				case 2:
					LnkHouseRoom.Text+=sParkingCode+"<BR>";
					LnkHouseRoom.Text+=sHouse+"<BR>";
					LnkHouseRoom.Text+=(objParkingInfo.sparkingCode).ToString();
					break;
				case 3:
					LnkHouseRoom.Text+=sParkingCode+"<BR>";
					LnkHouseRoom.Text+=sHouse+"<BR>";
					LnkHouseRoom.Text+=sBuilding+"<BR>";
					LnkHouseRoom.Text+=(objParkingInfo.sparkingCode).ToString();
					break;
			}
			// The sale status is returned from the first record fetched, not from the second one
			// used for the allot type.
			return objParkingInfo.nSaleStatusID;
		}
		#endregion

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			// The event handlers, including Page_Load for Load, are attached before base.OnInit
			// runs.
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{    
			this.LnkCustomName.Click += new System.EventHandler(this.LnkCustomName_Click);
			this.lbtHouseEvent.Click += new System.EventHandler(this.lbtHouseEvent_Click);
			this.lnkEventSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.lnkEventSubmit_Click);
			this.ImgUnlock.Click += new System.Web.UI.ImageClickEventHandler(this.ImgUnlock_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		#region 设置特殊事件
		/// <summary>
		/// 特殊事件选择
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lnkEventSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string line="";
			string url="";

			// The placeholder item (-1) does nothing. Any other value must parse as an integer.
			if(int.Parse(ddlEspecialEvents.SelectedItem.Value)==-1)//如果为请选择
				return;
			// This is the page to return to once the chosen operation finishes.
			url="parking/Parkingspot.aspx?nParkingID="+nParkingID.ToString();

			switch(int.Parse(ddlEspecialEvents.SelectedItem.Value))
			{
				case 2://更名
					// Each level of nesting uses its own separator: "||" for ShowUrl's level and
					// "$$" for the page inside it. This keeps each level's parameters inside the
					// value of the level that encloses it.
					line="../../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=Parkingspot"+"||"+"ShowUrl="+"../Sales/Parking/ParkingRename.aspx?nParkingID="+nParkingID+"$$"+"nParkingContractID="+txtContractID.Text+"||ReturnUrl=../Sales/"+url;
					break;
				case 3://换车手续
					line="../../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=Parkingspot"+"||"+"ShowUrl="+"../Sales/Parking/ParkingChange.aspx?nParkingID="+nParkingID+"$$"+"nParkingContractID="+txtContractID.Text+"||ReturnUrl=../Sales/"+url;
					break;
				case 7://补充折扣协议
					line="../../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=Parkingspot"+"||"+"ShowUrl="+"../Sales/Parking/ParkingDiscount.aspx?nParkingID="+nParkingID+"$$"+"nParkingContractID="+txtContractID.Text+"||ReturnUrl=../Sales/"+url;
					break;
				case 8://退车位
					line="../../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=Parkingspot"+"||"+"ShowUrl="+"../Sales/Parking/ParkingWithdraw.aspx?nParkingID="+nParkingID+"$$"+"nParkingContractID="+txtContractID.Text+"||ReturnUrl=../Sales/"+url;
					break;
				case 10://内部认购换单位
					break;
				case 11://内部认购签署
					break;
				case 12://退车位
					line="../../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=Parkingspot"+"||"+"ShowUrl="+"../Sales/Parking/ParkingCancel.aspx?nParkingID="+nParkingID+"$$"+"nParkingContractID="+txtContractID.Text+"||ReturnUrl=../Sales/"+url;
					break;
			}	
			// Response.Redirect(string) ends the current response, so nothing after this line
			// runs.
			Response .Redirect (line);
		}
		#endregion
		
		#region 解锁事件
		private void ImgUnlock_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The lock record is addressed by the spot ID and product type 2, the same pair
			// Page_Load passes to rGetLockDetail, and it is written with status 1.
			ProductLockDetail ProductLockDetailObj=new ProductLockDetail();
			ProductLockDetailObj.nLockStatus=1;
			ProductLockDetailObj.nLockUserID=int.Parse(Session["nUserID"].ToString());
			ProductLockDetailObj.nProductID=nParkingID;
			ProductLockDetailObj.nProductType=2;
			ProductLockDetailObj.sLockReason="强制解锁";
			new ProcessMng().nUnLockProduct(ProductLockDetailObj);

			EventArgs args=new EventArgs();
			// The rows added during this request's earlier Page_Load are cleared, so calling
			// Page_Load again does not duplicate them.
			tblSaleProcess.Rows.Clear();
			Page_Load(this,args);
			// The special-event controls are enabled after the rebuild, whatever the rebuilt
			// branch set them to.
			lnkEventSubmit.Enabled=true;
			ddlEspecialEvents.Enabled=true;	
		}
		#endregion

		#region 调出时间历史

		/// <summary>
		/// 调出事件历史
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lbtHouseEvent_Click(object sender, System.EventArgs e)
		{
			string url="";			
			// The history page is opened for the spot ID that Page_Load read in this request.
			url="../Parking/ParkingEventHistory.aspx?nParkingID="+nParkingID.ToString();
			Response .Redirect (url);
		}
		#endregion

		/// <summary>
		/// Filled in Page_Load with the name of the house tied to the contract that the parking
		/// contract references.
		/// </summary>
		protected System.Web.UI.WebControls.Label LblRelationHouse;
		
		#region 合同客户
		/// <summary>
		/// 合同客户
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LnkCustomName_Click(object sender, System.EventArgs e)
		{
			string line="";
			string url="";
			string s="";

			string sFields="nCustomerID";
			string sColumn="nParkingContractID";
			string sCondition=" = "+nParkingContractID.ToString();	
			Parking2CustomerDetail[] aryParking2Customer;
			Parking2CustomerDB objParkingCustomerDB=new Parking2CustomerDB();
			// Fetches the nCustomerID of every customer linked to the current parking contract.
			// When nParkingContractID is 0, the query runs with that value.
			aryParking2Customer=objParkingCustomerDB.GetParking2CustomerInfo(sFields , sColumn , sCondition );
			int nItemsCount=0;
			int i=0;
			if(aryParking2Customer!=null)
			{
				nItemsCount=aryParking2Customer.Length;
				// Joins the IDs with commas and no trailing comma. For example, customers 12, 15
				// and 20 give "12,15,20".
				for(i=0;i<nItemsCount;i++)
				{
					s+=aryParking2Customer[i].nCustomerID.ToString();
					if(i<nItemsCount-1)
						s+=",";
				}
				url="Parkingspot.aspx?nParkingID="+nParkingID.ToString();
				// When no customers are found, this redirect is skipped and the page simply
				// renders again.
				line="../../include/WaitAndRedirect.aspx?ReturnUrl=OperatorMain.aspx?sPageCode=Parkingspot"+"||"+"ShowUrl="+"../CustomerInfo/PublicCustomerInfo.aspx?sCustomerIDs="+s+"||ReturnUrl=../Sales/Parking/"+url;
				Response .Redirect (line);
			}
		}
		#endregion
	}
}
