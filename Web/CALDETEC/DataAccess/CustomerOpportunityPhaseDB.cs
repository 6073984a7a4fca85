/*
 * Computes statistics over customer opportunity phases through stored procedures and reads them
 * into distribution and change types. It also gives a plain condition list from the
 * CustomerOpportunityPhase table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes CustomerOpportunityPhase on SQL Server through DbHelper.</summary>
	public class CustomerOpportunityPhaseDB
	{

		/// <summary>
		/// Returns counts for a project by type, with each row read as a CustomerDistributing.
		/// </summary>
		public CustomerDistributing[] rStatCustomerDistributing(int nProjectID, int nType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nType", nType));
			return DbHelper.Select<CustomerDistributing>("sp_CustomerOpportunityPhase_rStatCustomerDistributing", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The field, name and condition strings go into the select text, so no parameters are
		/// bound.
		/// </summary>
		public CustomerOpportunityPhaseDetail[] GetCustomerOpportunityPhaseInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("CustomerOpportunityPhase", sFields, sFieldName, sCondition);
			return DbHelper.Select<CustomerOpportunityPhaseDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// The group ID is an object bound as given, and a single CustomerOpportunityChange row is
		/// read back.
		/// </summary>
		public CustomerOpportunityChange rStatCustomerChange(object nGroupID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nGroupID", nGroupID));
			return DbHelper.SelectOne<CustomerOpportunityChange>("sp_CustomerOpportunityPhase_rStatCustomerChange", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// This is the project-wide form; rStatCustomerAttribute below takes a group instead, and
		/// takes its parameter value as an object. In both, the action type IDs travel as one
		/// string parameter.
		/// </summary>
		public CustomerAttributeDistributing[] rStatAllCustomerAttribute(int nProjectID, string sParameterValue, string sActionTypeIDs)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("sParameterValue", sParameterValue));
			ps.Add(DbHelper.Param("sActionTypeIDs", sActionTypeIDs));
			return DbHelper.Select<CustomerAttributeDistributing>("sp_CustomerOpportunityPhase_rStatAllCustomerAttribute", CommandType.StoredProcedure, ps.ToArray());
		}

		public CustomerAttributeDistributing[] rStatCustomerAttribute(int nGroupID, object sParameterValue, string sActionTypeIDs)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nGroupID", nGroupID));
			ps.Add(DbHelper.Param("sParameterValue", sParameterValue));
			ps.Add(DbHelper.Param("sActionTypeIDs", sActionTypeIDs));
			return DbHelper.Select<CustomerAttributeDistributing>("sp_CustomerOpportunityPhase_rStatCustomerAttribute", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
