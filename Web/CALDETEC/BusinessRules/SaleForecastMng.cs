/*
 * Saves a batch of sale forecasts by calling one stored procedure per item and adding up the
 * counts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of SaleForecast between the pages and the data layer.</summary>
	public class SaleForecastMng
	{

		public int nUpdateSaleForecast(SaleForecastDetail[] arrySaleForecastDetailArray, OperatorDetail OperatorDetail)
		{
			int nResult = 0;
			foreach (SaleForecastDetail item in arrySaleForecastDetailArray)
			{
				// A new list is built for each item, because a SqlParameter can belong to only one
				// command. An empty array returns 0.
				List<SqlParameter> ps = new List<SqlParameter>();
				DbHelper.AddDetail(ps, item);
				DbHelper.AddDetail(ps, OperatorDetail);
				nResult += DbHelper.ExecuteNonQuery("sp_SaleForecast_nUpdateSaleForecast", CommandType.StoredProcedure, ps.ToArray());
			}
			return nResult;
		}
	}
}
