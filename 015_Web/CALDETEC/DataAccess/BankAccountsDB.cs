using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes BankAccounts on SQL Server through DbHelper.</summary>
	public class BankAccountsDB
	{

		public BankAccountsDetail[] GetBankAccountsInfo(string[] sSelectFields, string[] sConditionField, string[] sConditionValue)
		{
			string sSql = DbHelper.BuildSelect("BankAccounts", sSelectFields, sConditionField, sConditionValue);
			return DbHelper.Select<BankAccountsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public BankAccountsDetail GetBankAccountsInfo(int p1)
		{
			string sSql = DbHelper.BuildSelectBy("BankAccounts", "nBankAccountID");
			return DbHelper.SelectOne<BankAccountsDetail>(sSql, CommandType.Text, DbHelper.Param("nBankAccountID", p1));
		}

		public BankAccountsDetail[] GetBankAccountsInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("BankAccounts", p1, p2, p3);
			return DbHelper.Select<BankAccountsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
