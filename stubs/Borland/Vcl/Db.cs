// Stand-in for the Borland RTL of Delphi for .NET: the DB unit (namespace Borland.Vcl and the unit
// class Borland.Vcl.Units.Db): field types, TField and its numeric, string, date, blob and memo
// descendants with their range checks, TFieldDef(s), TFields, TParam(s), and TDataSet, the base a
// data-access component derives from. TDataSet keeps the state, the field lists and the cursor
// position; the record data comes from the descendant through its virtual hooks (InternalOpen,
// InternalClose, GetRecordCount, GetFieldData, SetFieldData, InternalPost, InternalDelete, ...).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Borland.Delphi;

namespace Borland.Vcl
{
    public enum TFieldType
    {
        ftUnknown, ftString, ftSmallint, ftInteger, ftWord, ftBoolean, ftFloat, ftCurrency, ftBCD, ftDate,
        ftTime, ftDateTime, ftBytes, ftVarBytes, ftAutoInc, ftBlob, ftMemo, ftGraphic, ftFmtMemo, ftParadoxOle,
        ftDBaseOle, ftTypedBinary, ftCursor, ftFixedChar, ftWideString, ftLargeint, ftADT, ftArray, ftReference,
        ftDataSet, ftOraBlob, ftOraClob, ftVariant, ftInterface, ftIDispatch, ftGuid, ftTimeStamp, ftFMTBcd,
        ftFixedWideChar, ftWideMemo, ftOraTimeStamp, ftOraInterval
    }

    public enum TFieldKind { fkData, fkCalculated, fkLookup, fkInternalCalc, fkAggregate }
    public enum TDataSetState { dsInactive, dsBrowse, dsEdit, dsInsert, dsSetKey, dsCalcFields, dsFilter, dsNewValue, dsOldValue, dsCurValue, dsBlockRead, dsInternalCalc, dsOpening }
    public enum TUpdateKind { ukModify, ukInsert, ukDelete }
    public enum TParamType { ptUnknown, ptInput, ptOutput, ptInputOutput, ptResult }
    [Flags]
    public enum TResyncMode { rmExact = 1, rmCenter = 2 }
    public enum TAutoRefreshFlag { arNone, arAutoInc, arDefault }

    public class EDatabaseError : Exception { public EDatabaseError(string msg) : base(msg) { } }

    /// <summary>Delphi's TComponent is .NET's Component; this gives its ComponentState set.</summary>
    public static class TComponentHelper
    {
        public const int csDesigning = 16;

        /// <summary>
        /// Only csDesigning is ever reported here, taken from the site's DesignMode; other
        /// component states such as loading or destroying are never set, unlike Delphi, where
        /// ComponentState tracks them.
        /// </summary>
        public static int get_ComponentState(Component component)
        {
            int state = 0;
            if (component != null && component.Site != null && component.Site.DesignMode) state |= csDesigning;
            return state;
        }
    }

    /// <summary>One column of a dataset: its definition, and its value in the dataset's current record.</summary>
    public partial class TField : IDisposable
    {
        [System.Runtime.InteropServices.ComVisible(false)]
        public class __n0a334d9a714ffb93c2afa89e : __na21253d601aa31a4612b438b
        {
            public static readonly __n0a334d9a714ffb93c2afa89e __nb235c1e93c71e7796b98d39c = new __n0a334d9a714ffb93c2afa89e();
            public __n0a334d9a714ffb93c2afa89e() { FInstanceTypeHandle = typeof(TField).TypeHandle; }
            protected __n0a334d9a714ffb93c2afa89e(Type instanceType) { FInstanceTypeHandle = instanceType.TypeHandle; }
        }

        private TDataSet dataSet;
        private object unboundValue;

        public string FieldName { get; set; } = string.Empty;
        public string Origin { get; set; } = string.Empty;
        public string DefaultExpression { get; set; } = string.Empty;
        public int FieldNo { get; set; }
        public TFieldKind FieldKind { get; set; } = TFieldKind.fkData;
        public bool Required { get; set; }
        public bool ReadOnly { get; set; }
        public bool Visible { get; set; } = true;
        public int Size { get; set; }
        public TAutoRefreshFlag AutoGenerateValue { get; set; }
        protected TFieldType FDataType;

