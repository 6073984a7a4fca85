/*
 * Reads and maintains DocumentType rows whose key column is nDocumentType. Every keyed method
 * binds its id under that name, even though the C# arguments are called nDocumentTypeID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes DocumentType on SQL Server through DbHelper.</summary>
	public class DocumentTypeDB
	{

		public DocumentTypeDetail[] GetDocumentTypeInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("DocumentType", sFields, sFieldNames, sConditions);
			// Runs with no parameters, so the three arrays carry the whole filter.
			return DbHelper.Select<DocumentTypeDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public int nDeleteDocumentType(int nDocumentTypeID)
		{
			string sSql = DbHelper.BuildDelete("DocumentType", "nDocumentType");
			// The delete text and the parameter both use nDocumentType; renaming one without the
			// other leaves the parameter unmatched.
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.Param("nDocumentType", nDocumentTypeID));
		}

		public int nInsertDocumentType(DocumentTypeDetail objDTDetail)
		{
			string sSql = DbHelper.BuildInsert("DocumentType", objDTDetail, "nDocumentType");
			// The insert leaves nDocumentType out of its columns and parameters and returns the
			// query's single int value.
			return DbHelper.Scalar<int>(sSql, CommandType.Text, DbHelper.DetailParams(objDTDetail, "nDocumentType"));
		}

		public int nUpdateDocumentType(DocumentTypeDetail objDTDetail)
		{
			string sSql = DbHelper.BuildUpdate("DocumentType", objDTDetail, "nDocumentType");
			// All detail properties are bound, including the nDocumentType key that BuildUpdate
			// uses.
			return DbHelper.ExecuteNonQuery(sSql, CommandType.Text, DbHelper.DetailParams(objDTDetail));
		}

		public DocumentTypeDetail GetDocumentTypeInfo(int nDocumentTypeID)
		{
			string sSql = DbHelper.BuildSelectBy("DocumentType", "nDocumentType");
			// The id passed in is bound as nDocumentType, matching the column given to
			// BuildSelectBy.
			return DbHelper.SelectOne<DocumentTypeDetail>(sSql, CommandType.Text, DbHelper.Param("nDocumentType", nDocumentTypeID));
		}
	}
}
