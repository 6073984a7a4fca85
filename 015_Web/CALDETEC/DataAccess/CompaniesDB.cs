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
			return DbHelper.ExecuteTable("sp_Companies_GetCompanies", CommandType.StoredProcedure, ps.ToArray());
		}

		public CompaniesDetail GetCompaniesInfo(int nCompanyID)
		{
			string sSql = DbHelper.BuildSelectBy("Companies", "nCompanyID");
			return DbHelper.SelectOne<CompaniesDetail>(sSql, CommandType.Text, DbHelper.Param("nCompanyID", nCompanyID));
		}

		public CompaniesDetail[] GetCompaniesInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("Companies", p1, p2, p3);
			return DbHelper.Select<CompaniesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public CompaniesDetail[] GetCompaniesInfo(string[] sFldA, string[] sFldP, string[] sMarriedA)
		{
			string sSql = DbHelper.BuildSelect("Companies", sFldA, sFldP, sMarriedA);
			return DbHelper.Select<CompaniesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
