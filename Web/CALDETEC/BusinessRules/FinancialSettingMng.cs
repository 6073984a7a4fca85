/*
 * Maintains finance reference data: currency systems, banks, bank accounts, fund types, payment
 * manners and take-ratio degrees. Every method builds a new parameter list, adds the record or its
 * key and then the operator, runs one sp_FinancialSetting_ procedure and returns
 * DbHelper.ExecuteNonQuery's value. Inserts and updates for a kind take the same detail type and
 * differ only in the procedure named. No fields exist, so the methods are independent of one
 * another.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of FinancialSetting between the pages and the data layer.</summary>
	public class FinancialSettingMng
	{

		/// <summary>
		/// Currency systems: insert and update build the same list, so whether a row is added or
		/// changed depends only on which of the two is called.
		/// </summary>
		public int nInsertCurrencySystem(CurrencySystemsDetail oCurrencySystemsDetail, OperatorDetail oOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, oCurrencySystemsDetail);
			DbHelper.AddDetail(ps, oOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_FinancialSetting_nInsertCurrencySystem", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateCurrencySystem(CurrencySystemsDetail oCurrencySystemsDetail, OperatorDetail oOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, oCurrencySystemsDetail);
			DbHelper.AddDetail(ps, oOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_FinancialSetting_nUpdateCurrencySystem", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The key goes out as nCurrencySysIDToBeDeleted. Each delete in this class uses its own
		/// parameter name, and that name has to match the procedure's parameter.
		/// </summary>
		public int nDeleteCurrencySystem(int nCurrencySysIDToBeDeleted, OperatorDetail oOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCurrencySysIDToBeDeleted", nCurrencySysIDToBeDeleted));
			DbHelper.AddDetail(ps, oOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_FinancialSetting_nDeleteCurrencySystem", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertBank(BanksDetail myBanksDetail, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myBanksDetail);
			DbHelper.AddDetail(ps, myOperator);
			return DbHelper.ExecuteNonQuery("sp_FinancialSetting_nInsertBank", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateBank(BanksDetail myBanksDetail, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myBanksDetail);
			DbHelper.AddDetail(ps, myOperator);
			return DbHelper.ExecuteNonQuery("sp_FinancialSetting_nUpdateBank", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Banks are deleted by nBankID; bank accounts, below, are deleted by nUID instead.
		/// </summary>
		public int nDeleteBank(int nBankID, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nBankID", nBankID));
			DbHelper.AddDetail(ps, myOperator);
			return DbHelper.ExecuteNonQuery("sp_FinancialSetting_nDeleteBank", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Bank accounts mirror banks: the detail and then the operator for insert and update, the
		/// key and then the operator for delete.
		/// </summary>
		public int nInsertBankAccount(BankAccountsDetail myBankAccountDetail, OperatorDetail myOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myBankAccountDetail);
			DbHelper.AddDetail(ps, myOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_FinancialSetting_nInsertBankAccount", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateBankAccount(BankAccountsDetail myBankAccountDetail, OperatorDetail myOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myBankAccountDetail);
			DbHelper.AddDetail(ps, myOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_FinancialSetting_nUpdateBankAccount", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteBankAccount(int nUID, OperatorDetail myOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nUID", nUID));
			DbHelper.AddDetail(ps, myOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_FinancialSetting_nDeleteBankAccount", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Fund-type insert; in the update below, p1 is the fund type detail.
		/// </summary>
		public int nInsertFundType(FundTypesDetail objFundType, OperatorDetail objUser)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objFundType);
			DbHelper.AddDetail(ps, objUser);
			return DbHelper.ExecuteNonQuery("sp_FinancialSetting_nInsertFundType", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateFundType(FundTypesDetail p1, OperatorDetail objUser)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, p1);
			DbHelper.AddDetail(ps, objUser);
			return DbHelper.ExecuteNonQuery("sp_FinancialSetting_nUpdateFundType", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Unlike most deletes here, this one also sends nCompanyID alongside the id, and neither
		/// value is checked in this method.
		/// </summary>
		public int nDeleteFundType(int nID, int nCompanyID, OperatorDetail objUserInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nID", nID));
			ps.Add(DbHelper.Param("nCompanyID", nCompanyID));
			DbHelper.AddDetail(ps, objUserInfo);
			return DbHelper.ExecuteNonQuery("sp_FinancialSetting_nDeleteFundType", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Payment manners and take-ratio degrees are interleaved in this class, but each kind
		/// still has its own insert, update and delete.
		/// </summary>
		public int nInsertPayedManner(PayedMannersDetail oPayedMannersDetail, OperatorDetail oOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, oPayedMannersDetail);
			DbHelper.AddDetail(ps, oOperator);
			return DbHelper.ExecuteNonQuery("sp_FinancialSetting_nInsertPayedManner", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertTakeRatioDegree(TakeRatioDegreeDetail objTakeRatioDegreeDetail, OperatorDetail loginOperatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objTakeRatioDegreeDetail);
			DbHelper.AddDetail(ps, loginOperatorInfo);
			return DbHelper.ExecuteNonQuery("sp_FinancialSetting_nInsertTakeRatioDegree", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdatePayedManner(PayedMannersDetail p1, OperatorDetail oOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, p1);
			DbHelper.AddDetail(ps, oOperator);
			return DbHelper.ExecuteNonQuery("sp_FinancialSetting_nUpdatePayedManner", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The second key goes out under the name nSotreId exactly as written; changing the
		/// spelling changes the parameter name the procedure receives.
		/// </summary>
		public int nDeletePayedManner(int nId, int nSotreId, OperatorDetail oOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nId", nId));
			ps.Add(DbHelper.Param("nSotreId", nSotreId));
			DbHelper.AddDetail(ps, oOperator);
			return DbHelper.ExecuteNonQuery("sp_FinancialSetting_nDeletePayedManner", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Take-ratio update sends the same detail and operator as nInsertTakeRatioDegree; only the
		/// procedure differs.
		/// </summary>
		public int nUpdateTakeRatioDegree(TakeRatioDegreeDetail objTakeRatioDegreeDetail, OperatorDetail loginOperatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objTakeRatioDegreeDetail);
			DbHelper.AddDetail(ps, loginOperatorInfo);
			return DbHelper.ExecuteNonQuery("sp_FinancialSetting_nUpdateTakeRatioDegree", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Take-ratio delete needs only nTakeRatioDegreeID and the operator.
		/// </summary>
		public int nDeleteTakeRatioDegree(int nTakeRatioDegreeID, OperatorDetail loginOperatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nTakeRatioDegreeID", nTakeRatioDegreeID));
			DbHelper.AddDetail(ps, loginOperatorInfo);
			return DbHelper.ExecuteNonQuery("sp_FinancialSetting_nDeleteTakeRatioDegree", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
