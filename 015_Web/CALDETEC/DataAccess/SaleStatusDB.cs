using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes SaleStatus on SQL Server through DbHelper.</summary>
	public class SaleStatusDB
	{

		public SaleStatusDetail[] GetSaleStatusInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("SaleStatus", p1, p2, p3);
			return DbHelper.Select<SaleStatusDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public SaleStatusDetail GetSaleStatusInfo(int iSaleStatusID)
		{
			string sSql = DbHelper.BuildSelectBy("SaleStatus", "nSaleStatuID");
			return DbHelper.SelectOne<SaleStatusDetail>(sSql, CommandType.Text, DbHelper.Param("nSaleStatuID", iSaleStatusID));
		}

		public SaleStatusDetail[] GetSaleStatusInfo(string[] fildsToGet, string[] fildsToOrder, string[] fildsToSearch)
		{
			string sSql = DbHelper.BuildSelect("SaleStatus", fildsToGet, fildsToOrder, fildsToSearch);
			return DbHelper.Select<SaleStatusDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
