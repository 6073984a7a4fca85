/*
 * Reads HouseRentExpense data in two shapes: a stored-procedure DataTable for one contract, and
 * typed details for a free-form query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HouseRentExpense on SQL Server through DbHelper.</summary>
	public class HouseRentExpenseDB
	{

		/// <summary>
		/// Returns a raw DataTable rather than details, so its columns come from the procedure and
		/// not from HouseRentExpenseDetail.
		/// </summary>
		public DataTable dtGetRentExpenseByContractID(int nContractID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", nContractID));
			return DbHelper.ExecuteTable("sp_HouseRentExpense_dtGetRentExpenseByContractID", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// No parameters are sent; the three arrays decide the query.
		/// </summary>
		public HouseRentExpenseDetail[] GetHouseRentExpenseInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("HouseRentExpense", sFields, sFieldNames, sConditions);
			return DbHelper.Select<HouseRentExpenseDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
