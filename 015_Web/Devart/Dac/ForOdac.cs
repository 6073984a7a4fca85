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
                    Marshal.WriteInt16(Dest, 2 * d++, (short)13);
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
