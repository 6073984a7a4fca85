/*
 * Reads BuildingRegions rows as lists, through three filter shapes, or as one row by nRegionID.
 * Every list overload builds its SQL text without bound parameters, so filter values travel inside
 * the strings; only the key lookup binds a value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes BuildingRegions on SQL Server through DbHelper.</summary>
	public class BuildingRegionsDB
	{

		public BuildingRegionsDetail[] GetBuildingRegionsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("BuildingRegions", sFields, sFieldNames, sConditions);
			return DbHelper.Select<BuildingRegionsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public BuildingRegionsDetail[] GetBuildingRegionsInfo(string[] sField, string sWhereProperty, string sWhereValue)
		{
			// The single property and value become one-element arrays, so this is the array
			// overload limited to one filter.
			string sSql = DbHelper.BuildSelect("BuildingRegions", sField, new string[] { sWhereProperty }, new string[] { sWhereValue });
			return DbHelper.Select<BuildingRegionsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public BuildingRegionsDetail GetBuildingRegionsInfo(int nRegionID)
		{
			string sSql = DbHelper.BuildSelectBy("BuildingRegions", "nRegionID");
			// The region ID is bound as a parameter, and at most one detail is returned.
			return DbHelper.SelectOne<BuildingRegionsDetail>(sSql, CommandType.Text, DbHelper.Param("nRegionID", nRegionID));
		}

		public BuildingRegionsDetail[] GetBuildingRegionsInfo(string sFields, string sFieldName, string sCondition)
		{
			// The same table is read here, but the filter is given as plain strings rather than
			// arrays.
			string sSql = DbHelper.BuildSelect("BuildingRegions", sFields, sFieldName, sCondition);
			return DbHelper.Select<BuildingRegionsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
