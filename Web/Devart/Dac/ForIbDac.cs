// Members of the Devart.Dac base that the InterBase provider's files call and the base lacked:
// the lists, transactions, alerters and loaders as the provider reaches them, the data set's
// update settings its services read, and the script's transactions.
namespace Devart.Dac
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Borland.Delphi;

    /// <summary>A list the provider counts and indexes (a transaction's connections, a command's
    /// parameters), under the name of the Delphi list class the callers cast it to.</summary>
    public partial class TDAList
    {
        private readonly IList FList;

        public TDAList(IList List) { FList = List; }

        public int Count { get { return FList.Count; } }
        public int Add(object Item) { return FList.Add(Item); }
        public object get_Items(int Index) { return FList[Index]; }

        public static explicit operator TDAList(List<TCRConnection> List) { return new TDAList(List); }
        public static explicit operator TDAList(TParamDescs List) { return new TDAList(List.AsList()); }
    }

    public static partial class TDAListHelper
    {
        public static T get_Items<T>(this List<T> List, int Index) { return List[Index]; }
    }

    public partial class TParamDescs
    {
        internal IList AsList() { return FItems; }

        public void Delete(int Index)
        {
            FItems.RemoveAt(Index);
        }
    }

    public partial class TCRCommand
    {
        protected internal bool FAutoCommit = true;
        /// <summary>Whether ParseSQL lists the parameters it finds in the SQL.</summary>
        protected internal bool FScanParams = true;

        public virtual void ClearParams()
        {
            FParams.Clear();
        }
    }

    /// <summary>An error of a transaction offered to its owner, which may clear Fail to have it ignored.</summary>
    public delegate void TTransactionErrorProc(Exception E, ref bool Fail);

    public partial class TCRTransaction
    {
        public TTransactionErrorProc OnError;
    }

    public partial class TParser
    {
        /// <summary>The decimal separator of numbers in the text.</summary>
        public string DecSeparator = ".";
    }


    public partial class TObjectType
    {
        public TAttribute get_Attributes(int Index)
        {
            return (TAttribute)FAttributes[Index];
        }

        public void ClearAttributes()
        {
            FAttributes.Clear();
        }
    }

    public partial class TCRLoader
    {
        protected internal TCRTransaction FTransaction;

        protected internal virtual void SetTransaction(TCRTransaction Value)
        {
            FTransaction = Value;
        }
    }

    public partial class TCRConnection
    {
        /// <summary>Whether the connection is closed between operations and opened for each.</summary>
        protected internal bool FDisconnectedMode;
    }

    public partial class TCRAlerter
    {
        protected internal TCRTransaction FTransaction;

        public TCRConnection Connection { get { return FConnection; } }
        public TCRTransaction Transaction { get { return FTransaction; } }

        public virtual void SetTransaction(TCRTransaction Value)
        {
            FTransaction = Value;
        }
    }
}

namespace Devart.Dac.Units
{
    using System;
    using System.Runtime.InteropServices;
    using Borland.Delphi;

    public sealed partial class MemUtils
    {





        /// <summary>The object a GC handle (as a pointer) stands for; null for none.</summary>
        public static object GetGCHandleTarget(IntPtr Handle)
        {
            return Handle == IntPtr.Zero ? null : GCHandle.FromIntPtr(Handle).Target;
        }

        public static void CopyBufferAnsi(AnsiString Source, IntPtr Dest, uint Count)
        {
            if (Source.Data != null)
                Marshal.Copy(Source.Data, 0, Dest, (int)Math.Min(Count, (uint)Source.Data.Length));
        }


        public static bool _SameText(string S1, string S2)
        {
            return string.Compare(S1, S2, StringComparison.OrdinalIgnoreCase) == 0;
        }

        public static bool AnsiSameText(string S1, string S2)
        {
            return string.Compare(S1, S2, StringComparison.CurrentCultureIgnoreCase) == 0;
        }

    }

    public sealed partial class DAConsts
    {
        public const string SUnknownParamDataType = "Unknown type of parameter: %s";
        public const string STransactionNotAssigned = "Transaction is not assigned";
    }

}

namespace Devart.Dac
{
    using System;
    using System.Text;
    using Borland.Delphi;
    using Borland.Vcl;
    using System.ComponentModel;

    /// <summary>How a data set locks the record it edits.</summary>
    public enum TLockMode : byte { lmNone, lmPessimistic, lmOptimistic }

    /// <summary>The statements (or the objects that run them) a data set uses for its updates
    /// instead of the generated ones.</summary>
    public partial class TCustomDAUpdateSQL : Component
    {
        public readonly TStrings InsertSQL = new TStringList();
        public readonly TStrings ModifySQL = new TStringList();
        public readonly TStrings DeleteSQL = new TStringList();
        public Component InsertObject;
        public Component ModifyObject;
        public Component DeleteObject;
    }

