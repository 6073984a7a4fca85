// Stand-in for Microsoft's OLE DB API (oledb.h, oledberr.h, sqlncli.h, oaidl.h) as the SQL Server
// provider of Web/src/Devart/Sdac calls it: the COM interfaces it calls that no file of the
// project declares (declared as [ComImport] interfaces with Microsoft's interface IDs; slots the
// provider never calls are kept as vtable gaps so the called ones sit at their place), the
// structures it passes to them, and the constants it names. Declared in the namespaces the
// provider's files name (Devart.Sdac, Devart.Sdac.Units.OLEDBCUni). It is outside code: the real
// interfaces live in Microsoft's OLE DB providers (SQLOLEDB, SQL Native Client), which only exist on
// Windows; nothing here is run on this machine.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Devart.Sdac
{
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0C733A8B-2A1C-11CE-ADE5-00AA0044773D")]
    public interface IDBInitialize
    {
        [PreserveSig] int Initialize();
        [PreserveSig] int Uninitialize();
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0C733A8A-2A1C-11CE-ADE5-00AA0044773D")]
    public interface IDBProperties
    {
        [PreserveSig] int GetProperties(uint cPropertyIDSets, IntPtr rgPropertyIDSets, out uint pcPropertySets, out IntPtr prgPropertySets);
        void _VtblGap1_1(); // GetPropertyInfo
        [PreserveSig] int SetProperties(uint cPropertySets, IntPtr rgPropertySets);
    }



    /// <summary>
    /// The real IDBDataSourceAdmin also has DestroyDataSource, GetCreationProperties and
    /// ModifyDataSource after CreateDataSource. This declaration stops at the first slot, so
    /// CreateDataSource is the only method that can be called through it.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0C733A7A-2A1C-11CE-ADE5-00AA0044773D")]
    public interface IDBDataSourceAdmin
    {
        [PreserveSig] int CreateDataSource(uint cPropertySets, IntPtr rgPropertySets, [MarshalAs(UnmanagedType.IUnknown)] object punkOuter,
            [MarshalAs(UnmanagedType.LPStruct)] Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppDBSession);
    }

    /// <summary>
    /// The real IDBSchemaRowset has a second method, GetSchemas, after GetRowset. It is not
    /// declared here, so this interface cannot ask the provider which schema rowsets it supports.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0C733A7B-2A1C-11CE-ADE5-00AA0044773D")]
    public interface IDBSchemaRowset
    {
        [PreserveSig] int GetRowset([MarshalAs(UnmanagedType.IUnknown)] object punkOuter, [MarshalAs(UnmanagedType.LPStruct)] Guid rguidSchema,
            uint cRestrictions, IntPtr rgRestrictions, [MarshalAs(UnmanagedType.LPStruct)] Guid riid, uint cPropertySets,
            IntPtr rgPropertySets, [MarshalAs(UnmanagedType.IUnknown)] out object ppRowset);
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0C733A69-2A1C-11CE-ADE5-00AA0044773D")]
    public interface IOpenRowset
    {
        [PreserveSig] int OpenRowset([MarshalAs(UnmanagedType.IUnknown)] object punkOuter, IntPtr pTableID, IntPtr pIndexID,
            [MarshalAs(UnmanagedType.LPStruct)] Guid riid, uint cPropertySets, IntPtr rgPropertySets,
            [MarshalAs(UnmanagedType.IUnknown)] ref object ppRowset);
    }






    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0C733A90-2A1C-11CE-ADE5-00AA0044773D")]
    public interface IMultipleResults
    {
        [PreserveSig] int GetResult([MarshalAs(UnmanagedType.IUnknown)] object punkOuter, int lResultFlag,
            [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out int pcRowsAffected, [MarshalAs(UnmanagedType.IUnknown)] out object ppRowset);
    }




    /// <summary>
    /// This declares fewer methods than the real IErrorInfo, which has GetHelpFile and
    /// GetHelpContext after GetDescription. Those two slots are left out here, so they cannot be
    /// called through this interface.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("1CF2B120-547D-101B-8E65-08002B2BD119")]
    public interface IErrorInfo
    {
        void _VtblGap1_2(); // GetGUID, GetSource
        [PreserveSig] int GetDescription([MarshalAs(UnmanagedType.BStr)] out string pBstrDescription);
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0C733A67-2A1C-11CE-ADE5-00AA0044773D")]
    public interface IErrorRecords
    {
        void _VtblGap1_1(); // AddErrorRecord
        [PreserveSig] int GetBasicErrorInfo(uint ulRecordNum, out ERRORINFO pErrorInfo);
        [PreserveSig] int GetCustomErrorObject(uint ulRecordNum, [MarshalAs(UnmanagedType.LPStruct)] Guid riid,
            [MarshalAs(UnmanagedType.IUnknown)] out object ppObject);
        void _VtblGap2_2(); // GetErrorInfo, GetErrorParameters
        [PreserveSig] int GetRecordCount(out uint pcRecords);
    }

    public enum DBKIND : uint
    {
        DBKIND_GUID_NAME = 0, DBKIND_GUID_PROPID = 1, DBKIND_NAME = 2, DBKIND_PGUID_NAME = 3,
        DBKIND_PGUID_PROPID = 4, DBKIND_PROPID = 5, DBKIND_GUID = 6
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DBID
    {
        public Guid uGuid;
        public uint eKind;
        public IntPtr uName;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DBPROP
    {
        public uint dwPropertyID;
        public uint dwOptions;
        public uint dwStatus;
        public DBID colid;
        public object vValue;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DBPROPSET
    {
        public IntPtr rgProperties;
        public uint cProperties;
        public Guid guidPropertySet;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DBPROPIDSET
    {
        public IntPtr rgPropertyIDs;
        public uint cPropertyIDs;
        public Guid guidPropertySet;
    }

    /// <summary>A pointer to a DBPROPSET (PDBPropSet): reads and writes the structure in place.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PDBPropSet
    {
        public IntPtr Ptr;

        public PDBPropSet(IntPtr p) { Ptr = p; }
        public static explicit operator PDBPropSet(IntPtr p) { return new PDBPropSet(p); }
        public static explicit operator IntPtr(PDBPropSet p) { return p.Ptr; }

        private static int Offset(string Field) { return (int)Marshal.OffsetOf(typeof(DBPROPSET), Field); }

        public IntPtr rgProperties
        {
            get { return Marshal.ReadIntPtr(Ptr, Offset("rgProperties")); }
            set { Marshal.WriteIntPtr(Ptr, Offset("rgProperties"), value); }
        }

        public uint cProperties
        {
            get { return (uint)Marshal.ReadInt32(Ptr, Offset("cProperties")); }
            set { Marshal.WriteInt32(Ptr, Offset("cProperties"), (int)value); }
        }

        public Guid guidPropertySet
        {
            get { return (Guid)Marshal.PtrToStructure(new IntPtr(Ptr.ToInt64() + Offset("guidPropertySet")), typeof(Guid)); }
            set { Marshal.StructureToPtr(value, new IntPtr(Ptr.ToInt64() + Offset("guidPropertySet")), false); }
        }
    }

    /// <summary>A pointer to a DBPROP (PDBProp): reads and writes the property in place; vValue is
    /// the OLE VARIANT of the property's value.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PDBProp
    {
        public IntPtr Ptr;

        public PDBProp(IntPtr p) { Ptr = p; }
        public static explicit operator PDBProp(IntPtr p) { return new PDBProp(p); }
        public static explicit operator IntPtr(PDBProp p) { return p.Ptr; }

        private static int Offset(string Field) { return (int)Marshal.OffsetOf(typeof(DBPROP), Field); }

        public uint dwPropertyID
        {
            get { return (uint)Marshal.ReadInt32(Ptr, Offset("dwPropertyID")); }
            set { Marshal.WriteInt32(Ptr, Offset("dwPropertyID"), (int)value); }
        }

        public uint dwOptions
        {
            get { return (uint)Marshal.ReadInt32(Ptr, Offset("dwOptions")); }
            set { Marshal.WriteInt32(Ptr, Offset("dwOptions"), (int)value); }
        }

        public uint dwStatus
        {
            get { return (uint)Marshal.ReadInt32(Ptr, Offset("dwStatus")); }
            set { Marshal.WriteInt32(Ptr, Offset("dwStatus"), (int)value); }
        }

        public object vValue
        {
            get { return Marshal.GetObjectForNativeVariant(new IntPtr(Ptr.ToInt64() + Offset("vValue"))); }
            set { Marshal.GetNativeVariantForObject(value, new IntPtr(Ptr.ToInt64() + Offset("vValue"))); }
        }
    }

    /// <summary>
    /// Every count and offset here is a fixed 32-bit uint. In oledb.h, iOrdinal (DBORDINAL),
    /// obValue, obLength and obStatus (DBBYTEOFFSET) and cbMaxLen (DBLENGTH) are 64 bits wide on
    /// 64-bit Windows. So this layout lines up with the real DBBINDING only in a 32-bit process.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DBBINDING
    {
        public uint iOrdinal;
        public uint obValue;
        public uint obLength;
        public uint obStatus;
        public IntPtr pTypeInfo;
        public IntPtr pObject;
        public IntPtr pBindExt;
        public uint dwPart;
        public uint dwMemOwner;
        public uint eParamIO;
        public uint cbMaxLen;
        public uint dwFlags;
        public ushort wType;
        public byte bPrecision;
        public byte bScale;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DBOBJECT
    {
        public uint dwFlags;
        public Guid iid;
    }

    /// <summary>
    /// cParamSets and HACCESSOR are 32-bit uint here, while the real DB_UPARAMS and HACCESSOR are
    /// 64 bits wide on 64-bit Windows. The layout therefore agrees with oledb.h only in a 32-bit
    /// process.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DBPARAMS
    {
        public IntPtr pData;
        public uint cParamSets;
        public uint HACCESSOR;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DBPARAMBINDINFO
    {
        public IntPtr pwszDataSourceType;
        public IntPtr pwszName;
        public uint ulParamSize;
        public uint dwFlags;
        public byte bPrecision;
        public byte bScale;
    }

    /// <summary>
    /// iOrdinal (DBORDINAL) and ulColumnSize (DBLENGTH) are declared as uint, but oledb.h makes
    /// both 64-bit on 64-bit Windows. So the offsets of the later fields, columnid among them,
    /// match the real DBCOLUMNINFO only in a 32-bit process.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DBCOLUMNINFO
    {
        [MarshalAs(UnmanagedType.LPWStr)] public string pwszName;
        public IntPtr pTypeInfo;
        public uint iOrdinal;
        public uint dwFlags;
        public uint ulColumnSize;
        public ushort wType;
        public byte bPrecision;
        public byte bScale;
        public DBID columnid;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DB_NUMERIC
    {
        public byte precision;
        public byte scale;
        public byte sign;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] val;

        /// <summary>Gives the structure its own 16-byte value array.</summary>
        public void __Initialize__() { val = new byte[16]; }

        /// <summary>Makes the value array the structure's own copy (a record is copied by value).</summary>
        public void ua() { val = val == null ? new byte[16] : (byte[])val.Clone(); }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DBTIMESTAMP
    {
        public short year;
        public ushort month;
        public ushort day;
        public ushort hour;
        public ushort minute;
        public ushort second;
        public uint fraction;
    }

    /// <summary>SQL Server's extra error information (sqlncli.h).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SSERRORINFO
    {
        [MarshalAs(UnmanagedType.LPWStr)] public string pwszMessage;
        [MarshalAs(UnmanagedType.LPWStr)] public string pwszServer;
        [MarshalAs(UnmanagedType.LPWStr)] public string pwszProcedure;
        public int lNative;
        public byte bState;
        public byte bClass;
        public ushort wLineNumber;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct ERRORINFO
    {
        public int hrError;
        public uint dwMinor;
        public Guid clsid;
        public Guid iid;
        public int dispid;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct XACTTRANSINFO
    {
        public Guid uow;
        public int isoLevel;
        public uint isoFlags;
        public uint grfTCSupported;
        public uint grfRMSupported;
        public uint grfTCSupportedRetaining;
        public uint grfRMSupportedRetaining;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct XACTOPT
    {
        public uint ulTimeout;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] szDescription;
    }
}

namespace Devart.Sdac.Units
{
    /// <summary>The OLE DB and SQL Server client constants the provider names (oledb.h, oledberr.h,
    /// sqlncli.h, sqloledb.h, sqlce_oledb.h).</summary>
    public sealed class OLEDBCUni
    {
        public static readonly Guid IID_NULL = Guid.Empty;
        public static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");
        public static readonly Guid IID_IRowset = new Guid("0C733A7C-2A1C-11CE-ADE5-00AA0044773D");
        public static readonly Guid IID_ICommandText = new Guid("0C733A27-2A1C-11CE-ADE5-00AA0044773D");
        public static readonly Guid IID_IDBInitialize = new Guid("0C733A8B-2A1C-11CE-ADE5-00AA0044773D");
        public static readonly Guid IID_IOpenRowset = new Guid("0C733A69-2A1C-11CE-ADE5-00AA0044773D");
        public static readonly Guid IID_ISessionProperties = new Guid("0C733A85-2A1C-11CE-ADE5-00AA0044773D");
        public static readonly Guid IID_IDBDataSourceAdmin = new Guid("0C733A7A-2A1C-11CE-ADE5-00AA0044773D");
        public static readonly Guid IID_ISequentialStream = new Guid("0C733A30-2A1C-11CE-ADE5-00AA0044773D");
        public static readonly Guid IID_ISQLServerErrorInfo = new Guid("5CF4CA12-EF21-11D0-97E7-00C04FC2AD98");
        public static readonly Guid IID_IRowsetFastLoad = new Guid("5CF4CA13-EF21-11D0-97E7-00C04FC2AD98");

        public static readonly Guid CLSID_SQLOLEDB = new Guid("0C7FF16C-38E3-11D0-97AB-00C04FC2AD98");
        public static readonly Guid CLSID_SQLNCLI = new Guid("85ECAFCC-BDD9-4B03-97A8-FA65CBE1B7C8");
        public static readonly Guid CLSID_SQLNCLI10 = new Guid("8F4A6B68-4F36-4E3C-BE81-BC7CA4E9C45C");
        public static readonly Guid CLSID_SQLSERVERCE_3_0 = new Guid("F49C559D-E9E5-467C-8C18-3326AAE4EBCC");
        public static readonly Guid CLSID_SQLSERVERCE_3_5 = new Guid("7C1D8CC4-2D78-4FEC-9E91-CA70FEC2D7C7");

        public static readonly Guid DBGUID_DEFAULT = new Guid("C8B521FB-5CF3-11CE-ADE5-00AA0044773D");
        public static readonly Guid DBPROPSET_DATASOURCE = new Guid("C8B522BA-5CF3-11CE-ADE5-00AA0044773D");
        public static readonly Guid DBPROPSET_DBINIT = new Guid("C8B522BC-5CF3-11CE-ADE5-00AA0044773D");
        public static readonly Guid DBPROPSET_ROWSET = new Guid("C8B522BE-5CF3-11CE-ADE5-00AA0044773D");
        public static readonly Guid DBPROPSET_SESSION = new Guid("C8B522C6-5CF3-11CE-ADE5-00AA0044773D");
        public static readonly Guid DBPROPSET_STREAM = new Guid("C8B522FD-5CF3-11CE-ADE5-00AA0044773D");
        public static readonly Guid DBPROPSET_SQLSERVERDBINIT = new Guid("5CF4CA10-EF21-11D0-97E7-00C04FC2AD98");
        public static readonly Guid DBPROPSET_SQLSERVERROWSET = new Guid("5CF4CA11-EF21-11D0-97E7-00C04FC2AD98");
        public static readonly Guid DBPROPSET_SSCE_DBINIT = new Guid("2B9AB5BA-4F6C-4DDD-BF18-24DD4BD41848");
        public static readonly Guid DBPROPSET_SSCE_SESSION = new Guid("D9C13B41-8574-4B09-9EEB-7D84C9C8D2CF");

        public static readonly Guid DBSCHEMA_CATALOGS = new Guid("C8B52211-5CF3-11CE-ADE5-00AA0044773D");
        public static readonly Guid DBSCHEMA_COLUMNS = new Guid("C8B52214-5CF3-11CE-ADE5-00AA0044773D");
        public static readonly Guid DBSCHEMA_INDEXES = new Guid("C8B5221E-5CF3-11CE-ADE5-00AA0044773D");
        public static readonly Guid DBSCHEMA_PROCEDURES = new Guid("C8B52224-5CF3-11CE-ADE5-00AA0044773D");
        public static readonly Guid DBSCHEMA_PROCEDURE_PARAMETERS = new Guid("C8B522B8-5CF3-11CE-ADE5-00AA0044773D");
        public static readonly Guid DBSCHEMA_TABLES = new Guid("C8B52229-5CF3-11CE-ADE5-00AA0044773D");
        public static readonly Guid DBSCHEMA_TABLE_CONSTRAINTS = new Guid("C8B5221A-5CF3-11CE-ADE5-00AA0044773D");

        public const int S_OK = 0;
        public const int DB_S_TYPEINFOOVERRIDDEN = 0x00040EC2;
        public const int DB_S_NORESULT = 0x00040EC9;
        public const int DB_S_ASYNCHRONOUS = 0x00040ED0;
        public const int DB_S_ERRORSOCCURRED = 0x00040EDA;
        public const int DB_E_CANCELED = unchecked((int)0x80040E4E);

        public const uint DBSTATUS_S_OK = 0;
        public const uint DBSTATUS_S_ISNULL = 3;
        public const uint DBSTATUS_E_UNAVAILABLE = 8;

        public const uint DBPARAMFLAGS_ISINPUT = 0x1;
        public const uint DBPARAMFLAGS_ISOUTPUT = 0x2;
        public const uint DBPARAMFLAGS_ISNULLABLE = 0x40;

        public const uint DBACCESSOR_ROWDATA = 0x2;
        public const uint DBACCESSOR_PARAMETERDATA = 0x4;

        public const int ISOLATIONLEVEL_READUNCOMMITTED = 0x100;
        public const int ISOLATIONLEVEL_READCOMMITTED = 0x1000;
        public const int ISOLATIONLEVEL_REPEATABLEREAD = 0x10000;
        public const int ISOLATIONLEVEL_SERIALIZABLE = 0x100000;
    }

    /// <summary>The COM error object of the calling thread (oleaut32's GetErrorInfo), as the
    /// provider's OLEDBIntf unit hands it on.</summary>
    public sealed partial class OLEDBIntfUni
    {
        [DllImport("oleaut32.dll", EntryPoint = "GetErrorInfo", PreserveSig = true)]
        private static extern int _GetErrorInfo(uint dwReserved, [MarshalAs(UnmanagedType.Interface)] out Devart.Sdac.IErrorInfo pperrinfo);

        public static int GetErrorInfo(uint dwReserved, out Devart.Sdac.IErrorInfo ErrorInfo)
        {
            return _GetErrorInfo(dwReserved, out ErrorInfo);
        }
    }
}
