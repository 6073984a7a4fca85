// Members of the Devart.Dac base that the SQL Server provider (Web/src/Devart/Sdac) calls and the
// base files lack: record bookmarks (PRecBookmark: the record's item and its order in the record
// list), the distributed transaction a connection enlists in (TMTSTransaction), the record list's
// steps a provider's record set refines (InternalAppend, InternalUpdate, InternalDelete, local
// sorting by index fields), metadata fields, unmanaged-memory helpers and access to data sets.
namespace Devart.Dac
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac.Units;

    /// <summary>A bookmark of a record: a pointer to an unmanaged TRecBookmark
    /// (RefreshIteration: int, Item: item header, Order: int, its place counted from 1).</summary>
    public struct PRecBookmark
    {
        public IntPtr Ptr;

        public static readonly int Size = 8 + IntPtr.Size;
        private static readonly int ItemOffset = IntPtr.Size;
        private static readonly int OrderOffset = 2 * IntPtr.Size;

        public PRecBookmark(IntPtr p) { Ptr = p; }
        public static explicit operator PRecBookmark(IntPtr p) { return new PRecBookmark(p); }
        public static explicit operator IntPtr(PRecBookmark p) { return p.Ptr; }

        public int RefreshIteration
        {
            get { return Marshal.ReadInt32(Ptr, 0); }
            set { Marshal.WriteInt32(Ptr, 0, value); }
        }

        public PItemHeader Item
        {
            get { return new PItemHeader(Marshal.ReadIntPtr(Ptr, ItemOffset)); }
            set { Marshal.WriteIntPtr(Ptr, ItemOffset, value.Ptr); }
        }

        public int Order
        {
            get { return Marshal.ReadInt32(Ptr, OrderOffset); }
            set { Marshal.WriteInt32(Ptr, OrderOffset, value); }
        }
    }

    public partial class TData
    {
        /// <summary>Writes the current record's bookmark into Bookmark.</summary>
        public virtual void GetBookmark(PRecBookmark Bookmark)
        {
            Bookmark.RefreshIteration = 0;
            Bookmark.Item = FCurrentIndex >= 0 && FCurrentIndex < FItems.Count ? FItems[FCurrentIndex] : default(PItemHeader);
            Bookmark.Order = FCurrentIndex + 1;
        }

        /// <summary>Makes the bookmarked record current: found by its item, else by its order.</summary>
        public virtual void SetToBookmark(PRecBookmark Bookmark)
        {
            int index = Bookmark.Item.IsNil ? -1 : FItems.IndexOf(Bookmark.Item);
            if (index < 0)
                index = Bookmark.Order - 1;
            if (index >= 0 && index < FItems.Count)
            {
                FCurrentIndex = index;
                FBOF = false;
                FEOF = false;
            }
        }

        /// <summary>-1, 0 or 1 as Bookmark1 stands before, at or after Bookmark2; a nil bookmark
        /// comes before any other.</summary>
        public virtual int CompareBookmarks(PRecBookmark Bookmark1, PRecBookmark Bookmark2)
        {
            bool nil1 = Bookmark1.Ptr == IntPtr.Zero, nil2 = Bookmark2.Ptr == IntPtr.Zero;
            if (nil1 || nil2)
                return nil1 == nil2 ? 0 : (nil1 ? -1 : 1);
            return Bookmark1.Order.CompareTo(Bookmark2.Order);
        }
    }


    public partial class TData
    {
        protected internal string FIndexFieldNames = "";

        /// <summary>Adds RecBuf to the record list as its last record and makes it current.</summary>
        protected virtual void InternalAppend(IntPtr RecBuf)
        {
            PBlockHeader block;
            BlockMan.AllocBlock(out block, 1);
            AddItems(block, 1);
            FCurrentIndex = FItems.Count - 1;
            BlockMan.PutRecord(FItems[FCurrentIndex], RecBuf);
        }

        /// <summary>Writes RecBuf over the current record.</summary>
        protected virtual void InternalUpdate(IntPtr RecBuf)
        {
            BlockMan.PutRecord(FItems[FCurrentIndex], RecBuf);
        }

        /// <summary>Deletes the current record where the provider keeps it (RemoveRecord then drops it
        /// from the list); the base keeps records only in the list, so there must be one.</summary>
        protected virtual void InternalDelete()
        {
            if (FCurrentIndex < 0 || FCurrentIndex >= FItems.Count)
                throw new ArgumentOutOfRangeException("RecNo", "No current record");
        }

        /// <summary>Drops the current record from the record list (and frees its blobs).</summary>
        public virtual void RemoveRecord()
        {
            if (FCurrentIndex < 0 || FCurrentIndex >= FItems.Count)
                return;
            PItemHeader item = FItems[FCurrentIndex];
            PItemHeader prev = TBlockManager.Prev(item), next = TBlockManager.Next(item);
            if (!prev.IsNil)
                TBlockManager.SetNext(prev, next);
            if (!next.IsNil)
                TBlockManager.SetPrev(next, prev);
            FreeComplexFields(TBlockManager.RecordOf(item), true);
            FItems.RemoveAt(FCurrentIndex);
            FRecordCount = FItems.Count;
            if (FCurrentIndex >= FItems.Count)
                FCurrentIndex = FItems.Count - 1;
        }

        /// <summary>Closes and opens again, reading the rows anew.</summary>
        public virtual void Reopen()
        {
            Close();
            Open();
        }

        /// <summary>The fields the records are sorted on locally ("A;B DESC"); sorts at once.</summary>
        public virtual void SetIndexFieldNames(string Value)
        {
            FIndexFieldNames = Value ?? "";
            SortItems();
        }

        public string IndexFieldNames { get { return FIndexFieldNames; } }

        /// <summary>Sorts the record list on the index fields (each ascending unless " DESC"
        /// follows its name; nulls first), keeping the order of equal records.</summary>
        public virtual void SortItems()
        {
            List<KeyValuePair<ushort, bool>> keys = new List<KeyValuePair<ushort, bool>>();
            foreach (string part in FIndexFieldNames.Split(';'))
            {
                string name = part.Trim();
                if (name.Length == 0)
                    continue;
                bool desc = false;
                string upper = name.ToUpperInvariant();
                if (upper.EndsWith(" DESC"))
                {
                    desc = true;
                    name = name.Substring(0, name.Length - 5).Trim();
                }
                else if (upper.EndsWith(" ASC"))
                    name = name.Substring(0, name.Length - 4).Trim();
                keys.Add(new KeyValuePair<ushort, bool>(FieldByName(name).FieldNo, desc));
            }
            if (keys.Count == 0 || FItems.Count < 2)
                return;
            PItemHeader current = FCurrentIndex >= 0 && FCurrentIndex < FItems.Count ? FItems[FCurrentIndex] : default(PItemHeader);
            List<KeyValuePair<int, PItemHeader>> order = new List<KeyValuePair<int, PItemHeader>>();
            for (int i = 0; i < FItems.Count; i++)
                order.Add(new KeyValuePair<int, PItemHeader>(i, FItems[i]));
            order.Sort(delegate (KeyValuePair<int, PItemHeader> a, KeyValuePair<int, PItemHeader> b)
            {
                foreach (KeyValuePair<ushort, bool> k in keys)
                {
                    object va = null, vb = null;
                    GetFieldAsVariant(k.Key, TBlockManager.RecordOf(a.Value), ref va);
                    GetFieldAsVariant(k.Key, TBlockManager.RecordOf(b.Value), ref vb);
                    int c = CompareValues(va, vb);
                    if (c != 0)
                        return k.Value ? -c : c;
                }
                return a.Key.CompareTo(b.Key);
            });
            FItems.Clear();
            for (int i = 0; i < order.Count; i++)
            {
                PItemHeader item = order[i].Value;
                TBlockManager.SetPrev(item, i > 0 ? order[i - 1].Value : default(PItemHeader));
                TBlockManager.SetNext(item, i + 1 < order.Count ? order[i + 1].Value : default(PItemHeader));
                FItems.Add(item);
            }
            if (!current.IsNil)
                FCurrentIndex = FItems.IndexOf(current);
        }

        private static int CompareValues(object A, object B)
        {
            bool nullA = A == null || A is DBNull, nullB = B == null || B is DBNull;
            if (nullA || nullB)
                return nullA == nullB ? 0 : (nullA ? -1 : 1);
            if (A is string || B is string)
                return string.Compare(Convert.ToString(A, CultureInfo.InvariantCulture), Convert.ToString(B, CultureInfo.InvariantCulture), StringComparison.Ordinal);
            IComparable ca = A as IComparable;
            if (ca != null && A.GetType() == B.GetType())
                return ca.CompareTo(B);
            return Convert.ToDecimal(A, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(B, CultureInfo.InvariantCulture));
        }

        /// <summary>Creates the blob of one blob field of a record (FieldIndex from 0).</summary>
        public virtual void CreateComplexField(IntPtr RecBuf, int FieldIndex, bool WithBlob)
        {
            TFieldDesc f = FFields[FieldIndex];
            if (WithBlob && f.FieldDescKind != TFieldDescKind.fdkCalculated && MemData.IsBlobDataType(f.DataType)
                && Marshal.ReadInt32(RecBuf, f.Offset) == 0)
                SetObject(f.FieldNo, RecBuf, new TBlob(f.DataType == MemData.dtWideMemo));
        }
    }

    public partial class TData
    {
        protected internal bool FUniDirectional;
        protected internal bool FTrimVarChar;

        /// <summary>Records are read forward only and not kept.</summary>
        public bool UniDirectional { get { return FUniDirectional; } set { FUniDirectional = value; } }
        /// <summary>Trailing blanks are cut from variable-length strings.</summary>
        public bool TrimVarChar { get { return FTrimVarChar; } set { FTrimVarChar = value; } }

        /// <summary>The current record's item (nil before the first and after the last).</summary>
        public PItemHeader CurrentItem
        {
            get { return FCurrentIndex >= 0 && FCurrentIndex < FItems.Count ? FItems[FCurrentIndex] : default(PItemHeader); }
            set { FCurrentIndex = value.IsNil ? -1 : FItems.IndexOf(value); }
        }
    }

    public partial class TCRConnection
    {
        /// <summary>The connection is opened for each operation and closed after it.</summary>
        public bool DisconnectedMode { get { return FDisconnectedMode; } set { FDisconnectedMode = value; } }
    }

    public partial class TCRRecordSet
    {
        public partial class __na904367952fb923b78345f4c
        {
            /// <summary>True for the data types whose values are kept as blobs.</summary>
            public virtual bool IsBlobFieldType(ushort DataType)
            {
                return MemData.IsBlobDataType(DataType);
            }
        }
    }

    public abstract partial class TCRLoader
    {
    }

    public partial class TFieldDescs
    {
        public TFieldDesc get_Items(int Index)
        {
            return this[Index];
        }
    }

    public partial class TParamDescs
    {
        public void Free()
        {
            Clear();
        }
    }

    public partial class TBlob
    {
        /// <summary>True when the blob keeps a copy to restore (rollback is enabled and it was changed).</summary>
        public bool CanRollback()
        {
            return RollbackEnabled && FBackup != null;
        }
    }

    public partial class TStringHeap
    {
        /// <summary>Set when several threads allocate from the heap (a background fetch): allocations lock it.</summary>
        public bool ThreadSafety;

        /// <summary>A copy of the UTF-16 string at Source (Len characters, or up to the zero when Len
        /// is -1), without trailing blanks when Trim, zero-terminated.</summary>
        public IntPtr AllocWideStr(IntPtr Source, bool Trim, int Len)
        {
            if (Source == IntPtr.Zero)
                return IntPtr.Zero;
            if (Len < 0)
            {
                Len = 0;
                while (Marshal.ReadInt16(Source, Len * 2) != 0)
                    Len++;
            }
            if (Trim)
                while (Len > 0 && Marshal.ReadInt16(Source, (Len - 1) * 2) == (short)' ')
                    Len--;
            IntPtr p;
            if (ThreadSafety)
                lock (this)
                    p = NewBuf(Len * 2 + 2);
            else
                p = NewBuf(Len * 2 + 2);
            MemUtils.CopyBuffer(Source, p, Len * 2);
            Marshal.WriteInt16(p, Len * 2, 0);
            return p;
        }
    }

    /// <summary>A variant value a record refers to (a sql_variant column).</summary>
    public partial class TVariantObject : TSharedObject
    {
        public object Value;
    }

    public partial class TCRMetaData
    {
        /// <summary>Adds a field to the metadata rows being built.</summary>
        protected internal TFieldDesc AddField(string Name, int DataType, int Length = 0)
        {
            return FMemData.AddField(Name, (ushort)DataType, Length);
        }


        public void GetMetaDataKindsList(TStringList List)
        {
            InternalGetMetaDataKindsList(List);
        }
    }

    public partial class TDAMetaData
    {
        public TCustomDAConnection Connection { get { return FConnection; } set { FConnection = value; } }
    }

    public abstract partial class TDADumpProcessor
    {
        /// <summary>A name quoted with the server's quotes (each part of a qualified name).</summary>
        protected internal string QuoteName(string AName)
        {
            return SQLInfo().NormalizeName(AName, true);
        }

        /// <summary>Adds each line of Lines to the dump.</summary>
        protected void Add(TStrings Lines)
        {
            for (int i = 0; i < Lines.Count; i++)
                Add(Lines.get_Strings(i));
        }
    }

    public partial class TCustomDADataSet
    {
        protected internal bool FParamCheck = true;

        /// <summary>Whether the SQL's parameters are taken into Params when the SQL is set.</summary>
        public bool ParamCheck { get { return FParamCheck; } set { FParamCheck = value; } }
        public int ParamCount { get { return FParams.Count; } }
    }

    public partial class TDBAccessUtils
    {
        /// <summary>The identity (auto-increment) field the data set's service detected, or null.</summary>
        public static TCRFieldDesc GetIdentityField(TMetaClass Self, TCustomDADataSet DataSet)
        {
            TDADataSetService service = DataSet.FDataSetService as TDADataSetService;
            return service == null ? null : service.IdentityField;
        }

        /// <summary>Opens the connection (when closed) and gives it back.</summary>
        public static TCustomDAConnection OpenIConnection(TCustomDAConnection Connection)
        {
            if (!Connection.Connected)
                Connection.Open();
            return Connection;
        }

        public static TCRConnection IConnection(TCustomDAConnection Connection)
        {
            return Connection.IConnection;
        }

        /// <summary>The SQL of an update query (a data set or an SQL component).</summary>
        public static TStrings GetSQL(object Obj)
        {
            TCustomDADataSet ds = Obj as TCustomDADataSet;
            return ds != null ? ds.SQL : ((TCustomDASQL)Obj).SQL;
        }

        public static TDAParams GetParams(object Obj)
        {
            TCustomDADataSet ds = Obj as TCustomDADataSet;
            return ds != null ? ds.Params : ((TCustomDASQL)Obj).Params;
        }

        /// <summary>Opens an update query that is a data set.</summary>
        public static void Open(object Obj)
        {
            ((TCustomDADataSet)Obj).Open();
        }
    }

    public partial class TCustomDAUpdateSQL
    {
        public TStrings get_SQL(TUpdateKind UpdateKind)
        {
            switch (UpdateKind)
            {
                case TUpdateKind.ukInsert: return InsertSQL;
                case TUpdateKind.ukDelete: return DeleteSQL;
                default: return ModifySQL;
            }
        }
    }

    public partial class TDASQLGenerator
    {
        /// <summary>The statement from its parts.</summary>
        protected internal virtual string AssembleSB(TStatementType StatementType)
        {
            return FHeaderSB.ToString() + FFldSB + FMiddleSB + FFldParamSB + FCondSB + FFooterSB;
        }


        /// <summary>The field list of a refresh: the data fields as the SQL names them.</summary>
        protected internal virtual void GenerateRefreshSQLSelectPart(TKeyAndDataFields KeyAndDataFields)
        {
            foreach (TCRFieldDesc f in KeyAndDataFields.DataFieldDescs ?? new TCRFieldDesc[0])
            {
                if (FFldSB.Length > 0)
                    FFldSB.Append(", ");
                FFldSB.Append(GetActualFieldName(f, true));
            }
        }

        protected internal TCRRecordSet GetIRecordSet()
        {
            return FService.GetIRecordSet();
        }

    }

    public partial class TDADataSetUpdater
    {
        protected internal void SetRowsAffected(int Value)
        {
            FDataSet.FRowsAffected = Value;
        }

        /// <summary>The SQL the user gave for a kind of statement ("" when it is generated).</summary>
        protected internal string GetUpdateSQL(TStatementType StatementType)
        {
            switch (StatementType)
            {
                case TStatementType.stInsert: return FDataSet.SQLInsert.Text;
                case TStatementType.stUpdate: return FDataSet.SQLUpdate.Text;
                case TStatementType.stDelete: return FDataSet.SQLDelete.Text;
                case TStatementType.stRefresh: return FDataSet.SQLRefresh.Text;
                case TStatementType.stLock: return FDataSet.SQLLock.Text;
                default: return "";
            }
        }

    }

    public partial class TSQLParser
    {
        /// <summary>How much of the SQL a parser reads: plain statements, or the provider's extended syntax.</summary>
        public enum TSQLType { stSimple, stAdvanced }
    }
}

