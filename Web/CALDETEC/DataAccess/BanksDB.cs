/*
 * Reads Banks rows as a list filtered by a single field, as a list filtered by arrays, or as one
 * row by nBankID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Banks on SQL Server through DbHelper.</summary>
	public class BanksDB
	{

		public BanksDetail[] GetBanksInfo(string sFields, string sFieldName, string sCondition)
		{
			// No parameters are bound, so the condition string must already hold a usable SQL
			// filter.
			string sSql = DbHelper.BuildSelect("Banks", sFields, sFieldName, sCondition);
			return DbHelper.Select<BanksDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public BanksDetail[] GetBanksInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("Banks", sFields, sFieldNames, sConditions);
			return DbHelper.Select<BanksDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public BanksDetail GetBanksInfo(int nBankID)
		{
			string sSql = DbHelper.BuildSelectBy("Banks", "nBankID");
			return DbHelper.SelectOne<BanksDetail>(sSql, CommandType.Text, DbHelper.Param("nBankID", nBankID));
		}
	}
}
