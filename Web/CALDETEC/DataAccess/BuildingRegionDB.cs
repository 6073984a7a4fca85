/*
 * Lists BuildingRegions rows through the same table and detail type that BuildingRegionsDB uses,
 * filtered by parallel arrays with no bound parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes BuildingRegion on SQL Server through DbHelper.</summary>
	public class BuildingRegionDB
	{

		public BuildingRegionsDetail[] GetBuildingRegionsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("BuildingRegions", sFields, sFieldNames, sConditions);
			return DbHelper.Select<BuildingRegionsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
