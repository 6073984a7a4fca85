/*
 * Manages runtime parameter codes. It offers filtered reads through generated SQL, an update by
 * nRunTimeParameterID, a delete by code number and set name through a procedure, and a formula
 * update for each company and product type. When an insert gives no number, it fills in the code's
 * number within its set. So nID counts within a sParameterName, while nRunTimeParameterID is the
 * row key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes RunTimeParameter on SQL Server through DbHelper.</summary>
	public class RunTimeParameterDB
	{

		public RunTimeParameterDetail[] GetRunTimeParameterInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("RunTimeParameter", sFields, sFieldNames, sConditions);
			return DbHelper.Select<RunTimeParameterDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// Sends five scalar arguments by name to the procedure and returns the int that
		/// ExecuteNonQuery gives back.
		/// </summary>
		public int nProductUpdateVerifyFormula(int nCompanyID, string sVerify, string sFormulateName, string sFormulateValue, int nProductType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCompanyID", nCompanyID));
			ps.Add(DbHelper.Param("sVerify", sVerify));
			ps.Add(DbHelper.Param("sFormulateName", sFormulateName));
			ps.Add(DbHelper.Param("sFormulateValue", sFormulateValue));
			ps.Add(DbHelper.Param("nProductType", nProductType));
			return DbHelper.ExecuteNonQuery("sp_RunTimeParameter_nProductUpdateVerifyFormula", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Updates by nRunTimeParameterID, whereas the delete below keys on nID together with the
		/// set name.
		/// </summary>
		public int nUpdateRunTimeParameter(RunTimeParameterDetail p1)
		{
			string sSql = DbHelper.BuildUpdate("RunTimeParameter", p1, "nRunTimeParameterID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(p1));
		}

		/// <summary>A new code of a set (the parameter pages give none) is numbered after the set's last one,
		/// since the pages pick, change and delete a code by its set and number.</summary>
		public int nInsertRunTimeParameter(RunTimeParameterDetail nRunTimeParameterDetail)
		{
			// Zero means no number was given, so the set's highest nID plus one is used. For
			// example, a highest nID of 4 gives 5, and a set with no rows gives 0 + 1 = 1 through
			// isnull. Any other nID is kept as the caller set it.
			if (nRunTimeParameterDetail.nID == 0)
				nRunTimeParameterDetail.nID = DbHelper.Scalar<int>("select isnull(max(nID), 0) + 1 from RunTimeParameter where sParameterName = @sParameterName",
					CommandType.Text, DbHelper.Param("sParameterName", nRunTimeParameterDetail.sParameterName));
			// The insert is built only after nID has been filled in, so the computed number goes
			// into the inserted row.
			string sSql = DbHelper.BuildInsert("RunTimeParameter", nRunTimeParameterDetail, "nRunTimeParameterID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(nRunTimeParameterDetail, "nRunTimeParameterID"));
		}

		/// <summary>
		/// Deletes by code number and set name, the same pair that nInsertRunTimeParameter numbers
		/// within.
		/// </summary>
		public int nDeleteRunTimeParameter(int nID, string sName)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nID", nID));
			ps.Add(DbHelper.Param("sName", sName));
			return DbHelper.ExecuteNonQuery("sp_RunTimeParameter_nDeleteRunTimeParameter", CommandType.StoredProcedure, ps.ToArray());
		}

		public RunTimeParameterDetail[] GetRunTimeParameterInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("RunTimeParameter", sFields, sFieldName, sCondition);
			return DbHelper.Select<RunTimeParameterDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
