/*
 * Runs sp_Balances_nProductBalance through DbHelper with four named parameters and returns
 * DbHelper.ExecuteNonQuery's int; the class keeps no state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Balances between the pages and the data layer.</summary>
	public class BalancesMng
	{

		public int nProductBalance(int[] naProductID, int nProductType, object sUserName, int nDirectory)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("naProductID", naProductID));
			ps.Add(DbHelper.Param("nProductType", nProductType));
			// sUserName is typed object, so whatever the caller passes, null included, goes to
			// DbHelper.Param as given.
			ps.Add(DbHelper.Param("sUserName", sUserName));
			ps.Add(DbHelper.Param("nDirectory", nDirectory));
			return DbHelper.ExecuteNonQuery("sp_Balances_nProductBalance", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
