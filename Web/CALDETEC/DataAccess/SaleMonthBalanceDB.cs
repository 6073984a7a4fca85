/*
 * Calls sp_SaleMonthBalance_rGetSaleMonthBalanceInfo with a project, operator, date range and
 * nStatPoint, and maps each returned row to SaleMonthBalanceDetail. It takes the same five
 * arguments as the sale forecast lookup and differs only in the procedure it calls and the row
 * type it returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes SaleMonthBalance on SQL Server through DbHelper.</summary>
	public class SaleMonthBalanceDB
	{

		public SaleMonthBalanceDetail[] rGetSaleMonthBalanceInfo(int nProjectID, int nOperatorID, DateTime dtStartDate, DateTime dtEndDate, int nStatPoint)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nOperatorID", nOperatorID));
			ps.Add(DbHelper.Param("dtStartDate", dtStartDate));
			ps.Add(DbHelper.Param("dtEndDate", dtEndDate));
			ps.Add(DbHelper.Param("nStatPoint", nStatPoint));
			return DbHelper.Select<SaleMonthBalanceDetail>("sp_SaleMonthBalance_rGetSaleMonthBalanceInfo", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
