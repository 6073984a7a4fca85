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

		/// <summary>The discount (a rate, 1 for none) that a customer gets on a house with a payment template: the
		/// product of the discounts (in percent) of rGetDiscountExpressionTable.</summary>
		public decimal dlGetLowestSaleDiscount(int HouseID, int nCustomerID, int nTemplateID)
		{
			decimal dlDiscount = 1;
			foreach (DataRow row in rGetDiscountExpressionTable(nCustomerID, HouseID, nTemplateID).Rows)
				if (row["Discount"] != DBNull.Value)
					dlDiscount = dlDiscount * Convert.ToDecimal(row["Discount"]) / 100;
			return dlDiscount;
		}

		/// <summary>The discounts (in percent) of rGetDiscountExpressionTable joined by "X", as the pages write and
		/// read a discount expression (e.g. "98X95").</summary>
		public string sGetDiscountExpression(int HouseID, int nCustomerID, int nTemplateID)
		{
			List<string> parts = new List<string>();
			foreach (DataRow row in rGetDiscountExpressionTable(nCustomerID, HouseID, nTemplateID).Rows)
				if (row["Discount"] != DBNull.Value)
					parts.Add(Convert.ToDecimal(row["Discount"]).ToString("0.####", System.Globalization.CultureInfo.InvariantCulture));
			return string.Join("X", parts.ToArray());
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
