/*
 * Writes a complete HTML page hosting an ActiveX building control on every request, then ends the
 * response, so the page's own markup is never rendered. The control is pointed at the
 * application's Sales path and, when a HouseID is given, at that house's building. A VBScript
 * handler for the control's CustomClickIn event navigates the sibling frame
 * MarketingSaveRoomEntity to MarketingSaveRoomEntity.aspx. That URL carries the discount and
 * marketing-activity IDs from the query string plus the house ID the control reports.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using CALDETEC.Web.Toolkit;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;

namespace CALDETEC.Web.MarketingManage
{
	/// <summary>
	/// BuildingFrame 的摘要说明。
	/// </summary>
	public class BuildingFrame : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox txtnMarkingActivityID;
		protected System.Web.UI.WebControls.TextBox txtnDiscountID;
 
		private void Page_Load(object sender, System.EventArgs e)
		{
			int nBuildingID=0;
			int nHouseID=0;
			string sURLPath="";
			bool bIsFind=false;
			// RootPath from AppSettings plus "/Sales" is the base URL handed to the control and
			// the prefix of its CODEBASE download location.
			sURLPath=ConfigurationSettings.AppSettings["RootPath"];
			sURLPath+="/Sales";

			int nProjectID;//项目ID
			//绑定指示信息控件【项目】
			if (Request.Params["nProjectID"]!=null)
				nProjectID=int.Parse(Request.Params["nProjectID"].ToString());
			//绑定指示信息控件【优惠ID】
			if (Request.Params["nDiscountID"]!=null)
				this.txtnDiscountID.Text=Request.Params["nDiscountID"].ToString();
			//绑定指示信息控件【营销活动】
			if (Request.Params["nMarkingActivityID"]!=null)
				this.txtnMarkingActivityID.Text=Request.Params["nMarkingActivityID"].ToString();

			//如果该页面有HouseID，就绑到控件的HouseID属性中
			if(Request.Params["HouseID"]!=null)
			{
				// bIsFind depends on whether HouseID is present, not on the lookup result: if
				// GetHousesInfo returns null, BuildIDValue is still written, with the value 0.
				bIsFind=true;
				nHouseID=int.Parse(Request.Params["HouseID"]);
				HousesDetail product =new HousesDetail();
				product=new CALDETEC.DataAccess.HousesDB().GetHousesInfo(nHouseID);
				if(product!=null)
				{
					nBuildingID=product.nBuildingID;
				}
			}
			string sFrame="";
			sFrame  ="<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 4.0 Transitional//EN' >\n";
			sFrame +="<HTML><HEAD>\n";
			sFrame +="<TITLE></TITLE>\n";
			sFrame +="<META NAME='GENERATOR' Content='Microsoft Visual Studio 7.0'>\n";
			sFrame+="<script id='clientEventHandlersJS' language='javascript'>\n";
			sFrame+="function window_onload() {\n";
			sFrame+="Dmfcbuildingactive1.UserIDStyleValue = 3;\n";
			if (bIsFind)
				sFrame+="Dmfcbuildingactive1.BuildIDValue=\""+nBuildingID+"\";\n";
			sFrame+="Dmfcbuildingactive1.URLValue=\""+sURLPath+"\";\n";
			sFrame+="Dmfcbuildingactive1.InitTran();\n";
			sFrame+="}";
			sFrame+="</script>\n";
			sFrame +="</HEAD>\n";
			sFrame +="<BODY ms_positioning='GridLayout'  onload='return window_onload()'>\n";
			sFrame +="<TABLE height='360' cellSpacing='0' cellPadding='0' width='320' border='0' ms_2d_layout='TRUE'>\n";
			sFrame +="<TR vAlign='top'><TD width='320' height='360'>\n";
			sFrame +="<TABLE id='Table1' cellSpacing='0' cellPadding='0' width='320' border='0' height='360'>\n";
			sFrame +="<tr><TD align='middle' width='100%' height='100%'>\n";
			sFrame +="<OBJECT id='Dmfcbuildingactive1' style='Z-INDEX: -1; LEFT: 0px; POSITION: absolute; TOP: 0px' classid='clsid:96CDCE6A-46A4-4BFB-A6BF-D550357D0CE3' VIEWASTEXT\n";
			  sFrame+="CODEBASE=\""+sURLPath+"/ActiveX/wm.cab#version=2.0\">\n";
			sFrame +="<PARAM NAME='_Version' VALUE='65536'>\n";
			sFrame +="<PARAM NAME='_ExtentX' VALUE='10239'>\n";
			sFrame +="<PARAM NAME='_ExtentY' VALUE='8500'>\n";
			sFrame +="<PARAM NAME='_StockProps' VALUE='0'>\n";
			sFrame +="</OBJECT>\n";

			//增加脚本
			sFrame+="<script language='vbscript'>\n";
			sFrame+="sub Dmfcbuildingactive1_CustomClickIn()\n";
			// The two IDs are URL-encoded on the server and fixed into the script text, while
			// houseid is appended at click time from Dmfcbuildingactive1.GetHouseID.
			sFrame+="parent.MarketingSaveRoomEntity.location=\"MarketingSaveRoomEntity.aspx?nDiscountID="+HttpUtility.UrlEncode(this.txtnDiscountID.Text)+"&nMarkingActivityID="+HttpUtility.UrlEncode(this.txtnMarkingActivityID.Text)+"&nEntity=1&houseid=\" & Dmfcbuildingactive1.GetHouseID\n";
			sFrame+="end sub\n";
			sFrame+="</script>\n";
									
			sFrame +="</TD>\n";
			sFrame +="</tr>\n";
			sFrame +="</TABLE>\n";
			sFrame +="</TD></TR></TABLE></BODY></HTML>";
			Response.Write(sFrame);
			// Response.End stops the request here, so nothing after this point, including the
			// normal page render, runs.
			Response.End();
		}

		protected override void OnInit(EventArgs e)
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

	}
}
