/*
 * Fetches the ParkingDiscounts record for one parking event by selecting on nParkingEventID, with
 * the ID bound as a parameter, and returns a single ParkingDiscountsDetail.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ParkingDiscounts on SQL Server through DbHelper.</summary>
	public class ParkingDiscountsDB
	{

		public ParkingDiscountsDetail GetParkingDiscountsInfo(int nParkingEventID)
		{
			string sSql = DbHelper.BuildSelectBy("ParkingDiscounts", "nParkingEventID");
			return DbHelper.SelectOne<ParkingDiscountsDetail>(sSql, CommandType.Text, DbHelper.Param("nParkingEventID", nParkingEventID));
		}
	}
}
