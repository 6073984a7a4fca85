/*
 * Builds a complete HTML page as one string and writes it straight to the response. The page hosts
 * an embedded ActiveX object, a script that configures it on load and a VBScript click handler.
 * Page_Load gathers its inputs from request parameters, session values and the RootPath app
 * setting, and may look up a parking record and a building to choose the parking type and building
 * ID. nControlID then picks both the control settings and the frame page that a click opens, which
 * is passed the object's GetHouseID.
 */
namespace Web.Sales
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class ParkingActiveX : System.Web.UI.Page
	{
		/// <summary>
		/// Fields hold per-request values: nParkingID is set only when the nParkingID parameter is
		/// present, sReturnUrl only when ReturnUrl is, and bProjectExchange, when true, makes the
		/// script set IsGetBufferData to 1.
		/// </summary>
		private int nParkingID;		
		// 返回URL
		private string sReturnUrl; 
		// 项目变化
		private bool bProjectExchange;
		// 项目ID
		private int nProjectID;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// i becomes nParkingType: 1 with no parking ID, an ID of 0, or allot type 1; 2 or 3
			// for those allot types; it stays 0 for any other allot type.
			int i=0;
			int nBuildID=0;
			// n is the old parking ID, used only in the nControlID 2 navigation URL.
			int n=0;
			int nControlID=0;
			//项目ID
			nProjectID=0;			
			string sWebUrl = "";
			bool bHaveParkingID = false;
			bProjectExchange = false;

			if(Request.Params["ReturnUrl"] != null )
				sReturnUrl = Request.Params["ReturnUrl"];
			
			//获取WEB服务地址
			sWebUrl=System.Configuration.ConfigurationSettings.AppSettings["RootPath"];
			// For a RootPath of /app this gives /app/sales, the base for both the control's
			// URLValue and the cab download path.
			sWebUrl += "/sales";

			if(Request.Params["nOldParkingID"]!=null)
				n=int.Parse(Request["nOldParkingID"].ToString());
			// The first request with a project records it as nParkingProjectID; a later request
			// whose session nProjectID differs from the recorded one flags a project change and
			// records the new one.
			if(Session["nProjectID"]!=null)
				if(Session["nParkingProjectID"]==null)
					Session["nParkingProjectID"]=Session["nProjectID"];
				else if(Session["nParkingProjectID"]!=Session["nProjectID"])
				{
					bProjectExchange=true;
					Session["nParkingProjectID"]=Session["nProjectID"];
				}
			// nProjectID is emitted only for nControlID 3 and 31.
			if(Request.Params["nProjectID"] != null )
				nProjectID = int.Parse(Request.Params["nProjectID"].ToString());	

			if(Request.Params["nParkingID"]!=null)
			{
				int nAllotTypeID = 0;
				bHaveParkingID = true;
				int nRegionID = 0;
				nParkingID=int.Parse(Request.Params["nParkingID"]);
				CALDETEC.Common.Data.ParkingsDetail objParkingsDetail=new CALDETEC.Common.Data.ParkingsDetail();
				// An ID of 0 skips the lookup and uses allot type 1, so the empty detail object is
				// never read.
				if(nParkingID != 0 )
				{
					objParkingsDetail=new CALDETEC.DataAccess.ParkingsDB().GetParkingsInfo(nParkingID);
					nAllotTypeID = objParkingsDetail.nAllotTypeID;
				}
				else
					nAllotTypeID = 1;

				switch(nAllotTypeID)
				{
					case 1:
						i=1;
						break;
					case 2:
						// Filters buildings by region as a column name plus an operator string,
						// e.g. region 5 gives " = 5", and takes the first building's ID.
						nRegionID = objParkingsDetail.nRegionID;
						string aColName="nBuildingID";
						string aQueryColName="nRegionID";
						string sOperator=" = "+ nRegionID.ToString();
						CALDETEC.Common.Data.BuildingsDetail[] objBuildingsDetail=new CALDETEC.DataAccess.BuildingsDB().GetBuildingsInfo(aColName,aQueryColName,sOperator);
						// A null result leaves nBuildID at 0.
						if (objBuildingsDetail!=null)
							nBuildID = objBuildingsDetail[0].nBuildingID;
						i=2;
						break;
					case 3:
						nBuildID=objParkingsDetail.nBuildingID;
						i=3;
						break;
				}
			}
			else
				i=1;

			if(Request.Params["nControlID"]!=null)
				nControlID = int.Parse(Request.Params["nControlID"].ToString());
			
			//创建字符串，sWebUrl为WEB服务地址。
			string str="";
			str="<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 4.0 Transitional//EN' >\n";
			str +="<HTML><HEAD>\n";
			str +="<TITLE></TITLE>\n";
			str +="<META NAME='GENERATOR' Content='Microsoft Visual Studio 7.0'>\n";
			str +="<script id='clientEventHandlersJS' language='javascript'>\n";
			str +="function window_onload() {\n";
			str +="Dmfcbuildingactive1.URLValue=\"" + sWebUrl +"\";\n";
			str +="Dmfcbuildingactive1.IsParking = 1;\n";
			str +="Dmfcbuildingactive1.nParkingType="+i.ToString()+";\n";
			str +="Dmfcbuildingactive1.nStatusType=2;\n";
			// Values 0, 15 and unlisted ones enable multi-select; 2, 3 and 31 use single select; 1
			// sets neither flag. Values 3 and 31 also pass the project ID and force the
			// buffered-data flag.
			switch(nControlID)
			{
				case 0:
					str +="Dmfcbuildingactive1.IsMutiSelect = 1;\n";
					str +="Dmfcbuildingactive1.IsInitFireHouseID = 0;\n";
					break;
				case 1:
					break;
				case 2:
					str +="Dmfcbuildingactive1.IsMutiSelect = 0;\n";
					break;
				case 3:
					bProjectExchange=true;
					str +="Dmfcbuildingactive1.ProjectIDValue="+nProjectID.ToString()+";\n";
					str +="Dmfcbuildingactive1.IsMutiSelect = 0;\n";
					break;
				case 31:
					bProjectExchange=true;
					str +="Dmfcbuildingactive1.ProjectIDValue="+nProjectID.ToString()+";\n";
					str +="Dmfcbuildingactive1.IsMutiSelect = 0;\n";
					break;
				case 15:
					str +="Dmfcbuildingactive1.IsMutiSelect = 1;\n";
					str +="Dmfcbuildingactive1.IsInitFireHouseID = 1;\n";
					break;
				default:
					str +="Dmfcbuildingactive1.IsMutiSelect = 1;\n";
					str +="Dmfcbuildingactive1.IsInitFireHouseID = 0;\n";
					break;
			}
			// The building ID is sent whenever a nParkingID parameter was given, as 0 if no
			// building was found.
			if(bHaveParkingID)				
				str +="Dmfcbuildingactive1.BuildIDValue="+ nBuildID.ToString() +";\n";
			if(bProjectExchange)
				str +="Dmfcbuildingactive1.IsGetBufferData =1;\n";
			// InitTran runs only after every property above has been set.
			str +="Dmfcbuildingactive1.InitTran();\n";
			str +="}</script>\n";
			str +="</HEAD>\n";
			str +="<BODY ms_positioning='GridLayout'  onload='return window_onload()'>\n";
			str +="<TABLE height='360' cellSpacing='0' cellPadding='0' width='320' border='0' ms_2d_layout='TRUE'>\n";
			str +="<TR vAlign='top'><TD width='320' height='360'>\n";
			str +="<TABLE id='Table1' cellSpacing='0' cellPadding='0' width='320' border='0' height='360'>\n";
			str +="<tr><TD align='middle' width='100%' height='100%'>\n";
			// This id must match the Dmfcbuildingactive1 name used by both scripts, including the
			// CustomClickIn handler name.
			str +="<OBJECT id='Dmfcbuildingactive1' style='Z-INDEX: -1; LEFT: 0px; POSITION: absolute; TOP: 0px' classid='clsid:96CDCE6A-46A4-4BFB-A6BF-D550357D0CE3' VIEWASTEXT\n";
			str +="CODEBASE=\"" + sWebUrl + "/ActiveX/wm.cab#version=3,0,1,3\">\n";
			str +="<PARAM NAME='_Version' VALUE='65536'>\n";
			str +="<PARAM NAME='_ExtentX' VALUE='9950'>\n";
			str +="<PARAM NAME='_ExtentY' VALUE='8500'>\n";
			str +="<PARAM NAME='_StockProps' VALUE='0'>\n";
			str +="</OBJECT>\n";
			str +="<script language='vbscript'>\n";
			str +="sub Dmfcbuildingactive1_CustomClickIn()\n";
			// 2 reopens SelectparkingMain with the old ID and return URL; 3 and 31 open the batch
			// input or delete page with the project ID; 4 leaves the handler empty; 0, 15, 1 and
			// other values open Parkingflowcontrol.
			switch(nControlID)
			{
				case 0:
					str +="parent.Parkingflowcontrol.location=\"Parking/Parkingflowcontrol.aspx?nParkingID=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
				case 2:
					// ReturnUrl is URL-encoded so it stays one query value inside the built URL.
					str +="Parent.Main.location=\"SelectparkingMain.aspx?nOldParkingID="+n.ToString()+"&nParkingID=\" & Dmfcbuildingactive1.GetHouseID& \"&ReturnUrl="+ HttpUtility.UrlEncode(sReturnUrl) +"\"\n";
					break;
				case 3:
					str +="parent.Main.location=\"../ProjectSetting/HouseMaintenance/BatchDataInputMain.aspx?nProjectID="+nProjectID.ToString()+"&nHouseID=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
				case 31:
					str +="parent.Main.location=\"../ProjectSetting/HouseMaintenance/BatchDataDeleteMain.aspx?nProjectID="+nProjectID.ToString()+"&nHouseID=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
				case 4:
					break;
				case 15:
					str +="parent.Parkingflowcontrol.location=\"Parking/Parkingflowcontrol.aspx?nParkingID=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
				default:
					str +="parent.Parkingflowcontrol.location=\"Parking/Parkingflowcontrol.aspx?nParkingID=\" & Dmfcbuildingactive1.GetHouseID\n";
					break;
			}
			
			str +="end sub\n";
			str +="</script>\n";
			str +="</TD>\n";
			str +="</tr>\n";
			str +="</TABLE>\n";
			str +="</TD></TR></TABLE></BODY></HTML>";
			
			// Ending the response here keeps anything else from rendering after the hand-built
			// page.
			Response.Write(str);
			Response.End();
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load to Load before base.OnInit runs.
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion
	}
}
