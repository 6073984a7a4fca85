/*
 * Lists CollaborationEvents rows filtered by parallel field, name and condition arrays, passing no
 * bound parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes CollaborationEvents on SQL Server through DbHelper.</summary>
	public class CollaborationEventsDB
	{

		public CollaborationEventsDetail[] GetCollaborationEventsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("CollaborationEvents", sFields, sFieldNames, sConditions);
			return DbHelper.Select<CollaborationEventsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
