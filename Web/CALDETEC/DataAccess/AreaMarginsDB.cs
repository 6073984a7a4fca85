/*
 * Reads, updates and inserts AreaMargins rows. The read is keyed by nProcessID, while update and
 * insert use nAreaMarginID as the key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes AreaMargins on SQL Server through DbHelper.</summary>
	public class AreaMarginsDB
	{

		public AreaMarginsDetail GetAreaMarginsInfo(int ProcessID)
		{
			// Looks up by the process ID rather than by the margin's own ID, so at most one margin
			// per process is returned here.
			string sSql = DbHelper.BuildSelectBy("AreaMargins", "nProcessID");
			return DbHelper.SelectOne<AreaMarginsDetail>(sSql, CommandType.Text, DbHelper.Param("nProcessID", ProcessID));
		}

		public int nUpdateAreaMargins(AreaMarginsDetail newMyAreaMargin)
		{
			string sSql = DbHelper.BuildUpdate("AreaMargins", newMyAreaMargin, "nAreaMarginID");
			// All of the detail's values are bound, key included, because nAreaMarginID picks the
			// row to update.
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(newMyAreaMargin));
		}

		public int nInsertAreaMargins(AreaMarginsDetail myAreaMargin)
		{
			string sSql = DbHelper.BuildInsert("AreaMargins", myAreaMargin, "nAreaMarginID");
			// The key is left out of the insert and its parameters, and the first value returned
			// is read as an int.
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(myAreaMargin, "nAreaMarginID"));
		}
	}
}
