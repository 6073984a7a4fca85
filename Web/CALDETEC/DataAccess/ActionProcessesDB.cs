/*
 * Reads action processes from two sources: the array-filtered list comes from the
 * vw_ActionProcesses_Customers view, while the key lookup and the single-string list use the
 * ActionProcesses table. A stored procedure returns a customer's actions as CustomerActionDetail
 * rather than ActionProcessesDetail, so its rows carry a different shape.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ActionProcesses on SQL Server through DbHelper.</summary>
	public class ActionProcessesDB
	{

		public ActionProcessesDetail[] GetActionProcessesInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("vw_ActionProcesses_Customers", sFields, sFieldNames, sConditions);
			return DbHelper.Select<ActionProcessesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public CustomerActionDetail[] rGetActionProcessesByCustomerID(int nCustomerID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCustomerID", nCustomerID));
			// Only nCustomerID is bound, and the procedure's result set is mapped onto
			// CustomerActionDetail.
			return DbHelper.Select<CustomerActionDetail>("sp_ActionProcesses_rGetActionProcessesByCustomerID", CommandType.StoredProcedure, ps.ToArray());
		}

		public ActionProcessesDetail GetActionProcessesInfo(int nActionProcessID)
		{
			string sSql = DbHelper.BuildSelectBy("ActionProcesses", "nActionProcessID");
			return DbHelper.SelectOne<ActionProcessesDetail>(sSql, CommandType.Text, DbHelper.Param("nActionProcessID", nActionProcessID));
		}

		public ActionProcessesDetail[] GetActionProcessesInfo(string sFields, string sFieldName, string sCondition)
		{
			// This overload reads the base table, not the view used by the array overload, so the
			// two can return different columns for the same filter.
			string sSql = DbHelper.BuildSelect("ActionProcesses", sFields, sFieldName, sCondition);
			return DbHelper.Select<ActionProcessesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
