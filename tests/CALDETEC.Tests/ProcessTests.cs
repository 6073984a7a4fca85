using System;
using System.Data;
using System.IO;
using CALDETEC.BusinessRules;
using CALDETEC.Common.Data;
using Xunit;

namespace CALDETEC.Tests
{
	public class ProcessTests
	{
		[Fact]
		public void ContractProcessesGoThroughTheFlowFileUnderTheirPlainNames()
		{
			// Contractscribe: the contract's ProcessEntry rows are marked and written to the user's file, and
			// BindProcess reads the file back into the structure dtGetProcesses gives
			DataTable rows = new DataTable();
			rows.Columns.Add("nProcessEntryID", typeof(int));
			rows.Columns.Add("nProcessID", typeof(int));
			rows.Columns.Add("sItemName", typeof(string));
			rows.Columns.Add("dtFinishTimeLimit", typeof(DateTime));
			rows.Columns.Add("dlMoneyToPay", typeof(decimal));
			rows.Rows.Add(1, 7, "签约", new DateTime(2026, 3, 1), 1000m);
			rows.Rows.Add(2, 8, "首付", new DateTime(2026, 2, 1), 500m);
			rows.TableName = "SaleProcesses";

			ProcessMng mng = new ProcessMng();
			DataTable marked = mng.dtAddModifyColumnForTable(rows);
			Assert.Equal(8, (int)marked.Select("", "FinishTimeLimit")[0]["ProcessID"]);
			Assert.Equal(0, (int)marked.Rows[0]["ModifyFlag"]);

			DataSet written = new DataSet("Subscribe");
			written.Tables.Add(marked);
			StringWriter xml = new StringWriter();
			written.WriteXml(xml);

			DataSet read = new DataSet("Subscribe");
			read.Tables.Add(mng.dtGetProcesses());
			read.ReadXml(new StringReader(xml.ToString()));
			DataRow first = read.Tables["SaleProcesses"].Select("ProcessID = 7")[0];
			Assert.Equal("签约", first["ItemName"]);
			Assert.Equal(1000m, first["MoneyToPay"]);
			Assert.Equal(0, first["ModifyFlag"]);
		}

		[Fact]
		public void RentFlowFileTablesHoldWhatTheEditorsSet()
		{
			// TempProcessDetail and RentAdjustExpense add rows with these columns to the tables RentProcessMng gives
			RentProcessMng mng = new RentProcessMng();
			DataTable processes = mng.dtGetRentProcesses();
			Assert.Equal("HouseRentProcess", processes.TableName);
			DataRow p = processes.NewRow();
			foreach (string s in new[] { "RentProcessID", "ProjectID", "ContractID", "SystemOperateID", "ExpenseProjectID", "FundTypeID", "CompleteStatus", "ProductType", "UserID", "ProcessOrder", "PrefixProcess", "ModifyFlag" })
				p[s] = 2;
			p["LateDeratePay"] = 1.5m;
			p["Remark"] = "r";
			processes.Rows.Add(p);

			DataTable expenses = mng.dtGetPaymentKind();
			Assert.Equal("HouseRentExpense", expenses.TableName);
			DataRow e = expenses.NewRow();
			foreach (string s in new[] { "RentExpenseID", "ContractID", "ExpenseProjectID", "PaymentModeID", "ExchangeRateType", "ParentProjectID", "UserID", "PaymentType", "PaymentTypeItem", "SystemOperateID", "ModifyFlag" })
				e[s] = 1;
			e["RateDescription"] = "合同汇率";
			e["LateFeeRate"] = 0m;
			e["PaymentDate"] = DateTime.Today;
			expenses.Rows.Add(e);
			Assert.Single(expenses.Select("PaymentModeID = 1 and ModifyFlag = 1"));
		}

		[Fact]
		public void AreaDifferenceIsPaidWithinThreePercentAndRefundedTwiceBeyond()
		{
			ProcessMng mng = new ProcessMng();
			// 100 sold, 2 more measured: within 3%, at the price
			Assert.Equal(2000m, mng.dlComputeCompensatoryMoney(100m, 1000m, 2m));
			// 5 more: the buyer pays for 3 only
			Assert.Equal(3000m, mng.dlComputeCompensatoryMoney(100m, 1000m, 5m));
			// 5 less: 3 refunded at the price, the 2 beyond twice
			Assert.Equal(-7000m, mng.dlComputeCompensatoryMoney(100m, 1000m, -5m));
		}

		[Fact]
		public void RentSaveControlsReportAFailedSave()
		{
			// PreConcert / EntrustManage show their failure message on a negative result; no server listens here
			Assert.Equal(-1, new SavePreConcertContract().PreConcertSaveControl("none.xml", new HouseRentContractDetail(), new HouseRentEventDetail(),
				1, "PreConcert", "3", "none.xml", "none.xml", 93, new HouseRentLogDetail()));
			Assert.Equal(-1, new SaveEntrust().PreConcertSaveControl("none.xml", new ConsignContractDetail(), new HouseRentEventDetail(), 1, "PreConcert", "3", 95));
		}
	}
}
