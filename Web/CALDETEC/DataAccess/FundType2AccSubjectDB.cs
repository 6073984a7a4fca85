/*
 * Reads FundType2AccSubject rows, either as a list through parallel filter arrays or as one row by
 * nFundType2AccSubjectID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes FundType2AccSubject on SQL Server through DbHelper.</summary>
	public class FundType2AccSubjectDB
	{

		public FundType2AccSubjectDetail[] GetFundType2AccSubjectInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("FundType2AccSubject", sFields, sFieldNames, sConditions);
			// An empty parameter array is passed, so all filtering comes from the arrays.
			return DbHelper.Select<FundType2AccSubjectDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public FundType2AccSubjectDetail GetFundType2AccSubjectInfo(int nFundType2AccSubjectID)
		{
			string sSql = DbHelper.BuildSelectBy("FundType2AccSubject", "nFundType2AccSubjectID");
			// The id is bound under the same name as the key column passed to BuildSelectBy, so
			// the two must change together.
			return DbHelper.SelectOne<FundType2AccSubjectDetail>(sSql, CommandType.Text, DbHelper.Param("nFundType2AccSubjectID", nFundType2AccSubjectID));
		}
	}
}
