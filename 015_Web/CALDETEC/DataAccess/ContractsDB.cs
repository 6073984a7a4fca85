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

		public ContractsDetail[] GetContractsInfo(string[] strField, string[] strFieldName, string[] strFieldValue)
		{
			string sSql = DbHelper.BuildSelect("Contracts", strField, strFieldName, strFieldValue);
			return DbHelper.Select<ContractsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public ContractsDetail[] GetContractsInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("Contracts", p1, p2, p3);
			return DbHelper.Select<ContractsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
