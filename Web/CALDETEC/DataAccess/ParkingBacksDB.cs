/*
 * Loads the single ParkingBacks row for one parking event, selecting by nParkingEventID through
 * DbHelper.SelectOne, with the event ID bound as a parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ParkingBacks on SQL Server through DbHelper.</summary>
	public class ParkingBacksDB
	{

		public ParkingBacksDetail GetParkingBacksInfo(int nParkingEventID)
		{
			string sSql = DbHelper.BuildSelectBy("ParkingBacks", "nParkingEventID");
			return DbHelper.SelectOne<ParkingBacksDetail>(sSql, CommandType.Text, DbHelper.Param("nParkingEventID", nParkingEventID));
		}
	}
}
