/*
 * Wraps one MySQL session on top of a client API object chosen from three: embedded, direct or the
 * client library. Connect runs the setup in order: mysql_init, ApplyConnectOptions,
 * mysql_real_connect, decoding the server version, TryToApplyUseUnicode and then
 * CheckNoBackslashEscapesMode. The last two steps run SQL through a temporary command or recordset
 * bound back to this same connection, so FConnected must already be true when they run. Failed API
 * results go through the Check overloads, which raise EMyError after DoError and OnError have had
 * a chance to suppress it. AssignConnect lets another instance share the native handle without
 * owning it.
 */
namespace Devart.MyDac
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    using Devart.Dac;
    using Devart.MyDac.Units;
    
    [TUnitName("Devart.MyDac.MyClassesUni")]
    public partial class TMySQLConnection : TCRConnection
    {
        /// <summary>
        /// API object that every native call goes through; SetMySQLAPI picks it from FEmbedded and
        /// FDirect, and the constructor presets the direct one.
        /// </summary>
        protected internal TMySQLAPI FMySQLAPI;
        /// <summary>
        /// Native session handle from mysql_init; it is null while disconnected, and Disconnect
        /// closes it only when FNativeConnection says this instance owns it.
        /// </summary>
        protected internal object FMySQL;
        protected internal string FDatabase;
        protected internal int FPort;
        protected internal bool FCompress;
        protected internal bool FUseUnicode;
        protected internal string FCharset;
        /// <summary>
        /// Used both as MYSQL_OPT_CONNECT_TIMEOUT and as the command timeout of the statements that
        /// ExecStatement runs.
        /// </summary>
        protected internal int FConnectionTimeout;
        protected internal TMyProtocol FProtocol;
        protected internal bool FOptimizedBigInt;
        protected internal bool FNullForZeroDelphiDate;
        protected internal bool FEmbedded;
        protected internal bool FDirect;
        protected internal bool FCheckPrecision;
        protected internal bool FCheckBackslashes;
        /// <summary>
        /// Tells whether string literals still need backslash escaping; CheckNoBackslashEscapesMode
        /// recomputes it after each connect, and it stays true unless FCheckBackslashes is set.
        /// </summary>
        protected internal bool FNeedBackslashes;
        protected internal bool FAdditional;
        /// <summary>
        /// Owned list of NAME=VALUE options for the embedded server, freed in Destroy and handed to
        /// the embedded API before its library is loaded.
        /// </summary>
        protected internal TStringList FEmbParams;
        protected internal string FSSL_Chipher;
        protected internal string FSSL_CA;
        protected internal string FSSL_Key;
        protected internal string FSSL_Cert;
        /// <summary>
        /// Raw version text reported by the server; Connect decodes it into the three numeric
        /// fields below, which GetIsServer41 and TryToApplyUseUnicode compare against.
        /// </summary>
        protected internal string FServerVer;
        protected internal int FServerPrimaryVer;
        protected internal int FServerMinorVer;
        protected internal int FServerReleaseVer;
        /// <summary>
        /// Single-handler slots behind the GetMySQLConnection and ReturnMySQLConnection events; a
        /// newly added handler replaces the previous one.
        /// </summary>
        protected internal TGetMySQLConnection FGetMySQLConnection;
        protected internal TReturnMySQLConnection FReturnMySQLConnection;
        
        [return: TAliasType(typeof(TCRTransaction.__n06d4a1f28db97cde30976b5c))]
        protected internal override TCRTransaction.__n06d4a1f28db97cde30976b5c GetTransactionClass()
        {
            return TMySQLTransaction.li.ahk;
        }
        
        /// <summary>
        /// Must be called again after FEmbedded or FDirect changes, because the constructor assigns
        /// the direct API without consulting the flags; FEmbedded takes precedence over FDirect.
        /// </summary>
        protected internal void SetMySQLAPI()
        {
            if (this.FEmbedded)
            {
                this.FMySQLAPI = Devart.MyDac.Units.MySqlApiUni.MyAPIEmbedded;
            }
            else
            {
                if (this.FDirect)
                {
                    this.FMySQLAPI = Devart.MyDac.Units.MySqlApiDirectUni.MyAPIDirect;
                }
                else
                {
                    this.FMySQLAPI = Devart.MyDac.Units.MySqlApiUni.MyAPIClient;
                }
            }
        }
        
        /// <summary>
        /// Replaces all embedded options with the trimmed text, then normalizes the value of each
        /// path-valued key it knows; keys that are absent are left untouched.
        /// </summary>
        protected internal void SetEmbParamsStr(
                    [In] string EmbParams)
        {
            this.FEmbParams.Text = SysUtils.Trim(EmbParams);
            NormalizeEmbParamPath(this, "--basedir");
            NormalizeEmbParamPath(this, "--datadir");
            NormalizeEmbParamPath(this, "--character-sets-dir");
            NormalizeEmbParamPath(this, "--tmpdir");
            NormalizeEmbParamPath(this, "--log-bin");
            NormalizeEmbParamPath(this, "--log-bin-index");
        }
        
        protected internal bool EnableBCD
        {
            get
            {
                return base.EnableBCD;
            }
            set
            {
                base.EnableBCD = value;
            }
        }
        
        protected internal bool EnableFMTBCD
        {
            get
            {
                return base.EnableFMTBCD;
            }
            set
            {
                base.EnableFMTBCD = value;
            }
        }
        
        /// <summary>
        /// Forces the MyClassesUni unit's class constructor to run first, so unit-level state such
        /// as CurrentProjectOutputDir is initialized before any instance uses it.
        /// </summary>
        static TMySQLConnection()
        {
            RuntimeHelpers.RunClassConstructor(typeof(MyClassesUni).TypeHandle);
        }
        
        public TMySQLConnection() : 
                base()
        {
            // MYSQL_OPT_CONNECT_TIMEOUT takes seconds, so the default is 15 seconds.
            this.FConnectionTimeout = 15;
            this.FMySQL = null;
            this.FDirect = true;
            // Matches FDirect = true without calling SetMySQLAPI.
            this.FMySQLAPI = Devart.MyDac.Units.MySqlApiDirectUni.MyAPIDirect;
            this.FProtocol = TMyProtocol.mpDefault;
            this.FEmbParams = new TStringList();
            this.FCheckBackslashes = false;
            this.FNeedBackslashes = true;
        }
        
        /// <summary>
        /// The Disposed_ guard makes repeated calls harmless, so FEmbParams is freed at most once.
        /// </summary>
        public override void Destroy()
        {
            if (!this.Disposed_)
            {
                this.FEmbParams.Free();
                base.Destroy();
                this.Disposed_ = true;
            }
        }
        
        /// <summary>
        /// Copies settings only: the native handle, the SSL fields, the embedded options and the
        /// backslash flags are not copied.
        /// </summary>
        public override void Assign(
                    TCRConnection Source)
        {
            base.Assign(Source);
            TMySQLConnection connection = Source as TMySQLConnection;
            this.FConnectionTimeout = connection.FConnectionTimeout;
            this.FDatabase = connection.FDatabase;
            this.FPort = connection.FPort;
            this.FCompress = connection.FCompress;
            this.FUseUnicode = connection.FUseUnicode;
            this.FCharset = connection.FCharset;
            this.FProtocol = connection.FProtocol;
            this.FMySQLAPI = connection.FMySQLAPI;
            this.FDirect = connection.FDirect;
            this.FEmbedded = connection.FEmbedded;
            this.FOptimizedBigInt = connection.FOptimizedBigInt;
            this.FNullForZeroDelphiDate = connection.FNullForZeroDelphiDate;
            this.FCheckPrecision = connection.FCheckPrecision;
        }
        
        /// <summary>
        /// Shares Source's live handle instead of opening a new one: after first dropping its own
        /// session, this instance takes Source's FMySQL and transaction state and clears
        /// FNativeConnection, so a later Disconnect here forgets the handle without closing it. A
        /// null Source just leaves this instance disconnected, and assigning an instance to itself
        /// does nothing.
        /// </summary>
        public override void AssignConnect(
                    TCRConnection Source)
        {
            if (!Equals(Source, this))
            {
                this.Disconnect();
                if (Source != null)
                {
                    TMySQLConnection connection = Source as TMySQLConnection;
                    this.Assign(connection);
                    this.FMySQL = connection.FMySQL;
                    this.FInternalTransaction.AssignConnect(connection.FInternalTransaction);
                    this.FConnected = true;
                    this.FNativeConnection = false;
                }
            }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TGetMySQLConnection get_GetMySQLConnection()
        {
            return this.FGetMySQLConnection;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_GetMySQLConnection(
                    TGetMySQLConnection Value)
        {
            this.FGetMySQLConnection = Value;
        }
        
        /// <summary>
        /// Holds a single handler, because add overwrites the slot; remove clears it only when the
        /// given delegate is the one currently stored. Both accessors lock on the instance.
        /// </summary>
        [Browsable(false)]
        public event TGetMySQLConnection GetMySQLConnection
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_GetMySQLConnection(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if (this.get_GetMySQLConnection() == value)
                {
                    this.set_GetMySQLConnection(null);
                }
            }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TReturnMySQLConnection get_ReturnMySQLConnection()
        {
            return this.FReturnMySQLConnection;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_ReturnMySQLConnection(
                    TReturnMySQLConnection Value)
        {
            this.FReturnMySQLConnection = Value;
        }
        
        /// <summary>
        /// Same single-handler add and remove behaviour as GetMySQLConnection.
        /// </summary>
        [Browsable(false)]
        public event TReturnMySQLConnection ReturnMySQLConnection
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_ReturnMySQLConnection(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if (this.get_ReturnMySQLConnection() == value)
                {
                    this.set_ReturnMySQLConnection(null);
                }
            }
        }
        
        protected internal bool GetIsClient41()
        {
            if (this.FMySQLAPI == null)
            {
                System.Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 2162);
            }
            int isClient41;
            // A ClientStructVer of 0 also counts as a 4.1 client, along with cv410 and cv411.
            if ((this.FMySQLAPI.ClientStructVer == TClientStructVer.cv410) || (this.FMySQLAPI.ClientStructVer == TClientStructVer.cv411) || (this.FMySQLAPI.ClientStructVer == 0))
            {
                isClient41 = 1;
            }
            else
            {
                isClient41 = 0;
            }
            return isClient41 != 0;
        }
        
        protected internal bool GetIsServer41()
        {
            if (this.FMySQLAPI == null)
            {
                System.Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 2173);
            }
            int isServer41;
            // Only versions below 4.1 give false: 3.23 → false, 4.0 → false, 4.1 → true and 5.0 →
            // true.
            if ((this.FServerPrimaryVer < 5) && ((this.FServerPrimaryVer != 4) || (this.FServerMinorVer < 1)))
            {
                isServer41 = 0;
            }
            else
            {
                isServer41 = 1;
            }
            return isServer41 != 0;
        }
        
        [Browsable(false)]
        public bool IsClient41
        {
            get
            {
                return this.GetIsClient41();
            }
        }
        
        [Browsable(false)]
        public bool IsServer41
        {
            get
            {
                return this.GetIsServer41();
            }
        }
        
        /// <summary>
        /// Null and empty count as the same name, so switching between them changes nothing. The
        /// server's current database changes only while connected and only for a non-empty name; an
        /// empty value is just stored and is applied at the next connect through
        /// mysql_real_connect.
        /// </summary>
        protected internal void SetDatabase(
                    [In] string Value)
        {
            if ((this.FDatabase ?? "") != (Value ?? ""))
            {
                this.FDatabase = Value;
                if (this.FConnected && !string.IsNullOrEmpty(Value))
                {
                    this.Check(this.FMySQLAPI.mysql_select_db(this.FMySQL, new AnsiString(this.FDatabase).ToPChar), this.Component);
                }
            }
        }
        
        /// <summary>
        /// Runs one SQL statement on a throwaway command that uses this connection's timeout; the
        /// command is freed even when execution throws.
        /// </summary>
        protected internal void ExecStatement(
                    [In] string SQL)
        {
            TMySQLCommand command = new TMySQLCommand();
            try
            {
                command.SetConnection(this);
                command.Component = this.Component;
                command.SetSQL(SQL);
                command.FCommandTimeout = this.FConnectionTimeout;
                command.Execute(1);
            }
            finally
            {
                command.Free();
            }
        }
        
        /// <summary>
        /// Servers 4.1 and later receive a SET NAMES: utf8 when FUseUnicode is set, otherwise
        /// FCharset if it is non-empty, otherwise nothing. On 4.0 or earlier servers FUseUnicode is
        /// forced off, so MySQLError and MySQLStmtError then read error text as ANSI instead of
        /// UTF-8.
        /// </summary>
        protected internal void TryToApplyUseUnicode()
        {
            if (this.FServerPrimaryVer >= 4)
            {
                if ((this.FServerPrimaryVer != 4) || (this.FServerMinorVer != 0))
                {
                    if (this.FUseUnicode)
                    {
                        this.ExecStatement("SET NAMES utf8");
                        return;
                    }
                    if (!string.IsNullOrEmpty(this.FCharset))
                    {
                        this.ExecStatement("SET NAMES " + this.FCharset);
                    }
                    return;
                }
            }
            this.FUseUnicode = false;
        }
        
        /// <summary>
        /// Reads the session's sql_mode through a temporary recordset bound to this connection; it
        /// returns null when the query yields no row or a NULL value.
        /// </summary>
        private static string GetSqlMode([In] TMySQLConnection Self)
        {
            string result = default(string);
            object fieldValue = default(object);
            TMySQLRecordset recordset = new TMySQLRecordset();
            try
            {
                recordset.FCommand.FConnection = Self;
                recordset.FCommand.SQL = "SELECT @@session.sql_mode";
                recordset.SetProp(27, false);
                recordset.SetProp(25, true);
                recordset.SetProp(22, true);
                recordset.Open();
                if (recordset.RecordCount != 0)
                {
                    IntPtr recBuf = IntPtr.Zero;
                    // Buffer for the single row read here; it is released in the finally block
                    // only if it was actually allocated.
                    recordset.AllocRecBuf(ref recBuf);
                    try
                    {
                        recordset.GetNextRecord(recBuf);
                        if (!recordset.GetNull(1, recBuf))
                        {
                            // Field 1 is the query's only column.
                            recordset.GetFieldAsVariant(1, recBuf, ref fieldValue);
                            result = Convert.ToString(fieldValue);
                        }
                    }
                    finally
                    {
                        if (recBuf != IntPtr.Zero)
                        {
                            recordset.FreeRecBuf(recBuf);
                        }
                    }
                }
            }
            finally
            {
                recordset.Free();
            }
            return result;
        }
        
        /// <summary>
        /// Runs between mysql_init and mysql_real_connect, because the options must be set on the
        /// handle before connecting. The connect timeout is always set. SSL and HTTP are configured
        /// separately, and any other non-default protocol is translated into a client option.
        /// </summary>
        private static void ApplyConnectOptions([In] TMySQLConnection Self)
        {
            Self.Check(Self.FMySQLAPI.mysql_options(Self.FMySQL, TMySqlOption.MYSQL_OPT_CONNECT_TIMEOUT, ref Self.FConnectionTimeout), Self.Component);
            if (Self.FMySQLAPI is TMySQLAPIDirect)
            {
                (Self.FMySQLAPI as TMySQLAPIDirect).SetIOHandler(Self.FMySQL, Self.FIOHandler);
            }
            if (Self.FProtocol == TMyProtocol.mpSSL)
            {
                // The key, certificate and CA paths are rewritten in place to forward slashes
                // before being passed on, so the stored fields keep that form afterwards.
                Self.FSSL_Key = SysUtils.StringReplace(Self.FSSL_Key, "\\", "/", TReplaceFlags.rfReplaceAll);
                Self.FSSL_Cert = SysUtils.StringReplace(Self.FSSL_Cert, "\\", "/", TReplaceFlags.rfReplaceAll);
                Self.FSSL_CA = SysUtils.StringReplace(Self.FSSL_CA, "\\", "/", TReplaceFlags.rfReplaceAll);
                Self.FMySQLAPI.mysql_ssl_set(Self.FMySQL, new AnsiString(Self.FSSL_Key).ToPChar, new AnsiString(Self.FSSL_Cert).ToPChar, new AnsiString(Self.FSSL_CA).ToPChar, null, new AnsiString(Self.FSSL_Chipher).ToPChar);
            }
            else if (Self.FProtocol == TMyProtocol.mpHttp)
            {
                // HTTP tunnelling is available only through the direct API; with any other API a
                // DatabaseError is raised.
                if (!((Self.FMySQLAPI is TMySQLAPIDirect) != false))
                {
                    Db.DatabaseError("Wrong protocol", null);
                }
                (Self.FMySQLAPI as TMySQLAPIDirect).SetHttpOptions(Self.FMySQL, Self.HttpOptions);
            }
            else if (Self.FProtocol != TMyProtocol.mpDefault)
            {
                int optionValue;
                MYSQL_PROTOCOL_TYPE protocolType;
                // A 4.1 client accepts an explicit protocol choice. An older client can only be
                // switched to named pipes, and for TCP, socket or memory it gets no option at all,
                // so the library default applies.
                if (Self.IsClient41)
                {
                    protocolType = MYSQL_PROTOCOL_TYPE.MYSQL_PROTOCOL_DEFAULT;
                    switch (Self.FProtocol)
                    {
                        case TMyProtocol.mpTCP:
                        {
                            protocolType = MYSQL_PROTOCOL_TYPE.MYSQL_PROTOCOL_TCP;
                        }
                            break;
                        case TMyProtocol.mpPipe:
                        {
                            protocolType = MYSQL_PROTOCOL_TYPE.MYSQL_PROTOCOL_PIPE;
                        }
                            break;
                        case TMyProtocol.mpSocket:
                        {
                            protocolType = MYSQL_PROTOCOL_TYPE.MYSQL_PROTOCOL_SOCKET;
                        }
                            break;
                        case TMyProtocol.mpMemory:
                        {
                            protocolType = MYSQL_PROTOCOL_TYPE.MYSQL_PROTOCOL_MEMORY;
                        }
                            break;
                        default:
                        {
                            Db.DatabaseError("Wrong protocol", null);
                        }
                            break;
                    }
                    optionValue = (int)protocolType;
                    Self.Check(Self.FMySQLAPI.mysql_options(Self.FMySQL, TMySqlOption.MYSQL_OPT_PROTOCOL, ref optionValue), Self.Component);
                }
                else if (Self.FProtocol == TMyProtocol.mpPipe)
                {
                    optionValue = 0;
                    Self.Check(Self.FMySQLAPI.mysql_options(Self.FMySQL, TMySqlOption.MYSQL_OPT_NAMED_PIPE, ref optionValue), Self.Component);
                }
            }
        }
        
        /// <summary>
        /// When Additional is off, the base handling runs. When it is on, OnError is called
        /// directly, and the reconnect and reexecute values it returns are discarded, so only Fail
        /// takes effect.
        /// </summary>
        protected internal override void DoError(
                    Exception E,
                    ref bool Fail)
        {
            if (!this.Additional)
            {
                base.DoError(E, ref Fail);
                return;
            }
            bool reconnect = false;
            bool reexecute = false;
            TConnLostCause connLostCause = default(TConnLostCause);
            if (this.OnError != null)
            {
                this.OnError(E, ref Fail, ref reconnect, ref reexecute, 0, ref connLostCause);
            }
        }
        
        /// <summary>
        /// Strips one leading slash or backslash. For --basedir, a value that then starts with '.'
        /// is prefixed with the project output directory, and finally all backslashes become
        /// forward slashes. Example: "\.\emb" → ".\emb" → with output dir "bin" → "bin\.\emb" →
        /// "bin/./emb".
        /// </summary>
        private static void NormalizeEmbParamPath([In] TMySQLConnection Self, [In] string ParamName)
        {
            string paramValue = Self.FEmbParams.get_Values(ParamName);
            if (!string.IsNullOrEmpty(paramValue))
            {
                if (!string.IsNullOrEmpty(paramValue))
                {
                    if ((paramValue[0] == '/') || (paramValue[0] == '\\'))
                    {
                        // Copy is 1-based here, so starting at 2 drops the first character.
                        paramValue = System.Copy(paramValue, 2, 0x7fffffff);
                    }
                }
                if (!string.IsNullOrEmpty(paramValue) && (paramValue[0] == '.') && (ParamName == "--basedir") && !string.IsNullOrEmpty(MyClassesUni.CurrentProjectOutputDir))
                {
                    paramValue = SysUtils.IncludeTrailingBackslash(MyClassesUni.CurrentProjectOutputDir) + paramValue;
                }
                paramValue = SysUtils.StringReplace(paramValue, "\\", "/", TReplaceFlags.rfReplaceAll);
                Self.FEmbParams.set_Values(ParamName, paramValue);
            }
        }
        
        [Browsable(false)]
        public int ServerPrimaryVer
        {
            get
            {
                return this.FServerPrimaryVer;
            }
        }
        
        [Browsable(false)]
        public int ServerMinorVer
        {
            get
            {
                return this.FServerMinorVer;
            }
        }
        
        [Browsable(false)]
        public int ServerReleaseVer
        {
            get
            {
                return this.FServerReleaseVer;
            }
        }
        
        /// <summary>
        /// Does nothing if already connected. An EFailOver is swallowed and leaves the state as it
        /// was when raised. Any other exception triggers a best-effort Disconnect, whose own errors
        /// are ignored, and is then rethrown.
        /// </summary>
        public override void Connect(
                    [In] string ConnectString)
        {
            if (!this.FConnected)
            {
                this.FServerVer = "";
                this.FServerPrimaryVer = 0;
                this.FServerMinorVer = 0;
                // The embedded API gets its options before CheckMySQLLib, because loading the
                // library may start the embedded server with them.
                if (this.FMySQLAPI is TMySQLAPIEmbedded)
                {
                    (this.FMySQLAPI as TMySQLAPIEmbedded).Params = this.FEmbParams;
                }
                this.FMySQLAPI.CheckMySQLLib();
                try
                {
                    // A stale handle from an earlier session is closed before a new one is
                    // created.
                    if (this.FMySQL != null)
                    {
                        this.Disconnect();
                    }
                    if (this.FMySQL != null)
                    {
                        System.Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 1887);
                    }
                    this.FMySQL = this.FMySQLAPI.mysql_init(this.FMySQL);
                    this.Check(this.FMySQL, this.Component);
                    ApplyConnectOptions(this);
                    // The base flag value grows by 65536 for a 4.1 client and by 0x20 for
                    // compression; with both it comes to 2 + 65536 + 32 = 65570.
                    uint clientFlags = 0x2u;
                    if (this.IsClient41)
                    {
                        clientFlags += 65536;
                    }
                    if (this.FCompress)
                    {
                        clientFlags += 0x20;
                    }
                    string host;
                    if (string.IsNullOrEmpty(this.FServer))
                    {
                        // The literal carries its own terminator, matching the PChar form used for
                        // a named server.
                        host = "localhost\0";
                    }
                    else
                    {
                        host = new AnsiString(this.FServer).ToPChar;
                    }
                    this.Check(this.FMySQLAPI.mysql_real_connect(this.FMySQL, host, new AnsiString(this.FUsername).ToPChar, new AnsiString(this.FPassword).ToPChar, new AnsiString(this.FDatabase).ToPChar, ((uint)this.FPort), null, clientFlags), this.Component);
                    // Set before base.Connect and the version-dependent steps, because
                    // TryToApplyUseUnicode and CheckNoBackslashEscapesMode run SQL through this
                    // connection.
                    this.FConnected = true;
                    this.FNativeConnection = true;
                    base.Connect(ConnectString);
                    this.FServerVer = new AnsiString(this.FMySQLAPI.mysql_get_server_info(this.FMySQL).Data).ToString();
                    MyCallUni.DecodeVersion(this.FServerVer, out this.FServerPrimaryVer, out this.FServerMinorVer, out this.FServerReleaseVer);
                    this.TryToApplyUseUnicode();
                    this.CheckNoBackslashEscapesMode();
                }
                catch (EFailOver)
                {
                }
                catch (Exception)
                {
                    try
                    {
                        this.Disconnect();
                    }
                    catch (Exception)
                    {
                    }
                    throw;
                }
            }
        }
        
        /// <summary>
        /// Clears the handle and the connected flag even for a shared handle from AssignConnect,
        /// which is forgotten rather than closed.
        /// </summary>
        public override void Disconnect()
        {
            if ((this.FMySQL != null) && this.FNativeConnection)
            {
                this.FMySQLAPI.mysql_close(this.FMySQL);
            }
            this.FMySQL = null;
            this.FConnected = false;
        }
        
        /// <summary>
        /// Null results, as from mysql_init, count as failure.
        /// </summary>
        public virtual void Check(
                    [In] object Status,
                    object Component)
        {
            if (Status == null)
            {
                this.MySQLError(Component);
            }
        }
        
        /// <summary>
        /// Any non-zero status code counts as failure.
        /// </summary>
        public virtual void Check(
                    [In] int Status,
                    object Component)
        {
            if (Status != 0)
            {
                this.MySQLError(Component);
            }
        }
        
        /// <summary>
        /// Checks the handle's last error number instead of a returned status.
        /// </summary>
        public virtual void Check(
                    object Component)
        {
            if (this.FMySQLAPI.mysql_errno(this.FMySQL) != 0u)
            {
                this.MySQLError(Component);
            }
        }
        
        /// <summary>
        /// Answers the MySQL-specific property ids from its own fields; id 49 asks the server
        /// handle for the last generated insert id. Every other id goes to the base class.
        /// </summary>
        public override bool GetProp(int Prop, [Variant] ref object Value)
        {
            bool result = true;
            switch (Prop)
            {
                case 38:
                {
                    Value = this.FDatabase;
                }
                    break;
                case 39:
                {
                    Value = this.FPort;
                }
                    break;
                case 1001:
                {
                    Value = this.FConnectionTimeout;
                }
                    break;
                case 49:
                {
                    Value = this.FMySQLAPI.mysql_insert_id(this.FMySQL);
                }
                    break;
                case 1009:
                {
                    Value = this.FCharset;
                }
                    break;
                case 1007:
                {
                    Value = this.FCompress;
                }
                    break;
                case 1018:
                {
                    Value = this.FUseUnicode;
                }
                    break;
                case 1035:
                {
                    Value = this.FCheckBackslashes;
                }
                    break;
                case 1036:
                {
                    Value = this.FNeedBackslashes;
                }
                    break;
                default:
                {
                    result = base.GetProp(Prop, ref Value);
                }
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Valid only while both the API and the handle exist and mysql_ping returns 0; the result
        /// is cached in FIsValid.
        /// </summary>
        public override bool CheckIsValid()
        {
            this.FIsValid = (((this.FMySQLAPI != null) && (this.FMySQL != null)) && (this.FMySQLAPI.mysql_ping(this.FMySQL) == 0)) && (this.FMySQLAPI.mysql_ping(this.FMySQL) == 0);
            return this.FIsValid;
        }
        
        /// <summary>
        /// Pos is 1-based and gives 0 when the text is absent, so a mode such as
        /// "STRICT_TRANS_TABLES,NO_BACKSLASH_ESCAPES" makes FNeedBackslashes false. This needs a
        /// live connection because GetSqlMode runs a query.
        /// </summary>
        protected internal void CheckNoBackslashEscapesMode()
        {
            if (this.FCheckBackslashes)
            {
                this.FNeedBackslashes = SysUtils.Pos("NO_BACKSLASH_ESCAPES", SysUtils.UpperCase(GetSqlMode(this))) <= 0;
            }
            else
            {
                this.FNeedBackslashes = true;
            }
        }
        
        /// <summary>
        /// Built from the decoded numbers, so components 5, 1 and 73 give "5.1.73", without any
        /// suffix that FServerVer may carry.
        /// </summary>
        public override string GetServerVersion()
        {
            return string.Concat(SysUtils.IntToStr(this.FServerPrimaryVer), ".", SysUtils.IntToStr(this.FServerMinorVer), ".", SysUtils.IntToStr(this.FServerReleaseVer));
        }
        
        public override string GetServerVersionFull()
        {
            return this.FServerVer;
        }
        
        /// <summary>
        /// Can be called before connecting: if the client library is not yet loaded, it is loaded
        /// the same way Connect does, embedded options included.
        /// </summary>
        public override string GetClientVersion()
        {
            string result;
            if (this.FMySQLAPI.LoadedMySQLLib())
            {
                result = this.FMySQLAPI.ClientVer;
            }
            else
            {
                if (this.FMySQLAPI is TMySQLAPIEmbedded)
                {
                    (this.FMySQLAPI as TMySQLAPIEmbedded).Params = this.FEmbParams;
                }
                this.FMySQLAPI.CheckMySQLLib();
                result = this.FMySQLAPI.ClientVer;
            }
            return result;
        }
        
        public uint GetThreadId()
        {
            if (this.FMySQLAPI == null)
            {
                System.Assert("Assertion failure", "D:\\Projects\\Delphi\\Dac\\MySql\\Source\\MyClasses.pas", 2191);
            }
            return this.MySQLAPI.mysql_thread_id(this.FMySQL);
        }
        
        [Browsable(false)]
        public TMySQLAPI MySQLAPI
        {
            get
            {
                return this.FMySQLAPI;
            }
        }
        
        [Browsable(false)]
        public object MySQL
        {
            get
            {
                return this.FMySQL;
            }
        }
        
        /// <summary>
        /// FUseUnicode decides whether the error text is read as UTF-8 or as ANSI. Fail starts
        /// true, and DoError may clear it: the error is then thrown, or, when Fail was cleared, a
        /// silent Abort is raised instead. The finally block frees the error object only when it
        /// was not thrown.
        /// </summary>
        public void MySQLError(
                    object Component)
        {
            uint errorCode = this.FMySQLAPI.mysql_errno(this.FMySQL);
            bool fail = false;
            AnsiString errorText = this.FMySQLAPI.mysql_error(this.FMySQL);
            string message;
            if (this.FUseUnicode)
            {
                message = System.UTF8Decode(errorText);
            }
            else
            {
                message = new AnsiString(errorText.Data).ToString();
            }
            EMyError error = new EMyError((int)errorCode, message);
            try
            {
                error.Component = Component;
                fail = true;
                if (this.OnError != null)
                {
                    this.DoError(error, ref fail);
                }
                if (fail)
                {
                    throw error;
                }
                SysUtils.Abort();
            }
            finally
            {
                if (!fail)
                {
                    error.Free();
                }
            }
        }
        
        /// <summary>
        /// Statement-level counterpart of Check, reading the error from the statement handle
        /// instead of the connection.
        /// </summary>
        public virtual void CheckStmt(
                    object stmt,
                    [In] int Status,
                    object Component)
        {
            if (Status != 0)
            {
                this.MySQLStmtError(stmt, Component);
            }
        }
        
        /// <summary>
        /// Builds and routes the error like MySQLError, but does not free the error object when
        /// Abort is raised instead.
        /// </summary>
        public void MySQLStmtError(
                    object stmt,
                                    object Component)
        {
            uint errorCode = this.FMySQLAPI.mysql_stmt_errno(stmt);
            AnsiString errorText = this.FMySQLAPI.mysql_stmt_error(stmt);
            string message;
            if (this.FUseUnicode)
            {
                message = System.UTF8Decode(errorText);
            }
            else
            {
                message = new AnsiString(errorText.Data).ToString();
            }
            EMyError error = new EMyError((int)errorCode, message);
            error.Component = Component;
            bool fail = true;
            if (this.OnError != null)
            {
                this.DoError(error, ref fail);
            }
            if (fail)
            {
                throw error;
            }
            SysUtils.Abort();
        }
        /// <summary>
        /// Switches DoError between the base handling and the direct OnError call.
        /// </summary>
        [Browsable(false)]
        public bool Additional
        {
            get
            {
                return this.FAdditional;
            }
            set
            {
                this.FAdditional = value;
            }
        }
        [Browsable(false)]
        public bool Reconnected
        {
            get
            {
                return this.FReconnected;
            }
            set
            {
                this.FReconnected = value;
            }
        }
    }
}
