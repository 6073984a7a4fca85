/*
 * Runs four stored procedures about customer analysis items and returns each result as a
 * DataTable. None of these methods builds SQL text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes CustomerAnalysisItem on SQL Server through DbHelper.</summary>
	public class CustomerAnalysisItemDB
	{

		/// <summary>
		/// The kind is bound as a string and is the procedure's only input.
		/// </summary>
		public DataTable rGetCustomerAnalysisSourceTable(string sKind)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sKind", sKind));
			return DbHelper.ExecuteTable("sp_CustomerAnalysisItem_rGetCustomerAnalysisSourceTable", CommandType.StoredProcedure, ps.ToArray());
		}

		public DataTable rGetCustomerAnalysisItemInfo(int nID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nID", nID));
			return DbHelper.ExecuteTable("sp_CustomerAnalysisItem_rGetCustomerAnalysisItemInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The empty list is still turned into an array, so the procedure is called with no
		/// parameters.
		/// </summary>
		public DataTable rGetCustomerAnalysisKind()
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			return DbHelper.ExecuteTable("sp_CustomerAnalysisItem_rGetCustomerAnalysisKind", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Binds nID just as rGetCustomerAnalysisItemInfo does, but calls
		/// sp_CustomerAnalysisItem_rGetCustomerSystemAnalysisItemInfo.
		/// </summary>
		public DataTable rGetCustomerSystemAnalysisItemInfo(int nID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nID", nID));
			return DbHelper.ExecuteTable("sp_CustomerAnalysisItem_rGetCustomerSystemAnalysisItemInfo", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
