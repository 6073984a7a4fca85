/*
 * Renders a clickable map of city links for a top-level company. GetParameter picks the target
 * report page from sType and decides which company to show, accepting a requested company only
 * when it is one of the user's companies. When IsHaveRight finds that company has no parent,
 * ShowDataForXml writes one absolutely positioned link per City node of Map.xml into lblContent.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.StatisticReport.GroupReport
{
	/// <summary>
	/// ReportGroupMain 的摘要说明。
	/// </summary>
	public class ReportGroupMain : PageBase
	{	
		protected System.Web.UI.WebControls.Label lblContent;	
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				GetParameter();
			}
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			//页面权限控制
			this.CALDETEC_PageInit(this);
		}

		#region "Web Form Designer generated code"
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 自定义方法

		private void GetParameter()
		{
			string sURL="";
			// sType 2 and 3 pick the two report pages; any other or missing value leaves sURL
			// empty, so links hold only the query string.
			if(Request.Params["sType"]!=null)
			{
				string sType=Request.Params["sType"].ToString();
				if(sType=="2")	//公司统计
					sURL="../CompanyReport/ReportNavigatorMain.aspx";
				else if(sType=="3")	//项目统计
					sURL="../ProjectReport/ReportNavigatorProjectMain.aspx";
			}

			int nUpCompany=int.Parse(nGetCompanyID().ToString());
			if(Request.Params["nCompanyID"]!=null)
			{
				// The parse round trip turns text like "007" into "7" before comparing; a company
				// not returned by GetCompanies for the user's company is ignored.
				string sRequestCompany=int.Parse(Request.Params["nCompanyID"].ToString()).ToString();
				foreach(System.Data.DataRow row in new CompaniesDB().GetCompanies(nUpCompany).Rows)
					if(row["CompanyID"].ToString()==sRequestCompany)
						nUpCompany=int.Parse(sRequestCompany);
			}
			
			if(IsHaveRight(nUpCompany))
				ShowDataForXml(sURL,nUpCompany.ToString());
			
		}
		/// <summary>
		/// 判使用是否具有上级公司的职责
		/// </summary>
		/// <param name="nUpCompany"></param>
		/// <returns></returns>
		private bool IsHaveRight(int nUpCompany)
		{
			bool bIsHaveRight=false;
			
			CompaniesDB pCompaniesDB=new CompaniesDB();
			CompaniesDetail pCompaniesDetail=pCompaniesDB.GetCompaniesInfo(nUpCompany);

			// True only when nUpCompanyID is 0; otherwise the page shows nothing.
			if(pCompaniesDetail.nUpCompanyID==0)
				bIsHaveRight=true;

			return bIsHaveRight;
		}
		
		private void ShowDataForXml(string sURL,string sUpCompany)
		{
			XmlDocument xDoc=new XmlDocument(); 
			xDoc.XmlResolver=null;
			xDoc.Load(Server.MapPath("../Map.xml"));
			string sPath="Maps/Map/UpCompany/City";
			// Every City node needs Style, ID and Name attributes, and a missing one throws below.
			XmlNodeList xNodes=xDoc.SelectNodes(sPath);
			if(xNodes==null || xNodes.Count<=0) 
				return;
        
			System.Collections.IEnumerator ie=xNodes.GetEnumerator();
			XmlNode xNode;
			string sContent="";
			string sStyle="";
		
			while(ie.MoveNext())
			{
				xNode=(XmlNode)ie.Current;
				// Absolute positioning places each link at the coordinates in its Style attribute,
				// over the map.
				sStyle="POSITION:absolute;Z-INDEX:103;"+xNode.Attributes["Style"].Value;
				sContent=sContent+"<span style=\""+sStyle+"\" >";
				sContent= sContent+ "<a  href=\"" + sURL + "?nCompanyID="+ sUpCompany +"&nCity="+ xNode.Attributes["ID"].Value +"\" target='_parent'>"+xNode.Attributes["Name"].Value+"</a></span>";
			}
			lblContent.Text = sContent;
		}
		#endregion
	}
}
