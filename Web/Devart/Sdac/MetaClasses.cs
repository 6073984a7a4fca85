// The class references of the SQL Server provider's classes. The classes' own files declare a class
// reference under a short name (hw, ik, ...) whose static constructor publishes its instance in a
// static field of the class (aec, aep, ...), or under <Class>Class; the UniDAC provider takes them
// as <Class>.MetaClass, and a few callers name short names no file declares (hk, hl, ho, ht, hu).
// All are declared here, each MetaClass derived from the class's own class reference.
namespace Devart.Sdac
{
    public partial class EMSError
    {
        public static hw aec = new hw();
        /// <summary>EMSError's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : hw
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TCustomMSDataSetService
    {
        public static ik aep = new ik();
        /// <summary>TCustomMSDataSetService's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : ik
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TCustomMSDataSetUpdater
    {
        public static il aeq = new il();
        /// <summary>TCustomMSDataSetUpdater's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : il
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TCustomMSDataTypesMap
    {
        public static iv aey = new iv();
        /// <summary>TCustomMSDataTypesMap's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : iv
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TCustomMSDumpProcessor
    {
        public static ir aev = new ir();
        /// <summary>TCustomMSDumpProcessor's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : ir
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TCustomMSSQLGenerator
    {
        public static im aer = new im();
        /// <summary>TCustomMSSQLGenerator's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : im
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TDBIDAccessor
    {
        public static ic aei = new ic();
        /// <summary>TDBIDAccessor's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : ic
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TExecuteThread
    {
        public static ib aeh = new ib();
        /// <summary>TExecuteThread's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : ib
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TMSConnectionParameters
    {
        public static ih aem = new ih();
        /// <summary>TMSConnectionParameters's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : ih
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TMSScriptProcessor
    {
        public static io aes = new io();
        /// <summary>TMSScriptProcessor's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : io
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TMSServerEnumerator
    {
        public static ij aeo = new ij();
        /// <summary>TMSServerEnumerator's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : ij
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TOLEDBErrors
    {
        public static hv aeb = new hv();
        /// <summary>TOLEDBErrors's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : hv
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TOLEDBFieldDesc
    {
        public static id aej = new id();
        /// <summary>TOLEDBFieldDesc's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : id
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TOLEDBLoader
    {
        public static ip aet = new ip();
        /// <summary>TOLEDBLoader's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : ip
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TOLEDBLoaderColumn
    {
        public static iq aeu = new iq();
        /// <summary>TOLEDBLoaderColumn's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : iq
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TOLEDBMetaData
    {
        public static it aew = new it();
        /// <summary>TOLEDBMetaData's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : it
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TOLEDBParamDesc
    {
        public static hy aee = new hy();
        /// <summary>TOLEDBParamDesc's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : hy
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TOLEDBPropertiesGet
    {
        public static ie aek = new ie();
        /// <summary>TOLEDBPropertiesGet's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : ie
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TOLEDBPropertiesSet
    {
        public static hx aed = new hx();
        /// <summary>TOLEDBPropertiesSet's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : hx
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TOLEDBTransaction
    {
        public static ig ael = new ig();
        /// <summary>TOLEDBTransaction's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : ig
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TOLEDBConnection
    {
        /// <summary>The connection's class reference under the short name the record set names it by.</summary>
        public class hk : TOLEDBConnectionClass { }
        /// <summary>TOLEDBConnection's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : TOLEDBConnectionClass
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TOLEDBRecordSet
    {
        /// <summary>The record set's class reference under the short name the loader names it by (published in ads).</summary>
        public class hl : TOLEDBRecordSetClass { public static readonly hl ads = new hl(); }
        /// <summary>TOLEDBRecordSet's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : TOLEDBRecordSetClass
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TOLEDBCommand
    {
        /// <summary>TOLEDBCommand's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : TOLEDBCommandClass
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TMSParser
    {
        /// <summary>The parser's class reference under the short name the script processor names it by (published in adv).</summary>
        public class ho : TMSParserClass { public static readonly ho adv = new ho(); }
        /// <summary>TMSParser's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : TMSParserClass
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TMSConnectionPoolManager
    {
        /// <summary>TMSConnectionPoolManager's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : TMSConnectionPoolManagerClass
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TCRThread
    {
        /// <summary>The thread's class reference under the short name the execute thread derives from (published in adz).</summary>
        public class ht : TCRThreadClass { public static readonly ht adz = new ht(); }
        /// <summary>TCRThread's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : TCRThreadClass
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class EOLEDBError
    {
        /// <summary>The error's class reference under the short name EMSError's derives from (published in aea).</summary>
        public class hu : EOLEDBErrorClass { public static readonly hu aea = new hu(); }
        /// <summary>EOLEDBError's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : EOLEDBErrorClass
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TOLEDBSQLInfo
    {
        /// <summary>TOLEDBSQLInfo's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : TOLEDBSQLInfoClass
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

}

namespace Devart.UniDac.SQLServer
{
    public partial class TMSConnectDialogService
    {
        public static iu aex = new iu();
        /// <summary>TMSConnectDialogService's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : iu
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TMSSqlFormatter
    {
        public static iw aez = new iw();
        /// <summary>TMSSqlFormatter's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : iw
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }

    public partial class TSQLServerUniProvider
    {
        public static ii aen = new ii();
        /// <summary>TSQLServerUniProvider's class reference under the name the UniDAC provider takes it by.</summary>
        public new class MetaClass : ii
        {
            public static new readonly MetaClass Instance = new MetaClass();
        }
    }
}
