/*
 * Writes a project's region list as plain response text. The project ID comes from the request
 * first, then from session, and otherwise falls back to a fixed value. It is passed to
 * RealtyProjectsDB.sGetRegionOfProject, and the result is the whole response.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using CALDETEC.BusinessRules;
using CALDETEC.Common;
using CALDETEC.DataAccess;

namespace Web.Sales
{
	/// <summary>
	/// GetBuildingInformation 的摘要说明。
	/// </summary>
	public class GetBuildingInformation : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Stays 8 only when neither the request nor the session supplies a project ID.
			int nProjectID = 8;
			RealtyProjectsDB RealtyProjects = new RealtyProjectsDB();			
			// The request parameter wins over the session value. For example, nProjectID=3 in the
			// query with 5 in session queries project 3.
			if(Request.Params["nProjectID"] != null)
				nProjectID = int.Parse(Request.Params["nProjectID"]);//从楼栋来源查询的结果
			else 
				if(Session["nProjectID"] != null)
					nProjectID = int.Parse(Session["nProjectID"].ToString());
			
			//以下为查询组团编号
			string strProject = RealtyProjects.sGetRegionOfProject(nProjectID);									
			Response.Write(strProject);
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
