/*
 * Reads AccountantSubjects rows as a filtered list or as one row by its key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes AccountantSubjects on SQL Server through DbHelper.</summary>
	public class AccountantSubjectsDB
	{

		public AccountantSubjectsDetail[] GetAccountantSubjectsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("AccountantSubjects", sFields, sFieldNames, sConditions);
			return DbHelper.Select<AccountantSubjectsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public AccountantSubjectsDetail GetAccountantSubjectsInfo(int nAccountantSubjectID)
		{
			// The key column is nSubjectID, not a column named like the argument, so the parameter
			// name must match "nSubjectID" here.
			string sSql = DbHelper.BuildSelectBy("AccountantSubjects", "nSubjectID");
			return DbHelper.SelectOne<AccountantSubjectsDetail>(sSql, CommandType.Text, DbHelper.Param("nSubjectID", nAccountantSubjectID));
		}
	}
}
