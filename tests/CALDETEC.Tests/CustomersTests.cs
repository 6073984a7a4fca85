/*
 * Tests of customer queries. One drives CustomerQuery as a fresh user who has no saved template;
 * the others call CustomersDB's builders directly. sCustomerWhere pairs a field array with a
 * condition array into a where clause and folds a role into the operator check. BuildTemplateQuery
 * turns saved template items into parameterised SQL and fills the given parameter list.
 * TemplateCustomer maps the same items back onto a CustomersDetail.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using Xunit;

namespace CALDETEC.Tests
{
	[Collection("site")]
	public class CustomersTests
	{
		readonly CaldetecSite site;
		public CustomersTests(CaldetecSite site) { this.site = site; }

		[Fact]
		public void A_user_without_a_query_template_finds_his_customers_by_the_customer_query()
		{
			// the query shows no dates for his empty template, so it sets none
			string code = "q" + site.Run, name = "无模板客户" + site.Run;
			site.AddSalesman(code, "查询员" + site.Run, "系统管理员");
			Browser b = site.Login(code, "pw");
			site.AddCustomer(b, name, "137" + site.Run);
			b.Get("CALDETEC/Web/PublicPage/CustomerQuery.aspx");
			b.Post(new Dictionary<string, string> { { "chkBaseInfo", "on" }, { "ddlEntityType", "1" } }, "btnOK");
			// The new customer is found in the result grid as a whole cell.
			Assert.Contains(b.Grid("dgdCustomerInfo"), r => r.Contains(name));
		}

		[Fact]
		public void CustomerListConditionTurnsTheRoleIntoAProjectWideView()
		{
			// OpportunityO2C / SendMessageS2C: nRoleID is no column; a project-wide role lifts nOperatorID
			string sWhere = CustomersDB.sCustomerWhere(
				new[] { "nRoleID", "sName", "nProjectID", "nOperatorID" },
				new[] { " = 4", "like '%Li%'", "=2", " = 9" });
			// The arrays pair by index. Each condition is trimmed and follows its field after one
			// space, so "=2" gives "nProjectID =2" and " = 9" gives "nOperatorID = 9". nRoleID is
			// taken out of the list and becomes an exists test on Roles that is or-ed with the
			// operator condition.
			Assert.Equal("sName like '%Li%' and nProjectID =2 and (nOperatorID = 9 or exists (select 1 from Roles where nRoleID = 4 and nSystemRole = 4))", sWhere);

			// without an operator condition the role adds nothing
			Assert.Equal("nProjectID =2", CustomersDB.sCustomerWhere(new[] { "nProjectID", "nRoleID" }, new[] { "=2", "=4" }));
		}

		[Fact]
		public void QueryTemplateItemsBecomeConditionsWithParameters()
		{
			// CustomerQuery saves "view^field^value^operator" items; STCustomerAttemper adds a contact date
			var items = new[]
			{
				new QueryTemplateItemDetail { sViewName = "vw_Customers_GetInfo", sFieldName = "MarriageID", sFieldValue = "3", sOperator = "=" },
				new QueryTemplateItemDetail { sViewName = "vw_customers_getinfo", sFieldName = "WorkshopName", sFieldValue = "Bank", sOperator = "like" },
				new QueryTemplateItemDetail { sViewName = "CustomerOpportunityPhase", sFieldName = "subjectiverate", sFieldValue = "0.5", sOperator = ">=" },
				new QueryTemplateItemDetail { sViewName = "vw_CustomerEvents_ForQuery", sFieldName = "EventTypeID", sFieldValue = "2", sOperator = "=" },
				new QueryTemplateItemDetail { sViewName = "vw_FamilyStructure", sFieldName = "FamilyStructureID", sFieldValue = "7", sOperator = "=" },
				// an unknown field or operator adds no condition
				new QueryTemplateItemDetail { sViewName = "vw_Customers_GetInfo", sFieldName = "NoSuchField", sFieldValue = "1", sOperator = "=" },
				new QueryTemplateItemDetail { sViewName = "vw_Customers_GetInfo", sFieldName = "MarriageID", sFieldValue = "1", sOperator = "; drop" },
			};
			var ps = new List<SqlParameter>();
			// 5, 9 and 4 fill @nProjectID, @nUserID and @nRoleID, and the date fills
			// @dtContactDate. These four take the first parameter numbers, so the item parameters
			// start at @p4.
			string sSql = CustomersDB.BuildTemplateQuery(items, 5, 9, 4, new DateTime(2026, 1, 1), ps);

			Assert.StartsWith("select c.* from Customers c where c.nProjectID = @nProjectID and c.nAvailableStatus <> 0"
				+ " and (c.nOperatorID = @nUserID or exists (select 1 from Roles r where r.nRoleID = @nRoleID and r.nSystemRole = 4))"
				+ " and c.dtContactDate >= @dtContactDate", sSql);
			// View and field names match without regard to case, and the column gets its prefix:
			// MarriageID becomes c.nMarriageID and subjectiverate becomes o.dlSubjectiveRate.
			Assert.Contains(" and c.nMarriageID = @p4", sSql);
			// like wraps the value in % inside the parameter, not in the SQL text.
			Assert.Contains(" and c.sWorkshopName like @p5", sSql);
			// Items on other views become exists tests tied to the customer through nCustomerID.
			Assert.Contains("o.nCustomerID = c.nCustomerID and o.dlSubjectiveRate >= @p6)", sSql);
			Assert.Contains("e.nCustomerID = c.nCustomerID and e.nEventTypeID = @p7)", sSql);
			Assert.Contains("f.nCustomerID = c.nCustomerID and f.nFamilyStructureID = @p8)", sSql);
			Assert.DoesNotContain("NoSuchField", sSql);
			Assert.DoesNotContain("drop", sSql);
			// Four fixed parameters plus the five accepted items give 9; the two rejected items
			// use no number.
			Assert.Equal(9, ps.Count);
			Assert.Equal("%Bank%", ps.Single(p => p.ParameterName == "@p5").Value);

			// the overload without a date leaves the contact date out
			ps.Clear();
			Assert.DoesNotContain("dtContactDate", CustomersDB.BuildTemplateQuery(null, 5, 9, 4, DateTime.MinValue, ps));

			// the same items shown back in the query form (GetTemplateCustomerInfo): the customer columns they name
			CustomersDetail shown = CustomersDB.TemplateCustomer(items.Take(5).ToArray());
			// Only items on the customer view fill the detail: MarriageID 3 and WorkshopName Bank.
			Assert.Equal(3, shown.nMarriageID);
			Assert.Equal("Bank", shown.sWorkshopName);
			// Items 3 to 5 name only other views, so no column is set and the result is null
			// rather than an empty detail.
			Assert.Null(CustomersDB.TemplateCustomer(items.Skip(2).Take(3).ToArray()));
		}
	}
}
