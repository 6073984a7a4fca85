/*
 * Reads MarketingActivity rows in three ways: a stored procedure filtered by company and project,
 * a free-form array query, and a single record by key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes MarketingActivity on SQL Server through DbHelper.</summary>
	public class MarketingActivityDB
	{

		/// <summary>
		/// Company and project IDs are sent as named parameters, and every row the procedure
		/// returns is mapped to a MarketingActivityDetail.
		/// </summary>
		public MarketingActivityDetail[] rGetMarketingActivityInfo(int nCompanyID, int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCompanyID", nCompanyID));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			return DbHelper.Select<MarketingActivityDetail>("sp_MarketingActivity_rGetMarketingActivityInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// No parameters are sent; the arrays given to BuildSelect decide the query.
		/// </summary>
		public MarketingActivityDetail[] GetMarketingActivityInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("MarketingActivity", sFields, sFieldNames, sConditions);
			return DbHelper.Select<MarketingActivityDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// The key column and parameter are both spelled nMarkingActivityID; keep that spelling in
		/// both places.
		/// </summary>
		public MarketingActivityDetail GetMarketingActivityInfo(int nMarkingActivityID)
		{
			string sSql = DbHelper.BuildSelectBy("MarketingActivity", "nMarkingActivityID");
			return DbHelper.SelectOne<MarketingActivityDetail>(sSql, CommandType.Text, DbHelper.Param("nMarkingActivityID", nMarkingActivityID));
		}
	}
}
