/*
 * Lists ParkingEvents rows matching parallel arrays of fields, field names and conditions, which
 * DbHelper.BuildSelect turns into SQL text. No parameters are bound, so filter values travel
 * inside that text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ParkingEvents on SQL Server through DbHelper.</summary>
	public class ParkingEventsDB
	{

		public ParkingEventsDetail[] GetParkingEventsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("ParkingEvents", sFields, sFieldNames, sConditions);
			return DbHelper.Select<ParkingEventsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
