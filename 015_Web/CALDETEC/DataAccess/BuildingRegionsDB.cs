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

		public BuildingRegionsDetail[] GetBuildingRegionsInfo(string[] fld, string[] keyFilter, string[] comFilter)
		{
			string sSql = DbHelper.BuildSelect("BuildingRegions", fld, keyFilter, comFilter);
			return DbHelper.Select<BuildingRegionsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public BuildingRegionsDetail[] GetBuildingRegionsInfo(string[] sField, string sWhereProperty, string sWhereValue)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sField", sField));
			ps.Add(DbHelper.Param("sWhereProperty", sWhereProperty));
			ps.Add(DbHelper.Param("sWhereValue", sWhereValue));
			return DbHelper.Select<BuildingRegionsDetail>("sp_BuildingRegions_GetBuildingRegionsInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public BuildingRegionsDetail GetBuildingRegionsInfo(int nRegionID)
		{
			string sSql = DbHelper.BuildSelectBy("BuildingRegions", "nBuildingRegionID");
			return DbHelper.SelectOne<BuildingRegionsDetail>(sSql, CommandType.Text, DbHelper.Param("nBuildingRegionID", nRegionID));
		}

		public BuildingRegionsDetail[] GetBuildingRegionsInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("BuildingRegions", p1, p2, p3);
			return DbHelper.Select<BuildingRegionsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
