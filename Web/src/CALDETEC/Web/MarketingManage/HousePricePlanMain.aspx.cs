/*
 * Shows one house's price within a plan. During OnInit it reads nHouseID and nFixPricePlanID from
 * the query string, and for a positive house ID it loads the matching price trial record and the
 * house name into the labels. The page derives from Page directly rather than PageBase, and its
 * Load handler is empty, so all work happens in OnInit on every request.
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
	/// HousePricePlanMain 的摘要说明。
	/// </summary>
	public class HousePricePlanMain : System.Web.UI.Page
	{
		  protected System.Web.UI.WebControls.Label lblBuildArea;
		  protected System.Web.UI.WebControls.Label lblTotoalPrice;
		  protected System.Web.UI.WebControls.Label lblTotoalPriceName;
		  protected System.Web.UI.WebControls.Label lblBuildAreaName;
		  protected System.Web.UI.WebControls.Label lblHouseName;
		  protected System.Web.UI.WebControls.Label lblHouse;
		  protected System.Web.UI.WebControls.Label lblUnitPriceName;
		  protected System.Web.UI.WebControls.Label lblUnitPrice;
		protected System.Web.UI.WebControls.TextBox txtnFixPricePlanID;


		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);

			GetAndSetParameter();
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

		#region GetAndSetParameter
		private void GetAndSetParameter()
		{
			int nHouseID;

			int myFixPricePlanID = -1;


			// A missing or empty nHouseID becomes 0, which skips the lookup below and leaves the
			// labels as the markup defines them.
			if (Request.Params["nHouseID"]!= null && Request.Params["nHouseID"].Trim()!="")	nHouseID = int.Parse(Request.Params["nHouseID"].ToString());
			else nHouseID = 0; 

			// The plan ID stays -1 when absent and is still used as a filter value.
			if (Request.Params["nFixPricePlanID"]!= null && Request.Params["nFixPricePlanID"].Trim()!="")	myFixPricePlanID = int.Parse(Request.Params["nFixPricePlanID"].ToString());
			txtnFixPricePlanID.Text = myFixPricePlanID.ToString();


			if (nHouseID > 0) 
			{
				HousPricePlanList(nHouseID,myFixPricePlanID);
			}


		}

		#endregion



		#region HousPricePlanList
		private void HousPricePlanList(int nHouseID,int nFixPricePlanID)
		{
			//调用业务层代码,取数据
			string[] CellName = new string[]{"*"};
			// Filter fields and conditions pair by position, so house 12 in plan 3 filters
			// nFixPricePlanMasterID by "=3" and nHouseID by "=12".
			string [] FilterField = new string[]{"nFixPricePlanMasterID","nHouseID"};
			string [] Condition = new string[]{"="+ nFixPricePlanID.ToString(),"="+ nHouseID.ToString()};
			TraceDebug.nWriteLog(3,"营销管理（价格管理页面层）","HousPricePlanList( int nHouseID )显示当前楼栋房间价格表数据：","&&&&&&&&&&&&&&&&&&&&&&&&Start");
			TraceDebug.nWriteLog(3,"营销管理（价格管理页面层）","GetProductFixPriceInfo()显示当前楼栋房间价格表数据入口参数字段名称：",CellName);
			TraceDebug.nWriteLog(3,"营销管理（价格管理页面层）","GetProductFixPriceInfo()显示当前楼栋房间价格表数据入口参数条件名称：",FilterField);
			TraceDebug.nWriteLog(3,"营销管理（价格管理页面层）","GetProductFixPriceInfo()显示当前楼栋房间价格表数据入口参数条件值：",Condition);
			FixPriceTrialDetail [] fpdetail = new ProductFixPriceDB().GetFixPriceTrialInfo(CellName,FilterField,Condition);

			if (fpdetail != null)TraceDebug.nWriteLog(3,"营销管理(价格管理页面层)","GetProductFixPriceInfo()显示当前楼栋房间价格表数据返回参数：",fpdetail[0],typeof(FixPriceTrialDetail));
			// Only the first returned record is shown; captions are written together with the
			// values, so nothing appears when no record came back.
			if (fpdetail != null)
			{
				//调用业务逻辑层绑定房号
				HousesDB myHousesDB = new HousesDB();
				
				HousesDetail myHousesDetail = myHousesDB.GetHousesInfo(nHouseID);
				lblHouseName.Text = "房 间";
				// The house name label is filled only when the house lookup finds the house, while
				// the price labels still show the trial record.
				if (myHousesDetail !=null)lblHouse.Text = myHousesDetail.sHouseName;
				lblUnitPriceName.Text = "单 价";
				// Unit price is the base price plus the increment, e.g. 8000 + 500 prints "8500元".
				lblUnitPrice.Text = (fpdetail[0].dlBasePrice+fpdetail[0].dlIncrement).ToString() + "元";
				lblTotoalPriceName.Text = "总 价";
				lblTotoalPrice.Text = fpdetail[0].dlTotalPrice.ToString() +"元";
				lblBuildAreaName.Text = "面 积";
				lblBuildArea.Text = fpdetail[0].dlBuildArea.ToString() + "平米";
			}
			TraceDebug.nWriteLog(3,"营销管理（价格管理页面层）","HousPricePlanList( int nHouseID )显示当前楼栋房间价格表数据：","&&&&&&&&&&&&&&&&&&&&&&&&End");
		}



		#endregion

	}
}
