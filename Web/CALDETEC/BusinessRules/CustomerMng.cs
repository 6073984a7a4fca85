/*
 * Customer wrappers, each one stored procedure named sp_Customer_ plus the method name, run
 * through DbHelper.ExecuteNonQuery with its int returned. Single values go in through
 * DbHelper.Param under fixed names, and whole objects through DbHelper.AddDetail. Most methods end
 * with the operator's parameters. The class keeps no state, so calls can come in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Customer between the pages and the data layer.</summary>
	public class CustomerMng
	{

		/// <summary>
		/// One of the few methods that sends no operator detail. It keys the change by contract ID,
		/// not by customer ID.
		/// </summary>
		public int nUpdateCustomerDevelopType(int nContractID, int nDevelopTypeID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", nContractID));
			ps.Add(DbHelper.Param("nDevelopTypeID", nDevelopTypeID));
			return DbHelper.ExecuteNonQuery("sp_Customer_nUpdateCustomerDevelopType", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateCustomer(CustomersDetail rCustomersDetail, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rCustomersDetail);
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Customer_nUpdateCustomer", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertCustomer(CustomersDetail rCustomersDetail, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rCustomersDetail);
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Customer_nInsertCustomer", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The customer and project IDs arrive as strings, not arrays, and are sent unchanged;
		/// their format is whatever the procedure parses. Six named values precede the operator's
		/// parameters.
		/// </summary>
		public int nCustomerAttemperBetweenProject(int nSourceProjectID, string sCustIDStr, string sProjectIDStr, int nUserID, int nSystemOperateID, string sDescription, OperatorDetail myOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nSourceProjectID", nSourceProjectID));
			ps.Add(DbHelper.Param("sCustIDStr", sCustIDStr));
			ps.Add(DbHelper.Param("sProjectIDStr", sProjectIDStr));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("nSystemOperateID", nSystemOperateID));
			ps.Add(DbHelper.Param("sDescription", sDescription));
			DbHelper.AddDetail(ps, myOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Customer_nCustomerAttemperBetweenProject", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Only the ID and the operator are sent; no other data of the customer is checked here
		/// before the call.
		/// </summary>
		public int nDeleteCustomer(int nCustomerID, OperatorDetail pobjOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCustomerID", nCustomerID));
			DbHelper.AddDetail(ps, pobjOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Customer_nDeleteCustomer", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Insert and update of events send the same two objects; the caller picks which by calling
		/// one or the other.
		/// </summary>
		public int nInsertCustomerEvent(CustomerEventsDetail objCustomerEventDetail, OperatorDetail objOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objCustomerEventDetail);
			DbHelper.AddDetail(ps, objOperator);
			return DbHelper.ExecuteNonQuery("sp_Customer_nInsertCustomerEvent", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateCustomerEvent(CustomerEventsDetail objCustomerEventDetail, OperatorDetail objOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objCustomerEventDetail);
			DbHelper.AddDetail(ps, objOperator);
			return DbHelper.ExecuteNonQuery("sp_Customer_nUpdateCustomerEvent", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteCustomerEvent(int nCustomerEventID, OperatorDetail objOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCustomerEventID", nCustomerEventID));
			DbHelper.AddDetail(ps, objOperator);
			return DbHelper.ExecuteNonQuery("sp_Customer_nDeleteCustomerEvent", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// This update takes its detail as object, while the matching insert takes
		/// CustomerInfoComeFromDetail. Any object compiles here, and AddDetail receives it as
		/// passed.
		/// </summary>
		public int nUpdateCustomerInfoComeFrom(object rCustomerInfoComeFromDetail, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rCustomerInfoComeFromDetail);
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Customer_nUpdateCustomerInfoComeFrom", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Sends the whole customer detail plus nUserID instead of an operator detail; nUserID is
		/// the only value added by name.
		/// </summary>
		public int nInsertCustomerHistory(CustomersDetail CustomersInfo, int nUserID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, CustomersInfo);
			ps.Add(DbHelper.Param("nUserID", nUserID));
			return DbHelper.ExecuteNonQuery("sp_Customer_nInsertCustomerHistory", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The family structure list is sent as one string parameter, unsplit.
		/// </summary>
		public int nInsertCustomerFamilyStructure(int nCustomerID, string strFamilyStructureList, OperatorDetail vOptrDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCustomerID", nCustomerID));
			ps.Add(DbHelper.Param("strFamilyStructureList", strFamilyStructureList));
			DbHelper.AddDetail(ps, vOptrDetail);
			return DbHelper.ExecuteNonQuery("sp_Customer_nInsertCustomerFamilyStructure", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertCustomerHabit(int intCustomerID, string HabbitIDList, OperatorDetail myOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// The parameter names differ from the C# arguments: intCustomerID goes as nCustomerID
			// and HabbitIDList as sHabitIDList. Only the strings count to the procedure.
			ps.Add(DbHelper.Param("nCustomerID", intCustomerID));
			ps.Add(DbHelper.Param("sHabitIDList", HabbitIDList));
			DbHelper.AddDetail(ps, myOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Customer_nInsertCustomerHabit", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertCustomerInfoComeFrom(CustomerInfoComeFromDetail oCustomerInfoComeFromDetail, OperatorDetail oOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, oCustomerInfoComeFromDetail);
			DbHelper.AddDetail(ps, oOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Customer_nInsertCustomerInfoComeFrom", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
