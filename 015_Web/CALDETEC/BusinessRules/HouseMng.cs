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

		public int nUpdateHouseStatus(int iHouseID, int p2, OperatorDetail operatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("iHouseID", iHouseID));
			ps.Add(DbHelper.Param("p2", p2));
			ps.AddRange(DbHelper.DetailParams(operatorDetail));
			return DbHelper.ExecuteNonQuery("sp_House_nUpdateHouseStatus", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateHouse(HousesDetail oIM, OperatorDetail x)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.AddRange(DbHelper.DetailParams(oIM));
			ps.AddRange(DbHelper.DetailParams(x));
			return DbHelper.ExecuteNonQuery("sp_House_nUpdateHouse", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertHouse(HousesDetail theHousesInfo, OperatorDetail theOperatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.AddRange(DbHelper.DetailParams(theHousesInfo));
			ps.AddRange(DbHelper.DetailParams(theOperatorInfo));
			return DbHelper.ExecuteNonQuery("sp_House_nInsertHouse", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteHouse(int houseId, OperatorDetail theOperatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("houseId", houseId));
			ps.AddRange(DbHelper.DetailParams(theOperatorInfo));
			return DbHelper.ExecuteNonQuery("sp_House_nDeleteHouse", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
