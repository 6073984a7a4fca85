// The class references (metaclasses) of the Oracle provider's classes whose files name them but do
// not declare them: each under the short name the callers use (ed, ec, ...) with its published
// instance (aam, aal, ...), and the longer names (TOraParserRec, Meta<Class>) that other callers
// use for the same instance.
namespace Devart.Odac
{
    using System.Text;
    using Borland.Vcl;
    using Devart.Dac;

    public partial class TOraParser
    {
        public partial class ed : TSQLParser.__n38cd6fa4204e93bd06eda00f
        {
            /// <summary>
            /// Sets up the class references that stand for Oracle provider classes at run time:
            /// each holds one static instance created with its type, and each constructor records
            /// the class it stands for in FInstanceTypeHandle and, where the class has a provider
            /// base, the parent's class reference in FClassParent. Instances are created through
            /// overrides of the inherited factory method, one override for each constructor the
            /// class offers. Static wrapper classes only forward to an instance that exists
            /// elsewhere, so every name for a class yields the same object. No other state is kept,
            /// and nothing here depends on call order.
            /// </summary>
            public static readonly ed aam = new ed();

            public ed()
            {
                FInstanceTypeHandle = typeof(TOraParser).TypeHandle;
                // The parent link leads to the base parser's class reference, so a walk up the
                // parents goes from TOraParser to TSQLParser.
                FClassParent = TSQLParser.__n38cd6fa4204e93bd06eda00f.__nb235c1e93c71e7796b98d39c;
            }

            /// <summary>
            /// Creates a parser with no text.
            /// </summary>
            public override object __n44d8890f883820620ec58307()
            {
                return new TOraParser();
            }

            /// <summary>
            /// Creates a parser over the given SQL text.
            /// </summary>
            public override object __n44d8890f883820620ec58307(string Text)
            {
                return new TOraParser(Text);
            }

            /// <summary>
            /// Creates a parser reading from the stream; a null AEncoding is passed on as it is.
            /// </summary>
            public override object __n44d8890f883820620ec58307(TStream Stream, Encoding AEncoding = null)
            {
                return new TOraParser(Stream, AEncoding);
            }
        }

        /// <summary>TOraParser's class reference under the name the script processor reads.</summary>
        public static class TOraParserRec
        {
            /// <summary>
            /// Returns the very object held in ed.aam, so both names compare equal.
            /// </summary>
            public static ed Instance { get { return ed.aam; } }
        }
    }

    public partial class TOCISQLInfo
    {
        public partial class ec : TSQLInfo.__n04f7c510531a3525211ca975
        {
            public static readonly ec aal = new ec();

            public ec()
            {
                // Ties this reference to TOCISQLInfo and links it to the TSQLInfo reference as
                // parent.
                FInstanceTypeHandle = typeof(TOCISQLInfo).TypeHandle;
                FClassParent = TSQLInfo.__n04f7c510531a3525211ca975.__nb235c1e93c71e7796b98d39c;
            }

            /// <summary>
            /// Only the constructor without arguments can be reached through this reference.
            /// </summary>
            public override object __n44d8890f883820620ec58307()
            {
                return new TOCISQLInfo();
            }
        }
    }
}

namespace Devart.Odac
{
    public partial class TOraClassesUtils
    {
        /// <summary>The class reference of TOraClassesUtils, the Self of its class methods.</summary>
        public partial class mc : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Only the type handle is set here: there is no parent link and no override that
            /// creates instances.
            /// </summary>
            public static readonly mc Instance = new mc();

            public mc()
            {
                FInstanceTypeHandle = typeof(TOraClassesUtils).TypeHandle;
            }
        }
    }
}


namespace Devart.Odac
{
    public partial class TOCIChangeNotification
    {
        /// <summary>The class reference of TOCIChangeNotification, the Self of its class methods.</summary>
        public partial class TMeta : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            public static readonly TMeta Instance = new TMeta();

            public TMeta()
            {
                // Like mc, this sets only the type handle, with no parent link and no factory
                // override.
                FInstanceTypeHandle = typeof(TOCIChangeNotification).TypeHandle;
            }
        }
    }
}

namespace Devart.Odac
{
    using System.Runtime.CompilerServices;
    using Devart.Dac;

    public partial class TOraConnectionParameters
    {
        public partial class MetaTOraConnectionParameters : TCRConnectionParameters.__ne3604efe6709e875c5cba322
        {
            /// <summary>
            /// new hides the base class's Instance field, so this name gives this object while the
            /// base type's Instance keeps its own.
            /// </summary>
            public static new readonly MetaTOraConnectionParameters Instance = new MetaTOraConnectionParameters();

            public MetaTOraConnectionParameters()
            {
                FInstanceTypeHandle = typeof(TOraConnectionParameters).TypeHandle;
                FClassParent = TCRConnectionParameters.__ne3604efe6709e875c5cba322.__nb235c1e93c71e7796b98d39c;
            }

