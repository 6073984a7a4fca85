/*
 * Lists OpportunityPhases rows through DbHelper-built SQL, given either full arrays or a field
 * list with one field name and one condition.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes OpportunityPhases on SQL Server through DbHelper.</summary>
	public class OpportunityPhasesDB
	{

		/// <summary>
		/// No parameters are sent; the arrays fully shape the query.
		/// </summary>
		public OpportunityPhasesDetail[] GetOpportunityPhasesInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("OpportunityPhases", sFields, sFieldNames, sConditions);
			return DbHelper.Select<OpportunityPhasesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// p2 and p3 are wrapped into one-element arrays so that the same three-array BuildSelect
		/// can handle a single condition.
		/// </summary>
		public OpportunityPhasesDetail[] GetOpportunityPhasesInfo(string[] Fields, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("OpportunityPhases", Fields, new string[] { p2 }, new string[] { p3 });
			return DbHelper.Select<OpportunityPhasesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
