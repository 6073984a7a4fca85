/*
 * Helpers for web pages: string validity checks, lookup of error descriptions by number, and
 * recalculation of a sale's unit price, total and discount percentage from TextBoxes using project
 * rounding rules. A group of XML helpers finds an AnalysisItem by a control ID. They strip the
 * three-letter prefix and group number that AddControlToTable puts before each FieldName, so IDs
 * built there can be read back and edited. AddControlToTable builds input controls from an
 * analysis XML file. DisplayFieldFromXml builds DataGrid columns and a header row from a per-user
 * display XML file.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Xml;
using CALDETEC.DataAccess;
using CALDETEC.Common.Data;
namespace CALDETEC.Web.Toolkit 
{
	/// <summary>
	/// Summary description for CheckData.
	/// </summary>
	public class CheckData
	{
		public CheckData()
		{
		}

		//检查str是否为int
		public bool IfStrToInt(string strValue)
		{
			int checkint;			
			bool bReturn=true;

			// int.Parse throws on null, on non-numeric text and on values outside Int32 range such
			// as "2147483648"; every such case yields false.
			try
			{
				checkint=int.Parse(strValue);
			}
			catch
			{
				bReturn=false;
			}			

			return bReturn;
				
		}

		//检查str的总字符数是否小于规定值，返回真或假
		public bool IfAllowStrLength(string strValue, int lengthValue)
		{

			// A string exactly lengthValue characters long passes; a null strValue throws here
			// because nothing catches it.
			if(strValue.Length<=lengthValue)
			{
				return true;
			}
			else
			{
				return false;
			}

			
		}

		//检查str是否为datetime
		public bool IfStrtoDateTime(string strValue)
		{
			bool bReturn=true;

			DateTime value;

			// DateTime.Parse reads the text under the current culture; any exception, null input
			// included, gives false.
			try
			{
				value=DateTime.Parse(strValue);
			}
			catch
			{				
				bReturn=false;
			}			

			return bReturn;
				
		}

		//检查str是否为decimal
		public bool IfStrToDecimal(string strValue)
		{
			float checkint;			
			bool bReturn=true;

			// The parse is done as float, so anything float.Parse accepts under the current
			// culture passes, including exponent text such as "1e3".
			try
			{
				checkint=float.Parse(strValue);
			}
			catch
			{
				bReturn=false;
			}			

			return bReturn;
				
		}
		//返回错误号对应的错误描述
		public static string nErrorNoToErrorString (int nErrorNo)
		{
			string sDescription;

			// Any exception from the lookup or from reading the description falls back to a
			// generic text that carries the error number.
			try
			{
				ErrorInformationsDB objErrorInformationsDB =  new ErrorInformationsDB();
				ErrorInformationsDetail objErrorInformationsDetail = objErrorInformationsDB.GetErrorInformationsInfo(nErrorNo);
				sDescription = objErrorInformationsDetail.sErrorDescription;
			}
			catch
			{
				sDescription = "未知错误，代号："+ nErrorNo.ToString() + "   ";
			}

			return sDescription;
		}

		#region 返回0表示正常，-1表示出错
		//计算房和值
		public int nCalculateTxTValue(TextBox txtSalePrice,TextBox txtSaleAmount,TextBox txtSaleDiscount,TextBox txtSaleArea
			,string sSaleCurrency,decimal dlHouseAmount,int nCalculateType,int nCompanyID,int nProjectID)
		{			
			// Recomputes unit price, total and discount from the value the user changed.
			// nCalculateType picks the source: 1 uses the total, 2 and 4 the unit price, 3 the
			// discount. Returns 0, or -1 if a box does not parse or the switch throws; the boxes
			// are written unless a box does not parse.
			int nReturnValue=0;
			decimal dlSaleDiscount=0;
			//成交价，不含折扣（单位房价）
			decimal dlHousePrice, dlSaleCost, dlSaleArea;
			if(!decimal.TryParse(txtSalePrice.Text, out dlHousePrice))
				return -1;
			//成交总价，已含折扣（总价）
			if(!decimal.TryParse(txtSaleAmount.Text, out dlSaleCost))
				return -1;
			// Non-numeric box text returns -1 without writing the boxes.
			if(!decimal.TryParse(txtSaleArea.Text, out dlSaleArea))
				return -1;
			if(!decimal.TryParse(txtSaleDiscount.Text, out dlSaleDiscount))
				return -1;
			// The box holds a percentage, so 95 becomes 0.95 for the formulas below.
			dlSaleDiscount = dlSaleDiscount / 100;

			// The rate converts from the company's local currency code to sSaleCurrency and is
			// multiplied into dlHouseAmount wherever the discount is derived.
			string sCurrency = new CurrencySystemsDB().sGetLocalCurrencyCode(nCompanyID);
			decimal dlBaseRate = new CurrencySystemsDB().dlExchangeRateTransfer(sCurrency,sSaleCurrency,nCompanyID);

			RealtyProjectsDB objRealtyProjectsDB = new RealtyProjectsDB();
			// These lookups run before the try, so a failure here reaches the caller instead of
			// returning -1.
			RealtyProjectsDetail objRealtyProjectsDetail = objRealtyProjectsDB.GetRealtyProjectsInfo(nProjectID);
			int nHousePriceRoundDigit=objRealtyProjectsDetail.nRoundDigit;
			// Negative digit settings are used as their absolute value. nRoundDigit and
			// nRoundTypeID round the total, while nUnitRoundDigit and nUnitRoundTypeID round the
			// unit price.
			if(objRealtyProjectsDetail.nRoundDigit<0)
			{
				nHousePriceRoundDigit = objRealtyProjectsDetail.nRoundDigit * (-1);
			}
			int nHousePriceRoundTypeID=objRealtyProjectsDetail.nRoundTypeID;
			int nSaleCostRoundDigit=objRealtyProjectsDetail.nUnitRoundDigit;
			if(objRealtyProjectsDetail.nUnitRoundDigit<0)
			{
				nSaleCostRoundDigit = objRealtyProjectsDetail.nUnitRoundDigit * (-1);
			}
			int nSaleCostRoundTypeID=objRealtyProjectsDetail.nUnitRoundTypeID;

			try
			{
				switch (nCalculateType)
				{
						//根据总价与面积计算单位房价
					case 1:
						// 小数点后位数、新增加的取整方式 nSaleCostRoundDigit、nSaleCostRoundTypeID 
						dlHousePrice = ChangeRoundType(dlSaleCost/dlSaleArea, nSaleCostRoundTypeID, nSaleCostRoundDigit);
						//解决折扣取整问题
						dlSaleDiscount = dlSaleCost/(dlHouseAmount * dlBaseRate);
						break;
						//根据单价与面积计算总价
					case 2:
						// Price 9,500 times area 100 gives a total of 950,000. With amount
						// 1,000,000 and rate 1, the discount becomes 0.95. Case 4 below does the
						// same.
						dlSaleCost = ChangeRoundType(dlHousePrice*dlSaleArea,nHousePriceRoundTypeID,nHousePriceRoundDigit);
						dlSaleDiscount = dlSaleCost/(dlHouseAmount * dlBaseRate);
						break;
						//根据折扣计算		
					case 3:
						// Amount 1,000,000 at rate 1 and 95% gives a total of 950,000, and area 100
						// then gives a unit price of 9,500. The amount is converted at the rate first.
						dlSaleCost=ChangeRoundType(dlHouseAmount*dlBaseRate*dlSaleDiscount,nHousePriceRoundTypeID,nHousePriceRoundDigit);
						// Dividing by a zero area throws; the catch sets -1, and the boxes are
						// still written with the values reached so far.
						dlHousePrice = ChangeRoundType(dlSaleCost/dlSaleArea, nSaleCostRoundTypeID, nSaleCostRoundDigit);
						break;
						//根据总价和折扣计算反算
					case 4:
						dlSaleCost = ChangeRoundType(dlHousePrice * dlSaleArea,nHousePriceRoundTypeID,nHousePriceRoundDigit);
						//解决折扣取整问题
						dlSaleDiscount = dlSaleCost/(dlHouseAmount * dlBaseRate);
						break;
				}
				
			}
			catch
			{
				nReturnValue = -1;
			}

			// For an nCalculateType outside 1 to 4, no case runs and the boxes are rewritten from
			// the parsed values.
			txtSalePrice.Text = dlHousePrice.ToString();
			txtSaleAmount.Text = dlSaleCost.ToString();

			// "n2" shows two decimals with group separators, so 0.95 is shown as "95.00".
			txtSaleDiscount.Text = (dlSaleDiscount * 100).ToString("n2");

			return nReturnValue;
		}

		/// <summary>
		/// Rounds dlValue to nRoundDigit places. Type 1 rounds; any other type cuts the extra
		/// digits off. The project overload and the expression method use it for totals and unit
		/// prices.
		/// </summary>
		public decimal ChangeRoundType(decimal dlValue, int nRoundTypeID,int nRoundDigit)
		{
			try
			{	
				int nDigit = 0;
				if(nRoundTypeID==1)
				{
					// Math.Round on a decimal rounds midpoints to even, so 2.345 with 2 digits
					// gives 2.34.
					dlValue = System.Math.Round(dlValue, nRoundDigit); 
				}
				else
				{
					if(nRoundDigit != 0)
					{
						// For 12.3456 and 2 digits, the integer part "12" has length 2, and
						// Substring(2,3) of "12.3456" is ".34", giving 12.34. Text too short for
						// that, such as 12.3, makes Substring throw.
						nDigit = ((int)dlValue).ToString().Length;
						dlValue = (int)dlValue + decimal.Parse(dlValue.ToString().Substring(nDigit,nRoundDigit+1));
					}
					else
					{
						// With zero digits the fraction is dropped, e.g. 12.9 becomes 12.
						return (int)dlValue;
					}
				}


			}
			catch
			{
				// Every exception, including Substring running past the text or an oversized cast,
				// returns dlValue unchanged.
				return dlValue;
			}
			return dlValue;
		}

		//计算房和值
		public int nCalculateTxTValue(TextBox txtSalePrice,TextBox txtSaleAmount,TextBox txtSaleDiscount,TextBox txtSaleArea
			,string sSaleCurrency,decimal dlHouseAmount,int nCalculateType,int nCompanyID)
		{			
			// Same flow as the project overload, but totals and unit prices are rounded to whole
			// numbers and shown with "n0" group separators, e.g. 955,000. A box that does not
			// parse returns -1 without writing the boxes.
			int nReturnValue=0;
			decimal dlSaleDiscount=0;
			//成交价，不含折扣（单位房价）
			decimal dlHousePrice, dlSaleCost, dlSaleArea;
			if(!decimal.TryParse(txtSalePrice.Text, out dlHousePrice))
				return -1;
			//成交总价，已含折扣（总价）
			if(!decimal.TryParse(txtSaleAmount.Text, out dlSaleCost))
				return -1;
			if(!decimal.TryParse(txtSaleArea.Text, out dlSaleArea))
				return -1;
			if(!decimal.TryParse(txtSaleDiscount.Text, out dlSaleDiscount))
				return -1;
			dlSaleDiscount = dlSaleDiscount / 100;

			string sCurrency = new CurrencySystemsDB().sGetLocalCurrencyCode(nCompanyID);
			decimal dlBaseRate = new CurrencySystemsDB().dlExchangeRateTransfer(sCurrency,sSaleCurrency,nCompanyID);

			// Unlike the project overload, only the currency lookups run before the try, and every
			// result is rounded to zero places.
			try
			{
				switch (nCalculateType)
				{
					//根据总价与面积计算单位房价 , 指的是根据成交价(原价)
					case 1:
						// Math.Round midpoints go to even, so 9,550.5 becomes 9,550.
						dlHousePrice = System.Math.Round(dlSaleCost/dlSaleArea,0);
						dlSaleDiscount = dlSaleCost/(dlHouseAmount * dlBaseRate);
						break;
					//根据单价与面积计算总价，否则称为折扣
					case 2:
						dlSaleCost = System.Math.Round(dlHousePrice * dlSaleArea,0);
						dlSaleDiscount = dlSaleCost/(dlHouseAmount * dlBaseRate);
						break;
					//根据折扣计算
					case 3:
						dlSaleCost = System.Math.Round(dlHouseAmount*dlBaseRate*dlSaleDiscount,0);
						dlHousePrice = System.Math.Round(dlSaleCost/dlSaleArea,0);
						break;
					//根据总价和折扣计算
					case 4:
						dlSaleCost = System.Math.Round(dlHousePrice * dlSaleArea,0);
						dlSaleDiscount = dlSaleCost/(dlHouseAmount * dlBaseRate);
						break;

				}
			}
			catch
			{
				nReturnValue = -1;
			} 

			//输出金额立即采用统一取整方式进行处理
			txtSalePrice.Text = dlHousePrice.ToString("n0");
			// The "n0" text has group separators, such as "955,000". decimal.TryParse's default
			// number style accepts them, so the next call can read the box back.
			txtSaleAmount.Text = dlSaleCost.ToString("n0");

			txtSaleDiscount.Text = (dlSaleDiscount * 100).ToString("n2");

			return nReturnValue;
			
		}

		#endregion


		#region 返回XML的内容

		//得到XML对应信息的描述
		//sFieldName为XML的文件的FieldName字段，因为该字段数据库中存储的是xml文件的id，所以要将前面的组号和字符t去掉
		public string sGetXmlNodeValue(System.Xml.XmlNode nodeRoot,string sID,int nGroupID)
		{
			string sFieldValue="";
			try
			{
				//得到xml的节点拼数据库中的id，组号后面加字符t，是为了造数据库使用
				int nFieldLength = 3+nGroupID.ToString().Length;
				// Group 12 gives a prefix length of 3+2=5, so "txt12Name" becomes "Name". The text
				// of the second child node of the matching AnalysisItem is returned. A missing
				// node, or a missing second child, leaves "".
				sFieldValue = nodeRoot.SelectSingleNode("AnalysisItem/FieldName[.=\"" + sID.Remove(0,nFieldLength) + "\"]").ParentNode.ChildNodes[1].InnerText;
			}
			catch
			{}
			return sFieldValue;
		}

		//根据XML节点与条件得到XML对应信息的int型值，与上一个函数不同
		public int nGetXmlNodeValue(System.Xml.XmlNode nodeRoot,string sID,int nGroupID)
		{
			int nReturnValue=0;
			try
			{
				//得到xml的节点拼数据库中的id，组号后面加字符t，是为了造数据库使用
				int nFieldLength = 3+nGroupID.ToString().Length;
				// Same lookup as above, but the text is parsed as int. A missing node or
				// non-numeric text returns 0.
				nReturnValue = int.Parse(nodeRoot.SelectSingleNode("AnalysisItem/FieldName[.=\"" + sID.Remove(0,nFieldLength) + "\"]").ParentNode.ChildNodes[1].InnerText);
			}
			catch
			{}
			return nReturnValue;
		}

		//根据XML节点与条件得到XML对应信息的int型radButton的选择结果，与上一个函数不同
		public int nGetXmlRadNodeValue(System.Xml.XmlNode nodeRoot,string sID,int nGroupID)
		{
			//默认-1直接等于-1其实并不准确从radiobutton的实现的方式考虑-1并不代表不选择和不选择
			int nReturnValue=-1;
			// Same lookup, but -1 is kept when nothing is found or the text is not numeric.
			try
			{
				//得到xml的节点拼数据库中的id，组号后面加字符t，是为了造数据库使用
				int nFieldLength = 3+nGroupID.ToString().Length;
				nReturnValue = int.Parse(nodeRoot.SelectSingleNode("AnalysisItem/FieldName[.=\"" + sID.Remove(0,nFieldLength) + "\"]").ParentNode.ChildNodes[1].InnerText);
			}
			catch
			{}
			return nReturnValue;
		}

		//根据XML节点与条件得到XML对应信息的SourceCondition的信息

		public string sGetXmlNodeSourceCondition(System.Xml.XmlNode nodeRoot,string sID,int nGroupID)
		{
			string sFieldValue="";
			try
			{
				int nFieldLength = 3+nGroupID.ToString().Length;
				// Reads the item's SourceCondition child instead of its second child.
				sFieldValue = nodeRoot.SelectSingleNode("AnalysisItem/FieldName[.=\"" + sID.Remove(0,nFieldLength) + "\"]").ParentNode.SelectSingleNode("SourceCondition").InnerText;
			}
			catch
			{}
			return sFieldValue;
		}


		//根据XML节点与条件修改XML对应信息
		public void SetXmlNodeText(System.Xml.XmlNode nodeRoot,string sID,string sValue,int nGroupID)
		{			
			try
			{
				int nFieldLength = 3+nGroupID.ToString().Length;
				// Only the in-memory node changes; saving the document is up to the caller.
				// Failures are ignored.
				nodeRoot.SelectSingleNode("AnalysisItem/FieldName[.=\"" + sID.Remove(0,nFieldLength) + "\"]").ParentNode.ChildNodes[1].InnerText = sValue;
			}
			catch
			{}
		}

		//根据XML节点与条件修改XML对应信息,bText表示true字符取\""+sValue+"\""
		public void SetXmlNodeText(System.Xml.XmlNode nodeRoot,string sID,string sValue,int nGroupID,bool bText)
		{			
			try
			{
				int nFieldLength = 3+nGroupID.ToString().Length;
				// With bText the value is wrapped in double quotes, so abc is stored as "abc".
				if(bText)
				{
					nodeRoot.SelectSingleNode("AnalysisItem/FieldName[.=\"" + sID.Remove(0,nFieldLength) + "\"]").ParentNode.ChildNodes[1].InnerText = "\""+sValue+"\"";
				}
				else
				{
					nodeRoot.SelectSingleNode("AnalysisItem/FieldName[.=\"" + sID.Remove(0,nFieldLength) + "\"]").ParentNode.ChildNodes[1].InnerText = sValue;
				}
			}
			catch
			{}
		}

		#endregion

		/// <summary>
		/// Loads the XML at sPath and finds the AnalysisGroup whose GroupID equals
		/// nAnalysisGroupID. It appends a label and a control to tabControl for each AnalysisItem.
		/// Control IDs are a three-letter prefix, then the group number, then FieldName; the XML
		/// helpers above strip that prefix again.
		/// </summary>
		public Table AddControlToTable(bool bEnabled, Table tabControl, string sPath,int nAnalysisGroupID,Page objPage)
		{
			//为结果附加一行
			TableRow trow = new TableRow();
			TableCell tcell = new TableCell();

			#region 载入XML文档

			//载入XML文档
			CALDETEC.Web.PublicPage.County UC;
			System.Xml.XmlDocument xmlDoc = new XmlDocument();
			// With a null resolver, external DTDs and entities are not fetched while loading.
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(sPath);

			//选择节点
			System.Xml.XmlNode nodeRoot = xmlDoc.SelectSingleNode("CustomerAnalysisQuery/QueryConditionPart/AnalysisGroup/GroupID[.=\""+nAnalysisGroupID+"\"]");
			// An unknown group leaves the table unchanged.
			if(nodeRoot == null)
			{
				return tabControl;
			}

			#endregion 载入XML文档

			#region 开始对控件进行遍历

			//将XML中的节点选入到列表中
			System.Xml.XmlNodeList nodeList = nodeRoot.ParentNode.SelectNodes("AnalysisItem");
			//判断是否存在节点
			int nI = 0;
			//建立控件
			if(nodeList != null && nodeList.Count >0)
			{
				// nI alternates 0 and 1, so a new row starts at every other item and two items
				// share a row. Types 21, 1 and 2 open their own row and reset nI, so the next item
				// starts a new row.
				for(int i = 0; i < nodeList.Count; i++)
				{
					//当找到分项控件
					if(nI==0)
					{
						//为结果附加一行
						trow = new TableRow();
						nI++;
					}
					else
					{
						nI=0;
					}

					//初始控件信息
					string sControlID="", sControlText="",sControlType="",sKind="";

					//拿到控件类型
					sControlType = nodeList[i].SelectSingleNode("ControlType").InnerText;

					//拿到控件前的文字信息
					sControlText = nodeList[i].SelectSingleNode("FieldCHNName").InnerText;

					//拿到控件的ID信息
					sControlID = nAnalysisGroupID.ToString()+nodeList[i].SelectSingleNode("FieldName").InnerText;						
					//拿到控件的表名
					sKind =  nodeList[i].SelectSingleNode("ItemID").InnerText;						


					#region 当控件类型不是Region和多选按钮,向表格中插入相应的文字标识
					// Types 21, 1 and 2 add their caption cell inside their own case. Every other
					// type, including unknown ones, gets a caption cell here.
					if(sControlType != "21" && sControlType!="1" && sControlType!="2")
					{
						tcell = new TableCell();
						tcell.Text = sControlText;
						trow.Controls.Add(tcell);
					}
					#endregion

					// For an unknown control type this cell is never added, so the row gets only
					// the caption.
					tcell = new TableCell();
					DataTable objDataTable = new DataTable();
					//根据不同的控件类型产生对应的控件
					switch(sControlType)
					{
							//用户输入文本框
						case ("3"):
							#region

							// 创建一个TextBox服务器端控件
							TextBox objTextBoxControl = new TextBox();

							// 将该文本框的ID设置为"txt"+sControlID,保存其

							objTextBoxControl.ID = "txt"+sControlID;

							objTextBoxControl.Enabled=bEnabled;

							//设置TextBox控件的宽度
							objTextBoxControl.Width = System.Web.UI.WebControls.Unit.Pixel(100);
							tcell.Controls.Add(objTextBoxControl);

							trow.Controls.Add(tcell);

							#endregion 用户输入文本框

							break;
							//有数据的下拉框
						case ("4"):
							#region
					
							//创建一个下拉选框
							DropDownList objDDL = new DropDownList();
							objDDL.ID = "ddl"+sControlID;
							objDDL.Enabled = bEnabled;
							objDDL.Width = Unit.Pixel(100);
							//ddl绑定数据的处理
							//	拿到该节点中对应的含有条件的节点

							//得到XML文件中的对应的条件节点
							System.Xml.XmlNode nodeTemp = nodeList[i].SelectSingleNode("SourceCondition");
							//当节点不为空的时候
							if(nodeTemp != null)
							{
								// The "ParameterName=" text and single quotes are removed, so the
								// condition can sit inside the single-quoted script argument.
								string sTempSourceCondition = nodeTemp.InnerText.Replace("ParameterName=","").Replace("'","").Trim();
								objDDL.Attributes["onmouseover"]="beginloadXML('"+objDDL.ID+"','"+sTempSourceCondition+"')";
								objDDL.Attributes["onchange"]="GetValue(selectedIndex,'"+objDDL.ID+"')";
							}
							tcell.Controls.Add(objDDL);
							trow.Controls.Add(tcell);

							//在程序初始化是加入“-请选择-”的ListItem
							objDDL.Items.Add(new ListItem("- -", "0"));

							#endregion 有数据的下拉框

							break;
							//添加附带下载检索按钮的文本框
						case ("20"):							
							#region

							//生成一个textbox
							TextBox objTextBoxRegion = new TextBox();

							//将该文本框的ID设置为"txt"+sControlID,保存其

							objTextBoxRegion.ID = "txt"+sControlID;
							objTextBoxRegion.Enabled = bEnabled;
							objTextBoxRegion.Width = Unit.Pixel(85);
							//加入到tablecell中							
							tcell.Controls.Add(objTextBoxRegion);
							//加入右边的下载按钮
							LiteralControl objTCalendarDownLoad = new LiteralControl();
							// The button passes the text box ID to fPopUpCalendarDlg and returns
							// false, so the click does not submit the form.
							objTCalendarDownLoad.Text = "<input type=button width=15 onclick='fPopUpCalendarDlg("+objTextBoxRegion.ID+");return false' value='..' />";
							tcell.Controls.Add(objTCalendarDownLoad);
							//加入到trow中

							trow.Controls.Add(tcell);

							#endregion 添加附带下载检索按钮的文本框


							break;
							//分区的生成
						case ("21"):
							#region

							//
							//建立一个新的行插入用来插入分区控件
							//

							trow = new TableRow();
							// Resetting nI here makes the following item open a fresh row rather
							// than join this full-width one.
							nI=0;

							tcell = new TableCell();
							tcell.Text = sControlText;
							trow.Controls.Add(tcell);

							tcell = new TableCell();

							//
							// 进入到添加分区模块
							//

							//插入分区控件
							UC = (CALDETEC.Web.PublicPage.County)objPage.LoadControl("../PublicPage/County.ascx");

							//修改初始化控件的加载的方式
							UC.ID = "UCL" + sControlID;
							if(bEnabled)
							{
								UC.unLockmyUC();
							}
							else
							{
								UC.LockmyUC();
							}

							//添加到单元格
							tcell.Controls.Add(UC);
							// Spanning three cells fills the width of a row holding two
							// caption/control pairs.
							tcell.ColumnSpan=3;
							//添加单元格到行
							trow.Controls.Add(tcell);

							//加载基础数据
							UC.ShowCounty("0",UC.ID+"_",false);

							#endregion 添加分区模块

							break;
							//单选按钮
						case ("1"):
							#region

							//
							//建立一个新的行插入用来插入单选框
							//

							trow = new TableRow();
							nI=0;

							tcell = new TableCell();
							tcell.Text = sControlText;
							trow.Controls.Add(tcell);

							tcell = new TableCell();

							//生成RadioButtonList
							RadioButtonList objRadBtn = new RadioButtonList();
							objRadBtn.ID = "rad"+sControlID;

							//生成dataTable
							objDataTable = new CustomerAnalysisItemDB().rGetCustomerAnalysisSourceTable(sKind);

							//设定RadioButtonList的数据绑定值的名称
							objRadBtn.DataTextField = "ParameterCaption";

							//设定RadioButtonList的数据绑定的ID为气泡caption
							objRadBtn.DataValueField = "ID";

							//如果是性别的话将值设定为对应的caption
							if(nodeList[i].SelectSingleNode("FieldName").InnerText.ToLower() == "sex")
							{
								// For a field named "sex", compared case-insensitively, the
								// caption is stored as the value instead of the ID.
								objRadBtn.DataValueField = "ParameterCaption";
							}

							//设定Raio的数据源为上面生成的datatable
							objRadBtn.DataSource = objDataTable;

							//允许对数据绑定
							objRadBtn.DataBind();

							// Items flow horizontally, four per line.
							objRadBtn.RepeatColumns=4;

							//设定类型
							objRadBtn.RepeatLayout=System.Web.UI.WebControls.RepeatLayout.Flow;

							objRadBtn.RepeatDirection=System.Web.UI.WebControls.RepeatDirection.Horizontal;

							//设置是否使能
							objRadBtn.Enabled = bEnabled;

							//加入表中
							tcell.Controls.Add(objRadBtn);

							//加入行中
							trow.Controls.Add(tcell);

							#endregion 

							break;

							//复选按钮
						case ("2"):
							#region

							//
							//建立一个新的行插入用来插入多选框
							//

							trow = new TableRow();
							nI=0;

							tcell = new TableCell();
							tcell.Text = sControlText;
							trow.Controls.Add(tcell);

							tcell = new TableCell();

							//生成checkbox
							CheckBoxList objChkBtn = new CheckBoxList();
							objChkBtn.ID = "chk"+sControlID;

							//生成dataTable
							objDataTable = new CustomerAnalysisItemDB().rGetCustomerAnalysisSourceTable(sKind);

							//设定checkboxlist的数据绑定值的名称
							objChkBtn.DataTextField = "ParameterCaption";

							//设定checkboxlist的数据绑定的ID为气泡caption
							objChkBtn.DataValueField = "ID";

							//设定Raio的数据源为上面生成的datatable
							objChkBtn.DataSource = objDataTable;

							//允许对数据绑定
							objChkBtn.DataBind();

							//设定横向显示数
							objChkBtn.RepeatColumns=4;

							//设定样式
							objChkBtn.RepeatLayout=System.Web.UI.WebControls.RepeatLayout.Flow;

							//设定方向
							objChkBtn.RepeatDirection=System.Web.UI.WebControls.RepeatDirection.Horizontal;

							//设置是否使能
							objChkBtn.Enabled = bEnabled;

							//加入表中
							tcell.Controls.Add(objChkBtn);

							//加入行中
							trow.Controls.Add(tcell);
							#endregion
							break;
					}

					// The current row is added on every pass, including passes where the row was
					// created by an earlier item.
					tabControl.Rows.Add(trow);								
				}
			}
			#endregion 结束对控件进行遍历
			return tabControl;
		}

		public void DisplayFieldFromXml(DataGrid dgdReport,int nUserID,string sPath,string sName,Table tableTitle)
		{	
			try
			{	
				//用来生成商品名字的column对象
				BoundColumn bcGoodsInfo = new BoundColumn();

				System.Xml.XmlDocument xDoc = new XmlDocument();

				//根据用户的配置xml文件设置让报表显示哪些项目
				xDoc.XmlResolver = null;
				xDoc.Load(sPath);

				//选择节点
				System.Xml.XmlNode nodeTemp = xDoc.SelectSingleNode("ReportDisplay/ReportName[@Name=\""+sName+"\"]/UserID[@ID=\""+nUserID+"\"]");

				if(nodeTemp ==null)
				{
					return;
				}

				nodeTemp = nodeTemp.SelectSingleNode("Visible");
				System.Xml.XmlNodeList nodelistCategory;

				// A missing Visible element throws here; the catch logs it and the grid is left as
				// it was.
				nodelistCategory = nodeTemp.ChildNodes;

				//判断字节点数目是否有项目
				if( nodelistCategory.Count <= 0)
				{
					return;
				}

				//将原有的列表内项目情况给清除到
				dgdReport.Columns.Clear();

				//生成表格的第一行
				TableRow trow = new TableRow();
				TableCell tcell = new TableCell();


				if(nodelistCategory != null && nodelistCategory.Count >0)
				{
					foreach(System.Xml.XmlNode nodeVisible in nodelistCategory)
					{			
						//查找可以显示的字段，生成column追加到datagrid里,HeaderText为XML中的Name，而DataField为XML中的节点名称
						bcGoodsInfo = new BoundColumn();
						bcGoodsInfo.ItemStyle.Width=100;
						bcGoodsInfo.HeaderText=nodeVisible.Attributes["Name"].Value;
						// The element name must match a column in the grid's data source for the
						// cells to fill.
						bcGoodsInfo.DataField=nodeVisible.Name;
						dgdReport.Columns.Add(bcGoodsInfo);

						tcell = new TableCell();
						tcell.ID = nodeVisible.Name;
						tcell.Text=nodeVisible.Attributes["Name"].Value;
						trow.Cells.Add(tcell);	
					}

					tableTitle.Rows.Add(trow);
				}
			}
			catch(Exception err)
			{
				 // Any failure, such as a child without a Name attribute, is logged at level 4.
				 // Columns added before the failure stay, and the header row is not added.
				 CALDETEC.Common.Debug.TraceDebug.nWriteLog(4,"","DisplayFieldFromXml", err.Message);
			}
		}

		/// <summary>
		/// Recomputes the total and unit price from a discount expression such as "95X98". Only
		/// nCalculateType 3 does any work. The three boxes are parsed with decimal.Parse outside
		/// the try, so bad text throws to the caller.
		/// </summary>
		public int nCalculateTxTValueByExpression(TextBox txtSalePrice,TextBox txtSaleAmount,TextBox txtDiscountExpression,TextBox txtSaleArea
			,string sSaleCurrency,decimal dlHouseAmount,int nCalculateType,int nCompanyID,int nProjectID)
		{
			int nReturnValue=0;
			decimal dlSaleDiscount=0;
			//成交价，不含折扣（单位房价）
			decimal dlHousePrice=decimal.Parse(txtSalePrice.Text);
			//成交总价，已含折扣（总价）
			decimal dlSaleCost=decimal.Parse(txtSaleAmount.Text);
			decimal dlSaleArea=decimal.Parse(txtSaleArea.Text);

			string sTemp = txtDiscountExpression.Text;

			// Each part between X characters is one successive percentage.
			string[] strTemp = sTemp.Split('X');

			string sCurrency = new CurrencySystemsDB().sGetLocalCurrencyCode(nCompanyID);
			decimal dlBaseRate = new CurrencySystemsDB().dlExchangeRateTransfer(sCurrency,sSaleCurrency,nCompanyID);

			RealtyProjectsDB objRealtyProjectsDB = new RealtyProjectsDB();
			RealtyProjectsDetail objRealtyProjectsDetail = objRealtyProjectsDB.GetRealtyProjectsInfo(nProjectID);
			int nHousePriceRoundDigit=objRealtyProjectsDetail.nRoundDigit;
			if(objRealtyProjectsDetail.nRoundDigit<0)
			{
				nHousePriceRoundDigit = objRealtyProjectsDetail.nRoundDigit * (-1);
			}
			int nHousePriceRoundTypeID=objRealtyProjectsDetail.nRoundTypeID;
			int nSaleCostRoundDigit=objRealtyProjectsDetail.nUnitRoundDigit;
			if(objRealtyProjectsDetail.nUnitRoundDigit<0)
			{
				nSaleCostRoundDigit = objRealtyProjectsDetail.nUnitRoundDigit * (-1);
			}
			int nSaleCostRoundTypeID=objRealtyProjectsDetail.nUnitRoundTypeID;

			try
			{
				switch (nCalculateType)
				{
						//根据总价与面积计算单位房价
					case 1:
						break;
						//根据单价与面积计算总价
					case 2:
						break;
						//根据折扣计算		
					case 3:
						dlSaleCost=dlHouseAmount;
						for(int i=0;i<strTemp.Length;i++)
						{
							
							// Amount 1,000,000 with "95X98" gives 1,000,000 × 0.95 × 0.98 =
							// 931,000 before rounding. A part that does not parse ends in -1.
							dlSaleDiscount = decimal.Parse(strTemp[i]) / 100;
							dlSaleCost *= dlSaleDiscount;
						}

						dlSaleCost = ChangeRoundType(dlSaleCost,nHousePriceRoundTypeID,nHousePriceRoundDigit);
						dlHousePrice = ChangeRoundType(dlSaleCost/dlSaleArea, nSaleCostRoundTypeID, nSaleCostRoundDigit);

						break;
					case 4:
						break;
						
				}
				
			}
			catch
			{
				nReturnValue = -1;
			}

			
			// The discount box is never rewritten here; other calculation types write back the
			// parsed values.
			txtSalePrice.Text = dlHousePrice.ToString();
			txtSaleAmount.Text = dlSaleCost.ToString();
			

			return nReturnValue;
		}
	}
}
