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

		public void WriteCustomerVisitDetailToXml(DateTime dtStartDate, DateTime dtEndDate, string ProjectID, int nUserID, string sLocation, string sEventType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dtStartDate", dtStartDate));
			ps.Add(DbHelper.Param("dtEndDate", dtEndDate));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("sLocation", sLocation));
			ps.Add(DbHelper.Param("sEventType", sEventType));
			DbHelper.ExecuteNonQuery("sp_Report_WriteCustomerVisitDetailToXml", CommandType.StoredProcedure, ps.ToArray());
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

		public void WriteSaleTotalReportForCompanyToXml(DateTime dtEndDate, string CompanyID, string ProjectID, string strReportLevel, int nUserID, string strPath, string strUnitID, string strStatLevel)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dtEndDate", dtEndDate));
			ps.Add(DbHelper.Param("CompanyID", CompanyID));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("strReportLevel", strReportLevel));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("strPath", strPath));
			ps.Add(DbHelper.Param("strUnitID", strUnitID));
			ps.Add(DbHelper.Param("strStatLevel", strStatLevel));
			DbHelper.ExecuteNonQuery("sp_Report_WriteSaleTotalReportForCompanyToXml", CommandType.StoredProcedure, ps.ToArray());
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

		public void WriteMortageStatToXml(DateTime sStartDate, DateTime sEndDate, string ProjectID, string RegionID, string BuildingID, int sUserID, string path, string sType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sStartDate", sStartDate));
			ps.Add(DbHelper.Param("sEndDate", sEndDate));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("RegionID", RegionID));
			ps.Add(DbHelper.Param("BuildingID", BuildingID));
			ps.Add(DbHelper.Param("sUserID", sUserID));
			ps.Add(DbHelper.Param("path", path));
			ps.Add(DbHelper.Param("sType", sType));
			DbHelper.ExecuteNonQuery("sp_Report_WriteMortageStatToXml", CommandType.StoredProcedure, ps.ToArray());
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

		public void WriteHouseBackDetailToXml(DateTime parseDateTime, DateTime time2, string ProjectID, string RegionID, string BuildingID, int userID, string path, string statPoint)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("parseDateTime", parseDateTime));
			ps.Add(DbHelper.Param("time2", time2));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("RegionID", RegionID));
			ps.Add(DbHelper.Param("BuildingID", BuildingID));
			ps.Add(DbHelper.Param("userID", userID));
			ps.Add(DbHelper.Param("path", path));
			ps.Add(DbHelper.Param("statPoint", statPoint));
			DbHelper.ExecuteNonQuery("sp_Report_WriteHouseBackDetailToXml", CommandType.StoredProcedure, ps.ToArray());
		}

		public void WriteFirstPeriodDetailToXml(ReportConditionDetail objCondition, string sWebPath, int nUserID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objCondition);
			ps.Add(DbHelper.Param("sWebPath", sWebPath));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			DbHelper.ExecuteNonQuery("sp_Report_WriteFirstPeriodDetailToXml", CommandType.StoredProcedure, ps.ToArray());
		}

		public void WriteProcessMortagageToXml(DateTime dtStartDate, DateTime dtEndDate, string ProjectID, string RegionID, string BuildingID, int nUserID, string sServerMapPath, string sCustomerName)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dtStartDate", dtStartDate));
			ps.Add(DbHelper.Param("dtEndDate", dtEndDate));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("RegionID", RegionID));
			ps.Add(DbHelper.Param("BuildingID", BuildingID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("sServerMapPath", sServerMapPath));
			ps.Add(DbHelper.Param("sCustomerName", sCustomerName));
			DbHelper.ExecuteNonQuery("sp_Report_WriteProcessMortagageToXml", CommandType.StoredProcedure, ps.ToArray());
		}

		public void WriteGroupSaleToXml(DateTime dtStartDate, DateTime dtEndDate, string ProjectID, int nUserID, string sPath, string sStatPoint)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dtStartDate", dtStartDate));
			ps.Add(DbHelper.Param("dtEndDate", dtEndDate));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("sPath", sPath));
			ps.Add(DbHelper.Param("sStatPoint", sStatPoint));
			DbHelper.ExecuteNonQuery("sp_Report_WriteGroupSaleToXml", CommandType.StoredProcedure, ps.ToArray());
		}

		public void WriteHouseOwnerDetailToXml(DateTime startDate, DateTime endDate, string ProjectID, string RegionID, string BuildingID, int nUserID, string sPath, string sCustomerName)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("startDate", startDate));
			ps.Add(DbHelper.Param("endDate", endDate));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("RegionID", RegionID));
			ps.Add(DbHelper.Param("BuildingID", BuildingID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("sPath", sPath));
			ps.Add(DbHelper.Param("sCustomerName", sCustomerName));
			DbHelper.ExecuteNonQuery("sp_Report_WriteHouseOwnerDetailToXml", CommandType.StoredProcedure, ps.ToArray());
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

		public void WriteBankStatisticReportToXml(string StartDate, string EndDate, string nTakeBank, string nPaymentTemplate, string ProjectID, string RegionID, string BuildingID, int nUserID, string sPath)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("StartDate", StartDate));
			ps.Add(DbHelper.Param("EndDate", EndDate));
			ps.Add(DbHelper.Param("nTakeBank", nTakeBank));
			ps.Add(DbHelper.Param("nPaymentTemplate", nPaymentTemplate));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("RegionID", RegionID));
			ps.Add(DbHelper.Param("BuildingID", BuildingID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("sPath", sPath));
			DbHelper.ExecuteNonQuery("sp_Report_WriteBankStatisticReportToXml", CommandType.StoredProcedure, ps.ToArray());
		}

		public void WriteBigSubscribeItemToXml(DateTime dtStartDate, DateTime dtEndDate, string ProjectID, string RegionID, string BuildingID, int nUserID, string sPathRoot)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dtStartDate", dtStartDate));
			ps.Add(DbHelper.Param("dtEndDate", dtEndDate));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("RegionID", RegionID));
			ps.Add(DbHelper.Param("BuildingID", BuildingID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("sPathRoot", sPathRoot));
			DbHelper.ExecuteNonQuery("sp_Report_WriteBigSubscribeItemToXml", CommandType.StoredProcedure, ps.ToArray());
		}

		public void WriteHouseBalanceToXml(DateTime beginTime, DateTime endTime, string strProjectID, string strRegionID, string strBuildingID, string strCustomerName, int nUserID, string AppPath)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("beginTime", beginTime));
			ps.Add(DbHelper.Param("endTime", endTime));
			ps.Add(DbHelper.Param("strProjectID", strProjectID));
			ps.Add(DbHelper.Param("strRegionID", strRegionID));
			ps.Add(DbHelper.Param("strBuildingID", strBuildingID));
			ps.Add(DbHelper.Param("strCustomerName", strCustomerName));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("AppPath", AppPath));
			DbHelper.ExecuteNonQuery("sp_Report_WriteHouseBalanceToXml", CommandType.StoredProcedure, ps.ToArray());
		}

		public void WriteMortageDetailToXml(DateTime varStartDatetime, DateTime varEndDatetime, string ProjectID, string RegionID, string BuildingID, int nUserID, string sWebRoot, string sType, string CustomerName)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("varStartDatetime", varStartDatetime));
			ps.Add(DbHelper.Param("varEndDatetime", varEndDatetime));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("RegionID", RegionID));
			ps.Add(DbHelper.Param("BuildingID", BuildingID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("sWebRoot", sWebRoot));
			ps.Add(DbHelper.Param("sType", sType));
			ps.Add(DbHelper.Param("CustomerName", CustomerName));
			DbHelper.ExecuteNonQuery("sp_Report_WriteMortageDetailToXml", CommandType.StoredProcedure, ps.ToArray());
		}

		public void WriteSubscribeItemToXml(DateTime dtStartDate, DateTime dtEndDate, string ProjectID, string RegionID, string BuildingID, int nUserID, string sPath)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dtStartDate", dtStartDate));
			ps.Add(DbHelper.Param("dtEndDate", dtEndDate));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("RegionID", RegionID));
			ps.Add(DbHelper.Param("BuildingID", BuildingID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("sPath", sPath));
			DbHelper.ExecuteNonQuery("sp_Report_WriteSubscribeItemToXml", CommandType.StoredProcedure, ps.ToArray());
		}

		public void WriteSaleInstanceForDayToXml(DateTime dtStartDate, DateTime dtEndDate, string ProjectID, int nUserID, string pathXml)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dtStartDate", dtStartDate));
			ps.Add(DbHelper.Param("dtEndDate", dtEndDate));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("pathXml", pathXml));
			DbHelper.ExecuteNonQuery("sp_Report_WriteSaleInstanceForDayToXml", CommandType.StoredProcedure, ps.ToArray());
		}

		public void WriteHouseChangesDetailToXml(ReportConditionDetail ConditionDetail, DateTime StartDate, DateTime EndDate, string sXmlPath, int nUserID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, ConditionDetail);
			ps.Add(DbHelper.Param("StartDate", StartDate));
			ps.Add(DbHelper.Param("EndDate", EndDate));
			ps.Add(DbHelper.Param("sXmlPath", sXmlPath));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			DbHelper.ExecuteNonQuery("sp_Report_WriteHouseChangesDetailToXml", CommandType.StoredProcedure, ps.ToArray());
		}

		public void WriteEmptyHouseDetailToXml(string ProjectID, string RegionID, string BuildingID, int UserID, string xmlSrcFile)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("RegionID", RegionID));
			ps.Add(DbHelper.Param("BuildingID", BuildingID));
			ps.Add(DbHelper.Param("UserID", UserID));
			ps.Add(DbHelper.Param("xmlSrcFile", xmlSrcFile));
			DbHelper.ExecuteNonQuery("sp_Report_WriteEmptyHouseDetailToXml", CommandType.StoredProcedure, ps.ToArray());
		}

		public void WriteSaleForCompanyToXml(DateTime dtStartDateTime, DateTime dtEndDateTime, string CompanyID, string ProjectID, string sReportLevel, int nUserID, string sAbsolutePath, string sCompanyID, string sStatLevel)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dtStartDateTime", dtStartDateTime));
			ps.Add(DbHelper.Param("dtEndDateTime", dtEndDateTime));
			ps.Add(DbHelper.Param("CompanyID", CompanyID));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("sReportLevel", sReportLevel));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("sAbsolutePath", sAbsolutePath));
			ps.Add(DbHelper.Param("sCompanyID", sCompanyID));
			ps.Add(DbHelper.Param("sStatLevel", sStatLevel));
			DbHelper.ExecuteNonQuery("sp_Report_WriteSaleForCompanyToXml", CommandType.StoredProcedure, ps.ToArray());
		}

		public void WriteSaleDirectionForCompanyToXml(DateTime startDate, DateTime endDate, string CompanyID, string ProjectID, string sReportLevel, int nUserID, string sBasePath, string sTableType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("startDate", startDate));
			ps.Add(DbHelper.Param("endDate", endDate));
			ps.Add(DbHelper.Param("CompanyID", CompanyID));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("sReportLevel", sReportLevel));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("sBasePath", sBasePath));
			ps.Add(DbHelper.Param("sTableType", sTableType));
			DbHelper.ExecuteNonQuery("sp_Report_WriteSaleDirectionForCompanyToXml", CommandType.StoredProcedure, ps.ToArray());
		}

		public void WriteHousesSaleAnalyseToXml(DateTime dtStartDate, DateTime dtEndDate, string CompanyID, string ProjectID, string nRegionID, string StatisticPoint, string GroupName, string StatTypeName, string HouseType, int nUserID, string sWebRootPath)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dtStartDate", dtStartDate));
			ps.Add(DbHelper.Param("dtEndDate", dtEndDate));
			ps.Add(DbHelper.Param("CompanyID", CompanyID));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("nRegionID", nRegionID));
			ps.Add(DbHelper.Param("StatisticPoint", StatisticPoint));
			ps.Add(DbHelper.Param("GroupName", GroupName));
			ps.Add(DbHelper.Param("StatTypeName", StatTypeName));
			ps.Add(DbHelper.Param("HouseType", HouseType));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("sWebRootPath", sWebRootPath));
			DbHelper.ExecuteNonQuery("sp_Report_WriteHousesSaleAnalyseToXml", CommandType.StoredProcedure, ps.ToArray());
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

		public void WriteSignContractItemToXml(DateTime StartDate, DateTime EndDate, string ProjectID, string RegionID, string BuildingID, int nUserID, string sSourceFile, string sCustomerName)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("StartDate", StartDate));
			ps.Add(DbHelper.Param("EndDate", EndDate));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("RegionID", RegionID));
			ps.Add(DbHelper.Param("BuildingID", BuildingID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("sSourceFile", sSourceFile));
			ps.Add(DbHelper.Param("sCustomerName", sCustomerName));
			DbHelper.ExecuteNonQuery("sp_Report_WriteSignContractItemToXml", CommandType.StoredProcedure, ps.ToArray());
		}

		public void WriteProjectSaleInstanceToXml(DateTime dStartDate, DateTime dEndDate, string ProjectID, int nUserID, string sConnectionString)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dStartDate", dStartDate));
			ps.Add(DbHelper.Param("dEndDate", dEndDate));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("sConnectionString", sConnectionString));
			DbHelper.ExecuteNonQuery("sp_Report_WriteProjectSaleInstanceToXml", CommandType.StoredProcedure, ps.ToArray());
		}

		public void WritePaymentDetailToXml(DateTime dtStartDate, DateTime dtEndDate, string ProjectID, string RegionID, string BuildingID, int nUserID, string path, string sType, string CustomerName)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dtStartDate", dtStartDate));
			ps.Add(DbHelper.Param("dtEndDate", dtEndDate));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("RegionID", RegionID));
			ps.Add(DbHelper.Param("BuildingID", BuildingID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("path", path));
			ps.Add(DbHelper.Param("sType", sType));
			ps.Add(DbHelper.Param("CustomerName", CustomerName));
			DbHelper.ExecuteNonQuery("sp_Report_WritePaymentDetailToXml", CommandType.StoredProcedure, ps.ToArray());
		}

		public void WriteSignContractItemToXml(DateTime StartDate, DateTime EndDate, string ProjectID, string RegionID, string BuildingID, int nUserID, string sSourceFile, string sCustomerName, string nUserID9)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("StartDate", StartDate));
			ps.Add(DbHelper.Param("EndDate", EndDate));
			ps.Add(DbHelper.Param("ProjectID", ProjectID));
			ps.Add(DbHelper.Param("RegionID", RegionID));
			ps.Add(DbHelper.Param("BuildingID", BuildingID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("sSourceFile", sSourceFile));
			ps.Add(DbHelper.Param("sCustomerName", sCustomerName));
			ps.Add(DbHelper.Param("nUserID9", nUserID9));
			DbHelper.ExecuteNonQuery("sp_Report_WriteSignContractItemToXml", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
