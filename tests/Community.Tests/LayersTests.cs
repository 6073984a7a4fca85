/*
 * Checks the SQLHelper and BLL layers without a database: the INSERT and UPDATE text and
 * parameters built from a model, a DataRow mapped onto a model by column name, and a DataTable
 * turned into JSON.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace Community.Tests
{
    /// <summary>The written layers: the SQL they build and the rows they map.</summary>
    public class LayersTests
    {
        [Fact]
        public void ExchangeRowsAreWrittenWithOneParameterAColumn()
        {
            var info = new Com.Nornelia.Model.GAAuditDataInfo { regNo = "R1", corpName = "C", MSG_OP = 2, handleStartTime = new DateTime(2020, 1, 2) };
            SqlParameter[] ps;
            string insert = Com.Nornelia.SQLHelperDAL.SQLHelper.InsertSql("GAAuditData", info, out ps);
            Assert.StartsWith("insert into GAAuditData(", insert);
            // There is one parameter per model column, eight for GAAuditDataInfo, whether or not
            // the property was set.
            Assert.Equal(8, ps.Length);
            Assert.Contains("@regNo", insert);
            Assert.Equal(DBNull.Value, ps.Single(p => p.ParameterName == "@handleEndTime").Value);   // unset time: NULL
            Assert.Equal("R1", ps.Single(p => p.ParameterName == "@regNo").Value);

            string update = Com.Nornelia.SQLHelperDAL.SQLHelper.UpdateSql("GAAuditData", info, "regNo", out ps);
            // The key column appears only in the WHERE clause, yet its parameter still counts
            // among the eight.
            Assert.EndsWith(" where regNo=@regNo", update);
            Assert.DoesNotContain("regNo=@regNo,", update);
            Assert.Equal(8, ps.Length);
        }

        [Fact]
        public void ExchangeRowsMapOntoTheModelByColumnName()
        {
            var dt = new DataTable();
            dt.Columns.Add("ID", typeof(int)); dt.Columns.Add("QYMC_GS"); dt.Columns.Add("CLRQ_GS", typeof(DateTime)); dt.Columns.Add("SSZB", typeof(double));
            dt.Rows.Add(7, "公司", new DateTime(2001, 2, 3), DBNull.Value);
            var info = Com.Nornelia.SQLHelperDAL.SQLHelper.Map<Com.Nornelia.Model.QYXX_GSInfo>(dt.Rows[0]);
            // The int column value 7 lands in a decimal property as 7m.
            Assert.Equal(7m, info.ID);
            Assert.Equal("公司", info.QYMC_GS);
            Assert.Equal(new DateTime(2001, 2, 3), info.CLRQ_GS);
            // A DBNull cell leaves the property at zero.
            Assert.Equal(0m, info.SSZB);
        }

        [Fact]
        public void WardListGoesToThePageAsJson()
        {
            var dt = new DataTable("WardDept");
            dt.Columns.Add("DeptID"); dt.Columns.Add("DeptName");
            dt.Rows.Add("01", "内科\"一\"");
            dt.Rows.Add("02", "外科");
            // The table's name becomes the key and each row an object, and quotes inside a value
            // are escaped with a backslash.
            Assert.Equal("{\"WardDept\":[{\"DeptID\":\"01\",\"DeptName\":\"内科\\\"一\\\"\"},{\"DeptID\":\"02\",\"DeptName\":\"外科\"}]}", BLL.BLL.DataTable2Json(dt));
        }
    }
}
