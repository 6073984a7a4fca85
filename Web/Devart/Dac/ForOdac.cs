// Devart.Dac: members of the base that the Oracle provider (src/Devart/Odac, UniDac/Oracle) calls.
namespace Devart.Dac
{
    using System;
    using System.Text;
    using Borland.Vcl;

    public partial class TSQLInfo
    {
        /// <summary>The normal form of a name with the given quote characters (see NormalizeName).</summary>
        public virtual string NormalizeName(string Value, char LeftQ, char RightQ, bool QuoteNames = false, bool UnQuoteNames = false)
        {
            if (string.IsNullOrEmpty(Value))
                return Value ?? "";
            TExtTableInfo info = new TExtTableInfo();
            SplitObjectName(Value, ref info);
            StringBuilder sb = new StringBuilder();
            foreach (string part in new[] { info.Catalog, info.Schema, info.Table })
            {
                if (string.IsNullOrEmpty(part))
                    continue;
                if (sb.Length > 0)
                    sb.Append('.');
                string p = UnQuote(part);
                sb.Append(UnQuoteNames ? p : (QuoteNames || QuotesNeeded(p) ? Quote(p, LeftQ, RightQ) : p));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Fills TablesInfo with the tables (and their aliases) of the top-level FROM list of a
        /// SELECT; stops at the first clause after the list.
        /// </summary>
        public virtual void ParseTablesInfo(string SQL, TCRTablesInfo TablesInfo)
        {
            TSQLParser parser = new TSQLParser(SQL);
            TablesInfo.Clear();
            TablesInfo.BeginUpdate();
            try
            {
                string s;
                int code;
                int level = 0;
                if (parser.ToLexem(136) == 0)
                    return;
                do
                {
                    code = parser.GetNext(out s);
                    if (s == "(") level++;
                    else if (s == ")") level--;
                }
                while (code != TParser.lcEnd && !(code == 111 && level == 0));
                if (code == TParser.lcEnd)
                    return;
                while (true)
                {
                    code = parser.GetNext(out s);
                    if (code != TParser.lcIdent && code < 100)
                        return;
                    string table = s;
                    code = parser.GetNext(out s);
                    while (s == ".")
                    {
                        table += s;
                        code = parser.GetNext(out s);
                        table += s;
                        code = parser.GetNext(out s);
                    }
                    if (code == 102)
                        code = parser.GetNext(out s);
                    string alias = "";
                    if (code == TParser.lcIdent)
                    {
                        alias = s;
                        code = parser.GetNext(out s);
                    }
                    TCRTableInfo info = TablesInfo.Add();
                    info.TableName = NormalizeName(table, false, false);
                    info.TableAlias = NormalizeName(alias, false, false);
                    if (s != ",")
                        return;
                }
            }
            finally
            {
                TablesInfo.EndUpdate();
                parser.Free();
            }
        }
    }

    public partial class TSQLParser
    {
        /// <summary>Oracle's q'[...]' literals: a q or Q before the quote names the closing bracket.</summary>
        public bool AlternativeQuoting;

        /// <summary>True when a macro (&amp;name) may stand at a lexem of this code: not inside
        /// strings and comments.</summary>
        public virtual bool IsMacroAllowed(int Code)
        {
            return Code != lcString && Code != lcComment;
        }
    }

    public partial class TParser
    {
        public partial class MetaClass
        {
            /// <summary>Creates a parser of the class referred to over a text.</summary>
            public virtual object __n44d8890f883820620ec58307(string Text)
            {
                return System.Activator.CreateInstance(InstanceType, new object[] { Text });
            }

            /// <summary>Creates a parser of the class referred to over a stream's text.</summary>
            public virtual object __n44d8890f883820620ec58307(TStream Stream, Encoding AEncoding = null)
            {
                return System.Activator.CreateInstance(InstanceType, new object[] { Stream, AEncoding });
            }
        }

        /// <summary>The column (0-based) in its line where the last lexem starts.</summary>
        public int PrevCol()
        {
            int start = FLexemPos - 1;
            int lineStart = start > 0 ? FText.LastIndexOf('\n', Math.Min(start, FText.Length) - 1) + 1 : 0;
            return start - lineStart;
        }
    }
}

namespace Devart.UniDac
{
    public partial class TConnectDialogService
    {
        /// <summary>The ways of connecting the dialog offers (a provider may have several, e.g.
        /// through a client library or direct); none by default.</summary>
        public virtual int GetConnectMode()
        {
            return 0;
        }
    }
}

namespace Devart.Dac
{
    public partial class TSharedObject
    {
        /// <summary>Set by Destroy, so that a second Destroy frees nothing twice.</summary>
        protected internal bool Disposed_;

