/*
 * Reads ClubEventType rows as a list filtered by arrays, or as one row by nClubEventTypeID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ClubEventType on SQL Server through DbHelper.</summary>
	public class ClubEventTypeDB
	{

		public ClubEventTypeDetail[] GetClubEventTypeInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("ClubEventType", sFields, sFieldNames, sConditions);
			return DbHelper.Select<ClubEventTypeDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public ClubEventTypeDetail GetClubEventTypeInfo(int ID)
		{
			string sSql = DbHelper.BuildSelectBy("ClubEventType", "nClubEventTypeID");
			// The argument named ID is bound as nClubEventTypeID, and at most one detail is
			// returned.
			return DbHelper.SelectOne<ClubEventTypeDetail>(sSql, CommandType.Text, DbHelper.Param("nClubEventTypeID", ID));
		}
	}
}
