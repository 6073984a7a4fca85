/*
 * Nested class kf stands for TCustomIBCDumpProcessor at run time. Its static constructor fills agi
 * with the one shared instance, chained to the base dump processor's class object. Its factory
 * method makes a processor tied to a given TDADump owner.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Data.Common;
using Borland.Vcl;
using Devart.Dac;

namespace Devart.IbDac
{
    [Borland.Delphi.TUnitName("Devart.IbDac.IBCServicesUni")]
    public partial class TCustomIBCDumpProcessor : Devart.Dac.TDADumpProcessor
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class kf : Devart.Dac.TDADumpProcessor.__nc782fc9b3c07a4acd7b2fbc0
        {
            public kf() :
                base()
            {
                FInstanceTypeHandle = typeof(Devart.IbDac.TCustomIBCDumpProcessor).TypeHandle;
                FClassParent = Devart.Dac.TDADumpProcessor.__nc782fc9b3c07a4acd7b2fbc0.__nb235c1e93c71e7796b98d39c;
            }
            
            static kf()
            {
                // Assigning agi before forcing TCustomIBCDumpProcessor's static constructor means
                // the field is set while that initialisation runs.
                agi = new Devart.IbDac.TCustomIBCDumpProcessor.kf();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.IbDac.TCustomIBCDumpProcessor).TypeHandle);
            }

            /// <summary>
            /// Overrides the base factory, so a call through a base-typed class object still yields
            /// a TCustomIBCDumpProcessor built with the Owner passed in.
            /// </summary>
            public override object __n44d8890f883820620ec58307(Devart.Dac.TDADump Owner)
            {
                object Result = new Devart.IbDac.TCustomIBCDumpProcessor
                    (Owner);
                return Result;
            }
            
        }
    }
}
