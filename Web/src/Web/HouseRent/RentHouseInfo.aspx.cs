/*
 * Shows one house's details for the rental screens and lets the user change its rent status. On
 * each load the page takes a house ID from the request, then the session, and otherwise a fixed
 * default. It reads the house through HousesDB and copies its fields into the text boxes. Face-to
 * and structure codes are turned into display text through RunTimeParameterDB lookups. The only
 * button appears when nHouseRentStatus is 204, and clicking it asks ChangeHouseRentStatus to set
 * the house to 205, then logs the change and returns a script alert.
 */
namespace Web.HouseRent
{
	using System;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.Web;
	using CALDETEC.BusinessRules;
	using CALDETEC.Common.Data;
	using CALDETEC.Common.Debug;
	using CALDETEC.DataAccess;

	public class RentHouseInfo : CALDETEC.Web.PageBase
	{
		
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
		protected System.Web.UI.WebControls.Label lblsUnitName;
		protected System.Web.UI.WebControls.TextBox txtdtBeginSaleDate;
		protected System.Web.UI.WebControls.Label lbldtBeginSaleDate;
		protected System.Web.UI.WebControls.Label lblnPeriodID;
		protected System.Web.UI.WebControls.TextBox txtsHouseCode;
		protected System.Web.UI.WebControls.Label lblsHouseCode;
		protected System.Web.UI.WebControls.TextBox txtperiod;
		protected System.Web.UI.WebControls.TextBox txtFaceTo;
		protected System.Web.UI.WebControls.TextBox txtStructure;
		protected System.Web.UI.WebControls.TextBox txtHouseUse;
		protected System.Web.UI.WebControls.TextBox txtBuildType;
		protected System.Web.UI.WebControls.TextBox txtCurrencySystem;
		protected System.Web.UI.WebControls.TextBox txtSaleStatus;
		protected System.Web.UI.WebControls.TextBox txtHouseType;
		protected System.Web.UI.WebControls.Image ImgHouseStyle;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.CheckBox chkIsBalanced;


		/// <summary>
		/// Runs on every request, including the postback from Button1, so each time the fields are
		/// reloaded from the database and overwrite anything typed into the boxes.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			int nhouseid=8;
			int nHouseRentStatus=0;
			if (Request.Params["nHouseID"]!=null)
				nhouseid=int.Parse(Request.Params["nHouseID"]);
			else if (Session["nHouseID"]!=null)
				nhouseid=int.Parse(Session["nHouseID"].ToString());
			//修改房源状态
			if (Request.Params["nHouseRentStatus"]!=null)
			{
				// A value that is not a whole number makes int.Parse throw, so the page fails
				// rather than hiding the button.
				nHouseRentStatus=int.Parse(Request.Params["nHouseRentStatus"].ToString());
			}
			else
			{
				Button1.Visible=false;
				Button1.Enabled=false;
			}
			
			// This check alone decides the button's final state, whatever the else branch above
			// did: nHouseRentStatus=204 shows and enables it, while 203, or a missing parameter
			// that leaves the value at 0, hides and disables it.
			if (nHouseRentStatus==204)
			{
				Button1.Visible=true;
				Button1.Enabled=true;
			}
			else
			{
				Button1.Visible=false;
				Button1.Enabled=false;
			}
			
			//房源信息
			HousesDetail hdetail=new HousesDB().GetHousesInfo(nhouseid);			
			txtsHouseCode.Text=hdetail.sHouseCode;//名称
			//项目信息
			txtperiod.Text=hdetail.sPeriodName;
			// ToShortDateString uses the server's current culture, so the date format shown
			// follows that setting.
			txtdtBeginSaleDate.Text=hdetail.dtBeginSaleDate.ToShortDateString();
			txtsUnitName.Text=hdetail.sUnitName;

			// Areas and prices are turned to text with ToString and no fixed format, so decimal
			// separators also follow the current culture.
			txtdlUseArea.Text=hdetail.dlUseArea.ToString();
			txtsFloorName.Text=hdetail.sFloorName;
			txtdlGardenArea.Text=hdetail.dlGardenArea.ToString();
			txtsHouseNo.Text=hdetail.sHouseNo;
			txtdlFlatArea.Text=hdetail.dlFlatArea.ToString();
			txtsContractHouseNo.Text=hdetail.sContractHouseNo;
			txtdlPublicArea.Text=hdetail.dlPublicArea.ToString();
			//房间朝向
			string strFaceTo=hdetail.sFaceTo;

