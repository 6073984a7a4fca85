// Devart.Dac, unit DBAccess: the connection and data set components a UniDAC (or other) front end
// derives from, the SQL component used to run statements, and TDBAccessUtils, the access to their
// internal objects that the providers' services use.
namespace Devart.Dac
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Text;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac.Units;

    /// <summary>A connection component: login values, the provider's connection object
    /// (FIConnection) and its transaction.</summary>
    public partial class TCustomDAConnection : Component
    {
        /// <summary>
        /// The provider's connection object; DoConnect creates it on demand and Disconnect frees it
        /// and sets it back to null, so null means there is no provider object at all, and
        /// Connected and InTransaction check for that before calling it.
        /// </summary>
        protected internal TCRConnection FIConnection;
        protected internal string FServer = "";
        protected internal string FUsername = "";
        protected internal string FPassword = "";
        protected internal bool FLoginPrompt = true;
        /// <summary>
        /// Set only after DoConnect returns, so a provider connect that throws leaves it false;
        /// Disconnect clears it.
        /// </summary>
        protected internal bool FConnected;
        /// <summary>
        /// The data sets that have this connection, filled by RegisterDataSet without duplicates;
        /// Disconnect closes each of them before it frees the provider connection.
        /// </summary>
        protected internal readonly List<TMemDataSet> FDataSets = new List<TMemDataSet>();

        public TCustomDAConnection()
        {
        }

        public TCustomDAConnection(Component AOwner)
        {
        }

        public string Server { get { return FServer; } set { SetServer(value); } }
        public string Username { get { return FUsername; } set { SetUsername(value); } }
        public string Password { get { return FPassword; } set { SetPassword(value); } }
        public bool LoginPrompt { get { return FLoginPrompt; } set { FLoginPrompt = value; } }

        /// <summary>
        /// A different value disconnects first, so the next Connect hands the new server to the
        /// provider; the same value keeps the connection. Null is stored as "", but null still
        /// differs from the old "" here and so disconnects.
        /// </summary>
        protected virtual void SetServer(string Value)
        {
            if (Value != FServer)
                Disconnect();
            FServer = Value ?? "";
        }

        /// <summary>
        /// Same rule as SetServer: a changed user name drops the connection before it is stored.
        /// </summary>
        protected virtual void SetUsername(string Value)
        {
            if (Value != FUsername)
                Disconnect();
            FUsername = Value ?? "";
        }

        /// <summary>
        /// Same rule as SetServer: a changed password drops the connection before it is stored.
        /// </summary>
        protected virtual void SetPassword(string Value)
        {
            if (Value != FPassword)
                Disconnect();
            FPassword = Value ?? "";
        }

        public bool Connected
        {
            // True only when all three hold, so a provider connection that reports itself closed
            // reads false even though FConnected is still set, and Connect will then reconnect.
            get { return FConnected && FIConnection != null && FIConnection.GetConnected(); }
            set
            {
                // Setting true calls Connect, which does nothing when already connected; setting
                // false calls Disconnect, which also frees the provider object.
                if (value)
                    Connect();
                else
                    Disconnect();
            }
        }

        /// <summary>Creates the provider's connection object (the front end knows which).</summary>
        protected internal virtual TCRConnection CreateIConnection()
        {
            // The base class has no provider; a front end overrides this and the other Create
            // methods below.
            throw new EDAError(0, DAConsts.SProviderNotDefined);
        }

        /// <summary>The provider's record set class, for the data sets of this connection.</summary>
        protected internal virtual TCRRecordSet CreateIRecordSet()
        {
            throw new EDAError(0, DAConsts.SProviderNotDefined);
        }

        /// <summary>
        /// Used by ExecSQL and by TCustomDASQL.GetICommand, so both need an override to run
        /// statements.
        /// </summary>
        protected internal virtual TCRCommand CreateICommand()
        {
            throw new EDAError(0, DAConsts.SProviderNotDefined);
        }

        /// <summary>Hands the login values and options to the provider's connection.</summary>
        protected internal virtual void AssignConnectOptions(TCRConnection Connection)
        {
            // Runs on every DoConnect, so values changed since an earlier connect reach a reused
            // provider object; Component lets the provider object reach this component.
            Connection.SetServer(FServer);
            Connection.SetUsername(FUsername);
            Connection.SetPassword(FPassword);
            Connection.Component = this;
        }

        protected virtual void DoConnect()
        {
            // After a Disconnect the field is null, so every reconnect builds a fresh provider
            // object.
            if (FIConnection == null)
                FIConnection = CreateIConnection();
            AssignConnectOptions(FIConnection);
            FIConnection.Connect("");
        }

        public void Connect()
        {
            // Checks the live state through Connected, so a dropped provider connection is opened
            // again instead of skipped.
            if (Connected)
                return;
            DoConnect();
            FConnected = true;
        }

        public void Open()
        {
            Connect();
        }

        public void Disconnect()
        {
            // Nothing to undo when the flag is off and no provider object exists.
            if (!FConnected && FIConnection == null)
                return;
            // Loops over a copy, so the loop does not break if the list changes while the data
            // sets close.
            foreach (TMemDataSet ds in FDataSets.ToArray())
                ds.Close();
            if (FIConnection != null)
            {
                // Disconnects the provider only when it reports a connection, but frees it in
                // every case.
                if (FIConnection.GetConnected())
                    FIConnection.Disconnect();
                FIConnection.Free();
                FIConnection = null;
            }
            FConnected = false;
        }

        public void Close()
        {
            Disconnect();
        }

        internal void RegisterDataSet(TMemDataSet DataSet)
        {
            if (!FDataSets.Contains(DataSet))
                FDataSets.Add(DataSet);
        }

        internal void UnRegisterDataSet(TMemDataSet DataSet)
        {
            FDataSets.Remove(DataSet);
        }

        public TCRConnection IConnection { get { return FIConnection; } }

        public bool InTransaction
        {
            // Reads false without creating a provider object when none exists.
            get { return FIConnection != null && FIConnection.GetInternalTransaction().GetInTransaction(); }
        }

        public void StartTransaction()
        {
            // Connects first, so FIConnection exists before the transaction starts.
            Connect();
            FIConnection.GetInternalTransaction().StartTransaction();
        }

        public void Commit()
        {
            // Commit and Rollback do not connect: they expect FIConnection to be non-null from an
            // earlier Connect or StartTransaction.
            FIConnection.GetInternalTransaction().Commit();
        }

        public void Rollback()
        {
            FIConnection.GetInternalTransaction().Rollback();
        }

        /// <summary>Runs a statement on the connection.</summary>
        public void ExecSQL(string Text)
        {
            // Each call makes its own command, binds it to the live provider connection and frees
            // it in the finally block, even when Execute throws.
            Connect();
            TCRCommand cmd = CreateICommand();
            try
            {
                cmd.SetConnection(FIConnection);
                cmd.SetSQL(Text);
                cmd.Execute(1);
            }
            finally
            {
                cmd.Free();
            }
        }

        /// <summary>A data set of the server's metadata (tables, columns, ...).</summary>
        public virtual TDAMetaData CreateMetaData()
        {
            // Front ends override this to return their own metadata data set.
            return new TDAMetaData(this);
        }

        /// <summary>The provider's metadata reader.</summary>
        protected internal virtual TCRMetaData CreateIMetaData()
        {
            throw new EDAError(0, DAConsts.SProviderNotDefined);
        }

        public TCustomDASQL CreateSQL()
        {
            // The statement has no owner, so the caller has to Free it.
            TCustomDASQL sql = new TCustomDASQL(null);
            sql.Connection = this;
            return sql;
        }

        protected override void Dispose(bool disposing)
        {
            // The connection is dropped only on an explicit dispose, not during finalization.
            if (disposing)
                Disconnect();
            base.Dispose(disposing);
        }

        public void Free()
        {
            Dispose();
        }
    }

    /// <summary>A statement with parameters run on a connection (no result set is kept).</summary>
    public partial class TCustomDASQL : Component
    {
        protected internal TCustomDAConnection FConnection;
        protected internal TStringList FSQL = new TStringList();
        protected internal TDAParams FParams = new TDAParams();
        /// <summary>
        /// Made by GetICommand on first use and reused for every later run until Dispose frees it.
        /// </summary>
        protected internal TCRCommand FICommand;
        /// <summary>
        /// Null until SetCommandSQL or SetNativeSQL runs; Execute calls SetCommandSQL only while it
        /// is still null.
        /// </summary>
        protected internal string FFinalSQL;
        /// <summary>
        /// -1 when the provider does not report a row count.
        /// </summary>
        protected internal int FRowsAffected;
        protected internal bool FDebug;

        public TCustomDASQL(Component AOwner)
        {
        }

        public TCustomDAConnection Connection { get { return FConnection; } set { FConnection = value; } }
        public TStrings SQL { get { return FSQL; } }
        public TDAParams Params { get { return FParams; } }
        public int RowsAffected { get { return FRowsAffected; } }
        public bool Debug { get { return FDebug; } set { FDebug = value; } }
        /// <summary>
        /// There is no macro support here: this always returns null.
        /// </summary>
        public object Macros { get { return null; } }

        protected internal TCRCommand GetICommand()
        {
            // The command is created on first use from the connection's provider; with no
            // Connection set, this throws instead.
            if (FICommand == null)
            {
                if (FConnection == null)
                    throw new EDAError(0, DAConsts.SConnectionNotDefined);
                FICommand = FConnection.CreateICommand();
                FICommand.Component = this;
            }
            return FICommand;
        }

        /// <summary>Gives the command the SQL with its :name parameters turned into placeholders;
        /// Params lists them in order.</summary>
        public void SetCommandSQL()
        {
            // Connects first, because the command must be bound to a live provider connection
            // before it parses.
            FConnection.Connect();
            TCRCommand cmd = GetICommand();
            cmd.SetConnection(FConnection.FIConnection);
            string text = FSQL.Text;
            // ParseSQL fills cmd.Params with the parameters it finds and returns the text with
            // placeholders in their place.
            string native = cmd.ParseSQL(text, cmd.Params);
            cmd.SetSQL(native);
            FFinalSQL = native;
            SyncParams(cmd);
        }

        /// <summary>Gives the command SQL that already has its placeholders, with one parameter per
        /// placeholder.</summary>
        public void SetNativeSQL(string Native, int ParamCount)
        {
            FConnection.Connect();
            TCRCommand cmd = GetICommand();
            cmd.SetConnection(FConnection.FIConnection);
            cmd.Params.Clear();
            // Names the parameters P1..Pn by position: ParamCount 3 gives P1, P2 and P3.
            for (int i = 0; i < ParamCount; i++)
            {
                TParamDesc p = new TParamDesc();
                p.SetName("P" + (i + 1));
                cmd.Params.Add(p);
            }
            cmd.SetSQL(Native);
            FFinalSQL = Native;
            SyncParams(cmd);
        }

        private void SyncParams(TCRCommand cmd)
        {
            // Rebuilds Params only when the counts differ, so values already set survive a
            // re-parse with the same number of parameters. With 2 values set and 3 placeholders
            // found, Params is cleared and gets the command's three names with no values.
            if (FParams.Count != cmd.Params.Count)
            {
                FParams.Clear();
                foreach (TParamDesc pd in cmd.Params)
                    FParams.AddParam(pd.GetName());
            }
        }

        public string FinalSQL { get { return FFinalSQL; } }

        /// <summary>Copies the parameter values to the command and runs it.</summary>
        public void Execute()
        {
            if (FFinalSQL == null)
                SetCommandSQL();
            TCRCommand cmd = GetICommand();
            // Values go to the command by position, not by name.
            DBAccessValues.CopyParams(FParams, cmd.Params);
            cmd.Execute(1);
            object rows = null;
            // GetProp returns false when the provider has no count, which leaves -1.
            FRowsAffected = cmd.GetProp(CRAccess.prRowsProcessed, ref rows) ? Convert.ToInt32(rows) : -1;
        }

        protected override void Dispose(bool disposing)
        {
            // Frees the provider command only on an explicit dispose.
            if (disposing && FICommand != null)
            {
                FICommand.Free();
                FICommand = null;
            }
            base.Dispose(disposing);
        }

        public void Free()
        {
            Dispose();
        }
    }

    /// <summary>Conversions between data set values and the providers' parameter descriptions.</summary>
    public static class DBAccessValues
    {
        /// <summary>The record set data type that carries a value of this kind.</summary>
        public static ushort DataTypeOf(object v, TFieldType FieldType)
        {
            // A declared field type wins; the value's own type is looked at only for the other
            // field types, such as ftUnknown. For example, ftCurrency gives dtFloat, and ftUnknown
            // with 1.5m gives dtFMTBCD.
            switch (FieldType)
            {
                case TFieldType.ftString: case TFieldType.ftFixedChar: return MemData.dtString;
                case TFieldType.ftWideString: case TFieldType.ftFixedWideChar: return MemData.dtWideString;
                case TFieldType.ftSmallint: return MemData.dtSmallint;
                case TFieldType.ftInteger: case TFieldType.ftAutoInc: return MemData.dtInteger;
                case TFieldType.ftWord: return MemData.dtWord;
                case TFieldType.ftLargeint: return MemData.dtInt64;
                case TFieldType.ftBoolean: return MemData.dtBoolean;
                case TFieldType.ftFloat: case TFieldType.ftCurrency: return MemData.dtFloat;
                case TFieldType.ftBCD: case TFieldType.ftFMTBcd: return MemData.dtFMTBCD;
                case TFieldType.ftDate: return MemData.dtDate;
                case TFieldType.ftTime: return MemData.dtTime;
                case TFieldType.ftDateTime: case TFieldType.ftTimeStamp: return MemData.dtDateTime;
                case TFieldType.ftBytes: case TFieldType.ftVarBytes: case TFieldType.ftBlob: return MemData.dtBlob;
                case TFieldType.ftMemo: return MemData.dtMemo;
                case TFieldType.ftWideMemo: return MemData.dtWideMemo;
            }
            if (v is string) return MemData.dtString;
            if (v is bool) return MemData.dtBoolean;
            if (v is short || v is sbyte || v is byte) return MemData.dtSmallint;
            // ushort goes to dtInteger and uint or ulong to dtInt64, because their ranges go past
            // the next smaller type.
            if (v is int || v is ushort) return MemData.dtInteger;
            if (v is long || v is uint || v is ulong) return MemData.dtInt64;
            if (v is float || v is double) return MemData.dtFloat;
            if (v is decimal) return MemData.dtFMTBCD;
            if (v is DateTime || v is TDateTime) return MemData.dtDateTime;
            if (v is byte[]) return MemData.dtBlob;
            // Any other type, such as a Guid, is sent as a string.
            return MemData.dtString;
        }

        /// <summary>The value in the form the providers take for that data type.</summary>
        public static object ValueFor(ushort DataType, object v)
        {
            // Null and DBNull both become null, which CopyParams then marks as a null parameter.
            if (v == null || v is DBNull)
                return null;
            switch (DataType)
            {
                case MemData.dtDate:
                case MemData.dtDateTime:
                    // Strings are parsed with the current culture, while the numeric cases below
                    // use the invariant culture.
                    return v is TDateTime ? v : new TDateTime(v is DateTime ? (DateTime)v : Convert.ToDateTime(v, CultureInfo.CurrentCulture));
                case MemData.dtTime:
                    // A time is kept as a fraction of a day: 06:00 as a DateTime or a TimeSpan
                    // gives 0.25.
                    return new TDateTime(v is DateTime ? ((DateTime)v).TimeOfDay.TotalDays : (v is TimeSpan ? ((TimeSpan)v).TotalDays : Convert.ToDouble(v, CultureInfo.InvariantCulture)));
                case MemData.dtBoolean:
                    // Any nonzero number is true: 2 gives true and "0" gives false.
                    return v is bool ? v : (Convert.ToInt64(v, CultureInfo.InvariantCulture) != 0);
                case MemData.dtFMTBCD:
                    return Convert.ToDecimal(v, CultureInfo.InvariantCulture);
                case MemData.dtFloat:
                    return Convert.ToDouble(v, CultureInfo.InvariantCulture);
                case MemData.dtSmallint:
                case MemData.dtInteger:
                case MemData.dtWord:
                    // Smallint and Word travel as Int32; a value outside the Int32 range makes
                    // Convert throw OverflowException.
                    return Convert.ToInt32(v, CultureInfo.InvariantCulture);
                case MemData.dtInt64:
                case MemData.dtLongWord:
                    return Convert.ToInt64(v, CultureInfo.InvariantCulture);
                default:
                    // Strings, blobs and memos pass through unchanged.
                    return v;
            }
        }

        /// <summary>Copies parameter values (by position) to the command's parameters.</summary>
        public static void CopyParams(TDAParams Source, TParamDescs Dest)
        {
            // Stops at the shorter list, so extra command parameters keep whatever they held
            // before.
            for (int i = 0; i < Source.Count && i < Dest.Count; i++)
            {
                TDAParam p = Source.get_Items(i);
                TParamDesc d = Dest[i];
                object v = p.Value;
                ushort dt = DataTypeOf(v, p.DataType);
                d.SetDataType(dt);
                // Every copied parameter is marked as input.
                d.SetParamType(TParamDirection.pdInput);
                object value = ValueFor(dt, v);
                d.SetValue(value);
                d.SetNull(value == null);
                // The size is the string length for strings and 0 for every other value.
                d.SetSize(value is string ? ((string)value).Length : 0);
            }
        }
    }

    /// <summary>Access to the internal objects of the components, for the providers' services. Each
    /// routine takes the class reference first (Delphi class methods) or not.</summary>
    public partial class TDBAccessUtils
    {
        public static MetaTDBAccessUtils IMySQLServices { get { return MetaTDBAccessUtils.Instance; } }

        public static TCRConnection GetIConnection(TCustomDAConnection Connection)
        {
            // Null-safe: no connection gives null.
            return Connection == null ? null : Connection.FIConnection;
        }

        /// <summary>
        /// The overloads that take Self ignore it and forward to the plain form.
        /// </summary>
        public static TCRConnection GetIConnection(TMetaClass Self, TCustomDAConnection Connection)
        {
            return GetIConnection(Connection);
        }

        public static TCRCommand GetICommand(TCustomDADataSet DataSet)
        {
            return DataSet == null ? null : DataSet.GetICommand();
        }

        public static TCRCommand GetICommand(TCustomDASQL SQL)
        {
            return SQL == null ? null : SQL.GetICommand();
        }

        public static TCRCommand GetICommand(TMetaClass Self, TCustomDADataSet DataSet)
        {
            return GetICommand(DataSet);
        }

        public static TCRRecordSet GetIRecordSet(TCustomDADataSet DataSet)
        {
            // Creates the record set on demand, which throws when the data set has no Connection.
            if (DataSet.FIRecordSet == null)
                DataSet.CreateIRecordSet();
            return (TCRRecordSet)DataSet.FIRecordSet;
        }

        public static TCRRecordSet GetIRecordSet(TMetaClass Self, TCustomDADataSet DataSet)
        {
            return GetIRecordSet(DataSet);
        }

        public static TCRTablesInfo GetTablesInfo(TMetaClass Self, TCustomDADataSet DataSet)
        {
            return GetIRecordSet(DataSet).TablesInfo;
        }

        public static void GetKeyAndDataFields(TMetaClass Self, TCustomDADataSet DataSet, out TKeyAndDataFields KeyAndDataFields, bool ForceUseAllKeyFields)
        {
            // FDataSetService is set by CreateIRecordSet and cleared with the record set, so the
            // data set's record set must exist first.
            KeyAndDataFields = ((TDADataSetService)DataSet.FDataSetService).GetKeyAndDataFields(ForceUseAllKeyFields);
        }

        public static void CheckConnection(TMetaClass Self, TCustomDADataSet DataSet)
        {
            // Throws when no connection is set; otherwise connects, which does nothing if already
            // connected.
            if (DataSet.Connection == null)
                throw new EDAError(0, DAConsts.SConnectionNotDefined);
            DataSet.Connection.Connect();
        }

        public static TMetaClass SQLMonitorClass(TMetaClass Self, TCustomDAConnection Connection)
        {
            // The same monitor class is returned for every connection.
            return TCustomDASQLMonitor.MetaTCustomDASQLMonitor.Instance;
        }

        public static bool GetLockDebug(TMetaClass Self, TCustomDADataSet DataSet)
        {
            return DataSet.Debug;
        }

        public static void SetFetchAll(TCustomDADataSet DataSet, bool Value)
        {
            DataSet.FetchAll = Value;
        }

        public static bool GetFetchAll(TCustomDADataSet DataSet)
        {
            return DataSet.FetchAll;
        }
    }

    /// <summary>Shows the SQL a component sends to a monitor tool; HasMonitor tells whether one
    /// is on, SQLExecute reports a statement before and after it runs.</summary>
    public partial class TCustomDASQLMonitor
    {
        /// <summary>
        /// Static, so one switch serves every component; HasMonitor only reads it.
        /// </summary>
        public static bool Active;
        /// <summary>
        /// Shared by all threads, so every add takes a lock on the list.
        /// </summary>
        public static readonly List<string> Log = new List<string>();

        public static bool HasMonitor(TMetaClass Self)
        {
            return Active;
        }

        public static void SQLExecute(TMetaClass Self, object Sender, string Text, TDAParams Params, string Caption, ref uint StartTime, bool BeforeEvent)
        {
            // Only the before-event call logs the text and stamps StartTime; the after-event call
            // does nothing. A Caption "Q1" and text "select 1" log "Q1: select 1".
            if (BeforeEvent)
            {
                StartTime = (uint)Environment.TickCount;
                lock (Log)
                    Log.Add((string.IsNullOrEmpty(Caption) ? "" : Caption + ": ") + Text);
            }
        }
    }
}