        public TField() { }
        /// <summary>
        /// The owner is ignored in this stub, so the field is not added to the owner's components
        /// and is not freed with it, unlike Delphi's TField.Create(AOwner).
        /// </summary>
        public TField(Component AOwner) { }

        public TFieldType DataType { get { return FDataType; } }
        public string Name { get { return FieldName; } set { FieldName = value; } }

        public TDataSet DataSet
        {
            get { return dataSet; }
            set
            {
                if (dataSet == value) return;
                if (dataSet != null) dataSet.Fields.Remove(this);
                if (value != null) value.Fields.Add(this);
            }
        }

        internal void SetDataSet(TDataSet ds) { dataSet = ds; }

        public int Index { get { return dataSet == null ? -1 : dataSet.Fields.IndexOf(this); } }

        /// <summary>The value in the current record; DBNull when null.</summary>
        public virtual object Value
        {
            get
            {
                // A calculated or lookup field keeps a single value in the field itself, shared by
                // every record, whereas Delphi keeps it in each record's buffer and fills it
                // through OnCalcFields.
                object v = dataSet != null && FieldKind == TFieldKind.fkData ? dataSet.GetFieldValue(this) : unboundValue;
                return v ?? DBNull.Value;
            }
            set
            {
                if (ReadOnly && FieldKind == TFieldKind.fkData)
                    throw new EDatabaseError("Field '" + FieldName + "' cannot be modified");
                object v = value == null || value is DBNull ? DBNull.Value : Convert(value);
                Validate(v);
                if (dataSet != null && FieldKind == TFieldKind.fkData) dataSet.SetFieldValue(this, v);
                else unboundValue = v;
            }
        }

        /// <summary>Converts a value to the field's own type.</summary>
        protected virtual object Convert(object value) { return value; }

        /// <summary>Checks a value against the field's range.</summary>
        protected virtual void Validate(object value) { }

        public bool IsNull { get { object v = Value; return v == null || v is DBNull; } }
        public void Clear() { Value = DBNull.Value; }

        public string AsString
        {
            get { object v = Value; return v is DBNull ? string.Empty : (string)new TVariantValue(v); }
            set { Value = value; }
        }

        public int AsInteger { get { object v = Value; return v is DBNull ? 0 : (int)new TVariantValue(v); } set { Value = value; } }
        public long AsLargeInt { get { object v = Value; return v is DBNull ? 0 : (long)new TVariantValue(v); } set { Value = value; } }
        public double AsFloat { get { object v = Value; return v is DBNull ? 0 : (double)new TVariantValue(v); } set { Value = value; } }
        public bool AsBoolean { get { object v = Value; return !(v is DBNull) && (bool)new TVariantValue(v); } set { Value = value; } }
        public TDateTime AsDateTime { get { object v = Value; return v is DBNull ? new TDateTime(0) : (TDateTime)new TVariantValue(v); } set { Value = value; } }
        public object AsVariant { get { return Value; } set { Value = value; } }

        protected void RangeError(object value, object min, object max)
        {
            throw new ERangeError(string.Format(CultureInfo.CurrentCulture, "{0} is not a valid value for field '{1}'. The allowed range is {2} to {3}", value, FieldName, min, max));
        }

        public void Free() { Dispose(); }
        public virtual void Dispose() { DataSet = null; }
    }

    public class TStringField : TField
    {
        public TStringField() { FDataType = TFieldType.ftString; Size = 20; }
        protected override object Convert(object value) { return (string)new TVariantValue(value); }
    }

    public class TWideStringField : TStringField
    {
        public TWideStringField() { FDataType = TFieldType.ftWideString; }
    }

    public class TNumericField : TField
    {
    }

    /// <summary>An integer field; a value outside MinValue..MaxValue (when either is set) is refused.</summary>
    public class TIntegerField : TNumericField
    {
        public int MinValue { get; set; }
        public int MaxValue { get; set; }
        public TIntegerField() { FDataType = TFieldType.ftInteger; }
        protected override object Convert(object value) { return (int)new TVariantValue(value); }
        protected override void Validate(object value)
        {
            if (value is DBNull || (MinValue == 0 && MaxValue == 0)) return;
            long v = System.Convert.ToInt64(value);
            if (v < MinValue || v > MaxValue) RangeError(value, MinValue, MaxValue);
        }
    }

