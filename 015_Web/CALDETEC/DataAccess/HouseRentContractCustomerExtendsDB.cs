using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HouseRentContractCustomerExtends on SQL Server through DbHelper.</summary>
	public class HouseRentContractCustomerExtendsDB
	{

		public HouseRentContractCustomerExtendsDetail[] GetHouseRentContractCustomerExtendsInfo(string[] sField, string[] sCond, string[] sOperator)
		{
			string sSql = DbHelper.BuildSelect("HouseRentContractCustomerExtends", sField, sCond, sOperator);
			return DbHelper.Select<HouseRentContractCustomerExtendsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public HouseRentContractCustomerExtendsDetail[] GetHouseRentContractCustomerExtendsInfo(string strFields, string refField, string getCondition)
		{
			string sSql = DbHelper.BuildSelect("HouseRentContractCustomerExtends", strFields, refField, getCondition);
			return DbHelper.Select<HouseRentContractCustomerExtendsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
