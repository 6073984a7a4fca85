using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes RptTemplateMaster on SQL Server through DbHelper.</summary>
	public class RptTemplateMasterDB
	{

		public RptTemplateMasterDetail[] GetRptTemplateMasterInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("RptTemplateMaster", sFields, sFieldNames, sConditions);
			return DbHelper.Select<RptTemplateMasterDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public DataTable dtGetReportDataSet(int nTemplateID, string sCustomerCondition)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nTemplateID", nTemplateID));
			ps.Add(DbHelper.Param("sCustomerCondition", sCustomerCondition));
			return DbHelper.ExecuteTable("sp_RptTemplateMaster_dtGetReportDataSet", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nInsertRptTemplateMaster(RptTemplateMasterDetail myMasterDetail)
		{
			string sSql = DbHelper.BuildInsert("RptTemplateMaster", myMasterDetail, "nRptTemplateMasterID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(myMasterDetail, "nRptTemplateMasterID"));
		}

		public int nUpdateRptTemplateMaster(RptTemplateMasterDetail myMasterDetail)
		{
			string sSql = DbHelper.BuildUpdate("RptTemplateMaster", myMasterDetail, "nRptTemplateMasterID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(myMasterDetail));
		}

		public int nDeleteRptTemplateDetailByTemplateID(int nReturn)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nReturn", nReturn));
			return DbHelper.ExecuteNonQuery("sp_RptTemplateMaster_nDeleteRptTemplateDetailByTemplateID", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteRptTemplateMaster(int nTemplateID)
		{
			string sSql = DbHelper.BuildDelete("RptTemplateMaster", "nTemplateID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nTemplateID", nTemplateID));
		}

		public RptTemplateMasterDetail GetRptTemplateMasterInfo(int nRptTemplateMasterID)
		{
			string sSql = DbHelper.BuildSelectBy("RptTemplateMaster", "nRptTemplateMasterID");
			return DbHelper.SelectOne<RptTemplateMasterDetail>(sSql, CommandType.Text, DbHelper.Param("nRptTemplateMasterID", nRptTemplateMasterID));
		}

		public DataTable dtGetReportDataSet(RptTemplateDetailDetail[] RPTDetailClass, string sCustomerCondition, int nObjectId, int nProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sCustomerCondition", sCustomerCondition));
			ps.Add(DbHelper.Param("nObjectId", nObjectId));
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			foreach (RptTemplateDetailDetail item in RPTDetailClass)
				DbHelper.AddDetail(ps, item);
			return DbHelper.ExecuteTable("sp_RptTemplateMaster_dtGetReportDataSet", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
