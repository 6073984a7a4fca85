using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HouseRentContractHouseExtends on SQL Server through DbHelper.</summary>
	public class HouseRentContractHouseExtendsDB
	{

		public HouseRentContractHouseExtendsDetail[] GetHouseRentContractHouseExtendsInfo(string[] sField, string[] sCond, string[] sOperator)
		{
			string sSql = DbHelper.BuildSelect("HouseRentContractHouseExtends", sField, sCond, sOperator);
			return DbHelper.Select<HouseRentContractHouseExtendsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public HouseRentContractHouseExtendsDetail[] GetHouseRentContractHouseExtendsInfo(int nContractID)
		{
			string sSql = DbHelper.BuildSelectBy("HouseRentContractHouseExtends", "nHouseRentContractHouseExtendID");
			return DbHelper.Select<HouseRentContractHouseExtendsDetail>(sSql, CommandType.Text, DbHelper.Param("nHouseRentContractHouseExtendID", nContractID));
		}
	}
}
