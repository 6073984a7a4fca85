/*
 * Runs one stored procedure with a house ID and a sale status ID and returns
 * DbHelper.ExecuteNonQuery's int.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of ChangeHouseRentStatus between the pages and the data layer.</summary>
	public class ChangeHouseRentStatus
	{

		/// <summary>
		/// Unlike most wrappers here, it sends no operator detail. The procedure string repeats the
		/// method's spelling.
		/// </summary>
		public int BuildTractChangeHouseRentStatue(int nHouseID, int nSaleStatusID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nHouseID", nHouseID));
			ps.Add(DbHelper.Param("nSaleStatusID", nSaleStatusID));
			return DbHelper.ExecuteNonQuery("sp_ChangeHouseRentStatus_BuildTractChangeHouseRentStatue", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
