// Devart.Dac, units MemDS and DBAccess: the data set over a record set (TMemDataSet, TCustomDADataSet),
// the connection component (TCustomDAConnection), parameters, and the services that write a data
// set's changes back to the server: TDADataSetService, its updater and its SQL generator.
namespace Devart.Dac
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Text;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac.Units;

    public enum TRefreshOption : byte { roAfterInsert, roAfterUpdate, roBeforeEdit }

    /// <summary>A data set over a TData: its records are the record set's, edits go through a
    /// buffer and are written back by the data set service.</summary>
    public partial class TMemDataSet
    {
        /// <summary>
        /// The record set the records come from. It is created by CreateIRecordSet the first time
        /// Prepare or InternalOpen finds it null. Every record buffer below is allocated and freed
        /// through it, so it must outlive them.
        /// </summary>
        protected internal TData FIRecordSet;
        protected internal TDataSetService FDataSetService;
        /// <summary>
        /// Scratch buffer that ReadRecord copies the current record into. It is allocated at the
        /// end of InternalOpen and freed in InternalClose.
        /// </summary>
        protected internal IntPtr FRecBuf;
        /// <summary>
        /// The record being edited or inserted. It is nonzero only from InternalEdit or
        /// InternalInsert until post, cancel or close.
        /// </summary>
        protected internal IntPtr FEditBuf;
        /// <summary>
        /// Snapshot of the record before an edit or delete, read through GetOldValue while the
        /// updater runs. It stays zero during an insert.
        /// </summary>
        protected internal IntPtr FOldBuf;
        protected internal bool FUniDirectional;
        protected internal bool FReadOnly;
        protected internal bool FPrepared;
        protected internal int FRefreshOptions;

        public TMemDataSet() : base()
        {
        }

        public TMemDataSet(Component AOwner) : base(AOwner)
        {
        }

        public TData Data { get { return FIRecordSet; } }
        public bool UniDirectional { get { return FUniDirectional; } set { FUniDirectional = value; } }
        public bool ReadOnly { get { return FReadOnly; } set { FReadOnly = value; } }
        public bool Prepared { get { return FPrepared; } }
        public int RefreshOptions { get { return FRefreshOptions; } set { FRefreshOptions = value; } }
        public TDataSetService DataSetService { get { return FDataSetService; } }

        /// <summary>Creates the record set the data set's records come from.</summary>
        protected internal abstract void CreateIRecordSet();

        /// <summary>
        /// Creates the record set on first use, so Prepare can be called before the data set is
        /// ever opened.
        /// </summary>
        public virtual void Prepare()
        {
            if (FIRecordSet == null)
                CreateIRecordSet();
            FIRecordSet.Prepare();
            FPrepared = true;
        }

        /// <summary>
        /// Clears the flag even when no record set was ever created.
        /// </summary>
        public virtual void UnPrepare()
        {
            if (FIRecordSet != null)
                FIRecordSet.UnPrepare();
            FPrepared = false;
        }

        /// <summary>The record set's field of a data set field (by field number, else by name).</summary>
        public TFieldDesc GetFieldDesc(TField Field)
        {
            if (FIRecordSet == null || Field == null)
                return null;
            // FieldNo is 1-based and indexes the record set's fields directly. For example,
            // FieldNo 3 with five fields gives Fields[2]. A zero or out-of-range number (such as a
            // field added by the user) falls back to a case-insensitive lookup by name.
            if (Field.FieldNo > 0 && Field.FieldNo <= FIRecordSet.FieldCount)
                return FIRecordSet.Fields[Field.FieldNo - 1];
            return FIRecordSet.FindField(Field.FieldName);
        }

        /// <summary>The data set field of a record set field.</summary>
        public TField GetField(TFieldDesc FieldDesc)
        {
            // Matches by field number first and by name only when no data set field has that
            // number. A desc whose number is shared by an unrelated field would therefore return
            // that field.
            for (int i = 0; i < Fields.Count; i++)
            {
                TField f = Fields.get_Items(i);
                if (f.FieldNo == FieldDesc.FieldNo)
                    return f;
            }
            return FindField(FieldDesc.Name);
        }

        /// <summary>The data set field type of a record set data type.</summary>
        public static TFieldType GetFieldType(TFieldDesc f)
        {
            // Maps storage types to the nearest data set type. dtInt8 widens to ftSmallint, and
            // dtLongWord to ftLargeint because its unsigned range exceeds a 32-bit Integer. Any
            // type not listed becomes ftUnknown.
            switch (f.DataType)
            {
                case MemData.dtString:
                case MemData.dtExtString: return TFieldType.ftString;
                case MemData.dtWideString:
                case MemData.dtExtWideString: return TFieldType.ftWideString;
                case MemData.dtInt8:
                case MemData.dtSmallint: return TFieldType.ftSmallint;
                case MemData.dtWord: return TFieldType.ftWord;
                case MemData.dtInteger: return TFieldType.ftInteger;
                case MemData.dtLongWord:
                case MemData.dtInt64: return TFieldType.ftLargeint;
                case MemData.dtBoolean: return TFieldType.ftBoolean;
                case MemData.dtFloat: return TFieldType.ftFloat;
                case MemData.dtCurrency: return TFieldType.ftCurrency;
                case MemData.dtBCD: return TFieldType.ftBCD;
                case MemData.dtFMTBCD: return TFieldType.ftFMTBcd;
                case MemData.dtDate: return TFieldType.ftDate;
                case MemData.dtTime: return TFieldType.ftTime;
                case MemData.dtDateTime: return TFieldType.ftDateTime;
                case MemData.dtBytes: return TFieldType.ftBytes;
                case MemData.dtVarBytes:
                case MemData.dtExtVarBytes: return TFieldType.ftVarBytes;
                case MemData.dtBlob: return TFieldType.ftBlob;
                case MemData.dtMemo: return TFieldType.ftMemo;
                case MemData.dtWideMemo: return TFieldType.ftWideMemo;
                case MemData.dtGuid: return TFieldType.ftGuid;
                default: return TFieldType.ftUnknown;
            }
        }

        protected override void InternalInitFieldDefs()
        {
            // Rebuilt from the record set on each call, so the defs always follow its current
            // field list.
            FieldDefs.Clear();
            foreach (TFieldDesc f in FIRecordSet.Fields)
            {
                // Hidden record set fields get no field def and so no data set field. GetFieldDesc
                // then never resolves to them by number through a def.
                if (f.Hidden)
                    continue;
                TFieldDef def = (TFieldDef)FieldDefs.Add();
                def.Name = f.Name;
                def.DataType = GetFieldType(f);
                // Only types that MemData reports as string but not blob get a Size. For example,
                // a dtString of Length 40 gets Size 40, while a dtMemo gets 0.
                def.Size = MemData.IsStringDataType(f.DataType) && !MemData.IsBlobDataType(f.DataType) ? f.Length : 0;
                def.Precision = f.Length;
                def.Required = f.Required;
                def.ReadOnly = f.ReadOnly;
                def.FieldNo = f.FieldNo;
            }
        }

        protected virtual void OpenCursor()
        {
            FIRecordSet.Open();
        }

        /// <summary>
        /// The cursor is opened before the field defs are built, because InternalInitFieldDefs
        /// reads FIRecordSet.Fields. The record buffer is allocated last, once the record set knows
        /// its record size.
        /// </summary>
        protected override void InternalOpen()
        {
            if (FIRecordSet == null)
                CreateIRecordSet();
            OpenCursor();
            FieldDefs.Clear();
            Fields.Clear();
            InternalInitFieldDefs();
            FIRecordSet.AllocRecBuf(ref FRecBuf);
        }

        /// <summary>
        /// Edit buffers and the record buffer are freed before FIRecordSet.Close, while the record
        /// set that allocated them is still open.
        /// </summary>
        protected override void InternalClose()
        {
            FreeEditBuffers();
            if (FRecBuf != IntPtr.Zero)
            {
                FIRecordSet.FreeRecBuf(FRecBuf);
                FRecBuf = IntPtr.Zero;
            }
            if (FIRecordSet != null)
                FIRecordSet.Close();
            Fields.Clear();
            FieldDefs.Clear();
        }

        protected override int GetRecordCount()
        {
            if (FIRecordSet == null || !FIRecordSet.Active)
                return 0;
            // Counting fetches every remaining row first, so on a large result this call can be
            // slow.
            FIRecordSet.FetchAll();
            return FIRecordSet.RecordCount;
        }

        /// <summary>Reads record RecNo into the record buffer; false when there is none.</summary>
        protected internal bool ReadRecord(int RecNo)
        {
            // Returns false without touching FRecBuf when SetRecNo rejects the number. The buffer
            // then still holds the previous record.
            if (!FIRecordSet.SetRecNo(RecNo))
                return false;
            FIRecordSet.GetRecord(FRecBuf);
            return true;
        }

        protected internal IntPtr ActiveBuffer(int RecNo)
        {
            // While editing or inserting, every read sees the edit buffer whatever RecNo is asked
            // for. The values shown are therefore the unposted ones.
            if (State == TDataSetState.dsEdit || State == TDataSetState.dsInsert)
                return FEditBuf;
            return ReadRecord(RecNo) ? FRecBuf : IntPtr.Zero;
        }

        protected override object GetFieldData(TField Field, int RecNo)
        {
            TFieldDesc fd = GetFieldDesc(Field);
            // An unknown field, or a record number with no record, gives DBNull rather than an
            // exception.
            IntPtr buf = fd == null ? IntPtr.Zero : ActiveBuffer(RecNo);
            if (buf == IntPtr.Zero)
                return DBNull.Value;
            object v = null;
            FIRecordSet.GetFieldAsVariant(fd.FieldNo, buf, ref v);
            return v ?? DBNull.Value;
        }

        protected override void SetFieldData(TField Field, object Value)
        {
            TFieldDesc fd = GetFieldDesc(Field);
            // DBNull is stored as null in the record, which the record set treats as a null field
            // value.
            FIRecordSet.PutFieldAsVariant(fd.FieldNo, FEditBuf, Value is DBNull ? null : Value);
        }

        /// <summary>The value of a field in the record before the edit (the record being edited).</summary>
        public object GetOldValue(TFieldDesc FieldDesc)
        {
            // Without an old buffer (during an insert) the "old" value is read from the edit
            // buffer, so old and new values match. With neither buffer the result is null.
            IntPtr buf = FOldBuf != IntPtr.Zero ? FOldBuf : FEditBuf;
            object v = null;
            if (buf != IntPtr.Zero)
                FIRecordSet.GetFieldAsVariant(FieldDesc.FieldNo, buf, ref v);
            return v;
        }

        /// <summary>The new value of a field (in the edit buffer, or the current record).</summary>
        public object GetNewValue(TFieldDesc FieldDesc)
        {
            // Outside an edit, the current record is read into FRecBuf, which overwrites whatever
            // it held.
            IntPtr buf = FEditBuf != IntPtr.Zero ? FEditBuf : ActiveBuffer(RecNo);
            object v = null;
            if (buf != IntPtr.Zero)
                FIRecordSet.GetFieldAsVariant(FieldDesc.FieldNo, buf, ref v);
            return v;
        }

        public void SetNewValue(TFieldDesc FieldDesc, object Value)
        {
            // Ignored unless an edit or insert is in progress, so values set by the updater
            // outside an edit are dropped.
            if (FEditBuf != IntPtr.Zero)
                FIRecordSet.PutFieldAsVariant(FieldDesc.FieldNo, FEditBuf, Value);
        }

        public bool IsInserting { get { return State == TDataSetState.dsInsert; } }
        public IntPtr EditBuffer { get { return FEditBuf; } }
        public IntPtr OldBuffer { get { return FOldBuf; } }

        private void FreeEditBuffers()
        {
            if (FEditBuf != IntPtr.Zero)
            {
                FIRecordSet.FreeRecBuf(FEditBuf);
                FEditBuf = IntPtr.Zero;
            }
            if (FOldBuf != IntPtr.Zero)
            {
                FIRecordSet.FreeRecBuf(FOldBuf);
                FOldBuf = IntPtr.Zero;
            }
        }

        protected override void InternalEdit()
        {
            // Frees buffers left from an earlier edit so that repeated edits don't leak them.
            FreeEditBuffers();
            FIRecordSet.AllocRecBuf(ref FEditBuf);
            FIRecordSet.AllocRecBuf(ref FOldBuf);
            ReadRecord(RecNo);
            // The old and edit buffers start as byte copies of the current record. Only the edit
            // buffer then gets its own complex fields through CopyComplexFields; the old buffer
            // shares the record's.
            MemUtils.CopyBuffer(FRecBuf, FOldBuf, FIRecordSet.RecordSize);
            MemUtils.CopyBuffer(FRecBuf, FEditBuf, FIRecordSet.RecordSize);
            FIRecordSet.CopyComplexFields(FRecBuf, FEditBuf);
        }

        protected override void InternalInsert()
        {
            FreeEditBuffers();
            FIRecordSet.AllocRecBuf(ref FEditBuf);
            // An inserted record starts from InitRecord rather than from any existing row.
            FIRecordSet.InitRecord(FEditBuf);
        }

        protected override void InternalPost()
        {
            bool inserting = State == TDataSetState.dsInsert;
            // The server is written first. If the updater throws, the local record set is left
            // unchanged and the edit buffers stay alive, so the user can correct the values and
            // post again.
            if (FDataSetService != null)
            {
                if (inserting)
                    FDataSetService.Updater.PerformAppend();
                else
                    FDataSetService.Updater.PerformUpdate();
            }
            if (inserting)
                FIRecordSet.AppendRecord(FEditBuf);
            else
            {
                // The stored record's complex fields are released before UpdateRecord overwrites
                // it with the edit buffer. The edit buffer's own copies then take their place.
                ReadRecord(RecNo);
                FIRecordSet.FreeComplexFields(FRecBuf, true);
                FIRecordSet.UpdateRecord(FEditBuf);
            }
            if (FOldBuf != IntPtr.Zero)
            {
                // the old values' blobs were the record's, freed with it above
                FIRecordSet.FreeRecBuf(FOldBuf);
                FOldBuf = IntPtr.Zero;
            }
            FIRecordSet.FreeRecBuf(FEditBuf);
            FEditBuf = IntPtr.Zero;
        }

        protected override void InternalCancel()
        {
            // Only the edit buffer's complex fields are freed. The old buffer's belong to the
            // stored record and must survive a cancel.
            if (FEditBuf != IntPtr.Zero)
                FIRecordSet.FreeComplexFields(FEditBuf, true);
            FreeEditBuffers();
        }

        protected override void InternalDelete()
        {
            ReadRecord(RecNo);
            // The old buffer gives the updater the values of the record being deleted, such as the
            // key values for its statement.
            FIRecordSet.AllocRecBuf(ref FOldBuf);
            MemUtils.CopyBuffer(FRecBuf, FOldBuf, FIRecordSet.RecordSize);
            try
            {
                if (FDataSetService != null)
                    FDataSetService.Updater.PerformDelete();
                FIRecordSet.DeleteRecord();
            }
            finally
            {
                // Freed whether or not the delete succeeded, so a failed delete does not keep the
                // snapshot.
                FIRecordSet.FreeRecBuf(FOldBuf);
                FOldBuf = IntPtr.Zero;
            }
        }

        /// <summary>The first record whose field has the value; LocateEx with case-insensitive compare.</summary>
        public bool LocateEx(string KeyFields, object KeyValues, TLocateExOptions Options)
        {
            // KeyFields names a single field, and KeyValues is one value. Records are scanned from
            // 1, and the first match becomes the current record.
            TField f = FieldByName(KeyFields);
            int count = GetRecordCount();
            for (int i = 1; i <= count; i++)
            {
                object v = GetFieldData(f, i);
                // The case-insensitive path compares invariant-culture strings. Otherwise a value
                // matches if it is Equal or has the same string form; for example, an int 5
                // matches the string "5".
                bool eq = (Options & TLocateExOptions.lxCaseInsensitive) != 0
                    ? string.Equals(Convert.ToString(v, CultureInfo.InvariantCulture), Convert.ToString(KeyValues, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase)
                    : Equals(v, KeyValues) || Convert.ToString(v, CultureInfo.InvariantCulture) == Convert.ToString(KeyValues, CultureInfo.InvariantCulture);
                if (eq)
                {
                    RecNo = i;
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>A parameter of a data set or SQL component (a Delphi TParam with its value).</summary>
    public partial class TDAParam : TParam
    {
        public TDAParam(TCollection Collection) : base(Collection)
        {
        }
    }

    /// <summary>The parameters of a data set or SQL component.</summary>
    public partial class TDAParams : TParams
    {
        /// <summary>
        /// The item class is TDAParam, so the casts in the accessors below always succeed on items
        /// this collection created.
        /// </summary>
        public TDAParams() : base(TMetaClass.Of(typeof(TDAParam)))
        {
        }

        public new TDAParam get_Items(int Index)
        {
            return (TDAParam)base.get_Items(Index);
        }

        public TDAParam this[int Index] { get { return get_Items(Index); } }

        public new TDAParam FindParam(string Value)
        {
            return (TDAParam)base.FindParam(Value);
        }

        public new TDAParam ParamByName(string Value)
        {
            return (TDAParam)base.ParamByName(Value);
        }

        /// <summary>
        /// Every parameter added by name starts as an input parameter.
        /// </summary>
        public TDAParam AddParam(string Name)
        {
            TDAParam p = (TDAParam)Add();
            p.Name = Name;
            p.ParamType = TParamType.ptInput;
            return p;
        }
    }

    /// <summary>The options of a data set.</summary>
    public partial class TDADataSetOptions
    {
        /// <summary>
        /// Per-data-set switches, several of them on by default. They are plain fields, so each one
        /// can be set before the data set opens.
        /// </summary>
        public bool SetFieldsReadOnly = true;
        public bool QuoteNames;
        public bool QueryRecCount;
        public bool DefaultValues;
        public bool LongStrings = true;
        public bool RequiredFields = true;
        public bool StrictUpdate = true;
        public bool ReturnParams;
        public bool TrimFixedChar = true;
        public bool FlatBuffers;
    }
}
