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

		/// <summary>The rent expenses as the rent flow file keeps them (see ProcessMng).</summary>
		public DataTable dtAddModifyColumnForTable(DataTable dtExpense)
		{
			return new ProcessMng().dtAddModifyColumnForTable(dtExpense);
		}

		/// <summary>The structure of the rent processes of the rent flow file (RentProcesses/HouseRentProcess):
		/// the columns of HouseRentProcess and those the process editor sets beside them, no rows.</summary>
		public DataTable dtGetRentProcesses()
		{
			DataTable dt = ProcessMng.dtStructureOf(typeof(HouseRentProcessDetail), "HouseRentProcess");
			foreach (string sName in new string[] { "ProjectID", "ExpenseProjectID", "FundTypeID", "ProductType", "UserID", "ProcessOrder" })
				dt.Columns.Add(sName, typeof(int));
			dt.Columns.Add("Remark", typeof(string));
			return dt;
		}

		/// <summary>The structure of the payment kinds of the rent flow file (PaymentKind/HouseRentExpense):
		/// the columns of HouseRentExpense, no rows.</summary>
		public DataTable dtGetPaymentKind()
		{
			return ProcessMng.dtStructureOf(typeof(HouseRentExpenseDetail), "HouseRentExpense");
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
