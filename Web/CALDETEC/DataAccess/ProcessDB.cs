/*
 * Gathers sale-process data access. This covers statistics and task lists from stored procedures,
 * single and filtered reads of the ProcessEntry table, and inserts, updates and deletes of sale
 * processes. It also runs several DataTable reports for house registration, agency payment and
 * guaranty work. Most procedure calls follow one pattern: optionally spread a ProductBaseDetail
 * into the parameter list with DbHelper.AddDetail, append scalar filters under fixed names, then
 * run the procedure by name. Text selects bind no parameters, and the array overload of
 * GetSaleProcessesInfo first repairs the order of its arguments before building SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Process on SQL Server through DbHelper.</summary>
	public class ProcessDB
	{

		public MySaleDetail[] rStatMySale(int nProjectID, int nUserID, DateTime dtBegin, DateTime dtEnd, int nStatType, int nStatObjectType)
		{
			// The six filters go to sp_Process_rStatMySale, and nStatType and nStatObjectType are
			// passed through untouched.
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("dtBegin", dtBegin));
			ps.Add(DbHelper.Param("dtEnd", dtEnd));
			ps.Add(DbHelper.Param("nStatType", nStatType));
			ps.Add(DbHelper.Param("nStatObjectType", nStatObjectType));
			return DbHelper.Select<MySaleDetail>("sp_Process_rStatMySale", CommandType.StoredProcedure, ps.ToArray());
		}

		public ProcessEntryDetail GetSaleProcessesInfo(int ProcessID)
		{
			// ProcessID is sent under that exact name, without the n prefix used elsewhere, and
			// SelectOne yields a single ProcessEntryDetail.
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ProcessID", ProcessID));
			return DbHelper.SelectOne<ProcessEntryDetail>("sp_Process_GetSaleProcessesInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public ProcessTaskDetail[] rGetProcessTask(int nUserID, int nProjectID, int nTaskType, DateTime dtBegin, DateTime dtEnd)
		{
			// This five-argument version sends no nRoleID. The six-argument overload further down
			// calls the same procedure and adds that role parameter.
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nTaskType", nTaskType));
			ps.Add(DbHelper.Param("dtBegin", dtBegin));
			ps.Add(DbHelper.Param("dtEnd", dtEnd));
			return DbHelper.Select<ProcessTaskDetail>("sp_Process_rGetProcessTask", CommandType.StoredProcedure, ps.ToArray());
		}

		public DataTable dtGetSignContractToUserCount(int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			// Returns a raw DataTable rather than detail objects, so its columns are whatever the
			// procedure selects.
			return DbHelper.ExecuteTable("sp_Process_dtGetSignContractToUserCount", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertSaleProcesses(ProcessEntryDetail rdProcess)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// AddDetail turns rdProcess into the whole parameter list, and no other value is
			// added.
			DbHelper.AddDetail(ps, rdProcess);
			return DbHelper.ExecuteNonQuery("sp_Process_nInsertSaleProcesses", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateSaleProcesses(ProcessEntryDetail rdProcess)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// Builds its parameters exactly as the insert does, so both procedures receive the
			// same set of names from one ProcessEntryDetail.
			DbHelper.AddDetail(ps, rdProcess);
			return DbHelper.ExecuteNonQuery("sp_Process_nUpdateSaleProcesses", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteSaleProcesses(int nSaleProcessID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// Deletion is by nSaleProcessID alone.
			ps.Add(DbHelper.Param("nSaleProcessID", nSaleProcessID));
			return DbHelper.ExecuteNonQuery("sp_Process_nDeleteSaleProcesses", CommandType.StoredProcedure, ps.ToArray());
		}

		public DataTable dtGetProcessByContractID(int nContractID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// Returns the processes for one contract as an untyped DataTable.
			ps.Add(DbHelper.Param("nContractID", nContractID));
			return DbHelper.ExecuteTable("sp_Process_dtGetProcessByContractID", CommandType.StoredProcedure, ps.ToArray());
		}

		public TodayTaskDetail[] rGetTodayTask(ProductBaseDetail Product, string sSystemOperateID, string sCustomerName, DateTime dtDeadline, int nQueryType, string sUserID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// The product fields go first, then the five filters; dtDeadline and the string
			// sUserID are sent as given, with no conversion here.
			DbHelper.AddDetail(ps, Product);
			ps.Add(DbHelper.Param("sSystemOperateID", sSystemOperateID));
			ps.Add(DbHelper.Param("sCustomerName", sCustomerName));
			ps.Add(DbHelper.Param("dtDeadline", dtDeadline));
			ps.Add(DbHelper.Param("nQueryType", nQueryType));
			ps.Add(DbHelper.Param("sUserID", sUserID));
			return DbHelper.Select<TodayTaskDetail>("sp_Process_rGetTodayTask", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nOutputSaleProcess(int nContractID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// Only the contract ID is passed, and the whole operation is a single procedure call.
			ps.Add(DbHelper.Param("nContractID", nContractID));
			return DbHelper.ExecuteNonQuery("sp_Process_nOutputSaleProcess", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nBackProcess(int ContractID, int nProductType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// ContractID is bound under that name, while the neighbouring methods use nContractID,
			// and nProductType is sent alongside it.
			ps.Add(DbHelper.Param("ContractID", ContractID));
			ps.Add(DbHelper.Param("nProductType", nProductType));
			return DbHelper.ExecuteNonQuery("sp_Process_nBackProcess", CommandType.StoredProcedure, ps.ToArray());
		}

		public DataTable GetPrepareSellRegisterHouseInfo(ProductBaseDetail i_detail, int nFinishFlag, int nHouseType, string sCustomerName, decimal dlSaleArea)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// The product filters plus finish flag, house type, customer name and sale area feed a
			// DataTable query.
			DbHelper.AddDetail(ps, i_detail);
			ps.Add(DbHelper.Param("nFinishFlag", nFinishFlag));
			ps.Add(DbHelper.Param("nHouseType", nHouseType));
			ps.Add(DbHelper.Param("sCustomerName", sCustomerName));
			ps.Add(DbHelper.Param("dlSaleArea", dlSaleArea));
			return DbHelper.ExecuteTable("sp_Process_GetPrepareSellRegisterHouseInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public ProcessEntryDetail[] GetParkingProcessInfo(int nContractID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", nContractID));
			// Rows come back as ProcessEntryDetail, the same type the house sale-process reads
			// use.
			return DbHelper.Select<ProcessEntryDetail>("sp_Process_GetParkingProcessInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public DataTable GetCreateAgencyPaymentHouseInfo(ProductBaseDetail Product, int nFinishFlag, int nHouseTypeID, string sCustomerName, decimal dlSaleArea, int nPaymentType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// Uses the same filter set as GetAgencyPaymentHouseInfo below, but sends nFinishFlag,
			// nHouseTypeID and dlSaleArea where that method sends iFinishFlag, iHouseTypeID and
			// decBuildArea, and calls a different procedure.
			DbHelper.AddDetail(ps, Product);
			ps.Add(DbHelper.Param("nFinishFlag", nFinishFlag));
			ps.Add(DbHelper.Param("nHouseTypeID", nHouseTypeID));
			ps.Add(DbHelper.Param("sCustomerName", sCustomerName));
			ps.Add(DbHelper.Param("dlSaleArea", dlSaleArea));
			ps.Add(DbHelper.Param("nPaymentType", nPaymentType));
			return DbHelper.ExecuteTable("sp_Process_GetCreateAgencyPaymentHouseInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public ProcessTaskDetail[] rGetJoinInform(ProductBaseDetail objFilter, int nCondition, string strName)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// rGetJoinInform and rGetJoin build identical parameter lists and differ only in the
			// procedure they call.
			DbHelper.AddDetail(ps, objFilter);
			ps.Add(DbHelper.Param("nCondition", nCondition));
			ps.Add(DbHelper.Param("strName", strName));
			return DbHelper.Select<ProcessTaskDetail>("sp_Process_rGetJoinInform", CommandType.StoredProcedure, ps.ToArray());
		}

		public ProcessTaskDetail[] rGetJoin(ProductBaseDetail objFilter, int nCondition, string strName)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objFilter);
			ps.Add(DbHelper.Param("nCondition", nCondition));
			ps.Add(DbHelper.Param("strName", strName));
			return DbHelper.Select<ProcessTaskDetail>("sp_Process_rGetJoin", CommandType.StoredProcedure, ps.ToArray());
		}

		public AreaCompensateDetail[] rGetAreaCompensateInfo(ProductBaseDetail myProductBaseDetail, int nFinishFlag, int nHouseTypeID, string sCustomerName, decimal dlSaleArea)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// Returns typed AreaCompensateDetail rows, unlike the DataTable house queries that
			// take the same finish flag, house type, customer and area filters.
			DbHelper.AddDetail(ps, myProductBaseDetail);
			ps.Add(DbHelper.Param("nFinishFlag", nFinishFlag));
			ps.Add(DbHelper.Param("nHouseTypeID", nHouseTypeID));
			ps.Add(DbHelper.Param("sCustomerName", sCustomerName));
			ps.Add(DbHelper.Param("dlSaleArea", dlSaleArea));
			return DbHelper.Select<AreaCompensateDetail>("sp_Process_rGetAreaCompensateInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public ProcessTaskDetail[] rGetBatchPrint(ProductBaseDetail prdBase, int optCurrent, int intCondt, string Name)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// The names optCurrent, intCondt and Name are sent exactly as written, so they must
			// stay spelled this way for the procedure to receive them.
			DbHelper.AddDetail(ps, prdBase);
			ps.Add(DbHelper.Param("optCurrent", optCurrent));
			ps.Add(DbHelper.Param("intCondt", intCondt));
			ps.Add(DbHelper.Param("Name", Name));
			return DbHelper.Select<ProcessTaskDetail>("sp_Process_rGetBatchPrint", CommandType.StoredProcedure, ps.ToArray());
		}

		public DataTable GetAgencyPaymentHouseInfo(ProductBaseDetail myProduct, int iFinishFlag, int iHouseTypeID, string sCustomerName, decimal decBuildArea, int nPaymentType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// The decimal is sent as decBuildArea, while the sibling house queries send their area
			// as dlSaleArea.
			DbHelper.AddDetail(ps, myProduct);
			ps.Add(DbHelper.Param("iFinishFlag", iFinishFlag));
			ps.Add(DbHelper.Param("iHouseTypeID", iHouseTypeID));
			ps.Add(DbHelper.Param("sCustomerName", sCustomerName));
			ps.Add(DbHelper.Param("decBuildArea", decBuildArea));
			ps.Add(DbHelper.Param("nPaymentType", nPaymentType));
			return DbHelper.ExecuteTable("sp_Process_GetAgencyPaymentHouseInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public decimal GetLateFeeToPayToContractID(int nContractID, int nProductType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", nContractID));
			ps.Add(DbHelper.Param("nProductType", nProductType));
			// Scalar<decimal> reads back one value from the procedure for this contract and
			// product type.
			return DbHelper.Scalar<decimal>("sp_Process_GetLateFeeToPayToContractID", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nAdjustProcessPayment(int nContractID, int nProductType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", nContractID));
			ps.Add(DbHelper.Param("nProductType", nProductType));
			// Sends the contract and product type, and returns whatever ExecuteNonQuery reports.
			return DbHelper.ExecuteNonQuery("sp_Process_nAdjustProcessPayment", CommandType.StoredProcedure, ps.ToArray());
		}

		public ProcessEntryDetail[] rGetAmountProcessEntryInfo(int nContractID, int nCompleteStatus)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", nContractID));
			ps.Add(DbHelper.Param("nCompleteStatus", nCompleteStatus));
			// rGetAmountProcessEntryInfo and rGetSpecialHandlingCharge take the same two filters
			// and differ only in procedure name.
			return DbHelper.Select<ProcessEntryDetail>("sp_Process_rGetAmountProcessEntryInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public ProcessEntryDetail[] rGetSpecialHandlingCharge(int nContractID, int nCompleteStatus)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", nContractID));
			ps.Add(DbHelper.Param("nCompleteStatus", nCompleteStatus));
			return DbHelper.Select<ProcessEntryDetail>("sp_Process_rGetSpecialHandlingCharge", CommandType.StoredProcedure, ps.ToArray());
		}

		public ProcessEntryDetail[] GetSaleProcessesInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			// the move-in pages (InformResident, MoveInTransact, BatchReside) hand the conditions before the field names
			if (sFieldNames != null && sConditions != null && Array.TrueForAll(sConditions, c => c != null && System.Text.RegularExpressions.Regex.IsMatch(c, @"^\s*\w+\s*$"))
				&& Array.TrueForAll(sFieldNames, c => c != null && !System.Text.RegularExpressions.Regex.IsMatch(c, @"^\s*\w+\s*$")))
			{
				// The swap fires only when every condition is a single word and no field name is.
				// For example, sFieldNames {"= 5"} with sConditions {"nContractID"} becomes names
				// {"nContractID"} and conditions {"= 5"}. A null array, or any mix of word and
				// non-word entries, leaves the order as given. Two empty arrays pass both tests
				// because TrueForAll is true on an empty array, so they swap with no effect.
				string[] sNames = sConditions;
				sConditions = sFieldNames;
				sFieldNames = sNames;
			}
			// BuildSelect receives the possibly swapped arrays, and sFields is never touched by
			// the check.
			string sSql = DbHelper.BuildSelect("ProcessEntry", sFields, sFieldNames, sConditions);
			return DbHelper.Select<ProcessEntryDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public ProcessEntryDetail[] GetSaleProcessesInfo(string[] field, string p2, string p3)
		{
			// Wraps the single name and condition in one-element arrays and goes straight to
			// BuildSelect, so the order check of the array overload is not applied here.
			string sSql = DbHelper.BuildSelect("ProcessEntry", field, new string[] { p2 }, new string[] { p3 });
			return DbHelper.Select<ProcessEntryDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public ProcessTaskDetail[] rGetProcessTask(int nUserID, int nProjectID, int nTaskType, int nRoleID, DateTime dtBegin, DateTime dtEnd)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nTaskType", nTaskType));
			ps.Add(DbHelper.Param("dtBegin", dtBegin));
			ps.Add(DbHelper.Param("dtEnd", dtEnd));
			// nRoleID is appended last, after the date range; otherwise the list matches the
			// five-argument overload and targets the same sp_Process_rGetProcessTask.
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			return DbHelper.Select<ProcessTaskDetail>("sp_Process_rGetProcessTask", CommandType.StoredProcedure, ps.ToArray());
		}

		public ProcessEntryDetail[] GetSaleProcessesInfo(string sFields, string sFieldName, string sCondition)
		{
			// The string overload passes one field list, one name and one condition to BuildSelect
			// unchanged.
			string sSql = DbHelper.BuildSelect("ProcessEntry", sFields, sFieldName, sCondition);
			return DbHelper.Select<ProcessEntryDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public DataTable GetGuarantyHouseInfo(ProductBaseDetail pProductBaseDetail, int nFinishFlag, int nHouseTypeID, string sCustomerName, decimal dlSaleArea, int nMortagageBankID, int nPaymentTypeID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// Adds mortgage bank and payment type to the usual house filters. The bank parameter
			// is sent spelled nMortagageBankID, so that spelling must stay in step with the
			// procedure's own name.
			DbHelper.AddDetail(ps, pProductBaseDetail);
			ps.Add(DbHelper.Param("nFinishFlag", nFinishFlag));
			ps.Add(DbHelper.Param("nHouseTypeID", nHouseTypeID));
			ps.Add(DbHelper.Param("sCustomerName", sCustomerName));
			ps.Add(DbHelper.Param("dlSaleArea", dlSaleArea));
			ps.Add(DbHelper.Param("nMortagageBankID", nMortagageBankID));
			ps.Add(DbHelper.Param("nPaymentTypeID", nPaymentTypeID));
			return DbHelper.ExecuteTable("sp_Process_GetGuarantyHouseInfo", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
