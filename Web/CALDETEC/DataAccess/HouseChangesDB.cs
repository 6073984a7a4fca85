/*
 * Reads one HouseChanges row looked up by nHouseEventID, the same key used for HouseBacks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HouseChanges on SQL Server through DbHelper.</summary>
	public class HouseChangesDB
	{

		public HouseChangesDetail GetHouseChangesInfo(int nHouseEventID)
		{
			string sSql = DbHelper.BuildSelectBy("HouseChanges", "nHouseEventID");
			// The event id is bound as a named parameter matching the key column given to
			// BuildSelectBy.
			return DbHelper.SelectOne<HouseChangesDetail>(sSql, CommandType.Text, DbHelper.Param("nHouseEventID", nHouseEventID));
		}
	}
}
