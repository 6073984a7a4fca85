/*
 * Fetches the HouseRenames record tied to one house event as a HouseRenamesDetail, using SQL text
 * that DbHelper builds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HouseRenames on SQL Server through DbHelper.</summary>
	public class HouseRenamesDB
	{

		/// <summary>
		/// Keyed on the house event ID, which is sent as a named parameter.
		/// </summary>
		public HouseRenamesDetail GetHouseRenamesInfo(int nHouseEventID)
		{
			string sSql = DbHelper.BuildSelectBy("HouseRenames", "nHouseEventID");
			return DbHelper.SelectOne<HouseRenamesDetail>(sSql, CommandType.Text, DbHelper.Param("nHouseEventID", nHouseEventID));
		}
	}
}