        /// <summary>Drops what the object holds on the server side when its connection closes (LOB
        /// locators, date-time descriptors); a plain shared object holds nothing there.</summary>
        public virtual void Disconnect()
        {
        }
    }
}

namespace Devart.Dac.Units
{
    public sealed partial class MemUtils
    {
        /// <summary>Compares two strings ignoring case, by the current culture: below, equal or above zero.</summary>
        public static int AnsiCompareText(string S1, string S2)
        {
            return string.Compare(S1, S2, System.StringComparison.CurrentCultureIgnoreCase);
        }
    }
}

namespace Devart.Dac
{
    using System;

    /// <summary>The transaction interface of a distributed transaction coordinator (MTS, COM+)
    /// that connections enlist in.</summary>
    public interface ICRTransactionSC
    {
    }

    /// <summary>A distributed transaction: the connections of several servers enlist in the
    /// coordinator's transaction (MTSTransaction) and commit or roll back with it.</summary>
    public partial class TMTSTransaction : TCRTransaction
    {
        public ICRTransactionSC MTSTransaction;

        public override void StartTransaction()
        {
            base.StartTransaction();
            foreach (TCRConnection c in FConnections)
                c.Enlist(this);
        }

        public override void Commit()
        {
            base.Commit();
            foreach (TCRConnection c in FConnections)
                c.UnEnlist(this);
        }

        public override void Rollback()
        {
            base.Rollback();
            foreach (TCRConnection c in FConnections)
                c.UnEnlist(this);
        }
    }

    public partial class TCRConnection
    {
        protected internal TCRConnectionPool FPool;

        /// <summary>The pool the connection came from; null for one that is not pooled.</summary>
        public TCRConnectionPool Pool { get { return FPool; } set { FPool = value; } }

        /// <summary>Hands the connection back to its pool, which keeps it for reuse or frees it.</summary>
        public virtual void ReturnToPool()
        {
            TCRConnectionPool pool = FPool;
            if (pool == null)
                throw new EDAError(0, "Connection is not pooled");
            pool.PutConnection(this);
        }

        /// <summary>Joins a distributed transaction; a provider whose server can do so does it.</summary>
        protected internal virtual void Enlist(TMTSTransaction Transaction)
        {
            throw new NotSupportedException(GetType().Name + " does not take part in distributed transactions");
        }

        protected internal virtual void UnEnlist(TMTSTransaction Transaction)
        {
            throw new NotSupportedException(GetType().Name + " does not take part in distributed transactions");
        }
    }
}

namespace Devart.Dac
{
    /// <summary>
    /// An attribute of a server object type (or the element of a collection type): its name and
    /// data type as a field has them, where its value and its null indicator lie in the type's
    /// instance and indicator structures, and the object type of an attribute that is itself an
    /// object, reference or collection.
    /// </summary>
    public partial class TAttribute : TFieldDesc
    {
        public TObjectType Owner;
        public ushort AttributeNo;
        public int DataSize;
        public int IndicatorOffset;
        public TObjectType ObjectType;
    }
}

namespace Devart.Dac
{
    public partial class TBlob
    {
        /// <summary>Keeps the value so that Cancel can undo later writes (EnableRollback).</summary>
        protected internal virtual void SaveToRollback()
        {
            EnableRollback();
        }

        /// <summary>Undoes the writes since SaveToRollback (Restore).</summary>
        public virtual void Cancel()
        {
            Restore();
        }
    }

    public partial class TParamDesc
    {
        /// <summary>The object a parameter's value is held in (a LOB, number, timestamp, cursor,
        /// object), or the array of them of an array parameter.</summary>
        protected internal object FData;
    }
}

namespace Devart.Dac.Units
{
    using System;
    using System.Runtime.InteropServices;
    using Borland.Delphi;

    public sealed partial class MemUtils
    {
        // A value handed to a native call "by reference": a cell of unmanaged memory holding it,
        // read back (and freed) by PtrToOrdinal once the call has written it.
        public static IntPtr OrdinalToPtr(ref ushort Value) { IntPtr p = Marshal.AllocHGlobal(8); Marshal.WriteInt64(p, 0); Marshal.WriteInt16(p, (short)Value); return p; }
        public static IntPtr OrdinalToPtr(ref short Value) { IntPtr p = Marshal.AllocHGlobal(8); Marshal.WriteInt64(p, 0); Marshal.WriteInt16(p, Value); return p; }
        public static IntPtr OrdinalToPtr(ref int Value) { IntPtr p = Marshal.AllocHGlobal(8); Marshal.WriteInt64(p, 0); Marshal.WriteInt32(p, Value); return p; }
        public static IntPtr OrdinalToPtr(ref uint Value) { IntPtr p = Marshal.AllocHGlobal(8); Marshal.WriteInt64(p, 0); Marshal.WriteInt32(p, (int)Value); return p; }
        public static IntPtr OrdinalToPtr(ref IntPtr Value) { IntPtr p = Marshal.AllocHGlobal(8); Marshal.WriteInt64(p, 0); Marshal.WriteIntPtr(p, Value); return p; }

