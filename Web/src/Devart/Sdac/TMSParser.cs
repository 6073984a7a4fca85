/*
 * Class object for TMSParser, the parser class that TOLEDBCommandClass.GetParserClass returns. Its
 * three factory overloads build a parser over a string, over a TStream with an optional Encoding
 * that defaults to null, or with no input.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Borland.Delphi;
using Borland.Vcl;
using Devart.Dac;

namespace Devart.Sdac
{
    [TUnitName("Devart.Sdac.MSParserUni")]
    public partial class TMSParser : TSQLParser
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class TMSParserClass : TSQLParser.__n38cd6fa4204e93bd06eda00f
        {
            public static TMSParserClass Instance;

            public TMSParserClass() : base()
            {
                FInstanceTypeHandle = typeof(TMSParser).TypeHandle;
                FClassParent = TSQLParser.__n38cd6fa4204e93bd06eda00f.__nb235c1e93c71e7796b98d39c;
            }

            static TMSParserClass()
            {
                Instance = new TMSParser.TMSParserClass();
                // Instance is set before TMSParser's static constructor is forced to run, so that
                // constructor sees a non-null class object if it reads Instance.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TMSParser).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307([In] string Text)
            {
                return new TMSParser(Text);
            }

            public override object __n44d8890f883820620ec58307([In] TStream Stream, [DefaultParameterValue(null)] Encoding AEncoding)
            {
                return new TMSParser(Stream, AEncoding);
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                return new TMSParser();
            }
        }
    }
}
