using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of SaveEntrust between the pages and the data layer.</summary>
	public class SaveEntrust
	{

		public int PreConcertSaveControl(string strPath, ConsignContractDetail ConsignContractDetail, HouseRentEventDetail objHouseRentEvent, int nUserID, string sFunction, string HouseID, int nSysOperateID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("strPath", strPath));
			DbHelper.AddDetail(ps, ConsignContractDetail);
			DbHelper.AddDetail(ps, objHouseRentEvent);
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("sFunction", sFunction));
			ps.Add(DbHelper.Param("HouseID", HouseID));
			ps.Add(DbHelper.Param("nSysOperateID", nSysOperateID));
			return DbHelper.ExecuteNonQuery("sp_SaveEntrust_PreConcertSaveControl", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
