/*
 * Reads QuestionSheetItems rows from SQL text built by DbHelper.BuildSelect, in one overload that
 * takes arrays and one that takes single strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes QuestionSheetItems on SQL Server through DbHelper.</summary>
	public class QuestionSheetItemsDB
	{

		public QuestionSheetItemsDetail[] GetQuestionSheetItemsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("QuestionSheetItems", sFields, sFieldNames, sConditions);
			return DbHelper.Select<QuestionSheetItemsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// Single-field overload: the three strings go to the string form of BuildSelect directly
		/// instead of being wrapped in arrays.
		/// </summary>
		public QuestionSheetItemsDetail[] GetQuestionSheetItemsInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("QuestionSheetItems", sFields, sFieldName, sCondition);
			return DbHelper.Select<QuestionSheetItemsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
