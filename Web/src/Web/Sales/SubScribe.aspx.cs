/*
 * Drives signing a subscription on a house. The first GET locks the house for the current user and
 * fills the form from the house's active contract and its sale process. Once that process is
 * complete, it also shows the saved subscription number. House, contract and process IDs come from
 * the query string and are kept in hidden text boxes, so the postback handlers can read them
 * later. Saving writes the contract and process, updates house status and the agency payment list,
 * then releases the lock. Closing only releases the lock, and both end by redirecting to
 * Velvaria.aspx for the same house.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;
using CALDETEC.Web;
using CALDETEC.Web.usercontrol;
namespace Web.Sales
{
	public class SubScribe : CALDETEC.Web.PageBase
	{
		#region 
		protected System.Web.UI.WebControls.TextBox		TxtMoney;
	
		protected HouseResource              myUCHouse;
		protected CustomerListInfomation	myH2C;		

		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected string strReturnUrl;
		protected System.Web.UI.WebControls.Image Image2;
		

		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.RangeValidator rgvDate1;
		
		

		#endregion

		#region 界面控件声明
		//收款单编号
		protected System.Web.UI.WebControls.Label lblContractCode;
		//临时收款单编号
		protected System.Web.UI.WebControls.TextBox TxtContractCode;
	
		
		protected System.Web.UI.WebControls.Label lblDemo;
		protected System.Web.UI.WebControls.Label lblSaleDate;
		protected System.Web.UI.WebControls.TextBox TxtSaleDate;
		
		protected System.Web.UI.WebControls.Label LblUserName;
		protected System.Web.UI.WebControls.TextBox txtUserName;
		//系统参数，不可用户输入
		protected System.Web.UI.WebControls.TextBox txtHouseID;
		/// <summary>
		/// The house, contract and process IDs are copied here from the query once, and every
		/// handler parses them back with int.Parse, so an empty box makes that handler throw a
		/// FormatException.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtContractID;
		protected System.Web.UI.WebControls.TextBox txtProcessID;

		
		//		收款操作
		protected System.Web.UI.WebControls.ImageButton ImgClose;
		protected System.Web.UI.WebControls.ImageButton ImgBtn;
		protected System.Web.UI.WebControls.TextBox txtDemo;
		protected System.Web.UI.WebControls.ImageButton imgbtnTempPrint;
		protected System.Web.UI.WebControls.ImageButton imgbtnSubscribePrint;
		protected System.Web.UI.WebControls.DropDownList ddlOperator;
		#endregion

		#region 全局变量
		/// <summary>
		/// A new page instance serves each request, so every handler reloads this from Session
		/// before using it.
		/// </summary>
		int nUserID;

		#endregion
		#region 页面加载
		/// <summary>
		/// 锁定房间并显示认购信息
		/// </summary>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on the first GET only; on postbacks the controls keep their values and the
			// click handlers do the work.
			if (!IsPostBack)
			{
				if(Request.Params["nProcessID"]!=null)
					txtProcessID.Text=Request.Params["nProcessID"];

				// Without nHouseID the page stops here, with no lock taken and the form left
				// empty.
				if(Request.Params["nHouseID"]!=null)
					txtHouseID.Text=Request.Params["nHouseID"];
				else
					return;

				// Only nHouseID is checked; the contract and process IDs are parsed later without
				// a check, so the query must carry both whenever nHouseID is present.
				if(Request.Params["nContractID"]!=null)
					txtContractID.Text=Request.Params["nContractID"];
				
				strReturnUrl="";
				if(Request.Params["ReturnUrl"]!=null)
					strReturnUrl=Request.Params["ReturnUrl"];

				//增加锁定功能			
				nUserID = Int32.Parse(Session["nUserID"].ToString());
				// Status 0 with product type 1 asks ProcessMng to lock this house for the current
				// user; the save and close handlers send the same detail with status 1 to unlock
				// it.
				CALDETEC.Common.Data.ProductLockDetail productLockDetail	=	new	CALDETEC.Common.Data.ProductLockDetail();
				productLockDetail.nLockStatus=0;
				productLockDetail.nLockUserID=nUserID;
				productLockDetail.nProductID=int.Parse(txtHouseID.Text);
				productLockDetail.nProductType=1;
				productLockDetail.sLockReason="签定认购书";
			
			
				ProcessMng objProcessMng  = new ProcessMng();
				int nResult = objProcessMng.nLockProduct(productLockDetail);
				// A negative result means the lock was not granted; Response.Redirect ends the
				// request, so the form is never filled.
				if(nResult<0)
				{
					Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+txtHouseID.Text);
				}
				//end	

				
				string [] strSelectFields={"*"};
				// Conditions pair with fields by index: for house 25 this asks for contracts with
				// nHouseID = 25 and nActivityStatus = 1.
				string [] strTabFields={"nHouseID","nActivityStatus"};
				string [] strConFields={" = "+txtHouseID.Text,
										" = 1" };
				//给业务员下拉列表框赋值
				ddlOperatorBind(nGetProjectID());
				//系统日期
				TxtSaleDate.Text =System.DateTime.Today.ToShortDateString();

				ContractsDB myContracts=new ContractsDB();

				//根据合同编号取得合同内容，并赋值
				ContractsDetail[] objContractsDetail=myContracts.GetContractsInfo(strSelectFields,strTabFields,strConFields);
				// Only the first returned contract feeds the remark and the salesperson; the
				// operator list is bound above, before this point, so ddlSelected has items to
				// match.
				if(objContractsDetail!=null)
				{
					//根据Contractid获取付款期、付款次数、付款方式(显示应付款信息)
					ContractPaymentDetail objContractPaymentDetail=new CALDETEC.DataAccess.FinancialDB().rStatContractPayment(int.Parse(txtContractID.Text),1);

					txtDemo.Text=objContractsDetail[0].sSpecialReason;
					ddlSelected(ddlOperator,objContractsDetail[0].sSales);//业务员
					TxtSaleDate.Text=System.DateTime.Today.ToShortDateString();//签约日期
				}

				ContractsDB objContracts=new ContractsDB();
				ProcessDB objProcess=new ProcessDB();
				ContractsDetail myContractsDetail=objContracts.GetContractsInfo(int.Parse(txtContractID.Text));
				ProcessEntryDetail myProcessEntryDetail=objProcess.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
				// If the process is already complete, the subscription was signed earlier, so the
				// stored finish date replaces today's date and the saved subscription number is
				// shown.
				if(myProcessEntryDetail.nCompleteStatus==1)
				{
					TxtSaleDate.Text=myProcessEntryDetail.dtFinishTime.ToShortDateString(); 
					TxtContractCode.Text=myContractsDetail.sSubscribeNo;
					ImgBtn.ImageUrl="../Images/finan-25.gif";
				}
			}
		}
		#endregion

		/// <summary>
		/// 构建消息处理系统
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN：该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			// RSMS消息处理系统

			CALDETEC_PageInit(this);
		}
		
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			

			this.ImgBtn.Click += new System.Web.UI.ImageClickEventHandler(this.BtnAdd_Click);
			this.ImgClose.Click += new System.Web.UI.ImageClickEventHandler(this.ImgClose_Click);
			this.imgbtnTempPrint.Click += new System.Web.UI.ImageClickEventHandler(this.imgbtnTempPrint_Click);
			this.imgbtnSubscribePrint.Click += new System.Web.UI.ImageClickEventHandler(this.imgbtnSubscribePrint_Click);
			this.Load += new System.EventHandler (this.Page_Load);

		}
		#endregion
		#region --2005.10.21定制功能--房间楼盘详细信息、客户详细信息、单据打印

		#region --签约操作
		/// <summary>
		/// Saves in order: the contract, then the sale process marked complete with the operator
		/// built from Session, then the house status by contract ID, then the agency payment list.
		/// </summary>
		private void BtnAdd_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//更新签约信息,更新签约过程中日期时间,添加签约操作员信息
			OperatorDetail myOperator=new OperatorDetail();
			myOperator.dtOperatorDate=System.DateTime.Today;
			myOperator.nCompanyID=int.Parse(Session["nCompanyID"].ToString());
			myOperator.nOperatorID=int.Parse(Session["nUserID"].ToString());
			myOperator.nProjectID=int.Parse(Session["nProjectID"].ToString());
			
			//签约过程



			ContractsDB myContracts=new ContractsDB();
			ProcessDB myProcess=new ProcessDB();
			ContractsDetail myContractsDetail=myContracts.GetContractsInfo(int.Parse(txtContractID.Text));
			ProcessEntryDetail myProcessEntryDetail=myProcess.GetSaleProcessesInfo(int.Parse(txtProcessID.Text));
			myContractsDetail.sSubscribeNo=TxtContractCode.Text;
			// Parsed with the current culture, the same culture ToShortDateString used to fill the
			// box; text that does not parse throws before anything is saved.
			myContractsDetail.dtSalesTime=System.DateTime.Parse(TxtSaleDate.Text);	
			myContractsDetail.sSpecialReason=txtDemo.Text;
			myContracts.nUpdateContracts(myContractsDetail);
			myProcessEntryDetail.dtFinishTime=System.DateTime.Parse(TxtSaleDate.Text);
			myProcessEntryDetail.nCompleteStatus=1;
			ProcessMng myProcessMng=new ProcessMng();
			myProcessMng.nUpdateSalesProcess(myProcessEntryDetail,myOperator);

			//修改房间状态
			HousesDB myHouses=new HousesDB();
			myHouses.nModifyStatusByContract(int.Parse(txtContractID.Text));
			//代收费清单
			string FilePath="";
			// Failures here are only logged, so the unlock and redirect below still run. The XML
			// file is named after the user ID one folder up, e.g. ../42.xml for user 42.
			try
			{
			FilePath=Server.MapPath("../"+nGetUserID()+".xml");
			new FundTypesMng().nUpdateAgencyPaymentList(nGetUserID(),int.Parse(txtContractID.Text),FilePath,nGetProjectID());//2005.11.14
			}
			catch(Exception ex)
			{
				TraceDebug.nWriteLog(1,"更改代收费清单:界面层","BtnAdd_Click",ex.Message);
			}

			nUserID = Int32.Parse(Session["nUserID"].ToString());
			CALDETEC.Common.Data.ProductLockDetail productLockDetail	=	new	CALDETEC.Common.Data.ProductLockDetail();
			// Same detail as the lock in Page_Load but with status 1, passed to nUnLockProduct to
			// release the house.
			productLockDetail.nLockStatus=1;
			productLockDetail.nLockUserID=nUserID;
			productLockDetail.nProductID=int.Parse(txtHouseID.Text);
			productLockDetail.nProductType=1;
			productLockDetail.sLockReason="签定认购书";
			
			
			ProcessMng objProcessMng  = new ProcessMng();
			int nResult = objProcessMng.nUnLockProduct(productLockDetail);
			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+txtHouseID.Text);
		}
		#endregion

		/// <summary>
		/// Cancels without saving: releases the lock taken in Page_Load and returns to the same
		/// page a save does.
		/// </summary>
		private void ImgClose_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			nUserID = Int32.Parse(Session["nUserID"].ToString());
			CALDETEC.Common.Data.ProductLockDetail productLockDetail	=	new	CALDETEC.Common.Data.ProductLockDetail();
			productLockDetail.nLockStatus=1;
			productLockDetail.nLockUserID=nUserID;
			productLockDetail.nProductID=int.Parse(txtHouseID.Text);
			productLockDetail.nProductType=1;
			productLockDetail.sLockReason="签定认购书";
			
			
			ProcessMng objProcessMng  = new ProcessMng();
			int nResult = objProcessMng.nUnLockProduct(productLockDetail);
			Response.Redirect("../include/waitandredirect.aspx?ReturnUrl=waitandredirect.aspx?ReturnUrl=../Sales/Velvaria.aspx?nHouseID="+txtHouseID.Text);


		}
		#endregion

		#region --打印操作

		/// <summary>
		/// Writes a script block into the response that opens the document preview in a window
		/// named printView, with the contract ID URL-encoded.
		/// </summary>
		private void imgbtnTempPrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string scrip = "<script language='JavaScript'>";
			
			scrip +=	"	window.open ('../StatisticReport/PrintTemplate/DocPreview.aspx?nDocumentID="+HttpUtility.UrlEncode(txtContractID.Text)+"&nProjectID="+nGetProjectID().ToString()+"&nPageNum=1&nDocumentType=1939&nDataObjectID=3', 'printView') </script>";
			
			Response.Write(scrip);
		}

		/// <summary>
		/// Differs from imgbtnTempPrint_Click only in nDocumentType; both open the same printView
		/// window.
		/// </summary>
		private void imgbtnSubscribePrint_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{

			string scrip = "<script language='JavaScript'>";
			
			scrip +=	"	window.open ('../StatisticReport/PrintTemplate/DocPreview.aspx?nDocumentID="+HttpUtility.UrlEncode(txtContractID.Text)+"&nProjectID="+nGetProjectID().ToString()+"&nPageNum=1&nDocumentType=1938&nDataObjectID=3', 'printView') </script>";
			Response.Write(scrip);
		}

		#endregion

		#region --分销员
		/// <summary>
		/// Binds the users of the given project with nSystemRole = 1 and selects the first one.
		/// With no users, the list stays unbound; the method always returns 0.
		/// </summary>
		private int ddlOperatorBind(int nProjectID)
		{
			string[] strSelectFields={"nUserID","sUserName"};
			string[] strTabFields={"nProjectID","nSystemRole"};
			string[] strConFields={"="+nProjectID.ToString(),
									  "=1"};
			Role2UserDB objUser=new Role2UserDB();
			UserAndRoleDetail[] objUserDetail = objUser.rGetUserRole(strSelectFields,  strTabFields, strConFields);
			System.Data.DataTable objDataTable = new System.Data.DataTable();
			if(objUserDetail!=null && objUserDetail.Length>0)
			{
				objDataTable = ArraryToDataTable.rConvertArraryToDataTable(objUserDetail , typeof(UserAndRoleDetail));
			
				ddlOperator.DataSource = objDataTable;
				ddlOperator.DataBind();
				ddlOperator.SelectedIndex=0;
			}
			return 0;
		}
		/// <summary>
		/// Selects the first item whose display text equals ID; an empty ID or no match leaves the
		/// selection as it was. SelectedIndex is cleared first because a DropDownList with two
		/// selected items throws when rendered.
		/// </summary>
		private void ddlSelected(DropDownList ddlObject, string ID)
		{
			if(ID!="")
			{
				for(int i=0;i<ddlObject.Items.Count;i++)
					if(ID==ddlObject.Items[i].Text.ToString())
					{
						ddlObject.SelectedIndex=-1;
						ddlObject.Items[i].Selected=true;
						break;
					}
			}
		}
		#endregion

	}
}
