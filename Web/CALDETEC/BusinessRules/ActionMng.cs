/*
 * Thin wrappers that turn each call into one stored procedure run through DbHelper. Each method
 * builds a fresh SqlParameter list, adding single values with DbHelper.Param under a fixed name
 * and whole objects with DbHelper.AddDetail, then passes it to DbHelper.ExecuteNonQuery and
 * returns its int unchanged. The class has no fields, so calls share no state and can come in any
 * order. The procedure name is always sp_Action_ followed by the method name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Action between the pages and the data layer.</summary>
	public class ActionMng
	{

		/// <summary>
		/// The name strings, not the C# argument names, are what reach the procedure, so renaming
		/// an argument changes nothing but changing a string breaks the call. The customer ID array
		/// goes in as one parameter; how it becomes a value is left to DbHelper.Param.
		/// </summary>
		public int nUpdateO2C(int nProjectID, int[] pnCustID, string sOperatorID, string sOperatorRole, OperatorDetail pobjOperatorDetail, int nUserID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("pnCustID", pnCustID));
			ps.Add(DbHelper.Param("sOperatorID", sOperatorID));
			ps.Add(DbHelper.Param("sOperatorRole", sOperatorRole));
			// The operator's parameters go in between the role and nUserID. The names AddDetail
			// produces must not repeat any name added by hand here.
			DbHelper.AddDetail(ps, pobjOperatorDetail);
			ps.Add(DbHelper.Param("nUserID", nUserID));
			return DbHelper.ExecuteNonQuery("sp_Action_nUpdateO2C", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteO2C(int nCurProject, int nHoldOperatorID, int nCustomerID, OperatorDetail pobjOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCurProject", nCurProject));
			ps.Add(DbHelper.Param("nHoldOperatorID", nHoldOperatorID));
			ps.Add(DbHelper.Param("nCustomerID", nCustomerID));
			DbHelper.AddDetail(ps, pobjOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Action_nDeleteO2C", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateActionGroups(ActionGroupsDetail mDetail, OperatorDetail mOperator, string strCustlst, int[] arrActID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, mDetail);
			DbHelper.AddDetail(ps, mOperator);
			ps.Add(DbHelper.Param("strCustlst", strCustlst));
			ps.Add(DbHelper.Param("arrActID", arrActID));
			return DbHelper.ExecuteNonQuery("sp_Action_nUpdateActionGroups", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Takes the same four arguments as the list-taking nUpdateActionGroups but runs its own
		/// procedure, whose name repeats the method's spelling exactly.
		/// </summary>
		public int nInerstActionGroups(ActionGroupsDetail mDetail, OperatorDetail mOperator, string strCustlst, int[] arrActID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, mDetail);
			DbHelper.AddDetail(ps, mOperator);
			ps.Add(DbHelper.Param("strCustlst", strCustlst));
			ps.Add(DbHelper.Param("arrActID", arrActID));
			return DbHelper.ExecuteNonQuery("sp_Action_nInerstActionGroups", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateActionProcesses(ActionProcessesDetail infProc, OperatorDetail operator_info)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, infProc);
			DbHelper.AddDetail(ps, operator_info);
			return DbHelper.ExecuteNonQuery("sp_Action_nUpdateActionProcesses", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Only the record ID and the operator are sent. Nothing here checks that the ID exists, so
		/// the procedure decides what an unknown ID does.
		/// </summary>
		public int nDeleteActionTemplates(int nDelRecordID, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nDelRecordID", nDelRecordID));
			DbHelper.AddDetail(ps, myOperator);
			return DbHelper.ExecuteNonQuery("sp_Action_nDeleteActionTemplates", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInerstActionTemplates(ActionTemplatesDetail myDetail, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myDetail);
			DbHelper.AddDetail(ps, myOperator);
			return DbHelper.ExecuteNonQuery("sp_Action_nInerstActionTemplates", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateActionTemplates(ActionTemplatesDetail myDetail, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myDetail);
			DbHelper.AddDetail(ps, myOperator);
			return DbHelper.ExecuteNonQuery("sp_Action_nUpdateActionTemplates", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateActionGroups(ActionGroupsDetail infGroup, OperatorDetail operator_info)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, infGroup);
			DbHelper.AddDetail(ps, operator_info);
			// The same procedure as the other overload: no lists, so the group's customers and actions stay.
			ps.Add(DbHelper.Param("strCustlst", null));
			ps.Add(DbHelper.Param("arrActID", null));
			return DbHelper.ExecuteNonQuery("sp_Action_nUpdateActionGroups", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
