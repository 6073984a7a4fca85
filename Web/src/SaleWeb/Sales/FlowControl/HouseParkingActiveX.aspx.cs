/*
 * Writes out by hand a complete HTML page that hosts an ActiveX control for choosing parking
 * spaces, and then ends the response so the page's own markup is never rendered. Page_Load gathers
 * ids from the query string and session. nParkingID decides the parking type and building id
 * passed to the control. nControlID decides the selection options set in window_onload and where
 * the VBScript CustomClickIn handler navigates the parent frames. Session["nParkingProjectID"]
 * remembers the project last shown, so a project change makes the control reload its data.
 */
namespace SaleWeb.Sales.FlowControl
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Configuration;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;
    /// <summary>
	/// HouseParkingActiveX 的摘要说明。
	/// </summary>
	public class HouseParkingActiveX : System.Web.UI.Page
	{
		/// <summary>
		/// These four fields are set and read only within Page_Load.
		/// </summary>
		private int nParkingID;
		private string sReturnUrl;
		private	bool bProjectExchange;
		private int nProjectID;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			int nParkingType =0; //1--楼盘,2--组团,3--楼宇
			int nBuildID =0;
			int nControlID=0;//0-封掉,1--取消封掉,2--明细,3批量信息修改,4-关闭
			int nRegionID =0;
			nProjectID =0;
			string sUrl="";
			bool bIfPageInit = false;
			bProjectExchange = false;
			if(Request.Params["ReturnUrl"]!=null)
				sReturnUrl = Request.Params["ReturnUrl"];
			//获取服务器路径 
			sUrl=ConfigurationSettings.AppSettings["RootPath"];
			// Serves as the control's URLValue and as the base of its CODEBASE cab path.
			sUrl+="/sales";
			
			//获取页面传过来的参数房间ID
			int nHouseID =0;
			int nContrantID =0;
			int nProcessID=0;
			// The parses run in order inside one try, so a bad nHouseID leaves nContractID and
			// nProcessID at 0 as well.
			try
			{
				//intparse有可能出错
				if(Request.Params["nHouseID"]!=null)
					nHouseID = int.Parse(Request.Params["nHouseID"].ToString());
				//获取页面传过来的参数合同ID
				if(Request.Params["nContractID"]!=null)
					nContrantID = int.Parse(Request.Params["nContractID"].ToString());
				//获取页面传过来的参数流程ID
				if(Request.Params["nProcessID"]!=null)
					nProcessID = int.Parse(Request.Params["nProcessID"].ToString());
			}
			catch
			{
			}

			int nOldParkingID = 0 ;
			if(Request.Params["nOldParkingID"]!=null)
				nOldParkingID = int.Parse(Request.Params["nOldParkingID"].ToString());
			
			if(Session["nProjectID"]!=null)
			{
				if(Session["nParkingProjectID"] ==null)
				{
					//当以没有存储一个项目
					Session["nParkingProjectID"] = Session["nProjectID"];
				}
				else if(Session["nParkingProjectID"] != Session["nProjectID"])
				{
					//当前项目交换了
					bProjectExchange = true;
					Session["nParkingProjectID"] = Session["nProjectID"] ;
				}
			}
			
			if(Request.Params["nProjectID"]!=null)
				nProjectID = int.Parse(Request.Params["nProjectID"].ToString());


			// Only when nParkingID is given does the page send a building id to the control; an id
			// of 0 is treated as allot type 1 without a database read.
			if(Request.Params["nParkingID"]!=null)
			{
				int nAllotTypeID = 0;
				bIfPageInit = true;
				nParkingID = int.Parse(Request.Params["nParkingID"]);
				ParkingsDB aParkingsDB = new ParkingsDB();
				ParkingsDetail aParkingsDetail = new ParkingsDetail();
				if(nParkingID!=0)
				{
					aParkingsDetail = aParkingsDB.GetParkingsInfo(nParkingID);
					nAllotTypeID = aParkingsDetail.nAllotTypeID ;
				}
				else
				{
					nAllotTypeID = 1;
				}
				// Type 1 needs no building. Type 2 takes the first building found in the parking's
				// region. Type 3 uses the parking's own building. Any other value leaves
				// nParkingType and nBuildID at 0.
				switch(nAllotTypeID)
				{
					case 1: //车库
						nParkingType = 1;
						break;
					case 2: //车位类型
						nRegionID = aParkingsDetail.nRegionID;
						BuildingsDB aBuildingsDB = new BuildingsDB();
						string sField = "nBuildingID" ;
						string sColumnKey = "nRegionID";
						string sValue = " = " + nRegionID.ToString() ;
						// If no building is returned, nBuildID stays 0.
						BuildingsDetail[] aBuildingsDetail = aBuildingsDB.GetBuildingsInfo(sField,sColumnKey,sValue);
						if(aBuildingsDetail!=null)
							nBuildID = aBuildingsDetail[0].nBuildingID;
						nParkingType = 2;
						break;
					case 3: //车库区域
						nBuildID = aParkingsDetail.nBuildingID;
						nParkingType = 3;
						break;
					default:
						break;
				}
			}
			else
			{
				//车库业务
				nParkingType=1;
			}
			
			// Without this parameter nControlID stays 0, which gets the same options and click
			// target as an unknown value.
			if(Request.Params["nControlID"]!=null)
				nControlID = int.Parse(Request.Params["nControlID"].ToString());
			string RaaRes="";
			
			RaaRes = "<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 4.0 Transitional//EN' >\n";
			RaaRes+="<HTML><HEAD>\n";
			RaaRes+="<TITLE></TITLE>\n";
			RaaRes+="<META NAME='GENERATOR' Content='Microsoft Visual Studio 7.0'>\n";
			RaaRes+="<script id='clientEventHandlersJS' language='javascript'>\n";
			RaaRes+="function window_onload() {\n";
			RaaRes+="Dmfcbuildingactive1.URLValue=\""+sUrl+"\";\n";
			RaaRes+="Dmfcbuildingactive1.IsParking = 1;\n";//计技车位标志
			RaaRes+="Dmfcbuildingactive1.nParkingType="+nParkingType.ToString()+";\n";//计技车位类型标志
			RaaRes+="Dmfcbuildingactive1.nStatusType=2;\n";//计技车位类型标志
			// Picks the control's selection options. Value 1 adds none. Values 3 and 31 pass the
			// project id and force bProjectExchange, so the reload flag below is always written
			// for them.
			switch(nControlID)
			{
				case 0:
					//车位业务
					RaaRes+="Dmfcbuildingactive1.IsMutiSelect = 1;\n";
				    RaaRes+="Dmfcbuildingactive1.IsInitFireHouseID = 0;\n";
					break;
				case 1:
					break;
				case 2:
					//车位明细
					RaaRes+="Dmfcbuildingactive1.IsMutiSelect = 0;\n";//计技车位选择类型
                    break;
				case 3:
					//批量插入
					bProjectExchange = true;
					RaaRes+="Dmfcbuildingactive1.ProjectIDValue="+nProjectID.ToString()+";\n";
					RaaRes+="Dmfcbuildingactive1.IsMutiSelect = 0;\n";//计技车位选择类型
					break;
				case 31:
					//批量删除房间
					bProjectExchange = true;
					RaaRes+="Dmfcbuildingactive1.ProjectIDValue="+nProjectID.ToString()+";\n";
					RaaRes+="Dmfcbuildingactive1.IsMutiSelect = 0;\n";//计技车位选择类型
					break;
				case 15:
					RaaRes+="Dmfcbuildingactive1.IsMutiSelect = 1;\n";
				    RaaRes+="Dmfcbuildingactive1.IsInitFireHouseID = 1;\n";
					break;
				default:
					RaaRes+="Dmfcbuildingactive1.IsMutiSelect = 1;\n";
				    RaaRes+="Dmfcbuildingactive1.IsInitFireHouseID = 0;\n";
					break;
			}
			if(bIfPageInit)
			{
				//当页面完成初始化之后
				RaaRes+="Dmfcbuildingactive1.BuildIDValue="+nBuildID.ToString()+";\n";
			}
			if(bProjectExchange)
				//当组件需要重新装载数据的时候
				RaaRes+="Dmfcbuildingactive1.IsGetBufferData =1;\n";
			// InitTran is written last, after every property it may depend on has been set.
			RaaRes+="Dmfcbuildingactive1.InitTran();\n";
			RaaRes+="}</script>\n";
			RaaRes+="</HEAD>\n";
			RaaRes+="<BODY ms_positioning='GridLayout'  onload='return window_onload()'>\n";
			RaaRes+="<TABLE height='360' cellSpacing='0' cellPadding='0' width='320' border='0' ms_2d_layout='TRUE'>\n";
			RaaRes+="<TR vAlign='top'><TD width='320' height='360'>\n";
			RaaRes+="<TABLE id='Table1' cellSpacing='0' cellPadding='0' width='320' border='0' height='360'>\n";
			RaaRes+="<tr><TD align='middle' width='100%' height='100%'>\n";
			RaaRes+="<OBJECT id='Dmfcbuildingactive1' style='Z-INDEX: -1; LEFT: 0px; POSITION: absolute; TOP: 0px' classid='clsid:96CDCE6A-46A4-4BFB-A6BF-D550357D0CE3' VIEWASTEXT\n";
			RaaRes+="CODEBASE=\""+sUrl+"/ActiveX/wm.cab#version=3,0,1,3\">\n";
			RaaRes+="<PARAM NAME='_Version' VALUE='65536'>\n";
			RaaRes+="<PARAM NAME='_ExtentX' VALUE='9950'>\n";
			RaaRes+="<PARAM NAME='_ExtentY' VALUE='8500'>\n";
			RaaRes+="<PARAM NAME='_StockProps' VALUE='0'>\n";
			RaaRes+="</OBJECT>\n";
			RaaRes+="<script language='vbscript'>\n";
			// The click handler routes by nControlID. Value 4 leaves it empty. Value 2 opens the
			// detail page in the Main frame with the house, contract, process and project ids.
			// Values 3 and 31 open the batch input or batch delete pages. Values 0, 1, 15 and any
			// other send the chosen id to the Parkingflowcontrol frame.
			RaaRes+="sub Dmfcbuildingactive1_CustomClickIn()\n";
			switch(nControlID)
			{
				case 0:
					//封掉车位
					RaaRes+="parent.Parkingflowcontrol.location=\"Parking/Parkingflowcontrol.aspx?nParkingID=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
				case 2:
					//车位显示明细
					RaaRes+="Parent.Main.location=\"SelectHouseParkingDetail.aspx?nParkingID=\" & Dmfcbuildingactive1.GetHouseID& \"&nHouseID="+nHouseID.ToString()+"&nContractID="+nContrantID.ToString()+"&nProcessID="+nProcessID.ToString()+"&nProjectID="+nProjectID.ToString()+"\"\n";
					break;
				case 3:
					//批量车位数据输入
					RaaRes+="parent.Main.location=\"../ProjectSetting/HouseMaintenance/BatchDataInputMain.aspx?nProjectID="+nProjectID.ToString()+"&nHouseID=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
				case 31:
					//批量车位数据删除
					RaaRes+="parent.Main.location=\"../ProjectSetting/HouseMaintenance/BatchDataDeleteMain.aspx?nProjectID="+nProjectID.ToString()+"&nHouseID=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
				case 4:
					//关掉窗口
					break;
				case 15:
					//车位业务
					RaaRes+="parent.Parkingflowcontrol.location=\"Parking/Parkingflowcontrol.aspx?nParkingID=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
				default:
					//车位业务
					RaaRes+="parent.Parkingflowcontrol.location=\"Parking/Parkingflowcontrol.aspx?nParkingID=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
			}
			RaaRes+="end sub\n";
			RaaRes+="</script>\n";
			RaaRes+="</TD>\n";
			RaaRes+="</tr>\n";
			RaaRes+="</TABLE>\n";
			RaaRes+="</TD></TR></TABLE></BODY></HTML>";
			Response.Write(RaaRes);
			// Ends the response here, so only the text built above reaches the browser.
			Response.End();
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
