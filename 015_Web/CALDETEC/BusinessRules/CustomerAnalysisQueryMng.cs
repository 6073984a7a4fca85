using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of CustomerAnalysisQuery between the pages and the data layer.</summary>
	public class CustomerAnalysisQueryMng
	{

		public void LoadXmlData(bool bStart, int nAnalysisGroupID, int nOrder, int p4, string sSourcePath, string sDestPath)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("bStart", bStart));
			ps.Add(DbHelper.Param("nAnalysisGroupID", nAnalysisGroupID));
			ps.Add(DbHelper.Param("nOrder", nOrder));
			ps.Add(DbHelper.Param("p4", p4));
			ps.Add(DbHelper.Param("sSourcePath", sSourcePath));
			ps.Add(DbHelper.Param("sDestPath", sDestPath));
			DbHelper.ExecuteNonQuery("sp_CustomerAnalysisQuery_LoadXmlData", CommandType.StoredProcedure, ps.ToArray());
		}

		public string[] arrayGetAnalysisItem(string sAnalysisGroupID, int nUserID, string sCleanXmlPath)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sAnalysisGroupID", sAnalysisGroupID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("sCleanXmlPath", sCleanXmlPath));
			return DbHelper.Column<string>("sp_CustomerAnalysisQuery_arrayGetAnalysisItem", CommandType.StoredProcedure, ps.ToArray());
		}

		public DataTable rGetUtilityCustomerInfo(AnalysisQueryConditionDetail condition, int nProjectID, int nSystemRoleID, int nUserID, string sCleanXmlPath, bool bItemValueExist)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, condition);
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nSystemRoleID", nSystemRoleID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("sCleanXmlPath", sCleanXmlPath));
			ps.Add(DbHelper.Param("bItemValueExist", bItemValueExist));
			return DbHelper.ExecuteTable("sp_CustomerAnalysisQuery_rGetUtilityCustomerInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertCustomerAnalysisGroup(CustomerAnalysisGroupDetail oCustomerAnalysisGroup, string sAnalysisItemIDSerial, string sMatchingSerial, OperatorDetail item)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, oCustomerAnalysisGroup);
			ps.Add(DbHelper.Param("sAnalysisItemIDSerial", sAnalysisItemIDSerial));
			ps.Add(DbHelper.Param("sMatchingSerial", sMatchingSerial));
			DbHelper.AddDetail(ps, item);
			return DbHelper.ExecuteNonQuery("sp_CustomerAnalysisQuery_nInsertCustomerAnalysisGroup", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateAnalysisQueryGroup(CustomerAnalysisGroupDetail oCustomerAnalysisGroup, string sAnalysisItemIDSerial, string sMatchingSerial, OperatorDetail item)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, oCustomerAnalysisGroup);
			ps.Add(DbHelper.Param("sAnalysisItemIDSerial", sAnalysisItemIDSerial));
			ps.Add(DbHelper.Param("sMatchingSerial", sMatchingSerial));
			DbHelper.AddDetail(ps, item);
			return DbHelper.ExecuteNonQuery("sp_CustomerAnalysisQuery_nUpdateAnalysisQueryGroup", CommandType.StoredProcedure, ps.ToArray());
		}

		public void sGetResultCustomerIDSerial(AnalysisQueryConditionDetail condition, int nProjectID, int nSystemRoleID, int nUserID, string sCleanXmlPath)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, condition);
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			ps.Add(DbHelper.Param("nSystemRoleID", nSystemRoleID));
			ps.Add(DbHelper.Param("nUserID", nUserID));
			ps.Add(DbHelper.Param("sCleanXmlPath", sCleanXmlPath));
			DbHelper.ExecuteNonQuery("sp_CustomerAnalysisQuery_sGetResultCustomerIDSerial", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
