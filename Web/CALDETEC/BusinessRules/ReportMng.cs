using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Report between the pages and the data layer.</summary>
	public class ReportMng
	{

		/// <summary>
		/// Keeps the page the user is leaving in his report file (the user's "&lt;nUserID&gt;.xml"): the
		/// report page noted its own url as HistoryUrl/TempUrl (RPTPublicMethod.ShowHistoryback), and a
		/// link followed from it ("sHistoryUrl=true") adds that url to the HistoryUrl/Url list the
		/// back button returns through.
		/// </summary>
		public void WriteHistoryUrlToXml(string xmlSrcFile)
		{
			if (!File.Exists(xmlSrcFile))
				return;
			XmlDocument doc = new XmlDocument();
			doc.Load(xmlSrcFile);
			XmlElement temp = doc.SelectSingleNode("//HistoryUrl/TempUrl") as XmlElement;
			if (temp == null || temp.GetAttribute("Value") == "")
				return;
			XmlElement url = doc.CreateElement("Url");
			url.SetAttribute("Value", temp.GetAttribute("Value"));
			temp.ParentNode.AppendChild(url);
			doc.Save(xmlSrcFile);
		}

		/// <summary>Clears the back history (HistoryUrl/Url) of the user's report file when a report menu opens; what
		/// else the file holds (the customers chosen for a message, the customer analysis) stays.</summary>
		public void DeleteAllHistoryUrl(string xmlPath)
		{
			if (!File.Exists(xmlPath))
				return;
			XmlDocument doc = new XmlDocument();
			doc.Load(xmlPath);
			foreach (XmlNode url in doc.SelectNodes("//HistoryUrl/Url"))
				url.ParentNode.RemoveChild(url);
			doc.Save(xmlPath);
		}

		/// <summary>The customer events (visits, calls: the event types sEventType, "-1" for all) of the
		/// project between the dates, as CustomerVisitDetailReport/ReportData/CustomerEvent.</summary>
		public void WriteCustomerVisitDetailToXml(DateTime dtStartDate, DateTime dtEndDate, string ProjectID, int nUserID, string sLocation, string sEventType)
		{
			string sSql = "select ce.dtEventTime as EventDate, cu.sName as CustomerName, cu.sMobile as Mobile, ce.nEventTypeID as EventTypeID,"
				+ " ce.sDescription as Description, ce.sHouseName as HouseName, u.sName as UserName"
				+ " from CustomerEvents ce left join Customers cu on cu.nCustomerID = ce.nCustomerID left join Users u on u.nUserID = ce.nUserID"
				+ " where ce.dtEventTime >= @dtStart and ce.dtEventTime < dateadd(day, 1, @dtEnd)"
				+ " and " + Among("ce.nProjectID", "@ProjectID") + " and " + Among("ce.nEventTypeID", "@sEventType")
				+ " order by ce.dtEventTime";
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("sEventType", sEventType));
			AddRange(ps, dtStartDate, dtEndDate);
			WriteReportXml(UserFile(sLocation, nUserID), "CustomerVisitDetailReport", "CustomerEvent", DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray()));
		}

		/// <summary>
		/// The product sales analysis (ReportSale.aspx): the contracts signed between the dates on the
		/// houses of the project and region chosen ("-1" for all), counted per house type, house use,
		/// area range, facing and payment method, as CustomerAnalyseReport/StatGroup rows (StatGroupName,
		/// StatName, Number, Rate: % of the contracts). sXmlRptTableName and sEventType name the page's
		/// report and event kind, which the sales counted do not depend on.
		/// </summary>
		public void WriteSaleAnalyseToXml(DateTime dtStartDate, DateTime dtEndDate, string ProjectID, string sRegionID, string sXmlRptTableName, string sEventType, int nUserID, string sServerPath)
		{
			string sSql = "select isnull(h.sHouseTypeName, '') as HouseType, isnull(h.sHouseUseName, '') as HouseUse,"
				+ " case when isnull(c.dlBargainArea, 0) = 0 then '' when c.dlBargainArea < 60 then N'60平米以下' when c.dlBargainArea < 90 then N'60-90平米'"
				+ " when c.dlBargainArea < 120 then N'90-120平米' when c.dlBargainArea < 144 then N'120-144平米' else N'144平米以上' end as AreaRange,"
				+ " isnull(h.sFaceTo, '') as FaceTo, isnull(c.sPaymentMethod, '') as PaymentMethod"
				+ " from Contracts c inner join Houses h on h.nHouseID = c.nHouseID"
				+ " where isnull(c.nCancelSign, 0) = 0 and c.dtContractTime >= @dtStart and c.dtContractTime < dateadd(day, 1, @dtEnd)"
				+ " and " + Among("h.nProjectID", "@ProjectID") + " and " + Among("h.nRegionID", "@RegionID");
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("RegionID", sRegionID));
			AddRange(ps, dtStartDate, dtEndDate);
			DataTable dt = DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray());
			XmlDocument doc = ReportDocument("CustomerAnalyseReport", new string[0], new DataTable[0]);
			AddAnalysisGroups(doc.DocumentElement, dt, new string[] { "户型", "房屋用途", "面积段", "朝向", "付款方式" }, -1);
			SaveReport(doc, UserFile(sServerPath, nUserID));
		}

		/// <summary>As WriteSaleForCompanyToXml, the sales up to the end date since the start of sales.</summary>
		public void WriteSaleTotalReportForCompanyToXml(DateTime dtEndDate, string CompanyID, string ProjectID, string strReportLevel, int nUserID, string strPath, string strUnitID, string strStatLevel)
		{
			DataTable dt = SaleForCompany(new DateTime(1900, 1, 1), dtEndDate, CompanyID, ProjectID, strReportLevel, "ReportSaleTotalForCompany_Select.aspx");
			WriteReportXml(UserFile(strPath, nUserID), "SaleForCompanyReport", new string[] { "ReportData" }, new DataTable[] { dt });
		}

		/// <summary>
		/// The sales of the houses grouped by company, project or region (sReportLevel 1, 2, 3): contracts
		/// signed between the dates (count, area, amount, average price), money received on them, houses
		/// handed over, houses unsold at the end date and the share sold (Rate, %). The name of a company
		/// or project links to the next level of the report's select page.
		/// </summary>
		static DataTable SaleForCompany(DateTime dtStart, DateTime dtEnd, string CompanyID, string ProjectID, string sReportLevel, string sSelectPage)
		{
			string sID, sName, sLink;
			string sDates = " + '&dtStartDate=' + convert(char(10), @dtStart, 120) + '&dtEndDate=' + convert(char(10), @dtEnd, 120)";
			if (sReportLevel == "1")
			{
				sID = "rp.nCompanyID";
				sName = "rp.sCompanyName";
				sLink = "'" + sSelectPage + "?ReportLevel=2&nCompanyID=' + cast(x.nKeyID as varchar(20))" + sDates;
			}
			else if (sReportLevel == "2")
			{
				sID = "h.nProjectID";
				sName = "h.sProjectName";
				sLink = "'" + sSelectPage + "?ReportLevel=3&nCompanyID=' + cast(min(x.nCompanyID) as varchar(20)) + '&nProjectID=' + cast(x.nKeyID as varchar(20))" + sDates;
			}
			else
			{
				sID = "h.nRegionID";
				sName = "h.sRegionName";
				sLink = "null";
			}
			string sInRange = "x.dtContractTime >= @dtStart";
			string sSql = "select x.sKeyName as ProjectName, " + sLink + " as ProjectName_href,"
				+ " sum(case when " + sInRange + " then 1 else 0 end) as SaleCount,"
				+ " sum(case when " + sInRange + " then isnull(x.dlBargainArea, 0) else 0 end) as SaleArea,"
				+ " sum(case when " + sInRange + " then isnull(x.dlSaleTotalPrices, 0) else 0 end) as SaleAmount,"
				+ " case when sum(case when " + sInRange + " then isnull(x.dlBargainArea, 0) else 0 end) > 0"
				+ " then round(sum(case when " + sInRange + " then isnull(x.dlSaleTotalPrices, 0) else 0 end)"
				+ " / sum(case when " + sInRange + " then isnull(x.dlBargainArea, 0) else 0 end), 2) else 0 end as SaleAveragePrice,"
				+ " sum(isnull(x.BackMoney, 0)) as BackMoney,"
				+ " sum(case when x.dtGiveHouseTime >= @dtStart and x.dtGiveHouseTime < dateadd(day, 1, @dtEnd) then 1 else 0 end) as LiveInCount,"
				+ " sum(case when x.dtGiveHouseTime >= @dtStart and x.dtGiveHouseTime < dateadd(day, 1, @dtEnd) then isnull(x.dlBuildArea, 0) else 0 end) as LiveInArea,"
				+ " sum(case when x.nContractID is null then 1 else 0 end) as StorageCount,"
				+ " sum(case when x.nContractID is null then isnull(x.dlBuildArea, 0) else 0 end) as StorageArea,"
				+ " round(100.0 * count(x.nContractID) / count(*), 2) as Rate"
				+ " from (select " + sID + " as nKeyID, " + sName + " as sKeyName, rp.nCompanyID, h.dlBuildArea, c.nContractID, c.dlBargainArea,"
				+ " c.dlSaleTotalPrices, c.dtContractTime, c.dtGiveHouseTime,"
				+ " (select sum(p.dlConvertAmount) from Payments p where p.nContractID = c.nContractID"
				+ " and p.dtCreateDate >= @dtStart and p.dtCreateDate < dateadd(day, 1, @dtEnd)) as BackMoney"
				+ " from Houses h inner join RealtyProjects rp on rp.nProjectID = h.nProjectID"
				+ " left join Contracts c on c.nHouseID = h.nHouseID and isnull(c.nCancelSign, 0) = 0 and c.dtContractTime < dateadd(day, 1, @dtEnd)"
				+ " where " + Among("rp.nCompanyID", "@CompanyID") + (sReportLevel == "3" ? " and " + Among("h.nProjectID", "@ProjectID") : "") + ") x"
				+ " group by x.nKeyID, x.sKeyName order by x.sKeyName";
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("CompanyID", CompanyID));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			AddRange(ps, dtStart, dtEnd);
			return DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray());
		}

		/// <summary>The url the back button returns to: the last one kept by WriteHistoryUrlToXml, taken
		/// off the list; "" when there is none.</summary>
		public string GetHistoryUrl(string sXmlPath)
		{
			if (!File.Exists(sXmlPath))
				return "";
			XmlDocument doc = new XmlDocument();
			doc.Load(sXmlPath);
			XmlNodeList urls = doc.SelectNodes("//HistoryUrl/Url");
			if (urls.Count == 0)
				return "";
			XmlElement last = (XmlElement)urls[urls.Count - 1];
			last.ParentNode.RemoveChild(last);
			doc.Save(sXmlPath);
			return last.GetAttribute("Value");
		}

		/// <summary>
		/// The mortgages recorded between the dates counted per region and bank (house use sType), each
		/// count linking to the detail report of its region, with a total row ("总计"), as
		/// MortageStatReport/ReportData/Mortage.
		/// </summary>
		public void WriteMortageStatToXml(DateTime sStartDate, DateTime sEndDate, string ProjectID, string RegionID, string BuildingID, int sUserID, string path, string sType)
		{
			string sLink = "'ReportMortageDetail_Select.aspx?nProjectID=' + cast(h.nProjectID as varchar(20)) + '&nRegionID=' + cast(h.nRegionID as varchar(20))"
				+ " + '&dtStartDate=' + convert(char(10), @dtStart, 120) + '&dtEndDate=' + convert(char(10), @dtEnd, 120) + '&sType=' + isnull(@sType, '')";
			string sFrom = " from Guaranty g inner join Contracts c on c.nContractID = g.nContractID inner join Houses h on h.nHouseID = c.nHouseID"
				+ " where g.dtGuarantyRecordDate >= @dtStart and g.dtGuarantyRecordDate < dateadd(day, 1, @dtEnd)" + HouseFilter + UseFilter;
			string sSql = "select * from (select h.sRegionName as sRegionName, isnull(c.sTakeBank, '') as sTakeBank, count(*) as HouseNum,"
				+ " min(" + sLink + ") as HouseNum_href, sum(isnull(c.dlTakeMoney, 0)) as TakeMoney" + sFrom
				+ " group by h.nProjectID, h.nRegionID, h.sRegionName, isnull(c.sTakeBank, '')"
				+ " union all select '', N'总计', count(*), null, sum(isnull(c.dlTakeMoney, 0))" + sFrom + ") t"
				+ " order by case when t.sTakeBank = N'总计' then 1 else 0 end, t.sRegionName, t.sTakeBank";
			List<SqlParameter> ps = new List<SqlParameter>(HouseParams(ProjectID, RegionID, BuildingID));
			AddRange(ps, sStartDate, sEndDate);
			ps.Add(DbHelper.Param("sType", sType));
			WriteReportXml(UserFile(path, sUserID), "MortageStatReport", "Mortage", DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray()));
		}

		/// <summary>
		/// The customer analysis (ReportCustomerAnalyse_ixsafen.aspx): the customers with an event of the
		/// kinds sEventType ("-1" for all) between the dates in the project and region chosen, counted per
		/// sex, age range, marriage, profession, family income, living status and the medium they learnt
		/// of the project from, as CustomerAnalyseReport/StatGroup rows (StatGroupName, StatName, Number,
		/// Rate, TotalCount: the customers analysed, swatchNumber: all customers of the project) ending
		/// with a total row ("合计"), in the report file of the user nIsMSaleLeader. sExcelName names the
		/// page's report.
		/// </summary>
		public void WriteCustomerAnalyseToXml_ixsafen(DateTime tStartDate, DateTime tEndDate, string ProjectID, string sRegion, string sExcelName, string sEventType, int nIsMSaleLeader, string nMapPath)
		{
			string sSql = "select isnull(c.sSex, '') as Sex, isnull(c.sAgeRange, '') as AgeRange, isnull(c.sMarriage, '') as Marriage,"
				+ " isnull(c.sProfession, '') as Profession, isnull(c.sFamilyMonthIncome, '') as FamilyMonthIncome,"
				+ " isnull(c.sCurrentLivingStatus, '') as LivingStatus, " + CognizeMedia("c.nCustomerID") + " as CognizeMedia"
				+ " from Customers c where exists (select 1 from CustomerEvents ce where ce.nCustomerID = c.nCustomerID"
				+ " and ce.dtEventTime >= @dtStart and ce.dtEventTime < dateadd(day, 1, @dtEnd)" + EventFilter
				+ " and " + Among("ce.nEventTypeID", "@sEventType") + ")";
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("RegionID", sRegion));
			ps.Add(DbHelper.Param("sEventType", sEventType));
			AddRange(ps, tStartDate, tEndDate);
			DataTable dt = DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray());
			int nCustomers = Convert.ToInt32(DbHelper.ExecuteScalar("select count(*) from Customers c where isnull(c.nAvailableStatus, 1) <> 0 and "
				+ Among("c.nProjectID", "@ProjectID"), CommandType.Text, DbHelper.Param("ProjectID", ProjectID)));
			XmlDocument doc = ReportDocument("CustomerAnalyseReport", new string[0], new DataTable[0]);
			AddAnalysisGroups(doc.DocumentElement, dt, new string[] { "性别", "年龄段", "婚姻状况", "职业", "家庭月收入", "居住状况", "认知途径" }, nCustomers);
			SaveReport(doc, UserFile(nMapPath, nIsMSaleLeader));
		}

		/// <summary>The houses given back (applied for) between the dates, as
		/// HouseBackDetailReport/ReportData/HouseBack.</summary>
		public void WriteHouseBackDetailToXml(DateTime parseDateTime, DateTime time2, string ProjectID, string RegionID, string BuildingID, int userID, string path, string statPoint)
		{
			string sSql = "select hb.dtApplyDate as HappenDateTime, h.sProjectName as ProjectName, h.sBuildingName as BuildingName, h.sHouseName as HouseName,"
				+ " c.sCustomerName as CustomerName, c.sContractNo as ContractNo, hb.sReason as Reason, hb.sHouseBackMode as HouseBackMode,"
				+ " hb.dlBackHouseAmount as BackHouseAmount, hb.dlHandlingCharge as HandlingCharge, hb.dtMoneyBackDate as MoneyBackDate"
				+ " from HouseBacks hb inner join Contracts c on c.nContractID = hb.nContractID inner join Houses h on h.nHouseID = c.nHouseID"
				+ " where hb.dtApplyDate >= @dtStart and hb.dtApplyDate < dateadd(day, 1, @dtEnd)" + HouseFilter
				+ " order by hb.dtApplyDate";
			List<SqlParameter> ps = new List<SqlParameter>(HouseParams(ProjectID, RegionID, BuildingID));
			AddRange(ps, parseDateTime, time2);
			WriteReportXml(UserFile(path, userID), "HouseBackDetailReport", "HouseBack", DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray()));
		}

		/// <summary>The first payment step of each contract (its first process entry) finished between the
		/// condition's dates, as FirstPeriodDetailReport/ReportData/FirstPeriod.</summary>
		public void WriteFirstPeriodDetailToXml(ReportConditionDetail objCondition, string sWebPath, int nUserID)
		{
			string sSql = "select pe.dtFinishTime as FinishTime, h.sBuildingName as BuildingName, h.sHouseName as HouseName, c.sCustomerName as CustomerName,"
				+ " c.sContractNo as ContractNo, pe.sItemName as ItemName, pe.dlMoneyToPay as MoneyToPay, pe.dlMoneyPayed as MoneyPayed,"
				+ " pe.dlMoneyPayLeft as MoneyPayLeft"
				+ " from ProcessEntry pe inner join Contracts c on c.nContractID = pe.nContractID inner join Houses h on h.nHouseID = c.nHouseID"
				+ " where pe.nProcessEntryID = (select min(f.nProcessEntryID) from ProcessEntry f where f.nContractID = pe.nContractID and isnull(f.dlMoneyToPay, 0) > 0)"
				+ " and pe.dtFinishTime >= @dtStart and pe.dtFinishTime < dateadd(day, 1, @dtEnd)" + HouseFilter + CustomerFilter
				+ " order by pe.dtFinishTime";
			List<SqlParameter> ps = new List<SqlParameter>(HouseParams(IdText(objCondition.nProjectID), IdText(objCondition.nRegionID), IdText(objCondition.nBuildingID)));
			AddRange(ps, objCondition.dtBegingDate, objCondition.dtEndDate);
			ps.Add(DbHelper.Param("sCustomerName", objCondition.sCustomerName));
			WriteReportXml(UserFile(sWebPath, nUserID), "FirstPeriodDetailReport", "FirstPeriod", DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray()));
		}

		/// <summary>The contracts signed between the dates whose loan is handled for the customer
		/// (a mortgage transaction or bank loan), as ProcessMortagagelReport/ReportData/Process.</summary>
		public void WriteProcessMortagageToXml(DateTime dtStartDate, DateTime dtEndDate, string ProjectID, string RegionID, string BuildingID, int nUserID, string sServerMapPath, string sCustomerName)
		{
			string sSql = "select c.dtContractTime as ContractTime, h.sBuildingName as BuildingName, h.sHouseName as HouseName, c.sCustomerName as CustomerName,"
				+ " c.sContractNo as ContractNo, c.sTakeBank as TakeBank, c.dlTakeMoney as TakeMoney, c.sTransactionMortagage as TransactionMortagage,"
				+ " c.sMortagageBar as MortagageBar"
				+ " from Contracts c inner join Houses h on h.nHouseID = c.nHouseID"
				+ " where isnull(c.nCancelSign, 0) = 0 and (isnull(c.nTransactionMortagageID, 0) > 0 or isnull(c.dlTakeMoney, 0) > 0)"
				+ " and c.dtContractTime >= @dtStart and c.dtContractTime < dateadd(day, 1, @dtEnd)" + HouseFilter + CustomerFilter
				+ " order by c.dtContractTime";
			List<SqlParameter> ps = new List<SqlParameter>(HouseParams(ProjectID, RegionID, BuildingID));
			AddRange(ps, dtStartDate, dtEndDate);
			ps.Add(DbHelper.Param("sCustomerName", sCustomerName));
			WriteReportXml(UserFile(sServerMapPath, nUserID), "ProcessMortagagelReport", "Process", DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray()));
		}

		/// <summary>
		/// The sales of each project chosen: contracts signed and money received between the dates and
		/// since the start of sales (Total...), houses unsold at the end date and the share sold (Rate, %),
		/// as GroupSaleReport/ReportData rows.
		/// </summary>
		public void WriteGroupSaleToXml(DateTime dtStartDate, DateTime dtEndDate, string ProjectID, int nUserID, string sPath, string sStatPoint)
		{
			string sInRange = "x.dtContractTime >= @dtStart";
			string sSql = "select x.sProjectName as ProjectName,"
				+ " sum(case when " + sInRange + " then 1 else 0 end) as SaleCount,"
				+ " sum(case when " + sInRange + " then isnull(x.dlBargainArea, 0) else 0 end) as SaleArea,"
				+ " sum(case when " + sInRange + " then isnull(x.dlSaleTotalPrices, 0) else 0 end) as SaleAmount,"
				+ " sum(isnull(x.BackMoney, 0)) as BackMoney,"
				+ " count(x.nContractID) as TotalSaleCount, sum(isnull(x.dlBargainArea, 0)) as TotalSaleArea,"
				+ " sum(isnull(x.dlSaleTotalPrices, 0)) as TotalSaleAmount, sum(isnull(x.TotalBackMoney, 0)) as TotalBackMoney,"
				+ " sum(case when x.nContractID is null then 1 else 0 end) as StorageCount,"
				+ " sum(case when x.nContractID is null then isnull(x.dlBuildArea, 0) else 0 end) as StorageArea,"
				+ " round(100.0 * count(x.nContractID) / count(*), 2) as Rate"
				+ " from (select h.nProjectID, h.sProjectName, h.dlBuildArea, c.nContractID, c.dlBargainArea, c.dlSaleTotalPrices, c.dtContractTime,"
				+ " (select sum(p.dlConvertAmount) from Payments p where p.nContractID = c.nContractID"
				+ " and p.dtCreateDate >= @dtStart and p.dtCreateDate < dateadd(day, 1, @dtEnd)) as BackMoney,"
				+ " (select sum(p.dlConvertAmount) from Payments p where p.nContractID = c.nContractID"
				+ " and p.dtCreateDate < dateadd(day, 1, @dtEnd)) as TotalBackMoney"
				+ " from Houses h left join Contracts c on c.nHouseID = h.nHouseID and isnull(c.nCancelSign, 0) = 0"
				+ " and c.dtContractTime < dateadd(day, 1, @dtEnd)"
				+ " where " + Among("h.nProjectID", "@ProjectID") + ") x"
				+ " group by x.nProjectID, x.sProjectName order by x.sProjectName";
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			AddRange(ps, dtStartDate, dtEndDate);
			WriteReportXml(UserFile(sPath, nUserID), "GroupSaleReport", new string[] { "ReportData" }, new DataTable[] { DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray()) });
		}

		/// <summary>The owners of the houses contracted between the dates, with how many owners share the
		/// contract and how many houses the owner bought, as HouseOwnerDetailReport/ReportData/HouseOwner.</summary>
		public void WriteHouseOwnerDetailToXml(DateTime startDate, DateTime endDate, string ProjectID, string RegionID, string BuildingID, int nUserID, string sPath, string sCustomerName)
		{
			string sSql = "select c.dtContractTime as ContractTime, cc.sCustomerName as CustomerName, cc.sCertificateNo as CertificateNo, cc.sTelephone as Telephone,"
				+ " cc.sMobile as Mobile, cc.sAddress as Address, h.sBuildingName as BuildingName, h.sHouseName as HouseName,"
				+ " (select count(*) from ContractCustomerExtends o where o.nContractID = c.nContractID) as OwnerNum,"
				+ " (select count(*) from ContractCustomerExtends b inner join Contracts bc on bc.nContractID = b.nContractID"
				+ " where b.nCustomerID = cc.nCustomerID and isnull(bc.nCancelSign, 0) = 0) as BuyHouseNum"
				+ " from ContractCustomerExtends cc inner join Contracts c on c.nContractID = cc.nContractID inner join Houses h on h.nHouseID = c.nHouseID"
				+ " where isnull(c.nCancelSign, 0) = 0 and c.dtContractTime >= @dtStart and c.dtContractTime < dateadd(day, 1, @dtEnd)" + HouseFilter
				+ " and (isnull(@sCustomerName, '') = '' or cc.sCustomerName like '%' + @sCustomerName + '%')"
				+ " order by c.dtContractTime";
			List<SqlParameter> ps = new List<SqlParameter>(HouseParams(ProjectID, RegionID, BuildingID));
			AddRange(ps, startDate, endDate);
			ps.Add(DbHelper.Param("sCustomerName", sCustomerName));
			WriteReportXml(UserFile(sPath, nUserID), "HouseOwnerDetailReport", "HouseOwner", DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray()));
		}

		/// <summary>
		/// The calls and visits analysis (ReportCustomerAnalyse.aspx) of the period sType (1 day, 2 week,
		/// 3 month, 4 quarter, 5 half year, 6 year) starting at dtStartDate, under the root rootname: for
		/// calls (TypeValue 2, CustomerEvents.nEventTypeID 2) and visits (3) of the project, restricted to
		/// the kinds strEventType ("-1" for all), a CustomerVisitInfo each (LastNumber: the period before,
		/// Number: this period, Total: up to its end), StatGroups "信息来源" (the customers per medium they
		/// learnt of the project from) and "关注重点" (per point of concern they chose) and a StatForDay
		/// (one node per day, Name MM-dd, holding its Number).
		/// </summary>
		public void WriteCustomerAnalyseToXml(DateTime dtStartDate, DateTime dtEndDate, string ProjectID, string rootname, string strEventType, int nCreatorID, string strPath, string sType)
		{
			string sKinds = " and ce.nEventTypeID in (2, 3) and " + Among("ce.nEventTypeID", "@sEventType") + " and " + Among("ce.nProjectID", "@ProjectID");
			string sInRange = " and ce.dtEventTime >= @dtStart and ce.dtEventTime < dateadd(day, 1, @dtEnd)";
			string sTotals = "select t.nType as TypeValue, (select count(*) from CustomerEvents ce where ce.nEventTypeID = t.nType" + sKinds
				+ " and ce.dtEventTime >= @dtLast and ce.dtEventTime < @dtStart) as LastNumber,"
				+ " (select count(*) from CustomerEvents ce where ce.nEventTypeID = t.nType" + sKinds + sInRange + ") as Number,"
				+ " (select count(*) from CustomerEvents ce where ce.nEventTypeID = t.nType" + sKinds + " and ce.dtEventTime < dateadd(day, 1, @dtEnd)) as Total"
				+ " from (select 2 as nType union all select 3) t order by t.nType";
			string sDays = "select ce.nEventTypeID as nType, convert(char(10), ce.dtEventTime, 120) as StatName, count(*) as Number"
				+ " from CustomerEvents ce where 1 = 1" + sKinds + sInRange + " group by ce.nEventTypeID, convert(char(10), ce.dtEventTime, 120)";
			string sSources = "select x.nType, x.StatName, count(distinct x.nCustomerID) as Number from (select ce.nEventTypeID as nType, ce.nCustomerID, "
				+ CognizeMedia("ce.nCustomerID") + " as StatName from CustomerEvents ce where 1 = 1" + sKinds + sInRange + ") x"
				+ " group by x.nType, x.StatName order by x.nType, count(distinct x.nCustomerID) desc";
			string sCares = "select ce.nEventTypeID as nType, isnull(p.sParameterValue, isnull(p.sParameterCaption, '')) as StatName, count(distinct ce.nCustomerID) as Number"
				+ " from CustomerEvents ce inner join CustomerPurchaseLike l on l.nCustomerID = ce.nCustomerID and l.sGroupName = 'CustomerCare'"
				+ " left join RunTimeParameter p on p.sParameterName = 'CustomerCare' and p.nID = l.nPurchaseLikeID"
				+ " where 1 = 1" + sKinds + sInRange
				+ " group by ce.nEventTypeID, isnull(p.sParameterValue, isnull(p.sParameterCaption, '')) order by ce.nEventTypeID, count(distinct ce.nCustomerID) desc";
			DataTable totals = DbHelper.ExecuteTable(sTotals, CommandType.Text, AnalyseParams(dtStartDate, dtEndDate, ProjectID, strEventType, sType));
			DataTable days = DbHelper.ExecuteTable(sDays, CommandType.Text, AnalyseParams(dtStartDate, dtEndDate, ProjectID, strEventType, sType));
			DataTable sources = DbHelper.ExecuteTable(sSources, CommandType.Text, AnalyseParams(dtStartDate, dtEndDate, ProjectID, strEventType, sType));
			DataTable cares = DbHelper.ExecuteTable(sCares, CommandType.Text, AnalyseParams(dtStartDate, dtEndDate, ProjectID, strEventType, sType));

			XmlDocument doc = ReportDocument(rootname, new string[] { "CustomerVisitInfo" }, new DataTable[] { totals });
			XmlElement root = doc.DocumentElement;
			foreach (string sTypeValue in new string[] { "2", "3" })
			{
				AddStatGroup(root, "信息来源", sTypeValue, sources.Select("nType = " + sTypeValue));
				AddStatGroup(root, "关注重点", sTypeValue, cares.Select("nType = " + sTypeValue));
			}
			foreach (string sTypeValue in new string[] { "2", "3" })
			{
				XmlElement stat = (XmlElement)root.AppendChild(doc.CreateElement("StatForDay"));
				stat.SetAttribute("TypeValue", sTypeValue);
				for (DateTime day = dtStartDate.Date; day <= dtEndDate.Date; day = day.AddDays(1))
				{
					DataRow[] rows = days.Select("nType = " + sTypeValue + " and StatName = '" + day.ToString("yyyy-MM-dd") + "'");
					XmlElement item = (XmlElement)stat.AppendChild(doc.CreateElement("Day"));
					item.SetAttribute("Name", day.ToString("MM-dd"));
					AddText(item, "Number", rows.Length > 0 ? Convert.ToString(rows[0]["Number"]) : "0");
				}
			}
			SaveReport(doc, UserFile(strPath, nCreatorID));
		}

		/// <summary>The parameters of the calls and visits analysis: @dtLast starts the period before
		/// the one of sType that starts at dtStart.</summary>
		static SqlParameter[] AnalyseParams(DateTime dtStart, DateTime dtEnd, string ProjectID, string sEventType, string sType)
		{
			DateTime dtLast;
			switch (sType)
			{
				case "2": dtLast = dtStart.AddDays(-7); break;
				case "3": dtLast = dtStart.AddMonths(-1); break;
				case "4": dtLast = dtStart.AddMonths(-3); break;
				case "5": dtLast = dtStart.AddMonths(-6); break;
				case "6": dtLast = dtStart.AddYears(-1); break;
				default: dtLast = dtStart.AddDays(-1); break;
			}
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("sEventType", sEventType));
			ps.Add(DbHelper.Param("dtLast", dtLast.Date));
			AddRange(ps, dtStart, dtEnd);
			return ps.ToArray();
		}

		/// <summary>
		/// The sales work report (ReportSaleJob_Data.aspx) of the project and region chosen between the
		/// dates, as SaleJobReport/ReportData: the callers (TypeValue 2) and visitors (3) per medium they
		/// learnt of the project from (CustomerVisitInfo/StatGroup "信息来源"), the visitors new and
		/// known before (InviteToVisit), the deals (BargainInstance: priority subscriptions, those turned
		/// into orders, orders, orders signed, contracts signed directly, signed for a special reason and
		/// the subtotals), the houses given back (HouseBackInstance), the media of the customers who
		/// signed (BargainCustomerInfo/StatGroup, TypeValue -3) and the days from the customers' first
		/// contact to signing (BargainPeriods). sFileName, sType and sStatPoint name the page's report
		/// and period, whose dates the page passes.
		/// </summary>
		public void WriteSaleJobToXml(DateTime dStartDate, DateTime dEndDate, string ProjectID, string sRegionID, string sFileName, int nUserID, string path, string sType, string sStatPoint)
		{
			string sInRange = " >= @dtStart and {0} < dateadd(day, 1, @dtEnd)";
			string sHouses = " inner join Houses h on h.nHouseID = {0}.nHouseID where " + Among("h.nProjectID", "@ProjectID") + " and " + Among("h.nRegionID", "@RegionID");
			string sEvents = " and ce.dtEventTime" + string.Format(sInRange, "ce.dtEventTime") + EventFilter;
			string sSources = "select x.nType, x.StatName, count(distinct x.nCustomerID) as Number from (select ce.nEventTypeID as nType, ce.nCustomerID, "
				+ CognizeMedia("ce.nCustomerID") + " as StatName from CustomerEvents ce where ce.nEventTypeID in (2, 3)" + sEvents + ") x"
				+ " group by x.nType, x.StatName order by x.nType, count(distinct x.nCustomerID) desc";
			string sVisits = "select isnull(sum(case when x.dtFirst >= @dtStart then 1 else 0 end), 0) as NewCustomerNum,"
				+ " isnull(sum(case when x.dtFirst < @dtStart then 1 else 0 end), 0) as OldCustomerNum"
				+ " from (select ce.nCustomerID, (select min(e.dtEventTime) from CustomerEvents e where e.nCustomerID = ce.nCustomerID) as dtFirst"
				+ " from CustomerEvents ce where ce.nEventTypeID = 3" + sEvents + " group by ce.nCustomerID) x";
			string sSigned = "c.dtContractTime" + string.Format(sInRange, "c.dtContractTime");
			string sOrdered = "convert(char(10), c.dtSalesTime, 120) < convert(char(10), c.dtContractTime, 120)";
			string sDeals = "select (select count(*) from PrecedencyContracts pc" + string.Format(sHouses, "pc") + " and pc.dtSalesTime" + string.Format(sInRange, "pc.dtSalesTime") + ") as PrecedencyNum,"
				+ " (select count(*) from PrecedencyContracts pc" + string.Format(sHouses, "pc") + " and pc.nContractID is not null and pc.dtContractTime" + string.Format(sInRange, "pc.dtContractTime") + ") as PrecedencyToOrder,"
				+ " (select count(*) from Contracts c" + string.Format(sHouses, "c") + " and c.dtSalesTime" + string.Format(sInRange, "c.dtSalesTime")
				+ " and not exists (select 1 from PrecedencyContracts p where p.nContractID = c.nContractID)) as OrderNum,"
				+ " (select count(*) from Contracts c" + string.Format(sHouses, "c") + " and " + sSigned + " and isnull(c.sSpecialReason, '') = '' and " + sOrdered + ") as OrderToSign,"
				+ " (select count(*) from Contracts c" + string.Format(sHouses, "c") + " and " + sSigned + " and isnull(c.sSpecialReason, '') = '' and (c.dtSalesTime is null or not " + sOrdered + ")) as SignNum,"
				+ " (select count(*) from Contracts c" + string.Format(sHouses, "c") + " and " + sSigned + " and isnull(c.sSpecialReason, '') <> '') as SpecialSign";
			string sBacks = "select (select count(*) from PrecedencyContracts pc" + string.Format(sHouses, "pc") + " and pc.nContractID is null and pc.dtExpireDate" + string.Format(sInRange, "pc.dtExpireDate") + ") as BackPrecedencyNum,"
				+ " (select count(*) from HouseBacks hb inner join Contracts c on c.nContractID = hb.nContractID" + string.Format(sHouses, "c")
				+ " and hb.dtApplyDate" + string.Format(sInRange, "hb.dtApplyDate") + " and c.dtContractTime is null) as BackOrderNum,"
				+ " (select count(*) from HouseBacks hb inner join Contracts c on c.nContractID = hb.nContractID" + string.Format(sHouses, "c")
				+ " and hb.dtApplyDate" + string.Format(sInRange, "hb.dtApplyDate") + " and c.dtContractTime is not null) as BackSignNum";
			string sSignedSources = "select x.StatName, count(distinct x.nCustomerID) as Number from (select cc.nCustomerID, " + CognizeMedia("cc.nCustomerID") + " as StatName"
				+ " from Contracts c inner join ContractCustomerExtends cc on cc.nContractID = c.nContractID" + string.Format(sHouses, "c") + " and " + sSigned + ") x"
				+ " group by x.StatName order by count(distinct x.nCustomerID) desc";
			string sDays = "datediff(day, isnull((select min(e.dtEventTime) from CustomerEvents e inner join ContractCustomerExtends cc on cc.nCustomerID = e.nCustomerID"
				+ " where cc.nContractID = c.nContractID), c.dtContractTime), c.dtContractTime)";
			string sPeriods = "select isnull(sum(case when x.nDays <= 3 then 1 else 0 end), 0) as InThreeDay,"
				+ " isnull(sum(case when x.nDays > 3 and x.nDays <= 7 then 1 else 0 end), 0) as InOneWeek,"
				+ " isnull(sum(case when x.nDays > 7 and x.nDays <= 14 then 1 else 0 end), 0) as InTwoWeek,"
				+ " isnull(sum(case when x.nDays > 14 and x.nDays <= 30 then 1 else 0 end), 0) as InOneMonth,"
				+ " isnull(sum(case when x.nDays > 30 and x.nDays <= 91 then 1 else 0 end), 0) as InThreeMonth,"
				+ " isnull(sum(case when x.nDays > 91 and x.nDays <= 183 then 1 else 0 end), 0) as InSixMonth,"
				+ " isnull(sum(case when x.nDays > 183 and x.nDays <= 365 then 1 else 0 end), 0) as InOneYear,"
				+ " isnull(sum(case when x.nDays > 365 then 1 else 0 end), 0) as OutOneYear"
				+ " from (select " + sDays + " as nDays from Contracts c" + string.Format(sHouses, "c") + " and " + sSigned + ") x";

			DataTable deals = SaleJobTable(sDeals, dStartDate, dEndDate, ProjectID, sRegionID);
			deals.Columns.Add("NewOrderNum", typeof(int), "PrecedencyToOrder + OrderNum");
			deals.Columns.Add("NewSignNum", typeof(int), "OrderToSign + SignNum + SpecialSign");
			XmlDocument doc = ReportDocument("SaleJobReport",
				new string[] { "ReportData/InviteToVisit", "ReportData/BargainInstance", "ReportData/HouseBackInstance", "ReportData/BargainPeriods" },
				new DataTable[] { SaleJobTable(sVisits, dStartDate, dEndDate, ProjectID, sRegionID), deals,
					SaleJobTable(sBacks, dStartDate, dEndDate, ProjectID, sRegionID), SaleJobTable(sPeriods, dStartDate, dEndDate, ProjectID, sRegionID) });
			XmlElement data = (XmlElement)doc.DocumentElement.SelectSingleNode("ReportData");
			XmlElement visitors = (XmlElement)data.InsertBefore(doc.CreateElement("CustomerVisitInfo"), data.FirstChild);
			DataTable sources = SaleJobTable(sSources, dStartDate, dEndDate, ProjectID, sRegionID);
			AddStatGroup(visitors, "信息来源", "2", sources.Select("nType = 2"));
			AddStatGroup(visitors, "信息来源", "3", sources.Select("nType = 3"));
			XmlElement signers = (XmlElement)data.InsertBefore(doc.CreateElement("BargainCustomerInfo"), data.SelectSingleNode("BargainPeriods"));
			AddStatGroup(signers, "信息来源", "-3", SaleJobTable(sSignedSources, dStartDate, dEndDate, ProjectID, sRegionID).Select());
			SaveReport(doc, UserFile(path, nUserID));
		}

		static DataTable SaleJobTable(string sSql, DateTime dtStart, DateTime dtEnd, string ProjectID, string sRegionID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("RegionID", sRegionID));
			AddRange(ps, dtStart, dtEnd);
			return DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray());
		}

		/// <summary>The bank loans of the contracts signed between the dates (bank nTakeBank and payment
		/// template nPaymentTemplate, "" or "-1" for all), with the dates and counts of their house papers
		/// and mortgages ("1900-01-01" when none), as BankStatisticReport/ReportData/BankStatistic.</summary>
		public void WriteBankStatisticReportToXml(string StartDate, string EndDate, string nTakeBank, string nPaymentTemplate, string ProjectID, string RegionID, string BuildingID, int nUserID, string sPath)
		{
			string sSql = "select c.sTakeBank as BankName, pt.sTemplateName as PaymentTemplate, h.sBuildingName as BuildingName, h.sHouseName as HouseName,"
				+ " c.sCustomerName as CustomerName, c.sContractNo as ContractNo, c.dlTakeMoney as TakeMoney, isnull(c.dtContractTime, '19000101') as TakeDate,"
				+ " isnull((select max(hp.dtTakePaperDate) from HousePapers hp where hp.nHouseID = c.nHouseID), '19000101') as HousePaperTime,"
				+ " (select count(*) from HousePapers hp where hp.nHouseID = c.nHouseID) as HousePaperCount,"
				+ " isnull((select max(g.dtGuarantyRecordDate) from Guaranty g where g.nContractID = c.nContractID), '19000101') as HouseGuarantyTime,"
				+ " (select count(*) from Guaranty g where g.nContractID = c.nContractID) as HouseGuarantyCount"
				+ " from Contracts c inner join Houses h on h.nHouseID = c.nHouseID left join PaymentTemplate pt on pt.nPaymentTemplateID = c.nPaymentTemplateID"
				+ " where isnull(c.nCancelSign, 0) = 0 and isnull(c.dlTakeMoney, 0) > 0"
				+ " and c.dtContractTime >= @dtStart and c.dtContractTime < dateadd(day, 1, @dtEnd)" + HouseFilter
				+ " and " + Among("c.nTakeBankID", "@nTakeBank") + " and " + Among("c.nPaymentTemplateID", "@nPaymentTemplate")
				+ " order by c.sTakeBank, c.dtContractTime";
			List<SqlParameter> ps = new List<SqlParameter>(HouseParams(ProjectID, RegionID, BuildingID));
			AddRange(ps, DateTime.Parse(StartDate), DateTime.Parse(EndDate));
			ps.Add(DbHelper.Param("nTakeBank", nTakeBank));
			ps.Add(DbHelper.Param("nPaymentTemplate", nPaymentTemplate));
			WriteReportXml(UserFile(sPath, nUserID), "BankStatisticReport", "BankStatistic", DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray()));
		}

		/// <summary>The priority subscriptions taken between the dates, as
		/// BigSubscribeDetailReport/ReportData/BigSubscribe.</summary>
		public void WriteBigSubscribeItemToXml(DateTime dtStartDate, DateTime dtEndDate, string ProjectID, string RegionID, string BuildingID, int nUserID, string sPathRoot)
		{
			string sSql = "select pc.dtSalesTime as Date, pc.sPriorityNo as PriorityNo, pc.sCustomerName as CustomerName, pc.sContactPhone as ContactPhone,"
				+ " h.sBuildingName as BuildingName, h.sHouseName as HouseName, pc.dlSincerityAmount as SincerityAmount, pc.dlSaleTotalPrices as TotalPrices,"
				+ " pc.dtExpireDate as ExpireDate, pc.sSales as Sales"
				+ " from PrecedencyContracts pc inner join Houses h on h.nHouseID = pc.nHouseID"
				+ " where pc.dtSalesTime >= @dtStart and pc.dtSalesTime < dateadd(day, 1, @dtEnd)" + HouseFilter
				+ " order by pc.dtSalesTime";
			List<SqlParameter> ps = new List<SqlParameter>(HouseParams(ProjectID, RegionID, BuildingID));
			AddRange(ps, dtStartDate, dtEndDate);
			WriteReportXml(UserFile(sPathRoot, nUserID), "BigSubscribeDetailReport", "BigSubscribe", DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray()));
		}

		/// <summary>
		/// The settlement sheets of the houses measured at completion whose contracts were signed between
		/// the dates: the contract with its areas and prices as signed and as finished
		/// (HouseBalance/ReportData/ContractInfo), and its payment steps (HouseBalance/ReportOther/SaleProcessInfo).
		/// </summary>
		public void WriteHouseBalanceToXml(DateTime beginTime, DateTime endTime, string strProjectID, string strRegionID, string strBuildingID, string strCustomerName, int nUserID, string AppPath)
		{
			string sFrom = " from Contracts c inner join Houses h on h.nHouseID = c.nHouseID"
				+ " where isnull(c.nCancelSign, 0) = 0 and isnull(h.dlFinishBuildArea, 0) > 0"
				+ " and c.dtContractTime >= @dtStart and c.dtContractTime < dateadd(day, 1, @dtEnd)" + HouseFilter + CustomerFilter;
			string sContracts = "select c.nContractID as ContractID, c.sCustomerName as CustomerName,"
				+ " (select top 1 cc.sTelephone from ContractCustomerExtends cc where cc.nContractID = c.nContractID) as ContactPhone,"
				+ " h.sHouseName as HouseName, c.sContractNo as ContractNo, c.dtContractTime as ContractTime, c.sPaymentMethod as PaymentMethod,"
				+ " isnull(c.dlSaleUnitPrice, 0) as UnitPrice, isnull(c.dlSaleTotalPrices, 0) as SaleTotalPrices,"
				+ " isnull(h.dlBuildArea, 0) as BuildArea, isnull(h.dlUseArea, 0) as UseArea, isnull(h.dlPublicArea, 0) as PublicArea,"
				+ " h.dlFinishBuildArea as FinishBuildArea, isnull(h.dlFinishUseArea, 0) as FinishUseArea, isnull(h.dlFinishPublicArea, 0) as FinishPublicArea,"
				+ " round((isnull(c.dlSaleTotalPrices, 0) + isnull(c.dlAreaCompensateMoney, 0)) / h.dlFinishBuildArea, 2) as FinishUnitPrice,"
				+ " isnull(c.dlSaleTotalPrices, 0) + isnull(c.dlAreaCompensateMoney, 0) as FinishSaleTotalPrices,"
				+ " isnull(c.dlAreaCompensateMoney, 0) as AreaCompensateMoney, c.sSpecialReason as SpecialReason,"
				+ " h.sDevelopCompany as DevelopCompany, isnull(nullif(c.sSales, ''), (select u.sName from Users u where u.nUserID = c.nUserID)) as UserName, '' as SalesControl"
				+ sFrom + " order by c.dtContractTime";
			string sProcess = "select pe.nContractID as ContractID, pe.sItemName as ItemName, pe.dtFinishTimeLimit as FinishTimeLimit, pe.dtFinishTime as FinishTime,"
				+ " isnull(pe.dlMoneyToPay, 0) as MoneyToPay, isnull(pe.dlMoneyPayed, 0) as MoneyPayed, isnull(pe.dlMoneyPayLeft, 0) as MoneyPayLeft,"
				+ " isnull(pe.dlLateFeeToPay, 0) as LateFeeToPay,"
				+ " case when pe.dtFinishTime > pe.dtFinishTimeLimit then datediff(day, pe.dtFinishTimeLimit, pe.dtFinishTime) else 0 end as DelayDay,"
				+ " (select top 1 p.sReceiptCode from Payments p where p.nProcessID = pe.nProcessID and p.nContractID = pe.nContractID) as ReceiptCode"
				+ " from ProcessEntry pe where pe.nContractID in (select c.nContractID" + sFrom + ")"
				+ " order by pe.nContractID, pe.dtFinishTimeLimit";
			List<SqlParameter> ps = new List<SqlParameter>(HouseParams(strProjectID, strRegionID, strBuildingID));
			AddRange(ps, beginTime, endTime);
			ps.Add(DbHelper.Param("sCustomerName", strCustomerName));
			DataTable contracts = DbHelper.ExecuteTable(sContracts, CommandType.Text, ps.ToArray());
			ps = new List<SqlParameter>(HouseParams(strProjectID, strRegionID, strBuildingID));
			AddRange(ps, beginTime, endTime);
			ps.Add(DbHelper.Param("sCustomerName", strCustomerName));
			DataTable steps = DbHelper.ExecuteTable(sProcess, CommandType.Text, ps.ToArray());
			WriteReportXml(UserFile(AppPath, nUserID), "HouseBalance", new string[] { "ReportData/ContractInfo", "ReportOther/SaleProcessInfo" }, new DataTable[] { contracts, steps });
		}

		/// <summary>The mortgages recorded between the dates (house use sType, customer name containing
		/// CustomerName), as MortageDetailReport/ReportData/Mortage.</summary>
		public void WriteMortageDetailToXml(DateTime varStartDatetime, DateTime varEndDatetime, string ProjectID, string RegionID, string BuildingID, int nUserID, string sWebRoot, string sType, string CustomerName)
		{
			string sSql = "select h.sRegionName as sRegionName, h.sBuildingName as BuildingName, h.sHouseName as HouseName, c.sCustomerName as CustomerName,"
				+ " c.sContractNo as ContractNo, c.sTakeBank as TakeBank, c.dlTakeMoney as TakeMoney, c.nTakePeriodNo as TakePeriodNo,"
				+ " g.dtGuarantyRecordDate as GuarantyRecordDate, g.dtDeliverToBankDate as DeliverToBankDate, g.dtFinishDate as FinishDate"
				+ " from Guaranty g inner join Contracts c on c.nContractID = g.nContractID inner join Houses h on h.nHouseID = c.nHouseID"
				+ " where g.dtGuarantyRecordDate >= @dtStart and g.dtGuarantyRecordDate < dateadd(day, 1, @dtEnd)" + HouseFilter + UseFilter + CustomerFilter
				+ " order by h.sRegionName, g.dtGuarantyRecordDate";
			List<SqlParameter> ps = new List<SqlParameter>(HouseParams(ProjectID, RegionID, BuildingID));
			AddRange(ps, varStartDatetime, varEndDatetime);
			ps.Add(DbHelper.Param("sType", sType));
			ps.Add(DbHelper.Param("sCustomerName", CustomerName));
			WriteReportXml(UserFile(sWebRoot, nUserID), "MortageDetailReport", "Mortage", DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray()));
		}

		/// <summary>The houses subscribed between the dates, as SubscribeDetailReport/ReportData/Subscribe.</summary>
		public void WriteSubscribeItemToXml(DateTime dtStartDate, DateTime dtEndDate, string ProjectID, string RegionID, string BuildingID, int nUserID, string sPath)
		{
			string sSql = "select c.dtSalesTime as Date, h.sProjectName as ProjectName, h.sBuildingName as BuildingName, h.sHouseName as HouseName,"
				+ " c.sCustomerName as CustomerName, isnull(nullif(c.sSubscribeNo, ''), c.nContractID) as SubscribeNo, c.dlBuildArea as BuildArea, c.dlSaleUnitPrice as UnitPrice,"
				+ " c.dlSaleTotalPrices as TotalPrices, isnull(nullif(c.sSales, ''), u.sName) as Sales"
				+ " from Contracts c inner join Houses h on h.nHouseID = c.nHouseID left join Users u on u.nUserID = c.nUserID"
				+ " where isnull(c.nCancelSign, 0) = 0 and c.dtSalesTime >= @dtStart and c.dtSalesTime < dateadd(day, 1, @dtEnd)" + HouseFilter
				+ " order by c.dtSalesTime";
			List<SqlParameter> ps = new List<SqlParameter>(HouseParams(ProjectID, RegionID, BuildingID));
			AddRange(ps, dtStartDate, dtEndDate);
			WriteReportXml(UserFile(sPath, nUserID), "SubscribeDetailReport", "Subscribe", DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray()));
		}

		/// <summary>The sales of the project(s) day by day between the dates (FinishDay), as
		/// SaleInstanceForDayReport/ReportData/ProjectSaleInstance.</summary>
		public void WriteSaleInstanceForDayToXml(DateTime dtStartDate, DateTime dtEndDate, string ProjectID, int nUserID, string pathXml)
		{
			WriteReportXml(UserFile(pathXml, nUserID), "SaleInstanceForDayReport", "ProjectSaleInstance", SaleInstance(dtStartDate, dtEndDate, ProjectID, "FinishDay", 10));
		}

		/// <summary>The changes of house applied for between the dates, for the project, region,
		/// building, house use and customer of the condition, as HouseChangesReport/ReportData/HouseChanges.</summary>
		public void WriteHouseChangesDetailToXml(ReportConditionDetail ConditionDetail, DateTime StartDate, DateTime EndDate, string sXmlPath, int nUserID)
		{
			string sSql = "select hc.dtApplyDate as ApplyDate, h.sProjectName as ProjectName, h.sHouseName as OldHouseName, nh.sHouseName as NewHouseName,"
				+ " c.sCustomerName as CustomerName, hc.dlOldPrices as OldPrices, hc.dlNewPrices as NewPrices, hc.dlHandlingCharge as HandlingCharge,"
				+ " hc.sReason as Reason"
				+ " from HouseChanges hc inner join Contracts c on c.nContractID = hc.nOldContractID inner join Houses h on h.nHouseID = hc.nOldHouseID"
				+ " left join Houses nh on nh.nHouseID = hc.nNewHouseID"
				+ " where hc.dtApplyDate >= @dtStart and hc.dtApplyDate < dateadd(day, 1, @dtEnd)" + HouseFilter + UseFilter + CustomerFilter
				+ " order by hc.dtApplyDate";
			List<SqlParameter> ps = new List<SqlParameter>(HouseParams(IdText(ConditionDetail.nProjectID), IdText(ConditionDetail.nRegionID), IdText(ConditionDetail.nBuildingID)));
			AddRange(ps, StartDate, EndDate);
			ps.Add(DbHelper.Param("sType", IdText(ConditionDetail.nHouseUseID)));
			ps.Add(DbHelper.Param("sCustomerName", ConditionDetail.sCustomerName));
			WriteReportXml(UserFile(sXmlPath, nUserID), "HouseChangesReport", "HouseChanges", DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray()));
		}

		/// <summary>The houses not sold (no contract in force) of the project, region and buildings
		/// ("-1" for all), as EmptyHouseDetail/ReportData/EmptyHouse in the user's report file.</summary>
		public void WriteEmptyHouseDetailToXml(string ProjectID, string RegionID, string BuildingID, int UserID, string xmlSrcFile)
		{
			string sSql = "select h.sProjectName as ProjectName, h.sRegionName as RegionName, h.sBuildingName as BuildingName,"
				+ " h.sHouseName as HouseName, h.sHouseTypeName as HouseTypeName, h.sFaceTo as FaceTo, h.dlBuildArea as BuildArea,"
				+ " h.dlUnitPrice as UnitPrice, h.dlTotalPrices as TotalPrices, h.sSaleStatusDesc as SaleStatus"
				+ " from Houses h where not exists (select 1 from Contracts c where c.nHouseID = h.nHouseID and isnull(c.nCancelSign, 0) = 0)"
				+ HouseFilter + " order by h.sRegionName, h.sBuildingName, h.sHouseName";
			DataTable dt = DbHelper.ExecuteTable(sSql, CommandType.Text, HouseParams(ProjectID, RegionID, BuildingID));
			WriteReportXml(UserFile(xmlSrcFile, UserID), "EmptyHouseDetail", "EmptyHouse", dt);
		}

		/// <summary>The sales between the dates per company (report level 1), per project of the companies
		/// (2) or per region of the projects (3), as SaleForCompanyReport/ReportData rows.</summary>
		public void WriteSaleForCompanyToXml(DateTime dtStartDateTime, DateTime dtEndDateTime, string CompanyID, string ProjectID, string sReportLevel, int nUserID, string sAbsolutePath, string sCompanyID, string sStatLevel)
		{
			DataTable dt = SaleForCompany(dtStartDateTime, dtEndDateTime, CompanyID, ProjectID, sReportLevel, "ReportSaleForCompany_Select.aspx");
			WriteReportXml(UserFile(sAbsolutePath, nUserID), "SaleForCompanyReport", new string[] { "ReportData" }, new DataTable[] { dt });
		}

		/// <summary>
		/// The sales trend month by month (StatDateName yyyy-MM) between the dates, of the companies (report
		/// level 1, 2) or projects (3) chosen: contracts signed, money received and houses handed over in the
		/// month, houses unsold at its end, as SaleForCompanyReport/ReportData rows.
		/// </summary>
		public void WriteSaleDirectionForCompanyToXml(DateTime startDate, DateTime endDate, string CompanyID, string ProjectID, string sReportLevel, int nUserID, string sBasePath, string sTableType)
		{
			string sHouses = "select h.nHouseID, h.dlBuildArea from Houses h inner join RealtyProjects rp on rp.nProjectID = h.nProjectID"
				+ " where " + Among("rp.nCompanyID", "@CompanyID") + (sReportLevel == "3" ? " and " + Among("h.nProjectID", "@ProjectID") : "");
			string sSql = "select m.StatDateName, m.SaleCount, m.SaleArea, m.SaleAmount,"
				+ " case when m.SaleArea > 0 then round(m.SaleAmount / m.SaleArea, 2) else 0 end as SaleAveragePrice,"
				+ " isnull((select sum(p.dlConvertAmount) from Payments p inner join Contracts pc on pc.nContractID = p.nContractID"
				+ " where pc.nHouseID in (select hs.nHouseID from (" + sHouses + ") hs) and convert(char(7), p.dtCreateDate, 120) = m.StatDateName), 0) as BackMoney,"
				+ " (select count(*) from Contracts gc where gc.nHouseID in (select hs.nHouseID from (" + sHouses + ") hs) and isnull(gc.nCancelSign, 0) = 0"
				+ " and convert(char(7), gc.dtGiveHouseTime, 120) = m.StatDateName) as LiveInCount,"
				+ " isnull((select sum(gc.dlBuildArea) from Contracts gc where gc.nHouseID in (select hs.nHouseID from (" + sHouses + ") hs) and isnull(gc.nCancelSign, 0) = 0"
				+ " and convert(char(7), gc.dtGiveHouseTime, 120) = m.StatDateName), 0) as LiveInArea,"
				+ " (select count(*) from (" + sHouses + ") hs where not exists (select 1 from Contracts sc where sc.nHouseID = hs.nHouseID"
				+ " and isnull(sc.nCancelSign, 0) = 0 and convert(char(7), sc.dtContractTime, 120) <= m.StatDateName)) as StorageCount,"
				+ " isnull((select sum(hs.dlBuildArea) from (" + sHouses + ") hs where not exists (select 1 from Contracts sc where sc.nHouseID = hs.nHouseID"
				+ " and isnull(sc.nCancelSign, 0) = 0 and convert(char(7), sc.dtContractTime, 120) <= m.StatDateName)), 0) as StorageArea"
				+ " from (select convert(char(7), c.dtContractTime, 120) as StatDateName, count(*) as SaleCount,"
				+ " sum(isnull(c.dlBargainArea, 0)) as SaleArea, sum(isnull(c.dlSaleTotalPrices, 0)) as SaleAmount"
				+ " from Contracts c inner join (" + sHouses + ") hs on hs.nHouseID = c.nHouseID"
				+ " where isnull(c.nCancelSign, 0) = 0 and c.dtContractTime >= @dtStart and c.dtContractTime < dateadd(day, 1, @dtEnd)"
				+ " group by convert(char(7), c.dtContractTime, 120)) m order by m.StatDateName";
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("CompanyID", CompanyID));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			AddRange(ps, startDate, endDate);
			WriteReportXml(UserFile(sBasePath, nUserID), "SaleForCompanyReport", new string[] { "ReportData" }, new DataTable[] { DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray()) });
		}

		/// <summary>
		/// The houses sold (a contract in force signed by the end date) and unsold, summed per house use
		/// (GroupName), build type (StatTypeName) and house type (HouseType), of the company's projects
		/// and regions chosen ("0" or "-1" for all); a name given keeps only its rows. Written as
		/// HousesSaleAnalyseReport/ReportData/SaleHouse; the sales of the period are SaleCount/SaleArea/SaleAmount.
		/// </summary>
		public void WriteHousesSaleAnalyseToXml(DateTime dtStartDate, DateTime dtEndDate, string CompanyID, string ProjectID, string nRegionID, string StatisticPoint, string GroupName, string StatTypeName, string HouseType, int nUserID, string sWebRootPath)
		{
			string sSql = "select isnull(h.sHouseUseName, '') as GroupName, isnull(h.sBuildType, '') as StatTypeName, isnull(h.sHouseTypeName, '') as HouseType,"
				+ " count(*) as TotalCount, sum(isnull(h.dlBuildArea, 0)) as TotalArea,"
				+ " sum(case when c.nContractID is not null then 1 else 0 end) as SoldCount,"
				+ " sum(case when c.nContractID is not null then isnull(c.dlBargainArea, 0) else 0 end) as SoldArea,"
				+ " sum(case when c.dtContractTime >= @dtStart then 1 else 0 end) as SaleCount,"
				+ " sum(case when c.dtContractTime >= @dtStart then isnull(c.dlBargainArea, 0) else 0 end) as SaleArea,"
				+ " sum(case when c.dtContractTime >= @dtStart then isnull(c.dlSaleTotalPrices, 0) else 0 end) as SaleAmount,"
				+ " sum(case when c.nContractID is null then 1 else 0 end) as UnSaleCount,"
				+ " sum(case when c.nContractID is null then isnull(h.dlBuildArea, 0) else 0 end) as UnSaleArea,"
				+ " sum(case when c.nContractID is null then isnull(h.dlTotalPrices, 0) else 0 end) as UnSaleAmount"
				+ " from Houses h inner join RealtyProjects rp on rp.nProjectID = h.nProjectID"
				+ " left join Contracts c on c.nHouseID = h.nHouseID and isnull(c.nCancelSign, 0) = 0 and c.dtContractTime < dateadd(day, 1, @dtEnd)"
				+ " where " + Among("rp.nCompanyID", "@CompanyID") + " and " + Among("h.nProjectID", "@ProjectID") + " and " + Among("h.nRegionID", "@RegionID")
				+ " and (isnull(@GroupName, '') in ('', '0') or h.sHouseUseName = @GroupName)"
				+ " and (isnull(@StatTypeName, '') in ('', '0') or h.sBuildType = @StatTypeName)"
				+ " and (isnull(@HouseType, '') in ('', '0') or h.sHouseTypeName = @HouseType)"
				+ " group by isnull(h.sHouseUseName, ''), isnull(h.sBuildType, ''), isnull(h.sHouseTypeName, '')"
				+ " order by 1, 2, 3";
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("CompanyID", CompanyID));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("RegionID", nRegionID));
			ps.Add(DbHelper.Param("GroupName", GroupName));
			ps.Add(DbHelper.Param("StatTypeName", StatTypeName));
			ps.Add(DbHelper.Param("HouseType", HouseType));
			AddRange(ps, dtStartDate, dtEndDate);
			WriteReportXml(UserFile(sWebRootPath, nUserID), "HousesSaleAnalyseReport", "SaleHouse", DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray()));
		}

		/// <summary>
		/// The sales report of the period (ReportSale_Data.aspx) for the project(s) chosen, as SaleReport:
		/// StatInfo/CustomerVisitInfo (calls, visits, orders, contracts signed and houses given back: the
		/// period's Number, Area and Amount and the Total up to its end), StatInfo/SaleInstance (per
		/// house use: sold in the period, sold in all, unsold, all houses), SaleDetail/Building (per
		/// building, in region order: houses put on sale, sold in the period and in all, the period's
		/// signed area and amount, unsold), SaleAmount (money received in the period besides and from
		/// mortgages, up to the end and in its year) and SaleTotalStat/Product (per house type: houses,
		/// sold, their area and amount, unsold). sDatabase names the page's report kind.
		/// </summary>
		public void WriteSaleToXml(DateTime dStartDate, DateTime dEndDate, string ProjectID, int UserID, string path, string sDatabase)
		{
			string sProject = Among("h.nProjectID", "@ProjectID");
			string sEvents = "(select count(*) from CustomerEvents ce where ce.nEventTypeID = {0} and " + Among("ce.nProjectID", "@ProjectID") + " and ce.dtEventTime >= {1} and ce.dtEventTime < dateadd(day, 1, @dtEnd))";
			string sContracts = "(select {0} from Contracts c inner join Houses h on h.nHouseID = c.nHouseID where " + sProject + " and {1} >= {2} and {1} < dateadd(day, 1, @dtEnd))";
			string sBacks = "(select {0} from HouseBacks hb inner join Contracts c on c.nContractID = hb.nContractID inner join Houses h on h.nHouseID = c.nHouseID"
				+ " where " + sProject + " and hb.dtApplyDate >= {1} and hb.dtApplyDate < dateadd(day, 1, @dtEnd))";
			string sFirst = "'19000101'";
			string sVisitInfo = "select N'来电' as Name, " + string.Format(sEvents, 2, "@dtStart") + " as Number, " + string.Format(sEvents, 2, sFirst) + " as Total, 0 as Area, 0 as Amount"
				+ " union all select N'来访', " + string.Format(sEvents, 3, "@dtStart") + ", " + string.Format(sEvents, 3, sFirst) + ", 0, 0"
				+ " union all select N'认购', " + string.Format(sContracts, "count(*)", "c.dtSalesTime", "@dtStart") + ", " + string.Format(sContracts, "count(*)", "c.dtSalesTime", sFirst) + ", "
				+ string.Format(sContracts, "isnull(sum(c.dlBargainArea), 0)", "c.dtSalesTime", "@dtStart") + ", " + string.Format(sContracts, "isnull(sum(c.dlSaleTotalPrices), 0)", "c.dtSalesTime", "@dtStart")
				+ " union all select N'签约', " + string.Format(sContracts, "count(*)", "c.dtContractTime", "@dtStart") + ", " + string.Format(sContracts, "count(*)", "c.dtContractTime", sFirst) + ", "
				+ string.Format(sContracts, "isnull(sum(c.dlBargainArea), 0)", "c.dtContractTime", "@dtStart") + ", " + string.Format(sContracts, "isnull(sum(c.dlSaleTotalPrices), 0)", "c.dtContractTime", "@dtStart")
				+ " union all select N'退房', " + string.Format(sBacks, "count(*)", "@dtStart") + ", " + string.Format(sBacks, "count(*)", sFirst) + ", "
				+ string.Format(sBacks, "isnull(sum(c.dlBargainArea), 0)", "@dtStart") + ", " + string.Format(sBacks, "isnull(sum(hb.dlBackHouseAmount), 0)", "@dtStart");
			string sSold = " from Houses h left join Contracts c on c.nHouseID = h.nHouseID and isnull(c.nCancelSign, 0) = 0 and c.dtContractTime < dateadd(day, 1, @dtEnd)"
				+ " where " + sProject;
			string sInPeriod = "c.dtContractTime >= @dtStart";
			string sSaleInstance = "select N'销售情况' as Caption, isnull(h.sHouseUseName, '') as HouseUse, sum(case when " + sInPeriod + " then 1 else 0 end) as SaleNumber,"
				+ " count(c.nContractID) as SaleTotal, sum(case when c.nContractID is null then 1 else 0 end) as Storage, count(*) as StorageTotalNum"
				+ sSold + " group by isnull(h.sHouseUseName, '') order by 2";
			string sBuildings = "select h.sBuildingName as BuildingName,"
				+ " sum(case when isnull(h.dtBeginSaleDate, @dtEnd) < dateadd(day, 1, @dtEnd) then 1 else 0 end) as DetrusiveHouseNumber,"
				+ " sum(case when " + sInPeriod + " then 1 else 0 end) as SaleNumber, count(c.nContractID) as SaleTotal,"
				+ " sum(case when " + sInPeriod + " then isnull(c.dlBargainArea, 0) else 0 end) as SignContractArea,"
				+ " sum(case when " + sInPeriod + " then isnull(c.dlSaleTotalPrices, 0) else 0 end) as SignContractAmount,"
				+ " sum(case when c.nContractID is null then 1 else 0 end) as Storage, h.nRegionID as RegionID"
				+ sSold + " group by h.nRegionID, h.nBuildingID, h.sBuildingName order by h.nRegionID, h.sBuildingName";
			string sAmount = "select N'回款状况' as Caption,"
				+ " isnull(sum(case when p.dtCreateDate >= @dtStart and isnull(p.sProcessName, '') not like N'%按揭%' then p.dlConvertAmount end), 0) as Amount,"
				+ " isnull(sum(case when p.dtCreateDate >= @dtStart and p.sProcessName like N'%按揭%' then p.dlConvertAmount end), 0) as MortgageAmount,"
				+ " isnull(sum(p.dlConvertAmount), 0) as TotalAmount,"
				+ " isnull(sum(case when p.dtCreateDate >= @dtYear then p.dlConvertAmount end), 0) as TotalAmountByYear"
				+ " from Payments p inner join Contracts c on c.nContractID = p.nContractID inner join Houses h on h.nHouseID = c.nHouseID"
				+ " where p.dtCreateDate < dateadd(day, 1, @dtEnd) and " + sProject;
			string sProducts = "select isnull(h.sHouseTypeName, '') as HouseType, count(*) as StorageTotalNum, count(c.nContractID) as SaleTotal,"
				+ " sum(isnull(c.dlBargainArea, 0)) as Area, sum(isnull(c.dlSaleTotalPrices, 0)) as Amount,"
				+ " sum(case when c.nContractID is null then 1 else 0 end) as Storage"
				+ sSold + " group by isnull(h.sHouseTypeName, '') order by 1";
			string[] sParts = { "StatInfo/CustomerVisitInfo", "StatInfo/SaleInstance", "SaleDetail/Building", "SaleAmount", "SaleTotalStat/Product" };
			string[] sQueries = { sVisitInfo, sSaleInstance, sBuildings, sAmount, sProducts };
			DataTable[] tables = new DataTable[sQueries.Length];
			for (int i = 0; i < sQueries.Length; i++)
			{
				List<SqlParameter> ps = new List<SqlParameter>();
				ps.Add(DbHelper.Param("ProjectID", ProjectID));
				ps.Add(DbHelper.Param("dtYear", new DateTime(dEndDate.Year, 1, 1)));
				AddRange(ps, dStartDate, dEndDate);
				tables[i] = DbHelper.ExecuteTable(sQueries[i], CommandType.Text, ps.ToArray());
			}
			WriteReportXml(UserFile(path, UserID), "SaleReport", sParts, tables);
		}

		/// <summary>The contracts signed between the dates, as SignContractDetailReport/ReportData/Contract.</summary>
		public void WriteSignContractItemToXml(DateTime StartDate, DateTime EndDate, string ProjectID, string RegionID, string BuildingID, int nUserID, string sSourceFile, string sCustomerName)
		{
			string sSql = "select c.dtContractTime as SignContractDate, h.sProjectName as ProjectName, h.sBuildingName as BuildingName, h.sHouseName as HouseName,"
				+ " c.sCustomerName as CustomerName, c.sContractNo as ContractNo, c.dlBargainArea as BargainArea, c.dlSaleUnitPrice as UnitPrice,"
				+ " c.dlSaleTotalPrices as TotalPrices, c.sPaymentMethod as PaymentMethod, isnull(nullif(c.sSales, ''), (select u.sName from Users u where u.nUserID = c.nUserID)) as Sales, c.dtGiveHouseTime as GiveHouseTime,"
				+ " (select max(g.dtGuarantyRecordDate) from Guaranty g where g.nContractID = c.nContractID) as TransactMortgageDate,"
				+ " (select max(hp.dtTakePaperDate) from HousePapers hp where hp.nHouseID = c.nHouseID) as HousePapersDate"
				+ " from Contracts c inner join Houses h on h.nHouseID = c.nHouseID"
				+ " where isnull(c.nCancelSign, 0) = 0 and c.dtContractTime >= @dtStart and c.dtContractTime < dateadd(day, 1, @dtEnd)"
				+ HouseFilter + CustomerFilter + " order by c.dtContractTime";
			List<SqlParameter> ps = new List<SqlParameter>(HouseParams(ProjectID, RegionID, BuildingID));
			AddRange(ps, StartDate, EndDate);
			ps.Add(DbHelper.Param("sCustomerName", sCustomerName));
			WriteReportXml(UserFile(sSourceFile, nUserID), "SignContractDetailReport", "Contract", DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray()));
		}

		/// <summary>The sales of the project(s) month by month between the dates (FinishMonth), as
		/// ProjectSaleInstanceReport/ReportData/ProjectSaleInstance.</summary>
		public void WriteProjectSaleInstanceToXml(DateTime dStartDate, DateTime dEndDate, string ProjectID, int nUserID, string sPath)
		{
			WriteReportXml(UserFile(sPath, nUserID), "ProjectSaleInstanceReport", "ProjectSaleInstance", SaleInstance(dStartDate, dEndDate, ProjectID, "FinishMonth", 7));
		}

		/// <summary>
		/// The sales of each project per period (the first nLength characters of the date, yyyy-MM-dd):
		/// contracts signed (SaleNum) with their area and amount, customer visits (JoinNum) and the houses
		/// still unsold at the period's end (StorageNum).
		/// </summary>
		static DataTable SaleInstance(DateTime dtStart, DateTime dtEnd, string ProjectID, string sPeriod, int nLength)
		{
			string sKey = "convert(char(" + nLength + "), c.dtContractTime, 120)";
			string sSql = "select m.Period as " + sPeriod + ", m.ProjectName, m.SaleNum, m.SaleArea, m.SaleAmount,"
				+ " (select count(*) from CustomerEvents ce where ce.nProjectID = m.nProjectID and convert(char(" + nLength + "), ce.dtEventTime, 120) = m.Period) as JoinNum,"
				+ " (select count(*) from Houses sh where sh.nProjectID = m.nProjectID and not exists (select 1 from Contracts sc where sc.nHouseID = sh.nHouseID"
				+ " and isnull(sc.nCancelSign, 0) = 0 and convert(char(" + nLength + "), sc.dtContractTime, 120) <= m.Period)) as StorageNum"
				+ " from (select " + sKey + " as Period, h.nProjectID, h.sProjectName as ProjectName, count(*) as SaleNum,"
				+ " sum(c.dlBargainArea) as SaleArea, sum(c.dlSaleTotalPrices) as SaleAmount"
				+ " from Contracts c inner join Houses h on h.nHouseID = c.nHouseID"
				+ " where isnull(c.nCancelSign, 0) = 0 and c.dtContractTime >= @dtStart and c.dtContractTime < dateadd(day, 1, @dtEnd)"
				+ " and " + Among("h.nProjectID", "@ProjectID")
				+ " group by " + sKey + ", h.nProjectID, h.sProjectName) m order by m.Period, m.ProjectName";
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			AddRange(ps, dtStart, dtEnd);
			return DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray());
		}

		/// <summary>The payments made between the dates on the contracts of the houses chosen (house use
		/// sType, customer name containing CustomerName), as PaymentDetailReport/ReportData/Payment.</summary>
		public void WritePaymentDetailToXml(DateTime dtStartDate, DateTime dtEndDate, string ProjectID, string RegionID, string BuildingID, int nUserID, string path, string sType, string CustomerName)
		{
			string sSql = "select p.dtCreateDate as CreateDate, h.sProjectName as ProjectName, h.sBuildingName as BuildingName, h.sHouseName as HouseName,"
				+ " c.sCustomerName as CustomerName, p.sReceiptCode as ReceiptCode, p.sProcessName as ProcessName, p.sPayedMannerName as PayedMannerName,"
				+ " p.dlConvertAmount as PayAmount, p.dlLateFee as LateFee, p.sCreator as Creator"
				+ " from Payments p inner join Contracts c on c.nContractID = p.nContractID inner join Houses h on h.nHouseID = c.nHouseID"
				+ " where p.dtCreateDate >= @dtStart and p.dtCreateDate < dateadd(day, 1, @dtEnd)" + HouseFilter + UseFilter + CustomerFilter
				+ " order by p.dtCreateDate";
			List<SqlParameter> ps = new List<SqlParameter>(HouseParams(ProjectID, RegionID, BuildingID));
			AddRange(ps, dtStartDate, dtEndDate);
			ps.Add(DbHelper.Param("sType", sType));
			ps.Add(DbHelper.Param("sCustomerName", CustomerName));
			WriteReportXml(UserFile(path, nUserID), "PaymentDetailReport", "Payment", DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray()));
		}

		/// <summary>As above, the contracts of one salesman (sSalesUserID, the user who made them) only.</summary>
		public void WriteSignContractItemToXml(DateTime StartDate, DateTime EndDate, string ProjectID, string RegionID, string BuildingID, int nUserID, string sSourceFile, string sCustomerName, string sSalesUserID)
		{
			string sSql = "select c.dtContractTime as SignContractDate, h.sProjectName as ProjectName, h.sBuildingName as BuildingName, h.sHouseName as HouseName,"
				+ " c.sCustomerName as CustomerName, c.sContractNo as ContractNo, c.dlBargainArea as BargainArea, c.dlSaleUnitPrice as UnitPrice,"
				+ " c.dlSaleTotalPrices as TotalPrices, c.sPaymentMethod as PaymentMethod, isnull(nullif(c.sSales, ''), (select u.sName from Users u where u.nUserID = c.nUserID)) as Sales, c.dtGiveHouseTime as GiveHouseTime,"
				+ " (select max(g.dtGuarantyRecordDate) from Guaranty g where g.nContractID = c.nContractID) as TransactMortgageDate,"
				+ " (select max(hp.dtTakePaperDate) from HousePapers hp where hp.nHouseID = c.nHouseID) as HousePapersDate"
				+ " from Contracts c inner join Houses h on h.nHouseID = c.nHouseID"
				+ " where isnull(c.nCancelSign, 0) = 0 and c.dtContractTime >= @dtStart and c.dtContractTime < dateadd(day, 1, @dtEnd)"
				+ HouseFilter + CustomerFilter + " and cast(c.nUserID as varchar(20)) = @sSalesUserID order by c.dtContractTime";
			List<SqlParameter> ps = new List<SqlParameter>(HouseParams(ProjectID, RegionID, BuildingID));
			AddRange(ps, StartDate, EndDate);
			ps.Add(DbHelper.Param("sCustomerName", sCustomerName));
			ps.Add(DbHelper.Param("sSalesUserID", sSalesUserID));
			WriteReportXml(UserFile(sSourceFile, nUserID), "SignContractDetailReport", "Contract", DbHelper.ExecuteTable(sSql, CommandType.Text, ps.ToArray()));
		}

		// ---------- the user's report file ----------

		/// <summary>The report file of a user: the pages pass the folder ("../../") that holds "&lt;nUserID&gt;.xml".</summary>
		static string UserFile(string sPath, int nUserID)
		{
			return sPath.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) ? sPath : Path.Combine(sPath, nUserID + ".xml");
		}

		/// <summary>
		/// Writes a report into the user's file as ROOT/ReportData/ROW, one element per column (dates as
		/// yyyy-MM-dd, an empty number 0; a column "X_href" gives the cell X its link), with the empty FilterGroup the pages add their filters to; the HistoryUrl the file
		/// held stays, so the back button keeps working across reports.
		/// </summary>
		static void WriteReportXml(string sFile, string sRoot, string sRow, DataTable dt)
		{
			WriteReportXml(sFile, sRoot, new string[] { "ReportData/" + sRow }, new DataTable[] { dt });
		}

		/// <summary>As above with several parts: the rows of tables[i] go to ROOT/sParts[i] ("Section/Row",
		/// or "Row" for rows right under the root).</summary>
		static void WriteReportXml(string sFile, string sRoot, string[] sParts, DataTable[] tables)
		{
			SaveReport(ReportDocument(sRoot, sParts, tables), sFile);
		}

		/// <summary>The report document of WriteReportXml before it is saved.</summary>
		static XmlDocument ReportDocument(string sRoot, string[] sParts, DataTable[] tables)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement(sRoot);
			doc.AppendChild(root);
			for (int i = 0; i < sParts.Length; i++)
			{
				string[] names = sParts[i].Split('/');
				XmlElement data = root;
				if (names.Length > 1)
				{
					data = root.SelectSingleNode(names[0]) as XmlElement;
					if (data == null)
						data = (XmlElement)root.AppendChild(doc.CreateElement(names[0]));
				}
				foreach (DataRow row in tables[i].Rows)
				{
					XmlElement item = doc.CreateElement(names[names.Length - 1]);
					foreach (DataColumn col in tables[i].Columns)
					{
						if (col.ColumnName.EndsWith("_href"))
							continue;
						XmlElement cell = doc.CreateElement(col.ColumnName);
						object value = row[col];
						if (value == DBNull.Value && IsNumber(col.DataType))
							value = 0;
						cell.InnerText = value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd") : Convert.ToString(value);
						if (tables[i].Columns.Contains(col.ColumnName + "_href") && row[col.ColumnName + "_href"] != DBNull.Value)
							cell.SetAttribute("href", Convert.ToString(row[col.ColumnName + "_href"]));
						item.AppendChild(cell);
					}
					data.AppendChild(item);
				}
			}
			return doc;
		}

		/// <summary>Saves a report document as the user's file, with the empty FilterGroup the pages add
		/// their filters to and the HistoryUrl the file held.</summary>
		static void SaveReport(XmlDocument doc, string sFile)
		{
			XmlElement root = doc.DocumentElement;
			root.AppendChild(doc.CreateElement("FilterGroup"));
			if (File.Exists(sFile))
			{
				XmlDocument old = new XmlDocument();
				old.Load(sFile);
				XmlNode history = old.SelectSingleNode("//HistoryUrl");
				if (history != null)
					root.AppendChild(doc.ImportNode(history, true));
			}
			doc.Save(sFile);
		}

		/// <summary>The medium a customer learnt of the project from (his latest CustomerInfoComeFrom), '' when none.</summary>
		static string CognizeMedia(string sCustomerID)
		{
			return "isnull((select top 1 f.sCognizeMedia from CustomerInfoComeFrom f where f.nCustomerID = " + sCustomerID
				+ " order by f.nCustomerInfoComeFromID desc), '')";
		}

		/// <summary>The events (ce) of the project (@ProjectID) whose house lies in the region (@RegionID).</summary>
		static readonly string EventFilter = " and " + Among("ce.nProjectID", "@ProjectID")
			+ " and " + Among("(select eh.nRegionID from Houses eh where eh.nHouseID = ce.nHouseID)", "@RegionID");

		/// <summary>A StatGroup (GroupName, TypeValue) with one Stat (StatName, Number) per row.</summary>
		static void AddStatGroup(XmlElement parent, string sGroupName, string sTypeValue, DataRow[] rows)
		{
			XmlElement group = (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement("StatGroup"));
			group.SetAttribute("GroupName", sGroupName);
			group.SetAttribute("TypeValue", sTypeValue);
			foreach (DataRow row in rows)
			{
				XmlElement stat = (XmlElement)group.AppendChild(parent.OwnerDocument.CreateElement("Stat"));
				AddText(stat, "StatName", StatName(row["StatName"]));
				AddText(stat, "Number", Convert.ToString(row["Number"]));
			}
		}

		/// <summary>
		/// One StatGroup per column of dt (named sGroupNames[i]) under root: a row (StatGroupName,
		/// StatName, Number, Rate: % of the rows of dt) per value of the column, most frequent first.
		/// With nTotal 0 or more the rows also carry TotalCount (the rows of dt) and swatchNumber
		/// (nTotal), and a total row "合计" ends each group. No groups when dt has no rows.
		/// </summary>
		static void AddAnalysisGroups(XmlElement root, DataTable dt, string[] sGroupNames, int nTotal)
		{
			int nCount = dt.Rows.Count;
			if (nCount == 0)
				return;
			for (int i = 0; i < sGroupNames.Length && i < dt.Columns.Count; i++)
			{
				List<string> names = new List<string>();
				Dictionary<string, int> counts = new Dictionary<string, int>();
				foreach (DataRow row in dt.Rows)
				{
					string sName = StatName(row[i]);
					if (!counts.ContainsKey(sName))
					{
						names.Add(sName);
						counts[sName] = 0;
					}
					counts[sName]++;
				}
				names.Sort(delegate(string a, string b) { return counts[a] != counts[b] ? counts[b] - counts[a] : string.CompareOrdinal(a, b); });
				if (nTotal >= 0)
				{
					names.Add("合计");
					counts["合计"] = nCount;
				}
				XmlElement group = (XmlElement)root.AppendChild(root.OwnerDocument.CreateElement("StatGroup"));
				group.SetAttribute("GroupName", sGroupNames[i]);
				foreach (string sName in names)
				{
					XmlElement stat = (XmlElement)group.AppendChild(root.OwnerDocument.CreateElement("Stat"));
					AddText(stat, "StatGroupName", sGroupNames[i]);
					AddText(stat, "StatName", sName);
					AddText(stat, "Number", counts[sName].ToString());
					AddText(stat, "Rate", (100m * counts[sName] / nCount).ToString("0.00"));
					if (nTotal >= 0)
					{
						AddText(stat, "TotalCount", nCount.ToString());
						AddText(stat, "swatchNumber", nTotal.ToString());
					}
				}
			}
		}

		/// <summary>The name of a value counted: "未填写" (not filled in) for an empty one.</summary>
		static string StatName(object value)
		{
			string sName = Convert.ToString(value).Trim();
			return sName == "" ? "未填写" : sName;
		}

		static void AddText(XmlElement parent, string sName, string sText)
		{
			XmlElement e = parent.OwnerDocument.CreateElement(sName);
			e.InnerText = sText;
			parent.AppendChild(e);
		}

		/// <summary>A number column: an empty one is written 0, as the data pages load number fields into
		/// decimal columns and sum them.</summary>
		static bool IsNumber(Type t)
		{
			return t == typeof(decimal) || t == typeof(double) || t == typeof(float) || t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte);
		}

		/// <summary>The ids a report is limited to: "-1", "0" or "" for all, else one id or a list "1,2".</summary>
		static string Among(string sColumn, string sParam)
		{
			return "(isnull(" + sParam + ", '') in ('', '-1', '0') or ',' + " + sParam + " + ',' like '%,' + cast(" + sColumn + " as varchar(20)) + ',%')";
		}

		static readonly string HouseFilter = " and " + Among("h.nProjectID", "@ProjectID") + " and " + Among("h.nRegionID", "@RegionID")
			+ " and " + Among("h.nBuildingID", "@BuildingID");
		static readonly string UseFilter = " and " + Among("h.nHouseUseID", "@sType");
		static readonly string CustomerFilter = " and (isnull(@sCustomerName, '') = '' or c.sCustomerName like '%' + @sCustomerName + '%')";

		static SqlParameter[] HouseParams(string ProjectID, string RegionID, string BuildingID)
		{
			return new SqlParameter[] { DbHelper.Param("ProjectID", ProjectID), DbHelper.Param("RegionID", RegionID), DbHelper.Param("BuildingID", BuildingID) };
		}

		static void AddRange(List<SqlParameter> ps, DateTime dtStart, DateTime dtEnd)
		{
			ps.Add(DbHelper.Param("dtStart", dtStart.Date));
			ps.Add(DbHelper.Param("dtEnd", dtEnd.Date));
		}

		static string IdText(int nID)
		{
			return nID.ToString();
		}
	}
}
