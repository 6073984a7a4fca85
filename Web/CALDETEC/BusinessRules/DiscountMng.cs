/*
 * Maps sale discounts, their links to entities and identity discounts onto stored procedures.
 * Every method builds a fresh parameter list, puts the record's own values or key first and the
 * operator's details after, runs one procedure and returns DbHelper.ExecuteNonQuery's result
 * unchanged. The class holds no fields, so the methods share no state and can be called in any
 * order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Discount between the pages and the data layer.</summary>
	public class DiscountMng
	{

		/// <summary>
		/// The link record and the operator both go through DbHelper.AddDetail, and neither is
		/// checked for null here, so a null argument is handled however that helper and the
		/// procedure handle it.
		/// </summary>
		public int nInsertDiscount2Entity(SaleDiscount2EntityDetail rdh, OperatorDetail operatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rdh);
			DbHelper.AddDetail(ps, operatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Discount_nInsertDiscount2Entity", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertSaleDiscount(SaleDiscountDetail saleDiscountDetail, OperatorDetail addPerson)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, saleDiscountDetail);
			DbHelper.AddDetail(ps, addPerson);
			return DbHelper.ExecuteNonQuery("sp_Discount_nInsertSaleDiscount", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateSaleDiscount(SaleDiscountDetail saleDiscountDetail, OperatorDetail addPerson)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, saleDiscountDetail);
			DbHelper.AddDetail(ps, addPerson);
			return DbHelper.ExecuteNonQuery("sp_Discount_nUpdateSaleDiscount", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// A delete needs only the key, sent under the name nDiscountID, followed by the operator;
		/// the name has to match the procedure's parameter for the value to reach it.
		/// </summary>
		public int nDeleteSaleDiscount(int nDiscountID, OperatorDetail deletePerson)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nDiscountID", nDiscountID));
			DbHelper.AddDetail(ps, deletePerson);
			return DbHelper.ExecuteNonQuery("sp_Discount_nDeleteSaleDiscount", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Unlike nDeleteSaleDiscount, the key goes out as nID, so renaming it would stop it
		/// reaching this procedure's parameter.
		/// </summary>
		public int nDeleteSaleDiscount2Entity(int nID, OperatorDetail addPerson)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nID", nID));
			DbHelper.AddDetail(ps, addPerson);
			return DbHelper.ExecuteNonQuery("sp_Discount_nDeleteSaleDiscount2Entity", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertIdentityDiscount(IdentityDiscountDetail objDetail, OperatorDetail objOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objDetail);
			DbHelper.AddDetail(ps, objOperator);
			return DbHelper.ExecuteNonQuery("sp_Discount_nInsertIdentityDiscount", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateIdentityDiscount(IdentityDiscountDetail objDetail, OperatorDetail objOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objDetail);
			DbHelper.AddDetail(ps, objOperator);
			return DbHelper.ExecuteNonQuery("sp_Discount_nUpdateIdentityDiscount", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Same shape as nDeleteSaleDiscount and the same parameter name, but it runs the
		/// identity-discount procedure, so the two deletes are not interchangeable.
		/// </summary>
		public int nDeleteIdentityDiscount(int nDiscountID, OperatorDetail objOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nDiscountID", nDiscountID));
			DbHelper.AddDetail(ps, objOperator);
			return DbHelper.ExecuteNonQuery("sp_Discount_nDeleteIdentityDiscount", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
