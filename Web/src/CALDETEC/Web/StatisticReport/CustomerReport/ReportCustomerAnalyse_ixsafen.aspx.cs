/*
 * Builds a customer analysis report page for one reporting period from query-string parameters and
 * shows each statistic group as its own grid with a merged notes cell and an embedded chart frame.
 * On first load, GetParameter copies the request values into text boxes, GetDateChange widens the
 * start date to the chosen period, and LoadData hands the range, project, region, event type,
 * session user ID and site root path to ReportMng before BindData renders. BindData and DataAnaly
 * both read the per-user file "<nUserID>.xml" under the site root, and DataAnaly also appends
 * chart settings to that file and saves it. The Excel button rebuilds the grids and exports them.
 */
namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Collections;
	using System.Xml;

	/// <summary>
	/// ReportCustomerAnalyse 的摘要说明。
	/// </summary>
	public class ReportCustomerAnalyse_ixsafen : PageBase
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblDetail;
		/// <summary>
		/// The hidden text boxes carry the parameters from GetParameter through GetDateChange to
		/// LoadData, and keep the adjusted dates and type.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtType;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEventType;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		protected System.Web.UI.WebControls.TextBox txtStatName;
		/// <summary>
		/// Holds the generated grids. The export handler casts every child to DataGrid, so nothing
		/// else may be added here.
		/// </summary>
		protected System.Web.UI.WebControls.Label lbldgd;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				// GetParameter must run first because GetDateChange and LoadData parse the text
				// boxes it fills.
				this.GetParameter();
				this.LoadData();
			}
		}

		protected override void OnInit(EventArgs e)
		{
			//      控件初始化。			
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		#region 设计器生成的代码
		private void InitializeComponent()
		{    
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion		
		/// <summary>
		/// Each value falls back to a default when its parameter is absent: today's short date for
		/// both dates, "-1" for project and event type, "1" (daily) for the type.
		/// </summary>
		private void GetParameter()
		{
			string sStartDate = System.DateTime.Now.ToShortDateString();
			if(Request.Params["dtStartDate"] != null)
				sStartDate = Request.Params["dtStartDate"].ToString();
			this.txtStartDate.Text = sStartDate;
			string sEndDate = System.DateTime.Now.ToShortDateString();
			if(Request.Params["dtEndDate"] != null)
				sEndDate = Request.Params["dtEndDate"].ToString();
			this.txtEndDate.Text = sEndDate;
			string sProjectID = "-1";
			// A project ID of "0" is treated like a missing one and leaves "-1".
			if(Request.Params["nProjectID"] != null)
				if (Request.Params["nProjectID"].ToString() !="0")
				sProjectID = Request.Params["nProjectID"].ToString();
			this.txtProjectID.Text = sProjectID;

			string sEventType = "-1";
			if(Request.Params["sEventType"] != null)
				sEventType = Request.Params["sEventType"].ToString();
			this.txtEventType.Text = sEventType;
			
			string sType = "1";
			if(Request.Params["sType"] != null)
				sType = Request.Params["sType"].ToString().Trim();
			this.txtType.Text = sType;
		}

		private void LoadData()
		{
			// Rewrites txtStartDate and txtEndDate to the period bounds, so the parses below read
			// the adjusted range.
			this.GetDateChange();

			DateTime tStartDate = System.DateTime.Parse(this.txtStartDate.Text);
			DateTime tEndDate = System.DateTime.Parse(this.txtEndDate.Text);
			string sType = this.txtType.Text.Trim();
			// Requires a numeric nUserID in the session; a missing value makes ToString throw and
			// a non-numeric one makes int.Parse throw.
			int nIsMSaleLeader = int.Parse(Session["nUserID"].ToString());	
			string nMapPath = Server.MapPath("../../");
			string sExcelName ="ReportCustomerAnalyse_ixsafen";
			string sEventType = this.txtEventType.Text;
			string sRegion = "-1";
			if( Request.Params["sRegionID"] != null )
				sRegion = Request.Params["sRegionID"].ToString();
			CALDETEC.BusinessRules.ReportMng rm = new CALDETEC.BusinessRules.ReportMng();
			rm.WriteCustomerAnalyseToXml_ixsafen(tStartDate, tEndDate, this.txtProjectID.Text, sRegion, sExcelName, sEventType, nIsMSaleLeader, nMapPath);
			// Reads back the per-user XML file under the site root, the same path BindData uses.
			BindData();
		}

		/// <summary>
		/// 日期变化。
		/// </summary>
		private void GetDateChange()
		{
			DateTime tStartDate = System.DateTime.Parse(this.txtStartDate.Text);
			DateTime tEndDate = System.DateTime.Parse(this.txtEndDate.Text);
			string sType = this.txtType.Text.Trim();
			if(Request.Params["sName"] != null)
				this.lblDetail.Text = "项目名称："+HttpUtility.HtmlEncode(Request.Params["sName"].ToString());
			// Only the start date decides the period; the requested end date is discarded here and
			// replaced in each case. An unknown type sets no title and leaves txtEndDate
			// unchanged.
			tEndDate = tStartDate;
			int nYear = tStartDate.Year;
			int nMonth = tStartDate.Month;
			string sDate = "";
			// The dates are written as short-date strings and parsed again, so the round trip
			// depends on the current culture's date format.
			switch(sType)
			{
				case "1" :
					this.lblTitle.Text = "项目客户分析日报";
					this.txtStatName.Text = "本日";
					this.lblDetail.Text += "&nbsp;&nbsp;统计日期： "+tStartDate.ToShortDateString();
					this.txtEndDate.Text = tEndDate.ToShortDateString();
					break;
				case "2" :
					this.lblTitle.Text = "项目客户分析周报";
					this.txtStatName.Text = "本周";
					// Steps back one day at a time until Monday. For example, a Thursday start
					// goes back three days, and the end is Monday plus six days, which is Sunday.
					while(true)
					{
						if(tStartDate.DayOfWeek == System.DayOfWeek.Monday)
						{
							this.txtStartDate.Text = tStartDate.ToShortDateString();
							break;

						}
						tStartDate = tStartDate.AddDays(-1);
					}
					tEndDate = tStartDate.AddDays(6);
					this.txtEndDate.Text = tEndDate.ToShortDateString();
					this.lblDetail.Text += "&nbsp;&nbsp;统计日期： "+this.txtStartDate.Text+" 至 "+this.txtEndDate.Text;
					break;
				case "3" :
					this.lblTitle.Text = "项目客户分析月报";
					this.txtStatName.Text = "本月";
					this.txtStartDate.Text = nYear.ToString()+"-"+nMonth.ToString()+"-1";
					// From "year-month-1", adding one month and subtracting a day gives the
					// month's last day. For month 5 that is the 31st.
					this.txtEndDate.Text = System.DateTime.Parse(this.txtStartDate.Text).AddMonths(1).AddDays(-1).ToShortDateString();
					sDate =nYear+"年"+nMonth+"月";
					this.lblDetail.Text += "&nbsp;&nbsp;统计日期： "+sDate+"（"+this.txtStartDate.Text+" 至 " + this.txtEndDate.Text+"）";
					break;
				case "4" :
					this.lblTitle.Text = "项目客户分析季报";
					this.txtStatName.Text = "本季";
					// Snaps the month to the first month of its quarter. For month 8 the start
					// becomes month 7 day 1, and the end (plus three months minus a day) becomes
					// the 30th of month 9.
					switch (nMonth)
					{
						case 1 : case 2 : case 3 :
							nMonth = 1;
							sDate = nYear+"年第一季度";
							break;
						case 4 : case 5 : case 6 :
							nMonth = 4;
							sDate = nYear+"年第二季度";
							break;
						case 7 : case 8 : case 9 :
							nMonth = 7;
							sDate = nYear+"年第三季度";
							break;
						case 10 : case 11 : case 12 :
							nMonth = 10;
							sDate = nYear+"年第四季度";
							break;
					}
					this.txtStartDate.Text = nYear.ToString()+"-"+nMonth.ToString()+"-1";
					this.txtEndDate.Text = System.DateTime.Parse(this.txtStartDate.Text).AddMonths(3).AddDays(-1).ToShortDateString();
					this.lblDetail.Text += "&nbsp;&nbsp;统计日期： "+sDate+"（"+this.txtStartDate.Text+" 至 " + this.txtEndDate.Text+"）";
					break;
				case "5" :
					this.lblTitle.Text = "项目客户分析半年报";
					this.txtStatName.Text = "半年";
					if (nMonth <=6)
					{
						nMonth = 1;
						sDate = nYear+"年—上半年";
					}
					else
					{
						nMonth = 7;
						sDate = nYear+"年—下半年";
					}
					this.txtStartDate.Text = nYear.ToString()+"-"+nMonth.ToString()+"-1";
					this.txtEndDate.Text = System.DateTime.Parse(this.txtStartDate.Text).AddMonths(6).AddDays(-1).ToShortDateString();
					this.lblDetail.Text += "&nbsp;&nbsp;统计日期： "+sDate+"（"+this.txtStartDate.Text+" 至 " + this.txtEndDate.Text+"）";
					break;
				case "6" :
					this.lblTitle.Text = "项目客户分析年报";
					this.txtStatName.Text = "本年";
					this.txtStartDate.Text = nYear.ToString()+"-1-1";
					sDate =nYear+"年";
					this.txtEndDate.Text = System.DateTime.Parse(this.txtStartDate.Text).AddYears(1).AddDays(-1).ToShortDateString();
					this.lblDetail.Text += "&nbsp;&nbsp;统计日期： "+sDate+"（"+this.txtStartDate.Text+" 至 " + this.txtEndDate.Text+"）";
					break;
			}
		}

		/// <summary>
		/// Turns every node matched by sSelect into its own DataTable: each child node is a row,
		/// and each grandchild is a cell filled by position.
		/// </summary>
		private DataSet ShowFilterDataFromXml(string sSelect)
		{
			int	nIsMSaleLeader = int.Parse(Session["nUserID"].ToString());
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, external DTDs and entities referenced by the file are not fetched.
			xmlDoc.XmlResolver = null;
			string filePath = Server.MapPath("../../"+ nIsMSaleLeader.ToString()+".xml");
			DataSet ds = new DataSet();
			xmlDoc.Load(filePath);

			IEnumerator ie;
			XmlNodeList xmlNodeL;
			XmlNode xmlN, xmlN2;
			int i;
			int m=0;
			DataTable dtTemp = new DataTable();

			//查找出满足查找条件的所有节点
			xmlNodeL = xmlDoc.SelectNodes(sSelect);

			//如果没有譬如某销售员没有销售额的时候就会返回，界面上不显示。
			if (xmlNodeL.Count==0) return ds;

			//找出表头，根据第一个结点，每个子结点的名称
			try
			{
				// Column names come only from the children of the first matched node's first
				// child. Later rows are filled by index, so they must list their values in the
				// same order, and a row with more values than columns throws outside this try.
				xmlN = xmlNodeL.Item(0).ChildNodes[0];
				for (m =0; m< xmlN.ChildNodes.Count; m++)
				{
					xmlN2 = xmlN.ChildNodes[m];
					dtTemp.Columns.Add(xmlN2.Name);
				}
			}
			catch
			{
				// If the first node lacks that structure, an empty DataSet is returned and nothing
				// is rendered.
				return ds;
			}

			//将结点转换成DataTable，每个结点名称以及每个子结点名称形成表头，子结点的值作为单元格的值
			for (i=0; i<xmlNodeL.Count; i++)
			{
				ie = xmlNodeL.Item(i).ChildNodes.GetEnumerator();
				// Clone copies only the column schema, so each group starts with an empty table.
				DataTable dtNew = dtTemp.Clone();
				while(ie.MoveNext())
				{
					DataRow dr=dtNew.NewRow();
					xmlN=(XmlNode)ie.Current;
					for (m =0; m< xmlN.ChildNodes.Count; m++)
					{
						xmlN2 = xmlN.ChildNodes[m];
						// Line breaks are stripped so multi-line XML text shows as one line in the
						// grid cell.
						dr[m] = xmlN2.InnerText.Replace("\n","").Replace("\r","");
					}
					dtNew.Rows.Add(dr);
					dtNew.AcceptChanges();	
				}
				ds.Tables.Add(dtNew);
			}
			return ds;
		}

		/// <summary>
		/// 绑定数据。
		/// </summary>
		private void BindData()
		{
			int i=0;
			  // Each StatGroup under the CustomerAnalyseReport root becomes one table, and so one
			  // grid.
			  string sSelect = "CustomerAnalyseReport/StatGroup";

				DataSet ds = ShowFilterDataFromXml(sSelect);

			this.lbldgd.Controls.Clear();
			Label lblRadarLabel = new Label();
			lblRadarLabel.Text = "1";
			
			// Tables with no rows are skipped, so grid IDs and the i passed to DataAnaly can have
			// gaps.
			for(i=0; i< ds.Tables.Count;i++)
			{
				DataTable dt=ds.Tables[i];
				if (dt.Rows.Count > 0)
				{
					
					DataGrid dgd=new DataGrid();
					
					dgd.ID = "dgd"+i.ToString();
					
					dgd.Width = Unit.Parse("100%");
					dgd.HeaderStyle.BackColor =  System.Drawing.Color.FromName("#ff9100");
					dgd.AutoGenerateColumns=false;
					dgd.BorderWidth = 1;
					BoundColumn bdField1 = new BoundColumn();
					bdField1.DataField = "StatName";
					bdField1.ItemStyle.Width = 200;
					bdField1.ItemStyle.Wrap =false;
					dgd.Columns.Add(bdField1);
					
				
					BoundColumn bdField2 = new BoundColumn();
					bdField2.DataField = "Number";
					bdField2.ItemStyle.Width = 60;
					bdField2.ItemStyle.Wrap =false;
					dgd.Columns.Add(bdField2);
					
					BoundColumn bdField3 = new BoundColumn();
					bdField3.DataField = "Rate";
					bdField3.ItemStyle.Width = 60;
					bdField3.ItemStyle.Wrap =false;
					dgd.Columns.Add(bdField3);

					// Columns four and five have no DataField. DataAnaly fills the first row's
					// cells with the notes text and the chart frame.
					BoundColumn bdField4 = new BoundColumn();
					bdField4.ItemStyle.Wrap =false;
					bdField4.ItemStyle.Width = 80;
					dgd.Columns.Add(bdField4);

					//bdField5区bdField4一样，是为了和下面分析多一列，
					//所以模拟了bdField4和布局
					BoundColumn bdField5 = new BoundColumn();
					bdField5.ItemStyle.Wrap =false;
					dgd.Columns.Add(bdField5);

					dgd.Columns[0].HeaderText = ds.Tables[i].Rows[0]["StatGroupName"].ToString();
					dgd.Columns[1].HeaderText = "频数";
					dgd.Columns[2].HeaderText = "百分比";
					dgd.Columns[3].HeaderText =	"备注";
					dgd.Columns[4].HeaderText =	"图示";
					
					dgd.DataSource = dt;
					dgd.DataBind();
					// The grid reaches lbldgd only inside DataAnaly, so a missing TotalCount or
					// swatchNumber column here, or a failure before DataAnaly adds it, leaves this
					// group off the page.
					if (dgd != null && dgd.Items.Count>0)
					{
						try
						{
							// Both totals are always read from the first table's first row and
							// shared by every group.
							string sTotalCount = ds.Tables[0].Rows[0]["TotalCount"].ToString();
							string sSwatchNumber = ds.Tables[0].Rows[0]["swatchNumber"].ToString();
							DataAnaly(dgd, i, ds.Tables[i].Rows[0]["StatGroupName"].ToString(), sTotalCount, sSwatchNumber);//数据分析
						}
						catch(Exception err)
						{
							// Failures are only logged; grids already added stay on the page.
							CALDETEC.Common.Debug.TraceDebug.nWriteLog(4,"报表(项目客户分析):DB层",	"项目客户分析（Excel图片）",	err.Message);
						}
					}
				}
			}
		}

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Grids built in code are not kept across postbacks, so they are rebuilt from the XML
			// file before export.
			this.BindData();
			//Title(报表名称：统计日期)
			string sCaption="";
			// Title and period text make up the caption, with the HTML spaces turned into plain
			// spaces.
			sCaption = this.lblTitle.Text +"  "+ this.lblDetail.Text.Replace("&nbsp;"," ");
			
			//DataGrid
			int nCount=this.lbldgd.Controls.Count;
			DataGrid[] Items=new DataGrid[nCount];
			for (int i=0; i< nCount;i++)
			{
				// Every control in lbldgd is a grid added by DataAnaly; the chart labels go into
				// grid cells instead.
				Items[i] =(DataGrid)this.lbldgd.Controls[i];
			}
			
			//Notes（备注）
			string sEvents="";

			//Description（说明）
			string sRadarRuleScale="";

			//Description2（数据总量）
			string sDescription2="";

			// The notes and both description arguments are passed as empty strings.
			ExportExcel.exportToExcel(this.Response,Server,Items,sCaption,sEvents, sRadarRuleScale, sDescription2, "");
		}

		//导出或打印Excel，Word的分析图
		private void DataAnaly(DataGrid dgd, int i, string sRptCategories, string sTotalCount, string sSwatchNumber)
		{
			Label lbl = new Label();//声明一个Lable，存放FRAME
			lbl.ID = "lbl" + i.ToString();
			
			string nValue = "";
			// The last grid row is left out of the chart series. The grid height is (rows without
			// the last + 2) × 25 pixels, so 5 rows give 4 × … (4 + 2) × 25 = 150, and the stored
			// chart height becomes 150 − 50 = 100.
			int nRowCount =dgd.Items.Count-1;
			string nValueTemp="";
			string nValueTempTemp="";
			string sValues = nRowCount.ToString();
			string sRptCategories2 = nRowCount.ToString();
			string sRptValues="";
			double nHeight =(nRowCount+2)*25;
			dgd.Height = Unit.Parse(nHeight.ToString());

			for (int j = 0; j < nRowCount; j++)
			{
				nValueTemp = dgd.Items[j].Cells[2].Text;
				nValueTempTemp = dgd.Items[j].Cells[0].Text;

				sValues = sValues + "," + nValueTemp;
				sRptCategories2 = sRptCategories2 + "," + nValueTempTemp;
				// Chart strings are built from the first and third cells. With rows A and B at
				// rates 10 and 20, the series text is "2,A,B" and the values text is "1,10;1,20;".
				sRptValues = sRptValues +"1," + nValueTemp+";";
			}

			if (nHeight > 50)
				nHeight -=50;
			// The frame's XmlReportID equals i, which matches the ReportChart attribute written
			// below for this grid.
			lbl.Text = "<IFRAME language='C#' id='CustomerAnalysableFrame" + i.ToString()
				+ "' style='BACKGROUND-COLOR: transparent'  marginWidth='0' marginHeight='0' src='../SalesReport/ReportChartChildrenFrame.aspx?FromXml=True&XmlReportID=" + i.ToString() +"'"
				+ " frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
	
			// The notes and chart cells of the first row span all rows, and the same cells in
			// later rows are hidden so the span lays out correctly.
			for (int j = 0; j < dgd.Items.Count; j++)
			{
				if (j==0)
				{
					dgd.Items[j].Cells[3].RowSpan=dgd.Items.Count;
					dgd.Items[j].Cells[4].RowSpan=dgd.Items.Count;
					dgd.Items[j].Cells[4].Controls.Add(lbl);
				}
				else
				{
					dgd.Items[j].Cells[3].Visible=false;
					dgd.Items[j].Cells[4].Visible=false;
				}
			}
			
			try
			{
				dgd.Items[0].Cells[3].Text="客户总量："+ sSwatchNumber +"<br>";
				dgd.Items[0].Cells[3].Text += "问卷样本：" + sTotalCount+"<br>";
				// Feedback rate is samples / customers × 100 with two decimals; for example, 30
				// samples out of 120 customers gives 25.00. A parse failure or a zero customer
				// count is swallowed, which leaves just the first two lines.
				dgd.Items[0].Cells[3].Text += "反馈率：" + (((decimal.Parse(sTotalCount)/decimal.Parse(sSwatchNumber))*100).ToString("n2"))+"<br>";
				           
			}
			catch
			{}
			this.lbldgd.Controls.Add(dgd);

			int	nIsMSaleLeader = 0;
			try
			{
				nIsMSaleLeader =	int.Parse(Session["nUserID"].ToString());
			}
			catch {}
			// Without a usable user ID the grid still shows, but no chart settings are written.
			if(nIsMSaleLeader==0) return;
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			// The file is loaded and saved once per grid, so each processed group appends one
			// ReportChart element.
			xmlDoc.Load(Server.MapPath("../../"+ nIsMSaleLeader+".xml"));
			
			//根据ID生成Node
			XmlElement xmlNode2 = xmlDoc.CreateElement("ReportChart");
			xmlNode2.SetAttribute("XmlReportID", i.ToString());
			// If the file has no CustomerAnalyseReport root, this throws, and BindData's handler
			// logs it.
			xmlDoc.SelectSingleNode("CustomerAnalyseReport").AppendChild(xmlNode2);

			XmlNode xmlNodeWidth = xmlDoc.CreateElement("RptWidth");
			xmlNodeWidth.InnerText	= "350";
			xmlNode2.AppendChild(xmlNodeWidth);
			
			XmlNode xmlNodeHeight = xmlDoc.CreateElement("RptHeight");
			xmlNodeHeight.InnerText	= nHeight.ToString();
			xmlNode2.AppendChild(xmlNodeHeight);

			XmlNode xmlNodeSharpe = xmlDoc.CreateElement("Sharpe");
			xmlNodeSharpe.InnerText	= "1";
			xmlNode2.AppendChild(xmlNodeSharpe);
			
			XmlNode xmlNodeDisplayLable = xmlDoc.CreateElement("DisplayLable");
			xmlNodeDisplayLable.InnerText	= "1";
			xmlNode2.AppendChild(xmlNodeDisplayLable);

			XmlNode xmlNodeDisplayValue2Percent = xmlDoc.CreateElement("DisplayValue2Percent");
			xmlNodeDisplayValue2Percent.InnerText	= "0";
			xmlNode2.AppendChild(xmlNodeDisplayValue2Percent);
			
			XmlNode xmlNodeRptSeriesName = xmlDoc.CreateElement("RptSeriesName");
			xmlNodeRptSeriesName.InnerText	= sRptCategories2;
			xmlNode2.AppendChild(xmlNodeRptSeriesName);
			
			XmlNode xmlNodeRptCategories	= xmlDoc.CreateElement("RptCategories");
			// Categories are "1," followed by the group name passed in from the first column's
			// header.
			xmlNodeRptCategories.InnerText	= "1," + sRptCategories;
			xmlNode2.AppendChild(xmlNodeRptCategories);
			
			XmlNode xmlNodeRptValues = xmlDoc.CreateElement("RptValues");
			xmlNodeRptValues.InnerText	= sRptValues;
			xmlNode2.AppendChild(xmlNodeRptValues);
			
			
			// The file is saved in place under the site root, the same path ShowFilterDataFromXml
			// reads from.
			xmlDoc.Save(Server.MapPath("../../"+ nIsMSaleLeader+".xml"));
		}
	}
}
