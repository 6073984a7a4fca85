/*
 * Nested class lf stands for EMyError at run time and is chained under the base EDAError class
 * object. Its factory method throws nothing itself: it only builds an EMyError from an error code
 * and a message and returns it.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Data.Common;
using Borland.Vcl;
using Devart.Dac;

namespace Devart.MyDac
{
    [Borland.Delphi.TUnitName("Devart.MyDac.MyClassesUni")]
    public partial class EMyError : Devart.Dac.EDAError
    {
        [ComVisible(false), CLSCompliant(false)]
        public partial class lf : Devart.Dac.EDAError.__n5e7429a445f403561d096c1b
        {
            public lf() :
                base()
            {
                FInstanceTypeHandle = typeof(Devart.MyDac.EMyError).TypeHandle;
                FClassParent = Devart.Dac.EDAError.__n5e7429a445f403561d096c1b.__nb235c1e93c71e7796b98d39c;
            }
            
            static lf()
            {
                // ahh is set before EMyError's static constructor is forced, so the field is ready
                // while that initialisation runs.
                ahh = new Devart.MyDac.EMyError.lf();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Devart.MyDac.EMyError).TypeHandle);
            }

            /// <summary>
            /// Returns the exception typed as object, so a caller must cast it and throw it;
            /// nothing here throws.
            /// </summary>
            public virtual object __n44d8890f883820620ec58307(int ErrorCode, string Msg)
            {
                object Result = new Devart.MyDac.EMyError(ErrorCode, 
                    Msg);
                return Result;
            }
            
        }
    }
}
