/*
 * Reads one HouseBacks row looked up by nHouseEventID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HouseBacks on SQL Server through DbHelper.</summary>
	public class HouseBacksDB
	{

		public HouseBacksDetail GetHouseBacksInfo(int nHouseEventID)
		{
			string sSql = DbHelper.BuildSelectBy("HouseBacks", "nHouseEventID");
			// The event id is bound under the same name as the key column passed to BuildSelectBy.
			return DbHelper.SelectOne<HouseBacksDetail>(sSql, CommandType.Text, DbHelper.Param("nHouseEventID", nHouseEventID));
		}
	}
}
