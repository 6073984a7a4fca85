/*
 * Shows the stored details of one house as display text. Page_Load takes the house id from the
 * nHouseID query parameter, then from the session, and otherwise uses 1. It loads the record
 * through HousesDB.GetHousesInfo and copies its fields into text boxes, the balanced-unit check
 * box and the floor-plan image. The orientation, structure and building-type fields may hold a
 * numeric id; in that case it is looked up in the runtime parameter table and the parameter value
 * is shown, and otherwise the stored text is shown as it is. OnInit calls CALDETEC_PageInit after
 * the base initialization.
 */
namespace CALDETEC.Web.Sales.FollowControl
{
	using System;
	using System.Drawing;
	using System.Globalization;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Toolkit.Common;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;
	using CALDETEC.BusinessRules;

	/// <summary>
	/// Summary description for HouseInfo.
	/// </summary>
	public class HouseInfo : PageBase
	{
		/// <summary>
		/// The lbl labels are not written by this class; Page_Load fills only the text boxes, the
		/// check box and the image.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtsDescription;
		protected System.Web.UI.WebControls.Label lblsDescription;
		protected System.Web.UI.WebControls.TextBox txtsEquipment;
		protected System.Web.UI.WebControls.Label lblsEquipment;
		protected System.Web.UI.WebControls.TextBox txtsStructurePicture;
		protected System.Web.UI.WebControls.Label lblsStructurePicture;
		protected System.Web.UI.WebControls.TextBox txtsHouseTypePictureDesc;
		protected System.Web.UI.WebControls.Label lblsHouseTypePictureDesc;
		protected System.Web.UI.WebControls.TextBox txtsHouseTypePicture;
		protected System.Web.UI.WebControls.Label lblsHouseTypePicture;
		protected System.Web.UI.WebControls.TextBox txtsDevelopCompany;
		protected System.Web.UI.WebControls.Label lblsDevelopCompany;
		protected System.Web.UI.WebControls.Label lblnIsBalanced;
		protected System.Web.UI.WebControls.Label lblnHouseTypeID;
		protected System.Web.UI.WebControls.Label lblnSaleStatusID;
		protected System.Web.UI.WebControls.TextBox txtsHouseBuildStructure;
		protected System.Web.UI.WebControls.Label lblsHouseBuildStructure;
		protected System.Web.UI.WebControls.Label lblsCurrencySystem;
		protected System.Web.UI.WebControls.Label lblsBuildType;
		protected System.Web.UI.WebControls.TextBox txtdlTotalPrices;
		protected System.Web.UI.WebControls.Label lbldlTotalPrices;
		protected System.Web.UI.WebControls.Label lblsHouseUse;
		protected System.Web.UI.WebControls.TextBox txtdlUnitPrice;
		protected System.Web.UI.WebControls.Label lbldlUnitPrice;
		protected System.Web.UI.WebControls.Label lblsStructure;
		protected System.Web.UI.WebControls.TextBox txtdlBuildArea;
		protected System.Web.UI.WebControls.Label lbldlBuildArea;
		protected System.Web.UI.WebControls.Label lblsFaceTo;
		protected System.Web.UI.WebControls.TextBox txtdlPublicArea;
		protected System.Web.UI.WebControls.Label lbldlPublicArea;
		protected System.Web.UI.WebControls.TextBox txtsContractHouseNo;
		protected System.Web.UI.WebControls.Label lblsContractHouseNo;
		protected System.Web.UI.WebControls.TextBox txtdlFlatArea;
		protected System.Web.UI.WebControls.Label lbldlFlatArea;
		protected System.Web.UI.WebControls.TextBox txtsHouseNo;
		protected System.Web.UI.WebControls.Label lblsHouseNo;
		protected System.Web.UI.WebControls.TextBox txtdlGardenArea;
		protected System.Web.UI.WebControls.Label lbldlGardenArea;
		protected System.Web.UI.WebControls.TextBox txtsFloorName;
		protected System.Web.UI.WebControls.Label lblsFloorName;
		protected System.Web.UI.WebControls.TextBox txtdlUseArea;
		protected System.Web.UI.WebControls.Label lbldlUseArea;
		protected System.Web.UI.WebControls.TextBox txtsUnitName;
		protected System.Web.UI.WebControls.TextBox txtdtBeginSaleDate;
		protected System.Web.UI.WebControls.Label lbldtBeginSaleDate;
		protected System.Web.UI.WebControls.Label lblnPeriodID;
		protected System.Web.UI.WebControls.TextBox txtperiod;
		protected System.Web.UI.WebControls.TextBox txtFaceTo;
		protected System.Web.UI.WebControls.TextBox txtStructure;
		protected System.Web.UI.WebControls.TextBox txtHouseUse;
		protected System.Web.UI.WebControls.TextBox txtBuildType;
		protected System.Web.UI.WebControls.TextBox txtCurrencySystem;
		protected System.Web.UI.WebControls.TextBox txtSaleStatus;
		protected System.Web.UI.WebControls.TextBox txtHouseType;
		protected System.Web.UI.WebControls.Image ImgHouseStyle;
		protected System.Web.UI.WebControls.Label lbldlBasementArea;
		protected System.Web.UI.WebControls.TextBox txtdlBasementArea;
		protected System.Web.UI.WebControls.Label lbldlFinishGardenArea;
		protected System.Web.UI.WebControls.TextBox txtdlFinishGardenArea;
		protected System.Web.UI.WebControls.Label lbldlFinishFlatArea;
		protected System.Web.UI.WebControls.TextBox txtdlFinishFlatArea;
		protected System.Web.UI.WebControls.Label lbldlFinishBasementArea;
		protected System.Web.UI.WebControls.TextBox txtdlFinishBasementArea;
		protected System.Web.UI.WebControls.Label lblsHouseCode;
		protected System.Web.UI.WebControls.TextBox txtsHouseCode;
		protected System.Web.UI.WebControls.TextBox txtsFitmentStandard;
		protected System.Web.UI.WebControls.Label lblsUnitName;
		protected System.Web.UI.WebControls.CheckBox chkIsBalanced;
		protected System.Web.UI.WebControls.Label lblsDoorNumber;
		protected System.Web.UI.WebControls.TextBox txtsDoorNumber;

