/*
 * Reads certificate data through two stored procedures that take a product detail plus a type
 * code, and reads one Certificates row by key. The procedures return different shapes:
 * CertificateProductDetail for houses and CertificatesDetail for certificates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

namespace CALDETEC.DataAccess
{
	/// <summary>Reads and writes Certificates on SQL Server through DbHelper.</summary>
	public class CertificatesDB
	{

		public CertificateProductDetail[] rGetHouseInfo(ProductBaseDetail myHouse, int nCertificateType)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			// The house detail's values go in first and the type code follows; the code is named
			// nCertificateType here but nCertificateTypeID in the next method, and each name must
			// match its own procedure.
			DbHelper.AddDetail(ps, myHouse);
			ps.Add(DbHelper.Param("nCertificateType", nCertificateType));
			return DbHelper.Select<CertificateProductDetail>("sp_Certificates_rGetHouseInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public CertificatesDetail[] rGetCertificatesInfo(ProductBaseDetail myDetail, int nCertificateTypeID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, myDetail);
			ps.Add(DbHelper.Param("nCertificateTypeID", nCertificateTypeID));
			return DbHelper.Select<CertificatesDetail>("sp_Certificates_rGetCertificatesInfo", CommandType.StoredProcedure, ps.ToArray());
		}

		public CertificatesDetail GetCertificatesInfo(int nCertificateID)
		{
			string sSql = DbHelper.BuildSelectBy("Certificates", "nCertificateID");
			// A plain key lookup on the table, bypassing both procedures.
			return DbHelper.SelectOne<CertificatesDetail>(sSql, CommandType.Text, DbHelper.Param("nCertificateID", nCertificateID));
		}
	}
}
