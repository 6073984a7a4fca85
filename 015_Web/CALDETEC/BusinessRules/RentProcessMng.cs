using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of RentProcess between the pages and the data layer.</summary>
	public class RentProcessMng
	{

		public DataTable dtAddModifyColumnForTable(DataTable dtExpense)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("dtExpense", dtExpense));
			return DbHelper.ExecuteTable("sp_RentProcess_dtAddModifyColumnForTable", CommandType.StoredProcedure, ps.ToArray());
		}

		public DataTable dtGetRentProcesses()
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			return DbHelper.ExecuteTable("sp_RentProcess_dtGetRentProcesses", CommandType.StoredProcedure, ps.ToArray());
		}

		public DataTable dtGetPaymentKind()
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			return DbHelper.ExecuteTable("sp_RentProcess_dtGetPaymentKind", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nGetRentPaymentSystemOperate(int nExpenseProjectID)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nExpenseProjectID", nExpenseProjectID));
			return DbHelper.Scalar<int>("sp_RentProcess_nGetRentPaymentSystemOperate", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nRentBackHouse(int[] arrHouseID, int[] arrCustomerID, string sCustomerName, int nContractID, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("arrHouseID", arrHouseID));
			ps.Add(DbHelper.Param("arrCustomerID", arrCustomerID));
			ps.Add(DbHelper.Param("sCustomerName", sCustomerName));
			ps.Add(DbHelper.Param("nContractID", nContractID));
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_RentProcess_nRentBackHouse", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nAdjustRentExpense(int[] nHouseID, int[] nCustomerID, string strCustomerName, int nContractID, DataTable HouseRentExpense, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nHouseID", nHouseID));
			ps.Add(DbHelper.Param("nCustomerID", nCustomerID));
			ps.Add(DbHelper.Param("strCustomerName", strCustomerName));
			ps.Add(DbHelper.Param("nContractID", nContractID));
			ps.Add(DbHelper.Param("HouseRentExpense", HouseRentExpense));
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_RentProcess_nAdjustRentExpense", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nRentDerateExpense(HouseRentProcessDetail rDetail, OperatorDetail rOperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rDetail);
			DbHelper.AddDetail(ps, rOperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_RentProcess_nRentDerateExpense", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
