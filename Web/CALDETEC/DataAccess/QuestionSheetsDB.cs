/*
 * Reads question sheets in three ways: per-sheet statistics through a stored procedure, filtered
 * lists through generated SQL, and a single sheet by its ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes QuestionSheets on SQL Server through DbHelper.</summary>
	public class QuestionSheetsDB
	{

		/// <summary>
		/// The statistic rows for one sheet come back as an array of QuestionSheetStatDetail.
		/// </summary>
		public QuestionSheetStatDetail[] rStatQuestionSheet(int nQuestionSheetID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nQuestionSheetID", nQuestionSheetID));
			return DbHelper.Select<QuestionSheetStatDetail>("sp_QuestionSheets_rStatQuestionSheet", CommandType.StoredProcedure, ps.ToArray());
		}

		public QuestionSheetsDetail[] GetQuestionSheetsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("QuestionSheets", sFields, sFieldNames, sConditions);
			return DbHelper.Select<QuestionSheetsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// BuildSelectBy keys on nQuestionSheetID, the value travels as a parameter, and SelectOne
		/// returns a single detail.
		/// </summary>
		public QuestionSheetsDetail GetQuestionSheetsInfo(int nQuestionSheetID)
		{
			string sSql = DbHelper.BuildSelectBy("QuestionSheets", "nQuestionSheetID");
			return DbHelper.SelectOne<QuestionSheetsDetail>(sSql, CommandType.Text, DbHelper.Param("nQuestionSheetID", nQuestionSheetID));
		}
	}
}
