// Devart.Sdac, unit MSConnectionPool: the login and options of pooled SQL Server connections. Two
// sets that are equal share a pool; each option comes by its SetProp code (38 the database, 35 the
// isolation level, 1002.. the provider's options, as the UniDAC provider's option list gives them).
namespace Devart.Sdac
{
    using System;
    using System.Runtime.InteropServices;
    using Devart.Dac;
    using Devart.Dac.Units;

    public partial class TMSConnectionParameters : TCRConnectionParameters
    {
        /// <summary>
        /// Equals compares Database, Language and NetworkLibrary ignoring case, but ApplicationName
        /// and WorkstationID must match exactly.
        /// </summary>
        public string Database = "";
        public TMSAuthentication Authentication = TMSAuthentication.auServer;
        public TOLEDBProvider Provider = TOLEDBProvider.prAuto;
        public bool QuotedIdentifier = true;
        public string Language = "";
        public bool Encrypt;
        public bool PersistSecurityInfo;
        public bool AutoTranslate = true;
        public string NetworkLibrary = "";
        public string ApplicationName = "";
        public string WorkstationID = "";
        /// <summary>
        /// SetProp code 1020 sets this through Convert.ToInt32, so SetProp(1020, "8192") stores
        /// 8192, and a value that cannot be converted throws.
        /// </summary>
        public int PacketSize = 4096;
        public TCRIsolationLevel IsolationLevel = TCRIsolationLevel.ilReadCommitted;

        public TMSConnectionParameters()
        {
        }

        /// <summary>
        /// The SQL Server fields are copied only when Dest is a TMSConnectionParameters.
        /// base.AssignTo runs in every case, so a destination of another parameters class still
        /// receives the common fields.
        /// </summary>
        protected internal override void AssignTo(MarshalByRefObject Dest)
        {
            TMSConnectionParameters d = Dest as TMSConnectionParameters;
            if (d != null)
            {
                d.Database = Database;
                d.Authentication = Authentication;
                d.Provider = Provider;
                d.QuotedIdentifier = QuotedIdentifier;
                d.Language = Language;
                d.Encrypt = Encrypt;
                d.PersistSecurityInfo = PersistSecurityInfo;
                d.AutoTranslate = AutoTranslate;
                d.NetworkLibrary = NetworkLibrary;
                d.ApplicationName = ApplicationName;
                d.WorkstationID = WorkstationID;
                d.PacketSize = PacketSize;
                d.IsolationLevel = IsolationLevel;
            }
            base.AssignTo(Dest);
        }

        protected internal override string ConnectParamsToString()
        {
            // The base text is extended with three carriage-return-ended entries, and the two
            // enums are written as their integer values. For example, Database "Sales" adds
            // "Database=Sales\r" before the Authentication and Provider entries.
            return base.ConnectParamsToString() + MemUtils._Format("Database=%s\rAuthentication=%d\rProvider=%d\r",
                new object[] { Database, (int)Authentication, (int)Provider });
        }

        public override bool Equals(TCRConnectionParameters Obj)
        {
            TMSConnectionParameters o = Obj as TMSConnectionParameters;
            // base.Equals is checked first, and o is null when Obj is another parameters class,
            // which gives false. Every field declared here is compared, so a new field left out of
            // this check would not stop two otherwise-equal sets from counting as equal.
            return base.Equals(Obj) && o != null
                && string.Equals(o.Database, Database, StringComparison.OrdinalIgnoreCase)
                && o.Authentication == Authentication && o.Provider == Provider
                && o.QuotedIdentifier == QuotedIdentifier && string.Equals(o.Language, Language, StringComparison.OrdinalIgnoreCase)
                && o.Encrypt == Encrypt && o.PersistSecurityInfo == PersistSecurityInfo && o.AutoTranslate == AutoTranslate
                && string.Equals(o.NetworkLibrary, NetworkLibrary, StringComparison.OrdinalIgnoreCase)
                && o.ApplicationName == ApplicationName && o.WorkstationID == WorkstationID
                && o.PacketSize == PacketSize && o.IsolationLevel == IsolationLevel;
        }

        public override bool SetProp(int Prop, [In] object Value)
        {
            // Each case converts the object to its field's type, and the enum options are cast
            // straight from the converted integer. Codes not listed here go to base.SetProp, and
            // its result is returned unchanged.
            switch (Prop)
            {
                case 38: Database = Convert.ToString(Value); break;
                case 35: IsolationLevel = (TCRIsolationLevel)Convert.ToInt32(Value); break;
                case 1002: Authentication = (TMSAuthentication)Convert.ToInt32(Value); break;
                case 1028: Provider = (TOLEDBProvider)Convert.ToInt32(Value); break;
                case 1016: QuotedIdentifier = Convert.ToBoolean(Value); break;
                case 1017: Language = Convert.ToString(Value); break;
                case 1018: Encrypt = Convert.ToBoolean(Value); break;
                case 1030: PersistSecurityInfo = Convert.ToBoolean(Value); break;
                case 1026: AutoTranslate = Convert.ToBoolean(Value); break;
                case 1019: NetworkLibrary = Convert.ToString(Value); break;
                case 1023: ApplicationName = Convert.ToString(Value); break;
                case 1024: WorkstationID = Convert.ToString(Value); break;
                case 1020: PacketSize = Convert.ToInt32(Value); break;
                default: return base.SetProp(Prop, Value);
            }
            // This is reached only for the codes handled above, so true means one of this class's
            // fields was set.
            return true;
        }
    }
}
