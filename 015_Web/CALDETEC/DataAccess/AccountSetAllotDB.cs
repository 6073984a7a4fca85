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

		public AccountSetAllotDetail[] GetAccountSetAllotInfo(string[] sField, string[] sCondition, string[] nValue)
		{
			string sSql = DbHelper.BuildSelect("AccountSetAllot", sField, sCondition, nValue);
			return DbHelper.Select<AccountSetAllotDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public AccountSetAllotDetail GetAccountSetAllotInfo(int p1)
		{
			string sSql = DbHelper.BuildSelectBy("AccountSetAllot", "nAccountSetAllotID");
			return DbHelper.SelectOne<AccountSetAllotDetail>(sSql, CommandType.Text, DbHelper.Param("nAccountSetAllotID", p1));
		}
	}
}
