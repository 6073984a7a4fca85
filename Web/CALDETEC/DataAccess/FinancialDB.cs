/*
 * Runs read-only financial stored procedures for contracts and products: payment figures for one
 * contract, mortgage-completion lists, bargain data, the contracts of a product and a contract's
 * outgoing receipts. Methods that take a ProductBaseDetail first spread its properties into
 * parameters through DbHelper.AddDetail, then append their own scalar arguments.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Financial on SQL Server through DbHelper.</summary>
	public class FinancialDB
	{

		public ContractPaymentDetail rStatContractPayment(int nContractID, int nProductType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", nContractID));
			ps.Add(DbHelper.Param("nProductType", nProductType));
			// SelectOne yields one ContractPaymentDetail for the pair of contract id and product
			// type.
			return DbHelper.SelectOne<ContractPaymentDetail>("sp_Financial_rStatContractPayment", CommandType.StoredProcedure, ps.ToArray());
		}

		public MortgageOverDetail[] rGetMortgageOver(ProductBaseDetail pbd, int nFinishFlag)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// The product filter comes from pbd's properties, and nFinishFlag is appended after
			// them.
			DbHelper.AddDetail(ps, pbd);
			ps.Add(DbHelper.Param("nFinishFlag", nFinishFlag));
			return DbHelper.Select<MortgageOverDetail>("sp_Financial_rGetMortgageOver", CommandType.StoredProcedure, ps.ToArray());
		}

		public MortgageOverDetail[] rGetMortgageOverByProcessIDs(string sProcessIDs)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sProcessIDs", sProcessIDs));
			// sProcessIDs is sent as one string value, and the procedure interprets its contents.
			return DbHelper.Select<MortgageOverDetail>("sp_Financial_rGetMortgageOverByProcessIDs", CommandType.StoredProcedure, ps.ToArray());
		}

		public ProductBargainDetail[] rGetProductBargainInfo(ProductBaseDetail myDetial, int nBalanceType, decimal dlRadio, string sCustomerName)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// The detail's properties are added before the three extra arguments, all into the
			// same parameter list.
			DbHelper.AddDetail(ps, myDetial);
			ps.Add(DbHelper.Param("nBalanceType", nBalanceType));
			// dlRadio is sent as a decimal without any range check here.
			ps.Add(DbHelper.Param("dlRadio", dlRadio));
			ps.Add(DbHelper.Param("sCustomerName", sCustomerName));
			return DbHelper.Select<ProductBargainDetail>("sp_Financial_rGetProductBargainInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public ContractPublicDetail[] rStatAllContractOfProduct(ProductBaseDetail ProductBaseInfo, int nActivityStatus)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, ProductBaseInfo);
			// nActivityStatus is added after the product's own properties and narrows the
			// contracts returned.
			ps.Add(DbHelper.Param("nActivityStatus", nActivityStatus));
			return DbHelper.Select<ContractPublicDetail>("sp_Financial_rStatAllContractOfProduct", CommandType.StoredProcedure, ps.ToArray());
		}

		public ReceiptsDetail[] rGetOutPaymentOfContract(int nContractID, int nProductType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", nContractID));
			ps.Add(DbHelper.Param("nProductType", nProductType));
			// Takes the same two arguments as rStatContractPayment but returns a list of
			// ReceiptsDetail rows rather than one summary.
			return DbHelper.Select<ReceiptsDetail>("sp_Financial_rGetOutPaymentOfContract", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
