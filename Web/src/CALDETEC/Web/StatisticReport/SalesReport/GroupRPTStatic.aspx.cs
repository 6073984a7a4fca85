/*
 * Builds a group-wide sales statistics page. On first load it fills in the anchor date and the
 * group name. GetRpt then turns the chosen report type into a time window through GetRptTime,
 * loads rows from SaleReportDB, appends a totals row in AddTotal, binds the result to the grid and
 * passes the same table to DataAnaly for charting. The grid's ItemCreated handler adds a grouped
 * header row and renames twelve column headers, and DataAnaly later reads the bound cells by those
 * same positions, so the column order is shared by both. Each chart is an iframe whose query
 * string carries its settings and its comma-separated data.
 */
namespace CALDETEC.Web.StatisticReport.SalesReport {
	using System;
	using System.Data;
	using System.Web.UI.WebControls;
	using CALDETEC.Common;
	using CALDETEC.Common.Data;
	using CALDETEC.DataAccess;
	
	/// <summary>
	///		GroupRPTStatic 的摘要说明。
	/// </summary>
	public class GroupRPTStatic : System.Web.UI.Page	{
		protected System.Web.UI.WebControls.Label Label1;
		/// <summary>
		/// Selected value picks the time window in GetRptTime: 1 day, 2 week, 3 month, and anything
		/// else year. Its item text must be one of the four names SelectTypeChange recognises, or
		/// chart titles lose their period word.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlRptType;
		protected System.Web.UI.WebControls.Label Label2;
		/// <summary>
		/// Selected value is parsed as an integer and passed to both report queries; its text
		/// appears in the report name, headers and chart titles.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlSaleState;
		protected System.Web.UI.WebControls.Label Label24;
		/// <summary>
		/// Anchor date for every report type; GetRptTime parses it, so it must hold text that
		/// DateTime.Parse accepts.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		protected System.Web.UI.WebControls.Label lblRptName;
		protected System.Web.UI.WebControls.Label lblGroupName;
		protected System.Web.UI.WebControls.TextBox txtGroupName;
		/// <summary>
		/// This field and the next one show the window GetRpt actually used, and the Excel export
		/// builds its title from them.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtdtBeginDate1;
		protected System.Web.UI.WebControls.TextBox txtEndDate1;
		protected System.Web.UI.WebControls.Label lblStaticsDate;
		protected System.Web.UI.WebControls.Image Image5;
		protected System.Web.UI.WebControls.ImageButton btnPage1;
		protected System.Web.UI.WebControls.Panel PanPage11;
		protected System.Web.UI.WebControls.Panel PanPage1;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.ImageButton btnPage2;
		protected System.Web.UI.WebControls.Panel PanPage21;
		protected System.Web.UI.WebControls.Panel PanPage2;
		protected System.Web.UI.WebControls.Image Image2;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected System.Web.UI.WebControls.Image Image3;
		protected System.Web.UI.WebControls.ImageButton Imagebutton2;
		protected System.Web.UI.WebControls.Image Image4;
		protected System.Web.UI.WebControls.ImageButton Imagebutton3;
		protected System.Web.UI.WebControls.Image Image6;
		protected System.Web.UI.WebControls.ImageButton Imagebutton4;
		protected System.Web.UI.WebControls.Panel PanPage31;
		protected System.Web.UI.WebControls.Panel PanPage41;
		protected System.Web.UI.WebControls.Panel PanPage4;
		protected System.Web.UI.WebControls.Panel PanPage51;
		protected System.Web.UI.WebControls.Label lblFifth;
		protected System.Web.UI.WebControls.Panel PanPage5;
		protected System.Web.UI.WebControls.Panel PanPage61;
		protected System.Web.UI.WebControls.Label lblSixth;
		protected System.Web.UI.WebControls.Panel PanPage6;
		protected System.Web.UI.WebControls.Label lblThird;
		protected System.Web.UI.WebControls.Panel PanPage3;
		protected System.Web.UI.WebControls.Label lblSecond;
		protected System.Web.UI.WebControls.Label lblFirst;
		protected System.Web.UI.WebControls.Label lblFourth;
		/// <summary>
		/// Bound columns must appear in the order the header handler and DataAnaly assume, with
		/// project name at index 0 and stock area at index 11.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdSale;
	

