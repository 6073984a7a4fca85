// The rules the InterBase provider rests on that run without a server (InterBase can't run here):
// its registration with UniDAC and its SQL dialect, the parameters of its SQL, the transaction
// parameter buffer it starts transactions with, and the database names of its scripts.
using System;
using Borland.Vcl;
using Devart.Dac;
using Devart.IbDac;
using Devart.UniDac;
using Devart.UniDac.InterBase;
using Devart.UniDac.Units;
using Xunit;

namespace Devart.Tests
{
    /// <summary>
    /// Tests InterBase provider pieces directly, without a server: provider lookup and SQL
    /// formatting, parameter parsing, transaction parameter buffers built through a small subclass,
    /// lock SQL from a hand-fed generator, descriptor memory layout, and script database names.
    /// Each test builds its own objects, so the tests depend on each other only through the
    /// provider registration that the constructor triggers. The byte arrays are the exact buffers
    /// expected, so any change in the provider's encoding order shows up as a mismatch.
    /// </summary>
    public class IbDacRuleTests
    {
        public IbDacRuleTests()
        {
            // Forces the provider unit's class constructor to run before each test; the first test
            // then relies on finding "InterBase" among the registered providers.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.UniDac.InterBase.Units.InterBaseUniProvider).TypeHandle);
        }

        [Fact]
        public void ProviderIsListedAndItsFormatterWritesInterBaseSql()
        {
            TStringList names = new TStringList();
            UniProvider.UniProviders.GetProviderNames(names);
            Assert.Contains("InterBase", names.Text);

            TUniProvider provider = UniProvider.UniProviders.GetProvider("InterBase");
            Assert.IsType<TInterBaseUniProvider>(provider);
            // The formatter comes from the class the provider names, so this checks the provider's
            // own dialect rather than a generic one.
            TUniSqlFormatter f = (TUniSqlFormatter)provider.GetSqlFormatterClass().Create();
            // Escapes outside quotes are expanded: CONCAT becomes ||, SUBSTRING becomes FROM/FOR,
            // and {DATETIME} becomes TIMESTAMP. The same CONCAT escape inside the quoted literal
            // is left as written.
            Assert.Equal("SELECT A || 'x', SUBSTRING(B FROM 2 FOR 3), CAST(C AS TIMESTAMP) FROM T WHERE D = '{fn CONCAT(1, 2)}'",
                f.Expand("SELECT {fn CONCAT(A, 'x')}, {fn SUBSTRING(B, 2, 3)}, CAST(C AS {DATETIME}) FROM T WHERE D = '{fn CONCAT(1, 2)}'"));
            // the provider's options reach the InterBase classes
            Assert.NotNull(provider.GetConnectionOptions());
            Assert.IsType<TGDSRecordSet>(provider.GetRecordSetClass().Create());
        }

        [Fact]
        public void NamedParametersBecomePlaceholdersOutsideDdlBodies()
        {
            TGDSCommand cmd = new TGDSCommand();
            TParamDescs ps = new TParamDescs();
            // Both :A and the quoted :"Cc" become ?, while ':not' inside a string literal stays as
            // is; the quoted name is recorded as Cc, without its quotes and with its case kept.
            string sql = cmd.ParseSQL("SELECT * FROM T WHERE A = :A AND B = ':not' AND C = :\"Cc\"", ps);
            Assert.Equal("SELECT * FROM T WHERE A = ? AND B = ':not' AND C = ?", sql);
            Assert.Equal(2, ps.Count);
            Assert.Equal("A", ps[0].GetName());
            Assert.Equal("Cc", ps[1].GetName());

            // in a procedure body the colons are the body's own variables
            ps = new TParamDescs();
            string ddl = "CREATE PROCEDURE P (X INTEGER) AS BEGIN INSERT INTO T VALUES (:X); END";
            Assert.Equal(ddl, cmd.ParseSQL(ddl, ps));
            Assert.Equal(0, ps.Count);

            // RETURNING columns come back as output parameters named RET_<column>
            ps = new TParamDescs();
            // Only :A is written as input here, so the second descriptor can only come from the
            // RETURNING clause.
            cmd.ParseSQL("INSERT INTO T (A) VALUES (:A) RETURNING ID", ps);
            Assert.Equal(2, ps.Count);
            Assert.Equal("RET_ID", ps[1].GetName());
            Assert.Equal(TParamDirection.pdOutput, ps[1].GetParamType());
        }

        /// <summary>
        /// Sets the protected level and read-only fields directly, passes the parameter strings
        /// through SetParams, then builds the buffer. Only the first FTPBLength bytes of FTPB are
        /// copied, so each comparison sees exactly the bytes written.
        /// </summary>
        private sealed class Transaction : TGDSTransaction
        {
            public byte[] Tpb(TCRIsolationLevel Level, bool ReadOnly, params string[] Params)
            {
                FIsolationLevel = Level;
                FReadOnly = ReadOnly;
                TStringList p = new TStringList();
                foreach (string s in Params)
                    p.Add(s);
                SetParams(p);
                CreateTPB();
                byte[] r = new byte[FTPBLength];
                Array.Copy(FTPB, r, FTPBLength);
                return r;
            }
        }

