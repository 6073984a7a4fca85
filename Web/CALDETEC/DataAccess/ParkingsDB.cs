/*
 * Mixes plain selects on the Parkings table with three stored procedures. One returns a string of
 * parking information for an entity, type and status type. The other two change sale status: one
 * takes a parking ID and a new nSaleStatusID, and the other takes only a contract ID. Each call is
 * independent, and nothing here orders reads and status changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Parkings on SQL Server through DbHelper.</summary>
	public class ParkingsDB
	{

		public ParkingsDetail GetParkingsInfo(int nParkingID)
		{
			string sSql = DbHelper.BuildSelectBy("Parkings", "nParkingID");
			return DbHelper.SelectOne<ParkingsDetail>(sSql, CommandType.Text, DbHelper.Param("nParkingID", nParkingID));
		}

		public string sGetParkingInfo(int nEntityID, int nType, int nStatusType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nEntityID", nEntityID));
			ps.Add(DbHelper.Param("nType", nType));
			ps.Add(DbHelper.Param("nStatusType", nStatusType));
			// Scalar<string> reads back a single value from the procedure as a string.
			return DbHelper.Scalar<string>("sp_Parkings_sGetParkingInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nModifyParkingStatusbyContract(int ContractID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// The parameter is sent as ContractID, not nContractID, so this exact spelling is what
			// the procedure receives.
			ps.Add(DbHelper.Param("ContractID", ContractID));
			return DbHelper.ExecuteNonQuery("sp_Parkings_nModifyParkingStatusbyContract", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nModifyParkingStatus(int ParkingID, int nSaleStatusID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ParkingID", ParkingID));
			// Only the parking ID and the target status are sent; no current status is checked
			// before the call.
			ps.Add(DbHelper.Param("nSaleStatusID", nSaleStatusID));
			return DbHelper.ExecuteNonQuery("sp_Parkings_nModifyParkingStatus", CommandType.StoredProcedure, ps.ToArray());
		}

		public ParkingsDetail[] GetParkingsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("Parkings", sFields, sFieldNames, sConditions);
			return DbHelper.Select<ParkingsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
