/*
 * Builds a report of phone-call and visit customers: on first load it reads the period, project,
 * event type and report kind from the request, snaps the dates to the chosen period, and asks
 * ReportMng to generate the report data. It then reads the per-user XML file back into six
 * DataTables and renders each non-empty one as a DataGrid created at run time inside lbldgd.
 * Hidden text boxes carry the parameters between GetParameter, GetDateChange and LoadData, so
 * those must run in that order. The two source-analysis grids feed chart iframes through query
 * strings. The per-item grid is written back into the XML file as a ReportChart element that its
 * chart frame is told to load. The Excel button rebuilds the grids and exports them under the page
 * title.
 */
namespace CALDETEC.Web.StatisticReport.CustomerReport
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using CALDETEC.BusinessRules;
	using System.Xml;
	/// <summary>
	/// ReportCustomerAnalyse 的摘要说明。
	/// </summary>
	public class ReportCustomerAnalyse : PageBase
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblDetail;
		/// <summary>
		/// Container for every grid and heading table that BindData creates at run time; the Excel
		/// export reads its controls back by ID.
		/// </summary>
		protected System.Web.UI.WebControls.Label lbldgd;
		/// <summary>
		/// Report kind code taken from sType. GetDateChange and GetCustomerVisitInfoTable choose
		/// their texts and date ranges from it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtType;
		/// <summary>
		/// Holds the requested start date at first, then the period start that GetDateChange
		/// computes; LoadData parses it only after that rewrite.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEventType;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		/// <summary>
		/// Period word set by GetDateChange; GetCustomerVisitInfoTable uses it as the prefix of the
		/// two totals row names.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtStatName;
		protected System.Web.UI.WebControls.DataGrid dgdReport;
		protected System.Web.UI.WebControls.DataGrid dgdInfoCome;

		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label lblFirst;
		protected System.Web.UI.WebControls.Label lblSecond;
		protected System.Web.UI.WebControls.Panel PanPage2;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.Label lblThird;
		protected System.Web.UI.WebControls.Panel PanPage3;
		/// <summary>
		/// Wraps the per-item chart; DataAnaly_ForDay makes it visible only when that grid has at
		/// most 15 rows.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTable tableStatForDay;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		
		/// <summary>
		/// All work runs on the first request only. On postback the grids are not rebuilt here, so
		/// the Excel handler calls BindData itself.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
                GetParameter();
                LoadData();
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
            //权限管理 必须放在InitializeComponent()后
            CALDETEC_PageInit(this);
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

		/// <summary>
		/// Copies request values into the hidden text boxes and uses defaults when a key is absent:
		/// today for both dates, "-1" for project and event type, and "1" for the report kind.
		/// </summary>
		private void GetParameter()
		{
			string dtStartDate=DateTime.Now.ToShortDateString();
			if(Request.Params["dtStartDate"]!=null)
				dtStartDate=Request.Params["dtStartDate"].ToString();
			this.txtStartDate.Text=dtStartDate;
				
			string dtEndDate=DateTime.Now.ToShortDateString();
			if(Request.Params["dtEndDate"]!=null)
				dtEndDate=Request.Params["dtEndDate"].ToString();
			this.txtEndDate.Text=dtEndDate;

			string nProjectID="-1";
			// A project ID of "0" is treated like a missing one and becomes "-1".
			if(Request.Params["nProjectID"]!=null && Request.Params["nProjectID"].ToString()!="0")
				nProjectID=Request.Params["nProjectID"].ToString();
			this.txtProjectID.Text=nProjectID;
			
			string sEventType="-1";
			if(Request.Params["sEventType"]!=null)
				sEventType=Request.Params["sEventType"].ToString();
			this.txtEventType.Text=sEventType;

            //sType---1日 2周 3月 4季 5半年 6年
            string sType = "1";
            if (Request.Params["sType"] != null)
                sType = Request.Params["sType"].ToString().Trim();
            this.txtType.Text = sType;
		}

        /// <summary>
        /// GetDateChange must run first because it rewrites the date boxes that are parsed next.
        /// </summary>
        private void LoadData()
        {
            //为了使查询条件为空时每月一号能够正确显示，特加此方法计算本日
            GetDateChange();
            //对当日数据执行	
            System.DateTime dtStartDate = System.DateTime.Parse(this.txtStartDate.Text);
            System.DateTime dtEndDate = System.DateTime.Parse(this.txtEndDate.Text);

            string sType = this.txtType.Text.Trim();
            // Session["nUserID"] must hold an integer. This parse sits outside the try, so a
            // missing or non-numeric value ends the request with an exception.
            int nCreatorID = int.Parse(Session["nUserID"].ToString());
            // The folder two levels up; ShowFilterDataFromXml later reads the file named after the
            // user ID with .xml from that same folder.
            string strPath = Server.MapPath("../../");
            string rootname = "CustomerAnalyseReport";
            string strEventType = this.txtEventType.Text;
            try
            {
                ReportMng reportMng = new ReportMng();
                // Period bounds, project, event type, user and kind all go to the business layer.
                // BindData runs only after this call returns.
                reportMng.WriteCustomerAnalyseToXml(dtStartDate, dtEndDate, this.txtProjectID.Text, rootname, strEventType, nCreatorID, strPath, sType);
                BindData();
            }
            catch (Exception ex)//生成指定的xml文件并返回一mds格式的dataset
            {
            }
        }
		/// <summary>
		/// Rewrites txtStartDate and txtEndDate to the bounds of the period that contains the start
		/// date. It also sets the title and period word and appends the date range to lblDetail.
		/// For the known kinds, the requested end date is ignored.
		/// </summary>
		private void GetDateChange()
		{
			//刷新统计查询条件--为了使查询条件为空时每月一号能够正确显示
			System.DateTime dtStartDate = System.DateTime.Parse(this.txtStartDate.Text);
			System.DateTime dtEndDate = System.DateTime.Parse(this.txtEndDate.Text);
			string sType=this.txtType.Text.Trim();
			//显示“项目名称”
			if(Request.Params["sName"]!=null)
				this.lblDetail.Text="项目名称："+Server.HtmlEncode(Request.Params["sName"].ToString());

			// The end is reset to the start, so the day case covers a single day.
			dtEndDate=dtStartDate;
			int year=dtStartDate.Year;
			int month=dtStartDate.Month;
			string strMonthReportTitle="";

			// An sType outside 1 to 6 matches no case. The title stays empty and both date boxes
			// keep the values they were given.
			switch(sType)
			{
				case "1":
					this.lblTitle.Text="来电来访客户统计分析日报表";;
					this.txtStatName.Text="本日";
					lblDetail.Text+="&nbsp;&nbsp;统计日期： "+dtStartDate.ToShortDateString();
					this.txtEndDate.Text=dtEndDate.ToShortDateString();
					break;
				case "2":
					this.lblTitle.Text="来电来访客户统计分析周报表";
					this.txtStatName.Text="本周";
					// Steps back one day at a time until it reaches a Monday. A Wednesday moves
					// back two days, and the end becomes that Monday plus six days, a Sunday.
					while(true)
					{
						//排除不能正确统计不同月份周开始日期问题
						if(dtStartDate.DayOfWeek==System.DayOfWeek.Monday)
						{				
							this.txtStartDate.Text=dtStartDate.ToShortDateString();
							break;
						}
						dtStartDate=dtStartDate.AddDays(-1.0);
					} 
					dtEndDate=dtStartDate.AddDays(6.0);
					this.txtEndDate.Text=dtEndDate.ToShortDateString();
					lblDetail.Text+="&nbsp;&nbsp;统计日期： "+this.txtStartDate.Text+" 至 "+this.txtEndDate.Text;
					break;
				case "3":
					this.lblTitle.Text="来电来访客户统计分析月报表";
					this.txtStatName.Text="本月";
					// The first of the month is built as year-month-1 text and parsed again.
					// Adding one month and subtracting one day gives the last day, so month 4 ends
					// on day 30.
					this.txtStartDate.Text=year.ToString() + "-" + month.ToString() + "-1";
					this.txtEndDate.Text=System.DateTime.Parse(this.txtStartDate.Text).AddMonths(1).AddDays(-1).ToShortDateString();
					strMonthReportTitle=year+"年"+month+"月";
					lblDetail.Text+="&nbsp;&nbsp;统计日期： " + strMonthReportTitle + "（"+this.txtStartDate.Text+" 至 "+this.txtEndDate.Text+"）";
					break;
				case "4":
					this.lblTitle.Text="来电来访客户统计分析季报表";
					this.txtStatName.Text="本季";
					// Maps the month to the first month of its quarter. Month 8 becomes 7, and the
					// range then runs three months, to the last day of month 9.
					switch(month)
					{
						case 1:
						case 2:
						case 3:
							month=1;
							strMonthReportTitle=year+"年第一季度";
							break;
						case 4:
						case 5:
						case 6:
							month=4;
							strMonthReportTitle=year+"年第二季度";
							break;
						case 7:
						case 8:
						case 9:
							month=7;
							strMonthReportTitle=year+"年第三季度";
							break;
						case 10:
						case 11:
						case 12:
							month=10;
							strMonthReportTitle=year+"年第四季度";
							break;
					}
					this.txtStartDate.Text=year.ToString() + "-" + month.ToString() + "-1";
					this.txtEndDate.Text=System.DateTime.Parse(  this.txtStartDate.Text).AddMonths(3).AddDays(-1).ToShortDateString();
					lblDetail.Text+="&nbsp;&nbsp;统计日期： "+strMonthReportTitle+"（"+this.txtStartDate.Text+" 至 "+this.txtEndDate.Text+"）";
					break;
				case "5":
					this.lblTitle.Text="来电来访客户统计分析中报表";
					this.txtStatName.Text="半年";
					// Months 1 to 6 fall in the first half and the rest in the second. The range
					// spans six months, so month 8 gives month 7 through the end of month 12.
					if(month<=6)
					{
						month=1;
						strMonthReportTitle=year+"年—上半年";
					}
					else
					{
						month=7;
						strMonthReportTitle=year+"年—下半年";
					}
					this.txtStartDate.Text=year.ToString() + "-" + month.ToString() + "-1";
					this.txtEndDate.Text=System.DateTime.Parse(this.txtStartDate.Text).AddMonths(6).AddDays(-1).ToShortDateString();
					lblDetail.Text+="&nbsp;&nbsp;统计日期： "+strMonthReportTitle+"（"+this.txtStartDate.Text+" 至 "+this.txtEndDate.Text+"）";
					break;
				case "6":
					this.lblTitle.Text="来电来访客户统计分析年报表";
					this.txtStatName.Text="本年";
					// The year range runs from month 1 day 1 to the day before the next year
					// starts.
					this.txtStartDate.Text=year.ToString() + "-1-1";
					strMonthReportTitle=year+"年";
					this.txtEndDate.Text=System.DateTime.Parse(this.txtStartDate.Text).AddYears(1).AddDays(-1).ToShortDateString();
					lblDetail.Text+="&nbsp;&nbsp;统计日期： "+strMonthReportTitle+"（"+this.txtStartDate.Text+" 至 "+this.txtEndDate.Text+"）";
					break;
			}
		}
		
		/// <summary>
		/// Loads the per-user XML file and splits it into six tables in a fixed order: totals, call
		/// sources, visit sources, call focus, visit focus, then per-item stats. BindData relies on
		/// indexes 1 and 2 being the two source tables.
		/// </summary>
		private DataSet ShowFilterDataFromXml()
		{
			DataSet dsXml=new DataSet();
			XmlDocument xDoc=new XmlDocument();
			// Same session requirement as in LoadData: the user ID names the file to read.
			int creatorID=int.Parse(Session["nUserID"].ToString());
			string sFilePath= Server.MapPath("../../"+creatorID.ToString()+".xml");
			xDoc.Load(sFilePath);

			DataTable dt=new DataTable();
			string sSelect="CustomerAnalyseReport/CustomerVisitInfo";
			dt=GetCustomerVisitInfoTable(sSelect,xDoc);
			dt.TableName="CustomerVisitInfo";
			dsXml.Tables.Add(dt);

			// GroupName selects the kind of statistic and TypeValue the kind of customer: '2' is
			// paired with the caller label and '3' with the visitor label.
			sSelect="CustomerAnalyseReport/StatGroup[@GroupName='信息来源' and " +
				" @TypeValue='2']";
			dt=GetAnalyseReportTable(sSelect,xDoc,"来电客户");
			dt.TableName="Tel_InfoCome";
			dsXml.Tables.Add(dt);

			sSelect="CustomerAnalyseReport/StatGroup[@GroupName='信息来源' and " +
				" @TypeValue='3']";
			dt=GetAnalyseReportTable(sSelect,xDoc,"来访客户");
			dt.TableName="Visit_InfoCome";
			dsXml.Tables.Add(dt);

			
			sSelect="CustomerAnalyseReport/StatGroup[@GroupName='关注重点' and  @TypeValue='2']";
			dt=GetAnalyseReportTable(sSelect,xDoc,"来电客户");
			dt.TableName="Tel_CustomerCare";
			dsXml.Tables.Add(dt);

			sSelect="CustomerAnalyseReport/StatGroup[@GroupName='关注重点' and  @TypeValue='3']";
			dt=GetAnalyseReportTable(sSelect,xDoc,"来访客户");
			dt.TableName="Visit_CustomerCare";
			dsXml.Tables.Add(dt);

			// GetStatForDayTable appends the two TypeValue filters itself, so only the element
			// path is passed here.
			sSelect="CustomerAnalyseReport/StatForDay";
			dt=GetStatForDayTable(sSelect,xDoc,"来访客户");
			dt.TableName="StatForDay";
			dsXml.Tables.Add(dt);
			return dsXml;
		}
		/// <summary>
		/// Lays out the children of the TypeValue '2' StatForDay node in blocks of seven columns,
		/// each block three rows long. The rows hold item names, their '2' values, and the values
		/// of the '3' child at the same position. For example, 10 children give two blocks and six
		/// rows, with columns 3 to 6 of the second block left empty.
		/// </summary>
		private DataTable GetStatForDayTable(string sSelect, XmlDocument doc,string sName)
		{
			DataTable dt=new DataTable();
			try
			{
				int i;
				int j=0;

				XmlNode xns=doc.SelectSingleNode(sSelect+"[@TypeValue='2']");
				XmlNode xns2=doc.SelectSingleNode(sSelect+"[@TypeValue='3']");
				// Without a TypeValue '2' node the table has no columns or rows, and BindData
				// skips it.
				if(xns==null)
					return dt;
				for(j=0;j<7;j++)
					dt.Columns.Add(j.ToString());
				DataRow dr=dt.NewRow();
				DataRow dr1=dt.NewRow();
				DataRow dr2=dt.NewRow();
				j=0;
				i=0;
				// j walks the child nodes, while i is the column within the current block and
				// restarts at 0 every seven children.
				for(;j<xns.ChildNodes.Count;j++,i++)
				{
					if(j%7==0)
					{
						// The first block's rows are added to the table right away and filled
						// afterwards; values set on a row after it is added still show in the
						// table.
						if(j==0)
						{
							try
							{
								dr2[i]=xns.ChildNodes[j].Attributes["Name"].Value;
								dr[i]=xns.ChildNodes[j].ChildNodes[0].InnerText;
								dr1[i]=xns2.ChildNodes[j].ChildNodes[0].InnerText;

							}
							catch
							{
								// Any failure in the three lookups, such as a missing Name
								// attribute or a missing visit child, leaves that column with an
								// empty name, an empty call value and "0".
								dr2[i]="";
								dr[i]="";
								dr1[i]="0";
							}
							dt.Rows.Add(dr2);
							dt.Rows.Add(dr);
							dt.Rows.Add(dr1);
							dt.AcceptChanges();
						}
						else
						{
							//数据增加
							try
							{

								dt.Rows.Add(dr2);
								dt.Rows.Add(dr);
								dt.Rows.Add(dr1);
								dt.AcceptChanges();
							}
							catch
							{}
							// A new block begins: fresh rows are started and the current child
							// becomes column 0.
							i=0;
							dr=dt.NewRow();
							dr1=dt.NewRow();
							dr2=dt.NewRow();
							try
							{
								dr2[i]=xns.ChildNodes[j].Attributes["Name"].Value;
								dr[i]=xns.ChildNodes[j].ChildNodes[0].InnerText;
								dr1[i]=xns2.ChildNodes[j].ChildNodes[0].InnerText;
							}
							catch
							{
								dr2[i]="";
								dr[i]="";
								dr1[i]="0";
							}
						}
					}
					else
					{
						try
						{
							dr2[i]=xns.ChildNodes[j].Attributes["Name"].Value;
							dr[i]=xns.ChildNodes[j].ChildNodes[0].InnerText;
							dr1[i]=xns2.ChildNodes[j].ChildNodes[0].InnerText;
						}
						catch
						{
							dr2[i]="";
							dr[i]="";
							dr1[i]="0";
						}
					}
				}
				//加上最后一组尚未加入的行
				if(j%7!=0 || j>7)
				{
					// Adds the last block when there was more than one. With exactly seven
					// children, the only block was already added at j == 0.
					dt.Rows.Add(dr2);
					dt.Rows.Add(dr);
					dt.Rows.Add(dr1);
					dt.AcceptChanges();
				}
			}
			catch(Exception ee)
			{
				// Errors are logged, and whatever rows were built so far are returned.
				CALDETEC.Common.Debug.TraceDebug.nWriteLog(1,"客户分析报表:界面层","GetStatForDayTable",ee.Message);
			}
			return dt;
		}
		/// <summary>
		/// Builds a two-row Name/Desc table from the first two matching nodes, read as calls and
		/// then visits, using LastNumber, Number and Total from each. The wording depends on the
		/// report kind; kind 2, for example, reads as last week, this week and cumulative.
		/// </summary>
		private DataTable GetCustomerVisitInfoTable(string sSelect, XmlDocument doc)
		{
			DataTable dt=new DataTable();
			XmlNodeList origNodes=doc.SelectNodes(sSelect);
			// With no matching node the table stays without columns or rows, and BindData draws
			// nothing for it.
			if(origNodes!=null && origNodes.Count>0)
			{
				dt.Columns.Add("Name");
				dt.Columns.Add("Desc");
				DataRow dr1=dt.NewRow();
				DataRow dr2=dt.NewRow();
				dr1["Name"]=this.txtStatName.Text+"来电总计";
				dr2["Name"]=this.txtStatName.Text+"来访总计";

				// A kind outside 1 to 6 leaves both Desc cells empty, but the rows are still
				// added.
				switch(this.txtType.Text)
				{
					case "1":
						dr1["Desc"]="昨日来电总数："+ origNodes.Item(0).SelectSingleNode("LastNumber").InnerText
							+" 今日来电总数："+origNodes.Item(0).SelectSingleNode("Number").InnerText
							+" 累计总数："+origNodes.Item(0).SelectSingleNode("Total").InnerText;
						dr2["Desc"]="昨日来访总数："+ origNodes.Item(1).SelectSingleNode("LastNumber").InnerText
							+" 今日来访总数："+origNodes.Item(1).SelectSingleNode("Number").InnerText
							+" 累计总数："+origNodes.Item(1).SelectSingleNode("Total").InnerText;
						break;
					case "2":
						dr1["Desc"]="上周来电总数："+ origNodes.Item(0).SelectSingleNode("LastNumber").InnerText
							+" 本周来电总数："+origNodes.Item(0).SelectSingleNode("Number").InnerText
							+" 累计总数："+origNodes.Item(0).SelectSingleNode("Total").InnerText;
						dr2["Desc"]="上周来访总数："+ origNodes.Item(1).SelectSingleNode("LastNumber").InnerText
							+" 本周来访总数："+origNodes.Item(1).SelectSingleNode("Number").InnerText
							+" 累计总数："+origNodes.Item(1).SelectSingleNode("Total").InnerText;

						break;
					case "3":
						dr1["Desc"]="上月来电总数："+ origNodes.Item(0).SelectSingleNode("LastNumber").InnerText
							+" 本月来电总数："+origNodes.Item(0).SelectSingleNode("Number").InnerText
							+" 累计总数："+origNodes.Item(0).SelectSingleNode("Total").InnerText;
						dr2["Desc"]="上月来访总数："+ origNodes.Item(1).SelectSingleNode("LastNumber").InnerText
							+" 本月来访总数："+origNodes.Item(1).SelectSingleNode("Number").InnerText
							+" 累计总数："+origNodes.Item(1).SelectSingleNode("Total").InnerText;

						break;
					case "4":	
						dr1["Desc"]="上季度来电总数："+ origNodes.Item(0).SelectSingleNode("LastNumber").InnerText
							+" 本季度来电总数："+origNodes.Item(0).SelectSingleNode("Number").InnerText
							+" 累计总数："+origNodes.Item(0).SelectSingleNode("Total").InnerText;
						dr2["Desc"]="上季度来访总数："+ origNodes.Item(1).SelectSingleNode("LastNumber").InnerText
							+" 本季度来访总数："+origNodes.Item(1).SelectSingleNode("Number").InnerText
							+" 累计总数："+origNodes.Item(1).SelectSingleNode("Total").InnerText;
						break;
					case "5":
						dr1["Desc"]="上个半年来电总数："+ origNodes.Item(0).SelectSingleNode("LastNumber").InnerText
							+" 此半年来电总数："+origNodes.Item(0).SelectSingleNode("Number").InnerText
							+" 累计总数："+origNodes.Item(0).SelectSingleNode("Total").InnerText;
						dr2["Desc"]="上个半年来访总数："+ origNodes.Item(1).SelectSingleNode("LastNumber").InnerText
							+" 此半年来访总数："+origNodes.Item(1).SelectSingleNode("Number").InnerText
							+" 累计总数："+origNodes.Item(1).SelectSingleNode("Total").InnerText;
						break;
					case "6":
						dr1["Desc"]="去年来电总数："+ origNodes.Item(0).SelectSingleNode("LastNumber").InnerText
							+" 今年来电总数："+origNodes.Item(0).SelectSingleNode("Number").InnerText
							+" 累计总数："+origNodes.Item(0).SelectSingleNode("Total").InnerText;
						dr2["Desc"]="去年来访总数："+ origNodes.Item(1).SelectSingleNode("LastNumber").InnerText
							+" 今年来访总数："+origNodes.Item(1).SelectSingleNode("Number").InnerText
							+" 累计总数："+origNodes.Item(1).SelectSingleNode("Total").InnerText;
						break;


				}




				dt.Rows.Add(dr1);
				dt.Rows.Add(dr2);
				dt.AcceptChanges();
			}
			return dt;
		}

		/// <summary>
		/// Turns one StatGroup into two rows. Column 0 repeats the customer label, and each child
		/// adds a column holding its StatName in the first row and its Number in the second, so
		/// three children give four columns. Line breaks are stripped from the text.
		/// </summary>
		private DataTable GetAnalyseReportTable(string sSelect, XmlDocument doc,string sName)
		{
			DataTable dt=new DataTable();
			int count=0;
			XmlNode origNodes=doc.SelectSingleNode(sSelect);
			// A missing group returns an empty table, which BindData skips.
			if(origNodes==null)
				return dt;
			else
			{

				for(count=0;count<origNodes.ChildNodes.Count+1;count++)
					dt.Columns.Add(count.ToString());
				DataRow dr=dt.NewRow();
				DataRow dr2=dt.NewRow();
				dr[0]=sName;
				dr2[0]=sName;                           

				for(count=0;count<origNodes.ChildNodes.Count;count++)
				{
					dr[count+1]=origNodes.ChildNodes[count].SelectSingleNode("StatName").InnerText.Replace("\n","").Replace("\r","");
					dr2[count+1]=origNodes.ChildNodes[count].SelectSingleNode("Number").InnerText.Replace("\n","").Replace("\r","");
				}
				dt.Rows.Add(dr);
				dt.Rows.Add(dr2);
				dt.AcceptChanges();
				return dt;
			}
		}

		/// <summary>
		/// Creates one DataGrid per non-empty table, with ID "dgd" plus the table index, then binds
		/// it, styles it by table name and adds it to lbldgd. The same index decides which chart is
		/// built.
		/// </summary>
		private void BindData()
		{
			DataSet dsFilterData=ShowFilterDataFromXml();
			for(int i=0;i<dsFilterData.Tables.Count;i++)
			{
				DataTable dta=dsFilterData.Tables[i];
				if(dta.Rows.Count>0)
				{
					DataGrid datagrid=new DataGrid();
					datagrid.ID="dgd"+i.ToString();
					// Only the totals grid spans the full width.
					if(i==0)
						datagrid.Width=Unit.Parse("100%");
					datagrid.AutoGenerateColumns=false;
					datagrid.BorderWidth=Unit.Parse("1");
					datagrid.AlternatingItemStyle.BackColor=System.Drawing.Color.White;
					datagrid.ItemStyle.BackColor=System.Drawing.Color.FromName("#FEFEE7");
					for(int k=0;k<dta.Columns.Count;k++)
					{
						BoundColumn boundColumn=new BoundColumn();
						boundColumn.DataField=dta.Columns[k].ColumnName;
						boundColumn.ItemStyle.Width=Unit.Parse("91");
						boundColumn.ItemStyle.Wrap=false;
						datagrid.Columns.Add(boundColumn);
					}
					datagrid.ShowHeader=false;
					datagrid.DataSource=dta;
					datagrid.DataBind();
					if(dta.TableName=="CustomerVisitInfo" || dta.TableName=="StatForDay")
					{
						if(dta.TableName=="CustomerVisitInfo")
						{
							// The Desc column drops the fixed width and no-wrap style, so the long
							// summary text can be centered and wrap.
							datagrid.Columns[1].ItemStyle.Reset();
							datagrid.Columns[1].ItemStyle.HorizontalAlign=HorizontalAlign.Center;
						}
						else
						{
							TableCell tableCell=new TableCell();
							TableRow tableRow=new TableRow();
							tableRow.Cells.Add(tableCell);
							Table table=new Table();
							table.Rows.Add(tableRow);
							tableCell.HorizontalAlign = HorizontalAlign.Center;
							table.Width = Unit.Parse("100%");
							table.Font.Bold = true;
							table.ForeColor = System.Drawing.Color.Blue;
							this.lbldgd.Controls.Add(table);

						}
                    }
					else
					{
						//合并首列单元格
						for(int j=0;j<datagrid.Items.Count;j++)
						{
							// The first row's label cell spans all rows and the later label cells
							// are hidden, so the customer label shows once beside the names and
							// numbers.
							if(j==0)
								datagrid.Items[j].Cells[0].RowSpan=datagrid.Items.Count;
							else
								datagrid.Items[j].Cells[0].Visible=false;
						}	
					}
					// Only the caller tables get a heading table before their grid. The visitor
					// grid that follows shares that heading, because the tables come in
					// caller-then-visitor order.
					if(dta.TableName=="Tel_InfoCome" || dta.TableName=="Tel_CustomerCare")
					{
						datagrid.Columns[0].HeaderText=dta.Rows[0][0].ToString();
						Table table=new Table();
						TableRow tableRow=new TableRow();
						TableCell tableCell=new TableCell();
						if(dta.TableName=="Tel_InfoCome")
							tableCell.Text="客户来源";
						else
							tableCell.Text="关注重点";
						tableRow.Cells.Add(tableCell);
						table.Rows.Add(tableRow);
						tableCell.HorizontalAlign = HorizontalAlign.Center;
						table.Width = Unit.Parse("100%");
						table.BackColor=System.Drawing.Color.FromName("#F8F599");
						table.Font.Bold = true;
						table.ForeColor = System.Drawing.Color.Blue;
						this.lbldgd.Controls.Add(table);
					}
					else
						datagrid.Columns[0].HeaderText="";
					
					this.lbldgd.Controls.Add(datagrid);
					// Indexes 1 and 2 are the caller and visitor source tables, given the fixed
					// order in ShowFilterDataFromXml. The charts read the rendered grid cells, so
					// they must run after DataBind.
					if(i==1)
						DataAnaly_Tel_InfoCome(datagrid);
					else if(i==2)
						DataAnaly_Visit_InfoCome(datagrid);
					if(dta.TableName=="StatForDay")
					{
						try
						{
							// Failures in the per-item chart are logged without stopping the page.
							DataAnaly_ForDay(datagrid);
						}
						catch(Exception ee)
						{
							CALDETEC.Common.Debug.TraceDebug.nWriteLog(4,"报表(来电来访客户统计(思源版)):DB层","来电客户来源分析（Excel图片）",ee.Message);
						}
					}
				}
			}
		}

        /// <summary>
        /// Nothing is rebuilt on postback, so BindData runs again to recreate the grids before they
        /// are looked up by their dgd IDs and passed to ExportExcel. The &amp;nbsp; entities become
        /// plain spaces in the title.
        /// </summary>
        private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            this.BindData();
            string sTitle = lblTitle.Text + "  " + lblDetail.Text.Replace("&nbsp;", " ");
            int count = this.lbldgd.Controls.Count;
            DataGrid[] dgList = new DataGrid[count];
            for (int i = 0; i < count; i++)
            {
                dgList[i] = (System.Web.UI.WebControls.DataGrid)lbldgd.FindControl("dgd" + i.ToString());
            }
            ExportExcel.exportToExcel(Response, Server, dgList, sTitle, "", "", "", "");
        }
        /// <summary>
        /// Builds query-string chart data from the caller source grid. Categories come from row 0
        /// and values from row 1, skipping column 0 (the label) and the last column, and each list
        /// starts with its count. Six columns give the count 4 and cells 1 to 4.
        /// </summary>
        private void DataAnaly_Tel_InfoCome(DataGrid dgd)
		{
			int lng=dgd.Columns.Count;
			if(lng>0)
			{
				string strData="";
				string oneData="";
				string twoData="";
				string row2=(lng-2).ToString();
				string row1=(lng-2).ToString();
				for (int j=1;j<lng-1;j++)
				{
					oneData=dgd.Items[1].Cells[j].Text;
					twoData=dgd.Items[0].Cells[j].Text;

					row2+=","+oneData;
					row1+=","+twoData;
				}

				strData="RptWidth=350&RptHeight=300&DisplayLable=1&DisplayValue2Percent=0&Sharpe=2" +
					"&RptSeriesName=1,来电客户来源分析&RptCategories="+row1+"&RptValues="+row2+"&ChartTitle=来电客户来源分析";
				// The chart appears through an iframe whose URL points at the shared chart page
				// and carries all the data in its query string.
				lblFirst.Text="<IFRAME language='C#' id='CustomerAnalysableFrame"+
					" style='BACKGROUND-COLOR: transparent'  marginWidth='0' marginHeight='0' src='../SalesReport/ReportChartChildrenFrame.aspx?"+
					strData+"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			}
		}
		/// <summary>
		/// Works the same way as the caller version, but reads the visitor grid and writes the
		/// second chart label.
		/// </summary>
		private void DataAnaly_Visit_InfoCome(DataGrid dgd)
		{
			int lng=dgd.Columns.Count;
			if(lng>0)
			{
				string strData="";
				string oneData="";
				string twoData="";
				string row2=(lng-2).ToString();
				string row1=(lng-2).ToString();
				for (int j=1;j<lng-1;j++)
				{
					oneData=dgd.Items[1].Cells[j].Text;
					twoData=dgd.Items[0].Cells[j].Text;

					row2+=","+oneData;
					row1+=","+twoData;
				}

				strData="RptWidth=350&RptHeight=300&DisplayLable=1&DisplayValue2Percent=0&Sharpe=2" +
					"&RptSeriesName=1,来访客户来源分析&RptCategories="+row1+"&RptValues="+row2+"&ChartTitle=来访客户来源分析";
				lblSecond.Text="<IFRAME language='C#' id='CustomerAnalysableFrame"+
					" style='BACKGROUND-COLOR: transparent'  marginWidth='0' marginHeight='0' src='../SalesReport/ReportChartChildrenFrame.aspx?"+
					strData+"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
			}
		}
		
		private void DataAnaly_Tel_Care(DataGrid dgd)
		{
			int lng=dgd.Columns.Count;
			if(lng>0)
			{
				string strData="";
				string oneData="";
				string twoData="";
				string row2=(lng-2).ToString();
				string row1=(lng-2).ToString();
				//-2是因为第0列是名字，最后一列是总计
				for (int j=1;j<lng-1;j++)
				{
					oneData=dgd.Items[1].Cells[j].Text;
					twoData=dgd.Items[0].Cells[j].Text;

					row2+=","+oneData;
					row1+=","+twoData;
				}

				strData="RptWidth=350&RptHeight=300&DisplayLable=1&DisplayValue2Percent=0&Sharpe=2" +
					"&RptSeriesName=1,来电客户关注重点分析&RptCategories="+row1+"&RptValues="+row2+"&ChartTitle=来电客户关注重点分析";
			}
		}

		/// <summary>
		/// Hides the per-item grid and shows its data as a two-series chart instead, but only when
		/// the grid has at most 15 rows, i.e. five blocks of seven items. With more rows the chart
		/// is hidden too.
		/// </summary>
		private void DataAnaly_ForDay(DataGrid dgd)
		{
			dgd.Visible=false;
			if(dgd.Items.Count>15)
			{
				lblThird.Visible=false;
				this.tableStatForDay.Visible=false;
			}
			else
			{
				//触发TableHtml控件生效。即取出来电来访客户情况分析
				this.tableStatForDay.Visible=true;
				this.lblThird.Visible=true;
				int lng=dgd.Columns.Count;
				if(lng>0)
				{
					string strCell="";
					string strRow1="";
					string strRow2="";
					
					// Each three-row block holds seven items, so the category count is the number
					// of blocks times seven: 15 rows give 35. Empty columns in a block are counted
					// as well.
					string strName=(dgd.Items.Count/3*7).ToString();
					string strRow22=(dgd.Items.Count/3*7).ToString();
					string strRow11=(dgd.Items.Count/3*7).ToString();
					for (int i=0;i<dgd.Items.Count;i=i+3)
					{
						for (int j=0;j<7;j++)
						{
							// Row i+1 of each block feeds the call series and row i+2 the visit
							// series, matching the series names written below.
							strRow1=dgd.Items[i+1].Cells[j].Text;
							strRow2=dgd.Items[i+2].Cells[j].Text;
							strCell=dgd.Items[i].Cells[j].Text;

							strRow22=strRow22+","+strRow1;
							strRow11=strRow11+","+strRow2;
							strName=strName+","+strCell;
						}
					}
					// The call and visit series are joined by ";". Empty cells render as "&nbsp;",
					// which becomes 0 in the values and empty in the names.
					strRow22=strRow22+";"+strRow11;
					strRow22=strRow22.Replace("&nbsp;","0");
					strName=strName.Replace("&nbsp;","");

					// Without a user ID no file name can be built, so the chart is skipped.
					int creatorID=0;
					try
					{
						creatorID=int.Parse(Session["nUserID"].ToString());
					}
					catch
					{	}
					if(creatorID==0)
						return;
					XmlDocument xDoc=new XmlDocument();
					xDoc.Load(Server.MapPath("../../"+creatorID+".xml"));
					// The chart settings go into the per-user file as a ReportChart element under
					// the root. The iframe then requests the chart page with FromXml=True instead
					// of putting the data in its URL.
					XmlElement xElement=xDoc.CreateElement("ReportChart");
					xDoc.SelectSingleNode("CustomerAnalyseReport").AppendChild(xElement);//加
					XmlElement chartElement= xDoc.CreateElement("RptWidth");
					chartElement.InnerText="700";
					xElement.AppendChild(chartElement);
					chartElement= xDoc.CreateElement("RptHeight");
					chartElement.InnerText="300";
					xElement.AppendChild(chartElement);
					chartElement= xDoc.CreateElement("ChartTitle");
					chartElement.InnerText="来电来访客户情况分析";
					xElement.AppendChild(chartElement);
					chartElement= xDoc.CreateElement("Sharpe");
					chartElement.InnerText="3";
					xElement.AppendChild(chartElement);
					chartElement= xDoc.CreateElement("DisplayLable");
					chartElement.InnerText="1";
					xElement.AppendChild(chartElement);
					chartElement= xDoc.CreateElement("DisplayValue2Percent");
					chartElement.InnerText="0";
					xElement.AppendChild(chartElement);
					chartElement= xDoc.CreateElement("RptSeriesName");
					chartElement.InnerText="2,来电,来访";
					xElement.AppendChild(chartElement);
					chartElement= xDoc.CreateElement("RptCategories");
					chartElement.InnerText=strName;
					xElement.AppendChild(chartElement);
					chartElement= xDoc.CreateElement("RptValues");
					chartElement.InnerText=strRow22;
					xElement.AppendChild(chartElement);
					// Saved back to the same per-user file that was loaded above, after all
					// settings have been appended.
					xDoc.Save(Server.MapPath("../../"+creatorID+".xml"));
					this.lblThird.Text="<IFRAME language='C#' id='CustomerAnalysableFrame4"+ 
					" style='BACKGROUND-COLOR: transparent'  marginWidth='0' marginHeight='0' src='../SalesReport/ReportChartChildrenFrame.aspx?FromXml=True' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>";
				}
			}
		}
		
	}
}
