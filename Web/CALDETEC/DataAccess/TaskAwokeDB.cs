/*
 * Looks up TaskAwoke reminders. Two methods run stored procedures and return raw DataTables. Two
 * return a single TaskAwokeDetail, one through a hand-written query and one through a procedure.
 * Every id goes in as a string.
 */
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

		public DataTable dtGetTaskAwoke(string TaskType, string nProjectID, string nRoleID, string nTypeID, string nUserID)
		{
			// All five values go in as strings, so the procedure receives text even for the id
			// arguments; nothing here checks that they are numeric.
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("TaskType", TaskType));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nRoleID", nRoleID));
			ps.Add(DbHelper.Param("nTypeID", nTypeID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			return DbHelper.ExecuteTable("sp_TaskAwoke_dtGetTaskAwoke", CommandType.StoredProcedure, ps.ToArray());
		}

		public DataTable dtGetSaleProcessToSystemOperate()
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			return DbHelper.ExecuteTable("sp_TaskAwoke_dtGetSaleProcessToSystemOperate", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>The reminder set for a system operation of a company, of the type nTypeID (the callers pass
		/// these three as text; AwokeSetting saves every reminder with nTypeID 1, of either task type).</summary>
		public TaskAwokeDetail GetTaskAwokeToSystemInfo(string nTypeID, string nSystemOperateID, string nCompanyID)
		{
			// Each column is cast to varchar(20) to compare with the string parameters, so "7"
			// matches 7 but " 7" or "07" does not. Top 1 with order by nTaskAwokeID desc keeps
			// only the newest matching row when several exist.
			string sSql = "select top 1 * from TaskAwoke where cast(nTypeID as varchar(20)) = @nTypeID"
				+ " and cast(nSystemOperateID as varchar(20)) = @nSystemOperateID and cast(nProjectIDCompanyID as varchar(20)) = @nCompanyID"
				+ " order by nTaskAwokeID desc";
			return DbHelper.SelectOne<TaskAwokeDetail>(sSql, CommandType.Text, DbHelper.Param("nTypeID", nTypeID),
				DbHelper.Param("nSystemOperateID", nSystemOperateID), DbHelper.Param("nCompanyID", nCompanyID));
		}

		public TaskAwokeDetail GetTaskAwokeToAwokeTypeInfo(string nTypeID, string nCompanyID, string nAwokeType, string nSystemOperateID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nTypeID", nTypeID));
			ps.Add(DbHelper.Param("nCompanyID", nCompanyID));
			ps.Add(DbHelper.Param("nAwokeType", nAwokeType));
			ps.Add(DbHelper.Param("nSystemOperateID", nSystemOperateID));
			return DbHelper.SelectOne<TaskAwokeDetail>("sp_TaskAwoke_GetTaskAwokeToAwokeTypeInfo", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
