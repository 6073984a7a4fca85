/*
 * Manages one Oracle client session through two call-interface styles: the older LDA/HDA logon and
 * the handle-based service context. It covers logon, logoff, session settings and sharing native
 * handles with other objects. Connect takes a process-wide lock to keep all live connections on
 * one home and direct setting, picks a call style, and branches into plain, pooled or MTS-pooled
 * logon. It then applies failover, NLS, charset, optimizer, client identifier and schema settings.
 * Most session settings are sent as SQL through the one internal command from GetCommand, and
 * server facts such as version, string size and schema are computed lazily and cleared on
 * Disconnect.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac;
using Devart.Dac.Units;
using Devart.Odac.Units;

using TCRTransactionClass = Devart.Dac.TCRTransaction.__n06d4a1f28db97cde30976b5c;

namespace Devart.Odac
{
    public partial class TOCIConnection : TCRConnection {
        /// <summary>
        /// When true, Busy, BusyWait and Release use the hBusy mutex, and an OCI73 logon switches
        /// on the client library's thread safety if it is off; when false those three calls do
        /// nothing.
        /// </summary>
        internal bool FThreadSafety;
        /// <summary>
        /// Cached maximum string length; 0 means not yet computed, and both Disconnect and a
        /// char-length change through SetProp reset it so GetMaxStringSize works it out again.
        /// </summary>
        internal ushort FMaxStringSize;
        internal TOCICallStyle FOCICallStyle;
        /// <summary>
        /// Starts equal to FOCICallStyle on each connect, but OCIConnectL90 lowers it to OCI73 for
        /// servers below 8000 when that style is available, so commands can use a different style
        /// than the logon did.
        /// </summary>
        internal TOCICallStyle FOCICallStyleCommand;
        /// <summary>
        /// Last error code recorded by OraError; OCI73 codes are stored as positive values after
        /// Math.Abs.
        /// </summary>
        internal int FLastError;
        internal TConnectMode FConnectMode;
        internal bool FEnableIntegers;
        internal bool FEnableLargeint;
        internal bool FEnableNumbers;
        internal bool FEnableWideOraClob;
        internal string FInternalName;
        /// <summary>
        /// Internal command created on the first GetCommand call and reused by every SQL helper in
        /// this class; each helper replaces its SQL and parameters, so these helpers must not
        /// interleave. Freed in Destroy.
        /// </summary>
        internal TOCICommand FCommand;
        /// <summary>
        /// Version cache: the full banner, the short dotted form made by GetShortVersion and the
        /// numeric form from VersionStrToWord; all three are cleared at the start of Connect and in
        /// Disconnect, and an empty or 0 value triggers a new lookup.
        /// </summary>
        internal string FOracleVersionSt;
        internal string FOracleVersionFull;
        internal ushort FOracleVersion;
        /// <summary>
        /// When set, logon reuses this connection's server handle and passes its session as proxy
        /// credentials instead of attaching to FServer, and failover registration is skipped.
        /// </summary>
        internal TOCIConnection FProxyConnection;   // used to create proxy connections
        internal bool FDisconnectMode;                 // disconnect mode
        internal int FConnectionTimeout;
        internal string FOCIPoolName;
        internal bool FStatementCache;
        internal int FStatementCacheSize;
        internal string FHomeName;
        internal bool FDirect;
        internal bool FUnicodeEnv;
        internal TConnectionType FConnectionType;
        internal string FClientIdentifier;
        internal TOptimizerMode FOptimizerMode;
        internal string FSchema;
        /// <summary>
        /// Memo of GetCachedSchema's result; cleared whenever SetCurrentSchema succeeds and on
        /// Disconnect.
        /// </summary>
        internal string FCachedSchema;
        internal bool FEnableSQLTimeStamp;
        internal bool FIntervalAsString;
        internal int FSmallintPrecision;
        internal int FIntegerPrecision;
        internal int FLargeIntPrecision;
        internal int FFloatPrecision;
        internal int FBCDPrecision;
        internal int FBCDScale;
        internal int FFmtBCDPrecision;
        internal int FFmtBCDScale;
        /// <summary>
        /// Five NLS entries indexed by TNlsParamType cast to byte; the constructor fills Name,
        /// SetNlsParam marks user-set values, and only user-set entries are reapplied at logon and
        /// keep their value across Disconnect.
        /// </summary>
        internal TNlsSessionParam[] FNlsParams = new TNlsSessionParam[5];
        internal string FCharset;
        /// <summary>
        /// Numeric id resolved from FCharset by GetSessionParameters, and 0 when no charset is set
        /// or the connection is closed.
        /// </summary>
        internal ushort FCharsetId;
        /// <summary>
        /// Bytes per character; when FQueryCharLength is set it comes from the server, otherwise it
        /// is the value given through SetProp.
        /// </summary>
        internal ushort FCharLength;
        internal bool FQueryCharLength;
        internal bool FUseUnicode;

        // native handles
        internal PCDA LDA;
        internal IntPtr HDA;
        internal IntPtr hSvcCtx;
        internal IntPtr hServer;
        internal IntPtr hSession;
        /// <summary>
        /// hOCIError and hOCIEnv are copied from the shared OraCallUni values or from the MTS
        /// helper rather than allocated here, so Disconnect only zeroes them and never frees them.
        /// </summary>
        internal IntPtr hOCIError;
        internal IntPtr hOCIEnv;
        internal IntPtr hOCIAuthInfo;
        /// <summary>
        /// Win32 mutex handle created in the constructor and closed in Destroy; it is what Busy,
        /// BusyWait and Release wait on and release.
        /// </summary>
        internal int hBusy;
        /// <summary>
        /// Service context enlisted in a distributed transaction; non-zero only between Enlist and
        /// UnEnlist, and the same handle as hSvcCtx for MTS-pooled connections.
        /// </summary>
        internal IntPtr hMTSSvcCtx;

        protected internal TFailoverCallback FOnFailover;    // event handler for failover
        /// <summary>
        /// Called by OraError for success-with-info results in place of raising.
        /// </summary>
        protected internal TInfoMessageCallback FOnInfoMessage; // event handler for error messages

        /// <summary>
        /// Takes the precision defaults from the OraClassesUni globals, splits each BCD precision
        /// setting into precision and scale, names the five NLS entries and creates an unowned busy
        /// mutex. Char length starts at 1 with server querying off.
        /// </summary>
        public TOCIConnection() {
            FAutoCommit = true;
            FThreadSafety = true;
            FOCICallStyle = TOCICallStyle.None;
            FEnableIntegers = true;
            FEnableWideOraClob = Devart.Odac.Units.OraClassesUni.EnableWideOraClob;
            FCharLength = 1;
            FInternalName = "";
            FSmallintPrecision = Devart.Odac.Units.OraClassesUni.SmallintPrecision;
            FIntegerPrecision = Devart.Odac.Units.OraClassesUni.IntegerPrecision;
            FLargeIntPrecision = Devart.Odac.Units.OraClassesUni.LargeIntPrecision;
            FFloatPrecision = Devart.Odac.Units.OraClassesUni.FloatPrecision;
            Devart.Odac.Units.OraClassesUni.GetPrecAndScale(Devart.Odac.Units.OraClassesUni.BCDPrecision, ref this.FBCDPrecision, ref this.FBCDScale);
            Devart.Odac.Units.OraClassesUni.GetPrecAndScale(Devart.Odac.Units.OraClassesUni.FmtBCDPrecision, ref this.FFmtBCDPrecision, ref this.FFmtBCDScale);
            FNlsParams[(byte)TNlsParamType.nlsDateLanguage].Name = "NLS_DATE_LANGUAGE";
            FNlsParams[(byte)TNlsParamType.nlsDateFormat].Name = "NLS_DATE_FORMAT";
            FNlsParams[(byte)TNlsParamType.nlsTimeStampFormat].Name = "NLS_TIMESTAMP_FORMAT";
            FNlsParams[(byte)TNlsParamType.nlsTimeStampTZFormat].Name = "NLS_TIMESTAMP_TZ_FORMAT";
            FNlsParams[(byte)TNlsParamType.nlsNumericCharacters].Name = "NLS_NUMERIC_CHARACTERS";
            hBusy = Windows.CreateMutex(IntPtr.Zero, false, "");
        }

        /// <summary>
        /// Guarded by Disposed_, so a second call does nothing. Disconnect runs first so handles
        /// and the connection count are released before the internal command, the mutex and the
        /// base object go.
        /// </summary>
        public override void Destroy() {
            if (!this.Disposed_) {
                Disconnect();
                FCommand.Free();
                Windows.CloseHandle(hBusy);
                base.Destroy();
                this.Disposed_ = true;
            }
        }

        /// <summary>
        /// Builds one anonymous PL/SQL block whose output binds carry the bytes-per-character
        /// value, the NLS session settings and, when a charset name is set, its numeric id, then
        /// copies them into FCharLength, FNlsParams and FCharsetId. Does nothing when disconnected
        /// or under OCILite. Called at logon, lazily by GetNlsParam, and by SetProp when the char
        /// length or charset changes.
        /// </summary>
        internal void GetSessionParameters() {
            if (FConnected && !OraCallUni.OCILite) {
                TOCICommand Command = GetCommand();
                FCharsetId = 0;
                // The charset lookup needs a server at 8000 or above, which also guarantees the
                // timestamp binds exist so the charset binds sit at indices 6 and 7.
                bool QueryCharset = !string.IsNullOrEmpty(FCharset) && GetOracleVersion() >= 8000;

                // CharLength is the byte length of Chr(65536), falling back to that of Chr(256)
                // and then to 1 when the character cannot be formed, which gives the widest
                // character of the session charset. The loop copies matching rows of
                // nls_session_parameters into output binds.
                string SQL = "declare" +
                             "  cursor NlsParamsCursor is" +
                             "    SELECT * FROM nls_session_parameters;" +
                             "begin" +
                             "  SELECT Nvl(Lengthb(Chr(65536)), Nvl(Lengthb(Chr(256)), 1))" +
                             "    INTO :CharLength FROM dual;" +
                             "  for NlsRecord in NlsParamsCursor loop" +
                             "    if NlsRecord.parameter = 'NLS_DATE_LANGUAGE' then" +
                             "      :NlsDateLanguage := NlsRecord.value;" +
                             "    elsif NlsRecord.parameter = 'NLS_DATE_FORMAT' then" +
                             "      :NlsDateFormat := NlsRecord.value;" +
                             "    elsif NlsRecord.parameter = 'NLS_NUMERIC_CHARACTERS' then" +
                             "      :NlsNumericCharacters := NlsRecord.value;";
                // Timestamp format binds exist only for version 8000 and up; GetParam(4) and
                // GetParam(5) are read under the same test, so the two tests must stay in step.
                if (GetOracleVersion() >= 8000)
                    SQL = SQL +
                          "    elsif NlsRecord.parameter = 'NLS_TIMESTAMP_FORMAT' then" +
                          "      :NlsTimeStampFormat := NlsRecord.value;" +
                          "    elsif NlsRecord.parameter = 'NLS_TIMESTAMP_TZ_FORMAT' then" +
                          "      :NlsTimeStampTZFormat := NlsRecord.value;";
                SQL = SQL + "    end if;" + "  end loop;";
                if (QueryCharset)
                    SQL = SQL + "  SELECT NLS_CHARSET_ID(:Charset) INTO :CharsetId FROM dual;";
                SQL = SQL + "end;";
                Command.SetSQL(SQL);

                // Bind indices follow order of appearance: 0 CharLength, 1 date language, 2 date
                // format, 3 numeric characters, 4 and 5 timestamp formats, 6 Charset, 7 CharsetId.
                // Every bind starts as a 40-wide output of data type 1 and the exceptions are set
                // just after.
                for (int I = 0; I < Command.Params.Count; I++) {
                    TOraParamDesc Param = FCommand.Params[I] as TOraParamDesc;
                    Param.SetDataType(1);
                    Param.SetParamType(TParamDirection.pdOutput);
                    Param.SetSize(40);
                }
                // The char-length and charset-id binds get data type 4, and the charset name
                // becomes an input carrying FCharset.
                Command.GetParam(0).SetDataType(4);
                if (QueryCharset) {
                    Command.GetParam(6).SetParamType(TParamDirection.pdInput);
                    Command.GetParam(6).SetValue(FCharset);
                    Command.GetParam(7).SetDataType(4);
                }

                // Any exception from execution is discarded, so the values below are read from the
                // binds whether or not the block ran.
                try {
                    Command.Execute(1);
                } catch {
                }

                object ParamValue;
                // FCharLength is overwritten only in query mode; a null result falls back to 1.
                if (FQueryCharLength) {
                    ParamValue = FCommand.GetParam(0).GetValue();
                    if (Variants.VarIsNull(ParamValue))
                        FCharLength = 1;
                    else
                        FCharLength = Convert.ToUInt16(ParamValue);
                }
                FNlsParams[(byte)TNlsParamType.nlsDateLanguage].Value = MemUtils._VarToStr(Command.GetParam(1).GetValue());
                FNlsParams[(byte)TNlsParamType.nlsDateFormat].Value = MemUtils._VarToStr(Command.GetParam(2).GetValue());
                FNlsParams[(byte)TNlsParamType.nlsNumericCharacters].Value = MemUtils._VarToStr(Command.GetParam(3).GetValue());
                if (GetOracleVersion() >= 8000) {
                    FNlsParams[(byte)TNlsParamType.nlsTimeStampFormat].Value = MemUtils._VarToStr(Command.GetParam(4).GetValue());
                    FNlsParams[(byte)TNlsParamType.nlsTimeStampTZFormat].Value = MemUtils._VarToStr(Command.GetParam(5).GetValue());
                }
                // A null id means the server did not recognise FCharset; RaiseError then throws
                // with FCharsetId still 0 from the reset at the top.
                if (QueryCharset) {
                    ParamValue = Command.GetParam(7).GetValue();
                    if (Variants.VarIsNull(ParamValue))
                        RaiseError("Cannot find charset " + FCharset);
                    FCharsetId = Convert.ToUInt16(ParamValue);
                }
            }
        }

        /// <summary>
        /// Issues ALTER SESSION SET Name='Value' through the internal command, doubling embedded
        /// quotes while inserting Name as given. For the value O'X the literal becomes 'O''X', and
        /// a null value gives ''. Does nothing when disconnected; values set earlier are applied by
        /// Connect instead.
        /// </summary>
        internal void SetNlsParameter([In] string Name, [In] string Value) {
            if (FConnected) {
                TOCICommand Command = GetCommand();
                Command.SetSQL("ALTER SESSION SET " + Name + "=" + "'" + (Value ?? "").Replace("'", "''") + "'");
                Command.Execute(1);
            }
        }

        /// <summary>
        /// Computes the limit on first use while connected and caches it: 2000 by default and for
        /// OCI73, 4000 for OCI80 unless the server looks like version 7. With the OCI73 style
        /// available the numeric version decides, e.g. 7300 / 1000 = 7 keeps 2000. Otherwise 8
        /// bytes of the server version text are read and 4000 is chosen unless a '7' is at index 6.
        /// Disconnected with nothing cached, it returns 0.
        /// </summary>
        internal ushort GetMaxStringSize() {
            if (FMaxStringSize == 0 && FConnected) {
                FMaxStringSize = 2000;
                if (FOCICallStyle != TOCICallStyle.OCI73) {
                    if ((OraCallUni.PossibleOCICallStyles & TOCICallStyleSet.OCI73) != 0) {
                        if (GetOracleVersion() / 1000 != 7)
                            FMaxStringSize = 4000;
                    } else {
                        string Version;
                        IntPtr Buffer = Marshal.AllocHGlobal(8);
                        try {
                            OraCallUni.OCIServerVersion(hSvcCtx, hOCIError, Buffer, 8, 3);
                            Version = Marshal.PtrToStringAnsi(Buffer);
                        } finally {
                            Marshal.FreeHGlobal(Buffer);
                        }
                        if (Version == null || Version.IndexOf('7') != 6)
                            FMaxStringSize = 4000;
                    }
                }
            }
            return FMaxStringSize;
        }

        /// <summary>
        /// Applies the cache size only when caching is on, the OCI73 style is available, the
        /// connection uses OCI80 and the client version exceeds 9200; otherwise the call is
        /// silently ignored. OCIConnectL90 and OCIPoolConnect test the same condition for their
        /// cache flag, so all three must stay in step.
        /// </summary>
        protected internal void SetStatementCacheSize(int Size) {
            if (FStatementCache && (OraCallUni.PossibleOCICallStyles & TOCICallStyleSet.OCI73) != 0 &&
                FOCICallStyle == TOCICallStyle.OCI80 && OraCallUni.OCIVersion > 9200) {
                CheckOCI80();
                Check(OraCallUni.OCIAttrSet2(hSvcCtx, OraCallUni.OCI_HTYPE_SVCCTX, ref Size, 4, OraCallUni.OCI_ATTR_STMTCACHESIZE, hOCIError));
            }
        }

        /// <summary>
        /// Frees the client interface when FDirect disagrees with whether the possible-style set is
        /// exactly OCI80, then starts or stops the network layer to match; direct mode also forces
        /// the OCI80 style. Outside direct mode, a changed home name frees the client interface too
        /// so the next init uses the new home. Connect calls this under the connection-count lock.
        /// </summary>
        protected internal void SetupEnvironment() {
            if (FDirect != (OraCallUni.PossibleOCICallStyles == TOCICallStyleSet.OCI80)) {
                OraCallUni.FreeOCI();
                if (FDirect) {
                    FOCICallStyle = TOCICallStyle.OCI80;
                    global::OraNetUni.Units.OraNetUni.InitNet();
                } else
                    global::OraNetUni.Units.OraNetUni.FreeNet();
            }
            if (!FDirect && (FHomeName ?? "") != (OraCallUni.OracleHomeName ?? "")) {
                OraCallUni.FreeOCI();
                OraCallUni.OracleHomeName = FHomeName;
            }
        }

        /// <summary>
        /// Sends ALTER SESSION SET OPTIMIZER_MODE unless the mode is omDefault. On servers below
        /// 9000 any FIRST_ROWS_n mode becomes plain FIRST_ROWS; the range test needs
        /// omFirstRows1000 through omFirstRows1 to be contiguous in the enum. Example:
        /// omFirstRows10 on version 8170 sends FIRST_ROWS.
        /// </summary>
        protected internal void SetOptimizerMode() {
            if (FOptimizerMode != TOptimizerMode.omDefault) {
                TOptimizerMode Mode = FOptimizerMode;
                if (GetOracleVersion() < 9000 && Mode >= TOptimizerMode.omFirstRows1000 && Mode <= TOptimizerMode.omFirstRows1)
                    Mode = TOptimizerMode.omFirstRows;

                string ModeName = null;
                switch (Mode) {
                    case TOptimizerMode.omFirstRows1000: ModeName = "FIRST_ROWS_1000"; break;
                    case TOptimizerMode.omFirstRows100: ModeName = "FIRST_ROWS_100"; break;
                    case TOptimizerMode.omFirstRows10: ModeName = "FIRST_ROWS_10"; break;
                    case TOptimizerMode.omFirstRows1: ModeName = "FIRST_ROWS_1"; break;
                    case TOptimizerMode.omFirstRows: ModeName = "FIRST_ROWS"; break;
                    case TOptimizerMode.omAllRows: ModeName = "ALL_ROWS"; break;
                    case TOptimizerMode.omChoose: ModeName = "CHOOSE"; break;
                    case TOptimizerMode.omRule: ModeName = "RULE"; break;
                    // The outer test keeps omDefault from reaching this switch, so ModeName is set
                    // for every listed mode.
                    case TOptimizerMode.omDefault: break;
                }

                TOCICommand Command = GetCommand();
                Command.SetSQL("ALTER SESSION SET OPTIMIZER_MODE = " + ModeName);
                Command.Execute(1);
            }
        }

        /// <summary>
        /// Rejects an identifier whose first non-blank character is a colon. On servers at 9000 or
        /// above it then binds the untrimmed identifier to DBMS_SESSION.SET_IDENTIFIER; older
        /// servers get only the colon check. Error 6550 is rethrown with a message asking for
        /// execute rights on DBMS_SESSION for the current user, followed by the original text, and
        /// other errors pass through unchanged.
        /// </summary>
        protected internal void SetClientIdentifier() {
            string Identifier = SysUtils.TrimLeft(FClientIdentifier);
            if (!string.IsNullOrEmpty(Identifier) && Identifier[0] == ':')
                RaiseError(OraConstsUni.SClientIdentifierFirstCharShouldNotBeColon);

            if (GetOracleVersion() >= 9000) {
                TOCICommand Command = GetCommand();
                Command.SetSQL("BEGIN DBMS_SESSION.SET_IDENTIFIER(:a); END;");
                Command.Params[0].SetDataType(1);
                Command.Params[0].SetParamType(TParamDirection.pdInput);
                Command.Params[0].SetSize(FClientIdentifier == null ? 0 : FClientIdentifier.Length);
                Command.Params[0].Value = FClientIdentifier;
                try {
                    Command.Execute(1);
                } catch (EOraError E) {
                    if (E.ErrorCode == 6550)
                        throw new EOraError(E.ErrorCode,
                            "Please execute GRANT EXECUTE ON DBMS_SESSION TO " + FUsername + " as SYS" + "\r\n" + "\r\n" + E.Message, null);
                    throw;
                }
            }
        }

        /// <summary>
        /// Validation failures in this class go through this virtual method, which by default
        /// throws a plain Exception with the given text.
        /// </summary>
        protected internal virtual void RaiseError([In] string Msg) {
            throw new Exception(Msg);
        }

        protected internal override void DoError(Exception E, ref bool Fail) {
            base.DoError(E, ref Fail);
        }

        /// <summary>
        /// Gives the base class TOCITransaction's metaclass, so transactions created for this
        /// connection are of that type.
        /// </summary>
        protected internal override TCRTransactionClass GetTransactionClass() {
            return TOCITransaction.MetaClass.Instance;
        }

        /// <summary>
        /// Any non-zero status from the MTS helper calls counts as failure and goes to MTSError
        /// with the callback enabled.
        /// </summary>
        protected internal void MTSCheck(int status) {
            if (status != 0)
                MTSError(ref status, true);
        }

        /// <summary>
        /// Turns the MTS status into an Oracle code and message, then throws and at once catches an
        /// EOraError so it can be offered to DoError. If DoError clears Fail, SysUtils.Abort is
        /// called instead of rethrowing. ErrorCode is updated in place for the caller.
        /// </summary>
        protected internal void MTSError(ref int ErrorCode, bool UseCallback) {
            string Message = null;
            ErrorCode = OraCallUni.GetMTSError(ErrorCode, FUnicodeEnv, ref Message, hOCIError);
            try {
                throw new EOraError(ErrorCode, Message, null);
            } catch (EOraError E) {
                bool Fail = true;
                if (UseCallback)
                    DoError(E, ref Fail);
                if (Fail)
                    throw;
                SysUtils.Abort();
            }
        }

        /// <summary>
        /// Refuses a transaction whose property 37 is true (read-only) or whose property 35 is not
        /// ilReadCommitted, then joins it. MTS-pooled connections enlist their own service context
        /// directly; others get a separate enlisted context from the logon credentials and join it.
        /// hMTSSvcCtx must be zero on entry, which is checked only by a debug assertion.
        /// </summary>
        protected internal override void Enlist(TMTSTransaction Transaction) {
            object Value = null;
            Transaction.GetProp(37, ref Value);
            if ((bool)Value)
                throw new Exception(OraConstsUni.SReadOnlyNotSupportedWithMTS);
            Transaction.GetProp(35, ref Value);
            if ((TCRIsolationLevel)Value != TCRIsolationLevel.ilReadCommitted)
                throw new Exception(DAConsts.SIsolationLevelNotSupportedWithMTS);

            OraCallUni.InitMTS();
            if (hMTSSvcCtx != IntPtr.Zero)
                Debug.Assert(false);

            if (FConnectionType == TConnectionType.ctMTSPooled) {
                hMTSSvcCtx = hSvcCtx;
                MTSCheck(OraCallUni.OraMTSSvcEnlist(hMTSSvcCtx, hOCIError, Transaction.MTSTransaction, 0));
            } else {
                MTSCheck(OraCallUni.OraMTSEnlCtxGet(FUsername, FPassword, FServer, hSvcCtx, hOCIError, 0, ref hMTSSvcCtx));
                MTSCheck(OraCallUni.OraMTSJoinTxn(hMTSSvcCtx, Transaction.MTSTransaction));
            }
        }

        /// <summary>
        /// Mirrors Enlist: pooled connections enlist with a null transaction, others leave the
        /// transaction and release the enlisted context, then hMTSSvcCtx is cleared. Without a
        /// prior Enlist the handle is zero and nothing happens.
        /// </summary>
        protected internal override void UnEnlist(TMTSTransaction Transaction) {
            if (hMTSSvcCtx != IntPtr.Zero) {
                if (FConnectionType == TConnectionType.ctMTSPooled)
                    MTSCheck(OraCallUni.OraMTSSvcEnlist(hMTSSvcCtx, hOCIError, null, 0));
                else {
                    MTSCheck(OraCallUni.OraMTSJoinTxn(hMTSSvcCtx, null));
                    MTSCheck(OraCallUni.OraMTSEnlCtxRel(hMTSSvcCtx));
                }
                hMTSSvcCtx = IntPtr.Zero;
            }
        }

        /// <summary>
        /// This and the two properties after it widen access to the base members and forward reads
        /// and writes unchanged; ConvertEOL below is read-only here.
        /// </summary>
        protected internal new bool AutoCommit {
            get {
                return base.AutoCommit;
            }
            set {
                base.AutoCommit = value;
            }
        }

        protected internal new bool EnableBCD {
            get {
                return base.EnableBCD;
            }
            set {
                base.EnableBCD = value;
            }
        }

        protected internal new bool EnableFMTBCD {
            get {
                return base.EnableFMTBCD;
            }
            set {
                base.EnableFMTBCD = value;
            }
        }

        protected internal new bool ConvertEOL {
            get {
                return FConvertEOL;
            }
        }

        // ****************************************************************************
        //                          Call Interface Specific
        // ****************************************************************************

        public void CheckOCI() {
            // Raises unless a concrete style has been chosen; the style-dependent branches in this
            // class call it as their fallback, e.g. for TOCICallStyle.None.
            if (FOCICallStyle != TOCICallStyle.OCI73 && FOCICallStyle != TOCICallStyle.OCI80)
                RaiseError(OraConstsUni.SCheckOCI);
        }

        public void CheckOCI73() {
            if (FOCICallStyle != TOCICallStyle.OCI73)
                RaiseError(OraConstsUni.SCheckOCI73);
        }

		public void CheckOCI80() {
			if (FOCICallStyle != TOCICallStyle.OCI80)
                RaiseError(OraConstsUni.SCheckOCI80);
        }

        /// <summary>
        /// Every status other than OCI_SUCCESS goes to OraError, including success-with-info, which
        /// OraError may report to the info handler instead of raising.
        /// </summary>
        public void Check(int Status) {
            if (Status != OraCallUni.OCI_SUCCESS)
                OraError(FOCICallStyle, Status, true, base.Component);
        }

        /// <summary>
        /// Builds an EOraError from the status. Under OCI73 oerhms fetches the message for the raw
        /// code and the stored code is made positive, e.g. -942 becomes 942. Under OCI80
        /// GetOraError gives both code and message. The style parameter hides the field of the same
        /// name, so the caller chooses how the status is decoded.
        /// </summary>
        public virtual void OraError(TOCICallStyle FOCICallStyle, int ErrorCode, bool UseCallback, object Component) {
            int Error = 0;  // oracle error code
            EOraError E;
            bool Fail;
            bool FreeError;
            IntPtr P;
            string Message = default(string); // error message

            if (FOCICallStyle == TOCICallStyle.OCI73) {
                // getting error code
                Error = ErrorCode;
                // Status -9 is looked up as -1 before the message is read.
                if (Error == -9)
                    Error = -1;
                // 513 bytes leave room for a 512-byte message plus its terminator.
                P = Marshal.AllocHGlobal(513);
                try {
                    OraCallUni.oerhms((IntPtr)LDA, (short)Error, P, 512);
                    Message = Marshal.PtrToStringAnsi(P);
                } finally {
                    Marshal.FreeHGlobal(P);
                }
                Error = System.Math.Abs(Error);
            } else if (FOCICallStyle == TOCICallStyle.OCI80) {
                // Error message
                Error = OraCallUni.GetOraError(ErrorCode, FUnicodeEnv, ref Message, hOCIError);
            } else
                CheckOCI();

            FLastError = Error;

            FreeError = true;
            E = new EOraError(Error, Message, null);
            try {
                E.Component = Component;
                // A success-with-info result other than error 24344 goes to FOnInfoMessage and the
                // method returns without raising; with no handler it is simply dropped.
                if (FOCICallStyle == TOCICallStyle.OCI80 && ErrorCode == OraCallUni.OCI_SUCCESS_WITH_INFO && Error != 24344) {
                    if (FOnInfoMessage != null)
                        FOnInfoMessage(E);
                    return;
                }

                // DoError may clear Fail; the error object is then freed and SysUtils.Abort is
                // called in place of throwing it.
                Fail = true;
                if (UseCallback)
                    DoError(E, ref Fail);
                if (Fail)
                    FreeError = false;
            } finally {
                if (FreeError)
                    E.Free();
            }

            if (Fail)
                throw (E);
            else
                SysUtils.Abort();
        }

        /// <summary>
        /// The type may only change while disconnected, which is checked by a debug assertion
        /// alone; release builds change it regardless.
        /// </summary>
        public void SetConnectionType(TConnectionType ConnectionType) {
            if (FConnected)
                Debug.Assert(false);
            FConnectionType = ConnectionType;
        }

        /// <summary>
        /// Maps FConnectMode to logon mode flags. The MTS table has its own values and no cmSysASM
        /// entry, so that mode gives 0 there; the other table uses the OCI_SYS constants. Any other
        /// mode gives 0.
        /// </summary>
        private static int GetModeFlag([In] TOCIConnection Self, bool MTS) {
            int Result;
            if (MTS) {
                switch (Self.FConnectMode) {
                    case TConnectMode.cmSysOper: Result = 16; break;
                    case TConnectMode.cmSysDBA: Result = 4; break;
                    default: Result = 0; break;
                }
            } else {
                switch (Self.FConnectMode) {
                    case TConnectMode.cmSysOper: Result = OraCallUni.OCI_SYSOPER; break;
                    case TConnectMode.cmSysDBA: Result = OraCallUni.OCI_SYSDBA; break;
                    case TConnectMode.cmSysASM: Result = OraCallUni.OCI_SYSASM; break;
                    default: Result = 0; break;
                }
            }
            return Result;
        }

        /// <summary>
        /// Does nothing when already connected. Under the shared lock it refuses a home name or
        /// direct setting that differs from connections already open, sets up the environment and
        /// increments ActiveConnectionsCount. After logon it applies statement cache size, failover
        /// callback, user-set NLS values, session parameters, optimizer mode, client identifier and
        /// schema in that order, then calls the base Connect.
        /// </summary>
        public override void Connect([In] string ConnectString) {
            ConnectParams Params = new ConnectParams();
            Params.ConnectString = ConnectString;

            if (!FConnected) {
                // connection count checks
                Devart.Odac.Units.OraClassesUni.hLockConnectCount.Enter();
                try {
                    // check HomeName
                    if (Devart.Odac.Units.OraClassesUni.ActiveConnectionsCount > 0) {
                        if (!FDirect && (FHomeName ?? "") != (OraCallUni.OracleHomeName ?? ""))
                            RaiseError(OraConstsUni.SHomeNameDiffers);
                        if (FDirect != (OraCallUni.PossibleOCICallStyles == TOCICallStyleSet.OCI80))
                            RaiseError(OraConstsUni.SDirectDiffers);
                    }

                    // set environment
                    SetupEnvironment();

                    // increase connection count
                    Devart.Odac.Units.OraClassesUni.ActiveConnectionsCount = Devart.Odac.Units.OraClassesUni.ActiveConnectionsCount + 1;
                } finally {
                    // release locking
                    Devart.Odac.Units.OraClassesUni.hLockConnectCount.Leave();
                }

                // Version caches are cleared, the client is initialised if needed, and a style
                // that is None or whose bit (1 << style) is absent from the possible-style set
                // falls back to the library's default style.
                try {
                    FOracleVersionFull = "";
                    FOracleVersionSt = "";
                    FOracleVersion = 0;

                    // initializing OCI
                    if (!OraCallUni.OCIInited)
                        Devart.Odac.Units.OraClassesUni.OCIInit();

                    // determine OCI-calls style
                    if (FOCICallStyle == TOCICallStyle.None || ((byte)((byte)OraCallUni.PossibleOCICallStyles & (byte)(1 << (int)FOCICallStyle))) == 0)
                        FOCICallStyle = OraCallUni.OCICallStyle;

                    // Proxy logon works only with the OCI80 style.
                    if (FProxyConnection != null)
                        CheckOCI80();

                    // set FOCICallStyleCommand
                    FOCICallStyleCommand = FOCICallStyle;

                    switch (FOCICallStyle) {
                        // OCI73 logs on through olog into a 64-byte LDA and a 256-byte HDA, each
                        // allocated only if missing; a failed logon frees both and zeroes the
                        // fields before rethrowing.
                        case TOCICallStyle.OCI73:
                            if ((IntPtr)LDA == IntPtr.Zero)
                                LDA = (PCDA)Marshal.AllocHGlobal(64);
                            if (HDA == IntPtr.Zero)
                                HDA = Marshal.AllocHGlobal(256);
                            // The host data area is zeroed before every logon, including when an
                            // old buffer is reused.
                            MemUtils.FillChar(HDA, 256, 0);
                            try {
                                Check(OraCallUni.olog((IntPtr)LDA, HDA, FUsername, -1, FPassword, -1, FServer, -1, 0));
                                // Client thread safety is only ever switched on here, never off.
                                if (FThreadSafety && !OraCallUni.GetThreadSafety())
                                    OraCallUni.SetThreadSafety(true);
                            } catch {
                                Marshal.FreeHGlobal(HDA);
                                Marshal.FreeHGlobal((IntPtr)LDA);
                                LDA = (PCDA)IntPtr.Zero;
                                HDA = IntPtr.Zero;
                                throw;
                            }
                            break;
                        case TOCICallStyle.OCI80:
                            // ctDefault uses OCIConnectL90, ctOCIPooled takes a session from the
                            // pool named by the connect string, and ctMTSPooled gets its service
                            // context from the MTS helper.
                            switch (FConnectionType) {
                                case TConnectionType.ctDefault:
                                    OCIConnectL90(ref Params, this);
                                    break;
                                case TConnectionType.ctOCIPooled:
                                    OCIPoolConnect(ref Params, this);
                                    break;
                                case TConnectionType.ctMTSPooled:
                                    MTSConnectInternal(this);
                                    break;
                            }
                            break;
                        default:
                            CheckOCI();
                            break;
                    }
                    // Set before the post-logon steps, so an exception from those steps leaves the
                    // connection open and counted.
                    FConnected = true;
                } catch {
                    // Only a logon failure undoes the increment made under the lock.
                    SysUtils.InterlockedDecrement(ref Devart.Odac.Units.OraClassesUni.ActiveConnectionsCount);
                    throw;
                }

                SetStatementCacheSize(FStatementCacheSize);

                // Failover properties set
                if (FProxyConnection == null && ((byte)((byte)OraCallUni.PossibleOCICallStyles & 2)) != 0 && FOCICallStyle == TOCICallStyle.OCI80 &&
                    FConnectionType == TConnectionType.ctDefault && GetOracleVersion() >= 8000)
                {
                    // Failover is registered only for a non-proxy, ctDefault, OCI80 connection on
                    // server 8000 or above when bit value 2 is in the possible-style set. The
                    // context is a GC handle to this connection and the callback pointer comes
                    // from OraClassesUni; the struct is pinned only for the duration of the
                    // attribute call, while the handle to the connection is not freed here.
                    TOCIFoCbkStruct foCbkStruct = new TOCIFoCbkStruct();
                    foCbkStruct.fo_ctx = MemUtils.AllocGCHandle(this, false);
                    foCbkStruct.callback_function = Devart.Odac.Units.OraClassesUni.OCICallbackFailoverPtr;
                    IntPtr LfoCbkStruct = MemUtils.AllocGCHandle(foCbkStruct, true);
                    try {
                        Check(OraCallUni.OCIAttrSet1(hServer, OraCallUni.OCI_HTYPE_SERVER, MemUtils.GetAddrOfPinnedObject(LfoCbkStruct), 0, OraCallUni.OCI_ATTR_FOCBK, hOCIError));
                    } finally {
                        MemUtils.FreeGCHandle(LfoCbkStruct);
                    }
                }

                // set nls params
                for (TNlsParamType LN5 = TNlsParamType.nlsDateLanguage; LN5 <= TNlsParamType.nlsTimeStampTZFormat; LN5++)
                    if (FNlsParams[(byte)LN5].IsUserDefined)
                        SetNlsParameter(FNlsParams[(byte)LN5].Name, FNlsParams[(byte)LN5].Value);

                // At logon, session parameters are read only when a charset name is set or the
                // char length is queried; otherwise NLS values load lazily through GetNlsParam.
                if (!string.IsNullOrEmpty(FCharset) || FQueryCharLength)
                    GetSessionParameters();

                SetOptimizerMode();
                // On OCI 9.0 and later the identifier is already set as a session attribute before
                // logon in OCIConnectL90, so the SQL call is needed only for older clients and for
                // connections that do not go through OCIConnectL90.
                if (!string.IsNullOrEmpty(FClientIdentifier) && (OraCallUni.OCIVersion < 9000 ||
                    FOCICallStyle != TOCICallStyle.OCI80 || FConnectionType != TConnectionType.ctDefault))
                    SetClientIdentifier();
                // Schema is switched last, through SetCurrentSchema, which also clears the cached
                // schema.
                if (!string.IsNullOrEmpty(FSchema))
                    SetCurrentSchema(FSchema);

                // The base receives the original connect string, which the pooled path also used
                // as the pool name.
                base.Connect(Params.ConnectString);
            }
        }

        /// <summary>
        /// Handle-based logon: takes the shared env and error handles, allocates any missing
        /// service, server (non-proxy only) and session handles, then sets the client identifier,
        /// attaches to FServer, sets the internal name, links server and session to the service
        /// context and begins the session. Each string is marshalled into Params.Ptr, freed right
        /// after the call that used it and only then checked, so the buffer is released whether or
        /// not the call failed.
        /// </summary>
        private static void OCIConnectL90([In] ref ConnectParams Params, [In] TOCIConnection Self) {
            Self.hOCIEnv = OraCallUni.hOCIEnv;
            Self.hOCIError = OraCallUni.hOCIError;
            Self.FUnicodeEnv = OraCallUni.IsUnicodeEnv(Self.hOCIEnv, Self.hOCIError);
            // A Unicode environment demands FUseUnicode; OCIPoolConnect and MTSConnectInternal
            // apply the same check.
            if (Self.FUnicodeEnv && !Self.FUseUnicode)
                Self.RaiseError(OraConstsUni.SUseUnicodeRequired);

            if (Self.hSvcCtx == IntPtr.Zero)
                Self.Check(OraCallUni.OCIHandleAlloc(Self.hOCIEnv, ref Self.hSvcCtx, OraCallUni.OCI_HTYPE_SVCCTX, 0, IntPtr.Zero));
            if (Self.FProxyConnection == null && Self.hServer == IntPtr.Zero)
                Self.Check(OraCallUni.OCIHandleAlloc(Self.hOCIEnv, ref Self.hServer, OraCallUni.OCI_HTYPE_SERVER, 0, IntPtr.Zero));
            if (Self.hSession == IntPtr.Zero)
                Self.Check(OraCallUni.OCIHandleAlloc(Self.hOCIEnv, ref Self.hSession, OraCallUni.OCI_HTYPE_SESSION, 0, IntPtr.Zero));

            if (!string.IsNullOrEmpty(Self.FClientIdentifier) && OraCallUni.OCIVersion >= 9000) {
                Params.Ptr = OraCallUni.StringToHGlobalOCI(Self.FClientIdentifier, ref Params.Size, Self.FUnicodeEnv);
                Params.Res = OraCallUni.OCIAttrSet1(Self.hSession, OraCallUni.OCI_HTYPE_SESSION, Params.Ptr, (uint)Params.Size, OraCallUni.OCI_ATTR_CLIENT_IDENTIFIER, Self.hOCIError);
                OraCallUni.FreeStringOCI(Params.Ptr, Self.FUnicodeEnv);
                Self.Check(Params.Res);
            }

            try {
                if (Self.FProxyConnection == null) {
                    Params.Ptr = OraCallUni.StringToHGlobalOCI(Self.FServer, ref Params.Size, Self.FUnicodeEnv);
                    Params.Res = OraCallUni.OCIServerAttach(Self.hServer, Self.hOCIError, Params.Ptr, Params.Size, OraCallUni.OCI_DEFAULT);
                    OraCallUni.FreeStringOCI(Params.Ptr, Self.FUnicodeEnv);
                    Self.Check(Params.Res);
                }

                // The internal name is set only for non-proxy logons when the OCI73 style is
                // available.
                if ((OraCallUni.PossibleOCICallStyles & TOCICallStyleSet.OCI73) != 0 && Self.FProxyConnection == null) {
                    Params.Ptr = OraCallUni.StringToHGlobalOCI(Self.FInternalName, ref Params.Size, Self.FUnicodeEnv);
                    Params.Res = OraCallUni.OCIAttrSet1(Self.hServer, OraCallUni.OCI_HTYPE_SERVER, Params.Ptr, 0, OraCallUni.OCI_ATTR_INTERNAL_NAME, Self.hOCIError);
                    OraCallUni.FreeStringOCI(Params.Ptr, Self.FUnicodeEnv);
                    Self.Check(Params.Res);
                }

                try {
                    if (Self.FProxyConnection == null)
                        Self.Check(OraCallUni.OCIAttrSet1(Self.hSvcCtx, OraCallUni.OCI_HTYPE_SVCCTX, Self.hServer, 0, OraCallUni.OCI_ATTR_SERVER, Self.hOCIError));
                    else
                        Self.Check(OraCallUni.OCIAttrSet1(Self.hSvcCtx, OraCallUni.OCI_HTYPE_SVCCTX, Self.FProxyConnection.hServer, 0, OraCallUni.OCI_ATTR_SERVER, Self.hOCIError));

                    // Credential choice: a proxy logon sends FUsername, plus the password if
                    // given, and uses the parent's session as proxy credentials; a named user uses
                    // database credentials; an empty user name falls back to external credentials
                    // with no user or password sent.
                    if (Self.FProxyConnection != null) {
                        Params.Ptr = OraCallUni.StringToHGlobalOCI(Self.FUsername, ref Params.Size, Self.FUnicodeEnv);
                        Params.Res = OraCallUni.OCIAttrSet1(Self.hSession, OraCallUni.OCI_HTYPE_SESSION, Params.Ptr, (uint)Params.Size, OraCallUni.OCI_ATTR_USERNAME, Self.hOCIError);
                        OraCallUni.FreeStringOCI(Params.Ptr, Self.FUnicodeEnv);
                        Self.Check(Params.Res);
                        if (!string.IsNullOrEmpty(Self.FPassword)) {
                            Params.Ptr = OraCallUni.StringToHGlobalOCI(Self.FPassword, ref Params.Size, Self.FUnicodeEnv);
                            Params.Res = OraCallUni.OCIAttrSet1(Self.hSession, OraCallUni.OCI_HTYPE_SESSION, Params.Ptr, (uint)Params.Size, OraCallUni.OCI_ATTR_PASSWORD, Self.hOCIError);
                            OraCallUni.FreeStringOCI(Params.Ptr, Self.FUnicodeEnv);
                            Self.Check(Params.Res);
                        }
                        Self.Check(OraCallUni.OCIAttrSet1(Self.hSession, OraCallUni.OCI_HTYPE_SESSION, Self.FProxyConnection.hSession, 0, OraCallUni.OCI_ATTR_PROXY_CREDENTIALS, Self.hOCIError));
                        Params.Credt = OraCallUni.OCI_CRED_PROXY;
                    } else if (!string.IsNullOrEmpty(Self.FUsername)) {
                        Params.Ptr = OraCallUni.StringToHGlobalOCI(Self.FUsername, ref Params.Size, Self.FUnicodeEnv);
                        Params.Res = OraCallUni.OCIAttrSet1(Self.hSession, OraCallUni.OCI_HTYPE_SESSION, Params.Ptr, (uint)Params.Size, OraCallUni.OCI_ATTR_USERNAME, Self.hOCIError);
                        OraCallUni.FreeStringOCI(Params.Ptr, Self.FUnicodeEnv);
                        Self.Check(Params.Res);
                        Params.Ptr = OraCallUni.StringToHGlobalOCI(Self.FPassword, ref Params.Size, Self.FUnicodeEnv);
                        Params.Res = OraCallUni.OCIAttrSet1(Self.hSession, OraCallUni.OCI_HTYPE_SESSION, Params.Ptr, (uint)Params.Size, OraCallUni.OCI_ATTR_PASSWORD, Self.hOCIError);
                        OraCallUni.FreeStringOCI(Params.Ptr, Self.FUnicodeEnv);
                        Self.Check(Params.Res);
                        Params.Credt = OraCallUni.OCI_CRED_RDBMS;
                    } else
                        Params.Credt = OraCallUni.OCI_CRED_EXT;

                    // The connect-mode flag is combined with the statement-cache flag under the
                    // same condition as SetStatementCacheSize.
                    Params.Mode = (uint)GetModeFlag(Self, false);
                    if (Self.FStatementCache && (OraCallUni.PossibleOCICallStyles & TOCICallStyleSet.OCI73) != 0 &&
                        Self.FOCICallStyle == TOCICallStyle.OCI80 && OraCallUni.OCIVersion > 9200)
                        Params.Mode = Params.Mode | OraCallUni.OCI_STMT_CACHE;

                    // Only when the possible-style set is exactly OCI80 are the connection timeout
                    // and charset written to the service context: FUseUnicode forces charset id
                    // 1000, otherwise a non-empty FCharset is passed by name.
                    if (OraCallUni.PossibleOCICallStyles == TOCICallStyleSet.OCI80) {
                        Self.Check(OraCallUni.OCIAttrSet2(Self.hSvcCtx, OraCallUni.OCI_HTYPE_SVCCTX, ref Self.FConnectionTimeout, 0, 10001, Self.hOCIError));
                        if (Self.FUseUnicode) {
                            Params.CharsetId = 1000;
                            Self.Check(OraCallUni.OCIAttrSet2(Self.hSvcCtx, OraCallUni.OCI_HTYPE_SVCCTX, ref Params.CharsetId, 0, OraCallUni.OCI_ATTR_CHARSET_ID, Self.hOCIError));
                        } else if (!string.IsNullOrEmpty(Self.FCharset)) {
                            Params.Ptr = OraCallUni.StringToHGlobalOCI(Self.FCharset, ref Params.Size, Self.FUnicodeEnv);
                            Params.Res = OraCallUni.OCIAttrSet1(Self.hSvcCtx, OraCallUni.OCI_HTYPE_SVCCTX, Params.Ptr, 0, 20, Self.hOCIError);
                            OraCallUni.FreeStringOCI(Params.Ptr, Self.FUnicodeEnv);
                            Self.Check(Params.Res);
                        }
                    }

                    Self.Check(OraCallUni.OCISessionBegin(Self.hSvcCtx, Self.hOCIError, Self.hSession, Params.Credt, Params.Mode));
                    Self.Check(OraCallUni.OCIAttrSet1(Self.hSvcCtx, OraCallUni.OCI_HTYPE_SVCCTX, Self.hSession, 0, OraCallUni.OCI_ATTR_SESSION, Self.hOCIError));

                    // For servers below 8000 with the OCI73 style available, commands switch to
                    // OCI73 while the logon itself stays on OCI80.
                    if ((OraCallUni.PossibleOCICallStyles & TOCICallStyleSet.OCI73) != 0 && Self.GetOracleVersion() < 8000)
                        Self.FOCICallStyleCommand = TOCICallStyle.OCI73;
                } catch {
                    // Once the server is attached, a later failure detaches it before the outer
                    // handler frees the handles.
                    if (Self.hServer != IntPtr.Zero)
                        Self.Check(OraCallUni.OCIServerDetach(Self.hServer, Self.hOCIError, 0));
                    throw;
                }
            } catch (EFailOver) {
            } catch {
                // An EFailOver leaving the sequence is caught by the previous handler, and the
                // method returns normally without freeing anything. Any other failure frees the
                // session, server and service handles and zeroes them. It also zeroes the shared
                // env and error handle fields without freeing them, then rethrows.
                if (Self.hSession != IntPtr.Zero)
                    OraCallUni.OCIHandleFree(Self.hSession, OraCallUni.OCI_HTYPE_SESSION);
                if (Self.hServer != IntPtr.Zero)
                    OraCallUni.OCIHandleFree(Self.hServer, OraCallUni.OCI_HTYPE_SERVER);
                if (Self.hSvcCtx != IntPtr.Zero)
                    OraCallUni.OCIHandleFree(Self.hSvcCtx, OraCallUni.OCI_HTYPE_SVCCTX);
                Self.hSession = IntPtr.Zero;
                Self.hServer = IntPtr.Zero;
                Self.hSvcCtx = IntPtr.Zero;
                Self.hOCIError = IntPtr.Zero;
                Self.hOCIEnv = IntPtr.Zero;
                throw;
            }
        }

        /// <summary>
        /// Takes a session from the pool named by the connect string: copies the shared env and
        /// error handles, fills an auth-info handle with user name and password, and calls
        /// OCISessionGet in shared-pool mode. Statement caching is added under the usual condition,
        /// and returned tag information is ignored. On failure only the auth-info handle is freed
        /// and zeroed; on success it is kept until Disconnect.
        /// </summary>
        private static void OCIPoolConnect([In] ref ConnectParams Params, [In] TOCIConnection Self) {
            Self.CheckOCI80();
            Self.FOCIPoolName = Params.ConnectString;
            Self.hOCIEnv = OraCallUni.hOCIEnv;
            Self.hOCIError = OraCallUni.hOCIError;
            Self.FUnicodeEnv = OraCallUni.IsUnicodeEnv(Self.hOCIEnv, Self.hOCIError);
            if (Self.FUnicodeEnv && !Self.FUseUnicode)
                Self.RaiseError(OraConstsUni.SUseUnicodeRequired);

            if (Self.hOCIAuthInfo == IntPtr.Zero)
                Self.Check(OraCallUni.OCIHandleAlloc(Self.hOCIEnv, ref Self.hOCIAuthInfo, OraCallUni.OCI_HTYPE_AUTHINFO, 0, IntPtr.Zero));

            IntPtr RetTagInfo = IntPtr.Zero;
            uint RetTagInfoLen = 0;
            Borland.Delphi.LongBool Found = default(Borland.Delphi.LongBool);
            try {
                Params.Ptr = OraCallUni.StringToHGlobalOCI(Self.FUsername, ref Params.Size, Self.FUnicodeEnv);
                Params.Res = OraCallUni.OCIAttrSet1(Self.hOCIAuthInfo, OraCallUni.OCI_HTYPE_AUTHINFO, Params.Ptr, (uint)Params.Size, OraCallUni.OCI_ATTR_USERNAME, Self.hOCIError);
                OraCallUni.FreeStringOCI(Params.Ptr, Self.FUnicodeEnv);
                Self.Check(Params.Res);
                Params.Ptr = OraCallUni.StringToHGlobalOCI(Self.FPassword, ref Params.Size, Self.FUnicodeEnv);
                Params.Res = OraCallUni.OCIAttrSet1(Self.hOCIAuthInfo, OraCallUni.OCI_HTYPE_AUTHINFO, Params.Ptr, (uint)Params.Size, OraCallUni.OCI_ATTR_PASSWORD, Self.hOCIError);
                OraCallUni.FreeStringOCI(Params.Ptr, Self.FUnicodeEnv);
                Self.Check(Params.Res);

                Params.Mode = OraCallUni.OCI_SESSGET_SPOOL;
                if (Self.FStatementCache && (OraCallUni.PossibleOCICallStyles & TOCICallStyleSet.OCI73) != 0 &&
                    Self.FOCICallStyle == TOCICallStyle.OCI80 && OraCallUni.OCIVersion > 9200)
                    Params.Mode = Params.Mode | OraCallUni.OCI_SESSGET_STMTCACHE;

                Params.Ptr = OraCallUni.StringToHGlobalOCI(Self.FOCIPoolName, ref Params.Size, Self.FUnicodeEnv);
                Params.Res = OraCallUni.OCISessionGet(Self.hOCIEnv, Self.hOCIError, ref Self.hSvcCtx, Self.hOCIAuthInfo, Params.Ptr, (uint)Params.Size,
                    IntPtr.Zero, 0, ref RetTagInfo, ref RetTagInfoLen, ref Found, Params.Mode);
                OraCallUni.FreeStringOCI(Params.Ptr, Self.FUnicodeEnv);
                Self.Check(Params.Res);
            } catch {
                if (Self.hOCIAuthInfo != IntPtr.Zero) {
                    Self.Check(OraCallUni.OCIHandleFree(Self.hOCIAuthInfo, OraCallUni.OCI_HTYPE_AUTHINFO));
                    Self.hOCIAuthInfo = IntPtr.Zero;
                }
                throw;
            }
        }

        /// <summary>
        /// The MTS helper supplies both the service context and the environment from the stored
        /// credentials; only the error handle comes from the shared global.
        /// </summary>
        private static void MTSConnectInternal([In] TOCIConnection Self) {
            OraCallUni.InitMTS();
            Self.MTSCheck(OraCallUni.OraMTSSvcGet(Self.FUsername, Self.FPassword, Self.FServer, ref Self.hSvcCtx, ref Self.hOCIEnv, 1));
            Self.hOCIError = OraCallUni.hOCIError;
            Self.FUnicodeEnv = OraCallUni.IsUnicodeEnv(Self.hOCIEnv, Self.hOCIError);
            if (Self.FUnicodeEnv && !Self.FUseUnicode)
                Self.RaiseError(OraConstsUni.SUseUnicodeRequired);
        }

        /// <summary>
        /// Does nothing unless connected. FConnected is cleared before any native call, so a
        /// failing logoff still leaves the connection closed. Native connections are logged off,
        /// while handles taken in through SetLDA or SetSvcCtx (FNativeConnection false) are not
        /// logged off. The outer finally resets cached version, schema, string size, charset id and
        /// non-user NLS values, and restores FNativeConnection to true.
        /// </summary>
        public override void Disconnect() {
            if (FConnected)
                try {
                    if (FOCICallStyle == TOCICallStyle.OCI73) {
                        FConnected = false;
                        try {
                            if (FNativeConnection)
                                Check(OraCallUni.ologof((IntPtr)LDA));
                        } finally {
                            if (HDA != IntPtr.Zero)
                                Marshal.FreeHGlobal(HDA);
                            if ((IntPtr)LDA != IntPtr.Zero && FNativeConnection)
                                Marshal.FreeHGlobal((IntPtr)LDA);
                            HDA = IntPtr.Zero;
                            LDA = (PCDA)IntPtr.Zero;
                        }
                    } else if (FOCICallStyle == TOCICallStyle.OCI80) {
                        FConnected = false;
                        try {
                            switch (FConnectionType) {
                                case TConnectionType.ctDefault:
                                    if (FNativeConnection) {
                                        if (Devart.Odac.Units.OraObjectsUni.ObjectTypes != null)
                                            Devart.Odac.Units.OraObjectsUni.ObjectTypes.ClearTypes(hSvcCtx, FDisconnectMode);    // remove names of user object types
                                        // Session end is tried only when an error handle exists,
                                        // and server detach only when a server handle exists.
                                        if (hOCIError != IntPtr.Zero)
                                            Check(OraCallUni.OCISessionEnd(hSvcCtx, hOCIError, hSession, 0));
                                        if (hServer != IntPtr.Zero)
                                            Check(OraCallUni.OCIServerDetach(hServer, hOCIError, 0));
                                    }
                                    break;
                                case TConnectionType.ctOCIPooled:
                                    // Pooled sessions go back to the pool and MTS contexts back to
                                    // the helper; hSvcCtx is zeroed so the finally block does not
                                    // free a handle this object no longer holds.
                                    Check(OraCallUni.OCISessionRelease(hSvcCtx, hOCIError, IntPtr.Zero, 0, 0));
                                    hSvcCtx = IntPtr.Zero;
                                    break;
                                case TConnectionType.ctMTSPooled:
                                    MTSCheck(OraCallUni.OraMTSSvcRel(hSvcCtx));
                                    hSvcCtx = IntPtr.Zero;
                                    break;
                            }
                        } finally {
                            // Auth-info, session and server handles are freed whenever non-zero;
                            // the service context only for native connections; env and error
                            // handles are only zeroed because they are shared.
                            if (hOCIAuthInfo != IntPtr.Zero)
                                OraCallUni.OCIHandleFree(hOCIAuthInfo, OraCallUni.OCI_HTYPE_AUTHINFO);
                            if (hSession != IntPtr.Zero)
                                OraCallUni.OCIHandleFree(hSession, OraCallUni.OCI_HTYPE_SESSION);
                            if (hServer != IntPtr.Zero)
                                OraCallUni.OCIHandleFree(hServer, OraCallUni.OCI_HTYPE_SERVER);
                            if (hSvcCtx != IntPtr.Zero && FNativeConnection)
                                OraCallUni.OCIHandleFree(hSvcCtx, OraCallUni.OCI_HTYPE_SVCCTX);
                            hOCIAuthInfo = IntPtr.Zero;
                            hSession = IntPtr.Zero;
                            hServer = IntPtr.Zero;
                            hSvcCtx = IntPtr.Zero;
                            hOCIError = IntPtr.Zero;
                            hOCIEnv = IntPtr.Zero;
                            if ((IntPtr)LDA != IntPtr.Zero && FNativeConnection) {
                                Marshal.FreeHGlobal((IntPtr)LDA);
                                LDA = (PCDA)IntPtr.Zero;
                            }
                        }
                    } else
                        CheckOCI();
                } finally {
                    bool WasNative = FNativeConnection;
                    FNativeConnection = true;
                    FOracleVersionFull = "";
                    FOracleVersionSt = "";
                    FOracleVersion = 0;
                    FCachedSchema = "";
                    FMaxStringSize = 0;
                    FCharsetId = 0;
                    // In query mode the char length goes back to 0 so no stale server value
                    // remains until the next query.
                    if (FQueryCharLength)
                        FCharLength = 0;
                    for (TNlsParamType LN15 = TNlsParamType.nlsDateLanguage; LN15 <= TNlsParamType.nlsTimeStampTZFormat; LN15++)
                        if (!FNlsParams[(byte)LN15].IsUserDefined)
                            FNlsParams[(byte)LN15].Value = "";
                    // Connect counts only native logons, so connections built on taken-in handles
                    // leave ActiveConnectionsCount unchanged.
                    if (WasNative)
                        SysUtils.InterlockedDecrement(ref Devart.Odac.Units.OraClassesUni.ActiveConnectionsCount);
                }
        }

        /// <summary>
        /// Builds a command bound to this connection with property 5 set to false; GetCommand keeps
        /// one such command as the internal command.
        /// </summary>
        public TOCICommand CreateCommand() {
            TOCICommand Result = new TOCICommand();
            Result.SetConnection(this);
            Result.SetProp(5, false);
            return Result;
        }

        public TOCICommand GetCommand() {
            if (FCommand == null)
                FCommand = CreateCommand();
            return FCommand;
        }

        /// <summary>
        /// Converts the short version string to a number once and caches it; if the conversion
        /// gives 0, the lookup is repeated on the next call.
        /// </summary>
        public ushort GetOracleVersion() {
            if (FOracleVersion == 0)
                FOracleVersion = OraCallUni.VersionStrToWord(GetServerVersion());
            return FOracleVersion;
        }

        /// <summary>
        /// If the short form is empty, GetServerVersionFull is called when the full banner is empty
        /// too. The short form is then derived from FOracleVersionFull only if it is still empty
        /// afterwards.
        /// </summary>
        public override string GetServerVersion() {
            if (string.IsNullOrEmpty(FOracleVersionSt)) {
                if (string.IsNullOrEmpty(FOracleVersionFull))
                    GetServerVersionFull();
                if (string.IsNullOrEmpty(FOracleVersionSt))
                    FOracleVersionSt = GetShortVersion(FOracleVersionFull);
            }

            return FOracleVersionSt;
        }

        private static string GetShortVersion(string RawVersion) {
            string Result = "";
            int DotPos = RawVersion == null ? -1 : RawVersion.IndexOf('.');
            if (DotPos > 0) {
                int Start = DotPos - 1;
                if (Start > 0 && RawVersion[Start - 1] >= '0' && RawVersion[Start - 1] <= '9')
                    Start--;
                string Rest = RawVersion.Substring(Start);
                int SpacePos = Rest.IndexOf(' ');
                if (SpacePos >= 0)
                    Result = Rest.Substring(0, SpacePos);
            }
            return Result;
        }

        public override string GetClientVersion() {
            return OraCallUni.OCIVersionSt;
        }

        /// <summary>
        /// Changes the current schema for the current session.
        /// </summary>
        /// <param name="SchemaName">The name of the schema</param>
        public void SetCurrentSchema(string SchemaName) {

            // Not available under OCILite and needs an open connection. An empty name selects the
            // default schema, and that resolved name is what gets stored in FSchema. The name is
            // inserted into the SQL as given. Error 1435 is rethrown with a short message; on
            // success the cached schema is cleared.
            if (OraCallUni.OCILite)
                throw new Exception(OraConstsUni.SOLiteSchemaNotSupported);
            if (!FConnected)
                throw new Exception(DAConsts.SConnectionIsClosed);

            if (string.IsNullOrEmpty(SchemaName))
                SchemaName = GetDefaultSchema();

            TOCICommand Command = GetCommand();

            Command.SetSQL("ALTER SESSION SET CURRENT_SCHEMA = " + SchemaName);
            try {
                Command.Execute(1);
            } catch (EOraError E) {
                if (E.ErrorCode == 1435) {
                    throw new EOraError(E.ErrorCode, "Schema does not exist\n", this);
                }
                else
                    throw;
            }
            FSchema = SchemaName;
            FCachedSchema = "";
        }

        /// <summary>
        /// Returns the name of the current schema
        /// </summary>
        /// <returns>The name of the current schema</returns>
        public string GetCurrentSchema() {
            TOCICommand Command;
            TParamDesc Param;
            string S;

            if (!FConnected)
                throw new Exception(DAConsts.SConnectionIsClosed);

            // Below server 8100 or under OCILite no query is made and the stored FSchema or the
            // default schema is returned. Otherwise SYS_CONTEXT reports the session's current
            // schema into a 50-wide output bind on the internal command.
            if ((GetOracleVersion() < 8100) || OraCallUni.OCILite) {
                if (!string.IsNullOrEmpty(FSchema))
                    S = FSchema;
                else
                    S = GetDefaultSchema();
            } else {
                Command = GetCommand();
                Command.SetSQL("begin" +
                               "  :Result := SYS_CONTEXT ('USERENV', 'CURRENT_SCHEMA');" +
                               "end;");
                Param = Command.Params[0];
                Param.SetDataType(1);
                Param.SetParamType(TParamDirection.pdOutput);
                Param.SetSize(50);
                Command.Execute(1);
                S = (string)Command.Params[0].GetValue();
            }
            return S;
        }

        /// <summary>
        /// Returns the default name of the current schema
        /// </summary>
        /// <returns>The default name of the current schema</returns>
        public string GetDefaultSchema() {
            string Result;
            // cmSysASM is not listed, so it falls back to the user name like every other mode
            // except cmSysOper and cmSysDBA.
            switch (FConnectMode) {
                case TConnectMode.cmSysOper:
                case TConnectMode.cmSysDBA:
                    Result = "SYS";
                    break;
                default:
                    Result = FUsername;
                    break;
            }
            return Result;
        }

        /// <summary>
        /// Returns the name of the current schema that was previously cached
        /// </summary>
        /// <returns>The name of the cached schema</returns>
        public string GetCachedSchema() {
            // With FSchema set, the cache is its normalised form and no server call is made;
            // otherwise GetCurrentSchema is asked. An empty result is not kept, so it is fetched
            // again next time.
            if (string.IsNullOrEmpty(FCachedSchema)) {
                if (!string.IsNullOrEmpty(FSchema))
                    FCachedSchema = Devart.Odac.Units.OraClassesUni.OCISQLInfo.NormalizeName(FSchema, false, true);
                else
                    FCachedSchema = GetCurrentSchema();
            }
            return FCachedSchema;
        }

        /// <summary>
        /// Interrupts the call running on this connection through the break call of the current
        /// style; does nothing when disconnected.
        /// </summary>
        public void BreakExec() {
            if (FConnected)
                if (FOCICallStyle == TOCICallStyle.OCI73)
                    Check(OraCallUni.obreak((IntPtr)LDA));
                else if (FOCICallStyle == TOCICallStyle.OCI80)
                    Check(OraCallUni.OCIBreak(hSvcCtx, hOCIError));
                else
                    CheckOCI();
        }

        /// <summary>
        /// Marks the database as busy without waiting
        /// </summary>
        public void Busy() {
            // Critical section
            if (FThreadSafety)
                switch (Windows.WaitForSingleObject(hBusy, 0)) {
                    // With a zero timeout, WAIT_OBJECT_0 (0) means the mutex was taken, and
                    // WAIT_TIMEOUT (258) means another thread holds it, raising error -3127 at
                    // once. Any other result, including an abandoned mutex (128), only trips a
                    // debug assertion.
                    case 0: break;
                    case 258:
                        throw new EOraError(-3127, "ORA-03127a", null);
                    default:
                        Debug.Assert(false);
                        break;
                }
        }

        /// <summary>
        /// Marks the database as busy and waits if it is busy
        /// </summary>
        public void BusyWait() {
            // Critical section
            if (FThreadSafety)
                switch (Windows.WaitForSingleObject(hBusy, 0xFFFFFFFF)) {
                    // The wait is unbounded (0xFFFFFFFF), and an abandoned mutex (128) counts as
                    // taken here, unlike in Busy. Each successful Busy or BusyWait must be matched
                    // by Release on the same thread, because a Win32 mutex can only be released by
                    // the thread that owns it.
                    case 0: break;
                    case 128: break;
                    case 258:
                        throw new EOraError(-3127, "ORA-03127a", null);
                    default:
                        Debug.Assert(false);
                        break;
                }
        }
        /// <summary>
        /// Releases control of busy caused by BusyWait
        /// </summary>
        public void Release() {
            // Critical section
            if (FThreadSafety)
                Windows.ReleaseMutex(hBusy);
        }
        /// <summary>
        /// Runs thread
        /// </summary>
        /// <param name="RunMethod">Method that will be executed in thread.</param>
        /// <param name="EndMethod">Method that will be executed when thread is finished.</param>
        /// <returns>Running thread</returns>
        public Borland.Vcl.TThread RunThread(TRunMethod RunMethod, TEndMethod EndMethod) {
            // The shared window is created on first use, and its handle goes into the method
            // descriptor with both callbacks; the new thread object is returned as created.
            if (Devart.Odac.Units.OraClassesUni.hODACWindow == 0)
                Devart.Odac.Units.OraClassesUni.AllocODACWnd();

            TMethodDesc hMethod = new TMethodDesc();
            hMethod.RunMethod = RunMethod;
            hMethod.EndMethod = EndMethod;
            hMethod.hWindow = Devart.Odac.Units.OraClassesUni.hODACWindow;

            TThread Result = new TMethodThread(hMethod, false);
            return Result;
        }

        public bool StopThread(ref TThread hThread, bool APeekMessage = false) {
            hThread = null;
            return true;
        }

        /// <summary>
        /// Under OCI73 returns the stored LDA. Under OCI80 a 64-byte LDA is allocated once and
        /// refilled from the service context on every call, so the result follows the current
        /// session. Any other style raises.
        /// </summary>
        public PCDA GetLDA() {
            PCDA Result;
            if (FOCICallStyle == TOCICallStyle.OCI73)
                Result = LDA;
            else if (FOCICallStyle == TOCICallStyle.OCI80) {
                if ((IntPtr)LDA == IntPtr.Zero)
                    LDA = (PCDA)Marshal.AllocHGlobal(64);
                Check(OraCallUni.OCISvcCtxToLda(hSvcCtx, hOCIError, (IntPtr)LDA));
                Result = LDA;
            } else {
                CheckOCI();
                Result = (PCDA)IntPtr.Zero;
            }
            return Result;
        }

        /// <summary>
        /// Adopts an outside LDA after disconnecting: a non-zero value marks the connection
        /// connected and non-native, so Disconnect neither logs it off nor frees it, while zero
        /// returns to a disconnected native state. Under OCI80 the service context is derived from
        /// the LDA. Passing the current value changes nothing.
        /// </summary>
        public void SetLDA(PCDA Value) {
            if ((IntPtr)Value != (IntPtr)LDA) {
                Disconnect();
                LDA = Value;
                FNativeConnection = ((IntPtr)LDA == IntPtr.Zero);
                FConnected = !((IntPtr)LDA == IntPtr.Zero);
                if ((IntPtr)LDA != IntPtr.Zero && !OraCallUni.OCIInited)
                    Devart.Odac.Units.OraClassesUni.OCIInit();
                FOCICallStyleCommand = FOCICallStyle;
                if (FOCICallStyle == TOCICallStyle.OCI80)
                    Check(OraCallUni.OCILdaToSvcCtx(ref hSvcCtx, hOCIError, (IntPtr)LDA));
            }

            return;
        }

        public IntPtr GetSvcCtx() {
            CheckOCI80();
            return hSvcCtx;
        }

        /// <summary>
        /// Like SetLDA for an outside service context: requires OCI80, disconnects, marks it
        /// connected and non-native, takes the shared error handle and reads the environment handle
        /// from the context to tell whether it is Unicode. Passing zero returns to a disconnected
        /// native state.
        /// </summary>
        public void SetSvcCtx(IntPtr Value) {
            CheckOCI80();

            int LocalError = 0;
            if (Value != hSvcCtx) {
                Disconnect();
                hSvcCtx = Value;
                FNativeConnection = (hSvcCtx == IntPtr.Zero);
                FConnected = !(hSvcCtx == IntPtr.Zero);
                if (hSvcCtx != IntPtr.Zero && !OraCallUni.OCIInited)
                    Devart.Odac.Units.OraClassesUni.OCIInit();
                FOCICallStyleCommand = FOCICallStyle;
                hOCIError = OraCallUni.hOCIError;

                if (Value != IntPtr.Zero) {
                    Check(OraCallUni.OCIAttrGetPtr(Value, OraCallUni.OCI_HTYPE_SVCCTX, ref hOCIEnv, OraCallUni.OCI_ATTR_ENV, hOCIError));
                    FUnicodeEnv = OraCallUni.IsUnicodeEnv(hOCIEnv, hOCIError);
                }
            }
        }

        /// <summary>
        /// Needs the OCI80 style, taken from the library default if none is set. When connected it
        /// changes the password on the live service context. Otherwise it builds temporary service,
        /// server and session handles, attaches to FServer, links them and calls OCIPasswordChange
        /// with OCI_AUTH. It then ends the session and detaches. Only in that disconnected case are
        /// the temporary handles freed and hOCIEnv and hOCIError cleared again.
        /// </summary>
        public void ChangePassword(string NewPassword) {

            int Res;
            IntPtr LSvcCtx = IntPtr.Zero;
            IntPtr LServer = IntPtr.Zero;
            IntPtr LSession = IntPtr.Zero;

            if (!OraCallUni.OCIInited)
                Devart.Odac.Units.OraClassesUni.OCIInit();
            if (FOCICallStyle == TOCICallStyle.None)
                FOCICallStyle = OraCallUni.OCICallStyle;
            CheckOCI80();

            if (FConnected) {
                LSvcCtx = hSvcCtx;
                LServer = hServer;
                LSession = hSession;
            } else {
                hOCIEnv = OraCallUni.hOCIEnv;
                hOCIError = OraCallUni.hOCIError;
                FUnicodeEnv = OraCallUni.IsUnicodeEnv(hOCIEnv, hOCIError);
                Check(OraCallUni.OCIHandleAlloc(hOCIEnv, ref LSvcCtx, OraCallUni.OCI_HTYPE_SVCCTX, 0, IntPtr.Zero));
                Check(OraCallUni.OCIHandleAlloc(hOCIEnv, ref LServer, OraCallUni.OCI_HTYPE_SERVER, 0, IntPtr.Zero));
                Check(OraCallUni.OCIHandleAlloc(hOCIEnv, ref LSession, OraCallUni.OCI_HTYPE_SESSION, 0, IntPtr.Zero));
            }
            int strSize1 = 0, oldSize1 = 0, newSize1 = 0;
            try {
                if (!FConnected) {
                    IntPtr serverStr = OraCallUni.StringToHGlobalOCI(FServer, ref strSize1, FUnicodeEnv);
                    Res = OraCallUni.OCIServerAttach(LServer, hOCIError, serverStr, strSize1, OraCallUni.OCI_DEFAULT);
                    OraCallUni.FreeStringOCI(serverStr, FUnicodeEnv);
                    Check(Res);
                }
                try {
                    if (!FConnected) {
                        Check(OraCallUni.OCIAttrSet1(LSvcCtx, OraCallUni.OCI_HTYPE_SVCCTX, LServer, 0, OraCallUni.OCI_ATTR_SERVER, hOCIError));
                        Check(OraCallUni.OCIAttrSet1(LSvcCtx, OraCallUni.OCI_HTYPE_SVCCTX, LSession, 0, OraCallUni.OCI_ATTR_SESSION, hOCIError));
                    }
                    // strSize1 is reused here for the user name after holding the server string's
                    // size, so each size passed comes from the latest marshalling of its string.
                    IntPtr userStr = OraCallUni.StringToHGlobalOCI(FUsername, ref strSize1, FUnicodeEnv);
                    IntPtr oldStr = OraCallUni.StringToHGlobalOCI(FPassword, ref oldSize1, FUnicodeEnv);
                    IntPtr newStr = OraCallUni.StringToHGlobalOCI(NewPassword, ref newSize1, FUnicodeEnv);
                    Res = OraCallUni.OCIPasswordChange(LSvcCtx, hOCIError, userStr, (uint)strSize1, oldStr, (uint)oldSize1, newStr, newSize1, OraCallUni.OCI_AUTH);
                    OraCallUni.FreeStringOCI(userStr, FUnicodeEnv);
                    OraCallUni.FreeStringOCI(oldStr, FUnicodeEnv);
                    OraCallUni.FreeStringOCI(newStr, FUnicodeEnv);
                    Check(Res);
                    if (!FConnected) {
                        Check(OraCallUni.OCISessionEnd(LSvcCtx, hOCIError, LSession, 0));
                    }
                } finally {
                    if (!FConnected) {
                        Check(OraCallUni.OCIServerDetach(LServer, hOCIError, 0));
                    }
                }
            } finally {
                if (!FConnected) {
                    hOCIError = IntPtr.Zero;
                    OraCallUni.OCIHandleFree(LSession, OraCallUni.OCI_HTYPE_SESSION);
                    OraCallUni.OCIHandleFree(LServer, OraCallUni.OCI_HTYPE_SERVER);
                    OraCallUni.OCIHandleFree(LSvcCtx, OraCallUni.OCI_HTYPE_SVCCTX);
                    hOCIEnv = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Stores the value only when it differs from the cached one. A non-empty value is marked
        /// user-defined and sent at once when connected. An empty value clears the flag and sends
        /// nothing, so the session keeps its setting and the next GetNlsParam reloads it because
        /// the cached value is now empty.
        /// </summary>
        private static void SetNlsParam([In] TOCIConnection Self, [In] ref PropValue b, TNlsParamType ParamType) {
            b.S = (string)b.Value;
            if ((Self.FNlsParams[(byte)ParamType].Value ?? "") != (b.S ?? "")) {
                Self.FNlsParams[(byte)ParamType].Value = b.S;
                Self.FNlsParams[(byte)ParamType].IsUserDefined = !string.IsNullOrEmpty(b.S);
                if (Self.FNlsParams[(byte)ParamType].IsUserDefined)
                    Self.SetNlsParameter(Self.FNlsParams[(byte)ParamType].Name, Self.FNlsParams[(byte)ParamType].Value);
            }
        }

        /// <summary>
        /// An empty cached value triggers a full GetSessionParameters round trip; when disconnected
        /// that call does nothing and the empty value is returned.
        /// </summary>
        private static void GetNlsParam([In] ref object Value, [In] TOCIConnection Self, TNlsParamType ParamType) {
            if (string.IsNullOrEmpty(Self.FNlsParams[(byte)ParamType].Value))
                Self.GetSessionParameters();
            Value = Self.FNlsParams[(byte)ParamType].Value;
        }

        /// <summary>
        /// Copies configuration only: modes, type flags, precisions, charset settings, schema,
        /// client identifier and the five NLS entries, but no handles or connection state. Source
        /// must be a TOCIConnection, or the cast throws.
        /// </summary>
        public override void Assign(TCRConnection Source) {
            base.Assign(Source);
            TOCIConnection Src = (TOCIConnection)Source;
            this.FThreadSafety = Src.FThreadSafety;
            this.FConnectMode = Src.FConnectMode;
            this.FEnableIntegers = Src.FEnableIntegers;
            this.FEnableLargeint = Src.FEnableLargeint;
            this.FEnableNumbers = Src.FEnableNumbers;
            this.FEnableWideOraClob = Src.FEnableWideOraClob;
            this.FInternalName = Src.FInternalName;
            this.FConnectionTimeout = Src.FConnectionTimeout;
            this.FStatementCache = Src.FStatementCache;
            this.FStatementCacheSize = Src.FStatementCacheSize;
            this.FHomeName = Src.FHomeName;
            this.FDirect = Src.FDirect;
            this.FConnectionType = Src.FConnectionType;
            this.FClientIdentifier = Src.FClientIdentifier;
            this.FOptimizerMode = Src.FOptimizerMode;
            this.FSchema = Src.FSchema;
            this.FEnableSQLTimeStamp = Src.FEnableSQLTimeStamp;
            this.FIntervalAsString = Src.FIntervalAsString;
            this.FSmallintPrecision = Src.FSmallintPrecision;
            this.FIntegerPrecision = Src.FIntegerPrecision;
            this.FLargeIntPrecision = Src.FLargeIntPrecision;
            this.FFloatPrecision = Src.FFloatPrecision;
            this.FBCDPrecision = Src.FBCDPrecision;
            this.FBCDScale = Src.FBCDScale;
            this.FFmtBCDPrecision = Src.FFmtBCDPrecision;
            this.FFmtBCDScale = Src.FFmtBCDScale;
            this.FCharset = Src.FCharset;
            this.FCharLength = Src.FCharLength;
            this.FQueryCharLength = Src.FQueryCharLength;
            this.FUseUnicode = Src.FUseUnicode;
            Array.Copy(Src.FNlsParams, this.FNlsParams, 5);
        }

        /// <summary>
        /// Makes this object share another connection's live session. After disconnecting it takes
        /// the source's call style and adopts its LDA or its service context and error handle as a
        /// non-native connection. It then copies settings, cached schema, charset id and string
        /// size, and links the internal transaction. A null source clears both LDA and service
        /// context; assigning an object to itself does nothing.
        /// </summary>
        public override void AssignConnect(TCRConnection Source) {
            if (!Equals(Source, this)) {
                Disconnect();
                if (Source != null) {
                    TOCIConnection Src = (TOCIConnection)Source;
                    FOCICallStyle = Src.FOCICallStyle;
                    if (FOCICallStyle == TOCICallStyle.OCI73) {
                        SetLDA(Src.GetLDA());
                    } else if (FOCICallStyle == TOCICallStyle.OCI80) {
                        SetSvcCtx(Src.GetSvcCtx());
                        hOCIError = Src.hOCIError;
                    } else
                        CheckOCI();
                    Assign(Src);
                    FCachedSchema = Src.FCachedSchema;
                    FCharsetId = Src.FCharsetId;
                    FMaxStringSize = Src.FMaxStringSize;
                    // assign InternalTransaction
                    FInternalTransaction.AssignConnect(Src.FInternalTransaction);
                } else {
                    SetLDA((PCDA)IntPtr.Zero);
                    SetSvcCtx(IntPtr.Zero);
                    hOCIError = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Both styles switch non-blocking mode through the LDA; under OCI80 GetLDA first refills
        /// it from the service context. Does nothing when disconnected.
        /// </summary>
        public void SetNonBlocking(bool Value) {
            if (FConnected) {
                if (FOCICallStyle == TOCICallStyle.OCI73 || FOCICallStyle == TOCICallStyle.OCI80) {
                    if (Value)
                        Check(OraCallUni.onbset((IntPtr)GetLDA()));
                    else
                        Check(OraCallUni.onbclr((IntPtr)GetLDA()));
                } else
                    CheckOCI();
            }
        }

        public TOCICallStyle GetOCICallStyle() {
            return FOCICallStyle;
        }

        /// <summary>
        /// A different style closes any open connection first; it applies at the next Connect,
        /// which still replaces it if the possible-style set lacks it.
        /// </summary>
        public void SetOCICallStyle(TOCICallStyle Value) {
            if (Value != FOCICallStyle) {
                Disconnect();
                FOCICallStyle = Value;
            }
        }

        public TOCICallStyle GetOCICallStyleCommand() {
            return FOCICallStyleCommand;
        }

        public int GetLastError() {
            return FLastError;
        }

        public void SetLastError(int Value) {
            FLastError = Value;
        }


        /// <summary>
        /// Fills Fields with the column names of a table or view through the describe interface,
        /// following synonyms. The list stays empty when the command style is OCI80 without OCI73
        /// support or the server version is exactly 8050. It also stays empty when the describe
        /// call fails or a synonym chain meets a second database link. Under the OCI73 command
        /// style nothing is done.
        /// </summary>
        public void GetTableFields(string TableName, TStringList Fields) {
            int Len = 0;
            int NameSize = 0;
            int NameLen;
            IntPtr hDescribe = IntPtr.Zero;
            IntPtr hColumn = IntPtr.Zero;
            IntPtr paramHandle = IntPtr.Zero;
            IntPtr colHandle = IntPtr.Zero;
            string ObjName;

            Fields.Clear();
            if (FOCICallStyleCommand != TOCICallStyle.OCI73) {
                if (FOCICallStyleCommand == TOCICallStyle.OCI80) {
                    if ((OraCallUni.PossibleOCICallStyles & TOCICallStyleSet.OCI73) == 0 || GetOracleVersion() == 8050)
                        return;
                } else
                    CheckOCI();

                Check(OraCallUni.OCIHandleAlloc(hOCIEnv, ref hDescribe, OraCallUni.OCI_HTYPE_DESCRIBE, 0, IntPtr.Zero));
                try {
                    int DescPublic = 1;
                    Check(OraCallUni.OCIAttrSet2(hDescribe, OraCallUni.OCI_HTYPE_DESCRIBE, ref DescPublic, 0, OraCallUni.OCI_ATTR_DESC_PUBLIC, hOCIError));
                    IntPtr LenPtr = Marshal.AllocHGlobal(4);
                    try {
                        string Link = "";
                        while (true) {
                            IntPtr objName = OraCallUni.StringToHGlobalOCI(TableName, ref NameSize, FUnicodeEnv);
                            try {
                                try {
                                    // Describe errors end the method with the list still empty;
                                    // the enclosing finally blocks still free the name string, the
                                    // length buffer and the describe handle.
                                    Check(OraCallUni.OCIDescribeAny(GetSvcCtx(), hOCIError, objName, (uint)NameSize, 1, 0, 0, hDescribe));
                                } catch (EOraError) {
                                    return;
                                }
                            } finally {
                                OraCallUni.FreeStringOCI(objName, FUnicodeEnv);
                            }
                            Check(OraCallUni.OCIAttrGetPtr(hDescribe, OraCallUni.OCI_HTYPE_DESCRIBE, ref paramHandle, OraCallUni.OCI_ATTR_PARAM, hOCIError));
                            Check(OraCallUni.OCIAttrGet2(paramHandle, OraCallUni.OCI_DTYPE_PARAM, ref Len, IntPtr.Zero, OraCallUni.OCI_ATTR_PTYPE, hOCIError));
                            // Tables and views end the loop; anything other than a synonym raises
                            // error 4043 with the object name.
                            byte PType = (byte)Len;
                            if (PType == OraCallUni.OCI_PTYPE_TABLE || PType == OraCallUni.OCI_PTYPE_VIEW)
                                break;
                            if (PType != OraCallUni.OCI_PTYPE_SYN) {
                                OraErrorUni.RaiseOraError(4043, MemUtils._Format(OraConstsUni.SObjectNotExist, new object[] { TableName }));
                                break;
                            }

                            // synonym: describe the object it refers to
                            TableName = "";
                            Len = 0;
                            // For a synonym the target is rebuilt as schema.name plus any link
                            // suffix and described on the next pass. OCIAttrGet2 leaves the text
                            // address in Len, which is read back as a pointer, and the text length
                            // in LenPtr. Example: a synonym for EMP in schema HR over link L1
                            // becomes HR.EMP@L1.
                            Check(OraCallUni.OCIAttrGet2(paramHandle, OraCallUni.OCI_DTYPE_PARAM, ref Len, LenPtr, OraCallUni.OCI_ATTR_NAME, hOCIError));
                            NameLen = Marshal.ReadInt32(LenPtr);
                            ObjName = OraCallUni.PtrToStringOCI((IntPtr)Len, NameLen, FUnicodeEnv);
                            TableName = ObjName + TableName;
                            Len = 0;
                            Check(OraCallUni.OCIAttrGet2(paramHandle, OraCallUni.OCI_DTYPE_PARAM, ref Len, LenPtr, OraCallUni.OCI_ATTR_SCHEMA_NAME, hOCIError));
                            NameLen = Marshal.ReadInt32(LenPtr);
                            ObjName = OraCallUni.PtrToStringOCI((IntPtr)Len, NameLen, FUnicodeEnv);
                            if (!string.IsNullOrEmpty(ObjName))
                                TableName = ObjName + "." + TableName;
                            Len = 0;
                            Check(OraCallUni.OCIAttrGet2(paramHandle, OraCallUni.OCI_DTYPE_PARAM, ref Len, LenPtr, OraCallUni.OCI_ATTR_LINK, hOCIError));
                            NameLen = Marshal.ReadInt32(LenPtr);
                            ObjName = OraCallUni.PtrToStringOCI((IntPtr)Len, NameLen, FUnicodeEnv);
                            // The first link found is remembered and appended to every later
                            // target; a later synonym naming another link stops the method.
                            if (!string.IsNullOrEmpty(ObjName)) {
                                if (Link != "")
                                    return;
                                Link = "@" + ObjName;
                            }
                            TableName += Link;
                        }

                        // Column count and column list come from the final table or view
                        // description; columns are numbered from 1.
                        Check(OraCallUni.OCIAttrGet2(paramHandle, OraCallUni.OCI_DTYPE_PARAM, ref Len, IntPtr.Zero, OraCallUni.OCI_ATTR_NUM_COLS, hOCIError));
                        ushort ColCount = (ushort)Len;
                        Check(OraCallUni.OCIAttrGetPtr(paramHandle, OraCallUni.OCI_DTYPE_PARAM, ref colHandle, OraCallUni.OCI_ATTR_LIST_COLUMNS, hOCIError));
                        for (int I = 1; I <= ColCount; I++) {
                            Check(OraCallUni.OCIParamGet(colHandle, OraCallUni.OCI_DTYPE_PARAM, hOCIError, ref hColumn, (uint)I));
                            Len = 0;
                            Check(OraCallUni.OCIAttrGet2(hColumn, OraCallUni.OCI_DTYPE_PARAM, ref Len, LenPtr, OraCallUni.OCI_ATTR_NAME, hOCIError));
                            NameLen = Marshal.ReadInt32(LenPtr);
                            Fields.Add(OraCallUni.PtrToStringOCI((IntPtr)Len, NameLen, FUnicodeEnv));
                        }
                    } finally {
                        Marshal.FreeHGlobal(LenPtr);
                    }
                } finally {
                    // The describe handle is freed through Check, so a failure here raises from
                    // the finally block.
                    Check(OraCallUni.OCIHandleFree(hDescribe, OraCallUni.OCI_HTYPE_DESCRIBE));
                }
            }
        }

        /// <summary>
        /// Dispatches numeric property codes, passing unknown codes to the base. Values are cast
        /// directly, so a value of the wrong type throws an invalid-cast exception. Several codes
        /// act at once when connected: NLS values, schema, client identifier, optimizer mode and
        /// statement cache size go to the session, and a charset or char length change queries
        /// session parameters.
        /// </summary>
        public override bool SetProp(int Prop, [In]object Value) {
            bool Result = true;
            PropValue V = new PropValue();

            V.Value = Value;

            switch (Prop) {
                case 1002: FThreadSafety = (bool)V.Value; break;
                case 1006: SetNlsParam(this, ref V, TNlsParamType.nlsDateFormat); break;
                case 1008: FConnectMode = (TConnectMode)V.Value; break;
                case 1009:
                    // A value of 0 switches to query mode and reads the length from the server
                    // now; any non-zero value fixes it and leaves query mode. Example: while
                    // querying, 2 sets FCharLength to 2 and stops querying; not querying with
                    // FCharLength 1, the value 1 changes nothing. Any change resets the cached max
                    // string size.
                    if ((FQueryCharLength && (Convert.ToUInt16(V.Value)) != 0) || FCharLength != (Convert.ToUInt16(V.Value))) {
                        FCharLength = Convert.ToUInt16(V.Value);
                        FMaxStringSize = 0;
                        FQueryCharLength = (FCharLength == 0);
                        if (FCharLength == 0)
                            GetSessionParameters();
                    }
                    break;
                case 1011: FEnableIntegers = (bool)V.Value; break;
                case 1012: FInternalName = (string)V.Value; break;
                case 1015:
                    V.S = (string)V.Value;
                    // A new charset is checked at once by GetSessionParameters; if the server
                    // rejects it, name and id are restored before rethrowing. When disconnected
                    // the name is accepted unchecked.
                    if ((FCharset ?? "") != (V.S ?? "")) {
                        ushort PrevCharsetId = FCharsetId;
                        string PrevCharset = FCharset;
                        FCharset = V.S;
                        try {
                            GetSessionParameters();
                        } catch {
                            FCharset = PrevCharset;
                            FCharsetId = PrevCharsetId;
                            throw;
                        }
                    }
                    break;
                case 1016: SetNlsParam(this, ref V, TNlsParamType.nlsDateLanguage); break;
                case 1017: SetNlsParam(this, ref V, TNlsParamType.nlsTimeStampFormat); break;
                case 1018: SetNlsParam(this, ref V, TNlsParamType.nlsTimeStampTZFormat); break;
                case 1021: SetNlsParam(this, ref V, TNlsParamType.nlsNumericCharacters); break;
                case 1022: FEnableNumbers = ((bool)V.Value); break;
                case 1023: FUseUnicode = ((bool)V.Value); break;
                case 1024: FIntegerPrecision = Convert.ToInt32(V.Value); break;
                case 1025: FFloatPrecision = Convert.ToInt32(V.Value); break;
                case 1027: FDisconnectMode = (bool)V.Value; break;
                case 1031: FConnectionTimeout = Convert.ToInt32(V.Value); break;
                case 1033: FStatementCache = (bool)V.Value; break;
                case 1034:
                    FStatementCacheSize = Convert.ToInt32(V.Value);
                    if (GetConnected())
                        SetStatementCacheSize(FStatementCacheSize);
                    break;
                case 1042: FHomeName = (string)V.Value; break;
                // Turning direct mode on forces OCI80, which closes an open connection if the
                // style changes; turning it off leaves the style as it is.
                case 1043:
                    FDirect = (bool)V.Value;
                    if (FDirect)
                        SetOCICallStyle(TOCICallStyle.OCI80);
                    break;
                case 1044:
                    if ((FClientIdentifier ?? "") != (((string)V.Value) ?? "")) {
                        FClientIdentifier = (string)V.Value;
                        if (GetConnected())
                            SetClientIdentifier();
                    }
                    break;
                case 1045:
                    if (FOptimizerMode != (TOptimizerMode)V.Value) {
                        FOptimizerMode = (TOptimizerMode)V.Value;
                        if (GetConnected())
                            SetOptimizerMode();
                    }
                    break;
                // Outside direct mode, true selects OCI73 and false the library's default style,
                // and either may close an open connection; in direct mode the value is ignored.
                case 1046:
                    if (!FDirect) {
                        if ((bool)V.Value)
                            SetOCICallStyle(TOCICallStyle.OCI73);
                        else
                            SetOCICallStyle(OraCallUni.OCICallStyle);
                    }
                    break;
                case 1047:
                    if ((FSchema ?? "") != (((string)V.Value) ?? "")) {
                        FSchema = (string)V.Value;
                        if (GetConnected())
                            SetCurrentSchema(FSchema);
                    }
                    break;
                case 1048: FEnableSQLTimeStamp = (bool)V.Value; break;
                case 1049: FIntervalAsString = (bool)V.Value; break;
                case 1050: FSmallintPrecision = Convert.ToInt32(V.Value); break;
                case 1051: FLargeIntPrecision = Convert.ToInt32(V.Value); break;
                case 1052: Devart.Odac.Units.OraClassesUni.GetPrecAndScale(Convert.ToString(V.Value), ref FBCDPrecision, ref FBCDScale); break;
                case 1053: Devart.Odac.Units.OraClassesUni.GetPrecAndScale(Convert.ToString(V.Value), ref FFmtBCDPrecision, ref FFmtBCDScale); break;
                case 1057: FEnableLargeint = (bool)V.Value; break;
                case 1058: FUnicodeEnv = (bool)V.Value; break;
                case 1060: FEnableWideOraClob = (bool)V.Value; break;
                default: Result = base.SetProp(Prop, V.Value); break;
            }
            return Result;
        }//SetProp

        /// <summary>
        /// Code 40 returns GetMaxStringSize, and the NLS codes may query the server through
        /// GetNlsParam. Code 1009 reports 0 while in query mode even though FCharLength holds the
        /// fetched value, so reading and writing it back keeps query mode.
        /// </summary>
        public override bool GetProp(int Prop, ref object Value) {
            bool Result = true;

            switch (Prop) {
                case 40: Value = GetMaxStringSize(); break;
                case 1006: GetNlsParam(ref Value, this, TNlsParamType.nlsDateFormat); break;
                case 1009:
                    if (FQueryCharLength)
                        Value = 0;
                    else
                        Value = FCharLength;
                    break;
                case 1015: Value = FCharset; break;
                case 1016: GetNlsParam(ref Value, this, TNlsParamType.nlsDateLanguage); break;
                case 1017: GetNlsParam(ref Value, this, TNlsParamType.nlsTimeStampFormat); break;
                case 1018: GetNlsParam(ref Value, this, TNlsParamType.nlsTimeStampTZFormat); break;
                case 1021: GetNlsParam(ref Value, this, TNlsParamType.nlsNumericCharacters); break;
                case 1023: Value = FUseUnicode; break;
                default: Result = base.GetProp(Prop, ref Value); break;
            }

            return Result;
        }

        /// <summary>
        /// Once marked invalid the connection stays invalid. Otherwise it makes a round trip:
        /// OCIPing when the possible-style set is not exactly OCI80 and both the client version and
        /// the cached server version are at least 10200, else a commit of the internal transaction.
        /// Any exception marks it invalid. The cached server version is 0 before the first lookup,
        /// so the commit path is taken then.
        /// </summary>
        public override bool CheckIsValid() {
            bool Result;
            if (!FIsValid)
                Result = false;
            else {
                FIsValid = true;

                try {
                    if ((OraCallUni.PossibleOCICallStyles != TOCICallStyleSet.OCI80) && OraCallUni.OCIVersion >= 10200 && FOracleVersion >= 10200)
                        Check(OraCallUni.OCIPing(GetSvcCtx(), hOCIError, 0));
                    else
                        FInternalTransaction.Commit();
                } catch {
                    FIsValid = false;
                }
                Result = FIsValid;
            }
            return Result;
        }

        /// <summary>
        /// The failover handler is cleared before the base returns the connection to its pool, so a
        /// reused connection starts with no handler; FPool must be set, which only a debug
        /// assertion checks.
        /// </summary>
        public override void ReturnToPool() {
            if (FPool == null)
                Debug.Assert(false);
            FOnFailover = null;
            base.ReturnToPool();
        }

        [Browsable(false)]
        public TOCIConnection ProxyConnection {
            get {
                return FProxyConnection;
            }

            // Setting the proxy has no immediate effect; Connect reads it at the next logon.
            set {
                FProxyConnection = value;
                return;
            }
        }

        [Browsable(false)]
        public IntPtr OCIEnv {
            get {
                return hOCIEnv;
            }
        }

        [Browsable(false)]
        public bool UnicodeEnv {
            get {
                return FUnicodeEnv;
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TFailoverCallback get_OnFailover() {
            return FOnFailover;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnFailover(TFailoverCallback Value) {
            FOnFailover = Value;
        }

        /// <summary>
        /// Holds one handler only: add replaces any previous handler, and remove clears it only
        /// when the given delegate is the one stored. Accessors are synchronized on this instance.
        /// </summary>
        [Browsable(false)]
        public event TFailoverCallback OnFailover {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnFailover(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (this.get_OnFailover() == value)
                    set_OnFailover(null);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TInfoMessageCallback get_OnInfoMessage() {
            return FOnInfoMessage;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnInfoMessage(TInfoMessageCallback Value) {
            FOnInfoMessage = Value;
        }

        /// <summary>
        /// Same single-handler rules as OnFailover; the handler receives the success-with-info
        /// errors passed on by OraError.
        /// </summary>
        [Browsable(false)]
        public event TInfoMessageCallback OnInfoMessage {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                set_OnInfoMessage(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if (this.get_OnInfoMessage() == value)
                    set_OnInfoMessage(null);
            }
        }

        /// <summary>
        /// Scratch state passed by ref through the logon helpers: Ptr and Size hold the most
        /// recently marshalled string, Res the status of the call that used it, and Credt, Mode and
        /// CharsetId the values for session begin and service-context attributes.
        /// </summary>
        private struct ConnectParams {
            public string ConnectString;
            public IntPtr Ptr;
            public int Size;
            public int Res;
            public uint Credt;
            public uint Mode;
            public int CharsetId;
        }

        /// <summary>
        /// Pairs the raw property value with its string cast, used by SetNlsParam and the charset
        /// case of SetProp.
        /// </summary>
        private struct PropValue {
            public object Value;
            public string S;
        }
    }
}
