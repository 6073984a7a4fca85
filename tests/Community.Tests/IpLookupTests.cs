using System;
using System.Data;
using System.Reflection;
using Xunit;

namespace Community.Tests
{
    /// <summary>The visitor's city from the IP table: register.SearchCity walks the three hash levels the
    /// start (web.Global.Application_Start) keeps in Application, then the table's rows.</summary>
    public class IpLookupTests
    {
        // 8192 ranges of 1000 addresses each: row i holds ipfromint i*1000 .. i*1000+999, province i.
        static DataTable Table()
        {
            var dt = new DataTable();
            foreach (var c in new[] { "ipfromint", "iptoint" }) dt.Columns.Add(c, typeof(long));
            foreach (var c in new[] { "Pid", "Cid", "Type", "IsBar", "IPAddress" }) dt.Columns.Add(c);
            for (int i = 0; i < 8192; i++) dt.Rows.Add((long)i * 1000, (long)i * 1000 + 999, i, i + 1, "T", "0", "addr" + i);
            return dt;
        }

        // The hash levels as the start builds them from the table (4096, 256 and 16 entries).
        static void Start(System.Web.HttpApplicationState app, DataTable dt)
        {
            var hash1 = new HashClass[4096]; var hash2 = new HashClass[256]; var hash3 = new HashClass[16];
            int i1 = dt.Rows.Count / 4096;
            for (int i = 0; i < 4096; i++) { hash1[i].m_fint = Convert.ToInt64(dt.Rows[i * i1]["ipfromint"]); hash1[i].m_startIdx = i * i1; hash1[i].m_endIdx = (i + 1) * i1 - 1; }
            hash1[4095].m_endIdx = dt.Rows.Count - 1;
            for (int i = 0; i < 256; i++) { hash2[i].m_fint = hash1[i * 16].m_fint; hash2[i].m_startIdx = i * 16; hash2[i].m_endIdx = (i + 1) * 16 - 1; }
            for (int i = 0; i < 16; i++) { hash3[i].m_fint = hash2[i * 16].m_fint; hash3[i].m_startIdx = i * 16; hash3[i].m_endIdx = (i + 1) * 16 - 1; }
            app["iptable"] = dt; app["hash1"] = hash1; app["hash2"] = hash2; app["hash3"] = hash3;
        }

        static string SearchCity(string ip)
        {
            var ctx = Web.Request("http://localhost/register.aspx");
            Start(ctx.Application, Table());
            var page = Web.Page<register>();
            return (string)typeof(register).GetMethod("SearchCity", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { ip });
        }

        [Fact]
        public void FindsTheRowOfAnAddressThroughTheHashLevels()
        {
            // 0.1.2.3 is 1*65536 + 2*256 + 3 = 66051: row 66.
            Assert.Equal("66|67|T|0|addr66", SearchCity("0.1.2.3"));
            // The first and the last address of the table.
            Assert.Equal("0|1|T|0|addr0", SearchCity("0.0.0.0"));
            Assert.Equal("8191|8192|T|0|addr8191", SearchCity("0.124.255.255"));
        }

        [Fact]
        public void AnAddressBeyondTheTableFindsNothing()
        {
            Assert.Equal("||||", SearchCity("1.0.0.0"));
        }
    }
}
