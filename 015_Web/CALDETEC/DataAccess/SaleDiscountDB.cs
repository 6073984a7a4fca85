using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes SaleDiscount on SQL Server through DbHelper.</summary>
	public class SaleDiscountDB
	{

		public decimal dlGetLowestSaleDiscount(int HouseID, int p2, int nTemplateID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("HouseID", HouseID));
			ps.Add(DbHelper.Param("p2", p2));
			ps.Add(DbHelper.Param("nTemplateID", nTemplateID));
			return DbHelper.Scalar<decimal>("sp_SaleDiscount_dlGetLowestSaleDiscount", CommandType.StoredProcedure, ps.ToArray());
		}

		public string sGetDiscountExpression(int HouseID, int p2, int nTemplateID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("HouseID", HouseID));
			ps.Add(DbHelper.Param("p2", p2));
			ps.Add(DbHelper.Param("nTemplateID", nTemplateID));
			return DbHelper.Scalar<string>("sp_SaleDiscount_sGetDiscountExpression", CommandType.StoredProcedure, ps.ToArray());
		}

		public DataTable rGetDiscountExpressionTable(int nCustomerID, int nHouseID, int nPaymentTemplateID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCustomerID", nCustomerID));
			ps.Add(DbHelper.Param("nHouseID", nHouseID));
			ps.Add(DbHelper.Param("nPaymentTemplateID", nPaymentTemplateID));
			return DbHelper.ExecuteTable("sp_SaleDiscount_rGetDiscountExpressionTable", CommandType.StoredProcedure, ps.ToArray());
		}

		public SaleDiscountDetail[] GetSaleDiscountInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("SaleDiscount", sFields, sFieldNames, sConditions);
			return DbHelper.Select<SaleDiscountDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public SaleDiscountDetail GetSaleDiscountInfo(int nDiscountID)
		{
			string sSql = DbHelper.BuildSelectBy("SaleDiscount", "nDiscountID");
			return DbHelper.SelectOne<SaleDiscountDetail>(sSql, CommandType.Text, DbHelper.Param("nDiscountID", nDiscountID));
		}
	}
}
