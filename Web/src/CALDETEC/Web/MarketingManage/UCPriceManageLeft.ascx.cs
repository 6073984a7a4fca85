/*
 * Left-hand control of the house price plan screens. The host page calls NavigateUrlInit to store
 * the building, plan and project IDs in text boxes and to point four links at related pages, and
 * the click handlers later read those IDs back with int.Parse. Two panels hold the secondary UI:
 * pnl1 lists the building's plans in a grid so the user can switch plans, and pnl2 asks for a name
 * before the current plan is saved with status 1. Applying a plan sets its status to 2 through
 * FixPricePlanMasterMng. When the request carries rReturn=1, the control is hosted by
 * HousePricePlan and asks that page to show or hide its frame as pnl1 opens and closes.
 */
using System;
using System.Web;
using System.Data;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;

namespace CALDETEC.Web.MarketingManage
{
	/// <summary>
	///		UCPriceManageLeft 的摘要说明。
	/// </summary>
	public abstract class UCPriceManageLeft : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.HyperLink hpl1;
		protected System.Web.UI.WebControls.HyperLink hpl2;
		protected System.Web.UI.WebControls.HyperLink hpl3;
		protected System.Web.UI.WebControls.ImageButton ibtPre;
		protected System.Web.UI.WebControls.ImageButton ibtApply;
		protected System.Web.UI.WebControls.ImageButton ibtOther;
		protected System.Web.UI.WebControls.ImageButton ibtSave;
		/// <summary>
		/// Holds the plan ID written by NavigateUrlInit. ibtApply_Click and ibtSubmit_Click parse
		/// it, so it must hold an integer before either button is used.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnFixPricePlanID;
		protected System.Web.UI.WebControls.Panel pnl1;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.DataGrid dgdHousePricePlan;
		protected System.Web.UI.WebControls.LinkButton lbtClose;
		/// <summary>
		/// Holds the building ID from NavigateUrlInit. ibtPre_Click and dgdHousePlanBind read it,
		/// and dgdHousePlanBind uses it as the filter for the plan grid.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnBuidingID;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		protected System.Web.UI.WebControls.HyperLink hpl4;
		/// <summary>
		/// Set to "1" in Page_Load when the query has rReturn=1, and kept with the control's state
		/// so later postbacks know whether to call ParentPage.HidedFram.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtrReturn;
		protected System.Web.UI.WebControls.Panel pnl2;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.TextBox txtsFixPriceName;
		protected System.Web.UI.WebControls.ImageButton ibtSubmit;
		protected System.Web.UI.WebControls.ImageButton ibtCancel;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvFixPricePlanName;
		protected System.Web.UI.WebControls.ValidationSummary vds1;

