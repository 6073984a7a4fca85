/*
 * Writes parking information as plain response text, at one of three scopes passed to
 * ParkingsDB.sGetParkingInfo as nType. A request nProjectID selects the project scope (1).
 * Otherwise nBuildingID selects the region scope (2) when an nType parameter is present, and the
 * building scope (3) when it is not. In the region scope, the building is first resolved to its
 * region through BuildingsDB. Each branch ends the response right after writing.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;//BuildingsDetail.cs
using CALDETEC.Common.Debug;

namespace Web.Sales
{
	/// <summary>
	/// GetParkingInformation 的摘要说明。
	/// </summary>
	public class GetParkingInformation : System.Web.UI.Page
	{

		/// <summary>
		/// Set only during Page_Load, and each request gets its own page instance.
		/// </summary>
		private string strParking;
		private int nType;
		private int nProjectID;
		private int nRegionID;
		private int nBuildingID;
		private void Page_Load(object sender, System.EventArgs e)
		{
			nType = 0;//0：非法；1：项目；2：组团；3：楼栋
			int nStatusType = 0;
			if(Request.Params["StatusType"] != null)
				nStatusType = int.Parse(Request.Params["StatusType"]);
			TraceDebug.nWriteLog(1,"页面层(GetParkingInformation.aspx)" , "Page_Load: nStatusType="+nStatusType.ToString());
			if(null != Request["nProjectID"])
			{
				nType = 1;
				nProjectID = int.Parse(Request["nProjectID"]);
				// A project ID of 0 in the request means the project stored in session is used
				// instead.
				if(nProjectID==0)
					nProjectID = int.Parse(Session["nProjectID"].ToString());
				ParkingsDB Parkings = new ParkingsDB();	
				strParking = Parkings.sGetParkingInfo(nProjectID, nType, nStatusType);
				TraceDebug.nWriteLog(1,"页面层(GetParkingInformation.aspx)" , "Page_Load: strParking="+strParking);
				Response.Write(strParking);
				Response.End();
			}
			else
			{
				if(null != Request["nBuildingID"])
				{
					nBuildingID = int.Parse(Request["nBuildingID"]);
					// Only the presence of nType is checked, and its value is ignored.
					if( null !=  Request["nType"])//nType==2 表示 nBuildingID 中这个传进来的参数为组团编号
					{
						nType = 2;
						BuildingsDB Buildings = new BuildingsDB();  
						BuildingsDetail detail = Buildings.GetBuildingsInfo(nBuildingID);  
						// When no building detail is found, this method writes nothing.
						if(null != detail)  
						{  
							// The region ID replaces the building ID as the key, so parking is
							// listed for the building's whole region.
							nRegionID = detail.nRegionID;//这个编号为组团编号
							ParkingsDB Parkings = new ParkingsDB();	
							strParking = Parkings.sGetParkingInfo(nRegionID, nType, nStatusType);
							TraceDebug.nWriteLog(1,"页面层(GetParkingInformation.aspx)" , "Page_Load: strParking="+strParking);
							Response.Write(strParking);
							Response.End();
						}
					}
					else//nType==3 表示 nBuildingID 中这个传进来的参数为楼栋编号
					{
						nType = 3;
						// Re-parses the same value already stored in nBuildingID.
						nBuildingID = int.Parse(Request["nBuildingID"]);
						ParkingsDB Parkings = new ParkingsDB();	
						strParking = Parkings.sGetParkingInfo(nBuildingID, nType,nStatusType);
						TraceDebug.nWriteLog(1,"页面层(GetParkingInformation.aspx)" , "Page_Load: strParking="+strParking);
						Response.Write(strParking);
						Response.End();
					}
				}
			}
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
