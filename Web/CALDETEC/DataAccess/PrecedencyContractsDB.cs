/*
 * Handles PrecedencyContracts through two stored-procedure searches, key and filter selects on the
 * table, and an update keyed by nPrecedencyContractID. Both searches are named
 * rGetPrecedencyContractInfo: one is driven by a PrecedencyBaseDetail, the other by a
 * ProductBaseDetail plus an activity status. The two overloads call different procedures, so
 * choosing the overload chooses the query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes PrecedencyContracts on SQL Server through DbHelper.</summary>
	public class PrecedencyContractsDB
	{

		public PrecedencyContractsDetail[] rGetPrecedencyContractInfo(PrecedencyBaseDetail rPrecedencyBase)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// The whole parameter list comes from rPrecedencyBase, and nothing else is added.
			DbHelper.AddDetail(ps, rPrecedencyBase);
			return DbHelper.Select<PrecedencyContractsDetail>("sp_PrecedencyContracts_rGetPrecedencyContractInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public PrecedencyContractsDetail GetPrecedencyContractsInfo(int PrecedencyID)
		{
			string sSql = DbHelper.BuildSelectBy("PrecedencyContracts", "nPrecedencyContractID");
			// PrecedencyID is bound as nPrecedencyContractID, the column the select is keyed on.
			return DbHelper.SelectOne<PrecedencyContractsDetail>(sSql, CommandType.Text, DbHelper.Param("nPrecedencyContractID", PrecedencyID));
		}

		public int nUpdatePrecedencyContracts(PrecedencyContractsDetail PrecedencyContractsDetail)
		{
			// The same detail supplies the statement and its values. The parameter shares its name
			// with the type PrecedencyContractsDetail, so inside this method that name refers to
			// the argument.
			string sSql = DbHelper.BuildUpdate("PrecedencyContracts", PrecedencyContractsDetail, "nPrecedencyContractID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(PrecedencyContractsDetail));
		}

		public PrecedencyContractsDetail[] GetPrecedencyContractsInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("PrecedencyContracts", sFields, sFieldName, sCondition);
			return DbHelper.Select<PrecedencyContractsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public PrecedencyContractsDetail[] GetPrecedencyContractsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("PrecedencyContracts", sFields, sFieldNames, sConditions);
			return DbHelper.Select<PrecedencyContractsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public PrecedencyContractsDetail[] rGetPrecedencyContractInfo(ProductBaseDetail objListProductBaseDetail, int nActivityStatus)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objListProductBaseDetail);
			ps.Add(DbHelper.Param("nActivityStatus", nActivityStatus));
			// The product fields plus nActivityStatus go to the ByProduct procedure, not to the
			// one used by the PrecedencyBaseDetail overload.
			return DbHelper.Select<PrecedencyContractsDetail>("sp_PrecedencyContracts_rGetPrecedencyContractInfoByProduct", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
