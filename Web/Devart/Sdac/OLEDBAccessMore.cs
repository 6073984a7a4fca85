// Devart.Sdac, unit OLEDBAccess: members of the SQL Server provider's connection, transaction,
// command, record set, field descriptions and connection parameters that their files call and the
// project lacks: the versions read from the data source after connecting, local transactions
// through ITransactionLocal, the record set's fetch block and pending rowset changes, and the base
// column information of a field.
namespace Devart.Sdac
{
    using System;
    using System.Runtime.InteropServices;
    using Borland.Vcl;
    using Devart.Dac;
    using Devart.Sdac.Units;

    public delegate void TAfterExecFetchProc(bool Result);

    /// <summary>The cursor a provider actually opened for a command (it may differ from the one asked for).</summary>
    public struct TProviderCursorState
    {
        public TMSCursorType ActualCursorType;
        public bool ActualSCReadOnly;
    }

    /// <summary>The loader's options (its SetProp codes).</summary>
    public enum TOLEDBLoaderProp
    {
        KeepIdentity = 1060, KeepNulls = 1061, RowsPerBatch = 1062, KilobytesPerBatch = 1063, LockTable = 1064, CheckConstraints = 1065
    }

    /// <summary>The connection's options the loader reads (its GetProp codes).</summary>
    public enum TOLEDBConnectionProp
    {
        Provider = 1028
    }

    public partial class TOLEDBConnection
    {
        // DBPROPSET_DATASOURCEINFO and its properties (oledb.h).
        private static readonly Guid DBPROPSET_DATASOURCEINFO = new Guid("C8B522BB-5CF3-11CE-ADE5-00AA0044773D");
        private const uint DBPROP_DBMSNAME = 0x28, DBPROP_DBMSVER = 0x29, DBPROP_PROVIDERFRIENDLYNAME = 0xEB, DBPROP_PROVIDERVER = 0x62;

        /// <summary>Reads the server's and the provider's name and version from the data source
        /// ("09.00.1399" gives the primary version 9).</summary>
        protected internal void GetConnectionProperties()
        {
            TOLEDBPropertiesGet props = new TOLEDBPropertiesGet(this, DBPROPSET_DATASOURCEINFO);
            object[] values = null;
            try
            {
                props.AddPropId(DBPROP_DBMSNAME);
                props.AddPropId(DBPROP_DBMSVER);
                props.AddPropId(DBPROP_PROVIDERFRIENDLYNAME);
                props.AddPropId(DBPROP_PROVIDERVER);
                props.GetProperties(FIDBProperties, ref values);
            }
            finally
            {
                props.Free();
            }
            FDBMSName = Convert.ToString(values[0]);
            FDBMSVer = Convert.ToString(values[1]);
            FProviderFriendlyName = Convert.ToString(values[2]);
            FProviderVer = Convert.ToString(values[3]);
            FDBMSPrimaryVer = PrimaryVersion(FDBMSVer);
            FProviderPrimaryVer = PrimaryVersion(FProviderVer);
        }

        private static int PrimaryVersion(string Version)
        {
            string major = (Version ?? "").Split('.')[0].Trim();
            int v;
            return int.TryParse(major, out v) ? v : 0;
        }

        /// <summary>AssignFieldDescs called through the connection's class reference.</summary>
        protected internal static void AssignFieldDescs(hk Self, TFieldDescs Source, TFieldDescs Dest)
        {
            AssignFieldDescs(Source, Dest);
        }
    }

    /// <summary>A local transaction of an OLE DB session (ITransactionLocal).</summary>
    public partial class TOLEDBTransaction : TCRTransaction
    {
        protected internal ITransactionLocal FITransactionLocal;

        public TOLEDBTransaction()
        {
        }

        private TOLEDBConnection Connection()
        {
            if (FConnections.Count == 0)
                throw new EDAError(0, Devart.Dac.Units.DAConsts.SConnectionNotDefined);
            return (TOLEDBConnection)FConnections[0];
        }

        private ITransactionLocal TransactionLocal()
        {
            if (FITransactionLocal == null)
            {
                object intf;
                OLEDBAccessUni.QueryIntf(Connection().FISessionProperties, typeof(ITransactionLocal).TypeHandle, out intf);
                FITransactionLocal = intf as ITransactionLocal;
                if (FITransactionLocal == null)
                    throw new EDAError(0, "The OLE DB session does not support local transactions");
            }
            return FITransactionLocal;
        }

