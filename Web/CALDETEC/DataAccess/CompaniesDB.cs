/*
 * Reads Companies rows. One stored procedure returns a raw DataTable, while the table queries map
 * rows onto CompaniesDetail, either by nCompanyID or by filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Companies on SQL Server through DbHelper.</summary>
	public class CompaniesDB
	{

		public DataTable GetCompanies(int nCompanyID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCompanyID", nCompanyID));
			// Unlike the other reads, this one returns an untyped DataTable, so callers get the
			// procedure's columns as they come, not a detail.
			return DbHelper.ExecuteTable("sp_Companies_GetCompanies", CommandType.StoredProcedure, ps.ToArray());
		}

		public CompaniesDetail GetCompaniesInfo(int nCompanyID)
		{
			string sSql = DbHelper.BuildSelectBy("Companies", "nCompanyID");
			return DbHelper.SelectOne<CompaniesDetail>(sSql, CommandType.Text, DbHelper.Param("nCompanyID", nCompanyID));
		}

		public CompaniesDetail[] GetCompaniesInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("Companies", sFields, sFieldName, sCondition);
			// The single-string and array overloads read the same table and bind no parameters.
			return DbHelper.Select<CompaniesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public CompaniesDetail[] GetCompaniesInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("Companies", sFields, sFieldNames, sConditions);
			return DbHelper.Select<CompaniesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
