/*
 * Handles precedencies: disabling one, creating the sale process for a precedency contract, and
 * reading a contract's payments. The first two return DbHelper.ExecuteNonQuery's result; the last
 * returns rows as PaymentsDetail objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Precedency between the pages and the data layer.</summary>
	public class PrecedencyMng
	{

		/// <summary>
		/// The operator's detail arrives as object, so any value can be passed to
		/// DbHelper.AddDetail here without a compile-time type check.
		/// </summary>
		public int nDisablePrecedency(int nPrecedencyID, object objOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nPrecedencyID", nPrecedencyID));
			DbHelper.AddDetail(ps, objOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Precedency_nDisablePrecedency", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// SalesTime is sent unchanged after both details.
		/// </summary>
		public int nCreatePrecedencySaleProcess(PrecedencyContractsDetail rPrecedencyContractsDetail, OperatorDetail rOperatorDetail, DateTime SalesTime)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rPrecedencyContractsDetail);
			DbHelper.AddDetail(ps, rOperatorDetail);
			ps.Add(DbHelper.Param("SalesTime", SalesTime));
			return DbHelper.ExecuteNonQuery("sp_Precedency_nCreatePrecedencySaleProcess", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Takes only the contract ID and sends no operator detail.
		/// </summary>
		public PaymentsDetail[] GetPrecedencyPayments(int nContractID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", nContractID));
			return DbHelper.Select<PaymentsDetail>("sp_Precedency_GetPrecedencyPayments", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
