using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes DocumentPage on SQL Server through DbHelper.</summary>
	public class DocumentPageDB
	{

		public DocumentPageDetail[] GetDocumentPageInfo(string sFields, string sFieldName, string sCondition)
		{
			string sSql = DbHelper.BuildSelect("DocumentPage", sFields, sFieldName, sCondition);
			return DbHelper.Select<DocumentPageDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public int nDeleteDocumentPage(int nid)
		{
			string sSql = DbHelper.BuildDelete("DocumentPage", "nDocumentPageID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nDocumentPageID", nid));
		}

		public int nInsertDocumentPage(DocumentPageDetail page)
		{
			string sSql = DbHelper.BuildInsert("DocumentPage", page, "nDocumentPageID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(page, "nDocumentPageID"));
		}

		public int nUpdateDocumentPage(DocumentPageDetail page)
		{
			string sSql = DbHelper.BuildUpdate("DocumentPage", page, "nDocumentPageID");
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(page));
		}
	}
}
