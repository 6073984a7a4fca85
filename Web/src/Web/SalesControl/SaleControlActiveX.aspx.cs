/*
 * Writes a whole HTML page hosting an ActiveX control and then ends the response, so nothing from
 * the page markup is sent. When a HouseID is given, the house's building is looked up and handed
 * to the control. A VBScript handler in that page loads ControlSelect.aspx into the parent's
 * showflowcontrol frame with the house ID chosen in the control, which drives the status buttons
 * there.
 */
using System;
using System.Web;
using CALDETEC.Common;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using System.Configuration;

namespace Web.SalesControl
{
	/// <summary>
	/// SaleControlActiveX 的摘要说明。
	/// </summary>
	public class SaleControlActiveX : System.Web.UI.Page
	{	
		private void Page_Load(object sender, System.EventArgs e)
		{
			int nBuildingID = 0;//检索出的楼栋ID
			int nHouseID = 0;//传入的房屋ID
			int nControlID = 0;//编码显示控制ID
			string strRootPath = "";
			bool bSelectFlag = false;
			// Both the control's URL and its cab location are RootPath plus "/sales"; e.g. a
			// RootPath of "/app" gives "/app/sales".
			strRootPath = ConfigurationSettings.AppSettings["RootPath"];
			strRootPath += "/sales";

			if(Request.Params["HouseID"] != null)
			{
				bSelectFlag = true;
				// A non-numeric HouseID throws here. An unknown house leaves nBuildingID at 0, and
				// since bSelectFlag is already set, "0" is still written as the control's
				// building.
				nHouseID = int.Parse(Request.Params["HouseID"]);
				HousesDetail houseInfo;
				houseInfo = new HousesDB().GetHousesInfo(nHouseID);
				if(houseInfo != null)
				{
					nBuildingID = houseInfo.nBuildingID;
				}
			}

			if(Request.Params["nControlID"] != null)
				nControlID = int.Parse(Request.Params["nControlID"].ToString());
			
			string strHTMLTRANSCode="";
			strHTMLTRANSCode = "<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 4.0 Transitional//EN' >\n";
			strHTMLTRANSCode+= "<HTML><HEAD>\n";
			strHTMLTRANSCode+= "<TITLE></TITLE>\n";
			strHTMLTRANSCode+= "<META NAME='GENERATOR' Content='Microsoft Visual Studio 7.0'>\n";
			strHTMLTRANSCode+= "<script id='clientEventHandlersJS' language='javascript'>\n";
			strHTMLTRANSCode+= "function window_onload() {\n";
			strHTMLTRANSCode+= "Dmfcbuildingactive1.UserIDStyleValue = 3;\n";
			strHTMLTRANSCode+= "Dmfcbuildingactive1.SelectHouseStyle=1;\n";
			// Without a HouseID the building property is not set at all.
			if(bSelectFlag)
				strHTMLTRANSCode += "Dmfcbuildingactive1.BuildIDValue=\"" + nBuildingID.ToString() +"\";\n";
			strHTMLTRANSCode+= "Dmfcbuildingactive1.URLValue=\"" + strRootPath +"\";\n";
			strHTMLTRANSCode+= "Dmfcbuildingactive1.InitTran();\n";
			strHTMLTRANSCode+= "}</script>\n";
			strHTMLTRANSCode+= "</HEAD>\n";
			strHTMLTRANSCode+= "<BODY ms_positioning='GridLayout'  onload='return window_onload()'>\n";
			strHTMLTRANSCode+= "<TABLE height='360' cellSpacing='0' cellPadding='0' width='320' border='0' ms_2d_layout='TRUE'>\n";
			strHTMLTRANSCode+= "<TR vAlign='top'><TD width='320' height='360'>\n";
			strHTMLTRANSCode+= "<TABLE id='Table1' cellSpacing='0' cellPadding='0' width='320' border='0' height='360'>\n";
			strHTMLTRANSCode+= "<tr><TD align='middle' width='100%' height='100%'>\n";
			strHTMLTRANSCode+= "<OBJECT id='Dmfcbuildingactive1' style='Z-INDEX: -1; LEFT: 0px; POSITION: absolute; TOP: 0px' classid='clsid:96CDCE6A-46A4-4BFB-A6BF-D550357D0CE3' VIEWASTEXT\n";
			strHTMLTRANSCode+= "CODEBASE=\"" + strRootPath +"/ActiveX/wm.cab#version=3,0,0,3\">\n";
			strHTMLTRANSCode+= "<PARAM NAME='_Version' VALUE='65536'>\n";
			strHTMLTRANSCode+= "<PARAM NAME='_ExtentX' VALUE='10239'>\n";
			strHTMLTRANSCode+= "<PARAM NAME='_ExtentY' VALUE='8500'>\n";
			strHTMLTRANSCode+= "<PARAM NAME='_StockProps' VALUE='0'>\n";
			strHTMLTRANSCode+= "</OBJECT>\n";
			strHTMLTRANSCode+= "<script language='vbscript'>\n";
			strHTMLTRANSCode+= "sub Dmfcbuildingactive1_CustomClickIn()\n";
			// Request.Params lookups ignore case, so the lowercase houseid key still fills
			// ControlSelect's HouseID.
			strHTMLTRANSCode+= "parent.showflowcontrol.location=\"ControlSelect.aspx?houseid=\" & Dmfcbuildingactive1.GetHouseID\n";
			strHTMLTRANSCode+= "end sub\n";
			strHTMLTRANSCode+= "</script>\n";
			strHTMLTRANSCode+= "</TD>\n";
			strHTMLTRANSCode+= "</tr>\n";
			strHTMLTRANSCode+= "</TABLE>\n";
			strHTMLTRANSCode+= "</TD></TR></TABLE></BODY></HTML>";

			Response.Write(strHTMLTRANSCode);
			// Response.End stops the request here, so only the HTML written above reaches the
			// browser.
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
