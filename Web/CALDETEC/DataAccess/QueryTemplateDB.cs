/*
 * Reads one query template by ID with a generated select, and saves a template together with its
 * list through a stored procedure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes QueryTemplate on SQL Server through DbHelper.</summary>
	public class QueryTemplateDB
	{

		public QueryTemplateDetail GetQueryTemplateInfo(int nTemplateID)
		{
			// BuildSelectBy is given the key column, and the nTemplateID parameter on the next
			// line supplies its value.
			string sSql = DbHelper.BuildSelectBy("QueryTemplate", "nTemplateID");
			return DbHelper.SelectOne<QueryTemplateDetail>(sSql, CommandType.Text, DbHelper.Param("nTemplateID", nTemplateID));
		}

		/// <summary>
		/// Sends the template's fields plus TempList to the procedure and returns the int that
		/// DbHelper.ExecuteNonQuery gives back.
		/// </summary>
		public int nInsertQueryTemplate(QueryTemplateDetail QueryTemplate, string TempList)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, QueryTemplate);
			ps.Add(DbHelper.Param("TempList", TempList));
			return DbHelper.ExecuteNonQuery("sp_QueryTemplate_nInsertQueryTemplate", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