		/// <summary>
		/// Assigned only in Page_Load, and only when rReturn=1 is in the query. The handlers that
		/// call HidedFram rely on that same condition having held on the current request.
		/// </summary>
		public HousePricePlan ParentPage;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (Request.Params["rReturn"]!= null && Request.Params["rReturn"] == "1")
			{
				txtrReturn.Text = "1";
				// The cast requires the hosting page to be a HousePricePlan whenever rReturn=1 is
				// present; any other host throws InvalidCastException here.
				ParentPage = (HousePricePlan)Page;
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtPre.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPre_Click);
			this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.ibtApply.Click += new System.Web.UI.ImageClickEventHandler(this.ibtApply_Click);
			this.ibtOther.Click += new System.Web.UI.ImageClickEventHandler(this.ibtOther_Click);
			this.dgdHousePricePlan.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdHousePricePlan_PageIndexChanged);
			this.dgdHousePricePlan.SelectedIndexChanged += new System.EventHandler(this.dgdHousePricePlan_SelectedIndexChanged);
			this.lbtClose.Click += new System.EventHandler(this.lbtClose_Click);
			this.ibtSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSubmit_Click);
			this.ibtCancel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Must run before the buttons are used, since every handler reads the IDs back from these
		/// text boxes. Example: building 5 and plan 12 give hpl1
		/// "PriceCalculation.aspx?nBuildingID=5&amp;nFixPricePlanID=12". hpl4 reopens
		/// HousePricePlan with rReturn=1, so the control stays in hosted mode.
		/// </summary>
		public void NavigateUrlInit(int nBuildingID,int nFixPricePlanID, int nProjectID)
		{
			txtnFixPricePlanID.Text = nFixPricePlanID.ToString();
			txtnProjectID.Text= nProjectID.ToString();
			txtnBuidingID.Text = nBuildingID.ToString();

			hpl1.NavigateUrl = "PriceCalculation.aspx?nBuildingID=" + nBuildingID.ToString() + "&nFixPricePlanID=" + nFixPricePlanID.ToString();
			hpl2.NavigateUrl = "PriceProjectStat.aspx?nBuildingID=" + nBuildingID.ToString() + "&nFixPricePlanID=" + nFixPricePlanID.ToString();
			hpl3.NavigateUrl = "PriceBuildingStat.aspx?nBuildingID=" + nBuildingID.ToString() + "&nFixPricePlanID=" + nFixPricePlanID.ToString();
			hpl4.NavigateUrl = "HousePricePlan.aspx?rReturn=1&nBuildingID="+nBuildingID.ToString()+"&nFixPricePlanID="+nFixPricePlanID.ToString();

		}

		private void ibtPre_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nBuildingID = int.Parse(txtnBuidingID.Text);

			// The nested PriceManage address joins its parameters with "||" rather than "&", so
			// the outer query string treats the whole nested address as one ReturnUrl value.
			// sIsBack=1 travels along with the building ID.
			string url = "../Include/WaitAndRedirect.aspx?ReturnUrl=../MarketingManage/PriceManage.aspx?sIsBack=1||nBuildingID=" + nBuildingID.ToString()  ;
            Response.Redirect(url);
		}

		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Only opens the naming panel; the save itself happens in ibtSubmit_Click after a name
			// is entered.
			pnl2.Visible = true;
		}

		private void ibtApply_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nFixPricePlanID;

			nFixPricePlanID = int.Parse(txtnFixPricePlanID.Text);

			// Status written for an applied plan. ibtSubmit_Click writes 1 instead, and
			// dgdHousePlanBind lists every status except 0.
			int iActivityStatus = 2;

			// A plan ID of zero or less means no plan is loaded. In that case nothing is sent and
			// only the End log line is written.
			if (nFixPricePlanID >0)
			{

				CALDETEC.Common.Data.OperatorDetail recOperatorDetail = new CALDETEC.Common.Data.OperatorDetail();
				// Operator details come from session state. A missing session key makes ToString
				// throw before any log entry or business call.
				recOperatorDetail.nCompanyID =  int.Parse(Session["nCompanyID"].ToString());
				recOperatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
				recOperatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
				recOperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString();

				int nK;
				//记操作日志:调用之前
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（房价定价方案页面层）","应用当前方案：","*****************************Start");
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（房价定价方案页面层）","nAdjustPartOfProductPrice()应用当前方案入口参数：","nFixPricePlanID="+nFixPricePlanID.ToString());


				// Any exception from the business call becomes the code -31601, so it passes
				// through the same error lookup as a negative return value.
				try
				{
					//调用业务规则层函数方法
					nK = new BusinessRules.FixPricePlanMasterMng().nModifyFixPricePlanStatus(nFixPricePlanID,iActivityStatus,recOperatorDetail);
				}
				catch
				{
					//捕捉返回信息
					nK = -31601;
				}
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（房价定价方案页面层）","nAdjustPartOfProductPrice()应用当前方案返回参数：","nReturnResult="+nK.ToString());

				//判断错误
				if (nK<0)
				{
					// A negative code is looked up in the error table and shown as a browser
					// alert. Returning below skips the End log line.
					ErrorInformationsDetail eriErrorInformationsDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nK);
					string sHehe;
					sHehe =  "<script language= javascript>alert('操作数据库错误：" + eriErrorInformationsDetail.sErrorDescription + "');</script>";
					Response.Write(sHehe);
					return;
				}
				string sHehe1;
				sHehe1 =  "<script language= javascript>alert('应用当前方案保存成功！');</script>";
				Response.Write(sHehe1);

			}
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（房价定价方案页面层）","应用当前方案：","*****************************End");
		}

		private void ibtOther_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The grid is bound each time the panel opens, so it shows the current plans for the
			// stored building.
			pnl1.Visible = true;
			dgdHousePlanBind();
			// In hosted mode the parent page is told to change its frame while the list is open;
			// lbtClose_Click and a grid selection reverse this with true.
			if (txtrReturn.Text =="1")
				ParentPage.HidedFram(false);
		}

		private void lbtClose_Click(object sender, System.EventArgs e)
		{
			pnl1.Visible = false;
			if (txtrReturn.Text =="1")
				ParentPage.HidedFram(true);
		}
		private void dgdHousePricePlan_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The grid has to be rebound for the new page index to take effect.
			dgdHousePricePlan.CurrentPageIndex = e.NewPageIndex; 
			dgdHousePlanBind();
		}
		
		private void dgdHousePlanBind()
		{
			int nProjectID;
			int nBuildingID;
			nProjectID = int.Parse(txtnProjectID.Text);
			nBuildingID = int.Parse(txtnBuidingID.Text);
			// Selects all fields ("*") of the plans whose nAllotEntityID equals the building ID
			// and whose nActivityStatus is not 0. Each condition value carries its own operator;
			// building 5, for example, gives "=5".
			string[] sFieldNameArray = new string[1];
			sFieldNameArray[0] = "*";
			string[] sConditionNameArray=new string[2];
			string[] sConditionValueArray=new string[2];
			sConditionNameArray[0]="nAllotEntityID";
			sConditionValueArray[0]="=" + nBuildingID.ToString();
			sConditionNameArray[1]="nActivityStatus";
			sConditionValueArray[1]="<>0";

			//记操作日志
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（价格管理页面层）","取房价表方案数据dgdFixPricePlanBind()：","&&&&&&&&&&&&&&&&&&&&&&&&Start");
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（价格管理页面层）","GetFixPricePlanInfo()取房价表方案入口参数字段名称：",sFieldNameArray);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（价格管理页面层）","GetFixPricePlanInfo()取房价表方案入口参数条件名称：",sConditionNameArray);
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（价格管理页面层）","GetFixPricePlanInfo()取房价表方案入口参数条件值：",sConditionValueArray);

			//调用数据访问层函数方法
			FixPricePlanMasterDetail[] fpmFixPricePlanMasterDetail  =
				new DataAccess.FixPricePlanMasterDB().GetFixPricePlanMasterInfo(sFieldNameArray,sConditionNameArray,sConditionValueArray);

			//记操作日志
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理(价格管理页面层)","GetFixPricePlanInfo()取房价表方案返回参数：",fpmFixPricePlanMasterDetail,typeof(CALDETEC.Common.Data.FixPricePlanMasterDetail));


			//把对象数组转换为数据表

			DataTable dtDataTable = ArraryToDataTable.rConvertArraryToDataTable(fpmFixPricePlanMasterDetail,typeof(CALDETEC.Common.Data.FixPricePlanMasterDetail));
			//绑定
			dgdHousePricePlan.DataSource = dtDataTable;
			dgdHousePricePlan.DataBind();	
			//记操作日志
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（价格管理页面层）","取房价表方案数据dgdFixPricePlanBind()：","&&&&&&&&&&&&&&&&&&&&&&&&End");
		}

		private void dgdHousePricePlan_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			// Cell 0 must hold the plan ID and cell 1 the building ID, so the grid's column order
			// is part of this contract. Non-numeric cell text throws.
			int nFixPricePlanID = int.Parse(dgdHousePricePlan.SelectedItem.Cells[0].Text);
			int nBuildingID = int.Parse(dgdHousePricePlan.SelectedItem.Cells[1].Text);
			pnl1.Visible = false;
			if (txtrReturn.Text =="1")
				ParentPage.HidedFram(true);
			// Reloads HousePricePlan with rReturn=1 for the chosen plan, so the new page also
			// opens in hosted mode.
			string url = "HousePricePlan.aspx?rReturn=1&nBuildingID="+nBuildingID.ToString()+"&nFixPricePlanID="+nFixPricePlanID.ToString();
			Response.Redirect(url);		  

		}

		private void ibtCancel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			pnl2.Visible = false;
		}

		private void ibtSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nFixPricePlanID;
			// The name comes from txtsFixPriceName, which rfvFixPricePlanName marks as required.
			string sFixPricePlanName = txtsFixPriceName.Text;
			nFixPricePlanID = int.Parse(txtnFixPricePlanID.Text);
			int nActivityStatus =1;			

			if (nFixPricePlanID >0)
			{
				// The stored record is loaded first, so fields not overwritten below keep their
				// saved values in the update.
				FixPricePlanMasterDetail fpmfixPricePlanMasterDetail =  new FixPricePlanMasterDB().GetFixPricePlanMasterInfo(nFixPricePlanID);

				fpmfixPricePlanMasterDetail.nFixPricePlanMasterID = nFixPricePlanID;
				fpmfixPricePlanMasterDetail.sFixPricePlanMasterName = sFixPricePlanName;
				fpmfixPricePlanMasterDetail.nUserID =int.Parse(Session["nUserID"].ToString());
				// Status 1 is written here, in contrast to the 2 set by ibtApply_Click.
				fpmfixPricePlanMasterDetail.nActivityStatus =  nActivityStatus;

				CALDETEC.Common.Data.OperatorDetail recOperatorDetail = new CALDETEC.Common.Data.OperatorDetail();
				recOperatorDetail.nCompanyID =  int.Parse(Session["nCompanyID"].ToString());
				recOperatorDetail.nOperatorID = int.Parse(Session["nUserID"].ToString());
				recOperatorDetail.nProjectID = int.Parse(Session["nProjectID"].ToString());
				recOperatorDetail.sOperatorCode = Session["sOperatorCode"].ToString();


				int nK;
				//记操作日志:调用之前
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（房价定价方案页面层）","保存为现行房间定价方案：","*****************************Start");
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（房价定价方案页面层）","nAdjustPartOfProductPrice()保存为现行房间定价方案入口参数：",fpmfixPricePlanMasterDetail,typeof(CALDETEC.Common.Data.FixPricePlanMasterDetail));


				// As in ibtApply_Click, an exception becomes -31601 and is reported through the
				// error lookup.
				try
				{
					//调用业务规则层函数方法
					nK = new BusinessRules.FixPricePlanMasterMng().nUpdateFixPricePlanMaster(fpmfixPricePlanMasterDetail,recOperatorDetail);
				}
				catch
				{
					//捕捉返回信息
					nK = -31601;
				}
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（房价定价方案页面层）","nAdjustPartOfProductPrice()保存为现行房间定价方案返回参数：","nReturnResult="+nK.ToString());

				//判断错误
				if (nK<0)
				{

					ErrorInformationsDetail eriErrorInformationsDetail = new ErrorInformationsDB().GetErrorInformationsInfo(nK);
					string sHehe;
					sHehe =  "<script language= javascript>alert('操作数据库错误：" + eriErrorInformationsDetail.sErrorDescription + "');</script>";
					Response.Write(sHehe);
					return;
				}
				// The naming panel closes only on success; after an error alert it stays open.
				pnl2.Visible = false;


			}
			CALDETEC.Common.Debug.TraceDebug.nWriteLog(3,"营销管理（房价定价方案页面层）","保存为现行房间定价方案：","*****************************End");
		}

	}
}