        public static void PtrToOrdinal(IntPtr P, ref ushort Value) { Value = (ushort)Marshal.ReadInt16(P); Marshal.FreeHGlobal(P); }
        public static void PtrToOrdinal(IntPtr P, ref short Value) { Value = Marshal.ReadInt16(P); Marshal.FreeHGlobal(P); }
        public static void PtrToOrdinal(IntPtr P, ref int Value) { Value = Marshal.ReadInt32(P); Marshal.FreeHGlobal(P); }
        public static void PtrToOrdinal(IntPtr P, ref uint Value) { Value = (uint)Marshal.ReadInt32(P); Marshal.FreeHGlobal(P); }
        public static void PtrToOrdinal(IntPtr P, ref IntPtr Value) { Value = Marshal.ReadIntPtr(P); Marshal.FreeHGlobal(P); }

        /// <summary>Frees a string copied to unmanaged memory (Marshal.StringToHGlobal*).</summary>
        public static void FreeString(IntPtr P)
        {
            if (P != IntPtr.Zero)
                Marshal.FreeHGlobal(P);
        }

        /// <summary>The length of a zero-terminated ANSI string.</summary>
        public static uint StrLen(IntPtr P)
        {
            uint n = 0;
            while (Marshal.ReadByte(P, (int)n) != 0)
                n++;
            return n;
        }

        /// <summary>The length in characters of a zero-terminated UTF-16 string.</summary>
        public static uint StrLenW(IntPtr P)
        {
            uint n = 0;
            while (Marshal.ReadInt16(P, (int)(n * 2)) != 0)
                n++;
            return n;
        }

        /// <summary>A variant's text: "" for null (and DBNull).</summary>
        public static string _VarToStr(object V)
        {
            return V == null || V is DBNull ? "" : Convert.ToString(V);
        }

        /// <summary>A handle to an object for native code (pinned to give its address).</summary>
        public static IntPtr AllocGCHandle(object Obj, bool Pinned)
        {
            return GCHandle.ToIntPtr(GCHandle.Alloc(Obj, Pinned ? GCHandleType.Pinned : GCHandleType.Normal));
        }

        public static IntPtr GetAddrOfPinnedObject(IntPtr Handle)
        {
            return GCHandle.FromIntPtr(Handle).AddrOfPinnedObject();
        }

        public static void FreeGCHandle(IntPtr Handle)
        {
            GCHandle.FromIntPtr(Handle).Free();
        }

        /// <summary>A Delphi time stamp (days since 0001-01-01, counted from 1, and milliseconds) as a date.</summary>
        public static TDateTime TimeStampToDateTime(Borland.Vcl.TTimeStamp Value)
        {
            return new TDateTime(new DateTime(1, 1, 1).AddDays(Value.Date - 1).AddMilliseconds(Value.Time));
        }
    }

    public sealed partial class MemData
    {
        /// <summary>Copies Count ANSI characters, each line feed preceded by a carriage return
        /// (Dest holds twice Count); the count written.</summary>
        public static int AddCRString(IntPtr Source, IntPtr Dest, int Count)
        {
            int d = 0;
            for (int i = 0; i < Count; i++)
            {
                byte c = Marshal.ReadByte(Source, i);
                if (c == 10 && (i == 0 || Marshal.ReadByte(Source, i - 1) != 13))
                    Marshal.WriteByte(Dest, d++, 13);
                Marshal.WriteByte(Dest, d++, c);
            }
            return d;
        }

        /// <summary>Copies ANSI characters without the carriage returns before line feeds, at most
        /// Count of them written, reading no further than SourceLength; the count written.</summary>
        public static int RemoveCRString(IntPtr Source, IntPtr Dest, int Count, int SourceLength)
        {
            int d = 0;
            for (int i = 0; i < SourceLength && d < Count; i++)
            {
                byte c = Marshal.ReadByte(Source, i);
                if (c == 13 && i + 1 < SourceLength && Marshal.ReadByte(Source, i + 1) == 10)
                    continue;
                Marshal.WriteByte(Dest, d++, c);
            }
            return d;
        }

