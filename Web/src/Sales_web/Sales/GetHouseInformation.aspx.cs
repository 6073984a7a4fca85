/*
 * Returns a building's house information as raw response text. Page_Load reads BuildingID and
 * StatusType from the request, with each defaulting to 0 when absent. It takes the user ID and
 * system role from session and hands all four values to BuildingsDB.sGetBuildingHouseInfo. It then
 * writes the returned string and ends the response.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.DataAccess;
using CALDETEC.Common.Debug;

namespace Sales_web.Sales
{
	/// <summary>
	/// GetHouseInformation 的摘要说明。
	/// </summary>
	public class GetHouseInformation : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			int nBuildingID = 0, nStatusType=0;
			if(Request.Params["BuildingID"] != null)
				nBuildingID = int.Parse(Request.Params["BuildingID"]);
			if( Request.Params["StatusType"]!=null)
				nStatusType = int.Parse(Request.Params["StatusType"]);
			TraceDebug.nWriteLog(1,"页面层(GetHouseInformation.aspx)" , "Page_Load: nStatusType="+nStatusType.ToString());
			BuildingsDB Buildings = new BuildingsDB();						
			string strHouse;
			// Both session values must already be set, because a missing key makes ToString throw
			// before any query runs.
			int nUserID = int.Parse(Session["nUserID"].ToString());
			int nSystemRole = int.Parse(Session["nSystemRole"].ToString());
			// The user and role are passed along with the building, so the same building can give
			// different text per caller.
			strHouse = Buildings.sGetBuildingHouseInfo(nBuildingID, nUserID, nSystemRole,nStatusType);
			
			Response.Write(strHouse);
			// Ending here keeps the response to exactly the string from the business layer, with
			// no page markup appended.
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
