/*
 * Writes fixed-price plan masters: insert, update and a status change, each through one
 * sp_FixPricePlanMaster_ procedure with the operator's details added after the plan data,
 * returning DbHelper.ExecuteNonQuery's value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of FixPricePlanMaster between the pages and the data layer.</summary>
	public class FixPricePlanMasterMng
	{

		/// <summary>
		/// Changes only the plan's activity status. The plan key and iActivityStatus go out before
		/// the operator, and the status is not range-checked here.
		/// </summary>
		public int nModifyFixPricePlanStatus(int nFixPricePlanID, int iActivityStatus, OperatorDetail recOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nFixPricePlanID", nFixPricePlanID));
			ps.Add(DbHelper.Param("iActivityStatus", iActivityStatus));
			DbHelper.AddDetail(ps, recOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_FixPricePlanMaster_nModifyFixPricePlanStatus", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateFixPricePlanMaster(FixPricePlanMasterDetail fpmfixPricePlanMasterDetail, OperatorDetail recOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, fpmfixPricePlanMasterDetail);
			DbHelper.AddDetail(ps, recOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_FixPricePlanMaster_nUpdateFixPricePlanMaster", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Insert takes the same detail type as the update above and builds the same list; only the
		/// procedure differs.
		/// </summary>
		public int nInsertFixPricePlanMaster(FixPricePlanMasterDetail rClsFixPricePlanMasters, OperatorDetail rClsOperators)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rClsFixPricePlanMasters);
			DbHelper.AddDetail(ps, rClsOperators);
			return DbHelper.ExecuteNonQuery("sp_FixPricePlanMaster_nInsertFixPricePlanMaster", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