        public static int AddCRUnicode(IntPtr Source, IntPtr Dest, int Count)
        {
            int d = 0;
            for (int i = 0; i < Count; i++)
            {
                short c = Marshal.ReadInt16(Source, i * 2);
                if (c == 10 && (i == 0 || Marshal.ReadInt16(Source, (i - 1) * 2) != 13))
                    Marshal.WriteInt16(Dest, 2 * d++, 13);
                Marshal.WriteInt16(Dest, 2 * d++, c);
            }
            return d;
        }

        public static int RemoveCRUnicode(IntPtr Source, IntPtr Dest, int Count, int SourceLength)
        {
            int d = 0;
            for (int i = 0; i < SourceLength && d < Count; i++)
            {
                short c = Marshal.ReadInt16(Source, i * 2);
                if (c == 13 && i + 1 < SourceLength && Marshal.ReadInt16(Source, (i + 1) * 2) == 10)
                    continue;
                Marshal.WriteInt16(Dest, 2 * d++, c);
            }
            return d;
        }
    }
}

namespace Devart.Dac
{
    public partial class TCRConnection
    {
        /// <summary>Line ends of text values are turned into CR/LF when read and back to LF when written.</summary>
        protected internal bool FConvertEOL;

        public bool ConvertEOL { get { return FConvertEOL; } set { FConvertEOL = value; } }
    }

    public partial class TParamDesc
    {
        protected internal bool FConvertEOL;
    }
}

namespace Devart.Dac
{
    using System;

    public partial class TParamDesc
    {
        protected internal ushort FSubDataType;
        protected internal bool FNational;
        protected internal bool Disposed_;

        public string Name { get { return GetName(); } set { SetName(value); } }
        public ushort DataType { get { return GetDataType(); } set { SetDataType(value); } }
        public ushort SubDataType { get { return FSubDataType; } set { FSubDataType = value; } }
        public TParamDirection ParamType { get { return GetParamType(); } set { SetParamType(value); } }
        public int Size { get { return GetSize(); } set { SetSize(value); } }

        /// <summary>True for a parameter of the national character set (NCHAR, NVARCHAR2, NCLOB).</summary>
        public virtual void SetNational(bool Value) { FNational = Value; }
        public virtual bool GetNational() { return FNational; }
    }

    public partial class TDBObject
    {
        /// <summary>Takes a reference to the object's type (and drops the one to the former type).</summary>
        protected internal virtual void SetObjectType(TObjectType Value)
        {
            if (Value == FObjectType)
                return;
            if (Value != null)
                Value.AddRef();
            if (FObjectType != null)
                FObjectType.Release();
            FObjectType = Value;
        }
    }

    /// <summary>A pointer to a piece of a long value being read (zero: into the value itself).</summary>
    public struct PPieceHeader
    {
        private IntPtr ptr;

        public static explicit operator PPieceHeader(IntPtr Value) { PPieceHeader p; p.ptr = Value; return p; }
        public static explicit operator IntPtr(PPieceHeader Value) { return Value.ptr; }
    }
}

namespace Devart.Dac.Units
{
    public sealed partial class DAConsts
    {
        public const string SIsolationLevelNotSupportedWithMTS = "This isolation level is not supported with MTS";
    }
}

namespace Devart.Dac
{
    public partial class TData
    {
        public partial class __nee38d13592ef3289f5819d7a
        {
            /// <summary>True when values of the data type are held as blobs.</summary>
            public virtual bool IsBlobFieldType(ushort DataType)
            {
                return Devart.Dac.Units.MemData.IsBlobDataType(DataType);
            }
        }
    }
}

namespace Devart.Dac
{
    public partial class TDAScriptProcessor
    {
        /// <summary>The text of the statement read so far.</summary>
        protected internal string FSt = "";

        /// <summary>True when the statement ends at this lexem without a delimiter (a provider's
        /// client commands end at the line's end); by the base rule only delimiters end one.</summary>
        protected internal virtual bool GetReady(int Code)
        {
            return false;
        }

        /// <summary>A parser of the provider's class over a statement's text.</summary>
        protected internal TSQLParser GetSQLParser(string SQL)
        {
            TSQLParser parser = (TSQLParser)GetParserClass().__n44d8890f883820620ec58307(SQL);
            parser.OmitBlank = false;
            parser.OmitComment = true;
            return parser;
        }
    }

    public partial class TParser
    {
        public Borland.Vcl.TStringList SymbolLexems { get { return FSymbolLexems; } }
        public Borland.Vcl.TStringList KeywordLexems { get { return FKeywordLexems; } }
    }
}

namespace Devart.Dac
{
    using System;

