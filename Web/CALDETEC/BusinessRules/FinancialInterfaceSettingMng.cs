/*
 * Writes the settings that tie the finance side to accounting: account-set allotments and their
 * status, account sets, accountant subjects and subject items, and the mappings from payment
 * manners and fund types to accounting subjects. Each method builds a new parameter list, puts the
 * record or key first and the operator's details last, then runs one procedure from the
 * sp_FinancialInterfaceSetting_ group. The writes return DbHelper.ExecuteNonQuery's value, and the
 * one read, nProductVerifyCode, returns the rows DbHelper.Select maps onto VerifyCodeDetail. The
 * class holds no fields, so calls share nothing and need no set order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of FinancialInterfaceSetting between the pages and the data layer.</summary>
	public class FinancialInterfaceSettingMng
	{

		/// <summary>
		/// Insert and update take the same AccountSetAllotDetail and build identical lists, so
		/// which method the caller picks is the only thing that decides whether a row is added or
		/// changed.
		/// </summary>
		public int nInsertAccountsetAllot(AccountSetAllotDetail info, OperatorDetail opInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, info);
			DbHelper.AddDetail(ps, opInfo);
			return DbHelper.ExecuteNonQuery("sp_FinancialInterfaceSetting_nInsertAccountsetAllot", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// No separate id parameter is added, so any key the update procedure needs has to come
		/// from inside the detail.
		/// </summary>
		public int nUpdateAccountsetAllot(AccountSetAllotDetail info, OperatorDetail opInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, info);
			DbHelper.AddDetail(ps, opInfo);
			return DbHelper.ExecuteNonQuery("sp_FinancialInterfaceSetting_nUpdateAccountsetAllot", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Removes an allotment by key alone, sent as nID.
		/// </summary>
		public int nDeleteAccountsetAllot(int nID, OperatorDetail opInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nID", nID));
			DbHelper.AddDetail(ps, opInfo);
			return DbHelper.ExecuteNonQuery("sp_FinancialInterfaceSetting_nDeleteAccountsetAllot", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The status is a plain int under nstatus and reaches the procedure without any range
		/// check here, so only the procedure decides which values are accepted.
		/// </summary>
		public int nModifyAccountSetStatus(int nAccountSetAllotID, int nstatus, OperatorDetail opInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nAccountSetAllotID", nAccountSetAllotID));
			ps.Add(DbHelper.Param("nstatus", nstatus));
			DbHelper.AddDetail(ps, opInfo);
			return DbHelper.ExecuteNonQuery("sp_FinancialInterfaceSetting_nModifyAccountSetStatus", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Unlike the other methods this one reads: it sends the building, the code and name to
		/// verify and the product type, then returns an array of VerifyCodeDetail rows. The strings
		/// are not checked here, so null or blank values go on to the procedure as given.
		/// </summary>
		public VerifyCodeDetail[] nProductVerifyCode(int nBuildingID, string VerificationCode, string VerificationName, int nProductType, OperatorDetail pOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nBuildingID", nBuildingID));
			ps.Add(DbHelper.Param("VerificationCode", VerificationCode));
			ps.Add(DbHelper.Param("VerificationName", VerificationName));
			ps.Add(DbHelper.Param("nProductType", nProductType));
			DbHelper.AddDetail(ps, pOperatorDetail);
			return DbHelper.Select<VerifyCodeDetail>("sp_FinancialInterfaceSetting_nProductVerifyCode", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Payment-manner-to-subject mappings: insert and update again differ only in the procedure
		/// they run.
		/// </summary>
		public int nInsertPayedM2A(PayedManner2AccSubjectDetail objPayedManner2AccSubjectDetail, OperatorDetail objOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objPayedManner2AccSubjectDetail);
			DbHelper.AddDetail(ps, objOperator);
			return DbHelper.ExecuteNonQuery("sp_FinancialInterfaceSetting_nInsertPayedM2A", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdatePayedM2A(PayedManner2AccSubjectDetail accSubjectsDetail, OperatorDetail operatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, accSubjectsDetail);
			DbHelper.AddDetail(ps, operatorDetail);
			return DbHelper.ExecuteNonQuery("sp_FinancialInterfaceSetting_nUpdatePayedM2A", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The mapping is deleted by nID, with the operator after it.
		/// </summary>
		public int nDeletePayedM2A(int nID, OperatorDetail operatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nID", nID));
			DbHelper.AddDetail(ps, operatorDetail);
			return DbHelper.ExecuteNonQuery("sp_FinancialInterfaceSetting_nDeletePayedM2A", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Fund-type-to-subject mappings follow the same insert, update and delete pattern as the
		/// payment-manner ones above, each against its own procedure.
		/// </summary>
		public int nInsertFundT2A(FundType2AccSubjectDetail objFundType2AccSubjectDetail, OperatorDetail eOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objFundType2AccSubjectDetail);
			DbHelper.AddDetail(ps, eOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_FinancialInterfaceSetting_nInsertFundT2A", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateFundT2A(FundType2AccSubjectDetail objFundType2AccSubjectDetail, OperatorDetail eOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objFundType2AccSubjectDetail);
			DbHelper.AddDetail(ps, eOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_FinancialInterfaceSetting_nUpdateFundT2A", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteFundT2A(int nID, OperatorDetail eOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nID", nID));
			DbHelper.AddDetail(ps, eOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_FinancialInterfaceSetting_nDeleteFundT2A", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Account-set writes; the delete below sends its key as nID, like most deletes in this
		/// class.
		/// </summary>
		public int nInsertAccountSets(AccountSetsDetail theInfo, OperatorDetail oOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, theInfo);
			DbHelper.AddDetail(ps, oOperator);
			return DbHelper.ExecuteNonQuery("sp_FinancialInterfaceSetting_nInsertAccountSets", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateAccountSets(AccountSetsDetail detail, OperatorDetail oOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, detail);
			DbHelper.AddDetail(ps, oOperator);
			return DbHelper.ExecuteNonQuery("sp_FinancialInterfaceSetting_nUpdateAccountSets", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteAccountSets(int nID, OperatorDetail oOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nID", nID));
			DbHelper.AddDetail(ps, oOperator);
			return DbHelper.ExecuteNonQuery("sp_FinancialInterfaceSetting_nDeleteAccountSets", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Accountant subjects; here the delete sends its key as nInfoID, a name that has to match
		/// the procedure's parameter.
		/// </summary>
		public int nInsertAccountantSubject(AccountantSubjectsDetail myInfo, OperatorDetail myHandlerInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myInfo);
			DbHelper.AddDetail(ps, myHandlerInfo);
			return DbHelper.ExecuteNonQuery("sp_FinancialInterfaceSetting_nInsertAccountantSubject", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateAccountantSubject(AccountantSubjectsDetail myInfo, OperatorDetail myHandlerInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myInfo);
			DbHelper.AddDetail(ps, myHandlerInfo);
			return DbHelper.ExecuteNonQuery("sp_FinancialInterfaceSetting_nUpdateAccountantSubject", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteAccountantSubject(int nInfoID, OperatorDetail myHandlerInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nInfoID", nInfoID));
			DbHelper.AddDetail(ps, myHandlerInfo);
			return DbHelper.ExecuteNonQuery("sp_FinancialInterfaceSetting_nDeleteAccountantSubject", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Subject items have their own three procedures, separate from the subjects above.
		/// </summary>
		public int nInsertAccountantSubjectItems(AccountantSubjectItemsDetail objCurrAccountantSubjectItem, OperatorDetail objCurrLogin)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objCurrAccountantSubjectItem);
			DbHelper.AddDetail(ps, objCurrLogin);
			return DbHelper.ExecuteNonQuery("sp_FinancialInterfaceSetting_nInsertAccountantSubjectItems", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateAccountantSubjectItems(AccountantSubjectItemsDetail objCurrAccountantSubjectItem, OperatorDetail objCurrLogin)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objCurrAccountantSubjectItem);
			DbHelper.AddDetail(ps, objCurrLogin);
			return DbHelper.ExecuteNonQuery("sp_FinancialInterfaceSetting_nUpdateAccountantSubjectItems", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The id goes to the subject-item procedure under nSubjectItemId, so it has to be an
		/// item's key rather than a subject's.
		/// </summary>
		public int nDeleteAccountantSubjectItems(int nSubjectItemId, OperatorDetail objCurrLogin)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nSubjectItemId", nSubjectItemId));
			DbHelper.AddDetail(ps, objCurrLogin);
			return DbHelper.ExecuteNonQuery("sp_FinancialInterfaceSetting_nDeleteAccountantSubjectItems", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
