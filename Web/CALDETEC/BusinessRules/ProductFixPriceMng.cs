/*
 * Sends price adjustments, fix-price plans and price computation requests to stored procedures,
 * and writes trial-plan factor arrays as plain INSERT statements. Each stored-procedure method
 * builds its own SqlParameter list, adds its own values by name, then hands the list to
 * DbHelper.AddDetail for the operator's part. It returns the count from DbHelper.ExecuteNonQuery.
 * The factor overload instead runs four arrays through one shared helper, so every factor row
 * costs a command of its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of ProductFixPrice between the pages and the data layer.</summary>
	public class ProductFixPriceMng
	{

		/// <summary>
		/// sProductIDs and sSaleStatusIDs go through as single strings, and nothing here splits or
		/// checks them.
		/// </summary>
		public int nAdjustProductPrice(string sProductIDs, decimal dlPrice, string sSaleStatusIDs, int nAdjustType, int nProductType, OperatorDetail operatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sProductIDs", sProductIDs));
			ps.Add(DbHelper.Param("dlPrice", dlPrice));
			ps.Add(DbHelper.Param("sSaleStatusIDs", sSaleStatusIDs));
			ps.Add(DbHelper.Param("nAdjustType", nAdjustType));
			ps.Add(DbHelper.Param("nProductType", nProductType));
			DbHelper.AddDetail(ps, operatorDetail);
			return DbHelper.ExecuteNonQuery("sp_ProductFixPrice_nAdjustProductPrice", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nSaveFixPricePlan(int nTabNo, string sFixPricePlan, OperatorDetail myTraceOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nTabNo", nTabNo));
			ps.Add(DbHelper.Param("sFixPricePlan", sFixPricePlan));
			DbHelper.AddDetail(ps, myTraceOperator);
			return DbHelper.ExecuteNonQuery("sp_ProductFixPrice_nSaveFixPricePlan", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nComputeFixPrice(int nInsertResult, OperatorDetail rClsOperators)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nInsertResult", nInsertResult));
			DbHelper.AddDetail(ps, rClsOperators);
			return DbHelper.ExecuteNonQuery("sp_ProductFixPrice_nComputeFixPrice", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>Saves the factors of a trial plan (each one carries its plan in nFixPriceID), one row per factor in
		/// the table of its kind. Returns the rows written.</summary>
		public int nSaveFixPricePlan(HouseFactorDetail[] rHouseFactorDetail, FloorFactorDetail[] rFloorFactorDetail, GradenFactorDetail[] rGradenFactorDetail, HouseTypeFactorDetail[] rHouseTypeFactorDetail, OperatorDetail rClsOperators)
		{
			// The counts are added left to right, in the order House, Floor, Graden, HouseType. An
			// empty array adds 0. A null array throws from the foreach in nInsertFactors, and the
			// arrays after it are not written.
			return nInsertFactors("HouseFactor", rHouseFactorDetail) + nInsertFactors("FloorFactor", rFloorFactorDetail)
				+ nInsertFactors("GradenFactor", rGradenFactorDetail) + nInsertFactors("HouseTypeFactor", rHouseTypeFactorDetail);
		}

		/// <summary>
		/// Takes Array so one loop serves all four detail types. The key column given to
		/// BuildInsert comes from the table name, e.g. "FloorFactor" gives "nFloorFactorID".
		/// </summary>
		static int nInsertFactors(string sTable, Array rFactors)
		{
			int nResult = 0;
			foreach (object item in rFactors)
				nResult += DbHelper.ExecuteNonQuery(DbHelper.BuildInsert(sTable, item, "n" + sTable + "ID"), CommandType.Text, DbHelper.DetailParams(item));
			return nResult;
		}
	}
}
