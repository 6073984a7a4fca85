/*
 * Inserts, updates and deletes marketing activities through stored procedures. Insert and update
 * send the activity's detail, then two strings for the customer IDs and their join status, then
 * the operator's detail. Delete sends only the activity key and the operator's detail.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of MarketingActivity between the pages and the data layer.</summary>
	public class MarketingActivityMng
	{

		public int nInsertMarketingActivity(MarketingActivityDetail objInfo, string sCustomerIDSerial, string sCustomerJoinStatus, OperatorDetail objOperatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objInfo);
			// Both strings are passed unchanged; any splitting or pairing of their entries is left
			// to the procedure.
			ps.Add(DbHelper.Param("sCustomerIDSerial", sCustomerIDSerial));
			ps.Add(DbHelper.Param("sCustomerJoinStatus", sCustomerJoinStatus));
			DbHelper.AddDetail(ps, objOperatorInfo);
			return DbHelper.ExecuteNonQuery("sp_MarketingActivity_nInsertMarketingActivity", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Builds the same parameter list as the insert; only the procedure name differs.
		/// </summary>
		public int nUpdateMarketingActivity(MarketingActivityDetail objInfo, string sCustomerIDSerial, string sCustomerJoinStatus, OperatorDetail objOperatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objInfo);
			ps.Add(DbHelper.Param("sCustomerIDSerial", sCustomerIDSerial));
			ps.Add(DbHelper.Param("sCustomerJoinStatus", sCustomerJoinStatus));
			DbHelper.AddDetail(ps, objOperatorInfo);
			return DbHelper.ExecuteNonQuery("sp_MarketingActivity_nUpdateMarketingActivity", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteMarketingActivity(int nMarkingActivityID, OperatorDetail objOperatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// The parameter is spelled nMarkingActivityID; stored procedure parameters are matched
			// by name, so keep that spelling.
			ps.Add(DbHelper.Param("nMarkingActivityID", nMarkingActivityID));
			DbHelper.AddDetail(ps, objOperatorInfo);
			return DbHelper.ExecuteNonQuery("sp_MarketingActivity_nDeleteMarketingActivity", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
