/*
 * Shows the mortgage statistics grid inside the selection page's frame. On first load GetParameter
 * copies query values into hidden text boxes. LoadData reads them back, has ReportMng write the
 * report for the session user and builds the caption. BindData then turns the Mortage nodes of the
 * per-user XML file under the site root into a DataTable for dgdReport. The ItemDataBound handler
 * colours rows by their sTakeBank value, the image button exports the grid with a title built from
 * both labels, and nothing is reloaded on postback.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;




namespace CALDETEC.Web.StatisticReport.FinaancesReport
{
	/// <summary>
	/// ReportMortagageStat_Data 的摘要说明。
	/// </summary>
	public class ReportMortagageStat_Data : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		/// <summary>
		/// The hidden text boxes carry the request parameters from GetParameter to LoadData, with
		/// -1 meaning no project, region or building.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtBuildingID;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtRegionID;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		protected System.Web.UI.WebControls.TextBox txtType;
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit (e);
			// The row-colouring handler must be attached before Page_Load binds the grid, or no
			// rows get coloured.
			this.dgdReport.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgdReport_ItemDataBound);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				// GetParameter must run first, since LoadData reads only the text boxes it fills.
				GetParameter();
				LoadData();
			}
		}

		private void GetParameter()
		{
			string sStartDate=DateTime.Now.ToShortDateString(); 
			if (Request.Params["dtStartDate"] !=null)
				sStartDate=Request.Params["dtStartDate"].ToString();
			this.txtStartDate.Text=sStartDate;
			//
			string sEndDate=DateTime.Now.ToShortDateString(); 
			if (Request.Params["dtEndDate"] !=null)
				sEndDate=Request.Params["dtEndDate"].ToString();
			this.txtEndDate.Text=sEndDate;
			//
			string sProjectID="-1";
			// A missing ID or 0, which the selection page sends when nothing is chosen, becomes
			// -1; for example nProjectID=0 leaves txtProjectID at -1, and LoadData then binds
			// nothing.
			if (Request.Params["nProjectID"] !=null && Request.Params["nProjectID"].ToString()!="0")
				sProjectID=Request.Params["nProjectID"].ToString();
			this.txtProjectID.Text=sProjectID;
			//
			string sRegionID="-1";
			if (Request.Params["nRegionID"] !=null && Request.Params["nRegionID"].ToString()!="0")
				sRegionID=Request.Params["nRegionID"].ToString();
			this.txtRegionID.Text=sRegionID;
			//
			string sBuildingID="-1";
			if (Request.Params["sBuildingID"] !=null && Request.Params["sBuildingID"].ToString()!="0")
				sBuildingID=Request.Params["sBuildingID"].ToString();
			this.txtBuildingID.Text=sBuildingID;
			//
			string sType="0";
			// sType is passed through unchanged and defaults to 0; the selection page sends 1 only
			// from its GO button.
			if (Request.Params["sType"] !=null)
				sType=Request.Params["sType"].ToString();
			this.txtType.Text=sType;
		}
        
		private void LoadData()
		{
			//取数据
			DateTime sStartDate=DateTime.Parse(this.txtStartDate.Text);
			DateTime sEndDate=DateTime.Parse(this.txtEndDate.Text);
            
			// The session must hold nUserID; it goes to ReportMng and also names the XML file that
			// ShowFilterDataFromXml loads, so both steps use the same user.
			int sUserID=int.Parse(this.Session["nUserID"].ToString());
			// Two folders up from this page is the root under which the per-user XML file is read.
			string path= Server.MapPath("../../");
			string sType=txtType.Text;

			// With no project chosen the grid stays unbound and the caption empty.
			if(txtProjectID.Text!="-1")
			{
				ReportMng rpt = new ReportMng();
			    rpt.WriteMortageStatToXml(sStartDate, sEndDate, txtProjectID.Text, txtRegionID.Text, txtBuildingID.Text, sUserID, path, sType);


				// The project name is HTML-encoded because lblDetail renders its text as markup,
				// which is also why the date part uses &nbsp; entities.
				if (Request.Params["sName"] !=null)
					lblDetail.Text="项目名称："+ HttpUtility.HtmlEncode(Request.Params["sName"].ToString());
				lblDetail.Text+="&nbsp;&nbsp;统计日期：从"+sStartDate.ToShortDateString()+"至"+sEndDate.ToShortDateString();

				BindData("sRegionName","");
			}
		}
		/// <summary>
		/// The first MortageStatReport/ReportData/Mortage node's child element names become the
		/// columns, then each Mortage node becomes one row filled by child position. Every node
		/// therefore needs the same children in the same order, and a node with more children than
		/// the first fails on the index. With no matching nodes an empty table is returned.
		/// </summary>
		private DataTable ShowFilterDataFromXml(string sFilterName,string sFilterText)
		{
			int sUserID = int.Parse(this.Session["nUserID"].ToString());
			XmlDocument xdoc=new XmlDocument();
			string strPath=Server.MapPath("../../"+sUserID.ToString()+".xml");
			xdoc.Load(strPath);
			///1.添加历史显示地址
			string sHistoryUrl="";
			string strHisUrl="";
			if (Request.Params["sHistoryUrl"] !=null)
				sHistoryUrl=Request.Params["sHistoryUrl"].ToString();
			RPTPublicMethod rpm = new RPTPublicMethod();
			rpm.ShowHistoryback(xdoc,null,sHistoryUrl,strPath);

			DataTable dt=new DataTable();
			string sCondition="";
			string sNode="";
			sNode="MortageStatReport/ReportData/Mortage"+sCondition;
			XmlNodeList rNodeList=xdoc.SelectNodes(sNode);
			if (rNodeList.Count==0)
				return dt;
			XmlNode rNode=rNodeList.Item(0);
			int i=0;
			XmlNode rChildNode;
			for(i=0;i<rNode.ChildNodes.Count;i++)
			{
				rChildNode=rNode.ChildNodes[i];
				dt.Columns.Add(rChildNode.Name);
			}
			IEnumerator rEnum = rNodeList.GetEnumerator();
			while(rEnum.MoveNext())
			{
				DataRow dr=dt.NewRow();
				rNode=(XmlNode)rEnum.Current;
				for(i=0;i<rNode.ChildNodes.Count;i++)
				{
					rChildNode=rNode.ChildNodes[i];
					// Every cell is HTML-encoded because the grid writes cell text out as markup.
					dr[i]=HttpUtility.HtmlEncode(rChildNode.InnerText);
					// Cells with a non-empty href become links, except a cell whose text is 户数.
					// The link opens in the parent window, replacing the page that holds this
					// frame. sHistoryUrl=true is appended before encoding, so href x.aspx?a=1
					// gives x.aspx?a=1&sHistoryUrl=true.
					if (rChildNode.Attributes["href"] !=null && rChildNode.Attributes["href"].Value!="" 
						&& rChildNode.InnerText!="户数")
					{
						strHisUrl=rChildNode.Attributes["href"].Value+"&sHistoryUrl=true";
						dr[rChildNode.Name]="<a href='"+HttpUtility.HtmlAttributeEncode(strHisUrl)+"' target=_parent>"+HttpUtility.HtmlEncode(rChildNode.InnerText)+"</a>";
					}
				}
				dt.Rows.Add(dr);
				dt.AcceptChanges();
			}
			return dt;
		}

		private void BindData(string sFilterName,string sFilterText)
		{
			DataTable rDT=ShowFilterDataFromXml(sFilterName,sFilterText);
			if(rDT !=null)
			{
				dgdReport.DataSource=rDT;
				dgdReport.DataBind();
			}
		}

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The export title is lblTitle plus lblDetail, with the &nbsp; entities turned back
			// into plain spaces.
			string sTitle=lblTitle.Text+"  "+lblDetail.Text.Replace("&nbsp;"," ");
			CALDETEC.Web.ExportExcel.exportToExcel(this.Response,this.Server,dgdReport,sTitle,"","","","");
		}

        protected void dgdReport_ItemDataBound(object source, DataGridItemEventArgs e)
        {
            // Only data rows are checked; header and footer rows have no DataItem.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                //按揭统计增加银行列
                string sTakeBank = (string)DataBinder.Eval(e.Item.DataItem, "sTakeBank"); 
                // The compared value is the HTML-encoded cell text, which equals the raw text for
                // these words. Rows marked 银行 get a light blue background, 总计 rows get yellow, and
                // all others keep the grid's style.
                if (sTakeBank == "银行")
                    e.Item.BackColor = Color.AliceBlue;
                else if (sTakeBank == "总计")
                    e.Item.BackColor = Color.Yellow;
            }
		}
	}
}
