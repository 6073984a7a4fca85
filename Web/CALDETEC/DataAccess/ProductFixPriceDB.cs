/*
 * Wraps the fixed-price stored procedures and one FixPriceTrial query in typed calls. Each call
 * builds a SqlParameter list and hands it to a single DbHelper call. Methods that take a
 * ProductBaseDetail turn it into parameters through DbHelper.AddDetail before adding their own
 * plan, start type or ID values. Scalars are read back as int or decimal, and row sets come back
 * as arrays of detail types. No state is held between calls, so they can run in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes ProductFixPrice on SQL Server through DbHelper.</summary>
	public class ProductFixPriceDB
	{

		/// <summary>
		/// Passes the detail's fields plus the fixed-price plan ID to the procedure and reads its
		/// single scalar result as an int.
		/// </summary>
		public int nGetThisTimesProductCount(ProductBaseDetail PBDetail, int nFixPricePlanID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// The detail's parameters are added first, and the plan ID is appended after whatever
			// AddDetail puts in the list.
			DbHelper.AddDetail(ps, PBDetail);
			ps.Add(DbHelper.Param("nFixPricePlanID", nFixPricePlanID));
			return DbHelper.Scalar<int>("sp_ProductFixPrice_nGetThisTimesProductCount", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Takes the same parameter set as nGetThisTimesProductCount; only the procedure called and
		/// the decimal result type differ.
		/// </summary>
		public decimal dlGetThisTimesProductArea(ProductBaseDetail PBDetail, int nFixPricePlanID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, PBDetail);
			ps.Add(DbHelper.Param("nFixPricePlanID", nFixPricePlanID));
			return DbHelper.Scalar<decimal>("sp_ProductFixPrice_dlGetThisTimesProductArea", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Sends only the detail's fields, with no plan ID, and reads the procedure's scalar as a
		/// decimal.
		/// </summary>
		public decimal dlForecastSaleAmount(ProductBaseDetail PBDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, PBDetail);
			return DbHelper.Scalar<decimal>("sp_ProductFixPrice_dlForecastSaleAmount", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The procedure's rows come back as an array of HouseFixPriceDetail, selected only by the
		/// detail's fields.
		/// </summary>
		public HouseFixPriceDetail[] rGetHouseFixPrice(ProductBaseDetail pbd)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, pbd);
			return DbHelper.Select<HouseFixPriceDetail>("sp_ProductFixPrice_rGetHouseFixPrice", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Builds plain SQL text over FixPriceTrial from the three arrays and runs it with an empty
		/// parameter array, so every value has to be written into the conditions themselves.
		/// </summary>
		public FixPriceTrialDetail[] GetFixPriceTrialInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("FixPriceTrial", sFields, sFieldNames, sConditions);
			return DbHelper.Select<FixPriceTrialDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		/// <summary>
		/// Factor groups are looked up by project only, unlike the floor, house type and garden
		/// lookups below, which also take a building.
		/// </summary>
		public FixPriceFactorGroupDetail[] rGetFactorGroup(int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			return DbHelper.Select<FixPriceFactorGroupDetail>("sp_ProductFixPrice_rGetFactorGroup", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// nStartType and nFixPricePlanID are appended after the detail's fields and passed on
		/// unchanged.
		/// </summary>
		public HousePriceStatDetail[] rStatHousePrice(ProductBaseDetail PBDetail, int nStartType, int nFixPricePlanID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, PBDetail);
			ps.Add(DbHelper.Param("nStartType", nStartType));
			ps.Add(DbHelper.Param("nFixPricePlanID", nFixPricePlanID));
			return DbHelper.Select<HousePriceStatDetail>("sp_ProductFixPrice_rStatHousePrice", CommandType.StoredProcedure, ps.ToArray());
		}

		public ProductFixPriceBaseDetail[] rGetProductFixPriceBaseInfo(ProductBaseDetail PBDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, PBDetail);
			return DbHelper.Select<ProductFixPriceBaseDetail>("sp_ProductFixPrice_rGetProductFixPriceBaseInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The floor, house type and garden factor lookups share one shape: project and building
		/// IDs are passed by name to a procedure, and the rows are mapped to the matching detail
		/// type.
		/// </summary>
		public FloorFactorDetail[] rGetFloorFactor(int nProjectID, int nBuildingID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nBuildingID", nBuildingID));
			return DbHelper.Select<FloorFactorDetail>("sp_ProductFixPrice_rGetFloorFactor", CommandType.StoredProcedure, ps.ToArray());
		}

		public HouseTypeFactorDetail[] rGetHouseTypeFactor(int nProjectID, int nBuildingID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nBuildingID", nBuildingID));
			return DbHelper.Select<HouseTypeFactorDetail>("sp_ProductFixPrice_rGetHouseTypeFactor", CommandType.StoredProcedure, ps.ToArray());
		}

		public GradenFactorDetail[] rGetGradenFactor(int nProjectID, int nBuildingID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nBuildingID", nBuildingID));
			return DbHelper.Select<GradenFactorDetail>("sp_ProductFixPrice_rGetGradenFactor", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Adds the factor group ID to the project and building keys used by the three lookups
		/// above.
		/// </summary>
		public HouseFactorDetail[] rGetHouseFactor(int nProjectID, int nBuildingID, int nFixPriceFactorGroupID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nBuildingID", nBuildingID));
			ps.Add(DbHelper.Param("nFixPriceFactorGroupID", nFixPriceFactorGroupID));
			return DbHelper.Select<HouseFactorDetail>("sp_ProductFixPrice_rGetHouseFactor", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
