// Devart.Dac: the members of the base that the InterBase, Oracle and SQL Server providers override
// or call besides those the MySQL provider needs: alerters (server events), object types and
// objects, blob storage hooks, retaining transactions, parameter classes, script statement hooks,
// generated SQL parts, and data type maps on class references.
namespace Devart.Dac
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Text;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac.Units;

    public enum TIdentCase : byte { icUpper, icLower, icMixed }

    public delegate void TCRAlerterEventCallback(string EventName, string Message);

    /// <summary>Receives the events a server signals (database alerts, notifications).</summary>
    public abstract partial class TCRAlerter : IDisposable
    {
        protected internal TStringList FEventNames = new TStringList();
        protected internal TCRConnection FConnection;
        protected internal bool FActive;
        public TCRAlerterEventCallback OnEvent;
        protected internal bool Disposed_;

        public TStringList EventNames { get { return FEventNames; } }
        public bool Active { get { return FActive; } }

        public virtual void SetConnection(TCRConnection Value)
        {
            FConnection = Value;
        }

        public virtual bool SetProp(int Prop, object Value) { return false; }
        public virtual bool GetProp(int Prop, ref object Value) { return false; }

        /// <summary>Signals an event on the server.</summary>
        public abstract void SendEvent(string EventName, string Message);
        /// <summary>Starts listening for the named events.</summary>
        public abstract void Start();
        public abstract void Stop();

        public virtual void Destroy()
        {
            if (FActive)
                Stop();
            FEventNames.Free();
        }

        public void Dispose()
        {
            if (!Disposed_)
            {
                Disposed_ = true;
                Destroy();
            }
        }

        public void Free()
        {
            Dispose();
        }
    }

    /// <summary>The description of a server object type (an array or record type).</summary>
    public partial class TObjectType : TSharedObject
    {
        protected internal string FName = "";
        protected internal ushort FDataType;
        protected internal int FSize;
        protected internal TFieldDescs FAttributes = new TFieldDescs();

        public TObjectType()
        {
        }

        public string Name { get { return FName; } }
        public ushort DataType { get { return FDataType; } }
        public int Size { get { return FSize; } }
        public TFieldDescs Attributes { get { return FAttributes; } }

        public TFieldDesc FindAttribute(string Name)
        {
            return FAttributes.FindField(Name);
        }

        public override void Destroy()
        {
            FAttributes.Clear();
            base.Destroy();
        }
    }

    /// <summary>A value of a server object type: its attributes are read and written by name.</summary>
    public abstract partial class TDBObject : TSharedObject
    {
        protected internal TObjectType FObjectType;

        public TObjectType ObjectType { get { return FObjectType; } }

        protected abstract void GetAttributeValue(string Name, ref IntPtr AttrBuf, ref bool IsBlank, ref bool NativeBuffer);
        protected abstract void SetAttributeValue(string Name, IntPtr Source);
        protected abstract bool GetAttrIsNull(string Name);

        /// <summary>Releases what the object holds on the server.</summary>
        public virtual void Disconnect()
        {
            FObjectType = null;
        }
    }

    public partial class TBlob
    {
        protected virtual uint GetSize()
        {
            return (uint)FData.Length;
        }

        /// <summary>Checks the value can be read (a blob held on a server checks its handle).</summary>
        protected virtual void CheckValue()
        {
            if (FData == null)
                throw new EDAError(0, "Blob has no value");
        }

        public virtual void Disconnect()
        {
            CheckValue();
        }

        /// <summary>Frees the value and what holds it.</summary>
        public virtual void FreeBlob()
        {
            FData = new byte[0];
            FBackup = null;
        }

        public virtual void Truncate(uint NewSize)
        {
            if (NewSize < FData.Length)
                Array.Resize(ref FData, (int)NewSize);
        }
    }

    public partial class TCRConnection
    {
        /// <summary>True when the database can change on an open connection.</summary>
        public virtual bool CanChangeDatabase()
        {
            return !FConnected;
        }
    }

    public partial class TCRTransaction
    {
        /// <summary>True when a lost connection's transaction can be started again after reconnect.</summary>
        public virtual bool CanRestoreAfterFailover()
        {
            return !FActive;
        }

        /// <summary>Commits and keeps the transaction open.</summary>
        public virtual void CommitRetaining()
        {
            Commit();
            StartTransaction();
        }

        public virtual void RollbackRetaining()
        {
            Rollback();
            StartTransaction();
        }

        /// <summary>Forgets the transaction's state (after its connection was lost).</summary>
        public virtual void Reset()
        {
            FActive = false;
        }
    }

    public partial class TCRCommand
    {
        protected internal TCRTransaction FTransaction;

        /// <summary>The class of the command's parameters.</summary>
        public virtual TParamDesc.MetaClass GetParamDescType()
        {
            return TParamDesc.MetaTParamDesc.Instance;
        }

        /// <summary>Adds a parameter of the command's parameter class.</summary>
        public virtual TParamDesc AddParam()
        {
            TParamDesc p = (TParamDesc)GetParamDescType().__n44d8890f883820620ec58307();
            FParams.Add(p);
            return p;
        }

        public virtual void SetTransaction(TCRTransaction Value)
        {
            FTransaction = Value;
        }

        public TCRTransaction GetTransaction()
        {
            return FTransaction;
        }
    }

    public partial class TSQLInfo
    {
        /// <summary>How the server stores unquoted names.</summary>
        public virtual TIdentCase IdentCase()
        {
            return TIdentCase.icMixed;
        }
    }

    public partial class TData
    {
        public partial class __nee38d13592ef3289f5819d7a
        {
            /// <summary>True when values of the data type are objects the record refers to.</summary>
            public virtual bool IsComplexFieldType(ushort DataType)
            {
                return IsComplexFieldType(this, DataType);
            }

            /// <summary>The base rule: blobs are complex.</summary>
            public static bool IsComplexFieldType(__nee38d13592ef3289f5819d7a Self, ushort DataType)
            {
                return MemData.IsBlobDataType(DataType);
            }
        }
    }

    public partial class TCRLoader
    {
        public partial class __n4f88db26331223b8bb22fbce
        {
            /// <summary>The record set class the loader reads a table's fields with.</summary>
            [return: TAliasType(typeof(TCRRecordSet.__na904367952fb923b78345f4c))]
            protected internal virtual TCRRecordSet.__na904367952fb923b78345f4c GetRecordSetClass()
            {
                return TCRRecordSet.__na904367952fb923b78345f4c.__nb235c1e93c71e7796b98d39c;
            }

            /// <summary>The class of the loader's columns.</summary>
            [return: TAliasType(typeof(TCRLoaderColumn.__n762b826f3868ef2931e4cab6))]
            public virtual TCRLoaderColumn.__n762b826f3868ef2931e4cab6 GetColumnClass()
            {
                return TCRLoaderColumn.__n762b826f3868ef2931e4cab6.__nb235c1e93c71e7796b98d39c;
            }
        }
    }

    public partial class TDataTypesMap
    {
        public partial class __n5ec1a0dd4ae8e5508c74ec5e
        {
            /// <summary>The field type of a data type.</summary>
            public virtual TFieldType GetFieldType(ushort DataType)
            {
                TFieldDesc f = new TFieldDesc();
                f.DataType = DataType;
                return TMemDataSet.GetFieldType(f);
            }

            /// <summary>The data type of a field type.</summary>
            public virtual int GetDataType(TFieldType FieldType)
            {
                return DBAccessValues.DataTypeOf(null, FieldType);
            }
        }
    }

    public partial class TDADataSetService
    {
        /// <summary>The fields the user does not see (none, unless the provider adds key fields).</summary>
        protected internal virtual TField[] DetectHiddenFields()
        {
            List<TField> r = new List<TField>();
            for (int i = 0; i < FDataSet.Fields.Count; i++)
                if (!FDataSet.Fields.get_Items(i).Visible)
                    r.Add(FDataSet.Fields.get_Items(i));
            return r.ToArray();
        }

        /// <summary>The field a key generator fills (the data set's KeyFields field when single).</summary>
        protected internal virtual TField DetectKeyGeneratorField()
        {
            string k = FDataSet.KeyFields;
            return string.IsNullOrEmpty(k) || k.IndexOfAny(new[] { ';', ',' }) >= 0 ? null : FDataSet.FindField(k.Trim());
        }

        protected internal virtual bool NeedPreparePSExecuteCommand()
        {
            return false;
        }

        /// <summary>Lets the provider replace the key fields a provider-side update uses.</summary>
        protected internal virtual bool PreventPSKeyFields(ref string PSKeyFields)
        {
            return false;
        }
    }

    public partial class TDADataSetUpdater
    {
        /// <summary>True when updates are sent together (the base sends each at once).</summary>
        protected internal virtual bool BatchUpdate() { return false; }
        protected internal virtual bool CanRefreshByLock() { return false; }
        protected internal virtual bool IsNeedEditPreconnect() { return false; }
        protected internal virtual bool IsNeedInsertPreconnect() { return false; }
        protected internal virtual bool NeedReturnParams() { return FDataSet.Options.ReturnParams; }
        protected internal virtual bool SavepointAllowed() { return true; }
        protected internal virtual bool UseParamType() { return false; }

        /// <summary>Prepares an insert (the provider may fill key fields first).</summary>
        protected internal virtual void PrepareAppend()
        {
            BeginConnection();
            EndConnection();
        }

        /// <summary>The field a generated parameter stands for: OLD_ and field numbers are decoded.</summary>
        protected internal virtual TField FieldByParamName(ref string ParamName, ref bool Old, ref int AFieldNo)
        {
            Old = ParamName.StartsWith("OLD_", StringComparison.OrdinalIgnoreCase);
            string name = Old ? ParamName.Substring(4) : ParamName;
            TField f = FDataSet.FindField(name);
            AFieldNo = f == null ? -1 : f.FieldNo;
            return f;
        }

        /// <summary>The value of a default expression the client can compute (a constant).</summary>
        public virtual bool GetDefaultExpressionValue(string DefExpr, ref object Value)
        {
            string s = (DefExpr ?? "").Trim();
            if (s.Length >= 2 && s[0] == '\'' && s[s.Length - 1] == '\'')
            {
                Value = s.Substring(1, s.Length - 2).Replace("''", "'");
                return true;
            }
            double d;
            if (double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d))
            {
                Value = d;
                return true;
            }
            return false;
        }
    }

    public partial class TDASQLGenerator
    {
        /// <summary>The number at the end of a generated name (FIELD_3 gives 3), or -1.</summary>
        protected internal virtual int DecodeFieldIndex(string FieldName)
        {
            int i = FieldName.LastIndexOf('_');
            int n;
            return i >= 0 && int.TryParse(FieldName.Substring(i + 1), out n) ? n : -1;
        }

        /// <summary>The name of a generated parameter for a field.</summary>
        protected internal virtual string GenerateIndexName(string Name)
        {
            return "_" + Name;
        }

        /// <summary>A SELECT of values (a row of constants).</summary>
        public virtual string GenerateSelectValues(string ValuesList)
        {
            return "SELECT " + ValuesList;
        }
    }

    public partial class TDAScriptProcessor
    {
        /// <summary>True when a statement is one the provider runs itself (not through a command).</summary>
        protected internal virtual bool IsSpecificSQL(int StatementType)
        {
            return false;
        }

        protected internal virtual void DoBeforeStatementExecute(ref string SQL, int StatementType, ref bool Omit)
        {
            if (OnBeforeExecute != null)
                OnBeforeExecute(ref SQL, ref Omit);
        }

        protected internal virtual void DoAfterStatementExecute(ref string SQL, int StatementType)
        {
            if (OnAfterExecute != null)
                OnAfterExecute(SQL);
        }

        /// <summary>Runs one statement of the script.</summary>
        protected internal virtual void ExecuteStatement(string SQL, int StatementType, ref bool Omit, out bool BreakExec, TDAParams Params = null)
        {
            BreakExec = false;
            DoBeforeStatementExecute(ref SQL, StatementType, ref Omit);
            if (Omit)
                return;
            Execute(SQL);
            DoAfterStatementExecute(ref SQL, StatementType);
        }

        /// <summary>Starts a statement: nothing of it read yet (a provider clears its own state of
        /// the statement too).</summary>
        protected internal virtual void Reset()
        {
            FSt = "";
            FDelimiterState = TDelimiterState.dsNone;
        }

        /// <summary>Drops the parser, so that the script is read again from its beginning.</summary>
        protected internal void FreeParser()
        {
            if (FParser != null)
                FParser.Free();
            FParser = null;
        }

        public virtual bool SetProp(int Prop, object Value) { return false; }
        public virtual bool GetProp(int Prop, ref object Value) { return false; }

        public TScriptBeforeExecute OnBeforeExecute;
        public TScriptAfterExecute OnAfterExecute;

        public virtual void Destroy()
        {
            Reset();
            FreeParser();
        }

        public void Free()
        {
            Destroy();
        }
    }

    public delegate void TScriptBeforeExecute(ref string SQL, ref bool Omit);
    public delegate void TScriptAfterExecute(string SQL);

    /// <summary>A transaction component (its own connection transaction, started and ended by the user).</summary>
    public partial class TDATransaction : Component
    {
        protected internal TCustomDAConnection FDefaultConnection;

        public TDATransaction(Component AOwner)
        {
        }

        public TCustomDAConnection DefaultConnection { get { return FDefaultConnection; } set { FDefaultConnection = value; } }

        public bool Active { get { return FDefaultConnection != null && FDefaultConnection.InTransaction; } }

        public void StartTransaction()
        {
            FDefaultConnection.StartTransaction();
        }

        public void Commit()
        {
            FDefaultConnection.Commit();
        }

        public void Rollback()
        {
            FDefaultConnection.Rollback();
        }
    }
}
