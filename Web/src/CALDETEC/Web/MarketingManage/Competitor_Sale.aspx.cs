/*
 * Shows and edits the sale section of one competitor building record: permits, opening time,
 * prices and price policy, sales schedule, mortgage terms and discounts. It follows the same flow
 * as the whole-project page: the first request stores the IDs in text boxes and loads and locks a
 * record whose ID is above zero; Edit unlocks; Cancel reloads and relocks; and Save re-reads the
 * record, overwrites only this page's fields and writes it back. A successful save reloads this
 * page with nReturnStatus=6, and a failure alerts the description stored for the result code.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace CALDETEC.Web.MarketingManage
{
	/// <summary>
	/// 竞争者销售.
	/// </summary>
	public class Competitor_Sale : PageBase
	{
		//保存状态
		protected System.Web.UI.WebControls.TextBox txtSaveStatus;
		//客户ID
		protected System.Web.UI.WebControls.TextBox txtnCustomerID;
		//公司ID
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		//项目ID
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		//预售证
		protected System.Web.UI.WebControls.TextBox txtCertificateCondition;
		//现售证
		protected System.Web.UI.WebControls.TextBox txtSalingCondition;
		//开盘时间与房号
		protected System.Web.UI.WebControls.TextBox txtSaleTime;
		//最近开盘价格
		protected System.Web.UI.WebControls.TextBox txtSalePrice;
		//开盘时间
		protected System.Web.UI.WebControls.TextBox txtBeginSaleDate;
		//开盘价格
		protected System.Web.UI.WebControls.TextBox txtBeginSalePrice;
		//开盘价格数据来源及价格策略
		protected System.Web.UI.WebControls.TextBox txtBeginSalePolicy;
		//当前价格
		protected System.Web.UI.WebControls.TextBox txtCurrentSalePrice;
		//销售进度表
		protected System.Web.UI.WebControls.TextBox txtSaleSchedule;
		//按揭成数
		protected System.Web.UI.WebControls.TextBox txtMortgageCondition;
		//优惠
		protected System.Web.UI.WebControls.TextBox txtDiscount;
		//价格构成
		protected System.Web.UI.WebControls.TextBox txtPriceAnalyse;
		//pnlSale
		protected System.Web.UI.WebControls.Panel pnlSale;
		//竞争者ID
		protected System.Web.UI.WebControls.TextBox txtnObjectID;
		/// <summary>
		/// Button strip user control whose Save, Cancel and Update clicks are wired in OnInit.
		/// </summary>
		protected System.Web.UI.UserControl myUCButtonList;

		/// <summary>
		/// Setup runs on the first request only, so postbacks keep the values posted back in the
		/// text boxes.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页的用户代码
			if(!Page.IsPostBack)
			{	
				//接受传过来的ID
				GetAndSetParameter();
				//初始化按钮
				((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ChangeImgUrl();
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Runs on every request so the three button clicks are subscribed before postback events
		/// are raised.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
			//注册一下按钮点击事件到自己的事件处理中
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtSave.Click+=new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtCancel.Click+=new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtUpdate.Click+=new System.Web.UI.ImageClickEventHandler(this.ibtUpdate_Click);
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

		//接受传过来的ID
		private void GetAndSetParameter()
		{
			// Each ID comes from the request when present, otherwise from the page base;
			// non-numeric values make int.Parse throw.
			int intnCompanyID,intnProjectID;
			//参数不是空则获得传过来的参数，否则获得地址栏里传入的参数
			if(Request.Params["nCompanyID"] != null)
				intnCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else
				intnCompanyID = nGetCompanyID();
			//公司ID
			txtnCompanyID.Text = intnCompanyID.ToString();
            
			//同上
			if(Request.Params["nProjectID"] != null)
				intnProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			else
				intnProjectID = nGetProjectID();
			//项目ID
			txtnProjectID.Text = intnProjectID.ToString();
            
			int intObjectID;
			// No nObjectID means 0: nothing is loaded and the form stays blank and editable.
			if(Request.Params["nObjectID"] != null)
				intObjectID = int.Parse(Request.Params["nObjectID"].ToString());
			else
				intObjectID = 0;
			//竞争者ID
			txtnObjectID.Text = intObjectID.ToString();
			
			// Loads the record and disables the text boxes and drop-down lists directly inside
			// pnlSale.
			if(intObjectID > 0)
			{
				DataRefresh();	
				LockmyUC(false);
			}
		}

		/// <summary>
		/// 刷新数据.
		/// </summary>
		public void DataRefresh()
		{
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListUpdate();

			// The IDs are read from the text boxes so the Cancel postback can reuse this method.
			int intObjectID = int.Parse(txtnObjectID.Text);
			int intnCompanyID = int.Parse(txtnCompanyID.Text);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(0,"竞争楼盘（页面层）","DataRefresh()",
				"nObjectID="+intObjectID.ToString());

			// A null result leaves the controls unchanged.
			CALDETEC.Common.Data.CompetitorBuildingDetail objCompetitorBuilding = new CALDETEC.DataAccess.CompetitorBuildingDB().GetCompetitorBuildingInfo(intObjectID);
			if(objCompetitorBuilding != null)
			{
				txtCertificateCondition.Text = objCompetitorBuilding.sCertificateCondition;
				txtSalingCondition.Text = objCompetitorBuilding.sSalingCondition;
				txtSalePrice.Text = objCompetitorBuilding.sSalePrice;
				txtBeginSalePrice.Text = objCompetitorBuilding.sBeginSalePrice;
				txtBeginSalePolicy.Text = objCompetitorBuilding.sBeginSalePolicy;
				txtCurrentSalePrice.Text = objCompetitorBuilding.sCurrentSalePrice;
				txtSaleSchedule.Text = objCompetitorBuilding.sSaleSchedule;
				txtMortgageCondition.Text = objCompetitorBuilding.sMortgageCondition;
				txtDiscount.Text = objCompetitorBuilding.sDiscount;
				txtPriceAnalyse.Text = objCompetitorBuilding.sPriceAnalyse;
				txtSaleTime.Text = objCompetitorBuilding.sSaleTime;
				// The only non-text field; it is shown in the short date form of the current
				// culture.
				txtBeginSaleDate.Text = objCompetitorBuilding.dtBeginSaleDate.ToShortDateString();
			}
		}

		private void ddlSelected(System.Web.UI.WebControls.DropDownList ddlObject, string ID )
		{
			if(ID != "")
			{
				for(int i=0;i<ddlObject.Items.Count;i++)
				{
					if(ID == ddlObject.Items[i].Value.ToString())
					{
						ddlObject.SelectedIndex =-1;
						ddlObject.Items[i].Selected = true;
						break;
					}

				}
			}
		}

		//控制显示项目UC是否可以编辑，传入True的时候可以输入或选择，传入FALSE相反
		public void LockmyUC(bool bEnable)
		{
			// Visits direct children of pnlSale only, matched by exact class name.
			foreach( System.Web.UI.Control objControl in this.pnlSale.Controls )
			{
				if(objControl.GetType().Name == "TextBox")
					((System.Web.UI.WebControls.TextBox)objControl).Enabled = bEnable;
				else if(objControl.GetType().Name == "DropDownList")
					((System.Web.UI.WebControls.DropDownList)objControl).Enabled = bEnable;
			}
		}
		/////////////////保存方法///////////////////
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Update();
		}
		///////////////修改方法////////////////////
		private void ibtUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Unlocks the panel and switches the buttons to save and cancel without reloading.
			LockmyUC(true);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListSaveAndCancel();
		}
		////////////////放弃方法/////////////////////
		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Reloading from the database drops whatever was typed before the panel is locked
			// again.
			DataRefresh();
			LockmyUC(false);
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListUpdate();
		}
		//////////////////////////////////////////
		private void Update()
		{ 
			int intObjectID = int.Parse(txtnObjectID.Text);
			
			//修改默认值
			CALDETEC.Common.Data.CompetitorBuildingDetail objCompetitorBuilding 
				= new CALDETEC.DataAccess.CompetitorBuildingDB().GetCompetitorBuildingInfo(intObjectID);
			// The stored record is fetched first so fields from the other competitor pages are
			// written back unchanged; a null result saves nothing and only resets the button list.
			if(objCompetitorBuilding != null)
			{
				// Text fields are copied exactly as typed.
				objCompetitorBuilding.sCertificateCondition = txtCertificateCondition.Text;
				objCompetitorBuilding.sSalingCondition = txtSalingCondition.Text;
				objCompetitorBuilding.sSaleTime = txtSaleTime.Text;
				objCompetitorBuilding.sSalePrice = txtSalePrice.Text;
				objCompetitorBuilding.sBeginSalePrice = txtBeginSalePrice.Text;
				objCompetitorBuilding.sBeginSalePolicy = txtBeginSalePolicy.Text;
				objCompetitorBuilding.sCurrentSalePrice = txtCurrentSalePrice.Text;
				objCompetitorBuilding.sSaleSchedule = txtSaleSchedule.Text;
				objCompetitorBuilding.sMortgageCondition = txtMortgageCondition.Text;
				objCompetitorBuilding.sDiscount = txtDiscount.Text;
				objCompetitorBuilding.sPriceAnalyse = txtPriceAnalyse.Text;
				// The opening date is replaced only when IfStrtoDateTime accepts the text; an
				// empty box or text such as abc keeps the stored date, so clearing the box does
				// not clear the date.
				if(new CALDETEC.Web.Toolkit.CheckData().IfStrtoDateTime(txtBeginSaleDate.Text))
					objCompetitorBuilding.dtBeginSaleDate = DateTime.Parse(txtBeginSaleDate.Text);
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"竞争楼盘（ 页面层 ）","Update()更新数据入口参数0："
					,objCompetitorBuilding,typeof(CALDETEC.Common.Data.CompetitorBuildingDetail));

				int nUpdateResult = 0;
				try
				{
					// An exception is mapped to the fixed code -31602 and reported like any
					// nonzero return.
					nUpdateResult = new CALDETEC.DataAccess.CompetitorBuildingDB().nUpdateCompetitorBuilding(objCompetitorBuilding);
				}
				catch//在失败的时候会自动弹出警告框，所以这里需要抛出异常才能正常执行
				{
					nUpdateResult = -31602;
				}
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"竞争楼盘（页面层 ）","Update()更新数据f返回参数1：",
					nUpdateResult.ToString());

				// Success reloads this page, for example
				// Competitor_Sale.aspx?nCompanyID=3&nProjectID=5&nObjectID=12&nReturnStatus=6.
				// Response.Redirect ends the response, so the final ibtListUpdate call is skipped
				// and the first-load path relocks the saved values.
				if(nUpdateResult == 0)
				{
					string sCompanyID = txtnCompanyID.Text;
					string sProgectID = txtnProjectID.Text;
					string strUpdateUrl = "Competitor_Sale.aspx?nCompanyID="+sCompanyID+"&nProjectID="+sProgectID+"&nObjectID="+intObjectID+"&nReturnStatus=6";
					Response.Redirect(strUpdateUrl);
				}
				else
				{
					// Alerts the stored description for the code; if the lookup throws or returns
					// null, the catch shows a fixed message.
					try
					{
						CALDETEC.Common.Data.ErrorInformationsDetail objErr 
							= new CALDETEC.DataAccess.ErrorInformationsDB().GetErrorInformationsInfo(nUpdateResult);
						string strMessageInfor = "<script language= javascript>alert('操作数据库错误："+objErr.sErrorDescription+"');</script>";
						Response.Write(strMessageInfor);
					}
					catch
					{
						string strMessage = "<script language= javascript>alert('调用GetErrorInformationsInfo()更新信息错误!');</script>";
						Response.Write(strMessage);
					}	
				}
			}
			((CALDETEC.Web.Include.UCButtonList)myUCButtonList).ibtListUpdate();
		}
	}
}
