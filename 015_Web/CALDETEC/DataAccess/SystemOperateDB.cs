using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes SystemOperate on SQL Server through DbHelper.</summary>
	public class SystemOperateDB
	{

		public DataTable rGetSaleProcessSystemOperate()
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			return DbHelper.ExecuteTable("sp_SystemOperate_rGetSaleProcessSystemOperate", CommandType.StoredProcedure, ps.ToArray());
		}

		public SystemOperateDetail[] GetSystemOperateInfo(string p1, string p2, string p3)
		{
			string sSql = DbHelper.BuildSelect("SystemOperate", p1, p2, p3);
			return DbHelper.Select<SystemOperateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public SystemOperateDetail[] GetSystemOperateInfo(string[] fildsToGet, string[] fildsToOrder, string[] fildsToSearch)
		{
			string sSql = DbHelper.BuildSelect("SystemOperate", fildsToGet, fildsToOrder, fildsToSearch);
			return DbHelper.Select<SystemOperateDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
