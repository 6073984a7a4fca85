/*
 * Shows a clickable map of projects read from ../Map.xml. GetParameter settles which company to
 * show and an optional city filter: it uses the user's own company unless the request names one
 * the user may access. ShowDataForXml then turns each project node into an absolutely positioned
 * span on the map image. A span is a link to ProjectReportMain.aspx when the user has rights to
 * its company and plain text otherwise. All of this runs only on the first load.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using CALDETEC.Web;
using CALDETEC.Common.Debug;
using CALDETEC.Common.Log;
using CALDETEC.DataAccess;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;
namespace CALDETEC.Web.StatisticReport.ProjectReport
{
	/// <summary>
	/// ReportNavigatorProjectMain 的摘要说明。
	/// </summary>
	public class ReportNavigatorProjectMain : PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		protected System.Web.UI.HtmlControls.HtmlImage imgMap;
		protected System.Web.UI.WebControls.Label lblContent;

		#region  Web 窗体设计器生成的代码
		//该调用是 Web 窗体设计器所必需的。
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
				GetParameter();
		}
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private void GetParameter()
		{
			string sURL = "ProjectReportMain.aspx";
			int nUpCompany = int.Parse(nGetCompanyID().ToString());
			if(Request.Params["nCompanyID"] != null)
			{
				// A requested company replaces the user's own only if it appears among the
				// companies returned for the user's company; otherwise the request is ignored
				// without notice.
				int nRequestCompany = int.Parse(Request.Params["nCompanyID"].ToString());
				if(IsHaveRight(GetUpCompany(nUpCompany),nRequestCompany.ToString()))
					nUpCompany = nRequestCompany;
			}
			// City 0 means no filter: every city in the map file is shown.
			int nCity = 0;
			if(Request.Params["nCity"] != null)
				nCity = int.Parse(Request.Params["nCity"].ToString());
			DataTable table = GetUpCompany(nUpCompany);
			ShowDataForXml(table,sURL,nUpCompany.ToString(),nCity);
		}
		/// <summary>
		/// 得到用户的权限区域
		/// </summary>
		/// <param name="nCompanyID"></param>
		/// <returns></returns>
		private DataTable GetUpCompany(int nCompanyID )
		{
			CompaniesDB oCompaniesDB = new CompaniesDB();
			return oCompaniesDB.GetCompanies(nCompanyID);
		}
		/// <summary>
		/// 判断是否拥有该区域的权限
		/// </summary>
		/// <param name="table"></param>
		/// <param name="sUpCompany"></param>
		/// <returns></returns>
		private bool IsHaveRight(DataTable table,string sUpCompany)
		{
			bool bIsHaveRight = false;
			// Linear scan comparing the CompanyID column as text; an empty table gives false.
			for(int i =0 ;i<table.Rows.Count;i++)
			if(table.Rows[i]["CompanyID"].ToString() == sUpCompany)
			{
				bIsHaveRight = true;
				break;
			}
			return bIsHaveRight;
		}
		/// <summary>
		/// 通过XML指定控件,并通过XPATH得到相应文件
		/// </summary>
		private void ShowDataForXml(DataTable tableUpCompany,string sURL,string sUpCompany,int nCity)
		{
			XmlDocument xmldoc = new XmlDocument();
			// With no resolver, external resources referenced by the XML are not fetched.
			xmldoc.XmlResolver = null;
			xmldoc.Load(Server.MapPath("../Map.xml"));
			// For example, nCity 3 selects only the Company nodes under the City whose ID
			// attribute is 3.
			string sCityPath = "Maps/Map/UpCompany/City[@ID=\""+nCity+"\"]/Company";
			if(nCity == 0)
				sCityPath = "Maps/Map/UpCompany/City/Company";

			XmlNodeList xnl=xmldoc.SelectNodes(sCityPath);
			if(xnl == null || xnl.Count<=0)
			{
				return;
			}
			try
			{
				// The map image defaults to the imgName of the first selected company's City; a
				// missing attribute is only logged and leaves the image unset.
				imgMap.Src = "../../Images/"+xnl.Item(0).ParentNode.Attributes["imgName"].Value;
			}
			catch(Exception ee)
			{
				TraceDebug.nWriteLog(4, "地图(页面层)", "ShowDataForXml", ee.Message);
			}
			IEnumerator ie=xnl.GetEnumerator();
			XmlNode xn;
			XmlNode xnt;
			string sValue="";
			string sSpanStyle = "";
			string sPageCode = "ReportNavigatorProjectMain";
			if(Request.Params["sPageCode"] != null)
				sPageCode = Request.Params["sPageCode"].ToString();
			while(ie.MoveNext())
			{
				xnt=(System.Xml.XmlNode)ie.Current;
				XmlNodeList xnlList = xnt.ChildNodes;
				IEnumerator ieList=xnlList.GetEnumerator();
				while(ieList.MoveNext())
				{
					xn=(System.Xml.XmlNode)ieList.Current;
					// Each child of a Company node is one project, placed by its own Style
					// attribute.
					sSpanStyle = "POSITION:absolute;Z-INDEX:103;"+xn.Attributes["Style"].Value+"";
					sValue = sValue +"<span style=\""+sSpanStyle+"\" >";
					// Going up Company, City, UpCompany: a project is linked when its upper
					// company is the chosen one, or when its own company is among those returned
					// for the chosen company.
					if(sUpCompany == xnt.ParentNode.ParentNode.Attributes["ID"].Value || IsHaveRight(tableUpCompany,xnt.Attributes["ID"].Value))
					{
						// Without a city filter the image is reset for every linked project, so
						// the city of the last linked project decides which map is shown.
						if(nCity == 0)
						{
						try
						{
							imgMap.Src = "../../Images/"+xnt.ParentNode.Attributes["imgName"].Value;
						}
						catch(Exception ee)
						{
							CALDETEC.Common.Debug.TraceDebug.nWriteLog(4, "地图(页面层)", "ShowDataForXml", ee.Message);
						}
							sValue = sValue +"<a  href=\""+sURL+"?nCompanyID="+xnt.Attributes["ID"].Value+"&sPageCode="+HttpUtility.UrlEncode(sPageCode) + "&nProjectID="+xn.Attributes["ID"].Value+ "\" target='_parent'>"+xn.Attributes["Name"].Value+"</a>";
						}
						else
						{
							sValue = sValue +"<a  href=\""+sURL+"?nCompanyID="+xnt.Attributes["ID"].Value+"&sPageCode="+HttpUtility.UrlEncode(sPageCode) + "&nProjectID="+xn.Attributes["ID"].Value+"\" target='_parent'>"+xn.Attributes["Name"].Value+"</a>";
						}
					}
					else
						sValue = sValue + xn.Attributes["Name"].Value;
					sValue = sValue + "</span>"; 
				}
			}
			lblContent.Text = sValue;
		}
	}
}
