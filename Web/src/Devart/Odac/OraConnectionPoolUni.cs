/*
 * Opens Oracle connections in three pooled ways around shared connection parameters.
 * TOraConnectionParameters holds the Oracle settings: SetProp fills them by property code, Equals
 * decides whether two parameter sets can share one pool, and AssignTo copies them.
 * TOraLocalConnectionPool builds ordinary connections for the base local pool to keep.
 * TOraOCIConnectionPool lazily creates one OCI session pool and connects each new connection
 * through that pool's name. TOraMTSConnectionPool connects each connection as MTS-pooled. Both of
 * these last two pools free every returned connection and track how many are out in
 * FTakenConnectionsCount.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl.Units;
using Devart.Dac;
using Devart.Dac.Units;
using Devart.Odac.Units;

namespace Devart.Odac
{

    [TUnitName("Devart.Odac.OraConnectionPoolUni")]
    public partial class TOraConnectionParameters : TCRConnectionParameters
    {
        public bool Direct;
        public string HomeName;
        public bool UseUnicode;
        public TConnectMode ConnectMode;
        public bool UseOCI7;
        public TOraPoolingType PoolingType;
        public bool StatementCache;
        public int StatementCacheSize;
        public int ConnectionTimeout;
        public TOptimizerMode OptimizerMode;
        public string ClientIdentifier;
        public string Schema;
        public string ProxyUserName;
        public string ProxyPassword;
        
        /// <summary>
        /// Copies the Oracle fields only when Dest is also Oracle parameters, then lets the base
        /// class copy the shared fields, so Dest gets those in either case. ProxyUserName and
        /// ProxyPassword are not among the copied fields.
        /// </summary>
        protected internal override void AssignTo(MarshalByRefObject Dest)
        {
            if (Dest is TOraConnectionParameters)
            {
                (Dest as TOraConnectionParameters).Direct = Direct;
                (Dest as TOraConnectionParameters).HomeName = HomeName;
                (Dest as TOraConnectionParameters).UseUnicode = UseUnicode;
                (Dest as TOraConnectionParameters).ConnectMode = ConnectMode;
                (Dest as TOraConnectionParameters).UseOCI7 = UseOCI7;
                (Dest as TOraConnectionParameters).PoolingType = PoolingType;
                (Dest as TOraConnectionParameters).StatementCache = StatementCache;
                (Dest as TOraConnectionParameters).StatementCacheSize = StatementCacheSize;
                (Dest as TOraConnectionParameters).ConnectionTimeout = ConnectionTimeout;
                (Dest as TOraConnectionParameters).OptimizerMode = OptimizerMode;
                (Dest as TOraConnectionParameters).ClientIdentifier = ClientIdentifier;
                (Dest as TOraConnectionParameters).Schema = Schema;
            }

            base.AssignTo(Dest);
        }

        public override bool Equals(TCRConnectionParameters Obj)
        {
            TOraConnectionParameters o = null;

            // Stays false for a null Obj, so a null argument never matches.
            bool Result = false;
            if (Obj != null)
            {
                o = Obj as TOraConnectionParameters;
                // Server and Schema compare case-insensitively. ClientIdentifier compares
                // case-sensitively, with null equal to empty. The user name and password are
                // compared for every pooling type, because each pooled connection takes its
                // credentials from the pool's own parameters.
                Result = (MinPoolSize == o.MinPoolSize) &&
                    (MaxPoolSize == o.MaxPoolSize) &&
                    (ConnectionLifeTime == o.ConnectionLifeTime) &&
                    (Validate == o.Validate) &&
                    (MemUtils._SameText(Server, o.Server)) &&
                    (ConnectMode == o.ConnectMode) &&
                    (UseOCI7 == o.UseOCI7) &&
                    (PoolingType == o.PoolingType) &&
                    (StatementCache == o.StatementCache) &&
                    (StatementCacheSize == o.StatementCacheSize) &&
                    (ConnectionTimeout == o.ConnectionTimeout) &&
                    (OptimizerMode == o.OptimizerMode) &&
                    (string.Equals(ClientIdentifier ?? "", o.ClientIdentifier ?? "")) &&
                    (MemUtils._SameText(Schema, o.Schema)) &&
                    (
                        (MemUtils._SameText(Username, o.Username)) &&
                        (string.Equals(Password ?? "", o.Password ?? "")))
                    &&
                    (UseUnicode == o.UseUnicode);
            }

            return Result;
        }

        /// <summary>
        /// Returns true when the code is handled here and otherwise returns the base class result.
        /// Codes 101 and 1008 are matched directly, and the rest are matched by offset from 1023.
        /// For example, Prop 1031 gives 1031 - 1023 = 8 and sets ConnectionTimeout, and Prop 1047
        /// gives 24 and sets Schema.
        /// </summary>
        public override bool SetProp(int Prop, [In] object Value)
        {
            bool Result = true;
            switch (Prop)
            {
                case 101:
                    // Direct casts are used for the enum values, while the bool, int and string
                    // fields go through Convert.
                    PoolingType = (TOraPoolingType)Value;
                    break;
                case 1008:
                    ConnectMode = (TConnectMode)Value;
                    break;
                default:
                    switch (Prop - 1023)
                    {
                        case 0:
                            UseUnicode = Convert.ToBoolean(Value);
                            break;
                        case 8:
                            ConnectionTimeout = Convert.ToInt32(Value);
                            break;
                        case 10:
                            StatementCache = Convert.ToBoolean(Value);
                            break;
                        case 11:
                            StatementCacheSize = Convert.ToInt32(Value);
                            break;
                        case 19:
                            HomeName = Convert.ToString(Value);
                            break;
                        case 20:
                            Direct = Convert.ToBoolean(Value);
                            break;
                        case 21:
                            ClientIdentifier = Convert.ToString(Value);
                            break;
                        case 22:
                            OptimizerMode = (TOptimizerMode)Value;
                            break;
                        case 23:
                            UseOCI7 = Convert.ToBoolean(Value);
                            break;
                        case 24:
                            Schema = Convert.ToString(Value);
                            break;
                        default:
                            Result = base.SetProp(Prop, Value);
                            break;
                    }
                    break;
            }

            return Result;
        }
    }

    [TUnitName("Devart.Odac.OraConnectionPoolUni")]
    public class TOraLocalConnectionPool : TCRLocalConnectionPool
    {
        /// <summary>
        /// Builds and connects a fresh connection from the pool's parameters for the base local
        /// pool to hand out. A connection that fails anywhere during setup or connect is freed
        /// before the exception propagates, so a half-built connection is never returned.
        /// </summary>
        protected internal override TCRConnection CreateNewConnector()
        {
            TCRConnection Result = new TOCIConnection();
            try
            {
                // StartWait is paired with StopWait in the finally block so that the wait state
                // ends even when Connect throws.
                MemData.StartWait();
                try
                {
                    Result.SetUsername(ConnectionParameters.Username);
                    Result.SetPassword(ConnectionParameters.Password);
                	Result.SetServer(ConnectionParameters.Server);

                    // SetParameters runs after the credentials and server are set and before
                    // Connect, so the Oracle options are in place when the session opens.
                    OraConnectionPoolUni.SetParameters(Result as TOCIConnection, ConnectionParameters as TOraConnectionParameters);
                    Result.Connect("");
                }
                finally
                {
                    MemData.StopWait();
                }
            }
            catch
            {
                Result.Free();
                throw;
            }
            return Result;
        }

        public TOraLocalConnectionPool(TCRConnectionPoolManager Manager, TCRConnectionParameters ConnectionParameters)
            : base(Manager, ConnectionParameters)
        {
        }
    }

    [TUnitName("Devart.Odac.OraConnectionPoolUni")]
    public partial class TOraOCIConnectionPool : TCRConnectionPool
    {
    	/// <summary>
    	/// Handle of the OCI session pool, allocated in CreateOCIPool and released in FreeOCIPool.
    	/// </summary>
    	internal IntPtr hOCISPool;
    	/// <summary>
    	/// Name returned by OCI for the session pool. A non-empty value means the pool has been
    	/// created, and connections use it as their connect target.
    	/// </summary>
    	internal string FPoolName;

		/// <summary>
		/// Allocates the session pool handle under the shared OCI environment, then creates the
		/// pool against p.Server with MinPoolSize and MaxPoolSize and an increment of 0. No user
		/// name or password is passed to the pool here, because each connection sets its own
		/// credentials in GetConnection.
		/// </summary>
		internal void CreateOCIPool()
        {
            TOraConnectionParameters p;
            IntPtr FPoolPtr = IntPtr.Zero;
            uint PoolNameLength = 0;
            uint StmtCache;
            int sres;
            int UniLen = 0;
            IntPtr Src;

            if (!OraCallUni.OCIInited)
                OraClassesUni.OCIInit();

            OraCallUni.Check(OraCallUni.OCIHandleAlloc(
                OraCallUni.hOCIEnv, ref hOCISPool, OraCallUni.OCI_HTYPE_SPOOL, 0, IntPtr.Zero),
                IntPtr.Zero);

            if ((ConnectionParameters as TOraConnectionParameters).StatementCache == true)
                StmtCache = OraCallUni.OCI_SPC_STMTCACHE;
            else
                StmtCache = 0;

            p = ConnectionParameters as TOraConnectionParameters;
            // The server string is placed in an unmanaged buffer for the native call. UniLen
            // receives its length.
            Src = OraCallUni.StringToHGlobalOCI(p.Server, ref UniLen, OraCallUni.OCIUnicode);
            sres = OraCallUni.OCISessionPoolCreate(
                OraCallUni.hOCIEnv, OraCallUni.hOCIError, hOCISPool, ref FPoolPtr, ref PoolNameLength,
                Src, (uint)UniLen,
                (uint)p.MinPoolSize, (uint)p.MaxPoolSize, 0u,
                IntPtr.Zero, 0u, IntPtr.Zero, 0u,
                StmtCache);
            // The buffer is freed before the result is checked, so it is also released when pool
            // creation fails.
            Marshal.FreeHGlobal(Src);

            OraCallUni.Check(sres, IntPtr.Zero);

            FPoolName = OraCallUni.PtrToStringOCI(FPoolPtr, OraCallUni.OCIUnicode);
        }
        
        /// <summary>
        /// Destroys the session pool only if it was created, as shown by a non-empty name, then
        /// frees the handle if one was allocated. The handle can be allocated even when pool
        /// creation failed.
        /// </summary>
        internal void FreeOCIPool()
        {
            if (!string.IsNullOrEmpty(FPoolName))
                OraCallUni.Check(
                    OraCallUni.OCISessionPoolDestroy(
                    hOCISPool, OraCallUni.hOCIError, OraCallUni.OCI_DEFAULT),
                    IntPtr.Zero);

            if (hOCISPool != IntPtr.Zero)
                OraCallUni.OCIHandleFree(hOCISPool, OraCallUni.OCI_HTYPE_SPOOL);
        }
        
        /// <summary>
        /// Connections are not kept for reuse here. Each returned connection is disconnected and
        /// freed, and the counter raised in GetConnection is decremented.
        /// </summary>
        protected internal override void InternalPutConnection(TCRConnection CRConnection)
        {
            CRConnection.Disconnect();
            CRConnection.Free();
            SysUtils.InterlockedDecrement(ref FTakenConnectionsCount);
        }

        /// <summary>
        /// Disposed_ makes repeated calls do nothing. The OCI pool is freed before the base class
        /// teardown.
        /// </summary>
        public override void Destroy()
        {
            if (!Disposed_)
            {
                FreeOCIPool();
                base.Destroy();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Refuses to run when only the OCI 8.0 call style is possible or when the OCI version is
        /// below 9200. Otherwise it creates the session pool on first use and returns a new
        /// connection opened through it.
        /// </summary>
        public override TCRConnection GetConnection()
        {
            if (!OraCallUni.OCIInited)
                OraCallUni.InitOCI();

            if (OraCallUni.PossibleOCICallStyles == TOCICallStyleSet.OCI80)
                OraErrorUni.RaiseError(OraConstsUni.SOCIPoolNotSupportedWithDirect);

            if (OraCallUni.OCIVersion < 9200)
                OraErrorUni.RaiseError(OraConstsUni.SOCIPoolNotSupported);

            if (string.IsNullOrEmpty(FPoolName))
                CreateOCIPool();

            // No server is set on this connection. It connects by passing FPoolName to Connect,
            // with the connection type set to OCI-pooled beforehand.
            TCRConnection Result = new TOCIConnection();
            try
            {
                Result.SetUsername(ConnectionParameters.Username);
                Result.SetPassword(ConnectionParameters.Password);
				OraConnectionPoolUni.SetParameters(Result as TOCIConnection, ConnectionParameters as TOraConnectionParameters);

                (Result as TOCIConnection).SetConnectionType(TConnectionType.ctOCIPooled);
		        (Result as TOCIConnection).Connect(FPoolName);

                // The pool is assigned and the count is raised only after Connect succeeds, so a
                // failed attempt leaves FTakenConnectionsCount unchanged.
                Result.Pool = this;
                SysUtils.InterlockedIncrement(ref FTakenConnectionsCount);
            }
            catch
            {
                Result.Free();
                throw;
            }

            return Result;
        }

        public TOraOCIConnectionPool(TCRConnectionPoolManager Manager, TCRConnectionParameters ConnectionParameters)
            : base(Manager, ConnectionParameters)
        {
        }
    }

    [TUnitName("Devart.Odac.OraConnectionPoolUni")]
    public partial class TOraMTSConnectionPool : TCRConnectionPool
    {
        /// <summary>
        /// As with the OCI pool, a returned connection is disconnected and freed rather than
        /// reused, and the taken count drops by one.
        /// </summary>
        protected internal override void InternalPutConnection(TCRConnection CRConnection)
        {
            CRConnection.Disconnect();
            CRConnection.Free();
            SysUtils.InterlockedDecrement(ref FTakenConnectionsCount);
        }

        /// <summary>
        /// Initializes OCI if needed and rejects the case where only the OCI 8.0 call style is
        /// possible. It calls InitMTS on every request, then connects a new connection to the
        /// configured server as MTS-pooled.
        /// </summary>
        public override TCRConnection GetConnection()
        {
            if (!OraCallUni.OCIInited)
                OraClassesUni.OCIInit();

            if (OraCallUni.PossibleOCICallStyles == TOCICallStyleSet.OCI80)
                OraErrorUni.RaiseError(OraConstsUni.SMTSPoolNotSupportedWithDirect);

            OraCallUni.InitMTS();

            TCRConnection Result = new TOCIConnection();
            try
            {
                Result.SetUsername(ConnectionParameters.Username);
                Result.SetPassword(ConnectionParameters.Password);
            	Result.SetServer(ConnectionParameters.Server);
                OraConnectionPoolUni.SetParameters(Result as TOCIConnection, ConnectionParameters as TOraConnectionParameters);

                (Result as TOCIConnection).SetConnectionType(TConnectionType.ctMTSPooled);
                (Result as TOCIConnection).Connect("");

                // The pool is assigned and the count is raised only after a successful connect.
                // Any failure frees the connection and rethrows.
                Result.Pool = this;
                SysUtils.InterlockedIncrement(ref FTakenConnectionsCount);
            }
            catch
            {
                Result.Free();
                throw;
            }
            
            return Result;
        }

        public TOraMTSConnectionPool(TCRConnectionPoolManager Manager, TCRConnectionParameters ConnectionParameters)
            : base(Manager, ConnectionParameters)
        {
        }
    }

}
