/*
 * Maintains FundType2SystemOperate rows keyed by nID with list read, insert, update and delete,
 * and also reads a per-company table through a stored procedure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes FundType2SystemOperate on SQL Server through DbHelper.</summary>
	public class FundType2SystemOperateDB
	{

		public DataTable rGetFundType2SystemOperate(int nCompanyID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCompanyID", nCompanyID));
			// Returns a raw DataTable for one nCompanyID, so callers read its columns by name.
			return DbHelper.ExecuteTable("sp_FundType2SystemOperate_rGetFundType2SystemOperate", CommandType.StoredProcedure, ps.ToArray());
		}

		public FundType2SystemOperateDetail[] GetFundType2SystemOperateInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			// The arrays shape the query, and no parameters are bound.
			string sSql = DbHelper.BuildSelect("FundType2SystemOperate", sFields, sFieldNames, sConditions);
			// its caller counts the rows found (Length): none found is an empty list
			return DbHelper.Select<FundType2SystemOperateDetail>(sSql, CommandType.Text, new SqlParameter[0]) ?? new FundType2SystemOperateDetail[0];
		}

		public int nInsertFundType2SystemOperate(FundType2SystemOperateDetail objFundType2SystemOperate)
		{
			string sSql = DbHelper.BuildInsert("FundType2SystemOperate", objFundType2SystemOperate, "nID");
			// nID is excluded from both the insert and its parameters, and the method returns the
			// query's scalar int.
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(objFundType2SystemOperate, "nID"));
		}

		public int nUpdateFundType2SystemOperate(FundType2SystemOperateDetail objFundType2SystemOperateDetail)
		{
			string sSql = DbHelper.BuildUpdate("FundType2SystemOperate", objFundType2SystemOperateDetail, "nID");
			// All detail properties are bound, nID included, for the key that BuildUpdate uses.
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(objFundType2SystemOperateDetail));
		}

		public int nDeleteFundType2SystemOperate(int nID)
		{
			string sSql = DbHelper.BuildDelete("FundType2SystemOperate", "nID");
			// Returns ExecuteNonQuery's result for a delete keyed on nID.
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nID", nID));
		}
	}
}
