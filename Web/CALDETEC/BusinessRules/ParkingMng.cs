/*
 * Updates, deletes and bulk-creates parking spaces through stored procedures, always sending the
 * operator's detail last. HouseMaintanceMng.nUpdateParking forwards to nUpdateParking here, so
 * both entry points share one parameter build.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Parking between the pages and the data layer.</summary>
	public class ParkingMng
	{

		public int nUpdateParking(ParkingsDetail oParkingsInfo, OperatorDetail opOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// nParkingID is added explicitly from the detail's nparkingID member before the rest
			// of the detail is appended.
			ps.Add(DbHelper.Param("nParkingID", oParkingsInfo.nparkingID));
			DbHelper.AddDetail(ps, oParkingsInfo);
			DbHelper.AddDetail(ps, opOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Parking_nUpdateParking", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteParking(int nParkingID, OperatorDetail opOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nParkingID", nParkingID));
			DbHelper.AddDetail(ps, opOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Parking_nDeleteParking", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The prefix and the code range are sent unchecked, so a start code above the end code, or
		/// an empty prefix, reaches the procedure as given.
		/// </summary>
		public int nAutoCreateParking(int nEntityID, int nControlType, string sPrefix, int nStartCode, int nEndCode, OperatorDetail operatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nEntityID", nEntityID));
			ps.Add(DbHelper.Param("nControlType", nControlType));
			ps.Add(DbHelper.Param("sPrefix", sPrefix));
			ps.Add(DbHelper.Param("nStartCode", nStartCode));
			ps.Add(DbHelper.Param("nEndCode", nEndCode));
			DbHelper.AddDetail(ps, operatorInfo);
			return DbHelper.ExecuteNonQuery("sp_Parking_nAutoCreateParking", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
