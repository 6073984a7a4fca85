/*
 * Builds a complete HTML page by string concatenation that hosts an embedded COM object with the
 * id Dmfcbuildingactive1, and writes it straight to the response. Page_Load first reads request
 * parameters and session state, taking a building ID either from a house lookup or from
 * nBuildingID. It then emits a JavaScript onload function that sets the object's properties
 * according to nControlID and calls InitTran. After that it emits VBScript click handlers that
 * send a parent frame to a page, also chosen by nControlID, passing the house ID the object
 * reports.
 */
namespace Web.Sales
{
	using System;
	using System.Configuration;
	using System.Resources;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using CALDETEC.DataAccess;
	using CALDETEC.Common.Data;

	public class ActiveX : System.Web.UI.Page
	{   	
		/// <summary>
		/// These text boxes only carry request values within this method; cases 2 and 6 of the
		/// click-handler switch URL-encode their Text into the generated links.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnDiscountID;
		protected System.Web.UI.WebControls.TextBox txtnMarkingActivityID;
		protected System.Web.UI.WebControls.TextBox txtReturnUrl;
		protected System.Web.UI.WebControls.TextBox txtOldHouseID;
		/// <summary>
		/// Reset on every load and set true only when the session project differs from the one
		/// recorded last time; it makes the script set IsGetBufferData to 1.
		/// </summary>
		private bool bProjectExchange=false;
		
