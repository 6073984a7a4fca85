/*
 * Gives a list read, insert, update and delete for DocumentPage rows keyed by nID, with each
 * method building its SQL through DbHelper and running it in a single call.
 */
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
			string sSql = DbHelper.BuildDelete("DocumentPage", "nID");
			// Returns DbHelper.ExecuteNonQuery's result unchanged, with nID bound under the same
			// name that BuildDelete keys on.
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nID", nid));
		}

		public int nInsertDocumentPage(DocumentPageDetail page)
		{
			// nID is passed as the excluded key both when the insert text is built and when its
			// parameters are made, so columns and parameters stay in step; the int returned is the
			// query's single scalar value.
			string sSql = DbHelper.BuildInsert("DocumentPage", page, "nID");
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(page, "nID"));
		}

		public int nUpdateDocumentPage(DocumentPageDetail page)
		{
			string sSql = DbHelper.BuildUpdate("DocumentPage", page, "nID");
			// DetailParams is called with no excluded key, so nID stays among the parameters for
			// the key that BuildUpdate uses.
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(page));
		}
	}
}