		private void Page_Load(object sender, System.EventArgs e)	{
			// Runs only on the first request; on later postbacks the report is rebuilt only when
			// the Go button is clicked.
			if( !Page.IsPostBack )	{
				//得到日期，显示在label
				DateTime day=DateTime.Today;
				lblStaticsDate.Text="汇总日期:"+day.Year+"年"+day.Month+"月"+day.Day+"日";
				txtEndDate.Text=DateTime.Today.ToString("yyyy-MM-dd");
				//得到集团信息
				CompaniesDB oCompanyDB = new CompaniesDB();
				// Takes the first company whose nLevel equals 1; if none comes back, the group
				// name box keeps its markup value.
				CompaniesDetail[] arrCompanyDetail = oCompanyDB.GetCompaniesInfo("*", "nLevel", "=1");
				if( ( arrCompanyDetail != null ) && ( arrCompanyDetail.Length > 0 ) )	{
					txtGroupName.Text=arrCompanyDetail[0].sCompanyName;
				}
				// Runs after the end date and group name are filled, because GetRptTime reads both
				// boxes.
				GetRpt();
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e){
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Load handler is attached before
			// the Load event fires.
			base.OnInit(e);
		}

		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()	{    
			this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
			this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
			this.dgdSale.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgdSale_ItemCreated);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 取得报表统计信息
		/// </summary>
		private void GetRpt(){
			string sBeginTm="";
			string sEndTm="";
			//根据选择的银色的报表类型取得时间段，用于统计信息显示
			int nSaleState=int.Parse(ddlSaleState.SelectedItem.Value);
			// int.Parse throws if the selected value is not an integer, so both dropdowns need
			// numeric values.
			int nRptType=int.Parse(ddlRptType.SelectedItem.Value);
			// Besides returning the window as strings, this call also sets the group and
			// report-name labels.
			GetRptTime(nRptType,out sBeginTm,out sEndTm);
			
			// The window strings are parsed back into dates here and again for the query; the
			// displayed form follows the server culture's short date pattern.
			txtdtBeginDate1.Text=DateTime.Parse(sBeginTm).ToShortDateString();
			txtEndDate1.Text=DateTime.Parse(sEndTm).ToShortDateString();
			DataTable dt;
            //支持年统计与月统计
            SaleReportDB oSaleReportDB = new SaleReportDB();
            // Day and week windows go to rGetStatDailyRpt. Month, year and any other type value go
            // to GetSaleDaysRpt. Both results are turned into a DataTable so the rest of the page
            // handles them the same way.
            if (nRptType == 1 || nRptType == 2)
            {
                StatDailyRptDetail[] arrDetail = oSaleReportDB.rGetStatDailyRpt(DateTime.Parse(sBeginTm), DateTime.Parse(sEndTm), -1, nSaleState, -1);
                dt = ArraryToDataTable.rConvertArraryToDataTable(arrDetail, typeof(StatDailyRptDetail));
            }
            else
            {
                StatDaysRptDetail[] arrDetail = oSaleReportDB.GetSaleDaysRpt(DateTime.Parse(sBeginTm), DateTime.Parse(sEndTm), -1, nSaleState, -1);
                dt = ArraryToDataTable.rConvertArraryToDataTable(arrDetail, typeof(StatDaysRptDetail));
            }
            
            // AddTotal changes the table in place and returns it, so dtnewTable and dt are the
            // same object.
            DataTable dtnewTable=AddTotal(dt);
			dgdSale.DataSource=dtnewTable;
            dgdSale.DataBind();
			// Must come after DataBind, because DataAnaly reads dgdSale.Items and not only the
			// table.
			DataAnaly(dtnewTable);

		}

		/// <summary>
		/// 在表格尾部增加统计信息
		/// </summary>
		/// <param name="dtnewTable"></param>
		/// <returns></returns>
		private DataTable AddTotal(DataTable dtnewTable){

			// The row is created up front but is added only when the table has data rows, so an
			// empty result is bound with no totals row.
			DataRow dr=dtnewTable.NewRow();
			int nCount=dtnewTable.Rows.Count;
            int i = 0;//循环变量
			if(nCount>0){
				//各个变量初始化
				string sProName="合计";
				decimal dlRatio=0;
				int nSaleCount=0;
				decimal dlSaleArea=0;
				decimal dlSaleAmount=0;
				decimal dlReturnAmount=0;
				decimal dlAccSaleCount=0;
				decimal dlAccSaleArea=0;
				decimal dlAccSaleAmount=0;
				decimal dlAccReturnAmount=0;
				int nBeginCount=0;
				decimal dlBeginArea=0;
				
				//赋值累计
				for(i=0; i<nCount; i++)
				{
					// Each summed column must hold a value whose string form converts to a number,
					// or the conversion throws and the whole report fails.
					dlRatio+=Convert.ToDecimal(dtnewTable.Rows[i]["dlRatio"].ToString());
					nSaleCount+=Convert.ToInt32(dtnewTable.Rows[i]["nSaleCount"].ToString());
					dlSaleArea+=Convert.ToDecimal(dtnewTable.Rows[i]["dlSaleArea"].ToString());
					dlSaleAmount+=Convert.ToDecimal(dtnewTable.Rows[i]["dlSaleAmount"].ToString());
					dlReturnAmount+=Convert.ToDecimal(dtnewTable.Rows[i]["dlReturnAmount"].ToString());
					dlAccSaleCount+=Convert.ToDecimal(dtnewTable.Rows[i]["dlAccSaleCount"].ToString());
					dlAccSaleArea+=Convert.ToDecimal(dtnewTable.Rows[i]["dlAccSaleArea"].ToString());
					dlAccSaleAmount+=Convert.ToDecimal(dtnewTable.Rows[i]["dlAccSaleAmount"].ToString());
					dlAccReturnAmount+=Convert.ToDecimal(dtnewTable.Rows[i]["dlAccReturnAmount"].ToString());
					nBeginCount+=Convert.ToInt32(dtnewTable.Rows[i]["nBeginCount"].ToString());
					dlBeginArea+=Convert.ToDecimal(dtnewTable.Rows[i]["dlBeginArea"].ToString());
				}

				//赋值到datarow
				dr["sProjectName"]=sProName;
				// The ratio is averaged rather than summed. For example, rows with 10.5 and 20
				// give 30.5 / 2 = 15.25. Every other column in the totals row is a plain sum.
				dr["dlRatio"]=decimal.Round(dlRatio/nCount,2);
				dr["nSaleCount"]=nSaleCount;
				dr["dlSaleArea"]=dlSaleArea;
				dr["dlSaleAmount"]=dlSaleAmount;
				dr["dlReturnAmount"]=dlReturnAmount;
				dr["dlAccSaleCount"]=dlAccSaleCount; 
				dr["dlAccSaleArea"]=dlAccSaleArea; 
				dr["dlAccSaleAmount"]=dlAccSaleAmount; 
				dr["dlAccReturnAmount"]=dlAccReturnAmount;
				dr["nBeginCount"]=nBeginCount;
				dr["dlBeginArea"]=dlBeginArea; 
				//增加datarow到datatable
				dtnewTable.Rows.Add(dr);
			}
			return dtnewTable;
		}

		/// <summary>
		/// 根据选择报表类型列表得到时间范围,日-年 时间包括开始日期的23时59分59秒，为了统计开始日期前的情况，
		/// 需要用开始日期的23时59分59秒
		/// </summary>
		/// <param name="nRptType">报表类型</param>
		/// <param name="sBeginTm">开始日期</param>
		/// <param name="sEndTm">结束日期</param>
		private void GetRptTime(int nRptType,out string sBeginTm,out string sEndTm){

			string sBeginDate="";
			// Every report type is anchored to this one date; a day report covers that date, while
			// the other types cover the week, month or year that contains it.
			DateTime endDate=DateTime.Parse(txtEndDate.Text);
			//报表集团名称
			string sGroupName=Server.HtmlEncode(txtGroupName.Text);
			lblGroupName.Text="集团名称:"+sGroupName;
			switch(nRptType){
					//日
				case 1:
					lblRptName.Text=sGroupName+"日"+ddlSaleState.SelectedItem.Text+"报表";
					// The day case reuses the raw box text, so the returned strings keep whatever
					// date format the user typed.
					sBeginDate=txtEndDate.Text;
					sBeginTm=sBeginDate+" 0:0:0";
					sEndTm=sBeginDate+" 23:59:59";
					break;
					//周
				case 2:
					lblRptName.Text=sGroupName+"周"+ddlSaleState.SelectedItem.Text+"报表";
					// DayOfWeek is 0 for Sunday, so the week runs Sunday to Saturday. For a
					// Wednesday, n = 3: the window starts three days earlier on Sunday and ends
					// six days after that on Saturday.
					int n=(int)endDate.DayOfWeek;
					DateTime sbTime=endDate.AddDays(-1*n);
					DateTime sdTime=sbTime.AddDays(6);
					sBeginTm=sbTime.ToString("yyyy-MM-dd")+" 0:0:0";
					sEndTm=sdTime.ToString("yyyy-MM-dd")+" 23:59:59";
					break;
					//月 
				case 3:
					lblRptName.Text=sGroupName+"月"+ddlSaleState.SelectedItem.Text+"报表";
					int year=endDate.Year;
					int month=endDate.Month;
					// Starts from day 1 of the anchor's month. Adding one month and subtracting
					// one second lands on the last day of that month, for example the 30th in a
					// 30-day month, and only its date part is kept before 23:59:59 is appended.
					sbTime=DateTime.Parse(year.ToString()+"-"+month.ToString()+"-1 0:0:0");
					sdTime=sbTime.AddMonths(1);
					sdTime=sdTime.AddSeconds(-1);
					sBeginTm=sbTime.ToString("yyyy-MM-dd")+" 0:0:0";
					sEndTm=sdTime.ToString("yyyy-MM-dd")+" 23:59:59";
					break;
					//年
				default:
					lblRptName.Text=sGroupName+"年"+ddlSaleState.SelectedItem.Text+"报表";

					year=endDate.Year;
					// Covers 1 January of the anchor's year through the second before the next 1
					// January, which is 31 December.
					sbTime=DateTime.Parse(year.ToString()+"-1-1 0:0:0");
					year++;
					sdTime=DateTime.Parse(year.ToString()+"-1-1 0:0:0");
					sdTime=sdTime.AddSeconds(-1);
					sBeginTm=sbTime.ToString("yyyy-MM-dd")+" 0:0:0";
					sEndTm=sdTime.ToString("yyyy-MM-dd")+" 23:59:59";
					break;
			}
		}
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)	{
			GetRpt();
		}

