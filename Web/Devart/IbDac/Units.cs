// The InterBase provider's units that its classes name and the first commit lacks: IBCConstsUni
// (messages), IBCClassesUni (shared settings, the SQLDA size, database names, the client's date
// and time formats), IBCCallUni (the client libraries loaded and the strings passed to them),
// IBCArrayUni, IBCParserUni (keywords), IBCServicesUni (type map), IBCConnectionPoolUni.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Devart.Tests")]

namespace Devart.IbDac.Units
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    using Borland.Vcl;
    using Devart.Dac;
    using Devart.Dac.Units;
    using Devart.IbDac;

    public sealed partial class IBCConstsUni
    {
        public const string SArrayDimensionError = "Wrong number of array dimensions";
        public const string SArrayHighBoundError = "Array high bound %d is out of range";
        public const string SArrayIndexError = "Array index %d is out of range";
        public const string SArrayLowBoundError = "Array low bound %d is out of range";
        public const string SBlobNotAllocatted = "Blob is not allocated";
        public const string SCannotChangeStreamed = "Streamed mode of a blob with data cannot be changed";
        public const string SCannotDisableArrayCache = "Array cache cannot be turned off";
        public const string SCannotDisableBlobCache = "Blob cache cannot be turned off";
        public const string SCantExecuteNonSelectStatement = "Only a SELECT statement can be fetched";
        public const string SCantReadEmptyBlobID = "Blob without an ID cannot be read";
        public const string SCantSetReadPosition = "Read position of a blob cannot be set";
        public const string SConnClosedOnTrStart = "Connection is closed; the transaction cannot start";
        public const string SConnectionClosed = "Connection is closed";
        public const string SConnectionOpen = "Connection is open";
        public const string SCursorNotOpened = "Cursor is not open";
        public const string SDPBConstantNotSupported = "Database parameter %s is not supported";
        public const string SDPBConstantUnknown = "Unknown database parameter %s";
        public const string SEmptySQL = "SQL is empty";
        public const string SEventNameTooLong = "Event name %s is too long";
        public const string SInvalidColumn = "Invalid column %s";
        public const string SInvalidDimension = "Invalid array dimension";
        public const string SInvalidTable = "Invalid table %s";
        public const string SSQLInfoError = "Statement information cannot be read";
        public const string SSendEventNotSupported = "Events cannot be sent";
        public const string STPBConstantNotSupported = "Transaction parameter %s is not supported";
        public const string STPBConstantUnknown = "Unknown transaction parameter %s";
        public const string SVarIsNotArray = "Value is not an array";
        public const string SWrongSQLType = "Wrong SQL type";
    }

    public sealed partial class IBCClassesUni
    {
        /// <summary>The hidden window the alerters' threads post the events they receive to
        /// (message 1025: wParam the alerter's GC handle, lParam the event's), so that the events
        /// reach the program on the thread that made the window.</summary>
        public static uint hIBDACWindow;
        private static Borland.Vcl.TFNWndProc IBDACWndProcDelegate;

        public static void AllocIBDACWnd()
        {
            if (hIBDACWindow != 0)
                return;
            IBDACWndProcDelegate = IBDACWndProc;
            hIBDACWindow = Borland.Vcl.Units.Windows.CreateWindowEx(0, "STATIC", "IBDACWindow", 0, 0, 0, 0, 0, 0, 0, 0, IntPtr.Zero);
            Borland.Vcl.Units.Windows.SetWindowLong(hIBDACWindow, -4, IBDACWndProcDelegate);
        }

        private static int IBDACWndProc(uint hWnd, uint Msg, int wParam, int lParam)
        {
            if (Msg != 1025)
                return Borland.Vcl.Units.Windows.DefWindowProc(hWnd, Msg, wParam, lParam);
            TGDSAlerter alerter = MemUtils.GetGCHandleTarget((IntPtr)wParam) as TGDSAlerter;
            Devart.IbDac.EventArgs e = MemUtils.GetGCHandleTarget((IntPtr)lParam) as Devart.IbDac.EventArgs;
            MemUtils.FreeGCHandle((IntPtr)lParam);
            if (alerter != null && e != null)
                alerter.DoOnEvent(e.Name, e.Count);
            return 0;
        }

        /// <summary>The routine the client library calls when queued events fire: the argument is
        /// the GC handle of the alerter's thread, which copies the counts and wakes up.</summary>
        public static readonly IntPtr ISCCallbackPtr;
        private static readonly TISC_CALLBACK ISCCallbackDelegate = ISCCallback;

        private static void ISCCallback(IntPtr P, short Length, IntPtr Updated)
        {
            TGDSAlerterThread thread = MemUtils.GetGCHandleTarget(P) as TGDSAlerterThread;
            if (thread == null)
                return;
            if (Updated != IntPtr.Zero && thread.FResultBuffer != IntPtr.Zero)
                thread.UpdateResultBuffer(Length, Updated);
            thread.FSignal.SetEvent();
        }

        static IBCClassesUni()
        {
            ISCCallbackPtr = Marshal.GetFunctionPointerForDelegate(ISCCallbackDelegate);
        }

        /// <summary>Precisions a numeric of 4 and of 8 bytes map to (integer and float fields).</summary>
        public static int IntegerPrecision = 9;
        public static int FloatPrecision = 15;

        public static readonly TIBCSQLInfo IBCSQLInfo = new TIBCSQLInfo();

        /// <summary>Bytes of an XSQLDA block of n entries: 20 of header, then 152 (vtGDS) or 300 (vtGDS7) each.</summary>
        public static int XSQLDA_LENGTH(int n, TXSQLVARType SQLVARType)
        {
            return 20 + Math.Max(n, 0) * (SQLVARType == TXSQLVARType.vtGDS ? 152 : 300);
        }

        /// <summary>
        /// Where the database path of a connection string starts (1-based), 0 when it names no server:
        /// "\\server\path" (NetBEUI), "server:path" (TCP; a one-letter prefix is a drive), "server@path" (SPX).
        /// </summary>
        public static int GetDBNamePos(string Value)
        {
            if (string.IsNullOrEmpty(Value))
                return 0;
            if (Value.StartsWith("\\\\"))
            {
                int slash = Value.IndexOf('\\', 2);
                return slash > 2 ? slash + 2 : 0;
            }
            int colon = Value.IndexOf(':');
            if (colon > 1)
                return colon + 2;
            int at = Value.IndexOf('@');
            if (at > 0)
                return at + 2;
            return 0;
        }

        /// <summary>Splits a connection string into server, protocol and database path.</summary>
        public static void ParseDatabaseName(string Value, ref string Server, ref _TIBCProtocol Protocol, ref string Database)
        {
            int pos = GetDBNamePos(Value);
            if (pos == 0)
            {
                Server = "";
                Protocol = _TIBCProtocol._TCP;
                Database = Value ?? "";
                return;
            }
            Database = Value.Substring(pos - 1);
            if (Value.StartsWith("\\\\"))
            {
                Protocol = _TIBCProtocol._NetBEUI;
                Server = Value.Substring(2, pos - 4);
            }
            else
            {
                Protocol = Value[pos - 2] == ':' ? _TIBCProtocol._TCP : _TIBCProtocol._SPX;
                Server = Value.Substring(0, pos - 2);
            }
        }

        /// <summary>The connection string of a database on a server through a protocol.</summary>
        public static string GetFullDatabaseName(string Server, _TIBCProtocol Protocol, string Database)
        {
            if (string.IsNullOrEmpty(Server))
                return Database;
            switch (Protocol)
            {
                case _TIBCProtocol._NetBEUI: return "\\\\" + Server + "\\" + Database;
                case _TIBCProtocol._SPX: return Server + "@" + Database;
                default: return Server + ":" + Database;
            }
        }

        // The client's dates count days from 17 November 1858, 15018 days before TDateTime's 0
        // (30 December 1899); its times count 1/10000 seconds from midnight.
        private const int DateDelta = 15018;
        private const double TimeUnits = 864000000.0;

        public static void DateTimeToSQLDate(Borland.Delphi.TDateTime Value, IntPtr Dest)
        {
            Marshal.WriteInt32(Dest, (int)Math.Floor(ToDouble(Value)) + DateDelta);
        }

        public static void DateTimeToSQLTime(Borland.Delphi.TDateTime Value, IntPtr Dest)
        {
            double d = ToDouble(Value);
            Marshal.WriteInt32(Dest, (int)Math.Round((d - Math.Floor(d)) * TimeUnits));
        }

        public static void DateTimeToSQLTimeStamp(Borland.Delphi.TDateTime Value, IntPtr Dest)
        {
            double d = ToDouble(Value);
            int date = (int)Math.Floor(d);
            int time = (int)Math.Round((d - date) * TimeUnits);
            if (time >= (int)TimeUnits)
            {
                date++;
                time = 0;
            }
            Marshal.WriteInt32(Dest, date + DateDelta);
            Marshal.WriteInt32(Dest, 4, time);
        }

        /// <summary>Reads the client's date at Src and writes it as a TDateTime (a double) at Dest.</summary>
        public static void SQLDateToDateTime(IntPtr Src, IntPtr Dest)
        {
            WriteDouble(Dest, Marshal.ReadInt32(Src) - DateDelta);
        }

        public static void SQLTimeToDateTime(IntPtr Src, IntPtr Dest)
        {
            WriteDouble(Dest, (uint)Marshal.ReadInt32(Src) / TimeUnits);
        }

        public static void SQLTimeStampToDateTime(IntPtr Src, IntPtr Dest)
        {
            double date = Marshal.ReadInt32(Src) - DateDelta;
            double time = (uint)Marshal.ReadInt32(Src, 4) / TimeUnits;
            WriteDouble(Dest, date + (date < 0 ? -time : time));
        }

        /// <summary>A scaled integer (the value times 10^Scale) as a BCD.</summary>
        public static TBcd DBDecimalToBcd(long Value, int Scale)
        {
            decimal d = Value;
            for (int i = 0; i < Scale; i++)
                d /= 10;
            return Borland.Vcl.Units.FMTBcd.StrToBcd(d.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        private static double ToDouble(Borland.Delphi.TDateTime Value)
        {
            return Value.Value;
        }

        private static void WriteDouble(IntPtr Dest, double Value)
        {
            Marshal.WriteInt64(Dest, BitConverter.DoubleToInt64Bits(Value));
        }
    }

    public sealed partial class IBCCallUni
    {
        /// <summary>The client libraries loaded, one TGDS for each library file.</summary>
        public static readonly TGDSList GDSList = new TGDSList();

        private static Encoding Enc(bool UseUnicode) { return UseUnicode ? Encoding.UTF8 : Encoding.Default; }

        /// <summary>The zero-terminated text at P, in UTF-8 or the ANSI code page.</summary>
        public static string PtrToStringGDS(IntPtr P, bool UseUnicode)
        {
            if (P == IntPtr.Zero)
                return "";
            int len = 0;
            while (Marshal.ReadByte(P, len) != 0)
                len++;
            byte[] b = new byte[len];
            Marshal.Copy(P, b, 0, len);
            return Enc(UseUnicode).GetString(b);
        }

        /// <summary>The text as zero-terminated bytes for the client library.</summary>
        public static byte[] StringToPtrGDS(string S, bool UseUnicode)
        {
            byte[] b = Enc(UseUnicode).GetBytes(S ?? "");
            Array.Resize(ref b, b.Length + 1);
            return b;
        }

        /// <summary>The buffers of StringToPtrGDS are managed arrays: the collector frees them.</summary>
        public static void FreeStringGDS(byte[] Buffer, bool UseUnicode)
        {
        }

        private static int Put(byte[] b, IntPtr Dest, int DestSize)
        {
            int n = Math.Min(b.Length, DestSize);
            Marshal.Copy(b, 0, Dest, n);
            return n;
        }

        /// <summary>Converts the zero-terminated ANSI text at Src into UTF-8 at Dest; returns its bytes.</summary>
        public static int AnsiToUtf8(IntPtr Src, IntPtr Dest, int DestSize)
        {
            return Put(Encoding.UTF8.GetBytes(PtrToStringGDS(Src, false)), Dest, DestSize);
        }

        /// <summary>Converts the zero-terminated UTF-16 text at Src into UTF-8 at Dest; returns its bytes.</summary>
        public static int WsToUtf8(IntPtr Src, IntPtr Dest, int DestSize)
        {
            string s = Src == IntPtr.Zero ? "" : Marshal.PtrToStringUni(Src);
            return Put(Encoding.UTF8.GetBytes(s), Dest, DestSize);
        }

        private static string Utf8At(IntPtr Src, int Length)
        {
            byte[] b = new byte[Math.Max(Length, 0)];
            Marshal.Copy(Src, b, 0, b.Length);
            return Encoding.UTF8.GetString(b);
        }

        /// <summary>Converts Length bytes of UTF-8 at Src into zero-terminated ANSI text at Dest.</summary>
        public static int Utf8ToAnsi(IntPtr Src, int Length, IntPtr Dest, int DestSize)
        {
            byte[] b = Encoding.Default.GetBytes(Utf8At(Src, Length));
            int n = Put(b, Dest, DestSize - 1);
            Marshal.WriteByte(Dest, n, 0);
            return n;
        }

        /// <summary>Converts Length bytes of UTF-8 at Src into UTF-16 at Dest (zero-terminated when asked).</summary>
        public static int Utf8ToWs(IntPtr Src, int Length, IntPtr Dest, int DestSize, bool AddNull)
        {
            byte[] b = Encoding.Unicode.GetBytes(Utf8At(Src, Length));
            int n = Put(b, Dest, AddNull ? DestSize - 2 : DestSize) & ~1;
            if (AddNull)
                Marshal.WriteInt16(Dest, n, 0);
            return n / 2;
        }
    }

    public sealed partial class IBCArrayUni
    {
        /// <summary>Bytes of an array description: type, scale, length, field and relation names
        /// (32 bytes, or 68 after a version word for adGDS7), dimensions, flags, 16 bounds pairs.</summary>
        public static int ARRAYDESC_LENGTH(TARRAYDESCType AType)
        {
            return AType == TARRAYDESCType.adGDS ? 136 : 212;
        }
    }

    public sealed partial class IBCServicesUni
    {
        /// <summary>The data type of each field type (by its ordinal); 0 where the server has none.</summary>
        public static readonly int[] IBCDataTypeMap = BuildDataTypeMap();

        private static int[] BuildDataTypeMap()
        {
            int[] m = new int[Enum.GetValues(typeof(TFieldType)).Length];
            m[(int)TFieldType.ftString] = MemData.dtString;
            m[(int)TFieldType.ftFixedChar] = 102;
            m[(int)TFieldType.ftWideString] = MemData.dtWideString;
            m[(int)TFieldType.ftFixedWideChar] = 103;
            m[(int)TFieldType.ftGuid] = MemData.dtString;
            m[(int)TFieldType.ftSmallint] = MemData.dtSmallint;
            m[(int)TFieldType.ftInteger] = MemData.dtInteger;
            m[(int)TFieldType.ftWord] = MemData.dtInteger;
            m[(int)TFieldType.ftAutoInc] = MemData.dtInteger;
            m[(int)TFieldType.ftLargeint] = MemData.dtInt64;
            m[(int)TFieldType.ftBoolean] = MemData.dtBoolean;
            m[(int)TFieldType.ftFloat] = MemData.dtFloat;
            m[(int)TFieldType.ftCurrency] = MemData.dtBCD;
            m[(int)TFieldType.ftBCD] = MemData.dtBCD;
            m[(int)TFieldType.ftFMTBcd] = MemData.dtFMTBCD;
            m[(int)TFieldType.ftDate] = MemData.dtDate;
            m[(int)TFieldType.ftTime] = MemData.dtTime;
            m[(int)TFieldType.ftDateTime] = MemData.dtDateTime;
            m[(int)TFieldType.ftTimeStamp] = MemData.dtDateTime;
            m[(int)TFieldType.ftBytes] = MemData.dtBytes;
            m[(int)TFieldType.ftVarBytes] = MemData.dtVarBytes;
            m[(int)TFieldType.ftBlob] = MemData.dtBlob;
            m[(int)TFieldType.ftGraphic] = MemData.dtBlob;
            m[(int)TFieldType.ftMemo] = MemData.dtMemo;
            m[(int)TFieldType.ftFmtMemo] = MemData.dtMemo;
            m[(int)TFieldType.ftWideMemo] = MemData.dtWideMemo;
            m[(int)TFieldType.ftArray] = MemData.dtArray;
            return m;
        }
    }

    public sealed partial class IBCParserUni
    {
        /// <summary>The SQL keywords with the InterBase ones from code 1000, in alphabetical order.</summary>
        public static TStringList IBCKeywordLexems;

        static IBCParserUni()
        {
            IBCKeywordLexems = new TStringList();
            for (int i = 0; i < CRParser.SQLKeywordLexems.Count; i++)
                IBCKeywordLexems.AddObject(CRParser.SQLKeywordLexems.get_Strings(i), CRParser.SQLKeywordLexems.get_Objects(i));
            string[] words = {
                "ALTER", "AUTODDL", "BATCH", "BLOCK", "CONNECT", "CREATE", "DATABASE", "DECLARE",
                "DIALECT", "DROP", "EXCEPTION", "FUNCTION", "GENERATOR", "GRANT", "NAMES", "PLAN",
                "PROCEDURE", "RECONNECT", "RETAIN", "REVOKE", "ROWS", "SCHEMA", "SQL", "START",
                "TERM", "TRIGGER" };
            for (int i = 0; i < words.Length; i++)
            {
                int old = IBCKeywordLexems.IndexOf(words[i]);
                if (old >= 0)
                    IBCKeywordLexems.Delete(old);
                IBCKeywordLexems.AddObject(words[i], 1000 + i);
            }
            // The SQL words the InterBase parser and script processor read by the codes of the
            // Delphi keyword list (COMMIT 105, EXECUTE 108, RELEASE 131, ROLLBACK 134, SAVEPOINT 135,
            // TO 138, TRANSACTION 139, UNION 140).
            object[] sql = { "COMMIT", 105, "EXECUTE", 108, "RELEASE", 131, "ROLLBACK", 134,
                "SAVEPOINT", 135, "TO", 138, "TRANSACTION", 139, "UNION", 140 };
            for (int i = 0; i < sql.Length; i += 2)
            {
                int old = IBCKeywordLexems.IndexOf((string)sql[i]);
                if (old >= 0)
                    IBCKeywordLexems.Delete(old);
                IBCKeywordLexems.AddObject((string)sql[i], sql[i + 1]);
            }
            IBCKeywordLexems.CustomSort(new TStringListSortCompare(CRParser.CRCmpStrings));
        }
    }

    public sealed partial class IBCConnectionPoolUni
    {
        public static readonly Borland.Vcl.TCriticalSection LockPoolManagerCreate = new Borland.Vcl.TCriticalSection();
        public static TCRConnectionPoolManager ConnectionPoolManager;

        /// <summary>Two lists of database parameters are equal when they hold the same name=value
        /// lines, in any order (names compared without case).</summary>
        public static bool CompareParamLists(TStrings List1, TStrings List2)
        {
            if (List1.Count != List2.Count)
                return false;
            for (int i = 0; i < List1.Count; i++)
            {
                string name = List1.get_Names(i);
                int j = List2.IndexOfName(name);
                if (j < 0 || string.Compare(List2.get_Strings(j), List1.get_Strings(i), StringComparison.OrdinalIgnoreCase) != 0)
                    return false;
            }
            return true;
        }
    }
}
