using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HouseRentContract on SQL Server through DbHelper.</summary>
	public class HouseRentContractDB
	{

		public HouseRentContractDetail[] GetHouseRentContractInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			// a rent contract's houses are its HouseRentContractHouseExtends rows: asked by house, one row per house
			string sTable = sFieldNames != null && Array.IndexOf(sFieldNames, "nHouseID") >= 0 ? "vw_HouseRentContract_Houses" : "HouseRentContract";
			string sSql = DbHelper.BuildSelect(sTable, sFields, sFieldNames, sConditions);
			return DbHelper.Select<HouseRentContractDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public HouseRentContractDetail GetHouseRentContractInfo(int nContractID)
		{
			string sSql = DbHelper.BuildSelectBy("HouseRentContract", "nContractID");
			return DbHelper.SelectOne<HouseRentContractDetail>(sSql, CommandType.Text, DbHelper.Param("nContractID", nContractID));
		}
	}
}
