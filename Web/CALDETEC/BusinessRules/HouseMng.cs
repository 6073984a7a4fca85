/*
 * Changes house records through stored procedures. It handles a status change by house ID and sale
 * status ID, full updates and inserts from a HousesDetail, and deletes by house ID. Every call
 * appends the operator's detail last and returns DbHelper.ExecuteNonQuery's result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of House between the pages and the data layer.</summary>
	public class HouseMng
	{

		/// <summary>
		/// Only the two IDs and the operator's detail are sent, so no other house field reaches
		/// this procedure.
		/// </summary>
		public int nUpdateHouseStatus(int nHouseID, int nSaleStatusID, OperatorDetail operatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nHouseID", nHouseID));
			ps.Add(DbHelper.Param("nSaleStatusID", nSaleStatusID));
			DbHelper.AddDetail(ps, operatorDetail);
			return DbHelper.ExecuteNonQuery("sp_House_nUpdateHouseStatus", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Builds the same parameter set as nInsertHouse; only the procedure name differs.
		/// </summary>
		public int nUpdateHouse(HousesDetail oIM, OperatorDetail x)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, oIM);
			DbHelper.AddDetail(ps, x);
			return DbHelper.ExecuteNonQuery("sp_House_nUpdateHouse", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertHouse(HousesDetail theHousesInfo, OperatorDetail theOperatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, theHousesInfo);
			DbHelper.AddDetail(ps, theOperatorInfo);
			return DbHelper.ExecuteNonQuery("sp_House_nInsertHouse", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Deletes by nHouseID alone; the ID goes to the procedure unchecked.
		/// </summary>
		public int nDeleteHouse(int nHouseID, OperatorDetail theOperatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nHouseID", nHouseID));
			DbHelper.AddDetail(ps, theOperatorInfo);
			return DbHelper.ExecuteNonQuery("sp_House_nDeleteHouse", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
