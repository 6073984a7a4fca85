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

		/// <summary>The data of a saved template: its data-area fields (area type 1) read from the object
		/// the template was designed on.</summary>
		public DataTable dtGetReportDataSet(int nTemplateID, string sCustomerCondition)
		{
			RptTemplateMasterDetail master = DbHelper.SelectOne<RptTemplateMasterDetail>(DbHelper.BuildSelectBy("RptTemplateMaster", "nTemplateID"), CommandType.Text, DbHelper.Param("nTemplateID", nTemplateID));
			if (master == null)
				return new DataTable();
			RptTemplateDetailDetail[] fields = DbHelper.ToDetails<RptTemplateDetailDetail>(DbHelper.ExecuteTable("select * from RptTemplateDetail where nTemplateID=@nTemplateID and nAreaType=1 order by nLeftPosition", CommandType.Text, DbHelper.Param("nTemplateID", nTemplateID)));
			return dtGetReportDataSet(fields, sCustomerCondition, master.nObjectID, master.nProjectID);
		}

		public int nInsertRptTemplateMaster(RptTemplateMasterDetail myMasterDetail)
		{
			string sSql = DbHelper.BuildInsert("RptTemplateMaster", myMasterDetail, "nRptTemplateMasterID");
			int nTemplateID = DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(myMasterDetail, "nRptTemplateMasterID"));
			// the pages know a template by nTemplateID (its fields, the list, the delete): the new key is that id
			DbHelper.ExecuteNonQuery("update RptTemplateMaster set nTemplateID=@nTemplateID where nRptTemplateMasterID=@nTemplateID", CommandType.Text, DbHelper.Param("nTemplateID", nTemplateID));
			return nTemplateID;
		}

		public int nUpdateRptTemplateMaster(RptTemplateMasterDetail myMasterDetail)
		{
			string sSql = DbHelper.BuildUpdate("RptTemplateMaster", myMasterDetail, "nTemplateID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(myMasterDetail));
		}

		public int nDeleteRptTemplateDetailByTemplateID(int nTemplateID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nTemplateID", nTemplateID));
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

		/// <summary>The rows of the data object nObjectId (its table or view in DataDictionaryMaster), one column per
		/// template field headed by the field's display name, filtered by the designer's condition and the project.</summary>
		public DataTable dtGetReportDataSet(RptTemplateDetailDetail[] RPTDetailClass, string sCustomerCondition, int nObjectId, int nProjectID)
		{
			string sObjectName = DbHelper.Scalar<string>("select sObjectName from DataDictionaryMaster where nObjectID=@nObjectID", CommandType.Text, DbHelper.Param("nObjectID", nObjectId));
			if (sObjectName == null || sObjectName.Trim() == "" || RPTDetailClass == null || RPTDetailClass.Length == 0)
				return new DataTable();
			string sSql = BuildReportSelect(sObjectName, RPTDetailClass, sCustomerCondition, nProjectID > 0);
			return DbHelper.ExecuteTable(sSql, CommandType.Text, DbHelper.Param("nProjectID", nProjectID));
		}

		/// <summary>select F1 as [name 1], ... from OBJECT [where CONDITION] [and nProjectID=@nProjectID]: the
		/// condition is the designer's own text (its conditions joined by "and").</summary>
		public static string BuildReportSelect(string sObjectName, RptTemplateDetailDetail[] fields, string sCondition, bool bByProject)
		{
			List<string> cols = new List<string>();
			foreach (RptTemplateDetailDetail f in fields)
			{
				if (f == null || f.sFieldName == null || f.sFieldName.Trim() == "")
					continue;
				string sTitle = f.sFieldNameCHN == null || f.sFieldNameCHN.Trim() == "" ? f.sFieldName.Trim() : f.sFieldNameCHN.Trim();
				cols.Add(f.sFieldName.Trim() + " as [" + sTitle.Replace("]", "]]") + "]");
			}
			string sSql = "select " + (cols.Count == 0 ? "*" : string.Join(",", cols.ToArray())) + " from " + sObjectName.Trim();
			List<string> where = new List<string>();
			if (sCondition != null && sCondition.Trim() != "")
				where.Add("(" + sCondition.Trim() + ")");
			if (bByProject)
				where.Add("nProjectID=@nProjectID");
			if (where.Count > 0)
				sSql += " where " + string.Join(" and ", where.ToArray());
			return sSql;
		}
	}
}
