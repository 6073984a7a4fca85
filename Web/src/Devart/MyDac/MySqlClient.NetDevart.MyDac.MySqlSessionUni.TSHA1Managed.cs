/*
 * Holds the metaclass for TSHA1Managed. ks records the runtime type with no parent metaclass, its
 * static constructor publishes one instance in agv, and its creation method returns a new
 * TSHA1Managed.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using Borland.Vcl;
using System.Data.Common;

namespace Devart.MyDac
{
    [Borland.Delphi.TUnitName("Devart.MyDac.MySqlSessionUni")]
    public partial class TSHA1Managed
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class ks : Borland.Delphi.__na21253d601aa31a4612b438b
        {
            /// <summary>
            /// Metaclass for TSHA1Managed.
            /// </summary>
            public ks() :
                base()
            {
                FInstanceTypeHandle = typeof(Devart.MyDac.TSHA1Managed).TypeHandle;
            }
            
            /// <summary>
            /// Stores the shared instance in agv.
            /// </summary>
            static ks()
            {
                // The instance is created before RunClassConstructor, so TSHA1Managed's static
                // constructor sees agv set.
                agv = new Devart.MyDac.TSHA1Managed.ks();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.TSHA1Managed).TypeHandle);
            }

            /// <summary>
            /// Creates a TSHA1Managed with no arguments.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307()
            {
                // Each call builds a new TSHA1Managed and passes it nothing from the metaclass.
                return new Devart.MyDac.TSHA1Managed();
            }
            
        }
    }
}