    public partial class TDADataSetOptions
    {
        /// <summary>Values the server gives an inserted or changed row come back into the record.</summary>
        public bool DMLRefresh;
    }

    public partial class TCustomDADataSet
    {
        protected internal bool FAutoCommit = true;

        /// <summary>Whether the data set's statements and updates are committed as they run.</summary>
        public bool AutoCommit { get { return FAutoCommit; } set { FAutoCommit = value; } }

        /// <summary>Changes are kept in the data set until they are applied.</summary>
        public bool CachedUpdates;

        public TLockMode LockMode = TLockMode.lmNone;
        public TCustomDAUpdateSQL UpdateObject;
    }

    public partial class TDADataSetService
    {
        protected internal bool IsDMLRefresh() { return FDataSet.Options.DMLRefresh; }
        protected internal bool IsAutoCommit() { return FDataSet.AutoCommit; }
        protected internal void SetAutoCommit(bool Value) { FDataSet.AutoCommit = Value; }

        /// <summary>The field a key generator fills.</summary>
        public TField KeyGeneratorField { get { return DetectKeyGeneratorField(); } }

        private TSQLInfo ServiceSQLInfo() { return TDBAccessUtils.GetICommand(FDataSet).SQLInfo; }

        /// <summary>A name as the SQL writes it (quoted when needed or when QuoteNames).</summary>
        public string NormalizeStrValue(string Value)
        {
            return ServiceSQLInfo().NormalizeName(Value, FDataSet.Options.QuoteNames, false);
        }

        /// <summary>A name (each part of a qualified one) quoted when needed or when QuoteNames.</summary>
        protected internal string QuoteName(string Name)
        {
            return ServiceSQLInfo().NormalizeName(Name, FDataSet.Options.QuoteNames, false);
        }

    }

    public partial class TDADataSetUpdater
    {
        protected internal void CheckIRecordSet()
        {
            if (GetIRecordSet() == null)
                throw new EDAError(0, "The data set has no record set");
        }

        protected internal TCRCommand GetICommand()
        {
            return TDBAccessUtils.GetICommand(FDataSet);
        }

        protected internal TCustomDAUpdateSQL GetUpdateObject()
        {
            return FDataSet.UpdateObject;
        }

        protected internal TCustomDAConnection UsedConnection()
        {
            return FService.UsedConnection();
        }

        protected internal TLockMode GetLockMode()
        {
            return FDataSet.LockMode;
        }

        /// <summary>The first value of the first row the SQL selects on the data set's connection.</summary>
        protected internal object SelectDbValue(string OperationName, string SQL)
        {
            TCustomDADataSet q = UsedConnection().CreateDataSet();
            try
            {
                q.SQL.Text = SQL;
                q.Open();
                if (q.Eof)
                    throw new EDAError(0, OperationName + ": no value");
                return q.Fields.get_Items(0).Value;
            }
            finally
            {
                q.Free();
            }
        }
    }

    public partial class TDASQLGenerator
    {
        /// <summary>Adds a field to the column list of an INSERT and its placeholder to the values.</summary>
        protected internal virtual void AddFieldToInsertSQL(TCRFieldDesc FieldDesc, int Index = -1)
        {
            if (FFldSB.Length > 0)
            {
                FFldSB.Append(", ");
                FFldParamSB.Append(", ");
            }
            FFldSB.Append(GetActualFieldName(FieldDesc, false));
            AddParam(FFldParamSB, FieldDesc, TStatementType.stInsert, TParamType.ptInput, Index, false);
        }
    }

    public partial class TDBAccessUtils
    {
        public static void SetAutoCommit(TMetaClass Self, TCustomDADataSet DataSet, bool Value)
        {
            DataSet.AutoCommit = Value;
        }

        public static void SetFetchAll(TMetaClass Self, TCustomDADataSet DataSet, bool Value)
        {
            SetFetchAll(DataSet, Value);
        }

        public static TCRCommand GetICommand(TMetaClass Self, TCustomDASQL SQL)
        {
            return GetICommand(SQL);
        }

        /// <summary>Creates the connection's provider connection (not connected) when it has none.</summary>
        public static void CreateIConnection(TMetaClass Self, TCustomDAConnection Connection)
        {
            if (Connection.FIConnection == null)
                Connection.FIConnection = Connection.CreateIConnection();
            Connection.AssignConnectOptions(Connection.FIConnection);
        }

