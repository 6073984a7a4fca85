/*
 * Reads ParkingTypes in two ways: as one row keyed by nParkingTypeID, or as an array filtered by
 * caller-supplied field, name and condition arrays. Both go through DbHelper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ParkingTypes on SQL Server through DbHelper.</summary>
	public class ParkingTypesDB
	{

		public ParkingTypesDetail GetParkingTypesInfo(int nParkingTypeID)
		{
			string sSql = DbHelper.BuildSelectBy("ParkingTypes", "nParkingTypeID");
			return DbHelper.SelectOne<ParkingTypesDetail>(sSql, CommandType.Text, DbHelper.Param("nParkingTypeID", nParkingTypeID));
		}

		public ParkingTypesDetail[] GetParkingTypesInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			// No parameters are bound here, so the filter values exist only in the built SQL text.
			string sSql = DbHelper.BuildSelect("ParkingTypes", sFields, sFieldNames, sConditions);
			return DbHelper.Select<ParkingTypesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
