/*
 * Lists AnswerSelects rows filtered by parallel arrays of fields, names and conditions, with no
 * bound parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes AnswerSelects on SQL Server through DbHelper.</summary>
	public class AnswerSelectsDB
	{

		public AnswerSelectsDetail[] GetAnswerSelectsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("AnswerSelects", sFields, sFieldNames, sConditions);
			return DbHelper.Select<AnswerSelectsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
