/*
 * Exposes the sales reports and statistics as thin wrappers over stored procedures, mostly named
 * sp_SaleReport_ plus the method name. Each method collects its arguments into a List of
 * SqlParameter through DbHelper.Param. Methods that are given a ReportConditionDetail or
 * ProductBaseDetail also let DbHelper.AddDetail put that object's values into the same list. The
 * finished list goes to one of three DbHelper calls, chosen by result shape: ExecuteTable for an
 * untyped DataTable, Select<T> for an array of typed rows, and SelectOne<T> for a single summary
 * row. No state is kept between calls, and no method checks its arguments, so IDs and dates reach
 * the procedures exactly as given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes SaleReport on SQL Server through DbHelper.</summary>
	public class SaleReportDB
	{

		/// <summary>
		/// Returns the visit report for one project and month as an untyped DataTable, so callers
		/// read the columns by the names the procedure emits. dtMonth is passed whole, including
		/// any time part.
		/// </summary>
		public DataTable GetCustomerVisitRpt(int nProjectID, DateTime dtMonth)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("dtMonth", dtMonth));
			return DbHelper.ExecuteTable("sp_SaleReport_GetCustomerVisitRpt", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Sends project, period, region, building and product-type IDs plus a begin and end date
		/// as seven separate parameters, instead of taking a ReportConditionDetail like its
		/// siblings. Rows map to RptOweStatisticDetail.
		/// </summary>
		public RptOweStatisticDetail[] rGetRptOweStatisticDetail(int nProjectID, int nPeriodID, int nRegionID, int nBuildingID, int nProductTypeID, DateTime dtBeginDate, DateTime dtEndDate)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nPeriodID", nPeriodID));
			ps.Add(DbHelper.Param("nRegionID", nRegionID));
			ps.Add(DbHelper.Param("nBuildingID", nBuildingID));
			ps.Add(DbHelper.Param("nProductTypeID", nProductTypeID));
			ps.Add(DbHelper.Param("dtBeginDate", dtBeginDate));
			ps.Add(DbHelper.Param("dtEndDate", dtEndDate));
			return DbHelper.Select<RptOweStatisticDetail>("sp_SaleReport_rGetRptOweStatisticDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Returns a single MyTaskNumberDetail through SelectOne rather than an array, for the
		/// given user and role pair.
		/// </summary>
		public MyTaskNumberDetail rStatMyTaskNumber(int nUserID, int nRoleID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			return DbHelper.SelectOne<MyTaskNumberDetail>("sp_SaleReport_rStatMyTaskNumber", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The sale-date range is added first and the condition object's values after it. Because
		/// the command type is StoredProcedure, SqlClient binds each value to its parameter by
		/// name, so the order of the list does not matter.
		/// </summary>
		public processMortagageDetail[] rGetprocessMortagageDetail(ReportConditionDetail rReportConditionDetail, DateTime dtBeginSaleDate, DateTime dtEndSaleDate)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dtBeginSaleDate", dtBeginSaleDate));
			ps.Add(DbHelper.Param("dtEndSaleDate", dtEndSaleDate));
			DbHelper.AddDetail(ps, rReportConditionDetail);
			return DbHelper.Select<processMortagageDetail>("sp_SaleReport_rGetprocessMortagageDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Uses the same inputs as rGetprocessMortagageDetail, a sale-date range plus the
		/// condition's values, against a different procedure, and maps the rows to
		/// RptProcessesPaymentDetail.
		/// </summary>
		public RptProcessesPaymentDetail[] rGetRptProcessesPaymentDetail(ReportConditionDetail rReportConditionDetail, DateTime dtBeginSaleDate, DateTime dtEndSaleDate)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dtBeginSaleDate", dtBeginSaleDate));
			ps.Add(DbHelper.Param("dtEndSaleDate", dtEndSaleDate));
			DbHelper.AddDetail(ps, rReportConditionDetail);
			return DbHelper.Select<RptProcessesPaymentDetail>("sp_SaleReport_rGetRptProcessesPaymentDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Takes every filter from the condition object. The list starts empty, so AddDetail
		/// supplies all the parameters the procedure receives.
		/// </summary>
		public RptResidencePaperDetail[] rGetRptResidencePaperDetail(ReportConditionDetail rReportConditionDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rReportConditionDetail);
			return DbHelper.Select<RptResidencePaperDetail>("sp_SaleReport_rGetRptResidencePaperDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// A condition-only report built the same way as rGetRptResidencePaperDetail; rows become
		/// ReceiptsItemDetail.
		/// </summary>
		public ReceiptsItemDetail[] rGetReceiptsItemDetail(ReportConditionDetail rReportConditionDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rReportConditionDetail);
			return DbHelper.Select<ReceiptsItemDetail>("sp_SaleReport_rGetReceiptsItemDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The names StartDay and EndDay differ from the dtStartDate style used elsewhere in this
		/// class. They are sent as written, so they must match this procedure's own parameter
		/// names.
		/// </summary>
		public MySaleListDetail[] rStatMySaleList(int nProjectID, int nOperatorID, DateTime StartDay, DateTime EndDay)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nOperatorID", nOperatorID));
			ps.Add(DbHelper.Param("StartDay", StartDay));
			ps.Add(DbHelper.Param("EndDay", EndDay));
			return DbHelper.Select<MySaleListDetail>("sp_SaleReport_rStatMySaleList", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Filters by project, user, date range and nProductType, and returns SaleStatDetail rows,
		/// the same row type rStatSaleData maps.
		/// </summary>
		public SaleStatDetail[] rStatMySaleData(int nProjectID, int nUserID, DateTime dtStartDate, DateTime dtEndDate, int nProductType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("dtStartDate", dtStartDate));
			ps.Add(DbHelper.Param("dtEndDate", dtEndDate));
			ps.Add(DbHelper.Param("nProductType", nProductType));
			return DbHelper.Select<SaleStatDetail>("sp_SaleReport_rStatMySaleData", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// nStatDatetimeType and dtStatDatetime are passed through untouched, so the procedure
		/// alone decides how the type selects a period. One ContactStatDetail comes back through
		/// SelectOne.
		/// </summary>
		public ContactStatDetail rStatContactData(int nProjectID, int nStatDatetimeType, DateTime dtStatDatetime)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nStatDatetimeType", nStatDatetimeType));
			ps.Add(DbHelper.Param("dtStatDatetime", dtStatDatetime));
			return DbHelper.SelectOne<ContactStatDetail>("sp_SaleReport_rStatContactData", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Declared as object[] while DbHelper.Select returns SaleStatDetail[]. Array covariance
		/// lets the typed array pass as object[], so callers must cast each element back, and
		/// storing any other type into the array throws ArrayTypeMismatchException.
		/// </summary>
		public object[] rStatSaleData(int nProjectID, int nStatDatetimeType, DateTime dtStatDatetime, DateTime dtStartDatetime, int nProductType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nStatDatetimeType", nStatDatetimeType));
			ps.Add(DbHelper.Param("dtStatDatetime", dtStatDatetime));
			ps.Add(DbHelper.Param("dtStartDatetime", dtStartDatetime));
			ps.Add(DbHelper.Param("nProductType", nProductType));
			return DbHelper.Select<SaleStatDetail>("sp_SaleReport_rStatSaleData", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Takes the project, stat-type and date parameters of rStatContactData and adds
		/// nProductType; one StorageStatDetail comes back through SelectOne.
		/// </summary>
		public StorageStatDetail rStatStorageData(int nProjectID, int nStatDatetimeType, DateTime dtStatDatetime, int nProductType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nStatDatetimeType", nStatDatetimeType));
			ps.Add(DbHelper.Param("dtStatDatetime", dtStatDatetime));
			ps.Add(DbHelper.Param("nProductType", nProductType));
			return DbHelper.SelectOne<StorageStatDetail>("sp_SaleReport_rStatStorageData", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Gives the window as a first date plus a day count rather than two dates. No end date is
		/// computed here; both values go to the procedure as they are.
		/// </summary>
		public DataTable dtGetRPTTeleAndVisit(DateTime firstDate, int dayCount, int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("firstDate", firstDate));
			ps.Add(DbHelper.Param("dayCount", dayCount));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			return DbHelper.ExecuteTable("sp_SaleReport_dtGetRPTTeleAndVisit", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Condition-only wrapper: AddDetail fills the whole parameter list, and rows map to
		/// WaitMortagageDetail.
		/// </summary>
		public WaitMortagageDetail[] rGetWaitMortagageDetail(ReportConditionDetail rReportConditionDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rReportConditionDetail);
			return DbHelper.Select<WaitMortagageDetail>("sp_SaleReport_rGetWaitMortagageDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Condition-only wrapper; rows map to AreaMarginsItemDetail.
		/// </summary>
		public AreaMarginsItemDetail[] rGetAreaMarginsItemDetail(ReportConditionDetail rReportConditionDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rReportConditionDetail);
			return DbHelper.Select<AreaMarginsItemDetail>("sp_SaleReport_rGetAreaMarginsItemDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Condition-only wrapper; rows map to SignedItemDetail.
		/// </summary>
		public SignedItemDetail[] rGetSignedItemDetail(ReportConditionDetail rReportConditionDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rReportConditionDetail);
			return DbHelper.Select<SignedItemDetail>("sp_SaleReport_rGetSignedItemDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The project ID is the only parameter. No date bounds are passed, so the span the table
		/// covers is set entirely by the procedure.
		/// </summary>
		public DataTable dtGetRPTBuildingSaleTotalAmount(int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			return DbHelper.ExecuteTable("sp_SaleReport_dtGetRPTBuildingSaleTotalAmount", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Pairs a start date with nInterval and passes no end date. As in dtGetRPTTeleAndVisit,
		/// the length of the span is left to the procedure.
		/// </summary>
		public DataTable dtGetRPTBuildingSaleStat(DateTime dtStartDate, int nInterval, int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dtStartDate", dtStartDate));
			ps.Add(DbHelper.Param("nInterval", nInterval));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			return DbHelper.ExecuteTable("sp_SaleReport_dtGetRPTBuildingSaleStat", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Single-date report for one project. dt is sent as given, so any trimming of its time
		/// part is not done here.
		/// </summary>
		public DataTable GetSignReturn(int nProjectID, DateTime dt)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("dt", dt));
			return DbHelper.ExecuteTable("sp_SaleReport_GetSignReturn", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Condition-only wrapper; rows map to RptProcessesOweDetail.
		/// </summary>
		public RptProcessesOweDetail[] rGetRptProcessesOweDetail(ReportConditionDetail rReportConditionDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rReportConditionDetail);
			return DbHelper.Select<RptProcessesOweDetail>("sp_SaleReport_rGetRptProcessesOweDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Takes a ProductBaseDetail rather than a ReportConditionDetail; AddDetail accepts either.
		/// The product values go in first, followed by the sTimeFm and sTimeTo range.
		/// </summary>
		public MortagageStatRptDetail[] rMortagageStatRpt(ProductBaseDetail pbdPara, DateTime sTimeFm, DateTime sTimeTo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, pbdPara);
			ps.Add(DbHelper.Param("sTimeFm", sTimeFm));
			ps.Add(DbHelper.Param("sTimeTo", sTimeTo));
			return DbHelper.Select<MortagageStatRptDetail>("sp_SaleReport_rMortagageStatRpt", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Scoped by company rather than project, with nStatPoint and nTarget passed unchanged. It
		/// takes the same five inputs as rGetStatDailyRpt but uses different parameter names and a
		/// different procedure.
		/// </summary>
		public StatDaysRptDetail[] GetSaleDaysRpt(DateTime dtBeginTime, DateTime dtEndTime, int nCompanyID, int nStatPoint, int nTarget)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dtBeginTime", dtBeginTime));
			ps.Add(DbHelper.Param("dtEndTime", dtEndTime));
			ps.Add(DbHelper.Param("nCompanyID", nCompanyID));
			ps.Add(DbHelper.Param("nStatPoint", nStatPoint));
			ps.Add(DbHelper.Param("nTarget", nTarget));
			return DbHelper.Select<StatDaysRptDetail>("sp_SaleReport_GetSaleDaysRpt", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Combines the product filters from ProductBaseDetail with a date range, nStatPoint and
		/// nstatDatetimeType. The lower-case s in that last name is sent exactly as written.
		/// </summary>
		public StatisticPointDetail[] RptByStatisticPoint(ProductBaseDetail ProductBaseDetail, DateTime dtBeginDate, DateTime dtEndDate, int nStatPoint, int nstatDatetimeType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, ProductBaseDetail);
			ps.Add(DbHelper.Param("dtBeginDate", dtBeginDate));
			ps.Add(DbHelper.Param("dtEndDate", dtEndDate));
			ps.Add(DbHelper.Param("nStatPoint", nStatPoint));
			ps.Add(DbHelper.Param("nstatDatetimeType", nstatDatetimeType));
			return DbHelper.Select<StatisticPointDetail>("sp_SaleReport_RptByStatisticPoint", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Condition-only wrapper; rows map to FirstPeriodDetail.
		/// </summary>
		public FirstPeriodDetail[] rGetFirstPeriodDetail(ReportConditionDetail rReportConditionDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rReportConditionDetail);
			return DbHelper.Select<FirstPeriodDetail>("sp_SaleReport_rGetFirstPeriodDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Condition-only wrapper; rows map to CustomersItemDetail.
		/// </summary>
		public CustomersItemDetail[] rGetCustomersItemDetail(ReportConditionDetail objReportConditionDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objReportConditionDetail);
			return DbHelper.Select<CustomersItemDetail>("sp_SaleReport_rGetCustomersItemDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Condition-only wrapper; rows map to WaitJoinItemDetail.
		/// </summary>
		public WaitJoinItemDetail[] rGetWaitJoinItemDetail(ReportConditionDetail rReportConditionDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rReportConditionDetail);
			return DbHelper.Select<WaitJoinItemDetail>("sp_SaleReport_rGetWaitJoinItemDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Condition-only wrapper; rows map to ArrivalMortagageDetail.
		/// </summary>
		public ArrivalMortagageDetail[] rGetArrivalMortagageDetail(ReportConditionDetail rReportConditionDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rReportConditionDetail);
			return DbHelper.Select<ArrivalMortagageDetail>("sp_SaleReport_rGetArrivalMortagageDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Condition-only wrapper; rows map to WaitSignItemDetail.
		/// </summary>
		public WaitSignItemDetail[] rGetWaitSignItemDetail(ReportConditionDetail rReportConditionDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rReportConditionDetail);
			return DbHelper.Select<WaitSignItemDetail>("sp_SaleReport_rGetWaitSignItemDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Adds the condition values first, then PutStart and PutEnd. The same Put date pair also
		/// appears in rGetPrecedencyCRptDetail and rGetRptContractsSaleItemDetail.
		/// </summary>
		public RptLockHouseDetail[] rGetRptLockHouseDetail(ReportConditionDetail objReportCondition, DateTime PutStart, DateTime PutEnd)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objReportCondition);
			ps.Add(DbHelper.Param("PutStart", PutStart));
			ps.Add(DbHelper.Param("PutEnd", PutEnd));
			return DbHelper.Select<RptLockHouseDetail>("sp_SaleReport_rGetRptLockHouseDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Condition-only wrapper; rows map to RptPutOnRecordDetail.
		/// </summary>
		public RptPutOnRecordDetail[] rGetRptPutOnRecordDetail(ReportConditionDetail rReportConditionDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rReportConditionDetail);
			return DbHelper.Select<RptPutOnRecordDetail>("sp_SaleReport_rGetRptPutOnRecordDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Returns sp_SaleReport_dtGetContractsItem as a DataTable. rGetContractsItemDetail runs
		/// the same procedure with the same inputs but maps the rows to ContractsItemDetail, so any
		/// change to the procedure's columns affects both methods.
		/// </summary>
		public DataTable dtGetContractsItem(ReportConditionDetail myConds, DateTime StatStart, DateTime StatEnd)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myConds);
			ps.Add(DbHelper.Param("StatStart", StatStart));
			ps.Add(DbHelper.Param("StatEnd", StatEnd));
			return DbHelper.ExecuteTable("sp_SaleReport_dtGetContractsItem", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Daily detail for one project and one date. staticsDate is passed whole, including its
		/// time part.
		/// </summary>
		public DataTable GetDailyDetailRpt(int nProjectID, DateTime staticsDate)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("staticsDate", staticsDate));
			return DbHelper.ExecuteTable("sp_SaleReport_GetDailyDetailRpt", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Forwards nTypeID and nStatType untouched, alongside the product filters and the date
		/// range. rStatSalesChangeHouseReport takes the same inputs except nStatType.
		/// </summary>
		public SalesDailyRptDetail[] rStatSalesReport(ProductBaseDetail pbd, DateTime dtBeginDate, DateTime dtEndDate, int nTypeID, int nStatType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, pbd);
			ps.Add(DbHelper.Param("dtBeginDate", dtBeginDate));
			ps.Add(DbHelper.Param("dtEndDate", dtEndDate));
			ps.Add(DbHelper.Param("nTypeID", nTypeID));
			ps.Add(DbHelper.Param("nStatType", nStatType));
			return DbHelper.Select<SalesDailyRptDetail>("sp_SaleReport_rStatSalesReport", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Same product filters, date range and nTypeID as rStatSalesReport, but a different
		/// procedure and row type, SalesChangeRptDetail.
		/// </summary>
		public SalesChangeRptDetail[] rStatSalesChangeHouseReport(ProductBaseDetail pbd, DateTime dtBeginDate, DateTime dtEndDate, int nTypeID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, pbd);
			ps.Add(DbHelper.Param("dtBeginDate", dtBeginDate));
			ps.Add(DbHelper.Param("dtEndDate", dtEndDate));
			ps.Add(DbHelper.Param("nTypeID", nTypeID));
			return DbHelper.Select<SalesChangeRptDetail>("sp_SaleReport_rStatSalesChangeHouseReport", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Company-scoped daily statistics. It has the same shape as GetSaleDaysRpt, with the dates
		/// named sBeginTm and sEndTm.
		/// </summary>
		public StatDailyRptDetail[] rGetStatDailyRpt(DateTime sBeginTm, DateTime sEndTm, int nCompanyID, int nStatPoint, int nTarget)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sBeginTm", sBeginTm));
			ps.Add(DbHelper.Param("sEndTm", sEndTm));
			ps.Add(DbHelper.Param("nCompanyID", nCompanyID));
			ps.Add(DbHelper.Param("nStatPoint", nStatPoint));
			ps.Add(DbHelper.Param("nTarget", nTarget));
			return DbHelper.Select<StatDailyRptDetail>("sp_SaleReport_rGetStatDailyRpt", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Project statistics between two dates at a given nStatPoint, returned as an untyped
		/// DataTable.
		/// </summary>
		public DataTable dtGetRPTProjectStat(DateTime StartDate, DateTime EndDate, int nProjectID, int nStatPoint)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("StartDate", StartDate));
			ps.Add(DbHelper.Param("EndDate", EndDate));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nStatPoint", nStatPoint));
			return DbHelper.ExecuteTable("sp_SaleReport_dtGetRPTProjectStat", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Takes two decimal ranges, use area and build area, each as begin and end bounds, plus
		/// nByHouseType. The bounds are not compared here, so a begin value above its end is passed
		/// on unchanged.
		/// </summary>
		public PeriodStorageDetail[] rGetStorageByHouseTypeUse(ProductBaseDetail Query, int nStatPoint, decimal BeginUseArea, decimal EndUseArea, decimal BeginBuildArea, decimal EndBuildArea, int nByHouseType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, Query);
			ps.Add(DbHelper.Param("nStatPoint", nStatPoint));
			ps.Add(DbHelper.Param("BeginUseArea", BeginUseArea));
			ps.Add(DbHelper.Param("EndUseArea", EndUseArea));
			ps.Add(DbHelper.Param("BeginBuildArea", BeginBuildArea));
			ps.Add(DbHelper.Param("EndBuildArea", EndBuildArea));
			ps.Add(DbHelper.Param("nByHouseType", nByHouseType));
			return DbHelper.Select<PeriodStorageDetail>("sp_SaleReport_rGetStorageByHouseTypeUse", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Like dtGetRPTTeleAndVisit, the span is a start date plus a dayValue count, with no end
		/// date computed here.
		/// </summary>
		public DataTable dtGetRPTContractstat(DateTime dtStartDate, int dayValue, int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dtStartDate", dtStartDate));
			ps.Add(DbHelper.Param("dayValue", dayValue));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			return DbHelper.ExecuteTable("sp_SaleReport_dtGetRPTContractstat", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Adds nSaleState after the condition values and the Put date range; it is passed
		/// unchanged to the procedure.
		/// </summary>
		public RptContractsSaleItemDetail[] rGetRptContractsSaleItemDetail(ReportConditionDetail objCondition, DateTime PutStart, DateTime PutEnd, int nSaleState)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objCondition);
			ps.Add(DbHelper.Param("PutStart", PutStart));
			ps.Add(DbHelper.Param("PutEnd", PutEnd));
			ps.Add(DbHelper.Param("nSaleState", nSaleState));
			return DbHelper.Select<RptContractsSaleItemDetail>("sp_SaleReport_rGetRptContractsSaleItemDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Condition values plus a StatStart and StatEnd range, returned as a DataTable.
		/// dtGetRPTFormalDealItem takes the same inputs for its sibling procedure.
		/// </summary>
		public DataTable dtGetRPTFormalDealBack(ReportConditionDetail report, DateTime StatStart, DateTime StatEnd)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, report);
			ps.Add(DbHelper.Param("StatStart", StatStart));
			ps.Add(DbHelper.Param("StatEnd", StatEnd));
			return DbHelper.ExecuteTable("sp_SaleReport_dtGetRPTFormalDealBack", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Sends eight separate parameters. CompanyID lacks the n prefix used elsewhere and is sent
		/// as written. rGetStorageAnalysisByRegion takes the first six without the time range and
		/// maps to the same SaleStorageStatDetail.
		/// </summary>
		public SaleStorageStatDetail[] rGetSaleAnalysisByRegion(int CompanyID, int nProjectID, int nStatPoint, int nHouseTypeID, int nPeriodID, int nTotalType, DateTime startTime, DateTime endTime)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("CompanyID", CompanyID));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nStatPoint", nStatPoint));
			ps.Add(DbHelper.Param("nHouseTypeID", nHouseTypeID));
			ps.Add(DbHelper.Param("nPeriodID", nPeriodID));
			ps.Add(DbHelper.Param("nTotalType", nTotalType));
			ps.Add(DbHelper.Param("startTime", startTime));
			ps.Add(DbHelper.Param("endTime", endTime));
			return DbHelper.Select<SaleStorageStatDetail>("sp_SaleReport_rGetSaleAnalysisByRegion", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Same six filters as rGetSaleAnalysisByRegion but with no time range, so any period limit
		/// is up to the procedure.
		/// </summary>
		public SaleStorageStatDetail[] rGetStorageAnalysisByRegion(int CompanyID, int nProjectID, int nStatPoint, int nHouseTypeID, int nPeriodID, int nTotalType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("CompanyID", CompanyID));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nStatPoint", nStatPoint));
			ps.Add(DbHelper.Param("nHouseTypeID", nHouseTypeID));
			ps.Add(DbHelper.Param("nPeriodID", nPeriodID));
			ps.Add(DbHelper.Param("nTotalType", nTotalType));
			return DbHelper.Select<SaleStorageStatDetail>("sp_SaleReport_rGetStorageAnalysisByRegion", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// nMonth is an int here, unlike the DateTime dtMonth of GetDailySimpleRpt; what the number
		/// selects is fixed by the procedure.
		/// </summary>
		public DataTable GetContractDetail(int iCompanyID, int nMonth)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("iCompanyID", iCompanyID));
			ps.Add(DbHelper.Param("nMonth", nMonth));
			return DbHelper.ExecuteTable("sp_SaleReport_GetContractDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Calls the dt-prefixed procedure that dtGetContractsItem also uses, with identical
		/// parameters, and maps the rows to ContractsItemDetail instead of returning a table.
		/// </summary>
		public ContractsItemDetail[] rGetContractsItemDetail(ReportConditionDetail objReportCondition, DateTime StatStart, DateTime StatEnd)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objReportCondition);
			ps.Add(DbHelper.Param("StatStart", StatStart));
			ps.Add(DbHelper.Param("StatEnd", StatEnd));
			return DbHelper.Select<ContractsItemDetail>("sp_SaleReport_dtGetContractsItem", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Same inputs as dtGetRPTFormalDealBack, a condition object plus the StatStart and StatEnd
		/// range, sent to the item procedure.
		/// </summary>
		public DataTable dtGetRPTFormalDealItem(ReportConditionDetail reportConditionDetailTemp, DateTime StatStart, DateTime StatEnd)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, reportConditionDetailTemp);
			ps.Add(DbHelper.Param("StatStart", StatStart));
			ps.Add(DbHelper.Param("StatEnd", StatEnd));
			return DbHelper.ExecuteTable("sp_SaleReport_dtGetRPTFormalDealItem", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Customer statistics for one project between dateBegin and dateEnd, returned as a
		/// DataTable.
		/// </summary>
		public DataTable dtGetRPTCustomersStat(DateTime dateBegin, DateTime dateEnd, int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dateBegin", dateBegin));
			ps.Add(DbHelper.Param("dateEnd", dateEnd));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			return DbHelper.ExecuteTable("sp_SaleReport_dtGetRPTCustomersStat", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Takes the same project and month inputs as GetCustomerVisitRpt and sends them to the
		/// daily simple report procedure.
		/// </summary>
		public DataTable GetDailySimpleRpt(int nProjectID, DateTime dtMonth)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("dtMonth", dtMonth));
			return DbHelper.ExecuteTable("sp_SaleReport_GetDailySimpleRpt", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Takes its range as StartTime and EndTime plus the project. The names differ from those
		/// in dtGetRPTTemporaryDealItem, and each must match its own procedure.
		/// </summary>
		public DataTable dtGetRPTTemporaryDealBack(DateTime StartTime, DateTime EndTime, int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("StartTime", StartTime));
			ps.Add(DbHelper.Param("EndTime", EndTime));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			return DbHelper.ExecuteTable("sp_SaleReport_dtGetRPTTemporaryDealBack", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Condition values plus the StatStart and StatEnd range, the same shape as
		/// dtGetContractsItem, returned as a DataTable.
		/// </summary>
		public DataTable dtGetBackAndChangeHouseItem(ReportConditionDetail rptDetail, DateTime StatStart, DateTime StatEnd)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rptDetail);
			ps.Add(DbHelper.Param("StatStart", StatStart));
			ps.Add(DbHelper.Param("StatEnd", StatEnd));
			return DbHelper.ExecuteTable("sp_SaleReport_dtGetBackAndChangeHouseItem", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Condition values first, then the PutStart and PutEnd range; rows map to
		/// PrecedencyCRptDetail.
		/// </summary>
		public PrecedencyCRptDetail[] rGetPrecedencyCRptDetail(ReportConditionDetail Condition, DateTime PutStart, DateTime PutEnd)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, Condition);
			ps.Add(DbHelper.Param("PutStart", PutStart));
			ps.Add(DbHelper.Param("PutEnd", PutEnd));
			return DbHelper.Select<PrecedencyCRptDetail>("sp_SaleReport_rGetPrecedencyCRptDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The parameter names dtStartdate and dtEnddate use lower-case d and are sent as written.
		/// </summary>
		public DataTable dtGetRPTTemporaryDealItem(DateTime dtStartdate, DateTime dtEnddate, int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dtStartdate", dtStartdate));
			ps.Add(DbHelper.Param("dtEnddate", dtEnddate));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			return DbHelper.ExecuteTable("sp_SaleReport_dtGetRPTTemporaryDealItem", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Condition-only wrapper; rows map to RptJoinItemDetail.
		/// </summary>
		public RptJoinItemDetail[] rGetRptJoinItemDetail(ReportConditionDetail rReportConditionDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rReportConditionDetail);
			return DbHelper.Select<RptJoinItemDetail>("sp_SaleReport_rGetRptJoinItemDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Condition-only wrapper; rows map to NotarizationDetail.
		/// </summary>
		public NotarizationDetail[] rGetNotarizationDetail(ReportConditionDetail rReportConditionDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rReportConditionDetail);
			return DbHelper.Select<NotarizationDetail>("sp_SaleReport_rGetNotarizationDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Condition-only wrapper; rows map to RptMortagageDetail.
		/// </summary>
		public RptMortagageDetail[] rGetRptMortagageDetail(ReportConditionDetail rReportConditionDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rReportConditionDetail);
			return DbHelper.Select<RptMortagageDetail>("sp_SaleReport_rGetRptMortagageDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Condition-only wrapper; rows map to RptHousePapersDetail.
		/// </summary>
		public RptHousePapersDetail[] rGetRptHousePapersDetail(ReportConditionDetail rReportConditionDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rReportConditionDetail);
			return DbHelper.Select<RptHousePapersDetail>("sp_SaleReport_rGetRptHousePapersDetail", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
