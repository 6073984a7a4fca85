/*
 * Shows a city map image and places company names on it from Map.xml, linking the ones the user
 * may open to CompanyReportMain.aspx. GetParameter picks the company: the user's own, or a
 * requested one if it is found among the companies GetUpCompany returns for it. It also picks the
 * city. ShowDataForXml reads the matching City entries and writes the resulting HTML into
 * lblContent. IsHaveRight is the membership test used both to accept the requested company and to
 * decide which names get links.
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
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.DataAccess;

namespace CALDETEC.Web.StatisticReport.CompanyReport
{
	/// <summary>
	/// Title: 报表 -- 公司报表
	/// </summary>
	public class ReportNavigatorMain : PageBase
	{

		#region 页面控件定义 
		protected HtmlGenericControl DivSaleData;
		protected System.Web.UI.HtmlControls.HtmlImage imgMap;
		protected System.Web.UI.WebControls.Label lblContent;
		#endregion

		#region Web 窗体设计器生成的代码

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The map and overlay are built only on the first load.
            if (!IsPostBack)
            {
                GetParameter();
            }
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion
        
		/// <summary>
		/// Title:	取得公司和城市参数，并显示地图。
		/// </summary>
        private void GetParameter()
        {
            string sURL = "CompanyReportMain.aspx";  
            int nCompanyID = Int32.Parse(nGetCompanyID().ToString());
            if (Request.Params["nCompanyID"] != null)
            {
                int nRequestCompany = Int32.Parse(Request.Params["nCompanyID"].ToString());
                // A requested company is used only when it appears in the list returned for the
                // user's own company; otherwise the request parameter is ignored without error.
                if (IsHaveRight(GetUpCompany(nCompanyID), nRequestCompany.ToString()))
                    nCompanyID = nRequestCompany;
            }

            // Both branches below overwrite this 1, so it never reaches ShowDataForXml.
            int nCity = 1;
            if (Request.Params["nCity"] != null)
                nCity = Int32.Parse(Request.Params["nCity"].ToString());
            else
            {
                CompaniesDB companiesDB = new CompaniesDB();
                CompaniesDetail companyDetail = companiesDB.GetCompaniesInfo(nCompanyID);
                // When the request gives no city, it comes from the chosen company's record.
                nCity = companyDetail.nCityID;
            }

            // Fetched for the chosen company, which may be the requested one; this list decides
            // which names are linked in ShowDataForXml.
            DataTable tableUpCompany = GetUpCompany(nCompanyID);

            ShowDataForXml(tableUpCompany, sURL, nCompanyID.ToString(), nCity);
        }

        /// <summary>
        /// 调用数据库 获得nCompanyID的上级公司的列表
        /// </summary>
        /// <param name="nCompanyID"></param>
        /// <returns></returns>
        private DataTable GetUpCompany(int nCompanyID)
        {
            CompaniesDB companiesDB = new CompaniesDB();
            return companiesDB.GetCompanies(nCompanyID);
        }

        private bool IsHaveRight(DataTable table, string sUpCompany)
        {
            // A linear scan that compares CompanyID as text and stops at the first match; an empty
            // table gives false.
            bool bFound = false;

            for (int i = 0; i < table.Rows.Count; i++)
            {
                if (table.Rows[i]["CompanyID"].ToString() == sUpCompany)
                {
                    bFound = true;
                    break;
                }
            }
            return bFound;
        }

        /// <summary>
        /// 根据地图配置文件在地图上显示公司
        /// </summary>
        /// <param name="tableUpCompany">上级公司的列表</param>
        /// <param name="sURL">跳转的URL</param>
        /// <param name="sUpCompany">上级公司ID</param>
        /// <param name="nCity">上级公司的城市ID</param>
        private void ShowDataForXml(DataTable tableUpCompany, string sURL, string sUpCompany, int nCity)
        {
            //导入所有公司
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities.
            doc.XmlResolver = null;
            doc.Load(Server.MapPath("../Map.xml"));
            // Matches City elements whose ID equals nCity; nCity 2 gives
            // Maps/Map/UpCompany/City[@ID="2"].
            string sSelect = "Maps/Map/UpCompany/City[@ID=\"" + nCity + "\"]";
            //查找位置
            XmlNodeList nodes = doc.SelectNodes(sSelect);
            if (nodes == null || nodes.Count <= 0)
            {
                // No matching city leaves imgMap and lblContent unchanged.
                return;
            }
            else
            {
                try
                {
                    //设置地图的位置信息                    
                    this.imgMap.Src = "../../Images/" + nodes.Item(0).Attributes["imgName"].Value;
                }
                catch (System.Exception error)
                {
                    // A missing imgName attribute is logged, and the overlay is still built
                    // without changing the image.
                    TraceDebug.nWriteLog(4, "地图(页面层)", "ShowDataForXml", error.Message);
                }

                //HTML文件解析  
                //访问上级公司所在城市所有的节点
                IEnumerator NodeEnum = nodes.GetEnumerator();
                XmlNode node;
                XmlNode nodeChild;
                string sResult = "";
                string style = "";

                while (NodeEnum.MoveNext())
                {

                    node = (XmlNode)NodeEnum.Current;
                    //每个城市下所有的公司节点
                    XmlNodeList childs = node.ChildNodes;

                    //访问每个节点子节点的列表
                    IEnumerator ChildEnum = childs.GetEnumerator();

                    while (ChildEnum.MoveNext())
                    {
                        nodeChild = (XmlNode)ChildEnum.Current;
                        // Each child's Style is appended after absolute positioning, so it has to
                        // supply the name's position on the map.
                        style = "POSITION:absolute;Z-INDEX:103;" + nodeChild.Attributes["Style"].Value;
                        sResult += "<span style=\"" + style + "\" >";

                        //有权限的公司添加连接
                        if (sUpCompany == node.ParentNode.Attributes["ID"].Value || IsHaveRight(tableUpCompany, nodeChild.Attributes["ID"].Value))
                        {
                            // A link is written when the chosen company is the UpCompany that owns
                            // this city, or when the child's ID is in the table. It opens in the
                            // parent frame and passes sPageCode, which CompanyReportMain uses when
                            // building its links.
                            sResult += "<a  href=\"" + sURL + "?nCompanyID=" + nodeChild.Attributes["ID"].Value
                                       + "&sPageCode=ReportNavigatorMain\" target='_parent'>"
                                       + nodeChild.Attributes["Name"].Value + "</a>";
                        }
                        else //不添加连接
                            sResult += nodeChild.Attributes["Name"].Value;

                        sResult += "</span>";

                    }//end while
                }//end while

                //将生成的内容在地图中输出
                lblContent.Text = sResult;
            } //end if
        }


    }
}
