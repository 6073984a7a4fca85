/*
 * Reads MemberActivity rows, either as a filtered list or as one record keyed by
 * nMemberActivityID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes MemberActivity on SQL Server through DbHelper.</summary>
	public class MemberActivityDB
	{

		/// <summary>
		/// No parameters are sent; the three arrays shape the query.
		/// </summary>
		public MemberActivityDetail[] GetMemberActivityInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("MemberActivity", sFields, sFieldNames, sConditions);
			return DbHelper.Select<MemberActivityDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// nID is sent under the name nMemberActivityID, and SelectOne maps the result to one
		/// detail.
		/// </summary>
		public MemberActivityDetail GetMemberActivityInfo(int nID)
		{
			string sSql = DbHelper.BuildSelectBy("MemberActivity", "nMemberActivityID");
			return DbHelper.SelectOne<MemberActivityDetail>(sSql, CommandType.Text, DbHelper.Param("nMemberActivityID", nID));
		}
	}
}
