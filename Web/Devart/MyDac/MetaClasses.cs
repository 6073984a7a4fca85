// The class references of the MySQL provider's classes. The classes' own files declare a class
// reference under a short name (la, lb, ...) that publishes its instance in a static field
// (ahd, ahe, ...); the UniDAC provider names them Meta<Class>. Both names are declared here, the
// Meta<Class> one derived from the short one where there is one.
namespace Devart.MyDac
{
    using Borland.Delphi;
    using Devart.Dac;
    using Devart.UniDac;

    public partial class TMySQLAPI { public partial class kl { public static kl ago; } }
    public partial class TMySQLAPIClient { public partial class kk { public static kk agn; } }
    public partial class TMySQLAPIEmbedded { public partial class km { public static km agp; } }
    public partial class TMySQLAPIDirect { public partial class kn { public static kn agq; } }
    public partial class TMySqlResultSet { public partial class ko { public static ko agr; } }
    public partial class TMySqlSession { public partial class kp { public static kp ags; } }
    public partial class TMySqlNet { public partial class kq { public static kq agt; } }
    public partial class EMySqlException { public partial class kr { public static kr agu; } }
    public partial class TMySqlBinds { public partial class kt { public static kt agw; } }
    public partial class TMySqlBind { public partial class ku { public static ku agx; } }
    public partial class TMySqlVioPipe { public partial class kv { public static kv agy; } }
    public partial class TMySqlStmt { public partial class kw { public static kw agz; } }
    public partial class TMySQLInfo { public partial class kx { public static kx aha; } }
    public partial class TMyLocalConnectionPool { public partial class kz { public static kz ahc; } }
    public partial class TMyTableInfo { public partial class ld { public static ld ahf; } }
    public partial class EMyError { public partial class lf { public static lf ahh; } }

    public partial class TMySQLConnection
    {
        public partial class la { public static la ahd; }

        /// <summary>
        /// Declares the class references of the MySQL provider: objects that stand for a class and
        /// name its instance type. Short-named nested classes and their static fields are declared
        /// partially here. Each Meta&lt;Class&gt; either derives from such a short-named reference
        /// and inherits its behaviour, or derives from its base class's own reference and sets only
        /// the instance type handle. Every Meta&lt;Class&gt; keeps one instance in a static
        /// Instance field. That field is created when the type is first used.
        /// </summary>
        public class MetaTMySQLConnection : la
        {
            /// <summary>
            /// Instance hides any member of that name inherited through la, so
            /// MetaTMySQLConnection.Instance has the derived type and is a separate field from ahd.
            /// </summary>
            public static new MetaTMySQLConnection Instance = new MetaTMySQLConnection();
        }
    }

    public partial class TMySQLCommand
    {
        public partial class lb { public static lb ahe; }

        public class MetaTMySQLCommand : lb
        {
            public static new MetaTMySQLCommand Instance = new MetaTMySQLCommand();
        }
    }

    public partial class TMyParser
    {
        public partial class le { public static le ahg; }

        /// <summary>
        /// MetaClass below derives from this reference, so a MetaClass object is also accepted
        /// wherever MetaTMyParser or le is expected.
        /// </summary>
        public class MetaTMyParser : le
        {
            public static new MetaTMyParser Instance = new MetaTMyParser();
        }

        /// <summary>TMyParser's class reference under the name class methods take it by.</summary>
        public new class MetaClass : MetaTMyParser
        {
        }
    }

    public partial class TMyConnectionPoolManager
    {
        public partial class ky { public static ky ahb; }

        public class MetaTMyConnectionPoolManager : ky
        {
            public static new MetaTMyConnectionPoolManager Instance = new MetaTMyConnectionPoolManager();
        }
    }

    /// <summary>The transaction's class reference: li (ahk) as the connection names it, and
    /// MetaTMySQLTransaction as the provider does.</summary>
    public partial class TMySQLTransaction
    {
        public class li : TCRTransaction.__n06d4a1f28db97cde30976b5c
        {
            /// <summary>
            /// ahk is created eagerly with the type, unlike the static fields of the other
            /// short-named references, which are only declared here.
            /// </summary>
            public static li ahk = new li();

            public li()
            {
                // Records TMySQLTransaction as the type this reference stands for.
                FInstanceTypeHandle = typeof(TMySQLTransaction).TypeHandle;
                // The parent comes from a static field of the base transaction reference, the same
                // way the InterBase formatter's reference takes its parent.
                FClassParent = TCRTransaction.__n06d4a1f28db97cde30976b5c.__nb235c1e93c71e7796b98d39c;
            }
        }

        /// <summary>
        /// Deriving from li means li's constructor runs for every instance, so Instance carries the
        /// same type handle and parent as ahk.
        /// </summary>
        public class MetaTMySQLTransaction : li
        {
            public static new MetaTMySQLTransaction Instance = new MetaTMySQLTransaction();
        }
    }

    public partial class TMyConnectionParameters
    {
        /// <summary>
        /// Derives from the base class's reference directly. Its constructor sets only the instance
        /// type handle and leaves the parent as the base constructor set it.
        /// </summary>
        public class MetaTMyConnectionParameters : TCRConnectionParameters.__ne3604efe6709e875c5cba322
        {
            public MetaTMyConnectionParameters() { FInstanceTypeHandle = typeof(TMyConnectionParameters).TypeHandle; }
            /// <summary>
            /// Static initialization runs the constructor once, so Instance already names
            /// TMyConnectionParameters when first read.
            /// </summary>
            public static new MetaTMyConnectionParameters Instance = new MetaTMyConnectionParameters();
        }
    }

