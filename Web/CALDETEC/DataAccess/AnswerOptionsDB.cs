/*
 * Reads AnswerOptions rows as a list filtered by arrays, as a list filtered by one field and
 * condition, or as a single row by nOptionID. The list forms bind no parameters; the key lookup
 * binds its ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes AnswerOptions on SQL Server through DbHelper.</summary>
	public class AnswerOptionsDB
	{

		public AnswerOptionsDetail[] GetAnswerOptionsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("AnswerOptions", sFields, sFieldNames, sConditions);
			return DbHelper.Select<AnswerOptionsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public AnswerOptionsDetail GetAnswerOptionsInfo(int nOptionID)
		{
			string sSql = DbHelper.BuildSelectBy("AnswerOptions", "nOptionID");
			// Returns at most one detail, read by the bound nOptionID.
			return DbHelper.SelectOne<AnswerOptionsDetail>(sSql, CommandType.Text, DbHelper.Param("nOptionID", nOptionID));
		}

		public AnswerOptionsDetail[] GetAnswerOptionsInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("AnswerOptions", sFields, sFieldName, sCondition);
			return DbHelper.Select<AnswerOptionsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
