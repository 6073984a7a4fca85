/*
 * Nested class le stands for TMyParser at run time, and TMySQLCommand's class object returns its
 * shared instance ahg as the parser class. Its factory overloads create a parser from SQL text,
 * from a stream with an optional encoding, or with no input.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Data.Common;
using Borland.Vcl;
using Devart.Dac;
using System.IO;

namespace Devart.MyDac
{
    [Borland.Delphi.TUnitName("Devart.MyDac.MyParserUni")]
    public partial class TMyParser : Devart.Dac.TSQLParser
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class le : Devart.Dac.TSQLParser.__n38cd6fa4204e93bd06eda00f
        {
            public le() :
                base()
            {
                FInstanceTypeHandle = typeof(Devart.MyDac.TMyParser).TypeHandle;
                FClassParent = Devart.Dac.TSQLParser.__n38cd6fa4204e93bd06eda00f.__nb235c1e93c71e7796b98d39c;
            }
            
            static le()
            {
                ahg = new Devart.MyDac.TMyParser.le();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.TMyParser).TypeHandle);
            }

            /// <summary>
            /// The text goes to the constructor unchanged, with no check here for null or empty.
            /// </summary>
            public override object __n44d8890f883820620ec58307(string Text)
            {
                return new Devart.MyDac.TMyParser(Text);
            }

            /// <summary>
            /// AEncoding defaults to null for callers that honour DefaultParameterValue. A null
            /// encoding is passed on to the TMyParser constructor as is.
            /// </summary>
            public override object __n44d8890f883820620ec58307(Borland.Vcl.TStream Stream, 
                [System.Runtime.InteropServices.DefaultParameterValue(null)] 
                System.Text.Encoding AEncoding)
            {
                return new Devart.MyDac.TMyParser(Stream, AEncoding);
            }

            /// <summary>
            /// Unlike the other two overloads this one is not an override, so it is reached only
            /// through le or a type derived from it.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307()
            {
                return new Devart.MyDac.TMyParser();
            }
            
        }
    }
}
