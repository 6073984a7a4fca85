/*
 * Saves a rent change in one stored-procedure call that carries the rent event, the change
 * details, the log entry and two loose values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of SaveChangeRent between the pages and the data layer.</summary>
	public class SaveChangeRent
	{

		public int ChangeRentSaveControl(HouseRentEventDetail rentEvent, HouseRentChangeRentEventDetail changeRent, int ncid, string strHouseID, HouseRentLogDetail logDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rentEvent);
			DbHelper.AddDetail(ps, changeRent);
			// ncid and strHouseID sit between the detail objects and the log. Everything goes in
			// one call, so the whole change yields a single count.
			ps.Add(DbHelper.Param("ncid", ncid));
			ps.Add(DbHelper.Param("strHouseID", strHouseID));
			DbHelper.AddDetail(ps, logDetail);
			return DbHelper.ExecuteNonQuery("sp_SaveChangeRent_ChangeRentSaveControl", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
