/*
 * Reads and updates HouseRentProcess rows. Lookups by key and free-form field lists use SQL text
 * that DbHelper builds. The update and the amount query go through stored procedures that receive
 * named parameters.
 */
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

		/// <summary>
		/// p2 and p3 are wrapped into one-element arrays, so the three-array BuildSelect handles a
		/// single field name and condition.
		/// </summary>
		public HouseRentProcessDetail[] GetHouseRentProcessInfo(string[] strItems, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("HouseRentProcess", strItems, new string[] { p2 }, new string[] { p3 });
			return DbHelper.Select<HouseRentProcessDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// AddDetail turns the detail's fields into parameters for the stored procedure, whose
		/// parameter names they have to match; the int comes from ExecuteNonQuery.
		/// </summary>
		public int nrUpdateHouseRentProcess(HouseRentProcessDetail modhouserentprocessdetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, modhouserentprocessdetail);
			return DbHelper.ExecuteNonQuery("sp_HouseRentProcess_nrUpdateHouseRentProcess", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Contract ID and completion status are both sent to the stored procedure, and every row
		/// it returns is mapped to a HouseRentProcessDetail.
		/// </summary>
		public HouseRentProcessDetail[] rGetAmountProcessInfo(int nContractID, int nCompleteStatus)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", nContractID));
			ps.Add(DbHelper.Param("nCompleteStatus", nCompleteStatus));
			return DbHelper.Select<HouseRentProcessDetail>("sp_HouseRentProcess_rGetAmountProcessInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public HouseRentProcessDetail[] GetHouseRentProcessInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("HouseRentProcess", sFields, sFieldNames, sConditions);
			return DbHelper.Select<HouseRentProcessDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// nRentProcessID is sent as a named parameter, and SelectOne maps the result to a single
		/// detail.
		/// </summary>
		public HouseRentProcessDetail GetHouseRentProcessInfo(int nRentProcessID)
		{
			string sSql = DbHelper.BuildSelectBy("HouseRentProcess", "nRentProcessID");
			return DbHelper.SelectOne<HouseRentProcessDetail>(sSql, CommandType.Text, DbHelper.Param("nRentProcessID", nRentProcessID));
		}
	}
}
