/*
 * Reads Buildings and their parts. Stored procedures return a building's house text, units and
 * floors, each with bound parameters. Plain queries over the Buildings table list rows by filter
 * or read one row by nBuildingID.
 */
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
			// The procedure's first value comes back as a string, shaped by the building, user,
			// role and status type passed in.
			return DbHelper.Scalar<string>("sp_Buildings_sGetBuildingHouseInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public BuildingsDetail[] GetBuildingsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("Buildings", sFields, sFieldNames, sConditions);
			return DbHelper.Select<BuildingsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public UnitDetail[] GetBuildingUnit(int nBuildingID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nBuildingID", nBuildingID));
			// Units and floors come from separate procedures, but both are keyed only by
			// nBuildingID and map onto their own detail types.
			return DbHelper.Select<UnitDetail>("sp_Buildings_GetBuildingUnit", CommandType.StoredProcedure, ps.ToArray());
		}

		public FloorDetail[] GetBuildingFloor(int nBuildingID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nBuildingID", nBuildingID));
			return DbHelper.Select<FloorDetail>("sp_Buildings_GetBuildingFloor", CommandType.StoredProcedure, ps.ToArray());
		}

		public BuildingsDetail[] GetBuildingsInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("Buildings", sFields, sFieldName, sCondition);
			return DbHelper.Select<BuildingsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public BuildingsDetail GetBuildingsInfo(int nBuildingID)
		{
			string sSql = DbHelper.BuildSelectBy("Buildings", "nBuildingID");
			// The only Buildings table read with a bound parameter; the list forms carry their
			// filters inside the SQL text.
			return DbHelper.SelectOne<BuildingsDetail>(sSql, CommandType.Text, DbHelper.Param("nBuildingID", nBuildingID));
		}

		public BuildingsDetail[] GetBuildingsInfo(string[] arrCol, string sCol, string sOperator)
		{
			// The column and operator strings are wrapped as one-element arrays for
			// BuildingSelect, giving a single filter.
			string sSql = DbHelper.BuildSelect("Buildings", arrCol, new string[] { sCol }, new string[] { sOperator });
			return DbHelper.Select<BuildingsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
