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

		public MarketingActivityDetail[] rGetMarketingActivityInfo(int nCompanyID, int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCompanyID", nCompanyID));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			return DbHelper.Select<MarketingActivityDetail>("sp_MarketingActivity_rGetMarketingActivityInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public MarketingActivityDetail[] GetMarketingActivityInfo(string[] strGetField, string[] strWhereField, string[] strWhereValue)
		{
			string sSql = DbHelper.BuildSelect("MarketingActivity", strGetField, strWhereField, strWhereValue);
			return DbHelper.Select<MarketingActivityDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public MarketingActivityDetail GetMarketingActivityInfo(int nMarkingActivityID)
		{
			string sSql = DbHelper.BuildSelectBy("MarketingActivity", "nMarketingActivityID");
			return DbHelper.SelectOne<MarketingActivityDetail>(sSql, CommandType.Text, DbHelper.Param("nMarketingActivityID", nMarkingActivityID));
		}
	}
}
