// Devart.Dac, unit MemData: field and parameter descriptions, blobs, and TData, the in-memory store
// of a result's records. Each record is a block of unmanaged memory: the field values at their
// offsets (DataSize bytes), then one null flag per field (the indicator). Records are kept in blocks
// that hold several items; each item is an item header followed by the record.
namespace Devart.Dac
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Text;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac.Units;

    /// <summary>The description of one field (column) of a record.</summary>
    public partial class TFieldDesc : IDisposable
    {
        /// <summary>
        /// Name is how FindField locates a field, case-insensitively. ActualName is kept separately
        /// and is copied by Assign.
        /// </summary>
        public string Name = "";
        public string ActualName = "";
        public ushort DataType;
        public ushort SubDataType;
        public ushort Length;
        public ushort Size;
        /// <summary>
        /// Byte offset of the field's value within the record block, before the per-field null
        /// flags that follow the values.
        /// </summary>
        public int Offset;
        public ushort Scale;
        /// <summary>
        /// The 1-based position that TMemDataSet.GetFieldDesc uses to index the record set's
        /// fields.
        /// </summary>
        public ushort FieldNo;
        public ushort ActualFieldNo;
        public bool Fixed;
        public bool Required;
        public bool ReadOnly;
        public bool IsKey;
        public bool Hidden;
        public TFieldDescKind FieldDescKind = TFieldDescKind.fdkData;
        /// <summary>
        /// Not copied by Assign and cleared by Destroy, so a copied desc never inherits a parent.
        /// </summary>
        public TFieldDesc ParentField;

        public TFieldDesc()
        {
        }

        public bool HasParent { get { return ParentField != null; } }

        /// <summary>
        /// Copies every described attribute except ParentField. The copy keeps the source's offset
        /// and number, so it describes the same slot of the same record layout.
        /// </summary>
        public virtual void Assign(TFieldDesc Source)
        {
            Name = Source.Name;
            ActualName = Source.ActualName;
            DataType = Source.DataType;
            SubDataType = Source.SubDataType;
            Length = Source.Length;
            Size = Source.Size;
            Offset = Source.Offset;
            Scale = Source.Scale;
            FieldNo = Source.FieldNo;
            ActualFieldNo = Source.ActualFieldNo;
            Fixed = Source.Fixed;
            Required = Source.Required;
            ReadOnly = Source.ReadOnly;
            IsKey = Source.IsKey;
            Hidden = Source.Hidden;
            FieldDescKind = Source.FieldDescKind;
        }

        /// <summary>
        /// Drops only the parent link. A TFieldDesc holds no unmanaged memory of its own.
        /// </summary>
        public virtual void Destroy()
        {
            ParentField = null;
        }

        public void Dispose()
        {
            Destroy();
        }

        public void Free()
        {
            Dispose();
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>The fields of a record set, in order.</summary>
    public partial class TFieldDescs
    {
        /// <summary>
        /// Order matters: position i here is the field with FieldNo i + 1 when descs are numbered
        /// in order.
        /// </summary>
        private readonly List<TFieldDesc> FItems = new List<TFieldDesc>();

        public int Count { get { return FItems.Count; } }

        public TFieldDesc this[int Index] { get { return FItems[Index]; } set { FItems[Index] = value; } }

        public TFieldDesc Items(int Index)
        {
            return FItems[Index];
        }

        public int Add(TFieldDesc Item)
        {
            FItems.Add(Item);
            return FItems.Count - 1;
        }

        public void Insert(int Index, TFieldDesc Item)
        {
            FItems.Insert(Index, Item);
        }

        public int IndexOf(TFieldDesc Item)
        {
            return FItems.IndexOf(Item);
        }

        public void Remove(TFieldDesc Item)
        {
            FItems.Remove(Item);
        }

        /// <summary>
        /// Frees each desc before emptying the list, so a desc must not be kept or shared elsewhere
        /// after Clear.
        /// </summary>
        public void Clear()
        {
            foreach (TFieldDesc f in FItems)
                f.Free();
            FItems.Clear();
        }

        /// <summary>The field of that name (case-insensitive), or null.</summary>
        public TFieldDesc FindField(string Name)
        {
            // With duplicate names, the earliest desc wins.
            foreach (TFieldDesc f in FItems)
                if (string.Equals(f.Name, Name, StringComparison.OrdinalIgnoreCase))
                    return f;
            return null;
        }

        public TFieldDesc FieldByName(string Name)
        {
            TFieldDesc f = FindField(Name);
            // Unlike FindField, a missing name raises EDAError with code 0 instead of returning
            // null.
            if (f == null)
                throw new EDAError(0, string.Format("Field '{0}' not found", Name));
            return f;
        }

        public IEnumerator<TFieldDesc> GetEnumerator()
        {
            return FItems.GetEnumerator();
        }
    }

    /// <summary>A parameter of a command: name, direction, type and value.</summary>
    public partial class TParamDesc : IDisposable
    {
        protected internal string FName = "";
        protected internal ushort FDataType;
        protected internal TParamDirection FParamType = TParamDirection.pdInput;
        protected internal int FSize;
        /// <summary>
        /// Holds either a scalar value or an object such as a TBlob. FIsNull is tracked separately,
        /// so a held object can still report null.
        /// </summary>
        protected internal object FValue;
        protected internal bool FIsNull = true;
        protected internal bool FIsBound;

        public TParamDesc()
        {
        }

        public virtual string GetName() { return FName; }
        public virtual void SetName(string Value) { FName = Value; }
        public virtual ushort GetDataType() { return FDataType; }
        public virtual void SetDataType(ushort Value) { FDataType = Value; }
        public virtual TParamDirection GetParamType() { return FParamType; }
        public virtual void SetParamType(TParamDirection Value) { FParamType = Value; }
        public virtual int GetSize() { return FSize; }
        public virtual void SetSize(int Value) { FSize = Value; }

        public virtual object GetValue()
        {
            // A value flagged null reads as null even if FValue still holds something.
            return FIsNull ? null : FValue;
        }

        public virtual void SetValue(object Value)
        {
            FValue = Value;
            // Both null and DBNull mark the parameter null. Any other value, including an empty
            // string, clears the flag.
            FIsNull = Value == null || Value is DBNull;
        }

        public object Value { get { return GetValue(); } set { SetValue(value); } }

        public virtual bool GetNull()
        {
            // A blob counts as null only while the flag is set and the blob is empty. For example,
            // data written into the object from GetObject makes it non-null even though FIsNull is
            // still true.
            if (FValue is TBlob)
                return FIsNull && ((TBlob)FValue).Size == 0;
            return FIsNull;
        }

        public virtual void SetNull(bool Value)
        {
            FIsNull = Value;
        }

        /// <summary>The object a parameter holds (a blob), created for blob types on first use.</summary>
        public virtual object GetObject()
        {
            // The blob is created lazily and only for blob data types, as Unicode when the type is
            // dtWideMemo. Other types return FValue as it is, possibly null.
            if (FValue == null && MemData.IsBlobDataType(FDataType))
                FValue = new TBlob(FDataType == MemData.dtWideMemo);
            return FValue;
        }

        public virtual void SetObject(object Value)
        {
            // Unlike SetValue, this leaves FIsNull untouched.
            FValue = Value;
        }

        public virtual bool GetIsBound() { return FIsBound; }
        public virtual void SetIsBound(bool Value) { FIsBound = Value; }

        public virtual void Assign(TParamDesc Source)
        {
            FName = Source.FName;
            FDataType = Source.FDataType;
            FParamType = Source.FParamType;
            FSize = Source.FSize;
            // The value is copied by reference, so after Assign both descs hold the same object.
            // FIsBound is not copied.
            FValue = Source.FValue;
            FIsNull = Source.FIsNull;
        }

        public virtual void Destroy()
        {
            // A held shared object (a blob) is freed with the parameter; other values are just
            // dropped.
            TSharedObject o = FValue as TSharedObject;
            if (o != null)
                o.Free();
            FValue = null;
        }

        public void Dispose()
        {
            Destroy();
        }

        public void Free()
        {
            Dispose();
        }
    }

    /// <summary>The parameters of a command, in order.</summary>
    public partial class TParamDescs
    {
        /// <summary>
        /// Names may repeat. FindParam and ParamByName return the first of them, compared
        /// case-insensitively.
        /// </summary>
        private readonly List<TParamDesc> FItems = new List<TParamDesc>();

        public int Count { get { return FItems.Count; } }

        public TParamDesc this[int Index] { get { return FItems[Index]; } }

        public TParamDesc get_Items(int Index)
        {
            return FItems[Index];
        }

        public TParamDesc Items(int Index)
        {
            return FItems[Index];
        }

        public int Add(TParamDesc Item)
        {
            FItems.Add(Item);
            return FItems.Count - 1;
        }

        public int IndexOf(TParamDesc Item)
        {
            return FItems.IndexOf(Item);
        }

        public void Clear()
        {
            // Each desc is freed, which also frees any blob it holds, before the list is emptied.
            foreach (TParamDesc p in FItems)
                p.Free();
            FItems.Clear();
        }

        public TParamDesc FindParam(string Name)
        {
            foreach (TParamDesc p in FItems)
                if (string.Equals(p.GetName(), Name, StringComparison.OrdinalIgnoreCase))
                    return p;
            return null;
        }

        public TParamDesc ParamByName(string Name)
        {
            TParamDesc p = FindParam(Name);
            // A missing name raises EDAError with code 0; use FindParam to get null instead.
            if (p == null)
                throw new EDAError(0, string.Format("Parameter '{0}' not found", Name));
            return p;
        }

        public IEnumerator<TParamDesc> GetEnumerator()
        {
            return FItems.GetEnumerator();
        }
    }

    /// <summary>An object that records refer to by a GC handle (blobs): the record keeps the
    /// handle in four bytes, GetObject reads it back.</summary>
    public partial class TSharedObject : IDisposable
    {
        /// <summary>
        /// Allocated on first read of GCHandle, so an object that is never referred to from a
        /// record holds no handle.
        /// </summary>
        private GCHandle FHandle;
        /// <summary>
        /// Starts at 1 for the creator. Each AddRef needs a matching Release, and the last Release
        /// frees the object.
        /// </summary>
        private int FRefCount = 1;

        public GCHandle GCHandle
        {
            get
            {
                if (!FHandle.IsAllocated)
                    FHandle = GCHandle.Alloc(this);
                return FHandle;
            }
        }

        public static TSharedObject FromHandle(int Handle)
        {
            // A zero handle is how a record marks "no object", so it maps to null.
            if (Handle == 0)
                return null;
            // The int is widened back to a pointer for the lookup. A target of another type yields
            // null.
            return GCHandle.FromIntPtr(new IntPtr(Handle)).Target as TSharedObject;
        }

        public int RefCount { get { return FRefCount; } }

        public void AddRef()
        {
            FRefCount++;
        }

        public void Release()
        {
            // Frees at zero or below, so extra Release calls free again rather than throwing.
            if (--FRefCount <= 0)
                Free();
        }

        public virtual void Destroy()
        {
            // Only the GC handle is released. Managed data goes with the object once nothing
            // refers to it.
            if (FHandle.IsAllocated)
                FHandle.Free();
        }

        public void Dispose()
        {
            Destroy();
        }

        public void Free()
        {
            Dispose();
        }
    }

    /// <summary>A long value (BLOB or TEXT) held in memory as bytes; a Unicode blob holds UTF-16.</summary>
    public partial class TBlob : TSharedObject
    {
        /// <summary>
        /// Never null: a new, cleared or null-assigned blob holds an empty array, which is also
        /// what IsNull tests.
        /// </summary>
        protected internal byte[] FData = new byte[0];
        /// <summary>
        /// Snapshot taken by EnableRollback. It is non-null only between that call and Restore or
        /// Commit.
        /// </summary>
        protected internal byte[] FBackup;
        protected internal bool FIsUnicode;
        public bool RollbackEnabled;

        public TBlob()
        {
        }

        public TBlob(bool IsUnicode)
        {
            FIsUnicode = IsUnicode;
        }

        public bool IsUnicode { get { return FIsUnicode; } set { FIsUnicode = value; } }

        public uint Size { get { return GetSize(); } }

        public bool IsNull { get { return FData.Length == 0; } }

        public virtual void Clear()
        {
            FData = new byte[0];
        }

        /// <summary>Writes Count bytes from Source at Position, growing the blob as needed.</summary>
        public virtual void Write(uint Position, uint Count, IntPtr Source)
        {
            // Grows the array to exactly Position + Count. For example, writing 5 bytes at
            // position 10 of an 8-byte blob resizes it to 15, and bytes 8 and 9 become zero.
            if (Position + Count > FData.Length)
                Array.Resize(ref FData, (int)(Position + Count));
            if (Count > 0)
                Marshal.Copy(Source, FData, (int)Position, (int)Count);
        }

        public void Write(uint Position, uint Count, byte[] Source, int SourceOffset)
        {
            if (Position + Count > FData.Length)
                Array.Resize(ref FData, (int)(Position + Count));
            Buffer.BlockCopy(Source, SourceOffset, FData, (int)Position, (int)Count);
        }

        public virtual uint Read(uint Position, uint Count, IntPtr Dest)
        {
            // Reading at or past the end copies nothing and returns 0.
            if (Position >= FData.Length)
                return 0;
            // A Count of 0 means "to the end", and any count is capped at the bytes remaining. For
            // example, Read(90, 20) on a 100-byte blob copies and returns 10.
            uint n = Math.Min(Count == 0 ? (uint)FData.Length : Count, (uint)FData.Length - Position);
            Marshal.Copy(FData, (int)Position, Dest, (int)n);
            return n;
        }

        public byte[] AsBytes
        {
            // Returns a copy, so changing the array does not change the blob. The setter likewise
            // stores a copy of the caller's array.
            get { return (byte[])FData.Clone(); }
            set { FData = value == null ? new byte[0] : (byte[])value.Clone(); }
        }

        public string AsString
        {
            // Unicode blobs decode as UTF-16, others with the system's default code page. The same
            // bytes therefore read differently if IsUnicode changes after writing.
            get { return FIsUnicode ? Encoding.Unicode.GetString(FData) : Encoding.Default.GetString(FData); }
            set { FData = value == null ? new byte[0] : (FIsUnicode ? Encoding.Unicode.GetBytes(value) : Encoding.Default.GetBytes(value)); }
        }

        public string AsAnsiString
        {
            get { return AsString; }
            set { AsString = value; }
        }

        public string AsWideString
        {
            get { return FIsUnicode ? Encoding.Unicode.GetString(FData) : Encoding.Default.GetString(FData); }
            set { FData = value == null ? new byte[0] : (FIsUnicode ? Encoding.Unicode.GetBytes(value) : Encoding.Default.GetBytes(value)); }
        }

        public void Assign(TBlob Source)
        {
            // A null source empties the blob but keeps its IsUnicode setting.
            if (Source == null)
            {
                Clear();
                return;
            }
            FIsUnicode = Source.FIsUnicode;
            // The data is cloned, so later writes to either blob leave the other unchanged.
            FData = (byte[])Source.FData.Clone();
        }

        /// <summary>Keeps the value so that Restore can undo later writes (when RollbackEnabled).</summary>
        public void EnableRollback()
        {
            // Takes a snapshot only when RollbackEnabled is set; otherwise there is nothing for
            // Restore to undo.
            if (RollbackEnabled)
                FBackup = (byte[])FData.Clone();
        }

        public void Restore()
        {
            // With no snapshot, the data is left as it is. Either way the snapshot is dropped, so
            // a second Restore does nothing.
            if (FBackup != null)
                FData = FBackup;
            FBackup = null;
        }

        public virtual void Commit()
        {
            FBackup = null;
        }
    }

    /// <summary>A long value that may be held compressed; here it is kept as given.</summary>
    public partial class TCompressedBlob : TBlob
    {
        public TCompressedBlob()
        {
        }

        public TCompressedBlob(bool IsUnicode) : base(IsUnicode)
        {
        }
    }

    /// <summary>A pointer to a block of records (see TBlockManager).</summary>
    public struct PBlockHeader
    {
        public IntPtr Ptr;
        public PBlockHeader(IntPtr p) { Ptr = p; }
        public static explicit operator PBlockHeader(IntPtr p) { return new PBlockHeader(p); }
        public static explicit operator IntPtr(PBlockHeader p) { return p.Ptr; }
        public bool IsNil { get { return Ptr == IntPtr.Zero; } }
    }

    /// <summary>A pointer to one record's item header (see TBlockManager).</summary>
    public struct PItemHeader
    {
        public IntPtr Ptr;
        public PItemHeader(IntPtr p) { Ptr = p; }
        public static explicit operator PItemHeader(IntPtr p) { return new PItemHeader(p); }
        public static explicit operator IntPtr(PItemHeader p) { return p.Ptr; }
        public bool IsNil { get { return Ptr == IntPtr.Zero; } }
        public static bool operator ==(PItemHeader a, PItemHeader b) { return a.Ptr == b.Ptr; }
        public static bool operator !=(PItemHeader a, PItemHeader b) { return a.Ptr != b.Ptr; }
        public override bool Equals(object o) { return o is PItemHeader && ((PItemHeader)o).Ptr == Ptr; }
        public override int GetHashCode() { return Ptr.GetHashCode(); }
    }

    /// <summary>
    /// Allocates records in blocks of unmanaged memory.
    /// Block header: Next (pointer), ItemCount (int), UsedItems (int).
    /// Item header: Block, Prev, Next (pointers), Flag (int), then the record of RecordSize bytes.
    /// </summary>
    public partial class TBlockManager
    {
        /// <summary>
        /// A block header holds Next at offset 0, then ItemCount and UsedItems as two ints. That is
        /// 16 bytes on a 64-bit process.
        /// </summary>
        public static readonly int BlockHeaderSize = IntPtr.Size + 8;
        /// <summary>
        /// Three pointers (Block, Prev, Next), then eight bytes starting with the Flag int. That is
        /// 32 bytes on a 64-bit process, before the record.
        /// </summary>
        public static readonly int ItemHeaderSize = IntPtr.Size * 3 + 8;
        /// <summary>
        /// Multiples of IntPtr.Size: Prev sits one pointer into the item header and Next two. Block
        /// is at offset 0.
        /// </summary>
        private const int OffPrev = 1, OffNext = 2;

        public int RecordSize;
        /// <summary>
        /// Head of a singly linked list of blocks, chained through each block header's Next field
        /// at offset 0.
        /// </summary>
        private IntPtr FFirstBlock;

        public PBlockHeader FirstBlock { get { return (PBlockHeader)FFirstBlock; } }

        public int ItemSize { get { return ItemHeaderSize + RecordSize; } }

        /// <summary>A new block for Count records, not yet linked into the manager.</summary>
        public void AllocBlock(out PBlockHeader Block, int Count)
        {
            // For example, 10 records of RecordSize 100 on a 64-bit process take 16 + 10 * (32 +
            // 100) = 1336 bytes.
            int size = BlockHeaderSize + Count * ItemSize;
            IntPtr p = Marshal.AllocHGlobal(size);
            // Zero-filling starts UsedItems at 0 and leaves every item's links and Flag empty, so
            // items need no further setup before use.
            MemUtils.FillChar(p, size, 0);
            Marshal.WriteInt32(p, IntPtr.Size, Count);
            Block = (PBlockHeader)p;
        }

        /// <summary>Links a block into the manager's list of blocks.</summary>
        public void AddBlock(PBlockHeader Block)
        {
            // Pushes at the front, so blocks are listed newest first.
            Marshal.WriteIntPtr(Block.Ptr, FFirstBlock);
            FFirstBlock = Block.Ptr;
        }

        /// <summary>The Index-th item of a block (counted from 0), marked used.</summary>
        public PItemHeader GetItem(PBlockHeader Block, int Index)
        {
            IntPtr item = IntPtr.Add(Block.Ptr, BlockHeaderSize + Index * ItemSize);
            // Each item records its block so the block can be found from the item alone.
            Marshal.WriteIntPtr(item, Block.Ptr);
            int used = Marshal.ReadInt32(Block.Ptr, IntPtr.Size + 4);
            // UsedItems is a high-water mark. Taking item 4 of an unused block sets it to 5, and
            // taking a lower index later does not lower it.
            if (Index + 1 > used)
                Marshal.WriteInt32(Block.Ptr, IntPtr.Size + 4, Index + 1);
            return (PItemHeader)item;
        }

        public int ItemCount(PBlockHeader Block)
        {
            return Marshal.ReadInt32(Block.Ptr, IntPtr.Size);
        }

        public int UsedItems(PBlockHeader Block)
        {
            return Marshal.ReadInt32(Block.Ptr, IntPtr.Size + 4);
        }

        public void FreeBlock(PBlockHeader Block)
        {
            // A nil block is ignored.
            if (Block.IsNil)
                return;
            IntPtr prev = IntPtr.Zero, b = FFirstBlock;
            while (b != IntPtr.Zero && b != Block.Ptr)
            {
                prev = b;
                b = Marshal.ReadIntPtr(b);
            }
            // A block not in the list is still freed, just not unlinked.
            if (b != IntPtr.Zero)
            {
                if (prev == IntPtr.Zero)
                    FFirstBlock = Marshal.ReadIntPtr(b);
                else
                    Marshal.WriteIntPtr(prev, Marshal.ReadIntPtr(b));
            }
            Marshal.FreeHGlobal(Block.Ptr);
        }

        public void FreeAllBlocks()
        {
            IntPtr b = FFirstBlock;
            while (b != IntPtr.Zero)
            {
                // Next is read before the block is freed, since it lives inside the freed memory.
                IntPtr next = Marshal.ReadIntPtr(b);
                Marshal.FreeHGlobal(b);
                b = next;
            }
            // The list is emptied, so items obtained from these blocks must not be used
            // afterwards.
            FFirstBlock = IntPtr.Zero;
        }

        /// <summary>The record data of an item.</summary>
        public static IntPtr RecordOf(PItemHeader Item)
        {
            // The record begins right after the item header. Copies move RecordSize bytes from
            // there and never touch the links.
            return IntPtr.Add(Item.Ptr, ItemHeaderSize);
        }

        public static PItemHeader Prev(PItemHeader Item) { return (PItemHeader)Marshal.ReadIntPtr(Item.Ptr, IntPtr.Size * OffPrev); }
        public static PItemHeader Next(PItemHeader Item) { return (PItemHeader)Marshal.ReadIntPtr(Item.Ptr, IntPtr.Size * OffNext); }
        public static void SetPrev(PItemHeader Item, PItemHeader Value) { Marshal.WriteIntPtr(Item.Ptr, IntPtr.Size * OffPrev, Value.Ptr); }
        public static void SetNext(PItemHeader Item, PItemHeader Value) { Marshal.WriteIntPtr(Item.Ptr, IntPtr.Size * OffNext, Value.Ptr); }
        public static int Flag(PItemHeader Item) { return Marshal.ReadInt32(Item.Ptr, IntPtr.Size * 3); }
        public static void SetFlag(PItemHeader Item, int Value) { Marshal.WriteInt32(Item.Ptr, IntPtr.Size * 3, Value); }

        /// <summary>Copies an item's record into RecBuf.</summary>
        public void GetRecord(PItemHeader Item, IntPtr RecBuf)
        {
            MemUtils.CopyBuffer(RecordOf(Item), RecBuf, RecordSize);
        }

        public void PutRecord(PItemHeader Item, IntPtr RecBuf)
        {
            MemUtils.CopyBuffer(RecBuf, RecordOf(Item), RecordSize);
        }
    }

    /// <summary>Strings kept outside the records (long values): the record holds the pointer.</summary>
    public partial class TStringHeap
    {
        /// <summary>
        /// Every buffer handed out is tracked here and freed only by Clear. Pointers kept in
        /// records become invalid after it.
        /// </summary>
        private readonly List<IntPtr> FBufs = new List<IntPtr>();

        public IntPtr NewBuf(int Size)
        {
            // At least one byte is allocated, so even a zero size gives a usable pointer.
            IntPtr p = Marshal.AllocHGlobal(Math.Max(1, Size));
            FBufs.Add(p);
            return p;
        }

        /// <summary>A copy of the zero-terminated string at Source (Len bytes, or up to the zero when
        /// Len is -1), without trailing blanks when TrimFixedChar.</summary>
        public IntPtr AllocStr(IntPtr Source, bool Trim, int Len)
        {
            if (Source == IntPtr.Zero)
                return IntPtr.Zero;
            if (Len < 0)
            {
                // A negative Len means "measure": the bytes are counted up to the first zero byte.
                Len = 0;
                while (Marshal.ReadByte(Source, Len) != 0)
                    Len++;
            }
            // Only trailing spaces are removed. For example, "AB  " becomes two bytes plus the
            // terminator.
            if (Trim)
                while (Len > 0 && Marshal.ReadByte(Source, Len - 1) == (byte)' ')
                    Len--;
            IntPtr p = NewBuf(Len + 1);
            MemUtils.CopyBuffer(Source, p, Len);
            // The copy is always zero-terminated, even when Len was given and the source had no
            // zero.
            Marshal.WriteByte(p, Len, 0);
            return p;
        }

        public void Clear()
        {
            // Frees every buffer from NewBuf and AllocStr at once; individual strings are never
            // freed.
            foreach (IntPtr p in FBufs)
                Marshal.FreeHGlobal(p);
            FBufs.Clear();
        }
    }
}