		/// <summary>
		/// Has no IsPostBack check, so every request, postbacks included, reloads all controls from
		/// the database.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Fallback id used when neither the query string nor the session supplies one.
			int nHouseID=1;
			if(Request.Params["nHouseID"]!=null)
			{
				// The query parameter wins over the session value; int.Parse throws on non-numeric
				// text.
				nHouseID=int.Parse(Request.Params["nHouseID"]);
			}
			else if(Session["nHouseID"]!=null)
			{
				nHouseID=int.Parse(Session["nHouseID"].ToString());
			}
			HousesDB aHousesDB=new HousesDB();
			// Each field below is copied into its control; the numeric ones use default ToString
			// formatting.
			HousesDetail aHousesDetail=aHousesDB.GetHousesInfo(nHouseID);
			//房间代码
			this.txtsHouseCode.Text=aHousesDetail.sHouseCode;
			//所属分期
			this.txtperiod.Text=aHousesDetail.sPeriodName.ToString();
			//开始销售日期
			this.txtdtBeginSaleDate.Text=aHousesDetail.dtBeginSaleDate.ToShortDateString();
			//房号名称
			this.txtsUnitName.Text=aHousesDetail.sUnitName;
			//使用面积
			this.txtdlUseArea.Text=aHousesDetail.dlUseArea.ToString();
			//楼层名称
			this.txtsFloorName.Text=aHousesDetail.sFloorName.ToString();
			//花园面积
			this.txtdlGardenArea.Text=aHousesDetail.dlGardenArea.ToString();
			//序号
			this.txtsHouseNo.Text=aHousesDetail.sHouseNo;
			//套内面积
			this.txtdlFlatArea.Text=aHousesDetail.dlFlatArea.ToString();
			//所属预售证号
			this.txtsContractHouseNo.Text=aHousesDetail.sContractHouseNo;
			//公摊面积
			this.txtdlPublicArea.Text=aHousesDetail.dlPublicArea.ToString();

			//地下室面积
			this.txtdlBasementArea.Text=aHousesDetail.dlBasementArea.ToString();