    public partial class TMyServerEnumerator
    {
        /// <summary>
        /// The same pattern, through the base server enumerator's reference; the recordset,
        /// services, loader, metadata and type map references below follow it too.
        /// </summary>
        public class MetaTMyServerEnumerator : TCRServerEnumerator.__n034ef829da5dfc445c8af38e
        {
            public MetaTMyServerEnumerator() { FInstanceTypeHandle = typeof(TMyServerEnumerator).TypeHandle; }
            public static new MetaTMyServerEnumerator Instance = new MetaTMyServerEnumerator();
        }
    }

    public partial class TMySQLRecordset
    {
        public class MetaTMySQLRecordset : TCRRecordSet.__na904367952fb923b78345f4c
        {
            public MetaTMySQLRecordset() { FInstanceTypeHandle = typeof(TMySQLRecordset).TypeHandle; }
            public static new MetaTMySQLRecordset Instance = new MetaTMySQLRecordset();
        }
    }

    public partial class TCustomMyDataSetService
    {
        public class MetaTCustomMyDataSetService : TDADataSetService.__ne518c55cab910aed6b8122cc
        {
            public MetaTCustomMyDataSetService() { FInstanceTypeHandle = typeof(TCustomMyDataSetService).TypeHandle; }
            public static new MetaTCustomMyDataSetService Instance = new MetaTCustomMyDataSetService();
        }
    }

    public partial class TMyScriptProcessor
    {
        public class MetaTMyScriptProcessor : TDAScriptProcessor.__n76f899849937bfded546ffbd
        {
            public MetaTMyScriptProcessor() { FInstanceTypeHandle = typeof(TMyScriptProcessor).TypeHandle; }
            public static new MetaTMyScriptProcessor Instance = new MetaTMyScriptProcessor();
        }
    }

    public partial class TMySQLLoader
    {
        public class MetaTMySQLLoader : TCRLoader.__n4f88db26331223b8bb22fbce
        {
            public MetaTMySQLLoader() { FInstanceTypeHandle = typeof(TMySQLLoader).TypeHandle; }
            public static new MetaTMySQLLoader Instance = new MetaTMySQLLoader();
        }
    }

    public partial class TCustomMyDumpProcessor
    {
        public class MetaTCustomMyDumpProcessor : TDADumpProcessor.__nc782fc9b3c07a4acd7b2fbc0
        {
            public MetaTCustomMyDumpProcessor() { FInstanceTypeHandle = typeof(TCustomMyDumpProcessor).TypeHandle; }
            public static new MetaTCustomMyDumpProcessor Instance = new MetaTCustomMyDumpProcessor();
        }
    }

    public partial class TMySQLMetaData
    {
        public class MetaTMySQLMetaData : TCRMetaData.__n7db3de2d99b57bcf7c9630dc
        {
            public MetaTMySQLMetaData() { FInstanceTypeHandle = typeof(TMySQLMetaData).TypeHandle; }
            public static new MetaTMySQLMetaData Instance = new MetaTMySQLMetaData();
        }
    }

    public partial class TCustomMyDataTypesMap
    {
        public class MetaTCustomMyDataTypesMap : TDataTypesMap.__n5ec1a0dd4ae8e5508c74ec5e
        {
            public MetaTCustomMyDataTypesMap() { FInstanceTypeHandle = typeof(TCustomMyDataTypesMap).TypeHandle; }
            public static new MetaTCustomMyDataTypesMap Instance = new MetaTCustomMyDataTypesMap();
        }
    }

    public partial class TMyParamInfo
    {
        /// <summary>
        /// Unlike its neighbours, it derives from TDAParamInfo's named Meta reference, so it
        /// inherits whatever that reference adds.
        /// </summary>
        public class MetaTMyParamInfo : TDAParamInfo.MetaTDAParamInfo
        {
            public MetaTMyParamInfo() { FInstanceTypeHandle = typeof(TMyParamInfo).TypeHandle; }
            public static new MetaTMyParamInfo Instance = new MetaTMyParamInfo();
        }
    }
}

namespace Devart.UniDac.MySQL
{
    using Devart.UniDac;

    public partial class TMyConnectDialogService
    {
        /// <summary>
        /// Declared in the UniDAC MySQL namespace but built the same way as the references above.
        /// </summary>
        public class MetaTMyConnectDialogService : TConnectDialogService.__n011865f4e060b485209eeffc
        {
            public MetaTMyConnectDialogService() { FInstanceTypeHandle = typeof(TMyConnectDialogService).TypeHandle; }
            public static new MetaTMyConnectDialogService Instance = new MetaTMyConnectDialogService();
        }
    }

    public partial class TMySqlFormatter
    {
        public class MetaTMySqlFormatter : TUniSqlFormatter.__n2afd33a463d392b22db95699
        {
            public MetaTMySqlFormatter() { FInstanceTypeHandle = typeof(TMySqlFormatter).TypeHandle; }
            public static new MetaTMySqlFormatter Instance = new MetaTMySqlFormatter();
        }
    }

    public partial class TMySQLUniProvider
    {
        /// <summary>The provider's class reference; its name is "MySQL".</summary>
        public class MetaTMySQLUniProvider : TUniProvider.__n007649034f3ce461491a08a6
        {
            public MetaTMySQLUniProvider() { FInstanceTypeHandle = typeof(TMySQLUniProvider).TypeHandle; }
            /// <summary>
            /// The only reference here that also overrides a method: GetProviderName below returns
            /// a fixed name.
            /// </summary>
            public static new MetaTMySQLUniProvider Instance = new MetaTMySQLUniProvider();

            public override string GetProviderName()
            {
                return "MySQL";
            }
        }
    }
}
