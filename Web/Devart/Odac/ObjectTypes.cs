// Devart.Odac, unit OraObjectsUni: Oracle object types as OCI describes them (TOraType: the
// attributes with where each one lies in an instance and in its null indicator structure), the
// values of references and collections (TOraRef, TOraArray, TOraNestTable), and the unit's shared
// null element buffers and type cache. TOraObject (src/Devart/Odac/TOraObject.cs) reads and writes
// the attributes through these layouts.
namespace Devart.Odac
{
    using System;
        using System.Runtime.InteropServices;
    using Borland.Delphi;
    using Devart.Dac;
    using Devart.Odac.Units;

    /// <summary>
    /// An Oracle object or collection type. Describe reads it from the server (OCIDescribeAny) and
    /// lays out its instance the way OCI stores one in the object cache: each attribute in its C
    /// form and alignment (NUMBER as a 22-byte OCINumber, DATE as OCIDate, strings, raws, LOBs,
    /// timestamps, references and collections as pointers, final object types inline, other
    /// object types as pointers), after them the padding to the largest alignment. The indicator
    /// structure starts with the atomic null indicator of the object; each attribute has one
    /// indicator, an inline object its whole indicator structure.
    /// </summary>
    [TUnitName("Devart.Odac.OraObjectsUni")]
    public partial class TOraType : TObjectType
    {
        /// <summary>
        /// Describes an Oracle object or collection type over OCI and computes where each attribute
        /// sits in an instance and in its indicator structure. The constructor runs Describe, which
        /// reads the type with OCIDescribeAny, turns each attribute into a TAttribute through
        /// DescribeAttribute and fetches the type descriptor object, then calls Layout, which
        /// places the attributes using SizeOf. Nested types are looked up in the shared
        /// OraObjectsUni.ObjectTypes cache or described on the spot, so their layouts are complete
        /// before the outer type is laid out. Each type adds itself to the cache after describing
        /// and removes itself, releasing its nested types, in Destroy. OraObjectsUni also holds
        /// shared buffers filled once when the class is first used.
        /// </summary>
        public const ushort dtString = 1, dtInteger = 4, dtFloat = 5, dtDateTime = 8, dtLargeint = 11,
            dtObject = 15, dtReference = 16, dtArray = 17, dtTable = 18, dtVarBytes = 22, dtWideString = 25,
            dtBlob = 102, dtMemo = 103, dtFile = 104, dtCFile = 105, dtTimeStamp = 109, dtTimeStampTZ = 110,
            dtTimeStampLTZ = 111, dtIntervalYM = 112, dtIntervalDS = 113, dtBFloat = 118, dtBDouble = 119,
            dtWideMemo = 123;

        // OCI type codes (oro.h) and describe attributes (oci.h).
        public const int OCI_TYPECODE_VARCHAR = 1, OCI_TYPECODE_NUMBER = 2, OCI_TYPECODE_INTEGER = 3,
            OCI_TYPECODE_FLOAT = 4, OCI_TYPECODE_DECIMAL = 7, OCI_TYPECODE_VARCHAR2 = 9, OCI_TYPECODE_DATE = 12,
            OCI_TYPECODE_REAL = 21, OCI_TYPECODE_DOUBLE = 22, OCI_TYPECODE_OPAQUE = 58, OCI_TYPECODE_RAW = 95,
            OCI_TYPECODE_CHAR = 96, OCI_TYPECODE_BFLOAT = 100, OCI_TYPECODE_BDOUBLE = 101, OCI_TYPECODE_OBJECT = 108,
            OCI_TYPECODE_REF = 110, OCI_TYPECODE_CLOB = 112, OCI_TYPECODE_BLOB = 113, OCI_TYPECODE_BFILE = 114,
            OCI_TYPECODE_CFILE = 115, OCI_TYPECODE_NAMEDCOLLECTION = 122, OCI_TYPECODE_TIMESTAMP = 187,
            OCI_TYPECODE_TIMESTAMP_TZ = 188, OCI_TYPECODE_INTERVAL_YM = 189, OCI_TYPECODE_INTERVAL_DS = 190,
            OCI_TYPECODE_TIMESTAMP_LTZ = 232, OCI_TYPECODE_SMALLINT = 246, OCI_TYPECODE_VARRAY = 247,
            OCI_TYPECODE_TABLE = 248, OCI_TYPECODE_NCHAR = 286, OCI_TYPECODE_NVARCHAR2 = 287, OCI_TYPECODE_NCLOB = 288;

