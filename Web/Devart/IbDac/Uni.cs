// The InterBase provider's side of UniDAC: its SQL formatter (UniDAC's {fn ...} escapes and macros
// in InterBase/Firebird SQL) and the unit that registers the provider "InterBase" with UniDAC.
namespace Devart.UniDac.InterBase
{
    using Borland.Vcl;
    using Devart.UniDac;
    using Devart.UniDac.InterBase.Units;

    public partial class TIBCSqlFormatter : TUniSqlFormatter
    {
        /// <summary>
        /// Supplies the InterBase provider's SQL formatter and registers that provider with UniDAC.
        /// The nested class reference creates TIBCSqlFormatter instances, and every formatter takes
        /// its function templates and predefined macros from two lists. These lists are filled once
        /// in the static constructor of InterBaseUniProvider. That constructor first forces the
        /// class constructors of UniProvider and IBCClassesUni to run, then builds the lists, and
        /// registers the provider only after they are complete.
        /// </summary>
        public class kj : TUniSqlFormatter.__n2afd33a463d392b22db95699
        {
            /// <summary>
            /// The reference names TIBCSqlFormatter as the type it stands for and takes its parent
            /// from a static field of the base formatter's reference.
            /// </summary>
            public kj() { FInstanceTypeHandle = typeof(TIBCSqlFormatter).TypeHandle; FClassParent = TUniSqlFormatter.__n2afd33a463d392b22db95699.__nb235c1e93c71e7796b98d39c; }
            /// <summary>
            /// A single shared reference, built when kj is first used.
            /// </summary>
            public static readonly kj agm = new kj();
            /// <summary>
            /// The factory override returns a new formatter, whose constructor attaches the shared
            /// lists.
            /// </summary>
            public override object __n44d8890f883820620ec58307() { return new TIBCSqlFormatter(); }
        }

        public TIBCSqlFormatter()
        {
            // Formatters refer to the shared lists rather than copies, so all InterBase formatters
            // see the same entries. Reading the fields first runs InterBaseUniProvider's static
            // constructor, which fills them.
            FFunctions = InterBaseUniProvider.IBCFunctions;
            FPredefinedMacros = InterBaseUniProvider.IBCMacros;
        }
    }
}

namespace Devart.UniDac.InterBase.Units
{
    using System.Runtime.CompilerServices;
    using Borland.Vcl;
    using Devart.UniDac.InterBase;
    using Devart.UniDac.Units;

    /// <summary>Unit InterBaseUniProvider: registers the InterBase provider with UniDAC and holds the
    /// function templates and macros of its SQL formatter.</summary>
    public sealed partial class InterBaseUniProvider
    {
        /// <summary>
        /// Pairs a UniDAC function name with its InterBase template; each %s takes one argument, so
        /// SUBSTRING's template takes three.
        /// </summary>
        internal static TStringList IBCFunctions;
        /// <summary>
        /// Pairs each predefined macro name with its value.
        /// </summary>
        internal static TStringList IBCMacros;

        static InterBaseUniProvider()
        {
            // Running these class constructors first lets the UniProviders registry exist before
            // the registration below.
            RuntimeHelpers.RunClassConstructor(typeof(UniProvider).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Devart.IbDac.Units.IBCClassesUni).TypeHandle);
            IBCFunctions = new TStringList();
            IBCFunctions.AddObject("USER", "USER");
            IBCFunctions.AddObject("CHAR_LENGTH", "CHAR_LENGTH(%s)");
            IBCFunctions.AddObject("LOCATE", "POSITION(%s IN %s)");
            IBCFunctions.AddObject("SUBSTRING", "SUBSTRING(%s FROM %s FOR %s)");
            // CONCAT becomes the || operator rather than a function call.
            IBCFunctions.AddObject("CONCAT", "%s || %s");
            IBCFunctions.AddObject("CHAR", "ASCII_CHAR(%s)");
            IBCFunctions.AddObject("TRIM", "TRIM(%s)");
            IBCFunctions.AddObject("TRUNCATE", "TRUNC(%s, %s)");
            IBCFunctions.AddObject("CEILING", "CEILING(%s)");
            IBCFunctions.AddObject("CURRENT_DATE", "CURRENT_DATE");
            IBCFunctions.AddObject("YEAR", "EXTRACT(YEAR FROM %s)");
            IBCFunctions.AddObject("MONTH", "EXTRACT(MONTH FROM %s)");
            IBCFunctions.AddObject("DAY", "EXTRACT(DAY FROM %s)");
            IBCFunctions.AddObject("TODATE", "CAST(%s AS TIMESTAMP)");
            IBCFunctions.AddObject("TONUMBER", "CAST(%s AS DOUBLE PRECISION)");
            IBCFunctions.AddObject("TOCHAR", "CAST(%s AS VARCHAR(255))");
            IBCMacros = new TStringList();
            IBCMacros.AddObject("PROVIDER", "InterBase");
            IBCMacros.AddObject("INTERBASE", "");
            IBCMacros.AddObject("DATETIME", "TIMESTAMP");
            IBCMacros.AddObject("DOUBLE", "DOUBLE PRECISION");
            IBCMacros.AddObject("VARCHAR", "VARCHAR");
            // Registration comes last, so any formatter created for the registered provider finds
            // both lists complete.
            UniProvider.UniProviders.RegisterProvider(TInterBaseUniProvider.jw.agc);
        }
    }
}
