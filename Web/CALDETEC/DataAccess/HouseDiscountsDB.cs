/*
 * Fetches the HouseDiscounts record tied to one house event as a HouseDiscountsDetail, using SQL
 * text that DbHelper builds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HouseDiscounts on SQL Server through DbHelper.</summary>
	public class HouseDiscountsDB
	{

		/// <summary>
		/// The house event ID, not a discount ID, is the lookup column, and its value is sent as a
		/// named parameter rather than inside the SQL text.
		/// </summary>
		public HouseDiscountsDetail GetHouseDiscountsInfo(int nHouseEventID)
		{
			string sSql = DbHelper.BuildSelectBy("HouseDiscounts", "nHouseEventID");
			return DbHelper.SelectOne<HouseDiscountsDetail>(sSql, CommandType.Text, DbHelper.Param("nHouseEventID", nHouseEventID));
		}
	}
}