    /// <summary>One named macro of a TMacros: its name and its value (read and written through the list).</summary>
    public partial class TMacro
    {
        private readonly TMacros FOwner;
        private string FName = "";

        public TMacro(TMacros Owner)
        {
            FOwner = Owner;
        }

        public TMacro(TMacros Owner, string Name)
        {
            FOwner = Owner;
            FName = Name ?? "";
        }

        /// <summary>Naming a new macro adds it to the list; renaming moves its value.</summary>
        public string Name
        {
            get { return FName; }
            set
            {
                string old = FName;
                FName = value ?? "";
                string v = old == "" ? "" : FOwner[old];
                FOwner.Remove(old);
                FOwner[FName] = v;
            }
        }

        public string Value
        {
            get { return FOwner[FName]; }
            set { FOwner[FName] = value; }
        }
    }

    public partial class TMacros
    {
        /// <summary>The macro of that name, or null.</summary>
        public TMacro FindMacro(string Name)
        {
            return FValues.ContainsKey(Name ?? "") ? new TMacro(this, Name) : null;
        }

        /// <summary>A new macro without a name (it joins the list when named).</summary>
        public TMacro Add()
        {
            return new TMacro(this);
        }

        public void Remove(string Name)
        {
            if (!string.IsNullOrEmpty(Name))
                FValues.Remove(Name);
        }
    }

    public partial class TDAScript
    {
        private TMacros FMacros;

        /// <summary>The macros (&amp;name) of the script, defined by its statements or by the user.</summary>
        public TMacros Macros { get { return FMacros ?? (FMacros = new TMacros()); } }
    }
}

namespace Devart.Dac.Units
{
    /// <summary>Unit DAScript: the scripts (TDAScript) and their processors.</summary>
    public sealed partial class DAScript
    {
    }
}


namespace Devart.Dac
{
    public abstract partial class TCRConnectionPool
    {
        /// <summary>The connections handed out and not yet put back.</summary>
        protected internal int FTakenConnectionsCount;
        protected internal bool Disposed_;

        protected TCRConnectionPool(TCRConnectionPoolManager Manager, TCRConnectionParameters ConnectionParameters)
        {
            FManager = Manager;
            FConnectionParameters = ConnectionParameters;
        }

        /// <summary>Takes a connection back from its user; a pool that keeps none frees it.</summary>
        protected internal virtual void InternalPutConnection(TCRConnection Connection)
        {
            Connection.Free();
        }

        public virtual void Destroy()
        {
            Clear();
        }
    }
}

namespace Devart.Dac
{
    using System;
    using System.Collections.Generic;
    using Borland.Vcl;

    public partial class TCRMetaData
    {
        /// <summary>The record set the provider's metadata queries run in.</summary>
        protected internal TCRRecordSet FRecordSet { get { return FBaseRecordSet; } }

        /// <summary>The rows of a kind of metadata (the kind in lower case).</summary>
        protected internal virtual TData InternalGetMetaData(string MetaDataKind, TStrings Restrictions)
        {
            switch (MetaDataKind)
            {
                case "tables": return GetTables(Restrictions);
                case "columns": return GetColumns(Restrictions);
                case "procedures": return GetProcedures(Restrictions);
                case "procedureparameters": return GetProcedureParameters(Restrictions);
                case "indexes": return GetIndexes(Restrictions);
                case "indexcolumns": return GetIndexColumns(Restrictions);
                case "constraints": return GetConstraints(Restrictions);
                case "databases": return GetDatabases(Restrictions);
                case "datatypes": return GetDataTypes(Restrictions);
                case "users": return GetUsers(Restrictions);
                case "userdefinedtypes": return GetUDTs(Restrictions);
                case "packages": return GetPackages(Restrictions);
                default: throw new EDAError(0, "Unsupported metadata kind: " + MetaDataKind);
            }
        }

        /// <summary>The kinds of metadata the base answers.</summary>
        protected internal virtual void InternalGetMetaDataKindsList(TStringList List)
        {
            List.Clear();
            foreach (string k in new[] { "Columns", "Constraints", "Databases", "IndexColumns", "Indexes",
                "MetaDataKinds", "ProcedureParameters", "Procedures", "Restrictions", "Tables" })
                List.Add(k);
        }

