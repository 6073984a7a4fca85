/*
 * Reads AccountSets rows as a filtered list, by the nAccountSetID key, or through a single-filter
 * overload. The lists run the SQL that DbHelper builds with no bound parameters, while the key
 * lookup binds its ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes AccountSets on SQL Server through DbHelper.</summary>
	public class AccountSetsDB
	{

		public AccountSetsDetail[] GetAccountSetsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("AccountSets", sFields, sFieldNames, sConditions);
			return DbHelper.Select<AccountSetsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public AccountSetsDetail GetAccountSetsInfo(int nAccountSetID)
		{
			string sSql = DbHelper.BuildSelectBy("AccountSets", "nAccountSetID");
			return DbHelper.SelectOne<AccountSetsDetail>(sSql, CommandType.Text, DbHelper.Param("nAccountSetID", nAccountSetID));
		}

		public AccountSetsDetail[] GetAccountSetsInfo(string[] sFields, string sTable, string sCondsition)
		{
			// The one column name and condition are wrapped as one-element arrays, so this
			// overload is the array form limited to exactly one filter.
			string sSql = DbHelper.BuildSelect("AccountSets", sFields, new string[] { sTable }, new string[] { sCondsition });
			return DbHelper.Select<AccountSetsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
