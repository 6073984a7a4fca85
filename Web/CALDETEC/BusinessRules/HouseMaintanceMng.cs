/*
 * Maintains periods, regions and buildings through one stored procedure per operation. Inserts and
 * updates send a whole detail object followed by the operator's detail. Deletes send a single key
 * followed by the operator's detail. Each method builds a fresh parameter list, so no state is
 * shared and the calls may come in any order. Parking updates are not built here but handed on to
 * ParkingMng.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of HouseMaintance between the pages and the data layer.</summary>
	public class HouseMaintanceMng
	{

		/// <summary>
		/// nID is the only key sent for the period; the operator's detail goes with it, as in every
		/// other method here.
		/// </summary>
		public int nDeletePeriNo(int nID, OperatorDetail opOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nID", nID));
			DbHelper.AddDetail(ps, opOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_HouseMaintance_nDeletePeriNo", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Update and insert of a period build exactly the same parameter list and differ only in
		/// the procedure named.
		/// </summary>
		public int nUpdatePeriNo(ProjectPeriodsDetail opProjectPeriodsDetail, OperatorDetail opOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, opProjectPeriodsDetail);
			DbHelper.AddDetail(ps, opOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_HouseMaintance_nUpdatePeriNo", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertPeriNo(ProjectPeriodsDetail opProjectPeriodsDetail, OperatorDetail opOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, opProjectPeriodsDetail);
			DbHelper.AddDetail(ps, opOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_HouseMaintance_nInsertPeriNo", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// A new ParkingMng is made per call and its result is returned unchanged, so this path
		/// runs the same procedure as calling ParkingMng directly.
		/// </summary>
		public int nUpdateParking(ParkingsDetail oIP, OperatorDetail x)
		{
			return new ParkingMng().nUpdateParking(oIP, x);
		}

		/// <summary>
		/// Regions are deleted by nRegionID alone plus the operator's detail.
		/// </summary>
		public int nDeleteRegion(int nRegionID, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nRegionID", nRegionID));
			DbHelper.AddDetail(ps, myOperator);
			return DbHelper.ExecuteNonQuery("sp_HouseMaintance_nDeleteRegion", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertRegion(BuildingRegionsDetail myData, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myData);
			DbHelper.AddDetail(ps, myOperator);
			return DbHelper.ExecuteNonQuery("sp_HouseMaintance_nInsertRegion", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateRegion(BuildingRegionsDetail myData, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myData);
			DbHelper.AddDetail(ps, myOperator);
			return DbHelper.ExecuteNonQuery("sp_HouseMaintance_nUpdateRegion", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Building update and insert share one parameter build, so a change to one should be
		/// mirrored in the other.
		/// </summary>
		public int nUpdateBuilding(BuildingsDetail BuildingInfo, OperatorDetail operatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, BuildingInfo);
			DbHelper.AddDetail(ps, operatorInfo);
			return DbHelper.ExecuteNonQuery("sp_HouseMaintance_nUpdateBuilding", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertBuilding(BuildingsDetail BuildingInfo, OperatorDetail operatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, BuildingInfo);
			DbHelper.AddDetail(ps, operatorInfo);
			return DbHelper.ExecuteNonQuery("sp_HouseMaintance_nInsertBuilding", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Buildings are deleted by nBuildingID; the key is sent as given, with no check here that
		/// the building exists.
		/// </summary>
		public int nDeleteBuilding(int nBuildingID, OperatorDetail operatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nBuildingID", nBuildingID));
			DbHelper.AddDetail(ps, operatorInfo);
			return DbHelper.ExecuteNonQuery("sp_HouseMaintance_nDeleteBuilding", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
