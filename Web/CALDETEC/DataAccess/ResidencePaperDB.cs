/*
 * Reads, inserts, updates and deletes ResidencePaper rows with SQL generated by DbHelper, keyed by
 * nResidentID throughout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ResidencePaper on SQL Server through DbHelper.</summary>
	public class ResidencePaperDB
	{

		public ResidencePaperDetail[] GetResidencePaperInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("ResidencePaper", sFields, sFieldName, sCondition);
			return DbHelper.Select<ResidencePaperDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// Deletes by nResidentID and returns the int that ExecuteNonQuery gives back.
		/// </summary>
		public int nDeleteResidencePaper(int nResidentID)
		{
			string sSql = DbHelper.BuildDelete("ResidencePaper", "nResidentID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nResidentID", nResidentID));
		}

		/// <summary>
		/// BuildUpdate is told that nResidentID is the key, and DetailParams gets the whole detail
		/// with no field excluded.
		/// </summary>
		public int nUpdateResidencePaper(ResidencePaperDetail myResidencePaperDetail)
		{
			string sSql = DbHelper.BuildUpdate("ResidencePaper", myResidencePaperDetail, "nResidentID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(myResidencePaperDetail));
		}

		/// <summary>
		/// The key name goes to both BuildInsert and DetailParams, and the int result is the scalar
		/// the generated insert returns.
		/// </summary>
		public int nInsertResidencePaper(ResidencePaperDetail myResidencePaperDetail)
		{
			string sSql = DbHelper.BuildInsert("ResidencePaper", myResidencePaperDetail, "nResidentID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(myResidencePaperDetail, "nResidentID"));
		}

		/// <summary>
		/// Reads a single row by ID, with the value sent as a parameter.
		/// </summary>
		public ResidencePaperDetail GetResidencePaperInfo(int nResidentID)
		{
			string sSql = DbHelper.BuildSelectBy("ResidencePaper", "nResidentID");
			return DbHelper.SelectOne<ResidencePaperDetail>(sSql, CommandType.Text, DbHelper.Param("nResidentID", nResidentID));
		}
	}
}
