/*
 * Lists HouseRentChangeRentEvent rows that match caller-supplied fields, field names and
 * conditions, through SQL built by DbHelper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HouseRentChangeRentEvent on SQL Server through DbHelper.</summary>
	public class HouseRentChangeRentEventDB
	{

		/// <summary>
		/// An empty parameter array is passed, so the three arrays fully decide the query.
		/// </summary>
		public HouseRentChangeRentEventDetail[] GetHouseRentChangeRentEventInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("HouseRentChangeRentEvent", sFields, sFieldNames, sConditions);
			return DbHelper.Select<HouseRentChangeRentEventDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