        /// <summary>The restrictions (NAME=value lines) a kind of metadata takes.</summary>
        protected internal virtual void InternalGetRestrictionsList(TStringList List, string MetaDataKind)
        {
            List.Clear();
            string[] names;
            switch (MetaDataKind)
            {
                case "tables": names = new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE", "SCOPE" }; break;
                case "columns": names = new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "COLUMN_NAME" }; break;
                case "procedures": names = new[] { "PROCEDURE_CATALOG", "PROCEDURE_SCHEMA", "PROCEDURE_NAME", "PROCEDURE_TYPE" }; break;
                case "procedureparameters": names = new[] { "PROCEDURE_CATALOG", "PROCEDURE_SCHEMA", "PROCEDURE_NAME", "PARAMETER_NAME" }; break;
                case "indexes": names = new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "INDEX_NAME" }; break;
                case "indexcolumns": names = new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "INDEX_NAME" }; break;
                case "constraints": names = new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "CONSTRAINT_NAME", "CONSTRAINT_TYPE" }; break;
                case "restrictions": names = new[] { "METADATA_NAME" }; break;
                default: names = new string[0]; break;
            }
            foreach (string n in names)
                List.Add(n);
        }

        protected internal virtual TData GetDataTypes(TStrings Restrictions) { throw new EDAError(0, "Unsupported metadata kind: DataTypes"); }
        protected internal virtual TData GetUsers(TStrings Restrictions) { throw new EDAError(0, "Unsupported metadata kind: Users"); }
        protected internal virtual TData GetUDTs(TStrings Restrictions) { throw new EDAError(0, "Unsupported metadata kind: UserDefinedTypes"); }
        protected internal virtual TData GetPackages(TStrings Restrictions) { throw new EDAError(0, "Unsupported metadata kind: Packages"); }

        /// <summary>Which of AllTypes the comma-separated ObjectTypes names (case-insensitive);
        /// all of them when it names none.</summary>
        protected internal bool[] ParseTypes(string ObjectTypes, params string[] AllTypes)
        {
            bool[] r = new bool[AllTypes.Length];
            List<string> given = new List<string>();
            foreach (string t in (ObjectTypes ?? "").Split(','))
                if (t.Trim() != "")
                    given.Add(t.Trim().ToUpperInvariant());
            for (int i = 0; i < AllTypes.Length; i++)
                r[i] = given.Count == 0 || given.Contains(AllTypes[i].ToUpperInvariant());
            return r;
        }
    }
}

namespace Devart.Dac
{
    using System;
    using System.Text;
    using Borland.Delphi;
    using Borland.Vcl;

    public partial class TDADataSetService
    {
        /// <summary>True when the provider fills the extended field information itself.</summary>
        protected internal virtual bool ExtFieldsInfoIsInternal()
        {
            return false;
        }

        /// <summary>The field class of a field type: the data set's, as a field class reference.</summary>
        protected internal virtual TField.__n0a334d9a714ffb93c2afa89e GetFieldClass(TFieldType FieldType)
        {
            TField.__n0a334d9a714ffb93c2afa89e meta = FDataSet.GetFieldClass(FieldType) as TField.__n0a334d9a714ffb93c2afa89e;
            return meta ?? TField.__n0a334d9a714ffb93c2afa89e.__nb235c1e93c71e7796b98d39c;
        }

        /// <summary>The schema unqualified names belong to; none when the provider does not say.</summary>
        protected internal virtual string GetCurrentSchema()
        {
            return "";
        }

        /// <summary>True when the parameters' values must be known to prepare the statement.</summary>
        public virtual bool NeedParamValuesOnPrepare()
        {
            return false;
        }
    }

    public partial class TDADataSetUpdater
    {
        /// <summary>The text that runs several update statements at once (as given by default).</summary>
        protected internal virtual string PrepareBatch(string SQL)
        {
            return SQL;
        }

        /// <summary>Runs the update query.</summary>
        protected internal virtual void UpdateExecute(TStatementTypes StatementTypes)
        {
            ((TCustomDADataSet)FUpdateQuery).Execute();
        }

        /// <summary>Runs SQL as the update query for those statement types: prepared, its
        /// parameters filled from the record, then UpdateExecute; true when it ran.</summary>
        public virtual bool PerformSQL(string SQL, TStatementTypes StatementTypes)
        {
            TCustomDADataSet q = (TCustomDADataSet)FUpdateQuery;
            if (q == null || string.IsNullOrEmpty(SQL))
                return false;
            if (q.SQL.Text != SQL)
                q.SQL.Text = SQL;
            UpdateExecute(StatementTypes);
            return true;
        }
    }

    public partial class TDASQLGenerator
    {
        /// <summary>True for the data types written through blob parameters.</summary>
        protected internal virtual bool IsBlobDataType(ushort DataType)
        {
            return Devart.Dac.Units.MemData.IsBlobDataType(DataType);
        }

