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

		public HouseRentContractDetail[] GetHouseRentContractInfo(string[] sField, string[] sCond, string[] sOperator)
		{
			string sSql = DbHelper.BuildSelect("HouseRentContract", sField, sCond, sOperator);
			return DbHelper.Select<HouseRentContractDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public HouseRentContractDetail GetHouseRentContractInfo(int nContractID)
		{
			string sSql = DbHelper.BuildSelectBy("HouseRentContract", "nHouseRentContractID");
			return DbHelper.SelectOne<HouseRentContractDetail>(sSql, CommandType.Text, DbHelper.Param("nHouseRentContractID", nContractID));
		}
	}
}