        [Fact]
        public void TransactionParameterBufferCarriesLevelAccessAndParams()
        {
            // One instance serves every call; each call sets level, access and parameters afresh,
            // and the expected bytes show nothing carried over from the call before.
            Transaction t = new Transaction();
            // version 3; read_committed, rec_version, nowait, write
            Assert.Equal(new byte[] { 3, 15, 17, 7, 9 }, t.Tpb(TCRIsolationLevel.ilReadCommitted, false));
            // snapshot (concurrency), nowait, read; "wait" is added, "isc_tpb_nowait" is there already;
            // lock_read takes its table name
            Assert.Equal(new byte[] { 3, 2, 7, 8, 6, 10, 2, (byte)'T', (byte)'1' },
                t.Tpb(TCRIsolationLevel.ilSnapshot, true, "wait", "isc_tpb_nowait", "lock_read=T1"));
            // An unknown parameter name, and a known one like verb_time, both make building the
            // buffer fail; only the fact of an exception is checked.
            Assert.ThrowsAny<Exception>(() => t.Tpb(TCRIsolationLevel.ilSnapshot, false, "no_such_parameter"));
            Assert.ThrowsAny<Exception>(() => t.Tpb(TCRIsolationLevel.ilSnapshot, false, "verb_time"));
        }

        [Fact]
        public void ASharedTableReservationAndASecondTableReachTheBuffer()
        {
            Transaction t = new Transaction();
            // version 3; concurrency, nowait, write; T1 reserved for reading and shared; T2 reserved too
            Assert.Equal(new byte[] { 3, 2, 7, 9, 10, 2, (byte)'T', (byte)'1', 3, 10, 2, (byte)'T', (byte)'2' },
                t.Tpb(TCRIsolationLevel.ilSnapshot, false, "lock_read=T1", "shared", "lock_read=T2"));
        }

        [Fact]
        public void ARowWithOneDataFieldIsLockedByUpdatingThatField()
        {
            TUniConnection c = new TUniConnection(null);
            c.ProviderName = "InterBase";
            TUniQuery q = new TUniQuery(null);
            q.Connection = c;
            q.CreateIRecordSet();
            // The generator is taken from the query's data set service and given table info by
            // hand, since no server is there to describe EMP.
            TCustomIBCSQLGenerator g = (TCustomIBCSQLGenerator)((TDADataSetService)q.FDataSetService).SQLGenerator;
            g.FTableInfo = new TCRTableInfo(null);
            g.FTableInfo.TableNameFull = "EMP";
            TIBCFieldDesc name = new TIBCFieldDesc();
            name.Name = "NAME";
            name.ActualName = "NAME";
            name.FieldNo = 1;
            TKeyAndDataFields kd = new TKeyAndDataFields();
            kd.KeyFieldDescs = new TCRFieldDesc[0];
            // No key fields and a single data field, which is the case the test name describes.
            kd.DataFieldDescs = new TCRFieldDesc[] { name };
            // with no server version known, the row is locked by setting its field to itself
            g.GenerateLockSQL(kd, -1);
            // The statement is the generator's string builders joined in order: header, fields,
            // middle, field parameters, condition, footer.
            Assert.Equal("UPDATE EMP\r\nSET\r\n  NAME = ?\r\nWHERE\r\n  NAME IS NULL",
                g.FHeaderSB.ToString() + g.FFldSB + g.FMiddleSB + g.FFldParamSB + g.FCondSB + g.FFooterSB);
        }

        [Fact]
        public void DescriptorEntriesFollowTheHeaderInTheirBlock()
        {
            using (TSQLDA da = new TSQLDA(null, TXSQLVARType.vtGDS))
            {
                // Allocating two entries must be reflected in Sqln before any entry is touched.
                da.AllocSQLDA(2);
                Assert.Equal(2, da.Sqln);
                da.GetSQLVars(1).sqltype = 449;
                // A type written through the second entry's object must appear in the raw
                // unmanaged block, read back at a fixed byte offset past the block's start.
                Assert.Equal(449, System.Runtime.InteropServices.Marshal.ReadInt16(da.FXSQLDA, 20 + 152));
            }
        }

        [Fact]
        public void ScriptDatabaseNamesSplitIntoServerProtocolAndPath()
        {
            TUniConnection c = new TUniConnection(null);
            TUniScript script = new TUniScript(null);
            script.Connection = c;
            TUniIBCScriptProcessor p = new TUniIBCScriptProcessor(script);

            // A host, a colon, then a path splits at that colon and selects TCP.
            p.SetDatabase(c, "db.example:/data/crm.fdb");
            Assert.Equal("db.example", c.Server);
            Assert.Equal("/data/crm.fdb", c.Database);
            Assert.Equal("TCP", c.SpecificOptions.get_Values("InterBase.Protocol"));

            // A leading double backslash gives a server name up to the next backslash and selects
            // NetBEUI; the rest becomes the database path.
            p.SetDatabase(c, "\\\\files\\db\\crm.gdb");
            Assert.Equal("files", c.Server);
            Assert.Equal("db\\crm.gdb", c.Database);
            Assert.Equal("NetBEUI", c.SpecificOptions.get_Values("InterBase.Protocol"));

            // a drive letter is a local path, not a server
            c.Server = "";
            p.SetDatabase(c, "C:\\db\\crm.gdb");
            Assert.Equal("", c.Server);
            Assert.Equal("C:\\db\\crm.gdb", c.Database);
        }
    }
}