        public override void StartTransaction()
        {
            CheckInactive();
            Connection().Check(TransactionLocal().StartTransaction(OLEDBAccessUni.ConvertIsolationLevelToOLEDBIsoLevel(FIsolationLevel), 0, null, IntPtr.Zero), FComponent);
            base.StartTransaction();
        }

        public override void Commit()
        {
            CheckActive();
            Connection().Check(TransactionLocal().Commit(false, 2 /* XACTTC_SYNC */, 0), FComponent);
            base.Commit();
        }

        public override void Rollback()
        {
            CheckActive();
            Connection().Check(TransactionLocal().Abort(IntPtr.Zero, false, false), FComponent);
            base.Rollback();
        }

        /// <summary>Drops the session's transaction interface (the session is being released).</summary>
        public void ReleaseInterfaces()
        {
            FITransactionLocal = null;
        }
    }

    public partial class TOLEDBCommand
    {
        /// <summary>Reads the output parameters back after the results are consumed (set by the
        /// owner that wants them).</summary>
        protected internal TRunMethod FReadParams;

        /// <summary>The parameters whose binding failed, for the error of an execute.</summary>
        protected internal string Analyze(int Status, IntPtr Arg)
        {
            if (Status == 0 || Status == OLEDBCUni.DB_S_ERRORSOCCURRED || FParamsAccessorData.rgBindings == null
                || FParamsAccessorData.ExecuteParams.pData == IntPtr.Zero)
                return "";
            string info = "";
            for (int i = 0; i < FParamsAccessorData.rgBindings.Length && i < FParams.Count; i++)
            {
                uint status = (uint)Marshal.ReadInt32(FParamsAccessorData.ExecuteParams.pData, (int)FParamsAccessorData.rgBindings[i].obStatus);
                if (status == 0 || status == OLEDBCUni.DBSTATUS_S_ISNULL)
                    continue;
                OLEDBAccessUni.AddInfoToErr(ref info, "Param[%d] %s (Status = %Xh).", new object[] { i, FParams[i].GetName(), status });
            }
            return info;
        }
    }

    public partial class TOLEDBRecordSet
    {
        protected internal TAfterExecFetchProc FAfterExecFetch;
        private const uint DBPROP_IRowsetChange = 0x7F;

        /// <summary>Commits the pending change of the current row (IRowsetUpdate.Update).</summary>
        protected internal unsafe void RowsetUpdateCommit()
        {
            uint row = FHRow;
            IntPtr status;
            uint* rows = null;
            int res = FIRowsetUpdate.Update(0, 1, new IntPtr(&row), IntPtr.Zero, &rows, out status);
            if (rows != null)
                Marshal.FreeCoTaskMem(new IntPtr(rows));
            if (status != IntPtr.Zero)
                Marshal.FreeCoTaskMem(status);
            Check(res);
        }

        /// <summary>Undoes the pending change of the current row (IRowsetUpdate.Undo).</summary>
        protected internal unsafe void RowsetUpdateRollback()
        {
            uint row = FHRow;
            uint* rows = null;
            FIRowsetUpdate.Undo(0, 1, new IntPtr(&row), IntPtr.Zero, &rows, IntPtr.Zero);
            if (rows != null)
                Marshal.FreeCoTaskMem(new IntPtr(rows));
        }

        /// <summary>Allocates the fetch block: one entry (status and value) per field OLE DB gives
        /// there (see OLEDBAccessUni.IsNeedFetchBlock).</summary>
        protected internal void AllocFetchBlock()
        {
            FreeFetchBlock();
            int size = 0;
            for (int i = 0; i < Fields.Count; i++)
                if (Fields.get_Items(i).FieldDescKind == TFieldDescKind.fdkData && OLEDBAccessUni.IsNeedFetchBlock(Fields.get_Items(i), ProviderPrimaryVer))
                    OLEDBAccessUni.IncFetchBlockOffset(ref size, Fields.get_Items(i).DataType);
            FFetchBlockSize = size;
            if (size > 0)
            {
                FFetchBlock = Marshal.AllocHGlobal(size);
                Devart.Dac.Units.MemUtils.FillChar(FFetchBlock, size, 0);
            }
        }

