/*
 * Reads and updates Contracts rows, either one by nContractID or lists by conditions the caller
 * writes. Each query is built by a DbHelper builder and run by the matching executor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Contracts on SQL Server through DbHelper.</summary>
	public class ContractsDB
	{

		public ContractsDetail GetContractsInfo(int nContractID)
		{
			string sSql = DbHelper.BuildSelectBy("Contracts", "nContractID");
			return DbHelper.SelectOne<ContractsDetail>(sSql, CommandType.Text, DbHelper.Param("nContractID", nContractID));
		}

		public int nUpdateContracts(ContractsDetail myContractsDetail)
		{
			string sSql = DbHelper.BuildUpdate("Contracts", myContractsDetail, "nContractID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(myContractsDetail));
		}

		/// <summary>
		/// Both list overloads, array form and single-string form, put the given fields, names and
		/// conditions into the SQL text itself, which is why they bind an empty parameter array.
		/// </summary>
		public ContractsDetail[] GetContractsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("Contracts", sFields, sFieldNames, sConditions);
			return DbHelper.Select<ContractsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public ContractsDetail[] GetContractsInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("Contracts", sFields, sFieldName, sCondition);
			return DbHelper.Select<ContractsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
