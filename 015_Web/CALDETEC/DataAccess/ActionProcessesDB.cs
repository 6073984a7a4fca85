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

		public ActionProcessesDetail[] GetActionProcessesInfo(string[] sColumn, string[] sKeyColumn, string[] sKeyValue)
		{
			string sSql = DbHelper.BuildSelect("ActionProcesses", sColumn, sKeyColumn, sKeyValue);
			return DbHelper.Select<ActionProcessesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public CustomerActionDetail[] rGetActionProcessesByCustomerID(int nCustomerID)
		{
			string sSql = DbHelper.BuildSelectBy("ActionProcesses", "nActionProcessID");
			return DbHelper.Select<CustomerActionDetail>(sSql, CommandType.Text, DbHelper.Param("nActionProcessID", nCustomerID));
		}

		public ActionProcessesDetail GetActionProcessesInfo(int nActionProcessID)
		{
			string sSql = DbHelper.BuildSelectBy("ActionProcesses", "nActionProcessID");
			return DbHelper.SelectOne<ActionProcessesDetail>(sSql, CommandType.Text, DbHelper.Param("nActionProcessID", nActionProcessID));
		}

		public ActionProcessesDetail[] GetActionProcessesInfo(string Fields, string p2, string cmpOperator)
		{
			string sSql = DbHelper.BuildSelect("ActionProcesses", Fields, p2, cmpOperator);
			return DbHelper.Select<ActionProcessesDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}
	}
}
