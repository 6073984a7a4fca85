/*
 * Class object for the internal TOraTextParser. Its three factory overloads build a parser from a
 * string, from a TStream with an optional Encoding, or with no input.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Borland.Vcl;
using Devart.Dac;

namespace Devart.Odac
{
    internal partial class TOraTextParser : TParser
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class TOraTextParserClass : TParser.__n73a5d83052b67db37e7d5dc5
        {
            public static TOraTextParserClass Instance;

            public TOraTextParserClass() : base()
            {
                FInstanceTypeHandle = typeof(TOraTextParser).TypeHandle;
                FClassParent = TParser.__n73a5d83052b67db37e7d5dc5.__nb235c1e93c71e7796b98d39c;
            }

            static TOraTextParserClass()
            {
                Instance = new TOraTextParser.TOraTextParserClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TOraTextParser).TypeHandle);
            }

            /// <summary>
            /// Builds a parser over the given text.
            /// </summary>
            public override object __n44d8890f883820620ec58307([In] string Text)
            {
                return new TOraTextParser(Text);
            }

            /// <summary>
            /// AEncoding is null when the caller omits it. It is forwarded unchanged, so how a null
            /// encoding is treated is decided by the TOraTextParser constructor.
            /// </summary>
            public override object __n44d8890f883820620ec58307([In] TStream Stream, [DefaultParameterValue(null)] Encoding AEncoding)
            {
                return new TOraTextParser(Stream, AEncoding);
            }

            public virtual object __n44d8890f883820620ec58307()
            {
                // Creates a parser with no text or stream attached.
                return new TOraTextParser();
            }
        }
    }
}
