/*
 * Reads AccountantSubjectItems rows either as a list built from field, name and condition arrays,
 * or as one row by nAccountantSubjectItemID. The list query binds no parameters, while the
 * single-row lookup binds the ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes AccountantSubjectItems on SQL Server through DbHelper.</summary>
	public class AccountantSubjectItemsDB
	{

		public AccountantSubjectItemsDetail[] GetAccountantSubjectItemsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("AccountantSubjectItems", sFields, sFieldNames, sConditions);
			return DbHelper.Select<AccountantSubjectItemsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public AccountantSubjectItemsDetail GetAccountantSubjectItemsInfo(int nAccountantSubjectItemID)
		{
			string sSql = DbHelper.BuildSelectBy("AccountantSubjectItems", "nAccountantSubjectItemID");
			// The ID goes in as a parameter, so no value is pasted into the SQL text.
			return DbHelper.SelectOne<AccountantSubjectItemsDetail>(sSql, CommandType.Text, DbHelper.Param("nAccountantSubjectItemID", nAccountantSubjectItemID));
		}
	}
}
