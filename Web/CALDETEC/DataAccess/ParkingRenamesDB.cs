/*
 * Fetches the ParkingRenames record for one parking event by selecting on nParkingEventID, with
 * the ID bound as a parameter, and returns a single ParkingRenamesDetail.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ParkingRenames on SQL Server through DbHelper.</summary>
	public class ParkingRenamesDB
	{

		public ParkingRenamesDetail GetParkingRenamesInfo(int nParkingEventID)
		{
			string sSql = DbHelper.BuildSelectBy("ParkingRenames", "nParkingEventID");
			return DbHelper.SelectOne<ParkingRenamesDetail>(sSql, CommandType.Text, DbHelper.Param("nParkingEventID", nParkingEventID));
		}
	}
}
