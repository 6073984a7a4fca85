/*
 * Lists HouseRentEvent rows matching caller-supplied field and condition arrays, using SQL text
 * that DbHelper builds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HouseRentEvent on SQL Server through DbHelper.</summary>
	public class HouseRentEventDB
	{

		/// <summary>
		/// An empty parameter array is passed, so the filter lives wholly in the SQL text.
		/// </summary>
		public HouseRentEventDetail[] GetHouseRentEventInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("HouseRentEvent", sFields, sFieldNames, sConditions);
			return DbHelper.Select<HouseRentEventDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
