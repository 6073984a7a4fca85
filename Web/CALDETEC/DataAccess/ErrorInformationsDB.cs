/*
 * Looks up one ErrorInformations row by nErrorInformationID, passing the argument rtn straight
 * through as that id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ErrorInformations on SQL Server through DbHelper.</summary>
	public class ErrorInformationsDB
	{

		public ErrorInformationsDetail GetErrorInformationsInfo(int rtn)
		{
			string sSql = DbHelper.BuildSelectBy("ErrorInformations", "nErrorInformationID");
			// rtn is bound under the key column name given to BuildSelectBy.
			return DbHelper.SelectOne<ErrorInformationsDetail>(sSql, CommandType.Text, DbHelper.Param("nErrorInformationID", rtn));
		}
	}
}
