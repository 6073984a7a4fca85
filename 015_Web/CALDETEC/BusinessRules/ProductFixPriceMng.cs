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

		public int nAdjustProductPrice(string HouseIDs, decimal myPrice, string myAdjustCauses, int myAdjustPriceType, int p5, OperatorDetail operatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("HouseIDs", HouseIDs));
			ps.Add(DbHelper.Param("myPrice", myPrice));
			ps.Add(DbHelper.Param("myAdjustCauses", myAdjustCauses));
			ps.Add(DbHelper.Param("myAdjustPriceType", myAdjustPriceType));
			ps.Add(DbHelper.Param("p5", p5));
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

		public int nSaveFixPricePlan(HouseFactorDetail[] rHouseFactorDetail, FloorFactorDetail[] rFloorFactorDetail, GradenFactorDetail[] rGradenFactorDetail, HouseTypeFactorDetail[] rHouseTypeFactorDetail, OperatorDetail rClsOperators)
		{
			int nResult = 0;
			foreach (HouseFactorDetail item in rHouseFactorDetail)
			{
				List<SqlParameter> ps = new List<SqlParameter>();
				ps.Add(DbHelper.Param("rFloorFactorDetail", rFloorFactorDetail));
				ps.Add(DbHelper.Param("rGradenFactorDetail", rGradenFactorDetail));
				ps.Add(DbHelper.Param("rHouseTypeFactorDetail", rHouseTypeFactorDetail));
				DbHelper.AddDetail(ps, rClsOperators);
				DbHelper.AddDetail(ps, item);
				nResult += DbHelper.ExecuteNonQuery("sp_ProductFixPrice_nSaveFixPricePlan", CommandType.StoredProcedure, ps.ToArray());
			}
			return nResult;
		}
	}
}
