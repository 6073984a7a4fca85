using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using CALDETEC.Common.Data;
using CALDETEC.DataAccess;
using Xunit;

namespace CALDETEC.Tests
{
	public class DataAccessTests
	{
		[Fact]
		public void SelectFromTheCallersFieldListAndCondition()
		{
			// GetUsersInfo("*", "sUserCode", "='x'") and GetUsersInfo("*", "", "")
			Assert.Equal("select * from Users where sUserCode ='x'", DbHelper.BuildSelect("Users", "*", "sUserCode", "='x'"));
			Assert.Equal("select * from Users", DbHelper.BuildSelect("Users", "*", "", ""));
			// the array form joins the pairs with "and" and skips empty ones
			Assert.Equal("select nUserID,sName from Users where nProjectID =3 and sName like 'a%'",
				DbHelper.BuildSelect("Users", new[] { "nUserID", "sName" }, new[] { "nProjectID", "", "sName" }, new[] { "=3", "", "like 'a%'" }));
		}

		[Fact]
		public void InsertAndUpdateTakeTheDetailsColumnsAsParameters()
		{
			var d = new UsersDetail { nUserID = 7, sName = "Li", sUserCode = "u7" };
			string insert = DbHelper.BuildInsert("Users", d, "nUserID");
			Assert.StartsWith("insert into Users (", insert);
			Assert.DoesNotContain("nUserID", insert);
			Assert.Contains("@sName", insert);
			Assert.EndsWith("select cast(scope_identity() as int)", insert);

			string update = DbHelper.BuildUpdate("Users", d, "nUserID");
			Assert.Contains("sName=@sName", update);
			Assert.EndsWith(" where nUserID=@nUserID", update);
			Assert.DoesNotContain("nUserID=@nUserID,", update);

			var ps = DbHelper.DetailParams(d, "nUserID");
			Assert.DoesNotContain(ps, p => p.ParameterName == "@nUserID");
			Assert.Equal("Li", ps.Single(p => p.ParameterName == "@sName").Value);
			Assert.Equal(DBNull.Value, ps.Single(p => p.ParameterName == "@sPassword").Value);
		}

		[Fact]
		public void DeleteAndSelectByKeyOfTheTable()
		{
			Assert.Equal("nUserID", DbHelper.KeyOf("Users"));
			Assert.Equal("nCompanyID", DbHelper.KeyOf("Companies"));
			Assert.Equal("nProcessID", DbHelper.KeyOf("Process"));
			Assert.Equal("nSaleStatusID", DbHelper.KeyOf("SaleStatus"));
			Assert.Equal("delete from Users where nUserID=@nUserID", DbHelper.BuildDelete("Users", "nUserID"));
			Assert.Equal("select * from Users where nProjectID=@nProjectID and nRoleID=@nRoleID", DbHelper.BuildSelectBy("Users", "nProjectID", "nRoleID"));
		}

		[Fact]
		public void RowsAreMappedToDetails()
		{
			var dt = new DataTable();
			dt.Columns.Add("NUSERID", typeof(decimal));
			dt.Columns.Add("sName", typeof(string));
			dt.Columns.Add("sUserCode", typeof(string));
			dt.Columns.Add("nNotAField", typeof(int));
			dt.Rows.Add(5m, "Wang", DBNull.Value, 1);
			dt.Rows.Add(6m, DBNull.Value, "c6", 2);

			UsersDetail[] users = DbHelper.ToDetails<UsersDetail>(dt);

			Assert.Equal(2, users.Length);
			Assert.Equal(5, users[0].nUserID);
			Assert.Equal("Wang", users[0].sName);
			Assert.Null(users[0].sUserCode);
			Assert.Null(users[1].sName);
			Assert.Equal("c6", users[1].sUserCode);
		}

		[Fact]
		public void ProcedureParametersFromArgumentsDetailsAndLists()
		{
			var ps = DbHelper.Params(new[] { "nProjectID", "sRoleIDs", "objDetail" },
				new object[] { 3, new[] { "1", "2", "11" }, new UsersDetail { sName = "Zhao" } });
			Assert.Equal(3, ps.Single(p => p.ParameterName == "@nProjectID").Value);
			Assert.Equal("1,2,11", ps.Single(p => p.ParameterName == "@sRoleIDs").Value);
			Assert.Equal("Zhao", ps.Single(p => p.ParameterName == "@sName").Value);
			Assert.True((bool)DbHelper.ConvertTo("1", typeof(bool)));
			Assert.Equal(0, DbHelper.ConvertTo(DBNull.Value, typeof(int)));
			Assert.Equal(0m, DbHelper.ConvertTo(" ", typeof(decimal)));
		}

		[Fact]
		public void ADbMethodReachesSqlServerWithTheConfiguredConnection()
		{
			// the connection string comes from the ConnectionString key; no server listens at it
			Assert.Contains("127.0.0.1,1", DbHelper.ConnectionString);
			Assert.ThrowsAny<SqlException>(() => new UsersDB().GetUsersInfo("*", "sUserCode", "='x'"));
		}
	}
}