            public override object __n44d8890f883820620ec58307()
            {
                return new TOraConnectionParameters();
            }
        }
    }

    public partial class TOraConnectionPoolManager
    {
        public partial class MetaTOraConnectionPoolManager : TCRConnectionPoolManager.__ne4579be4414b73b1e1eac582
        {
            /// <summary>
            /// Hides the pool manager base's Instance in the same way; the parent link below points
            /// at that base's reference.
            /// </summary>
            public static new readonly MetaTOraConnectionPoolManager Instance = new MetaTOraConnectionPoolManager();

            public MetaTOraConnectionPoolManager()
            {
                FInstanceTypeHandle = typeof(TOraConnectionPoolManager).TypeHandle;
                FClassParent = TCRConnectionPoolManager.__ne4579be4414b73b1e1eac582.__nb235c1e93c71e7796b98d39c;
            }

            public override object __n44d8890f883820620ec58307()
            {
                return new TOraConnectionPoolManager();
            }
        }
    }

    public partial class TOCIConnection
    {
        public partial class MetaTOCIConnection : TCRConnection.__nbc6aaa1ce336c8605f8503d2
        {
            /// <summary>
            /// One connection reference, created with the type; the override below creates a
            /// connection with its constructor that takes no arguments.
            /// </summary>
            public static new readonly MetaTOCIConnection Instance = new MetaTOCIConnection();

            public MetaTOCIConnection()
            {
                FInstanceTypeHandle = typeof(TOCIConnection).TypeHandle;
                FClassParent = TCRConnection.__nbc6aaa1ce336c8605f8503d2.__nb235c1e93c71e7796b98d39c;
            }

            public override object __n44d8890f883820620ec58307()
            {
                return new TOCIConnection();
            }
        }
    }

    public partial class TOCIAlerter
    {
        public partial class MetaTOCIAlerter : TCRAlerter.__nc8bc9eeedaf92dd69a64467f
        {
            /// <summary>
            /// Hides TCRAlerter's reference under the same name; creating through it gives a
            /// TOCIAlerter.
            /// </summary>
            public static new readonly MetaTOCIAlerter Instance = new MetaTOCIAlerter();

            public MetaTOCIAlerter()
            {
                FInstanceTypeHandle = typeof(TOCIAlerter).TypeHandle;
                FClassParent = TCRAlerter.__nc8bc9eeedaf92dd69a64467f.__nb235c1e93c71e7796b98d39c;
            }

            public override object __n44d8890f883820620ec58307()
            {
                return new TOCIAlerter();
            }
        }
    }

    public partial class TOCICommand
    {
        /// <summary>TOCICommand's class reference (eb) under its Instance name.</summary>
        public static class MetaTOCICommand
        {
            /// <summary>
            /// Each read returns the same existing object; nothing is created here.
            /// </summary>
            public static eb Instance { get { return eb.aak; } }
        }
    }

    public partial class TOCIRecordSet
    {
        /// <summary>TOCIRecordSet's class reference under its Instance name.</summary>
        public static class MetaTOCIRecordSet
        {
            /// <summary>
            /// Forwards on every read and creates nothing.
            /// </summary>
            public static TOCIRecordSetClass Instance { get { return dx.aah; } }
        }
    }

    public partial class TOraLob
    {
        public partial class MetaTOraLob : TCompressedBlob.__nf03cf74ad280e595c901d663
        {
            /// <summary>
            /// No factory override is given here, so creating through this reference uses the
            /// inherited method.
            /// </summary>
            public static new readonly MetaTOraLob Instance = new MetaTOraLob();

            public MetaTOraLob()
            {
                FInstanceTypeHandle = typeof(TOraLob).TypeHandle;
                FClassParent = TCompressedBlob.__nf03cf74ad280e595c901d663.__nb235c1e93c71e7796b98d39c;
            }
        }
    }

    public partial class TOraCursor
    {
        public partial class MetaTOraCursor : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Unlike the provider classes above, this reference sets no parent link.
            /// </summary>
            public static readonly MetaTOraCursor Instance = new MetaTOraCursor();

            public MetaTOraCursor()
            {
                FInstanceTypeHandle = typeof(TOraCursor).TypeHandle;
            }

            public override object __n44d8890f883820620ec58307()
            {
                return new TOraCursor();
            }
        }
    }
}

namespace Devart.UniDac.Oracle
{
    using Devart.UniDac;

    public partial class TOracleUniProvider
    {
        /// <summary>The provider's class reference (gt, its instance acz); its name is "Oracle".</summary>
        public partial class gt : TUniProvider.__n007649034f3ce461491a08a6
        {
            public static readonly gt acz = new gt();

            public gt()
            {
                FInstanceTypeHandle = typeof(TOracleUniProvider).TypeHandle;
            }

            public override object __n44d8890f883820620ec58307()
            {
                return new TOracleUniProvider();
            }

            public override string GetProviderName()
            {
                // The same fixed name is returned whatever the instance.
                return "Oracle";
            }
        }
    }
}
