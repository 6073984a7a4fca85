/*
 * Reads and changes Houses data in two ways. Simple lookups and the update use SQL that DbHelper
 * builds around the nHouseID key. Status changes, sale-status checks, house checks and automatic
 * house creation go to stored procedures with named parameters. Each stored-procedure method
 * collects its parameters in a list and passes it as an array, so the names it adds must match the
 * procedure's own parameter names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Houses on SQL Server through DbHelper.</summary>
	public class HousesDB
	{

		/// <summary>
		/// The parameter is named ContractID, without the n prefix used elsewhere, and the int
		/// returned comes from ExecuteNonQuery.
		/// </summary>
		public int nModifyStatusByContract(int ContractID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ContractID", ContractID));
			return DbHelper.ExecuteNonQuery("sp_Houses_nModifyStatusByContract", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// nHouseID is sent as a named parameter, and SelectOne maps the result to one
		/// HousesDetail.
		/// </summary>
		public HousesDetail GetHousesInfo(int nHouseID)
		{
			string sSql = DbHelper.BuildSelectBy("Houses", "nHouseID");
			return DbHelper.SelectOne<HousesDetail>(sSql, CommandType.Text, DbHelper.Param("nHouseID", nHouseID));
		}

		/// <summary>
		/// The house name is read as a single string value through Scalar; the parameter is named
		/// HouseID.
		/// </summary>
		public string sGetHouseName(int HouseID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("HouseID", HouseID));
			return DbHelper.Scalar<string>("sp_Houses_sGetHouseName", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// BuildUpdate is told nHouseID is the key column, and DetailParams gets the whole detail,
		/// so the key value comes from the object.
		/// </summary>
		public int nUpdateHouses(HousesDetail myHouse)
		{
			string sSql = DbHelper.BuildUpdate("Houses", myHouse, "nHouseID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(myHouse));
		}

		/// <summary>
		/// Sends the house ID and the new sale status ID to the procedure; the returned int comes
		/// from ExecuteNonQuery.
		/// </summary>
		public int nModifyHouseStatus(int HouseID, int nSaleStatusID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("HouseID", HouseID));
			ps.Add(DbHelper.Param("nSaleStatusID", nSaleStatusID));
			return DbHelper.ExecuteNonQuery("sp_Houses_nModifyHouseStatus", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The session user and role IDs are sent along with the house ID, so the procedure
		/// receives who is asking, and its scalar result is read as an int.
		/// </summary>
		public int nGetHouseSaleStatus(int HouseID, int nSessionUserId, int nSessionRoleId)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("HouseID", HouseID));
			ps.Add(DbHelper.Param("nSessionUserId", nSessionUserId));
			ps.Add(DbHelper.Param("nSessionRoleId", nSessionRoleId));
			return DbHelper.Scalar<int>("sp_Houses_nGetHouseSaleStatus", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Building ID and check type go to the procedure; the int returned comes from
		/// ExecuteNonQuery, not from a query result.
		/// </summary>
		public int nHouseCheck(int nBuildingID, int nCheckType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nBuildingID", nBuildingID));
			ps.Add(DbHelper.Param("nCheckType", nCheckType));
			return DbHelper.ExecuteNonQuery("sp_Houses_nHouseCheck", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// AddDetail expands the BuildingPropertyDetail into parameters, so the procedure works
		/// from that building's property fields rather than from a HousesDetail.
		/// </summary>
		public int nAutoCreateHouse(BuildingPropertyDetail bpdetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, bpdetail);
			return DbHelper.ExecuteNonQuery("sp_Houses_nAutoCreateHouse", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// String form of the list query; no parameters are sent.
		/// </summary>
		public HousesDetail[] GetHousesInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("Houses", sFields, sFieldName, sCondition);
			return DbHelper.Select<HousesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// Array form of the list query, also with an empty parameter list.
		/// </summary>
		public HousesDetail[] GetHousesInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("Houses", sFields, sFieldNames, sConditions);
			return DbHelper.Select<HousesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// Building, floor and unit are sent to a stored procedure rather than built into SQL, and
		/// every returned row becomes a HousesDetail.
		/// </summary>
		public HousesDetail[] GetHousesInfo(int nBuildingID, int nFloorNo, int nUnitID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nBuildingID", nBuildingID));
			ps.Add(DbHelper.Param("nFloorNo", nFloorNo));
			ps.Add(DbHelper.Param("nUnitID", nUnitID));
			return DbHelper.Select<HousesDetail>("sp_Houses_GetHousesInfo", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
