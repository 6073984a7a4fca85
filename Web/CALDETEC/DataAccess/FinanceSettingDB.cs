/*
 * Reads FinanceSetting rows through parallel filter arrays and updates a single row keyed by nID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes FinanceSetting on SQL Server through DbHelper.</summary>
	public class FinanceSettingDB
	{

		public FinanceSettingDetail[] GetFinanceSettingInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("FinanceSetting", sFields, sFieldNames, sConditions);
			// The three arrays go to BuildSelect, and an empty parameter array accompanies them.
			return DbHelper.Select<FinanceSettingDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public int nUpdateFinanceSettingFomrulate(FinanceSettingDetail aFinanceSetting)
		{
			string sSql = DbHelper.BuildUpdate("FinanceSetting", aFinanceSetting, "nID");
			// The update is built from the whole detail object keyed on nID, and all of its
			// properties are bound, so the caller's detail supplies every value sent.
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(aFinanceSetting));
		}
	}
}
