/*
 * Builds a complete HTML page that draws a chart in the browser from request parameters, then ends
 * the response. Page_Load reads the size, titles and chart code, plus three list parameters.
 * DataConvert.rConvertString2Arrary turns each count-prefixed list into an array whose slot 0
 * holds the count text. The series names, categories and per-series values are then written as
 * literal VBScript arrays inside a WindowOnLoad sub, which creates a chart on the embedded
 * ChartSpace1 object and binds the arrays to it. Every caller-supplied text passes through
 * sVbsString or sVbsValue before it lands in the script, and a missing or unparseable list stops
 * the page with a JavaScript alert instead of a chart.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using System.Data.SqlClient;

namespace CALDETEC.Web.ChartReport
{
	/// <summary>
	/// DataConvert 用于数组、字符串类型之间的转换
	/// </summary>
	public class DataConvert
	{
		/// <summary>
		/// rConvertString2Arrary	--- 将传入的字符转为数组
		/// </summary>
		public string [] rConvertString2Arrary(string sInputString, string sListSeparator)
		{
			// Expects text made of a count, the separator, then the items. For example "3,A,B,C"
			// with "," gives ["3","A","B","C"]: slot 0 keeps the count text and the items fill
			// slots 1 to count.
			string [] sReturn;
			int nBeginPos,nIndex,nCount,nLength;
			string sValue = "0";

			// If there is no separator at all, or the count before it is not an integer, the
			// method returns null, and callers treat null as invalid input.
			nBeginPos = sInputString.IndexOf(sListSeparator);
			if(nBeginPos == -1)
				return null;
			sValue = sInputString.Substring(0,nBeginPos);
			
			try
			{
				nCount = int.Parse(sValue);
			}
			catch(Exception ex)
			{
				return null;
			}

			// The array is sized from the declared count, not from the items present, so surplus
			// items are dropped and missing ones stay null. For example "2,A,B,C" yields
			// ["2","A","B"] and "3,A,B" yields ["3","A","B",null].
			sReturn = new string [nCount + 1];		
		
			sReturn[0] = sValue;
		
			for(int i=0; i<nCount; i++)
			{
				// Each pass searches from just past the previous separator, because nBeginPos
				// always points at the separator before the current item.
				nIndex = sInputString.IndexOf(sListSeparator,nBeginPos+1);
				if(nIndex == -1)
				{
					// When no separator remains, the rest of the string is the last item and the
					// loop stops early.
					nLength = sInputString.Length - nBeginPos - 1;
					sReturn[i+1] = sInputString.Substring(nBeginPos+1, nLength);
					break;
				}
				else
				{
					nLength = nIndex - nBeginPos - 1;
					sReturn[i+1] = sInputString.Substring(nBeginPos+1, nLength);
					nBeginPos = nIndex;
				}
			}

			return sReturn;
		}

/// <summary>
/// sConvertArrary2String --- 将数组按要求转化为字符串（以分隔符的方式分开）
/// </summary>
		public string sConvertArrary2String(Object [] rInput, string sListSeparator, int nIncludeFlag)
		{
			// Works as the inverse of rConvertString2Arrary when nIncludeFlag is 1: ["A","B"] with
			// "," gives "2,A,B", while any other flag gives "A,B". Values go through
			// Convert.ToString, so null elements become empty items.
			string sReturn="";
			int nCount = rInput.Length;
			
			if(nIncludeFlag==1)
				sReturn = nCount.ToString() + sListSeparator;
			
			for(int i=0; i < nCount; i++)
				sReturn = sReturn + Convert.ToString(rInput[i]) + sListSeparator;

			// Every item is followed by a separator, so the final one is cut off here. With flag 1
			// and an empty array, "0," becomes "0".
			nCount = sReturn.Length-sListSeparator.Length;
			sReturn = sReturn.Substring(0,nCount);
			return sReturn;
		}
	}

	/// <summary>
	/// RptPlaneChart 报表平面图表打印类
	/// </summary>
	public class RptPlaneChart : System.Web.UI.Page
	{
		/// <summary>
		/// 将文本转为 VBScript 字符串常量
		/// </summary>
		private static string sVbsString(string sValue)
		{
			// Wraps the text in double quotes and doubles any embedded quote, which is how
			// VBScript writes a quote inside a literal; null gives the empty literal "".
			StringBuilder sb = new StringBuilder("\"");
			if(sValue != null)
			{
				foreach(char c in sValue)
				{
					// Control characters, angle brackets, the ampersand and the two Unicode line
					// and paragraph separators are never copied raw. They become ChrW(code) joined
					// with &, so a<b is emitted as "a" & ChrW(60) & "b", and the text can neither
					// end the literal early nor contain a closing script tag.
					if(c == '"')
						sb.Append("\"\"");
					else if(c < ' ' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
						sb.Append("\" & ChrW(").Append((int)c).Append(") & \"");
					else
						sb.Append(c);
				}
			}
			sb.Append('"');
			return sb.ToString();
		}

		/// <summary>
		/// 将数值文本转为 VBScript 表达式
		/// </summary>
		private static string sVbsValue(string sValue)
		{
			// Text that parses as a floating-point number under the invariant culture is emitted
			// bare so VBScript reads it as a number, so " 12.5 " becomes 12.5. Anything else,
			// including null, becomes a quoted literal through sVbsString. The Trim is needed
			// because NumberStyles.Float accepts surrounding spaces.
			double dValue;
			if(sValue != null && double.TryParse(sValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue))
				return sValue.Trim();
			return sVbsString(sValue);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			DataConvert myConv = new DataConvert();
			// These are the plot sizes used when RptWidth or RptHeight is absent; a value that is
			// present but not an integer throws from int.Parse.
			int nRptWidth = 480;
			int nRptHeight = 360;

			if(Request.Params["RptWidth"] != null)
				nRptWidth = int.Parse(Request.Params["RptWidth"].ToString());
			if(Request.Params["RptHeight"] != null)
				nRptHeight = int.Parse(Request.Params["RptHeight"].ToString());

			int nIndex,nIndex2,i;
			string sRptInputString = "";

			string sChartTitle = null;
			if(Request.Params["ChartTitle"] != null)
				sChartTitle = Request.Params["ChartTitle"].ToString();
			
			string sXTitle = null;
			string sYTitle = null;
			if(Request.Params["XTitle"] != null)
				sXTitle = Request.Params["XTitle"].ToString();
			if(Request.Params["YTitle"] != null)
				sYTitle = Request.Params["YTitle"].ToString();
			
			//= 图表的类型 : 1 => 列状(默认); 2 => 饼图
			int nChartSharpe = 1;
			// The chart code selects a type in the switch further down, and unknown codes fall
			// back to a clustered column chart.
			if(Request.Params["Sharpe"] != null)
				nChartSharpe = int.Parse(Request.Params["Sharpe"].ToString());
			
			string [] sRptSeriesNameList = null;
			if(Request.Params["RptSeriesName"] != null)
			{
				//= 取出报表中数据序列的标题
				sRptInputString = Request.Params["RptSeriesName"].ToString();
				// RptSeriesName is required, for example "2,Sales,Cost"; if it is missing or
				// malformed, an alert is written and the method returns without drawing.
				sRptSeriesNameList = myConv.rConvertString2Arrary(sRptInputString, ",");
				
				if(sRptSeriesNameList == null)
				{
					Response.Write("<script language = 'javascript'>alert('传入的产品种类信息无效！');</script>" );
					return;
				}
			}
			else
			{
				Response.Write("<script language = 'javascript'>alert('没有传入产品种类信息！');</script>" );
				return;
			}
			
			//= 取出报表中的分类标题
			string [] sRptCategoryList = null;
			if ( Request.Params["RptCategories"] != null )
			{
				//= 取出报表中数据序列的标题
				sRptInputString = Request.Params["RptCategories"].ToString();
				// RptCategories uses the same count-prefixed comma format and supplies the
				// category axis labels.
				sRptCategoryList = myConv.rConvertString2Arrary(sRptInputString, ",");
				
				if(sRptCategoryList == null)
				{
					Response.Write("<script language = 'javascript'>alert('传入的统计分类信息(X轴信息)无效！');</script>" );
					return;
				}
			}
			else
			{
				Response.Write("<script language = 'javascript'>alert('没有传入统计分类信息(X轴信息)！');</script>" );
				return;
			}

			//= 产品种类个数
			int nSeriesCoount = int.Parse(sRptSeriesNameList[0]);

			// There is one slot per declared series. A slot stays null when its value group is
			// absent, empty or malformed, and null series are skipped in all the script emitted
			// below.
			string [][] sRptDataList = new string[nSeriesCoount][];
			string[] sSplitString = null;

			for(nIndex=0;nIndex<nSeriesCoount;nIndex++)
				sRptDataList[nIndex] = null;

			//= 取出报表中的数据值	字段之间以;分开
			if ( Request.Params["RptValues"] != null )
			{
				//= 取出报表中的数据
				sRptInputString = sRptSeriesNameList[0] + ";" + Request.Params["RptValues"].ToString();
				// RptValues holds one comma list per series, with the lists separated by ';'. The
				// series count is prefixed so the ';' split can reuse the count-prefixed format:
				// with series "2,..." the values "3,10,20,30;3,5,6,7" become
				// "2;3,10,20,30;3,5,6,7", giving the groups "3,10,20,30" and "3,5,6,7".
				sSplitString = myConv.rConvertString2Arrary(sRptInputString, ";");

				try
				{
					for(i=1;i<nSeriesCoount+1;i++)
					{
						// The first empty or missing group ends the scan, so the series after it
						// stay null even if later groups exist.
						if(sSplitString[i] == null || sSplitString[i].Length==0)
						{
							break;
						}

						nIndex = i-1;
						sRptDataList[nIndex] = myConv.rConvertString2Arrary(sSplitString[i], ",");
					}
				}
				catch(Exception ex)
				{
					Response.Write("<script language = 'javascript'>alert('传入产品种类的分类统计值信息(Y轴信息)无效！');</script>" );
					return;
				}


				// Only the first series must have values; later series may stay null.
				if(sRptDataList[0] == null || sRptDataList[0].Length == 0)
				{
					Response.Write("<script language = 'javascript'>alert('传入产品种类的分类统计值信息(Y轴信息)无效！');</script>" );
					return;
				}
			}
			else
			{
				Response.Write("<script language = 'javascript'>alert('没有传入产品种类的分类统计值信息(Y轴信息)！');</script>" );
				return;
			}
			//=====================================================================================

			//=== 组织动态HTML
			string sHTMLString = "<html>\n";

			//-------------------
			// 本js函数的目的：
			//	当没有office的web组件时给个消息，
			//	用window的onLoad函数，无效，所以，加了一个onerrorupdate函数，
			//	当onLoad函数产生错误时，调用下载函数
			sHTMLString += "<script language='javascript'>\n";
			// window.onload runs the VBScript WindowOnLoad, and if creating or filling the chart
			// throws, loadpopup is called instead.
			sHTMLString += "function window.onload()\n";
			sHTMLString += "{\n";
			sHTMLString += "\ttry\n";
			sHTMLString += "\t{\n";
			sHTMLString += "\t\t\tWindowOnLoad();\n";
			sHTMLString += "\t}\n";
			sHTMLString += "\tcatch (ex)\n";
			sHTMLString += "\t{\n";
			sHTMLString += "\t\tloadpopup();";
			sHTMLString += "\t}\n";
			sHTMLString += "}\n";


			// 图表没有安装web组件时提示
			sHTMLString += "function get_cookie(Name) {\n"; 
			// get_cookie returns the unescaped value of the named cookie, or an empty string when
			// that cookie is absent.
			sHTMLString += "\tvar search = Name + '=';\n"; 
			sHTMLString += "\tvar returnvalue = '';\n"; 
			sHTMLString += "\tif (document.cookie.length > 0) {\n"; 
			sHTMLString += "\t\toffset = document.cookie.indexOf(search);\n"; 
			sHTMLString += "\t\tif (offset != -1) { \n"; 
			sHTMLString += "\t\t\toffset += search.length;\n"; 
			sHTMLString += "\t\t\tend = document.cookie.indexOf(';', offset);\n"; 
			sHTMLString += "\t\t\tif (end == -1)\n"; 
			sHTMLString += "\t\t\tend = document.cookie.length;\n"; 
			sHTMLString += "\t\t\treturnvalue=unescape(document.cookie.substring(offset, end));\n"; 
			sHTMLString += "\t\t}\n"; 
			sHTMLString += "\t}  \n"; 
			sHTMLString += "\treturn returnvalue;\n";  
			sHTMLString += "\t}\n";
			sHTMLString += "\tfunction loadpopup(){\n"; 
			// The prompt appears only while the popped cookie is unset, and the cookie is set at
			// once so later loads do not ask again.
			sHTMLString += "\tif (get_cookie('popped')==''){\n"; 
			sHTMLString += "\t\tdocument.cookie='popped=yes;';\n"; 
			sHTMLString += "\t\tif(confirm('由于没有安装Office Web组件，图表不能正常显示。\\n\\t确认下载安装Office Web组件？')){\n"; 
			sHTMLString += "\t\t\t}\n";
			sHTMLString += "\t\t}\n"; 
			sHTMLString += "\t}\n"; 
			sHTMLString += "</script>\n";
			//-------------------
			sHTMLString += "<object id=ChartSpace1 classid=CLSID:0002E556-0000-0000-C000-000000000046 style=\"width:"+nRptWidth.ToString()+";height:"+nRptHeight.ToString()+"\"></object>\n";
 
			// The VBScript sub is only defined here; it runs when window.onload calls it, after
			// the ChartSpace1 object tag above, which is sized from RptWidth and RptHeight, is on
			// the page.
			sHTMLString += "<script language=vbs>\n";
			sHTMLString += "Sub WindowOnLoad()\n";
	  
			//= 产品种类个数
			sHTMLString += "\tDim asSeriesNames(" + nSeriesCoount.ToString() + ")\n";
			//= 统计分类类型个数
			sHTMLString += "\tDim asCategories(" + int.Parse(sRptCategoryList[0]).ToString() + ")\n";
			
			// VBScript Dim a(n) declares indexes 0 through n, so each array has one slot more than
			// the items assigned below. Each value array is sized from its own series count.
			for(nIndex = 0; nIndex < nSeriesCoount; nIndex++)
				if(sRptDataList[nIndex] != null)
					sHTMLString += "\tDim aiValues" + nIndex.ToString() +"(" + int.Parse(sRptDataList[nIndex][0]).ToString() + ")\n";

			sHTMLString += "\tDim axCategoryAxis\n";
			sHTMLString += "\tDim axValueAxis\n";
			sHTMLString += "\tDim chConstants\n";
			sHTMLString += "\tDim chtNewChart\n";

			// This loop runs over the parsed array rather than the declared count, so a null slot
			// left by a short list is written as the empty literal.
			for(nIndex = 1; nIndex < sRptSeriesNameList.Length; nIndex++)
			{
				nIndex2 = nIndex - 1;
				sHTMLString += "\tasSeriesNames(" + nIndex2.ToString() + ") = " + sVbsString(sRptSeriesNameList[nIndex]) + "\n";
			}

			for(nIndex = 1; nIndex < sRptCategoryList.Length; nIndex++)
			{
				nIndex2 = nIndex - 1;
				sHTMLString += "\tasCategories(" + nIndex2.ToString() + ") = " + sVbsString(sRptCategoryList[nIndex]) + "\n";
			}

			// Item k of series n (k counted from 1) is stored at aiValuesn(k-1), as a bare number
			// when it parses and as quoted text otherwise.
			for(nIndex = 0; nIndex < nSeriesCoount; nIndex++)
				if(sRptDataList[nIndex] != null)
					for(nIndex2 = 1; nIndex2 < sRptDataList[nIndex].Length; nIndex2 ++)
					{
						i = nIndex2 - 1;
						sHTMLString += "\taiValues" + nIndex.ToString() +"(" + i.ToString() + ") = " + sVbsValue(sRptDataList[nIndex][nIndex2]) + "\n";
					}

			sHTMLString += "\tSet chConstants = ChartSpace1.Constants\n";
			sHTMLString += "\t' Add a new chart to Chartspace1.\n";
			sHTMLString += "\tSet chtNewChart = ChartSpace1.Charts.Add\n";
			sHTMLString += "\t' Specify that the chart is a column chart\n";
			//= 默认的图形为柱状图
			switch(nChartSharpe)
			{
				// Codes 2, 20 and 21 produce pie types, and the same three codes skip the axis
				// titles below.
				case 2:
					sHTMLString += "\tchtNewChart.Type = chConstants.chChartTypePie\n";
					break;
				case 3:
					sHTMLString += "\tchtNewChart.Type = chConstants.chChartTypeLine\n";
					break;
				case 4:
					sHTMLString += "\tchtNewChart.Type = chConstants.chChartTypeSmoothLine\n";
					break;
				case 5:
					sHTMLString += "\tchtNewChart.Type = chConstants.chChartTypeAreaStacked100\n";
					break;
				case 6:			//= 从左右方式的条形图
					sHTMLString += "\tchtNewChart.Type = chConstants.chChartTypeBarClustered\n";
					break;
				case 7:			//= 网状测试
					sHTMLString += "\tchtNewChart.Type = chConstants.chChartTypeRadarLine\n";
					break;
				case 10:			//= natural column
					sHTMLString += "\tchtNewChart.Type = chConstants.chChartTypeColumnClustered3D\n";
					break;
				case 20:			//= bar pie
					sHTMLString += "\tchtNewChart.Type = chConstants.chChartTypePie3D\n";
					break;
				case 21:			//= bar pie
					sHTMLString += "\tchtNewChart.Type = chConstants.chChartTypePieExploded3D\n";
					break;
				case 30:
					sHTMLString += "\tchtNewChart.Type = chConstants.chChartTypeLine3D\n";
					break;
				default:
					sHTMLString += "\tchtNewChart.Type = chConstants.chChartTypeColumnClustered\n";
					break;
			}

			//= 增加图表标题语句
			if(sChartTitle != null)
			{
				// The title block is emitted only when ChartTitle was supplied, and its caption
				// passes through sVbsString like every other caller text.
				sHTMLString += "\tchtNewChart.HasTitle = True\n";
				sHTMLString += "\tchtNewChart.Title.Font = \"宋体\"\n";
				sHTMLString += "\tchtNewChart.Title.Font.Size = 14\n";
				sHTMLString += "\tchtNewChart.Title.Font.Bold = True\n";
				sHTMLString += "\tchtNewChart.Title.Caption = " + sVbsString(sChartTitle) + "\n";
			}
			
			//= 增加坐标标题
			switch(nChartSharpe)
			{
				// Pie codes get no axis titles. Every other code, including unknown ones, gets
				// them when they are supplied.
				case 2:
					break;
				case 20:
					break;
				case 21:
					break;
				default:
					if(sXTitle != null)
					{
						// Axes(0) is used as the category axis and Axes(1) as the value axis, and
						// each block runs only when its own title parameter is present.
						sHTMLString += "\tSet axCategoryAxis = chtNewChart.Axes(0)\n";
						sHTMLString += "\taxCategoryAxis.HasTitle = True\n";
						sHTMLString += "\taxCategoryAxis.Title.Font = \"宋体\"\n";
						sHTMLString += "\taxCategoryAxis.Title.Font.Size = 12\n";
						sHTMLString += "\taxCategoryAxis.Title.Font.Bold = True\n";
						sHTMLString += "\taxCategoryAxis.Title.Caption = " + sVbsString(sXTitle) + "\n";
						
						sHTMLString += "\taxCategoryAxis.Font = \"Tahoma\"\n";
						sHTMLString += "\taxCategoryAxis.Font.Size = 8\n";
						sHTMLString += "\taxCategoryAxis.Font.Bold = True\n";
					}
					
					if(sYTitle != null)
					{
						sHTMLString += "\tSet axValueAxis = chtNewChart.Axes(1)\n";
						sHTMLString += "\taxValueAxis.HasTitle = True\n";
						sHTMLString += "\taxValueAxis.Title.Font = \"宋体\"\n";
						sHTMLString += "\taxValueAxis.Title.Font.Size = 12\n";
						sHTMLString += "\taxValueAxis.Title.Font.Bold = True\n";
						sHTMLString += "\taxValueAxis.Title.Caption = " + sVbsString(sYTitle) + "\n";

						sHTMLString += "\taxValueAxis.Font = \"Tahoma\"\n";
						sHTMLString += "\taxValueAxis.Font.Size = 8\n";
						sHTMLString += "\taxValueAxis.Font.Bold = True\n";
					}
					break;
			}

			//= 绑定图表所用到的数组
			sHTMLString += "\t' Bind the chart to the arrays.\n";
			// Names and categories are bound first. Then each non-null series n is bound through
			// SeriesCollection(n), so series positions match the order of asSeriesNames.
			sHTMLString += "\tchtNewChart.SetData chConstants.chDimSeriesNames, chConstants.chDataLiteral, asSeriesNames\n";
			sHTMLString += "\tchtNewChart.SetData chConstants.chDimCategories, chConstants.chDataLiteral, asCategories\n";
			for(nIndex = 0; nIndex < nSeriesCoount; nIndex++)
				if(sRptDataList[nIndex] != null)
					sHTMLString += "\tchtNewChart.SeriesCollection(" + nIndex.ToString() +").SetData chConstants.chDimValues, chConstants.chDataLiteral, aiValues" + nIndex.ToString() + "\n";
			
			sHTMLString += "End Sub\n";
		   	sHTMLString += "</script>\n";
			sHTMLString += "</html>\n";
			
			// The whole page is written at once, and Response.End stops the request so nothing
			// else from the page reaches the client.
			Response.Write(sHTMLString);
			Response.End();

	    }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// Hooks Page_Load to the Load event before base.OnInit runs.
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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

	}
}
