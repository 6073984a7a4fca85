using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of FundTypes between the pages and the data layer.</summary>
	public class FundTypesMng
	{

		public int nUpdateAgencyPaymentList(int p1, int ContractID, string strMappath, int p4)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("p1", p1));
			ps.Add(DbHelper.Param("ContractID", ContractID));
			ps.Add(DbHelper.Param("strMappath", strMappath));
			ps.Add(DbHelper.Param("p4", p4));
			return DbHelper.ExecuteNonQuery("sp_FundTypes_nUpdateAgencyPaymentList", CommandType.StoredProcedure, ps.ToArray());
		}

		public DataTable rGetAgencyPaymentList(int nContractID, int nSystemOperateID, int nCompanyID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", nContractID));
			ps.Add(DbHelper.Param("nSystemOperateID", nSystemOperateID));
			ps.Add(DbHelper.Param("nCompanyID", nCompanyID));
			return DbHelper.ExecuteTable("sp_FundTypes_rGetAgencyPaymentList", CommandType.StoredProcedure, ps.ToArray());
		}

		public FundTypesDetail[] rGetFundTypesInfoForAgency(int nCompanyID)
		{
			string sSql = DbHelper.BuildSelectBy("FundTypes", "nCompanyID");
			return DbHelper.Select<FundTypesDetail>(sSql, CommandType.Text, DbHelper.Param("nCompanyID", nCompanyID));
		}

		public FundTypeItemDetail[] rGetFundTypeItemInfo(int nFundTypeID, int nCompanyID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nFundTypeID", nFundTypeID));
			ps.Add(DbHelper.Param("nCompanyID", nCompanyID));
			return DbHelper.Select<FundTypeItemDetail>("sp_FundTypes_rGetFundTypeItemInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public FundTypesDetail[] rGetFundTypesInfo(int nFundTypeID)
		{
			string sSql = DbHelper.BuildSelectBy("FundTypes", "nFundTypeID");
			return DbHelper.Select<FundTypesDetail>(sSql, CommandType.Text, DbHelper.Param("nFundTypeID", nFundTypeID));
		}
	}
}
