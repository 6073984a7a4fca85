using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HouseRentEvent on SQL Server through DbHelper.</summary>
	public class HouseRentEventDB
	{

		public HouseRentEventDetail[] GetHouseRentEventInfo(string[] columns, string[] parm, string[] value)
		{
			string sSql = DbHelper.BuildSelect("HouseRentEvent", columns, parm, value);
			return DbHelper.Select<HouseRentEventDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
