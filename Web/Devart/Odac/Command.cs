// Devart.Odac: TOCICommand, an Oracle statement run through OCI (8 and later call style): its SQL
// with :name placeholders kept as Oracle takes them, its parameters (TOraParamDesc) bound by name
// from their buffers, its execution on the connection's service context and what it tells after
// (rows processed, ROWID of the row changed, statement type). A query leaves its statement handle
// executed for the record set to define and fetch.
namespace Devart.Odac
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Text;
    using Borland.Delphi;
    using Devart.Dac;
    using Devart.Dac.Units;
    using Devart.Odac.Units;

    public partial class TOCICommand
    {
        /// <summary>
        /// Prepares, binds and runs one Oracle statement through OCI handles, and keeps what each
        /// run reports. SetSQL fills FParams from the placeholder names found by ParamNames.
        /// Prepare allocates the statement handle, parses the text and maps the OCI statement type
        /// to the SQL_* kinds, which Execute then uses to choose between query and DML handling.
        /// Execute prepares when needed, binds every parameter by name through BindParam and
        /// SqltOf, runs the statement and reads the row count and, for DML, the ROWID. hOCIStmt is
        /// the only prepared flag, so changing the SQL or the connection unprepares, and a
        /// connection must be set before Prepare or Execute.
        /// </summary>
        private const uint OCI_HTYPE_STMT = 4, OCI_NTV_SYNTAX = 1, OCI_COMMIT_ON_SUCCESS = 0x20,
            OCI_ATTR_ROW_COUNT = 9, OCI_ATTR_ROWID = 19, OCI_ATTR_STMT_TYPE = 24, OCI_DTYPE_ROWID = 54;
        /// <summary>
        /// These are the external types BindParam hands to OCIBindByName; SqltOf chooses one from
        /// the parameter's data type, and BindParam may switch SQLT_LNG to SQLT_LBI.
        /// </summary>
        private const ushort SQLT_CHR = 1, SQLT_STR = 5, SQLT_VNU = 6, SQLT_INT = 3, SQLT_FLT = 4, SQLT_LNG = 8,
            SQLT_DAT = 12, SQLT_VBI = 15, SQLT_LBI = 24, SQLT_NTY = 108, SQLT_CLOB = 112, SQLT_BLOB = 113,
            SQLT_BFILE = 114, SQLT_CFILE = 115, SQLT_RSET = 116, SQLT_TIMESTAMP = 187, SQLT_TIMESTAMP_TZ = 188,
            SQLT_INTERVAL_YM = 189, SQLT_INTERVAL_DS = 190, SQLT_TIMESTAMP_LTZ = 232;

        /// <summary>The kinds of statement OCI reports (OCI_ATTR_STMT_TYPE) as GetSQLType gives them:
        /// a query is 4, as the data set service counts the rows of queries only.</summary>
        public const int SQL_UNKNOWN = 0, SQL_INSERT = 1, SQL_UPDATE = 2, SQL_DELETE = 3, SQL_SELECT = 4,
            SQL_PLSQL = 5, SQL_OTHER = 6;

        /// <summary>
        /// Property codes that SetProp and GetProp handle here; other codes go to the base class,
        /// apart from the two that are stored in FOtherProps.
        /// </summary>
        private const int prAutoCommit = 5, prFieldsAsString = 50, prCacheLobs = 1010, prScrollableCursor = 1013,
            prRawAsString = 1019, prTemporaryLobUpdate = 1026, prStatementCache = 1033;

        internal TOCIConnection FConnection;
        /// <summary>
        /// Non-zero exactly while the command is prepared: Prepare allocates it, Unprepare frees
        /// and clears it, and GetPrepared tests only this field.
        /// </summary>
        internal IntPtr hOCIStmt;
        /// <summary>
        /// One of the SQL_* kinds, set by Prepare; Execute reads it to decide the iteration count,
        /// the commit mode, the ROWID read and the cursor state.
        /// </summary>
        internal int FSQLType;
        internal int FRowsProcessed;
        /// <summary>
        /// Execute commits on success only when this flag and the connection's AutoCommit are both
        /// on, no internal transaction is open and the statement is not a query.
        /// </summary>
        internal bool FAutoCommit = true;
        internal bool FFieldsAsString;
        internal bool FCacheLobs = true;
        internal bool FScrollableCursor;
        internal bool FRawAsString;
        internal bool FTemporaryLobUpdate = true;
        internal bool FStatementCache;
        /// <summary>
        /// Empty after any statement other than INSERT, UPDATE or DELETE, and also when the ROWID
        /// cannot be read.
        /// </summary>
        internal string FRowId = "";
        internal TCommandType FCommandType = TCommandType.ctUnknown;
        /// <summary>
        /// Unmanaged copies of long values that BindParam allocates; they must outlive
        /// OCIStmtExecute, so they are freed only at the start of the next Execute or in Unprepare.
        /// </summary>
        private readonly List<IntPtr> FTempBuffers = new List<IntPtr>();
        /// <summary>
        /// Holds values for codes this class does not interpret, so that GetProp returns exactly
        /// what SetProp stored.
        /// </summary>
        private readonly Dictionary<int, object> FOtherProps = new Dictionary<int, object>();

        public TOCICommand()
        {
        }

        public TCommandType CommandType { get { return FCommandType; } }

        public override void SetConnection(TCRConnection Value)
        {
            // The statement handle was allocated in the old connection's environment, so it is
            // dropped; setting the same connection again keeps the command prepared.
            if (Value != GetConnection())
                Unprepare();
            base.SetConnection(Value);
            // A null Value casts to null here, and Prepare and Execute then throw
            // SConnectionNotDefined.
            FConnection = (TOCIConnection)Value;
        }

        /// <summary>
        /// Takes the SQL as Oracle runs it: the :name placeholders stay in the text; each distinct
        /// name (outside strings and comments, not := or ::) becomes a parameter, bound by name.
        /// </summary>
        public override void SetSQL(string Value)
        {
            // Unprepare comes first so that a handle parsed from the old text is never executed
            // with the new one.
            Unprepare();
            FSQL = Value ?? "";
            FUserSQL = FSQL;
            // The list is rebuilt from the new text, so values set on the old parameter objects do
            // not carry over.
            FParams.Clear();
            // Example: "select * from t where a = :A and b = :b and c = :a" yields A and then b,
            // so two parameters are created because :a repeats :A apart from case.
            foreach (string name in ParamNames(FSQL))
            {
                TOraParamDesc p = new TOraParamDesc();
                p.FOwner = this;
                p.SetName(name);
                FParams.Add(p);
            }
        }

        /// <summary>Oracle takes the :name placeholders as written: the SQL stays as it is and its
        /// parameters are listed (the data set then hands the values over by position).</summary>
        public override string ParseSQL(string SQL, TParamDescs Params, bool ReplaceAll = true, string RenamePrefix = "")
        {
            // When Params is null only the text is returned; otherwise Params is cleared and
            // filled the same way SetSQL fills FParams.
            if (Params != null)
            {
                Params.Clear();
                foreach (string name in ParamNames(SQL))
                {
                    TOraParamDesc p = new TOraParamDesc();
                    p.FOwner = this;
                    p.SetName(name);
                    Params.Add(p);
                }
            }
            return SQL;
        }

        /// <summary>The names of the :name placeholders of a statement, each once, in order.</summary>
        public static List<string> ParamNames(string SQL)
        {
            List<string> names = new List<string>();
            TOraParser parser = new TOraParser(SQL);
            try
            {
                // Blanks come back as lexemes, so ": x" (colon, space, name) is not taken as a
                // placeholder; comments are skipped, so placeholders inside them are never listed;
                // case is kept for the names.
                parser.OmitBlank = false;
                parser.OmitComment = true;
                parser.Uppered = false;
                string lexem;
                int prev = TParser.lcEnd;
                string prevLexem = "";
                while (true)
                {
                    int code = parser.GetNext(out lexem);
                    if (code == TParser.lcEnd)
                        break;
                    // A colon counts only when the lexeme before it was not also a colon and the
                    // next character is neither '=' nor ':', which leaves := and :: alone; the
                    // TextLength test stops a colon at the very end from reading past the text.
                    if (lexem == ":" && prevLexem != ":" && parser.Pos <= parser.TextLength
                        && parser.get_Text(parser.Pos) != '=' && parser.get_Text(parser.Pos) != ':')
                    {
                        // Pos is saved so that, if what follows the colon is not a name, that
                        // lexeme is read again by the main loop as an ordinary lexeme.
                        int save = parser.Pos;
                        string name;
                        int c = parser.GetNext(out name);
                        // Positional placeholders such as :1 come back as numbers and are listed
                        // under the name "1".
                        if (c == TParser.lcIdent || c == TParser.lcNumber || c >= 100)
                        {
                            // The first and last characters of a quoted name are removed, so :"My
                            // Name" is listed as My Name.
                            if (name.Length > 1 && name[0] == '"')
                                name = name.Substring(1, name.Length - 2);
                            // The duplicate test ignores case, so :ID and :id give one entry,
                            // spelled as it first appeared.
                            bool seen = false;
                            foreach (string n in names)
                                seen |= string.Equals(n, name, StringComparison.OrdinalIgnoreCase);
                            if (!seen)
                                names.Add(name);
                            prevLexem = name;
                            continue;
                        }
                        parser.Pos = save;
                    }
                    prev = code;
                    prevLexem = lexem;
                }
            }
            finally
            {
                // The parser is freed even when GetNext throws.
                parser.Free();
            }
            return names;
        }

        public TOraParamDesc GetParam(int Index)
        {
            // The cast assumes that every item is a TOraParamDesc, as SetSQL creates them; an
            // index out of range fails inside FParams.
            return (TOraParamDesc)FParams[Index];
        }

        public TOraParamDesc FindParam(string Name)
        {
            // Linear search that ignores case; it returns the first match, or null when there is
            // none.
            foreach (TParamDesc p in FParams)
                if (string.Equals(p.GetName(), Name, StringComparison.OrdinalIgnoreCase))
                    return (TOraParamDesc)p;
            return null;
        }

        private void Check(int Status)
        {
            // OCI_SUCCESS_WITH_INFO counts as success; every other status, OCI_NO_DATA included,
            // is handed to FConnection.Check.
            if (Status != OraCallUni.OCI_SUCCESS && Status != OraCallUni.OCI_SUCCESS_WITH_INFO)
                FConnection.Check(Status);
        }

        private IntPtr AttrCell(IntPtr Handle, uint HType, uint Attr)
        {
            // Eight zeroed bytes hold the 2- and 4-byte attributes read through this cell; on
            // success the caller owns the cell and must free it after reading.
            IntPtr cell = Marshal.AllocHGlobal(8);
            Marshal.WriteInt64(cell, 0);
            int status = OraCallUni.OCIAttrGet1(Handle, HType, cell, IntPtr.Zero, Attr, FConnection.hOCIError);
            if (status != OraCallUni.OCI_SUCCESS)
            {
                Marshal.FreeHGlobal(cell);
                Check(status);
            }
            return cell;
        }

        /// <summary>Parses the statement on the server (statement handle, OCIStmtPrepare) and reads its kind.</summary>
        public override void Prepare()
        {
            // A second call does nothing, which is what lets Execute call Prepare before every
            // run.
            if (GetPrepared())
                return;
            if (FConnection == null)
                throw new EDAError(0, DAConsts.SConnectionNotDefined);
            FConnection.CheckOCI80();
            IntPtr stmt = IntPtr.Zero;
            Check(OraCallUni.OCIHandleAlloc(FConnection.OCIEnv, ref stmt, OCI_HTYPE_STMT, 0, IntPtr.Zero));
            hOCIStmt = stmt;
            int size = 0;
            // The SQL is copied into an unmanaged buffer in the environment's character form, and
            // size receives the length that OCIStmtPrepare is given.
            IntPtr text = OraCallUni.StringToHGlobalOCI(FSQL, ref size, FConnection.FUnicodeEnv);
            try
            {
                Check(OraCallUni.OCIStmtPrepare(hOCIStmt, FConnection.hOCIError, text, (uint)size, OCI_NTV_SYNTAX, OraCallUni.OCI_DEFAULT));
            }
            catch
            {
                // On a parse error the handle is freed and cleared, so GetPrepared stays false and
                // the next Prepare starts over.
                OraCallUni.OCIHandleFree(hOCIStmt, OCI_HTYPE_STMT);
                hOCIStmt = IntPtr.Zero;
                throw;
            }
            finally
            {
                OraCallUni.FreeStringOCI(text, FConnection.FUnicodeEnv);
            }
            IntPtr cell = AttrCell(hOCIStmt, OCI_HTYPE_STMT, OCI_ATTR_STMT_TYPE);
            // The statement type is read as a 16-bit value from the zeroed cell.
            int ociType = Marshal.ReadInt16(cell);
            Marshal.FreeHGlobal(cell);
            // OCI's numbering differs from SQL_*: for example 1 becomes SQL_SELECT (4) and 4
            // becomes SQL_INSERT (1); 8, 9 and 10 all become SQL_PLSQL, and any unlisted code
            // becomes SQL_OTHER.
            switch (ociType)
            {
                case 1: FSQLType = SQL_SELECT; break;
                case 2: FSQLType = SQL_UPDATE; break;
                case 3: FSQLType = SQL_DELETE; break;
                case 4: FSQLType = SQL_INSERT; break;
                case 8: case 9: case 10: FSQLType = SQL_PLSQL; break;
                case 0: FSQLType = SQL_UNKNOWN; break;
                default: FSQLType = SQL_OTHER; break;
            }
            // Only a query is a cursor command; PL/SQL blocks and everything else are statements.
            FCommandType = FSQLType == SQL_SELECT ? TCommandType.ctCursor : TCommandType.ctStatement;
            base.Prepare();
        }

        public override void Unprepare()
        {
            // The long buffers are freed before the handle they were bound to.
            FreeTempBuffers();
            if (hOCIStmt != IntPtr.Zero)
                OraCallUni.OCIHandleFree(hOCIStmt, OCI_HTYPE_STMT);
            hOCIStmt = IntPtr.Zero;
            FCommandType = TCommandType.ctUnknown;
            base.Unprepare();
        }

        public override bool GetPrepared()
        {
            return hOCIStmt != IntPtr.Zero;
        }

        private void FreeTempBuffers()
        {
            foreach (IntPtr p in FTempBuffers)
                Marshal.FreeHGlobal(p);
            FTempBuffers.Clear();
        }

        /// <summary>The OCI external type a parameter of that data type is bound as.</summary>
        public static ushort SqltOf(ushort DataType)
        {
            // An unlisted data type throws SUnknownDataType before any OCI call for that
            // parameter.
            switch (DataType)
            {
                case 1: case 25: case 107: case 117: return SQLT_STR;
                case 4: case 10: return SQLT_INT;
                case 5: return SQLT_FLT;
                case 8: return SQLT_DAT;
                case 11: case 27: case 28: case 115: return SQLT_VNU;
                case 13: case 14: case 30: return SQLT_LNG;
                case 21: case 22: return SQLT_VBI;
                case 15: case 16: case 17: case 18: case 116: return SQLT_NTY;
                case 31: case 109: return SQLT_TIMESTAMP;
                case 110: return SQLT_TIMESTAMP_TZ;
                case 111: return SQLT_TIMESTAMP_LTZ;
                case 112: return SQLT_INTERVAL_YM;
                case 113: return SQLT_INTERVAL_DS;
                case 102: return SQLT_BLOB;
                case 103: case 123: return SQLT_CLOB;
                case 104: return SQLT_BFILE;
                case 105: return SQLT_CFILE;
                case 32: case 106: return SQLT_RSET;
                default: throw new EDAError(0, DAConsts.SUnknownDataType);
            }
        }

        /// <summary>Binds a parameter by name: its value buffer (or the cell of its object's OCI
        /// handle) and its indicator.</summary>
        private void BindParam(TOraParamDesc P)
        {
            // A parameter with no data type yet is bound as data type 1, which SqltOf maps to
            // SQLT_STR.
            if (P.FDataType == 0)
                P.SetDataType(1);
            // The buffer and indicator are set up before their addresses are read below.
            P.AllocBuffer();
            P.SyncIndicator();
            ushort sqlt = SqltOf(P.FDataType);
            IntPtr value = P.FValue;
            int size = P.FValueSize;
            TSharedObject obj = P.FData as TSharedObject;
            switch (sqlt)
            {
                case SQLT_VNU:
                    // For FLength of 1 or less the OCINumber inside the TOraNumber object is
                    // bound; otherwise FValue is kept, and each element takes 22 bytes.
                    if (P.FLength <= 1)
                        value = ((TOraNumber)obj).OCINumberPtr;
                    size = 22;
                    break;
                case SQLT_TIMESTAMP:
                case SQLT_TIMESTAMP_TZ:
                case SQLT_TIMESTAMP_LTZ:
                    if (P.FLength <= 1)
                    {
                        ((TOraTimeStamp)obj).AllocDateTime();
                        value = ((TOraTimeStamp)obj).OCIDateTimePtr;
                    }
                    // Descriptor types bind the cell that holds a descriptor pointer, so the size
                    // is one pointer.
                    size = IntPtr.Size;
                    break;
                case SQLT_INTERVAL_YM:
                case SQLT_INTERVAL_DS:
                    if (P.FLength <= 1)
                        value = ((TOraInterval)obj).OCIIntervalPtr;
                    size = IntPtr.Size;
                    break;
                case SQLT_BLOB:
                case SQLT_CLOB:
                case SQLT_BFILE:
                case SQLT_CFILE:
                    TOraLob lob = (TOraLob)obj;
                    // The LOB is tied to this connection and its locator allocated before binding,
                    // so the server can read it or write into it.
                    lob.SetConnection(FConnection);
                    lob.AllocLob();
                    value = lob.GetOCILobLocatorPtr();
                    size = IntPtr.Size;
                    break;
                case SQLT_RSET:
                    TOraCursor cursor = obj as TOraCursor;
                    // With no cursor object yet, a new one is created and set as the parameter's
                    // object, and the local reference is released.
                    if (cursor == null)
                    {
                        cursor = new TOraCursor();
                        P.SetObject(cursor);
                        cursor.Release();
                    }
                    // The server opens the cursor into this cell; GetNextCursor later recognises
                    // the opened cursor by its non-zero hOCIStmt.
                    value = cursor.OCIStmtPtr;
                    size = IntPtr.Size;
                    break;
                case SQLT_LNG:
                    TBlob blob = obj as TBlob;
                    byte[] data = blob == null ? new byte[0] : blob.AsBytes;
                    // At least one byte is allocated, so an empty value still has a valid pointer
                    // while size stays 0.
                    value = Marshal.AllocHGlobal(Math.Max(1, data.Length));
                    Marshal.Copy(data, 0, value, data.Length);
                    FTempBuffers.Add(value);
                    size = data.Length;
                    // Data type 13 is bound as SQLT_LBI, and the other long types keep SQLT_LNG.
                    if (P.FDataType == 13)
                        sqlt = SQLT_LBI;
                    break;
            }
            int nameSize = 0;
            // OCIBindByName matches the placeholder with its colon, so ":" is put in front of the
            // stored name.
            IntPtr name = OraCallUni.StringToHGlobalOCI(":" + P.GetName(), ref nameSize, FConnection.FUnicodeEnv);
            try
            {
                IntPtr hBind = IntPtr.Zero;
                // A table parameter passes FLength as the maximum element count along with its
                // actual-length pointer; any other bind passes 0 and no pointer.
                Check(OraCallUni.OCIBindByName(hOCIStmt, ref hBind, FConnection.hOCIError, name, nameSize, value, size, sqlt,
                    P.FIndicator, IntPtr.Zero, IntPtr.Zero, P.FTable ? (uint)P.FLength : 0, P.FTable ? P.FActualLengthPtr : IntPtr.Zero, OraCallUni.OCI_DEFAULT));
                P.FHandle = hBind;
                // An object type needs a second call that binds its type descriptor, its instance
                // and its indicator structure to the bind handle.
                if (sqlt == SQLT_NTY)
                {
                    TOraObject o = (TOraObject)obj;
                    Check(OraCallUni.OCIBindObject(hBind, FConnection.hOCIError, o.ObjectType.TDO, o.InstancePtr, IntPtr.Zero, o.IndicatorPtr, IntPtr.Zero));
                }
            }
            finally
            {
                OraCallUni.FreeStringOCI(name, FConnection.FUnicodeEnv);
            }
        }

        /// <summary>
        /// Runs the statement Iters times (a query once, leaving its rows to the record set): the
        /// parameters are bound, OCIStmtExecute commits on success when AutoCommit is on and the
        /// statement changes data, and the count of rows processed and the ROWID of the last row
        /// changed are read.
        /// </summary>
        public override void Execute(int Iters = 1)
        {
            if (FConnection == null)
                throw new EDAError(0, DAConsts.SConnectionNotDefined);
            // Repeated runs reuse the parsed handle, because Prepare returns at once when already
            // prepared.
            Prepare();
            FExecuting = true;
            try
            {
                // Buffers from the previous run are freed only now, after that run has finished
                // with them.
                FreeTempBuffers();
                // Every parameter is bound again on each run, so new values and new buffer
                // addresses are picked up.
                foreach (TParamDesc p in FParams)
                    BindParam((TOraParamDesc)p);
                bool query = FSQLType == SQL_SELECT;
                // Example: with both AutoCommit flags on and no internal transaction, an UPDATE
                // runs with OCI_COMMIT_ON_SUCCESS; a SELECT, or any statement inside an open
                // transaction, runs with OCI_DEFAULT.
                uint mode = !query && FAutoCommit && FConnection.AutoCommit && !FConnection.GetInternalTransaction().GetInTransaction()
                    ? OCI_COMMIT_ON_SUCCESS : OraCallUni.OCI_DEFAULT;
                // A query runs with 0 iterations; any other statement runs at least once, with an
                // Iters below 1 counted as 1.
                int status = OraCallUni.OCIStmtExecute(FConnection.GetSvcCtx(), hOCIStmt, FConnection.hOCIError,
                    query ? 0u : (uint)Math.Max(1, Iters), 0, IntPtr.Zero, IntPtr.Zero, mode);
                // OCI_NO_DATA skips Check, so the counters below are still read.
                if (status != OraCallUni.OCI_NO_DATA)
                    Check(status);
                IntPtr cell = AttrCell(hOCIStmt, OCI_HTYPE_STMT, OCI_ATTR_ROW_COUNT);
                FRowsProcessed = Marshal.ReadInt32(cell);
                Marshal.FreeHGlobal(cell);
                // Cleared for non-DML statements, so no ROWID from an earlier run is left behind.
                FRowId = FSQLType == SQL_INSERT || FSQLType == SQL_UPDATE || FSQLType == SQL_DELETE ? ReadRowId() : "";
                // A query is left in csExecuted for the record set to fetch from; every other
                // statement goes back to csPrepared.
                SetCursorState(query ? TCursorState.csExecuted : TCursorState.csPrepared);
                // The callback sees true only after the counters and the cursor state are updated;
                // on any exception it gets false and the exception is rethrown.
                if (FAfterExecute != null)
                    FAfterExecute(true);
            }
            catch
            {
                if (FAfterExecute != null)
                    FAfterExecute(false);
                throw;
            }
            finally
            {
                FExecuting = false;
            }
        }

        /// <summary>The ROWID of the row the statement changed last, as text ("" when there is none).</summary>
        private string ReadRowId()
        {
            IntPtr rowid = IntPtr.Zero;
            // Every failure below returns an empty string instead of throwing, so a missing ROWID
            // never fails Execute.
            if (OraCallUni.OCIDescriptorAlloc(FConnection.OCIEnv, ref rowid, OCI_DTYPE_ROWID, 0, IntPtr.Zero) != OraCallUni.OCI_SUCCESS)
                return "";
            IntPtr cell = Marshal.AllocHGlobal(IntPtr.Size);
            // len is in and out: it carries the 64-byte capacity into OCIRowidToChar and the
            // written length back.
            IntPtr buf = Marshal.AllocHGlobal(64);
            try
            {
                // The cell holds the descriptor pointer, so OCIAttrGet fills the allocated
                // descriptor itself.
                Marshal.WriteIntPtr(cell, rowid);
                if (OraCallUni.OCIAttrGet1(hOCIStmt, OCI_HTYPE_STMT, cell, IntPtr.Zero, OCI_ATTR_ROWID, FConnection.hOCIError) != OraCallUni.OCI_SUCCESS)
                    return "";
                ushort len = 64;
                if (OraCallUni.OCIRowidToChar(rowid, buf, ref len, FConnection.hOCIError) != OraCallUni.OCI_SUCCESS)
                    return "";
                return Marshal.PtrToStringAnsi(buf, len);
            }
            finally
            {
                Marshal.FreeHGlobal(buf);
                Marshal.FreeHGlobal(cell);
                // The buffers and the descriptor are freed on every path, early returns included.
                OraCallUni.OCIDescriptorFree(rowid, OCI_DTYPE_ROWID);
            }
        }

        public string GetRowId()
        {
            return FRowId;
        }

        public int GetSQLType()
        {
            return FSQLType;
        }

        public int RowsProcessed { get { return FRowsProcessed; } }

        /// <summary>The next REF CURSOR out parameter after the one the record set reads (the first
        /// when none is read yet) that the server opened; null when there is none.</summary>
        public TOraCursor GetNextCursor()
        {
            // found starts true when no cursor has been read yet; otherwise it turns true once the
            // loop passes the current cursor. Example: with C1 open, C2 unopened and C3 open,
            // calls return C1, then C3, then null.
            bool found = FCurrentCursor == null;
            foreach (TParamDesc p in FParams)
            {
                TOraCursor c = ((TOraParamDesc)p).GetAsCursor();
                if (c == null)
                    continue;
                // A cursor the server did not open still has a zero handle and is passed over.
                if (found && c.hOCIStmt != IntPtr.Zero)
                {
                    FCurrentCursor = c;
                    return c;
                }
                if (c == FCurrentCursor)
                    found = true;
            }
            return null;
        }

        internal TOraCursor FCurrentCursor;

        public override bool SetProp(int Prop, object Value)
        {
            switch (Prop)
            {
                // Convert.ToBoolean accepts booleans, numbers and strings such as "True"; values
                // it cannot convert throw.
                case prAutoCommit: FAutoCommit = Convert.ToBoolean(Value); return true;
                case prFieldsAsString: FFieldsAsString = Convert.ToBoolean(Value); return true;
                case prCacheLobs: FCacheLobs = Convert.ToBoolean(Value); return true;
                case prScrollableCursor: FScrollableCursor = Convert.ToBoolean(Value); return true;
                case prRawAsString: FRawAsString = Convert.ToBoolean(Value); return true;
                case prTemporaryLobUpdate: FTemporaryLobUpdate = Convert.ToBoolean(Value); return true;
                case prStatementCache: FStatementCache = Convert.ToBoolean(Value); return true;
                case 1054:
                case 1055:
                    // Set by the UniDAC provider for every Oracle command; kept for GetProp.
                    FOtherProps[Prop] = Value;
                    return true;
                default: return base.SetProp(Prop, Value);
            }
        }

        public override bool GetProp(int Prop, ref object Value)
        {
            switch (Prop)
            {
                case prAutoCommit: Value = FAutoCommit; return true;
                case prFieldsAsString: Value = FFieldsAsString; return true;
                case prCacheLobs: Value = FCacheLobs; return true;
                case prScrollableCursor: Value = FScrollableCursor; return true;
                case prRawAsString: Value = FRawAsString; return true;
                case prTemporaryLobUpdate: Value = FTemporaryLobUpdate; return true;
                case prStatementCache: Value = FStatementCache; return true;
                // RowsProcessed can be read through this code but not set through it.
                case CRAccess.prRowsProcessed: Value = FRowsProcessed; return true;
                default:
                    object v;
                    if (FOtherProps.TryGetValue(Prop, out v))
                    {
                        Value = v;
                        return true;
                    }
                    return base.GetProp(Prop, ref Value);
            }
        }

        public override void Destroy()
        {
            // The OCI handle and the long buffers are released first, then each parameter is freed
            // and the list cleared, and only then is the base class destroyed.
            Unprepare();
            foreach (TParamDesc p in FParams)
                p.Free();
            FParams.Clear();
            base.Destroy();
        }
    }
}
