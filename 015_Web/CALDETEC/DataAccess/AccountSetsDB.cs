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

		public AccountSetsDetail[] GetAccountSetsInfo(string[] sField, string[] sCondition, string[] nValue)
		{
			string sSql = DbHelper.BuildSelect("AccountSets", sField, sCondition, nValue);
			return DbHelper.Select<AccountSetsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public AccountSetsDetail GetAccountSetsInfo(int p1)
		{
			string sSql = DbHelper.BuildSelectBy("AccountSets", "nAccountSetID");
			return DbHelper.SelectOne<AccountSetsDetail>(sSql, CommandType.Text, DbHelper.Param("nAccountSetID", p1));
		}

		public AccountSetsDetail[] GetAccountSetsInfo(string[] sFields, string sTable, string sCondsition)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sFields", sFields));
			ps.Add(DbHelper.Param("sTable", sTable));
			ps.Add(DbHelper.Param("sCondsition", sCondsition));
			return DbHelper.Select<AccountSetsDetail>("sp_AccountSets_GetAccountSetsInfo", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
