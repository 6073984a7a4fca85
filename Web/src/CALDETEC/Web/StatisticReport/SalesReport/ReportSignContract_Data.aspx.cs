/*
 * Shows the signed-contract detail report. On first load it copies dates and the project, region,
 * building and user filters from the query string into hidden text boxes. It then has ReportMng
 * write the matching contracts to XML under the site root, and reads the user's file back into a
 * DataTable bound to dgdReport. Filter choices live in the same XML under FilterGroup, and each
 * read turns the selected values into an XPath predicate over the Contract nodes. BindData adds
 * sorted subtotal and total rows through RPTPublicMethod, and dgdReport_ItemDataBound colours
 * those rows and numbers the rest with a session counter. Column layout comes from
 * DisplayHeadAndField, which also runs on every postback.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Xml;
using System.IO;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
using CALDETEC.Common.Debug;
using CALDETEC.BusinessRules;
using CALDETEC.Utilities;
using CALDETEC.Utilities.ExceptionUtility;
using CALDETEC.Configuration;
using CALDETEC.Web.Toolkit;
using CALDETEC.Web.StatisticReport.ReportDisplay;
using CALDETEC.Common;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// ReportSignContract_Data 的摘要说明。
	/// </summary>
	public class ReportSignContract_Data : PageBase
	{
		#region 该段代码是由Web 窗体设计器所必需的
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		protected System.Web.UI.WebControls.TextBox txtBuildingID;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtRegionID;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		public System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		protected System.Web.UI.WebControls.TextBox txtLocation;
		protected System.Web.UI.WebControls.ImageButton ibtHistoryback;
		protected System.Web.UI.WebControls.TextBox txtHistoryUrl;
		protected System.Web.UI.WebControls.Table tblHead;
		protected System.Web.UI.WebControls.ImageButton ibtSet;
		public System.Web.UI.HtmlControls.HtmlGenericControl Div2;
		protected System.Web.UI.UserControl MyUCCustomField;
		/// <summary>
		/// Holds the nUserID parameter when it is present and not "0"; LoadData uses the shorter
		/// WriteSignContractItemToXml call only when this box reads "0".
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnUserID;
		#endregion
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			//在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{	
				//返回图片
				this.ibtHistoryback.Visible = false;
				// Parameters must land in the text boxes before LoadData, which reads them from
				// there.
				GetParameter();
				LoadData();
				//隐藏应用后的配置表
				this.MyUCCustomField.Visible=false;
			}
		else
			DisplayHeadAndField();
		}

    protected override void OnInit(EventArgs e)
    {
      //
      // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
      //
      InitializeComponent();
      base.OnInit(e);
      CALDETEC_PageInit(this);
      // The page ID is passed to AddTotalRow and sDisplayHeadAndFieldFromXml, so it is fixed here
      // before Load runs.
      this.Page.ID = "ReportSignContract_Data";
      dgdReport.ItemDataBound += new DataGridItemEventHandler(dgdReport_ItemDataBound);
    }
		
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtHistoryback.Click += new System.Web.UI.ImageClickEventHandler(this.ibtHistoryback_Click);
			this.ibtSet.Click += new System.Web.UI.ImageClickEventHandler(this.ibtSet_Click);
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		#region 得到传递参数
		/// <summary>
		/// Missing dates default to today. A missing ID, or one equal to "0", becomes "-1"; for
		/// example nProjectID=0 gives "-1" and nProjectID=12 gives "12".
		/// </summary>
		private void GetParameter()
		{
			string sStartDate = DateTime.Now.ToShortDateString();
			if (Request.Params["dtStartDate"] != null) 
				sStartDate =Request.Params["dtStartDate"].ToString();
			this.txtStartDate.Text = sStartDate;
			
			string sEndDate = DateTime.Now.ToShortDateString();
			if (Request.Params["dtEndDate"] != null) 
				sEndDate =Request.Params["dtEndDate"].ToString();
			this.txtEndDate.Text = sEndDate;
			
			string sProjectID = "-1";
			if (Request.Params["nProjectID"] != null) 
			{
				if (Request.Params["nProjectID"].ToString() != "0")
					sProjectID =Request.Params["nProjectID"].ToString();
			}
			this.txtProjectID.Text = sProjectID;

			string sRegionID = "-1";
			if (Request.Params["nRegionID"] != null) 
			{
				if (Request.Params["nRegionID"].ToString() != "0")
					sRegionID =Request.Params["nRegionID"].ToString();
			}
			this.txtRegionID.Text = sRegionID;
			
			string sBuildingID = "-1";
			if (Request.Params["sBuildingID"] != null) 
			{
				if (Request.Params["sBuildingID"].ToString() != "0")
					sBuildingID =Request.Params["sBuildingID"].ToString();
			}
			this.txtBuildingID.Text = sBuildingID;

			if (Request.Params["nUserID"] != null) 
			{
				if (Request.Params["nUserID"].ToString() != "0")
					this.txtnUserID.Text =Request.Params["nUserID"].ToString();
			}
		}
		#endregion
		
		#region 对数据进行绑定
		private void LoadData()
		{
			DateTime StartDate = DateTime.Parse(this.txtStartDate.Text);
			DateTime EndDate = DateTime.Parse(this.txtEndDate.Text);
			// Throws when the session has no nUserID.
			int nUserID = int.Parse(Session["nUserID"].ToString());
			string sSourceFile=Server.MapPath("../../");
			string sCustomerName="";
			if(Request.Params["sCustomerName"] != null)
				sCustomerName=Request.Params["sCustomerName"].ToString();
			//把数据内容写到XML
			if(this.txtnUserID.Text=="0")
				new ReportMng().WriteSignContractItemToXml(StartDate, EndDate, this.txtProjectID.Text, this.txtRegionID.Text, this.txtBuildingID.Text, nUserID,sSourceFile,sCustomerName);
			else
				new ReportMng().WriteSignContractItemToXml(StartDate, EndDate, this.txtProjectID.Text, this.txtRegionID.Text, this.txtBuildingID.Text, nUserID,sSourceFile,sCustomerName,this.txtnUserID.Text);

			
			//显示表头
			if (Request.Params["sName"] != null) 
				this.lblDetail.Text = "项目名称：" + Server.HtmlEncode(Request.Params["sName"].ToString());
			// sName is HTML-encoded before display, but the dates are shown as formatted.
			this.lblDetail.Text += "&nbsp;&nbsp;统计日期：从" + StartDate.ToShortDateString() + "至" + EndDate.ToShortDateString();
			
			//显示页面样式
			DisplayHeadAndField();
			//把XML中的数据显示到界面
			BindData("","");
		}

		/// <summary>
		/// Loads ../../&lt;userID&gt;.xml, lets RPTPublicMethod decide the back button, and
		/// optionally records a filter choice in the file. It then selects the Contract nodes
		/// passing all stored filters and copies them into a new DataTable.
		/// </summary>
		private DataTable ShowFilterDataFromXml(string sFilterName,string sFilterText)
		{
			int nUserID = nGetUserID();
			XmlDocument xmldoc= new XmlDocument();
			string sSourceFile=Server.MapPath("../../" + nUserID.ToString() + ".xml");
			xmldoc.Load(sSourceFile);
			
			string sHistoryUrl = "";
			if (Request.Params["sHistoryUrl"] != null) 
				sHistoryUrl = Request.Params["sHistoryUrl"].ToString();
			new RPTPublicMethod().ShowHistoryback(xmldoc,this.ibtHistoryback,sHistoryUrl,sSourceFile);
			
			//取查询结果
			DataTable dt = new System.Data.DataTable();
			//过滤条件
			string FilterValue="";
			string Path="";
			//得到过滤表达式
			if(sFilterName!="")
			{
				//得到FilterGroup下的某个过滤条件节点,例如：Building
				Path="SignContractDetailReport/FilterGroup";
				XmlNode ParentNode = xmldoc.SelectSingleNode(Path +"/"+ sFilterName);
				if(ParentNode==null)
				{
					ParentNode = xmldoc.SelectSingleNode(Path);
					//添加一个过滤节点
					XmlElement xe1=xmldoc.CreateElement(sFilterName);
					ParentNode.AppendChild(xe1);
					XmlElement xe2 =xmldoc.CreateElement("FilterValue");
					xe1.AppendChild(xe2);
					//初始化属性的初值
					xe2.SetAttribute("Text","");
					xe2.SetAttribute("SelectFlag","0");
					xmldoc.Save(sSourceFile);
					ParentNode = ParentNode.SelectSingleNode(sFilterName);
				}
				
				if(ParentNode!=null)
				{
					string[] sFilterTexts=sFilterText.Split(new char[] {','});
					// A comma list replaces the children with one selected FilterValue per item,
					// cloned from the first child; "-1" resets to one unselected empty value; an
					// empty text leaves the stored choice unchanged.
					if(sFilterText!="-1" && sFilterText!="")
					{
						//得到一个空节点
						XmlNode xnode =ParentNode.FirstChild.Clone();
						//清除原有节点内容
						ParentNode.RemoveAll();
						for(int i=0;i<sFilterTexts.Length;i++)
						{
							//添加节点
							XmlNode node =xnode.Clone();
							//给新添加的节点赋值
							node.Attributes["SelectFlag"].Value ="1";
							node.Attributes["Text"].Value =sFilterTexts[i].ToString();
							ParentNode.AppendChild(node);
						}
					}
					else if(sFilterText=="-1")
					{
						//得到一个空节点
						XmlNode xnode =ParentNode.FirstChild.Clone();
						//清除原有节点内容
						ParentNode.RemoveAll();
						//添加节点
						//给新添加的节点赋值
						xnode.Attributes["SelectFlag"].Value ="0";
						xnode.Attributes["Text"].Value ="";
						ParentNode.AppendChild(xnode);
					}
					
					xmldoc.Save(sSourceFile);
				}	
			}
			
			Path="SignContractDetailReport/FilterGroup//FilterValue[@SelectFlag='1']";
			//SelectNodes函数可以定义条件来选择某些个符合条件的节点
			XmlNodeList list=xmldoc.SelectNodes(Path);
			string ParentNodeName="";
			// Values of the same filter are OR-ed and different filters AND-ed; the //FilterValue
			// results come in document order, so each filter's values arrive together. For
			// Building A and B plus Region R1, the predicate is "[(Building='A'  or Building='B' )
			// and ( Region='R1' )]".
			if(list!=null && list.Count>0)
			{
				foreach(XmlNode node in list)
				{
					if(ParentNodeName==node.ParentNode.Name)
					{
						FilterValue += " or "+node.ParentNode.Name+"='" + node.Attributes["Text"].Value + "' ";
					}
					else if(FilterValue=="")
					{
						FilterValue += "["+"("+node.ParentNode.Name+"='" + node.Attributes["Text"].Value + "' ";
					}
					else
					{
						FilterValue += ") and ( "+node.ParentNode.Name+"='" + node.Attributes["Text"].Value + "' ";
					}
					ParentNodeName=node.ParentNode.Name;
				}
				FilterValue +=")]";
			}
			
			//过滤的类型
			TraceDebug.nWriteLog(3,"报表（签约）","签约信息",FilterValue);
			Path="SignContractDetailReport/ReportData/Contract"+FilterValue;
			XmlNodeList nodeList=xmldoc.SelectNodes(Path);
			// With no matching contracts, the table returned has no columns.
			if(nodeList.Count==0)
				return dt;

			//创建表格字段
			string selFileName=Server.MapPath("ReportXml/SignContractReport.xml");
			string selPath="SignContractDetailReport/ReportData/Contract";
			XmlDocument xmldoc1= new XmlDocument();
			xmldoc1.Load(selFileName);
			XmlNode xnode1=xmldoc1.SelectSingleNode(selPath);
			XmlNode xnodeField=null;
			//从XML文件中获取一行数据，根据该数据创建DataTable的列头
			XmlNode firstNode=nodeList.Item(0);
			for(int i = 0;i < firstNode.ChildNodes.Count;i ++)
			{
					XmlNode node1=firstNode.ChildNodes[i];
					xnodeField=xnode1.SelectSingleNode("//*/"+node1.Name +"[@FieldType='Number']") ;

					if( xnodeField != null && xnodeField.Attributes["FieldType"].Value == "Number" && node1.Attributes["href"] == null)
						dt.Columns.Add(node1.Name,typeof(System.Decimal));
					else	
						dt.Columns.Add(node1.Name);
			}
						
			//增加一个额外字段用于调整界面光标
			DataColumn dc= dt.Columns.Add("RPTItemIndex");
			dc.DefaultValue="";	

			foreach(XmlNode node2 in nodeList)
			{
				DataRow dr=dt.NewRow();
				for(int i = 0;i < node2.ChildNodes.Count;i ++)
				{
					XmlNode node1=node2.ChildNodes[i];
					dr[i]=node1.InnerText;
					// These dates are shortened; unparsable text, or a date whose short form reads
					// "1900-1-1", is shown blank.
					if (node1.Name == "TransactMortgageDate" || node1.Name == "SignContractDate" || node1.Name == "HousePapersDate" ||
						node1.Name == "MortgageAmountToAccountDate" || node1.Name == "GiveHouseTime" || node1.Name == "FactLiveInTime")
					{
						try 
						{
							dr[i]= DateTime.Parse(node1.InnerText).ToShortDateString();
							if (dr[i].ToString() == "1900-1-1")
								dr[i] = "";
						}
						catch
						{
							dr[i]= "";
						}
					}
				
					
					// Linked cells get numbers formatted with "N" (1234.5 becomes "1,234.50") and
					// an anchor that opens in the parent frame with "&sHistoryUrl=true" appended.
					if (node1.Attributes["href"] != null && node1.Attributes["href"].ToString() != "")
					{
						//对表格里面的数字进行重置
						if(new CheckData().IfStrToDecimal(node1.InnerText))
							node1.InnerText = decimal.Parse(node1.InnerText).ToString("N");
						//修改链接，所以要加“&sHistoryUrl=true”
						sHistoryUrl = node1.Attributes["href"].Value + "&sHistoryUrl=true";
						//修改单元格，加上连接按钮
						dr[node1.Name] = "<a href='"+ HttpUtility.HtmlAttributeEncode(sHistoryUrl) + "' target=_parent>" + Server.HtmlEncode(node1.InnerText) + "</a>";
					}
				}
				dt.Rows.Add(dr);
				dt.AcceptChanges();
			}
			return dt;
		}

		/// <summary>
		/// With a filter, the table is sorted by that column before totals are added; otherwise
		/// totals are keyed on SignContractDate, and a failure is logged and the table is bound
		/// without them.
		/// </summary>
		public void BindData(string sFilterName,string sFilterText)
		{
			DataTable dt=ShowFilterDataFromXml(sFilterName,sFilterText);
			string selFileName=Server.MapPath("../ReportDisplay/FieldCustom.xml");
			if(sFilterName!="")
			{
				//排序
				dt=new RPTPublicMethod().SortTable(dt,sFilterName);
				dt=new RPTPublicMethod().AddTotalRow(dt,sFilterName,this.Page.ID,nGetUserID(),selFileName,false);
			}
			else
			{
				try
				{
					sFilterName="SignContractDate";
					dt=new RPTPublicMethod().AddTotalRow(dt,sFilterName,this.Page.ID,nGetUserID(),selFileName,true);
				}
				catch(Exception w)
				{
					TraceDebug.nWriteLog(4,"收款明细分析表","BindData",w.Message);
				}
			}
			if(dt!=null)
			{
				this.dgdReport.DataSource=dt;
				this.dgdReport.DataBind();
			}
		}
		#endregion

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The export rebinds with no new filter choice and titles the sheet from both labels,
			// with "&nbsp;" turned into spaces.
			BindData("","");
			string Title = lblTitle.Text + "  " + lblDetail.Text.Replace("&nbsp;"," ");
			ExportExcel.exportToExcel(Response, Server, this.dgdReport, Title,"","","","");
		}

		//给表格添加样式
		protected void dgdReport_ItemDataBound(object source,DataGridItemEventArgs e)
		{
			// Header, footer and pager rows are skipped.
			if( ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem)))
			{
				//cells 表头一行的单元格
				string str=(string)DataBinder.Eval(e.Item.DataItem, "RPTItemIndex");
				try
				{
					//如果是小计,那么添加不同式样
					if(str.IndexOf("小计：")>=0)
					{
						e.Item.Cells[0].Text=str;
						e.Item.BackColor =Color.DarkGoldenrod;
					}
					else if(str.IndexOf("总计：")>= 0)
					{
						e.Item.Cells[0].Text=str;
						e.Item.BackColor =Color.Yellow;
					}

					//设置表格第一行的宽度
					if(e.Item.ItemIndex == 0)
					{
						// The first data row copies each column width from the last row of
						// tblHead, so the grid lines up with that separate header table.
						int iRow = tblHead.Rows.Count - 1 ;
						for(int i = 0;i < dgdReport.Columns.Count;i ++)
							e.Item.Cells[i].Attributes.Add("width",tblHead.Rows[iRow].Cells[i].Attributes["width"]);
					}	
				}
				catch(Exception x)
				{
					TraceDebug.nWriteLog(4,"加载小计和总计行中的颜色","dgdReport_ItemDataBound",x.Message);
				}
				
				//生成序号
				try
				{
					// Numbering runs through Session["Report_ItemIndex"]. Row 0 gets 1, and later
					// rows that are not subtotals or totals take the next number. For data, data,
					// subtotal, data, the cells read 1, 2, the label, 3.
					if(e.Item.ItemIndex == 0)
					{
						Session["Report_ItemIndex"] = 1;
						e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
					}
					else if(str.IndexOf("小计：")<0 && str.IndexOf("总计：")<0 )
					{
						Session["Report_ItemIndex"] = int.Parse(Session["Report_ItemIndex"].ToString())+1;
						e.Item.Cells[0].Text = Session["Report_ItemIndex"].ToString();
					}
				}
				catch(Exception w)
				{
					TraceDebug.nWriteLog(4,"增加序号","dgdReport_ItemDataBound",w.Message);
				}
			}
		}
		
		private void ibtHistoryback_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sSourceFile = Server.MapPath("../../" + nGetUserID().ToString() + ".xml");
			// ReportMng reads the stored return link from the user's file; an empty result leaves
			// the page as it is, otherwise a script sends the parent frame there.
			string sHistoryUrl = new ReportMng().GetHistoryUrl(sSourceFile);
			if (sHistoryUrl != "")
				Response.Write("<script language= javascript>parent.location.href=\"" + sHistoryUrl + "\";</script>");
		}

		/// <summary>
		/// Swaps the data area for the field-customisation control, pointed at the Contract
		/// template of SignContractReport.xml.
		/// </summary>
		private void ibtSet_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//隐藏应用后的配置表
			this.DivSaleData.Visible=false;
			//显示配置
			this.MyUCCustomField.Visible=true;
			string sheadfilename=Server.MapPath("ReportXml/SignContractReport.xml");
			string sheadpath="SignContractDetailReport/ReportData/Contract";
			
			((UCCustomField)MyUCCustomField).CustomField(nGetUserID(),sheadfilename,sheadpath);
		}

		public void DisplayHeadAndField()
		{
			string sSourceFile=Server.MapPath("../../");
			string sFieldPath="SignContractDetailReport/ReportData/Contract/";
			string sDefaultFileName = "StatisticReport/SalesReport/ReportXml/SignContractReport.xml";
			string sDefaultPath="SignContractDetailReport/ReportData/Contract";

			// Builds grid columns and the header table for this user from the field XML, falling
			// back to the default report file.
			sSortTable = new RPTPublicMethod().sDisplayHeadAndFieldFromXml(
				this.dgdReport,this.tblHead,this.nGetUserID(),sSourceFile,
				this.Page.ID,sFieldPath,this.Page,sDefaultFileName,sDefaultPath);
			
			// The last character of the returned string is dropped only when it is not empty.
			if(sSortTable.Length>=1)			
				sSortTable=sSortTable.Remove(sSortTable.Length-1,1);

			if(this.tblHead.Rows.Count > 1)
				this.Div2.Style.Add("height", "295"); //注：此处该为295，因为客户端有235
			else
				this.Div2.Style.Add("height","315");	// 295+ 20(建议客户端表头高度)
		}
			#region 声明变量
		/// <summary>
		/// Receives the trimmed result of sDisplayHeadAndFieldFromXml on each call to
		/// DisplayHeadAndField.
		/// </summary>
		public string sSortTable;
		#endregion
	}
}
