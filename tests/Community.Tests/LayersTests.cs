using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using Xunit;

namespace Community.Tests
{
    /// <summary>The written layers: the SQL they build, the rows they map, the search index and the signed-in member.</summary>
    public class LayersTests
    {
        [Fact]
        public void ExchangeRowsAreWrittenWithOneParameterAColumn()
        {
            var info = new Com.Nornelia.Model.GAAuditDataInfo { regNo = "R1", corpName = "C", MSG_OP = 2, handleStartTime = new DateTime(2020, 1, 2) };
            SqlParameter[] ps;
            string insert = Com.Nornelia.SQLHelperDAL.SQLHelper.InsertSql("GAAuditData", info, out ps);
            Assert.StartsWith("insert into GAAuditData(", insert);
            Assert.Equal(8, ps.Length);
            Assert.Contains("@regNo", insert);
            Assert.Equal(DBNull.Value, ps.Single(p => p.ParameterName == "@handleEndTime").Value);   // unset time: NULL
            Assert.Equal("R1", ps.Single(p => p.ParameterName == "@regNo").Value);

            string update = Com.Nornelia.SQLHelperDAL.SQLHelper.UpdateSql("GAAuditData", info, "regNo", out ps);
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
            Assert.Equal(7m, info.ID);
            Assert.Equal("公司", info.QYMC_GS);
            Assert.Equal(new DateTime(2001, 2, 3), info.CLRQ_GS);
            Assert.Equal(0m, info.SSZB);
        }

        [Fact]
        public void SearchFindsAlbumsHoldingEveryWordOnePageAtATime()
        {
            Facade.Searcher.IndexPath = Path.Combine(Path.GetTempPath(), "community-tests-" + Guid.NewGuid().ToString("N"), "search.idx");
            var albums = new DataTable();
            albums.Columns.Add("aid", typeof(int)); albums.Columns.Add("aname"); albums.Columns.Add("city");
            for (int i = 1; i <= 45; i++) albums.Rows.Add(i, "Summer Beach " + i, i % 2 == 0 ? "Shanghai" : "Beijing");
            albums.Rows.Add(100, "Winter", "Shanghai");
            Facade.Searcher.WriteIndex(albums);

            int total;
            var page = Facade.Searcher.SearchByQuery("beach shanghai", 20, out total);
            Assert.Equal(22, total);                       // the even albums 2..44
            Assert.Equal(2, page.Count);                   // from the 20th hit on: 42, 44
            Assert.Equal(new[] { 42, 44 }, page.ToArray());
            Assert.Equal(20, Facade.Searcher.SearchByQuery("summer", 0, out total).Count);
            Assert.Equal(45, total);
            Assert.Empty(Facade.Searcher.SearchByQuery("  ", 0, out total));
        }

        [Fact]
        public void SignedInMemberIsReadFromTheCookieTheSignInWrites()
        {
            var ctx = Web.Request("http://localhost/my_space.aspx");
            Assert.Equal(0, Common.MediaUtil.ReturnUserIDX());
            Assert.Equal("", Common.MediaUtil.ReturnMyname());

            // As Default.aspx writes it after MemberSystem.MemberLoginWeb.
            string value = Common.encrypttools.Encrypt(string.Format("{0},{1},{2},{3}", 42, "小红", "a@b.c", "/h.jpg"), "fire2key");
            ctx.Request.Cookies.Add(Cookie(ctx, value));
            Common.encrypttools.myKey = "fire2key";
            Assert.Equal(42, Common.MediaUtil.ReturnUserIDX());
            Assert.Equal("小红", Common.MediaUtil.ReturnMyname());
            Assert.Equal("a@b.c", Common.MediaUtil.ReturnUserEmail());
            Assert.Equal("/h.jpg", Common.MediaUtil.ReturnUserPhoto());

            // A cookie that is no encrypted value: nobody.
            ctx.Request.Cookies.Set(Cookie(ctx, "not-base64!"));
            Assert.Equal(0, Common.MediaUtil.ReturnUserIDX());
        }

        // Outside a web server, Mono's HttpCookie reads the configuration while a current context is set.
        static HttpCookie Cookie(HttpContext ctx, string value)
        {
            HttpContext.Current = null;
            var c = new HttpCookie("C_info", value);
            HttpContext.Current = ctx;
            return c;
        }

        [Fact]
        public void WardListGoesToThePageAsJson()
        {
            var dt = new DataTable("WardDept");
            dt.Columns.Add("DeptID"); dt.Columns.Add("DeptName");
            dt.Rows.Add("01", "内科\"一\"");
            dt.Rows.Add("02", "外科");
            Assert.Equal("{\"WardDept\":[{\"DeptID\":\"01\",\"DeptName\":\"内科\\\"一\\\"\"},{\"DeptID\":\"02\",\"DeptName\":\"外科\"}]}", BLL.BLL.DataTable2Json(dt));
        }
    }
}
