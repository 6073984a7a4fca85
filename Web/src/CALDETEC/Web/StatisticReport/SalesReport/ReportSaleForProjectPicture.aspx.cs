/*
 * Shows two charts for one project, comparing contracted with stock unit counts and contracted
 * with stock areas. On first load Page_Load takes nProjectID from the request,
 * ShowFilterDataFromXml pulls that project's values from the per-user XML file, and DataAnaly
 * turns them into iframes that point at ReportChartChildrenFrame.aspx. The back button asks
 * ReportMng for a history URL from the same file and redirects to it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Xml;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.Web.Toolkit;
using CALDETEC.BusinessRules;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	public class ReportSaleForProjectPicture : PageBase
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label lblFirst;
		protected System.Web.UI.WebControls.Panel PanPage2;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.Label lblThird;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		protected System.Web.UI.WebControls.TextBox txtCompanyID;
		protected System.Web.UI.WebControls.TextBox txtReportLevel;
		protected System.Web.UI.WebControls.TextBox txtStatLevel;
		protected System.Web.UI.WebControls.ImageButton ibtHistoryback;
		protected System.Web.UI.WebControls.TextBox txtHistoryUrl;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
			
				this.ibtHistoryback.Visible=false;
				int nProjectID=0;
				// Without nProjectID in the request, the lookup uses 0.
				if(Request.Params["nProjectID"] != null)
					nProjectID = int.Parse(Request.Params["nProjectID"].ToString());

				DataTable dgd=ShowFilterDataFromXml("","",nProjectID.ToString());
				DataAnaly(dgd);
                
			}
			 

		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtHistoryback.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHistoryback_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 从xml中取值显示
		/// </summary>
		/// <param name="sFilterName"></param>
		/// <param name="sFilterText"></param>
		/// <param name="sProjectID"></param>
		/// <returns></returns>
		private DataTable ShowFilterDataFromXml(string sFilterName,string sFilterText,string sProjectID)
		{
			// Loads the file at ../../<nUserID>.xml; a missing session user ID or a missing file
			// throws here.
			int nUserID=int.Parse(Session["nUserID"].ToString());
			string sFilterName1 = Server.MapPath("../../" + nUserID.ToString() + ".xml");

			XmlDocument xmldoc = new XmlDocument();
			// A null XmlResolver keeps the document from loading external resources such as DTDs
			// or entities.
			xmldoc.XmlResolver = null;
			xmldoc.Load(sFilterName1);

			DataTable dgt = new  DataTable();
			string sWhere="";
			string sSelectNode="" ;

			// Matches the first ProjectID element under SaleForCompanyReport/ReportData whose text
			// equals sProjectID; from Page_Load the ID comes from an int, so the quoted literal
			// holds only digits and a sign.
			sSelectNode="SaleForCompanyReport/ReportData/ProjectID[.=\"" + sProjectID + "\"]" + sWhere ;
				
			XmlNode xmlnd=xmldoc.SelectSingleNode( sSelectNode) ;	
			// With no matching project the empty table is returned, and DataAnaly then draws
			// nothing.
			if(xmlnd == null)
				return dgt;
			// The columns are the names of all elements beside the matched ProjectID, in document
			// order, so the table's shape follows the XML record.
			XmlNodeList nodelist=xmlnd.ParentNode.ChildNodes;
			
			XmlNode xmlnd1;
			for(int i=0;i<nodelist.Count;i++)
			{
				xmlnd1=nodelist.Item(i);
				dgt.Columns.Add(xmlnd1.Name);
			}
			XmlNodeList xmlnd2;
			try
			{
				// Hides the back button when the document has no HistoryUrl/Url nodes; an XPath
				// failure is logged and also hides it.
				xmlnd2 = xmldoc.SelectNodes("//HistoryUrl/Url");
				if(xmlnd2.Count == 0)
					this.ibtHistoryback.Visible=false;
			}
			catch(Exception ex)
			{
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(EnumLevel.nError,"是否显示历史后退按钮","ShowFilterDataFromXml",ex.Message );
				this.ibtHistoryback.Visible=false;
			}



			DataRow dgr;
			dgr=dgt.NewRow();
			// Values are copied by position into one row, so the table never holds more than one
			// row.
			for(int i=0;i<nodelist.Count;i++)
			{
				xmlnd1=nodelist.Item(i);
				dgr[i]=xmlnd1.InnerText;
			}			

			dgt.Rows.Add(dgr);
			dgt.AcceptChanges();
						
			return dgt;
		}

		/// <summary>
		/// 数据分析并显示图表
		/// </summary>
		/// <param name="dgd"></param>
		private void DataAnaly(DataTable dgd)
		{
				// With one row, count stays 1; with two or more, the last row is skipped. The loop
				// keeps only the values from the last row it reads, so the charts show a single
				// project.
				int count=dgd.Rows.Count;
				if(count>0)
				{
					if(count>=2)
						count=count-1;
					string stritem="";
					string ProjectName="";
					string YearText=count.ToString();

					string SaleCount="";

					string StorageCount="";
					string sSaleArea="";
					string sStorageArea="";
					string ssaleCount=count.ToString();
					string sAreaCount=count.ToString();
					for(int i=0;i<count;i++)
					{
						ProjectName=dgd.Rows[i]["ProjectName"].ToString();
						YearText=YearText + "," + ProjectName;


						SaleCount=dgd.Rows[i]["SaleCount"].ToString();
					
						StorageCount=dgd.Rows[i]["StorageCount"].ToString();

						sSaleArea=dgd.Rows[i]["SaleArea"].ToString();
						
						sStorageArea=dgd.Rows[i]["StorageArea"].ToString();
					}

					// Each chart list starts with its item count, e.g. SaleCount 12 and
					// StorageCount 30 give RptValues=2,12,30, matching the two series names.
					ssaleCount= "2," + SaleCount + "," + StorageCount;

					stritem="RptWidth=700&RptHeight=250&DisplayLable=1&DisplayValue2Percent=0&Sharpe=2" 
						+ "&RptSeriesName=2,签约套数,库存套数"
						+ "&RptCategories=2,签约套数,库存套数"
						+ "&RptValues=" + ssaleCount ;

					// The count chart goes into lblFirst and the area chart, built the same way,
					// into lblThird.
					lblFirst.Text = "<IFRAME language='C#' id='CustomerAnalysableFrame1'" 
						+ " style='BACKGROUND-COLOR: transparent'  marginWidth='0' marginHeight='0' "
								+ "src='../SalesReport/ReportChartChildrenFrame.aspx?"  + stritem 
								+ "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";

					sAreaCount=  "2," + sSaleArea + "," + sStorageArea;
						
					stritem="RptWidth=700&RptHeight=250&DisplayLable=1&DisplayValue2Percent=0&Sharpe=2" 
						+ "&RptSeriesName=2,签约面积,库存面积"
						+ "&RptCategories=2,签约面积,库存面积"
						+ "&RptValues=" + sAreaCount ;

					lblThird.Text = "<IFRAME language='C#' id='CustomerAnalysableFrame1'" 
						+ " style='BACKGROUND-COLOR: transparent'  marginWidth='0' marginHeight='0' "
						+ "src='../SalesReport/ReportChartChildrenFrame.aspx?"  + stritem 
						+ "' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";

				}

		}


		#region 历史后退

		private void ibtHistoryback_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			string sFilterName = Server.MapPath("../../" + nGetUserID().ToString() + ".xml");
			// The history URL comes from the same per-user XML file that
			// ReportSaleForCompany_Select passes to ReportMng; an empty result leaves the page as
			// it is, otherwise a script sets the browser location.
			string sHistoryUrl=new ReportMng().GetHistoryUrl(sFilterName);

			if(sHistoryUrl !="")
				Response.Write("<script language= javascript>this.location.href=\""+ sHistoryUrl + "\";</script>");
			
		}
		#endregion


	}
}
