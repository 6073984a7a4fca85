/*
 * Reads BankAccounts rows as a list filtered by arrays, as one row by nBankAccountID, or as a list
 * filtered by a single field and condition. Only the key lookup binds a parameter; the lists carry
 * their filter values inside the SQL text.
 */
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

		public BankAccountsDetail[] GetBankAccountsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("BankAccounts", sFields, sFieldNames, sConditions);
			return DbHelper.Select<BankAccountsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public BankAccountsDetail GetBankAccountsInfo(int nBankAccountID)
		{
			string sSql = DbHelper.BuildSelectBy("BankAccounts", "nBankAccountID");
			// At most one detail comes back, matched on the bound nBankAccountID.
			return DbHelper.SelectOne<BankAccountsDetail>(sSql, CommandType.Text, DbHelper.Param("nBankAccountID", nBankAccountID));
		}

		public BankAccountsDetail[] GetBankAccountsInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("BankAccounts", sFields, sFieldName, sCondition);
			return DbHelper.Select<BankAccountsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