        /// <summary>True for the data types of server objects (objects, references, collections).</summary>
        protected internal virtual bool IsObjectDataType(ushort DataType)
        {
            return DataType == Devart.Dac.Units.MemData.dtObject || DataType == Devart.Dac.Units.MemData.dtReference
                || DataType == Devart.Dac.Units.MemData.dtArray || DataType == Devart.Dac.Units.MemData.dtTable;
        }

        /// <summary>True when the field's value (old or new) in these records is null.</summary>
        protected internal virtual bool FieldIsNull(TCRFieldDesc FieldDesc, bool OldValue, TData Data, IntPtr OldRecBuf, IntPtr NewRecBuf)
        {
            return Data.GetNull(FieldDesc.FieldNo, OldValue ? OldRecBuf : NewRecBuf);
        }

        /// <summary>The longest name the server takes.</summary>
        protected internal virtual int MaxIdentLength()
        {
            return 64;
        }

        /// <summary>True when parameters are named after their fields (else by position).</summary>
        protected internal virtual bool IsSubstituteParamName()
        {
            return true;
        }


        /// <summary>Adds "field = parameter" to the SET list of the UPDATE being built.</summary>
        protected internal virtual void AddFieldToUpdateSQL(TCRFieldDesc FieldDesc, bool ModifiedFieldsOnly, int Index = -1)
        {
            if (ModifiedFieldsOnly && !FieldModified(FieldDesc))
                return;
            if (FFldSB.Length > 0)
                FFldSB.Append(", ");
            FFldSB.Append(GetActualFieldName(FieldDesc, false)).Append(" = ");
            AddParam(FFldSB, FieldDesc, TStatementType.stUpdate, TParamType.ptInput, Index);
        }
    }
}

namespace Devart.Dac
{
    using System;
    using System.Collections.Generic;
    using Borland.Vcl;

    /// <summary>A column of a query's select list: its name, the table it comes from (index into
    /// the query's tables), its expression and alias, and whether its details were read.</summary>
    public partial class TColumnInfo
    {
        public string Name = "";
        public string Table = "";
        public int TableIndex = -1;
        public string Expr = "";
        public string Alias = "";
        public bool Used;
        public bool Described;
    }

    public partial class TColumnsInfo
    {
        private readonly List<TColumnInfo> FItems = new List<TColumnInfo>();

        public int Count { get { return FItems.Count; } }
        public TColumnInfo this[int Index] { get { return FItems[Index]; } }
        public void Add(TColumnInfo Item) { FItems.Add(Item); }
        public void Insert(int Index, TColumnInfo Item) { FItems.Insert(Index, Item); }
        public void Clear() { FItems.Clear(); }
    }

    public partial class TCustomDADataSet
    {
        /// <summary>Moves to the first row whose fields (names separated by ';') hold the values
        /// (one value, or an array of them); false, at the end, when none does.</summary>
        public bool Locate(string KeyFields, object KeyValues, int Options)
        {
            string[] names = KeyFields.Split(';');
            object[] values = KeyValues as object[] ?? new[] { KeyValues };
            bool ignoreCase = (Options & 1) != 0;
            First();
            while (!Eof)
            {
                bool match = true;
                for (int i = 0; i < names.Length && match; i++)
                {
                    TField f = FieldByName(names[i].Trim());
                    object v = i < values.Length ? values[i] : null;
                    if (v == null || v is DBNull)
                        match = f.IsNull;
                    else
                        match = !f.IsNull && string.Equals(f.AsString, Convert.ToString(v), ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
                }
                if (match)
                    return true;
                Next();
            }
            return false;
        }
    }

    public partial class TCRConnectionPoolManager
    {
        /// <summary>The connection to keep in the pool when one is put back (the connection itself).</summary>
        protected internal virtual TCRConnection InternalCheckConnection(TCRConnection Connection)
        {
            return Connection;
        }
    }
}

namespace Devart.UniDac
{
    using System;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac;

}

namespace Devart.Dac
{
    public partial class TCRLoader
    {
        /// <summary>True when read-only fields of the table are left out of the columns loaded.</summary>
        protected internal bool FSkipReadOnlyFieldDescs;
    }

    public partial class TDAParam
    {
        /// <summary>True for a value of the national character set (NCHAR, NVARCHAR2, NCLOB).</summary>
        public bool National;
    }

    public partial class TDBAccessUtils
    {
        public static bool GetNational(MetaClass Self, TDAParam Param)
        {
            return Param.National;
        }
    }
}

namespace Devart.Dac.Units
{
    /// <summary>Unit CRConnectionPool: the connection pools and their manager.</summary>
    public sealed partial class CRConnectionPool
    {
    }

