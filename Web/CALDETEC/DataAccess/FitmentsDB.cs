/*
 * Handles Fitments rows keyed by nFitmentID: a single read through a stored procedure, a list
 * read, insert, update and delete. The detail type holds its key in nID, so the update copies that
 * value into an nFitmentID parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Fitments on SQL Server through DbHelper.</summary>
	public class FitmentsDB
	{

		public FitmentsDetail GetFitmentsInfo(object nFitmentID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// The id is typed object, so whatever value the caller boxes reaches Param unchanged.
			ps.Add(DbHelper.Param("nFitmentID", nFitmentID));
			return DbHelper.SelectOne<FitmentsDetail>("sp_Fitments_GetFitmentsInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteFitments(int id)
		{
			string sSql = DbHelper.BuildDelete("Fitments", "nFitmentID");
			// Binds the id under nFitmentID, the key column passed to BuildDelete.
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nFitmentID", id));
		}

		public int nUpdateFitments(FitmentsDetail nFitmentsDetail)
		{
			string sSql = DbHelper.BuildUpdate("Fitments", nFitmentsDetail, "nFitmentID");
			List<SqlParameter> ps = new List<SqlParameter>(DbHelper.DetailParams(nFitmentsDetail));
			// The nFitmentID key parameter is added by hand from the detail's nID, on top of the
			// detail's own parameters, so the key that BuildUpdate uses has a value to bind.
			ps.Add(DbHelper.Param("nFitmentID", nFitmentsDetail.nID));
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, ps.ToArray());
		}

		public int nInsertFitments(FitmentsDetail nFitmentsDetail)
		{
			string sSql = DbHelper.BuildInsert("Fitments", nFitmentsDetail, "nFitmentID");
			// nFitmentID is left out of both the insert and its parameters, and the query's scalar
			// int is returned.
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(nFitmentsDetail, "nFitmentID"));
		}

		public FitmentsDetail[] GetFitmentsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("Fitments", sFields, sFieldNames, sConditions);
			// Runs with no parameters, so the arrays carry the filter.
			return DbHelper.Select<FitmentsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
