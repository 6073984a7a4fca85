/*
 * Reads WaitMessage rows by a filter built from parallel field, name and condition arrays, and
 * deletes one row by nID, returning whatever ExecuteNonQuery returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes WaitMessage on SQL Server through DbHelper.</summary>
	public class WaitMessageDB
	{

		public WaitMessageDetail[] GetWaitMessageInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("WaitMessage", sFields, sFieldNames, sConditions);
			return DbHelper.Select<WaitMessageDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public int nDeleteWaitMessage(int nid)
		{
			string sSql = DbHelper.BuildDelete("WaitMessage", "nID");
			// The argument nid is bound to the parameter and column nID.
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nID", nid));
		}
	}
}
