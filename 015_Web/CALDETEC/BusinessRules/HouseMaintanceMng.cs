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

		public int nDeletePeriNo(int nID, OperatorDetail opOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nID", nID));
			ps.AddRange(DbHelper.DetailParams(opOperatorDetail));
			return DbHelper.ExecuteNonQuery("sp_HouseMaintance_nDeletePeriNo", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdatePeriNo(ProjectPeriodsDetail opProjectPeriodsDetail, OperatorDetail opOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.AddRange(DbHelper.DetailParams(opProjectPeriodsDetail));
			ps.AddRange(DbHelper.DetailParams(opOperatorDetail));
			return DbHelper.ExecuteNonQuery("sp_HouseMaintance_nUpdatePeriNo", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertPeriNo(ProjectPeriodsDetail opProjectPeriodsDetail, OperatorDetail opOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.AddRange(DbHelper.DetailParams(opProjectPeriodsDetail));
			ps.AddRange(DbHelper.DetailParams(opOperatorDetail));
			return DbHelper.ExecuteNonQuery("sp_HouseMaintance_nInsertPeriNo", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateParking(ParkingsDetail oIP, OperatorDetail x)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.AddRange(DbHelper.DetailParams(oIP));
			ps.AddRange(DbHelper.DetailParams(x));
			return DbHelper.ExecuteNonQuery("sp_HouseMaintance_nUpdateParking", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteRegion(int nRegionID, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nRegionID", nRegionID));
			ps.AddRange(DbHelper.DetailParams(myOperator));
			return DbHelper.ExecuteNonQuery("sp_HouseMaintance_nDeleteRegion", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertRegion(BuildingRegionsDetail myData, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.AddRange(DbHelper.DetailParams(myData));
			ps.AddRange(DbHelper.DetailParams(myOperator));
			return DbHelper.ExecuteNonQuery("sp_HouseMaintance_nInsertRegion", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateRegion(BuildingRegionsDetail myData, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.AddRange(DbHelper.DetailParams(myData));
			ps.AddRange(DbHelper.DetailParams(myOperator));
			return DbHelper.ExecuteNonQuery("sp_HouseMaintance_nUpdateRegion", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateBuilding(BuildingsDetail BuildingInfo, OperatorDetail operatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.AddRange(DbHelper.DetailParams(BuildingInfo));
			ps.AddRange(DbHelper.DetailParams(operatorInfo));
			return DbHelper.ExecuteNonQuery("sp_HouseMaintance_nUpdateBuilding", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertBuilding(BuildingsDetail BuildingInfo, OperatorDetail operatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.AddRange(DbHelper.DetailParams(BuildingInfo));
			ps.AddRange(DbHelper.DetailParams(operatorInfo));
			return DbHelper.ExecuteNonQuery("sp_HouseMaintance_nInsertBuilding", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteBuilding(int nBuildingID, OperatorDetail operatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nBuildingID", nBuildingID));
			ps.AddRange(DbHelper.DetailParams(operatorInfo));
			return DbHelper.ExecuteNonQuery("sp_HouseMaintance_nDeleteBuilding", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
