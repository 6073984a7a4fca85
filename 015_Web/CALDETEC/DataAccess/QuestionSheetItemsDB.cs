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

		public QuestionSheetItemsDetail[] GetQuestionSheetItemsInfo(string[] sFields, string[] sConditionNames, string[] sConditionValues)
		{
			string sSql = DbHelper.BuildSelect("QuestionSheetItems", sFields, sConditionNames, sConditionValues);
			return DbHelper.Select<QuestionSheetItemsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public QuestionSheetItemsDetail[] GetQuestionSheetItemsInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("QuestionSheetItems", p1, p2, p3);
			return DbHelper.Select<QuestionSheetItemsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
