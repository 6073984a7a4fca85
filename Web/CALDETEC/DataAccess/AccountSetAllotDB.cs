/*
 * Reads allot rows in two ways: filtered lists come from the vw_AccountSetAllot_AccountSets view,
 * while a single row by ID comes from the AccountSetAllot table, with the ID bound as a parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes AccountSetAllot on SQL Server through DbHelper.</summary>
	public class AccountSetAllotDB
	{

		public AccountSetAllotDetail[] GetAccountSetAllotInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("vw_AccountSetAllot_AccountSets", sFields, sFieldNames, sConditions);
			// No parameters are bound here, so any filter values must already be inside the SQL
			// built from the three arrays.
			return DbHelper.Select<AccountSetAllotDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public AccountSetAllotDetail GetAccountSetAllotInfo(int nAccountSetAllotID)
		{
			string sSql = DbHelper.BuildSelectBy("AccountSetAllot", "nAccountSetAllotID");
			return DbHelper.SelectOne<AccountSetAllotDetail>(sSql, CommandType.Text, DbHelper.Param("nAccountSetAllotID", nAccountSetAllotID));
		}
	}
}
