using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Project between the pages and the data layer.</summary>
	public class ProjectMng
	{

		public void ChangeProjectToXml(string sApplicationPath, object nCompanyID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sApplicationPath", sApplicationPath));
			ps.Add(DbHelper.Param("nCompanyID", nCompanyID));
			DbHelper.ExecuteNonQuery("sp_Project_ChangeProjectToXml", CommandType.StoredProcedure, ps.ToArray());
		}

		public void vUpdateAuthorizationProjectNum(int nLianceseProject)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nLianceseProject", nLianceseProject));
			DbHelper.ExecuteNonQuery("sp_Project_vUpdateAuthorizationProjectNum", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nBatchDataInput(string sProductIDSerial, int nProductType, int nFieldNameID, string sInputData, OperatorDetail detail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sProductIDSerial", sProductIDSerial));
			ps.Add(DbHelper.Param("nProductType", nProductType));
			ps.Add(DbHelper.Param("nFieldNameID", nFieldNameID));
			ps.Add(DbHelper.Param("sInputData", sInputData));
			DbHelper.AddDetail(ps, detail);
			return DbHelper.ExecuteNonQuery("sp_Project_nBatchDataInput", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nBatchDeleteProduct(string sHouseIDSerial, int nProductType, int nPreType, ref int nReturnResult, OperatorDetail optDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("sHouseIDSerial", sHouseIDSerial));
			ps.Add(DbHelper.Param("nProductType", nProductType));
			ps.Add(DbHelper.Param("nPreType", nPreType));
			SqlParameter pnReturnResult = DbHelper.Param("nReturnResult", nReturnResult);
			pnReturnResult.Direction = ParameterDirection.InputOutput;
			ps.Add(pnReturnResult);
			DbHelper.AddDetail(ps, optDetail);
			int result = DbHelper.ExecuteNonQuery("sp_Project_nBatchDeleteProduct", CommandType.StoredProcedure, ps.ToArray());
			nReturnResult = (int)DbHelper.ConvertTo(pnReturnResult.Value, typeof(int));
			return result;
		}

		public int nInsertProject(RealtyProjectsDetail objInfo, OperatorDetail OperatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objInfo);
			DbHelper.AddDetail(ps, OperatorInfo);
			return DbHelper.ExecuteNonQuery("sp_Project_nInsertProject", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateProject(RealtyProjectsDetail objInfo, OperatorDetail OperatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objInfo);
			DbHelper.AddDetail(ps, OperatorInfo);
			return DbHelper.ExecuteNonQuery("sp_Project_nUpdateProject", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nDeletProject(int nProjectID, OperatorDetail OperatorInfo)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nProjectID", nProjectID));
			DbHelper.AddDetail(ps, OperatorInfo);
			return DbHelper.ExecuteNonQuery("sp_Project_nDeletProject", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