        /// <summary>
        /// Attribute codes passed to OCIAttrGet on describe parameter descriptors.
        /// </summary>
        private const uint OCI_ATTR_DATA_SIZE = 1, OCI_ATTR_NAME = 4, OCI_ATTR_PRECISION = 5, OCI_ATTR_SCALE = 6,
            OCI_ATTR_TYPE_NAME = 8, OCI_ATTR_SCHEMA_NAME = 9, OCI_ATTR_CHARSET_FORM = 32, OCI_ATTR_PARAM = 124,
            OCI_ATTR_TYPECODE = 216, OCI_ATTR_COLLECTION_TYPECODE = 217, OCI_ATTR_COLLECTION_ELEMENT = 227,
            OCI_ATTR_NUM_TYPE_ATTRS = 228, OCI_ATTR_LIST_TYPE_ATTRS = 229, OCI_ATTR_IS_FINAL_TYPE = 279;
        private const byte OCI_OTYPE_NAME = 1, OCI_PTYPE_TYPE = 6;
        private const int OCI_TYPEGET_ALL = 1, SQLCS_NCHAR = 2;

        /// <summary>
        /// The service context given to the constructor; it is used for the describe calls, the
        /// type lookup and the cache key of nested types.
        /// </summary>
        internal IntPtr FSvcCtx;
        internal IntPtr FOCIEnv;
        internal IntPtr hTDO;
        internal int FTypeCode;
        internal bool FValid;
        /// <summary>
        /// Only object types read OCI_ATTR_IS_FINAL_TYPE, so collections keep this default of true.
        /// </summary>
        internal bool FFinal = true;
        /// <summary>
        /// Layout sets FDataSize, FAlignment and FIndicatorSize; a final object type used as an
        /// attribute of another type is embedded using these values.
        /// </summary>
        internal int FDataSize;
        internal int FAlignment = 1;
        internal int FIndicatorSize;

        /// <summary>Describes the type of that name ("SCHEMA.TYPE" or a type of the session's schema).</summary>
        public TOraType(IntPtr SvcCtx, string Name)
        {
            FSvcCtx = SvcCtx;
            Describe(Name);
            // The type joins the shared cache only after Describe succeeds; if Describe throws, it
            // is never added.
            OraObjectsUni.ObjectTypes.Add(this);
        }

        public IntPtr hType { get { return hTDO; } }
        public IntPtr TDO { get { return hTDO; } }
        public int DataSize { get { return FDataSize; } }
        public int IndicatorSize { get { return FIndicatorSize; } }
        public bool Valid { get { return FValid; } }
        public int AttributeCount { get { return FAttributes.Count; } }

        public TAttribute get_Attributes(int Index)
        {
            // An index past the end returns null instead of throwing.
            return Index < FAttributes.Count ? (TAttribute)FAttributes[Index] : null;
        }

        public new TAttribute FindAttribute(string Name)
        {
            return (TAttribute)FAttributes.FindField(Name);
        }

        public TAttribute AttributeByName(string Name)
        {
            TAttribute a = FindAttribute(Name);
            if (a == null)
                OraErrorUni.RaiseError("Attribute " + Name + " not found");
            return a;
        }

        public void ClearAttributes()
        {
            FAttributes.Clear();
            // Describe sets FValid back to true after it reads the attributes again.
            FValid = false;
        }

        private void AddAttribute(TAttribute Attr)
        {
            Attr.Owner = this;
            // AttributeNo counts from 1, in describe order.
            Attr.AttributeNo = (ushort)(FAttributes.Count + 1);
            FAttributes.Add(Attr);
        }

        // ---- describe ----

