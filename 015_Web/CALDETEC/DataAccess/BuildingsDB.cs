using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Buildings on SQL Server through DbHelper.</summary>
	public class BuildingsDB
	{

		public string sGetBuildingHouseInfo(int nBuildingID, int nUserID, int nSystemRole, int nStatusType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nBuildingID", nBuildingID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("nSystemRole", nSystemRole));
			ps.Add(DbHelper.Param("nStatusType", nStatusType));
			return DbHelper.Scalar<string>("sp_Buildings_sGetBuildingHouseInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public BuildingsDetail[] GetBuildingsInfo(string[] fld, string[] keyFilter, string[] comFilter)
		{
			string sSql = DbHelper.BuildSelect("Buildings", fld, keyFilter, comFilter);
			return DbHelper.Select<BuildingsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public UnitDetail[] GetBuildingUnit(int iberassBuildingID)
		{
			string sSql = DbHelper.BuildSelectBy("Buildings", "nBuildingID");
			return DbHelper.Select<UnitDetail>(sSql, CommandType.Text, DbHelper.Param("nBuildingID", iberassBuildingID));
		}

		public FloorDetail[] GetBuildingFloor(int iberassBuildingID)
		{
			string sSql = DbHelper.BuildSelectBy("Buildings", "nBuildingID");
			return DbHelper.Select<FloorDetail>(sSql, CommandType.Text, DbHelper.Param("nBuildingID", iberassBuildingID));
		}

		public BuildingsDetail[] GetBuildingsInfo(string aColName, string aQueryColName, string sOperator)
		{
			string sSql = DbHelper.BuildSelect("Buildings", aColName, aQueryColName, sOperator);
			return DbHelper.Select<BuildingsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public BuildingsDetail GetBuildingsInfo(int nBuildingID)
		{
			string sSql = DbHelper.BuildSelectBy("Buildings", "nBuildingID");
			return DbHelper.SelectOne<BuildingsDetail>(sSql, CommandType.Text, DbHelper.Param("nBuildingID", nBuildingID));
		}

		public BuildingsDetail[] GetBuildingsInfo(string[] arrCol, string sCol, string sOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("arrCol", arrCol));
			ps.Add(DbHelper.Param("sCol", sCol));
			ps.Add(DbHelper.Param("sOperator", sOperator));
			return DbHelper.Select<BuildingsDetail>("sp_Buildings_GetBuildingsInfo", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
