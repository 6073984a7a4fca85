using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of ChangeHouseRentStatus between the pages and the data layer.</summary>
	public class ChangeHouseRentStatus
	{

		public int BuildTractChangeHouseRentStatue(int nHouseID, int p2)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nHouseID", nHouseID));
			ps.Add(DbHelper.Param("p2", p2));
			return DbHelper.ExecuteNonQuery("sp_ChangeHouseRentStatus_BuildTractChangeHouseRentStatue", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
