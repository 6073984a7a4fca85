/*
 * Runs two statements on the SucceedMessage table through DbHelper: a select filtered by parallel
 * field, name and condition arrays, and a delete of one row keyed by nID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes SucceedMessage on SQL Server through DbHelper.</summary>
	public class SucceedMessageDB
	{

		public SucceedMessageDetail[] GetSucceedMessageInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("SucceedMessage", sFields, sFieldNames, sConditions);
			// An empty parameter array goes with it, so the conditions reach the server only
			// inside the built text.
			return DbHelper.Select<SucceedMessageDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public int nDeleteSucceedMessage(int nID)
		{
			string sSql = DbHelper.BuildDelete("SucceedMessage", "nID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nID", nID));
		}
	}
}
