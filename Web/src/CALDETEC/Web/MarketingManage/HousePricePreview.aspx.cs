/*
 * Shows a paged grid of fixed-price rows for the building chosen in the UCHouseSelect control, and
 * lets the user save a pricing-plan text against a temp node number. On the first load, the
 * company, project and nTempNo values come from the query string or the session and are stored in
 * hidden text boxes, which later postbacks read instead of the request. Initial load, paging and
 * the Go button all read the picker through GetValue, copy its IDs into a ProductBaseDetail and
 * rebind the grid. A successful save sets a session flag that hides the save button.
 */
namespace CALDETEC.Web.MarketingManage
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using CALDETEC.Common.Constant;
	using CALDETEC.Common.Data;
	using CALDETEC.Common.Debug;
	using CALDETEC.Common;
	using CALDETEC.DataAccess;
	using CALDETEC.BusinessRules;
	using System.Web.UI;
	/// <summary>
	/// HousePricePreview 的摘要说明。
	/// </summary>
	public class HousePricePreview : PageBase
	{
		
		protected System.Web.UI.WebControls.ImageButton ibtGo;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnBuildingRegionID;
		protected System.Web.UI.WebControls.TextBox txtnBuildingID;
		/// <summary>
		/// Holds the start mode: 0 is market analysis, 1 is measured floors.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnStartType;//发起方式，0：市场分析，1：测量楼层

		/// <summary>
		/// Keeps nTempNo across postbacks; the navigation and save handlers parse it back with
		/// int.Parse.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnTempNo;
		

		protected System.Web.UI.WebControls.Label lblHousePriceTab;
		protected System.Web.UI.WebControls.TextBox txtsFixPricePlan;
		protected System.Web.UI.WebControls.ImageButton ibtPrevious;
		protected System.Web.UI.WebControls.ImageButton ibtNext;
		protected System.Web.UI.WebControls.Label lblFixPricePlan;
		protected System.Web.UI.WebControls.ImageButton ibtSave;

		protected System.Web.UI.WebControls.DataGrid dgdFixPricePlan;
		protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvFixPricePlan;
		protected System.Web.UI.WebControls.ValidationSummary vdsFixPricePlan;

		protected CALDETEC.Web.Include.UCHouseSelect myUCHouseSelect;

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// Runs after base.OnInit, so the page's own initialization happens once the controls
			// and event wiring are in place.
			CALDETEC_PageInit(this);//初始化页面
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtGo.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGo_Click);
			this.ibtSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSave_Click);
			this.ibtPrevious.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrevious_Click);
			this.ibtNext.Click += new System.Web.UI.ImageClickEventHandler(this.ibtNext_Click);
			this.dgdFixPricePlan.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdFixPricePlan_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		#region//页面加载部分
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Parameters are read only on the first request; later postbacks depend on the values
			// stored in the hidden text boxes.
			if(!Page.IsPostBack)
			{
				GetAndSetParameter();
			}		
		}
		//参数设置
		private void GetAndSetParameter()
		{
			int nProjectID=0;//项目ID
			int nCompanyID=0;//公司ID
			// The company ID from the query string is used only when the session has none;
			// otherwise the session value wins. int.Parse throws if neither source supplies a
			// number.
			if(Session["nCompanyID"]==null&&Request.Params["nCompanyID"]!=null&&Request.Params["nCompanyID"].Trim()!="")
				nCompanyID=int.Parse(Request.Params["nCompanyID"].ToString());
			else
				nCompanyID=int.Parse(Session["nCompanyID"].ToString());
			txtnCompanyID.Text=nCompanyID.ToString();
			
			// The project ID works the other way round: a non-blank query value overrides the
			// session.
			if(Request.Params["nProjectID"]!=null&&Request.Params["nProjectID"].Trim()!="")
				nProjectID=int.Parse(Request.Params["nProjectID"].ToString());
			else
				nProjectID=int.Parse(Session["nProjectID"].ToString());
			txtnProjectID.Text=nProjectID.ToString();	
			
			
			
			int nTempNo=0;//参数中临时节点号
			// A missing or blank nTempNo becomes 0, which marks it as not valid.
			if(Request.Params["nTempNo"]!=null&&Request.Params["nTempNo"].Trim()!="")
				nTempNo=int.Parse(Request.Params["nTempNo"].ToString());
			else
				nTempNo=0;//为0时无效
			txtnTempNo.Text=nTempNo.ToString();

			// The picker must be initialized with the company before DataRefresh reads its
			// selection.
			myUCHouseSelect.UCInit(nCompanyID,"2,3,4",350);
			DataRefresh();
			HiddedibtSave();
		}
		//页面数据刷新
		private void DataRefresh()
		{	
			// GetValue has to run before the nProjectID, nRegionID and nBuildingID properties are
			// read.
			myUCHouseSelect.GetValue();
			int nProjectID=myUCHouseSelect.nProjectID; 
			int nRegionID= myUCHouseSelect.nRegionID;
			int nBuildingID=myUCHouseSelect.nBuildingID;
			//保存页面楼宇选择
			txtnProjectID.Text=nProjectID.ToString();
			txtnBuildingRegionID.Text=nRegionID.ToString();
			txtnBuildingID.Text=nBuildingID.ToString();
			ProductBaseDetail PBDetail=new ProductBaseDetail();
			PBDetail.nProjectID=nProjectID;
			PBDetail.nBuildingRegionID=nRegionID;
			PBDetail.nBuildingID=nBuildingID;		 	
			//数据绑定
			dgdFixPricePlanBind(PBDetail);

		}
		//房价表数据绑定
		private void dgdFixPricePlanBind(ProductBaseDetail PBDetail)
		{
			string sFunctionName = "营销管理（价格管理页面层）";
			TraceDebug.nWriteLog(3,		
				sFunctionName,"取房价表数据绑定dgdFixPricePlanBind()：","&&&&&&&&&&&&&&&&&&&&&&&&Start");
			
			TraceDebug.nWriteLog(3,		
				sFunctionName,"rGetProductFixPriceBaseInfo()取房价表入口参数：",PBDetail,typeof(ProductBaseDetail));
			DataAccess.ProductFixPriceDB ProductFixPriceDB = new ProductFixPriceDB();
			ProductFixPriceBaseDetail[] PFPDetailArr = ProductFixPriceDB.rGetProductFixPriceBaseInfo(PBDetail);
			
			TraceDebug.nWriteLog(3,		
				sFunctionName,"rGetProductFixPriceBaseInfo()取房价表返回参数：",PFPDetailArr,typeof(ProductFixPriceBaseDetail));			
			System.Data.DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(PFPDetailArr,typeof(ProductFixPriceBaseDetail));
			//页面数据绑定
			int nRowsCount = dt.Rows.Count;
			int nPageCount;
			int nPageSize = dgdFixPricePlan.PageSize;
			// Rounds the page count up. For example, 25 rows with a page size of 10 give 2 full
			// pages plus 1 partial page, so 3 pages.
			if(nRowsCount%nPageSize==0)
				nPageCount = nRowsCount/nPageSize;
			else
				nPageCount = nRowsCount/nPageSize +1;

			// A page index left over from a larger result set would point past the last page, so
			// it is reset to the first page. With 3 pages, an index of 3 becomes 0.
			if(nPageCount <= dgdFixPricePlan.CurrentPageIndex || dgdFixPricePlan.CurrentPageIndex<0)
				dgdFixPricePlan.CurrentPageIndex = 0;

			if(dgdFixPricePlan.SelectedIndex == -1 || dgdFixPricePlan.SelectedIndex >= nRowsCount)
				dgdFixPricePlan.SelectedIndex = 0;

			dgdFixPricePlan.DataSource = dt;
			dgdFixPricePlan.DataBind();
			
			// Whatever the check above decided, the first row is always selected after binding.
			dgdFixPricePlan.SelectedIndex = 0;

			TraceDebug.nWriteLog(3,		
				sFunctionName,"取房价表数据绑定dgdFixPricePlanBind()：","&&&&&&&&&&&&&&&&&&&&&&&&ENd");
		}
		#endregion

		#region//页面事件及方法
		//房价表测试比较链接
		private void ibtPrevious_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Passes the stored nTempNo on the query string so that the target page gets the same
			// temp node.
			int nTabNo=int.Parse(txtnTempNo.Text);
			String sPath = "PriceCalculation.aspx?nTempNo=" + nTabNo.ToString();     
			Response.Redirect(sPath);
		}

		//房价表说明附加链接
		private void ibtNext_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nTabNo=int.Parse(txtnTempNo.Text);
			String sPath = "HousePricePlan.aspx?nTempNo=" + nTabNo.ToString();     
			Response.Redirect(sPath);
		}
		
		// 数据刷新
		private void ibtGo_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			myUCHouseSelect.GetValue();
			int nProjectID=myUCHouseSelect.nProjectID; 
			int nRegionID= myUCHouseSelect.nRegionID;
			int nBuildingID=myUCHouseSelect.nBuildingID;
			//保存页面楼宇选择
			txtnProjectID.Text=nProjectID.ToString();
			txtnBuildingRegionID.Text=nRegionID.ToString();
			txtnBuildingID.Text=nBuildingID.ToString();
			ProductBaseDetail PBDetail=new ProductBaseDetail();
			PBDetail.nProjectID=nProjectID;
			PBDetail.nBuildingRegionID=nRegionID;
			PBDetail.nBuildingID=nBuildingID;		 	
			int nTabNo=int.Parse(txtnTempNo.Text);
			//数据绑定
			dgdFixPricePlanBind(PBDetail);
			
		}

		//限价定价方案保存 
		private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// If any validator fails, including the required check on the plan text, nothing is
			// saved and this handler writes no message.
			if(Page.IsValid)
			{
				int nTabNo=int.Parse(txtnTempNo.Text);
				String sFixPricePlan=txtsFixPricePlan.Text;
				//执行日志数组
				OperatorDetail myTraceOperator = new OperatorDetail();
				// These session keys must all be present; a missing one makes ToString or
				// int.Parse throw before the save is attempted.
				myTraceOperator.nCompanyID = int.Parse(Session["nCompanyID"].ToString());		//公司ID
				myTraceOperator.nOperatorID = int.Parse(Session["nUserID"].ToString());			//执行人ID
				myTraceOperator.nProjectID = int.Parse(Session["nProjectID"].ToString());			//项目ID
				myTraceOperator.sOperatorCode = Session["sOperatorCode"].ToString();//执行人代码
			
				string sFunctionName = "营销管理（房价定价方案页面层）";
				TraceDebug.nWriteLog(3, 
					sFunctionName,"保存定价方案：",
					"*****************************Start");
				TraceDebug.nWriteLog(3, 
					sFunctionName,"nSaveFixPricePlan()更新价格保存入口参数：","nTempNo="+nTabNo.ToString()+";sFixPricePlan="+sFixPricePlan);

				int nReturnResult;
				try
				{
					ProductFixPriceMng ProductFixPriceMng=new ProductFixPriceMng();
					nReturnResult=ProductFixPriceMng.nSaveFixPricePlan(nTabNo,sFixPricePlan,myTraceOperator);
				}
				catch
				{
					// Any exception becomes a negative code, so it goes down the same
					// error-message path as a failure code returned by the business layer.
					nReturnResult=-316021;
				}
				TraceDebug.nWriteLog(3, 
					sFunctionName,"nSaveFixPricePlan()更新房价定价方案返回参数：","nReturnResult="+nReturnResult.ToString());
				// A negative result is looked up in the error table, and its description is shown
				// in a script alert.
				if(nReturnResult<0)
				{//显示错误消息
					ErrorInformationsDB ErrorInformationsDB=new ErrorInformationsDB();
					ErrorInformationsDetail ErrorInformationsDetail=ErrorInformationsDB.GetErrorInformationsInfo(nReturnResult);
					String sMessage = "<script language= javascript>alert('"+"操作数据库错误："+ErrorInformationsDetail.sErrorDescription+"'"+");</script>";
					Response.Write(sMessage);
				}
				else
				{
					String Str = "<script language= javascript>alert('"+"房价表方案保存成功！"+"'"+");</script>";
					Response.Write(Str);
					//Session保存本次点击保存按钮
					Session["HiddedibtSave"]="1";
					HiddedibtSave();
				}
			
				TraceDebug.nWriteLog(3, 
					sFunctionName,"nSaveFixPricePlan保存定价方案：",
					"*****************************End");
			}
			
		}
		//数据翻页
		private void dgdFixPricePlan_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Sets the new page before rebinding; the bind method resets it to 0 if the picker's
			// selection now yields fewer pages.
			dgdFixPricePlan.CurrentPageIndex = e.NewPageIndex;  
			DataRefresh();
		}

		private void HiddedibtSave()
		{//页面保存按钮显示控制
			if(Session["HiddedibtSave"]!=null&&Session["HiddedibtSave"].ToString()=="1")
				ibtSave.Visible=false;
			else
				ibtSave.Visible=true;
		}	
		
		
		#endregion
	
	}
}
