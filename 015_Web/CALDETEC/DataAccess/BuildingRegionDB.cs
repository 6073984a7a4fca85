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

		public BuildingRegionsDetail[] GetBuildingRegionsInfo(string[] strCondition, string[] strName, string[] strValue)
		{
			string sSql = DbHelper.BuildSelect("BuildingRegion", strCondition, strName, strValue);
			return DbHelper.Select<BuildingRegionsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
