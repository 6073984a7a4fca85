// The MySQL provider's units that its classes name and the first commit lacks: MyCallUni (server
// version), MyConstsUni (messages), MySqlApiUni (the API objects and the type map of parameters),
// MyConnectionPoolUni (the shared pool manager), MyServicesUni, and the provider's registration
// with UniDAC (Devart.UniDac.MySQL's MySQLUniProvider unit, with its SQL formatter).
namespace Devart.MyDac.Units
{
    using System;
    using System.Globalization;
    using Borland.Vcl;
    using Devart.Dac;
    using Devart.MyDac;

    public sealed partial class MyCallUni
    {
        /// <summary>The numbers of a server version such as "10.11.19-MariaDB-0+deb12u1".</summary>
        public static void DecodeVersion(string Version, out int Major, out int Minor, out int Release)
        {
            Major = Minor = Release = 0;
            string[] parts = (Version ?? "").Split('.');
            int[] n = new int[3];
            for (int i = 0; i < 3 && i < parts.Length; i++)
            {
                int len = 0;
                while (len < parts[i].Length && char.IsDigit(parts[i][len]))
                    len++;
                if (len > 0)
                    n[i] = int.Parse(parts[i].Substring(0, len), CultureInfo.InvariantCulture);
            }
            Major = n[0];
            Minor = n[1];
            Release = n[2];
        }
    }

    public sealed partial class MyConstsUni
    {
        public const string SNoResultSet = "Query does not return a result set";
        public const string SPrepareNotSupportedC = "Prepared statements need client version 4.1 or later";
        public const string SPrepareNotSupportedS = "Prepared statements need server version 4.1 or later";
        public const string SLockVsFetchAll = "Records can be locked only when FetchAll is on";
        public const string STimestampFieldRequired = "A TIMESTAMP field is required";
        public const string SOpenNextPreparedSQL = "OpenNext is not possible for a prepared statement";
        public const string SOpenNextVsFetchAll = "OpenNext is not possible when FetchAll is on";
        public const string SBHTableStruct = "Table structure %s";
        public const string SBHTableData = "Dumping data for table %s";
    }

    public sealed partial class MySqlApiUni
    {
        public static TMySQLAPIClient MyAPIClient = new TMySQLAPIClient();
        public static TMySQLAPIEmbedded MyAPIEmbedded = new TMySQLAPIEmbedded();

        /// <summary>The column type a value of the internal data type is sent as.</summary>
        public static TMySqlFieldType ConvertInternalTypeMySQLFormat(ushort DataType)
        {
            switch (DataType)
            {
                case 2: case 10: return TMySqlFieldType.FIELD_TYPE_TINY;      // dtInt8, dtBoolean
                case 3: return TMySqlFieldType.FIELD_TYPE_SHORT;             // dtSmallint
                case 4: case 9: return TMySqlFieldType.FIELD_TYPE_LONG;      // dtInteger, dtWord
                case 11: case 24: return TMySqlFieldType.FIELD_TYPE_LONGLONG; // dtInt64, dtLongWord
                case 5: return TMySqlFieldType.FIELD_TYPE_DOUBLE;            // dtFloat
                case 6: return TMySqlFieldType.FIELD_TYPE_DATE;              // dtDate
                case 7: return TMySqlFieldType.FIELD_TYPE_TIME;              // dtTime
                case 8: return TMySqlFieldType.FIELD_TYPE_DATETIME;          // dtDateTime
                case 27: case 28: return TMySqlFieldType.FIELD_TYPE_NEWDECIMAL; // dtBCD, dtFMTBCD
                case 13: case 21: case 22: case 23: return TMySqlFieldType.mcBlob; // binary
                default: return TMySqlFieldType.mcVarString;                 // text
            }
        }
    }

    public sealed partial class MyConnectionPoolUni
    {
        public static readonly Borland.Vcl.TCriticalSection LockPoolManagerCreate = new Borland.Vcl.TCriticalSection();
        public static TCRConnectionPoolManager ConnectionPoolManager;
    }

    public sealed partial class MyServicesUni
    {
    }
}

namespace Devart.MyDac
{
    using System;
    using System.Text;
    using Borland.Vcl;
    using Devart.Dac;
    using Devart.Dac.Units;

    /// <summary>The dump properties of the MySQL dump processor (the provider's dump option codes).</summary>
    public enum MyDumpProps
    {
        dpAddLOCK = 108, dpDisableKeys = 109, dpHexBLOB = 110, dpUseExtInsertSyntax = 111,
        dpUseDelayedInserts = 112, dpCommitBatchSize = 113, dpInsertType = 114
    }

    /// <summary>A parameter of generated SQL and where its placeholder is in its part of the SQL.</summary>
    public partial class TMyParamInfo : TDAParamInfo
    {
        public int Offset;
        public StringBuilder SB;
    }

