using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HouseTypes on SQL Server through DbHelper.</summary>
	public class HouseTypesDB
	{

		public HouseTypesDetail GetHouseTypesInfo(int HouseTypeID)
		{
			string sSql = DbHelper.BuildSelectBy("HouseTypes", "nHouseTypeID");
			return DbHelper.SelectOne<HouseTypesDetail>(sSql, CommandType.Text, DbHelper.Param("nHouseTypeID", HouseTypeID));
		}

		public HouseTypesDetail[] GetHouseTypesInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("HouseTypes", p1, p2, p3);
			return DbHelper.Select<HouseTypesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public HouseTypesDetail[] GetHouseTypesInfo(string[] sQueryContent, string[] sParamName, string[] sParamValue)
		{
			string sSql = DbHelper.BuildSelect("HouseTypes", sQueryContent, sParamName, sParamValue);
			return DbHelper.Select<HouseTypesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