    public class TSmallintField : TIntegerField { public TSmallintField() { FDataType = TFieldType.ftSmallint; } }
    public class TWordField : TIntegerField { public TWordField() { FDataType = TFieldType.ftWord; } }
    public class TAutoIncField : TIntegerField { public TAutoIncField() { FDataType = TFieldType.ftAutoInc; } }

    public class TLargeintField : TNumericField
    {
        public long MinValue { get; set; }
        public long MaxValue { get; set; }
        public TLargeintField() { FDataType = TFieldType.ftLargeint; }
        protected override object Convert(object value) { return (long)new TVariantValue(value); }
        protected override void Validate(object value)
        {
            if (value is DBNull || (MinValue == 0 && MaxValue == 0)) return;
            long v = (long)value;
            if (v < MinValue || v > MaxValue) RangeError(value, MinValue, MaxValue);
        }
    }

    public class TFloatField : TNumericField
    {
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public int Precision { get; set; } = 15;
        public bool Currency { get; set; }
        public TFloatField() { FDataType = TFieldType.ftFloat; }
        protected override object Convert(object value) { return (double)new TVariantValue(value); }
        protected override void Validate(object value)
        {
            if (value is DBNull || (MinValue == 0 && MaxValue == 0)) return;
            double v = (double)value;
            if (v < MinValue || v > MaxValue) RangeError(value, MinValue, MaxValue);
        }
    }

    public class TCurrencyField : TFloatField { public TCurrencyField() { FDataType = TFieldType.ftCurrency; Currency = true; } }

    /// <summary>A fixed-point field of Precision digits, Size of them after the point.</summary>
    public class TBCDField : TNumericField
    {
        public Currency MinValue { get; set; }
        public Currency MaxValue { get; set; }
        public int Precision { get; set; }
        public bool Currency { get; set; }
        public TBCDField() { FDataType = TFieldType.ftBCD; Size = 4; }
        protected override object Convert(object value) { return (decimal)new TVariantValue(value); }
        protected override void Validate(object value)
        {
            if (value is DBNull || (MinValue == 0 && MaxValue == 0)) return;
            decimal v = (decimal)value;
            if (v < MinValue.ToDecimal() || v > MaxValue.ToDecimal()) RangeError(value, MinValue, MaxValue);
        }
    }

    /// <summary>A fixed-point field whose range is given as strings.</summary>
    public class TFMTBCDField : TNumericField
    {
        public string MinValue { get; set; } = string.Empty;
        public string MaxValue { get; set; } = string.Empty;
        public int Precision { get; set; }
        public bool Currency { get; set; }
        public TFMTBCDField() { FDataType = TFieldType.ftFMTBcd; Size = 8; }
        protected override object Convert(object value) { return (decimal)new TVariantValue(value); }
        protected override void Validate(object value)
        {
            if (value is DBNull) return;
            decimal v = (decimal)value;
            if (MinValue.Length > 0 && v < Borland.Vcl.Units.SysUtils.StrToCurr(MinValue).ToDecimal()) RangeError(value, MinValue, MaxValue);
            if (MaxValue.Length > 0 && v > Borland.Vcl.Units.SysUtils.StrToCurr(MaxValue).ToDecimal()) RangeError(value, MinValue, MaxValue);
        }
    }

    public class TBooleanField : TField
    {
        public TBooleanField() { FDataType = TFieldType.ftBoolean; }
        protected override object Convert(object value) { return (bool)new TVariantValue(value); }
    }

    public class TDateTimeField : TField
    {
        public TDateTimeField() { FDataType = TFieldType.ftDateTime; }
        protected override object Convert(object value) { return (TDateTime)new TVariantValue(value); }
    }

    public class TDateField : TDateTimeField { public TDateField() { FDataType = TFieldType.ftDate; } }
    public class TTimeField : TDateTimeField { public TTimeField() { FDataType = TFieldType.ftTime; } }

    public class TBinaryField : TField { }
    public class TBytesField : TBinaryField { public TBytesField() { FDataType = TFieldType.ftBytes; Size = 16; } }
    public class TVarBytesField : TBytesField { public TVarBytesField() { FDataType = TFieldType.ftVarBytes; } }

    public class TBlobField : TField
    {
        public TBlobField() { FDataType = TFieldType.ftBlob; }
    }

