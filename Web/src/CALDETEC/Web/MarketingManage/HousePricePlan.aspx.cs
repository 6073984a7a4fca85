/*
 * Builds the frame page for a price plan. On the first request it reads company, project,
 * building, plan and temp number from the query string, with company and project falling back to
 * the session, and stores them in hidden text boxes. It then fills the left navigation control and
 * two labels with iframe markup: one loads the ActiveX page in the Sales folder, the other loads
 * HousePricePlanMain.aspx with the plan ID. Calcaulation reads the IDs back from the boxes and
 * writes the building's names, product count and total area into lblStr. The Previous button
 * returns to HousePricePreview.aspx with the stored temp number.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.MarketingManage
{
	/// <summary>
	/// HousePricePlan 的摘要说明。
	/// </summary>
	public class HousePricePlan : PageBase
	{
		  protected System.Web.UI.WebControls.Label lblHousePriceTab;
		  protected System.Web.UI.WebControls.TextBox txtnProjectID;
		  protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		  protected System.Web.UI.WebControls.TextBox txtnBuildingRegionID;
		protected System.Web.UI.WebControls.TextBox txtnBuildingID;
		protected System.Web.UI.WebControls.TextBox txtnStartType;
		  protected System.Web.UI.WebControls.TextBox txtnTempNo;
		  protected System.Web.UI.WebControls.ImageButton ibtPrevious;
		  protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		  protected System.Web.UI.WebControls.ImageButton ibtSave;
		  protected System.Web.UI.WebControls.Label lblActiveFrame;
		  protected System.Web.UI.HtmlControls.HtmlGenericControl Div1;
		  protected System.Web.UI.WebControls.Label lblMainFrame;
		  protected System.Web.UI.WebControls.TextBox txtnFixPricePlanID;
		  protected System.Web.UI.WebControls.Label lblStr;
		  /// <summary>
		  /// Left navigation control; GetAndSetParameter passes it the building, plan and project
		  /// IDs.
		  /// </summary>
		  public UCPriceManageLeft myUCPriceManageLeft;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Nothing here is recomputed on postbacks, so ibtPrevious_Click depends on txtnTempNo
			// still holding the value written on the first request.
			if (!Page.IsPostBack)
			{
				//取参数
				GetAndSetParameter();				
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.ibtPrevious.Click += new System.Web.UI.ImageClickEventHandler(this.ibtPrevious_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region GetAndSetParameter

		private void GetAndSetParameter()
		{
			int myProjectID;
			int myCompanyID;
			int myBuildingID = -1;
			int myFixPricePlanID = -1;
			// A nonempty query value wins; otherwise the session's nCompanyID is parsed, and it
			// must then be present and numeric.
			if (Request.Params["nCompanyID"]!= null && Request.Params["nCompanyID"].Trim()!="")	myCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			else myCompanyID = int.Parse(Session["nCompanyID"].ToString());
			txtnCompanyID.Text = myCompanyID.ToString();

			// Project follows the same rule: query string first, then the session's nProjectID.
			if (Request.Params["nProjectID"]!= null && Request.Params["nProjectID"].Trim()!="")	myProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			else myProjectID = int.Parse(Session["nProjectID"].ToString());
			txtnProjectID.Text = myProjectID.ToString();

			// Building and plan keep -1 when absent; InitActiveFrame treats any building ID of 0
			// or below as no building.
			if (Request.Params["nBuildingID"]!= null && Request.Params["nBuildingID"].Trim()!="")	myBuildingID = int.Parse(Request.Params["nBuildingID"].ToString());
			txtnBuildingID.Text = myBuildingID.ToString();
            
			if (Request.Params["nFixPricePlanID"]!= null && Request.Params["nFixPricePlanID"].Trim()!="")	myFixPricePlanID = int.Parse(Request.Params["nFixPricePlanID"].ToString());
			txtnFixPricePlanID.Text = myFixPricePlanID.ToString();

			int myTempNo = 0;
			// nTempNo defaults to 0 and is kept so that ibtPrevious_Click can send it back.
			if (Request.Params["nTempNo"]!= null && Request.Params["nTempNo"].Trim()!="")	myTempNo = int.Parse(Request.Params["nTempNo"].ToString());
			txtnTempNo.Text = myTempNo.ToString();

			//加载左边导航区域
			myUCPriceManageLeft.NavigateUrlInit(myBuildingID, myFixPricePlanID,myProjectID);

			
			//加载曲线区域
			InitActiveFrame(myFixPricePlanID,myBuildingID);

			//加载主要列表区域
			InitMianFrame(myFixPricePlanID);

			//计算当前项目，房间数，面积等等
			Calcaulation();
		}

		#endregion

		#region InitActiveFrame
		//加载曲线区域
		private void InitActiveFrame(int nFixPricePlanID,int nBuildingID)
		{
			string strActiveFrame;
			// With a building, the ActiveX frame URL also carries the plan and building IDs, e.g.
			// building 7 in plan 3 adds "&nFixPricePlanID=3&nBuildingID=7"; otherwise only
			// nControlID is sent.
			if (nBuildingID > 0)
			{
				//加载
				strActiveFrame = "<IFRAME language='C#' id='ActiveFrame' style='BACKGROUND-COLOR: transparent' name='left' marginWidth='0' marginHeight='0' src='../Sales/ActiveX.aspx?nControlID=4&nFixPricePlanID="+ nFixPricePlanID.ToString() + "&nBuildingID=" + nBuildingID.ToString() + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			}
			else strActiveFrame = "<IFRAME language='C#' id='ActiveFrame' style='BACKGROUND-COLOR: transparent' name='left' marginWidth='0' marginHeight='0' src='../Sales/ActiveX.aspx?nControlID=4' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			// The markup is assigned as label text, so the browser receives it as a real iframe
			// element.
			lblActiveFrame.Text = strActiveFrame;
		}
		#endregion

		#region InitMianFrame
		//加载主要列表区域
		private void InitMianFrame(int nFixPricePlanID)
		{ 
			 // The plan ID is passed even when it is -1; HousePricePlanMain.aspx reads it as
			 // nFixPricePlanID.
			 string strMainFram = "<IFRAME language='C#' id='ActiveFrame' style='BACKGROUND-COLOR: transparent' name='PriceMain' marginWidth='0' marginHeight='0' src='HousePricePlanMain.aspx?nFixPricePlanID=" + nFixPricePlanID.ToString() + "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			lblMainFrame.Text = strMainFram;
		}
		#endregion

		#region Calcaulation
		//计算当前项目，房间数，面积等等
		private void Calcaulation()
		{		
			// Values come from the hidden boxes filled by GetAndSetParameter, not from the
			// request, so this must run after those boxes are set and sees -1 for a missing
			// building or plan.
			int nProjectID = int.Parse(txtnProjectID.Text);
			int nBuildingID = int.Parse(txtnBuildingID.Text);
			int nPlanID = int.Parse(this.txtnFixPricePlanID.Text);
			ProductBaseDetail rProductBaseDetail = new ProductBaseDetail();
			rProductBaseDetail.nProjectID = nProjectID;                //项目ID 
			rProductBaseDetail.nBuildingID = nBuildingID;              //栋座ID 
			rProductBaseDetail.nProductType = 1;                       //产品类型,1为房
			rProductBaseDetail.nProductID = -1;                        //产品ID  
			TraceDebug.nWriteLog(3,"营销管理（价格管理页面层）","定价预测Calcaulation()：","￥￥￥￥￥￥￥￥￥Start");
			TraceDebug.nWriteLog(3,"营销管理（价格管理页面层）","rStatHousePrice() 计算项目名称、总套数、面积、预计销售收入口参数1：",rProductBaseDetail,typeof(ProductBaseDetail));
			TraceDebug.nWriteLog(3,"营销管理（价格管理页面层）","rStatHousePrice() 计算项目名称、总套数、面积、预计销售收入口参数2：","nFixPricePlanID=" + nPlanID.ToString() );

			//获取地区
			BuildingsDB 
				BuildingNameDB = new BuildingsDB();
				BuildingsDetail BuildingDetail = BuildingNameDB.GetBuildingsInfo(nBuildingID);
				// without a building (HousePricePreview's 下一步) there are no names to show
				if (BuildingDetail == null) BuildingDetail = new BuildingsDetail();
				string strProjectName = BuildingDetail.sProjectName;
				string strRegionName = BuildingDetail.sRegionName;
				string strBuildingName = BuildingDetail.sBuildingName;
			
			// The three names are joined with no separator, and count and area are appended below,
			// giving e.g. the names followed by " 总房间数:120套 总面积:8600.50平方米".
			lblStr.Text = strProjectName + strRegionName + strBuildingName; 

			//获取总房间数并将结果链接string
			int rGetProductCount;
			RealtyProjectsDB myRealtyProjectsDB = new RealtyProjectsDB();
			// Count and area are both computed from the same ProductBaseDetail filter of project,
			// building and product type, so they describe the same set of products.
			rGetProductCount = myRealtyProjectsDB.nGetProductCount(rProductBaseDetail);
			TraceDebug.nWriteLog(3,"营销管理（价格管理页面层）","nGetProductArea()取总套数返回参数2：", "rGetProductCount=" + rGetProductCount.ToString());
			lblStr.Text = lblStr.Text + " 总房间数:" + rGetProductCount.ToString() + "套";			

			//获取面积并将结果链接string
			decimal rGetProductArea;
			rGetProductArea = myRealtyProjectsDB.dlGetProductArea(rProductBaseDetail);
			TraceDebug.nWriteLog(3,"营销管理（价格管理页面层）","nGetProductArea()取项目总面积返回参数3：",  "rGetProductArea=" + rGetProductArea.ToString());
			lblStr.Text = lblStr.Text + " 总面积:" + rGetProductArea.ToString() + "平方米";

			TraceDebug.nWriteLog(3,"营销管理（价格管理页面层）","定价预测Calcaulation()：","￥￥￥￥￥￥￥￥￥￥$End");
		}
		#endregion


		#region HidedFram
		//提供内部隐显FRAM调用

		public void HidedFram(bool rbool)
		{

			// Toggles the Visible flag of the label holding the chart iframe; false leaves that
			// markup out of the rendered page.
			lblActiveFrame.Visible = rbool;
		}
		#endregion

		
		        #region 数据绑定过程
        private void ddlHousePricePlanBind( int nProjectID )
		{
		}

		private void ddlProjectBind( int nCompanyID )
		{
		}
		#endregion

		#region 数据绑定控制过程
        private void DataRefresh()
        {
        }

		
		#endregion

        private void ibtSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
       }
		        
		private void ibtPrevious_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Parses the temp number stored on the first request and redirects with it, e.g.
			// "HousePricePreview.aspx?nTempNo=0" when none was given.
			int rnTempNo = int.Parse(this.txtnTempNo.Text); 
			string st = "HousePricePreview.aspx?nTempNo=" + rnTempNo.ToString();
			Response.Redirect(st);
		}

		private void ddlHousePricePlan_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void ddlProject_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

	}
}