    /// <summary>Unit DASQLMonitor: the monitor of the SQL a program sends.</summary>
    public sealed partial class DASQLMonitor
    {
    }

    /// <summary>Unit DADump: the dump components and processors.</summary>
    public sealed partial class DADump
    {
    }
}

namespace Devart.Dac
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Borland.Delphi;
    using Borland.Vcl;

    /// <summary>A cursor a server opens for a program to fetch from (a REF CURSOR, a result set).</summary>
    public partial class TCRCursor : TSharedObject
    {
    }


    public partial class TDADataSetOptions
    {
        /// <summary>Fields take their origin (table.column) from the server's description.</summary>
        public bool FieldsOrigin;
    }

    public partial class TCustomDADataSet
    {
        /// <summary>True while cached changes are being written.</summary>
        protected internal bool FInCacheProcessing;
    }

    public partial class TDADataSetService
    {
        protected internal TField FKeyGeneratorField;
        /// <summary>The updating table was not in the query's FROM list but set by the user.</summary>
        protected internal bool FUpdTableIsArtificial;

        protected internal TCRCommand GetICommand()
        {
            return TDBAccessUtils.GetICommand(FDataSet);
        }

        protected internal void CheckIRecordSet()
        {
            if (GetIRecordSet() == null)
                throw new EDAError(0, "The data set has no record set");
        }

        protected internal bool IsInCacheProcessing()
        {
            return FDataSet.FInCacheProcessing;
        }


        /// <summary>The key fields of the updating table (fills them when not yet known).</summary>
        protected internal void GetKeyFieldDescs(out TCRFieldDesc[] KeyFieldDescs, bool ForceUseAllKeyFields)
        {
            FillKeyFieldDescs(out KeyFieldDescs, ForceUseAllKeyFields);
        }

        /// <summary>The primary key columns of a table as the server keeps them (names separated by
        /// ';'); a provider reads them from its dictionary, the base knows none.</summary>
        protected internal virtual string GetDBKeyList(string TableName)
        {
            return "";
        }
    }

    public partial class TDADataSetUpdater
    {
        /// <summary>Writes the identity value the server gave the new row into the data set's field.</summary>
        protected internal void SetIdentityFieldValue()
        {
            object v = null;
            TCRFieldDesc id = FService.FIdentityField;
            if (id == null || !GetIdentityFieldValue(ref v))
                return;
            TField f = FDataSet.GetField(id);
            if (f != null)
                f.Value = v;
        }
    }

    public partial class TDASQLGenerator
    {
        /// <summary>True while the SQL is generated for a designer (the statement only, no values).</summary>
        protected internal bool FDesignMode;

        /// <summary>Empties the statement being built.</summary>
        protected internal void Clear()
        {
            FHeaderSB.Length = 0;
            FFldSB.Length = 0;
            FMiddleSB.Length = 0;
            FFldParamSB.Length = 0;
            FCondSB.Length = 0;
            FFooterSB.Length = 0;
        }
    }

    public partial class TCRAlerter
    {
        public delegate void TCRAlerterErrorCallback(Exception E);

        /// <summary>Called with the error that stopped the listening.</summary>
        public TCRAlerterErrorCallback OnError;
    }

    public partial class TCRConnectionPoolManager
    {
        /// <summary>Clears the pools on another thread (the program goes on meanwhile).</summary>
        public void InternalAsyncClear()
        {
            System.Threading.ThreadPool.QueueUserWorkItem(delegate { InternalClear(); });
        }
    }

    public partial class TDBAccessUtils
    {
        /// <summary>The parameters of the data set (or SQL) an updater runs its SQL through.</summary>
        public static TDAParams GetParams(MetaClass Self, object Obj)
        {
            TCustomDADataSet ds = Obj as TCustomDADataSet;
            return ds == null ? null : ds.Params;
        }

        public static void SetKeyFields(MetaClass Self, TCustomDADataSet DataSet, string KeyFields)
        {
            DataSet.FKeyFields = KeyFields ?? "";
        }

        /// <summary>Makes the data set read its rows from a cursor the server opened.</summary>
        public static void SetCursor(MetaClass Self, TCustomDADataSet DataSet, TCRCursor Cursor)
        {
            DataSet.FCursor = Cursor;
        }
    }

    public partial class TCustomDADataSet
    {
        /// <summary>The cursor the data set reads from instead of running its SQL (set by SetCursor).</summary>
        protected internal TCRCursor FCursor;
    }
}

namespace Devart.Dac.Units
{
    public sealed partial class MemUtils
    {
    }
}