    public class TMemoField : TBlobField
    {
        [System.Runtime.InteropServices.ComVisible(false)]
        public class __n98fe996df95c37a4d461cf89 : TField.__n0a334d9a714ffb93c2afa89e
        {
            public new static readonly __n98fe996df95c37a4d461cf89 __nb235c1e93c71e7796b98d39c = new __n98fe996df95c37a4d461cf89();
            public __n98fe996df95c37a4d461cf89() : base(typeof(TMemoField)) { FClassParent = TField.__n0a334d9a714ffb93c2afa89e.__nb235c1e93c71e7796b98d39c; }
        }

        public TMemoField() { FDataType = TFieldType.ftMemo; }
        protected override object Convert(object value) { return (string)new TVariantValue(value); }
    }

    public class TWideMemoField : TMemoField
    {
        [System.Runtime.InteropServices.ComVisible(false)]
        public class __n92a347e7bb703bf0cf6d26f6 : TField.__n0a334d9a714ffb93c2afa89e
        {
            public new static readonly __n92a347e7bb703bf0cf6d26f6 __nb235c1e93c71e7796b98d39c = new __n92a347e7bb703bf0cf6d26f6();
            public __n92a347e7bb703bf0cf6d26f6() : base(typeof(TWideMemoField)) { FClassParent = TMemoField.__n98fe996df95c37a4d461cf89.__nb235c1e93c71e7796b98d39c; }
        }

        public TWideMemoField() { FDataType = TFieldType.ftWideMemo; }
    }

    public class TGuidField : TStringField { public TGuidField() { FDataType = TFieldType.ftGuid; Size = 38; } }
    public class TVariantField : TField { public TVariantField() { FDataType = TFieldType.ftVariant; } }

    /// <summary>The fields of a dataset, in order.</summary>
    public class TFields
    {
        private readonly List<TField> list = new List<TField>();
        private readonly TDataSet dataSet;

        public TFields(TDataSet ADataSet) { dataSet = ADataSet; }

        public int Count { get { return list.Count; } }
        public TField get_Items(int Index) { return list[Index]; }
        public TField get_Fields(int Index) { return list[Index]; }
        public TField this[int Index] { get { return list[Index]; } }
        public int IndexOf(TField Field) { return list.IndexOf(Field); }

        public void Add(TField Field)
        {
            if (Field.DataSet != null && Field.DataSet != dataSet) Field.DataSet.Fields.Remove(Field);
            if (list.Contains(Field)) return;
            list.Add(Field);
            Field.SetDataSet(dataSet);
            if (Field.FieldNo == 0) Field.FieldNo = list.Count;
        }

        public void Remove(TField Field)
        {
            if (list.Remove(Field)) Field.SetDataSet(null);
        }

        public void Clear()
        {
            foreach (TField f in list) f.SetDataSet(null);
            list.Clear();
        }

        /// <summary>The field of that name, compared without case; nil if none.</summary>
        public TField FindField(string FieldName)
        {
            foreach (TField f in list)
                if (string.Equals(f.FieldName, FieldName, StringComparison.OrdinalIgnoreCase)) return f;
            return null;
        }

        public TField FieldByName(string FieldName)
        {
            TField f = FindField(FieldName);
            if (f == null) throw new EDatabaseError((dataSet != null && !string.IsNullOrEmpty(dataSet.Name) ? dataSet.Name + ": " : "") + "Field '" + FieldName + "' not found");
            return f;
        }
    }

    /// <summary>The definition of a field a dataset will create: name, type, size and precision.</summary>
    public class TFieldDef : TCollectionItem
    {
        public string Name { get; set; } = string.Empty;
        public TFieldType DataType { get; set; }
        public int Size { get; set; }
        public int Precision { get; set; }
        public bool Required { get; set; }
        public bool ReadOnly { get; set; }
        public int FieldNo { get; set; }

        public TFieldDef(TCollection Owner) : base(Owner) { FieldNo = Owner == null ? 0 : Owner.Count; }

        public TFieldDef(TFieldDefs Owner, string Name, TFieldType DataType, int Size, bool Required, int FieldNo) : base(Owner)
        {
            this.Name = Name;
            this.DataType = DataType;
            this.Size = Size;
            this.Required = Required;
            this.FieldNo = FieldNo;
        }

        public override void Assign(object Source)
        {
            TFieldDef d = Source as TFieldDef;
            if (d == null) { base.Assign(Source); return; }
            Name = d.Name; DataType = d.DataType; Size = d.Size; Precision = d.Precision; Required = d.Required; ReadOnly = d.ReadOnly;
        }
    }

