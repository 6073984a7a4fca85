/*
 * Lists, reads and inserts customer events. The statistics list comes from a stored procedure and
 * the condition list from the view vw_CustomerEvents_EventType. Single reads and inserts use the
 * CustomerEvents table keyed on nCustomerEventID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes CustomerEvents on SQL Server through DbHelper.</summary>
	public class CustomerEventsDB
	{

		/// <summary>
		/// Binds six parameters, with the dates passed as DateTime under StartDate and EndDate, and
		/// reads each row as a CustomerEventsDetail.
		/// </summary>
		public CustomerEventsDetail[] rGetMyCustomerDetail(int nUserID, DateTime StartDate, DateTime EndDate, int nStatType, int nProjectID, int nStatObjectType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("StartDate", StartDate));
			ps.Add(DbHelper.Param("EndDate", EndDate));
			ps.Add(DbHelper.Param("nStatType", nStatType));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nStatObjectType", nStatObjectType));
			return DbHelper.Select<CustomerEventsDetail>("sp_CustomerEvents_rGetMyCustomerDetail", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The key is left out of the parameters, and the result is the Scalar&lt;int&gt; the
		/// insert SQL yields.
		/// </summary>
		public int nInsertCustomerEvents(CustomerEventsDetail rCustomerEventsDetail)
		{
			string sSql = DbHelper.BuildInsert("CustomerEvents", rCustomerEventsDetail, "nCustomerEventID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(rCustomerEventsDetail, "nCustomerEventID"));
		}

		/// <summary>
		/// Reads the view rather than the table the ID overload reads, with the caller's conditions
		/// built into the text and no parameters bound.
		/// </summary>
		public CustomerEventsDetail[] GetCustomerEventsInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("vw_CustomerEvents_EventType", sFields, sFieldNames, sConditions);
			return DbHelper.Select<CustomerEventsDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public CustomerEventsDetail GetCustomerEventsInfo(int nCustomerEventID)
		{
			string sSql = DbHelper.BuildSelectBy("CustomerEvents", "nCustomerEventID");
			return DbHelper.SelectOne<CustomerEventsDetail>(sSql, CommandType.Text, DbHelper.Param("nCustomerEventID", nCustomerEventID));
		}
	}
}
