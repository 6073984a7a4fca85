using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of SavePreConcertContract between the pages and the data layer.</summary>
	public class SavePreConcertContract
	{

		public int PreConcertSaveControl(string strFile, HouseRentContractDetail oPreContract, HouseRentEventDetail oRentEvent, int nUserID, string xmlNode, string HouseID, string strExpenseFile, string strProcessFile, int SysOperateID, HouseRentLogDetail oRentLog)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("strFile", strFile));
			DbHelper.AddDetail(ps, oPreContract);
			DbHelper.AddDetail(ps, oRentEvent);
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("xmlNode", xmlNode));
			ps.Add(DbHelper.Param("HouseID", HouseID));
			ps.Add(DbHelper.Param("strExpenseFile", strExpenseFile));
			ps.Add(DbHelper.Param("strProcessFile", strProcessFile));
			ps.Add(DbHelper.Param("SysOperateID", SysOperateID));
			DbHelper.AddDetail(ps, oRentLog);
			return DbHelper.ExecuteNonQuery("sp_SavePreConcertContract_PreConcertSaveControl", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