    public class TFieldDefs : TCollection
    {
        /// <summary>False when the definitions must be read again from the data source.</summary>
        public bool Updated { get; set; }

        public TFieldDefs() : base(TMetaClass.Of(typeof(TFieldDef))) { }

        protected override void Notify(TCollectionItem Item, bool Added) { Updated = false; base.Notify(Item, Added); }

        public new TFieldDef get_Items(int Index) { return (TFieldDef)base.get_Items(Index); }

        public void Add(string Name, TFieldType DataType, int Size, bool Required)
        {
            if (string.IsNullOrEmpty(Name)) throw new EDatabaseError("Field name missing");
            if (IndexOf(Name) >= 0) throw new EDatabaseError("Duplicate field name '" + Name + "'");
            new TFieldDef(this, Name, DataType, Size, Required, Count + 1);
        }

        public int IndexOf(string Name)
        {
            for (int i = 0; i < Count; i++)
                if (string.Equals(get_Items(i).Name, Name, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }

        public TFieldDef Find(string Name)
        {
            int i = IndexOf(Name);
            if (i < 0) throw new EDatabaseError("Field '" + Name + "' not found");
            return get_Items(i);
        }
    }

    /// <summary>A parameter of a query: name, direction, type and value.</summary>
    public class TParam : TCollectionItem
    {
        private object value = DBNull.Value;

        public string Name { get; set; } = string.Empty;
        public virtual TParamType ParamType { get; set; }
        public virtual TFieldType DataType { get; set; }
        public virtual int Size { get; set; }
        public int Precision { get; set; }
        public bool Bound { get; set; }

        public TParam(TCollection Collection) : base(Collection) { }

        public virtual object Value
        {
            get { return value; }
            set
            {
                this.value = value ?? DBNull.Value;
                Bound = true;
                if (DataType == TFieldType.ftUnknown) DataType = TypeOf(this.value);
            }
        }

        private static TFieldType TypeOf(object v)
        {
            if (v is string) return TFieldType.ftString;
            if (v is short || v is sbyte || v is byte) return TFieldType.ftSmallint;
            if (v is int) return TFieldType.ftInteger;
            if (v is ushort) return TFieldType.ftWord;
            if (v is long || v is uint || v is ulong) return TFieldType.ftLargeint;
            if (v is bool) return TFieldType.ftBoolean;
            if (v is double || v is float) return TFieldType.ftFloat;
            if (v is Currency) return TFieldType.ftCurrency;
            if (v is decimal) return TFieldType.ftFMTBcd;
            if (v is TDateTime || v is DateTime) return TFieldType.ftDateTime;
            if (v is byte[]) return TFieldType.ftBlob;
            return TFieldType.ftUnknown;
        }

        public bool IsNull { get { return value is DBNull; } }
        public void Clear() { value = DBNull.Value; }
        public string AsString { get { return IsNull ? string.Empty : (string)new TVariantValue(value); } set { Value = value; } }
        public int AsInteger { get { return IsNull ? 0 : (int)new TVariantValue(value); } set { Value = value; } }

        public override void Assign(object Source)
        {
            TParam p = Source as TParam;
            if (p == null) { base.Assign(Source); return; }
            Name = p.Name; ParamType = p.ParamType; DataType = p.DataType; Size = p.Size;
            Precision = p.Precision; value = p.value; Bound = p.Bound;
        }
    }

    public class TParams : TCollection
    {
        public TParams() : base(TMetaClass.Of(typeof(TParam))) { }
        public TParams(TMetaClass ItemClass) : base(ItemClass) { }

        public new TParam get_Items(int Index) { return (TParam)base.get_Items(Index); }

        public TParam FindParam(string Value)
        {
            for (int i = 0; i < Count; i++)
                if (string.Equals(get_Items(i).Name, Value, StringComparison.OrdinalIgnoreCase)) return get_Items(i);
            return null;
        }

        public TParam ParamByName(string Value)
        {
            TParam p = FindParam(Value);
            if (p == null) throw new EDatabaseError("Parameter '" + Value + "' not found");
            return p;
        }
    }

    /// <summary>
    /// A set of records with a cursor. Open calls InternalOpen, then builds the fields from FieldDefs
    /// unless the descendant made them; the cursor moves over records 1..GetRecordCount(); Edit/Insert
    /// collect changes that Post hands to InternalPost; field values come from GetFieldData and go to
    /// SetFieldData.
    /// </summary>
    public abstract class TDataSet : Component
    {
        private TDataSetState state = TDataSetState.dsInactive;
        private int recNo;
        private bool eof = true, bof = true;
        private int disableCount;

        public string Name { get; set; } = string.Empty;
        public readonly TFields Fields;
        public readonly TFieldDefs FieldDefs = new TFieldDefs();

        public TNotifyEvent BeforeOpen, AfterOpen, BeforeClose, AfterClose, BeforePost;

        protected TDataSet() { Fields = new TFields(this); }
        /// <summary>
        /// The owner is ignored here, so the dataset is not registered with or freed by it, unlike
        /// Delphi's TDataSet.Create(AOwner).
        /// </summary>
        protected TDataSet(Component AOwner) : this() { }

        public TDataSetState State { get { return state; } }
        protected void SetState(TDataSetState Value) { state = Value; }

        public bool Active
        {
            get { return state != TDataSetState.dsInactive && state != TDataSetState.dsOpening; }
            set { if (value) Open(); else Close(); }
        }

        public bool Eof { get { return eof; } }
        public bool Bof { get { return bof; } }
        public virtual int RecordCount { get { CheckActive(); return GetRecordCount(); } }
        public virtual int RecNo { get { return recNo; } set { CheckActive(); CheckBrowseMode(); GoTo(value); } }

        // ---- hooks a descendant provides

        protected abstract void InternalOpen();
        protected abstract void InternalClose();
        protected abstract int GetRecordCount();
        /// <summary>The value of the field in record recNo (1-based), or in the edit buffer while editing.</summary>
        protected abstract object GetFieldData(TField Field, int RecNo);
        protected abstract void SetFieldData(TField Field, object Value);
        protected virtual void InternalEdit() { }
        protected virtual void InternalInsert() { }
        protected virtual void InternalPost() { }
        protected virtual void InternalCancel() { }
        protected virtual void InternalDelete() { }
        protected virtual void InternalRefresh() { }
        protected virtual void InternalInitFieldDefs() { }

        internal object GetFieldValue(TField field)
        {
            if (!Active) return DBNull.Value;
            return GetFieldData(field, recNo);
        }

        internal void SetFieldValue(TField field, object value)
        {
            if (state != TDataSetState.dsEdit && state != TDataSetState.dsInsert)
                throw new EDatabaseError(Prefix() + "Dataset not in edit or insert mode");
            SetFieldData(field, value);
        }

        // ---- open and close

        public void Open()
        {
            if (Active) return;
            if (BeforeOpen != null) BeforeOpen(this);
            state = TDataSetState.dsOpening;
            try
            {
                InternalOpen();
                if (Fields.Count == 0) CreateFields();
                state = TDataSetState.dsBrowse;
            }
            catch
            {
                state = TDataSetState.dsInactive;
                throw;
            }
            First();
            if (AfterOpen != null) AfterOpen(this);
        }

        public void Close()
        {
            if (state == TDataSetState.dsInactive) return;
            if (BeforeClose != null) BeforeClose(this);
            state = TDataSetState.dsInactive;
            recNo = 0;
            eof = bof = true;
            InternalClose();
            if (AfterClose != null) AfterClose(this);
        }

        /// <summary>Creates one field per field definition, of the class GetFieldClass gives for its type.</summary>
        protected virtual void CreateFields()
        {
            if (FieldDefs.Count == 0) InternalInitFieldDefs();
            for (int i = 0; i < FieldDefs.Count; i++)
            {
                TFieldDef def = FieldDefs.get_Items(i);
                TMetaClass meta = GetFieldClass(def.DataType);
                // A definition whose type has no field class is silently skipped in this stub, so
                // no field is made for it; Delphi raises an unknown-field-type error instead.
                if (meta == null) continue;
                TField f = (TField)meta.Create();
                f.FieldName = def.Name;
                f.Size = def.Size;
                f.Required = def.Required;
                f.ReadOnly = def.ReadOnly;
                f.FieldNo = def.FieldNo;
                if (f is TBCDField) ((TBCDField)f).Precision = def.Precision;
                if (f is TFMTBCDField) ((TFMTBCDField)f).Precision = def.Precision;
                Fields.Add(f);
            }
        }

        /// <summary>
        /// Types with no case below, such as ftADT, ftArray, ftReference, ftDataSet, ftInterface
        /// and ftIDispatch, give null in this stub, whereas Delphi maps them to their own field
        /// classes.
        /// </summary>
        protected internal virtual TMetaClass GetFieldClass(TFieldType FieldType)
        {
            Type t;
            switch (FieldType)
            {
                case TFieldType.ftString: case TFieldType.ftFixedChar: t = typeof(TStringField); break;
                case TFieldType.ftWideString: case TFieldType.ftFixedWideChar: t = typeof(TWideStringField); break;
                case TFieldType.ftSmallint: t = typeof(TSmallintField); break;
                case TFieldType.ftInteger: t = typeof(TIntegerField); break;
                case TFieldType.ftWord: t = typeof(TWordField); break;
                case TFieldType.ftAutoInc: t = typeof(TAutoIncField); break;
                case TFieldType.ftLargeint: t = typeof(TLargeintField); break;
                case TFieldType.ftBoolean: t = typeof(TBooleanField); break;
                case TFieldType.ftFloat: t = typeof(TFloatField); break;
                case TFieldType.ftCurrency: t = typeof(TCurrencyField); break;
                case TFieldType.ftBCD: t = typeof(TBCDField); break;
                case TFieldType.ftFMTBcd: t = typeof(TFMTBCDField); break;
                case TFieldType.ftDate: t = typeof(TDateField); break;
                case TFieldType.ftTime: t = typeof(TTimeField); break;
                case TFieldType.ftDateTime: case TFieldType.ftTimeStamp: case TFieldType.ftOraTimeStamp: t = typeof(TDateTimeField); break;
                case TFieldType.ftBytes: t = typeof(TBytesField); break;
                case TFieldType.ftVarBytes: t = typeof(TVarBytesField); break;
                case TFieldType.ftMemo: case TFieldType.ftFmtMemo: case TFieldType.ftOraClob: t = typeof(TMemoField); break;
                case TFieldType.ftWideMemo: t = typeof(TWideMemoField); break;
                case TFieldType.ftBlob: case TFieldType.ftGraphic: case TFieldType.ftOraBlob: case TFieldType.ftTypedBinary: t = typeof(TBlobField); break;
                case TFieldType.ftGuid: t = typeof(TGuidField); break;
                case TFieldType.ftVariant: t = typeof(TVariantField); break;
                default: return null;
            }
            return TMetaClass.Of(t);
        }

        public TField FindField(string FieldName) { return Fields.FindField(FieldName); }
        public TField FieldByName(string FieldName) { return Fields.FieldByName(FieldName); }

        // ---- cursor

        private void GoTo(int n)
        {
            int count = GetRecordCount();
            bof = n < 1 || count == 0;
            eof = n > count || count == 0;
            recNo = Math.Max(0, Math.Min(n, count));
            if (recNo == 0 && count > 0) recNo = 1;
        }

        public void First() { CheckActive(); CheckBrowseMode(); GoTo(1); bof = true; }
        public void Last() { CheckActive(); CheckBrowseMode(); GoTo(GetRecordCount()); eof = true; }

        public void Next()
        {
            CheckActive();
            CheckBrowseMode();
            if (recNo >= GetRecordCount()) eof = true;
            else { GoTo(recNo + 1); }
        }

        /// <summary>
        /// A bookmark of the current record: unmanaged memory the caller frees with FreeBookmark.
        /// Here it holds the record number; a descendant with its own bookmarks overrides both.
        /// </summary>
        public virtual IntPtr GetBookmark()
        {
            if (!Active) return IntPtr.Zero;
            IntPtr p = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(int));
            System.Runtime.InteropServices.Marshal.WriteInt32(p, recNo);
            return p;
        }

        public virtual void FreeBookmark(ref IntPtr Bookmark)
        {
            if (Bookmark != IntPtr.Zero) System.Runtime.InteropServices.Marshal.FreeHGlobal(Bookmark);
            Bookmark = IntPtr.Zero;
        }

        /// <summary>Re-reads the records after the descendant changed them, keeping the cursor where it can.</summary>
        public virtual void Resync(TResyncMode Mode) { if (Active) GoTo(Math.Max(1, recNo)); }

        public void Refresh()
        {
            CheckActive();
            CheckBrowseMode();
            InternalRefresh();
            Resync(0);
        }

        // ---- editing

        public void Edit()
        {
            CheckActive();
            if (state == TDataSetState.dsEdit || state == TDataSetState.dsInsert) return;
            if (GetRecordCount() == 0) { Insert(); return; }
            InternalEdit();
            state = TDataSetState.dsEdit;
        }

        public void Insert()
        {
            CheckActive();
            CheckBrowseMode();
            InternalInsert();
            state = TDataSetState.dsInsert;
        }

        /// <summary>
        /// Append is the same as Insert here and does not move the cursor to the end first, unlike
        /// Delphi, where Append goes past the last record before inserting.
        /// </summary>
        public void Append() { Insert(); }

        public void Post()
        {
            if (state != TDataSetState.dsEdit && state != TDataSetState.dsInsert) return;
            if (BeforePost != null) BeforePost(this);
            foreach (TField f in FieldsList())
                if (f.Required && f.FieldKind == TFieldKind.fkData && f.IsNull && !(f is TAutoIncField))
                    throw new EDatabaseError("Field '" + f.FieldName + "' must have a value");
            bool inserting = state == TDataSetState.dsInsert;
            InternalPost();
            state = TDataSetState.dsBrowse;
            GoTo(inserting ? GetRecordCount() : recNo);
        }

        public void Cancel()
        {
            if (state != TDataSetState.dsEdit && state != TDataSetState.dsInsert) return;
            InternalCancel();
            state = TDataSetState.dsBrowse;
            GoTo(recNo);
        }

        public void Delete()
        {
            CheckActive();
            if (state == TDataSetState.dsInsert) { Cancel(); return; }
            if (GetRecordCount() == 0) throw new EDatabaseError(Prefix() + "Cannot perform this operation on an empty dataset");
            CheckBrowseMode();
            InternalDelete();
            GoTo(Math.Min(recNo, GetRecordCount()));
        }

        private IEnumerable<TField> FieldsList()
        {
            for (int i = 0; i < Fields.Count; i++) yield return Fields.get_Items(i);
        }

        /// <summary>Posts pending changes, as Delphi does before moving the cursor.</summary>
        protected void CheckBrowseMode()
        {
            if (state == TDataSetState.dsEdit || state == TDataSetState.dsInsert) Post();
        }

        protected void CheckActive()
        {
            if (!Active) throw new EDatabaseError(Prefix() + "Cannot perform this operation on a closed dataset");
        }

        private string Prefix() { return string.IsNullOrEmpty(Name) ? string.Empty : Name + ": "; }

        public void Free() { Dispose(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
                Fields.Clear();
            }
            base.Dispose(disposing);
        }
    }
}

namespace Borland.Vcl.Units
{
    /// <summary>The DB unit's routines.</summary>
    public sealed class Db
    {
        /// <summary>Raises EDatabaseError; the component's name, if it has one, prefixes the message.</summary>
        public static void DatabaseError(string Message, Component Component)
        {
            string name = Component is TDataSet ? ((TDataSet)Component).Name : Component != null && Component.Site != null ? Component.Site.Name : null;
            throw new EDatabaseError(string.IsNullOrEmpty(name) ? Message : name + ": " + Message);
        }

        public static void DatabaseError(string Message) { DatabaseError(Message, null); }

        public static void DatabaseErrorFmt(string Message, object[] Args, Component Component)
        {
            DatabaseError(SysUtils.Format(Message, Args), Component);
        }

        public static void DatabaseErrorFmt(string Message, object[] Args) { DatabaseErrorFmt(Message, Args, null); }

        /// <summary>The next name of a ';'-separated field list from the 1-based position, which moves past it.</summary>
        public static string ExtractFieldName(string Fields, ref int Pos)
        {
            if (Fields == null) return string.Empty;
            int i = Pos;
            while (i <= Fields.Length && Fields[i - 1] != ';') i++;
            string name = Fields.Substring(Pos - 1, i - Pos).Trim();
            if (i <= Fields.Length && Fields[i - 1] == ';') i++;
            Pos = i;
            return name;
        }
    }

    /// <summary>The DB unit's message texts.</summary>
    public sealed class DBConsts
    {
        public const string SBcdOverflow = "BCD overflow";
    }
}
