/*
 * Looks up the ParkingChanges record tied to one parking event with a select keyed on
 * nParkingEventID, binding the ID as a parameter and returning one ParkingChangesDetail.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ParkingChanges on SQL Server through DbHelper.</summary>
	public class ParkingChangesDB
	{

		public ParkingChangesDetail GetParkingChangesInfo(int nParkingEventID)
		{
			string sSql = DbHelper.BuildSelectBy("ParkingChanges", "nParkingEventID");
			return DbHelper.SelectOne<ParkingChangesDetail>(sSql, CommandType.Text, DbHelper.Param("nParkingEventID", nParkingEventID));
		}
	}
}