        private IntPtr AttrPtr(IntPtr Handle, uint HType, uint Attr)
        {
            // The pointer attribute is read into a zeroed cell that is freed on every path;
            // OCIAttrGet's status goes through Check before the read.
            IntPtr cell = Marshal.AllocHGlobal(IntPtr.Size);
            try
            {
                Marshal.WriteIntPtr(cell, IntPtr.Zero);
                OraCallUni.Check(OraCallUni.OCIAttrGet1(Handle, HType, cell, IntPtr.Zero, Attr, OraCallUni.hOCIError), OraCallUni.hOCIError);
                return Marshal.ReadIntPtr(cell);
            }
            finally
            {
                Marshal.FreeHGlobal(cell);
            }
        }

        /// <summary>
        /// Reads 1, 2 or 4 bytes from a zeroed 8-byte cell; a 1-byte value is sign-extended through
        /// sbyte, so 0xFF becomes -1, and callers that need it unsigned mask it, as the precision
        /// read does.
        /// </summary>
        private int AttrInt(IntPtr Handle, uint HType, uint Attr, int Size)
        {
            IntPtr cell = Marshal.AllocHGlobal(8);
            try
            {
                Marshal.WriteInt64(cell, 0);
                OraCallUni.Check(OraCallUni.OCIAttrGet1(Handle, HType, cell, IntPtr.Zero, Attr, OraCallUni.hOCIError), OraCallUni.hOCIError);
                switch (Size)
                {
                    case 1: return (sbyte)Marshal.ReadByte(cell);
                    case 2: return Marshal.ReadInt16(cell);
                    default: return Marshal.ReadInt32(cell);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(cell);
            }
        }

        private string AttrString(IntPtr Handle, uint HType, uint Attr)
        {
            IntPtr cell = Marshal.AllocHGlobal(IntPtr.Size);
            IntPtr len = Marshal.AllocHGlobal(4);
            try
            {
                Marshal.WriteIntPtr(cell, IntPtr.Zero);
                Marshal.WriteInt32(len, 0);
                OraCallUni.Check(OraCallUni.OCIAttrGet1(Handle, HType, cell, len, Attr, OraCallUni.hOCIError), OraCallUni.hOCIError);
                // OCI returns the pointer and the length; the string is decoded in the
                // environment's character form.
                return OraCallUni.PtrToStringOCI(Marshal.ReadIntPtr(cell), Marshal.ReadInt32(len), OraCallUni.IsUnicodeEnv(FOCIEnv, OraCallUni.hOCIError));
            }
            finally
            {
                Marshal.FreeHGlobal(cell);
                Marshal.FreeHGlobal(len);
            }
        }

        /// <summary>Reads the type from the server: its code, attributes (or collection element)
        /// and its type descriptor object, then lays it out.</summary>
        public void Describe(string Name)
        {
            OraClassesUni.OCIInit();
            // The environment comes from the service context, so the type uses the same OCI
            // environment as the connection that owns SvcCtx.
            FOCIEnv = AttrPtr(FSvcCtx, OraCallUni.OCI_HTYPE_SVCCTX, OraCallUni.OCI_ATTR_ENV);
            bool unicode = OraCallUni.IsUnicodeEnv(FOCIEnv, OraCallUni.hOCIError);
            IntPtr hDescribe = IntPtr.Zero;
            OraCallUni.Check(OraCallUni.OCIHandleAlloc(FOCIEnv, ref hDescribe, OraCallUni.OCI_HTYPE_DESCRIBE, 0, IntPtr.Zero), OraCallUni.hOCIError);
            int nameSize = 0;
            IntPtr namePtr = OraCallUni.StringToHGlobalOCI(Name, ref nameSize, unicode);
            try
            {
                OraCallUni.Check(OraCallUni.OCIDescribeAny(FSvcCtx, OraCallUni.hOCIError, namePtr, (uint)nameSize,
                    OCI_OTYPE_NAME, 1, OCI_PTYPE_TYPE, hDescribe), OraCallUni.hOCIError);
                IntPtr param = AttrPtr(hDescribe, OraCallUni.OCI_HTYPE_DESCRIBE, OCI_ATTR_PARAM);
                string schema = AttrString(param, OraCallUni.OCI_DTYPE_PARAM, OCI_ATTR_SCHEMA_NAME);
                string typeName = AttrString(param, OraCallUni.OCI_DTYPE_PARAM, OCI_ATTR_NAME);
                // The name is rebuilt from the server's answer as SCHEMA.TYPE, or as the bare type
                // name when no schema is reported, whatever form was passed in.
                FName = schema == "" ? typeName : schema + "." + typeName;
                FTypeCode = AttrInt(param, OraCallUni.OCI_DTYPE_PARAM, OCI_ATTR_TYPECODE, 2);
                FAttributes.Clear();
                // A collection gets a single attribute named ELEMENT for its element; a TABLE
                // collection becomes dtTable and every other collection dtArray.
                if (FTypeCode == OCI_TYPECODE_NAMEDCOLLECTION)
                {
                    int collCode = AttrInt(param, OraCallUni.OCI_DTYPE_PARAM, OCI_ATTR_COLLECTION_TYPECODE, 2);
                    FDataType = collCode == OCI_TYPECODE_TABLE ? dtTable : dtArray;
                    IntPtr elem = AttrPtr(param, OraCallUni.OCI_DTYPE_PARAM, OCI_ATTR_COLLECTION_ELEMENT);
                    TAttribute a = DescribeAttribute(elem);
                    a.Name = "ELEMENT";
                    AddAttribute(a);
                }
                else
                {
                    FDataType = FTypeCode == OCI_TYPECODE_OBJECT ? dtObject : (ushort)0;
                    FFinal = AttrInt(param, OraCallUni.OCI_DTYPE_PARAM, OCI_ATTR_IS_FINAL_TYPE, 1) != 0;
                    int count = AttrInt(param, OraCallUni.OCI_DTYPE_PARAM, OCI_ATTR_NUM_TYPE_ATTRS, 2);
                    IntPtr list = AttrPtr(param, OraCallUni.OCI_DTYPE_PARAM, OCI_ATTR_LIST_TYPE_ATTRS);
                    // OCIParamGet counts the attribute list from 1, so i runs from 1 to count.
                    for (uint i = 1; i <= count; i++)
                    {
                        IntPtr attrParam = IntPtr.Zero;
                        OraCallUni.Check(OraCallUni.OCIParamGet(list, OraCallUni.OCI_DTYPE_PARAM, OraCallUni.hOCIError, ref attrParam, i), OraCallUni.hOCIError);
                        AddAttribute(DescribeAttribute(attrParam));
                    }
                }
                int schemaSize = 0, typeSize = 0;
                IntPtr schemaPtr = OraCallUni.StringToHGlobalOCI(schema, ref schemaSize, unicode);
                IntPtr typePtr = OraCallUni.StringToHGlobalOCI(typeName, ref typeSize, unicode);
                try
                {
                    IntPtr tdo = IntPtr.Zero;
                    // The type descriptor object is fetched for the session duration, by the
                    // schema and name the describe reported.
                    OraCallUni.Check(OraCallUni.OCITypeByName(FOCIEnv, OraCallUni.hOCIError, FSvcCtx, schemaPtr, (uint)schemaSize, typePtr, (uint)typeSize,
                        IntPtr.Zero, 0, OraCallUni.OCI_DURATION_SESSION, OCI_TYPEGET_ALL, ref tdo), OraCallUni.hOCIError);
                    hTDO = tdo;
                }
                finally
                {
                    OraCallUni.FreeStringOCI(schemaPtr, unicode);
                    OraCallUni.FreeStringOCI(typePtr, unicode);
                }
            }
            finally
            {
                OraCallUni.FreeStringOCI(namePtr, unicode);
                OraCallUni.OCIHandleFree(hDescribe, OraCallUni.OCI_HTYPE_DESCRIBE);
            }
            // FValid and the layout come only after a full describe; a throw anywhere above leaves
            // FValid false and no layout.
            FValid = true;
            Layout();
        }

        private TAttribute DescribeAttribute(IntPtr Param)
        {
            TAttribute a = new TAttribute();
            a.Name = AttrString(Param, OraCallUni.OCI_DTYPE_PARAM, OCI_ATTR_NAME).ToUpperInvariant();
            int typeCode = AttrInt(Param, OraCallUni.OCI_DTYPE_PARAM, OCI_ATTR_TYPECODE, 2);
            int size = AttrInt(Param, OraCallUni.OCI_DTYPE_PARAM, OCI_ATTR_DATA_SIZE, 2);
            // Precision is masked to its unsigned byte value; scale keeps its sign and is clamped
            // to 0 only when it is stored.
            int precision = AttrInt(Param, OraCallUni.OCI_DTYPE_PARAM, OCI_ATTR_PRECISION, 1) & 0xFF;
            int scale = AttrInt(Param, OraCallUni.OCI_DTYPE_PARAM, OCI_ATTR_SCALE, 1);
            int charsetForm = AttrInt(Param, OraCallUni.OCI_DTYPE_PARAM, OCI_ATTR_CHARSET_FORM, 1);
            a.DataType = DataTypeOf(typeCode, precision, scale, charsetForm == SQLCS_NCHAR);
            a.SubDataType = (ushort)typeCode;
            // Numeric attributes keep their precision as Length; all others keep their data size.
            a.Length = (ushort)(a.DataType == dtFloat || a.DataType == dtInteger || a.DataType == dtLargeint ? precision : size);
            a.Scale = (ushort)Math.Max(0, scale);
            // A referred type is taken from the cache with AddRef, or described now through the
            // constructor, and Destroy releases it later.
            if (a.DataType == dtObject || a.DataType == dtReference || a.DataType == dtArray || a.DataType == dtTable)
            {
                string schema = AttrString(Param, OraCallUni.OCI_DTYPE_PARAM, OCI_ATTR_SCHEMA_NAME);
                string name = AttrString(Param, OraCallUni.OCI_DTYPE_PARAM, OCI_ATTR_TYPE_NAME);
                string full = OraClassesUni.QuotedSQLName(schema == "" ? name : schema + "." + name);
                // The cache key is the service context together with the quoted full name.
                TOraType t = OraObjectsUni.ObjectTypes.FindType(FSvcCtx, full) as TOraType;
                if (t == null)
                    t = new TOraType(FSvcCtx, full);
                else
                    t.AddRef();
                a.ObjectType = t;
            }
            return a;
        }

        /// <summary>The data type an attribute of that OCI type code is read as.</summary>
        public static ushort DataTypeOf(int TypeCode, int Precision, int Scale, bool National)
        {
            switch (TypeCode)
            {
                case OCI_TYPECODE_NUMBER:
                case OCI_TYPECODE_DECIMAL:
                    // Example: NUMBER(5,0) gives dtInteger, NUMBER(12,0) gives dtLargeint, and
                    // NUMBER(10,2) or a precision of 0 gives dtFloat.
                    if (Scale == 0 && Precision > 0 && Precision <= 9) return dtInteger;
                    if (Scale == 0 && Precision > 0 && Precision <= 18) return dtLargeint;
                    return dtFloat;
                case OCI_TYPECODE_INTEGER:
                case OCI_TYPECODE_SMALLINT:
                    return dtInteger;
                case OCI_TYPECODE_FLOAT:
                case OCI_TYPECODE_REAL:
                case OCI_TYPECODE_DOUBLE:
                    return dtFloat;
                case OCI_TYPECODE_BFLOAT: return dtBFloat;
                case OCI_TYPECODE_BDOUBLE: return dtBDouble;
                case OCI_TYPECODE_DATE: return dtDateTime;
                case OCI_TYPECODE_VARCHAR:
                case OCI_TYPECODE_VARCHAR2:
                case OCI_TYPECODE_CHAR:
                    // The national character form turns VARCHAR, VARCHAR2 and CHAR into wide
                    // strings; NCHAR and NVARCHAR2 are always wide.
                    return National ? dtWideString : dtString;
                case OCI_TYPECODE_NCHAR:
                case OCI_TYPECODE_NVARCHAR2:
                    return dtWideString;
                case OCI_TYPECODE_RAW: return dtVarBytes;
                case OCI_TYPECODE_OBJECT:
                case OCI_TYPECODE_OPAQUE:
                    return dtObject;
                case OCI_TYPECODE_REF: return dtReference;
                case OCI_TYPECODE_VARRAY: return dtArray;
                case OCI_TYPECODE_TABLE:
                case OCI_TYPECODE_NAMEDCOLLECTION:
                    return dtTable;
                case OCI_TYPECODE_BLOB: return dtBlob;
                case OCI_TYPECODE_CLOB: return National ? dtWideMemo : dtMemo;
                case OCI_TYPECODE_NCLOB: return dtWideMemo;
                case OCI_TYPECODE_BFILE: return dtFile;
                case OCI_TYPECODE_CFILE: return dtCFile;
                case OCI_TYPECODE_TIMESTAMP: return dtTimeStamp;
                case OCI_TYPECODE_TIMESTAMP_TZ: return dtTimeStampTZ;
                case OCI_TYPECODE_TIMESTAMP_LTZ: return dtTimeStampLTZ;
                case OCI_TYPECODE_INTERVAL_YM: return dtIntervalYM;
                case OCI_TYPECODE_INTERVAL_DS: return dtIntervalDS;
                default:
                    // An unknown type code stops the whole describe with an exception.
                    throw new Exception("Unsupported object attribute type code " + TypeCode);
            }
        }

        // ---- layout ----

        private static int Align(int Offset, int Alignment)
        {
            // Rounds up to the next multiple: Align(5, 4) = (5 + 3) / 4 * 4 = 8, while Align(8, 4)
            // stays 8.
            return (Offset + Alignment - 1) / Alignment * Alignment;
        }

        /// <summary>Places the attributes in the instance and indicator structures (see the class).</summary>
        public void Layout()
        {
            // A pointer takes 8 bytes in a 64-bit process and 4 in a 32-bit one.
            int p = IntPtr.Size;
            if (FDataType == dtArray || FDataType == dtTable)
            {
                // A collection is held by reference (OCIColl*); its element is read in place.
                TAttribute e = get_Attributes(0);
                if (e != null)
                {
                    int size, align;
                    SizeOf(e, out size, out align);
                    e.Offset = 0;
                    e.IndicatorOffset = 0;
                    e.Size = (ushort)size;
                    e.DataSize = size;
                }
                // The collection itself takes one pointer, aligned as a pointer, and has a single
                // 2-byte indicator.
                FDataSize = p;
                FAlignment = p;
                FIndicatorSize = 2;
                return;
            }
            // Indicators start at 2, just past the object's own atomic null indicator.
            int offset = 0, maxAlign = 1, ind = 2;
            foreach (TFieldDesc f in FAttributes)
            {
                TAttribute a = (TAttribute)f;
                int size, align;
                SizeOf(a, out size, out align);
                offset = Align(offset, align);
                a.Offset = offset;
                a.Size = (ushort)size;
                a.DataSize = size;
                offset += size;
                maxAlign = Math.Max(maxAlign, align);
                a.IndicatorOffset = ind;
                TOraType t = a.ObjectType as TOraType;
                // Example on 64-bit with NUMBER, DATE and VARCHAR2: the offsets are 0, 22 and
                // Align(30, 8) = 32, DataSize is 40, the indicators sit at 2, 4 and 6, and
                // IndicatorSize is 8.
                ind += a.DataType == dtObject && t != null && t.FFinal ? t.FIndicatorSize : 2;
            }
            FAlignment = maxAlign;
            // Max(offset, 1) gives a type with no attributes a DataSize of 1 rather than 0.
            FDataSize = Align(Math.Max(offset, 1), maxAlign);
            FIndicatorSize = ind;
        }

        /// <summary>The bytes and the alignment of an attribute's value in an instance.</summary>
        private static void SizeOf(TAttribute Attr, out int Size, out int Alignment)
        {
            int p = IntPtr.Size;
            switch (Attr.DataType)
            {
                case dtInteger:
                case dtLargeint:
                case dtFloat:
                    Size = 22; Alignment = 1; break;      // OCINumber
                case dtDateTime:
                    Size = 8; Alignment = 2; break;       // OCIDate
                case dtBFloat:
                    Size = 4; Alignment = 4; break;
                case dtBDouble:
                    Size = 8; Alignment = 8; break;
                case dtObject:
                    TOraType t = Attr.ObjectType as TOraType;
                    // A non-final type may hold a subtype, so it is stored by pointer; a final one
                    // is embedded with the nested type's size and alignment, which its own Layout
                    // has already computed.
                    if (t != null && t.FFinal)
                    {
                        Size = t.FDataSize; Alignment = t.FAlignment;
                    }
                    else
                    {
                        Size = p; Alignment = p;
                    }
                    break;
                default:
                    Size = p; Alignment = p; break;       // OCIString*, OCIRaw*, OCIRef*, OCIColl*, locators, descriptors
            }
        }

        public override void Destroy()
        {
            // Releases the references to nested types that DescribeAttribute took, either through
            // AddRef or by creating the type.
            foreach (TFieldDesc f in FAttributes)
            {
                TSharedObject t = ((TAttribute)f).ObjectType;
                if (t != null)
                    t.Release();
            }
            OraObjectsUni.ObjectTypes.Remove(this);
            base.Destroy();
        }
    }