		/// <summary>
		/// Runs for every grid item but changes only the header.
		/// </summary>
		private void dgdSale_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)	{

			//得到统计类型的名称（认购、劲、预订）
			string sTypeName=ddlSaleState.SelectedItem.Text;

			#region 改表格头部信息，实个两行，第一行为按日期统计的，第二行为累计的
			//改表格头部信息，实个两行，第一行为按日期统计的，第二行为累计的
			if(e.Item.ItemType==ListItemType.Header)
			{

                //原来的表头留作第二行，第一行加在它的前面
                DataGridItem dgiFirst = new DataGridItem(-1, -1, ListItemType.Header);
                // As the existing note says, the header built here sits in front of the original
                // one. Its cells span 2 + 4 + 4 + 2 = 12 columns, matching the twelve cells
                // renamed below.
                dgdSale.Controls[0].Controls.Add(dgiFirst);

                //新增加表头

                //第一个单元格，跨两行两列
                TableCell tc0 = new TableCell();
                // Sits above cells 0 and 1, the project name and ratio columns.
                tc0.ColumnSpan = 2;
                tc0.Text = "";
                dgiFirst.Controls.Add(tc0);

                //第一行第一个跨4列
                TableCell tc1 = new TableCell();
                // Groups cells 2 to 5, the current-period count, area, amount and repayment.
                tc1.ColumnSpan = 4;
                tc1.HorizontalAlign = HorizontalAlign.Center;
                tc1.Text = "月净" + sTypeName + "情况";
                dgiFirst.Controls.Add(tc1);

                //第一行第二个跨4列
                TableCell tc2 = new TableCell();
                // Groups cells 6 to 9, the accumulated count, area, amount and repayment.
                tc2.ColumnSpan = 4;
                tc2.HorizontalAlign = HorizontalAlign.Center;
                tc2.Text = "项目累计净" + sTypeName + "情况";
                dgiFirst.Controls.Add(tc2);

                //第一行第三个跨2列
                TableCell tc3 = new TableCell();
                // Groups cells 10 and 11, stock count and stock area.
                tc3.ColumnSpan = 2;
                tc3.HorizontalAlign = HorizontalAlign.Center;
                tc3.Text = "库存";
                dgiFirst.Controls.Add(tc3);

			}
			//第二行表头修改
			if(e.Item.ItemType==ListItemType.Header)
			{
				// Writes indexes 0 to 11 directly, so the grid must render at least twelve columns
				// or this throws.
				e.Item.Cells[0].Text="项目名称";

				e.Item.Cells[1].Text=sTypeName+"比例";

				e.Item.Cells[2].Text=sTypeName+"套数";

				e.Item.Cells[3].Text=sTypeName+"面积";

				e.Item.Cells[4].Text=sTypeName+"金额";

				e.Item.Cells[5].Text="回款";    
				
				e.Item.Cells[6].Text=sTypeName+"套数";
				
				e.Item.Cells[7].Text=sTypeName+"面积";
				
				e.Item.Cells[8].Text=sTypeName+"金额";
				
				e.Item.Cells[9].Text="回款";

				e.Item.Cells[10].Text="套数";
				
				e.Item.Cells[11].Text="面积";
			}
			#endregion
		}

