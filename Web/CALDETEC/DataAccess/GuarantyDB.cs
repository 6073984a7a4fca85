/*
 * Reads, inserts and updates Guaranty rows keyed by nID, with the list read shaped by
 * caller-supplied strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Guaranty on SQL Server through DbHelper.</summary>
	public class GuarantyDB
	{

		public GuarantyDetail[] GetGuarantyInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("Guaranty", sFields, sFieldName, sCondition);
			// An empty parameter array is sent, so any filter comes from the condition string.
			return DbHelper.Select<GuarantyDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public int nInsertGuaranty(GuarantyDetail loGuaranty)
		{
			string sSql = DbHelper.BuildInsert("Guaranty", loGuaranty, "nID");
			// nID is left out of both the insert text and its parameters, and the query's scalar
			// int is returned.
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(loGuaranty, "nID"));
		}

		public int nUpdateGuaranty(GuarantyDetail loGuaranty)
		{
			string sSql = DbHelper.BuildUpdate("Guaranty", loGuaranty, "nID");
			// Every detail property is bound, so nID is available for the key used by BuildUpdate.
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(loGuaranty));
		}
	}
}
