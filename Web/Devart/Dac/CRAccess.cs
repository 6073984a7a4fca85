// Devart.Dac, unit CRAccess: the classes each provider derives its own from: the connection, its
// transaction, the command, the record set, the field descriptions with their tables, the SQL
// naming rules (TSQLInfo), the connection parameters and the connection pool.
namespace Devart.Dac
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac.Units;

    /// <summary>
    /// Tells which kind of operation was running when a connection was lost; DoError in this unit
    /// always passes clUnknown.
    /// </summary>
    public enum TConnLostCause : byte { clUnknown, clExecute, clOpen, clRefresh, clApply, clServiceQuery, clTransStart, clConnectionApply, clConnect }

    /// <summary>
    /// The signature of TCRConnection.OnError: the handler gets the exception and may change Fail,
    /// Reconnect, Reexecute and ConnLostCause through the ref parameters, but DoError reads back
    /// only Fail and always passes ReconnectAttempt as 0.
    /// </summary>
    public delegate void TErrorProc(Exception E, ref bool Fail, ref bool Reconnect, ref bool Reexecute, int ReconnectAttempt, ref TConnLostCause ConnLostCause);

    /// <summary>An error raised by a provider: the server's code and text.</summary>
    public partial class EDAError
    {
        protected internal int FErrorCode;
        protected internal object FComponent;

        public int ErrorCode { get { return FErrorCode; } }
        public object Component { get { return FComponent; } set { FComponent = value; } }

        /// <summary>
        /// Both checks answer false in this class; they are virtual so a derived error class can
        /// classify its own codes.
        /// </summary>
        public virtual bool IsFatalError() { return false; }
        public virtual bool IsKeyViolation() { return false; }

        /// <summary>Drops the error's reference to the component it came from.</summary>
        public void Free()
        {
            // Only the component reference is cleared; the code and text stay readable afterwards.
            FComponent = null;
        }
    }

    /// <summary>Raised to abandon an operation after a lost connection was handled.</summary>
    public partial class EFailOver
    {
        /// <summary>
        /// The constructor leaves this at clUnknown, the enum's zero value.
        /// </summary>
        public TConnLostCause ConnLostCause;

        public EFailOver() : base("Connection lost")
        {
        }
    }

    /// <summary>A handler that carries a connection's traffic instead of a plain socket (e.g. SSH).</summary>
    public partial class TCRIOHandler
    {
    }

    /// <summary>The settings of a tunnel through HTTP.</summary>
    public partial class THttpOptions
    {
        public bool Enabled;
        /// <summary>
        /// The tunnel strings start empty rather than null, so reading them needs no null check.
        /// </summary>
        public string Url = "";
        public string Username = "";
        public string Password = "";
    }

    /// <summary>A connection to a server: the login values, the open state and the error hook.</summary>
    public partial class TCRConnection
    {
        protected internal string FServer = "";
        protected internal string FUsername = "";
        protected internal string FPassword = "";
        protected internal bool FConnected;
        /// <summary>
        /// True while this object owns its handle; AssignConnect clears it when the open state is
        /// borrowed from another connection.
        /// </summary>
        protected internal bool FNativeConnection = true;
        /// <summary>
        /// Holds the last result of CheckIsValid and can also be set directly through IsValid.
        /// </summary>
        protected internal bool FIsValid = true;
        protected internal bool FReconnected;
        protected internal bool FAutoCommit = true;
        protected internal bool FEnableBCD;
        protected internal bool FEnableFMTBCD;
        protected internal bool FPooled;
        protected internal TCRTransaction FInternalTransaction;
        protected internal TCRIOHandler FIOHandler;
        protected internal THttpOptions FHttpOptions = new THttpOptions();
        protected internal object FComponent;
        protected internal bool Disposed_;
        public TErrorProc OnError;

        public TCRConnection()
        {
            // GetTransactionClass is virtual and runs before a derived class's constructor body,
            // so an override must not rely on state set there; this class returns null and so gets
            // no internal transaction.
            TCRTransaction.__n06d4a1f28db97cde30976b5c meta = GetTransactionClass();
            FInternalTransaction = meta == null ? null : (TCRTransaction)meta.__n44d8890f883820620ec58307();
            // The transaction's list was empty, so this connection becomes its entry 0 and
            // GetConnection on that transaction returns it.
            if (FInternalTransaction != null)
                FInternalTransaction.AddConnection(this);
        }

        public bool Disposed { get { return Disposed_; } }

        /// <summary>The class of the connection's own transaction.</summary>
        [return: TAliasType(typeof(TCRTransaction.__n06d4a1f28db97cde30976b5c))]
        protected internal virtual TCRTransaction.__n06d4a1f28db97cde30976b5c GetTransactionClass()
        {
            return null;
        }

        public TCRTransaction GetInternalTransaction()
        {
            return FInternalTransaction;
        }

        /// <summary>
        /// ConnectString is ignored here; this class only marks itself connected.
        /// </summary>
        public virtual void Connect(string ConnectString)
        {
            FConnected = true;
        }

        public virtual void Disconnect()
        {
            FConnected = false;
        }

        public bool GetConnected()
        {
            return FConnected;
        }

        /// <summary>
        /// A null value is stored as an empty string by these setters.
        /// </summary>
        public void SetServer(string Value) { FServer = Value ?? ""; }
        public string GetServer() { return FServer; }
        public virtual void SetUsername(string Value) { FUsername = Value ?? ""; }
        public string GetUsername() { return FUsername; }
        public virtual void SetPassword(string Value) { FPassword = Value ?? ""; }
        public string GetPassword() { return FPassword; }

        /// <summary>
        /// Copies the login values, AutoCommit, the BCD flags and OnError, but not the open state,
        /// the ownership flags, the IO handler, the HTTP options or the component; it never
        /// connects.
        /// </summary>
        public virtual void Assign(TCRConnection Source)
        {
            FServer = Source.FServer;
            FUsername = Source.FUsername;
            FPassword = Source.FPassword;
            FAutoCommit = Source.FAutoCommit;
            FEnableBCD = Source.FEnableBCD;
            FEnableFMTBCD = Source.FEnableFMTBCD;
            OnError = Source.OnError;
        }

        /// <summary>Shares the open connection of Source (the handle stays Source's to close).</summary>
        public virtual void AssignConnect(TCRConnection Source)
        {
            // Assigning to itself must return early, or Disconnect below would close the very
            // connection being shared.
            if (Source == this)
                return;
            // Whatever this object held is dropped before Source is checked, so
            // AssignConnect(null) simply disconnects.
            Disconnect();
            if (Source == null)
                return;
            Assign(Source);
            // The connected flag is taken from Source while FNativeConnection is cleared, marking
            // the handle as borrowed rather than owned.
            FConnected = Source.FConnected;
            FNativeConnection = false;
        }

        /// <summary>Passes an error to OnError, which may clear Fail to have it ignored.</summary>
        protected internal virtual void DoError(Exception E, ref bool Fail)
        {
            // The reconnect, reexecute and cause values a handler may set are locals and are
            // discarded; only Fail reaches the caller, and with no handler Fail stays as the
            // caller passed it.
            bool reconnect = false, reexecute = false;
            TConnLostCause cause = TConnLostCause.clUnknown;
            if (OnError != null)
                OnError(E, ref Fail, ref reconnect, ref reexecute, 0, ref cause);
        }

        public virtual bool CheckIsValid()
        {
            // Validity here is only the connected flag; the result is cached in FIsValid for the
            // IsValid property.
            FIsValid = FConnected;
            return FIsValid;
        }

        public bool IsValid { get { return FIsValid; } set { FIsValid = value; } }

        public virtual string GetServerVersion() { return ""; }
        public virtual string GetServerVersionFull() { return ""; }
        public virtual string GetClientVersion() { return ""; }

        /// <summary>
        /// Returns true only for the three codes handled here; any other code returns false and
        /// changes nothing. Convert.ToBoolean accepts a boolean or a number (nonzero is true) and
        /// throws on values it cannot convert.
        /// </summary>
        public virtual bool SetProp(int Prop, object Value)
        {
            switch (Prop)
            {
                case CRAccess.prAutoCommit: FAutoCommit = Convert.ToBoolean(Value); return true;
                case CRAccess.prEnableBCD: FEnableBCD = Convert.ToBoolean(Value); return true;
                case CRAccess.prEnableFMTBCD: FEnableFMTBCD = Convert.ToBoolean(Value); return true;
                default: return false;
            }
        }

        /// <summary>
        /// The value comes back boxed; for an unknown code Value is left unchanged and false is
        /// returned.
        /// </summary>
        public virtual bool GetProp(int Prop, ref object Value)
        {
            switch (Prop)
            {
                case CRAccess.prAutoCommit: Value = FAutoCommit; return true;
                case CRAccess.prEnableBCD: Value = FEnableBCD; return true;
                case CRAccess.prEnableFMTBCD: Value = FEnableFMTBCD; return true;
                default: return false;
            }
        }

        public object Component { get { return FComponent; } set { FComponent = value; } }
        public bool EnableBCD { get { return FEnableBCD; } set { FEnableBCD = value; } }
        public bool EnableFMTBCD { get { return FEnableFMTBCD; } set { FEnableFMTBCD = value; } }
        public bool AutoCommit { get { return FAutoCommit; } set { FAutoCommit = value; } }
        public bool Pooled { get { return FPooled; } set { FPooled = value; } }
        public TCRIOHandler IOHandler { get { return FIOHandler; } set { FIOHandler = value; } }
        public THttpOptions HttpOptions { get { return FHttpOptions; } set { FHttpOptions = value; } }

        /// <summary>
        /// Disconnects first, then frees the internal transaction and nulls the reference, so a
        /// second Destroy neither disconnects again nor frees the transaction twice.
        /// </summary>
        public virtual void Destroy()
        {
            if (FConnected)
                Disconnect();
            if (FInternalTransaction != null)
                FInternalTransaction.Free();
            FInternalTransaction = null;
        }

        public void Free()
        {
            Dispose();
        }
    }

    /// <summary>A transaction over one or more connections.</summary>
    public partial class TCRTransaction
    {
        /// <summary>
        /// The connections the transaction runs on, with no duplicates; entry 0 is the one
        /// GetConnection returns.
        /// </summary>
        protected internal readonly List<TCRConnection> FConnections = new List<TCRConnection>();
        protected internal bool FActive;
        /// <summary>
        /// Cleared by AssignConnect when the transaction state is shared from another transaction.
        /// </summary>
        protected internal bool FNativeTransaction = true;
        protected internal bool FReadOnly;
        protected internal TCRIsolationLevel FIsolationLevel = TCRIsolationLevel.ilReadCommitted;
        protected internal object FComponent;
        protected internal bool Disposed_;

        public TCRTransaction()
        {
        }

        /// <summary>
        /// A connection already in the list keeps its single entry and its existing index is
        /// returned; adding A, B, then A again returns 0, 1, 0.
        /// </summary>
        public int AddConnection(TCRConnection Connection)
        {
            if (!FConnections.Contains(Connection))
                FConnections.Add(Connection);
            return FConnections.IndexOf(Connection);
        }

        public void RemoveConnection(TCRConnection Connection)
        {
            // Removing a connection that is not in the list does nothing.
            FConnections.Remove(Connection);
        }

        public int ConnectionsCount { get { return FConnections.Count; } }

        /// <summary>The (first) connection the transaction runs on, of the provider's class.</summary>
        public TCRConnection GetConnection()
        {
            // An empty list raises an EDAError with code 0 instead of an index error.
            if (FConnections.Count == 0)
                throw new EDAError(0, DAConsts.SConnectionNotDefined);
            return FConnections[0];
        }

        public virtual bool GetInTransaction() { return FActive; }

        protected internal void CheckActive()
        {
            if (!FActive)
                throw new EDAError(0, DAConsts.SNotInTransaction);
        }

        protected internal void CheckInactive()
        {
            if (FActive)
                throw new EDAError(0, DAConsts.SInTransaction);
        }

        /// <summary>
        /// The base methods only check and flip FActive: starting twice, or committing or rolling
        /// back while inactive, raises EDAError, and the savepoint methods only check that a
        /// transaction is active.
        /// </summary>
        public virtual void StartTransaction() { CheckInactive(); FActive = true; }
        public virtual void Commit() { CheckActive(); FActive = false; }
        public virtual void Rollback() { CheckActive(); FActive = false; }
        public virtual void Savepoint(string Name) { CheckActive(); }
        public virtual void ReleaseSavepoint(string Name) { CheckActive(); }
        public virtual void RollbackToSavepoint(string Name) { CheckActive(); }

        /// <summary>Shares the state of another connection's transaction (both run on one handle).</summary>
        public virtual void AssignConnect(TCRTransaction Source)
        {
            // A null Source leaves everything unchanged; FReadOnly and the connection list are not
            // copied.
            if (Source == null)
                return;
            FActive = Source.FActive;
            FNativeTransaction = false;
            FIsolationLevel = Source.FIsolationLevel;
        }

        public virtual bool SetProp(int Prop, object Value)
        {
            switch (Prop)
            {
                // The value goes through Convert.ToInt32, so any convertible value is accepted and
                // cast to the enum.
                case CRAccess.prIsolationLevel: FIsolationLevel = (TCRIsolationLevel)Convert.ToInt32(Value); return true;
                case CRAccess.prTransactionReadOnly: FReadOnly = Convert.ToBoolean(Value); return true;
                default: return false;
            }
        }

        public virtual bool GetProp(int Prop, ref object Value)
        {
            switch (Prop)
            {
                case CRAccess.prIsolationLevel: Value = FIsolationLevel; return true;
                case CRAccess.prTransactionReadOnly: Value = FReadOnly; return true;
                default: return false;
            }
        }

        public object Component { get { return FComponent; } set { FComponent = value; } }

        /// <summary>
        /// Only the list is cleared; the connections are neither disconnected nor freed here.
        /// </summary>
        public virtual void Destroy()
        {
            FConnections.Clear();
        }

        public void Free()
        {
            Dispose();
        }
    }
}

namespace Devart.Dac.Units
{
    /// <summary>Unit CRAccess: the codes of the properties set through SetProp / GetProp.</summary>
    public sealed partial class CRAccess
    {
        /// <summary>
        /// Each property has one code shared by SetProp and GetProp on connections and transactions
        /// alike; the codes are not contiguous, and a class returns false for codes it does not
        /// handle.
        /// </summary>
        public const int prAutoCommit = 5, prIsolationLevel = 6, prTransactionReadOnly = 7,
            prEnableBCD = 8, prEnableFMTBCD = 9, prFetchAll = 22, prFetchedRecordCount = 23,
            prFetchRows = 24, prFlatBuffers = 25, prLongStrings = 26, prTrimFixedChar = 27,
            prRowsProcessed = 13, prGetMetadata = 32, prQuoteNames = 33, prDatabase = 38, prPort = 39, prReadOnly = 44, prLastInsertId = 49;
    }
}