		private void ibtConcertToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e){
			//标题左边的部分
			string xlsFormTitle="汇总日期：从 "+txtdtBeginDate1.Text+" 到 "+txtEndDate1.Text+" "+lblRptName.Text;
			// Exports the grid as it stands on this request, with a title made from the window
			// shown by the last GetRpt and the report name.
			ExportExcel.exportToExcel(Response,Server,dgdSale,xlsFormTitle,"GroupRpt","","","");
		}

		#region 报表分析
		private void DataAnaly(DataTable dtTotal){

			if(dtTotal.Rows.Count>0)
			{
                //得到合计行
                DataRow dr = null;
				// Finds the totals row by its project name, so a data row that also carries that
				// name would be picked first.
				DataRow[] dr2=dtTotal.Select("sProjectName='合计'");
				if(dr2!=null && dr2.Length>0)
					dr=dr2[0];

				#region 第一张、第二张图标代码 SaleAnalysableChart
				// Each list starts with its item count, here 2, followed by the items.
				string sCategories="2,回款,应收款";
				string sValues="";

				string sCategories2="2,已售面积,库存面积";
				string sValues2="";
				if(dr!=null && dr.ItemArray.Length>0)
				{
					decimal dlRecedeAmount=Convert.ToDecimal(dr["dlReturnAmount"].ToString());
					decimal dlSaleAmount=Convert.ToDecimal(dr["dlSaleAmount"].ToString());
					// The receivable amount is the total sales amount minus the total repayment.
					// For example, sales of 100 and repayment of 30 give the values "2,30,70".
					decimal dlLeftAmount=dlSaleAmount-dlRecedeAmount;
					sValues="2,"+Convert.ToString(dlRecedeAmount)+","+Convert.ToString(dlLeftAmount);
					string sParameter="RptWidth=380&RptHeight=250&Sharpe=2&DisplayLable=1&DisplayValue2Percent=4&RptSeriesName="+sCategories+"&ChartTitle=集团在售项目总回款情况&RptCategories="+sCategories+"&RptValues="+sValues+"";
					DisplayFrame(lblFirst,sParameter);
			
					
					decimal dlSaleArea=Convert.ToDecimal(dr["dlAccSaleArea"].ToString());
					// The second pie sets accumulated sold area against the summed stock area
					// column.
					decimal dlLeftArea=Convert.ToDecimal(dr["dlBeginArea"].ToString());
					sValues2="2,"+Convert.ToString(dlSaleArea)+","+Convert.ToString(dlLeftArea);
					string sParameter2="RptWidth=380&RptHeight=250&Sharpe=2&DisplayLable=1&DisplayValue2Percent=4&RptSeriesName="+sCategories2+"&ChartTitle=集团在售项目总销售情况&RptCategories="+sCategories2+"&RptValues="+sValues2+"";
					DisplayFrame(lblSecond,sParameter2);
				}
				#endregion
				//数据行数
				int nCount=dgdSale.Items.Count-1;
				string sTypeChinaName=SelectTypeChange(ddlRptType.SelectedItem.Text);
				string sSaleState=ddlSaleState.SelectedItem.Text;//销售状态

				#region 第三张图表代码
				//第三张图表 SaleAnalysable1Chart
				string sSeriasNames="4,"+sTypeChinaName+sSaleState+"套数,累计"+sSaleState+"套数,库存套数,总套数";//序列
				string sRateName="1,"+sSaleState+"比例";
				string sSeriasNameMoney="4,"+sTypeChinaName+sSaleState+"金额,"+sTypeChinaName+"回款,累计"+sSaleState+"金额,累计回款";
				string sSeriasNameMoney2="1,"+sSaleState+"回款率";
				

				string sChartTitle=sSaleState+"情况对照-"+sSaleState+"套数";
				string sChartTitle3=sTypeChinaName+"度销售率对照";
				string sChartTitle2=sSaleState+"情况对照-"+sSaleState+"金额和回款";
				string sChartTitle4=sTypeChinaName+"度"+sSaleState+"回款率对照";

				// Every value list starts with the row count, and the loop appends one value per
				// row. For example, three rows give "3,a,b,c", matching the category list built
				// from the same count.
				string sValuesSeq=nCount.ToString();
				string sValuesAccSeq=nCount.ToString();
				string sValuesLeSeq=nCount.ToString();
				string sValuesTotalSeq=nCount.ToString();

				string sValuesMoney=nCount.ToString();
				string sValuesAccMoney=nCount.ToString();
				string sValuesRecedeMoney=nCount.ToString();
				string sValuesAccRecede=nCount.ToString();
				string sValuesRate=nCount.ToString();
				string sValuesRecedeRate=nCount.ToString();
				string sValuesCategories=nCount.ToString();
				string sDate="";
				//日销售套数
				string sSaleNumber="";
                //累计销售套数
                string sAccSaleNumber = "";
                //库存套数
                string sLeavestocksAcount = "";
				//总套数等于累计套数加上库存的套数
				string sTotalSaleNumber="";
				//日销售金额
				string sSaleMoney="";
				//日回款
				string sRecedeMoney="";
				//累计销售额
				string sAccSaleMoney="";
				//累计回款
				string sAccRecedeMoney="";
				//销售比例
				string sSaleRatio="";
				//=日回款额度除以日销售额
				string sRecedeRatio="";
				//得到数据行，根据数据行得到其余的集团统计数据
				//根据不同统计类型获取不同的销售情况
				for(int i=0;i<nCount;i++)
				{
					//得到横坐标上的数据如周一，周二
					sDate=dgdSale.Items[i].Cells[0].Text;
					//得到销售套数
					sSaleNumber=dgdSale.Items[i].Cells[2].Text;
					//得到累计销售套数
					sAccSaleNumber=dgdSale.Items[i].Cells[6].Text;
					//得到库存套数
					sLeavestocksAcount=dgdSale.Items[i].Cells[10].Text;
					//总的销售套数=累计套数+库存 
					sTotalSaleNumber=Convert.ToString(Convert.ToDecimal(sAccSaleNumber)+Convert.ToDecimal(sLeavestocksAcount));
					//得到销售率
					sSaleRatio=dgdSale.Items[i].Cells[1].Text;
					//得到销售金额
					sSaleMoney=dgdSale.Items[i].Cells[4].Text;
					//得到日回款
					sRecedeMoney=dgdSale.Items[i].Cells[5].Text;
					//得到累计销售金额
					sAccSaleMoney=dgdSale.Items[i].Cells[8].Text;
					//得到累计回款金额
					sAccRecedeMoney=dgdSale.Items[i].Cells[9].Text;
					//日回款率
					if(Convert.ToDecimal(sSaleMoney)!=0)
						sRecedeRatio=Convert.ToString(Convert.ToDecimal(sRecedeMoney)/Convert.ToDecimal(sSaleMoney));
					else
						sRecedeRatio="0";

					//得到横坐标
					if(sDate!=null)
					{
						sValuesCategories=sValuesCategories+","+sDate;
						//增加的数值型参数
						sValuesSeq=AddIntParameter(sValuesSeq,sSaleNumber);
						sValuesAccSeq=AddIntParameter(sValuesAccSeq,sAccSaleNumber);
						sValuesLeSeq=AddDecimalParameter(sValuesLeSeq,sLeavestocksAcount);
						sValuesTotalSeq=AddIntParameter(sValuesTotalSeq,sTotalSaleNumber);
						sValuesRate=AddDecimalParameter(sValuesRate,sSaleRatio);
						sValuesMoney=AddDecimalParameter(sValuesMoney,sSaleMoney);
						sValuesRecedeMoney=AddDecimalParameter(sValuesRecedeMoney,sRecedeMoney);
						sValuesAccMoney=AddDecimalParameter(sValuesAccMoney,sAccSaleMoney);
						sValuesAccRecede=AddDecimalParameter(sValuesAccRecede,sAccRecedeMoney);
						sValuesRecedeRate=AddDecimalParameter(sValuesRecedeRate,sRecedeRatio);
					}
				}

				// The four series are joined with semicolons and appear in the same order as the
				// names in sSeriasNames.
				string sParameter3="RptWidth=760&RptHeight=250&Sharpe=10&SetExtrudeAngle=3&DisplayLable=2&DisplayValue2Percent=0&RptSeriesName="+sSeriasNames+"&ChartTitle="+sChartTitle+"&RptCategories="+sValuesCategories+"&RptValues="+sValuesSeq+";"+sValuesAccSeq+";"+sValuesLeSeq+";"+sValuesTotalSeq+"";
				DisplayFrame(lblThird,sParameter3);

				string sParameter4="RptWidth=760&RptHeight=250&Sharpe=10&SetExtrudeAngle=3&DisplayLable=2&DisplayValue2Percent=0&RptSeriesName="+sRateName+"&ChartTitle="+sChartTitle3+"&RptCategories="+sValuesCategories+"&RptValues="+sValuesRate+"";
				DisplayFrame(lblFourth,sParameter4);

				string sParameter5="RptWidth=760&RptHeight=250&Sharpe=10&SetExtrudeAngle=3&DisplayLable=2&DisplayValue2Percent=0&RptSeriesName="+sSeriasNameMoney+"&ChartTitle="+sChartTitle2+"&RptCategories="+sValuesCategories+"&RptValues="+sValuesMoney+";"+sValuesRecedeMoney+";"+sValuesAccMoney+";"+sValuesAccRecede+"";
				DisplayFrame(lblFifth,sParameter5);

				string sParameter6="RptWidth=760&RptHeight=250&Sharpe=10&SetExtrudeAngle=3&DisplayLable=2&DisplayValue2Percent=0&RptSeriesName="+sSeriasNameMoney2+"&ChartTitle="+sChartTitle4+"&RptCategories="+sValuesCategories+"&RptValues="+sValuesRecedeRate+"";
				DisplayFrame(lblSixth,sParameter6);
				#endregion
			}
		}

		private void DisplayFrame(System.Web.UI.WebControls.Label lblID,string sUrl){
			// The chart settings go in as the query string of ReportChartChildrenFrame.aspx, and
			// the label renders the iframe markup in place of its text.
			lblID.Text="<IFRAME language='C#' id='SaleAnalysableFrame' style='BACKGROUND-COLOR: transparent' name='SaleAnalysableMain' marginWidth='0' marginHeight='0' src='ReportChartChildrenFrame.aspx?"+sUrl+"' frameBorder='0' width='100%' scrolling='no' height='100%' runat='server'></IFRAME>"; 
		}

		/// <summary>
		/// 得到当前的值
		/// </summary>
		/// <param name="strValue"></param>
		/// <returns></returns>
		private string AddIntParameter(string AddParameter,string strValue){
			int iValue;

			bool result=true;

			try
			{
				// The parse only tests the text; the original string, not the parsed value, is
				// what gets appended.
				iValue=int.Parse(strValue);
			}
			catch    
			{
				result=false;  
			}

			if(result)
				AddParameter=AddParameter+","+strValue;
			else
				AddParameter=AddParameter+",0";
			// Returns the list with one more item, either the original text or 0.
			return AddParameter;
		}

		/// <summary>
		/// 得到当前的值
		/// </summary>
		/// <param name="strValue"></param>
		/// <returns></returns>
		private string AddDecimalParameter(string AddParameter,string strValue){
			float iValue;

			bool result=true;

			try
			{
				// Works like AddIntParameter but accepts any text float.Parse accepts, so decimals
				// such as ratios and amounts go through unchanged.
				iValue=float.Parse(strValue);
			}
			catch    
			{
				result=false;  
			}

			if(result)
				AddParameter=AddParameter+","+strValue;
			else
				AddParameter=AddParameter+",0";
			return AddParameter;
		}


		/// <summary>
		/// 根据传入的报表样式名称得到日周月年格式
		/// </summary>
		/// <param name="sType"></param>
		/// <returns></returns>
		private string SelectTypeChange(string sType)
		{
			// Any text other than the four report names yields an empty string, which then drops
			// the period word from series names and titles.
			string sResult="";
			switch(sType)
			{
				case "日报":
					sResult="日";
					break;
				case "周报":
					sResult="周";
					break;
				case "月报":
					sResult="月";
					break;
				case "年报":
					sResult="年";
					break;
			}
			return sResult;
		}
		#endregion
	}
}
