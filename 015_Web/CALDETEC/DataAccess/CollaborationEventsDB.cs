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

		public CollaborationEventsDetail[] GetCollaborationEventsInfo(string[] showTableFileds, string[] queryTableFileds, string[] queryValues)
		{
			string sSql = DbHelper.BuildSelect("CollaborationEvents", showTableFileds, queryTableFileds, queryValues);
			return DbHelper.Select<CollaborationEventsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
