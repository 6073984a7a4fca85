/*
 * Lists AnswerSheets rows filtered by parallel field, name and condition arrays, passing no bound
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes AnswerSheets on SQL Server through DbHelper.</summary>
	public class AnswerSheetsDB
	{

		public AnswerSheetsDetail[] GetAnswerSheetsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("AnswerSheets", sFields, sFieldNames, sConditions);
			return DbHelper.Select<AnswerSheetsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
