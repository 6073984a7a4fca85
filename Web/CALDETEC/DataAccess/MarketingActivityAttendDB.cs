/*
 * Lists MarketingActivityAttend rows that match caller-supplied field and condition strings, using
 * SQL that DbHelper builds.
 */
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

		/// <summary>
		/// An empty parameter array is passed, so the three strings alone shape the query.
		/// </summary>
		public MarketingActivityAttendDetail[] GetMarketingActivityAttendInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("MarketingActivityAttend", sFields, sFieldName, sCondition);
			return DbHelper.Select<MarketingActivityAttendDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
