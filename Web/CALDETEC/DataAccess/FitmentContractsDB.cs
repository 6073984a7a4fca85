/*
 * Reads FitmentContracts rows three ways: through parallel arrays of fields, names and conditions,
 * through single strings, or as one row by nContractID. The first two differ only in which
 * BuildSelect overload shapes the SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes FitmentContracts on SQL Server through DbHelper.</summary>
	public class FitmentContractsDB
	{

		public FitmentContractsDetail[] GetFitmentContractsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("FitmentContracts", sFields, sFieldNames, sConditions);
			// Runs with an empty parameter array, so the arrays carry the whole filter.
			return DbHelper.Select<FitmentContractsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public FitmentContractsDetail[] GetFitmentContractsInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("FitmentContracts", sFields, sFieldName, sCondition);
			// This overload takes single strings rather than arrays and otherwise runs the same
			// way.
			return DbHelper.Select<FitmentContractsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public FitmentContractsDetail GetFitmentContractsInfo(int nContractID)
		{
			string sSql = DbHelper.BuildSelectBy("FitmentContracts", "nContractID");
			// nContractID is bound as a parameter under the key name given to BuildSelectBy.
			return DbHelper.SelectOne<FitmentContractsDetail>(sSql, CommandType.Text, DbHelper.Param("nContractID", nContractID));
		}
	}
}
