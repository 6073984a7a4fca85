/*
 * Saves a rent hand-back in one stored-procedure call built from the rent event, a user ID, a
 * house ID and a log entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of SaveHandBackRent between the pages and the data layer.</summary>
	public class SaveHandBackRent
	{

		public int HandBackSaveControl(HouseRentEventDetail handbackRentInfo, int userId, string sHouseID, HouseRentLogDetail logDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, handbackRentInfo);
			// userId is passed as a plain value with no OperatorDetail, and the log detail's
			// parameters are added last.
			ps.Add(DbHelper.Param("userId", userId));
			ps.Add(DbHelper.Param("sHouseID", sHouseID));
			DbHelper.AddDetail(ps, logDetail);
			return DbHelper.ExecuteNonQuery("sp_SaveHandBackRent_HandBackSaveControl", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
