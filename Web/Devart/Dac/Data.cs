// Devart.Dac, unit MemData: TData, the records of an open result in memory, their layout, the record
// list, and reading and writing field values in a record buffer.
namespace Devart.Dac
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Text;
    using Devart.Dac.Units;

    /// <summary>
    /// DoBeforeFetch sets Cancel to false before calling the handler, so a missing handler never
    /// cancels.
    /// </summary>
    public delegate void TBeforeFetchProc(out bool Cancel);
    public delegate void TAfterFetchProc();

    public abstract partial class TData : IDisposable
    {
        protected internal TFieldDescs FFields = new TFieldDescs();
        /// <summary>
        /// The sum of the field sizes; the null indicator bytes start at this offset in every
        /// record.
        /// </summary>
        protected internal int FDataSize;
        /// <summary>
        /// DataSize plus the indicator bytes; InitRecordLayout passes it to BlockMan so that stored
        /// records match record buffers.
        /// </summary>
        protected internal int FRecordSize;
        protected internal bool FActive;
        protected internal bool FPrepared;
        /// <summary>
        /// Starts true so that FetchAll does nothing before Open; Open sets it to false.
        /// </summary>
        protected internal bool FEOF = true;
        protected internal bool FBOF = true;
        protected internal int FRecordCount;
        /// <summary>
        /// When true, Open reads every row at once; otherwise SetRecNo fetches rows on demand.
        /// </summary>
        protected internal bool FFetchAll = true;
        protected internal int FFetchRows = 25;
        protected internal bool FFlatBuffers;
        protected internal bool FLongStrings = true;
        protected internal bool FTrimFixedChar = true;
        protected internal bool FWaitForFetchBreak;
        protected internal bool Disposed_;
        protected internal TBlockManager BlockMan = new TBlockManager();
        protected internal TStringHeap StringHeap = new TStringHeap();
        /// <summary>
        /// The fetched records in order, where index RecNo - 1 holds record RecNo; each item is
        /// also linked to its neighbours by AddItems.
        /// </summary>
        protected internal readonly List<PItemHeader> FItems = new List<PItemHeader>();
        /// <summary>
        /// -1 means before the first record (RecNo 0); Count means past the last record (set by
        /// SetToEnd).
        /// </summary>
        protected internal int FCurrentIndex = -1;
        public TBeforeFetchProc OnBeforeFetch;
        public TAfterFetchProc OnAfterFetch;

        public TData()
        {
        }

        public TFieldDescs Fields { get { return FFields; } }
        public int FieldCount { get { return FFields.Count; } }
        public int DataSize { get { return FDataSize; } }
        public int RecordSize { get { return FRecordSize; } }
        public int IndicatorSize { get { return GetIndicatorSize(); } }
        public int RecordCount { get { return FRecordCount; } }
        public bool Active { get { return FActive; } }
        public bool Prepared { get { return FPrepared; } }
        public bool Eof { get { return FEOF; } }
        public bool Bof { get { return FBOF; } }
        public bool TrimFixedChar { get { return FTrimFixedChar; } set { FTrimFixedChar = value; } }
        public bool FetchAllMode { get { return FFetchAll; } set { FFetchAll = value; } }
        /// <summary>
        /// An empty list gives the default item, whose IsNil is what AddItems tests to recognise
        /// that no previous item exists.
        /// </summary>
        public PItemHeader FirstItem { get { return FItems.Count > 0 ? FItems[0] : default(PItemHeader); } }
        public PItemHeader LastItem { get { return FItems.Count > 0 ? FItems[FItems.Count - 1] : default(PItemHeader); } }
        public int RecNo { get { return FCurrentIndex + 1; } }

        public TFieldDesc FindField(string Name)
        {
            return FFields.FindField(Name);
        }

        public TFieldDesc FieldByName(string Name)
        {
            return FFields.FieldByName(Name);
        }

        // ---- open and close ----

        /// <summary>Prepares the source of the records (a provider prepares its statement first).</summary>
        protected internal virtual void InternalPrepare()
        {
            FPrepared = true;
        }

        protected internal virtual void InternalUnPrepare()
        {
            FPrepared = false;
        }

        public virtual void Prepare()
        {
            // InternalPrepare runs only once; FPrepared is set afterwards even if an override
            // leaves it false.
            if (!FPrepared)
                InternalPrepare();
            FPrepared = true;
        }

        public virtual void UnPrepare()
        {
            if (FPrepared)
                InternalUnPrepare();
            FPrepared = false;
        }

        /// <summary>Reads the field descriptions of the result (FFields) from the server; a provider
        /// adds them to the list the base empties here.</summary>
        protected internal virtual void InternalInitFields()
        {
            FFields.Clear();
        }

        /// <summary>Describes the fields without opening, as a data set does for its field list.</summary>
        public virtual void ExplicitInitFields()
        {
            InitFields();
        }

        /// <summary>Gets the field descriptions and lays the record out: each field at its offset,
        /// then the null indicators.</summary>
        public virtual void InitFields()
        {
            // Old records are freed first because they are laid out for the old fields; their
            // blobs are found through the old field list.
            FreeData();
            FFields.Clear();
            InternalInitFields();
            InitRecordLayout();
        }

        protected internal void InitRecordLayout()
        {
            // Fields are placed back to back in list order. Example: sizes 4, 8 and 2 give offsets
            // 0, 4 and 12 and DataSize 14; with 3 indicator bytes, RecordSize is 17, and field 2's
            // null flag is at byte 14 + 2 - 1 = 15.
            int offset = 0;
            foreach (TFieldDesc f in FFields)
            {
                f.Offset = offset;
                offset += f.Size;
            }
            FDataSize = offset;
            FRecordSize = FDataSize + GetIndicatorSize();
            BlockMan.RecordSize = FRecordSize;
        }

        protected internal virtual void InternalOpen(bool DisableInitFields = false)
        {
            if (!DisableInitFields)
                InitFields();
        }

        /// <summary>Ends reading the records (a provider releases its result first).</summary>
        protected internal virtual void InternalClose()
        {
            FEOF = true;
        }

        public virtual void Open()
        {
            // Opening twice does nothing. FEOF must be false before FetchAll, or its loop would
            // not run.
            if (FActive)
                return;
            FEOF = false;
            FBOF = true;
            InternalOpen(false);
            FActive = true;
            FCurrentIndex = -1;
            if (FFetchAll)
                FetchAll();
        }

        public virtual void Close()
        {
            try
            {
                // The finally block resets the state and frees the records even when InternalClose
                // throws.
                if (FActive)
                    InternalClose();
            }
            finally
            {
                FActive = false;
                FreeData();
                FEOF = true;
                FBOF = true;
            }
        }

        /// <summary>Fetches the next rows into the record list; false when none came.</summary>
        protected internal virtual bool Fetch(bool FetchBack = false)
        {
            // The base reads nothing, so FetchAll on the base ends at once with FEOF set.
            return false;
        }

        public virtual void FetchAll()
        {
            // The loop ends when Fetch returns false or when Fetch sets FEOF itself.
            while (!FEOF)
                if (!Fetch(false))
                    FEOF = true;
        }

        protected internal virtual void DoBeforeFetch(out bool Cancel)
        {
            Cancel = false;
            if (OnBeforeFetch != null)
                OnBeforeFetch(out Cancel);
        }

        protected internal virtual void DoAfterFetch()
        {
            if (OnAfterFetch != null)
                OnAfterFetch();
        }

        public virtual void BreakFetch()
        {
            FWaitForFetchBreak = false;
        }

        public virtual bool IsCaseSensitive()
        {
            return true;
        }

        /// <summary>Frees the records and their long values.</summary>
        protected internal virtual void FreeData()
        {
            // Blob handles live inside the record memory held by BlockMan, so the blobs are freed
            // before the blocks that hold them.
            foreach (PItemHeader item in FItems)
                FreeComplexFields(TBlockManager.RecordOf(item), true);
            FItems.Clear();
            BlockMan.FreeAllBlocks();
            StringHeap.Clear();
            FRecordCount = 0;
            FCurrentIndex = -1;
        }

        // ---- the record list ----

        /// <summary>Appends the first Count items of a block to the record list.</summary>
        protected internal void AddItems(PBlockHeader Block, int Count)
        {
            BlockMan.AddBlock(Block);
            // Each new item is linked after the current last item. Example: with A already listed,
            // adding B and C links A to B and B to C, and C's next is nil.
            for (int i = 0; i < Count; i++)
            {
                PItemHeader item = BlockMan.GetItem(Block, i);
                PItemHeader last = LastItem;
                TBlockManager.SetPrev(item, last);
                TBlockManager.SetNext(item, default(PItemHeader));
                if (!last.IsNil)
                    TBlockManager.SetNext(last, item);
                FItems.Add(item);
            }
            FRecordCount = FItems.Count;
        }

        public virtual void SetToBegin()
        {
            FCurrentIndex = -1;
            FBOF = true;
        }

        public virtual void SetToEnd()
        {
            // One past the last record; FEOF is not changed.
            FCurrentIndex = FItems.Count;
        }

        /// <summary>Moves to the record RecNo (from 1), fetching more rows as needed.</summary>
        public bool SetRecNo(int RecNo)
        {
            // Fetches until record RecNo exists or the rows run out. A RecNo below 1 or beyond the
            // last row returns false and leaves the current record as it was.
            while (RecNo > FItems.Count && !FEOF)
                if (!Fetch(false))
                    FEOF = true;
            if (RecNo < 1 || RecNo > FItems.Count)
                return false;
            FCurrentIndex = RecNo - 1;
            return true;
        }

        public void GetRecord(IntPtr RecBuf)
        {
            // Needs a current record: at index -1 or Count, the list indexer throws.
            BlockMan.GetRecord(FItems[FCurrentIndex], RecBuf);
        }

        public bool GetNextRecord(IntPtr RecBuf)
        {
            // FCurrentIndex + 2 is the RecNo of the next record; e.g. from index -1 it asks for
            // RecNo 1.
            if (!SetRecNo(FCurrentIndex + 2))
                return false;
            GetRecord(RecBuf);
            return true;
        }

        /// <summary>Replaces the current record with RecBuf.</summary>
        public virtual void UpdateRecord(IntPtr RecBuf)
        {
            InternalUpdate(RecBuf);
        }

        /// <summary>Appends RecBuf as a new record and makes it current.</summary>
        public virtual void AppendRecord(IntPtr RecBuf)
        {
            InternalAppend(RecBuf);
        }

        /// <summary>Deletes the current record (the provider's step) and drops it from the list.</summary>
        public virtual void DeleteRecord()
        {
            InternalDelete();
            RemoveRecord();
        }

        // ---- record buffers ----

        public void AllocRecBuf(ref IntPtr RecBuf)
        {
            // At least 1 byte is allocated so that a record with no fields still gets a buffer;
            // release it with FreeRecBuf.
            RecBuf = Marshal.AllocHGlobal(Math.Max(1, FRecordSize));
            MemUtils.FillChar(RecBuf, FRecordSize, 0);
        }

        public void FreeRecBuf(IntPtr RecBuf)
        {
            if (RecBuf != IntPtr.Zero)
                Marshal.FreeHGlobal(RecBuf);
        }

        /// <summary>A record with every field null and an empty blob in each blob field.</summary>
        public void InitRecord(IntPtr RecBuf)
        {
            MemUtils.FillChar(RecBuf, FRecordSize, 0);
            foreach (TFieldDesc f in FFields)
                SetNull(f.FieldNo, RecBuf, true);
            CreateComplexFields(RecBuf, true);
        }

        protected internal virtual ushort GetIndicatorSize()
        {
            // One indicator byte per field.
            return (ushort)FFields.Count;
        }

        public virtual bool GetNull(ushort FieldNo, IntPtr RecBuf)
        {
            // FieldNo counts from 1, so field 1's flag is the first byte after the data.
            return Marshal.ReadByte(RecBuf, FDataSize + FieldNo - 1) != 0;
        }

        public virtual void SetNull(ushort FieldNo, IntPtr RecBuf, bool Value)
        {
            Marshal.WriteByte(RecBuf, FDataSize + FieldNo - 1, (byte)(Value ? 1 : 0));
        }

        /// <summary>For a blob field, null means an empty blob; any other field flagged null is null.</summary>
        public virtual bool GetNullByBlob(ushort FieldNo, IntPtr RecBuf)
        {
            // Any field that is not a blob gives true whatever its flag; a blob gives true only
            // when it is missing or has size 0.
            TFieldDesc f = FFields[FieldNo - 1];
            if (MemData.IsBlobDataType(f.DataType))
            {
                TBlob blob = GetObject(FieldNo, RecBuf) as TBlob;
                return blob == null || blob.Size == 0;
            }
            return true;
        }

        /// <summary>Copies the stored bytes of a field (FieldBuf points at it in the record).</summary>
        public virtual void GetFieldData(TFieldDesc Field, IntPtr FieldBuf, IntPtr Dest)
        {
            MemUtils.CopyBuffer(FieldBuf, Dest, Field.Size);
        }

        public virtual void PutFieldData(TFieldDesc Field, IntPtr FieldBuf, IntPtr Source)
        {
            MemUtils.CopyBuffer(Source, FieldBuf, Field.Size);
        }

        public void GetField(ushort FieldNo, IntPtr RecBuf, IntPtr Dest, out bool IsBlank)
        {
            TFieldDesc f = FFields[FieldNo - 1];
            IsBlank = GetNull(FieldNo, RecBuf);
            // With a zero Dest, only IsBlank is read.
            if (!IsBlank && Dest != IntPtr.Zero)
                GetFieldData(f, IntPtr.Add(RecBuf, f.Offset), Dest);
        }

        public void PutField(ushort FieldNo, IntPtr RecBuf, IntPtr Source)
        {
            TFieldDesc f = FFields[FieldNo - 1];
            PutFieldData(f, IntPtr.Add(RecBuf, f.Offset), Source);
            // The null flag is cleared only after the bytes are copied.
            SetNull(FieldNo, RecBuf, false);
        }

        /// <summary>The object (blob) a field of the record refers to.</summary>
        public TSharedObject GetObject(ushort FieldNo, IntPtr RecBuf)
        {
            TFieldDesc f = FFields[FieldNo - 1];
            // A blob field stores a 32-bit GCHandle value at its offset; 0 means no object.
            return TSharedObject.FromHandle(Marshal.ReadInt32(RecBuf, f.Offset));
        }

        public void SetObject(ushort FieldNo, IntPtr RecBuf, TSharedObject Obj)
        {
            TFieldDesc f = FFields[FieldNo - 1];
            // The object the slot held before is not freed here; FreeComplexFields does that.
            Marshal.WriteInt32(RecBuf, f.Offset, Obj == null ? 0 : ((IntPtr)Obj.GCHandle).ToInt32());
        }

        /// <summary>Creates the blobs of a record's blob fields (WithBlob).</summary>
        public virtual void CreateComplexFields(IntPtr RecBuf, bool WithBlob)
        {
            if (!WithBlob)
                return;
            foreach (TFieldDesc f in FFields)
                if (f.FieldDescKind != TFieldDescKind.fdkCalculated && MemData.IsBlobDataType(f.DataType)
                    && Marshal.ReadInt32(RecBuf, f.Offset) == 0)
                    SetObject(f.FieldNo, RecBuf, new TBlob(f.DataType == MemData.dtWideMemo));
        }

        public virtual void FreeComplexFields(IntPtr RecBuf, bool WithBlob)
        {
            if (!WithBlob)
                return;
            foreach (TFieldDesc f in FFields)
                if (f.FieldDescKind != TFieldDescKind.fdkCalculated && MemData.IsBlobDataType(f.DataType))
                {
                    TSharedObject o = GetObject(f.FieldNo, RecBuf);
                    if (o != null)
                        o.Free();
                    // The slot is zeroed so that a later call neither frees the blob twice nor
                    // reads a dead handle.
                    Marshal.WriteInt32(RecBuf, f.Offset, 0);
                }
        }

        /// <summary>Copies the blobs of a record so that two buffers do not share them.</summary>
        public void CopyComplexFields(IntPtr Source, IntPtr Dest)
        {
            foreach (TFieldDesc f in FFields)
                if (f.FieldDescKind != TFieldDescKind.fdkCalculated && MemData.IsBlobDataType(f.DataType))
                {
                    TBlob src = GetObject(f.FieldNo, Source) as TBlob;
                    // Dest's former blobs are overwritten without being freed; the copy is Unicode
                    // only when the source blob is.
                    TBlob copy = new TBlob(src != null && src.IsUnicode);
                    copy.Assign(src);
                    SetObject(f.FieldNo, Dest, copy);
                }
        }

        /// <summary>The value of a field as a .NET value (null for a null field).</summary>
        public virtual void GetFieldAsVariant(ushort FieldNo, IntPtr RecBuf, ref object Value)
        {
            TFieldDesc f = FFields[FieldNo - 1];
            // The flag is checked first, so ReadValue never reads the bytes of a null field.
            if (GetNull(FieldNo, RecBuf))
            {
                Value = null;
                return;
            }
            Value = MemData.ReadValue(this, f, RecBuf);
        }

        /// <summary>Stores a .NET value in a field (null makes the field null).</summary>
        public void PutFieldAsVariant(ushort FieldNo, IntPtr RecBuf, object Value)
        {
            TFieldDesc f = FFields[FieldNo - 1];
            // Null and DBNull both make the field null; a blob is emptied but kept, so its handle
            // slot stays valid.
            if (Value == null || Value is DBNull)
            {
                SetNull(FieldNo, RecBuf, true);
                TBlob b = MemData.IsBlobDataType(f.DataType) ? GetObject(FieldNo, RecBuf) as TBlob : null;
                if (b != null)
                    b.Clear();
                return;
            }
            MemData.WriteValue(this, f, RecBuf, Value);
            // The flag is cleared only after WriteValue stores the value.
            SetNull(FieldNo, RecBuf, false);
        }

        public virtual void Destroy()
        {
            // Disposed_ makes a second call do nothing, so the records are freed only once.
            if (!Disposed_)
            {
                Disposed_ = true;
                FreeData();
            }
        }

        public void Dispose()
        {
            Destroy();
        }

        public void Free()
        {
            // Free calls Dispose, which calls Destroy.
            Dispose();
        }
    }
}