    /// <summary>A REF: the reference (OCIRef) to an object in a table; Pin loads the object.</summary>
    [TUnitName("Devart.Odac.OraObjectsUni")]
    public partial class TOraRef : TOraObject
    {
        internal IntPtr FOCIRef;

        public TOraRef(TOraType ObjectType = null) : base(ObjectType)
        {
        }

        public IntPtr OCIRef { get { return FOCIRef; } set { FOCIRef = value; } }

        protected internal override IntPtr GetOCIRef()
        {
            return FOCIRef;
        }

        protected internal override bool GetIsNull()
        {
            // Null when no OCIRef is set or OCI reports it null; the global environment is used
            // when this object has none.
            return FOCIRef == IntPtr.Zero || OraCallUni.OCIRefIsNull(FOCIEnv == IntPtr.Zero ? OraCallUni.hOCIEnv : FOCIEnv, FOCIRef) != 0;
        }
    }

    /// <summary>A VARRAY value: an OCI collection of elements of the type's ELEMENT attribute.</summary>
    [TUnitName("Devart.Odac.OraObjectsUni")]
    public partial class TOraArray : TOraObject
    {
        public TOraArray(TOraType ObjectType = null) : base(ObjectType)
        {
        }

        /// <summary>The count of elements in the collection.</summary>
        public int Size
        {
            get
            {
                // CheckAlloc runs first so that OCICollSize gets an allocated instance.
                CheckAlloc();
                int size = 0;
                Check(OraCallUni.OCICollSize(FOCIEnv, FOCIError, FInstance, ref size));
                return size;
            }
        }
    }