			RunTimeParameterDB RTPM= new RunTimeParameterDB();
			// The three arrays give the selected columns, the filter columns and, in the same
			// order, each filter's condition text, so a stored code of 3 becomes the conditions
			// "=3" and "='FaceTo'"; the first row's sParameterValue is shown, and a null result
			// shows the raw code instead.
			RunTimeParameterDetail[] pFaceToClass=RTPM.GetRunTimeParameterInfo(new string[] {"*"},new string[] {"nID","sParameterName"},new string[] {"=" +strFaceTo,"='FaceTo'"});
			if (pFaceToClass!=null)
				txtFaceTo.Text=pFaceToClass[0].sParameterValue;
			else
				txtFaceTo.Text=hdetail.sFaceTo;
			//结构
			string structureclass=hdetail.sStructure;

			RunTimeParameterDB RTPM2= new RunTimeParameterDB();
			// Same lookup pattern as the face-to field, with StructureID as the parameter name;
			// when the lookup returns null, the stored structure code stays on screen.
			RunTimeParameterDetail[] pstructureclass=RTPM2.GetRunTimeParameterInfo(new string[] {"*"},new string[] {"nID","sParameterName"},new string[] {"=" +structureclass,"='StructureID'"});
			if (pstructureclass!=null)
				txtStructure.Text=pstructureclass[0].sParameterValue;
			else
				txtStructure.Text=hdetail.sStructure;
			txtdlBuildArea.Text=hdetail.dlBuildArea.ToString();
			txtdlUnitPrice.Text=hdetail.dlUnitPrice.ToString();
			
			txtHouseUse.Text=hdetail.sHouseUseName;
			txtdlTotalPrices.Text=hdetail.dlTotalPrices.ToString();
			txtBuildType.Text=hdetail.sBuildType;
			txtCurrencySystem.Text=hdetail.sCurrencySystem;
			txtsHouseBuildStructure.Text=hdetail.sHouseBuildStructure;
			//房间状态
			txtSaleStatus.Text=hdetail.sSaleStatusDesc;
			txtHouseType.Text=hdetail.sHouseTypeName;
			// The box is only ever checked here and never cleared, so a zero or negative
			// nIsBalanced leaves the control in whatever state it already had.
			if (hdetail.nIsBalanced>0)
				chkIsBalanced.Checked=true;
			//开发商
			txtsDevelopCompany.Text=hdetail.sDevelopCompany;
			//设施描述
			txtsEquipment.Text=hdetail.sEquipment;
			//描述
			txtsDescription.Text=hdetail.sDescription;
			//平面图图片
			ImgHouseStyle.ImageUrl=hdetail.sHouseTypePicture;
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the Click and Load handlers before base.OnInit runs, so they
		/// are attached before those events are raised; CALDETEC_PageInit is then called with this
		/// page after the base initialization.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Finds the house ID the same way Page_Load does, but returns without changing anything
		/// when neither the request nor the session supplies one, so the default 8 is never updated
		/// from here.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			int nHouseID=8;			
			if (Request.Params["nHouseID"]!=null)
				nHouseID=int.Parse(Request.Params["nHouseID"]);
			else if (Session["nHouseID"]!=null)
				nHouseID=int.Parse(Session["nHouseID"].ToString());
			else
				return;
			
			ChangeHouseRentStatus ChgHRS=new ChangeHouseRentStatus();
			//将状态修改为“空房”
			int result=ChgHRS.BuildTractChangeHouseRentStatue(nHouseID,205);	
			// A result of zero or more counts as success and is logged with the house ID and
			// target status; a negative result only shows the error alert and writes no log.
			// Either alert script is written straight into the response, ahead of the page's
			// rendered markup.
			if (result>=0)
			{
				TraceDebug.nWriteLog(Log.Precedures.系统管理,"租赁管理:修改房间状态和房间信息查询页面","RentHouseInfo","房间状态修改成功,房间号："+nHouseID.ToString()+"，目标值RentStatus=205");
				Response.Write("<script language = 'javascript'>alert('修改完成！');</script>");
			}
			else
				Response.Write("<script language = 'javascript'>alert('修改出错！');</script>");
		}

	}
}
