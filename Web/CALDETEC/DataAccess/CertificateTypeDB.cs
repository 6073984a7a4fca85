/*
 * Reads CertificateType rows as a list filtered by arrays, or as one row by nCertificateTypeID,
 * with the ID bound as a parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes CertificateType on SQL Server through DbHelper.</summary>
	public class CertificateTypeDB
	{

		public CertificateTypeDetail[] GetCertificateTypeInfo(string[] sFields, string[] sFieldNames, string[] sConditions)
		{
			string sSql = DbHelper.BuildSelect("CertificateType", sFields, sFieldNames, sConditions);
			return DbHelper.Select<CertificateTypeDetail>(sSql, CommandType.Text, new SqlParameter[0]);
		}

		public CertificateTypeDetail GetCertificateTypeInfo(int nCertificateTypeID)
		{
			string sSql = DbHelper.BuildSelectBy("CertificateType", "nCertificateTypeID");
			return DbHelper.SelectOne<CertificateTypeDetail>(sSql, CommandType.Text, DbHelper.Param("nCertificateTypeID", nCertificateTypeID));
		}
	}
}
