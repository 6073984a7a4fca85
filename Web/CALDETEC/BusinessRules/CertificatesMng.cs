/*
 * Wraps the certificate-type procedures and one per-house procedure. Each method fills a new
 * SqlParameter list through DbHelper.Param and DbHelper.AddDetail, runs sp_Certificates_ plus the
 * method name as a stored procedure, and returns the int from DbHelper.ExecuteNonQuery. There are
 * no fields, so nothing carries over between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Certificates between the pages and the data layer.</summary>
	public class CertificatesMng
	{

		/// <summary>
		/// Insert and update send the same two objects and differ only in which procedure runs. The
		/// caller chooses between them; no check here does.
		/// </summary>
		public int nInsertCertificateType(CertificateTypeDetail myCertificateTypeDetail, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myCertificateTypeDetail);
			DbHelper.AddDetail(ps, myOperator);
			return DbHelper.ExecuteNonQuery("sp_Certificates_nInsertCertificateType", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateCertificateType(CertificateTypeDetail myCertificateTypeDetail, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myCertificateTypeDetail);
			DbHelper.AddDetail(ps, myOperator);
			return DbHelper.ExecuteNonQuery("sp_Certificates_nUpdateCertificateType", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeleteCertificateType(int nID, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nID", nID));
			DbHelper.AddDetail(ps, myOperator);
			return DbHelper.ExecuteNonQuery("sp_Certificates_nDeleteCertificateType", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The house IDs go as one array parameter next to the certificate type, so the whole list
		/// is sent in a single call rather than one call per house.
		/// </summary>
		public int nProductCertificatesInfoByHouse(int nCertificateType, int[] myHouseIDLst, OperatorDetail nOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nCertificateType", nCertificateType));
			ps.Add(DbHelper.Param("myHouseIDLst", myHouseIDLst));
			DbHelper.AddDetail(ps, nOperator);
			return DbHelper.ExecuteNonQuery("sp_Certificates_nProductCertificatesInfoByHouse", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
