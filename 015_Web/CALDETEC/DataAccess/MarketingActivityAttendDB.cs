using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes MarketingActivityAttend on SQL Server through DbHelper.</summary>
	public class MarketingActivityAttendDB
	{

		public MarketingActivityAttendDetail[] GetMarketingActivityAttendInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("MarketingActivityAttend", p1, p2, p3);
			return DbHelper.Select<MarketingActivityAttendDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
