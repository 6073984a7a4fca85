/*
 * Returns Parking2CustomerDetail arrays from text selects built by DbHelper.BuildSelect. The
 * single-string overload reads the vw_Parking2Customer_House view, while the array overload reads
 * the Parking2Customer table, so the two overloads do not query the same source.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Parking2Customer on SQL Server through DbHelper.</summary>
	public class Parking2CustomerDB
	{

		public Parking2CustomerDetail[] GetParking2CustomerInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("vw_Parking2Customer_House", sFields, sFieldName, sCondition);
			// No parameters are bound, so any values in the condition reach the server only as
			// part of the built text.
			return DbHelper.Select<Parking2CustomerDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public Parking2CustomerDetail[] GetParking2CustomerInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("Parking2Customer", sFields, sFieldNames, sConditions);
			return DbHelper.Select<Parking2CustomerDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
