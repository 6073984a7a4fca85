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

		public FitmentContractsDetail[] GetFitmentContractsInfo(string[] sQueryContent, string[] sParamName, string[] sParamValue)
		{
			string sSql = DbHelper.BuildSelect("FitmentContracts", sQueryContent, sParamName, sParamValue);
			return DbHelper.Select<FitmentContractsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public FitmentContractsDetail[] GetFitmentContractsInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("FitmentContracts", p1, p2, p3);
			return DbHelper.Select<FitmentContractsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public FitmentContractsDetail GetFitmentContractsInfo(int nContractID)
		{
			string sSql = DbHelper.BuildSelectBy("FitmentContracts", "nFitmentContractID");
			return DbHelper.SelectOne<FitmentContractsDetail>(sSql, CommandType.Text, DbHelper.Param("nFitmentContractID", nContractID));
		}
	}
}
