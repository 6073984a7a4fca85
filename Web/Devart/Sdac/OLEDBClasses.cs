// Devart.Sdac, unit OLEDBAccess: the helper classes of the SQL Server provider that its files call
// and the project lacks: the OLE DB property sets it sends to a data source, session or command
// (TOLEDBPropertiesSet) and reads back (TOLEDBPropertiesGet), the DBID of a table it opens
// (TDBIDAccessor), the stream it hands OLE DB for a blob or an output stream (TOLEDBStream), the
// provider's errors (EOLEDBError with the list of its records, EMSError with SQL Server's
// information), the table info of its commands and the SQL Server dump's settings.
namespace Devart.Sdac
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Globalization;
    using System.Text;
    using Borland.Vcl;
    using Devart.Dac.Units;
    using Devart.Dac;

    /// <summary>A set of OLE DB properties of one property set, built in unmanaged memory as the
    /// DBPROPSET (with its DBPROP array) that SetProperties and OpenRowset take.</summary>
    public partial class TOLEDBPropertiesSet : IDisposable
    {
        protected internal TOLEDBConnection FConnection;
        protected internal Guid FGuidPropertySet;
        private readonly List<KeyValuePair<uint, object>> FProps = new List<KeyValuePair<uint, object>>();
        private IntPtr FPropSet = IntPtr.Zero;
        private IntPtr FPropArray = IntPtr.Zero;
        private int FBuiltCount;

        public TOLEDBPropertiesSet(TOLEDBConnection Connection, [In] Guid GuidPropertySet)
        {
            FConnection = Connection;
            FGuidPropertySet = GuidPropertySet;
        }

        private readonly List<uint> FOptional = new List<uint>();

        /// <summary>Adds a property; one that is not Required the provider may leave unset
        /// (DBPROPOPTIONS_OPTIONAL) instead of failing.</summary>
        private void Add(uint PropertyID, object Value, bool Required)
        {
            FreePropSet();
            FProps.Add(new KeyValuePair<uint, object>(PropertyID, Value));
            if (!Required)
                FOptional.Add(PropertyID);
        }

        public void AddPropBool(uint PropertyID, bool Value, bool Required = true) { Add(PropertyID, Value, Required); }
        public void AddPropInt(uint PropertyID, int Value, bool Required = true) { Add(PropertyID, Value, Required); }
        public void AddPropUInt(uint PropertyID, uint Value, bool Required = true) { Add(PropertyID, Value, Required); }
        public void AddPropSmallInt(uint PropertyID, short Value, bool Required = true) { Add(PropertyID, Value, Required); }
        public void AddPropStr(uint PropertyID, string Value, bool Required = true) { Add(PropertyID, Value ?? "", Required); }

        /// <summary>An interface property (VT_UNKNOWN).</summary>
        public void AddPropIntf(uint PropertyID, object Value, bool Required = true) { Add(PropertyID, new UnknownWrapper(Value), Required); }

        /// <summary>The DBPROPSET of the properties added, built on first use.</summary>
        public IntPtr InitPropSet
        {
            get
            {
                if (FPropSet == IntPtr.Zero)
                    BuildPropSet();
                return FPropSet;
            }
        }

        private void BuildPropSet()
        {
            int propSize = Marshal.SizeOf(typeof(DBPROP));
            FPropArray = Marshal.AllocHGlobal(Math.Max(1, propSize * FProps.Count));
            Devart.Dac.Units.MemUtils.FillChar(FPropArray, propSize * FProps.Count, 0);
            for (int i = 0; i < FProps.Count; i++)
            {
                PDBProp prop = new PDBProp(new IntPtr(FPropArray.ToInt64() + i * propSize));
                prop.dwPropertyID = FProps[i].Key;
                prop.dwOptions = FOptional.Contains(FProps[i].Key) ? 1u : 0u; // DBPROPOPTIONS_OPTIONAL : REQUIRED
                prop.vValue = FProps[i].Value;
            }
            FBuiltCount = FProps.Count;
            FPropSet = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(DBPROPSET)));
            PDBPropSet set = (PDBPropSet)FPropSet;
            set.rgProperties = FPropArray;
            set.cProperties = (uint)FProps.Count;
            set.guidPropertySet = FGuidPropertySet;
        }

        private void FreePropSet()
        {
            if (FPropArray != IntPtr.Zero)
            {
                int propSize = Marshal.SizeOf(typeof(DBPROP));
                for (int i = 0; i < FBuiltCount; i++)
                    Devart.Dac.Units.MemUtils.OleVarClear(new IntPtr(FPropArray.ToInt64() + i * propSize + (int)Marshal.OffsetOf(typeof(DBPROP), "vValue")));
                Marshal.FreeHGlobal(FPropArray);
                FPropArray = IntPtr.Zero;
            }
            if (FPropSet != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(FPropSet);
                FPropSet = IntPtr.Zero;
            }
        }

        private void Check(int Status)
        {
            if (Status != 0)
                FConnection.Check(Status, null);
        }

        public void SetProperties(IDBProperties Properties) { Check(Properties.SetProperties(1, InitPropSet)); }
        public void SetProperties(ICommandProperties Properties) { Check(Properties.SetProperties(1, InitPropSet)); }
        public void SetProperties(ISessionProperties Properties) { Check(Properties.SetProperties(1, InitPropSet)); }

        public void Dispose()
        {
            FreePropSet();
        }

        public void Free() { Dispose(); }
    }

    /// <summary>A set of OLE DB property IDs of one property set to read back, as the DBPROPIDSET
    /// GetProperties takes; GetProperties gives their values in the order they were added.</summary>
    public partial class TOLEDBPropertiesGet : IDisposable
    {
        protected internal TOLEDBConnection FConnection;
        protected internal Guid FGuidPropertySet;
        private readonly List<uint> FIds = new List<uint>();

        public TOLEDBPropertiesGet(TOLEDBConnection Connection, [In] Guid GuidPropertySet)
        {
            FConnection = Connection;
            FGuidPropertySet = GuidPropertySet;
        }

        public void AddPropId(uint PropertyID)
        {
            FIds.Add(PropertyID);
        }

        public void GetProperties(ICommandProperties Properties, ref object[] Values)
        {
            uint count;
            IntPtr sets;
            Read(delegate (IntPtr idSet, out uint c, out IntPtr s) { uint n = 0; PDBPropSet p; int r = Properties.GetProperties(1, idSet, ref n, out p); c = n; s = (IntPtr)p; return r; }, out count, out sets, ref Values);
        }

        public void GetProperties(IDBProperties Properties, ref object[] Values)
        {
            uint count;
            IntPtr sets;
            Read(delegate (IntPtr idSet, out uint c, out IntPtr s) { return Properties.GetProperties(1, idSet, out c, out s); }, out count, out sets, ref Values);
        }

        private delegate int TGetPropertiesCall(IntPtr IdSet, out uint Count, out IntPtr Sets);

        private void Read(TGetPropertiesCall Call, out uint Count, out IntPtr Sets, ref object[] Values)
        {
            int idSize = Marshal.SizeOf(typeof(DBPROPIDSET));
            IntPtr ids = Marshal.AllocHGlobal(Math.Max(1, 4 * FIds.Count));
            IntPtr idSet = Marshal.AllocHGlobal(idSize);
            Count = 0;
            Sets = IntPtr.Zero;
            try
            {
                for (int i = 0; i < FIds.Count; i++)
                    Marshal.WriteInt32(ids, 4 * i, (int)FIds[i]);
                DBPROPIDSET s = new DBPROPIDSET();
                s.rgPropertyIDs = ids;
                s.cPropertyIDs = (uint)FIds.Count;
                s.guidPropertySet = FGuidPropertySet;
                Marshal.StructureToPtr(s, idSet, false);
                int status = Call(idSet, out Count, out Sets);
                if (status != 0)
                    FConnection.Check(status, null);
                Values = new object[FIds.Count];
                if (Count > 0 && Sets != IntPtr.Zero)
                {
                    PDBPropSet set = (PDBPropSet)Sets;
                    int propSize = Marshal.SizeOf(typeof(DBPROP));
                    for (int i = 0; i < set.cProperties && i < Values.Length; i++)
                    {
                        IntPtr p = new IntPtr(set.rgProperties.ToInt64() + i * propSize);
                        Values[i] = new PDBProp(p).vValue;
                        Devart.Dac.Units.MemUtils.OleVarClear(new IntPtr(p.ToInt64() + (int)Marshal.OffsetOf(typeof(DBPROP), "vValue")));
                    }
                    Marshal.FreeCoTaskMem(set.rgProperties);
                    Marshal.FreeCoTaskMem(Sets);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(idSet);
                Marshal.FreeHGlobal(ids);
            }
        }

        public void Dispose()
        {
            FIds.Clear();
        }

        public void Free() { Dispose(); }
    }

    /// <summary>Reads and writes a DBID in unmanaged memory (the table a rowset is opened on).</summary>
    public partial class TDBIDAccessor
    {
        protected internal IntPtr FPDBID;

        public TDBIDAccessor(IntPtr APDBID)
        {
            FPDBID = APDBID;
        }

        private static int Offset(string Field) { return (int)Marshal.OffsetOf(typeof(DBID), Field); }

        public uint eKind
        {
            get { return (uint)Marshal.ReadInt32(FPDBID, Offset("eKind")); }
            set { Marshal.WriteInt32(FPDBID, Offset("eKind"), (int)value); }
        }

        /// <summary>The name of a DBKIND_NAME id: a pointer to its UTF-16 text.</summary>
        public IntPtr pwszName
        {
            get { return Marshal.ReadIntPtr(FPDBID, Offset("uName")); }
            set { Marshal.WriteIntPtr(FPDBID, Offset("uName"), value); }
        }

        public void Free()
        {
            FPDBID = IntPtr.Zero;
        }
    }

    /// <summary>The ISequentialStream OLE DB reads a blob parameter from or writes an output
    /// stream to: over a TBlob (read from its start, written at its end) or a TStream. A stream
    /// given a list adds itself to it and leaves it when freed.</summary>
    public partial class TOLEDBStream : ISequentialStream, IDisposable
    {
        protected internal TBlob FBlob;
        protected internal TStream FStream;
        protected internal TList FStreamList;
        protected internal uint FPosition;
        public TOLEDBOutputEncoding OutputEncoding = TOLEDBOutputEncoding.oeANSI;

        public TOLEDBStream()
        {
        }

        public TOLEDBStream(TBlob Blob, TList StreamList)
        {
            FBlob = Blob;
            FStreamList = StreamList;
            if (FStreamList != null)
                FStreamList.Add(this);
        }

        public TOLEDBStream(TStream Stream, TList StreamList)
        {
            FStream = Stream;
            FStreamList = StreamList;
            if (FStreamList != null)
                FStreamList.Add(this);
        }

        public long Size
        {
            get
            {
                if (FBlob != null)
                    return FBlob.Size;
                return FStream != null ? FStream.Size : 0;
            }
        }

        public long Seek(long Offset, TSeekOrigin Origin)
        {
            if (FStream != null)
                return FStream.Seek(Offset, Origin);
            long p = Origin == TSeekOrigin.soBeginning ? Offset : Origin == TSeekOrigin.soCurrent ? FPosition + Offset : Size + Offset;
            FPosition = (uint)Math.Max(0, Math.Min(p, Size));
            return FPosition;
        }

        public int Read(IntPtr pv, int cb, IntPtr pcbRead)
        {
            int read;
            if (FBlob != null)
            {
                read = (int)FBlob.Read(FPosition, (uint)cb, pv);
                FPosition += (uint)read;
            }
            else if (FStream != null)
            {
                byte[] b = new byte[cb];
                read = FStream.Read(b, 0, cb);
                Marshal.Copy(b, 0, pv, read);
            }
            else
                read = 0;
            if (pcbRead != IntPtr.Zero)
                Marshal.WriteInt32(pcbRead, read);
            return read < cb ? 1 : 0; // S_FALSE at the end of the data
        }

        /// <summary>Writes what OLE DB sends: an output stream gets it in OutputEncoding (the
        /// provider sends UTF-16 text).</summary>
        public int Write(IntPtr pv, int cb, IntPtr pcbWritten)
        {
            byte[] b = new byte[cb];
            Marshal.Copy(pv, b, 0, cb);
            if (FBlob != null)
            {
                FBlob.Write(FBlob.Size, (uint)cb, b, 0);
            }
            else if (FStream != null)
            {
                byte[] data = b;
                if (OutputEncoding != TOLEDBOutputEncoding.oeUnicode)
                {
                    string text = Encoding.Unicode.GetString(b);
                    data = (OutputEncoding == TOLEDBOutputEncoding.oeUTF8 ? Encoding.UTF8 : Encoding.Default).GetBytes(text);
                }
                FStream.Write(data, 0, data.Length);
            }
            if (pcbWritten != IntPtr.Zero)
                Marshal.WriteInt32(pcbWritten, cb);
            return 0;
        }

        public void Dispose()
        {
            if (FStreamList != null)
            {
                FStreamList.Remove(this);
                FStreamList = null;
            }
        }

        public void Free() { Dispose(); }
    }

    /// <summary>The records of an OLE DB error.</summary>
    public partial class TOLEDBErrors : IDisposable
    {
        protected internal TList FList = new TList();

        public TOLEDBErrors()
        {
        }

        public int Count { get { return FList.Count; } }
        public EOLEDBError this[int Index] { get { return (EOLEDBError)FList.get_Items(Index); } }

        public void Dispose()
        {
            FList.Clear();
        }

        public void Free() { Dispose(); }
    }

    /// <summary>An error of an OLE DB call: its HRESULT, the interface it came from and the error
    /// records the provider gave with it.</summary>
    public partial class EOLEDBError : EDAError, IDisposable
    {
        protected internal int FOLEDBErrorCode;
        protected internal Guid Fiid;
        protected internal TOLEDBErrors FErrors = new TOLEDBErrors();

        public EOLEDBError(int ErrorCode, string Msg) : base(ErrorCode, Msg)
        {
            FErrorCode = ErrorCode;
        }

        public int OLEDBErrorCode { get { return FOLEDBErrorCode; } }
        public Guid IID { get { return Fiid; } }
        public int ErrorCount { get { return FErrors.Count; } }
        public EOLEDBError this[int Index] { get { return FErrors[Index]; } }

        public void Dispose()
        {
            FErrors.Dispose();
        }
    }

    /// <summary>An error SQL Server reported (its SSERRORINFO): the server's message number,
    /// state, class (severity), server, procedure and line.</summary>
    public partial class EMSError : EOLEDBError
    {
        protected internal string FServerName = "";
        protected internal string FProcName = "";
        protected internal byte FState;
        protected internal byte FSeverityClass;
        protected internal ushort FLineNumber;

        public EMSError(int ErrorCode, string Msg) : base(ErrorCode, Msg)
        {
        }

        public EMSError([In] SSERRORINFO pServerErrorInfo, int OLEDBErrorCode, string Msg)
            : base(pServerErrorInfo.lNative, Msg)
        {
            FOLEDBErrorCode = OLEDBErrorCode;
            FServerName = pServerErrorInfo.pwszServer ?? "";
            FProcName = pServerErrorInfo.pwszProcedure ?? "";
            FState = pServerErrorInfo.bState;
            FSeverityClass = pServerErrorInfo.bClass;
            FLineNumber = pServerErrorInfo.wLineNumber;
        }

        public string ServerName { get { return FServerName; } }
        public string ProcName { get { return FProcName; } }
        public byte State { get { return FState; } }
        public byte SeverityClass { get { return FSeverityClass; } }
        public ushort LineNumber { get { return FLineNumber; } }

        /// <summary>Severity 20 and above ends the connection.</summary>
        public override bool IsFatalError() { return FSeverityClass >= 20; }

        /// <summary>2627 (unique constraint) and 2601 (unique index) are key violations.</summary>
        public override bool IsKeyViolation() { return ErrorCode == 2627 || ErrorCode == 2601; }
    }

    public partial class TOLEDBConnection
    {
        /// <summary>Raises the OLE DB error of a failed Status (with the records the provider gave).</summary>
        public void Check(int Status, object Component)
        {
            Check(Status, Component, null, IntPtr.Zero, null);
        }
    }

    /// <summary>The result of comparing two bookmarks by whether each is nil: 2 when both are
    /// set (their orders decide), a nil one first.</summary>
    public static class TBookmarkRetCodes
    {
        public static readonly int[,] RetCodes = { { 2, 1 }, { -1, 0 } };
    }

    public partial class TOLEDBTableInfo : TCRTableInfo
    {
        public TOLEDBTableInfo(TCRTablesInfo Owner) : base(Owner)
        {
        }
    }

    public partial class TCustomMSDumpProcessor
    {
        /// <summary>Writes a field's value as a Transact-SQL literal: N'text' (quotes doubled),
        /// 0x hex bytes, 1/0 for booleans, ISO date-times, numbers in invariant form.</summary>
        private static void AppendFieldValue(TCustomMSDumpProcessor Self, TField Field, TOLEDBFieldDesc FieldDesc, StringBuilder SB)
        {
            object v = Field.AsVariant;
            CultureInfo ci = CultureInfo.InvariantCulture;
            if (v is byte[])
            {
                SB.Append("0x");
                foreach (byte b in (byte[])v)
                    SB.Append(b.ToString("X2", ci));
            }
            else if (v is bool)
                SB.Append((bool)v ? "1" : "0");
            else if (v is Borland.Delphi.TDateTime || v is DateTime)
            {
                DateTime d = v is DateTime ? (DateTime)v : DateTime.FromOADate((double)(Borland.Delphi.TDateTime)v);
                SB.Append('\'').Append(d.ToString("yyyy-MM-dd'T'HH:mm:ss.fff", ci)).Append('\'');
            }
            else if (v is string || v is Guid || v is char)
            {
                bool wide = FieldDesc != null && (FieldDesc.DataType == MemData.dtWideString || FieldDesc.DataType == MemData.dtWideMemo);
                SB.Append(wide ? "N'" : "'").Append(Convert.ToString(v, ci).Replace("'", "''")).Append('\'');
            }
            else
                SB.Append(Convert.ToString(v, ci));
        }

        /// <summary>A SQL Server dump has no session settings to save before its objects and restore
        /// after them: identity inserts and the tables' constraints are written per table by
        /// BackupObjects.</summary>
        protected override void AddSettings()
        {
        }

        protected override void RestoreSettings()
        {
        }
    }
}
