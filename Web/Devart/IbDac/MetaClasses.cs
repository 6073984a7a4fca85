// The class references of the InterBase provider's classes. The classes' files name them by a
// short name (ja, je, ...) whose instance sits in a static field (afd, afh, ...), and some files
// declare them as Meta<Class>. Both are one chain here: the short one derives from Meta<Class>
// where that exists, and publishes its instance under the field name the callers read.
namespace Devart.IbDac
{
    using Borland.Delphi;

    public partial class TGDS
    {
        /// <summary>
        /// Declared without an initializer, so it holds null until assigned; MetaTGDS below derives
        /// from iy, so a MetaTGDS object can be stored here.
        /// </summary>
        internal static iy afb;
        /// <summary>TGDS's class reference under the name its class methods take it by.</summary>
        public class MetaTGDS : iy { }
    }
    public partial class TGDSList { internal static ix afa; }

    public partial class TGDSAlerter
    {
        /// <summary>
        /// Callers read it through iz.afc below. That getter first makes the runtime run iz's
        /// static constructor and only then returns this field, so anything that constructor
        /// assigns is in place before the read.
        /// </summary>
        internal static iz afc;
        public partial class iz { public static new iz afc { get { RunCctor(typeof(iz)); return TGDSAlerter.afc; } } }
        /// <summary>
        /// RuntimeHelpers.RunClassConstructor runs a type's static constructor at most once. Later
        /// calls for the same type return without running it again, so a getter can call this on
        /// every read.
        /// </summary>
        private static void RunCctor(System.Type t) { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle); }
    }

    public partial class TGDSCommand
    {
        /// <summary>
        /// Same pattern as afc with the call inlined: ja.afd runs ja's static constructor and then
        /// returns this field. Its new modifier hides a member of the same name that ja inherits.
        /// </summary>
        internal static ja afd;
        public partial class ja { public static new ja afd { get { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ja).TypeHandle); return TGDSCommand.afd; } } }
    }

    public partial class TIBCSQLInfo
    {
        /// <summary>
        /// Published through jb.afe, which runs jb's static constructor before returning this
        /// field.
        /// </summary>
        internal static jb afe;
        public partial class jb { public static new jb afe { get { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(jb).TypeHandle); return TIBCSQLInfo.afe; } } }
    }

    public partial class TIBCParser { public class jc : MetaTIBCParser { public static readonly jc aff = new jc(); } }
    public partial class TGDSConnection { public class je : MetaTGDSConnection { public static readonly je afh = new je(); } }
    public partial class TGDSRecordSet { public class jg : MetaTGDSRecordSet { public static readonly jg afj = new jg(); } }
    public partial class TIBCBlob { public class ji : MetaTIBCBlob { public static readonly ji afl = new ji(); } }
    public partial class TGDSTransaction
    {
        /// <summary>
        /// The instance in afm is created when jj's static fields are initialized, and it is the
        /// only jj this file creates.
        /// </summary>
        public class jj : MetaTGDSTransaction { public static readonly jj afm = new jj(); }
        /// <summary>
        /// MetaClass derives from jj, so it is a jj and a MetaTGDSTransaction at once. Its Instance
        /// is a separate object from jj.afm, and both new modifiers hide inherited members of the
        /// same names.
        /// </summary>
        public new class MetaClass : jj { public static new readonly MetaClass Instance = new MetaClass(); }
    }
    public partial class TIBCArrayUtils { public class MetaClass : MetaTIBCArrayUtils { public static readonly MetaClass Instance = new MetaClass(); } }
    public partial class TIBCParamDesc { public new class MetaClass : MetaTIBCParamDesc { public static new readonly MetaClass Instance = new MetaClass(); } }
    public partial class EIBCError { public class jk : MetaEIBCError { public static readonly jk afn = new jk(); } }
    public partial class TIBCConnectionPoolManager { public class jt : MetaTIBCConnectionPoolManager { public static readonly jt afw = new jt(); } }
    public partial class TIBCConnectionParameters { public class jv : MetaTIBCConnectionParameters { public static readonly jv afy = new jv(); } }
    public partial class TIBCServerEnumerator { public class jx : MetaTIBCServerEnumerator { public static readonly jx aga = new jx(); } }
    public partial class TCustomIBCDataSetService { public class jy : MetaTCustomIBCDataSetService { public static readonly jy agb = new jy(); } }
    public partial class TCustomIBCScriptProcessor { public class kc : MetaTCustomIBCScriptProcessor { public static readonly kc agf = new kc(); } }
    public partial class TGDSLoader { public partial class kd { public static kd agg; } }
    public partial class TGDSLoaderColumn { public partial class ke { public static ke agh; } }
    public partial class TCustomIBCDumpProcessor { public partial class kf { public static kf agi; } }
    public partial class TCustomIBCDataTypesMap { public partial class ki { public static ki agl; } }
}

namespace Devart.UniDac.InterBase
{
    public partial class TInterBaseUniProvider { public class jw : MetaTInterBaseUniProvider { public static readonly jw agc = new jw(); } }
    public partial class TUniIBCScriptProcessor { public class kb : MetaTUniIBCScriptProcessor { public static readonly kb age = new kb(); } }
    public partial class TIBCConnectDialogService { public partial class kh { public static kh agk; } }
}
