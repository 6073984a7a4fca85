// Devart.UniDac, unit Uni: TUniConnection and TUniQuery, the connection and query components of
// UniDAC. The connection takes a provider by name (ProviderName) and gets from it the classes of its
// connection, commands, record sets and data set services; its SpecificOptions (Name=Value lines)
// set the provider's options on those objects.
namespace Devart.UniDac
{
    using System;
    using System.ComponentModel;
    using Borland.Delphi;
    using Borland.Vcl;
    using Devart.Dac;
    using Devart.Dac.Units;
    using Devart.UniDac.Units;

    public partial class TUniConnection : TCustomDAConnection
    {
        /// <summary>
        /// Kept as set, with null stored as "". GetProvider looks it up again each time an object
        /// is created, so a new name takes effect for the objects created after it.
        /// </summary>
        protected internal string FProviderName = "";
        protected internal string FDatabase = "";
        protected internal int FPort;
        /// <summary>
        /// The connection's Name=Value lines. They are read when a connection, command or record
        /// set is created, so an edit affects only objects created later.
        /// </summary>
        protected internal readonly TStringList FSpecificOptions = new TStringList();

        public TUniConnection(Component AOwner) : base(AOwner)
        {
        }

        public string ProviderName
        {
            get { return FProviderName; }
            set
            {
                // A change of case alone, such as "Abc" to "abc", neither disconnects nor stores
                // the new text, because provider lookup ignores case.
                if (string.Equals(value, FProviderName, StringComparison.OrdinalIgnoreCase))
                    return;
                // Disconnect runs before the new name is stored, while the old provider still
                // backs the open connection.
                Disconnect();
                FProviderName = value ?? "";
            }
        }

        public string Database
        {
            get { return FDatabase; }
            set
            {
                // Unlike ProviderName, the comparison here is case-sensitive, and the value is
                // stored even when it is unchanged.
                if (value != FDatabase)
                    Disconnect();
                FDatabase = value ?? "";
            }
        }

        public int Port
        {
            get { return FPort; }
            set
            {
                // Port 0 means that no port is sent: AssignConnectOptions skips prPort for it.
                if (value != FPort)
                    Disconnect();
                FPort = value;
            }
        }

        /// <summary>
        /// This returns the live list, so callers edit the options in place.
        /// </summary>
        public TStrings SpecificOptions { get { return FSpecificOptions; } }

        /// <summary>The provider ProviderName names.</summary>
        public TUniProvider GetProvider()
        {
            // An empty name (the default) throws SProviderNotDefined, and an unregistered name
            // throws SInvalidProviderName. Every Create... method below therefore fails the same
            // way before any object is made.
            if (string.IsNullOrEmpty(FProviderName))
                throw new EDAError(0, DAConsts.SProviderNotDefined);
            // The registry hands out one shared instance per name, so every call for the same name
            // gets the same provider object.
            TUniProvider p = UniProvider.UniProviders.GetProvider(FProviderName);
            if (p == null)
                throw new EDAError(0, string.Format(DAConsts.SInvalidProviderName, FProviderName));
            return p;
        }

        protected internal override TCRConnection CreateIConnection()
        {
            TUniProvider p = GetProvider();
            TCRConnection c = (TCRConnection)p.GetConnectionClass().__n44d8890f883820620ec58307();
            // SetAllProps is true, so every provider option that applies to a connection is set:
            // from SpecificOptions where a line names it, otherwise to its default.
            p.SetObjectProps(c, FSpecificOptions, true);
            return c;
        }

        protected internal override void AssignConnectOptions(TCRConnection Connection)
        {
            // The base class assigns the common options first. Database and Port are then set on
            // the same connection.
            base.AssignConnectOptions(Connection);
            TUniProvider p = GetProvider();
            // Providers whose IsDatabaseSupported returns false (the base default) get no
            // prDatabase, even when Database is set.
            if (p.IsDatabaseSupported())
                Connection.SetProp(CRAccess.prDatabase, FDatabase);
            if (p.IsPortSupported() && FPort != 0)
                Connection.SetProp(CRAccess.prPort, FPort);
        }

