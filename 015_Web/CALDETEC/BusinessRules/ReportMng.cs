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

		/// <summary>Clears the user's report file, with the history it keeps, when a report menu opens.</summary>
		public void DeleteAllHistoryUrl(string xmlPath)
		{
			if (File.Exists(xmlPath))
				File.Delete(xmlPath);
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

		public void WriteSaleAnalyseToXml(DateTime dtStartDate, DateTime dtEndDate, string ProjectID, string sRegionID, string sXmlRptTableName, string sEventType, int nUserID, string sServerPath)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dtStartDate", dtStartDate));
			ps.Add(DbHelper.Param("dtEndDate", dtEndDate));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("sRegionID", sRegionID));
			ps.Add(DbHelper.Param("sXmlRptTableName", sXmlRptTableName));
			ps.Add(DbHelper.Param("sEventType", sEventType));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("sServerPath", sServerPath));
			DbHelper.ExecuteNonQuery("sp_Report_WriteSaleAnalyseToXml", CommandType.StoredProcedure, ps.ToArray());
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

		public void WriteCustomerAnalyseToXml_ixsafen(DateTime tStartDate, DateTime tEndDate, string ProjectID, string sRegion, string sExcelName, string sEventType, int nIsMSaleLeader, string nMapPath)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("tStartDate", tStartDate));
			ps.Add(DbHelper.Param("tEndDate", tEndDate));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("sRegion", sRegion));
			ps.Add(DbHelper.Param("sExcelName", sExcelName));
			ps.Add(DbHelper.Param("sEventType", sEventType));
			ps.Add(DbHelper.Param("nIsMSaleLeader", nIsMSaleLeader));
			ps.Add(DbHelper.Param("nMapPath", nMapPath));
			DbHelper.ExecuteNonQuery("sp_Report_WriteCustomerAnalyseToXml_ixsafen", CommandType.StoredProcedure, ps.ToArray());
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

		public void WriteCustomerAnalyseToXml(DateTime dtStartDate, DateTime dtEndDate, string ProjectID, string rootname, string strEventType, int nCreatorID, string strPath, string sType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dtStartDate", dtStartDate));
			ps.Add(DbHelper.Param("dtEndDate", dtEndDate));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("rootname", rootname));
			ps.Add(DbHelper.Param("strEventType", strEventType));
			ps.Add(DbHelper.Param("nCreatorID", nCreatorID));
			ps.Add(DbHelper.Param("strPath", strPath));
			ps.Add(DbHelper.Param("sType", sType));
			DbHelper.ExecuteNonQuery("sp_Report_WriteCustomerAnalyseToXml", CommandType.StoredProcedure, ps.ToArray());
		}

		public void WriteSaleJobToXml(DateTime dStartDate, DateTime dEndDate, string ProjectID, string sRegionID, string sFileName, int nUserID, string path, string sType, string sStatPoint)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dStartDate", dStartDate));
			ps.Add(DbHelper.Param("dEndDate", dEndDate));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("sRegionID", sRegionID));
			ps.Add(DbHelper.Param("sFileName", sFileName));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("path", path));
			ps.Add(DbHelper.Param("sType", sType));
			ps.Add(DbHelper.Param("sStatPoint", sStatPoint));
			DbHelper.ExecuteNonQuery("sp_Report_WriteSaleJobToXml", CommandType.StoredProcedure, ps.ToArray());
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
				+ " h.sDevelopCompany as DevelopCompany, c.sSales as UserName, '' as SalesControl"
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
				+ " c.sCustomerName as CustomerName, c.sSubscribeNo as SubscribeNo, c.dlBuildArea as BuildArea, c.dlSaleUnitPrice as UnitPrice,"
				+ " c.dlSaleTotalPrices as TotalPrices, c.sSales as Sales"
				+ " from Contracts c inner join Houses h on h.nHouseID = c.nHouseID"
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

		public void WriteSaleToXml(DateTime dStartDate, DateTime dEndDate, string ProjectID, int UserID, string path, string sDatabase)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dStartDate", dStartDate));
			ps.Add(DbHelper.Param("dEndDate", dEndDate));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("UserID", UserID));
			ps.Add(DbHelper.Param("path", path));
			ps.Add(DbHelper.Param("sDatabase", sDatabase));
			DbHelper.ExecuteNonQuery("sp_Report_WriteSaleToXml", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>The contracts signed between the dates, as SignContractDetailReport/ReportData/Contract.</summary>
		public void WriteSignContractItemToXml(DateTime StartDate, DateTime EndDate, string ProjectID, string RegionID, string BuildingID, int nUserID, string sSourceFile, string sCustomerName)
		{
			string sSql = "select c.dtContractTime as SignContractDate, h.sProjectName as ProjectName, h.sBuildingName as BuildingName, h.sHouseName as HouseName,"
				+ " c.sCustomerName as CustomerName, c.sContractNo as ContractNo, c.dlBargainArea as BargainArea, c.dlSaleUnitPrice as UnitPrice,"
				+ " c.dlSaleTotalPrices as TotalPrices, c.sPaymentMethod as PaymentMethod, c.sSales as Sales, c.dtGiveHouseTime as GiveHouseTime,"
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
				+ " c.dlSaleTotalPrices as TotalPrices, c.sPaymentMethod as PaymentMethod, c.sSales as Sales, c.dtGiveHouseTime as GiveHouseTime,"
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
		/// yyyy-MM-dd; a column "X_href" gives the cell X its link), with the empty FilterGroup the pages add their filters to; the HistoryUrl the file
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
						cell.InnerText = value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd") : Convert.ToString(value);
						if (tables[i].Columns.Contains(col.ColumnName + "_href") && row[col.ColumnName + "_href"] != DBNull.Value)
							cell.SetAttribute("href", Convert.ToString(row[col.ColumnName + "_href"]));
						item.AppendChild(cell);
					}
					data.AppendChild(item);
				}
			}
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
