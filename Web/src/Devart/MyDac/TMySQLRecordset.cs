/*
 * Turns MySQL results into the fixed-size records of a record set, with one null-indicator byte
 * per field stored after the field data. A command is run or prepared by ExecCommand or
 * InternalPrepare, and InternalInitFields then describes its columns as field descriptors using
 * ConvertMySQLTypeToInternalFormat, InitFieldProperties and ParseTablesInfo. Fetch then adds up to
 * FFetchRows records per call: text rows and direct-protocol rows are decoded by FillRecord, while
 * prepared rows are bound into the record and a pinned fetch block and then finished by
 * ConvertFetchBlock. When CreateConnection is on and not all rows are fetched, the cursor runs on
 * a borrowed connection that ReleaseSwapConnection gives back. FreeResult and DrainResults finish
 * a result and read ahead any further result set, and this must happen before the connection runs
 * anything else.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using Devart.Dac;
using Devart.Dac.Units;
using Devart.MyDac.Units;
using VclMath = Borland.Vcl.Units.Math;

namespace Devart.MyDac
{
    public partial class TMySQLRecordset : TCRRecordSet
    {
        // Internal data types
        private const ushort dtUnknown = 0;
        /// <summary>
        /// Internal data type codes stored in Field.DataType; every switch in this class compares
        /// against these values, and some codes (such as 12 and 15 to 19) are not named here, so a
        /// field never takes them.
        /// </summary>
        private const ushort dtString = 1;
        private const ushort dtInt8 = 2;
        private const ushort dtSmallint = 3;
        private const ushort dtInteger = 4;
        private const ushort dtFloat = 5;
        private const ushort dtDate = 6;
        private const ushort dtTime = 7;
        private const ushort dtDateTime = 8;
        private const ushort dtWord = 9;
        private const ushort dtBoolean = 10;
        private const ushort dtInt64 = 11;
        private const ushort dtBlob = 13;
        private const ushort dtMemo = 14;
        private const ushort dtExtString = 20;
        private const ushort dtBytes = 21;
        private const ushort dtVarBytes = 22;
        private const ushort dtExtVarBytes = 23;
        private const ushort dtLongWord = 24;
        private const ushort dtWideString = 25;
        private const ushort dtExtWideString = 26;
        private const ushort dtBCD = 27;
        private const ushort dtFMTBCD = 28;
        private const ushort dtWideMemo = 30;

        // MySQL column types
        private const TMySqlFieldType MYSQL_TYPE_DECIMAL = 0;
        /// <summary>
        /// Only the MySQL column types this class branches on are named; their numbers are those of
        /// the MySQL C API's enum_field_types.
        /// </summary>
        private const TMySqlFieldType MYSQL_TYPE_FLOAT = (TMySqlFieldType)4;
        private const TMySqlFieldType MYSQL_TYPE_DOUBLE = (TMySqlFieldType)5;
        private const TMySqlFieldType MYSQL_TYPE_NULL = (TMySqlFieldType)6;
        private const TMySqlFieldType MYSQL_TYPE_TIMESTAMP = (TMySqlFieldType)7;
        private const TMySqlFieldType MYSQL_TYPE_DATE = (TMySqlFieldType)10;
        private const TMySqlFieldType MYSQL_TYPE_TIME = (TMySqlFieldType)11;
        private const TMySqlFieldType MYSQL_TYPE_DATETIME = (TMySqlFieldType)12;
        private const TMySqlFieldType MYSQL_TYPE_NEWDATE = (TMySqlFieldType)14;
        private const TMySqlFieldType MYSQL_TYPE_BIT = (TMySqlFieldType)16;
        private const TMySqlFieldType MYSQL_TYPE_NEWDECIMAL = (TMySqlFieldType)246;
        private const TMySqlFieldType MYSQL_TYPE_VAR_STRING = (TMySqlFieldType)253;
        private const TMySqlFieldType MYSQL_TYPE_GEOMETRY = (TMySqlFieldType)255;

        // MySQL column flags
        private const uint NOT_NULL_FLAG = 1;
        /// <summary>
        /// Bit masks tested against MYSQL_FIELD.flags through IncludeFlag; InitFieldProperties ORs
        /// four key masks together, so a column carrying any one of them counts as a key.
        /// </summary>
        private const uint PRI_KEY_FLAG = 2;
        private const uint UNIQUE_KEY_FLAG = 4;
        private const uint MULTIPLE_KEY_FLAG = 8;
        private const uint UNSIGNED_FLAG = 32;
        private const uint BINARY_FLAG = 128;
        private const uint AUTO_INCREMENT_FLAG = 512;
        private const uint PART_KEY_FLAG = 16384;

        // MYSQL_TIME.time_type values
        private const int MYSQL_TIMESTAMP_NONE = -2;
        /// <summary>
        /// Values of MYSQL_TIME.time_type as read in ConvertFetchBlock; both NONE and ERROR are
        /// turned into a zero date there rather than decoded.
        /// </summary>
        private const int MYSQL_TIMESTAMP_ERROR = -1;
        private const int MYSQL_TIMESTAMP_DATE = 0;
        private const int MYSQL_TIMESTAMP_DATETIME = 1;
        private const int MYSQL_TIMESTAMP_TIME = 2;

        // Properties
        private const int prGetMetadata = 32;
        /// <summary>
        /// Property ids handled by GetProp and SetProp; prGetMetadata is set on the command, not
        /// here, and only for the duration of InitMetadata.
        /// </summary>
        private const int prFetchedRecordCount = 23;
        private const int prFieldsAsString = 1005;
        private const int prNullForZeroDate = 1006;
        private const int prEnableBoolean = 1014;
        private const int prCreateConnection = 1015;
        private const int prCommandTimeout = 1016;
        private const int prOpenNext = 1017;
        private const int prAnotherResultSet = 1025;
        private const int prUseHandler = 1029;
        private const int prBinaryAsString = 1034;

        // Parser lexems
        private const int lcIdent = -103;
        /// <summary>
        /// Lexeme codes used with TMyParser: lc values are token classes returned by GetNext, lx
        /// values are keywords or symbols searched with ToLexem. ToLexem yields 0 when the lexeme
        /// is not found, which is why every search below is compared with 0.
        /// </summary>
        private const int lcNumber = -105;
        private const int lcBlank = -107;
        private const int lxSemicolon = 7;
        private const int lxAS = 102;
        private const int lxFOR = 110;
        private const int lxFROM = 111;
        private const int lxLIMIT = 122;
        private const int lxLOCK = 123;
        private const int lxSELECT = 136;
        private const int lxSET = 137;
        private const int lxCOLUMNS = 1001;
        private const int lxCREATE = 1002;
        private const int lxEXPLAIN = 1005;
        private const int lxDESC = 1006;
        private const int lxDESCRIBE = 1007;
        private const int lxPRIVILEGES = 1012;
        private const int lxPROCEDURE = 1013;
        private const int lxSHOW = 1015;
        private const int lxSLAVE = 1016;
        private const int lxSTATUS = 1017;
        private const int lxHANDLER = 1021;
        private const int lxVARIABLES = 1023;
        private const int lxPROCESSLIST = 1024;

        /// <summary>
        /// Describing state shared by InternalInitFields, InitMetadata, InitFieldsFromHandle,
        /// ConvertMySQLTypeToInternalFormat and ParseTablesInfo. It is passed by ref so the single
        /// parser created in InternalInitFields is reused by all of them and freed once in its
        /// finally block.
        /// </summary>
        private struct TInitFieldsData
        {
            public TMyParser Parser;
            /// <summary>
            /// True when SHOW appears anywhere in the SQL; enables the column-width adjustments for
            /// SHOW results in ConvertMySQLTypeToInternalFormat and keeps byte lengths in
            /// GetAdjustedLength.
            /// </summary>
            public bool ShowStatement;
            /// <summary>
            /// True only when the server's major version is 4 or lower and the SQL contains
            /// DESCRIBE or DESC; it makes a column named 'type' very wide.
            /// </summary>
            public bool ExplainStatement4;
        }

        /// <summary>
        /// Per-call state created by Fetch and passed by ref to every row reader. The scratch
        /// arrays wsBuff and UTF8Buff start empty, grow when a value needs more room, and are
        /// reused for all rows of the same call.
        /// </summary>
        private struct TFetchData
        {
            public bool FetchBack;
            /// <summary>
            /// Header of the record block obtained during this call; Fetch adds it to the data set
            /// when a row was fetched and frees it otherwise.
            /// </summary>
            public PBlockHeader pHBlock;
            public int RowsObtained;
            /// <summary>
            /// True when the local decimal separator is not '.', so server decimal text must have
            /// '.' replaced before StrToFloat or StrToBcd parses it.
            /// </summary>
            public bool CorrectDecimalSeparator;
            public TMySQLAPI API;
            public byte[] wsBuff;
            public byte[] UTF8Buff;
        }

        /// <summary>
        /// Describes the value FillRecord is decoding: the row object, its field and index, the
        /// field's MySQL type, and ValueBuff, the record image into which the Put helpers write at
        /// Field.Offset.
        /// </summary>
        private struct TFetchValueData
        {
            public object row;
            public TFieldDesc Field;
            public int FieldIdx;
            public TMySqlFieldType FieldMySQLType;
            public byte[] ValueBuff;
        }

        /// <summary>
        /// A slice of a row's raw bytes, Len bytes from ValueArrOff in ValueArr, read by
        /// ParseDigits and the integer parsers.
        /// </summary>
        private struct TValueData
        {
            public int Len;
            public byte[] ValueArr;
            public int ValueArrOff;
        }

        /// <summary>
        /// Pointers for one field in ConvertFetchBlock: pValue is the field's slot in the record,
        /// pFetchBlockLen the 4-byte length header in the fetch block, and pFetchBlockValue the
        /// data right after that header.
        /// </summary>
        private struct TFetchBlockData
        {
            public TFieldDesc Field;
            public IntPtr pValue;
            public IntPtr pFetchBlockLen;
            public IntPtr pFetchBlockValue;
        }

        // Copy TMySQLCommand properties to avoid Command is nil exceptions when command is closed
        internal bool FIsClient41 = false;
        /// <summary>
        /// Each of these is refreshed by its Get method whenever the command still has a connection
        /// and otherwise keeps the last value read; Disconnect calls all six getters so they hold
        /// current values before the connection goes away.
        /// </summary>
        internal bool FUseUnicode = false;
        internal bool FOptimizedBigInt = false;
        internal bool FNullForZeroDelphiDate = false;
        internal int FServerPrimaryVer = 0;
        internal int FServerMinorVer = 0;

        /// <summary>
        /// Typed view of the base class command, kept in step by SetCommand; null when the command
        /// is not a TMySQLCommand.
        /// </summary>
        protected internal TMySQLCommand FCommand;
        /// <summary>
        /// Holds the user's own connection while FCommand.FConnection points at a borrowed one; it
        /// is non-null only between QuerySwapConnection and ReleaseSwapConnection.
        /// </summary>
        protected internal TMySQLConnection FConnectionSwap;
        protected internal bool FNullForZeroDate;
        protected internal bool FFieldsAsString;
        protected internal bool FEnableBoolean;
        protected internal bool FBinaryAsString;
        /// <summary>
        /// Progress of prepared fetching: ExecCommand sets fsBOF so the next Fetch builds the
        /// bindings, AllocFetchBlock sets fsMiddle, and a fetch that finds no row sets fsEof so
        /// Fetch stops.
        /// </summary>
        protected internal TMySQLFetchState FFetchState;
        /// <summary>
        /// One binding per field for prepared fetching; FreeResult replaces it with an empty array
        /// and AllocFetchBlock rebuilds it.
        /// </summary>
        protected internal MYSQL_BIND[] FFetchBnd;
        /// <summary>
        /// Pinned address of FFetchBlockArr; every field that needs the block owns a 4-byte length
        /// followed by its data area, in the order InitBind laid them out.
        /// </summary>
        protected internal IntPtr FFetchBlock;
        /// <summary>
        /// Total fetch block size in bytes, accumulated by InitBind and used as a bound check in
        /// ConvertFetchBlock.
        /// </summary>
        protected internal int FFetchBlockSize;
        protected internal byte[] FFetchBlockArr;
        /// <summary>
        /// Pins FFetchBlockArr so the native library can write into it; released by FreeFetchBlock.
        /// </summary>
        protected internal GCHandle FFetchBlockGC;
        /// <summary>
        /// Record image of RecordSize bytes that FillRecord fills for each row before copying it
        /// into the record buffer.
        /// </summary>
        protected internal byte[] FFetchBuf;
        /// <summary>
        /// One byte per field, 1 meaning null; SetNulls copies it after the field data, so its
        /// length must equal the field count. InitFieldsFromHandle empties it and Fetch sizes it
        /// again.
        /// </summary>
        protected internal byte[] FNulls;
        /// <summary>
        /// Byte lengths of the current row's values, refreshed at the start of FillRecord and read
        /// by every value reader.
        /// </summary>
        protected internal int[] FValueBuffLen;
        protected internal bool FCreateConnection;
        /// <summary>
        /// osNotChecked, osMoreResults, osNoMoreResults or osError; FreeResult sets it and reads it
        /// to decide whether to look for another result set.
        /// </summary>
        protected internal TMyOpenNextState FOpenNextState;
        /// <summary>
        /// Next result set read ahead by FreeResult; callers move it into FCommand.FSQLResult and
        /// clear this field.
        /// </summary>
        protected internal object FSQLResultNext;
        /// <summary>
        /// Rows-affected count belonging to FSQLResultNext; FreeResult sets it to -2 to mark the
        /// first pass of its read-ahead loop.
        /// </summary>
        protected internal int FRowsAffectedNext;
        /// <summary>
        /// Set by InternalInitFields only for a single SELECT on a borrowed connection; lets
        /// FreeResult send KILL after FFetchRows unread rows instead of reading every remaining
        /// row.
        /// </summary>
        protected internal bool FIsCanFastClose;
        protected internal bool FUseHandler;

        /// <summary>
        /// Defaults: fetch 25 rows per call, map zero dates to null, enable boolean mapping and
        /// binary-as-string, and borrow a separate connection for open cursors.
        /// </summary>
        public TMySQLRecordset()
        {
            FNullForZeroDate = true;
            FFetchRows = 25;
            FEnableBoolean = true;
            FBinaryAsString = true;
            FCreateConnection = true;
            FUseHandler = false;
        }

        /// <summary>
        /// Throws a plain Exception carrying Message when Condition is false; used both for
        /// internal consistency checks and to report unsupported types or lengths.
        /// </summary>
        private static void Assert(bool Condition, string Message = "Assertion failure")
        {
            if (!Condition)
                throw new Exception(Message);
        }

        /// <summary>
        /// Decodes with the system default ANSI code page; a null array yields an empty string
        /// rather than an exception.
        /// </summary>
        private static string AnsiToString(byte[] Data)
        {
            return Data == null ? "" : Encoding.Default.GetString(Data);
        }

        /// <summary>
        /// One-based substring in the manner of Delphi Copy: an index below 1 counts as 1, a start
        /// past the end or a non-positive count gives an empty string, and Count is clipped to the
        /// end. Example: SubStr("abcdef", 3, 10) starts at index 2, clips Count to 4 and returns
        /// "cdef".
        /// </summary>
        private static string SubStr(string S, int Index, int Count)
        {
            if (S == null)
                return "";
            int Start = Index - 1;
            if (Start < 0)
                Start = 0;
            if (Start >= S.Length || Count <= 0)
                return "";
            if (Count > S.Length - Start)
                Count = S.Length - Start;
            return S.Substring(Start, Count);
        }

        /// <summary>
        /// These six getters read through to the live connection when there is one and store the
        /// value, so the matching property keeps answering after Disconnect has cleared the
        /// command's connection.
        /// </summary>
        internal bool GetIsClient41()
        {
            if (FCommand != null && FCommand.FConnection != null)
                FIsClient41 = FCommand.FConnection.IsClient41;
            return FIsClient41;
        }

        internal bool GetUseUnicode()
        {
            if (FCommand != null && FCommand.FConnection != null)
                FUseUnicode = FCommand.FConnection.FUseUnicode;
            return FUseUnicode;
        }

        internal bool GetOptimizedBigInt()
        {
            if (FCommand != null && FCommand.FConnection != null)
                FOptimizedBigInt = FCommand.FConnection.FOptimizedBigInt;
            return FOptimizedBigInt;
        }

        internal bool GetNullForZeroDelphiDate()
        {
            if (FCommand != null && FCommand.FConnection != null)
                FNullForZeroDelphiDate = FCommand.FConnection.FNullForZeroDelphiDate;
            return FNullForZeroDelphiDate;
        }

        internal int GetServerPrimaryVer()
        {
            if (FCommand != null && FCommand.FConnection != null)
                FServerPrimaryVer = FCommand.FConnection.FServerPrimaryVer;
            return FServerPrimaryVer;
        }

        internal int GetServerMinorVer()
        {
            if (FCommand != null && FCommand.FConnection != null)
                FServerMinorVer = FCommand.FConnection.FServerMinorVer;
            return FServerMinorVer;
        }

        /// <summary>
        /// A zero handle from the C API means the call failed; the connection's MySQLError then
        /// reports its last error for this component.
        /// </summary>
        protected internal virtual void Check(IntPtr Status)
        {
            Assert(FCommand.FConnection != null);
            if (Status == IntPtr.Zero)
                FCommand.FConnection.MySQLError(this.Component);
        }

        /// <summary>
        /// A non-zero integer status is treated as failure and reported through the connection.
        /// </summary>
        protected internal virtual void Check(int Status)
        {
            Assert(FCommand.FConnection != null);
            if (Status != 0)
                FCommand.FConnection.MySQLError(this.Component);
        }

        /// <summary>
        /// Delegates to the connection's own check; used after calls whose failure is visible only
        /// in the connection state, such as mysql_use_result or a fetch that returned no row.
        /// </summary>
        protected internal virtual void Check()
        {
            Assert(FCommand.FConnection != null);
            FCommand.FConnection.Check(this.Component);
        }

        /// <summary>
        /// The command is created with FRequestResultset set, so executing it leaves a result for
        /// this record set to read.
        /// </summary>
        protected internal override void CreateCommand()
        {
            TMySQLCommand Command = new TMySQLCommand();
            Command.FRequestResultset = true;
            SetCommand(Command);
        }

        /// <summary>
        /// Keeps FCommand in step with the base command; it becomes null when Value is not a
        /// TMySQLCommand.
        /// </summary>
        protected internal override void SetCommand(TCRCommand Value)
        {
            base.SetCommand(Value);
            FCommand = Value as TMySQLCommand;
        }

        /// <summary>
        /// Prepares a server-side statement. When not fetching all rows and CreateConnection is on,
        /// a connection is borrowed first so an open cursor does not occupy the user's connection.
        /// The statement's column count decides between ctCursor and ctStatement, and its result
        /// metadata is kept in FSQLResult for describing fields. On any failure InternalUnPrepare
        /// undoes the work, including giving back the borrowed connection, before the exception
        /// propagates.
        /// </summary>
        protected internal override void InternalPrepare()
        {
            if (!FFetchAll && FCreateConnection)
                QuerySwapConnection();

            try
            {
                base.InternalPrepare();
                Assert(FCommand.Fstmt != null);
                uint fieldCount = FCommand.FConnection.MySQLAPI.mysql_stmt_field_count(FCommand.Fstmt);
                if (fieldCount > 0)
                    CommandType = TCommandType.ctCursor;
                else
                    CommandType = TCommandType.ctStatement;
                // The metadata result stays in FSQLResult until InternalUnPrepare frees it.
                FCommand.FSQLResult = FCommand.FConnection.FMySQLAPI.mysql_stmt_result_metadata(FCommand.Fstmt);
            }
            catch (Exception E)
            {
                InternalUnPrepare();

                throw;
            }
        }

        /// <summary>
        /// Frees the metadata result only while a statement handle exists. The finally block always
        /// resets the cursor state and command type and gives back any borrowed connection, even
        /// when the base unprepare throws.
        /// </summary>
        protected internal override void InternalUnPrepare()
        {
            try
            {
                if (FCommand.FSQLResult != null && FCommand.Fstmt != null)
                {
                    FCommand.FConnection.FMySQLAPI.mysql_free_result(FCommand.FSQLResult);
                    FCommand.FSQLResult = null;
                }
                base.InternalUnPrepare();
            }
            finally
            {
                FCommand.SetCursorState(TCursorState.csInactive);
                CommandType = TCommandType.ctUnknown;
                ReleaseSwapConnection();
            }
        }

        /// <summary>
        /// On failure the result is finished with remaining rows read off but without reading
        /// ahead, so the connection can run the next command.
        /// </summary>
        protected internal override void InternalOpen(bool DisableInitFields = false)
        {
            try
            {
                base.InternalOpen(DisableInitFields);
            }
            catch (Exception E)
            {
                FreeResult(false, true);

                throw;
            }
        }

        /// <summary>
        /// With FetchAll every pending result set is drained; otherwise FreeResult finishes this
        /// result and may read ahead the next. The fetch block is released, and each table's
        /// maximum TIMESTAMP gathered during fetching is reset to 0 so the next open starts afresh.
        /// </summary>
        protected internal override void InternalClose()
        {
            if (FFetchAll)
                DrainResults();
            else
                FreeResult(true, true);

            FreeFetchBlock();

            if (FCommand != null)
                FCommand.FCursorState = TCursorState.csInactive;

            if (!Prepared)
                CommandType = TCommandType.ctUnknown;

            TMySQLFieldDesc FieldDesc;
            int i = 0;
            for (i = 0; i < Fields.Count; i++)
            {
                FieldDesc = Fields[i] as TMySQLFieldDesc;
                // Only TIMESTAMP fields linked to a table carry FMaxTimestamp; UpdateMaxTimestamp
                // raises it while rows are decoded.
                if (FieldDesc.MySQLType == MYSQL_TYPE_TIMESTAMP && FieldDesc.TableInfo != null)
                    (FieldDesc.TableInfo as TMyTableInfo).FMaxTimestamp = (TDateTime)0;
            }

            base.InternalClose();
        }

        /// <summary>
        /// Runs only when the command has not executed yet and no connection is borrowed. It pings
        /// the user's connection with the command timeout, parks it in FConnectionSwap and obtains
        /// another one, either from the pool callbacks (FGetMySQLConnection and
        /// FReturnMySQLConnection must be both set or both unset) or by copying its settings with
        /// Assign. The new connection is connected, marked Additional, and starts a transaction if
        /// the original is in one.
        /// </summary>
        protected internal void QuerySwapConnection()
        {
            if (FCommand.GetCursorState() != TCursorState.csExecuted && FConnectionSwap == null)
            {
                Assert(FConnectionSwap == null);
                Assert(FCommand.FConnection != null);

                FCommand.FConnection.FMySQLAPI.SetTimeout(FCommand.FConnection.FMySQL, FCommand.FCommandTimeout);
                Check(FCommand.FConnection.FMySQLAPI.mysql_ping(FCommand.FConnection.FMySQL));
                FConnectionSwap = FCommand.FConnection;
                FCommand.FConnection = null;
                if (FConnectionSwap.FGetMySQLConnection != null)
                {
                    Assert(FConnectionSwap.FReturnMySQLConnection != null);
                    FCommand.FConnection = FConnectionSwap.FGetMySQLConnection();
                }
                else
                {
                    Assert(FConnectionSwap.FReturnMySQLConnection == null);
                    FCommand.FConnection = new TMySQLConnection();
                    FCommand.FConnection.Assign(FConnectionSwap);
                }
                FCommand.FConnection.Connect("");
                // Only the fact of being in a transaction is mirrored; the borrowed connection's
                // own transaction is committed in ReleaseSwapConnection unless queries are
                // forbidden.
                if (FConnectionSwap.GetInternalTransaction().GetInTransaction())
                    FCommand.FConnection.GetInternalTransaction().StartTransaction();
                FCommand.FConnection.Additional = true;
            }
        }

        /// <summary>
        /// Undoes QuerySwapConnection. ForbidQueries is true after KILL was sent for the borrowed
        /// connection: its transaction is then not committed and a pooled connection is handed back
        /// with IsValid false. Without a pool the borrowed connection is disconnected and freed. In
        /// every case FCommand.FConnection is set back to the user's connection and FConnectionSwap
        /// cleared.
        /// </summary>
        protected internal void ReleaseSwapConnection(bool ForbidQueries = false)
        {
            if (FConnectionSwap != null && FCommand != null)
            {
                if (FCommand.FConnection != null)
                {
                    if (FCommand.FConnection.GetInternalTransaction().GetInTransaction() && !ForbidQueries)
                        FCommand.FConnection.GetInternalTransaction().Commit();
                    FCommand.FConnection.Additional = true;
                    if (FConnectionSwap.FReturnMySQLConnection != null)
                    {
                        FCommand.FConnection.IsValid = !ForbidQueries;
                        FConnectionSwap.FReturnMySQLConnection(FCommand.FConnection);
                    }
                    else
                    {
                        FCommand.FConnection.Disconnect();
                        object o = FCommand.FConnection;
                        SysUtils.FreeAndNil(ref o);
                        FCommand.FConnection = o as TMySQLConnection;
                    }
                }
                FCommand.FConnection = FConnectionSwap;
                FConnectionSwap = null;
            }
        }

        /// <summary>
        /// Finishes the current result and optionally reads ahead the next. Prepared cursors fetch
        /// their remaining rows and return. Text results are read to the end, or with
        /// FIsCanFastClose at most FFetchRows more rows before a KILL, then freed while
        /// FOpenNextState records whether more results follow. With TryGetNextResult a 4.1 client
        /// then loops on mysql_next_result until a result set lands in FSQLResultNext or none
        /// remain. TryToFinishFetch false skips reading remaining rows on the slow path.
        /// </summary>
        protected internal void FreeResult(bool TryGetNextResult, bool TryToFinishFetch)
        {
            try
            {
                int NextRes;
                bool resFound = false;
                bool WasKill = false;
                object Value;
                AnsiString Sql = new AnsiString();
                // Bindings are dropped on every call, including the prepared return path;
                // AllocFetchBlock rebuilds them at the next fetch start.
                FFetchBnd = new MYSQL_BIND[0];
                if (Prepared)
                {
                    if (CommandType == TCommandType.ctCursor)
                    {
                        // The statement's current error code is passed to CheckStmt before the
                        // first extra fetch, then each fetch status in turn, until status 100 or
                        // 101 ends the loop.
                        int status = (int)FCommand.FConnection.FMySQLAPI.mysql_stmt_errno(FCommand.Fstmt);
                        do
                        {
                            FCommand.CheckStmt(status);
                            // The client and embedded libraries fetch through mysql_stmt_fetch;
                            // other API objects use _mysql_stmt_fetch, which also hands back a row
                            // object that is ignored here.
                            if (FCommand.FConnection.FMySQLAPI == MySqlApiUni.MyAPIClient || FCommand.FConnection.FMySQLAPI == MySqlApiUni.MyAPIEmbedded)
                                status = FCommand.FConnection.FMySQLAPI.mysql_stmt_fetch(FCommand.Fstmt);
                            else
                                status = FCommand.FConnection.FMySQLAPI._mysql_stmt_fetch(FCommand.Fstmt, out Value);
                        }
                        while (status != 100 && status != 101);
                    }
                    return;
                }

                if (FCommand != null && FCommand.FConnection != null && FCommand.FConnection.FMySQLAPI != null && FCommand.FConnection.FMySQL != null)
                {
                    if (FCommand.FSQLResult != null)
                    {
                        Assert(FCommand != null);
                        Assert(FCommand.FConnection != null);
                        // This branch reads every remaining row so the connection can be used
                        // again: it applies when fetching all rows, when no connection was
                        // borrowed, or when fast close was not allowed.
                        if (FFetchAll || !FCreateConnection || !FIsCanFastClose)
                        {
                            if (TryToFinishFetch)
                            {
                                // BreakExec runs with Executing set to true for its duration, and
                                // the flag is cleared even if it throws.
                                if (FWaitForFetchBreak)
                                {
                                    FCommand.Executing = true;
                                    try
                                    {
                                        FCommand.BreakExec();
                                    }
                                    finally
                                    {
                                        FCommand.Executing = false;
                                    }
                                }
                                while (FCommand.FConnection.FMySQLAPI._mysql_fetch_row(FCommand.FSQLResult) != null) ;
                            }
                        }
                        else
                        {
                            Assert(FConnectionSwap != null);
                            // Example: with FFetchRows 25, up to 25 further rows are read
                            // normally; after the 25th a KILL is sent and whatever the library
                            // still delivers is read off before leaving the loop.
                            int FetchRowsCounter = FFetchRows;
                            while (FCommand.FConnection.FMySQLAPI._mysql_fetch_row(FCommand.FSQLResult) != null)
                            {
                                FetchRowsCounter--;
                                if (FetchRowsCounter == 0)
                                {
                                    // KILL goes through the user's connection in FConnectionSwap
                                    // and names the thread id of the borrowed connection that is
                                    // still streaming rows.
                                    Sql.Data = Encoding.Default.GetBytes("KILL " + SysUtils.IntToStr(FCommand.FConnection.FMySQLAPI.mysql_thread_id(FCommand.FConnection.MySQL)));
                                    FConnectionSwap.FMySQLAPI.mysql_real_query(FConnectionSwap.FMySQL, Sql, (uint)(Sql.Data != null ? Sql.Data.Length : 0));
                                    WasKill = true;
                                    while (FCommand.FConnection.FMySQLAPI._mysql_fetch_row(FCommand.FSQLResult) != null) ;
                                    break;
                                }
                            }
                        }

                        // Only a 4.1 client is asked about more results. Otherwise the result is
                        // final: resFound skips the read-ahead and the borrowed connection is
                        // released at once, without commit when a KILL was sent.
                        if (IsClient41 && FCommand.FConnection.FMySQLAPI.mysql_more_results(FCommand.FConnection.MySQL) != 0)
                            FOpenNextState = TMyOpenNextState.osMoreResults;
                        else
                        {
                            FOpenNextState = TMyOpenNextState.osNoMoreResults;
                            resFound = true;
                            ReleaseSwapConnection(WasKill);
                        }
                        FCommand.FConnection.FMySQLAPI.mysql_free_result(FCommand.FSQLResult);
                        FCommand.FSQLResult = null;
                    }
                    else if (FOpenNextState != TMyOpenNextState.osNoMoreResults)
                        if (FSQLResultNext != null || FCommand.FSQLResult == null)
                            FOpenNextState = TMyOpenNextState.osMoreResults;
                }
                else
                {
                    // Without a connection or API handle nothing can be read, so the state becomes
                    // final and the cursor inactive.
                    FOpenNextState = TMyOpenNextState.osNoMoreResults;
                    CommandType = TCommandType.ctUnknown;
                    if (FCommand != null)
                        FCommand.FCursorState = TCursorState.csInactive;
                }
                if (!resFound)
                    if (TryGetNextResult && FOpenNextState != TMyOpenNextState.osNoMoreResults)
                        if (IsClient41)
                        {
                            try
                            {
                                FRowsAffectedNext = -2; // First Next Result Always first
                                // Repeats past results that have no rows to read, such as those of
                                // plain statements in a batch, until mysql_use_result returns a
                                // result set or the state stops being osMoreResults.
                                while (FSQLResultNext == null)
                                {
                                    // mysql_next_result returns 0 when another result follows, -1
                                    // when none remain and a positive value on error; the sbyte
                                    // cast keeps -1 negative after the API's return type.
                                    NextRes = (sbyte)FCommand.FConnection.FMySQLAPI.mysql_next_result(FCommand.FConnection.FMySQL);
                                    if (NextRes > 0)
                                    {
                                        FOpenNextState = TMyOpenNextState.osError;
                                        FCommand.FCursorState = TCursorState.csInactive;
                                        CommandType = TCommandType.ctUnknown;
                                        Check(NextRes);
                                    }
                                    else if (NextRes == 0)
                                        FOpenNextState = TMyOpenNextState.osMoreResults;
                                    else
                                        FOpenNextState = TMyOpenNextState.osNoMoreResults;
                                    // FRowsAffectedPrev receives the count of the result just left
                                    // behind: the command's own count on the first pass, then the
                                    // count read ahead on the previous pass.
                                    if (FRowsAffectedNext == -2)
                                        FCommand.FRowsAffectedPrev = FCommand.FRowsAffected;
                                    else
                                        FCommand.FRowsAffectedPrev = FRowsAffectedNext;
                                    FRowsAffectedNext = FCommand.CalcRowsAffected();
                                    try
                                    {
                                        // If the check fails, a result already obtained is freed
                                        // and FSQLResultNext cleared before rethrowing, so it
                                        // never refers to a freed result.
                                        FSQLResultNext = FCommand.FConnection.FMySQLAPI.mysql_use_result(FCommand.FConnection.FMySQL);
                                        Check();
                                    }
                                    catch (Exception E)
                                    {
                                        if (FSQLResultNext != null)
                                        {
                                            FCommand.FConnection.FMySQLAPI.mysql_free_result(FSQLResultNext);
                                            FSQLResultNext = null;
                                        }
                                        throw;
                                    }
                                    if (FOpenNextState != TMyOpenNextState.osMoreResults)
                                        break;
                                }
                            }
                            finally
                            {
                                // The borrowed connection is given back once no further result
                                // follows, including after an error, and without commit when a
                                // KILL was sent.
                                if (FOpenNextState != TMyOpenNextState.osMoreResults)
                                    ReleaseSwapConnection(WasKill);
                            }
                        }
            }
            finally
            {
                // Runs on every path, including the early return for prepared cursors, so
                // csFetching and csFetchingAll always end as csFetched.
                if (FCommand != null)
                    if (FCommand.GetCursorState() == TCursorState.csFetching || FCommand.GetCursorState() == TCursorState.csFetchingAll)
                        FCommand.SetCursorState(TCursorState.csFetched);
            }
        }

        /// <summary>
        /// Finishes the current result and promotes the read-ahead one with its rows-affected
        /// count, repeating until FreeResult reports no more results. Used on close with FetchAll
        /// and after describing fields, so no result set is left unread on the connection;
        /// afterwards FCommand.FSQLResult and FSQLResultNext are null.
        /// </summary>
        protected internal void DrainResults()
        {
            do
            {
                FreeResult(true, true);
                if (FCommand != null)
                {
                    FCommand.FSQLResult = FSQLResultNext;
                    FCommand.FRowsAffected = FRowsAffectedNext;
                }
                FSQLResultNext = null;
            }
            while (FOpenNextState == TMyOpenNextState.osMoreResults);
        }

        /// <summary>
        /// Builds the field list. The parser skips comments but keeps blanks because
        /// ParseTablesInfo and InitMetadata test blank lexemes. For ctUnknown the SQL is run once,
        /// after InitMetadata has rewritten a SELECT to return no rows; the first result set found
        /// describes the fields, all results are then drained, and the SQL and cached SQL text are
        /// restored. For ctCursor the prepared metadata is used directly.
        /// </summary>
        protected internal override void InternalInitFields()
        {
            TInitFieldsData b = new TInitFieldsData();
            b.Parser = new TMyParser(FCommand.SQL);
            b.Parser.OmitBlank = false;
            b.Parser.OmitComment = true;
            b.Parser.ToBegin();
            b.ShowStatement = b.Parser.ToLexem(lxSHOW) != 0;
            b.ExplainStatement4 = ServerPrimaryVer <= 4;
            if (b.ExplainStatement4)
            {
                b.Parser.ToBegin();
                b.ExplainStatement4 = b.Parser.ToLexem(lxDESCRIBE) != 0;
                if (!b.ExplainStatement4)
                {
                    b.Parser.ToBegin();
                    b.ExplainStatement4 = b.Parser.ToLexem(lxDESC) != 0;
                }
            }
            string SaveSQL = null, SaveCachedSQL = null;
            try
            {
                FIsCanFastClose = false;
                switch (CommandType)
                {
                    case TCommandType.ctUnknown:

                        try
                        {
                            SaveSQL = FCommand.SQL;
                            SaveCachedSQL = FCommand.FCachedSQL.Text;
                            // Stored procedure calls skip InitMetadata, so they run with their
                            // original text.
                            if (!FCommand.FStoredProc)
                            {
                                // prGetMetadata is cleared in finally, so it stays set only while
                                // the SQL is rewritten even when InitMetadata throws.
                                FCommand.SetProp(prGetMetadata, true);
                                try
                                {
                                    InitMetadata(ref b);
                                }
                                finally
                                {
                                    FCommand.SetProp(prGetMetadata, false);
                                }
                            }
                            Assert(FCommand.FSQLResult == null, "FCommand.FSQLResult must be nil");
                            Assert(FSQLResultNext == null, "FSQLResultNext must be nil");
                            FOpenNextState = TMyOpenNextState.osNotChecked;
                            FCommand.Execute(1);
                            // When the first statement produced no result set, FreeResult reads
                            // ahead and the next result set, with its rows-affected count, becomes
                            // the current one.
                            if (FCommand.FSQLResult == null)
                            {
                                FreeResult(true, true);
                                FCommand.FSQLResult = FSQLResultNext;
                                FCommand.FRowsAffected = FRowsAffectedNext;
                                FSQLResultNext = null;
                            }
                            if (FCommand.FSQLResult != null)
                            {
                                InitFieldsFromHandle(ref b);
                            }
                        }
                        finally
                        {
                            // Draining in finally leaves the connection usable even if describing
                            // failed, and restoring the text undoes the LIMIT 0 rewrite.
                            DrainResults();
                            FCommand.SQL = SaveSQL;
                            FCommand.FCachedSQL.Text = SaveCachedSQL;
                        }
                        break;

                    case TCommandType.ctCursor:
                        InitFieldsFromHandle(ref b);
                        // Fast close is considered only on a borrowed connection and only when the
                        // SQL has SELECT with no ';' after it, so the remaining rows belong to one
                        // statement that KILL can end.
                        if (FConnectionSwap != null)
                        {
                            b.Parser.ToBegin();
                            if (b.Parser.ToLexem(lxSELECT) != 0)
                                FIsCanFastClose = !b.Parser.ToLexem(";");
                        }
                        break;
                }
            }
            finally
            {
                b.Parser.Free();
            }
        }

        /// <summary>
        /// If the command had not started executing, describing fields may have run and drained it;
        /// afterwards the cursor state and command type are reset so the next open executes the
        /// command again.
        /// </summary>
        public override void ExplicitInitFields()
        {
            bool IsNotExecuting = GetCommand().GetCursorState() <= TCursorState.csPrepared;
            try
            {
                base.ExplicitInitFields();
            }
            finally
            {
                if (IsNotExecuting)
                {
                    GetCommand().SetCursorState(TCursorState.csInactive);
                    CommandType = TCommandType.ctUnknown;
                }
            }
        }

        /// <summary>
        /// Runs the command, borrowing a connection first when needed. With OpenNext and an unknown
        /// command type, the result read ahead earlier becomes current; prepared commands restart
        /// at fsBOF. A result set makes this a cursor. Otherwise, unless OpenNext is set, the
        /// statement's result is finished and a following result set is promoted, so a batch such
        /// as an UPDATE followed by a SELECT still opens as a cursor. On failure the result is
        /// freed and the borrowed connection given back.
        /// </summary>
        public override void ExecCommand()
        {
            try
            {
                FOpenNextState = TMyOpenNextState.osNotChecked;
                try
                {
                    if (!FFetchAll && FCreateConnection)
                        QuerySwapConnection();
                    base.ExecCommand();
                    if (FCommand.FOpenNext && CommandType == TCommandType.ctUnknown)
                    {
                        FCommand.FSQLResult = FSQLResultNext;
                        FCommand.FRowsAffected = FRowsAffectedNext;
                        FSQLResultNext = null;
                    }
                    else if (Prepared)
                        FFetchState = TMySQLFetchState.fsBOF;
                }
                catch (Exception E)
                {
                    FreeResult(false, true);
                    ReleaseSwapConnection();
                    throw;
                }

                if (FCommand.FSQLResult != null)
                {
                    CommandType = TCommandType.ctCursor;
                    FCommand.SetCursorState(TCursorState.csExecuted);
                }
                else if (!FCommand.FOpenNext)
                {
                    CommandType = TCommandType.ctStatement;
                    FreeResult(true, true);
                    if (FSQLResultNext != null)
                    {
                        FCommand.FSQLResult = FSQLResultNext;
                        FCommand.FRowsAffected = FRowsAffectedNext;
                        FSQLResultNext = null;
                        CommandType = TCommandType.ctCursor;
                    }
                    else
                        CommandType = TCommandType.ctStatement;
                }
            }
            finally
            {
                // Whenever no cursor resulted, including after an exception, the command is left
                // inactive.
                if (CommandType != TCommandType.ctCursor)
                    FCommand.SetCursorState(TCursorState.csInactive);
            }
        }

        /// <summary>
        /// An unprepared result is finished first without reading ahead. The getters then store the
        /// connection-derived settings before the base class drops the connection, so later reads
        /// of those properties still work.
        /// </summary>
        public override void Disconnect()
        {
            if (!Prepared)
                FreeResult(false, true);
            GetIsClient41();
            GetUseUnicode();
            GetOptimizedBigInt();
            GetServerPrimaryVer();
            GetServerMinorVer();
            base.Disconnect();
        }

        /// <summary>
        /// The indicator of field N lives at DataSize + N - 1, after all field data. A set byte is
        /// then passed to the base GetNullByBlob, whose answer is final. Example: with DataSize 40,
        /// field 3's indicator is byte 42.
        /// </summary>
        public override bool GetNull(ushort FieldNo, IntPtr RecBuf)
        {
            bool Result = Marshal.ReadByte(RecBuf, checked(DataSize + ((FieldNo - 1) * sizeof(byte)))) != 0;
            if (Result)
                Result = base.GetNullByBlob(FieldNo, RecBuf);
            return Result;
        }

        /// <summary>
        /// Writes 1 or 0 into the same indicator byte GetNull reads; the checked offset arithmetic
        /// throws on overflow instead of wrapping.
        /// </summary>
        public override void SetNull(ushort FieldNo, IntPtr RecBuf, bool Value)
        {
            Marshal.WriteByte(RecBuf, checked(DataSize + ((FieldNo - 1) * sizeof(byte))), Convert.ToByte(Value ? 1 : 0));
        }

        /// <summary>
        /// Copies every indicator of a freshly filled record in one block; FNulls must hold exactly
        /// one byte per field or the assertion fails.
        /// </summary>
        public void SetNulls(IntPtr RecBuf)
        {
            Assert(((FNulls != null) ? FNulls.Length : 0) == FFields.Count);
            Marshal.Copy(FNulls, 0, IntPtr.Add(RecBuf, DataSize), FFields.Count);
        }

        /// <summary>
        /// Blob and memo fields keep only a pointer-sized value in the record, so only that value
        /// is copied; other types use the base copy.
        /// </summary>
        public override void GetFieldData(TFieldDesc Field, IntPtr FieldBuf, IntPtr Dest)
        {
            IntPtr ExternalPtr;
            switch (Field.DataType)
            {
                case dtBlob:
                case dtMemo:
                case dtWideMemo:
                    ExternalPtr = Marshal.ReadIntPtr(FieldBuf);
                    Marshal.WriteIntPtr(Dest, ExternalPtr);
                    break;
                default:
                    base.GetFieldData(Field, FieldBuf, Dest);
                    break;
            }
        }

        /// <summary>
        /// Reverse of GetFieldData: for blob and memo fields the pointer-sized value is copied from
        /// Source into the record slot.
        /// </summary>
        public override void PutFieldData(TFieldDesc Field, IntPtr FieldBuf, IntPtr Source)
        {
            IntPtr ExternalPtr;
            switch (Field.DataType)
            {
                case dtBlob:
                case dtMemo:
                case dtWideMemo:
                    ExternalPtr = Marshal.ReadIntPtr(Source);
                    Marshal.WriteIntPtr(FieldBuf, ExternalPtr);
                    break;
                default:
                    base.PutFieldData(Field, FieldBuf, Source);
                    break;
            }
        }

        /// <summary>
        /// After the base creates complex fields, wide memo blobs are marked Unicode when the
        /// connection uses Unicode; blob and memo fields are looked up but left unchanged, and
        /// calculated fields are skipped.
        /// </summary>
        public override void CreateComplexFields(IntPtr RecBuf, bool WithBlob)
        {
            base.CreateComplexFields(RecBuf, WithBlob);
            if (WithBlob && UseUnicode)
            {
                for (int i = 0; i <= FieldCount - 1; i++)
                {
                    TFieldDesc FieldDesc = this.Fields[i];
                    if (FieldDesc.FieldDescKind != TFieldDescKind.fdkCalculated)
                    {
                        switch (FieldDesc.DataType)
                        {
                            case dtBlob:
                            case dtMemo:
                            case dtWideMemo:
                                TBlob VarBlob = (TBlob)GetObject((ushort)(i + 1), RecBuf);
                                if (FieldDesc.DataType == dtWideMemo)
                                    VarBlob.IsUnicode = UseUnicode;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// All remaining rows are fetched first so the base class can position after the last
        /// record.
        /// </summary>
        public override void SetToEnd()
        {
            FetchAll();
            base.SetToEnd();
        }

        /// <summary>
        /// After a break, a fetching cursor counts as fetched, so Fetch returns false from then on.
        /// </summary>
        public override void BreakFetch()
        {
            base.BreakFetch();
            if (FCommand != null)
                if (FCommand.GetCursorState() == TCursorState.csFetching || FCommand.GetCursorState() == TCursorState.csFetchingAll)
                    FCommand.SetCursorState(TCursorState.csFetched);
        }

        /// <summary>
        /// With UseHandler on, disconnecting is refused unless the connection reports both
        /// IsClient41 and IsServer41.
        /// </summary>
        public override bool CanDisconnect()
        {
            bool Result = base.CanDisconnect();
            Assert(FCommand != null);
            Assert(FCommand.FConnection != null);
            if (Result)
                if (FUseHandler)
                    if ((!FCommand.FConnection.IsClient41) || (!FCommand.FConnection.IsServer41))
                        Result = false;
            return Result;
        }

        /// <summary>
        /// Before the command type is known, rows are expected when a result is open or, with
        /// OpenNext, a result has been read ahead.
        /// </summary>
        public override bool RowsReturn()
        {
            bool Result;
            if (CommandType != TCommandType.ctUnknown)
                Result = base.RowsReturn();
            else
                Result = (FCommand.FSQLResult != null || (FCommand.FOpenNext && FSQLResultNext != null));
            return Result;
        }

        /// <summary>
        /// Splits the possibly database-qualified name, normalizes both parts and builds the table
        /// name relative to the connection's current database, then looks it up by table name and,
        /// failing that, by alias; IsAlias tells which matched. Returns -1 when nothing matches or
        /// there is no connection.
        /// </summary>
        public int GetSQLObjectIndex(string ObjName, out bool IsAlias)
        {
            int Result = -1;
            IsAlias = false;
            if (FCommand.FConnection != null)
            {
                string TableName, Database, Table;
                MyClassesUni.MySQLInfo.SplitObjectName(ObjName, out Database, out Table);
                Table = MyClassesUni.MySQLInfo.NormalizeName(Table, false, true);
                Database = MyClassesUni.MySQLInfo.NormalizeName(Database, false, true);
                TableName = MyClassesUni.GenerateTableName(Database, Table, FCommand.FConnection.FDatabase);
                Result = FTablesInfo.IndexByName(TableName);
                if (Result != -1)
                    IsAlias = false;
                if (Result == -1)
                {
                    Result = FTablesInfo.IndexByAlias(TableName);
                    if (Result != -1)
                        IsAlias = true;
                }
            }
            return Result;
        }

        public int GetSQLObjectIndex(string ObjName)
        {
            int Result;
            bool IsAlias;
            Result = GetSQLObjectIndex(ObjName, out IsAlias);
            return Result;
        }

        /// <summary>
        /// Returns the index of the table entry for the normalized name, adding an entry with that
        /// name and the IsView flag when GetSQLObjectIndex finds none by name or alias.
        /// </summary>
        public int AddSQLObjectIfNeed(string SQLObjName, bool IsView)
        {
            Assert(FTablesInfo != null);
            int Result;
            string Name;
            TMyTableInfo TableInfo;
            Name = MyClassesUni.MySQLInfo.NormalizeName(SQLObjName, false, false);
            Result = GetSQLObjectIndex(Name);
            if (Result == -1)
            {
                TableInfo = (TMyTableInfo)FTablesInfo.Add();
                Result = FTablesInfo.IndexOf(TableInfo);
                Assert(Result != -1);
                TableInfo.TableName = Name;
                TableInfo.IsView = IsView;
            }
            return Result;
        }

        /// <summary>
        /// prAnotherResultSet is true only while FreeResult has reported more results; ids not
        /// handled here go to the base class.
        /// </summary>
        public override bool GetProp(int Prop, ref object Value)
        {
            bool Result = true;
            switch (Prop)
            {
                case prFetchedRecordCount:
                    Value = FRecordCount;
                    break;
                case prEnableBoolean:
                    Value = FEnableBoolean;
                    break;
                case prOpenNext:
                    Value = FCommand.FOpenNext;
                    break;
                case prAnotherResultSet:
                    Value = FOpenNextState == TMyOpenNextState.osMoreResults;
                    break;
                default:
                    Result = base.GetProp(Prop, ref Value);
                    break;
            }
            return Result;
        }

        /// <summary>
        /// Values pass through Convert, so any value convertible to a boolean or integer is
        /// accepted; prCommandTimeout and prOpenNext write through to the command.
        /// </summary>
        public override bool SetProp(int Prop, object Value)
        {
            bool Result = true;
            switch (Prop)
            {
                case prFieldsAsString:
                    FFieldsAsString = Convert.ToBoolean(Value);
                    break;
                case prNullForZeroDate:
                    FNullForZeroDate = Convert.ToBoolean(Value);
                    break;
                case prEnableBoolean:
                    FEnableBoolean = Convert.ToBoolean(Value);
                    break;
                case prCreateConnection:
                    FCreateConnection = Convert.ToBoolean(Value);
                    break;
                case prCommandTimeout:
                    Assert(FCommand != null);
                    FCommand.FCommandTimeout = Convert.ToInt32(Value);
                    break;
                case prOpenNext:
                    FCommand.FOpenNext = Convert.ToBoolean(Value);
                    break;
                case prUseHandler:
                    FUseHandler = Convert.ToBoolean(Value);
                    break;
                case prBinaryAsString:
                    FBinaryAsString = Convert.ToBoolean(Value);
                    break;
                default:
                    Result = base.SetProp(Prop, Value);
                    break;
            }
            return Result;
        }

        /// <summary>
        /// Field and table name lookups in this record set ignore case.
        /// </summary>
        public override bool IsCaseSensitive()
        {
            return false;
        }

        /// <summary>
        /// True when any bit of Flag is set in Flags, so a combined mask tests for any one of its
        /// bits.
        /// </summary>
        private static bool IncludeFlag(uint Flags, uint Flag)
        {
            return (Flags & Flag) != 0;
        }

        /// <summary>
        /// Maps one MySQL column to an internal type, fixed flag and length in characters.
        /// FieldsAsString forces dtString for most types; otherwise the shared converter decides
        /// from command and connection options. The length is then adjusted for Unicode, for
        /// 65535-byte VARCHAR expressions and for some SHOW and DESCRIBE columns. Last, long
        /// strings become memos when LongStrings is off, and strings of 32 or more characters, or
        /// of length 0, become external types stored by pointer unless FlatBuffers is on.
        /// </summary>
        private bool ConvertMySQLTypeToInternalFormat(ref TInitFieldsData D, TMYSQL_FIELD pField, ref ushort InternalType, ref bool Fixed, ref int FieldLengthInChars)
        {
            Fixed = false;
            bool Result = true;
            bool IsUnsigned = IncludeFlag(pField.Flags, UNSIGNED_FLAG);
            bool IsBinary = IncludeFlag(pField.Flags, BINARY_FLAG);
            bool AsString = false;
            if (FFieldsAsString)
            {
                byte FieldType = (byte)pField._type;
                // Type codes below 249, and 253 and above except GEOMETRY, are read as strings;
                // codes 249 through 252 and GEOMETRY keep their normal mapping.
                if (FieldType < 249 || (FieldType >= 253 && pField._type != MYSQL_TYPE_GEOMETRY))
                {
                    InternalType = dtString;
                    AsString = true;
                }
            }

            if (!AsString)
            {
                Assert(FCommand.FConnection != null);

                Result = MyClassesUni.ConvertMySQLTypeToInternalFormat(
                    pField._type, (int)pField.LengthInBytes, (int)pField.Decimals,
                    IsBinary, IsUnsigned, FEnableBoolean, OptimizedBigInt, FBinaryAsString, UseUnicode,
                    FCommand.EnableBCD || FCommand.FConnection.EnableBCD,
                    FCommand.EnableFMTBCD || FCommand.FConnection.EnableFMTBCD,
                    FCommand.FConnection.FCheckPrecision,
                    pField.CharsetNr, ref InternalType, ref Fixed);
            }

            Assert(Result);
            // The length is computed after the type is chosen because GetAdjustedLength divides by
            // 3 only for Unicode text and memo types.
            FieldLengthInChars = (int)GetAdjustedLength(ref D, InternalType, pField.LengthInBytes, pField.CharsetNr);

            // A VARCHAR of exactly 65535 bytes with no source table name becomes a blob or memo
            // when the global __Strings65535ToMemo switch is on.
            if ((pField._type == MYSQL_TYPE_VAR_STRING) && (pField.LengthInBytes == 65535) && MyClassesUni.__Strings65535ToMemo && string.IsNullOrEmpty(AnsiToString(pField.Table.Data)))
                if (IsBinary)
                    InternalType = dtBlob;
                else
                    InternalType = dtMemo; // see AdjustLongStrings

            // Names are compared lower-cased. Each test below rewinds the parser first, because
            // ToLexem only searches forward from the current position.
            string FieldName = SysUtils.LowerCase(AnsiToString(pField.Name.Data));
            if (D.ShowStatement)
            {
                D.Parser.ToBegin();
                // Example: a 'privilege' column reported with 20 characters in a SHOW PRIVILEGES
                // result is widened to 40.
                if (FieldName == "privilege" || FieldName == "context")
                    if (FieldLengthInChars < 30 && D.Parser.ToLexem(lxSHOW) != 0 && D.Parser.ToLexem(lxPRIVILEGES) != 0)
                        FieldLengthInChars = 40;

                D.Parser.ToBegin();
                // SHOW PROCESSLIST 'state' and 'command' columns are tripled, so a reported 16
                // becomes 48.
                if (FieldName == "state" || FieldName == "command")
                    if (D.Parser.ToLexem(lxSHOW) != 0 && D.Parser.ToLexem(lxPROCESSLIST) != 0)
                        FieldLengthInChars = FieldLengthInChars * 3;

                D.Parser.ToBegin();
                if (FieldName == "slave_io_state" && FieldLengthInChars < 80)
                    if (D.Parser.ToLexem(lxSLAVE) != 0 && D.Parser.ToLexem(lxSTATUS) != 0)
                        FieldLengthInChars = 80;

                D.Parser.ToBegin();
                if (FieldName == "slave_io_running" || FieldName == "slave_sql_running")
                    if (FieldLengthInChars < 3)
                        if (D.Parser.ToLexem(lxSLAVE) != 0 && D.Parser.ToLexem(lxSTATUS) != 0)
                            FieldLengthInChars = FieldLengthInChars * 3;

                D.Parser.ToBegin();
                if (FieldName == "last_error" || FieldName == "last_io_error" || FieldName == "last_sql_error")
                    if (FieldLengthInChars < 80)
                        if (D.Parser.ToLexem(lxSHOW) != 0 && D.Parser.ToLexem(lxSLAVE) != 0 && D.Parser.ToLexem(lxSTATUS) != 0)
                            FieldLengthInChars = 2048;

                // On 4.0 and all 5.x servers a 'create table' column in a SQL that contains CREATE
                // is given 65535 characters.
                if ((ServerPrimaryVer == 4 && ServerMinorVer == 0) || (ServerPrimaryVer == 5))
                {
                    D.Parser.ToBegin();
                    if (FieldName == "create table")
                        if (D.Parser.ToLexem(lxCREATE) != 0)
                            FieldLengthInChars = 65535;
                }

                if (ServerPrimaryVer == 5)
                {
                    D.Parser.ToBegin();
                    if (FieldName == "create procedure")
                        if (D.Parser.ToLexem(lxCREATE) != 0)
                            FieldLengthInChars = 65535;

                    if (ServerMinorVer == 0)
                    {
                        D.Parser.ToBegin();
                        if (D.Parser.ToLexem(lxVARIABLES) != 0)
                        {
                            // On 5.0 servers this applies to every column whenever VARIABLES
                            // appears in the SQL, not only to a named one: 1024 becomes 3073.
                            FieldLengthInChars = FieldLengthInChars * 3 + 1;
                        }
                    }

                    // For release numbers above 51 on a version 5 server, 'user' and 'host'
                    // columns get fixed lengths 16 and 60 whatever their reported size.
                    if (FCommand.FConnection.ServerReleaseVer > 51)
                    {
                        if (FieldName == "user")
                        {
                            FieldLengthInChars = 16;
                        }
                        else
                        {
                            if (FieldName == "host")
                                FieldLengthInChars = 60;
                        }
                    }
                }
            }

            // Applied even outside SHOW statements, because ExplainStatement4 is worked out
            // independently of ShowStatement.
            if (D.ExplainStatement4 && FieldName == "type")
                FieldLengthInChars = 65534;

            // Example: with LongStrings off, a 300-character dtString becomes dtMemo and is then
            // stored as a blob.
            if (!FLongStrings && FieldLengthInChars > 256)
            {
                if (InternalType == dtString)
                    InternalType = dtMemo;
                else
                    if (InternalType == dtWideString)
                        InternalType = dtWideMemo;
            }

            // Example: with FlatBuffers off a 40-character dtString becomes dtExtString, held in
            // the record by pointer; a length of 0 takes this path even with FlatBuffers on.
            if ((!FFlatBuffers && FieldLengthInChars >= 32) || FieldLengthInChars == 0)
            {
                switch (InternalType)
                {
                    case dtString:
                        InternalType = dtExtString;
                        break;
                    case dtBytes:
                    case dtVarBytes:
                        InternalType = dtExtVarBytes;
                        break;
                    case dtWideString:
                        InternalType = dtExtWideString;
                        break;
                }
            }

            Assert(Result);
            return Result;
        }

        /// <summary>
        /// Converts a reported byte length to characters. Only with Unicode on and a memo or wide
        /// string type is the length divided by 3; SHOW results and charset number 63 keep the byte
        /// length. Example: 765 bytes for a wide string gives 255 characters.
        /// </summary>
        private uint GetAdjustedLength(ref TInitFieldsData D, ushort InternalType, uint LengthInBytes, int CharsetNr)
        {
            uint Result;

            if (!UseUnicode)
                Result = LengthInBytes;
            else
                if (InternalType == dtMemo || InternalType == dtWideString || InternalType == dtExtWideString || InternalType == dtWideMemo)
                    if (D.ShowStatement || CharsetNr == 63)
                        Result = LengthInBytes;
                    else
                        Result = LengthInBytes / 3;
                else
                    Result = LengthInBytes;

            return Result;
        }

        /// <summary>
        /// Sets Size, the bytes a field takes in the record, plus Length and Scale where they
        /// apply. dtInt8 and dtBoolean take 2 bytes because the readers store them as 16-bit
        /// values. Inline strings add one byte for the terminator, wide strings take two bytes per
        /// character plus terminator, and VarBytes adds a 2-byte length prefix. External strings
        /// and bytes, blobs and memos store only a pointer.
        /// </summary>
        private static unsafe void InternalSetFieldLength(TFieldDesc Field, int LengthInChars, int Decimals)
        {
            switch (Field.DataType)
            {
                case dtBoolean:
                    Field.Size = 2;
                    break;
                case dtInt8:
                    Field.Size = 2;
                    break;
                case dtSmallint:
                case dtWord:
                    Field.Size = 2;
                    break;
                case dtInteger:
                case dtLongWord:
                    Field.Size = 4;
                    break;
                case dtInt64:
                    Field.Size = 8;
                    break;
                case dtFloat:
                    Field.Size = 8;
                    Field.Length = (ushort)LengthInChars;
                    Field.Scale = (ushort)Decimals;
                    break;
                case dtBCD:
                    Field.Size = (ushort)sizeof(Currency);
                    Field.Length = (ushort)LengthInChars;
                    Field.Scale = (ushort)Decimals;
                    break;
                case dtFMTBCD:
                    // FMTBCD needs at least 34 bytes, the 2 header bytes and 32 fraction bytes
                    // ReadFMTBCD writes; a length of 40 gives 41.
                    if (LengthInChars < 34)
                        Field.Size = 34;
                    else
                        Field.Size = (ushort)(LengthInChars + 1);
                    Field.Length = (ushort)LengthInChars;
                    Field.Scale = (ushort)Decimals;
                    break;
                case dtDate:
                case dtTime:
                case dtDateTime:
                    Field.Size = (ushort)sizeof(TDateTime);
                    Field.Length = (ushort)LengthInChars;
                    break;
                case dtString:
                case dtBytes:
                    Field.Length = (ushort)LengthInChars;
                    Field.Size = (ushort)(LengthInChars + 1);
                    break;
                case dtExtString:
                    Field.Length = (ushort)LengthInChars;
                    // Length 0 means the width is unknown; 65530 is used as the length while the
                    // record keeps only a pointer.
                    if (Field.Length == 0)
                        Field.Length = 65530;
                    Field.Size = (ushort)IntPtr.Size;
                    break;
                case dtWideString:
                    Field.Length = (ushort)LengthInChars;
                    // Example: 10 characters take (10 + 1) * 2 = 22 bytes including the 2-byte
                    // terminator.
                    Field.Size = (ushort)((Field.Length + 1) * 2);
                    break;
                case dtExtWideString:
                    Field.Length = (ushort)LengthInChars;
                    if (Field.Length == 0)
                        Field.Length = 65530;
                    Field.Size = (ushort)IntPtr.Size;
                    break;
                case dtBlob:
                case dtMemo:
                case dtWideMemo:
                    Field.Size = (ushort)IntPtr.Size;
                    break;
                case dtVarBytes:
                    Field.Length = (ushort)LengthInChars;
                    // Example: 8 bytes of data take 10 bytes, the first 2 holding the length that
                    // ReadVarBytes and ConvertFetchBlock write.
                    Field.Size = (ushort)(2 + Field.Length);
                    break;
                case dtExtVarBytes:
                    Field.Length = (ushort)LengthInChars;
                    Field.Size = (ushort)IntPtr.Size;
                    break;
                default:
                    Assert(false);
                    break;
            }
        }

        /// <summary>
        /// Fills table names and aliases from the SQL text. For SELECT ... FROM, or HANDLER when
        /// UseHandler is on, it walks the FROM list: each name is gathered up to a blank, an
        /// optional AS and alias follow, and a ',' continues the list. Schema prefixes are stripped
        /// for lookup but kept in TableNameFull. For SHOW COLUMNS or EXPLAIN the 'Type' column is
        /// widened to 256 and, without LongStrings, made a memo. Last, empty full names default to
        /// the table name.
        /// </summary>
        private void ParseTablesInfo(ref TInitFieldsData D)
        {
            D.Parser.ToBegin();
            bool IsHandler = FUseHandler && D.Parser.ToLexem(lxHANDLER) != 0;
            int i = -1;
            int Code;
            int DotPos;
            string TabName, Buf, TabAlias, TabFullName;
            string Name = null;
            TFieldDesc FieldDesc;
            ushort MaxFieldLength;
            bool Successed;

            if (IsHandler || D.Parser.ToLexem(lxSELECT) != 0)
            {
                if (IsHandler || D.Parser.ToLexem(lxFROM) != 0)
                {
                    while (true)
                    {
                        Code = D.Parser.GetNext(out Buf);
                        // Blanks before each table name are skipped.
                        if (Code == lcBlank)
                            continue;

                        Successed = true;
                        TabName = Buf;
                        if (!IsHandler)
                        {
                            while (true)
                            {
                                Code = D.Parser.GetNext(out Buf);
                                // A ',' or ';' glued to the name ends it and marks the entry as
                                // having no alias.
                                if (Buf != null && Buf.Length > 0)
                                    if (Buf[0] == ',' || Buf[0] == ';')
                                    {
                                        Successed = false;
                                        break;
                                    }

                                if (Code == 0 || Code == lcBlank)
                                    break;
                                TabName = TabName + Buf;
                            }
                        }

                        if (Successed && !IsHandler)
                        {
                            // An AS keyword is consumed together with the blank after it;
                            // otherwise the parser steps back so the same lexeme is tested as an
                            // alias.
                            if (D.Parser.GetNext(out TabAlias) == lxAS)
                                D.Parser.GetNext(out TabAlias);
                            else
                                D.Parser.Back();
                            // An identifier here is the alias; the lexeme read after it lands in
                            // Buf and is checked for ',' at the end of the loop.
                            if (D.Parser.GetNext(out TabAlias) == lcIdent)
                                D.Parser.GetNext(out Buf);
                            else
                            {
                                TabAlias = "";
                                D.Parser.Back();
                            }
                        }
                        else
                            TabAlias = "";

                        TabName = MyClassesUni.MySQLInfo.NormalizeName(TabName, false, true);

                        TabFullName = TabName;

                        // Example: "db.tbl" becomes "tbl" for lookup, and each further dot strips
                        // one more prefix.
                        while (true)
                        {
                            DotPos = TabName.IndexOf('.') + 1;
                            if (DotPos == 0)
                                break;
                            TabName = SubStr(TabName, DotPos + 1, 1000);
                        }

                        Assert(!string.IsNullOrEmpty(TabName), "TableName cannot be empty");

                        if (string.IsNullOrEmpty(TabAlias))
                        {
                            // Without an alias an existing entry loses any alias; an unknown table
                            // is added, as a view, only on servers of version 5 or later.
                            i = GetSQLObjectIndex(TabName);
                            if (i != -1)
                                FTablesInfo[i].TableAlias = "";
                            else
                            {
                                if (ServerPrimaryVer >= 5)
                                    i = AddSQLObjectIfNeed(TabName, true);
                            }
                        }
                        else
                        {
                            // With an alias the entry is keyed by the alias and its TableName set
                            // to the real table.
                            i = AddSQLObjectIfNeed(TabAlias, false);
                            FTablesInfo[i].TableName = MyClassesUni.MySQLInfo.NormalizeName(TabName, false, false);
                        }
                        if (i != -1)
                            FTablesInfo[i].TableNameFull = MyClassesUni.MySQLInfo.NormalizeName(TabFullName, false, false);

                        // Anything but ',' after an entry ends the list, so a join keyword or
                        // WHERE stops the scan.
                        if (string.CompareOrdinal(Buf, ",") != 0)
                            break;
                    }
                }
            }
            else
            {
                // Width given to the 'Type' column of SHOW COLUMNS and EXPLAIN results.
                MaxFieldLength = 256;
                D.Parser.ToBegin();
                Successed = D.Parser.ToLexem(lxSHOW) != 0 && D.Parser.ToLexem(lxCOLUMNS) != 0;
                if (!Successed)
                {
                    D.Parser.ToBegin();
                    Successed = D.Parser.ToLexem(lxEXPLAIN) != 0;
                }

                if (Successed)
                    Name = "Type";
                if (Successed)
                {
                    FieldDesc = Fields.FindField(Name);
                    if (FieldDesc != null)
                    {
                        FieldDesc.Length = MaxFieldLength;
                        if (!FLongStrings)
                            FieldDesc.DataType = dtMemo;
                    }
                }
            }

            for (i = 0; i <= FTablesInfo.Count - 1; i++)
            {
                if (string.IsNullOrEmpty(FTablesInfo[i].TableNameFull))
                    FTablesInfo[i].TableNameFull = FTablesInfo[i].TableName;
            }
        }

        /// <summary>
        /// Describes fields from FSQLResult unless a prepared command already has fields. Each
        /// column's type is converted and a TMySQLFieldDesc added with FieldNo counting from 1 and
        /// ActualFieldNo from 0; a descriptor that fails is freed before rethrowing. New table
        /// entries are batched between BeginUpdate and EndUpdate, then ParseTablesInfo adds what
        /// the SQL text reveals. FNulls is emptied so the next Fetch sizes it to the new field
        /// count.
        /// </summary>
        private void InitFieldsFromHandle(ref TInitFieldsData D)
        {
            TMySQLFieldDesc FieldDesc;
            int FieldCount, i;
            TMYSQL_FIELD pField;
            ushort InternalType = 0;
            bool Fixed = false;
            int FieldLengthInChars = 0;
            if (!FCommand.FPrepared || Fields.Count <= 0)
            {
                Assert(FCommand.FSQLResult != null);
                FieldCount = (int)FCommand.FConnection.FMySQLAPI.mysql_num_fields(FCommand.FSQLResult);
                Assert(FTablesInfo != null);
                FTablesInfo.BeginUpdate();
                try
                {
                    for (i = 0; i <= FieldCount - 1; i++)
                    {
                        pField = FCommand.FConnection.FMySQLAPI._mysql_fetch_field_direct(FCommand.FSQLResult, (uint)i, UseUnicode);
                        if (ConvertMySQLTypeToInternalFormat(ref D, pField, ref InternalType, ref Fixed, ref FieldLengthInChars))
                        {
                            FieldDesc = new TMySQLFieldDesc();
                            try
                            {
                                FieldDesc.FieldNo = (ushort)(i + 1);
                                FieldDesc.ActualFieldNo = (ushort)i;
                                FieldDesc.Fixed = Fixed;
                                InitFieldProperties(pField, InternalType, FieldLengthInChars, FieldDesc);
                                FFields.Add(FieldDesc);
                            }
                            catch (Exception E)
                            {
                                FieldDesc.Free();
                                throw;
                            }
                        }
                        else
                            Assert(false, "Unknown MySQL datatype");
                    }
                }
                finally
                {
                    FTablesInfo.EndUpdate();
                }

                ParseTablesInfo(ref D);
                FNulls = new byte[0];
            }
        }

        /// <summary>
        /// Copies names, flags and sizes of one column. Names are UTF-8 decoded when the connection
        /// uses Unicode. When there is no original table, or it equals the table name ignoring
        /// case, ActualName is the original column name; otherwise the query's name is kept. The
        /// table is registered, as a view when aliased, and linked to the field.
        /// </summary>
        private void InitFieldProperties(TMYSQL_FIELD pField, ushort InternalType, int LengthInChars, TMySQLFieldDesc Field)
        {
            bool IsNonAlias;
            int i;
            string FieldName, OrgFieldName, TableName, OrgTableName;
            if (UseUnicode)
            {
                FieldName = Borland.Delphi.Units.System.UTF8Decode(pField.Name);
                OrgFieldName = Borland.Delphi.Units.System.UTF8Decode(pField.OrgName);
                TableName = Borland.Delphi.Units.System.UTF8Decode(pField.Table);
                OrgTableName = Borland.Delphi.Units.System.UTF8Decode(pField.OrgTable);
            }
            else
            {
                FieldName = AnsiToString(pField.Name.Data);
                OrgFieldName = AnsiToString(pField.OrgName.Data);
                TableName = AnsiToString(pField.Table.Data);
                OrgTableName = AnsiToString(pField.OrgTable.Data);
            }

            Field.Name = FieldName;

            IsNonAlias = string.IsNullOrEmpty(AnsiToString(pField.OrgTable.Data))
                         || (string.CompareOrdinal(SysUtils.UpperCase(AnsiToString(pField.OrgTable.Data)), SysUtils.UpperCase(AnsiToString(pField.Table.Data))) == 0);

            if (IsNonAlias)
                Field.ActualName = OrgFieldName;
            else
                Field.ActualName = FieldName;

            if (!string.IsNullOrEmpty(TableName))
            {
                i = AddSQLObjectIfNeed(TableName, !IsNonAlias);
                if (!string.IsNullOrEmpty(OrgTableName))
                    FTablesInfo[i].TableName = MyClassesUni.MySQLInfo.NormalizeName(OrgTableName, false, false);
                FTablesInfo[i].TableAlias = MyClassesUni.MySQLInfo.NormalizeName(TableName, false, false);
                Field.TableInfo = TablesInfo[i];
            }

            // Blob and memo types get no Length; every other type takes the character length.
            if (InternalType < dtBlob || (InternalType > dtMemo && InternalType != dtWideMemo))
                Field.Length = (ushort)LengthInChars;

            Field.FMySQLType = pField._type;
            Field.FIsUnsigned = IncludeFlag(pField.Flags, UNSIGNED_FLAG);
            Field.SubDataType = 0;
            Field.DataType = InternalType;
            // Columns of type NULL, such as a bare NULL in the select list, are read-only.
            Field.ReadOnly = Field.FMySQLType == MYSQL_TYPE_NULL;
            Field.FIsAutoIncrement = IncludeFlag(pField.Flags, AUTO_INCREMENT_FLAG);
            // Auto-increment and TIMESTAMP columns are not marked required even when declared NOT
            // NULL.
            Field.Required = !Field.FIsAutoIncrement && pField._type != MYSQL_TYPE_TIMESTAMP && IncludeFlag(pField.Flags, NOT_NULL_FLAG);
            Field.FIsBinary = IncludeFlag(pField.Flags, BINARY_FLAG);
            Field.IsKey = IncludeFlag(pField.Flags, PRI_KEY_FLAG | UNIQUE_KEY_FLAG | MULTIPLE_KEY_FLAG | PART_KEY_FLAG);
            Field.FIsPrimaryKey = IncludeFlag(pField.Flags, PRI_KEY_FLAG);
            InternalSetFieldLength(Field, LengthInChars, (int)pField.Decimals);
        }

        /// <summary>
        /// Rewrites a SELECT so describing fields returns no rows. A SELECT that follows a SET in
        /// the text is left alone. An existing "LIMIT n" has n replaced by 0; otherwise "LIMIT 0"
        /// is inserted before PROCEDURE, FOR or LOCK, or before a ';' that follows SELECT, or
        /// appended. Example: "SELECT * FROM t" becomes "SELECT * FROM t LIMIT 0".
        /// </summary>
        private void InitMetadata(ref TInitFieldsData D)
        {
            D.Parser.ToBegin();
            if (D.Parser.ToLexem(lxSELECT) != 0)
            {
                int Code;
                int PosSelect = D.Parser.CurrPos();
                D.Parser.ToBegin();
                // Proceeds when there is no SET or the SET comes at or after the SELECT.
                if ((D.Parser.ToLexem(lxSET) == 0) || (D.Parser.CurrPos() >= PosSelect))
                {
                    D.Parser.ToBegin();
                    string Buf, Sql;
                    if (D.Parser.ToLexem(lxLIMIT) != 0)
                    {
                        // Only LIMIT, one blank and a number is rewritten: "SELECT a FROM t LIMIT
                        // 10" becomes "SELECT a FROM t LIMIT 0".
                        if (D.Parser.GetNext(out Buf) == lcBlank && D.Parser.GetNext(out Buf) == lcNumber)
                        {
                            Sql = SubStr(FCommand.SQL, 1, D.Parser.PrevPos()) + "0" + SubStr(FCommand.SQL, D.Parser.CurrPos() + 1, int.MaxValue);
                            FCommand.SQL = Sql;
                        }
                    }
                    else
                    {
                        D.Parser.ToBegin();
                        Code = D.Parser.ToLexem(lxPROCEDURE);
                        if (Code == 0)
                        {
                            D.Parser.ToBegin();
                            Code = D.Parser.ToLexem(lxFOR);
                            if (Code == 0)
                            {
                                D.Parser.ToBegin();
                                Code = D.Parser.ToLexem(lxLOCK);
                            }
                        }
                        if (Code != 0)
                        {
                            // Example: "SELECT a FROM t FOR UPDATE" becomes "SELECT a FROM t LIMIT
                            // 0 FOR UPDATE".
                            Sql = SubStr(FCommand.SQL, 1, D.Parser.PrevPos()) + "LIMIT 0 " + SubStr(FCommand.SQL, D.Parser.PrevPos() + 1, int.MaxValue);
                            FCommand.SQL = Sql;
                        }
                        else
                        {
                            D.Parser.ToBegin();
                            Code = D.Parser.ToLexem(lxSemicolon);
                            // Only a ';' after the SELECT counts; the clause goes before it, and
                            // without one it is appended.
                            if (PosSelect <= D.Parser.CurrPos())
                            {
                                if (Code != 0)
                                {
                                    Sql = SubStr(FCommand.SQL, 1, D.Parser.PrevPos()) + " LIMIT 0 " + SubStr(FCommand.SQL, D.Parser.PrevPos() + 1, int.MaxValue);
                                    FCommand.SQL = Sql;
                                }
                                else
                                    FCommand.SQL = FCommand.SQL + " LIMIT 0";
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One indicator byte per field, matching the layout GetNull and SetNull use.
        /// </summary>
        protected internal override ushort GetIndicatorSize()
        {
            return (ushort)(((ushort)(FieldCount)) * sizeof(byte));
        }

        /// <summary>
        /// Used for prepared binding and fetch-block handling: a dtFloat column of type DECIMAL or
        /// NEWDECIMAL on a server of version 5 or later is treated as dtBCD, while the field's own
        /// DataType stays dtFloat.
        /// </summary>
        protected internal ushort GetCorrectedDataType(TFieldDesc FieldDesc)
        {
            ushort Result = FieldDesc.DataType;
            Assert(FieldDesc is TMySQLFieldDesc);
            if (Result == dtFloat)
            {
                if (((FieldDesc as TMySQLFieldDesc).MySQLType == MYSQL_TYPE_DECIMAL) || ((FieldDesc as TMySQLFieldDesc).MySQLType == MYSQL_TYPE_NEWDECIMAL))
                {
                    if (ServerPrimaryVer >= 5)
                        Result = dtBCD;
                }
            }
            return Result;
        }

        /// <summary>
        /// Sets up one result binding. pBnd.buffer temporarily holds the field's offset in the
        /// fetch block, which AllocFetchBlock turns into an address once the block exists.
        /// Fetch-block types advance FFetchBlockSize by the space IncFetchBlockOffset reserves,
        /// minus the 4-byte length header for buffer_length; other types are later bound into the
        /// record itself by BindRecordField, with the sizes set below.
        /// </summary>
        private void InitBind(TFieldDesc FieldDesc, ref MYSQL_BIND pBnd)
        {
            pBnd.length = IntPtr.Zero;
            ushort DataType = GetCorrectedDataType(FieldDesc);
            pBnd.buffer_type = MySqlApiUni.ConvertInternalTypeMySQLFormat(DataType);
            pBnd.buffer = (IntPtr)FFetchBlockSize;
            if (MyClassesUni.IsNeedFetchBlock(DataType))
            {
                int OldSize = FFetchBlockSize;
                MyClassesUni.IncFetchBlockOffset(ref FFetchBlockSize, FieldDesc);
                pBnd.buffer_length = (uint)(FFetchBlockSize - OldSize - 4);
            }
            else
            {
                switch (DataType)
                {
                    case dtInt8:
                    case dtBoolean:
                        pBnd.buffer_length = 1;
                        break;
                    case dtSmallint:
                    case dtWord:
                        pBnd.buffer_length = 2;
                        break;
                    case dtInteger:
                    case dtLongWord:
                        pBnd.buffer_length = 4;
                        break;
                    case dtInt64:
                    case dtFloat:
                        pBnd.buffer_length = 8;
                        break;
                    case dtBCD:
                    case dtFMTBCD:
                        pBnd.buffer_length = FieldDesc.Length + 1u;
                        break;
                    case dtBytes:
                    case dtVarBytes:
                    case dtString:
                        pBnd.buffer_length = FieldDesc.Size;
                        break;
                    case dtExtString:
                        pBnd.buffer_length = FieldDesc.Length + 1u;
                        break;
                    case dtWideString:
                        // Wide strings arrive as UTF-8, so three times the record size is allowed
                        // for the bytes.
                        pBnd.buffer_length = FieldDesc.Size * 3u;
                        break;
                    case dtExtWideString:
                        pBnd.buffer_length = (FieldDesc.Length + 1u) * 3u;
                        break;
                    default:
                        Assert(false, SysUtils.Format("Invalid internal field type $%X (%d) for field %s", new object[] { DataType, DataType, FieldDesc.Name }));
                        break;
                }
            }
        }

        /// <summary>
        /// Decodes UTF-8 to little-endian UTF-16 in Dest from DestIdx, writing at most MaxDestBytes
        /// bytes, and returns the bytes written. A lead byte with bit 0x20 set reads two
        /// continuation bytes, any other high byte one. Decoding stops when the next unit would not
        /// fit. With AddNull a 2-byte terminator follows, overwriting the last unit if the buffer
        /// is full. Example: C3 A9 gives E9 00.
        /// </summary>
        private static uint Utf8ToUnicode(byte[] Dest, uint DestIdx, uint MaxDestBytes, byte[] Source, uint SourceIdx, uint SourceBytes, bool AddNull)
        {
            Assert(Source != null);
            Assert(Dest != null);
            int DestLength = Dest != null ? Dest.Length : 0;
            if ((int)(DestIdx + MaxDestBytes) > DestLength)
                Assert(false, "DestIdx = " + DestIdx.ToString() + ", MaxDestBytes = " + MaxDestBytes.ToString() + ", Length(Dest) = " + DestLength.ToString());

            uint Ch, i;
            uint Count = 0;
            byte Trail;
            i = SourceIdx;
            while (i < SourceIdx + SourceBytes)
            {
                Ch = Source[(int)i];
                i++;
                if ((Ch & 0x80) != 0)
                {
                    if (i >= SourceIdx + SourceBytes)
                        throw new Exception("incomplete multibyte char");
                    Ch &= 0x3F;
                    if ((Ch & 0x20) != 0)
                    {
                        Trail = Source[(int)i];
                        i++;
                        if ((Trail & 0xC0) != 0x80)
                            throw new Exception("malformed trail byte or out of range char");
                        if (i >= SourceIdx + SourceBytes)
                            throw new Exception("incomplete multibyte char");
                        Ch = (Ch << 6) | (uint)(Trail & 0x3F);
                    }
                    Trail = Source[(int)i];
                    i++;
                    if ((Trail & 0xC0) != 0x80 && Trail > 0x80)
                        throw new Exception("malformed trail byte");
                    Ch = (Ch << 6) | (uint)(Trail & 0x3F);
                }
                // Stops before writing a unit unless both of its bytes fit inside MaxDestBytes.
                if (Count + 1 >= MaxDestBytes)
                    break;
                Dest[(int)(Count + DestIdx)] = (byte)Ch;
                Dest[(int)(Count + DestIdx + 1)] = (byte)(Ch >> 8);
                Count += 2;
            }
            if (AddNull)
            {
                if (Count >= MaxDestBytes)
                    Count = MaxDestBytes - 2;
                Dest[(int)(DestIdx + Count)] = 0;
                Dest[(int)(DestIdx + Count + 1)] = 0;
                Count += 2;
            }
            return Count;
        }

        /// <summary>
        /// Decodes Len UTF-8 bytes into the shared wsBuff, grown to (Len + 1) * 2, and copies the
        /// null-terminated UTF-16 text into a new StringHeap buffer whose pointer the record
        /// stores.
        /// </summary>
        private IntPtr AllocUnicodeStr(ref TFetchData b, byte[] Source, uint Idx, uint Len)
        {
            int BufLen = ((int)Len + 1) * 2;
            if (BufLen > (b.wsBuff != null ? b.wsBuff.Length : 0))
                Array.Resize(ref b.wsBuff, BufLen);
            Len = Utf8ToUnicode(b.wsBuff, 0, (uint)BufLen, Source, Idx, Len, true);
            IntPtr Result = StringHeap.NewBuf((int)Len);
            Marshal.Copy(b.wsBuff, 0, Result, (int)Len);
            return Result;
        }

        /// <summary>
        /// Memo and wide memo blobs hold Unicode only when the connection uses Unicode; binary
        /// blobs never do.
        /// </summary>
        private TBlob CreateBlob(TFieldDesc Field)
        {
            bool IsUnicode = (Field.DataType == dtMemo || Field.DataType == dtWideMemo) && UseUnicode;
            TBlob Result = new TBlob(IsUnicode);
            Result.RollbackEnabled = true;
            return Result;
        }

        /// <summary>
        /// Keeps the largest TIMESTAMP value seen per table while rows are decoded; InternalClose
        /// resets it.
        /// </summary>
        private static void UpdateMaxTimestamp(TMySQLFieldDesc FieldDesc, TDateTime Value)
        {
            if (FieldDesc.MySQLType == MYSQL_TYPE_TIMESTAMP && FieldDesc.TableInfo != null && (FieldDesc.TableInfo as TMyTableInfo).FMaxTimestamp < Value)
                (FieldDesc.TableInfo as TMyTableInfo).FMaxTimestamp = Value;
        }

        /// <summary>
        /// Decodes one text or direct-protocol row into FFetchBuf at each Field.Offset, then copies
        /// RecordSize bytes to pData and appends the indicators. Fields that are not plain data
        /// fields are marked null. A null blob still gets an empty blob and a null external value a
        /// zero pointer, so each such slot holds something valid.
        /// </summary>
        private void FillRecord(ref TFetchData b, ref IntPtr pData, object row)
        {
            TFetchValueData e = new TFetchValueData();
            TDateTime DateValue = new TDateTime();
            bool Converted;
            e.row = row;
            // Lengths are loaded once per row, before any value, because every reader below uses
            // FValueBuffLen.
            if (Prepared)
                b.API._mysql_stmt_fetch_lengths(e.row, ref FValueBuffLen);
            else
                b.API._mysql_fetch_lengths(FCommand.FSQLResult, ref FValueBuffLen);

            for (e.FieldIdx = 0; e.FieldIdx <= FieldCount - 1; e.FieldIdx++)
            {
                e.Field = Fields[e.FieldIdx];
                if (e.Field.FieldDescKind != TFieldDescKind.fdkData)
                    FNulls[e.FieldIdx] = 1;
                else
                {
                    FNulls[e.FieldIdx] = (byte)(b.API._mysql_fetch_value_is_null(e.row, (uint)e.FieldIdx) ? 1 : 0);
                    Assert(e.Field is TMySQLFieldDesc);
                    e.FieldMySQLType = (e.Field as TMySQLFieldDesc).MySQLType;
                }
                e.ValueBuff = FFetchBuf;

                if (FNulls[e.FieldIdx] == 0)
                {
                    switch (e.Field.DataType)
                    {
                        case dtInt8:
                        case dtSmallint:
                        case dtInteger:
                        case dtWord:
                        case dtBoolean:
                        case dtInt64:
                        case dtLongWord:
                            // BIT columns are big-endian bytes in either protocol; prepared rows
                            // carry binary integers and text rows decimal digits.
                            if (e.FieldMySQLType == MYSQL_TYPE_BIT)
                                ReadBitValue(ref b, ref e);
                            else if (Prepared)
                                ReadIntegerPrep(ref b, ref e);
                            else
                                ReadIntegerFromStr(ref b, ref e);
                            break;
                        case dtFloat:
                            if (Prepared && (e.FieldMySQLType == MYSQL_TYPE_FLOAT || e.FieldMySQLType == MYSQL_TYPE_DOUBLE))
                                ReadFloatPrep(ref b, ref e);
                            else
                                ReadFloat(ref b, ref e);
                            break;
                        case dtBCD:
                            ReadBCD(ref e, ref b);
                            break;
                        case dtFMTBCD:
                            ReadFMTBCD(ref e, ref b);
                            break;
                        case dtDate:
                        case dtTime:
                        case dtDateTime:
                            // NEWDATE values are parsed from text even for prepared statements.
                            if (Prepared && e.FieldMySQLType != MYSQL_TYPE_NEWDATE)
                                Converted = DateTimeFromStrPrep(ref b, ref e, ref DateValue);
                            else
                                Converted = DateTimeFromStr(ref b, ref e, ref DateValue);
                            // A value that does not convert, such as an all-zero date, becomes
                            // null with NullForZeroDate, otherwise the fixed ZeroDate; a converted
                            // value of exactly 0 becomes null only with NullForZeroDelphiDate.
                            if (Converted)
                            {
                                if (NullForZeroDelphiDate && (double)DateValue == 0)
                                    FNulls[e.FieldIdx] = 1;
                                else
                                    PutInt64(ref e, BitConverter.DoubleToInt64Bits((double)DateValue));
                            }
                            else if (FNullForZeroDate)
                                FNulls[e.FieldIdx] = 1;
                            else
                                PutInt64(ref e, BitConverter.DoubleToInt64Bits((double)MyClassesUni.ZeroDate));
                            break;
                        case dtString:
                        case dtBytes:
                            ReadString(ref b, ref e);
                            break;
                        case dtExtString:
                            ReadExtString(ref b, ref e);
                            break;
                        case dtWideString:
                            ReadWideString(ref b, ref e);
                            break;
                        case dtExtWideString:
                            ReadExtWideString(ref b, ref e);
                            break;
                        case dtBlob:
                        case dtMemo:
                        case dtWideMemo:
                            ReadBlob(ref b, ref e);
                            break;
                        case dtVarBytes:
                            ReadVarBytes(ref b, ref e);
                            break;
                        case dtExtVarBytes:
                            ReadExtVarBytes(ref b, ref e);
                            break;
                        default:
                            Assert(false);
                            break;
                    }
                }
                else
                {
                    switch (e.Field.DataType)
                    {
                        case dtBlob:
                        case dtMemo:
                        case dtWideMemo:
                            TBlob Blob = CreateBlob(e.Field);
                            // The blob's GC handle is stored as a 32-bit value in the field's
                            // slot.
                            PutInt32(ref e, ((IntPtr)Blob.GCHandle).ToInt32());
                            break;
                        case dtExtString:
                        case dtExtVarBytes:
                        case dtExtWideString:
                            PutInt64(ref e, 0);
                            break;
                    }
                }
            }
            // The whole image is copied, including slots the current row did not write.
            Marshal.Copy(e.ValueBuff, 0, pData, RecordSize);
            SetNulls(pData);
        }

        /// <summary>
        /// The Put helpers write little-endian values at the current field's offset in the record
        /// image.
        /// </summary>
        private static void PutByte(ref TFetchValueData b, byte Value)
        {
            b.ValueBuff[b.Field.Offset] = Value;
        }

        private static void PutInt16(ref TFetchValueData b, short Value)
        {
            b.ValueBuff[b.Field.Offset] = (byte)Value;
            b.ValueBuff[b.Field.Offset + 1] = (byte)(Value >> 8);
        }

        private static void PutInt32(ref TFetchValueData b, int Value)
        {
            b.ValueBuff[b.Field.Offset] = (byte)Value;
            b.ValueBuff[b.Field.Offset + 1] = (byte)(Value >> 8);
            b.ValueBuff[b.Field.Offset + 2] = (byte)(Value >> 16);
            b.ValueBuff[b.Field.Offset + 3] = (byte)(Value >> 24);
        }

        private static void PutInt64(ref TFetchValueData b, long Value)
        {
            b.ValueBuff[b.Field.Offset] = (byte)Value;
            b.ValueBuff[b.Field.Offset + 1] = (byte)(Value >> 8);
            b.ValueBuff[b.Field.Offset + 2] = (byte)(Value >> 16);
            b.ValueBuff[b.Field.Offset + 3] = (byte)(Value >> 24);
            b.ValueBuff[b.Field.Offset + 4] = (byte)(Value >> 32);
            b.ValueBuff[b.Field.Offset + 5] = (byte)(Value >> 40);
            b.ValueBuff[b.Field.Offset + 6] = (byte)(Value >> 48);
            b.ValueBuff[b.Field.Offset + 7] = (byte)(Value >> 56);
        }

        /// <summary>
        /// Caps a non-Unicode value at the field's declared Length so it cannot overrun the inline
        /// slot; with Unicode the byte length is kept because Length counts characters. Example:
        /// Length 10 and 14 bytes gives 10.
        /// </summary>
        private int GetValueLength(ref TFetchValueData b)
        {
            int Result = FValueBuffLen[b.FieldIdx];
            if (Result > b.Field.Length && b.Field.Length > 0 && !UseUnicode)
                Result = b.Field.Length;
            return Result;
        }

        /// <summary>
        /// Parses a date or time from text digits at fixed positions. TIMESTAMP fields use their
        /// display length to choose the layout, from YY at 2 to "YYYY-MM-DD hh:mm:ss" at 19, and
        /// two-digit years go through ParseYear. Returns false when the parts do not form a valid
        /// date, as with an all-zero value.
        /// </summary>
        private bool DateTimeFromStr(ref TFetchData b, ref TFetchValueData e, ref TDateTime Res)
        {
            TValueData f = new TValueData();
            bool Result = true;
            int Len = FValueBuffLen[e.FieldIdx];
            int i;
            TDateTime TimePart;
            f.ValueArr = b.API._mysql_fetch_value_arr(e.row, (uint)e.FieldIdx, out f.ValueArrOff, Len);
            switch ((e.Field as TMySQLFieldDesc).MySQLType)
            {
                case MYSQL_TYPE_TIMESTAMP:
                    switch (e.Field.Length)
                    {
                        case 2:
                            Result = SysUtils.TryEncodeDate((ushort)ParseYear(ref f), 1, 1, out Res);
                            break;
                        case 4:
                            Result = SysUtils.TryEncodeDate((ushort)ParseYear(ref f), (ushort)ParseDigits(ref f, 2, 2), 1, out Res);
                            break;
                        case 6:
                            Result = SysUtils.TryEncodeDate((ushort)ParseYear(ref f), (ushort)ParseDigits(ref f, 2, 2), (ushort)ParseDigits(ref f, 4, 2), out Res);
                            break;
                        case 8:
                            Result = SysUtils.TryEncodeDate((ushort)ParseDigits(ref f, 0, 4), (ushort)ParseDigits(ref f, 4, 2), (ushort)ParseDigits(ref f, 6, 2), out Res);
                            break;
                        case 10:
                            Result = DateUtils.TryEncodeDateTime((ushort)ParseYear(ref f), (ushort)ParseDigits(ref f, 2, 2), (ushort)ParseDigits(ref f, 4, 2),
                                (ushort)ParseDigits(ref f, 6, 2), (ushort)ParseDigits(ref f, 8, 2), 0, 0, out Res);
                            break;
                        case 12:
                            Result = DateUtils.TryEncodeDateTime((ushort)ParseYear(ref f), (ushort)ParseDigits(ref f, 2, 2), (ushort)ParseDigits(ref f, 4, 2),
                                (ushort)ParseDigits(ref f, 6, 2), (ushort)ParseDigits(ref f, 8, 2), (ushort)ParseDigits(ref f, 10, 2), 0, out Res);
                            break;
                        case 14:
                            Result = DateUtils.TryEncodeDateTime((ushort)ParseDigits(ref f, 0, 4), (ushort)ParseDigits(ref f, 4, 2), (ushort)ParseDigits(ref f, 6, 2),
                                (ushort)ParseDigits(ref f, 8, 2), (ushort)ParseDigits(ref f, 10, 2), (ushort)ParseDigits(ref f, 12, 2), 0, out Res);
                            break;
                        case 19:
                            Result = DateUtils.TryEncodeDateTime((ushort)ParseDigits(ref f, 0, 4), (ushort)ParseDigits(ref f, 5, 2), (ushort)ParseDigits(ref f, 8, 2),
                                (ushort)ParseDigits(ref f, 11, 2), (ushort)ParseDigits(ref f, 14, 2), (ushort)ParseDigits(ref f, 17, 2), 0, out Res);
                            break;
                        default:
                            Assert(false, "Invalid FIELD_TYPE_TIMESTAMP Field.Length (" + SysUtils.IntToStr(e.Field.Length) + ")");
                            break;
                    }
                    UpdateMaxTimestamp(e.Field as TMySQLFieldDesc, Res);
                    break;
                case MYSQL_TYPE_DATE:
                case MYSQL_TYPE_NEWDATE:
                    Result = SysUtils.TryEncodeDate((ushort)ParseDigits(ref f, 0, 4), (ushort)ParseDigits(ref f, 5, 2), (ushort)ParseDigits(ref f, 8, 2), out Res);
                    break;
                case MYSQL_TYPE_TIME:
                    i = 0;
                    // TIME text is an optionally signed hour count followed by :mm:ss; a database
                    // error is raised when no ':' appears within the first 4 characters. Example:
                    // "-12:30:00" gives -(12 / 24) - (30 * 60) / 86400 = -0.520833.
                    while (f.ValueArr[i + f.ValueArrOff] != ':')
                    {
                        if (i >= 4)
                        {
                            AnsiString Str = b.API._mysql_fetch_value_str(e.row, (uint)e.FieldIdx);
                            Db.DatabaseErrorFmt("Wrong time format. Field %s, value %s", new object[] { e.Field.Name, Str }, null);
                        }
                        i++;
                    }
                    Res = (TDateTime)((ParseDigits(ref f, i + 1, 2) * 60 + ParseDigits(ref f, i + 4, 2)) / 86400d);
                    if (f.ValueArr[f.ValueArrOff] == '-')
                        Res = (TDateTime)(-ParseDigits(ref f, 1, i - 1) / 24d) - Res;
                    else
                        Res = (TDateTime)(ParseDigits(ref f, 0, i) / 24d) + Res;
                    break;
                case MYSQL_TYPE_DATETIME:
                    Result = SysUtils.TryEncodeDate((ushort)ParseDigits(ref f, 0, 4), (ushort)ParseDigits(ref f, 5, 2), (ushort)ParseDigits(ref f, 8, 2), out Res);
                    if (Result)
                    {
                        Result = SysUtils.TryEncodeTime((ushort)ParseDigits(ref f, 11, 2), (ushort)ParseDigits(ref f, 14, 2), (ushort)ParseDigits(ref f, 17, 2), 0, out TimePart);
                        // For dates before the TDateTime base the value is negative, so the time
                        // part is subtracted to lie in the same day.
                        if (Res >= (TDateTime)0)
                            Res = Res + TimePart;
                        else
                            Res = Res - TimePart;
                    }
                    break;
            }
            return Result;
        }

        /// <summary>
        /// Reads Len ASCII digits starting Off bytes into the slice, without validating them.
        /// Example: "1234" at offset 0 with length 4 gives 1234.
        /// </summary>
        private static int ParseDigits(ref TValueData b, int Off, int Len)
        {
            int Result = 0;
            for (int i = b.ValueArrOff + Off; i <= b.ValueArrOff + Off + Len - 1; i++)
                Result = Result * 10 + (b.ValueArr[i] - '0');
            return Result;
        }

        /// <summary>
        /// Two-digit years 70 to 99 become 1970 to 1999 and 00 to 69 become 2000 to 2069; "69"
        /// gives 2069.
        /// </summary>
        private static int ParseYear(ref TValueData b)
        {
            int Result = ParseDigits(ref b, 0, 2);
            if (Result >= 70)
                Result += 1900;
            else
                Result += 2000;
            return Result;
        }

        /// <summary>
        /// Decodes the binary date and time values of prepared statements. TIME: bytes 1 to 4 are
        /// days and 5 to 7 hour, minute and second, with microseconds in bytes 8 to 11 when Len is
        /// 12; byte 0 is not read. Dates: a 2-byte year, month and day, then hour, minute and
        /// second at Len 7 and microseconds at Len 11. Example: 250000 microseconds become 250 ms.
        /// Length 0 returns false for dates; a zero time gives 1 with NullForZeroDate, else
        /// ZeroDate.
        /// </summary>
        private bool DateTimeFromStrPrep(ref TFetchData b, ref TFetchValueData e, ref TDateTime Res)
        {
            bool Result = true;
            int Len = FValueBuffLen[e.FieldIdx];
            int Off;
            byte[] Arr = b.API._mysql_fetch_value_arr(e.row, (uint)e.FieldIdx, out Off, Len);
            switch (e.FieldMySQLType)
            {
                case MYSQL_TYPE_TIME:
                    if (Len == 0)
                    {
                        if (FNullForZeroDate)
                            Res = (TDateTime)1;
                        else
                            Res = (TDateTime)(double)MyClassesUni.ZeroDate;
                        Result = true;
                    }
                    else
                    {
                        if (Len != 12 && Len != 8)
                            Assert(false, "Error DateTimeFromStrPrep function Len = " + SysUtils.IntToStr(Len));
                        ushort Days = (ushort)BitConverter.ToInt32(Arr, Off + 1);
                        ushort Hour = Arr[Off + 5];
                        ushort Minute = Arr[Off + 6];
                        ushort Second = Arr[Off + 7];
                        ushort MSecond;
                        if (Len == 12)
                            MSecond = (ushort)(BitConverter.ToInt32(Arr, Off + 8) / 1000);
                        else
                            MSecond = 0;
                        Result = SysUtils.TryEncodeTime(Hour, Minute, Second, MSecond, out Res);
                        if (Result)
                            Res = Res + (double)Days;
                    }
                    break;
                case MYSQL_TYPE_TIMESTAMP:
                case MYSQL_TYPE_DATE:
                case MYSQL_TYPE_DATETIME:
                    switch (Len)
                    {
                        case 4:
                            Result = SysUtils.TryEncodeDate((ushort)BitConverter.ToInt16(Arr, Off), Arr[Off + 2], Arr[Off + 3], out Res);
                            break;
                        case 7:
                            Result = DateUtils.TryEncodeDateTime((ushort)BitConverter.ToInt16(Arr, Off), Arr[Off + 2], Arr[Off + 3],
                                Arr[Off + 4], Arr[Off + 5], Arr[Off + 6], 0, out Res);
                            break;
                        case 11:
                            Result = DateUtils.TryEncodeDateTime((ushort)BitConverter.ToInt16(Arr, Off), Arr[Off + 2], Arr[Off + 3],
                                Arr[Off + 4], Arr[Off + 5], Arr[Off + 6], (ushort)(BitConverter.ToInt32(Arr, Off + 7) / 1000), out Res);
                            break;
                        case 0:
                            Result = false;
                            break;
                        default:
                            Assert(false, "FIELD_TYPE_DATETIME Len = " + SysUtils.IntToStr(Len));
                            break;
                    }
                    UpdateMaxTimestamp(e.Field as TMySQLFieldDesc, Res);
                    break;
            }
            return Result;
        }

        /// <summary>
        /// BIT values are big-endian. A boolean looks only at the last byte and stores -1 or 0 in
        /// 16 bits; other types accumulate every byte into 64 bits, so bytes 01 02 give 258.
        /// </summary>
        private void ReadBitValue(ref TFetchData b, ref TFetchValueData e)
        {
            int Len = FValueBuffLen[e.FieldIdx];
            int Off;
            byte[] Arr = b.API._mysql_fetch_value_arr(e.row, (uint)e.FieldIdx, out Off, Len);
            if (e.Field.DataType == dtBoolean)
            {
                bool Value = Arr[Off + Len - 1] != 0;
                PutInt16(ref e, (short)(Value ? -1 : 0));
            }
            else
            {
                long Value = 0;
                for (int i = 0; i <= Len - 1; i++)
                    Value = (Value << 8) + Arr[Off + i];
                PutInt64(ref e, Value);
            }
        }

        /// <summary>
        /// Stores a text integer in the width given by Field.Size. 4-byte dtLongWord uses the
        /// 64-bit parser so values above 2147483647 keep their bits: "4294967295" is stored as FF
        /// FF FF FF. Booleans are stored as -1 or 0.
        /// </summary>
        private void ReadIntegerFromStr(ref TFetchData b, ref TFetchValueData e)
        {
            TValueData f = new TValueData();
            f.Len = FValueBuffLen[e.FieldIdx];
            f.ValueArr = b.API._mysql_fetch_value_arr(e.row, (uint)e.FieldIdx, out f.ValueArrOff, f.Len);
            switch (e.Field.DataType)
            {
                case dtInt8:
                case dtSmallint:
                case dtInteger:
                case dtInt64:
                    switch (e.Field.Size)
                    {
                        case 4:
                            PutInt32(ref e, IntFromStr(ref e, ref f));
                            break;
                        case 2:
                            PutInt16(ref e, (short)IntFromStr(ref e, ref f));
                            break;
                        case 1:
                            PutByte(ref e, (byte)IntFromStr(ref e, ref f));
                            break;
                        case 8:
                            PutInt64(ref e, Int64FromStr(ref f));
                            break;
                    }
                    break;
                case dtBoolean:
                    PutInt16(ref e, (short)(IntFromStr(ref e, ref f) != 0 ? -1 : 0));
                    break;
                case dtWord:
                case dtLongWord:
                    switch (e.Field.Size)
                    {
                        case 4:
                            if (e.Field.DataType == dtLongWord)
                                PutInt32(ref e, (int)Int64FromStr(ref f));
                            else
                                PutInt32(ref e, IntFromStr(ref e, ref f));
                            break;
                        case 2:
                            ushort Value = (ushort)IntFromStr(ref e, ref f);
                            PutInt16(ref e, (short)Value);
                            break;
                        case 1:
                            PutByte(ref e, (byte)IntFromStr(ref e, ref f));
                            break;
                        case 8:
                            PutInt64(ref e, Int64FromStr(ref f));
                            break;
                    }
                    break;
                default:
                    Assert(false);
                    break;
            }
        }

        /// <summary>
        /// For prepared or BIT values the bytes are little-endian binary chosen by length;
        /// otherwise they are ASCII digits with an optional leading '-' and no other checks.
        /// Example: "-42" gives -42.
        /// </summary>
        private int IntFromStr(ref TFetchValueData b, ref TValueData e)
        {
            int EndPos = e.ValueArrOff + e.Len;
            int Result = 0;
            if (Prepared || b.FieldMySQLType == MYSQL_TYPE_BIT)
            {
                switch (e.Len)
                {
                    case 1:
                        Result = e.ValueArr[e.ValueArrOff];
                        break;
                    case 2:
                        Result = BitConverter.ToInt16(e.ValueArr, e.ValueArrOff);
                        break;
                    case 4:
                        Result = BitConverter.ToInt32(e.ValueArr, e.ValueArrOff);
                        break;
                    case 8:
                        Result = (int)BitConverter.ToInt64(e.ValueArr, e.ValueArrOff);
                        break;
                    default:
                        Assert(false);
                        break;
                }
                return Result;
            }

            bool Negative = e.ValueArr[e.ValueArrOff] == '-';
            int i = Negative ? e.ValueArrOff + 1 : e.ValueArrOff;
            while (i != EndPos)
            {
                Result = Result * 10 + (e.ValueArr[i] - '0');
                i++;
            }
            if (Negative)
                Result = -Result;
            return Result;
        }

        /// <summary>
        /// Same as IntFromStr but accumulates in 64 bits, and the binary path depends only on
        /// Prepared.
        /// </summary>
        private long Int64FromStr(ref TValueData b)
        {
            int EndPos = b.ValueArrOff + b.Len;
            long Result = 0;
            if (Prepared)
            {
                switch (b.Len)
                {
                    case 1:
                        Result = b.ValueArr[b.ValueArrOff];
                        break;
                    case 2:
                        Result = BitConverter.ToInt16(b.ValueArr, b.ValueArrOff);
                        break;
                    case 4:
                        Result = BitConverter.ToInt32(b.ValueArr, b.ValueArrOff);
                        break;
                    case 8:
                        Result = BitConverter.ToInt64(b.ValueArr, b.ValueArrOff);
                        break;
                    default:
                        Assert(false);
                        break;
                }
                return Result;
            }

            bool Negative = b.ValueArr[b.ValueArrOff] == '-';
            int i = Negative ? b.ValueArrOff + 1 : b.ValueArrOff;
            while (i != EndPos)
            {
                Result = Result * 10 + (b.ValueArr[i] - '0');
                i++;
            }
            if (Negative)
                Result = -Result;
            return Result;
        }

        /// <summary>
        /// Prepared integers arrive in their binary width. Signed types are sign-extended through
        /// Int64FromBin and unsigned ones zero-extended through UInt32FromBin, except 8-byte
        /// fields. Example: a single byte FF is -1 for dtInt8 but 255 for dtWord.
        /// </summary>
        private void ReadIntegerPrep(ref TFetchData b, ref TFetchValueData e)
        {
            TValueData f = new TValueData();
            f.Len = FValueBuffLen[e.FieldIdx];
            f.ValueArr = b.API._mysql_fetch_value_arr(e.row, (uint)e.FieldIdx, out f.ValueArrOff, f.Len);
            switch (e.Field.DataType)
            {
                case dtInt8:
                case dtSmallint:
                case dtInteger:
                case dtInt64:
                    switch (e.Field.Size)
                    {
                        case 4:
                            PutInt32(ref e, (int)Int64FromBin(ref f));
                            break;
                        case 2:
                            PutInt16(ref e, (short)Int64FromBin(ref f));
                            break;
                        case 1:
                            PutByte(ref e, (byte)Int64FromBin(ref f));
                            break;
                        case 8:
                            PutInt64(ref e, Int64FromBin(ref f));
                            break;
                    }
                    break;
                case dtBoolean:
                    PutInt16(ref e, (short)(Int64FromBin(ref f) != 0 ? -1 : 0));
                    break;
                case dtWord:
                case dtLongWord:
                    switch (e.Field.Size)
                    {
                        case 4:
                            PutInt32(ref e, (int)UInt32FromBin(ref f));
                            break;
                        case 2:
                            PutInt16(ref e, (short)UInt32FromBin(ref f));
                            break;
                        case 1:
                            PutByte(ref e, (byte)UInt32FromBin(ref f));
                            break;
                        case 8:
                            PutInt64(ref e, Int64FromBin(ref f));
                            break;
                    }
                    break;
                default:
                    Assert(false);
                    break;
            }
        }

        /// <summary>
        /// Sign-extends 1, 2, 4 or 8 little-endian bytes; any other length fails the assertion.
        /// </summary>
        private static long Int64FromBin(ref TValueData b)
        {
            long Result = 0;
            switch (b.Len)
            {
                case 1:
                    Result = (sbyte)b.ValueArr[b.ValueArrOff];
                    break;
                case 2:
                    Result = BitConverter.ToInt16(b.ValueArr, b.ValueArrOff);
                    break;
                case 4:
                    Result = BitConverter.ToInt32(b.ValueArr, b.ValueArrOff);
                    break;
                case 8:
                    Result = BitConverter.ToInt64(b.ValueArr, b.ValueArrOff);
                    break;
                default:
                    Assert(false);
                    break;
            }
            return Result;
        }

        /// <summary>
        /// Zero-extends 1, 2 or 4 little-endian bytes; 8-byte values go through Int64FromBin
        /// instead.
        /// </summary>
        private static uint UInt32FromBin(ref TValueData b)
        {
            uint Result = 0;
            switch (b.Len)
            {
                case 1:
                    Result = b.ValueArr[b.ValueArrOff];
                    break;
                case 2:
                    Result = (ushort)BitConverter.ToInt16(b.ValueArr, b.ValueArrOff);
                    break;
                case 4:
                    Result = (uint)BitConverter.ToInt32(b.ValueArr, b.ValueArrOff);
                    break;
                default:
                    Assert(false);
                    break;
            }
            return Result;
        }

        /// <summary>
        /// Prepared FLOAT and DOUBLE values are copied from binary. Text is parsed without culture
        /// rules: up to 18 characters accumulate exactly in High, the next up to 18 in Low, and
        /// characters past 36 are not scanned. The decimal point position and an optional exponent
        /// scale the result. Example: "12.5" gives High 125, DotPos 2, HighEnd 3, so 125 * 10^-1 =
        /// 12.5.
        /// </summary>
        private void ReadFloat(ref TFetchData b, ref TFetchValueData e)
        {
            int Len = FValueBuffLen[e.FieldIdx];
            int Off;
            byte[] Arr = b.API._mysql_fetch_value_arr(e.row, (uint)e.FieldIdx, out Off, Len);
            double Value;

            if (Prepared && (e.FieldMySQLType == MYSQL_TYPE_FLOAT || e.FieldMySQLType == MYSQL_TYPE_DOUBLE))
            {
                switch (Len)
                {
                    case 4:
                        Value = BitConverter.ToSingle(Arr, Off);
                        PutInt64(ref e, BitConverter.DoubleToInt64Bits(Value));
                        break;
                    case 8:
                        PutInt64(ref e, BitConverter.ToInt64(Arr, Off));
                        break;
                    default:
                        Assert(false, "Float Len = " + SysUtils.IntToStr(Len));
                        break;
                }
                return;
            }

            int Start = Off;
            int HighEnd, LowEnd, DigitsLen;
            if (Len > 18)
            {
                HighEnd = Start + 18 - 1;
                if (Len > 36)
                    DigitsLen = 36;
                else
                    DigitsLen = Len;
                LowEnd = Start + DigitsLen - 1;
            }
            else
            {
                HighEnd = Start + Len - 1;
                LowEnd = HighEnd;
                DigitsLen = Len;
            }

            bool Negative;
            if (Arr[Start] == '-')
            {
                Negative = true;
                Start++;
            }
            else
            {
                Negative = false;
                if (Arr[Start] == '+')
                    Start++;
            }

            int DotPos = LowEnd;
            int Exponent;
            byte c;
            long High = 0;
            // The first '.' moves DotPos off LowEnd; any later '.' or other non-digit except an
            // exponent marker raises EConvertError.
            for (int i = Start; i <= HighEnd; i++)
            {
                c = Arr[i];
                if (c < '0' || c > '9')
                {
                    if (DotPos == LowEnd && c == '.')
                    {
                        DotPos = i;
                        continue;
                    }
                    if (c == 'e' || c == 'E')
                    {
                        // Example: "1.5e3" gives High 15 with one digit after the point, so 15 *
                        // 10^(3 - 1) = 1500.
                        Exponent = ParseExponent(Arr, i + 1, Off + Len - i - 1);
                        if (DotPos == LowEnd)
                            Value = (double)High * VclMath.IntPower(10d, Exponent);
                        else
                            Value = (double)High * VclMath.IntPower(10d, Exponent - (i - DotPos - 1));
                        if (Negative)
                            Value = -Value;
                        PutInt64(ref e, BitConverter.DoubleToInt64Bits(Value));
                        return;
                    }
                    throw new EConvertError(SysUtils.Format(SysConst.SInvalidFloat, new object[] { Encoding.Default.GetString(Arr, Start, DigitsLen) }));
                }
                High = High * 10 + c - '0';
            }

            long Low = 0;
            for (int i = HighEnd + 1; i <= LowEnd; i++)
            {
                c = Arr[i];
                if (c < '0' || c > '9')
                {
                    if (DotPos == LowEnd && c == '.')
                    {
                        DotPos = i;
                        continue;
                    }
                    if (c == 'e' || c == 'E')
                    {
                        Exponent = ParseExponent(Arr, i + 1, Off + Len - i - 1);
                        int LowDigits = i - HighEnd - 1;
                        if (DotPos > HighEnd && DotPos != LowEnd)
                            LowDigits--;
                        if (DotPos == LowEnd)
                            Value = (double)High * VclMath.IntPower(10d, Exponent + LowDigits) + (double)Low * VclMath.IntPower(10d, Exponent);
                        else
                            Value = (double)High * VclMath.IntPower(10d, Exponent - (i - DotPos - 1) + LowDigits) + (double)Low * VclMath.IntPower(10d, Exponent - (i - DotPos - 1));
                        if (Negative)
                            Value = -Value;
                        PutInt64(ref e, BitConverter.DoubleToInt64Bits(Value));
                        return;
                    }
                    throw new EConvertError(SysUtils.Format(SysConst.SInvalidFloat, new object[] { Encoding.Default.GetString(Arr, Start, DigitsLen) }));
                }
                Low = Low * 10 + c - '0';
            }

            // When the text is longer than 18 characters, High is shifted by the digit count of
            // Low before the point's scale is applied; otherwise only the point position scales
            // High.
            if (LowEnd != HighEnd)
            {
                if (Low == 0)
                {
                    if (DotPos <= HighEnd)
                        Value = (double)High * VclMath.IntPower(10d, DotPos - Start - (HighEnd - Start));
                    else if (DotPos == LowEnd)
                        Value = (double)High * VclMath.IntPower(10d, LowEnd - HighEnd);
                    else
                        Value = (double)High * VclMath.IntPower(10d, DotPos - HighEnd - 1);
                }
                else
                    Value = ((double)High * VclMath.IntPower(10d, LowEnd - HighEnd) + (double)Low) * VclMath.IntPower(10d, -(LowEnd - DotPos));
            }
            else
                Value = (double)High * VclMath.IntPower(10d, DotPos - HighEnd);

            if (Negative)
                Value = -Value;
            PutInt64(ref e, BitConverter.DoubleToInt64Bits(Value));
        }

        /// <summary>
        /// Reads an optional sign and decimal digits; Count is the number of bytes from Off to the
        /// end of the value. Example: "-2" gives -2.
        /// </summary>
        private static int ParseExponent(byte[] Buffer, int Off, int Count)
        {
            int EndPos = Off + Count;
            bool Negative;
            if (Buffer[Off] == '-')
            {
                Negative = true;
                Off++;
            }
            else
            {
                Negative = false;
                if (Buffer[Off] == '+')
                    Off++;
            }
            int Result = 0;
            for (int i = Off; i <= EndPos - 1; i++)
            {
                if (Buffer[Off] < '0' || Buffer[Off] > '9')
                    throw new EConvertError(SysUtils.Format(SysConst.SInvalidInteger, new object[] { Encoding.Default.GetString(Buffer, Off, Count) }));
                Result = Result * 10 + Buffer[i] - '0';
            }
            if (Negative)
                Result = -Result;
            return Result;
        }

        /// <summary>
        /// A 4-byte FLOAT is widened to double; an 8-byte DOUBLE's bits are copied unchanged.
        /// </summary>
        private void ReadFloatPrep(ref TFetchData b, ref TFetchValueData e)
        {
            int Len = FValueBuffLen[e.FieldIdx];
            double Value;
            int Off;
            byte[] Arr = b.API._mysql_fetch_value_arr(e.row, (uint)e.FieldIdx, out Off, Len);
            Assert(Prepared);
            switch (Len)
            {
                case 4:
                    Value = BitConverter.ToSingle(Arr, Off);
                    PutInt64(ref e, BitConverter.DoubleToInt64Bits(Value));
                    break;
                case 8:
                    PutInt64(ref e, BitConverter.ToInt64(Arr, Off));
                    break;
                default:
                    Assert(false, "Float Len = " + SysUtils.IntToStr(Len));
                    break;
            }
        }

        /// <summary>
        /// DECIMAL text is parsed as a double, after fixing the separator when needed, and stored
        /// as a Currency-style integer scaled by 10000; the checked cast throws on overflow.
        /// Example: "12.3456" stores 123456.
        /// </summary>
        private static void ReadBCD(ref TFetchValueData b, ref TFetchData e)
        {
            double Value;
            if (e.CorrectDecimalSeparator)
            {
                AnsiString Str = e.API._mysql_fetch_value_str(b.row, (uint)b.FieldIdx);
                StringBuilder Builder = new StringBuilder(AnsiToString(Str.Data));
                Builder.Replace(".", SysUtils.DecimalSeparator);
                Value = SysUtils.StrToFloat(Builder.ToString());
            }
            else
                Value = SysUtils.StrToFloat(AnsiToString(e.API._mysql_fetch_value_str(b.row, (uint)b.FieldIdx).Data));
            PutInt64(ref b, checked((long)System.Math.Round(Value * 10000d)));
        }

        /// <summary>
        /// Parses DECIMAL text into a TBcd normalized to the field's precision, at most 60, and its
        /// scale, then writes one precision byte, one sign and places byte and 32 fraction bytes
        /// into the 34 bytes InternalSetFieldLength reserved.
        /// </summary>
        private static void ReadFMTBCD(ref TFetchValueData b, ref TFetchData e)
        {
            TBcd Bcd = new TBcd();
            Bcd.__Initialize__();
            TBcd NormalizedBcd = new TBcd();
            NormalizedBcd.__Initialize__();
            if (e.CorrectDecimalSeparator)
            {
                AnsiString Str = e.API._mysql_fetch_value_str(b.row, (uint)b.FieldIdx);
                StringBuilder Builder = new StringBuilder(AnsiToString(Str.Data));
                Builder.Replace(".", SysUtils.DecimalSeparator);
                Bcd = FMTBcd.StrToBcd(Builder.ToString());
            }
            else
                Bcd = FMTBcd.StrToBcd(AnsiToString(e.API._mysql_fetch_value_str(b.row, (uint)b.FieldIdx).Data));

            int Precision = b.Field.Length;
            if (Precision >= 61)
                Precision = 60;
            FMTBcd.NormalizeBcd(Bcd, ref NormalizedBcd, (ushort)Precision, b.Field.Scale);
            int Offset = b.Field.Offset;
            b.ValueBuff[Offset] = NormalizedBcd.Precision;
            b.ValueBuff[Offset + 1] = NormalizedBcd.SignSpecialPlaces;
            for (int i = 0; i < 32; i++)
                b.ValueBuff[Offset + i + 2] = NormalizedBcd.get_Fraction(i);
        }

        /// <summary>
        /// Copies the value into the inline slot, capped by GetValueLength. Binary fields other
        /// than dtString and dtExtString are copied as raw bytes; everything else goes through the
        /// string copy.
        /// </summary>
        private void ReadString(ref TFetchData b, ref TFetchValueData e)
        {
            int Len = GetValueLength(ref e);
            if ((e.Field as TMySQLFieldDesc).IsBinary && e.Field.DataType != dtString && e.Field.DataType != dtExtString)
                b.API._mysql_fetch_value_to_buff(e.row, (uint)e.FieldIdx, e.ValueBuff, e.Field.Offset, Len);
            else
                b.API._mysql_fetch_value_to_str(e.row, (uint)e.FieldIdx, e.ValueBuff, e.Field.Offset, Len);
        }

        /// <summary>
        /// Stores a pointer to a new StringHeap buffer of Len + 1 bytes holding the value and a
        /// terminating 0; a null field stores a zero pointer.
        /// </summary>
        private void ReadExtString(ref TFetchData b, ref TFetchValueData e)
        {
            if ((e.Field as TMySQLFieldDesc).IsBinary)
                Assert(e.Field.DataType == dtString || e.Field.DataType == dtExtString);

            if (FNulls[e.Field.FieldNo - 1] != 0)
                PutInt64(ref e, 0);
            else
            {
                int Len = FValueBuffLen[e.FieldIdx];
                IntPtr Buf = StringHeap.NewBuf(Len + 1);
                b.API._mysql_fetch_value_to_buff(e.row, (uint)e.FieldIdx, Buf, Len);
                Marshal.WriteByte(Buf, Len, 0);
                PutInt64(ref e, Buf.ToInt64());
            }
        }

        /// <summary>
        /// UTF-8 bytes are staged in UTF8Buff, grown to Len + 1, and decoded into the inline slot,
        /// limited to Field.Size bytes including the 2-byte terminator; an empty value leaves only
        /// the terminator.
        /// </summary>
        private void ReadWideString(ref TFetchData b, ref TFetchValueData e)
        {
            int Len = GetValueLength(ref e);
            if (Len + 1 > (b.UTF8Buff != null ? b.UTF8Buff.Length : 0))
                Array.Resize(ref b.UTF8Buff, Len + 1);
            if (Len > 0)
            {
                if ((e.Field as TMySQLFieldDesc).IsBinary && e.Field.DataType != dtString && e.Field.DataType != dtExtString)
                    b.API._mysql_fetch_value_to_buff(e.row, (uint)e.FieldIdx, b.UTF8Buff, 0, Len);
                else
                    b.API._mysql_fetch_value_to_str(e.row, (uint)e.FieldIdx, b.UTF8Buff, 0, Len);
            }
            Utf8ToUnicode(e.ValueBuff, (uint)e.Field.Offset, e.Field.Size, b.UTF8Buff, 0, (uint)Len, true);
        }

        /// <summary>
        /// Like ReadWideString, but the UTF-16 text goes into a StringHeap buffer through
        /// AllocUnicodeStr and the record keeps its pointer; a null field stores 0.
        /// </summary>
        private void ReadExtWideString(ref TFetchData b, ref TFetchValueData e)
        {
            if ((e.Field as TMySQLFieldDesc).IsBinary)
            {
                ushort DataType = e.Field.DataType;
                if (DataType != dtString && DataType != dtExtString && DataType != dtWideString && DataType != dtExtWideString)
                    Assert(false, "Field.DataType = " + SysUtils.IntToStr(e.Field.DataType) + "\r\n" + "Field.Name = " + e.Field.Name);
            }

            if (FNulls[e.Field.FieldNo - 1] != 0)
                PutInt64(ref e, 0);
            else
            {
                int Len = FValueBuffLen[e.FieldIdx];
                if (Len + 1 > (b.UTF8Buff != null ? b.UTF8Buff.Length : 0))
                    Array.Resize(ref b.UTF8Buff, Len + 1);
                if (Len > 0)
                    b.API._mysql_fetch_value_to_buff(e.row, (uint)e.FieldIdx, b.UTF8Buff, 0, Len);
                IntPtr Buf = AllocUnicodeStr(ref b, b.UTF8Buff, 0, (uint)Len);
                PutInt64(ref e, Buf.ToInt64());
            }
        }

        /// <summary>
        /// Fills a new blob with the whole value. Non-Unicode blobs copy straight from the
        /// library's value pointer; Unicode memos are decoded from UTF-8 into wsBuff, pinned only
        /// while the blob copies it. Rollback is turned off for the write and back on afterwards
        /// when the value is non-empty. The blob's handle goes into the record.
        /// </summary>
        private void ReadBlob(ref TFetchData b, ref TFetchValueData e)
        {
            TBlob Blob = CreateBlob(e.Field);
            Blob.RollbackEnabled = false;
            int Len = FValueBuffLen[e.FieldIdx];
            int Off;
            byte[] Arr = b.API._mysql_fetch_value_arr(e.row, (uint)e.FieldIdx, out Off, Len);
            if (Len > 0)
            {
                IntPtr Ptr;
                if (!Blob.IsUnicode)
                {
                    if (Prepared)
                        Ptr = b.API._mysql_stmt_fetch_value_ptr(FCommand.Fstmt, (uint)e.FieldIdx);
                    else
                        Ptr = b.API._mysql_fetch_value_ptr(FCommand.FSQLResult, e.row, (uint)e.FieldIdx);
                    Blob.Write(0, (uint)Len, Ptr);
                }
                else
                {
                    int BufLen = (Len + 1) * 2;
                    if (BufLen > (b.wsBuff != null ? b.wsBuff.Length : 0))
                        Array.Resize(ref b.wsBuff, BufLen);
                    Len = (int)Utf8ToUnicode(b.wsBuff, 0, (uint)BufLen, Arr, (uint)Off, (uint)Len, false);
                    GCHandle Handle = GCHandle.Alloc(b.wsBuff, GCHandleType.Pinned);
                    try
                    {
                        Ptr = Marshal.UnsafeAddrOfPinnedArrayElement(b.wsBuff, 0);
                        Blob.Write(0, (uint)Len, Ptr);
                    }
                    finally
                    {
                        Handle.Free();
                    }
                }
                Blob.RollbackEnabled = true;
            }
            PutInt32(ref e, ((IntPtr)Blob.GCHandle).ToInt32());
        }

        /// <summary>
        /// Data goes after a 2-byte prefix that then receives the length; 5 bytes are stored as 05
        /// 00 followed by the data.
        /// </summary>
        private void ReadVarBytes(ref TFetchData b, ref TFetchValueData e)
        {
            int Len = GetValueLength(ref e);
            b.API._mysql_fetch_value_to_buff(e.row, (uint)e.FieldIdx, e.ValueBuff, e.Field.Offset + 2, Len);
            PutInt16(ref e, (short)Len);
        }

        /// <summary>
        /// Same layout as ReadVarBytes in a StringHeap buffer of Len + 2 bytes whose pointer the
        /// record stores; a null field stores 0.
        /// </summary>
        private void ReadExtVarBytes(ref TFetchData b, ref TFetchValueData e)
        {
            if (FNulls[e.Field.FieldNo - 1] != 0)
                PutInt64(ref e, 0);
            else
            {
                int Len = FValueBuffLen[e.FieldIdx];
                IntPtr Buf = StringHeap.NewBuf(Len + 2);
                b.API._mysql_fetch_value_to_buff(e.row, (uint)e.FieldIdx, IntPtr.Add(Buf, 2), Len);
                PutInt64(ref e, Buf.ToInt64());
                Marshal.WriteInt16(Buf, (short)Len);
            }
        }

        /// <summary>
        /// Reads the next row of a text result. At the end the connection is checked for an error
        /// raised while streaming, then the result is finished and the next one read ahead.
        /// Otherwise a record buffer is obtained in the current block, filled and counted.
        /// </summary>
        private bool FetchRow(ref TFetchData b, ref IntPtr pData)
        {
            object Row = b.API._mysql_fetch_row(FCommand.FSQLResult);
            bool Result = Row != null;
            if (!Result)
            {
                Check();
                FreeResult(true, true);
            }
            else
            {
                pData = GetRecordBuf(ref b, pData);
                FillRecord(ref b, ref pData, Row);
                b.RowsObtained++;
            }
            return Result;
        }

        /// <summary>
        /// Binds every field into the new record buffer, indicators and fixed-width values
        /// directly, variable data through the fetch block, then fetches. Bindings are renewed per
        /// row because the buffer address changes. Status 100 ends the rows: fetching is marked at
        /// EOF, the result finished, and pData reset to zero when this call started without one.
        /// Status 101 skips CheckStmt; other statuses are checked before ConvertFetchBlock fills
        /// the record.
        /// </summary>
        private bool FetchPreparedRow(ref TFetchData b, ref IntPtr pData)
        {
            int Status = 0;
            bool Result = false;
            IntPtr OldData = pData;
            try
            {
                pData = GetRecordBuf(ref b, pData);
                for (int i = 0; i <= FFields.Count - 1; i++)
                    BindRecordField(pData, FFields[i], ref FFetchBnd[i]);
                FCommand.FConnection.CheckStmt(FCommand.Fstmt, FCommand.FConnection.FMySQLAPI._mysql_stmt_bind_result(FCommand.Fstmt, FFetchBnd), Component);
                Status = b.API.mysql_stmt_fetch(FCommand.Fstmt);
                Result = Status != 100;
            }
            finally
            {
                if (!Result && OldData == IntPtr.Zero)
                    pData = IntPtr.Zero;
            }
            if (!Result)
            {
                FFetchState = TMySQLFetchState.fsEof;
                FreeResult(false, true);
            }
            else
            {
                if (Status != 101)
                    FCommand.CheckStmt(Status);
                ConvertFetchBlock(ref b, ref pData);
                b.RowsObtained++;
            }
            return Result;
        }

        /// <summary>
        /// is_null points at the field's indicator byte, DataSize + FieldNo - 1, so the library
        /// writes nulls straight into the record. Fixed-width types are bound into the field's slot
        /// too; fetch-block types keep the buffer and length AllocFetchBlock gave them.
        /// </summary>
        private void BindRecordField(IntPtr pData, TFieldDesc FieldDesc, ref MYSQL_BIND pBnd)
        {
            Assert(pData != IntPtr.Zero);
            pBnd.is_null = IntPtr.Add(pData, DataSize + (FieldDesc.FieldNo - 1));
            if (!MyClassesUni.IsNeedFetchBlock(GetCorrectedDataType(FieldDesc)))
            {
                pBnd.buffer = IntPtr.Add(pData, FieldDesc.Offset);
                pBnd.length = IntPtr.Zero;
            }
        }

        /// <summary>
        /// After a prepared fetch, moves each fetch-block value into the record, advancing
        /// BlockOffset with the same IncFetchBlockOffset steps, in the same field order, as
        /// InitBind used, so the offsets stay aligned. Values fetched into the record directly only
        /// need widening: dtInt8 is sign-extended to 16 bits and dtBoolean turned into -1 or 0.
        /// </summary>
        private void ConvertFetchBlock(ref TFetchData b, ref IntPtr pData)
        {
            TFetchBlockData e = new TFetchBlockData();
            byte[] WideBuf = null;
            int BlockOffset = 0;
            uint Len;
            ushort DataType;
            IntPtr Ptr;
            TDateTime DateValue;
            for (int i = 0; i <= FieldCount - 1; i++)
            {
                e.Field = Fields[i];
                e.pValue = IntPtr.Add(pData, e.Field.Offset);
                DataType = e.Field.DataType;
                if (MyClassesUni.IsNeedFetchBlock(GetCorrectedDataType(e.Field)))
                {
                    e.pFetchBlockLen = IntPtr.Add(FFetchBlock, BlockOffset);
                    e.pFetchBlockValue = IntPtr.Add(e.pFetchBlockLen, 4);
                    switch (DataType)
                    {
                        case dtWideString:
                            if (GetNull((ushort)(i + 1), pData))
                                Marshal.WriteIntPtr(e.pValue, IntPtr.Zero);
                            else
                            {
                                Len = (uint)Marshal.ReadInt32(e.pFetchBlockLen);
                                // The scratch buffer gets room for the field's characters plus
                                // terminator, but decoding stops at Field.Size bytes.
                                Array.Resize(ref WideBuf, (e.Field.Length + 1) * 2);
                                Len = Utf8ToUnicode(WideBuf, 0, e.Field.Size, FFetchBlockArr, (uint)(BlockOffset + 4), Len, true);
                                Marshal.Copy(WideBuf, 0, e.pValue, (int)Len);
                            }
                            break;
                        case dtExtString:
                        case dtExtWideString:
                            if (GetNull((ushort)(i + 1), pData))
                                Marshal.WriteIntPtr(e.pValue, IntPtr.Zero);
                            else if (DataType == dtExtString)
                                Marshal.WriteIntPtr(e.pValue, StringHeap.AllocStr(e.pFetchBlockValue, TrimFixedChar, -1));
                            else
                            {
                                Len = (uint)Marshal.ReadInt32(e.pFetchBlockLen);
                                Ptr = AllocUnicodeStr(ref b, FFetchBlockArr, (uint)(BlockOffset + 4), Len);
                                Marshal.WriteIntPtr(e.pValue, Ptr);
                            }
                            break;
                        case dtVarBytes:
                            if (GetNull((ushort)(i + 1), pData))
                                Marshal.WriteInt16(e.pValue, 0);
                            else
                            {
                                Len = (uint)Marshal.ReadInt32(e.pFetchBlockLen);
                                MemUtils.CopyBuffer(e.pFetchBlockValue, IntPtr.Add(e.pValue, 2), Len);
                                Marshal.WriteInt16(e.pValue, (short)Len);
                            }
                            break;
                        case dtExtVarBytes:
                            if (GetNull((ushort)(i + 1), pData))
                                Marshal.WriteIntPtr(e.pValue, IntPtr.Zero);
                            else
                            {
                                Len = (uint)Marshal.ReadInt32(e.pFetchBlockLen);
                                Ptr = StringHeap.NewBuf((int)(Len + 2));
                                MemUtils.CopyBuffer(e.pFetchBlockValue, IntPtr.Add(Ptr, 2), Len);
                                Marshal.WriteInt16(Ptr, (short)Len);
                                Marshal.WriteIntPtr(e.pValue, Ptr);
                            }
                            break;
                        case dtBlob:
                        case dtMemo:
                        case dtWideMemo:
                            TBlob Blob = CreateBlob(e.Field);
                            if (!GetNull((ushort)(i + 1), pData))
                            {
                                Len = (uint)Marshal.ReadInt32(e.pFetchBlockLen);
                                if (Len > 0)
                                {
                                    uint TotalLen = Len;
                                    uint Written = 0;
                                    uint Piece;
                                    Blob.RollbackEnabled = false;
                                    Ptr = e.pFetchBlockValue;
                                    // Long values arrive in pieces: each step takes at most
                                    // DefaultPieceSize bytes from the block and asks
                                    // mysql_stmt_fetch_column for the rest at offset Written.
                                    // Unicode memos are gathered whole in UTF8Buff and decoded
                                    // once at the end. Example: 150 KB with a 64 KB piece size
                                    // takes three steps.
                                    do
                                    {
                                        if (Blob.IsUnicode)
                                            if ((int)Len > (b.UTF8Buff != null ? b.UTF8Buff.Length : 0))
                                                Array.Resize(ref b.UTF8Buff, (int)Len);
                                        if (Len > (uint)MemData.DefaultPieceSize)
                                            Piece = (uint)MemData.DefaultPieceSize;
                                        else
                                            Piece = Len;
                                        if (Blob.IsUnicode)
                                            Marshal.Copy(Ptr, b.UTF8Buff, (int)Written, (int)Piece);
                                        else
                                            Blob.Write(Written, Piece, Ptr);
                                        Written += Piece;
                                        Len -= Piece;
                                        if (Len > 0)
                                            b.API._mysql_stmt_fetch_column(FCommand.Fstmt, ref FFetchBnd, (uint)i, Written);
                                    }
                                    while (Len > 0);

                                    if (Blob.IsUnicode)
                                    {
                                        Len = TotalLen;
                                        int BufLen = ((int)Len + 1) * 2;
                                        if (BufLen > (b.wsBuff != null ? b.wsBuff.Length : 0))
                                            Array.Resize(ref b.wsBuff, BufLen);
                                        Len = Utf8ToUnicode(b.wsBuff, 0, (uint)BufLen, b.UTF8Buff, 0, Len, false);
                                        GCHandle Handle = GCHandle.Alloc(b.wsBuff, GCHandleType.Pinned);
                                        try
                                        {
                                            Ptr = Marshal.UnsafeAddrOfPinnedArrayElement(b.wsBuff, 0);
                                            Blob.Write(0, Len, Ptr);
                                        }
                                        finally
                                        {
                                            Handle.Free();
                                        }
                                    }
                                    Blob.RollbackEnabled = true;
                                }
                            }
                            Marshal.WriteInt32(e.pValue, ((IntPtr)Blob.GCHandle).ToInt32());
                            break;
                        case dtDate:
                        case dtTime:
                        case dtDateTime:
                            if (!GetNull((ushort)(i + 1), pData))
                            {
                                MYSQL_TIME Time = (MYSQL_TIME)Marshal.PtrToStructure(e.pFetchBlockValue, typeof(MYSQL_TIME));
                                // NONE and ERROR, and DATETIME values that fail to encode, become
                                // a zero date through SetZeroDate; TIME uses hour, minute, second
                                // and second_part / 1000 as milliseconds.
                                switch (Time.time_type)
                                {
                                    case MYSQL_TIMESTAMP_NONE:
                                    case MYSQL_TIMESTAMP_ERROR:
                                        SetZeroDate(pData, i);
                                        break;
                                    case MYSQL_TIMESTAMP_DATE:
                                        DateValue = SysUtils.EncodeDate((ushort)Time.year, (ushort)Time.month, (ushort)Time.day);
                                        if (NullForZeroDelphiDate && (double)DateValue == 0)
                                            SetNull((ushort)(i + 1), pData, true);
                                        else
                                            Marshal.WriteInt64(e.pValue, BitConverter.DoubleToInt64Bits((double)DateValue));
                                        break;
                                    case MYSQL_TIMESTAMP_DATETIME:
                                        if (DateUtils.TryEncodeDateTime((ushort)Time.year, (ushort)Time.month, (ushort)Time.day, (ushort)Time.hour, (ushort)Time.minute, (ushort)Time.second, (ushort)(Time.second_part / 1000), out DateValue))
                                        {
                                            if (NullForZeroDelphiDate && (double)DateValue == 0)
                                                SetNull((ushort)(i + 1), pData, true);
                                            else
                                                Marshal.WriteInt64(e.pValue, BitConverter.DoubleToInt64Bits((double)DateValue));
                                        }
                                        else
                                            SetZeroDate(pData, i);
                                        break;
                                    case MYSQL_TIMESTAMP_TIME:
                                        DateValue = SysUtils.EncodeTime((ushort)Time.hour, (ushort)Time.minute, (ushort)Time.second, (ushort)(Time.second_part / 1000));
                                        Marshal.WriteInt64(e.pValue, BitConverter.DoubleToInt64Bits((double)DateValue));
                                        break;
                                }
                            }
                            break;
                        case dtFloat:
                        case dtBCD:
                            if (!GetNull((ushort)(i + 1), pData))
                                ReadFloatFromBlock(ref b, ref e, DataType);
                            break;
                        case dtFMTBCD:
                            if (!GetNull((ushort)(i + 1), pData))
                                ReadFMTBCDFromBlock(ref b, ref e);
                            break;
                        default:
                            Assert(false);
                            break;
                    }
                    MyClassesUni.IncFetchBlockOffset(ref BlockOffset, e.Field);
                    Assert(BlockOffset <= FFetchBlockSize);
                }
                else if (DataType == dtInt8)
                {
                    // The library wrote one signed byte; it is widened into the 16-bit slot dtInt8
                    // takes.
                    short Value = (sbyte)Marshal.ReadByte(e.pValue);
                    Marshal.WriteInt16(e.pValue, Value);
                }
                else if (DataType == dtBoolean)
                {
                    short Value = Marshal.ReadByte(e.pValue);
                    Marshal.WriteInt16(e.pValue, (short)(Value != 0 ? -1 : 0));
                }
            }
        }

        /// <summary>
        /// Applies the zero-date rule: null with NullForZeroDate, otherwise ZeroDate written into
        /// the field's slot.
        /// </summary>
        private void SetZeroDate(IntPtr pData, int FieldIdx)
        {
            if (FNullForZeroDate)
                SetNull((ushort)(FieldIdx + 1), pData, true);
            else
                Marshal.WriteInt64(IntPtr.Add(pData, Fields[FieldIdx].Offset), BitConverter.DoubleToInt64Bits((double)MyClassesUni.ZeroDate));
        }

        /// <summary>
        /// Numeric text from the fetch block is parsed with the separator fix; dtFloat stores the
        /// double's bits and dtBCD the value times 10000, rounded, so 1.25 becomes 12500.
        /// </summary>
        private static void ReadFloatFromBlock(ref TFetchData b, ref TFetchBlockData e, ushort DataType)
        {
            int Len = Marshal.ReadInt32(e.pFetchBlockLen);
            double Value;
            byte[] Buf = new byte[Len < 0 ? 0 : Len];
            Marshal.Copy(e.pFetchBlockValue, Buf, 0, Len);
            string Str = Encoding.Default.GetString(Buf);
            if (b.CorrectDecimalSeparator)
            {
                StringBuilder Builder = new StringBuilder(Str);
                Builder.Replace(".", SysUtils.DecimalSeparator);
                Value = SysUtils.StrToFloat(Builder.ToString());
            }
            else
                Value = SysUtils.StrToFloat(Str);

            switch (DataType)
            {
                case dtFloat:
                    Marshal.WriteInt64(e.pValue, BitConverter.DoubleToInt64Bits(Value));
                    break;
                case dtBCD:
                    Marshal.WriteInt64(e.pValue, checked((long)System.Math.Round(Value * 10000d)));
                    break;
                default:
                    Assert(false);
                    break;
            }
        }

        /// <summary>
        /// Same parsing and layout as ReadFMTBCD, but precision is the field length without the 60
        /// cap and the bytes are written through the record pointer.
        /// </summary>
        private static void ReadFMTBCDFromBlock(ref TFetchData b, ref TFetchBlockData e)
        {
            TBcd Bcd = new TBcd();
            Bcd.__Initialize__();
            TBcd NormalizedBcd = new TBcd();
            NormalizedBcd.__Initialize__();
            int Len = Marshal.ReadInt32(e.pFetchBlockLen);
            byte[] Buf = new byte[Len < 0 ? 0 : Len];
            Marshal.Copy(e.pFetchBlockValue, Buf, 0, Len);
            string Str = Encoding.Default.GetString(Buf);
            if (b.CorrectDecimalSeparator)
            {
                StringBuilder Builder = new StringBuilder(Str);
                Builder.Replace(".", SysUtils.DecimalSeparator);
                Bcd = FMTBcd.StrToBcd(Builder.ToString());
            }
            else
                Bcd = FMTBcd.StrToBcd(Str);

            FMTBcd.NormalizeBcd(Bcd, ref NormalizedBcd, e.Field.Length, e.Field.Scale);
            Marshal.WriteByte(e.pValue, 0, NormalizedBcd.Precision);
            Marshal.WriteByte(e.pValue, 1, NormalizedBcd.SignSpecialPlaces);
            for (int i = 0; i < 32; i++)
                Marshal.WriteByte(e.pValue, i + 2, NormalizedBcd.get_Fraction(i));
        }

        /// <summary>
        /// For the managed direct API: bind, fetch a row object and decode it with FillRecord as
        /// for text rows. Here both 100 and 101 end the rows.
        /// </summary>
        private bool FetchDirectRow(ref TFetchData b, ref IntPtr pData)
        {
            FCommand.FConnection.CheckStmt(FCommand.Fstmt, FCommand.FConnection.FMySQLAPI._mysql_stmt_bind_result(FCommand.Fstmt, FFetchBnd), Component);
            object Row;
            int Status = b.API._mysql_stmt_fetch(FCommand.Fstmt, out Row);
            bool Result = Status != 100 && Status != 101;
            if (!Result)
            {
                FFetchState = TMySQLFetchState.fsEof;
                FreeResult(false, true);
            }
            else
            {
                FCommand.CheckStmt(Status);
                pData = GetRecordBuf(ref b, pData);
                FillRecord(ref b, ref pData, Row);
                b.RowsObtained++;
            }
            return Result;
        }

        /// <summary>
        /// After the first record of a stored procedure call, copies output values back to the
        /// parameters. Output and input/output parameters come from the field named '@' plus the
        /// parameter name, the result parameter from the first field. Large-data parameters are
        /// filled from blob, external string, external bytes or external wide string fields, into
        /// the parameter's blob when its type is a blob or memo; other field types raise. Last, the
        /// command is flagged as having parameters to read and its ReadParams callback runs.
        /// </summary>
        private void ReadOutParams()
        {
            IntPtr RecBuf = IntPtr.Zero;
            object Value = null;
            byte[] Bytes;
            AllocRecBuf(ref RecBuf);
            try
            {
                // The first fetched record is copied into a temporary buffer that the finally
                // block frees.
                BlockMan.GetRecord(FirstItem, RecBuf);
                for (int i = 0; i <= FCommand.Params.Count - 1; i++)
                {
                    TParamDesc Param = FCommand.Params[i];
                    TFieldDesc Field;
                    IntPtr Ptr;
                    ushort ParamType;
                    TParamDirection Direction = Param.GetParamType();
                    if (!MyClassesUni.IsLargeDataTypeUsed(Param))
                    {
                        if (Direction == TParamDirection.pdOutput || Direction == TParamDirection.pdInputOutput)
                        {
                            Field = FindField("@" + Param.GetName());
                            if (Field != null && !MyClassesUni.IsLargeDataTypeUsed(Param))
                            {
                                GetFieldAsVariant(Field.FieldNo, RecBuf, ref Value);
                                Param.Value = Value;
                            }
                        }
                        else if (Direction == TParamDirection.pdResult)
                        {
                            GetFieldAsVariant(1, RecBuf, ref Value);
                            Param.Value = Value;
                        }
                    }
                    else if (Direction == TParamDirection.pdOutput || Direction == TParamDirection.pdInputOutput || Direction == TParamDirection.pdResult)
                    {
                        if (Param.GetParamType() == TParamDirection.pdResult)
                            Field = Fields[0];
                        else
                            Field = FindField("@" + Param.GetName());

                        switch (Field.DataType)
                        {
                            case dtBlob:
                            case dtMemo:
                            case dtWideMemo:
                                TSharedObject Obj = GetObject(Field.FieldNo, RecBuf);
                                (Param.GetObject() as TBlob).Assign(Obj as TBlob);
                                break;
                            case dtExtString:
                                Ptr = Marshal.ReadIntPtr(RecBuf, Field.Offset);
                                ParamType = Param.GetDataType();
                                if (ParamType == dtBlob || ParamType == dtMemo || ParamType == dtWideMemo)
                                {
                                    (Param.GetObject() as TBlob).Clear();
                                    TBlob ParamBlob = Param.GetObject() as TBlob;
                                    AnsiString Str = new AnsiString();
                                    Str.Data = Encoding.Default.GetBytes(Marshal.PtrToStringAnsi(Ptr));
                                    ParamBlob.AsAnsiString = Str;
                                }
                                else
                                    Param.Value = Marshal.PtrToStringAnsi(Ptr);
                                break;
                            case dtExtVarBytes:
                                Ptr = Marshal.ReadIntPtr(RecBuf, Field.Offset);
                                ParamType = Param.GetDataType();
                                if (ParamType == dtBlob || ParamType == dtMemo || ParamType == dtWideMemo)
                                {
                                    (Param.GetObject() as TBlob).Clear();
                                    (Param.GetObject() as TBlob).Write(0, (ushort)Marshal.ReadInt16(Ptr), IntPtr.Add(Ptr, 2));
                                }
                                else
                                {
                                    // The 2-byte prefix holds the data length, so 03 00 means
                                    // three data bytes follow.
                                    Bytes = new byte[(ushort)Marshal.ReadInt16(Ptr)];
                                    Marshal.Copy(IntPtr.Add(Ptr, 2), Bytes, 0, Bytes.Length);
                                    Param.Value = Bytes;
                                }
                                break;
                            case dtExtWideString:
                                Ptr = Marshal.ReadIntPtr(RecBuf, Field.Offset);
                                ParamType = Param.GetDataType();
                                if (ParamType == dtBlob || ParamType == dtMemo || ParamType == dtWideMemo)
                                {
                                    (Param.GetObject() as TBlob).Clear();
                                    (Param.GetObject() as TBlob).AsWideString = Marshal.PtrToStringUni(Ptr);
                                }
                                else
                                    Param.Value = Marshal.PtrToStringUni(Ptr);
                                break;
                            default:
                                throw new Exception(DAConsts.SDataTypeNotSupported);
                        }
                    }
                }
            }
            finally
            {
                FreeRecBuf(RecBuf);
            }
            FCommand.FCanReadParams = true;
            FCommand.FIsSelectParams = true;
            if (FCommand.ReadParams != null)
                FCommand.ReadParams();
        }

        /// <summary>
        /// Prepares per-fetch storage. Text and direct rows only need FFetchBuf of RecordSize
        /// bytes. For prepared statements it zeroes one binding per field, lets InitBind work out
        /// the block layout, allocates and pins the block, and turns each stored offset into
        /// addresses: the length at the offset and the data 4 bytes after it. Example: a field at
        /// offset 0 gets its length at block + 0 and its data at block + 4.
        /// </summary>
        protected internal unsafe void AllocFetchBlock()
        {
            FFetchState = TMySQLFetchState.fsMiddle;
            if (!Prepared || FCommand.FConnection.FMySQLAPI == MySqlApiDirectUni.MyAPIDirect)
                Array.Resize(ref FFetchBuf, RecordSize);
            else
            {
                int FieldCount = FFields.Count;
                if (FieldCount != 0)
                {
                    Array.Resize(ref FFetchBnd, FieldCount);
                    MemUtils.FillChar(Marshal.UnsafeAddrOfPinnedArrayElement(FFetchBnd, 0), FieldCount * sizeof(MYSQL_BIND), 0);
                    FFetchBlockSize = 0;
                    for (int i = 0; i <= FieldCount - 1; i++)
                        InitBind(FFields[i], ref FFetchBnd[i]);
                    Array.Resize(ref FFetchBlockArr, FFetchBlockSize);
                    FFetchBlockGC = GCHandle.Alloc(FFetchBlockArr, GCHandleType.Pinned);
                    FFetchBlock = Marshal.UnsafeAddrOfPinnedArrayElement(FFetchBlockArr, 0);
                    for (int i = 0; i <= FieldCount - 1; i++)
                        if (MyClassesUni.IsNeedFetchBlock(GetCorrectedDataType(FFields[i])))
                        {
                            FFetchBnd[i].length = IntPtr.Add(FFetchBlock, FFetchBnd[i].buffer.ToInt32());
                            FFetchBnd[i].buffer = IntPtr.Add(FFetchBlock, FFetchBnd[i].buffer.ToInt32() + sizeof(int));
                        }
                }
            }
        }

        /// <summary>
        /// Adds up to FFetchRows records in one block. Without fields it finishes the result and
        /// raises SNoResultSet; inactive or fetched cursors return false. Otherwise csExecuted
        /// becomes csFetching, the before-fetch hook may cancel, and storage is allocated for text
        /// results on every call but for prepared ones only at fsBOF. Rows are then read until one
        /// reports the end. Returns whether any row was added. On error storage is released, the
        /// result dropped without reading rows off, and EOF set.
        /// </summary>
        protected internal override bool Fetch(bool FetchBack = false)
        {
            TFetchData b = new TFetchData();
            b.FetchBack = FetchBack;
            bool Result;
            bool Fetched;
            IntPtr pData;
            bool Handled;

            if (Fields.Count == 0)
            {
                FreeResult(false, true);
                Db.DatabaseError(MyConstsUni.SNoResultSet, null);
            }
            else if ((FNulls != null ? FNulls.Length : 0) == 0)
            {
                FNulls = new byte[Fields.Count];
            }

            Result = false;
            switch (FCommand.GetCursorState())
            {
                case TCursorState.csInactive:
                case TCursorState.csFetched:
                    break;

                default:
                    if (Prepared)
                        Result = FFetchState != TMySQLFetchState.fsEof;
                    else
                        Result = FCommand.FSQLResult != null;

                    if (Result)
                    {
                        Assert(FCommand.GetCursorState() >= TCursorState.csExecuted);
                        if (FCommand.GetCursorState() == TCursorState.csExecuted)
                            FCommand.SetCursorState(TCursorState.csFetching);
                        DoBeforeFetch(out Handled);
                        if (Handled)
                            Result = false;
                        else
                        {
                            try
                            {
                                b.pHBlock = (PBlockHeader)IntPtr.Zero;
                                pData = IntPtr.Zero;
                                b.RowsObtained = 0;
                                try
                                {
                                    if (!Prepared || (Prepared && (FFetchState == TMySQLFetchState.fsBOF)))
                                        AllocFetchBlock();
                                    // Worked out once per call; every decimal reader uses it.
                                    b.CorrectDecimalSeparator = string.CompareOrdinal(SysUtils.DecimalSeparator, ".") != 0;
                                    b.API = FCommand.FConnection.FMySQLAPI;
                                    // Counts down from FFetchRows, so with 25 at most 25 rows are
                                    // added per call.
                                    for (int i = FFetchRows - 1; i >= 0; i--)
                                    {
                                        if (!Prepared)
                                            Fetched = FetchRow(ref b, ref pData);
                                        else
                                            if (FCommand.FConnection.FMySQLAPI == MySqlApiDirectUni.MyAPIDirect)
                                                Fetched = FetchDirectRow(ref b, ref pData);
                                            else
                                                Fetched = FetchPreparedRow(ref b, ref pData);

                                        if (!Fetched)
                                            break; //No more rows exist
                                    }

                                    Result = (pData != IntPtr.Zero);
                                    // A block obtained during this call is kept only if a row went
                                    // into it; otherwise it goes back to BlockMan.
                                    if ((IntPtr)b.pHBlock != IntPtr.Zero)
                                        if (Result)
                                            AddFetchedBlock(ref b);
                                        else
                                            BlockMan.FreeBlock(b.pHBlock);
                                    if (Result)
                                        if (FCommand.FStoredProc && RecordCount == 1 && FCommand.Params.Count > 0)
                                            ReadOutParams();
                                    if (!Result)
                                        FreeFetchBlock();
                                }
                                catch (Exception E)
                                {
                                    FreeFetchBlock();
                                    FreeResult(false, false);
                                    FEOF = true;
                                    throw;
                                }
                            }
                            finally
                            {
                                DoAfterFetch();
                            }
                        }
                    }
                    break;
            }
            return Result;
        }

        /// <summary>
        /// Drops every fetch buffer and unpins the block only when the handle is set, so a call
        /// without a pinned block just resets the fields.
        /// </summary>
        protected internal void FreeFetchBlock()
        {
            FFetchBlockSize = 0;
            FFetchBuf = new byte[0];
            if ((IntPtr)FFetchBlockGC != IntPtr.Zero)
                FFetchBlockGC.Free();
            FFetchBlockArr = new byte[0];
            FFetchBlock = IntPtr.Zero;
        }

        /// <summary>
        /// These properties return the caching getters' values, so they still answer after the
        /// command has lost its connection.
        /// </summary>
        protected internal bool IsClient41
        {
            get
            {
                return GetIsClient41();
            }
        }

        protected internal bool UseUnicode
        {
            get
            {
                return GetUseUnicode();
            }
        }

        protected internal bool OptimizedBigInt
        {
            get
            {
                return GetOptimizedBigInt();
            }
        }

        protected internal bool NullForZeroDelphiDate
        {
            get
            {
                return GetNullForZeroDelphiDate();
            }
        }

        protected internal int ServerPrimaryVer
        {
            get
            {
                return GetServerPrimaryVer();
            }
        }

        protected internal int ServerMinorVer
        {
            get
            {
                return GetServerMinorVer();
            }
        }
    }
}
