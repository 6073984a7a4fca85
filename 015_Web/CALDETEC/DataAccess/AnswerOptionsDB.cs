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

		public AnswerOptionsDetail[] GetAnswerOptionsInfo(string[] sToFindNames, string[] sToFindColumns, string[] sFindValues)
		{
			string sSql = DbHelper.BuildSelect("AnswerOptions", sToFindNames, sToFindColumns, sFindValues);
			return DbHelper.Select<AnswerOptionsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public AnswerOptionsDetail GetAnswerOptionsInfo(int nOptionID)
		{
			string sSql = DbHelper.BuildSelectBy("AnswerOptions", "nAnswerOptionID");
			return DbHelper.SelectOne<AnswerOptionsDetail>(sSql, CommandType.Text, DbHelper.Param("nAnswerOptionID", nOptionID));
		}

		public AnswerOptionsDetail[] GetAnswerOptionsInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("AnswerOptions", p1, p2, p3);
			return DbHelper.Select<AnswerOptionsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