    public partial class TMySQLConnection
    {
        /// <summary>Sets the connection's properties (the codes GetProp reads, and the MySQL options).</summary>
        public override bool SetProp(int Prop, object Value)
        {
            switch (Prop)
            {
                case 38: FDatabase = Convert.ToString(Value); break;
                case 39: FPort = Convert.ToInt32(Value); break;
                case 1001: FConnectionTimeout = Convert.ToInt32(Value); break;
                case 1007: FCompress = Convert.ToBoolean(Value); break;
                case 1009: FCharset = Convert.ToString(Value); break;
                case 1011: FProtocol = (TMyProtocol)Convert.ToInt32(Value); break;
                case 1018: FUseUnicode = Convert.ToBoolean(Value); break;
                case 1019: SetEmbParamsStr(Convert.ToString(Value)); break;
                case 1020: FSSL_Chipher = Convert.ToString(Value); break;
                case 1021: FSSL_CA = Convert.ToString(Value); break;
                case 1022: FSSL_Key = Convert.ToString(Value); break;
                case 1023: FSSL_Cert = Convert.ToString(Value); break;
                case 1030: FEmbedded = Convert.ToBoolean(Value); SetMySQLAPI(); break;
                case 1031: FDirect = Convert.ToBoolean(Value); SetMySQLAPI(); break;
                case 1032: FCheckPrecision = Convert.ToBoolean(Value); break;
                case 1033: FOptimizedBigInt = Convert.ToBoolean(Value); break;
                case 1035: FCheckBackslashes = Convert.ToBoolean(Value); break;
                case 1036: FNeedBackslashes = Convert.ToBoolean(Value); break;
                case 1041: FNullForZeroDelphiDate = Convert.ToBoolean(Value); break;
                default: return base.SetProp(Prop, Value);
            }
            return true;
        }
    }

    public partial class TMySQLRecordset
    {
        /// <summary>The record buffer for the next row of a fetch: a new block of FFetchRows records
        /// is taken for the first row, then its items are used in turn.</summary>
        private IntPtr GetRecordBuf(ref TFetchData b, IntPtr pData)
        {
            if (b.pHBlock.IsNil)
                BlockMan.AllocBlock(out b.pHBlock, FFetchRows);
            return TBlockManager.RecordOf(BlockMan.GetItem(b.pHBlock, b.RowsObtained));
        }

        /// <summary>Adds the rows of a fetch's block to the records.</summary>
        private void AddFetchedBlock(ref TFetchData b)
        {
            AddItems(b.pHBlock, b.RowsObtained);
        }
    }
}

namespace Devart.UniDac.MySQL
{
    using Borland.Vcl;
    using Devart.UniDac;
    using Devart.UniDac.MySQL.Units;

    /// <summary>Turns UniDAC's escapes into MySQL's SQL.</summary>
    public partial class TMySqlFormatter : TUniSqlFormatter
    {
        public TMySqlFormatter()
        {
            FFunctions = MySQLUniProvider.MyFunctions;
            FPredefinedMacros = MySQLUniProvider.MyMacros;
        }

        protected internal override char LeftQuote() { return '`'; }
        protected internal override char RightQuote() { return '`'; }
    }
}

namespace Devart.UniDac.MySQL.Units
{
    using System.Runtime.CompilerServices;
    using Borland.Vcl;
    using Devart.UniDac.MySQL;
    using Devart.UniDac.Units;

    /// <summary>Unit MySQLUniProvider: registers the MySQL provider with UniDAC and holds the
    /// function templates and macros of its SQL formatter.</summary>
    public sealed partial class MySQLUniProvider
    {
        internal static TStringList MyFunctions;
        internal static TStringList MyMacros;

        static MySQLUniProvider()
        {
            RuntimeHelpers.RunClassConstructor(typeof(UniProvider).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.Units.MyClassesUni).TypeHandle);
            MyFunctions = new TStringList();
            MyFunctions.AddObject("USER", "USER()");
            MyFunctions.AddObject("CHAR_LENGTH", "CHAR_LENGTH(%s)");
            MyFunctions.AddObject("LOCATE", "LOCATE(%s, %s)");
            MyFunctions.AddObject("SUBSTRING", "SUBSTRING(%s, %s, %s)");
            MyFunctions.AddObject("CONCAT", "CONCAT(%s, %s)");
            MyFunctions.AddObject("CHAR", "CHAR(%s)");
            MyFunctions.AddObject("TRIM", "TRIM(%s)");
            MyFunctions.AddObject("TRUNCATE", "TRUNCATE(%s, %s)");
            MyFunctions.AddObject("CEILING", "CEILING(%s)");
            MyFunctions.AddObject("CURRENT_DATE", "CURDATE()");
            MyFunctions.AddObject("YEAR", "YEAR(%s)");
            MyFunctions.AddObject("MONTH", "MONTH(%s)");
            MyFunctions.AddObject("DAY", "DAY(%s)");
            MyFunctions.AddObject("TODATE", "CAST(%s AS DATETIME)");
            MyFunctions.AddObject("TONUMBER", "(%s + 0)");
            MyFunctions.AddObject("TOCHAR", "CAST(%s AS CHAR)");
            MyMacros = new TStringList();
            MyMacros.AddObject("PROVIDER", "MySQL");
            MyMacros.AddObject("MYSQL", "");
            MyMacros.AddObject("DATETIME", "DATETIME");
            MyMacros.AddObject("DOUBLE", "DOUBLE");
            MyMacros.AddObject("VARCHAR", "VARCHAR");
            UniProvider.UniProviders.RegisterProvider(TMySQLUniProvider.MetaTMySQLUniProvider.Instance);
        }
    }
}