    /// <summary>A nested table value (a collection whose elements may be deleted).</summary>
    [TUnitName("Devart.Odac.OraObjectsUni")]
    public partial class TOraNestTable : TOraArray
    {
        public TOraNestTable(TOraType ObjectType = null) : base(ObjectType)
        {
        }
    }
}

namespace Devart.Odac.Units
{
    using System;
    using System.Runtime.InteropServices;
    using Devart.Odac;

    /// <summary>Unit OraObjectsUni: the null element buffers collections are padded with, and the
    /// cache of the object types described per service context.</summary>
    public sealed partial class OraObjectsUni
    {
        /// <summary>
        /// Two bytes of 0xFF, which read as one 16-bit indicator of -1.
        /// </summary>
        public static readonly IntPtr NullIndStruct = Filled(2, 0xFF);
        /// <summary>
        /// Zero-filled buffers the size of an OCINumber, an OCIDate and a pointer; every user
        /// shares them, so writing into one changes it for all.
        /// </summary>
        public static readonly IntPtr NullOCINumber = Filled(22, 0);
        public static readonly IntPtr NullOCIDate = Filled(8, 0);
        public static readonly IntPtr NullOCIString = Filled(IntPtr.Size, 0);

        /// <summary>
        /// The shared cache of described types, which TOraType adds itself to and DescribeAttribute
        /// searches by service context and name.
        /// </summary>
        public static readonly TObjectTypes ObjectTypes = new TObjectTypes();

        /// <summary>
        /// Allocates Size bytes and sets each one to Value.
        /// </summary>
        private static IntPtr Filled(int Size, byte Value)
        {
            IntPtr p = Marshal.AllocHGlobal(Size);
            for (int i = 0; i < Size; i++)
                Marshal.WriteByte(p, i, Value);
            return p;
        }
    }
}
