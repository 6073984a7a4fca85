/*
 * Builds a settlement report for each contract in the project, region or building chosen in the
 * project user control, and can send the rendered report to the browser as an Excel download. A
 * search click has the business layer write the report data to XML. The page then reads the
 * contract nodes back into a DataTable and, for each contract, appends an HTML block to
 * lblData.Text. The two decimal fields carry the payment schedule's payable-minus-paid difference
 * and late-fee total into the settlement summary, so each contract's schedule must be built before
 * its summary is computed.
 */
namespace CALDETEC.Web.StatisticReport.SalesReport
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Xml;
	using System.IO;
	using System.Xml.Xsl;

	public class ReportBalance : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtCustomerName;
		protected System.Web.UI.WebControls.ImageButton ibtGO;
		protected System.Web.UI.WebControls.TextBox txtLocation;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.HtmlControls.HtmlGenericControl DivSaleData;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.Label lblData;
		protected System.Web.UI.UserControl UCProject;
		protected System.Web.UI.WebControls.ImageButton ibtConcertToExcel;
		/// <summary>
		/// Written by GetSaleProcessTable and read by GetContractInfoTable for the same contract.
		/// It is reset to zero before each contract so that amounts never carry over between
		/// contracts.
		/// </summary>
		private decimal dlMoneyDiff = 0;	//应收款差额
		private decimal dlLateFeeToPay = 0;	//应收违约金

		#region Web 窗体设计器生成的代码
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs only on the first request, so a postback keeps the user's dates and control
            // selections.
            if (!IsPostBack)
            {
                int nCompanyID = 5;
                if (Request.Params["nCompanyID"] != null)
                    nCompanyID = int.Parse(Request.Params["nCompanyID"].ToString());
                else
                    nCompanyID = int.Parse(nGetCompanyID().ToString());
                // The default dates are in the current culture's short format, which ibtGO_Click
                // later parses with the same culture.
                txtStartDate.Text = DateTime.Now.ToShortDateString();
                txtEndDate.Text = DateTime.Now.ToShortDateString();
                string strProjectID = "0";
                string strRegionID = "0";
                string strBuildingID = "0";
                string strProjectName = "";
                ((CALDETEC.Web.PublicPage.Project)UCProject).ShowBuilding(strBuildingID, strRegionID, strProjectID, "UCProject_");
                strProjectName =((CALDETEC.Web.PublicPage.Project)UCProject).GetName();
                lblTitle.Text = HttpUtility.HtmlEncode(strProjectName) +"房款结算单";
            }
        }


      
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
        {
            this.ibtGO.Click += new System.Web.UI.ImageClickEventHandler(this.ibtGO_Click);
            this.ibtConcertToExcel.Click += new System.Web.UI.ImageClickEventHandler(this.ibtConcertToExcel_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

		//获取单个楼盘销售工作进程小结的表格代码
		private void GetContractInfoTable(DataRow rowData, bool bUpdate, int iRow)
		{
			// The block is built as one string for the contract table and appended once. The
			// schedule and summary tables that follow are appended straight to lblData.Text.
			string strHTML = "";
			//背景颜色				
			string sBackColor = "white";
			
			//标题行的表格 [start]		
			strHTML += "<TABLE id=Table8 cellSpacing=0 cellPadding=0 height=20 width=98% border=0 bgColor=#42afe8>";
			strHTML += "<TR>";
			strHTML += "<TD width=10>";
			strHTML += "</TD>";
			strHTML += "<TD>";
			// Numbers the heading from 1, so the first row (iRow 0) gets heading 1.
			strHTML += "结算单" +(iRow+1) +"</TD>";
			strHTML += "<TD width=20 colspan=5>";
			strHTML += "</TD>";
			strHTML += "</TR>";
			strHTML += "</TABLE>";
			//标题行的表格 [end]
			strHTML +="<Div  style=border-color:#42AFE8;border-width:1px;border-style:solid;width:98%>";
				
			
			// Every cell value below is HTML-encoded before it is concatenated, so data containing
			// markup is shown as text.
			strHTML += "<TABLE id=Table1 height=150 cellSpacing=0 cellPadding=0 width=100% border=1 bordercolor=#42afe8 bgcolor=" + sBackColor + ">";
			strHTML += "<TR height=30>";
			strHTML += "<TD colspan=2 >买受人："  + HttpUtility.HtmlEncode(rowData["CustomerName"].ToString()) +"</TD>";
			strHTML += "<TD colspan=2>电话："  + HttpUtility.HtmlEncode(rowData["ContactPhone"].ToString()) +"</TD>";
			strHTML += "<TD colspan=2>房号：" +HttpUtility.HtmlEncode(rowData["HouseName"].ToString())+"</TD>";
			strHTML += "<TD>付款方式：</TD>";
			strHTML += "</TR>";
			strHTML += "<TR height=30>";
			strHTML += "<TD colspan=2>合同号："  + HttpUtility.HtmlEncode(rowData["ContractNo"].ToString()) +"</TD>";
			strHTML += "<TD colspan=2>签约日期："  + HttpUtility.HtmlEncode(rowData["ContractTime"].ToString()) +"</TD>";
			strHTML += "<TD>合同单价："  + HttpUtility.HtmlEncode(rowData["UnitPrice"].ToString()) +" 元</TD>";
			strHTML += "<TD>结算单价："  + HttpUtility.HtmlEncode(rowData["FinishUnitPrice"].ToString()) +"</TD>";
			strHTML += "<TD rowspan=4>"  + HttpUtility.HtmlEncode(rowData["PaymentMethod"].ToString()) +"</TD>";
			strHTML += "</TR>";
			strHTML += "<TR height=30>";
			strHTML += "<TD rowspan=3 width=2>合同约定（暂定）</TD>"; 
			strHTML += "<TD>建筑面积："  + HttpUtility.HtmlEncode(rowData["BuildArea"].ToString()) +"</TD>";
			strHTML += "<TD rowspan=3 width=2>产权登记（实测）</TD>"; 
			strHTML += "<TD>建筑面积："  + HttpUtility.HtmlEncode(rowData["FinishBuildArea"].ToString()) +"</TD>";
			strHTML += "<TD>合同总价："  + HttpUtility.HtmlEncode(rowData["SaleTotalPrices"].ToString()) +" 元</TD>";
			strHTML += "<TD>"  + HttpUtility.HtmlEncode(rowData["FinishUnitPrice"].ToString()) +" 元</TD>";
			strHTML += "</TR>";
			strHTML += "<TR height=30>";
			strHTML += "<TD>套内面积："  + HttpUtility.HtmlEncode(rowData["UseArea"].ToString()) +"</TD>";
			strHTML += "<TD>套内面积："  + HttpUtility.HtmlEncode(rowData["FinishUseArea"].ToString()) +"</TD>";
			strHTML += "<TD colSpan=2>结算总价："  + HttpUtility.HtmlEncode(rowData["FinishSaleTotalPrices"].ToString()) +" 元</TD>";
			strHTML += "</TR>";
			strHTML += "<TR height=30>";
			strHTML += "<TD>公用面积："  + HttpUtility.HtmlEncode(rowData["PublicArea"].ToString()) +"</TD>";
			strHTML += "<TD>公用面积："  + HttpUtility.HtmlEncode(rowData["FinishPublicArea"].ToString()) +"</TD>";
		    strHTML += "<TD colSpan=2>总价差额："  + HttpUtility.HtmlEncode(rowData["AreaCompensateMoney"].ToString()) +" 元</TD>";
			strHTML += "</TR>";
			strHTML += "</TABLE>";
			lblData.Text +=strHTML;

			DataTable tempTable;
			// Resets the shared totals before the schedule is read. If the try block fails or
			// finds no rows, the summary then uses zero for both values.
			dlMoneyDiff = 0;
			dlLateFeeToPay = 0;
			try
			{
				// If ContractID is not an integer or the XML cannot be loaded, the empty catch
				// skips the schedule table entirely.
				tempTable  = ShowSaleProcessFromXml(int.Parse(rowData["ContractID"].ToString()));
				
				if ((tempTable != null) && (tempTable.Rows.Count > 0))
				{
					// Must run before the lines below, because it sets dlMoneyDiff and
					// dlLateFeeToPay, which the summary uses.
					GetSaleProcessTable(tempTable,sBackColor);
				}
			}
			catch{}
					
			//结算补交/退款
			decimal dlFinishMoney = 0;//结算补交/退款
			try
			{
				// For example, an AreaCompensateMoney of 2000 and a dlMoneyDiff of 500 give 2500.
				// If the column does not parse, the result stays 0.
				dlFinishMoney = decimal.Parse(rowData["AreaCompensateMoney"].ToString()) + dlMoneyDiff;
			}
			catch{}
			decimal dlDutyStamp = 0;//印花税[建筑面积差异补款额 * 0.5‰]
			try
			{
				// Stamp duty at 0.5 per thousand of the area compensation: 2000 * 5 / 10000 = 1.
				dlDutyStamp = decimal.Parse(rowData["AreaCompensateMoney"].ToString()) * (decimal)5/(decimal)10000 ;
			}
			catch{}
			decimal dlPayToCount = 0;	//买受人应交合计
			try
			{
				// Continuing the example with a late fee of 30: 2500 + 30 + 1 = 2531. The try only
				// guards against decimal overflow.
				dlPayToCount = dlFinishMoney +  dlLateFeeToPay + dlDutyStamp;
			}
			catch{}

			lblData.Text +="<table cellSpacing=0 cellPadding=0 width=100% border=1 bordercolor=#42afe8  bgcolor=" + sBackColor + ">";
			
			// Shows the raw column text for the compensation but formats the computed amounts with
			// two decimals, so the two styles can differ on screen.
			lblData.Text +="<tr><td colspan=7>结算款：（应交/应退） <B>"+HttpUtility.HtmlEncode(rowData["AreaCompensateMoney"].ToString())+"</B> 元 ＋ （应付－实付）<B>"+dlMoneyDiff.ToString("n2",nfi)+"</B> 元  ＝ <B>" +dlFinishMoney.ToString("n2",nfi) +"</B> 元";
			lblData.Text +="  另应支付违约金 <B>" +dlLateFeeToPay.ToString("n2",nfi) +"</B> 应补交印花税 <B>"+ dlDutyStamp.ToString("n2",nfi) +"</B> 元";
			lblData.Text +="<br>结算补交/退款 <B>" +  dlPayToCount.ToString("n2",nfi) +"</B> 元";
			lblData.Text +="</td></tr></table>";
			lblData.Text +="<table cellSpacing=0 cellPadding=0 width=100% border=1 bordercolor=#42afe8  bgcolor=" + sBackColor + ">";
			lblData.Text +="<tr><td colspan=7>备注："+HttpUtility.HtmlEncode(rowData["SpecialReason"].ToString()) ;
			lblData.Text +="</td></tr></table>";

			

			lblData.Text +="<TABLE cellSpacing=0 cellPadding=0 width=100% border=1 bordercolor=#42afe8  bgcolor=" + sBackColor + ">";
			lblData.Text +="<TR>";
			lblData.Text +="<TD >出卖人（签章）： <B>" +HttpUtility.HtmlEncode(rowData["DevelopCompany"].ToString()) + "<B> </TD>";
			lblData.Text +="<TD  colspan=5>经办人 业务员： <B>" + HttpUtility.HtmlEncode(rowData["UserName"].ToString()) + "</B> 审核："+HttpUtility.HtmlEncode(rowData["SalesControl"].ToString())+"</TD>";
			lblData.Text +="<TD >买受人（签字）：          </TD>";
			lblData.Text +="</TR>";
			lblData.Text +="</TABLE>";
			
			// Closes the bordered Div opened after the heading table. It wraps the contract,
			// schedule, summary, remark and signature tables.
			lblData.Text +="</Div><br><br>";
		}

		//获取手续办理进程小结表格代码
		private void GetSaleProcessTable(DataTable table,string sBackColor)
		{
			string strHTML = "";
			// Each schedule row is 30 pixels high, so 4 rows give a table height of 120.
			int iHeigth = table.Rows.Count * 30;

			//记录应付款项汇总
			decimal dlCountMoneyToPay = 0;		//合同约定应付款项汇总
			decimal dlCountMoneyPayed = 0;		//实际付款汇总
			// Cleared again here because this method also accumulates into the shared fields, not
			// only GetContractInfoTable.
			dlLateFeeToPay = 0;		//应付违约金
			dlMoneyDiff =0 ;
			strHTML +="<TABLE  height=" + iHeigth +" cellSpacing=0 cellPadding=0 width=100%  border=1 bordercolor=#42afe8  bgcolor=" + sBackColor +">";
			
			for (int i=0;i<table.Rows.Count;i++)
			{
				strHTML +="<TR height=30>";
				if (i==0)
					strHTML +="<TD rowspan=" + (table.Rows.Count+1) + " width=5>合同约定</TD>";
				strHTML +="<TD >" + HttpUtility.HtmlEncode(table.Rows[i]["ItemName"].ToString()) +" " + HttpUtility.HtmlEncode(table.Rows[i]["FinishTimeLimit"].ToString()) +"，应付" + HttpUtility.HtmlEncode(table.Rows[i]["MoneyToPay"].ToString()) +" 元</TD>";
				if (i==0)
					strHTML +="<TD rowspan=" + (table.Rows.Count+1) + " width=5>实际付款</TD>";
				strHTML +="<TD >" + HttpUtility.HtmlEncode(table.Rows[i]["FinishTime"].ToString())  +" 实付" + HttpUtility.HtmlEncode(table.Rows[i]["MoneyPayed"].ToString()) +" 元，发票号" + HttpUtility.HtmlEncode(table.Rows[i]["ReceiptCode"].ToString()) + "</TD>";
				if (i==0)
					strHTML +="<TD rowspan=" + (table.Rows.Count+1) + " width=5>违约情况</TD>";
				strHTML +="<TD colspan=2>" + HttpUtility.HtmlEncode(table.Rows[i]["MoneyPayLeft"].ToString()) +" 元延期" + HttpUtility.HtmlEncode(table.Rows[i]["DelayDay"].ToString()) +"日，违约金"+ HttpUtility.HtmlEncode(table.Rows[i]["LateFeeToPay"].ToString()) +"元</TD>";
				strHTML +="</TR>";
				//汇总应付款项和实付款项
				try
				{
					// All three values are parsed before any is added. A row with one unparsable
					// value therefore contributes nothing to any total.
					decimal dlRowToPay = decimal.Parse(table.Rows[i]["MoneyToPay"].ToString());
					decimal dlRowPayed = decimal.Parse(table.Rows[i]["MoneyPayed"].ToString());
					decimal dlRowLateFee = decimal.Parse(table.Rows[i]["LateFeeToPay"].ToString());
					dlCountMoneyToPay += dlRowToPay;
					dlCountMoneyPayed += dlRowPayed;
					dlLateFeeToPay += dlRowLateFee;
					// A running payable-minus-paid figure that ends as the total. For example,
					// payable 1000 and 2000 against paid 1000 and 1500 leaves 500.
					dlMoneyDiff = dlCountMoneyToPay-dlCountMoneyPayed;
				}
				catch{}

			}

			strHTML +="<TR height=30>";
			strHTML +="<TD >合计：应付 <B>" + dlCountMoneyToPay.ToString("n2",nfi)  +"</B> 元</TD>";
			strHTML +="<TD >合计：实付 <B>" +  dlCountMoneyPayed.ToString("n2",nfi) +"</B> 元</TD>";
			strHTML +="<TD colspan=2>合计：应付违约金 <B>" + dlLateFeeToPay.ToString("n2",nfi) +"</B> 元</TD>";
			strHTML +="</TR>";
			
			strHTML +="</TABLE>";
			lblData.Text +=strHTML;
		}
		
		//查询
		private void ibtGO_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			DateTime beginTime = DateTime.Now;
			DateTime endTime = DateTime.Now ;
			int nUserID = nGetUserID();	
			// The same root folder from which ShowDataFromXml and ShowSaleProcessFromXml later
			// load the user's XML file.
			string AppPath = Server.MapPath("../../");
			lblData.Text = "";
			//项目代码
			CALDETEC.Web.Toolkit.CheckData ck = new CALDETEC.Web.Toolkit.CheckData();
			// A date that CheckData rejects falls back to the current time set above.
			if (ck.IfStrtoDateTime(txtStartDate.Text))
				beginTime = DateTime.Parse(txtStartDate.Text);
			if (ck.IfStrtoDateTime(txtEndDate.Text))
				endTime = DateTime.Parse(txtEndDate.Text);
			string strProjectID = ((CALDETEC.Web.PublicPage.Project)UCProject).GetProjectID() ;
			string strRegionID = ((CALDETEC.Web.PublicPage.Project)UCProject).GetRegionID();
			string strBuildingID = ((CALDETEC.Web.PublicPage.Project)UCProject).GetBuildingID();
			string strProjectName = ((CALDETEC.Web.PublicPage.Project)UCProject).GetName();
			string strCustomerName = txtCustomerName.Text;	//客户搜索条件
			lblTitle.Text = HttpUtility.HtmlEncode(strProjectName) +"房款结算单";
			//显示楼盘、区域
			((CALDETEC.Web.PublicPage.Project)UCProject).ShowBuilding(strBuildingID,strRegionID,strProjectID,"UCProject_");
			//如果是0，则替换为"-1"
			if (strProjectID == "0")
				strProjectID = "-1";
			if (strRegionID == "0")
				strRegionID = "-1";
			if (strBuildingID == "0")
				strBuildingID = "-1";
			//给xml报表文档添加销售工作进程统计的数据结点
			new CALDETEC.BusinessRules.ReportMng().WriteHouseBalanceToXml(beginTime,endTime,strProjectID,strRegionID,strBuildingID,strCustomerName,nUserID,AppPath);
			//获取统计数据并显示出来
			ShowData();
		}
		
		//获取数据并显示
		private void ShowData()
		{
			DataTable dtWorkProcess = ShowDataFromXml();
			bool bUpdate = true;
			if ((dtWorkProcess != null) && (dtWorkProcess.Rows.Count > 0))
			{
				// bUpdate alternates on every row, so the first contract gets false, the second
				// true, and so on.
				for (int i=0;i<dtWorkProcess.Rows.Count;i++) 
				{
					bUpdate = !bUpdate;
					GetContractInfoTable(dtWorkProcess.Rows[i], bUpdate,i);
				}
			}
		}
		
		//从XML中读取数据
		private DataTable ShowDataFromXml()
		{
			int nUserID = nGetUserID();
			XmlDocument xmldoc = new XmlDocument(); 
			// With no resolver, external DTDs and entities referenced by the file are not fetched.
			xmldoc.XmlResolver = null;
			string path = Server.MapPath("../../" + nUserID.ToString() + ".xml");
			xmldoc.Load (path);

			DataTable dataTable = new DataTable(); 
			string strPathIna = "";
			// The double slash matches ContractInfo elements at any depth below ReportData.
			strPathIna = "HouseBalance/ReportData//ContractInfo";
			XmlNodeList NodeList = xmldoc.SelectNodes(strPathIna);
			// With no matches, the returned table has no columns and no rows, which ShowData
			// treats as nothing to show.
			if (NodeList.Count == 0)
				return dataTable;

			XmlNode currentNode;
			int i = 0;

			// Column names come from the first node's children only. Later nodes are copied by
			// child position, so they must have their children in the same order and no more of
			// them.
			currentNode =NodeList.Item(0);
			for (i = 0; i<currentNode.ChildNodes.Count; i++)
			{
				XmlNode node=currentNode.ChildNodes[i];
				dataTable.Columns.Add(node.Name);  
			} 
			System.Collections.IEnumerator myEnumerator1; 

			myEnumerator1 =NodeList.GetEnumerator(); 

			while(myEnumerator1.MoveNext()) 
			{ 
				DataRow row = dataTable.NewRow(); 
				currentNode =(XmlNode)myEnumerator1.Current; 
				for (i=0;i<currentNode.ChildNodes.Count;i++) 
				{ 
					XmlNode node=currentNode.ChildNodes[i]; 
					row [i]= node.InnerText;
				} 
				dataTable.Rows.Add(row); 
				// Accepting after each add leaves the rows unchanged, so the table carries no
				// pending edits.
				dataTable.AcceptChanges(); 
			} 
			return dataTable;
		}

		//根据合同编号从XML中读取手续办理进程情况。
		private DataTable ShowSaleProcessFromXml(int nContractID)
		{
			int nUserID = nGetUserID();
			XmlDocument xmldoc = new XmlDocument(); 
			xmldoc.XmlResolver = null;
			string path = Server.MapPath("../../" + nUserID.ToString() + ".xml");
			xmldoc.Load (path);

			DataTable dataTable = new DataTable(); 
			string strPathIna = "";
			// The predicate selects ContractID elements whose text equals the ID. XPath compares
			// them as numbers, so ID 12 builds "...ContractID[.=12]".
			strPathIna = "HouseBalance/ReportOther/SaleProcessInfo/ContractID" +"[.=" +nContractID +"]";
			XmlNodeList NodeList = xmldoc.SelectNodes(strPathIna);
			if (NodeList.Count == 0)
				return dataTable;

			XmlNode currentNode;
			int i = 0;

			// Each match is the ContractID child, so its parent SaleProcessInfo supplies the
			// column names and, below, the row values.
			currentNode =NodeList.Item(0).ParentNode;
			for (i = 0; i<currentNode.ChildNodes.Count; i++)
			{
				XmlNode node=currentNode.ChildNodes[i];
				dataTable.Columns.Add(node.Name);  
			} 
			System.Collections.IEnumerator myEnumerator1; 

			myEnumerator1 =NodeList.GetEnumerator(); 

			while(myEnumerator1.MoveNext()) 
			{ 
				DataRow row = dataTable.NewRow(); 
				currentNode =(XmlNode)myEnumerator1.Current; 
				for (i=0;i<currentNode.ParentNode.ChildNodes.Count;i++) 
				{ 
					XmlNode node=currentNode.ParentNode.ChildNodes[i]; 
					row [i]= node.InnerText;
				} 
				dataTable.Rows.Add(row); 
				dataTable.AcceptChanges(); 
			} 
			return dataTable;
		}

		//导出EXCEL
		private void ibtConcertToExcel_Click(Object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Buffering and clearing drop any page output already produced, so only the report
			// HTML is sent.
			Response.Buffer=true;
			Response.Expires = 0;
			Response.Clear();
			Response.AppendHeader("content-type","application/vnd.ms-excel");
			Response.AppendHeader("Content-Transfer-Encoding","UTF-8");
			// Writes the label's accumulated HTML as UTF-16 text. The export is empty unless a
			// search has already filled lblData, either on the same request or from text the label
			// kept across postbacks.
			StreamWriter	d = new StreamWriter(Response.OutputStream,System.Text.Encoding.Unicode);
			d.WriteLine(lblData.Text);
			d.Close();
			// Ends the request right away, so the normal page rendering never follows the exported
			// content.
			Response.End();
		}



	}
}