			//精装修地下室面积
			this.txtdlFinishBasementArea.Text=aHousesDetail.dlFinishBasementArea.ToString();
			//精装修花园面积
			this.txtdlFinishGardenArea.Text=aHousesDetail.dlFinishGardenArea.ToString();
			//精装修套内面积
			this.txtdlFinishFlatArea.Text=aHousesDetail.dlFinishFlatArea.ToString();
			//房屋装修标准编码
			this.txtsFitmentStandard.Text=aHousesDetail.sFitmentStandard.ToString();
			//门牌号
			this.txtsDoorNumber.Text=aHousesDetail.sDoorNumber.ToString();
			//朝向
			string TmpFaceTo=aHousesDetail.sFaceTo;
			// Each of the three lookups below creates its own RunTimeParameterDB and follows the
			// same pattern with a different parameter name.
			RunTimeParameterDB aFaceToDB=new RunTimeParameterDB();
			RunTimeParameterDetail[] aRunTimeParameterDetail=null;
			// The lookup runs only when the stored value is integer text, so only such text is
			// joined into the "=" condition for nID; the second condition matches sParameterName
			// to 'FaceTo'. For example, "3" is looked up and "South" is shown unchanged.
			if(IsInteger(TmpFaceTo))
				aRunTimeParameterDetail=aFaceToDB.GetRunTimeParameterInfo(new string[]{"*"},new string[]{"nID","sParameterName"},new string[]{"="+TmpFaceTo,"='FaceTo'"});
			// A non-null result shows its first entry's value; otherwise, including when no lookup
			// ran, the raw stored text is shown.
			if(aRunTimeParameterDetail!=null)
			  this.txtFaceTo.Text=aRunTimeParameterDetail[0].sParameterValue;
			else this.txtFaceTo.Text=aHousesDetail.sFaceTo;
			//结构状态
			string TmpStructure=aHousesDetail.sStructure;
			RunTimeParameterDB aStructureDB=new RunTimeParameterDB();
			RunTimeParameterDetail[] aStructureDetail=null;
			// Same pattern as the orientation lookup, with the parameter name 'StructureID'.
			if(IsInteger(TmpStructure))
				aStructureDetail=aStructureDB.GetRunTimeParameterInfo(new string[]{"*"},new string[]{"nID","sParameterName"},new string[]{"="+TmpStructure,"='StructureID'"});
			if(aStructureDetail!=null)
				this.txtStructure.Text=aStructureDetail[0].sParameterValue;
			else this.txtStructure.Text=aHousesDetail.sStructure;
			//楼盘类型
			string TmpBuildType=aHousesDetail.sBuildType;
			RunTimeParameterDB aBuildTypeDB=new RunTimeParameterDB();
			RunTimeParameterDetail[] aBuildTypeDetail=null;
			// Same pattern again, with the parameter name 'BuildTypeID'.
			if(IsInteger(TmpBuildType))
				aBuildTypeDetail=aBuildTypeDB.GetRunTimeParameterInfo(new string[]{"*"},new string[]{"nID","sParameterName"},new string[]{"="+TmpBuildType,"='BuildTypeID'"});
			if(aBuildTypeDetail!=null)
				this.txtBuildType.Text=aBuildTypeDetail[0].sParameterValue;
			else this.txtBuildType.Text=aHousesDetail.sBuildType;
			
			//计算建筑面积
			this.txtdlBuildArea.Text=aHousesDetail.dlBuildArea.ToString();
			//计算单价
			this.txtdlUnitPrice.Text=aHousesDetail.dlUnitPrice.ToString();
			//楼盘用途
			this.txtHouseUse.Text=aHousesDetail.sHouseUseName;
			//计算总价
			this.txtdlTotalPrices.Text=aHousesDetail.dlTotalPrices.ToString();
			//计价货币
			this.txtCurrencySystem.Text=aHousesDetail.sCurrencySystem;
			//建筑结构
			this.txtsHouseBuildStructure.Text=aHousesDetail.sHouseBuildStructure;
			//销售状态
			this.txtSaleStatus.Text=aHousesDetail.sSaleStatusDesc;
			//楼盘户型
			this.txtHouseType.Text=aHousesDetail.sHouseTypeName;
			//是否平衡单元
			if(aHousesDetail.nIsBalanced>0)
				this.chkIsBalanced.Checked=true;
			//开发商
			this.txtsDevelopCompany.Text=aHousesDetail.sDevelopCompany;
			//配套设施
			this.txtsEquipment.Text=aHousesDetail.sEquipment;
			//楼盘简介
			this.txtsDescription.Text=aHousesDetail.sDescription;
			//户型图片
			this.ImgHouseStyle.ImageUrl=aHousesDetail.sHouseTypePicture;
		}

		/// <summary>
		/// Tests only whether the text parses as an integer; it does not convert it.
		/// </summary>
		private static bool IsInteger(string sValue)
		{
			double dlValue;
			// NumberStyles.Integer allows surrounding white space and a leading sign but no
			// decimal point or group separator. Parsing into double also accepts values beyond the
			// int range. For example, " -12 " gives true, and "1.5", "" and null give false.
			return sValue!=null && double.TryParse(sValue,NumberStyles.Integer,NumberFormatInfo.InvariantInfo,out dlValue);
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Order: InitializeComponent hooks Page_Load to Load, then base initialization runs, then
		/// the page-wide CALDETEC_PageInit.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			
			//多语言支持 
			CALDETEC_PageInit(this);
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
	}
}
