/*
 * Class object for TOraScriptProcessor, whose factory creates a processor bound to the TDAScript
 * passed as owner. The static constructor creates the shared Instance and then runs
 * TOraScriptProcessor's own static constructor.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Devart.Dac;

namespace Devart.Odac
{
    [TUnitName("Devart.Odac.OraScriptProcessorUni")]
    public partial class TOraScriptProcessor : TDAScriptProcessor
    {
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class TOraScriptProcessorClass : TDAScriptProcessor.__n76f899849937bfded546ffbd
        {
            public static TOraScriptProcessorClass Instance;

            public TOraScriptProcessorClass() : base()
            {
                FInstanceTypeHandle = typeof(TOraScriptProcessor).TypeHandle;
                FClassParent = TDAScriptProcessor.__n76f899849937bfded546ffbd.__nb235c1e93c71e7796b98d39c;
            }

            static TOraScriptProcessorClass()
            {
                Instance = new TOraScriptProcessor.TOraScriptProcessorClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TOraScriptProcessor).TypeHandle);
            }

            /// <summary>
            /// The owner script is passed straight through to the constructor, and the processor is
            /// returned typed as object.
            /// </summary>
            public override object __n44d8890f883820620ec58307(TDAScript Owner)
            {
                return new TOraScriptProcessor(Owner);
            }
        }
    }
}