        protected internal void FreeFetchBlock()
        {
            if (FFetchBlock != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(FFetchBlock);
                FFetchBlock = IntPtr.Zero;
            }
            FFetchBlockSize = 0;
        }

        /// <summary>Clears the fetch block before a row's values are written into it.</summary>
        private static void InitSetData(ref TSetDataInfo Info, TOLEDBRecordSet Self)
        {
            if (Self.FFetchBlock != IntPtr.Zero)
                Devart.Dac.Units.MemUtils.FillChar(Self.FFetchBlock, Self.FFetchBlockSize, 0);
        }

        /// <summary>Whether the rowset the provider opened can be changed (DBPROP_IRowsetChange):
        /// a server cursor it opened read-only is reported as such.</summary>
        private static void GetIntPropsFromCommandProps(ref TProviderCursorState CurState, TOLEDBRecordSet Self)
        {
            if (Self.FCommand.FICommandProperties == null)
                return;
            TOLEDBPropertiesGet props = new TOLEDBPropertiesGet(Self.FCommand.FConnection, OLEDBCUni.DBPROPSET_ROWSET);
            object[] values = null;
            try
            {
                props.AddPropId(DBPROP_IRowsetChange);
                props.GetProperties(Self.FCommand.FICommandProperties, ref values);
            }
            finally
            {
                props.Free();
            }
            if (values != null && values.Length > 0 && values[0] != null)
                CurState.ActualSCReadOnly = !Convert.ToBoolean(values[0]);
        }
    }

    /// <summary>A column of a SQL Server result: where it comes from (catalog, schema, table),
    /// whether it is an identity or a timestamp (rowversion), and the XML schema collection or
    /// CLR type of xml and user-defined columns.</summary>
    public partial class TOLEDBFieldDesc : TCRFieldDesc
    {
        protected internal string FBaseCatalogName = "";
        protected internal string FBaseSchemaName = "";
        protected internal string FBaseTableName = "";
        protected internal bool FIsTimestamp;
        protected internal bool FXMLTyped;
        protected internal string FXMLSchemaCollectionCatalogName = "";
        protected internal string FXMLSchemaCollectionSchemaName = "";
        protected internal string FXMLSchemaCollectionName = "";
        protected internal string FUDTCatalogname = "";
        protected internal string FUDTSchemaname = "";
        protected internal string FUDTName = "";
        protected internal string FAssemblyTypename = "";
        public bool IsAutoIncrement;
        /// <summary>The offset of the value in the OLE DB row buffer.</summary>
        public int DataOffset;

        public TOLEDBFieldDesc()
        {
        }

        public string BaseCatalogName { get { return FBaseCatalogName; } set { FBaseCatalogName = value ?? ""; } }
        public string BaseSchemaName { get { return FBaseSchemaName; } set { FBaseSchemaName = value ?? ""; } }
        public string BaseTableName { get { return FBaseTableName; } set { FBaseTableName = value ?? ""; } }
        public bool IsTimestamp { get { return FIsTimestamp; } set { FIsTimestamp = value; } }
        public bool XMLTyped { get { return FXMLTyped; } }
        public string XMLSchemaCollectionCatalogName { get { return FXMLSchemaCollectionCatalogName; } }
        public string XMLSchemaCollectionSchemaName { get { return FXMLSchemaCollectionSchemaName; } }
        public string XMLSchemaCollectionName { get { return FXMLSchemaCollectionName; } }
        public string UDTCatalogname { get { return FUDTCatalogname; } }
        public string UDTSchemaname { get { return FUDTSchemaname; } }
        public string UDTName { get { return FUDTName; } }
        public string AssemblyTypename { get { return FAssemblyTypename; } }
    }

    public partial class TOLEDBParamDesc : TParamDesc
    {
        public TOLEDBParamDesc()
        {
        }
    }

    public partial class TOLEDBTableInfo
    {
        protected internal long FMaxTimestamp;

        /// <summary>The largest timestamp (rowversion) read from the table, for refreshing rows
        /// changed since.</summary>
        public long MaxTimestamp { get { return FMaxTimestamp; } set { FMaxTimestamp = value; } }
    }
}
