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
            public static readonly ed aam = new ed();

            public ed()
            {
                FInstanceTypeHandle = typeof(TOraParser).TypeHandle;
                FClassParent = TSQLParser.__n38cd6fa4204e93bd06eda00f.__nb235c1e93c71e7796b98d39c;
            }

            public override object __n44d8890f883820620ec58307()
            {
                return new TOraParser();
            }

            public override object __n44d8890f883820620ec58307(string Text)
            {
                return new TOraParser(Text);
            }

            public override object __n44d8890f883820620ec58307(TStream Stream, Encoding AEncoding = null)
            {
                return new TOraParser(Stream, AEncoding);
            }
        }

        /// <summary>TOraParser's class reference under the name the script processor reads.</summary>
        public static class TOraParserRec
        {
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
                FInstanceTypeHandle = typeof(TOCISQLInfo).TypeHandle;
                FClassParent = TSQLInfo.__n04f7c510531a3525211ca975.__nb235c1e93c71e7796b98d39c;
            }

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
            public static readonly mc Instance = new mc();

            public mc()
            {
                FInstanceTypeHandle = typeof(TOraClassesUtils).TypeHandle;
            }
        }
    }
}

