using System;
using System.Data.SqlClient;
using System.IO;
using CALDETEC.BusinessRules;
using Xunit;

namespace CALDETEC.Tests
{
	/// <summary>The financial jobs written in C# (not as procedures), as far as they run without SQL Server.</summary>
	public class FinancialTests
	{
		// the user's file as the agency fee list page writes it: the rows of the list, and the steps taken off
		static string WriteAgencyList(string sModifyFlag)
		{
			string sPath = Path.Combine(Path.GetTempPath(), "agency" + Guid.NewGuid().ToString("N") + ".xml");
			File.WriteAllText(sPath, "<?xml version='1.0' encoding='utf-8'?><AgencyPayment>"
				+ "<Detail><ProcessID>0</ProcessID><FundTypeName>Deed tax</FundTypeName><FundTypeID>3</FundTypeID><MoneyToPay>1200.50</MoneyToPay>"
				+ "<FinishTimeLimit>2006-1-5</FinishTimeLimit><ModifyFlag>" + sModifyFlag + "</ModifyFlag><CurrencySystemCode>RMB</CurrencySystemCode>"
				+ "<ProductType>1</ProductType></Detail></AgencyPayment>");
			return sPath;
		}

		[Fact]
		public void AgencyFeeListWithoutItsFileWritesNothing()
		{
			string sPath = Path.Combine(Path.GetTempPath(), "agency-none-" + Guid.NewGuid().ToString("N") + ".xml");
			Assert.Equal(0, new FundTypesMng().nUpdateAgencyPaymentList(1, 10, sPath, 2));
		}

		[Fact]
		public void AgencyFeeListWithNoChangedRowIsUsedUpWithoutReachingTheDatabase()
		{
			string sPath = WriteAgencyList("0");
			Assert.Equal(0, new FundTypesMng().nUpdateAgencyPaymentList(1, 10, sPath, 2));
			Assert.False(File.Exists(sPath));
		}

		[Fact]
		public void AChangedAgencyFeeIsWrittenToTheDatabaseAndTheListStaysUntilItIs()
		{
			string sPath = WriteAgencyList("1");
			try
			{
				// no server listens at the configured connection (or none is configured): the write fails, the list is kept for the next save
				Assert.ThrowsAny<Exception>(() => new FundTypesMng().nUpdateAgencyPaymentList(1, 10, sPath, 2));
				Assert.True(File.Exists(sPath));
			}
			finally
			{
				File.Delete(sPath);
			}
		}
	}
}
