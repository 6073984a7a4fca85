/*
 * Turns a caret-delimited list of report text items into absolutely positioned HTML inside the
 * header and footer panels, and renders one page of a DataTable as an HTML table. addComponents
 * parses eleven fields per item into repo and builds one Label per item that has an id.
 * removeComponants cuts one item out of the list and rebuilds everything through addComponents.
 * CreateStaicTable sets iCurrentPageIndex and iCurrentPageTotal, which addComponents reads when it
 * expands page-number texts, so build the table before the items for those numbers to be current;
 * per-column cell formats come from sFieldFormatList.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Web.SessionState;

namespace CALDETEC.Web
{
	/// <summary>
	/// 自定义报表动态创建控件(在BBGL_CustomDesignReportModal.aspx.cs中应用)
	/// </summary>
	/// <param name="HeadPanel">表头对象</param>
	/// <param name="DetailPanel">表身对象</param>
	/// <param name="FootPanel">表尾对象</param>
	/// <param name="tableLabel">表格对象</param>
	/// <param name="Myddl">下拉列表框对象</param>
    public class CustomDesignReportControl
	{
		/// <summary>
		/// addComponents clears HeadPanel and FootPanel and then adds labels to them, so both must
		/// be non-null before it runs.
		/// </summary>
		private System.Web.UI.WebControls.Panel HeadPanel;
		private System.Web.UI.WebControls.Panel DetailPanel;
		private System.Web.UI.WebControls.Panel FootPanel;
		private System.Web.UI.WebControls.Label tableLabel;
		/// <summary>
		/// May be null; every use is guarded. It receives one "text(id)" entry per item, and
		/// removeComponants reads the id back out of the parentheses.
		/// </summary>
		private System.Web.UI.WebControls.DropDownList Myddl;

		/// <summary>
		/// Slots are indexed by the item's position in the parsed list, with room for 100 items.
		/// </summary>
		private System.Web.UI.WebControls.Label[] mylabel = new System.Web.UI.WebControls.Label[100];
		private repObject[] repo = new repObject[100];

		/// <summary>
		/// Both start at 1 and are overwritten by CreateStaicTable. The dynamic texts 当前页数 and 总页数
		/// show these values.
		/// </summary>
		private int iCurrentPageIndex = 1;
		private int iCurrentPageTotal = 1;

		/// <summary>
		/// Caret-separated formats, one segment per table column in column order. "float" and
		/// "datetime" segments carry a format string between the second '&lt;' and the next '&gt;'.
		/// </summary>
		public string sFieldFormatList = "";
		public CustomDesignReportControl(System.Web.UI.WebControls.Panel HPanel,System.Web.UI.WebControls.Panel DPanel,System.Web.UI.WebControls.Panel FPanel,
			System.Web.UI.WebControls.Label lLabel,System.Web.UI.WebControls.DropDownList DDL)
		{
			HeadPanel = HPanel;
			DetailPanel = DPanel;
			FootPanel = FPanel;
			tableLabel = lLabel;
			Myddl = DDL;
		}

		/// <summary>
		/// 创建报表文本控件框(根据sender字符串指示列表)
		/// </summary>
		/// <param name="sender">字符串指示列表序列^[标识]^[坐标X]^[坐标Y]^[显示文本]^[控件句柄]^[文本属性(0:静态，1:动态.为静态文本有效)]^[文本字体]^[文本大小]^[文本颜色]^[控件位置(1：表身,2:表头,3:表尾，4:表格)]^[控件长度]^</param>
		public void addComponents(string sender)
		{
			string s = sender;
			string sItem = null;

			string sLabelFormat = "";

			int j = 0;
		
			s = sender;

			//1:初始化
			this.HeadPanel.Controls.Clear();
			this.FootPanel.Controls.Clear();
			if(this.Myddl != null)
				this.Myddl.Items.Clear();

			// Runs while a caret appears after position 0, and each pass consumes exactly eleven
			// caret-terminated fields. For "d1^10^20^Title^3^0^Arial^12px^red^2^100^", one pass
			// leaves s empty and the loop ends.
			while(s.IndexOf("^") > 0)
			{
				this.repo[j] = new repObject();
				
				sItem = s.Substring(0,s.IndexOf("^"));												//开体标识
				s = s.Remove(0,s.IndexOf("^") + 1);
				repo[j].roId = sItem;

				sItem = s.Substring(0,s.IndexOf("^"));												//X坐标
				s = s.Remove(0,s.IndexOf("^") + 1);
				// int.Parse throws FormatException on a non-numeric field, so one bad coordinate,
				// handle, type, position or width aborts the whole build.
				repo[j].roLeft = int.Parse(sItem);												

				sItem = s.Substring(0,s.IndexOf("^"));												//Y坐标
				s = s.Remove(0,s.IndexOf("^") + 1);
				repo[j].roTop = int.Parse(sItem);										

				sItem = s.Substring(0,s.IndexOf("^"));												//文本描述
				s = s.Remove(0,s.IndexOf("^") + 1);
				repo[j].roText = sItem;


				sItem = s.Substring(0,s.IndexOf("^"));												//控件句柄
				s = s.Remove(0,s.IndexOf("^") + 1);
				repo[j].roHandleID = int.Parse(sItem);												

				sItem = s.Substring(0,s.IndexOf("^"));												//模态
				s = s.Remove(0,s.IndexOf("^") + 1);
				repo[j].roType = int.Parse(sItem);										

				sItem = s.Substring(0,s.IndexOf("^"));												//字体
				s = s.Remove(0,s.IndexOf("^") + 1);
				repo[j].roFontName = sItem;										

				sItem = s.Substring(0,s.IndexOf("^"));												//大小
				s = s.Remove(0,s.IndexOf("^") + 1);
				repo[j].roFontSize = sItem;

				sItem = s.Substring(0,s.IndexOf("^"));												//颜色
				s = s.Remove(0,s.IndexOf("^") + 1);
				repo[j].roFontColor = sItem;

				sItem = s.Substring(0,s.IndexOf("^"));												//位置(表头，表尾)
				s = s.Remove(0,s.IndexOf("^") + 1);
				repo[j].roPosition = int.Parse(sItem);

				sItem = s.Substring(0,s.IndexOf("^"));												//长度
				s = s.Remove(0,s.IndexOf("^") + 1);
				repo[j].roWidth = int.Parse(sItem);

				// The dropdown gets an entry for every item, including items with an empty id that
				// never get a label.
				if(this.Myddl != null)
					Myddl.Items.Add(repo[j].roText + "(" + repo[j].roId + ")");							//动态添加下拉列表框

				//动态文本转换....
				if(repo[j].roType == 1)
				{
					// Only exact keyword texts are replaced; any other type-1 text is shown as
					// written.
					if(repo[j].roText.Equals("日期"))
						repo[j].roText = System.DateTime.Today.ToShortDateString();
					if(repo[j].roText.Equals("时间"))
						repo[j].roText = System.DateTime.Now.ToShortTimeString();
					if(repo[j].roText.Equals("日期时间"))
						repo[j].roText = System.DateTime.Today.ToShortDateString() + "  " + System.DateTime.Now.ToShortTimeString();
					if(repo[j].roText.Equals("当前页数"))
						repo[j].roText = iCurrentPageIndex.ToString().Trim();
					if(repo[j].roText.Equals("总页数"))
						repo[j].roText = iCurrentPageTotal.ToString().Trim();
				}

				sLabelFormat = "";
				//动态文本
				if(repo[j].roType == 1)
				{
					// Dynamic items become a borderless text input whose value is the encoded
					// text, placed by absolute left/top with an explicit width.
					sLabelFormat = sLabelFormat + "\n<DIV style=\"cursor:hand\" id=\"" + HttpUtility.HtmlEncode(repo[j].roId) + "\" name=\"" + HttpUtility.HtmlEncode(repo[j].roId) +"\" > ";
					sLabelFormat = sLabelFormat + "<input name=\"" + HttpUtility.HtmlEncode(repo[j].roId) + "\" id=\"" + HttpUtility.HtmlEncode(repo[j].roId) + "\" type=\"text\" value=\"" + HttpUtility.HtmlEncode(repo[j].roText);
					// The handle is appended to the digits 101 rather than added, so handle 7
					// gives Z-INDEX 1017.
					sLabelFormat = sLabelFormat + "\" style=\"Z-INDEX: 101" + repo[j].roHandleID.ToString().Trim() 
						+ "; LEFT: " + repo[j].roLeft.ToString().Trim()	+ "px; WIDTH: " + repo[j].roWidth.ToString().Trim() 
						+ "px; POSITION: absolute; TOP: " + repo[j].roTop.ToString().Trim() + "px; ";
					sLabelFormat = sLabelFormat + " font-family :" + HttpUtility.HtmlEncode(repo[j].roFontName) 
						+ "; font-size :" + HttpUtility.HtmlEncode(repo[j].roFontSize) 
						+ ";  BORDER-LEFT-STYLE: none ; BORDER-RIGTH-STYLE: none ; BORDER-TOP-STYLE: none ; BORDER-BOTTOM-STYLE: none ; color:" 
						+ HttpUtility.HtmlEncode(repo[j].roFontColor) + ";\"/>";
						sLabelFormat += "\n</div>\n";
				}

				//静态文本
				if(repo[j].roType == 0)
				{
					// Static items carry no width; their encoded text sits between the tags
					// instead of in a value attribute.
					sLabelFormat = sLabelFormat + "\n<DIV style=\"cursor:hand\" id=\"" + HttpUtility.HtmlEncode(repo[j].roId) + "\" name=\"" + HttpUtility.HtmlEncode(repo[j].roId) +"\" > ";
					sLabelFormat = sLabelFormat + "<asp:Label id=\"" + HttpUtility.HtmlEncode(repo[j].roId) + "\" style=\"Z-INDEX: 101" 
						+ repo[j].roHandleID.ToString().Trim() 
						+ "; LEFT: " + repo[j].roLeft.ToString().Trim() 
						+ "px; POSITION: absolute; TOP: " + repo[j].roTop.ToString().Trim() + "px; ";
					sLabelFormat = sLabelFormat + " font-family :" + HttpUtility.HtmlEncode(repo[j].roFontName) 
						+ "; font-size :" + HttpUtility.HtmlEncode(repo[j].roFontSize) 
						+ "; color:" + HttpUtility.HtmlEncode(repo[j].roFontColor) + ";\">";
						sLabelFormat += HttpUtility.HtmlEncode(repo[j].roText);
						sLabelFormat += "</asp:Label>";
						sLabelFormat += "\n</div>\n";
				}

				//添加控件到ASP面板
				if(!repo[j].roId.Equals(""))
				{
					mylabel[j] = new System.Web.UI.WebControls.Label();
					mylabel[j].Text = sLabelFormat;
					mylabel[j].ID = repo[j].roId;
					// Only position 2 goes to the header; every other value, including 1, 3 and 4,
					// goes to the footer.
					if(repo[j].roPosition == 2)
						this.HeadPanel.Controls.Add(mylabel[j]);
					else
						this.FootPanel.Controls.Add(mylabel[j]);
				}

				j += 1;
				sLabelFormat = "";
			}
		}
	
		/// <summary>
		/// 取得一个可用的控件标识(在BBGL_CustomDesignReportModal.aspx.cs中应用)
		/// </summary>
		/// <param name="sender">控件序列</param>
		/// <returns>返回建议用的控件标识</returns>
		public int getRoID(string sender)
		{
			string s = sender;
			string sItem = null;

			int iRtu=0;
			int iMaxValue=0;

			int i = 0;

			int[] sValueArray = new int[100];

			int k;

			//初始化变量
			for(k = 0;k<100;k++)
				sValueArray[k] = 0;

			// A null or empty list gives 0 without scanning.
			if(s == null || s.Equals(""))
				return 0;
			//取出所有ID
			while(s.IndexOf("dcobject") != -1)
			{
				//定位ID
				s = s.Remove(0,s.IndexOf("dcobject"));

				// Reads the digits between "dcobject" and the next caret, e.g. "dcobject12^" gives
				// 12. The caret is left at the front of s so the next search starts after this id.
				sItem = s.Substring(0,s.IndexOf("^"));
				s = s.Remove(0,s.IndexOf("^")); 										//开体标识
				sItem = sItem.Remove(0,8);
				sValueArray[i++] =int.Parse(sItem);
			}

			//排序
			for(k = 0;k < 99; k++ )
			{
				// Ascending exchange sort over all 100 slots, so unused zero slots end up first
				// and the real ids sit at the top.
				for(i = k + 1 ; i < 100 ;i++)
					if(sValueArray[k] > sValueArray[i])
					{
						iMaxValue = sValueArray[k];
						sValueArray[k] = sValueArray[i];
						sValueArray[i] = iMaxValue;
					}
			}
			// Without a gap, the result is the largest id plus one.
			iMaxValue = sValueArray[99];
			//取得一个未用ID
			for(i = 1 ; i < 99 ; i++)
				if(sValueArray[i] + 1 != sValueArray[i+1] && sValueArray[i+1] != 0)
				{
					iMaxValue = sValueArray[i];
					break;
				}

			iRtu = iMaxValue;
			iRtu ++;
			return iRtu;
		}

		/// <summary>
		/// 删除指定ID的控件(在BBGL_CustomDesignReportModal.aspx.cs中应用)
		/// </summary>
		/// <param name="AllComponants">控件列表</param>
		/// <param name="OneComponant">被删除的控件ID</param>
		/// <returns>删除后余下的控件组列表</returns>
		public string removeComponants(string AllComponants,string OneComponant)
		{
			string s = AllComponants;
			string oneID = OneComponant;
			string sRtu = "";

			// A blank id returns "" and leaves the panels untouched.
			if(oneID == null || oneID.Trim().Equals(""))
				return sRtu;
			
			// Takes the text between the first '(' and the following ')', matching the "text(id)"
			// dropdown entries built by addComponents.
			oneID = oneID.Remove(0,oneID.IndexOf("(") + 1);
			oneID = oneID.Substring(0,oneID.IndexOf(")"));
			// The trailing caret makes the match end at a field boundary, so id "a1" does not
			// match "a12^".
			oneID = oneID + "^";
			// Everything before the matched id is kept as is.
			sRtu = s.Substring(0,s.IndexOf(oneID));
			s = s.Remove(0,s.IndexOf(oneID));
			// These eleven removals drop the id field and the ten fields after it, matching the
			// eleven fields addComponents reads per item.
			s = s.Remove(0,s.IndexOf("^") + 1);
			s = s.Remove(0,s.IndexOf("^") + 1);
			s = s.Remove(0,s.IndexOf("^") + 1);
			s = s.Remove(0,s.IndexOf("^") + 1);
			s = s.Remove(0,s.IndexOf("^") + 1);
			s = s.Remove(0,s.IndexOf("^") + 1);
			s = s.Remove(0,s.IndexOf("^") + 1);
			s = s.Remove(0,s.IndexOf("^") + 1);
			s = s.Remove(0,s.IndexOf("^") + 1);
			s = s.Remove(0,s.IndexOf("^") + 1);
			s = s.Remove(0,s.IndexOf("^") + 1);
			sRtu += s;
			// Rebuilds the panels and dropdown from the remaining list, so the page reflects the
			// removal immediately.
			this.addComponents(sRtu);
			return sRtu;
		}
	
		//加载报表配置
		public void loadReportModalFromDataBase()
		{
		}
	
		//打印报表
		public void printReport()
		{
		}
	
		////////////////////////////////////////自动生成报表/////////////////////////////////


		/// <summary>
		///自动生成报表
		/// </summary>
		/// <param name="sqlStatement">数据库查询语句</param>
		/// <param name="iPage">页数(传零时为打印所有)</param>
		/// <param name="iPageLines">每页行数(传零时为打印所有)</param>
		/// <param name="StatisticSQL">统计语句</param>
		/// <returns>零成功，非零不成功</returns>
		public int AutoCreateTable(string sqlStatement,int iPage,int iPageLines,string StatisticSQL)
		{
			return 0;
		}

		/// <summary>
		/// 翻页(重新配置相关静态文本)(在BBGL_CustomDesignReportModal.aspx.cs中应用)
		/// </summary>
		/// <param name="iPage">页数(传零时为打印所有)</param>
		/// <param name="iPageLines">每页行数(传零时为打印所有)</param>
		/// <param name="sComponentsList">报表文本控件框列表</param>
		public void TurnPage(int iPage,int iPageLines,string sComponentsList)
		{
		}

		/// <summary>
		/// 生成静态报表表格
		/// </summary>
		/// <param name="table"></param>
		/// <param name="iPage">翻页值(零时为打印所有)</param>
		/// <param name="iPageLines">每页行数(零时为打印所有)</param>
		/// <returns></returns>
		public string CreateStaicTable(System.Data.DataTable table,int iPage,int iPageLines)
		{
			string s = null;
			int iMaxPage = 0;
			int iNowPage = iPage;


			// A zero iPageLines shows all rows on one page; 25 rows at 10 lines per page
			// gives 3 pages.
			if(iPageLines == 0)
				iPageLines = Math.Max(table.Rows.Count, 1);
			// Rounds the page count up. An empty table with zero lines gives a divisor of 1 and 0
			// pages.
			if(table.Rows.Count % iPageLines == 0)
				iMaxPage = table.Rows.Count/ iPageLines;
			else iMaxPage = table.Rows.Count / iPageLines + 1;


			//指定打印页码时(当值为零时为打印全部)
			if(iNowPage >= iMaxPage)
				iNowPage = iMaxPage; 
			if(iNowPage <= 0)
				iNowPage = 1;

			//全局变量赋值
			iCurrentPageIndex = iNowPage;
			iCurrentPageTotal = iMaxPage;

			int nColums = table.Columns.Count;
			bool bSummaryRow = false;
			// A last column named mycolumntype, in any letter case, is hidden from the output and
			// marks rows whose value is not "1" as subtotal rows.
			if(table.Columns[table.Columns.Count - 1].ColumnName.ToLower() == "mycolumntype")
				bSummaryRow = true;
			if(bSummaryRow) 
				nColums --;
			s +="<CENTER>";
			s += "<table cellspacing='0' rules='all' bordercolor='Black' border='1' style='border-color:Black;border-width:1px;border-style:solid;font-family:宋体;font-size:9pt;border-collapse:collapse;'> ";
			s += "<TR style='background-color:#B4B6B4;'>";
			for(int i=0;i<nColums;i++)
				s += "<TD align=\"center\">" + HttpUtility.HtmlEncode(table.Columns[i].ToString().Trim()) + "</TD>";
			s += "</TR>";

			// Page n covers rows lines*(n-1) through lines*n-1, so page 2 at 10 lines covers rows
			// 10 to 19. Indices past the last row are skipped.
			for(int r = iPageLines*(iNowPage - 1);r <= iPageLines*iNowPage - 1;r++)
			{
				if(r >= table.Rows.Count)
					continue;
				

				bool bIsSubTotal = false;
				if(bSummaryRow && table.Rows[r]["mycolumntype"].ToString() != "1")
					bIsSubTotal = true;

				if(bIsSubTotal)
					s += "<TR Font-Bold='True' style='background-color:#EFF7FF;'> ";
				else
					s += "<TR style='background-color:#EFF7FF;'> ";

				for(int i=0;i<nColums;i++)
				{
					// A blank cell becomes a non-breaking-space cell and skips column formatting.
					if(table.Rows[r][i].ToString().Trim() == null || table.Rows[r][i].ToString().Trim().Equals(""))
						s += "<TD>&nbsp;</TD>";
					else
					{
						// DateTime values are first cut to a short date string. The column index
						// matches the format segment because the hidden column is always last.
						if(table.Columns[i].DataType.Name == "DateTime")
							s += this.DisplayFieldFormat(DateTime.Parse(table.Rows[r][i].ToString()).ToShortDateString(),i,sFieldFormatList,bIsSubTotal);
						else
							s += this.DisplayFieldFormat(table.Rows[r][i].ToString().Trim(),i,sFieldFormatList,bIsSubTotal);
					}
				}
				s += "</TR>";
			}


			s += "</TABLE>";
			s += "</CENTER>";

			return s;
		}

		//将静态报表按格式显示
		public string DisplayFieldFormat(string sFieldValue, int nColumsIndex, string sFieldFormat,bool bGroupValue)
		{
			// This default cell is returned whenever the column's format segment is absent,
			// contains SF, or names no known type.
			string s = "<TD>&nbsp;" + HttpUtility.HtmlEncode(sFieldValue) + "</TD>";	//记录表格单元格
			string sNowFormat = sFieldFormat;						//复制需要修改的控件格式,原始的数据不改动

			// Drops one segment per preceding column. With "SF^float<x<0.00>^", column 1 gets the
			// segment "float<x<0.00>".
			for(int i = 1;i <= nColumsIndex;i++)
				sNowFormat = sNowFormat.Remove(0,sNowFormat.IndexOf("^") + 1);				//定位到第nColumsIndex列

			// A column past the last caret-terminated segment gets the default cell.
			if(sNowFormat.IndexOf("^") < 0)
				return s;

			sNowFormat = sNowFormat.Substring(0,sNowFormat.IndexOf("^"));					//截取格式

			if(sNowFormat.IndexOf("SF") >= 0)							//系统格式,不做修改,原样输出
				return s;
			if(sNowFormat.IndexOf("float") >= 0)
			{
				// Two removals skip past the second '<', so "float<x<0.00>" yields the format
				// "0.00" and 3.14159 renders as 3.14.
				sNowFormat = sNowFormat.Remove(0,sNowFormat.IndexOf("<") + 1);
				sNowFormat = sNowFormat.Remove(0,sNowFormat.IndexOf("<") + 1);
				sNowFormat = sNowFormat.Substring(0,sNowFormat.IndexOf(">"));
				// float.Parse throws if the value is not numeric; formatted numbers are
				// right-aligned.
				s = "<TD align=\"right\">" + HttpUtility.HtmlEncode(float.Parse(sFieldValue).ToString(sNowFormat)) + "&nbsp;</TD>";
			}
			else if(sNowFormat.IndexOf("datetime") >= 0)
			{
				sNowFormat = sNowFormat.Remove(0,sNowFormat.IndexOf("<") + 1);
				sNowFormat = sNowFormat.Remove(0,sNowFormat.IndexOf("<") + 1);
				sNowFormat = sNowFormat.Substring(0,sNowFormat.IndexOf(">"));
				// DateTime.Parse throws if the value is not a date.
				s = "<TD>&nbsp;" + HttpUtility.HtmlEncode(DateTime.Parse(sFieldValue).ToString(sNowFormat)) + "</TD>";
			}

			return s;
		}

		/// <summary>
		/// Builds one right-aligned line per column, using the first row only, so the table needs
		/// at least one row.
		/// </summary>
		public string GetStatisticData(System.Data.DataTable table)
		{
			string s = "<p align=\"right\">";
			for(int i = 0;i <= table.Columns.Count-1;i++)
			{
				s = s + "<span>" + HttpUtility.HtmlEncode(table.Columns[i].ToString().Trim()) + ": " + HttpUtility.HtmlEncode(table.Rows[0][i].ToString().Trim()) + "&nbsp;&nbsp;</span><br>";
			}


			return s + "</P>";
		}
	}
}
