/*
 * Reads Questions rows either from field and condition arrays or by a single nQuestionID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Questions on SQL Server through DbHelper.</summary>
	public class QuestionsDB
	{

		public QuestionsDetail[] GetQuestionsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("Questions", sFields, sFieldNames, sConditions);
			return DbHelper.Select<QuestionsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// Unlike the array overload, this one sends the ID as a SqlParameter and returns a single
		/// QuestionsDetail.
		/// </summary>
		public QuestionsDetail GetQuestionsInfo(int nQuestionID)
		{
			string sSql = DbHelper.BuildSelectBy("Questions", "nQuestionID");
			return DbHelper.SelectOne<QuestionsDetail>(sSql, CommandType.Text, DbHelper.Param("nQuestionID", nQuestionID));
		}
	}
}
