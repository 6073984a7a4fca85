/*
 * Serves a chart page by building an HTML document with an ActiveX chart object and a VBScript
 * Window_OnLoad routine that fills the chart with data in the browser. Page_Load picks the data
 * source: request parameters by default, or, when FromXml is present, a ReportChart node from an
 * XML file named after the session's user id. Both paths read the same settings (size, titles,
 * chart type, label mode, 3D option) and parse the series names, categories and per-series values
 * as count-first lists. They check these lists and report the first problem with a script alert.
 * Text passes through VbsText before entering VBScript string literals, numbers must pass IsNumber
 * before being written as bare literals, and the finished document is written in one piece before
 * the response is ended.
 */
using System;
using System.Globalization;

namespace CALDETEC.Web.StatisticReport.SalesReport
{
	/// <summary>
	/// Holds no fields; each request builds its output entirely in local variables of one of the
	/// two Init methods.
	/// </summary>
	public class ReportChartChildrenFrame : PageBase
	{
		// 将文本转换为可放入 VBScript 字符串常量内部的形式
		private static string VbsText(string s)
		{
			// Null passes through unchanged, so callers can escape optional values; an empty
			// string yields an empty result.
			if(s == null) return s;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach(char c in s)
			{
				// Each quote, angle bracket, ampersand, apostrophe or control character closes the
				// literal, is produced by ChrW with its code, and the literal reopens; for example
				// a"b becomes a" & ChrW(34) & "b, which VBScript evaluates back to the original
				// text without a raw quote or markup character appearing in the script.
				if(c == '"' || c == '<' || c == '>' || c == '&' || c == '\'' || char.IsControl(c))
					sb.Append("\" & ChrW(" + ((int)c).ToString() + ") & \"");
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		private static bool IsNumber(string s)
		{
			double d;
			// Returns false for null or for text that double.TryParse rejects under the invariant
			// culture with NumberStyles.Float; for example 12.5 and -3e2 pass, while 1,000 fails
			// because thousands separators are not allowed.
			return s != null && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the presence of FromXml selects the XML path; its value is never read.
			if(Request.Params["FromXml"]==null)
				InitChar();
			else
				InitCharFromXml();
		}

		private void InitChar()
		{
			// 图型报表生成

			ChartReport.DataConvert myDataConvert = new ChartReport.DataConvert();

			//控件显示宽度和高度
			int iWidth = 480;           //图表容器宽度
			int iHeight = 360;          //图表容器高度

			// Each integer setting keeps its default only when the parameter is absent; a present
			// value that is not an integer makes int.Parse throw.
			if(Request.Params["RptWidth"]!=null)
				iWidth = int.Parse(Request.Params["RptWidth"].ToString());
			if(Request.Params["RptHeight"]!=null)
				iHeight= int.Parse(Request.Params["RptHeight"].ToString());


			//设置报表的标题、X，Y轴的标题
			string sTitle=null, sTitleX=null, sTitleY=null;
			// Titles are escaped now because they are later placed between double quotes in the
			// generated VBScript; a title left null means its title block is not emitted at all.
			if(Request.Params["ChartTitle"]!=null)
				sTitle = VbsText(Request.Params["ChartTitle"].ToString());
			if(Request.Params["XTitle"]!=null)
				sTitleX = VbsText(Request.Params["XTitle"].ToString());
			if(Request.Params["YTitle"]!=null)
				sTitleY = VbsText(Request.Params["YTitle"].ToString());


			//设置第一系列值对应的图形格式
			int kind = 1;
			// Sharpe selects the chart type in the switch below; the default 1 falls to the
			// clustered column case.
			if(Request.Params["Sharpe"]!=null)
				kind = int.Parse(Request.Params["Sharpe"].ToString());

			//数据标签显示方式
			int iDisplayLable = 0;
			// DisplayLable 1 or 2 adds per-series data labels; any other value adds none.
			if(Request.Params["DisplayLable"]!=null)
				iDisplayLable = int.Parse(Request.Params["DisplayLable"].ToString());

			//数据标签中百分比和值的显示方式
			int iDisplayValue2Percent = 0;
			// DisplayValue2Percent chooses which label parts appear and only matters when
			// DisplayLable is 1 or 2.
			if(Request.Params["DisplayValue2Percent"]!=null)
				iDisplayValue2Percent = int.Parse(Request.Params["DisplayValue2Percent"].ToString());

			//为3时设置三维图形的投影方式和拉伸角度
			int dExtrudeAngle = 0;
			// Only the value 3 triggers the orthographic 3D settings emitted later.
			if(Request.Params["SetExtrudeAngle"]!=null)
				dExtrudeAngle = int.Parse(Request.Params["SetExtrudeAngle"].ToString());
	
			///////////////////////////////////////////////////////////////
			//限制以下参数格式必须为：源参数个数,参数1,参数2,......
			//例如：产品种类为 ",123,456," 编码成 "2,123,456"
			///////////////////////////////////////////////////////////////

			//获取产品种类
			string[] seriesName=null;

			if(Request.Params["RptSeriesName"] !=null)
			{
				string sourcePara = Request.Params["RptSeriesName"].ToString();
				// The code treats element 0 of the result as the item count and elements 1 onward
				// as the series names; a null result is reported as invalid input.
				seriesName= myDataConvert.rConvertString2Arrary(sourcePara,",");

				if(seriesName == null) {
					Response.Write("<script language = 'javascript'>alert('传入的产品种类信息无效！');</script>");
					return;
				}

				// Element 0 is not escaped because it is parsed as an integer and used as an array
				// bound rather than shown as text.
				for(int n=1;n<seriesName.Length;n++)
					seriesName[n] = VbsText(seriesName[n]);

			}
			else {
				// Every failure path writes an alert script and returns, so no chart markup is
				// produced and Response.End is not reached.
				Response.Write("<script language = 'javascript'>alert('没有传入产品种类信息！');</script>");
				return;
			}


			//获取统计分类名称
			string[] categories=null;
			if(Request.Params["RptCategories"]!=null) {

				string sourcePara = Request.Params["RptCategories"].ToString();
				categories= myDataConvert.rConvertString2Arrary(sourcePara,",");

				// The category count must pass IsNumber because it is written directly into a
				// VBScript Dim bound.
				if(categories == null || !IsNumber(categories[0])) {
					Response.Write("<script language = 'javascript'>alert('传入的统计分类信息(X轴信息)无效！');</script>");
					return;
				}

				for(int n=1;n<categories.Length;n++)
					categories[n] = VbsText(categories[n]);

			}
			else {
				Response.Write("<script language = 'javascript'>alert('没有传入统计分类信息(X轴信息)！');</script>");
				return;
			}


			//获取产品种类的统计结果
			int iSeriesNum = int.Parse(seriesName[0]);
			int i,j;

			// One slot per series; a slot stays null when its value list is missing, and every
			// later loop skips null slots.
			string[][] rsValue= new string[iSeriesNum][];

			string[] sTempValueList=null;

			//先将数组赋空值


			for(i=0;i<iSeriesNum;i++)
				rsValue[i]=null;

			if(Request.Params["RptValues"]!=null)
			{
				// Prefixing the series count and a semicolon puts RptValues into the same
				// count-first form, so entry i of the split result is the value list for series
				// i-1, itself a count-first comma list such as 3,10,20,30.
				string sourcePara = seriesName[0] +";" + Request.Params["RptValues"].ToString();

				sTempValueList = myDataConvert.rConvertString2Arrary(sourcePara,";");

				try {
					// Reads entries 1 through the count; the first null or empty entry stops the
					// loop and leaves the remaining slots null, while too few entries throw, and
					// the catch turns that into the invalid-values alert.
					for(i=1;i<=iSeriesNum;i++) {
						if(sTempValueList[i]==null || sTempValueList[i].Length==0) {
							break;
						}
						j = i-1;
						rsValue[j]= myDataConvert.rConvertString2Arrary(sTempValueList[i],",");
					}
				}
				catch(Exception) {
					Response.Write("<script language = 'javascript'>alert('传入产品种类的分类统计值信息(Y轴信息)无效！');</script>");
					return;
				}

				// The first series must yield a non-empty array.
				if(rsValue[0].Length ==0) {
					Response.Write("<script language = 'javascript'>alert('传入产品种类的分类统计值信息(Y轴信息)无效！');</script>");
					return;
				}

				for(i=0;i<iSeriesNum;i++) {
					if(rsValue[i] == null) continue;
					for(j=0;j<rsValue[i].Length;j++) {
						// Every element, including each list's leading count, must be numeric
						// because the values are written into the script as unquoted literals.
						if(!IsNumber(rsValue[i][j])) {
							Response.Write("<script language = 'javascript'>alert('传入产品种类的分类统计值信息(Y轴信息)无效！');</script>");
							return;
						}
					}
				}

			}
			else {
				Response.Write("<script language = 'javascript'>alert('没有传入产品种类的分类统计值信息(Y轴信息)！');</script>");
				return;
			}


			string strSC="<html>\n";

			// The chart is an ActiveX object with id ChartSpace1, sized from iWidth and iHeight;
			// the VBScript below addresses it by that id.
			strSC += "<object id=ChartSpace1 classid=CLSID:0002E556-0000-0000-C000-000000000046 style=\"width:"+iWidth.ToString()+";height:"+iHeight.ToString()+"\"></object>\n";
		
			strSC += "<script language=vbs>\n" ;
			// All chart setup runs inside Window_OnLoad, so it executes in the browser when the
			// page loads, not on the server.
			strSC += "Sub Window_OnLoad()\n";

			//分配统计种类数组，存放产品种类、统计分类
			strSC += "\tDim asSeriesNames(" + seriesName[0] + ")\n";
			// Dim with bound n allows indices 0 through n; for a series list 2,A,B this declares
			// asSeriesNames(2), and the loop below assigns indices 0 and 1.
			strSC += "\tDim asCategories(" + categories[0] + ")\n";

			//分配统计种类的统计结果
			for (j=0;j<iSeriesNum;j++)
				if(rsValue[j] != null ) 
					strSC += "\tDim aiValues" + j.ToString() + "("+ (rsValue[j])[0] + ")\n";
		
			//分配图形对象
			strSC += "\tDim axCategoryAxis\n";
			strSC += "\tDim axValueAxis\n";
			strSC += "\tDim chConstants\n";
			strSC += "\tDim chtNewChart\n";		////添加一个新的图形

		
			//从源参数中获得用户统计条件对应的对象
			//从源参数中提取产品种类，放入产品种类数组，作为关键参数从数组元素1开始
			for(i=1;i<seriesName.Length;i++)
			{
				int k = i-1;
				// Shifts each name down one index so that element 1 of the parsed list lands at
				// VBScript index 0; because of VbsText, any quote inside a name is produced by
				// ChrW instead of ending the literal.
				strSC += "\tasSeriesNames(" + k.ToString() + ") = \"" + seriesName[i] + "\"\n";			
			}

			//从源参数中提取统计分类，放入统计分类数组，作为关键参数从数组元素1开始
			for(i=1;i<categories.Length;i++)
			{
				int k = i-1;
				// Same shift for categories: a list 3,Jan,Feb,Mar fills asCategories(0) through
				// asCategories(2).
				strSC += "\tasCategories(" + k.ToString() + ") = \"" + categories[i] + "\"\n";
			}


            
			//从源参数中获得用户统计结果
			//从源参数中提取产品种类统计结果，放入到产品种类结果统计数组，作为关键参数从数组元素1开始
			for (i=0;i<iSeriesNum;i++)
				if(rsValue[i] != null) {

					for(j=1;j<(rsValue[i]).Length;j++) {
						int k = j-1;
						// Values are written without quotes; for series 0 with list 3,10,20,30
						// this emits aiValues0(0) = 10, aiValues0(1) = 20 and aiValues0(2) = 30.
						strSC += "\taiValues" + i.ToString() + "(" + k.ToString() + ") = " + rsValue[i][j] + "\n";
					}
				}
	
	
			strSC += "\tSet chConstants = ChartSpace1.Constants\n";
			strSC += "\t' Add a new chart to Chartspace1.\n";
			// Charts.Add creates the chart, and later lines reach it both as chtNewChart and as
			// ChartSpace1.Charts(0).
			strSC += "\tSet chtNewChart = ChartSpace1.Charts.Add\n";        
		
			strSC += "\t' Specify that the chart is a column chart\n";

		

			// Maps kind to a chart type constant; 11, the default 1 and any unlisted value all
			// give a clustered 2D column chart.
			switch(kind)
			{
				case 2:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypePieExploded3D\n";
					break;
				case 3:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypeLine\n";
					break;
				case 4:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypeSmoothLine\n";
					break;
				case 5:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypeAreaStacked100\n";
					break;
				case 6:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypeBarClustered\n";
					break;
				case 7:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypeRadarLine\n";
					break;
				case 8:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypeColumnStacked3D\n";		
					break;
				case 9:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypeColumnStacked\n";		
					break;
				case 10:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypeColumnClustered3D\n";		
					break;
				case 11:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypeColumnClustered\n";		
					break;
				//defult 表示图以2D柱型图来显示，默认值为11
				default:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypeColumnClustered\n";		
					break;
			} 


			// Sets orthographic projection, extrude angle 65, inclination and rotation 10, and
			// zero wall and floor thickness on Charts(0), regardless of the chart type chosen
			// above.
			if(dExtrudeAngle ==3 )
			{
				strSC +="\tSet chConstants = Chartspace1.Constants \n";
				strSC +="\tSet cht3DColumn = ChartSpace1.Charts(0) \n";
				strSC +="\tcht3DColumn.ProjectionMode = chConstants.chProjectionModeOrthographic \n";
				strSC +="\tcht3DColumn.ExtrudeAngle = 65 \n";
				strSC +="\tcht3DColumn.Inclination = 10\n";
				strSC +="\tcht3DColumn.Rotation = 10 \n";
				strSC +="\tSet paPlotArea = cht3DColumn.PlotArea \n";
				strSC +="\tpaPlotArea.BackWall.Thickness=0 \n";
				strSC +="\tpaPlotArea.SideWall.Thickness=0 \n";
				strSC +="\tpaPlotArea.Floor.Thickness=0 \n";

			} 


			//设置报表的标题、X，Y轴的标题

			if (sTitle != null) {
				// Emitted after the chart type is set; the escaped title goes inside a VBScript
				// string literal.
				strSC += "\tchtNewChart.HasTitle = True\n";
				strSC += "\tchtNewChart.Title.Font = \"宋体\"\n";
				strSC += "\tchtNewChart.Title.Font.Size = 14\n";
				strSC += "\tchtNewChart.Title.Font.Bold = True\n";
				strSC += "\tchtNewChart.Title.Caption = \"" + sTitle + "\"\n";
			}

			// Axis titles are skipped for kind 2, the exploded 3D pie, so Axes(0) and Axes(1) are
			// never touched for that type.
			if (kind !=2)
			{

				if(sTitleX != null) {
					// Axes(0) is used as the category (X) axis and Axes(1) as the value (Y) axis.
					strSC += "\tSet axCategoryAxis = chtNewChart.Axes(0)\n";
					strSC += "\taxCategoryAxis.HasTitle = True\n";
					strSC += "\taxCategoryAxis.Title.Font = \"宋体\"\n";
					strSC += "\taxCategoryAxis.Title.Font.Size = 12\n";
					strSC += "\taxCategoryAxis.Title.Font.Bold = True\n";
					strSC += "\taxCategoryAxis.Title.Caption = \"" + sTitleX + "\"\n";
					strSC += "\taxCategoryAxis.Font = \"Tahoma\"\n";
					strSC += "\taxCategoryAxis.Font.Size = 8\n";
					strSC += "\taxCategoryAxis.Font.Bold = True\n";
				}

				if(sTitleY != null) {
					strSC += "\tSet axValueAxis = chtNewChart.Axes(1)\n";
					strSC += "\taxValueAxis.HasTitle = True\n";
					strSC += "\taxValueAxis.Title.Font = \"宋体\"\n";
					strSC += "\taxValueAxis.Title.Font.Size = 12\n";
					strSC += "\taxValueAxis.Title.Font.Bold = True\n";
					strSC += "\taxValueAxis.Title.Caption = \"" + sTitleY + "\"\n";
					strSC += "\taxValueAxis.Font = \"Tahoma\"\n";
					strSC += "\taxValueAxis.Font.Size = 8\n";
					strSC += "\taxValueAxis.Font.Bold = True\n";
				}
			}

			strSC += "\t' Bind the chart to the arrays.\n";
			// Series names and categories are bound first as literal arrays, and only then are
			// values attached per series.
			strSC += "\tchtNewChart.SetData chConstants.chDimSeriesNames, chConstants.chDataLiteral, asSeriesNames\n";
			strSC += "\tchtNewChart.SetData chConstants.chDimCategories, chConstants.chDataLiteral, asCategories\n";

			// The index j matches both the aiValues Dim above and SeriesCollection(j), so series
			// order follows the order of the value lists; a null series gets no values bound.
			for (j=0;j<iSeriesNum;j++)
				if(rsValue[j] != null ) 
					strSC += "\tchtNewChart.SeriesCollection("+ j.ToString() +").SetData chConstants.chDimValues, chConstants.chDataLiteral, aiValues" + j.ToString() + "\n";

			// The legend is turned on for every chart type.
			strSC += "\tChartSpace1.Charts(0).HasLegend = True \n";

			//是否显示每个shape(图形元素)的权值，转换为其占有总值的百分比
			if(iDisplayLable ==1)
			{
				// This loop runs once per listed series name, so the label index k follows the
				// name list rather than iSeriesNum or the null checks on rsValue.
				for (i=1;i<seriesName.Length;i++)
				{
					int k = i-1;
					strSC +="\tSet serSeries1 = ChartSpace1.Charts(0).SeriesCollection(" + k.ToString() + ") \n";
					strSC +="\tSet dlSeries1Labels = serSeries1.DataLabelsCollection.Add \n";
					strSC +="\tdlSeries1Labels.HasCategoryName = True \n";
					strSC +="\tdlSeries1Labels.HasSeriesName = False \n";

					// Label parts by DisplayValue2Percent: 1 shows percentage, 2 value, 3 both, 4
					// percentage without the category name, and any other value shows nothing;
					// options 1 to 3 keep the category name on.
					if(iDisplayValue2Percent ==1) {
					
						strSC +="\tdlSeries1Labels.HasCategoryName = True \n";
						strSC +="\tdlSeries1Labels.HasSeriesName = False \n";
						strSC +="\tdlSeries1Labels.HasPercentage = True \n";
						strSC +="\tdlSeries1Labels.HasValue = False \n";
					
					}
					else if(iDisplayValue2Percent ==2) {

						strSC +="\tdlSeries1Labels.HasCategoryName = True \n";
						strSC +="\tdlSeries1Labels.HasSeriesName = False \n";
						strSC +="\tdlSeries1Labels.HasPercentage = False \n";
						strSC +="\tdlSeries1Labels.HasValue = True \n";                    
					}
					else if(iDisplayValue2Percent ==3) {

						strSC +="\tdlSeries1Labels.HasCategoryName = True \n";
						strSC +="\tdlSeries1Labels.HasSeriesName = False \n";
						strSC +="\tdlSeries1Labels.HasPercentage = True \n";
						strSC +="\tdlSeries1Labels.HasValue = True \n";                    
					}
					else if(iDisplayValue2Percent ==4)
					{
						strSC +="\tdlSeries1Labels.HasCategoryName = False \n";
						strSC +="\tdlSeries1Labels.HasSeriesName = False \n";
						strSC +="\tdlSeries1Labels.HasPercentage = True \n";
						strSC +="\tdlSeries1Labels.HasValue = False \n";                    
					}
					else {

						strSC +="\tdlSeries1Labels.HasCategoryName = False \n";
						strSC +="\tdlSeries1Labels.HasSeriesName = False \n";
						strSC +="\tdlSeries1Labels.HasPercentage = False \n";
						strSC +="\tdlSeries1Labels.HasValue = False \n";                    
					}


					// A space separates the label parts when more than one is shown.
					strSC +="\tdlSeries1Labels.Separator=\" \" \n";
				}

			}

			//是否显示每个shape(图形元素)的权值
			else if (iDisplayLable ==2) {

				// Same modes as DisplayLable 1, except options 1 to 3 show the series name instead
				// of the category name; option 4 and the fallback match the other branch.
				for (i=1;i<seriesName.Length;i++)
				{
					int k = i-1;
					strSC +="\tSet serSeries1 = ChartSpace1.Charts(0).SeriesCollection(" + k.ToString() + ") \n";
					strSC +="\tSet dlSeries1Labels = serSeries1.DataLabelsCollection.Add \n";
				
					if(iDisplayValue2Percent ==1) {
					
						strSC +="\tdlSeries1Labels.HasCategoryName = False \n";
						strSC +="\tdlSeries1Labels.HasSeriesName = True \n";
						strSC +="\tdlSeries1Labels.HasPercentage = True \n";
						strSC +="\tdlSeries1Labels.HasValue = False \n";
					
					}
					else if(iDisplayValue2Percent ==2) {

						strSC +="\tdlSeries1Labels.HasCategoryName = False \n";
						strSC +="\tdlSeries1Labels.HasSeriesName = True \n";
						strSC +="\tdlSeries1Labels.HasPercentage = False \n";
						strSC +="\tdlSeries1Labels.HasValue = True \n";                    
					}
					else if(iDisplayValue2Percent ==3) {

						strSC +="\tdlSeries1Labels.HasCategoryName = False \n";
						strSC +="\tdlSeries1Labels.HasSeriesName = True \n";
						strSC +="\tdlSeries1Labels.HasPercentage = True \n";
						strSC +="\tdlSeries1Labels.HasValue = True \n";                    
					}
					else if(iDisplayValue2Percent ==4)
					{
						strSC +="\tdlSeries1Labels.HasCategoryName = False \n";
						strSC +="\tdlSeries1Labels.HasSeriesName = False \n";
						strSC +="\tdlSeries1Labels.HasPercentage = True \n";
						strSC +="\tdlSeries1Labels.HasValue = False \n";                    
					}
					else {

						strSC +="\tdlSeries1Labels.HasCategoryName = False \n";
						strSC +="\tdlSeries1Labels.HasSeriesName = False \n";
						strSC +="\tdlSeries1Labels.HasPercentage = False \n";
						strSC +="\tdlSeries1Labels.HasValue = False \n";                    
					}

					strSC +="\tdlSeries1Labels.Separator=\" \" \n";
					
				}

				
			}


			// Closing the Sub, script and html elements completes the document before it is
			// written.
			strSC += "End Sub\n";
			strSC += "</script>\n";


			// After this the document is written in one call, and Response.End stops page
			// processing so nothing else is appended after the generated html.
			strSC += "</html>\n";

			//写入页面
			Response.Write(strSC);			
			//结束响应
			Response.End();			
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load to the Load event before base.OnInit runs;
		/// without it, neither chart path would execute.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		//-----------------------------------------------------------
		//	以下为从XML中读取生成图表的入口
		//-----------------------------------------------------------
		private void InitCharFromXml()
		{
			//获取UserID
			int UserID = 0;
			// Any failure to read or parse nUserID from the session is swallowed and leaves UserID
			// at 0.
			try
			{
				UserID = int.Parse(Session["nUserID"].ToString());
			}
			catch{}
			// Without a user id the method returns without writing anything, unlike the
			// input-error paths below, which write an alert.
			if(UserID == 0) return;	//若UserID==0，返回
			//装入用户XML配置文件
			System.Xml.XmlDocument reportDocument = new System.Xml.XmlDocument();
			// Each user's settings live in a file named after the numeric id, two directories
			// above this page; XmlDocument.Load throws if the file is missing or not well-formed.
			reportDocument.Load( Server.MapPath("../../"+UserID+".xml") );
			string strXPath = "//ReportChart";

			//如果传输了相应的代码，筛选节点代码
			if(Request.Params["XmlReportID"]!=null)
			{
				// With XmlReportID, the first ReportChart whose XmlReportID attribute equals the
				// value is chosen; without it, the first ReportChart in document order is chosen.
				strXPath = strXPath + "[@XmlReportID=\""+Request.Params["XmlReportID"].ToString()+"\"]";
			}
			//获得XML节点数据
			System.Xml.XmlNode rootNode = reportDocument.SelectSingleNode(strXPath);
			// A missing node ends the request silently.
			if(rootNode == null) return;
			//打开XML文档生成报表代码

			// 图型报表生成

			ChartReport.DataConvert myDataConvert = new ChartReport.DataConvert();

			//控件显示宽度和高度
			int iWidth = 480;           //图表容器宽度
			int iHeight = 360;          //图表容器高度
			// From here each setting comes from the inner text of a child element of the selected
			// node, with the same defaults and checks as InitChar; an absent element keeps the
			// default, while a present non-integer element makes int.Parse throw.
			if(rootNode.SelectSingleNode("RptWidth") != null)
			{
				iWidth = int.Parse(rootNode.SelectSingleNode("RptWidth").InnerText);
			}
			if(rootNode.SelectSingleNode("RptHeight") != null)
			{
				iHeight= int.Parse(rootNode.SelectSingleNode("RptHeight").InnerText);
			}



			//设置报表的标题、X，Y轴的标题
			string sTitle=null, sTitleX=null, sTitleY=null;
			// Titles are escaped with VbsText exactly as on the request path.
			if(rootNode.SelectSingleNode("ChartTitle") != null)
			{
				sTitle	= VbsText(rootNode.SelectSingleNode("ChartTitle").InnerText);
			}

			if(rootNode.SelectSingleNode("XTitle") != null)
			{
				sTitleX = VbsText(rootNode.SelectSingleNode("XTitle").InnerText);
			}

			if(rootNode.SelectSingleNode("YTitle") != null)
			{
				sTitleY = VbsText(rootNode.SelectSingleNode("YTitle").InnerText);
			}

	
			//设置第一系列值对应的图形格式
			int kind = 1;
			if(rootNode.SelectSingleNode("Sharpe") != null)
			{
				kind = int.Parse(rootNode.SelectSingleNode("Sharpe").InnerText);
			}
	

			//数据标签显示方式
			int iDisplayLable = 0;
			if(rootNode.SelectSingleNode("DisplayLable") != null)
			{
				iDisplayLable = int.Parse(rootNode.SelectSingleNode("DisplayLable").InnerText);
			}
			

			//数据标签中百分比和值的显示方式
			int iDisplayValue2Percent = 0;
			if(rootNode.SelectSingleNode("DisplayValue2Percent") != null)
			{
				iDisplayValue2Percent = int.Parse(rootNode.SelectSingleNode("DisplayValue2Percent").InnerText);
			}
			


			//为3时设置三维图形的投影方式和拉伸角度
			int dExtrudeAngle = 0;
			if(rootNode.SelectSingleNode("SetExtrudeAngle") != null)
			{
				dExtrudeAngle = int.Parse(rootNode.SelectSingleNode("SetExtrudeAngle").InnerText);
			}
			

			///////////////////////////////////////////////////////////////
			//限制以下参数格式必须为：源参数个数,参数1,参数2,......
			//例如：产品种类为 ",123,456," 编码成 "2,123,456"
			///////////////////////////////////////////////////////////////

			//获取产品种类
			string[] seriesName=null;
			// RptSeriesName text uses the same count-first comma form as the request parameter.
			if(rootNode.SelectSingleNode("RptSeriesName") != null)
			{
				string sourcePara = rootNode.SelectSingleNode("RptSeriesName").InnerText;
				seriesName= myDataConvert.rConvertString2Arrary(sourcePara,",");

				if(seriesName == null) {
					Response.Write("<script language = 'javascript'>alert('传入的产品种类信息无效！');</script>");
					return;
				}

				for(int n=1;n<seriesName.Length;n++)
					seriesName[n] = VbsText(seriesName[n]);

			}
			else {
				Response.Write("<script language = 'javascript'>alert('没有传入产品种类信息！');</script>");
				return;
			}


			//获取统计分类名称
			string[] categories=null;
			if(rootNode.SelectSingleNode("RptCategories")!=null) {

				string sourcePara = rootNode.SelectSingleNode("RptCategories").InnerText;
				categories= myDataConvert.rConvertString2Arrary(sourcePara,",");

				// As on the request path, the category count must be numeric because it becomes a
				// Dim bound.
				if(categories == null || !IsNumber(categories[0])) {
					Response.Write("<script language = 'javascript'>alert('传入的统计分类信息(X轴信息)无效！');</script>");
					return;
				}

				for(int n=1;n<categories.Length;n++)
					categories[n] = VbsText(categories[n]);

			}
			else {
				Response.Write("<script language = 'javascript'>alert('没有传入统计分类信息(X轴信息)！');</script>");
				return;
			}


			//获取产品种类的统计结果
			int iSeriesNum = int.Parse(seriesName[0]);
			int i,j;

			string[][] rsValue= new string[iSeriesNum][];

			string[] sTempValueList=null;

			//先将数组赋空值


			for(i=0;i<iSeriesNum;i++)
				rsValue[i]=null;

			if(rootNode.SelectSingleNode("RptValues")!=null)
			{
				// The value lists are prefixed with the series count, just as InitChar does, so
				// entry i belongs to series i-1.
				string sourcePara = seriesName[0] +";" + rootNode.SelectSingleNode("RptValues").InnerText;

				sTempValueList = myDataConvert.rConvertString2Arrary(sourcePara,";");

				try {
					// An empty entry stops reading, and a list shorter than the count throws into
					// the alert below.
					for(i=1;i<=iSeriesNum;i++) {
						if(sTempValueList[i]==null || sTempValueList[i].Length==0) {
							break;
						}
						j = i-1;
						rsValue[j]= myDataConvert.rConvertString2Arrary(sTempValueList[i],",");
					}
				}
				catch(Exception) {
					Response.Write("<script language = 'javascript'>alert('传入产品种类的分类统计值信息(Y轴信息)无效！');</script>");
					return;
				}

				if(rsValue[0].Length ==0) {
					Response.Write("<script language = 'javascript'>alert('传入产品种类的分类统计值信息(Y轴信息)无效！');</script>");
					return;
				}

				for(i=0;i<iSeriesNum;i++) {
					if(rsValue[i] == null) continue;
					for(j=0;j<rsValue[i].Length;j++) {
						// Every value must be numeric because it becomes a bare VBScript literal.
						if(!IsNumber(rsValue[i][j])) {
							Response.Write("<script language = 'javascript'>alert('传入产品种类的分类统计值信息(Y轴信息)无效！');</script>");
							return;
						}
					}
				}

			}
			else {
				Response.Write("<script language = 'javascript'>alert('没有传入产品种类的分类统计值信息(Y轴信息)！');</script>");
				return;
			}


			string strSC="<html>\n";

			// From here the generated markup and script are identical to InitChar's for the same
			// inputs.
			strSC += "<object id=ChartSpace1 classid=CLSID:0002E556-0000-0000-C000-000000000046 style=\"width:"+iWidth.ToString()+";height:"+iHeight.ToString()+"\"></object>\n";
		
			strSC += "<script language=vbs>\n" ;
			strSC += "Sub Window_OnLoad()\n";

			//分配统计种类数组，存放产品种类、统计分类
			strSC += "\tDim asSeriesNames(" + seriesName[0] + ")\n";
			strSC += "\tDim asCategories(" + categories[0] + ")\n";

			//分配统计种类的统计结果
			for (j=0;j<iSeriesNum;j++)
				if(rsValue[j] != null ) 
					strSC += "\tDim aiValues" + j.ToString() + "("+ (rsValue[j])[0] + ")\n";
		
			//分配图形对象
			strSC += "\tDim axCategoryAxis\n";
			strSC += "\tDim axValueAxis\n";
			strSC += "\tDim chConstants\n";
			strSC += "\tDim chtNewChart\n";		////添加一个新的图形

		
			//从源参数中获得用户统计条件对应的对象
			//从源参数中提取产品种类，放入产品种类数组，作为关键参数从数组元素1开始
			for(i=1;i<seriesName.Length;i++)
			{
				int k = i-1;
				strSC += "\tasSeriesNames(" + k.ToString() + ") = \"" + seriesName[i] + "\"\n";			
			}

			//从源参数中提取统计分类，放入统计分类数组，作为关键参数从数组元素1开始
			for(i=1;i<categories.Length;i++)
			{
				int k = i-1;
				strSC += "\tasCategories(" + k.ToString() + ") = \"" + categories[i] + "\"\n";
			}


            
			//从源参数中获得用户统计结果
			//从源参数中提取产品种类统计结果，放入到产品种类结果统计数组，作为关键参数从数组元素1开始
			for (i=0;i<iSeriesNum;i++)
				if(rsValue[i] != null) {

					for(j=1;j<(rsValue[i]).Length;j++) {
						int k = j-1;
						// Writes series values as unquoted numbers, shifting each index down by
						// one.
						strSC += "\taiValues" + i.ToString() + "(" + k.ToString() + ") = " + rsValue[i][j] + "\n";
					}
				}
	
	
			strSC += "\tSet chConstants = ChartSpace1.Constants\n";
			strSC += "\t' Add a new chart to Chartspace1.\n";
			strSC += "\tSet chtNewChart = ChartSpace1.Charts.Add\n";        
		
			strSC += "\t' Specify that the chart is a column chart\n";

		

			// Same type mapping as InitChar: unlisted values give clustered columns.
			switch(kind)
			{
				case 2:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypePieExploded3D\n";
					break;
				case 3:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypeLine\n";
					break;
				case 4:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypeSmoothLine\n";
					break;
				case 5:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypeAreaStacked100\n";
					break;
				case 6:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypeBarClustered\n";
					break;
				case 7:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypeRadarLine\n";
					break;
				case 8:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypeColumnStacked3D\n";		
					break;
				case 9:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypeColumnStacked\n";		
					break;
				case 10:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypeColumnClustered3D\n";		
					break;
				case 11:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypeColumnClustered\n";		
					break;
				//defult 表示图以2D柱型图来显示，默认值为11
				default:
					strSC += "\tchtNewChart.Type = chConstants.chChartTypeColumnClustered\n";		
					break;
			} 


			// The orthographic 3D settings apply only when SetExtrudeAngle is 3.
			if(dExtrudeAngle ==3 )
			{
				strSC +="\tSet chConstants = Chartspace1.Constants \n";
				strSC +="\tSet cht3DColumn = ChartSpace1.Charts(0) \n";
				strSC +="\tcht3DColumn.ProjectionMode = chConstants.chProjectionModeOrthographic \n";
				strSC +="\tcht3DColumn.ExtrudeAngle = 65 \n";
				strSC +="\tcht3DColumn.Inclination = 10\n";
				strSC +="\tcht3DColumn.Rotation = 10 \n";
				strSC +="\tSet paPlotArea = cht3DColumn.PlotArea \n";
				strSC +="\tpaPlotArea.BackWall.Thickness=0 \n";
				strSC +="\tpaPlotArea.SideWall.Thickness=0 \n";
				strSC +="\tpaPlotArea.Floor.Thickness=0 \n";

			} 


			//设置报表的标题、X，Y轴的标题

			if (sTitle != null) {
				strSC += "\tchtNewChart.HasTitle = True\n";
				strSC += "\tchtNewChart.Title.Font = \"宋体\"\n";
				strSC += "\tchtNewChart.Title.Font.Size = 14\n";
				strSC += "\tchtNewChart.Title.Font.Bold = True\n";
				strSC += "\tchtNewChart.Title.Caption = \"" + sTitle + "\"\n";
			}

			// Pie charts (kind 2) get no axis titles.
			if (kind !=2)
			{

				if(sTitleX != null) {
					strSC += "\tSet axCategoryAxis = chtNewChart.Axes(0)\n";
					strSC += "\taxCategoryAxis.HasTitle = True\n";
					strSC += "\taxCategoryAxis.Title.Font = \"宋体\"\n";
					strSC += "\taxCategoryAxis.Title.Font.Size = 12\n";
					strSC += "\taxCategoryAxis.Title.Font.Bold = True\n";
					strSC += "\taxCategoryAxis.Title.Caption = \"" + sTitleX + "\"\n";
					strSC += "\taxCategoryAxis.Font = \"Tahoma\"\n";
					strSC += "\taxCategoryAxis.Font.Size = 8\n";
					strSC += "\taxCategoryAxis.Font.Bold = True\n";
				}

				if(sTitleY != null) {
					strSC += "\tSet axValueAxis = chtNewChart.Axes(1)\n";
					strSC += "\taxValueAxis.HasTitle = True\n";
					strSC += "\taxValueAxis.Title.Font = \"宋体\"\n";
					strSC += "\taxValueAxis.Title.Font.Size = 12\n";
					strSC += "\taxValueAxis.Title.Font.Bold = True\n";
					strSC += "\taxValueAxis.Title.Caption = \"" + sTitleY + "\"\n";
					strSC += "\taxValueAxis.Font = \"Tahoma\"\n";
					strSC += "\taxValueAxis.Font.Size = 8\n";
					strSC += "\taxValueAxis.Font.Bold = True\n";
				}
			}

			strSC += "\t' Bind the chart to the arrays.\n";
			// Binding order matches InitChar: names, then categories, then each non-null series'
			// values.
			strSC += "\tchtNewChart.SetData chConstants.chDimSeriesNames, chConstants.chDataLiteral, asSeriesNames\n";
			strSC += "\tchtNewChart.SetData chConstants.chDimCategories, chConstants.chDataLiteral, asCategories\n";

			for (j=0;j<iSeriesNum;j++)
				if(rsValue[j] != null ) 
					strSC += "\tchtNewChart.SeriesCollection("+ j.ToString() +").SetData chConstants.chDimValues, chConstants.chDataLiteral, aiValues" + j.ToString() + "\n";

			strSC += "\tChartSpace1.Charts(0).HasLegend = True \n";

			//是否显示每个shape(图形元素)的权值，转换为其占有总值的百分比
			if(iDisplayLable ==1)
			{
				// The label loop runs once per listed series name.
				for (i=1;i<seriesName.Length;i++)
				{
					int k = i-1;
					strSC +="\tSet serSeries1 = ChartSpace1.Charts(0).SeriesCollection(" + k.ToString() + ") \n";
					strSC +="\tSet dlSeries1Labels = serSeries1.DataLabelsCollection.Add \n";
					strSC +="\tdlSeries1Labels.HasCategoryName = True \n";
					strSC +="\tdlSeries1Labels.HasSeriesName = False \n";

					if(iDisplayValue2Percent ==1) {
					
						strSC +="\tdlSeries1Labels.HasCategoryName = True \n";
						strSC +="\tdlSeries1Labels.HasSeriesName = False \n";
						strSC +="\tdlSeries1Labels.HasPercentage = True \n";
						strSC +="\tdlSeries1Labels.HasValue = False \n";
					
					}
					else if(iDisplayValue2Percent ==2) {

						strSC +="\tdlSeries1Labels.HasCategoryName = True \n";
						strSC +="\tdlSeries1Labels.HasSeriesName = False \n";
						strSC +="\tdlSeries1Labels.HasPercentage = False \n";
						strSC +="\tdlSeries1Labels.HasValue = True \n";                    
					}
					else if(iDisplayValue2Percent ==3) {

						strSC +="\tdlSeries1Labels.HasCategoryName = True \n";
						strSC +="\tdlSeries1Labels.HasSeriesName = False \n";
						strSC +="\tdlSeries1Labels.HasPercentage = True \n";
						strSC +="\tdlSeries1Labels.HasValue = True \n";                    
					}
					else if(iDisplayValue2Percent ==4)
					{
						strSC +="\tdlSeries1Labels.HasCategoryName = False \n";
						strSC +="\tdlSeries1Labels.HasSeriesName = False \n";
						strSC +="\tdlSeries1Labels.HasPercentage = True \n";
						strSC +="\tdlSeries1Labels.HasValue = False \n";                    
					}
					else {

						strSC +="\tdlSeries1Labels.HasCategoryName = False \n";
						strSC +="\tdlSeries1Labels.HasSeriesName = False \n";
						strSC +="\tdlSeries1Labels.HasPercentage = False \n";
						strSC +="\tdlSeries1Labels.HasValue = False \n";                    
					}


					strSC +="\tdlSeries1Labels.Separator=\" \" \n";
				}

			}

			//是否显示每个shape(图形元素)的权值
			else if (iDisplayLable ==2) {

				// Series-name labels, as in InitChar's DisplayLable 2 branch.
				for (i=1;i<seriesName.Length;i++)
				{
					int k = i-1;
					strSC +="\tSet serSeries1 = ChartSpace1.Charts(0).SeriesCollection(" + k.ToString() + ") \n";
					strSC +="\tSet dlSeries1Labels = serSeries1.DataLabelsCollection.Add \n";
				
					if(iDisplayValue2Percent ==1) {
					
						strSC +="\tdlSeries1Labels.HasCategoryName = False \n";
						strSC +="\tdlSeries1Labels.HasSeriesName = True \n";
						strSC +="\tdlSeries1Labels.HasPercentage = True \n";
						strSC +="\tdlSeries1Labels.HasValue = False \n";
					
					}
					else if(iDisplayValue2Percent ==2) {

						strSC +="\tdlSeries1Labels.HasCategoryName = False \n";
						strSC +="\tdlSeries1Labels.HasSeriesName = True \n";
						strSC +="\tdlSeries1Labels.HasPercentage = False \n";
						strSC +="\tdlSeries1Labels.HasValue = True \n";                    
					}
					else if(iDisplayValue2Percent ==3) {

						strSC +="\tdlSeries1Labels.HasCategoryName = False \n";
						strSC +="\tdlSeries1Labels.HasSeriesName = True \n";
						strSC +="\tdlSeries1Labels.HasPercentage = True \n";
						strSC +="\tdlSeries1Labels.HasValue = True \n";                    
					}
					else if(iDisplayValue2Percent ==4)
					{
						strSC +="\tdlSeries1Labels.HasCategoryName = False \n";
						strSC +="\tdlSeries1Labels.HasSeriesName = False \n";
						strSC +="\tdlSeries1Labels.HasPercentage = True \n";
						strSC +="\tdlSeries1Labels.HasValue = False \n";                    
					}
					else {

						strSC +="\tdlSeries1Labels.HasCategoryName = False \n";
						strSC +="\tdlSeries1Labels.HasSeriesName = False \n";
						strSC +="\tdlSeries1Labels.HasPercentage = False \n";
						strSC +="\tdlSeries1Labels.HasValue = False \n";                    
					}

					strSC +="\tdlSeries1Labels.Separator=\" \" \n";
					
				}

				
			}


			// The document is completed, written and the response ended, as in InitChar.
			strSC += "End Sub\n";
			strSC += "</script>\n";


			strSC += "</html>\n";

			//写入页面
			Response.Write(strSC);			
			//结束响应
			Response.End();			
		}
	}
}
