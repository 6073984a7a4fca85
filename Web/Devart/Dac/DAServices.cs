// Devart.Dac, units MemDS and DBAccess: the data set services. TDADataSetService finds the table a
// query updates and its key and data fields; TDADataSetUpdater writes an inserted, changed or
// deleted record to the server with SQL that TDASQLGenerator builds: one '?' placeholder per
// parameter, each described by a TDAParamInfo (the field, and whether its old value is meant).
namespace Devart.Dac
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using System.Xml;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac.Units;

    public abstract partial class TDataSetService
    {
        protected internal TMemDataSet FOwnerDataSet;
        protected internal TDataSetUpdater FDataSetUpdater;

        public TDataSetUpdater Updater { get { return FDataSetUpdater; } }

        /// <summary>
        /// Virtual so a subclass can act when the updater changes; the base only stores the value,
        /// replacing any earlier updater.
        /// </summary>
        protected internal virtual void SetDataSetUpdater(TDataSetUpdater Value)
        {
            FDataSetUpdater = Value;
        }

        /// <summary>
        /// TDADataSetService calls this from its constructor, passing a new TDADataSetUpdater to
        /// SetDataSetUpdater, so Updater is set as soon as the service exists.
        /// </summary>
        protected internal abstract void CreateDataSetUpdater();

        /// <summary>Learns what the open record set allows (the table to update, keys, identity).</summary>
        protected internal abstract void InitCursor();
        /// <summary>
        /// The counterpart of InitCursor; TDADataSetService uses it to forget the updating table,
        /// the identity field and the cached key and data fields.
        /// </summary>
        protected internal abstract void CloseCursor();
        protected internal virtual int GetRecCount() { return FOwnerDataSet.RecordCount; }
        /// <summary>
        /// The base handles no property and returns false, leaving Value untouched; GetProp and
        /// OpenNext report false the same way.
        /// </summary>
        public virtual bool SetProp(int Prop, object Value) { return false; }
        public virtual bool GetProp(int Prop, ref object Value) { return false; }
        public virtual bool OpenNext() { return false; }
        /// <summary>The digits an integer field holds, as its precision.</summary>
        protected internal virtual void SetNumberRange(TFieldDef FieldDef)
        {
            // For example, an ftSmallint field gets precision 5 and an ftLargeint field 19; every
            // other type keeps the precision it had.
            switch (FieldDef.DataType)
            {
                case TFieldType.ftSmallint: case TFieldType.ftWord: FieldDef.Precision = 5; break;
                case TFieldType.ftInteger: case TFieldType.ftAutoInc: FieldDef.Precision = 10; break;
                case TFieldType.ftLargeint: FieldDef.Precision = 19; break;
            }
        }
        /// <summary>
        /// Origin gets the column's actual name, not the field name, so it shows where the value
        /// comes from in the source table.
        /// </summary>
        protected internal virtual void SetFieldOrigin(TField Field, TCRFieldDesc FieldDesc) { Field.Origin = FieldDesc.ActualName; }

        protected internal virtual void WriteFieldXMLDataType(TField Field, TFieldDesc FieldDesc, string FieldAlias, XmlTextWriter XMLWriter)
        {
            // The attribute carries the enum member's name, such as "ftInteger", as ToString gives
            // it.
            XMLWriter.WriteAttributeString("dt:type", Field.DataType.ToString());
        }

        protected internal virtual void WriteFieldXMLAttributeType(TField Field, TFieldDesc FieldDesc, string FieldAlias, XmlTextWriter XMLWriter)
        {
            // The attribute carries the alias given by the caller, not the field's own name.
            XMLWriter.WriteAttributeString("rs:name", FieldAlias);
        }
    }

    /// <summary>Writes a record set's changes to where the records came from.</summary>
    public abstract partial class TDataSetUpdater
    {
        /// <summary>
        /// The service that owns this updater, set once by the constructor.
        /// </summary>
        protected internal TDataSetService FOwnerService;

        /// <summary>Writes the inserted record (the data set's edit buffer) to the server; false when
        /// the record stays in memory only.</summary>
        protected internal abstract bool PerformAppend();
        protected internal abstract void PerformUpdate();
        protected internal abstract void PerformDelete();
    }

    public partial class TDataSetService
    {
        public TDataSetService(TMemDataSet AOwner)
        {
            FOwnerDataSet = AOwner;
        }
    }

    public partial class TDataSetUpdater
    {
        public TDataSetUpdater(TDataSetService AOwner)
        {
            FOwnerService = AOwner;
        }
    }

    /// <summary>The service of a query's data set: the updating table, its key and data fields, the
    /// identity field, and the updater and SQL generator that write changes.</summary>
    public partial class TDADataSetService
    {
        protected internal TCustomDADataSet FDataSet;
        protected internal TDASQLGenerator FSQLGenerator;
        /// <summary>
        /// -1 means no updating table: UpdatingTableInfo then returns null, and GenerateSQL and
        /// PrepareUpdate throw.
        /// </summary>
        protected internal int FUpdatingTableInfoIdx = -1;
        /// <summary>
        /// Set by InitCursor: true when at least one writable field belongs to the updating table;
        /// DetectCanModify reads it.
        /// </summary>
        protected internal bool FIsAnyFieldCanBeModified;
        protected internal TCRFieldDesc FIdentityField;
        protected internal bool FCanModify;
        /// <summary>
        /// Cache filled by GetKeyAndDataFields; InitCursor and CloseCursor clear
        /// FKeyAndDataFieldsFilled so the next call builds it again.
        /// </summary>
        protected internal TKeyAndDataFields FKeyAndDataFields;
        protected internal bool FKeyAndDataFieldsFilled;

        /// <summary>
        /// FDataSet is assigned before the updater and generator are made, because both
        /// constructors read the service's FDataSet.
        /// </summary>
        public TDADataSetService(TMemDataSet AOwner) : base(AOwner)
        {
            FDataSet = AOwner as TCustomDADataSet;
            CreateDataSetUpdater();
            CreateSQLGenerator();
        }

        protected internal override void CreateDataSetUpdater()
        {
            SetDataSetUpdater(new TDADataSetUpdater(this));
        }

        protected internal virtual void CreateSQLGenerator()
        {
            SetSQLGenerator(new TDASQLGenerator(this));
        }

        protected internal void SetSQLGenerator(TDASQLGenerator Value)
        {
            FSQLGenerator = Value;
        }

        public TDASQLGenerator SQLGenerator { get { return FSQLGenerator; } }
        /// <summary>
        /// Hides the base Updater with the typed updater; the cast holds because
        /// CreateDataSetUpdater stores a TDADataSetUpdater.
        /// </summary>
        public new TDADataSetUpdater Updater { get { return (TDADataSetUpdater)FDataSetUpdater; } }
        public TCustomDADataSet DataSet { get { return FDataSet; } }

        public TCustomDAConnection UsedConnection()
        {
            return FDataSet.Connection;
        }

        public TCRRecordSet GetIRecordSet()
        {
            return (TCRRecordSet)FDataSet.FIRecordSet;
        }

        public TCRTablesInfo GetTablesInfo()
        {
            return GetIRecordSet().TablesInfo;
        }

        public int UpdatingTableInfoIdx { get { return FUpdatingTableInfoIdx; } }

        public TCRTableInfo UpdatingTableInfo
        {
            get
            {
                TCRTablesInfo t = GetTablesInfo();
                // An index of -1, or one no longer below the table count, gives null instead of
                // throwing.
                return FUpdatingTableInfoIdx >= 0 && FUpdatingTableInfoIdx < t.Count ? t[FUpdatingTableInfoIdx] : null;
            }
        }

        public TCRFieldDesc IdentityField { get { return FIdentityField; } }
        public bool CanModify { get { return FCanModify; } }

        protected internal string GetKeyFields()
        {
            return FDataSet.KeyFields;
        }

        /// <summary>True when the SQL text limits which rows come back (not a plain table read).</summary>
        protected internal bool IsFullRefresh()
        {
            return false;
        }

        protected internal bool IsFetchAll()
        {
            return FDataSet.FetchAll;
        }

        /// <summary>The table changes are written to: the first table of the query whose fields
        /// the data set holds.</summary>
        protected internal virtual int DetectUpdatingTable()
        {
            // With no tables in the query there is nothing to update, so -1 results.
            TCRTablesInfo tables = GetTablesInfo();
            if (tables.Count == 0)
                return -1;
            // Returns the index of the table of the first field that has one; for example, fields
            // from Orders then Customers pick Orders. When no field has a table, the first table
            // (0) is used.
            foreach (TFieldDesc f in GetIRecordSet().Fields)
            {
                TCRFieldDesc cf = f as TCRFieldDesc;
                if (cf != null && cf.TableInfo != null)
                    return tables.IndexOf(cf.TableInfo);
            }
            return 0;
        }

        protected internal override void InitCursor()
        {
            // The key cache is dropped first so key and data fields are rebuilt for the newly
            // opened record set.
            FKeyAndDataFieldsFilled = false;
            // The index must be stored before UpdatingTableInfo is read on the next line, since
            // that property looks it up.
            FUpdatingTableInfoIdx = DetectUpdatingTable();
            TCRTableInfo table = UpdatingTableInfo;
            FIsAnyFieldCanBeModified = false;
            foreach (TFieldDesc f in GetIRecordSet().Fields)
            {
                TCRFieldDesc cf = f as TCRFieldDesc;
                // With no updating table, no field matches and FIsAnyFieldCanBeModified stays
                // false, which makes CanModify false.
                if (cf != null && table != null && cf.TableInfo == table && !cf.ReadOnly)
                    FIsAnyFieldCanBeModified = true;
            }
            // Order matters: DetectCanModify reads FIsAnyFieldCanBeModified, which the loop above
            // has just set.
            FIdentityField = DetectIdentityField();
            FCanModify = DetectCanModify();
            FillFieldsDefaultValues();
        }

        protected internal override void CloseCursor()
        {
            FUpdatingTableInfoIdx = -1;
            FIdentityField = null;
            FKeyAndDataFieldsFilled = false;
        }

        protected internal virtual bool DetectCanModify()
        {
            // Modifying needs a data set that is neither read-only nor unidirectional and at least
            // one writable field of the updating table.
            return !FDataSet.ReadOnly && !FDataSet.UniDirectional && FIsAnyFieldCanBeModified;
        }

        protected internal virtual TCRFieldDesc DetectIdentityField()
        {
            // The base finds no identity field, so PerformAppend never fetches an identity value.
            return null;
        }

        /// <summary>Gives the data set's fields the default expressions their columns have.</summary>
        protected internal virtual void FillFieldsDefaultValues()
        {
            // Nothing is done unless the DefaultValues option is on.
            if (!FDataSet.Options.DefaultValues)
                return;
            foreach (TFieldDesc f in GetIRecordSet().Fields)
            {
                TCRFieldDesc cf = f as TCRFieldDesc;
                TField field = cf == null ? null : FDataSet.GetField(cf);
                // Fields whose column has no default expression keep whatever DefaultExpression
                // they had.
                if (field != null && !string.IsNullOrEmpty(cf.DefaultExpr))
                    field.DefaultExpression = cf.DefaultExpr;
            }
        }

        protected internal virtual bool CanUseAllKeyFields()
        {
            return true;
        }

        /// <summary>The fields of the data set's KeyFields list (names separated by ';' or ',').</summary>
        protected internal virtual void FillKeyFieldDescs(out TCRFieldDesc[] KeyFieldDescs, bool ForceUseAllKeyFields)
        {
            List<TCRFieldDesc> list = new List<TCRFieldDesc>();
            // Names may be split by ';' or ',' and are trimmed; for example, "ID; Code" gives the
            // fields ID and Code. An empty list gives an empty array, and an unknown name throws
            // EDAError naming it.
            foreach (string name in GetKeyFields().Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                TCRFieldDesc f = GetIRecordSet().FindField(name.Trim()) as TCRFieldDesc;
                if (f == null)
                    throw new EDAError(0, string.Format("Field '{0}' not found", name.Trim()));
                list.Add(f);
            }
            KeyFieldDescs = list.ToArray();
        }

        /// <summary>The fields of the updating table that a change may write.</summary>
        protected internal virtual void FillDataFieldDescs(out TCRFieldDesc[] DataFieldDescs, bool ForceUseAllKeyFields)
        {
            List<TCRFieldDesc> list = new List<TCRFieldDesc>();
            TCRTableInfo table = UpdatingTableInfo;
            foreach (TFieldDesc f in GetIRecordSet().Fields)
            {
                TCRFieldDesc cf = f as TCRFieldDesc;
                // Read-only fields are always left out; with ForceUseAllKeyFields, writable fields
                // of every table are taken, not only those of the updating table.
                if (cf != null && (cf.TableInfo == table || ForceUseAllKeyFields) && !cf.ReadOnly)
                    list.Add(cf);
            }
            DataFieldDescs = list.ToArray();
        }

        /// <summary>The key fields (all data fields when the table has none) and the data fields.</summary>
        public TKeyAndDataFields GetKeyAndDataFields(bool ForceUseAllKeyFields)
        {
            // The cache is used only when filled and no forced list is wanted; a forced result is
            // returned without being stored, so it never replaces the normal one.
            if (!FKeyAndDataFieldsFilled || ForceUseAllKeyFields)
            {
                TKeyAndDataFields r = new TKeyAndDataFields();
                FillKeyFieldDescs(out r.KeyFieldDescs, ForceUseAllKeyFields);
                FillDataFieldDescs(out r.DataFieldDescs, ForceUseAllKeyFields);
                // Without declared key fields, the non-blob data fields act as the key; for
                // example, data fields ID, Name and Photo (a blob) give the keys ID and Name.
                if ((r.KeyFieldDescs == null || r.KeyFieldDescs.Length == 0) && CanUseAllKeyFields())
                {
                    List<TCRFieldDesc> all = new List<TCRFieldDesc>();
                    foreach (TCRFieldDesc f in r.DataFieldDescs ?? new TCRFieldDesc[0])
                        if (!MemData.IsBlobDataType(f.DataType))
                            all.Add(f);
                    r.KeyFieldDescs = all.ToArray();
                }
                if (ForceUseAllKeyFields)
                    return r;
                FKeyAndDataFields = r;
                FKeyAndDataFieldsFilled = true;
            }
            return FKeyAndDataFields;
        }

        /// <summary>
        /// The number of BeginConnection calls not yet matched by EndConnection.
        /// </summary>
        private int FConnectionUses;

        /// <summary>Opens the connection (when closed) for an operation of the service.</summary>
        protected internal void BeginConnection()
        {
            // Connect is called on every begin; the counter only records how many operations are
            // open.
            UsedConnection().Connect();
            FConnectionUses++;
        }

        /// <summary>Ends an operation begun with BeginConnection.</summary>
        protected internal void EndConnection()
        {
            // The counter never goes below zero, so an EndConnection with no matching begin has no
            // effect.
            if (FConnectionUses > 0)
                FConnectionUses--;
        }

        public override bool SetProp(int Prop, object Value)
        {
            return false;
        }
    }

    /// <summary>The description of one parameter of generated SQL.</summary>
    public partial class TDAParamInfo
    {
        /// <summary>
        /// The field whose value fills the parameter; Old picks the value read rather than the new
        /// one.
        /// </summary>
        public TFieldDesc Field;
        public bool Old;
        /// <summary>
        /// The parameter's position in the TDAParams collection, which is also its placeholder's
        /// position in the SQL.
        /// </summary>
        public int ParamIndex;
        public string ParamName = "";
    }

    /// <summary>The parameters of generated SQL, in placeholder order.</summary>
    public partial class TDAParamsInfo
    {
        /// <summary>
        /// Items in the order AddParam records them, which is the order of the '?' placeholders.
        /// </summary>
        private readonly List<TDAParamInfo> FItems = new List<TDAParamInfo>();
        /// <summary>
        /// The item class given at construction; Add makes every item through it, so
        /// GetParamInfoClass in a generator decides the item type.
        /// </summary>
        private readonly TDAParamInfo.MetaTDAParamInfo FItemClass;

        public TDAParamsInfo(TDAParamInfo.MetaTDAParamInfo ItemClass)
        {
            FItemClass = ItemClass;
        }

        public int Count { get { return FItems.Count; } }

        public TDAParamInfo get_Items(int Index)
        {
            return FItems[Index];
        }

        /// <summary>
        /// Same as get_Items; an index outside 0..Count-1 throws from the underlying list.
        /// </summary>
        public TDAParamInfo this[int Index] { get { return FItems[Index]; } }

        public TDAParamInfo Add()
        {
            TDAParamInfo p = (TDAParamInfo)FItemClass.__n44d8890f883820620ec58307();
            FItems.Add(p);
            return p;
        }

        public void Clear()
        {
            FItems.Clear();
        }
    }

    /// <summary>Builds the INSERT, UPDATE, DELETE, refresh and lock SQL of a record from parts:
    /// header, field list, middle, field parameters, conditions and footer, in that order.</summary>
    public partial class TDASQLGenerator
    {
        /// <summary>
        /// The service this generator works for; its UpdatingTableInfo and key fields shape every
        /// statement.
        /// </summary>
        protected internal TDADataSetService FService;
        protected internal TCustomDADataSet FDataSet;
        /// <summary>
        /// The six buffers are emptied at the start of GenerateSQL, filled by one Generate*SQL
        /// method, and joined by AssembleSB in the order header, fields, middle, field parameters,
        /// conditions, footer.
        /// </summary>
        protected internal StringBuilder FHeaderSB = new StringBuilder();
        protected internal StringBuilder FFldSB = new StringBuilder();
        protected internal StringBuilder FMiddleSB = new StringBuilder();
        protected internal StringBuilder FFldParamSB = new StringBuilder();
        protected internal StringBuilder FCondSB = new StringBuilder();
        protected internal StringBuilder FFooterSB = new StringBuilder();
        /// <summary>
        /// The caller's parameter collection for the current statement; when null, AddParam writes
        /// only the placeholder.
        /// </summary>
        protected internal TDAParams FParams;
        protected internal TDAParamsInfo FParamsInfo;
        /// <summary>
        /// The updating table, taken in GenerateSQL and used by TableName.
        /// </summary>
        protected internal TCRTableInfo FTableInfo;

        public TDASQLGenerator(TDADataSetService Owner)
        {
            FService = Owner;
            FDataSet = Owner.FDataSet;
        }

        public TDAParamsInfo ParamsInfo { get { return FParamsInfo; } }

        protected internal virtual TDAParamInfo.MetaTDAParamInfo GetParamInfoClass()
        {
            return TDAParamInfo.MetaTDAParamInfo.Instance;
        }

        protected internal TSQLInfo SQLInfo
        {
            // The naming rules come from the record set's command, used for quoting and
            // normalizing names.
            get { return FService.GetIRecordSet().GetCommand().SQLInfo; }
        }

        /// <summary>The column name as the SQL names it (quoted where needed).</summary>
        protected internal string GetActualFieldName(TCRFieldDesc FieldDesc, bool IsRefresh)
        {
            // The actual column name is preferred; when it is empty the field name is used
            // instead.
            string name = string.IsNullOrEmpty(FieldDesc.ActualName) ? FieldDesc.Name : FieldDesc.ActualName;
            return SQLInfo.QuoteIfNeed(name, FDataSet.Options.QuoteNames);
        }

        protected internal object GetFieldValue(TFieldDesc FieldDesc, bool Old)
        {
            return Old ? FDataSet.GetOldValue(FieldDesc) : FDataSet.GetNewValue(FieldDesc);
        }

        protected internal bool FieldIsNull(TCRFieldDesc FieldDesc, bool Old)
        {
            object v = GetFieldValue(FieldDesc, Old);
            // A missing value and DBNull both count as null.
            return v == null || v is DBNull;
        }

        /// <summary>True when the field's new value differs from the value read.</summary>
        protected internal bool FieldModified(TCRFieldDesc FieldDesc)
        {
            // While inserting there is no value read, so a field counts as modified when its new
            // value is not null; an insert with ModifiedFieldsOnly lists only fields given a
            // value.
            if (FDataSet.IsInserting)
                return !FieldIsNull(FieldDesc, false);
            object o = GetFieldValue(FieldDesc, true), n = GetFieldValue(FieldDesc, false);
            // Byte arrays are compared by content because Equals on arrays compares references.
            if (o is byte[] && n is byte[])
                return !System.Linq.Enumerable.SequenceEqual((byte[])o, (byte[])n);
            // object.Equals compares the boxed values; a boxed int 5 and a boxed long 5 are not
            // equal, so such a field counts as modified.
            return !Equals(o, n);
        }

        /// <summary>Appends a placeholder for the field's value (Old: the value read) and records it.</summary>
        protected internal virtual void AddParam(StringBuilder SB, TFieldDesc FieldDesc, TStatementType StatementType, TParamType ParamType, int Index = -1, bool Old = false)
        {
            // The placeholder is written even when FParams is null, so the SQL text is the same
            // either way.
            SB.Append('?');
            if (FParams != null)
            {
                TDAParamInfo info = FParamsInfo.Add();
                info.Field = FieldDesc;
                info.Old = Old;
                // Read before the new parameter is added, so it is this parameter's zero-based
                // position; the first placeholder gets 0.
                info.ParamIndex = FParams.Count;
                // The old value's parameter gets an "OLD_" prefix, so the field ID gives "ID" in
                // an UPDATE's SET list and "OLD_ID" in its WHERE part.
                info.ParamName = (Old ? "OLD_" : "") + FieldDesc.Name;
                TDAParam p = FParams.AddParam(info.ParamName);
                p.ParamType = ParamType;
                p.DataType = TMemDataSet.GetFieldType(FieldDesc);
                object v = GetFieldValue(FieldDesc, Old);
                // A null value is stored as DBNull.Value.
                p.Value = v ?? DBNull.Value;
            }
        }

        /// <summary>Appends "name = ?" for the value read, or "name IS NULL".</summary>
        protected internal virtual void AddFieldToCondition(StringBuilder SB, TCRFieldDesc FieldDesc, TStatementType StatementType, bool ModifiedFieldsOnly, int Index = -1)
        {
            // Conditions are joined with AND; two keys give, for example, "ID = ? AND Code IS
            // NULL".
            if (SB.Length > 0)
                SB.Append(" AND ");
            SB.Append(GetActualFieldName(FieldDesc, StatementType == TStatementType.stRefresh));
            // A null value read cannot be matched with '=' in SQL, so IS NULL is written and no
            // parameter is added for it.
            if (FieldIsNull(FieldDesc, true))
                SB.Append(" IS NULL");
            else
            {
                SB.Append(" = ");
                AddParam(SB, FieldDesc, StatementType, TParamType.ptInput, Index, true);
            }
        }

        protected internal void GenerateConditions(StringBuilder SB, TStatementType StatementType, bool ModifiedFieldsOnly, TKeyAndDataFields KeyAndDataFields, int Index = -1)
        {
            // without key fields the record is found by the old values of all its data fields
            // (long values left out)
            TCRFieldDesc[] keys = KeyAndDataFields.KeyFieldDescs;
            if (keys == null || keys.Length == 0)
            {
                List<TCRFieldDesc> all = new List<TCRFieldDesc>();
                foreach (TCRFieldDesc f in KeyAndDataFields.DataFieldDescs ?? new TCRFieldDesc[0])
                    if (!MemData.IsBlobDataType(f.DataType))
                        all.Add(f);
                keys = all.ToArray();
            }
            // No usable key or data field at all throws SNoKeyFields instead of producing a
            // statement without a WHERE condition.
            if (keys.Length == 0)
                throw new EDAError(0, DAConsts.SNoKeyFields);
            foreach (TCRFieldDesc f in keys)
                AddFieldToCondition(SB, f, StatementType, ModifiedFieldsOnly, Index);
        }

        protected internal string TableName()
        {
            TCRTableInfo t = FTableInfo;
            // The full table name is preferred when set, then normalized with the QuoteNames
            // option.
            string name = !string.IsNullOrEmpty(t.TableNameFull) ? t.TableNameFull : t.TableName;
            return SQLInfo.NormalizeName(name, FDataSet.Options.QuoteNames, false);
        }

        protected internal virtual void GenerateInsertSQL(TKeyAndDataFields KeyAndDataFields, bool ModifiedFieldsOnly, int Index = -1)
        {
            // For data fields ID and Name the parts give "INSERT INTO T\r\n  (ID,
            // Name)\r\nVALUES\r\n  (?, ?)".
            FHeaderSB.Append("INSERT INTO ").Append(TableName()).Append("\r\n  (");
            foreach (TCRFieldDesc f in KeyAndDataFields.DataFieldDescs ?? new TCRFieldDesc[0])
            {
                if (ModifiedFieldsOnly && !FieldModified(f))
                    continue;
                // The separator goes into both lists, so every column name stays paired with its
                // placeholder.
                if (FFldSB.Length > 0)
                {
                    FFldSB.Append(", ");
                    FFldParamSB.Append(", ");
                }
                FFldSB.Append(GetActualFieldName(f, false));
                AddParam(FFldParamSB, f, TStatementType.stInsert, TParamType.ptInput, Index, false);
            }
            FMiddleSB.Append(")\r\nVALUES\r\n  (");
            FFooterSB.Append(")");
        }

        protected internal virtual void GenerateUpdateSQL(TKeyAndDataFields KeyAndDataFields, bool ModifiedFieldsOnly, int Index = -1)
        {
            // For a changed Name keyed by ID, this gives "UPDATE T\r\nSET\r\n  Name =
            // ?\r\nWHERE\r\n  ID = ?"; the new-value parameters are added before the old ones,
            // which matches the placeholder order.
            FHeaderSB.Append("UPDATE ").Append(TableName()).Append("\r\nSET\r\n  ");
            foreach (TCRFieldDesc f in KeyAndDataFields.DataFieldDescs ?? new TCRFieldDesc[0])
            {
                if (ModifiedFieldsOnly && !FieldModified(f))
                    continue;
                if (FFldSB.Length > 0)
                    FFldSB.Append(", ");
                FFldSB.Append(GetActualFieldName(f, false)).Append(" = ");
                AddParam(FFldSB, f, TStatementType.stUpdate, TParamType.ptInput, Index, false);
            }
            FMiddleSB.Append("\r\nWHERE\r\n  ");
            // The WHERE conditions use old values, so the row is found as it was read even when
            // its key was changed.
            GenerateConditions(FCondSB, TStatementType.stUpdate, ModifiedFieldsOnly, KeyAndDataFields, Index);
        }

        protected internal virtual void GenerateDeleteSQL(TKeyAndDataFields KeyAndDataFields, int Index = -1)
        {
            // A DELETE has no field list; only its conditions add parameters.
            FHeaderSB.Append("DELETE FROM ").Append(TableName());
            FMiddleSB.Append("\r\nWHERE\r\n  ");
            GenerateConditions(FCondSB, TStatementType.stDelete, false, KeyAndDataFields, Index);
        }

        protected internal virtual void GenerateRefreshSQL(TKeyAndDataFields KeyAndDataFields, bool ModifiedFieldsOnly, int Index = -1)
        {
            FHeaderSB.Append("SELECT ");
            GenerateRefreshSQLSelectPart(KeyAndDataFields);
            // The select list comes first, then the table and the old-value conditions that find
            // the current record.
            FMiddleSB.Append(" FROM ").Append(TableName()).Append("\r\nWHERE\r\n  ");
            GenerateConditions(FCondSB, TStatementType.stRefresh, ModifiedFieldsOnly, KeyAndDataFields, Index);
        }

        protected internal virtual void GenerateLockSQL(TKeyAndDataFields KeyAndDataFields, int Index = -1)
        {
            FHeaderSB.Append("SELECT * FROM ").Append(TableName());
            FMiddleSB.Append("\r\nWHERE\r\n  ");
            GenerateConditions(FCondSB, TStatementType.stLock, false, KeyAndDataFields, Index);
            // The record is read with FOR UPDATE, so its row is locked while the statement's
            // transaction lasts.
            FFooterSB.Append("\r\nFOR UPDATE");
        }

        /// <summary>The SQL that reads a whole table.</summary>
        public virtual string GenerateTableSQL(string TableName, string OrderFields)
        {
            // OrderFields is appended as given, without quoting.
            string r = "SELECT * FROM " + SQLInfo.NormalizeName(TableName, FDataSet.Options.QuoteNames, false);
            if (!string.IsNullOrEmpty(OrderFields))
                r += " ORDER BY " + OrderFields;
            return r;
        }

        /// <summary>The SQL of one statement for the current record; Params gets one parameter per
        /// placeholder with its value, ParamsInfo describes them.</summary>
        public virtual string GenerateSQL(TStatementType StatementType, bool ModifiedFieldsOnly, TDAParams Params, int Index = -1)
        {
            // The buffers are reused between calls, so each one is emptied before a new statement
            // is built.
            FHeaderSB.Length = 0;
            FFldSB.Length = 0;
            FMiddleSB.Length = 0;
            FFldParamSB.Length = 0;
            FCondSB.Length = 0;
            FFooterSB.Length = 0;
            FParams = Params;
            // A new ParamsInfo is made for every statement, so ParamsInfo always describes the SQL
            // most recently generated; CheckUpdateSQL reads it afterwards.
            FParamsInfo = new TDAParamsInfo(GetParamInfoClass());
            FTableInfo = FService.UpdatingTableInfo;
            if (FTableInfo == null)
                throw new EDAError(0, "Table to update is not defined");
            // The normal cached key and data fields are used, never a forced list.
            TKeyAndDataFields kd = FService.GetKeyAndDataFields(false);
            switch (StatementType)
            {
                case TStatementType.stInsert: GenerateInsertSQL(kd, ModifiedFieldsOnly, Index); break;
                case TStatementType.stUpdate: GenerateUpdateSQL(kd, ModifiedFieldsOnly, Index); break;
                case TStatementType.stDelete: GenerateDeleteSQL(kd, Index); break;
                case TStatementType.stLock: GenerateLockSQL(kd, Index); break;
                case TStatementType.stRefresh: GenerateRefreshSQL(kd, ModifiedFieldsOnly, Index); break;
                default: throw new EDAError(0, "Statement type is not supported");
            }
            // An UPDATE with no field to set yields an empty string; PerformSQL then returns 0
            // without running anything.
            if (StatementType == TStatementType.stUpdate && FFldSB.Length == 0)
                return "";
            return AssembleSB(StatementType);
        }
    }

    /// <summary>Writes a record's insert, update or delete to the server through an update query on
    /// the data set's connection.</summary>
    public partial class TDADataSetUpdater
    {
        protected internal TCustomDADataSet FDataSet;
        protected internal TDADataSetService FService;
        /// <summary>
        /// The query that runs generated statements; created on first use by CheckUpdateQuery and
        /// reused after that.
        /// </summary>
        protected internal object FUpdateQuery;

        public TDADataSetUpdater(TDataSetService AOwner) : base(AOwner)
        {
            // The cast requires the owner to be a TDADataSetService.
            FService = (TDADataSetService)AOwner;
            FDataSet = FService.FDataSet;
        }

        public object UpdateQuery { get { return FUpdateQuery; } }

        protected internal TCRRecordSet GetIRecordSet()
        {
            return FService.GetIRecordSet();
        }

        protected internal void BeginConnection()
        {
            FService.BeginConnection();
        }

        protected internal void EndConnection()
        {
            FService.EndConnection();
        }

        /// <summary>Makes the update query: a SQL component for changes, a data set for a query.</summary>
        protected internal virtual void CheckUpdateQuery(TStatementType StatementType)
        {
            // The query is made once from the connection and then reused; it is closed before each
            // use so new SQL can be given.
            if (FUpdateQuery == null)
                FUpdateQuery = FDataSet.Connection.CreateDataSet();
            TCustomDADataSet q = (TCustomDADataSet)FUpdateQuery;
            q.Close();
            q.Debug = FDataSet.Debug;
            SetUpdateQueryOptions(StatementType);
        }

        /// <summary>Gives the update query the data set's options that shape its SQL.</summary>
        protected internal virtual void SetUpdateQueryOptions(TStatementType StatementType)
        {
            TCustomDADataSet q = (TCustomDADataSet)FUpdateQuery;
            // Only QuoteNames and LongStrings are copied from the data set.
            q.Options.QuoteNames = FDataSet.Options.QuoteNames;
            q.Options.LongStrings = FDataSet.Options.LongStrings;
        }

        /// <summary>Gives the update query its SQL; with UseGenerator the SQL has its placeholders
        /// already and ParamsInfo says what each is.</summary>
        protected internal virtual void CheckUpdateSQL(string SQL, TStatementTypes StatementTypes, out TDAParamsInfo ParamsInfo, bool UseGenerator = true)
        {
            // With the generator, the placeholders and their count already exist, so the SQL is
            // set as native text sized by ParamsInfo.Count; otherwise it goes into the SQL text as
            // given.
            ParamsInfo = UseGenerator ? FService.SQLGenerator.ParamsInfo : null;
            TCustomDADataSet q = (TCustomDADataSet)FUpdateQuery;
            if (UseGenerator)
                q.SetNativeSQL(SQL, ParamsInfo.Count);
            else
                q.SQL.Text = SQL;
        }

        /// <summary>Checks the record can be written: the data set must know its table.</summary>
        protected internal virtual void PrepareUpdate()
        {
            // Checked before generating, so an update without a known table fails before any SQL
            // is built.
            if (FService.UpdatingTableInfo == null)
                throw new EDAError(0, "Table to update is not defined");
        }

        protected internal virtual bool GetIdentityFieldValue(ref object Value)
        {
            // The base never supplies an identity value; false leaves Value unchanged.
            return false;
        }

        protected internal virtual bool IsRefreshQuickField(TFieldDesc FieldDesc)
        {
            return false;
        }

        /// <summary>
        /// Keyed by field name; each entry holds the greatest value seen for that field.
        /// </summary>
        private readonly Dictionary<string, object> FMaxRefreshQuickValues = new Dictionary<string, object>();

        /// <summary>Keeps the greatest value a refresh-quick field has had (rows changed later have
        /// greater ones).</summary>
        protected internal virtual void SaveMaxRefreshQuickValue(TFieldDesc FieldDesc, object Value)
        {
            object old;
            IComparable v = Value as IComparable;
            // Only IComparable values are kept: with 5 stored, 3 leaves 5, while 8 replaces it.
            if (v != null && (!FMaxRefreshQuickValues.TryGetValue(FieldDesc.Name, out old) || v.CompareTo(old) > 0))
                FMaxRefreshQuickValues[FieldDesc.Name] = Value;
        }

        protected internal virtual bool PerformLock()
        {
            // A negative row count still counts as locked; only an exception stops it.
            return PerformSQL(TStatementType.stLock) >= 0;
        }

        protected internal virtual bool LockCompare(object Value1, object Value2)
        {
            return Equals(Value1, Value2);
        }

        /// <summary>Reads the current record again from the server; true when it was read.</summary>
        protected internal virtual bool PerformRefreshRecord()
        {
            TDAParams prm = new TDAParams();
            // The parameters are filled with the old values of the key fields of the current
            // record.
            string sql = FService.SQLGenerator.GenerateSQL(TStatementType.stRefresh, false, prm);
            CheckUpdateQuery(TStatementType.stRefresh);
            TCustomDADataSet q = (TCustomDADataSet)FUpdateQuery;
            q.Close();
            TDAParamsInfo info = FService.SQLGenerator.ParamsInfo;
            StringBuilder named = new StringBuilder();
            int n = 0;
            // Each '?' becomes a numbered name in order, so "WHERE ID = ? AND Code = ?" becomes
            // "WHERE ID = :P1 AND Code = :P2".
            foreach (char c in sql)
                named.Append(c == '?' ? ":P" + (++n) : c.ToString());
            q.SQL.Text = named.ToString();
            q.Params.Clear();
            // Parameter P(i+1) takes the type and value of the i-th generated parameter, matching
            // the numbering above.
            for (int i = 0; i < prm.Count; i++)
            {
                TDAParam p = q.Params.AddParam("P" + (i + 1));
                p.DataType = prm.get_Items(i).DataType;
                p.Value = prm.get_Items(i).Value;
            }
            q.Open();
            // No row back means the record is gone from the table, which throws SRecordDeleted.
            if (q.RecordCount == 0)
                throw new EDAError(0, DAConsts.SRecordDeleted);
            // Values are copied by field name into the record's new values; data fields missing
            // from the result keep theirs, and a null result becomes null.
            foreach (TCRFieldDesc f in FService.GetKeyAndDataFields(false).DataFieldDescs)
            {
                TField src = q.FindField(f.Name);
                if (src != null)
                    FDataSet.SetNewValue(f, src.IsNull ? null : src.Value);
            }
            q.Close();
            return true;
        }

        /// <summary>Generates and runs one statement for the current record; the rows it changed.</summary>
        protected internal int PerformSQL(TStatementType StatementType)
        {
            TDAParams prm = new TDAParams();
            // Only modified fields are written except for DELETE, which never has a field list.
            string sql = FService.SQLGenerator.GenerateSQL(StatementType, StatementType != TStatementType.stDelete, prm);
            // Empty SQL means nothing to write: no connection is opened and no rows are affected.
            if (sql.Length == 0)
                return 0;
            // The connection use is always ended in the finally block, even when running the
            // statement throws.
            BeginConnection();
            try
            {
                CheckUpdateQuery(StatementType);
                TDAParamsInfo info;
                // The statement type becomes a one-bit set built from its ordinal.
                CheckUpdateSQL(sql, (TStatementTypes)(1 << (int)StatementType), out info, true);
                TCustomDADataSet q = (TCustomDADataSet)FUpdateQuery;
                // Parameters are copied by position into those the native SQL made, so item i
                // fills the i-th placeholder.
                for (int i = 0; i < prm.Count; i++)
                {
                    TDAParam p = q.Params.get_Items(i);
                    p.DataType = prm.get_Items(i).DataType;
                    p.Value = prm.get_Items(i).Value;
                }
                uint start = 0;
                // With Debug on, the SQL and its parameters go to the SQL monitor before they run.
                if (FDataSet.Debug)
                    TCustomDASQLMonitor.SQLExecute(TCustomDASQLMonitor.MetaTCustomDASQLMonitor.Instance, FDataSet, sql, q.Params, StatementType.ToString(), ref start, true);
                q.Execute();
                return q.RowsAffected;
            }
            finally
            {
                EndConnection();
            }
        }

        private void CheckRowsAffected(int Rows)
        {
            // Only with StrictUpdate: exactly one row must be hit; negative counts pass. For
            // example, 0 throws SRecordChanged and 3 throws "Update failed. Found 3 records".
            if (FDataSet.Options.StrictUpdate && Rows != 1 && Rows >= 0)
                throw new EDAError(0, Rows == 0 ? DAConsts.SRecordChanged : string.Format("Update failed. Found {0} records", Rows));
        }

        protected internal override bool PerformAppend()
        {
            PrepareAppend();
            // The insert's row count is not checked.
            PerformSQL(TStatementType.stInsert);
            TCRFieldDesc identity = FService.IdentityField;
            object v = null;
            // The identity value is fetched only when the record has none yet and
            // GetIdentityFieldValue supplies one.
            if (identity != null && FDataSet.GetNewValue(identity) == null && GetIdentityFieldValue(ref v))
                FDataSet.SetNewValue(identity, v);
            return true;
        }

        protected internal override void PerformUpdate()
        {
            PrepareUpdate();
            int rows = PerformSQL(TStatementType.stUpdate);
            // The row check is skipped only when no row was affected and the generator recorded no
            // parameters for this statement.
            if (rows != 0 || FService.SQLGenerator.ParamsInfo.Count > 0)
                CheckRowsAffected(rows);
        }

        protected internal override void PerformDelete()
        {
            // Deletes are always subject to the StrictUpdate row check.
            CheckRowsAffected(PerformSQL(TStatementType.stDelete));
        }
    }
}
