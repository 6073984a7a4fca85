/*
 * Shows project-wide house price statistics in a paged grid, grouped by house type, orientation,
 * building type or build area. On the first request, the IDs are read from the request or the
 * session and written into text boxes. Later postbacks read them back from those boxes. The four
 * link buttons share one handler, which picks the grouping and stores it in txtnStartType; paging
 * reuses that stored value. Every path builds a ProductBaseDetail covering the whole project
 * (building -1, house products only) and calls dgdHousePriceBind, which queries, rounds and binds
 * the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CALDETEC.Common.Debug;

using CALDETEC.DataAccess;
using CALDETEC.Common.App;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;
using CALDETEC.Common;


namespace CALDETEC.Web.MarketingManage
{
	/// <summary>
	/// PriceProjectStat 的摘要说明。
	/// 项目价格统计，全项目统计
	/// 展示户型、朝向、面积等价格
	/// </summary>
	public class PriceProjectStat : CALDETEC.Web.PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgdHousePrice;
		protected System.Web.UI.WebControls.LinkButton lbtHouseType;
		protected System.Web.UI.WebControls.LinkButton lbtFaceTo;
		protected System.Web.UI.WebControls.LinkButton lbtBuildingType;
		protected System.Web.UI.WebControls.LinkButton lbtBuildArea;
		/// <summary>
		/// These text boxes hold the page parameters between postbacks; the handlers parse them
		/// with int.Parse, so they must contain integers.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnFixPricePlanID;
		protected System.Web.UI.WebControls.TextBox txtnBuildingID;
		protected System.Web.UI.WebControls.TextBox txtnCompanyID;
		protected System.Web.UI.WebControls.TextBox txtnProjectID;
		protected System.Web.UI.WebControls.TextBox txtnStartType;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Div2;
        public UCPriceManageLeft myUCPriceManageLeft;

		/// <summary>
		/// Parameters are gathered only on the first request; on postbacks the click and paging
		/// handlers rebind the grid themselves.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				GetAndSetParameter();
			}
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the Click and PageIndexChanged handlers
		/// are attached before Load fires.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
            this.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{ 
			this.lbtHouseType.Click += new System.EventHandler(this.lbtHouseType_Click);
			this.lbtFaceTo.Click += new System.EventHandler(this.lbtHouseType_Click);
			this.lbtBuildingType.Click += new System.EventHandler(this.lbtHouseType_Click);
			this.lbtBuildArea.Click += new System.EventHandler(this.lbtHouseType_Click);
			this.dgdHousePrice.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdHousePrice_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region private function

		/// <summary>
		/// Company and project IDs fall back to the session when the request value is missing or
		/// blank; building and price plan default to -1.
		/// </summary>
		private void GetAndSetParameter()
		{
			int nProjectID,nCompanyID;
			int nBuildingID = -1 ;
			int nFixPricePlanID = -1;
			//公司ID
			if(Request.Params["nCompanyID"]!= null && Request.Params["nCompanyID"].Trim() != "")
			{
				nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
			}
			else
			{
				// With no request value, this requires a session entry, otherwise parsing fails.
				nCompanyID = int.Parse(Session["nCompanyID"].ToString());
			}
			this.txtnCompanyID.Text = nCompanyID.ToString();
			//项目
			if(Request.Params["nProjectID"]!= null && Request.Params["nProjectID"].Trim() != "")
			{
				nProjectID = int.Parse(Request.Params["nProjectID"].ToString());
			}
			else
			{
				nProjectID = int.Parse(Session["nProjectID"].ToString());
			}
			
			this.txtnProjectID.Text = nProjectID.ToString();

			//楼
			if(Request.Params["nBuildingID"]!= null && Request.Params["nBuildingID"].Trim() != "")
			{
				nBuildingID = int.Parse(Request.Params["nBuildingID"].ToString());
			}
			this.txtnBuildingID.Text = nBuildingID.ToString();

			//调价方案
			if(Request.Params["nFixPricePlanID"]!= null && Request.Params["nFixPricePlanID"].Trim() != "")
			{
				nFixPricePlanID = int.Parse(Request.Params["nFixPricePlanID"].ToString());
			}
			this.txtnFixPricePlanID.Text = nFixPricePlanID.ToString();

			//初使化菜单参数
            this.myUCPriceManageLeft.NavigateUrlInit(nBuildingID, nFixPricePlanID, nProjectID);


			DataRefresh();
			
		}
        
		/// <summary>
		/// Must run after GetAndSetParameter, because it reads the IDs back from the text boxes
		/// that method filled. It always starts with house-type grouping (1).
		/// </summary>
		private void DataRefresh()
		{
			
			int nProjectID = int.Parse(this.txtnProjectID.Text);
			int nBuildingID = int.Parse(this.txtnBuildingID.Text);
			int nFixPricePlanID = int.Parse(this.txtnFixPricePlanID.Text);
			//1：户型统计
			int nStartType = 1;
			//BaseDetail
			ProductBaseDetail PBDetail = new ProductBaseDetail();
			//项目
			PBDetail.nProjectID = nProjectID;
			//全项目
			PBDetail.nBuildingID = -1;

			//只查询房产
			PBDetail.nProductType = ((int)CALDETECProductType.Proj_PlanHouse);

			//不分辨具体的产品
			PBDetail.nProductID = -1;



			this.dgdHousePriceBind( PBDetail, nStartType, nFixPricePlanID );
			
			
		}

		private void dgdHousePriceBind( ProductBaseDetail PBDetail, int nStartType,int nFixPricePlanID)
		{
			
			TraceDebug.nWriteLog(((int)CALDETECTracePoint.Business_Layer), "营销管理（价格管理页面层）", "全项目分类统计dgdHousePriceBind()：","&&&&&&&&&&&&&&&&&&&&&&&&Start");
			TraceDebug.nWriteLog(((int)CALDETECTracePoint.Business_Layer), "营销管理（价格管理页面层）", "rStatHousePrice()全项目分类统计入口参数：", PBDetail,typeof(ProductBaseDetail));
			TraceDebug.nWriteLog(((int)CALDETECTracePoint.Business_Layer), "营销管理（价格管理页面层）", "rStatHousePrice()全项目分类统计入口参数：", "nStartType=" + nStartType.ToString() + ":nFixPricePlanID=" + nFixPricePlanID.ToString());
			
			// The returned array is logged and then turned into a DataTable whose column order
			// drives the positional rounding below.
			HousePriceStatDetail[] myHouParPriceStatDetail  = new ProductFixPriceDB().rStatHousePrice(PBDetail,nStartType,nFixPricePlanID);

			TraceDebug.nWriteLog(((int)CALDETECTracePoint.Business_Layer), "营销管理（价格管理页面层）", "rStatHousePrice()全项目分类统计返回参数：", myHouParPriceStatDetail,typeof(HousePriceStatDetail));
			

			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(myHouParPriceStatDetail, typeof(HousePriceStatDetail));

			//增加现行均价，现行金额显示
			dt.Columns.Add(new DataColumn("dlAveragePriceCurrent",typeof(decimal)));
			dt.Columns.Add(new DataColumn("dlTotalAmountCurrent",typeof(decimal)));

			// Rounds columns 0 to 2 to two decimals, e.g. 1234.567 becomes 1234.57. A cell that
			// fails to parse is left unchanged by its empty catch, so one bad cell does not stop
			// the rest.
			for(int i = 0;i<dt.Rows.Count;i++)
			{
				double tempnum;
				//均价
				try
				{
					tempnum = Math.Round(Double.Parse(dt.Rows[i][0].ToString()),2);
					dt.Rows[i][0] = tempnum;
				}
				catch
				{}
				//总金额
				try
				{
					tempnum = Math.Round(Double.Parse(dt.Rows[i][1].ToString()),2);
					dt.Rows[i][1] = tempnum;
				}
				catch
				{}
				//现行均价
				try
				{
					tempnum = Math.Round(Double.Parse(dt.Rows[i][2].ToString()),2);
					dt.Rows[i][2] = tempnum;
				}
				catch
				{}
				
			}

			int iCount = dt.Rows.Count;
			int pagecount;
			int PageSize = this.dgdHousePrice.PageSize;
			// Ceiling division: 25 rows with PageSize 10 gives 2 remainder 5, so 3 pages; 0 rows
			// gives 0 pages.
			if(iCount %PageSize==0)
				pagecount = iCount / PageSize;
			else
				pagecount = iCount / PageSize + 1;

			// Resets an out-of-range page index (for example after the row count shrinks, or with
			// 0 pages) to the first page before DataBind.
			if(pagecount <= this.dgdHousePrice.CurrentPageIndex || this.dgdHousePrice.CurrentPageIndex < 0)
				this.dgdHousePrice.CurrentPageIndex = 0;

			// Keeps the selected row within the row count; with no rows it still becomes 0.
			if(this.dgdHousePrice.SelectedIndex == -1 || this.dgdHousePrice.SelectedIndex >= iCount)
				this.dgdHousePrice.SelectedIndex = 0;

			

			string strType  = "";

			// Only types 1 to 4 set a caption; any other value leaves the grouping column header
			// empty.
			switch (nStartType)
			{
				case 1:
					strType = "户型";
					break;
				case 2:
					strType = "朝向";
					break;
				case 3:
					strType = "楼型";
					break;
				case 4:
					strType = "面积(平米)";
					break;
				
			}
						
			
			
			// Grid column 2 is the grouping column whose caption changes with the chosen statistic
			// type.
			this.dgdHousePrice.Columns[2].HeaderText = strType;



			this.dgdHousePrice.DataSource = dt;
			this.dgdHousePrice.DataBind();

			TraceDebug.nWriteLog(((int)CALDETECTracePoint.Business_Layer), "营销管理（价格管理页面层）", "全项目分类统计dgdHousePriceBind()：","&&&&&&&&&&&&&&&&&&&&&&&&ENd");

		}

		#endregion 

		#region 页面事件处理
		private void dgdHousePrice_PageIndexChanged( object source, DataGridPageChangedEventArgs e )
		{
			// The new index is set before binding, so dgdHousePriceBind clamps it against the
			// fresh row count.
			this.dgdHousePrice.CurrentPageIndex = e.NewPageIndex;
			int nProjectID = int.Parse(this.txtnProjectID.Text);
			//全项目
			int nBuildingID = -1;
			int.Parse(this.txtnBuildingID.Text);
			int nFixPricePlanID = int.Parse(this.txtnFixPricePlanID.Text);
			// The grouping comes from the value the link-button handler last stored.
			int nStartType = int.Parse(this.txtnStartType.Text);

			ProductBaseDetail PBDetail = new ProductBaseDetail();
			//项目
			PBDetail.nProjectID = nProjectID;

			//全项目
			PBDetail.nBuildingID = nBuildingID;

			//只查询房产
			PBDetail.nProductType = ((int)CALDETECProductType.Proj_PlanHouse);

			//不分辨具体的产品
			PBDetail.nProductID = -1;

			this.dgdHousePriceBind(PBDetail,  nStartType,nFixPricePlanID);
		}


		private void lbtHouseType_Click(object sender, System.EventArgs e)
		{
			// All four link buttons route here, so the grouping is chosen from the sender's
			// control ID; an unrecognised ID keeps type 1.
			LinkButton myLinkButton = (LinkButton)sender;
			string strName = myLinkButton.ID;
			//1:户型2:朝向3:楼型4:面积
			int nStartType = 1;
			switch (strName)
			{
				case "lbtHouseType":
					nStartType = 1;
					break;
				case "lbtFaceTo":
					nStartType = 2;
					break;
				case "lbtBuildingType":
					nStartType = 3;
					break;
				case "lbtBuildArea":
					nStartType = 4;
					break;
				
			}

			// The grouping is saved so a later page change regroups the same way.
			this.txtnStartType.Text = nStartType.ToString();
			
			int nProjectID = int.Parse(this.txtnProjectID.Text);
			//全项目
			int nBuildingID = -1;
			int nFixPricePlanID = int.Parse(this.txtnFixPricePlanID.Text);



			//BaseDetail
			ProductBaseDetail PBDetail = new ProductBaseDetail();
			//项目
			PBDetail.nProjectID = nProjectID;


			//全项目
			PBDetail.nBuildingID = nBuildingID;

			//只查询房产
			PBDetail.nProductType = ((int)CALDETECProductType.Proj_PlanHouse);

			//不分辨具体的产品
			PBDetail.nProductID = -1;


			this.dgdHousePriceBind( PBDetail, nStartType, nFixPricePlanID );

		}

		#endregion

	}
}
