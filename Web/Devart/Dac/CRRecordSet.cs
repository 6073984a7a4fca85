// Devart.Dac, unit CRAccess: TCRRecordSet, the records of a command's result: it runs its command
// and reads the rows the provider fetches, with the tables the fields come from.
namespace Devart.Dac
{
    using System;
    using Borland.Delphi;
    using Devart.Dac.Units;

    public abstract partial class TCRRecordSet : TData
    {
        /// <summary>
        /// The command this record set runs, stored by SetCommand when CreateCommand runs.
        /// Disconnect, SetConnection, GetConnection, Component, SetProp and GetProp allow it to be
        /// null. SetSQL, InternalPrepare, InternalUnPrepare, ExecCommand and InternalOpen use it
        /// directly, so they need a command.
        /// </summary>
        protected internal TCRCommand FBaseCommand;
        /// <summary>
        /// Set through CommandType. Only ctCursor counts as a result set: InternalOpen throws on
        /// any other value, and RowsReturn returns false for it.
        /// </summary>
        protected internal TCommandType FCommandType = TCommandType.ctUnknown;
        /// <summary>
        /// Built once in the constructor and emptied on every InitFields, so it holds only the
        /// tables of the current fields.
        /// </summary>
        protected internal TCRTablesInfo FTablesInfo;
        protected internal object FComponent;
        protected internal bool FReadOnly;
        /// <summary>
        /// Starts true and is read and written through prGetMetadata in GetProp and SetProp.
        /// </summary>
        protected internal bool FGetMetadata = true;

        /// <summary>
        /// CreateCommand must run first, so that FBaseCommand is set before the table-info class is
        /// chosen. With a command, the tables list uses that command class's table-info class;
        /// without one, it uses the class named in the fallback expression.
        /// </summary>
        public TCRRecordSet()
        {
            CreateCommand();
            FTablesInfo = new TCRTablesInfo(FBaseCommand == null
                ? TCRTableInfo.__n70839da1c91b10f6441df297.__nb235c1e93c71e7796b98d39c
                : FBaseCommand.CommandClass.GetTableInfoClass());
        }

        /// <summary>Creates the provider's command and hands it to SetCommand.</summary>
        protected internal abstract void CreateCommand();

        protected internal virtual void SetCommand(TCRCommand Value)
        {
            FBaseCommand = Value;
        }

        public TCRCommand GetCommand()
        {
            return FBaseCommand;
        }

        public virtual void SetConnection(TCRConnection Value)
        {
            if (FBaseCommand != null)
                FBaseCommand.SetConnection(Value);
        }

        public TCRConnection GetConnection()
        {
            return FBaseCommand == null ? null : FBaseCommand.GetConnection();
        }

        public virtual void SetSQL(string Value)
        {
            FBaseCommand.SetSQL(Value);
        }

        public TCommandType CommandType { get { return FCommandType; } set { FCommandType = value; } }
        public TCRTablesInfo TablesInfo { get { return FTablesInfo; } }
        public object Component
        {
            get { return FComponent; }
            // The command gets the same component, so the record set and its command always point
            // to one object once a command exists.
            set
            {
                FComponent = value;
                if (FBaseCommand != null)
                    FBaseCommand.Component = value;
            }
        }

        protected internal override void InternalPrepare()
        {
            FBaseCommand.Prepare();
        }

        protected internal override void InternalUnPrepare()
        {
            FBaseCommand.Unprepare();
        }

        /// <summary>Runs the command; a result set then stays open on it for fetching.</summary>
        public virtual void ExecCommand()
        {
            FBaseCommand.Execute(1);
        }

        /// <summary>
        /// The command is executed only while its cursor state is at most csPrepared, meaning it
        /// has not run yet. An already executed command is opened as it stands. If the command type
        /// is not ctCursor after that, opening fails with EDAError code 0 before the base class
        /// sets anything up.
        /// </summary>
        protected internal override void InternalOpen(bool DisableInitFields = false)
        {
            if (FBaseCommand.GetCursorState() <= TCursorState.csPrepared)
                ExecCommand();
            if (FCommandType != TCommandType.ctCursor)
                throw new EDAError(0, "Query must return a result set");
            base.InternalOpen(DisableInitFields);
        }

        /// <summary>
        /// The tables list is cleared before the base class rebuilds the fields, so table entries
        /// from a previous result do not carry over into the new field list.
        /// </summary>
        public override void InitFields()
        {
            FTablesInfo.Clear();
            base.InitFields();
        }

        /// <summary>True when the command returned rows.</summary>
        public virtual bool RowsReturn()
        {
            return FCommandType == TCommandType.ctCursor;
        }

        /// <summary>Lets the records stay while the command leaves its connection.</summary>
        public virtual void Disconnect()
        {
            if (FBaseCommand != null)
                FBaseCommand.SetConnection(null);
        }

        /// <summary>
        /// A record set can leave its connection when it is closed, or when FEOF shows that every
        /// row has been fetched.
        /// </summary>
        public virtual bool CanDisconnect()
        {
            return !FActive || FEOF;
        }

        /// <summary>
        /// The record set's own fetch and field options are kept here. Any other property id goes
        /// to the command, and the result is false when there is no command or the command declines
        /// the id. Values go through Convert, so an int or the string "25" for prFetchRows both
        /// store 25.
        /// </summary>
        public virtual bool SetProp(int Prop, object Value)
        {
            switch (Prop)
            {
                case CRAccess.prFetchAll: FFetchAll = Convert.ToBoolean(Value); return true;
                case CRAccess.prFetchRows: FFetchRows = Convert.ToInt32(Value); return true;
                case CRAccess.prFlatBuffers: FFlatBuffers = Convert.ToBoolean(Value); return true;
                case CRAccess.prLongStrings: FLongStrings = Convert.ToBoolean(Value); return true;
                case CRAccess.prTrimFixedChar: FTrimFixedChar = Convert.ToBoolean(Value); return true;
                case CRAccess.prGetMetadata: FGetMetadata = Convert.ToBoolean(Value); return true;
                case CRAccess.prReadOnly: FReadOnly = Convert.ToBoolean(Value); return true;
                default: return FBaseCommand != null && FBaseCommand.SetProp(Prop, Value);
            }
        }

        /// <summary>
        /// This mirrors SetProp and adds prFetchedRecordCount, which reports FRecordCount. SetProp
        /// has no case for that id, so writing it is forwarded to the command.
        /// </summary>
        public virtual bool GetProp(int Prop, ref object Value)
        {
            switch (Prop)
            {
                case CRAccess.prFetchAll: Value = FFetchAll; return true;
                case CRAccess.prFetchRows: Value = FFetchRows; return true;
                case CRAccess.prFlatBuffers: Value = FFlatBuffers; return true;
                case CRAccess.prLongStrings: Value = FLongStrings; return true;
                case CRAccess.prTrimFixedChar: Value = FTrimFixedChar; return true;
                case CRAccess.prFetchedRecordCount: Value = FRecordCount; return true;
                case CRAccess.prGetMetadata: Value = FGetMetadata; return true;
                case CRAccess.prReadOnly: Value = FReadOnly; return true;
                default: return FBaseCommand != null && FBaseCommand.GetProp(Prop, ref Value);
            }
        }

        /// <summary>
        /// A record set that is still active is closed before the base teardown. The command is
        /// then freed and the field is set to null, so a second Destroy skips the command.
        /// </summary>
        public override void Destroy()
        {
            if (FActive)
                Close();
            base.Destroy();
            if (FBaseCommand != null)
                FBaseCommand.Free();
            FBaseCommand = null;
        }
    }
}
