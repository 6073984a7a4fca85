using System;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using Xunit;

namespace CALDETEC.Tests
{
	public class ReportsTests
	{
		[Fact]
		public void CustomReportSelectsTheTemplateFieldsUnderTheirTitlesWithTheDesignersCondition()
		{
			// CustomDesignPerview passes the data-area fields and the designer's condition with its leading "and" cut off
			var fields = new[]
			{
				new RptTemplateDetailDetail { sFieldName = "sName", sFieldNameCHN = "姓名" },
				new RptTemplateDetailDetail { sFieldName = "dlTotalPrices", sFieldNameCHN = "" },
				new RptTemplateDetailDetail { sFieldName = " " },
			};
			Assert.Equal("select sName as [姓名],dlTotalPrices as [dlTotalPrices] from vCustomers where (dlTotalPrices > 100  and sName = 'x') and nProjectID=@nProjectID",
				RptTemplateMasterDB.BuildReportSelect("vCustomers", fields, " dlTotalPrices > 100  and sName = 'x'  ", true));
			// no condition and no project: the plain select
			Assert.Equal("select sName as [姓名],dlTotalPrices as [dlTotalPrices] from vCustomers",
				RptTemplateMasterDB.BuildReportSelect("vCustomers", fields, "", false));
		}
	}
}
