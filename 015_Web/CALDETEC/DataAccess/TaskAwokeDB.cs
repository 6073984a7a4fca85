using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes TaskAwoke on SQL Server through DbHelper.</summary>
	public class TaskAwokeDB
	{

		public DataTable dtGetTaskAwoke(string TaskType, string nProjectID, string nRoleID, string p4, string nUserID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("TaskType", TaskType));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			ps.Add(DbHelper.Param("p4", p4));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			return DbHelper.ExecuteTable("sp_TaskAwoke_dtGetTaskAwoke", CommandType.StoredProcedure, ps.ToArray());
		}

		public DataTable dtGetSaleProcessToSystemOperate()
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			return DbHelper.ExecuteTable("sp_TaskAwoke_dtGetSaleProcessToSystemOperate", CommandType.StoredProcedure, ps.ToArray());
		}

		public TaskAwokeDetail GetTaskAwokeToSystemInfo(string nTypeID, string nSystemOperateID, string nProjectIDCompanyID)
		{
			string sSql = DbHelper.BuildSelectBy("TaskAwoke", "nTypeID", "nSystemOperateID", "nProjectIDCompanyID");
			return DbHelper.SelectOne<TaskAwokeDetail>(sSql, CommandType.Text, DbHelper.Param("nTypeID", nTypeID),
				DbHelper.Param("nSystemOperateID", nSystemOperateID), DbHelper.Param("nProjectIDCompanyID", nProjectIDCompanyID));
		}

		public TaskAwokeDetail GetTaskAwokeToAwokeTypeInfo(string p1, string p2, string p3, string p4)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("p1", p1));
			ps.Add(DbHelper.Param("p2", p2));
			ps.Add(DbHelper.Param("p3", p3));
			ps.Add(DbHelper.Param("p4", p4));
			return DbHelper.SelectOne<TaskAwokeDetail>("sp_TaskAwoke_GetTaskAwokeToAwokeTypeInfo", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
