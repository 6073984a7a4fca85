using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes HouseRentProcess on SQL Server through DbHelper.</summary>
	public class HouseRentProcessDB
	{

		public HouseRentProcessDetail[] GetHouseRentProcessInfo(string[] strItems, string p2, string p3)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("strItems", strItems));
			ps.Add(DbHelper.Param("p2", p2));
			ps.Add(DbHelper.Param("p3", p3));
			return DbHelper.Select<HouseRentProcessDetail>("sp_HouseRentProcess_GetHouseRentProcessInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nrUpdateHouseRentProcess(HouseRentProcessDetail modhouserentprocessdetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, modhouserentprocessdetail);
			return DbHelper.ExecuteNonQuery("sp_HouseRentProcess_nrUpdateHouseRentProcess", CommandType.StoredProcedure, ps.ToArray());
		}

		public HouseRentProcessDetail[] rGetAmountProcessInfo(int nContractID, int SelectedItem)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", nContractID));
			ps.Add(DbHelper.Param("SelectedItem", SelectedItem));
			return DbHelper.Select<HouseRentProcessDetail>("sp_HouseRentProcess_rGetAmountProcessInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public HouseRentProcessDetail[] GetHouseRentProcessInfo(string[] Fields, string[] FieldKeyNames, string[] FieldKeyValues)
		{
			string sSql = DbHelper.BuildSelect("HouseRentProcess", Fields, FieldKeyNames, FieldKeyValues);
			return DbHelper.Select<HouseRentProcessDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public HouseRentProcessDetail GetHouseRentProcessInfo(int nRentProcessID)
		{
			string sSql = DbHelper.BuildSelectBy("HouseRentProcess", "nHouseRentProcessID");
			return DbHelper.SelectOne<HouseRentProcessDetail>(sSql, CommandType.Text, DbHelper.Param("nHouseRentProcessID", nRentProcessID));
		}
	}
}