namespace Devart.Dac.Units
{
    using System;
    using System.Runtime.InteropServices;
    using Borland.Vcl;

    /// <summary>The unit of the script classes (TDAScript, TDAScriptProcessor).</summary>
    public sealed partial class DAScript
    {
    }

    public sealed partial class DBAccess
    {
        /// <summary>_AddWhere with the parser given by its class.</summary>
        public static string _AddWhere(string SQL, string Condition, Type ParserType, bool CleanCondition)
        {
            return _AddWhere(SQL, Condition, (TSQLParser.MetaClass)Borland.Delphi.TMetaClass.Of(ParserType));
        }

        /// <summary>_SetOrderBy with the base SQL parser.</summary>
        public static string _SetOrderBy(string SQL, string Fields, TSQLParser.TSQLType SQLType)
        {
            return _SetOrderBy(SQL, Fields, TSQLParser.MetaClass.Instance);
        }
    }

    public sealed partial class MemUtils
    {
        /// <summary>The OLE VARIANT at P as a value.</summary>
        public static object GetOleVariant(IntPtr P)
        {
            return Marshal.GetObjectForNativeVariant(P);
        }

        /// <summary>Writes Value as an OLE VARIANT at P.</summary>
        public static void SetOleVariant(IntPtr P, object Value)
        {
            Marshal.GetNativeVariantForObject(Value is DBNull ? null : Value, P);
        }

        [DllImport("oleaut32.dll", EntryPoint = "VariantClear")]
        private static extern int VariantClear(IntPtr pvarg);

        /// <summary>Frees what the OLE VARIANT at P holds (a string, an interface) and empties it.</summary>
        public static void OleVarClear(IntPtr P)
        {
            try
            {
                VariantClear(P);
            }
            catch (DllNotFoundException)
            {
                // Without OLE Automation nothing was allocated by it: the VARIANT is just emptied.
            }
            catch (EntryPointNotFoundException)
            {
            }
            FillChar(P, 16, 0);
        }

        public static string AnsiUpperCase(string S)
        {
            return (S ?? "").ToUpper();
        }

        /// <summary>Copies at most MaxLen bytes of the zero-terminated string at Source to Dest, zero-terminated.</summary>
        public static IntPtr StrLCopy(IntPtr Dest, IntPtr Source, int MaxLen)
        {
            int i = 0;
            for (; i < MaxLen; i++)
            {
                byte b = Marshal.ReadByte(Source, i);
                if (b == 0)
                    break;
                Marshal.WriteByte(Dest, i, b);
            }
            Marshal.WriteByte(Dest, i, 0);
            return Dest;
        }
    }
}
