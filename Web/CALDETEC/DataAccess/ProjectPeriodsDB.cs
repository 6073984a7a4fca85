/*
 * Reads ProjectPeriods rows from SQL text built by DbHelper.BuildSelect and runs it with no
 * SqlParameters attached.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ProjectPeriods on SQL Server through DbHelper.</summary>
	public class ProjectPeriodsDB
	{

		public ProjectPeriodsDetail[] GetProjectPeriodsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("ProjectPeriods", sFields, sFieldNames, sConditions);
			return DbHelper.Select<ProjectPeriodsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// Single-condition form: the column and the operator are each wrapped in a one-element
		/// array and passed to the three-array BuildSelect, so this builds the same query the other
		/// overload would build with arrays of length one.
		/// </summary>
		public ProjectPeriodsDetail[] GetProjectPeriodsInfo(string[] arrCol, string sCol, string sOperator)
		{
			string sSql = DbHelper.BuildSelect("ProjectPeriods", arrCol, new string[] { sCol }, new string[] { sOperator });
			return DbHelper.Select<ProjectPeriodsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
