/*
 * Reads PayedManner2AccSubject rows in two ways: as a filtered array from caller-supplied field,
 * name and condition arrays, or as one row looked up by nPayedManner2AccSubjectID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes PayedManner2AccSubject on SQL Server through DbHelper.</summary>
	public class PayedManner2AccSubjectDB
	{

		public PayedManner2AccSubjectDetail[] GetPayedManner2AccSubjectInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("PayedManner2AccSubject", sFields, sFieldNames, sConditions);
			return DbHelper.Select<PayedManner2AccSubjectDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public PayedManner2AccSubjectDetail GetPayedManner2AccSubjectInfo(int nPayedManner2AccSubjectID)
		{
			string sSql = DbHelper.BuildSelectBy("PayedManner2AccSubject", "nPayedManner2AccSubjectID");
			// The key is bound as a parameter. The array overload binds none and carries its
			// filter values in the SQL text.
			return DbHelper.SelectOne<PayedManner2AccSubjectDetail>(sSql, CommandType.Text, DbHelper.Param("nPayedManner2AccSubjectID", nPayedManner2AccSubjectID));
		}
	}
}
