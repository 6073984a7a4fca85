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
				if (!dt.Columns.Contains(sName))
					dt.Columns.Add(sName, typeof(int));
			if (!dt.Columns.Contains("Remark"))
				dt.Columns.Add("Remark", typeof(string));
			return dt;
		}

		/// <summary>The structure of the payment kinds of the rent flow file (PaymentKind/HouseRentExpense):
		/// the columns of HouseRentExpense and those the expense editor sets beside them, no rows.</summary>
		public DataTable dtGetPaymentKind()
		{
			DataTable dt = ProcessMng.dtStructureOf(typeof(HouseRentExpenseDetail), "HouseRentExpense");
			foreach (string sName in new string[] { "PaymentType", "PaymentTypeItem", "SystemOperateID" })
				dt.Columns.Add(sName, typeof(int));
			dt.Columns.Add("LateFeeRate", typeof(decimal));
			dt.Columns.Add("RateDescription", typeof(string));
			return dt;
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

		/// <summary>Saves the rent expenses of a contract as the page edited them in its flow file: a row with
		/// ModifyFlag 1 is added, one with 2 changed (added when the contract has no such expense yet), 0 left
		/// as it is; each house of the contract gets an adjust-rent event (5, which the rent history reopens on this page). Returns the rows saved.</summary>
		public int nAdjustRentExpense(int[] nHouseID, int[] nCustomerID, string strCustomerName, int nContractID, DataTable HouseRentExpense, OperatorDetail rOperatorDetail)
		{
			int nSaved = 0;
			if (HouseRentExpense != null)
				foreach (DataRow row in HouseRentExpense.Rows)
				{
					int nFlag = row.Table.Columns.Contains("ModifyFlag") && row["ModifyFlag"] != DBNull.Value ? Convert.ToInt32(row["ModifyFlag"]) : 0;
					if (nFlag != 1 && nFlag != 2)
						continue;
					HouseRentExpenseDetail expense = rExpenseOfRow(row);
					expense.nContractID = nContractID;
					int n = 0;
					if (nFlag == 2)
						n = DbHelper.ExecuteNonQuery(DbHelper.BuildUpdate("HouseRentExpense", expense, "nRentExpenseID") + " and nContractID=@nContractID",
							CommandType.Text, DbHelper.DetailParams(expense));
					if (n == 0)
						DbHelper.ExecuteScalar(DbHelper.BuildInsert("HouseRentExpense", expense, "nHouseRentExpenseID"), CommandType.Text, DbHelper.DetailParams(expense));
					nSaved++;
				}
			DbHelper.ExecuteNonQuery("update HouseRentContract set sCustomerName=@sCustomerName where nContractID=@nContractID", CommandType.Text,
				DbHelper.Param("sCustomerName", strCustomerName), DbHelper.Param("nContractID", nContractID));
			if (nHouseID != null)
				foreach (int nHouse in nHouseID)
					DbHelper.ExecuteNonQuery("insert into HouseRentEvent (nContractID, nEventType, nHouseID, nProjectID, nUserID, nOperaterID, dtOccorDate, sEventDec)"
						+ " values (@nContractID, 5, @nHouseID, @nProjectID, @nUserID, @nUserID, @dtOccorDate, @sEventDec)", CommandType.Text,
						DbHelper.Param("nContractID", nContractID), DbHelper.Param("nHouseID", nHouse),
						DbHelper.Param("nProjectID", rOperatorDetail == null ? 0 : rOperatorDetail.nProjectID),
						DbHelper.Param("nUserID", rOperatorDetail == null ? 0 : rOperatorDetail.nOperatorID),
						DbHelper.Param("dtOccorDate", DateTime.Now), DbHelper.Param("sEventDec", "调租 " + strCustomerName));
			return nSaved;
		}

		/// <summary>A rent expense from a row of the flow file, whose columns are named with or without the
		/// type prefix (RentExpenseID or nRentExpenseID).</summary>
		internal static HouseRentExpenseDetail rExpenseOfRow(DataRow row)
		{
			HouseRentExpenseDetail expense = new HouseRentExpenseDetail();
			foreach (System.Reflection.PropertyInfo p in typeof(HouseRentExpenseDetail).GetProperties())
			{
				string sColumn = row.Table.Columns.Contains(p.Name) ? p.Name : ProcessMng.sWithoutPrefix(p.Name);
				if (row.Table.Columns.Contains(sColumn) && row[sColumn] != DBNull.Value)
					p.SetValue(expense, DbHelper.ConvertTo(row[sColumn], p.PropertyType), null);
			}
			return expense;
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
