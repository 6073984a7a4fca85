/*
 * Inserts one EventLogs row from an EventLogsDetail, leaving nEventLogID out of both columns and
 * parameters, and returns the query's scalar int.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes EventLogs on SQL Server through DbHelper.</summary>
	public class EventLogsDB
	{

		public int nInsertEventLogs(EventLogsDetail EventLog)
		{
			string sSql = DbHelper.BuildInsert("EventLogs", EventLog, "nEventLogID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(EventLog, "nEventLogID"));
		}
	}
}
