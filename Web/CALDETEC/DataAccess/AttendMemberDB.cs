/*
 * Lists AttendMember rows filtered by parallel field, name and condition arrays, with no bound
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes AttendMember on SQL Server through DbHelper.</summary>
	public class AttendMemberDB
	{

		public AttendMemberDetail[] GetAttendMemberInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("AttendMember", sFields, sFieldNames, sConditions);
			return DbHelper.Select<AttendMemberDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