		private void Page_Load(object sender, System.EventArgs e)
		{						
			int nProjectID=0;			
			int nBuildID=0;
			int houseID=0;
			int nControlID=0;
			// Stays -1 when nFixPricePlanID is absent or blank, so case 4 then builds a link with
			// nFixPricePlanID=-1.
			int nFixPricePlanID=-1;
			string strUrl="";
			bool bBuildID=false;

			bProjectExchange=false;

			// For example, RootPath "/app" gives "/app/sales", and no RootPath gives "/sales". The
			// result is used both for URLValue and for the CODEBASE of the object.
			if( ConfigurationSettings.AppSettings["RootPath"]!=null )
			{
				strUrl= ConfigurationSettings.AppSettings["RootPath"];
			}
			else
			{
				strUrl="";
			}
			strUrl+="/sales";
			
			if(Request.Params["nDiscountID"]!=null)
				this.txtnDiscountID.Text=Request.Params["nDiscountID"].ToString();

			if(Request.Params["nMarkingActivityID"]!=null)
				this.txtnMarkingActivityID.Text=Request.Params["nMarkingActivityID"].ToString();

			// int.Parse throws on a non-numeric HouseID. If the lookup returns null, bBuildID is
			// still true while nBuildID stays 0, so BuildIDValue "0" is emitted.
			if(Request.Params["HouseID"]!=null)
			{
				bBuildID=true;
				houseID=int.Parse(Request.Params["HouseID"].ToString());

				HousesDetail hdSingle = new HousesDetail();
				HousesDB hdb = new HousesDB();

				hdSingle = hdb.GetHousesInfo(houseID);
				if (hdSingle != null)
				{
					nBuildID = hdSingle.nBuildingID;
				}
			}

			if(Request.Params["nProjectID"]!=null)
				nProjectID=int.Parse(Request.Params["nProjectID"].ToString());

			// Read after HouseID, so when both are given nBuildingID overrides the building found
			// through the house.
			if(Request.Params["nBuildingID"]!=null)//如果选择了楼层ID，重新初始化楼层选择表
			{
				bBuildID=true;
				nBuildID=int.Parse(Request.Params["nBuildingID"].ToString());
			}

			if(Request.Params["nOldHouseID"]!=null)
				this.txtOldHouseID.Text=Request.Params["nOldHouseID"].ToString();

			// On the first pass nHouseProjectID is copied from nProjectID. Later, any difference
			// by Equals flags a project change and records the new project, so the flag is raised
			// only once for each change.
			if(Session["nProjectID"]!=null)//检查是否项目更换
			{
				if(Session["nHouseProjectID"]==null)
					Session["nHouseProjectID"]=Session["nProjectID"];
				else if(!Session["nHouseProjectID"].Equals(Session["nProjectID"]))
					{
						bProjectExchange=true;
						Session["nHouseProjectID"]=Session["nProjectID"];
					}					
			}

			if(Request.Params["ReturnUrl"]!=null)
				this.txtReturnUrl.Text=Request.Params["ReturnUrl"].ToString();

			if(Request.Params["nControlID"]!=null)
				nControlID=int.Parse(Request.Params["nControlID"].ToString());	
	
			// Unlike the other numeric parameters, a blank value here is skipped rather than
			// parsed.
			if(Request.Params["nFixPricePlanID"] != null && Request.Params["nFixPricePlanID"].Trim() != "")
				nFixPricePlanID=int.Parse(Request.Params["nFixPricePlanID"].ToString());

			string strHtml="";

 			// The script in the head refers to the object declared later in the body; it only runs
 			// from the body's onload, after the object exists.
 			strHtml="<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 4.0 Transitional//EN' >\n";
		
			strHtml+="<HTML><HEAD>\n";
			strHtml+="<TITLE></TITLE>\n";
			strHtml+="<META NAME='GENERATOR' Content='Microsoft Visual Studio 7.0'>\n";
			strHtml+="<script id='clientEventHandlersJS' language='javascript'>\n";

			strHtml+="function window_onload() {\n";

			strHtml+="Dmfcbuildingactive1.IsParking = 0;\n";		
			if(bBuildID)
				strHtml+="Dmfcbuildingactive1.BuildIDValue=\""+nBuildID.ToString()+"\";\n";
			if(bProjectExchange)
                strHtml+="Dmfcbuildingactive1.IsGetBufferData =1;\n";
			// A missing nControlID stays 0, so it takes case 0: multi-select with
			// IsInitFireHouseID 0. Case 3, for example, also turns on IsFireBuildingID and passes
			// ProjectIDValue unquoted as a number.
			switch (nControlID)
			{
				case 0://公开查看
					strHtml+="Dmfcbuildingactive1.IsMutiSelect = 1;\n";
					strHtml+="Dmfcbuildingactive1.IsInitFireHouseID = 0;\n";
					break;
				case 1://价格变更
					strHtml+="Dmfcbuildingactive1.IsMutiSelect = 1;\n";
					break;
				case 2://客户查看
					strHtml+="Dmfcbuildingactive1.IsMutiSelect = 1;\n";
					break;
				case 3://价格一二三级联控
					strHtml+="Dmfcbuildingactive1.IsMutiSelect = 1;\n";
					strHtml+="Dmfcbuildingactive1.IsInitFireHouseID = 1;\n";
					strHtml+="Dmfcbuildingactive1.IsFireBuildingID = 1;\n";
					strHtml+="Dmfcbuildingactive1.ProjectIDValue="+nProjectID.ToString()+";\n";
					break;
				case 4://优惠审批-价格方案
					strHtml+="Dmfcbuildingactive1.IsMutiSelect = 1;\n";
					break;
				case 5://房屋设定-特殊事件
					strHtml+="Dmfcbuildingactive1.IsMutiSelect = 1;\n";
					break;
				case 6://价格方案-楼盘销售-回收房源：
					strHtml+="Dmfcbuildingactive1.IsMutiSelect = 0;\n";//不允许多选
					strHtml+="Dmfcbuildingactive1.IsInitFireHouseID = 1;\n";
					strHtml+="Dmfcbuildingactive1.ProjectIDValue="+nProjectID.ToString()+";\n";
					break;
				case 10://销控管理
					strHtml+="Dmfcbuildingactive1.IsMutiSelect = 0;\n";//不允许多选
					strHtml+="Dmfcbuildingactive1.IsInitFireHouseID = 1;\n";
					strHtml+="Dmfcbuildingactive1.ProjectIDValue="+nProjectID.ToString()+";\n";
					break;
				case 11://销控管理
					strHtml+="Dmfcbuildingactive1.IsMutiSelect = 0;\n";//不允许多选
					strHtml+="Dmfcbuildingactive1.IsInitFireHouseID = 1;\n";
					strHtml+="Dmfcbuildingactive1.IsFireBuildingID = 0;\n";
					strHtml+="Dmfcbuildingactive1.ProjectIDValue="+nProjectID.ToString()+";\n";
					break;
				case 21://销控管理－ 批量删除
					strHtml+="Dmfcbuildingactive1.IsMutiSelect = 0;\n";//不允许多选
					strHtml+="Dmfcbuildingactive1.IsInitFireHouseID = 1;\n";
					strHtml+="Dmfcbuildingactive1.IsFireBuildingID = 0;\n";
					strHtml+="Dmfcbuildingactive1.ProjectIDValue="+nProjectID.ToString()+";\n";
					break;
				case 12://销售签约
					strHtml+="Dmfcbuildingactive1.IsMutiSelect = 0;\n";//不允许多选
					strHtml+="Dmfcbuildingactive1.IsInitFireHouseID = 1;\n";
					strHtml+="Dmfcbuildingactive1.ProjectIDValue="+nProjectID.ToString()+";\n";
					break;
				case 22://预定、非正常退订、预警
					strHtml+="Dmfcbuildingactive1.IsMutiSelect = 0;\n";//不允许多选
					strHtml+="Dmfcbuildingactive1.IsInitFireHouseID = 1;\n";
					strHtml+="Dmfcbuildingactive1.ProjectIDValue="+nProjectID.ToString()+";\n";
					break;
				// Any value not listed, such as 7, gets multi-select, and IsInitFireHouseID is 1
				// only when a building ID was supplied by either parameter.
				default:
					strHtml+="Dmfcbuildingactive1.IsMutiSelect = 1;\n";
					if(bBuildID)
						strHtml+="Dmfcbuildingactive1.IsInitFireHouseID = 1;\n";
					else
						strHtml+="Dmfcbuildingactive1.IsInitFireHouseID = 0;\n";
					break;
			}

			// nStatusType is 1 only for nControlID 22; every other value, including unlisted ones,
			// gets 2.
			if(nControlID==22)
				strHtml+="Dmfcbuildingactive1.nStatusType=1;\n";
			else
				strHtml+="Dmfcbuildingactive1.nStatusType=2;\n";

			// URLValue and the earlier properties are set before InitTran is called, so the object
			// starts with them in place.
			strHtml+="Dmfcbuildingactive1.URLValue=\""+strUrl+"\";\n";
			strHtml+="Dmfcbuildingactive1.InitTran();\n";
			strHtml+="}";

			strHtml+="</script>\n";
			strHtml+="</HEAD>\n";

			strHtml+="<BODY ms_positioning='GridLayout'  onload='return window_onload()'>\n";
			strHtml+="<TABLE height='360' cellSpacing='0' cellPadding='0' width='320' border='0' ms_2d_layout='TRUE'>\n";
			strHtml+="<TR vAlign='top'><TD width='320' height='360'>\n";
			strHtml+="<TABLE id='Table1' cellSpacing='0' cellPadding='0' width='320' border='0' height='360'>\n";
			strHtml+="<tr><TD align='middle' width='100%' height='100%'>\n";
			// The download location of the cab follows RootPath through strUrl, the same base the
			// object receives as URLValue.
			strHtml+="<OBJECT id='Dmfcbuildingactive1' style='Z-INDEX: -1; LEFT: 0px; POSITION: absolute; TOP: 0px' classid='clsid:96CDCE6A-46A4-4BFB-A6BF-D550357D0CE3' VIEWASTEXT\n";
			strHtml+="CODEBASE=\""+strUrl+"/ActiveX/wm.cab#version=3,0,1,3\">\n";
			strHtml+="<PARAM NAME='_Version' VALUE='65536'>\n";
			strHtml+="<PARAM NAME='_ExtentX' VALUE='9950'>\n";
			strHtml+="<PARAM NAME='_ExtentY' VALUE='8500'>\n";
			strHtml+="<PARAM NAME='_StockProps' VALUE='0'>\n";
			strHtml+="</OBJECT>\n";
			// The VBScript sub names follow the objectid_eventname pattern, which is how the
			// browser binds them to the object's CustomClickIn and BuildingClickIn events.
			strHtml+="<script language='vbscript'>\n";
			strHtml+="sub Dmfcbuildingactive1_CustomClickIn()\n";

			int nPrecedencyContractID=0;
			switch (nControlID)
			{
				case 1://价格变更
					// Each case builds a VBScript expression that joins a fixed URL with
					// GetHouseID using &, so the house ID is read from the object at click time,
					// not on the server.
					strHtml+="parent.showflowcontrol.location=\"./FlowControl/PrecedencyControl.aspx?houseid=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
				case 2://客户查看
					// The old house ID and return URL are URL-encoded so they stay single query
					// values inside the generated link.
					strHtml+="parent.showflowcontrol.location=\"UCHouseInfo.aspx?nOldHouseID="+Server.UrlEncode(this.txtOldHouseID.Text)+"&ReturnUrl="+Server.UrlEncode(this.txtReturnUrl.Text)+"&houseid=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
				case 3://价格管理
					strHtml+="parent.Bottom.location=\"../MarketingManage/PriceManangeBottom.aspx?nHouseID=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
				case 4://优惠审批
					strHtml+="parent.PriceMain.location=\"../MarketingManage/HousePricePlanMain.aspx?nFixPricePlanID="+nFixPricePlanID.ToString()+"&nHouseID=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
				case 5://特殊事件
					strHtml+="parent.showflowcontrol.location=\"./SalesSpecial/HouseEventHistory.aspx?houseid=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
				case 6://实体优惠审批-回收
					strHtml+="parent.MarketingSaveRoomEntity.location=\"../MarketingManage/MarketingSaveRoomEntity.aspx?nDiscountID="+Server.UrlEncode(this.txtnDiscountID.Text)+"&nMarkingActivityID="+Server.UrlEncode(this.txtnMarkingActivityID.Text)+"&nEntity=1&houseid=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
				case 10://销控管理
					strHtml+="parent.showflowcontrol.location=\"../SalesControl/ControlSelect.aspx?houseid=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
				case 11://项目销售基本信息配置
					strHtml+="parent.Main.location=\"../ProjectSetting/HouseMaintenance/BatchDataInputMain.aspx?nProjectID="+nProjectID.ToString()+"&nProductType=1&nHouseID=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
				case 21://项目销售基本信息配置 - 删除
					strHtml+="parent.Main.location=\"../ProjectSetting/HouseMaintenance/BatchDataDeleteMain.aspx?nProjectID="+nProjectID.ToString()+"&nProductType=1&nHouseID=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
					
				case 12://销售签约
					strHtml+="parent.FrmView.location=\"../MarketingManage/FrameViewHouse.aspx?HouseID=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
				case 22://预定、非正常退订、预警
		  
					// When nPrecedencyContractID is present it is parsed and written back as a
					// number, so a non-numeric value throws here instead of reaching the link.
					if(Request.Params["nPrecedencyContractID"]!=null)
					{
						nPrecedencyContractID=0;
						nPrecedencyContractID=int.Parse(Request.Params["nPrecedencyContractID"].ToString());
						strHtml+="parent.showflowcontrol.location=\"..\\HouseRent\\HouseRentflowcontrol.aspx?nPrecedencyContractID="+nPrecedencyContractID.ToString()+"&HouseID=\" & Dmfcbuildingactive1.GetHouseID\n";
					}
					else
						strHtml+="parent.showflowcontrol.location=\"..\\HouseRent\\HouseRentflowcontrol.aspx?houseid=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
				// Covers 0 and every unlisted value. It points to flowcontrol.aspx relative to the
				// hosting page, with or without the contract ID.
				default:
					if(Request.Params["nPrecedencyContractID"]!=null)
					{
						int nPrecedencyContractID1=0;
						nPrecedencyContractID1=int.Parse(Request.Params["nPrecedencyContractID"].ToString());
						strHtml+="parent.showflowcontrol.location=\"flowcontrol.aspx?nPrecedencyContractID="+nPrecedencyContractID1.ToString()+"&HouseID=\" & Dmfcbuildingactive1.GetHouseID\n";
					}
					else
						strHtml+="parent.showflowcontrol.location=\"flowcontrol.aspx?houseid=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
			}
			strHtml+="end sub\n";

			// The building click handler is the same for every nControlID and always loads the
			// price management page in the Main frame.
			strHtml+="sub Dmfcbuildingactive1_BuildingClickIn()\n";
			strHtml+="parent.Main.location=\"../MarketingManage/PriceManangeMain.aspx?nBuildingID=\" & Dmfcbuildingactive1.GetBuildingIDValue\n";
			strHtml+="end sub\n";

			strHtml+="</script>\n";
			strHtml+="</TD>\n";
			strHtml+="</tr>\n";
			strHtml+="</TABLE>\n";
			strHtml+="</TD></TR></TABLE></BODY></HTML>";
		  
			// Response.End stops the request after the write, so nothing from the page's own
			// markup is rendered after the generated HTML.
			Response.Write(strHtml);
			Response.End();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load to the Load event; it must run before base.OnInit
		/// so the handler is in place when the page loads.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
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
