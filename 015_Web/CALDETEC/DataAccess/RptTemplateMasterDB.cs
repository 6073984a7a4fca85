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

		public RptTemplateMasterDetail[] GetRptTemplateMasterInfo(string[] p1, string[] p2, string[] p3)
		{
			string sSql = DbHelper.BuildSelect("RptTemplateMaster", p1, p2, p3);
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
			string sSql = DbHelper.BuildDelete("RptTemplateMaster", "nRptTemplateMasterID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nRptTemplateMasterID", nReturn));
		}

		public int nDeleteRptTemplateMaster(int nTemplateID)
		{
			string sSql = DbHelper.BuildDelete("RptTemplateMaster", "nRptTemplateMasterID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nRptTemplateMasterID", nTemplateID));
		}

		public RptTemplateMasterDetail GetRptTemplateMasterInfo(int p1)
		{
			string sSql = DbHelper.BuildSelectBy("RptTemplateMaster", "nRptTemplateMasterID");
			return DbHelper.SelectOne<RptTemplateMasterDetail>(sSql, CommandType.Text, DbHelper.Param("nRptTemplateMasterID", p1));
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