        /// <summary>Ends the connection's open transaction (rolled back) so that no statement holds the database.</summary>
        public static void DisconnectTransaction(TMetaClass Self, TCustomDAConnection Connection)
        {
            if (Connection.InTransaction)
                Connection.Rollback();
        }
    }
}

namespace Devart.Dac
{
    using System;
    using System.ComponentModel;
    using Borland.Delphi;

    /// <summary>A connection component as the Delphi DB unit names it: whether it is connected.</summary>
    public class TCustomConnection
    {
        private readonly TCustomDAConnection FConnection;

        public TCustomConnection(TCustomDAConnection Connection) { FConnection = Connection; }

        public bool Connected { get { return FConnection.Connected; } set { FConnection.Connected = value; } }
    }

    public partial class TCustomDAConnection
    {
        public static explicit operator TCustomConnection(TCustomDAConnection Connection)
        {
            return new TCustomConnection(Connection);
        }

        private TDATransaction FDefaultTransaction;

        /// <summary>The transaction the connection's statements run in unless they name another.</summary>
        public TDATransaction DefaultTransaction
        {
            get
            {
                if (FDefaultTransaction == null)
                    FDefaultTransaction = CreateTransaction();
                return FDefaultTransaction;
            }
        }

        /// <summary>A new transaction component on this connection.</summary>
        public virtual TDATransaction CreateTransaction()
        {
            TDATransaction t = new TDATransaction(null);
            t.DefaultConnection = this;
            return t;
        }
    }

    public partial class TDATransaction
    {
        public void Free()
        {
            Dispose();
        }

        /// <summary>The provider's transaction of the transaction's connection.</summary>
        internal TCRTransaction ITransaction
        {
            get { return TDBAccessUtils.GetIConnection(FDefaultConnection).GetInternalTransaction(); }
        }
    }

    public partial class TCustomDASQL
    {
        /// <summary>The transaction the statement runs in (null: its connection's).</summary>
        public TDATransaction Transaction;
    }

    public partial class TDAScript
    {
        /// <summary>The data set the script's SELECT statements open their rows in.</summary>
        public TCustomDADataSet DataSet;

        /// <summary>Each statement is committed after it runs.</summary>
        public bool AutoCommit;

        /// <summary>The transaction the script runs in (null: its connection's).</summary>
        public TDATransaction Transaction;
    }

    /// <summary>Access to the internal parts of a script, for the providers' script processors.</summary>
    public partial class TDAScriptUtils
    {
        public class __n0ba531029d62ee9375458ccf : TMetaClass
        {
            public __n0ba531029d62ee9375458ccf() { FInstanceTypeHandle = typeof(TDAScriptUtils).TypeHandle; }
            public static readonly __n0ba531029d62ee9375458ccf __nb235c1e93c71e7796b98d39c = new __n0ba531029d62ee9375458ccf();
        }

        public static TDATransaction UsedTransaction(TMetaClass Self, TDAScript Script)
        {
            return Script.Transaction ?? Script.Connection.DefaultTransaction;
        }
    }

    public partial class TDBAccessUtils
    {
        public static void Savepoint(TMetaClass Self, TDATransaction Transaction, string Name) { Transaction.ITransaction.Savepoint(Name); }
        public static void ReleaseSavepoint(TMetaClass Self, TDATransaction Transaction, string Name) { Transaction.ITransaction.ReleaseSavepoint(Name); }
        public static void RollbackToSavepoint(TMetaClass Self, TDATransaction Transaction, string Name) { Transaction.ITransaction.RollbackToSavepoint(Name); }
        public static void CommitRetaining(TMetaClass Self, TDATransaction Transaction) { Transaction.ITransaction.CommitRetaining(); }
        public static void RollbackRetaining(TMetaClass Self, TDATransaction Transaction) { Transaction.ITransaction.RollbackRetaining(); }

        public static TDATransaction UsedTransaction(TMetaClass Self, TCustomDASQL SQL)
        {
            return SQL.Transaction ?? SQL.Connection.DefaultTransaction;
        }

        public static void SetTransaction(TMetaClass Self, TCustomDASQL SQL, TDATransaction Transaction)
        {
            SQL.Transaction = Transaction;
        }
    }

    public partial class TDAScriptProcessor
    {
        protected internal bool Disposed_;
        /// <summary>True while the statements of the script are only being listed, not run.</summary>
        protected internal bool FStatementsPopulating;
        private TCustomDASQL FCommand;


        /// <summary>The statement component the script runs its statements with.</summary>
        protected internal TCustomDASQL GetCommand()
        {
            if (FCommand == null)
            {
                FCommand = new TCustomDASQL(null);
                FCommand.Connection = UsedConnection();
            }
            return FCommand;
        }
    }
}