        protected internal override TCRRecordSet CreateIRecordSet()
        {
            TUniProvider p = GetProvider();
            TCRRecordSet rs = (TCRRecordSet)p.GetRecordSetClass().__n44d8890f883820620ec58307();
            // Options are applied to the record set and to its command in separate calls, because
            // IsFor matches each object by its class. An option meant for commands reaches this
            // command only through rs.GetCommand().
            p.SetObjectProps(rs, FSpecificOptions, true);
            p.SetObjectProps(rs.GetCommand(), FSpecificOptions, true);
            return rs;
        }

        protected internal override TCRCommand CreateICommand()
        {
            TUniProvider p = GetProvider();
            TCRCommand c = (TCRCommand)p.GetCommandClass().__n44d8890f883820620ec58307();
            p.SetObjectProps(c, FSpecificOptions, true);
            return c;
        }

        protected internal override TCRMetaData CreateIMetaData()
        {
            // Metadata objects get no options.
            return (TCRMetaData)GetProvider().GetMetaDataClass().__n44d8890f883820620ec58307();
        }

        /// <summary>The provider's service for a data set of this connection.</summary>
        protected internal TDataSetService CreateDataSetService(TMemDataSet DataSet, TStrings Options)
        {
            TUniProvider p = GetProvider();
            // The data set passed in is the one the service works for. The Options come from the
            // query, not from the connection's SpecificOptions.
            TDataSetService s = (TDataSetService)p.GetDataSetServiceClass().__n44d8890f883820620ec58307(DataSet);
            // As with connection objects, options the caller's lines don't name are set to their
            // defaults.
            p.SetObjectProps(s, Options, true);
            return s;
        }

        /// <summary>The SQL with UniDAC's escapes put into the provider's SQL.</summary>
        public string FormatSQL(string SQL)
        {
            // Expand works only from the formatter's FFunctions and FPredefinedMacros. Where those
            // are unset, {fn NAME(a,b)} comes out as NAME(a, b) and other braces stay as written.
            TUniSqlFormatter f = (TUniSqlFormatter)GetProvider().GetSqlFormatterClass().__n44d8890f883820620ec58307();
            return f.Expand(SQL);
        }
    }

    /// <summary>A query of a UniDAC connection; its changes are written through the provider's
    /// data set service.</summary>
    public partial class TUniQuery : TCustomDADataSet
    {
        /// <summary>
        /// The query's own options. Its record set gets only the ones named here (see
        /// SetIRecordSetProps); its data set service gets all of them, defaults included.
        /// </summary>
        protected internal readonly TStringList FSpecificOptions = new TStringList();

        public TUniQuery(Component AOwner) : base(AOwner)
        {
        }

        public new TUniConnection Connection
        {
            // A hard cast: a null connection returns null, and a connection of another class
            // throws InvalidCastException.
            get { return (TUniConnection)FConnection; }
            set { base.Connection = value; }
        }

        public TStrings SpecificOptions { get { return FSpecificOptions; } }

        protected internal TUniConnection UniConnection
        {
            get
            {
                // The as cast turns both a missing connection and a connection of another class
                // into SConnectionNotDefined.
                TUniConnection c = FConnection as TUniConnection;
                if (c == null)
                    throw new EDAError(0, DAConsts.SConnectionNotDefined);
                return c;
            }
        }

        protected internal override void SetIRecordSetProps(TCRRecordSet RecordSet)
        {
            base.SetIRecordSetProps(RecordSet);
            // The base class runs first. SetAllProps is false here, so only options named in the
            // query's lines are set, and the rest keep the values they already have.
            UniConnection.GetProvider().SetObjectProps(RecordSet, FSpecificOptions, false);
        }

        protected internal override TDataSetService CreateDataSetService()
        {
            return UniConnection.CreateDataSetService(this, FSpecificOptions);
        }

        protected internal override string FinalSQLText()
        {
            // Escapes are expanded on the text the base class finally produces, using the current
            // connection's provider. Without a UniDAC connection this throws.
            return UniConnection.FormatSQL(base.FinalSQLText());
        }
    }
}

namespace Devart.UniDac.Units
{
    /// <summary>Unit Uni (TUniConnection, TUniQuery); its initialization runs the units it uses.</summary>
    public sealed partial class Uni
    {
        static Uni()
        {
            // Running UniProvider's class constructor first makes sure its UniProviders registry
            // exists before this unit uses it.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(UniProvider).TypeHandle);
        }
    }
}
