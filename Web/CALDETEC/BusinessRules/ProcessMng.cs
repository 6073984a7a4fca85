/*
 * Drives a house's sale process mostly through one stored procedure per call: product locks, sale
 * and contract steps, returns, renames, discounts, changes, area margins and payment templates.
 * Beside these calls it computes area compensation money locally. It also builds DataTables with
 * prefix-free column names and a ModifyFlag column: dtGetProcesses uses dtStructureOf, which
 * relies on dtAddModifyColumnForTable and sWithoutPrefix. The instance holds no state, so a new
 * ProcessMng can be made for each call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using CALDETEC.Common.Data;

using CALDETEC.DataAccess;

namespace CALDETEC.BusinessRules
{
	/// <summary>The rules of Process between the pages and the data layer.</summary>
	public class ProcessMng
	{

		/// <summary>
		/// Lock and unlock send only the ProductLockDetail, with no separate operator detail,
		/// unlike the other calls here.
		/// </summary>
		public int nLockProduct(ProductLockDetail oDMO)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, oDMO);
			return DbHelper.ExecuteNonQuery("sp_Process_nLockProduct", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUnLockProduct(ProductLockDetail DProductLock)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, DProductLock);
			return DbHelper.ExecuteNonQuery("sp_Process_nUnLockProduct", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nUpdateSalesProcess(ProcessEntryDetail Process, OperatorDetail DOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, Process);
			DbHelper.AddDetail(ps, DOperator);
			return DbHelper.ExecuteNonQuery("sp_Process_nUpdateSalesProcess", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nSpecialCancel(int nHouseID, int nContractID, OperatorDetail oDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nHouseID", nHouseID));
			ps.Add(DbHelper.Param("nContractID", nContractID));
			DbHelper.AddDetail(ps, oDetail);
			return DbHelper.ExecuteNonQuery("sp_Process_nSpecialCancel", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nLogoutSignContract(int ProcessID, OperatorDetail DOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ProcessID", ProcessID));
			DbHelper.AddDetail(ps, DOperator);
			return DbHelper.ExecuteNonQuery("sp_Process_nLogoutSignContract", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>The money of an area difference (measured less sold area) at the sale unit price: within 3% of
		/// the sold area at the price; of a larger area the buyer pays no more than the 3%, of a smaller one the
		/// part beyond the 3% comes back twice.</summary>
		public decimal dlComputeCompensatoryMoney(decimal SaleArea, decimal SaleUnitPrice, decimal dlMarginArea)
		{
			// The 3% limit is taken from the absolute sold area, so a negative SaleArea gives the
			// same limit as its positive value; SaleArea 100 gives dlLimit 3.
			decimal dlLimit = Math.Abs(SaleArea) * 0.03m;
			// A zero sold area skips the limit, and any margin is paid at the full price. With
			// price 1000 and SaleArea 100, margin 2 lies within 3, so the result is 2000.
			if (SaleArea == 0 || Math.Abs(dlMarginArea) <= dlLimit)
				return Math.Round(dlMarginArea * SaleUnitPrice, 2);
			// A margin above the limit is capped: margin 5 pays 3 × 1000 = 3000.
			if (dlMarginArea > 0)
				return Math.Round(dlLimit * SaleUnitPrice, 2);
			// Below the negative limit, the first 3 counts once and the rest counts twice. Margin
			// -5 gives -3 + 2 × (-5 + 3) = -7, so -7000 at price 1000. At exactly -3 both branches
			// give -3000. Math.Round without a mode rounds halves to even.
			return Math.Round((-dlLimit + 2 * (dlMarginArea + dlLimit)) * SaleUnitPrice, 2);
		}

		/// <summary>The rows of a table as the flow files keep them: each column named without its type
		/// prefix (nProcessID -> ProcessID, dlMoneyToPay -> MoneyToPay) and a ModifyFlag column, 0 for the
		/// rows as read (the pages set 1 for a new row, 2 for a changed one).</summary>
		public DataTable dtAddModifyColumnForTable(DataTable dtbl)
		{
			// A null table is returned as null rather than raising.
			if (dtbl == null)
				return null;
			// Renaming a column changes only its name, not the Columns collection, so it is
			// allowed inside this loop. A name is left alone when its stripped form already
			// exists, so a table holding both nProcessID and ProcessID keeps both unchanged.
			foreach (DataColumn col in dtbl.Columns)
			{
				string sName = sWithoutPrefix(col.ColumnName);
				if (sName != col.ColumnName && !dtbl.Columns.Contains(sName))
					col.ColumnName = sName;
			}
			// DefaultValue is set after the column is added, so rows already in the table hold
			// DBNull there until the loop below sets 0. An existing ModifyFlag column is reused as
			// it is.
			if (!dtbl.Columns.Contains("ModifyFlag"))
				dtbl.Columns.Add("ModifyFlag", typeof(int)).DefaultValue = 0;
			// Only null flags become 0, so flags already set to 1 or 2 survive a second call on
			// the same table.
			foreach (DataRow row in dtbl.Rows)
				if (row["ModifyFlag"] == DBNull.Value)
					row["ModifyFlag"] = 0;
			// The caller's table itself is altered and returned, not a copy.
			return dtbl;
		}

		/// <summary>The name of a column without its lower-case type prefix (n, s, dl, dt, ...).</summary>
		internal static string sWithoutPrefix(string sName)
		{
			// Counts the leading lower-case letters and strips them only when there is at least
			// one and an upper-case letter follows. nProcessID gives ProcessID and dlMoneyToPay
			// gives MoneyToPay. ModifyFlag, an all-lower-case name such as status, and an empty
			// name stay unchanged.
			int i = 0;
			while (i < sName.Length && char.IsLower(sName[i]))
				i++;
			return i > 0 && i < sName.Length && char.IsUpper(sName[i]) ? sName.Substring(i) : sName;
		}

		/// <summary>An empty table named sTableName with one column per member of a detail class, as
		/// dtAddModifyColumnForTable names them.</summary>
		internal static DataTable dtStructureOf(Type detailType, string sTableName)
		{
			DataTable dt = new DataTable(sTableName);
			// A fresh instance is made only to read member names, and the values are ignored;
			// Activator.CreateInstance needs a parameterless constructor on detailType.
			foreach (KeyValuePair<string, object> kv in DbHelper.DetailValues(Activator.CreateInstance(detailType)))
			{
				// Each key is looked up first as a property, then as a field, and must name one of
				// the two.
				System.Reflection.PropertyInfo p = detailType.GetProperty(kv.Key);
				Type t = p != null ? p.PropertyType : detailType.GetField(kv.Key).FieldType;
				// Nullable member types are unwrapped (int? becomes int) because DataColumn does
				// not accept Nullable<T> as its DataType.
				dt.Columns.Add(kv.Key, Nullable.GetUnderlyingType(t) ?? t);
			}
			// Passing the empty table through dtAddModifyColumnForTable strips the prefixes and
			// adds ModifyFlag; with no rows, its flag loop does nothing.
			return new ProcessMng().dtAddModifyColumnForTable(dt);
		}

		public int nHouseBack(int nContractID, HouseEventsDetail rHouseEvents, OperatorDetail rOperationDetail, HouseBacksDetail rHouseBackDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("nContractID", nContractID));
			DbHelper.AddDetail(ps, rHouseEvents);
			DbHelper.AddDetail(ps, rOperationDetail);
			DbHelper.AddDetail(ps, rHouseBackDetail);
			return DbHelper.ExecuteNonQuery("sp_Process_nHouseBack", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nAreaMargins(AreaMarginsDetail newMyAreaMargin, OperatorDetail myOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, newMyAreaMargin);
			DbHelper.AddDetail(ps, myOperator);
			return DbHelper.ExecuteNonQuery("sp_Process_nAreaMargins", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nSaveSaleProcesses(int ContractID, OperatorDetail tOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ContractID", ContractID));
			DbHelper.AddDetail(ps, tOperator);
			return DbHelper.ExecuteNonQuery("sp_Process_nSaveSaleProcesses", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nAdjustContractValid(int ContractID, int nOldContractID, OperatorDetail tOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ContractID", ContractID));
			ps.Add(DbHelper.Param("nOldContractID", nOldContractID));
			DbHelper.AddDetail(ps, tOperator);
			return DbHelper.ExecuteNonQuery("sp_Process_nAdjustContractValid", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nHouseSale(HouseEventsDetail detail, OperatorDetail tOperator)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, detail);
			DbHelper.AddDetail(ps, tOperator);
			return DbHelper.ExecuteNonQuery("sp_Process_nHouseSale", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>The structure of the sale processes of the contract flow file (Subscribe/HouseSaleProcesses):
		/// the columns of ProcessEntry, no rows.</summary>
		public DataTable dtGetProcesses()
		{
			return dtStructureOf(typeof(ProcessEntryDetail), "SaleProcesses");
		}

		/// <summary>
		/// Sends no operator detail; nDays is passed as given, so zero or a negative value reaches
		/// the procedure unchanged.
		/// </summary>
		public int nAdjustTemplateProcessFinishTime(int ProcessID, int nDays)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			ps.Add(DbHelper.Param("ProcessID", ProcessID));
			ps.Add(DbHelper.Param("nDays", nDays));
			return DbHelper.ExecuteNonQuery("sp_Process_nAdjustTemplateProcessFinishTime", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// The procedure's result is read back through DbHelper.Scalar&lt;decimal&gt;; Today and
		/// nPercent are sent unchanged.
		/// </summary>
		public decimal nCreateProcessTemplate(ProcessAmountDetail rProcessAmountDetail, int nContractID, DateTime Today, decimal nPercent)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rProcessAmountDetail);
			ps.Add(DbHelper.Param("nContractID", nContractID));
			ps.Add(DbHelper.Param("Today", Today));
			ps.Add(DbHelper.Param("nPercent", nPercent));
			return DbHelper.Scalar<decimal>("sp_Process_nCreateProcessTemplate", CommandType.StoredProcedure, ps.ToArray());
		}

		/// <summary>
		/// Sends only the amount detail and nPercent, and returns the procedure's scalar result as
		/// a decimal.
		/// </summary>
		public decimal dlGetMortgageMony(ProcessAmountDetail rProcessAmountDetail, decimal nPercent)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, rProcessAmountDetail);
			ps.Add(DbHelper.Param("nPercent", nPercent));
			return DbHelper.Scalar<decimal>("sp_Process_dlGetMortgageMony", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nChangeHouseRename(HouseRenamesDetail vHouseRenames, int nHistoryStatus, OperatorDetail vOperator, HouseEventsDetail vHouseEvents)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, vHouseRenames);
			ps.Add(DbHelper.Param("nHistoryStatus", nHistoryStatus));
			DbHelper.AddDetail(ps, vOperator);
			DbHelper.AddDetail(ps, vHouseEvents);
			return DbHelper.ExecuteNonQuery("sp_Process_nChangeHouseRename", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nChangeHouseDiscount(HouseDiscountsDetail objHouseDiscount, OperatorDetail objOperator, HouseEventsDetail objEvent)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, objHouseDiscount);
			DbHelper.AddDetail(ps, objOperator);
			DbHelper.AddDetail(ps, objEvent);
			return DbHelper.ExecuteNonQuery("sp_Process_nChangeHouseDiscount", CommandType.StoredProcedure, ps.ToArray());
		}

		public int nHouseChange(HouseEventsDetail HouseEventDetail, HouseChangesDetail HouseChangeDetailF, OperatorDetail OperatorDetail)
		{
			List<SqlParameter> ps = new List<SqlParameter>();
			DbHelper.AddDetail(ps, HouseEventDetail);
			DbHelper.AddDetail(ps, HouseChangeDetailF);
			DbHelper.AddDetail(ps, OperatorDetail);
			return DbHelper.ExecuteNonQuery("sp_Process_nHouseChange", CommandType.StoredProcedure, ps.ToArray());
		}
	}
}
