/*
 * Builds a sales-job statistics page. On the first request it reads the date range, project,
 * statistic point and report type from the request, and sets the title and detail labels. It then
 * calls ReportMng with the current user's ID and loads <userID>.xml from the folder two levels up.
 * Seven XML sections become two-row tables, and each non-empty table becomes a DataGrid without a
 * header whose first cell spans both rows. The text boxes carry the parameters between steps, so
 * GetParameter must run before LoadData. The Excel button rebuilds the grids and passes them to
 * ExportExcel with the label text as title.
 */
namespace CALDETEC.Web.StatisticReport.SalesReport
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Xml;
	using CALDETEC.BusinessRules;

	public class ReportSaleJob_Data : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Label lbldgd;
		/// <summary>
		/// After GetParameter these text boxes hold the request parameters, and LoadData and
		/// GetDateChange read them from here rather than from Request.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtType;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		protected System.Web.UI.WebControls.TextBox txtStatName;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		protected System.Web.UI.WebControls.TextBox txtStatPoint;


		#region Web Form 设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the Load and Click handlers before the Load event fires;
		/// without this call Page_Load would never run.
		/// </summary>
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
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 接受参数
			/// <summary>
			/// Copies each request parameter into its text box, or a default when it is absent:
			/// both dates default to today's short date string, project to "-1", statistic point to
			/// "5" and type to "1".
			/// </summary>
			private void GetParameter()
			{
				//开始时间
				string sStartDate = System.DateTime.Now.ToShortDateString();
				if(Request.Params["dtStartDate"] != null)
					sStartDate = Request.Params["dtStartDate"].ToString();
				txtStartDate.Text = sStartDate;

				//结束时间
				string sEndDate = System.DateTime.Now.ToShortDateString();
				if(Request.Params["dtEndDate"] != null)
					sEndDate = Request.Params["dtEndDate"].ToString();
				txtEndDate.Text = sEndDate;

				//项目ID
				string sProjectID = "-1";
				// A project ID of "0" is treated like a missing one and becomes "-1".
				if(Request.Params["nProjectID"] != null && Request.Params["nProjectID"].ToString() != "0" )
					sProjectID = Request.Params["nProjectID"].ToString();
				txtProjectID.Text = sProjectID;

				//统计点 
				string sStatPoint ="5";
				if(Request.Params["sStatPoint"] != null)
					sStatPoint = Request.Params["sStatPoint"].ToString();
				txtStatPoint.Text = sStatPoint;

				//统计类型
				string sType = "1";
				// The type is trimmed because GetDateChange matches it exactly against "1" to "6".
				if(Request.Params["sType"] != null)
					sType = Request.Params["sType"].ToString().Trim();
				txtType.Text = sType;
			}
		#endregion

		#region 页面事件
			private void Page_Load(object sender, System.EventArgs e)
			{
				// Only the first request gathers parameters and builds the report; on a postback
				// the dynamic grids are not rebuilt here, which is why the Excel handler calls
				// BindData itself.
				if(!IsPostBack)
				{
					// 在此处放置用户代码以初始化页面
					GetParameter();
					LoadData();

				}
			}
		#endregion

		#region 准备数据
			/// <summary>
			/// GetDateChange runs first so the labels are set; the dates are read back from the
			/// text boxes and must parse under the current culture, which is the same culture that
			/// ToShortDateString used to produce the defaults.
			/// </summary>
			private void LoadData()
			{
				//取得日期
				GetDateChange();
				System.DateTime dStartDate = System.DateTime.Parse(txtStartDate.Text);
				System.DateTime dEndDate = System.DateTime.Parse(txtEndDate.Text);

				string sType = txtType.Text.Trim();

				// Session must hold nUserID as integer text; the same ID names the XML file that
				// ShowFilterDataFromXml later loads.
				int nUserID = int.Parse(Session["nUserID"].ToString());
				
				//设置存放路径
				string path = Server.MapPath("../../");
				string sFileName = "ReportSaleJob_Data";
				//设置统计点
				string sStatPoint = txtStatPoint.Text;
				// The region ID comes straight from the request with "-1" as default and is not
				// stored in a text box.
				string sRegionID = "-1";
				if(Request.Params["sRegionID"] != null )
					sRegionID = Request.Params["sRegionID"].ToString();
				ReportMng ReportMng = new ReportMng();
				// The folder passed as path is the same one ShowFilterDataFromXml maps, and this
				// call runs before BindData reads <userID>.xml from it.
				ReportMng.WriteSaleJobToXml(dStartDate,dEndDate,txtProjectID.Text,sRegionID,sFileName,nUserID,path,sType,sStatPoint);
				BindData();
			}
		#endregion

		#region 确定日期
			//根据类型改变日期
			private void GetDateChange()
			{
				System.DateTime dStartDate = System.DateTime.Parse(txtStartDate.Text);
				System.DateTime dEndDate = System.DateTime.Parse(txtEndDate.Text);

				string sType = txtType.Text.Trim();

				// The encoded project name starts lblDetail and every report type below appends to
				// it, so without sName the appended text follows whatever lblDetail already holds.
				if(Request.Params["sName"] != null)
					lblDetail.Text = "项目名称：" + HttpUtility.HtmlEncode(Request.Params["sName"].ToString());

				int nYear = dStartDate.Year;
				int nMonth = dStartDate.Month;
				string sPeriod = "";
				// Types outside "1" to "6" leave the title and stat name unchanged. Only the start
				// date decides the quarter or half-year. Type "3" leaves sPeriod empty, so only
				// the date range shows.
				switch(sType)
				{
					case "1":
						lblTitle.Text ="销售作业日报表";
						txtStatName.Text = "本日";
						lblDetail.Text += "&nbsp;&nbsp;统计日期： "+dStartDate.ToShortDateString();
						break;
					case "2":
						lblTitle.Text ="销售作业周报表";
						txtStatName.Text = "本周";
						lblDetail.Text += "&nbsp;&nbsp;统计日期： " + txtStartDate.Text	+ " 至 " + txtEndDate.Text;
						break;
					case "3":
						lblTitle.Text ="销售作业月报表";
						txtStatName.Text = "本月";
						lblDetail.Text += "&nbsp;&nbsp;统计日期： " + sPeriod +"（" + txtStartDate.Text	+ " 至 " + txtEndDate.Text	+ "）";
						break;
					case "4":
						lblTitle.Text = "销售作业季报表";
						txtStatName.Text = "本季";
						// Example: a start date in month 5 falls into cases 4 to 6 and gives the
						// year followed by 第二季度; the end date is not checked.
						switch(nMonth)
						{
							case 1:
							case 2:
							case 3:
								sPeriod = nYear + "年第一季度";
								break;
							case 4:
							case 5:
							case 6:
								sPeriod = nYear + "年第二季度";
								break;
							case 7:
							case 8:
							case 9:
								sPeriod = nYear + "年第三季度";
								break;
							case 10:
							case 11:
							case 12:
								sPeriod = nYear + "年第四季度";
								break;
						}
						lblDetail.Text += "&nbsp;&nbsp;统计日期： " + sPeriod +"（" + txtStartDate.Text	+ " 至 " + txtEndDate.Text	+ "）";
						break;
					case "5":
						lblTitle.Text = "销售作业半年报表";
						txtStatName.Text = "半年";
						// Months 1 to 6 give the first half and months 7 to 12 the second.
						if(nMonth <= 6)
							sPeriod = nYear + "年—上半年";
						else
							sPeriod = nYear + "年—下半年";
						lblDetail.Text += "&nbsp;&nbsp;统计日期： " + sPeriod +"（" + txtStartDate.Text	+ " 至 " + txtEndDate.Text	+ "）";
						break;
					case "6":
						lblTitle.Text ="销售作业年报表";
						txtStatName.Text = "本年";
						sPeriod = nYear + "年";
						lblDetail.Text += "&nbsp;&nbsp;统计日期： " + sPeriod +"（" + txtStartDate.Text	+ " 至 " + txtEndDate.Text	+ "）";
						break;
				}
			}
		#endregion

		#region 显示报表数据
			private DataSet ShowFilterDataFromXml()
			{
				DataSet dsReport = new DataSet();
				XmlDocument docReportData = new XmlDocument();
				// With the resolver set to null, Load does not fetch external entities or DTDs
				// that the file refers to.
				docReportData.XmlResolver = null;
				int nUserID = int.Parse(Session["nUserID"].ToString());
				string sXMLPath= Server.MapPath("../../" + nUserID.ToString() + ".xml");
				// Load throws if the per-user file does not exist.
				docReportData.Load(sXMLPath);
				DataTable dtTmp = new DataTable();

				// Tables are added in a fixed order, and BindData names grids by table index, so
				// reordering these blocks changes the grid IDs.
				string sSelect = @"SaleJobReport/ReportData/CustomerVisitInfo/StatGroup[@GroupName='信息来源' and  @TypeValue='2']"; 
				dtTmp = GetAnalyseReportTable(sSelect,docReportData,"来电客户");
				dtTmp.TableName = "Tel_InfoCome";
				dsReport.Tables.Add(dtTmp);

				sSelect = @"SaleJobReport/ReportData/CustomerVisitInfo/StatGroup[@GroupName='信息来源' and  @TypeValue='3']"; 
				dtTmp = GetAnalyseReportTable(sSelect,docReportData,"来访客户");
				dtTmp.TableName = "Visit_InfoCome";
				dsReport.Tables.Add(dtTmp);

				//客户接待
				sSelect = @"SaleJobReport/ReportData/InviteToVisit";
				dtTmp = GetInviteToVisitTable(sSelect,docReportData,"约访客户");
				dtTmp.TableName = "InviteToVisit";
				dsReport.Tables.Add(dtTmp);

				//成交情况
				sSelect = @"SaleJobReport/ReportData/BargainInstance";
				dtTmp = GetBargainInstanceTable(sSelect,docReportData,"成交情况");
				dtTmp.TableName = "BargainInstance";
				dsReport.Tables.Add(dtTmp);

				//退房情况
				sSelect = @"SaleJobReport/ReportData/HouseBackInstance";
				dtTmp = GetHouseBackInstanceTable(sSelect,docReportData,"退房情况");
				dtTmp.TableName = "HouseBackInstance";
				dsReport.Tables.Add(dtTmp);

				//签约客户来源
				sSelect = @"SaleJobReport/ReportData/BargainCustomerInfo/StatGroup[@GroupName='信息来源' and  @TypeValue='-3']"; 
				dtTmp = GetAnalyseReportTable(sSelect,docReportData,"签约客户来源");
				dtTmp.TableName = "BargainCustomerInfo";
				dsReport.Tables.Add(dtTmp);

				//成交周期
				sSelect = @"SaleJobReport/ReportData/BargainPeriods";
				dtTmp = GetBargainPeriods(sSelect,docReportData,"成交周期");
				dtTmp.TableName = "BargainPeriods";
				dsReport.Tables.Add(dtTmp);

				return dsReport;
			}

			/// <summary>
			/// Builds a two-row table from the children of the first matching node. Column "0"
			/// holds sName in both rows, and column i+1 holds child i's StatName in the first row
			/// and its Number in the second. Example: three StatGroup children give columns "0" to
			/// "3". If nothing matches, the table has no columns and no rows, and BindData skips
			/// it. Every child must have StatName and Number elements.
			/// </summary>
			private DataTable GetAnalyseReportTable(string sSelect,XmlDocument doc,string sName)
			{
				DataTable dtTmpl = new DataTable();
				int i = 0;
				XmlNode xmlNode = doc.SelectSingleNode(sSelect);

				if(xmlNode == null)
				{ 
					return dtTmpl;
				}
				for(i=0;i<xmlNode.ChildNodes.Count+1;i++)
					dtTmpl.Columns.Add(i.ToString());
				DataRow drTmp1 = dtTmpl.NewRow();
				DataRow drTmp2 = dtTmpl.NewRow();
				drTmp1[0] = sName;
				drTmp2[0] = sName;

				for(i=0;i<xmlNode.ChildNodes.Count;i++)
				{
					// Line breaks are removed so each cell shows a single line.
					drTmp1[i+1] = xmlNode.ChildNodes[i].SelectSingleNode("StatName").InnerText.Replace("\n","").Replace("\r","");
					drTmp2[i+1] = xmlNode.ChildNodes[i].SelectSingleNode("Number").InnerText.Replace("\n","").Replace("\r","");
				}
				dtTmpl.Rows.Add(drTmp1);
				dtTmpl.Rows.Add(drTmp2);
				dtTmpl.AcceptChanges();
				return dtTmpl;
			}
			//-客户接待-约访客户
			private DataTable GetInviteToVisitTable(string sSelect,XmlDocument doc,string sName)
			{
				DataTable dtTmpl = new DataTable();
				int i = 0;
				XmlNode xmlNode = doc.SelectSingleNode(sSelect);

				if(xmlNode == null)
				{ 
					return dtTmpl;
				}
				// Columns are named after the child elements in document order, so row two fills
				// by position i+1 while row one is labelled by name. NewCustomerNum and
				// OldCustomerNum must both exist, or the label assignment throws. Duplicate child
				// names make Columns.Add throw.
				dtTmpl.Columns.Add("Name");
				for(i=0;i<xmlNode.ChildNodes.Count;i++)
					dtTmpl.Columns.Add(xmlNode.ChildNodes[i].Name);
				DataRow drTmp1 = dtTmpl.NewRow();
				DataRow drTmp2 = dtTmpl.NewRow();
				drTmp1[0] = sName;
				drTmp2[0] = sName;
				drTmp1["NewCustomerNum"] = "新客户";
				drTmp1["OldCustomerNum"] = "老客户";

				for(i=0;i<xmlNode.ChildNodes.Count;i++)
				{
					drTmp2[i+1] = xmlNode.ChildNodes[i].InnerText.Replace("\n","").Replace("\r","");
				}
				dtTmpl.Rows.Add(drTmp1);
				dtTmpl.Rows.Add(drTmp2);
				dtTmpl.AcceptChanges();
				return dtTmpl;
			}

			//-客户接待-成交情况
			private DataTable GetBargainInstanceTable(string sSelect,XmlDocument doc,string sName)
			{
				DataTable dtTmpl = new DataTable();
				int i = 0;
				XmlNode xmlNode = doc.SelectSingleNode(sSelect);

				if(xmlNode == null)
				{ 
					return dtTmpl;
				}
				dtTmpl.Columns.Add("Name");
				for(i=0;i<xmlNode.ChildNodes.Count;i++)
					dtTmpl.Columns.Add(xmlNode.ChildNodes[i].Name);

				DataRow drTmp1 = dtTmpl.NewRow();
				DataRow drTmp2 = dtTmpl.NewRow();
				// Each label assignment needs a child element of that name. The first missing one
				// throws and the catch swallows it, so the labels after it stay empty while the
				// values still fill by position.
				try
				{
					drTmp1[0] = sName;
					drTmp2[0] = sName;
					drTmp1["PrecedencyNum"] = "内部认购";
					drTmp1["PrecedencyToOrder"] = "内部认购转认购";
					drTmp1["OrderNum"] = "认购";
					drTmp1["OrderToSign"] = "认购转正签";
					drTmp1["SignNum"] = "直接正签";
					drTmp1["SpecialSign"] = "特殊正签";
					drTmp1["NewOrderNum"] = "最新认购小计";
					drTmp1["NewSignNum"] = "正签小计";
				}
				catch{}
				for(i=0;i<xmlNode.ChildNodes.Count;i++)
				{
					drTmp2[i+1] = xmlNode.ChildNodes[i].InnerText.Replace("\n","").Replace("\r","");
				}
				dtTmpl.Rows.Add(drTmp1);
				dtTmpl.Rows.Add(drTmp2);
				dtTmpl.AcceptChanges();
				return dtTmpl;
			}

			//-客户接待-退房情况
			private DataTable GetHouseBackInstanceTable(string sSelect,XmlDocument doc,string sName)
			{
				DataTable dtTmpl = new DataTable();
				int i = 0;
				XmlNode xmlNode = doc.SelectSingleNode(sSelect);
				if(xmlNode == null)
				{ 
					return dtTmpl;
				}
				dtTmpl.Columns.Add("Name");
				for(i=0;i<xmlNode.ChildNodes.Count;i++)
					dtTmpl.Columns.Add(xmlNode.ChildNodes[i].Name);

				DataRow drTmp1 = dtTmpl.NewRow();
				DataRow drTmp2 = dtTmpl.NewRow();
				drTmp1[0] = sName;
				drTmp2[0] = sName;
				// There is no try here, so a missing BackPrecedencyNum, BackOrderNum or
				// BackSignNum element throws out of the page.
				drTmp1["BackPrecedencyNum"] = "退内部认购";
				drTmp1["BackOrderNum"] = "退认购";
				drTmp1["BackSignNum"] = "退正签";

				for(i=0;i<xmlNode.ChildNodes.Count;i++)
				{
					drTmp2[i+1] = xmlNode.ChildNodes[i].InnerText.Replace("\n","").Replace("\r","");
				}
				dtTmpl.Rows.Add(drTmp1);
				dtTmpl.Rows.Add(drTmp2);
				dtTmpl.AcceptChanges();
				return dtTmpl;
			}

			//成交周期
			private DataTable GetBargainPeriods(string sSelect,XmlDocument doc,string sName)
			{
				DataTable dtTmpl = new DataTable();
				int i = 0;
				XmlNode xmlNode = doc.SelectSingleNode(sSelect);
				if(xmlNode == null)
				{ 
					return dtTmpl;
				}
				dtTmpl.Columns.Add("Name");
				for(i=0;i<xmlNode.ChildNodes.Count;i++)
					dtTmpl.Columns.Add(xmlNode.ChildNodes[i].Name);

				DataRow drTmp1 = dtTmpl.NewRow();
				DataRow drTmp2 = dtTmpl.NewRow();
				// As in GetBargainInstanceTable, a missing period element stops the remaining
				// labels without raising an error.
				try
				{
					drTmp1[0] = sName;
					drTmp2[0] = sName;
					drTmp1["InThreeDay"] = "三天内";
					drTmp1["InOneWeek"] = "一周内";
					drTmp1["InTwoWeek"] = "二周内";
					drTmp1["InOneMonth"] = "一月内";
					drTmp1["InThreeMonth"] = "三月内";
					drTmp1["InSixMonth"] = "六月内";
					drTmp1["InOneYear"] = "一年内";
					drTmp1["OutOneYear"] = "一年以上";
				}
				catch{}
				for(i=0;i<xmlNode.ChildNodes.Count;i++)
				{
					drTmp2[i+1] = xmlNode.ChildNodes[i].InnerText.Replace("\n","").Replace("\r","");
				}
				dtTmpl.Rows.Add(drTmp1);
				dtTmpl.Rows.Add(drTmp2);
				dtTmpl.AcceptChanges();
				return dtTmpl;
			}
		#endregion

		#region 绑定数据
			/// <summary>
			/// Creates one DataGrid per non-empty table and adds it to lbldgd. It runs on first
			/// load and again from the Excel handler, and each call adds new grid controls.
			/// </summary>
			private void BindData()
			{
				int i;
				int j=0;
				
				DataSet dsReport = ShowFilterDataFromXml();
						
				for(i = 0; i< dsReport.Tables.Count; i++)
				{
					DataTable dt = dsReport.Tables[i];
					if ( dt.Rows.Count > 0 ) 
					{
						//DataGrid Object
						System.Web.UI.WebControls.DataGrid dgd = new System.Web.UI.WebControls.DataGrid();
						// The ID uses the table index, so a skipped empty table leaves a gap, such
						// as dgd0 followed by dgd2.
						dgd.ID = "dgd" + i.ToString();
						// Allows 91 px per column against 90 px cells; four columns, for example,
						// give 364 px.
						dgd.Width = Unit.Pixel( dt.Columns.Count * 91);
						dgd.AutoGenerateColumns = false;
						dgd.BorderWidth = Unit.Pixel(1);
						dgd.AlternatingItemStyle.BackColor = System.Drawing.Color.White;
						dgd.ItemStyle.BackColor = Color.FromName("#FEFEE7");

						for ( j =0; j<dt.Columns.Count; j++) 
						{
							BoundColumn dgdColumn = new BoundColumn();
							dgdColumn.DataField = dt.Columns[j].ColumnName;
							dgdColumn.ItemStyle.Width = Unit.Pixel(90);
							dgdColumn.ItemStyle.Wrap = false;
							dgd.Columns.Add(dgdColumn);							
						}
						// The header is hidden because the first row already carries the labels.
						dgd.ShowHeader = false;
						dgd.DataSource = dt;
						dgd.DataBind();

						//根据报表的结构，在区域
						for( j=0;j<dgd.Items.Count;j++)
						{
							// Merges the first column: the cell in row 0 spans all rows and later
							// rows hide theirs, so sName shows once. With two rows, row 0 gets
							// RowSpan 2 and row 1's first cell is hidden.
							if(j==0)
								dgd.Items[j].Cells[0].RowSpan = dgd.Items.Count;
							else
								dgd.Items[j].Cells[0].Visible = false;
						}
						lbldgd.Controls.Add(dgd);	
					}
				}
			}
		#endregion

		#region Excel导出结果
			/// <summary>
			/// 将销售报表导出到excel保存
			/// </summary>
			/// <param name="sender">同本页面的sender</param>
			/// <param name="e">同本页面的e</param>
			private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
			{
				// The grids are created in code and are not rebuilt by Page_Load on a postback, so
				// they are rebuilt here before export. The labels must still hold the title set on
				// the first load.
				BindData();
				// The &nbsp; separators become plain spaces in the export title.
				string strTitle = lblTitle.Text + "  " + lblDetail.Text.Replace("&nbsp;"," ");
				int count = lbldgd.Controls.Count;
				DataGrid[] sgrid = new DataGrid[count];
				// Every control in lbldgd is cast to DataGrid, so nothing else may be added to it.
				for(int i=0;i<count;i++)
					sgrid[i] = (DataGrid)lbldgd.Controls[i];
				ExportExcel.exportToExcel(Response,Server,sgrid,strTitle,"","","","");
			}
		#endregion
	}
}
