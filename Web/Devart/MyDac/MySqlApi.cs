// The C-style MySQL API the provider calls (mysql_init, mysql_real_connect, mysql_real_query, ...):
// TMySQLAPI declares it, TMySQLAPIDirect answers it over the provider's own protocol code
// (TMySqlSession, TMySqlResultSet, TMySqlStmt), TMySQLAPIClient and TMySQLAPIEmbedded stand for the
// native client library and the embedded server, which are loaded only where installed.
// As in the C API, a call reports failure by a nonzero status or a null handle, and the error is
// then read with mysql_errno / mysql_error (mysql_stmt_errno / mysql_stmt_error).
namespace Devart.MyDac
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    using Borland.Delphi;
    using Devart.Dac;

    /// <summary>A column as _mysql_fetch_field_direct hands it to the recordset.</summary>
    public class TMYSQL_FIELD
    {
        /// <summary>
        /// Gives the provider one C-style MySQL API whatever the back end. Every call of the base
        /// throws error 2000 until a subclass overrides it. Handles are plain objects: the direct
        /// API casts them to TMySqlSession, TMySqlResultSet, TMySqlStmt or TMySqlBinds. It keeps
        /// per-handle state (errors, timeouts, the last fetched row, native copies of values) in
        /// static tables keyed by the handle. Errors never escape the direct calls that wrap their
        /// work in Run or RunStmt; they are stored for mysql_errno and mysql_error or their
        /// statement forms.
        /// </summary>
        public AnsiString Name;
        public AnsiString OrgName;
        public AnsiString Table;
        public AnsiString OrgTable;
        public AnsiString Db;
        public TMySqlFieldType _type;
        /// <summary>
        /// The direct API copies this and the fields below unchanged from the result's field
        /// information.
        /// </summary>
        public uint LengthInBytes;
        public uint Flags;
        public uint Decimals;
        public int CharsetNr;
    }

    /// <summary>The native client's bind structure, used by the recordset's prepared fetch.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MYSQL_BIND
    {
        /// <summary>
        /// Only buffer, buffer_length and length are used by the direct API, in
        /// _mysql_stmt_fetch_column.
        /// </summary>
        public IntPtr length;
        public IntPtr is_null;
        public IntPtr buffer;
        public IntPtr error;
        public TMySqlFieldType buffer_type;
        public uint buffer_length;
        public IntPtr row_ptr;
        public uint offset;
        public uint length_value;
        public uint param_number;
        public uint pack_length;
        public byte error_value;
        public byte is_unsigned;
        public byte long_data_used;
        public byte is_null_value;
        public IntPtr extension;
    }

    public partial class TMySQLAPI
    {
        /// <summary>
        /// The base reports the direct structure version and an empty client version; each back end
        /// overrides as needed.
        /// </summary>
        public virtual TClientStructVer ClientStructVer { get { return TClientStructVer.cvDirect; } }
        public virtual string ClientVer { get { return ""; } }

        /// <summary>True when the library behind the API is loaded (none is, for the base).</summary>
        public virtual bool LoadedMySQLLib() { return false; }
        /// <summary>Loads the library behind the API, or raises the error of a missing one.</summary>
        public virtual void CheckMySQLLib() { throw NotAvailable(); }

        /// <summary>
        /// Cuts a C-style string at its first NUL: "abc\0xyz" becomes "abc", and null stays null.
        /// </summary>
        protected static string FromPChar(string s)
        {
            if (s == null)
                return null;
            int i = s.IndexOf('\0');
            return i >= 0 ? s.Substring(0, i) : s;
        }

        /// <summary>
        /// Every entry point of the base throws the NotAvailable error, so a subclass answers only
        /// the calls it overrides.
        /// </summary>
        public virtual object mysql_init(object mysql) { throw NotAvailable(); }
        public virtual int mysql_options(object mysql, TMySqlOption option, ref int value) { throw NotAvailable(); }
        public virtual int mysql_ssl_set(object mysql, string key, string cert, string ca, string capath, string cipher) { throw NotAvailable(); }
        public virtual object mysql_real_connect(object mysql, string host, string user, string passwd, string db, uint port, string unixSocket, uint clientFlag) { throw NotAvailable(); }
        public virtual AnsiString mysql_get_server_info(object mysql) { throw NotAvailable(); }
        public virtual int mysql_select_db(object mysql, string db) { throw NotAvailable(); }
        public virtual void mysql_close(object mysql) { throw NotAvailable(); }
        public virtual uint mysql_errno(object mysql) { throw NotAvailable(); }
        public virtual AnsiString mysql_error(object mysql) { throw NotAvailable(); }
        public virtual long mysql_insert_id(object mysql) { throw NotAvailable(); }
        public virtual int mysql_ping(object mysql) { throw NotAvailable(); }
        public virtual uint mysql_thread_id(object mysql) { throw NotAvailable(); }
        public virtual void SetTimeout(object mysql, int timeout) { throw NotAvailable(); }
        public virtual int mysql_real_query(object mysql, AnsiString query, uint length) { throw NotAvailable(); }
        public virtual object mysql_use_result(object mysql) { throw NotAvailable(); }
        public virtual int mysql_more_results(object mysql) { throw NotAvailable(); }
        public virtual int mysql_next_result(object mysql) { throw NotAvailable(); }
        public virtual void mysql_free_result(object res) { throw NotAvailable(); }
        public virtual long mysql_affected_rows(object mysql) { throw NotAvailable(); }
        public virtual uint mysql_field_count(object mysql) { throw NotAvailable(); }
        public virtual uint mysql_num_fields(object res) { throw NotAvailable(); }
        public virtual TMYSQL_FIELD _mysql_fetch_field_direct(object res, uint fieldnr, bool unicode) { throw NotAvailable(); }
        public virtual object _mysql_fetch_row(object res) { throw NotAvailable(); }
        public virtual void _mysql_fetch_lengths(object res, ref int[] lengths) { throw NotAvailable(); }
        public virtual bool _mysql_fetch_value_is_null(object row, uint fieldnr) { throw NotAvailable(); }
        public virtual byte[] _mysql_fetch_value_arr(object row, uint fieldnr, out int offset, int len) { throw NotAvailable(); }
        public virtual AnsiString _mysql_fetch_value_str(object row, uint fieldnr) { throw NotAvailable(); }
        public virtual void _mysql_fetch_value_to_buff(object row, uint fieldnr, IntPtr buff, int len) { throw NotAvailable(); }
        public virtual void _mysql_fetch_value_to_buff(object row, uint fieldnr, byte[] buff, int offset, int len) { throw NotAvailable(); }
        public virtual void _mysql_fetch_value_to_str(object row, uint fieldnr, byte[] buff, int offset, int len) { throw NotAvailable(); }
        public virtual IntPtr _mysql_fetch_value_ptr(object res, object row, uint fieldnr) { throw NotAvailable(); }
        public virtual object mysql_stmt_init(object mysql) { throw NotAvailable(); }
        public virtual int mysql_stmt_prepare(object stmt, string query, uint length) { throw NotAvailable(); }
        public virtual void mysql_stmt_close(object stmt) { throw NotAvailable(); }
        public virtual uint mysql_stmt_errno(object stmt) { throw NotAvailable(); }
        public virtual AnsiString mysql_stmt_error(object stmt) { throw NotAvailable(); }
        public virtual long mysql_stmt_affected_rows(object stmt) { throw NotAvailable(); }
        public virtual uint mysql_stmt_field_count(object stmt) { throw NotAvailable(); }
        public virtual object mysql_stmt_result_metadata(object stmt) { throw NotAvailable(); }
        public virtual void mysql_stmt_free_result(object stmt) { throw NotAvailable(); }
        public virtual int mysql_stmt_fetch(object stmt) { throw NotAvailable(); }
        public virtual int _mysql_stmt_fetch(object stmt, out object row) { throw NotAvailable(); }
        public virtual int _mysql_stmt_execute(object stmt, TParamDescs Params, bool unicode) { throw NotAvailable(); }
        public virtual int _mysql_stmt_bind_result(object stmt, MYSQL_BIND[] bind) { throw NotAvailable(); }
        public virtual void _mysql_stmt_fetch_lengths(object row, ref int[] lengths) { throw NotAvailable(); }
        public virtual void _mysql_stmt_fetch_column(object stmt, ref MYSQL_BIND[] bind, uint column, uint offset) { throw NotAvailable(); }
        public virtual IntPtr _mysql_stmt_fetch_value_ptr(object stmt, uint fieldnr) { throw NotAvailable(); }

        /// <summary>
        /// Returns the exception rather than throwing it, so callers write throw NotAvailable();
        /// the message names the concrete class, e.g. "TMySQLAPIEmbedded has no MySQL client
        /// library loaded".
        /// </summary>
        protected Exception NotAvailable()
        {
            return new EMySqlException(2000, GetType().Name + " has no MySQL client library loaded");
        }
    }

    /// <summary>The native client library (libmysql); loaded only where it is installed.</summary>
    public partial class TMySQLAPIClient
    {
        /// <summary>
        /// The binding is resolved at its first call, so a missing library shows up as an exception
        /// inside CheckMySQLLib.
        /// </summary>
        [DllImport("libmysql.dll", EntryPoint = "mysql_get_client_info")]
        private static extern IntPtr mysql_get_client_info();

        /// <summary>
        /// Null until CheckMySQLLib succeeds; it also serves as the loaded flag.
        /// </summary>
        private string FClientVer;

        public override TClientStructVer ClientStructVer { get { return TClientStructVer.cv411; } }
        public override string ClientVer { get { return FClientVer ?? ""; } }
        public override bool LoadedMySQLLib() { return FClientVer != null; }

        /// <summary>
        /// After the first success the version is cached and later calls return at once; both kinds
        /// of load failure become the same error 2000.
        /// </summary>
        public override void CheckMySQLLib()
        {
            if (FClientVer != null)
                return;
            try
            {
                // A null pointer from the library yields a null string, which leaves the library
                // counted as not loaded.
                FClientVer = Marshal.PtrToStringAnsi(mysql_get_client_info());
            }
            catch (DllNotFoundException)
            {
                throw new EMySqlException(2000, "MySQL client library couldn't be loaded: libmysql.dll");
            }
            catch (EntryPointNotFoundException)
            {
                throw new EMySqlException(2000, "MySQL client library couldn't be loaded: libmysql.dll");
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>The embedded server library; its start-up parameters come from the connection.</summary>
    public partial class TMySQLAPIEmbedded
    {
        /// <summary>
        /// Start-up parameters of the embedded server.
        /// </summary>
        public Borland.Vcl.TStrings Params;
    }

    /// <summary>The API over the provider's own implementation of the MySQL protocol.</summary>
    public partial class TMySQLAPIDirect
    {
        /// <summary>The state of one connection handle besides its session.</summary>
        private class THandle
        {
            /// <summary>
            /// Errno and Error describe the last call made through Run and are cleared at its
            /// start.
            /// </summary>
            public uint Errno;
            public string Error = "";
            /// <summary>
            /// The default connect timeout, used unless mysql_options changes it before connecting.
            /// </summary>
            public int ConnectTimeout = 15;
            /// <summary>
            /// Zero means no read or write timeout was set.
            /// </summary>
            public int ReadTimeout;
        }

        /// <summary>
        /// Keyed weakly by session, so an entry disappears with its session and needs no removal on
        /// close.
        /// </summary>
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<TMySqlSession, THandle> Handles =
            new System.Runtime.CompilerServices.ConditionalWeakTable<TMySqlSession, THandle>();

        /// <summary>
        /// Creates the state on first use. A handle that is not a session fails the cast.
        /// </summary>
        private static THandle H(object mysql)
        {
            return Handles.GetValue((TMySqlSession)mysql, s => new THandle());
        }

        /// <summary>
        /// A fixed version string, since no client library is involved.
        /// </summary>
        public override string ClientVer { get { return "5.0.0 direct"; } }

        /// <summary>The direct API is the provider's own code: there is no library to load.</summary>
        public override bool LoadedMySQLLib() { return true; }

        public override void CheckMySQLLib()
        {
        }

        /// <summary>Runs a call on the handle, turning a protocol error into the handle's error.</summary>
        private static int Run(object mysql, Action call)
        {
            // Errors are cleared before the call, so a successful call leaves errno 0.
            THandle h = H(mysql);
            h.Errno = 0;
            h.Error = "";
            try
            {
                call();
                return 0;
            }
            catch (EMySqlException e)
            {
                // Only protocol errors are captured here; any other exception still propagates to
                // the caller.
                h.Errno = (uint)e.ErrorCode;
                h.Error = e.Message;
                return -1;
            }
        }

        /// <summary>
        /// Same as Run, but the error is kept on the statement itself for mysql_stmt_errno and
        /// mysql_stmt_error.
        /// </summary>
        private static int RunStmt(TMySqlStmt stmt, Action call)
        {
            stmt.errno = 0;
            stmt.error = new AnsiString("");
            try
            {
                call();
                return 0;
            }
            catch (EMySqlException e)
            {
                stmt.errno = (uint)e.ErrorCode;
                // The message is stored as UTF-8 bytes.
                stmt.error = new AnsiString(Encoding.UTF8.GetBytes(e.Message));
                return -1;
            }
        }

        public override object mysql_init(object mysql)
        {
            // Reuses a session that is passed in, otherwise creates one, as the C API does for a
            // null argument.
            return mysql as TMySqlSession ?? new TMySqlSession();
        }

        public override int mysql_options(object mysql, TMySqlOption option, ref int value)
        {
            THandle h = H(mysql);
            switch (option)
            {
                // Must be set before mysql_real_connect, which reads it from the handle.
                case TMySqlOption.MYSQL_OPT_CONNECT_TIMEOUT: h.ConnectTimeout = value; break;
                // Read and write timeouts share one value and apply to the connection at once, so
                // the later call wins: read 30 then write 60 leaves 60.
                case TMySqlOption.MYSQL_OPT_READ_TIMEOUT:
                case TMySqlOption.MYSQL_OPT_WRITE_TIMEOUT:
                    h.ReadTimeout = value;
                    ((TMySqlSession)mysql).net.Timeout = value;
                    break;
                // Only the default and TCP protocols are accepted; any other records error 2047
                // and returns -1. Unknown options are ignored and return 0.
                case TMySqlOption.MYSQL_OPT_PROTOCOL:
                    if (value != (int)MYSQL_PROTOCOL_TYPE.MYSQL_PROTOCOL_DEFAULT && value != (int)MYSQL_PROTOCOL_TYPE.MYSQL_PROTOCOL_TCP)
                        return Run(mysql, () => { throw new EMySqlException(2047); });
                    break;
                // Named pipes always fail with error 2047.
                case TMySqlOption.MYSQL_OPT_NAMED_PIPE:
                    return Run(mysql, () => { throw new EMySqlException(2047); });
            }
            return 0;
        }

        public override int mysql_ssl_set(object mysql, string key, string cert, string ca, string capath, string cipher)
        {
            // SSL is always refused with error 2047, recorded on the handle.
            return Run(mysql, () => { throw new EMySqlException(2047); });
        }

        /// <summary>The direct API reads and writes the socket itself; no other I/O handler is used.</summary>
        public void SetIOHandler(object mysql, object handler)
        {
        }

        /// <summary>Tunnelling through HTTP is not part of this protocol implementation.</summary>
        public void SetHttpOptions(object mysql, object options)
        {
            // The -1 is not returned, so a caller learns of the refusal only through mysql_errno.
            Run(mysql, () => { throw new EMySqlException(2047); });
        }

        public override object mysql_real_connect(object mysql, string host, string user, string passwd, string db, uint port, string unixSocket, uint clientFlag)
        {
            TMySqlSession s = (TMySqlSession)mysql;
            THandle h = H(mysql);
            string server = FromPChar(host);
            if (string.IsNullOrEmpty(server) || server == "localhost")
                server = "127.0.0.1";
            // Port 0 becomes 3306. The user, password and database are cut at their first NUL.
            int r = Run(mysql, () => s.Connect(server, port == 0 ? 3306 : (int)port, FromPChar(user), FromPChar(passwd),
                FromPChar(db), clientFlag, h.ConnectTimeout));
            // On failure the socket is closed and null is returned, but the error stays on the
            // handle from mysql_init; mysql_errno on the null result would report 0.
            if (r != 0)
            {
                s.net.Close();
                return null;
            }
            // A read or write timeout given through mysql_options is applied again once connected;
            // when none was given, the connection keeps its own.
            if (h.ReadTimeout > 0)
                s.net.Timeout = h.ReadTimeout;
            return s;
        }

        public override AnsiString mysql_get_server_info(object mysql)
        {
            // The server's version string as ASCII bytes.
            return new AnsiString(Encoding.ASCII.GetBytes(((TMySqlSession)mysql).serverVersion));
        }

        public override int mysql_select_db(object mysql, string db)
        {
            // The database name is sent as UTF-8 in an init-db command.
            byte[] name = Encoding.UTF8.GetBytes(FromPChar(db));
            return Run(mysql, () => ((TMySqlSession)mysql).SimpleCommand(TServerCommand.scInitDb, name, name.Length, false));
        }

        public override void mysql_close(object mysql)
        {
            ((TMySqlSession)mysql).Close();
        }

        public override uint mysql_errno(object mysql)
        {
            // A null handle reports no error.
            return mysql == null ? 0u : H(mysql).Errno;
        }

        public override AnsiString mysql_error(object mysql)
        {
            return new AnsiString(Encoding.UTF8.GetBytes(mysql == null ? "" : H(mysql).Error));
        }

        public override long mysql_insert_id(object mysql)
        {
            return ((TMySqlSession)mysql).insertId;
        }

        public override int mysql_ping(object mysql)
        {
            TMySqlSession s = (TMySqlSession)mysql;
            return Run(mysql, () => s.SimpleCommand(TServerCommand.scPing, null, 0, false));
        }

        public override uint mysql_thread_id(object mysql)
        {
            return ((TMySqlSession)mysql).threadId;
        }

        /// <summary>
        /// Sets the connection's timeout directly, without recording it on the handle.
        /// </summary>
        public override void SetTimeout(object mysql, int timeout)
        {
            ((TMySqlSession)mysql).net.Timeout = timeout;
        }

        public override int mysql_real_query(object mysql, AnsiString query, uint length)
        {
            TMySqlSession s = (TMySqlSession)mysql;
            // A query without data is sent as empty.
            byte[] data = query.Data ?? new byte[0];
            // The length is clamped to the data present: length 100 with 40 bytes sends 40.
            return Run(mysql, () => s.SimpleCommand(TServerCommand.scQuery, data, (int)Math.Min(length, (uint)data.Length), false));
        }

        /// <summary>The rows of the last query's result, read from the wire as they are fetched.</summary>
        public override object mysql_use_result(object mysql)
        {
            // Null when the last statement produced no columns.
            TMySqlSession s = (TMySqlSession)mysql;
            if (s.fieldCount == 0)
                return null;
            TMySqlResultSet r = new TMySqlResultSet(s, s.fields, s.fieldCount, null);
            // The open result is recorded on the session; mysql_free_result clears the link.
            s.pendingResult = r;
            return r;
        }

        public override int mysql_more_results(object mysql)
        {
            return ((TMySqlSession)mysql).MoreResults ? 1 : 0;
        }

        /// <summary>0 when the next result was read, -1 when there is none, above 0 on error.</summary>
        public override int mysql_next_result(object mysql)
        {
            TMySqlSession s = (TMySqlSession)mysql;
            // The current result is freed before moving on.
            s.FreeQuery();
            if (!s.MoreResults)
                return -1;
            // Run's -1 on error is reported as 1, keeping -1 for "no more results".
            return Run(mysql, () => s.ReadQueryResult()) == 0 ? 0 : 1;
        }

        public override void mysql_free_result(object res)
        {
            // A null handle or one that is not a result is ignored.
            TMySqlResultSet r = res as TMySqlResultSet;
            if (r == null)
                return;
            r.Clear();
            // The session's link is cleared only when it points at this result, so freeing an
            // older result leaves a newer one linked.
            if (r.Session != null && r.Session.pendingResult == r)
                r.Session.pendingResult = null;
            // Releases any native value copy made for this result.
            FreeValue(r);
        }

        public override long mysql_affected_rows(object mysql)
        {
            return ((TMySqlSession)mysql).affectedRows;
        }

        public override uint mysql_field_count(object mysql)
        {
            return (uint)((TMySqlSession)mysql).fieldCount;
        }

        public override uint mysql_num_fields(object res)
        {
            return (uint)((TMySqlResultSet)res).FieldCount;
        }

        public override TMYSQL_FIELD _mysql_fetch_field_direct(object res, uint fieldnr, bool unicode)
        {
            // fieldnr indexes the result's field array directly.
            TMySqlFieldInfo f = ((TMySqlResultSet)res).Fields[fieldnr];
            TMYSQL_FIELD r = new TMYSQL_FIELD();
            // Missing names become empty strings rather than null.
            r.Name = new AnsiString(f.Name ?? new byte[0]);
            r.OrgName = new AnsiString(f.OrgName ?? new byte[0]);
            r.Table = new AnsiString(f.Table ?? new byte[0]);
            r.OrgTable = new AnsiString(f.OrgTable ?? new byte[0]);
            r.Db = new AnsiString(f.Schema ?? new byte[0]);
            r._type = f._type;
            r.LengthInBytes = f.LengthInBytes;
            r.Flags = f.Flags;
            r.Decimals = f.Decimals;
            r.CharsetNr = f.CharsetNr;
            return r;
        }

        /// <summary>
        /// Holds the latest row per result or statement, for calls that take the owner rather than
        /// the row. Weak keys let entries vanish with their owner.
        /// </summary>
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, TMySqlBinds> LastRows =
            new System.Runtime.CompilerServices.ConditionalWeakTable<object, TMySqlBinds>();

        private static void SetLast(object owner, TMySqlBinds row)
        {
            // The old entry is removed first, since adding an existing key would throw. A null row
            // leaves no entry, so GetLast returns null at the end of the rows.
            LastRows.Remove(owner);
            if (row != null)
                LastRows.Add(owner, row);
        }

        private static TMySqlBinds GetLast(object owner)
        {
            TMySqlBinds r;
            return LastRows.TryGetValue(owner, out r) ? r : null;
        }

        /// <summary>The next row of the result, or null at its end (the handle keeps any error).</summary>
        public override object _mysql_fetch_row(object res)
        {
            TMySqlResultSet r = (TMySqlResultSet)res;
            TMySqlBinds row = null;
            // With a session, a protocol error goes to the session's handle and null is returned.
            // Without one, the exception propagates.
            if (r.Session != null)
                Run(r.Session, () => row = r.ReadRow());
            else
                row = r.ReadRow();
            // The row is recorded even when it is null, which clears the previous one.
            SetLast(res, row);
            return row;
        }

        private static void Lengths(TMySqlBinds row, ref int[] lengths)
        {
            // Without a row the array is left untouched.
            if (row == null)
                return;
            // The array is reallocated only when too short; a longer one keeps its stale tail. A
            // null value counts 0, so a three-column row with its middle value null gives [n0, 0,
            // n2].
            if (lengths == null || lengths.Length < row.Count)
                lengths = new int[row.Count];
            for (int i = 0; i < row.Count; i++)
                lengths[i] = row[i].IsNull ? 0 : row[i].Length;
        }

        public override void _mysql_fetch_lengths(object res, ref int[] lengths)
        {
            Lengths(GetLast(res), ref lengths);
        }

        public override bool _mysql_fetch_value_is_null(object row, uint fieldnr)
        {
            return ((TMySqlBinds)row)[(int)fieldnr].IsNull;
        }

        public override byte[] _mysql_fetch_value_arr(object row, uint fieldnr, out int offset, int len)
        {
            TMySqlBind b = ((TMySqlBinds)row)[(int)fieldnr];
            // Returns the row's whole buffer; the value starts at offset, so callers must read
            // from there.
            offset = b.Offset;
            return b.Buffer;
        }

        public override AnsiString _mysql_fetch_value_str(object row, uint fieldnr)
        {
            return new AnsiString(((TMySqlBinds)row)[(int)fieldnr].ToArray());
        }

        public override void _mysql_fetch_value_to_buff(object row, uint fieldnr, IntPtr buff, int len)
        {
            TMySqlBind b = ((TMySqlBinds)row)[(int)fieldnr];
            // Copies no more than the value holds: len 8 with a 20-byte value copies 8 bytes.
            Marshal.Copy(b.Buffer, b.Offset, buff, Math.Min(len, b.Length));
        }

        public override void _mysql_fetch_value_to_buff(object row, uint fieldnr, byte[] buff, int offset, int len)
        {
            TMySqlBind b = ((TMySqlBinds)row)[(int)fieldnr];
            Buffer.BlockCopy(b.Buffer, b.Offset, buff, offset, Math.Min(len, b.Length));
        }

        /// <summary>Copies the value and ends it with a zero byte, as a C string.</summary>
        public override void _mysql_fetch_value_to_str(object row, uint fieldnr, byte[] buff, int offset, int len)
        {
            TMySqlBind b = ((TMySqlBinds)row)[(int)fieldnr];
            int n = Math.Min(len, b.Length);
            Buffer.BlockCopy(b.Buffer, b.Offset, buff, offset, n);
            // The terminating zero is written only when it fits: a 10-byte buffer filled from
            // offset 0 by a 10-byte value gets none.
            if (offset + n < buff.Length)
                buff[offset + n] = 0;
        }

        /// <summary>
        /// One native copy per owner (result or statement), freed when replaced, by
        /// mysql_free_result or by mysql_stmt_close.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<object, IntPtr> Values =
            new System.Collections.Generic.Dictionary<object, IntPtr>();

        /// <summary>A native copy of the value, kept until the next value or the result's end.</summary>
        private static IntPtr ValuePtr(object owner, TMySqlBind b)
        {
            // The dictionary is static and shared by all users of the API, so access is serialized
            // by this lock.
            lock (Values)
            {
                FreeValue(owner);
                // At least one byte is allocated, so an empty value still gets a valid pointer.
                // The pointer from the owner's previous call is freed just above and must not be
                // used afterwards.
                IntPtr p = Marshal.AllocHGlobal(Math.Max(1, b.Length));
                if (b.Length > 0)
                    Marshal.Copy(b.Buffer, b.Offset, p, b.Length);
                Values[owner] = p;
                return p;
            }
        }

        private static void FreeValue(object owner)
        {
            lock (Values)
            {
                IntPtr p;
                if (Values.TryGetValue(owner, out p))
                {
                    Marshal.FreeHGlobal(p);
                    Values.Remove(owner);
                }
            }
        }

        public override IntPtr _mysql_fetch_value_ptr(object res, object row, uint fieldnr)
        {
            return ValuePtr(res, ((TMySqlBinds)row)[(int)fieldnr]);
        }

        // ---- prepared statements ----

        public override object mysql_stmt_init(object mysql)
        {
            // Each statement belongs to the session it was created on.
            return new TMySqlStmt((TMySqlSession)mysql);
        }

        public override int mysql_stmt_prepare(object stmt, string query, uint length)
        {
            TMySqlStmt st = (TMySqlStmt)stmt;
            // The query text is encoded with the system's default code page, unlike the UTF-8 used
            // for database names. The length is clamped as in mysql_real_query.
            byte[] data = Encoding.Default.GetBytes(FromPChar(query));
            return RunStmt(st, () => st.Prepare(data, (int)Math.Min(length, (uint)data.Length)));
        }

        public override void mysql_stmt_close(object stmt)
        {
            TMySqlStmt st = (TMySqlStmt)stmt;
            // The native value copy is freed even when the close reports an error.
            RunStmt(st, () => st.Close());
            FreeValue(stmt);
        }

        public override uint mysql_stmt_errno(object stmt)
        {
            return ((TMySqlStmt)stmt).errno;
        }

        public override AnsiString mysql_stmt_error(object stmt)
        {
            return ((TMySqlStmt)stmt).error;
        }

        public override long mysql_stmt_affected_rows(object stmt)
        {
            return ((TMySqlStmt)stmt).AffectedRows;
        }

        public override uint mysql_stmt_field_count(object stmt)
        {
            return (uint)((TMySqlStmt)stmt).fieldCount;
        }

        public override object mysql_stmt_result_metadata(object stmt)
        {
            TMySqlStmt st = (TMySqlStmt)stmt;
            if (st.fieldCount == 0)
                return null;
            // Each call builds a new result set over the statement's fields; null when it has
            // none.
            return new TMySqlResultSet(st.Session, st.ffields, st.fieldCount, null);
        }

        public override void mysql_stmt_free_result(object stmt)
        {
            TMySqlStmt st = (TMySqlStmt)stmt;
            RunStmt(st, () => st.FreeResult());
        }

        public override int mysql_stmt_fetch(object stmt)
        {
            object row;
            // The row is discarded here, but it is still recorded as the statement's last one.
            return _mysql_stmt_fetch(stmt, out row);
        }

        /// <summary>0 with the row, NoData at the end, 1 on error.</summary>
        public override int _mysql_stmt_fetch(object stmt, out object row)
        {
            TMySqlStmt st = (TMySqlStmt)stmt;
            TMySqlBinds bind = null;
            int status = 0;
            // A protocol error yields 1 with no row. Otherwise the status comes from Fetch.
            if (RunStmt(st, () => status = st.Fetch(ref bind)) != 0)
            {
                row = null;
                return 1;
            }
            row = bind;
            // Recording the row lets later column reads and value pointers find it through the
            // statement.
            SetLast(stmt, bind);
            return status;
        }

        public override int _mysql_stmt_execute(object stmt, TParamDescs Params, bool unicode)
        {
            TMySqlStmt st = (TMySqlStmt)stmt;
            return RunStmt(st, () => st.Execute(Params, unicode));
        }

        public override int _mysql_stmt_bind_result(object stmt, MYSQL_BIND[] bind)
        {
            TMySqlStmt st = (TMySqlStmt)stmt;
            // Without a result there is nothing to bind, and 0 is returned.
            if (st.Result == null)
                return 0;
            // The result's own binds are used when present, otherwise a fresh set with one entry
            // per field.
            return RunStmt(st, () => st.BindResult(st.Result.ResultBind ?? new TMySqlBinds(st.fieldCount)));
        }

        public override void _mysql_stmt_fetch_lengths(object row, ref int[] lengths)
        {
            Lengths((TMySqlBinds)row, ref lengths);
        }

        /// <summary>Copies the next piece of a long value into the buffer its bind points at.</summary>
        public override void _mysql_stmt_fetch_column(object stmt, ref MYSQL_BIND[] bind, uint column, uint offset)
        {
            TMySqlBinds row = GetLast(stmt);
            // With no row fetched, nothing is copied and the length is not written.
            if (row == null)
                return;
            TMySqlBind b = row[(int)column];
            // Copies the rest of the value from offset, up to buffer_length: a 100-byte value at
            // offset 60 with a 64-byte buffer gives 40 bytes, and at offset 120 none.
            int n = (int)Math.Min(bind[column].buffer_length, (uint)Math.Max(0, b.Length - (int)offset));
            if (n > 0 && bind[column].buffer != IntPtr.Zero)
                Marshal.Copy(b.Buffer, b.Offset + (int)offset, bind[column].buffer, n);
            // The full value length is written, not the size of the piece, so the caller can work
            // out how much remains.
            if (bind[column].length != IntPtr.Zero)
                Marshal.WriteInt32(bind[column].length, b.Length);
        }

        public override IntPtr _mysql_stmt_fetch_value_ptr(object stmt, uint fieldnr)
        {
            // The value comes from the row recorded by the statement's last fetch.
            TMySqlBinds row = GetLast(stmt);
            return ValuePtr(stmt, row[(int)fieldnr]);
        }

        public void Dispose()
        {
        }
    }
}

namespace Devart.MyDac.Units
{
    using Devart.MyDac;

    /// <summary>Unit MySqlApiDirectUni: the shared API over the provider's own protocol code.</summary>
    public sealed class MySqlApiDirectUni
    {
        /// <summary>
        /// One shared instance is enough, because per-connection state lives in the static tables
        /// keyed by handle rather than in the instance.
        /// </summary>
        public static TMySQLAPIDirect MyAPIDirect = new TMySQLAPIDirect();
    }
}
